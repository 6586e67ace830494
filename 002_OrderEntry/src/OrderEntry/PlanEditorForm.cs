/*
 * Holds the state of a plan editing form with two grids, BumoGrid and VendorGrid, along with many
 * toolbar, filter and menu controls, colors, pens and column layout values. The constructor builds
 * the controls, turns on automatic column generation for both grids and wires each grid's cell
 * enter and leave events to that grid's own tooltip show and clear handlers. PlanChanged records
 * unsaved changes in three places: PlanItem.Plans.Changed, the dtBumonGant doing flag on
 * AppStartup.Ui, and the write button's fore color, which the getter reads back. ComputeTodayIndex
 * finds today's calendar position and derives from it where the fixed columns of each grid end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;

using AlneNix;

namespace OrderEntry
{
    public partial class PlanEditorForm : BaseDockForm2
    {
        /// <summary>
        /// Created in the constructor right after InitializeComponent, so it is null until the
        /// constructor has run.
        /// </summary>
        public ToolbarFilterPanelHost FrmLib;

        /// <summary>
        /// Static, so a single slot is shared by every instance of the form rather than held per
        /// window.
        /// </summary>
        public static PlanEditorForm Current;

        /// <summary>
        /// Set by ComputeTodayIndex to ShiftColumnLimit + 3, one column further than
        /// VendorFixedColumnEnd.
        /// </summary>
        private int BumoFixedColumnEnd;
        /// <summary>
        /// Set by ComputeTodayIndex to ShiftColumnLimit + 2.
        /// </summary>
        private int VendorFixedColumnEnd;
        /// <summary>
        /// Index returned by Dialogs.CaleFind for today; both fixed-column ends are computed from
        /// it, so it must be set before they are read.
        /// </summary>
        private int ShiftColumnLimit;
        /// <summary>
        /// Both grids start at column 3 here, while their base values below start at 2.
        /// </summary>
        private int BumoStartColumn = 3;

        private int VendorStartColumn = 3;
        private int columnWidth = 80;
        private int normalColumnWidth = 30;
        private int highlightColumnWidth = 30;
        private int bumoColumn;
        private int nextBumoColumn = 3;

        private int BumoColumnBase = 2;
        private int gridRowIndexSummary;

        private int VendorColumnBase = 2;

        /// <summary>
        /// These shading colors are read from AppGlobals when the form instance is built, so later
        /// changes to AppGlobals do not reach an existing form through these fields.
        /// </summary>
        private Color rowShadeColor = AppGlobals.BGray2;
        private Color rowAltColor = AppGlobals.BGray3;
        private Color emptyCellColor = AppGlobals.Gray1;
        /// <summary>
        /// Not assigned in its declaration, so it holds default(Color), which is Color.Empty; the
        /// same is true of _LateBase_backColor.
        /// </summary>
        private Color excludedColorB;
        private Color _LateBase_backColor;
        private Color excludedColorA = Color.Black;
       
        private Color normalForeColor = Color.White;
        private Color conflictBackColor = AppGlobals.Gray5;

        private Color conflictForeColor = AppGlobals.Gray1;

        private decimal TimeUnit;

        /// <summary>
        /// IsLoaded, IsReady and todayIsHoliday all start as true; todayIsHoliday is overwritten by
        /// the out argument in ComputeTodayIndex.
        /// </summary>
        private bool IsLoaded = true;
        private bool IsReady = true;
        private bool todayIsHoliday = true;
     
        private bool SkipOkure;
        private bool initSuccess;
        private bool skipBumoFilter;
        /// <summary>
        /// Both scale units start at 0, so any division by them before they are given a value would
        /// give infinity or NaN for doubles rather than throwing.
        /// </summary>
        private double cellHeightUnit = 0;
        private double barScaleUnit = 0;


        private string ExtraWhere = "";
        private bool setGroupEnabled;

        private bool showDropMarker;
        private bool hasPlanDate;

        private int pastLimitIndex;
        private int ColumnOffset;

        private bool TimeFlag;
        private bool IsLoadingAll = true;
        private bool calePowerWarned = false;
        private bool fukaKoukiChecked = false;
        private bool allowTimeSpread;
        private float fontSize;
        private float rowHeight;
        /// <summary>
        /// Starting row height of 21 pixels, kept apart from rowHeight, which starts at 0.
        /// </summary>
        private float LastRowHeight = 21f;

        private TItemMemoryRc itemMemory;
        private Font gridFont;
       

        private MacroMenuItem extraMenuItem;
        private MacroMenuItem csvToolStripMenuItem;
        private Brush lowerFillBrush;
        private Brush upperFillBrush;
        private Pen baseLinePen;
        private Pen openPen;
        private Pen linkSlipOpenPen;
        private Pen seibanOpenPen;
        private Pen donePen;
        private Pen linkSlipDonePen;
        private Pen seibanDonePen;
        private Rectangle cellRect;
        private Rectangle lowerRect;
        private Rectangle upperRect;
        private Rectangle highlightRect;

        /// <summary>
        /// Keyed by string and kept sorted by key; calling Add with a key that is already present
        /// throws ArgumentException, so repeated keys need the indexer or a ContainsKey check.
        /// </summary>
        private SortedList<string, decimal[]> bumoAmounts = new SortedList<string, decimal[]>();
        private SortedList<string, decimal[]> vendorAmounts = new SortedList<string, decimal[]>();

        private List<string> setGroupCodes = new List<string>();

        private AlneNix.SlipProcessor ProjOnlyWriter;
        private AlneNix.AllocationManager seibanSlipper;

        private object[] allowedValues;
        private Font boldFont;

        /// <summary>
        /// Starts empty; each form instance gets its own list.
        /// </summary>
        private List<PlanItem> processedPlans = new List<PlanItem>();
        private Timer tooltipTimer = new Timer();

        #region"変数"
        public PlanEditorForm.TMove Moto;

        /// <summary>
        /// Taken from AppStartup.RapTimeLib during field initialization, which runs before the
        /// constructor body and therefore before InitializeComponent.
        /// </summary>
        private StepTimer ProgressReporter = AppStartup.RapTimeLib;

        /// <summary>
        /// Maps one string key to a list of strings; the same duplicate-key rule as bumoAmounts
        /// applies when using Add.
        /// </summary>
        private SortedList<string, List<string>> bumoLinks = new SortedList<string, List<string>>();

        private EnhancedGrid activeGrid;
        private Size ActiveCellSize;

        private string currentToolTip = "";

        private int OriginalWidth;

        private int MarkerKouki;
        private bool cascadeEnabled = true;

        
        private int NoChangeValue;

        /// <summary>
        /// Starts at 1, unlike the other counters here, which start at their type defaults.
        /// </summary>
        private int pendingSeiban = 1;

        
        
        private int stepCount = 2;
        public bool IdouPlanTopOnBtnDouki;

        private bool promptOnReverse = true;
        private bool warnPaidSeiban = true;
        
        private bool cancelRequested;

        private bool pendingRefresh;

        private AlneNix.PlanItem pendingPlan;

        /// <summary>
        /// Created empty with the form, so it is never null on a new instance.
        /// </summary>
        private AlneNix.SlipTable pendingSlip = new AlneNix.SlipTable();

        /// <summary>
        /// Event handler that scales every row of CurrentGrid to 80 percent of its present height;
        /// the int cast drops the fraction, so 21 becomes 16.8 and then 16, and each further call
        /// shrinks the rows again from their new height.
        /// </summary>
        private void ShrinkRowHeights(object sender, System.EventArgs e)
        {
            foreach(DataGridViewRow row in CurrentGrid.Rows){
                row.Height=(int)(row.Height*0.8);
            }
        }
        private bool isClickHandled;
        private bool isSettingWidth;
        private PlanItem referenceEntry;
        private PlanItem currentPlan;
        private PlanItem currentSubPlan;
        public int NowFukaDisp = 0;
        public int NowSearchDisp = 0;
        private StatefulToolStrip conditionBar;

        /// <summary>
        /// The getter reports true only while BtnWrite's fore color is exactly Color.Red, so the
        /// button color is the stored state; any code that recolors BtnWrite directly changes what
        /// this property returns.
        /// </summary>
        public bool PlanChanged
        {
            get
            {
                return BtnWrite.ForeColor == Color.Red;
                
            }
            set
            {
                // The setter sends the value to the shared PlanItem.Plans.Changed first, so the
                // plan collection and this form agree before the UI is updated.
                PlanItem.Plans.Changed = value;
                // True sets the dtBumonGant doing flag on AppStartup.Ui and false resets it; both
                // calls pass false as their second argument.
                if (value) AlneNix.AppStartup.Ui.DoingSet(AlneNix.AppGlobals.DoingType.dtBumonGant,false);
                else AlneNix.AppStartup.Ui.DoingReset(AlneNix.AppGlobals.DoingType.dtBumonGant,false);
                if (value){
                    // Red marks pending changes and is the value the getter checks for.
                    BtnWrite.ForeColor = Color.Red;
                }else{
                    // Resetting to SystemColors.ControlText makes the getter return false.
                    BtnWrite.ForeColor = System.Drawing.SystemColors.ControlText;
                }
                // Cancelling is enabled only while changes are pending, and turns off together
                // with the red marker.
                cancelPlanButton.Enabled=value;
            }
        }


        private bool isResizing = true;

        #region "反転・上下左右プロパティ"
        /// <summary>
        /// Public sorted maps from int keys, kept in key order; DispPlanFukaList holds an int array
        /// for each key.
        /// </summary>
        public SortedList<int, int> DispFukaList = new SortedList<int, int>();
        public SortedList<int, int[]> DispPlanFukaList = new SortedList<int, int[]>();
        #endregion
        #region"算出メソッド"
        /// <summary>
        /// Threshold value of 150, held as a decimal.
        /// </summary>
        private decimal fukaRatioThreshold = 150;
        private SortedList<int, string> vRowValues = new SortedList<int, string>();
        private SortedList<int, string> bRowValues = new SortedList<int, string>();
        #endregion
        /// <summary>
        /// Public, keyed by int and sorted, with each key mapping to one PlanItem.
        /// </summary>
        public SortedList<int, PlanItem> DispSearchlist = new SortedList<int, PlanItem>();
        AlneNix.DataRowEditor rowEditor = new AlneNix.DataRowEditor();
        #endregion
        private IContainer container;
        public StatefulToolStrip BarHeader;
        public MacroButton BtnMakeData;
        private TabControl viewTabs;
        private TabPage basicTab;
        private TabPage summaryTab;
        public MacroButton BtnWrite;
        public DoubleBufferedControl BumoGrid;
        public DoubleBufferedControl VendorGrid;
        public MacroButton BtnToday;
        public ToolStripSeparator BarBaseSeparator1;
        public ToolStripSeparator BarBaseSeparator2;
        public MacroButton BtnMeisai;
        private TToolStripTextBox searchBox;
        private MacroButton searchButton;
        private TransactionPanel actionPanel;
        private TTextBox amountBox;
        private Label infoLabel;
        private Label quantityLabel;
        private Label messageLabel;
        private ToolStripSeparator separator1;
        private ContextMenuStrip CellContextMenu;
        private MacroMenuItem cellMenuItem1;
        private MacroMenuItem SeibanMenuItem;
        private MacroMenuItem cellMenuItem2;
        private PictureBox DragImage;
        private MacroButton cancelPlanButton;
        private MacroMenuItem cellMenuItem3;
        public TransactionPanel DPnlCale;
        private MacroMenuItem cellMenuItem4;
        private MacroMenuItem cellMenuItem5;
        private TransactionPanel linkPanel;
        private SplitContainer linkSplitContainer;
        private Label maeLabel;
        private EnhancedGrid maeGrid;
        private Label atoLabel;
        private EnhancedGrid atoGrid;
        private Label linkTitleLabel;
        private MacroMenuItem cellMenuItem6;
        private MacroButton2 calendarButton1;
        private MacroButton2 calendarButton2;
        private MonthCalendar calendar;
        private MacroButton2 previousButton;
        public MacroButton BtnTitle;
        private MacroMenuItem cellMenuItem7;
        public MacroButton DebBtn;
        private ToolStripSeparator separator2;
        private MacroButton zoomInButton;

        private MacroButton toolButton1;
        private TransactionPanel SearchPanel;

        public SiboriPanel sp2;
        private MacroMenuItem cellMenuItem8;
        private MacroMenuItem cellMenuItem9;
        private TransactionPanel rangePanel;
        private Label rangeLabel;
        private TTextBox rangeTextBox;
        private Label rangeUnitLabel;
        private MacroMenuItem cellMenuItem10;
        public MacroButton BtnDispFukaLine;
        public MacroButton BtnDispNotPlan;
        public Panel PnlHeader;
        private SingleButtonToolBar toolBar1;
        private SingleButtonToolBar toolBar2;
        private MacroButton searchButton2;
        private SingleButtonToolBar DropAnchor;
        public MacroButton BtnSibori;
        public TToolStripComboBox ComboField;
        public ValueEditBox EditVal;

        private TToolStripComboBox operatorBox;
        private ToolStripSeparator separator3;
        public MacroButton BtnDesKansei;
        public TToolStripComboBox CmbSeiban;
        public TToolStripTextBox EditEda;

        public MacroButton BtnDesKout;
        public MacroButton BtnDesShousai;
        public MacroButton BtnDesGai;
        public MacroButton BtnNot;
        public MacroButton BtnDo;
        public MacroButton BtnDouki;
        public MacroButton BtnChousei;
        public MacroButton BtnGyakutenn;
        private SingleButtonToolBar toolBar3;
        private MacroButton autoRefreshButton;
        private MacroButton toolButton2;
        private MacroButton toolButton3;
        private StatefulToolStrip filterHeaderBar;
        private MacroButton toolButton4;
        private MacroButton toolButton5;
        private MacroButton toolButton6;
        private Label filterLabel1;
        private Label filterLabel2;
        private StatefulToolStrip filterBar1;
        private TToolStripComboBox filterFieldBox1;
        private ValueEditBox filterValueBox1;
        private TToolStripComboBox filterOperatorBox1;
        private MacroButton filterButton1;
        private Label filterLabel3;
        private Label filterLabel4;
        private StatefulToolStrip filterBar2;
        private TToolStripComboBox filterFieldBox2;
        private ValueEditBox filterValueBox2;
        private TToolStripComboBox filterOperatorBox2;
        private MacroButton filterButton2;
        private StatefulToolStrip filterBar3;
        private TToolStripComboBox filterFieldBox3;
        private ValueEditBox filterValueBox3;
        private TToolStripComboBox filterOperatorBox3;
        private MacroButton filterButton3;
        private StatefulToolStrip filterBar4;
        private TToolStripComboBox filterFieldBox4;
        private ValueEditBox filterValueBox4;
        private TToolStripComboBox filterOperatorBox4;
        private MacroButton filterButton4;
        private StatefulToolStrip filterBar5;
        private TToolStripComboBox filterFieldBox5;
        private ValueEditBox filterValueBox5;
        private TToolStripComboBox filterOperatorBox5;
        private MacroButton filterButton5;
        private StatefulToolStrip filterBar6;
        private TToolStripComboBox filterFieldBox6;
        private ValueEditBox filterValueBox6;
        private TToolStripComboBox filterOperatorBox6;
        private MacroButton filterButton6;
        private StatefulToolStrip filterBar7;
        private TToolStripComboBox filterFieldBox7;
        private ValueEditBox filterValueBox7;
        private TToolStripComboBox filterOperatorBox7;
        private MacroButton filterButton7;
        private StatefulToolStrip filterBar8;
        private TToolStripComboBox filterFieldBox8;
        private ValueEditBox filterValueBox8;
        private TToolStripComboBox filterOperatorBox8;
        private MacroButton filterButton8;
        private StatefulToolStrip filterBar9;
        private TToolStripComboBox filterFieldBox9;
        private ValueEditBox filterValueBox9;
        private TToolStripComboBox filterOperatorBox9;
        private MacroButton filterButton9;
        private StatefulToolStrip filterBar10;
        private TToolStripComboBox filterFieldBox10;
        private ValueEditBox filterValueBox10;
        private TToolStripComboBox filterOperatorBox10;
        private MacroButton filterButton10;
        private MacroMenuItem cellMenuItem11;
        private TransactionPanel planPanel;
        private Label planLabel;
        private TTextBox costTextBox;
        private Label costLabel;
        private Label planLabel2;
        private MacroButton planButton1;
        private MacroButton planButton2;
        private Label planLabel3;
        private Label planLabel4;
        private MacroButton planButton3;
        #region "ボタンイメージ"
        public MacroButton tToolStripButton1;
        public MacroButton tToolStripButton2;
        public MacroButton tToolStripButton3;
        public MacroButton tToolStripButton4;
        public MacroButton tToolStripButton5;
        public MacroButton tToolStripButton6;
        public MacroButton tToolStripButton7;
        public MacroButton tToolStripButton8;
        public MacroButton tToolStripButton9;
        public MacroButton tToolStripButton10;
        public MacroButton tToolStripButton11;
        public MacroButton tToolStripButton12;
        public MacroButton tToolStripButton13;
        public MacroButton tToolStripButton14;
        public MacroButton tToolStripButton15;
        public MacroButton tToolStripButton16;
        public MacroButton tToolStripButton17;
        public MacroButton tToolStripButton18;
        public MacroButton tToolStripButton19;
        public MacroButton tToolStripButton20;
        public MacroButton BtnUserV1;
        public MacroButton BtnUserV2;
        public MacroButton BtnUserV3;
        public MacroButton BtnUserV4;
        public MacroButton BtnUserV5;
        public MacroButton BtnUserV6;
        public SingleButtonToolBar BarRendou;
        public MacroButton BtnUserV7;
        public MacroButton BtnUserV8;
        public MacroButton BtnUserV9;
        public MacroButton BtnUserV10;
        public MacroButton BtnUserV11;
        public MacroButton BtnUserV12;
        public MacroButton BtnUserV13;
        public MacroButton BtnUserV14;
        public MacroButton BtnUserV15;
        public MacroButton BtnUserV16;
        public MacroButton BtnUserV17;
        public MacroButton BtnUserV18;
        public MacroButton BtnUserV19;
        public MacroButton BtnUserV20;
        public MacroButton BtnUserB1;
        public MacroButton BtnUserB2;
        public MacroButton BtnUserB3;
        public MacroButton BtnUserB4;
        public MacroButton BtnUserB5;
        public MacroButton BtnUserB6;
        public MacroButton BtnUserB7;
        public MacroButton BtnUserB8;
        public MacroButton BtnUserB9;
        public MacroButton BtnUserB10;
        public MacroButton BtnUserB11;
        public MacroButton BtnUserB12;
        public MacroButton BtnUserB13;
        public MacroButton BtnUserB14;
        public MacroButton BtnUserB15;
        public MacroButton BtnUserB16;
        public MacroButton BtnUserB17;
        public MacroButton BtnUserB18;
        public MacroButton BtnUserB19;
        public MacroButton BtnUserB20;
        private SingleButtonToolBar summaryHeaderBar;
        private SingleButtonToolBar bGroup;
        public MacroButton BtnDispKouki;
        public ToolStripSeparator toolStripSeparator1;
        public MacroButton BtnDispFukaKouki;
        #endregion
        #region "初期化"

        /// <summary>
        /// InitializeComponent must run first because it creates BumoGrid, VendorGrid and the other
        /// controls that the following lines use.
        /// </summary>
        public PlanEditorForm()
        {
            this.InitializeComponent();
            // Built here rather than at its declaration, after the designer controls exist.
            this.FrmLib = new ToolbarFilterPanelHost();
            // With automatic generation on, the grids create columns from whatever data source is
            // bound to them.
            this.BumoGrid.AutoGenerateColumns = true;
            this.VendorGrid.AutoGenerateColumns = true;
            // Clears the alternating-row back color on both grids, so alternate rows get no
            // separate shading from that style.
            this.BumoGrid.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.Empty;
            this.VendorGrid.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.Empty;
            // Each grid gets its own enter and leave pair, so a tooltip shown by the Bumo handler
            // is cleared by the Bumo clear handler and the Vendor grid is handled the same way.
            this.BumoGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShowBumoToolTip);
            this.BumoGrid.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ClearBumoToolTip);
            this.VendorGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShowVendorToolTip);
            this.VendorGrid.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ClearVendorToolTip);
        }
        /// <summary>
        /// Finds today's position with Dialogs.CaleFind, passing AppGlobals.Today19S and 0; for
        /// example, a result of 10 gives ShiftColumnLimit 10, BumoFixedColumnEnd 13 and
        /// VendorFixedColumnEnd 12.
        /// </summary>
        private void ComputeTodayIndex()
        {
            // The out argument writes straight into todayIsHoliday, replacing its starting value
            // of true.
            ShiftColumnLimit = Dialogs.CaleFind(AlneNix.AppGlobals.Today19S, 0, out this.todayIsHoliday);
            // Adds 4 and subtracts 1, one column more than the Vendor grid, which adds 3 and
            // subtracts 1.
            BumoFixedColumnEnd = ShiftColumnLimit + 4 - 1;
            VendorFixedColumnEnd = ShiftColumnLimit + 3 - 1;
        }
        #endregion
    }
}
