/*
 * Edits work calendar rows: a grid of calendar records sits beside a month-shaped panel whose 42
 * day slots are re-bound to the current row's day fields. On load, the form reads default workday
 * flags, per-weekday values and a default value from AppStartup.Network settings into its
 * controls; SaveWorkSettings writes them back in the same comma format. Each_Shown, AfterGetData
 * and row entry all call MeisaiTyousei. That method shares the dayIndex, weekLoop, startWeekIndex
 * and dispCreated fields and relies on the panel child order fixed in Each_Load. PrepareSQL
 * filters rows by calendar type according to the BtnKadoubi and BtnPower toggles.
 */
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
		/// <summary>
		/// Created in the constructor; the same instance is also assigned to the base Lib.
		/// </summary>
		public WorkCalendarLib FrmLib;

		/// <summary>
		/// Weekday numbers run from 1 for Sunday to 7 for Saturday, matching On_CalcFields, which
		/// treats GetWeek returning 1 as Sunday.
		/// </summary>
		public const int DaySunday = 1;
		public const int DayMonday = 2;
		public const int DayTuesday = 3;
		public const int DayWednesday = 4;
		public const int DayThursday = 5;
		public const int DayFriday = 6;
		public const int DaySaturday = 7;

		/// <summary>
		/// Width read from grid column 6 in Each_Load and copied to the 31 day columns.
		/// </summary>
		int columnWidthBase;
		int columnWidthOffset;

		/// <summary>
		/// Added to BarDousa in Each_Load; its enabled state is refreshed after the form is shown
		/// and after each commit.
		/// </summary>
		public ToolStripLabel LblNowNeedMCaleRange;
		public String NeedMCaleStartDay;
		public String NeedMCaleStartMonth;
		public String NeedMCaleEndDay;
		public String NeedMCaleEndMonth;
		public Label lblCaleRange;
		public Label lblCaleMonth;
		/// <summary>
		/// Placed in the top area of DblPanelSearchBumo during Each_Load.
		/// </summary>
		public Label LblOnPnlSearchBumo = new Label();

		/// <summary>
		/// Filled through SetAllDh in Each_Load; its grid fills the content area of
		/// DblPanelSearchBumo and its navigator is hidden.
		/// </summary>
		public DataHouseControl SectDh;
		ToolTip toolTip = new ToolTip();

		DataGridViewCell currentCell;

		/// <summary>
		/// Both fields are reset to empty after every base cell-formatting pass on the active grid.
		/// </summary>
		string lastCellText = "";
		string lastCellValue = "";
		/// <summary>
		/// In MeisaiTyousei this is the number of leading EdDate slots left unbound before day 1 is
		/// placed.
		/// </summary>
		int startWeekIndex; //曜日定義の開始曜日インデックス(0始まり)
		/// <summary>
		/// One-based count of EdDate slots already walked in MeisaiTyousei; a slot is bound only
		/// once this count exceeds startWeekIndex.
		/// </summary>
		int weekLoop; //曜日のループ用
		/// <summary>
		/// Next WDAYNUM day number to place; each pass of MeisaiTyousei restarts it at 1.
		/// </summary>
		int dayIndex; //曜日定義の表示用箇所
		/// <summary>
		/// Set on the first MeisaiTyousei call so the _Disp copies of labels and edge date slots
		/// are created once.
		/// </summary>
		bool dispCreated;
		/// <summary>
		/// Reused to read the WDAYNUM1 value of the CALENO 0 row when the current row has a
		/// non-zero CALENO.
		/// </summary>
		CalendarTable caleRow = new CalendarTable();
		bool isOtherRangeMode = true;
		bool widthAdjusted;

		public bool SkipValidatingChkByCloseAllFormEx;

		private IContainer components;
		private TransactionPanel editPanel;
		private MacroMenuItem MenuDispCheckCale;
		public ResizablePanel DblPanelSearchBumo;
		private MacroMenuItem MenuDispSearchBumo;
		public BindingCheckBox CbxRemarks;
		private TTextBox mentCalePowerText;
		private Label LblMentCalePowerNum;
		private TTextBox mentCaleNumberText;
		private Label LblMentCaleNum;
		private Panel panel4;
		private TTextBox valueInput;
		private Label label17;
		private Label label31;
		private MacroButton2 BtnPickPower;
		private MacroButton2 BtnPickKadoubi;
		public BindingCheckBox cBxTuesday;
		public BindingCheckBox cBxMonday;
		public BindingCheckBox cBxSunday;
		public BindingCheckBox cBxSaturday;
		public BindingCheckBox cBxFriday;
		public BindingCheckBox cBxThursday;
		public BindingCheckBox cBxWednesday;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label9;
		private Label label10;
		private Label label28;
		private Label label29;
		private Label label30;
		private TTextBox saturdayText;
		private TTextBox fridayText;
		private TTextBox thursdayText;
		private TTextBox wednesdayText;
		private TTextBox tuesdayText;
		private TTextBox mondayText;
		private TTextBox sundayText;
		private Panel panel3;
		public TTextBox EditEndYM;
		private TComboBox shiftTypeCombo;
		private Label label3;
		private Label label2;
		public TTextBox EditShift;
		private Label label12;
		public TTextBox EditStartYM;
		private Label label13;
		private StatefulToolStrip BarHyouji;
		private MacroButton BtnKadoubi;
		private MacroButton BtnPower;
		private Panel PnlCaleMeisai;
		private Label lblTuesday;
		private Label lblWednesday;
		private Label lblMonday;
		private Label lblSaturday;
		private Label lblFriday;
		private Label lblThursday;
		private Label lblSunday;
		private EditDbControl EdDate1;
		private Label lblYM;
		private EditDbControl EdDate42;
		private EditDbControl EdDate23;
		private EditDbControl EdDate24;
		private EditDbControl EdDate25;
		private EditDbControl EdDate26;
		private EditDbControl EdDate27;
		private EditDbControl EdDate28;
		private EditDbControl EdDate29;
		private EditDbControl EdDate30;
		private EditDbControl EdDate31;
		private EditDbControl EdDate32;
		private EditDbControl EdDate33;
		private EditDbControl EdDate34;
		private EditDbControl EdDate35;
		private EditDbControl EdDate36;
		private EditDbControl EdDate37;
		private EditDbControl EdDate38;
		private EditDbControl EdDate39;
		private EditDbControl EdDate40;
		private EditDbControl EdDate41;
		private EditDbControl EdDate22;
		private EditDbControl EdDate21;
		private EditDbControl EdDate2;
		private EditDbControl EdDate3;
		private EditDbControl EdDate4;
		private EditDbControl EdDate5;
		private EditDbControl EdDate6;
		private EditDbControl EdDate7;
		private EditDbControl EdCaleName;
		private EditDbControl EdDate8;
		private EditDbControl EdDate9;
		private EditDbControl EdDate10;
		private EditDbControl EdDate11;
		private EditDbControl EdDate12;
		private EditDbControl EdDate13;
		private EditDbControl EdDate14;
		private EditDbControl EdDate15;
		private EditDbControl EdDate16;
		private EditDbControl EdDate17;
		private EditDbControl EdDate18;
		private EditDbControl EdDate19;
		private EditDbControl EdDate20;
		private Label lblDayN;
		private EditDbControl EdDayN;
		private Label lblCaleNo;
		private EditDbControl EdCaleNo;
		private Label lblCaleS;
		private EditDbControl EdCaleS;
		private Label lblCaleType;
		private EditDbControl EdCaleType;
		private Label label14;
		private Label label11;
		private MacroButton2 BtnPickCaleName;
		public RadioButtonGroup RGMakeCaleHani;
		private Label label8;
		private Label label7;
		private Panel panel1;
		private Label lblUsePowerCale;

		/// <summary>
		/// Sets the base-form layout switches: only the main grid and the action buttons are
		/// enabled, and side panels, tabs, tree view and sub grids are turned off.
		/// </summary>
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
			// Lib and FrmLib refer to one object, so base-class code and this form share the same
			// calendar library state.
			Lib = FrmLib;
			//機能メニュー
			LblNowNeedMCaleRange = new ToolStripLabel();
			LblNowNeedMCaleRange.Name = "LblNowNeedMCaleRange";
			LblNowNeedMCaleRange.Size = new Size(81, 22);
			LblNowNeedMCaleRange.Text = MessageTranslator.TransMsg(33772); //"日程上の区切り";
			// The tooltip joins two translated messages with a line break.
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

			// The panel's run button is routed to OnMakeModeClick.
			editPanel.BtnDo.Click += new EventHandler(this.OnMakeModeClick);
			// WorkDays is a comma list of seven flags starting with Sunday, and each CutInt call
			// consumes the leading value. With the fallback "0,1,1,1,1,1,0", Monday through Friday
			// end up checked.
			string s = AppStartup.Network.WorkDays;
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

			// Per-weekday values use the same Sunday-first comma order, consumed one at a time by
			// CutStr. The fallback gives 0 on Sunday and Saturday and 8 on the other days.
			s = AppStartup.Network.WorkDaysPower;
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

			// When no default value is stored, "8" is used.
			s = AppStartup.Network.DefPower;
			if (TextExtensions.isNull(s)) {
				s = "8";
			}
			valueInput.Text = s;

			// Columns 4 through 34 take the width of column 6 (d = 1 maps to column 4, d = 31 to
			// column 34), so every day column has the same width.
			columnWidthBase = MainDh.Grid.Columns[6].Width; //セルの幅
			for (int d = 1; d <= 31; d++) {
				MainDh.Grid.Columns[d + 3].Width = columnWidthBase;
			}

			//機能メニュー
			MenuDataKanri.DropDownItems.Clear();
			// The data menu is rebuilt to hold only the calendar check, section search and
			// conversion items.
			MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] { MenuDispCheckCale, MenuDispSearchBumo, MenuHenkan });
			MainDh.Grid.MouseLeave += new EventHandler(this.OnMainGridLeave);

			DblPanelSearchBumo.topPanel.Controls.Add(LblOnPnlSearchBumo);
			LblOnPnlSearchBumo.AutoSize = true;

			// SetAllDh creates the section data control through the ref argument before its
			// navigator and grid are used on the next lines.
			SetAllDh(ref SectDh, null, 2, null, false, null, null, null, false, true, null);
			SectDh.Navigator.Visible = false;
			ClickInvoker.SetFill(SectDh.Grid, DblPanelSearchBumo.contentPanel);

			// A double-click on the main grid goes to OnSectionMouseClick.
			MainDh.Grid.MouseDoubleClick += new MouseEventHandler(this.OnSectionMouseClick);

			Hint00.SetToolTip(CbxRemarks, MessageTranslator.TransMsg(44587));
			Hint00.SetToolTip(mentCaleNumberText, MessageTranslator.TransMsg(44588));
			Hint00.SetToolTip(LblMentCaleNum, MessageTranslator.TransMsg(44588));
			Hint00.SetToolTip(mentCalePowerText, MessageTranslator.TransMsg(44589));
			Hint00.SetToolTip(LblMentCalePowerNum, MessageTranslator.TransMsg(44589));

			//Leftパネル
			ClickInvoker.SetFill(PnlCaleMeisai, PnlBaseMain.Panel1);
			// This child order fixes the order in which MeisaiTyousei walks PnlCaleMeisai.Controls, so
			// reordering these calls moves days to other grid cells.
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate1, 0);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate2, 1);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate3, 2);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate4, 3);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate5, 4);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate6, 5);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate7, 6);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate8, 7);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate9, 8);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate10, 9);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate11, 10);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate12, 11);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate13, 12);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate14, 13);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate15, 14);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate16, 15);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate17, 16);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate18, 17);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate19, 18);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate20, 19);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate21, 20);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate22, 21);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate23, 22);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate24, 23);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate25, 24);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate26, 25);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate27, 26);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate28, 27);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate29, 28);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate30, 29);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate31, 30);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate32, 31);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate33, 32);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate34, 33);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate35, 34);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate36, 35);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate37, 36);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate38, 37);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate39, 38);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate40, 39);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate41, 40);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDate42, 41);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdCaleName, 42);
			// The five record-field editors come after all 42 date slots, so MeisaiTyousei's walk
			// meets every date slot before any of them.
			PnlCaleMeisai.Controls.SetChildIndex(this.EdCaleType, 43);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdCaleNo, 44);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdCaleS, 45);
			PnlCaleMeisai.Controls.SetChildIndex(this.EdDayN, 46);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblYM, 47);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblCaleType, 48);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblCaleNo, 49);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblCaleS, 50);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblDayN, 51);
			// The weekday header labels follow Sunday-first order, the same order MeisaiTyousei
			// uses when it creates their display copies.
			PnlCaleMeisai.Controls.SetChildIndex(this.lblSunday, 52);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblMonday, 53);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblTuesday, 54);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblWednesday, 55);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblThursday, 56);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblFriday, 57);
			PnlCaleMeisai.Controls.SetChildIndex(this.lblSaturday, 58);

			// Font sizes are applied after all of the controls above have been added to the form.
			ClickInvoker.SetFontSizeAll(this, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
		}

		public override void Each_Shown(object sender, EventArgs e) {
			// Without an open calendar, nothing below runs: the column-width handler is not
			// attached and the detail panel is not laid out.
			if (CaleOpened == false) {
				return;
			}

			MainDh.Grid.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.OnColumnWidthChanged);

			// When the calendar table has no rows, the form is made visible and the save/register
			// handler is run directly with null arguments.
			if (SqlHelper.GetInt("select count(*) from " + AppStartup.CaleTbl) == 0) {
				if (this.Visible == false) {
					this.Visible = true;
				}
				this.On_BtnTouroku_Click(null, null);
			}
			SetEnabledLblNowNeedMCaleRange();

			//明細表示の調整
			MeisaiTyousei();

			// With the power calendar disabled, BtnPower is unchecked, so PrepareSQL excludes
			// CALETYPE 3 rows, and a notice label is shown.
			if (AppStartup.Network.UsePowerCalendar == false) {
				BtnPower.Checked = false;
				lblUsePowerCale.Visible = true;
			} else {
				lblUsePowerCale.Visible = false;
			}
		}

		/// <summary>
		/// Builds the workday flags by prefixing each with a comma and then dropping the first
		/// character. Monday to Friday checked gives ",0,1,1,1,1,1,0", which becomes
		/// "0,1,1,1,1,1,0", the same format Each_Load reads.
		/// </summary>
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
			S = S.Remove(0, 1);
			AppStartup.Network.WorkDays = S;
			//曜日ごとの稼働時間
			WDays = sundayText.Text + "," + mondayText.Text + "," + tuesdayText.Text + "," + wednesdayText.Text + "," + thursdayText.Text + "," + fridayText.Text + "," + saturdayText.Text;
			AppStartup.Network.WorkDaysPower = WDays;
			AppStartup.Network.DefPower = valueInput.Text;
		}

		public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			// Only the active data control's enhanced grid gets base formatting; any other grid
			// returns before the base call.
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
			// Counted once, from the first row in the range. The loop stops at the WDAYNUM31
			// column, and Num grows for every earlier column that is not a day column, is a user
			// field, or is empty in that row.
			int Num = 0; //日付列までのオフセット数
			// Reset for each row; it grows by one for every user-field or empty column passed, so
			// later cells compare against a running count.
			int nr = MainDh.FixCol - 1;
			bool first = true;
			TxTable daT = AppStartup.Teigi.GetTable(g.OwnerDh.Database.tName);
			for (int i = StartRow; i < LastRow; i++) {
				if (first) {
					for (int c = 0; c < g.Columns.Count; c++) {
						if (g.Columns[c].Name.Contains("WDAYNUM31")) {
							break;
						}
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
						// Days in the month are the columns below DayNR plus Num. With Num 4 and
						// DayNR 30, columns up to 33 are in range and column 34 gets the
						// out-of-month colour.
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
						if (g.Columns[j].Name.Contains("WDAYNUM") && AppStartup.Ui.ConvI(g["CALETYPE", i].Value) == 3) {
							g[j, i].Style.BackColor = Color.LightGreen;
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the main data control's editors onto the design-time slots in PnlCaleMeisai,
		/// walking the panel's children in the order fixed in Each_Load. It must run with MainDh
		/// active; otherwise it returns at once.
		/// </summary>
		public void MeisaiTyousei() {
			if (ActiveDh != MainDh) {
				return;
			}
			EditDbControl EXp = null;
			if (dispCreated == false) {
				dispCreated = true;
				// On the first call, display copies of the labels and of date slots 1–6 and 29–42
				// are added to the base panel. Header labels are gray and centered, and the Sunday
				// header is red.
				foreach (object Ebm in PnlCaleMeisai.Controls) {
					if (Ebm is Label) {
						Label EXn = (Label)Ebm;
						Label EYp = new Label();
						if (TextExtensions.In(EXn, new object[] { lblYM, lblSunday, lblMonday, lblTuesday, lblWednesday, lblThursday, lblFriday, lblSaturday })) {
							EYp.BackColor = Color.LightGray;
							EYp.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
							EYp.TextAlign = ContentAlignment.MiddleCenter;
							if (EXn == lblSunday) {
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
			// With an empty query (a 1=2 condition) or no records, the first 31 date slots are
			// bound to WDAYNUM1 to WDAYNUM31 in order, with no weekday offset.
			if ((MainDh.WhereActStr.Contains("1=2") || MainDh.Database.RecordCount <= 0)) {
				dayIndex = 1;
				foreach (object Ebm in PnlCaleMeisai.Controls) {
					if (Ebm is EditDbControl) {
						EXp = null;
						EditDbControl EXm = (EditDbControl)Ebm;
						if (EXm.Name.Contains("EdDate") && dayIndex <= 31) {
							// Editors are taken from MainDh.Dict by field name, so a missing
							// WDAYNUM key there would throw here.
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
				// The weekday of day 1 comes from the CALENO 0 row with the same CALENAME. If that
				// lookup finds no row, startWeekIndex keeps its value from the previous call.
				if (MainDh.Database.CaleNo != 0) {
					if (caleRow.GetSQL("select WDAYNUM1 from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0", false, null) == true) {
						startWeekIndex = AppStartup.Ui.GetWeek(AppStartup.Ui.ConvS(caleRow.WdayNum1, false)) - 1;
					}
				} else {
					// Example: if WDAYNUM1 falls on a Wednesday, GetWeek gives 4 and
					// startWeekIndex is 3. Slots EdDate1 to EdDate3 stay empty and EdDate4 holds
					// day 1.
					startWeekIndex = AppStartup.Ui.GetWeek(AppStartup.Ui.ConvS(MainDh.Database.WdayNum1, false)) - 1;
				}
				foreach (object Ebm in PnlCaleMeisai.Controls) {
					if (Ebm is EditDbControl) {
						EXp = null;
						EditDbControl EXm = (EditDbControl)Ebm;
						if (EXm.Name.Contains("EdDate")) {
							if (weekLoop > startWeekIndex) {
								// Days up to MaxDay of the calendar name are shown and bound.
								// Later day fields that exist are hidden; if one is missing,
								// dayIndex stops advancing.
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
						// The chosen editor takes the slot's position, size and box offset, drops
						// its caption, and is brought to the front so it draws over the display
						// copies.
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
			// Layout runs only when grid events are active, the main grid is active, the current
			// row is not deleted, and it has a calendar name.
			if (ActiveDh.StartEvent == false) {
				return;
			}
			if (ActiveDh != MainDh) {
				return;
			}
			if (MainDh.Database.DbState == DataRowState.Deleted) {
				return;
			}
			if (TextExtensions.isNotNull(MainDh.Database.CaleName)) {
				MeisaiTyousei(); //表示枠のサイズと位置をフィットさせる
			}
		}

		public override void AfterGetData(DataHouseControl Dh) {
			base.AfterGetData(Dh);
			// After the main grid reloads, the day slots are re-bound to the new current row.
			if (Dh == MainDh) {
				MeisaiTyousei();
			}
		}

		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr) {
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
			// Replaces the [CALETYPE] placeholder in the WHERE clause. Both toggles on allows
			// types 0–3; BtnKadoubi alone drops type 3; BtnPower alone drops type 2; both off
			// drops types 2 and 3.
			if (TextExtensions.Pos(WhereStr, "[CALETYPE]", false) >= 0) {
				if (BtnKadoubi.Checked == true && BtnPower.Checked == true) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE in (0,1,2,3)");
				} else if (BtnKadoubi.Checked == false && BtnPower.Checked == true) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE<>2");
				} else if (BtnKadoubi.Checked == true && BtnPower.Checked == false) {
					WhereStr = WhereStr.Replace("[CALETYPE]", " c.CALETYPE<>3");
				} else if (BtnKadoubi.Checked == false && BtnPower.Checked == false) {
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
