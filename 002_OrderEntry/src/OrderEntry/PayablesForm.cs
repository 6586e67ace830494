/*
 * Runs a list form that reads AppStartup.KaikTbl rows against sections when it is MainInstance and
 * AppStartup.UrikTbl rows against customers otherwise; Each_Load records which in Is_Kaik. Toolbar
 * buttons, the closing-day box and the vendor combo set check states. OrgBtn_click and the Enter
 * handler pass those states through MentBtnsChecked and reload with MainDh.GetSiboriData, and
 * MakeFilter turns them into a filter string for the base class. CalcGoukeiGrid then sums the
 * selected entry's amounts into a one-row footer grid, and On_CalcFields fills derived amount
 * columns on each loaded row. The isShowing flag lets code change the combo selection without its
 * SelectedIndexChanged handler reloading data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	/// <summary>Payables / receivables list with a totals footer.</summary>
	public class PayablesForm : DataEntryForm
	{
		///<summary>The payables instance of this form.</summary>
		public static PayablesForm MainInstance;
		public DepartmentDropDown FrmLib;
		/// <summary>
		/// These four fields hold a snapshot of the filter buttons, written by SetOrgBtnsChecked
		/// and copied back by ReSetBtnsChecked.
		/// </summary>
		public bool OrgBtnZengetuChecked;
		public bool OrgBtnTougetuChecked;
		public bool OrgBtnSimebiChecked;
		public bool OrgBtnVendorChecked;
		/// <summary>
		/// While true, the next CmbVendor_SelectedIndexChanged call clears it and returns at once,
		/// so code can change the selection without starting a reload.
		/// </summary>
		bool isShowing;
		private System.ComponentModel.IContainer components;
		private StatefulToolStrip BarKaik;
		private MacroButton OrgBtnKonGetuMatu;
		private MacroButton OrgBtnGetuMatu;
		private TToolStripTextBox EDSSimebi;
		private BaseTableComboBox CmbVendor;
		private System.Windows.Forms.Panel PnlFooter;
		private OrderGrid GoukeiGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private MacroButton OrgBtnSimebi;
		private MacroButton OrgBtnVendor;
		private MacroButton BtnSSect;
		/// <summary>
		/// Stays true until Each_Load runs, so every branch keyed on it takes the KaikTbl path
		/// before then.
		/// </summary>
		bool Is_Kaik = true;
		/// <summary>
		/// Header texts for the first three footer columns; Each_Load replaces all three for a form
		/// that is not MainInstance.
		/// </summary>
		private string VendorStr = MessageTranslator.TransMsg(4988);
		private string KaikVendorStr = MessageTranslator.TransMsg(30989);
		private string SiharaiGakuStr = MessageTranslator.TransMsg(3272);

		public static Type ThisType3 = typeof(PayablesForm);

		public PayablesForm()
		{
			// Of the layout flags set here, only UseMainMei is turned on.
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = false;
			FrmCnt.UseBarDesName = false;

			InitializeComponent();

			FrmLib = new DepartmentDropDown();
			Lib = FrmLib;
		}

		///<summary>Sets up the totals grid and the vendor combo box.</summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			// Must run before the column setup below, because both the column count and the texts
			// of columns 0 to 2 depend on it.
			Is_Kaik = this == MainInstance;
			// Same value MakeFilter falls back to when the box is empty.
			EDSSimebi.Text = "31";

			BasePnlCenter.Controls.Add(PnlFooter);
			PnlFooter.Dock = DockStyle.Bottom;
			GoukeiGrid.Dock = DockStyle.Fill;

			// Eight columns hold code, name, then amount, tax and their total twice; a form that
			// is not MainInstance drops to five, leaving only the first group.
			GoukeiGrid.ColumnCount = 8;

			if (!Is_Kaik)
			{
				OrgBtnVendor.Text = MessageTranslator.TransMsg(3316);
				VendorStr = MessageTranslator.TransMsg(3316);
				KaikVendorStr = MessageTranslator.TransMsg(3345);
				SiharaiGakuStr = MessageTranslator.TransMsg(30990);
				OrgBtnVendor.ToolTipText = MessageTranslator.TransMsg(43651);
				GoukeiGrid.ColumnCount = 5;
			}
			GoukeiGrid.Columns[0].HeaderText = VendorStr;
			GoukeiGrid.Columns[0].Width = 100;
			GoukeiGrid.Columns[1].HeaderText = KaikVendorStr;
			GoukeiGrid.Columns[1].Width = 200;
			GoukeiGrid.Columns[2].HeaderText = SiharaiGakuStr;
			GoukeiGrid.Columns[2].Width = 100;
			// The "Money" property name is used only as a marker that GoukeiGrid_CellFormatting
			// checks; rows are added with Rows.Add, not by binding.
			GoukeiGrid.Columns[2].DataPropertyName = "Money";
			GoukeiGrid.Columns[3].HeaderText = MessageTranslator.TransMsg(17264);
			GoukeiGrid.Columns[3].Width = 70;
			GoukeiGrid.Columns[3].DataPropertyName = "Money";
			GoukeiGrid.Columns[4].HeaderText = MessageTranslator.TransMsg(30991);
			GoukeiGrid.Columns[4].Width = 120;
			GoukeiGrid.Columns[4].DataPropertyName = "Money";
			if (Is_Kaik)
			{
				GoukeiGrid.Columns[5].HeaderText = MessageTranslator.TransMsg(15372);
				GoukeiGrid.Columns[5].Width = 100;
				GoukeiGrid.Columns[5].DataPropertyName = "Money";
				GoukeiGrid.Columns[6].HeaderText = MessageTranslator.TransMsg(17264);
				GoukeiGrid.Columns[6].Width = 70;
				GoukeiGrid.Columns[6].DataPropertyName = "Money";
				GoukeiGrid.Columns[7].HeaderText = MessageTranslator.TransMsg(30992);
				GoukeiGrid.Columns[7].Width = 120;
				GoukeiGrid.Columns[7].DataPropertyName = "Money";
			}
			GoukeiGrid.CellFormatting += GoukeiGrid_CellFormatting;

			BtnSSect.Image = global::BRABERIO.Properties.Resources.Ten3;
			BtnSSect.Visible = false;
			CmbVendor.AutoSize = false;

			// A zero or negative setting leaves the combo at its designer width.
			if (SystemSettings.SizeKaiuriHeader > 0) CmbVendor.Width = SystemSettings.SizeKaiuriHeader;
			CmbVendor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			CmbVendor.AutoCompleteSource = AutoCompleteSource.ListItems;
		}

		/// <summary>Formats the money columns of the totals grid.</summary>
		public void GoukeiGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only columns marked "Money" in Each_Load are formatted; the code and name columns
			// pass through unchanged.
			if (((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName == "Money")
			{
				e.Value = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(Convert.ToDecimal(e.Value)));
			}
		}

		/// <summary>Fills the combo box with sections.</summary>
		/// <param name="yyn">Where clause.</param>
		/// <param name="yym">Order by clause.</param>
		private void MakeBumoCmb(string yyn, string yym)
		{
			// Clearing first means each call replaces the list rather than appending to it.
			CmbVendor.Items.Clear();
			SectionTable SectDbReadData = new SectionTable();
			// The where and order by texts are inserted as they stand. When the query returns no
			// rows, the combo stays empty and its display members are not set.
			if (SectDbReadData.GetSQL("select BUMO,BNAME from " + AppStartup.SectTbl + " where " + yyn + " order by " + yym))
			{
				do
				{
					DepartmentOption w = new DepartmentOption(SectDbReadData.Bumo, SectDbReadData.BName);
					CmbVendor.Items.Add(w);
				} while (SectDbReadData.Next());
				CmbVendor.ComboBox.DisplayMember = "DropDownStr";
				CmbVendor.ComboBox.ValueMember = "Bumo";
			}
		}

		/// <summary>Fills the combo box with customers.</summary>
		/// <param name="yyn">Where clause.</param>
		/// <param name="yym">Order by clause.</param>
		private void MakeCustCmb(string yyn, string yym)
		{
			CmbVendor.Items.Clear();
			CustomerTable CustDbReadData = new CustomerTable();
			if (CustDbReadData.GetSQL("select CUST,CNAME from " + AppStartup.CustTbl + " where " + yyn + " order by " + yym))
			{
				do
				{
					// Customers are stored in the same option type and bound through the same
					// member names, so later code reads item.Bumo and item.BName for either kind.
					DepartmentOption w = new DepartmentOption(CustDbReadData.Cust, CustDbReadData.CName);
					CmbVendor.Items.Add(w);
				} while (CustDbReadData.Next());
				CmbVendor.ComboBox.DisplayMember = "DropDownStr";
				CmbVendor.ComboBox.ValueMember = "Bumo";
			}
		}

		public override void Each_Shown(object sender, EventArgs e)
		{
			// Nothing is loaded unless the form is running outside the designer, CaleOpened is set
			// and the form has a title.
			if (DesignMode) return;
			if (!CaleOpened) return;

			if (TextExtensions.isNull(this.Text)) return;
			if (this == MainInstance)
			{
				MakeBumoCmb(AppStartup.LedgerDb.NotEqOrNull("GKU", "1") + " and " + AppStartup.LedgerDb.NotEqOrNull("SIME", "0"), "BUMO");
			}
			else if (this == JurikForm.Instance)
			{
				// Customer rows are filtered on SIME alone, while section rows also exclude GKU
				// equal to 1.
				MakeCustCmb(AppStartup.LedgerDb.NotEqOrNull("SIME", "0") ?? "", "CUST");
			}
			else
			{
				// A form that is neither instance only shows a message, and its combo stays empty.
				UiMessages.MsgS(MessageTranslator.TransMsg(32890), null);
			}

			// When neither month button is on, the GetuMatu button is turned on and data is
			// fetched once, so the form never opens unfiltered by month.
			if (!OrgBtnGetuMatu.Checked && !OrgBtnKonGetuMatu.Checked)
			{
				OrgBtnGetuMatu.Checked = true;
				MainDh.GetSiboriData(true);
			}
		}

		protected override void MakeObjFuncList()
		{
			// The list is cleared and refilled with BarKaik's upper-cased name before
			// base.MakeObjFuncList runs.
			EachFrmGeneralBarList.Clear();
			EachFrmGeneralBarList.Add(BarKaik.Name.ToUpper());

			base.MakeObjFuncList();
		}

		public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
		{
			OrgBtnVendor.Checked = false;

			// isShowing is raised around the clear so that any SelectedIndexChanged it raises is
			// ignored instead of triggering a reload during closing.
			isShowing = true;
			CmbVendor.Text = "";
			CmbVendor.Items.Clear();
			isShowing = false;

			// Detaches only the EDSSimebi handler; the one attached to CmbVendor stays wired.
			EDSSimebi.KeyDown -= EDSBumon_KeyDown;

			base.TX00_FormClosing(sender, e);
		}

		///<summary>Builds the filter from the month, closing day and vendor buttons.</summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string cflt = "";
			string SEL;
			// Closing day passed to UAll.SimebiSet. It defaults to "31", takes the box text when
			// that is not empty, and a found vendor or customer overrides both.
			string YM = "31";
			if (TextExtensions.isNotNull(EDSSimebi.Text)) YM = EDSSimebi.Text;

			// The vendor filter takes precedence over the closing-day filter; only one of the two
			// feeds cflt.
			if (OrgBtnVendor.Checked)
			{
				if (TextExtensions.isNotNull(CmbVendor.Text))
				{
					DataRowEditor checkDb = new DataRowEditor();
					DepartmentOption option;
					// A picked item is looked up by its code; typed text with no item selected is
					// looked up by name through _StrVal.
					if (CmbVendor.SelectedItem != null && CmbVendor.SelectedItem is DepartmentOption)
					{
						option = CmbVendor.SelectedItem as DepartmentOption;
						if (Is_Kaik)
							SEL = "select BUMO,SIME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(option.Bumo);
						else
							SEL = "select CUST,SIME from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(option.Bumo);
					}
					else
					{
						if (Is_Kaik)
							SEL = "select BUMO,SIME from " + AppStartup.SectTbl + " where BNAME=" + SqlHelper.MojiIns(CmbVendor._StrVal);
						else
							SEL = "select CUST,SIME from " + AppStartup.CustTbl + " where CNAME=" + SqlHelper.MojiIns(CmbVendor._StrVal);
					}
					if (checkDb.GetSQL(SEL))
					{
						if (Is_Kaik)
						{
							cflt = " k.VENDOR=" + SqlHelper.MojiIns(checkDb.Bumo);
						}
						else
						{
							cflt = " k.CUST=" + SqlHelper.MojiIns(checkDb.Cust);
						}
						// The entry's own SIME replaces the typed closing day. For example, with
						// the box at "31" and a vendor whose SIME is 20, SimebiSet gets "20".
						YM = checkDb.Sime.ToString();
					}
					else
					{
						// An unknown entry shows a message and returns an empty filter, skipping
						// SimebiSet and the base filter entirely.
						UiMessages.MsgS((MessageTranslator.TransMsg(30993) + CmbVendor.Text + MessageTranslator.TransMsg(30994)), null);
						return "";
					}
				}
				else
				{
					// An empty combo turns the vendor button off, so the result then carries only
					// the month and base conditions.
					OrgBtnVendor.Checked = false;
				}
			}
			else if (OrgBtnSimebi.Checked)
			{
				int sime;
				// Text that does not parse as an integer, such as "3a", turns the button off
				// instead of building a filter.
				if (TextExtensions.isNotNull(EDSSimebi.Text) && int.TryParse(EDSSimebi.Text, out sime))
				{
					cflt = " k.SIME=" + sime;
					YM = EDSSimebi.Text;
				}
				else
				{
					OrgBtnSimebi.Checked = false;
				}
			}

			UAll.SimebiSet(YM);
			// The month buttons are applied last so that they combine with whichever vendor or
			// closing-day condition was built above.
			cflt = UiMessages.KakeSim(OrgBtnGetuMatu.Checked, OrgBtnKonGetuMatu.Checked, Is_Kaik, "k.", cflt);
			return SqlHelper.BetweenAnd(cflt, base.MakeFilter(Dh));
		}

		///<summary>Enter in the closing day box or the combo box applies the filter.</summary>
		private void EDSBumon_KeyDown(object sender, KeyEventArgs e)
		{
			// Only the Enter key acts; other keys pass through untouched.
			if (e.KeyCode == Keys.Return)
			{
				if (sender == EDSSimebi)
				{
					if (TextExtensions.isNotNull(EDSSimebi.Text))
					{
						// The closing-day and vendor buttons are made mutually exclusive here,
						// matching the precedence in MakeFilter.
						OrgBtnSimebi.Checked = true;
						OrgBtnVendor.Checked = false;
					}
					else
					{
						OrgBtnSimebi.Checked = false;
					}
				}
				else if (sender == CmbVendor)
				{
					if (TextExtensions.isNotNull(CmbVendor.Text))
					{
						OrgBtnVendor.Checked = true;
						OrgBtnSimebi.Checked = false;
						// Typed text with no selection is matched first on code, then on name, and
						// the first match wins. For example, typing "A01" selects the item whose
						// Bumo is "A01" even if another item is named "A01". The Cast holds
						// because every item added by MakeBumoCmb and MakeCustCmb is a
						// DepartmentOption.
						if (CmbVendor.SelectedItem == null && TextExtensions.isNotNull(CmbVendor.Text))
						{
							IEnumerable<DepartmentOption> items = CmbVendor.Items.Cast<DepartmentOption>();
							List<DepartmentOption> byCode = items.Where(x => x.Bumo == CmbVendor.Text).ToList();
							if (byCode.Count > 0)
							{
								CmbVendor.SelectedItem = byCode[0];
							}
							else
							{
								List<DepartmentOption> byName = items.Where(x => x.BName == CmbVendor.Text).ToList();
								if (byName.Count > 0)
								{
									CmbVendor.SelectedItem = byName[0];
								}
							}
						}
					}
					else
					{
						OrgBtnVendor.Checked = false;
					}
				}
				// The sender here is the text box or the combo, not a MacroButton, so OrgBtn_click
				// skips its button checks and calls MentBtnsChecked with no button.
				OrgBtn_click(sender, e);
				// The found entry is moved to the top only when the reload returned rows.
				// isShowing keeps the selection change from firing a second reload.
				if (sender == CmbVendor && MainDh.Database.ExistRecord)
				{
					isShowing = true;
					MentCmbItems();
					isShowing = false;
				}
				// Runs after the reload so the footer sums the rows now loaded.
				CalcGoukeiGrid();
			}
		}

		///<summary>Moves the selected entry to the top of the combo box.</summary>
		public void MentCmbItems()
		{
			if (CmbVendor.SelectedItem == null) return;
			DepartmentOption item = CmbVendor.SelectedItem as DepartmentOption;
			// The item is removed and reinserted, so the list keeps one copy; selecting it again
			// restores the selection that Remove cleared.
			CmbVendor.Items.Remove(item);
			CmbVendor.Items.Insert(0, item);
			CmbVendor.SelectedItem = item;
		}

		private void CmbVendor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isShowing)
			{
				isShowing = false;
				return;
			}
			// Picking an entry turns on the vendor button and turns off the closing-day button
			// unless the vendor button is already on.
			if (TextExtensions.isNotNull(CmbVendor.Text) && !OrgBtnVendor.Checked)
			{
				OrgBtnVendor.Checked = true;
				OrgBtnSimebi.Checked = false;
			}
			// Passing OrgBtnSimebi as the sender sends OrgBtn_click down its MacroButton path for
			// that button, including its empty-text check, before the reload.
			OrgBtn_click(OrgBtnSimebi, e);
			if (MainDh.Database.ExistRecord)
			{
				isShowing = true;
				MentCmbItems();
				isShowing = false;
			}
			CalcGoukeiGrid();
		}

		public override void AfterGetData(DataHouseControl Dh)
		{
			base.AfterGetData(Dh);
			if (GoukeiGrid.RowCount > 0)
			{
				// The footer grid holds at most one row, and it is dropped on every data load; the
				// handlers that reload call CalcGoukeiGrid afterwards to rebuild it.
				GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]);
			}
		}

		private void OrgBtn_click(object sender, EventArgs e)
		{
			MacroButton btn = null;
			bool selectChecked = false;
			bool onClick = false;
			// With CheckOnClick, a button's Checked has already flipped by the time Click runs, so
			// selectChecked is its new state.
			if (sender is MacroButton)
			{
				btn = (MacroButton)sender;
				selectChecked = btn.Checked;
				onClick = true;
				// A filter button switched on while its input is empty is switched back off, and
				// no reload happens.
				if (btn == OrgBtnSimebi && OrgBtnSimebi.Checked && TextExtensions.isNull(EDSSimebi.Text))
				{
					OrgBtnSimebi.Checked = false;
					return;
				}
				if (btn == OrgBtnVendor && OrgBtnVendor.Checked && TextExtensions.isNull(CmbVendor.Text))
				{
					OrgBtnVendor.Checked = false;
					return;
				}
			}
			MentBtnsChecked(btn, selectChecked, onClick, null);
			MainDh.GetSiboriData(true);
		}

		public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
		{
			base.SetOrgBtnsChecked(dh, btn, OnClick);
			// The clicked button is flipped, the four states are saved, and then it is flipped
			// back. The snapshot therefore records the opposite of the button's current state,
			// while the button itself is left as it was.
			if (OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
			}
			OrgBtnZengetuChecked = OrgBtnKonGetuMatu.Checked;
			OrgBtnTougetuChecked = OrgBtnGetuMatu.Checked;
			OrgBtnSimebiChecked = OrgBtnSimebi.Checked;
			OrgBtnVendorChecked = OrgBtnVendor.Checked;
			if (OnClick && btn is MacroButton)
			{
				((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
			}
		}

		public override void ReSetBtnsChecked()
		{
			base.ReSetBtnsChecked();
			// Restores what SetOrgBtnsChecked saved. OrgBtnZengetuChecked belongs to
			// OrgBtnKonGetuMatu and OrgBtnTougetuChecked to OrgBtnGetuMatu.
			OrgBtnKonGetuMatu.Checked = OrgBtnZengetuChecked;
			OrgBtnGetuMatu.Checked = OrgBtnTougetuChecked;
			OrgBtnSimebi.Checked = OrgBtnSimebiChecked;
			OrgBtnVendor.Checked = OrgBtnVendorChecked;
		}

		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
		{
			DataHouseControl dh;
			// ActiveDh is used when no data control is passed, including the call from
			// OrgBtn_click.
			if (TextExtensions.isNull(MyDh))
			{
				dh = ActiveDh;
			}
			else
			{
				dh = MyDh;
			}
			base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);
			MacroButton btn = null;
			if (obj is MacroButton)
			{
				btn = (MacroButton)obj;
			}
			bool isLink = false;
			// A string argument containing "LinkSQL" is treated the same as pressing BtnAll or
			// BtnDo.
			if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
			{
				isLink = true;
			}
			// Those actions clear all four filter buttons after the base class has handled them.
			if (ReferenceEquals(btn, dh.BtnAll) || ReferenceEquals(btn, dh.BtnDo) || isLink)
			{
				OrgBtnKonGetuMatu.Checked = false;
				OrgBtnGetuMatu.Checked = false;
				OrgBtnSimebi.Checked = false;
				OrgBtnVendor.Checked = false;
			}
		}

		///<summary>Fills the totals grid for the selected vendor or customer.</summary>
		public void CalcGoukeiGrid()
		{
			// The old total is removed before any early return, so with no selection the footer is
			// left empty.
			if (GoukeiGrid.RowCount > 0)
			{
				GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]);
			}
			decimal gaku = 0m;
			decimal tax = 0m;
			decimal consGaku = 0m;
			decimal consTax = 0m;
			if (CmbVendor.SelectedItem == null) return;

			DepartmentOption item = CmbVendor.SelectedItem as DepartmentOption;
			if (Is_Kaik)
			{
				if (SystemSettings.OmitKGakuShori)
				{
					VendorPurchaseTable kaikDb = new VendorPurchaseTable();
					// MainDh.WhereActStr is appended so the sum covers the same rows the list
					// shows.
					string kaikFrom = " from " + AppStartup.KaikTbl + " k left join " + AppStartup.SectTbl + " s on  k.VENDOR=s.BUMO  left join " + AppStartup.SectTbl + " s2 on k.BUMO=s2.BUMO  left join " + AppStartup.SectTbl + " s3 on k.HOKAN=s3.BUMO" + MainDh.WhereActStr;
					string sql;
					// When CurreKaikake30 is 2, each amount is converted by CRATE inside the
					// query: a positive rate multiplies, zero keeps the amount, and a negative
					// rate divides by its absolute value. For example, BUYGAKU 100 gives 150 at
					// CRATE 1.5 and 25 at CRATE -4.
					if (SystemSettings.CurreKaikake30 == 2)
					{
						sql = "Select SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then (BUYGAKU * CRATE) when CRATE = 0 then BUYGAKU ", "(BUYGAKU / -CRATE)")
							+ " as BUYGAKU,SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then (BUYTAX * CRATE) when CRATE = 0 then BUYTAX ", "(BUYTAX / -CRATE)")
							+ " as BUYTAX,SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then (CONSGAKU * CRATE) when CRATE = 0 then CONSGAKU ", "(CONSGAKU / -CRATE)")
							+ " as CONSGAKU,SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then (CONSTAX * CRATE) when CRATE = 0 then CONSTAX ", "(CONSTAX / -CRATE)")
							+ " as CONSTAX" + kaikFrom;
					}
					else
					{
						sql = "Select SUM(BUYGAKU) as BUYGAKU,SUM(BUYTAX) as BUYTAX,SUM(CONSGAKU) as CONSGAKU,SUM(CONSTAX) as CONSTAX" + kaikFrom;
					}
					// A row is added only if at least one of the four sums is positive.
					if (kaikDb.GetSQL(sql) && (kaikDb.PurchaseAmount > 0m || kaikDb.BuyTax > 0m || kaikDb.ConsGaku > 0m || kaikDb.ConsTax > 0m))
					{
						GoukeiGrid.Rows.Add(item.Bumo, item.BName, kaikDb.PurchaseAmount, kaikDb.BuyTax, kaikDb.PurchaseAmount + kaikDb.BuyTax, kaikDb.ConsGaku, kaikDb.ConsTax, kaikDb.ConsGaku + kaikDb.ConsTax);
					}
				}
				else
				{
					// Walks MainData from its current row, calling Next until it returns false.
					// With conversion on, rows whose CRate is 0 add nothing here, unlike the query
					// path.
					do
					{
						if (TextExtensions.isNotNull(MainData))
						{
							if (SystemSettings.CurreKaikake30 == 2)
							{
								if (MainData.CRate > 0m)
								{
									gaku += MainData.PurchaseAmount * MainData.CRate;
									tax += MainData.BuyTax * MainData.CRate;
									consGaku += MainData.ConsGaku * MainData.CRate;
									consTax += MainData.ConsTax * MainData.CRate;
								}
								if (MainData.CRate < 0m)
								{
									gaku += MainData.PurchaseAmount / -MainData.CRate;
									tax += MainData.BuyTax / -MainData.CRate;
									consGaku += MainData.ConsGaku / -MainData.CRate;
									consTax += MainData.ConsTax / -MainData.CRate;
								}
							}
							else
							{
								gaku += MainData.PurchaseAmount;
								tax += MainData.BuyTax;
								consGaku += MainData.ConsGaku;
								consTax += MainData.ConsTax;
							}
						}
					} while (MainData.Next());
					// A row is added only if an amount is positive; tax alone does not produce
					// one.
					if (gaku > 0m || consGaku > 0m)
					{
						GoukeiGrid.Rows.Add(item.Bumo, item.BName, gaku, tax, gaku + tax, consGaku, consTax, consGaku + consTax);
					}
				}
			}
			else if (SystemSettings.OmitUGakuShori)
			{
				UrikRecordTable urikDb = new UrikRecordTable();
				string urikFrom = " from " + AppStartup.UrikTbl + " k left join " + AppStartup.CustTbl + " c on k.NOUBA=c.CUST left join " + AppStartup.CustTbl + " c2 on k.CUST=c2.CUST left join " + AppStartup.SectTbl + " s on k.HOKAN= s.BUMO" + MainDh.WhereActStr;
				string sql;
				if (SystemSettings.CurreJyuc30 == 2)
				{
					sql = "Select SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then ( URIAGEGAKU * CRATE) when CRATE = 0 then URIAGEGAKU ", "(URIAGEGAKU / -CRATE)")
						+ " as URIAGEGAKU ,SUM" + SqlHelper.SQL.Case("", "when CRATE > 0 then ( TAX * CRATE) when CRATE = 0 then TAX ", "(TAX / -CRATE)")
						+ " as TAX" + urikFrom;
				}
				else
				{
					sql = "Select SUM(URIAGEGAKU) as URIAGEGAKU,SUM(TAX) as TAX" + urikFrom;
				}
				if (urikDb.GetSQL(sql) && (urikDb.UriageGaku > 0m || urikDb.Tax > 0m))
				{
					GoukeiGrid.Rows.Add(item.Bumo, item.BName, urikDb.UriageGaku, urikDb.Tax, urikDb.UriageGaku + urikDb.Tax, 6, 7, 8);
				}
			}
			else if (TextExtensions.isNotNull(MainData))
			{
				do
				{
					// Rows with CRATE 0 are skipped only while conversion is on.
					if (MainData.CRate != 0m || SystemSettings.CurreJyuc30 != 2)
					{
						if (SystemSettings.CurreJyuc30 == 2)
						{
							if (MainData.CRate > 0m)
							{
								gaku += MainData.UriageGaku * MainData.CRate;
								tax += MainData.Tax * MainData.CRate;
							}
							if (MainData.CRate < 0m)
							{
								gaku += MainData.UriageGaku / -MainData.CRate;
								tax += MainData.Tax / -MainData.CRate;
							}
						}
						else
						{
							gaku += MainData.UriageGaku;
							tax += MainData.Tax;
						}
					}
				} while (MainData.Next());
				// Unlike the KaikTbl loop, a positive tax alone is enough to produce a row here.
				if (gaku > 0m || tax > 0m)
				{
					GoukeiGrid.Rows.Add(item.Bumo, item.BName, gaku, tax, gaku + tax);
				}
			}
		}

		///<summary>Computes the difference and total amount fields per row.</summary>
		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
		{
			base.On_CalcFields(g, StartRow, LastRow, Db);
			// Covers StartRow up to but not including LastRow.
			for (int row = StartRow; row < LastRow; row++)
			{
				if (Is_Kaik)
				{
					decimal qty = 0m;
					int gakuType = Db.GetInt("GAKUJ", row);
					// A DOFUKUSUU value in AppGlobals.SikyuuSet switches the row from the BUY
					// fields to the CONS fields.
					if (!TextExtensions.In(Db.GetInt("DOFUKUSUU", row), AppGlobals.SikyuuSet))
					{
						// GAKUJ chooses the quantity: 1 takes JITU, 0 takes BUY, 2 takes
						// UiMessages.Small of the two, and any other value leaves it 0, so the
						// difference equals the full amount.
						if (gakuType == 1) qty = Db.GetDcm("JITU", row);
						else if (gakuType == 0) qty = Db.GetDcm("BUY", row);
						else if (gakuType == 2) qty = UiMessages.Small(Db.GetDcm("JITU", row), Db.GetDcm("BUY", row));

						// Each derived field is written only if the record has that column, so
						// layouts without it are left alone.
						if (Db.FieldExist("BUYDIFFGAKU"))
						{
							// Difference is amount minus quantity times APRICE, passed through
							// Gf45_Sect for the row's VENDOR. For example, BUYGAKU 1000, quantity
							// 9 and APRICE 100 give 100 before that step.
							Db.SetVal("BUYDIFFGAKU", UiMessages.Gf45_Sect(Db.GetDcm("BUYGAKU", row) - qty * Db.GetDcm("APRICE", row), Db.GetStr("VENDOR", row)).ToString(), row);
						}
						if (Db.FieldExist("BUYTGAKU"))
						{
							Db.SetVal("BUYTGAKU", (UiMessages.Gf45_Sect(Db.GetDcm("BUYGAKU", row), Db.GetStr("VENDOR", row)) + UiMessages.Taxf45_Sect(Db.GetDcm("BUYTAX", row), Db.GetStr("VENDOR", row))).ToString(), row);
						}
					}
					else
					{
						if (gakuType == 1) qty = Db.GetDcm("JITU", row);
						else if (gakuType == 0) qty = Db.GetDcm("CONS", row);
						else if (gakuType == 2) qty = UiMessages.Small(Db.GetDcm("JITU", row), Db.GetDcm("CONS", row));

						if (Db.FieldExist("CONSDIFFGAKU"))
						{
							// Unlike the BUY branch, this difference is stored without Gf45_Sect.
							Db.SetVal("CONSDIFFGAKU", (Db.GetDcm("CONSGAKU", row) - qty * Db.GetDcm("APRICE", row)).ToString(), row);
						}
						if (Db.FieldExist("CONSTGAKU"))
						{
							Db.SetVal("CONSTGAKU", (UiMessages.Gf45_Sect(Db.GetDcm("CONSGAKU", row), Db.GetStr("VENDOR", row)) + UiMessages.Taxf45_Sect(Db.GetDcm("CONSTAX", row), Db.GetStr("VENDOR", row))).ToString(), row);
						}
					}
				}
				else if (Db.FieldExist("TSOLDGAKU"))
				{
					// The customer total rounds amount and tax separately by the row's CUST before
					// adding them.
					Db.SetVal("TSOLDGAKU", (UiMessages.Gf45_Cust(Db.GetDcm("URIAGEGAKU", row), Db.GetStr("CUST", row)) + UiMessages.Taxf45_Cust(Db.GetDcm("TAX", row), Db.GetStr("CUST", row))).ToString(), row);
				}
			}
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
		/// Builds the toolbar and footer controls. All four filter buttons send Click to
		/// OrgBtn_click, and both EDSSimebi and CmbVendor send KeyDown to EDSBumon_KeyDown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PayablesForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.BarKaik = new StatefulToolStrip();
			this.OrgBtnKonGetuMatu = new MacroButton();
			this.OrgBtnGetuMatu = new MacroButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.OrgBtnSimebi = new MacroButton();
			this.EDSSimebi = new TToolStripTextBox();
			this.OrgBtnVendor = new MacroButton();
			this.BtnSSect = new MacroButton();
			this.CmbVendor = new BaseTableComboBox(this.components);
			this.PnlFooter = new System.Windows.Forms.Panel();
			this.GoukeiGrid = new OrderGrid();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.BarKaik.SuspendLayout();
			this.PnlFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarKaik);
			this.PnlHeader.Size = new System.Drawing.Size(997, 38);
			this.PnlHeader.Controls.SetChildIndex(this.BarKaik, 0);
			// 
			// TabCntMain
			// 
			this.TabCntMain.Location = new System.Drawing.Point(81, 81);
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
			// BarKaik
			// 
			this.BarKaik._AllUpOnClosing = false;
			this.BarKaik.Dock = System.Windows.Forms.DockStyle.None;
			this.BarKaik.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OrgBtnKonGetuMatu,
            this.OrgBtnGetuMatu,
            this.toolStripSeparator2,
            this.OrgBtnSimebi,
            this.EDSSimebi,
            this.OrgBtnVendor,
            this.BtnSSect,
            this.CmbVendor});
			this.BarKaik.Location = new System.Drawing.Point(653, 2);
			this.BarKaik.Name = "BarKaik";
			this.BarKaik.Size = new System.Drawing.Size(362, 25);
			this.BarKaik.TabIndex = 20;
			this.BarKaik.Text = "tBar1";
			// 
			// OrgBtnKonGetuMatu
			// 
			this.OrgBtnKonGetuMatu.AccessibleName = "tk";
			this.OrgBtnKonGetuMatu.CheckOnClick = true;
			this.OrgBtnKonGetuMatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.OrgBtnKonGetuMatu.ForeColor = System.Drawing.Color.MediumBlue;
			this.OrgBtnKonGetuMatu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OrgBtnKonGetuMatu.Name = "BtnZengetu";
			this.OrgBtnKonGetuMatu.Size = new System.Drawing.Size(33, 22);
			this.OrgBtnKonGetuMatu.Text = MessageTranslator.TransMsg(4606);
			this.OrgBtnKonGetuMatu.Click += new System.EventHandler(this.OrgBtn_click);
			// 
			// OrgBtnGetuMatu
			// 
			this.OrgBtnGetuMatu.AccessibleName = "tk";
			this.OrgBtnGetuMatu.CheckOnClick = true;
			this.OrgBtnGetuMatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.OrgBtnGetuMatu.ForeColor = System.Drawing.Color.MediumBlue;
			this.OrgBtnGetuMatu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OrgBtnGetuMatu.Name = "BtnTougetu";
			this.OrgBtnGetuMatu.Size = new System.Drawing.Size(33, 22);
			this.OrgBtnGetuMatu.Text = MessageTranslator.TransMsg(4608);
			this.OrgBtnGetuMatu.Click += new System.EventHandler(this.OrgBtn_click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// OrgBtnSimebi
			// 
			this.OrgBtnSimebi.AccessibleName = "ts";
			this.OrgBtnSimebi.CheckOnClick = true;
			this.OrgBtnSimebi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.OrgBtnSimebi.ForeColor = System.Drawing.Color.MediumBlue;
			this.OrgBtnSimebi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OrgBtnSimebi.Name = "BtnSimebi";
			this.OrgBtnSimebi.Size = new System.Drawing.Size(57, 22);
			this.OrgBtnSimebi.Text = MessageTranslator.TransMsg(4585);
			this.OrgBtnSimebi.ToolTipText = MessageTranslator.TransMsg(4585);
			this.OrgBtnSimebi.Click += new System.EventHandler(this.OrgBtn_click);
			// 
			// EDSSimebi
			// 
			this.EDSSimebi.Name = "EditSimebi";
			this.EDSSimebi.Size = new System.Drawing.Size(30, 25);
			this.EDSSimebi.Text = "31";
			this.EDSSimebi.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.EDSSimebi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EDSBumon_KeyDown);
			// 
			// OrgBtnVendor
			// 
			this.OrgBtnVendor.AccessibleName = "ts";
			this.OrgBtnVendor.CheckOnClick = true;
			this.OrgBtnVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.OrgBtnVendor.ForeColor = System.Drawing.Color.MediumBlue;
			this.OrgBtnVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OrgBtnVendor.Name = "BtnVendor";
			this.OrgBtnVendor.Size = new System.Drawing.Size(45, 22);
			this.OrgBtnVendor.Text = MessageTranslator.TransMsg(4988);
			this.OrgBtnVendor.ToolTipText = MessageTranslator.TransMsg(43653);
			this.OrgBtnVendor.Click += new System.EventHandler(this.OrgBtn_click);
			// 
			// BtnSSect
			// 
			this.BtnSSect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnSSect.Image = ((System.Drawing.Image)(resources.GetObject("BtnSSect.Image")));
			this.BtnSSect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSSect.Name = "BtnSSect";
			this.BtnSSect.Size = new System.Drawing.Size(23, 22);
			this.BtnSSect.Text = "toolStripButton1";
			// 
			// CmbVendor
			// 
			this.CmbVendor._BaseTbl = AppGlobals.TBaseTbl.Item;
			this.CmbVendor._StrVal = "";
			this.CmbVendor.Name = "CmbVendor";
			this.CmbVendor.Size = new System.Drawing.Size(121, 25);
			this.CmbVendor.SelectedIndexChanged += new System.EventHandler(this.CmbVendor_SelectedIndexChanged);
			this.CmbVendor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EDSBumon_KeyDown);
			// 
			// PnlFooter
			// 
			this.PnlFooter.Controls.Add(this.GoukeiGrid);
			this.PnlFooter.Location = new System.Drawing.Point(423, 338);
			this.PnlFooter.Name = "PnlFooter";
			this.PnlFooter.Size = new System.Drawing.Size(236, 54);
			this.PnlFooter.TabIndex = 38;
			// 
			// GoukeiGrid
			// 
			this.GoukeiGrid.AllowUserToAddRows = false;
			this.GoukeiGrid.AllowUserToOrderColumns = true;
			this.GoukeiGrid.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			this.GoukeiGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.GoukeiGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GoukeiGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.GoukeiGrid.EnableHeadersVisualStyles = false;
			this.GoukeiGrid.Location = new System.Drawing.Point(17, 9);
			this.GoukeiGrid.MultiSelect = false;
			this.GoukeiGrid.Name = "Grid";
			this.GoukeiGrid.RowHeadersWidth = 21;
			this.GoukeiGrid.RowTemplate.Height = 21;
			this.GoukeiGrid.Size = new System.Drawing.Size(193, 35);
			this.GoukeiGrid.TabIndex = 0;
			// 
			// PayablesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1222, 599);
			this.Controls.Add(this.PnlFooter);
			this.Name = "QKaik";
			this.Text = "QKaik";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.PnlFooter, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.BarKaik.ResumeLayout(false);
			this.BarKaik.PerformLayout();
			this.PnlFooter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
