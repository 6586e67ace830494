/*
 * Windows Forms entry screen that records PAct rows against pick rows. MainDh lists the pick rows,
 * SubDh holds the single row being entered, and PActDh lists existing PAct rows for the Modi, Del
 * and MinusJitu modes; the two main grids share one screen area and SetActiveDh shows one of them
 * at a time. Clicking or moving through a grid fills the sub row through SetOrgPActData or
 * MeisaiSet_forMinusJitu. The register button sends New mode to IkkatuTouroku, which opens one
 * transaction per selected pick row, and the other modes to a single transaction; every route ends
 * in Touroku, which TranTouroku also calls for rows passed in from outside the grids. Touroku runs
 * either the NewActCheck/NewAct pair or the DelActCheck/DelAct pair, which update the pick, Hiki,
 * SAct, PAct and Zaik tables by SQL and read the shared fields orgPActRc and srcPActRc, so those
 * fields must be set by scroll events or by TranTouroku first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Form that owns the whole PAct entry flow. Besides the inherited MainDh and SubDh it builds
    /// PActDh and TitleDh in Each_Load, and it keeps reusable record cursors (sActRec, pActRec,
    /// stockData) and snapshot records (orgPActRc, srcPActRc) in fields, so the result of a check
    /// depends on which event or mode last wrote those fields.
    /// </summary>
    public class PickActForm : DataEntryForm
    {
        public static PickActForm Instance;
        public DefaultPanel FrmLib;
        /// <summary>
        /// Typed view of SubDh.Database, assigned in Each_Load. SetOrgPActData,
        /// MeisaiSet_forMinusJitu and MeiSubNewRecord write the row being entered through it, so it
        /// stays null until Each_Load has run.
        /// </summary>
        public PActBusiness MeiSubData;
        public PActBusiness TranPActData;
        /// <summary>
        /// Cursor used by NewActCheck, DelActCheck and MeiSubNewRecord. Each_Load creates it, and
        /// EachCheckDeleteRecord and TranTouroku create it again when it is still null, which
        /// covers calls made before Each_Load has run.
        /// </summary>
        StockEntity stockData;
        /// <summary>
        /// Reused row buffer for the remote write. PActRemoteWrite creates it on first use and
        /// empties it with GetNoData on every later call.
        /// </summary>
        public ActivityTable AllActData;
        public int OrgStatus;
        public int LineCount;

        /// <summary>
        /// Reused cursor. NewActCheck, Touroku and SetPOrderPickList each run a new query into it,
        /// so its contents are whatever that query last returned.
        /// </summary>
        ActTable2 sActRec = new ActTable2(); // For SActTbl
        PActBusiness pActRec = new PActBusiness(); // For PActTbl

        /// <summary>
        /// PAct row as it stood before the edit. On_AfterScroll sets it when PActDh moves, Touroku
        /// overwrites it with AllOrg in Del and Modi, and TranTouroku sets it for an existing row.
        /// DelActCheck, DelAct and the Modi branch of NewActCheck read it, and
        /// MeisaiSet_forMinusJitu clears it.
        /// </summary>
        TPActRc orgPActRc;
        /// <summary>
        /// Source PAct row that a MinusJitu entry reverses. MeisaiSet_forMinusJitu and TranTouroku
        /// set it; NewActCheck, NewAct and PActRemoteWrite read its Jitu0, TUVol, fromPS and key
        /// fields.
        /// </summary>
        TPActRc srcPActRc;
        public DataHouseControl PActDh;
        public DataHouseControl TitleDh;
        DataRowEditor titleData;
        /// <summary>
        /// Private data host that TranTouroku builds once on its first call and reuses for every
        /// later call, with tranDb as its database and tranAddDb as its AddDb.
        /// </summary>
        DataHouseControl tranDh;
        PActBusiness tranDb;
        PActBusiness tranAddDb;
        PickBusiness tranPickData;

        /// <summary>
        /// Copy of MainDh.WhereOrgStr taken in Each_Load. MakeFilter rewrites WhereOrgStr from this
        /// copy on every call, so the Not Exists clause it appends in remote act mode does not pile
        /// up across refreshes.
        /// </summary>
        string orgWhereStr = "";
        /// <summary>
        /// Placeholders that SetTEditDBValidatedEvent replaces with the sub panel's MOTO and HOKAN
        /// controls. MeiSubNewRecord fills their combo lists and PullDownListClear empties them.
        /// </summary>
        EditDbControl editMoto = new EditDbControl();
        EditDbControl editHokan = new EditDbControl();

        /// <summary>
        /// Check item added to MenuDataKanri in Each_Load. MakeFilter reads its Checked state to
        /// decide whether MainDh keeps its original where clause.
        /// </summary>
        MacroMenuItem dataZumiMenuItem = new MacroMenuItem();

        /// <summary>
        /// Placeholders for the navigation panel fields. Each_Load disposes each one and puts in
        /// its place the PnlNaviMeisai control whose _DataField matches, and EditNvPickID_KeyDown
        /// builds its search from their _StrVal values.
        /// </summary>
        public EditDbControl EditNvPickID = new EditDbControl();
        public EditDbControl EditNvPorder = new EditDbControl();
        public EditDbControl EditNvPeda = new EditDbControl();
        public EditDbControl EditNvCode = new EditDbControl();
        public EditDbControl EditNvName = new EditDbControl();
        public EditDbControl EditNvMoto = new EditDbControl();
        public EditDbControl EditNvMotoName = new EditDbControl();
        public EditDbControl EditNvHokan = new EditDbControl();
        public EditDbControl EditNvHokanName = new EditDbControl();
        public EditDbControl EditNvSeiban = new EditDbControl();
        public EditDbControl EditNvBeda = new EditDbControl();
        public EditDbControl EditNvLotName = new EditDbControl();
        public EditDbControl EditNvHID = new EditDbControl();

        IContainer components;
        private StatefulToolStrip TBarDousa;
        public MacroButton BatchButton;
        private MacroButton BitBtnTouroku;
        private MacroButton BitBtnCancel;
        /// <summary>
        /// Designer sets this toggle to checked. SetPOrderPickList reads it to choose between
        /// matching HOKAN to the Moto value and excluding the Hokan value.
        /// </summary>
        private MacroButton TBtnSameMoto;

        public static Type FormType = typeof(PickActForm);

        /// <summary>
        /// The FrmCnt flags are set before InitializeComponent runs, so the base form has them when
        /// the inherited layout is built; a DefaultPanel is then created and handed to base.Lib.
        /// </summary>
        public PickActForm()
            : base()
        {
            base.FrmCnt.UseMainMei = true;
            base.FrmCnt.UseSubDh = true;
            base.FrmCnt.UseTabCnt = true;
            base.FrmCnt.UseLeftPanel = false;
            base.FrmCnt.UseSubMei = true;
            base.FrmCnt.UseTreeView = true;
            base.FrmCnt.UseNaviPanel = true;
            base.FrmCnt.UseModeBtn = true;
            base.FrmCnt.UseNippouMenu = true;
            this.InitializeComponent();
            FrmLib = new DefaultPanel();
            base.Lib = FrmLib;
        }

        /// <summary>
        /// Rewires the inherited layout for this screen. The sub entry grid and PActDh are laid
        /// over MainDh's grid area, the mode buttons, register and cancel buttons are hooked up,
        /// PActDh and TitleDh are created, and the navigation panel's fields are bound to the
        /// EditNv* fields. The order matters: SubDh.Database must exist before MeiSubData is read,
        /// and TitleDh must be set up on PnlNaviMeisai before its controls are scanned.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // In the designer there is no live data to wire, so nothing below runs.
            if (base.DesignMode)
                return;
            // SubDh is made editable and placed to fill MainDh.GridPanel, but it is hidden until a
            // row is picked; it also becomes InptDh, so input goes to the sub row.
            SubDh.ReadOnlyGrid = false;
            SubDh.NeedTourokuBtn = true;
            ClickInvoker.SetFill(SubDh.Grid, MainDh.GridPanel);
            SubDh.Grid.Visible = false;
            InptDh = SubDh;

            // The four mode buttons share one AccessibleName, so all of them are tied to the same
            // navigation panel name.
            string NaviPanelName = "SNTK_NAUP";
            BtnNew000.AccessibleName = NaviPanelName;
            BtnModi000.AccessibleName = NaviPanelName;
            BtnDel000.AccessibleName = NaviPanelName;
            BtnMinusJitu000.AccessibleName = NaviPanelName;
            
            // Mei側の追加、複写、取消ボタンは、Naviを使って入力しているので、消しておく。
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
            SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvPut, SubDh.nvAdd, SubDh.nvDel, SubDh.nvCancel });

            // The current parent of PnlBaseSub.Panel1 is read before the SetFill calls rearrange
            // the panels, because the second call places PnlBaseMain.Panel1 into that original
            // parent.
            Control DPPNP = PnlBaseSub.Panel1.Parent;
            ClickInvoker.SetFill(PnlBaseSub.Panel1, PnlBaseMain.Panel1.Parent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain.Panel1, DPPNP, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain, BasePnlCenter.Panel2, 0, 0);

            // The main tab control is hidden and PnlBaseMain.Panel1 is emptied, which leaves the
            // sub panel as the active input panel.
            TabCntMain.Visible = false;
            PnlBaseMain.Panel1.Controls.Clear();
            ActivePnl.Panel1 = PnlBaseSub.Panel1;

            // All mode buttons are unchecked before their Click handlers are attached; BtnNew000
            // is checked again further down, after the handlers and validated events are in place,
            // so the screen starts in New.
            BtnNew000.Checked = false;
            BtnModi000.Checked = false;
            BtnDel000.Checked = false;
            BtnTouroku00.Checked = false;

            BtnNew000.Click += new System.EventHandler(this.DModeSentakuBtn_Click);
            BtnModi000.Click += new System.EventHandler(this.DModeSentakuBtn_Click);
            BtnDel000.Click += new System.EventHandler(this.DModeSentakuBtn_Click);

            stockData = new StockEntity();
            // The cast assumes SubDh was created with a PActBusiness database; every later write
            // through MeiSubData relies on that.
            MeiSubData = (PActBusiness)SubDh.Database;

            BtnTouroku00.Click += new EventHandler(BitBtnTourokuClick);

            BitBtnCancel.Click += new EventHandler(this.BitBtnCancelClick);

            // The main panel is passed "M" and the sub panel "S"; only "S" turns the MOTO and
            // HOKAN fields into combo boxes.
            SetTEditDBValidatedEvent(this.PnlBaseMain.Panel1, "M");
            SetTEditDBValidatedEvent(this.PnlBaseSub.Panel1, "S");

            BtnNew000.Checked = true;

            SystemSettings.SetHint(BitBtnTouroku, SystemSettings.KeyPost);
            SystemSettings.SetHint(BitBtnCancel, SystemSettings.KeyCancel);
            // The original where clause is saved now, before MakeFilter runs for the first time
            // and rewrites it.
            orgWhereStr = MainDh.WhereOrgStr;

            dataZumiMenuItem.Text = MessageTranslator.TransMsg(30497);
            dataZumiMenuItem.Name = "DataZumi";
            dataZumiMenuItem.Click += new EventHandler(this.DataZumiToolStripMenuItem_Click);
            dataZumiMenuItem.CheckOnClick = true;
            MenuDataKanri.DropDownItems.Add(dataZumiMenuItem);

            // Clicking a main grid row or moving with the arrow keys loads that pick row into the
            // sub row.
            MainDh.Grid.Click += new EventHandler(this.On_MainDhDg_Click);
            MainDh.Grid.KeyUp += new KeyEventHandler(this.MainDhDg_KeyUp);

            // The BtnDesKansei item is removed from the active host's BarDesName, so that filter
            // button is no longer offered; DesNameFilter still checks its Checked state.
            ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesKansei);
            // Creates PActDh as a second grid that fills the same MainDh.GridPanel area; it starts
            // hidden, and SetActiveDh swaps it with MainDh's grid when the mode changes.
            SetAllDh(ref PActDh, null, 2, null, false, null, null, null, true, true);

            ClickInvoker.SetFill(PActDh.Grid, MainDh.GridPanel);
            PActDh.Grid.Visible = false;
            SubDh.Grid.Visible = true;

            PActDh.Grid.Click += new EventHandler(this.PActDh_g_Click);
            PActDh.Grid.KeyUp += new KeyEventHandler(PActDh_g_KeyUp);

            // Title
            SetAllDh(ref TitleDh, null, 3, null, FrmCnt.UseSubMei, PnlNaviMeisai);
            // TitleDh serves the navigation panel. It skips data updates and gets one row, so its
            // fields have a row to bind to.
            titleData = TitleDh.Database;
            TitleDh.SkipDataKoushinFlg = true;
            titleData.AddRow(true);
            LblUeTitle.Text = MessageTranslator.TransMsg(45570);
            LblUeBtn.Visible = true;

            // Walks the navigation panel and takes over each EditDbControl by its _DataField. Key
            // fields become editable, lose their search button and data host, replace the matching
            // EditNv* placeholder (which is disposed) and get EditNvPickID_KeyDown, so pressing
            // Enter in any of them runs a search.
            foreach (Control cc in PnlNaviMeisai.Controls)
            {
                if (cc is EditDbControl)
                {
                    EditDbControl d = (EditDbControl)cc;
                    if (d._DataField == "PICKID")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvPickID.Dispose();
                        EditNvPickID = d;
                        EditNvPickID.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "PORDER")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvPorder.Dispose();
                        EditNvPorder = d;
                        EditNvPorder.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "PEDA")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvPeda.Dispose();
                        EditNvPeda = d;
                        EditNvPeda.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "CODE")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvCode.Dispose();
                        EditNvCode = d;
                        EditNvCode.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "NAME")
                    {
                        d.dataHost = null;
                        EditNvName.Dispose();
                        EditNvName = d;
                    }
                    else if (d._DataField == "MOTO")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvMoto.Dispose();
                        EditNvMoto = d;
                        EditNvMoto.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "MOTONAME")
                    {
                        d.dataHost = null;
                        EditNvMotoName.Dispose();
                        EditNvMotoName = d;
                    }
                    else if (d._DataField == "HOKAN")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvHokan.Dispose();
                        EditNvHokan = d;
                        EditNvHokan.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "HOKANNAME")
                    {
                        d.dataHost = null;
                        EditNvHokanName.Dispose();
                        EditNvHokanName = d;
                    }
                    else if (d._DataField == "SEIBAN")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvSeiban.Dispose();
                        EditNvSeiban = d;
                        EditNvSeiban.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "BEDA")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        // BEDA is the only field that gets the TenKey search button type.
                        d._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
                        d.dataHost = null;
                        EditNvBeda.Dispose();
                        EditNvBeda = d;
                        EditNvBeda.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "LOTNAME")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvLotName.Dispose();
                        EditNvLotName = d;
                        EditNvLotName.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else if (d._DataField == "HID")
                    {
                        d._ReadOnly = false;
                        d._UseSearchBtn = false;
                        d.dataHost = null;
                        EditNvHID.Dispose();
                        EditNvHID = d;
                        EditNvHID.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    else
                    {
                        // Any other field is made editable and still runs the search on Enter.
                        // Because it is not one of the named fields, EditNvPickID_KeyDown maps it
                        // to a column through MainDh.SetBetumei.
                        d._ReadOnly = false;
                        d.EditDbEdt0.KeyDown += new KeyEventHandler(EditNvPickID_KeyDown);
                    }
                    // Applies each control's final _ReadOnly value through SubDh, so the styling
                    // matches what was set above.
                    SubDh.SetReadOnly(ref d, d._ReadOnly);
                }
            }
            // PActDh gets the same trimmed navigation bar as MainDh and SubDh, because its rows
            // are also picked and not edited in place.
            PActDh.DelNaviButton(new MacroButton[] { PActDh.nvCopy, PActDh.nvPut, PActDh.nvAdd, PActDh.nvDel, PActDh.nvCancel });
        } // Each_Load

        /// <summary>
        /// Runs a pick search from the navigation panel when Enter is pressed in New mode. Entering
        /// PORDER or PEDA searches by order key alone and clears the other fields; any other field
        /// ANDs together every filled field. The result is loaded into MainDh and the current row
        /// is passed on to the sub row. Other keys, or Enter in other modes, go to EditNvPorder's
        /// own key handler.
        /// </summary>
        void EditNvPickID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && SelectedDMode == TDMode.New)
            {
                string SprtWhere = "", argWhere = "", where = "";
                // If the field's value fails its own check, no search runs.
                if (((EditDbControl)((TTextBox)sender).Parent).CheckVal(false) == false)
                    return;
                if (sender == EditNvPorder.EditDbEdt0 || sender == EditNvPeda.EditDbEdt0)
                {
                    // With no PORDER value, typing in PEDA alone does nothing. PEDA is used only
                    // when it parses as an int: PORDER plus PEDA "2" gives the PORDER condition
                    // followed by " and p.PEDA=2", while PEDA "x" leaves PORDER as the only
                    // filter.
                    if (TextExtensions.isNotNull(EditNvPorder._StrVal))
                        SprtWhere = " p.PORDER=" + SqlHelper.QuoteValue(EditNvPorder._StrVal);
                    else
                        return;
                    int peda;
                    if (TextExtensions.isNotNull(EditNvPeda._StrVal) && int.TryParse(EditNvPeda._StrVal, out peda))
                        argWhere = " and p.PEDA=" + peda.ToString();
                    where = SprtWhere + argWhere;

                    // The other fields are emptied so that the panel shows only the order key that
                    // was just searched on.
                    EditNvCode._StrVal = ""; EditNvName._StrVal = ""; EditNvMoto._StrVal = ""; EditNvMotoName._StrVal = "";
                    EditNvHokan._StrVal = ""; EditNvHokanName._StrVal = ""; EditNvSeiban._StrVal = ""; EditNvBeda._StrVal = "";
                    EditNvLotName._StrVal = ""; EditNvHID._StrVal = "";
                }
                else
                {
                    // Each filled field adds one condition joined by SqlHelper.BetweenAnd. BEDA,
                    // LOTNAME and HID go through UiMessages.SetDateFormat before quoting.
                    if (TextExtensions.isNotNull(EditNvCode._StrVal))
                    {
                        where = SqlHelper.BetweenAnd(where, " p.CODE=" + SqlHelper.QuoteValue(EditNvCode._StrVal));
                    }
                    if (TextExtensions.isNotNull(EditNvMoto._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.MOTO=" + SqlHelper.QuoteValue(EditNvMoto._StrVal));
                    if (TextExtensions.isNotNull(EditNvHokan._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.HOKAN=" + SqlHelper.QuoteValue(EditNvHokan._StrVal));
                    if (TextExtensions.isNotNull(EditNvSeiban._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.SEIBAN=" + SqlHelper.QuoteValue(EditNvSeiban._StrVal));
                    if (TextExtensions.isNotNull(EditNvBeda._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.BEDA=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvBeda._StrVal)));
                    if (TextExtensions.isNotNull(EditNvLotName._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.LOTNAME=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvLotName._StrVal)));
                    if (TextExtensions.isNotNull(EditNvHID._StrVal))
                        where = SqlHelper.BetweenAnd(where, " p.HID=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvHID._StrVal)));

                    // A field outside the fixed list adds its own condition, with its column name
                    // taken from MainDh.SetBetumei; EditNvPickID is not in the list, so PICKID
                    // takes this path. "<ERR>" from SetBetumei stops the search.
                    if (TextExtensions.isNotNull(((EditDbControl)((TTextBox)sender).Parent)._StrVal) &&
                        TextExtensions.NotIn(((EditDbControl)((TTextBox)sender).Parent), EditNvPorder, EditNvPeda, EditNvCode, EditNvMoto, EditNvHokan, EditNvSeiban, EditNvBeda, EditNvName, EditNvLotName, EditNvHID))
                    {
                        string dbName = MainDh.SetBetumei(((EditDbControl)((TTextBox)sender).Parent)._DataField, true, false)[0];
                        if (dbName == "<ERR>")
                            return;
                        where = SqlHelper.BetweenAnd(where, dbName + "=" + SqlHelper.QuoteValue(((EditDbControl)((TTextBox)sender).Parent)._StrVal));
                    }
                    // If every field is empty, MainDh is not queried, so the grid keeps its
                    // current rows.
                    if (TextExtensions.isNull(where))
                        return;
                    // The order key fields are cleared so that a later PORDER search does not mix
                    // with this field search, and NAME is looked up from CODE when a code was
                    // given.
                    EditNvPorder._StrVal = "";
                    EditNvPeda._StrVal = "";
                    if (TextExtensions.isNotNull(EditNvCode._StrVal))
                        EditNvName._StrVal = SqlHelper.GetName(EditNvCode._StrVal);
                }
                // MainDh is reloaded with the built condition, and the click handler is called
                // with null arguments to load the grid's current row into the sub row.
                MainDh.GetSiboriData(where, "", true);
                On_MainDhDg_Click(null, null);
            }
            else
                EditNvPorder.On_tBx0_KeyDown(sender, e);
        }

        /// <summary>
        /// Empties every field on the navigation panel; the grids are not requeried.
        /// </summary>
        public override void On_LblUeBtn_Click(object sender, EventArgs e)
        {
            foreach (Control d in PnlNaviMeisai.Controls)
            {
                if (d is EditDbControl)
                    ((EditDbControl)d)._StrVal = "";
            }
        } // On_LblUeBtn_Click

        /// <summary>
        /// Picks the grid the user works in. New uses MainDh's pick rows; Modi, Del and MinusJitu
        /// show PActDh's existing rows in the same area and lock SubDh's grid, so the sub row is
        /// edited only in the detail fields.
        /// </summary>
        public override void SetActiveDh()
        {
            if (SelectedDMode == TDMode.New)
            {
                ActiveDh = MainDh;
                ActivePnl = PnlBaseMain;
                PActDh.Grid.Visible = false;
                MainDh.Grid.Visible = true;
            }
            else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
            {
                ActiveDh = PActDh;
                ActivePnl = PnlBaseMain;
                MainDh.Grid.Visible = false;
                PActDh.Grid.Visible = true;
                SubDh.ReadOnlyGrid = true;
                SubDh.SetReadOnlyAndColor(ThisFunc);
            }
        } // SetActiveDh

        #region イベント
        private void PActDh_g_Click(object sender, EventArgs e)
        {
            // Casts e to MouseEventArgs to get the click position and finds the cell under it; a
            // click outside any cell loads nothing.
            PActDh.Grid.Cell = PActDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
            if (PActDh.Grid.Cell == null) return;
            GridPActMeisaiSet();
        }

        private void PActDh_g_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Up and Down reload the detail, because those are the keys that move the current
            // row.
            if (TextExtensions.In(e.KeyCode, Keys.Up, Keys.Down))
            {
                GridPActMeisaiSet();
            }
        }

        /// <summary>
        /// Loads the sub row from the PActDh row that was clicked. MinusJitu builds a new reversing
        /// row, while Modi and Del filter SubDh down to the existing row with the same POrder,
        /// ProcessBranch, Code and Portion.
        /// </summary>
        public void GridPActMeisaiSet()
        {
            if (SelectedDMode == TDMode.MinusJitu)
            {
                MeisaiSet_forMinusJitu();
            }
            if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del))
                SubDh.GetSiboriData(SqlHelper.MakePOrderECodeBStr(PActDh.Database.POrder, PActDh.Database.ProcessBranch, PActDh.Database.Code, PActDh.Database.Portion, "p"), "", true);
        }

        /// <summary>
        /// Builds the negative entry that reverses the selected PAct row. The source row is kept in
        /// srcPActRc, read back together with its pick row's SEIBAN and BEDA, copied into a freshly
        /// added sub row, and then its amount is negated and its used quantities are zeroed.
        /// </summary>
        public void MeisaiSet_forMinusJitu()
        {
            srcPActRc = ((PActBusiness)PActDh.Database).All;
            PActBusiness no = new PActBusiness();
            // The left join to PickTbl on HID, PORDER, PEDA and CODE brings in SEIBAN and BEDA,
            // which are not PAct columns.
            no.GetSQL("Select p.*,pi.SEIBAN ,pi.BEDA from " + AppStartup.PActTbl + " p left join " + AppStartup.PickTbl + " pi on p.HID=pi.HID and p.PORDER=pi.PORDER and p.PEDA=pi.PEDA and p.CODE=pi.CODE where " + SqlHelper.MakePOrderECodeBStr(srcPActRc.POrder, srcPActRc.PEda, srcPActRc.Code, srcPActRc.Bun, "p"));
            // SubDh is emptied and a new row is added before the copy, so the reversal is saved as
            // a new row and not as an edit of the source.
            SubDh.GetNoRecord();
            SubDh.On_nvAdd_Click(null, null, true);
            SqlHelper.CopyDt2Dt(no, MeiSubData);
            // The amount is negated: a source with OriginalUnitPrice 12 gives a reversal of -12.
            // NewActCheck later checks this value against the source's Jitu0 and its pick row's
            // PActVol.
            MeiSubData.OriginalUnitPrice = -MeiSubData.OriginalUnitPrice;
            MeiSubData.TotalVolume = 0;
            MeiSubData.KariUVol = 0;
            // HIDのDatetimeは新しくしたいので、ダミーで、登録日を入れておく。
            MeiSubData.FDate = AppGlobals.Today19S;
            // The reversal takes its Portion from SqlHelper.GetMaxBunPAct1 for the source's POrder
            // and PEda.
            MeiSubData.Portion = SqlHelper.GetMaxBunPAct1(srcPActRc.POrder, srcPActRc.PEda);
            // orgPActRc is cleared, so no earlier row stays in it while the reversal is entered.
            orgPActRc.Clear();
            // In TextReadWrite mode the detail is not redrawn.
            if (!AppGlobals.TextReadWrite)
            {
                SubDh.MeisaiHyouji();
            }
        }

        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            PActBusiness db = new PActBusiness();
            db.GetSQL("select * from " + AppStartup.PActTbl);
            int i = 1;
            do
            {
                db.KariUVol = i++;
            } while (db.Next());
            db.Post(true);
        } // On_DebBtn_Click

        /// <summary>
        /// Loads the clicked pick row into the sub row in New mode. A row painted Gray2 on Gray1 by
        /// On_CalcFields whose DoRirekiKoR is 1 is refused with a message, so such a row cannot be
        /// entered.
        /// </summary>
        private void On_MainDhDg_Click(object sender, EventArgs e)
        {
            // Nothing is loaded when the grid has no current cell, which is the case when this
            // handler is called after a search that found nothing.
            if (TextExtensions.isNull(MainDh.Grid.CurrentCell)) return;
            if (MainDh.Grid.CurrentCell.Style.BackColor == AppGlobals.Gray2 &&
                MainDh.Grid.CurrentCell.Style.ForeColor == AppGlobals.Gray1 &&
                MainDh.Grid.DoRirekiKoR(MainDh.Grid.CurrentRow.Index) == 1)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(34424) + "\r\n" + MessageTranslator.TransMsg(34425) + "\r\n" + MessageTranslator.TransMsg(33769) + "\r\n" + MessageTranslator.TransMsg(33770));
                return;
            }
            GridMainMeisaiSet_New();
        } // On_MainDhDg_Click

        void MainDhDg_KeyUp(object sender, KeyEventArgs e)
        {
            if (TextExtensions.In(e.KeyCode, new Keys[] { Keys.Up, Keys.Down }))
            {
                // A main row left in Modified state is saved with DataKoushin before the next row
                // is loaded into the sub row.
                if (TextExtensions.In(MainDh.State, DataRowState.Modified))
                    MainDh.DataKoushin();
                GridMainMeisaiSet_New();
            }
        }

        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);

            // Each move in PActDh keeps orgPActRc on the row now under the cursor, which
            // DelActCheck and DelAct read as the row before the edit.
            if (Dh == PActDh)
            {
                orgPActRc = ((PActBusiness)PActDh.Database).All;
            }
        }

        private void DataZumiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only redraws; MakeFilter reads the menu item's Checked state on the next query.
            Redisplay(0);
        }

        /// <summary>
        /// Builds the key text for messages about a PAct row: POrder, PEda, Code, HID and Bun. The
        /// TPickRc overload below leaves out Bun.
        /// </summary>
        public string ErrInfo(TPActRc Rc)
        {
            return MessageTranslator.TransMsg(13014) + Rc.POrder + MessageTranslator.TransMsg(2) + Rc.PEda.ToString() + MessageTranslator.TransMsg(118) + Rc.Code + " HID=" + Rc.HID.ToString() + MessageTranslator.TransMsg(3) + Rc.Bun.ToString();
        }

        public string ErrInfo(TPickRc Rc)
        {
            return MessageTranslator.TransMsg(13014) + Rc.POrder + MessageTranslator.TransMsg(2) + Rc.PEda.ToString() + MessageTranslator.TransMsg(118) + Rc.Code + " HID=" + Rc.HID.ToString();
        }
        #endregion

        #region Overrideされるメソッド
        /// <summary>
        /// Builds the where clause for each grid. For MainDh, the checked DataZumi item drops the
        /// original where clause, so already finished rows are shown as well; when it is unchecked,
        /// orgWhereStr is restored. In remote act mode, pick rows that already have an AActTbl row
        /// with DKUBU "PA-" plus DKubuNew and ASTATUS 0 or 2 are left out, so a row is not entered
        /// twice while it waits.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                if (dataZumiMenuItem.Checked)
                    Dh.WhereOrgStr = "";
                else
                    Dh.WhereOrgStr = orgWhereStr;
                if (SystemSettings.UseRemoteAct && !SystemSettings.NotUseWroteFlagOnRemoteAct)
                {
                    string wh = "Not Exists(select * from " + AppStartup.AActTbl + " a where a.DKUBU=" + SqlHelper.QuoteValue("PA-" + SystemSettings.DKubuNew) +
                        " and a.PORDER=p.PORDER and a.PEDA=p.PEDA and a.CODE=p.CODE and a.HID=p.HID and a.ASTATUS in(0,2))";
                    Dh.WhereOrgStr = SqlHelper.BetweenAnd(Dh.WhereOrgStr, wh);
                }
                return base.MakeFilter(Dh);
            }
            else
            {
                // For the other grids, the base filter is kept, and PActDh in MinusJitu shows only
                // rows with JITU0 above zero, because only such rows can be reversed.
                string betuWhere = base.MakeFilter(Dh);
                string aWhere = "";
                if (Dh == PActDh && SelectedDMode == TDMode.MinusJitu)
                {
                    aWhere = "(p.JITU0>0)";
                }
                return SqlHelper.BetweenAnd(aWhere, betuWhere);
            }
        }

        /// <summary>
        /// Adds the design filters. Each checked button adds one parenthesised condition, the
        /// conditions are joined with SqlHelper.BetweenOr, wrapped once more in parentheses and
        /// ANDed onto whereStr. With BtnDesKansei and BtnDesShikyu checked, the result is whereStr
        /// AND ((Kansei condition) OR (h.DOFUKUSUU=5)). With no button checked, whereStr comes back
        /// with nothing added.
        /// </summary>
        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            string vWh = "";

            if (Dh.BtnDesKansei.Checked)
            {
                // Kansei keeps rows with h.OYAK equal to 0 and DOFUKUSUU not 5 (or null, as
                // LedgerDb.NotEqOrNull builds it).
                string got = "(h.OYAK=0 ) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " )";
                if (got != "")
                    vWh = "(" + got + ")";
            }

            if (Dh.BtnDesKout.Checked)
            {
                // The three DESNAME filters need s3, so each one sets FromWorkStr to the original
                // FROM text plus left joins to ItemTbl (i3, matched on CODE and on p.MOTO against
                // HOKAN) and SectTbl (s3, matched on VENDOR); the join text is the same each time,
                // so the last checked button's assignment is what stays.
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO";

                string got = "";
                string ii = "";
                // Kout also needs h.OYAK strictly between 0 and 255, and the s3.DESNAME prefix
                // "WORK".
                got = "(h.OYAK>0 ) and (h.OYAK<255 ) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " ) ";
                got = SqlHelper.BetweenAnd(got, "(s3.DESNAME like " + SqlHelper.QuoteValue("WORK%") + ")");

                ii = "(" + got + ")";
                if (ii != "")
                    vWh = SqlHelper.BetweenOr(vWh, ii);
            }
            if (Dh.BtnDesGai.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO";

                string got = "";
                string ii = "";
                // Gai and Hatu differ only in the DESNAME prefix, "GAIC" and "SLIP", and neither
                // looks at OYAK.
                got = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ") ";
                got = SqlHelper.BetweenAnd(got, "(s3.DESNAME like " + SqlHelper.QuoteValue("GAIC%") + ")");

                ii = "(" + got + ")";
                if (ii != "")
                    vWh = SqlHelper.BetweenOr(vWh, ii);

            }
            if (Dh.BtnDesHatu.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO ";

                string got = "";
                string ii = "";
                got = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                got = SqlHelper.BetweenAnd(got, "(s3.DESNAME like " + SqlHelper.QuoteValue("SLIP%") + ")");

                ii = "(" + got + ")";
                if (ii != "")
                    vWh = SqlHelper.BetweenOr(vWh, ii);

            }
            if (Dh.BtnDesShikyu.Checked)
            {
                string got = "";
                string ii = "";
                // Shikyu is the one filter that keeps DOFUKUSUU equal to 5, which the other four
                // filters leave out.
                got = "(h.DOFUKUSUU=5)";
                ii = "(" + got + ")";
                if (got != "")
                    ii = "(" + got + ")";
                if (ii != "")
                    vWh = SqlHelper.BetweenOr(vWh, ii);

            }

            if (vWh != "")
                vWh = "(" + vWh + ")";

            return SqlHelper.BetweenAnd(whereStr, vWh);
        }

        /// <summary>
        /// After the base class switches mode, the register button caption is refreshed, field
        /// locks are set for the new mode, and the sub row is emptied so that no row from the
        /// previous mode can be registered.
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, EventArgs e)
        {
            base.DModeSentakuBtn_Click(sender, e);
            ClickInvoker.BtnCaptionSet(BarMode, BitBtnTouroku);

            this.ProcSetEnableForBeforeSelect();
            SubDh.GetNoRecord();
        }

        /// <summary>
        /// For the main pick grid, greys out rows that cannot be entered, fills the PICKLOTS
        /// column, and keeps rows that were Unchanged from turning Modified just because of that
        /// column.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
            if (g == MainDh.Grid)
            {
                for (int i = StartRow; i < LastRow; i++)
                {
                    int bIndex = g.GetDtRowIndex(i);
                    // The row state is taken before any SetGrid call, so it can be compared after
                    // PICKLOTS is written.
                    DataRowState bState = Db.Table.Rows[bIndex].RowState;
                    // A row with DoRirekiKo 1 and no iPOrder is painted Gray2 on Gray1 in every
                    // column; On_MainDhDg_Click checks those exact colours to refuse the row.
                    if (g.DoRirekiKoR(i) == 1 && TextExtensions.isNull(g.iPOrderR(i)))
                    {
                        for (int c = 0; c < g.Columns.Count; c++)
                        {
                            g[c, i].Style.BackColor = AppGlobals.Gray2;
                            g[c, i].Style.ForeColor = AppGlobals.Gray1;
                        }
                    }
                    int pIK = 0;
                    // PICKLOTS comes from the item under the head record's MAINBUMO when the row
                    // has HID 0, and otherwise from the item under the BUMO of the Hiki row with
                    // that HID. The grid's HID text is put into the SQL unquoted, as a number.
                    if (g.GetGridInt("HID", i) == 0)
                    {
                        pIK = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" +
                            SqlHelper.QuoteValue(g.GetGridStr("CODE", i)) + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO");
                    }
                    else
                    {
                        pIK = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h where h.HID=" + g.GetGridStr("HID", i) + " and h.CODE=i.CODE and h.BUMO=i.BUMO");
                    }
                    g.SetGrid("PICKLOTS", i, pIK);

                    // 実績番号の計算列の更新後にDatastateがModifiedとなるのを対策
                    if (TextExtensions.In(bState, DataRowState.Unchanged))
                        if (TextExtensions.In(Db.Table.Rows[bIndex].RowState, DataRowState.Modified))
                            Db.Table.Rows[bIndex].AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Runs the extra validation only for a non-empty IPORDER outside TextReadWrite mode,
        /// through UserAccess.IPOrderValidatingChk, which also fills SearchedRc; every other field
        /// gets null back.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool? got = null;
            if (FName == "IPORDER" && !AppGlobals.TextReadWrite && TextExtensions.isNotNull(FVal))
                got = UserAccess.IPOrderValidatingChk(AllData, FName, FVal, ref ErrStr, ref SearchedRc, false);
            return got;
        }
        #endregion

        #region 表示に影響する条件分岐部分
        /// <summary>
        /// Sets the sub row's field locks for the chosen mode. Del locks everything; other modes
        /// keep the grid and detail read-only flags as they are. AKUBU is always locked, BUN is
        /// locked in New and Modi, CODE and BUMO can be edited only in New, and MinusJitu locks
        /// MOTO, HOKAN and REV, so a reversal keeps the source row's places.
        /// </summary>
        private void ProcSetEnableForBeforeSelect()
        {
            if (BtnDel000.Checked)
            {
                SubDh.SetReadOnlyAndColor(true);
            }
            else
                SubDh.SetReadOnlyAndColor(true, SubDh.ReadOnlyGrid, true, SubDh.ReadOnlyMei);
            SubDh.SetReadOnlyAndColor("AKUBU", true);

            if (BtnNew000.Checked || BtnModi000.Checked)
            {
                SubDh.SetReadOnlyAndColor("BUN", true);

                if (TextExtensions.In(SelectedDMode, TDMode.New))
                {
                    SubDh.SetReadOnlyAndColor("CODE", false);
                    SubDh.SetReadOnlyAndColor("BUMO", false);
                }
                else
                {
                    SubDh.SetReadOnlyAndColor("CODE", true);
                    SubDh.SetReadOnlyAndColor("BUMO", true);
                }
            }
            if (SelectedDMode == TDMode.MinusJitu)
            {
                SubDh.SetReadOnlyAndColor("MOTO", true);
                SubDh.SetReadOnlyAndColor("HOKAN", true);
                SubDh.SetReadOnlyAndColor("REV", true);
            }
        } // ProcSetEnableForBeforeSelect

        #endregion

        #region 入力ﾎﾞﾀﾝ系
        /// <summary>
        /// In New, cancelling drops the main grid's edits, requeries it and rebuilds the sub row
        /// from the current pick row, then clears the sub Modified flag. In other modes only the
        /// sub row's edits are dropped and it is requeried.
        /// </summary>
        public void BitBtnCancelClick(object sender, EventArgs e)
        {
            if (SelectedDMode == TDMode.New)
            {
                MainDh.CancelEdit();
                MainDh.ClearMasterCheck();
                MainDh.GetSiboriData(true);
                GridMainMeisaiSet();
                SubDh.Modified = false;
            }
            else
            {
                SubDh.CancelEdit();
                SubDh.ClearMasterCheck();
                SubDh.GetSiboriData(true);
            }
        }  // BitBtnCancelClick

        #region NEW
        /// <summary>
        /// Checks an entry for New, Modi or MinusJitu against the pick row OrgPickRc, the item and
        /// Zaik records, the source row (MinusJitu) and the parent SAct or PAct row (rireki). Most
        /// checks pass their message to AppStartup.Err.Pool and the code goes on; a few use
        /// Err.Exit, and some call NewData.CancelEdit and return false. It also writes to NewData:
        /// Kubu, FTime and KariUVol. It returns true only after SharedState.ErrF.Return.
        /// </summary>
        public bool NewActCheck(DataRowEditor NewData, TPickRc OrgPickRc, TDMode DMode)
        {
            bool got = false;
            // Any Kubu other than "H", "HC" or AppGlobals.PickDeletedKubu is changed to "H" before
            // the checks run.
            if (TextExtensions.NotIn(NewData.Kubu, "H", "HC", AppGlobals.PickDeletedKubu))  NewData.Kubu = "H";

            // FDate is compared as text against the period boundaries, which orders correctly only
            // when both strings use the same zero-padded, year-first layout.
            if (string.Compare(NewData.FDate, SystemSettings.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n"
                    + NewData.POrder + " " + NewData.ProcessBranch.ToString() + " " + NewData.Code + MessageTranslator.TransMsg(13017) + NewData.FDate); //出荷日
            }
            // With AdomitOverPick on, the entry may not push the pick row past KVol: KVol 10 and
            // PActVol 7 with a new amount of 5 gives 12 > 10, and the message is pooled.
            if (SystemSettings.AdomitOverPick && NewData.OriginalUnitPrice + OrgPickRc.PActVol > OrgPickRc.KVol)
            {
                AppStartup.Err.Pool("「" + AppStartup.Pipeline.AdomitOverPick.Title + MessageTranslator.TransMsg(42884));
            }
            if (SystemSettings.NoInputLastMonthJitu && string.Compare(NewData.FDate, SystemSettings.TogetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorMonth + "\r\n"
                    + NewData.POrder + " " + NewData.ProcessBranch.ToString() + " " + NewData.Code + MessageTranslator.TransMsg(13017) + NewData.FDate); //出荷日
            }
            if (SystemSettings.NoInputNextMonthJitu && string.Compare(NewData.FDate, SystemSettings.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotInputNextMonth + "\r\n"
                    + NewData.POrder + " " + NewData.ProcessBranch.ToString() + " " + NewData.Code + MessageTranslator.TransMsg(13017) + NewData.FDate); //出荷日
            }

            int T;
            decimal Z;
            // FTime is normalised in New and Modi only; a MinusJitu entry keeps the time copied
            // from its source.
            if (TextExtensions.In(DMode, TDMode.New, TDMode.Modi))
            {
                string w1 = NewData.FTime;
                if (UiMessages.SetTimeFormatChk(ref w1) == false)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(46456) + "\r\n" + MessageTranslator.TransMsg(352) +
                        NewData.POrder + MessageTranslator.TransMsg(2) + NewData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + NewData.Portion.ToString() + MessageTranslator.TransMsg(46457) + NewData.FTime);
                else
                    NewData.FTime = w1;
            }


            if(NewData.OriginalUnitPrice == 0)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(30498));

            // A negative amount is refused in New, and in Modi when the row before the edit
            // (orgPActRc) had a positive Jitu0; MinusJitu is the mode meant for negative amounts.
            if (NewData.OriginalUnitPrice < 0)
            {
                if (DMode == TDMode.New)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(42664));

                if (DMode == TDMode.Modi && orgPActRc.Jitu0 > 0)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(42665));
            }

            ItemTable Ci = new ItemTable();
            // Reads DOLOT and DOSEIBAN for the code. If the item is not found, the message is
            // pooled and T and L still take whatever Ci holds.
            if (!Ci.FindCodeBumoFH("i.CODE,DOLOT,DOSEIBAN", NewData.Code, ""))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(29825) + NewData.Code);
            }
            T = Ci.DoSeiban;
            int L;
            L = Ci.LotCount;

            // An item whose LotCount is 1 needs a LotName when the pick row has DoRirekiKo 1.
            if (L == 1 && TextExtensions.isNull(NewData.LotName) && OrgPickRc.DoRirekiKo == 1)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(491));

            Ci.Free();

            //自社在庫(保管欄:Motoの文字)がないならエラー
            if (TextExtensions.isNull(NewData.Moto))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13018));
            }

            // Both the Moto and the Hokan value must have a Zaik record for the code; Moto must
            // also pass SqlHelper.CheckHokan.
            if (!stockData.FindZaik(NewData.Code, NewData.Moto, 9))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(8807) + MessageTranslator.TransMsg(395) + NewData.Code + " " + MessageTranslator.TransMsg(6235) + NewData.Moto);
            }

            if (!SqlHelper.CheckHokan(NewData.Moto))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(6228) + NewData.Moto);

            if (TextExtensions.isNullBumo(NewData.Hokan))
            {
                // Hokanが未入力ならＥｒｒ。
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13019));
            }

            // If Hokan has no Zaik record for the code and SokoAutoAddNouba is on, one is inserted
            // after the user confirms, or without asking in TextReadWrite. A declined prompt
            // returns false at once, without pooling a message.
            if (!stockData.FindZaik(NewData.Code, NewData.Hokan, 9))
            {
                if (SystemSettings.SokoAutoAddNouba)
                {
                    if ((AppGlobals.TextReadWrite || UiMessages.MsgDlg(MessageTranslator.TransMsg(13020))) == true)
                    {
                        SqlHelper.ExeSQL("Insert into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr() + ") values ("
                            + SqlHelper.QuoteValue(NewData.Code) + "," + SqlHelper.QuoteValue(NewData.Hokan) + "," + SqlHelper.QuoteValue(SqlHelper.GetMainBumo(NewData.Code)) + SqlHelper.DateUserVal() + ")");
                    }
                    else
                        return got;
                }
                else
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(8807) + MessageTranslator.TransMsg(395) + NewData.Code + " " + MessageTranslator.TransMsg(6235) + NewData.Hokan);
            }


            // For an item whose DoSeiban is in fbjs_SeibanSet, the absolute amount must equal
            // KVol. On a mismatch the edit is cancelled and false is returned, so the later checks
            // do not run.
            if (TextExtensions.In(T, AppGlobals.fbjs_SeibanSet) && Math.Abs(NewData.OriginalUnitPrice) != OrgPickRc.KVol) //ロットがあれば数量は常にかならず一致
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(41652) + "\r\n" + ErrInfo(OrgPickRc));
                NewData.CancelEdit(false);
                return got;
            }

            if (!SqlHelper.CheckHokan(NewData.Hokan))
                AppStartup.Err.Pool(MessageTranslator.TransMsg(6228) + NewData.Hokan);


            // Moto and Hokan may not be the same value.
            if (NewData.Hokan == NewData.Moto)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(13021));
            }

            // For MinusJitu, the source row must have a Jitu0 of zero or more and a TUVol of zero
            // or less, and neither the source nor the pick row may go negative. Source Jitu0 12
            // with an amount of -5 gives 7, which passes; if the pick row's PActVol is 3, then 3 -
            // 5 = -2 and the entry stops.
            if (DMode == TDMode.MinusJitu)
            {
                if (srcPActRc.Jitu0 < 0)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42651));

                if (srcPActRc.TUVol > 0)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42652));

                if (NewData.OriginalUnitPrice + srcPActRc.Jitu0 < 0)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42653));

                if (OrgPickRc.PActVol + NewData.OriginalUnitPrice < 0)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42654) + "\r\n" + MessageTranslator.TransMsg(42655) + "\r\n\r\n" + MessageTranslator.TransMsg(41915) + UiMessages.ConvS(-UiMessages.Small(srcPActRc.Jitu0, OrgPickRc.PActVol)));

            }

            //Rireki用
            if (NewData.DoRirekiKo == 1)
            {
                // Counts Slip rows of the pick order with DORIREKIOYA 1 whose parent SAct row's
                // item has PICKLOTS above zero. When there are none, KariUVol is set to the
                // amount, except in MinusJitu.
                if (SqlHelper.GetInt("select count(s.PORDER) from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.SActTbl + " a where s.PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and s.PEDA=" + OrgPickRc.PEda.ToString()
                     + " and s.DORIREKIOYA=1 and a.PORDER=" + SqlHelper.QuoteValue(OrgPickRc.iPOrder) + " and a.PEDA=" + OrgPickRc.iEda.ToString() + " and a.BUN=" + OrgPickRc.iBun.ToString()
                     + " and a.CODE=i.CODE and a.BUMO=i.BUMO and i.PICKLOTS>0") == 0)
                {
                    if (DMode != TDMode.MinusJitu)
                        NewData.KariUVol = NewData.OriginalUnitPrice;
                }
                if (TextExtensions.isNull(NewData.iPOrder))
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(13022));

                // Rireki entries must match KVol in absolute value; on a mismatch the edit is
                // cancelled and false is returned.
                if (Math.Abs(NewData.OriginalUnitPrice) != OrgPickRc.KVol)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(35121) + "\r\n" + ErrInfo(OrgPickRc));
                    NewData.CancelEdit(false);
                    return got;
                }
                // In Modi, TotalVolume plus KariUVol may not exceed the new amount by more than
                // SystemSettings.Gosa.
                if (DMode == TDMode.Modi && NewData.TotalVolume + NewData.KariUVol - NewData.OriginalUnitPrice > SystemSettings.Gosa)
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(12675) + "\r\n" + MessageTranslator.TransMsg(13023) + "\r\n" + MessageTranslator.TransMsg(10876) + UiMessages.ConvS(NewData.TotalVolume + NewData.KariUVol));
                // For fromPS "S", "SH" or "SP", the parent is the SAct row found by iPOrder, iEda
                // and iBun. It must have the same Code, its Hokan must equal this row's Moto, and
                // its AccountClass must be one of I, J, K, L, T, Z or Q.
                if (TextExtensions.In(NewData.fromPS, "S", "SH", "SP") //在庫引当を行っている
                    && sActRec.GetSQL("Select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKB1Str(NewData.iPOrder, NewData.iEda, 0, NewData.iBun, "")))
                {
                    if (sActRec.Code != NewData.Code)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13024) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda.ToString() + ":" + NewData.iBun.ToString() + "/" + sActRec.Code);
                    if (sActRec.Hokan != NewData.Moto)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13025) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda.ToString() + ":" + NewData.iBun.ToString() + "/" + sActRec.Hokan);
                    if (TextExtensions.NotIn(UiMessages.Character(sActRec.AccountClass), "I", "J", "K", "L", "T", "Z", "Q"))
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13026) + "\r\n" + MessageTranslator.TransMsg(521) + "I,J,K,L,T,Z,Q"); //実績付札区分

                    // Z is the parent's free amount plus this entry. Parent 100 with TotalVolume
                    // 30 and KariUVol 60 and an entry of 20 gives Z = 30, and 20 - 30 = -10, which
                    // is not above Gosa, so the check passes.
                    Z = sActRec.OriginalUnitPrice - sActRec.TotalVolume - sActRec.KariUVol + NewData.OriginalUnitPrice;
                    if (NewData.OriginalUnitPrice - Z > SystemSettings.Gosa)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13027) + "\r\n" + MessageTranslator.TransMsg(21017) + "\r\n" + MessageTranslator.TransMsg(13029) + UiMessages.ConvS(Z));
                    // When the order's Slip row has DORIREKIOYA 2, a New entry must equal KVol
                    // exactly, its Hiki row may not have TJITU above zero, and the parent's
                    // KariUVol must still cover the pick row's KariVol. Any failure cancels the
                    // edit and returns false.
                    if (DMode == TDMode.New && 2 == SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and PEDA=" + OrgPickRc.PEda.ToString()))
                    {
                        if (NewData.OriginalUnitPrice != OrgPickRc.KVol)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(34859) + "\r\n" + ErrInfo(OrgPickRc));
                            NewData.CancelEdit(false);
                            return got;
                        }

                        if (SqlHelper.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where HID=" + OrgPickRc.HID.ToString()
                            + " and TJITU>0") > 0)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(25298) + "\r\n" + ErrInfo(OrgPickRc)); //で引当明細が送信済
                            NewData.CancelEdit(false);
                            return got;
                        }

                        Z = OrgPickRc.KariVol;

                        if (sActRec.KariUVol - Z < 0)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(25300) + "\r\n" + ErrInfo(OrgPickRc) + " "
                                + MessageTranslator.TransMsg(3299) + "=" + OrgPickRc.iPOrder + " " + MessageTranslator.TransMsg(8516) + "=" + OrgPickRc.iEda.ToString() + " " + MessageTranslator.TransMsg(8515) + "=" + OrgPickRc.iBun.ToString()); //残り数が引当数より多い
                            NewData.CancelEdit(false);
                            return got;
                        }
                    }
                }
                else if (TextExtensions.In(NewData.fromPS, "P", "PH", "PP")
                    && pActRec.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(NewData.iPOrder, NewData.iEda, NewData.iBun)))
                {
                    if (pActRec.Code != NewData.Code)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13024) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda.ToString() + ":" + NewData.iBun.ToString() + "/" + pActRec.Code);
                    if (pActRec.Hokan != NewData.Moto)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13025) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda.ToString() + ":" + NewData.iBun.ToString() + "/" + pActRec.Hokan);

                    Z = pActRec.OriginalUnitPrice - pActRec.TotalVolume - pActRec.KariUVol + NewData.OriginalUnitPrice;
                    if (NewData.OriginalUnitPrice - Z > SystemSettings.Gosa)
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13027) + "\r\n" + MessageTranslator.TransMsg(13028) + "\r\n" + MessageTranslator.TransMsg(13029) + UiMessages.ConvS(Z));
                    if (DMode == TDMode.New && 2 == SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and PEDA=" + OrgPickRc.PEda.ToString()))
                    {
                        if (NewData.OriginalUnitPrice != OrgPickRc.KVol)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(34859) + "\r\n" + ErrInfo(OrgPickRc));
                            NewData.CancelEdit(false);
                            return got;
                        }

                        if (SqlHelper.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where HID=" + OrgPickRc.HID.ToString()
                            + " and TJITU>0") > 0)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(25298) + "\r\n" + ErrInfo(OrgPickRc)); //で引当明細が送信済
                            NewData.CancelEdit(false);
                            return got;
                        }

                        Z = OrgPickRc.KariVol;

                        if (pActRec.KariUVol - Z < 0)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(25300) + "\r\n" + ErrInfo(OrgPickRc) + " "
                                + MessageTranslator.TransMsg(3299) + "=" + OrgPickRc.iPOrder + " " + MessageTranslator.TransMsg(8516) + "=" + OrgPickRc.iEda.ToString() + " " + MessageTranslator.TransMsg(8515) + "=" + OrgPickRc.iBun.ToString()); //残り数が引当数より多い
                            NewData.CancelEdit(false);
                            return got;
                        }
                    }
                }
                else
                {
                    // A rireki entry whose fromPS matches neither side, or whose parent row is not
                    // found, only gets this pooled message.
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(13030) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda.ToString() + ":" + NewData.iBun.ToString());
                }
            }

            // For items whose DoSeiban is in fbs_SeibanSet, KariUVol follows the amount, except in
            // MinusJitu.
            if (TextExtensions.In(NewData.DoSeiban, AppGlobals.fbs_SeibanSet) && DMode != TDMode.MinusJitu)
            {
                NewData.KariUVol = NewData.OriginalUnitPrice;
            }
            SharedState.ErrF.Return();
            return true;
        } // NewActCheck

        /// <summary>
        /// Writes an entry that passed NewActCheck. Zaik quantities are moved by
        /// UserAccess.PActZaikMent_New, and for Kubu "H" or "HC" the pick row, the Hiki row's
        /// FROMPS and the parent row are updated; then the row is saved through subdh. A false from
        /// PActZaikMent_New returns false before anything else is written.
        /// </summary>
        public bool NewAct(DataHouseControl subdh, TPickRc OrgPickRc, TDMode DMode)
        {
            bool got = false;
            PickBusiness Ck = new PickBusiness();

            if (DMode == TDMode.New)
            {
                // In New, the price is taken from ATUMIPRICE of the Zaik record for the code and
                // Moto.
                subdh.Database.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(subdh.Database.Code) + " and HOKAN=" + SqlHelper.QuoteValue(subdh.Database.Moto));
            }

            if (UserAccess.PActZaikMent_New(((PActBusiness)subdh.Database).All, +1, true, DMode) == false)
            {
                return got;
            }

            if (TextExtensions.In(subdh.Database.Kubu, "H", "HC"))
            {
                // The pick row is found by HID, POrder, ProcessBranch and Code; if it is missing,
                // the pick row, Hiki row and parent are not touched.
                if (Ck.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(subdh.Database.HID, subdh.Database.POrder, subdh.Database.ProcessBranch, subdh.Database.Code)))
                {
                    // PActVol takes the signed amount, so a MinusJitu reversal lowers it; the
                    // change is stored by Ck.Post below.
                    Ck.PActVol += subdh.Database.OriginalUnitPrice;

                    // A New row that still has Portion 0 gets its Portion from
                    // SqlHelper.GetMaxBunPAct1.
                    if (DMode == TDMode.New && subdh.Database.Portion == 0)
                    {
                        subdh.Database.Portion = SqlHelper.GetMaxBunPAct1(subdh.Database.POrder, subdh.Database.ProcessBranch);
                    }

                    if (Ck.DoRirekiKo == 1 && TextExtensions.isNotNull(Ck.POrder) && DMode != TDMode.MinusJitu)
                    {
                        // For rireki pick rows, outside MinusJitu, PACTVOL is set to NEED on the
                        // pick rows that match Ck.HID, Ck.iPOrder, Ck.iEda and Ck.Code and have
                        // KARIVOL 0.
                        SqlHelper.ExeSQL("update " + AppStartup.PickTbl + " set PACTVOL=NEED" + SqlHelper.SetInputDate() + " where " + SqlHelper.MakeHIDPOrderECodeStr(Ck.HID, Ck.iPOrder, Ck.iEda, Ck.Code) + " and KARIVOL=0");
                    }

                    if (Ck.DoRirekiKo == 1 || TextExtensions.In(Ck.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        subdh.Database.fromPS = Ck.fromPS;
                    }

                    HikiTable Mh = new HikiTable();
                    // The Hiki row is read together with its order's KBAN 0 Slip row, to get
                    // DORIREKIOYA and the Slip DOSEIBAN as OYADOSEIBAN.
                    if (Mh.GetSQL("Select h.*,s.DORIREKIOYA,s.DOSEIBAN as OYADOSEIBAN from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + " h where h.HID=" + UiMessages.ConvS(Ck.HID) + " and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0"))
                    {
                        int K = Mh.GetInt("OYADOSEIBAN");
                        // Because && binds tighter than ||, this reads as DoRirekiKo 1, or else
                        // both OYADOSEIBAN and the Hiki DoSeiban non-zero.
                        if (Mh.DoRirekiKo == 1 || TextExtensions.NotIn(K, 0) && TextExtensions.NotIn(Mh.DoSeiban, 0))
                        {

                            if (DMode != TDMode.MinusJitu)
                            {

                                if (Mh.fromPS == "D")
                                {
                                    if (TextExtensions.In(Mh.fromPS, "S", "SH"))
                                        Mh.fromPS = "SP";
                                    else if (TextExtensions.In(Mh.fromPS, "P", "PH"))
                                        Mh.fromPS = "PP";
                                    else
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(34860) + Mh.fromPS);
                                    Mh.Update(false, "", false, true);
                                    subdh.Database.KariUVol = subdh.Database.KariUVol + Mh.KeyVolume;
                                }
                                else
                                {
                                    // For New and Modi, the Hiki FROMPS moves on: "S" or "SH"
                                    // becomes "SP", "P" or "PH" becomes "PP", and "H" becomes "P".
                                    // Any other value stops the entry.
                                    if (TextExtensions.In(Mh.fromPS, "S", "SH"))
                                        Mh.fromPS = "SP";
                                    else if (TextExtensions.In(Mh.fromPS, "P", "PH"))
                                        Mh.fromPS = "PP";
                                    else if (TextExtensions.In(Mh.fromPS, "H"))
                                        Mh.fromPS = "P";
                                    else
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(34860) + Mh.fromPS);
                                    Mh.Update(false, "", false, true);
                                }
                            }
                            else //２重移動が起こるのでこちらを新たに追加
                            {

                                // For MinusJitu, the Hiki FROMPS is turned back from the source
                                // row's fromPS: "S" or "SP" becomes "SH", "P" or "PP" becomes
                                // "PH", and empty becomes "H". The source PAct row then gets TUVOL
                                // set to its Jitu0 and KARIUVOL set to 0.
                                if (TextExtensions.In(srcPActRc.fromPS, "S", "SP"))
                                    Mh.fromPS = "SH";
                                else if (TextExtensions.In(srcPActRc.fromPS, "P", "PP"))
                                    Mh.fromPS = "PH";
                                else if (TextExtensions.isNull(srcPActRc.fromPS))
                                    Mh.fromPS = "H";
                                else
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34860) + srcPActRc.fromPS);
                                Mh.Update(false, "", false, true);
                                SqlHelper.ExeSQL("Update " + AppStartup.PActTbl + " set TUVOL=" + SqlHelper.ParenthesizeNumber(srcPActRc.Jitu0) + ",KARIUVOL=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeBStr(srcPActRc.POrder, srcPActRc.PEda, srcPActRc.Code, srcPActRc.Bun));
                    
                            }
                        }
                    }
                    // DelActA applies the entry to the parent row, then the pick row's KariVol
                    // loses the signed amount. KariVol 10 with an entry of 4 becomes 6; with a
                    // reversal of -4 it becomes 14.
                    this.DelActA(((PActBusiness)subdh.Database).All);
                    Ck.KariVol = Ck.KariVol - subdh.Database.OriginalUnitPrice;
                    Ck.Post(true);
                }
            }
            Ck.Free();

            // A MinusJitu row gets a line in SysNote naming the source POrder, PEda and Bun.
            if (DMode == TDMode.MinusJitu)
            {
                subdh.Database.SysNote = UiMessages.BetweenAddStr("\r\n", subdh.Database.SysNote, MessageTranslator.TransMsg(46469) + srcPActRc.POrder + " " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(srcPActRc.PEda) + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(srcPActRc.Bun));
            }
            AppStartup.Log.Write(2, MessageTranslator.TransMsg(24925) + subdh.Database.POrder + MessageTranslator.TransMsg(16) + subdh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(23) + subdh.Database.Code + MessageTranslator.TransMsg(17491) + subdh.Database.Moto + MessageTranslator.TransMsg(17492) + subdh.Database.Hokan + MessageTranslator.TransMsg(17493) + subdh.Database.OriginalUnitPrice.ToString());

            // For MinusJitu, the transaction record from WriteATrn is written only after
            // DataKoushin reports Succeed; in the else branch the row is just saved.
            if (DMode == TDMode.MinusJitu && subdh.DataKoushin() == AppGlobals.KoushinResult.Succeed)
            {
                subdh.Database.WriteATrn(AppStartup.PActTbl, DMode, null, false);
            }
            else
                subdh.DataKoushin();


            SharedState.ErrF.Return();
            return true;
        } // PActTouroku

        #endregion

        #region DEL
        /// <summary>
        /// Checks that a PAct row may be deleted. Dates and places are read from orgPActRc (the row
        /// before the edit), while only TotalVolume is read from Data. The row's FDate must be in
        /// an open period, both Moto and Hokan need Zaik records (FindZaikR), and a row with
        /// TotalVolume above zero is refused.
        /// </summary>
        public bool DelActCheck(DataRowEditor Data)
        {
            if (string.Compare(orgPActRc.FDate, SystemSettings.ZengetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + ErrInfo(orgPActRc) + MessageTranslator.TransMsg(13017) //出荷日
                    + orgPActRc.FDate);
            }
            if (SystemSettings.NoInputLastMonthJitu && string.Compare(orgPActRc.FDate, SystemSettings.TogetuStartDate) < 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + ErrInfo(orgPActRc) + MessageTranslator.TransMsg(13017) //出荷日
                    + orgPActRc.FDate);
            }
            if (SystemSettings.NoInputNextMonthJitu && string.Compare(orgPActRc.FDate, SystemSettings.TogetuEndDate) > 0)
            {
                AppStartup.Err.Pool(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + ErrInfo(orgPActRc) + MessageTranslator.TransMsg(13017) //出荷日
                    + orgPActRc.FDate);
            }
            if (!stockData.FindZaikR(orgPActRc.Code, orgPActRc.Moto, 9))
            {
                //基準在庫がないならエラー！
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21075) + MessageTranslator.TransMsg(118) + orgPActRc.Code + MessageTranslator.TransMsg(15275) + orgPActRc.Moto);
            }
            if (!stockData.FindZaikR(orgPActRc.Code, orgPActRc.Hokan, 9))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21077) + ErrInfo(orgPActRc) + MessageTranslator.TransMsg(15275) + orgPActRc.Hokan);
            }

            if (Data.TotalVolume > 0)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(43124) + ErrInfo(orgPActRc) + MessageTranslator.TransMsg(15275) + orgPActRc.Hokan);
            }

            SharedState.ErrF.Return();
            return true;
        }

        /// <summary>
        /// Takes back a PAct row for Del, and the old row for Modi before NewAct writes the new
        /// one. The parent is reversed through DelActB, Zaik is moved by PActZaikMent_New with -1,
        /// the pick row gets its PActVol and KariVol back, and for PICKKU 12 or 13 the PICKVOL of
        /// other Hiki rows may be lowered to fit the Zaik that was freed.
        /// </summary>
        public bool DelAct(DataRowEditor Data, TDMode DMode)
        {
            bool got = false;
            PickBusiness Ch = new PickBusiness();
            DataRowEditor ND = new DataRowEditor();
            HikiTable Jn = new HikiTable();

            decimal Zaiko = 0;
            decimal PickZan = 0;

            string NPickOrderMtoS;
            decimal NPickZaik;
            decimal Wk_Zaik;
            decimal Wk_PickZaik;

            string Wk_SyukoKBN;
            decimal Kubun;
            decimal wZaiK;
            decimal WYoro;
            decimal WK_Yoro;

            // A rireki or seiban row whose Jitu0 is negative is itself a reversal, and it cannot
            // be taken back here.
            if (orgPActRc.DoRirekiKo == 1 || TextExtensions.In(orgPActRc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                if (orgPActRc.Jitu0 < 0)
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42656));
            }

            // DelActB runs first, so the parent's TUVOL and KARIUVOL are restored before any Zaik
            // movement.
            DelActB(orgPActRc);

            // For PICKKU 12 or 13, ZAIK of the Hokan and the total open Hiki amount (PICKVOL -
            // TJITU) are read before PActZaikMent_New runs, so both hold the values from before
            // this removal.
            if (TextExtensions.In(SqlHelper.GetInt("select PICKKU from " + AppStartup.HikiTbl + " where HID=" + orgPActRc.HID.ToString()), 12, 13))
            {
                Zaiko = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(orgPActRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(orgPActRc.Hokan));
                PickZan = SqlHelper.GetDcm("select sum(PICKVOL-TJITU) from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.QuoteValue(orgPActRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(orgPActRc.Hokan) + " and PICKVOL>0");
            }

            // The third argument is true only in Del; a false result ends the removal with nothing
            // more changed.
            if (!UserAccess.PActZaikMent_New(orgPActRc, -1, DMode == TDMode.Del, DMode))
            {
                return got;
            }

            if (TextExtensions.In(orgPActRc.Kubu, "H", "HC"))
            {
                if (Ch.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(orgPActRc.HID, orgPActRc.POrder, orgPActRc.PEda, orgPActRc.Code)))
                {
                    int Kzn = SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(Ch.POrder, Ch.ProcessBranch));
                    // The pick row gives back the row's Jitu0; the change is stored by Ch.Post
                    // below.
                    Ch.PActVol -= orgPActRc.Jitu0;

                    // The Hiki PICKVOL rebalance runs only for PICKKU 12 or 13, pick DoSeiban 0
                    // and a Slip DORIREKIOYA other than 2.
                    if (TextExtensions.In(Ch.PickKu, 12, 13) && Ch.DoSeiban == 0 && TextExtensions.NotIn(Kzn, 2))
                    {
                        if (Jn.GetSQL("select KVOL,PICKVOL,CODE from " + AppStartup.HikiTbl + " where HID=" + Ch.HID.ToString()))
                        {
                            // Wk_PickZaik is the Jitu0 already recorded for this HID, and
                            // NPickZaik is the amount the Hiki row may hold. NPickZaik is
                            // KeyVolume less (PickVol - Wk_PickZaik) when KeyVolume is larger,
                            // otherwise NEED of the newest pick order plus the Jitu0 of earlier
                            // orders, or KeyVolume alone when SakiZaikHanei is off or the pick row
                            // is rireki.
                            Wk_PickZaik = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + Ch.HID.ToString() + " group by HID");
                            if (SystemSettings.SakiZaikHanei && Ch.DoRirekiKo != 1)
                            {
                                if (!SystemSettings.NoDeletePick) //こちらは、Pickから削除出来る場合
                                {
                                    if (Jn.KeyVolume > Jn.PickVol)
                                        NPickZaik = Jn.KeyVolume - (Jn.PickVol - Wk_PickZaik);
                                    else
                                    {
                                        NPickOrderMtoS = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + Ch.HID.ToString());
                                        Wk_Zaik = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + Ch.HID.ToString() + " and PORDER<" + SqlHelper.QuoteValue(NPickOrderMtoS));
                                        NPickZaik = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + Ch.HID.ToString() + " and PORDER=" + SqlHelper.QuoteValue(NPickOrderMtoS)) + Wk_Zaik;
                                    }
                                }
                                else
                                {
                                    Wk_Zaik = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + Ch.HID.ToString() + " and (" + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(Ch.POrder)) + " or " + SqlHelper.NotEqOrNull("PEDA", Ch.ProcessBranch.ToString()) + ")");
                                    NPickZaik = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + Ch.HID.ToString() + " and PORDER=" + SqlHelper.QuoteValue(Ch.POrder) + " and PEDA=" + Ch.ProcessBranch.ToString()) + Wk_Zaik;
                                }
                            }
                            else
                                NPickZaik = Jn.KeyVolume;


                            // wZaiK is the amount freed above what the Hiki row may hold. In Modi,
                            // with Jitu0 10 changed to 4, Wk_PickZaik 50 and NPickZaik 40: 50 - 6
                            // = 44 > 40, so wZaiK = 6. If only 2 were over the limit, wZaiK would
                            // be Wk_PickZaik - NPickZaik.
                            if (SystemSettings.SakiZaikHanei && Ch.DoRirekiKo != 1 && Wk_PickZaik > NPickZaik && TextExtensions.In(DMode, TDMode.Del, TDMode.Modi) && orgPActRc.Jitu0 > Data.OriginalUnitPrice)
                            {
                                if (DMode == TDMode.Modi && Wk_PickZaik - (orgPActRc.Jitu0 - Data.OriginalUnitPrice) > NPickZaik)
                                    wZaiK = orgPActRc.Jitu0 - Data.OriginalUnitPrice;
                                else if (DMode == TDMode.Del && Wk_PickZaik - orgPActRc.Jitu0 > NPickZaik)
                                    wZaiK = orgPActRc.Jitu0;
                                else
                                    wZaiK = Wk_PickZaik - NPickZaik;


                                // When the open Hiki total is larger than Zaik less wZaiK, other
                                // Hiki rows of the same Code and Hokan, oldest PDATE first, have
                                // their PICKVOL lowered until wZaiK is used up.
                                if (PickZan > Zaiko - wZaiK)
                                {
                                    if (ND.GetSQL("select HID,KVOL,PICKVOL,PDATE,PORDER,PEDA from " + AppStartup.HikiTbl + " where " + SqlHelper.NotEqOrNull("HID", Ch.HID.ToString()) + " and CODE=" + SqlHelper.QuoteValue(Ch.Code) + " and HOKAN=" + SqlHelper.QuoteValue(Ch.Hokan) +
                                        " and PICKVOL>0 order by PDATE,PORDER,PEDA"))
                                    {
                                        do
                                        {
                                            WYoro = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + ND.HID.ToString() + " group by HID");
                                            if (!SystemSettings.NoDeletePick) //こちらは、Pickから削除出来る場合
                                            {
                                                if (ND.KeyVolume > ND.PickVol)
                                                    WK_Yoro = ND.KeyVolume - (ND.PickVol - WYoro);
                                                else if (ND.PickVol > WYoro
                                                    && SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString() + " and PACTVOL=0") == 0)
                                                    WK_Yoro = WYoro;
                                                else
                                                {
                                                    NPickOrderMtoS = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString());
                                                    Wk_Zaik = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + ND.HID.ToString() + " and PORDER<" + SqlHelper.QuoteValue(NPickOrderMtoS));
                                                    WK_Yoro = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString() + " and PORDER=" + SqlHelper.QuoteValue(NPickOrderMtoS)) + Wk_Zaik;
                                                }
                                            }
                                            else
                                            {
                                                if (ND.KeyVolume > ND.PickVol)
                                                    WK_Yoro = ND.KeyVolume - (ND.PickVol - WYoro);
                                                else if (ND.PickVol > WYoro
                                                    && SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString()) == 0)
                                                    WK_Yoro = WYoro;
                                                else
                                                {
                                                    NPickOrderMtoS = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString());
                                                    Wk_Zaik = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + ND.HID.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(NPickOrderMtoS)));
                                                    WK_Yoro = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + ND.HID.ToString() + " and PORDER=" + SqlHelper.QuoteValue(NPickOrderMtoS)) + Wk_Zaik;
                                                }
                                            }

                                            // Kubun is how far a Hiki row's KeyVolume is above its
                                            // allowed amount, capped by what is left of wZaiK.
                                            // With wZaiK 6, a first row over by 4 loses 4 (2
                                            // left), and a second row over by 5 loses only 2,
                                            // which ends the loop.
                                            if (ND.KeyVolume > WK_Yoro && ND.KeyVolume > WYoro) //当引当数量以上に明細数量が変更されていないかどうか
                                            {
                                                Kubun = ND.KeyVolume - WK_Yoro;
                                                if (Kubun > 0)
                                                {
                                                    if (wZaiK >= Kubun)
                                                        wZaiK -= Kubun;
                                                    else
                                                    {
                                                        Kubun = wZaiK;
                                                        wZaiK = 0;
                                                    }
                                                    SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=PICKVOL-" + SqlHelper.ParenthesizeNumber(Kubun) + SqlHelper.SetInputDate()
                                                    + " where HID=" + ND.HID.ToString());
                                                }

                                            }
                                        } while (ND.Next() && wZaiK > 0);
                                    }
                                }
                            }
                        }
                    }

                    // For rireki or seiban pick rows, the Hiki FROMPS is turned back from the
                    // row's fromPS, the same mapping NewAct uses for MinusJitu.
                    if (Ch.DoRirekiKo == 1 || TextExtensions.NotIn(Ch.DoSeiban, 0))
                    {
                        Wk_SyukoKBN = "";
                        if (TextExtensions.In(orgPActRc.fromPS, "S", "SP"))
                            Wk_SyukoKBN = "SH";
                        else if (TextExtensions.In(orgPActRc.fromPS, "P", "PP"))
                            Wk_SyukoKBN = "PH";
                        else if (TextExtensions.isNull(orgPActRc.fromPS))
                            Wk_SyukoKBN = "H";
                        else
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34860) + orgPActRc.fromPS);

                        SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set FROMPS=" + SqlHelper.QuoteValue(Wk_SyukoKBN) + SqlHelper.SetInputDate() + " where HID=" + orgPActRc.HID.ToString());
                    }

                    // The pick row gets Data's amount back into KariVol. In Modi, Data is the old
                    // row that Touroku read from the table.
                    Ch.KariVol += Data.OriginalUnitPrice;
                    Ch.Post(true);
                }
                else if (TextExtensions.In(SqlHelper.GetInt("select PICKKU from " + AppStartup.HikiTbl + " where HID=" + orgPActRc.HID.ToString()), 12, 13))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(24847) + "\r\n" + MessageTranslator.TransMsg(24848) + "\r\n" + MessageTranslator.TransMsg(25085));
                }
                else if (0 < SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(orgPActRc.Code)
                    + " and MOTO=" + SqlHelper.QuoteValue(orgPActRc.Moto) + " and HOKAN=" + SqlHelper.QuoteValue(orgPActRc.Hokan)
                    + " and (" + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(orgPActRc.POrder)) + " or " + SqlHelper.NotEqOrNull("PEDA", orgPActRc.PEda.ToString()) + " or CODE=" + SqlHelper.QuoteValue(orgPActRc.Code) + ")"))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(47241));
                }
            }

            Ch.Free();
            Jn.Free();
            ND.Free();

            SharedState.ErrF.Return();
            AppStartup.Log.Write(2, MessageTranslator.TransMsg(30500), MessageTranslator.TransMsg(30501) + Data.POrder + MessageTranslator.TransMsg(7511) + Data.ProcessBranch.ToString() + MessageTranslator.TransMsg(23) + Data.Code + MessageTranslator.TransMsg(17491) + Data.Moto + MessageTranslator.TransMsg(17492) + Data.Hokan + MessageTranslator.TransMsg(17493) + Data.OriginalUnitPrice.ToString());

            return true;
        } // PActSakuzyo

        /// <summary>
        /// Applies a PAct entry to its parent row: TUVOL goes up by Jitu0 and KARIUVOL goes down by
        /// it, so with Jitu0 5, TUVOL 10 becomes 15 and KARIUVOL 8 becomes 3. The pick row's FROMPS
        /// picks the table: "", "S", "SH" or "SP" update SActTbl, and anything else updates
        /// PActTbl. The method returns at once when DoRirekiKo is not 1 and DoSeiban is not 0.
        /// </summary>
        private void DelActA(TPActRc D)
        {
            if (TextExtensions.NotIn(D.DoRirekiKo, 1) && TextExtensions.NotIn(D.DoSeiban, 0))
                return;
            string s1 = "+";
            string s2 = "-";
            if (TextExtensions.In(SqlHelper.GetStr("select FROMPS from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(D.HID, D.POrder, D.PEda, D.Code)),
                "", "S", "SH", "SP"))
            {
                SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0) + ",KARIUVOL=KARIUVOL" + s2 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate()
                    + " where " + SqlHelper.MakePOrderEKB1Str(D.iPOrder, D.iEda, 0, D.iBun));
            }
            else
            {
                SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0) + ",KARIUVOL=KARIUVOL" + s2 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate()
                    + " where " + SqlHelper.MakePOrderEBStr(D.iPOrder, D.iEda, D.iBun));
            }
        } // DelActA

        /// <summary>
        /// Reverse of DelActA, under the same early return: TUVOL goes down by Jitu0 and KARIUVOL
        /// goes up. When GetStrEx finds no FROMPS on the pick row, the row's own fromPS picks the
        /// table and only TUVOL is reduced.
        /// </summary>
        private void DelActB(TPActRc D)
        {
            if (TextExtensions.NotIn(D.DoRirekiKo, 1) && TextExtensions.NotIn(D.DoSeiban, 0))
                return;
            string sql;
            string s1 = "-";
            string s2 = "+";
            sql = SqlHelper.GetStrEx("select FROMPS from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(D.HID, D.POrder, D.PEda, D.Code));

            if (TextExtensions.isNull(sql))
            {
                if (TextExtensions.In(D.fromPS, "", "S", "SH", "SP"))
                {
                    SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate()
                        + " where " + SqlHelper.MakePOrderEKB1Str(D.iPOrder, D.iEda, 0, D.iBun));
                }
                else
                {
                    SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate()
                        + " where " + SqlHelper.MakePOrderEBStr(D.iPOrder, D.iEda, D.iBun));
                }
                return;
            }

            if (TextExtensions.In(sql, "", "S", "SH", "SP"))
            {
                SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0)
                    + ",KARIUVOL=KARIUVOL" + s2 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate() + " where " + SqlHelper.MakePOrderEKB1Str(D.iPOrder, D.iEda, 0, D.iBun));
            }
            else
            {
                SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL" + s1 + SqlHelper.ParenthesizeNumber(D.Jitu0)
                    + ",KARIUVOL=KARIUVOL" + s2 + SqlHelper.ParenthesizeNumber(D.Jitu0) + SqlHelper.SetInputDate() + " where " + SqlHelper.MakePOrderEBStr(D.iPOrder, D.iEda, D.iBun));
            }
        } // DelActB
        #endregion

        #region Each_Validatedイベント関連
        /// <summary>
        /// Attaches TEditDBExit to every editable bound field of a panel. On the sub panel ("S"),
        /// MOTO and HOKAN switch from text box to owner-drawn combo box and replace the editMoto
        /// and editHokan placeholders; HOKAN shows its search button only when SokoAutoAddNouba is
        /// on, which is the setting under which NewActCheck may add a Zaik record.
        /// </summary>
        public void SetTEditDBValidatedEvent(Control Pnl, string sw)
        {
            foreach (Control ctl in Pnl.Controls)
            {
                if (ctl is EditDbControl)
                {
                    EditDbControl ij = (EditDbControl)ctl;
                    if (!TextExtensions.isNull(ij._DataField))
                    {
                        if (!SubDh.IsReadOnlyEdit(ij._DataField))
                            ij.Validated += new EventHandler(this.TEditDBExit);
                        if (ij._DataField == "MOTO" && sw == "S")
                        {
                            ij.EditDbEdt0.Visible = false;
                            ij.EditDbCmb0.Visible = true;
                            ij.Enter += new EventHandler(this.EditMoto_Enter);
                            editMoto.Dispose();
                            editMoto = ij;
                            editMoto.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
                            editMoto.EditDbCmb0.DrawItem += new DrawItemEventHandler(EditDbCmb0_DrawItem);
                        }
                        else if (ij._DataField == "HOKAN" && sw == "S")
                        {
                            ij.EditDbEdt0.Visible = false;
                            ij.EditDbCmb0.Visible = true;
                            ij.Enter += new EventHandler(this.EditHokan_Enter);
                            editHokan.Dispose();
                            editHokan = ij;
                            editHokan.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
                            editHokan.EditDbCmb0.DrawItem += new DrawItemEventHandler(EditDbCmb0_DrawItem);
                            editHokan._UseSearchBtn = SystemSettings.SokoAutoAddNouba;
                        }
                    }
                }
            }
        }

        void EditDbCmb0_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Combo items are drawn by ClickInvoker.cmbBx_Hokan_DrawItem for the current main
            // row's code.
            ClickInvoker.cmbBx_Hokan_DrawItem(sender, e, MainData.Code);
        }

        private void EditMoto_Enter(object sender, EventArgs e)
        {
        }

        private void EditHokan_Enter(object sender, EventArgs e)
        {
        }

        public void TEditDBExit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empties both place lists, so that places from another pick row are not offered.
        /// </summary>
        public void PullDownListClear(int sw)
        {
            editMoto.EditDbCmb0.Items.Clear();
            
            editHokan.EditDbCmb0.Items.Clear();
        }


        #endregion

        #region Grid周り
        /// <summary>
        /// Turns PActData into one new row built from a pick row. The row is copied over, the
        /// amount starts at the pick row's KariVol, and for rireki rows KariUVol is
        /// UiMessages.Small of that amount and NEED. The price comes from ATUMIPRICE at Moto, the
        /// time is the current HH:mm, Kubu is "HC" when the head item's NOKANRI is 2 and "H"
        /// otherwise, and Portion comes from SqlHelper.GetMaxBunPAct1.
        /// </summary>
        public void SetOrgPActData(PickBusiness PickData, PActBusiness PActData)
        {
            PActData.Table.Rows.Clear();
            PActData.AddRow(true);
            PActData.AddMode = false;
            SqlHelper.CopyDt2Dt(PickData, PActData, null, false, null, true, true);
            PActData.OriginalUnitPrice = PickData.KariVol;
            if (PickData.DoRirekiKo == 1)
                PActData.KariUVol = UiMessages.Small(PActData.OriginalUnitPrice, PickData.Need);
            PActData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(PickData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(PickData.Moto));
            // An empty FDate takes the grid's FDate when the grid has an FDATE column and input
            // comes from the screen, and the value of AppGlobals.Today19S otherwise.
            if (TextExtensions.isNull(PActData.FDate))
            {
                if (AppGlobals.TextReadWrite == false && TextExtensions.isNotNull(MainDh.Grid.Columns["FDATE"]))
                    PActData.FDate = MainDh.Grid.FDate;
                else
                    PActData.FDate = AppGlobals.Today19S;
            }
            PActData.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
            PActData.Kubu = "H";
            if (2 == SqlHelper.GetInt("select NOKANRI from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where h.CODE=i.CODE and i.BUMO=h.MAINBUMO and h.CODE=" + SqlHelper.QuoteValue(PickData.Code)))
                PActData.Kubu = "HC";
            PActData.Portion = SqlHelper.GetMaxBunPAct1(PickData.POrder, PickData.ProcessBranch);
        }

        public void GridMainMeisaiSet_New()
        {
            // While ActiveDh is not raising events, the row is not loaded; the existing note gives
            // the reason.
            if (!ActiveDh.StartEvent)
                return; //Needで再計算をしたとき、不具合が出るため。

            if (SelectedDMode == TDMode.New)
            {
                // In New, a rireki pick row without iPOrder is not loaded. These are the rows
                // On_CalcFields greys out.
                if ((MainData.DoRirekiKo == 1 && TextExtensions.isNull(MainData.iPOrder)))
                    return;
                PullDownListClear(0);

                bool OyaOrderRO;
                // PORDER is locked in RirekiROSet when the head record for the order's Slip has
                // DORIREKIOYA 2.
                if (TextExtensions.isNotNull(MainData.POrder))
                    OyaOrderRO = 2 == SqlHelper.GetInt("select h.DORIREKIOYA from " + AppStartup.HeadTbl + " h," + AppStartup.SlipTbl + " s where h.CODE=s.CODE and s.PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and s.PEDA=" + MainData.ProcessBranch.ToString());
                else
                    OyaOrderRO = false;

                GridMainMeisaiSet();
                RirekiROSet(MainData.DoRirekiKo == 1, OyaOrderRO, 1);
            }
        }

        /// <summary>
        /// Fills the place lists and the sub row for a pick row. A row without POrder only empties
        /// the lists. Unless NoDeletePick is set, a pick row whose PActVol already reaches
        /// KeyVolume is refused with a footer message. Otherwise every Zaik HOKAN of the code, in
        /// HOKAN order, is offered in both the Moto and the Hokan list.
        /// </summary>
        public void MeiSubNewRecord(PickBusiness PickData)
        {
            if (AppGlobals.TextReadWrite) return;
            if (!MainData.Active)
                MainData.Open();
            if (MeiSubData.Active)
            {
                if (TextExtensions.isNull(PickData.POrder))
                {
                    PullDownListClear(0);
                    return;
                }
                if (!SystemSettings.NoDeletePick && PickData.PActVol >= PickData.KeyVolume)
                {
                    UiMessages.MsgF(Footer, MessageTranslator.TransMsg(13032));
                    return;
                }

                editMoto.EditDbCmb0.Items.Clear();
                editHokan.EditDbCmb0.Items.Clear();
                if (stockData.GetSQLw("Select HOKAN,ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(PickData.Code) + " Order by HOKAN"))
                {
                    do
                    {
                        editMoto.EditDbCmb0.Items.Add(stockData.Hokan);
                        editHokan.EditDbCmb0.Items.Add(stockData.Hokan);
                    } while (stockData.Next());
                }

                SetOrgPActData(PickData, MeiSubData);
                UiMessages.MsgF(Footer, MessageTranslator.TransMsg(13033));
            }
        }

        /// <summary>
        /// Moves the current main row into the sub row. Pending edits on the sub row are cancelled
        /// first, and in New a new sub row is added and filled only when the main row itself has no
        /// unsaved edit, so the main row's edit is not lost.
        /// </summary>
        public void GridMainMeisaiSet()
        {
            if (!MainData.Active)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(6952));
                return;
            }
            if (TextExtensions.In(MeiSubData.DbState, System.Data.DataRowState.Added, System.Data.DataRowState.Modified))
            { ActiveDh.CancelEdit(); }
            if (!MeiSubData.Active)
                //メイン更新前に実行してはならない
                SubDh.GetNoRecord();

            if (SelectedDMode == TDMode.New && !TextExtensions.In(MainDh.State, System.Data.DataRowState.Added, System.Data.DataRowState.Modified))
            {
                MeiSubData.AddRow(true);
                MeiSubNewRecord((PickBusiness)MainData);

                bool OyaOrderRO;
                if (TextExtensions.isNotNull(MainData.POrder))
                    OyaOrderRO = 2 == SqlHelper.GetInt("select h.DORIREKIOYA from " + AppStartup.HeadTbl + " h," + AppStartup.SlipTbl + " s where h.CODE=s.CODE and s.PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and s.PEDA=" + MainData.ProcessBranch.ToString());
                else
                    OyaOrderRO = false;

                RirekiROSet(MainData.DoRirekiKo == 1, OyaOrderRO, 1);
                SubDh.MeisaiHyouji();
            }
        }

        /// <summary>
        /// Fills a combo box with parent rows that still have amount free, from SActTbl (rireki
        /// rows whose Kubu passes the configured filters, oldest first) and then from PActTbl. With
        /// TBtnSameMoto checked, only rows whose HOKAN equals dMoto are listed; otherwise rows
        /// whose HOKAN is not dHokan are listed.
        /// </summary>
        public void SetPOrderPickList(string dCode, string dMoto, string dHokan, ComboBox MC)
        {
            MC.Items.Clear();
            decimal Z;
            string wk;
            string wWHe;
            if (TBtnSameMoto.Checked == true)
                wWHe = " and HOKAN=" + SqlHelper.QuoteValue(dMoto);
            else
                wWHe = " and " + AppStartup.LedgerDb.NotEqOrNull("HOKAN", SqlHelper.QuoteValue(dHokan));

            if (sActRec.GetSQLw("Select * from " + AppStartup.SActTbl + " where CODE=" + SqlHelper.QuoteValue(dCode)
                + wWHe + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 "
                + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu)) + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo)) + " Order by GDATE asc,FDATE asc,FTIME asc"))
            {
                do
                {
                    // Free amount is OriginalUnitPrice - TotalVolume - KariUVol: 20, 5 and 10 give
                    // 5, which is listed as "POrder : PEda : Bun : 5 : Code : Hokan : LotName :
                    // S". SAct rows are listed only when the result is above zero.
                    Z = sActRec.OriginalUnitPrice - sActRec.TotalVolume - sActRec.KariUVol;
                    if (Z > 0)
                    {
                        wk = sActRec.POrder + " : " + sActRec.ProcessBranch.ToString() + " : " + sActRec.Portion.ToString() + " : " + UiMessages.ConvS(Z) + " : " + sActRec.Code + " : " + sActRec.Hokan + " : " + sActRec.LotName + " : S ";
                        MC.Items.Add(wk);
                    }
                } while (sActRec.Next());
            }


            if (pActRec.GetSQLw("Select * from " + AppStartup.PActTbl + " where CODE=" + SqlHelper.QuoteValue(dCode) + wWHe + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 order by FDATE"))
            {
                do
                {
                    // PAct rows are listed without the zero check and are marked "P";
                    // AppGlobals.cCancel is always added as the last item.
                    Z = pActRec.OriginalUnitPrice - pActRec.TotalVolume - pActRec.KariUVol;
                    wk = pActRec.POrder + " : " + pActRec.ProcessBranch.ToString() + " : " + pActRec.Portion.ToString() + " : " + UiMessages.ConvS(Z) + " : "
                        + pActRec.Code + " : " + pActRec.Hokan + " : " + pActRec.LotName + " : P ";
                    MC.Items.Add(wk);
                } while (pActRec.Next());
            }

            MC.Items.Add(AppGlobals.cCancel);
        }
        #endregion

        #region GFormの設定関数（部分はともかくフォーム全体）
        /// <summary>
        /// Sets the locks on ActiveDh's fields for rireki data. SEIBAN, BEDA, NEED, KVOL and
        /// LOTNAME are always locked on an editable grid, and PORDER and CODE are editable only for
        /// a new row or when CanModifyKeyField is set. With the Rireki option on, QFlg 1 locks MOTO
        /// and HOKAN for rireki rows and locks PORDER by OyaOrderRO; QFlg 2 does the same in Modi
        /// only.
        /// </summary>
        public void RirekiROSet(bool DoRirekikoRO, bool OyaOrderRO, int QFlg)
        {
            if (AppGlobals.TextReadWrite)
                return;

            ActiveDh.SetReadOnlyAndColor(ActiveDh.ReadOnlyGrid);
            if (!ActiveDh.ReadOnlyGrid)
            {
                ActiveDh.SetReadOnlyAndColor("SEIBAN", true);
                ActiveDh.SetReadOnlyAndColor("BEDA", true);
                ActiveDh.SetReadOnlyAndColor("NEED", true);
                ActiveDh.SetReadOnlyAndColor("KVOL", true);
                ActiveDh.SetReadOnlyAndColor("LOTNAME", true);
            }
            if (!ActiveDh.ReadOnlyGrid)
            {
                if (SystemSettings.CanModifyKeyField == true || ActiveData.DbState == DataRowState.Added)
                {
                    ActiveDh.SetReadOnlyAndColor("PORDER", false);
                    ActiveDh.SetReadOnlyAndColor("CODE", false);
                }
                else
                {
                    ActiveDh.SetReadOnlyAndColor("PORDER", true);
                    ActiveDh.SetReadOnlyAndColor("CODE", true);
                }

            }
            if (AppStartup.Opt.Rireki)
            {
                if (QFlg == 1)
                {
                    if (TextExtensions.NotIn(SelectedDMode, TDMode.Del))
                    {
                        ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
                        ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
                    }
                    if (!ActiveDh.ReadOnlyGrid)
                    {
                        ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
                        ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
                    }
                    if (TextExtensions.NotIn(SelectedDMode, TDMode.Del))
                    {
                        ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
                    }
                    if (!ActiveDh.ReadOnlyGrid)
                    {
                        ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
                    }
                }

                if (QFlg == 2 && SelectedDMode == TDMode.Modi)
                {
                    ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
                    ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
                    ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
                }
            }
        } // RirekiROSet
        #endregion

        #region 独自ﾒｿｯﾄﾞ
        /// <summary>
        /// Remote act mode is on when UseRemoteAct is set and the mode is New, or UseRemoteModi
        /// allows other modes too.
        /// </summary>
        public bool NowRemoteActMode()
        {
            if (SystemSettings.UseRemoteAct && (SelectedDMode == TDMode.New || SystemSettings.UseRemoteModi))
                return true;
            else
                return false;
        }


        /// <summary>
        /// Writes the entry as an AActTbl row with DKUBU "PA-" plus the mode code, and does not
        /// touch the pick, Zaik or PAct tables. When a row with the same POrder, PEda, Bun and
        /// Code, empty AKUBU, KUBU "H" or "Z", ASTATUS 0, 2 or 8 and the same or the delete DKUBU
        /// is already waiting, a message is shown and false is returned. TextReadWrite is on only
        /// for the copy and post, and it is set back to false on both exits.
        /// </summary>
        private bool PActRemoteWrite(DataRowEditor ND, TDMode DMode)
        {
            string dkubu = "";
            dkubu = "PA-" + UiMessages.GetDKubu(DMode);

            AppGlobals.TextReadWrite = true;
            if (AllActData == null)
                AllActData = new ActivityTable();
            AllActData.GetNoData();
            AllActData.AddRow(true);

            SqlHelper.CopyDt2Dt(ND, AllActData);
            // A MinusJitu entry takes its Bun from the source row, so the waiting-row check and
            // the written row both refer to the row being reversed.
            if (DMode == TDMode.MinusJitu)
                AllActData.Portion = srcPActRc.Bun;

            string aWhere = " where PORDER=" + SqlHelper.QuoteValue(ND.POrder) + " and PEDA=" + ND.ProcessBranch.ToString() + " and BUN=" +
                AllActData.Portion.ToString() + " and CODE=" + SqlHelper.QuoteValue(ND.Code) + " and " + SqlHelper.IsNull("AKUBU", false) +
                " and KUBU in (" + SqlHelper.QuoteValue("H") + "," + SqlHelper.QuoteValue("Z") + ")";
            string nWhere;
            if (SystemSettings.NotUseWroteFlagOnRemoteAct)
                nWhere = "DKUBU=" + SqlHelper.QuoteValue("PA-" + SystemSettings.DKubuDel);
            else
                nWhere = "DKUBU in(" + SqlHelper.QuoteValue(dkubu) + "," + SqlHelper.QuoteValue("PA-" + SystemSettings.DKubuDel) + ")";
            if (SqlHelper.GetInt("select Count(PORDER) from " + AppStartup.AActTbl + aWhere + " and ASTATUS in (0,2,8) and " + nWhere) > 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(30502));
                AppGlobals.TextReadWrite = false;
                AllActData.CancelEdit(false);
                return false;
            }
            SqlHelper.AllActSet(AllActData, dkubu);
            AllActData.OriginalUnitPrice = AllActData.OriginalUnitPrice;
            AllActData.Post(true);
            AppGlobals.TextReadWrite = false;
            SubDh.CancelEdit();
            return true;
        } // PActRemoteWrite
        #endregion
        #endregion

        #region 登録ﾛｼﾞｯｸ

        #region 登録の、新納庫連携モードとの共用関数
        /// <summary>
        /// Registers one row in DMode, using OrgPickRc as the pick row as it was before. It runs
        /// either the remote write or the full path: lock by code, required-field check, key and
        /// rireki checks, parent moves for New rireki rows, then Del, New/MinusJitu or Modi through
        /// the check/act pairs. Afterwards the pick snapshot is cleared, the sub host is emptied,
        /// and in New the navigation panel may be cleared and refocused. Transactions are opened by
        /// the callers, not here.
        /// </summary>
        public void Touroku(TDMode DMode, DataHouseControl _SubDh, TPickRc _OrgPickRc)
        {
            bool getFlg;
            string WStrA;
            decimal Zan = 0;

            base.Validate(); // TEditDB上で入力チェック例外が発生した際、編集モードのままになっている場合があるための対処。

            // In remote act mode, and unless AppGlobals.ShuuchuuReading is set, only
            // PActRemoteWrite runs, so no lock, check or Zaik movement happens here.
            if (NowRemoteActMode() && !AppGlobals.ShuuchuuReading)
            {
                // 新納庫連携入力登録処理         
                PActRemoteWrite(_SubDh.Database, DMode);
                return;
            }
            else
            {
                // 在庫つくり入力登録処理
                SqlHelper.LockWithCode(_SubDh.Database.Code);
                _SubDh.Database.ChkRequiredFldAndDateFormat(true, _SubDh.RequiredList);
                // Without an active row or POrder, only a message is pooled and nothing is
                // written.
                if (_SubDh.Database.Active == false || TextExtensions.isNull(_SubDh.Database.POrder))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(1659));
                    return;
                }
                if (_SubDh.Database.DoRirekiKo == 1 && TextExtensions.isNull(_SubDh.Database.iPOrder))
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33394));

                if (SystemSettings.WriteLogInpRirePAct)
                {
                    string SystemFmt;
                    if (MainDh != null)
                        SystemFmt = MainDh.FrmTitleStr;
                    else
                        SystemFmt = MessageTranslator.TransMsg(28350);

                    string LogMsg = "[" + SystemFmt + "]" + "   [" + ModeStr(DMode) + "]" + MessageTranslator.TransMsg(19710) + " " 
                        + MessageTranslator.TransMsg(13014) + _SubDh.Database.POrder + MessageTranslator.TransMsg(2) + _SubDh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + _SubDh.Database.Code
                        + MessageTranslator.TransMsg(15275) + _SubDh.Database.Moto + MessageTranslator.TransMsg(15276) + _SubDh.Database.Hokan + MessageTranslator.TransMsg(19720) + _SubDh.Database.Kubu + MessageTranslator.TransMsg(17039) + _SubDh.Database.OriginalUnitPrice.ToString();
                    AppStartup.Log.Write(1, LogMsg);
                }

                if (DMode == TDMode.New)
                {
                    // In New, the sub row must still have the pick row's POrder, PEda and Code; if
                    // not, the edit is cancelled and the entry stops.
                    if (_OrgPickRc.POrder != _SubDh.Database.POrder || _OrgPickRc.PEda != _SubDh.Database.ProcessBranch || _OrgPickRc.Code != _SubDh.Database.Code)
                    {
                        _SubDh.CancelEdit();
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(19505) + "\r\n" + MessageTranslator.TransMsg(19506) + _SubDh.Database.POrder + MessageTranslator.TransMsg(2)
                            + _SubDh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + _SubDh.Database.Code + "\r\n" + MessageTranslator.TransMsg(30503));
                    }
                }

                if (DMode == TDMode.New && _SubDh.Database.OriginalUnitPrice <= 0)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(30504));
                }

                getFlg = false;
                // In Del and Modi, the row before the edit is taken from AllOrg just before the
                // checks, so DelActCheck and DelAct compare against the values that were loaded,
                // whatever the last scroll set.
                if (TextExtensions.In(DMode, TDMode.Del, TDMode.Modi) && !AppGlobals.TextReadWrite)
                {
                    //呼び出し直前に修正前のデータを取っておき、参照するように
                    orgPActRc = ((PActBusiness)_SubDh.Database).AllOrg;
                }

                if (DMode == TDMode.New && _SubDh.Database.DoRirekiKo == 1)
                {
                    // A New rireki entry stops when the Hiki FROMPS is already "SP" or "PP".
                    WStrA = SqlHelper.GetStr("Select FROMPS from " + AppStartup.HikiTbl + " where HID=" + _SubDh.Database.HID.ToString());
                    if (TextExtensions.In(WStrA, "SP", "PP"))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(41929) + "\r\n" + MessageTranslator.TransMsg(19506) + _SubDh.Database.POrder + MessageTranslator.TransMsg(2)
                            + _SubDh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + _SubDh.Database.Code + " HID=" + _SubDh.Database.HID.ToString()); //既に出庫が終了しています
                    }
                    // When the parent key (iPOrder, iEda, iBun) differs from the pick row's, the
                    // new parent must have enough free amount; the pick row's KariVol is then
                    // taken off the old parent's KARIUVOL and the new amount is added to the new
                    // parent's, and OrgPickRc.KariVol follows the new amount so the later checks
                    // see it.
                    if (_SubDh.Database.iPOrder != _OrgPickRc.iPOrder || _SubDh.Database.iEda != _OrgPickRc.iEda || _SubDh.Database.iBun != _OrgPickRc.iBun)
                    {
                        //親が変更された場合
                        //先に、前に引き落としていた在庫、数量を戻して、新しい親伝票を引当している場合は、変更後の親を引き落とす。
                        if (0 < _SubDh.Database.OriginalUnitPrice)
                        {
                            if (TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP"))
                            {
                                if (sActRec.GetSQL("select * from " + AppStartup.SActTbl + " Where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun)))
                                {
                                    Zan = sActRec.OriginalUnitPrice - sActRec.TotalVolume - sActRec.KariUVol;
                                }
                                else
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(25172) + "\r\n" + MessageTranslator.TransMsg(20171) + _SubDh.Database.iPOrder + MessageTranslator.TransMsg(23582) + _SubDh.Database.iEda.ToString() + MessageTranslator.TransMsg(23583) + _SubDh.Database.iBun.ToString());
                                }
                            }
                            else if (TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP"))
                            {
                                if (pActRec.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun)))
                                {
                                    Zan = pActRec.OriginalUnitPrice - pActRec.TotalVolume - pActRec.KariUVol;
                                }
                                else
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(25173) + "\r\n" + MessageTranslator.TransMsg(20171) + _SubDh.Database.iPOrder + MessageTranslator.TransMsg(23582) + _SubDh.Database.iEda.ToString() + MessageTranslator.TransMsg(23583) + _SubDh.Database.iBun.ToString());
                                }
                            }
                            else
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(13022) + "\r\n" + MessageTranslator.TransMsg(12398));
                            }

                            // Free amount 8 with an entry of 10 gives 2, and the message is pooled
                            // when 2 is above Gosa.
                            if (_SubDh.Database.OriginalUnitPrice - Zan > SystemSettings.Gosa)
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(14702) + "\r\n" + MessageTranslator.TransMsg(25174) + "\r\n" + MessageTranslator.TransMsg(12398));
                            }
                        }
                        // 前に引き落としていた在庫、数量を戻す
                        if (TextExtensions.In(_OrgPickRc.fromPS, "S", "SH", "SP"))
                        {

                            SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.ParenthesizeNumber(_OrgPickRc.KariVol) + SqlHelper.SetInputDate() +
                                " where " + SqlHelper.MakePOrderEKB1Str(_OrgPickRc.iPOrder, _OrgPickRc.iEda, 0, _OrgPickRc.iBun));
                        }
                        else if (TextExtensions.In(_OrgPickRc.fromPS, "P", "PH", "PP"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.ParenthesizeNumber(_OrgPickRc.KariVol) + SqlHelper.SetInputDate() +
                                " where " + SqlHelper.MakePOrderEBStr(_OrgPickRc.iPOrder, _OrgPickRc.iEda, _OrgPickRc.iBun));
                        }
                        if (TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(_SubDh.Database.OriginalUnitPrice) + SqlHelper.SetInputDate() +
                                " where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun));
                        }
                        else if (TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP"))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(_SubDh.Database.OriginalUnitPrice) + SqlHelper.SetInputDate() +
                                " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun));
                        }
                        _OrgPickRc.KariVol = _SubDh.Database.OriginalUnitPrice;
                    }
                    else if (_SubDh.Database.OriginalUnitPrice != _OrgPickRc.KariVol && _SubDh.Database.OriginalUnitPrice > _OrgPickRc.KariVol)
                    {
                        if (TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP"))
                        {
                            if (sActRec.GetSQL("select * from " + AppStartup.SActTbl + " Where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun)))
                            {
                                Zan = sActRec.OriginalUnitPrice - sActRec.TotalVolume - sActRec.KariUVol;
                            }
                            else
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(25172) + "\r\n" + MessageTranslator.TransMsg(20171) + _SubDh.Database.POrder + MessageTranslator.TransMsg(23582) + _SubDh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(23583) + _SubDh.Database.ProcessBranch.ToString());
                            }
                        }
                        else if (TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP"))
                        {
                            if (pActRec.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun)))
                            {
                                Zan = pActRec.OriginalUnitPrice - pActRec.TotalVolume - pActRec.KariUVol;
                            }
                            else
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(25173) + "\r\n" + MessageTranslator.TransMsg(20171) + _SubDh.Database.POrder + MessageTranslator.TransMsg(23582) + _SubDh.Database.ProcessBranch.ToString() + MessageTranslator.TransMsg(23583) + _SubDh.Database.ProcessBranch.ToString());
                            }
                        }
                        else
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(13022));
                        }

                        if (_SubDh.Database.OriginalUnitPrice - (Zan + _OrgPickRc.KariVol) > SystemSettings.Gosa)
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(14702) + "\r\n" + MessageTranslator.TransMsg(25174) + "\r\n" + MessageTranslator.TransMsg(12398));
                        }
                    }
                }

                // Del removes the row from the grid host only when both DelActCheck and DelAct
                // return true.
                if (DMode == TDMode.Del)
                {
                    if (DelActCheck(_SubDh.Database))
                        getFlg = DelAct(_SubDh.Database, TDMode.Del);
                    else
                        getFlg = false;

                    if (getFlg)
                        _SubDh.DeleteRecord();
                }
                else if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
                {
                    if (NewActCheck(_SubDh.Database, _OrgPickRc, DMode))
                        getFlg = NewAct(_SubDh, _OrgPickRc, DMode);
                    else
                        getFlg = false;
                }
                else if (DMode == TDMode.Modi)
                {
                    // Modi reads the stored row by POrder, ProcessBranch and Portion, takes it
                    // back with DelAct, and then writes the edited row with NewAct. In
                    // TextReadWrite, the change is also logged through InsertLogATrn with the old
                    // and new rows.
                    PActBusiness oldPActRc = new PActBusiness();
                    oldPActRc.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.POrder, _SubDh.Database.ProcessBranch, _SubDh.Database.Portion));
                    if (NewActCheck(_SubDh.Database, _OrgPickRc, TDMode.Modi) && DelAct(oldPActRc, TDMode.Modi))
                    {
                        getFlg = NewAct(_SubDh, _OrgPickRc, TDMode.Modi);
                        if (AppGlobals.TextReadWrite)
                            oldPActRc.InsertLogATrn(oldPActRc.All, ((PActBusiness)_SubDh.Database).All, TDMode.Modi, false);
                    }
                    else
                        getFlg = false;
                }

                // The pick snapshot is cleared and the host emptied on every path that reaches
                // here, whether or not the write succeeded.
                _OrgPickRc.Clear();

                _SubDh.GetNoRecord();
                SharedState.ErrF.Return();

                // After a New entry with the navigation panel shown, fields may be cleared when
                // ClearNaviPnl is set, and focus goes to the first control with TabIndex 0 for the
                // next entry.
                if (SelectedDMode == TDMode.New && BarNaviPnl.BtnV.Checked)
                {
                    if (SystemSettings.ClearNaviPnl)
                    {
                        foreach (Control aa in PnlNaviMeisai.Controls)
                        {
                            if (aa is EditDbControl)
                                ((EditDbControl)aa)._StrVal = "";
                        }
                    }
                    foreach (Control aa in PnlNaviMeisai.Controls)
                    {
                        if (aa is EditDbControl && ((EditDbControl)aa).TabIndex == 0)
                        {
                            ((EditDbControl)aa).SetFocus();
                            ((EditDbControl)aa).EditDbEdt0.SelectAll();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the register button. The button is disabled while it works and enabled again in
        /// finally. An open field with an error asks whether to drop the edit. New goes to
        /// IkkatuTouroku, which opens its own transactions. Other modes run Touroku inside one
        /// transaction that rolls back when Tourokucheck fails or an exception is thrown.
        /// Afterwards the screen is redrawn, the first row is entered and the sub row is cleared.
        /// </summary>
        public void BitBtnTourokuClick(object sender, EventArgs e)
        {
            try
            {
                ClickInvoker.ChangeEnabled(this, BitBtnTouroku, false);
                SubDh.FromBtn = true;

                if (this.ActiveControlIsTEditDB())
                {
                    if (ActiveDh.Database.Err_Have)
                    {
                        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou) == true)
                            ActiveDh.On_nvCancel_Click(null, null);
                        return;
                    }

                    if (!this.Validate())
                        return;
                }

                if (SelectedDMode == TDMode.New) //一括処理で実行される
                {
                    // When no rows are selected in a multi-select grid, an empty PORDER in the sub
                    // row stops the entry with a message.
                    if (!MainDh.Grid.MultiSelect || MainDh.Grid.SelectedRows.Count <= 0)
                        if (SubDh.Dict.ContainsKey("PORDER") && TextExtensions.isNull(SubDh.Dict["PORDER"]._StrVal))
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(1659));
                            return;
                        }
                    this.IkkatuTouroku((PActBusiness)SubDh.Database);
                }
                else
                {
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(30506));

                        PickBusiness pickData = new PickBusiness();
                        // The pick row is read again from the table, so Touroku gets its current
                        // values as OrgPickRc and not the grid's copy.
                        pickData.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(SubData.HID, SubData.POrder, SubData.ProcessBranch, SubData.Code));

                        Touroku(SelectedDMode, SubDh, pickData.All);
                        // When SubDh has a user filter, Tourokucheck can veto the result, and the
                        // transaction is then rolled back.
                        if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr))
                        {
                            bool RsltCheck = true;
                            ClickInvoker.Tourokucheck(SubDh, SelectedDMode, PActDh.Database, ref RsltCheck);
                            if (!RsltCheck)
                            {
                                SqlHelper.RBTrans(MessageTranslator.TransMsg(35124));
                                return;
                            }
                        }

                        SqlHelper.EndTrans(MessageTranslator.TransMsg(30506));
                    }
                    catch (Exception ex)
                    { SqlHelper.RBTransErr(MessageTranslator.TransMsg(30506), ex); }
                }

                SubDh.FromBtn = false;
            }
            finally
            {
                ClickInvoker.ChangeEnabled(this, BitBtnTouroku, true);
            }

            Redisplay(1);
            DataGridViewCellEventArgs Arg = new DataGridViewCellEventArgs(0, 0);

            if (SelectedDMode == TDMode.New)
                On_g_RowEnter(MainDh, Arg);
            else
                On_g_RowEnter(SubDh, Arg);

            SubDh.Modified = false;
            SubDh.MeisaiClear();
            Redisplay(0);
        } // BitBtnTourokuClick

        /// <summary>
        /// Copies AActData into TranPActData, leaving out FROMPS, TUVOL, KARIUVOL and WATRN, and
        /// returns the resulting record.
        /// </summary>
        public TPActRc MakePActRc(DataRowEditor AActData)
        {
            SqlHelper.CopyDt2Dt(AActData, TranPActData, new List<string>() { "FROMPS", "TUVOL", "KARIUVOL", "WATRN" });

            return TranPActData.All;
        } // MakePActRc

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Main grid rows with DoSeiban or DoRirekiKo other than zero get a pooled message when
            // they are saved.
            if (Dh == MainDh)
            {
                if (Dh.Database.DoSeiban != 0 || Dh.Database.DoRirekiKo != 0)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(45279));
                }
            }
        }

        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // Runs only in TextReadWrite. It creates the collaborators it needs if they are
            // missing, then takes the row back through DelActCheck and DelAct.
            if (!AppGlobals.TextReadWrite)
                return;
            if (stockData == null)
                stockData = new StockEntity();
            if (UserAccess == null)
                UserAccess = new StockAllocator(SystemSettings);

            if (DelActCheck(Dh.Database))
            {
                DelAct(Dh.Database, TDMode.Del);
            }
        } // EachCheckDeleteRecord

        /// <summary>
        /// Octopusからの実績登録
        /// </summary>
        /// <param name="NewData"></param>
        public void TranTouroku(DataRowEditor NewData, TDMode DMode ,bool _AddMode)
        {
            // Registers a row supplied from outside the grids. The mode is resolved against the
            // table: an existing key turns New or MinusJitu into an added row (Portion raised to
            // the current max), and any other mode except Del into Modi. A missing key makes
            // anything other than Del, Modi or MinusJitu into New and stops on the rest. The pick
            // row supplies HID, the rireki fields and the parent key; then Touroku runs on the
            // private tranDh host, which is built on the first call.
            if (UserAccess == null)
                UserAccess = new StockAllocator(SystemSettings);
            if (stockData == null)
                stockData = new StockEntity();
            if (tranDh == null)
            {
                tranDh = new DataHouseControl();
                tranDb = new PActBusiness();
                tranDh.Database = tranDb;
                tranDh.SelectStrMain = "*";
                tranAddDb = new PActBusiness();
                tranDh.AddDb = tranAddDb;
                ThisFunc = Fields.fcAPick;
                tranDh.LstMainTblField = AppStartup.Teigi.GetTable(tranDh.Database.tName).GetFieldNameList;
                tranDh.OwnerFrm = this;
            }

            string whereStr;
            if (TextExtensions.In(DMode, TDMode.New))
            {
                SqlHelper.TranDefvalErase(NewData);
                whereStr = SqlHelper.MakeHIDPOrderECodeStr(NewData.HID, NewData.POrder, NewData.ProcessBranch, NewData.Code);
            }
            else
            {
                whereStr = SqlHelper.MakePOrderEBStr(NewData.POrder, NewData.ProcessBranch, NewData.Portion);
            }

            if (tranDh.Database.GetSQL("select * from " + AppStartup.PActTbl + " where " + whereStr))
            {
                if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
                {
                    _AddMode = true;
                    // Portion is raised to at least GetMaxBunPAct1, so a new row does not take a
                    // number below the ones in use.
                    int maxBun = SqlHelper.GetMaxBunPAct1(NewData.POrder, NewData.ProcessBranch);
                    if (NewData.Portion < maxBun)
                        NewData.Portion = maxBun;
                    if (DMode == TDMode.MinusJitu)
                    {
                        // For MinusJitu, the found row becomes the source and the amount is made
                        // negative whatever sign it came with: 7 or -7 both become -7.
                        srcPActRc = ((PActBusiness)tranDh.Database).All;
                        NewData.OriginalUnitPrice = -Math.Abs(NewData.OriginalUnitPrice);
                        if (TextExtensions.isNull(NewData.FDate))
                        {
                            NewData.FDate = AppGlobals.Today19S;
                        }
                    }
                }
                else
                {
                    if (TextExtensions.NotIn(DMode, TDMode.Del))
                        DMode = TDMode.Modi;
                    _AddMode = false;
                    orgPActRc = ((PActBusiness)tranDh.Database).All;
                }
            }
            else
            {
                if (TextExtensions.NotIn(DMode, TDMode.Del, TDMode.Modi, TDMode.MinusJitu))
                {
                    DMode = TDMode.New;
                    _AddMode = true;
                }
                else if (DMode != TDMode.MinusJitu)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(32655));
                }

                if (DMode == TDMode.MinusJitu)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42657) + "\r\n" +
                        MessageTranslator.TransMsg(14379) + NewData.POrder + " / " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(NewData.ProcessBranch) + " / " + MessageTranslator.TransMsg(395) + NewData.Code + " / " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(NewData.Portion));
                }
            }

            // The host always needs a row to write into, even when the lookup found none.
            if (tranDh.Database.Table.Rows.Count == 0)
            {
                tranDh.Database.AddRow(true);
            }

            if (TextExtensions.NotIn(DMode, TDMode.Del))
            {
                if (tranPickData == null)
                    tranPickData = new PickBusiness();
                // The pick row is looked up by HID first and then by order and code alone. A
                // different HID is taken over only for a plain pick row with one match; seiban or
                // rireki rows and multiple matches stop the entry.
                if (tranPickData.GetSQL("select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(NewData.HID, NewData.POrder, NewData.ProcessBranch, NewData.Code)) 
                    || tranPickData.GetSQL("select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakePOrderECodeStr(NewData.POrder, NewData.ProcessBranch, NewData.Code)))
                {
                    if (tranPickData.HID != NewData.HID)
                    {
                        if (TextExtensions.In(tranPickData.DoSeiban, AppGlobals.fbs_SeibanSet) || tranPickData.DoRirekiKo == 1)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(32656) + "\r\n" + MessageTranslator.TransMsg(36616));
                        }
                        else if (tranPickData.RecordCount > 1)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36635) + "\r\n" + MessageTranslator.TransMsg(36636) + "\r\n" + MessageTranslator.TransMsg(36637));
                        }                           
                        else
                        {
                            NewData.HID = tranPickData.HID;
                        }
                    }

                    NewData.DoRirekiKo = tranPickData.DoRirekiKo;
                    NewData.DoSeiban = tranPickData.DoSeiban;

                    if (TextExtensions.In(tranPickData.DoSeiban, AppGlobals.fbs_SeibanSet) || tranPickData.DoRirekiKo == 1)
                    {
                        NewData.iPOrder = tranPickData.iPOrder;
                        NewData.iEda = tranPickData.iEda;
                        NewData.iBun = tranPickData.iBun;
                    }

                    // Del is handled in the else branch, so any mode other than Modi and MinusJitu
                    // becomes New here.
                    if (TextExtensions.NotIn(DMode, TDMode.Modi, TDMode.MinusJitu))
                        DMode = TDMode.New;

                    TPickRc PickL = tranPickData.All;

                    ((PActBusiness)tranDh.Database).AddMode = _AddMode;
                    if (_AddMode)
                    {
                        // For an added row, the pick row's defaults are laid down first and
                        // NewData is copied over them, so fields missing from NewData keep the
                        // pick values.
                        SetOrgPActData(tranPickData, (PActBusiness)tranDh.Database);
                    }
                    SqlHelper.CopyDt2Dt(NewData, tranDh.Database, null, false, null, false, true);
                    if (DMode == TDMode.MinusJitu)
                    {
                        // A reversal starts with no used quantities.
                        tranDh.Database.KariUVol = 0;
                        tranDh.Database.TotalVolume = 0;
                    }

                    SqlHelper.TranDefvalErase(tranDh.Database);

                    // 他の伝票と番号が重なる場合に最大のＢＵＮ＋１にする。これをしないと既に在る番号の新規作成でエラーが起こる。
                    if (DMode == TDMode.New && SqlHelper.ExistsSQL("select BUN from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(tranDh.Database.POrder, tranDh.Database.ProcessBranch, tranDh.Database.Portion)))
                    {
                        // When the Bun is already taken, it becomes the current max plus one: with
                        // Bun 3 existing and a max of 3, the new row gets 4.
                        int MaxO = SqlHelper.GetMaxBunPAct(tranDh.Database.POrder, tranDh.Database.ProcessBranch);
                        tranDh.Database.Portion = MaxO + 1;
                    }

                    Touroku(DMode, tranDh, PickL);
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(32656) + "\r\n" + MessageTranslator.TransMsg(32657));
                }

            }
            else
            {
                ((PActBusiness)tranDh.Database).AddMode = false;
                // Del passes an empty TPickRc, because deletion reads orgPActRc and the pick
                // table, not OrgPickRc.
                Touroku(DMode, tranDh, default(TPickRc));
            }

            SharedState.ErrF.Return();
        }

        /// <summary>
        /// Registers every selected main row in New. A first pass builds each row's entry only to
        /// count those with amount 0 and warn about them. A second pass opens one transaction per
        /// row, skips and rolls back rows whose pick row is gone, rireki rows without iPOrder and
        /// zero amounts, runs Touroku and Tourokucheck, and commits; an exception rolls back only
        /// that row.
        /// </summary>
        private void IkkatuTouroku(PActBusiness Db)
        {
            int Zpb;
            TPickRc PickData2;
            DataHouseControl CpCNrc = new DataHouseControl();
            CpCNrc.OwnerFrm = this;
            PActBusiness cpDb = new PActBusiness();
            CpCNrc.Database = cpDb;
            PActBusiness cpAddDb = new PActBusiness();
            CpCNrc.AddDb = cpAddDb;
            CpCNrc.SelectStrMain = "*";
            System.Collections.Generic.List<int> ArrVal = MainDh.SelectedList();
            SubDh.FromBtn = true;

            // The result is not checked, so a failed field check does not stop the batch.
            this.Validate(); // TEditDB上でキャッチし損ねた入力チェックがここで検出される

            int Count = 0;
            foreach(int v in ArrVal)
            {
                MainData.CurrentIndex = v;
                PickData2 = ((PickBusiness)MainData).All;
                // With a single selection, the user's edits in SubData are used, rebuilt from the
                // pick row only when the main row's POrder differs; with several rows, each entry
                // is rebuilt from its pick row, so sub row edits are not applied.
                if (ArrVal.Count == 1)
                {
                    //選択が一行だけの場合
                    if (MainData.POrder != SubData.POrder)
                    {
                        SetOrgPActData((PickBusiness)MainData, (PActBusiness)SubData);
                    }
                    SqlHelper.CopyDt2Dt(SubData, CpCNrc.Database, null, false, null, true, true);
                }
                else
                {
                    SetOrgPActData((PickBusiness)MainData, (PActBusiness)CpCNrc.Database);
                }

                if (CpCNrc.Database.OriginalUnitPrice == 0) 
                    Count = Count + 1; 
            }
            if (Count > 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(43595) + "\r\n" + MessageTranslator.TransMsg(43596) + Count.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(43597) + "\r\n" + MessageTranslator.TransMsg(43598));
            }

            foreach (int v in ArrVal)
            {
                try
                {
                    MainData.CurrentIndex = v;
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(35124));
                    PickData2 = ((PickBusiness)MainData).All;

                    if (ArrVal.Count == 1)
                    {
                        //選択が一行だけの場合
                        if (MainData.POrder != SubData.POrder)
                        {
                            SetOrgPActData((PickBusiness)MainData, (PActBusiness)SubData);
                        }
                        SqlHelper.CopyDt2Dt(SubData, CpCNrc.Database, null, false, null, true, true);
                    }
                    else
                    {
                        SetOrgPActData((PickBusiness)MainData, (PActBusiness)CpCNrc.Database);
                    }

                    if (SqlHelper.GetInt("Select count(PORDER) from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(PickData2.HID, PickData2.POrder, PickData2.PEda, PickData2.Code)) <= 0)
                    {
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(42549) + "\r\n" +
                        MessageTranslator.TransMsg(12988) + "=" + PickData2.POrder + "," + MessageTranslator.TransMsg(2278) + "=" + PickData2.PEda.ToString() + "," + MessageTranslator.TransMsg(1739) + "=" + PickData2.Code + ",HID=" + PickData2.HID.ToString());
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(35124));
                        continue;
                    }
                    if(CpCNrc.Database.DoRirekiKo ==1 && TextExtensions.isNull(CpCNrc.Database.iPOrder))
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(35124));
                        continue;
                    }
                    if (CpCNrc.Database.OriginalUnitPrice == 0)
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(35124));
                        continue;
                    }

                    Touroku(TDMode.New, CpCNrc, PickData2);

                    if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr))
                    {
                        bool RsltCheck = true;
                        ClickInvoker.Tourokucheck(SubDh, SelectedDMode, CpCNrc.Database, ref RsltCheck);
                        if (!RsltCheck)
                        {
                            SqlHelper.RBTrans(MessageTranslator.TransMsg(35124));
                            continue;
                        }
                    }

                    SqlHelper.EndTrans(MessageTranslator.TransMsg(35124));
                }
                catch (Exception ex) { SqlHelper.RBTransErr(MessageTranslator.TransMsg(35124), ex); }
            }
        } // IkkatuTouroku

        #endregion
        #endregion
        
        #region その他イベント

        /// <summary>
        /// Keyboard shortcuts: the post key clicks register when it is enabled and, in New, clears
        /// the detail; the cancel key (not in Del) clicks cancel, and in Modi it also reloads the
        /// sub row; Insert in New loads the current main row.
        /// </summary>
        private void PActEvent_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyCancel)
                return;

            if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost))
            {
                if (BitBtnTouroku.Enabled)
                    ClickInvoker.ClickV(BtnTouroku00, ref e);
                if (TextExtensions.In(SelectedDMode, TDMode.New))
                {
                    SubDh.MeisaiClear();
                    Redisplay(0);
                }
            }
            if (e.KeyCode == SystemSettings.KeyCancel && TextExtensions.NotIn(SelectedDMode, TDMode.Del))
            {
                ClickInvoker.ClickV(BtnCancel00, ref e);
                SubDh.MeisaiClear();

                if (TextExtensions.In(SelectedDMode, TDMode.Modi))
                {
                    SubDh.CancelEdit();
                    SubDh.ClearMasterCheck();
                    SubDh.GetSiboriData(true);
                }
            }
            if (e.KeyCode == Keys.Insert && TextExtensions.In(SelectedDMode, TDMode.New) && MainDh.Grid.CurrentRow != null)
            {
                GridMainMeisaiSet_New();
            }
        }

        public override void Each_Shown(object sender, EventArgs e)
        {
            // When the calendar is open, both the PAct and sub grids start hidden; row selection
            // or SetActiveDh shows them.
            if (base.DesignMode || !CaleOpened)
                return;
            PActDh.Grid.Visible = false;
            SubDh.Grid.Visible = false;
        }
        #endregion

        /// <summary>
        /// Registers the toolbar for the general bar list and ties the buttons to ThisFunc; the
        /// Modi, Del and MinusJitu mode buttons all need the fcAInpt_Modi permission.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(TBarDousa.Name.ToUpper());
            base.MakeObjFuncList();
            PermissionChecker.SetObjFunc(BatchButton.Name, new FuncItem[] { ThisFunc });
            PermissionChecker.SetObjFunc(BitBtnTouroku.Name, new FuncItem[] { ThisFunc });
            PermissionChecker.SetObjFunc(BitBtnCancel.Name, new FuncItem[] { ThisFunc });
            PermissionChecker.SetObjFunc_withReNameObj(BtnModi000, this.Name, Fields.fcAInpt_Modi, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnDel000, this.Name, Fields.fcAInpt_Modi, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnMinusJitu000, this.Name, Fields.fcAInpt_Modi, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the toolbar with the same-Moto toggle, register and cancel buttons,
        /// and the form-level KeyDown hook that PActEvent_KeyDown relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickActForm));
            this.TBarDousa = new StatefulToolStrip();
            this.TBtnSameMoto = new MacroButton();
            this.BatchButton = new MacroButton();
            this.BitBtnTouroku = new MacroButton();
            this.BitBtnCancel = new MacroButton();
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.TBarDousa.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.TBarDousa);
            this.PnlHeader.Controls.SetChildIndex(this.TBarDousa, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // TBarDousa
            // 
            this.TBarDousa._AllUpOnClosing = false;
            this.TBarDousa.AllowDrop = true;
            this.TBarDousa.Dock = System.Windows.Forms.DockStyle.None;
            this.TBarDousa.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnSameMoto,
            this.BitBtnTouroku,
            this.BitBtnCancel});
            this.TBarDousa.Location = new System.Drawing.Point(500, 2);
            this.TBarDousa.Name = "TBarDousa";
            this.TBarDousa.Size = new System.Drawing.Size(237, 25);
            this.TBarDousa.TabIndex = 22;
            // 
            // TBtnSameMoto
            // 
            this.TBtnSameMoto.Checked = true;
            this.TBtnSameMoto.CheckOnClick = true;
            this.TBtnSameMoto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TBtnSameMoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnSameMoto.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnSameMoto.Image = ((System.Drawing.Image)(resources.GetObject("TBtnSameMoto.Image")));
            this.TBtnSameMoto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnSameMoto.Name = "TBtnSameMoto";
            this.TBtnSameMoto.Size = new System.Drawing.Size(57, 22);
            this.TBtnSameMoto.Text = MessageTranslator.TransMsg(12983);
            this.TBtnSameMoto.ToolTipText = MessageTranslator.TransMsg(30509);
            // 
            // BatchButton
            // 
            this.BatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BatchButton.ForeColor = System.Drawing.Color.Maroon;
            this.BatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BatchButton.Name = "TBtnIkkatu";
            this.BatchButton.Size = new System.Drawing.Size(57, 22);
            this.BatchButton.Text = MessageTranslator.TransMsg(5077);
            // 
            // BitBtnTouroku
            // 
            this.BitBtnTouroku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BitBtnTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BitBtnTouroku.Image = ((System.Drawing.Image)(resources.GetObject("BitBtnTouroku.Image")));
            this.BitBtnTouroku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BitBtnTouroku.Name = "BitBtnTouroku";
            this.BitBtnTouroku.Size = new System.Drawing.Size(57, 22);
            this.BitBtnTouroku.Text = MessageTranslator.TransMsg(27);
            this.BitBtnTouroku.Click += new System.EventHandler(this.BitBtnTourokuClick);
            // 
            // BitBtnCancel
            // 
            this.BitBtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BitBtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BitBtnCancel.Image")));
            this.BitBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BitBtnCancel.Name = "BitBtnCancel";
            this.BitBtnCancel.Size = new System.Drawing.Size(56, 22);
            this.BitBtnCancel.Text = MessageTranslator.TransMsg(3770);
            // 
            // PickActForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "APick";
            this.Text = "APick";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PActEvent_KeyDown);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.TBarDousa.ResumeLayout(false);
            this.TBarDousa.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
