/*
 * Builds and tears down a plan editor form with two grids, BumoGrid and VendorGrid, each made of a
 * block of fixed columns followed by one column per day from 1 to AppGlobals.Maxb. OnFormLoad
 * reads configuration and per-user settings to build those columns, attach the mouse,
 * drag-and-drop and button handlers, restore the search text and a three-way toggle, and fill the
 * search panels' combos. It sets initSuccess from a calendar check; OnFormShown and OnFormClosing
 * both test this flag before doing their work. ExportCsv and PrintGantt both ask for two values
 * and then pass CurrentGrid to a CSV writer or a printer. OnFormClosing writes the column layout,
 * search text and toggle state back to the settings store.
 */
using System;
using System.Windows.Forms;
using AlneNix;
namespace OrderEntry {
	public partial class PlanEditorForm : BaseDockForm2 {
		/// <summary>
		/// Does nothing in the designer. The order of steps matters: when CaleCheck fails, the
		/// method returns before any columns, handlers, pens or search combos exist, and the later
		/// handlers skip their work because initSuccess is false.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e) {
			if (!base.DesignMode) {
				this.DragImage.Visible = false;
				// fukaKoukiChecked copies the button after it has been set from config, while
				// allowTimeSpread takes whatever BtnDispKouki.Checked holds at this point.
				this.BtnDispFukaKouki.Checked = this.AppConfig.KoukiScattFuka;
				this.fukaKoukiChecked = this.BtnDispFukaKouki.Checked;
				this.allowTimeSpread = this.BtnDispKouki.Checked;
				// The debug button is removed from the header bar and disposed outside develop
				// mode, so only develop mode can reach ShrinkRowHeights through it.
				if (!this.AppConfig.DevelopMode) {
					this.BarHeader.Items.Remove(this.DebBtn);
					this.DebBtn.Dispose();
				} else {
					this.DebBtn.Click += this.ShrinkRowHeights;
					if (this.AppConfig.UseNewLogicBGant) {
						this.DebBtn.Text = MessageTranslator.TransMsg(41290);
					}
				}
				// With MultiLocation, BumoStartColumn becomes 4, so the column loop below freezes
				// and shades all four fixed columns (index i < BumoStartColumn).
				if (AppStartup.Opt.MultiLocation) {
					this.BumoStartColumn = 4;
				}
				this.gridFont = this.VendorGrid.DefaultCellStyle.Font;
				// A new font is built from the grid's font family at the configured size and
				// shared by both grids. fontSize and rowHeight keep the starting size and height.
				this.gridFont = new System.Drawing.Font(this.gridFont.FontFamily, (float)this.AppConfig.PBumoDataFontSize);
				this.VendorGrid.DefaultCellStyle.Font = this.gridFont;
				this.VendorGrid.RowTemplate.Height = this.AppConfig.PBumoDataRowHeight;
				this.VendorGrid.AllowUserToResizeRows = true;
				this.BumoGrid.DefaultCellStyle.Font = this.gridFont;
				this.BumoGrid.RowTemplate.Height = this.AppConfig.PBumoDataRowHeight;
				this.BumoGrid.AllowUserToResizeRows = true;
				this.fontSize = this.AppConfig.PBumoDataFontSize;
				this.rowHeight = this.AppConfig.PBumoDataRowHeight;
				FormFieldConfig.CurrentFormName = base.Name;
				// _DhName is set first to this form's name at index 0 for the BumoGrid reads (last
				// argument 0). It is then switched to "PBumo1Dh" for the VendorGrid reads (last
				// argument 1). Each GetEach call returns either the stored comma list or the
				// default shown.
				FormFieldConfig._DhName = this.Database.DhName(base.Name, 0);
				this.viewTabs.Dock = DockStyle.Fill;
				this.BtnTitle.Text = FormFieldConfig.GetEach(1, MessageTranslator.TransMsg(26276), 0, null);
				// These three lists hold widths, data property names and header texts. The column
				// loops below pass the same string by ref to CutInt/CutStr for each column, so
				// column 0 takes the first item, column 1 the second, and so on. With the defaults
				// that gives 120, 50, 60 and 70.
				string text = FormFieldConfig.GetEach(2, "120,50,60,70", 0, null);
				string text2 = FormFieldConfig.GetEach(3, "BUMO,KUBU,OKURE,NEXTBUMO", 0, null);
				string text3 = FormFieldConfig.GetEach(4, MessageTranslator.TransMsg(30684), 0, null);
				FormFieldConfig._DhName = "PBumo1Dh";
				string text4 = FormFieldConfig.GetEach(2, "120,50,60", 1, null);
				string text5 = FormFieldConfig.GetEach(3, "VENDOR,KUBU,OKURE", 1, null);
				string text6 = FormFieldConfig.GetEach(4, MessageTranslator.TransMsg(30685), 1, null);
				this.nextBumoColumn = 3;
				this.BumoGrid.RowHeadersWidth = 21;
				this.VendorGrid.RowHeadersWidth = 21;
				this.VendorGrid.ReadOnly = true;
				this.BumoGrid.ReadOnly = true;
				// When this returns false, load stops here and initSuccess stays false for
				// OnFormShown and OnFormClosing.
				this.initSuccess = this.FormEnvironment.CaleCheck(true);
				if (!this.initSuccess) {
					return;
				}
				// PBumoColumnWidth is read as three integers in turn. columnWidth is later passed
				// to the printer, highlightColumnWidth is used for days whose GetCDays value is 0,
				// and normalColumnWidth is used for all other days.
				string text7 = this.AppConfig.PBumoColumnWidth;
				this.columnWidth = this.Dialogs.CutInt(ref text7);
				this.highlightColumnWidth = this.Dialogs.CutInt(ref text7);
				this.normalColumnWidth = this.Dialogs.CutInt(ref text7);
				new SeikTable();
				this.ComputeTodayIndex();
				// CaleFind locates today's position in the calendar and reports through
				// hasPlanDate whether a match was found.
				this.pastLimitIndex = this.Dialogs.CaleFind(AppGlobals.Today19S, 0, out this.hasPlanDate);
				// Builds the four fixed BumoGrid columns. Columns below BumoStartColumn are frozen
				// and shaded with FixReadOnlyColor, and none of them can be sorted.
				for (int i = 0; i < 4; i++) {
					DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
					dataGridViewTextBoxColumn.HeaderText = this.Dialogs.CutStr(ref text3);
					dataGridViewTextBoxColumn.DataPropertyName = this.Dialogs.CutStr(ref text2);
					dataGridViewTextBoxColumn.Width = this.Dialogs.CutInt(ref text);
					if (i < this.BumoStartColumn) {
						dataGridViewTextBoxColumn.Frozen = true;
						dataGridViewTextBoxColumn.DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
					}
					dataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
					this.BumoGrid.Columns.Add(dataGridViewTextBoxColumn);
				}
				// Builds the same kind of fixed block for VendorGrid, but with three columns,
				// using VendorStartColumn.
				for (int j = 0; j < 3; j++) {
					DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
					dataGridViewTextBoxColumn2.HeaderText = this.Dialogs.CutStr(ref text6);
					dataGridViewTextBoxColumn2.DataPropertyName = this.Dialogs.CutStr(ref text5);
					dataGridViewTextBoxColumn2.Width = this.Dialogs.CutInt(ref text4);
					if (j < this.VendorStartColumn) {
						dataGridViewTextBoxColumn2.Frozen = true;
						dataGridViewTextBoxColumn2.DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
					}
					dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
					this.VendorGrid.Columns.Add(dataGridViewTextBoxColumn2);
				}
				// Adds one day column to each grid for every k, both named "PV"+k. Because the
				// fixed blocks differ, the same day sits at different indexes: day k=5 is BumoGrid
				// column 4+5-1=8 and VendorGrid column 3+5-1=7. The tooltip shows the full date
				// and the header shows the shorter form.
				for (int k = 1; k <= AppGlobals.Maxb; k++) {
					DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
					DataGridViewTextBoxColumn dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
					dataGridViewTextBoxColumn3.Name = "PV" + k.ToString();
					dataGridViewTextBoxColumn4.Name = "PV" + k.ToString();
					dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
					dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
					dataGridViewTextBoxColumn3.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomRight;
					dataGridViewTextBoxColumn4.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomRight;
					text = this.Dialogs.ShowDateFormat(this.Dialogs.GetDate(k));
					dataGridViewTextBoxColumn3.ToolTipText = text;
					dataGridViewTextBoxColumn4.ToolTipText = text;
					text = this.Dialogs.ShowDateFormatMDS(this.Dialogs.GetDate(k));
					// A GetCDays value of 0 on the OffdayCaleNo calendar marks the day specially:
					// the header keeps only its last two characters, gets a red background and
					// uses highlightColumnWidth.
					if (this.Dialogs.GetCDays(this.AppConfig.OffdayCaleNo, k) == 0m) {
						text = this.Dialogs.LastStr(text, 2);
						dataGridViewTextBoxColumn3.Width = this.highlightColumnWidth;
						dataGridViewTextBoxColumn4.Width = this.highlightColumnWidth;
						dataGridViewTextBoxColumn3.HeaderText = text;
						dataGridViewTextBoxColumn4.HeaderText = text;
						dataGridViewTextBoxColumn3.HeaderCell.Style.BackColor = System.Drawing.Color.Red;
						dataGridViewTextBoxColumn4.HeaderCell.Style.BackColor = System.Drawing.Color.Red;
					} else {
						dataGridViewTextBoxColumn3.HeaderText = text;
						dataGridViewTextBoxColumn4.HeaderText = text;
						dataGridViewTextBoxColumn3.Width = this.normalColumnWidth;
						dataGridViewTextBoxColumn4.Width = this.normalColumnWidth;
					}
					// Day columns with k below ShiftColumnLimit get emptyCellColor as their
					// default cell background.
					if (k < this.ShiftColumnLimit) {
						dataGridViewTextBoxColumn3.DefaultCellStyle.BackColor = this.emptyCellColor;
						dataGridViewTextBoxColumn4.DefaultCellStyle.BackColor = this.emptyCellColor;
					}
					this.BumoGrid.Columns.Add(dataGridViewTextBoxColumn3);
					this.VendorGrid.Columns.Add(dataGridViewTextBoxColumn4);
				}
				// A configured value of 0 is replaced by 1, so TimeUnit is never zero once load
				// has finished.
				this.TimeUnit = this.AppConfig.LoadHyoujiVal;
				if (this.TimeUnit == 0m) {
					this.TimeUnit = 1m;
				}
				// These counts match the fixed blocks built above (4 for BumoGrid, 3 for
				// VendorGrid).
				PlanItem.Plans.FixColsB = 4;
				PlanItem.Plans.FixColsV = 3;
				// Both grids share the mouse, drag-over, drag-leave and row-height handlers; only
				// DragDrop differs between them. Column reordering is turned off so the index
				// layout built above stays in place.
				this.BumoGrid.AllowDrop = true;
				this.BumoGrid.MouseDown += this.OnGridMouseDown;
				this.BumoGrid.MouseMove += this.OnGridMouseDown2;
				this.BumoGrid.DragOver += this.OnGridDragOver;
				this.BumoGrid.DragDrop += this.OnDateGridDragDrop;
				this.BumoGrid.DragLeave += this.OnGridRefresh;
				this.BumoGrid.MouseUp += this.OnGridMouseDown3;
				this.BumoGrid.RowHeightChanged += this.RowHeightChanged;
				this.BumoGrid.AllowUserToOrderColumns = false;
				this.VendorGrid.AllowDrop = true;
				this.VendorGrid.MouseDown += this.OnGridMouseDown;
				this.VendorGrid.MouseMove += this.OnGridMouseDown2;
				this.VendorGrid.DragOver += this.OnGridDragOver;
				this.VendorGrid.DragDrop += this.OnVendorGridDragDrop;
				this.VendorGrid.DragLeave += this.OnGridRefresh;
				this.VendorGrid.MouseUp += this.OnGridMouseDown3;
				this.VendorGrid.RowHeightChanged += this.RowHeightChanged;
				this.VendorGrid.AllowUserToOrderColumns = false;
				this.MenuRecordCount.Click += this.ShowPlanCountMessage;
				// The config value is read as a percentage. For example, "150" gives 150/100 =
				// 1.5, and a result of 0 falls back to 1.5. barScaleUnit below works the same way
				// with a fallback of 1.2.
				this.cellHeightUnit = this.Dialogs.ConvDbl(this.AppConfig.MaxFukaritu) / 100.0;
				if (this.cellHeightUnit == 0.0) {
					this.cellHeightUnit = 1.5;
				}
				this.barScaleUnit = this.Dialogs.ConvDbl(this.AppConfig.CheckFukaritu) / 100.0;
				if (this.barScaleUnit == 0.0) {
					this.barScaleUnit = 1.2;
				}
				// This runs after the fixed columns' Frozen flags were set from the earlier start
				// columns. Here it only changes the BumoStartColumn and VendorStartColumn values
				// read later, such as the Header write in OnFormClosing.
				this.SkipOkure = this.AppConfig.NoUseOkure;
				if (this.SkipOkure) {
					this.BumoStartColumn = 2;
				}
				if (this.SkipOkure) {
					this.VendorStartColumn = 2;
				}
				this.csvToolStripMenuItem = new MacroMenuItem();
				this.csvToolStripMenuItem.Name = "MenuCSV";
				this.csvToolStripMenuItem.Text = MessageTranslator.TransMsg(42455);
				// The main menu is cleared and rebuilt in this fixed order, including the CSV item
				// created just above, so any designer order is discarded.
				this.MenuMain.Items.Clear();
				this.MenuMain.Items.AddRange(new ToolStripItem[]
				{
					this.MenuToMenu,
					this.MenuClose,
					this.MenuPrint,
					this.csvToolStripMenuItem,
					this.MenuPBumoKikan,
					this.MenuFukaRitu,
					this.MenuRecordCount,
					this.MenuLog,
					this.MenuHelp
				});
				this.csvToolStripMenuItem.Click += this.ExportCsv;
				this.BarDesName.BtnV.Image = BRABERIO.Properties.Resources.DesName;
				this.zoomInButton.Image = BRABERIO.Properties.Resources.ZoomOut;
				this.BtnHeighALL.Image = BRABERIO.Properties.Resources.ZoomIn;
				this.DropAnchor.BtnV.Image = BRABERIO.Properties.Resources.Kensaku;
				// PlanChanged is true when any entry in CNList already has Changed set.
				this.PlanChanged = this.HasChangedPlan();
				// Restores the search text from the per-user private entry "SiboriEdi", keyed by
				// user and form name, and builds the filter from it. OnFormClosing writes the same
				// entry.
				TContRc tContRc = default(TContRc);
				tContRc.UserID = AppGlobals.MyUserID;
				tContRc.Section = base.Name;
				tContRc.Entry = "SiboriEdi";
				tContRc.IntVal = 0;
				tContRc = this.SettingStore.GetRc(tContRc, AppGlobals.AttribType.prv);
				this.searchBox.Text = tContRc.TextVal;
				this.BuildSearchFilter();
				tContRc.UserID = AppGlobals.MyUserID;
				tContRc.Section = base.Name;
				// "RenkeiBtn" holds three comma flags in the order BtnDouki, BtnChousei,
				// BtnGyakutenn, matching the "1,0,0"-style text OnFormClosing writes. When the
				// entry is empty, BtnChousei is the default.
				tContRc.Entry = "RenkeiBtn";
				tContRc.IntVal = 0;
				tContRc = this.SettingStore.GetRc(tContRc, AppGlobals.AttribType.prv);
				if (TextExtensions.isNull(tContRc.TextVal)) {
					this.BtnGyakutenn.Checked = false;
					this.BtnDouki.Checked = false;
					this.BtnChousei.Checked = true;
				} else {
					this.BtnDouki.Checked = this.Dialogs.s2b(this.Dialogs.CutStr(ref tContRc.TextVal));
					this.BtnChousei.Checked = this.Dialogs.s2b(this.Dialogs.CutStr(ref tContRc.TextVal));
					this.BtnGyakutenn.Checked = this.Dialogs.s2b(this.Dialogs.CutStr(ref tContRc.TextVal));
				}
				this.BtnMeisai.Checked = this.AppConfig.PBumoOpenMeisai;
				this.BtnDispFukaLine.Checked = true;
				this.BtnDispNotPlan.Checked = false;
				// Clearing CurrentCell leaves both grids with no selected cell when the form
				// opens.
				this.BumoGrid.CurrentCell = null;
				this.VendorGrid.CurrentCell = null;
				this.actionPanel.BtnDo.Click += this.ApplyAmountChange;
				this.setGroupEnabled = this.Permissions.Bought(this.FieldList.OptSetSeisan);
				this.Permissions.SetObjFunc(this.BtnMakeData.Name, this.FieldList.OptBumoGant);
				this.AppConfig.SetHint(this.BtnMakeData, this.AppConfig.KeyMainBtn);
				this.AppConfig.SetHint(this.BtnMeisai, this.AppConfig.KeySubBtn);
				this.AppConfig.SetHint(this.BtnDesKansei, this.AppConfig.KeyKansei);
				this.AppConfig.SetHint(this.BtnDesKout, this.AppConfig.KeyKout);
				this.AppConfig.SetHint(this.BtnDesShousai, this.AppConfig.KeyShousai);
				this.AppConfig.SetHint(this.BtnDesGai, this.AppConfig.KeyGai);
				// Without write rights on fcPBumoCanWrite, BtnMakeData is disabled and its tooltip
				// explains why. That disabled state then affects the refresh decision below.
				if (!this.Permissions.MyKengenRW(AppStartup.FileLib.fcPBumoCanWrite)) {
					this.BtnMakeData.Enabled = false;
					this.BtnMakeData.ToolTipText = MessageTranslator.TransMsg(34508);
				}
				// The brush uses the grid's default back color. The linkSlip pens are red and the
				// seiban pens orange, and each done pen is wider than the matching open pen (3 vs
				// 1, 4 vs 2, 3 vs 1).
				this._LateBase_backColor = this.BumoGrid.DefaultCellStyle.BackColor;
				this.upperFillBrush = new System.Drawing.SolidBrush(this._LateBase_backColor);
				this.baseLinePen = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark, 1f);
				this.openPen = new System.Drawing.Pen(AppGlobals.BGray8, 1f);
				this.linkSlipOpenPen = new System.Drawing.Pen(System.Drawing.Color.Red, 2f);
				this.seibanOpenPen = new System.Drawing.Pen(System.Drawing.Color.Orange, 1f);
				this.donePen = new System.Drawing.Pen(AppGlobals.BGray8, 3f);
				this.linkSlipDonePen = new System.Drawing.Pen(System.Drawing.Color.Red, 4f);
				this.seibanDonePen = new System.Drawing.Pen(System.Drawing.Color.Orange, 3f);
				this.BarHyouji.BtnV.Image = BRABERIO.Properties.Resources.Sonota;
				this.DPnlCale.BtnDo.Visible = false;
				this.MenuPrint.Click += this.PrintGantt;
				// Existing plans that cannot be modified put the form into read-only mode.
				if (PlanItem.Plans.CNList.Count > 0 && !PlanItem.dCanModify) {
					this.SetEditable(false);
				}
				// With no plans, the grids refresh only if BtnMakeData is disabled or the search
				// box is empty. So the only case that skips the refresh is: no plans, BtnMakeData
				// enabled, and saved search text present. With plans, the grids always refresh.
				if (PlanItem.Plans.CNList.Count == 0) {
					if (this.BtnMakeData.Enabled && TextExtensions.isNull(this.searchBox.Text) || !this.BtnMakeData.Enabled) {
						this.RefreshGrids(false, false);
					}
				} else {
					this.RefreshGrids(false, false);
				}
				this.BarSeiban.BtnV.Image = BRABERIO.Properties.Resources.Seiban;
				this.BarRendou.BtnV.Image = BRABERIO.Properties.Resources.Mode;
				this.rangePanel.BtnDo.Click += this.RangeChanged;
				this.planPanel.BtnDo.Click += this.CostChanged;
				this.SearchPanel.BtnDo.Click += this.SearchOnChange;
				this.SearchPanel.BtnClear_Jyoku.Click += this.ResetSearchFields;
				this.SearchPanel.BtnSearchSita.ToolTipText = MessageTranslator.TransMsg(44612);
				this.SearchPanel.BtnSearchSita.Click += this.FindNext;
				this.SearchPanel.BtnSearchUe.ToolTipText = MessageTranslator.TransMsg(44613);
				this.SearchPanel.BtnSearchUe.Click += this.FindPrevious;
				this.EditVal.valueCombo.KeyDown += this.OnComboKeyDown;
				this.EditVal.KeyDown += this.OnComboKeyDown;
				this.operatorBox.KeyDown += this.OnEditKeyDown;
				this.operatorBox.Items.Clear();
				// operatorBox gets five operators and defaults to equality. The ten panel operator
				// combos below get the same five plus cNasiStr, and each defaults to cNasiStr.
				this.operatorBox.Items.AddRange(new object[]
				{
					AppGlobals.cEQStr,
					AppGlobals.cPEQStr,
					AppGlobals.cIncStr,
					AppGlobals.cLGStr,
					AppGlobals.cSMLStr
				});
				this.operatorBox.Text = AppGlobals.cEQStr;
				this.BtnNot.Text = AppGlobals.cNotStr;
				this.BtnNot.Checked = false;
				this.ComboField.Items.Clear();
				// The leading empty entry lets a field combo start blank. This one array is shared
				// by ComboField and all ten ComboFieldOnPnl combos.
				this.allowedValues = new object[]
				{
					"",
					MessageTranslator.TransMsg(1739),
					MessageTranslator.TransMsg(1740),
					MessageTranslator.TransMsg(13968),
					MessageTranslator.TransMsg(13969),
					MessageTranslator.TransMsg(1916),
					MessageTranslator.TransMsg(3225),
					MessageTranslator.TransMsg(3226),
					MessageTranslator.TransMsg(12881),
					MessageTranslator.TransMsg(31799),
					MessageTranslator.TransMsg(2277),
					MessageTranslator.TransMsg(12880),
					MessageTranslator.TransMsg(3227),
					MessageTranslator.TransMsg(3184),
					MessageTranslator.TransMsg(3185),
					MessageTranslator.TransMsg(3249),
					MessageTranslator.TransMsg(3231),
					MessageTranslator.TransMsg(3241),
					MessageTranslator.TransMsg(3065),
					MessageTranslator.TransMsg(31970),
					MessageTranslator.TransMsg(13374),
					MessageTranslator.TransMsg(13375)
				};
				this.ComboField.Items.AddRange(this.allowedValues);
				this.ComboField.Text = "";
				this.SearchPanel.BtnAnd_Jyoku.Checked = true;
				this.SearchPanel.BtnOr_Jyoku.Checked = false;
				object[] items = new object[]
				{
					AppGlobals.cEQStr,
					AppGlobals.cPEQStr,
					AppGlobals.cIncStr,
					AppGlobals.cLGStr,
					AppGlobals.cSMLStr,
					AppGlobals.cNasiStr
				};
				this.ComboOpeOnPnl1.Items.Clear();
				this.ComboOpeOnPnl1.Items.AddRange(items);
				this.ComboOpeOnPnl1.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl1.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl2.Items.Clear();
				this.ComboOpeOnPnl2.Items.AddRange(items);
				this.ComboOpeOnPnl2.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl2.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl3.Items.Clear();
				this.ComboOpeOnPnl3.Items.AddRange(items);
				this.ComboOpeOnPnl3.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl3.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl4.Items.Clear();
				this.ComboOpeOnPnl4.Items.AddRange(items);
				this.ComboOpeOnPnl4.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl4.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl5.Items.Clear();
				this.ComboOpeOnPnl5.Items.AddRange(items);
				this.ComboOpeOnPnl5.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl5.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl6.Items.Clear();
				this.ComboOpeOnPnl6.Items.AddRange(items);
				this.ComboOpeOnPnl6.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl6.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl7.Items.Clear();
				this.ComboOpeOnPnl7.Items.AddRange(items);
				this.ComboOpeOnPnl7.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl7.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl8.Items.Clear();
				this.ComboOpeOnPnl8.Items.AddRange(items);
				this.ComboOpeOnPnl8.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl8.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl9.Items.Clear();
				this.ComboOpeOnPnl9.Items.AddRange(items);
				this.ComboOpeOnPnl9.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl9.Text = AppGlobals.cNotStr;
				this.ComboOpeOnPnl10.Items.Clear();
				this.ComboOpeOnPnl10.Items.AddRange(items);
				this.ComboOpeOnPnl10.Text = AppGlobals.cNasiStr;
				this.BtnNotOnPnl10.Text = AppGlobals.cNotStr;
				this.ComboFieldOnPnl1.Items.Clear();
				this.ComboFieldOnPnl1.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl1.Text = "";
				this.ComboFieldOnPnl2.Items.Clear();
				this.ComboFieldOnPnl2.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl2.Text = "";
				this.ComboFieldOnPnl3.Items.Clear();
				this.ComboFieldOnPnl3.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl3.Text = "";
				this.ComboFieldOnPnl4.Items.Clear();
				this.ComboFieldOnPnl4.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl4.Text = "";
				this.ComboFieldOnPnl5.Items.Clear();
				this.ComboFieldOnPnl5.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl5.Text = "";
				this.ComboFieldOnPnl6.Items.Clear();
				this.ComboFieldOnPnl6.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl6.Text = "";
				this.ComboFieldOnPnl7.Items.Clear();
				this.ComboFieldOnPnl7.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl7.Text = "";
				this.ComboFieldOnPnl8.Items.Clear();
				this.ComboFieldOnPnl8.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl8.Text = "";
				this.ComboFieldOnPnl9.Items.Clear();
				this.ComboFieldOnPnl9.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl9.Text = "";
				this.ComboFieldOnPnl10.Items.Clear();
				this.ComboFieldOnPnl10.Items.AddRange(this.allowedValues);
				this.ComboFieldOnPnl10.Text = "";
				// Font sizes are applied before the header labels are placed. The labels then run
				// left to right as field, value, operator, not, each offset by the width of the
				// row-1 control before it.
				this.FormEnvironment.SetFontSizeAll(this, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
				this.lblFieldOnPnl.Left = this.BarShibori1.Left + 10;
				this.lblValOnPnl.Left = this.lblFieldOnPnl.Left + this.ComboFieldOnPnl1.Width;
				this.lblOpeOnPnl.Left = this.lblValOnPnl.Left + this.EditValOnPnl1.Width;
				this.lblNotOnPnl.Left = this.lblOpeOnPnl.Left + this.ComboOpeOnPnl1.Width;
				this.summaryHeaderBar.BtnV.Image = BRABERIO.Properties.Resources.User;
				this.bGroup.BtnV.Image = BRABERIO.Properties.Resources.User;
				this.BindSelectButtons();
				this.calendar.DateSelected += this.OnCalendarDateChanged;
				// The timer starts disabled, with a 1900 ms interval and TimerDispHint_Tick
				// attached.
				this.tooltipTimer.Enabled = false;
				this.tooltipTimer.Interval = 1900;
				this.tooltipTimer.Tick += this.TimerDispHint_Tick;
			}
		}
		/// <summary>
		/// Shows a message instead of exporting when the current tab's row list is empty (RowsListB
		/// for basicTab, RowsListV for summaryTab). Otherwise it asks for two text values, the
		/// first defaulting to today's formatted date.
		/// </summary>
		private void ExportCsv(object sender, EventArgs e) {
			if ((this.viewTabs.SelectedTab == this.basicTab && PlanItem.Plans.RowsListB.Count <= 0) || (this.viewTabs.SelectedTab == this.summaryTab && PlanItem.Plans.RowsListV.Count <= 0)) {
				this.Dialogs.MsgS(MessageTranslator.TransMsg(31179), null, null);
			} else {
				TResultRc[] array = null;
				DialogButton dialogResult = this.Dialogs.InputQuery(MessageTranslator.TransMsg(42456), "", new DialogButton[]
				{
					DialogButton.Jikkou,
					DialogButton.Cancel
				}, "", MessageTranslator.TransMsg(3178), this.Dialogs.ShowDateFormat(AppGlobals.Today19S), TIQType.Txt, "", MessageTranslator.TransMsg(3179), "", TIQType.Txt, out array, null);
				if (dialogResult != DialogButton.Cancel) {
					string text = this.AppConfig.OutputFileDirectory;
					// This only shows a message; the export continues and the folder dialog below
					// opens at this path.
					if (!System.IO.Directory.Exists(text)) {
						this.Dialogs.MsgS(MessageTranslator.TransMsg(33560) + "\r\n\"" + text + "\"", null, null);
					}
					string resultStr = array[0].ResultStr;
					string resultStr2 = array[1].ResultStr;
					// Each value is checked as a date. Text that fails the check becomes an empty
					// string and is passed to the writer as blank rather than stopping the export.
					if (TextExtensions.isNotNull(resultStr)) {
						if (!this.Dialogs.SetDateFormatChk(ref resultStr, false)) {
							resultStr = "";
						}
					}
					if (TextExtensions.isNotNull(resultStr2)) {
						if (!this.Dialogs.SetDateFormatChk(ref resultStr2, false)) {
							resultStr2 = "";
						}
					}
					// Outside AutoTask mode the user picks the folder. Cancelling returns without
					// writing a file, and an OK choice is saved as the per-user
					// "TextFile/WriteFolder" text. In AutoTask mode OutputFileDirectory is used as
					// it is.
					if (!AppGlobals.AutoTask.On) {
						System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
						folderBrowserDialog.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + text;
						// RootFolder is Desktop unless the Desktop path resolves to empty, in
						// which case DesktopDirectory is used.
						if (TextExtensions.isNull(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))) {
							folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
						} else {
							folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
						}
						folderBrowserDialog.SelectedPath = text;
						if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
							text = folderBrowserDialog.SelectedPath;
							this.SettingStore.SetTxt(AppGlobals.MyUserID, "TextFile", "WriteFolder", text, AppGlobals.AttribType.prv);
						} else {
							return;
						}
					}
					// Adds a trailing backslash so the file name can be appended directly, for
					// example "C:\out" becomes "C:\out\".
					if (!text.EndsWith("\\")) {
						text += "\\";
					}
					// Each grid writes to its own translated file name, in the encoding named by
					// PrintCSVFileEncode.
					if (this.CurrentGrid == this.VendorGrid) {
						this.CurrentGrid.WriteCSVForGnt(text + MessageTranslator.TransMsg(42457), new System.Collections.Generic.List<string>(), this.Dialogs.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode), resultStr, resultStr2, this.AppConfig.WriteHeaderTitle);
					} else {
						this.CurrentGrid.WriteCSVForGnt(text + MessageTranslator.TransMsg(42458), new System.Collections.Generic.List<string>(), this.Dialogs.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode), resultStr, resultStr2, this.AppConfig.WriteHeaderTitle);
					}
					// The configured directory changes only when the folder used differs from it
					// and the user confirms.
					if (text != this.AppConfig.OutputFileDirectory && this.Dialogs.MsgDlg(MessageTranslator.TransMsg(33561), null)) {
						this.AppConfig.OutputFileDirectory = text;
					}
				}
			}
		}
		/// <summary>
		/// Jikkou prints and Preview previews; Cancel does nothing.
		/// </summary>
		private void PrintGantt(object sender, EventArgs e) {
			TResultRc[] array = null;
			DialogButton tIQBtn = this.Dialogs.InputQuery(MessageTranslator.TransMsg(41297), "", new DialogButton[]
			{
				DialogButton.Jikkou,
				DialogButton.Preview,
				DialogButton.Cancel
			}, "", MessageTranslator.TransMsg(32899), this.Dialogs.ShowDateFormat(AppGlobals.Today19S), TIQType.Txt, "", MessageTranslator.TransMsg(32900), this.AppConfig.PrintDaysBGant.ToString(), TIQType.Txt, out array, null);
			if (tIQBtn != DialogButton.Cancel) {
				TreePrinter tPrinterFormat = new TreePrinter(this.AppConfig.PrintFontSizeBGant);
				// The fixed column count passed to the printer matches what OnFormLoad built: 4 on
				// basicTab and 3 otherwise.
				int num = 3;
				if (this.viewTabs.SelectedTab == this.basicTab) {
					num = 4;
				}
				// The days value entered is stored in PrintDaysBGant before printing, so it
				// becomes the dialog's default next time.
				this.AppConfig.PrintDaysBGant = this.Dialogs.ConvI(array[1].ResultStr);
				tPrinterFormat.StartBGantPrint(this.CurrentGrid, tIQBtn == DialogButton.Preview, num, this.columnWidth, this.Dialogs.SetDateFormat(array[0].ResultStr), this.AppConfig.PrintDaysBGant, this.viewTabs.SelectedTab.Text + MessageTranslator.TransMsg(19184));
			}
		}
		/// <summary>
		/// Maps KeyMainBtn to BtnMakeData, KeySubBtn to BtnMeisai and Home to BtnToday. Because of
		/// the else-if chain, only the first match runs when keys coincide, and the base handler is
		/// always called afterwards.
		/// </summary>
		public override void TM00_KeyDown(object sender, KeyEventArgs e) {
			if (TextExtensions.In(e.KeyCode, new Keys[]
			{
				this.AppConfig.KeyMainBtn
			})) {
				this.FormEnvironment.ClickV(this.BtnMakeData, ref e);
			} else if (TextExtensions.In(e.KeyCode, new Keys[]
			{
				this.AppConfig.KeySubBtn
			})) {
				this.FormEnvironment.ClickV(this.BtnMeisai, ref e);
			} else if (TextExtensions.In(e.KeyCode, new Keys[]
			{
				Keys.Home
			})) {
				this.FormEnvironment.ClickV(this.BtnToday, ref e);
			}
			base.TM00_KeyDown(sender, e);
		}
		/// <summary>
		/// Re-lays out the header toolbar each time PnlHeader is resized. OnFormShown attaches this
		/// handler after its own first layout.
		/// </summary>
		public void On_pnlHeader_SizeChanged(object sender, EventArgs e) {
			if (this.FormEnvironment != null) {
				this.FormEnvironment.SortToolBar(this, this.PnlHeader);
			}
		}
		/// <summary>
		/// Returns false, after a two-line message, when CNList is empty; otherwise returns true.
		/// </summary>
		public bool CheckExistPBumoData() {
			bool result = true;
			if (PlanItem.Plans.CNList.Count <= 0) {
				this.Dialogs.MsgS(MessageTranslator.TransMsg(47031) + "\r\n" + MessageTranslator.TransMsg(47032), null, null);
				result = false;
			}
			return result;
		}
		private void OnFormShown(object sender, EventArgs e) {
			// When load failed its calendar check, the form only clicks BtnTitle and skips the
			// rest of the setup.
			if (!this.initSuccess) {
				this.FormEnvironment.Click(this.BtnTitle, true);
				return;
			}
			this.DispToday();
			// These handlers are attached here, after load, so the width assignments made while
			// building the columns happened before they were attached.
			this.BumoGrid.ColumnWidthChanged += this.OnColumnWidthChanged;
			this.VendorGrid.ColumnWidthChanged += this.OnColumnWidthChanged;
			if (!this.Permissions.MyKengenRW(this.ThisFunc)) {
				this.BtnWrite.Enabled = false;
			}
			if (!this.CmbSeiban.Items.Contains("")) {
				this.CmbSeiban.Items.Insert(0, "");
			}
			// Without the BumoGant option, the summary tab is removed and VendorGrid is hidden.
			if (!AppStartup.Opt.BumoGant) {
				this.viewTabs.TabPages.Remove(this.summaryTab);
				this.VendorGrid.Visible = false;
			}
			this.isResizing = false;
			this.summaryHeaderBar.Visible = true;
			this.bGroup.Visible = false;
			this.FormEnvironment.SortToolBar(this, this.PnlHeader);
			this.PnlHeader.SizeChanged += this.On_pnlHeader_SizeChanged;
			this.BtnDispFukaKouki.Checked = this.AppConfig.KoukiScattFuka;
			// Without write rights on ThisFunc, BtnDispKouki is both cleared and disabled.
			if (!this.Permissions.MyKengenRW(this.ThisFunc)) {
				this.BtnDispKouki.Checked = false;
				this.BtnDispKouki.Enabled = false;
			}
		}
		/// <summary>
		/// Runs only after a successful load. e.Cancel takes PromptSaveChanges's result, and the
		/// settings below are written whether or not the close is cancelled.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e) {
			if (this.initSuccess) {
				if (this.DPnlCale.Visible) {
					this.DPnlCale.Switch(-1);
				}
				e.Cancel = this.PromptSaveChanges();
				string text = "";
				string text2 = "";
				string text3 = "";
				// Each list keeps a trailing comma, for example "BUMO,KUBU,OKURE,NEXTBUMO," and
				// "120,50,60,70,". The Header entry is stored with BumoStartColumn.
				for (int i = 0; i < 4; i++) {
					text = text + this.BumoGrid.Columns[i].DataPropertyName + ",";
					text2 = text2 + this.BumoGrid.Columns[i].HeaderText + ",";
					text3 = text3 + this.BumoGrid.Columns[i].Width.ToString() + ",";
				}
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 0), "Field", "", 0, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text, AppGlobals.AttribType.pub);
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 0), "Header", "", this.BumoStartColumn, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text2, AppGlobals.AttribType.pub);
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 0), "Width", "", 0, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text3, AppGlobals.AttribType.pub);
				text = "";
				text2 = "";
				text3 = "";
				// The VendorGrid block covers its three fixed columns and is written under DhName
				// index 1.
				for (int j = 0; j < 3; j++) {
					text = text + this.VendorGrid.Columns[j].DataPropertyName + ",";
					text2 = text2 + this.VendorGrid.Columns[j].HeaderText + ",";
					text3 = text3 + this.VendorGrid.Columns[j].Width.ToString() + ",";
				}
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 1), "Field", "", 0, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text, AppGlobals.AttribType.pub);
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 1), "Header", "", this.VendorStartColumn, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text2, AppGlobals.AttribType.pub);
				this.SettingStore.WriteCnt("ALL", base.Name, this.Database.DhName(base.Name, 1), "Width", "", 0, this.Dialogs.ConvD(this.BumoGrid.ColumnCount), text3, AppGlobals.AttribType.pub);
				TContRc tContRc = default(TContRc);
				tContRc.UserID = AppGlobals.MyUserID;
				tContRc.Section = base.Name;
				tContRc.Entry = "SiboriEdi";
				tContRc.TextVal = this.searchBox.Text.Trim();
				this.SettingStore.WriteCntRc(tContRc, AppGlobals.AttribType.prv);
				tContRc.UserID = AppGlobals.MyUserID;
				tContRc.Section = base.Name;
				tContRc.Entry = "RenkeiBtn";
				// BtnDouki wins over BtnChousei. If neither is checked, "0,0,1" is written even
				// when BtnGyakutenn is unchecked, so the next load restores BtnGyakutenn as
				// checked.
				if (this.BtnDouki.Checked) {
					tContRc.TextVal = "1,0,0";
				} else if (this.BtnChousei.Checked) {
					tContRc.TextVal = "0,1,0";
				} else {
					tContRc.TextVal = "0,0,1";
				}
				this.SettingStore.WriteCntRc(tContRc, AppGlobals.AttribType.prv);
				// Widths are built with a leading comma that RemoveStart then drops, for example
				// 80 and 40 give ",80,40" and then "80,40". Nothing is written when maeGrid has no
				// columns.
				if (this.maeGrid.ColumnCount > 0) {
					string text4 = "";
					for (int k = 0; k < this.maeGrid.ColumnCount; k++) {
						text4 = text4 + "," + this.maeGrid.Columns[k].Width.ToString();
					}
					text4 = TextExtensions.RemoveStart(text4, 1);
					this.SettingStore.SetTxt(AppGlobals.MyUserID, base.Name, "GridZengoColumnWidth", text4, AppGlobals.AttribType.prv);
				}
			}
		}
		private void CloseForm(object sender, EventArgs e) {
			base.Close();
		}
		/// <summary>
		/// Returns true at the first plan with Changed set, and false when CNList is empty or no
		/// plan has changed.
		/// </summary>
		private bool HasChangedPlan() {
			foreach (System.Collections.Generic.KeyValuePair<string, PlanItem> current in PlanItem.Plans.CNList) {
				if (current.Value.Changed) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Scrolls whichever grid is current, passing that grid's fixed column end.
		/// </summary>
		public void DispToday() {
			if (this.CurrentGrid == this.VendorGrid) {
				this.VendorGrid.SetDispColumn(this.VendorFixedColumnEnd);
			} else {
				this.BumoGrid.SetDispColumn(this.BumoFixedColumnEnd);
			}
		}
		private void OnTodayRefresh(object sender, EventArgs e) {
			this.DispToday();
		}
	}
}
