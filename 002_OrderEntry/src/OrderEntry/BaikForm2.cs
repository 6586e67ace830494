/*
 * Adapts a SearchForm to price rows: it adds a toggle button to the title bar, narrows the search
 * SQL according to the form that opened the search, and writes the chosen rows back to that form.
 * Each_Load creates BtnKikannai and Each_Shown sets its tooltip for the owner form. PrepareSQL
 * reads the button's checked state to add a TDATE/EDATE test around a date taken from the owner
 * form, and it also adds a customer filter. When the search came from ReceOrderForm's BtnKoNavi,
 * On_BtnTekiyou_Click appends each selected row as a new line in the owner's MainDh. Otherwise it
 * copies the current row into the linked editor's data host. The static BaikAndWhere and BaikCust
 * supply an extra filter and a customer override.
 */
using System;
using System.Collections.Generic;
using AlneNix;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace OrderEntry {
	public class BaikForm2 : SearchForm {

		public static Type FormType = typeof(OrderEntry.BaikForm2);

		public BaikFormLib2 FrmLib = null;

		public static BaikForm2 Instance;

		/// <summary>
		/// This condition is added to WhereStr only when the search was opened from ReceOrderForm's
		/// BtnKoNavi. An empty value adds nothing.
		/// </summary>
		public static string BaikAndWhere = "";
		/// <summary>
		/// When non-empty, this replaces MainData.Cust as the customer written to each new order
		/// line in On_BtnTekiyou_Click.
		/// </summary>
		public static string BaikCust = "";
		/// <summary>
		/// A toggle button that Each_Load adds to BarTitle. While it is checked, PrepareSQL keeps
		/// only rows whose TDATE to EDATE span contains To, and it drops a base WHERE that contains
		/// '1=2'.
		/// </summary>
		public MacroButton BtnKikannai = new MacroButton();

		/// <summary>
		/// The reference date for the TDATE/EDATE test. Each PrepareSQL call resets it, and an
		/// empty value leaves the date filter off.
		/// </summary>
		private string To = "";

		private System.ComponentModel.IContainer components = null;

		#region uFormInitialize

		/// <summary>
		/// Form初期化処理部
		/// </summary>
		public BaikForm2() : base() {
			InitializeComponent();
			// FrmLib is also assigned to the base Lib, so base SearchForm code works with this
			// form's BaikFormLib2 instance.
			this.FrmLib = new BaikFormLib2();
			this.Lib = FrmLib;
		}

		#endregion

		#region e_Load
		/// <summary>
		/// 画面Load時のイベント
		/// </summary>
		public override void Each_Load(object sender, EventArgs e) {
			base.Each_Load(sender, e);
			
			BtnKikannai.Name = "BtnKikannai";
			BtnKikannai.Text = MessageTranslator.TransMsg(42550);
			BtnKikannai.ToolTipText = MessageTranslator.TransMsg(42551);
			BtnKikannai.ForeColor = System.Drawing.Color.MediumBlue;
			// CheckOnClick makes each click flip Checked, and that state persists for PrepareSQL
			// to read on every search.
			BtnKikannai.CheckOnClick = true;
			BarTitle.Items.Add(BtnKikannai);

			BtnKikannai.Click += new EventHandler(BtnKikannai_Click);
		}

		public override void Each_Shown(object sender, EventArgs e) {
			base.Each_Shown(sender, e);
			
			// If the button is already checked when the form is shown, the click handler is
			// replayed so that the base button states and the displayed rows reflect the date
			// filter.
			if (BtnKikannai.Checked) {
				BtnKikannai_Click(BtnKikannai, e);
			}

			// Only the tooltip changes here. For ReceOrderForm its text depends on SearchByJDate
			// and on whether the search came from BtnKoNavi, the same choices PrepareSQL uses to
			// pick To.
			if (OwnerFrm == ReceiptEntryForm.Instance) {
				BtnKikannai.ToolTipText = MessageTranslator.TransMsg(42613);
			} else if (OwnerFrm == ReceOrderForm.Frm) {
				if (SystemSettings.SearchByJDate == 1) {
					if (AlneNix.TextExtensions.isNotNull(LinkedBtn) && LinkedBtn == ReceOrderForm.Frm.BtnKoNavi) {
						BtnKikannai.ToolTipText = MessageTranslator.TransMsg(42551);
					} else {
						BtnKikannai.ToolTipText = MessageTranslator.TransMsg(42614);
					}
				} else {
					BtnKikannai.ToolTipText = MessageTranslator.TransMsg(42615);
				}
			}
		}
		#endregion

		#region PrepareSql
		/// <summary>
		/// SQLの準備
		/// </summary>
		public override void PrepareSQL(DataHouseControl Dh,
										ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr) {
			// To is cleared first so that a date from an earlier search cannot carry into this
			// one.
			To = "";
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

			// While the button is checked, a base WHERE containing '1=2' is discarded so the date
			// range below can return rows. The whole WhereStr is emptied, not only that term.
			if (BtnKikannai.Checked && TextExtensions.Pos(WhereStr, "1=2") >= 0) {
				WhereStr = "";
			}

			// With no owner form there is no source for To or for the customer filter, so only the
			// base SQL is used.
			if (AlneNix.TextExtensions.isNull(OwnerFrm)) {
				return;
			}

			// To becomes today's date when SearchByJDate is 1. Otherwise it comes from
			// ReceOrderForm's EditHDate, and stays empty while that edit still contains '__'.
			if (AlneNix.TextExtensions.isNotNull(LinkedBtn) && LinkedBtn == ReceOrderForm.Frm.BtnKoNavi) {		// 中表示画面の基本ナビボタンから売単価検索
				if (SystemSettings.SearchByJDate == 1) {
					To = AppGlobals.Today19S;
				} else {
					if (!ReceOrderForm.Frm.EditHDate._StrVal.Contains("__")) {
						To = TextExtensions.RemoveLast(UiMessages.SetDateFormat(ReceOrderForm.Frm.EditHDate._StrVal));
					}
				}
				if (AlneNix.TextExtensions.isNotNull(BaikAndWhere)) {
					WhereStr = SqlHelper.BetweenAnd(WhereStr, BaikAndWhere);
				}
			} else if (AlneNix.TextExtensions.In(OwnerFrm.ActiveDh.Database.tName, AlneNix.AppStartup.ReceTbl)) {
				if (OwnerFrm == ReceiptEntryForm.Instance) {
					To = OwnerFrm.SubDh.Database.FDate;
				} else {
					if (SystemSettings.SearchByJDate == 1) {
						To = OwnerFrm.ActiveDh.Database.JDate;
					} else {
						To = OwnerFrm.ActiveDh.Database.HDate;
					}
				}
			} else if (TextExtensions.In(OwnerFrm.ActiveDh.Database.tName, AlneNix.AppStartup.RActTbl)) {
				To = OwnerFrm.ActiveDh.Database.FDate;
			}

			// Every customer filter below has the form (<Betumei>CUST=value or CUST is null), so
			// rows with no customer stay listed alongside that customer's rows.
			if (AlneNix.TextExtensions.isNull(LinkedBtn) || LinkedBtn != ReceOrderForm.Frm.BtnKoNavi) {	// 中表示画面からの売単価検索では設定とは関係なく得意先（送る先）で絞り込みする
				// This branch covers a ReceiptEntryForm editor that has no data host. The filter
				// value comes from the header edits: EditNvNouba when SearchByNouba is true, else
				// EditNvCust. It applies only if that field is not in TitleDh.NoDispList and the
				// control is visible and holds a value.
				if (OwnerFrm == ReceiptEntryForm.Instance && AlneNix.TextExtensions.isNotNull(LinkedEdt) && AlneNix.TextExtensions.isNull(LinkedEdt.dataHost)) {
					if (SystemSettings.SearchByNouba == true) {
						if (ReceiptEntryForm.Instance.TitleDh.NoDispList.Contains("NOUBA") == false) {
							if ((ReceiptEntryForm.Instance.EditNvNouba.Visible) && (AlneNix.TextExtensions.isNotNull(ReceiptEntryForm.Instance.EditNvNouba._StrVal))) {
								WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(ReceiptEntryForm.Instance.EditNvNouba._StrVal) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
							}
						}
					} else {
						if (ReceiptEntryForm.Instance.TitleDh.NoDispList.Contains("CUST") == false) {
							if ((ReceiptEntryForm.Instance.EditNvCust.Visible) && (AlneNix.TextExtensions.isNotNull(ReceiptEntryForm.Instance.EditNvCust._StrVal))) {
								WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(ReceiptEntryForm.Instance.EditNvCust._StrVal) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
							}
						}
					}
				} else {
					// With SearchByNouba on, the filter value is the NOUBA of the owner's record:
					// ActiveDh for ReceOrderForm, SubDh for ReceiptEntryForm. It applies only if
					// that table has a NOUBA field and the value is not empty.
					if (AlneNix.TextExtensions.In(OwnerFrm, ReceOrderForm.Frm, ReceiptEntryForm.Instance) && SystemSettings.SearchByNouba == true) {
						if (OwnerFrm == ReceOrderForm.Frm) {
							if (OwnerFrm.ActiveDh.Database.FieldExist("NOUBA") == true) {
								if (AlneNix.TextExtensions.isNotNull(OwnerFrm.ActiveDh.Database.Nouba)) {
									WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(OwnerFrm.ActiveDh.Database.Nouba) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
								}
							}
						}
						if (OwnerFrm == ReceiptEntryForm.Instance) {
							if (OwnerFrm.SubDh.Database.FieldExist("NOUBA") == true) {
								if (AlneNix.TextExtensions.isNotNull(OwnerFrm.SubDh.Database.Nouba)) {
									WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(OwnerFrm.SubDh.Database.Nouba) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
								}
							}
						}
					} else {
						// In all other cases the CUST of the owner's ActiveDh is used. For
						// ReceiptEntryForm the CUST of SubDh is appended as well, so when both
						// exist, both conditions are added.
						if (OwnerFrm.ActiveDh.Database.FieldExist("CUST") == true) {
							if (AlneNix.TextExtensions.isNotNull(OwnerFrm.ActiveDh.Database.Cust) && AlneNix.TextExtensions.isNotNull(this.ActiveData)) {
								WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(OwnerFrm.ActiveDh.Database.Cust) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
							}
						}
						if (OwnerFrm == ReceiptEntryForm.Instance) {
							if (OwnerFrm.SubDh.Database.FieldExist("CUST") == true) {
								if (AlneNix.TextExtensions.isNotNull(OwnerFrm.SubDh.Database.Cust)) {
									WhereStr = SqlHelper.PlusAnd(WhereStr) + "(" + this.ActiveData.Betumei + "CUST=" + SqlHelper.MojiIns(OwnerFrm.SubDh.Database.Cust) + " or " + SqlHelper.IsNull(this.ActiveData.Betumei + "CUST") + ")";
								}
							}
						}
					}
				}
			}

			// The range is added only when To was found and the button is checked. For To = D, a
			// row qualifies when TDATE <= D and EDATE >= D, with both bounds inclusive.
			if (AlneNix.TextExtensions.isNotNull(To) && BtnKikannai.Checked) {
				WhereStr = SqlHelper.BetweenAnd(WhereStr, "TDATE<=" + SqlHelper.MojiIns(To) + " and EDATE>=" + SqlHelper.MojiIns(To));
			}
		}
		#endregion

		#region On_BtnTekiyou_Click
		/// <summary>
		/// 適用ボタンClick
		/// </summary>
		public override void On_BtnTekiyou_Click(object sender, EventArgs e) {
			// Because && binds tighter than ||, CurrentExist is called only when LinkedEdt and its
			// dataHost are both non-null.
			if (MainData.ExistRecord == false || LinkedEdt != null && LinkedEdt.dataHost != null && LinkedEdt.dataHost.Database.CurrentExist() == false) {
				return; // レコードが存在しないときは何もしない
			}

			// A true result ends the method before any of the transfers below.
			if (IsEfldSearchFormThenSetValue() == true) {
				return;
			}

			// For a ReceiptEntryForm header editor with no data host, only the field named by
			// _DataField is copied. The form closes when SearchFrmDousa is 0, and focus returns to
			// the editor.
			if (MainData.ExistRecord == true && OwnerFrm == ReceiptEntryForm.Instance && LinkedEdt != null && LinkedEdt.dataHost == null) {
				LinkedEdt._StrVal = MainData.GetStr(LinkedEdt._DataField);
				if (SystemSettings.SearchFrmDousa == 0) {
					Close();
				}
				LinkedEdt.Focus();
				return;
			}

			try {
				// Fsu and ItemMem serve both branches below. SetRcs or SetItem fills ItemMem,
				// which later supplies the KanzanJ/KanzanK factors and the lead times.
				ReceManager Fsu = new ReceManager(SystemSettings);
				TItemMemoryRc ItemMem = new TItemMemoryRc();
				// From the base navigation button, each selected price row becomes a new order
				// line; order number, CDate and HDate must be valid and at least one row selected
				// before ErrF.Return.
				if (ReceOrderForm.Frm != null && LinkedBtn == ReceOrderForm.Frm.BtnKoNavi) {
					if (TextExtensions.isNull(ReceOrderForm.Frm.EditSOrder._StrVal)) {
						AppStartup.Err.Pool(MessageTranslator.TransMsg(31006));
					}
					if (UiMessages.IsDate(ReceOrderForm.Frm.EditCDate._StrVal, false, true) == false) {
						AppStartup.Err.Pool(ReceOrderForm.Frm.EditCDate._Caption + MessageTranslator.TransMsg(31007));
					}
					// SelectList holds row indexes returned by ActiveDh.SelectedList. Each index
					// later becomes MainData's current row.
					List<int> SelectList = ActiveDh.SelectedList(1, true);
					if (SelectList.Count == 0) {
						AppStartup.Err.Pool(MessageTranslator.TransMsg(29348));
					}
					if (UiMessages.IsDate(ReceOrderForm.Frm.EditHDate._StrVal, false, true) == false) {
						AppStartup.Err.Pool(ReceOrderForm.Frm.EditHDate._Caption + MessageTranslator.TransMsg(32891));
					}
					// Every failed check above is pooled rather than reported at once, so
					// ErrF.Return acts on all of them together.
					SharedState.ErrF.Return();

					DataHouseControl mbDh = OwnerFrm.MainDh;
					TSectRc ss = new TSectRc();
					TCustRc uriTo = new TCustRc();
					TCustRc skTo = new TCustRc();
					TCurrRc tk = new TCurrRc();

					// When more than one row is selected, the user must confirm the count first.
					// Declining adds no lines.
					if (SelectList.Count > 1) {
						if (UiMessages.MsgDlg(MessageTranslator.TransMsg(32892) + "\r\n" + MessageTranslator.TransMsg(31009) + SelectList.Count.ToString()) == false) {
							return;
						}
					}

					int BID;
					// Each selected row becomes one new row in OwnerFrm.MainDh, inside its own
					// transaction. mbDh is put into the Added state through On_nvAdd_Click unless
					// it is already there.
					foreach (int index in SelectList) {
						if (mbDh.Database.DbState != DataRowState.Added) {
							mbDh.On_nvAdd_Click(sender, e);
						}
						try {
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(4784));
							string CustName = "";

							ReceOrderForm.Frm.SetSOrderSEda(mbDh.Database);

							// Moving CurrentIndex makes every MainData getter below read the
							// selected row.
							MainData.CurrentIndex = index;

							string Cust = "";
							if (AlneNix.TextExtensions.isNotNull(BaikCust)) {
								Cust = BaikCust;
							} else {
								Cust = MainData.Cust;
							}

							mbDh.Database.Cust = Cust;
							// SetRcs fills the record variables passed by ref for this item and
							// customer. CheckRece then reuses them for every column.
							Fsu.SetRcs(MainData.Code, "", Cust, "", ref ItemMem, ref ss, ref uriTo, ref tk);

							BID = 0;
							decimal Price = 0;
							bool FirstLoop = true;
							// Each column of the new row is copied from MainData when the price
							// row has a column of the same name. CUST is the exception, since it
							// was set from Cust above. The PRICE value is saved, and CheckRece
							// runs for every column except CDATE.
							foreach (DataColumn cl in mbDh.Database.Table.Columns) {
								// This runs once, before the first column. With SearchByNouba on,
								// NOUBA takes the price row's CUST while CUST keeps Cust.
								if (FirstLoop) {
									if (SystemSettings.SearchByNouba == true && mbDh.Database.FieldExist("NOUBA") == true && MainData.FieldExist("CUST") == true) {
										mbDh.Database.Nouba = MainData.Cust;
									}
									FirstLoop = false;
								}
								if (cl.ColumnName != "CUST" && MainData.FieldExist(cl.ColumnName) == true) {
									mbDh.Database.SetVal(cl.ColumnName, MainData.GetVal(cl.ColumnName));
									if (cl.ColumnName == "PRICE") {
										Price = mbDh.Database.Price;
									}
								}
								// For the CUST column, BID is set to the price row's BuyerId
								// before CheckRece receives it by ref.
								if (cl.ColumnName == "CUST") {
									BID = MainData.BuyerId;
								}
								if (cl.ColumnName != "CDATE") {
									Fsu.CheckRece(true, mbDh.Database, TDMode.New, cl.ColumnName, ref BID, ref CustName, ref ItemMem, ref ss, ref uriTo, ref skTo, ref tk, true, new TReceRc(), false, false, new TRActRc(), ReceOrderForm.Frm.MenuCalcCDateFromHDate.Checked);
								}
							}
							// The saved price replaces whatever CheckRece left in PRICE. When
							// DispByKanzanJ is on, the item is known and KanzanK is nonzero,
							// ResetKanzanJ converts the price first.
							if (MainData.FieldExist("PRICE")) {
								if (SystemSettings.DispByKanzanJ == true) {
									if (AlneNix.TextExtensions.isNotNull(ItemMem.Code) && ItemMem.KanzanK != 0) {
										Price = Fsu.quantityCalc.ResetKanzanJ(Price, ItemMem.KanzanJ, ItemMem.KanzanK);
									}
								}
								mbDh.Database.Price = Price;
							}

							// NDate is derived from the row's HDate and the item's Bumo, Lead and
							// Lead2. DataKoushin then saves the row inside the transaction.
							mbDh.Database.NDate = Fsu.CalcSeikDate(ItemMem.Bumo, ItemMem.Lead, ItemMem.Lead2, mbDh.Database.HDate);
							mbDh.DataKoushin();

							SqlHelper.EndTrans(MessageTranslator.TransMsg(4784));
						} catch (Exception ex) {
							// A failure rolls back only the current row's transaction and stops
							// the loop. Rows saved in earlier iterations remain.
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(4784), ex);
							break;
						}
					}
					// The detail display is refreshed once, after all rows have been processed.
					mbDh.MeisaiHyouji();
				} else {
					// In the single-row path the owner form's BuyerId is set first, and then the
					// price row is copied into the linked editor's host record.
					if (OwnerFrm == ReceOrderForm.Frm) {
						ReceOrderForm.Frm.dBID = MainData.BuyerId;
					} else if (OwnerFrm == ReceiptEntryForm.Instance) {
						ReceiptEntryForm.Instance.CurrentId = MainData.BuyerId;
					}

					Fsu.SetItem(MainData.Code, "", ref ItemMem);
					decimal Price = 0;
					if (MainData.FieldExist("PRICE")) {
						Price = MainData.Price;
					}
					if (SystemSettings.DispByKanzanJ == true) {
						if (MainData.FieldExist("PRICE") && AlneNix.TextExtensions.isNotNull(ItemMem.Code) && ItemMem.KanzanK != 0) {
							Price = Fsu.quantityCalc.ResetKanzanJ(Price, ItemMem.KanzanJ, ItemMem.KanzanK);
						}
					}
					// SBaikPrice keeps the APRICE already on the ReceiptEntryForm row before
					// CopyDt2Dt overwrites it, so the user can choose to keep that value below.
					decimal SBaikPrice = 0;
					if (OwnerFrm == ReceiptEntryForm.Instance && MainData.FieldExist("PRICE") && LinkedEdt.dataHost.Database.FieldExist("APRICE")) {
						SBaikPrice = LinkedEdt.dataHost.Database.APrice;
					}
					SqlHelper.CopyDt2Dt(MainData, LinkedEdt.dataHost.Database, new List<string>() { "FDATE", "HOKAN" }, false, null, true, true);
					if (MainData.FieldExist("PRICE")) {
						if (OwnerFrm == ReceOrderForm.Frm && LinkedEdt.dataHost.Database.FieldExist("PRICE")) {
							LinkedEdt.dataHost.Database.Price = Price;
							// For ReceOrderForm rows that have KVOL and CUST, tax is looked up for
							// that customer at the price row's TDATE and the key volume. Tax
							// changes only when GetBaikPriceByAll returns true.
							if (LinkedEdt.dataHost.Database.FieldExist("KVOL") && LinkedEdt.dataHost.Database.FieldExist("CUST") && MainData.FieldExist("TDATE")) {
								TCustRc CustRc = new TCustRc();
								SqlHelper.GetCustRc(LinkedEdt.dataHost.Database.Cust, ref CustRc, true, true);
								string ZeiKubun = "";
								string Zei = "";
								string PriceUnit = "";
								string TekiyouCode = "";
								decimal STax = 0;
								decimal SBaik = Price;
								int BID2 = MainData.BuyerId;
								if (Fsu.GetBaikPriceByAll(ref CustRc, ref ZeiKubun, ref Zei, "", ref PriceUnit, ref BID2, "", "", "", MainData.TDate, LinkedEdt.dataHost.Database.KeyVolume, ref SBaik, out STax, ref TekiyouCode)) {
									LinkedEdt.dataHost.Database.Tax = STax;
								}
							}
						} else if (OwnerFrm == ReceiptEntryForm.Instance && LinkedEdt.dataHost.Database.FieldExist("APRICE")) {
							LinkedEdt.dataHost.Database.APrice = Price;
						}
					}
					if (SystemSettings.SearchByNouba == true && LinkedEdt.dataHost.Database.FieldExist("NOUBA") == true && MainData.FieldExist("CUST") == true) {
						LinkedEdt.dataHost.Database.Nouba = MainData.Cust;
					}
					// The user is asked only if the earlier APRICE is nonzero and differs from the
					// new price. For example, with an old price of 120 and a new one of 100,
					// declining restores 120 in both the host row and MainData. An old price of 0
					// never prompts.
					if (OwnerFrm == ReceiptEntryForm.Instance && MainData.FieldExist("PRICE") && LinkedEdt.dataHost.Database.FieldExist("APRICE") && AppGlobals.TextReadWrite == false && SystemSettings.DoMsgForReTakeBaik) {
						if (SBaikPrice != Price && SBaikPrice != 0) {
							if (UiMessages.MsgDlg(MessageTranslator.TransMsg(42544) + "\r\n" + MessageTranslator.TransMsg(42545) + "\r\n\r\n" + MessageTranslator.TransMsg(42546) + SBaikPrice.ToString() + "\r\n" + MessageTranslator.TransMsg(42547) + Price.ToString()) == false) {
								LinkedEdt.dataHost.Database.APrice = SBaikPrice;
								MainData.Price = SBaikPrice;
								Price = SBaikPrice;
							}
						}
					}

					LinkedEdt.SetFocus();
					// The price is written again after SetValue so the host ends with the chosen
					// Price, whatever SetValue assigned.
					SetValue();

					if (OwnerFrm == ReceOrderForm.Frm && MainData.FieldExist("PRICE") && LinkedEdt.dataHost.Database.FieldExist("PRICE")) {
						LinkedEdt.dataHost.Database.Price = Price;
					} else if (OwnerFrm == ReceiptEntryForm.Instance && MainData.FieldExist("PRICE") && LinkedEdt.dataHost.Database.FieldExist("APRICE")) {
						LinkedEdt.dataHost.Database.APrice = Price;
					}

					LinkedEdt.dataHost.MeisaiHyouji();
				}

				// A SearchFrmDousa of 0 closes the search form after applying; any other value
				// keeps it open.
				if (SystemSettings.SearchFrmDousa == 0) {
					Close();
				}

				OwnerFrm.CloseDPnl();
			} catch (Exception ex) {
				// An exception from either branch is reported through Err.Show and is not
				// propagated.
				AppStartup.Err.Show(MessageTranslator.TransMsg(5994), ex, 0);
			}
		}
		#endregion

		#region BtnKikannai_Click
		/// <summary>
		/// Only a MacroButton sender passes its Checked state on; any other sender passes null and
		/// false. Redisplay(0) then reruns the search so PrepareSQL sees the new state.
		/// </summary>
		void BtnKikannai_Click(object gvw, EventArgs gvx) {
			MacroButton Btn = null;
			bool SelectChecked = false;
			bool OnClick = false;
			if (gvw is MacroButton) {
				Btn = (MacroButton)gvw;
				SelectChecked = Btn.Checked;
				OnClick = true;
			}
			MentBtnsChecked(Btn, SelectChecked, OnClick);
			Redisplay(0);
		}
		#endregion

		#region MentBtnsChecked
		/// <summary>
		/// 専用ボタン・指定ボタンの動作制御
		/// </summary>
		/// <param name="obj">押されたボタン</param>
		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null) {
			// MyDh is used when it is given, otherwise ActiveDh. After the base handling, pressing
			// that data house's BtnAll unchecks BtnKikannai, so showing all rows also removes the
			// date filter.
			DataHouseControl VDh;
			if (AlneNix.TextExtensions.isNull(MyDh)) {
				VDh = ActiveDh;
			} else {
				VDh = MyDh;
			}

			base.MentBtnsChecked(obj, SelectChecked, OnClick, VDh);

			MacroButton objEx = null;
			if (obj is MacroButton) {
				objEx = (MacroButton)obj;
			}
			if (objEx == VDh.BtnAll) {
				BtnKikannai.Checked = false;
			}
		}
		#endregion

		#region ---- Dispose

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// Sets the form name to SBaik and reorders the docked child controls. The panels are
		/// suspended around these changes and resumed afterwards.
		/// </summary>
		private void InitializeComponent() {
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// SBaik
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SBaik";
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.BasePnlRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion 

	}

	/// <summary>
	/// Adds no members to SharedServices.
	/// </summary>
	public class BaikFormLib2 : SharedServices {
		public BaikFormLib2() : base() {
		}
	}
}
