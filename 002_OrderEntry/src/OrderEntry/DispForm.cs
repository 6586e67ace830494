/*
 * Draws the loaded slip records as bars across one grid column per calendar day, and lets the user
 * move those bars. The chart sits beside the main data grid and mirrors its rows index for index.
 * A drop first runs CheckChain, which only asks or cancels, and then MovePlan, which writes
 * pending dates into the NewDate column of MainDh.Grid and redraws rows through ClearRow and
 * SetRow. GetRowDates reads that pending text ahead of the stored PDATE and NDATE. The red colour
 * of BtnHanei, kept by PlanChanged, marks pending changes until On_BtnKanriHanei_Click writes each
 * row in its own transaction.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using AlneNix;
using BRABERIO.Properties;


namespace OrderEntry
{
    public partial class DispForm : DataEntryForm
    {
        /// <summary>
        /// Static form reference through which the multi-filter Do handler enumerates the filter
        /// panel's controls; the rest of that handler works through the instance fields.
        /// </summary>
        public static DispForm Frm;
        /// <summary>
        /// Schedule library created in the constructor and also stored in the base Lib, so base
        /// code and this form work on one instance.
        /// </summary>
        public ScheduleFormLibrary FrmLib;
        /// <summary>
        /// Set by SetTodayColumn to the ToColumn of today's calendar number. DispToday scrolls the
        /// chart to it, and Each_Load shades the date columns to its left with pastColor.
        /// </summary>
        int todayColumn;                                  //当日表示カレンダ位置
        /// <summary>
        /// Created once, on the first signal text drawn by SetRow or On_CalcFields. It uses
        /// FontSizeOfKaFuka when that setting is positive and otherwise the grid's default cell
        /// font; both methods reuse it afterwards.
        /// </summary>
        System.Drawing.Font faintFont = null;          //薄く表示する時の文字フォント
        /// <summary>
        /// Solid brush of workloadColor, built in Each_Load; dgv_CellPainting fills it over the
        /// lower part of a bar cell in proportion to the plan's progress rate.
        /// </summary>
        Brush workloadBrush;                   //稼動グラフ描画色

        /// <summary>
        /// Created in Each_Load after the DesignMode check. The save handler clears and refills its
        /// MentRcList and calls MentProjBySlip when the loaded seiban has HLEVEL 3.
        /// </summary>
        AllocationManager allocationManager;       //工程表用
        
        /// <summary>
        /// Count of date columns and the upper bound of caleNum, which runs from 1 to this value.
        /// Each_Load sets it to past days + AppGlobals.CaleAddCount + future days, e.g. 30 + 1 + 60
        /// = 91.
        /// </summary>
        int calendarDays;                     //表示日数
        /// <summary>
        /// Each_Load sets this to one less than the converted calendar point of the display start
        /// day. CaleFindGnt therefore returns 1 for that day, and GetDateGnt(1) returns it; every
        /// caleNum/date conversion in this form adds or subtracts this value.
        /// </summary>
        public int PGntCrtSaCaleP;   //表示開始カレンダ位置の1つ前

        /// <summary>
        /// Unshifted CaleFind point of today. The past-date clamp in CheckChain and MovePlan
        /// compares moved points against todayCalePoint - 1.
        /// </summary>
        int todayCalePoint;        //当日カレンダ位置
        
        /// <summary>
        /// Out flag shared by the CaleFind and GetOiageDate calls in Each_Load, CheckChain and
        /// MovePlan.
        /// </summary>
        bool caleFound;
        /// <summary>
        /// Passed by reference to MentSlip for every saved row, so whatever MentSlip leaves in it
        /// carries into the next row.
        /// </summary>
        TItemMemoryRc memoryRecord;
        /// <summary>
        /// Position of the first ':' in a row's lvl text. The prefix of that length names the row
        /// of the parent plan used for chain drawing and for BtnDouki moves.
        /// </summary>
        int levelLength;
        /// <summary>
        /// Saved by SetOrgBtnsChecked and written back to the panel's BtnDo by ReSetBtnsChecked,
        /// which the multi-filter handler calls after an exception.
        /// </summary>
        public bool OrgPnlSeibanFukusuuSiboriBtnDoChecked = false;   //複数絞込みがONだった時true

        /// <summary>
        /// Scratch geometry for dgv_CellPainting, recomputed for every painted bar cell.
        /// progressRect keeps its old value when a plan's rate is 0, but the fill that uses it is
        /// skipped under the same test.
        /// </summary>
        Rectangle progressRect;
        Rectangle cellRect;
        Rectangle bottomRect;
        int progressWidth;
        int progressHeight;
        /// <summary>
        /// Shared by two methods. SetRow computes it as the larger of the time and quantity ratios,
        /// capped at 1, and copies it into each bar cell's plan. dgv_CellPainting reloads it from
        /// the plan before drawing.
        /// </summary>
        decimal progressRate = 0; 
        decimal timeRate;
        decimal quantityRate; 
        /// <summary>
        /// One-pixel separator pen. Custom-painted bar cells set Handled, so the grid draws none of
        /// its own lines there.
        /// </summary>
        System.Drawing.Pen gridPen = new Pen(System.Drawing.SystemColors.ControlDark, 1);
        /// <summary>
        /// Width of a working-day column. The first working day of a month gets NoWidth + 3 for its
        /// two-line header, and dgv_ColumnWidthChanged later copies a user-set width to every
        /// working-day column.
        /// </summary>
        public int NoWidth = 20;
        /// <summary>
        /// Width of a column whose day GetCDaysGnt reports as 0 on the OffdayCaleNo calendar; the
        /// width sync leaves these columns alone.
        /// </summary>
        public int HdyWidth = 12;
        /// <summary>
        /// Number of leading fixed columns, and the offset in every caleNum/column conversion.
        /// Each_Load replaces the initial 4 with the number of configured fields, which is 11 with
        /// the default list.
        /// </summary>
        public int FixColsV = 4;

        /// <summary>
        /// Plan under the pointer at the last mouse-down, or null when the press was not on a bar.
        /// MouseMove starts a drag only when it is set, and DragDrop reads its NDate, CaleN, Lead
        /// and row as the reference for the move.
        /// </summary>
        ScheduleCell dragPlan;
    
        /// <summary>
        /// Found flag from the lookup of the display start day in Each_Load.
        /// </summary>
        bool startCaleOk = true;

        /// <summary>
        /// Client point of the last mouse-down on a bar. MouseMove starts the drag only after the
        /// pointer leaves the system drag rectangle centred here, so a plain click never starts
        /// one.
        /// </summary>
        int mouseDownX, mouseDownY;

        /// <summary>
        /// pastColor shades date columns before today, and lateColor paints bars whose nDate is
        /// before today. seibanColor is recomputed per row from usingseib by AppGlobals.GetColor,
        /// and workloadColor fills the progress part of a bar.
        /// </summary>
        Color pastColor = AppGlobals.Gray2;
        Color lateColor = System.Drawing.Color.Red;
        Color seibanColor = System.Drawing.Color.Empty;
        Color workloadColor = AppGlobals.Gray3;
        
        /// <summary>
        /// Cell where the drag actually began, set in MouseMove once the pointer left the drag
        /// rectangle; DragDrop ignores a drop whose column equals dragColumn.
        /// </summary>
        int dragColumn, dragRow;
        Point dragPoint;
        /// <summary>
        /// Never assigned, so it stays 0. CalcShift starts from it and returns it when no reversal
        /// rule applies, and CheckShift then skips CheckHowGyakutennSeiban.
        /// </summary>
        int actionNone;

        /// <summary>
        /// Text that SetRow accumulates during DispData for unfinished rows whose dates fall off
        /// the calendar; DispData empties it before its loop and shows it once afterwards.
        /// </summary>
        string rangeErrors = "";

        /// <summary>
        /// Pixel height of the strip painted at the bottom of cells on rows where SEIBAN differs
        /// from usingseib; on those rows the progress fill scales to this height instead of the
        /// cell height.
        /// </summary>
        int furikaeHeight = 15;        //複数親がある場合の表示高さ

        /// <summary>
        /// NDate of the dragged plan and the string passed to DoDragDrop. DragOver reacts only
        /// while it is non-empty, and both MouseUp and the end of DragDrop set it back to empty.
        /// </summary>
        string dragDate = "";

        /// <summary>
        /// Toolbar button and condition panel for the seiban multi-filter. Both are configured in
        /// the constructor, the button is inserted into BarSeibanHyouji and the panel into this
        /// form's Controls, and they are toggled together.
        /// </summary>
        public MacroButton BtnSeibanFukusuuSibori = new MacroButton();
        public SiboriPanel PnlSeibanFukusuuSibori = new SiboriPanel();

        /// <summary>
        /// ComboVal0 to ComboVal9 stand in place of the hidden EditVal of condition rows Select0 to
        /// Select9; the Do handler takes row N's value from ComboValN.Text.
        /// </summary>
        public TToolStripComboBox ComboVal0;
        public TToolStripComboBox ComboVal1;
        public TToolStripComboBox ComboVal2;
        public TToolStripComboBox ComboVal3;
        public TToolStripComboBox ComboVal4;
        public TToolStripComboBox ComboVal5;
        public TToolStripComboBox ComboVal6;
        public TToolStripComboBox ComboVal7;
        public TToolStripComboBox ComboVal8;
        public TToolStripComboBox ComboVal9;
        //コードB4068 開始
                int actionCancel = 1;
                int actionConfirm = 2;
                /// <summary>
                /// Holds a key of DisplayText, a space and KanbanNumber for each plan MovePlan has
                /// moved during the current drop. DragDrop clears it first, so a plan reached along
                /// two chain paths is moved only once.
                /// </summary>
                List<string> movedKeys = new List<string>();
                /// <summary>
                /// Set false by a YesToAll answer in CheckHowGyakutennSeiban, after which that
                /// method returns before its dialog. Only Yes or a cancel answer sets it back to
                /// true, and those need the dialog, so once false it stays false for the life of
                /// the form.
                /// </summary>
                bool askReverse = true;
                /// <summary>
                /// Same role for CheckHowPSumiSeiban: a YesToAll answer sets it false, and every
                /// later call then returns true without asking.
                /// </summary>
                bool askFinished = true;
        //コードB4068 終了
        //コードB4069 開始
        bool adjustingWidth = false;
        //コードB4069 終了

        public static System.Type t = typeof(DispForm);

        /// <summary>
        /// Pending-change flag whose getter reads only BtnHanei's colour, red meaning unsaved
        /// moves. The setter keeps three things in step: PlanItem.Plans.Changed, the dtSeibGant
        /// doing state in AppStartup.Ui, and the button colour. MouseMove skips its doing-conflict
        /// check while this is true, and the display handlers ask before discarding.
        /// </summary>
        public bool PlanChanged
        {
            get
            {
                return BtnHanei.ForeColor == System.Drawing.Color.Red;
            }
            set
            {
                PlanItem.Plans.Changed = value;
                if (value)
                {
                    AppStartup.Ui.DoingSet(AppGlobals.DoingType.dtSeibGant, false);
                }
                else
                {
                    AppStartup.Ui.DoingReset(AppGlobals.DoingType.dtSeibGant, false);
                }

                if (value)
                {
                    BtnHanei.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    BtnHanei.ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }
        }
    
        /// <summary>
        /// Sets the base FrmCnt layout flags before InitializeComponent, then builds the seiban
        /// multi-filter button and panel in code. It also fills the ten seiban combos with a
        /// database query, so constructing the form reads from the seiban table.
        /// </summary>
        public DispForm()
        {
            FrmCnt.UseMainMei = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseSeibanHyouji = true;            
            FrmCnt.UseBarDesName = false;
            
            InitializeComponent();
            // The library is also assigned to the base Lib, so base routines that go through Lib
            // work on this same instance.
            FrmLib = new ScheduleFormLibrary();
            Lib = FrmLib;

            dgv.AutoGenerateColumns = true;

            BtnSeibanFukusuuSibori._WriteSelectedRows = true;
            BtnSeibanFukusuuSibori.DisplayStyle = ToolStripItemDisplayStyle.Image;
            BtnSeibanFukusuuSibori.Name = "BtnSeibanFukusuuSibori";
            BtnSeibanFukusuuSibori.Size = new System.Drawing.Size(23, 22);
            BtnSeibanFukusuuSibori.Text = MessageTranslator.TransMsg(30041);
            BtnSeibanFukusuuSibori.ToolTipText = MessageTranslator.TransMsg(45624);
            BtnSeibanFukusuuSibori.Visible = false;
            BtnSeibanFukusuuSibori.Click += new System.EventHandler(this.On_BtnSeibanFukusuuSibori_Click);
            BtnSeibanFukusuuSibori.Image = Resources.Siborikomi;
            
            // Index 2 places the button among the seiban bar's existing items; Each_Load later
            // removes BtnSOrder00 and BtnPOrder00 from the same bar.
            BarSeibanHyouji.Items.Insert(2, BtnSeibanFukusuuSibori);

            // Only OR joining is offered: AND is hidden, disabled and unchecked, and the OR
            // handler re-checks OR and clears AND on each click.
            PnlSeibanFukusuuSibori.BtnAnd.Visible = false;                        
            PnlSeibanFukusuuSibori.BtnAnd.Enabled = false;                        
            PnlSeibanFukusuuSibori.BtnAnd.Checked = false;                        
            PnlSeibanFukusuuSibori.BtnOr.Checked = true;
            PnlSeibanFukusuuSibori.BtnOr.Click += new System.EventHandler(On_BtnOrAnd_Click);

            // Panel header, button captions and close behaviour; the panel starts hidden and is
            // shown only through Switch.
            PnlSeibanFukusuuSibori._BtnCancelText = MessageTranslator.TransMsg(3770);
            PnlSeibanFukusuuSibori._BtnDoText = MessageTranslator.TransMsg(3852);
            PnlSeibanFukusuuSibori._CanClose = true;
            PnlSeibanFukusuuSibori._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
            PnlSeibanFukusuuSibori._HeaderText = MessageTranslator.TransMsg(45625);
            PnlSeibanFukusuuSibori.BackColor = System.Drawing.SystemColors.Control;
            PnlSeibanFukusuuSibori.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            PnlSeibanFukusuuSibori.Location = new System.Drawing.Point(40, 241);
            PnlSeibanFukusuuSibori.MinimumSize = new System.Drawing.Size(100, 28);
            PnlSeibanFukusuuSibori.Name = "PnlSeibanFukusuuSibori";
            PnlSeibanFukusuuSibori.OriginalHeight = 0;
            PnlSeibanFukusuuSibori.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            PnlSeibanFukusuuSibori.RightToLeft = System.Windows.Forms.RightToLeft.No;
            PnlSeibanFukusuuSibori.Size = new System.Drawing.Size(425, 334);
            PnlSeibanFukusuuSibori.slctCount = 0;
            PnlSeibanFukusuuSibori.TabIndex = 3;
            PnlSeibanFukusuuSibori.TabStop = true;
            PnlSeibanFukusuuSibori.Text = "PnlSeibanFukusuuSibori";
            PnlSeibanFukusuuSibori.Visible = false;

            // BtnDo runs the filter and BtnClear empties it; hiding the panel drops an active
            // filter through the VisibleChanged handler.
            PnlSeibanFukusuuSibori.BtnDo.Click += new System.EventHandler(On_PnlSeibanFukusuuSibori_BtnDo_Click);
            PnlSeibanFukusuuSibori.BtnClear.Click += new System.EventHandler(On_PnlSeibanFukusuuSibori_BtnClear_Click);
            PnlSeibanFukusuuSibori.VisibleChanged += new System.EventHandler(On_PnlSeibanFukusuuSibori_VisibleChanged);

            // Every row's import button is hidden. The four column captions are moved left by one
            // button width so they stay above the fields, which shift left by the same amount.
            PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select1.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select2.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select3.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select4.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select5.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select6.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select7.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select8.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Select9.BtnSelectTorikomi.Visible = false;
            PnlSeibanFukusuuSibori.Controls["LblKoumoku"].Left = PnlSeibanFukusuuSibori.Controls["LblKoumoku"].Left - PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi.Width;
            PnlSeibanFukusuuSibori.Controls["LblAtai"].Left = PnlSeibanFukusuuSibori.Controls["LblAtai"].Left - PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi.Width;
            PnlSeibanFukusuuSibori.Controls["LblHikaku"].Left = PnlSeibanFukusuuSibori.Controls["LblHikaku"].Left - PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi.Width;
            PnlSeibanFukusuuSibori.Controls["LblIgai"].Left = PnlSeibanFukusuuSibori.Controls["LblIgai"].Left - PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi.Width;
            // Every row's field name is the same translated caption, read-only and with Tag 0, so
            // each condition always compares that one field; only the value and the operator vary
            // per row.
            PnlSeibanFukusuuSibori.Select0.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select1.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select2.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select3.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select4.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select5.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select6.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select7.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select8.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select9.EditField.Text = MessageTranslator.TransMsg(2277);
            PnlSeibanFukusuuSibori.Select0.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select1.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select2.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select3.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select4.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select5.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select6.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select7.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select8.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select9.EditField.ReadOnly = true;                        
            PnlSeibanFukusuuSibori.Select0.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select1.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select2.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select3.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select4.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select5.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select6.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select7.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select8.EditField.Tag = 0;                        
            PnlSeibanFukusuuSibori.Select9.EditField.Tag = 0;                        
            // The built-in value editors are hidden and tagged 3; the ComboVal boxes created below
            // take their place and their size.
            PnlSeibanFukusuuSibori.Select0.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select1.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select2.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select3.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select4.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select5.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select6.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select7.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select8.EditVal.Visible = false;
            PnlSeibanFukusuuSibori.Select9.EditVal.Visible = false;
                                    
            PnlSeibanFukusuuSibori.Select0.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select1.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select2.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select3.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select4.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select5.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select6.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select7.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select8.EditVal.Tag = 3;
            PnlSeibanFukusuuSibori.Select9.EditVal.Tag = 3;
            
            // Ten new combos, one per condition row. Each gets Tag 0, a name matching its field
            // and the size of the editor it covers.
            ComboVal0 = new TToolStripComboBox();
            ComboVal1 = new TToolStripComboBox();
            ComboVal2 = new TToolStripComboBox();
            ComboVal3 = new TToolStripComboBox();
            ComboVal4 = new TToolStripComboBox();
            ComboVal5 = new TToolStripComboBox();
            ComboVal6 = new TToolStripComboBox();
            ComboVal7 = new TToolStripComboBox();
            ComboVal8 = new TToolStripComboBox();
            ComboVal9 = new TToolStripComboBox();

            ComboVal0.Tag = 0;
            ComboVal1.Tag = 0;
            ComboVal2.Tag = 0;
            ComboVal3.Tag = 0;
            ComboVal4.Tag = 0;
            ComboVal5.Tag = 0;
            ComboVal6.Tag = 0;
            ComboVal7.Tag = 0;
            ComboVal8.Tag = 0;
            ComboVal9.Tag = 0;

            ComboVal0.Name = "ComboVal0";
            ComboVal1.Name = "ComboVal1";
            ComboVal2.Name = "ComboVal2";
            ComboVal3.Name = "ComboVal3";
            ComboVal4.Name = "ComboVal4";
            ComboVal5.Name = "ComboVal5";
            ComboVal6.Name = "ComboVal6";
            ComboVal7.Name = "ComboVal7";
            ComboVal8.Name = "ComboVal8";
            ComboVal9.Name = "ComboVal9";
            ComboVal0.Size = PnlSeibanFukusuuSibori.Select0.EditVal.Size;
            ComboVal1.Size = PnlSeibanFukusuuSibori.Select1.EditVal.Size;
            ComboVal2.Size = PnlSeibanFukusuuSibori.Select2.EditVal.Size;
            ComboVal3.Size = PnlSeibanFukusuuSibori.Select3.EditVal.Size;
            ComboVal4.Size = PnlSeibanFukusuuSibori.Select4.EditVal.Size;
            ComboVal5.Size = PnlSeibanFukusuuSibori.Select5.EditVal.Size;
            ComboVal6.Size = PnlSeibanFukusuuSibori.Select6.EditVal.Size;
            ComboVal7.Size = PnlSeibanFukusuuSibori.Select7.EditVal.Size;
            ComboVal8.Size = PnlSeibanFukusuuSibori.Select8.EditVal.Size;
            ComboVal9.Size = PnlSeibanFukusuuSibori.Select9.EditVal.Size;

            // Re-adding each row's items in this order puts ComboValN right after the hidden
            // EditVal and before the operator combo and the NOT button.
            PnlSeibanFukusuuSibori.Select0.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select0.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select0.EditField, PnlSeibanFukusuuSibori.Select0.EditVal, ComboVal0, PnlSeibanFukusuuSibori.Select0.ComboOpe, PnlSeibanFukusuuSibori.Select0.BtnNot });
            PnlSeibanFukusuuSibori.Select1.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select1.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select1.EditField, PnlSeibanFukusuuSibori.Select1.EditVal, ComboVal1, PnlSeibanFukusuuSibori.Select1.ComboOpe, PnlSeibanFukusuuSibori.Select1.BtnNot });
            PnlSeibanFukusuuSibori.Select2.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select2.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select2.EditField, PnlSeibanFukusuuSibori.Select2.EditVal, ComboVal2, PnlSeibanFukusuuSibori.Select2.ComboOpe, PnlSeibanFukusuuSibori.Select2.BtnNot });
            PnlSeibanFukusuuSibori.Select3.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select3.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select3.EditField, PnlSeibanFukusuuSibori.Select3.EditVal, ComboVal3, PnlSeibanFukusuuSibori.Select3.ComboOpe, PnlSeibanFukusuuSibori.Select3.BtnNot });
            PnlSeibanFukusuuSibori.Select4.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select4.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select4.EditField, PnlSeibanFukusuuSibori.Select4.EditVal, ComboVal4, PnlSeibanFukusuuSibori.Select4.ComboOpe, PnlSeibanFukusuuSibori.Select4.BtnNot });
            PnlSeibanFukusuuSibori.Select5.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select5.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select5.EditField, PnlSeibanFukusuuSibori.Select5.EditVal, ComboVal5, PnlSeibanFukusuuSibori.Select5.ComboOpe, PnlSeibanFukusuuSibori.Select5.BtnNot });
            PnlSeibanFukusuuSibori.Select6.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select6.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select6.EditField, PnlSeibanFukusuuSibori.Select6.EditVal, ComboVal6, PnlSeibanFukusuuSibori.Select6.ComboOpe, PnlSeibanFukusuuSibori.Select6.BtnNot });
            PnlSeibanFukusuuSibori.Select7.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select7.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select7.EditField, PnlSeibanFukusuuSibori.Select7.EditVal, ComboVal7, PnlSeibanFukusuuSibori.Select7.ComboOpe, PnlSeibanFukusuuSibori.Select7.BtnNot });
            PnlSeibanFukusuuSibori.Select8.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select8.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select8.EditField, PnlSeibanFukusuuSibori.Select8.EditVal, ComboVal8, PnlSeibanFukusuuSibori.Select8.ComboOpe, PnlSeibanFukusuuSibori.Select8.BtnNot });
            PnlSeibanFukusuuSibori.Select9.Items.AddRange(new ToolStripItem[] { PnlSeibanFukusuuSibori.Select9.BtnSelectTorikomi, PnlSeibanFukusuuSibori.Select9.EditField, PnlSeibanFukusuuSibori.Select9.EditVal, ComboVal9, PnlSeibanFukusuuSibori.Select9.ComboOpe, PnlSeibanFukusuuSibori.Select9.BtnNot });
            
            // Items are cleared before the shared list below is added, so each combo holds exactly
            // that list.
            ComboVal0.Items.Clear();
            ComboVal1.Items.Clear();
            ComboVal2.Items.Clear();
            ComboVal3.Items.Clear();
            ComboVal4.Items.Clear();
            ComboVal5.Items.Clear();
            ComboVal6.Items.Clear();
            ComboVal7.Items.Clear();
            ComboVal8.Items.Clear();
            ComboVal9.Items.Clear();

            // Combo list: one empty entry first, so a row can be left blank, followed by at most
            // topCount distinct SEIBAN values in descending order. MakeTopStr supplies the
            // row-limit text placed after DISTINCT and the WHERE text appended after the table
            // name.
            object[] items;
            List<string> seibans = new List<string>();
            seibans.Add("");
            int topCount = 30;
            string topStr, whereStr;
            SqlHelper.SQL.MakeTopStr(topCount, out topStr, "where", out whereStr);
            SeibanTable seibanTable = new SeibanTable();
            // GetSQL reports whether a first row was read, and the do/while handles that row
            // before calling Next. Contains drops repeats, including an empty SEIBAN that would
            // duplicate the leading entry.
            if (seibanTable.GetSQL("select distinct " + topStr + " SEIBAN from " + AppStartup.SeibTbl + whereStr + " order by SEIBAN desc", false))
            {
                do
                {
                    if (!seibans.Contains(seibanTable.Seiban))
                    {
                        seibans.Add(seibanTable.Seiban);
                    }
                }
                while (seibanTable.Next());
            }
            
            // The list is copied into one object array, and all ten combos receive it. With SEIBAN
            // values S3, S2 and S1 it holds "", S3, S2, S1 in that order.
            items = new object[seibans.Count];
            for (int i = 0; i < seibans.Count; i++)
            {
                items[i] = seibans[i];
            }
            ComboVal0.Items.AddRange(items);
            ComboVal1.Items.AddRange(items);
            ComboVal2.Items.AddRange(items);
            ComboVal3.Items.AddRange(items);
            ComboVal4.Items.AddRange(items);
            ComboVal5.Items.AddRange(items);
            ComboVal6.Items.AddRange(items);
            ComboVal7.Items.AddRange(items);
            ComboVal8.Items.AddRange(items);
            ComboVal9.Items.AddRange(items);

            // Text starts empty, matching the leading blank entry, so no condition is active until
            // the user picks a value.
            ComboVal0.Text = "";
            ComboVal1.Text = "";
            ComboVal2.Text = "";
            ComboVal3.Text = "";
            ComboVal4.Text = "";
            ComboVal5.Text = "";
            ComboVal6.Text = "";
            ComboVal7.Text = "";
            ComboVal8.Text = "";
            ComboVal9.Text = "";

            // The panel is added to the form itself rather than to a toolbar, so it can float over
            // the grids below BarSeibanHyouji.
            this.Controls.Add(PnlSeibanFukusuuSibori);
        }

        /// <summary>
        /// Converts a grid calendar number (1 = first date column) into the index GetDate expects
        /// by removing AppGlobals.SaCaleP and adding PGntCrtSaCaleP. Since PGntCrtSaCaleP = CaleP -
        /// 1, caleNum 1 becomes CaleP - SaCaleP, which is the display start day found in Each_Load.
        /// </summary>
        public string GetDateGnt(int jp)
        {
            return UiMessages.GetDate(jp - AppGlobals.SaCaleP + PGntCrtSaCaleP);
        }

        /// <summary>
        /// Applies the same shift as GetDateGnt to GetCDays for calendar CaleNum. A result of 0 on
        /// the OffdayCaleNo calendar marks an off day for column width, header colour and width
        /// sync.
        /// </summary>
        public decimal GetCDaysGnt(int CaleNum, int DayNum)
        {
            return UiMessages.GetCDays(CaleNum, DayNum - AppGlobals.SaCaleP + PGntCrtSaCaleP);
        }

        /// <summary>
        /// Inverse of GetDateGnt: the CaleFind point is converted with CalePointChange and
        /// PGntCrtSaCaleP is subtracted, so the display start day yields 1.
        /// </summary>
        public int CaleFindGnt(string Dt, int w, out bool CaleOk)
        {
            return UiMessages.CalePointChange(UiMessages.CaleFind(Dt, w ,out CaleOk),1) - PGntCrtSaCaleP;
        }

        /// <summary>
        /// With FixColsV 11, caleNum 1 maps to column 11 and caleNum 91 to column 101; GetCaleNum
        /// below is the exact inverse.
        /// </summary>
        int ToColumn(int caleNum)
        {                                                          //カレンダ位置からDataGridView列位置への変換
            return caleNum + FixColsV - 1;
        }

        public int GetCaleNum(int i)
        {
            return i - FixColsV + 1;
        }

        /// <summary>
        /// Depends on FixColsV, so Each_Load calls it only after recounting the fixed columns.
        /// </summary>
        void SetTodayColumn()
        {
            bool CaleOk;
            todayColumn = CaleFindGnt(AppGlobals.Today19S, 0, out CaleOk) + FixColsV - 1;
        }

        /// <summary>
        /// Column for a date. A date off the displayed range yields an index outside FixColsV to
        /// FixColsV + calendarDays - 1, and callers test that range rather than a found flag.
        /// </summary>
        int DateToColumn(string date)
        {
            bool CaleOk;
            return CaleFindGnt(date, 0, out CaleOk) + FixColsV - 1;
        }

        /// <summary>
        /// Differs from the other overload by passing -1 instead of 0 as CaleFind's second argument
        /// and by returning CaleFind's found flag; SetRow's range check and On_CalcFields use it.
        /// </summary>
        int DateToColumn(string date, out bool CaleOk)
        {
            return CaleFindGnt(date, -1, out CaleOk) + FixColsV - 1;
        }

        /// <summary>
        /// Loads the chart. It computes the display range and calendarDays, builds one text column
        /// per fixed field and per day, wires the drag, scroll and width handlers, and applies
        /// permissions. The range and the calendar offset are set before the DesignMode return, so
        /// they exist even in the designer. Column building needs FixColsV and todayColumn, so it
        /// comes after both are computed.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // With IncludeHoliday the range is plain day arithmetic from today. Otherwise
            // CaleOiage counts on the calendar from TodayPoint, receiving +past days for the start
            // and -future days for the end, the reverse signs of the CalcYYMMDD branch.
            if (SystemSettings.IncludeHoliday)
            {
                AppGlobals.PGntCrtDisplayStartDay = UiMessages.CalcYYMMDD(AppGlobals.Today19S, -SystemSettings.PGntCrtRangePastDays, "");
                AppGlobals.PGntCrtDisplayEndDay = UiMessages.CalcYYMMDD(AppGlobals.Today19S, SystemSettings.PGntCrtRangeFutureDays, "");
            }
            else
            {
                AppGlobals.PGntCrtDisplayStartDay = UiMessages.GetDate(UiMessages.CaleOiage(AppGlobals.TodayPoint, UiMessages.ConvD(SystemSettings.PGntCrtRangePastDays), 0, true, false, true));
                AppGlobals.PGntCrtDisplayEndDay = UiMessages.GetDate(UiMessages.CaleOiage(AppGlobals.TodayPoint, UiMessages.ConvD(-SystemSettings.PGntCrtRangeFutureDays), 0, true, false, true));
            }

            // Column count for dates; e.g. 30 past days, CaleAddCount 1 and 60 future days give 91
            // date columns.
            calendarDays = SystemSettings.PGntCrtRangePastDays + AppGlobals.CaleAddCount + SystemSettings.PGntCrtRangeFutureDays;

            int CaleP = UiMessages.CalePointChange(UiMessages.CaleFind(AppGlobals.PGntCrtDisplayStartDay, 0, out startCaleOk), 1); //テーブルの開始行の実在のカレンダの1つ前のカレンダ位置
            // One less than the start point, so CaleFindGnt(start) is 1 and caleNum 1 is the first
            // displayed day.
            PGntCrtSaCaleP = CaleP - 1;

            MenuTempCanWrite.Enabled = false;

            // The tab, grid and column setup below is skipped in the designer.
            if (DesignMode) return;
            allocationManager = new AllocationManager(SystemSettings);
            
            // TabSub is inserted in front and selected, and dgv is re-parented into it, so the
            // chart tab comes first and shows on load.
            TabCntMain.TabPages.Insert(0, TabSub);            
            TabSub.Visible = true;
            TabCntMain.SelectedTab = TabSub;

            dgv.Parent = TabSub;
            PnlBaseSub.Visible = false;

            TabSub.Text = MessageTranslator.TransMsg(19184);
            ClickInvoker.SetFill(dgv, TabSub, 8, 3);
            // The grid is read-only: dates change only by dragging bars or through the start-date
            // panel, never by typing.
            dgv.ReadOnly = true;
            
            // Keeps all working-day columns the same width; see dgv_ColumnWidthChanged.
            dgv.ColumnWidthChanged += new DataGridViewColumnEventHandler(dgv_ColumnWidthChanged);

            //コードB4068 開始
            dgv.AllowDrop = true;
            // Drag handlers are wired here rather than in the designer file, and AllowDrop lets
            // dgv receive the drag it starts itself.
            this.dgv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.On_dgv_MouseDown);
            this.dgv.MouseMove += new System.Windows.Forms.MouseEventHandler(this.On_dgv_MouseMove);
            this.dgv.DragOver += new System.Windows.Forms.DragEventHandler(this.On_dgv_DragOver);
            this.dgv.DragDrop += new System.Windows.Forms.DragEventHandler(this.On_dgv_DragDrop);
            this.dgv.MouseUp += new System.Windows.Forms.MouseEventHandler(this.On_dgv_MouseUp);
            this.dgv.DragLeave += new System.EventHandler(this.On_dgv_DragLeave);
            //コードB4068 終了
            dgv.AllowUserToOrderColumns = false;

            // Column widths, field names and captions come from per-form settings with the
            // defaults shown. The three comma lists are consumed in step by CutStr and CutInt in
            // the column loop, one entry per fixed column.
            FormFieldConfig.CurrentFormName = Name;
            FormFieldConfig._DhName = SqlHelper.DhName(Name, 1);
            string widths = FormFieldConfig.GetEach(2, "60,70,70,30,30,80,150,60,50,50,100", 1, null);
            string fields = FormFieldConfig.GetEach(3, "tree,SEIBAN,PORDER,PEDA,KBAN,CODE,NAME,NDATE,KVOL,TJITU,VENDORNAME", 1, null);
            string headers = FormFieldConfig.GetEach(4, MessageTranslator.TransMsg(33456), 1, null);
            
            // FixColsV becomes the number of configured fields, 11 for the default list, replacing
            // the initial 4.
            FixColsV = UiMessages.CountField(fields);
            
            // Unshifted point of today, used by the past-date clamp; caleFound receives CaleFind's
            // flag.
            todayCalePoint = UiMessages.CaleFind(AppGlobals.Today19S, 0, out caleFound);

            MainDh.Grid.Columns["INPUTDATE"].Visible = false;
            MainDh.Grid.Columns["INPUTUSER"].Visible = false;
            
            // Needs the FixColsV just computed.
            SetTodayColumn();

            new SeikTable();
            string header;
            // Carries from one column to the next: it is true when the previous column was an off
            // day numbered 01, so the next working day still shows the month.
            bool afterHoliday = false;

            // Small returns the lesser value throughout this form. Each column therefore gets
            // weight 1 while 65535 / calendarDays is at least 1, keeping the total of fill weights
            // within the 65535 that DataGridView allows.
            int fillWeight = UiMessages.Small(1, 65535 / calendarDays);
            for (int i = 0; i < calendarDays + FixColsV; i++)
            {
                int caleNum;
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.FillWeight = fillWeight;
                // Fixed columns take their caption, field and width from the front of the three
                // lists. They are frozen so they stay visible while the dates scroll, and they get
                // a grey background.
                if (i < FixColsV)
                {
                    column.HeaderText = UiMessages.CutStr(ref headers);
                    column.DataPropertyName = UiMessages.CutStr(ref fields);
                    column.Name = column.DataPropertyName;
                    column.Width = UiMessages.CutInt(ref widths);
                    column.Frozen = true;
                    column.DefaultCellStyle.BackColor = AppGlobals.BGray2;
                }
                if (i >= FixColsV)
                {
                    caleNum =  i - FixColsV + 1;
                    // Shades date columns strictly between the first date column and today's
                    // column; the first date column and today's column keep their colour.
                    if (i > FixColsV && i < todayColumn)
                    {
                        column.DefaultCellStyle.BackColor = pastColor;
                    }

                    // The caption starts as characters 4 to 7 of the date text, the MMdd part of a
                    // yyyyMMdd date; date columns cannot be sorted.
                    header = TextExtensions.Substr(GetDateGnt(caleNum), 4, 4);
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomRight;
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
                    column.HeaderText = header;

                    // An off day shows only its day number on a red header and takes the narrow
                    // HdyWidth. If that day is 01, afterHoliday makes the next working day show
                    // the month.
                    if (GetCDaysGnt(SystemSettings.OffdayCaleNo, caleNum) == 0) {
                        header = UiMessages.LastStr(header, 2);
                        afterHoliday = header == "01";
                        column.Width = HdyWidth;
                        column.HeaderText = header;
                        column.HeaderCell.Style.BackColor = Color.Red;
                    }
                    else
                    {
                        // The first working day of a month, or the first after an off day numbered
                        // 01, gets a two-line caption and three extra pixels. An MMdd header
                        // becomes MM, "/" and dd on separate lines.
                        if (header.EndsWith("01") | afterHoliday)
                        {
                            header = TextExtensions.Substr(header, 0, 2) + "\r/ \r" + TextExtensions.Substr(header, 2, 2);
                            column.Width = NoWidth + 3;
                        }
                        else
                        {
                            column.Width = NoWidth;
                        }
                        column.HeaderText = header;            
                        // Working days get the full formatted date as their tooltip; off days have
                        // none.
                        column.ToolTipText = UiMessages.ShowDateFormat(GetDateGnt(caleNum));
                        afterHoliday = false;
                    }
                }
                dgv.Columns.Add(column);
            }

            // The brush for the progress fill is built once, here, from workloadColor.
            workloadBrush = new System.Drawing.SolidBrush(workloadColor);
            DragBar.Visible = false;

            // BtnSOrder00 and BtnPOrder00 are removed from the seiban bar, and BtnHanei moves into
            // the title bar at index 3, where its colour shows pending changes.
            BarSeibanHyouji.Items.Remove(BtnSOrder00);
            BarSeibanHyouji.Items.Remove(BtnPOrder00);
            BarTitle.Items.Insert(3,BtnHanei);

            BtnRedisplay.Text = MessageTranslator.TransMsg(35999);
            BtnRedisplay.ToolTipText = MessageTranslator.TransMsg(36000);

            //コードB4036 開始
            //コードB4069 開始
            
            MainDh.CommitOnDoSQL = false;
            // Both grids get the same fixed header height of 41, and each mirrors the other's
            // first visible row, so row i of the chart stays level with row i of the data grid.
            MainDh.Grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.lrh_Scroll);
            MainDh.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            MainDh.Grid.ColumnHeadersHeight = 41;
            dgv.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_Scroll);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.ColumnHeadersHeight = 41;
            //コードB4069 終了
            //コードB4036 終了

            if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcPGntCrt))
            {
                SetGridBackColor(false);

                BtnHanei.Enabled = false;
                BtnRedisplay.Enabled = false;
                BtnDouki.Enabled = false;
                BtnChousei.Enabled = false;
                BtnGyakuten.Enabled = false;
            }
            // DateSelected fires only when the user chooses a day in the calendar; the arrow and
            // back buttons call ApplyPDate themselves after SetDate.
            CalePDate.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.On_CalePDate_DateSelected);
        }

        /// <summary>
        /// Fills the chart as soon as the form is shown when DownBtnAll is set; otherwise the chart
        /// stays empty until a display button is used.
        /// </summary>
        public override void Each_AfterShown()
        {
            base.Each_AfterShown();
            if (SystemSettings.DownBtnAll)
            {
                DispData();
            }
        }

        /// <summary>
        /// Saves column widths in display order. The SortedList keyed by DisplayIndex reorders
        /// columns the user dragged, and the widths are joined with a trailing comma, e.g.
        /// "60,70,...,20,12,". After saving, PlanChanged is cleared, which returns BtnHanei to its
        /// normal colour and resets the dtSeibGant doing state.
        /// </summary>
        private void TX01_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string ThisString = "";
            SortedList<int, DataGridViewColumn> ThisList = new SortedList<int, DataGridViewColumn>();
            foreach (DataGridViewColumn Dgvc in dgv.Columns)
            {
                ThisList.Add(Dgvc.DisplayIndex, Dgvc);
            }
            foreach (DataGridViewColumn Dgvc in ThisList.Values)
            {
                ThisString = ThisString + Dgvc.Width.ToString() + ",";                    
            }
            string ThisDhName = SqlHelper.DhName(Name, 1);
            CommonLib.WriteCnt(AppGlobals.MyUserID, Name, ThisDhName, "Width", "1", 0, UiMessages.ConvD(dgv.ColumnCount), ThisString, AppGlobals.AttribType.pub);
            //コードB4069 開始
            PlanChanged = false;
            //コードB4069 終了
        }

        /// <summary>
        /// OR is the only joining mode, so any click on it leaves OR checked and AND unchecked.
        /// </summary>
        private void On_BtnOrAnd_Click(object sender, EventArgs e)
        {
            PnlSeibanFukusuuSibori.BtnOr.Checked = true;
            PnlSeibanFukusuuSibori.BtnAnd.Checked = false;
        }

        /// <summary>
        /// Positions the panel under BarSeibanHyouji only when opening it, and toggles it with
        /// Switch. It forces OR again and keeps the toolbar button's checked state equal to the
        /// panel's visibility.
        /// </summary>
        private void On_BtnSeibanFukusuuSibori_Click(object sender, EventArgs e)
        {
            if (!PnlSeibanFukusuuSibori.Visible)
            {
                PnlSeibanFukusuuSibori.Left = BarSeibanHyouji.Left;
                PnlSeibanFukusuuSibori.Top = BarSeibanHyouji.Bottom;
            }
            PnlSeibanFukusuuSibori.Switch();
            PnlSeibanFukusuuSibori.BtnOr.Checked = true;
            PnlSeibanFukusuuSibori.BtnAnd.Checked = false;
            if (PnlSeibanFukusuuSibori.Visible)
            {
                BtnSeibanFukusuuSibori.Checked = true;
            }
            else
            {
                BtnSeibanFukusuuSibori.Checked = false;
            }
        }

        /// <summary>
        /// Runs or removes the seiban multi-filter, after a pending chart change is confirmed away.
        /// When BtnDo is checked, each condition row adds a clause from its fixed field, its
        /// ComboVal text and its operator; an empty result unchecks BtnDo and returns without
        /// reloading. The data is then re-filtered with GetSiboriData and redrawn. On any exception
        /// the error is shown and ReSetBtnsChecked restores the saved button states.
        /// </summary>
        public void On_PnlSeibanFukusuuSibori_BtnDo_Click(object sender, EventArgs e)
        {
            try
            {
                if (PlanChanged && !UiMessages.MsgDlg(MessageTranslator.TransMsg(35960), null)) return;
                string enzansi;
                string valueType = "";
                string whereStr = "";
                string atai = "";
                // BtnDo.Checked is read after the click has toggled it. When it is off, whereStr
                // stays empty and the reload below runs without the multi-filter.
                if (PnlSeibanFukusuuSibori.BtnDo.Checked)
                {
                    bool first = true;
                    // Rows are visited in the panel's Controls order, and the chain of comparisons
                    // picks the combo that belongs to the current row.
                    foreach (Control ctrl in Frm.PnlSeibanFukusuuSibori.Controls)
                    {
                        if (ctrl is ConditionRow)
                        {
                            if (ctrl == PnlSeibanFukusuuSibori.Select0)
                            {
                                atai = ComboVal0.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select1)
                            {
                                atai = ComboVal1.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select2)
                            {
                                atai = ComboVal2.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select3)
                            {
                                atai = ComboVal3.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select4)
                            {
                                atai = ComboVal4.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select5)
                            {
                                atai = ComboVal5.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select6)
                            {
                                atai = ComboVal6.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select7)
                            {
                                atai = ComboVal7.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select8)
                            {
                                atai = ComboVal8.Text;
                            }
                            else if (ctrl == PnlSeibanFukusuuSibori.Select9)
                            {
                                atai = ComboVal9.Text;
                            }
                            // Enzansi returns the operator text and the value type for the row.
                            // MakeSQLAut appends the clause with the "p." prefix, and first,
                            // passed by reference, lets it tell the first appended condition from
                            // the rest.
                            enzansi = MainDh.Enzansi((ConditionRow)ctrl, out valueType, true);
                            MainDh.MakeSQLAut((StatefulToolStrip)ctrl, ref whereStr, false, "p.", ((ConditionRow)ctrl).EditField.Text, atai, enzansi, valueType, ref first, false);
                        }
                    }
                    // No row produced a clause, e.g. every combo was left blank: the button is
                    // unchecked and nothing is reloaded.
                    if (TextExtensions.isNull(whereStr))
                    {
                        PnlSeibanFukusuuSibori.BtnDo.Checked = false;
                        return;
                    }
                    // The OR-joined conditions are wrapped in parentheses as one group before
                    // being passed to GetSiboriData.
                    whereStr = "(" + whereStr + ")";
                }
                // MentBtnsChecked with this BtnDo unchecks the other filter and selection buttons,
                // so the multi-filter is the only active condition.
                MentBtnsChecked(PnlSeibanFukusuuSibori.BtnDo, PnlSeibanFukusuuSibori.BtnDo.Checked, true, null);
                MainDh.GetSiboriData(whereStr, "", true);
                DispData();
            }
            catch (Exception ex)
            {
                // ReSetBtnsChecked puts back the button states saved by SetOrgBtnsChecked,
                // including this panel's BtnDo.
                AppStartup.Err.Show(MessageTranslator.TransMsg(45626), ex, 0);
                ReSetBtnsChecked();
            }
        }

        /// <summary>
        /// Clears the panel's condition rows and returns joining to OR.
        /// </summary>
        public void On_PnlSeibanFukusuuSibori_BtnClear_Click(object sender, EventArgs e)
        {
            ClickInvoker.ClearSiboriPnl(PnlSeibanFukusuuSibori, false);
            PnlSeibanFukusuuSibori.BtnAnd.Checked = false;
            PnlSeibanFukusuuSibori.BtnOr.Checked = true;
        }

        /// <summary>
        /// Closing the panel unchecks its toolbar button. When the filter was active, it also
        /// unchecks BtnDo, reloads with GetSiboriData(true) and redraws, so a hidden panel never
        /// leaves its filter applied.
        /// </summary>
        private void On_PnlSeibanFukusuuSibori_VisibleChanged(object sender, EventArgs e)
        {
            if (!PnlSeibanFukusuuSibori.Visible)
            {
                BtnSeibanFukusuuSibori.Checked = false;
                if (PnlSeibanFukusuuSibori.BtnDo.Checked)
                {
                    MentBtnsChecked(PnlSeibanFukusuuSibori.BtnDo, false, false, null);
                    MainDh.GetSiboriData(true);
                    DispData();
                }
            }
        }

        //コードB4069 開始
        void dgv_Scroll(object sender, ScrollEventArgs e)
        {
            // Copies dgv's first visible row to the data grid, clamped to that grid's last row;
            // both grids must have rows and a first visible row of at least 0. The inequality test
            // stops the echo: setting the index raises the other grid's Scroll, which finds the
            // two equal and returns.
            if (dgv.RowCount <= 0 || MainDh.Grid.RowCount <= 0) return;
            
            DataGridView Dgv1 = dgv;
            DataGridView Dgv2 = MainDh.Grid;                        

            if (Dgv1.FirstDisplayedScrollingRowIndex > -1 && Dgv2.FirstDisplayedScrollingRowIndex > -1)
            {
                if (Dgv2.FirstDisplayedScrollingRowIndex != Dgv1.FirstDisplayedScrollingRowIndex)
                {
                    Dgv2.FirstDisplayedScrollingRowIndex = UiMessages.Small(Dgv2.RowCount - 1, Dgv1.FirstDisplayedScrollingRowIndex);
                }
            }
        }

        void lrh_Scroll(object sender, ScrollEventArgs e)
        {
            // Mirror of dgv_Scroll from the data grid to the chart; e.g. scrolling the data grid
            // to row 40 while the chart has 30 rows sets the chart's first row to 29.
            if (MainDh.Grid.RowCount <= 0 || dgv.RowCount <= 0) return;

            DataGridView Dgv1 = MainDh.Grid;
            DataGridView Dgv2 = dgv;

            if (Dgv1.FirstDisplayedScrollingRowIndex > -1 && Dgv2.FirstDisplayedScrollingRowIndex > -1)
            {
                if (Dgv2.FirstDisplayedScrollingRowIndex != Dgv1.FirstDisplayedScrollingRowIndex)
                {
                    Dgv2.FirstDisplayedScrollingRowIndex = UiMessages.Small(Dgv2.RowCount - 1, Dgv1.FirstDisplayedScrollingRowIndex); 
                }
            }
        }
        //コードB4069 終了

        void dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Returns while adjustingWidth is set, because each assignment below raises this event
            // again; it also returns while Mada is set and for fixed columns. A new width on any
            // date column, off day or not, is copied to every working-day column, and off-day
            // columns keep their own width. E.g. widening one day to 30 makes all working days 30.
            if (adjustingWidth || Mada || e.Column.Index < FixColsV) return;           //コードB4069
            //コードB4069 開始
            adjustingWidth = true;
            int w1 = dgv.Columns[e.Column.Index].Width;
            for (int i = 1; i <= calendarDays; i++)
            {
                if (GetCDaysGnt(SystemSettings.OffdayCaleNo, i) != 0)
                {
                    dgv.Columns[ToColumn(i)].Width = w1;
                }
            }
            adjustingWidth = false;
            //コードB4069 終了
        }

        /// <summary>
        /// Runs only once the calendar is open and scrolls to today. It disables the three
        /// chain-mode buttons with an explanatory tooltip when the seiban option is off or the user
        /// lacks read/write permission on fcPSeib.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {

            if (!CaleOpened) return;

            DispToday();

            if (!AppStartup.Opt.Seiban || !PermissionChecker.MyKengenRW(AppStartup.FileLib.fcPSeib))
            {
                string ToolTipStr = "";
                if (!AppStartup.Opt.Seiban)
                {
                    ToolTipStr = MessageTranslator.TransMsg(34503);
                }
                else
                {
                    ToolTipStr = MessageTranslator.TransMsg(34508);
                }
                BtnDouki.Enabled = false;
                BtnDouki.ToolTipText = ToolTipStr;
                BtnChousei.Enabled = false;
                BtnChousei.ToolTipText = ToolTipStr;
                BtnGyakuten.Enabled = false;
                BtnGyakuten.ToolTipText = ToolTipStr;
            }
            
            // Selecting TabMain and then TabSub raises SelectedIndexChanged even if TabSub was
            // already selected, so the toolbar enable states below are set for the chart tab.
            TabCntMain.SelectedTab = TabMain;
            TabCntMain.SelectedTab = TabSub;
        }
        public override void TabChanged()
        {
        
        }

        /// <summary>
        /// Data-grid tools such as the navigator, search strip and user bar work only on TabMain;
        /// switching to TabMain also closes an open start-date panel.
        /// </summary>
        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool IsTabMain = TabCntMain.SelectedTab == TabMain;
            MainDh.Navigator.Enabled = IsTabMain;
            MainDh.SearchStrip.Enabled = IsTabMain;
            MainDh.BarUser.Enabled = IsTabMain;
            BarGazou.Enabled = IsTabMain;
            BtnRenkei.Enabled = IsTabMain;
            BtnUD.Enabled = IsTabMain;
            
            if (IsTabMain && dPnlPDate.Visible)
            {
                dPnlPDate.Switch(false);
            }
        }

        /// <summary>
        /// EachFrmGeneralBarList is reset to hold only BarLink's name, in upper case, before the
        /// base method runs.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarLink.Name.ToUpper());
            base.MakeObjFuncList();
        }
        
        /// <summary>
        /// Scrolls the chart to todayColumn; the BtnToday click calls this same method.
        /// </summary>
        public void DispToday()
        {
            dgv.SetDispColumn(todayColumn);
        }

        private void ToolStripButton2_Click(object sender, EventArgs e)
        {
            DispToday();
        }
        
        /// <summary>
        /// Returns the dates a row shows. When the data grid's NewDate cell is empty, these are the
        /// stored PDATE and NDATE with empty originals. Otherwise they are the four comma fields
        /// pDate, nDate, orgPDate and orgNDate written by MovePlan or ApplyPDate. Row indexes must
        /// match between MainDh.Grid and MainData for this to read one record.
        /// </summary>
        void GetRowDates(int row, out string pDate, out string nDate, out string orgPDate, out string orgNDate)
        {
            if (TextExtensions.isNull(MainDh.Grid.GetGridStr("NewDate", row, true)))
            {
                pDate = MainData.GetStr("PDATE", row);                                    //給付日付
                nDate = MainData.GetStr("NDATE", row);                                    //納入希望日
                orgPDate = "";
                orgNDate = "";
            }
            else
            {
                string newDates = MainDh.Grid.GetGridStr("NewDate", row, true);
                pDate = UiMessages.CutStr(ref newDates);
                nDate = UiMessages.CutStr(ref newDates);
                orgPDate = UiMessages.CutStr(ref newDates);
                orgNDate = UiMessages.CutStr(ref newDates);
            }

        }

        /// <summary>
        /// Empties every date cell of the plan's row, clearing Value and Tag, and repaints it with
        /// the plan's saved CellColor so SetRow can draw the bar afresh. When the passed cell still
        /// carries a ScheduleCell, that object is used instead. When it does not, the row's
        /// original dates are mapped to columns, and if both fall inside the grid a message shows
        /// the plan's NDate and the cell coordinates.
        /// </summary>
        void ClearRow(ScheduleCell plan)
        {
            int col = plan.Cell.ColumnIndex;
            int row = plan.Cell.RowIndex;

            if (dgv[col, row].Tag is ScheduleCell)
            {
                plan = (ScheduleCell)dgv[col, row].Tag;
            }
            else
            {
                string pDate, nDate, orgPDate, orgNDate;
                GetRowDates(row, out pDate, out nDate, out orgPDate, out orgNDate);

                int endCol = DateToColumn(orgNDate);
                int startCol;
                if (TextExtensions.isNull(orgPDate))
                {
                    startCol = endCol;
                }
                else
                {
                    startCol = DateToColumn(orgPDate);
                }

                if (startCol >= FixColsV && startCol < calendarDays + FixColsV - 1)
                {
                    if (endCol >= FixColsV && endCol < calendarDays + FixColsV - 1)
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(36001) + plan.NDate + "X=" + col.ToString() + " Y=" + row.ToString(), null);
                    }
                }
            }

            // Walks all calendarDays date columns rather than only the old bar, so no cell keeps a
            // Tag from the previous drawing.
            for (int i = 1; i <= calendarDays; i++)
            {
                if (plan == null)
                {
                    if (dgv[ToColumn(i), row].Tag != null)
                    {
                        UiMessages.MsgS("Pln pos i=" + i.ToString() + " x=" + ToColumn(i).ToString() + " Day=" + GetDateGnt(GetCaleNum(i)));
                    }
                }
                dgv[ToColumn(i), row].Value = null;
                dgv[ToColumn(i), row].Tag = null;
                if (plan != null)
                {
                    dgv[ToColumn(i), row].Style.BackColor = plan.CellColor;
                }
            }
        }

        /// <summary>
        /// A row counts as furikae when its SEIBAN differs from usingseib. Such rows are drawn with
        /// a bottom strip and cannot be dragged.
        /// </summary>
        bool IsFurikaeRow(int row)
        {
            return MainData.GetStr("SEIBAN", row) != MainData.GetStr("usingseib", row);
        }

        bool IsWithkuRow(int row)
        {
            return TextExtensions.In(MainData.GetStr("lvl", row).Length, new int[] { AppGlobals.RowNumLenKoForWithku, AppGlobals.RowNumLenOyaForWithku });
        }

        /// <summary>
        /// Fills one chart row from a record: the fixed columns, the bar over the date columns,
        /// signal text in the start cell and PORDER warning colours. One ScheduleCell per row is
        /// kept in the row's Tag and reused, and the same object goes into the Tag of every bar
        /// cell. A pDate later than nDate raises a warning, which a No answer silences for the rest
        /// of the pass through skipWarn; the bar then starts at nDate. With checkRange, unfinished
        /// rows whose dates fall off the calendar are collected into rangeErrors.
        /// </summary>
        void SetRow(SlipTable data, int row, string jCode, int kBan, ref bool skipWarn, bool checkRange = false)
        {
            data.CurrentIndex = row;
            ScheduleCell plan;
            if (dgv.Rows[row].Tag != null && dgv.Rows[row].Tag is ScheduleCell)
            {
                plan = (ScheduleCell)dgv.Rows[row].Tag;
            }
            else
            {
                plan = new ScheduleCell();
                dgv.Rows[row].Tag = plan;
            }
            
            // The bar colour follows usingseib, so rows with the same using seiban share a colour.
            string usingSeiban = data.GetStr("usingseib");
            seibanColor = AppGlobals.GetColor(usingSeiban, true);
                          
            // CellColor is read from the second date column before the bar is painted; ClearRow
            // restores it on every date cell when the row is redrawn.
            plan.CellColor = dgv[FixColsV + 1, row].Style.BackColor;

            plan.DbCurrent = data.CurrentIndex;
            //コードB4068 開始
            if (MainData.FieldExist("TREE")) dgv.SetGrid("TREE", row, data.Tree);
            //コードB4068 終了
            dgv.SetGrid("SEIBAN", row, data.Seiban);                                       //製番
            dgv.SetGrid("PORDER", row, data.POrder);                                       //手配番号
            dgv.SetGrid("PEDA", row, data.ProcessBranch);                                  //手配枝番
            dgv.SetGrid("KBAN", row, data.BatchNumber);                                    //工程番号
            dgv.SetGrid("CODE", row, data.Code);                                           //品目コード
            dgv.SetGrid("NAME", row, data.Name);                                         //品目名
            dgv.SetGrid("NDATE", row, UiMessages.ShowDateFormat(data.NDate));                      //納入希望日
            dgv.SetGrid("KVOL", row, data.KeyVolume);                                           //員数
            dgv.SetGrid("TJITU", row, data.ActualQuantity);  
            dgv.SetGrid("VENDORNAME", row, data.VendorName);  

            //コードB4068 開始
            if (dgv.GetGridStr("Tree", row, true) == "━")
            {
                // A row whose Tree cell is the literal "━" is painted grey across all columns.
                for (int i = 0; i < dgv.ColumnCount; i++)
                {
                    dgv[i, row].Style.BackColor = AppGlobals.BGray3;
                }
            }
            //コードB4068 終了

            string pDate, nDate, orgPDate, orgNDate;
            GetRowDates(row, out pDate, out nDate, out orgPDate, out orgNDate);

            // Dates compare as strings, which orders yyyyMMdd text correctly. A start after the
            // due date is warned about and then clamped to nDate.
            if (TextExtensions.isNotNull(pDate) && TextExtensions.isNotNull(nDate))
            {
                if (pDate.CompareTo(nDate) > 0)
                {
                    if (!skipWarn)
                    {
                        // Only a No answer sets skipWarn, which is passed by reference, so later
                        // rows of the same DispData pass are clamped without asking.
                        if (TextExtensions.In(UiMessages.MsgBtns(MessageTranslator.TransMsg(35687) + "\r\n\r\n" +
                            MessageTranslator.TransMsg(2312) + data.Seiban + "\r\n" +
                            MessageTranslator.TransMsg(352) + data.POrder + MessageTranslator.TransMsg(35688) + data.ProcessBranch.ToString() + MessageTranslator.TransMsg(35689) + data.BatchNumber.ToString() + "\r\n" +
                            MessageTranslator.TransMsg(1612) + data.Code + MessageTranslator.TransMsg(35690) + data.Name + "\r\n" +
                            MessageTranslator.TransMsg(35691) + pDate + "\r\n" +
                            MessageTranslator.TransMsg(35692) + nDate + "\r\n\r\n" +
                            MessageTranslator.TransMsg(35693) + "\r\n" + MessageTranslator.TransMsg(35694),
                            new DialogButton[] { DialogButton.Yes, DialogButton.No }), new DialogButton[] { DialogButton.No }))
                        {
                            skipWarn = true;
                        }
                    }
                    pDate = nDate;
                }
            }

            int endCol, startCol;
            // Range-checked variant. endOk keeps nDate's found flag before pDate's lookup
            // overwrites caleOk, and a row is listed only while KeyVolume is above ActualQuantity.
            if (checkRange)
            {
                bool caleOk;
                endCol = DateToColumn(nDate, out caleOk);
                bool endOk = caleOk;
                if (TextExtensions.isNull(pDate))
                {
                    startCol = endCol;
                }
                else
                {
                    startCol = DateToColumn(pDate, out caleOk);
                }
                if ((!endOk || !caleOk) && data.KeyVolume > data.ActualQuantity)
                {
                    rangeErrors = rangeErrors + "\r\n";
                    rangeErrors = rangeErrors + MessageTranslator.TransMsg(352) + data.POrder + MessageTranslator.TransMsg(35688) + data.ProcessBranch.ToString() + MessageTranslator.TransMsg(35689) + data.BatchNumber.ToString() + MessageTranslator.TransMsg(46502) + data.Code;
                }
            }
            else
            {
                endCol = DateToColumn(nDate);
                if (TextExtensions.isNull(pDate))
                {
                    startCol = endCol;
                }
                else
                {
                    startCol = DateToColumn(pDate);
                }
            }

            //コードB4068 開始
            if ((startCol >= FixColsV && startCol < calendarDays + FixColsV) ||
                (endCol >= FixColsV && endCol < calendarDays + FixColsV))
            {
                // The bar is drawn when either end falls on the grid. Progress is the larger of
                // the Waru0 ratio of VMTime to VSTIME and that of ActualQuantity to KeyVolume,
                // capped at 1; e.g. ratios 0.75 and 0.2 give 0.75.
                timeRate = UiMessages.Waru0(data.VMTime, data.GetDcm("VSTIME"));
                quantityRate = UiMessages.Waru0(data.ActualQuantity, data.KeyVolume);
                progressRate = UiMessages.Large(timeRate, quantityRate);
                progressRate = UiMessages.Small(progressRate, 1);
                //コードB4068 終了

                if (TextExtensions.isNotNull(pDate) && startCol >= FixColsV && startCol < calendarDays + FixColsV)
                {
                    // Signal text goes into the bar's first cell only when pDate is set and that
                    // cell is on the grid. It is written in faintFont and cut before its first
                    // '(', so "AB(2)" shows as "AB".
                    string signal = data.Signal;

                    if (TextExtensions.isNotNull(signal))
                    {
                        if (faintFont == null)
                        {
                            if (SystemSettings.FontSizeOfKaFuka > 0)
                            {
                                faintFont = new Font(dgv.DefaultCellStyle.Font.FontFamily, SystemSettings.FontSizeOfKaFuka, dgv.DefaultCellStyle.Font.Style);
                            }
                            else
                            {
                                faintFont = dgv.DefaultCellStyle.Font;
                            }
                        }
                        dgv[startCol, row].Style.Font = faintFont;
                        int bracketPos = TextExtensions.Pos(signal, "(", false);
                        if (bracketPos >= 0)
                        {
                            signal = TextExtensions.Substr(signal, 0, bracketPos);
                        }
                        dgv.SetGrid(startCol, row, signal);
                    }
                }

                //コードB4068 開始
                int firstCol = UiMessages.Large(startCol, FixColsV);
                // Bar columns are clipped to the grid: firstCol is at least FixColsV, and the loop
                // stops before endCol + 1 or the end of the columns. E.g. FixColsV 11,
                // calendarDays 91, startCol 5 and endCol 20 fill columns 11 to 20.
                int lastCol = UiMessages.Small(endCol + 1, calendarDays + FixColsV);
                for (int i = firstCol; i < lastCol; i++)
                //コードB4068 終了
                {                                     
                    Color barColor;
                    // A bar whose nDate is before today is painted lateColor, otherwise the seiban
                    // colour. The colour is also kept in BkColor for the furikae strip.
                    if (nDate.CompareTo(AppGlobals.Today19S) >= 0)
                    {
                        barColor = seibanColor;
                    }
                    else
                    {
                        barColor = lateColor;
                    }
                    plan.BkColor = barColor;

                    plan.KanseiRitu = progressRate;
                    // Furikae rows keep the cell's own back colour; dgv_CellPainting draws their
                    // bar as a bottom strip from BkColor instead.
                    if (IsFurikaeRow(row) == false)
                    {
                        plan.isFurikae = false;
                        dgv[i, row].Style.BackColor = barColor;
                        
                    }
                    else
                    {
                        plan.isFurikae = true;
                    }
                    // The last bar column becomes the plan's Cell and IdouMaeColIndex, so
                    // plan.Cell is nDate's column, or the last grid column when nDate lies beyond
                    // it. Chain moves and line drawing measure from this cell.
                    if (i == lastCol - 1)
                    {
                        plan.IdouMaeColIndex = i;
                        plan.Cell = dgv[i, row];
                    }
                    dgv[i, row].Tag = plan;
                }
            }

            // PORDER turns red when NDATE is before today and quantity remains open (KVOL above
            // TJITU), otherwise blue when PDATE is after today. These colours use the stored
            // dates, not the pending ones.
            if (string.Compare(data.GetStr("NDATE",row), AppGlobals.Today19S) < 0 && data.GetDcm("KVOL",row) - data.GetDcm("TJITU",row) > 0)
            {
                dgv["PORDER", row].Style.BackColor = System.Drawing.Color.Red;
                dgv["PORDER", row].Style.ForeColor = System.Drawing.Color.White;
            }
            else if (string.Compare(data.GetStr("PDATE", row), AppGlobals.Today19S) > 0 )
            {
                dgv["PORDER", row].Style.BackColor = System.Drawing.Color.Blue;
                dgv["PORDER", row].Style.ForeColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Rebuilds the chart from MainData. It shares the table through ScheduleCell.ScheduleData,
        /// clears all rows and restarts the seiban colour order. It then adds one row per record,
        /// with the range check on, so chart row i matches record i. Any range errors are shown
        /// once at the end, then PlanChanged is cleared and the start-date panel closed.
        /// </summary>
        public void DispData()
        {
            //Dn4068 開始
            ScheduleCell.ScheduleData = (SlipTable)MainData;
            dgv.Rows.Clear();
            // Restarting the colour order hands out seiban colours afresh on every redraw.
            AppGlobals.ResetColorOrder(7);
            if (MainData.ExistRecord && dgv.ColumnCount != 0)
            {
                if (!TabMain.Visible) TabMain.Visible = true;
                bool skipWarn = false;
                SlipTable data = (SlipTable)MainData;
                rangeErrors = "";
                // RecordCount_Old bounds the loop; rows are added one at a time so SetRow can
                // address row i directly.
                for (int i = 0; i < MainData.RecordCount_Old; i++)
                {
                    dgv.Rows.Add();
                    SetRow(data, i, MainData.JCode, MainData.BatchNumber, ref skipWarn, true);
                }
                if (TextExtensions.isNotNull(rangeErrors))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(46503) + "\r\n" + MessageTranslator.TransMsg(46504) + "\r\n" + MessageTranslator.TransMsg(32417) + "\r\n" + rangeErrors);
                }

            }
            //Dn4068 終了
            PlanChanged = false;
            dPnlPDate.Switch(false);
            //Dn4068 開始
            if (SystemSettings.DevelopMode)
            {
                // In DevelopMode two diagnostic rows are appended: one shows i - PGntCrtSaCaleP
                // for each date column, the other the column index from ToColumn.
                dgv.Rows.Add();
                dgv.Rows.Add();
                int tmprow = dgv.Rows.Count - 2;
                dgv.SetGrid("NAME",tmprow, "PVPos");
                dgv.SetGrid("NAME", tmprow + 1, "Col");
                for (int i = 1; i <= calendarDays; i++)
                {
                    dgv[ToColumn(i),tmprow].Value = i  - PGntCrtSaCaleP;
                    dgv[ToColumn(i), tmprow + 1].Value = ToColumn(i);
                }
            }
            //Dn4068 終了
        }

        /// <summary>
        /// A pending change must be confirmed away before the base reload, and the chart is then
        /// rebuilt.
        /// </summary>
        public override void On_BtnAll_Click(object sender, EventArgs e)
        {
            //コードB4069 開始
            if (PlanChanged && !UiMessages.MsgDlg(MessageTranslator.TransMsg(35959), null)) return;
            base.On_BtnAll_Click(sender, e);
            DispData();
            //コードB4069 終了
        }

        public override void On_BtnKousei_Click(object sender, EventArgs e)
        {
            //コードB4069 開始
            if (PlanChanged && !UiMessages.MsgDlg(MessageTranslator.TransMsg(35960), null)) return;
            // Clicking the seiban button with an empty seiban combo only unchecks it; nothing is
            // reloaded.
            if (sender == BtnSeiban00 && TextExtensions.isNull(CmbSeiban00.Text) && ((MacroButton)sender).Checked )
            {
                ((MacroButton)sender).Checked = false;
                return;
            }
            base.On_BtnKousei_Click(sender, e);
            DispData();
            //コードB4069 終了
        }

        /// <summary>
        /// When the multi-filter is active, redisplay reruns that filter, which asks about pending
        /// changes itself. Otherwise it confirms, reloads with Redisplay(0) and redraws.
        /// </summary>
        public override void On_BtnSaihyouji_Click(object sender, System.EventArgs e)
        {
            //コードB4069 開始
            if (PnlSeibanFukusuuSibori.BtnDo.Checked)
            {
                On_PnlSeibanFukusuuSibori_BtnDo_Click(null, null);
                return;
            }

            if (PlanChanged && !UiMessages.MsgDlg(MessageTranslator.TransMsg(35959), null)) return;
            Redisplay(0);
            DispData();
            //コードB4069 終了
        }
        
        /// <summary>
        /// Paints only date cells holding a ScheduleCell, and sets Handled so the grid draws
        /// nothing else there. A normal row fills the cell with its back colour and overlays the
        /// progress part from the bottom, cell height × rate high; e.g. height 21 and rate 0.5 give
        /// about 10 pixels through ConvI. A furikae row keeps the cell colour on top, paints a
        /// furikaeHeight strip in BkColor at the bottom, and scales the progress to that strip.
        /// Text is white on normal bars and silver on furikae bars.
        /// </summary>
        void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < FixColsV) return;

            int col = e.ColumnIndex;
            int row = e.RowIndex;

            if (dgv[col, row].Tag is ScheduleCell)
            {
                ScheduleCell plan = (ScheduleCell)dgv[col, row].Tag;
                if (!(plan.isFurikae))
                {
                    progressRate = plan.KanseiRitu;
                    if (progressRate > 0)
                    {
                        progressHeight = UiMessages.ConvI(e.CellBounds.Height * progressRate);
                        progressRate = UiMessages.Small(progressRate, 1);
                        progressWidth = e.CellBounds.Width;

                        progressRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Bottom - progressHeight, progressWidth, progressHeight);
                    }

                    cellRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width, e.CellBounds.Height - 1);
                    using (Brush backBrush = new SolidBrush(e.CellStyle.BackColor))
                    {
                        //背景開始
                        e.Graphics.FillRectangle(backBrush, cellRect);
                        if (progressRate > 0)
                        {
                            e.Graphics.FillRectangle(workloadBrush, progressRect);
                        }
                    }
                    //背景終了

                    //全社共通のデフォルト色だったら、線引く
                    if (e.CellStyle.BackColor == dgv.DefaultCellStyle.BackColor)
                    {
                        // The right separator is drawn only on cells of the grid's default colour;
                        // bar cells painted in a bar colour get none, so neighbouring cells of one
                        // bar form a continuous band.
                        e.Graphics.DrawLine(gridPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                    }

                    // Every bar cell gets a bottom line, which keeps rows separated.
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);

                    if ( TextExtensions.isNotNull(e.Value))
                    {
                        // Text is drawn 3 pixels left of the cell's left edge and 6 pixels below
                        // its top.
                        e.Graphics.DrawString(e.Value.ToString(), e.CellStyle.Font, System.Drawing.Brushes.White, e.CellBounds.X - 3, e.CellBounds.Y + 6, StringFormat.GenericDefault);
                    }
                    e.Handled = true;
                }
                else if (plan.isFurikae)
                {
                    progressRate = plan.KanseiRitu;
                    if (progressRate > 0)
                    {
                        // The progress height here is furikaeHeight × rate, e.g. 15 × 0.4 = 6
                        // pixels.
                        progressHeight = UiMessages.ConvI(furikaeHeight * progressRate);
                        progressRate = UiMessages.Small(progressRate, 1);
                        progressWidth = e.CellBounds.Width;

                        progressRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Bottom - progressHeight, progressWidth, progressHeight);
                    }

                    // The upper area keeps the cell colour, and the bottom strip of furikaeHeight
                    // pixels takes the plan's bar colour.
                    cellRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width-1, e.CellBounds.Height - furikaeHeight);
                    bottomRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Bottom - furikaeHeight, e.CellBounds.Width, furikaeHeight);
                    using (Brush barBrush = new SolidBrush(plan.BkColor))
                    {
                        using (Brush backBrush = new SolidBrush(e.CellStyle.BackColor))
                        {
                            //背景開始
                            e.Graphics.FillRectangle(backBrush, cellRect);
                            e.Graphics.FillRectangle(barBrush, bottomRect);
                            //稼働
                            if (progressRate > 0)
                            {
                                e.Graphics.FillRectangle(workloadBrush, progressRect);
                            }
                        }
                    }
                    //背景終了

                    e.Graphics.DrawLine(gridPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);

                    if (TextExtensions.isNotNull(e.Value))
                    {
                        e.Graphics.DrawString(e.Value.ToString(), e.CellStyle.Font, System.Drawing.Brushes.Silver, e.CellBounds.X - 3, e.CellBounds.Y + 11, StringFormat.GenericDefault);
                    }
                    e.Handled = true;
                }
                
            }
        }

        /// <summary>
        /// Places the DragBar picture box over the pressed cell with the same size and colour, its
        /// top aligned with the cell's display rectangle and its left edge at the pointer's x.
        /// </summary>
        void ShowDragBar(int x, int y, DataGridViewCell cell)
        {
            DragBar.Parent = (Control)cell.DataGridView;
            DragBar.Size = cell.Size;
            DragBar.BackColor = cell.Style.BackColor;
            DragBar.Text = UiMessages.ConvS(cell.Value, false);

            Rectangle cellDisplayRect = dgv.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            DragBar.Top = cellDisplayRect.Location.Y;
            DragBar.Left = x;
            DragBar.Visible = true;
        }

        /// <summary>
        /// Keeps the marker centred on the pointer. It does nothing while the marker is hidden, so
        /// once DragOver hides it, it stays hidden for the rest of that drag.
        /// </summary>
        void MoveDragBar(int x)
        {
            if (!DragBar.Visible) return;
            DragBar.Parent = (Control)dgv;
            DragBar.Left = x - DragBar.Width / 2;
        }

        void HideDragBar()
        {
            DragBar.Visible = false;
        }

        /// <summary>
        /// Makes the pressed cell current and picks the context menu: MenuMain by default, MenuSub
        /// on a bar when MainDh is active, none on a bar otherwise. On a bar it shows the drag
        /// marker and stores the press point, dragPlan and dragDate. It then draws the chain of the
        /// row's parent plan through BuildChain.
        /// </summary>
        void On_dgv_MouseDown(object sender, MouseEventArgs e)
        {
            dragPlan = null;
            dgv.Cell = dgv.GetCellFromMose(e.X, e.Y);
            dgv.CurrentCell = dgv.Cell;
            ContextMenuStrip = MenuMain;
            if (dgv.Cell != null && dgv.Cell.ColumnIndex >= FixColsV)
            {
                if (dgv.Cell.Tag != null && dgv.Cell.Tag is ScheduleCell)
                {
                    if (ActiveDh == MainDh)
                    {
                        ContextMenuStrip = MenuSub;
                    }
                    else
                    {
                        ContextMenuStrip = null;
                    }
                    ShowDragBar(e.X, e.Y, dgv.Cell);
                    mouseDownX = e.X;
                    mouseDownY = e.Y;

                    dragPlan = (ScheduleCell)dgv.Cell.Tag;
                    dragDate = dragPlan.NDate;
                    // The lvl prefix up to ':' names the parent row; without ':' the first
                    // RowNumLenOyaForWithku characters are used. E.g. lvl "AB:CD" gives
                    // levelLength 2 and looks up lvl "AB".
                    levelLength = MainData.GetStr("lvl", dgv.Cell.RowIndex).IndexOf(":");
                    if (levelLength < 0) levelLength = AppGlobals.RowNumLenOyaForWithku;
                    // BuildChain with followProcesses links the parent to its lower processes and
                    // to its parent orders, caches the lists on the plans, and draws the links.
                    ScheduleCell oya = GetPlanByLevel(TextExtensions.Substr(MainData.GetStr("lvl", dgv.Cell.RowIndex), 0, levelLength));
                    BuildChain(ref oya, true);
                }
            }
        }

        /// <summary>
        /// Refuses a move with a message when the plan's seiban is finished or its LinkSlip is
        /// non-zero. For a plan with DDate set, it also refuses when the setting for the plan's
        /// DoSeiban kind is 1: HowPSumiBSeiban for 2, HowPSumiFSeiban for 1, HowPSumiSSeiban for 4,
        /// HowPSumiFMRP for 0. A setting of 2 asks instead, in CheckHowPSumiSeiban.
        /// </summary>
        bool CanMovePlan(ScheduleCell plan)
        {

            if (SqlHelper.IsGntSeibanFinished(plan.Seiban, plan.BranchEda))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(34904));
                return false;
            }
            if (plan.LinkSlip != 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(32842));
                return false;
            }
            if (TextExtensions.isNotNull(plan.DDate))
            {
                if (SqlHelper.IsGntSeibanFinished(plan.Seiban, plan.BranchEda))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34904));
                    return false;
                }
                if ((plan.DoSeiban == 2 && TextExtensions.In(SystemSettings.HowPSumiBSeiban, new int[] { 1 })) ||
                     (plan.DoSeiban == 1 && TextExtensions.In(SystemSettings.HowPSumiFSeiban, new int[] { 1 })) ||
                     (plan.DoSeiban == 4 && TextExtensions.In(SystemSettings.HowPSumiSSeiban, new int[] { 1 })) ||
                     (plan.DoSeiban == 0 && TextExtensions.In(SystemSettings.HowPSumiFMRP, new int[] { 1 })))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(35795));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writable grids get a white default cell colour and read-only ones Gray1;
        /// dgv_CellPainting draws separators only on cells of this default colour.
        /// </summary>
        void SetGridBackColor(bool canWrite)
        {
            Color readOnlyColor = AppGlobals.Gray1;
            if (canWrite)
            {
                dgv.DefaultCellStyle.BackColor = System.Drawing.Color.White;                
            }
            else
            {
                dgv.DefaultCellStyle.BackColor = readOnlyColor;
            }
        }

        /// <summary>
        /// Starts the drag once the left button has moved the pointer out of the drag rectangle. It
        /// then requires a data row, a date column, the seiban option, read/write permission on
        /// fcPGntCrt and fcPSeib, and no conflicting doing state. The row must also be non-furikae
        /// and pass CanMovePlan; each refusal hides the marker. The drag payload is dragDate.
        /// </summary>
        void On_dgv_MouseMove(object sender, MouseEventArgs e)
        {
            //コードB4068 開始            
            if (e.Button == MouseButtons.Left)
            {
                if (dragPlan == null) return;
                //ドラッグ開始位置がドラッグ判定矩形内でない場合は、ドラッグ開始
                Rectangle Rect = new Rectangle(mouseDownX - SystemInformation.DragSize.Width / 2, mouseDownY - SystemInformation.DragSize.Height / 2, SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
                // The rectangle is SystemInformation.DragSize centred on the press point; e.g. a 4
                // × 4 size covers press x - 2 to x + 2.
                if (!Rect.Contains(e.X, e.Y))
                {
                    // A Y of at least 0 means a data row rather than the header.
                    if (dgv.GetColRowPointFromMosePoint(e.X, e.Y).Y >= 0)
                    {
                        dgv.Point2Index(e.X, e.Y, out dragColumn, out dragRow);
                        if (dragColumn >= FixColsV && dragRow >= 0)
                        {
                            if (!AppStartup.Opt.Seiban)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(34503));
                                HideDragBar();
                                return;
                            }
                            if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcPGntCrt))
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(45760));
                                HideDragBar();
                                return;
                            }
                            if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcPSeib))
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(35619));
                                HideDragBar();
                                return;
                            }
                            //コードB4650 開始
                            if (SystemSettings.CanSeibTenkaiDoingGantt)
                            {
                                // The doing check runs only while nothing is pending, since a
                                // pending change already set dtSeibGant through PlanChanged. With
                                // CanSeibTenkaiDoingGantt the check leaves dtSeibGant itself out
                                // of the list.
                                if (!PlanChanged && UiMessages.DoingCancel(TextExtensions.Remove(AppGlobals.DoingAll, new AppGlobals.DoingType[] { AppGlobals.DoingType.dtSeibGant }), AppGlobals.DoingType.dtSeibGant, false, false))
                                {
                                    HideDragBar();
                                    return;
                                }
                            }
                            else
                            {
                                if (!PlanChanged && UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtSeibGant, false, false))
                                {
                                    HideDragBar();
                                    return;
                                }
                            }
                            //コードB4650 終了

                            if (IsFurikaeRow(dragRow))
                            {
                                // Furikae rows cannot be dragged.
                                UiMessages.MsgS(MessageTranslator.TransMsg(33460));
                                HideDragBar();
                                return;
                            }
                            if (!CanMovePlan(dragPlan))
                            {
                                HideDragBar();
                                return;
                            }
                            // The drag starts only when the cell under the pointer still holds a
                            // plan and the marker is visible.
                            if (dgv[dragColumn, dragRow].Tag is ScheduleCell && DragBar.Visible )
                            {
                                dgv.DoDragDrop(dragDate, DragDropEffects.All);
                            }
                        }
                    }
                }
            }
            //コードB4068 終了
        }

        /// <summary>
        /// Accepts a move only while dragDate is set and the pointer is on a data row right of the
        /// frozen columns. Otherwise it refuses and hides the marker, which then stays hidden for
        /// the rest of the drag because MoveDragBar skips a hidden marker.
        /// </summary>
        void On_dgv_DragOver(object sender, DragEventArgs e)
        {
            if (TextExtensions.isNotNull(dragDate))
            {
                dragPoint.X = e.X;
                dragPoint.Y = e.Y;
                dragPoint = dgv.PointToClient(dragPoint);
                int col, row;
                dgv.Point2Index(dragPoint.X, dragPoint.Y, out col, out row);
                // FirstDisplayedScrollingColumnIndex is the first visible unfrozen column, so
                // drops onto the fixed columns are refused.
                if (col < dgv.FirstDisplayedScrollingColumnIndex)                   //コードB4069
                {
                    e.Effect = DragDropEffects.None;
                    dgv.Cell = null;
                    HideDragBar();
                    return;
                }
                if (row < 0)
                {
                    e.Effect = DragDropEffects.None;
                    dgv.Cell = null;
                    HideDragBar();
                    return;
                }
                
                e.Effect = DragDropEffects.Move;
                MoveDragBar(dragPoint.X);
            }
        }

        /// <summary>
        /// Days between a target column and the plan's current cell. With BtnChousei or BtnGyakuten
        /// checked, it is the negated IdouNissuuHolidayForGnt between the two column dates on
        /// dragPlan's calendar. Otherwise the two CaleFind points are ordered low to high and
        /// counted on calendar caleN by UiMessages.Distance.
        /// </summary>
        int GetDistance(int column, ScheduleCell plan, int caleN)
        {
            if (BtnChousei.Checked || BtnGyakuten.Checked)
            {
                return -(int)UiMessages.IdouNissuuHolidayForGnt(GetDateGnt(GetCaleNum(column)), GetDateGnt(GetCaleNum(plan.Cell.ColumnIndex)), dragPlan.CaleN);
            }
            else
            {
                int fromPoint, toPoint;
                int planPoint, columnPoint;
                bool found;
                columnPoint = UiMessages.CaleFind(GetDateGnt(GetCaleNum(column)), 0, out found);
                planPoint = UiMessages.CaleFind(GetDateGnt(GetCaleNum(plan.Cell.ColumnIndex)), 0, out found);
                if (column < plan.Cell.ColumnIndex)
                {
                    fromPoint = columnPoint;
                    toPoint = planPoint;
                }
                else
                {
                    toPoint = columnPoint;
                    fromPoint = planPoint;
                }
                return UiMessages.Distance(fromPoint, toPoint, caleN);
            }
        }

        /// <summary>
        /// Checks one neighbour during CheckChain. It makes the plan's record current, calls
        /// Err.CancelProc when that record has a LinkSlip, and computes the neighbour's shift with
        /// CalcShift. When a reversal rule applies, CheckHowGyakutennSeiban may cancel or ask. It
        /// returns the neighbour's shift, or 0 when the neighbour need not move.
        /// </summary>
        int CheckShift(ScheduleCell plan, int column, string date, ScheduleCell tonari, bool toMae, int shift)
        {
            MainData.CurrentIndex = plan.DbCurrent;
            if (MainData.LinkSlip != 0)
            {
                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35886));
            }
            int action = CalcShift(plan, column, date, tonari, toMae, ref shift);
            if (shift == 0)
            {
                return 0;
            }
            if (action != actionNone)
            {
                CheckHowGyakutennSeiban(plan, tonari, ref shift, action);
            }
            return shift;
        }

        /// <summary>
        /// Works out how far neighbour tonari must move when plan moves by shift toward it, and
        /// which reversal rule applies. The general rules shrink the shift by the free distance
        /// between the two, less Lead and offset. Branches for BtnChousei or BtnGyakuten recompute
        /// the shift from calendar dates instead and return actionNone early. At the end, fromDate
        /// and toDate decide whether the order is reversed.
        /// </summary>
        int CalcShift(ScheduleCell plan, int column, string date, ScheduleCell tonari, bool toMae, ref int shift)
        {
            int action = actionNone;
            string fromDate = "";
            string toDate = "";
            bool found;
            // Distance from the target column to the neighbour's current cell, on the neighbour's
            // calendar.
            int distance = GetDistance(column, tonari, tonari.CaleN);
            if (shift < 0)
            {
                // The offset is 0 when a kanban-0 plan meets a neighbour with a kanban number on
                // its MaeList side; otherwise it is the plan's ColumnOffset.
                int offset;
                //前
                if (plan.KanbanNumber == 0 && tonari.KanbanNumber > 0 && toMae)
                {
                    offset = 0;
                }
                else
                {
                    offset = plan.ColumnOffset;
                }
                // toMae is true when CheckChain or MovePlan reached the neighbour through MaeList.
                if (toMae)
                {
                    // Applies with BtnChousei or BtnGyakuten when the dragged row's original nDate
                    // is before the neighbour's date. If the dragged start limit (nDate back by
                    // Lead) is not before the neighbour's moved end, the shift is rebuilt from
                    // limitPoint: nDate counted back by Lead plus the neighbour's ColumnOffset.
                    // The shift is 0 when limitPoint is not before the neighbour's date.
                    if (BtnChousei.Checked || BtnGyakuten.Checked)
                    {
                        string dragPDate, dragNDate, dragOrgPDate, dragOrgNDate;
                        GetRowDates(dragPlan.Cell.RowIndex, out dragPDate, out dragNDate, out dragOrgPDate, out dragOrgNDate);

                        string tonariDate = GetDateGnt(GetCaleNum(tonari.Cell.ColumnIndex));
                        string movedDate = UiMessages._IdouDate(tonariDate, tonari.CaleN, -shift, true);
                        if (string.Compare(dragOrgNDate, tonariDate) < 0)
                        {
                            string tonariEnd = UiMessages.GetOiageDate(movedDate, tonari.ColumnOffset, tonari.CaleN, tonari.DoSeiban, true, out found, true);
                            if (string.Compare(UiMessages.GetOiageDate(dragNDate, -dragPlan.Lead, dragPlan.CaleN, dragPlan.DoSeiban, true, out found, true), tonariEnd) >= 0)
                            {
                                int nDatePoint = UiMessages.CaleFind(dragNDate, 0, out found);
                                UiMessages.CaleOiage(nDatePoint, -dragPlan.Lead, dragPlan.CaleN, true, false, true);
                                int limitPoint = UiMessages.CaleOiage(nDatePoint, -(dragPlan.Lead + tonari.ColumnOffset), tonari.CaleN, true, false, true);

                                movedDate = UiMessages.GetDate(limitPoint);
                                if (string.Compare(movedDate, tonariDate) >= 0)
                                {
                                    // For a same-name pair where the plan has the higher kanban
                                    // number, the shift is measured to the plan's own nDate once
                                    // movedDate reaches it.
                                    if (plan.DisplayText == tonari.DisplayText && plan.KanbanNumber > tonari.KanbanNumber)
                                    {
                                        string planPDate, planNDate, planOrgPDate, planOrgNDate;
                                        GetRowDates(plan.Cell.RowIndex, out planPDate, out planNDate, out planOrgPDate, out planOrgNDate);
                                        
                                        if (string.Compare(movedDate, planNDate) >= 0)
                                        {
                                            shift = (int)UiMessages.IdouNissuuHolidayForGnt(planNDate, tonariDate, tonari.CaleN);
                                            return actionNone;
                                        }
                                    }
                                    shift = 0;
                                }
                                else
                                {
                                    shift = (int)UiMessages.IdouNissuuHolidayForGnt(movedDate, tonariDate, tonari.CaleN);
                                }
                                return actionNone;
                            }
                        }
                    }

                    // General rule for a negative shift: -(|shift| + tonari.Lead + offset -
                    // |distance|). E.g. shift -3, Lead 2, offset 0 and distance 4 give -1, and a
                    // distance of 6 would give 1, which becomes 0.
                    shift = -(int)(System.Math.Abs(shift) + tonari.Lead + offset - System.Math.Abs(distance));
                    if (shift >= 0)
                    {
                        shift = 0;
                        return action;
                    }
                }
                else if(BtnChousei.Checked || BtnGyakuten.Checked)
                {  
                    // AtoList side under BtnChousei or BtnGyakuten, except a same-name pair where
                    // the plan has a kanban number and the neighbour has none. If the plan's start
                    // limit differs from the neighbour's moved end, the shift is rebuilt from
                    // limitPoint as above.
                    if (plan.DisplayText != tonari.DisplayText || plan.KanbanNumber == 0 || tonari.KanbanNumber > 0)
                    {
                        string tonariDate = GetDateGnt(GetCaleNum(tonari.Cell.ColumnIndex));
                        string movedDate = UiMessages._IdouDate(tonariDate, tonari.CaleN, -shift, true);
                        string tonariEnd = UiMessages.GetOiageDate(movedDate, tonari.ColumnOffset, tonari.CaleN, tonari.DoSeiban, true, out found , true);
                        if (string.Compare(UiMessages.GetOiageDate(date, -plan.Lead, plan.CaleN, plan.DoSeiban, true, out found, true), tonariEnd) != 0)
                        {
                            int datePoint = UiMessages.CaleFind(date, 0, out found);
                            UiMessages.CaleOiage(datePoint, -plan.Lead, plan.CaleN, true, false, true);
                            int limitPoint = UiMessages.CaleOiage(datePoint, -(plan.Lead + tonari.ColumnOffset), tonari.CaleN, true, false, true);

                            movedDate = UiMessages.GetDate(limitPoint);
                            //コードB4559 
                            if (string.Compare(movedDate, tonariDate) >= 0)
                            {
                                // A same-name pair with plan kanban above 0 and neighbour kanban 0
                                // returns with the shift unchanged.
                                if (plan.DisplayText == tonari.DisplayText && plan.KanbanNumber > 0 && tonari.KanbanNumber == 0)
                                {
                                    return actionNone;
                                }
                                shift = 0;
                            }
                            else
                            {
                                shift = (int)UiMessages.IdouNissuuHolidayForGnt(movedDate, tonariDate, tonari.CaleN);
                            }
                            return actionNone; 
                        }
                    }
                }

                // Reversal test dates for a negative shift: the neighbour's nDate back by its
                // Lead, against the new date forward by offset.
                fromDate = UiMessages.GetOiageDate(tonari.NDate, -tonari.Lead, tonari.CaleN, tonari.DoSeiban, true, out found, true);
                toDate = UiMessages.GetOiageDate(date, offset, plan.CaleN, plan.DoSeiban, true, out found, true);
            }
            else if (shift > 0 || (BtnChousei.Checked || BtnGyakuten.Checked) && ( plan.DisplayText == tonari.DisplayText && plan.KanbanNumber > tonari.KanbanNumber && shift == 0)) 
            {
                // Applies to a positive shift, or, with BtnChousei or BtnGyakuten, to a zero shift
                // between same-name plans where the plan has the higher kanban number. Both
                // offsets drop to 0 when a kanban-0 plan meets a kanban neighbour on the MaeList
                // side, or a kanban plan meets a kanban-0 neighbour on the AtoList side.
                int tonariOffset = tonari.ColumnOffset;
                int planOffset = plan.ColumnOffset;
                if (tonari.KanbanNumber > 0 && plan.KanbanNumber == 0 && toMae)
                {
                    tonariOffset = 0;
                    planOffset = 0;
                }
                else if(plan.KanbanNumber > 0 && tonari.KanbanNumber == 0 && !toMae)
                {
                    tonariOffset = 0;
                    planOffset = 0; 
                }
                if (toMae)
                {
                    // With CanNotPastPDate1_NDate2 set, the neighbour's IdouMaeColIndex date back
                    // by its Lead (flZenjitsu2) is compared with the plan's IdouMaeColIndex date
                    // forward by planOffset (aiteJitsu2). A positive gap flMinasu reduces the
                    // shift but never below 0, e.g. shift 5 and gap 2 give 3.
                    if (SystemSettings.CanNotPastPDate1_NDate2 > 0)
                    {
                        int flZenjitsu = UiMessages.CaleFind(GetDateGnt(GetCaleNum(tonari.IdouMaeColIndex)), 0, out found);
                        int flZenjitsu2 = UiMessages.CaleOiage(flZenjitsu, -tonari.Lead, tonari.CaleN, true, false, true);

                        //コードB4057　開始
                        int aiteJitsu = UiMessages.CaleFind(GetDateGnt(GetCaleNum(plan.IdouMaeColIndex)), 0, out found);
                        int aiteJitsu2 = UiMessages.CaleOiage(aiteJitsu, planOffset, plan.CaleN, true, false, true);
                        //コードB4057　終了
                        int flMinasu;
                        // Under BtnChousei or BtnGyakuten two points are checked: aiteJitsu2, and
                        // the plan's pDate moved forward by the neighbour's Lead. If their
                        // KadouJikan values differ, or aiteJitsu2 is not after that point, the
                        // negated shift runs from the neighbour's point to the plan's nDate for a
                        // same-name kanban-0 plan, and to that point otherwise.
                        if (BtnChousei.Checked || BtnGyakuten.Checked)
                        {
                            //コードB4057　開始
                            string planPDate, planNDate, planOrgPDate, planOrgNDate;
                            GetRowDates(plan.Cell.RowIndex, out planPDate, out planNDate, out planOrgPDate, out planOrgNDate);
                            int leftPoint = UiMessages.CaleFind(planPDate, 0, out found);
                            int leftLimitPoint = UiMessages.CaleOiage(leftPoint, tonari.Lead, tonari.CaleN, true, false, true);       //相手工程のカレンダ
                            if (UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, aiteJitsu2 )) != UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, leftLimitPoint))
                                || string.Compare(UiMessages.GetDate(aiteJitsu2), UiMessages.GetDate(leftLimitPoint)) <= 0)
                            {
                                if (plan.DisplayText == tonari.DisplayText && plan.KanbanNumber == 0 && tonari.KanbanNumber > 0)
                                {
                                    shift = -(int)UiMessages.IdouNissuuHolidayForGnt(UiMessages.GetDate(flZenjitsu), planNDate, tonari.CaleN);
                                }
                                else
                                {

                                    shift = -(int)UiMessages.IdouNissuuHolidayForGnt(UiMessages.GetDate(flZenjitsu), UiMessages.GetDate(leftLimitPoint), tonari.CaleN);
                                }
                                return actionNone;
                            }
                            //コードB4057　終了
                        }

                        flMinasu = flZenjitsu2 - aiteJitsu2;
                        if (flMinasu > 0)
                        {
                            shift = UiMessages.Large(0 ,shift - flMinasu );
                            return actionNone;
                        }
                    }
                }
                else
                {
                    // AtoList side under BtnChousei or BtnGyakuten. For a same-name pair where the
                    // neighbour has kanban 0 and the plan a kanban number, and a pending original
                    // nDate exists, the shift is the plan's own nDate movement.
                    if (BtnChousei.Checked || BtnGyakuten.Checked)
                    {
                        string planPDate, planNDate, planOrgPDate, planOrgNDate;
                        GetRowDates(plan.Cell.RowIndex, out planPDate, out planNDate, out planOrgPDate, out planOrgNDate);
                        string tonariDate = GetDateGnt(GetCaleNum(tonari.Cell.ColumnIndex));
                        int flZenjitsu = UiMessages.CaleFind(tonariDate, 0, out found);
                        if (tonari.DisplayText == plan.DisplayText && tonari.KanbanNumber == 0 && plan.KanbanNumber > 0 && TextExtensions.isNotNull(planOrgNDate))
                        {
                            shift = (int)UiMessages.IdouNissuuHolidayForGnt(planNDate, planOrgNDate, tonari.CaleN);
                            return actionNone;
                        }
                        // When KadouJikan exceeds 1 on either compared day, the shift is counted
                        // on the neighbour's calendar between the neighbour's date and
                        // furikaeDate, with the later date passed first. furikaeDate is the plan's
                        // nDate back by plan.Lead plus the neighbour's ColumnOffset.
                        int aiteJitsu = UiMessages.CaleFind(planNDate, 0, out found);
                        //コードB4057　開始
                        if ((UiMessages.KadouJikan(UiMessages.GetCDays(tonari.CaleN, flZenjitsu)) > 1 || UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, aiteJitsu)) > 1))
                        {
                            //相手工程のカレンダ基準にして、原工程の保持時間も入れる。
                            string furikaeDate = UiMessages.GetOiageDate(planNDate, -(plan.Lead + tonari.ColumnOffset), tonari.CaleN, tonari.DoSeiban, true, out found, true);
                            if (string.Compare(tonariDate, furikaeDate) >= 0)
                            {
                                shift = (int)UiMessages.IdouNissuuHolidayForGnt(tonariDate, furikaeDate, tonari.CaleN);
                            }
                            else
                            {
                                shift = (int)UiMessages.IdouNissuuHolidayForGnt(furikaeDate, tonariDate, tonari.CaleN);
                            }
                            return actionNone;
                        }
                    }

                    // General rule for a positive shift, e.g. shift 3, plan.Lead 1, tonariOffset 0
                    // and distance 2 give 2; a result of 0 or less means the neighbour need not
                    // move.
                    shift = (int)(System.Math.Abs(shift) + plan.Lead + tonariOffset - System.Math.Abs(distance));
                    if (shift <= 0)
                    {
                        shift = 0;
                        return action;
                    }
                }
                // Reversal test dates for a positive shift: the new date back by plan.Lead,
                // against the neighbour's nDate forward by tonariOffset.
                fromDate = UiMessages.GetOiageDate(date, -plan.Lead, plan.CaleN, plan.DoSeiban, true, out found, true);
                toDate = UiMessages.GetOiageDate(tonari.NDate, tonariOffset, tonari.CaleN, tonari.DoSeiban, true, out found, true);
            }
            // No reversal when fromDate is not after toDate. This also covers both strings being
            // empty when neither branch above set them.
            if (fromDate.CompareTo(toDate) <= 0)
            {
                return actionNone;
            }
            // A reversal counts only when the neighbour's DDate is set and is not the eight-nines
            // text. The action then comes from the HowGyakutenn setting for the neighbour's
            // DoSeiban kind: BSeiban for kind 2 on the same seiban and branch, SSeiban for kind 4
            // or kind 2 on another seiban, FSeiban for 1 and FMRP for 0.
            if (tonari.DoSeiban == 2 && tonari.Seiban == plan.Seiban && tonari.BranchEda == plan.BranchEda)
            {
                if (TextExtensions.isNotNull(tonari.DDate) && tonari.DDate != "99999999")
                {
                    action = SystemSettings.HowGyakutennBSeiban;
                }
            }
            else if (tonari.DoSeiban == 4 || (tonari.DoSeiban == 2 && tonari.Seiban != plan.Seiban))
            {
                if (TextExtensions.isNotNull(tonari.DDate) && tonari.DDate != "99999999")
                {
                    action = SystemSettings.HowGyakutennSSeiban;
                }
            }
            else if (tonari.DoSeiban == 1)
            {
                if (TextExtensions.isNotNull(tonari.DDate) && tonari.DDate != "99999999")
                {
                    action = SystemSettings.HowGyakutennFSeiban;
                }
            }
            else if (tonari.DoSeiban == 0)
            {
                if (TextExtensions.isNotNull(tonari.DDate) && tonari.DDate != "99999999")
                {
                    action = SystemSettings.HowGyakutennFMRP;
                }
            }
            return action;
        }

        void CheckChain(ScheduleCell plan, int shift, int direction, bool first = true)
        {
            //コードB4068 開始
            if (plan.isFurikae) return;
            //コードB4068 終了
            if (shift == 0)
            {
                return;
            }
            // Dry run of MovePlan over the chain: it writes no dates, but it calls CheckShift for
            // each neighbour, so every CancelProc call and reversal prompt happens before MovePlan
            // writes any row. Furikae plans and a zero shift end the walk, and without BtnDouki,
            // BtnChousei or BtnGyakuten nothing is checked. The top call passes first as false, so
            // under BtnChousei both sides are walked; recursive calls pass true and keep their own
            // direction.
            string pDate, nDate, orgPDate, orgNDate;
            int tonariShift;
            string movedDate;
            GetRowDates(plan.Cell.RowIndex, out pDate, out nDate, out orgPDate, out orgNDate);
            // Past-date clamp for a negative shift: the pDate point (setting 1) or nDate point
            // (setting 2) is moved with CaleOiage by -shift and compared with todayCalePoint - 1.
            // E.g. a moved point of 98 with today at 100 gives 98 - 99 = -1, so shift -5 becomes
            // -4. A shift that reaches 0 or more ends the walk.
            if (SystemSettings.CanNotPastPDate1_NDate2 > 0 && shift < 0)
            {
                int Jitsu;
                if (SystemSettings.CanNotPastPDate1_NDate2 == 1)
                {
                    Jitsu = UiMessages.CaleFind(pDate, 0, out caleFound);
                }
                else
                {
                    Jitsu = UiMessages.CaleFind(nDate, 0, out caleFound);
                }
                Jitsu = UiMessages.CaleOiage(Jitsu, -shift, plan.CaleN, true, false, true);
                Jitsu = Jitsu - (todayCalePoint - 1);
                if (Jitsu < 0)
                {
                    shift = shift - Jitsu;
                }
                if (shift >= 0)
                {
                    return;
                }
            }
            if (BtnDouki.Checked == false && BtnChousei.Checked == false && BtnGyakuten.Checked == false)
            {
                return;
            }

            // movedDate is the plan's NDate moved by the shift on its own calendar; CheckShift
            // treats it as the plan's new date when judging each neighbour.
            movedDate = UiMessages.GetOiageDate(plan.NDate, -shift, plan.CaleN, plan.DoSeiban, true, out caleFound, true);
            
            // MaeList side: walked when direction is 0 or less, or at the top call under
            // BtnChousei with a positive shift. A neighbour gets its own shift from CheckShift
            // only when shift is negative and BtnChousei or BtnGyakuten is checked; otherwise it
            // takes the same shift.
            if (direction <= 0 || (!first && shift > 0 && BtnChousei.Checked))
            {
                if (plan.MaeList != null)
                {
                    foreach (ScheduleCell mae in plan.MaeList)
                    {
                        tonariShift = shift;
                        if (shift < 0)
                        {
                            if (BtnChousei.Checked || BtnGyakuten.Checked )
                            {
                                tonariShift = CheckShift(plan, plan.IdouMaeColIndex, movedDate, mae, true, shift);
                            }
                        }
                        if (tonariShift != 0)
                        {
                            CheckChain(mae, tonariShift, -1 , true );
                        }
                    }
                }
            }
            // AtoList side, mirrored: walked for direction above 0, or at the top call under
            // BtnChousei with a negative shift. Here positive shifts are recomputed per neighbour.
            if (direction > 0 || (!first && shift < 0 && BtnChousei.Checked))
            {
                if (plan.AtoList != null)
                {
                    foreach (ScheduleCell ato in plan.AtoList)
                    {
                        tonariShift = shift;
                        if (shift > 0)
                        {
                            if (BtnChousei.Checked || BtnGyakuten.Checked )
                            {
                                tonariShift = CheckShift(plan, plan.IdouMaeColIndex, movedDate, ato, false, shift);
                            }
                        }
                        if (tonariShift != 0)
                        {
                            CheckChain(ato, tonariShift, 1, true);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Moves one plan and, depending on the mode, its chain. It clamps past dates like
        /// CheckChain, skips plans already in movedKeys, computes new dates, limits pDate against
        /// fromPlan and writes the NewDate text. It then sets PlanChanged and recurses into
        /// neighbours, with shifts from CalcShift, before redrawing its own row. CalcShift is used
        /// here instead of CheckShift, so no prompts appear in this pass.
        /// </summary>
        void MovePlan(ScheduleCell plan, int shift, int direction, bool first = true, ScheduleCell fromPlan = null)
        {
            //コードB4068 開始
            if (plan.isFurikae) return;
            //コードB4068 終了

            if (BtnDouki.Checked && shift == 0)
            {
                // With BtnDouki a zero shift moves nothing; in the other modes a zero shift still
                // goes on, so dates may be rebuilt and neighbours visited.
                return;
            }

            string pDate, nDate, orgPDate, orgNDate;

            GetRowDates(plan.Cell.RowIndex, out pDate, out nDate, out orgPDate, out orgNDate);
            // The dates from before this move become the stored originals, replacing any originals
            // GetRowDates returned.
            orgPDate = pDate;
            orgNDate = nDate;

            bool skipWarn;
            int tonariShift;
            string tonariDate;
            int calePoint;
            // Same past-date clamp as in CheckChain, so both passes agree on the shift.
            if (SystemSettings.CanNotPastPDate1_NDate2 > 0 && shift < 0)
            {
                
                if (SystemSettings.CanNotPastPDate1_NDate2 == 1 )
                {
                    calePoint = UiMessages.CaleFind(pDate, 0, out caleFound);
                }
                else
                {
                    calePoint = UiMessages.CaleFind(nDate, 0, out caleFound);
                }
                calePoint = UiMessages.CaleOiage(calePoint, -shift, plan.CaleN, true, false, true);
                calePoint = calePoint - (todayCalePoint - 1 );
                if (calePoint < 0)
                {
                    shift = shift - calePoint;
                }
                if (shift >= 0)
                {
                    return;
                }
            }
            //コードB4560 開始
            if (movedKeys.Contains(plan.DisplayText + " " + plan.KanbanNumber.ToString()))
            {
                // This plan was already moved during the current drop.
                return;
            }
            //コードB4560 終了
            if (BtnDouki.Checked)
            {
                // BtnDouki keeps the span: both dates move by the same number of days on the
                // plan's calendar.
                nDate = UiMessages._IdouDate(nDate, plan.CaleN, -shift, true);
                pDate = UiMessages._IdouDate(pDate, plan.CaleN, -shift, true);
            }
            else if(BtnChousei.Checked || BtnGyakuten.Checked )
            {
                //コードB4057 開始
                string baseNDate = nDate;
                bool found;
                // KadouJikan values are compared at the old nDate, the new nDate and the old
                // pDate, and every calendar point between the old and new nDate is scanned.
                int flWeekCnt = UiMessages.CaleFind(baseNDate, 0, out found);
                decimal flCnt = UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, flWeekCnt));
                nDate = UiMessages._IdouDate(baseNDate, plan.CaleN, -shift, true);
                int ptnCnt = UiMessages.CaleFind(nDate, 0, out found);
                decimal ptnCnt2 = UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, ptnCnt));

                int flWeekCntz = UiMessages.CaleFind(pDate, 0, out found);
                decimal flCntz = UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, flWeekCntz));
                int minNum;
                int maxNum;
                if (flWeekCnt < ptnCnt)
                {
                    minNum = flWeekCnt;
                    maxNum = ptnCnt;
                }
                else
                {
                    minNum = ptnCnt;
                    maxNum = flWeekCnt;
                }
                bool KadoubiChk = false;
                for (int i = minNum; i <= maxNum; i++)
                {
                    if (UiMessages.KadouJikan(UiMessages.GetCDays(plan.CaleN, i)) > 1)
                    {
                        KadoubiChk = true;
                        break;
                    }
                }
                // pDate is rebuilt from the new nDate and ColumnOffset when the day values differ,
                // when any value in the span or at pDate exceeds 1, when the shift is 0, or when
                // the plan has a ColumnOffset. Otherwise pDate moves by the same days as nDate.
                if ((flCnt != ptnCnt2 || ptnCnt2 > 1) || KadoubiChk || flCntz > 1 || shift == 0 || plan.ColumnOffset > 0)
                {
                    pDate = UiMessages.GetOiageDate(nDate, plan.ColumnOffset, plan.CaleN, plan.DoSeiban, true, out caleFound, true);

                } 
                else
                {
                    pDate = UiMessages._IdouDate(pDate, plan.CaleN, -shift, true);
                }
                //コードB4057 終了
                if (fromPlan != null)
                {
                    // fromPlan is the plan whose move led here.
                    string fromPDate, fromNDate, fromOrgPDate, fromOrgNDate;
                    GetRowDates(fromPlan.Cell.RowIndex, out fromPDate, out fromNDate, out fromOrgPDate, out fromOrgNDate);

                    // On the AtoList side or at the top (direction 0 or above), pDate is pushed up
                    // to fromPlan's nDate back by its Lead. The exception is a same-name pair
                    // where fromPlan has a kanban number and this plan has none.
                    if (direction >= 0)
                    {
                        string limitDate = UiMessages.GetOiageDate(fromNDate, -fromPlan.Lead, fromPlan.CaleN, fromPlan.DoSeiban, true, out caleFound, true);
                        if (string.Compare(limitDate, pDate) > 0 && (fromPlan.DisplayText != plan.DisplayText || fromPlan.KanbanNumber == 0 || plan.KanbanNumber > 0))
                        {
                            pDate = limitDate;
                        }
                    }
                    else
                    {
                        UiMessages.CaleFind(plan.NDate, 0, out found);
                        UiMessages.CaleFind(pDate, 0, out found);

                        string limitDate = UiMessages.GetOiageDate(fromPDate, plan.Lead, plan.CaleN, plan.DoSeiban, true, out caleFound, true);

                        string dragPDate, dragNDate, dragOrgPDate, dragOrgNDate;
                        GetRowDates(dragPlan.Cell.RowIndex, out dragPDate, out dragNDate, out dragOrgPDate, out dragOrgNDate);

                        // MaeList side: when the dragged row's original nDate is not after this
                        // plan's original nDate, pDate is pushed up to the dragged plan's pDate
                        // back by its Lead. Otherwise, a same-name plan with a kanban number that
                        // starts before fromPlan takes fromPlan's pDate if KadouJikan there
                        // exceeds 1.
                        if (string.Compare(dragOrgNDate, orgNDate) <= 0)
                        {
                            limitDate = UiMessages.GetOiageDate(dragPDate, -dragPlan.Lead, dragPlan.CaleN, dragPlan.DoSeiban, true, out caleFound, true);
                            if (string.Compare(limitDate, pDate) > 0)
                            {
                                pDate = limitDate;
                            }
                        }
                        else if (fromPlan.DisplayText == plan.DisplayText && plan.KanbanNumber > 0 && string.Compare(fromPDate, pDate) > 0)
                        {
                            int fromPoint = UiMessages.CaleFind(fromPDate, 0, out found);
                            if (UiMessages.KadouJikan(UiMessages.GetCDays(fromPlan.CaleN, fromPoint)) > 1)
                            {
                                pDate = fromPDate;
                            }
                        }
                        //コードB4070
                    }
                }
            }

            // pDate never ends up after nDate.
            if (nDate.CompareTo(pDate) < 0)
            {
                pDate = nDate;
            }
            // Pending dates are written as pDate,nDate,orgPDate,orgNDate into the data grid's
            // NewDate column, which GetRowDates, SetRow and the save handler read.
            MainDh.Grid.SetGrid("NewDate", plan.Cell.RowIndex, pDate + "," + nDate + "," + orgPDate + "," + orgNDate);
            //コードB4560 開始
            movedKeys.Add(plan.DisplayText + " " + plan.KanbanNumber.ToString());
            //コードB4560 終了

            skipWarn = false;
            // Marks changes as pending: BtnHanei turns red and dtSeibGant is set.
            PlanChanged = true;
            // Without a chain mode only this row is redrawn.
            if (BtnDouki.Checked == false && BtnChousei.Checked == false && BtnGyakuten.Checked == false)
            {
                ClearRow(plan);
                SetRow((SlipTable)MainData, plan.Cell.RowIndex, plan.JCode, plan.KanbanNumber, ref skipWarn, false);
                return;
            }

            // The neighbour walks mirror CheckChain's conditions. Each neighbour's shift starts as
            // this plan's shift and is recomputed by CalcShift from the plan's NDate moved by
            // -shift. Under BtnChousei or BtnGyakuten every neighbour is visited, even with shift
            // 0.
            if (direction <= 0 || (!first && shift > 0 && BtnChousei.Checked))
            {
                if (plan.MaeList != null)
                {
                    foreach (ScheduleCell mae in plan.MaeList)
                    {
                        tonariShift = shift;
                        tonariDate = UiMessages.GetOiageDate(plan.NDate, -shift, plan.CaleN, plan.DoSeiban, true, out caleFound, true);
                        if (BtnChousei.Checked || BtnGyakuten.Checked )
                        {
                            CalcShift(plan, plan.IdouMaeColIndex, tonariDate, mae, true, ref tonariShift);
                        }
                        //コードB4057 開始
                        if (BtnChousei.Checked || BtnGyakuten.Checked || tonariShift != 0)
                        {
                            MovePlan(mae, tonariShift, -1, true, plan);
                        }
                        //コードB4057 終了
                    }
                }
            }
            // AtoList side, with the same per-neighbour recomputation.
            if (direction > 0 || (!first && shift < 0 && BtnChousei.Checked))
            {
                if (plan.AtoList != null)
                {
                    foreach (ScheduleCell ato in plan.AtoList)
                    {
                        tonariShift = shift;
                        tonariDate = UiMessages.GetOiageDate(plan.NDate, -shift, plan.CaleN, plan.DoSeiban, true, out caleFound, true);
                        if (BtnChousei.Checked || BtnGyakuten.Checked )
                        {
                            CalcShift(plan, plan.IdouMaeColIndex, tonariDate, ato, false, ref tonariShift);
                        }
                        //コードB4057 開始
                        if (BtnChousei.Checked || BtnGyakuten.Checked || tonariShift != 0)
                        {
                            MovePlan(ato, tonariShift, 1, true, plan);
                        }
                        //コードB4057 終了
                    }
                }

                // After the AtoList side, the plan's MaeList is visited as well, skipping the side
                // the move came from. Without BtnGyakuten that means any mae whose name differs
                // from fromPlan's. With BtnGyakuten a mae is visited only when fromPlan exists and
                // differs in name from both that mae and this plan.
                if (plan.MaeList != null)
                {
                    foreach (ScheduleCell mae in plan.MaeList)
                    {
                        if ((BtnGyakuten.Checked == false && (fromPlan == null || fromPlan.DisplayText != mae.DisplayText)) ||
                            (BtnGyakuten.Checked == true && fromPlan != null && fromPlan.DisplayText != mae.DisplayText && fromPlan.DisplayText != plan.DisplayText))     //コードC170
                        {
                            tonariShift = shift;
                            tonariDate = UiMessages.GetOiageDate(plan.NDate, -shift, plan.CaleN, plan.DoSeiban, true, out caleFound, true);
                            if (BtnChousei.Checked || BtnGyakuten.Checked )
                            {
                                CalcShift(plan, plan.IdouMaeColIndex, tonariDate, mae, true, ref tonariShift);
                            }
                            //コードB4057 開始
                            if (BtnChousei.Checked || BtnGyakuten.Checked || tonariShift != 0)
                            {
                                MovePlan(mae, tonariShift, -1, true, plan);
                            }
                            //コードB4057 終了
                        }                        
                    }
                }
            }
            // The row is redrawn last, after the neighbours, from the NewDate text written above.
            ClearRow(plan);
            SetRow((SlipTable)MainData, plan.Cell.RowIndex, plan.JCode, plan.KanbanNumber, ref skipWarn, false);
        }

        /// <summary>
        /// Handles a reversal found by CalcShift. The message depends on the neighbour's DoSeiban
        /// kind (in fb_SeibanSet, 4 or 0) and on the sign of sa. Action actionCancel calls
        /// Err.CancelProc with the message. Otherwise the user is asked, unless an earlier YesToAll
        /// cleared askReverse: Yes continues, and YesToAll continues and stops further questions.
        /// </summary>
        public void CheckHowGyakutennSeiban(ScheduleCell pln , ScheduleCell tonari, ref int sa, int dousa)
        {
            string tbe = "";
            string tf = MessageTranslator.TransMsg(35799);
            string tg = MessageTranslator.TransMsg(35801) + "\r\n" + MessageTranslator.TransMsg(1612) + pln.DisplayText + "\r\n" + MessageTranslator.TransMsg(35802) + "\r\n" + MessageTranslator.TransMsg(1612) + tonari.DisplayText;
            if (TextExtensions.In(tonari.DoSeiban, AppGlobals.fb_SeibanSet))
            {
                if (sa < 0)
                {
                    tbe = MessageTranslator.TransMsg(35803);
                }
                else
                {
                    tbe = MessageTranslator.TransMsg(35804);
                }
            }
            else if (tonari.DoSeiban == 4)
            {
                if (sa < 0)
                {
                    tbe = MessageTranslator.TransMsg(35805);
                }
                else
                {
                    tbe = MessageTranslator.TransMsg(35804);
                }
            }
            else if (tonari.DoSeiban == 0)
            {
                if (sa < 0)
                {
                    tbe = MessageTranslator.TransMsg(35806);
                }
                else
                {
                    tbe = MessageTranslator.TransMsg(35807);
                }
            }

            if (dousa == actionCancel)
            {
                AppStartup.Err.CancelProc(tbe + MessageTranslator.TransMsg(35809) + "\r\n" + MessageTranslator.TransMsg(29786) + "\r\n\r\n" + tg);
            }
            else
            {
                if (askReverse == false) return;

                switch (UiMessages.MsgBtns(MessageTranslator.TransMsg(35810) + "\r\n" + tbe + tf + "\r\n\r\n" + tg + "\r\n\r\n" +
                    MessageTranslator.TransMsg(37852) + "\r\n" +
                    MessageTranslator.TransMsg(360) + "\r\n\r\n" +
                    MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(3770) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(22864) + "\r\n" +
                    MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(33116) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37853) + "\r\n" +
                    MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(31651) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37854) + "\r\n\r\n" +
                    MessageTranslator.TransMsg(35813) + "\r\n" +
                    "[" + AppStartup.FileLib.fcDateChange.ParentFunc.Text + "]-[" + AppStartup.Pipeline.HowPSumiBSeiban.ParentFnc.Text + "]", new DialogButton[] { DialogButton.Cancel, DialogButton.YesToAll, DialogButton.Yes }))
                {
                    case DialogButton.Yes: askReverse = true; break;
                    case DialogButton.YesToAll: askReverse = false; break;
                    // Any answer other than Yes or YesToAll, including closing the dialog, zeroes
                    // sa and calls CancelProc.
                    default: askReverse = true; sa = 0; AppStartup.Err.CancelProc(tbe + tf + MessageTranslator.TransMsg(35816)); break;
                }
            }

        }

        /// <summary>
        /// Asks before moving a plan whose DDate is set when the HowPSumi setting for its DoSeiban
        /// kind is 2; a setting of 1 is refused earlier by CanMovePlan. The details shown come from
        /// ScheduleCell.ScheduleData at its current record. Yes and YesToAll return true, and
        /// YesToAll also stops later questions; any other answer returns false.
        /// </summary>
        public bool CheckHowPSumiSeiban(ScheduleCell pln)
        {
            bool result = true;
            if (!askFinished) return result;
            if (TextExtensions.isNotNull(pln.DDate))
            {
                if ((pln.DoSeiban == 2 && TextExtensions.In(SystemSettings.HowPSumiBSeiban, new int[] { 2 })) ||
                                 (pln.DoSeiban == 1 && TextExtensions.In(SystemSettings.HowPSumiFSeiban, new int[] { 2 })) ||
                                 (pln.DoSeiban == 4 && TextExtensions.In(SystemSettings.HowPSumiSSeiban, new int[] { 2 })) ||
                                 (pln.DoSeiban == 0 && TextExtensions.In(SystemSettings.HowPSumiFMRP, new int[] { 2 })))
                {
                    switch (UiMessages.MsgBtns(MessageTranslator.TransMsg(36002) + "\r\n" +
                        MessageTranslator.TransMsg(1739) + "=" + ScheduleCell.ScheduleData.Code + "  " +
                        MessageTranslator.TransMsg(1740) + "=" + ScheduleCell.ScheduleData.Name + "  " +
                        MessageTranslator.TransMsg(1916) + "=" + ScheduleCell.ScheduleData.Bumo + "  " +
                        MessageTranslator.TransMsg(13968) + "=" + ScheduleCell.ScheduleData.Vendor + "  " +
                        MessageTranslator.TransMsg(3227) + "=" + ScheduleCell.ScheduleData.KeyVolume.ToString() + "  " +
                        MessageTranslator.TransMsg(3226) + "=" + ScheduleCell.ScheduleData.POrder + "  " +
                        MessageTranslator.TransMsg(2278) + "=" + ScheduleCell.ScheduleData.ProcessBranch.ToString() + "\r\n" +
                        MessageTranslator.TransMsg(36003) + "\r\n\r\n" +
                        MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(3770) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37855) + "\r\n" +
                        MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(33116) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37853) + "\r\n" +
                        MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(31651) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37854) + "\r\n\r\n" +
                        MessageTranslator.TransMsg(36368) + "\r\n" +
                        "[" + AppStartup.FileLib.fcDateChange.ParentFunc.Text + "]-[" + AppStartup.Pipeline.HowPSumiBSeiban.ParentFnc.Text + "]", new DialogButton[] { DialogButton.Cancel, DialogButton.YesToAll, DialogButton.Yes }))
                    {
                        case DialogButton.Yes: askFinished = true; result = true; break;
                        case DialogButton.YesToAll: askFinished = false; result = true; break;
                        default: askFinished = true; result = false; break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies a drop. It ignores frozen columns, columns outside 0..calendarDays and a drop on
        /// the drag's own column, refuses while any filter or search is active, and asks
        /// CheckHowPSumiSeiban. The shift is the negated IdouNissuuHoliday under BtnDouki or the
        /// negated IdouNissuuHolidayForGnt under BtnChousei or BtnGyakuten, and 0 otherwise.
        /// CheckChain and then MovePlan run on the parent plan under BtnDouki, or on the dragged
        /// plan otherwise. Errors are shown; dragDate is cleared either way.
        /// </summary>
        void On_dgv_DragDrop(object sender, DragEventArgs e)
        {
            HideDragBar();//コードB4068
            if (e.Data.GetDataPresent(typeof(string)))
            {
                try
                {
                    dragPoint.X = e.X;  //マウスのあるx座標を返す
                    dragPoint.Y = e.Y;
                    dragPoint = dgv.PointToClient(dragPoint);
                    int col, row;
                    dgv.Point2Index(dragPoint.X, dragPoint.Y, out col, out row);
                    if (col < dgv.FirstDisplayedScrollingColumnIndex)   //コードB4069
                    {
                        return;
                    }

                    // Stays "ErrDate" for the diagnostic message below when the column lies
                    // outside the date range.
                    string date = "ErrDate";
                    //コードB4560 開始
                    movedKeys.Clear();
                    //コードB4560 終了
                    if (GetCaleNum(col) >= 0  && GetCaleNum(col) <= calendarDays )
                    {
                        if ( dragColumn - col == 0 )
                        {
                            return;
                        }
                        else
                        {

                            // Moves are refused while the main grid is filtered or searched, with
                            // a message listing what to clear.
                            if (MainDh.BtnDo.Checked || MainDh.SearchPanel.BtnDo.Checked || MainDh.FilterAri)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(45754) +"\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(45755) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(45756) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(45757));
                                return;
                            }
                            if (!CheckHowPSumiSeiban(dragPlan))
                            {
                                return;
                            }

                            // Target date of the drop column.
                            date = GetDateGnt(GetCaleNum(col));
                            int shift = 0;
                            if (BtnDouki.Checked)
                            {
                                shift = -(int)UiMessages.IdouNissuuHoliday(dragDate, date, dragPlan.CaleN, true);
                            }
                            else if (BtnChousei.Checked || BtnGyakuten.Checked )
                            {
                                shift = -(int)UiMessages.IdouNissuuHolidayForGnt(dragDate, date, dragPlan.CaleN);
                            }
                            // BtnDouki moves the whole structure from its parent. The lvl prefix
                            // up to ':' finds the parent row, which must also pass
                            // CheckHowPSumiSeiban and must have a bar on the grid.
                            if (BtnDouki.Checked)
                            {
                                levelLength = MainData.GetStr("lvl", dragPlan.Cell.RowIndex).IndexOf(":");
                                if (levelLength < 0) levelLength = AppGlobals.RowNumLenOyaForWithku;
                                ScheduleCell oya = GetPlanByLevel(TextExtensions.Substr(MainData.GetStr("lvl", dragPlan.Cell.RowIndex), 0, levelLength));
                                if (!CheckHowPSumiSeiban(oya))
                                {
                                    return;
                                }
                                if (oya.Cell == null)
                                {
                                    UiMessages.MsgS(MessageTranslator.TransMsg(36644));
                                    return;
                                }
                                CheckChain(oya, shift, 0, false);
                                MovePlan(oya, shift, 0, false, null);
                            }
                            else
                            {
                                // Direction equals the shift, so its sign picks the MaeList or
                                // AtoList side.
                                CheckChain(dragPlan, shift, shift, false);
                                MovePlan(dragPlan, shift, shift, false, null);
                            }


                            // The drop cell becomes current.
                            dgv.CurrentCell = dgv[col, row];
                        }
                    }
                    else
                    {
                        // A drop outside the date range only shows the date text, the column and
                        // the calendar number.
                        Msg(date + " dCol=" + col.ToString() + " CaleNum=" + GetCaleNum(col).ToString());
                    }
                }
                catch (Exception ex)
                {
                    AppStartup.Err.Show("", ex);
                }
            }
            dragDate = "";
        }

        /// <summary>
        /// Leaving the grid hides the marker; dragDate stays set until MouseUp or the end of a
        /// drop.
        /// </summary>
        void On_dgv_DragLeave(object sender, EventArgs e)
        {
            HideDragBar();//コードB4068
        }

        /// <summary>
        /// Clears dragDate, so a later DragOver without a new drag does nothing.
        /// </summary>
        private void On_dgv_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            HideDragBar();
            dragDate = "";
        }
        
        //コードB4069 開始
        int FindParentRow(string pOrder, int pEda, int row, bool after)
        {
            // Finds a row of the given order and branch with KBAN 0: the first such row after row,
            // or before it when after is false, in the order Select returns them. Returns -1 when
            // there is none.
            DataRow[] rows = MainData.Table.Select("PORDER=" + SqlHelper.MojiInsS(pOrder) + " and PEDA=" + pEda.ToString() + " and KBAN=0");
            if (rows.Length != 0)
            {
                for (int pi = 0; pi < rows.Length; pi++)
                {
                    int index = MainData.Table.Rows.IndexOf(rows[pi]);
                    if (after && index > row)
                    {
                        return index;
                    }
                    else if (!after && index < row)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds the next lower process with the same order, branch and JCODE: KBAN above 0 and,
        /// when kBan is not 0, below kBan, sorted by KBAN descending, taking the first one after
        /// (or before) row. E.g. kBan 30 with KBAN 10 and 20 present returns the row of 20, and
        /// kBan 0 returns the highest KBAN.
        /// </summary>
        int FindPrevProcessRow(string pOrder, int pEda, int row, string jCode, int kBan , bool after)
        {
            string kBanStr = "";
            if (kBan == 0)
            {
                kBanStr = " and KBAN > 0";
            }
            else
            {
                kBanStr = " and KBAN > 0 and KBAN < " + kBan.ToString();
            }
            DataRow[] rows = MainData.Table.Select("PORDER=" + SqlHelper.MojiInsS(pOrder) + " and PEDA=" + pEda.ToString() + " and JCODE=" + SqlHelper.MojiInsS(jCode) + kBanStr, "KBAN desc");
            if (rows.Length != 0)
            {
                for (int pi = 0; pi < rows.Length; pi++)
                {
                    int index = MainData.Table.Rows.IndexOf(rows[pi]);
                    if (after && index > row)
                    {
                        
                        return index;
                    }
                    else if (!after && index < row)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }
        //コードB4069 終了

        void MenuChangePDate_Click(object sender, EventArgs e)
        {
            // Toggles the start-date panel for the current bar cell, only when MainDh is active.
            // On opening, the plan goes into CalePDate.Tag for ApplyPDate, and the calendar is set
            // from the first eight characters of the plan's PDate, parsed as yyyyMMdd.
            if (ActiveDh != MainDh ) return;
            
            ScheduleCell Plan = null;
            if (dgv.CurrentCell != null && dgv.CurrentCell.Tag != null && dgv.CurrentCell.Tag is ScheduleCell)
            {
                Plan = (ScheduleCell)dgv.CurrentCell.Tag;
            }
            dPnlPDate.Switch();
            if (dPnlPDate.Visible)
            {
                dPnlPDate.Focus();
                dPnlPDate._HeaderText = MessageTranslator.TransMsg(36007);
                CalePDate.Tag = Plan;
                string dateStr = TextExtensions.Substr(Plan.PDate, 0, 8);
                string format = "yyyyMMdd";
                DateTime pDate = DateTime.ParseExact(dateStr, format, null);
                CalePDate.SetDate(pDate);
            }
        }

        public void On_CalePDate_DateSelected(object sender, DateRangeEventArgs e)
        {            
            // Selecting a day applies it at once.
            ApplyPDate(null, null);
        }

        /// <summary>
        /// Sets only the start date of the plan held in CalePDate.Tag; its nDate and neighbours
        /// stay unchanged. The selected day becomes yyyyMMdd followed by "1" and is compared with
        /// the plan's NDate as text, and without a pending edit the current dates become the
        /// originals. A day after NDate is refused: the calendar returns to the current pDate and
        /// the row is redrawn. Otherwise the new NewDate text is written, PlanChanged set and the
        /// row redrawn. skipWarn starts true, so SetRow never asks here.
        /// </summary>
        void ApplyPDate(object sender, EventArgs e)
        {
            string selectedDate = CalePDate.SelectionStart.ToString("yyyyMMdd") + "1";
            ScheduleCell plan = CalePDate.Tag as ScheduleCell;
            string pDate, nDate, orgPDate, orgNDate;
            bool skipWarn = true;
            GetRowDates(plan.Cell.RowIndex, out pDate, out nDate, out orgPDate, out orgNDate);
            if (TextExtensions.isNull(orgPDate) && TextExtensions.isNull(orgNDate))
            {
                orgPDate = pDate;
                orgNDate = nDate;
            }


            if (plan.NDate.CompareTo(selectedDate) < 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41766));
                CalePDate.SetDate(DateTime.ParseExact(TextExtensions.Substr(pDate, 0, 8), "yyyyMMdd", null));
                ClearRow(plan);
                SetRow((SlipTable)MainData, plan.Cell.RowIndex, plan.JCode, plan.KanbanNumber, ref skipWarn, false);
                return;
            }

            pDate = selectedDate;
            MainDh.Grid.SetGrid("NewDate", plan.Cell.RowIndex, pDate + "," + nDate + "," + orgPDate + "," + orgNDate);
            PlanChanged = true;
            ClearRow(plan);
            SetRow((SlipTable)MainData, plan.Cell.RowIndex, plan.JCode, plan.KanbanNumber, ref skipWarn, false);
        }

        /// <summary>
        /// BtnLeft moves the selected start day one day back and BtnMigi one day forward, and the
        /// result is applied. SetDate does not raise DateSelected, hence the explicit ApplyPDate.
        /// </summary>
        void On_BtnKizonN_Click(object sender, EventArgs e)
        {
            int te;
            if (sender == BtnLeft)
            {
                te = -1;
            }
            else
            {
                te = 1;
            }
            CalePDate.SetDate(CalePDate.SelectionStart.AddDays(te));
            ApplyPDate(null, null);
        }

        /// <summary>
        /// Returns the start date to the stored PDATE of the plan's record, ignoring the pending
        /// NewDate, and applies it through ApplyPDate, which writes it as a pending edit.
        /// </summary>
        void BtnModosu_Click(object sender, EventArgs e)
        {
            ScheduleCell Plan = CalePDate.Tag as ScheduleCell;

            string dateStr = TextExtensions.Substr(MainData.GetStr("PDATE", Plan.Cell.RowIndex), 0, 8);
            string format = "yyyyMMdd";
            DateTime pDate = DateTime.ParseExact(dateStr, format, null);
            CalePDate.SetDate(pDate);
            
            ApplyPDate(null, null);
        }
                
        /// <summary>
        /// Returns the first ScheduleCell found in the row's date cells, or a new ScheduleCell when
        /// the row has no bar; callers check Cell for null before using the result.
        /// </summary>
        ScheduleCell GetRowPlan(int row)
        {
            for (int i = 1; i <= calendarDays; i++)
            {
                if (dgv[ToColumn(i), row].Tag != null && dgv[ToColumn(i), row].Tag is ScheduleCell)
                {
                    return (ScheduleCell)dgv[ToColumn(i), row].Tag;
                }
            }
            return new ScheduleCell();
        }
        
        /// <summary>
        /// Returns the plan of the first MainData row whose lvl equals the text, or a new
        /// ScheduleCell when no row matches.
        /// </summary>
        ScheduleCell GetPlanByLevel(string lvl)
        {
            DataRow[] rows = MainData.Table.Select("lvl=" + SqlHelper.MojiInsS (lvl));
            if (rows.Length != 0)
            {
                int index = MainData.Table.Rows.IndexOf(rows[0]);
                return GetRowPlan(index);
            }
            return new ScheduleCell();
        }

        /// <summary>
        /// Links plans through MaeList and AtoList and draws the links. Lists are built once per
        /// plan object, so a non-null MaeList means the plan is already linked. With
        /// followProcesses it chains lower KBAN processes of the same order and JCODE. It then
        /// reads this order's parent orders (IPORDER, IEDA) from the hiki table and links each
        /// parent's KBAN-0 row after this row as a mae. Each such parent is linked recursively,
        /// with its lower processes chained too, and DrawChain finally runs for every mae.
        /// </summary>
        void BuildChain(ref ScheduleCell plan, bool followProcesses = false )
        {
            if (plan.Cell == null)
            {
                return;
            }

            if (plan.MaeList == null)
            {
                plan.MaeList = new List<ScheduleCell>();
                if (plan.AtoList == null)
                {
                    plan.AtoList = new List<ScheduleCell>();
                }

                string PO = MainData.GetStr("PORDER", plan.Cell.RowIndex);
                int PE = MainData.GetInt("PEDA", plan.Cell.RowIndex);
                
                if( followProcesses && TextExtensions.isNotNull(plan.JCode) )
                {
                    // Each step asks for the next KBAN below the current one, so the walk ends.
                    // E.g. a KBAN-0 plan with later rows of KBAN 30, 20 and 10 links 30, then 20,
                    // then 10.
                    int Num = -1; 
                    ScheduleCell Mae = plan;
                    do
                    {
                        Num = FindPrevProcessRow(PO, PE, plan.Cell.RowIndex, Mae.JCode, Mae.KanbanNumber, true);
                        if (TextExtensions.isNull(Mae.MaeList)) Mae.MaeList = new List<ScheduleCell>();

                        if( Num > -1 )
                        {
                            ScheduleCell Plan = GetRowPlan(Num);
                            if (Plan.AtoList == null)
                            {
                                Plan.AtoList = new List<ScheduleCell>();
                            }
                            Mae.MaeList.Add(Plan);
                            Plan.AtoList.Add(Mae);
                            Mae = Plan;
                        }
                    }
                    while (Num > -1);
                }
                // HikiTable query: one result row per parent order of this order and branch.
                HikiTable hiki = new HikiTable();

                string sql = "select IPORDER,IEDA from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(PO, PE, "");
                if (hiki.GetSQL(sql, false))
                {
                    do
                    {
                        int parentRow = FindParentRow(hiki.iPOrder, hiki.iEda, plan.Cell.RowIndex, true);
                        if (parentRow >= 0) {
                            ScheduleCell mae = GetRowPlan(parentRow);
                            if (mae.Cell != null)
                            {
                                if (mae.AtoList == null)
                                {
                                    mae.AtoList = new List<ScheduleCell>();
                                }
                                // The link is recorded on both plans, and the parent is then built
                                // recursively without followProcesses.
                                mae.AtoList.Add(plan);
                                if (mae.Cell.Tag != mae)
                                {
                                    UiMessages.MsgS("mae.Cell.Tag != mae");
                                }
                                //コードB4069 開始
                                BuildChain(ref mae);
                                //コードB4069 終了
                                plan.MaeList.Add(mae);
                                if (TextExtensions.isNotNull(mae.JCode))
                                {
                                    int phy = parentRow;
                                    ScheduleCell mma = mae;
                                    do
                                    {

                                        phy = FindPrevProcessRow(hiki.iPOrder, hiki.iEda, plan.Cell.RowIndex, mma.JCode, mma.KanbanNumber, true);
                                        if (TextExtensions.isNull(mma.MaeList)) mma.MaeList = new List<ScheduleCell>();
                                        if (phy > -1)
                                        {
                                            ScheduleCell phy2 = GetRowPlan(phy);
                                            if (phy2.AtoList == null)
                                            {
                                                phy2.AtoList = new List<ScheduleCell>();
                                            }
                                            mma.MaeList.Add(phy2);
                                            phy2.AtoList.Add(mma);

                                            mma = phy2;

                                        }
                                    }
                                    while (phy > -1);
                                }
                            }
                        }
                    }
                    while (hiki.Next());
                    if( plan.Cell.Tag != plan )
                    {
                        UiMessages.MsgS("Plan.Cell.Tag = Plan");
                    }
                }
            }
            // Links are drawn from this plan back along MaeList.
            if (plan.MaeList != null && plan.MaeList.Count > 0)
            {
                foreach (ScheduleCell tonari in plan.MaeList)
                {
                    DrawChain(tonari, plan, true);
                }
            }
        }

        /// <summary>
        /// Draws one link line straight onto dgv through CreateGraphics, so it is not kept: the
        /// next repaint of those cells erases it. The line runs from mae's end cell to ato's start
        /// cell, both resolved from the rows' current dates. It is skipped when either end lies off
        /// the date columns or either cell is scrolled out of view. The line is red when forward is
        /// true and blue otherwise.
        /// </summary>
        public void DrawChain(ScheduleCell mae, ScheduleCell ato, bool forward )
        {
            string maePDate, maeNDate, maeOrgPDate, maeOrgNDate;
            GetRowDates(mae.Cell.RowIndex, out maePDate, out maeNDate, out maeOrgPDate, out maeOrgNDate);
            int maeEndCol = DateToColumn(maeNDate);
            int maeStartCol = DateToColumn(maePDate);
            if (maeEndCol < FixColsV || dgv.ColumnCount <= maeEndCol)
            {
                return;
            }

            string atoPDate, atoNDate, atoOrgPDate, atoOrgNDate;
            GetRowDates(ato.Cell.RowIndex, out atoPDate, out atoNDate, out atoOrgPDate, out atoOrgNDate);
            int atoEndCol = DateToColumn(atoNDate);
            int atoStartCol = DateToColumn(atoPDate);
            if (atoStartCol < FixColsV || dgv.ColumnCount <= atoStartCol)
            {
                return;
            }

            int lineWidth = SystemSettings.LineWidthOfGnt;
            DataGridViewCell d1 = mae.Cell;
            DataGridViewCell d2 = ato.Cell;


            // nnn is the gap between ato's computed end column and its stored Cell, 0 when SetRow
            // placed Cell on nDate's column; the line's ato end is the start column shifted by
            // that gap.
            int nnn = atoEndCol - d2.ColumnIndex;
            if (dgv.ColumnCount <= (atoStartCol + nnn))
            {
                return;
            }
            d2 = dgv[(atoStartCol + nnn), d2.RowIndex];
            if (d1 == null || d2 == null)
            {
                return;
            }

            Graphics g = dgv.CreateGraphics();
            Rectangle r1 = dgv.GetCellDisplayRectangle(d1.ColumnIndex, d1.RowIndex, true);
            Rectangle r2 = dgv.GetCellDisplayRectangle(d2.ColumnIndex, d2.RowIndex, true);

            // Left above 0 on both rectangles means both cells are displayed.
            if (r1.Left > 0 && r2.Left > 0)
            {


                int x1 , x2;
                // Left to right, the line joins mae's right edge to ato's left edge; otherwise it
                // joins the two cell centres.
                if (r1.Left < r2.Left)
                {
                    x1 = r1.Right - 4;
                    x2 = r2.Left + 2;
                }
                else
                {
                    x1 = r1.Left + r1.Width / 2;
                    x2 = r2.Left + r2.Width / 2;
                }

                int y1, y2;
                // Vertically the line leaves from the facing edges, 3 pixels inside, or from the
                // middles when both cells are on the same row. On a furikae mae it starts half a
                // cell lower, in the bottom strip.
                if (r1.Top > r2.Top)
                {
                    y1 = r1.Top + 3;
                    y2 = r2.Bottom - 3;
                }
                else if (r1.Top < r2.Top)
                {
                    y1 = r1.Bottom - 3;
                    y2 = r2.Top + 3;
                }
                else
                {
                    y1 = r1.Top + r1.Height / 2;
                    y2 = r2.Top + r2.Height / 2;
                }
                //コードB4068 開始
                if (mae.isFurikae) y1 = y1 + r1.Height / 2;
                //コードB4068 終了
                Color lineColor;
                if (forward)
                {
                    lineColor = Color.Red;
                }
                else 
                {
                    lineColor = Color.Blue;
                }

                using (System.Drawing.Pen linePen = new System.Drawing.Pen(lineColor, lineWidth))
                {
                    g.DrawLine(linePen, x1, y1, x2, y2);
                }
            }
            // While forward, the walk goes back along mae.MaeList. When forward is false, or mae's
            // MaeList is null, the walk continues along ato.AtoList with forward false.
            if (forward && mae.MaeList != null)
            {
                foreach (ScheduleCell tonari in mae.MaeList)
                {
                    DrawChain(tonari, mae, true);
                }
            }
            else if (ato.AtoList != null)
            {
                foreach (ScheduleCell tonari in ato.AtoList)
                {
                    DrawChain(ato, tonari, false);
                }
            }
        }

        /// <summary>
        /// Clears slip and fills it from MainData's current record, so CurrentIndex must point at
        /// the intended row first. PSumi and DDate are added only when MakeRespDenp is on, and
        /// Hokan only when DoMultiplicity is in NextBumoSet; the filled slip is returned.
        /// </summary>
        TSlipRc CopySlip(ref TSlipRc slip)
        {
            slip.Clear();
            slip.Seiban = MainData.Seiban;
            slip.BEda = MainData.BEda;
            slip.POrder = MainData.POrder;
            slip.PEda = MainData.ProcessBranch;
            slip.KBan = MainData.BatchNumber;
            slip.Code = MainData.Code;
            slip.VCode = MainData.VCode;
            slip.PDate = MainData.PDate;
            slip.NDate = MainData.NDate;
            slip.BDate = MainData.BDate;
            slip.KVol = MainData.KeyVolume;
            slip.TJitu = MainData.ActualQuantity;
            slip.DoSeiban = MainData.DoSeiban;
            slip.DoRirekiOya = MainData.DoRirekiOya;
            slip.DoRirekiKo = MainData.DoRirekiKo;
            slip.LinkSlip = MainData.LinkSlip;
            slip.JCode = MainData.JCode;
            slip.WCode = MainData.WCode;
            slip.Bumo = MainData.Bumo;
            //コードB3866 開始
            slip.Vendor = MainData.Vendor;
            //コードB3866 終了
            slip.NextBumo = MainData.NextBumo;
            slip.YDate = MainData.YDate;
            slip.DoFukusuu = MainData.DoMultiplicity;
            slip.Price = MainData.Price;
            if (SystemSettings.MakeRespDenp)
            {
                slip.PSumi = MainData.PSumi;
                slip.DDate = MainData.DDate;
            }
            if (TextExtensions.In(slip.DoFukusuu, AppGlobals.NextBumoSet))
            {
                slip.Hokan = MainData.Hokan;
            }
            return slip;
        }

        /// <summary>
        /// Saves pending moves, only while BtnHanei is red and after confirmation. Each row with
        /// NewDate text is saved once per order, branch and KBAN, in its own transaction with the
        /// row locked. When the stored PDATE and NDATE no longer equal the loaded ones, the row is
        /// skipped and listed. Otherwise MentSlip recalculates the slip with automatic approval
        /// suppressed, and the row is written, logged and its NewDate cleared. Skipped rows trigger
        /// a reload and a message.
        /// </summary>
        void On_BtnKanriHanei_Click(object sender, EventArgs e)
        {
            //コードB4069 開始

            if (BtnHanei.ForeColor != System.Drawing.Color.Red) return;
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33462), null)) return;

            TSlipRc pte = new TSlipRc();
            TSlipRc pti = new TSlipRc();
            AlneNix.SlipProcessor slipProcessor = new AlneNix.SlipProcessor(SystemSettings);

            // SlipKey is a struct, so Contains on these lists compares POrder, PEda and KBan by
            // value.
            SlipKey key = new SlipKey();
            List<SlipKey> doneKeys = new List<SlipKey>();
            List<SlipKey> changedKeys = new List<SlipKey>();

            MainData.First();
            string tmpDate1, tmpDate2;            
            string respStr = "";
            string noteStr = "";
            string approveStr = "";
            bool approved = false;
            string tmpstr;
                        
            // Walks the data-grid rows; CurrentIndex = row below relies on grid row i being record
            // i.
            for (int row = 0; row < MainDh.Grid.Rows.Count; row++)
            {                
                tmpstr = MainDh.Grid.GetGridStr("NewDate", row, true);
                if (!TextExtensions.isNull(tmpstr))
                {
                    try
                    {
                        // The progress counter starts for each row, and finally stops it, also
                        // when continue skips the row.
                        AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(7098));                        
                        tmpDate1 = UiMessages.CutStr(ref tmpstr);
                        tmpDate2 = UiMessages.CutStr(ref tmpstr);
                        MainData.CurrentIndex = row;
                        key.POrder = MainData.POrder;
                        key.PEda = MainData.ProcessBranch;
                        key.KBan = MainData.BatchNumber;
                        // A key already handled is skipped, so each process is saved once.
                        if (doneKeys.Contains(key))
                        {
                            continue;
                        }
                        doneKeys.Add(key);

                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(7098), true);
                        SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);
                        pti = CopySlip(ref pte);
                        // When no slip of this key still has the loaded PDATE and NDATE, the
                        // record has changed since loading: the key is listed, the transaction
                        // ended and the row left unsaved.
                        if (SqlHelper.GetInt("select count(*) from " + AppStartup.SlipTbl +
                            " where " + SqlHelper.MakePOrderEKStr(pte.POrder, pte.PEda, pte.KBan, "") +
                            " and PDATE=" + SqlHelper.MojiIns(pte.PDate) +  
                            " and NDATE=" + SqlHelper.MojiIns(pte.NDate)
                            ) == 0)
                        {
                            if (!changedKeys.Contains(key))
                            {
                                changedKeys.Add(key);
                            }
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(7098));
                            continue;
                        }

                        // Only the first two NewDate fields are applied; the original dates are
                        // not written.
                        pti.PDate = tmpDate1;
                        pti.NDate = tmpDate2;
                        //コードB4655 開始
                        AppGlobals.SkipAutoApprove = true;
                        //コードB4655 終了
                        slipProcessor.MentSlip(null, null, pte, ref pti, ref memoryRecord, TMentHost.Yes, true, true, false, false, true, false, false, false, true);
                        //コードB4655 開始
                        AppGlobals.SkipAutoApprove = false;
                        //コードB4655 終了

                        MainData.YDate = pti.YDate;
                        // YDATE and PDATE are taken from the slip MentSlip produced.
                        MainData.PDate = pti.PDate;
                        noteStr = "";
                        approveStr = "";
                        // A changed NDATE prepends a note with the old date to SYSNOTE, cut to
                        // 1000 characters; this must run before MainData.NDate is overwritten
                        // below. The approval fields are copied onto both slips, and AutoApprove
                        // may yield new ones, which are then written too.
                        if (MainData.NDate != pti.NDate)
                        {
                            noteStr = ",SYSNOTE= " + SqlHelper.MojiIns(UiMessages.CutStr(MessageTranslator.TransMsg(35707) + UiMessages.ShowDateFormat(MainData.NDate) + "\r\n" + MainData.SysNote, 1000));
                            pte.ApproveKey = MainData.ApproveKey;
                            pte.Approver = MainData.Approver;
                            pte.ApproveDate = MainData.ApproveDate;

                            pti.ApproveKey = MainData.ApproveKey;
                            pti.Approver = MainData.Approver;
                            pti.ApproveDate = MainData.ApproveDate;
                            if (slipProcessor.AutoApprove(SqlHelper.GetGku(MainData.Vendor, true), MainData.DoMultiplicity, pte, ref pti, ref approved, true))
                            {
                                approveStr = ",APPROVEKEY=" + SqlHelper.MojiIns(pti.ApproveKey) +
                                    ",APPROVEDATE=" + SqlHelper.MojiIns(pti.ApproveDate) +
                                    ",APPROVER=" + SqlHelper.MojiIns(pti.Approver);
                            }
                        }

                        MainData.NDate = pti.NDate;

                        // With MakeRespDenp, DDATE and PSUMI are written as well; otherwise
                        // respStr stays empty.
                        if (SystemSettings.MakeRespDenp)
                        {
                            MainData.DDate = pti.DDate;
                            MainData.PSumi = pti.PSumi;
                            respStr = ",DDATE=" + SqlHelper.MojiIns(pti.DDate) + ",PSUMI=" + SqlHelper.MojiIns(pti.PSumi);
                        }

                        // One UPDATE per key writes the dates, any note, response and approval
                        // parts, and the input date.
                        SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set YDATE=" + SqlHelper.MojiIns(pti.YDate) + ",PDATE=" + SqlHelper.MojiIns(pti.PDate) + ",NDATE=" + SqlHelper.MojiIns(pti.NDate) + noteStr + respStr + approveStr + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, ""));
                        MainDh.Grid.SetGrid("NewDate", row, "");
                        ((SlipTable)MainData).InsertLogATrn(pte, pti, TDMode.Modi, false);

                        //親情報を更新する
                        if (TextExtensions.isNotNull(MainDh.Database.Seiban))
                        {
                            // For a loaded seiban with HLEVEL 3, the project record of this order
                            // at RBAN 0 is reworked through MentProjBySlip with a single entry.
                            if (3 == SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(MainDh.Database.Seiban, MainDh.Database.BEda, "")))
                            {
                                allocationManager.MentRcList.Clear();
                                AllocationManager.TMentRc tmp = new AllocationManager.TMentRc();
                                int jEda = SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl +
                                             " where " + SqlHelper.MakeSeibEStr(MainDh.Database.Seiban, MainDh.Database.BEda, "") + " and RBAN=0" +
                                             " and PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString());
                                tmp.Seiban = MainDh.Database.Seiban;
                                tmp.BEda = MainDh.Database.BEda;
                                tmp.JEda = UiMessages.ConvI(jEda);
                                allocationManager.MentRcList.Add(tmp);
                                allocationManager.MentProjBySlip(allocationManager.MentRcList[0].Seiban, allocationManager.MentRcList[0].BEda, allocationManager.MentRcList[0].JEda,
                                    AppGlobals.MentProjMode.gmOoyose, true, allocationManager.MentRcList, 0, 0, null, null);
                            }
                        }
                        
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(7098));
                        // Clearing after each saved row resets BtnHanei's colour at once; it is
                        // reset again after the loop.
                        PlanChanged = false;
                    }
                    catch (Exception ex)
                    {
                        // RBTransErr handles a failed row, and the loop continues with the next
                        // row.
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(7098), ex);
                    }
                    finally
                    {
                        AppStartup.Counter.StopAbs();
                        AppGlobals.SkipAutoApprove = false;
                    }
                }
            }
            BtnHanei.ForeColor = System.Drawing.SystemColors.ControlText;
            // When rows were skipped, the chart reloads from the database and the skipped keys are
            // listed.
            if (changedKeys.Count > 0)
            {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append(MessageTranslator.TransMsg(55141));
                foreach (SlipKey changed in changedKeys)
                {
                    message.Append("\r\n").Append(SqlHelper.MakeCodePOrderEKMsg("", changed.POrder, changed.PEda, changed.KBan));
                }

                Redisplay(0);
                DispData();

                UiMessages.MsgS(message.ToString());
                message.Clear();
            }
            //コードB4069 終了
        }

        /// <summary>
        /// Records whether the key just pressed is a vertical navigation key; any other key clears
        /// the flag.
        /// </summary>
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            UpDownKeyPressed = TextExtensions.In(e.KeyCode, new Keys[] { Keys.Down, Keys.Up, Keys.Next, Keys.Prior });
        }

        /// <summary>
        /// When a navigation key is released after being held, the fields are recalculated once,
        /// since On_CalcFields skips its work while the key is down.
        /// </summary>
        public override void TX00_KeyUp(object sender, KeyEventArgs e)
        {
            bool tmpbool = UpDownKeyPressed;
            if (TextExtensions.In(e.KeyCode, new Keys[] { Keys.Down, Keys.Up, Keys.Next, Keys.Prior }))
            {
                UpDownKeyPressed = false;
            }
            if (tmpbool && UpDownKeyPressed == false)
            {
                ActiveDh.CallCalcFields(false);
            }
        }

        /// <summary>
        /// After the base work, and only when no navigation key is held, fills and colours SIGNAL
        /// on the data grid and copies the signal text into the chart's bar start cell. The data
        /// grid's current index is saved and restored in finally, because the loop moves it.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
            if (UpDownKeyPressed) return;

            if (g == MainDh.Grid)
            {
                int tempcrnt = MainDh.Database.CurrentIndex;
                try
                {
                    //コードB4060 開始
                    string signal = "";
                    string pDate, nDate, orgPDate, orgNDate;
                    int endCol, startCol;
                    for (int row = StartRow; row < LastRow; row++)
                    {
                        MainDh.Database.CurrentIndex = g.GetDtRowIndex(row);                    //Crntが指すDbRowが元の行を指すようにする

                        string canStartMsg = "";
                        // An empty SIGNAL is computed by CalcCanStart before colouring.
                        if (TextExtensions.isNull(g["SIGNAL", row].Value))
                        {
                            ClickInvoker.CalcCanStart((SlipTable)MainData, g, row, false, out canStartMsg);
                        }

                        // Colour by marker, tested in this order: ChakushuMaru or ChakushuMaru2
                        // aqua, ChakushuSankaku yellow, ChakushuBatu red.
                        if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", row].Value, false), SystemSettings.ChakushuMaru, false) >= 0 ||
                         TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", row].Value, false), SystemSettings.ChakushuMaru2, false) >= 0)
                        {
                            g["SIGNAL", row].Style.BackColor = System.Drawing.Color.Aqua;
                        }
                        else if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", row].Value, false), SystemSettings.ChakushuSankaku, false) >= 0)
                        {
                            g["SIGNAL", row].Style.BackColor = System.Drawing.Color.Yellow;
                        }
                        else if (TextExtensions.Pos(UiMessages.ConvS(g["SIGNAL", row].Value, false), SystemSettings.ChakushuBatu, false) >= 0)
                        {
                            g["SIGNAL", row].Style.BackColor = System.Drawing.Color.Red;
                        }

                        // The chart is updated only when it has as many rows as the data grid, so
                        // row indexes line up.
                        if (dgv.RowCount > 0 && dgv.RowCount == MainDh.Grid.RowCount)
                        {
                            GetRowDates(row, out pDate, out nDate, out orgPDate, out orgNDate);

                            bool caleOk;
                            endCol = DateToColumn(nDate, out caleOk);
                            if (TextExtensions.isNull(pDate))
                            {
                                startCol = endCol;
                            }
                            else
                            {
                                startCol = DateToColumn(pDate, out caleOk);
                            }

                            // Same signal drawing as SetRow: faintFont, with the text cut before
                            // its first '('.
                            if (startCol >= FixColsV && startCol < calendarDays + FixColsV)
                            {
                                signal = UiMessages.ConvS(g["SIGNAL", row].Value, false);

                                if (TextExtensions.isNotNull(signal))
                                {
                                    if (faintFont == null)
                                    {
                                        if (SystemSettings.FontSizeOfKaFuka > 0)
                                        {
                                            faintFont = new System.Drawing.Font(dgv.DefaultCellStyle.Font.FontFamily, SystemSettings.FontSizeOfKaFuka, dgv.DefaultCellStyle.Font.Style);
                                        }
                                        else
                                        {
                                            faintFont = dgv.DefaultCellStyle.Font;
                                        }
                                    }

                                    dgv[startCol, row].Style.Font = faintFont;

                                    int bracketPos = TextExtensions.Pos(signal, "(", false);
                                    if (bracketPos >= 0)
                                    {
                                        signal = TextExtensions.Substr(signal, 0, bracketPos);
                                    }
                                    dgv.SetGrid(startCol, row, signal);
                                }
                            }
                        }
                         
                    }
                }
                finally
                {
                    MainDh.Database.CurrentIndex = tempcrnt;
                }
            }
        }

        /// <summary>
        /// After the base saves the button states, this saves the multi-filter's BtnDo. When a
        /// MacroButton was clicked, it is inverted around that save. If the clicked button is that
        /// BtnDo, the saved value is its state before the click; for any other button the two
        /// inversions cancel out.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            //TxSortクリック防止
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }

            OrgPnlSeibanFukusuuSiboriBtnDoChecked = PnlSeibanFukusuuSibori.BtnDo.Checked;

            //TxSortを戻して、他のブロックの不具合を防止する。
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }

        /// <summary>
        /// Restores the multi-filter BtnDo saved by SetOrgBtnsChecked, along with the base states.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();
            PnlSeibanFukusuuSibori.BtnDo.Checked = OrgPnlSeibanFukusuuSiboriBtnDoChecked;
        }

        /// <summary>
        /// Makes one selection the only active one; MyDh defaults to MainDh. A click on BtnAll,
        /// BtnDo or the multi-filter's BtnDo, or a string containing "LinkSQL", keeps that choice
        /// and clears everything else: filter, user and design buttons, the seiban bar buttons, the
        /// where strings and, unless the choice is LinkSQL, LinkSQL itself. Anything else unchecks
        /// BtnAll, BtnDo and the multi-filter and clears LinkSQL.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked,bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl pn;
            if (TextExtensions.isNull(MyDh))
            {
                pn = MainDh;
            }
            else
            {
                pn = MyDh;
            }
            base.MentBtnsChecked(obj, SelectChecked, OnClick, pn);

            MacroButton Clicked = null;

            if (obj is MacroButton)
            {
                Clicked = (MacroButton)obj;
            }

            bool LinkJoken = false;

            if (obj is string)
            {
                if(UiMessages.ConvS(obj, false).Contains("LinkSQL"))
                {
                    LinkJoken = true; 
                }
            }
            
            if ( (Clicked == pn.BtnAll || Clicked == pn.BtnDo) | LinkJoken || Clicked == PnlSeibanFukusuuSibori.BtnDo)
            {
                if (Clicked != pn.BtnAll) pn.BtnAll.Checked = false;
                if (Clicked != pn.BtnDo) pn.BtnDo.Checked = false;
                if(! LinkJoken ) pn.LinkSQL = "";
                if (Clicked != PnlSeibanFukusuuSibori.BtnDo) PnlSeibanFukusuuSibori.BtnDo.Checked = false;
                
                pn.SearchPanel.BtnDo.Checked = false;
                pn.MinyuuryokuWhereStr = "";

                pn.HeaderWhereStr = "";
                pn.BtnUser1.Checked = false;
                pn.BtnUser2.Checked = false;
                pn.BtnUser3.Checked = false;
                pn.BtnUser4.Checked = false;
                pn.BtnUser5.Checked = false;
                pn.BtnUser6.Checked = false;
                pn.BtnUser7.Checked = false;
                pn.BtnUser8.Checked = false;
                pn.BtnUser9.Checked = false;
                pn.BtnUser10.Checked = false;
                pn.BtnUser11.Checked = false;
                pn.BtnUser12.Checked = false;
                pn.BtnUser13.Checked = false;
                pn.BtnUser14.Checked = false;
                pn.BtnUser15.Checked = false;
                pn.BtnUser16.Checked = false;
                pn.BtnUser17.Checked = false;
                pn.BtnUser18.Checked = false;
                pn.BtnUser19.Checked = false;
                pn.BtnUser20.Checked = false;
                pn.BtnDesKansei.Checked = false;
                pn.BtnDesKout.Checked = false;
                pn.BtnDesShousai.Checked = false;
                pn.BtnDesHatu.Checked = false;
                pn.BtnDesGai.Checked = false;
                pn.BtnDesShikyu.Checked = false;
                BtnKousei00.Checked = false;
                BtnKos00.Checked = false;
                ReverseButton.Checked = false;
                BtnOyas00.Checked = false;
                BtnSeiban00.Checked = false;
                BtnSOrder00.Checked = false;
                BtnPOrder00.Checked = false;
                BtnUDCode.Checked = false;
                pn.ResetHeaderColor();
            }
            else
            {
                pn.BtnAll.Checked = false;
                pn.BtnDo.Checked = false;
                pn.LinkSQL = "";
                PnlSeibanFukusuuSibori.BtnDo.Checked = false;
            }
        }

        /// <summary>
        /// Key of one process row. As a struct it gets field-by-field equality, which the save
        /// handler's List.Contains relies on.
        /// </summary>
        private struct SlipKey
        {
            public string POrder;
            public int PEda;
            public int KBan;
        }

    }
}
