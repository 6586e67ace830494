/*
 * Validates a receipt record before it is saved and picks the stock or purchase row a line draws
 * from. NewActCheck runs the checks in a fixed order: order key and parent record, item, dates,
 * category codes, quantity limits, then CheckLnkA for linked rows, then customer, storage and
 * price rows. SetMotoRcR fills Records.MotoReceRc early, and the quantity checks after it read
 * that record together with Records.OrgRc. Most problems are collected through Err.Pool; a few go
 * through Err.Exit or CancelProc, and two declined confirmations make NewActCheck return false.
 * AllocateStock reads Records.ItemRc, which NewActCheck fills through itemResolver.SetItem.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
	public partial class ReceiptEntryForm : DataEntryForm
	{
		/// <summary>
		/// Sets act.iBun and act.fromPS from the first row with a positive balance, trying SActTbl
		/// ("S") first and PActTbl ("P") only if no S row qualified. For example, S rows with
		/// balances 0 and 5 give the second row's Portion and "S", and PActTbl is never queried.
		/// When iBun is already set, the summed balance of that exact row is compared with
		/// OriginalUnitPrice instead. If iBun is 0 and no row is positive, act is left as it was
		/// and no message is shown.
		/// </summary>
		private void AllocateStock(ref AlneNix.RActTable act)
		{
			// Every query below is keyed on act.iPOrder, so an empty order number is reported
			// first.
			if (AlneNix.TextExtensions.isNull(act.iPOrder))
			{
				AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34428));
			}
			if (act.iBun == 0)
			{
				AlneNix.DataRowEditor stock = new AlneNix.DataRowEditor();
				// The balance JITU0-TUVOL-KARIUVOL is computed per row in SQL, limited to the same
				// order, branch and HOKAN as act. The do/while reads the current row before the
				// first Next call.
				if (stock.GetSQL("select JITU0-TUVOL-KARIUVOL as Zan,PEDA,BUN from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKStr(act.iPOrder, act.iEda, 0, "") + " and HOKAN = " + SqlHelper.MojiIns(act.Hokan)))
				{
					do
					{
						// For items with DoSeiban set, SeibanHikiateZan receives act by ref along
						// with this row's balance before the positive-balance test.
						if (AlneNix.TextExtensions.NotIn(Records.ItemRc.DoSeiban, 0))
						{
							SeibanHikiateZan(ref act, stock.Balance);
							if (stock.Balance > 0m)
							{
								act.iBun = stock.Portion;
								act.fromPS = "S";
								return;
							}
						}
						if (stock.Balance > 0m)
						{
							act.iBun = stock.Portion;
							act.fromPS = "S";
							return;
						}
					}
					while (stock.Next());
				}
				// This query also filters by CODE, unlike the SActTbl one.
				if (stock.GetSQL("select JITU0-TUVOL-KARIUVOL as Zan,BUN from " + AlneNix.AppStartup.PActTbl + " where CODE=" + SqlHelper.MojiIns(act.Code) + " and " + SqlHelper.MakePOrderEStr(act.iPOrder, act.iEda, "") + " and HOKAN = " + SqlHelper.MojiIns(act.Hokan)))
				{
					do
					{
						if (AlneNix.TextExtensions.NotIn(Records.ItemRc.DoSeiban, 0))
						{
							SeibanHikiateZan(ref act, stock.Balance);
							if (stock.Balance > 0m)
							{
								act.iBun = stock.Portion;
								act.fromPS = "P";
								return;
							}
						}
						if (stock.Balance > 0m)
						{
							act.iBun = stock.Portion;
							act.fromPS = "P";
							return;
						}
					}
					while (stock.Next());
				}
			}
			else if (SqlHelper.GetDcm("select JITU0-TUVOL-KARIUVOL from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(act.iPOrder, act.iEda, 0, act.iBun, "")) >= act.OriginalUnitPrice)
			{
				// Reached when iBun is already set and the S row's summed balance is at least
				// OriginalUnitPrice; both price fields then take SeibanSaver.Balance.
				act.UnitPrice = SeibanSaver.Balance;
				act.OriginalUnitPrice = SeibanSaver.Balance;
				act.fromPS = "S";
			}
			else if (SqlHelper.GetDcm("select JITU0-TUVOL-KARIUVOL from " + AlneNix.AppStartup.PActTbl + " where " + SqlHelper.MakePOrderEBStr(act.iPOrder, act.iEda, act.iBun, "")) >= act.OriginalUnitPrice)
			{
				// Tried only when the S test failed, with the same effect on act but marked "P".
				act.UnitPrice = SeibanSaver.Balance;
				act.OriginalUnitPrice = SeibanSaver.Balance;
				act.fromPS = "P";
			}
			else
			{
				// Neither table reached OriginalUnitPrice, so only a message is shown and act
				// keeps its values.
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34429));
			}
		}
		/// <summary>
		/// Checks the linked rows in LnkATbl for one receipt record. The checks run only in New,
		/// Modi or MinusJitu mode, for AKubu S, V or R, and only when DoRirekiKo is 1 or 2 or the
		/// parent's DoSeiban is nonzero. Findings are pooled, and the first offending grid cell is
		/// then selected.
		/// </summary>
		public void CheckLnkA(AlneNix.TDMode DMode, AlneNix.TRActRc Nrc, AlneNix.DataRowEditor PData = null)
		{
			// Without a caller-supplied PData, a fresh editor over ReceTbl gets defaults and is
			// positioned by SOrder/SEda; the find result is not checked here.
			if (AlneNix.TextExtensions.isNull(PData))
			{
				PData = new AlneNix.DataRowEditor();
				PData.tName = AlneNix.AppStartup.ReceTbl;
				PData.SetDefValInTeigi();
				PData.FindSOrderEdaA(Nrc.SOrder, Nrc.SEda);
			}
			if (AlneNix.TextExtensions.In(DMode, AlneNix.TDMode.New, AlneNix.TDMode.Modi, AlneNix.TDMode.MinusJitu) && AlneNix.TextExtensions.In(Nrc.AKubu, "S", "V", "R"))
			{
				if (AlneNix.TextExtensions.In(Nrc.DoRirekiKo, 1, 2) || PData.DoSeiban != 0)
				{
					// keyText is appended to each pooled message so the user can tell which record
					// it refers to.
					string keyText = AlneNix.MessageTranslator.TransMsg(6) + Nrc.SOrder + AlneNix.MessageTranslator.TransMsg(2) + Nrc.SEda + AlneNix.MessageTranslator.TransMsg(3) + Nrc.Bun + AlneNix.MessageTranslator.TransMsg(118) + Nrc.Code;
					bool missingOrderZero = false;
					bool missingOrder = false;
					bool missingFromPS = false;
					int bun = Nrc.Bun;
					// In MinusJitu mode the link rows are read under the highest BUN for the order
					// and branch rather than under Nrc.Bun.
					if (DMode == AlneNix.TDMode.MinusJitu)
					{
						bun = SqlHelper.GetInt("select max(BUN) from " + AlneNix.AppStartup.LnkATbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda);
					}
					// The record's Jitu0 must equal the sum of its link rows' JITU0. For example,
					// Jitu0 10 against links of 4 and 5 pools an error showing 10 and 9.
					decimal linkTotal = SqlHelper.GetDcm("select sum(JITU0) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, bun, ""));
					if (Nrc.Jitu0 != linkTotal)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(45268) + AlneNix.MessageTranslator.TransMsg(45269) + Nrc.Jitu0 + AlneNix.MessageTranslator.TransMsg(45270) + linkTotal + "\r\n" + keyText);
					}
					// These three counts form an else-if chain, so at most one flag is set, in
					// this priority: null IPORDER with JITU 0, then any null IPORDER, then null
					// FROMPS. All three require Jitu0 > 0. For example, a single row with null
					// IPORDER and JITU 3 fails the first count and sets missingOrder.
					if (Nrc.Jitu0 > 0m && 0 < SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, bun, "") + " and " + SqlHelper.IsNull("IPORDER", false) + " and JITU=0"))
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(46437) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46438) + "\r\n" + keyText);
						missingOrderZero = true;
					}
					else if (Nrc.Jitu0 > 0m && 0 < SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, bun, "") + " and " + SqlHelper.IsNull("IPORDER", false)))
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(45271) + "\r\n" + keyText);
						missingOrder = true;
					}
					else if (Nrc.Jitu0 > 0m && 0 < SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, bun, "") + " and " + SqlHelper.IsNull("FROMPS", false)))
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(46269) + "\r\n" + keyText);
						missingFromPS = true;
					}
					// Every link row must carry the record's HOKAN; this check runs even when
					// Jitu0 is 0.
					if (0 < SqlHelper.GetInt("select count(*) from " + AlneNix.AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, bun, "") + " and HOKAN<>" + SqlHelper.MojiIns(Nrc.Hokan)))
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(45272) + "\r\n" + keyText);
					}
					// Each link row is joined to the S or P table by IPORDER/IEDA/IBUN according
					// to its FROMPS, and the results are combined with union all. Any row whose
					// GDATE is earlier than the record's FDate is reported, and the message shows
					// the first such GDate.
					if (AlneNix.TextExtensions.In(DMode, AlneNix.TDMode.New, AlneNix.TDMode.Modi))
					{
						AlneNix.DataRowEditor dated = new AlneNix.DataRowEditor();
						if (dated.GetSQL(SqlHelper.MakeUnionSQLStr("union all", new string[] { "select l.*,s.GDATE from " + AlneNix.AppStartup.LnkATbl + " l left join " + AlneNix.AppStartup.SActTbl + " s on l.IPORDER=s.PORDER and l.IEDA=s.PEDA and l.IBUN=s.BUN where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, Nrc.Bun, "l.") + " and l.FROMPS=" + SqlHelper.MojiIns("S") + " and " + SqlHelper.IsNotNull("GDATE", false) + " and GDATE<" + SqlHelper.MojiIns(Nrc.FDate), "select l.*,p.GDATE from " + AlneNix.AppStartup.LnkATbl + " l left join " + AlneNix.AppStartup.PActTbl + " p on l.IPORDER=p.PORDER and l.IEDA=p.PEDA and l.IBUN=p.BUN where " + SqlHelper.MakeSOrderEBStr(Nrc.SOrder, Nrc.SEda, Nrc.Bun, "l.") + " and l.FROMPS=" + SqlHelper.MojiIns("P") + " and " + SqlHelper.IsNotNull("GDATE", false) + " and GDATE<" + SqlHelper.MojiIns(Nrc.FDate) }, ""), false))
						{
							AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(45273) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45274) + UiMessages.ShowDateFormat(dated.GDate));
						}
					}
					// Selects the first grid cell that matches the flag that was set, in the same
					// priority as the chain above. The loop stops at the first match, and if no
					// row matches, nothing is selected.
					if (AlneNix.TextExtensions.isNotNull(LinkAHandle) && (missingOrderZero || missingOrder || missingFromPS))
					{
						for (int i = 0; i < LinkAHandle.Grid.Rows.Count; i++)
						{
							if (missingOrderZero)
							{
								if (AlneNix.TextExtensions.isNull(LinkAHandle.Grid.Rows[i].Cells["IPORDER"].Value) && UiMessages.ConvD(LinkAHandle.Grid.Rows[i].Cells["JITU"].Value) == 0m)
								{
									LinkAHandle.Grid.Rows[i].Cells["IPORDER"].Selected = true;
									break;
								}
							}
							else if (missingOrder)
							{
								if (AlneNix.TextExtensions.isNull(LinkAHandle.Grid.Rows[i].Cells["IPORDER"].Value))
								{
									LinkAHandle.Grid.Rows[i].Cells["IPORDER"].Selected = true;
									break;
								}
							}
							else if (missingFromPS && AlneNix.TextExtensions.isNull(LinkAHandle.Grid.Rows[i].Cells["FROMPS"].Value))
							{
								LinkAHandle.Grid.Rows[i].Cells["FROMPS"].Selected = true;
								break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns false only when the user declines one of the two confirmations (at 280 and 365).
		/// Otherwise it returns true once execution reaches the end. dSOrderNullMode skips every
		/// check that needs an order number. sw chooses between two sets of remaining-quantity
		/// formulas, and sw 1 also checks the order total.
		/// </summary>
		public bool NewActCheck(AlneNix.DataRowEditor PData, ref AlneNix.TRActRc Nrc, int sw, bool dSOrderNullMode, AlneNix.TDMode DMode)
		{
			bool result = false;
			string keyText;
			// keyText stays empty unless TextReadWrite is set, so in that case the pooled messages
			// carry no key suffix.
			if (AlneNix.AppGlobals.TextReadWrite)
			{
				keyText = AlneNix.MessageTranslator.TransMsg(6) + Nrc.SOrder + AlneNix.MessageTranslator.TransMsg(2) + Nrc.SEda + AlneNix.MessageTranslator.TransMsg(3) + Nrc.Bun + AlneNix.MessageTranslator.TransMsg(118) + Nrc.Code;
			}
			else
			{
				keyText = "";
			}
			// With dSOrderNullMode only a negative Jitu is reported; otherwise a blank SOrder goes
			// to Err.Exit.
			if (dSOrderNullMode)
			{
				if (Nrc.Jitu < 0m)
				{
					AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(21198));
				}
			}
			else if (AlneNix.TextExtensions.isNull(Nrc.SOrder.Trim()))
			{
				AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(481));
			}
			if (!dSOrderNullMode)
			{
				// The parent receipt must exist and have the same Code as Nrc.
				if (PData.FindSOrderEdaA(Nrc.SOrder, Nrc.SEda))
				{
					if (PData.Code != Nrc.Code)
					{
						AlneNix.AppStartup.Err.Exit(AlneNix.AppGlobals.NoTarget + "\r\n" + AlneNix.MessageTranslator.TransMsg(352) + Nrc.SOrder + AlneNix.MessageTranslator.TransMsg(2) + Nrc.SEda + AlneNix.MessageTranslator.TransMsg(118) + Nrc.Code + "\r\n" + AlneNix.MessageTranslator.TransMsg(9336));
					}
				}
				else
				{
					AlneNix.AppStartup.Err.Exit(AlneNix.AppGlobals.NoTarget + Nrc.SOrder + " " + Nrc.SEda);
				}
				// The cast through object succeeds only if PData is a ReceiptTableAccess at run
				// time. Records.MotoReceRc filled here is what the quantity checks below read.
				SetMotoRcR((AlneNix.ReceiptTableAccess)(object)PData, ref Records.MotoReceRc);
			}
			if (AlneNix.TextExtensions.isNull(Nrc.Code.Trim()))
			{
				AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(62));
			}
			// Fills Records.ItemRc for this code and storage, and AllocateStock later reads
			// DoSeiban from it.
			itemResolver.SetItem(Nrc.Code, Nrc.Hokan, ref Records.ItemRc);
			// An FDate before ZengetuStartDate is always pooled. The prior-month and next-month
			// limits below apply only when their settings are on.
			if (Nrc.FDate.CompareTo(SystemSettings.ZengetuStartDate) < 0)
			{
				AlneNix.AppStartup.Err.Pool(UiMessages.RemoveKuten(AlneNix.AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + keyText + AlneNix.MessageTranslator.TransMsg(8780) + Nrc.FDate));
			}
			if (SystemSettings.NoInputLastMonthJitu && Nrc.FDate.CompareTo(SystemSettings.TogetuStartDate) < 0)
			{
				AlneNix.AppStartup.Err.Pool(UiMessages.RemoveKuten(AlneNix.AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + keyText + AlneNix.MessageTranslator.TransMsg(8780) + Nrc.FDate));
			}
			if (SystemSettings.NoInputNextMonthJitu && Nrc.FDate.CompareTo(SystemSettings.TogetuEndDate) > 0)
			{
				AlneNix.AppStartup.Err.Pool(UiMessages.RemoveKuten(AlneNix.AppGlobals.MsgDoNotInputNextMonth + "\r\n" + keyText + AlneNix.MessageTranslator.TransMsg(8780) + Nrc.FDate));
			}
			// Only New and Modi check the time, and FTime is passed by ref to the formatting
			// check.
			if (AlneNix.TextExtensions.In(DMode, AlneNix.TDMode.New, AlneNix.TDMode.Modi) && !UiMessages.SetTimeFormatChk(ref Nrc.FTime))
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(46456) + "\r\n" + AlneNix.MessageTranslator.TransMsg(6) + Nrc.SOrder + AlneNix.MessageTranslator.TransMsg(2) + Nrc.SEda + AlneNix.MessageTranslator.TransMsg(3) + Nrc.Bun + AlneNix.MessageTranslator.TransMsg(118) + Nrc.Code + AlneNix.MessageTranslator.TransMsg(46457) + Nrc.FTime);
			}
			// AKubu must be "A" or a member of jSeikiKubuSet.
			if (Nrc.AKubu != "A" && AlneNix.TextExtensions.NotIn(Nrc.AKubu, AlneNix.AppGlobals.jSeikiKubuSet))
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(430) + "\r\n" + keyText);
			}
			// akubu is the effective category derived from AKubu and AKubu2, and it drives the
			// checks below. An empty SelectedCodes imposes no restriction.
			string akubu = UiMessages.GetAKubu(Nrc.AKubu, Nrc.AKubu2);
			if (SelectedCodes.Length != 0 && AlneNix.TextExtensions.NotIn(akubu, SelectedCodes))
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(30453) + "\r\n" + keyText + "\r\n" + AlneNix.MessageTranslator.TransMsg(30454) + AlneNix.TextExtensions.CommaText(AkubuEditor.EditDbCmb0));
			}
			if (akubu == "X" && Nrc.Jitu == 0m && Nrc.Jitu0 == 0m)
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32706) + "\r\n" + keyText);
			}
			// jitu starts as this row's quantity and is reassigned at 334 to the order-wide total
			// for the percent check.
			decimal jitu = Nrc.Jitu;
			if (!dSOrderNullMode)
			{
				// With sw 1, the order's JITU0 total plus this row's Jitu0 may not drop below
				// zero. For example, a total of 5 with Jitu0 -7 gives -2 and is pooled.
				if (sw == 1)
				{
					decimal total = SqlHelper.GetDcm(" select sum(JITU0) from " + AlneNix.AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(Nrc.SOrder, Nrc.SEda, ""));
					if (total + Nrc.Jitu0 < 0m)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(36371) + "\r\n" + AlneNix.MessageTranslator.TransMsg(8254) + Nrc.SOrder + AlneNix.MessageTranslator.TransMsg(2) + Nrc.SEda + AlneNix.MessageTranslator.TransMsg(3) + Nrc.Bun + "\r\n" + AlneNix.MessageTranslator.TransMsg(36372) + UiMessages.ConvS(total) + " " + AlneNix.MessageTranslator.TransMsg(30494) + UiMessages.ConvS(Nrc.Jitu0));
					}
				}
				// A V or X row is rejected when the order already has a positive S quantity (AKubu
				// S, or A with AKubu2 S). Any other category is rejected when the parent's
				// ActualQuantityM is nonzero.
				if (AlneNix.TextExtensions.In(akubu, "V", "X"))
				{
					if (SqlHelper.GetDcm("select Sum(JITU) from " + AlneNix.AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda + " and ((AKUBU=" + SqlHelper.MojiIns("S") + ")or(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("S") + "))") > 0m)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32709) + "\r\n" + keyText);
					}
				}
				else if (PData.ActualQuantityM != 0m)
				{
					AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32710) + "\r\n" + keyText);
				}
				// The remaining quantity is KVol minus what is already counted, and under sw 0
				// this row's previous Jitu is added back. For example, with X, sw 0, KVol 100,
				// TJitu 80 and OrgRc.Jitu 10, 30 remains, so jitu 35 is 5 over and is pooled if 5
				// exceeds Gosa. X pools in both cases; V pools under sw 0 and goes to Exit
				// otherwise; all other categories go to Exit.
				if (akubu == "X")
				{
					if (sw == 0)
					{
						if (jitu - (Records.MotoReceRc.KVol - (Records.MotoReceRc.TJitu - Records.OrgRc.Jitu)) > SystemSettings.Gosa)
						{
							AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(38421) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38422) + UiMessages.ConvS(Records.MotoReceRc.KVol - (Records.MotoReceRc.TJitu - Records.OrgRc.Jitu)) + AlneNix.MessageTranslator.TransMsg(38423) + jitu + "\r\n" + keyText);
						}
					}
					else if (jitu - (Records.MotoReceRc.TJituM - Records.MotoReceRc.TJitu) > SystemSettings.Gosa)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(38424) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38422) + UiMessages.ConvS(Records.MotoReceRc.TJituM - Records.MotoReceRc.TJitu) + keyText);
					}
					// Replaces this row's old Jitu0 with the new value in the X total and compares
					// the result with the V total. For example, vSum 50, xSum 40, old 0 and new 15
					// gives 5 over; above Gosa the user is asked, and declining returns false.
					if (Nrc.AKubu != "A")
					{
						decimal vSum = SqlHelper.GetDcm("Select sum(JITU0) from " + AlneNix.AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda + " and ((AKUBU=" + SqlHelper.MojiIns("V") + ")or(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("V") + "))");
						decimal xSum = SqlHelper.GetDcm("Select sum(JITU0) from " + AlneNix.AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda + " and ((AKUBU=" + SqlHelper.MojiIns("X") + ")or(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("X") + "))");
						if (xSum - Records.OrgRc.Jitu0 + Nrc.Jitu0 - vSum > SystemSettings.Gosa && !UiMessages.MsgDlgSW(!batchMode, AlneNix.MessageTranslator.TransMsg(32711) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32712) + UiMessages.ConvS(vSum - xSum) + "\r\n" + AlneNix.MessageTranslator.TransMsg(52) + "\r\n" + AlneNix.MessageTranslator.TransMsg(19525) + "\r\n" + AlneNix.MessageTranslator.TransMsg(19526)))
						{
							return result;
						}
					}
				}
				else if (akubu == "V")
				{
					if (sw == 0)
					{
						if (jitu - (Records.MotoReceRc.KVol - (Records.MotoReceRc.TJituM - Records.OrgRc.Jitu)) > SystemSettings.Gosa)
						{
							AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(38425) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38422) + UiMessages.ConvS(Records.MotoReceRc.KVol - (Records.MotoReceRc.TJituM - Records.OrgRc.Jitu)) + keyText);
						}
					}
					else if (jitu - (Records.MotoReceRc.KVol - Records.MotoReceRc.TJituM) > SystemSettings.Gosa)
					{
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(38425) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38422) + UiMessages.ConvS(Records.MotoReceRc.KVol - Records.MotoReceRc.TJituM) + keyText);
					}
				}
				else
				{
					if (sw == 0)
					{
						if (jitu - (Records.MotoReceRc.KVol - (Records.MotoReceRc.TJitu - Records.OrgRc.Jitu)) > SystemSettings.Gosa)
						{
							AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(38421) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38426) + UiMessages.ConvS(Records.MotoReceRc.KVol - (Records.MotoReceRc.TJitu - Records.OrgRc.Jitu)) + AlneNix.MessageTranslator.TransMsg(38423) + jitu + "\r\n" + keyText);
						}
					}
					else if (jitu - (Records.MotoReceRc.KVol - Records.MotoReceRc.TJitu) > SystemSettings.Gosa)
					{
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(38421) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38426) + UiMessages.ConvS(Records.MotoReceRc.KVol - Records.MotoReceRc.TJitu) + AlneNix.MessageTranslator.TransMsg(38423) + jitu + "\r\n" + keyText);
					}
				}
				// A row with zero quantities needs confirmation unless TextReadWrite is set, and
				// declining goes to CancelProc.
				if (jitu == 0m && Nrc.Jitu0 == 0m && !AlneNix.AppGlobals.TextReadWrite && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34430) + "\r\n" + AlneNix.MessageTranslator.TransMsg(52)))
				{
					AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(36435) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36436) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29786));
				}
				// When KVol is positive, the total after swapping the old Jitu for the new one may
				// not go negative. V uses TJituM; other categories use TJitu, and A is skipped.
				// For example, TJitu 3, old 5 and new 1 give -1, which is pooled.
				if (Records.MotoReceRc.KVol > 0m)
				{
					if (Nrc.AKubu == "V")
					{
						if (Records.MotoReceRc.TJituM + jitu - Records.OrgRc.Jitu < 0m)
						{
							AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(16973) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32714) + "\r\n" + keyText);
						}
					}
					else if (Nrc.AKubu != "A" && Records.MotoReceRc.TJitu + jitu - Records.OrgRc.Jitu < 0m)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(16973) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32715) + "\r\n" + keyText);
					}
				}
				// jitu and jitu0 become the sums over the order's other BUN values (null BUN
				// included) plus this row. A Waru result of 1.1 gives 10 percent. When jitu is 0
				// and jitu0 is positive, the row is always reported because no percent can be
				// formed.
				if (SystemSettings.CanInputPercentRece < 999m)
				{
					jitu = Nrc.Jitu + SqlHelper.GetDcm("Select sum(JITU)  from " + AlneNix.AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda + " and " + SqlHelper.NotEqOrNull("BUN", Nrc.Bun.ToString()));
					decimal jitu0 = Nrc.Jitu0 + SqlHelper.GetDcm("Select sum(JITU0) from " + AlneNix.AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda + " and " + SqlHelper.NotEqOrNull("BUN", Nrc.Bun.ToString()));
					decimal percent = 0m;
					if (jitu != 0m)
					{
						percent = (UiMessages.Waru(jitu0, jitu) - 1m) * 100m;
					}
					if (jitu == 0m && jitu0 > 0m || percent - SystemSettings.CanInputPercentRece > SystemSettings.Gosa)
					{
						AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32716) + "\r\n" + keyText + " " + AlneNix.MessageTranslator.TransMsg(16940) + SystemSettings.CanInputPercentRece + "%");
					}
				}
				// shipped is the S table's JITU0 for the parent order. received is the receipt
				// JITU0 excluding X, P and Y, with null AKUBU counted. For example, in New mode
				// with shipped 10, received 8 and Jitu0 3, 11 exceeds 10 and goes to Exit; Modi
				// first subtracts the old Jitu0.
				if (SystemSettings.CheckLinkSlipJitu && AlneNix.TextExtensions.NotIn(Records.MotoReceRc.LinkSlip, 0) && AlneNix.TextExtensions.In(Nrc.AKubu, "V", "S"))
				{
					decimal shipped = SqlHelper.GetDcm("Select sum(JITU0) from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKStr(Records.MotoReceRc.SOrder, Records.MotoReceRc.SEda, 0, ""));
					decimal received = SqlHelper.GetDcm("Select sum(JITU0) from " + AlneNix.AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(Records.MotoReceRc.SOrder, Records.MotoReceRc.SEda, "") + "and " + SqlHelper.NotInOrNull("AKUBU", SqlHelper.MojiIns("X") + "," + SqlHelper.MojiIns("P") + "," + SqlHelper.MojiIns("Y")));
					decimal used;
					if (DMode == AlneNix.TDMode.New && Nrc.Jitu0 + received > shipped || DMode == AlneNix.TDMode.Modi && Nrc.Jitu0 + received - Records.OrgRc.Jitu0 > shipped)
					{
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(47280) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47281) + "\r\n" + keyText);
					}
					else
					{
						// V rows measure against TJituM and the others against received. In both
						// cases the old Jitu is swapped for the new one, and a shortfall asks the
						// user, where declining returns false.
						if (Nrc.AKubu == "V")
						{
							used = Records.MotoReceRc.TJituM;
						}
						else
						{
							used = received;
						}
						if (shipped - (used - Records.OrgRc.Jitu + Nrc.Jitu) < 0m && !UiMessages.MsgDlgSW(!batchMode, AlneNix.MessageTranslator.TransMsg(34434) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32719) + UiMessages.ConvS(UiMessages.Large(0m, shipped - (used - Records.OrgRc.Jitu))) + "\r\n" + AlneNix.MessageTranslator.TransMsg(52)))
						{
							return result;
						}
					}
				}
			}
			// This check also runs in dSOrderNullMode, where Records.MotoReceRc was not refreshed
			// by this call.
			if (!SystemSettings.CanInputNaiji && Records.MotoReceRc.RStatus != 0)
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32720) + "\r\n" + keyText);
			}
			// The link checks reuse the PData already positioned above, so CheckLnkA does not
			// reload it.
			CheckLnkA(DMode, Nrc, PData);
			if (AlneNix.TextExtensions.isNull(Nrc.Cust) && !dSOrderNullMode)
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(17931) + "\r\n" + keyText);
			}
			if (AlneNix.TextExtensions.isNull(Nrc.Nouba) && !dSOrderNullMode)
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(17932) + "\r\n" + keyText);
			}
			if (AlneNix.TextExtensions.isNullBumo(Nrc.Hokan))
			{
				AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(17710) + "\r\n" + keyText);
			}
			// When no stock row exists for the code and storage, AutoAddNouba inserts one with
			// CODE, HOKAN, GENKA and the date/user columns; otherwise the gap is pooled.
			if (!Records.ZaikData.FindZaik(Nrc.Code, Nrc.Hokan, 9))
			{
				if (SystemSettings.AutoAddNouba)
				{
					SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AlneNix.AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") values (" + SqlHelper.MojiIns(Nrc.Code) + "," + SqlHelper.MojiIns(Nrc.Hokan) + "," + SqlHelper.MojiIns(SqlHelper.GetGenkaFromCodeHokan(Nrc.Code, Nrc.Hokan)) + SqlHelper.DateUserVal(false) + ")", true);
				}
				else
				{
					AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(17933) + AlneNix.MessageTranslator.TransMsg(1612) + Nrc.Code + AlneNix.MessageTranslator.TransMsg(18) + Nrc.Hokan + keyText);
				}
			}
			// The price rows are searched only when both Cust and Nouba are present. target,
			// either Nouba or Cust depending on SearchByNouba, appears only in the messages.
			if (AlneNix.TextExtensions.isNotNull(Nrc.Cust) && AlneNix.TextExtensions.isNotNull(Nrc.Nouba))
			{
				string baikWhere = itemResolver.MakeBaikWhereSQL(Nrc.Code, Nrc.CCode, Nrc.Cust, Nrc.Nouba);
				if (!Records.BaikData.GetSQL("select * from " + AlneNix.AppStartup.BaikTbl + baikWhere + SqlHelper.SQL.Query.MakeOrderByStrWithNullFields("CUST DESC,CCODE DESC,PRICE", "CUST,CCODE")))
				{
					string target;
					if (SystemSettings.SearchByNouba)
					{
						target = Nrc.Nouba;
					}
					else
					{
						target = Nrc.Cust;
					}
					// When no price row is found, NotFindBaik 2 confirms (unless TextReadWrite is
					// set) and then creates a row, and 1 goes to Err.Exit. Any other value lets
					// the check pass.
					switch (SystemSettings.NotFindBaik)
					{
					case 2:
						if (!AlneNix.AppGlobals.TextReadWrite && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(14452) + AlneNix.MessageTranslator.TransMsg(1612) + Nrc.Code + AlneNix.MessageTranslator.TransMsg(299) + target + AlneNix.MessageTranslator.TransMsg(127) + Nrc.CCode))
						{
							AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(32452));
						}
						AlneNix.RActTable act = new AlneNix.RActTable();
						act.AddRow(true);
						act.Put(Nrc);
						// Price and BuyerId are set after CopyDt2Dt, which receives NOTE and HOKAN
						// as its field list, so these two values take precedence over anything the
						// copy filled.
						int bid = CommonLib.GetNextID_fromTbl_or_Cont(AlneNix.AppStartup.BaikTbl);
						AlneNix.BaikRecordTable baik = new AlneNix.BaikRecordTable();
						SqlHelper.CopyDt2Dt(act, baik, new List<string>
						{
							"NOTE",
							"HOKAN"
						}, false, null, true, true);
						baik.Price = Nrc.APrice;
						baik.BuyerId = bid;
						baik.Insert(baik.All, AlneNix.TDMode.New, true, false);
						if (AlneNix.AppGlobals.TextReadWrite)
						{
							// The log entry is written only under TextReadWrite, the case in which
							// no confirmation dialog was shown.
							AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(39379) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(39380) + Nrc.Code + AlneNix.MessageTranslator.TransMsg(39381) + Nrc.Cust + AlneNix.MessageTranslator.TransMsg(39382) + Nrc.CCode, true);
						}
						break;
					case 1:
						AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(1441) + Nrc.Code + " " + Nrc.CCode + " " + target);
						break;
					}
				}
			}
			SharedState.ErrF.Return(null);
			return true;
		}
	}
}
