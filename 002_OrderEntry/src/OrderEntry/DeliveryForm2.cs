/*
 * Runs a delivery data-entry screen with two grids. delvGrid is bound to delvBinding and gets its
 * columns from delvColumnCodes. kekkaGrid gets fixed columns from kekkaColumnCodes, then one PV
 * column per day up to MaxNoukiP, then SDKaku and SKaku. Each_Load creates the helper objects and
 * columns, applies per-user saved widths and attaches the formatting handlers; Each_AfterLoad then
 * uses the edit control Each_Load found, and closing writes the widths back in the same column
 * order. A mouse sequence on kekkaGrid collects matching delvMemory items into dragState, drags
 * them, and on drop moves their total volume from the source PV cell to the target PV cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class DeliveryForm2 : DataEntryForm
    {
        public static DeliveryForm2 Frm;
        /// <summary>
        /// Assigned in the constructor and also stored in the base Lib, so both refer to the same
        /// StockAllocatorCompat instance.
        /// </summary>
        public StockAllocatorCompat FrmLib;
        AlneNix.SlipProcessor recordLoader;
        PartsSearcher recordSearch;
        MrpPlanner recovery;
        DeliveryMemory delvMemory;
        SeikMemory2 pendingList;
        BindingSource delvBinding;
        BindingSource kekkaBinding;
        /// <summary>
        /// Set only by UpdateColumnRange; lastColumnIndex is firstColumnIndex plus kekkaColumnCount
        /// minus one and marks where GridKekka_CalcField starts shading early PV cells dark.
        /// </summary>
        int firstColumnIndex;
        int lastColumnIndex;
        int kekkaColumnCount;
        /// <summary>
        /// Default step of 10, overwritten in Each_Load by JEdaIncNum from the settings.
        /// </summary>
        int edaStep = 10;
        private DeliveryKind delvTarget;
        private DeliveryKind delvOrigin;
        private InventoryClass seibanMode = InventoryClass.One;
        private EditDbControl editDbMain;
        private EditDbControl editDbCode;
        private MacroButton2 editButton;
        /// <summary>
        /// Parsed one comma-separated field at a time, paired in order with the titles in
        /// delvColumnTitles and with the saved widths. Reordering this list changes which saved
        /// width and which title each column gets.
        /// </summary>
        private string delvColumnCodes = "SOrder,IraiEda,OyaCode,JEda,NextEda,Code,Name,Bumo,Vendor,VendorName,dAPDate,dANDate,AKVol,AHVol,dPDate,dNDate,dOyaNDate,KVol,HVol,Siyou,SiyouW,SiyouF";
        private string delvColumnTitles = MessageTranslator.TransMsg(43405);
        /// <summary>
        /// Seven fields, so kekkaColumnCount becomes 7 and the first PV column lands at index 7 of
        /// kekkaGrid.
        /// </summary>
        private string kekkaColumnCodes = "Code,Name,Bunr,Bumo,BumoName,SKubu,NextBumo";
        private string kekkaColumnTitles = MessageTranslator.TransMsg(41757);
        private MacroButton checkButton;
        private List<string> delvColumnList = new List<string>();
        private List<string> delvFieldNames = new List<string> { "SOrder", "OyaCode", "Code", "Name", "Bumo", "Vendor", "VendorName" };
        private bool keepPriorFlag;

        /// <summary>
        /// Source cell of the current drag, recorded by SelectDelvCell when an item matches and
        /// read back by DropDelvCell to subtract the moved volume.
        /// </summary>
        private int dragColumn;
        private int dragRow;
        private TSectRc bumoSection;
        private TSectRc sectorSecond;


        private string earliestPDate = "99991231z";

        private int edaCounter;
        /// <summary>
        /// Maps the selected tab to a kind by comparing against three known tab pages. Any other
        /// selected page, including none, falls through to Three.
        /// </summary>
        ActiveTabKind ActiveTab
        {
            get
            {
                ActiveTabKind kind;
                if (TabCntMain.SelectedTab == TabMain)
                {
                    kind = ActiveTabKind.Zero;
                }
                else if (TabCntMain.SelectedTab == TabSub)
                {
                    kind = ActiveTabKind.One;
                }
                else if(TabCntMain.SelectedTab == mainTab)
                {
                    kind = ActiveTabKind.Two;
                }
                else
                {
                    kind = ActiveTabKind.Three;
                }
                return kind;
            }
        }

        /// <summary>
        /// These filter fields are static, so every instance of the form shares one set of values.
        /// </summary>
        private static string filterField;
        private static string filterValue;
        private static string filterMode;
        private static bool filterKaku0 = false;
        private static bool filterKaku3;
        private static bool filterKaku6;
        private static bool filterKaku9;
        private static bool filterKakuT;
        private static bool filterKakuR = false;

        /// <summary>
        /// Shading colours used by GridKekka_CalcField and by the NextEda rule in
        /// GridDelv_CellFormatting.
        /// </summary>
        private System.Drawing.Color colorGrayDark = AlneNix.AppGlobals.BGray4;
        private System.Drawing.Color colorGrayLight = AlneNix.AppGlobals.BGray1;
        private System.Drawing.Color colorGrayRow = AlneNix.AppGlobals.Gray1;
        private System.Drawing.Color colorGrayAlt = AlneNix.AppGlobals.Gray1;


        private DataRowEditor dbRecord = new DataRowEditor();

        /// <summary>
        /// Holds the items picked up by SelectDelvCell; stays null until the first click and
        /// afterwards is reset rather than replaced.
        /// </summary>
        private AllocationGroup dragState;




        private List<object> filteredRows;

        /// <summary>
        /// Sets the base-form layout flags, builds the designer controls, then hides the navigator
        /// and selector bars and moves them under PnlHeader. RestoreDelvNav and
        /// EachAfterFloatFormShow move them again later.
        /// </summary>
        public DeliveryForm2()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            FrmLib = new StockAllocatorCompat();
            Lib = FrmLib;

            // 納品情報
            nvDelv.Visible = false;
            slctDelv.Visible = false;
            nvDelv.Parent = PnlHeader;
            slctDelv.Parent = PnlHeader;
            // Both operator combos get the same five comparison strings and start on cPEQStr.
            ComboOpeDelv.Items.AddRange(new object[] { AppGlobals.cEQStr, AppGlobals.cPEQStr, AppGlobals.cIncStr, AppGlobals.cLGStr, AppGlobals.cSMLStr });
            ComboOpeDelv.Text = AppGlobals.cPEQStr;

            // 結果情報
            kekkaNavigator.Visible = false;
            kekkaSelector.Visible = false;
            kekkaNavigator.Parent = PnlHeader;
            kekkaSelector.Parent = PnlHeader;
            ComboOpeKekka.Items.AddRange(new object[] { AppGlobals.cEQStr, AppGlobals.cPEQStr, AppGlobals.cIncStr, AppGlobals.cLGStr, AppGlobals.cSMLStr });
            ComboOpeKekka.Text = AppGlobals.cPEQStr;
        }

        private IContainer components;

        #region Auto

        private TabPage mainTab;
        private EnhancedGrid kekkaGrid;
        private StatefulToolStrip tabBar;
        private TabPage delvTab;
        private EnhancedGrid delvGrid;
        private MacroButton printButton;
        private MacroButton mainButton;
        public StatefulToolStrip BarSKubu;
        public MacroButton OyaButton;
        public MacroButton BtnKu0;
        public MacroButton BtnKu3;
        public MacroButton BtnKu6;
        public MacroButton BtnKu9;
        public MacroButton BtnToday;
        public MacroButton BtnKuR;
        public MacroButton BtnKuT;
        public SingleButtonToolBar slctDelv, kekkaSelector;
        public TToolStripTextBox EditFieldDelv, EditFieldKekka;
        public ValueEditBox EditValDelv, EditValKekka;
        public TToolStripComboBox ComboOpeDelv, ComboOpeKekka;
        public MacroButton BtnDoDelv, BtnDoKekka;

        public BindingNavigator nvDelv, kekkaNavigator;

        public ToolStripLabel nvCount, nvCountKK;
        public MacroButton delvViewButton, kekkaViewButton;
        public MacroButton nvFirst, nvFirstKK;
        public MacroButton nvPrev, nvPrevKK;
        public ToolStripSeparator nvSeparator, toolStripSeparator1;
        public ToolStripLabel nvPosition, nvPositionKK;
        public ToolStripSeparator nvSeparator1, toolStripSeparator2;
        public MacroButton nvNext, kekkaNext;
        public MacroButton nvLast, nvLastKK;
        public ToolStripSeparator nvSeparator2, toolStripSeparator3;
        private MacroButton allCheckBox;
        private MacroButton otherCheckButton;

        /// <summary>
        /// Looks up the column for today with CaleFindNr and ignores the found flag. Example: a
        /// result of 3 with kekkaColumnCount 7 gives lastColumnIndex 3 + 7 - 1 = 9.
        /// </summary>
        private void UpdateColumnRange()
        {
            bool found;
            firstColumnIndex = UiMessages.CaleFindNr(AlneNix.AppGlobals.Today19S, 0, out found);
            lastColumnIndex = firstColumnIndex + kekkaColumnCount - 1;
        }

        /// <summary>
        /// Passes lastColumnIndex to the grid, so it must run after UpdateColumnRange; Each_Load
        /// calls them in that order.
        /// </summary>
        private void ApplyDispColumn()
        {
            kekkaGrid.SetDispColumn(lastColumnIndex);
        }

        private StatefulToolStrip skubuBar;
        public MacroButton BtnMakeRece;
        public MacroButton BtnMakeSlip;
        private StatefulToolStrip tabBarSub;
        private TToolStripComboBox userCombo;

        #endregion

        #region Events Properties Methods

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Creates the helper objects, then builds delvGrid columns, kekkaGrid fixed columns, PV
        /// day columns and the SDKaku/SKaku columns in that order. The column order matters because
        /// saved widths and GridKekka_CalcField both rely on column positions.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Lib取得
            recordLoader = new AlneNix.SlipProcessor(SystemSettings);
            recordSearch = new PartsSearcher(SystemSettings.Search255NoFMRP);
            delvMemory = new DeliveryMemory();
            pendingList = new SeikMemory2();

            kekkaGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;
            delvBinding = new BindingSource();
            delvGrid.DataSource = delvBinding;



            // 納品情報View
            string widths = CommonLib.GetRc(AppGlobals.MyUserID, Name, "GridDelv", "Width", "0", 0, UiMessages.ConvD(delvGrid.ColumnCount), "100,60,27,27,27,100,150").TextVal;
            // Builds the comma-separated PV field list for days 1 to MaxNoukiP; it is consumed one
            // name per day in the PV loop further down.
            string pvFields = SqlHelper.MakeSelectPVStr(1, AppGlobals.MaxNoukiP, "");
            string field, title;
            string fields = delvColumnCodes;
            string titles = delvColumnTitles;
            int count = UiMessages.CountField(fields);
            string pWidths;
            int normalWidth, holidayWidth;
            DataEntryForm.FloatFormRecord floatRc;
            MngeData2 mngeData;
            for (int i = 0; i < count; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                field = UiMessages.CutStr(ref fields);
                title = UiMessages.CutStr(ref titles);
                col.DataPropertyName = field;// カラム名毎のDB内のフィールド名
                col.Name = field;
                col.ToolTipText = field;
                col.HeaderText = title;//ヘッダ表示名
                if (AlneNix.TextExtensions.isNotNull(widths))
                {
                    col.Width = UiMessages.CutInt(ref widths); ;
                }

                // The first eight columns, SOrder through Bumo, stay frozen while scrolling. The
                // Gray3 rule below can still replace their back colour when the field is listed
                // there.
                if (i < 8)
                {
                    col.Frozen = true;
                    col.DefaultCellStyle.BackColor = AlneNix.AppGlobals.FixReadWriteColor;
                }

                if (AlneNix.TextExtensions.In(field, new string[] { "SOrder", "IraiEda", "JEda", "NextEda", "Name", "VendorName", "OyaCode", "dPDate", "dNDate", "KVol", "HVol" }))
                {
                    col.DefaultCellStyle.BackColor = AlneNix.AppGlobals.Gray3;
                }
                delvGrid.Columns.Add(col);
            }

            // 納品情報_P表示列幅
            pWidths = SystemSettings.PSeikColumnWidth;
            normalWidth = UiMessages.CutInt(ref pWidths);//標準
            holidayWidth = UiMessages.CutInt(ref pWidths);//土曜・日曜

            // 結果情報View
            widths = CommonLib.GetRc(AppGlobals.MyUserID, Name, "GridKekka", "Width", "0", 0, UiMessages.ConvD(kekkaGrid.ColumnCount), "").TextVal;

            fields = kekkaColumnCodes;
            titles = kekkaColumnTitles;
            count = UiMessages.CountField(fields);
            // Remembered so UpdateColumnRange and GridKekka_CalcField can tell the fixed columns
            // from the PV columns that follow them.
            kekkaColumnCount = count;
            for (int i = 0; i < count; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                field = UiMessages.CutStr(ref fields);
                title = UiMessages.CutStr(ref titles);
                col.DataPropertyName = field;// カラム名毎のDB内のフィールド名
                col.Name = field;
                col.ToolTipText = field;
                col.HeaderText = title;//ヘッダ表示名
                if (AlneNix.TextExtensions.isNotNull(widths))
                {
                    col.Width = UiMessages.CutInt(ref widths); ;
                }
                col.DefaultCellStyle.BackColor = AlneNix.AppGlobals.FixReadWriteColor;
                col.Frozen = true;

                kekkaGrid.Columns.Add(col);
            }

            // Pを列追加
            for (int day = 1; day <= AlneNix.AppGlobals.MaxNoukiP; day++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                field = UiMessages.CutStr(ref pvFields).ToUpper();
                col.DataPropertyName = field;
                col.Name = field;
                col.ToolTipText = field;

                title = UiMessages.ShowDateFormatMDS(UiMessages.GetDate(day));
                // A GetCDays result of 0 marks the day as an off day: the header keeps only its
                // last two characters here, and the header turns red with holidayWidth below.
                if (UiMessages.GetCDays(SystemSettings.OffdayCaleNo, day) == 0)
                {
                    title = UiMessages.LastStr(title, 2);
                }
                col.HeaderText = title;

                col.MaxInputLength = SystemSettings.NumKeta;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;

                // In header-wrap mode the tooltip shows only the field name; otherwise it shows
                // the header text and the field name on two lines.
                if (SystemSettings.HeaderWrapMode)
                {
                    col.ToolTipText = col.DataPropertyName;
                }
                else
                {
                    col.ToolTipText = col.HeaderText + "\r\n" + col.DataPropertyName;
                }
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                // Days up to FixKigenKikan get an aqua header. The red off-day colour is assigned
                // afterwards, so an off day inside that range ends up red.
                if (day <= AlneNix.AppGlobals.FixKigenKikan)
                {
                    col.HeaderCell.Style.BackColor = Color.Aqua;
                }

                // The red header also acts as a marker: GridKekka_CalcField skips any column whose
                // header is red.
                if (UiMessages.GetCDays(SystemSettings.OffdayCaleNo, day) == 0)
                {
                    col.HeaderCell.Style.BackColor = Color.Red;
                    col.Width = holidayWidth; // 週間表示列幅(土・日)
                }
                else
                {
                    col.Width = normalWidth; // 週間表示列幅(標準)
                }

                kekkaGrid.Columns.Add(col);
            }


            // SDKaku・SKakuを列追加
            fields = "SDKaku,SKaku";
            titles = MessageTranslator.TransMsg(41898);
            count = UiMessages.CountField(fields);
            for (int i = 0; i < count; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                field = UiMessages.CutStr(ref fields);
                title = UiMessages.CutStr(ref titles);
                col.DataPropertyName = field;
                col.Name = field;
                col.ToolTipText = field;
                col.HeaderText = title;
                col.DefaultCellStyle.BackColor = AlneNix.AppGlobals.Gray1;

                kekkaGrid.Columns.Add(col);
            }


            // Must follow the column loops, because kekkaColumnCount is only set there.
            UpdateColumnRange();
            ApplyDispColumn();

            delvGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(GridDelv_CellFormatting);

            kekkaGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(FormatPvCell);

            // 納品情報・結果情報
            slctDelv.BtnV.Image = global::BRABERIO.Properties.Resources.Kensaku;
            nvDelv.Left = MainDh.Navigator.Left;
            kekkaSelector.BtnV.Image = global::BRABERIO.Properties.Resources.Kensaku;
            kekkaNavigator.Left = MainDh.Navigator.Left;
            kekkaNavigator.BindingSource = kekkaBinding;
            nvDelv.BindingSource = delvBinding;
            // Every time delvGrid is re-parented, RestoreDelvNav runs and puts the navigator bars
            // back when the grid is on delvTab again.
            delvGrid.ParentChanged += new EventHandler(RestoreDelvNav);

            AlneNix.AppGlobals.CalcNoukiFromOyaNDate = SystemSettings.CalcNoukiFromOyaNDate;

            // editDbMain must be found here because Each_AfterLoad adds the new-order button to
            // it.
            editDbMain = MainDh.FindEditDb("SORDER", true);
            editDbCode = MainDh.FindEditDb("CODE", true);


            // Links delvGrid with its home tab delvTab and the next tab mainTab, and stores the
            // record in delvTab.Tag.
            floatRc = new FloatFormRecord();
            floatRc.Grid = delvGrid;
            floatRc.OrgTab = delvTab;
            floatRc.OrgPnl = delvTab;
            floatRc.NextTab = mainTab;
            floatRc.OrgTab.Tag = floatRc;



            SystemSettings.SetHint(mainButton, SystemSettings.KeyMainBtn);
            edaStep = SystemSettings.JEdaIncNum;

            // 全セットボタン
            checkButton = new MacroButton();
            checkButton.Text = MainDh.BtnAll.Text;
            checkButton.CheckOnClick = true;
            checkButton.Click += new EventHandler(BtnDoDelvClick);
            checkButton.Visible = false;

            //PV移動
            keepPriorFlag = SystemSettings.SetHDateToTodayInDelv;

            // アソシ選択
            mngeData = new MngeData2(AlneNix.AppStartup.ReportDb);
            userCombo.Items.Clear();
            if (mngeData.GetSQL("select STRVAL from " + AlneNix.AppStartup.MngeTbl + " where USERID=" + SqlHelper.MojiIns("ALL") + " and SECTION=" + SqlHelper.MojiIns("USERS"), false))
            {
                userCombo.Items.Add("");
                do
                {
                    userCombo.Items.Add(mngeData.StrVal);
                }
                while (mngeData.Next());
            }

            userCombo.Text = "";

            // Removing and re-adding TabSub places it as the last tab page.
            SubDh.DeleteNVBtns(null);
            TabCntMain.TabPages.Remove(TabSub);
            TabCntMain.TabPages.Add(TabSub);
        }

        /// <summary>
        /// Places a new-order button inside editDbMain, the same size as EditDbBtn0 and one pixel
        /// to its left. Example: EditDbBtn0 at Left 200 with Width 20 puts the new button at 200 -
        /// 20 - 1 = 179.
        /// </summary>
        public override void Each_AfterLoad()
        {
            base.Each_AfterLoad();

            // 新規受注ボタン
            editButton = new MacroButton2();
            editDbMain.Controls.Add(editButton);
            editButton.Image = global::BRABERIO.Properties.Resources.NewOrder;
            editButton.Click += new EventHandler(FillNewSOrder);
            editButton.Top = 0;
            editButton.Size = editDbMain.EditDbBtn0.Size;
            editButton.Left = editDbMain.EditDbBtn0.Left - editDbMain.EditDbBtn0.Width - 1;
            editButton.FlatStyle = FlatStyle.Flat;
            editButton.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Refreshes delvGrid with false and then unchecks BtnDoDelv, so the button never stays
        /// pressed after a run.
        /// </summary>
        private void BtnDoDelvClick(object sender, EventArgs e)
        {
            RefreshDelvGrid(false);
            BtnDoDelv.Checked = false;
        }

        // DelvGridがSub画面に配置されたら、「全セット」を追加
        private void RestoreDelvNav(object sender, EventArgs e)
        {
            if (delvGrid.Parent == delvTab)
            {
                nvDelv.Parent = PnlHeader;
                slctDelv.Parent = PnlHeader;
                

                checkButton.Visible = false;
                BarTitle.Items.Add(checkButton);
            }
        }


        /// <summary>
        /// Moves the delivery navigator and selector into the owner form's header. checkButton goes
        /// to index 2 when the title bar already has at least two items, otherwise it is appended.
        /// Example: with exactly two items, inserting at index 2 places it last.
        /// </summary>
        public override void EachAfterFloatFormShow(DataEntryForm.FloatFormRecord FloatFrmRc)
        {
            base.EachAfterFloatFormShow(FloatFrmRc);
            FloatFrmRc.OwnerForm.PnlHeader.Controls.Add(nvDelv);
            FloatFrmRc.OwnerForm.PnlHeader.Controls.Add(slctDelv);

            checkButton.Visible = true;
            if (FloatFrmRc.OwnerForm.BarTitle.Items.Count >= 2)
            {
                FloatFrmRc.OwnerForm.BarTitle.Items.Insert(2, checkButton);
            }
            else
            {
                FloatFrmRc.OwnerForm.BarTitle.Items.Add(checkButton);
            }
            FloatFrmRc.OwnerForm.SortHeader();
        }

        /// <summary>
        /// Each time the form is shown, the user selection is cleared and allCheckBox is checked
        /// again.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            userCombo.Text = "";
            allCheckBox.Checked = true;
        }

        /// <summary>
        /// Casts every BarSKubu item to MacroButton, so the bar must hold only MacroButtons or the
        /// cast throws. All buttons are unchecked and the bar is disabled before the base method
        /// runs.
        /// </summary>
        public override void Each_AfterShown()
        {
            foreach (object item in BarSKubu.Items)
            {
                ((MacroButton)item).Checked = false;
            }
            BtnDoKekka.Checked = false;
            BtnDoDelv.Checked = false;
            BarSKubu.Enabled = false;

            if (SystemSettings.ShowDelBtnInDelv)
            {
                printButton.Visible = true;
            }
            else
            {
                printButton.Visible = false;
            }

            // Nvのツールバーの並び順を整理
            ClickInvoker.SortToolBar(this, PnlHeader);

            base.Each_AfterShown();
        }

        /// <summary>
        /// Saves column widths under the same keys Each_Load reads, in column order, so they come
        /// back to the same columns on the next load. Example: widths 100 and 60 build ",100,60",
        /// and RemoveStart drops the leading comma to give "100,60".
        /// </summary>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 納品情報View
            string widths = "";
            for (int i = 0; i < delvGrid.Columns.Count; i++)
            {
                widths = widths + "," + delvGrid.Columns[i].Width.ToString();
            }
            widths = AlneNix.TextExtensions.RemoveStart(widths, 1);
            CommonLib.WriteCnt(AppGlobals.MyUserID, Name, "GridDelv", "Width", "0", 0, UiMessages.ConvD(delvGrid.ColumnCount), widths);

            // 結果情報View
            widths = "";
            for (int i = 0; i < kekkaGrid.Columns.Count; i++)
            {
                widths = widths + "," + kekkaGrid.Columns[i].Width.ToString();
            }
            widths = AlneNix.TextExtensions.RemoveStart(widths, 1);
            CommonLib.WriteCnt(AppGlobals.MyUserID, Name, "GridKekka", "Width", "0", 0, UiMessages.ConvD(kekkaGrid.ColumnCount), widths);

            base.TX00_FormClosing(sender, e);
        }
        #endregion

        // ==============================================================
        // Etc(Eac, Ear, Ens)
        // ==============================================================

        public void GridDelv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            EnhancedGrid grid = (EnhancedGrid)sender;
            if (sender is EnhancedGrid) { grid = (EnhancedGrid)sender; }

            if (AlneNix.TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "AKVol", "AHVol" }) && UiMessages.ConvS(grid[col, row].Value, false) == "0")
            {
                grid[col, row].Style.ForeColor = AppGlobals.Gray1;
            }

            // AKVol and AHVol appear here and in the rule above: a "0" value keeps its text and
            // only turns grey, while any other value is formatted with FormatVol.
            if (AlneNix.TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "AKVol", "AHVol", "KVol", "HVol" }) && UiMessages.ConvS(grid[col, row].Value, false) != "0")
            {
                e.Value = UiMessages.FormatDbl(SystemSettings.FormatVol, UiMessages.ConvD(grid[col, row].Value));
            }

            if (AlneNix.TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "Siyou", "SiyouW", "SiyouF" }) && UiMessages.ConvS(grid[col, row].Value, false) != "0")
            {
                e.Value = UiMessages.FormatDbl(SystemSettings.FormatSiyou, UiMessages.ConvD(grid[col, row].Value));
            }

            // Date columns are reformatted only when the stored value is exactly nine characters
            // long; values of any other length are shown as stored.
            if (AlneNix.TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "dANDate", "dAPDate", "dNDate", "dPDate" }) && grid[col, row].Value != null)
            {
                // yyyymmdd -> mm/dd
                if (grid[col, row].Value.ToString().Length == 9)
                {
                    e.Value = UiMessages.ShowDateFormat(grid[col, row].Value.ToString());
                }

                // 納品数量0は薄いグレー表示
                if (AlneNix.TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "dANDate", "dAPDate" }) && grid["AHVol", row].Value.ToString() == "0")
                {
                    grid[col, row].Style.ForeColor = AppGlobals.Gray1;
                }
                else if (grid.Columns[col].DataPropertyName == "dAPDate" && grid["AKVol", row].Value.ToString() == "0")
                {
                    grid[col, row].Style.ForeColor = AppGlobals.Gray1;
                }
            }

            if (UiMessages.ConvI(grid["NextEda", row].Value) == 0)
            {
                grid[col, row].Style.BackColor = colorGrayDark;
            }

        }

        /// <summary>
        /// For PV columns, rows whose SKubu equals DefaultLimit or DefaultCapacity get a pink
        /// background when the value is present and not "0", and the displayed value is formatted
        /// with FormatVol. The SKubu column shows the title from GetSKubuTitle instead of the raw
        /// number.
        /// </summary>
        private void FormatPvCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            EnhancedGrid grid = (EnhancedGrid)sender;
            if (sender is EnhancedGrid) { grid = (EnhancedGrid)sender; }

            if (AlneNix.TextExtensions.Substr(grid.Columns[col].DataPropertyName, 0, 2) == "PV")
            {
                if (grid[col, row].Value == null || grid[col, row].Value.ToString() == "0")
                {
                    e.Value = "";
                }
                else if(AlneNix.TextExtensions.In(UiMessages.ConvI(grid["SKubu", row].Value), new int[] { DefaultLimit, DefaultCapacity}))
                {
                    grid[col, row].Style.BackColor = Color.LightPink;
                }
                e.Value = UiMessages.FormatDbl(SystemSettings.FormatVol, UiMessages.ConvD(grid[col, row].Value));
            }

            if(grid.Columns[col].DataPropertyName == "SKubu")
            {
                e.Value = UiMessages.GetSKubuTitle(UiMessages.ConvI(e.Value));
            }
        }

        /// <summary>
        /// Walks every kekkaGrid row. It loads the item record by code, shades PV cells on SKUBU
        /// "0" rows, colours whole rows for DefaultCapacity and DefaultLimit, and fills Name, Bunr
        /// and BumoName. Upper-case column names still resolve because DataGridView column lookup
        /// by name ignores case.
        /// </summary>
        public void GridKekka_CalcField()
        {
            EnhancedGrid grid = kekkaGrid;
            AlneNix.TItemMemoryRc item = default(AlneNix.TItemMemoryRc);
            int kakuDays, pvStart;
            for (int row = 0; row < kekkaGrid.RowCount; row++)
            {
                SqlHelper.GetItemRc(grid["CODE", row].Value.ToString(), "", ref item, "", true);
                if (grid["SKUBU", row].Value.ToString() == "0")
                {
                    // Items with FixedPeriod 1 or 3 take their shaded day count from SKaku; all
                    // other items take it from SDKaku.
                    if (AlneNix.TextExtensions.In(item.FixedPeriod, new int[] { 1, 3 }))
                    {
                        kakuDays = UiMessages.ConvI(grid["SKaku", row].Value);
                    }
                    else
                    {
                        kakuDays = UiMessages.ConvI(grid["SDKaku", row].Value);
                    }

                    pvStart = grid.Columns["PV1"].Index;
                    // Walks from column 0 to the last PV column and skips red-header off days.
                    // Example: kekkaColumnCount 7, pvStart 7, kakuDays 3 and lastColumnIndex 9
                    // make columns 0–6 and 9 dark, leave 7 and 8 unchanged, and make columns from
                    // 10 on light.
                    for (int col = 0; col < AlneNix.AppGlobals.MaxNoukiP + pvStart; col++)
                    {
                        if (grid.Columns[col].HeaderCell.Style.BackColor == Color.Red)
                        {
                            continue;
                        }
                        if (col < pvStart + kakuDays)
                        {
                            if (col < kekkaColumnCount || col >= lastColumnIndex)
                            {
                                grid[col, row].Style.BackColor = colorGrayDark;
                            }
                        }
                        else
                        {
                            grid[col, row].Style.BackColor = colorGrayLight;
                        }
                    }
                }

                if (grid["SKUBU", row].Value.ToString() == DefaultCapacity.ToString())
                {
                    grid.Rows[row].DefaultCellStyle.BackColor = colorGrayRow;
                }
                if (grid["SKUBU", row].Value.ToString() == DefaultLimit.ToString())
                {
                    grid.Rows[row].DefaultCellStyle.BackColor = colorGrayAlt;
                }
                grid["NAME", row].Value = item.Name;
                grid["BUNR", row].Value = item.Bunr;
                grid["BUMONAME", row].Value = SqlHelper.GetBumoName(grid["BUMO", row].Value.ToString());
            }
        }

        /// <summary>
        /// On a mouse event, finds the kekkaGrid cell under the pointer and starts a fresh
        /// dragState. It then collects delvMemory items only when the cell is a non-zero PV cell on
        /// a DefaultCapacity row; any other cell just leaves the state reset.
        /// </summary>
        private void SelectDelvCell(object sender, MouseEventArgs e)
        {
            EnhancedGrid grid = kekkaGrid;
            DataGridViewCell cell = grid.GetCellFromMose(e.X, e.Y);
            if(cell == null) { return; }
            if(dragState == null)
            {
                dragState = new AllocationGroup();
                dragState.Items = new List<WorkOrderItem>();
                dragState.TotalVolume = 0;
            }
            else
            {
                dragState.Reset();
            }
            int col = cell.ColumnIndex;
            int row = cell.RowIndex;
            if (grid.Columns[col].DataPropertyName.StartsWith("PV") && grid.GetGridInt("SKubu", row) == DefaultCapacity && AlneNix.TextExtensions.isNotNull(cell.Value) && grid.GetGridDcm(col, row) != 0)
            {
                bool found = false;
                string code = grid.GetGridStr("Code", row, true);
                string bumo = grid.GetGridStr("Bumo", row, true);

                string date = UiMessages.GetDateFromPV(grid.Columns[col].DataPropertyName);
                WorkOrderItem item;
                int visited = 0;

                // GetDelvMemory4 returns how many items exist for this code and bumo and gives the
                // first one. The loop checks at most that many items and stops earlier if
                // NextDelvMemory4 fails. A count of 0 shows a message and leaves dragState empty.
                int total = delvMemory.GetDelvMemory4(code, bumo, out item);
                if(total == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(43254));
                    return;
                }
                int position = 0;
                do
                {
                    visited++;
                    if(item.CDate == date && item.Code == code && item.Bumo == bumo)
                    {
                        found = true;
                        dragState.Add(item);
                        dragColumn = col;
                        dragRow = row;
                    }
                } while (total > visited && delvMemory.NextDelvMemory4(ref item, ref position));
                // The second pass matches on ANDate instead of CDate. It runs when the first pass
                // found nothing, or when the last item visited belongs to another code or bumo; if
                // it also finds nothing, a message is shown.
                if(!found || item.Code != code || item.Bumo != bumo)
                {
                    position = 0;
                    total = delvMemory.GetDelvMemory4(code, bumo, out item);
                    visited = 0;
                    do
                    {
                        visited++;
                        if (item.ANDate == date && item.Code == code && item.Bumo == bumo)
                        {
                            found = true;
                            dragState.Add(item);
                            dragColumn = col;
                            dragRow = row;
                        }
                    } while (total > visited && delvMemory.NextDelvMemory4(ref item, ref position));
                    if(!found || item.Code != code || item.Bumo != bumo)
                    {
                        item = null;
                        UiMessages.MsgS(MessageTranslator.TransMsg(43254));
                        return;
                    }

                }
            }
            else
            {
                dragState.Reset();
            }
        }

        /// <summary>
        /// A left-button drag starts only when dragState exists and its StartDate passes isNotNull.
        /// The whole AllocationGroup is handed to DoDragDrop as the drag data.
        /// </summary>
        private void StartDragCell(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                if(dragState != null && AlneNix.TextExtensions.isNotNull(dragState.StartDate))
                {
                    kekkaGrid.DoDragDrop(dragState, DragDropEffects.All);
                }
            }
        }

        /// <summary>
        /// Drop coordinates arrive in screen space and are converted to client space first. Move is
        /// allowed only over a row with the same Code, Bumo and NextBumo as the first dragged item
        /// and a SKubu of DefaultCapacity; anything else gets None.
        /// </summary>
        private void CheckDropTarget(object sender, DragEventArgs e)
        {
            if (dragState == null || AlneNix.TextExtensions.isNull(dragState.StartDate)) { return; }
            Point point = kekkaGrid.PointToClient(new Point(e.X, e.Y));
            DataGridViewCell cell = kekkaGrid.GetCellFromMose(point.X, point.Y);
            if (cell == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            string code = kekkaGrid.GetGridStr("Code", cell.RowIndex, true);
            string bumo = kekkaGrid.GetGridStr("Bumo", cell.RowIndex, true);
            string nextBumo = kekkaGrid.GetGridStr("NextBumo", cell.RowIndex, true);
            int skubu = kekkaGrid.GetGridInt("SKubu", cell.RowIndex);

            if(code == dragState.Items[0].Code && bumo == dragState.Items[0].Bumo && nextBumo == dragState.Items[0].NextBumo && skubu == DefaultCapacity)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Accepts the drop only on a PV column of a DefaultCapacity row, then sets the dragged
        /// items' completion date from that column. The source cell is updated before the target
        /// cell is read. Example: source 50, target 10 and total 20 give source 30 and target 30,
        /// while a drop back onto the source cell leaves 50 unchanged.
        /// </summary>
        private void DropDelvCell(object sender, DragEventArgs e)
        {
            if (AlneNix.TextExtensions.isNull(dragState.StartDate)) { return; }
            EnhancedGrid grid = kekkaGrid;
            int x, y;
            grid.GetClientFromScreen(e.X, e.Y, out x, out y);
            System.Windows.Forms.DataGridViewCell cell = grid.GetCellFromMose(x, y);
            if (cell == null) { return; }
            int col = cell.ColumnIndex;
            int row = cell.RowIndex;
            if (grid.GetGridInt("SKubu", row) == DefaultCapacity && grid.Columns[col].DataPropertyName.StartsWith("PV"))
            {
                string date = UiMessages.GetDateFromPV(grid.Columns[col].DataPropertyName);

                dragState.SetCompletionDate(date);

                decimal fromVol = grid.GetGridDcm(dragColumn, dragRow);
                fromVol -= dragState.TotalVolume;
                grid.SetGrid(dragColumn, dragRow, fromVol);
                // Once the source cell reaches zero, it takes the row's default background again,
                // dropping the pink set by formatting.
                if (fromVol == 0)
                {
                    grid[dragColumn, dragRow].Style.BackColor = grid.Rows[dragRow].DefaultCellStyle.BackColor;
                }


                decimal toVol = grid.GetGridDcm(col, row);
                toVol += dragState.TotalVolume;
                grid.SetGrid(col, row, toVol);
                if(toVol != 0)
                {
                    grid[col, row].Style.BackColor = Color.LightPink;
                }
                // Ends the kekkaGrid edit and repaints delvGrid so both grids show the moved
                // volume.
                grid.EndEdit();
                delvGrid.Refresh();

            }
        }

        /// <summary>
        /// Resets dragState when one exists, so a later drag cannot reuse stale items; before the
        /// first click there is nothing to reset.
        /// </summary>
        private void ClearDragState(object sender, MouseEventArgs e)
        {
            if(dragState != null)
            {
                dragState.Reset();
            }
        }
    }
}
