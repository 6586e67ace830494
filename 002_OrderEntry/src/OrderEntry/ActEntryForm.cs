/*
 * Records, changes, deletes and reverses rows of PActTbl against the PickTbl rows listed in
 * MainDh, and keeps the matching PickTbl, ZaikTbl, RHikTbl and parent SActTbl or PActTbl rows in
 * step. Each_Load rebuilds the layout and navigation fields, EditNV_KeyDown filters MainDh, and a
 * grid click copies the chosen pick row into SubDh through SetOrgPActData. The register button
 * sends New mode to UATraining, which runs one transaction per selected row, and sends other modes
 * to Touroku inside a single transaction; TranTouroku reaches the same Touroku path from a data
 * row without the grid. Touroku runs NewActCheck then NewAct, or DelActCheck then DelAct, or all
 * three for Modi, or RemoteTouroku when remote entry is on. The fields PActRc and PActRMutch carry
 * the stored row being changed and the row being reversed between selection and these methods, so
 * they must be set before Touroku runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AlneNix;

using static AlneNix.AppGlobals;
using static AlneNix.MessageTranslator;
using static AlneNix.TextExtensions;

namespace OrderEntry
{
	public class ActEntryForm : DataEntryForm
	{
		
		public static ActEntryForm Instance;
		
		/// <summary>
		/// Hides the base member of the same name; the constructor creates it and also assigns it
		/// to Lib.
		/// </summary>
		public new Component FrmLib;

        /// <summary>
        /// Each_Load points this at SubDh.Database, so every write to it changes the row SubDh
        /// shows; MeisaiSet_forMinusJitu, GridMainMeisaiSet, MeiSubNewRecord and SetOrgPActData
        /// fill it.
        /// </summary>
        public PActBusiness MeiSubData;
		/// <summary>
		/// Target that MakePActRc copies into and returns as a record; it must be assigned before
		/// MakePActRc is called.
		/// </summary>
		public PActBusiness TranPActData;

		/// <summary>
		/// Serves the FindZaik and FindZaikR checks in NewActCheck and DelActCheck and the HOKAN
		/// list in MeiSubNewRecord; Each_Load creates it, and EachCheckDeleteRecord and TranTouroku
		/// create it when that has not happened.
		/// </summary>
		StockEntity DZai;

		/// <summary>
		/// Created on the first RemoteTouroku call and reused afterwards; GetNoData empties it
		/// before each use.
		/// </summary>
		public ActivityTable AllActData = null;

		public int OrgStatus = 0;
		public int LineCount;

		/// <summary>
		/// The stored PActTbl row being modified or deleted: On_AfterScroll sets it from PActDh,
		/// Touroku sets it from AllOrg in Del and Modi, and TranTouroku sets it from the row it
		/// finds. DelActCheck and DelAct read their keys and Jitu0 from here rather than from their
		/// argument.
		/// </summary>
		TPActRc PActRc = new TPActRc();
		/// <summary>
		/// The PActTbl row being reversed in MinusJitu mode, set by MeisaiSet_forMinusJitu or
		/// TranTouroku and read by NewActCheck, NewAct and RemoteTouroku for its Jitu0, TUVol,
		/// fromPS and key fields.
		/// </summary>
		TPActRc PActRMutch = new TPActRc();
		
		/// <summary>
		/// Grid of stored PActTbl rows; SetActiveDh shows it in place of MainDh in every mode
		/// except New.
		/// </summary>
		public DataHouseControl PActDh;
		/// <summary>
		/// Host for the navigation panel fields; its one blank row (added in Each_Load) gives those
		/// fields a row to edit.
		/// </summary>
		public DataHouseControl TitleDh;
		DataRowEditor PartsData;
		/// <summary>
		/// FvPickData, WDataPAct and WPActPick are built once by TranTouroku, on its first call.
		/// </summary>
		DataHouseControl FvPickData;
		PActBusiness WDataPAct;
		PActBusiness WPActPick;
		/// <summary>
		/// Holds the PickTbl row TranTouroku matches to the incoming data; created on first use.
		/// </summary>
		PickBusiness LittlePactData;
		
		private System.ComponentModel.IContainer components;
		
		StatefulToolStrip DButtons;
		
		public MacroButton BatchButton;
		MacroButton BitBtnTouroku;
		MacroButton BitBtnCancel;
		MacroButton TBtnSameMoto;

		/// <summary>
		/// Reusable readers for the parent SActTbl and PActTbl rows; each GetSQL or GetSQLw
		/// replaces the contents, so NewActCheck, Touroku and SetPOrderPickList read values right
		/// after their own query.
		/// </summary>
		ActTable2 SActCheckData = new ActTable2();
		PActBusiness PActCheckData = new PActBusiness();
		/// <summary>
		/// Placeholders that SetTEditDBValidatedEvent disposes and replaces with the sub panel's
		/// MOTO and HOKAN edit controls.
		/// </summary>
		EditDbControl CmbDZai = new EditDbControl();
		EditDbControl CmbHokan = new EditDbControl();
		/// <summary>
		/// Menu toggle added in Each_Load; when checked, MakeFilter drops MainDh's original where
		/// clause.
		/// </summary>
		MacroMenuItem NF_01 = new MacroMenuItem();
		/// <summary>
		/// Snapshot of MainDh.WhereOrgStr taken in Each_Load, so MakeFilter can restore it after
		/// NF_01 has cleared it.
		/// </summary>
		string OrgWhereStr = "";

		/// <summary>
		/// These thirteen fields start as placeholders; Each_Load disposes each one and swaps in
		/// the control from PnlNaviMeisai that has the matching _DataField, and EditNV_KeyDown
		/// reads their values.
		/// </summary>
		public EditDbControl EditNvJPickID = new EditDbControl();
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
		
		public ActEntryForm()
		{
			// The FrmCnt flags are set before InitializeComponent, and the other flags below are
			// also set ahead of it.
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;

			FrmCnt.UseTreeView = true;
			FrmCnt.UseModeBtn = true;
			FrmCnt.UseNippouMenu = true;
			FrmCnt.UseNaviPanel = true;
			
			InitializeComponent();
			FrmLib = new Component();
			Lib = FrmLib;
		}
		/// <summary>
		/// Returns at design time; otherwise it moves SubDh's and PActDh's grids into MainDh's grid
		/// panel, hooks the mode buttons, menu and grid events, and takes over the navigation edit
		/// controls.
		/// </summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			if (this.DesignMode) return;
			SubDh.ReadOnlyGrid = false;
            SubDh.NeedTourokuBtn = true;
			// SubDh's grid is placed in MainDh's grid panel and hidden here; it is made visible
			// again further down once PActDh has been placed in the same panel.
			ClickInvoker.SetFill(SubDh.Grid, MainDh.GridPanel);
			SubDh.Grid.Visible = false;

			// Input on this form goes to SubDh, not to MainDh.
			InptDh = SubDh;

            string BtnName = "SNTK_NAUP";
			BtnNew000.AccessibleName = BtnName;
			BtnModi000.AccessibleName = BtnName;
			BtnDel000.AccessibleName = BtnName;
			BtnMinusJitu000.AccessibleName = BtnName;  //加工出庫戻し

			// Copy, put, add, delete and cancel are removed from both navigation bars, so rows are
			// added and removed only through the register and cancel flows of this form.
			MainDh.DelNaviButton(new MacroButton[]{ MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
			SubDh.DelNaviButton(new MacroButton[]{ SubDh.nvCopy, SubDh.nvPut, SubDh.nvAdd, SubDh.nvDel, SubDh.nvCancel });
			
			// PnlB keeps the sub panel's parent as it is before SetFill is applied to that panel,
			// so the following call places the main panel in that original container.
			Control PnlB = PnlBaseSub.Panel1.Parent;
			ClickInvoker.SetFill(PnlBaseSub.Panel1, PnlBaseMain.Panel1.Parent, 0, 0);
			ClickInvoker.SetFill(PnlBaseMain.Panel1, PnlB, 0, 0);
			
			ClickInvoker.SetFill(PnlBaseMain, BasePnlCenter.Panel2, 0, 0);
			TabCntMain.Visible = false;
			
			// The main panel's inherited controls are removed; ActivePnl.Panel1 then points at the
			// sub panel, which is where editing happens.
			PnlBaseMain.Panel1.Controls.Clear();

			ActivePnl.Panel1 = PnlBaseSub.Panel1;
			
			BtnNew000.Checked = false; BtnModi000.Checked = false; BtnDel000.Checked = false; BtnTouroku00.Checked = false;
            // Only the New, Modi and Del buttons get DModeSentakuBtn_Click here; the MinusJitu
            // button is not hooked in this method.
            BtnNew000.Click  += new EventHandler(DModeSentakuBtn_Click);
			BtnModi000.Click += new EventHandler(DModeSentakuBtn_Click);
			BtnDel000.Click  += new EventHandler(DModeSentakuBtn_Click);
			
			DZai = new StockEntity();


			// MeiSubData and SubDh.Database are the same object from here on.
			MeiSubData = (PActBusiness)(SubDh.Database);

			BtnTouroku00.Click += new EventHandler(BitBtnTourokuClick);
			BitBtnCancel.Click += new EventHandler(BitBtnCancelClick);

			// The "S" switch is what turns MOTO and HOKAN into combo boxes; the "M" pass only
			// hooks Validated handlers.
			SetTEditDBValidatedEvent(PnlBaseMain.Panel1, "M");
			SetTEditDBValidatedEvent(PnlBaseSub.Panel1, "S");
			// New is the starting mode; Each_Shown checks it again.
			BtnNew000.Checked = true;

			SystemSettings.SetHint(BitBtnTouroku, SystemSettings.KeyPost);
			SystemSettings.SetHint(BitBtnCancel, SystemSettings.KeyCancel);

			// Taken before any MakeFilter call, because MakeFilter overwrites MainDh.WhereOrgStr
			// on every call.
			OrgWhereStr = MainDh.WhereOrgStr;

			NF_01.Text = TransMsg(44949);
			NF_01.Name = "DataZumi";
            NF_01.Click += new System.EventHandler(NF_01_CheckedChanged);
            NF_01.CheckOnClick = true;
			MenuDataKanri.DropDownItems.Add(NF_01);

			// Click and Up/Down on MainDh rebuild the detail row from the chosen pick row.
			MainDh.Grid.Click    += new EventHandler(MainDh_Grid_DataMouseClick);
			MainDh.Grid.KeyUp    += new KeyEventHandler(MainDh_Grid_DataKeyEvent);
			
			ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesKansei); //完成は表示しない
			


			// PActDh is created with index 2, placed in the same grid panel as MainDh and hidden;
			// SetActiveDh swaps the two when the mode changes.
			SetAllDh(ref PActDh,    null, 2, null, false, null, null, null, true,  true, null);
			ClickInvoker.SetFill(PActDh.Grid, MainDh.GridPanel);
			PActDh.Grid.Visible = false;
            SubDh.Grid.Visible = true;


            // Click and Up/Down on PActDh load the stored row or the reversal draft into SubDh
            // through GridPActMeisaiSet.
            PActDh.Grid.Click    += new System.EventHandler(Grid_LittlePct_Click);
			PActDh.Grid.KeyUp    += new System.Windows.Forms.KeyEventHandler(Grid_LittlePct_KeyEvent);
			

			
			
            // TitleDh is created on PnlNaviMeisai; its Database is kept in PartsData and gets a
            // single empty row.
            SetAllDh(ref TitleDh, null, 3, null, FrmCnt.UseSubMei, PnlNaviMeisai, null, null, false, true, null);
			PartsData = TitleDh.Database;
			TitleDh.SkipDataKoushinFlg = true;  //読み取り用なので更新しない
			PartsData.AddRow(true);
			LblUeTitle.Text = TransMsg(45570);
			LblUeBtn.Visible = true;
			TBtnSameMoto.Visible = false;
			// For each edit control in the navigation panel, a known field is detached from its
			// data host and takes over the matching EditNv placeholder; every field except NAME,
			// MOTONAME and HOKANNAME is made editable and sends Return to EditNV_KeyDown. BEDA
			// also gets the TenKey search button. SubDh.SetReadOnly then applies each control's
			// own read-only flag.
			foreach(Control PC in PnlNaviMeisai.Controls) {
				if( PC is EditDbControl ) {
					EditDbControl LEdt = (EditDbControl)PC;
					if( LEdt._DataField == "JPICKID" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = false;
						LEdt.dataHost = null;
						EditNvJPickID.Dispose();
						EditNvJPickID = LEdt;
						
						EditNvJPickID.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
					} else if( LEdt._DataField == "PORDER" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt.dataHost = null;
						EditNvPorder.Dispose();
						EditNvPorder = LEdt;
						
						EditNvPorder.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "PEDA" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt.dataHost = null;
						EditNvPeda.Dispose();
						EditNvPeda = LEdt;
						
						EditNvPeda.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "CODE" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt.dataHost = null;
						EditNvCode.Dispose();
						EditNvCode = LEdt;
						
						EditNvCode.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "NAME" ) {
						LEdt.dataHost = null;
						EditNvName.Dispose();
						EditNvName = LEdt;
						
					} else if( LEdt._DataField == "MOTO" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = false;
						LEdt.dataHost = null;
						EditNvMoto.Dispose();
						EditNvMoto = LEdt;
						
						EditNvMoto.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "MOTONAME" ) {
						LEdt.dataHost = null;
						EditNvMotoName.Dispose();
						EditNvMotoName = LEdt;
						
					} else if( LEdt._DataField == "HOKAN" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = false;
						LEdt.dataHost = null;
						EditNvHokan.Dispose();
						EditNvHokan = LEdt;
						
						EditNvHokan.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "HOKANNAME" ) {
						LEdt.dataHost = null;
						EditNvHokanName.Dispose();
						EditNvHokanName = LEdt;
						
					} else if( LEdt._DataField == "SEIBAN" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt.dataHost = null;
						EditNvSeiban.Dispose();
						EditNvSeiban = LEdt;
						
						EditNvSeiban.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "BEDA" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
						LEdt.dataHost = null;
						EditNvBeda.Dispose();
						EditNvBeda = LEdt;
						
						EditNvBeda.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else if( LEdt._DataField == "LOTNAME" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = false;
						LEdt.dataHost = null;
						EditNvLotName.Dispose();
						EditNvLotName = LEdt;

						EditNvLotName.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);

					} else if( LEdt._DataField == "HID" ) {
						LEdt._ReadOnly = false;
						LEdt._UseSearchBtn = true;
						LEdt.dataHost = null;
						EditNvHID.Dispose();
						EditNvHID = LEdt;
						
						EditNvHID.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					} else {
						LEdt._ReadOnly = false;
						LEdt.EditDbEdt0.KeyDown += new KeyEventHandler(EditNV_KeyDown);
						
					}
					
					SubDh.SetReadOnly(ref LEdt, LEdt._ReadOnly);
				}
			}
			
		}
		

		/// <summary>
		/// Searches only on Return in New mode; every other key and mode is passed to
		/// EditNvPorder.On_tBx0_KeyDown. A key in PORDER or PEDA searches by order and branch and
		/// blanks the other fields; a key elsewhere ANDs together every filled field and then
		/// blanks the order fields. With CODE "A1" and MOTO "M2" filled, BetweenAnd joins the
		/// p.CODE and p.MOTO conditions and MainDh is reloaded with that filter.
		/// </summary>
		void EditNV_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return && SelectedDMode == TDMode.New ) {
				string POrderStr = "";
				string EdaStr = "";
				string WhereStrForActData = "";
				
				// The field that received the key must pass CheckVal first; a failed check stops
				// the search.
				if( !((EditDbControl)((TTextBox)sender).Parent).CheckVal(false) ) return; //入力チェック

				if( sender == EditNvPorder.EditDbEdt0 || sender == EditNvPeda.EditDbEdt0 ) {
					// Without an order number the method returns, even when a branch number is
					// filled.
					if( TextExtensions.isNotNull(EditNvPorder._StrVal) ) {
						POrderStr = " p.PORDER=" + SqlHelper.QuoteValue(EditNvPorder._StrVal);
					} else {
						return;
					}
					if( TextExtensions.isNotNull(EditNvPeda._StrVal) ) {
						long PedaVal;
						// A branch value that does not parse as long is dropped, so the search
						// falls back to the order alone; "12" adds the PEDA condition, "x" adds
						// nothing.
						if( long.TryParse(EditNvPeda._StrVal, out PedaVal) ) EdaStr = " and p.PEDA=" + PedaVal;
					}
					WhereStrForActData = POrderStr + EdaStr;

					// The product and process fields are blanked so stale values from an earlier
					// search are not shown with the new order.
					EditNvCode._StrVal = "";
					EditNvName._StrVal = "";
					EditNvMoto._StrVal = "";
					EditNvMotoName._StrVal = "";
					EditNvHokan._StrVal = "";
					EditNvHokanName._StrVal = "";
					EditNvSeiban._StrVal = "";
					EditNvBeda._StrVal = "";
					EditNvLotName._StrVal = "";
					EditNvHID._StrVal = "";
					
				} else {
					//製品コード
					if( TextExtensions.isNotNull(EditNvCode._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.CODE=" + SqlHelper.QuoteValue(EditNvCode._StrVal) );
					}
					//元工程
					if( TextExtensions.isNotNull(EditNvMoto._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.MOTO=" + SqlHelper.QuoteValue(EditNvMoto._StrVal) );
					}
					//後工程
					if( TextExtensions.isNotNull(EditNvHokan._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.HOKAN=" + SqlHelper.QuoteValue(EditNvHokan._StrVal) );
					}
					//LotNo.
					if( TextExtensions.isNotNull(EditNvSeiban._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.SEIBAN=" + SqlHelper.QuoteValue(EditNvSeiban._StrVal) );
					}
					//日付
					if( TextExtensions.isNotNull(EditNvBeda._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.BEDA=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvBeda._StrVal)) );
					}
					//LotNo
					if( TextExtensions.isNotNull(EditNvLotName._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.LOTNAME=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvLotName._StrVal)) );
					}
					//HID
					if( TextExtensions.isNotNull(EditNvHID._StrVal) ) {
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, " p.HID=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(EditNvHID._StrVal)) );
					}
					// The field that received the key is added only when it has a value and is not
					// one of the fields already handled; SetBetumei maps its data field to a
					// column name, and "<ERR>" ends the method without searching.
					if( TextExtensions.isNotNull(((EditDbControl)((TTextBox)sender).Parent)._StrVal) && TextExtensions.NotIn( (EditDbControl)((TTextBox)sender).Parent, EditNvPorder, EditNvPeda, EditNvCode, EditNvMoto, EditNvHokan, EditNvSeiban, EditNvBeda, EditNvName, EditNvLotName, EditNvHID) ) {
						string fname  = MainDh.SetBetumei(((EditDbControl)((TTextBox)sender).Parent)._DataField, true,false)[0];
						if( fname == "<ERR>" ) { return; }
						WhereStrForActData = SqlHelper.BetweenAnd(WhereStrForActData, fname + "=" + SqlHelper.QuoteValue(((EditDbControl)((TTextBox)sender).Parent)._StrVal) );
					}

					// With no filled field there is no condition, and the method returns without
					// querying.
					if( TextExtensions.isNull(WhereStrForActData) ) return; //データ検索条件なし
					

					EditNvPorder._StrVal = "";
					EditNvPeda._StrVal = "";
					// The name is looked up from the code so the read-only NAME field matches the
					// searched code.
					if(  TextExtensions.isNotNull( EditNvCode._StrVal ) ) {
						EditNvName._StrVal = SqlHelper.GetName(EditNvCode._StrVal);
					}
				}
				
				
				MainDh.GetSiboriData( WhereStrForActData, "", true, null);
				// Passed nulls because MainDh_Grid_DataMouseClick reads only
				// MainDh.Grid.CurrentCell.
				MainDh_Grid_DataMouseClick( null, null );

			} else EditNvPorder.On_tBx0_KeyDown(sender, e);  // 前のクラスの共通イベントを呼び出す
		}
		
		
		/// <summary>
		/// Blanks every edit control in the navigation panel; it does not run a search.
		/// </summary>
		public override void On_LblUeBtn_Click(object sender, System.EventArgs e)
		{
			foreach(Control PC in PnlNaviMeisai.Controls) {
				if( PC is EditDbControl ) {
					((EditDbControl)PC)._StrVal = "";
				}
			}
		}
		/// <summary>
		/// New shows MainDh (pick rows); Modi, Del and MinusJitu show PActDh (stored rows) and make
		/// SubDh's grid read-only. Any other mode leaves the active host as it was.
		/// </summary>
		public override void SetActiveDh()
		{
			if( SelectedDMode == TDMode.New ) {
				ActiveDh = MainDh;
				ActivePnl = PnlBaseMain;

                PActDh.Grid.Visible = false;
                MainDh.Grid.Visible = true;

            } else if( SelectedDMode == TDMode.Modi || 
			           SelectedDMode == TDMode.Del  || 
			           SelectedDMode == TDMode.MinusJitu) {
				ActiveDh = PActDh;
				ActivePnl = PnlBaseMain;
				MainDh.Grid.Visible = false;
                PActDh.Grid.Visible = true;
                SubDh.ReadOnlyGrid = true;
                SubDh.SetReadOnlyAndColor( ThisFunc );
            }
		}

		void Grid_LittlePct_Click( object sender, EventArgs e)
		{
            // Finds the cell under the pointer from the click coordinates; a click outside any
            // cell changes nothing.
            PActDh.Grid.Cell = PActDh.Grid.GetCellFromMose(((MouseEventArgs)e).X,((MouseEventArgs)e).Y);
            if (PActDh.Grid.Cell == null) { return; }
            GridPActMeisaiSet();
		}
		void Grid_LittlePct_KeyEvent(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs on KeyUp, after the grid has already moved to the new row.
			if( TextExtensions.In(e.KeyCode,Keys.Up,Keys.Down) ) {
                GridPActMeisaiSet();
			} 
		}

        /// <summary>
        /// MinusJitu builds a reversal draft; Modi and Del reload SubDh with the row matching the
        /// selected PActDh order, branch, code and portion. In New mode nothing happens.
        /// </summary>
        public void GridPActMeisaiSet()
        {
            if( this.SelectedDMode == TDMode.MinusJitu ) MeisaiSet_forMinusJitu();
            if( this.SelectedDMode == TDMode.Modi || this.SelectedDMode == TDMode.Del ) {
                SubDh.GetSiboriData( SqlHelper.MakePOrderECodeBStr( PActDh.Database.POrder, PActDh.Database.ProcessBranch, PActDh.Database.Code, PActDh.Database.Portion, "p" ), "", true, null );
            }
        }
        /// <summary>
        /// Builds an unsaved reversal of the selected PActDh row: the row is re-read with SEIBAN
        /// and BEDA joined from PickTbl and copied into a fresh SubDh row, its OriginalUnitPrice is
        /// negated, TotalVolume and KariUVol are zeroed, FDate is today and Portion comes from
        /// GetMaxBunPAct1. A stored OriginalUnitPrice of 10 gives a draft of -10.
        /// </summary>
        public void MeisaiSet_forMinusJitu()
		{
			// 明細に、該当の引当を表示
			PActRMutch = ((PActBusiness)PActDh.Database).All;
			PActBusiness ActData = new PActBusiness();
			ActData.GetSQL("Select p.*,pi.SEIBAN ,pi.BEDA from " + AppStartup.PActTbl + " p left join " + AppStartup.PickTbl + " pi "
			               +"on p.HID=pi.HID and p.PORDER=pi.PORDER and p.PEDA=pi.PEDA and p.CODE=pi.CODE "
			               +"where " + SqlHelper.MakePOrderECodeBStr(PActRMutch.POrder, PActRMutch.PEda, PActRMutch.Code, PActRMutch.Bun,"p"),false,null);
			
			// Order matters: GetNoRecord empties SubDh, On_nvAdd_Click adds the blank row, and
			// only then can CopyDt2Dt fill it.
			SubDh.GetNoRecord();
			SubDh.On_nvAdd_Click(null, null, true);
			SqlHelper.CopyDt2Dt(ActData, MeiSubData, null, false, null, true, true);


			MeiSubData.OriginalUnitPrice = -MeiSubData.OriginalUnitPrice;  //数量はマイナス
			MeiSubData.TotalVolume = 0;
			MeiSubData.KariUVol = 0;
			MeiSubData.FDate = Today19S;
            MeiSubData.Portion = SqlHelper.GetMaxBunPAct1(PActRMutch.POrder, PActRMutch.PEda);
            
			//画面初期化セット
			PActRc.Clear();
			// The detail display is refreshed only in interactive use, not while TextReadWrite is
			// set.
			if(!TextReadWrite)SubDh.MeisaiHyouji();
			
		}
		
		/// <summary>
		/// Sets KariUVol on each row of PActTbl to its 1-based position in the result and then
		/// posts all rows at once; with three rows the values become 1, 2 and 3.
		/// </summary>
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
			PActBusiness cTKMat = new PActBusiness();
			cTKMat.GetSQL("select * from "+ AppStartup.PActTbl,false,null);
			int i = 1;
			do {
				cTKMat.KariUVol = i;
				i++;
			} while( cTKMat.Next() );
			cTKMat.Post(true);
		}

		void MainDh_Grid_DataMouseClick(object sender, EventArgs e)
		{
			// A rireki row (DoRirekiKoR 1) that On_CalcFields shaded with Gray2 and Gray1 is one
			// without iPOrder; it shows a message and builds no detail.
			if( MainDh.Grid.CurrentCell == null ) { return; }
			if( MainDh.Grid.CurrentCell.Style.BackColor == Gray2 && MainDh.Grid.CurrentCell.Style.ForeColor == Gray1  &&
			    MainDh.Grid.DoRirekiKoR(MainDh.Grid.CurrentRow.Index) == 1 ) {
					UiMessages.MsgS( TransMsg(44950) + "\r\n" + TransMsg(34425) + "\r\n" + TransMsg(33769) + "\r\n" + TransMsg(44951), null);
					return;
			}
			// 元工程の在庫見る
			GridMainMeisaiSet_New();
		}
		void MainDh_Grid_DataKeyEvent(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( TextExtensions.In(e.KeyCode,Keys.Up,Keys.Down) ) {
				// A pending change on MainDh is written with DataKoushin before the detail is
				// rebuilt for the new row.
				if( TextExtensions.In( MainDh.State, DataRowState.Modified ) ) MainDh.DataKoushin();
                GridMainMeisaiSet_New();
			}
			
		}
		public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			base.On_AfterScroll(Dh,e);
			// Keeps PActRc equal to PActDh's current row after the base handling, since
			// DelActCheck and DelAct read PActRc.
			if( Dh == PActDh ) PActRc = ((PActBusiness)PActDh.Database).All;
		}

		void NF_01_CheckedChanged(object sender, EventArgs e)
		{
			// MakeFilter reads NF_01.Checked, so the redisplay after the toggle shows or hides the
			// rows that the original where clause excluded.
			Redisplay(0);
		}
		public string ErrInfo(TPActRc Rc)
		{
			// Builds the key part of a message from order, branch, code, HID and portion; the
			// TPickRc overload below has no portion.
			return TransMsg(13014) + Rc.POrder + TransMsg(2) + Rc.PEda + TransMsg(118) + Rc.Code + " HID=" + Rc.HID +  TransMsg(3) + Rc.Bun;
		}
		
		public string ErrInfo(TPickRc Rc)
		{
			return TransMsg(44952) + Rc.POrder + TransMsg(2) + Rc.PEda + TransMsg(118) + Rc.Code + " HID=" + Rc.HID;
		}
		
		
		/// <summary>
		/// For MainDh, WhereOrgStr is rebuilt on each call from OrgWhereStr or an empty string, so
		/// the NOT EXISTS clause is never added twice. In remote mode it hides pick rows that
		/// already have an AActTbl row with DKUBU "PR-" plus DKubuNew and ASTATUS 0 or 2, which is
		/// what RemoteTouroku writes. For PActDh in MinusJitu it adds p.JITU0&gt;0, so only rows
		/// with a positive amount can be reversed.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			if(Dh == MainDh ) {
				if(NF_01.Checked) {   //検収済を含む
					Dh.WhereOrgStr = "";
				} else {
					Dh.WhereOrgStr = OrgWhereStr;
				}
				//同時の未処理のケース
				if( SystemSettings.UseRemoteAct && ! SystemSettings.NotUseWroteFlagOnRemoteAct) {
					string DKubu = "Not Exists(select * from " + AppStartup.AActTbl + " a where a.DKUBU=" + SqlHelper.QuoteValue("PR-" + SystemSettings.DKubuNew) + " and a.PORDER=p.PORDER and a.PEDA=p.PEDA and a.CODE=p.CODE and a.HID=p.HID and a.ASTATUS in(0,2))";
					Dh.WhereOrgStr = SqlHelper.BetweenAnd( Dh.WhereOrgStr, DKubu );
				}
				return base.MakeFilter(Dh);
			} else {
				string Res1 = base.MakeFilter(Dh);
				string Res2 = "";
				if( Dh == PActDh && SelectedDMode == TDMode.MinusJitu ) {
					Res2 = "(p.JITU0>0)";
				}
				return SqlHelper.BetweenAnd(Res2, Res1);
			}
		}

        /// <summary>
        /// ORs together one clause per checked button and ANDs the result onto whereStr; with none
        /// checked, WhereDes stays empty. Kout, Gai and Hatu refer to s3.DESNAME, so each rebuilds
        /// FromWorkStr from FromOrgStr with the i3 and s3 joins; rebuilding rather than appending
        /// keeps the joins from repeating when several are checked. With Gai and Shikyu checked the
        /// result is whereStr AND ((Gai clause) OR (h.DOFUKUSUU=5)).
        /// </summary>
        public override string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            string WhereDes = "";
            if (Dh.BtnDesKansei.Checked)
            {
                string DesWS = "";
                // Kansei keeps rows with OYAK 0 and DOFUKUSUU not 5; Each_Load removes this button
                // from the bar.
                DesWS = "(h.OYAK=0 ) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " )";
                if (DesWS != "") WhereDes = "(" + DesWS + ")";
            }
            if (Dh.BtnDesKout.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN" +
                    " left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO";
                string DesWS = "";

                // Kout keeps OYAK from 1 to 254, DOFUKUSUU not 5, and a department name starting
                // with WORK.
                DesWS = "(h.OYAK>0 ) and (h.OYAK<255 ) and (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " ) ";
                DesWS = SqlHelper.BetweenAnd(DesWS, "(s3.DESNAME like " + SqlHelper.QuoteValue("WORK%") + ")");

                if (DesWS != "")
                {
                    DesWS = "(" + DesWS + ")";
                    WhereDes = SqlHelper.BetweenOr(WhereDes, DesWS);
                }

            }
            if (Dh.BtnDesGai.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN" +
                    " left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO";
                string DesWS = "";

                DesWS = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ") ";
                DesWS = SqlHelper.BetweenAnd(DesWS, "(s3.DESNAME like " + SqlHelper.QuoteValue("GAIC%") + ")");

                if (DesWS != "")
                {
                    DesWS = "(" + DesWS + ")";
                    WhereDes = SqlHelper.BetweenOr(WhereDes, DesWS);
                }

            }
            if (Dh.BtnDesHatu.Checked)
            {
                Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i3 on h.CODE= i3.CODE and p.MOTO = i3.HOKAN" +
                    " left join " + AppStartup.SectTbl + " s3 on i3.VENDOR = s3.BUMO ";

                string DesWS = "";

                DesWS = "(" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
                DesWS = SqlHelper.BetweenAnd(DesWS, "(s3.DESNAME like " + SqlHelper.QuoteValue("SLIP%") + ")");

                if (DesWS != "")
                {
                    DesWS = "(" + DesWS + ")";
                    WhereDes = SqlHelper.BetweenOr(WhereDes, DesWS);
                }

            }
            if (Dh.BtnDesShikyu.Checked)
            {
                string DesWS = "";
                // Shikyu is the only case that selects DOFUKUSUU 5, which the other four exclude.
                DesWS = "(h.DOFUKUSUU=5)";

                if (DesWS != "") { DesWS = "(" + DesWS + ")"; WhereDes = SqlHelper.BetweenOr(WhereDes, DesWS); }

            }
            if (WhereDes != "") WhereDes = "(" + WhereDes + ")";

            return SqlHelper.BetweenAnd(whereStr, WhereDes);
        }


        public override void DModeSentakuBtn_Click(object sender, EventArgs e)
		{
			// After the base switches mode, the button caption and read-only settings are
			// refreshed and SubDh is emptied, so no detail from the previous mode carries over.
			base.DModeSentakuBtn_Click(sender, e);
			ClickInvoker.BtnCaptionSet(BarMode, BitBtnTouroku);
			BitBtnSet();
			SubDh.GetNoRecord();
		}
		// チェック用
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
		{
			// Only MainDh with a PICKLOTS column is processed, for rows StartRow up to but not
			// including LastRow. Rireki rows without iPOrder are shaded, which
			// MainDh_Grid_DataMouseClick relies on. PICKLOTS is read per row from the item table:
			// through HeadTbl's main department when HID is 0, otherwise through HikiTbl by HID.
			int KK = 0;
			Action<int> ShadeRow = row => {
				for(int c = 0; c < g.Columns.Count; c++) {
					g[c, row].Style.BackColor = Gray2;
					g[c, row].Style.ForeColor = Gray1;
				}
			};
			base.On_CalcFields(g, StartRow, LastRow, Db);
			if( g == this.MainDh.Grid && g.GridExist("PICKLOTS") ) {
				for(int i = StartRow;i < LastRow; i++) {
					if( g.DoRirekiKoR(i) == 1 && TextExtensions.isNull(g.iPOrderR(i)) ) {
						ShadeRow(i);
					}
					//引当書受の必要数取得
					if( g.GetGridInt("HID",i) == 0 ) {
						KK = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + SqlHelper.QuoteValue(g.GetGridStr("CODE",i)) + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO");
					} else {
						KK = SqlHelper.GetInt("select PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h where h.HID=" + g.GetGridStr("HID",i) + " and h.CODE=i.CODE and h.BUMO=i.BUMO");
					}
					g.SetGrid("PICKLOTS",i,KK);
				}
			}
		}

		public override bool? EachValidatingChk( DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			// Null means this form has no verdict for the field; only a non-empty IPORDER in
			// interactive use is checked by UserAccess.
			bool? Result = null;
			if(FName == "IPORDER" && !TextReadWrite && TextExtensions.isNotNull(FVal) ) {
				Result = UserAccess.IPOrderValidatingChk(AllData, FName, FVal, ref ErrStr, ref SearchedRc, false);
			}
			return Result;
		}
		
		/// <summary>
		/// Del makes all of SubDh read-only; other modes keep the grid and detail flags. AKUBU is
		/// always locked, BUN is locked in New and Modi, CODE and BUMO are editable only in New,
		/// and MinusJitu also locks MOTO, HOKAN and REV.
		/// </summary>
		private void BitBtnSet()
		{
			if (BtnDel000.Checked) {
				SubDh.SetReadOnlyAndColor( true );
			} else {
                SubDh.SetReadOnlyAndColor(true, SubDh.ReadOnlyGrid, true, SubDh.ReadOnlyMei);
            }
            SubDh.SetReadOnlyAndColor("AKUBU", true);

			if (BtnNew000.Checked || BtnModi000.Checked) {
				SubDh.SetReadOnlyAndColor("BUN",true);
				bool DModeFlg = TextExtensions.NotIn(SelectedDMode,TDMode.New);
                SubDh.SetReadOnlyAndColor("CODE", DModeFlg);
                SubDh.SetReadOnlyAndColor("BUMO", DModeFlg);
			}

			if(SelectedDMode == TDMode.MinusJitu) {
				SubDh.SetReadOnlyAndColor("MOTO",         true);
				SubDh.SetReadOnlyAndColor("HOKAN",        true);
				SubDh.SetReadOnlyAndColor("REV",          true);
			}
		}
		
		
		public void BitBtnCancelClick(object sender, EventArgs e)
		{
			// In New, MainDh edits are dropped, the list is re-read and the detail rebuilt from
			// the current pick row; in other modes only SubDh is cancelled and re-read.
			if(SelectedDMode == TDMode.New) {
				MainDh.CancelEdit();
				MainDh.ClearMasterCheck();
				MainDh.GetSiboriData(true);
				GridMainMeisaiSet();
				SubDh.Modified = false;
			} else {
				SubDh.CancelEdit();
				SubDh.ClearMasterCheck();
				SubDh.GetSiboriData(true);
			}
		}
		
		public bool NewActCheck(DataRowEditor NewData, TPickRc OrgPickRc, TDMode DMode )
		{
			// Most failed rules call Err.Pool and the checks continue; the MinusJitu rules use
			// Err.Exit, and a few amount rules cancel the edit and return false at once. If every
			// rule runs to the end, ErrF.Return is called and true is returned.
			bool FN = false;

			// Any Kubu other than H, HC or PickDeletedKubu is replaced with H before the checks.
			if( TextExtensions.NotIn(NewData.Kubu, "H","HC", PickDeletedKubu) ) NewData.Kubu = "H";
			
			//期限チェック
			if( string.Compare(NewData.FDate, SystemSettings.ZengetuStartDate) < 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + NewData.POrder + " " + NewData.ProcessBranch + " " + NewData.Code + TransMsg(44953) + NewData.FDate);
			// Example: KVol 100, PActVol already 80 and a new OriginalUnitPrice of 30 gives 110 >
			// 100, so a message is pooled when AdomitOverJPick is on.
			if( SystemSettings.AdomitOverJPick && NewData.OriginalUnitPrice + OrgPickRc.PActVol > OrgPickRc.KVol ) {
				AppStartup.Err.Pool("「" + AppStartup.Pipeline.AdomitOverJPick.Title + TransMsg(44954));
			}
			//期限チェック
			if(SystemSettings.NoInputLastMonthJitu && string.Compare(NewData.FDate, SystemSettings.TogetuStartDate) < 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + NewData.POrder + " " + NewData.ProcessBranch + " " + NewData.Code + TransMsg(44953) + NewData.FDate);
			if(SystemSettings.NoInputNextMonthJitu && string.Compare(NewData.FDate, SystemSettings.TogetuEndDate) > 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotInputNextMonth + "\r\n" + NewData.POrder + " " + NewData.ProcessBranch + " " + NewData.Code + TransMsg(44953) + NewData.FDate);
			
			if(NewData.OriginalUnitPrice == 0) {
				AppStartup.Err.Pool(TransMsg(30498));
			}
			// A negative amount is a reversal: it is refused in New, and in Modi it is refused
			// when the stored row's Jitu0 is positive.
			if(NewData.OriginalUnitPrice < 0 ) {  //出庫戻し
				if(DMode == TDMode.New) {
					AppStartup.Err.Pool(TransMsg(42664)); //新規入庫戻しは出来ない
				}
				if(DMode == TDMode.Modi) {
					if(PActRc.Jitu0 > 0) {
						AppStartup.Err.Pool(TransMsg(42665));
					}
				}
			}
			


			// 製品情報
			ItemTable dCode = new ItemTable();
            if (!dCode.FindCodeBumoFH("i.CODE,DOLOT,DOSEIBAN", NewData.Code, "", false))
            {
                AppStartup.Err.Pool(TransMsg(29825) + NewData.Code);
			}

            // DoSeiban is read after the lookup even when the product was not found; the pooled
            // message covers that case.
            int IboLot = dCode.DoSeiban;

            if (dCode.LotCount == 1 && TextExtensions.isNull(NewData.LotName) && OrgPickRc.DoRirekiKo == 1)
            {
                AppStartup.Err.Pool(TransMsg(491));
            }
            dCode.Free();

			//在庫の存在ルールチェック
			if(TextExtensions.isNull(NewData.Moto)) {
				AppStartup.Err.Pool(TransMsg(44955));
			}
			if(DZai.FindZaik(NewData.Code,NewData.Moto, 9) == false ) {
				AppStartup.Err.Pool(TransMsg(8807) + TransMsg(395) + NewData.Code + " "+TransMsg(6235) + NewData.Moto );
			}
			if(SqlHelper.CheckHokan(NewData.Moto) == false ) {
				AppStartup.Err.Pool(TransMsg(6228) + NewData.Moto );
			}

			if (TextExtensions.isNullBumo(NewData.Hokan))
            {
                AppStartup.Err.Pool(TransMsg(44956));
			}

            // When the destination has no ZaikTbl row and SokoAutoAddNouba is set, a row is
            // inserted, after a confirmation dialog unless TextReadWrite is set; declining returns
            // false with no pooled message. Without the setting a message is pooled.
            if (DZai.FindZaik(NewData.Code,NewData.Hokan, 9) == false) {
				if(SystemSettings.SokoAutoAddNouba) {
					//自動の場合はここでzaicodeに登録
					if(AppGlobals.TextReadWrite || UiMessages.MsgDlg(TransMsg(44957) ,(Icon)null)) {
						SqlHelper.ExeSQL("Insert into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" 
						          + SqlHelper.DateUserStr(false) 
						          + ") values (" + SqlHelper.QuoteValue(NewData.Code) + "," + SqlHelper.QuoteValue(NewData.Hokan) 
						          + "," + SqlHelper.QuoteValue(SqlHelper.GetMainBumo(NewData.Code)) 
						          + SqlHelper.DateUserVal(false) + ")");
					} else {
						return FN;
					}
				} else {
					AppStartup.Err.Pool(TransMsg(8807) + TransMsg(395) + NewData.Code + " " + TransMsg(6235) + NewData.Hokan );
				}
			}


			// Items whose DoSeiban is in fbjs_SeibanSet must move exactly the pick's KVol; -10 or
			// 10 against a KVol of 10 passes, 8 fails and cancels the edit.
			if ( TextExtensions.In(IboLot, fbjs_SeibanSet) && Math.Abs(NewData.OriginalUnitPrice) != OrgPickRc.KVol ) {
				AppStartup.Err.Pool(TransMsg(41652) + "\r\n" + ErrInfo(OrgPickRc));
				NewData.CancelEdit(false);
				return FN;
			}
			
			if(SqlHelper.CheckHokan(NewData.Hokan) == false ) {
				AppStartup.Err.Pool(TransMsg(6228) + NewData.Hokan );
			}
			if(NewData.Hokan == NewData.Moto) {
				AppStartup.Err.Pool(TransMsg(44958));
			}
			
			// Reversal limits, each ending with Err.Exit: the stored row must not already be
			// negative or have TUVol, and the reversal may not exceed either the stored Jitu0 or
			// the pick's PActVol. Jitu0 10 with -12 gives -2 and stops.
			if( DMode == TDMode.MinusJitu ) {
				if(PActRMutch.Jitu0 < 0) {
					AppStartup.Err.Exit(TransMsg(44959));
				}
				if(PActRMutch.TUVol > 0) {
					AppStartup.Err.Exit(TransMsg(42652));
				}
				if(NewData.OriginalUnitPrice + PActRMutch.Jitu0 < 0 ) {
					AppStartup.Err.Exit(TransMsg(42653));
				}
				// 全工程チェック
				if( OrgPickRc.PActVol + NewData.OriginalUnitPrice < 0 ) {
					AppStartup.Err.Exit(TransMsg(44960) + "\r\n" + TransMsg(42655) + "\r\n\r\n" + TransMsg(41915) + UiMessages.ConvS(-UiMessages.Small(PActRMutch.Jitu0,OrgPickRc.PActVol), false) );
				}
			}

			// Extra rules for rireki rows: an iPOrder is required, the amount must equal KVol, and
			// the parent row named by iPOrder, iEda and iBun must still have room.
			if(NewData.DoRirekiKo == 1) {
				//製品が履行けの場合
				decimal WTKVol;
                // When no parent slip with DORIREKIOYA 1 links to an item with PICKLOTS > 0,
                // KariUVol is reset from RHikTbl as KVOL minus TJITU for this HID; MinusJitu skips
                // this.
                if (0 >= SqlHelper.GetInt("select count(s.PORDER) from " + AppStartup.SlipTbl + " s"
					+ "," + AppStartup.ItemTbl + " i"
					+ "," + AppStartup.SActTbl + " a"
					+ " where s.PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and s.PEDA=" + OrgPickRc.PEda
					+ " and s.DORIREKIOYA=1 and a.PORDER=" + SqlHelper.QuoteValue(OrgPickRc.iPOrder) + " and a.PEDA=" + OrgPickRc.iEda + " and a.BUN=" + OrgPickRc.iBun 
					+ " and a.CODE=i.CODE and a.BUMO=i.BUMO and i.PICKLOTS>0") 
					&& DMode != TDMode.MinusJitu  )  
                {
					NewData.KariUVol = SqlHelper.GetDcm("select KVOL-TJITU from " + AppStartup.RHikTbl + " where REID=" + NewData.HID);
				}

				if(TextExtensions.isNull(NewData.iPOrder)) { //基準オーダーが入っていなければ
					AppStartup.Err.Pool(TransMsg(13022)); //引き当てチェック
				}
				if( Math.Abs(NewData.OriginalUnitPrice) != OrgPickRc.KVol ) {
					AppStartup.Err.Pool(TransMsg(35121) + "\r\n" + ErrInfo(OrgPickRc));
					NewData.CancelEdit();
					return FN;
				}
				if( DMode == TDMode.Modi) {
                    // Modi refuses an amount below what is already used: TotalVolume 5 plus
                    // KariUVol 3 against 6 gives 2, pooled when Gosa is below 2.
                    if (NewData.TotalVolume + NewData.KariUVol - NewData.OriginalUnitPrice > SystemSettings.Gosa)
                    {
                        AppStartup.Err.Pool(TransMsg(12675) + "\r\n" + TransMsg(44961) + "\r\n" + TransMsg(10876) + UiMessages.ConvS(NewData.TotalVolume + NewData.KariUVol, false));
                    }
				}

				// fromPS S, SH or SP points at an SActTbl parent: its code and HOKAN must match
				// this row's code and MOTO, and the first character of AccountClass must be one of
				// the listed letters.
				if(TextExtensions.In(NewData.fromPS, "S", "SH", "SP") && SActCheckData.GetSQL("Select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKB1Str(NewData.iPOrder, NewData.iEda, 0,  NewData.iBun,"") )) {  //販売計画
					if(SActCheckData.Code != NewData.Code) {
						AppStartup.Err.Pool(TransMsg(44962) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda + ":" + NewData.iBun + "/" + SActCheckData.Code );
					}
					if(SActCheckData.Hokan != NewData.Moto) {
						AppStartup.Err.Pool(TransMsg(44963) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda + ":" + NewData.iBun + "/" + SActCheckData.Hokan );
					}
					if( !TextExtensions.In(UiMessages.Character(SActCheckData.AccountClass),"I","J","K","L","T","Z","Q") ) {
						AppStartup.Err.Pool(TransMsg(44964) + "\r\n" + TransMsg(521)+ "I,J,K,L,T,Z,Q");
					}
					// WTKVol is the parent's remaining room with this amount added back: 100 - 70
					// - 40 + 20 = 10, and 20 - 10 = 10 is pooled unless Gosa is at least 10.
					WTKVol = SActCheckData.OriginalUnitPrice - SActCheckData.TotalVolume - SActCheckData.KariUVol + NewData.OriginalUnitPrice;
					if(NewData.OriginalUnitPrice - WTKVol > SystemSettings.Gosa) {
						AppStartup.Err.Pool(TransMsg(44965) + "\r\n" + TransMsg(21017) + "\r\n" + TransMsg(44966) + UiMessages.ConvS(WTKVol, false));
					}
					// When the parent slip has DORIREKIOYA 2, a New entry must match KVol exactly,
					// no HikiTbl row for the HID may have TJITU, and the parent's KariUVol must
					// cover the pick's KariVol.
					if(DMode == TDMode.New && 2 == SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and PEDA=" + OrgPickRc.PEda) ) {
						if( NewData.OriginalUnitPrice != OrgPickRc.KVol ) {
							AppStartup.Err.Pool(TransMsg(34859) + "\r\n" + ErrInfo(OrgPickRc));
							NewData.CancelEdit();
							return FN;
						}
						// 他の工場での訂正が可なので、自分の所で抑制
						if( 0 < SqlHelper.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where HID=" + OrgPickRc.HID + " and TJITU>0") ) {
							AppStartup.Err.Pool(TransMsg(25298) + "\r\n" + ErrInfo(OrgPickRc));
							NewData.CancelEdit();
							return FN;
						}
						WTKVol = OrgPickRc.KariVol;
						if(SActCheckData.KariUVol - WTKVol < 0) {
							AppStartup.Err.Pool(TransMsg(25300) + "\r\n" + ErrInfo(OrgPickRc) + " " + TransMsg(3299) + "=" + OrgPickRc.iPOrder + " " + TransMsg(8516) + "=" + OrgPickRc.iEda + " " + TransMsg(8515) + "=" + OrgPickRc.iBun);
							NewData.CancelEdit();
							return FN;
						}
					}
				} else if(TextExtensions.In(NewData.fromPS, "P", "PH", "PP") && PActCheckData.GetSQL("Select * from "+ AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(NewData.iPOrder, NewData.iEda, NewData.iBun,"") )) {  //計画
					if(PActCheckData.Code != NewData.Code) {
						AppStartup.Err.Pool(TransMsg(44962) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda + ":" + NewData.iBun + "/" + PActCheckData.Code );
					}
					if(PActCheckData.Hokan != NewData.Moto) {
						AppStartup.Err.Pool(TransMsg(44963) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda + ":" + NewData.iBun + "/" + PActCheckData.Hokan );
					}
					WTKVol = PActCheckData.OriginalUnitPrice - PActCheckData.TotalVolume - PActCheckData.KariUVol + NewData.OriginalUnitPrice;
					if(NewData.OriginalUnitPrice - WTKVol > SystemSettings.Gosa) {
						AppStartup.Err.Pool(TransMsg(44965) + "\r\n" + TransMsg(13028) + "\r\n" + TransMsg(44966) + UiMessages.ConvS(WTKVol, false) );
					}
					if(DMode == TDMode.New && 2 == SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(OrgPickRc.POrder) + " and PEDA=" + OrgPickRc.PEda) ) {
						if( NewData.OriginalUnitPrice != OrgPickRc.KVol ) {
							AppStartup.Err.Pool(TransMsg(34859) + "\r\n" + ErrInfo(OrgPickRc));
							NewData.CancelEdit();
							return FN;
						}
						if( 0 < SqlHelper.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where HID=" + OrgPickRc.HID + " and TJITU>0") ) {
							AppStartup.Err.Pool(TransMsg(25298) + "\r\n" + ErrInfo(OrgPickRc));
							NewData.CancelEdit();
							return FN;
						}
						WTKVol = OrgPickRc.KariVol;
						if(PActCheckData.KariUVol - WTKVol < 0) {
							AppStartup.Err.Pool(TransMsg(25300) + "\r\n" + ErrInfo(OrgPickRc) + " " + TransMsg(3299) + "=" + OrgPickRc.iPOrder + " " + TransMsg(8516) + "=" + OrgPickRc.iEda + " " + TransMsg(8515) + "=" + OrgPickRc.iBun);
							NewData.CancelEdit();
							return FN;
						}
					}
				} else {
					// A rireki row whose fromPS names neither parent kind, or whose parent row is
					// not found, gets a pooled message.
					AppStartup.Err.Pool(TransMsg(13030) + "\r\n" + NewData.iPOrder + ":" + NewData.iEda + ":" + NewData.iBun );
				}
				
			}

			SharedState.ErrF.Return(null);
			return true;

		}
		
		/// <summary>
		/// Applies a checked row: New takes HPrice from ZaikTbl at MOTO, PActZaikMent_New with +1
		/// is called, and for Kubu H or HC the PickTbl row, the RHikTbl row and the parent usage
		/// are updated before DataKoushin writes SubDh. A false from PActZaikMent_New returns false
		/// before anything else changes.
		/// </summary>
		public bool NewAct(DataHouseControl subdh, TPickRc OrgPickRc, TDMode DMode )
		{
			bool FN = false;
			
			PickBusiness Pick = new PickBusiness();

			if(DMode == TDMode.New) {
				subdh.Database.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE="+ SqlHelper.QuoteValue(subdh.Database.Code) + " and HOKAN="+SqlHelper.QuoteValue(subdh.Database.Moto));
			}
			
			if(UserAccess.PActZaikMent_New(((PActBusiness)subdh.Database).All, 1, true, DMode) == false) {
				return FN;
			}
			
			if(TextExtensions.In(subdh.Database.Kubu, "H","HC")) {
                if (Pick.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(subdh.Database.fromHR, subdh.Database.HID, subdh.Database.POrder, subdh.Database.ProcessBranch, subdh.Database.Code, ""), 
					                 false))
                {
					// PActVol grows by the amount and KariVol (below) shrinks by it: KariVol 10
					// and PActVol 0 with an amount of 10 end as PActVol 10 and KariVol 0; a
					// reversal of -10 moves them back.
					Pick.PActVol = Pick.PActVol + subdh.Database.OriginalUnitPrice;
					
					if( DMode == TDMode.New && subdh.Database.Portion == 0 ) {
						subdh.Database.Portion = SqlHelper.GetMaxBunPAct1(subdh.Database.POrder, subdh.Database.ProcessBranch);
					}
					
					// For a rireki pick with an order outside MinusJitu, PACTVOL is set to NEED on
					// the parent pick rows that have no KARIVOL left.
					if(Pick.DoRirekiKo == 1 && TextExtensions.isNotNull(Pick.POrder) && DMode != TDMode.MinusJitu ) {
						SqlHelper.ExeSQL("update "+ AppStartup.PickTbl + " set PACTVOL=NEED" + SqlHelper.SetInputDate(false)
						          + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(Pick.fromHR, Pick.HID, Pick.iPOrder, Pick.iEda, Pick.Code, "") + " and KARIVOL=0");
					}
					if(Pick.DoRirekiKo == 1 
					   || TextExtensions.In(Pick.DoSeiban, fbs_SeibanSet)
					  ) {
						subdh.Database.fromPS = Pick.fromPS;
					}
					RHikTable JReceH = new RHikTable();
					if(JReceH.GetSQL("Select h.*,(select DORIREKIKO from " + AppStartup.HeadTbl + " hd where hd.CODE=s.CODE) as DORIREKIKO,s.DOSEIBAN,1 as DORIREKIOYA,s.DOSEIBAN as OYADOSEIBAN from " + AppStartup.ReceTbl + " s," + AppStartup.RHikTbl + " h where h.REID=" + UiMessages.ConvS(Pick.HID,false) + " and s.SORDER=h.SORDER and s.SEDA=h.SEDA")) {
						int WPLSeiban = JReceH.GetInt("OYADOSEIBAN");
						// RHikTbl FROMPS is moved forward on entry (S or SH to SP, P or PH to PP,
						// H to P, anything else stops with Err.Exit); DelAct and the MinusJitu
						// branch map it back.
						if(JReceH.DoRirekiKo == 1 || TextExtensions.NotIn(WPLSeiban,0) && TextExtensions.NotIn(JReceH.DoSeiban,0) ) {
							if(DMode != TDMode.MinusJitu) {
								if( JReceH.fromPS == "D" ) {
									if(TextExtensions.In(JReceH.fromPS,"S","SH") )      JReceH.fromPS = "SP";
									else if(TextExtensions.In(JReceH.fromPS, "P","PH")) JReceH.fromPS = "PP";
									else AppStartup.Err.Exit(TransMsg(34860) + JReceH.fromPS );
									
									JReceH.Update();
									subdh.Database.KariUVol = subdh.Database.KariUVol + JReceH.KeyVolume;
								} else {
									if(TextExtensions.In(JReceH.fromPS,"S","SH") )      JReceH.fromPS = "SP";
									else if(TextExtensions.In(JReceH.fromPS, "P","PH")) JReceH.fromPS = "PP";
									else if(TextExtensions.In(JReceH.fromPS, "H"))      JReceH.fromPS = "P";
									else AppStartup.Err.Exit(TransMsg(34860) + JReceH.fromPS );
									
									JReceH.Update();
								}
							} else {
								// For a reversal the mapping runs backwards from the reversed
								// row's fromPS, and that stored row gets TUVOL equal to its Jitu0
								// and KARIUVOL 0, so it cannot be reversed a second time.
								if(TextExtensions.In(PActRMutch.fromPS, "S","SP"))      JReceH.fromPS = "SH";
								else if(TextExtensions.In(PActRMutch.fromPS, "P","PP")) JReceH.fromPS = "PH";
								else if(TextExtensions.isNull(PActRMutch.fromPS))       JReceH.fromPS = "H";
								else AppStartup.Err.Exit(TransMsg(34860) + PActRMutch.fromPS );
								JReceH.Update();
								SqlHelper.ExeSQL("Update " + AppStartup.PActTbl + " set TUVOL=" + SqlHelper.ParenthesizeNumber(PActRMutch.Jitu0) + ",KARIUVOL=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeBStr(PActRMutch.POrder, PActRMutch.PEda, PActRMutch.Code, PActRMutch.Bun,"") + " and CODE=" + SqlHelper.QuoteValue(PActRMutch.Code) );
							}
						}
					}
					// Parent usage is added before Post, while the record still holds this amount.
					RMSekAdd( ((PActBusiness)subdh.Database).All );
					Pick.KariVol = Pick.KariVol - subdh.Database.OriginalUnitPrice;
					Pick.Post(true);
				}
			}
			Pick.Free();
			if(DMode == TDMode.MinusJitu) {
                // The reversed row's order, branch and portion are appended to SysNote so the
                // reversal row points back to its source.
                subdh.Database.SysNote = UiMessages.BetweenAddStr( "\r\n", subdh.Database.SysNote, TransMsg(46471) + PActRMutch.POrder + " " + TransMsg(56) + UiMessages.ConvS(PActRMutch.PEda,false) + " " + TransMsg(8773) + UiMessages.ConvS(PActRMutch.Bun,false) );
			}
			
			AppStartup.Log.Write( 2 , TransMsg(44967)
			                 + subdh.Database.POrder + TransMsg(16) + subdh.Database.ProcessBranch + TransMsg(23) + subdh.Database.Code + TransMsg(44968) + subdh.Database.Moto + TransMsg(44969) + subdh.Database.Hokan + TransMsg(17493) + subdh.Database.OriginalUnitPrice
			            , true);
			subdh.DataKoushin();
			SharedState.ErrF.Return(null);
			return true;
			
		}

		public bool DelActCheck(DataRowEditor Data)
		{
			// Dates and ZaikTbl rows are checked on PActRc, the stored row, while only TotalVolume
			// is read from Data; PActRc must therefore describe the row being removed before this
			// runs.
			if( string.Compare(PActRc.FDate, SystemSettings.ZengetuStartDate) < 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + ErrInfo(PActRc) + TransMsg(44953) + PActRc.FDate);
			if(SystemSettings.NoInputLastMonthJitu && string.Compare(PActRc.FDate, SystemSettings.TogetuStartDate) < 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + ErrInfo(PActRc) + TransMsg(44953) + PActRc.FDate);
			if(SystemSettings.NoInputNextMonthJitu && string.Compare(PActRc.FDate, SystemSettings.TogetuEndDate) > 0 )
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + ErrInfo(PActRc) + TransMsg(44953) + PActRc.FDate);

			// 製品情報
			if( DZai.FindZaikR(PActRc.Code,PActRc.Moto, 9) == false ) {
				AppStartup.Err.Pool(TransMsg(44970) + TransMsg(118) +  PActRc.Code + TransMsg(44971) + PActRc.Moto );
			}
			
            if (!DZai.FindZaikR(PActRc.Code, PActRc.Hokan, 9))
            {
                AppStartup.Err.Pool(TransMsg(44972) + ErrInfo(PActRc) + TransMsg(44971) + PActRc.Hokan);
            }
			
			// A row whose amount has been used (TotalVolume > 0) cannot be removed.
			if( Data.TotalVolume > 0 ) {
				AppStartup.Err.Pool(TransMsg(44973) + ErrInfo(PActRc) + TransMsg(44971) + PActRc.Hokan);
			}
			SharedState.ErrF.Return(null);
			return true;
		}

		/// <summary>
		/// PActから、マイナスを調整する
		/// </summary>
		public bool DelAct(DataRowEditor Data, TDMode DMode )
		{
			// Undoes the effects NewAct applied for PActRc: parent usage, ZaikTbl through
			// PActZaikMent_New with -1, the PickTbl amounts and the RHikTbl FROMPS. Modi calls it
			// on the stored row before NewAct re-applies the edited one.
			bool FN = false;
			PickBusiness RMutchData = new PickBusiness();
			DataRowEditor WHikiData = new DataRowEditor();
			HikiTable TJ01 = new HikiTable();
            string WhereHR = "FROMHR=" + SqlHelper.QuoteValue("R") + " ";
			
			// Rireki and seiban rows with a negative Jitu0 are reversal rows and are refused here.
			if(PActRc.DoRirekiKo == 1
			   || TextExtensions.In(PActRc.DoSeiban, fbs_SeibanSet)
			  ) {
				if(PActRc.Jitu0 < 0 ) {
					AppStartup.Err.Exit(TransMsg(44974));
				}
			}
			//　消込を消して
			RMSekBac(PActRc);
			decimal iZaik = 0;
			decimal iAZaik = 0;
			// Only when the receipt's SPICKKU is 1 are the balance at HOKAN (iZaik) and the total
			// open PICKVOL minus TJITU for that code and HOKAN (iAZaik) read; they decide below
			// whether other allocations must shrink.
			if(SqlHelper.GetInt("select SPICKKU from " + AppStartup.RHikTbl + " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where REID=" + PActRc.HID ) == 1) {
				iZaik = SqlHelper.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(PActRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(PActRc.Hokan)); //自残
				iAZaik =  SqlHelper.GetDcm("select sum(l.PICKVOL-l.TJITU) from " + AppStartup.RHikTbl + " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where r.CODE=" + SqlHelper.QuoteValue(PActRc.Code) + " and r.HOKAN=" + SqlHelper.QuoteValue(PActRc.Hokan) + " and l.PICKVOL>0" );//入庫分引当必要数
			}
			
			if(UserAccess.PActZaikMent_New(PActRc, -1, (DMode == TDMode.Del), DMode ) == false) {
				return FN;
			}
			
			

			if(TextExtensions.In(PActRc.Kubu, "H","HC")) {
				if(RMutchData.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(PActRc.fromHR, PActRc.HID, PActRc.POrder, PActRc.PEda, PActRc.Code, ""), false)) {
					int KwMth = 1;
					// PActVol loses the stored Jitu0 here and KariVol regains Data's amount
					// further down.
					RMutchData.PActVol = RMutchData.PActVol - PActRc.Jitu0;
					
					// For PickKu 12 or 13 without seiban, W_COut is the total Jitu0 recorded for
					// this HID and W_PickTJSu is what the pick still needs, computed one of three
					// ways depending on SakiZaikHaneiJPick, NoDeleteJPick and whether KeyVolume
					// exceeds PickVol.
					if(TextExtensions.In(RMutchData.PickKu,12,13) && RMutchData.DoSeiban == 0 && TextExtensions.NotIn(KwMth, 2)) {
						// 在庫引き落とし無しが先付けならば、「要求数量」を更新
						if(TJ01.GetSQL("select l.KVOL,l.PICKVOL,r.CODE from " + AppStartup.RHikTbl + " l left join " 
						               + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where REID=" + RMutchData.HID)) {
							decimal W_COut = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + RMutchData.HID.ToString() + " and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR)+" group by HID");
							decimal W_PickTJSu;

							if(SystemSettings.SakiZaikHaneiJPick && RMutchData.DoRirekiKo != 1) {
								if( !SystemSettings.NoDeleteJPick ) {
									if( TJ01.KeyVolume > TJ01.PickVol ) {
										W_PickTJSu = TJ01.KeyVolume - (TJ01.PickVol - W_COut);
									} else {
										string sPOrder = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + RMutchData.HID.ToString() + " and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR));
										decimal dbl0 = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + RMutchData.HID +" and PORDER<" + SqlHelper.QuoteValue(sPOrder) + " and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR));
										W_PickTJSu = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + RMutchData.HID +" and PORDER=" + SqlHelper.QuoteValue(sPOrder) + " and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR)) + dbl0;
									}
								} else {
									//削除無し普通計画は、他工程の指示書分を差し引かないと実績がマイナスになる。
									decimal dbl0 = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + RMutchData.HID + " and (" + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(RMutchData.POrder)) + " or " + SqlHelper.NotEqOrNull("PEDA", RMutchData.ProcessBranch.ToString() ) + ") and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR));
									W_PickTJSu = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + RMutchData.HID +" and PORDER=" + SqlHelper.QuoteValue(RMutchData.POrder) + " and PEDA=" + RMutchData.ProcessBranch + " and FROMHR=" + SqlHelper.QuoteValue(RMutchData.fromHR)) + dbl0;
								}
							} else {
								W_PickTJSu = TJ01.KeyVolume;
							}
							
							// WJitu is how much recorded output is released. Modi with Jitu0 10,
							// new 4, W_COut 30 and need 20: 30 - 6 = 24 > 20, so WJitu is 6. Del
							// with Jitu0 10, W_COut 25 and need 20: 15 is not above 20, so WJitu
							// is 25 - 20 = 5.
							if( SystemSettings.SakiZaikHaneiJPick && RMutchData.DoRirekiKo != 1 && W_COut > W_PickTJSu && TextExtensions.In( DMode, TDMode.Del, TDMode.Modi) && PActRc.Jitu0 > Data.OriginalUnitPrice ) {
								//ここで先工程の後工程の使用数を更新
								decimal WJitu;
								if( DMode == TDMode.Modi  && W_COut - (PActRc.Jitu0 - Data.OriginalUnitPrice) > W_PickTJSu ) {
									WJitu = PActRc.Jitu0 - Data.OriginalUnitPrice;
								} else if( DMode == TDMode.Del && W_COut - PActRc.Jitu0 > W_PickTJSu ) {
									WJitu = PActRc.Jitu0;
								} else {
									WJitu = W_COut - W_PickTJSu;
								}
								

								// When open allocations would exceed the balance after the
								// release, other allocation rows for the same code and HOKAN are
								// walked by date, order and branch and their PICKVOL is lowered by
								// their shortfall until WJitu is used up.
								if(iAZaik > iZaik - WJitu) {
									//赤字の場合は先に入ってくる引当がいないか見る
									if(WHikiData.GetSQL("select l.REID as HID,l.KVOL,l.PICKVOL,r.HDATE as PDATE,l.SORDER as PORDER,l.SEDA as PEDA" 
									                    + " from " + AppStartup.RHikTbl + " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA" 
									                    + " where " + SqlHelper.NotEqOrNull("REID", RMutchData.HID.ToString()) + " and r.CODE=" + SqlHelper.QuoteValue(RMutchData.Code) + " and r.HOKAN=" + SqlHelper.QuoteValue(RMutchData.Hokan) + " and PICKVOL>0"
									                    + " order by PDATE,PORDER,PEDA")) {
										do {
											decimal WTT = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + WHikiData.HID.ToString() + " and "+ WhereHR+" group by HID");
											if( !SystemSettings.NoDeleteJPick ) {
												if( WHikiData.KeyVolume > WHikiData.PickVol ) {
													W_PickTJSu = WHikiData.KeyVolume - (WHikiData.PickVol - WTT);
												} else if( WHikiData.PickVol > WTT && SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID.ToString() + " and PACTVOL=0 and "+ WhereHR) == 0 ) {
													W_PickTJSu = WTT;
												} else {
													string sPOrder = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID.ToString() + " and "+ WhereHR);
													decimal dbl1 = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + WHikiData.HID + " and PORDER<" + SqlHelper.QuoteValue(sPOrder) + " and "+ WhereHR);
													W_PickTJSu = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID +" and PORDER=" + SqlHelper.QuoteValue(sPOrder) + " and "+ WhereHR) + dbl1;
												}
											} else {
												if( WHikiData.KeyVolume > WHikiData.PickVol ) {
													W_PickTJSu = WHikiData.KeyVolume - (WHikiData.PickVol - WTT);
												} else if( WHikiData.PickVol > WTT && SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID.ToString() + " and "+ WhereHR) == 0 ) {
													W_PickTJSu = WTT;
												} else {
													string sPOrder = SqlHelper.GetStr("select max(PORDER) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID.ToString() + " and "+ WhereHR);
													decimal dbl1 = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + WHikiData.HID + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(sPOrder)) + " and "+ WhereHR);
													W_PickTJSu = SqlHelper.GetDcm("select sum(NEED) from " + AppStartup.PickTbl + " where HID=" + WHikiData.HID +" and PORDER=" + SqlHelper.QuoteValue(sPOrder) + " and "+ WhereHR) + dbl1;
												}
											}
											//不足があるときだけ、減少させる
											if(WHikiData.KeyVolume > W_PickTJSu && WHikiData.KeyVolume > WTT) {
												// Example: WJitu 5 and a first shortfall of 3 lowers
												// that PICKVOL by 3 and leaves 2; a next shortfall
												// of 4 is cut to 2, WJitu becomes 0 and the loop
												// ends.
												decimal TUVolSa = WHikiData.KeyVolume - W_PickTJSu;
												if(TUVolSa > 0) {
													if(WJitu >= TUVolSa) {
														WJitu -= TUVolSa;
													} else {
														TUVolSa = WJitu;
														WJitu = 0;
													}
													SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set PICKVOL=PICKVOL-"+ SqlHelper.ParenthesizeNumber(TUVolSa) 
													          + SqlHelper.SetInputDate(false) + " where REID=" + WHikiData.HID);	//引当実績差引
												}
											}
										} while(WHikiData.Next() && WJitu > 0);
									}
								}
							}
						}
					}

					// Reverse of NewAct's FROMPS step: S or SP becomes SH, P or PP becomes PH,
					// empty becomes H, and anything else stops.
					if( RMutchData.DoRirekiKo == 1 || TextExtensions.NotIn(RMutchData.DoSeiban, 0) ) {
						string iPrNr = "";
						if( TextExtensions.In(PActRc.fromPS,"S","SP") ) {
							iPrNr = "SH";
						} else if( TextExtensions.In(PActRc.fromPS, "P","PP")) {
							iPrNr = "PH";
						} else if( TextExtensions.isNull(PActRc.fromPS)) {
							iPrNr = "H";
						} else AppStartup.Err.Exit( TransMsg(34860) + PActRc.fromPS );
						SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set FROMPS=" + SqlHelper.QuoteValue(iPrNr) + SqlHelper.SetInputDate(false) + " where REID=" + PActRc.HID);
					}

					// KariVol is restored by Data's amount; in Modi, Data is the stored row that
					// Touroku loaded, so the old amount comes back before NewAct subtracts the new
					// one.
					RMutchData.KariVol = RMutchData.KariVol + Data.OriginalUnitPrice;
					RMutchData.Post(true);
				} else if(SqlHelper.GetInt("select r.SPICKKU from " + AppStartup.RHikTbl + " l left join " + AppStartup.ReceTbl + " r on l.SORDER=r.SORDER and l.SEDA=r.SEDA where REID=" + PActRc.HID ) == 1) {
					//先付計画で履行けオーダーを使ってなければ、不一致エラー
					AppStartup.Err.Pool(TransMsg(44975) + "\r\n" + TransMsg(44976) + "\r\n" + TransMsg(25085));
				} else if(0 < SqlHelper.GetInt("select count(PORDER) from " + AppStartup.PickTbl + " where CODE=" + SqlHelper.QuoteValue(PActRc.Code) + " and MOTO=" + SqlHelper.QuoteValue(PActRc.Moto) + " and HOKAN=" + SqlHelper.QuoteValue(PActRc.Hokan) + " and ("
				                 + AppStartup.LedgerDb.NotEqOrNull("PORDER", SqlHelper.QuoteValue(PActRc.POrder)) + " or " + SqlHelper.NotEqOrNull("PEDA",PActRc.PEda.ToString()) + " or CODE=" + SqlHelper.QuoteValue(PActRc.Code) + ") and " + WhereHR)) {
					//先付計画他のパートでの引当があるかを確認
					AppStartup.Err.Pool(TransMsg(44977));
				}
			}
			
			RMutchData.Free();
			TJ01.Free();
			WHikiData.Free();
			SharedState.ErrF.Return(null);
			AppStartup.Log.Write( 2 , TransMsg(44978)
			                 , TransMsg(44979) + Data.POrder + TransMsg(7511) + Data.ProcessBranch + TransMsg(23) + Data.Code + TransMsg(44968) + Data.Moto + TransMsg(44969) + Data.Hokan + TransMsg(17493) + Data.OriginalUnitPrice
			            ,	true);
			return true;
		}

		// 親オーダーの消込数量を加算
		private void RMSekAdd(TPActRc Rc)
		{
			// Moves Rc.Jitu0 from the parent's KARIUVOL into TUVOL: TUVOL 0 and KARIUVOL 10 with
			// Jitu0 10 become 10 and 0.
			UpdateParentUsage(Rc, "+", "-");
		}

		// 親オーダーの消込数量を戻す
		private void RMSekBac(TPActRc Rc)
		{
			// Exact inverse of RMSekAdd; DelAct calls it before removing or re-applying a row.
			UpdateParentUsage(Rc, "-", "+");
		}

		private void UpdateParentUsage(TPActRc Rc, string TuSign, string KariSign)
		{
			// Only rireki or seiban rows affect a parent; others return without writing.
			if( Rc.DoRirekiKo != 1 && Rc.DoSeiban == 0 ) return;
			string SetStr = " set TUVOL=TUVOL" + TuSign + SqlHelper.ParenthesizeNumber(Rc.Jitu0) + ",KARIUVOL=KARIUVOL" + KariSign + SqlHelper.ParenthesizeNumber(Rc.Jitu0) + SqlHelper.SetInputDate(false);
			string FromPS = SqlHelper.GetStr("select FROMPS from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(Rc.fromHR, Rc.HID, Rc.POrder, Rc.PEda, Rc.Code, ""));
			// The PickTbl FROMPS chooses the parent table: empty, S, SH or SP update SActTbl,
			// anything else updates PActTbl, restricted also by code.
			if( TextExtensions.In(FromPS, "", "S", "SH", "SP") ) {
				SqlHelper.ExeSQL("update " + AppStartup.SActTbl + SetStr + " where " + SqlHelper.MakePOrderEKB1Str(Rc.iPOrder, Rc.iEda, 0, Rc.iBun, ""));
			} else {
				SqlHelper.ExeSQL("update " + AppStartup.PActTbl + SetStr + " where " + SqlHelper.MakePOrderEBStr(Rc.iPOrder, Rc.iEda, Rc.iBun, "") + " and CODE=" + SqlHelper.QuoteValue(Rc.Code));
			}
		}
		
		// コントロールを総称
		public void SetTEditDBValidatedEvent(Control Pnl, string sw)
		{
			// Hooks TEditDBExit to every editable field; in the sub panel ("S") MOTO and HOKAN are
			// shown as owner-drawn combo boxes and become CmbDZai and CmbHokan, which
			// MeiSubNewRecord fills.
			foreach(Control C in Pnl.Controls){
				if(C is EditDbControl){
					EditDbControl D = (EditDbControl)C;
					if(!TextExtensions.isNull(D._DataField)) {
						if(!SubDh.IsReadOnlyEdit(D._DataField)) {
							D.Validated += new EventHandler(TEditDBExit);
						}
						if(D._DataField == "MOTO" && sw == "S") {
							D.EditDbEdt0.Visible = false;
							D.EditDbCmb0.Visible = true;
							D.Enter += new EventHandler(TCmb_Enter);

							CmbDZai.Dispose();
							CmbDZai = D;
							CmbDZai.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
							CmbDZai.EditDbCmb0.DrawItem += new DrawItemEventHandler(myDrawItem);

						} else if( D._DataField == "HOKAN" && sw == "S") {
							D.EditDbEdt0.Visible = false;
							D.EditDbCmb0.Visible = true;
							D.Enter += new EventHandler(TCmbHokan_Enter);
							
							CmbHokan.Dispose();
							CmbHokan = D;
							CmbHokan.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
							CmbHokan.EditDbCmb0.DrawItem += new DrawItemEventHandler(myDrawItem);
							// The HOKAN search button follows SokoAutoAddNouba, the same setting
							// that lets NewActCheck add a missing ZaikTbl row.
							CmbHokan._UseSearchBtn = SystemSettings.SokoAutoAddNouba;

						}
					}
				}
			}
		}
		
		/// <summary>
		/// 工程CMBの描画
		/// </summary>
		void myDrawItem(object pObject, DrawItemEventArgs pDIE )
		{
			// The current MainData code is passed, so the entries are drawn for the pick row being
			// entered.
			ClickInvoker.cmbBx_Hokan_DrawItem(pObject, pDIE, MainData.Code);
		}

		void TCmb_Enter(object sender, EventArgs e)
		{
		}

		void TCmbHokan_Enter(object sender, EventArgs e)
		{
		}

		public void TEditDBExit(object sender, EventArgs e)
		{
		}
		
		public void PullDownListClear(int sw)
		{
			// MeiSubNewRecord fills both lists again from ZaikTbl.
			CmbDZai.EditDbCmb0.Items.Clear();
			CmbHokan.EditDbCmb0.Items.Clear();
		}
		
		public void SetOrgPActData(PickBusiness PickData, PActBusiness PActData)
		{
			// PActData is reduced to one new row with AddMode cleared, then filled from the pick
			// row; its OriginalUnitPrice is the pick's remaining KariVol.
			PActData.Table.Rows.Clear();
			PActData.AddRow(true);
			PActData.AddMode = false;
            SqlHelper.CopyDt2Dt(PickData, PActData, null, false, null, true, true);

			PActData.OriginalUnitPrice = PickData.KariVol;
			
			if( PickData.DoRirekiKo == 1 ) {
				PActData.KariUVol =  UiMessages.Small(PActData.OriginalUnitPrice,PickData.Need);  //カット品の場合、仮一旦引落
			}
			
			// HPrice is ATUMIPRICE from ZaikTbl at the pick's MOTO, as NewAct also does in New.
			PActData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(PickData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(PickData.Moto) );

            // An empty FDate takes the grid's date when interactive and an FDATE column exists,
            // otherwise today.
            if (TextExtensions.isNull(PActData.FDate)) {
				if(!TextReadWrite && TextExtensions.isNotNull(MainDh.Grid.Columns["FDATE"])) {
					PActData.FDate = MainDh.Grid.FDate;
				} else {
					PActData.FDate = Today19S;
				}
			}
            PActData.FTime = UiMessages.FormatDateTime("HH:mm",DateTime.Now);
            PActData.Kubu = "H";
            // Kubu is H unless the item's NOKANRI at its main department is 2, which gives HC.
            if(2 == SqlHelper.GetInt("select NOKANRI from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where h.CODE=i.CODE and i.BUMO=h.MAINBUMO and h.CODE=" + SqlHelper.QuoteValue(PickData.Code)) ) {
                PActData.Kubu = "HC";
            }

            PActData.Portion = SqlHelper.GetMaxBunPAct1(PickData.POrder, PickData.ProcessBranch);
            
		}

		public void GridMainMeisaiSet_New()
		{
			// Runs only after StartEvent is set and only in New; rireki rows without iPOrder are
			// skipped, matching the rows On_CalcFields shades.
			if( !ActiveDh.StartEvent ) return;
			if( SelectedDMode == TDMode.New ) {
                if (MainData.DoRirekiKo == 1 && TextExtensions.isNull(MainData.iPOrder)) return; 
				PullDownListClear(0);
				bool OyaIsOut;
				if(TextExtensions.isNotNull(MainData.POrder)) {
					// OyaIsOut is true when the parent slip's head has DORIREKIOYA 2; RirekiROSet
					// then locks PORDER.
					OyaIsOut = (SqlHelper.GetInt("select h.DORIREKIOYA from " + AppStartup.HeadTbl + " h," + AppStartup.SlipTbl + " s where h.CODE=s.CODE and s.PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and s.PEDA=" + MainData.ProcessBranch) == 2);
				} else {
					OyaIsOut = false;
				}
				GridMainMeisaiSet( );
				RirekiROSet(MainData.DoRirekiKo == 1, OyaIsOut, 1);
			}
		}

		public void MeiSubNewRecord(PickBusiness PickData)
		{
			// Skipped under TextReadWrite and when MeiSubData is inactive; a pick row without an
			// order only clears the lists.
			if(TextReadWrite) return;
			if(MainData.Active == false) { MainData.Open(); }

			if(MeiSubData.Active == true) {
				if( TextExtensions.isNull(PickData.POrder) ) {
					PullDownListClear(0);
					return;               // 新規入力時の指示書データがない時はリターンする
				}
				// With NoDeleteJPick off, a pick whose PActVol already reaches KeyVolume shows a
				// footer message and is not loaded.
				if(SystemSettings.NoDeleteJPick == false && PickData.PActVol >= PickData.KeyVolume) {
					UiMessages.MsgF(Footer, TransMsg(44980));
					return;
				}
				
				CmbDZai.EditDbCmb0.Items.Clear();
				CmbHokan.EditDbCmb0.Items.Clear();
				// Both combos receive every HOKAN that has a ZaikTbl row for this code, in HOKAN
				// order.
				if(DZai.GetSQLw("Select HOKAN,ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE="
				             + SqlHelper.QuoteValue(PickData.Code) + " Order by HOKAN")) {
					do {
						CmbDZai.EditDbCmb0.Items.Add(DZai.Hokan);
						CmbHokan.EditDbCmb0.Items.Add(DZai.Hokan);
					} while(DZai.Next());
				}
				
				SetOrgPActData(PickData, MeiSubData);
				UiMessages.MsgF(Footer, TransMsg(44981));
			}
		}

		/// <summary>
		/// メインは、他窓参照を許して、保有部署の情報に絞る
		/// </summary>
		public void GridMainMeisaiSet()
		{
			// Needs an active MainData; pending SubDh edits are cancelled first, then in New a new
			// detail row is added and filled unless MainDh itself is mid-edit.
			if(!MainData.Active) {
				UiMessages.MsgS(TransMsg(6952));
				return;
			}

			if(TextExtensions.In(MeiSubData.DbState, DataRowState.Added, DataRowState.Modified)) {
				ActiveDh.CancelEdit();
			}

			if(!MeiSubData.Active) SubDh.GetNoRecord();

			if(SelectedDMode == TDMode.New &&
			   !TextExtensions.In(MainDh.State, DataRowState.Added, DataRowState.Modified)) {
				MeiSubData.AddRow(true);
				MeiSubNewRecord((PickBusiness)MainData);
				bool OyaIsOut;
				if(TextExtensions.isNotNull(MainData.POrder)) {
					OyaIsOut = (SqlHelper.GetInt("select h.DORIREKIOYA from " + AppStartup.HeadTbl + " h," + AppStartup.SlipTbl + " s where h.CODE=s.CODE and s.PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and s.PEDA=" + MainData.ProcessBranch) == 2);
				} else {
					OyaIsOut = false;
				}
				RirekiROSet(MainData.DoRirekiKo == 1, OyaIsOut, 1);
				SubDh.MeisaiHyouji();
			}
		}

		public void SetPOrderPickList(string dCode, string dMoto, string dHokan, ComboBox MC)
		{
			// Lists parent rows with open room for a combo: SActTbl rows first, then PActTbl rows,
			// each as order, branch, portion, remaining, code, HOKAN and lot followed by S or P,
			// and finally cCancel.
			MC.Items.Clear();
			decimal dbl0;
			string stmp;
			string HokanWS;
			// With TBtnSameMoto checked only parents whose HOKAN equals this MOTO are listed;
			// otherwise those whose HOKAN differs from dHokan.
			if( TBtnSameMoto.Checked ) {
				HokanWS = " and HOKAN=" + SqlHelper.QuoteValue(dMoto);
			} else {
				HokanWS = " and " + AppStartup.LedgerDb.NotEqOrNull("HOKAN",SqlHelper.QuoteValue(dHokan) );
			}
            if(SActCheckData.GetSQLw("Select * from "+ AppStartup.SActTbl +" where CODE=" + SqlHelper.QuoteValue(dCode) + HokanWS + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 "
			              + SqlHelper.AndPlus(CommonLib.MakeKubu(SystemSettings.SikaJituKubu,"")) + SqlHelper.AndPlus( SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo,"")) + " Order by GDATE asc,FDATE asc,FTIME asc")) {
				do {
					// Remaining is OriginalUnitPrice - TotalVolume - KariUVol: 50 - 20 - 10 shows
					// 30. The S loop skips rows at 0 or below; the P loop adds every row its query
					// returns.
					dbl0 = SActCheckData.OriginalUnitPrice - SActCheckData.TotalVolume - SActCheckData.KariUVol ;
					if( dbl0 > 0 ) {
						stmp = SActCheckData.POrder + " : " + SActCheckData.ProcessBranch + " : " + SActCheckData.Portion + " : " + UiMessages.ConvS(dbl0,false)
							+ " : " + SActCheckData.Code + " : " + SActCheckData.Hokan + " : " + SActCheckData.LotName + " : S ";
						MC.Items.Add(stmp);
					}
				} while(SActCheckData.Next());
			}

			if(PActCheckData.GetSQLw("Select * from "+ AppStartup.PActTbl + " where CODE=" + SqlHelper.QuoteValue(dCode) + HokanWS + " and JITU0>(TUVOL+KARIUVOL) and DORIREKIKO=1 order by FDATE")) {
				do {
					dbl0 = PActCheckData.OriginalUnitPrice - PActCheckData.TotalVolume - PActCheckData.KariUVol ;
					stmp = PActCheckData.POrder + " : " + PActCheckData.ProcessBranch + " : " + PActCheckData.Portion + " : " + UiMessages.ConvS(dbl0,false)
						+ " : " + PActCheckData.Code + " : " + PActCheckData.Hokan + " : " + PActCheckData.LotName + " : P ";
					MC.Items.Add(stmp);
				} while(PActCheckData.Next());
			}
			MC.Items.Add(cCancel);
		}

		public void RirekiROSet(bool DoRirekikoRO, bool OyaOrderRO, int QFlg)
		{
			if(TextReadWrite) return;
			// Applies the grid flag to all fields, then re-locks SEIBAN, BEDA, NEED, KVOL and
			// LOTNAME when the grid is editable.
			ActiveDh.SetReadOnlyAndColor(ActiveDh.ReadOnlyGrid);
			if(!ActiveDh.ReadOnlyGrid) {
				ActiveDh.SetReadOnlyAndColor("SEIBAN", true);
				ActiveDh.SetReadOnlyAndColor("BEDA",   true);
				ActiveDh.SetReadOnlyAndColor("NEED",   true);
				ActiveDh.SetReadOnlyAndColor("KVOL",   true);
				ActiveDh.SetReadOnlyAndColor("LOTNAME",true);
			}

			if(!ActiveDh.ReadOnlyGrid) {
				// PORDER and CODE stay editable only for a new row or when CanModifyKeyField is
				// set.
				if(SystemSettings.CanModifyKeyField || ActiveData.DbState == DataRowState.Added) {
					ActiveDh.SetReadOnlyAndColor("PORDER", false);
					ActiveDh.SetReadOnlyAndColor("CODE", false);
				} else {
					ActiveDh.SetReadOnlyAndColor("PORDER", true);
					ActiveDh.SetReadOnlyAndColor("CODE", true);
				}
			}

			// With the rireki option, QFlg 1 (entry) makes MOTO and HOKAN follow DoRirekikoRO and
			// PORDER follow OyaOrderRO outside Del or while the grid is editable; QFlg 2 applies
			// the same three locks in Modi.
			if(AppStartup.Opt.Rireki) {
				if(QFlg == 1) {
					if(TextExtensions.NotIn(SelectedDMode, TDMode.Del)) {
						ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
						ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
					}
					if(!ActiveDh.ReadOnlyGrid) {
						ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
						ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
					}
					if(TextExtensions.NotIn(SelectedDMode, TDMode.Del)) {
						ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
					}
					if(!ActiveDh.ReadOnlyGrid) {
						ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
					}
				}
				if(QFlg == 2 && SelectedDMode == TDMode.Modi) {
					ActiveDh.SetReadOnlyAndColor("MOTO", DoRirekikoRO);
					ActiveDh.SetReadOnlyAndColor("HOKAN", DoRirekikoRO);
					ActiveDh.SetReadOnlyAndColor("PORDER", OyaOrderRO);
				}
			}
			
		}
		
		public bool NowRemoteActMode()
		{
			// Remote entry is used for New whenever UseRemoteAct is on, and for other modes only
			// when UseRemoteModi is also on.
			return SystemSettings.UseRemoteAct && (SelectedDMode == TDMode.New || SystemSettings.UseRemoteModi);
		}
		/// <summary>
		/// Writes the entry into AActTbl with DKUBU "PR-" plus the mode code instead of changing
		/// PActTbl; TextReadWrite is set while the copy is built. A matching AActTbl row with
		/// ASTATUS 0, 2 or 8 and this DKUBU or the delete DKUBU blocks the write and returns false.
		/// </summary>
		private bool RemoteTouroku(DataRowEditor owner, TDMode DMode)
		{
			string DKubu = "";
			//受払記入フラグは新規時に追加し、Ｒに戻すときに消す
			DKubu = "PR-" + UiMessages.GetDKubu(DMode);
			AppGlobals.TextReadWrite = true;
			if(AllActData == null) AllActData = new ActivityTable();
			AllActData.GetNoData();
			AllActData.AddRow(true);
			
			SqlHelper.CopyDt2Dt(owner, AllActData, null, false, null, true, true);
			
			if(DMode == TDMode.MinusJitu) {
				// A reversal is keyed by the reversed row's portion, so the duplicate test below
				// looks at that row.
				AllActData.Portion = PActRMutch.Bun;
			}
			
			string WS = " where PORDER=" + SqlHelper.QuoteValue(owner.POrder) + " and PEDA=" + owner.ProcessBranch + " and BUN=" + AllActData.Portion + " and CODE=" + SqlHelper.QuoteValue(owner.Code) 
				+ " and " + SqlHelper.IsNull("AKUBU",false) + " and KUBU in (" + SqlHelper.QuoteValue("H") + "," + SqlHelper.QuoteValue("Z") + ")" ;
			
			string WS5;
			if(SystemSettings.NotUseWroteFlagOnRemoteAct) {
				WS5 = "DKUBU=" + SqlHelper.QuoteValue("PR-" + SystemSettings.DKubuDel);
			} else {
				WS5 = "DKUBU in(" + SqlHelper.QuoteValue(DKubu) + "," + SqlHelper.QuoteValue("PR-" + SystemSettings.DKubuDel) + ")";
			}
			
			if(SqlHelper.GetInt("select Count(PORDER) from " + AppStartup.AActTbl + WS + " and ASTATUS in (0,2,8) and " + WS5) > 0) {
				UiMessages.MsgS(TransMsg(44982));
				AppGlobals.TextReadWrite = false;
				AllActData.CancelEdit(false);
				return false;
			}
			
			SqlHelper.AllActSet(AllActData, DKubu);
			AllActData.OriginalUnitPrice = AllActData.OriginalUnitPrice; //ヘッド挿入の時悪さしてるので、数量を再代入
			AllActData.Post(true);
			
			// On success TextReadWrite is cleared and the SubDh edit is cancelled, since the
			// PActTbl row itself is not written here.
			AppGlobals.TextReadWrite = false;
			SubDh.CancelEdit();
			return true;
		}

		public void Touroku(TDMode DMode, DataHouseControl _SubDh, TPickRc _OrgPickRc)
		{
			bool RetF;
			string Log;
			decimal DC;
			DC = 0;
			base.Validate();
			// Interactive entry in remote mode goes to RemoteTouroku; ShuuchuuReading or
			// TextReadWrite means the row is already being applied, so it continues here.
			if( NowRemoteActMode() && !AppGlobals.ShuuchuuReading && !AppGlobals.TextReadWrite ) {
				RemoteTouroku(_SubDh.Database, DMode);
				return;
			}

			SqlHelper.LockWithCode(_SubDh.Database.Code, true);

			_SubDh.Database.ChkRequiredFldAndDateFormat(true, _SubDh.RequiredList);
			// An inactive row or one without an order pools a message and returns before any
			// write.
			if(_SubDh.Database.Active == false || TextExtensions.isNull(_SubDh.Database.POrder)) {
				AppStartup.Err.Pool(TransMsg(1659));
				return;
			}
			if(_SubDh.Database.DoRirekiKo == 1  && TextExtensions.isNull(_SubDh.Database.iPOrder)) {
				AppStartup.Err.Exit(TransMsg(44983)); //履行けのオーダー未入力
			}
			
			if( SystemSettings.WriteLogInpRirePAct ) {
				string barName;
				if(MainDh != null)
					barName = MainDh.FrmTitleStr;
				else
					barName = TransMsg(28350); //生産実績入力
				Log = "[" + barName + "]"
					+ "   [" + ModeStr(DMode) + "]" + TransMsg(19710)
					+ " " + TransMsg(44952) + _SubDh.Database.POrder + TransMsg(2) + _SubDh.Database.ProcessBranch + TransMsg(118) + _SubDh.Database.Code + TransMsg(44971) + _SubDh.Database.Moto + TransMsg(44984) + _SubDh.Database.Hokan + TransMsg(19720) + _SubDh.Database.Kubu + TransMsg(17039) + _SubDh.Database.OriginalUnitPrice;
				AppStartup.Log.Write( 1, Log , true);
			}
			
			if( DMode == TDMode.New) {
				// In New the detail must still belong to the selected pick row; a changed order,
				// branch or code cancels the edit and stops.
				if (_OrgPickRc.POrder != _SubDh.Database.POrder  || _OrgPickRc.PEda != _SubDh.Database.ProcessBranch || _OrgPickRc.Code != _SubDh.Database.Code) {
					_SubDh.CancelEdit();
					AppStartup.Err.Exit(TransMsg(44985) + "\r\n" + TransMsg(44986) + _SubDh.Database.POrder + TransMsg(2) + _SubDh.Database.ProcessBranch + TransMsg(118) + _SubDh.Database.Code + "\r\n" + TransMsg(44987));
				}
			}
			
			if( DMode == TDMode.New && _SubDh.Database.OriginalUnitPrice <= 0 ) {
				//入力数量０は、入力不許可
				AppStartup.Err.Pool(TransMsg(44988));
			}
			
			RetF = false;
			// PActRc takes the row's values as they were before editing, so DelAct undoes the
			// stored amounts rather than the edited ones; TranTouroku sets PActRc itself under
			// TextReadWrite.
			if( TextExtensions.In(DMode, TDMode.Del,TDMode.Modi) && !TextReadWrite) PActRc = ((PActBusiness)(_SubDh.Database)).AllOrg;

			if( DMode == TDMode.New && _SubDh.Database.DoRirekiKo == 1 ) {
				// An RHikTbl FROMPS of SP or PP means NewAct has already moved this allocation
				// forward, so a second New entry is refused.
				if( TextExtensions.In(SqlHelper.GetStr("Select FROMPS from " + AppStartup.RHikTbl + " where REID=" + _SubDh.Database.HID), "SP", "PP") ) {
					AppStartup.Err.Exit(TransMsg(44989) + "\r\n" + TransMsg(44986) + _SubDh.Database.POrder + TransMsg(2) + _SubDh.Database.ProcessBranch + TransMsg(118) + _SubDh.Database.Code + " HID=" + _SubDh.Database.HID);
				}
				// When the parent was changed, the new parent's room DC must cover the amount; the
				// old parent's KARIUVOL loses the pick's KariVol and the new parent's gains the
				// amount. A room of 8 against 10 is pooled when Gosa is below 2.
				if( _SubDh.Database.iPOrder != _OrgPickRc.iPOrder || _SubDh.Database.iEda != _OrgPickRc.iEda || _SubDh.Database.iBun != _OrgPickRc.iBun ) {
					//引当先が変更された
					if( 0 < _SubDh.Database.OriginalUnitPrice ) {
						if( TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP") ) {
							if( SActCheckData.GetSQL("select * from " + AppStartup.SActTbl + " Where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun, "")) ) {
								DC = SActCheckData.OriginalUnitPrice - SActCheckData.TotalVolume - SActCheckData.KariUVol;
							} else {
								AppStartup.Err.Pool(TransMsg(25172) + "\r\n" + TransMsg(20171) + _SubDh.Database.iPOrder + TransMsg(23582) + _SubDh.Database.iEda + TransMsg(23583) + _SubDh.Database.iBun);
							}
						} else if( TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP") ) {
							if( PActCheckData.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun, "") + " and CODE=" + SqlHelper.QuoteValue(_SubDh.Database.Code)) ) {
								DC = PActCheckData.OriginalUnitPrice - PActCheckData.TotalVolume - PActCheckData.KariUVol;
							} else {
								AppStartup.Err.Pool(TransMsg(25173) + "\r\n" + TransMsg(20171) + _SubDh.Database.iPOrder + TransMsg(23582) + _SubDh.Database.iEda + TransMsg(23583) + _SubDh.Database.iBun);
							}
						} else {
							AppStartup.Err.Pool(TransMsg(13022) + "\r\n" + TransMsg(12398));
						}
						if( _SubDh.Database.OriginalUnitPrice - DC > SystemSettings.Gosa ) {
							AppStartup.Err.Pool(TransMsg(14702) + "\r\n" + TransMsg(25174) + "\r\n" + TransMsg(12398));
						}
					}
					//元の引当を戻す
					if( TextExtensions.In(_OrgPickRc.fromPS, "S", "SH", "SP") ) {
						SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.ParenthesizeNumber(_OrgPickRc.KariVol) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKB1Str(_OrgPickRc.iPOrder, _OrgPickRc.iEda, 0, _OrgPickRc.iBun, ""));
					} else if( TextExtensions.In(_OrgPickRc.fromPS, "P", "PH", "PP") ) {
						SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.ParenthesizeNumber(_OrgPickRc.KariVol) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEBStr(_OrgPickRc.iPOrder, _OrgPickRc.iEda, _OrgPickRc.iBun, "") + " and CODE=" + SqlHelper.QuoteValue(_OrgPickRc.Code));
					}
					//新しい引当に加算
					if( TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP") ) {
						SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(_SubDh.Database.OriginalUnitPrice) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun, ""));
					} else if( TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP") ) {
						SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL+" + SqlHelper.ParenthesizeNumber(_SubDh.Database.OriginalUnitPrice) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun, "") + " and CODE=" + SqlHelper.QuoteValue(_SubDh.Database.Code));
					}
					_OrgPickRc.KariVol = _SubDh.Database.OriginalUnitPrice;
				} else if( _SubDh.Database.OriginalUnitPrice != _OrgPickRc.KariVol && _SubDh.Database.OriginalUnitPrice > _OrgPickRc.KariVol ) {
					//数量が増えた
					if( TextExtensions.In(_SubDh.Database.fromPS, "S", "SH", "SP") ) {
						if( SActCheckData.GetSQL("select * from " + AppStartup.SActTbl + " Where " + SqlHelper.MakePOrderEKB1Str(_SubDh.Database.iPOrder, _SubDh.Database.iEda, 0, _SubDh.Database.iBun, "")) ) {
							DC = SActCheckData.OriginalUnitPrice - SActCheckData.TotalVolume - SActCheckData.KariUVol;
						} else {
							AppStartup.Err.Pool(TransMsg(25172) + "\r\n" + TransMsg(20171) + _SubDh.Database.POrder + TransMsg(23582) + _SubDh.Database.ProcessBranch + TransMsg(23583) + _SubDh.Database.ProcessBranch);
						}
					} else if( TextExtensions.In(_SubDh.Database.fromPS, "P", "PH", "PP") ) {
						if( PActCheckData.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.iPOrder, _SubDh.Database.iEda, _SubDh.Database.iBun, "") + " and CODE=" + SqlHelper.QuoteValue(_SubDh.Database.Code)) ) {
							DC = PActCheckData.OriginalUnitPrice - PActCheckData.TotalVolume - PActCheckData.KariUVol;
						} else {
							AppStartup.Err.Pool(TransMsg(25173) + "\r\n" + TransMsg(20171) + _SubDh.Database.POrder + TransMsg(23582) + _SubDh.Database.ProcessBranch + TransMsg(23583) + _SubDh.Database.ProcessBranch);
						}
					} else {
						AppStartup.Err.Pool(TransMsg(13022));
					}
					if( _SubDh.Database.OriginalUnitPrice - (DC + _OrgPickRc.KariVol) > SystemSettings.Gosa ) {
						AppStartup.Err.Pool(TransMsg(14702) + "\r\n" + TransMsg(25174) + "\r\n" + TransMsg(12398));
					}
				}
			}

			// The record is deleted only after both the check and DelAct returned true.
			if(DMode == TDMode.Del) {
				if(DelActCheck(_SubDh.Database)) {
                    RetF = DelAct(_SubDh.Database, TDMode.Del);
				} else {
					RetF = false;
				}
				if(RetF) _SubDh.DeleteRecord();
			} else {  // 新規入力と修正
				if( TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu) ) {
					if(NewActCheck(_SubDh.Database, _OrgPickRc, DMode)) {
						RetF = NewAct(_SubDh, _OrgPickRc, DMode);
					} else {
						RetF = false;
					}
				} else if( DMode == TDMode.Modi) {
					PActBusiness WMutch = new PActBusiness();
					WMutch.GetSQL("Select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(_SubDh.Database.POrder, _SubDh.Database.ProcessBranch, _SubDh.Database.Portion,""), false);
					if(NewActCheck(_SubDh.Database, _OrgPickRc, TDMode.Modi) && DelAct(WMutch, TDMode.Modi)) { //チェックを通ったら更新
						RetF = NewAct(_SubDh, _OrgPickRc, TDMode.Modi);
						if(TextReadWrite) {
							WMutch.InsertLogATrn(WMutch.All, ((PActBusiness)_SubDh.Database).All, TDMode.Modi);
						}
					} else {
						RetF = false;
					}
				}

				// RetF is set to true first so that after Tourokucheck it reflects only that
				// check; false stops with Err.Exit.
				if(TextExtensions.isNotNull(_SubDh) && TextExtensions.isNotNull(_SubDh.UserWhereStr) && TextExtensions.In(DMode, TDMode.Modi, TDMode.MinusJitu)) {
					RetF = true;
					ClickInvoker.Tourokucheck(_SubDh, SelectedDMode, _SubDh.Database, ref RetF, true);
					if(RetF == false) AppStartup.Err.Exit( TransMsg(46611));
				}
				
			}
			
			_OrgPickRc.Clear();
			
			_SubDh.GetNoRecord();
			SharedState.ErrF.Return(null);
			
			//ここから明細クリア処理
			if(SelectedDMode == TDMode.New && BarNaviPnl.BtnV.Checked) {
				if(SystemSettings.ClearNaviPnl) {
					foreach(Control PC in PnlNaviMeisai.Controls) {
						if( PC is EditDbControl ) ((EditDbControl)PC)._StrVal = "";
					}
				}
				foreach(Control PC in PnlNaviMeisai.Controls) {
					if( PC is EditDbControl ) {
						if(PC.TabIndex == 0 ) {
							((EditDbControl)PC).SetFocus();
							((EditDbControl)PC).EditDbEdt0.SelectAll();
							return;
						}
					}
				}
			}
			
		}

		public void BitBtnTourokuClick(object sender, EventArgs e)
		{
			DataGridViewCellEventArgs dg;
			// FromBtn stays true while the entry runs and is reset after it; the early returns
			// below leave it as it is.
			SubDh.FromBtn = true;
			if( ActiveControlIsTEditDB() ) {
				if(ActiveDh.Database.Err_Have) {
					if( UiMessages.MsgDlg(TransMsg(30017) + "\r\n" + TransMsg(30018) + ActiveDh.Database.Err_Naiyou, null) ) {
						ActiveDh.On_nvCancel_Click(null,null);
					}
					return;
				}
				if( !Validate() ) return;
			}

			// New goes through UATraining, which opens one transaction per selected row; other
			// modes re-read the PickTbl row for the SubDh keys and run Touroku in one transaction,
			// rolled back with RBTransErr on an exception.
			if( SelectedDMode == TDMode.New ) {
				UATraining((PActBusiness)SubDh.Database);
			} else {
				try {
					SqlHelper.BeginTrans(TransMsg(44531), true);
					PickBusiness Pickld=new PickBusiness();
					Pickld.GetSQL("Select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(SubData.HID, SubData.POrder, SubData.ProcessBranch, SubData.Code,""), false);
					Touroku(SelectedDMode, SubDh, Pickld.All);
					SqlHelper.EndTrans(TransMsg(44531));
				} catch( Exception Ex2 ) {
					SqlHelper.RBTransErr(TransMsg(44531), Ex2);
				}
			}
			SubDh.FromBtn = false;

			// The grid is redisplayed, the first row re-entered on the host that matches the mode,
			// and the detail cleared.
			Redisplay(1);
			dg = new DataGridViewCellEventArgs(0,0);
			if( SelectedDMode == TDMode.New ) {
				On_g_RowEnter(MainDh, dg);
			} else {
				On_g_RowEnter(SubDh, dg);
			}
			SubDh.Modified = false;
			SubDh.MeisaiClear();
			Redisplay(0);
		}

		
		/// <summary>
		/// 実績から、同期Pickの更新情報を作成
		/// </summary>
		public TPActRc MakePActRc(DataRowEditor AActData)
		{
			// Copies AActData into TranPActData, passing the four field names to CopyDt2Dt, and
			// returns TranPActData's record.
			SqlHelper.CopyDt2Dt(AActData, TranPActData, new List<string>() {"FROMPS","TUVOL","KARIUVOL","WATRN"}, false, null, true, true );
			return TranPActData.All;
		}
		
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
		{
			if(Dh == MainDh ) {
				// Seiban or rireki pick rows cannot be saved by editing MainDh directly; a message
				// is pooled.
				if(Dh.Database.DoSeiban != 0 || Dh.Database.DoRirekiKo != 0) {
					AppStartup.Err.Pool(TransMsg(45279)); //エラー
				}
			}
		}

		//データ削除リクエスト
		public override void EachCheckDeleteRecord (DataHouseControl Dh)
		{
			// Acts only under TextReadWrite; DZai and UserAccess are created here when they are
			// still null. DelActCheck and DelAct read PActRc, so it must already describe the row
			// being deleted.
			if(TextReadWrite == false) return;
			if(DZai == null) DZai = new StockEntity();
			if(UserAccess == null) 	UserAccess = new StockAllocator(SystemSettings);

			if(DelActCheck(Dh.Database)) {
				DelAct(Dh.Database, TDMode.Del);
			}
		}

		public void TranTouroku(DataRowEditor NewData, TDMode DMode, bool _AddMode)
		{
			// Applies one incoming row without the grid: it finds the stored PActTbl row and the
			// PickTbl row, settles the real mode, fills FvPickData and calls Touroku. Rows are
			// matched with FROMHR "R".
			if(UserAccess == null) 	UserAccess = new StockAllocator(SystemSettings);
			if(DZai == null) DZai = new StockEntity();
			if(FvPickData == null) {
				FvPickData = new DataHouseControl(null, false, null, null, null,false, -1, null, null);
				WDataPAct = new PActBusiness();
				FvPickData.Database = WDataPAct;
                FvPickData.SelectStrMain = "*";

				WPActPick = new PActBusiness();
				FvPickData.AddDb = WPActPick;
                ThisFunc = Fields.fcAPick;
				FvPickData.LstMainTblField = AppStartup.Teigi.GetTable(FvPickData.Database.tName).GetFieldNameList;
				FvPickData.OwnerFrm = this;

			}
			string WhereHR;

			// New looks for a stored row by HID, order, branch and code; other modes look by
			// order, branch and portion.
			if( DMode == TDMode.New ) {
				SqlHelper.TranDefvalErase(NewData);
				WhereHR = SqlHelper.MakeHIDPOrderECodeStr(NewData.HID,NewData.POrder, NewData.ProcessBranch, NewData.Code, "") + " and FROMHR=" + SqlHelper.QuoteValue("R");
			} else {
				WhereHR = SqlHelper.MakePOrderEBStr(NewData.POrder,NewData.ProcessBranch, NewData.Portion, "") + " and FROMHR=" + SqlHelper.QuoteValue("R");
			}

			if( FvPickData.Database.GetSQL("select * from " + AppStartup.PActTbl + " where " + WhereHR,false) ) {
				// A stored row in New or MinusJitu still means adding: the portion is raised to at
				// least GetMaxBunPAct1, and a reversal keeps the stored row in PActRMutch, forces
				// a negative amount and defaults FDate to today.
				if(TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu)) {
					_AddMode = true;
					int MinBun = SqlHelper.GetMaxBunPAct1(NewData.POrder, NewData.ProcessBranch);
                    if( NewData.Portion < MinBun ) NewData.Portion = MinBun;
                    if ( DMode == TDMode.MinusJitu ) {
						PActRMutch = ((PActBusiness)FvPickData.Database).All;
                        NewData.OriginalUnitPrice = -(Math.Abs(NewData.OriginalUnitPrice));
                        if (TextExtensions.isNull(NewData.FDate)) NewData.FDate = Today19S;
					}
				} else {
					// A stored row in any other mode is changed: Del stays Del, everything else
					// becomes Modi, and PActRc takes the stored row for DelAct.
					if(TextExtensions.NotIn(DMode, TDMode.Del)) {
						DMode = TDMode.Modi;
					}
					_AddMode = false;
					PActRc = ((PActBusiness)FvPickData.Database).All;
				}
			} else {
				// Without a stored row, Del and Modi stop with Err.Exit and every other mode
				// becomes New.
				if(TextExtensions.NotIn(DMode, TDMode.Del, TDMode.Modi)) {
					DMode = TDMode.New;
					_AddMode = true;
				} else {
					AppStartup.Err.Exit( TransMsg(32655));// チェック後トランに失敗しました
				}
				if(DMode == TDMode.MinusJitu ) {  //出庫戻しで紐付く引当が無い
					AppStartup.Err.Exit(TransMsg(44990) + "\r\n" + TransMsg(44991)
					            + NewData.POrder + " / " +TransMsg(56) + UiMessages.ConvS(NewData.ProcessBranch,false) + " / " + TransMsg(395) + NewData.Code + " / " + TransMsg(8773) + UiMessages.ConvS(NewData.Portion,false));
				}
			}
			// FvPickData gets one row when the query returned none, so the copies below have a row
			// to write into.
			if(FvPickData.Database.Table.Rows.Count == 0) {
				FvPickData.Database.AddRow(true);
			}

			if( TextExtensions.NotIn(DMode, TDMode.Del) ) {
				if(LittlePactData == null) LittlePactData = new PickBusiness();
				// The PickTbl row is looked up by HID and keys first, then by keys alone; when
				// neither finds one the method stops.
				if( LittlePactData.GetSQL("select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakeHIDPOrderECodeStr(NewData.HID,NewData.POrder, NewData.ProcessBranch, NewData.Code,"")
				             + " and FROMHR=" + SqlHelper.QuoteValue("R"),false) == false
				   && LittlePactData.GetSQL("select * from " + AppStartup.PickTbl + " where " + SqlHelper.MakePOrderECodeStr(NewData.POrder, NewData.ProcessBranch, NewData.Code,"")
				             + " and FROMHR=" + SqlHelper.QuoteValue("R"),false) == false) {
					AppStartup.Err.Exit(TransMsg(44992) + "\r\n" + TransMsg(45571));
				} else {

					// A different HID is adopted only for a plain pick with a single row; seiban
					// or rireki picks and multi-row results stop.
					if(LittlePactData.HID != NewData.HID) {
						if(TextExtensions.In(LittlePactData.DoSeiban, fbs_SeibanSet) || LittlePactData.DoRirekiKo == 1) {
							AppStartup.Err.Exit( TransMsg(44992) + "\r\n" + TransMsg(44993));
						} else if(LittlePactData.RecordCount > 1) {
							AppStartup.Err.Exit( TransMsg(44994) + "\r\n" + TransMsg(44995) + "\r\n" + TransMsg(44996));
						} else {
							NewData.HID = LittlePactData.HID;
						}
					}
					NewData.DoRirekiKo = LittlePactData.DoRirekiKo;
					NewData.DoSeiban = LittlePactData.DoSeiban;
					if(TextExtensions.In(LittlePactData.DoSeiban, fbs_SeibanSet) || LittlePactData.DoRirekiKo == 1) {
						NewData.iPOrder = LittlePactData.iPOrder;
						NewData.iEda = LittlePactData.iEda;
						NewData.iBun = LittlePactData.iBun;
					}
					
					if( TextExtensions.NotIn(DMode, TDMode.Modi, TDMode.MinusJitu) ) {
						DMode = TDMode.New;
					}

					TPickRc WhPR = LittlePactData.All;
					((PActBusiness)FvPickData.Database).AddMode = _AddMode;
					// SetOrgPActData fills the defaults first and NewData is copied over them, so
					// NewData's values win; a reversal then zeroes KariUVol and TotalVolume.
					if(_AddMode) {
						SetOrgPActData(LittlePactData, ((PActBusiness)FvPickData.Database));
					}
					SqlHelper.CopyDt2Dt(NewData, FvPickData.Database, null, false, null, false, true);
					if(DMode == TDMode.MinusJitu) {
						FvPickData.Database.KariUVol = 0;
						FvPickData.Database.TotalVolume = 0;
					}
					SqlHelper.TranDefvalErase(FvPickData.Database);
					if( DMode == TDMode.New ) {
						// A portion that already exists in New is moved past the highest one:
						// portion 2 taken with a maximum of 3 becomes 4.
						if(SqlHelper.ExistsSQL("select BUN from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(FvPickData.Database.POrder, FvPickData.Database.ProcessBranch, FvPickData.Database.Portion,""))) {
							int MaxBun = SqlHelper.GetMaxBunPAct(FvPickData.Database.POrder, FvPickData.Database.ProcessBranch);
							FvPickData.Database.Portion = (MaxBun + 1);
						}
					}
					// ---------------------------------------------------------------------------------
					//		Touroku		
					//		DMode       実績処理のモード。
					//		FvPickData  実績の表示用ＤＧ。
					//		WhPR		生産指示書明細から確保した引当データ
					//----------------------------------------------------------------------------------
					Touroku(DMode, FvPickData, WhPR);
				}
			} else {
				((PActBusiness)FvPickData.Database).AddMode = false;
				// Del needs no pick row, so an empty record is passed.
				Touroku(DMode, FvPickData, new TPickRc());
			}
			SharedState.ErrF.Return(null);
		}

		

		/// <summary>
		/// Registers every selected MainDh row as New. A first pass counts rows whose amount would
		/// be 0 and warns with that count; the second pass runs each row in its own transaction.
		/// With three rows selected and the second at 0, rows one and three are committed.
		/// </summary>
		private void UATraining(PActBusiness owner)
		{
			TPickRc WhPR;
			
			DataHouseControl TrnDt = new DataHouseControl(null, false, null, null, null,false, -1, null, null);
			TrnDt.OwnerFrm = this;
			List<int> SIx = MainDh.SelectedList(1,true,"");
			
			SubDh.FromBtn = true;
			
			base.Validate();
			
			PActBusiness WDa = new PActBusiness();
			TrnDt.Database = WDa;
			PActBusiness WTron = new PActBusiness();
			TrnDt.AddDb = WTron;
			TrnDt.SelectStrMain = "*";
			
			int OrCnt = 0;
			foreach(int we in SIx) {
				MainData.CurrentIndex = we;
				WhPR = ((PickBusiness)MainData).All;
				
				// With one row selected the SubDh detail is used, reloaded from the pick when its
				// order differs; with several, each row is built straight from its pick, so detail
				// edits do not apply.
				if(SIx.Count == 1) {
					if(MainData.POrder != SubData.POrder) {
						SetOrgPActData((PickBusiness)MainData, (PActBusiness)SubData);
					}
					SqlHelper.CopyDt2Dt(SubData, TrnDt.Database, null, false, null, true, true);
				} else {
					SetOrgPActData((PickBusiness)MainData, (PActBusiness)TrnDt.Database);
				}
				
				if(TrnDt.Database.OriginalUnitPrice == 0)
					OrCnt ++;
			}
			
			if(OrCnt > 0) {
				UiMessages.MsgS(TransMsg(44997) + "\r\n" + TransMsg(43596) + OrCnt + "\r\n"
				        + "\r\n" + TransMsg(44998) + "\r\n" + TransMsg(44999), null );
			}

			
			foreach(int w in SIx) {
				try {
					MainData.CurrentIndex = w;
					SqlHelper.BeginTrans(TransMsg(45000), true);
					WhPR = ((PickBusiness)MainData).All;
					
					if(SIx.Count == 1) {
						if(MainData.POrder != SubData.POrder) {
							SetOrgPActData((PickBusiness)MainData, (PActBusiness)SubData);
						}
						SqlHelper.CopyDt2Dt(SubData, TrnDt.Database, null, false, null, true, true);
					} else {
						SetOrgPActData((PickBusiness)MainData, (PActBusiness)TrnDt.Database);
					}
					
					// A pick row no longer in PickTbl, a rireki row without iPOrder, an amount of
					// 0 or a failed Tourokucheck rolls back that row and moves on.
					if(0 >= SqlHelper.GetInt("Select count(PORDER) from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(WhPR.fromHR, WhPR.HID,WhPR.POrder, WhPR.PEda, WhPR.Code,"")) ) {
						UiMessages.MsgSW(!AppGlobals.TextReadWrite,
						         TransMsg(45001) + "\r\n" + TransMsg(12035) + "=" + WhPR.POrder + "," + TransMsg(2278) + "=" + WhPR.PEda + "," + TransMsg(1739) + "=" + WhPR.Code + ",HID=" + WhPR.HID, null);
						((SqlBuilder)SqlHelper).RBTrans(TransMsg(45000));

						continue;
					}
					
					if(TrnDt.Database.DoRirekiKo == 1 && TextExtensions.isNull(TrnDt.Database.iPOrder)) {
						((SqlBuilder)SqlHelper).RBTrans(TransMsg(45000));
						continue;
					}
					if(TrnDt.Database.OriginalUnitPrice == 0) {
						((SqlBuilder)SqlHelper).RBTrans(TransMsg(45000));

						continue;
					}
					
					Touroku(TDMode.New, TrnDt, WhPR);


					if(TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr)) {
						bool chek1 = true;
						ClickInvoker.Tourokucheck(SubDh, SelectedDMode, TrnDt.Database, ref chek1, true);
						if(chek1 == false) {
							((SqlBuilder)SqlHelper).RBTrans(TransMsg(45000));

							continue;
						}
					}
					
					SqlHelper.EndTrans(TransMsg(45000));
				} catch( Exception Ex2 ) {
					SqlHelper.RBTransErr(TransMsg(45000), Ex2);
				}
			}
		}


		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyCancel set during validation ends the handler before any key is handled.
			if(KeyCancel) return;  //Validatedからキャンセルされたとき
			
			// KeyPost clicks the register button; in New the detail is then cleared and the grid
			// redisplayed.
			if(TextExtensions.In(e.KeyCode, SystemSettings.KeyPost)) {
				
				ClickInvoker.ClickV(BtnTouroku00, ref e);
				
				if(TextExtensions.In(SelectedDMode, TDMode.New)) {
					SubDh.MeisaiClear();
					Redisplay(0);
				}
			}
			// KeyCancel outside Del clicks cancel and clears the detail; Modi also cancels and
			// re-reads SubDh.
			if(e.KeyCode == SystemSettings.KeyCancel && !TextExtensions.In(SelectedDMode, TDMode.Del)) {
				ClickInvoker.ClickV(BtnCancel00, ref e);
				SubDh.MeisaiClear();
				if(TextExtensions.In(SelectedDMode, TDMode.Modi)) {
					SubDh.CancelEdit();
					SubDh.ClearMasterCheck();
					SubDh.GetSiboriData(true);
				}
			}
			// 明細がない時にも明細を表示できるよう
			if(e.KeyCode == Keys.Insert && TextExtensions.In(SelectedDMode, TDMode.New) && MainDh.Grid.CurrentRow != null ) {
				GridMainMeisaiSet_New();
			}
		}
		public override void Each_Shown(object sender, EventArgs e)
		{
            // Only once CaleOpened is set are both grids hidden and New selected again.
            if(this.DesignMode || ! CaleOpened) return;

			PActDh.Grid.Visible = false;
            SubDh.Grid.Visible = false;

            BtnNew000.Checked = true;

		}

		/// <summary>
		/// プログラムリスト構築
		/// </summary>
		protected override void MakeObjFuncList()
		{
            // The bar name is registered in upper case before the base builds its list. Modi, Del
            // and MinusJitu share the fcAInpt_Modi function, so one permission covers all three.
            EachFrmGeneralBarList.Clear();
			EachFrmGeneralBarList.Add(DButtons.Name.ToUpper());
			base.MakeObjFuncList();
			PermissionChecker.SetObjFunc(BatchButton.Name, new FuncItem[]{ThisFunc} );
			//ボタン系
			PermissionChecker.SetObjFunc(BitBtnTouroku.Name, new FuncItem[]{ThisFunc});
			PermissionChecker.SetObjFunc(BitBtnCancel.Name, new FuncItem[]{ThisFunc});
			PermissionChecker.SetObjFunc_withReNameObj(BtnModi000,base.Name,Fields.fcAInpt_Modi);
			PermissionChecker.SetObjFunc_withReNameObj(BtnDel000,base.Name,Fields.fcAInpt_Modi);
			PermissionChecker.SetObjFunc_withReNameObj(BtnMinusJitu000,base.Name,Fields.fcAInpt_Modi);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		public static Type FormType = typeof(ActEntryForm);
		// 注：以下のプロシージャは Windows フォーム デザイナで必要です。
		// Windows フォーム デザイナを使用して変更してください。 
		// コード エディタを使って変更しないでください。
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager CV4 = new System.ComponentModel.ComponentResourceManager(typeof(PickActForm));
			this.DButtons = new StatefulToolStrip();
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
			this.DButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.DButtons);
			this.PnlHeader.Controls.SetChildIndex(this.DButtons, 0);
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
			// DButtons
			// 
			this.DButtons._AllUpOnClosing = false;
			this.DButtons.AllowDrop = true;
			this.DButtons.Dock = System.Windows.Forms.DockStyle.None;
			this.DButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnSameMoto,
            this.BitBtnTouroku,
            this.BitBtnCancel});
			this.DButtons.Location = new System.Drawing.Point(500, 2);
			this.DButtons.Name = "TBarDousa";
			this.DButtons.Size = new System.Drawing.Size(237, 25);
			this.DButtons.TabIndex = 22;
			// 
			// TBtnSameMoto
			// 
			this.TBtnSameMoto.Checked = true;
			this.TBtnSameMoto.CheckOnClick = true;
			this.TBtnSameMoto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.TBtnSameMoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.TBtnSameMoto.ForeColor = System.Drawing.Color.MediumBlue;
			this.TBtnSameMoto.Image = ((System.Drawing.Image)(CV4.GetObject("TBtnSameMoto.Image")));
			this.TBtnSameMoto.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TBtnSameMoto.Name = "TBtnSameMoto";
			this.TBtnSameMoto.Size = new System.Drawing.Size(57, 22);
			this.TBtnSameMoto.Text = TransMsg(45002);
			this.TBtnSameMoto.ToolTipText = TransMsg(45003);
			// 
			// BatchButton
			// 
			this.BatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BatchButton.ForeColor = System.Drawing.Color.Maroon;
			this.BatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BatchButton.Name = "TBtnIkkatu";
			this.BatchButton.Size = new System.Drawing.Size(57, 22);
			this.BatchButton.Text = TransMsg(5077);
			// 
			// BitBtnTouroku
			// 
			this.BitBtnTouroku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BitBtnTouroku.ForeColor = System.Drawing.Color.Maroon;
			this.BitBtnTouroku.Image = ((System.Drawing.Image)(CV4.GetObject("BitBtnTouroku.Image")));
			this.BitBtnTouroku.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BitBtnTouroku.Name = "BitBtnTouroku";
			this.BitBtnTouroku.Size = new System.Drawing.Size(57, 22);
			this.BitBtnTouroku.Text = TransMsg(27);
			this.BitBtnTouroku.Click += new System.EventHandler(this.BitBtnTourokuClick);
			// 
			// BitBtnCancel
			// 
			this.BitBtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BitBtnCancel.Image = ((System.Drawing.Image)(CV4.GetObject("BitBtnCancel.Image")));
			this.BitBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BitBtnCancel.Name = "BitBtnCancel";
			this.BitBtnCancel.Size = new System.Drawing.Size(56, 22);
			this.BitBtnCancel.Text = TransMsg(3770);
			// 
			// ActEntryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1272, 640);
			this.Name = "JPAct";
			this.Text = "JPAct";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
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
			this.DButtons.ResumeLayout(false);
			this.DButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
	}
}
