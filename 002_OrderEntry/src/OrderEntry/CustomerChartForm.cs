/*
 * Builds the customer chart screen: a toolbar of check buttons drives BtnDate_Click, which writes
 * pivot SQL into MainDh's work strings, loads the grid, relabels its columns and then draws
 * Chart02 from the same table. With BtnDate checked, the top customers by summed DEFN_F each
 * become an F_n column, and an OTHER column is added, grouped by the date field chosen with
 * BtnFDate; makeDateChart then draws one line per customer. With BtnEma checked instead, each
 * customer's rows are counted into DEFN_F buckets from OutstandingChartForm.NumList, and
 * makeLetheChart draws them as stacked 3D columns. SQLds, XField and XTitle are set in
 * BtnDate_Click and read again by makeDateChart, so the query must run before the chart is drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// Chart02, MainDh, MainData and the panels arranged below are not declared in this class and
	/// come from BaseForm2.
	/// </summary>
	public class CustomerChartForm:BaseForm2
	{
		public static CustomerChartForm Instance = null;
		public CustomerChartFormLib FrmLib;
		public static Type FormType = typeof(CustomerChartForm);
		//検索表示コード名TXCHART
		public struct ChartItem
		{
			/// <summary>
			/// One ranked customer: No is the n of its F_n pivot column, Code is the CUST value
			/// that keys the list, and Name is its CUSTNAME.
			/// </summary>
			private int no;
			private string name;
			private string code;
			public int No
			{
				get { return no; }
				set { no = value; }
			}
			public string Name
			{
				get { return name; }
				set { name = value; }
			}
			public string Code
			{
				get { return code; }
				set { code = value; }
			}
		}
		//TXCHART

		public CustomerChartForm():base()
		{
			// The base constructor has already run when this body starts, so InitializeComponent2
			// can reorder and suspend the base controls while adding the toolbar.
			InitializeComponent2();
			FrmLib = new CustomerChartFormLib();
			// The same lib object is handed to the base class through Lib.
			Lib = FrmLib;
		}
		//検索表示条件TXCHART
		DataRowEditor SQLds = new DataRowEditor();
		/// <summary>
		/// Date column used for grouping and for the chart X axis; it starts as AFDATE and is
		/// switched to HDATE in BtnDate_Click when BtnFDate is unchecked. SQLds above keeps the
		/// ranked customer rows between BtnDate_Click and makeDateChart.
		/// </summary>
		string XField = "AFDATE";
		string XTitle = MessageTranslator.TransMsg(42735);

		#region 入力
		#endregion
		#region ボタン
		#endregion
		#region EVENT
		#endregion
		#region AAA
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
		}
		#endregion
		#region BBB
		public override void Each_Load(object sender, EventArgs e)
		{
			//業務メニューのボタンイメージ取得元
			base.Each_Load(sender, e);
			BtnBName.Image = BRABERIO.Properties.Resources.Ten3;
		}
		#endregion
		#region CCC
		public override void Each_AfterShown()
		{
			base.Each_AfterShown();
			// Clears the toolbar's checked state before deciding whether to build the date chart
			// at once.
			SetChecked(HeaderBarStyle, false);
			// When DownBtnAll is on, BtnDate is clicked with true so the date chart is built as
			// the form opens; otherwise BtnDate stays unchecked and nothing is queried.
			if (SystemSettings.DownBtnAll == true)
				ClickInvoker.Click(BtnDate, true);
			else
				BtnDate.Checked = false;
		}
		#region 関数
		/// <summary>
		/// Draws line series from the pivoted grid table. pCode is the text of EditBName: when it
		/// is empty, every ranked customer is drawn plus an OTHER series; otherwise only the
		/// customer whose CUSTNAME equals it is drawn. pList must hold every code SQLds returns,
		/// because each F_n column is looked up by code.
		/// </summary>
		private void makeDateChart(string pCode, SortedList<string, ChartItem> pList)
		{
			// Tate and StretchHorizontal are set the opposite way in makeLetheChart.
			Tate = true;
			StretchHorizontal = false;
			// Series and areas are rebuilt from scratch on each call, so nothing from the previous
			// view survives.
			Chart02.Series.Clear();
			Chart02.ChartAreas.Clear();
			ChartTitle1.Text = MessageTranslator.TransMsg(42736);

			if (BtnFDate.Checked == true)
			{
				ChartTitle2.Text = MessageTranslator.TransMsg(42737);
			}
			else
			{
				ChartTitle2.Text = MessageTranslator.TransMsg(42738);
			}
			//Chart ChartArea設定
			ChartArea ca = new ChartArea();
			ca.AxisY.Title = MessageTranslator.TransMsg(42739);
			ca.AxisX.LabelStyle.Interval = 1;
			ca.AxisX.LabelStyle.Angle = -45;
			Chart02.ChartAreas.Add(ca);
			//Chart ChartArea設定
			Chart02.DataSource = MainDh.Database.Table;
			// SQLds still holds the ranking result. With no rows, a message is shown and the
			// method returns before DataBind, leaving the chart cleared.
			if (SQLds.ExistRecord == true)
			{
				SQLds.First();
				do
				{
					if (TextExtensions.isNull(pCode) || pCode == SQLds.CustName)
					{
						// The series is named by customer code and reads the F_n column numbered
						// by that customer's rank index; for example, the third ranked customer
						// reads F_2.
						Chart02.Series.Add(SQLds.Cust);
						Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + pList[SQLds.Cust].No.ToString();
						//name
						Chart02.Series[Chart02.Series.Count - 1].LegendText = SQLds.CustName;
					}
				} while (SQLds.Next());
				// OTHER is added only in the all-customers view, since it sums the customers
				// outside the ranking.
				if (TextExtensions.isNull(pCode))
				{
					Chart02.Series.Add(MessageTranslator.TransMsg(4200));
					Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
				}
				for (int sno = 0; sno < Chart02.Series.Count; sno++)
				{
					Chart02.Series[sno].XValueMember = XField;
					Chart02.Series[sno].ChartType = SeriesChartType.Line;
					Chart02.Series[sno].BorderWidth = 3;
					Chart02.Series[sno].MarkerStyle = MarkerStyle.Diamond;
					Chart02.Series[sno].MarkerSize = 15;
					Chart02.Series[sno].ToolTip = Chart02.Series[sno].LegendText;
				}
			}
			else
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42740), null);
				return;
			}
			Chart02.DataBind();
		}

		/// <summary>
		/// Draws the outstanding-bucket view: one stacked 3D column series per grid column from
		/// index 2 on, with one X point per CUSTNAME.
		/// </summary>
		private void makeLetheChart()
		{
			Tate = false;
			StretchHorizontal = true;
			Chart02.Series.Clear();
			Chart02.ChartAreas.Clear();
			ChartTitle1.Text = MessageTranslator.TransMsg(42741);
			ChartTitle2.Text = "";

			//DataGridのColumn数からその回数分seriesを動的に作る
			for (int cno = 2;cno<MainData.Table.Columns.Count;cno++)
			{
				// Starting at index 2 skips CUSTNAME and okure, the first two selected columns, so
				// series 0 matches the first bucket column.
				DataColumn dc = MainData.Table.Columns[cno];
				int sno;
				sno = Chart02.Series.Count;
				Chart02.Series.Add(dc.ColumnName);
				Chart02.Series[sno].XValueMember = "CUSTNAME";
				Chart02.Series[sno].YValueMembers = dc.ColumnName;
				// Renaming the series to the grid header text makes the legend show the labels
				// built in BtnDate_Click, while YValueMembers keeps the raw column name.
				Chart02.Series[sno].Name = MainDh.Grid.Columns[cno].HeaderText;
				Chart02.Series[sno].ChartType = SeriesChartType.StackedColumn;
				// ClmColor is indexed by series number, so it needs at least as many entries as
				// there are bucket columns.
				Chart02.Series[sno].Color = OutstandingChartForm.ClmColor[sno];
				Chart02.Series[sno].BorderColor = Color.Black;
				Chart02.Series[sno].ToolTip = MainDh.Grid.Columns[cno].HeaderText;
			}
			//DataGridのColumn数からその回数分seriesを動的に作ることおわり

			//Chart ChartArea設定
			ChartArea ca = new ChartArea();
			ca.AxisY.Title = MessageTranslator.TransMsg(28245);
			ca.AxisX.LabelStyle.Interval = 1;
			ca.AxisX.LabelStyle.Angle = -45;
			ca.Area3DStyle.Enable3D = true;
			ca.Area3DStyle.Inclination = 15;
			ca.Area3DStyle.Rotation = 15;
			Chart02.ChartAreas.Add(ca);
			//Chart ChartArea設定
			Chart02.DataSource = MainDh.Database.Table;
			Chart02.DataBind();
		}
		#endregion
		#endregion
		#region DDD

		/// <summary>
		/// Opens the customer list and links it to EditBName under the CNAME column, so a choice
		/// made there can fill the name filter.
		/// </summary>
		void Xx_MojiButtonClick(object sender, EventArgs e)
		{
			ClickInvoker.FormShow(CustomerForm.FormType, null, "", AppStartup.FileLib.fcSCust, null);
			CustomerForm.Instance.BringToFront();
			CustomerForm.Instance.SetLinkedToolitem(EditBName, LblBName.Text, "CNAME", this);
		}

		private void EditBName_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter re-runs the date view with the typed name, the same as clicking BtnDate.
			if (e.KeyCode == Keys.Return)
				ClickInvoker.Click(BtnDate, true);
		}
		#endregion
		#region EEE
		/// <summary>
		/// Shared Click handler for BtnDate, BtnFDate, BtnNDate and BtnEma. CheckOnClick toggles
		/// Checked, and this handler reads the buttons' state to build either the date pivot or the
		/// outstanding buckets, then the matching chart.
		/// </summary>
		private void BtnDate_Click(object sender, EventArgs e)
		{
			try
			{
				MainDh.Grid.Columns.Clear();
				MainDh.Grid.AutoGenerateColumns = true;
				// MouseHG pairs with MouseDef in finally, which runs even on the early return or
				// an exception.
				MouseHG();
				bool en;
				en = BtnDate.Checked;
				SortedList<string, ChartItem> CustList = new SortedList<string, ChartItem>();
				// The date-field buttons and the name filter only apply to the date view, so their
				// Enabled state follows BtnDate.
				BtnFDate.Enabled = en;
				BtnNDate.Enabled = en;

				LblBName.Enabled = en;
				EditBName.Enabled = en;
				BtnBName.Enabled = en;

				TabCntMain.SelectedTab = TabMain;

				if (BtnDate.Checked == true)
				{
					// BtnFDate checked groups by AFDATE, otherwise by HDATE; XTitle becomes that
					// column's header.
					if (BtnFDate.Checked == true)
					{
						XField = "AFDATE";
						XTitle = MessageTranslator.TransMsg(42735);
					}
					else
					{
						XField = "HDATE";
						XTitle = MessageTranslator.TransMsg(42742);
					}

					//view4更新(2017/9/22)
					string sSelect = "select " + "jj." + XField;
					string sMain = "from ( select " + "j." + XField;
					string sIn = "";
					string tTop = "", tAfter = "";
					string tWhere2 = "";

					// MakeTopStr turns the LineNumOnChart row limit into a select prefix (tTop)
					// and, where the limit must follow the query, a condition (tAfter) that is
					// placed in a where clause.
					SqlHelper.SQL.MakeTopStr(SystemSettings.LineNumOnChart, out tTop, "", out tAfter);
					if (TextExtensions.isNotNull(tAfter))
						tWhere2 = "where " + tAfter;

					// Ranks customers by total DEFN_F, largest first, into SQLds. If nothing is
					// returned, no pivot is built and makeDateChart later reports no data.
					if (SQLds.GetSQL("select " + tTop + " j.CUST,j.CUSTNAME from " +
						AppStartup.VSncJTbl + " j " + tWhere2 + " group by j.CUST,j.CUSTNAME order by sum(j.DEFN_F) desc", false, null) == true)//TXCHART1000
					{						
						//DataGridのColumnを動的につくる
						int sno = 0;
						do
						{
							ChartItem item = new ChartItem();
							// For two ranked customers A and B, the loop yields sSelect "select
							// jj.AFDATE,sum(F_0) as F_0,sum(F_1) as F_1", inner columns F_0 and
							// F_1 that carry DEFN_F only on their own customer's rows, and an sIn
							// that lists both codes with a leading comma.
							sSelect = sSelect + "," + "sum(F_" + sno.ToString() + ") as F_" + sno.ToString();
							sMain = sMain + "\r\n" + ",case when j.CUST=" + SqlHelper.MojiIns(SQLds.Cust) + " then DEFN_F else 0 end as F_" + sno.ToString();
							sIn = sIn + "," + SqlHelper.MojiIns(SQLds.Cust);
							item.Code = SQLds.Cust;
							item.Name = SQLds.CustName;
							item.No = sno;
							// SortedList.Add throws on a repeated code, which ends in the catch
							// below; keys are codes so makeDateChart can look up each customer's
							// column.
							CustList.Add(item.Code, item);
							sno++;
						}
						while (SQLds.Next());
					}

					// Runs only when at least one customer was ranked; RemoveStart drops the
					// leading comma from sIn.
					if (TextExtensions.isNotNull(sIn))
					{
						sIn = TextExtensions.RemoveStart(sIn, 1);
						MainDh.SelectWorkStr = sSelect + ",sum(OTHER) as OTHER";
						// OTHER carries DEFN_F for every row whose customer is not ranked, so for
						// each date the F_n columns plus OTHER add up to that date's whole DEFN_F
						// total.
						MainDh.FromWorkStr = sMain + "\r\n" + ",case when j.CUST not in(" +
						    sIn + ") then DEFN_F else 0 end as OTHER" + "\r\n" + "from " + 
							AppStartup.VSncJTbl + " j) jj";//TXCHART1000
						MainDh.WhereWorkStr = "";
						MainDh.GroupByWorkStr = "group by jj." + XField;
						MainDh.OrderByWorkStr = "order by jj." + XField;
						MainDh.Grid.Columns.Clear();
						MainDh.Grid.AutoGenerateColumns = true;
						//全明細リスト取得
						MainDh.GetSiboriData(true, null);

						MainDh.Grid.Columns[XField].HeaderText = XTitle;
						MainDh.Grid.Columns["OTHER"].HeaderText = MessageTranslator.TransMsg(4200);

						SQLds.First();
						// CustList iterates in code order, but each header is found through No, so
						// the order does not matter; a blank name falls back to the code.
						for (int cno = 0; cno < CustList.Keys.Count; cno++)
						{
							if (TextExtensions.isNotNull(CustList.Values[cno].Name))
								MainDh.Grid.Columns["F_" + CustList.Values[cno].No.ToString()].HeaderText = CustList.Values[cno].Name;
							else
								MainDh.Grid.Columns["F_" + CustList.Values[cno].No.ToString()].HeaderText = CustList.Values[cno].Code;
						}
						string tTmp = "";
						// Rewrites the XField cell of each loaded row into display form through
						// ShowDateFormat.
						do
						{
							if (XField == "HDATE")
							{
								tTmp = MainDh.Database.GetStr("HDATE");
							}
							if (XField == "AFDATE")
							{
								tTmp = MainDh.Database.GetStr("AFDATE");
							}
							MainDh.Database.SetStr(XField, UiMessages.ShowDateFormat(tTmp));
						}
						//くり返し
						while (MainDh.Database.Next());
					}
					// Called even when the ranking query returned nothing; makeDateChart then
					// shows its no-data message.
					makeDateChart(EditBName.Text, CustList);
				}
				else if (BtnEma.Checked == true)
				{
					//全明細リスト取得
					string sSelect = "";
					string sMain = "";
					string sTmp, sKey, sOkureTmp, sKeyTmp;

					// Each NumList entry becomes a 0/1 bucket column in the inner query and a
					// summed count per customer in the outer one.
					foreach (string tStr in OutstandingChartForm.NumList)
					{
						sTmp = tStr;
						sKey = UiMessages.CutStr(ref sTmp);

						// Keys become column names: a leading minus turns into m and other keys
						// get p, so key -30 gives m30 and key 5 gives p5.
						if (sKey.StartsWith("-"))
						{
							sOkureTmp = "m" + TextExtensions.RemoveStart(sKey, 1);
						}
						else
						{
							sOkureTmp = "p" + sKey;
						}

						// -30 and 30 are open-ended buckets matched with <= and >=. Every other
						// entry goes whole into an in(...) list, so it must read as SQL list text.
						if (tStr == "-30")
						{
							sMain = sMain + "\r\n" + ",case when s.DEFN_F<=" + tStr + " then 1 else 0 end as " + sOkureTmp;
						}
						else if (tStr == "30")
						{
							sMain = sMain + "\r\n" + ",case when s.DEFN_F>=" + tStr + " then 1 else 0 end as " + sOkureTmp;
						}
						else
						{
							sMain = sMain + "\r\n" + ",case when s.DEFN_F in(" + tStr + ") then 1 else 0 end as " + sOkureTmp;
						}

						sSelect = sSelect + "," + "sum(" + sOkureTmp + ") as " + sOkureTmp;
					}

					// ColumnNumOnChart limits how many customers are returned for this view.
					SqlHelper.SQL.MakeTopStr(SystemSettings.ColumnNumOnChart, out string tTop, "", out string tAfter);

					if (TextExtensions.isNotNull(tAfter))
						tAfter += " and ";

					// okure is the sum of negative DEFN_F per customer; ordering by it ascending
					// puts the largest outstanding amount first, with ties broken by name.
					MainDh.SelectWorkStr = "select " + tTop + " ss.CUSTNAME,sum(ss.okure) as okure" + sSelect;
					MainDh.FromWorkStr = "from (select s.CUSTNAME" +
						"\r\n" + ",case when s.DEFN_F<0 then s.DEFN_F else 0 end as okure" +
						sMain + "\r\n" + "from " + AppStartup.VSncJTbl + " s) ss";//未収CSV検索
					MainDh.GroupByWorkStr = "group by ss.CUSTNAME";
					MainDh.OrderByWorkStr = "order by sum(ss.okure),ss.CUSTNAME";//sort
					MainDh.GetSiboriData(true, null);
					MainDh.Grid.Columns["CUSTNAME"].HeaderText = MessageTranslator.TransMsg(3345);//得意先
					MainDh.Grid.Columns["okure"].HeaderText = MessageTranslator.TransMsg(42743);//未収合計

					// Relabels bucket columns. p0 gets its own text. For other names, the part
					// after the first letter is checked against the listed numbers and gets ～ if
					// it matches; then m and p are swapped for translated words and a suffix is
					// appended. For example, m30 becomes the m word, then 30～, then the suffix.
					for (int cno = 2; cno < MainData.Table.Columns.Count; cno++)
					{
						sKeyTmp = MainData.Table.Columns[cno].ColumnName;

						if (sKeyTmp == "p0")
						{
							sKeyTmp = MessageTranslator.TransMsg(42744);//本日あて先
						}
						else
						{
							if(TextExtensions.In(TextExtensions.RemoveStart(sKeyTmp, 1), new string[] {"30","25","20","16","13","10","8","6"}))
							{
								sKeyTmp += "～";
							}

							sKeyTmp = sKeyTmp.Replace("m", MessageTranslator.TransMsg(3219))
								.Replace("p", MessageTranslator.TransMsg(3722))
								+ MessageTranslator.TransMsg(2849);//両方
						}

						MainDh.Grid.Columns[cno].HeaderText = sKeyTmp;
					}
					makeLetheChart();
				}
				// This return still passes through finally.
				return;
			}
			catch (Exception ex)
			{
				// Any failure in the queries, the lookups or the chart is shown as a message and
				// is not rethrown.
				AppStartup.Err.Show(MessageTranslator.TransMsg(42725),
					ex,//エラーメッセージ
					ErrorHandler.ErrLevel.ERRONLYMSG);
			}
			finally
			{
				MouseDef();
			}
		}
		#endregion
		#region FFF

		protected override void Dispose(bool disposing)
		{
			// components is disposed only when managed disposal is requested and it is set; base
			// disposal always follows.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent2()
		{
			// Creates only the toolbar items. The chart, binding source and panels touched below
			// are base members, suspended here so the added toolbar and the new child order are
			// laid out once at the end.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerChartForm));
			this.HeaderBarStyle = new StatefulToolStrip();
			this.BtnDate = new MacroButton();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.BtnFDate = new MacroButton();
			this.BtnNDate = new MacroButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.BtnEma = new MacroButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.LblBName = new ToolStripLabel();
			this.EditBName = new ToolStripTextBox();
			this.BtnBName = new MacroButton();
			this.Chart02.BeginInit();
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
			this.HeaderBarStyle.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			this.PnlHeader.Controls.Add(this.HeaderBarStyle);
			this.PnlHeader.Controls.SetChildIndex(this.HeaderBarStyle, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// HeaderBarStyle
			// 
			this.HeaderBarStyle._AllUpOnClosing = false;
			this.HeaderBarStyle.Dock = DockStyle.None;

			// Display order is BtnDate, BtnEma, the two date-field buttons, then the name filter,
			// which differs from the creation order.
			this.HeaderBarStyle.Items.AddRange(new ToolStripItem[] {
			this.BtnDate,
            this.toolStripSeparator2,
            this.BtnEma,
            this.toolStripSeparator3,
            this.BtnFDate,
            this.BtnNDate,
            this.toolStripSeparator1,
            this.LblBName,
			this.EditBName,
			this.BtnBName
            });

			this.HeaderBarStyle.Location = new System.Drawing.Point(759, 2);
			this.HeaderBarStyle.Name = "BarStyle";
			this.HeaderBarStyle.Size = new System.Drawing.Size(532, 25);
			this.HeaderBarStyle.TabIndex = 45;
			this.HeaderBarStyle.Text = "tBar1";
			// 
			// BtnDate
			// 
			this.BtnDate.AccessibleName = "BtnNAUP";
			// CheckOnClick makes each click toggle Checked, and BtnDate_Click branches on that
			// state.
			this.BtnDate.CheckOnClick = true;
			this.BtnDate.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnDate.Image = (System.Drawing.Image)resources.GetObject("BtnDate.Image");
			this.BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDate.Name = "BtnDate";
			this.BtnDate.Size = new System.Drawing.Size(33, 22);
			//毎日毎週毎月
			this.BtnDate.Text = MessageTranslator.TransMsg(42714);
			this.BtnDate.ToolTipText = MessageTranslator.TransMsg(42817);
			this.BtnDate.Click += new System.EventHandler(this.BtnDate_Click);

			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator2";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnFDate
			// 
			this.BtnFDate.AccessibleName = "Btn2NAUP";
			this.BtnFDate.CheckOnClick = true;
			this.BtnFDate.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnFDate.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnFDate.Image = (System.Drawing.Image)resources.GetObject("BtnFDate.Image");
			this.BtnFDate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnFDate.Name = "BtnFDate";
			this.BtnFDate.Size = new System.Drawing.Size(74, 22);
			//前回発行日
			this.BtnFDate.Text = MessageTranslator.TransMsg(42821);
			this.BtnFDate.ToolTipText = MessageTranslator.TransMsg(42822);
			// The date-field buttons and BtnEma share BtnDate_Click, so clicking any of them
			// rebuilds the current view.
			this.BtnFDate.Click += new System.EventHandler(this.BtnDate_Click);
			// 
			// BtnNDate
			// 
			this.BtnNDate.AccessibleName = "Btn2NAUP";
			this.BtnNDate.CheckOnClick = true;
			this.BtnNDate.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnNDate.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnNDate.Image = (System.Drawing.Image)resources.GetObject("BtnNDate.Image");
			this.BtnNDate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnNDate.Name = "BtnNDate";
			this.BtnNDate.Size = new System.Drawing.Size(74, 22);
			//次回発行日
			this.BtnNDate.Text = MessageTranslator.TransMsg(42823);
			this.BtnNDate.ToolTipText = MessageTranslator.TransMsg(42824);
			this.BtnNDate.Click += new System.EventHandler(this.BtnDate_Click);
			
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator1";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnEma
			// 
			this.BtnEma.AccessibleName = "BtnNAUP";
			this.BtnEma.CheckOnClick = true;
			this.BtnEma.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnEma.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnEma.Image = (System.Drawing.Image)resources.GetObject("BtnEma.Image");
			this.BtnEma.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnEma.Name = "BtnEma";
			this.BtnEma.Size = new System.Drawing.Size(57, 22);
			//未収目安
			this.BtnEma.Text = MessageTranslator.TransMsg(42846);
			this.BtnEma.ToolTipText = MessageTranslator.TransMsg(42847);
			this.BtnEma.Click += new System.EventHandler(this.BtnDate_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "Separator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// LblBName
			// 
			this.LblBName.Name = "LblBName";
			this.LblBName.Size = new System.Drawing.Size(41, 22);
			this.LblBName.Text = MessageTranslator.TransMsg(3316);
			// 
			// EditBName
			// 
			this.EditBName.Name = "EditBName";
			this.EditBName.Size = new System.Drawing.Size(200, 25);
			this.EditBName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditBName_KeyDown);
			// 
			// BtnBName
			// 
			this.BtnBName.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
			this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnBName.Name = "BtnBName";
			this.BtnBName.Size = new System.Drawing.Size(23, 22);
			this.BtnBName.Text = "toolStripButton1";
			this.BtnBName.Click += new System.EventHandler(Xx_MojiButtonClick);
			// 
			// CustomerChartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Name = "DD_ShincJ";
			this.Text = "DD_ShincJ";
			// Each SetChildIndex to 0 moves that control to the front in turn, so the last call
			// ends frontmost and the call order sets the docking order of the base controls.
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
			this.Chart02.EndInit();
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
			this.HeaderBarStyle.ResumeLayout(false);
			this.HeaderBarStyle.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private StatefulToolStrip HeaderBarStyle;
		public MacroButton BtnDate;
		private ToolStripSeparator toolStripSeparator3;
		private MacroButton BtnFDate;
		private MacroButton BtnNDate;
		private ToolStripSeparator toolStripSeparator2;
		private MacroButton BtnEma;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripLabel LblBName;
		private ToolStripTextBox EditBName;
		private MacroButton BtnBName;
		private IContainer components;


		#endregion
		#endregion
	}
}
