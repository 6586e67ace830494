/*
 * Runs an entry screen for allocation rows (MainDh, a HikiTable) under a header looked up by
 * PORDER and PEDA (SubDh, a SlipTable). Entering or validating those keys fills SubData from the
 * slip table and reloads MainDh filtered by the same pair. Adding copies selected header columns
 * into a new MainData row. Saving and deleting go through EachCheckUpdateRecord and
 * EachCheckDeleteRecord, which compare OrgHikiRc (the row before editing) with NewHikiRc and pass
 * both to SlipProcessor and AllocationManager. OrgHikiRc is refreshed on row enter and after
 * saves, and cleared for new rows, so those checks see the state of the current row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public partial class PurchaseEntryForm : DataEntryForm {
		/// <summary>
		/// Same pattern as SItemForm.FormType, which ClickInvoker.FormShow takes to open that form.
		/// </summary>
		public static Type FormType = typeof(PurchaseEntryForm);

		/// <summary>
		/// Created in the constructor and also handed to the base form as Lib.
		/// </summary>
		public PlainEntryForm FrmLib = null;
		/// <summary>
		/// Filled from MainData on row enter and after saves, from AllOrg in the update and delete
		/// checks, and cleared for new rows and on grid RowsAdded.
		/// </summary>
		public THikiRc OrgHikiRc;//既存時の使用材の入力内容保存用
		/// <summary>
		/// Taken at the start of EachCheckUpdateRecord and passed by ref to MentHiki; cleared
		/// before the delete-path MentSeibHiki call.
		/// </summary>
		public THikiRc NewHikiRc;

		/// <summary>
		/// Placeholders that Each_Load disposes and replaces with the panel controls bound to
		/// PORDER, PEDA and KBAN; if no such control exists, the placeholder stays and the key
		/// handlers attach to it.
		/// </summary>
		public EditDbControl EditPOrder = new EditDbControl();
		public EditDbControl EditPEda = new EditDbControl();
		public EditDbControl EditKBan = new EditDbControl();

		public static PurchaseEntryForm Current = null;

		/// <summary>
		/// Created lazily from SystemSettings on first use; EachCheckUpdateRecord builds its own
		/// processor from AppStartup.Network instead.
		/// </summary>
		private AlneNix.SlipProcessor slipProcessor;
		private AllocationManager allocationManager;

		/// <summary>
		/// The last PORDER and PEDA pair that c_Validating looked up. The empty string and -9 make
		/// the first validation with a PORDER entered run the lookup, unless PEDA is itself -9.
		/// </summary>
		string lastPOrder = "";
		int lastPEda = -9;
		//モード　0:手 1:自動
		public int HandMode {
			// Index 0 gives 0; any other index, including -1 when nothing is selected, gives 1.
			get {
				if (cbxHand.SelectedIndex == 0) {
					return 0;
				} else {
					return 1;
				}
			}
		}
		/// <summary>
		/// The FrmCnt switches are set before InitializeComponent: main and sub detail lists, tree
		/// view, navigation panel and action buttons on; tab control and side panels off.
		/// </summary>
		public PurchaseEntryForm() {
			#region 画面カスタマイズ用
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;

			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = true;
			FrmCnt.UseNaviPanel = true;
			FrmCnt.UseDousaBtn = true;

			FrmCnt.UseSeibanHyouji = true;//製番、通常の切り替え、実装済
			#endregion

			this.InitializeComponent();

			FrmLib = new PlainEntryForm();
			Lib = FrmLib;

		}
		/// <summary>
		/// Called with true when a new MainDh row starts editing, and with false after cancel or a
		/// MainDh commit.
		/// </summary>
		public override void SetBtnAndSkipFlg(bool sw) {
			base.SetBtnAndSkipFlg(sw);
		}

		/// <summary>
		/// SubDh is built on PnlNaviMeisai and given one empty row, so the header editors have a
		/// row to bind to before any order is looked up.
		/// </summary>
		public override void Each_Load(object sender, EventArgs e) {
			SetAllDh(ref SubDh, null, 1, null, FrmCnt.UseSubMei, PnlNaviMeisai);
			SubData = SubDh.Database;
			SubDh.SkipDataKoushinFlg = true;
			SubData.AddRow(true);
			BtnAdd00.ToolTipText = MessageTranslator.TransMsg(30791);
			//手自動数の変更処理
			for (int cc = MenuDataKanri.DropDownItems.Count - 1; cc >= 0; cc--) {
				// Walks backwards so each RemoveAt leaves the indexes still to visit unchanged;
				// the menu ends up empty.
				MenuDataKanri.DropDownItems.RemoveAt(cc);
			}

			#region 手自動切り替え用のコンポネート
			// The hand/auto combo box goes on the BarDousa toolbar, showing the first item's text.
			BarDousa.Items.Add(cbxHand);
			cbxHand.Text = cbxHand.Items[0].ToString();
			#endregion

			LblUeTitle.Text = MessageTranslator.TransMsg(30793);//"作業依頼書引当てヘッダ";
			// Each row added to the MainDh grid clears OrgHikiRc through Grid_RowsAdded.
			MainDh.Grid.RowsAdded += new DataGridViewRowsAddedEventHandler(Grid_RowsAdded);//未記入削除で使用していたようだが
																						 //削除した場合は単にクリアするだけのほうがよい。

			foreach (Control cj in PnlNaviMeisai.Controls) {
				// Every panel editor gets c_Validating. PORDER stays editable with a search
				// button; PEDA and KBAN are editable without one; all others become read-only.
				// SubDh.SetReadOnly then applies each choice.
				if (cj is EditDbControl) {
					EditDbControl c = (EditDbControl)cj;
					c.Validating += c_Validating;
					if (c._DataField == "PORDER") {
						c._ReadOnly = false;
						c._UseSearchBtn = true;
						EditPOrder.Dispose();
						EditPOrder = c;
					} else {
						c._ReadOnly = true;
						if (TextExtensions.In(c._DataField, "PEDA")) {
							c._ReadOnly = false;
							EditPEda.Dispose();
							EditPEda = c;
						}
						if (TextExtensions.In(c._DataField, "KBAN")) {
							c._ReadOnly = false;
							EditKBan.Dispose();
							EditKBan = c;
						}
						c._UseSearchBtn = false;
					}
					SubDh.SetReadOnly(ref c, c._ReadOnly);
				}
			}
			// A click on the PORDER editor runs its own search-button handler.
			EditPOrder.Click += EditPOrder_Click;

			// Return in any of these three editors runs the lookup in ec2_KeyDown; other keys are
			// forwarded to the PORDER editor's key handler.
			EditPOrder.EditDbEdt0.KeyDown += new KeyEventHandler(ec2_KeyDown);
			EditPEda.EditDbEdt0.KeyDown += new KeyEventHandler(ec2_KeyDown);
			EditKBan.EditDbEdt0.KeyDown += new KeyEventHandler(ec2_KeyDown);

			// Matches TX00_KeyDown, which clicks BtnAdd00 when KeySubBtn is pressed.
			SystemSettings.SetHint(BtnAdd00, SystemSettings.KeySubBtn);

			//ヘッダのナビボタンは非表示
			BarNaviPnl.Items.Remove(BtnFukushaNavi);

			//材料評価用のリンク
			BtnKoNavi.Click += btnZaiRan_Click;
		}

		public override void TX00_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// The header row is cleared before the base closing logic runs.
			SubDh.Database.Clear(null);
			base.TX00_FormClosing(sender, e);
		}



		//使用材入力画面の呼び出し
		private void btnZaiRan_Click(object sender, EventArgs e) {
			// SItemForm.Instance is used only after FormShow, so the child form is open before its
			// filter is set to DOSEIBAN 0 or 1 and the calling button is linked to it.
			ClickInvoker.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem, null);//作業依頼書の使用材
			SItemForm.Instance.andWhere = " h.DOSEIBAN in(0,1) ";
			SItemForm.Instance.BringToFront();//子画面を最前面に表示
			SItemForm.Instance.SetLinkedBtn(BtnKoNavi, this, true);//子画面に呼出元元のボタンを送る
		}



		/// <summary>
		/// Return with PORDER blank does nothing. Otherwise the WHERE clause is PORDER, then PEDA
		/// if given, then MainDh.WhereOrgStr joined with "and" if non-blank, then the order-by.
		/// With PORDER A1 and PEDA 2 it reads k.PORDER= plus A1 as returned by SqlHelper.MojiIns,
		/// then and k.PEDA=2.
		/// </summary>
		void ec2_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				string txt = "";
				string txt2 = "";
				if (TextExtensions.isNotNull(EditPOrder._StrVal)) {
					txt = " k.PORDER=" + SqlHelper.MojiIns(EditPOrder._StrVal);
				} else {
					return;
				}
				if (TextExtensions.isNotNull(EditPEda._StrVal)) {
					txt2 = " and k.PEDA=" + EditPEda._IntVal.ToString();
				}
				string andWhere = "";
				if (TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim())) {
					andWhere = " and " + MainDh.WhereOrgStr;
				}
				string sql = MainDh.SelectActStr + MainDh.FromActStr + " where " + txt + txt2 + " " + andWhere + MainDh.OrderByActStr;
				MainDh.GetData(sql, true);
			} else {
				EditPOrder.On_tBx0_KeyDown(sender, e);
			}

		}

		//品番条件での検索。
		void EditPOrder_Click(object sender, EventArgs e) {
			EditPOrder.On_btn0_Click(sender, e);
		}

		/// <summary>
		/// Skipped while StartEvent is false; otherwise the entered row is saved as the pre-edit
		/// state.
		/// </summary>
		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e) {
			if (!ActiveDh.StartEvent) return;//ﾌｫｰﾑ立ち上げ時に呼出されるので実対象外
			OrgHikiRc = ((HikiTable)MainData).All;
		}


		//作業指示書Noの検索ボタン
		void c_Validating(object sender, CancelEventArgs e) {
			// Runs for every panel editor, but does nothing while PORDER is blank. A blank PEDA is
			// queried as 0.
			if (TextExtensions.isNull(EditPOrder._StrVal)) return;
			if (sender is EditDbControl) {
				EditDbControl c = (EditDbControl)sender;
				string tWKIND = "0";
				if (TextExtensions.isNotNull(EditPEda._StrVal)) {
					tWKIND = EditPEda._IntVal.ToString();
				}
				// The slip query and MainDh reload run only when the PORDER/PEDA pair differs from
				// the last one looked up, so leaving other editors with the same keys reloads
				// nothing.
				if (lastPOrder != EditPOrder._StrVal
					|| lastPEda != EditPEda._IntVal) {
					//validatingの呼出でX,Yが同じ場合でも呼出されるので排除していたことがあったが
					//現在は大丈夫のようだ（平成26年４月２４日）
					lastPOrder = EditPOrder._StrVal;
					lastPEda = EditPEda._IntVal;
					//作業依頼書番号JDESCが入っているかもしれない、入っていなければ、品番を求める
					SlipTable tds = new SlipTable();
					// GetSQL returns true when a slip row matches; then every SubData column that
					// the result also has is copied over.
					if (tds.GetSQL(SubDh.SelectActStr + SubDh.FromActStr + " where s.PORDER=" + SqlHelper.MojiIns(EditPOrder._StrVal) + " and PEDA=" + tWKIND)) {
						foreach (DataColumn dc in SubData.Table.Columns) {
							if (tds.Table.Columns.Contains(dc.ColumnName)) {
								SubData.SetVal(dc.ColumnName, tds.GetVal(dc.ColumnName));
							}
						}
						// Shows a message when the recorded actual quantity has reached or passed
						// the key volume.
						if (tds.ActualQuantity >= tds.KeyVolume) {
							UiMessages.MsgS(MessageTranslator.TransMsg(30800));
						}
					} else {
						foreach (Control cx in PnlNaviMeisai.Controls) {
							if (cx is EditDbControl) {
								EditDbControl c1 = (EditDbControl)cx;
								// With no matching slip, every header editor except PORDER and
								// PEDA is emptied, so values from an earlier order do not remain.
								if (TextExtensions.NotIn(c1._DataField, "PORDER,PEDA")) {
									c1._StrVal = "";
								}
							}
						}
					}
					string where = " k.PORDER=" + SqlHelper.MojiIns(EditPOrder._StrVal) + " and k.PEDA=" + tWKIND;
					// MainDh is filtered by the same pair whether or not the slip was found.
					MainDh.GetSiboriData(where, "", true);


					// Focus returns to the editor that was validated.
					c.SetFocus();
				}
			}
		}

		private void cbxTe_SelectedIndexChanged(object sender, EventArgs e) {
			// Only shows a message for each choice; HandMode reads the selected index directly
			// when a row is added.
			if (cbxHand.SelectedIndex == 1) {
				UiMessages.MsgS(MessageTranslator.TransMsg(30768));//"自動では実行できません。
				return;
			}
			UiMessages.MsgS(MessageTranslator.TransMsg(30770));
		}

		#region 明細を使用する場合のボタンクリック

		public override void Dh_Copy_Click(object sender, EventArgs e) {
			base.Dh_Copy_Click(sender, e);
			// After a copy into MainDh that produced an added row, the form enters edit mode and
			// focuses the CODE field.
			if (ActiveData.DbState == DataRowState.Added && GetDh(sender) == MainDh) {
				SetBtnAndSkipFlg(true);
				MainDh.MeisaiHyouji();
				MainDh.MeisaiFocus("CODE");
			}
		}


		public override void Dh_Add_Click(object sender, EventArgs e) {

			// Add on MainDh goes through On_BtnAdd_Click; other lists use the base behavior.
			if (GetDh(sender) != MainDh) {
				base.Dh_Add_Click(sender, e);
			} else {
				On_BtnAdd_Click(sender, e);
			}
		}
		public override void On_BtnAdd_Click(object sender, EventArgs e) {
			// If MainData has a POrder and the user confirms, the current row is copied. If the
			// user declines, or there is no POrder, the new-row path below runs instead.
			if (!TextExtensions.isNull(MainData.POrder)
				&& UiMessages.MsgDlg(MessageTranslator.TransMsg(30803) + "\r\n"
							+ MessageTranslator.TransMsg(30804) + "\r\n"
							+ MessageTranslator.TransMsg(30805))) {
				MainDh.On_nvCopy_Click(sender, e);
			} else {
				// A new row needs a header order; without SubData.POrder only a message is shown.
				if (TextExtensions.isNull(SubData.POrder)) {
					UiMessages.MsgS(MessageTranslator.TransMsg(30806) + "\r\n"
							+ MessageTranslator.TransMsg(30807) + "\r\n"
							+ MessageTranslator.TransMsg(30804));
					return;
				}
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30808))) {
					if (ActiveDh != MainDh) {
						TabCntMain.SelectedTab = TabMain;
					}
					MainDh.On_nvAdd_Click(BtnAdd00, null);
					foreach (DataColumn dc in MainData.Table.Columns) {
						if (SubData.Table.Columns.Contains(dc.ColumnName)) {


							// Only these ten columns are copied, and only when both tables have
							// them.
							if (TextExtensions.In(dc.ColumnName, "PORDER",
															"PEDA",
															"WCODE",
															"OPT",
															"KVOL",
															"PDATE",
															"NDATE",
															"HVOL",
															"DDATE",
															"PSUMI")) {
								MainData.SetVal(dc.ColumnName, SubData.GetVal(dc.ColumnName));
							}
						}
					}
					// The new HID is the table's maximum plus one: with a maximum of 57 the row
					// gets 58.
					MainData.HID = SqlHelper.RestMaxID_fromTbl(AppStartup.HikiTbl) + 1;
					MainData.OyaCode = SubData.Code;
					MainData.Hand = HandMode;
					// Cleared so the update check treats the row as having no earlier state.
					OrgHikiRc.Clear();

				}
			}
			// Runs after either branch; if the user declined every dialog, no row was added and
			// nothing changes.
			if (ActiveData.DbState == DataRowState.Added) {
				SetBtnAndSkipFlg(true);
				MainDh.MeisaiHyouji();
				MainDh.MeisaiFocus("CODE");
				base.On_BtnAdd_Click(sender, e);
			}
		}


		public override void Dh_Cancel_Click(object sender, EventArgs e) {

			if (GetDh(sender) != MainDh) {
				base.Dh_Cancel_Click(sender, e);
			} else {
				On_BtnCancel_Click(sender, e);
			}
		}
		public override void On_BtnCancel_Click(object sender, EventArgs e) {
			ActiveDh.On_nvCancel_Click(sender, e);

			// Leaves edit mode after the active list cancels.
			SetBtnAndSkipFlg(false);
		}
		public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
			// Any MainDh commit leaves edit mode. After saving an existing row, MainDh is reloaded
			// when the update check set NeedSaihyoujiFlg and TextReadWrite is off.
			if (Dh == MainDh) {
				SetBtnAndSkipFlg(false);
			}

			if (Dh == MainDh
				&& !NewRecord
				&& MasterChecker.NeedSaihyoujiFlg
				&& !AppGlobals.TextReadWrite) {
				MainDh.GetSiboriData(true);//残数保存等の場合の再表示
			}

		}

		public override void Dh_Put_Click(object sender, EventArgs e) {
			if (GetDh(sender) != MainDh) {
				base.Dh_Put_Click(sender, e);
				// After another list saves, the MainData row is snapshotted again.
				OrgHikiRc = ((HikiTable)MainData).All;
			} else {
				On_BtnTouroku_Click(sender, e);
			}
		}

		public override void On_BtnTouroku_Click(object sender, EventArgs e) {
			// With input errors pending, the user may cancel the edit; either way nothing is
			// saved.
			if (ActiveDh.Database.Err_Have) {//入力チェックエラーが発生していたら
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou)) {
					ActiveDh.On_nvCancel_Click(null, null);
				}
				return;
			}
			if (!this.Validate()) return;//次の更新処理のcase文で、TabIndex順でChangedを読んでいるので
			//ここで検証しておかないと、一つ前にしか更新できなくなる
			//ここでチェックするとheaderのChangedフラグが立つ
			MainDh.On_nvPut_Click(sender, e);
			// The saved row becomes the new pre-edit state for the next change.
			OrgHikiRc = ((HikiTable)MainData).All;
		}


		#endregion


		#region ボタンクリック

		public override void TX00_KeyDown(object sender, KeyEventArgs e) {

			// The grid gets the key first; then KeyPost saves, KeySubBtn adds, and all other keys
			// go to the base handler.
			if (TextExtensions.isNotNull(ActiveDh.Grid) && UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode)) { return; }
			if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost)) {
				ClickInvoker.ClickV(BtnTouroku00, ref e);
			} else if (e.KeyCode == SystemSettings.KeySubBtn) {
				ClickInvoker.ClickV(BtnAdd00, ref e);
			} else {
				base.TX00_KeyDown(sender, e);
			}
		}

		#endregion

		public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
			// Only HikiTbl rows are checked here; for other tables null is returned. Missing
			// processor, SubData or ActiveDh are filled in before CheckHiki runs.
			if (AllData.tName == AppStartup.HikiTbl) {
				if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
				if (SubData == null) SubData = new SlipTable();
				if (ActiveDh == null) ActiveDh = MainDh;

				return slipProcessor.CheckHiki(AllData, (SlipTable)SubData, FName, FVal, ref ErrStr, ActiveDh.IsAfterCopy, false);
			} else {
				return null;
			}
		}

		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode) {

			//最初に消しておいたほうが良い。
			MasterChecker.NeedSaihyoujiFlg = false;
			Dh.Database.WAtrn = 0;
			NewHikiRc = ((HikiTable)Dh.Database).All;//このあとマスタ補完したりするし、旧DBの場合使用していないフィールド名だったりして、あとで使えなくなる
			// Locks both the parent code and the row's code before any checks or writes.
			SqlHelper.LockWithCodes(new string[] { NewHikiRc.OyaCode, NewHikiRc.Code });
			string sike = "";
			// With Singouki on, a non-empty BDATE on the slip later blocks changes to CODE, HOKAN
			// or KVOL.
			if (AppStartup.Opt.Singouki) {
				sike = SqlHelper.GetStr("Select BDATE from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEWStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.WCode));
			}
			if (!NewRecord) {
				// An existing row must have its original values, which become OrgHikiRc; without
				// them the save exits.
				if (Dh.Database.HaveOrgRow) {
					OrgHikiRc = ((HikiTable)Dh.Database).AllOrg;
				} else {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(40335));//既存データで、orgのｄｔがありません
				}
			} else {
				OrgHikiRc.Clear();
			}
			//新規の場合は引当実績が0以下であることが保障されている。変更の場合は、画面上エラーになっている（DGVでの引当実績二行目より前にエラー発生で、編集中止）
			if (Dh.Database.Changed("CODE")) {//コードは必ず既存行で
				if (Dh.Database.ActualQuantity > 0) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(42336));//作業実績のある工程順番号変更
				}

				if (TextExtensions.isNotNull(Dh.Database.iPOrder)) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(42337));//仕掛引落し処理済
				}

				if (Dh.Database.PickVol > 0) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(42338));//引当を先に解除して下さい
				}
			}
			AlneNix.SlipProcessor mt;
			if (AppStartup.Opt.Singouki && TextExtensions.isNotNull(sike)) {
				if (Dh.Database.Changed("CODE") || Dh.Database.Changed("HOKAN") || Dh.Database.Changed("KVOL")) {
					string msg = MessageTranslator.TransMsg(46571);//"（仕入れ価格が自動更新できません）";
					if (NewRecord) {
						msg = MessageTranslator.TransMsg(46572) + "\r\n" + msg;//この使用材登録設定は、テーブルの引当フィールドに自動設定されます
					} else {
						msg = MessageTranslator.TransMsg(46573) + "\r\n" + msg;//この設定は、変更できません
					}
					AppStartup.Err.Exit(msg);
				}
			}

			// The save is cancelled when ClickInvoker.CheckPBumo fails for MainDh.
			if (Dh == MainDh && !ClickInvoker.CheckPBumo()) {
				Err.CancelProc(MessageTranslator.TransMsg(29786));//事前処理で工程部門チェックのデータがあったため、更新中止
			}

			#region 作業指示書履歴であれば
			// This branch runs only when the slip's DORIREKIOYA is 2 and the row's DoRirekiKo is
			// 1.
			if (SqlHelper.GetInt("select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString()) == 2
				&& Dh.Database.DoRirekiKo == 1) {

				if (Dh.Database.IPOrderChanged() || Dh.Database.Changed("KVOL")) {
					if (Dh.Database.ActualQuantity > 0 && Dh.Database.IPOrderChanged()) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(35430));//実作業のある工程順番号を変更することはできません。
					}
					if (Dh.Database.ActualQuantity > 0 && Dh.Database.Changed("KVOL")) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(35429));//実績のある引当数量を変更することはできません。
					}
					ClickInvoker.MentRireHikiateVol(Dh, true, false);
					if (Dh.Database.Changed("KVOL")) {
						// The original KVOL is compared with the new key volume to rebalance
						// sibling rows.
						decimal z = UiMessages.ConvD(Dh.Database.OrgVal("KVOL", null));
						if (z > Dh.Database.KeyVolume) {
							// When KVOL falls, for example from 10 to 7, a row for the 3 removed
							// is inserted with iPOrder, iEda, iBun and fromPS cleared and a HID
							// from CommonLib.GetMaxID.
							decimal kvol = z - Dh.Database.KeyVolume;
							THikiRc hr = ((HikiTable)Dh.Database).All;
							hr.iPOrder = "";
							hr.iEda = 0;
							hr.iBun = 0;
							hr.fromPS = "";
							hr.KVol = kvol;
							hr.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
							((HikiTable)Dh.Database).Insert(hr, TDMode.New, true, false, false);

							MasterChecker.NeedSaihyoujiFlg = true;
						} else if (Dh.Database.KeyVolume > z) {
							// When KVOL rises, the extra is taken from other rows with the same
							// PORDER, PEDA and CODE and no IPORDER, newest HID first, skipping the
							// row being saved.
							decimal kvol = Dh.Database.KeyVolume - z;
							HikiTable drr = new HikiTable();
							if (drr.GetSQL("Select HID,KVOL from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA=" + Dh.Database.ProcessBranch.ToString() +
											" and CODE=" + SqlHelper.MojiIns(Dh.Database.Code) + " and " + SqlHelper.IsNull("IPORDER", false) + " order by HID desc")) {
								// A row whose KVOL fits within the remainder is deleted; otherwise
								// its KVOL is lowered by the remainder. With remainder 4 and rows
								// of 3 then 5, the first is deleted (remainder 1) and the second
								// drops to 4; the remainder is then -4, so the loop stops.
								do {
									if (Dh.Database.HID != drr.HID) {
										if (kvol >= drr.KeyVolume) {
											SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + drr.HID.ToString());
											kvol -= drr.KeyVolume;
										} else {
											SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL=KVOL-" + SqlHelper.KakkoF(kvol) + SqlHelper.SetInputDate(false) + " where HID=" + drr.HID.ToString());
											kvol -= drr.KeyVolume;
										}
									}
								} while (drr.Next() && kvol > 0);
							}
							MasterChecker.NeedSaihyoujiFlg = true;
						}
					}
				}
			}
			#endregion

			mt = new AlneNix.SlipProcessor(AppStartup.Network);
			// Saving is refused when the item's NOKANRI for this CODE and BUMO is 9.
			if (SqlHelper.GetInt("select NOKANRI from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(Dh.Database.Code) + " and BUMO=" + SqlHelper.MojiIns(Dh.Database.Bumo)) == 9) {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(36036) + "\r\n"
							+ MessageTranslator.TransMsg(36067));
			}
			// MentHiki gets the pre-edit state in OrgHikiRc and may update NewHikiRc through the
			// ref parameter.
			mt.MentHiki(Dh.Database, null, OrgHikiRc, ref NewHikiRc);

			// Only rows with a non-zero DoSeiban go through MentSeibHiki; its reload request
			// counts only when TextReadWrite is off.
			if (TextExtensions.NotIn(NewHikiRc.DoSeiban, 0)) {
				if (allocationManager == null) allocationManager = new AllocationManager(SystemSettings);

				allocationManager.MentSeibHiki((HikiTable)Dh.Database, OrgHikiRc, NewHikiRc, out bool needSaihyouji, true);
				if (!AppGlobals.TextReadWrite & needSaihyouji) {
					MasterChecker.NeedSaihyoujiFlg = true;
				}

			}
			// Ends the same way as EachCheckDeleteRecord.
			SharedState.ErrF.Return(null);

		}
		public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel) {
			// Runs for an existing row whose original KVol and picked volume both exceed the new
			// positive key volume: original 10, picked 8, new 5 triggers it; a new value of 0 does
			// not.
			if (!NewRecord && OrgHikiRc.KVol > Dh.Database.KeyVolume && OrgHikiRc.PickVol > Dh.Database.KeyVolume && Dh.Database.KeyVolume > 0) {
				if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
				slipProcessor.CheckPickPActByHikiKVolMinus(OrgHikiRc.POrder, OrgHikiRc.PEda);
			}
		}



		public override void EachCheckDeleteRecord(DataHouseControl Dh) {
			// Deleting needs the original values; otherwise the delete exits.
			if (Dh.Database.HaveOrgRow) {
				OrgHikiRc = ((HikiTable)Dh.Database).AllOrg;
			} else {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35979));//"既存データで、orgのｄｔがありません"
			}

			if (Dh == MainDh && !ClickInvoker.CheckPBumo()) {
				Err.Exit(MessageTranslator.TransMsg(29786));//事前処理で工程部門チェックのデータがあったため、更新中止
			}

			new ActTable();

			//引当済みの場合、出庫後の最初の工程が終わるまでは引当解除しても伝票は消えずに実績数は0になる。
			//工程の序歴のように意図しない日付はないはず。
			//2010/04/14 消してはいけないように変更
			if (Dh.Database.ActualQuantity > 0) {
				// Actual quantity above zero pools an error rather than exiting at once.
				AppStartup.Err.Pool(MessageTranslator.TransMsg(30809), MessageTranslator.TransMsg(30810));
			}


			// Picked stock on the original row is passed to CheckDelPickByDelHiki.
			if (OrgHikiRc.PickVol > 0) {
				if (slipProcessor == null) slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
				slipProcessor.CheckDelPickByDelHiki(OrgHikiRc, null, false);
			}

			SqlHelper.LockWithCodes(new string[] { Dh.Database.OyaCode, Dh.Database.Code });//品番構成　品番構成との連動
			#region 製番引当で作成した、他所使用
			// NewHikiRc is cleared first, so MentSeibHiki gets an empty new state for the deleted
			// row.
			if (TextExtensions.NotIn(Dh.Database.DoSeiban, 0)) {
				if (allocationManager == null) allocationManager = new AllocationManager(SystemSettings);
				NewHikiRc.Clear();
				allocationManager.MentSeibHiki((HikiTable)Dh.Database, OrgHikiRc, NewHikiRc, out bool smt, true);
			}
			#endregion
			//製番品の場合手配処理をしてないので
			TItemMemoryRc rc = default(TItemMemoryRc);
			// The parent item's record is read by OyaCode; a DoRirekiOya of 2 on it, together with
			// an iPOrder on this row, pools another error.
			SqlHelper.GetItemRc(Dh.Database.OyaCode, "", ref rc, "", true);
			if (rc.DoRirekiOya == 2
				&& TextExtensions.isNotNull(Dh.Database.iPOrder)
				&& TextExtensions.isNotNull(Dh.Database.iPOrder)) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(39891), MessageTranslator.TransMsg(39892));
			}

			SharedState.ErrF.Return(null);
		}


		/// <summary>
		/// //明細部が未入力で消されたときの対策
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			//明細部のグリッドにforeachは回らなかった
			OrgHikiRc.Clear();
		}
		#region 網掛け条件式の作成
		/// <summary>
		/// Builds the shading filter text. Each visible, checked user button from 1 to 20 adds the
		/// condition stored in the matching MySelect setting; any checked Des button then passes
		/// the text through DesNameFilter. Returns an empty string when nothing applies.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh) {
			string txt = "";
			//解析用
			void appendCondition(string s) {
				// Each CutStr call takes the next piece off s, so the four calls read branch,
				// field, operator and value in that order.
				string BunKi = UiMessages.CutStr(ref s);
				string tKoumoku = UiMessages.CutStr(ref s);
				string Okr = UiMessages.CutStr(ref s);
				string Value = UiMessages.CutStr(ref s);
				// When the field maps to itself and matches either of two translated labels, it is
				// replaced by both labels joined by a line break.
				if (Dh.GetFieldFromGrid(tKoumoku) == tKoumoku) {
					if (tKoumoku == MessageTranslator.TransMsg(1741) || tKoumoku == MessageTranslator.TransMsg(13968)) {//H列
						tKoumoku = MessageTranslator.TransMsg(1741) + "\r\n" + MessageTranslator.TransMsg(13968);
					}
				}
				// A condition is added only when branch, field and value are all non-empty; the
				// And button decides how it joins the existing text.
				if (BunKi != "" && tKoumoku != "" && Value != "") {//CC77ではBunKiは省略できなくしていた。
					bool first = true;
					string ope2 = ActiveDh.MakeOpeStr(Value);
					ActiveDh.MakeSQLAut(null, ref txt, ActiveDh.SearchPanel.BtnAnd.Checked, "", tKoumoku, Okr, ope2, "", ref first, true);
				}
			}

			if (Dh.BtnUser1.Visible && Dh.BtnUser1.Checked) {
				appendCondition(SystemSettings.MySelect1);
			}
			if (Dh.BtnUser2.Visible && Dh.BtnUser2.Checked) {
				appendCondition(SystemSettings.MySelect2);
			}
			if (Dh.BtnUser3.Visible && Dh.BtnUser3.Checked) {
				appendCondition(SystemSettings.MySelect3);
			}
			if (Dh.BtnUser4.Visible && Dh.BtnUser4.Checked) {
				appendCondition(SystemSettings.MySelect4);
			}
			if (Dh.BtnUser5.Visible && Dh.BtnUser5.Checked) {
				appendCondition(SystemSettings.MySelect5);
			}
			if (Dh.BtnUser6.Visible && Dh.BtnUser6.Checked) {
				appendCondition(SystemSettings.MySelect6);
			}
			if (Dh.BtnUser7.Visible && Dh.BtnUser7.Checked) {
				appendCondition(SystemSettings.MySelect7);
			}
			if (Dh.BtnUser8.Visible && Dh.BtnUser8.Checked) {
				appendCondition(SystemSettings.MySelect8);
			}
			if (Dh.BtnUser9.Visible && Dh.BtnUser9.Checked) {
				appendCondition(SystemSettings.MySelect9);
			}
			if (Dh.BtnUser10.Visible && Dh.BtnUser10.Checked) {
				appendCondition(SystemSettings.MySelect10);
			}
			if (Dh.BtnUser11.Visible && Dh.BtnUser11.Checked) {
				appendCondition(SystemSettings.MySelect11);
			}
			if (Dh.BtnUser12.Visible && Dh.BtnUser12.Checked) {
				appendCondition(SystemSettings.MySelect12);
			}
			if (Dh.BtnUser13.Visible && Dh.BtnUser13.Checked) {
				appendCondition(SystemSettings.MySelect13);
			}
			if (Dh.BtnUser14.Visible && Dh.BtnUser14.Checked) {
				appendCondition(SystemSettings.MySelect14);
			}
			if (Dh.BtnUser15.Visible && Dh.BtnUser15.Checked) {
				appendCondition(SystemSettings.MySelect15);
			}
			if (Dh.BtnUser16.Visible && Dh.BtnUser16.Checked) {
				appendCondition(SystemSettings.MySelect16);
			}
			if (Dh.BtnUser17.Visible && Dh.BtnUser17.Checked) {
				appendCondition(SystemSettings.MySelect17);
			}
			if (Dh.BtnUser18.Visible && Dh.BtnUser18.Checked) {
				appendCondition(SystemSettings.MySelect18);
			}
			if (Dh.BtnUser19.Visible && Dh.BtnUser19.Checked) {
				appendCondition(SystemSettings.MySelect19);
			}
			if (Dh.BtnUser20.Visible && Dh.BtnUser20.Checked) {
				appendCondition(SystemSettings.MySelect20);
			}

			if (Dh.BtnDesKansei.Checked || Dh.BtnDesKout.Checked || Dh.BtnDesShousai.Checked
				|| Dh.BtnDesGai.Checked || Dh.BtnDesHatu.Checked
				|| Dh.BtnDesShikyu.Checked) {
				txt = DesNameFilter(Dh, txt);
			}
			return txt;
		}

		#endregion


		public override void On_DebBtn_Click(object sender, EventArgs e) {

		}




	}
}
