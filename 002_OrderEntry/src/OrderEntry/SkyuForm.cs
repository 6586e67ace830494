/*
 * Handles a billing screen: it produces one billing row per customer from filtered delivery rows,
 * and it can split, delete and print those rows. The main tab lists deliveries narrowed by
 * customer or closing day through MakeFilter. The sub tab lists billing rows, and entering a row
 * fills the footer grid with its sales lines. A closing run goes BtnCalc_Click, then the DPnlCalc
 * dialog, then CalcExec, then DoCalcUriage, then CalcUriage, all inside one transaction. CalcExec
 * must first narrow MainDh, because CalcUriage reads MainDh.FromActStr and WhereActStr, and
 * DoCalcUriage must set AppGlobals.Zenkaishime and Shime before its updates run. Printing writes
 * billing and delivery CSV files under a locked control file and can then stamp the printed rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public class SkyuForm : DataEntryForm
	{
		/// <summary>
		/// GetSkyuData builds its query from Instance.ActiveDh rather than from this, so Instance
		/// has to point at the live form before printing.
		/// </summary>
		public static SkyuForm Instance;
		public static Type FormType = typeof(SkyuForm);
		/// <summary>
		/// Created in the constructor and also assigned to Lib, so the base form and this form work
		/// on the same model object.
		/// </summary>
		public ConcreteModel FrmLib;
		/// <summary>
		/// Docked at the bottom of PnlBaseSub.Panel2 together with PnlFooter, so moving it resizes
		/// the footer grid; its position is saved on tab change and on closing.
		/// </summary>
		public Splitter Splitter1 = new Splitter();
		/// <summary>
		/// Snapshot taken by SetOrgBtnsChecked and written back by ReSetBtnsChecked; it holds the
		/// closing-day button state.
		/// </summary>
		public bool OrgBtnSimebiChecked;
		/// <summary>
		/// Same snapshot for the customer button.
		/// </summary>
		public bool OrgBtnCustChecked;
		/// <summary>
		/// Read from settings in Each_Load, where a stored 0 becomes 200, copied from Splitter1
		/// when the main tab becomes active and written back when the sub tab does.
		/// </summary>
		int splitdistance;	// 分割比率の保存用
		/// <summary>
		/// Filled in Each_Load from AppGlobals.DDListPayH; the key is the text after ':' in each
		/// entry and the value the text before it, and a repeated key keeps its first value.
		/// </summary>
		Dictionary<string, string> SpecialCode = new Dictionary<string, string>();	// 配管価格の特殊物品

		/// <summary>
		/// Computes tax for one amount, both for the split dialog and for the per-rate branch of
		/// CalcUriage.
		/// </summary>
		ReceManager TaxJ = new ReceManager(AppStartup.Network);		// 計算用消費税計算

		/// <summary>
		/// Created in Each_Load, so ChangeRadioTuki, BtnCalc_Click and printing all need the form
		/// loaded before they call SimebiSet on it.
		/// </summary>
		AccountingFormatter bvsimebibtn = null;
		/// <summary>
		/// Re-entry guard: SortChange reselects the combo item, which raises SelectedIndexChanged
		/// into EtSimebiSearch; while this is true, that nested call clears the flag and returns
		/// instead of filtering again.
		/// </summary>
		bool flagsimebi = false;

		/// <summary>
		/// SQL column list built once in the constructor; PrepareSQL puts it in place of the
		/// "[INVOICETAX]" marker in the sub tab's select.
		/// </summary>
		string TaxInvoiceTaxStr = "";

		private System.ComponentModel.IContainer components = null;
		private StatefulToolStrip BarSkyu;
		private MacroButton BtnCalc;
		private ToolStripButton TBtnYoteiBunkatu;
		private ToolStripButton BtnDel;
		private MacroButton BtnSimebi;
		private TToolStripTextBox EtSimebi;
		private MacroButton BtnCust;
		private BaseTableComboBox CBoxHdVal;
		private MacroButton BtnReCalc;
		private TransactionPanel DPnlCalc;
		private TextBoxWithLabel EdtStart;
		private RadioButtonGroup RadioTuki;
		private TextBoxWithLabel EdtTuki;
		private TextBoxWithLabel EdtLast;
		private OrderGrid Grid;
		private Panel PnlFooter;
		private TransactionPanel DPnlBunkatu;
		private Label LblMotoEda;
		private Label label5;
		private Label LblMotoOrder;
		private Label label3;
		private Label label2;
		private TextBoxWithLabel EdtYoteigaku;

		/// <summary>
		/// Sets the base-form options, builds the designer controls and the model, and precomputes
		/// the per-tax-rate column SQL used by the sub tab.
		/// </summary>
		public SkyuForm()
		{
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseDousaBtn = true;
			InitializeComponent();

			// Lib is the base form's model reference; assigning FrmLib to it keeps both names on
			// one instance.
			FrmLib = new ConcreteModel();
			Lib = FrmLib;

			#region 課税請求の端数処理用
			// RoundFn holds the database's ceiling function name (CEILING on SQL Server, CEIL on
			// Oracle), and PowerR holds a POWER(10, n) term whose n comes from
			// SystemSettings.PeriodGaku.
			string RoundFn = "";
			string PowerR = "";
			switch(SqlHelper.DBType)
			{
				case TDBType.MSSQLType:
					RoundFn = "CEILING";
					PowerR = "POWER(10," + UiMessages.ConvS(SystemSettings.PeriodGaku, false) + ")";
					break;
				case TDBType.OracleType:
					RoundFn = "CEIL";
					PowerR = "POWER(10," + UiMessages.ConvS(SystemSettings.PeriodGaku, false) + ")";
					break;
			}
			// Produces four columns, URIAGEGAKU10, TAX10, URIAGEGAKU8 and TAX8, each a correlated
			// subquery over sales rows u that match the outer billing alias s on SKYORDER and
			// CUST, so the sub tab's FROM must expose aliases s and c. A rate with no rows yields
			// 0. Tax follows c.TAXH: 0 applies the rate to summed sales, with c.HASUUTAX -1 floor,
			// 0 round, 1 ceiling; 1 sums stored line tax; 2 backs tax out of sales plus tax.
			// Example at 10%: sales 10,000 plus tax 1,000 under TAXH 2 gives 11,000*10/110 =
			// 1,000.
			TaxInvoiceTaxStr = "" +
				SqlHelper.SetKakko(SqlHelper.SQL.Case(""
					, "when(select count(*) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=10) = 0 then 0"
					, "(select sum(u.URIAGEGAKU) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=10)"
					)) + " as URIAGEGAKU10,\r\n"
				+ SqlHelper.SetKakko(SqlHelper.SQL.Case(""
					, "when(select count(*) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=10) = 0 then 0"
					, SqlHelper.SQL.Case(
						"c.TAXH"
						, new List<string>() {
							" when 0 then " + SqlHelper.SQL.Case(
								"c.HASUUTAX"
								, new List<string>() {
									"when - 1 then(select FLOOR(sum(u.URIAGEGAKU) * 0.1 * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
									, "when 0 then(select ROUND(sum(u.URIAGEGAKU) * 0.1, 0) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
									, "when 1 then(select " + RoundFn + "(sum(u.URIAGEGAKU) * 0.1 * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
								})
							, " when 1 then (select sum(u.TAX) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
							, " when 2 then "+ SqlHelper.SQL.Case(
								"c.HASUUTAX"
								, new List<string>() {
									"when - 1 then(select FLOOR((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 10) / 110) * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
									, "when 0 then(select ROUND((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 10) / 110), 0) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
									, "when 1 then(select " + RoundFn + "((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 10) / 110) * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 10)"
								})
						}))) + " as TAX10,\r\n"
				+ SqlHelper.SetKakko(SqlHelper.SQL.Case(""
					, "when(select count(*) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=8) = 0 then 0"
					, "(select sum(u.URIAGEGAKU) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=8)"
					)) + " as URIAGEGAKU8,\r\n"
				+ SqlHelper.SetKakko(SqlHelper.SQL.Case(""
					, "when(select count(*) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE=8) = 0 then 0"
					, SqlHelper.SQL.Case(
						"c.TAXH"
						, new List<string>() {
							" when 0 then " + SqlHelper.SQL.Case(
								"c.HASUUTAX"
								, new List<string>() {
									"when - 1 then(select FLOOR(sum(u.URIAGEGAKU) * 0.08 * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
									, "when 0 then(select ROUND(sum(u.URIAGEGAKU) * 0.08, 0) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
									, "when 1 then(select " + RoundFn + "(sum(u.URIAGEGAKU) * 0.08 * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
								})
							, " when 1 then (select sum(u.TAX) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
							, " when 2 then "+ SqlHelper.SQL.Case(
								"c.HASUUTAX"
								, new List<string>() {
									"when - 1 then(select FLOOR((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 8) / 108) * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
									, "when 0 then(select ROUND((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 8) / 108), 0) from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
									, "when 1 then(select " + RoundFn + "((((sum(u.URIAGEGAKU) + sum(u.TAX)) * 8) / 108) * " + PowerR + " / " + PowerR + ") from " + AppStartup.UrikTbl + " u where s.SKYORDER = u.SKYORDER and s.CUST = u.CUST and u.TAXRATE = 8)"
								})
						}))) + " as TAX8\r\n"
				;
			#endregion

		}

		/// <summary>
		/// Runs once on load: it wires the dialog and filter events, parses the special-code list,
		/// restores the splitter, builds the 12-column footer grid and trims the navigation
		/// buttons.
		/// </summary>
		public override void Each_Load(Object sender , EventArgs e)
		{
			// 見出しボタン
			BtnTouroku00.Text = MessageTranslator.TransMsg(1936);	// '登録
			SetHint(BtnTouroku00, MessageTranslator.TransMsg(30853));	// "&Enter(登録)"

			// 特別な処理
			TBtnYoteiBunkatu.Enabled = false;
			// Split and delete act on a selected billing row, so they start disabled; TabChanged
			// turns them on only while the sub tab is active.
			BtnDel.Enabled = false;

			// 分割ダイアログのボタン設定
			DPnlBunkatu.BtnDo.Click += new EventHandler(DPnlBunkatu_BtnDo_Click);
			// The split dialog's buttons are hooked here rather than in InitializeComponent;
			// DPnlBunkatu_BtnDo_Click reads the labels that TBtnYoteiBunkatu_Click filled.
			DPnlBunkatu.BtnCancel.Click += new EventHandler(DPnlBunkatu_BtnCancel_Click);

			// サブタブではボタンは明細追加のみ
			BarDousa.Items.Remove(BtnAdd00);
			BarDousa.Items.Remove(BtnCancel00);

			// 配管価格の特殊物品
			string s = AppGlobals.DDListPayH;
			// Drops everything up to '=' so that the loop below sees only the ';'-separated
			// entries of the list.
			UiMessages.CutStr("=", ref s, false);
			while (TextExtensions.isNotNull(s))
			{
				// Each pass takes one ';' entry and then splits that entry at ':' into key text
				// and remaining value text.
				string val = UiMessages.CutStr(";", ref s, false);
				string key = UiMessages.CutStr(":", ref val, false);
				// Dictionary.Add throws on a repeated key, so the check lets the first occurrence
				// win.
				if (!SpecialCode.ContainsKey(val)) {
					SpecialCode.Add(val, key);
				}
			}
			// 見出しボタン
			SystemSettings.SetHint(BtnTouroku00, SystemSettings.KeyMainBtn);

			// サブタブではボタンは明細追加のみ
			BarDousa.Items.Remove(BtnAdd00);
			BarDousa.Items.Remove(BtnCancel00);

			// Built from SystemSettings; every SimebiSet call on it updates the closing-date
			// globals that the dialog and printing then read.
			bvsimebibtn = new AccountingFormatter(SystemSettings);
			
			// The dialog's run button starts the closing run through CalcExec.
			DPnlCalc.BtnDo.Click += new EventHandler(CalcExec);
			RadioTuki.On_Click += new RadioButtonGroup.Click(RadioTuki_Click);
			CBoxHdVal.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			CBoxHdVal.AutoCompleteSource = AutoCompleteSource.ListItems;
			//イベント追加
			EtSimebi.KeyDown += new KeyEventHandler(EtSimebi_KeyDown);
			// Enter in the customer combo goes to CBoxHdValSearch, and picking a list entry goes
			// to EtSimebiSearch, which also loads that customer's closing day.
			CBoxHdVal.KeyDown += new KeyEventHandler(CBoxHdValSearch);
			CBoxHdVal.SelectedIndexChanged += new EventHandler(EtSimebiSearch);

			//90幅使う時
			if (SystemSettings.SizeKaiuriHeader>0)
			{
				CBoxHdVal.AutoSize = false;
                CBoxHdVal.Width = SystemSettings.SizeKaiuriHeader;
            }

			#region 分割比率保持
			// Splitter1 shares Panel2 and bottom docking with PnlFooter, so dragging it changes
			// the footer grid's height.
			Splitter1.Parent = PnlBaseSub.Panel2;
			Splitter1.Dock = DockStyle.Bottom;
			TContRc localTContRc;
			localTContRc = new TContRc();
			// A position that was never saved reads back as 0 and is replaced by 200 pixels.
			localTContRc = CommonLib.GetRc(Name, "SplitterDistance", AppGlobals.AttribType.prv);
			if (localTContRc.IntVal == 0)
			{
				localTContRc.IntVal = 200;
			}
			splitdistance = localTContRc.IntVal;
			// メインタブでは非表示
			if (ActiveDh == MainDh)	{
				BarDousa.Visible = false;
			}
			#endregion

			#region pnlFooterサマリ表示用パネル
			// The footer panel holds Grid, which On_g_RowEnter refills with the sales lines of the
			// entered billing row.
			PnlFooter.Parent = PnlBaseSub.Panel2;
			PnlFooter.Dock = DockStyle.Bottom;
			Grid.Dock = DockStyle.Fill;
			// Column order must stay in step with the object array in On_g_RowEnter: customer
			// code, customer name, order, slip number, portion, item code, item name, account
			// class, sale date, sales amount, tax and total.
			Grid.ColumnCount = 12;

			Grid.Columns[0].HeaderText = MessageTranslator.TransMsg(44268);        //"得意先CD"
			Grid.Columns[0].Width = 100;
			Grid.Columns[0].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[1].HeaderText = MessageTranslator.TransMsg(44269);   //"得意先名"
			Grid.Columns[1].Width = 100;
			Grid.Columns[1].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[2].HeaderText = MessageTranslator.TransMsg(3315);               //"発注No"
			Grid.Columns[2].Width = 100;
			Grid.Columns[2].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[3].HeaderText = MessageTranslator.TransMsg(2278);              //"枝";
			Grid.Columns[3].Width = 70;
			Grid.Columns[3].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[4].HeaderText = MessageTranslator.TransMsg(3255);              //"分";
			Grid.Columns[4].Width = 70;
			Grid.Columns[4].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[5].HeaderText = MessageTranslator.TransMsg(1739);             //"品番";
			Grid.Columns[5].Width = 100;
			Grid.Columns[5].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[6].HeaderText = MessageTranslator.TransMsg(1740);            //"品名";
			Grid.Columns[6].Width = 100;
			Grid.Columns[6].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[7].HeaderText = MessageTranslator.TransMsg(3103);          //"明細区分";
			Grid.Columns[7].Width = 100;
			Grid.Columns[7].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[8].HeaderText = MessageTranslator.TransMsg(3369);          //"売上日";
			Grid.Columns[8].Width = 100;
			Grid.Columns[8].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			Grid.Columns[9].HeaderText = MessageTranslator.TransMsg(3368);          //"売上金額";
			Grid.Columns[9].Width = 120;
			// Columns 9 to 11 carry the amount strings formatted in On_g_RowEnter; "Money" marks
			// them as money columns.
			Grid.Columns[9].DataPropertyName = "Money";
			Grid.Columns[9].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			// Receives the tax string built per sales line in On_g_RowEnter.
			Grid.Columns[10].HeaderText = MessageTranslator.TransMsg(17264);          
			Grid.Columns[10].Width = 100;
			Grid.Columns[10].DataPropertyName = "Money";
			Grid.Columns[10].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			// Receives the line total, sales plus tax, from On_g_RowEnter.
			Grid.Columns[11].HeaderText = MessageTranslator.TransMsg(30991);
			Grid.Columns[11].Width = 120;
			Grid.Columns[11].DataPropertyName = "Money";
			Grid.Columns[11].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;

			// The footer only shows data, so the whole grid is read-only.
			Grid.ReadOnly = true;
			#endregion pnlFooterサマリ表示用パネル
			// Billing rows are only created by the closing run, so copy, add and delete are
			// removed from the sub tab's navigator.
			SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvAdd, SubDh.nvDel });
			#region その他
			// The split button stays hidden even though TabChanged enables it on the sub tab.
			TBtnYoteiBunkatu.Visible = false;
			#endregion
		}

		/// <summary>
		/// Lets the base form build the query first, then replaces the placeholder only in the sub
		/// tab's select; the main tab's SQL passes through unchanged.
		/// </summary>
		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
		{
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
			if (Dh == SubDh && SelectStr.Contains("[INVOICETAX]")) {
				SelectStr = SelectStr.Replace("[INVOICETAX]", TaxInvoiceTaxStr);
			}
		}

        /// <summary>
        /// 得意先フィルタのコンボ部分
        /// </summary>
        /// <param name="dhv"></param>
        /// <param name="dhw"></param>
		private void SetBunruiCombo(string dhv, string dhw)
		{
			// Cleared first so that repeated calls do not stack duplicate entries.
			CBoxHdVal.Items.Clear();
			CustomerTable localBUBeUTVdu = new CustomerTable();
			if (localBUBeUTVdu.GetSQL("select CUST,CNAME from " + AppStartup.CustTbl + " " + dhv + " order by " + dhw, false, null))
			{
				do
				{
					DepartmentOption bn = new DepartmentOption(localBUBeUTVdu.Cust, localBUBeUTVdu.CName);
					CBoxHdVal.Items.Add(bn);
				} while (localBUBeUTVdu.Next());
				CBoxHdVal.ComboBox.DisplayMember = "DropDownStr";
				CBoxHdVal.ComboBox.ValueMember = "Bumo";
			}
		}
		//簡単検索(締日)
		void EtSimebiSearch(Object sender, EventArgs e)
		{
			// Set around SortChange; the nested event clears it and returns here so that it does
			// not filter a second time.
			if (flagsimebi)
			{
				flagsimebi = !flagsimebi;
				return;
			}
			else if (TextExtensions.isNotNull(CBoxHdVal.Text) && !BtnCust.Checked) {
				// The customer filter takes priority in MakeFilter, so the closing-day button is
				// cleared to keep the toolbar consistent with the filter actually applied.
				BtnCust.Checked = true;	// 操作ミスを考慮
				BtnSimebi.Checked = false;
			}
			// Passing BtnSimebi makes ChangeCheckBtn treat this as a button action; if that button
			// is checked while EtSimebi is empty, it unchecks it and returns without refiltering.
			ChangeCheckBtn(BtnSimebi, e);
			if (MainDh.Database.ExistRecord)
			{
				// Only done when the main tab has rows; the flag keeps the reselect inside
				// SortChange from re-entering this handler.
				flagsimebi = true;
				SortChange();
				flagsimebi = false;
			}

            // Text typed into the combo that matches no list entry leaves SelectedItem null, so
            // the method stops before the cast below.
            if (CBoxHdVal.SelectedItem == null)
                return;

            string valuecb = ((DepartmentOption)CBoxHdVal.SelectedItem).Bumo;
			//締日設定
			CustomerTable simetuki = new CustomerTable();

			// The customer's SIME value goes into EtSimebi, which the closing dialog, InsertSKyu
			// and the zero-billing pass of CalcUriage read later.
			string where1 = "s.CUST=" + SqlHelper.QuoteValue(valuecb);
			if (simetuki.GetSQL("select SIME from " + AppStartup.CustTbl + " s where " + where1, false, null))
			{
				EtSimebi.Text = simetuki.Sime.ToString();
			}

		}
        /// <summary>
        /// 選択中の得意先をリストの先頭に移動する
        /// </summary>
        private void SortChange()
		{
            // Without a selection, Remove and Insert would act on null.
            if (CBoxHdVal.SelectedItem == null)
                return;

            DepartmentOption selected = CBoxHdVal.SelectedItem as DepartmentOption;
			CBoxHdVal.Items.Remove(selected);
			CBoxHdVal.Items.Insert(0, selected);
			CBoxHdVal.SelectedItem = selected;
		}

		/// <summary>
		/// Tab switch: clears the footer when leaving for the main tab, saves or restores the
		/// splitter, shows the operation bar only on the sub tab, and enables each button only on
		/// the tab it works on.
		/// </summary>
		public override void TabChanged()
		{
			//形が変わるため、メインタブでは中身を消す
			if (ActiveDh == MainDh && Grid.RowCount > 0)
			{
                // The RowCount check above ensures Rows[0] exists on the first pass of this loop.
                do
                {
                    Grid.Rows.Remove(Grid.Rows[0]);
                } while (Grid.RowCount > 0);
            }

			//メインタブでは分割比率を保存し、サブタブで復元する
			if (ActiveDh == MainDh)
			{
				// The position is captured before the base switch runs and restored in the other
				// branch, so the height set on the sub tab survives visits to the main tab.
				splitdistance = Splitter1.SplitPosition;
				BarDousa.Visible = false;
			}
			else
			{
				Splitter1.SplitPosition = splitdistance;
				BarDousa.Visible = true;
            }
            base.TabChanged();

            // The closing run works on main-tab delivery rows, while split and delete work on the
            // selected billing row of the sub tab.
            BtnCalc.Enabled = ActiveDh == MainDh;
			TBtnYoteiBunkatu.Enabled = ActiveDh == SubDh;
			BtnDel.Enabled = ActiveDh == SubDh;

		}

		/// <summary>
		/// Opens the split dialog for the active billing row; the order number and branch go into
		/// labels that the run handler reads back, and the amount starts at "0".
		/// </summary>
		void TBtnYoteiBunkatu_Click(object sender, EventArgs e)
		{
			if (TextExtensions.isNull(ActiveData.SkyOrder))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44161), null);	// 請求書を選択してください。
				return;
			}
			DPnlBunkatu.Switch(true);
			LblMotoOrder.Text = ActiveData.SkyOrder;
			LblMotoEda.Text = ActiveData.SkyEdition.ToString();
			EdtYoteigaku._StrVal = "0";
		}

		/// <summary>
		/// 分割ダイアログの実行ボタン（指定額で請求書を分割する）
		/// </summary>
		private void DPnlBunkatu_BtnDo_Click(object sender, EventArgs e)
		{
			// An empty amount and a non-numeric amount are rejected with separate messages before
			// any database work starts.
			if (TextExtensions.isNull(EdtYoteigaku._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44162), null);
				return;
			}
			decimal newAmount;
			// decimal.TryParse uses the current culture, so group and decimal separators follow
			// the user's locale.
			if (!decimal.TryParse(EdtYoteigaku._StrVal, out newAmount))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44163), null);
				return;
			}
			try
			{
				SkyuTable orgSkyu = new SkyuTable();
				SkyuTable newSkyu = new SkyuTable();
				BaikRecordTable baik = new BaikRecordTable();
				TCustRc custRc = default(TCustRc);
				// The split is one transaction: either both billing rows are posted or the catch
				// below rolls back everything.
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44270), true);
				// The original row is located by the order number and branch held in the dialog
				// labels, not by the current grid row.
				orgSkyu.GetSQL("select * from " + AppStartup.SkyuTbl + " where SKYORDER=" + SqlHelper.QuoteValue(LblMotoOrder.Text) + " and SkyEDA=" + LblMotoEda.Text, false, null);
				SqlHelper.GetCustRc(orgSkyu.Cust, ref custRc, true, true);
				// The original row is copied into newSkyu with the listed amount, branch, bank and
				// note columns passed as the exclusion list; the branch, sales, tax, adjustment
				// and allocation are then set explicitly below.
				SqlHelper.CopyDt2Dt(orgSkyu, newSkyu, new List<string>() { "SKYEDA", "SKYH", "YOTEIGAKU", "TAX", "DISCOUNT", "CHOUSEIGAKU", "NYUKIN", "HIKIATEGAKU", "BANK", "NOTE" }, false, null, true, true);
				// The new row gets the highest branch used for this order number plus one, so it
				// sits beside the original under the same order.
				newSkyu.SkyEdition = UiMessages.GetMaxEdaPlusOne(28, orgSkyu.SkyOrder);
				newSkyu.UriageGaku = newAmount;
				// The customer's terms row whose TDATE..EDATE range contains the original closing
				// date supplies the tax class and rate used for the new amount.
				baik.GetSQL("select * from " + AppStartup.BaikTbl + " where CUST=" + SqlHelper.QuoteValue(orgSkyu.Cust) + " and TDATE<=" + orgSkyu.SimeDate + " and EDATE>=" + orgSkyu.SimeDate, false, null);
				decimal newTax;
				TaxJ.GetTaxJ(custRc, baik.TaxClass, decimal.Zero, decimal.Zero, newSkyu.UriageGaku, baik.TaxRate, orgSkyu.SimeDate, out newTax);
				newSkyu.Tax = newTax;
				newSkyu.ChouseiGaku = decimal.Zero;
				newSkyu.HikiateGaku = decimal.Zero;
				// The original keeps the remainder. Example: sales 100,000 and tax 10,000, split
				// off 30,000 with 3,000 tax, leaves 70,000 and 7,000 on the original.
				orgSkyu.UriageGaku = orgSkyu.UriageGaku - newSkyu.UriageGaku;
				orgSkyu.Tax = orgSkyu.Tax - newSkyu.Tax;
				// The checks reject three cases: a split larger than the original sales, a
				// negative split amount, and a remaining balance (sales plus tax plus adjustment
				// minus payment) below zero.
				if (orgSkyu.UriageGaku < decimal.Zero)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(44166));
				}
				else if (newSkyu.UriageGaku < decimal.Zero)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(44167));
				}
				else if (orgSkyu.UriageGaku + orgSkyu.Tax + orgSkyu.ChouseiGaku - orgSkyu.PaymentAmount < decimal.Zero)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(44168));
				}
				// 引当額が請求額を超える分は新しい請求書へ移す
				decimal overflow = orgSkyu.UriageGaku + orgSkyu.Tax + orgSkyu.ChouseiGaku - orgSkyu.HikiateGaku;
				if (overflow < decimal.Zero)
				{
					orgSkyu.HikiateGaku = orgSkyu.HikiateGaku + overflow;
					newSkyu.HikiateGaku = -overflow;
				}
				// Both rows are posted inside the open transaction, the new branch first and then
				// the reduced original.
				newSkyu.Post(true, false, true);
				orgSkyu.Post(true, false, true);
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44270));
				// The dialog closes only on success; after a rollback it stays open with the
				// entered amount.
				DPnlBunkatu.Switch();
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(44270), ex);
			}
			finally
			{
				// Redisplay runs in finally, so the grids reload whether the split committed or
				// rolled back.
				Redisplay(0);
			}
		}

		/// <summary>
		/// Closing the dialog changes no data.
		/// </summary>
		private void DPnlBunkatu_BtnCancel_Click(object sender, EventArgs e)
		{
			DPnlBunkatu.Switch(false);
		}

		/// <summary>
		/// 請求書の削除（納品の請求書番号を解除し、引当額を得意先へ戻す）
		/// </summary>
		private void BtnDel_Click(object sender, EventArgs e)
		{
			if (TextExtensions.isNull(ActiveData.SkyOrder))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44169), null);
				return;
			}
			SkyuTable paidSkyu = new SkyuTable();
			// A declined confirmation returns before the paid-row check or any database work.
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44170) + "  " + MessageTranslator.TransMsg(45078) + ActiveData.SkyOrder + "\r\n\r\n" + MessageTranslator.TransMsg(44272), null))
			{
				return;
			}
			// 入金済みの請求書は削除しない
			if (paidSkyu.GetSQL("select * from " + AppStartup.SkyuTbl + " where SKYORDER=" + SqlHelper.QuoteValue(ActiveData.SkyOrder) + " and NYUKIN<>0", false, null))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44273), null);
				return;
			}
			try
			{
				// Delivery rows carrying this order number are locked before their SKYORDER is
				// cleared, so the detach and the later updates act on a fixed set.
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44274), true);
				SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.RActTbl + " where SKYORDER=" + SqlHelper.QuoteValue(ActiveData.SkyOrder) + ")", true, "", false);
				SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " set SKYORDER=" + SqlHelper.QuoteValue("") + SqlHelper.SetInputDate() + " where SKYORDER=" + SqlHelper.QuoteValue(ActiveData.SkyOrder));
				// Summed over all branches, because the delete below removes all branches of the
				// order number.
				decimal hikiate = SqlHelper.GetDcm("select SUM(HIKIATEGAKU) from " + AppStartup.SkyuTbl + " where SKYORDER=" + SqlHelper.QuoteValue(ActiveData.SkyOrder));
				if (hikiate > decimal.Zero)
				{
					// Only a positive total goes back; example: 5,000 allocated across the
					// branches adds 5,000 to the customer's OVERTAKE.
					SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=OVERTAKE+" + hikiate.ToString() + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(ActiveData.Cust));
				}
				// The grid is cleared after the delete because its lines belonged to the removed
				// billing rows.
				SqlHelper.ExeSQL("delete from " + AppStartup.SkyuTbl + " where SKYORDER=" + SqlHelper.QuoteValue(ActiveData.SkyOrder));
				if (Grid.RowCount > 0)
				{
					do
					{
						Grid.Rows.Remove(Grid.Rows[0]);
					} while (Grid.RowCount > 0);
				}
				// Runs after the delete, so MAX covers only the billing rows that remain; a
				// customer with none left gets NULL from MAX.
				SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set LASTSIMEDATE= (select MAX(SIMEDATE) from " + AppStartup.SkyuTbl + " where CUST=" + SqlHelper.QuoteValue(ActiveDh.Database.Cust) + ")" + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(ActiveDh.Database.Cust));
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44274));
			}
			catch (Exception ex)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(44274), ex);
			}
			// Reloads after either a commit or a rollback.
			Redisplay(0);
		}

		/// <summary>
		/// サブタブの行移動で請求書の売上明細をフッタに表示する
		/// </summary>
		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			// Row-enter events can fire while the data control is still loading; until StartEvent
			// is set they are ignored.
			if (!ActiveDh.StartEvent)
			{
				return;
			}
			if (ActiveDh == SubDh)
			{
				if (Grid.RowCount > 0)
				{
					do
					{
						Grid.Rows.Remove(Grid.Rows[0]);
					} while (Grid.RowCount > 0);
				}
				UrikRecordTable urik = new UrikRecordTable();
				// The left join on the customer table supplies CNAME for the second column; a
				// sales line whose customer is missing still appears with an empty name.
				if (urik.GetSQL("Select u.CUST,c.CNAME as CNAME,u.* from " + AppStartup.UrikTbl + " u left join " + AppStartup.CustTbl + " c on u.CUST=c.CUST where u.SKYORDER=" + SqlHelper.QuoteValue(SubData.SkyOrder) + " and " + SqlHelper.IsNotNull("u.SKYORDER", false), false, null))
				{
					do
					{
						string uriDate = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(urik.FDate));
						// Amounts pass through Gf45 and are then formatted with
						// SystemSettings.PeriodHyoujiGaku decimal places; the total is computed
						// from the raw sales and tax before formatting.
						string uriKin = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD(urik.UriageGaku.ToString())));
						string tax = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD(urik.Tax.ToString())));
						string goukei = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD((urik.UriageGaku + urik.Tax).ToString())));
						Grid.Rows.Add(new object[] { urik.Cust, urik.CName, urik.SOrder, urik.SlipNumber, urik.Portion, urik.Code, urik.Name, urik.AccountClass, uriDate, uriKin, tax, goukei });
					} while (urik.Next());
				}
			}
		}

		private void EtSimebi_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// When a button click triggered the call, the button's Checked is flipped just long enough
		/// to record the state after the click and then flipped back. Example: BtnCust unchecked
		/// and clicked gives OrgBtnCustChecked true while BtnCust itself is left as it was.
		/// </summary>
		public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
		{
			base.SetOrgBtnsChecked(dh, btn, OnClick);
			if (OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
			}
			OrgBtnSimebiChecked = BtnSimebi.Checked;
			OrgBtnCustChecked = BtnCust.Checked;
			if (OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
			}
		}

		/// <summary>
		/// Restores both filter buttons to the snapshot taken by SetOrgBtnsChecked after the base
		/// form has reset its own buttons.
		/// </summary>
		public override void ReSetBtnsChecked()
		{
			base.ReSetBtnsChecked();
			BtnSimebi.Checked = OrgBtnSimebiChecked;
			BtnCust.Checked = OrgBtnCustChecked;
		}

		//簡単検索(Enterで絞り込み)
		void CBoxHdValSearch(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (sender == EtSimebi)
				{
					if (TextExtensions.isNotNull(EtSimebi.Text))
					{
						BtnSimebi.Checked = true;
						BtnCust.Checked = false;
					}
					else
					{
						BtnSimebi.Checked = false;
					}
				}
				else if (sender == CBoxHdVal)
				{
					if (TextExtensions.isNotNull(CBoxHdVal.Text))
					{
						BtnCust.Checked = true;
						BtnSimebi.Checked = false;
						// When the text matches no selected item, it is looked up as a customer
						// code first and then as a customer name; the first match in list order
						// becomes the selection.
						if (CBoxHdVal.SelectedItem == null)
						{
							// 入力文字を得意先コード、次に得意先名として探す
							IEnumerable<DepartmentOption> items = CBoxHdVal.Items.Cast<DepartmentOption>();
							// The comparison is exact and case-sensitive: "C001" matches a code
							// "C001" but not "c001" or " C001".
							List<DepartmentOption> byCode = items.Where(x => x.Bumo == CBoxHdVal.Text).ToList();
							if (byCode.Count > 0)
							{
								CBoxHdVal.SelectedItem = byCode[0];
							}
							else
							{
								List<DepartmentOption> byName = items.Where(x => x.BName == CBoxHdVal.Text).ToList();
								if (byName.Count > 0)
								{
									CBoxHdVal.SelectedItem = byName[0];
								}
							}
						}
					}
					else
					{
						BtnCust.Checked = false;
					}
				}
				// sender is a text box or combo here, not a MacroButton, so ChangeCheckBtn skips
				// its button checks and refilters with the current button states.
				ChangeCheckBtn(sender, e);
				if (sender == CBoxHdVal && MainDh.Database.ExistRecord)
				{
					// The flag keeps the reselect inside SortChange from running EtSimebiSearch's
					// filter a second time.
					flagsimebi = true;
					SortChange();
					flagsimebi = false;
					return;
				}
			}
			else if (sender == CBoxHdVal && e.KeyCode == Keys.Delete && e.Shift)
			{
				// No flag here, so the reselect reaches EtSimebiSearch, which refilters and
				// reloads the closing day.
				SortChange();
			}
		}

		/// <summary>
		/// Fills the customer combo on first display, but only when CaleOpened is set; otherwise it
		/// stays empty.
		/// </summary>
		public override void Each_Shown(object sender, EventArgs e)
		{
			if (!CaleOpened)
			{
				return;
			}
			CBoxHdVal._BaseTbl = AppGlobals.TBaseTbl.Skyu;
			SetBunruiCombo("", "CUST");
		}

		/// <summary>
		/// 締日指定ダイアログの期間を今月／来月で設定する
		/// </summary>
		/// <param name="index"></param>
		private void ChangeRadioTuki(int index)
		{
			// Passes only if closing-day mode has text or customer mode has a selected entry.
			if ((!BtnSimebi.Checked) || TextExtensions.isNull(EtSimebi.Text))
			{
				if ((!BtnCust.Checked) || CBoxHdVal.SelectedItem == null)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(46458), null);
					return;
				}
			}
			string startDate;
			string endDate;
			if (index == 0)
			{
				startDate = AppGlobals.Zenkaishime;
				endDate = AppGlobals.Shime;
			}
			else
			{
				startDate = AppGlobals.Shime;
				endDate = AppGlobals.NextShime;
			}
			if (TextExtensions.isNotNull(EtSimebi.Text))
			{
				bvsimebibtn.SimebiSet(EtSimebi.Text);
			}
			// The start is the day after the chosen previous closing: a previous closing on the
			// 20th gives a start on the 21st.
			EdtStart._StrVal = UiMessages.CalcYYMMDD(startDate, 1, "");
			EdtLast._StrVal = endDate;
			EdtStart._StrVal = UiMessages.ShowDateFormatY4(EdtStart._StrVal);
			EdtLast._StrVal = UiMessages.ShowDateFormatY4(EdtLast._StrVal);
			// Takes four characters from index 2 of the end date; for an eight-digit
			// year-month-day value that is two-digit year plus month, which CalcExec later widens
			// by prefixing "20".
			EdtTuki._StrVal = TextExtensions.Substr(endDate, 2, 4);
		}

		/// <summary>
		/// Only a RadioButtonGroup sender is handled; its current index selects the period in
		/// ChangeRadioTuki.
		/// </summary>
		private void RadioTuki_Click(object sender, EventArgs e)
		{
			if (sender is RadioButtonGroup)
			{
				RadioButtonGroup group = sender as RadioButtonGroup;
				ChangeRadioTuki(group._ItemIndex);
			}
		}

		/// <summary>
		/// 締日指定のボタンのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void BtnCalc_Click(object sender, EventArgs e)
		{
			//得意先か締日どちらかが入力されていない場合
			if ((!BtnSimebi.Checked) || TextExtensions.isNull(EtSimebi.Text))
            {
				if ((!BtnCust.Checked) || CBoxHdVal.SelectedItem == null)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(46458), null);    //得意先を入力してください。
					return;
				}
			}

			string KonkaiSimebi = "";
			// In customer mode the closing day comes from the customer master, not from EtSimebi.
			if (BtnCust.Checked && TextExtensions.isNotNull(CBoxHdVal._Value))
			{
				KonkaiSimebi = SqlHelper.GetStr("select SIME from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.QuoteValue(CBoxHdVal._Value));
			}
			else
			{
				KonkaiSimebi = EtSimebi.Text;
			}

			// SimebiSet has to run before the dialog fills its dates, because ChangeRadioTuki
			// reads AppGlobals.Zenkaishime, Shime and NextShime.
			bvsimebibtn.SimebiSet(KonkaiSimebi);

			DPnlCalc.Switch();

            // Switch toggles the dialog; the fields are filled only when this click made it
            // visible.
            if (DPnlCalc.Visible)
            {
				//ダイアログオープン時の値設定(締切日付け)
				RadioTuki._Items = MessageTranslator.TransMsg(32803) + UiMessages.ShowDateFormatYMS(UiMessages.CalcYYMMDD(AppGlobals.Today19S, -30, ""), "/", "") + MessageTranslator.TransMsg(32805) + UiMessages.ShowDateFormatYMS(AppGlobals.Today19S, "/", "") + ")";
				RadioTuki.SetRButton();
				RadioTuki._ItemIndex = 0;
				// The radio group is reset to the first option and its dates are filled to match.
				ChangeRadioTuki(0);
			}
		}

        /// <summary>
        /// 締日指定ダイアログの実行ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CalcExec(Object sender, EventArgs e)
        {
            if (TextExtensions.isNull(EdtStart._StrVal) || TextExtensions.isNull(EdtLast._StrVal))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(44154), null);
                return;
            }

            // Dialog dates are converted from display format to stored format before they go into
            // the SQL.
            string StartTime = UiMessages.SetDateFormat(EdtStart._StrVal);
            string EndTime = UiMessages.SetDateFormat(EdtLast._StrVal);

            //請求年月取得
            string cashMonth = EdtTuki._StrVal;
            // Example: "24/05" becomes "2405", which is shorter than 5 characters and becomes
            // "202405".
            cashMonth = cashMonth.Replace("/", "");

            if (cashMonth.Length < 5)
                cashMonth = "20" + cashMonth;

            // This narrowing is what CalcUriage bills, because it reads MainDh's current FROM and
            // WHERE; it has to happen before DoCalcUriage.
            MainDh.GetSiboriData("(k.FDATE >= " + SqlHelper.QuoteValue(StartTime)
                    + " and(k.FDATE <= " + SqlHelper.QuoteValue(EndTime) + "))"
                    , "", true, null);

            // Declining leaves the main tab filtered to the date range without billing anything.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45445) + "\r\n" + MessageTranslator.TransMsg(44156), null))
            {
                return;
            }

            try
            {
                //トランザクション開始
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(38226), true);//38226	締日指定

                // The raw closing-day text and combo text decide in DoCalcUriage whether anything
                // runs; both empty only shows a message.
                DoCalcUriage(EtSimebi.Text, CBoxHdVal.Text, cashMonth, StartTime, EndTime);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(38226));
                UiMessages.MsgS(AppGlobals.EndMsg, null);
            }
            catch (Exception dum)
            {
                // The error is shown first and the transaction is rolled back afterwards.
                AppStartup.Err.Show(MessageTranslator.TransMsg(38227), dum);
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38226));
            }
            // The sub tab is refiltered to the billing month whether the run committed or failed.
            SubDh.GetSiboriData(" SMONTH=" + SqlHelper.QuoteValue(cashMonth), "", true, null);
        }

        //（汎用）得意先コードから任意の日付での請求書操作可能キーを作成する
        public string MakeWhereStr(string dCust, string dSime)
        {
            string dret = "";
            string akubuStr = SqlHelper.MakeAKubuJyokenStr(SystemSettings.UrikJituKubu, "");
            akubuStr = SqlHelper.AndPlus(akubuStr);
            if (TextExtensions.isNotNull(dCust))
            {
                dret = AppStartup.RActTbl + ".CUST=" + SqlHelper.QuoteValue(dCust) + akubuStr;
            }
            //締日が未入力でなければ
            if (TextExtensions.isNotNull(dSime))
            {
                string whereStr1 = "(FDATE>=" + SqlHelper.QuoteValue(AppGlobals.Zenkaishime) + ")"
                        + "and"
                        + "(FDATE<=" + SqlHelper.QuoteValue(AppGlobals.Shime) + ")";

                // The kubu condition is appended again after the date range, so with both parts
                // present it appears twice in the result.
                dret = SqlHelper.PlusAnd(dret) + whereStr1 + akubuStr;
            }
            return dret;
        }
        /// <summary>
        /// 印刷用の納品情報のWHERE文を作成する（請求書番号でのみキーを行う）
        /// </summary>
        /// <param name="SkyOrder"></param>
        /// <returns></returns>
        public string MakeWhereStrPrint(string SkyOrder)
        {
            string dret = "";
            string akubuStr = SqlHelper.MakeAKubuJyokenStr(SystemSettings.UrikJituKubu, "");
            akubuStr = SqlHelper.AndPlus(akubuStr);
            if (TextExtensions.isNotNull(SkyOrder))
            {
                dret = AppStartup.RActTbl + ".SKYORDER=" + SqlHelper.QuoteValue(SkyOrder) + akubuStr;
            }
            return dret;
        }

        /// <summary>
        /// 得意先ごとに請求書データを新規登録する
        /// </summary>
        /// <param name="WhereStr"></param>
        /// <param name="SMonth"></param>
        /// <returns>登録件数</returns>
        public int InsertSKyu(string WhereStr, string SMonth)
        {
			int ret = 0;

			if (TextExtensions.isNotNull(WhereStr))
			{
				// A non-empty condition is prefixed with MainDh.WhereActStr; an empty one is left
				// empty.
				WhereStr = MainDh.WhereActStr + WhereStr;
			}

			string joubu = "";
			string kanbu = "";
			string skeys = "";
			CustomerTable localBUBeUTVdu = new CustomerTable();

			if (TextExtensions.isNotNull(CBoxHdVal.Text))
			{
				joubu = "CUST=" + SqlHelper.QuoteValue(CBoxHdVal.Text);
			}

			if (TextExtensions.isNotNull(EtSimebi.Text))
			{
				// ConvI turns the closing-day text into an integer, so "05" and "5" give the same
				// condition.
				kanbu = "SIME=" + UiMessages.ConvI(EtSimebi.Text).ToString();
			}

			if (localBUBeUTVdu.GetSQL(" select * from XCUST " + SqlHelper.PlusWhere(SqlHelper.BetweenAnd(joubu, kanbu)), false, null))
			{
				do
				{
					// A new order number is drawn for each customer, so customers never share a
					// billing number.
					skeys = SqlHelper.QuoteValue(UiMessages.GetSetLastOrder(28, true));

					// 請求テーブルに挿入
					ret += SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SkyuTbl + " (SKYORDER,SKYEDA,CUST,SIMEDATE,SMONTH" + SqlHelper.DateUserStr() + ")"
											+ " Select "
											+ skeys + " as SKYORDER,"
											+ "0 as SKYEDA,"
											+ "c.CUST,"
											+ "c.SIME,"
											+ SqlHelper.QuoteValue(SMonth)
											//入力日・更新日
											+ SqlHelper.DateUserVal()
											+ " " + MainDh.FromActStr + " " + WhereStr
											+ " and c.CUST = " + SqlHelper.QuoteValue(localBUBeUTVdu.Cust)
											, true);
				} while (localBUBeUTVdu.Next());
			}
			return ret;
		}
		/// <summary>
		/// (ゼロ日締用) 請求額が0の請求書に削除日を設定する。
		/// </summary>
		public void DeleteSKyu()
		{
			if (SystemSettings.NouhTogetuzanZero && 0 < SqlHelper.GetInt("Select count( * ) from " + AppStartup.SkyuTbl + " where ((URIAGEGAKU+TAX)=0) or ((URIAGEGAKU+TAX) is null)"))
			{
				SqlHelper.ExeSQL("update " + AppStartup.SkyuTbl + " set DDATE=" + SqlHelper.QuoteValue(AppGlobals.Today19S) + " where " + SqlHelper.IsNull("DDATE") + " and ((URIAGEGAKU+TAX)=0) or ((URIAGEGAKU+TAX) is null)");
			}
		}

        /// <summary>
        /// Validates the inputs, stores the period in AppGlobals.Zenkaishime and Shime, runs
        /// CalcUriage for the billing month, applies DeleteSKyu, reloads and closes the dialog. It
        /// runs inside CalcExec's transaction.
        /// </summary>
        public void DoCalcUriage(string Simebi, string Cust, string SMonth, string StartDay, string EndDay)
        {
            if (TextExtensions.isNull(Simebi) && TextExtensions.isNull(Cust))
            {
				UiMessages.MsgS(MessageTranslator.TransMsg(9402), null);	// 締日または得意先を入力して下さい。
			}
            else
            {
                if (TextExtensions.isNull(SMonth))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(11641), null);		// 請求年月を入力してください。
                }
                else if (!UiMessages.IsDate(SMonth + "01", false, false))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(32806), null);		// 請求年月が正しくありません。
                }
                else if (UiMessages.IsDate(StartDay, true, false))
                {
					// Globals are set before CalcUriage because its delivery update filters FDATE
					// on Zenkaishime and Shime; an invalid end date leaves Zenkaishime changed and
					// bills nothing.
					AppGlobals.Zenkaishime = StartDay;
                    if (UiMessages.IsDate(EndDay, true, false))
					{
						AppGlobals.Shime = EndDay;
						CalcUriage(Cust, UiMessages.YYYYMMDDSToYYYYMM(SMonth), true, EndDay);
						//ゼロ日締は0件の請求書を削除
						DeleteSKyu();

						Redisplay(0);

                        if (DPnlCalc.Visible)
                            DPnlCalc.Switch();
                    }
                }
            }
        }

		/// <summary>
		/// 削除前チェック。入金額がある請求書は削除しない。
		/// </summary>
		/// <param name="Dh"></param>
		public override void EachCheckDeleteRecord(DataHouseControl Dh)
		{
			SalesBillingRecord Orgrc = default(SalesBillingRecord);

			// 元データの退避
			if (Dh.Database.HaveOrgRow)
			{
				Orgrc = ((SkyuTable)Dh.Database).AllOrg;
			}
			else
			{
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35979));	// 他の人が削除しています。
			}

			//入金額がある場合は削除しない
			if (Orgrc.NyuKin > 0)
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(44275));	// 入金額がある請求書は削除できません。
			}

            SharedState.ErrF.Return(null);
			Grid.Rows.Clear();
			base.EachCheckDeleteRecord(Dh);
		}

		/// <summary>
		/// 得意先マスタの最終締日を見直す
		/// </summary>
		/// <param name="DelDb"></param>
		/// <param name="Cancel"></param>
		public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
		{
			// The deleted order and branch pair is excluded explicitly, because the row is still
			// in the table at this point.
			string lastSimeDate = SqlHelper.GetStr("select MAX(SIMEDATE) from " + AppStartup.SkyuTbl + " where CUST=" + SqlHelper.QuoteValue(DelDb.Cust) + " and not (SKYORDER = " + SqlHelper.QuoteValue(DelDb.SkyOrder) + " and SKYEDA = " + DelDb.SkyEdition + ")");
			SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set LASTSIMEDATE= " + SqlHelper.QuoteValue(lastSimeDate) + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(DelDb.Cust));

			// 削除の時に、該当納品書に請求書番号が残らないようにする
			SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " set SKYORDER=" + SqlHelper.QuoteValue("") + ",SKYEDA=0 " + SqlHelper.SetInputDate() + " where SKYORDER=" + SqlHelper.QuoteValue(DelDb.SkyOrder) + " and SKYEDA=" + DelDb.SkyEdition);
		}

		public override void On_DebBtn_Click(object sender, EventArgs e)
		{

		}


		/// <summary>
		/// When CHOUSEIGAKU is validated and AppGlobals.TextReadWrite is off, UNPAID is recomputed
		/// as sales + tax - payment + adjustment; example 10,000 + 1,000 - 4,000 - 500 = 6,500.
		/// </summary>
		public override Nullable<bool> EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			if (FName == "CHOUSEIGAKU" && !AppGlobals.TextReadWrite)
			{
				AllData.SetDcm("UNPAID", AllData.GetDcm("URIAGEGAKU") + AllData.GetDcm("TAX") - AllData.GetDcm("NYUKIN") + AllData.GetDcm("CHOUSEIGAKU"));
			}

			return base.EachValidatingChk(AllData, FName, FVal, ref ErrStr);
		}

		/// <summary>
		/// 得意先の支払条件から入金予定日を作成する
		/// </summary>
		/// <param name="crc"></param>
		/// <param name="simedate"></param>
		/// <returns></returns>
		private string MakeYoteiDate(TCustRc crc, string simedate)
		{
			return UiMessages.SetYMD19S(ComposeDueDate(UiMessages.CalcYYMM(simedate, crc.SkyTermsM), crc.SkyTermsD.ToString()));
		}

		/// <summary>
		/// 年月と日から日付を作成する（0日は月末、月末を超える日は月末にする）
		/// </summary>
		private string ComposeDueDate(string yearMonth, string day)
		{
			if (day.Length == 1)
			{
				if (day == "0")
				{
					day = "31";
				}
				else
				{
					day = "0" + day;
				}
			}
			string ret;
			// Both sides are two-digit strings here, so the string compare orders them like
			// numbers; a day equal to the month length takes this branch with the same result.
			if (string.Compare(day, UiMessages.MaxDay(yearMonth).ToString()) >= 0)
			{
				ret = yearMonth + UiMessages.MaxDay(yearMonth).ToString();
			}
			else
			{
				ret = yearMonth + day;
			}
			return ret;
		}

		/// <summary>
		/// Bills the deliveries currently selected on the main tab, one billing row per customer.
		/// It computes tax by the customer's TaxH rule, allocates advance payments, sets the count,
		/// stamps the deliveries, and advances the last closing date. Unless NouhTogetuzanZero is
		/// on, it then adds zero-amount rows for matching customers without deliveries.
		/// </summary>
		public void CalcUriage(string dCust, string dSMonth, bool NYUKINok, string EndDate)
		{
			SkyuTable SKyuu = new SkyuTable();
			RActTable Tax = new RActTable();
			CurrBusiness Sekizen = new CurrBusiness();

			try
			{
				// Paired with MouseD in the finally block, so the cursor call is undone even when
				// an exception leaves the method.
				UiMessages.MouseH();
				string skeys = "";
				int LGC = 0;

				DataRowEditor utvdu = new DataRowEditor();
				List<string> CustList = new List<string>();
				DataRowEditor headtbl = new DataRowEditor();

				// 得意先ごとに納品を集計する
				if (utvdu.GetSQL(" Select k.CUST,SUM(k.URIAGEGAKU) as URIAGEGAKU,SUM(k.TAX) as TAX,max(k.FDATE) as FDATE" + SqlHelper.DateUserVal() + " " + MainDh.FromActStr + " " + MainDh.WhereActStr + " group by k.CUST ", false, null))
				{
					do
					{
						//請求書番号
						skeys = SqlHelper.QuoteValue(UiMessages.GetSetLastOrder(28, true));

						decimal dum = 0;
						decimal befTax;
						decimal hikiate = 0;

						TCustRc CCrc = default(TCustRc);
						AppStartup.MonitorLib.CustMemory.ClearMemory();
						SqlHelper.GetCustRc(utvdu.Cust, ref CCrc, true, true);

						// The customers billed here are recorded so the zero-billing pass below
						// does not bill them again.
						if (!CustList.Contains(utvdu.Cust))
						{
							CustList.Add(utvdu.Cust);
						}

						//請求書を1行作成
						if (CCrc.TaxH == 1)
						{
							hikiate = (CCrc.OverTake > utvdu.UriageGaku + utvdu.Tax) ? utvdu.UriageGaku + utvdu.Tax : CCrc.OverTake;
							InsertSkyuRow(skeys, utvdu.Cust, EndDate, dSMonth, utvdu.UriageGaku, utvdu.Tax, hikiate, MakeYoteiDate(CCrc, dSMonth), CCrc.DesNameSkyu);
						}
						else if (CCrc.TaxH == 2)
						{
							//消費税を再計算する（税込額から税率別に算出）
							headtbl.GetSQL("select SUM(k.URIAGEGAKU) as URIAGEGAKU,SUM(k.TAX) as TAX,k.TAXRATE " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + " group by k.TAXRATE ", false, null);
							do
							{
								// The customer has at least one delivery row, so the per-rate
								// query returns a row and the do-while can read it. Example at
								// 10%: (10,000 + 1,000) * 10 / 110 = 1,000, rounded by OrgF45
								// using PeriodGaku and the customer's HasuuTax.
								dum += UiMessages.OrgF45((headtbl.UriageGaku + headtbl.Tax) * headtbl.TaxRate / (100 + headtbl.TaxRate), SystemSettings.PeriodGaku, CCrc.HasuuTax);
							}
							while (headtbl.Next());

							utvdu.Tax = dum;
							hikiate = (CCrc.OverTake > utvdu.UriageGaku + utvdu.Tax) ? utvdu.UriageGaku + utvdu.Tax : CCrc.OverTake;
							InsertSkyuRow(skeys, utvdu.Cust, EndDate, dSMonth, utvdu.UriageGaku, utvdu.Tax, hikiate, MakeYoteiDate(CCrc, dSMonth), CCrc.DesNameSkyu);
						}
						else
						{
							//消費税を再計算する（税率別に算出）
							headtbl.GetSQL("select SUM(k.URIAGEGAKU) as URIAGEGAKU,k.TAXRATE " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + " group by k.TAXRATE ", false, null);
							// Other TaxH values compute tax per rate on the rate's summed sales
							// with tax class 1; a 0% group contributes 0. The sum in dum, not
							// utvdu.Tax, is billed.
							do
							{
								if (headtbl.TaxRate == 0)
								{
									befTax = 0;
								}
								else
								{
									TaxJ.GetTaxJ(CCrc, 1, 0, 0, headtbl.UriageGaku, headtbl.TaxRate, utvdu.FDate, out befTax);
								}

								dum = dum + befTax;
							}
							while (headtbl.Next());

							hikiate = (CCrc.OverTake > utvdu.UriageGaku + dum) ? utvdu.UriageGaku + dum : CCrc.OverTake;
							InsertSkyuRow(skeys, utvdu.Cust, EndDate, dSMonth, utvdu.UriageGaku, dum, hikiate, MakeYoteiDate(CCrc, dSMonth), CCrc.DesNameSkyu);
						}

						//前受金から引当てた分を減らす
						if (hikiate > 0)
						{
							// The new balance is written as an absolute value: 20,000 with 11,000
							// allocated stores 9,000.
							SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=" + (CCrc.OverTake - hikiate).ToString() + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(utvdu.Cust));
						}

						//件数計算
						LGC = SqlHelper.GetInt("(select Count( * ) " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + " and " + AppStartup.LedgerDb.NotEqOrNull("k.AKUBU", SqlHelper.QuoteValue("A")) + " group by k.CUST)")
								- SqlHelper.GetInt("(select Count( * ) " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + " and k.AKUBU=" + SqlHelper.QuoteValue("A") + " and exists(select SORDER from " + AppStartup.RActTbl + " dum where k.SORDER=dum.SORDER and k.SEDA=dum.SEDA and k.BUN-" + SystemSettings.AkaDefBunJ.ToString() + "=dum.BUN and k.JITU=-dum.JITU) group by k.CUST)");

						// Writes the count to the customer's billing rows for this billing month.
						SqlHelper.ExeSQL("update " + AppStartup.SkyuTbl + " Set KENSUU=" + LGC.ToString() + SqlHelper.SetInputDate() + " where CUST in(select Distinct k.CUST " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + ") and SMONTH=" + SqlHelper.QuoteValue(dSMonth));

						//納品にSKYORDERをセット
						SqlHelper.ExeSQL("update " + AppStartup.RActTbl + " Set SKYORDER=" + skeys + SqlHelper.SetInputDate() + " where exists (select  k.SORDER,k.SEDA,k.BUN " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.CUST = " + SqlHelper.QuoteValue(utvdu.Cust) + " and k.SORDER = " + AppStartup.RActTbl + ".SORDER and k.SEDA =" + AppStartup.RActTbl + ".SEDA and k.BUN = " + AppStartup.RActTbl + ".BUN ) and (FDATE>=" + SqlHelper.QuoteValue(AppGlobals.Zenkaishime) + ")and(FDATE<=" + SqlHelper.QuoteValue(AppGlobals.Shime) + ")");

						//得意先に最終締日を登録していく
						if (TextExtensions.isNotNull(EndDate))
						{
							// UpdateLastSimeDate only moves the date forward, so billing an older
							// month does not move it back.
							UpdateLastSimeDate(utvdu.Cust, EndDate);
						}
					} while (utvdu.Next());
				}

				//納品が無い得意先の請求書も追加
				if (!SystemSettings.NouhTogetuzanZero)
				{
					TCustRc Crc = default(TCustRc);
					AppStartup.MonitorLib.CustMemory.ClearMemory();
					// 得意先指定ありの場合
					if (BtnCust.Checked && TextExtensions.isNotNull(CBoxHdVal.SelectedItem))
					{
						SqlHelper.GetCustRc(((DepartmentOption)CBoxHdVal.SelectedItem).Bumo, ref Crc, true, true);

						if (!CustList.Contains(Crc.Cust) && SqlHelper.GetInt("select count(*) from " + AppStartup.SkyuTbl + " where CUST=" + SqlHelper.QuoteValue(Crc.Cust) + " and SMONTH=" + SqlHelper.QuoteValue(dSMonth)) == 0)
						{
							CustList.Add(Crc.Cust);
							InsertSkyuRow(SqlHelper.QuoteValue(UiMessages.GetSetLastOrder(28, true)), Crc.Cust, EndDate, dSMonth, 0, 0, 0, MakeYoteiDate(Crc, dSMonth), Crc.DesNameSkyu);

							if (TextExtensions.isNotNull(EndDate))
							{
								UpdateLastSimeDate(Crc.Cust, EndDate);
							}
						}

					}
					// 締日指定の場合
					else
					{
						CustomerTable rdr = new CustomerTable();
						// Closing-day mode bills every customer with that SIME value that has no
						// billing row for the month, skipping those already in CustList.
						if (rdr.GetSQL("select * from " + AppStartup.CustTbl + " c where c.SIME=" + UiMessages.ConvI(EtSimebi.Text).ToString() + " and c.CUST not in(select s.CUST from " + AppStartup.SkyuTbl + " s where s.SMONTH=" + SqlHelper.QuoteValue(dSMonth) + ")", false, null))
						{
							do {
								if(!CustList.Contains(rdr.Cust)){
									CustList.Add(rdr.Cust);
									SqlHelper.GetCustRc(rdr.Cust, ref Crc, true, true);
									InsertSkyuRow(SqlHelper.QuoteValue(UiMessages.GetSetLastOrder(28, true)), Crc.Cust, EndDate, dSMonth, 0, 0, 0, MakeYoteiDate(Crc, dSMonth), Crc.DesNameSkyu);

									if (TextExtensions.isNotNull(EndDate))
									{
										UpdateLastSimeDate(Crc.Cust, EndDate);
									}
								}
							} while (rdr.Next());
						}
					}
				}

				// Switches to the sub tab so the newly created billing rows are shown.
				TabCntMain.SelectedTab = TabSub;
            }
            finally
            {
				//ヒープ解放
				SKyuu.Free();
				Tax.Free();
				Sekizen.Free();

                UiMessages.MouseD();
            }
		}

		/// <summary>
		/// 請求書を1行追加する（skyOrderは引用符付き）
		/// </summary>
		private void InsertSkyuRow(string skyOrder, string cust, string simeDate, string sMonth, decimal uriageGaku, decimal tax, decimal hikiateGaku, string yoteiDate, string desNameSkyu)
		{
			SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SkyuTbl + " (SKYORDER,SKYEDA,CUST,SIMEDATE,SMONTH,URIAGEGAKU,TAX,HIKIATEGAKU,YOTEIDATE,DESNAMESKYU" + SqlHelper.DateUserStr() + ") "
													+ " values( " + skyOrder + " ,0,"
													+ SqlHelper.QuoteValue(cust) + ","
													+ SqlHelper.QuoteValue(simeDate) + ","
													+ SqlHelper.QuoteValue(sMonth) + ","
													+ uriageGaku.ToString() + ","
													+ tax.ToString() + ","
													+ hikiateGaku.ToString() + ","
													+ SqlHelper.QuoteValue(yoteiDate) + ","
													+ SqlHelper.QuoteValue(desNameSkyu)
													//入力日・更新日
													+ "  " + SqlHelper.DateUserVal()
													+ ") ", true);
		}

		/// <summary>
		/// 得意先の最終締日を更新する（新しい日付の場合のみ）
		/// </summary>
		private void UpdateLastSimeDate(string cust, string endDate)
		{
			SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set LASTSIMEDATE=" + SqlHelper.QuoteValue(endDate) + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(cust) + " and (LASTSIMEDATE<" + SqlHelper.QuoteValue(endDate) + " or " + SqlHelper.SQL.IsNull("LASTSIMEDATE", false) + ")");
		}

		private void BtnReCalc_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// 締日と基準日から今回締日・前回締日を設定する。
		/// </summary>
		/// <param name="ShimeBi"></param>
		/// <param name="YYYYMMDDS"></param>
		public void SimebiSetSMonth(string ShimeBi, string YYYYMMDDS)
		{
			//締め日で1桁のものはゼロ追加
			if (ShimeBi.Length == 1)
				ShimeBi = "0" + ShimeBi;

			string ThConteinerTuki;
			string ThLastDay;
			string ThThisDay;
			ThConteinerTuki = UiMessages.YYYYMMDDSToYYYYMM(YYYYMMDDS);
			//締日セット
			ThThisDay = UiMessages.SetYMD19S(ThConteinerTuki + ShimeBi);
            //当月最大値
            ThLastDay = UiMessages.MaxDay(ThConteinerTuki).ToString();
			//月最大値年月日取得
			ThLastDay = UiMessages.SetYMD19S(ThConteinerTuki + ThLastDay);
			//締日が月最大値を超えた場合
			if (ThThisDay.CompareTo(ThLastDay) > 0) ThThisDay = ThLastDay;
			//締日格納
			AppGlobals.Shime = ThThisDay;

			string NextSimeStr;
			string NextLastDay;

			//前月
			NextSimeStr = UiMessages.CalcYYMM(ThConteinerTuki, -1);
			//日最大値
			NextLastDay = UiMessages.MaxDay(NextSimeStr).ToString();

			// Example: closing day 31 in a 30-day month puts Shime on the 30th and Zenkaishime 29
			// days earlier, on the 1st.
			if (ShimeBi == "31")
			{
				AppGlobals.Zenkaishime = UiMessages.CalcYYMMDD(AppGlobals.Shime, -(UiMessages.MaxDay(ThConteinerTuki) - 1));
			}
			else
			{
				// Example: closing day 20 with a 31-day previous month puts Zenkaishime 30 days
				// before the 20th, on the 21st of the previous month.
				AppGlobals.Zenkaishime = UiMessages.CalcYYMMDD(AppGlobals.Shime, -(UiMessages.ConvI(NextLastDay) - 1));
			}
		}

		/// <summary>
		/// 印刷対象の請求書に紐付く納品明細を取得する
		/// </summary>
		/// <param name="skyuData"></param>
		/// <returns></returns>
		private DataRowEditor GetRactBin(DataRowEditor skyuData)
		{
			DataRowEditor ract = new DataRowEditor();
			string selectStr = "select " + AppStartup.RActTbl + ".*,cast(case when " + AppStartup.RActTbl + ".URIAGEGAKU<>0 then ROUND(" + AppStartup.RActTbl + ".TAX / " + AppStartup.RActTbl + ".URIAGEGAKU * 100," + SystemSettings.PeriodTaxRate.ToString() + ") else 0 end" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTaxRate) + " as TAXRATE,"
				+ "(" + AppStartup.RActTbl + ".URIAGEGAKU+" + AppStartup.RActTbl + ".TAX) as TURIAGE,h.NAME as NAME,h.TANI1 as TANI,c1.CNAME as CUSTNAME,c2.CNAME as NOUBANAME"
				+ " From " + AppStartup.RActTbl
				+ " left join " + AppStartup.HeadTbl + " h on " + AppStartup.RActTbl + ".CODE=h.CODE"
				+ " left join " + AppStartup.CustTbl + " c1 on " + AppStartup.RActTbl + ".CUST=c1.CUST"
				+ " left join " + AppStartup.CustTbl + " c2 on " + AppStartup.RActTbl + ".NOUBA=c2.CUST ";
			// Starts from the first billing row; the do-while assumes at least one row, which the
			// printing code checks before calling.
			skyuData.First();
			string whereStr = "";
			string sql = "";
			do
			{
				// Each row resets AppGlobals.Shime and Zenkaishime, so after the loop they hold
				// the values from the last row.
				SimebiSetSMonth(skyuData.SimeDate.ToString(), skyuData.SMonth);
				whereStr = MakeWhereStrPrint(skyuData.SkyOrder);
				if (TextExtensions.isNotNull(whereStr))
				{
					sql = sql + "\r\n" + selectStr + " Where " + whereStr + "\r\nUnion";
				}
			} while (skyuData.Next());
			// Each select ends with "\r\nUnion", so the last five characters are cut to leave a
			// valid statement.
			if (sql.EndsWith("Union"))
			{
				sql = TextExtensions.Substr(sql, 0, sql.Length - "Union".Length);
			}
			ract.GetSQL(sql, false, null);
			ract.tName = AppStartup.RActTbl;
			return ract;
		}

		/// <summary>
		/// 画面の条件で請求書データを取得する
		/// </summary>
		/// <param name="addWhere">追加条件</param>
		/// <returns></returns>
		private DataRowEditor GetSkyuData(string addWhere = "")
		{
			DataRowEditor skyu = new DataRowEditor();
			string selectStr = SqlHelper.SQL.GetSelectStr(Instance.ActiveDh.SelectActStr, false);
			string fromStr = SqlHelper.SQL.GetFromStr(Instance.ActiveDh.FromActStr, false);
			string whereStr = SqlHelper.SQL.GetWhereStr(Instance.ActiveDh.WhereActStr, false);
			if (TextExtensions.isNotNull(addWhere))
			{
				// addWhere refers to alias s, so it fits only a FROM that uses that alias.
				whereStr = SqlHelper.PlusAnd(whereStr) + " " + addWhere;
			}
			if (TextExtensions.isNotNull(whereStr))
			{
				whereStr = " Where " + whereStr;
			}
			if (skyu.GetSQL("Select " + selectStr + " From " + fromStr + whereStr, false, null))
			{
				skyu.tName = AppStartup.SkyuTbl;
				if (skyu.FieldExist("DESNAMESKYU"))
				{
					skyu.Table.Columns["DESNAMESKYU"].ColumnName = "DESNAME";
				}
				return skyu;
			}
			return null;
		}

		/// <summary>
		/// Clears the customer filter, saves the splitter position under this form's Name, and
		/// detaches the key handler before the base close logic runs.
		/// </summary>
		public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
		{
			CBoxHdVal.Text = "";
			CBoxHdVal.Items.Clear();
			BtnCust.Checked = false;
			// 分割比率の保存
			TContRc localTContRc = default(TContRc);
			localTContRc.UserID = AppGlobals.MyUserID;
			localTContRc.Section = Name;
			localTContRc.Entry = "SplitterDistance";
			localTContRc.IntVal = Splitter1.SplitPosition;
			CommonLib.WriteCntRc(localTContRc, AppGlobals.AttribType.prv);
			EtSimebi.KeyDown -= new KeyEventHandler(EtSimebi_KeyDown);
			base.TX00_FormClosing(sender, e);
		}

        /// <summary>
        /// 請求書をCSVに出力して印刷する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
			// A pending record error blocks printing; the user can cancel the edit, and the method
			// returns either way.
			if (ActiveDh.Database.Err_Have)
			{
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(40057) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou, null))
				{
					ActiveDh.On_nvCancel_Click(null, null);
				}
				return;
			}
			if (!base.Validate())
			{
				return;
			}
			if (!PrintMaeChk(ActiveDh, "s", false, false))
			{
				return;
			}
			List<int> selected = ActiveDh.SelectedList(0, false, "");
			bvsimebibtn.SimebiSet(EtSimebi.Text);

			DataRowEditor skyuOutput = null;
			// One selected row prints that customer's billing for its month, with a different
			// confirmation when DDATE shows it was printed before.
			if (selected.Count == 1)
			{
				SubData.CurrentIndex = selected[0];
				if (TextExtensions.isNotNull(SubData.DDate))
				{
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35786) + "\r\n" + MessageTranslator.TransMsg(35787) + "\r\n" + MessageTranslator.TransMsg(35788) + SubData.SMonth + MessageTranslator.TransMsg(35789) + SubData.Cust, null))
					{
						return;
					}
				}
				else if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35790) + "\r\n" + MessageTranslator.TransMsg(35788) + SubData.SMonth + MessageTranslator.TransMsg(35789) + SubData.Cust, null))
				{
					return;
				}
				skyuOutput = GetSkyuData("SMONTH=" + SqlHelper.QuoteValue(SubData.SMonth) + " and s.CUST=" + SqlHelper.QuoteValue(SubData.Cust));
			}
			else
			{
				string thisMonth = TextExtensions.Substr(AppGlobals.Shime, 0, 6);
				string nextMonth = TextExtensions.Substr(AppGlobals.NextShime, 0, 6);
				string targetMonth;
				TResultRc[] results;
				if (UiMessages.InputQuery(MessageTranslator.TransMsg(36195), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, MessageTranslator.TransMsg(36196), MessageTranslator.TransMsg(36197) + thisMonth + MessageTranslator.TransMsg(36198) + nextMonth + ")", 0, TIQType.RBtn, out results, null) != DialogButton.Jikkou)
				{
					return;
				}
				if (results[0].SelectedIndex == 0)
				{
					targetMonth = thisMonth;
				}
				else
				{
					targetMonth = nextMonth;
				}
				// With no selection, every unprinted billing row of the chosen month is printed;
				// with several selected, the filtered rows are kept only where SMONTH matches and
				// DDATE is empty.
				if (selected.Count == 0)
				{
					skyuOutput = GetSkyuData("SMONTH=" + SqlHelper.QuoteValue(targetMonth) + " and " + SqlHelper.IsNull("s.DDATE"));
				}
				else
				{
					//フィルタをかける
					skyuOutput = ClickInvoker.DbFilter(ActiveDh, "", true);
					if (skyuOutput.FieldExist("DESNAMESKYU"))
					{
						skyuOutput.Table.Columns["DESNAMESKYU"].ColumnName = "DESNAME";
					}
					// 対象年月の未印刷分だけ残す
					DataRow[] rows = skyuOutput.Table.Select();
					// Select() returns a snapshot array, so rows can be removed from the table
					// while looping over it.
					for (int i = 0; i < rows.Length; i++)
					{
						// If the SMONTH or DDATE column is missing, every row is removed and the
						// empty-result message follows.
						if (!skyuOutput.FieldExist("SMONTH") || !(rows[i]["SMONTH"].ToString() == targetMonth) || !skyuOutput.FieldExist("DDATE") || !TextExtensions.isNull(rows[i]["DDATE"]))
						{
							skyuOutput.Table.Rows.Remove(rows[i]);
						}
					}
				}
			}
			if (!SubData.ExistRecord)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(30850), null);
				return;
			}
			if (TextExtensions.isNull(skyuOutput) || skyuOutput.RecordCount == 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(35142), null);
				return;
			}

			//納品明細
			DataRowEditor ReceOutput = GetRactBin(skyuOutput);

			//出力ファイル設定
			string FileName1 = AppStartup.Network.ExcelPrintFileNameSkyu;
			string RactOutputFileName = AppStartup.Network.ExcelPrintFileNameRact;
			string DirectStr1 = AppStartup.Network.ExcelPrintDirectory;
			string CopyStr1 = AppStartup.Network.ExcelPrintDesignDirectory;

			// The file name gets ".csv" and both directories get a trailing backslash, so the
			// concatenations below form valid paths.
			if (FileName1.ToLower().EndsWith(".csv") == false)
				FileName1 += ".csv";
			if (DirectStr1.EndsWith("\\") == false)
				DirectStr1 += "\\";
			if (CopyStr1.EndsWith("\\") == false)
				CopyStr1 += "\\";

			//文字コード判定
			Encoding muthe = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);

			//レポート用制御ファイル
			string CtlFilePath = DirectStr1 + "TxPrintControl.csv";

			FileStream fstream = null;
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);//32749	印刷中

				//ヘッダ出力設定
				UiMessages.WritePrintCtrlCSV(CtlFilePath, 0, muthe, 0, false, false);

				//制御ファイルを開いて他の印刷を防ぐ
				fstream = new FileStream(CtlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

				//ソートのカラムを退避
				DataGridViewColumn ct = null;
				// The main grid's sort column and direction are saved so the reload after stamping
				// can restore them.
				ListSortDirection katc = ListSortDirection.Ascending;
				if (MainDh.Grid.SortedColumn != null)
				{
					ct = MainDh.Grid.SortedColumn;
					switch (MainDh.Grid.SortOrder)
					{
						case SortOrder.Ascending:
							katc = ListSortDirection.Ascending;
							break;
						case SortOrder.Descending:
							katc = ListSortDirection.Descending;
							break;
					}
				}

				//カンマ区切り CSVファイル生成
				skyuOutput.WriteCSV(DirectStr1 + FileName1, null, false, true, muthe, false, false, false, MainDh.UserSQLList, false, false, true);
				if (ReceOutput != null)
				{
					ReceOutput.WriteCSV(DirectStr1 + RactOutputFileName, null, false, true, muthe, false, false, false, null, false, false, true);
				}

				// Values 1 to 3 open the Excel design; 2 and 3 pass true as its third argument.
				// Otherwise only a message is shown.
				if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }))
				{
					ClickInvoker.OpenExcel(CopyStr1 + SystemSettings.ExcelDesignNameRece, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 2, 3 }));
					// This inner transaction covers the DDATE stamping and is closed by the
					// EndTrans after the prompt.
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
					//印刷済みにする
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857), null))
					{
						skyuOutput.First();
						do
						{
							// Stamps today's date on every billing row of each printed customer
							// and month.
							SqlHelper.ExeSQL("update " + AppStartup.SkyuTbl + " set DDATE=" + SqlHelper.QuoteValue(AppGlobals.Today19S) + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.QuoteValue(skyuOutput.Cust) + " and SMONTH=" + SqlHelper.QuoteValue(skyuOutput.SMonth));
						} while (skyuOutput.Next());
						// The binding is detached before reloading so the grid picks up the new
						// DDATE values.
						MainDh.bSrc.DataSource = null;
						MainDh.GetData();
						if (ct != null)
						{
							MainDh.Grid.Sort(ct, katc);
						}
						UiMessages.MsgEnd(AppGlobals.EndMsg, null);
					}
					SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(30856), null);
				}

				SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
			}
			catch (IOException)
			{
				((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(32749));
				UiMessages.MsgS(DirectStr1 + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780), null);
			}
			catch (Exception dmk)
			{
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), dmk);
			}
			finally
			{
				// Closing the stream releases the control-file lock on every path.
				if(fstream != null)
					fstream.Close();
			}
		}

        /// <summary>
        /// 締日・得意先ボタンの切替で絞り込みを行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeCheckBtn(object sender, EventArgs e)
        {
            MacroButton btn = null;
            bool selectChecked = false;
            bool onClick = false;
            if (sender is MacroButton)
            {
                btn = (MacroButton)sender;
                selectChecked = btn.Checked;
                onClick = true;
                if (btn == BtnSimebi && BtnSimebi.Checked && TextExtensions.isNull(EtSimebi.Text))
                {
                    BtnSimebi.Checked = false;
                    return;
                }
                if (btn == BtnCust && BtnCust.Checked && TextExtensions.isNull(BtnCust.Text))
                {
                    BtnCust.Checked = false;
                    return;
                }
            }
            // btn is null and onClick false for non-button senders, so the base form sees a plain
            // refilter.
            MentBtnsChecked(btn, selectChecked, onClick, null);
            ActiveDh.GetSiboriData(true, null);
        }

        #region チェックフィルターの拡張機能

        /// <summary>
        /// 全件・実行・SQLボタンの時は締日・得意先の絞り込みを解除する
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="SelectChecked"></param>
        /// <param name="OnClick"></param>
        /// <param name="MyDh"></param>
        public override void MentBtnsChecked(Object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl Dh;
            if (TextExtensions.isNull(MyDh))
            {
                Dh = ActiveDh;
            }
            else
            {
                Dh = MyDh;
            }

            base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);

            MacroButton ObjCH = null;
            if (obj is MacroButton)
            {
                ObjCH = ((MacroButton)obj);
            }

            bool isUsedSQLButton = false;

            if (obj is string && UiMessages.ConvS(obj).Contains("LinkSQL"))
            {
                isUsedSQLButton = true;
            }

            if ((ObjCH == Dh.BtnAll || ObjCH == Dh.BtnDo) || isUsedSQLButton)
            {
                BtnSimebi.Checked = false;
                BtnCust.Checked = false;
            }
        }

        /// <summary>
        /// 得意先・締日の絞り込み条件を追加します
        /// </summary>
        /// <param name="Dh"></param>
        /// <returns></returns>
        public override string MakeFilter(DataHouseControl Dh)
        {
            string ret = "";
            string alias = Dh == MainDh ? "k" : "c";

			if (BtnCust.Checked)
			{
				if (TextExtensions.isNotNull(CBoxHdVal.Text))
				{
					string sql;
					DataRowEditor cust = new DataRowEditor();
					if (CBoxHdVal.SelectedItem != null && CBoxHdVal.SelectedItem is DepartmentOption)
					{
						DepartmentOption cd = CBoxHdVal.SelectedItem as DepartmentOption;
						sql = "select CUST,SIME from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.QuoteValue(cd.Bumo);
					}
					else
					{
						// Without a selected entry the typed text is looked up as a customer name;
						// if nothing is found, the method warns and returns "" without the base
						// filter.
						sql = "select CUST,SIME from " + AppStartup.CustTbl + " where CNAME=" + SqlHelper.QuoteValue(CBoxHdVal._StrVal);
					}
					if (cust.GetSQL(sql, false, null))
					{
						ret = " " + alias + ".CUST=" + SqlHelper.QuoteValue(cust.Cust);
					}
					else
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(30993) + CBoxHdVal.Text + MessageTranslator.TransMsg(30994), null);
						return "";
					}
				}
				else
				{
					BtnCust.Checked = false;
				}
			}
			else if (BtnSimebi.Checked)
			{
				if (TextExtensions.isNotNull(EtSimebi.Text))
				{
					// Example: "20" on the main tab gives " (k.CUST in (select CUST from <customer
					// table> where SIME=20))".
					ret = " (" + alias + ".CUST in (select CUST from " + AppStartup.CustTbl + " where SIME=" + UiMessages.ConvI(EtSimebi.Text).ToString() + "))";
				}
				else
				{
					BtnSimebi.Checked = false;
				}
			}

			// BetweenAnd joins this condition with the base filter.
			return SqlHelper.BetweenAnd(ret, base.MakeFilter(Dh));
		}

		#endregion

		/// <summary>
		/// Disposes the designer container when disposing is true, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: BarSkyu holds the run, split, delete and filter controls; both filter
		/// buttons use CheckOnClick and ChangeCheckBtn; EtSimebi starts at "31"; both dialogs start
		/// hidden. The form Name "JSkyu" is the section key for the saved splitter position.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkyuForm));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.BarSkyu = new StatefulToolStrip();
			this.BtnCalc = new MacroButton(this.components);
			this.TBtnYoteiBunkatu = new ToolStripButton();
			this.BtnDel = new ToolStripButton();
			this.BtnSimebi = new MacroButton(this.components);
			this.EtSimebi = new TToolStripTextBox();
			this.BtnCust = new MacroButton(this.components);
			this.CBoxHdVal = new BaseTableComboBox(this.components);
			this.BtnReCalc = new MacroButton(this.components);
			this.DPnlCalc = new TransactionPanel();
			this.EdtStart = new TextBoxWithLabel();
			this.RadioTuki = new RadioButtonGroup();
			this.EdtTuki = new TextBoxWithLabel();
			this.EdtLast = new TextBoxWithLabel();
			this.Grid = new OrderGrid(this.components);
			this.PnlFooter = new Panel();
			this.DPnlBunkatu = new TransactionPanel();
			this.LblMotoEda = new Label();
			this.label5 = new Label();
			this.LblMotoOrder = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.EdtYoteigaku = new TextBoxWithLabel();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.Pnl00Sita.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.BarSkyu.SuspendLayout();
			this.DPnlCalc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.PnlFooter.SuspendLayout();
			this.DPnlBunkatu.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarSkyu);
			this.PnlHeader.Controls.SetChildIndex(this.BarSkyu, 0);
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
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// BarSkyu
			// 
			this.BarSkyu._AllUpOnClosing = false;
			this.BarSkyu.ClickThrough = false;
			this.BarSkyu.Dock = DockStyle.None;
			this.BarSkyu.Items.AddRange(new ToolStripItem[] {
			this.BtnCalc,
			this.TBtnYoteiBunkatu,
			this.BtnDel,
			this.BtnSimebi,
			this.EtSimebi,
			this.BtnCust,
			this.CBoxHdVal,
			this.BtnReCalc});
			this.BarSkyu.Location = new Point(723, 2);
			this.BarSkyu.Name = "BarSkyu";
			this.BarSkyu.Size = new Size(426, 25);
			this.BarSkyu.TabIndex = 21;
			this.BarSkyu.Text = "tBar1";
			// 
			// BtnCalc
			// 
			this.BtnCalc._WriteSelectedRows = true;
			this.BtnCalc.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnCalc.ForeColor = Color.Maroon;
			this.BtnCalc.Image = ((Image)(resources.GetObject("BtnCalc.Image")));
			this.BtnCalc.ImageTransparentColor = Color.Magenta;
			this.BtnCalc.Name = "BtnCalc";
			this.BtnCalc.Size = new Size(83, 22);
			this.BtnCalc.Text = MessageTranslator.TransMsg(4588);
			this.BtnCalc.Click += new EventHandler(this.BtnCalc_Click);
			// 
			// TBtnYoteiBunkatu
			// 
			this.TBtnYoteiBunkatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.TBtnYoteiBunkatu.ImageTransparentColor = Color.Magenta;
			this.TBtnYoteiBunkatu.Name = "TBtnYoteiBunkatu";
			this.TBtnYoteiBunkatu.Size = new Size(35, 22);
			this.TBtnYoteiBunkatu.Text = MessageTranslator.TransMsg(41043);
			this.TBtnYoteiBunkatu.ToolTipText = MessageTranslator.TransMsg(44129);
			this.TBtnYoteiBunkatu.Click += new EventHandler(this.TBtnYoteiBunkatu_Click);
			// 
			// BtnDel
			// 
			this.BtnDel.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnDel.ImageTransparentColor = Color.Magenta;
			this.BtnDel.Name = "BtnDel";
			this.BtnDel.Size = new Size(35, 22);
			this.BtnDel.Text = MessageTranslator.TransMsg(3772);
			this.BtnDel.ToolTipText = MessageTranslator.TransMsg(44131);
			this.BtnDel.Click += new EventHandler(this.BtnDel_Click);
			// 
			// BtnSimebi
			// 
			this.BtnSimebi._WriteSelectedRows = true;
			this.BtnSimebi.AccessibleName = "ts";
			this.BtnSimebi.CheckOnClick = true;
			this.BtnSimebi.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnSimebi.ForeColor = Color.MediumBlue;
			this.BtnSimebi.ImageTransparentColor = Color.Magenta;
			this.BtnSimebi.Name = "BtnSimebi";
			this.BtnSimebi.Size = new Size(59, 22);
			this.BtnSimebi.Text = MessageTranslator.TransMsg(4585);
			this.BtnSimebi.Click += new EventHandler(this.ChangeCheckBtn);
			// 
			// EtSimebi
			// 
			this.EtSimebi.Name = "EtSimebi";
			this.EtSimebi.Size = new Size(30, 25);
			this.EtSimebi.Text = "31";
			this.EtSimebi.TextBoxTextAlign = HorizontalAlignment.Right;
			// 
			// BtnCust
			// 
			this.BtnCust._WriteSelectedRows = true;
			this.BtnCust.AccessibleName = "ts";
			this.BtnCust.CheckOnClick = true;
			this.BtnCust.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnCust.ForeColor = Color.MediumBlue;
			this.BtnCust.ImageTransparentColor = Color.Magenta;
			this.BtnCust.Name = "BtnCust";
			this.BtnCust.Size = new Size(47, 22);
			this.BtnCust.Text = MessageTranslator.TransMsg(3316);
			this.BtnCust.Click += new EventHandler(this.ChangeCheckBtn);
			// 
			// CBoxHdVal
			// 
			this.CBoxHdVal._BaseTbl = AppGlobals.TBaseTbl.Item;
			this.CBoxHdVal._StrVal = "";
			this.CBoxHdVal.Name = "CBoxHdVal";
			this.CBoxHdVal.Size = new Size(121, 25);
			// 
			// BtnReCalc
			// 
			this.BtnReCalc._WriteSelectedRows = true;
			this.BtnReCalc.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.BtnReCalc.ForeColor = SystemColors.ControlText;
			this.BtnReCalc.Image = ((Image)(resources.GetObject("BtnReCalc.Image")));
			this.BtnReCalc.ImageTransparentColor = Color.Magenta;
			this.BtnReCalc.Name = "BtnReCalc";
			this.BtnReCalc.Size = new Size(47, 22);
			this.BtnReCalc.Text = MessageTranslator.TransMsg(6329);
			this.BtnReCalc.Visible = false;
			this.BtnReCalc.Click += new EventHandler(this.BtnReCalc_Click);
			// 
			// DPnlCalc
			// 
			this.DPnlCalc._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.DPnlCalc._BtnDoText = MessageTranslator.TransMsg(3988);
			this.DPnlCalc._CanClose = true;
			this.DPnlCalc._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			this.DPnlCalc._HeaderText = MessageTranslator.TransMsg(4588);
			this.DPnlCalc.BorderStyle = BorderStyle.FixedSingle;
			this.DPnlCalc.Controls.Add(this.EdtStart);
			this.DPnlCalc.Controls.Add(this.RadioTuki);
			this.DPnlCalc.Controls.Add(this.EdtTuki);
			this.DPnlCalc.Controls.Add(this.EdtLast);
			this.DPnlCalc.Location = new Point(397, 380);
			this.DPnlCalc.MinimumSize = new Size(100, 28);
			this.DPnlCalc.Name = "DPnlCalc";
			this.DPnlCalc.OriginalHeight = 0;
			this.DPnlCalc.Size = new Size(288, 202);
			this.DPnlCalc.TabIndex = 38;
			this.DPnlCalc.Visible = false;
			// 
			// EdtStart
			// 
			this.EdtStart.EditorWidth = 89;
			this.EdtStart._Caption = MessageTranslator.TransMsg(32812);
			this.EdtStart._DefNum = 0M;
			this.EdtStart._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtStart._HintMsg = null;
			this.EdtStart._ImeMode = ImeMode.NoControl;
			this.EdtStart._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtStart.MaxValue = 0M;
			this.EdtStart.MinValue = 0M;
			this.EdtStart._PropertyName = "";
			this.EdtStart._RowCount = 0;
			this.EdtStart._StrVal = "";
			this.EdtStart._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			this.EdtStart._UseSSBinding = false;
			this.EdtStart.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtStart.LabelForeColor = SystemColors.ControlText;
			this.EdtStart.Location = new Point(29, 116);
			this.EdtStart.Name = "EdtStart";
			this.EdtStart.ScrollBars = ScrollBars.None;
			this.EdtStart.Size = new Size(212, 19);
			this.EdtStart.TabIndex = 1;
			this.EdtStart.Tag = "0";
			this.EdtStart.TextAlign = HorizontalAlignment.Left;
			this.EdtStart.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtStart.TxBxForeColor = SystemColors.ControlText;
			// 
			// RadioTuki
			// 
			this.RadioTuki._Caption = MessageTranslator.TransMsg(32813);
			this.RadioTuki._ItemIndex = 0;
			this.RadioTuki._Items = MessageTranslator.TransMsg(32814);
			this.RadioTuki._PropertyName = null;
			this.RadioTuki._UseSSBinding = false;
			this.RadioTuki.Location = new Point(29, 37);
			this.RadioTuki.Name = "RadioTuki";
			this.RadioTuki.Size = new Size(212, 66);
			this.RadioTuki.TabIndex = 4;
			this.RadioTuki.TabStop = false;
			this.RadioTuki.Text = MessageTranslator.TransMsg(32813);
			this.RadioTuki.YokoNarabi = false;
			// 
			// EdtTuki
			// 
			this.EdtTuki.EditorWidth = 89;
			this.EdtTuki._Caption = MessageTranslator.TransMsg(23082);
			this.EdtTuki._DefNum = 0M;
			this.EdtTuki._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtTuki._HintMsg = null;
			this.EdtTuki._ImeMode = ImeMode.NoControl;
			this.EdtTuki._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtTuki.MaxValue = 0M;
			this.EdtTuki.MinValue = 0M;
			this.EdtTuki._PropertyName = "";
			this.EdtTuki._RowCount = 0;
			this.EdtTuki._StrVal = "";
			this.EdtTuki._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			this.EdtTuki._UseSSBinding = false;
			this.EdtTuki.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtTuki.LabelForeColor = SystemColors.ControlText;
			this.EdtTuki.Location = new Point(29, 166);
			this.EdtTuki.Name = "EdtTuki";
			this.EdtTuki.ScrollBars = ScrollBars.None;
			this.EdtTuki.Size = new Size(212, 19);
			this.EdtTuki.TabIndex = 3;
			this.EdtTuki.Tag = "2";
			this.EdtTuki.TextAlign = HorizontalAlignment.Left;
			this.EdtTuki.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtTuki.TxBxForeColor = SystemColors.ControlText;
			// 
			// EdtLast
			// 
			this.EdtLast.EditorWidth = 89;
			this.EdtLast._Caption = MessageTranslator.TransMsg(32815);
			this.EdtLast._DefNum = 0M;
			this.EdtLast._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtLast._HintMsg = null;
			this.EdtLast._ImeMode = ImeMode.NoControl;
			this.EdtLast._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtLast.MaxValue = 0M;
			this.EdtLast.MinValue = 0M;
			this.EdtLast._PropertyName = "";
			this.EdtLast._RowCount = 0;
			this.EdtLast._StrVal = "";
			this.EdtLast._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			this.EdtLast._UseSSBinding = false;
			this.EdtLast.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtLast.LabelForeColor = SystemColors.ControlText;
			this.EdtLast.Location = new Point(29, 141);
			this.EdtLast.Name = "EdtLast";
			this.EdtLast.ScrollBars = ScrollBars.None;
			this.EdtLast.Size = new Size(212, 19);
			this.EdtLast.TabIndex = 2;
			this.EdtLast.Tag = "1";
			this.EdtLast.TextAlign = HorizontalAlignment.Left;
			this.EdtLast.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtLast.TxBxForeColor = SystemColors.ControlText;
			// 
			// Grid
			// 
			this.Grid.RowAKubu = "";
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToOrderColumns = true;
			this.Grid.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.Code = "";
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.EditMode = DataGridViewEditMode.EditOnKeystroke;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.FDate = "";
			this.Grid.Hand = 0;
			this.Grid.Location = new Point(17, 9);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			this.Grid.RowPEda = 0;
			this.Grid.POrder = "";
			this.Grid.RowRBan = 0;
			this.Grid.RowHeadersWidth = 21;
			this.Grid.RowTemplate.Height = 21;
			this.Grid.SFDate = "";
			this.Grid.Size = new Size(193, 120);
			this.Grid.TabIndex = 0;
			// 
			// PnlFooter
			// 
			this.PnlFooter.Controls.Add(this.Grid);
			this.PnlFooter.Location = new Point(200, 105);
			this.PnlFooter.Name = "PnlFooter";
			this.PnlFooter.Size = new Size(236, 140);
			this.PnlFooter.TabIndex = 49;
			// 
			// DPnlBunkatu
			// 
			this.DPnlBunkatu._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.DPnlBunkatu._BtnDoText = MessageTranslator.TransMsg(3988);
			this.DPnlBunkatu._CanClose = true;
			this.DPnlBunkatu._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			this.DPnlBunkatu._HeaderText = MessageTranslator.TransMsg(44132);
			this.DPnlBunkatu.BorderStyle = BorderStyle.FixedSingle;
			this.DPnlBunkatu.Controls.Add(this.LblMotoEda);
			this.DPnlBunkatu.Controls.Add(this.label5);
			this.DPnlBunkatu.Controls.Add(this.LblMotoOrder);
			this.DPnlBunkatu.Controls.Add(this.label3);
			this.DPnlBunkatu.Controls.Add(this.label2);
			this.DPnlBunkatu.Controls.Add(this.EdtYoteigaku);
			this.DPnlBunkatu.Location = new Point(478, 118);
			this.DPnlBunkatu.MinimumSize = new Size(100, 28);
			this.DPnlBunkatu.Name = "DPnlBunkatu";
			this.DPnlBunkatu.OriginalHeight = 0;
			this.DPnlBunkatu.Size = new Size(275, 256);
			this.DPnlBunkatu.TabIndex = 50;
			this.DPnlBunkatu.Visible = false;
			// 
			// LblMotoEda
			// 
			this.LblMotoEda.AutoSize = true;
			this.LblMotoEda.Location = new Point(123, 71);
			this.LblMotoEda.Name = "LblMotoEda";
			this.LblMotoEda.Size = new Size(43, 12);
			this.LblMotoEda.TabIndex = 10;
			this.LblMotoEda.Text = "SkyEda";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(31, 71);
			this.label5.Name = "label5";
			this.label5.Size = new Size(65, 12);
			this.label5.TabIndex = 9;
			this.label5.Text = MessageTranslator.TransMsg(44133);
			// 
			// LblMotoOrder
			// 
			this.LblMotoOrder.AutoSize = true;
			this.LblMotoOrder.Location = new Point(123, 45);
			this.LblMotoOrder.Name = "LblMotoOrder";
			this.LblMotoOrder.Size = new Size(52, 12);
			this.LblMotoOrder.TabIndex = 8;
			this.LblMotoOrder.Text = "SkyOrder";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(31, 45);
			this.label3.Name = "label3";
			this.label3.Size = new Size(89, 12);
			this.label3.TabIndex = 7;
			this.label3.Text = MessageTranslator.TransMsg(45072);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(27, 119);
			this.label2.Name = "label2";
			this.label2.Size = new Size(156, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = MessageTranslator.TransMsg(44135);
			// 
			// EdtYoteigaku
			// 
			this.EdtYoteigaku.EditorWidth = 89;
			this.EdtYoteigaku._Caption = MessageTranslator.TransMsg(45073);
			this.EdtYoteigaku._DefNum = 0M;
			this.EdtYoteigaku._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtYoteigaku._HintMsg = null;
			this.EdtYoteigaku._ImeMode = ImeMode.NoControl;
			this.EdtYoteigaku._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtYoteigaku.MaxValue = 0M;
			this.EdtYoteigaku.MinValue = 0M;
			this.EdtYoteigaku._PropertyName = "";
			this.EdtYoteigaku._RowCount = 0;
			this.EdtYoteigaku._StrVal = "";
			this.EdtYoteigaku._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			this.EdtYoteigaku._UseSSBinding = false;
			this.EdtYoteigaku.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtYoteigaku.LabelForeColor = SystemColors.ControlText;
			this.EdtYoteigaku.Location = new Point(33, 143);
			this.EdtYoteigaku.Name = "EdtYoteigaku";
			this.EdtYoteigaku.ScrollBars = ScrollBars.None;
			this.EdtYoteigaku.Size = new Size(212, 19);
			this.EdtYoteigaku.TabIndex = 1;
			this.EdtYoteigaku.TextAlign = HorizontalAlignment.Left;
			this.EdtYoteigaku.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.EdtYoteigaku.TxBxForeColor = SystemColors.ControlText;
			// 
			// SkyuForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.ClientSize = new Size(1455, 640);
			this.Controls.Add(this.DPnlCalc);
			this.Controls.Add(this.DPnlBunkatu);
			this.Controls.Add(this.PnlFooter);
			this.Name = "JSkyu";
			this.Text = "JSkyu";
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.PnlFooter, 0);
			this.Controls.SetChildIndex(this.DPnlBunkatu, 0);
			this.Controls.SetChildIndex(this.DPnlCalc, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.Pnl00Sita.ResumeLayout(false);
			this.Pnl00Sita.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.BarSkyu.ResumeLayout(false);
			this.BarSkyu.PerformLayout();
			this.DPnlCalc.ResumeLayout(false);
			this.DPnlCalc.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.PnlFooter.ResumeLayout(false);
			this.DPnlBunkatu.ResumeLayout(false);
			this.DPnlBunkatu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
