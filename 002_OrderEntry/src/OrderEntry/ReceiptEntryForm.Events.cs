/*
 * Handles the receipt entry form's buttons, keys and grid clicks. It recalculates the KARIVOL
 * column of the receipt table in SQL. It batch-registers sub records from rows that have a
 * remaining KARIVOL. It builds filters for the main and sub data houses, sets which detail fields
 * are read-only, and drives the LnkA link panel. The handlers share form state: akubuValue (the
 * selected account class), SelectedDMode, isSearchMode, isEnterPressed, cancelRequested and
 * Records.OrgRc. Most handlers end by refreshing the detail view or the button state, so the order
 * of steps inside them matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using System.Data;
namespace OrderEntry
{
	public partial class ReceiptEntryForm : DataEntryForm
	{
		/// <summary>
		/// Recomputes KARIVOL for open receipt rows (KVOL&gt;TJITU) whose HDATE is on or before the
		/// date in EditSakuseiDate. The lock and the update use the same filters. DOLOT=0 codes
		/// apply only when lot calculation is off, and DORIREKIKO=0 codes always apply. When the
		/// main grid holds records, only rows whose SORDER and SEDA appear in the main query are
		/// affected.
		/// </summary>
		private void RecalcKariVolume(object sender, EventArgs e)
		{
			if (!UiMessages.CanJituInput(false)) return;
			string WhereZaikCode = "";
			if (!SystemSettings.CalcLot)
			{
				WhereZaikCode = " and (CODE in (select CODE from " + AppStartup.HeadTbl + " where DOLOT=0))";
			}
			string SeikyuDate = UiMessages.SetDateFormat(EditSakuseiDate.Text);
			int Cnt;
			string WhereZaikCode2;
			string ZaikWhere = "";
			string ArijogaiWhere = "";
			if ((MainData != null) && (MainData.ExistRecord))
			{
				string selOrg = MainDh.SelectOrgStr;
				string fromOrg = MainDh.FromOrgStr;
				string whereAct = TextExtensions.ReplaceOnce(MainDh.MakeWhereStrKouseiHyouji(MainDh.WhereActStr, out ArijogaiWhere, true), "where", "", true);
				string qStr = selOrg + "\r\n" + fromOrg + "\r\n where " + whereAct;
				ZaikWhere = " exists(Select SORDER from (" + qStr + ") ss where ss.SORDER=" + AppStartup.ReceTbl + ".SORDER and ss.SEDA=" + AppStartup.ReceTbl + ".SEDA)";
			}
			// The date is validated only after the filter strings are built. An invalid date
			// leaves without opening a transaction.
			if (!UiMessages.IsDate(SeikyuDate, false, true))
			{
				return;
			}
			WhereZaikCode2 = " and (CODE in (select CODE from " + AppStartup.HeadTbl + " where DORIREKIKO=0))";
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(43748), true);

				// With SetZaikJitu, each row gets the smaller of its remaining volume and the
				// stock total for its code, or 0 if that total is negative. For example, KVOL 10
				// and TJITU 4 give JITU 6: ZAIKSUM 4 yields 4, ZAIKSUM 8 yields 6, and ZAIKSUM -2
				// yields 0. Each row is compared with the full total of its code, and rows without
				// a ZAIK entry are skipped.
				if (SystemSettings.SetZaikJitu)
				{
					SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.ReceTbl + " where KVOL>TJITU and HDATE<=" + SqlHelper.MojiIns(SeikyuDate) + WhereZaikCode + WhereZaikCode2 + SqlHelper.AndPlus(ZaikWhere) + "and exists(Select zz.CODE from " + AppStartup.ZaikTbl + " zz where zz.CODE=" + AppStartup.ReceTbl + ".CODE) )",true);
					Cnt = SqlHelper.ExeSQL(ArijogaiWhere + " update " + AppStartup.ReceTbl + " set KARIVOL=(Select (" + SqlHelper.SQL.Case("Case ",
					                                                                       new List<string> {"when dd.JITU<=dd.ZAIKSUM then dd.JITU","when (dd.JITU>dd.ZAIKSUM)and(dd.ZAIKSUM>=0)then dd.ZAIKSUM"},"else 0 end")+ ") from \r\n" +
					                "(Select * from (select SORDER,SEDA,CODE,KVOL-TJITU as JITU from " + AppStartup.ReceTbl + " where KVOL>TJITU and HDATE<=" + SqlHelper.MojiIns(SeikyuDate) + WhereZaikCode + WhereZaikCode2 + SqlHelper.AndPlus(ZaikWhere) + ") r "
					                + ",(select CODE as CODE2,SUM(ZAIK) as ZAIKSUM from " + AppStartup.ZaikTbl + " group by CODE) z where r.CODE=z.CODE2) dd where "
					                + AppStartup.ReceTbl + ".SORDER=dd.SORDER and " + AppStartup.ReceTbl + ".SEDA=dd.SEDA ) "
					                + SqlHelper.SetInputDate(false) + " where KVOL>TJITU and HDATE<=" + SqlHelper.MojiIns(SeikyuDate) + WhereZaikCode + WhereZaikCode2 + SqlHelper.AndPlus(ZaikWhere) + "and exists(Select CODE from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.ReceTbl + ".CODE) ");
				}
				else
				{
					// Without stock checking, KARIVOL is simply the remaining volume, so KVOL 10
					// and TJITU 4 give 6. Rows are limited by NotEqOrNull on the -999999 KARIVOL
					// value.
					SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.ReceTbl + " Where KVOL>TJITU and HDATE<=" + SqlHelper.MojiIns(SeikyuDate) + " and " + SqlHelper.NotEqOrNull("KARIVOL", "-999999") + WhereZaikCode + WhereZaikCode2 + SqlHelper.AndPlus(ZaikWhere) + ")",true);
					Cnt = SqlHelper.ExeSQL(ArijogaiWhere + "update " + AppStartup.ReceTbl + " set KARIVOL=KVOL-TJITU" + SqlHelper.SetInputDate(false) + " where KVOL>TJITU and HDATE<=" + SqlHelper.MojiIns(SeikyuDate) + " and " + SqlHelper.NotEqOrNull("KARIVOL", "-999999") + WhereZaikCode + WhereZaikCode2 + SqlHelper.AndPlus(ZaikWhere));
				}
				// The transaction is closed before the redisplay, so the grid reads the committed
				// values. Cnt then picks either the no-rows message or the message with the count
				// appended.
				SqlHelper.EndTrans(MessageTranslator.TransMsg(43748));
				Redisplay(0);
				if (Cnt == 0)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(32703));
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(32704) + Cnt.ToString());
				}
			}
			catch (Exception ex)
			{
				// Any failure in the lock or the update rolls back the whole transaction, and no
				// count message is shown.
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(43748), ex);
			}
		}
		/// <summary>
		/// Registers one new sub record for every main-query row that still has a nonzero KARIVOL
		/// and KVOL-TJITU&gt;0. Each row uses its own "Ikkatu" transaction. A missing account type
		/// only shows a message; processing continues with a null KubuRec.
		/// </summary>
		private void BatchRegister(object sender, EventArgs e)
		{
			string WhereMain = "";
			string OrderOption;
			MainDh.EndEditAll();
			SubDh.EndEditAll();
			TAkubu KubuRec = GetAKTYpe(GetAkubuFromBar());
			if (TextExtensions.isNull(KubuRec))
			{
				Msg(MessageTranslator.TransMsg(30404));
			}
			// Pending added or modified detail edits are dropped so they do not mix with the
			// batch-created records.
			if (TextExtensions.In(SubDh.State, new DataRowState[] { DataRowState.Modified, DataRowState.Added }))
			{
				SubDh.CancelEdit();
			}
			
			if (!UiMessages.CanJituInput(false)) return;
			ReceiptTableAccess GetDt = new ReceiptTableAccess();
			try
			{
				// Outside the err mode, the form is switched to New mode before rows are
				// generated.
				if (SelectedDMode != TDMode.err)
				{
					ClickInvoker.Click(BtnNew000, true);
					BtnNew000.Checked = true;
				}
				if (!MainDh.BtnAll.Checked)
				{
					MainData.Open();
				}
				if (!SubDh.Active)
				{
					SubDh.GetNoRecord();
				}
				WhereMain = MainDh.SiboriWhereBun(MainDh.SearchPanel, MainDh.SearchPanel.BtnDo.Checked, MainDh.SearchPanel.BtnAnd.Checked, "");
				// Without a narrowing condition or the All button, the batch is refused, so it
				// never runs over the whole table unasked.
				if (!MainDh.SiboriAri && !MainDh.BtnAll.Checked)
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(36700) + "\r\n" + MessageTranslator.TransMsg(36701));
					return;
				}
				string selOrg = MainDh.SelectOrgStr;
				string fromOrg = MainDh.FromOrgStr;
				string whereOrg = MainDh.WhereOrgStr;
				// Rows are processed in OYAK descending, then NDATE, SORDER and SEDA order, so the
				// records are registered in that sequence.
				string orderPart = " order by h.OYAK desc,r.NDATE,r.SORDER,r.SEDA";
				WhereMain = MainDh.MakeWhere(whereOrg, true, WhereMain);
				WhereMain = MainDh.MakeWhere(WhereMain, true, AppStartup.LedgerDb.NotEqOrNull("r.KARIVOL", "0") + " and r.KVOL-r.TJITU>0 ");
				OrderOption = selOrg + "\r\n" + fromOrg + "\r\n where " + WhereMain + "\r\n" + orderPart;
				if (GetDt.GetSQL(OrderOption, false))
				{
					string iDate;
					bool askConfirm = false;
					// Picks the date for the records. An automatic task uses today without asking.
					// If FDate already equals today, the confirmation further down is used.
					// Otherwise the user is prompted until a valid date is entered or the prompt
					// is cancelled, and each retry starts again from ReceiptRecord.FDate.
					while (true)
					{
						if (AppGlobals.AutoTask.On)
						{
							iDate = AppGlobals.Today19S;
							break;
						}
						iDate = UiMessages.ShowDateFormat(ReceiptRecord.FDate);
						if (iDate == AppGlobals.Today19S)
						{
							askConfirm = true;
							break;
						}
						if (!UiMessages.InputQuery(MessageTranslator.TransMsg(15649), MessageTranslator.TransMsg(15650), ref iDate, null, true))
						{
							return;
						}
						if (UiMessages.SetDateFormatChk(ref iDate, true))
						{
							break;
						}
					}
					if (askConfirm && !UiMessages.MsgDlgSW(true, MessageTranslator.TransMsg(455)))
					{
						return;
					}
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(522), false);
					TReceRc All;
					All = default(TReceRc);
					isSearchMode = true;
					// The loop body runs for the current row before Next is called, so the first
					// row from GetSQL is included.
					do
					{

						SqlHelper.BeginTrans("Ikkatu", true);
						ReceiptRecord.FDate = iDate;
						SetNewData(GetDt, ref SubRActData);
					
						All = GetDt.All;
						try
						{
							// If a code cannot be locked, that row's transaction is rolled back
							// and the whole batch stops. The finally block still runs.
							if (!SqlHelper.LockWithCode(All.Code, true))
							{
								((SqlBuilder)SqlHelper).RBTrans("Ikkatu");
								return;
							}
							SubDh.On_nvAdd_Click(null, null);
							UiMessages.MsgF(Footer, MessageTranslator.TransMsg(416));
							SubRActData.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
							SubRActData.IDate = AppGlobals.Today19S;
							// The row's KariVol is written into both UnitPrice and
							// OriginalUnitPrice of the new sub record.
							SubRActData.UnitPrice = GetDt.KariVol;
							SubRActData.OriginalUnitPrice = GetDt.KariVol;
						
							Touroku(KubuRec, TDMode.New, true);
						
							SqlHelper.EndTrans("Ikkatu");
						}
						catch (Exception ex)
						{
							// An error on one row rolls back only that row, and the loop moves on
							// to the next one.
							SqlHelper.RBTransErr("Ikkatu", ex);
						}
						UserAccess.KIkkatuMode = false;
					} while (GetDt.Next());
				}
				else
				{
					UiMessages.MsgS(MessageTranslator.TransMsg(458));
				}
			}
			finally
			{
				isSearchMode = false;
				GetDt.Free();
				AppStartup.Log.End(MessageTranslator.TransMsg(529), false);
				SubDh.GetNoRecord();
				Redisplay(0);
				DblPanelKarisuu.Switch();
			}
		}
		/// <summary>
		/// isAddingFromButton is set only for the duration of the click, so On_BtnAdd_Click takes
		/// its numbering branch for this path alone.
		/// </summary>
		private void AddNewRecord(object sender, EventArgs e)
		{
			isAddingFromButton = true;
			ClickInvoker.Click(BtnAdd00, true);
			isAddingFromButton = false;
		}
		/// <summary>
		/// Does nothing until CaleOpened is set. It then picks the default mode and list view from
		/// the toolbar switches and applies the read-only and add-button rules for the current
		/// akubu.
		/// </summary>
		public override void Each_Shown(object sender, EventArgs e)
		{
			if (!CaleOpened) return;
			if (!BarMode.BtnV.Checked)
			{
				ClickInvoker.Click(BtnNew000, true);
			}
			if (!PlanOnBar.BtnV.Checked && !LeftToolBar.BtnV.Checked)
			{
				ClickInvoker.Click(BtnList_S, true);
			}
			ClickInvoker.SortToolBar(this, PnlHeader);
			akubuValue = GetAkubuFromBar();
			ApplyEntryReadOnly();
			SetAddBtn();
			if (!AppGlobals.TextReadWrite && SystemSettings.SelectFuseiData)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(37883) + "\r\n" + MessageTranslator.TransMsg(37884) + "\r\n" + MessageTranslator.TransMsg(37885));
			}
		}
		private void LnkAPanelClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the form while the link panel is open closes the panel first and clears both
			// panel flags, as CancelLnkA does.
			if (LinkPanel.Visible)
			{
				LinkPanel.On_BtnClose_Click(sender, e);
				cancelRequested = false;
				isEnterPressed = false;
			}
		}
		/// <summary>
		/// Builds the extra WHERE text for each data house. LinkAHandle gets only the base filter.
		/// MainDh gets mode, akubu and remote-act conditions joined with BetweenAnd. SubDh in Modi
		/// mode with SelectFuseiData gets a customer-mismatch filter and nothing else. Any other
		/// case falls through to the MinusJitu check.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string rtn = "";
			if (Dh == LinkAHandle)
			{
				return base.MakeFilter(Dh);
			}
			else if (Dh == MainDh)
			{
				if (SubModeButton.Checked)
				{
					rtn = " r.KARIVOL>0";
				}
				else if (ShukkaModeButton.Checked)
				{
					rtn = " " + SqlHelper.IsNotNull("PSUMI", false);
				}
				// The checks run in order, so a later button overrides the earlier text: S beats
				// X, and X beats V. For example, with only V checked the result is "
				// (r.KVOL>r.TJITUM) and  (r.KVOL>r.TJITU)". KVOL>TJITU is always appended.
				if (BtnAKubu_S.Checked || BtnAKubu_V.Checked || BtnAKubu_X.Checked)
				{
					string AriJ = "";
					if (!BtnAKubu_X.Enabled || BtnAKubu_V.Checked)
					{
						AriJ = " (r.KVOL>r.TJITUM) and ";
					}
					if (BtnAKubu_X.Checked)
					{
						AriJ = "(r.TJITUM-r.TJITU>0) and ";
					}
					if (BtnAKubu_S.Checked)
					{
						AriJ = "(r.TJITUM=0) and ";
					}
					AriJ = AriJ + " (r.KVOL>r.TJITU)";
					if (!AppStartup.Network.CanInputNaiji)
					{
						AriJ = AriJ + "and r.RSTATUS = 0";
					}
					// The akubu part is also stored on the data house as FilterAriJogaiStr,
					// separate from the combined filter returned below.
					Dh.FilterAriJogaiStr = AriJ;
					rtn = SqlHelper.BetweenAnd(rtn, AriJ);
				}
				// When remote act is in use, main rows that already have an AAct record are
				// hidden. Such a record is linked by PORDER/PEDA, has ASTATUS 0 or 2, has a DKUBU
				// built from "RA-" plus DKubuNew, and has an AKUBU in jSeikiKubu.
				if (SystemSettings.UseRemoteAct)
				{
					if (!SystemSettings.NotUseWroteFlagOnRemoteAct)
					{
						if (Dh == MainDh)
						{
							string sSub = "Not Exists(select * from " + AppStartup.AActTbl + " a where a.DKUBU=" + SqlHelper.MojiIns("RA-" + SystemSettings.DKubuNew) + " and a.PORDER=r.SORDER and a.PEDA=r.SEDA and a.ASTATUS in(0,2) and a.AKUBU in(" + AppGlobals.jSeikiKubu + "))";
							rtn = SqlHelper.BetweenAnd(rtn, sSub);
						}
					}
				}
				return SqlHelper.BetweenAnd(rtn, base.MakeFilter(Dh));
			}
			else if (Dh == SubDh)
			{
				if (SystemSettings.SelectFuseiData)
				{
					if (TextExtensions.In(SelectedDMode, new object[] { TDMode.Modi }))
					{
						// If the RCUST field is missing, a message is shown and an empty filter is
						// returned instead of one that would reference the absent column.
						if (!SubDh.Database.FieldExist("RCUST"))
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(37886) + "\r\n" + MessageTranslator.TransMsg(37887));
							return "";
						}
						return " rc.CUST<>r.CUST";
					}
				}
			}
			// MinusJitu keeps only rows with positive JITU whose AKUBU is not R or whose head has
			// DOSEIBAN 0.
			if (TextExtensions.In(SelectedDMode, new object[] { TDMode.MinusJitu }))
			{
				return SqlHelper.BetweenAnd(base.MakeFilter(Dh), "(r.JITU>0) and (r.AKUBU <> " + SqlHelper.MojiIns("R") + " or h.DOSEIBAN = 0)");
			}
			return base.MakeFilter(Dh);
		}
		/// <summary>
		/// A key the grid consumes via KeyEffectOnGrid is not handled again. Insert can both click
		/// Add and load the current row. The post and cancel keys go to the link panel's buttons
		/// whenever they are visible, and to the form's own buttons otherwise.
		/// </summary>
		public override void TX00_KeyDown(object sender, KeyEventArgs e)
		{
			if (ActiveDh.Grid != null)
			{
				if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode, false)) return;
			}
			if (e.KeyCode == Keys.Insert)
			{
				if (LeftToolBar.BtnV.Checked)
				{
					if (BtnAdd00.Enabled)
					{
						ClickInvoker.ClickV(BtnAdd00, ref e);
					}
				}
				// In New mode, Insert loads the main row into the detail. In MinusJitu, Modi or
				// Del mode, it redisplays the current sub row instead.
				if (PlanOnBar.BtnV.Checked || SelectedDMode == TDMode.New || SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del || SelectedDMode == TDMode.MinusJitu)
				{
					if (SelectedDMode == TDMode.New)
					{
						if (MainDh.Grid.CurrentRow != null)
							MainDh_g_Click(sender, e);
					}
					if (SelectedDMode == TDMode.MinusJitu || SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del)
					{
						if (SubDh.Grid.CurrentRow != null)
						{
							SubDh.MeisaiHyouji();
						}
					}
				}
			}
			else if (TextExtensions.In(e.KeyCode, new Keys[] { SystemSettings.KeyPost }))
			{
				if (LinkPanel.Visible && LinkPanel.BtnDo.Visible)
				{
					ClickInvoker.ClickV(LinkPanel.BtnDo, ref e);
				}
				else
				{
					ClickInvoker.ClickV(BtnTouroku00, ref e);
				}
			}
			else if (TextExtensions.In(e.KeyCode, new Keys[] { SystemSettings.KeySubBtn }))
			{
				ClickInvoker.ClickV(BtnAdd00, ref e);
			}
			else if (e.KeyCode == SystemSettings.KeyCancel)
			{
				if (LinkPanel.Visible && LinkPanel.BtnCancel.Visible)
				{
					ClickInvoker.ClickV(LinkPanel.BtnCancel, ref e);
				}
				else
				{
					ClickInvoker.ClickV(BtnCancel00, ref e);
				}
			}
			else
			{
				base.TX00_KeyDown(sender, e);
			}
		}
		/// <summary>
		/// When New mode is combined with an except-mode akubu, the form switches to the list view
		/// before the base reload. The MinusJitu sign rules are applied again after the base
		/// handler runs.
		/// </summary>
		public override void On_BtnAll_Click(object sender, EventArgs e)
		{
			BtnTouroku00.Text = MessageTranslator.TransMsg(27);
			if (TextExtensions.In(SelectedDMode, new object[] { TDMode.New }) && isExceptMode(akubuValue))
			{
				ClickInvoker.Click(BtnList_S, true);
			}
			
			base.On_BtnAll_Click(sender, e);
			if (SelectedDMode == TDMode.MinusJitu)
			{
				MeisaiSet_forMinusJitu(SubRActData);
			}
		}
		/// <summary>
		/// Like On_BtnAll_Click, it reapplies the MinusJitu values after the base redisplay.
		/// </summary>
		public override void On_BtnSaihyouji_Click(object sender, EventArgs e)
		{
			base.On_BtnSaihyouji_Click(sender, e);
			if (SelectedDMode == TDMode.MinusJitu)
			{
				MeisaiSet_forMinusJitu(SubRActData);
			}
		}
		/// <summary>
		/// Add is enabled only when an akubu is selected, the mode is err and that akubu is in
		/// except mode.
		/// </summary>
		public void SetAddBtn()
		{
			SetBtnAndSkipFlg(false);
			BtnAdd00.Enabled = TextExtensions.isNotNull(akubuValue) && SelectedDMode == TDMode.err && isExceptMode(akubuValue);
		}
		/// <summary>
		/// Applies the same AkubuSetter, with ky as CodeSuffix, to both toolbars so they stay in
		/// step.
		/// </summary>
		private void SetAkubuOnGroups(string ky)
		{
			Action<SingleButtonToolBar> Fe = new AkubuSetter { CodeSuffix = ky }.ApplyFilter;
			Fe(PlanOnBar);
			Fe(LeftToolBar);
		}
		/// <summary>
		/// Clears the checks on both toolbars, keeping sender. If the setter's Keep ends up null,
		/// the stored akubu is reset to empty.
		/// </summary>
		private void SetAkubuAndClear(object sender)
		{
			AkubuSetterWithValue setter = new AkubuSetterWithValue { Keep = sender };
			Action<SingleButtonToolBar> Fe = setter.ClearChecks;
			Fe(PlanOnBar);
			Fe(LeftToolBar);
			if (setter.Keep == null) akubuValue = "";
		}
		/// <summary>
		/// Runs when an akubu button is chosen. The key is read from the clicked MacroButton, and
		/// Hikiate is enabled only for "R". The detail, read-only rules and view are then refreshed
		/// for the new account class. currentKey is updated last, so the "X" check below also sees
		/// the previous key.
		/// </summary>
		private void MainRowChanged(object sender, EventArgs e)
		{
			SetAkubuAndClear(sender);
			akubuValue = GetAKubuKey((MacroButton)sender);
			HikiateButton.Enabled = akubuValue == "R";
			viewSwitcher.Switch(-1);
			if (isExceptMode(akubuValue))
			{
				MainDh.GetNoRecord();
			}
			// Outside Modi mode, choosing an akubu that is not in jSeikiKubuSet cancels the
			// current entry.
			if (TextExtensions.NotIn(SelectedDMode, new object[] { TDMode.Modi }))
			{
				if (TextExtensions.NotIn(akubuValue, AppGlobals.jSeikiKubuSet))
				{
					ClickInvoker.Click(BtnCancel00, true);
				}
			}
			if (TextExtensions.NotIn(SelectedDMode, new object[] { TDMode.New }))
			{
				SaiHyoujiSub(0);
			}
			if (TextExtensions.NotIn(SelectedDMode, new object[] { TDMode.Del }))
			{
				if (SubData.ExistRecord)
				{
					SubData.AccountClass = akubuValue;
				}
			}
			if (TextExtensions.isNotNull(Akubu2Editor._StrVal))
			{
				ComputeAllocation((ReceiptTableAccess)MainData, ref SubRActData);
			}
			ApplyEntryReadOnly();
			SubDh.MeisaiHyouji();
			if (!isSearching && !isSearchMode)
			{
				Redisplay(0);
			}
			
			// When the main and sub rows no longer share SORDER and SEDA, err mode tries to move
			// the main grid to the sub row. If that row is not found, it clears the main grid.
			if (MainData.SOrder != SubData.SOrder || MainData.SlipNumber != SubData.SlipNumber)
			{
				if (SelectedDMode == TDMode.err && !MainDh.Grid.Locate("SORDER,SEDA", new object[] { SubData.SOrder, SubData.SlipNumber }))
				{
					MainDh.GetNoRecord();
				}
			}
			if (akubuValue == "X" || currentKey == "X")
			{
				SubDh.MeisaiClear();
			}
			if (SelectedDMode == TDMode.MinusJitu)
			{
				MeisaiSet_forMinusJitu(SubRActData);
			}
			SetAddBtn();
			currentKey = akubuValue;
		}
		/// <summary>
		/// Starts a new detail row and fills in numbering, date, time and customer. With &amp;&amp;
		/// binding tighter than ||, fresh numbers come from an Add-button click, from method 1 with
		/// no fubanSOrder, or from method 2. Method 1 with a fubanSOrder reuses it with lastEda.
		/// Method 0 leaves SORDER empty, SEDA 0 and BUN 1.
		/// </summary>
		public override void On_BtnAdd_Click(object sender, EventArgs e)
		{
			SubDh.On_nvAdd_Click(BtnAdd00, null);
			MasterChecker.Clear();
			SubData.AccountClass = akubuValue;
			if (isAddingFromButton || SystemSettings.FubanMethodSonataJ == 1 && TextExtensions.isNull(fubanSOrder) || SystemSettings.FubanMethodSonataJ == 2)
			{
				SubData.SOrder = UiMessages.GetSetLastOrder(11, SystemSettings.MultiSetHandOrder);
				SubData.SlipNumber = UiMessages.GetMaxEdaPlusOne(11, SubData.SOrder);
				SubData.Portion = SqlHelper.GetMaxBunRAct1(SubData.SOrder, SubData.SlipNumber);
			}
			else if (SystemSettings.FubanMethodSonataJ == 1)
			{
				SubData.SOrder = fubanSOrder;
				SubData.SlipNumber = lastEda;
				SubData.Portion = SqlHelper.GetMaxBunRAct1(SubData.SOrder, SubData.SlipNumber);
			}
			else if (SystemSettings.FubanMethodSonataJ == 0)
			{
				SubData.SOrder = "";
				SubData.SlipNumber = 0;
				SubData.Portion = 1;
			}
			// The date of the previous batch or entry in ReceiptRecord.FDate is carried over.
			// Today is used only when it is empty.
			if (TextExtensions.isNotNull(ReceiptRecord.FDate))
			{
				SubData.FDate = ReceiptRecord.FDate;
			}
			else
			{
				SubData.FDate = AppGlobals.Today19S;
			}
			SubData.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
			if (SystemSettings.DoCustRenzokuJExpt)
			{
				SubData.Cust = lastCust;
			}
			else
			{
				SubData.Cust = "";
			}
			SetBtnAndSkipFlg(true);
			SubDh.MeisaiHyouji();
			// CODE is focused first. Focus then moves to the field named in the control-table row
			// for this form's upper-cased name and the EDITFOCUS key.
			SubDh.MeisaiFocus("CODE");
			string CursorFolk = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
			SubDh.MeisaiFocus(CursorFolk);
		}
		/// <summary>
		/// The toolbar akubu is cleared before the base mode change. New mode then discards the
		/// original record and shows the list, while Modi mode keeps a copy of the current sub
		/// record in ReceiptRecordCopy.
		/// </summary>
		public override void DModeSentakuBtn_Click(object sender, EventArgs e)
		{
			SetAkubuOnGroups("");
			base.DModeSentakuBtn_Click(sender, e);
			if (TextExtensions.In(SelectedDMode, new object[] { TDMode.New }))
			{
				Records.OrgRc.Clear();
				ClickInvoker.Click(BtnList_S, true);
			}
			else if (TextExtensions.In(SelectedDMode, new object[] { TDMode.Modi }))
			{
				ReceiptRecordCopy = ((RActTable)SubDh.Database).All;
			}
			ApplyEntryReadOnly();
			SetAddBtn();
			SubDh.GetNoRecord();
		}
		/// <summary>
		/// Sets the read-only state and colour of the detail fields. The key fields SORDER, SEDA,
		/// BUN and CODE get en, which is false only for an except-mode akubu in err mode. That is
		/// the same mode test that enables Add.
		/// </summary>
		private void ApplyEntryReadOnly()
		{
			SubDh.SetReadOnlyAndColor(false, true, true, BtnDel000.Checked);
			SubDh.SetReadOnlyAndColor("AKUBU", true);
			bool en = !isExceptMode(akubuValue) || SelectedDMode != TDMode.err;
			SubDh.SetReadOnlyAndColor("SORDER", en);
			SubDh.SetReadOnlyAndColor("SEDA", en);
			SubDh.SetReadOnlyAndColor("BUN", en);
			SubDh.SetReadOnlyAndColor("CODE", en);
			SubDh.SetReadOnlyAndColor("CCODE", TextExtensions.In(akubuValue, AppGlobals.jSeikiKubuSet) || TextExtensions.In(SelectedDMode, new object[] { TDMode.Del }));
			// In MinusJitu mode, the same flag replaces the earlier CCODE setting and covers all
			// the price, date and link fields.
			if (SelectedDMode == TDMode.MinusJitu)
			{
				SubDh.SetReadOnlyAndColor("AKUBU2", en);
				SubDh.SetReadOnlyAndColor("NYUKINJYOGAI", en);
				SubDh.SetReadOnlyAndColor("CUST", en);
				SubDh.SetReadOnlyAndColor("CCODE", en);
				SubDh.SetReadOnlyAndColor("HOKAN", en);
				SubDh.SetReadOnlyAndColor("CRATE", en);
				SubDh.SetReadOnlyAndColor("TAX", en);
				SubDh.SetReadOnlyAndColor("HPRICE", en);
				SubDh.SetReadOnlyAndColor("IDATE", en);
				SubDh.SetReadOnlyAndColor("NOUBA", en);
				SubDh.SetReadOnlyAndColor("LOTNAME", en);
				SubDh.SetReadOnlyAndColor("IPORDER", en);
				SubDh.SetReadOnlyAndColor("IEDA", en);
				SubDh.SetReadOnlyAndColor("IBUN", en);
				SubDh.SetReadOnlyAndColor("DORIREKIKO", en);
				SubDh.SetReadOnlyAndColor("DDATE", en);
				SubDh.SetReadOnlyAndColor("FROMPS", en);
				SubDh.SetReadOnlyAndColor("KEIRI", en);
				SubDh.SetReadOnlyAndColor("APRICE", en);
				SubDh.SetReadOnlyAndColor("URIAGEGAKU", en);
			}
			// This runs last, so when customer input is not allowed, CUST follows the
			// jSeikiKubuSet rule even in MinusJitu mode.
			if (SystemSettings.CanInputCustAtJInpt == false)
			{
				SubDh.SetReadOnlyAndColor("CUST", TextExtensions.In(akubuValue, AppGlobals.jSeikiKubuSet));
			}
		}
		/// <summary>
		/// Every main column is first flagged, and then KARIVOL alone is unflagged, so it is the
		/// one column treated differently.
		/// </summary>
		private void ResetMainReadOnly()
		{
			MainDh.SetReadOnlyAndColor(true);
			MainDh.SetReadOnlyAndColor("KARIVOL", false);
		}
		/// <summary>
		/// Only direct children of PnlNaviMeisai are cleared, because Controls is not searched
		/// recursively.
		/// </summary>
		public override void On_LblUeBtn_Click(object sender, EventArgs e)
		{
			foreach (Control c in PnlNaviMeisai.Controls)
			{
				if (c is EditDbControl)
				{
					((EditDbControl)c)._StrVal = "";
				}
			}
		}
		/// <summary>
		/// Rebuilds the saved LnkA rows for one SORDER/SEDA/BUN. The list is emptied first, so no
		/// match leaves it empty.
		/// </summary>
		private void LoadLnkARecords(TRActRc record)
		{
			Records.OrgLnkARc.Clear();
			LnkATable RS = new LnkATable();
			if (RS.GetSQL("select * from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(record.SOrder, record.SEda, record.Bun, ""), false))
			{
				do
				{
					Records.OrgLnkARc.Add(RS.All);
				} while (RS.Next());
			}
		}
		private void SetOrgRecord(TRActRc record)
		{
			Records.OrgRc = record;
		}
		private void ForwardMainClick(object sender, EventArgs e)
		{
			MainDh_g_Click(sender, e);
		}
		/// <summary>
		/// Scrolling the sub grid makes the newly current row the saved original record.
		/// </summary>
		public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			base.On_AfterScroll(Dh, e);
			if (Dh == SubDh)
			{
				SetOrgRecord(SubRActData.All);
			}
		}
		/// <summary>
		/// Loads the clicked row into the detail. New and err modes build a fresh record from the
		/// main row. Other modes copy the popup database row, with its input date, user and user
		/// fields, then call AcceptChanges so the copy starts unmodified. The akubu is taken from
		/// that record.
		/// </summary>
		public virtual void MainDh_g_Click(object sender, EventArgs e)
		{
			if (!ActiveDh.StartEvent) return;
			BtnTouroku00.Text = MessageTranslator.TransMsg(27);
			if (sender == MainDh.Grid && this.isExceptMode(akubuValue))
			{
				ClickInvoker.Click(BtnList_S, true);
			}
			if (TextExtensions.In(SelectedDMode, TDMode.New, TDMode.err))
			{
				Records.OrgRc.Clear();
				isSearchMode = true;
				SetNewData((ReceiptTableAccess)MainData, ref SubRActData);
				isSearchMode = false;
				SubDh.MeisaiHyouji();
				return;
			}
			SubRActData.Table.Rows.Clear();
			SubRActData.AddRow(true);
			SqlHelper.CopyDt2Dt(PopupHandler.Database, SubRActData, null, false, null, true, true);
			SubRActData.InputDate = PopupHandler.Database.InputDate;
			SubRActData.InputUser = PopupHandler.Database.InputUser;
			if (SubRActData.ExistRecord)
			{
				SqlHelper.UserFldMakeActData(SubRActData, PopupHandler.Database, ActiveDh.Grid.Rows[ActiveDh.Grid.GetDtRowIndex(ActiveDh.Database.CurrentIndex)], PopupHandler.GrdFieldStr);
			}
			SubRActData.AcceptChanges();
			SetOrgRecord(SubRActData.All);
			akubuValue = Records.OrgRc.AKubu;
			this.SetAkubuOnGroups(akubuValue);
			if (SelectedDMode == TDMode.MinusJitu)
			{
				MeisaiSet_forMinusJitu(SubRActData);
			}
			else
			{
				SubDh.MeisaiHyouji();
			}
		}
		/// <summary>
		/// Only the Up and Down keys reload the detail. In MinusJitu mode they reapply the negative
		/// values instead of rebuilding from the main row.
		/// </summary>
		private void OnMainKeyNavigate(object sender, KeyEventArgs e)
		{
			if (TextExtensions.In(e.KeyCode, new Keys[] { Keys.Up, Keys.Down }))
			{
				if (SelectedDMode == TDMode.MinusJitu)
				{
					MeisaiSet_forMinusJitu(SubRActData);
				}
				else
				{
					isSearchMode = true;
					SetNewData((ReceiptTableAccess)MainData, ref SubRActData);
					isSearchMode = false;
					SubDh.MeisaiHyouji();
				}
			}
		}
		/// <summary>
		/// Prepares a sub record for MinusJitu entry. An empty table is left alone. The amounts are
		/// forced negative with -Abs, so 500 and -500 both become -500. KEIRI is set to 0 and
		/// SkyOrder is blanked. TURIAGE is written to SubRActData, and every call above passes that
		/// same table: for example, -500 plus tax -50 gives -550.
		/// </summary>
		public void MeisaiSet_forMinusJitu(RActTable RActData)
		{
			if (RActData.Table.Rows.Count == 0) return;
			RActData.UnitPrice = -System.Math.Abs(RActData.UnitPrice);
			RActData.OriginalUnitPrice = -System.Math.Abs(RActData.OriginalUnitPrice);
			RActData.Discount = -System.Math.Abs(RActData.Discount);
			RActData.UriageGaku = -System.Math.Abs(RActData.UriageGaku);
			RActData.Tax = -System.Math.Abs(RActData.Tax);
			RActData.Keiri = 0;
			RActData.SkyOrder = "";
			if (!AppGlobals.TextReadWrite)
			{
				SubRActData.SetDcm("TURIAGE", SubRActData.UriageGaku + SubRActData.Tax);
				SubRActData.IDate = AppGlobals.Today19S;
				SubRActData.FDate = AppGlobals.Today19S;
				SubDh.MeisaiHyouji();
			}
			Records.OrgRc.Clear();
		}

		/// <summary>
		/// Checks the link records. On an exception, the error is shown and the panel stays open.
		/// On success, the allocations are maintained from the panel's data and the panel is
		/// closed.
		/// </summary>
		private void ConfirmLnkA(object sender, EventArgs e)
		{
			bool rB = true;
			try
			{
				CheckLnkA(SelectedDMode, SubRActData.All, null);
				AppStartup.Err.Return();
			}
			catch (Exception ex)
			{
				rB = false;
				AppStartup.Err.Show("", ex, 0);
			}
			if (rB)
			{
				MentHikiateFromLnkA(SubRActData, (LnkATable)LinkAHandle.Database, SelectedDMode, false);
				LinkPanel.Switch(false);
				isEnterPressed = false;
			}
		}
		private void CancelLnkA(object sender, EventArgs e)
		{
			LinkPanel.Switch(false);
			cancelRequested = false;
			isEnterPressed = false;
		}
		/// <summary>
		/// Builds the link records for the row and shows the panel only if any match. In MinusJitu
		/// mode, the highest BUN of the order and slip is used instead of the row's own BUN.
		/// isEnterPressed is set once the panel has focus.
		/// </summary>
		private void ShowLnkAPanel(RActTable rActData)
		{
			TDMode dmode = GetDMode();
			MakeLnkA(rActData, dmode);
			string sOrder = rActData.SOrder;
			int sEda = rActData.SlipNumber;
			int sBun = rActData.Portion;
			if (dmode == TDMode.MinusJitu)
			{
				sBun = SqlHelper.GetMaxBunRAct1(sOrder, sEda);
			}
			LinkAHandle.GetSiboriData(SqlHelper.MakeSOrderEBStr(sOrder, sEda, sBun, "a"), "", true);
			if (LinkAHandle.Database.Table.Rows.Count == 0) return;
			LinkPanel.Switch(true);
			LinkPanel.BringToFront();
			LinkPanel.topPanel.Focus();
			LinkPanel.BtnDo.Select();
			isEnterPressed = true;
		}
		/// <summary>
		/// Loads the LnkA rows for the record's SORDER/SEDA/BUN and, if any exist, processes them
		/// in Del mode, passing fromModi through.
		/// </summary>
		public void DeleteLnkA(RActTable rd, bool fromModi = false)
		{
			LnkATable RS = new LnkATable();
			if (RS.GetSQL("select * from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(rd.SOrder, rd.SlipNumber, rd.Portion, ""), false))
			{
				MentHikiateFromLnkA(rd, RS, TDMode.Del, fromModi);
			}
		}
	}
}
