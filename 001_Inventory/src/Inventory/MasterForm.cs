/*
 * Shows inventory master rows in a grid and charts day-based stock measures as bars. Toolbar
 * buttons set the state that PrepareSQL reads: the sort column, which stock figure drops zero
 * rows, and which divisor turns quantities into days. It expands the [_DAY] placeholder into
 * computed columns before handing the strings to the base class. After each fetch, AfterGetData
 * rebuilds Chart02 from the five checked chart menu items. Those checked flags are loaded as a
 * comma string in Each_Load and written back in MasterForm_FormClosing, in the same order.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;

namespace Inventory
{
	public class MasterForm : BaseDataForm
	{
		/// <summary>
		/// Holds this form's saved settings; only the Koumoku chart-item flags are read and written
		/// here.
		/// </summary>
		public ContStore ContractDb = AppStartup.ClientDb;
		/// <summary>
		/// Builds SQL fragments for this form: AND/OR joins through BetweenAnd and BetweenOr, and
		/// quoted literals through MojiIns.
		/// </summary>
		public InventoryCalculator DefaultDb = AppStartup.LedgerDb;
		public static MasterForm Current;
		public MasterFormLib FrmLib;
		private System.ComponentModel.IContainer components;
		#region デザイナー成果物

		private FilterToolStrip BarStyle;
	#region ToolStripButton
		
		public MacroButton BtnZaik;
		private MacroButton BtnZaikDay;
		private MacroButton BtnGaku;
		private MacroButton BtnStZaik;
		private MacroButton BtnLotS;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private MacroButton BtnRiron;
		private MacroButton BtnPlan;
		private MacroButton BtnYotei;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private MacroButton BtnSeik;
		private MacroButton BtnZOld;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private MacroButton BtnZaikZ;
		private MacroButton BtnSumVol0;
		#endregion
		#endregion

		public static System.Type formType = typeof(MasterForm);

		/// <summary>
		/// イベントの登録と、初期化
		/// </summary>
		public MasterForm()
		{
			FrmCnt.UseBarDesName = true;
			InitializeComponent();
			FrmLib = new MasterFormLib();
			// Points the base class's Lib at this form's library instance.
			Lib = FrmLib;
		}
		#region オーバーライドメソッド

		override public void On_DebBtn_Click(object sender,System.EventArgs e)
		{

		}

		/// <summary>
		/// Created at field initialisation, so they exist before Each_Load sets them up and before
		/// FormClosing reads their Checked values.
		/// </summary>
		private MacroMenuItem MenuDes = new MacroMenuItem();
		private MacroMenuItem MenuKansei = new MacroMenuItem();
		private MacroMenuItem MenuKout = new MacroMenuItem();
		private MacroMenuItem MenuGai = new MacroMenuItem();
		private MacroMenuItem MenuHatu = new MacroMenuItem();
		private MacroMenuItem MenuVO = new MacroMenuItem();

		override public void Each_Load(Object sender,System.EventArgs e)
		{
			base.Each_Load(sender,e);
			ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42752);
			ChartTitle2.Text = AlneNix.MessageTranslator.TransMsg(42753);

			// The five CutInt calls below run in the same order as the five flags
			// MasterForm_FormClosing writes: Kansei, Kout, Gai, Hatu, VO. A stored 1 checks the
			// item.
			string Koumoku = ContractDb.GetTxt(this.Name,"Koumoku","1,1,1,1,0,0,",AlneNix.AppGlobals.AttribType.prv);
			MenuDes.Text = AlneNix.MessageTranslator.TransMsg(42754);

			MenuKansei.Text = AlneNix.MessageTranslator.TransMsg(42755);
			MenuKansei.Checked = AppStartup.Ui.CutInt(ref Koumoku) == 1;
			MenuKansei.Click += MenuClick;
			MenuKout.Text = AlneNix.MessageTranslator.TransMsg(42756);
			MenuKout.Checked = AppStartup.Ui.CutInt(ref Koumoku) == 1;
			MenuKout.Click += MenuClick;
			MenuGai.Text = AlneNix.MessageTranslator.TransMsg(3075);
			MenuGai.Checked = AppStartup.Ui.CutInt(ref Koumoku) == 1;
			MenuGai.Click += MenuClick;
			MenuHatu.Text = AlneNix.MessageTranslator.TransMsg(42757);
			MenuHatu.Checked = AppStartup.Ui.CutInt(ref Koumoku) == 1;
			MenuHatu.Click += MenuClick;
			MenuVO.Text = AlneNix.MessageTranslator.TransMsg(13373);
			MenuVO.Checked = AppStartup.Ui.CutInt(ref Koumoku) == 1;
			MenuVO.Click += MenuClick;

			MenuDes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				MenuKansei,
				MenuKout,
				MenuGai,
				MenuHatu,
				MenuVO
			});
			// Adds the chart-item menu at position 4 of the main menu strip.
			MenuMain.Items.Insert(4
				,MenuDes
				);
		}

		/// <summary>
		/// Toggles the item itself, then redraws only the chart from the already loaded table, with
		/// no new query.
		/// </summary>
		private void MenuClick(object sender,System.EventArgs e)
		{
			((MacroMenuItem)sender).Checked = !((MacroMenuItem)sender).Checked;
			SetMaxDayScale();
		}


		/// <summary>
		/// リフレッシュ
		/// </summary>
		override public void Each_AfterShown()
		{
			base.Each_AfterShown();
			SetChecked(BarStyle,false);
			// With BtnZaikDay and BtnRiron both checked, PrepareSQL sorts by RIRONZAIK_DAY
			// descending.
			if(AppStartup.Network.DownBtnAll)
			{
				ULF.Click(BtnZaikDay,true);
				ULF.Click(BtnRiron,true);
			}

			foreach(GridEditor Dh in this.DhList)
			{
				foreach(DataGridViewColumn Dc in Dh.grid.Columns)
				{
					// Highlights the columns that can be charted: every computed _DAY column, plus
					// SUMLEAD and DKAKU, which are the Hatu and VO series.
					if( Dc.DataPropertyName.ToString().Contains("_DAY")  ||
						TextExtensions.In(Dc.DataPropertyName,new string[] 
					{
						"SUMLEAD",
						"DKAKU"
					}))
					{
						Dc.HeaderCell.Style.BackColor = System.Drawing.Color.LightYellow;
					}
				}
			}

		}

		private void MasterForm_FormClosing(object sender,FormClosingEventArgs e)
		{
			// Builds five "0,"/"1," pairs in the order Each_Load reads them. For example, only
			// Kansei and VO checked gives "1,0,0,0,1,".
			string Koumoku = "";
			if(MenuKansei.Checked)
			{
				Koumoku += "1,";
			}
			else
			{
				Koumoku += "0,";
			}
			if(MenuKout.Checked)
			{
				Koumoku += "1,";
			}
			else
			{
				Koumoku += "0,";
			}
			if(MenuGai.Checked)
			{
				Koumoku += "1,";
			}
			else
			{
				Koumoku += "0,";
			}
			if(MenuHatu.Checked)
			{
				Koumoku += "1,";
			}
			else
			{
				Koumoku += "0,";
			}

			if(MenuVO.Checked)
			{
				Koumoku += "1,";
			}
			else
			{
				Koumoku += "0,";
			}

			ContractDb.SetTxt(AlneNix.AppGlobals.MyUserID
				,Name
				,"Koumoku"
				,Koumoku
				,AlneNix.AppGlobals.AttribType.prv);
		}

		/// <summary>
		/// Joins the checked category buttons with OR and then ANDs the group onto whereStr. Every
		/// category except Shikyu also applies the NotEqOrNull condition on DOFUKUSUU against 5.
		/// Shikyu selects only DOFUKUSUU=5, and only counts while its button is visible.
		/// </summary>
		override public string DesNameFilter(GridEditor Dh,string whereStr)
		{
			string BtnStr = "";

			string m = "m.";
			if(Dh.BtnDesKansei.Checked)
			{
				string WHEstr = m + "OYAK=0 and "
					+ AlneNix.AppGlobals.LL.NotEqOrNull(m + "DOFUKUSUU","5");
				// Assigned directly because this is the first branch, so BtnStr is still empty
				// here.
				BtnStr = "(" + WHEstr + ")";
			}

			if(Dh.BtnDesKout.Checked)
			{
				string WHEstr = "";
				WHEstr = m + "OYAK>0 and "
					+ m + "OYAK<255 and "
					+ AlneNix.AppGlobals.LL.NotEqOrNull(m + "DOFUKUSUU","5");

				WHEstr = DefaultDb.BetweenAnd(WHEstr
					,m + "DESNAME like " + DefaultDb.MojiIns("WORK%")
					);

				WHEstr = "(" + WHEstr + ")";
				// Later categories are added with BetweenOr, so two checked categories give (A)
				// joined with (B).
				BtnStr = DefaultDb.BetweenOr(BtnStr,WHEstr);
			}

			if(Dh.BtnDesGai.Checked)
			{
				string WHEstr = "";
				WHEstr = AlneNix.AppGlobals.LL.NotEqOrNull(m + "DOFUKUSUU","5");

				WHEstr = DefaultDb.BetweenAnd(WHEstr
					,m + "DESNAME like " + DefaultDb.MojiIns("GAIC%")
					);

				WHEstr = "(" + WHEstr + ")";
				BtnStr = DefaultDb.BetweenOr(BtnStr,WHEstr);
			}

			if(Dh.BtnDesHatu.Checked)
			{
				string WHEstr = "";
				WHEstr = AlneNix.AppGlobals.LL.NotEqOrNull(m + "DOFUKUSUU","5");

				WHEstr = DefaultDb.BetweenAnd(WHEstr
					,m + "DESNAME like " + DefaultDb.MojiIns("SLIP%")
					);

				WHEstr = "(" + WHEstr + ")";
				BtnStr = DefaultDb.BetweenOr(BtnStr,WHEstr);
			}


			if(Dh.BtnDesShikyu.Visible && Dh.BtnDesShikyu.Checked)
			{
				string WHEstr = "";
				WHEstr = m + "DOFUKUSUU=5";
				WHEstr = "(" + WHEstr + ")";
				BtnStr = DefaultDb.BetweenOr(BtnStr,WHEstr);
			}

			// Wraps the group only when it is non-empty, so an empty group does not add "()" to
			// the WHERE clause.
			if(BtnStr != "")
			{
				BtnStr="(" + BtnStr + ")";
			}
			return DefaultDb.BetweenAnd(whereStr,BtnStr);
		}

		/// <summary>
		/// SQL終了後処理
		/// </summary>
		/// <param name="Dh"></param>
		public override void AfterGetData(GridEditor Dh)
		{
			base.AfterGetData(Dh);
			// Redraws the chart after every fetch so its series bind to the newly loaded table.
			SetMaxDayScale();
		}
		/// <summary>
		/// SQL作成＆編集
		/// </summary>
		/// <param name="Dh"></param>
		/// <param name="SelectStr"></param>
		/// <param name="FromStr"></param>
		/// <param name="WhereStr"></param>
		/// <param name="UnionStr"></param>
		/// <param name="OrderByStr"></param>
		public override void PrepareSQL(GridEditor Dh,
			ref string SelectStr,
			ref string FromStr,
			ref string WhereStr,
			ref string UnionStr,
			ref string OrderByStr)
		{
			//*****************
			//SQLのオーダー順
			//*****************
			if(BtnZaikDay.Checked)	//在庫日数
			{
				// Only applies while BtnZaikDay is checked. The first checked button among Riron,
				// Plan, Yotei and Zaik picks the day column; if none is checked, OrderByStr keeps
				// what it was given.
				if(BtnRiron.Checked)
				{
					OrderByStr = "order by RIRONZAIK_DAY desc";
				}
				else if(BtnPlan.Checked)
				{
					OrderByStr = "order by PLANZAIK_DAY desc";
				}
				else if(BtnYotei.Checked)
				{
					OrderByStr = "order by YOTEIZAIK_DAY desc";
				}
				else if(BtnZaik.Checked)
				{
					OrderByStr = "order by ZAIK_DAY desc";
				}
			}
			else if(BtnGaku.Checked)	//在庫額
			{
				OrderByStr = "order by ZAIKGAKU desc";
			}
			else if(BtnStZaik.Checked)	//安全在庫日数
			{
				OrderByStr = "order by STZAIK_DAY desc";
			}
			else if(BtnLotS.Checked)	//=ロットサイズ日数
			{
				OrderByStr = "order by LOTS_DAY desc";
			}


			// Unless BtnZaikZ is checked, rows whose selected stock figure is zero are dropped.
			// The same Riron, Plan, Yotei, Zaik priority applies.
			if(!BtnZaikZ.Checked)
			{
				if(BtnRiron.Checked)
				{
					WhereStr=DefaultDb.BetweenAnd(WhereStr,"RIRONZAIK<>0");
				}
				else if(BtnPlan.Checked)
				{
					WhereStr=DefaultDb.BetweenAnd(WhereStr,"PLANZAIK<>0");
				}
				else if(BtnYotei.Checked)
				{
					WhereStr=DefaultDb.BetweenAnd(WhereStr,"YOTEIZAIK<>0");
				}
				else if(BtnZaik.Checked)
				{
					WhereStr=DefaultDb.BetweenAnd(WhereStr,"ZAIK<>0");
				}
			}


			//日数０の物を除外
			string ALL = "((m.PV_36/" + AlneNix.AppGlobals.Maxb.ToString() + "+m.OUT_DAY)/2)";

			// Picks the daily-usage divisor. With only Seik it is PV_36/Maxb, with only ZOld it is
			// OUT_DAY, and with both or neither it is the average of the two. For example, 10 and
			// 20 average to 15, so ZAIK 300 becomes ZAIK_DAY 20.0.
			if(BtnSeik.Checked && !BtnZOld.Checked)
			{
				ALL = "(m.PV_36/" + AlneNix.AppGlobals.Maxb.ToString() + ")";
			}
			else if(!BtnSeik.Checked  && BtnZOld.Checked)
			{
				ALL = "m.OUT_DAY";
			}


			// When BtnSumVol0 is checked, zero-divisor rows stay in the result and the case
			// expressions below give them 9999 instead of dividing by zero.
			if(!BtnSumVol0.Checked)
			{
				WhereStr=DefaultDb.BetweenAnd(WhereStr,ALL + "<>0");
			}

			// Replaces the [_DAY] placeholder with six columns, each a stock measure divided by
			// ALL and rounded to one decimal.
			SelectStr = SelectStr.Replace("[_DAY]",
				"\r\n,case when " + ALL + "<>0 then round(m.RIRONZAIK/" + ALL + ",1) else 9999 end as RIRONZAIK_DAY\r\n"
				+ ",case when " + ALL + "<>0 then round(m.PLANZAIK/" + ALL + ",1) else 9999 end as PLANZAIK_DAY\r\n"
				+ ",case when " + ALL + "<>0 then round(m.YOTEIZAIK/"	+ ALL + ",1) else 9999 end as YOTEIZAIK_DAY\r\n"
				+ ",case when " + ALL + "<>0 then round(m.ZAIK/" + ALL + ",1) else 9999 end as ZAIK_DAY\r\n"
				+ ",case when " + ALL + "<>0 then round(m.STZAIK/" + ALL + ",1) else 9999 end as STZAIK_DAY\r\n"
				+ ",case when " + ALL + "<>0 then round(m.LOTS/" + ALL + ",1) else 9999 end as LOTS_DAY"
				);
			// Called last so the base class receives the edited SELECT, WHERE and ORDER BY
			// strings.
			base.PrepareSQL(Dh,ref SelectStr,ref FromStr,ref WhereStr,ref UnionStr,ref OrderByStr);
		}

		/// <summary>
		/// 日数スケールを変更
		/// </summary>
		private void SetMaxDayScale()
		{
			// Clears the chart first, so an empty result leaves no stale series or area behind.
			Chart02.Series.Clear();
			Chart02.ChartAreas.Clear();

			if(!MainDh.Db.ExistRecord)
			{
				return;
			}

			ChartArea xArea = new ChartArea();
			xArea.AxisX.LabelStyle.Interval = 1;
			xArea.AxisX.LabelStyle.Angle = -45;
			// Reverses the category axis, and Interval 1 labels every NAME row.
			xArea.AxisX.IsReversed = true;
			xArea.AxisX.MajorGrid.Enabled=false;
			xArea.AxisX.MajorTickMark.Enabled=false;

			Chart02.ChartAreas.Add(xArea);
			Chart02.DataSource=MainDh.Db.Table;

			int i;
			//在庫日数
			if(MenuKansei.Checked)
			{
				// Defaults to RIRONZAIK_DAY when none of Plan, Yotei or Zaik is checked, which
				// mirrors PrepareSQL's priority.
				string MenuStr = AlneNix.MessageTranslator.TransMsg(42758);
				string ColStr = "RIRONZAIK_DAY";

				if(BtnPlan.Checked)
				{
					MenuStr = AlneNix.MessageTranslator.TransMsg(42759);
					ColStr = "PLANZAIK_DAY";
				}
				else if(BtnYotei.Checked)
				{
					MenuStr = AlneNix.MessageTranslator.TransMsg(42760);
					ColStr = "YOTEIZAIK_DAY";
				}
				else if(BtnZaik.Checked)
				{
					MenuStr = AlneNix.MessageTranslator.TransMsg(42761);
					ColStr = "ZAIK_DAY";
				}
				Chart02.Series.Add(MenuStr);
				// The series count depends on which items are checked, so the series just added is
				// always the last index.
				i = Chart02.Series.Count - 1;
				Chart02.Series[i].XValueMember="NAME";
				Chart02.Series[i].ChartType = SeriesChartType.Bar;
				Chart02.Series[i].YValueMembers = ColStr;
			}

			//安全在庫
			if(MenuKout.Checked)
			{
				Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(3054));
				i = Chart02.Series.Count - 1;
				Chart02.Series[i].XValueMember="NAME";
				Chart02.Series[i].ChartType = SeriesChartType.Bar;
				Chart02.Series[i].YValueMembers = "STZAIK_DAY";
			}


			//ロットサイズ
			if(MenuGai.Checked)
			{
				Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(3075));
				i = Chart02.Series.Count - 1;
				Chart02.Series[i].XValueMember="NAME";
				Chart02.Series[i].ChartType = SeriesChartType.Bar;
				Chart02.Series[i].YValueMembers = "LOTS_DAY";
			}



			if(MenuHatu.Checked)
			{
				Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(42757));
				i = Chart02.Series.Count - 1;
				Chart02.Series[i].XValueMember="NAME";
				Chart02.Series[i].ChartType = SeriesChartType.Bar;
				Chart02.Series[i].YValueMembers = "SUMLEAD";
			}

			if(MenuVO.Checked)
			{
				Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(13373));
				i = Chart02.Series.Count - 1;
				Chart02.Series[i].XValueMember="NAME";
				Chart02.Series[i].ChartType = SeriesChartType.Bar;
				Chart02.Series[i].YValueMembers = "DKAKU";
			}

			// Pulls each series' X and Y values from MainDh.Db.Table.
			Chart02.DataBind();
		}

		private void MasterFormBtn_Click(object sender,System.EventArgs e)
		{
			try
			{
				// Every toolbar button routes here. The main tab is selected and SaiHyouji(0)
				// reruns, and the finally block calls MouseDef on both the success and the error
				// path.
				MouseHG();

				this.TabCntMain.SelectedTab = this.TabMain;
				SaiHyouji(0);
				return;
			}
			catch(System.Exception ex)
			{
				AlneNix.AppGlobals.Err.Show(AlneNix.MessageTranslator.TransMsg(42725),ex,0);
			}
			finally
			{
				MouseDef();
			}

		}


		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Disposes designer components only on an explicit dispose, then lets the base class
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///  デザイナー サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MasterForm));
			this.BarStyle = new FilterToolStrip();
			this.BtnZaikDay = new MacroButton();
			this.BtnGaku = new MacroButton();
			this.BtnStZaik = new MacroButton();
			this.BtnLotS = new MacroButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnRiron = new MacroButton();
			this.BtnPlan = new MacroButton();
			this.BtnYotei = new MacroButton();
			this.BtnZaik = new MacroButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnSeik = new MacroButton();
			this.BtnZOld = new MacroButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnZaikZ = new MacroButton();
			this.BtnSumVol0 = new MacroButton();
			((System.ComponentModel.ISupportInitialize)(this.Chart02)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BSS)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.DPnlIkkatu.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.BarStyle.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.PnlSQL, 0);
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
			// DPnlIkkatu
			// 
			this.DPnlIkkatu.Controls.SetChildIndex(this.CBxDelete, 0);
			this.DPnlIkkatu.Controls.SetChildIndex(this.ECValue, 0);
			this.DPnlIkkatu.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.DPnlIkkatu.Controls.SetChildIndex(this.EditKoumoku00, 0);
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
			this.BarStyle.Dock = DockStyle.None;
			this.BarStyle.Items.AddRange(new ToolStripItem[] {
									this.BtnZaikDay,
									this.BtnGaku,
									this.BtnStZaik,
									this.BtnLotS,
									this.toolStripSeparator3,
									this.BtnRiron,
									this.BtnPlan,
									this.BtnYotei,
									this.BtnZaik,
									this.toolStripSeparator2,
									this.BtnSeik,
									this.BtnZOld,
									this.toolStripSeparator1,
									this.BtnZaikZ,
									this.BtnSumVol0});
			this.BarStyle.Location = new System.Drawing.Point(766, 2);
			this.BarStyle.Name = "BarStyle";
			this.BarStyle.Size = new System.Drawing.Size(774, 25);
			this.BarStyle.TabIndex = 20;
			this.BarStyle.Text = "tBar1";
			// 
			// BtnZaikDay
			// 
			this.BtnZaikDay.AccessibleName = "BtnNAUP";
			this.BtnZaikDay.CheckOnClick = true;
			this.BtnZaikDay.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnZaikDay.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnZaikDay.Image = ((System.Drawing.Image)(resources.GetObject("BtnZaikDay.Image")));
			this.BtnZaikDay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnZaikDay.Name = "BtnZaikDay";
			this.BtnZaikDay.Size = new System.Drawing.Size(57, 22);
			this.BtnZaikDay.Text = AlneNix.MessageTranslator.TransMsg(42755);
			this.BtnZaikDay.ToolTipText = AlneNix.MessageTranslator.TransMsg(42774);
			this.BtnZaikDay.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnGaku
			// 
			this.BtnGaku.AccessibleName = "BtnNAUP";
			this.BtnGaku.CheckOnClick = true;
			this.BtnGaku.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnGaku.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnGaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnGaku.Image")));
			this.BtnGaku.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnGaku.Name = "BtnGaku";
			this.BtnGaku.Size = new System.Drawing.Size(57, 22);
			this.BtnGaku.Text = AlneNix.MessageTranslator.TransMsg(42775);
			this.BtnGaku.ToolTipText = AlneNix.MessageTranslator.TransMsg(42776);
			this.BtnGaku.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnStZaik
			// 
			this.BtnStZaik.AccessibleName = "BtnNAUP";
			this.BtnStZaik.CheckOnClick = true;
			this.BtnStZaik.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnStZaik.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnStZaik.Image = ((System.Drawing.Image)(resources.GetObject("BtnStZaik.Image")));
			this.BtnStZaik.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnStZaik.Name = "BtnStZaik";
			this.BtnStZaik.Size = new System.Drawing.Size(57, 22);
			this.BtnStZaik.Text = AlneNix.MessageTranslator.TransMsg(3054);
			this.BtnStZaik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42777);
			this.BtnStZaik.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnLotS
			// 
			this.BtnLotS.AccessibleName = "BtnNAUP";
			this.BtnLotS.CheckOnClick = true;
			this.BtnLotS.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnLotS.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnLotS.Image = ((System.Drawing.Image)(resources.GetObject("BtnLotS.Image")));
			this.BtnLotS.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnLotS.Name = "BtnLotS";
			this.BtnLotS.Size = new System.Drawing.Size(62, 22);
			this.BtnLotS.Text = AlneNix.MessageTranslator.TransMsg(3075);
			this.BtnLotS.ToolTipText = AlneNix.MessageTranslator.TransMsg(42778);
			this.BtnLotS.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnRiron
			// 
			this.BtnRiron.AccessibleName = "BtnNAUP1";
			this.BtnRiron.CheckOnClick = true;
			this.BtnRiron.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnRiron.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnRiron.Image = ((System.Drawing.Image)(resources.GetObject("BtnRiron.Image")));
			this.BtnRiron.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnRiron.Name = "BtnRiron";
			this.BtnRiron.Size = new System.Drawing.Size(57, 22);
			this.BtnRiron.Text = AlneNix.MessageTranslator.TransMsg(42779);
			this.BtnRiron.ToolTipText = AlneNix.MessageTranslator.TransMsg(42780);
			this.BtnRiron.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnPlan
			// 
			this.BtnPlan.AccessibleName = "BtnNAUP1";
			this.BtnPlan.CheckOnClick = true;
			this.BtnPlan.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnPlan.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnPlan.Image = ((System.Drawing.Image)(resources.GetObject("BtnPlan.Image")));
			this.BtnPlan.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnPlan.Name = "BtnPlan";
			this.BtnPlan.Size = new System.Drawing.Size(57, 22);
			this.BtnPlan.Text = AlneNix.MessageTranslator.TransMsg(42781);
			this.BtnPlan.ToolTipText = AlneNix.MessageTranslator.TransMsg(42782);
			this.BtnPlan.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnYotei
			// 
			this.BtnYotei.AccessibleName = "BtnNAUP1";
			this.BtnYotei.CheckOnClick = true;
			this.BtnYotei.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnYotei.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnYotei.Image = ((System.Drawing.Image)(resources.GetObject("BtnYotei.Image")));
			this.BtnYotei.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnYotei.Name = "BtnYotei";
			this.BtnYotei.Size = new System.Drawing.Size(57, 22);
			this.BtnYotei.Text = AlneNix.MessageTranslator.TransMsg(42783);
			this.BtnYotei.ToolTipText = AlneNix.MessageTranslator.TransMsg(42784);
			this.BtnYotei.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnZaik
			// 
			this.BtnZaik.AccessibleName = "BtnNAUP1";
			this.BtnZaik.CheckOnClick = true;
			this.BtnZaik.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnZaik.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnZaik.Image = ((System.Drawing.Image)(resources.GetObject("BtnZaik.Image")));
			this.BtnZaik.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnZaik.Name = "BtnZaik";
			this.BtnZaik.Size = new System.Drawing.Size(57, 22);
			this.BtnZaik.Text = AlneNix.MessageTranslator.TransMsg(3126);
			this.BtnZaik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42785);
			this.BtnZaik.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnSeik
			// 
			this.BtnSeik.AccessibleName = "";
			this.BtnSeik.CheckOnClick = true;
			this.BtnSeik.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnSeik.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnSeik.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeik.Image")));
			this.BtnSeik.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSeik.Name = "BtnSeik";
			this.BtnSeik.Size = new System.Drawing.Size(69, 22);
			this.BtnSeik.Text = AlneNix.MessageTranslator.TransMsg(42786);
			this.BtnSeik.ToolTipText = AlneNix.MessageTranslator.TransMsg(42787);
			this.BtnSeik.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnZOld
			// 
			this.BtnZOld.AccessibleName = "";
			this.BtnZOld.CheckOnClick = true;
			this.BtnZOld.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnZOld.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnZOld.Image = ((System.Drawing.Image)(resources.GetObject("BtnZOld.Image")));
			this.BtnZOld.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnZOld.Name = "BtnZOld";
			this.BtnZOld.Size = new System.Drawing.Size(69, 22);
			this.BtnZOld.Text = AlneNix.MessageTranslator.TransMsg(42788);
			this.BtnZOld.ToolTipText = AlneNix.MessageTranslator.TransMsg(42789) + AlneNix.MessageTranslator.TransMsg(42790);
			this.BtnZOld.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnZaikZ
			// 
			this.BtnZaikZ.AccessibleName = "";
			this.BtnZaikZ.CheckOnClick = true;
			this.BtnZaikZ.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnZaikZ.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnZaikZ.Image = ((System.Drawing.Image)(resources.GetObject("BtnZaikoZero.Image")));
			this.BtnZaikZ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnZaikZ.Name = "BtnZaikoZero";
			this.BtnZaikZ.Size = new System.Drawing.Size(52, 22);
			this.BtnZaikZ.Text = AlneNix.MessageTranslator.TransMsg(42791);
			this.BtnZaikZ.ToolTipText = AlneNix.MessageTranslator.TransMsg(42792);
			this.BtnZaikZ.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// BtnSumVol0
			// 
			this.BtnSumVol0.AccessibleName = "";
			this.BtnSumVol0.CheckOnClick = true;
			this.BtnSumVol0.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnSumVol0.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnSumVol0.Image = ((System.Drawing.Image)(resources.GetObject("BtnVolZero.Image")));
			this.BtnSumVol0.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSumVol0.Name = "BtnVolZero";
			this.BtnSumVol0.Size = new System.Drawing.Size(64, 22);
			this.BtnSumVol0.Text = AlneNix.MessageTranslator.TransMsg(42793);
			this.BtnSumVol0.ToolTipText = AlneNix.MessageTranslator.TransMsg(42794);
			this.BtnSumVol0.Click += new System.EventHandler(this.MasterFormBtn_Click);
			// 
			// MasterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Name = "DD_Master";
			this.Text = "DD_Master";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MasterForm_FormClosing);
			this.Controls.SetChildIndex(this.Chart02, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlJyoku, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnlIkkatu, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			((System.ComponentModel.ISupportInitialize)(this.Chart02)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BSS)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.DPnlIkkatu.ResumeLayout(false);
			this.DPnlIkkatu.PerformLayout();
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

	}
}
