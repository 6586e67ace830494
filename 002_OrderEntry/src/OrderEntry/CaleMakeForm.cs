using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using AlneNix;

namespace OrderEntry {
	/// <summary>
	/// カレンダーの定義
	/// </summary>
	public partial class CaleMakeForm : DataEntryForm {
		public static CaleMakeForm Instance;
		public WorkCalendarLib FrmLib;

		public const int DaySunday = 1;
		public const int DayMonday = 2;
		public const int DayTuesday = 3;
		public const int DayWednesday = 4;
		public const int DayThursday = 5;
		public const int DayFriday = 6;
		public const int DaySaturday = 7;

		int columnWidthBase;
		int columnWidthOffset;

		public ToolStripLabel LblNowNeedMCaleRange;
		public String NeedMCaleStartDay;
		public String NeedMCaleStartMonth;
		public String NeedMCaleEndDay;
		public String NeedMCaleEndMonth;
		public Label lblCaleRange;
		public Label lblCaleMonth;
		public Label LblOnPnlSearchBumo = new Label();

		public DataHouseControl SectDh;
		ToolTip toolTip = new ToolTip();

		DataGridViewCell currentCell;

		string lastCellText = "";
		string lastCellValue = "";
		int startWeekIndex; //曜日定義の開始曜日インデックス(0始まり)
		int weekLoop; //曜日のループ用
		int dayIndex; //曜日定義の表示用箇所
		bool dispCreated;
		CalendarTable caleRow = new CalendarTable();
		bool isOtherRangeMode = true;
		bool widthAdjusted;

		public bool SkipValidatingChkByCloseAllFormEx;

		private IContainer components;
		private TransactionPanel editPanel;
		private MacroMenuItem MenuAdd;
		public ResizablePanel DblPanelSearchBumo;
		private MacroMenuItem MenuCancel;
		public BindingCheckBox CbxRemarks;
		private TTextBox mentCalePowerText;
		private Label LblMentCalePower;
		private TTextBox mentCaleNumberText;
		private Label LblMentCaleNumber;
		private Panel PnlWorkTime;
		private TTextBox valueInput;
		private Label LblValueInput;
		private Label LblWorkTime;
		private MacroButton2 BtnMacro1;
		private MacroButton2 BtnMacro2;
		public BindingCheckBox cBxTuesday;
		public BindingCheckBox cBxMonday;
		public BindingCheckBox cBxSunday;
		public BindingCheckBox cBxSaturday;
		public BindingCheckBox cBxFriday;
		public BindingCheckBox cBxThursday;
		public BindingCheckBox cBxWednesday;
		private Label LblWorkDay3;
		private Label LblWorkDay2;
		private Label LblWorkDay1;
		private Label LblWorkDay4;
		private Label LblWorkDay5;
		private Label LblWorkDay6;
		private Label LblWorkDay7;
		private Label LblWorkDay8;
		private TTextBox saturdayText;
		private TTextBox fridayText;
		private TTextBox thursdayText;
		private TTextBox wednesdayText;
		private TTextBox tuesdayText;
		private TTextBox mondayText;
		private TTextBox sundayText;
		private Panel PnlMake;
		public TTextBox EditEndYM;
		private TComboBox shiftTypeCombo;
		private Label LblMake1;
		private Label LblMake2;
		public TTextBox EditShift;
		private Label LblMake3;
		public TTextBox EditStartYM;
		private Label LblMake4;
		private StatefulToolStrip BarSearch;
		private MacroButton CbxMyOpen;
		private MacroButton CbxMyClose;
		private Panel Pnl3;
		private Label LblWeekHead1;
		private Label LblWeekHead2;
		private Label LblWeekHead3;
		private Label LblWeekHead4;
		private Label LblWeekHead5;
		private Label LblWeekHead6;
		private Label LblWeekHead7;
		private EditDbControl EdCell01;
		private Label LblCaleHead;
		private EditDbControl EdCell02;
		private EditDbControl EdCell03;
		private EditDbControl EdCell04;
		private EditDbControl EdCell05;
		private EditDbControl EdCell06;
		private EditDbControl EdCell07;
		private EditDbControl EdCell08;
		private EditDbControl EdCell09;
		private EditDbControl EdCell10;
		private EditDbControl EdCell11;
		private EditDbControl EdCell12;
		private EditDbControl EdCell13;
		private EditDbControl EdCell14;
		private EditDbControl EdCell15;
		private EditDbControl EdCell16;
		private EditDbControl EdCell17;
		private EditDbControl EdCell18;
		private EditDbControl EdCell19;
		private EditDbControl EdCell20;
		private EditDbControl EdCell21;
		private EditDbControl EdCell22;
		private EditDbControl EdCell23;
		private EditDbControl EdCell24;
		private EditDbControl EdCell25;
		private EditDbControl EdCell26;
		private EditDbControl EdCell27;
		private EditDbControl EdCell28;
		private EditDbControl EdCell29;
		private EditDbControl EdCaleName;
		private EditDbControl EdCell30;
		private EditDbControl EdCell31;
		private EditDbControl EdCell32;
		private EditDbControl EdCell33;
		private EditDbControl EdCell34;
		private EditDbControl EdCell35;
		private EditDbControl EdCell36;
		private EditDbControl EdCell37;
		private EditDbControl EdCell38;
		private EditDbControl EdCell39;
		private EditDbControl EdCell40;
		private EditDbControl EdCell41;
		private EditDbControl EdCell42;
		private Label LblDayN;
		private EditDbControl EdDayN;
		private Label LblCaleNo;
		private EditDbControl EdCaleNo;
		private Label LblCaleS;
		private EditDbControl EdCaleS;
		private Label LblCaleType;
		private EditDbControl EdCaleType;
		private Label LblInfo2;
		private Label LblInfo1;
		private MacroButton2 BtnMacro3;
		public RadioButtonGroup RGMakeCaleHani;
		private Label LblMakeRange1;
		private Label LblMakeRange2;
		private Panel PnlMakeRange;
		private Label LblMyClose;

		public CaleMakeForm() {
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = false;
			FrmCnt.UseDousaBtn = true;
			FrmCnt.NeedCaleOpen = false;
			FrmCnt.UseBarDesName = false;
			FrmCnt.UseUserNote = false;
			FrmCnt.SetColor2Rows = false;

			InitializeComponent();
			FrmLib = new WorkCalendarLib();
			Lib = FrmLib;
			//機能メニュー
			LblNowNeedMCaleRange = new ToolStripLabel();
			LblNowNeedMCaleRange.Name = "LblNowNeedMCaleRange";
			LblNowNeedMCaleRange.Size = new Size(81, 22);
			LblNowNeedMCaleRange.Text = MessageTranslator.TransMsg(33772); //"日程上の区切り";
			LblNowNeedMCaleRange.ToolTipText = MessageTranslator.TransMsg(35826) + "\r\n" + MessageTranslator.TransMsg(35827);

			lblCaleRange = new Label();
			lblCaleRange.Name = "lblCaleRange";
			lblCaleMonth = new Label();
			lblCaleMonth.Name = "lblCaleMonth";
			//機能メニュー End
		}

		public override void Each_Load(object sender, EventArgs e) {
			//機能メニュー
			BarDousa.Items.AddRange(new ToolStripItem[] { BtnTouroku00, LblNowNeedMCaleRange });
			SetlblCaleRangeText_Ikkatu(false);

			BarDousa.Items.Remove(BtnAdd00);
			BarDousa.Items.Remove(BtnCancel00);

			BtnTouroku00.Text = MessageTranslator.TransMsg(44575); //"保存";

			editPanel.BtnDo.Click += new EventHandler(this.OnMakeModeClick);
			// The setting is a comma list of seven 0/1 flags, Sunday first, and is read in the
			// same order that SaveWorkSettings writes it.
			string s = AppSettings.WorkDays;
			if (TextExtensions.isNull(s)) {
				s = "0,1,1,1,1,1,0";
			}
			cBxSunday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxMonday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxTuesday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxWednesday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxThursday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxFriday.Checked = AppStartup.Ui.CutInt(ref s) == 1;
			cBxSaturday.Checked = AppStartup.Ui.CutInt(ref s) == 1;

			// Hours per weekday, Sunday first; the default gives 8 hours Monday to Friday and 0 on
			// weekends.
			s = AppSettings.WorkDaysPower;
			if (TextExtensions.isNull(s)) {
				s = "0,8,8,8,8,8,0";
			}
			sundayText.Text = AppStartup.Ui.CutStr(ref s);
			mondayText.Text = AppStartup.Ui.CutStr(ref s);
			tuesdayText.Text = AppStartup.Ui.CutStr(ref s);
			wednesdayText.Text = AppStartup.Ui.CutStr(ref s);
			thursdayText.Text = AppStartup.Ui.CutStr(ref s);
			fridayText.Text = AppStartup.Ui.CutStr(ref s);
			saturdayText.Text = AppStartup.Ui.CutStr(ref s);

			s = AppSettings.DefPower;
			if (TextExtensions.isNull(s)) {
				s = "8";
			}
			valueInput.Text = s;

			// Column 6 is taken as the reference day width, and day columns d sit at index d + 3,
			// so all 31 day columns are set to one width.
			columnWidthBase = MainDh.Grid.Columns[6].Width; //セルの幅
			for (int d = 1; d <= 31; d++) {
				MainDh.Grid.Columns[d + 3].Width = columnWidthBase;
			}

			//機能メニュー
			MenuDataKanri.DropDownItems.Clear();
			MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] { MenuAdd, MenuCancel, MenuHenkan });
			MainDh.Grid.MouseLeave += new EventHandler(this.OnMainGridLeave);

			DblPanelSearchBumo.topPanel.Controls.Add(LblOnPnlSearchBumo);
			LblOnPnlSearchBumo.AutoSize = true;

			SetAllDh(ref SectDh, null, 2, null, false, null, null, null, false, true, null);
			SectDh.Navigator.Visible = false;
			FormHelper.SetFill(SectDh.Grid, DblPanelSearchBumo.contentPanel);

			MainDh.Grid.MouseDoubleClick += new MouseEventHandler(this.OnSectionMouseClick);

			Hint00.SetToolTip(CbxRemarks, MessageTranslator.TransMsg(44587));
			Hint00.SetToolTip(mentCaleNumberText, MessageTranslator.TransMsg(44588));
			Hint00.SetToolTip(LblMentCaleNumber, MessageTranslator.TransMsg(44588));
			Hint00.SetToolTip(mentCalePowerText, MessageTranslator.TransMsg(44589));
			Hint00.SetToolTip(LblMentCalePower, MessageTranslator.TransMsg(44589));

			//Leftパネル
			FormHelper.SetFill(Pnl3, PnlBaseMain.Panel1);
			// This child order fixes the order in which MeisaiTyousei walks Pnl3.Controls, so
			// reordering these calls moves days to other grid cells.
			Pnl3.Controls.SetChildIndex(this.EdCell01, 0);
			Pnl3.Controls.SetChildIndex(this.EdCell24, 1);
			Pnl3.Controls.SetChildIndex(this.EdCell25, 2);
			Pnl3.Controls.SetChildIndex(this.EdCell26, 3);
			Pnl3.Controls.SetChildIndex(this.EdCell27, 4);
			Pnl3.Controls.SetChildIndex(this.EdCell28, 5);
			Pnl3.Controls.SetChildIndex(this.EdCell29, 6);
			Pnl3.Controls.SetChildIndex(this.EdCell30, 7);
			Pnl3.Controls.SetChildIndex(this.EdCell31, 8);
			Pnl3.Controls.SetChildIndex(this.EdCell32, 9);
			Pnl3.Controls.SetChildIndex(this.EdCell33, 10);
			Pnl3.Controls.SetChildIndex(this.EdCell34, 11);
			Pnl3.Controls.SetChildIndex(this.EdCell35, 12);
			Pnl3.Controls.SetChildIndex(this.EdCell36, 13);
			Pnl3.Controls.SetChildIndex(this.EdCell37, 14);
			Pnl3.Controls.SetChildIndex(this.EdCell38, 15);
			Pnl3.Controls.SetChildIndex(this.EdCell39, 16);
			Pnl3.Controls.SetChildIndex(this.EdCell40, 17);
			Pnl3.Controls.SetChildIndex(this.EdCell41, 18);
			Pnl3.Controls.SetChildIndex(this.EdCell42, 19);
			Pnl3.Controls.SetChildIndex(this.EdCell23, 20);
			Pnl3.Controls.SetChildIndex(this.EdCell22, 21);
			Pnl3.Controls.SetChildIndex(this.EdCell03, 22);
			Pnl3.Controls.SetChildIndex(this.EdCell04, 23);
			Pnl3.Controls.SetChildIndex(this.EdCell05, 24);
			Pnl3.Controls.SetChildIndex(this.EdCell06, 25);
			Pnl3.Controls.SetChildIndex(this.EdCell07, 26);
			Pnl3.Controls.SetChildIndex(this.EdCell08, 27);
			Pnl3.Controls.SetChildIndex(this.EdCell09, 28);
			Pnl3.Controls.SetChildIndex(this.EdCell10, 29);
			Pnl3.Controls.SetChildIndex(this.EdCell11, 30);
			Pnl3.Controls.SetChildIndex(this.EdCell12, 31);
			Pnl3.Controls.SetChildIndex(this.EdCell13, 32);
			Pnl3.Controls.SetChildIndex(this.EdCell14, 33);
			Pnl3.Controls.SetChildIndex(this.EdCell15, 34);
			Pnl3.Controls.SetChildIndex(this.EdCell16, 35);
			Pnl3.Controls.SetChildIndex(this.EdCell17, 36);
			Pnl3.Controls.SetChildIndex(this.EdCell18, 37);
			Pnl3.Controls.SetChildIndex(this.EdCell19, 38);
			Pnl3.Controls.SetChildIndex(this.EdCell20, 39);
			Pnl3.Controls.SetChildIndex(this.EdCell21, 40);
			Pnl3.Controls.SetChildIndex(this.EdCell02, 41);
			Pnl3.Controls.SetChildIndex(this.EdCaleName, 42);
			Pnl3.Controls.SetChildIndex(this.EdCaleType, 43);
			Pnl3.Controls.SetChildIndex(this.EdCaleNo, 44);
			Pnl3.Controls.SetChildIndex(this.EdCaleS, 45);
			Pnl3.Controls.SetChildIndex(this.EdDayN, 46);
			Pnl3.Controls.SetChildIndex(this.LblCaleHead, 47);
			Pnl3.Controls.SetChildIndex(this.LblCaleType, 48);
			Pnl3.Controls.SetChildIndex(this.LblCaleNo, 49);
			Pnl3.Controls.SetChildIndex(this.LblCaleS, 50);
			Pnl3.Controls.SetChildIndex(this.LblDayN, 51);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead7, 52);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead3, 53);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead1, 54);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead2, 55);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead6, 56);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead5, 57);
			Pnl3.Controls.SetChildIndex(this.LblWeekHead4, 58);

			FormHelper.SetFontSizeAll(this, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
		}

		public override void Each_Shown(object sender, EventArgs e) {
			// Nothing below runs unless the calendar was opened, so the width handler and the
			// initial layout are skipped in that case.
			if (CaleOpened == false) {
				return;
			}

			MainDh.Grid.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.OnColumnWidthChanged);

			// An empty calendar table makes the form open the save and generate step right away,
			// and the form is made visible first so that the step has a window to show on.
			if (SqlHelper.GetInt("select count(*) from " + AppStartup.CaleTbl) == 0) {
				if (this.Visible == false) {
					this.Visible = true;
				}
				this.On_BtnTouroku_Click(null, null);
			}
			SetEnabledLblNowNeedMCaleRange();

			//明細表示の調整
			MeisaiTyousei();

			// When power calendars are off, the close filter is cleared and its label stays
			// visible in place of the check box.
			if (AppStartup.Network.UsePowerCalendar == false) {
				CbxMyClose.Checked = false;
				LblMyClose.Visible = true;
			} else {
				LblMyClose.Visible = false;
			}
		}

		private void SaveWorkSettings(object sender, FormClosingEventArgs e) {
			//設定
			string S = "";
			string WDays = "";
			//日曜日
			if (cBxSunday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//月曜日	
			if (cBxMonday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//火曜日
			if (cBxTuesday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//水曜日
			if (cBxWednesday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//木曜日	
			if (cBxThursday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//金曜日	
			if (cBxFriday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			//土曜日
			if (cBxSaturday.Checked == true) {
				S = S + ",1";
			} else {
				S = S + ",0";
			}
			// Every weekday appends a leading comma, so the first one is removed; for example
			// ",0,1,1,1,1,1,0" becomes "0,1,1,1,1,1,0".
			S = S.Remove(0, 1);
			AppSettings.WorkDays = S;
			//曜日ごとの稼働時間
			WDays = sundayText.Text + "," + mondayText.Text + "," + tuesdayText.Text + "," + wednesdayText.Text + "," + thursdayText.Text + "," + fridayText.Text + "," + saturdayText.Text;
			AppSettings.WorkDaysPower = WDays;
			AppSettings.DefPower = valueInput.Text;
		}

		public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			// Only the active grid is formatted here, and the cached last cell text and value are
			// reset after each formatting pass.
			if (!(sender is EnhancedGrid) || sender != ActiveDh.Grid) {
				return;
			}
			base.On_CellFormatting(sender, e);
			lastCellText = "";
			lastCellValue = "";
		}

		private void OnMainGridLeave(object sender, EventArgs e) {

		}

		/// <summary>
		/// カレンダーの日付セルの文字色と背景色を設定する
		/// </summary>
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db) {
			base.On_CalcFields(g, StartRow, LastRow, Db);
			if (g != MainDh.Grid) {
				return;
			}
			string Wk = "";
			int Num = 0; //日付列までのオフセット数
			int nr = MainDh.FixCol - 1;
			bool first = true;
			TxTable daT = AppStartup.Teigi.GetTable(g.OwnerDh.Database.tName);
			// The offset Num is measured once, on the first row of the range, and reused for every
			// later row; nr is reset per row because it counts skipped columns within that row.
			for (int i = StartRow; i < LastRow; i++) {
				if (first) {
					for (int c = 0; c < g.Columns.Count; c++) {
						if (g.Columns[c].Name.Contains("WDAYNUM31")) {
							break;
						}
						// A column counts toward Num if it is not a day column, is a user field,
						// or is blank in the first row; the count stops at WDAYNUM31, so Num is
						// the offset from grid column index to day number used with DayNR below.
						if (!g.Columns[c].Name.Contains("WDAYNUM") || daT.GetField(g.Columns[c].Name).isUserField || TextExtensions.isNull(AppStartup.Ui.ConvS(g[c, i].Value, false))) {
							Num = Num + 1;
						}
					}
					first = false;
				}
				nr = MainDh.FixCol - 1;
				for (int j = 0; j < g.Columns.Count; j++) {
					if (daT.GetField(g.Columns[j].Name).isUserField || TextExtensions.isNull(AppStartup.Ui.ConvS(g[j, i].Value, false))) { //ユーザー項目か空欄の場合スルー
						nr = nr + 1;
					} else if (g.CaleNoR(i) == 0 && g.CaleSR(i) == 0) {
						Wk = AppStartup.Ui.ConvS(g[j, i].Value, false);
						// Only rows with CALENO 0 and CALES 0 reach this branch: their day cells
						// hold date text, so Sunday is detected from the value itself, and cells
						// past the month's day count are greyed to match the background.
						if (j >= nr && j < g.DayNR(i) + Num && AppStartup.Ui.GetWeek(Wk) == 1) { //日曜日の場合
							g[j, i].Style.ForeColor = Color.Red;
						} else if (j >= g.DayNR(i) + Num) {
							g[j, i].Style.ForeColor = AppGlobals.BGray1;
						}
						g[j, i].Style.BackColor = AppGlobals.BGray1;
					} else if (j >= nr && j < g.Columns.Count) {
						if (j < g.DayNR(i) + Num) {
							if (Convert.ToDecimal(g[j, i].Value) == 0) {
								g[j, i].Style.ForeColor = Color.Red;
							}
						} else if (j >= g.DayNR(i) + Num) {
							g[j, i].Style.ForeColor = SystemColors.Window;
						}
						// CALETYPE 3 rows get a green background on every day column, which is how
						// shutdown calendars stand out in the grid.
						if (g.Columns[j].Name.Contains("WDAYNUM") && AppStartup.Ui.ConvI(g["CALETYPE", i].Value) == 3) {
							g[j, i].Style.BackColor = Color.LightGreen;
						}
					}
				}
			}
		}

		public void MeisaiTyousei() {
			if (ActiveDh != MainDh) {
				return;
			}
			EditDbControl EXp = null;
			// The display copies of labels and date boxes are built only once per form, because
			// this method runs again on every row change and data reload.
			if (dispCreated == false) {
				dispCreated = true;
				// This loop and the placement loops below depend on the child order set in
				// Each_Load, since the Nth date box found is treated as the Nth cell of the week
				// grid.
				foreach (object Ebm in Pnl3.Controls) {
					if (Ebm is Label) {
						Label EXn = (Label)Ebm;
						Label EYp = new Label();
						if (TextExtensions.In(EXn, new object[] { LblCaleHead, LblWeekHead7, LblWeekHead3, LblWeekHead1, LblWeekHead2, LblWeekHead6, LblWeekHead5, LblWeekHead4 })) {
							EYp.BackColor = Color.LightGray;
							EYp.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
							EYp.TextAlign = ContentAlignment.MiddleCenter;
							if (EXn == LblWeekHead7) {
								EYp.ForeColor = Color.Red;
							}
						} else {
							EYp.Font = new Font("MS UI Gothic", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
							EYp.TextAlign = ContentAlignment.MiddleLeft;
						}
						EYp.FlatStyle = FlatStyle.Flat;
						EYp.Location = EXn.Location;
						EYp.Name = EXn.Name + "_Disp";
						EYp.Size = EXn.Size;
						EYp.Text = EXn.Text;
						PnlBaseMain.Panel1.Controls.Add(EYp);
					} else if (Ebm is EditDbControl) {
						EditDbControl EXm = (EditDbControl)Ebm;
						if (TextExtensions.In(EXm.Name, new string[] { "EdDate1", "EdDate2", "EdDate3", "EdDate4", "EdDate5", "EdDate6", "EdDate29", "EdDate30", "EdDate31", "EdDate32", "EdDate33", "EdDate34", "EdDate35", "EdDate36", "EdDate37", "EdDate38", "EdDate39", "EdDate40", "EdDate41", "EdDate42" })) {
							EXp = new EditDbControl();
							EXp.Name = EXm.Name + "_Disp";
							EXp._Caption = "";
							EXp._LblPos = AppGlobals.EditLabelPos.Lower;
							EXp._OrgBxWidth = EXm._OrgBxWidth;
							EXp._UseSearchBtn = false;
							EXp.Location = EXm.Location;
							EXp.Size = EXm.Size;
							EXp._BxLeft = EXm._BxLeft;
							PnlBaseMain.Panel1.Controls.Add(EXp);
						}
					}
				}
			}
			// With no records, or with a where clause that matches nothing, the day fields are
			// placed in box order from day 1 with no weekday offset.
			if ((MainDh.WhereActStr.Contains("1=2") || MainDh.Database.RecordCount <= 0)) {
				dayIndex = 1;
				foreach (object Ebm in Pnl3.Controls) {
					if (Ebm is EditDbControl) {
						EXp = null;
						EditDbControl EXm = (EditDbControl)Ebm;
						if (EXm.Name.Contains("EdDate") && dayIndex <= 31) {
							MainDh.Dict["WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false)].Visible = true;
							EXp = MainDh.Dict["WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false)];
							dayIndex = dayIndex + 1;
						} else if (EXm == EdCaleName) {
							EXp = MainDh.Dict["CALENAME"];
						} else if (EXm == EdCaleType) {
							EXp = MainDh.Dict["CALETYPE"];
						} else if (EXm == EdCaleNo) {
							EXp = MainDh.Dict["CALENO"];
						} else if (EXm == EdCaleS) {
							EXp = MainDh.Dict["CALES"];
						} else if (EXm == EdDayN) {
							EXp = MainDh.Dict["DAYN"];
						}
						if (TextExtensions.isNotNull(EXp)) {
							EXp._Caption = "";
							EXp._LblPos = AppGlobals.EditLabelPos.Lower;
							EXp._OrgBxWidth = EXm._OrgBxWidth;
							EXp._UseSearchBtn = false;
							EXp.Location = EXm.Location;
							EXp.Size = EXm.Size;
							EXp._BxLeft = EXm._BxLeft;
							EXp.BringToFront();
						}
					}
				}
			} else {
				EdCaleName.Text = MainDh.Database.CaleName;
				dayIndex = 1;
				weekLoop = 1;
				// Rows with a nonzero CALENO take the starting weekday from the CALENO 0 row of
				// the same CALENAME, because only that row's WDAYNUM1 is read as a date here; if
				// the lookup finds nothing, startWeekIndex keeps its previous value.
				if (MainDh.Database.CaleNo != 0) {
					if (caleRow.GetSQL("select WDAYNUM1 from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0", false, null) == true) {
						startWeekIndex = AppStartup.Ui.GetWeek(AppStartup.Ui.ConvS(caleRow.WdayNum1, false)) - 1;
					}
				} else {
					// GetWeek returns 1 for Sunday, so subtracting 1 gives a 0-based column index
					// that matches the Sunday-first week header.
					startWeekIndex = AppStartup.Ui.GetWeek(AppStartup.Ui.ConvS(MainDh.Database.WdayNum1, false)) - 1;
				}
				foreach (object Ebm in Pnl3.Controls) {
					if (Ebm is EditDbControl) {
						EXp = null;
						EditDbControl EXm = (EditDbControl)Ebm;
						if (EXm.Name.Contains("EdDate")) {
							// The first startWeekIndex date boxes are left empty so that day 1
							// lands under its weekday; for example, with startWeekIndex 3 the
							// fourth box shows day 1.
							if (weekLoop > startWeekIndex) {
								// Boxes past the last day of the month hide the matching WDAYNUM
								// field instead of placing it, so months shorter than 31 days
								// leave no stray values.
								if (dayIndex <= AppStartup.Ui.MaxDay(EdCaleName.Text)) {
									MainDh.Dict["WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false)].Visible = true;
									EXp = MainDh.Dict["WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false)];
									dayIndex = dayIndex + 1;
								} else if (MainDh.Dict.ContainsKey("WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false))) {
									MainDh.Dict["WDAYNUM" + AppStartup.Ui.ConvS(dayIndex, false)].Visible = false;
									dayIndex = dayIndex + 1;
								}
							}
							weekLoop = weekLoop + 1;
						} else if (EXm == EdCaleName) {
							EXp = MainDh.Dict["CALENAME"];
						} else if (EXm == EdCaleType) {
							EXp = MainDh.Dict["CALETYPE"];
						} else if (EXm == EdCaleNo) {
							EXp = MainDh.Dict["CALENO"];
						} else if (EXm == EdCaleS) {
							EXp = MainDh.Dict["CALES"];
						} else if (EXm == EdDayN) {
							EXp = MainDh.Dict["DAYN"];
						}
						if (TextExtensions.isNotNull(EXp)) {
							EXp._Caption = "";
							EXp._LblPos = AppGlobals.EditLabelPos.Lower;
							EXp._OrgBxWidth = EXm._OrgBxWidth;
							EXp._UseSearchBtn = false;
							EXp.Location = EXm.Location;
							EXp.Size = EXm.Size;
							EXp._BxLeft = EXm._BxLeft;
							EXp.BringToFront();
						}
					}
				}
			}
		}

		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e) {
			if (ActiveDh.StartEvent == false) {
				return;
			}
			if (ActiveDh != MainDh) {
				return;
			}
			// Deleted rows are skipped because their field values can no longer be read to lay out
			// the grid.
			if (MainDh.Database.DbState == DataRowState.Deleted) {
				return;
			}
			if (TextExtensions.isNotNull(MainDh.Database.CaleName)) {
				MeisaiTyousei(); //表示枠のサイズと位置をフィットさせる
			}
		}

		public override void AfterGetData(DataHouseControl Dh) {
			base.AfterGetData(Dh);
			if (Dh == MainDh) {
				MeisaiTyousei();
			}
		}

		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr) {
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
			// The [CALETYPE] placeholder is swapped for a filter chosen by the two check boxes:
			// types 2 and 3 are shown only when their box is checked, and both are dropped when
			// neither is.
			if (TextExtensions.Pos(WhereStr, "[CALETYPE]", false) >= 0) {
				if (CbxMyOpen.Checked == true && CbxMyClose.Checked == true) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE in (0,1,2,3)");
				} else if (CbxMyOpen.Checked == false && CbxMyClose.Checked == true) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE<>2");
				} else if (CbxMyOpen.Checked == true && CbxMyClose.Checked == false) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE<>3");
				} else if (CbxMyOpen.Checked == false && CbxMyClose.Checked == false) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE not in (2,3)");
				}
			}
		}


		/// <summary>
		/// レコード更新後に呼び出されるイベント
		/// </summary>
		public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
			//必要日程登録のラベル Enbledの更新
			SetEnabledLblNowNeedMCaleRange();
		}


		/// <summary>
		/// カレンダーレコードの削除前に呼び出されるイベント
		/// </summary>
		public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel) {
		}
	}
}
