/*
 * Shows trace records as a tree in the left panel and rebuilds the trace table from three source
 * tables. Clicking a grid row, a tree node or the BtnV button copies a record's keys into
 * EditTree00, EditEda, EditBun and EditOyaCode and stores a ttrce snapshot in EditTree00.Tag. The
 * two expand buttons read those boxes. Forward expansion walks from a record to the rows whose
 * parent keys equal its child keys, and reverse expansion walks the other way. BtnSakusei_Click
 * deletes trace rows from a chosen date onward and refills them inside one transaction, then
 * records that date for the next run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// Form built on DataEntryForm. Its grid shows trace rows and its TreeView shows the chain of
	/// parent and child records around a chosen start point.
	/// </summary>
	public class TraceTreeForm : DataEntryForm
	{

#region "フォームデザイナーによる変数"
		/// <summary>
		/// Designer component container, released by Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer	components;

		/// <summary>
		/// Header toolbar that holds TBtnMakeTrce.
		/// </summary>
		private StatefulToolStrip	BarRire;

		/// <summary>
		/// Button that runs BtnSakusei_Click to rebuild the trace table.
		/// </summary>
		private MacroButton	TBtnMakeTrce;

		/// <summary>
		/// Tree that fills the left panel. Every node's Tag holds a ttrce, and AfterSelect moves
		/// the grid to the selected node's record.
		/// </summary>
		private System.Windows.Forms.TreeView	TrVw;

		/// <summary>
		/// Toolbar that Each_Load moves into the left panel. The expand buttons are inserted in
		/// front of EditTreeRire, BtnTreeUe and BtnTreeOpen.
		/// </summary>
		public StatefulToolStrip	BarTreeHeader;

		/// <summary>
		/// Read-only echo of EditTree00: EditTree00_TextChanged copies every change into it.
		/// </summary>
		private TToolStripTextBox	EditTreeRire;

		/// <summary>
		/// Runs BtnKonkai_Click, which moves the start point one level and expands again in the
		/// current direction.
		/// </summary>
		public MacroButton	BtnTreeUe;

		/// <summary>
		/// Toggles the tree between expanded and collapsed. Its Text (cOpen or cClose) is the only
		/// record of which state the tree is in.
		/// </summary>
		public MacroButton	BtnTreeOpen;
#endregion

#region "初期化コード"
		/// <summary>
		/// The layout flags are assigned before InitializeComponent. FrmLib is created after it,
		/// and Lib points to that same object.
		/// </summary>
		public TraceTreeForm()
		{
			FrmCnt.UseMainMei		= true;
			FrmCnt.UseSubDh			= false;
			FrmCnt.UseTabCnt		= false;
			FrmCnt.UseLeftPanel		= true;
			FrmCnt.UseSubMei		= false;
			FrmCnt.UseRightPanel	= false;
			FrmCnt.UseTreeView		= true;
			FrmCnt.UseBarDesName	= false;
			InitializeComponent();
			FrmLib		= new FormLibrary2();
			Lib			= FrmLib;
		}

		public static System.Type							FormType		= typeof(TraceTreeForm);
		
		public static TraceTreeForm	Instance;

		/// <summary>
		/// Same object as the inherited Lib, kept here with its FormLibrary2 type.
		/// </summary>
		public FormLibrary2	FrmLib;
		
		/// <summary>
		/// Together with EditBun and EditOyaCode, holds the branch number, sub number and parent
		/// code of the current start point. Each_Load adds them to BarTree hidden, and
		/// BtnTenkai_Click reads them.
		/// </summary>
		public System.Windows.Forms.ToolStripTextBox		EditEda			= new System.Windows.Forms.ToolStripTextBox();
		public System.Windows.Forms.ToolStripTextBox		EditBun			= new System.Windows.Forms.ToolStripTextBox();
		public System.Windows.Forms.ToolStripTextBox		EditOyaCode		= new System.Windows.Forms.ToolStripTextBox();

		/// <summary>
		/// True after the forward expand button was used, false after the reverse one.
		/// BtnTenkai_Click sets it; BtnV_Click, SonsMakeTrvwTeiro and BtnKonkai_Click read it.
		/// </summary>
		private bool							isForward	= true;

		/// <summary>
		/// Shared reader for setPOrderEda, AbsPOrderToParent and AbsPOrderToChild. Each GetSQL
		/// replaces its rows, so callers copy the current row into a ttrce at once.
		/// </summary>
		private AlneNix.TrceTable				traceLookup	= new AlneNix.TrceTable();

		/// <summary>
		/// Column list for every tree query. SetbcuStruct(DataRowEditor) reads these fields from
		/// each reader it is given.
		/// </summary>
		private string						traceColumns	= "RID,"
											+ "PORDER,"
											+ "OYACODE,"
											+ "OYANAME,"
											+ "IPORDER,"
											+ "CODE,"
											+ "NAME,"
											+ "VENDOR,"
											+ "VENDORNAME,"
											+ "HOKAN,"
											+ "HOKANNAME,"
											+ "NOUBA,"
											+ "NOUBANAME,"
											+ "OYALOTNAME,"
											+ "LOTNAME,"
											+ "PEDA,"
											+ "BUN,"
											+ "IEDA,"
											+ "IBUN";

		/// <summary>
		/// Snapshot of one trace row. POrder, BranchNo, SubNo, OyaCode and OyaName describe the
		/// parent side; iPOrder, ChildBranchNo, ChildSubNo, Code and Name describe the child side.
		/// As a struct it is copied on assignment, so tree node Tags and EditTree00.Tag hold
		/// separate boxed copies.
		/// </summary>
		public struct ttrce
		{
			public string						POrder			;
			public string						OyaCode			;
			public string						OyaName			;
			public string						iPOrder			;
			public string						Code			;
			public string						Name			;
			public string						Vendor			;
			public string						VendorName		;
			public string						Hokan			;
			public string						HokanName		;
			public string						Nouba			;
			public string						NoubaName		;
			public string						OyaLotName		;
			public string						LotName			;
			/// <summary>
			/// RID of the row. The ref SetbcuStruct overload negates it when it swaps the two
			/// sides, and that overload refuses any record whose value is already negative.
			/// </summary>
			public int							RecordId		;
			public int							BranchNo		;
			public int							SubNo			;
			public int							ChildBranchNo	;
			public int							ChildSubNo		;
		}
		#endregion

#region "オーバーライド部分"
		/// <summary>
		/// Moves BarTreeHeader into the left panel and puts the forward and reverse expand buttons
		/// at positions 0 and 1. Both buttons are then pointed at BtnTenkai_Click.
		/// </summary>
		public override void Each_Load(System.Object sender,System.EventArgs e)
		{
			BasePnlLeft.Controls.Add(BarTreeHeader);
			BarTreeHeader.Dock		= DockStyle.Top;
			BarTreeHeader.Items.Insert(0, BtnSeitenkai00);
			BtnSeitenkai00.Visible = true;
			BarTreeHeader.Items.Insert(1, BtnGyakutenkai00);
			BtnGyakutenkai00.Visible = true;

			BarTree.BtnV.Click		+= BtnV_Click;

			// Detaching BtnSeitenkai_Click first leaves BtnTenkai_Click as the buttons' handler
			// from this form. Removing a handler that was never attached does nothing.
			BtnSeitenkai00.Click	-= BtnSeitenkai_Click;
			BtnGyakutenkai00.Click	-= BtnSeitenkai_Click;
			BtnSeitenkai00.Click	+= new System.EventHandler(BtnTenkai_Click);
			BtnGyakutenkai00.Click	+= new System.EventHandler(BtnTenkai_Click);
			TrVw.ImageList			= MainForm6.Instance.ImageForTreeView;
			EditTree00.TextChanged	+= EditTree00_TextChanged;
			EditTree00.Size			= new System.Drawing.Size(100, 25);

			// The three boxes are added but kept hidden. They act as storage for the start point,
			// not as visible inputs.
			BarTree.Items.Add(EditEda);
			BarTree.Items.Add(EditBun);
			BarTree.Items.Add(EditOyaCode);
			EditEda.Size		= new System.Drawing.Size(25, 25);
			EditBun.Size		= new System.Drawing.Size(25, 25);
			EditOyaCode.Size	= new System.Drawing.Size(100, 25);

			EditEda.Visible		= false;
			EditBun.Visible		= false;
			EditOyaCode.Visible	= false;

			EditTree00.ToolTipText		= MessageTranslator.TransMsg(34526);
			EditEda.ToolTipText			= MessageTranslator.TransMsg(34527);
			EditBun.ToolTipText			= MessageTranslator.TransMsg(34528);
			EditOyaCode.ToolTipText		= MessageTranslator.TransMsg(38824);
			EditTreeRire.ToolTipText	= MessageTranslator.TransMsg(34526);
			EditTreeRire.Size			= new System.Drawing.Size(100, 25);

			// A click on the main grid makes the clicked row the start point for the next
			// expansion.
			MainDh.Grid.Click			+= new System.EventHandler(SetTeiro);

			// BtnKos00 and BtnOyas00 are removed from BarTree and hidden on this form.
			BarTree.Items.Remove(BtnKos00);
			BtnKos00.Visible = false;
			BarTree.Items.Remove(BtnOyas00);
			BtnOyas00.Visible = false;
		}

		/// <summary>
		/// When BtnV is already checked at first display, BtnLeftRightLeft is clicked once through
		/// ClickInvoker.
		/// </summary>
		public override void Each_Shown(System.Object sender,System.EventArgs e)
		{
			if (BarTree.BtnV.Checked)
			{
				ClickInvoker.Click(BtnLeftRightLeft, true);
			}
		}
		/// <summary>
		/// Copies the grid's current row into the edit boxes, and a full ttrce of it into
		/// EditTree00.Tag. BtnTenkai_Click takes the Code filter from that Tag.
		/// </summary>
		private void SetTeiro(System.Object sender,System.EventArgs e)
		{
			EditTree00.Text		= MainData.POrder;
			EditEda.Text		= MainData.ProcessBranch.ToString();
			EditBun.Text		= MainData.Portion.ToString();
			EditOyaCode.Text	= MainData.OyaCode.ToString();

			TraceTreeForm.ttrce	tC;
			SetbcuStruct(MainData, out tC);
			EditTree00.Tag		= tC;
		}

		private void EditTree00_TextChanged(System.Object sender, System.EventArgs e)
		{
			// Keeps the visible box in BarTreeHeader equal to EditTree00.
			EditTreeRire.Text	= EditTree00.Text;
		}

		/// <summary>
		/// After the base calculation, grays the repeated key columns on a row whose PORDER, PEDA
		/// and BUN equal the previous row's. Grids that have a TREE column are left alone.
		/// </summary>
		public override void On_CalcFields(
			  OrderGrid				g
			, int					StartRow
			, int					LastRow
			, AlneNix.DataRowEditor	Db)
		{
			base.On_CalcFields(g, StartRow, LastRow, Db);
			if (g.Columns.Contains("TREE"))
			{
				return;
			}
			// Starts at StartRow + 1 so every row is compared with the one above it, and stops
			// before LastRow. For example, if rows 5 and 6 both have PORDER "A", PEDA 1 and BUN 0,
			// row 6 is grayed and row 5 is not.
			for (int i = StartRow + 1; i < LastRow; i++)
			{
				if (g.POrderR(i - 1) == g.POrderR(i) && 
					g.RowPEdaAt(i - 1) == g.RowPEdaAt(i) && 
					g.RowBunAt(i - 1) == g.RowBunAt(i))
				{
					g["PORDER", i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["PEDA",   i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["BUN",    i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["OYACODE", i].Style.ForeColor = AlneNix.AppGlobals.Gray5;
					g["OYANAME", i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
				}
				// Tests the same three keys as the block above, so the child-side columns are
				// grayed together with the parent-side ones.
				if (g.POrderR(i - 1) == g.POrderR(i) && 
					g.RowPEdaAt(i - 1) == g.RowPEdaAt(i) && 
					g.RowBunAt(i - 1) == g.RowBunAt(i))
				{
					g["IPORDER", i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["IEDA",   i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["IBUN",    i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["CODE", i].Style.ForeColor	= AlneNix.AppGlobals.Gray5;
					g["NAME", i].Style.ForeColor= AlneNix.AppGlobals.Gray5;
				}
			}
		}

		/// <summary>
		/// Appends a translated suffix to the AKUBU cell when the row has no NOUBA and its AKUBU is
		/// non-empty and outside HikiKubuSet. Only the active grid is handled.
		/// </summary>
		public override void Call_CellFormatting(
			  object						sender
			, System.Windows.Forms.DataGridViewCellFormattingEventArgs	e)
		{
			if (!(sender is EnhancedGrid)
			||	(object)(EnhancedGrid)sender != (object)ActiveDh.Grid)
			{
				return;
			}
			int				col		= e.ColumnIndex;
			int				row		= e.RowIndex;
			OrderGrid		g;
			if (sender is EnhancedGrid)
			{
				g	= (OrderGrid)sender;
            }
			else
			{
				UiMessages.MsgS("in CellFormatting sender is not TxGrid");
				return;
			}

			if (AlneNix.TextExtensions.isNull(g.NoubaR(row))
			&&	g.Columns[col].DataPropertyName	== "AKUBU"
			&&	AlneNix.TextExtensions.isNotNull(g.RowAKubuAt(row))
			&&	AlneNix.TextExtensions.NotIn(g.RowAKubuAt(row), AlneNix.AppGlobals.HikiKubuSet))
			{
				// e.Value is an object, so += concatenates the suffix as text to the shown value.
				// FormattingApplied stops the grid from formatting the cell again.
				e.Value				+= MessageTranslator.TransMsg(38657);
				e.FormattingApplied	= true;
			}
		}

		/// <summary>
		/// Climbs toward the top of a chain. It looks for a row matched by MakeIPOrderEBCodeStr on
		/// tR's parent keys and parent code, other than tR itself. If one is found, it replaces tR
		/// and the search repeats from it. The search ends when no row is found or the found row
		/// has an empty POrder, so tR ends up as the highest ancestor reached.
		/// </summary>
		private void setPOrderEda(
			  ref TraceTreeForm.ttrce	tR)
		{
			if (traceLookup.GetSQL("select "
						 +	traceColumns + " "
						 + "from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakeIPOrderEBCodeStr(tR.POrder, tR.BranchNo, tR.SubNo, tR.OyaCode)
						 + " and RID<>" + UiMessages.ConvS(tR.RecordId)))
			{
				SetbcuStruct(traceLookup, out tR);
				if (AlneNix.TextExtensions.isNotNull(tR.POrder))
				{
					setPOrderEda(ref tR);
				}
			}
		}

		/// <summary>
		/// Re-roots the tree on the grid's current record. In forward mode, a record that is not a
		/// top-level entry first has its chain climbed with setPOrderEda, and the grid is synced
		/// before the edit boxes take the climbed values. In reverse mode the record is used as is.
		/// </summary>
		private void BtnV_Click(object sender, System.EventArgs e)
		{
			if (MainData.ExistRecord)
			{
				if (isForward)
				{
					ttrce							tC;
					SetbcuStruct(MainData, out tC);
					// A record whose Code equals OyaCode and whose POrder equals iPOrder is
					// treated as already at the top, so no climb is done.
					if (tC.Code != tC.OyaCode || tC.POrder != tC.iPOrder)
					{
						setPOrderEda(ref tC);
					}
					// SonsMakeTrvwTeiro also writes the edit boxes; the lines that follow
					// overwrite them with the climbed tC.
					SonsMakeTrvwTeiro(tC);
					EditTree00.Text		= tC.POrder;
					EditEda.Text		= tC.BranchNo.ToString();
					EditBun.Text		= tC.SubNo.ToString();
					EditOyaCode.Text	= tC.OyaCode.ToString();
					EditTree00.Tag		= tC;
				}
				else
				{
					ttrce							tC;
					SetbcuStruct(MainData, out tC);
					EditTree00.Text		= tC.POrder;
					EditEda.Text		= tC.BranchNo.ToString();
					EditBun.Text		= tC.SubNo.ToString();
					EditOyaCode.Text	= tC.OyaCode.ToString();
					EditTree00.Tag		= tC;
				}
			}

			// When BtnLeftRightLeft shows YoseMigiHe, it is clicked once. The check below needs
			// YoseLeftHe before it will expand.
			if (BtnLeftRightLeft.Text == AlneNix.AppGlobals.YoseMigiHe)
			{
				ClickInvoker.Click(BtnLeftRightLeft, true);
			}

			if (BtnLeftRightLeft.Text == AlneNix.AppGlobals.YoseLeftHe
			&&	AlneNix.TextExtensions.isNotNull(EditTree00.Text))
			{
				// Clicks the expand button that matches the current direction, so BtnTenkai_Click
				// rebuilds the tree from the new start point.
				if (isForward)
				{
					ClickInvoker.Click(BtnSeitenkai00, true);
				}
				else
				{
					ClickInvoker.Click(BtnGyakutenkai00, true);
				}
			}
		}

		/// <summary>
		/// Copies the reader's current row into a new ttrce. ProcessBranch and Portion become
		/// BranchNo and SubNo, and iEda and iBun become ChildBranchNo and ChildSubNo. Used for both
		/// MainData and TrceTable readers.
		/// </summary>
		private void SetbcuStruct(
			  AlneNix.DataRowEditor		dbm
			, out TraceTreeForm.ttrce	tC)
		{
			tC					= new ttrce();
			tC.RecordId			= dbm.RecordId;
			tC.POrder			= dbm.POrder;
			tC.BranchNo			= dbm.ProcessBranch;
			tC.SubNo			= dbm.Portion;
			tC.OyaCode			= dbm.OyaCode;
			tC.OyaName			= dbm.OyaName;
			tC.iPOrder			= dbm.iPOrder;
			tC.ChildBranchNo	= dbm.iEda;
			tC.ChildSubNo		= dbm.iBun;
			tC.Code				= dbm.Code;
			tC.Name				= dbm.Name;
			tC.Vendor			= dbm.Vendor;
			tC.VendorName		= dbm.VendorName;
			tC.Hokan			= dbm.Hokan;
			tC.HokanName		= dbm.HokanName;
			tC.Nouba			= dbm.Nouba;
			tC.NoubaName		= dbm.NoubaName;
			tC.OyaLotName		= dbm.OyaLotName;
			tC.LotName			= dbm.LotName;
		}

		/// <summary>
		/// Swaps the parent and child sides in place and negates RecordId. For example, RecordId
		/// 12, POrder "P1", BranchNo 1, iPOrder "C1", ChildBranchNo 2 becomes RecordId -12, POrder
		/// "C1", BranchNo 2, iPOrder "P1", ChildBranchNo 1. Vendor, Hokan, Nouba and the lot names
		/// stay as they were.
		/// </summary>
		private void SetbcuStruct(
			  ref TraceTreeForm.ttrce	tC)
		{
			// A negative RecordId means the record is already swapped, so a message is shown and
			// tC is left unchanged.
			if (tC.RecordId < 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(34219));
				return;
			}
			ttrce					twk;
			twk					= new ttrce();
			// twk is a copy of the original values, because struct assignment copies. Each swapped
			// field reads from it rather than from the half-rewritten tC.
			twk					= tC;
			tC.RecordId			= -twk.RecordId;
			tC.POrder			= twk.iPOrder;
			tC.OyaCode			= twk.Code;
			tC.OyaName			= twk.Name;
			tC.BranchNo			= twk.ChildBranchNo;
			tC.SubNo			= twk.ChildSubNo;
			tC.iPOrder			= twk.POrder;
			tC.ChildBranchNo	= twk.BranchNo;
			tC.ChildSubNo		= twk.SubNo;
			tC.Code				= twk.OyaCode;
			tC.Name				= twk.OyaName;
		}
		/// <summary>
		/// Label built from the parent side. Forward trees use it for the root, and reverse trees
		/// use it for every node below the root.
		/// </summary>
		private string setLabel(TraceTreeForm.ttrce				tR)
		{
			return tR.OyaName + " "
			     + tR.OyaCode + " "
			     + tR.POrder + " "
			     + tR.BranchNo.ToString() + " "
				 + tR.SubNo.ToString();
		}

		/// <summary>
		/// Label built from the child side. Forward trees use it for every node below the root, and
		/// reverse trees use it for the root.
		/// </summary>
		private string setChildLabel(TraceTreeForm.ttrce				tR)
		{
			return tR.Name + " "
				 + tR.Code + " "
				 + tR.iPOrder + " "
				 + tR.ChildBranchNo.ToString() + " "
				 + tR.ChildSubNo.ToString();
		}

		/// <summary>
		/// Adds, under TN, every row whose parent keys equal the given child keys and whose OYACODE
		/// equals the given code, then recurses into each added node with that row's own child keys
		/// and Code. The query also carries TN's RID and a MakeNotKubu filter. TN.Tag must hold a
		/// ttrce, or the cast throws.
		/// </summary>
		public void SonsMakeTrVw(
			  TreeNode		TN
			, string		iPOrder
			, int			iEda
			, int			iBun
			, string		OyaCode
			)
		{
			// Each recursion level opens its own reader, so deeper calls do not move this level's
			// cursor.
			AlneNix.TrceTable	dbf	= new AlneNix.TrceTable();
			TreeNode			atn		= null;

			if (dbf.GetSQL("select "
						 + traceColumns
						 + " from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakePOrderEBStr(iPOrder, iEda, iBun)
			             + " and OYACODE=" + SqlHelper.MojiIns(OyaCode)
						 + " and RID<>" + UiMessages.ConvS(((ttrce)TN.Tag).RecordId.ToString()
							 + " and " + SqlHelper.MakeNotKubu("S,V,X,S,V,X", ""))
							   )
			   )
			{
				// GetSQL returned true, so the first row is processed before Next is called. Next
				// returning false ends the loop.
				do
				{
					ttrce				tC;
					SetbcuStruct(dbf, out tC);
					atn		= TN.Nodes.Add(setChildLabel(tC));
					atn.ToolTipText	= dbf.Name;
					atn.Tag	= tC;
					SonsMakeTrVw(atn
								, dbf.iPOrder, dbf.iEda, dbf.iBun
								, dbf.Code
			                     );
				} while(dbf.Next());
			}
		}

		/// <summary>
		/// Clears the tree and builds a forward tree. The root is labeled from the first matching
		/// row's parent side, and every matching row, including that first one, becomes a child
		/// that SonsMakeTrVw then expands. Exceptions are shown through Err.Show instead of being
		/// passed on.
		/// </summary>
		public void StartMakeTrVw(
			  string		POrder
			, string		PEda
			, string		Bun
			, string		OyaCode	= ""
			, string		Code	= ""
			)
		{
			try
			{
				AlneNix.TrceTable	dbf	= new AlneNix.TrceTable();
				TreeNode			atn	= null;

				TrVw.Nodes.Clear();

				string	wCode	= "";
				if (AlneNix.TextExtensions.isNotNull(OyaCode))
				{
					wCode	= " and OYACODE=" + SqlHelper.MojiIns(OyaCode);
				}

				// With Code "X1" and OyaCode "X1", the filter becomes the OYACODE test plus
				// CODE=OYACODE. Any other pair, including an empty Code, gives CODE<>OYACODE.
				if (AlneNix.TextExtensions.isNotNull(Code) 
				&&	Code == OyaCode)
				{
					wCode	+= " and CODE=OYACODE";
				}
				else
				{
					wCode	+= " and CODE<>OYACODE";
				}

				// Ranks each matching row: DATANUM 0 for jSeikiKubu or jExceptKubu, 2 for
				// SeikiKubu or ExceptKubu, and 1 otherwise.
				string	uSQL 	= "select RID,"
								+ "(case when "
								+ "AKUBU in(" + AlneNix.AppGlobals.jSeikiKubu + "," + AlneNix.AppGlobals.jExceptKubu + ") then "
								+ "0 when AKUBU in(" + AlneNix.AppGlobals.SeikiKubu + "," + AlneNix.AppGlobals.ExceptKubu + ") then 2 else 1 end) as DATANUM\r\n"
								+ " from " + AlneNix.AppStartup.TrceTbl + "\r\n"
								+ " where " + SqlHelper.MakePOrderEBStr(POrder, UiMessages.ConvI(PEda), UiMessages.ConvI(Bun))
								+ wCode;

				// Keeps only the rows whose DATANUM equals the smallest rank among the matches. If
				// the matches rank 1 and 2, only the rank-1 rows build the tree.
				if (dbf.GetSQL("select "
							 + traceColumns + "\r\n"
							 + " from " + AlneNix.AppStartup.TrceTbl + "\r\n"
							 + "where RID in("
							 + "Select RID from (" + uSQL + ") t \r\n"
							 + "where DATANUM=(Select min(DATANUM) from (" + uSQL + ") t2 ))"
							 ))
				{
					ttrce					tC;
					SetbcuStruct(dbf, out tC);
					atn		= TrVw.Nodes.Add(setLabel(tC));
					atn.Tag	= tC;
					do
					{
						SetbcuStruct(dbf, out tC);
						TreeNode	atnChild	= atn.Nodes.Add(setChildLabel(tC));
						atnChild.Tag	= tC;
						SonsMakeTrVw(atnChild,
										  dbf.iPOrder, dbf.iEda, dbf.iBun,
										  dbf.Code
						                  );
					} while(dbf.Next());
					TrVw.ExpandAll();
				}

				// Sets the toggle button to cClose, matching the expanded tree.
				BtnTreeOpen.Text	= AlneNix.AppGlobals.cClose;
			}
			catch(Exception ex)
			{
				AlneNix.AppStartup.Err.Show(MessageTranslator.TransMsg(29304), ex);
			}
		}

		/// <summary>
		/// Reverse counterpart of SonsMakeTrVw. It adds, under TN, every row whose child keys match
		/// MakeIPOrderEBStr on the given keys, optionally with CODE equal to Code, and skips RIDs
		/// in parentRidList. Then it recurses with each row's parent keys and OyaCode.
		/// </summary>
		public void SonsMakeGyakuTrVw(
			  TreeNode		TN
			, string		POrder
			, int			PEda
			, int			Bun
			, List<string>	parentRidList
			, string		Code	= "")
		{
			AlneNix.TrceTable	dbf	= new AlneNix.TrceTable();
			TreeNode			atn		= null;

			string	wCode	= "";
			if (AlneNix.TextExtensions.isNotNull(Code))
			{
				wCode	= " and CODE=" + SqlHelper.MojiIns(Code);
			}

			string	srid	= "";
			// A null or empty list adds no RID filter.
			if ( parentRidList != null && 0 < parentRidList.Count )
			{
				srid	= " and RID not in(" + AlneNix.TextExtensions.CommaText(parentRidList) + ")";
			}

			if (dbf.GetSQL("select "
						 + traceColumns
						 + " from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakeIPOrderEBStr(POrder, PEda, Bun)
						 + srid + wCode
						 ))
			{
				// Collects the RIDs of every row at this level before the loop. Every deeper call
				// then skips those rows. The list replaces the incoming one rather than adding to
				// it, so only the level directly above is excluded.
				List<string>	ChildParentRidList	= dbf.Table.AsEnumerable().Select(x	=>	this.getRID(x)).ToList();
				do
				{
					ttrce					tC;
					SetbcuStruct(dbf, out tC);
					atn		= TN.Nodes.Add(setLabel(tC));
					atn.ToolTipText	= dbf.Name;
					atn.Tag	= tC;
					SonsMakeGyakuTrVw(atn
								, dbf.POrder, dbf.ProcessBranch, dbf.Portion
								, ChildParentRidList
								, dbf.OyaCode
			                     );
				} while(dbf.Next());
			}
		}

		/// <summary>
		/// Clears the tree and builds a reverse tree for the given child keys, whose text branch
		/// and sub values are converted with ConvI. The root is labeled from the first row's child
		/// side, and each row hangs under it, labeled by its parent side.
		/// </summary>
		public void StartMakeGyakuTrVw(
			  string		iPOrder
			, string		iEda
			, string		iBun
			)
		{
			try
			{
				AlneNix.TrceTable	dbf	= new AlneNix.TrceTable();
				TreeNode			atn		= null;

				TrVw.Nodes.Clear();

				if (dbf.GetSQL("select "
							 + traceColumns
						 + " from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakeIPOrderEBStr(iPOrder, UiMessages.ConvI(iEda), UiMessages.ConvI(iBun))
							   ))
				{
					// RIDs of the starting rows, passed down so that the first recursion level
					// skips them.
					List<string>	ParentRidList	= dbf.Table.AsEnumerable().Select(x	=>	this.getChildRID(x)).ToList();

					ttrce					tC;
					SetbcuStruct(dbf, out tC);
					atn		= TrVw.Nodes.Add(setChildLabel(tC));
					atn.Tag	= tC;
					do
					{
						SetbcuStruct(dbf, out tC);
						TreeNode	atnChild	= atn.Nodes.Add(setLabel(tC));
						atnChild.Tag	= tC;
						SonsMakeGyakuTrVw(atnChild
									, dbf.POrder, dbf.ProcessBranch, dbf.Portion
									, ParentRidList
							        , dbf.OyaCode
				                     );
					} while(dbf.Next());
					TrVw.ExpandAll();
				}

				BtnTreeOpen.Text	= AlneNix.AppGlobals.cClose;
			}
			catch(Exception ex)
			{
				AlneNix.AppStartup.Err.Show(MessageTranslator.TransMsg(29304), ex);
			}
		}

		/// <summary>
		/// Shared handler for both expand buttons. It resets the left/right state, clears the tree,
		/// takes the direction from the sender, and builds the tree from the edit boxes.
		/// </summary>
		public void BtnTenkai_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				if (BtnLeftRightLeft.Text == AlneNix.AppGlobals.YoseMigiHe)
				{
					On_BtnLRLeft_Click(sender, e);
				}

				if (TrVw.Nodes.Count > 0)
				{
					TrVw.Nodes.Clear();
				}

				// Any sender other than BtnSeitenkai00, including BtnGyakutenkai00, selects
				// reverse mode. This is set before the input check, so it changes even when no
				// tree is built.
				isForward	= (sender == BtnSeitenkai00);

				// A blank start point, or one equal to cnstCode, shows a message instead of
				// building a tree.
				if (AlneNix.TextExtensions.isNotNull(EditTree00.Text.Trim())
				&&	EditTree00.Text != AlneNix.AppGlobals.cnstCode)
				{
					string	Code	= "";
					// The Code filter comes from the Tag that SetTeiro, BtnV_Click,
					// SonsMakeTrvwTeiro or BtnKonkai_Click last stored. Without a Tag it stays
					// empty, which selects CODE<>OYACODE in StartMakeTrVw.
					if (EditTree00.Tag != null)
					{
						Code	= ((ttrce)EditTree00.Tag).Code;
					}
					if (isForward)
					{
						StartMakeTrVw(EditTree00.Text, EditEda.Text, EditBun.Text, EditOyaCode.Text, Code);
					}
					else
					{
						StartMakeGyakuTrVw(EditTree00.Text, EditEda.Text, EditBun.Text);
					}
					TrVw.ExpandAll();
					BtnTreeOpen.Text	= AlneNix.AppGlobals.cClose;

					// In forward mode with BtnKousei00 checked, the active grid is queried again
					// after the tree is built.
					if (BtnKousei00.Checked && isForward)
					{
						DoSQL(ActiveDh, sender);
					}
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(34220));
				}
			}
			catch(Exception ex)
			{
				AlneNix.AppStartup.Err.Show(MessageTranslator.TransMsg(30651), ex);
			}
		}

		/// <summary>
		/// Moves the grid to the record with tR's RID, then re-reads the start point from the
		/// grid's current row; only tR's RecordId is used. If the RID is not found, the current row
		/// stays where it was and is used instead. In forward mode the record is converted with
		/// AbsPOrderToChild before the edit boxes and Tag are written.
		/// </summary>
		private void SonsMakeTrvwTeiro(TraceTreeForm.ttrce tR)
		{
			try
			{
				int	mairow	= MainDh.bSrc.Find("RID", tR.RecordId);
				if (mairow >= 0)
				{
					MainDh.bSrc.Position	= mairow;
				}
				SetbcuStruct(MainData, out tR);
				if (isForward)
				{
					tR	= AbsPOrderToChild(tR);
				}
				EditTree00.Text		= tR.POrder;
				EditEda.Text		= tR.BranchNo.ToString();
				EditBun.Text		= tR.SubNo.ToString();
				EditOyaCode.Text	= tR.OyaCode.ToString();
				EditTree00.Tag		= tR;
			}
			catch(Exception ex)
			{
				AlneNix.AppStartup.Err.Show(MessageTranslator.TransMsg(34221), ex);
			}
		}

		/// <summary>
		/// Selecting any node, the root included, makes its record the current grid row and the new
		/// start point.
		/// </summary>
		private void TrVw_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (TrVw.SelectedNode.Tag != null)
			{
				SonsMakeTrvwTeiro((TraceTreeForm.ttrce)TrVw.SelectedNode.Tag);
			}
		}

		/// <summary>
		/// Finds the row whose child keys equal tC's parent keys and whose CODE equals tC's parent
		/// code, which is the row one level up. If there is none, tC is returned unchanged.
		/// </summary>
		private TraceTreeForm.ttrce AbsPOrderToParent(TraceTreeForm.ttrce tC)
		{
			if (traceLookup.GetSQL("select "
						 +	traceColumns + " "
						 + "from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakeIPOrderEBStr(tC.POrder, tC.BranchNo, tC.SubNo)
						 + " and CODE=" + SqlHelper.MojiIns(tC.OyaCode)))
			{
				SetbcuStruct(traceLookup, out tC);
			}
			return tC;
		}

		/// <summary>
		/// Finds the first row whose parent keys equal tC's child keys. If there is none, tC's own
		/// sides are swapped instead, which negates its RecordId.
		/// </summary>
		private TraceTreeForm.ttrce AbsPOrderToChild(TraceTreeForm.ttrce tC)
		{
			if (traceLookup.GetSQL("select "
						 +	traceColumns + " "
						 + "from " + AlneNix.AppStartup.TrceTbl + " "
						 + "where "
						 + SqlHelper.MakePOrderEBStr(tC.iPOrder, tC.ChildBranchNo, tC.ChildSubNo)))
			{
				SetbcuStruct(traceLookup, out tC);
			}
			else
			{
				SetbcuStruct(ref tC);
			}

			return tC;
		}
		/// <summary>
		/// Works only when a tree exists and EditTree00.Tag holds a boxed ttrce. Forward mode moves
		/// the start point to the parent row; reverse mode moves it to the child row and shows its
		/// child keys. The expand button for the current direction is then clicked.
		/// </summary>
		private void BtnKonkai_Click(object sender, System.EventArgs e)
		{
			if (TrVw.TopNode != null && EditTree00.Tag is ttrce)
			{
				ttrce				tC = (ttrce)EditTree00.Tag;
				if (isForward)
				{
					tC					= AbsPOrderToParent(tC);
					EditTree00.Text		= tC.POrder;
					EditEda.Text		= tC.BranchNo.ToString();
					EditBun.Text		= tC.SubNo.ToString();
					EditOyaCode.Text	= tC.OyaCode.ToString();
					EditTree00.Tag		= tC;
					ClickInvoker.Click(BtnSeitenkai00, true);
				}
				else
				{
					tC				= AbsPOrderToChild(tC);
					EditTree00.Text		= tC.iPOrder;
					EditEda.Text		= tC.ChildBranchNo.ToString();
					EditBun.Text		= tC.ChildSubNo.ToString();
					EditOyaCode.Text	= tC.OyaCode.ToString();
					EditTree00.Tag		= tC;
					ClickInvoker.Click(BtnGyakutenkai00, true);
				}
			}
		}

		/// <summary>
		/// Uses the button text as state: cOpen expands the tree and switches the text to cClose,
		/// and any other text collapses it and switches to cOpen.
		/// </summary>
		private void BtnTreeOpen_Click(object sender, System.EventArgs e)
		{
			if (BtnTreeOpen.Text == AppGlobals.cOpen)
			{
				ClickInvoker.OpenTreeView(TrVw);
				BtnTreeOpen.Text	= AlneNix.AppGlobals.cClose;
			}
			else
			{
				ClickInvoker.CloseTreeView(TrVw);
				BtnTreeOpen.Text	= AlneNix.AppGlobals.cOpen;
			}
		}

		/// <summary>
		/// Overridden with an empty body, so this form's debug button runs no work of its own.
		/// </summary>
		public override void On_DebBtn_Click(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Returns the default start date for a rebuild. An empty value gives "". Otherwise
		/// CalcYYMMDD shifts the date by the day count MaxDay gives for its first six characters.
		/// If the stored build date is later than Today19S by string comparison, Today19S is
		/// returned instead.
		/// </summary>
		public string SetTrceKonkai(string dZenkai)
		{
			if (AlneNix.TextExtensions.isNull(dZenkai))
			{
				return "";
			}
			string	wkDate	= dZenkai;
			int		wMax	= UiMessages.MaxDay(AlneNix.TextExtensions.Substr(dZenkai, 0, 6));
			wkDate	= UiMessages.CalcYYMMDD(dZenkai, wMax, "");
			if (string.Compare(SystemSettings.MakeTrceDate, AppGlobals.Today19S) > 0)
			{
				wkDate	= AppGlobals.Today19S;
			}
			return wkDate;
		}

		/// <summary>
		/// Rebuilds the trace table from a user-chosen date. It validates the date, warns about
		/// source rows that meet the IPORDER and JITU0 conditions, deletes trace rows from that
		/// date onward, and refills them from HAct, from RAct joined with LnkA, and from PAct. All
		/// of this runs inside one transaction, which is rolled back on any exception.
		/// </summary>
		private void BtnSakusei_Click(System.Object sender, System.EventArgs e)
		{
			string							wDATE		= "";
			AlneNix.TTrceRc					wREC		= new AlneNix.TTrceRc();
			int								wk			= 0;
			AlneNix.ActTable					wACT		= new AlneNix.ActTable();
			AlneNix.ActTable					wACTKeys	= new AlneNix.ActTable();
			AlneNix.ActTable2					LNK			= new AlneNix.ActTable2();
			AlneNix.RActTable					wRAC		= new AlneNix.RActTable();
			AlneNix.RActTable					wRACKeys	= new AlneNix.RActTable();
			AlneNix.PActBusiness				wPAC		= new AlneNix.PActBusiness();
			AlneNix.PActBusiness				wPACKeys	= new AlneNix.PActBusiness();
			AlneNix.PActBusiness				POR			= new AlneNix.PActBusiness();
			AlneNix.TrceTable					trceDH		= new AlneNix.TrceTable();
			int								HaCnt		= 0;
			int								ErrCnt		= 0;
			int								OutCnt		= 0;
			int								HxCnt		= 0;
			int								DelCNT		= 0;

			// The input defaults to SetTrceKonkai of the last build date, and the label shows that
			// last date, or a translated text when none is stored.
			wDATE	= SetTrceKonkai(SystemSettings.MakeTrceDate);
			string	wFDATE	= SystemSettings.MakeTrceDate;
			if (AlneNix.TextExtensions.isNull(wFDATE))
			{
				wFDATE		= MessageTranslator.TransMsg(14598);
			}
			wFDATE	= "(" + MessageTranslator.TransMsg(10372) + " : " + wFDATE + ")";
			string	Msg	= MessageTranslator.TransMsg(34222) + "\r\n"
						+ MessageTranslator.TransMsg(34223) + "\r\n"
						+ MessageTranslator.TransMsg(34224);
			AlneNix.TResultRc[]	RCs	= null;
			if (UiMessages.InputQuery(MessageTranslator.TransMsg(34225), "", new AlneNix.DialogButton[] { AlneNix.DialogButton.OK, AlneNix.DialogButton.Cancel },
			   "", MessageTranslator.TransMsg(9734), wDATE, AlneNix.TIQType.Txt,
			   "", wFDATE, "", AlneNix.TIQType.Lbl,
			   "", Msg, "", TIQType.Lbl, out RCs) != DialogButton.OK)
			{
				return;
			}
			// RCs[0] is the only input field, the date box; the other two fields are labels.
			wDATE	= RCs[0].ResultStr;

			// Adds extra fields to a record by source key. With "S", a matching LNK row supplies
			// department, vendor, prices, times, lot, dates and a note cut to 1000 characters.
			// With "P", the matching PAct row supplies the dates and lot. With any other key, the
			// record comes back unchanged.
			System.Func<AlneNix.TTrceRc, string, AlneNix.TTrceRc>	wSet	= (rec, Key)	=>	{
												if (Key == "S" && LNK.FindPOrderEdaKBanBun(rec.iPOrder, rec.iEda, 0, rec.iBun))
												{
													rec.Bumo			= LNK.Bumo;
													rec.BumoName		= SqlHelper.GetBumoName(rec.Bumo);
													rec.Vendor			= LNK.Vendor;
													rec.VendorName		= SqlHelper.GetBumoName(rec.Vendor);
													rec.VCode			= LNK.VCode;
													rec.APrice			= LNK.APrice;
													rec.ADTime			= LNK.ADTime;
													rec.ATime			= LNK.ATime;
													rec.LotName			= LNK.LotName;
													rec.SFDate			= LNK.FDate;
													rec.GDate			= LNK.GDate;
													rec.Note			= UiMessages.CutStr(LNK.Note, 1000);
												}
												else if (Key == "P")
												{
													string	Stw	= "Select * from " + AlneNix.AppStartup.PActTbl
																+ " where PORDER=" + SqlHelper.MojiIns(rec.iPOrder)
																+ " and PEDA=" + rec.iEda.ToString()
																+ " and CODE=" + SqlHelper.MojiIns(rec.Code)
																+ " and BUN=" + rec.iBun.ToString();
													if (POR.GetSQL(Stw))
													{
														rec.SFDate	= POR.FDate;
														rec.GDate	= POR.GDate;
														rec.LotName	= POR.LotName;
													}
												}
												return rec;
											};

			//HActソース作成
			System.Action<AlneNix.DataRowEditor, int>	wAdd	= (trRec, Dno) =>	{
															wREC.Clear();//全部クリア
															wREC.RID 		= CommonLib.GetSetLastID_fromCont(AlneNix.AppStartup.TrceTbl);
															if (Dno==1)
															{
																wREC.POrder		= trRec.POrder			;
																wREC.PEda		= trRec.ProcessBranch	;
																wREC.Bun		= trRec.Portion			;
																wREC.OyaCode	= trRec.OyaCode			;
																wREC.iPOrder	= trRec.iPOrder			;
																// An empty iPOrder is replaced with
																// "NotExistsPORDER", so the column is never left
																// empty.
																if( AlneNix.TextExtensions.isNull( wREC.iPOrder ) ){
																	wREC.iPOrder	= "NotExistsPORDER";
																}
																wREC.iEda		= trRec.iEda			;
																wREC.iBun		= trRec.iBun			;
																wREC.HPrice		= trRec.HPrice			;
																wREC.Nouba		= ""; 
																wREC.OyaLotName = SqlHelper.GetStr("Select LOTNAME from "
																+ AppStartup.SActTbl
																+ " where "
																+ SqlHelper.MakePOrderEKB1Str(wREC.POrder, wREC.PEda, 0, wREC.Bun, ""));
															}
															else
															{
																wREC.POrder		= trRec.SOrder			;
																wREC.PEda		= trRec.SlipNumber		;
																wREC.Bun		= trRec.Portion			;
																wREC.OyaCode	= trRec.Code			;
																wREC.iPOrder	= trRec.iPOrder			;
																if( AlneNix.TextExtensions.isNull( wREC.iPOrder ) ){
																	wREC.iPOrder	= "NotExistsPORDER";
																}
																wREC.iEda		= trRec.iEda			;
																wREC.iBun		= trRec.iBun			;
																wREC.HPrice		= trRec.APrice			;
																wREC.Nouba		= trRec.Nouba			;
																wREC.LotName	= trRec.LotName			;
																wREC.NoubaName	= SqlHelper.GetStr("select CNAME from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(wREC.Nouba));
															}
															if( AlneNix.TextExtensions.isNotNull(wREC.OyaCode) ){
																wREC.OyaName	= SqlHelper.GetName(wREC.OyaCode);
															}
															wREC.Code		= trRec.Code				;
															wREC.Name		= SqlHelper.GetName(wREC.Code);
															wREC.Hokan		= trRec.Hokan				;
															wREC.HokanName	= SqlHelper.GetBumoName(wREC.Hokan);
															wREC.AKubu		= trRec.AccountClass		;
															wREC.AKubu2		= trRec.AccountClass2		;
															wREC.Jitu		= trRec.UnitPrice			;
															wREC.Jitu0		= trRec.OriginalUnitPrice	;
															// A zero Jitu0 changes POrder to "NoUse" after the
															// other fields are filled.
															if( wREC.Jitu0 == 0 ){
																wREC.POrder		= "NoUse"			;
															}
															wREC.IDate		= trRec.IDate		;
															wREC.FDate		= trRec.FDate		;
															wREC.InputDate	= SqlHelper.TodayInputDate(false, false);
															// A fresh LNK is created for each record because
															// wSet reads it, and it is freed after the insert.
															LNK				= new ActTable2();
															wREC			= wSet(wREC, trRec.fromPS);
															if (trceDH.Insert(wREC))
															{
																HxCnt++;
																HaCnt++;
															}
															else
															{
																ErrCnt++;
															}
															LNK.Free();
														};

			//PActソース作成
			System.Action<AlneNix.PActBusiness>	wAdd2	= (trRec) =>	{
													wREC.Clear();
													wREC.RID 		= CommonLib.GetSetLastID_fromCont(AlneNix.AppStartup.TrceTbl);
													wREC.POrder		= trRec.POrder		;
													wREC.PEda		= 0					;
													wREC.Bun		= trRec.Portion		;
													wREC.OyaCode	= trRec.Code		;
													wREC.iPOrder	= trRec.iPOrder		;
													if( AlneNix.TextExtensions.isNull( wREC.iPOrder ) ){
														wREC.iPOrder	= "NotExistsPORDER";
													}
													wREC.iEda		= trRec.iEda		;
													wREC.iBun		= trRec.iBun		;
													wREC.HPrice		= trRec.HPrice		;
													wREC.Nouba		= ""				; 
													wREC.OyaName	= SqlHelper.GetName(wREC.OyaCode)	;
													wREC.Code		= trRec.Code		;
													wREC.Name		= SqlHelper.GetName(wREC.Code)		;
													wREC.Hokan		= trRec.Moto		;
													wREC.HokanName	= SqlHelper.GetBumoName(wREC.Hokan)	;
													wREC.Nouba		= trRec.Hokan		;
													wREC.NoubaName	= SqlHelper.GetBumoName(wREC.Nouba)	;
													wREC.AKubu		= trRec.Kubu.ToLower()		;
													wREC.AKubu2		= ""				;
													wREC.Jitu		= trRec.OriginalUnitPrice	;
													wREC.Jitu0		= trRec.OriginalUnitPrice	;
													if( wREC.Jitu0 == 0 ){
														wREC.POrder		= "NoUse"			;
													}
													wREC.IDate		= trRec.FDate		;
													wREC.FDate		= trRec.FDate		;
													wREC.OyaLotName = trRec.LotName		;
													wREC.InputDate	= SqlHelper.TodayInputDate(false, false);
													LNK				= new ActTable2();
													wREC			= wSet(wREC, trRec.fromPS);
													if (trceDH.Insert(wREC))
													{
														HxCnt++;
														HaCnt++;
													}
													else
													{
														ErrCnt++;
													}
													LNK.Free();
												};

			// A non-empty date shorter than six characters is rejected before any formatting.
			if (wDATE.Length < 6 && AlneNix.TextExtensions.isNotNull(wDATE))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(34226));
				return;
			}
			if (AlneNix.TextExtensions.isNotNull(wDATE))
			{
				wDATE	= UiMessages.SetDateFormat(wDATE);
			}
			if (UiMessages.IsDate(wDATE, true, false) == false)
			{
				return;
			}
			// An empty date becomes "000000000", so the FDATE>= conditions match every row and the
			// whole table is rebuilt.
			if (AlneNix.TextExtensions.isNull(wDATE))
			{
				wDATE	= "000000000";
			}

			if (!UiMessages.MsgDbl(wDATE + MessageTranslator.TransMsg(34227) + "\r\n"
								   + MessageTranslator.TransMsg(34228) + "\r\n"
								   + MessageTranslator.TransMsg(19920) + "\r\n\r\n"
								   + MessageTranslator.TransMsg(19921) + "\r\n"
								   + MessageTranslator.TransMsg(34229)
			, null))
			{
				return;
			}

			string	krmd	= "";
			// Counts HAct rows in the range, excluding AKUBU "A", that meet the IPORDER condition
			// and have JITU0>0. Each non-zero count adds one line to the warning.
			DelCNT	= SqlHelper.GetInt("select"
						  + " Count(1)"
						  + " from "	+ AppStartup.HActTbl
						  + " where"	+ " FDATE>=" + SqlHelper.MojiIns(wDATE)
						  + " and DORIREKIKO in(1,2) "
						  + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("AKUBU", SqlHelper.MojiIns("A"))
		    			  + " and " + SqlHelper.IsNull("IPORDER", false)
		    			  + " and JITU0>0");
			if (DelCNT > 0)
			{
				krmd	+= "\r\n  " + MessageTranslator.TransMsg(19923) + " (" + DelCNT.ToString() + MessageTranslator.TransMsg(385) + ")";
			}

			// The same count for RAct rows joined with LnkA, excluding AKUBU "X" and the pair
			// AKUBU "A" with AKUBU2 "X", which are the exclusions the rebuild uses.
			DelCNT	= SqlHelper.GetInt("select"
						  + " Count(1)"
						  + " from "	+ AppStartup.LnkATbl + " l"
						  + " left join "	+ AppStartup.RActTbl + " r"
						  + " on l.SORDER=r.SORDER"
						  + " and l.SEDA=r.SEDA"
						  + " and l.BUN=r.BUN"
						  + " where r.FDATE>=" + SqlHelper.MojiIns(wDATE)
						  + " and DORIREKIKO in(1,2) "
						  + " and (not((r.AKUBU=" + SqlHelper.MojiIns("X") + ")or"
		    			  + "(r.AKUBU=" + SqlHelper.MojiIns("A") + " and r.AKUBU2=" + SqlHelper.MojiIns("X") + ")))"
		    			  + " and " + SqlHelper.IsNull("l.IPORDER", false)
		    			  + " and l.JITU0>0");
			if (DelCNT > 0)
			{
				krmd	+= "\r\n  " + MessageTranslator.TransMsg(44638) + " (" + DelCNT.ToString() + MessageTranslator.TransMsg(385) + ")";
			}

			DelCNT	= SqlHelper.GetInt("select"
						  + " Count(1)"
						  + " from "	+ AppStartup.PActTbl
						  + " where"	+ " FDATE>=" + SqlHelper.MojiIns(wDATE)
						  + " and DORIREKIKO=1 "
		    			  + " and " + SqlHelper.IsNull("IPORDER", false)
		    			  + " and JITU0>0");
			if (DelCNT > 0)
			{
				krmd	+= "\r\n  " + MessageTranslator.TransMsg(14182) + " (" + DelCNT.ToString() + MessageTranslator.TransMsg(385) + ")";
			}

			if (AlneNix.TextExtensions.isNotNull(krmd))
			{
				krmd	= MessageTranslator.TransMsg(19924) + "\r\n" + MessageTranslator.TransMsg(19925)
							+ "\r\n\r\n<" + MessageTranslator.TransMsg(19926) + ">"
				            + krmd
				            + "\r\n\r\n" + MessageTranslator.TransMsg(19927)
							+ "\r\n" + MessageTranslator.TransMsg(19928)
							+ "\r\n" + MessageTranslator.TransMsg(19929)
				            +"\r\n\r\n" + MessageTranslator.TransMsg(93);
			}

			// Stops when the user cancels after the warning. Without a warning, the run goes on.
			if (AlneNix.TextExtensions.isNotNull(krmd)
			&&	UiMessages.JobCancel(krmd, null))
			{
				return;
			}

			trceDH		= new TrceTable();
			trceDH.Open();
			try
			{
				// When DoingCancel reports a conflicting job, the method returns before the
				// transaction begins; the finally block still runs.
				if (UiMessages.DoingCancel(AlneNix.AppGlobals.DoingAll, AppGlobals.DoingType.dtMakeTrce, false, false))
				{
					return;
				}
				UiMessages.DoingSet(AppGlobals.DoingType.dtMakeTrce, false);
				//トランザクション開始
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(34225), true);

				AppStartup.Counter.Start("Delete...", 0, "", true);

				// Only trace rows with FDATE on or after the date are deleted, so older trace rows
				// survive a partial rebuild.
				SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.TrceTbl + " where FDATE>=" + SqlHelper.MojiIns(wDATE));

				wACT			= new AlneNix.ActTable();
				wACTKeys		= new AlneNix.ActTable();
				wk		= 0;
				ErrCnt	= 0;
				HaCnt	= 0;
				OutCnt	= 0;
				// Reads only the keys first, so that wk gives the progress counter its total, then
				// loads each full row by AID.
				if (wACTKeys.GetSQL("select AID from " + AlneNix.AppStartup.HActTbl
				  + " where" + " FDATE>=" + SqlHelper.MojiIns(wDATE) 
				  + " and DORIREKIKO in(1,2) "
				  + " Order By AID"
							   ))
				{
					wk	= wACTKeys.RecordCount;
					AppStartup.Counter.Start("HAct...", wk, "", true);
					do
					{
						AppStartup.Counter.Count();
						if (wACT.GetSQL("Select * from " + AlneNix.AppStartup.HActTbl + " where AID=" + wACTKeys.AccountId.ToString()))
						{
							// Rows with AccountClass "A" are skipped; a key whose row cannot be
							// loaded adds one to ErrCnt.
							if (wACT.AccountClass != "A")
							{
								wAdd(wACT, 1);
							}
						}
						else
						{
							ErrCnt++;
						}
					} while(wACTKeys.Next());
				}

				wACT.Free();
				wACTKeys.Free();

				if (wk > 0)
				{
					AppStartup.Log.Write(1,
						MessageTranslator.TransMsg(19930) + "  "
						+ MessageTranslator.TransMsg(19931) + wk.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(19932) + HaCnt.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(20637) + OutCnt.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(2136) + ErrCnt.ToString() + MessageTranslator.TransMsg(385), true);
				}

				//出荷作成

				wRAC		= new RActTable();
				wRACKeys	= new RActTable();
				wk	= 0;
				ErrCnt	= 0;
				HaCnt	= 0;
				OutCnt	= 0;
				if (wRACKeys.GetSQL("select SORDER,SEDA,BUN from "
				+ AlneNix.AppStartup.RActTbl  + " where"	+ " FDATE>=" + SqlHelper.MojiIns(wDATE)
				+ " and (not((AKUBU=" + SqlHelper.MojiIns("X") + ")or"
		    	+ "(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("X") + ")))"
				+ " and DORIREKIKO in(1,2) "
				+ " Order By SORDER,SEDA,BUN"))
				{
					wk	= wRACKeys.RecordCount;
					AppStartup.Counter.Start("RAct...", wk, "", true);
					do
					{
						AppStartup.Counter.Count();
						// The join can return several LnkA rows per RAct key, and each one that is
						// not "A" becomes its own trace record.
						if (wRAC.GetSQL("Select l.*,r.* from " + AppStartup.RActTbl + " r,"  + AppStartup.LnkATbl 
                         + " l where r.SORDER=l.SORDER"
                         + " and r.SEDA=l.SEDA"
                         + " and r.BUN=l.BUN"
                         + " and r.SORDER=" + SqlHelper.MojiIns(wRACKeys.SOrder)
                         + " and r.SEDA=" + wRACKeys.SlipNumber.ToString()
                         + " and r.BUN=" + wRACKeys.Portion.ToString()))
						{
							do
							{
								if (wRAC.AccountClass != "A")
								{
									wAdd(wRAC, 2);
								}
							} while (wRAC.Next());
						}
						else
						{
							ErrCnt++;
						}
					} while(wRACKeys.Next());
				}

				wRAC.Free();
				wRACKeys.Free();

				if (wk > 0)
				{
					AppStartup.Log.Write(1,
						MessageTranslator.TransMsg(19933) + "  "
						+ MessageTranslator.TransMsg(19934) + wk.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(19932) + HaCnt.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(20637) + OutCnt.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(2136) + ErrCnt.ToString() + MessageTranslator.TransMsg(385), true);
				}

				//製番作成
				wPAC		= new PActBusiness();
				wPACKeys	= new PActBusiness();
				wk	= 0;
				ErrCnt	= 0;
				HaCnt	= 0;
				if (wPACKeys.GetSQL("select PORDER,BUN from " + AlneNix.AppStartup.PActTbl  
				+ " where FDATE>=" + SqlHelper.MojiIns(wDATE)
				+ " and DORIREKIKO=1 "
				   ))
				{
					wk	= wPACKeys.RecordCount;
					AppStartup.Counter.Start("PAct...", wk, "", true);
					do
					{
						AppStartup.Counter.Count();
						if (wPAC.GetSQL("Select * from "
						+ AlneNix.AppStartup.PActTbl + " where"	+ " PORDER=" + SqlHelper.MojiIns(wPACKeys.POrder)
						+ " and BUN=" + wPACKeys.Portion.ToString()
						))
						{
							wAdd2(wPAC);
						}
						else
						{
							ErrCnt++;
						}
					} while(wPACKeys.Next());
				}

				wPAC.Free();
				wPACKeys.Free();

				if (wk > 0)
				{
					AppStartup.Log.Write(1,
						MessageTranslator.TransMsg(19935) + "  "
						+ MessageTranslator.TransMsg(19936) + wk.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(19932) + HaCnt.ToString() + MessageTranslator.TransMsg(15816)
						+ MessageTranslator.TransMsg(2136) + ErrCnt.ToString() + MessageTranslator.TransMsg(385), true);
				}

				// After a full rebuild, the placeholder is replaced with the earliest FDATE in the
				// trace table, so the stored date is a real one.
				if (wDATE == "000000000")
				{
					wDATE	= SqlHelper.GetStr("select Min(FDATE) from " + AlneNix.AppStartup.TrceTbl);
				}
				// Saved before the commit; SetTrceKonkai derives the next default date from it.
				SystemSettings.MakeTrceDate	= wDATE;
				//トランザクションのコミット
				SqlHelper.EndTrans(MessageTranslator.TransMsg(34225));
			}
			catch(Exception ex)
			{
				//トランザクションのロールバック
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(34225), ex);
			}
			finally
			{
				// Runs on success, rollback and early return, releasing the writer, clearing the
				// job flag and stopping the counter.
				trceDH.Free();
				UiMessages.DoingReset(AppGlobals.DoingType.dtMakeTrce, false);
				AppStartup.Counter.Stop();
			}
			// Reloads the main grid after the rebuild, whatever its outcome.
			MainDh.GetSiboriData(true);
			UiMessages.MsgEnd(AlneNix.AppGlobals.EndMsg);
		}

		/// <summary>
		/// Returns the row's RID as text for the exclusion lists. getChildRID below returns the
		/// same column.
		/// </summary>
		private string getRID(DataRow row)
		{
			return UiMessages.ConvS(row["RID"]);
		}

		private string getChildRID(DataRow row)
		{
			return UiMessages.ConvS(row["RID"]);
		}
#endregion

		/// <summary>
		/// Disposes the designer components and then lets the base form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It wires TBtnMakeTrce to BtnSakusei_Click, TrVw selection to
		/// TrVw_AfterSelect, BtnTreeUe to BtnKonkai_Click and BtnTreeOpen to BtnTreeOpen_Click.
		/// BarTreeHeader starts on the form itself until Each_Load moves it into the left panel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceTreeForm));
			this.BarRire = new StatefulToolStrip();
			this.TBtnMakeTrce = new MacroButton();
			this.TrVw = new System.Windows.Forms.TreeView();
			this.BarTreeHeader = new StatefulToolStrip();
			this.EditTreeRire = new TToolStripTextBox();
			this.BtnTreeUe = new MacroButton();
			this.BtnTreeOpen = new MacroButton();
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.BarRire.SuspendLayout();
			this.BarTreeHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// BasePnlLeft
			// 
			this.BasePnlLeft.Controls.Add(this.TrVw);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarRire);
			this.PnlHeader.Size = new System.Drawing.Size(997, 38);
			this.PnlHeader.Controls.SetChildIndex(this.BarRire, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// BarRire
			// 
			this.BarRire._AllUpOnClosing = false;
			this.BarRire.Dock = System.Windows.Forms.DockStyle.None;
			this.BarRire.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.TBtnMakeTrce});
			this.BarRire.Location = new System.Drawing.Point(772, 2);
			this.BarRire.Name = "BarRire";
			this.BarRire.Size = new System.Drawing.Size(139, 25);
			this.BarRire.TabIndex = 25;
			this.BarRire.Text = "BarRire";
			// 
			// TBtnMakeTrce
			// 
			this.TBtnMakeTrce.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.TBtnMakeTrce.ForeColor = System.Drawing.Color.Maroon;
			this.TBtnMakeTrce.Image = ((System.Drawing.Image)(resources.GetObject("TBtnMakeTrce.Image")));
			this.TBtnMakeTrce.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TBtnMakeTrce.Name = "TBtnMakeTrce";
			this.TBtnMakeTrce.Size = new System.Drawing.Size(96, 22);
			this.TBtnMakeTrce.Text = MessageTranslator.TransMsg(34225);
			this.TBtnMakeTrce.ToolTipText = MessageTranslator.TransMsg(37882);
			this.TBtnMakeTrce.Click += new System.EventHandler(this.BtnSakusei_Click);
			// 
			// TrVw
			// 
			this.TrVw.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TrVw.Location = new System.Drawing.Point(0, 0);
			this.TrVw.Name = "TrVw";
			this.TrVw.Size = new System.Drawing.Size(66, 232);
			this.TrVw.TabIndex = 0;
			this.TrVw.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TrVw_AfterSelect);
			// 
			// BarTreeHeader
			// 
			this.BarTreeHeader._AllUpOnClosing = true;
			this.BarTreeHeader.Dock = System.Windows.Forms.DockStyle.None;
			this.BarTreeHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.BarTreeHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.EditTreeRire,
			this.BtnTreeUe,
			this.BtnTreeOpen});
			this.BarTreeHeader.Location = new System.Drawing.Point(46, 283);
			this.BarTreeHeader.Name = "BarTreeHeader";
			this.BarTreeHeader.Size = new System.Drawing.Size(350, 25);
			this.BarTreeHeader.TabIndex = 100;
			// 
			// EditTreeRire
			// 
			this.EditTreeRire.Name = "EditTreeRire";
			this.EditTreeRire.Size = new System.Drawing.Size(150, 25);
			// 
			// BtnTreeUe
			// 
			this.BtnTreeUe.AccessibleName = "";
			this.BtnTreeUe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTreeUe.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeUe.Image")));
			this.BtnTreeUe.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTreeUe.Name = "BtnTreeUe";
			this.BtnTreeUe.Size = new System.Drawing.Size(36, 22);
			this.BtnTreeUe.Text = MessageTranslator.TransMsg(4711);
			this.BtnTreeUe.ToolTipText = MessageTranslator.TransMsg(33502);
			this.BtnTreeUe.Click += new System.EventHandler(this.BtnKonkai_Click);
			// 
			// BtnTreeOpen
			// 
			this.BtnTreeOpen.AccessibleName = "";
			this.BtnTreeOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTreeOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeOpen.Image")));
			this.BtnTreeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTreeOpen.Name = "BtnTreeOpen";
			this.BtnTreeOpen.Size = new System.Drawing.Size(36, 22);
			this.BtnTreeOpen.Text = MessageTranslator.TransMsg(5865);
			this.BtnTreeOpen.ToolTipText = MessageTranslator.TransMsg(34086);
			this.BtnTreeOpen.Click += new System.EventHandler(this.BtnTreeOpen_Click);
			// 
			// TraceTreeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Controls.Add(this.BarTreeHeader);
			this.Name = "QRire";
			this.Text = "QRire";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BarTreeHeader, 0);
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
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.BarRire.ResumeLayout(false);
			this.BarRire.PerformLayout();
			this.BarTreeHeader.ResumeLayout(false);
			this.BarTreeHeader.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
