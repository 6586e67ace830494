/*
 * Backs a project-entry form with two ways to build project rows from parts-list data.
 * MakeProjDataFromInfo starts a new seiban branch from a top code, and TuikaFromInfo re-spreads
 * under an existing row. Both check the inputs and ask the user to confirm. They then work inside
 * one transaction that locks the code's info, spreads child rows through Sons_MakeProjDataFromInfo
 * and refreshes MainDh. On success they clear the input fields. Sons_Delete walks the project tree
 * recursively and retires rows whose code is no longer a child of its parent in the EPBM table.
 * The remaining handlers handle form load, name lookup, list sorting and the search list.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry {
	public partial class ProjectEditForm : OrderEntry.DataEntryForm {
		/// <summary>
		/// Branch-number inputs read by TuikaFromInfo and LoadCodeAndName; after a successful add
		/// they are reset to "0" and "1".
		/// </summary>
		public EditDbControl BEdaFieldEdit;
		public EditDbControl JedaEdit;

		/// <summary>
		/// Each validation failure shows a message and returns before any transaction starts, so
		/// nothing is written until the user confirms the dialog further down.
		/// </summary>
		public void MakeProjDataFromInfo() {
			bool succeeded = false;
			string nextNDate, bumo;
			int caleNo, jedaBase;
			// Receives max(JEDA) for the seiban and branch and is passed by ref to
			// Sons_MakeProjDataFromInfo, which can move it on.
			int NextEda = 0;
			// Set once the seiban and branch already have project rows and the entered JEDA
			// matches one of them, so the new data goes under an existing row.
			bool AddToOld = false;
			ProjectTable dbs_old = new AlneNix.ProjectTable();
			DialogButton ans;
			string msg = "";
			if (TextExtensions.isNull(EdNewCode._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42985));
                return;
			}
			if (TextExtensions.isNull(EdNewSeiban._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42943));
                return;
			}
			if (TextExtensions.isNull(EdNewBEda._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42944));
                return;
			}
			// An empty date is allowed at this point; it is filled in further down, but only when
			// adding to an existing row.
			if (TextExtensions.isNotNull(EdNewNDate._StrVal)) {
				
				string dateStr = EdNewNDate._StrVal;
				if(UiMessages.SetDateFormatChk(ref dateStr, false)==false) {UiMessages.MsgS(MessageTranslator.TransMsg(53928)); return;}
			}


			if (TextExtensions.isNull(EdNewKVol._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42974));
                return;
			}
			if (UiMessages.ConvD(EdNewKVol._StrVal) <= 0.0m)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(43010));
                return;
			}
			if (TextExtensions.isNull(EdNewNextEda._StrVal))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42987));
                return;
			}
			if (UiMessages.ConvI(EdNewNextEda._StrVal) <= 0)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(42988));
                return;
			}
			// Blocks the code when its EPBM row count equals its count with ESTATUS 8. That covers
			// a code with no EPBM rows at all (0 == 0), as well as one whose rows all have that
			// status, e.g. 4 of 4.
			if (SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.EPBMTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal)) ==
			    SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.EPBMTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal) + " and ESTATUS in(8)"))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(44658));
                return;
			}
            if ((!SystemSettings.CanInputSameSeiban) && SqlHelper.GetInt("Select count(*) From " + AlneNix.AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(EdNewSeiban._StrVal)) > 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(35149) + "\r\n" + MessageTranslator.TransMsg(35171) + "\r\n" + 
						MessageTranslator.TransMsg(2312) + EdNewSeiban._StrVal);
                return;
            }
			// jedaBase starts as the entered next branch. It stays that way when adding under an
			// existing row (e.g. 3), and becomes 0 for a brand-new seiban and branch, where the
			// entered value must be exactly 1.
			jedaBase = UiMessages.ConvI(EdNewNextEda._StrVal);
			if (TextExtensions.isNotNull(SqlHelper.GetStr("select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(EdNewSeiban._StrVal, UiMessages.ConvI(EdNewBEda._StrVal)))))
			{
				if (TextExtensions.isNull(SqlHelper.GetStr("select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(EdNewSeiban._StrVal, UiMessages.ConvI(EdNewBEda._StrVal), UiMessages.ConvI(EdNewNextEda._StrVal)))))
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(42989) + "\r\n" + 
							MessageTranslator.TransMsg(2277) + "=" + EdNewSeiban._StrVal + ", " + 
							MessageTranslator.TransMsg(12880) + "=" + EdNewBEda._StrVal + ", " + 
							MessageTranslator.TransMsg(2278) + "=" + EdNewNextEda._StrVal);
                    return;
				} else {
					AddToOld = true;
				}
			} else {
				if (UiMessages.ConvI(EdNewNextEda._StrVal) != 1) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42990) + "\r\n" + 
							MessageTranslator.TransMsg(2277) + "=" + EdNewSeiban._StrVal + ", " + 
							MessageTranslator.TransMsg(12880) + "=" + EdNewBEda._StrVal + ", " + 
							MessageTranslator.TransMsg(2278) + "=" + EdNewNextEda._StrVal);
					return;
				} else {
					jedaBase = 0;
				}
			}
			// With no date entered, it is derived from the PDATE of the row at jedaBase and the
			// code's main department through SetYPNDate, using the default lead and period
			// settings. Only the out date string is kept.
			if (TextExtensions.isNull(EdNewNDate._StrVal)) {

				if (!AddToOld == true) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42945));
                    return;
				}
				nextNDate = SqlHelper.GetStr("select PDATE from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(EdNewSeiban._StrVal, UiMessages.ConvI(EdNewBEda._StrVal), jedaBase) );
				bumo = SqlHelper.GetStr("select MAINBUMO from " + AppStartup.ZuCdTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal));

				projCalculator.SetYPNDate(bumo, "", EdNewKVol._DcmVal, nextNDate
							, SystemSettings.DefProjLead, 0, SystemSettings.DefProjKouki, 0, 0, out _, out _, out string seizoStDate
							, false);
				EdNewNDate._StrVal = seizoStDate;
				
			}
			
			// Taken before the confirmation so that Sons_MakeProjDataFromInfo continues numbering
			// after the highest live (RBAN=0) JEDA.
			NextEda = SqlHelper.GetInt("select max(JEDA) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(EdNewSeiban._StrVal, UiMessages.ConvI(EdNewBEda._StrVal)) + " and RBAN=0");

			msg = "";
			// Mode index 0 appends extra warning lines to whichever confirmation text is chosen
			// below.
			if(modeComboBox.SelectedIndex==0) {
				msg =   "\r\n\r\n" +
					MessageTranslator.TransMsg(20575) + "\r\n" +
					MessageTranslator.TransMsg(20576) + "\r\n" +
					MessageTranslator.TransMsg(20577);
			}

			string msgStr=MessageTranslator.TransMsg(34156);
			// When live rows exist, the entered date may not be later than the date
			// CalcMaeKouteiNDate derives from the target row. The confirmation text is also
			// switched to the add-to-existing message.
			if (SqlHelper.ExistsSQL("select SEIBAN from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(EdNewSeiban._StrVal) + " and BEDA=" + UiMessages.ConvI(EdNewBEda._StrVal) + " and RBAN=0")) {
				
				if (dbs_old.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL,CODE from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(EdNewSeiban._StrVal) + " and BEDA=" + UiMessages.ConvI(EdNewBEda._StrVal) + " and JEDA=" + UiMessages.ConvI(EdNewNextEda._StrVal) + " and RBAN=0")) {
					string nextDateStr = CalcMaeKouteiNDate(EdNewCode._StrVal, dbs_old);
					
					// Dates are compared as formatted strings, so the order depends on the format
					// SetDateFormat produces.
					if (UiMessages.SetDateFormat(EdNewNDate._StrVal).CompareTo(nextDateStr) > 0)	 {
						UiMessages.MsgS(MessageTranslator.TransMsg(54713));
				        return;
					}
					
				}
				msgStr=MessageTranslator.TransMsg(42868);
			} 
				
			// Every return inside the try still runs the finally block, which stops the progress
			// counter and closes the panel.
			if (UiMessages.MsgDlg(msgStr + msg)) {
				try {
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(34013),true);
					AppStartup.Counter.StartAbs("Spread...", ProgressCounterForm.DefMax, "", true, false);
					new ProjectTable();
					AppStartup.Counter.CMsg(EdNewCode._StrVal);
				
						EdNewNDate._StrVal = UiMessages.SetDateFormat(EdNewNDate._StrVal);
						bumo = SqlHelper.GetStr("select MAINBUMO from " + AppStartup.ZuCdTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal));
						caleNo = SqlHelper.GetCaleNo(bumo);
						// nextNDate is the entered date passed through OiageDateProj on the
						// department's calendar. If that shifts it earlier, the user chooses Yes
						// to keep the entered date, No to use the shifted date, or Abort to
						// cancel.
						nextNDate = OiageDateProj(UiMessages.SetDateFormat(EdNewNDate._StrVal), 0, caleNo, 0);
						if (EdNewNDate._StrVal != nextNDate) {
							if (EdNewNDate._StrVal.CompareTo(nextNDate) > 0) {
								ans = UiMessages.MsgDlgManual2(MessageTranslator.TransMsg(21709) + EdNewNDate._StrVal + "\r\n" +
									MessageTranslator.TransMsg(21706) + "\r\n" +
									MessageTranslator.TransMsg(21707) + nextNDate + MessageTranslator.TransMsg(21708)
									, new DialogButton[] { DialogButton.Yes
															   , DialogButton.No
															   , DialogButton.Abort});
								// Cancel is tested as well as Abort although only Yes, No and
								// Abort are offered. CancelProc is reached after stopping the
								// counter.
								if (TextExtensions.In(ans, new DialogButton[] { DialogButton.Cancel 
							   			, DialogButton.Abort}))
								{
									AppStartup.Counter.Stop();
									AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                		
								}
								if (ans == DialogButton.Yes) {
									nextNDate = EdNewNDate._StrVal;
								}
							}
						}

						// Loads the full row at the entered JEDA. CheckOyaProjJissekiAri receives
						// it along with !AddToOld and the requested quantity.
						dbs_old.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(EdNewSeiban._StrVal, UiMessages.ConvI(EdNewBEda._StrVal), UiMessages.ConvI(EdNewNextEda._StrVal)));

						if (projCalculator==null) {projCalculator=new AllocationManager(SystemSettings);}
						projCalculator.CheckOyaProjJissekiAri(dbs_old, dbs_old.All, !AddToOld, true, false, UiMessages.ConvD(EdNewKVol._StrVal), true);

						SqlHelper.LockWithInfoAll(EdNewCode._StrVal, false);

						// The new top record takes its date from the chosen nextNDate. Its PDate
						// is that date moved forward by the default period on the same calendar,
						// and its JEda is jedaBase (0 for a fresh seiban).
						TProjRc tprojRc = new TProjRc();
						tprojRc.Clear();
						tprojRc.Seiban = EdNewSeiban._StrVal;
						tprojRc.BEda = UiMessages.ConvI(EdNewBEda._StrVal);
						tprojRc.Kahi = GetKahi();
						tprojRc.Code = EdNewCode._StrVal;
						tprojRc.Bumo = bumo;
						tprojRc.NDate = nextNDate;
						tprojRc.PDate = UiMessages.OiageDate(tprojRc.NDate, SystemSettings.DefProjKouki, caleNo);
						tprojRc.KVol = UiMessages.ConvD(EdNewKVol._StrVal);
						tprojRc.JEda = jedaBase;

						// Spreads the child rows under the top code. NextEda is advanced by ref as
						// branches are used.
						Sons_MakeProjDataFromInfo(tprojRc.Code, tprojRc, tprojRc.KVol, ref NextEda, true, false, true);

						StatusFilterCheck.Checked = false;
						CmbSeiban00.Text = tprojRc.Seiban;
						
						SeibanTable seibDb = new SeibanTable();

						// A seiban header row is inserted only if none exists for this seiban and
						// branch. Its department is read back from the top project row (NEXTEDA=0)
						// that the spread has just written.
						if ( ! seibDb.GetSQL("select SEIBAN from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(tprojRc.Seiban, tprojRc.BEda))) {
							TSeibRc Seibw = new TSeibRc();
							Seibw.Seiban = tprojRc.Seiban;
							Seibw.BEda = tprojRc.BEda;
							Seibw.HLevel = 3;
							Seibw.NDate = tprojRc.NDate;
							Seibw.KVol = tprojRc.KVol;
							Seibw.Code = tprojRc.Code;
							Seibw.Bumo = SqlHelper.GetStr("select BUMO from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(tprojRc.Seiban) + " and BEDA=" + tprojRc.BEda + " and RBAN=0 and CODE=" + SqlHelper.MojiIns(tprojRc.Code) + " and NEXTEDA=0");
							Seibw.DoSeiban = tprojRc.DoSeiban;
							seibDb.Insert(Seibw, TDMode.err);
						}

						MainDh.GetSiboriDataByLinkSQL(SqlHelper.MakeSeibEStr(tprojRc.Seiban, tprojRc.BEda));

					SqlHelper.EndTrans(MessageTranslator.TransMsg(34013));
					succeeded = true;
			
                	return;
				} catch (Exception exc) {
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(34013), exc);
                	return;
				} finally {
					AppStartup.Counter.StopAbs();

					CloseDPnl();
					// After success the inputs are reset for the next entry, and the date box is
					// made editable again.
					if (succeeded) {
						EdNewSeiban._StrVal = "";
						EdNewBEda._StrVal = "0";
						EdNewCode._StrVal   = "";
						EdNewName._StrVal   = "";
						EdNewNextEda._StrVal  = "1";
						EdNewKVol._StrVal   = "";
						EdNewNDate._StrVal  = "";
						EdNewNDate.EditDbEdt0.ReadOnly = false;
						EdNewNDate.EditDbEdt0.BackColor = System.Drawing.SystemColors.Window;
					}
				}
			}
		}
		
		private void OnCreateClick(object sender, EventArgs e) {
			MakeProjDataFromInfo();
		}

		/// <summary>
		/// Walks rows under one parent branch (NEXTEDA = dNextEda) that are in the listed statuses.
		/// A row is retired only when its code is no longer listed as a KCODE of dOyaCode in EPBM.
		/// The method then recurses into each row's own branch whether or not that row was retired.
		/// </summary>
		public void Sons_Delete(string dOyaCode, string dSeiban, int dBEda, int dNextEda, ref string DelItem) {
			DeleteContext context = new DeleteContext();
			context.Owner = this;
			context.Messages = "";
			
			if (projCalculator==null) {projCalculator=new AllocationManager(SystemSettings);}
			context.OnRowProcessed = new System.Action<string, int, int>(context.Process);
            EpbmTable epbm=new AlneNix.EpbmTable();
            ProjectTable dbs=new AlneNix.ProjectTable();

			// The status filter decides which rows are visited. Statuses 77, 772, 88 and 882 are
			// included only while KVOL is still positive.
			if (dbs.GetSQLw("select SEIBAN,BEDA,JEDA,RBAN,PSTATUS,CODE,JEDA,PORDER,PEDA,KVOL,INPUTDATE,INPUTUSER from " + AlneNix.AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, dBEda) + " and NEXTEDA=" + dNextEda + " and RBAN=0 and (" +
					"(PSTATUS in (0,2,4,42,1,12,10,102,11,112,13,132,6,62,5,52,50,502,59,592)) or (PSTATUS in (77,772,88,882) and KVOL>0))")) {
				do {	
					context.Messages = "";
					if (! epbm.GetSQL("select KCODE from " + AppStartup.EPBMTbl +" where CODE=" + SqlHelper.MojiIns(dOyaCode) + " and KCODE=" + SqlHelper.MojiIns(dbs.Code))) {
						// For statuses 5, 52, 50, 502, 59 and 592, the matching request rows are
						// also set to ISTATUS 9. The project row's status then becomes 88, or the
						// value from NewDelePStatus for the other statuses, and its quantity
						// becomes 0.
						projCalculator.MentRBan(dbs);
						
						if (TextExtensions.In(dbs.PStatus, new int[] { 5, 52, 50, 502, 59, 592 })) {
							SqlHelper.ExeSQL("update " + AlneNix.AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate() +
									" where " + SqlHelper.MakePOrderEStr(dbs.POrder, dbs.ProcessBranch));
						}


						if (TextExtensions.In(dbs.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 })) {
							dbs.PStatus = 88;
							dbs.KeyVolume = 0;
						} else {
							if (projCalculator==null) {projCalculator=new AllocationManager(SystemSettings);}
							dbs.PStatus = projCalculator.NewDelePStatus(dbs.PStatus);
							dbs.KeyVolume = 0;
						}
						// DelItem collects one line per retired row, plus any text that
						// context.Process leaves in context.Messages, for the caller to log.
						DelItem+= MessageTranslator.TransMsg(2277) + "=" + dbs.Seiban + ", " +
							MessageTranslator.TransMsg(12880) + "=" + dbs.BEda + ", " + 
							MessageTranslator.TransMsg(2278) + "=" + dbs.JobBranch +  ", " + 
							MessageTranslator.TransMsg(1739) + "=" + dbs.Code + "\r\n";
						context.OnRowProcessed(dSeiban, dBEda, dbs.JobBranch);
						DelItem+= context.Messages;
					}
					Sons_Delete(dbs.Code, dSeiban, dBEda, dbs.JobBranch, ref DelItem);
				} while(dbs.Next());
				// Changes to the rows visited in this call are posted once after the loop, after
				// all deeper recursive calls have finished.
				dbs.Post(true);
			}
			epbm.Free();
			dbs.Free();
		}

		/// <summary>
		/// Re-spreads an existing project row, identified by seiban, branch and JEDA. The code is
		/// looked up from that row rather than typed in.
		/// </summary>
		public void TuikaFromInfo() {
			if(TextExtensions.isNull(EdSeiban._StrVal)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(34157) + "\r\n" +
						MessageTranslator.TransMsg(1872));
				return;
			}
			int NextEda;
			TProjRc projRc = new TProjRc();
			projRc.Seiban = EdSeiban._StrVal;
			projRc.BEda = UiMessages.ConvI(BEdaFieldEdit._StrVal);
			projRc.JEda = UiMessages.ConvI(JedaEdit._StrVal);
			if (projRc.JEda == 0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(41367) + "\r\n" +
						MessageTranslator.TransMsg(1872));
				return;
			}
	
			// Refreshes EdCode and EdName from the project row. If no row matches, the empty-code
			// check below stops the add.
			LoadCodeAndName(null, null);
		
			projRc.Code = EdCode._StrVal;
			if ((TextExtensions.isNull(projRc.Code)) || (SqlHelper.GetInt("select count(CODE) from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(projRc.Seiban, projRc.BEda)) <= 0)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(19174));
                return;
			}
			if (TextExtensions.isNull(SqlHelper.GetStr("select ZUBAN from " + AppStartup.EPBMTbl + " where CODE=" + SqlHelper.MojiIns(projRc.Code)))) {
				UiMessages.MsgS(MessageTranslator.TransMsg(35178) + "\r\n" + MessageTranslator.TransMsg(1872));
                return;
			}
			
			string msg = "";
			if(modeComboBox.SelectedIndex==0) {
				msg =   "\r\n\r\n" +
					MessageTranslator.TransMsg(20575) + "\r\n" +
					MessageTranslator.TransMsg(20576) + "\r\n" +
					MessageTranslator.TransMsg(20577);
			}

			if (UiMessages.MsgDlg(MessageTranslator.TransMsg(34158) + msg)) {
				bool HitCheck = false;
				try	{
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(34013),true);
					AppStartup.Counter.StartAbs("Spread...", ProgressCounterForm.DefMax, "", true, false);
					ProjectTable dbs=new AlneNix.ProjectTable();
					AppStartup.Counter.CMsg(EdCode._StrVal);
					// Read inside the transaction so the spread numbers new branches after the
					// current highest live JEDA.
					NextEda = SqlHelper.GetInt("select max(JEDA) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(projRc.Seiban, projRc.BEda) + " and RBAN=0");

					if (dbs.GetSQL("select PDATE,KVOL from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(projRc.Seiban, projRc.BEda, projRc.JEda))) {
						projRc.PDate = dbs.PDate;
						// The new spread uses the existing row's PDATE as its date and its
						// quantity as the quantity.
						projRc.NDate = projRc.PDate;
						projRc.KVol = dbs.KeyVolume;
					} else {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(34159));
					}
					
					DataRowEditor projRow=new AlneNix.DataRowEditor();
					projRow.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(projRc.Seiban, projRc.BEda, projRc.JEda));
					
					if (projCalculator==null) {projCalculator=new AllocationManager(SystemSettings);}

					SqlHelper.LockWithInfoAll(projRc.Code, true);

						projRc.Kahi   = GetKahi();
						bool autoDelete = autoDeleteCheck.Checked;
						// Old child rows are retired through Sons_Delete only when the auto-delete
						// box is unchecked. Any retired rows are written to the log as one entry.
						if (! autoDelete) {
							string DelItem="";
							Sons_Delete(projRc.Code, projRc.Seiban, projRc.BEda, projRc.JEda, ref DelItem);
							if (TextExtensions.isNotNull(DelItem)) {
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(42991) + "\r\n" + DelItem);
							}
						}
						// Unlike the new-entry path, all three flags are passed as false.
						Sons_MakeProjDataFromInfo(projRc.Code, projRc, projRc.KVol, ref NextEda, false, false, false);

						StatusFilterCheck.Checked = false;
						CmbSeiban00.Text = projRc.Seiban;

						MainDh.GetSiboriDataByLinkSQL(SqlHelper.MakeSeibEStr(projRc.Seiban, projRc.BEda));
					SqlHelper.EndTrans(MessageTranslator.TransMsg(34013));
					HitCheck = true;
				} catch (Exception exc)	{
					SqlHelper.RBTransErr(MessageTranslator.TransMsg(34013), exc);
                	return;
				} finally {
					AppStartup.Counter.StopAbs();
					CloseDPnl();
					// Inputs are cleared only after a committed add. On rollback they stay as
					// entered.
					if (HitCheck) {
						EdSeiban._StrVal = "";
						BEdaFieldEdit._StrVal = "0";
						JedaEdit._StrVal = "1";
						EdCode._StrVal   = "";
						EdName._StrVal   = "";
					}
				}
			}
		}

		/// <summary>
		/// Copies the two checkbox states into form fields before the add runs.
		/// </summary>
		private void OnAddClick(object sender, EventArgs e) {
			keepKouteiFlag = autoSpreadCheck.Checked;
			copyOnUpdate = keepRowCheck.Checked;
			TuikaFromInfo();
			
		}

		private void OnNewCodeKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				// The code must appear in EPBM either as a parent CODE or as a child KCODE. Its
				// name must also exist in the code table before it is shown.
				if (0 >= SqlHelper.GetInt("select count(ZUBAN) from " + AlneNix.AppStartup.EPBMTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal) + " or KCODE=" + SqlHelper.MojiIns(EdNewCode._StrVal))) {
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(35179) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + " = " + EdNewCode._StrVal);
					return;
				}
				string NewName = SqlHelper.GetStr("select NAME from " + AppStartup.ZuCdTbl + " where CODE=" + SqlHelper.MojiIns(EdNewCode._StrVal));
				if(TextExtensions.isNull(NewName)) {
					UiMessages.MsgS(MessageTranslator.TransMsg(35180));
                    return;
				}
				EdNewName._StrVal = NewName;
			}
		}


		private void OnFormLoad(object sender, EventArgs e) {
			ClickInvoker.SetFill(listPanel, dialogPanel);
			dialogPanel.Switch(true);
			ClickInvoker.SortEditDb(listPanel, 0, true, false);

			BeginNewEntry(null, null);
			popupButton.Size = EditSeibCode.EditDbBtn0.Size;
			// Places the popup button directly left of the seiban-code button with a 1-pixel gap.
			// For example, a button at Left 200 and Width 20 puts the popup at 179.
			popupButton.Left = EditSeibCode.EditDbBtn0.Left - EditSeibCode.EditDbBtn0.Width - 1;
			
			// If the main record is not already a new row, the seiban record is cleared and a new
			// row is started with HLevel 3. Focus ends on SEIBAN after briefly passing through
			// CODE.
			if (mainProjectHandler.Database.DbState != DataRowState.Added) {
    			seibanRecord.Table.Rows.Clear();
    			mainProjectHandler.On_nvAdd_Click(BtnAdd00, null);
				seibanRecord.HLevel = 3;
				mainProjectHandler.MeisaiFocus("CODE");
				mainProjectHandler.MeisaiFocus("SEIBAN");
			}
		}

		private void OnListVisibleSort(object sender, EventArgs e) {
			if (!Mada) {
				ClickInvoker.SortEditDb(listPanel, 0, true, false);
			}
		}

		private void LoadCodeAndName(object sender, EventArgs e) {

			// Runs only when seiban, branch and JEDA are all filled in; otherwise the previous
			// code and name are left as they are.
			if (TextExtensions.isNotNull(EdSeiban._StrVal) && TextExtensions.isNotNull(BEdaFieldEdit._StrVal) && TextExtensions.isNotNull(JedaEdit._StrVal)) {
				EdCode._StrVal =  SqlHelper.GetStr("select CODE from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(EdSeiban._StrVal) + " and BEDA=" + UiMessages.ConvI(BEdaFieldEdit._StrVal) + " and JEDA=" + UiMessages.ConvI(JedaEdit._StrVal) + " and RBAN=0");
				EdName._StrVal = SqlHelper.GetName(EdCode._StrVal);
			}
		}

		private void OnCodeKeyDownLookup(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				EdName._StrVal = SqlHelper.GetName(EdCode._StrVal);
			}
		}

		private void OnSearchClick(object sender, EventArgs e) {
			if (!Validate()) {
				return;
			}
			// Switches back to the main tab when the sub list is active, so the results appear
			// where MainDh is shown.
			if ((object)ActiveDh == (object)SubDh) { TabCntMain.SelectedTab = TabMain; }

			string wh="";
			// The branch filter applies only together with a seiban; a branch entered without a
			// seiban is ignored.
			if (TextExtensions.isNotNull(EditChkSeiban._StrVal)) {
				wh = " SEIBAN=" + SqlHelper.MojiIns(EditChkSeiban._StrVal);
				if(TextExtensions.isNotNull(EditChkBEda._StrVal)) {
					wh += " and BEDA=" + UiMessages.ConvI(EditChkBEda._StrVal);
				}
			}
			// Lists live rows that have a PORDER but no slip with the same PORDER and PEDA at KBAN
			// 0.
			MainDh.GetData(MainDh.SelectOrgStr + MainDh.FromOrgStr + " where " + SqlHelper.PlusAnd(wh) + " RBAN=0 and " + 
							SqlHelper.IsNotNull("p.PORDER") + " and not exists(select s.PORDER from " + AppStartup.SlipTbl + " s where s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0) " + MainDh.OrderByOrgStr, true);
			if (MainDh.Database.RecordCount<=0) {
				// The empty-result message differs depending on whether a seiban filter was given.
				if(TextExtensions.isNull(wh)) {
					UiMessages.MsgS(MessageTranslator.TransMsg(47060));
				} else {
					UiMessages.MsgS(MessageTranslator.TransMsg(47061));
				}
			}
		}
	}
}
