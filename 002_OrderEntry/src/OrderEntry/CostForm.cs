/*
 * Builds a per-user cost breakdown for manufactured items and shows it in a data-entry form. For
 * one code, _MakeData clears the user's rows in the cost table, and SonsNew walks the parts tree
 * recursively. It inserts one row per item, or one row per process through MakeKoutCost, all
 * numbered by the shared recordCounter. "Total" rows per HIMOKU and a "GrandTotal" row follow, and
 * CalcTotal fills the total panel. BtnSeihin_Click repeats this for each selected product and
 * keeps the totals in the second cost table, while _MakeDataAll gathers every product's rows in
 * memory and writes them out through the hidden shukeiGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRABERIO.Properties;
using AlneNix;
using CostForms = BRABERIO.CostForms;

namespace OrderEntry;

public class CostForm : DataEntryForm
{
	public static CostForm Instance;
	/// <summary>
	/// Created in the constructor and also handed to the base form as Lib.
	/// </summary>
	public QFukuDefaultForm FrmLib;

	/// <summary>
	/// Child-part enumerator used by SonsNew. It is built in Each_Load from
	/// SystemSettings.Search255NoFMRP, so no costing can run before the form has loaded.
	/// </summary>
	private PartsSearcher partsSearcher;

	/// <summary>
	/// Running RCNO for one product's rows. It is reset to 0 in _MakeData and _MakeDataAll, then
	/// raised by SonsNew for each item row and by MakeKoutCost for each process or HIMOKU group.
	/// Rows are therefore numbered 1, 2, 3… in tree-walk order and stay below the 9999 used by the
	/// total rows.
	/// </summary>
	private int recordCounter;

	/// <summary>
	/// Set to true once BtnSeihin_Click starts its product loop and back to false in that method's
	/// cleanup.
	/// </summary>
	private bool isSeihinRunning;

	/// <summary>
	/// Set to true after each MakeData call in BtnSeihin_Click and cleared together with
	/// isSeihinRunning.
	/// </summary>
	private bool isSeihinDataMade;

	/// <summary>
	/// Data holder borrowed from the item master form by BorrowItemDh; BtnSeihin_Click builds its
	/// product filter against its fields.
	/// </summary>
	public DataHouseControl dItemDh;

	/// <summary>
	/// Borrowed with dItemDh as its parent.
	/// </summary>
	public DataHouseControl dItem1Dh;

	/// <summary>
	/// Borrowed with dItemDh as its parent.
	/// </summary>
	public DataHouseControl dItem2Dh;

	/// <summary>
	/// Holds the item master's active data holder while BtnSeihin_Click switches it to dItemDh, so
	/// the finally block can put it back.
	/// </summary>
	public DataHouseControl dItemDhSub;

	public static Type FormType = typeof(CostForm);

	/// <summary>
	/// Item cursor shared by _MakeData, _MakeDataAll and SonsNew. FindCodeBumo moves it, and
	/// SonsNew reads its Furyou for the current item, so it must point at the item being passed in
	/// whenever SonsNew is called.
	/// </summary>
	private ItemTable itemTable = new ItemTable();

	/// <summary>
	/// Receives every cost row inserted by SonsNew and MakeKoutCost, and is reused by CalcTotal to
	/// read the summed amounts.
	/// </summary>
	private CostTableAccess costTable = new CostTableAccess();

	private IContainer components;

	/// <summary>
	/// Option toolbar; the constructor moves it into PnlHeader.
	/// </summary>
	private StatefulToolStrip barItem;

	private ToolStripLabel lblOpt;

	private TToolStripTextBox edtOpt;

	private ToolStripLabel lblVol;

	/// <summary>
	/// Volume to cost for; Each_Load sets it to "1" and BtnShuukei_Click refuses zero.
	/// </summary>
	private TToolStripTextBox edtVol;

	private ToolStripLabel lblDate;

	/// <summary>
	/// Reference date for the calendar index in _MakeData and for the sales-price date range in
	/// CalcTotal and BtnSeihin_Click.
	/// </summary>
	private TToolStripTextBox edtDate;

	private ToolStripLabel lblBumo;

	private TToolStripTextBox edtBumo;

	private ToolStripLabel lblCode;

	/// <summary>
	/// Item code to cost; pressing Enter here runs btnShuukei.
	/// </summary>
	private TToolStripTextBox edtCode;

	/// <summary>
	/// Summary panel docked under the main grid in Each_Load; CalcTotal fills its boxes and
	/// ClearTotal empties them.
	/// </summary>
	private Panel pnlTotal;

	private MacroButton btnBumo;

	private MacroButton btnCode;

	private ToolStripSeparator toolStripSeparator1;

	private MacroButton btnShuukei;

	private MacroButton btnSeihin;

	private MacroButton btnVBarItem;

	private Label label17;

	private Label label13;

	private TextBoxWithLabel editName;

	private TextBoxWithLabel editStB;

	/// <summary>
	/// Standard sales value minus standard cost (editStB − editSt).
	/// </summary>
	private TextBoxWithLabel editArariS;

	private TextBoxWithLabel editSt;

	private TextBoxWithLabel editAct;

	/// <summary>
	/// Actual sales value minus actual cost (editActB − editAct).
	/// </summary>
	private TextBoxWithLabel editArariA;

	private TextBoxWithLabel editActB;

	/// <summary>
	/// Actual cost minus standard cost.
	/// </summary>
	private TextBoxWithLabel editSa;

	private MacroMenuItem seihinAllToolStripMenuItem;

	/// <summary>
	/// Hidden grid. Each_Load gives it a PCODE column plus a copy of every main grid column, and
	/// _MakeDataAll uses it as the source for OutPutFile.
	/// </summary>
	private OrderGrid shukeiGrid;

	/// <summary>
	/// Shows and changes SystemSettings.IncludeKoutei (0, 1 or 2) through the three menu items
	/// below.
	/// </summary>
	private MacroDropDownButton ddbKoutei;

	private MacroMenuItem btnCalcByKoutei;

	private MacroMenuItem btnCalcHimoku;

	private MacroMenuItem btnCalcItemOnly;

	/// <summary>
	/// The FrmCnt layout switches are set before InitializeComponent builds the controls.
	/// Afterwards barItem, which the designer places on the form itself, is moved into PnlHeader.
	/// </summary>
	public CostForm()
	{
		FrmCnt.UseMainMei = true;
		FrmCnt.UseSubDh = true;
		FrmCnt.UseTabCnt = true;
		FrmCnt.UseLeftPanel = false;
		FrmCnt.UseSubMei = true;
		FrmCnt.UseRightPanel = false;
		FrmCnt.UseTreeView = true;
		FrmCnt.UseBtnKousei = false;
		InitializeComponent();
		FrmLib = new QFukuDefaultForm();
		Lib = FrmLib;
		PnlHeader.Controls.Add(barItem);
	}

	/// <summary>
	/// Shows the stored IncludeKoutei value: 0 maps to btnCalcItemOnly, 1 to btnCalcByKoutei and 2
	/// to btnCalcHimoku. Any other value leaves the designer caption with no item checked, and
	/// column visibility is then brought in line with the setting.
	/// </summary>
	private void InitKouteiMenu()
	{
		if (SystemSettings.IncludeKoutei == 0)
		{
			ddbKoutei.Text = btnCalcItemOnly.Text;
			btnCalcItemOnly.Checked = true;

		}
		else if (SystemSettings.IncludeKoutei == 1)
		{
			ddbKoutei.Text = btnCalcByKoutei.Text;
			btnCalcByKoutei.Checked = true;
		}
		else if (SystemSettings.IncludeKoutei == 2)
		{
			ddbKoutei.Text = btnCalcHimoku.Text;
			btnCalcHimoku.Checked = true;
		}

		SetKouteiColumnsVisible();
	}

	/// <summary>
	/// Makes the three menu items act as one choice: CheckOnClick has already toggled the clicked
	/// item, so only the others are unchecked here. The setting is stored in SystemSettings, the
	/// drop-down takes the item's text, and the toolbar is re-sorted after the caption changes.
	/// </summary>
	private void KouteiMenuItem_Click(object sender, EventArgs e)
	{
		if (!(sender is ToolStripMenuItem))
		{
			return;
		}

		ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
		foreach (ToolStripMenuItem menuItem in ddbKoutei.DropDownItems)
		{
			if (menuItem != clickedItem)
			{
				menuItem.Checked = false;
			}
		}

		if (clickedItem == btnCalcItemOnly)
		{
			SystemSettings.IncludeKoutei = 0;
		}
		else if (clickedItem == btnCalcByKoutei)
		{
			SystemSettings.IncludeKoutei = 1;
		}
		else if (clickedItem == btnCalcHimoku)
		{
			SystemSettings.IncludeKoutei = 2;
		}

		ddbKoutei.Text = clickedItem.Text;
		ClickInvoker.SortToolBar(this, PnlHeader);
		SetKouteiColumnsVisible();
	}

	/// <summary>
	/// KBAN, WCODE and WNAME are shown only for IncludeKoutei 1, because only its per-process rows
	/// from MakeKoutCost carry KBan and WCode. IncludeKoutei 2 sums processes per HIMOKU without
	/// them. GridExist guards each column, so a grid without that column is left alone.
	/// </summary>
	private void SetKouteiColumnsVisible()
	{
		if (MainDh.Grid.GridExist("KBAN"))
		{
			MainDh.Grid.Columns["KBAN"].Visible = SystemSettings.IncludeKoutei == 1;
		}

		if (MainDh.Grid.GridExist("WCODE"))
		{
			MainDh.Grid.Columns["WCODE"].Visible = SystemSettings.IncludeKoutei == 1;
		}

		if (MainDh.Grid.GridExist("WNAME"))
		{
			MainDh.Grid.Columns["WNAME"].Visible = SystemSettings.IncludeKoutei == 1;
		}
	}

	/// <summary>
	/// Wires the toolbar and builds shukeiGrid. The loop that clears every toolbar text box would
	/// wipe edtVol, so "1" is set after it. BorrowItemDh runs here so that dItemDh exists before
	/// BtnSeihin_Click uses it.
	/// </summary>
	public override void Each_Load(object sender, EventArgs e)
	{
		seihinAllToolStripMenuItem.Text = MessageTranslator.TransMsg(42198);
		MenuDataKanri.DropDownItems.Add(seihinAllToolStripMenuItem);
		btnBumo.Image = Resources.Ten3;
		btnCode.Image = Resources.Ten3;
		btnVBarItem.Image = Resources.Sonota;
		List<ToolStripItem> barItems = new List<ToolStripItem>();
		barItems.Add(lblOpt);
		barItems.Add(edtOpt);
		barItems.Add(lblVol);
		barItems.Add(edtVol);
		barItems.Add(lblDate);
		barItems.Add(edtDate);
		barItems.Add(lblBumo);
		barItems.Add(edtBumo);
		barItems.Add(btnBumo);
		btnVBarItem.Tag = barItems;
		btnVBarItem.Click += BtnVBarItem_Click;
		pnlTotal.Parent = PnlBaseMain.Panel2;
		pnlTotal.Dock = DockStyle.Bottom;
		foreach (ToolStripItem item in barItem.Items)
		{
			if (item is ToolStripTextBox)
			{
				((ToolStripTextBox)item).Text = "";
			}
		}

		edtVol.Text = "1";
		partsSearcher = new PartsSearcher(SystemSettings.Search255NoFMRP);
		BorrowItemDh();
		// PCODE comes first to match the "'' as PCODE" first column of _MakeDataAll's query. It
		// borrows the CODE column's template and style.
		DataGridViewTextBoxColumn pcodeColumn = new DataGridViewTextBoxColumn();
		pcodeColumn.CellTemplate = MainDh.Grid.Columns["CODE"].CellTemplate;
		pcodeColumn.DefaultCellStyle = MainDh.Grid.Columns["CODE"].DefaultCellStyle;
		pcodeColumn.Name = "PCODE";
		pcodeColumn.DataPropertyName = "PCODE";
		pcodeColumn.HeaderText = "PCODE";
		shukeiGrid.Columns.Add(pcodeColumn);
		InitKouteiMenu();
		// Each main grid column is mirrored: text columns are copied as text columns, all others
		// as combo-box columns, and the column name is used as the header text too.
		for (int i = 0; i < MainDh.Grid.Columns.Count; i++)
		{
			if (MainDh.Grid.Columns[i] is DataGridViewTextBoxColumn)
			{
				DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
				string columnName = MainDh.Grid.Columns[i].Name;
				string headerText = MainDh.Grid.Columns[i].Name;
				textColumn.CellTemplate = MainDh.Grid.Columns[i].CellTemplate;
				textColumn.DefaultCellStyle = MainDh.Grid.Columns[i].DefaultCellStyle;
				textColumn.Name = columnName;
				textColumn.DataPropertyName = columnName;
				textColumn.HeaderText = headerText;
				shukeiGrid.Columns.Add(textColumn);
			}
			else
			{
				DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
				string columnName = MainDh.Grid.Columns[i].Name;
				string headerText = MainDh.Grid.Columns[i].Name;
				comboColumn.CellTemplate = MainDh.Grid.Columns[i].CellTemplate;
				comboColumn.DefaultCellStyle = MainDh.Grid.Columns[i].DefaultCellStyle;
				comboColumn.Name = columnName;
				comboColumn.DataPropertyName = columnName;
				comboColumn.HeaderText = headerText;
				shukeiGrid.Columns.Add(comboColumn);
			}
		}
	}

	public override void Each_Shown(object sender, EventArgs e)
	{
		// Defaults the reference date to AppGlobals.Today19S in display format.
		edtDate.Text = UiMessages.ShowDateFormat(AppGlobals.Today19S);
	}

    /// <summary>
    /// Detaches the Enter handler before the base closing logic runs. It also hides the filter form
    /// opened by BtnSeihin_Click if that form has been created.
    /// </summary>
    public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
    {
        edtCode.KeyDown -= EdtCode_KeyDown;
        base.TX00_FormClosing(sender, e);
        if (ClickInvoker.Created(CostForms.CostSiboriForm.CurrentForm))
        {
            CostForms.CostSiboriForm.CurrentForm.Visible = false;
        }
    }

	private void CostForm_FormClosing(object sender, FormClosingEventArgs e)
	{
	}

	/// <summary>
	/// Blanks all eight summary boxes; _MakeData calls it when the code is not found.
	/// </summary>
	public void ClearTotal()
	{
		editName._StrVal = "";
		editAct._StrVal = "";
		editSt._StrVal = "";
		editSa._StrVal = "";
		editActB._StrVal = "";
		editStB._StrVal = "";
		editArariS._StrVal = "";
		editArariA._StrVal = "";
	}

	/// <summary>
	/// Fills the summary panel from the user's rows in the cost table and from average sales
	/// prices; nothing happens unless AppGlobals.ssCanCostDisp is set.
	/// </summary>
	public void CalcTotal()
	{
		if (!AppGlobals.ssCanCostDisp)
		{
			return;
		}

	    // RCNO<9999 leaves out the Total and GrandTotal rows that _MakeData adds with RCNO 9999,
	    // so each amount is counted once. HAVING makes the query return no row when the user has
	    // no rows, which leads to the zero branch.
	    if (costTable.GetSQL("Select Sum(SGAKU) as SGAKU,Sum(AGAKU) as AGAKU from " + AppStartup.CostTbl + " Where USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID) + " and RCNO<9999 having Sum(SGAKU) is not null"))
	    {
		    editSt._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, costTable.SubtotalAmount);
		    editAct._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, costTable.AdjustedAmount);
	    }
	    else
	    {
		    editSt._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, 0m);
		    editAct._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, 0m);
	    }

	    // The difference is taken from the already formatted strings, so it uses the rounded
	    // values shown. For example, standard 1,200 and actual 1,350 give 150.
	    editSa._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, UiMessages.ConvD(editAct._StrVal) - UiMessages.ConvD(editSt._StrVal));
	    string dateStr;
	    string currJoin;
	    string dateCond = "";
	    // Without a valid date, no date condition is added and every non-zero price for the code
	    // is averaged. With a date, only prices whose TDATE–EDATE range contains it count.
	    if (TextExtensions.isNotNull(edtDate.Text) && UiMessages.IsDate(edtDate.Text))
	    {
		    dateStr = UiMessages.SetDateFormat(edtDate.Text);
		    if (SystemSettings.UseFukusuuCurre)
		    {
			    // The "b." prefix is needed because the multi-currency queries join the price,
			    // customer and rate tables.
			    dateCond = " and (b.TDATE<= " + SqlHelper.MojiIns(dateStr) + " and b.EDATE>= " + SqlHelper.MojiIns(dateStr) + ")";
		    }
		    else
		    {
			    dateCond = " and (TDATE<= " + SqlHelper.MojiIns(dateStr) + " and EDATE>= " + SqlHelper.MojiIns(dateStr) + ")";
		    }
	    }

	    if (SystemSettings.UseFukusuuCurre)
	    {
		    // For each price row, this joins the rate row of the customer's currency with the
		    // latest TDATE not after the price's TDATE. The NOT EXISTS rejects any rate row that
		    // has a later one still on or before that date.
		    currJoin = " left Join " + AppStartup.CurrTbl + " tt on c.CURRE=tt.CURRE and tt.TDATE<=b.TDATE and not exists(select 1 from " + AppStartup.CurrTbl + " t1 where t1.CURRE=tt.CURRE and t1.TDATE>tt.TDATE and t1.TDATE<=b.TDATE)";
		    // The CASE converts each price by its rate: COPE "*" multiplies by CRATES, "/"
		    // divides, and anything else, including a missing rate row, keeps the price as stored.
		    // Zero or null prices are left out of the average.
		    decimal standardSales = SqlHelper.GetDcm("Select cast(Avg(" + SqlHelper.SQL.Case("tt.COPE", new List<string>
		    {
			    "when " + SqlHelper.MojiIns("*") + " then b.PRICE*tt.CRATES",
			    "when " + SqlHelper.MojiIns("/") + " then b.PRICE/tt.CRATES"
		    }, "else b.PRICE end") + ")" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as PRICE from " + AppStartup.BaikTbl + " b left join " + AppStartup.CustTbl + " c on b.CUST=c.CUST " + currJoin + "where b.CODE=" + SqlHelper.MojiIns(edtCode.Text) + " and " + AppStartup.LedgerDb.NotEqOrNull("b.PRICE", "0") + dateCond + " ");
		    // A zero average blanks the sales and margin boxes. Otherwise the sales value is
		    // average price × volume, e.g. 500 × 3 = 1,500, and against a standard cost of 1,200
		    // the margin is 300.
		    if (standardSales == 0m)
		    {
			    editStB._StrVal = "";
			    editArariS._StrVal = "";
		    }
		    else
		    {
			    editStB._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, standardSales * UiMessages.ConvD(edtVol.Text));
			    editArariS._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, UiMessages.ConvD(editStB._StrVal) - UiMessages.ConvD(editSt._StrVal));
		    }

		    currJoin = " left Join " + AppStartup.CurrTbl + " tt on c.CURRE=tt.CURRE and tt.TDATE<=b.TDATE and not exists(select 1 from " + AppStartup.CurrTbl + " t1 where t1.CURRE=tt.CURRE and t1.TDATE>tt.TDATE and t1.TDATE<=b.TDATE)";
		    decimal actualSales = SqlHelper.GetDcm("Select cast(Avg(" + SqlHelper.SQL.Case("tt.COPE", new List<string>
		    {
			    "when " + SqlHelper.MojiIns("*") + " then b.APRICE*tt.CRATES",
			    "when " + SqlHelper.MojiIns("/") + " then b.APRICE/tt.CRATES"
		    }, "else b.APRICE end") + ")" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as APRICE from " + AppStartup.BaikTbl + " b left join " + AppStartup.CustTbl + " c on b.CUST=c.CUST " + currJoin + "where b.CODE=" + SqlHelper.MojiIns(edtCode.Text) + " and " + AppStartup.LedgerDb.NotEqOrNull("b.APRICE", "0") + dateCond + " ");
		    // The actual boxes are blanked only when both averages are zero, so an actual price
		    // alone is still shown. The return keeps the single-currency queries below from
		    // running.
		    if (standardSales == 0m && actualSales == 0m)
		    {
			    editActB._StrVal = "";
			    editArariA._StrVal = "";
			    return;
		    }

		    editActB._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, actualSales * UiMessages.ConvD(edtVol.Text));
		    editArariA._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, UiMessages.ConvD(editActB._StrVal) - UiMessages.ConvD(editAct._StrVal));
		    return;
	    }

	    // Single-currency form of the same two averages, read from the price table without joins
	    // or conversion.
	    decimal salesPrice = SqlHelper.GetDcm("select cast(avg(PRICE)" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as PRICE from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(edtCode.Text) + " and " + AppStartup.LedgerDb.NotEqOrNull("PRICE", "0") + dateCond);
	    if (salesPrice == 0m)
	    {
		    editStB._StrVal = "";
		    editArariS._StrVal = "";
	    }
	    else
	    {
		    editStB._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, salesPrice * UiMessages.ConvD(edtVol.Text));
		    editArariS._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, UiMessages.ConvD(editStB._StrVal) - UiMessages.ConvD(editSt._StrVal));
	    }

	    decimal actualSalesPrice = SqlHelper.GetDcm("select cast(avg(APRICE)" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as APRICE from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(edtCode.Text) + " and " + AppStartup.LedgerDb.NotEqOrNull("APRICE", "0") + dateCond);
	    if (salesPrice == 0m && actualSalesPrice == 0m)
	    {
		    editActB._StrVal = "";
		    editArariA._StrVal = "";
	    }
	    else
	    {
		    editActB._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, actualSalesPrice * UiMessages.ConvD(edtVol.Text));
		    editArariA._StrVal = UiMessages.FormatDbl(SystemSettings.FormatTanka, UiMessages.ConvD(editActB._StrVal) - UiMessages.ConvD(editAct._StrVal));
	    }
	}

	/// <summary>
	/// Shades the sub grid rows whose CKUBU is 2, which BtnSeihin_Click writes as the difference
	/// rows. Grid rows are mapped to data-table rows with GetDtRowIndex because the two orders can
	/// differ, and LastRow is exclusive.
	/// </summary>
	public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
	{
		base.On_CalcFields(g, StartRow, LastRow, Db);
		if (g == SubDh.Grid)
		{
			for (int row = StartRow; row < LastRow; row++)
			{
				int dtRow = g.GetDtRowIndex(row);
				if (Db.GetInt("CKUBU", dtRow) == 2)
				{
					g.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;
				}
			}
		}
	}

	/// <summary>
	/// Used by BtnSeihin_Click; passes an empty BUMO and option to _MakeData.
	/// </summary>
	public void MakeData(string dCode, string dDate, decimal dVol, bool DoSyuukei)
	{
		_MakeData(dCode, dDate, dVol, DoSyuukei, "", "");
	}

	/// <summary>
	/// Each_Load stores the option items in btnVBarItem.Tag before this handler is attached; the
	/// toolbar is re-sorted after their visibility changes.
	/// </summary>
	private void BtnVBarItem_Click(object sender, EventArgs e)
	{
		StatefulToolStrip.SetBtnsVisible(btnVBarItem, false);
		ClickInvoker.SortToolBar(this, PnlHeader);
	}

	/// <summary>
	/// Opens the lookup form for the clicked button and links it to the matching text box and field
	/// name: CODE for the item code, BUMO for the section.
	/// </summary>
	private void SearchButton_Click(object sender, EventArgs e)
	{
		if (sender == btnCode)
		{
			ClickInvoker.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
			SItemForm.Instance.BringToFront();
			SItemForm.Instance.SetLinkedToolitem(edtCode, lblCode.Text, "CODE", this);
			return;
		}

		if (sender == btnBumo)
		{
			ClickInvoker.FormShow(SectionForm2.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
			SectionForm2.Frm.BringToFront();
			SectionForm2.Frm.SetLinkedToolitem(edtBumo, lblBumo.Text, "BUMO", this);
		}
	}

	/// <summary>
	/// Enter runs the aggregation through btnShuukei, so the same checks and confirmation apply as
	/// for a click.
	/// </summary>
	private void EdtCode_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			ClickInvoker.Click(btnShuukei);
		}
	}

	/// <summary>
	/// Checks run in order: an empty code and a zero volume show a message, an invalid date returns
	/// silently, and the user must confirm. _MakeData then runs in one transaction with the
	/// toolbar's BUMO and option. Redisplay follows the commit, and any exception rolls the
	/// transaction back through RBTransErr.
	/// </summary>
	private void BtnShuukei_Click(object sender, EventArgs e)
	{
		try
		{
			string code = edtCode.Text;
			if (TextExtensions.isNull(code))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(1811));
				return;
			}

			if (UiMessages.ConvD(edtVol.Text) == 0m)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(11166));
				return;
			}

			if (!UiMessages.IsDate(edtDate.Text))
			{
				return;
			}

			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(11167) + "\r\n" + MessageTranslator.TransMsg(1612) + code))
			{
				return;
			}

			SqlHelper.BeginTrans(MessageTranslator.TransMsg(5142));
			_MakeData(code, edtDate.Text, UiMessages.ConvD(edtVol.Text), DoSyuukei: true, edtBumo.Text, edtOpt.Text);
			TabCntMain.SelectedTab = TabMain;
			SqlHelper.EndTrans(MessageTranslator.TransMsg(5142));
			Redisplay(0);
		}
		catch (Exception ex)
		{
			SqlHelper.RBTransErr(MessageTranslator.TransMsg(5142), ex);
		}
	}

	/// <summary>
	/// Costs every top-level product at the toolbar volume inside one transaction, after
	/// confirmation; the user's cost rows are deleted before _MakeDataAll starts.
	/// </summary>
	private void SeihinAll_Click(object sender, EventArgs e)
	{
		try
		{
			if (UiMessages.ConvD(edtVol.Text) == 0m)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42199));
				return;
			}

			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42200)))
			{
				return;
			}

			SqlHelper.BeginTrans(MessageTranslator.TransMsg(42201));
			SqlHelper.DelTableWhereRecord(AppStartup.CostTbl, "USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
			_MakeDataAll(edtDate.Text, UiMessages.ConvD(edtVol.Text));
			SqlHelper.EndTrans(MessageTranslator.TransMsg(42201));
		}
		catch (Exception ex)
		{
			SqlHelper.RBTransErr(MessageTranslator.TransMsg(42202), ex);
		}
	}

	/// <summary>
	/// Creates the item master form if it has not appeared and takes three of its data holders.
	/// dItemDh is taken first because the other two are linked to it.
	/// </summary>
	private void BorrowItemDh()
	{
		if (!ClickInvoker.Appeared(ItemMasterForm2.Instance))
		{
			ClickInvoker.FormCreate(ItemMasterForm2.formType, null, Fields.fcMItem, false);
		}

		ItemMasterForm2.Instance.SetAllDh(ref dItemDh, null, 1);
		ItemMasterForm2.Instance.SetAllDh(ref dItem1Dh, dItemDh, 2);
		ItemMasterForm2.Instance.SetAllDh(ref dItem2Dh, dItemDh, 3);
	}

	/// <summary>
	/// Costs each selected product at volume 1 and keeps its totals as three rows per code in the
	/// second cost table: CKUBU 0 standard, 1 actual, 2 actual minus standard. Cancelling the
	/// confirmation returns with the filter panel still shown. The item master's active holder is
	/// switched to dItemDh so WhereStr builds against its fields, and the finally block restores it
	/// even after an error.
	/// </summary>
	private void BtnSeihin_Click(object sender, EventArgs e)
	{
		// Closing the item master disposes the grids of the data holders borrowed from it, which
		// lose their columns (so the filter below finds none of its fields): they are borrowed again.
		if (dItemDh.Grid.IsDisposed) BorrowItemDh();
		ClickInvoker.FormCreate(CostForms.CostSiboriForm.FormType, null, null);

		CostForms.CostSiboriForm.CurrentForm.DisplaySettings = SystemSettings;
		ClickInvoker.EnvPnlShow(CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen, MainForm2.Instance);
		CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen.SetFocus();
		Func<int, string> getHimokuName = GetHimokuName;
		try
		{
			CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen.Show();
			CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen._SetumeiText = MessageTranslator.TransMsg(30970) + "\r\n" + MessageTranslator.TransMsg(30971);
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(9705)))
			{
				return;
			}

			SqlHelper.BeginTrans(MessageTranslator.TransMsg(30972));
			isSeihinRunning = true;
			bool doSyuukei = false;
			dItemDhSub = dItemDh.OwnerFrm.ActiveDh;
			dItemDh.OwnerFrm.ActiveDh = dItemDh;
			string filter = CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen.WhereStr(dItemDh);
			string selectSql;
			string whereClause;
			// Without filter text, or with BtnSibori unchecked, every code with OYAK=0 is taken.
			// Otherwise the filter applies to HeadTbl joined to ItemTbl on its main BUMO.
			if (TextExtensions.isNull(filter) || !CostForms.CostSiboriForm.CurrentForm.DblPanelSiboriRen.BtnSibori.Checked)
			{
				whereClause = " Where OYAK=0";
				selectSql = "select CODE from " + AppStartup.HeadTbl + whereClause + " order by CODE";
			}
			else
			{
				whereClause = " Where " + filter;
				selectSql = "select h.CODE from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " + whereClause + " and h.CODE=i.CODE and h.MAINBUMO=i.BUMO order by h.CODE";
			}
			string dateStr;
			string dateCond = "";
			// Same date condition as in CalcTotal, used for the sales-price averages below.
			if (TextExtensions.isNotNull(edtDate.Text) && UiMessages.IsDate(edtDate.Text))
			{
				dateStr = UiMessages.SetDateFormat(edtDate.Text);
				if (SystemSettings.UseFukusuuCurre)
				{
					dateCond = " and (b.TDATE<= " + SqlHelper.MojiIns(dateStr) + " and b.EDATE>= " + SqlHelper.MojiIns(dateStr) + ")";
				}
				else
				{
					dateCond = " and (TDATE<= " + SqlHelper.MojiIns(dateStr) + " and EDATE>= " + SqlHelper.MojiIns(dateStr) + ")";
				}
			}

			ItemTable products = new ItemTable();
			Cost2TableAccess standardCost = new Cost2TableAccess();
			Cost2TableAccess actualCost = new Cost2TableAccess();
			Cost2TableAccess diffCost = new Cost2TableAccess();
			CostTableAccess costs = new CostTableAccess();
			// With no matching product the loop is skipped, but the cleanup and commit below still
			// run.
			if (products.GetSQL(selectSql))
			{
				do
				{
					// MakeData rebuilds the user's cost rows for this one code, so the Total and
					// GrandTotal rows read below belong to this product.
					MakeData(products.Code, edtDate.Text, 1m, doSyuukei);
					isSeihinDataMade = true;
					// Old rows for the code are removed, then the three rows are inserted. Each is
					// read back so its cursor sits on the new row for the SetDcm and property
					// writes before Post.
					SqlHelper.ExeSQL("delete from " + AppStartup.Cst2Tbl + " where CODE=" + SqlHelper.MojiIns(products.Code));
					Cost2Record cost2Rc = default(Cost2Record);
					cost2Rc.Clear();
					cost2Rc.Code = products.Code;
					cost2Rc.CKubu = 0;
					standardCost.Insert(cost2Rc);
					standardCost.GetSQL("Select * from " + AppStartup.Cst2Tbl + " where CODE=" + SqlHelper.MojiIns(products.Code) + " and CKUBU=0");
					cost2Rc.CKubu = 1;
					actualCost.Insert(cost2Rc);
					actualCost.GetSQL("Select * from " + AppStartup.Cst2Tbl + " where CODE=" + SqlHelper.MojiIns(products.Code) + " and CKUBU=1");
					cost2Rc.CKubu = 2;
					diffCost.Insert(cost2Rc);
					diffCost.GetSQL("Select * from " + AppStartup.Cst2Tbl + " where CODE=" + SqlHelper.MojiIns(products.Code) + " and CKUBU=2");
					// Each Total row carries one HIMOKU, and its amounts go into the sub grid
					// column titled with that HIMOKU's name. SubtotalAmount and AdjustedAmount
					// hold SGAKU and AGAKU, as CalcTotal's query shows. HIMOKU 1 with SGAKU 100
					// and AGAKU 120 puts 100, 120 and 20 into that column of the three rows.
					if (costs.GetSQL("select * from " + AppStartup.CostTbl + " Where CODE=" + SqlHelper.MojiIns("Total") + " and USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID)))
					{
						do
						{
							string himokuName = getHimokuName(costs.Himoku);
							int columnPos = SubDh.Grid.GetGridTitlePos(himokuName);
							// A HIMOKU with no matching column is skipped; continue in a do-while
							// still evaluates costs.Next(), so the loop moves on.
							if (columnPos < 0)
							{
								continue;
							}

							string propertyName = SubDh.Grid.Columns[columnPos].DataPropertyName;
							standardCost.SetDcm(propertyName, costs.SubtotalAmount);
							actualCost.SetDcm(propertyName, costs.AdjustedAmount);
							diffCost.SetDcm(propertyName, costs.AdjustedAmount - costs.SubtotalAmount);
						}
						while (costs.Next());
					}

					// The GrandTotal row supplies the overall amount and the two times, and each
					// difference is actual minus standard. DTime comes from the summed DTIME and
					// ADTIME, WTime from the summed STIME×VOL and ATIME×VOL.
					if (costs.GetSQL("select * from " + AppStartup.CostTbl + " Where CODE=" + SqlHelper.MojiIns("GrandTotal") + " and USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID)))
					{
						standardCost.Price = costs.SubtotalAmount;
						actualCost.Price = costs.AdjustedAmount;
						diffCost.Price = costs.AdjustedAmount - costs.SubtotalAmount;
						standardCost.DTime = costs.DTime;
						actualCost.DTime = costs.ADTime;
						diffCost.DTime = costs.ADTime - costs.DTime;
						standardCost.WTime = costs.STime;
						actualCost.WTime = costs.ATime;
						diffCost.WTime = costs.ATime - costs.STime;
						string currJoin;
						decimal salesPrice;
						// Average sales prices for the product, converted by currency when that is
						// enabled. They are not multiplied by a volume because the product was
						// costed at volume 1.
						if (SystemSettings.UseFukusuuCurre)
						{
							currJoin = " left Join " + AppStartup.CurrTbl + " tt on c.CURRE=tt.CURRE and tt.TDATE<=b.TDATE and not exists(select 1 from " + AppStartup.CurrTbl + " t1 where t1.CURRE=tt.CURRE and t1.TDATE>tt.TDATE and t1.TDATE<=b.TDATE)";
							salesPrice = SqlHelper.GetDcm("Select cast(Avg(" + SqlHelper.SQL.Case("tt.COPE", new List<string>
							{
								"when " + SqlHelper.MojiIns("*") + " then b.PRICE*tt.CRATES",
								"when " + SqlHelper.MojiIns("/") + " then b.PRICE/tt.CRATES"
							}, "else b.PRICE end") + ")" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as PRICE from " + AppStartup.BaikTbl + " b left join " + AppStartup.CustTbl + " c on b.CUST=c.CUST " + currJoin + "where b.CODE=" + SqlHelper.MojiIns(products.Code) + " and " + AppStartup.LedgerDb.NotEqOrNull("b.PRICE", "0") + dateCond + " ");
						}
						else
						{
							salesPrice = SqlHelper.GetDcm("select cast(avg(PRICE)" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + " as PRICE from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(products.Code) + " and " + AppStartup.LedgerDb.NotEqOrNull("PRICE", "0") + dateCond);
						}

						decimal actualSalesPrice;
						if (SystemSettings.UseFukusuuCurre)
						{
							currJoin = " left Join " + AppStartup.CurrTbl + " tt on c.CURRE=tt.CURRE and tt.TDATE<=b.TDATE and not exists(select 1 from " + AppStartup.CurrTbl + " t1 where t1.CURRE=tt.CURRE and t1.TDATE>tt.TDATE and t1.TDATE<=b.TDATE)";
							actualSalesPrice = SqlHelper.GetDcm("Select cast(Avg(" + SqlHelper.SQL.Case("tt.COPE", new List<string>
							{
								"when " + SqlHelper.MojiIns("*") + " then b.APRICE*tt.CRATES",
								"when " + SqlHelper.MojiIns("/") + " then b.APRICE/tt.CRATES"
							}, "else b.APRICE end") + ")" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as APRICE from " + AppStartup.BaikTbl + " b left join " + AppStartup.CustTbl + " c on b.CUST=c.CUST " + currJoin + "where b.CODE=" + SqlHelper.MojiIns(products.Code) + " and " + AppStartup.LedgerDb.NotEqOrNull("b.APRICE", "0") + dateCond + " ");
						}
						else
						{
							actualSalesPrice = SqlHelper.GetDcm("select cast(avg(APRICE)" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as APRICE from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(products.Code) + " and " + AppStartup.LedgerDb.NotEqOrNull("APRICE", "0") + dateCond);
						}

						standardCost.BPrice = salesPrice;
						actualCost.BPrice = actualSalesPrice;
						diffCost.BPrice = actualSalesPrice - salesPrice;
					}

					standardCost.Post(true, false, true);
					actualCost.Post(true, false, true);
					diffCost.Post(true, false, true);
				}
				while (products.Next());
				// Reached only when at least one product was found: the sub grid is refreshed and
				// its tab selected.
				SaiHyoujiSub(0);
				TabCntMain.SelectedTab = TabSub;
			}

			products.Free();
			standardCost.Free();
			actualCost.Free();
			diffCost.Free();
			costs.Free();
			isSeihinRunning = false;
			isSeihinDataMade = false;
			// Removes the last product's rows from the cost table, refreshes the main grid and
			// empties the text boxes placed directly on pnlTotal.
			SqlHelper.DelTableMyRecord(AppStartup.CostTbl);
			Redisplay(1);
			foreach (Control control in pnlTotal.Controls)
			{
				if (control is TextBox)
				{
					((TextBox)control).Text = "";
				}
			}

			SqlHelper.EndTrans(MessageTranslator.TransMsg(30972));
			UiMessages.MsgEnd(AppGlobals.EndMsg);
		}
		catch (Exception ex)
		{
			SqlHelper.RBTransErr(MessageTranslator.TransMsg(30972), ex);
		}
		finally
		{
			// Puts back the holder saved before the switch whenever one is held.
			if (TextExtensions.isNotNull(dItemDhSub))
			{
				dItemDh.OwnerFrm.ActiveDh = dItemDhSub;
			}
		}
	}

	/// <summary>
	/// Falls back to AppGlobals.cMiteigi for a HIMOKU missing from SystemSettings.HimokuList, so
	/// such amounts go to a column with that title if the grid has one.
	/// </summary>
	private string GetHimokuName(int himoku)
	{
		string himokuName;
		if (SystemSettings.HimokuList.ContainsKey(himoku))
		{
			himokuName = SystemSettings.HimokuList[himoku];
		}
		else
		{
			himokuName = AppGlobals.cMiteigi;
		}

		return himokuName;
	}

	/// <summary>
	/// Narrows a holder's query by the first checked of BtnDesKansei, BtnDesHatu and BtnDesShikyu,
	/// or uses the base filter if none is checked. Each branch rebuilds FromWorkStr from
	/// FromOrgStr, so repeated calls do not stack joins. Its joins refer to the main table as c.
	/// </summary>
	public override string DesNameFilter(DataHouseControl Dh, string whereStr)
	{
		string filter = "";
		if (Dh.BtnDesKansei.Checked)
		{
			Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.HeadTbl + " he on c.CODE = he.CODE";
			string condition = "";
			// OYAK=0 codes whose DOFUKUSUU is not 5 or is null.
			condition = "(he.OYAK=0) and (" + AppStartup.LedgerDb.NotEqOrNull("he.DOFUKUSUU", "5") + ")";
			if (condition != "")
			{
				filter = "(" + condition + ")";
			}

			return SqlHelper.BetweenAnd(whereStr, filter);
		}

		if (Dh.BtnDesHatu.Checked)
		{
			Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.ItemTbl + " i on c.CODE = i.CODE left join " + AppStartup.SectTbl + " v2 on i.VENDOR = v2.BUMO ";
			string condition = "";
			// Codes whose item VENDOR section has a DESNAME starting with "SLIP".
			condition = SqlHelper.BetweenAnd(condition, "(v2.DESNAME like " + SqlHelper.MojiIns("SLIP%") + ")");
			if (condition != "")
			{
				condition = "(" + condition + ")";
				filter = SqlHelper.BetweenOr(filter, condition);
			}

			return SqlHelper.BetweenAnd(whereStr, filter);
		}

		if (Dh.BtnDesShikyu.Checked)
		{
			Dh.FromWorkStr = Dh.FromOrgStr + " left join " + AppStartup.HeadTbl + " he on c.CODE = he.CODE";
			string condition = "";
			condition = "he.DOFUKUSUU=5";
			if (condition != "")
			{
				filter = "(" + condition + ")";
			}

			return SqlHelper.BetweenAnd(whereStr, filter);
		}

		if (filter != "")
		{
			filter = "(" + filter + ")";
		}

		return base.DesNameFilter(Dh, whereStr);
	}

	/// <summary>
	/// Costs one code. If itemTable cannot find dCode with dBumo, the totals are cleared, a message
	/// is shown and nothing else runs. Otherwise the user's old rows are deleted, the date becomes
	/// a calendar index and recordCounter restarts at 0. The root parts record stays cleared, so
	/// SonsNew applies no lot division at the top. A cancel before the walk only stops the counter.
	/// </summary>
	public void _MakeData(string dCode, string dDate, decimal dVol, bool DoSyuukei, string dBumo, string dOpt = "")
	{
		string dateStr;
		string columns = "";
		if (itemTable.FindCodeBumo(dCode, dBumo))
		{
			AppStartup.Counter.Start("Doing...", 0, "");
			if (SystemSettings.Search255NoFMRP)
			{
				AppStartup.Log.Write(1, MessageTranslator.TransMsg(26068));
			}

			SqlHelper.DelTableWhereRecord(AppStartup.CostTbl, "USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
			editName._StrVal = SqlHelper.GetName(dCode);
			dateStr = UiMessages.SetDateFormat(dDate);
			int caleIndex = UiMessages.CaleFind(dateStr, 0, out _);
			recordCounter = 0;
			UiMessages.MsgF(Footer, MessageTranslator.TransMsg(2243));
			TPrtsMemoryRc rootParts = default(TPrtsMemoryRc);
			rootParts.Clear();
			AppStartup.Counter.CMsg2(rootParts.KCode);
			if (!AppStartup.Counter.Canceled)
			{
				SonsNew(0, itemTable.All, dVol, dVol, rootParts, caleIndex, dOpt);
				UiMessages.MsgF(Footer, MessageTranslator.TransMsg(2244));
				MentBtnsChecked(ActiveDh.BtnAll);
				string columnName = "";
				// The insert list holds every main-table field except INPUTDATE, USERID and
				// INPUTUSER, which DateUserStr and DateUserVal append. The SELECT below supplies
				// values by position, so this list must match its 16 values in count and order.
				for (int i = 0; i < MainData.Table.Columns.Count; i++)
				{
					columnName = MainData.Table.Columns[i].ColumnName;
					if (TextExtensions.NotIn(columnName, "INPUTDATE", "USERID", "INPUTUSER") && MainDh.LstMainTblField.Contains(columnName))
					{
						columns = columns + MainData.Table.Columns[i].ColumnName + ",";
					}
				}

				columns = UiMessages.DelLastComma(columns);
				// Writes one Total row per HIMOKU with RCNO 9999. Then one GrandTotal row with
				// HIMOKU 999 sums every row whose CODE is not Total, so the Total rows are not
				// counted twice. Rows of HIMOKU 1 at 100 and 50 and HIMOKU 2 at 30 give Totals of
				// 150 and 30 and a GrandTotal of 180. STIME and ATIME are multiplied by each row's
				// VOL, while DTIME and ADTIME are summed as stored.
				SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.CostTbl + "(" + columns + SqlHelper.DateUserStr(true) + ") Select 9999," + SqlHelper.MojiIns("Total") + "," + SqlHelper.MojiIns("") + ",HIMOKU," + SqlHelper.MojiIns("") + ",0," + SqlHelper.MojiIns("") + ",0,Sum(SGAKU),Sum(AGAKU),0,0,Sum(DTIME),Sum(STIME*VOL),Sum(ADTIME),Sum(ATIME*VOL)" + SqlHelper.DateUserVal(true) + " from " + AppStartup.CostTbl + " where USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID) + " Group By HIMOKU", true);
				SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.CostTbl + "(" + columns + SqlHelper.DateUserStr(true) + ") Select 9999," + SqlHelper.MojiIns("GrandTotal") + "," + SqlHelper.MojiIns("") + ",999," + SqlHelper.MojiIns("") + ",0," + SqlHelper.MojiIns("") + ",0,Sum(SGAKU),Sum(AGAKU),0,0,Sum(DTIME),Sum(STIME*VOL),Sum(ADTIME),Sum(ATIME*VOL)" + SqlHelper.DateUserVal(true) + " from " + AppStartup.CostTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("CODE", SqlHelper.MojiIns("Total")) + " and USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID), true);
				Redisplay(0);
				UiMessages.MsgF(Footer, MessageTranslator.TransMsg(2245));
				if (AppGlobals.ssCanCostDisp)
				{
					CalcTotal();
				}
			}
		}
		else
		{
			ClearTotal();
			UiMessages.MsgS(MessageTranslator.TransMsg(35958));
			return;
		}

		AppStartup.Counter.Stop();
		UiMessages.MsgFClear(Footer);
	}

	/// <summary>
	/// Costs every OYAK=0 product at dVol and collects all rows into resultTable, each tagged with
	/// its product in PCODE, then outputs them through shukeiGrid. The user's rows are deleted
	/// before the loop and after each product, so each product's totals cover only its own rows.
	/// Total rows here use RCNO 99999.
	/// </summary>
	public void _MakeDataAll(string dDate, decimal dVol)
	{
		string counterMsg = MessageTranslator.TransMsg(42203);
		string columns = "";
		DataRowEditor resultTable = new DataRowEditor();
		DataRowEditor products = new DataRowEditor();
		SqlHelper.DelTableWhereRecord(AppStartup.CostTbl, "USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
		Redisplay(0);

		// The join uses only CODE, so a product with several item rows is costed once per BUMO.
		if (products.GetSQL(" select i.* from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i where h.CODE = i.CODE and h.OYAK = 0"))
		{
			AppStartup.Counter.Start(counterMsg, products.RecordCount, "");
			int totalRcNo = 99999;
			resultTable.tName = AppStartup.CostTbl;
			// Read while the user has no rows, this only gives resultTable the cost table's
			// columns plus PCODE, SA, BUMONAME and WNAME to append to.
			resultTable.GetSQL("select '' as PCODE ,c.*,0 as SA,s.BNAME as BUMONAME,w.WNAME from " + AppStartup.CostTbl + " c left join " + AppStartup.SectTbl + " s on c.BUMO = s.BUMO left join " + AppStartup.WorkTbl + " w on c.WCODE=w.WCODE where c.USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
			do
			{
				recordCounter = 0;
				TPrtsMemoryRc rootParts = default(TPrtsMemoryRc);
				rootParts.Clear();
				string dateStr = UiMessages.SetDateFormat(dDate);
				int caleIndex = UiMessages.CaleFind(dateStr, 0, out _);
				// Moves itemTable onto the product before SonsNew reads its Furyou; no option is
				// passed here.
				itemTable.FindCodeBumo(products.Code, products.Bumo, true);
				SonsNew(0, itemTable.All, dVol, dVol, rootParts, caleIndex);
				cd_Reset:
				columns = "";

				for (int i = 0; i < MainData.Table.Columns.Count; i++)
				{
					string columnName = MainData.Table.Columns[i].ColumnName;
					if (TextExtensions.NotIn(columnName, "INPUTDATE", "USERID", "INPUTUSER") && MainDh.LstMainTblField.Contains(columnName))
					{
						columns += MainData.Table.Columns[i].ColumnName + ",";
					}
				}

				columns = UiMessages.DelLastComma(columns);
				SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.CostTbl + "(" + columns + SqlHelper.DateUserStr(true) + ") Select " + totalRcNo + "," + SqlHelper.MojiIns("Total") + "," + SqlHelper.MojiIns("") + ",HIMOKU," + SqlHelper.MojiIns("") + ",0," + SqlHelper.MojiIns("") + ",0,Sum(SGAKU),Sum(AGAKU),0,0,Sum(DTIME),Sum(STIME*VOL),Sum(ADTIME),Sum(ATIME*VOL)" + SqlHelper.DateUserVal(true) + " from " + AppStartup.CostTbl + " where USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID) + " Group By HIMOKU", true);
				SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.CostTbl + "(" + columns + SqlHelper.DateUserStr(true) + ") Select " + totalRcNo + "," + SqlHelper.MojiIns("GrandTotal") + "," + SqlHelper.MojiIns("") + ",999," + SqlHelper.MojiIns("") + ",0," + SqlHelper.MojiIns("") + ",0,Sum(SGAKU),Sum(AGAKU),0,0,Sum(DTIME),Sum(STIME*VOL),Sum(ADTIME),Sum(ATIME*VOL)" + SqlHelper.DateUserVal(true) + " from " + AppStartup.CostTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("CODE", SqlHelper.MojiIns("Total")) + " and USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID), true);
				columns = "";
				CostTableAccess costRows = new CostTableAccess();
				// This reads only this user's rows in the cost table, which are copied under this
				// product's code.
				costRows.GetSQL("select '' as PCODE ,c.*,s.BNAME as BUMONAME,w.WNAME from " + AppStartup.CostTbl + " c left join " + AppStartup.SectTbl + " s on c.BUMO = s.BUMO left join " + AppStartup.WorkTbl + " w on c.WCODE = w.WCODE where c.USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
				do
				{
					// Copies each row into resultTable with PCODE set to the product and SA as the
					// actual minus the standard amount.
					costRows.Table.Rows[costRows.CurrentIndex]["PCODE"] = products.Code;
					resultTable.AddRow(true);
					SqlHelper.CopyDt2Dt(costRows, resultTable, null, false, null, true, true);
					resultTable.InputDate = costRows.InputDate;
					resultTable.Sa = costRows.AdjustedAmount - costRows.SubtotalAmount;
				}
				while (costRows.Next());
				// Clears the user's rows so the next product's Total and GrandTotal sums start
				// from nothing.
				SqlHelper.DelTableWhereRecord(AppStartup.CostTbl, "USERID=" + SqlHelper.MojiIns(AppGlobals.MyUserID));
			}
			while (products.Next());
			AppStartup.Counter.Stop();
			shukeiGrid.DataSource = resultTable.Table;
			MentBtnsChecked(ActiveDh.BtnAll);
			// HIMOKU is a string only while OutPutFile runs and is set back to int afterwards.
			shukeiGrid.Columns["HIMOKU"].ValueType = typeof(string);
			OutPutFile(1, shukeiGrid, null, resultTable);
			shukeiGrid.Columns["HIMOKU"].ValueType = typeof(int);
		}
	}

	/// <summary>
	/// Costs one item and recurses into its children; itemTable must already point at dItemRc.
	/// OyaVol is the parent's quantity and SiteiVol the requested volume, unchanged down the tree.
	/// dPrtsRc is the usage record linking the item to its parent (cleared at the root), and CaleP
	/// the calendar index being costed.
	/// </summary>
	public void SonsNew(int Level, TItemRc dItemRc, decimal OyaVol, decimal SiteiVol, TPrtsMemoryRc dPrtsRc, int CaleP, string Opt = "")
	{
		TPrtsMemoryRc parts = default(TPrtsMemoryRc);
		TCostRc costRc = default(TCostRc);
		costRc.Clear();
		// An item without a JCode, or any item when IncludeKoutei is 0, becomes one cost row.
		// Otherwise MakeKoutCost writes process rows and no row is written for the item itself.
		if (TextExtensions.isNull(dItemRc.JCode) || SystemSettings.IncludeKoutei == 0)
		{
			recordCounter++;
			costRc.RcNo = recordCounter;
			costRc.Code = dItemRc.Code;
			costRc.Name = SqlHelper.GetName(dItemRc.Code);
			costRc.Bumo = dItemRc.Bumo;
			// At volume 1 below the root, fixed usage is spread over the parent's LOTS from its
			// main BUMO, with 0 read as 1: fixed usage 10 with LOTS 5 becomes 2. The record is a
			// value type (built with default() and then used), so the change stays in this call's
			// copy.
			if (SiteiVol == 1m && TextExtensions.isNotNull(dPrtsRc.Code))
			{
				decimal lots = SqlHelper.GetDcm("Select LOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + SqlHelper.MojiIns(dPrtsRc.Code) + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO");
				if (lots == 0m)
				{
					lots = 1m;
				}

				dPrtsRc.UsageFixed /= lots;
			}

			// The quantity comes from the parent quantity, the usage fields and both Furyou
			// values; it is passed on as OyaVol to every child.
			costRc.Vol = SqlHelper.SiyouCostVol(OyaVol, dPrtsRc.Usage, dPrtsRc.UsageWeight, dPrtsRc.UsageFixed, itemTable.Furyou, dPrtsRc.Furyou);
			costRc.Himoku = dItemRc.Himoku;
			int doFukusuu = SqlHelper.GetDoFukusuu(costRc.Code);
			string itemCond = " i.CODE=" + SqlHelper.MojiIns(costRc.Code) + " and i.BUMO=" + SqlHelper.MojiIns(costRc.Bumo);
			string priceSql = "(Select i.CODE,i.BUMO,i.SSUMPRICE as SPRICE from " + AppStartup.ItemTbl + " i where " + itemCond + ")";
			DataRowEditor priceRow = new DataRowEditor();
			// The standard price is the average SSUMPRICE of the item rows for this CODE and BUMO.
			// Price and amount are rounded to PeriodHyoujiTanka digits, and with no row both stay
			// at their cleared values.
			if (priceRow.GetSQL("Select CODE,Avg(SPRICE) as SPRICE from (\r\n" + priceSql + "\r\n) TMP Group by CODE"))
			{
				costRc.SPrice = UiMessages.OrgF45(priceRow.SPrice, SystemSettings.PeriodHyoujiTanka, 0);
				costRc.SGaku = SqlHelper.SiyouCostVol(OyaVol, dPrtsRc.Usage, dPrtsRc.UsageWeight, dPrtsRc.UsageFixed, dItemRc.Furyou, dPrtsRc.Furyou);
				costRc.SGaku = UiMessages.OrgF45(costRc.SGaku * priceRow.SPrice, SystemSettings.PeriodHyoujiTanka, 0);
				// Items whose DoFukusuu is in AppGlobals.SikyuuSet get a negated price and amount,
				// so they lower the totals.
				if (TextExtensions.In(doFukusuu, AppGlobals.SikyuuSet))
				{
					costRc.SPrice = -costRc.SPrice;
					costRc.SGaku = -costRc.SGaku;
				}
			}

			// The actual price is averaged the same way from ZaikTbl rows matching the item's
			// HOKAN.
			priceSql = "(Select i.CODE,i.BUMO,z.ASUMPRICE as APRICE from " + AppStartup.ZaikTbl + " z," + AppStartup.ItemTbl + " i  where z.CODE=i.CODE and i.HOKAN=z.HOKAN and " + itemCond + ")";
			priceRow = new DataRowEditor();
			if (priceRow.GetSQL("Select CODE,Avg(APRICE) as APRICE from (\r\n" + priceSql + "\r\n) TMP Group by CODE"))
			{
				costRc.APrice = UiMessages.OrgF45(priceRow.APrice, SystemSettings.PeriodHyoujiTanka, 0);
				costRc.AGaku = SqlHelper.SiyouCostVol(OyaVol, dPrtsRc.Usage, dPrtsRc.UsageWeight, dPrtsRc.UsageFixed, dItemRc.Furyou, dPrtsRc.Furyou);
				costRc.AGaku = UiMessages.OrgF45(costRc.AGaku * priceRow.APrice, SystemSettings.PeriodHyoujiTanka, 0);
				if (TextExtensions.In(doFukusuu, AppGlobals.SikyuuSet))
				{
					costRc.APrice = -costRc.APrice;
					costRc.AGaku = -costRc.AGaku;
				}
			}

			costTable.Insert(costRc);
		}
		else
		{
			if (SiteiVol == 1m && TextExtensions.isNotNull(dPrtsRc.Code))
			{
				decimal lots = SqlHelper.GetDcm("Select LOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + SqlHelper.MojiIns(dPrtsRc.Code) + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO");
				if (lots == 0m)
				{
					lots = 1m;
				}

				dPrtsRc.UsageFixed /= lots;
			}

			costRc.Vol = SqlHelper.SiyouCostVol(OyaVol, dPrtsRc.Usage, dPrtsRc.UsageWeight, dPrtsRc.UsageFixed, itemTable.Furyou, dPrtsRc.Furyou);
			// IncludeKoutei 2 passes true, so MakeKoutCost sums processes per HIMOKU;
			// IncludeKoutei 1 writes one row per process.
			MakeKoutCost(dItemRc, costRc.Vol, SystemSettings.IncludeKoutei == 2);
		}

		// Children are searched at CaleP's date when SearchPrtsByNDate is set. Otherwise the date
		// is CaleP moved by the item's Kouki plus Kouki2 through CaleOiage.
		int oiageCale = UiMessages.CaleOiage(CaleP, dItemRc.Kouki + dItemRc.Kouki2, 0);
		string searchDate = "";
		if (SystemSettings.SearchPrtsByNDate)
		{
			searchDate = UiMessages.GetDate(CaleP);
		}
		else
		{
			searchDate = UiMessages.GetDate(oiageCale);
		}

		if (partsSearcher.SearchPrts(Level, dItemRc.Code, dItemRc.Bumo, Opt, out parts, out var _, 4, 0))
		{
			do
			{
				AppStartup.Counter.CMsg2(parts.KCode);
				// Cancelling ends this level's loop, and each caller checks again before its next
				// child.
				if (AppStartup.Counter.Canceled)
				{
					break;
				}

				// Only children accepted by OyakYuukMemory for the search date are costed.
				// itemTable moves to the child first because the recursive call reads it. The
				// child's index is oiageCale moved by its Lead plus Lead2, always taken from
				// oiageCale, so overwriting CaleP does not build up.
				if (SqlHelper.OyakYuukMemory(searchDate, parts))
				{
					itemTable.FindCodeBumo(parts.KCode, "", true);
					CaleP = UiMessages.CaleOiage(oiageCale, itemTable.Lead + itemTable.Lead2, 0);
					SonsNew(PartsSearcher.MagoLevel + 1, itemTable.All, costRc.Vol, SiteiVol, parts, CaleP, Opt);
				}
			}
			while (partsSearcher.NextPrts(Level, out parts, out _, 4, 0));
		}
	}

	/// <summary>
	/// Writes cost rows for the processes of the item's JCode in KBAN order, each at quantity
	/// KoutMotoVol. A process price is the average SPRICE/APRICE from TankTbl for the code, VENDOR
	/// and WCODE, plus a time charge from JikaTbl, and its amount is price × quantity. With
	/// DoSumHimoku, rows are merged per HIMOKU and inserted after the loop; otherwise each gets
	/// KBan and WCode and is inserted at once.
	/// </summary>
	public void MakeKoutCost(TItemRc dItemRc, decimal KoutMotoVol, bool DoSumHimoku)
	{
		if (TextExtensions.isNull(dItemRc.JCode))
		{
			return;
		}

		DataRowEditor processes = new DataRowEditor();
		DataRowEditor priceRow = new DataRowEditor();
		if (processes.GetSQL("select k.JCODE,k.KBAN,w.WCODE,w.HIMOKU,w.VENDOR,w.FURYOU from " + AppStartup.KoutTbl + " k left join " + AppStartup.WorkTbl + " w on k.WCODE=w.WCODE where JCODE=" + SqlHelper.MojiIns(dItemRc.JCode) + " order by k.KBAN"))
		{
			Dictionary<int, TCostRc> himokuCosts = new Dictionary<int, TCostRc>();
			TCostRc costRc = default(TCostRc);
			do
			{
				costRc.Clear();
				costRc.Code = dItemRc.Code;
				costRc.Name = SqlHelper.GetName(dItemRc.Code);
				costRc.Bumo = dItemRc.Bumo;
				costRc.Himoku = processes.Himoku;
				costRc.Vol = KoutMotoVol;
				if (priceRow.GetSQL("select CODE,VENDOR,WCODE,AVG(SPRICE) as SPRICE,AVG(APRICE) as APRICE from " + AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns(dItemRc.Code) + " and VENDOR=" + SqlHelper.MojiIns(processes.Vendor) + " and WCODE=" + SqlHelper.MojiIns(processes.WCode) + " group by CODE,VENDOR,WCODE"))
				{
					costRc.SPrice = priceRow.SPrice;
					costRc.APrice = priceRow.APrice;
				}

				if (priceRow.GetSQL("select CODE,VENDOR,WCODE,DTIME,STIME,ADTIME,ATIME,DANSUU,SOUSUUIN from " + AppStartup.JikaTbl + " where CODE=" + SqlHelper.MojiIns(dItemRc.Code) + " and VENDOR=" + SqlHelper.MojiIns(processes.Vendor) + " and WCODE=" + SqlHelper.MojiIns(processes.WCode)))
				{
					decimal rate = SqlHelper.GetDcm("select RATE from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(processes.Vendor));
					// The standard charge is DTime combined with the item's LotS through Waru,
					// plus STime, times the vendor section's RATE. The actual charge is ADTime
					// times Waru1 of the step count and SousuuIn, plus ATime, times RATE.
					costRc.SPrice += (UiMessages.Waru(priceRow.DTime, dItemRc.LotS) + priceRow.STime) * rate;
					costRc.APrice += (priceRow.ADTime * UiMessages.Waru1(priceRow.StepCount, priceRow.SousuuIn) + priceRow.ATime) * rate;
				}

				// The record was cleared at the top of the pass, so these sums start from 0.
				costRc.SGaku += costRc.SPrice * KoutMotoVol;
				costRc.AGaku += costRc.APrice * KoutMotoVol;
				if (DoSumHimoku)
				{
					// A repeated HIMOKU keeps the first RcNo, adds the prices and recomputes the
					// amounts from the summed price. HIMOKU 3 processes at 30 and 20 with quantity
					// 4 give price 50 and amount 200.
					if (himokuCosts.ContainsKey(costRc.Himoku))
					{
						TCostRc existing = himokuCosts[costRc.Himoku];
						costRc.RcNo = existing.RcNo;
						costRc.SPrice += existing.SPrice;
						costRc.APrice += existing.APrice;
						costRc.SGaku = costRc.SPrice * KoutMotoVol;
						costRc.AGaku = costRc.APrice * KoutMotoVol;
						himokuCosts[costRc.Himoku] = costRc;
					}
					else
					{
						// A new HIMOKU takes the next RcNo now, so a merged row keeps the number
						// of its first process.
						int num = (recordCounter = recordCounter + 1);
						costRc.RcNo = num;
						himokuCosts.Add(costRc.Himoku, costRc);
					}

					// continue in the do-while still evaluates processes.Next().
					continue;
				}

				costRc.KBan = processes.BatchNumber;
				costRc.WCode = processes.WCode;
				int num2 = (recordCounter = recordCounter + 1);
				costRc.RcNo = num2;
				costTable.Insert(costRc);
			}
			while (processes.Next());
			if (himokuCosts.Count > 0)
			{
				foreach (KeyValuePair<int, TCostRc> pair in himokuCosts)
				{
					costTable.Insert(pair.Value);
				}
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. The option, volume, date and BUMO toolbar items start hidden; they are
	/// exactly the items Each_Load puts in btnVBarItem.Tag. The button, menu and key handlers used
	/// above are attached here, and shukeiGrid is added small and invisible.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(CostForm));
		DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
		barItem = new StatefulToolStrip();
		btnVBarItem = new MacroButton(components);
		lblOpt = new ToolStripLabel();
		edtOpt = new TToolStripTextBox();
		lblVol = new ToolStripLabel();
		edtVol = new TToolStripTextBox();
		lblDate = new ToolStripLabel();
		edtDate = new TToolStripTextBox();
		lblBumo = new ToolStripLabel();
		btnBumo = new MacroButton(components);
		edtBumo = new TToolStripTextBox();
		lblCode = new ToolStripLabel();
		btnCode = new MacroButton(components);
		edtCode = new TToolStripTextBox();
		ddbKoutei = new MacroDropDownButton();
		btnCalcItemOnly = new MacroMenuItem();
		btnCalcByKoutei = new MacroMenuItem();
		btnCalcHimoku = new MacroMenuItem();
		toolStripSeparator1 = new ToolStripSeparator();
		btnShuukei = new MacroButton(components);
		btnSeihin = new MacroButton(components);
		pnlTotal = new Panel();
		editSa = new TextBoxWithLabel();
		editAct = new TextBoxWithLabel();
		editArariA = new TextBoxWithLabel();
		label17 = new Label();
		label13 = new Label();
		editActB = new TextBoxWithLabel();
		editSt = new TextBoxWithLabel();
		editArariS = new TextBoxWithLabel();
		editStB = new TextBoxWithLabel();
		editName = new TextBoxWithLabel();
		seihinAllToolStripMenuItem = new MacroMenuItem(components);
		shukeiGrid = new OrderGrid(components);
		((ISupportInitialize)SourceBinding).BeginInit();
		DPanelSQL.SuspendLayout();
		TabCntMain.SuspendLayout();
		TabMain.SuspendLayout();
		TabSub.SuspendLayout();
		DPnlTrans.SuspendLayout();
		Pnl00Sita.SuspendLayout();
		BatchPanel.SuspendLayout();
		DPnlCale.SuspendLayout();
		SplitBase.SuspendLayout();
		DPnlSort.SuspendLayout();
		plSort.SuspendLayout();
		barItem.SuspendLayout();
		pnlTotal.SuspendLayout();
		((ISupportInitialize)shukeiGrid).BeginInit();
		SuspendLayout();
		DPanelSQL.Location = new Point(691, 347);
		DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
		DockPanelCondition.Location = new Point(772, 256);
		PnlHeader.Size = new Size(997, 38);
		DPnlTxMessage.Location = new Point(750, 287);
		DPnlTrans.Location = new Point(723, 320);
		DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
		DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
		BatchPanel.Location = new Point(796, 229);
		BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
		BatchPanel.Controls.SetChildIndex(ECValue, 0);
		BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
		BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
		DPnlCale.Controls.SetChildIndex(Calendar, 0);
		DPnlSort.Controls.SetChildIndex(plSort, 0);
		barItem._AllUpOnClosing = false;
		barItem.ClickThrough = false;
		barItem.Dock = DockStyle.None;
		barItem.Items.AddRange(new ToolStripItem[]
		{
			btnVBarItem, lblOpt, edtOpt, lblVol, edtVol, lblDate, edtDate, lblBumo, btnBumo, edtBumo,
			lblCode, btnCode, edtCode, ddbKoutei, toolStripSeparator1, btnShuukei, btnSeihin
		});
		barItem.Location = new Point(27, 56);
		barItem.Name = "BarItem";
		barItem.Size = new Size(746, 25);
		barItem.TabIndex = 18;
		barItem.Text = "BarCode";
		btnVBarItem._WriteSelectedRows = true;
		btnVBarItem.CheckOnClick = true;
		btnVBarItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
		btnVBarItem.Image = (Image)resources.GetObject("BtnV_BarItem.Image");
		btnVBarItem.ImageTransparentColor = Color.Magenta;
		btnVBarItem.Name = "BtnV_BarItem";
		btnVBarItem.Size = new Size(23, 22);
		btnVBarItem.Text = MessageTranslator.TransMsg(36569);
		lblOpt.Name = "LblOpt";
		lblOpt.Size = new Size(51, 22);
		lblOpt.Text = MessageTranslator.TransMsg(3234);
		lblOpt.Visible = false;
		edtOpt.Name = "EdtOpt";
		edtOpt.Size = new Size(50, 25);
		edtOpt.Visible = false;
		lblVol.Name = "LblVol";
		lblVol.Size = new Size(31, 22);
		lblVol.Text = MessageTranslator.TransMsg(1176);
		lblVol.Visible = false;
		edtVol.Name = "EdtVol";
		edtVol.Size = new Size(30, 25);
		edtVol.Tag = "1";
		edtVol.Text = "1";
		edtVol.Visible = false;
		lblDate.Name = "LblDate";
		lblDate.Size = new Size(55, 22);
		lblDate.Text = MessageTranslator.TransMsg(30973);
		lblDate.Visible = false;
		edtDate.Name = "EdtDate";
		edtDate.Size = new Size(55, 25);
		edtDate.Tag = "2";
		edtDate.Visible = false;
		lblBumo.Name = "LblBumo";
		lblBumo.Size = new Size(55, 22);
		lblBumo.Text = MessageTranslator.TransMsg(1916);
		lblBumo.Visible = false;
		btnBumo._WriteSelectedRows = true;
		btnBumo.DisplayStyle = ToolStripItemDisplayStyle.Image;
		btnBumo.Image = (Image)resources.GetObject("BtnBumo.Image");
		btnBumo.ImageTransparentColor = Color.Magenta;
		btnBumo.Name = "BtnBumo";
		btnBumo.Size = new Size(23, 22);
		btnBumo.ToolTipText = MessageTranslator.TransMsg(30974);
		btnBumo.Visible = false;
		btnBumo.Click += SearchButton_Click;
		edtBumo.Name = "EdtBumo";
		edtBumo.Size = new Size(60, 25);
		edtBumo.Tag = "3";
		edtBumo.Visible = false;
		lblCode.Name = "LblCode";
		lblCode.Size = new Size(31, 22);
		lblCode.Text = MessageTranslator.TransMsg(2247);
		btnCode._WriteSelectedRows = true;
		btnCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
		btnCode.Image = (Image)resources.GetObject("BtnCode.Image");
		btnCode.ImageTransparentColor = Color.Magenta;
		btnCode.Name = "BtnCode";
		btnCode.Size = new Size(23, 22);
		btnCode.ToolTipText = MessageTranslator.TransMsg(30975);
		btnCode.Click += SearchButton_Click;
		edtCode.Name = "EdtCode";
		edtCode.Size = new Size(120, 25);
		edtCode.Tag = "4";
		edtCode.KeyDown += EdtCode_KeyDown;
		ddbKoutei.DisplayStyle = ToolStripItemDisplayStyle.Text;
		ddbKoutei.DropDownItems.AddRange(new ToolStripItem[3] { btnCalcItemOnly, btnCalcByKoutei, btnCalcHimoku });
		ddbKoutei.Image = (Image)resources.GetObject("DDBKoutei.Image");
		ddbKoutei.ImageTransparentColor = Color.Magenta;
		ddbKoutei.Name = "DDBKoutei";
		ddbKoutei.Size = new Size(100, 22);
		ddbKoutei.Text = MessageTranslator.TransMsg(44473);
		btnCalcItemOnly.CheckOnClick = true;
		btnCalcItemOnly.Name = "BtnCalcItemOnly";
		btnCalcItemOnly.Size = new Size(263, 22);
		btnCalcItemOnly.Text = MessageTranslator.TransMsg(44474);
		btnCalcItemOnly.Click += KouteiMenuItem_Click;
		btnCalcByKoutei.CheckOnClick = true;
		btnCalcByKoutei.Name = "BtnCalcByKoutei";
		btnCalcByKoutei.Size = new Size(263, 22);
		btnCalcByKoutei.Text = MessageTranslator.TransMsg(44475);
		btnCalcByKoutei.Click += KouteiMenuItem_Click;
		btnCalcHimoku.CheckOnClick = true;
		btnCalcHimoku.Name = "BtnCalcHimoku";
		btnCalcHimoku.Size = new Size(263, 22);
		btnCalcHimoku.Text = MessageTranslator.TransMsg(44476);
		btnCalcHimoku.Click += KouteiMenuItem_Click;
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new Size(6, 25);
		btnShuukei._WriteSelectedRows = true;
		btnShuukei.DisplayStyle = ToolStripItemDisplayStyle.Text;
		btnShuukei.ForeColor = Color.Maroon;
		btnShuukei.Image = (Image)resources.GetObject("BtnShuukei.Image");
		btnShuukei.ImageTransparentColor = Color.Magenta;
		btnShuukei.Name = "BtnShuukei";
		btnShuukei.Size = new Size(35, 19);
		btnShuukei.Text = MessageTranslator.TransMsg(3814);
		btnShuukei.Click += BtnShuukei_Click;
		btnSeihin._WriteSelectedRows = true;
		btnSeihin.DisplayStyle = ToolStripItemDisplayStyle.Text;
		btnSeihin.ForeColor = Color.Maroon;
		btnSeihin.Image = (Image)resources.GetObject("BtnSeihin.Image");
		btnSeihin.ImageTransparentColor = Color.Magenta;
		btnSeihin.Name = "BtnSeihin";
		btnSeihin.Size = new Size(59, 19);
		btnSeihin.Text = MessageTranslator.TransMsg(9710);
		btnSeihin.Click += BtnSeihin_Click;
		pnlTotal.BorderStyle = BorderStyle.Fixed3D;
		pnlTotal.Controls.Add(editSa);
		pnlTotal.Controls.Add(editAct);
		pnlTotal.Controls.Add(editArariA);
		pnlTotal.Controls.Add(label17);
		pnlTotal.Controls.Add(label13);
		pnlTotal.Controls.Add(editActB);
		pnlTotal.Controls.Add(editSt);
		pnlTotal.Controls.Add(editArariS);
		pnlTotal.Controls.Add(editStB);
		pnlTotal.Controls.Add(editName);
		pnlTotal.Location = new Point(12, 97);
		pnlTotal.Name = "PnlTotal";
		pnlTotal.Size = new Size(1085, 31);
		pnlTotal.TabIndex = 38;
		editSa.EditorWidth = 70;
		editSa._Caption = MessageTranslator.TransMsg(2920);
		editSa._DefNum = new decimal(new int[4]);
		editSa._FieldType = AppGlobals.TFieldType.ftString;
		editSa._HintMsg = null;
		editSa._ImeMode = ImeMode.NoControl;
		editSa._LblPos = AppGlobals.EditLabelPos.Left;
		editSa.MaxValue = new decimal(new int[4]);
		editSa.MinValue = new decimal(new int[4]);
		editSa._PropertyName = "";
		editSa._RowCount = 0;
		editSa._StrVal = "";
		editSa._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editSa._UseSSBinding = false;
		editSa.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editSa.LabelForeColor = SystemColors.ControlText;
		editSa.Location = new Point(952, 3);
		editSa.Name = "EditSa";
		editSa.ScrollBars = ScrollBars.None;
		editSa.Size = new Size(102, 20);
		editSa.TabIndex = 46;
		editSa.TextAlign = HorizontalAlignment.Left;
		editSa.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editSa.TxBxForeColor = SystemColors.ControlText;
		editAct.EditorWidth = 70;
		editAct._Caption = MessageTranslator.TransMsg(11164);
		editAct._DefNum = new decimal(new int[4]);
		editAct._FieldType = AppGlobals.TFieldType.ftString;
		editAct._HintMsg = null;
		editAct._ImeMode = ImeMode.NoControl;

		editAct._LblPos = AppGlobals.EditLabelPos.Left;
		editAct.MaxValue = new decimal(new int[4]);
		editAct.MinValue = new decimal(new int[4]);
		editAct._PropertyName = "";
		editAct._RowCount = 0;
		editAct._StrVal = "";
		editAct._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editAct._UseSSBinding = false;
		editAct.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editAct.LabelForeColor = SystemColors.ControlText;
		editAct.Location = new Point(725, 3);
		editAct.Name = "EditAct";
		editAct.ScrollBars = ScrollBars.None;
		editAct.Size = new Size(102, 20);
		editAct.TabIndex = 46;
		editAct.TextAlign = HorizontalAlignment.Left;
		editAct.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editAct.TxBxForeColor = SystemColors.ControlText;
		editArariA.EditorWidth = 70;
		editArariA._Caption = MessageTranslator.TransMsg(9718);
		editArariA._DefNum = new decimal(new int[4]);
		editArariA._FieldType = AppGlobals.TFieldType.ftString;
		editArariA._HintMsg = null;
		editArariA._ImeMode = ImeMode.NoControl;
		editArariA._LblPos = AppGlobals.EditLabelPos.Left;
		editArariA.MaxValue = new decimal(new int[4]);
		editArariA.MinValue = new decimal(new int[4]);
		editArariA._PropertyName = "";
		editArariA._RowCount = 0;
		editArariA._StrVal = "";
		editArariA._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editArariA._UseSSBinding = false;
		editArariA.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editArariA.LabelForeColor = SystemColors.ControlText;
		editArariA.Location = new Point(833, 3);
		editArariA.Name = "EditArariA";
		editArariA.ScrollBars = ScrollBars.None;
		editArariA.Size = new Size(102, 20);
		editArariA.TabIndex = 45;
		editArariA.TextAlign = HorizontalAlignment.Left;
		editArariA.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editArariA.TxBxForeColor = SystemColors.ControlText;
		label17.ForeColor = Color.MediumBlue;
		label17.Location = new Point(558, 3);
		label17.Name = "label17";
		label17.Size = new Size(54, 24);
		label17.TabIndex = 13;
		label17.Text = MessageTranslator.TransMsg(30976);
		label13.ForeColor = Color.MediumBlue;
		label13.Location = new Point(174, 3);
		label13.Name = "label13";
		label13.Size = new Size(54, 24);
		label13.TabIndex = 9;
		label13.Text = MessageTranslator.TransMsg(30977);
		editActB.EditorWidth = 70;
		editActB._Caption = MessageTranslator.TransMsg(4600);
		editActB._DefNum = new decimal(new int[4]);
		editActB._FieldType = AppGlobals.TFieldType.ftString;
		editActB._HintMsg = null;
		editActB._ImeMode = ImeMode.NoControl;
		editActB._LblPos = AppGlobals.EditLabelPos.Left;
		editActB.MaxValue = new decimal(new int[4]);
		editActB.MinValue = new decimal(new int[4]);
		editActB._PropertyName = "";
		editActB._RowCount = 0;
		editActB._StrVal = "";
		editActB._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editActB._UseSSBinding = false;
		editActB.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editActB.LabelForeColor = SystemColors.ControlText;
		editActB.Location = new Point(618, 3);
		editActB.Name = "EditActB";
		editActB.ScrollBars = ScrollBars.None;
		editActB.Size = new Size(102, 20);
		editActB.TabIndex = 44;
		editActB.TextAlign = HorizontalAlignment.Left;
		editActB.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editActB.TxBxForeColor = SystemColors.ControlText;
		editSt.EditorWidth = 70;
		editSt._Caption = MessageTranslator.TransMsg(11164);
		editSt._DefNum = new decimal(new int[4]);
		editSt._FieldType = AppGlobals.TFieldType.ftString;
		editSt._HintMsg = null;
		editSt._ImeMode = ImeMode.NoControl;
		editSt._LblPos = AppGlobals.EditLabelPos.Left;
		editSt.MaxValue = new decimal(new int[4]);
		editSt.MinValue = new decimal(new int[4]);
		editSt._PropertyName = "";
		editSt._RowCount = 0;
		editSt._StrVal = "";
		editSt._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editSt._UseSSBinding = false;
		editSt.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editSt.LabelForeColor = SystemColors.ControlText;
		editSt.Location = new Point(342, 3);
		editSt.Name = "EditSt";
		editSt.ScrollBars = ScrollBars.None;
		editSt.Size = new Size(102, 20);
		editSt.TabIndex = 43;
		editSt.TextAlign = HorizontalAlignment.Left;
		editSt.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editSt.TxBxForeColor = SystemColors.ControlText;
		editArariS.EditorWidth = 70;
		editArariS._Caption = MessageTranslator.TransMsg(9718);
		editArariS._DefNum = new decimal(new int[4]);
		editArariS._FieldType = AppGlobals.TFieldType.ftString;
		editArariS._HintMsg = null;
		editArariS._ImeMode = ImeMode.NoControl;
		editArariS._LblPos = AppGlobals.EditLabelPos.Left;
		editArariS.MaxValue = new decimal(new int[4]);
		editArariS.MinValue = new decimal(new int[4]);
		editArariS._PropertyName = "";
		editArariS._RowCount = 0;
		editArariS._StrVal = "";
		editArariS._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editArariS._UseSSBinding = false;
		editArariS.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editArariS.LabelForeColor = SystemColors.ControlText;
		editArariS.Location = new Point(450, 3);
		editArariS.Name = "EditArariS";
		editArariS.ScrollBars = ScrollBars.None;
		editArariS.Size = new Size(102, 20);
		editArariS.TabIndex = 42;
		editArariS.TextAlign = HorizontalAlignment.Left;
		editArariS.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editArariS.TxBxForeColor = SystemColors.ControlText;
		editStB.EditorWidth = 70;
		editStB._Caption = MessageTranslator.TransMsg(4600);
		editStB._DefNum = new decimal(new int[4]);
		editStB._FieldType = AppGlobals.TFieldType.ftString;
		editStB._HintMsg = null;
		editStB._ImeMode = ImeMode.NoControl;
		editStB._LblPos = AppGlobals.EditLabelPos.Left;
		editStB.MaxValue = new decimal(new int[4]);
		editStB.MinValue = new decimal(new int[4]);
		editStB._PropertyName = "";
		editStB._RowCount = 0;
		editStB._StrVal = "";
		editStB._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editStB._UseSSBinding = false;
		editStB.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editStB.LabelForeColor = SystemColors.ControlText;
		editStB.Location = new Point(234, 3);
		editStB.Name = "EditStB";
		editStB.ScrollBars = ScrollBars.None;
		editStB.Size = new Size(102, 20);
		editStB.TabIndex = 41;
		editStB.TextAlign = HorizontalAlignment.Left;
		editStB.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editStB.TxBxForeColor = SystemColors.ControlText;
		editName.EditorWidth = 130;
		editName._Caption = MessageTranslator.TransMsg(1740);
		editName._DefNum = new decimal(new int[4]);
		editName._FieldType = AppGlobals.TFieldType.ftString;
		editName._HintMsg = null;
		editName._ImeMode = ImeMode.NoControl;
		editName._LblPos = AppGlobals.EditLabelPos.Left;
		editName.MaxValue = new decimal(new int[4]);
		editName.MinValue = new decimal(new int[4]);
		editName._PropertyName = "";
		editName._RowCount = 0;
		editName._StrVal = "";
		editName._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
		editName._UseSSBinding = false;
		editName.LabelFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editName.LabelForeColor = SystemColors.ControlText;
		editName.Location = new Point(13, 3);
		editName.Name = "EditName";
		editName.ScrollBars = ScrollBars.None;
		editName.Size = new Size(158, 20);
		editName.TabIndex = 40;
		editName.TextAlign = HorizontalAlignment.Left;
		editName.EditorFont = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		editName.TxBxForeColor = SystemColors.ControlText;
		seihinAllToolStripMenuItem.Name = "SeihinAllToolStripMenuItem";
		seihinAllToolStripMenuItem.Size = new Size(184, 22);
		seihinAllToolStripMenuItem.Text = MessageTranslator.TransMsg(42202);
		seihinAllToolStripMenuItem.Click += SeihinAll_Click;
		shukeiGrid.RowAKubu = "";
		shukeiGrid.AllowUserToAddRows = false;
		shukeiGrid.AllowUserToOrderColumns = true;
		shukeiGrid.AllowUserToResizeRows = false;
		alternatingCellStyle.BackColor = Color.FromArgb(209, 224, 237);
		shukeiGrid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
		shukeiGrid.Code = "";
		shukeiGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		shukeiGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
		shukeiGrid.EnableHeadersVisualStyles = false;
		shukeiGrid.FDate = "";
		shukeiGrid.Hand = 0;
		shukeiGrid.Location = new Point(378, 211);
		shukeiGrid.MultiSelect = false;
		shukeiGrid.Name = "ShukeiGrid";
		shukeiGrid.RowPEda = 0;
		shukeiGrid.POrder = "";
		shukeiGrid.RowRBan = 0;
		shukeiGrid.RowHeadersWidth = 21;
		shukeiGrid.RowTemplate.Height = 21;
		shukeiGrid.Size = new Size(59, 51);
		shukeiGrid.TabIndex = 47;
		shukeiGrid.Visible = false;
		AutoScaleDimensions = new SizeF(6f, 12f);
		ClientSize = new Size(1209, 729);
		Controls.Add(shukeiGrid);
		Controls.Add(barItem);
		Controls.Add(pnlTotal);
		Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		Name = "QCost";
		Text = "QCost";
		FormClosing += CostForm_FormClosing;
		Controls.SetChildIndex(PnlShadow00, 0);
		Controls.SetChildIndex(SplitBase, 0);
		Controls.SetChildIndex(DPnlSort, 0);
		Controls.SetChildIndex(DPnlCale, 0);
		Controls.SetChildIndex(DPnl10Key, 0);
		Controls.SetChildIndex(BatchPanel, 0);
		Controls.SetChildIndex(DockPanelCondition, 0);
		Controls.SetChildIndex(DPnlTxMessage, 0);
		Controls.SetChildIndex(DPnlTrans, 0);
		Controls.SetChildIndex(DPanelSQL, 0);
		Controls.SetChildIndex(PnlHeader, 0);
		Controls.SetChildIndex(pnlTotal, 0);
		Controls.SetChildIndex(barItem, 0);
		Controls.SetChildIndex(shukeiGrid, 0);
		((ISupportInitialize)SourceBinding).EndInit();
		DPanelSQL.ResumeLayout(false);
		DPanelSQL.PerformLayout();
		TabCntMain.ResumeLayout(false);
		TabMain.ResumeLayout(false);
		TabSub.ResumeLayout(false);
		DPnlTrans.ResumeLayout(false);
		DPnlTrans.PerformLayout();
		Pnl00Sita.ResumeLayout(false);
		Pnl00Sita.PerformLayout();
		BatchPanel.ResumeLayout(false);
		BatchPanel.PerformLayout();
		DPnlCale.ResumeLayout(false);
		DPnlCale.PerformLayout();
		SplitBase.ResumeLayout(false);
		DPnlSort.ResumeLayout(false);
		DPnlSort.PerformLayout();
		plSort.ResumeLayout(false);
		plSort.PerformLayout();
		barItem.ResumeLayout(false);
		barItem.PerformLayout();
		pnlTotal.ResumeLayout(false);
		((ISupportInitialize)shukeiGrid).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
