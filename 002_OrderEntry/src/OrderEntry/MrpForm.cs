/*
 * Sets up a planning form whose main grid shows one column per calendar day, from day 1 to
 * AppGlobals.Maxb, placed after the grid's fixed columns. Each_Load builds these day columns at
 * runtime, and matching time columns in the sub grid when the Heijyun option is on. It then
 * rebinds the grids and works out today's column and the fixed and seik ranges from where column
 * PV1 landed. It also rebuilds the menus, wires menu, drag-and-drop and scroll handlers, and
 * registers the detail data handlers by numeric id. ReadOnlyState re-colors the grid only when the
 * combined read-only state changes.
 */
namespace OrderEntry {
    public partial class MrpForm : DataEntryForm {

        #region 【変数定義】
        /// <summary>
        /// Main-grid index of today's column, set by RefreshTodayColumn as today's day number plus
        /// the offset from GetSeikFixGridCol.
        /// </summary>
        private int todayCol;
        /// <summary>
        /// Sub-grid counterpart of todayCol; set only when the Heijyun option is on.
        /// </summary>
        private int subTodayCol;
        private int todayIndex;
        /// <summary>
        /// seikStart, seikEnd, fixStart and fixEnd are filled together by FrmLib.GetStartEnd near
        /// the end of Each_Load.
        /// </summary>
        private int seikStart;
        private int seikEnd;
        /// <summary>
        /// The constructor also stores this instance in the base Lib, so Lib and FrmLib refer to
        /// the same object.
        /// </summary>
        public SlipGridRangeCalc FrmLib;
        public static MrpForm Instance;
        private global::AlneNix.StepTimer CalcTimer = global::AlneNix.AppStartup.RapTimeLib;
        /// <summary>
        /// Both stay 1 until Each_Load calls GetStartEnd.
        /// </summary>
        private int fixStart = 1;
        private int fixEnd = 1;
        /// <summary>
        /// Static, so it is shared by all instances of the form; Each_Load points it at the MainDh
        /// grid, and the last form to load is the one it holds.
        /// </summary>
        private static OrderGrid grid;
        /// <summary>
        /// Receives the found flag from CaleFindNr in RefreshTodayColumn; it is true until the
        /// first lookup.
        /// </summary>
        private bool isTodayFound = true;
        private DataHouseControl itemQuery;
        private DataHouseControl pageOneHandler;
        private DataHouseControl pageTwoHandler;
        private DataHouseControl orderHandler;
        private DataHouseControl stockHandler;
        private DataHouseControl csvRecordSource;
        private DataHouseControl editHeader;
        public StatefulToolStrip BarSKubu;
        public MacroButton BtnParent;
        public MacroButton BtnKu0;
        public MacroButton BtnKu1;
        public MacroButton BtnKu3;
        public MacroButton BtnKu5;
        public MacroButton BtnKu6;
        public MacroButton BtnKu9;
        public MacroButton BtnZero;
        public bool OrgBtnOyaChecked;
        public bool OrgBtnKu0Checked;
        public bool OrgBtnKu1Checked;
        public bool OrgBtnKu3Checked;
        public bool OrgBtnKu5Checked;
        public bool OrgBtnKu6Checked;
        public bool OrgBtnKu9Checked;
        public bool OrgBtnZeroChecked;

        public bool OrgBtnKu13Checked;
        public bool OrgBtnKu14Checked;
        public bool OrgBtnKu15Checked;

        /// <summary>
        /// Holds the last result of ReadOnlyState; it starts false, so the first read that finds
        /// read-only state applies it to the grid.
        /// </summary>
        private bool dragBlocked;
        private global::AlneNix.TItemMemoryRc itemMemory;
        #endregion 【変数定義】


        /// <summary>
        /// True when the form itself is read-only, when another department or seiban Gantt job is
        /// running, or when plans have unsaved changes.
        /// </summary>
        private bool ReadOnlyState {
            get{
                bool otherBusy = AlneNix.AppStartup.Ui.isDoingOther(global::AlneNix.AppGlobals.DoingType.dtBumonGant) || AlneNix.AppStartup.Ui.isDoingOther(global::AlneNix.AppGlobals.DoingType.dtSeibGant)
                    || global::AlneNix.PlanItem.Plans.Changed;
                bool result = ThisReadOnly || otherBusy;
                // SetReadOnlyAndColor is called only when the result differs from the cached one,
                // so repeated reads with an unchanged state leave the grid untouched.
                if (result != dragBlocked) {
                    MainDh.SetReadOnlyAndColor(true, result, false, result, "");
                }
                dragBlocked = result;
                return result;
            }
        }



        private System.Windows.Forms.VScrollBar verticalScroll;
        private System.Windows.Forms.HScrollBar horizontalScroll;

        #region 【メニューボタン等の定義】
        public MrpForm.TMove Moto;

        public MrpForm.TMove Saki;


        private global::AlneNix.SlipProcessor mainState;
        private global::AlneNix.TSlipRc sliderLeft;
        private global::AlneNix.TSlipRc sliderRight;



        public TextBoxWithLabel NEStopCode;
        public TextBoxWithLabel NEFixLevel;

        #endregion 【メニューボタン等の定義】

        #region Initialize Components
        private System.ComponentModel.IContainer componentContainer;
        public StatefulToolStrip BarFMRP;
        public MacroButton BtnMrp;
        public MacroButton BtnMakeMeisai;
        public BindingCheckBox CkbShowReceChkLine;
        public BindingCheckBox CkbShowSlipChkLine;
        public BindingCheckBox CkbShowSonotaLine;
        public BindingCheckBox CkbShowJituLine;
        public BindingCheckBox CkbShowSeikeiSusumi;
        public BindingCheckBox CkbShowSyukkeiSusumi;
        public TransactionPanel PnlMrp;
        public TextBoxWithLabel NEStopOyak;
        public TextBoxWithLabel NEStopBumo;
        public BindingCheckBox cBxDoCalcStoc;
        public BindingCheckBox cBxFlatMaedume;
        public BindingCheckBox cBxDoFlat;
        private MacroMenuItem menuItem01;
        private MacroMenuItem menuItem02;
        private MacroMenuItem menuItem03;
        private MacroMenuItem menuItem04;
        private MacroMenuItem menuItem05;
        private MacroMenuItem menuItem06;
        private BindingCheckBox ReplanCheck;
        private BindingCheckBox chkItem02;
        private BindingCheckBox chkItem03;
        private BindingCheckBox chkItem04;
        private MacroMenuItem ErrorFilterButton;
        private MacroMenuItem menuItem08;
        private MacroMenuItem menuItem09;
        private MacroMenuItem menuItem10;
        public BindingCheckBox CbxSetSeikColor;
        private MacroMenuItem menuItem11;
        private MacroMenuItem menuItem12;
        private MacroMenuItem menuItem13;
        private MacroMenuItem menuItem14;
        private MacroMenuItem menuItem15;
        private MacroMenuItem menuItem16;
        private MacroMenuItem menuItem17;
        private MacroMenuItem menuItem18;
        private MacroMenuItem menuItem19;
        private MacroMenuItem menuItem20;
        private MacroMenuItem menuItem21;
        private MacroMenuItem menuItem22;
        private MacroMenuItem menuItem23;
        private MacroMenuItem menuItem24;
        private MacroMenuItem menuItem25;
        private MacroMenuItem menuItem26;
        private MacroMenuItem menuItem27;
        private MacroMenuItem menuItem28;
        private MacroMenuItem menuItem29;
        private MacroMenuItem menuItem30;
        private MacroMenuItem menuItem31;
        private MacroMenuItem menuItem32;
        private MacroMenuItem menuItem33;
        private MacroMenuItem menuItem34;
        private MacroMenuItem menuItem35;
        private MacroMenuItem menuItem36;
        private MacroMenuItem menuItem37;
        private MacroMenuItem menuItem38;
        private MacroMenuItem menuItem39;
        private MacroMenuItem menuItem40;
        private MacroMenuItem allMemoryItem;
        private TransactionPanel codeDetailPanel;
        private System.Windows.Forms.Panel gridPanel;
        private TransactionPanel bumoDetailPanel;
        private System.Windows.Forms.TabControl detailTabs;
        private System.Windows.Forms.TabPage pageOneTab;
        private System.Windows.Forms.TabPage pageTwoTab;
        private System.Windows.Forms.TabPage orderTab;
        private System.Windows.Forms.TabPage stockTab;
        public MacroButton BtnMaster;
        private SingleButtonToolBar toolStripHolder;
        private MacroButton btnAdjust;
        private MacroButton btnAdjustSecond;
        private TToolStripTextBox sectorSearchBox;
        public StatefulToolStrip BarMeisai;
        public MacroButton BtnData;
        public MacroButton BtnToday;
        private MacroMenuItem menuItem42;
        private MacroMenuItem menuItem43;
        public TextBoxWithLabel NEfMRPGroup;
        private System.Windows.Forms.Label StatusLabel;
        public TextBoxWithLabel NEStopFixLevel;
        private MacroMenuItem menuItem44;
        private MacroMenuItem itemMemoryItem;
        private MacroMenuItem menuItem46;
        private MacroMenuItem menuItem47;
        private MacroMenuItem chngMemoryItem;
        private MacroMenuItem menuItem49;
        private MacroMenuItem BtnStock;
        private MacroMenuItem menuItem51;
        private MacroMenuItem calcStockButton;
        private MacroMenuItem calcStockAllButton;
        private MacroMenuItem menuItem54;
        private MacroMenuItem menuItem55;
        private MacroMenuItem menuItem56;
        private MacroMenuItem menuItem57;
        private MacroMenuItem menuItem58;
        public MacroButton BtnKu13;
        public MacroButton BtnKu14;
        public TextBoxWithLabel EdtCaleNum;
        private BindingCheckBox chkItem05;
        private System.Windows.Forms.TabPage seibanTab;
        private System.Windows.Forms.Panel seibanPanel;
        private ClickThroughToolStrip statusLabel;
        private MacroButton btnItem01;
        private MacroButton btnItem02;
        public MacroButton BtnKu15;
        private MacroMenuItem menuPrintItem;
        private TransactionPanel outputSwitch;
        private BindingCheckBox chkWriteZero;
        private EditDbControl endDateField;
        private EditDbControl seikByDayStartDate;

        #endregion Initialize Components

        #region 【独自メソッド・コンストラクタ】


        /// <summary>
        /// The FrmCnt flags are set before InitializeComponent runs. The sub data handler and tab
        /// control follow the Heijyun option, while detail rows, the user note and two-row coloring
        /// are turned off.
        /// </summary>
        public MrpForm() {
            FrmCnt.UseSubDh = global::AlneNix.AppStartup.Opt.Heijyun;
            FrmCnt.UseTabCnt = global::AlneNix.AppStartup.Opt.Heijyun;
            FrmCnt.UseMainMei = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseUserNote = false;
            FrmCnt.SetColor2Rows = false;
            InitializeComponent();
            FrmLib = new SlipGridRangeCalc();
            Lib = FrmLib;
        }
		/// <summary>
		/// Returns the column index just before the first day column, so that day n sits at n plus
		/// this value. For example, if PV1 is at index 5, the method returns 4 and day 1 maps to
		/// column 5.
		/// </summary>
		public int GetSeikFixGridCol() {
            if (global::AlneNix.TextExtensions.isNotNull(MainDh) && global::AlneNix.TextExtensions.isNotNull(MainDh.Grid.Columns["PV1"])) {
                return MainDh.Grid.Columns["PV1"].Index - 1;
            }
            // Fallback when PV1 is absent: the method returns FixCol, and it also publishes FixCol
            // - 1 globally when the NEXTBUMO column is hidden.
            if (!MainDh.Grid.Columns["NEXTBUMO"].Visible) {
                global::AlneNix.AppGlobals.SeikFixGridCol = MainDh.FixCol - 1;
            }
			return MainDh.FixCol;
		}
		/// <summary>
		/// Uses today's calendar day number as the offset. For example, if today is day 3 and
		/// GetSeikFixGridCol returns 4, todayCol is 7.
		/// </summary>
		private void RefreshTodayColumn() {
			todayIndex = AlneNix.AppStartup.Ui.CaleFindNr(global::AlneNix.AppGlobals.Today19S, 0, out isTodayFound);
			todayCol = todayIndex + GetSeikFixGridCol();
            // The sub grid exists only with the Heijyun option, and its day offset is one less
            // than its own FixCol.
            if (global::AlneNix.AppStartup.Opt.Heijyun) {
                subTodayCol = todayIndex + SubDh.FixCol - 1;
            }
		}

        /// <summary>
        /// Keyed by string, so entries are kept in key order.
        /// </summary>
        public System.Collections.Generic.SortedList<string, string> DenpPatternList = new System.Collections.Generic.SortedList<string, string>();

        /// <summary>
        /// Only an initial value; Each_Load replaces it according to the EasyMRP setting.
        /// </summary>
        private string mrpButtonText = global::AlneNix.MessageTranslator.TransMsg(2865);
        /// <summary>
        /// Each_Load overwrites this with the EasyMRP network setting.
        /// </summary>
        private bool isEasyMrp = true;
        private bool isSubShown = true;
        private bool isTabSynced = true;
        private global::AlneNix.SeikTable seikCache = new global::AlneNix.SeikTable();
        private bool isLoading;
        private bool isReady;
        private bool closingBlocked;
        private bool columnWidthSet;
        private global::AlneNix.ReceManager kengenChecker;
        private string emptyText = "";
        private global::AlneNix.AllocationManager eventCache;

        private bool isSaving;
        /// <summary>
        /// Picks one of two palettes according to SetSeikColor. N, P, U, V, Q, R and Y get the same
        /// values in both; the colored palette gives M, O, S and T distinct tints, W blue and X
        /// Gray1.
        /// </summary>
        private void ApplyColorScheme() {
            if (AlneNix.AppStartup.Network.SetSeikColor) {
                PaleColorM = System.Drawing.Color.FromArgb(198, 250, 168);
                PaleColorO = System.Drawing.Color.FromArgb(247, 243, 125);
                PaleColorN = System.Drawing.Color.LightGray;
                PaleColorP = System.Drawing.Color.Gainsboro;
                PaleColorU = System.Drawing.Color.DarkGray;
                PaleColorV = System.Drawing.Color.Silver;
                PaleColorS = System.Drawing.Color.FromArgb(100, 198, 230);
                PaleColorT = System.Drawing.Color.FromArgb(118, 232, 235);

                PaleColorQ = global::AlneNix.AppGlobals.BGray4;
                PaleColorR = global::AlneNix.AppGlobals.BGray3;
                PaleColorY = TextColor;
                PaleColorW = System.Drawing.Color.Blue;
                PaleColorX = global::AlneNix.AppGlobals.Gray1;
            } else {
                PaleColorM = global::AlneNix.AppGlobals.BGray2;
                PaleColorO = global::AlneNix.AppGlobals.BGray1;
                PaleColorN = System.Drawing.Color.LightGray;
                PaleColorP = System.Drawing.Color.Gainsboro;
                PaleColorU = System.Drawing.Color.DarkGray;
                PaleColorV = System.Drawing.Color.Silver;
                PaleColorS = global::AlneNix.AppGlobals.BGray5;
                PaleColorT = global::AlneNix.AppGlobals.BGray45;
                PaleColorQ = global::AlneNix.AppGlobals.BGray4;
                PaleColorR = global::AlneNix.AppGlobals.BGray3;
                PaleColorW = global::AlneNix.AppGlobals.BGray6;
                // In the gray palette X uses the text color, while in the colored palette it is
                // Gray1.
                PaleColorX = TextColor;
                PaleColorY = TextColor;
            }
        }

        #endregion 【独自メソッド・コンストラクタ】



        /// <summary>
        /// The order of steps matters here: day columns are inserted while the grids are unbound,
        /// the data sources are reattached, and only then are today's column and the ranges
        /// computed.
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e) {
            if (DesignMode) {
                return;
            }

            {
                // The value is read only for its side effect: the getter applies read-only
                // coloring to the grid when the state differs from the cached false.
                bool readOnly=ReadOnlyState;

        }

			if (AlneNix.AppStartup.Network.SpeedTestMode) {
				DebEdit.Visible = true;
				}
            if (!AlneNix.AppGlobals.DevelopMode) {
                // BtnKu14 stays visible only in develop mode, and BtnKu15 only when the seiban
                // option has been bought.
                BtnKu14.Visible = false;
            }
            if (!global::AlneNix.AppStartup.Sessions.Bought(global::AlneNix.AppStartup.FileLib.OptSeiban)) {
                BtnKu15.Visible = false;
            }
            
			string headerText,
                   colName;
			// A list of PV column names for days 1 to Maxb, consumed one name at a time by CutStr
			// in the loop below. timeColumns plays the same role for the sub grid.
			string pvColumns = SqlHelper.MakeSelectPVStr(1, global::AlneNix.AppGlobals.Maxb, "");
            string timeColumns = SqlHelper.MakeSelectTimeStr("");
    		// The grid is unbound while columns are inserted and rebound with MainDh.bSrc after
    		// the loop.
    		MainDh.Grid.DataSource = null;
            // The smaller of FixCol - 1 and the column count becomes the insertion base, and
            // FixCol is reset to one past it. For example, FixCol 4 on a grid with at least 3
            // columns gives 3, so day 1 is inserted at index 4.
            int mainFixCol = AlneNix.AppStartup.Ui.Small(MainDh.FixCol - 1, MainDh.Grid.Columns.Count);
            MainDh.FixCol = mainFixCol + 1;

            int subFixCol = 0;
            if (global::AlneNix.AppStartup.Opt.Heijyun) {
                subFixCol = AlneNix.AppStartup.Ui.Small(SubDh.FixCol - 1, SubDh.Grid.Columns.Count);
                SubDh.FixCol = subFixCol + 1;
                SubDh.Grid.DataSource = null;
            }

			// The first number in the width setting becomes the width for working days and the
			// second the width for off days; CutInt consumes the string in that order.
			string widthSetting = AlneNix.AppStartup.Network.PSeikColumnWidth;
    		WdyWidth = AlneNix.AppStartup.Ui.CutInt(ref widthSetting);
		    HdyWidth = AlneNix.AppStartup.Ui.CutInt(ref widthSetting);

			// When a fix deadline is set, it is normalized and converted to its calendar day
			// number, which marks the last day whose header is shown in aqua.
			if (global::AlneNix.TextExtensions.isNotNull(AlneNix.AppStartup.Network.FixKigen)) {
				AlneNix.AppStartup.Network.FixKigen = AlneNix.AppStartup.Ui.SetDateFormat(AlneNix.AppStartup.Network.FixKigen);
                bool found;
                global::AlneNix.AppGlobals.FixKigenKikan = AlneNix.AppStartup.Ui.CaleFindNr(AlneNix.AppStartup.Network.FixKigen, 0, out found);
				}
			else {
				// -1 is below every day number, since days start at 1, so no header is marked
				// aqua.
				global::AlneNix.AppGlobals.FixKigenKikan = -1;
				}
			MainDh.NoWritePos = true;
            if (SubDh != null) {
                SubDh.NoWritePos = true;
            }
			// One iteration per calendar day; the day numbers line up with the order of the names
			// in pvColumns and timeColumns.
			for (int day=1; day<=global::AlneNix.AppGlobals.Maxb; day++) {
                System.Windows.Forms.DataGridViewTextBoxColumn col = new System.Windows.Forms.DataGridViewTextBoxColumn();
				colName = AlneNix.AppStartup.Ui.CutStr(ref pvColumns).ToUpper();
				col.DataPropertyName = colName;
				col.Name = colName;
				headerText = AlneNix.AppStartup.Ui.ShowDateFormatMDS(AlneNix.AppStartup.Ui.GetDate(day));
				// A day whose GetCDays value is 0 counts as an off day; its header is shortened,
				// with CutStr or LastStr depending on YMDFormat.
				if (AlneNix.AppStartup.Ui.GetCDays(AlneNix.AppStartup.Network.OffdayCaleNo, day) == 0.0m) {
					if (AlneNix.AppStartup.Network.YMDFormat == 1) {
						headerText = AlneNix.AppStartup.Ui.CutStr(2, ref headerText);
                        } else {
						headerText = AlneNix.AppStartup.Ui.LastStr(headerText, 2);
                        }
                    }
				col.HeaderText = headerText;
				col.MaxInputLength = AlneNix.AppStartup.Network.NumKeta;
				col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
				// In header-wrap mode the tooltip shows only the field name; otherwise it shows
				// the header text and the field name on two lines.
				if (AlneNix.AppGlobals.HeaderWrapMode) {
					col.ToolTipText = col.DataPropertyName;
					} else {
					col.ToolTipText = col.HeaderText + "\r\n" + col.DataPropertyName;
					}
				col.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
    			// Days up to and including FixKigenKikan get an aqua header.
    			if (global::AlneNix.AppGlobals.FixKigenKikan >= day) {
	   				col.HeaderCell.Style.BackColor = System.Drawing.Color.Aqua;
   					}
				// This check runs after the aqua one, so an off day inside the fixed period ends
				// up red.
				if (AlneNix.AppStartup.Ui.GetCDays(AlneNix.AppStartup.Network.OffdayCaleNo, day) == 0.0m) {
	   				col.HeaderCell.Style.BackColor = System.Drawing.Color.Red;
					col.Width = HdyWidth;
                } else {
					col.Width = WdyWidth;
                    }
                // Inserting at day + mainFixCol keeps the days consecutive right after the fixed
                // columns, so PV1 lands at mainFixCol + 1.
                MainDh.Grid.Columns.Insert(day + mainFixCol, col);
                // The sub grid gets a parallel column with the same header and width rules but no
                // aqua marking, and its field name comes from timeColumns.
                if (global::AlneNix.AppStartup.Opt.Heijyun) {
                    col = new System.Windows.Forms.DataGridViewTextBoxColumn();
                    colName = AlneNix.AppStartup.Ui.CutStr(ref timeColumns).ToUpper();
                    col.DataPropertyName = colName;
                    col.Name = colName;
                    col.HeaderText = headerText;
                    col.MaxInputLength = AlneNix.AppStartup.Network.NumKeta;
                    col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    if (AlneNix.AppGlobals.HeaderWrapMode) {
                        col.ToolTipText = col.DataPropertyName;
                    } else {
                        col.ToolTipText = col.HeaderText + "\r\n" + col.DataPropertyName;
                    }
                    col.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
                    if (AlneNix.AppStartup.Ui.GetCDays(AlneNix.AppStartup.Network.OffdayCaleNo, day) == 0.0m) {
                        col.HeaderCell.Style.BackColor = System.Drawing.Color.Red;
                        col.Width = HdyWidth;
                    } else {
                        col.Width = WdyWidth;
                    }
                    SubDh.Grid.Columns.Insert(day + subFixCol, col);
                }
				}
			MainDh.NoWritePos = false;
            if (SubDh != null) {
                SubDh.NoWritePos = false;
            }
			MainDh.Grid.DataSource = MainDh.bSrc;
            if (global::AlneNix.AppStartup.Opt.Heijyun) {
                SubDh.Grid.DataSource = SubDh.bSrc;
            }
			// This must follow column insertion, because GetSeikFixGridCol locates today's offset
			// by finding the PV1 column.
			this.RefreshTodayColumn();
			// GetStartEnd receives the same fixed-column offset and fills the four range fields
			// through out parameters.
			FrmLib.GetStartEnd(out fixStart, out seikStart, out fixEnd, out seikEnd, this.GetSeikFixGridCol());
            // Both menus are cleared and refilled with an explicit item list, which sets both
            // their contents and their order.
            MenuDataKanri.DropDownItems.Clear();
            MenuDataKanri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem05, this.menuItem54, this.menuItem12, this.ErrorFilterButton,this.menuItem08, this.menuItem11, this.menuItem23, this.menuItem56, this.menuItem49,
            this.menuItem30, this.menuItem34,  MenuHenkan});

            MenuMain.Items.Clear();
            MenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
             MenuToMenu, MenuClose, MenuPrint, MenuSQL, MenuSettei, MenuDataKanri,  menuItem39, MenuRecordCount, menuItem06, MenuLog, MenuHelp, MenuTempCanWrite  });

            menuPrintItem.Click += OnSeikByDayWriteClick;
            MenuPrint.DropDownItems.Add(menuPrintItem);

			// The MRP panel's run button starts the calculation; the output panel's run button
			// exports the CSV that OnSeikByDayWriteClick prepares.
			PnlMrp.BtnDo.Click += RunMrpClick;
            outputSwitch.BtnDo.Click += ExportSeikPlanCsv;
            menuItem09.Click += RebuildActualQuantities;
			menuItem10.Click += DeleteSkubu8Records;
			menuItem16.Click += CheckSkubu0Slips;
			menuItem17.Click += DeleteSkubu11Records;
			menuItem19.Click += CheckSkubu1Slips;
			menuItem20.Click += ClearSkubu11Records;
			menuItem21.Click += RebuildSeikFromSlips;
			menuItem22.Click += RebuildSeikFromSlipCode;
			menuItem25.Click += CheckSkubu3Receipts;
			menuItem26.Click += DeleteSkubu12Records;
			menuItem27.Click += RebuildSeikFromReceipts;
			menuItem28.Click += RebuildSeikFromReceiptCode;
			menuItem29.Click += RecalcSeikDenpNumbers;
			menuItem31.Click += OnClearMode0Click;
			menuItem32.Click += new System.EventHandler(OnClearMode1Click);
			menuItem33.Click += new System.EventHandler(OnClearMode2Click);
			menuItem35.Click += new System.EventHandler(OnDeleteOrphanSeikClick);
			menuItem36.Click += new System.EventHandler(OnDeleteDuplicateSeikClick);
			menuItem37.Click += new System.EventHandler(OnDeleteSkubu6Click);
			menuItem38.Click += new System.EventHandler(OnDeleteSeibanRowsClick);
			menuItem40.Click += ReadAllMemory;
			// All six memory items share one handler, which receives the clicked item as sender.
			allMemoryItem.Click += DeleteMemoryFromSender;
			menuItem44.Click += DeleteMemoryFromSender;
			itemMemoryItem.Click += DeleteMemoryFromSender;
			menuItem47.Click += DeleteMemoryFromSender;
			menuItem46.Click += DeleteMemoryFromSender;
			chngMemoryItem.Click += DeleteMemoryFromSender;

			// Groups five of the memory-delete items under menuItem42.
			menuItem42.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{menuItem44, itemMemoryItem, menuItem46, menuItem47, chngMemoryItem});
			menuItem43.Click += WriteMemoryLog;
            this.ApplyColorScheme();
			MainDh.CallCalcFields(false);
			grid = MainDh.Grid;
            // WinForms raises DragOver and DragDrop only when AllowDrop is true, so the drag
            // handlers below depend on this line.
            grid.AllowDrop = true;
            grid.MouseDown += OnGridMouseDown;
			grid.MouseMove += OnGridMouseMove;
			grid.DragOver += new System.Windows.Forms.DragEventHandler(OnGridDragOver);
			grid.DragDrop += OnGridDragDrop;
			grid.MouseUp += OnGridMouseClearCell;
			grid.MouseDoubleClick += OnGridMouseClick;
			MainDh.Grid.EditingControlShowing += OnEditingControlShowing;
			isEasyMrp = AlneNix.AppStartup.Network.EasyMRP;

            // Links these controls to option or function items: the flat-plan boxes to the Heijyun
            // option and BtnMrp to both fcPSeik and the FMRP option.
            AlneNix.AppStartup.Sessions.SetObjFunc(cBxDoFlat.Name, AlneNix.AppStartup.FileLib.OptHeijyun);
            AlneNix.AppStartup.Sessions.SetObjFunc(cBxFlatMaedume.Name, AlneNix.AppStartup.FileLib.OptHeijyun);

            AlneNix.AppStartup.Sessions.SetObjFunc(chkItem04.Name, AlneNix.AppStartup.FileLib.OptSetSeisan);
            AlneNix.AppStartup.Sessions.SetObjFunc(BtnMrp.Name, new global::AlneNix.FuncItem[] { AlneNix.AppStartup.FileLib.fcPSeik, AlneNix.AppStartup.FileLib.OptFMRP });
            AlneNix.AppStartup.Sessions.SetObjFunc(BtnMakeMeisai.Name, AlneNix.AppStartup.FileLib.fcPSeik);

            SharedState.Vocabulary.ZokuseiSet(PnlHeader);
            SharedState.Vocabulary.ZokuseiSet(PnlMrp);
            // Each SetAllDh call registers a data handler under a numeric id: 2 for the item grid,
            // 3 and 4 for the two tab pages, 5 for orders, 6 for stock, 7 for the CSV source and 8
            // for the seiban panel.
            SetAllDh(ref itemQuery, null, 2, null, true, gridPanel, null, null, false, true, null);
            SharedState.Vocabulary.SetFill(gridPanel, codeDetailPanel, codeDetailPanel.Header.Height, 2, 2, 2, 2);

            MainDh.Grid.CellEnter += OpenDetailForCell;

            bumoDetailPanel.VisibleChanged += SyncCellFormatting;
            codeDetailPanel.SizeChanged += SortEditList;

            SharedState.Vocabulary.SetFill(detailTabs, bumoDetailPanel, bumoDetailPanel.Header.Height, 2, 2, 2, 2);
            SetAllDh(ref pageOneHandler, null, 3, pageOneTab, false, null, pageOneTab, null, false, true, null);
            SetAllDh(ref pageTwoHandler, null, 4, pageTwoTab, false, null, pageTwoTab, null, false, true, null);

			SetAllDh(ref csvRecordSource, null, 7, null, false, null, null, null, false, true, null);

			// editHeader is created only when the seiban option is bought and stays null
			// otherwise; its RowLeave handler commits cell edits.
			if (AlneNix.AppStartup.Sessions.Bought(AlneNix.AppStartup.FileLib.OptSeiban)) {
				SetAllDh(ref editHeader, null, 8, seibanPanel, false, null, seibanPanel, null, false, true, null);
				editHeader.SetReadOnlyAndColor(true, false, false, false, "KVOL");
				editHeader.SetReadOnlyAndColor(true, false, false, false, "NDATE");
				editHeader.Grid.RowLeave += CommitGridCellEdit;
				}
            // Without the order option the order tab is removed and orderHandler stays null.
            if (AlneNix.AppStartup.Sessions.Bought(AlneNix.AppStartup.FileLib.OptJyuchuu)) {
				SetAllDh(ref orderHandler, null, 5, orderTab, false, null, orderTab, null, false, true, null);
			    }
            else {
                detailTabs.TabPages.Remove(orderTab);
                }
            
            SetAllDh(ref stockHandler, null, 6, stockTab, false, null, stockTab, null, false, true, null);
            // The button and panel header share one caption, picked by message number according to
            // EasyMRP.
            if(AlneNix.AppStartup.Network.EasyMRP){
                mrpButtonText = global::AlneNix.MessageTranslator.TransMsg(30877);}
             else{
                 mrpButtonText = global::AlneNix.MessageTranslator.TransMsg(2865);
            }
            BtnMrp.Text=mrpButtonText;
            PnlMrp._HeaderText = mrpButtonText;  
            AlneNix.AppStartup.Network.SetHint(BtnMrp, AlneNix.AppStartup.Network.KeyMainBtn);
            AlneNix.AppStartup.Network.SetHint(BtnMakeMeisai, AlneNix.AppStartup.Network.KeySubBtn);
            AlneNix.AppStartup.Network.SetHint(BtnKu0, AlneNix.AppStartup.Network.KeyKu0);
            AlneNix.AppStartup.Network.SetHint(BtnKu3, AlneNix.AppStartup.Network.KeyKu3);
            AlneNix.AppStartup.Network.SetHint(BtnKu9, AlneNix.AppStartup.Network.KeyKu9);
            // Every MacroButton on the BarSKubu strip starts unchecked.
            foreach (System.Windows.Forms.ToolStripItem tsi in BarSKubu.Items) {
                if (tsi is MacroButton) {
                    ((MacroButton)tsi).Checked = false;
                }
            }
            
            toolStripHolder.BtnV.Image = global::BRABERIO.Properties.Resources.Mail;
            MainDh.Grid.Scroll += OnVerticalScrollRecalc;
            // DataGridView keeps its scroll bars as child controls, so they are found by type to
            // hook their Scroll events.
            foreach (System.Windows.Forms.Control ctrl in MainDh.Grid.Controls) {
                if (ctrl is System.Windows.Forms.VScrollBar) {
                    verticalScroll = (System.Windows.Forms.VScrollBar)ctrl;
                    verticalScroll.Scroll += OnScrollTrackingChanged;
                }
                if (ctrl is System.Windows.Forms.HScrollBar) {
                    horizontalScroll = (System.Windows.Forms.HScrollBar)ctrl;
                    horizontalScroll.Scroll += OnScrollRecalc;
                }
            }
            // With ReadOnly2 permission for fcPSeik, both the main grid and, under Heijyun, the
            // sub grid are set read-only.
            if(AlneNix.AppStartup.Sessions.MyKengen(global::AlneNix.AppStartup.FileLib.fcPSeik)==global::AlneNix.TKengen.ReadOnly2) {
                MainDh.SetReadOnlyAndColor(global::AlneNix.AppStartup.FileLib.fcPSeik);
                if (global::AlneNix.AppStartup.Opt.Heijyun) {
                    SubDh.SetReadOnlyAndColor(global::AlneNix.AppStartup.FileLib.fcPSeik);
                }
            }
		}

        /// <summary>
        /// Pre-fills the output panel's date range and zero-write flag, then shows the panel; its
        /// run button exports through ExportSeikPlanCsv.
        /// </summary>
        private void OnSeikByDayWriteClick(object sender, System.EventArgs e) {
            seikByDayStartDate.SetBx();
            endDateField.SetBx();
            int startNr, endNr;
            int todayNr, found;
            // A period of 0 means all days, from 1 to Maxb.
            if (AlneNix.AppStartup.Network.SeikByDayWriteKikan == 0) {
                startNr = 1;
                endNr = global::AlneNix.AppGlobals.Maxb;
            } else {
                // Otherwise the range starts at today's day number and spans the configured number
                // of days. For example, today at 10 with a period of 7 gives 10 to 16, and Small
                // keeps the end within Maxb.
                todayNr = AlneNix.AppStartup.Ui.CaleFindNewNr(global::AlneNix.AppGlobals.Today19S, -1, out found);
                startNr = todayNr;
                endNr = todayNr + AlneNix.AppStartup.Network.SeikByDayWriteKikan - 1;
                endNr = AlneNix.AppStartup.Ui.Small(endNr, global::AlneNix.AppGlobals.Maxb);
            }
            // The day numbers are turned back into dates through their PV column names.
            seikByDayStartDate.SetStrVal(AlneNix.AppStartup.Ui.ShowDateFormat(AlneNix.AppStartup.Ui.GetDateFromPV("PV" + startNr.ToString())));
            endDateField.SetStrVal(AlneNix.AppStartup.Ui.ShowDateFormat(AlneNix.AppStartup.Ui.GetDateFromPV("PV" + endNr.ToString())));
            chkWriteZero.Checked = AlneNix.AppStartup.Network.WriteZeroSeikByDay;
            outputSwitch.Switch(true);
        }
    }
}
