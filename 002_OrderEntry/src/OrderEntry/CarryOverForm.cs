/*
 * Search window that lists rows with a remaining balance per storage location (Hokan) and copies
 * the chosen rows into whichever form opened it. PrepareSQL runs on top of the base search and
 * edits the main WHERE, the union part and a second union text in place. It uses the public
 * andWhere, unionWhere, HokanStr and UnionStr2 strings together with a toggle button that
 * Each_Load adds to the title bar. On_BtnTekiyou_Click picks a path by comparing OwnerFrm and
 * LinkedEdt.dataHost with known form instances. A single selection mostly goes through the base
 * apply, while several selections are split into separate lines, each saved through the owner's
 * own save handler; a second toolbar button writes a stored quantity back onto the selected rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry {
	/// <summary>
	/// Several methods move MainData.CurrentIndex through the selected result rows, so after they
	/// run MainData points at the last row they processed.
	/// </summary>
	public class CarryOverForm : SearchForm {
		public GenericFormLibrary FrmLib;
		public static CarryOverForm Instance;
		#region Component Deleigner で作成されたコード
		public static System.Type FormType = typeof(CarryOverForm);
		private System.ComponentModel.IContainer components = null;
		private StatefulToolStrip LBar1;
		private MacroButton KousinHikiotosiBtn;
		#endregion

		public CarryOverForm() {
			//Windows Form デザイナ サポートに必要です。
			InitializeComponent();

			FrmLib = new GenericFormLibrary();
			// Lib is set to the same object, so base-class code and this form share one library
			// instance.
			Lib = FrmLib;
		}

		/// <summary>
		/// Extra condition ANDed into the main WHERE in PrepareSQL; an empty string means none.
		/// </summary>
		public string andWhere = "";
		/// <summary>
		/// Extra condition ANDed into both union parts, each only when that part is non-empty.
		/// </summary>
		public string unionWhere = "";
		/// <summary>
		/// Storage filter written with bare column names; PrepareSQL prefixes them with the s.
		/// alias before adding it.
		/// </summary>
		public string HokanStr = "";
		/// <summary>
		/// Optional second union query; PrepareSQL filters it and then appends it to UnionStr after
		/// a line break.
		/// </summary>
		public string UnionStr2 = "";
		/// <summary>
		/// Checkable toggle read by PrepareSQL; when checked, HokanStr is left out unless the
		/// history case there forces it in.
		/// </summary>
		public MacroButton BtnHokan = new MacroButton();


		public override void Each_Load(object sender, System.EventArgs e) {
			base.Each_Load(sender,e);

			BtnHokan.Text = MessageTranslator.TransMsg(34231);
			BtnHokan.ToolTipText = MessageTranslator.TransMsg(34232);
			BtnHokan.ForeColor = Color.MediumBlue;
			// CheckOnClick gives the button an on/off state, and BtnHokan_Click redisplays so the
			// search is rebuilt with that state.
			BtnHokan.CheckOnClick = true;
			BarTitle.Items.Add(BtnHokan);
			
			BtnHokan.Click += new EventHandler(BtnHokan_Click);
		}
		public override void Each_Shown(object sender, System.EventArgs e) {
			base.Each_Shown(sender,e);

			// With the receipt entry form as owner and its LinkAHandle grid as the linked editor,
			// the toggle is disabled, so its Checked state can no longer change.
			if (OwnerFrm != null && OwnerFrm == ReceiptEntryForm.Instance) {
				if (LinkedEdt.dataHost == ReceiptEntryForm.Instance.LinkAHandle) {
					BtnHokan.Enabled = false;
				}
			}

			if (OwnerFrm == AllocationForm2.Instance) {
				BarMultiSelect.BtnV.Enabled = false;
			}
		}
		private void BtnHokan_Click(object Sender, System.EventArgs e) {
			Redisplay(0);
		}

		/// <summary>
		/// Receives the SQL pieces from the base search and edits them by reference. The order
		/// matters: the union placeholder is replaced first, and the closing 1=2 checks must see
		/// every condition added before them.
		/// </summary>
		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr,ref string FromStr,ref string WhereStr,ref string UnionStr,ref string OrderByStr) {
			base.PrepareSQL(Dh, ref SelectStr,ref FromStr,ref WhereStr,ref UnionStr,ref OrderByStr);
			
			string wStr;
			string ActRrv;
			bool bTuKariVolDone = false;

			// wStr is the narrowing condition from the search panel; ActRrv keeps an unchanged
			// copy because the check loop below consumes wStr.
			wStr = Dh.SiboriWhereBun(Dh.SearchPanel, Dh.SearchPanel.BtnDo.Checked, Dh.SearchPanel.BtnAnd.Checked, "");
			ActRrv = wStr;

			//IPORDER系フィールドのまとめ
			if (TextExtensions.isNotNull(OwnerFrm)) {
				// Only for ActInputForm as owner, with a main row present, a query not already
				// forced empty, a picking class in PickKoSet plus an order, Seiban or picking
				// quantity, and account class "H". In that case the union counts only TUVOL and is
				// limited to the owner's order and branch, plus HID when that field exists.
				if (OwnerFrm == ActInputForm.Instance) {
					if (TextExtensions.isNotNull(OwnerFrm.MainDh)) {
						if (WhereStr != " Where 1=2 ") {
							if (OwnerFrm.MainDh.Database.FieldExist("PICKKU")) {
								if (TextExtensions.In(OwnerFrm.MainDh.Database.PickKu, AppGlobals.PickKoSet)) {
									if (TextExtensions.isNotNull(OwnerFrm.MainDh.Database.iPOrder)
											|| OwnerFrm.MainDh.Database.DoSeiban != 0
													|| OwnerFrm.MainDh.Database.PickVol > 0) {
										if (OwnerFrm.SubDh.Database.AccountClass == "H") {
											string sTuPrv = "( s.TUVOL )";
											string sORder = " and s.PORDER =" + SqlHelper.MojiIns(OwnerFrm.SubDh.Database.POrder) + " and s.PEDA= " + OwnerFrm.SubDh.Database.ProcessBranch.ToString();
											string sHID = "";
											if (OwnerFrm.MainDh.Database.FieldExist("HID")) {
												sHID = " and s.HID= " + OwnerFrm.MainDh.Database.HID.ToString();
											}
											// The placeholder in the union text is replaced before
											// anything is appended; sORder goes into both parts so
											// they stay on the same order.
											UnionStr = UnionStr.Replace("[TUVOL,KARIUVOL]", sTuPrv) + sORder + sHID;
											WhereStr = WhereStr + sORder;
											bTuKariVolDone = true;
										}
									}
								}
							}
						}
					}
				}
			}
			// Default: the placeholder becomes the sum TUVOL+KARIUVOL.
			if (!bTuKariVolDone) {
				UnionStr = UnionStr.Replace("[TUVOL,KARIUVOL]", "(s.TUVOL+s.KARIUVOL)");
			}
			//////////////////////////////////////////////////////////////////////

			if (andWhere != "") {
				WhereStr = SqlHelper.BetweenAnd(WhereStr, andWhere);
			}
			if (TextExtensions.isNotNull(UnionStr)) {
				//絞込みErr防止パッチ
				if (wStr != "" && WhereStr.Contains(wStr)) {
					// If the panel condition was merged into WhereStr, it is also added to the
					// union part. This happens only when every word checked is in FieldName, which
					// holds the PAct field names upper-cased plus one fixed expression; otherwise
					// the union is made empty with 1=2.
					List<string> FieldName = new List<string>();
					string bStr = "";
					FieldName.Add("JITU0-S.HAIKI)-(S.TUVOL+S.KARIUVOL)");
					foreach (FieldDef ditt3 in AppStartup.Teigi.PAct.Fields) {
						FieldName.Add(ditt3.Name.ToUpper());
					}
					// Each pass calls CutStr twice on wStr and checks the second result,
					// upper-cased; the loop stops at the first word not in FieldName or once wStr
					// is empty.
					do {
						UiMessages.CutStr("s.", ref wStr, false);
						bStr = UiMessages.CutStr(" ", ref wStr, false).ToUpper();
						if (TextExtensions.isNotNull(bStr) && !TextExtensions.In(bStr, FieldName)) {
							UnionStr = SqlHelper.BetweenAnd(UnionStr, " 1=2 ");
							break;
						}
					} while (TextExtensions.isNotNull(wStr));
					
					// ActRrv is added even after 1=2, so the union still returns nothing in that
					// case.
					UnionStr = SqlHelper.BetweenAnd(UnionStr, ActRrv);
				}
			}
			if (TextExtensions.isNotNull(UnionStr)) {
				if (unionWhere != "") {
					UnionStr = SqlHelper.BetweenAnd(UnionStr, unionWhere);
				}
			}
			// UnionStr2 gets the panel condition without the column check above.
			if (TextExtensions.isNotNull(UnionStr2)) {
				UnionStr2 = SqlHelper.BetweenAnd(UnionStr2, ActRrv);
				if (TextExtensions.isNotNull(unionWhere)) {
					UnionStr2 = SqlHelper.BetweenAnd(UnionStr2, unionWhere);
				}
			}
			//保管は処理位置にかかわらず、ほかのマナ更新状態が分かるので、保管残は必ず照会する
			if (!BtnHokan.Checked || LinkedEdt != null
					&& TextExtensions.In(LinkedEdt.dataHost.Database.tName, new string[] { AppStartup.HActTbl })
					&& LinkedEdt.dataHost.Database.DoRirekiKo != 0
					&& SystemSettings.RirekiHikiateType == 2) {
				// Since && binds tighter than ||, this runs when the toggle is unchecked, or when
				// the linked editor is on the HAct table with DoRirekiKo nonzero and
				// RirekiHikiateType 2. Either way, HokanStr with s. added is ANDed into every part
				// that is present.
				WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.AddBetumei("s.", HokanStr));
				if (TextExtensions.isNotNull(UnionStr)) {
					UnionStr = SqlHelper.BetweenAnd(UnionStr, SqlHelper.AddBetumei("s.", HokanStr));
				}
				if (TextExtensions.isNotNull(UnionStr2)) {
					UnionStr2 = SqlHelper.BetweenAnd(UnionStr2, SqlHelper.AddBetumei("s.", HokanStr));
				}
			}
			if (TextExtensions.isNotNull(UnionStr2)) {
				// UnionStr2 is joined to UnionStr here, so the 1=2 checks below cover both.
				UnionStr = UnionStr + "\r\n" + UnionStr2;
			}

			// An impossible main condition is passed on to the union part, so both return nothing
			// together.
			if (WhereStr.Contains("1=2")) {
				if (TextExtensions.isNotNull(UnionStr)) {
					UnionStr = SqlHelper.BetweenAnd(UnionStr, " 1=2 ");
				}
			}
			// Any 1=2 in the union text collapses it: the text CutStr returns for "where" is kept,
			// and " where 1=2 " replaces the rest.
			if (UnionStr.Contains("1=2")) {
				UnionStr = UiMessages.CutStr("where", ref UnionStr, false) + " where 1=2 ";
			}

		}
		/// <summary>
		/// Loads into 引数 the S-ACT row (fromPS "S") or the P-ACT row matching the current search
		/// row; the P-ACT key also includes Code. Only rows with DoRirekiKo 2 and DoSeiban 0 get
		/// the current row's OriginalUnitPrice copied into TotalVolume and posted; other rows are
		/// left unchanged.
		/// </summary>
		void ShiriIkkatuHenkou(DataRowEditor 引数) {
			if (MainData.fromPS == "S") {
				引数.GetSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(MainData.POrder, MainData.ProcessBranch, 0, MainData.Portion, ""), false);
				if (引数.DoRirekiKo == 2 && 引数.DoSeiban == 0) {
					引数.TotalVolume = MainData.OriginalUnitPrice;
					引数.Post();
				}
			} else {
				引数.GetSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeBStr(MainData.POrder, MainData.ProcessBranch, MainData.Code, MainData.Portion, ""), false);
				if (引数.DoRirekiKo == 2 && 引数.DoSeiban == 0) {
					引数.TotalVolume = MainData.OriginalUnitPrice;
					引数.Post();
				}
			}
		}
		/// <summary>
		/// After confirmation, applies ShiriIkkatuHenkou to each selected row, or to the current
		/// row when nothing is selected, reusing one editor; Redisplay then shows the written
		/// values.
		/// </summary>
		private void KousinHikiotosiBtn_Click(object sender, System.EventArgs e) {
			if (UiMessages.MsgDlg(MessageTranslator.TransMsg(35410) + "\r\n" + MessageTranslator.TransMsg(35411))) {
				DataRowEditor wRec = new DataRowEditor();
				List<int> SelList = ActiveDh.SelectedList(0, false, "");
				if (SelList.Count <= 0) {
					ShiriIkkatuHenkou(wRec);
				}
				foreach(int aRec in SelList) {
					MainData.CurrentIndex = aRec;
					ShiriIkkatuHenkou(wRec);
				}
				Redisplay(0);
			}
		}

		/// <summary>
		/// Does nothing when there is no result row or the linked editor has no current row;
		/// otherwise the branch is chosen by the owner form and its linked data host.
		/// </summary>
		public override void On_BtnTekiyou_Click(object sender, System.EventArgs e) {
			string WkStr;
			if (!MainData.ExistRecord
					|| (LinkedEdt != null && LinkedEdt.dataHost != null && !LinkedEdt.dataHost.Database.CurrentExist())) {
				return;
			}

			// Value-field searches are handled entirely by IsEfldSearchFormThenSetValue.
			if (IsEfldSearchFormThenSetValue()) {
				return;
			}

			List<int> SelectedRecAry = MainDh.SelectedList(1, true);
			Dictionary<string, object> sKa = new Dictionary<string, object>();

			if (OwnerFrm == ReceiptEntryForm.Instance && LinkedEdt.dataHost == ReceiptEntryForm.Instance.LinkAHandle) {
				//Link年間受注
				if (SelectedRecAry.Count == 1) {
					base.On_BtnTekiyou_Click(sender, e);
					if (TextExtensions.isNotNull(ReceiptEntryForm.Instance.LinkAHandle)) {
						ReceiptEntryForm.Instance.LinkAHandle.DataKoushin();
						ReceiptEntryForm.Instance.LinkAHandle.Grid.Select();
					}
					return;
				}
				// With several rows, the first selection is written into the current link row.
				// Each later one goes into the first link row with an empty iPOrder, scanned from
				// First, and is not written if no such row exists.
				ReceiptEntryForm.Instance.MasterChecker.Clear();
				bool yetFirstLink = true;
				foreach (int aRec in SelectedRecAry) {
					MainData.CurrentIndex = aRec;
					if (yetFirstLink) {
						SetValue();
						ReceiptEntryForm.Instance.LinkAHandle.DataKoushin();
						yetFirstLink = false;
					} else {
						ReceiptEntryForm.Instance.LinkAHandle.Database.First();
						do {
							if (TextExtensions.isNull(ReceiptEntryForm.Instance.LinkAHandle.Database.iPOrder)) {
								SetValue();
								ReceiptEntryForm.Instance.LinkAHandle.DataKoushin();
								ReceiptEntryForm.Instance.LinkAHandle.GetData();
								break;
							}
						} while (ReceiptEntryForm.Instance.LinkAHandle.Database.Next());
					}
				}
				// SearchFrmDousa 0 closes the search after applying; other values keep it open and
				// reload the results.
				if (SystemSettings.SearchFrmDousa == 0) {
					Close();
				} else {
					MainDh.GetData();
				}
			} else if (OwnerFrm == ReceiptEntryForm.Instance && LinkedEdt.dataHost == ReceiptEntryForm.Instance.SubDh) {
				//Link受注エントリー
				if (ReceiptEntryForm.Instance.SelectedDMode != TDMode.New) {
					// Outside new mode only one row may be applied; its storage and HPRICE
					// (ATUMIPRICE from ZaikTbl for that code and storage) are set before the base
					// apply.
					if(SelectedRecAry.Count == 1) {
						ReceiptEntryForm.Instance.SubRActData.SetVal("HOKAN", MainData.Hokan);
						ReceiptEntryForm.Instance.SubRActData.SetVal("HPRICE", SqlHelper.GetDcm("select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan)));
						base.On_BtnTekiyou_Click(sender, e);
						return;
					} else {
						UiMessages.MsgS(MessageTranslator.TransMsg(39367));
						return;
					}
				}
				// In new mode, more than one row needs confirmation, and each row becomes its own
				// detail line.
				if (SelectedRecAry.Count != 1) {
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39368))) {
						return;
					}
				}

				// Header keys and the detail's user-defined field values are saved so each line
				// can be rebuilt: the header is reloaded if its keys change, and the user fields
				// are copied back after SetNewData.
				string sSHOrder = ReceiptEntryForm.Instance.MainData.SOrder;
				int sSHEda = ReceiptEntryForm.Instance.MainData.SlipNumber;
				foreach (FieldDef wFld in AppStartup.Teigi.GetTable(AppStartup.RActTbl).Fields) {
					if (wFld.isUserField) {
						sKa.Add(wFld.Name, ReceiptEntryForm.Instance.SubRActData.GetVal(wFld.Name));
					}
				}


				ReceiptEntryForm.Instance.MasterChecker.Clear();
				string sErrMsg = "";
				string sErrMsg2 = "";
				// TextReadWrite is true only while several lines are being registered, and it is
				// reset after the loop.
				AppGlobals.TextReadWrite = (SelectedRecAry.Count > 1);
				// The detail's UnitPrice and OriginalUnitPrice cap the running total across lines;
				// sZanKVol is the header's remaining quantity, KeyVolume minus ActualQuantity.
				decimal sJitu = ReceiptEntryForm.Instance.SubRActData.UnitPrice;
				decimal sJitu0 = ReceiptEntryForm.Instance.SubRActData.OriginalUnitPrice;
				decimal sZanKVol = ReceiptEntryForm.Instance.MainData.KeyVolume - ReceiptEntryForm.Instance.MainData.ActualQuantity;
				decimal Syousyakukei = 0;
				decimal wJitu0 = 0;
				decimal wJitu = 0;
				bool bLoopEnd = false;
				string cCode;
				TItemMemoryRc wDRecord;

				// The item record for the detail's code, with cCode found from its storage,
				// decides below whether Seiban link totals limit the quantity.
				SqlHelper.GetBumoFromHokan(ReceiptEntryForm.Instance.SubRActData.Code, ReceiptEntryForm.Instance.SubRActData.Hokan, out cCode);
				wDRecord = new TItemMemoryRc();
				SqlHelper.GetItemRc(ReceiptEntryForm.Instance.SubRActData.Code, cCode, ref wDRecord);

				WkStr = ReceiptEntryForm.Instance.SubRActData.FDate;

				foreach (int aRec in SelectedRecAry) {
					MainData.CurrentIndex = aRec;

					// Reloads the receipt header by the saved keys when the current header
					// differs; a failed load ends through Err.Exit.
					if (sSHOrder != ReceiptEntryForm.Instance.MainData.SOrder || sSHEda != ReceiptEntryForm.Instance.MainData.SlipNumber) {
						if (!ReceiptEntryForm.Instance.MainDh.GetData(ReceiptEntryForm.Instance.MainDh.SelectActStr + " " + ReceiptEntryForm.Instance.MainDh.FromActStr + " where " + SqlHelper.MakeSOrderEStr(sSHOrder, sSHEda, "r"), true)) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(36369) + sSHOrder + MessageTranslator.TransMsg(2) + sSHEda.ToString());
						}
					}

					// Unless the account class is in jExceptKubuSet, SetNewData starts a fresh
					// detail from the header; the saved date, a zero sales amount and the user
					// fields are then restored.
					bool sPSNoNew = TextExtensions.In(ReceiptEntryForm.Instance.SubData.AccountClass, AppGlobals.jExceptKubuSet);
					if (!sPSNoNew) {
						ReceiptEntryForm.Instance.SetNewData((ReceiptTableAccess)ReceiptEntryForm.Instance.MainData, ref ReceiptEntryForm.Instance.SubRActData);
					}
					ReceiptEntryForm.Instance.SubRActData.FDate = WkStr;
					ReceiptEntryForm.Instance.SubRActData.UriageGaku = 0;
					foreach(KeyValuePair<string,object> gyo in sKa) {
						ReceiptEntryForm.Instance.SubRActData.SetVal(gyo.Key, gyo.Value);
					}


					// For Seiban-managed items, each P-link row of the source order that has a
					// matching S-link row for this receipt and Seiban/BEda adds both HVOL values
					// to ISum and iKariSum. JITU0 already on this receipt for the same source and
					// account class (obufer) is then subtracted, and Balance also bounds the
					// result.
					if (TextExtensions.NotIn(wDRecord.DoSeiban, new int[] { 0 })) {
						SalesLinkLedger sGQE = new SalesLinkLedger();
						PurchaseLinkLedger sGQD = new PurchaseLinkLedger();
						decimal ISum;
						decimal iKariSum;
						decimal obufer;
						ISum = 0;
						iKariSum = 0;
						if (sGQD.GetSQL(" select HVOL,SEIBAN,BEDA from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, ""), false)) {
							do {
								if (sGQE.GetSQL("select HVOL from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSOrderEStr(ReceiptEntryForm.Instance.SubRActData.SOrder, ReceiptEntryForm.Instance.SubRActData.SlipNumber, "") + " and " + SqlHelper.MakeSeibEStr(sGQD.Seiban, sGQD.BEda), false)) {
									ISum = ISum + sGQE.HVolume;
									iKariSum = iKariSum + sGQD.HVolume;
								}
							} while (sGQD.Next());
						}
						obufer = SqlHelper.GetDcm(" select SUM(JITU0) from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(ReceiptEntryForm.Instance.SubRActData.SOrder, ReceiptEntryForm.Instance.SubRActData.SlipNumber, "") + " and " + SqlHelper.MakeIPOrderEStr(MainData.POrder,MainData.ProcessBranch, "") + " and AKUBU = " + SqlHelper.MojiIns(ReceiptEntryForm.Instance.SubRActData.AccountClass));
						wJitu0 = UiMessages.Small(MainData.Balance, UiMessages.Small(ISum, iKariSum) - obufer);
					}
					else if (sPSNoNew) {
						//COMのときR_ACTとS_ACTは分運不可
						wJitu0 = MainData.Balance;
					}
					else {
						// Other items are bounded by the source Balance and the header's remaining
						// quantity sZanKVol.
						wJitu0 = UiMessages.Small(MainData.Balance, sZanKVol);
					}

					// Rows with nothing to carry are added to the message shown after the loop and
					// are skipped.
					if (wJitu0 <= 0) {
						sErrMsg = sErrMsg + "\r\n" + MessageTranslator.TransMsg(38014) + MainData.POrder + MessageTranslator.TransMsg(38015) + MainData.ProcessBranch.ToString() + MessageTranslator.TransMsg(38016) + MainData.Portion.ToString();
						continue;
					}
					wJitu = wJitu0;
					// Syousyakukei sums wJitu0 before trimming. Example: sJitu0 is 10 and the rows
					// give 6 and 7. The first keeps 6 (total 6); the second brings the total to
					// 13, so 7 - (13 - 10) = 4 is passed to Large with 0, and the loop ends after
					// it if sJitu is also reached.
					Syousyakukei = Syousyakukei + wJitu0;

					if (SelectedRecAry.Count != 1) {
						if (sJitu0 < Syousyakukei) {
							wJitu0 = UiMessages.Large(wJitu0 - (Syousyakukei - sJitu0), 0);
						}
						if (sJitu < Syousyakukei) {
							wJitu = UiMessages.Large(wJitu - (Syousyakukei - sJitu), 0);
						}
						if (sJitu0 <= Syousyakukei && sJitu <= Syousyakukei) {
							bLoopEnd = true;
						}
					}

					// A source row whose OriginalUnitPrice is not positive ends the whole loop
					// rather than skipping just that row.
					if (MainData.OriginalUnitPrice <= 0) {
						break;
					}

					// Fills HOKAN, JITU, JITU0 and HPRICE before SetValue, then validates every
					// column except the listed key and quantity columns.
					ReceiptEntryForm.Instance.SubDh.MeisaiHyouji();
					ReceiptEntryForm.Instance.SubRActData.SetVal("HOKAN", MainData.Hokan);
					ReceiptEntryForm.Instance.SubRActData.SetVal("JITU", wJitu);
					ReceiptEntryForm.Instance.SubRActData.SetVal("JITU0", wJitu0);
					ReceiptEntryForm.Instance.SubRActData.SetVal("HPRICE", SqlHelper.GetDcm("select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan)));
					SetValue();

					foreach (DataColumn Kyou in ReceiptEntryForm.Instance.SubRActData.Table.Columns) {
						if (!TextExtensions.In(Kyou.ColumnName, new String[] {"CODE","CCODE","JITU","CUST","NOUBA","HOKAN", "URIAGEGAKU", "IPORDER", "IEDA", "IBUN" })) {
							ReceiptEntryForm.Instance.EachValidatingChk(ReceiptEntryForm.Instance.SubRActData, Kyou.ColumnName, ReceiptEntryForm.Instance.SubRActData.GetVal(Kyou.ColumnName), ref sErrMsg2);
						}
					}
					// With several rows, each line is saved through the receipt form's register
					// handler; a single row only updates the linked detail row on screen.
					if (SelectedRecAry.Count != 1) {
						ReceiptEntryForm.Instance.On_BtnTouroku_Click(sender, e);
					} else {
						LinkedEdt.dataHost.Database.UnitPrice = wJitu;
						LinkedEdt.dataHost.Database.OriginalUnitPrice = wJitu0;
						LinkedEdt.dataHost.MeisaiHyouji();
					}

					if (bLoopEnd) {
						break;
					}
					
				}

				if (TextExtensions.isNotNull(sErrMsg)) {
					UiMessages.MsgS(MessageTranslator.TransMsg(38017) + "\r\n" + sErrMsg);
				}

				AppGlobals.TextReadWrite = false;

				if (SystemSettings.SearchFrmDousa == 0) {
					//個別	
					Close();
				}
				if (OwnerFrm.DPnlCale.Visible) {
					OwnerFrm.DPnlCale.Switch();
				}
				if (OwnerFrm.DPnl10Key.Visible) {
					OwnerFrm.DPnl10Key.Switch();
				}
			} else if (OwnerFrm == OrderEntryForm.Instance) {
				//Link受注エントリー
				if (SelectedRecAry.Count == 1) {
					base.On_BtnTekiyou_Click(sender, e);
					return;
				}

				// Splitting several rows is allowed only in new mode and after confirmation.
				if (OrderEntryForm.Instance.SelectedDMode != TDMode.New) {
					UiMessages.MsgS(MessageTranslator.TransMsg(39367));
					return;
				}
				if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39369))) {
					return;
				}

				// cohOKAN is the destination storage and BackJITU0 the quantity still to place;
				// wDRecord is read once, for the entry's code.
				string cohOKAN = OwnerFrm.ActiveData.Hokan;
				decimal BackJITU0;
				TItemMemoryRc wDRecord;
				wDRecord = new TItemMemoryRc();
				SqlHelper.GetItemRc(OwnerFrm.ActiveData.Code, "", ref wDRecord);

				string cErrMsg = "";
				// A zero quantity and an empty storage are both collected and reported together
				// before returning.
				if (OwnerFrm.ActiveData.OriginalUnitPrice == 0) {
					cErrMsg = MessageTranslator.TransMsg(39370);
				}
				if (TextExtensions.isNullBumo(cohOKAN)) {
					cErrMsg = cErrMsg + "\r\n" + MessageTranslator.TransMsg(39371);
				}
				if (TextExtensions.isNotNull(cErrMsg)) {
					UiMessages.MsgS(cErrMsg);
					return;
				}

				BackJITU0 = OwnerFrm.ActiveData.OriginalUnitPrice;
				bool cSsMsg = false;

				// Fills the destination quantity from each source row in turn. Example: with
				// BackJITU0 10 and balances 4 and 8, the first line takes 4 (6 left), the second
				// takes 6 (0 left), and the loop stops at the next row; rows already in the
				// destination storage are skipped.
				foreach (int aRec in SelectedRecAry) {
					MainData.CurrentIndex = aRec;
					if (BackJITU0 == 0) {
						break;
					}
					if (cohOKAN == MainData.Hokan) {
						continue;
					}

					// The first line reuses the record on screen, and each later line adds a new
					// record first; cSsMsg also triggers the completion message.
					if (cSsMsg) {
						OwnerFrm.ActiveDh.On_nvAdd_Click(sender, e, true);
						OwnerFrm.ActiveDh.ClearMasterCheck();
						OrderEntryForm.Instance.GQFNewRecord(OwnerFrm.ActiveDh.Database);
					}
					cSsMsg = true;

					OwnerFrm.ActiveData.Code = MainData.Code;
					if (TextExtensions.In(wDRecord.DoSeiban, AppGlobals.fbs_SeibanSet)) {
						OwnerFrm.ActiveData.POrder = MainData.POrder;
						OwnerFrm.ActiveData.ProcessBranch = MainData.ProcessBranch;
					}
					// Moves the portion number past the highest BUN stored for this order and
					// branch, so the new line does not reuse one.
					int vBun = SqlHelper.GetInt("Select Max(BUN) from " + AppStartup.PActTbl + " where PORDER=" + SqlHelper.MojiIns(OwnerFrm.ActiveData.POrder) + " and PEDA=" + UiMessages.ConvS(OwnerFrm.ActiveData.ProcessBranch));
					if (vBun >= OwnerFrm.ActiveData.Portion) {
						LegacyMenuManager.SetVal("BUN", vBun + 1);
						OwnerFrm.ActiveData.Portion = vBun + 1;
					}
					// Source keys go to iPOrder, iEda, iBun and Moto, while Hokan is set back to
					// the destination storage.
					OwnerFrm.ActiveData.iPOrder = MainData.POrder;
					OwnerFrm.ActiveData.iEda = MainData.ProcessBranch;
					OwnerFrm.ActiveData.iBun = MainData.Portion;
					OwnerFrm.ActiveData.fromPS = MainData.fromPS;
					OwnerFrm.ActiveData.LotName = MainData.LotName;
					OwnerFrm.ActiveData.Moto = MainData.Hokan;
					OwnerFrm.ActiveData.Hokan = cohOKAN;
					OwnerFrm.ActiveData.DoRirekiKo = wDRecord.DoRirekiKo;
					OwnerFrm.ActiveData.DoSeiban = wDRecord.DoSeiban;
					OwnerFrm.ActiveData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan));

					if (BackJITU0 > MainData.Balance) {
						OwnerFrm.ActiveData.OriginalUnitPrice = MainData.Balance;
						BackJITU0 = BackJITU0 - MainData.Balance;
					} else {
						OwnerFrm.ActiveData.OriginalUnitPrice = BackJITU0;
						BackJITU0 = 0;
					}

					// Each line is registered at once through the new-record save handler.
					OrderEntryForm.Instance.BitBtnTourokuClick_New(sender, e);
				}

				if (cSsMsg) {
					UiMessages.MsgS(MessageTranslator.TransMsg(39372));
				}
				if (SystemSettings.SearchFrmDousa == 0) {
					//個別	
					Close();
				}
				if (OwnerFrm.DPnlCale.Visible) {
					OwnerFrm.DPnlCale.Switch();
				}
				if (OwnerFrm.DPnl10Key.Visible) {
					OwnerFrm.DPnl10Key.Switch();
				}
			} else if (OwnerFrm == AllocationForm.Instance || OwnerFrm == AllocationForm2.Instance) {
				base.On_BtnTekiyou_Click(sender, e);
				string dum = "";
				// After the base apply, the owner's row goes through its IPORDER check using the
				// chosen row's order, and is then redisplayed.
				UserAccess.IPOrderValidatingChk(OwnerFrm.ActiveData, "IPORDER", MainData.POrder, ref dum, ref OwnerFrm.SearchedRc, false);
				OwnerFrm.ActiveDh.MeisaiHyouji();
			} else if(TextExtensions.In((Form)OwnerFrm, new Form[] {InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance} )) {
				// For rows with DoRirekiKo 2 and DoSeiban outside fbs_SeibanSet, the owner's HAct
				// storage is saved before the base apply and written back after it, so the apply
				// leaves it unchanged.
				string vatuhok = "";
				if (TextExtensions.isNotNull(((InputForm)OwnerFrm).HActDh)
						&& ((InputForm)OwnerFrm).HActDh.Database.DoRirekiKo == 2
						&& TextExtensions.NotIn(((InputForm)OwnerFrm).HActDh.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) {
					vatuhok = ((InputForm)OwnerFrm).HActDh.Database.Hokan;
				}
				base.On_BtnTekiyou_Click(sender, e);

				if (TextExtensions.isNotNull(((InputForm)OwnerFrm).HActDh)) {
					if (((InputForm)OwnerFrm).HActDh.Database.DoRirekiKo == 2
							&& TextExtensions.NotIn(((InputForm)OwnerFrm).HActDh.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) {
						((InputForm)OwnerFrm).HActDh.Database.Hokan = vatuhok;
					}
				    ((InputForm)OwnerFrm).HActDh.Grid.Select();
				}
			} else {
				base.On_BtnTekiyou_Click(sender, e);
			}
		}


		protected override void Dispose( bool disposing) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: a small toolbar LBar1 holding KousinHikiotosiBtn is added to the header
		/// panel, which docks left, and the form itself is named SSAct.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CarryOverForm));
			LBar1 = new StatefulToolStrip();
			KousinHikiotosiBtn = new MacroButton();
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
			LBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(LBar1);
			this.PnlHeader.Dock = System.Windows.Forms.DockStyle.Left;
			this.PnlHeader.Controls.SetChildIndex(LBar1, 0);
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
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// LBar1
			// 
			this.LBar1._AllUpOnClosing = false;
			this.LBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.LBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            KousinHikiotosiBtn});
			this.LBar1.Location = new System.Drawing.Point(765, 0);
			this.LBar1.Name = "TBar1";
			this.LBar1.Size = new System.Drawing.Size(60, 25);
			this.LBar1.TabIndex = 11;
			this.LBar1.Text = "tBar1";
			// 
			// KousinHikiotosiBtn
			// 
			this.KousinHikiotosiBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.KousinHikiotosiBtn.Image = ((System.Drawing.Image)(resources.GetObject("KousinHikiotosiBtn.Image")));
			this.KousinHikiotosiBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.KousinHikiotosiBtn.Name = "KousinHikiotosiBtn";
			this.KousinHikiotosiBtn.Size = new System.Drawing.Size(48, 22);
			this.KousinHikiotosiBtn.Text = MessageTranslator.TransMsg(34553);
			this.KousinHikiotosiBtn.ToolTipText = MessageTranslator.TransMsg(35412);
			this.KousinHikiotosiBtn.Click += new System.EventHandler(this.KousinHikiotosiBtn_Click);
			// 
			// SSAct
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SSAct";
			this.Text = "SSAct";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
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
			LBar1.ResumeLayout(false);
			LBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
