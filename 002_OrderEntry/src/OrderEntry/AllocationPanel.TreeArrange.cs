/*
 * Handles the save and delete hooks of an allocation slip form, plus tree-based editing of
 * allocations. After an update it shows warnings, closes or deletes slips left at zero and
 * recalculates project allocation through AllocationManager. Before a delete it locks rows,
 * reverses allocation and closes the slip. Several fields carry state from one hook to the next:
 * isReadOnlyMode is set in EachCheckAfterUpdate and read in EachCheckAfterCommit, isInitialized
 * records whether allocation or close calls reported a change and gates AskRedisplay, and
 * runCounter at -1 silences that prompt. The text of noColorItem, set by SelectHeaderMode or
 * SelectDetailMode, decides whether OnTreeArrangeClick removes an allocation from the order tree
 * or adds one from the detail tree, whose node images MarkTreeDifferences assigns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public partial class AllocationPanel: DataEntryForm {

		///比較チェック・更新後チェック直後
		///
		///<ext:par Name="Dh">更新後のデータ行オブジェクト</ext:par>
		///<ext:par Name="NewRecord" Type="Param">新規入力の場合　true</ext:par>
		///<ext:par Name="Cancel" Type="InOut">処理を中断する場合　true</ext:par>
		public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel) {
			// For a new slip, Ment_Hikiate compares the original and new records and only reports
			// whether a warning is due; the warning is shown but never sets Cancel.
			if (isNewSlip) {
				string message;
				bool needsWarning;
				Ment_Hikiate(OrgSlipRc, NewSlipRc, false, out message, out needsWarning);
				if (needsWarning) {
					UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47078));
				}
			}
			else if (TextExtensions.In(NewSlipRc.DoSeiban, new int[]{ 2}) && NewSlipRc.KVol > OrgSlipRc.KVol && TextExtensions.isNotNull(NewSlipRc.Seiban) && SqlHelper.GetSeibHku(NewSlipRc.Code, NewSlipRc.Bumo) == 1) {
				// For an existing slip, the warning appears only when DoSeiban is 2, KVol grew, a
				// Seiban is set and GetSeibHku returns 1; e.g. KVol going from 5 to 8 warns, while
				// 8 to 5 does not.
				UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47079));
			}
			// Reset on every update and set back to true only when the zero slip is deleted below;
			// EachCheckAfterCommit uses it to decide whether MainDh reloads its data.
			isReadOnlyMode = false;
			if (Cancel == false) {
				// Close processing runs only for a DoSeiban 1 head row (BatchNumber 0) whose
				// KeyVolume is now 0, and it acts on OrgSlipRc, the record as it was before the
				// edit.
				if (Dh.Database.DoSeiban == 1 && Dh.Database.KeyVolume == 0 && Dh.Database.BatchNumber == 0) {
					CloseProcessor.CloseShori(OrgSlipRc, false, false, true, false, new TSlipRc(), false, false, false, true, false);
				}
				// The delete uses the exact POrder, ProcessBranch and BatchNumber key, so only
				// this row is removed.
				if (SqlHelper.IsDelZeroSlip(Dh.Database, true)) {
					SqlHelper.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(Dh.Database.POrder, Dh.Database.ProcessBranch, Dh.Database.BatchNumber, ""));
					if (Dh.Database.BatchNumber > 0) {
						// When the deleted row was a split row (BatchNumber > 0) and no row of the
						// order with KBAN>0 and KVOL>0 is left, the head row (batch 0) gets JCODE
						// cleared and its input date set; e.g. deleting batch 2 while batch 1 has
						// KVOL 0 gives a count of 0 and triggers the update.
						if (SqlHelper.GetInt("select count(*) from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch, "") + " and KBAN>0 and KVOL>0") == 0) {
							SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set JCODE=" + SqlHelper.QuoteValue("") + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKStr(Dh.Database.POrder, Dh.Database.ProcessBranch, 0, ""));
						}
					}
					isReadOnlyMode = true;
				}
			}
			// Project allocation is recalculated only when the edit was not cancelled and
			// dataChanged is set.
			if (Cancel == false && dataChanged) {
				try {
					// StartAbs is paired with StopAbs in the finally block, so the counter display
					// stops even if the allocation work throws.
					AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(36643));
					if (AllocationHandler == null) {
						AllocationHandler = new AllocationManager(SystemSettings);
					}
					// MentRcList lives on the shared handler, so it is cleared before this single
					// entry is added.
					AllocationHandler.MentRcList.Clear();
					int jobBranch = 0;
					// JEDA is read from the project row with RBAN=0 for this seiban, branch and
					// order, and it is used both as the list entry's JEda and as the jobBranch
					// argument.
					jobBranch = SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, "") + " and RBAN=0 and PORDER=" + SqlHelper.QuoteValue(Dh.Database.POrder));
					// The mode starts at 40, becomes 20 when the quantity changed, and becomes 30
					// when the quantity is now 0 and GetSeibHku is 0; the later test overrides the
					// earlier one, so KVol 10 → 0 with GetSeibHku 0 gives 30, not 20.
					int mentMode = 40;
					if (Dh.Database.KeyVolume != OrgSlipRc.KVol) {
						mentMode = 20;
					}
					AllocationManager.TMentRc mentRc;
					mentRc = new AllocationManager.TMentRc();
					mentRc.Seiban = Dh.Database.Seiban;
					mentRc.BEda = Dh.Database.BEda;
					mentRc.JEda = UiMessages.ConvI(jobBranch);
					AllocationHandler.MentRcList.Add(mentRc);
					if (Dh.Database.KeyVolume == 0 && SqlHelper.GetSeibHku(Dh.Database.Code, Dh.Database.Bumo) == 0) {
						mentMode = 30;
					}
					// Both the old quantity (OrgSlipRc.KVol) and the new one (KeyVolume) are
					// passed along with the chosen mode.
					AllocationHandler.MentProjBySlip(Dh.Database.Seiban, Dh.Database.BEda, jobBranch, mentMode, true, AllocationHandler.MentRcList, OrgSlipRc.KVol, Dh.Database.KeyVolume);
				}
				finally {
					AppStartup.Counter.StopAbs();
				}
			}
			// Only a new record whose DoRirekiOya is 2 runs DenpGenryouHikiate on a fresh
			// SlipProcessor, and only when the Rireki option and the JizenHikiateMakeSlip setting
			// are both on.
			if (AppStartup.Opt.Rireki && Cancel == false && NewRecord && Dh.Database.DoRirekiOya == 2 && SystemSettings.JizenHikiateMakeSlip) {
				SlipProcessor processor = new SlipProcessor(SystemSettings);
				processor.DenpGenryouHikiate();
			}
		}

		/// 削除処理中チェック
		/// 
		/// <param name="Dh">削除対象の伝票データ行オブジェクト</param>
		public override void EachCheckDeleteRecord(DataHouseControl Dh) {
			// Without an original row there is nothing to reverse, so the delete exits; otherwise
			// OrgSlipRc is taken from AllOrg and every later step uses it.
			if (Dh.Database.HaveOrgRow) {
				OrgSlipRc = ((SlipTable)Dh.Database).AllOrg;
			}
			else {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35979));
			}
			// Slips whose PSumi is in cPSumiSet, or that have actual quantity (TJitu > 0), get
			// pooled error messages before ErrF.Return is called.
			if (TextExtensions.In(OrgSlipRc.PSumi, AppGlobals.cPSumiSet) || OrgSlipRc.TJitu > 0) {
				AppStartup.Err.Pool(MessageTranslator.TransMsg(36769) + "\r\n" + MessageTranslator.TransMsg(36770));
			}
			SharedState.ErrF.Return();
			if (ClickInvoker.CheckPBumo() == false) {
				Err.Exit(MessageTranslator.TransMsg(29786));
			}
			// The user is asked to confirm only when the project option is on, GetSeibHku is 0,
			// there is no actual quantity, the seiban's HLEVEL is 3 and at least one project row
			// exists for this order. Because && short-circuits, the queries and the dialog run
			// only as far as the earlier tests pass, and declining exits.
			if (AppStartup.Opt.Proj && SqlHelper.GetSeibHku(Dh.Database.Code, Dh.Database.Bumo) == 0 && Dh.Database.ActualQuantity == 0 && SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, "")) == 3 && 0 < SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, "") + " and " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch, "")) && UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47085) + "\r\n" + MessageTranslator.TransMsg(47081) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47082) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47083)) == false) {
				Err.Exit(MessageTranslator.TransMsg(29786));
			}
			// For a seiban head row whose DoSeiban is in fbs_SeibanSet, all rows of the order are
			// locked and MentSeibAllPOrder runs with the new quantity set to the actual TJitu;
			// e.g. KVol 10 with TJitu 3 is treated as a reduction to 3.
			if (TextExtensions.isNotNull(Dh.Database.Seiban) && Dh.Database.BatchNumber == 0) {
				if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) {
					SqlHelper.LockWithPOrderAll(Dh.Database.POrder, Dh.Database.ProcessBranch, true);
					if (AllocationHandler == null) {
						AllocationHandler = new AllocationManager(SystemSettings);
					}
					TSlipRc newSlip = OrgSlipRc;
					newSlip.KVol = OrgSlipRc.TJitu;
					string message = "";
					isInitialized = AllocationHandler.MentSeibAllPOrder(OrgSlipRc, newSlip, null, ref message, false, true, false, false, true, true);
				}
			}
			else {
				// Rows without a seiban, or split rows (BatchNumber not 0), lock through
				// LockWithHiki by code and order instead.
				SqlHelper.LockWithHiki(Dh.Database.Code, Dh.Database.POrder, Dh.Database.ProcessBranch);
			}
			CheckSlipExists();
			if (CloseProcessor == null) {
				CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
			}
			// The |= keeps isInitialized true if MentSeibAllPOrder already set it, so CloseShori's
			// result alone cannot clear it.
			isInitialized |= CloseProcessor.CloseShori(OrgSlipRc, false, true, true, false, new TSlipRc(), false, false, false, true, true);
			// Only process rows (KBan not 0) are checked with MentKouteiMoto in Del mode.
			if (OrgSlipRc.KBan != 0) {
				// Prompts only when writing is enabled, prompting has not been switched off (runCounter
				// >= 0) and MentKouteiMoto reports a change.
				if (AppGlobals.TextReadWrite == false && CloseProcessor.MentKouteiMoto(OrgSlipRc, new TSlipRc(), TDMode.Del) && runCounter >= 0 && OrgSlipRc.KBan != 0) {
					AskRedisplay();
				}
			}
			// ErrF.Return is called again after the lock, allocation and close steps.
			SharedState.ErrF.Return();
		}

		/// 比較チェック・データベース書込み前の削除後処理
		/// 
		/// プロジェクト管理対象の場合、プロジェクトの手配情報を更新します。
		/// <param name="DelDb">削除した伝票データ行オブジェクト</param><param name="Cancel">処理を中断する時true</param>
		public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel) {
			// The update runs only when the delete was not cancelled, the project option is on,
			// the seiban is set and its HLEVEL is 3.
			if (Cancel == false && AppStartup.Opt.Proj && TextExtensions.isNotNull(DelDb.Seiban) && SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(DelDb.Seiban, DelDb.BEda, "")) == 3) {
				try {
					AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(36643));
					if (AllocationHandler == null) {
						AllocationHandler = new AllocationManager(SystemSettings);
					}
					AllocationHandler.MentRcList.Clear();
					AllocationManager.TMentRc mentRc = new AllocationManager.TMentRc();
					// This is the same JEDA lookup as in EachCheckAfterUpdate, made on the deleted
					// row's keys.
					int jobBranch = SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(DelDb.Seiban, DelDb.BEda, "") + " and RBAN=0 and PORDER=" + SqlHelper.QuoteValue(DelDb.POrder));
					mentRc.Seiban = DelDb.Seiban;
					mentRc.BEda = DelDb.BEda;
					mentRc.JEda = UiMessages.ConvI(jobBranch);
					AllocationHandler.MentRcList.Add(mentRc);
					// Mode 30 is passed with the deleted KeyVolume as the old quantity and 0 as
					// the new one.
					AllocationHandler.MentProjBySlip(DelDb.Seiban, DelDb.BEda, jobBranch, 30, true, AllocationHandler.MentRcList, DelDb.KeyVolume, 0);
				}
				finally {
					AppStartup.Counter.StopAbs();
				}
			}
		}

		/// ボタン・Dh 削除
		/// 
		/// 製番付きで実績のない発注の場合は、引当の削除または確認のうえ伝票を削除します。
		public override void Dh_Del_Click(object sender, EventArgs e) {
			// The custom path applies only to a DoSeiban 2 slip that has a seiban and no actual
			// quantity; every other slip uses the base delete.
			if (TextExtensions.In(ActiveData.DoSeiban, new int[]{ 2}) && TextExtensions.isNotNull(ActiveData.Seiban) && ActiveData.ActualQuantity == 0) {
				// With the 木取レイアウト detail panel shown and a sub-row order selected, only the
				// allocation rows linking that sub-order and code to the active order are removed;
				// a count of 0 means there is nothing to unlink, so a message is shown and nothing
				// is deleted.
				if (PnlNaviMeisaiIsVisible((int)TSLK.木取レイアウト) && TextExtensions.isNotNull(SubData.POrder)) {
					if (SqlHelper.GetInt("select count(*) from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(SubData.POrder, SubData.ProcessBranch, ActiveData.Code, "") + " and " + SqlHelper.MakeIPOrderEStr(ActiveData.POrder, ActiveData.ProcessBranch, "")) == 0) {
						UiMessages.MsgS(MessageTranslator.TransMsg(36758) + "\r\n" + MessageTranslator.TransMsg(39735));
						return;
					}
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(10823) + "\r\n" + MessageTranslator.TransMsg(36773) + "\r\n" + MessageTranslator.TransMsg(36774) + "\r\n" + MessageTranslator.TransMsg(36760) + SqlHelper.MakeCodePOrderEKMsg(ActiveData.Code, ActiveData.POrder, ActiveData.ProcessBranch, ActiveData.BatchNumber)) == false) {
						return;
					}
					// The allocation delete and DeleteRecord run inside the transaction named
					// cDhDelTransName.
					SqlHelper.BeginTrans(AppGlobals.cDhDelTransName);
					SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(SubData.POrder, SubData.ProcessBranch, ActiveData.Code, "") + " and " + SqlHelper.MakeIPOrderEStr(ActiveData.POrder, ActiveData.ProcessBranch, ""));
					ActiveDh.DeleteRecord();
				}
				else {
					// Otherwise the record is deleted only when the user answers with the Jikkou
					// button; Yes or closing the dialog leaves it unchanged.
					if (UiMessages.InputQuery(AppGlobals.MySystemName, MessageTranslator.TransMsg(36771) + "\r\n" + MessageTranslator.TransMsg(36764) + LblUeTitle.Text + MessageTranslator.TransMsg(36765) + "\r\n" + MessageTranslator.TransMsg(36766) + "\r\n" + MessageTranslator.TransMsg(36767) + "\r\n" + MessageTranslator.TransMsg(36761) + "\r\n" + MessageTranslator.TransMsg(19261) + "\r\n" + MessageTranslator.TransMsg(36760) + SqlHelper.MakeCodePOrderEKMsg(ActiveData.Code, ActiveData.POrder, ActiveData.ProcessBranch, ActiveData.BatchNumber) + "\r\n" + MessageTranslator.TransMsg(36768), new DialogButton[]{ DialogButton.Yes, DialogButton.Jikkou}) == DialogButton.Jikkou) {
						ActiveDh.DeleteRecord();
					}
				}
			}
			else {
				base.Dh_Del_Click(sender, e);
			}
		}

		/// イベント・チェック後処理
		/// 
		/// <param name="Dh">対象となる伝票データ行オブジェクト</param><param name="NewRecord">新規登録の場合true</param>
		public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
			// This consumes the flag set when EachCheckAfterUpdate deleted a zero slip, so the
			// main data is fetched again.
			if (isReadOnlyMode) {
				MainDh.GetSiboriData(true, null);
			}
			isReadOnlyMode = false;
			SetBtnAndSkipFlg(false);
			// The prompt needs TextReadWrite false, prompting not silenced (runCounter >= 0) and
			// isInitialized set by an earlier allocation or close call.
			if (AppGlobals.TextReadWrite == false && runCounter >= 0 && isInitialized) {
				// Because && binds tighter than ||, the last condition is one group: KBan > 0,
				// KoutHiki 1 and KBan equal to the order's minimum KBan. E.g. KBan 3 with minimum
				// 3 prompts, while KBan 4 with minimum 3 prompts only if KBan were 0 or a
				// SumSyousai setting is on.
				if (NewSlipRc.KBan == 0 || SystemSettings.SumSyousaiTime || SystemSettings.SumSyousaiPrice || NewSlipRc.KBan > 0 && NewSlipRc.KoutHiki == 1 && NewSlipRc.KBan == SqlHelper.GetMinKBan(NewSlipRc.POrder, NewSlipRc.PEda, "", true)) {
					AskRedisplay();
				}
			}
		}

		/// 再表示の確認メッセージ
		/// 
		/// 押されたボタンによって再表示するか、以後の確認を止めるかを決定する
		private void AskRedisplay() {
			// runCounter becomes -1 when the user chooses Ignore. That silences this prompt for the rest
			// of the session, since every caller also tests runCounter >= 0.
			if (runCounter >= 0) {
				// Yes redisplays through Redisplay(0), Ignore silences further prompts, and any
				// other answer does nothing.
				DialogButton answer = UiMessages.MsgDlg3Musi(MessageTranslator.TransMsg(36034) + "\r\n" + MessageTranslator.TransMsg(36035) + "\r\n" + MessageTranslator.TransMsg(30776) + "\r\n" + MessageTranslator.TransMsg(30777) + "\r\n" + MessageTranslator.TransMsg(30778));
				if (answer == DialogButton.Ignore) {
					runCounter = -1;
				}
				else if (answer == DialogButton.Yes) {
					Redisplay(0);
				}
			}
		}

		/// ツリーの展開・折りたたみの切替
		private void OnExpandCheckChanged(object sender, EventArgs e) {
			// The checked state of listPanel.BtnCancel expands or collapses both trees together.
			if (listPanel.BtnCancel.Checked) {
				ClickInvoker.OpenTreeView(detailTree);
				ClickInvoker.OpenTreeView(headerTree);
			}
			else {
				ClickInvoker.CloseTreeView(detailTree);
				ClickInvoker.CloseTreeView(headerTree);
			}
		}

		/// ツリーで選択したノードの手配を戻す・追加する
		private void OnTreeArrangeClick(object sender, EventArgs e) {
			TSlipRc orgSlip;
			orgSlip = new TSlipRc();
			TSlipRc newSlip;
			newSlip = new TSlipRc();
			if (AllocationHandler == null) {
				AllocationHandler = new AllocationManager(SystemSettings);
			}
			// The mode text set by SelectHeaderMode selects the order-tree branch, which removes
			// an allocation; any other text, as set by SelectDetailMode, selects the detail-tree
			// branch, which adds one.
			if (noColorItem.Text == MessageTranslator.TransMsg(3772)) {
				if (headerTree.SelectedNode == null) {
					UiMessages.MsgS(MessageTranslator.TransMsg(38021));
					return;
				}
				// Only nodes with prodDhIndex, which MarkTreeDifferences gives to unmatched order
				// children, can be removed; mateDhIndex nodes get their own message.
				if (headerTree.SelectedNode.ImageIndex != prodDhIndex) {
					if (headerTree.SelectedNode.ImageIndex == mateDhIndex) {
						UiMessages.MsgS(MessageTranslator.TransMsg(38022));
						return;
					}
					UiMessages.MsgS(MessageTranslator.TransMsg(38023));
					return;
				}
				// Root nodes have no parent to detach from, so they are rejected with the same
				// message as other node kinds.
				if (headerTree.SelectedNode.Parent != null) {
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38024))) {
						try {
							// The transaction is named by message 38025, and each early exit below
							// rolls back under that same name.
							SqlHelper.BeginTrans(MessageTranslator.TransMsg(38025), false);
							string pOrder = MainTableView.GetPOrderFromNode(headerTree.SelectedNode);
							int pEda = MainTableView.GetPEdaFromNode(headerTree.SelectedNode);
							// All rows of the node's order are locked before the allocation row is
							// read and changed.
							SqlHelper.LockWithPOrderAll(pOrder, pEda, true);
							SlipTable slip = new SlipTable();
							int hid = MainTableView.GetHIDFromNode(headerTree.SelectedNode);
							// The allocation row is looked up by the node's HID; it is refused
							// when the seiban is finished or the row has actual quantity.
							if (slip.GetSQL("select PORDER,PEDA,CODE,BUMO,TJITU,PICKVOL,SEIBAN,BEDA from " + AppStartup.HikiTbl + " where HID=" + hid)) {
								if (AllocationHandler.IsFinshed(slip.Seiban, slip.BEda)) {
									UiMessages.MsgS(MessageTranslator.TransMsg(33280) + "\r\n" + MessageTranslator.TransMsg(38047));
									((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38025));
									return;
								}
								if (slip.ActualQuantity > 0) {
									UiMessages.MsgS(MessageTranslator.TransMsg(38229) + "\r\n" + MessageTranslator.TransMsg(34999));
									((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38025));
									return;
								}
								// Picked allocations are refused unless CanRemakeHiki_ifPickSumi
								// is on; when the pick kind is in PickKoByPoSet, the PAct rows are
								// marked PickDeletedKubu and the pick rows are deleted before the
								// allocation row itself.
								if (slip.PickVol > 0) {
									if (SystemSettings.CanRemakeHiki_ifPickSumi == false) {
										UiMessages.MsgS(MessageTranslator.TransMsg(38230) + "\r\n" + MessageTranslator.TransMsg(34999));
										((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38025));
										return;
									}
									decimal pickLot;
									if (TextExtensions.In(SqlHelper.GetPickKu(slip.Code, slip.Bumo, out pickLot), AppGlobals.PickKoByPoSet)) {
										SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" + SqlHelper.QuoteValue(AppGlobals.PickDeletedKubu) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeStr(slip.POrder, slip.ProcessBranch, slip.Code, ""));
										SqlHelper.ExeSQL("delete from " + AppStartup.PickTbl + " where " + SqlHelper.MakePOrderECodeStr(slip.POrder, slip.ProcessBranch, slip.Code, ""));
									}
								}
								SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + hid);
							}
							if (TextExtensions.isNotNull(pOrder)) {
								// The order's head slip (batch 0) is reloaded into the same
								// SlipTable; if it is missing, message 38026 is shown and the
								// transaction rolls back.
								if (slip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(pOrder, pEda, 0, ""))) {
									if (AllocationHandler.IsFinshed(slip.Seiban, slip.BEda)) {
										UiMessages.MsgS(MessageTranslator.TransMsg(33280) + "\r\n" + MessageTranslator.TransMsg(38047));
										((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38025));
										return;
									}
									orgSlip = slip.All;
									int doSeiban = MainTableView.GetDoSeibanFromNode(headerTree.SelectedNode);
									// For DoSeiban in fb_SeibanSet, newSlip copies the original
									// with KVol zeroed for DoSeiban 2 and HVol zeroed otherwise,
									// and MentSeibAllPOrder reconciles the seiban from the old and
									// new records.
									if (TextExtensions.In(doSeiban, AppGlobals.fb_SeibanSet)) {
										newSlip = orgSlip;
										if (TextExtensions.In(doSeiban, new int[]{ 2})) {
											newSlip.KVol = 0;
										}
										else {
											newSlip.HVol = 0;
										}
										string message = "";
										isInitialized = AllocationHandler.MentSeibAllPOrder(orgSlip, newSlip, null, ref message, false, false, false, false, true, false);
									}
									if (CloseProcessor == null) {
										CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
									}
									// DoSeiban 2 closes the slip, and the plain assignment
									// replaces the earlier isInitialized result; other kinds clear
									// the seiban fields on newSlip and assign it to slip.All.
									if (TextExtensions.In(doSeiban, new int[]{ 2})) {
										isInitialized = CloseProcessor.CloseShori(orgSlip, true, true, true, false, new TSlipRc(), false, false, false, true, false);
									}
									else {
										newSlip.ClearSeib();
										slip.All = newSlip;
									}
								}
								else {
									UiMessages.MsgS(MessageTranslator.TransMsg(38026));
									((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(38025));
									return;
								}
							}
							SqlHelper.EndTrans(MessageTranslator.TransMsg(38025));
						}
						catch (Exception ex) {
							SqlHelper.RBTransErr(MessageTranslator.TransMsg(38025), ex);
						}
						// Once the database work is done, the node is detached from its parent and
						// the selection is cleared.
						headerTree.SelectedNode.Parent.Nodes.Remove(headerTree.SelectedNode);
						headerTree.SelectedNode = null;
						return;
					}
				}
				else {
					UiMessages.MsgS(MessageTranslator.TransMsg(38023));
					return;
				}
			}
			else {
				if (detailTree.SelectedNode == null) {
					UiMessages.MsgS(MessageTranslator.TransMsg(38021));
					return;
				}
				// Only nodes with hikakuStateCode, which MarkTreeDifferences gives to detail
				// children missing from the order tree, can be added; bunStateCode nodes get their
				// own message.
				if (detailTree.SelectedNode.ImageIndex != hikakuStateCode) {
					if (detailTree.SelectedNode.ImageIndex == bunStateCode) {
						UiMessages.MsgS(MessageTranslator.TransMsg(38027));
						return;
					}
					UiMessages.MsgS(MessageTranslator.TransMsg(38028));
					return;
				}
				// The new allocation goes under the owning order node found for this detail node,
				// and without one nothing is added.
				TreeNode parentNode = MainTableView.GetOyaNodeFromNode(detailTree.SelectedNode);
				if (parentNode == null) {
					UiMessages.MsgS(MessageTranslator.TransMsg(38029));
					return;
				}
				SlipTable slip = new SlipTable();
				// The slip for the node's order is loaded; if none is found, the click does
				// nothing. A finished seiban is then refused, and the user must confirm with the
				// codes shown.
				if (slip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(MainTableView.GetPOrderFromNode(detailTree.SelectedNode), MainTableView.GetPEdaFromNode(detailTree.SelectedNode), ""))) {
					if (AllocationHandler.IsFinshed(slip.Seiban, slip.BEda)) {
						UiMessages.MsgS(MessageTranslator.TransMsg(33280) + "\r\n" + MessageTranslator.TransMsg(38047));
						return;
					}
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38030) + "\r\n" + MessageTranslator.TransMsg(38031) + SqlHelper.MakeCodePOrderEMsg(slip.Code, slip.POrder, slip.ProcessBranch) + "\r\n" + MessageTranslator.TransMsg(38032) + MainTableView.GetCodeFromNode(detailTree.SelectedNode)) == false) {
						return;
					}
					try {
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(38033));
						// All parts rows of the parent code are locked inside the transaction
						// before the new child is built.
						SqlHelper.LockWithPrtsAll(slip.Code, true);
						TSlipRc parentSlip = slip.All;
						TItemMemoryRc item;
						item = new TItemMemoryRc();
						string childCode = MainTableView.GetCodeFromNode(detailTree.SelectedNode);
						// The child's item record is resolved against the parent slip's bumo, and
						// its usage values come from the tree node.
						SqlHelper.GetBumoItemRcFromOyaBumo(childCode, parentSlip.Bumo, out item);
						new PrtsTable();
						TPrtsMemoryRc part;
						part = new TPrtsMemoryRc();
						MainTableView.GetSiyouFromNode(detailTree.SelectedNode, out part.Usage, out part.UsageWeight, out part.UsageFixed);
						part.Code = slip.Code;
						part.KCode = childCode;
						// Children not of DoSeiban 2 get a new allocation row, whose HID comes
						// from GetMaxID on the allocation table.
						if (TextExtensions.NotIn(MainTableView.GetDoSeibanFromNode(detailTree.SelectedNode), new int[]{ 2})) {
							THikiRc hiki;
							hiki = new THikiRc();
							AllocationHandler.SetHiki(ref hiki, parentSlip, part, item.Bumo, item, "");
							hiki.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
							HikiTable hikiTable = new HikiTable();
							hikiTable.Insert(hiki, TDMode.New, true, false);
						}
						else {
							TSectRc bumoSect;
							bumoSect = new TSectRc();
							TSectRc vendorSect;
							vendorSect = new TSectRc();
							SqlHelper.GetSectRc(item.Bumo, ref bumoSect);
							SqlHelper.GetSectRc(item.Vendor, ref vendorSect);
							// For DoSeiban 2 a child slip is built instead: SetKoSlip fills it,
							// SetSlipSeib applies item and section data, a new order number from
							// GetSetLastOrder with PEda 0 is assigned, and Tenkai runs before the
							// insert.
							newSlip.Clear();
							string message = "";
							AllocationHandler.SetKoSlip(1, parentSlip.Seiban, parentSlip.BEda, ref newSlip, parentSlip, part, item.Bumo, item, bumoSect, ref message, "");
							newSlip = CloseProcessor.SetSlipSeib(newSlip, item, bumoSect, ref vendorSect, true, false);
							newSlip.POrder = UiMessages.GetSetLastOrder((int)TSLK.手配登録, SystemSettings.MultiSetTuikaOrder);
							newSlip.PEda = 0;
							isInitialized = AllocationHandler.Tenkai(parentSlip, ref newSlip, ref message, false);
							slip.Insert(newSlip, TDMode.New, true, false);
						}
						// The new node's text is the child code and item name, and the selected
						// node's image is recomputed after the insert.
						TreeNode addedNode = parentNode.Nodes.Add(childCode + " " + item.Name);
						MainTableView.ExpandParents(addedNode);
						detailTree.SelectedNode.ImageIndex = MainTableView.GetImageIndexFromNode(detailTree.SelectedNode);
						detailTree.SelectedNode.SelectedImageIndex = MainTableView.GetImageIndexFromNode(detailTree.SelectedNode);
						SqlHelper.EndTrans(MessageTranslator.TransMsg(38033));
					}
					catch (Exception ex) {
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(38033), ex);
					}
				}
			}
		}

		/// 表示モード：発注ツリー
		private void SelectHeaderMode(object sender, EventArgs e) {
			// This value is compared in OnTreeArrangeClick to choose the order-tree branch.
			noColorItem.Text = MessageTranslator.TransMsg(3772);
		}

		/// 表示モード：他手配ツリー
		private void SelectDetailMode(object sender, EventArgs e) {
			noColorItem.Text = MessageTranslator.TransMsg(4784);
		}

		/// 他手配ツリー内再帰処理
		///
		/// <param name="parentNode">他手配ツリー子からの親ノードで呼ぶ</param>
		/// <param name="orderNode">発注ツリーで色付けしたいノードを渡す</param>
		/// <param name="info">不整合時の表示を渡す</param>
		private void MarkTreeDifferences(TreeNode parentNode, TreeNode orderNode, TInfoRc info) {
			// The detail tree (parentNode) and the order tree (orderNode) are walked in step, and
			// recursion stops when either side is missing.
			if (parentNode == null || orderNode == null) {
				return;
			}
			bool found = false;
			// First pass: completed (kanryouStateCode) detail children are not compared; they are
			// descended into against the same orderNode. Any other child with no same-code order
			// child is marked hikakuStateCode when the order node's image is 0 or 2, otherwise
			// bunStateCode, but only if the order node has a child order.
			foreach (TreeNode childNode in parentNode.Nodes) {
				if (childNode.ImageIndex == kanryouStateCode) {
					MarkTreeDifferences(childNode, orderNode, info);
				}
				else {
					found = false;
					foreach (TreeNode orderChild in orderNode.Nodes) {
						if (MainTableView.GetCodeFromNode(childNode) == MainTableView.GetCodeFromNode(orderChild)) {
							found = true;
							break;
						}
					}
					if (found == false && childNode.ImageIndex != kanryouStateCode && TextExtensions.isNotNull(MainTableView.GetKoPOrderFromNode(orderNode))) {
						int imageIndex;
						if (TextExtensions.In(orderNode.ImageIndex, new[]{ 0, 2})) {
							imageIndex = hikakuStateCode;
						}
						else {
							imageIndex = bunStateCode;
						}
						// The child's original image is saved in info, and the info is stored
						// through the node's Tag before the image is changed.
						info.OrgImageIndex = childNode.ImageIndex;
						TNodeInfoRc nodeInfo = (TNodeInfoRc)childNode.Tag;
						nodeInfo.Inf = info;
						childNode.Tag = nodeInfo;
						childNode.ImageIndex = imageIndex;
						childNode.SelectedImageIndex = imageIndex;
						MainTableView.ExpandParents(childNode);
					}
				}
			}
			// Second pass: each order child is paired with the first non-completed detail child of
			// the same code, and its HikiVol is compared with the usage volume worked out from the
			// order node's KVol, the usage values and the code's allocation lot.
			foreach (TreeNode orderChild in orderNode.Nodes) {
				found = false;
				foreach (TreeNode childNode in parentNode.Nodes) {
					if (MainTableView.GetCodeFromNode(orderChild) == MainTableView.GetCodeFromNode(childNode) && childNode.ImageIndex != kanryouStateCode) {
						string code = MainTableView.GetCodeFromNode(childNode);
						decimal TB, TH, TD;
						decimal hikiLot = SqlHelper.GetHikiLotS(code);
						MainTableView.GetSiyouFromNode(childNode, out TB, out TH, out TD);
						decimal siyouVol = SqlHelper.CalcUsageVol(MainTableView.GetKVolFromNode(orderNode), TB, TH, TD, 0, hikiLot);
						// A mismatch gives infoDhIndex, or subDhIndex when the order node's image
						// is not 0 or 2; a match resets the image to 0. Matched pairs are then
						// compared recursively with the order child's info.
						if (MainTableView.GetHikiVolFromNode(orderChild) != siyouVol) {
							//数量違い
							int imageIndex;
							if (TextExtensions.In(orderNode.ImageIndex, new[]{ 0, 2})) {
								imageIndex = infoDhIndex;
							}
							else {
								imageIndex = subDhIndex;
							}
							orderChild.ImageIndex = imageIndex;
							orderChild.SelectedImageIndex = imageIndex;
							MainTableView.ExpandParents(orderChild);
						}
						else {
							orderChild.ImageIndex = 0;
							orderChild.SelectedImageIndex = 0;
						}
						MarkTreeDifferences(childNode, orderChild, ((TNodeInfoRc)orderChild.Tag).Inf);
						found = true;
						break;
					}
				}
				// Order children that have no detail match and still show mityakusyuStateCode
				// become prodDhIndex, or mateDhIndex when the order node's image is not
				// mityakusyuStateCode, 0 or 2; the header branch of OnTreeArrangeClick acts only
				// on prodDhIndex nodes.
				if (found == false && orderChild.ImageIndex == mityakusyuStateCode) {
					int imageIndex;
					if (TextExtensions.In(orderNode.ImageIndex, new[]{ mityakusyuStateCode, 0, 2})) {
						imageIndex = prodDhIndex;
					}
					else {
						imageIndex = mateDhIndex;
					}
					orderChild.ImageIndex = imageIndex;
					orderChild.SelectedImageIndex = imageIndex;
					MainTableView.ExpandParents(orderChild);
				}
			}
		}

		/// 他手配ツリー内のツリーのテキスト
		///
		/// <param name="code">品番</param>
		/// <param name="name">品名</param>
		/// <param name="tb">仕様</param>
		/// <param name="th">仕様</param>
		/// <param name="kubun">区分</param>
		/// <param name="days">日数</param>
		/// <param name="deliveryDate">納入日</param>
		private string MakeNodeText(string code, string name, decimal tb, decimal th, string kubun, int days, string deliveryDate) {
			// E.g. code A1, name Bolt, tb 2 and th 0.5 give "A1 (Bolt)  2 [0.5]   " followed by
			// the formatted date; a non-null kubun K with days 3 appends "   K 3".
			string text = code + " (" + name + ")  " + tb.ToString() + " [" + th.ToString() + "]   " + UiMessages.ShowDateFormatSuraY2MDS(deliveryDate);
			if (TextExtensions.isNotNull(kubun)) {
				text = text + "   " + kubun + " " + days.ToString();
			}
			return text;
		}
	}
}
