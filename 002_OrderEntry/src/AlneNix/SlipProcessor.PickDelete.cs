/*
 * Deletes pick-table rows and undoes their effects on allocation (Hiki) rows and PAct rows. It
 * also decides, for each allocation, whether its picks go when the allocation is deleted.
 * DeletePick does the shared work. CheckDelPickByDelHiki stores a per-HID decision in
 * AppGlobals.DelPickByDelHikiList and then calls DeletePick with an order/code/HID filter.
 * CheckPickPActByHikiKVolMinus lists rows that block deletion and then calls DeletePick with an
 * order filter. The nested classes hold state for splitting an allocation across Bumos, the
 * auto-order test, slip capture, joining strings, and slip-closing checks and updates.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// Works in two stages. ShiboriStr must be empty or begin with " and ", because it is
		/// appended straight after each WHERE condition. It is also appended to the PAct sum query,
		/// so its columns must exist in that table too.
		/// </summary>
		public void DeletePick(string ShiboriStr = "", bool SeibanRirekiFlg = true, DataRowEditor dHikiData = null)
		{
			PickBusiness PickRc = new PickBusiness();

			AppStartup.Counter.NoStop();
			AppStartup.Counter.ResetTitle("Delete");
			// The history/seiban stage runs only when either option is on. Rows that have an
			// IPORDER go through PickHikiateCancel first. The DELETE that follows has no IPORDER
			// test, so it removes every row matching the history/seiban condition.
			if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban) {
				if (PickRc.GetSQL("Select * from " + AppStartup.PickTbl + " where ((DORIREKIKO=1) or (" + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " and PACTVOL=0)) and " + Db.IsNotNull("IPORDER", false) + ShiboriStr, false, null)) {
					// The counter is sized from RecordCount so its progress matches the loop
					// below. The do-while handles the record GetSQL left current before the first
					// Next.
					AppStartup.Counter.Start("HikiateCancel", PickRc.RecordCount, "", true);
					do {
						PickHikiateCancel(PickRc, dHikiData);
						AppStartup.Counter.Count();
					} while (PickRc.Next());
				}
				Db.ExeSQL("delete from " + AppStartup.PickTbl + " where ((DORIREKIKO=1) or (" + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " and PACTVOL = 0))" + ShiboriStr);
			}

			// With a filter and SeibanRirekiFlg true, the call ends after the history/seiban
			// stage. An empty filter or a false flag goes on to the ordinary pick stage.
			if (TextExtensions.isNotNull(ShiboriStr) & SeibanRirekiFlg) {
				PickRc.Free();
				AppStartup.Counter.Stop();
				return;
			}

			// Ordinary picks are those with PICKKU 12 or 13 that are neither seiban (DOSEIBAN=0)
			// nor history children, read in HID order.
			if (PickRc.GetSQL("select HID,PORDER,PEDA,CODE,NEED,PACTVOL from " + AppStartup.PickTbl + " where PICKKU in (12,13) and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") + ShiboriStr + " order by HID", false, null)) {

				do {
					// A JITU0 total of 0 for the HID means nothing was actually picked, so the
					// allocation's pick volume and source are cleared.
					if (Db.GetDcm("select sum(JITU0) from " + AppStartup.PActTbl + " where HID=" + PickRc.HID + ShiboriStr + " group by HID") == 0M) {
						// When the caller passes the allocation row it holds for this HID, the
						// reset is made on that row instead of by an UPDATE on the table.
						if (TextExtensions.isNotNull(dHikiData) && dHikiData.HID == PickRc.HID) {
							dHikiData.PickVol = 0 ;
							dHikiData.fromPS = "";
						} else {
							Db.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=0,FROMPS=''" + Db.SetInputDate(false) + " where HID=" + PickRc.HID);
						}
					} else {
						// With actuals present, the allocation is cleared only when need exceeds
						// the picked actual. For example, Need 10 with PActVol 6 is cleared, while
						// Need 6 with PActVol 6 is kept.
						if (PickRc.Need > PickRc.PActVol) {
							if (TextExtensions.isNotNull(dHikiData) && dHikiData.HID == PickRc.HID) {
								dHikiData.PickVol = 0;
								dHikiData.fromPS = "";
							} else {
								Db.ExeSQL("update " + AppStartup.HikiTbl + " set PICKVOL=0,FROMPS=''" + Db.SetInputDate(false) + " where HID=" + PickRc.HID);
							}
						}
						// In both cases, PAct rows for this order, branch, code and HID that are
						// still marked KUBU "H" are re-marked with PickDeletedKubu.
						Db.ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" + Db.MojiIns(AppGlobals.PickDeletedKubu) + Db.SetInputDate(false) + " where " + Db.MakePOrderECodeHIDStr(PickRc.POrder, PickRc.ProcessBranch, PickRc.Code, PickRc.HID, "") + " and KUBU=" + Db.MojiIns("H"));
					}
				} while (PickRc.Next());
			}

			// This removes the same ordinary-pick set that was just processed, then every PICKKU 2
			// or 3 row within the filter.
			Db.ExeSQL("delete from " + AppStartup.PickTbl + " where PICKKU in (12,13) and DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("DORIREKIKO", "1") + ShiboriStr);
			Db.ExeSQL("delete from " + AppStartup.PickTbl + " where (PICKKU in (2,3))" + ShiboriStr);
			PickRc.Free();
			AppStartup.Counter.Stop();
		}

		/// <summary>
		/// Runs for one allocation row. It stores 2 (delete), 3 (keep) or the config value under
		/// the row's HID, then deletes its picks when config.DelPickByDelHiki is 2 or the stored
		/// value is 2. FromProjOfReturnToNewData suppresses every confirmation and choice dialog.
		/// </summary>
		public void CheckDelPickByDelHiki(THikiRc HikiRc, DataRowEditor dHikiData = null, bool FromProjOfReturnToNewData = false)
		{
			DialogButton iRet;
			string Msg;
			int DoDelPick;

			// Only an allocation with pick volume enters this block. Clearing the list first means
			// each Add below is the only entry. When PickVol is 0 or less the list is not cleared,
			// so an entry already stored for this HID still decides at the end.
			if (HikiRc.PickVol > 0) {
				AppGlobals.DelPickByDelHikiList.Clear();

				Msg = "";
				string OrderMsg = "\r\n" + MessageTranslator.TransMsg(3226) + "=" + HikiRc.POrder + ", " + MessageTranslator.TransMsg(2278) + "=" + HikiRc.PEda.ToString();
				string SonoTaMsg = "\r\n\r\n" + MessageTranslator.TransMsg(40470) + " = ｢" + AppStartup.Pipeline.DelPickByDelHiki.Title + "｣";

				// This branch applies when PAct rows already exist for this HID, order, branch and
				// code.
				if (Db.ExistsSQL("Select 1 from " + AppStartup.PActTbl + " where " + Db.MakeHIDPOrderECodeStr(HikiRc.HID, HikiRc.POrder, HikiRc.PEda, HikiRc.Code, ""))) {
					Msg = MessageTranslator.TransMsg(46399) + "\r\n";

					// For seiban or history-child allocations, deletion is forced (2) rather than
					// offered as a choice.
					if (TextExtensions.In(HikiRc.DoSeiban, AppGlobals.fbs_SeibanSet) || HikiRc.DoRirekiKo != 0) {
						if (TextExtensions.In(HikiRc.DoSeiban, AppGlobals.fbs_SeibanSet)) {
							if (FromProjOfReturnToNewData) {
								// Seiban allocations with PAct rows are cancelled. The full key
								// (seiban, branch, parent code, code, order, branch) is shown in
								// this mode, and only the order key otherwise.
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(47320) + "\r\n" + MessageTranslator.TransMsg(46401) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + HikiRc.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + HikiRc.BEda.ToString() + ", " + MessageTranslator.TransMsg(3390) + "=" + HikiRc.OyaCode + ", " + MessageTranslator.TransMsg(1808) + "=" + HikiRc.Code + ", " + MessageTranslator.TransMsg(3226) + "=" + HikiRc.POrder + ", " + MessageTranslator.TransMsg(2278) + "=" + HikiRc.PEda.ToString());
							} else {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(46400) + "\r\n" + MessageTranslator.TransMsg(46401) + OrderMsg);
							}
						} else if (HikiRc.DoRirekiKo != 0) {
							Msg = Msg + MessageTranslator.TransMsg(46402) + "\r\n" + MessageTranslator.TransMsg(46403) + OrderMsg + SonoTaMsg;
						}
						AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2);

						if (! FromProjOfReturnToNewData) {
							// The first argument says whether a dialog is shown: only outside text
							// mode with config 1. A false result cancels with the order key.
							if (! Calendar.MsgDlgSW(! AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1, Msg)) {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + OrderMsg);
							}
						}
					} else if (Db.ExistsSQL("Select * from " + AppStartup.PickTbl + " where " + Db.MakeHIDPOrderECodeStr(HikiRc.HID, HikiRc.POrder, HikiRc.PEda, HikiRc.Code, "") + " and KVOL<=PACTVOL")) {
						Msg = Msg + MessageTranslator.TransMsg(46465) + "\r\n" + MessageTranslator.TransMsg(46405) + OrderMsg + SonoTaMsg;
						AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2); // 資材発注データのDELETEを行う

						if (! FromProjOfReturnToNewData) {
							if (! Calendar.MsgDlgSW(! AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1, Msg)) {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + OrderMsg);
							}
						}
					} else {
						// In every other case the user chooses between deleting, keeping and
						// aborting.
						Msg = Msg + MessageTranslator.TransMsg(46466) + OrderMsg + "\r\n\r\n" + "    " + MessageTranslator.TransMsg(46410) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(46411) + "\r\n" + "    " + MessageTranslator.TransMsg(46412) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(46413) + "\r\n" + "    " + MessageTranslator.TransMsg(46414) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(36469) + SonoTaMsg;

						// Yes is only a default. Without the dialog the choice comes from the else
						// branch below.
						iRet = DialogButton.Yes;

						if (! AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1 && ! FromProjOfReturnToNewData) {
							iRet = Calendar.MsgDlgManual(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Abort }, null);
							if (iRet == DialogButton.Yes) { // 「はい(Y)」
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2); // 資材発注データのDELETEを行う
							} else if (iRet == DialogButton.No) { // 「いいえ(N)」
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 3); // 資材発注データのDELETEを行わない
							} else {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + OrderMsg);
							}
						} else {
							// Without a dialog, text mode with config 1 forces 2. Otherwise the
							// config value itself is stored, so config 3 keeps the picks and
							// config 2 deletes them. The message goes to the log instead of the
							// screen.
							if (AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1) {
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2);
							} else {
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, config.DelPickByDelHiki);
							}

							AppStartup.Log.Write(1, Msg,true);
						}
					}
				} else {
					// With no PAct rows, seiban and history-child allocations are not cancelled.
					// They are forced to deletion with a confirmation.
					Msg = MessageTranslator.TransMsg(46406) + "\r\n";

					if (TextExtensions.In(HikiRc.DoSeiban, AppGlobals.fbs_SeibanSet) || HikiRc.DoRirekiKo  != 0) {
						if (TextExtensions.In(HikiRc.DoSeiban, AppGlobals.fbs_SeibanSet)) {
							Msg = Msg + MessageTranslator.TransMsg(46407) + OrderMsg + SonoTaMsg;
						} else if (HikiRc.DoRirekiKo != 0) {
							Msg = Msg + MessageTranslator.TransMsg(46408) + OrderMsg + SonoTaMsg;
						}
						AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2); // 資材発注データのDELETEを行う

						if (! FromProjOfReturnToNewData) {
							if (! Calendar.MsgDlgSW(! AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1, Msg)) {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + OrderMsg);
							}
						}
					} else {
						Msg = Msg + MessageTranslator.TransMsg(46467) + OrderMsg + "\r\n\r\n" + "    " + MessageTranslator.TransMsg(46410) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(46411) + "\r\n" + "    " + MessageTranslator.TransMsg(46412) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(46413) + "\r\n" + "    " + MessageTranslator.TransMsg(46414) + " " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(36469) + SonoTaMsg;

						iRet = DialogButton.Yes;

						if (! AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1 && ! FromProjOfReturnToNewData) {
							iRet = Calendar.MsgDlgManual(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Abort }, null);
							
							if (iRet == DialogButton.Yes) { // 「はい(Y)」
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2); // 資材発注データのDELETEを行う
							} else if (iRet == DialogButton.No) { // 「いいえ(N)」
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 3); // 資材発注データのDELETEを行わない
							} else {
								AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + OrderMsg);
							}
						} else {
							if (AppGlobals.TextReadWrite && config.DelPickByDelHiki == 1) {
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, 2);
							} else {
								AppGlobals.DelPickByDelHikiList.Add(HikiRc.HID, config.DelPickByDelHiki);
							}

							AppStartup.Log.Write(1, Msg, true);
						}
					}
				}
			}

			// The default of 1 matches neither 2 nor 3. With no stored entry, deletion happens
			// only when the config is 2.
			DoDelPick = 1;
			if (TextExtensions.isNotNull(AppGlobals.DelPickByDelHikiList)) {
				if (AppGlobals.DelPickByDelHikiList.ContainsKey(HikiRc.HID)) {
					DoDelPick = AppGlobals.DelPickByDelHikiList[HikiRc.HID];
				}
			}

			if (config.DelPickByDelHiki == 2 || DoDelPick == 2) {
				// SeibanRirekiFlg is true for seiban or history-child (1) rows. Because the filter
				// is never empty, DeletePick then stops after its history/seiban stage, and other
				// rows get both stages.
				DeletePick(" and " + Db.MakePOrderEStr(HikiRc.POrder, HikiRc.PEda, "") + " and " + "CODE" + " = " + Db.MojiIns(HikiRc.Code) + " and " + "HID" + " = " + HikiRc.HID + " ", HikiRc.DoSeiban != 0  || HikiRc.DoRirekiKo == 1, dHikiData);
			}
		}

		/// <summary>
		/// Runs only when the slip header (KBAN=0) has DORIREKIOYA 1 or 2. The first two queries
		/// list rows that block deletion and end with Err.Exit. The third lists unfinished
		/// history-child picks. Depending on config, those either end with Err.Exit or are deleted
		/// after a yes answer.
		/// </summary>
		public void CheckPickPActByHikiKVolMinus(string dPOrder, int dPEda)
		{
			int DoRirekiKo;
			PActBusiness SxxActRc;
			string DelStr;
			PickBusiness PickRc;
			string tPGMID;
			string tPGMCTG;
			string tTTL0;
			bool MsgYesNo;

			DoRirekiKo = Db.GetInt("select s.DORIREKIOYA from " + AppStartup.SlipTbl + " s where s.PORDER=" + Db.MojiIns(dPOrder) + " and s.PEDA=" + dPEda.ToString() + " and s.KBAN=0");
			if (TextExtensions.In(DoRirekiKo,new int[] { 1, 2 })) {
				DelStr = "";

				SxxActRc = new PActBusiness();
				// These are PAct history-child rows for the order, each listed with its order,
				// branch, code and HID.
				if (SxxActRc.GetSQL("select PORDER,PEDA,CODE,HID from " + AppStartup.PActTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda, "") + " and DORIREKIKO=1 order by PORDER,PEDA,CODE", false, null)) {
					DelStr = "  " + MessageTranslator.TransMsg(42526) + "\r\n" + "  " + MessageTranslator.TransMsg(42527) + "\r\n";
					do {
						DelStr = DelStr + "      " + MessageTranslator.TransMsg(12988) + "=" + SxxActRc.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + SxxActRc.ProcessBranch + " " + MessageTranslator.TransMsg(1739) + "=" + SxxActRc.Code + " HID=" + SxxActRc.HID + "\r\n";
					} while (SxxActRc.Next());
				}

				PickRc = new PickBusiness();
				// Completed picks (PSUMI set) that are history children but have no PAct history
				// row matching on order, branch, code and HID.
				if (PickRc.GetSQL("select * from " + AppStartup.PickTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda, "") + " and " + Db.IsNotNull("PSUMI", false) + " and DORIREKIKO=1 and not exists(select p.PORDER from " + AppStartup.PActTbl + " p where p.PORDER=" + AppStartup.PickTbl + ".PORDER and p.PEDA=" + AppStartup.PickTbl + ".PEDA and p.CODE=" + AppStartup.PickTbl + ".CODE and p.HID=" + AppStartup.PickTbl + ".HID and p.DORIREKIKO=1) order by PORDER,PEDA,CODE", false, null)) {
					DelStr = Calendar.AddStrAfter(DelStr,"\r\n",false) + "  " + MessageTranslator.TransMsg(42528) + "\r\n" + "  " + MessageTranslator.TransMsg(42529) + "\r\n";

					do {
						DelStr = DelStr + "      " + MessageTranslator.TransMsg(12988) + "=" + PickRc.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + PickRc.ProcessBranch + " " + MessageTranslator.TransMsg(1739) + "=" + PickRc.Code + " HID=" + PickRc.HID + "\r\n";
					} while (PickRc.Next());
				}

				// Any line collected by the two queries above stops processing with the whole list
				// as the message.
				if (TextExtensions.isNotNull(DelStr)) {
					AppStartup.Err.Exit("<" + MessageTranslator.TransMsg(42530) + ">\r\n" + DelStr);
				}

				MsgYesNo = false;
				// The same PickRc object is queried again. Unlike the previous query, the PAct
				// match here ignores HID.
				if (PickRc.GetSQL("select * from " + AppStartup.PickTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda, "") + " and " + Db.IsNull("PSUMI", false) + " and DORIREKIKO=1 and not exists(select p.PORDER from " + AppStartup.PActTbl + " p where p.PORDER=" + AppStartup.PickTbl + ".PORDER and p.PEDA=" + AppStartup.PickTbl + ".PEDA and p.CODE=" + AppStartup.PickTbl + ".CODE and p.DORIREKIKO=1) order by PORDER,PEDA,CODE", false, null)) {
					DelStr = "<" + MessageTranslator.TransMsg(42530) + ">\r\n" + "  " + MessageTranslator.TransMsg(42531) + "\r\n";

					tPGMID = "PlanLib";
					tPGMCTG = "HikiKVolMinus";

					tTTL0 = "  " + MessageTranslator.TransMsg(40470) + " = ｢" + AppStartup.Pipeline.DelPickByHikiKVolMinus.Title + "｣";
					do {
						DelStr = DelStr + "      " + MessageTranslator.TransMsg(12988) + "=" + PickRc.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + PickRc.ProcessBranch + " " + MessageTranslator.TransMsg(1739) + "=" + PickRc.Code + " HID=" + PickRc.HID + "\r\n";
					} while (PickRc.Next());

					if (config.DelPickByHikiKVolMinus) {
						DelStr = DelStr + "\r\n" + "  " + MessageTranslator.TransMsg(42532) + "\r\n" + "  " + MessageTranslator.TransMsg(93) + "\r\n" + "  " + MessageTranslator.TransMsg(39363) + "\r\n" + "\r\n" + tTTL0 + "\r\n";
						// MsgCheck3Log returns the answer. It shows a dialog only outside text
						// mode.
						MsgYesNo = Calendar.MsgCheck3Log(! AppGlobals.TextReadWrite, tPGMID, tPGMCTG, DelStr);
					} else {
						DelStr = DelStr + "\r\n" + "  " + MessageTranslator.TransMsg(42529) + "\r\n" + "  " + MessageTranslator.TransMsg(42533) + "\r\n" + "\r\n" + tTTL0 + "\r\n";
						AppStartup.Err.Exit(DelStr);
					}
				}

				if (TextExtensions.isNotNull(DelStr)) {
					// Unless the config allows deletion and the answer was yes, processing is
					// cancelled.
					if (! config.DelPickByHikiKVolMinus || ! MsgYesNo) {
						AppStartup.Err.CancelProc(MessageTranslator.TransMsg(22929));
						return;
					}

					// With the default SeibanRirekiFlg and a non-empty filter, only the
					// history/seiban stage of DeletePick runs.
					DeletePick(" and " + Db.MakePOrderEStr(dPOrder, dPEda, ""));
				}
			}
		}

		/// <summary>
		/// Holds state for splitting one allocation into per-Bumo rows. The allocated, MinVols and
		/// Bumos arrays are used from index 1 to count3. Ratios uses index 0 as a limit against
		/// Threshold, index 1 as a switch, and index p+1 for slot p.
		/// </summary>
		private sealed class BunkHikiContext
		{
			public decimal[] allocated;
			public int count3;
			public THikiRc Hiki;
			public SlipProcessor Owner;
			public decimal[] MinVols;
			public THikiRc Target;
			public decimal[] Ratios;
			public decimal Threshold;
			public System.Action OnSolved;
			public string[] Bumos;
			public string HokanCode;
			public TSlipRc Slip;
			public int Hand;
			public string TableName;
			public HikiTable Writer;

			public BunkHikiContext()
			{
			}

			/// <summary>
			/// Adjusts the slots so that their total equals Hiki.KVol, first by trimming excess and
			/// then by filling any shortfall.
			/// </summary>
			internal void Balance()
			{
				System.Func<decimal> getTotal = this.Total;
				decimal p = getTotal.Invoke();
				decimal q;

				// When over the target, nonzero slots from slot 1 onward are reduced by
				// Calendar.Small of the slot and the remaining excess, stopping once the total
				// matches.
				if (p > Hiki.KVol) {
					for (int r = 1; r <= this.count3; r++) {
						if (this.allocated[r] != 0 ) {
							q = Owner.Calendar.Small(this.allocated[r], p - this.Hiki.KVol);
							p -= q;
							this.allocated[r] = this.allocated[r] - q;
							if (p == Hiki.KVol)
								break;
						}
					}
					return;
				}
				for (int s = 1; s <= count3; s++) {
					if (p == Hiki.KVol)
						break;
					// A slot below its MinVols entry, or marked -1, takes the shortfall. The
					// shortfall is recomputed each time, so later slots add only what remains.
					if (this.allocated[s] < this.MinVols[s] || this.MinVols[s] == -1 ) {
						p = getTotal.Invoke();
						q = this.Hiki.KVol - p;
						// A positive MinVols passes the sum through Calendar.Small with it. A -1
						// slot takes the whole shortfall.
						if (this.MinVols[s] > 0) {
							this.allocated[s] = Owner.Calendar.Small(this.allocated[s] + q, this.MinVols[s]);
						} else {
							this.allocated[s] = this.allocated[s] + q;
						}
					}
				}
				// Any difference left goes into the last slot, positive or negative. For example,
				// with KVol 10 and a total of 9, slot count3 gains 1.
				p = getTotal.Invoke();
				if (p != this.Hiki.KVol) {
					q = this.Hiki.KVol - p;
					this.allocated[this.count3] = this.allocated[this.count3] + q;
				}
			}
			/// <summary>
			/// Sums slots 1 through count3. Index 0 is never part of the total.
			/// </summary>
			internal decimal Total()
			{
				decimal sum = default;
				for (int p = 1; p <= this.count3; p++) {
					sum += this.allocated[p];
				}
				return sum;
			}

			/// <summary>
			/// Sets each slot from its ratio when enabled, calls OnSolved, then inserts one
			/// allocation row per nonzero slot.
			/// </summary>
			internal void Commit()
			{
				Target = Hiki.All;

				// Ratio allocation needs a nonzero Ratios[1] and a Threshold that is non-negative
				// and at least Ratios[0]. For example, a ratio of 0.25 with KVol 8 passes 2 to
				// RoundVolume.
				if (Ratios[1] != 0 && Threshold >= 0 && Threshold >= Ratios[0]) {
					for (int p = 1; p <= this.count3; p++) {
						if (this.Ratios[p + 1] != 0 ) {
							this.allocated[p] = Owner.Calendar.RoundVolume(this.Ratios[p + 1] * this.Hiki.KVol);
							
							if (this.MinVols[p] > 0 ) {
								this.allocated[p] = Owner.Calendar.Small(this.allocated[p], this.MinVols[p]);
							}
						}
					}
				}

				// OnSolved must be assigned before Commit. A null delegate throws a
				// NullReferenceException here.
				this.OnSolved();
				// The same Target object is rewritten for each slot. Slots with KVol 0 are
				// skipped, and every inserted row gets a fresh HID from GetMaxID for TableName.
				for (int q = 1; q <= this.count3; q++) {
					Target.Bumo = this.Bumos[q];
					HokanCode = Owner.Db.GetHokanItem(Target.Code, Target.Bumo);
					Target.Hokan = Owner.Db.GetHikiHokan(Target.Code, Target.Bumo, HokanCode, Slip.Code, Slip.Bumo, Hand, Slip.Hand, Slip.Vendor, Slip.PickKu);
					Target.KVol = this.allocated[q];
					if (Target.KVol != 0 ) {
						Target.HID = Owner.IdCounter.GetMaxID(TableName);
						Writer = new HikiTable();
						Writer.tName = TableName;
						Writer.Insert(Target, TDMode.New, true, false, false);
					}
				}
			}
		}

		private sealed class AutoOrderCheck
		{
			public SlipProcessor Owner;
			public DataRowEditor Order;


			public AutoOrderCheck()
			{
			}

			/// <summary>
			/// True for a hand order (Hand 1) with MakeHandOrderAut 2, or an added order (Hand 0)
			/// with MakeTuikaOrderAut 2. In text mode, an order that already has a POrder is
			/// excluded.
			/// </summary>
			internal bool ShouldAutoOrder()
			{
				return (Owner.config.MakeHandOrderAut == 2 && Order.Hand == 1 || Owner.config.MakeTuikaOrderAut == 2 && Order.Hand == 0) && (!AppGlobals.TextReadWrite || TextExtensions.isNull(Order.POrder));
			}
		}

		/// <summary>
		/// Keeps the record that table.All returned and hands it back to the caller.
		/// </summary>
		private sealed class SlipCapturer
		{
			public TSlipRc Slip;

			public SlipCapturer()
			{
			}
			internal TSlipRc Capture(SlipTable table)
			{
				Slip = table.All;
				return Slip;
			}
		}

		/// <summary>
		/// Keeps the record that table.All returned as Selected and returns it.
		/// </summary>
		private sealed class SlipSelector
		{
			public TSlipRc Selected;


			public SlipSelector()
			{
			}
			internal TSlipRc Select(SlipTable table)
			{
				Selected = table.All;
				return Selected;
			}
		}

		[Serializable]
		private sealed class ConcatCache
		{
			public static System.Func<string, string, string> JoinFunc;
			public static readonly SlipProcessor.ConcatCache Instance = new SlipProcessor.ConcatCache();
			public ConcatCache()
			{
			}
			/// <summary>
			/// Puts "、" between head and tail only when head passes isNotNull. Otherwise tail is
			/// returned alone, so the first item of a chain has no leading separator.
			/// </summary>
			internal string Join(string head, string tail)
			{
				if (TextExtensions.isNotNull(head)) {
					return head + "、" + tail;
				}
				return tail;
			}
		}

		/// <summary>
		/// Holds one slip and its display name for the closing checks, the KARIUVOL updates and
		/// sending slips to the host.
		/// </summary>
		private sealed class CloseContext
		{
			public TSlipRc Slip;
			public string SlipName;
			public bool IsChecked;
			public string Message;
			public SlipProcessor Owner;
			public bool HasLinked;
			public bool Saved;
			public bool Flagged;
			public string Filter;
			public CloseContext()
			{
			}
			/// <summary>
			/// Pools errors and raises them through Err.Return. A linked header slip (LinkSlip 1,
			/// KBan 0) is reported at once, before the other checks.
			/// </summary>
			internal void Validate()
			{
				if (Slip.LinkSlip == 1 && Slip.KBan == 0) {
					AppStartup.Err.Pool(MessageTranslator.TransMsg(34601) + SlipName + MessageTranslator.TransMsg(36656));
					AppStartup.Err.Return();
				}

				if (!this.IsChecked && Slip.TJituM > Slip.TJitu) {
					AppStartup.Err.Pool(MessageTranslator.TransMsg(42258) + SlipName + MessageTranslator.TransMsg(9511), MessageTranslator.TransMsg(42236), Message);
				}

				// For a header with a JCode whose detail rows (KBAN>0) already have actual
				// quantity, IsChecked is reset. HasLinked then records whether any detail slip is
				// fully received (TJITU=KVOL).
				if (Slip.KBan == 0 && TextExtensions.isNotNull(Slip.JCode) && Owner.Db.GetDcm("select sum(a.JITU) from " + AppStartup.SActTbl + " a where " + Owner.Db.MakePOrderEStr(Slip.POrder, Slip.PEda, "a") + " and a.KBAN>0") > 0) {
					IsChecked = false;
					HasLinked = 0 < Owner.Db.GetInt("Select Count(*) from " + AppStartup.SlipTbl + " where" + Owner.Db.MakePOrderEStr(Slip.POrder, Slip.PEda, "") + " and KBAN>0 and TJITU=KVOL");
				}
				AppStartup.Err.Return();
			}

			/// <summary>
			/// Reduces KARIUVOL by the outstanding allocated quantity (KVOL minus TJITU) on the
			/// stock rows (FROMPS "S") and PAct rows (FROMPS "P") that this slip's allocations
			/// point to. For example, allocations of 10/4 and 5/5 subtract 6.
			/// </summary>
			internal void UpdateStock()
			{
				string ZZZ1 = AppStartup.SActTbl + ".PORDER=h.IPORDER and " + AppStartup.SActTbl + ".PEDA=h.IEDA and " + AppStartup.SActTbl + ".BUN=h.IBUN  and " + Owner.Db.IsNotNull("h.IPORDER", false) + " and h.PORDER=" + Owner.Db.MojiIns(Slip.POrder) + " and h.PEDA=" + Slip.PEda + " and h.FROMPS=" + Owner.Db.MojiIns("S");

				// The EXISTS guard limits the UPDATE to rows with at least one matching
				// allocation, so the subtracted SUM is never null.
				string ZZZ1SQL = "update " + AppStartup.SActTbl + " Set KARIUVOL=KARIUVOL-(Select SUM(h.KVOL-h.TJITU) From " + AppStartup.HikiTbl + " h where " + ZZZ1 + ") " + Owner.Db.SetInputDate(false) + " Where EXISTS(Select *  From " + AppStartup.HikiTbl + " h Where " + ZZZ1 + ")";
				// A negative ExeSQL result is treated as failure and pooled with the slip name.
				Saved = 0 <= Owner.Db.ExeSQL(ZZZ1SQL);

				if (!Saved) {
					AppStartup.Err.Pool(SlipName + MessageTranslator.TransMsg(31560), Message);
				}

				string ZZZ2 = AppStartup.PActTbl + ".PORDER=h.IPORDER and " + AppStartup.PActTbl + ".PEDA=h.IEDA and " + AppStartup.PActTbl + ".BUN=h.IBUN and " + Owner.Db.IsNotNull("h.IPORDER", false) + " and h.PORDER=" + Owner.Db.MojiIns(Slip.POrder) + " and h.PEDA=" + Slip.PEda + " and h.WCODE=" + Owner.Db.MojiIns(Slip.WCode) + " and h.FROMPS=" + Owner.Db.MojiIns("P");

				string ZZZ2SQL = "update " + AppStartup.PActTbl + " Set KARIUVOL=KARIUVOL-(Select SUM(h.KVOL-h.TJITU) From " + AppStartup.HikiTbl + " h where " + ZZZ2 + ") " + Owner.Db.SetInputDate(false) + " Where EXISTS(Select *  From " + AppStartup.HikiTbl + " h Where " + ZZZ2 + ")";
				// Saved is overwritten here, so after the call it reflects only the PAct update.
				Saved = 0 <= Owner.Db.ExeSQL(ZZZ2SQL);

				if (!Saved) {
					AppStartup.Err.Pool(SlipName + MessageTranslator.TransMsg(31560), Message);
				}
			}

			/// <summary>
			/// Sets Flagged, then sends each detail slip (KBAN&gt;0) that matches Filter and whose
			/// vendor's section passes the WebSCM condition.
			/// </summary>
			internal void SendSlipsToHost(string name, decimal volume)
			{
				this.Flagged = true;

				SlipTable xclRc = new SlipTable();
				OrderDataExchange hostMail = null;
				if (xclRc.GetSQL("select s.* from " + AppStartup.SlipTbl + " s," + AppStartup.SectTbl + " c where " + Filter + " and KBAN>0 and s.VENDOR=c.BUMO and c." + OrderDataExchange.WebSCMSQL, false, null)) {
					do {
						if (hostMail == null) {
							// The exchange object is created once, on the first row found. No
							// connection is made when no slip matches.
							hostMail = new OrderDataExchange(TMailServerInfo.Host, Owner.config);
						}
						// Every slip sent carries the same volume as its KeyVolume.
						xclRc.KeyVolume = volume;
						hostMail.SlipToHost(xclRc.All, null, true, "", null, false, null);
					} while (xclRc.Next());
				}
			}
		}
	}
}
