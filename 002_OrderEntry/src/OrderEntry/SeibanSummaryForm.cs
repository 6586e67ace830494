/*
 * Shows open seiban rows as a calendar grid on an extra tab, next to the inherited list on the
 * main tab. Each_Load builds the grid: a configurable set of frozen fixed columns, then one column
 * per calendar day, with off days narrowed and reddened and past days shaded. LoadSeibanGrid reads
 * every row with a null FDATE, fills the fixed columns, and stores a decimal or a Color in
 * day-cell Tags, which Dgv_CellPainting turns into progress bars and marker strips. Shared toolbar
 * buttons branch on the selected tab, and the aggregate button recomputes every open row inside
 * one transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public class SeibanSummaryForm: DataEntryForm {
		public SeibanSummaryFormLib FrmLib;
		public static SeibanSummaryForm Instance;
		//--------------cs·vs--------------------------
		int todayColumn;
		/// <summary>
		/// Widths in pixels for working-day and off-day calendar columns.
		/// </summary>
		int dayWidth = 30;
		int offDayWidth = 15;
		/// <summary>
		/// Number of frozen leading columns; Each_Load replaces this default with the count of
		/// configured field names, so all column arithmetic must run after that.
		/// </summary>
		int fixedCols  = 4;
		
		bool inCalendar = true;
		/// <summary>
		/// Makes only the first aggregate-button press on the calendar tab offer a full
		/// recalculation; later presses only reload.
		/// </summary>
		bool firstAggregate = true;
		/// <summary>
		/// Created once in Each_Load and shared by all progress-bar painting.
		/// </summary>
		Brush progressBrush;
		Color pastColor = AppGlobals.Gray1;
		Color lateColor  = Color.Red;
		Color planColor  = Color.RoyalBlue;
		Color progressColor  = AppGlobals.Gray3;
		Pen linePen  = new Pen(SystemColors.ControlDark,1);
		AlneNix.AllocationManager allocation;
		Rectangle barRect;
		Rectangle cellRect;
		int barWidth;
		/// <summary>
		/// Height in pixels of the colored strip drawn under cells whose Tag is a Color.
		/// </summary>
		int markHeight = 5;
		/// <summary>
		/// Height in pixels of the progress bar drawn along the bottom of cells whose Tag is a
		/// decimal.
		/// </summary>
		int barHeight = 10;
		int cellInnerHeight;
		/// <summary>
		/// Scratch value shared by LoadSeibanGrid, where it counts down the bar amount, and
		/// Dgv_CellPainting, where it holds the amount of the cell being painted; it carries
		/// nothing between calls.
		/// </summary>
		Decimal remaining;
		IContainer localComponents;
		EnhancedGrid SubGrid;
		StatefulToolStrip ToolBar1;
		MacroButton BtnShuukei;
		MacroButton BtnToday;
		/// <summary>
		/// Chooses which inherited panels are used before InitializeComponent runs, then attaches
		/// the library object as Lib.
		/// </summary>
		public SeibanSummaryForm(){

			FrmCnt.UseMainMei      = true;
			FrmCnt.UseSubDh        = false;
			FrmCnt.UseTabCnt       = true;
			FrmCnt.UseLeftPanel    = false;
			FrmCnt.UseSubMei       = false;
			FrmCnt.UseRightPanel   = false;
			FrmCnt.UseNaviPanel    = false;
			FrmCnt.UseTreeView     = false;
			FrmCnt.UseNaviPanel    = false;
			FrmCnt.UseBarDesName   = false;

			InitializeComponent();
			FrmLib            = new SeibanSummaryFormLib();
			
			this.Lib = FrmLib;
			this.SubGrid.AutoGenerateColumns = true;
			this.SubGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;
		}
		void FindToday(){
			// The calendar index from CaleFind is offset by fixedCols - 1 so calendar day 1 lands
			// on the first day column; with 9 fixed columns, day 1 is column 9.
			todayColumn = UiMessages.CaleFind(AppGlobals.Today19S, 0, out inCalendar) + fixedCols - 1;
		}
		int DateToColumn(string date){
			// Passes -1 rather than 0 to CaleFind and returns a negative result unchanged, so
			// callers can tell a date that was not found; found dates get the same offset as in
			// FindToday.
			int cc = UiMessages.CaleFind(date, -1, out inCalendar);
			if(cc < 0){
				return cc;
			}
			return cc + fixedCols - 1;
		}
		#region "SeibanSummaryForm_ナビ基本フォーム"
		#region "■■■画面初期化■■■"
		/// <summary>
		/// 各フォーム独自の処理を追加する場合にはOverrideする
		/// </summary>

		public override void Each_Load(object sender , EventArgs e){
			// Skipped in the designer so no database or calendar setup runs there.
			if(DesignMode){
				return;
			}
			//*************************************************
			//***   この画面の最初の１回だけ処理(ロード時)
				allocation = new AlneNix.AllocationManager(SystemSettings);

			{
				TabCntMain.TabPages.Insert(0,TabSub);
				TabSub.Show(); // Mono's TabPage.Visible sets nothing
				TabCntMain.SelectedTab = TabSub;
				TabMain.Hide(); // Mono keeps the selected index (0) for the page inserted there, so selecting it hid nothing
				// Moves the grid from the form onto the calendar tab, where it fills the page
				// read-only.
				SubGrid.Parent = TabSub;
				#pragma warning disable 612, 618
				PnlBaseSub.Visible = false;
				#pragma warning restore 612, 618
				TabSub.Text = AlneNix.MessageTranslator.TransMsg(33545);
				SubGrid.Dock = System.Windows.Forms.DockStyle.Fill;
				SubGrid.ReadOnly = true;

				//----------画面ごとの列表示制御--------------
				FormFieldConfig.CurrentFormName       = Name;
				FormFieldConfig._DhName    = this.SqlHelper.DhName(Name,1);
				// The three comma lists are consumed in step by CutStr and CutInt, one item per
				// fixed column.
				string gridWidth     = FormFieldConfig.GetEach( 2 , "80,30,100,60,50,60,50,60,50" , 1 );
				string gridvne = FormFieldConfig.GetEach( 3 , "SEIBAN,BEDA,CUST,NDATE,KVOL,HDATE,JVOL,RITU,JITU" , 1 );
				string gridHD        = FormFieldConfig.GetEach( 4, AlneNix.MessageTranslator.TransMsg(33546) , 1 );

				// The number of configured field names decides how many leading columns are
				// frozen.
				fixedCols = UiMessages.CountField(gridvne);
				SubGrid.ColumnCount = AppGlobals.Maxb + fixedCols;
				for(int i=0 ; i<fixedCols ; i++){
					SubGrid.Columns[i].HeaderText       = UiMessages.CutStr(ref gridHD);
					SubGrid.Columns[i].DataPropertyName = UiMessages.CutStr(ref gridvne);
					SubGrid.Columns[i].Width            = UiMessages.CutInt(ref gridWidth);
					SubGrid.Columns[i].Frozen           = true;
					SubGrid.Columns[i].DefaultCellStyle.BackColor  = AlneNix.AppGlobals.BGray2;
				}
				SubGrid.AlternatingRowsDefaultCellStyle.BackColor = AlneNix.AppGlobals.BGray1;

				//--------ボタンを置き換える--------
				MainDh.BtnAll.Click          -= new EventHandler(MainDh.On_BtnAll_Click);
				// Swaps the inherited handler of the shared BtnAll so BtnAll_Click can choose
				// between the main list and the calendar by tab.
				MainDh.BtnAll.Click          += new EventHandler(BtnAll_Click);

				//------列名と列幅を設定--------------
				SeikTable Cl = new SeikTable();
				// Calendar day i, counted from 1, goes in column i + fixedCols - 1, the same
				// mapping DateToColumn uses.
				for(int i=1;i<=AppGlobals.Maxb;i++){
					string gridHeader = UiMessages.ShowDateFormatMDS(UiMessages.GetDate(i));
					SubGrid.Columns[i + fixedCols - 1].SortMode                      = DataGridViewColumnSortMode.NotSortable;
					SubGrid.Columns[i + fixedCols - 1].HeaderCell.Style.Alignment    = DataGridViewContentAlignment.BottomRight;
					// A GetCDays value of 0 in the off-day calendar marks a day off, which keeps
					// only the last two header characters, a narrower width and a red header.
					if(UiMessages.GetCDays(SystemSettings.OffdayCaleNo,i) == 0){
						gridHeader = UiMessages.LastStr(gridHeader,2);
						SubGrid.Columns[i + fixedCols - 1].Width = offDayWidth;
						SubGrid.Columns[i + fixedCols - 1].HeaderText = gridHeader;
						SubGrid.Columns[i + fixedCols - 1].HeaderCell.Style.BackColor = Color.Red;
					}else{
						SubGrid.Columns[i + fixedCols - 1].HeaderText                 = gridHeader;
						SubGrid.Columns[i + fixedCols - 1].Width                      = dayWidth;
					}
				}
					// Must follow the fixedCols update above; each day column before today is
					// tinted pastColor.
					FindToday();
					for(int i=fixedCols;i<todayColumn;i++){
						SubGrid.Columns[i].DefaultCellStyle.BackColor = pastColor;

					}

				progressBrush = new SolidBrush(progressColor);

			}
		}
		#endregion 'IF Each_Load
		#region "■■■To発行■■■"
		public override void Each_Shown(object sender , EventArgs e){
			// Nothing is shown until the calendar is open.
			if( ! CaleOpened){
				return;
			}
			DispToday();
			//--------ボタン表示--------
			if(AlneNix.AppStartup.Opt.Seiban == false ||  ! PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcPSeib)){
				{
					string NoAccessReasonMessage = "";
					if(AlneNix.AppStartup.Opt.Seiban == false){
						NoAccessReasonMessage = AlneNix.MessageTranslator.TransMsg(34503);
					}else{
						NoAccessReasonMessage = AlneNix.MessageTranslator.TransMsg(34508);
					}
					BtnShuukei.Enabled = false;
					BtnShuukei.ToolTipText = NoAccessReasonMessage;
				}
			}
		}
		#endregion 'IF Each_Shown
		#region "■■■対象レコードの計算■■■"

		/// <summary>
		/// Handles rows StartRow up to but not including LastRow. For the main grid, JYUCHUGAKU is
		/// filled from the sum of HVOL times PRICE over the linked rows for that seiban and branch.
		/// </summary>
		public override void On_CalcFields(OrderGrid g , int StartRow , int LastRow , AlneNix.DataRowEditor Db){
			base.On_CalcFields(g,StartRow,LastRow,Db);
			for(int i=StartRow;i<LastRow;i++){
				int idt = g.GetDtRowIndex(i);
				// The row state is captured before the write so the check below can see whether
				// only this computed value changed it.
				DataRowState ir = Db.Table.Rows[idt].RowState;

				if(g == MainDh.Grid){


					//--------売上原価を求める--------
					g.SetGrid("JYUCHUGAKU" , idt , UiMessages.CF45_Cust(SqlHelper.GetDcm("select sum(ls.HVOL * re.PRICE ) from " + AlneNix.AppStartup.LnkSTbl + " ls left join " + AlneNix.AppStartup.ReceTbl + " re on ls.SORDER=re.SORDER and ls.SEDA = re.SEDA where " + SqlHelper.MakeSeibEStr(Db.GetStr("SEIBAN" , idt) , Db.GetInt("BEDA" , idt) , "ls")) , SystemSettings.PeriodGaku , UiMessages.ConvS(Db.GetStr("CUST" , idt))));
				}
				// A row that was Unchanged and became Modified only by the computed value has its
				// changes accepted, so it does not stay marked as edited.
				if((new List<DataRowState>(new DataRowState[]{DataRowState.Unchanged}).Contains(ir))){
					if((new List<DataRowState>(new DataRowState[]{DataRowState.Modified}).Contains(Db.Table.Rows[idt].RowState))){
						Db.Table.Rows[idt].AcceptChanges();
					}
				}
			}

		}
		#endregion 'IF On_CalcFields

		#region "■■■商奉インストラクションが必要■■■"
		protected override void MakeObjFuncList(){
			EachFrmGeneralBarList.Clear();
			// Registers the toolbar by its upper-cased name before the base class builds its
			// function list.
			EachFrmGeneralBarList.Add(ToolBar1.Name.ToUpper());
			base.MakeObjFuncList();

		}
		#endregion 'IFmakeObjFuncList

		#region "■■■TabContorol■■■"
		public override void TabChanged(){

		}

		/// <summary>
		/// These bars and the link button are usable only while the main list tab is selected.
		/// </summary>
		public override void On_TabCntMain_SelectedIndexChanged(object sender , EventArgs e){
			bool IsTabMain = TabCntMain.SelectedTab == TabMain;

			MainDh.Navigator.Enabled          = IsTabMain;
			MainDh.SearchStrip.Enabled        = IsTabMain;
			MainDh.BarUser.Enabled     = IsTabMain;
			BarGazou.Enabled      = IsTabMain;
			BtnRenkei.Enabled          = IsTabMain;
		}
		#endregion 'IF On_TabCntMain_SelectedIndexChanged
		#region "■■■TabSub■■■"
		/// <summary>
		/// Passes to SetDispColumn the column left of today when it is a day column, otherwise the
		/// one right of it, then today; with 9 fixed columns and todayColumn 9, columns 10 then 9
		/// are passed.
		/// </summary>
		public void DispToday(){
			int X = todayColumn - 1;
			if(X >= fixedCols){
				SubGrid.SetDispColumn(X);
			}else{
				SubGrid.SetDispColumn(todayColumn + 1);
			}
			SubGrid.SetDispColumn(todayColumn);
		}
		void BtnToday_Click(object sender , EventArgs e){
			DispToday();
		}
		void LoadSeibanGrid(){
			AlneNix.SeibanTable seib = new AlneNix.SeibanTable();
			AlneNix.ReceiptTableAccess rece = new AlneNix.ReceiptTableAccess();
			SubGrid.Rows.Clear();
			if(seib.GetSQL("select s.*,c.CNAME from " + AlneNix.AppStartup.SeibTbl + " s left join " + AlneNix.AppStartup.CustTbl + " c on c.CUST=s.CUST where " + SqlHelper.IsNull("s.FDATE" , false) + " order by s.NDATE,s.SEIBAN,s.BEDA" , false)){

				// R is the index of the row just added; the do-while reads the current record
				// before calling Next.
				int R = -1;
				do{
					R = R + 1;
					SubGrid.Rows.Add();
					SubGrid.SetGrid(0,R,seib.Seiban);
					SubGrid.SetGrid(1,R,seib.BEda);
					SubGrid.SetGrid(2,R,seib.CName);
					SubGrid.SetGrid(3,R,UiMessages.ShowDateFormat(seib.NDate));
					SubGrid.SetGrid(4,R,seib.KeyVolume);
					// Columns 5, 6 and 8 are filled only when the linked query returns a non-null
					// earliest HDATE.
					if(rece.GetSQL("select min(r.HDATE) as HDATE,sum(r.KVOL) as KVOL,sum(TJITU) as TJITU from " + AlneNix.AppStartup.LnkSTbl + " s, " + AlneNix.AppStartup.ReceTbl + " r where s.SORDER=r.SORDER and s.SEDA=r.SEDA and s.SEIBAN=" + SqlHelper.MojiIns(seib.Seiban) + " and BEDA=" + seib.BEda.ToString() , false) && AlneNix.TextExtensions.isNotNull(rece.HDate)){
						string K = rece.HDate;
						SubGrid.SetGrid(5,R,UiMessages.ShowDateFormat(K));
						int gS = DateToColumn(K);
						// The marker goes in only when the date maps inside the day columns, short
						// of the last one.
						if(gS >= fixedCols && gS < AppGlobals.Maxb + fixedCols - 1){
							SubGrid.SetGrid(gS,R,"●");
						}

						// Shows seib.HVolume over the receipt KVOL sum, for example 3/5.
						string kennsuu = seib.HVolume.ToString() + "/" + rece.KeyVolume.ToString();
						SubGrid.SetGrid(6,R,kennsuu);
						string tip = MessageTranslator.TransMsg(33547);
						SubGrid.Columns[6].ToolTipText = tip + "\r\n" + new string(' ',tip.Length) + "/\r\n" + MessageTranslator.TransMsg(13868);

						SubGrid.SetGrid(8,R,rece.ActualQuantity);
					}

					// Percentage of MyMiscAmount over MySubtotalAmount: 30 over 200 gives 15. A
					// zero subtotal shows 0 instead of dividing, and a value above SeibanRedRitu
					// turns the cell red.
					if(seib.MySubtotalAmount != 0M){
						SubGrid.SetGrid(7,R,seib.MyMiscAmount / seib.MySubtotalAmount * 100M);
						if(seib.MyMiscAmount / seib.MySubtotalAmount * 100M > SystemSettings.SeibanRedRitu){
							SubGrid[7,R].Style.BackColor        = Color.Red;
						}
					}else{
						SubGrid.SetGrid(7,R,0);
					}
					// A missing PDate makes P1 equal P2 and a missing SDate makes S equal P1, so a
					// row with only NDate gets a one-day bar.
					int P2 = DateToColumn(seib.NDate);
					int P1;
					int S;
					if(AlneNix.TextExtensions.isNull(seib.PDate)){
						P1 = P2;
					}else{
						P1 = DateToColumn(seib.PDate);
					}

					if(AlneNix.TextExtensions.isNull(seib.SDate)){
						S = P1;
					}else{
						S = DateToColumn(seib.SDate);
					}
					int SP = UiMessages.Small(P1 , S);
					// remaining starts at the bar length in days times Tk and loses 1 per cell
					// from P1 on. With P1 = 12, P2 = 14 and Tk = 0.5 it is 1.5, so cells 12, 13
					// and 14 get 1.5, 0.5 and -0.5, painted as full, half and no progress.
					decimal Tk = UiMessages.Waru(seib.MyAdjustedAmount,seib.MySubtotalAmount);
					remaining = (Decimal)(P2 - P1 + 1) * Tk;
					if(P1 >= fixedCols || (P2 >= fixedCols) && (P2 < AlneNix.AppGlobals.Maxb + fixedCols - 1)){
						// Clips the bar to the day columns: it starts no earlier than fixedCols,
						// and SR stops it after P2 or at the grid's end.
						SP = UiMessages.Large(SP , fixedCols);
						int SR = UiMessages.Small(P2 + 1 , AlneNix.AppGlobals.Maxb + fixedCols);
						for(int col=SP ; col<SR ; col++){
							Color barColor;
							// Due dates after today use planColor, others lateColor; the text
							// comparison needs both dates in one sortable format.
							if(string.Compare(seib.NDate , AlneNix.AppGlobals.Today19S) > 0){
								barColor = planColor;
							}else{
								barColor = lateColor;
							}

							if(col >= P1){
								SubGrid[col,R].Style.BackColor = barColor;
								SubGrid[col,R].Tag = remaining;
								remaining = remaining - 1M;
							}else{
								// Days from an earlier start S up to P1 carry only the color,
								// which the painter draws as a thin strip.
								SubGrid[col,R].Tag = barColor;
							}
						}
						int tail;
						// An amount that outlasts the bar is carried into later cells, one unit
						// per column, short of the last column; these cells keep their background.
						for(tail=SR ; remaining > 0M && tail < AlneNix.AppGlobals.Maxb + fixedCols-1 ; tail++){
							if(tail >= 0){
								SubGrid[tail,R].Tag = remaining;
							}
							remaining = remaining - 1M;
						}
					}
				}while(seib.Next());
			}

		}
		public void BtnAll_Click(object sender , EventArgs e){
			if(TabCntMain.SelectedTab == TabMain){
				MainDh.On_BtnAll_Click(sender,e);
			}else{
				MainDh.BtnAll.Checked = ! MainDh.BtnAll.Checked;
				// SeibShuukei(false) skips its own prompt because this dialog already asked; the
				// flag is cleared whether or not the user agreed.
				if(firstAggregate && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(33548))){
					SeibShuukei(false);
				}
				firstAggregate = false;
				LoadSeibanGrid();
			}
		}
		#endregion 'IF On_BtnJyoken_Click

		#region "D再表示■■■"
		public override void On_BtnSaihyouji_Click(object sender , EventArgs e){

			if(TabCntMain.SelectedTab == TabMain){
				Redisplay(0);
			}else{
				// On the calendar tab a redisplay reloads only when the grid already holds rows.
				if(SubGrid.RowCount > 0){
					LoadSeibanGrid();
				}
			}
		}
		#endregion 'IF On_Btn_SaiHyouji_Click
		//*************************************************
		//***   汎用ボタン押下のイベント
		#region "■■■Code■■■"
		void Dgv_CellPainting(object sender , DataGridViewCellPaintingEventArgs e){
			// Only tagged body cells in day columns are custom-painted; all others keep default
			// painting because Handled stays false.
			if(e.RowIndex >= 0 && e.ColumnIndex >= fixedCols){
				int X = e.ColumnIndex;
				int R = e.RowIndex;
				cellInnerHeight = e.CellBounds.Height - barHeight;
				if(SubGrid[X,R].Tag != null){
					// The bar width is the cell width times the amount capped at 1, so 0.5 on a
					// 30-pixel cell gives 15 pixels; amounts of 0 or less draw no bar.
					if(SubGrid[X,R].Tag is decimal){
						remaining = (Decimal)SubGrid[X,R].Tag;
						if(remaining > 0M){
							remaining = UiMessages.Small(remaining , 1M);
							barWidth = (int)((Decimal)e.CellBounds.Width * remaining);
							barRect = new Rectangle(e.CellBounds.Left , e.CellBounds.Bottom - barHeight , barWidth , barHeight);
						}
						cellRect = new Rectangle(e.CellBounds.Left , e.CellBounds.Top , e.CellBounds.Width , e.CellBounds.Height - 1);
						using(Brush B = new SolidBrush(e.CellStyle.BackColor)){
							e.Graphics.FillRectangle(B , cellRect);
							if(remaining > 0M){
								e.Graphics.FillRectangle(progressBrush , barRect);
							}
						}
						// The right grid line is drawn only on cells in the default background, so
						// colored bar cells join into one band.
						if(e.CellStyle.BackColor == SubGrid.DefaultCellStyle.BackColor){
							e.Graphics.DrawLine(linePen , e.CellBounds.Right - 1 , e.CellBounds.Top , e.CellBounds.Right - 1 , e.CellBounds.Bottom);
						}
						e.Graphics.DrawLine(linePen , e.CellBounds.Left , e.CellBounds.Bottom - 1 , e.CellBounds.Right , e.CellBounds.Bottom - 1);
						e.Handled = true;

					}else if(SubGrid[X,R].Tag is Color){
						cellRect = new Rectangle(e.CellBounds.Left , e.CellBounds.Top , e.CellBounds.Width - 1 , e.CellBounds.Height - markHeight);
						barRect = new Rectangle(e.CellBounds.Left , e.CellBounds.Bottom - markHeight , e.CellBounds.Width , markHeight);
						using(Brush B = new SolidBrush((Color)SubGrid[X,R].Tag)){
							using(Brush B2 = new SolidBrush(e.CellStyle.BackColor)){
								e.Graphics.FillRectangle(B2 , cellRect);
								e.Graphics.FillRectangle(B , barRect);
							}
						}
						e.Graphics.DrawLine(linePen , e.CellBounds.Right - 1 , e.CellBounds.Top , e.CellBounds.Right - 1 , e.CellBounds.Bottom);
						e.Graphics.DrawLine(linePen , e.CellBounds.Left , e.CellBounds.Bottom - 1 , e.CellBounds.Right , e.CellBounds.Bottom - 1);
						e.Handled = true;
					}
				}
			}
		}
		void Dgv_DoubleClick(object sender , EventArgs e){
			if(AlneNix.TextExtensions.isNull(SubGrid.CurrentCell)){
				return;
			}
			// Columns up to and including fixedCols open SeibanTotalForm, later columns DispForm;
			// both get the seiban and branch from columns 0 and 1 of the current row before
			// BtnSeiban00 is clicked.
			if(SubGrid.CurrentCell.ColumnIndex <= fixedCols){
				SeibanTotalForm f = null;
				f = (SeibanTotalForm)(ClickInvoker.FormShow(SeibanTotalForm.FormType , null , "" , this.Fields.fcQGnkB , MainForm2.Instance));
				f.CmbSeiban00.Text = SubGrid.GetGridStr(0 , SubGrid.CurrentCell.RowIndex);
				f.EditEda00.Text = SubGrid.GetGridStr(1 , SubGrid.CurrentCell.RowIndex);
				ClickInvoker.Click(f.BtnSeiban00);
			}else{
				DispForm f = null;
				f = (DispForm)(ClickInvoker.FormShow(typeof(DispForm) , null , "" , this.Fields.fcPGntCrt , MainForm2.Instance));
				f.CmbSeiban00.Text = SubGrid.GetGridStr(0 , SubGrid.CurrentCell.RowIndex);
				f.EditEda00.Text = SubGrid.GetGridStr(1 , SubGrid.CurrentCell.RowIndex);
				ClickInvoker.Click(f.BtnSeiban00);


			}
		}
		/// <summary>
		/// With doMsg true the user is asked first. Each row with a null FDATE goes to
		/// allocation.SetYoJitu inside one transaction, and an exception goes to RBTransErr;
		/// allocation is created in Each_Load, so this needs the form loaded.
		/// </summary>
		public void SeibShuukei(bool doMsg){
			if(doMsg){
				if(! UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(33549))){
					return;
				}

			}
			try{
				SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(3814));
				SeibanTable B1 = new SeibanTable();
				if(B1.GetSQL("select * from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.IsNull("FDATE" , false) + " order by NDATE,SEIBAN,BEDA" , false)){
					do{
						allocation.SetYoJitu(B1 , false);

					}while(B1.Next());
				}
				SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(3814));
			}catch(Exception ex){
				SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(3814) , ex);
			}
		}

		void BtnShuukei_Click(object sender , EventArgs e){
			SeibShuukei(true);
		}
		#endregion
		#region "生成したコードはワイはしらん"
		/// <summary>
		/// Disposes the components container when present, then lets the base form release its own.
		/// </summary>
		protected override void Dispose(bool disposing){
			if(disposing && (localComponents != null)){
				localComponents.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid and the toolbar with the aggregate and today buttons, and wires the
		/// grid's CellPainting and DoubleClick handlers.
		/// </summary>
		private void InitializeComponent(){
			DataGridViewCellStyle resources=new DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources2=new System.ComponentModel.ComponentResourceManager(typeof(SeibanSummaryForm));

			this.SubGrid = ( (EnhancedGrid)(new EnhancedGrid()) );
			this.ToolBar1 = new StatefulToolStrip();
			this.BtnShuukei = new MacroButton();
			this.BtnToday = new MacroButton();
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
			this.SplitBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SubGrid)).BeginInit();
			this.ToolBar1.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex( this.SqlPanel , 0 );
			this.PnlHeader.Controls.Add( this.ToolBar1 );
			this.PnlHeader.Controls.SetChildIndex( this.ToolBar1 ,0 );
			this.DPnlTrans.Controls.SetChildIndex( this.LabelTrans0 , 0 );
			this.DPnlTrans.Controls.SetChildIndex( this.LabelTrans1 , 0 );
			this.BatchPanel.Controls.SetChildIndex( this.CBxDelete , 0 );
			this.BatchPanel.Controls.SetChildIndex( this.ECValue , 0 );
			this.BatchPanel.Controls.SetChildIndex( this.BtnDoHenkan00 , 0 );
			this.BatchPanel.Controls.SetChildIndex( this.EditKoumoku00 , 0 );
			this.SubGrid.AllowUserToAddRows = false;
			this.SubGrid.AllowUserToOrderColumns = true;
			this.SubGrid.AllowUserToResizeRows = false;
			resources.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			this.SubGrid.AlternatingRowsDefaultCellStyle = resources;
			this.SubGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SubGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.SubGrid.EnableHeadersVisualStyles = false;
			this.SubGrid.Location = new System.Drawing.Point(429, 408);
			this.SubGrid.MultiSelect = false;
			this.SubGrid.Name = "dgv";
			this.SubGrid.RowHeadersWidth = 21;
			this.SubGrid.RowTemplate.Height = 21;
			this.SubGrid.Size = new System.Drawing.Size(139, 84);
			this.SubGrid.TabIndex = 41;
			this.SubGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Dgv_CellPainting);
			this.SubGrid.DoubleClick += new System.EventHandler(this.Dgv_DoubleClick);
			this.ToolBar1._AllUpOnClosing = false;
			this.ToolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.ToolBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.BtnShuukei, this.BtnToday });
			this.ToolBar1.Location = new System.Drawing.Point(758, 2);
			this.ToolBar1.Name = "tBar1";
			this.ToolBar1.Size = new System.Drawing.Size(107, 25);
			this.ToolBar1.TabIndex = 20;
			this.ToolBar1.Text = "tBar1";
			this.BtnShuukei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnShuukei.ForeColor = System.Drawing.Color.Maroon;
			this.BtnShuukei.Image = ( (System.Drawing.Image)(resources2.GetObject("BtnShuukei.Image")) );
			this.BtnShuukei.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShuukei.Name = "BtnShuukei";
			this.BtnShuukei.Size = new System.Drawing.Size(33 , 22);
			this.BtnShuukei.Text = AlneNix.MessageTranslator.TransMsg(3814);
			this.BtnShuukei.Click += new System.EventHandler(this.BtnShuukei_Click);
			this.BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnToday.Image = ( (System.Drawing.Image)(resources2.GetObject("BtnToday.Image")) );
			this.BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnToday.Name = "BtnToday";
			this.BtnToday.Size = new System.Drawing.Size(33 , 22);
			this.BtnToday.Text = AlneNix.MessageTranslator.TransMsg(4887);
			this.BtnToday.Click += new System.EventHandler(this.BtnToday_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F , 12F);
			this.ClientSize = new System.Drawing.Size(997 , 599);
			this.Controls.Add( this.SubGrid );
			this.Name = "QSeib";
			this.Text = "QSeib";
			this.Controls.SetChildIndex( this.SubGrid , 0 );
			this.Controls.SetChildIndex( this.SplitBase , 0 );
			this.Controls.SetChildIndex( this.DPnl10Key , 0 );
			this.Controls.SetChildIndex( this.DPnlCale , 0 );
			this.Controls.SetChildIndex( this.BatchPanel , 0 );
			this.Controls.SetChildIndex( this.DPnlTxMessage , 0 );
			this.Controls.SetChildIndex( this.DPnlTrans , 0 );
			this.Controls.SetChildIndex( this.PnlHeader , 0 );
			this.Controls.SetChildIndex( this.DPanelSQL , 0 );
			this.Controls.SetChildIndex( this.DockPanelCondition , 0 );
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.BasePnlRight.ResumeLayout(false);
			this.SplitBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SubGrid)).EndInit();
			this.ToolBar1.ResumeLayout(false);
			this.ToolBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Form type handle, used the way SeibanTotalForm.FormType is passed to
		/// ClickInvoker.FormShow above.
		/// </summary>
		public static Type FormType = typeof(SeibanSummaryForm);
		#endregion
	}
	#endregion
}
