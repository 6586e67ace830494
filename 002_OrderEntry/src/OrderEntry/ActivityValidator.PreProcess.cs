/*
 * Prepares activity rows before they are saved, and checks pending allocation rows before they are
 * registered. MaeShoriSAct runs first in the save flow: it checks the order keys and loads the
 * slip row into PlanData and MotoRc. For modify, delete and MinusJitu it also loads the original
 * activity row, builds the reversing row for MinusJitu, and returns the OrgRc and NewRc snapshots.
 * ReadToDataTable_AtoShori works out which fields the caller supplied, then derives the rest from
 * the original row, PlanData, item records, vendor rates and tax lookups, so its PlanData values
 * come from the slip row MaeShoriSAct loaded last. MaeShori_DblPanelHikiTouroku runs a fixed
 * series of SQL checks on HActTbl and returns false at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public partial class ActivityValidator
	{

		/// <summary>
		/// Each flag set here means the field was supplied and must not be recomputed below. When
		/// AActData is given, a field counts as supplied if it differs from the
		/// Options.AActFloatDefVal sentinel (Himoku if it is nonzero). Otherwise a field counts as
		/// supplied if its column name is among TargetList's values. MINASIZAIK and CRATE also need
		/// the row to hold a non-sentinel value.
		/// </summary>
		public void ReadToDataTable_AtoShori(AlneNix.TDMode DMode, System.Collections.Generic.SortedList<int, string> TargetList, ref AlneNix.ActTable2 ReadData, AlneNix.ActivityTable AActData)
		{
			bool JituFlag = false;
			bool Jitu0Flag = false;
			bool KounyuuGakuFlag = false;
			bool VMTimeFlag = false;
			bool ATimeFlag = false;
			bool ADTimeFlag = false;
			bool TaxFlag = false;
			bool MinasiZaikFlag = false;
			bool APriceFlag = false;
			bool CRateFlag = false;
			bool RateFlag = false;
			bool HimokuFlag = false;
			if ((AActData != null)) {
				JituFlag = !(AActData.UnitPrice == Options.AActFloatDefVal);
				Jitu0Flag = !(AActData.OriginalUnitPrice == Options.AActFloatDefVal);
				KounyuuGakuFlag = !(AActData.KounyuuGaku == Options.AActFloatDefVal);
				VMTimeFlag = !(AActData.VMTime == Options.AActFloatDefVal);
				ATimeFlag = !(AActData.ATime == Options.AActFloatDefVal);
				ADTimeFlag = !(AActData.ADTime == Options.AActFloatDefVal);
				TaxFlag = !(AActData.Tax == Options.AActFloatDefVal);
				MinasiZaikFlag = !(AActData.MinasiZaik == Options.AActFloatDefVal);
				APriceFlag = !(AActData.APrice == Options.AActFloatDefVal);
				CRateFlag = !(AActData.CRate == Options.AActFloatDefVal);
				RateFlag = !(AActData.Rate == Options.AActFloatDefVal);
				HimokuFlag = !(AActData.Himoku == 0);
			} else {
				JituFlag = TargetList.ContainsValue("JITU");
				Jitu0Flag = TargetList.ContainsValue("JITU0");
				KounyuuGakuFlag = TargetList.ContainsValue("KOUNYUUGAKU");
				VMTimeFlag = TargetList.ContainsValue("VMTIME");
				ATimeFlag = TargetList.ContainsValue("ATIME");
				ADTimeFlag = TargetList.ContainsValue("ADTIME");
				TaxFlag = TargetList.ContainsValue("TAX");
				MinasiZaikFlag = TargetList.ContainsValue("MINASIZAIK") && ReadData.MinasiZaik != Options.AActFloatDefVal;
				APriceFlag = TargetList.ContainsValue("APRICE");
				CRateFlag = TargetList.ContainsValue("CRATE") && ReadData.CRate != Options.AActFloatDefVal;
				RateFlag = TargetList.ContainsValue("RATE");
				HimokuFlag = TargetList.ContainsValue("HIMOKU");
			}
			// A new row entered without an order number gets every unsupplied column among these
			// set to DBNull. CRATE is also cleared whenever Options.CanInputCRateSAct is off, even
			// if it was supplied.
			if (DMode == TDMode.New && AlneNix.TextExtensions.isNull(ReadData.POrder)) {
				if (!APriceFlag) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["APRICE"] = DBNull.Value;
				}
				if (!ADTimeFlag) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["ADTIME"] = DBNull.Value;
				}
				if (!ATimeFlag) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["ATIME"] = DBNull.Value;
				}
				if (!CRateFlag || !Options.CanInputCRateSAct) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["CRATE"] = DBNull.Value;
				}
				if (!RateFlag) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["RATE"] = DBNull.Value;
				}
				if (!HimokuFlag) {
					ReadData.Table.Rows[ReadData.CurrentIndex]["HIMOKU"] = DBNull.Value;
				}
			}
			if (DMode == TDMode.Modi) {
				AlneNix.ActTable2 OrgData = null;
				OrgData = new AlneNix.ActTable2();
				// The original row is reloaded by the current row's key and merged into ReadData.
				// If the reload finds nothing, none of the modify-mode adjustments run.
				if (OrgData.GetSQL("select * from " + AlneNix.AppStartup.SActTbl + " where " + ReadData.CurrentWhere())) {
					Database.OrgDataToModiData(OrgData, ReadData, null, false, AlneNix.TextExtensions.In(ReadData.AccountClass, AlneNix.AppGlobals.SeikiKubuSet), false, TargetList);
					// Only JITU was given, so JITU0 is taken as UnitPrice minus FuryouVol: for
					// example 10 and 2 give 8.
					if (!(Jitu0Flag) && JituFlag) {
						ReadData.OriginalUnitPrice = ReadData.UnitPrice - ReadData.FuryouVol;
					}
					if (!(MinasiZaikFlag)) {
						TItemMemoryRc ItemRc = default(TItemMemoryRc);
						Database.GetItemRc(OrgData.Code, OrgData.Bumo, ref ItemRc, "", true);
						// An unsupplied MinasiZaik is reset to the sentinel when the item's
						// MinasiKubu is 3, 4 or 5.
						if (AlneNix.TextExtensions.In(ItemRc.MinasiKubu, new int[] {
							3,
							4,
							5
						})) {
							ReadData.MinasiZaik = Options.AActFloatDefVal;
						}
					}
					// An unsupplied CRate is reset to the sentinel first, so the two tests below
					// treat it as empty.
					if (!(CRateFlag)) {
						ReadData.CRate = Options.AActFloatDefVal;
					}
					// If the vendor changed and the rate is either not user-enterable or still
					// empty, the new vendor's rate on FDate is fetched. Otherwise an empty or
					// non-enterable rate falls back to the original row's rate, and a rate the
					// user entered is kept.
					if ((AlneNix.TextExtensions.isNotNull(ReadData.Vendor) && ReadData.Vendor != OrgData.Vendor) && ((Options.CanInputCRateSAct && ReadData.CRate == Options.AActFloatDefVal) || !Options.CanInputCRateSAct)) {
						ReadData.CRate = Database.GetCRate(ReadData.Vendor, ReadData.FDate);
					} else if (((ReadData.CRate == Options.AActFloatDefVal) || !Options.CanInputCRateSAct)) {
						ReadData.CRate = OrgData.CRate;
					}
				}
			}
			// A new entry whose vendor differs from the plan's gets that vendor's rate. CRateFlag
			// is then set so the order-number block further down does not replace this rate.
			if (DMode == TDMode.New && AlneNix.TextExtensions.isNotNull(ReadData.Vendor) && ReadData.Vendor != PlanData.Vendor && Options.CanInputCRateSAct && !(CRateFlag)) {
				ReadData.CRate = Database.GetCRate(ReadData.Vendor, ReadData.FDate);
				CRateFlag = true;
			}
			// Modify mode already set JITU0 above; every other mode copies UnitPrice into it when
			// it was not supplied.
			if (!(Jitu0Flag) && DMode != TDMode.Modi) {
				ReadData.OriginalUnitPrice = ReadData.UnitPrice;
			}
			// Batch 0 always gets "NONE". Other batches with a blank or "NONE" WCode take the
			// plan's WCode only when POrder, ProcessBranch and BatchNumber all match the plan;
			// otherwise they stay "NONE".
			if (ReadData.BatchNumber == 0) {
				ReadData.WCode = "NONE";
			} else if ((AlneNix.TextExtensions.isNull(ReadData.WCode) || ReadData.WCode == "NONE")) {
				ReadData.WCode = "NONE";
				if ((AlneNix.TextExtensions.isNotNull(ReadData.POrder) && PlanData.POrder == ReadData.POrder && PlanData.ProcessBranch == ReadData.ProcessBranch && PlanData.BatchNumber == ReadData.BatchNumber)) {
					ReadData.WCode = PlanData.WCode;
				}
			}
			if (!(KounyuuGakuFlag)) {
				// KounyuuGaku is APrice times JITU0 passed through CurrVendorGF45 with the vendor
				// and FDate, for example 150 × 4 = 600 before that helper. It must come before the
				// tax step, which uses it.
				ReadData.KounyuuGaku = Helper.CurrVendorGF45((ReadData.APrice * ReadData.OriginalUnitPrice), ReadData.Vendor, ReadData.FDate);
			}
			// With AutoSetVMTime at 0 or 2 and at least one time unsupplied, only the first
			// missing one in the order VMTime, ATime, ADTime is derived. Example: ADTime 30, ATime
			// 5, JITU0 10 gives VMTime 80, and VMTime 80 with ADTime 30 gives ATime (80−30)
			// through Helper.Waru0 with 10.
			if ((AlneNix.TextExtensions.In(Options.AutoSetVMTime, new int[] {
				0, 
				2
			}) && !(VMTimeFlag & ATimeFlag & ADTimeFlag))) {
				if (!(VMTimeFlag)) {
					ReadData.VMTime = ReadData.ADTime + ReadData.ATime * ReadData.OriginalUnitPrice;
				} else if (!(ATimeFlag)) {
					ReadData.ATime = Helper.Waru0((ReadData.VMTime - ReadData.ADTime), ReadData.OriginalUnitPrice);
				} else if (!(ADTimeFlag)) {
					ReadData.ADTime = ReadData.VMTime - ReadData.ATime * ReadData.OriginalUnitPrice;
				}
			}
			if (!(TaxFlag)) {
				decimal Tax;
				string Vendor;
				string Hokan;
				string WCode;
				Vendor = PlanData.Vendor;
				Hokan = PlanData.Hokan;
				WCode = PlanData.WCode;
				// Tax is looked up from the plan row's code, batch, vendor, storage, WCode and
				// dates, using the KounyuuGaku just computed as the amount.
				Database.GetTaxByGaku(PlanData.Code, PlanData.BatchNumber, PlanData.Bumo, 0, Vendor, WCode, "", Hokan, PlanData.NDate, PlanData.YDate, PlanData.KeyVolume, PlanData.MovingAverage, out Tax, TUseVCodeMode.cNoUseVCode, ReadData.KounyuuGaku, true);
				ReadData.Tax = Tax;
			}
			// A new entry tied to an order takes its rate unless the user supplied one that is
			// allowed. Accounts in SeikiKubuSet (when rate input is on) copy CRATE from that
			// order's slip row; everything else uses the vendor rate on FDate.
			if ((DMode == TDMode.New && AlneNix.TextExtensions.isNotNull(ReadData.POrder))) {
				if (!(CRateFlag) || !Options.CanInputCRateSAct) {
					if ((AlneNix.TextExtensions.In(ReadData.AccountClass, AlneNix.AppGlobals.SeikiKubuSet) && Options.CanInputCRateSAct)) {
						ReadData.CRate = Database.GetDcm("select CRATE from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(ReadData.POrder, ReadData.ProcessBranch, ReadData.BatchNumber, ""));
					} else {
						ReadData.CRate = Database.GetCRate(ReadData.Vendor, ReadData.FDate);
					}
				}
			}
			// For a MinusJitu on batch 0 with no supplied MinasiZaik, the value is read from the
			// stored activity row matching the full key, including Portion.
			if ((!(MinasiZaikFlag) && DMode == TDMode.MinusJitu && ReadData.BatchNumber == 0)) {
				ReadData.MinasiZaik = Database.GetDcm("select MINASIZAIK from " + AlneNix.AppStartup.SActTbl + " where " + Database.MakePOrderEKBStr(ReadData.POrder, ReadData.ProcessBranch, ReadData.BatchNumber, ReadData.Portion, ""));
			}
			// In New and MinusJitu modes the AActNullVal sentinel becomes an empty AccountClass2,
			// while a blank value takes the item's DefaultAKu2.
			if ((AlneNix.TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))) {
				if ((ReadData.AccountClass2 == Options.AActNullVal)) {
					ReadData.AccountClass2 = "";
				} else if (AlneNix.TextExtensions.isNull(ReadData.AccountClass2)) {
					TItemMemoryRc ItemRc = default(TItemMemoryRc);
					Database.GetItemRc(ReadData.Code, ReadData.Bumo, ref ItemRc, "", true);
					ReadData.AccountClass2 = ItemRc.DefaultAKu2;
				}
			}
		}
		/// <summary>
		/// Reports every failure through AppStartup.Err.Exit with the order key in the message.
		/// OrgRc ends up holding the original row only for Modi and Del; it is cleared for New and
		/// MinusJitu. NewRc holds the edited row except in Del mode, where it stays a new empty
		/// record.
		/// </summary>
		public void MaeShoriSAct(AlneNix.DataRowEditor ReadData, AlneNix.TDMode DMode, out AlneNix.TSActRc OrgRc, out AlneNix.TSActRc NewRc, AlneNix.DataRowEditor OrgData, ref string ErrStr, bool AExptMode = false, AlneNix.ActivityTable HokanData = null, System.Collections.Generic.SortedList<int, string> TargetList = null)
		{

			string Str = null;
			// A new entry with no order number is keyed by item code alone, so it needs a code and
			// cannot carry a batch number.
			bool HinbanReInputMode = (DMode == TDMode.New && AlneNix.TextExtensions.isNull(ReadData.POrder));
			if (DMode == TDMode.New) {
				Database.TranDefvalErase(ReadData);
			}
			// AExptMode skips all key checks and the slip lookup, so PlanData and MotoRc keep
			// whatever they held before.
			if (!AExptMode) {
				if (HinbanReInputMode) {
					if (ReadData.BatchNumber > 0) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(38411), MessageTranslator.TransMsg(6) + Database.MojiIns(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber.ToString() + MessageTranslator.TransMsg(118) + ReadData.Code);
					}
					if (AlneNix.TextExtensions.isNull(ReadData.Code)) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(38412) + "\r\n" + MessageTranslator.TransMsg(38413) + "\r\n" + MessageTranslator.TransMsg(38414), MessageTranslator.TransMsg(6) + Database.MojiIns(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber.ToString() + MessageTranslator.TransMsg(118) + ReadData.Code);
					}
				} else {
					// Str is built only here and used only in the slip lookup below, which runs
					// under the same condition.
					Str = "PORDER=" + Database.MojiIns(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch.ToString() + " and KBAN=" + ReadData.BatchNumber.ToString();
				}
				if ((!HinbanReInputMode)) {
					// The slip row for PORDER/PEDA/KBAN becomes PlanData and MotoRc. A new entry
					// fills a blank Bumo, Vendor or Hokan from it.
					if ((PlanData.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + Str))) {
						SetMotoRc(PlanData, ref MotoRc);
						if ((DMode == TDMode.New)) {
							if ((AlneNix.TextExtensions.isNullBumo(ReadData.Bumo))) {
								ReadData.Bumo = PlanData.Bumo;
							}
							if ((AlneNix.TextExtensions.isNullBumo(ReadData.Vendor))) {
								ReadData.Vendor = PlanData.Vendor;
							}
							if ((AlneNix.TextExtensions.isNullBumo(ReadData.Hokan))) {
								ReadData.Hokan = PlanData.Hokan;
							}
						}
					} else {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(30484), MessageTranslator.TransMsg(6) + Database.MojiIns(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber.ToString());
					}
				}
				// The process-order checks run only when AutoInputKouteiMoto is on and KouteiType
				// is 1 or 2.
				if ((Options.AutoInputKouteiMoto && AlneNix.TextExtensions.In(Options.KouteiType, new int[] {
					1,
					2
				}))) {
					if ((ReadData.BatchNumber == 0)) {
						// A batch 0 entry is refused while any later batch of the same order and
						// branch still has KVOL above TJITU.
						if ((Database.ExistsSQL("select 1 from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(ReadData.POrder, ReadData.ProcessBranch, "") + " and KBAN>0 and KVOL>TJITU"))) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(44141));
						}
					}
					// Changing the highest batch while no batch 0 row with this Portion exists
					// goes to GetLastKoutErrMsg.
					if ((DMode != TDMode.New && ReadData.BatchNumber == Database.GetMaxKBan(ReadData.POrder, ReadData.ProcessBranch) && !Database.ExistsSQL("select * from " + AlneNix.AppStartup.SActTbl + " where " + Database.MakePOrderEKBStr(ReadData.POrder, ReadData.ProcessBranch, 0, ReadData.Portion, "")) && ReadData.BatchNumber > 0)) {
						GetLastKoutErrMsg(DMode);
					}
				}
			}
			// Blank entry date, time and input date default to today and the current HH:mm.
			if (AlneNix.TextExtensions.isNull(ReadData.FDate.Trim())) {
				ReadData.FDate = AlneNix.AppGlobals.Today19S;
			}
			if (AlneNix.TextExtensions.isNull(ReadData.FTime.Trim())) {
				ReadData.FTime = Helper.FormatDateTime("HH:mm", System.DateTime.Now);
			}
			if (AlneNix.TextExtensions.isNull(ReadData.IDate.Trim())) {
				ReadData.IDate = AlneNix.AppGlobals.Today19S;
			}
			NewRc = new AlneNix.TSActRc();
			if (AlneNix.TextExtensions.In(DMode, new object[] {
				AlneNix.TDMode.Del,
				AlneNix.TDMode.Modi,
				AlneNix.TDMode.MinusJitu
			})) {
				// The original row is loaded by the full key including BUN; the missing-row
				// message is chosen by mode.
				if ((!OrgData.GetSQL("select * from " + AlneNix.AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch.ToString() + " and KBAN=" + ReadData.BatchNumber.ToString() + " and BUN=" + ReadData.Portion.ToString()))) {
					string ErrStr0 = "";
					switch (DMode) {
						case AlneNix.TDMode.Modi:
							ErrStr0 = MessageTranslator.TransMsg(30486);
							break;
						case AlneNix.TDMode.Del:
							ErrStr0 = MessageTranslator.TransMsg(38500);
							break;
						case AlneNix.TDMode.MinusJitu:
							ErrStr0 = MessageTranslator.TransMsg(38501);
							break;
					}
					AppStartup.Err.Exit(ErrStr0, MessageTranslator.TransMsg(6) + Database.MojiIns(ReadData.POrder) + MessageTranslator.TransMsg(2) + ReadData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + ReadData.BatchNumber.ToString() + MessageTranslator.TransMsg(3) + ReadData.Portion.ToString());
				}
				if ((DMode != AlneNix.TDMode.Del && HokanData != null)) {
					if ((HokanData.UnitPrice == Options.AActFloatDefVal)) {
						ReadData.UnitPrice = HokanData.UnitPrice;
					}
					if ((HokanData.OriginalUnitPrice == Options.AActFloatDefVal)) {
						ReadData.OriginalUnitPrice = HokanData.OriginalUnitPrice;
					}
				}
			}
			if ((AlneNix.TextExtensions.In(DMode, new object[] {
				AlneNix.TDMode.New,
				AlneNix.TDMode.Modi
			}))) {
				// When MinasiZaik is the sentinel in ReadData or HokanData, the item record is
				// read into the shared Database.HyoujiItemD. Batch 0 with MinasiKubu 3–5 goes
				// through SetMinasiZaik with 0. Batch 0 in Modi takes the original's value. All
				// other cases use 0.
				if ((ReadData.MinasiZaik == Options.AActFloatDefVal || HokanData != null && HokanData.MinasiZaik == Options.AActFloatDefVal)) {
					Database.GetItemRc(ReadData.Code, ReadData.Bumo, ref Database.HyoujiItemD);
					if ((ReadData.BatchNumber == 0 && AlneNix.TextExtensions.In(Database.HyoujiItemD.MinasiKubu, new int[] {
						3,
						4,
						5
					}))) {
						SetMinasiZaik(ReadData, 0m, false, DMode);
					} else if ((ReadData.BatchNumber == 0 && AlneNix.TextExtensions.In(DMode, new object[] {
						AlneNix.TDMode.Modi
					}))) {
						if ((ReadData.MinasiZaik == Options.AActFloatDefVal)) {
							ReadData.MinasiZaik = OrgData.MinasiZaik;
						}
						if ((HokanData != null && HokanData.MinasiZaik == Options.AActFloatDefVal)) {
							HokanData.MinasiZaik = OrgData.MinasiZaik;
						}
					} else {
						if ((ReadData.MinasiZaik == Options.AActFloatDefVal)) {
							ReadData.MinasiZaik = 0;
						}
						if ((HokanData != null && HokanData.MinasiZaik == Options.AActFloatDefVal)) {
							HokanData.MinasiZaik = 0;
						}
					}
				}
			}
			if ((AlneNix.TextExtensions.In(DMode, new object[] {
				AlneNix.TDMode.Modi,
				AlneNix.TDMode.Del
			}))) {
				// Modify and delete keep a snapshot of the original and carry its InputDate onto
				// the edited row.
				OrgRc = ((AlneNix.ActTable2)OrgData).All;
				SetMentRc(OrgData, ref OrgRc);
				SetMentRc(OrgData, ref OrgActrc);
				ReadData.InputDate = OrgData.InputDate;
			} else if (AlneNix.TextExtensions.In(DMode, new object[] {
				AlneNix.TDMode.MinusJitu
			})) {
				OrgRc = ((AlneNix.ActTable2)OrgData).All;
				// MinusJitu builds a reversing row. These fixed fields, plus any user field that
				// holds a non-empty or nonzero value in ReadData, are copied from the original and
				// then merged.
				List<string> CopyFList = new List<string>(new string[] {
					"JITU",
					"JITU0",
					"KOUNYUUGAKU",
					"VMTIME",
					"FDATE",
					"INPUTUSER",
					"IDATE",
					"NOTE",
					"MINASIZAIK",
                    "KEIRI"
				});
				foreach (AlneNix.FieldDef Fld in AppStartup.Teigi.GetTable(AlneNix.AppStartup.SActTbl).Fields) {
					if ((Fld.isUserField && AlneNix.TextExtensions.In(ReadData.Table.Columns[Fld.Name].DataType, new Type[] {
						typeof(string),
						typeof(DateTime)
					}))) {
						if (AlneNix.TextExtensions.isNotNull(ReadData.GetVal(Fld.Name))) {
							CopyFList.Add(Fld.Name);
						}
					} else if ((Fld.isUserField)) {
						Type FldType = ReadData.Table.Columns[Fld.Name].DataType;
						if ((AlneNix.TextExtensions.In(FldType, new Type[] { typeof(decimal) }) && ReadData.GetDcm(Fld.Name) != 0)
							|| (AlneNix.TextExtensions.In(FldType, new Type[] { typeof(double) }) && ReadData.GetDbl(Fld.Name) != 0)
							|| (AlneNix.TextExtensions.In(FldType, new Type[] { typeof(long) }) && ReadData.GetInt_64(Fld.Name) != 0)
							|| (AlneNix.TextExtensions.In(FldType, new Type[] { typeof(int), typeof(short) }) && ReadData.GetInt(Fld.Name) != 0)) {
							CopyFList.Add(Fld.Name);
						}
					}
				}
				Database.CopyDt2Dt(OrgData, ReadData, CopyFList, false, null, true, true);
				if ((AlneNix.TextExtensions.isNull(ReadData.IDate))) {
					ReadData.IDate = AlneNix.AppGlobals.Today19S;
				}
				Database.OrgDataToModiData(OrgData, ReadData, CopyFList, false, true, false, TargetList);
				// AkaMotoRc keeps the original snapshot, because OrgRc and OrgActrc are cleared at
				// the end of this branch.
				AkaMotoRc = ((AlneNix.ActTable2)OrgData).All;
				// The reversing row gets the next free BUN: with 1–3 already stored it becomes 4.
				// A key with no rows gives 1 + whatever GetInt returns for a NULL MAX.
				ReadData.Portion = 1 + Database.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.SActTbl + " WHERE PORDER=" + Database.MojiIns(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch.ToString() + " and KBAN=" + ReadData.BatchNumber.ToString());
				// A product above zero means the original and entered values share a sign, so both
				// prices are negated; original 10 with entered 10 gives −10. The single |
				// evaluates both products.
				if ((OrgData.UnitPrice * ReadData.UnitPrice > 0 | OrgData.OriginalUnitPrice * ReadData.OriginalUnitPrice > 0)) {
					ReadData.UnitPrice = -ReadData.UnitPrice;
					ReadData.OriginalUnitPrice = -ReadData.OriginalUnitPrice;
				}
				if ((OrgData.ADTime * ReadData.ADTime > 0)) {
					ReadData.ADTime = -ReadData.ADTime;
				}
				// A same-signed MinasiZaik is negated and bounded through Helper.Small or
				// Helper.Large against the sum already stored for the order, branch and batch.
				if ((OrgData.MinasiZaik * ReadData.MinasiZaik > 0)) {
					decimal Max = 0;
					Max = Database.GetDcm("select sum(MINASIZAIK) from " + AlneNix.AppStartup.SActTbl + " where " + Database.MakePOrderEKStr(ReadData.POrder, ReadData.ProcessBranch, ReadData.BatchNumber, ""));
					if ((ReadData.MinasiZaik >= 0)) {
						ReadData.MinasiZaik = -Helper.Small(ReadData.MinasiZaik, Max);
					} else {
						ReadData.MinasiZaik = -Helper.Large(ReadData.MinasiZaik, Max);
					}
				}
				// Amount, tax and VMTime are recomputed unless the original and entered values
				// have opposite signs. A zero on either side counts as same-signed because the
				// test is >= 0.
				if ((OrgData.KounyuuGaku * ReadData.KounyuuGaku >= 0)) {
					ReadData.KounyuuGaku = Helper.CurrVendorGF45((ReadData.APrice * ReadData.OriginalUnitPrice) , ReadData.Vendor, ReadData.FDate);
				}
				if ((OrgData.Tax * ReadData.Tax >= 0)) {
					decimal Tax;
					Tax = 0;
					// Tax for the reversal uses the original row's attributes, with its FDate for
					// both dates and zero volume and average.
					Database.GetTaxByGaku(OrgData.Code, OrgData.BatchNumber, OrgData.Bumo, 0, OrgData.Vendor, OrgData.WCode, "", OrgData.Hokan, OrgData.FDate, OrgData.FDate, 0, 0, out Tax, TUseVCodeMode.cNoUseVCode, ReadData.KounyuuGaku, true);
					ReadData.Tax = Tax;
				}
				if ((OrgData.VMTime * ReadData.VMTime >= 0)) {
					ReadData.VMTime = ReadData.ATime * ReadData.OriginalUnitPrice + ReadData.ADTime;
				}
				OrgRc.Clear();
				OrgActrc.Clear();
			} else {
				OrgRc = new AlneNix.TSActRc();
				OrgRc.Clear();
			}
			// Blank code, Bumo and vendor in NewRc are filled from OrgRc only when OrgRc has an
			// order number, which after the branches above means Modi.
			if ((DMode != AlneNix.TDMode.Del)) {
				NewRc = ((AlneNix.ActTable2)ReadData).All;
				if ((AlneNix.TextExtensions.isNotNull(OrgRc.POrder))) {
					if ((AlneNix.TextExtensions.isNull(NewRc.Code))) {
						NewRc.Code = OrgRc.Code;
					}
					if ((AlneNix.TextExtensions.isNullBumo(NewRc.Bumo))) {
						NewRc.Bumo = OrgRc.Bumo;
					}
					if ((AlneNix.TextExtensions.isNullBumo(NewRc.Vendor))) {
						NewRc.Vendor = OrgRc.Vendor;
					}
				}
			}
			// WCode is defaulted after the NewRc snapshot and before SetMentRc adds to it.
			if ((AlneNix.TextExtensions.isNull(ReadData.WCode))) {
				ReadData.WCode = "NONE";
			}
			SetMentRc(ReadData, ref NewRc);
			if ((DMode == TDMode.New)) {
				OrgRc.Clear();
			}
		}
		/// <summary>
		/// Returns true only when every check passes; each failing check shows a message or dialog
		/// and returns false. With TourokuBtnClick, the checks cover only the allocation named by
		/// HikiOrder, HikiEda, HikiBun and HikiWCode. Otherwise they cover all pending HActTbl
		/// rows. HikiMotoVisibleNG is set only by the unmatched-row check.
		/// </summary>
		public bool MaeShori_DblPanelHikiTouroku(bool TourokuBtnClick, bool CanUseHikiCancelBtn, out bool HikiMotoVisibleNG)
		{

			HikiMotoVisibleNG = false;
			string Str = null;
			string WhereHWC = null;
			string WherePEBWC = null;
			string SqlHCount = null;
			string ZaikStr = "";
			if ((TourokuBtnClick)) {
				WhereHWC = " and PORDER=" + Database.MojiIns(HikiOrder) + " and PEDA=" + HikiEda.ToString() + " and BUN=" + HikiBun.ToString() + " and WCODE=" + Database.MojiIns(HikiWCode);
				WherePEBWC = " where PORDER=" + Database.MojiIns(HikiOrder) + " and PEDA=" + HikiEda.ToString() + " and WCODE=" + Database.MojiIns(HikiWCode);
			} else {
				WhereHWC = "";
				WherePEBWC = "";
			}
			// RirekiHikiateAfterJituInpt 1 admits only DORIREKIKO 1, 0 admits 1 and 2, and any
			// other value adds no DORIREKIKO test.
			if ((Options.RirekiHikiateAfterJituInpt == 1)) {
				ZaikStr = "DORIREKIKO=1  or ";
			} else if ((Options.RirekiHikiateAfterJituInpt == 0)) {
				ZaikStr = "DORIREKIKO in(1,2)  or ";
			}
			int HBsuu = 0;
			// Counts pending rows (no IDATE, JITU0 not 0) whose storage is unresolved. That means
			// rows outside DOSEIBAN 1, 2, 4 with a null or default HOKAN, and rows matching the
			// DORIREKIKO/DOSEIBAN test that lack IPORDER or HOKAN. Any count stops registration;
			// the message text depends on CanUseHikiCancelBtn.
			HBsuu = Database.GetInt("Select count(AID) from " + AlneNix.AppStartup.HActTbl + " where " + Database.IsNull("IDATE", false) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("JITU0", "0") + WhereHWC + " and (((not DOSEIBAN in(1,2,4) )  and " + Database.IsNull("HOKAN", false) + " or HOKAN = " + Database.MojiIns(AlneNix.AppGlobals.cDefBumo) + " ) or((" + ZaikStr + "DOSEIBAN in(1,2,4)  )and(" + Database.IsNull("IPORDER", false) + "or" + Database.IsNull("HOKAN", false) + ")))");
			if ((HBsuu > 0)) {
				if ((CanUseHikiCancelBtn)) {
					SqlHCount = MessageTranslator.TransMsg(34036);
				} else {
					SqlHCount = MessageTranslator.TransMsg(34037);
				}
				Helper.MsgS(MessageTranslator.TransMsg(34038) + "\r\n" + MessageTranslator.TransMsg(8697) + MessageTranslator.TransMsg(10553) + HBsuu.ToString() + "\r\n" + SqlHCount + "\r\n" + MessageTranslator.TransMsg(12895));
				return false;
			}
			AlneNix.DataRowEditor tempDb = new AlneNix.DataRowEditor();
			// The full check also stops when a pending row has no activity row with the same
			// PORDER, PEDA and BUN; the first such key is shown.
			if (!(TourokuBtnClick)) {
				Str = "Select h.PORDER,h.PEDA,h.BUN from " + AlneNix.AppStartup.HActTbl + " h left join " + AlneNix.AppStartup.SActTbl + " s on h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.BUN=s.BUN where " + Database.IsNull("h.IDATE", false) + " and " + Database.IsNull("s.PORDER", false) + "";
				if ((tempDb.GetSQL(Str))) {
					HikiMotoVisibleNG = true;
					Helper.MsgS(MessageTranslator.TransMsg(17254) + "\r\n" + MessageTranslator.TransMsg(352) + tempDb.POrder + MessageTranslator.TransMsg(2) + tempDb.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + tempDb.Portion.ToString() + "\r\n" + MessageTranslator.TransMsg(17255));
					return false;
				}
			}
			// Pending rows whose HOKAN has no stock row for that code stop registration. If the
			// user confirms, each row is written to the log first.
			Str = "Select PORDER,PEDA,BUN,h.CODE,h.HOKAN from " + AlneNix.AppStartup.HActTbl + " h left join " + AlneNix.AppStartup.ZaikTbl + " z on h.CODE=z.CODE and h.HOKAN=z.HOKAN where " + Database.IsNotNull("h.HOKAN", false) + " and " + Database.IsNull("z.CODE", false) + " and " + Database.IsNull("IDATE", false) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("JITU0", "0") + WhereHWC;
			if ((tempDb.GetSQL(Str))) {
				if ((Helper.MsgDlg(MessageTranslator.TransMsg(12955) + MessageTranslator.TransMsg(10553) + tempDb.RecordCount + "\r\n" + MessageTranslator.TransMsg(29914))) ) {
					do {
						AlneNix.AppStartup.Log.Write(1, MessageTranslator.TransMsg(12957) + MessageTranslator.TransMsg(352) + tempDb.POrder + MessageTranslator.TransMsg(2) + tempDb.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + tempDb.Portion.ToString() + MessageTranslator.TransMsg(118) + tempDb.Code + MessageTranslator.TransMsg(8762) + tempDb.Hokan);
					} while (tempDb.Next());
				}
				return false;
			}
			// Flags code/HOKAN pairs whose stock is below the summed pending JITU0, for example
			// ZAIK 5 against 8. With NoInputHikiZaikBelow0 off, Yes continues, No logs the rows
			// and stops, and any other answer stops. With it on, registration always stops.
			Str = "Select z.CODE,z.HOKAN,z.ZAIK,h.VOL from " + AlneNix.AppStartup.ZaikTbl + " z,(Select CODE,HOKAN,sum(JITU0) as VOL from " + AlneNix.AppStartup.HActTbl + " where " + Database.IsNull("IDATE", false) + WhereHWC + " Group by CODE,HOKAN) h " + " where z.CODE=h.CODE and z.HOKAN=h.HOKAN and ZAIK<VOL";
			if ((tempDb.GetSQL(Str))) {
				if (!(Options.NoInputHikiZaikBelow0)) {
					AlneNix.DialogButton Ret2 = default(AlneNix.DialogButton);
					Ret2 = Helper.MsgDlg3(MessageTranslator.TransMsg(14706) + MessageTranslator.TransMsg(10553) + tempDb.RecordCount.ToString() + "\r\n" + MessageTranslator.TransMsg(93) + "\r\n" + MessageTranslator.TransMsg(33767));
					if ((Ret2 == AlneNix.DialogButton.No)) {
						do {
							AlneNix.AppStartup.Log.Write(1, MessageTranslator.TransMsg(14708) + MessageTranslator.TransMsg(1612) + tempDb.Code + MessageTranslator.TransMsg(8762) + tempDb.Hokan + MessageTranslator.TransMsg(12442) + Helper.ConvS(tempDb.StockQuantity2) + MessageTranslator.TransMsg(12961) + Helper.ConvS(tempDb.Volume2));
						} while (tempDb.Next());
					}
					if ((Ret2 != AlneNix.DialogButton.Yes)) {
						return false;
					}
				} else {
					if ((Helper.MsgDlg(MessageTranslator.TransMsg(14706) + MessageTranslator.TransMsg(10553) + tempDb.RecordCount + "\r\n" + MessageTranslator.TransMsg(19789) + "\r\n\r\n" + Helper.MakeSetteiMsg(MessageTranslator.TransMsg(30487), AppStartup.Pipeline.NoInputHikiZaikBelow0, true, true) + "\r\n\r\n" + MessageTranslator.TransMsg(29914))) ) {
						do {
							AlneNix.AppStartup.Log.Write(1, MessageTranslator.TransMsg(14708) + MessageTranslator.TransMsg(1612) + tempDb.Code + MessageTranslator.TransMsg(8762) + tempDb.Hokan + MessageTranslator.TransMsg(12442) + Helper.ConvS(tempDb.StockQuantity2) + MessageTranslator.TransMsg(12961) + Helper.ConvS(tempDb.Volume2));
						} while (tempDb.Next());
					}
					return false;
				}
			}
			// The limit check is skipped when NewRc.AKubu is "A". JITUPARCENT is (ΣJITU0/ΣJITU −
			// 1) × 100, or 999 when ΣJITU is 0; 110 against 100 gives 10. A row is flagged when
			// the item's HIKILIMIT is below it. With HikiLimitChkMinus the absolute value is
			// compared as well, so −15 exceeds a limit of 10.
			if ((NewRc.AKubu != "A")) {
				string HikiLimitChkMinusStr = null;
				if ((Options.HikiLimitChkMinus)) {
					HikiLimitChkMinusStr = " and (i.HIKILIMIT<h.JITUPARCENT or i.HIKILIMIT<ABS(h.JITUPARCENT))";
				} else {
					HikiLimitChkMinusStr = " and i.HIKILIMIT<h.JITUPARCENT";
				}
				Str = "Select h.PORDER,h.PEDA,h.CODE,h.BUMO,h.JITUPARCENT,i.HIKILIMIT from (" + "Select PORDER,PEDA,CODE,BUMO," + Database.SQL.Case("Case ", new System.Collections.Generic.List<string> { "When SUM(JITU)=0 Then 999" }, "((SUM(JITU0)/SUM(JITU))-1)*100") + " as JITUPARCENT From " + AlneNix.AppStartup.HActTbl + WherePEBWC + " Group by PORDER,PEDA,CODE,BUMO) h," + AlneNix.AppStartup.ItemTbl + " i Where i.CODE=h.CODE and i.BUMO=h.BUMO and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("i.HIKILIMIT", Helper.ConvS(999)) + HikiLimitChkMinusStr + "";
				if ((tempDb.GetSQL(Str))) {
					if ((Helper.MsgDlg(MessageTranslator.TransMsg(40397) + MessageTranslator.TransMsg(10553) + tempDb.RecordCount.ToString() + "\r\n" + MessageTranslator.TransMsg(29914))) ) {
						do {
							AlneNix.AppStartup.Log.Write(1, MessageTranslator.TransMsg(25041) + MessageTranslator.TransMsg(352) + tempDb.POrder + MessageTranslator.TransMsg(2) + tempDb.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + tempDb.Code + MessageTranslator.TransMsg(145) + tempDb.Bumo + MessageTranslator.TransMsg(25042) + tempDb.HikiLimit.ToString() + MessageTranslator.TransMsg(25043) + tempDb.GetStr("JITUPARCENT"));
						} while (tempDb.Next());
					}
					return false;
				}
			}
			return true;
		}

	}
}
