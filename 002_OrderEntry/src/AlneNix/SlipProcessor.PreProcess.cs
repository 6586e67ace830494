/*
 * Prepares slip and hiki rows before they are written, and appends messages to open slips.
 * MaeShoriSlip looks up the stored slip by order, branch and batch number. It merges that row into
 * the incoming one for modifications, runs CheckSlip on every column, locks, and returns the
 * stored and new records as OrgRc and NewRc. MaeShoriHiki does the same for hiki rows, found by
 * HID or by order, branch and code, and sends deletions to CloseHiki. MentHiki takes a pair of
 * hiki records, validates them against the parent slip and the pick rows, and inserts or posts the
 * hiki row. Fatal problems end through AppStartup.Err.Exit, while the other problems are collected
 * with Err.Pool.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlneNix
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// OrgRc and NewRc start empty and are filled only on some paths. After a delete that goes
		/// through CloseShori, NewRc stays empty. OrgData is reloaded by the lookup below, and
		/// ItemRc is filled by GetItemRc.
		/// </summary>
		public void MaeShoriSlip(DataRowEditor ReadData, TDMode DMode, ref TItemMemoryRc ItemRc, out TSlipRc OrgRc, out TSlipRc NewRc, DataRowEditor OrgData, ref string ErrStr, SortedList<int, string> TargetList = null)
		{
			OrgRc = new TSlipRc();
			NewRc = new TSlipRc();
			// These flags record whose VCode must survive the merge and the column checks. They
			// are written back after the column loop.
			bool restoreOrgVCode = false;
			bool restoreReadVCode = false;
			string readVCode = "";
			// If a row is found, OrgData holds the stored slip for the same order, branch and
			// batch number.
			if (OrgData.GetSQL("select * from " + AppStartup.SlipTbl + " where PORDER=" + Db.QuoteValue(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch + " and KBAN=" + ReadData.BatchNumber, false))
			{
				if (DMode == TDMode.New)
				{
					// A new slip whose key already exists is fatal.
					AppStartup.Err.Exit(MessageTranslator.TransMsg(34986), MessageTranslator.TransMsg(6) + ReadData.POrder + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber);
				}
				// A blank code or department takes the stored value, so the item lookup and the
				// lock later use the stored key.
				if (TextExtensions.isNull(ReadData.Code))
				{
					ReadData.Code = OrgData.Code;
				}
				if (TextExtensions.isNull(ReadData.Bumo))
				{
					ReadData.Bumo = OrgData.Bumo;
				}
				OrgRc = SlipTable.GetAll(OrgData, false, true);
				ReadData.InputDate = OrgData.InputDate;
				if (DMode == TDMode.Modi)
				{
					// The date blanks are taken before the merge, because the merge may fill PDate
					// and YDate from the stored row.
					bool pDateEmpty = TextExtensions.isNull(ReadData.PDate);
					bool yDateEmpty = TextExtensions.isNull(ReadData.YDate);
					List<string> targetList = new List<string>();
					// When the vendor changes, a non-default CRate is forced back to the default
					// unless slip input of CRate is allowed. A default CRate is then listed in
					// targetList, as PRICE is below.
					if (TextExtensions.isNotNull(ReadData.Vendor) && OrgRc.Vendor != ReadData.Vendor)
					{
						if (ReadData.CRate != (decimal)config.AActFloatDefVal && !config.CanInputCRateSlip)
						{
							ReadData.CRate = (decimal)config.AActFloatDefVal;
						}
						if (ReadData.CRate == (decimal)config.AActFloatDefVal)
						{
							targetList.Add("CRATE");
						}
					}
					else if (!config.CanInputCRateSlip)
					{
						// With the same vendor and no CRate input allowed, CRate always goes back
						// to the default marker.
						ReadData.CRate = (decimal)config.AActFloatDefVal;
					}
					bool resetPrice = false;
					// The price is fetched again later only when tank reset is on and the caller
					// left the price at the default marker.
					if (config.MentSlipResetTank && ReadData.Price == (decimal)config.AActFloatDefVal)
					{
						resetPrice = true;
						targetList.Add("PRICE");
					}
					// VCode table: with reset off, a null VCode restores the stored one and any
					// other VCode keeps the caller's, whatever the price. With reset on, the same
					// holds except that a default price with a null VCode sets neither flag, so
					// VCode is left as the merge and the checks produce it.
					if (config.MentSlipResetTank)
					{
						if (ReadData.Price == (decimal)config.AActFloatDefVal)
						{
							if (ReadData.VCode != config.AActNullVal)
							{
								restoreReadVCode = true;
								readVCode = ReadData.VCode;
							}
						}
						else if (ReadData.VCode == config.AActNullVal)
						{
							restoreOrgVCode = true;
						}
						else
						{
							restoreReadVCode = true;
							readVCode = ReadData.VCode;
						}
					}
					else if (ReadData.Price == (decimal)config.AActFloatDefVal)
					{
						if (ReadData.VCode == config.AActNullVal)
						{
							restoreOrgVCode = true;
						}
						else
						{
							restoreReadVCode = true;
							readVCode = ReadData.VCode;
						}
					}
					else if (ReadData.VCode == config.AActNullVal)
					{
						restoreOrgVCode = true;
					}
					else
					{
						restoreReadVCode = true;
						readVCode = ReadData.VCode;
					}
					// Merges the stored row into ReadData, using targetList and the caller's
					// TargetList.
					Db.OrgDataToModiData(OrgData, ReadData, targetList, false, true, false, TargetList);
					if (resetPrice)
					{
						// Code, vendor, VCode and Hokan go to the lookup as local copies. What it
						// returns through them is not written back. Only Price and Tax are taken
						// from a successful lookup.
						string code = ReadData.Code;
						string vendor = ReadData.Vendor;
						string vCode = ReadData.VCode;
						string hokan = ReadData.Hokan;
						decimal price = default(decimal);
						decimal cRate = ReadData.CRate;
						int vCodeResult;
						decimal tax;
						if (Db._GetVendorVCodeTanka(ref code, ReadData.BatchNumber, ReadData.Bumo, out price, ref vendor, out cRate, ReadData.WCode, ref vCode, ref hokan, ReadData.NDate, ReadData.YDate, ReadData.KeyVolume, ReadData.MovingAverage, out tax, TUseVCodeMode.cNoUseVCode, 0m, false, out vCodeResult, true, 1, false))
						{
							ReadData.Price = price;
							ReadData.Tax = tax;
						}
						else
						{
							// A failed lookup is only logged with the key fields, and Price stays
							// at the default marker.
							AppStartup.Log.Write(-1, MessageTranslator.TransMsg(46258), " " + MessageTranslator.TransMsg(3226) + "=" + ReadData.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + ReadData.ProcessBranch + " " + MessageTranslator.TransMsg(31799) + "=" + ReadData.BatchNumber + " " + MessageTranslator.TransMsg(1739) + "=" + ReadData.Code + " " + MessageTranslator.TransMsg(1741) + "=" + ReadData.Vendor, true);
						}
					}
					if (pDateEmpty)
					{
						// A blank PDate is recalculated from the stored NDate, the new NDate and
						// the stored PDate.
						ReadData.PDate = Calendar.IdouDate(OrgRc.NDate, ReadData.NDate, OrgRc.PDate, ReadData.Bumo, 1);
					}
					// YDate is recalculated only when the caller gave none, the merged value still
					// equals the stored one, and the stored DDate is blank.
					if (yDateEmpty && ReadData.YDate == OrgRc.YDate && TextExtensions.isNull(OrgRc.DDate))
					{
						ReadData.YDate = Calendar.CalcYDate(ReadData.PDate, ReadData.NDate, Db.GetDenpPattern(ReadData.Vendor), Db.GetDKaku(ReadData.Code, ReadData.Bumo), Db.GetCaleNo(ReadData.Bumo));
					}
					// If the stored slip has both DDate and PSumi and NDate has moved, the old
					// NDate is added to SysNote, which is cut to 1000 characters.
					if (TextExtensions.isNotNull(OrgRc.DDate) && TextExtensions.isNotNull(OrgRc.PSumi) && OrgRc.NDate != ReadData.NDate)
					{
						ReadData.SysNote = Calendar.CutStr(ReadData.SysNote + MessageTranslator.TransMsg(35707) + Calendar.ShowDateFormat(OrgRc.NDate), 1000);
					}
				}
			}
			else if (TextExtensions.In(DMode, new object[]
			{
				TDMode.Del,
				TDMode.Modi
			}))
			{
				// Deleting or modifying a slip that is not stored is fatal.
				AppStartup.Err.Exit(MessageTranslator.TransMsg(34987), MessageTranslator.TransMsg(6) + ReadData.POrder + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber);
			}
			else
			{
				// A new slip with no stored row has its default-marker values cleared.
				Db.TranDefvalErase(ReadData);
			}
			if (DMode == TDMode.New && !config.CanInputCRateSlip)
			{
				ReadData.CRate = (decimal)config.AActFloatDefVal;
			}
			if (TextExtensions.In(DMode, new object[]
			{
				TDMode.Del,
				TDMode.Modi
			}))
			{
				// Deletes and modifications lock on the stored order and branch. New slips lock
				// later, on ReadData's key, once NewRc exists.
				Db.LockWithHiki(ReadData.Code, OrgRc.POrder, OrgRc.PEda);
			}
			// Adds a TID column when the table has none.
			if (!ReadData.Table.Columns.Contains("TID"))
			{
				ReadData.Table.Columns.Add("TID", typeof(int));
			}
			// GetItemRc is the first operand, so it runs on every path. Its failure is only
			// logged, and only for new slips under the listed text-read settings with a department
			// given.
			if (!Db.GetItemRc(ReadData.Code, ReadData.Bumo, ref ItemRc, "", true) && config.DoUpdateCheck && AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead && DMode == TDMode.New && TextExtensions.isNotNullBumo(ReadData.Bumo))
			{
				AppStartup.Err.Log(MessageTranslator.TransMsg(37937) + "\r\n" + MessageTranslator.TransMsg(1612) + ReadData.Code + MessageTranslator.TransMsg(13693) + ReadData.Bumo);
			}
			if (DMode == TDMode.Del)
			{
				// For a started slip, a copy of the row is passed with KeyVolume set to minus
				// ActualQuantity. For example, an actual quantity of 5 gives -5.
				if (TextExtensions.isNotNull(OrgRc.BDate))
				{
					SlipTable chakushuSlip = new SlipTable();
					Db.CopyDt2Dt(ReadData, chakushuSlip, null, false, null, true, true);
					chakushuSlip.KeyVolume = -chakushuSlip.ActualQuantity;
					Db.MentChakushuZaik(chakushuSlip, OrgRc, false);
				}
				// When the item's DoSeiban value is not in bs_SeibanSet, the slip is closed and
				// the method returns. Otherwise the delete ends with NewRc empty.
				if (TextExtensions.NotIn(ItemRc.DoSeiban, AppGlobals.bs_SeibanSet))
				{
					SlipProcessor processor = new SlipProcessor(config);
					processor.CloseShori(OrgRc, true, true, true, false, new TSlipRc(), false, false, false, true, false);
					return;
				}
			}
			else
			{
				bool firstKeyColumn = true;
				bool doSeiban = false;
				bool kVolRead = false;
				foreach (DataColumn dataColumn in ReadData.Table.Columns)
				{
					// Cells still holding the float default marker are reset to the column's
					// DefaultValue before checking.
					if (ReadData.Table.Rows[ReadData.CurrentIndex][dataColumn].Equals((object)config.AActFloatDefVal))
					{
						ReadData.Table.Rows[ReadData.CurrentIndex][dataColumn] = dataColumn.DefaultValue;
					}
					// doSeiban is true only for the first key column met in table column order.
					// For example, with CODE before BUMO, CODE is checked with true and BUMO with
					// false.
					if (firstKeyColumn && TextExtensions.In(dataColumn.ColumnName, new string[]
					{
						"CODE",
						"BUMO",
						"VENDOR",
						"KVOL",
						"NDATE",
						"PDATE",
						"NEXTBUMO",
						"HAND",
						"YDATE"
					}))
					{
						doSeiban = true;
						firstKeyColumn = false;
					}
					else
					{
						doSeiban = false;
					}
					// Any column that fails CheckSlip ends processing with the collected ErrStr.
					if (!CheckSlip(ReadData, DMode == TDMode.New, dataColumn.ColumnName, ref ItemRc, ref ErrStr, doSeiban, OrgRc))
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(31561), ErrStr);
					}
					// kVolRead stays false only when TextReadWrite and IsLogicNasiTextRead are
					// both set. It then decides which original values SetNeedOrgVal keeps.
					if (TextExtensions.In(dataColumn.ColumnName, new string[]
					{
						"KVOL"
					}) && (!AppGlobals.TextReadWrite || !AppGlobals.IsLogicNasiTextRead))
					{
						kVolRead = true;
					}
				}
				// At most one flag is set, so either the stored VCode or the caller's VCode
				// captured before the merge is put back.
				if (restoreOrgVCode)
				{
					ReadData.VCode = OrgData.VCode;
				}
				if (restoreReadVCode)
				{
					ReadData.VCode = readVCode;
				}
				// NewRc is taken only after the merge, the checks and the VCode restore, so it
				// reflects their changes.
				NewRc = SlipTable.GetAll(ReadData, false, false);
				if (DMode == TDMode.New)
				{
					Db.LockWithHiki(ReadData.Code, ReadData.POrder, ReadData.ProcessBranch);
				}
				if (DMode == TDMode.Modi)
				{
					NewRc.SetNeedOrgVal(OrgRc, !kVolRead);
					if (TextExtensions.isNotNull(ReadData.JCode))
					{
						NewRc.JCode = ReadData.JCode;
					}
					// Activity rows keep the stored WVol instead of the incoming one.
					if (ReadData is ActivityTable)
					{
						NewRc.WVol = OrgRc.WVol;
					}
				}
				else
				{
					// For items with DoSeiban 2, a parent order is required unless CanInputNoOya
					// is set. For slip rows, iPOrder and iEda are copied from OyaOrder and OyaEda
					// first.
					if (TextExtensions.In(ItemRc.DoSeiban, new int[]
					{
						2
					}))
					{
						if (ReadData is SlipTable)
						{
							if (!ReadData.FieldExist("OYAORDER") || TextExtensions.isNull(ReadData.OyaOrder))
							{
								if (!config.CanInputNoOya)
								{
									AppStartup.Err.Exit(MessageTranslator.TransMsg(45721));
								}
							}
							ReadData.iPOrder = ReadData.OyaOrder;
							ReadData.iEda = ReadData.OyaEda;
						}
						if (!ReadData.FieldExist("IPORDER") || TextExtensions.isNull(ReadData.iPOrder))
						{
							if (!config.CanInputNoOya)
							{
								AppStartup.Err.Exit(MessageTranslator.TransMsg(35977));
							}
						}
					}
					// A new slip without NDate is fatal.
					if (TextExtensions.isNull(NewRc.NDate))
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(11696), "");
					}
					// KVol0 is derived from KVol and the item's Furyou value.
					NewRc.KVol0 = Calendar.FuryouNasiVol(NewRc.KVol, ItemRc.Furyou);
					NewRc.SetMasterKubun(ItemRc);
					if (TextExtensions.isNotNull(ReadData.JCode))
					{
						NewRc.JCode = ReadData.JCode;
					}
				}
				// When both the new and the stored slip are started and the quantity has changed,
				// a copy of the row goes to MentChakushuZaik with its quantity unchanged.
				if (TextExtensions.isNotNull(ReadData.BDate) && TextExtensions.isNotNull(OrgRc.BDate) && ReadData.KeyVolume != OrgRc.KVol)
				{
					SlipTable changedSlip = new SlipTable();
					Db.CopyDt2Dt(ReadData, changedSlip, null, false, null, true, true);
					Db.MentChakushuZaik(changedSlip, OrgRc, false);
				}
			}
		}

		/// <summary>
		/// A hiki with a positive TJitu only pools an error, and the deletion still goes ahead. The
		/// pick check runs before the row is deleted by HID. With TextReadWrite, the delete is
		/// logged with OrgRc as both the old and the new record.
		/// </summary>
		public void CloseHiki(THikiRc OrgRc)
		{
			if (OrgRc.TJitu > 0m)
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(30809), MessageTranslator.TransMsg(30810));
			}
			SlipProcessor processor = new SlipProcessor(config);
			processor.CheckDelPickByDelHiki(OrgRc, null, false);
			Db.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + OrgRc.HID);
			HikiTable hikiTable = new HikiTable();
			if (AppGlobals.TextReadWrite)
			{
				hikiTable.InsertLogATrn(OrgRc, OrgRc, TDMode.Del, false);
			}
		}

		/// <summary>
		/// Code is required for every mode. A new hiki returns after NewRc is built and its master
		/// values are set, without looking up any stored row, so OrgRc stays empty.
		/// </summary>
		public void MaeShoriHiki(DataRowEditor ReadData, TDMode DMode, out THikiRc OrgRc, out THikiRc NewRc, DataRowEditor OrgData, ref string ErrStr)
		{
			NewRc = new THikiRc();
			OrgRc = new THikiRc();
			if (TextExtensions.isNull(ReadData.Code))
			{
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35257));
			}
			if (DMode == TDMode.New)
			{
				Db.TranDefvalErase(ReadData);
			}
			if (DMode == TDMode.Del)
			{
				NewRc = HikiTable.GetAll(ReadData, false);
			}
			if (DMode != TDMode.Del)
			{
				OrgRc = new THikiRc();
				NewRc.HID = 0;
				NewRc = HikiTable.GetAll(ReadData, false);
				// A blank department or Hokan is filled from the item's main department and that
				// department's Hokan before the item master is applied.
				if (TextExtensions.isNullBumo(NewRc.Bumo))
				{
					NewRc.Bumo = Db.GetMainBumo(NewRc.Code);
				}
				if (TextExtensions.isNullBumo(NewRc.Hokan))
				{
					NewRc.Hokan = Db.GetHokan(NewRc.Code, NewRc.Bumo);
				}
				Db.GetItemRc(NewRc.Code, NewRc.Bumo, ref itemMemory, "", true);
				NewRc.SetMasterKubun(itemMemory);
				if (DMode == TDMode.New)
				{
					return;
				}
			}
			// A stored row found by HID must keep the same order, branch, code and parent code. A
			// missing row is fatal only for a modification.
			if (NewRc.HID > 0)
			{
				if (OrgData.GetSQL("select * from " + AppStartup.HikiTbl + " where HID=" + NewRc.HID, false))
				{
					OrgRc = HikiTable.GetAll(OrgData, false);
					if (OrgRc.POrder != NewRc.POrder || OrgRc.PEda != NewRc.PEda || OrgRc.Code != NewRc.Code || OrgRc.OyaCode != NewRc.OyaCode)
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(31562));
					}
					ReadData.InputDate = OrgData.InputDate;
				}
				else if (DMode == TDMode.Modi)
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(31563));
				}
			}
			Db.LockWithCode(NewRc.Code, true);
			// If nothing was found by HID, a positive ReadData.HID must match a stored row.
			// Without it, the lookup uses order, branch and code, and finding nothing is allowed.
			if (TextExtensions.isNull(OrgRc.POrder))
			{
				if (ReadData.HID > 0)
				{
					if (OrgData.GetSQL("select * from " + AppStartup.HikiTbl + " where HID=" + ReadData.HID, false))
					{
						OrgRc = HikiTable.GetAll(OrgData, false);
						ReadData.InputDate = OrgData.InputDate;
					}
					else
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(31563));
					}
				}
				else if (OrgData.GetSQL("select * from " + AppStartup.HikiTbl + " where PORDER=" + Db.QuoteValue(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch + " and CODE=" + Db.QuoteValue(ReadData.Code), false))
				{
					OrgRc = HikiTable.GetAll(OrgData, false);
					ReadData.InputDate = OrgData.InputDate;
				}
			}
			// A delete needs a stored row. Hikis whose DoSeiban value is not in fbs_SeibanSet are
			// just closed. The others first go through MentSeibHiki, which is created once and
			// reused, with a cleared NewRc.
			if (DMode == TDMode.Del)
			{
				if (TextExtensions.isNull(OrgRc.POrder))
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(30486), MessageTranslator.TransMsg(6) + Db.QuoteValue(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch + MessageTranslator.TransMsg(30619) + ReadData.WCode);
				}
				if (!TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet))
				{
					CloseHiki(OrgRc);
					return;
				}
				if (this.calcHelper == null)
				{
					this.calcHelper = new AllocationManager(AppStartup.Network);
				}
				NewRc.Clear();
				bool finished;
				this.calcHelper.MentSeibHiki((HikiTable)ReadData, OrgRc, NewRc, out finished, false);
				CloseHiki(OrgRc);
				return;
			}
			else
			{
				// A modification with a stored row is merged into ReadData and keeps the needed
				// original values. With no stored row, HID 0 marks the hiki as new for MentHiki.
				if (TextExtensions.isNotNull(OrgRc.POrder))
				{
					Db.OrgDataToModiData(OrgData, ReadData, null, false, true, false, null);
					NewRc.SetNeedOrgVal(OrgRc);
					return;
				}
				NewRc.HID = 0;
				return;
			}
		}

		/// <summary>
		/// Here the parameter Db is the hiki row, and this.Db is the class's own database helper. A
		/// blank stored order or an HID of 0 gets a fresh ID from GetMaxID.
		/// </summary>
		public void MentHiki(DataRowEditor Db, HikiTable HikiData, THikiRc OrgRc, ref THikiRc NewRc)
		{
			if (TextExtensions.isNull(OrgRc.POrder) || NewRc.HID == 0)
			{
				NewRc.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
				if (Db != null)
				{
					Db.HID = NewRc.HID;
				}
			}
			if (TextExtensions.isNotNull(Db.iPOrder) && OrgRc.Code != NewRc.Code)
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(39995));
			}
			// The error is pooled when the absolute TJitu is more than Gosa above the absolute
			// KVol. For example, KVol 10, TJitu 10.5 and Gosa 0.1 give 0.5 > 0.1.
			if (Math.Abs(NewRc.TJitu) - Math.Abs(NewRc.KVol) > config.Gosa)
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(12912), MessageTranslator.TransMsg(549));
			}
			if (TextExtensions.isNotNull(NewRc.Code) && TextExtensions.isNotNullBumo(NewRc.Hokan) && !this.Db.FindZaik(NewRc.Code, NewRc.Hokan, 9))
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(8807), MessageTranslator.TransMsg(395) + NewRc.Code + MessageTranslator.TransMsg(8762) + NewRc.Hokan);
			}
			if (Db.DoSeiban != 0)
			{
				this.Db.ChkSeibanFinished(NewRc.Seiban, NewRc.BEda);
			}
			SlipTable slip = new SlipTable();
			// The parent slip is found by order, branch and WCode. When its KVOL minus TJITU is
			// within Gosa, the parent counts as complete and an error is pooled.
			if (slip.GetSQL("Select PORDER,CODE,KVOL,TJITU from " + AppStartup.SlipTbl + " where PORDER=" + this.Db.QuoteValue(NewRc.POrder) + " and PEDA=" + NewRc.PEda + " and WCODE=" + this.Db.QuoteValue(NewRc.WCode), false))
			{
				if (Math.Abs(slip.KeyVolume - slip.ActualQuantity) < config.Gosa)
				{
					AppStartup.Err.Pool(MessageTranslator.TransMsg(31564));
				}
				// A blank parent code is taken from the parent slip. A given parent code must
				// equal it.
				if (TextExtensions.isNull(NewRc.OyaCode))
				{
					NewRc.OyaCode = slip.Code;
					if (Db != null)
					{
						Db.OyaCode = NewRc.OyaCode;
					}
				}
				else if (NewRc.OyaCode != slip.Code)
				{
					AppStartup.Err.Pool(MessageTranslator.TransMsg(31565));
				}
			}
			else
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(31566));
			}
			// Cutting the quantity to zero while picks exist makes the picks tied to this hiki
			// subject to the deletion check.
			if (OrgRc.KVol > NewRc.KVol && NewRc.KVol == 0m && OrgRc.PickVol > 0m)
			{
				CheckDelPickByDelHiki(NewRc, Db, false);
			}
			// When Hokan changes, picks of kind 12 or 13 move to the new Hokan if nothing has been
			// picked yet. Only the row the query lands on is updated. For kinds 2 or 3, any picked
			// quantity at the old Hokan up to PDate blocks the change.
			if (OrgRc.Hokan != NewRc.Hokan)
			{
				PickBusiness pick = new PickBusiness();
				if (TextExtensions.In(Db.PickKu, new int[]
				{
					12,
					13
				}))
				{
					if (pick.GetSQL("select FROMHR,HID,PORDER,PEDA,CODE,HOKAN,PACTVOL from " + AppStartup.PickTbl + " where " + this.Db.MakeHIDPOrderECodeStr(OrgRc.HID, OrgRc.POrder, OrgRc.PEda, OrgRc.Code, "") + " and PICKKU in(12,13)", false))
					{
						if (pick.PActVol > 0m)
						{
							AppStartup.Err.Pool(MessageTranslator.TransMsg(36987));
						}
						else
						{
							pick.Hokan = Db.Hokan;
							pick.Post(true, false, true);
						}
					}
				}
				else if (TextExtensions.In(Db.PickKu, new int[]
				{
					2,
					3
				}) && 0 < this.Db.GetInt("select count(*) from " + AppStartup.PickTbl + " where CODE=" + this.Db.QuoteValue(OrgRc.Code) + " and HOKAN=" + this.Db.QuoteValue(OrgRc.Hokan) + " and PICKKU in(2,3) and PICKDATE<=" + this.Db.MojiIns(OrgRc.PDate) + " and PACTVOL>0"))
				{
					AppStartup.Err.Pool(MessageTranslator.TransMsg(36987));
				}
			}
			// With no HikiData nothing is written. A hiki with no stored row is inserted from
			// NewRc, and the others are copied into HikiData and posted.
			if (HikiData != null)
			{
				if (TextExtensions.isNull(OrgRc.POrder))
				{
					HikiData.Insert(NewRc, TDMode.New, true, true, false);
				}
				else
				{
					this.Db.CopyDt2Dt(Db, HikiData, null, false, null, true, true);
					HikiData.Post(true, AppGlobals.TextReadWrite, true);
				}
			}
			AppStartup.Err.Return();
		}

		/// <summary>
		/// Only HOKAN is checked, and only when a code is present. DoFukusuu is read from the row
		/// if it has the column and looked up otherwise. A non-empty Hokan for an item in
		/// NotMultiHikiSet adds a message and returns false.
		/// </summary>
		public bool CheckSeik(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			bool result = true;
			if (FName == "HOKAN" && TextExtensions.isNotNull(AllData.Code))
			{
				int doFukusuu;
				if (AllData.FieldExist("DOFUKUSUU"))
				{
					doFukusuu = AllData.DoMultiplicity;
				}
				else
				{
					doFukusuu = Db.GetDoFukusuu(AllData.Code);
				}
				if (TextExtensions.isNotNull(FVal) && TextExtensions.In(doFukusuu, AppGlobals.NotMultiHikiSet))
				{
					ErrStr = ErrStr + "\r\n" + MessageTranslator.TransMsg(33084);
					result = false;
				}
			}
			AppStartup.Err.Return();
			return result;
		}

		public void WriteDengon(string dCode, decimal dHVol, string OyaNDate, string MsgStr, int dHand)
		{
			SlipTable slip = new SlipTable();
			try
			{
				// sum is the stock for the code and HAND minus the requested volume. For example,
				// stock 3 and dHVol 10 give -7. Any positive result means there is no shortage, so
				// no message is written.
				decimal sum = Db.GetDcm("Select sum(ZAIK) from " + AppStartup.ZaikTbl + " where CODE=" + Db.QuoteValue(dCode) + " and JYOGAI=" + dHand) - dHVol;
				if (sum > 0m)
				{
					return;
				}
				string sql = "Select PORDER,PEDA,KBAN,DENGON,KVOL,TJITU,JCODE,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl + " where CODE=" + Db.QuoteValue(dCode) + "and KBAN=0 and KVOL>TJITU and NDATE<=" + Db.QuoteValue(OyaNDate) + " and HAND=" + dHand + "  order by NDATE";
				// Open parent slips are walked in NDate order, each adding its remaining KVOL
				// minus TJITU to sum, until sum reaches zero. With sum at -7, remainders of 4 and
				// then 5 bring it to -3 and then 2, so the walk stops.
				if (slip.GetSQL(sql, false))
				{
					do
					{
						// The last message is the text after the final colon, or the whole text
						// when there is none. For example, "A:B" gives "B".
						int pos = slip.Dengon.LastIndexOf(":");
						if (pos == -1)
						{
							pos = 0;
						}
						else
						{
							pos++;
						}
						// Slips whose last message is already MsgStr are skipped and do not reduce
						// the shortage.
						if (!(slip.Dengon.Substring(pos, slip.Dengon.Length - pos) == MsgStr))
						{
							slip.Dengon = Calendar.CutStr(Calendar.BetweenAddStr(":", slip.Dengon, MsgStr), 100);
							slip.Post(true, false, true);
							sum += slip.KeyVolume - slip.ActualQuantity;
							// When JCode is set, the same message is also added to every row of
							// the order and branch with KBAN above 0, each cut to 100 characters.
							if (TextExtensions.isNotNull(slip.JCode))
							{
								SlipTable child = new SlipTable();
								string sql2 = "Select PORDER,PEDA,KBAN,DENGON from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEStr(slip.POrder, slip.ProcessBranch, "") + " and KBAN>0";
								if (child.GetSQL(sql2, false))
								{
									do
									{
										child.Dengon = Calendar.CutStr(Calendar.BetweenAddStr(":", child.Dengon, MsgStr), 100);
										child.Post(true, false, true);
									}
									while (child.Next());
								}
							}
						}
					}
					while (slip.Next() && sum < 0m);
				}
			}
			finally
			{
				// The slip reader is freed on every exit, including the early return.
				slip.Free();
			}
		}
	}
}
