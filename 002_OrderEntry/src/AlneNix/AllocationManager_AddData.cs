/*
 * Validates and saves seiban rows, registers related master records, and works out project status
 * changes. TranMaeShoriSeib looks up the stored seiban by SEIBAN and BEDA, checks the requested
 * mode against it, and runs CheckSeib on each column. It then copies the result into SeibData and
 * hands back the before and after records. CheckSeib fills dependent fields from receipt and item
 * records, keeping them in its ref parameters so later calls can reuse them. The Add* methods copy
 * a source row into another table and call Post, catching any exception it throws. CheckPStatus
 * and SetPStatus judge PSTATUS transitions, and SeibanTenkai expands a seiban whose HLEVEL is 0 or
 * 6 and marks it HLEVEL=1.
 */
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace AlneNix {
	public partial class AllocationManager {
		/// <summary>
		/// Returns false only in two cases: a New row whose key already exists, or a Del or Modi
		/// row whose key is missing. Every other path returns true, including Del, which stops
		/// after the lookup with NewRc left at its default.
		/// </summary>
		public bool TranMaeShoriSeib(DataRowEditor AActData, SeibanTable SeibData, TDMode DMode, out TSeibRc OrgRc, out TSeibRc NewRc,
									ref string ErrStr, SortedList<int, string> TargetList = null) {
			// True only when the caller's TargetList names HLEVEL and the mode is not Del, meaning
			// the caller supplies HLEVEL itself.
			bool TargetListContainsHLEVEL = false;
			// Adds the column so the HLevel reads and writes below always have a field to use.
			if (!AActData.FieldExist("HLEVEL")) {
				AActData.Table.Columns.Add("HLEVEL", typeof(int));
			}
			if (TextExtensions.isNotNull(TargetList) && TargetList.ContainsValue("HLEVEL")) {
				TargetListContainsHLEVEL = DMode != TDMode.Del;
			}
			OrgRc = default(TSeibRc);
			NewRc = default(TSeibRc);
			// When the caller does not set HLEVEL it starts at 0. On Modi it is replaced with the
			// stored value after the merge.
			if (AActData.FieldExist("HLEVEL") && !TargetListContainsHLEVEL) {
				AActData.HLevel = 0;
			}

			// On success SeibData holds the stored row, and later steps compare against it.
			if (SeibData.GetSQL("select * from " + AppStartup.SeibTbl
				+ " where"
				+ " SEIBAN=" + Database.MojiIns(AActData.Seiban)
				+ " and BEDA=" + AActData.BEda)) {
				if (DMode == TDMode.New) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(46527) + " " + MessageTranslator.TransMsg(2312) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
					return false;
				}
				// Stored levels 1 and 3 each get their own message. Otherwise a move into 1 or 3
				// is reported, e.g. stored 0 and requested 3 gives 46530.
				if (TargetListContainsHLEVEL && DMode == TDMode.Modi) {
					if (SeibData.HLevel != AActData.HLevel) {
						if (SeibData.HLevel == 1) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(46528) + " " + MessageTranslator.TransMsg(2312) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
						} else if (SeibData.HLevel == 3) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(46529) + " " + MessageTranslator.TransMsg(2312) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
						} else if (TextExtensions.In(AActData.HLevel, 1, 3)) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(46530) + " " + MessageTranslator.TransMsg(2312) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
						}
					}
				}
				// OrgRc is a snapshot taken before any merge. It is later passed to CheckSeib as
				// OldRc so frozen fields can be compared.
				OrgRc = SeibanTable.GetAll(SeibData, false);
				AActData.InputDate = SeibData.InputDate;
			} else {
				if (TextExtensions.In(DMode, TDMode.Del, TDMode.Modi)) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(39130) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
					return false;
				}
			}
			if (DMode != TDMode.Del) {
				if (DMode == TDMode.Modi) {
					// After OrgDataToModiData runs with the TargetList, HLevel is taken back from
					// the stored row unless the caller targets HLEVEL.
					Database.OrgDataToModiData(SeibData, AActData, null, false, false, false, TargetList);
					if (!TargetListContainsHLEVEL) {
						AActData.HLevel = SeibData.HLevel;
					}
				}
				if (DMode == TDMode.New) {
					Database.TranDefvalErase(AActData);
					if (TextExtensions.isNull(AActData.Code)) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(62));
					}
					// A New row needs a key volume that is neither the configured float default
					// nor 0.
					if (TextExtensions.In(AActData.KeyVolume, ConfigSettings.AActFloatDefVal, 0)) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(39185));
					}
					// A new row may not be created at HLEVEL 1 or 3.
					if (TargetListContainsHLEVEL && TextExtensions.In(AActData.HLevel, 1, 3)) {
						AppStartup.Err.Exit(MessageTranslator.TransMsg(46531) + " " + MessageTranslator.TransMsg(2312) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
					}
				}
				// ItemRc and ReceRc are passed by ref into every CheckSeib call, so a lookup made
				// while checking one column is reused by the next.
				TItemMemoryRc ItemRc = new TItemMemoryRc();
				Database.GetItemRc(AActData.Code, AActData.Bumo, ref ItemRc);
				if (ItemRc.DoSeiban == 0) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(39131) + AActData.Code + MessageTranslator.TransMsg(43092) + AActData.Seiban + MessageTranslator.TransMsg(2) + AActData.BEda.ToString());
				}
				TReceRc ReceRc = new TReceRc();
				foreach (DataColumn Colmn in AActData.Table.Columns) {
					// Columns are checked in table order, and a check may change values that later
					// columns read.
					if (Colmn.ColumnName != "HDATE") {
						if (!CheckSeib(AActData, DMode, Colmn.ColumnName, AActData.GetVal(Colmn.ColumnName)
							, null, null, ref ErrStr, ref ItemRc, ref ReceRc, true, OrgRc)) {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(31561), ErrStr);
						}
					}
				}
				// The KAHI/NAIJI pair is passed as the name mapping. DoSeiban comes from the item
				// record, NewRc is read after the copy, and MakeUserFldList runs last.
				Database.CopyDt2Dt(AActData, SeibData, null, false, new Dictionary<string, string> { { "KAHI", "NAIJI" } }, true, true);
				Database.TranDefvalErase(SeibData);
				SeibData.DoSeiban = ItemRc.DoSeiban;
				NewRc = SeibData.All;
				SeibData.MakeUserFldList(SeibData);
			}
			return true;
		}

		/// <summary>
		/// Checks one field FName and fills fields that depend on it. Each failure appends a
		/// CRLF-prefixed message to ErrStr and the method keeps going, so several messages can pile
		/// up before it returns false. A SearchedRc of item or receipt type seeds the matching ref
		/// cache.
		/// </summary>
		public bool CheckSeib(DataRowEditor AllData, TDMode DMode, string FName, object FVal
			, object SearchedRc, ReceManager RLib, ref string ErrStr, ref TItemMemoryRc dItemRc, ref TReceRc dReceRc
			, bool CheckItem = true, TSeibRc OldRc = default(TSeibRc)) {
			// The HDate backup is kept only for tables other than the seiban table. The NDate step
			// at the end uses it to see whether HDate changed during this call, for example
			// through the SORDER copy.
			string BackupOrgHDate = "";
			if (!TextExtensions.In(AllData.tName, AppStartup.SeibTbl)) {
				BackupOrgHDate = AllData.HDate;
			}
			bool Result = true;
			// Lets the item lookup run when Code was changed during this call, even if FName is
			// not CODE.
			string CodeBuiBackup = AllData.Code;
			if (SearchedRc != null && SearchedRc is TItemMemoryRc) {
				dItemRc = (TItemMemoryRc)SearchedRc;
			}
			if (SearchedRc != null && SearchedRc is TReceRc) {
				dReceRc = (TReceRc)SearchedRc;
			}
			// On Modi with no OldRc given, the original values come from the row's AllOrg through
			// a SeibanTable cast.
			if (DMode == TDMode.Modi && TextExtensions.isNull(OldRc.Code) && AllData.HaveOrgRow) {
				OldRc = ((SeibanTable)(object)AllData).AllOrg;
			}
			// The receipt is read again only when its SOrder differs from the cached dReceRc. Its
			// fields are then copied into the row.
			if (!AppGlobals.TextReadWrite && FName == "SORDER" && TextExtensions.isNotNull(AllData.SOrder)) {
				if (AllData.SOrder != dReceRc.SOrder) {
					ReceiptTableAccess RecePortSet = new ReceiptTableAccess();
					if (RecePortSet.GetSQL("select * from " + AppStartup.ReceTbl
						+ " where " + Database.MakeSOrderEStr(AllData.SOrder, 0))) {
						dReceRc = RecePortSet.All;
					} else {
						ErrStr += "\r\n" + MessageTranslator.TransMsg(33111);
						Result = false;
					}
				}
				AllData.SlipNumber = dReceRc.SEda;
				AllData.Code = dReceRc.Code;
				AllData.KeyVolume = dReceRc.KVol;
				AllData.Cust = dReceRc.Cust;
				AllData.CustName = Database.GetCustName(dReceRc.Cust);

				AllData.Nouba = dReceRc.Nouba;
				AllData.NoubaName = Database.GetCustName(dReceRc.Nouba);

				AllData.HDate = dReceRc.HDate;
				AllData.NDate = dReceRc.NDate;
				// InternalNote becomes 1 for any RStatus other than 0, e.g. RStatus 3 gives 1.
				if (dReceRc.RStatus == 0) {
					AllData.InternalNote = 0;
				} else {
					AllData.InternalNote = 1;
				}
			}
			// An empty SEIBAN gets a new number from counter 18 with BEDA 0, and both values are
			// pushed to the form input.
			if (FName == "SEIBAN" && TextExtensions.isNull(AllData.Seiban)) {
				AllData.Seiban = Util.GetSetLastOrder(18, true);
				AllData.BEda = 0;
				FormInput.InpVal("SEIBAN", AllData.Seiban);
				FormInput.InpVal("BEDA", AllData.BEda);
			}

			if (!AppGlobals.TextReadWrite) {
				if (FName == "BEDA" || DMode == TDMode.New) {
					// For a row still in the Added state, BEDA is taken from GetMaxBEda1 for its
					// SEIBAN.
					if (TextExtensions.isNotNull(AllData.Seiban) && TextExtensions.In(AllData.DbState, DataRowState.Added)) {
						AllData.BEda = Database.GetMaxBEda1(AllData.Seiban);
					}
				}
			}

			// Once HLevel is not 0, Code, Bumo and Opt must match OldRc. At level 3, NDate must
			// match as well.
			if (DMode == TDMode.Modi && AllData.HLevel != 0) {
				if (OldRc.Code != AllData.Code) {
					ErrStr += "\r\n" + MessageTranslator.TransMsg(40135);
					Result = false;
				}
				if (OldRc.Bumo != AllData.Bumo) {
					ErrStr += "\r\n" + MessageTranslator.TransMsg(40136);
					Result = false;
				}
				if (OldRc.Opt != AllData.Opt) {
					ErrStr += "\r\n" + MessageTranslator.TransMsg(40137);
					Result = false;
				}
				if (AllData.HLevel == 3) {
					if (OldRc.NDate != AllData.NDate) {
						ErrStr += "\r\n" + MessageTranslator.TransMsg(47149) + "\r\n" + MessageTranslator.TransMsg(47150);
						Result = false;
					}
				}
			}

			if (FName == "CODE" || CodeBuiBackup != AllData.Code) {
				// The head-table DOSEIBAN and the item record are fetched again only when the
				// cached dItemRc is for a different Code or Bumo.
				if (dItemRc.Code != AllData.Code || dItemRc.Bumo != AllData.Bumo) {
					AllData.DoSeiban = Database.GetInt("select"
						+ " DOSEIBAN"
						+ " from " + AppStartup.HeadTbl
						+ " where CODE=" + Database.MojiIns(AllData.Code)
						);
					if (AllData.DoSeiban == 0) {
						if (CheckItem) {
							ErrStr += "\r\n" + MessageTranslator.TransMsg(33651);
							Result = false;
						}
					}
					string MsgBumo = "";
					if (Result) {
						// With CheckItem false, Result stays true whatever the lookup returns, and
						// no message is added.
						Result = Database.GetItemRc(AllData.Code, MsgBumo, ref dItemRc) || !CheckItem;
						if (!Result & CheckItem) {
							ErrStr += "\r\n" + MessageTranslator.TransMsg(33652) + "\r\n" + "Code=" + AllData.Code + " Bumo=" + MsgBumo;
						}
					}
				}
				// An empty Bumo is filled from the item record. BUMONAME is set only if that
				// column exists.
				if (TextExtensions.isNullBumo(AllData.Bumo)) {
					AllData.Bumo = dItemRc.Bumo;
					if (AllData.FieldExist("BUMONAME")) {
						AllData.BumoName = Database.GetBumoName(dItemRc.Bumo);
					}
				}
			}

			if (FName == "KVOL") {
				// e.g. KVOL 5 against HVolume 8 fails, while 8 against 8 passes.
				if (AllData.KeyVolume < AllData.HVolume) {
					ErrStr += "\r\n" + MessageTranslator.TransMsg(33653) + "\r\n" + MessageTranslator.TransMsg(39762);
					Result = false;
				}
			}

			if (!TextExtensions.In(AllData.tName, AppStartup.SeibTbl)) {
				// When the cached item matches Code, NDate is derived from HDate with CalcSeikDate
				// and the item's two lead values. Otherwise OiageDate is used with 1 and 0. RLib
				// is created only when the caller passed none.
				if (FName == "HDATE" || BackupOrgHDate != AllData.HDate) {
					if (dItemRc.Code == AllData.Code) {
						if (RLib == null) {
							RLib = new ReceManager(ConfigSettings);
						}
						AllData.NDate = RLib.CalcSeikDate(dItemRc.Bumo, dItemRc.Lead, dItemRc.Lead2, AllData.HDate);
					} else {
						AllData.NDate = Util.OiageDate(AllData.HDate, decimal.One, 0);
					}
				}
			}

			return Result;
		}

		/// <summary>
		/// Returns false only when an STIME column exists and both STime and DTime are 0. Otherwise
		/// it copies and posts, and returns true even if Post throws.
		/// </summary>
		public bool AddJika(DataRowEditor ad) {
			ProcessTimeTable js = new ProcessTimeTable();

			if (ad.FieldExist("STIME")) {
				if (ad.STime == decimal.Zero && ad.DTime == decimal.Zero) {
					return false;
				}
			}
			Database.CopyDt2Dt(ad, js, null, true, null, true, true);
			try {
				js.Post(true);
			} catch {
				return true;
			}
			return true;
		}
		/// <summary>
		/// Returns false for a zero price unless the destination is SLIP or GAIC and the matching
		/// setting allows it, e.g. price 0, DesName SLIP and MakeSlipEvenIfSlipPrice0 true goes
		/// ahead. An existing CODE/VENDOR row returns true without writing.
		/// </summary>
		public bool AddTank(DataRowEditor ad) {
			TankTable tk = new TankTable();
			string DesName = "";
			if (ad.FieldExist("DESNAME")) {
				DesName = ad.DesName;
			}
			if (ad.FieldExist("PRICE")) {
				if (ad.Price == decimal.Zero) {
					if (!Util.IsEqDesName(DesName, "SLIP") || !ConfigSettings.MakeSlipEvenIfSlipPrice0) {
						if (!Util.IsEqDesName(DesName, "GAIC") || !ConfigSettings.MakeSlipEvenIfGaicPrice0) {
							return false;
						}
					}
				}
			}
			if (TextExtensions.isNotNull(Database.GetStr("select CODE from " + AppStartup.TankTbl
				+ " where CODE=" + Database.MojiIns(ad.Code)
				+ " and VENDOR=" + Database.MojiIns(ad.Vendor)))) {
				return true;
			}
			// SPrice starts equal to Price, VCode falls back to Code, and TradeId comes from
			// GetMaxID for the table.
			Database.CopyDt2Dt(ad, tk, new List<string> { "HOKAN" }, true, null, true, true);
			tk.SPrice = tk.Price;
			if (TextExtensions.isNull(tk.VCode)) {
				tk.VCode = tk.Code;
			}
			tk.TradeId = IdCounter.GetMaxID(AppStartup.TankTbl);
			try {
				tk.Post(true);
			} catch {
				return true;
			}
			return true;
		}
		public void AddSect(DataRowEditor ad, bool VendorMode) {
			// Skips when the key for the chosen mode (Vendor in vendor mode, Bumo otherwise) is
			// empty.
			if (VendorMode && TextExtensions.isNullBumo(ad.Vendor) || !VendorMode && TextExtensions.isNullBumo(ad.Bumo)) {
				return;
			}
			SectionTable sc = new SectionTable();
			Database.CopyDt2Dt(ad, sc, null, true, null, true, true);
			// In vendor mode the vendor code and name replace the copied Bumo and BName, as long
			// as those columns exist.
			if (VendorMode) {
				if (ad.FieldExist("VENDOR")) {
					sc.Bumo = ad.Vendor;
				}
			}
			if (VendorMode) {
				if (ad.FieldExist("VENDORNAME")) {
					sc.BName = ad.VendorName;
				}
			}
			if (TextExtensions.isNull(sc.BName)) {
				sc.BName = AppGlobals.cDefaultBumoName;
			}
			try {
				sc.Post(true);
			} catch {
			}
		}
		public void AddZaik(DataRowEditor ad) {
			StockEntity zk = new StockEntity();
			// The BUMO/GENKA pair is passed as the name mapping for the copy.
			Database.CopyDt2Dt(ad, zk, null, true, new Dictionary<string, string> { { "BUMO", "GENKA" } }, true, true);
			try {
				zk.Post(true);
			} catch {
			}
		}
		/// <summary>
		/// Kinds 1, 2, 5, 10, 18 and 19 map to 1, others to 0, and MarkNewItem adds 2. E.g. kind 5
		/// gives 3 with MarkNewItem and 1 without, and kind 4 gives 2 or 0.
		/// </summary>
		public int ItemKubu2ProjOnly(int ItemKubu) {
			int ProjOnly;
			if (ConfigSettings.MarkNewItem) {
				if (TextExtensions.In(ItemKubu, 1, 2, 5, 10, 18, 19)) {
					ProjOnly = 3;
				} else {
					ProjOnly = 2;
				}
			} else {
				if (TextExtensions.In(ItemKubu, 1, 2, 5, 10, 18, 19)) {
					ProjOnly = 1;
				} else {
					ProjOnly = 0;
				}
			}
			return ProjOnly;
		}
		public void AddItem(DataRowEditor ad, string dYDate, string dPDate, string dNDate) {
			TItemMemoryRc ItemMemory = new TItemMemoryRc();
			HeadRecordTable th = new HeadRecordTable();
			ItemTable hi = new ItemTable();
			// NewHead and NewItem are true when no row matched, and th and hi then act as blank
			// records to fill.
			bool NewHead = !th.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + Database.MojiIns(ad.Code));
			bool NewItem = !hi.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(ad.Code) + " and BUMO=" + Database.MojiIns(ad.Bumo));
			// For PROJBUMO, an existing DEFBUMO item row counts as found.
			if (NewItem && ad.Bumo == "PROJBUMO") {
				NewItem = !hi.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(ad.Code) + " and BUMO=" + Database.MojiIns("DEFBUMO"));
			}
			// The head is written when it is new or its ProjOnly is 2 or 3. Only a new head is
			// filled from the source row with BUMO mapped to MAINBUMO.
			if (TextExtensions.In(th.ProjOnly, 2, 3) | NewHead) {
				if (NewHead) {
					Database.CopyDt2Dt(ad, th, null, false, new Dictionary<string, string> { { "BUMO", "MAINBUMO" } }, true, true);
					if (ad.FieldExist("ItemKubu")) {
						th.ProjOnly = ItemKubu2ProjOnly(ad.ItemKubu);
					} else {
						th.ProjOnly = ItemKubu2ProjOnly(ConfigSettings.DefaultItemKubu);
					}
					if (TextExtensions.isNullBumo(th.MainBumo) && ad.FieldExist("BUMO")) {
						th.MainBumo = ad.Bumo;
					}
					// DoSeiban values in bs_SeibanSet set ProductionClass to 1.
					if (TextExtensions.In(th.DoSeiban, AppGlobals.bs_SeibanSet)) {
						th.ProductionClass = 1;
					}
				}
				if (ad.FieldExist("TANI")) {
					th.Tani1 = ad.Tani;
				}
				try {
					th.Post(true);
				} catch {
				}
			}
			// The same rule applies to the item: it is written when new or when the head's
			// ProjOnly is 2 or 3.
			if (TextExtensions.In(th.ProjOnly, 2, 3) | NewItem) {
				if (NewItem) {
					Database.CopyDt2Dt(ad, hi, null, false, null, true, true);
					// A new item missing either VENDOR or BUMO takes it from the other, then gets
					// the configured default lead and period code.
					if (!ad.FieldExist("VENDOR") && ad.FieldExist("BUMO")) {
						hi.Vendor = ad.Bumo;
					}
					if (ad.FieldExist("VENDOR") && !ad.FieldExist("BUMO")) {
						hi.Bumo = ad.Vendor;
					}
					hi.Lead = ConfigSettings.DefProjLead;
					hi.PeriodCode = ConfigSettings.DefProjKouki;
				}
				if (ad.FieldExist("BunrM")) {
					hi.Bunr = ad.BunrM;
				}
				if (ad.FieldExist("VENDOR")) {
					hi.Vendor = ad.Vendor;
				}
				if (ad.FieldExist("HIMOKU")) {
					hi.Himoku = ad.Himoku;
				}
				if (ad.FieldExist("JCODE")) {
					hi.JCode = ad.JCode;
				}
				// If either date is missing, -1 stays as the DisplayRounding value.
				decimal yasui = -1;
				int Cale = Database.GetCaleNo(ad.Bumo);
				if (TextExtensions.isNull(dNDate)) {
					if (ad.FieldExist("NDATE")) {
						dNDate = ad.NDate;
					}
				}
				// DisplayRounding is recomputed only when dYDate is not Today19S, the current
				// value is at most 1, and no DKAKU column exists. It is max(0, IdouNissuu(dNDate,
				// dYDate, Cale)), so a result of -2 becomes 0.
				if (dYDate != AppGlobals.Today19S && hi.DisplayRounding <= decimal.One && !ad.FieldExist("DKAKU")) {
					if (TextExtensions.isNull(dYDate)) {
						if (ad.FieldExist("YDATE")) {
							dYDate = ad.YDate;
						}
					}
					if (TextExtensions.isNotNull(dNDate) && TextExtensions.isNotNull(dYDate)) {
						yasui = Util.Large(decimal.Zero, Util.IdouNissuu(dNDate, dYDate, Cale));
					}
					hi.DisplayRounding = yasui;
				}
				if (ad.FieldExist("DKAKU")) {
					// A given DKAKU of 0 or 1 is raised to the day count from dNDate to Today19S.
					// Any other value is used as is.
					if (ad.DisplayRounding == decimal.Zero || ad.DisplayRounding == decimal.One) {
						hi.DisplayRounding = Util.Large(ad.DisplayRounding, Util.IdouNissuu(dNDate, AppGlobals.Today19S, Cale));
					} else {
						hi.DisplayRounding = ad.DisplayRounding;
					}
				}
				hi.Rounding = hi.DisplayRounding;
				// PeriodCode is recomputed only while it is 0 or still the default, as the
				// non-negative day count from dNDate to dPDate.
				if (hi.PeriodCode == decimal.Zero || hi.PeriodCode == ConfigSettings.DefProjKouki) {
					if (TextExtensions.isNull(dPDate)) {
						if (ad.FieldExist("PDATE")) {
							dPDate = ad.PDate;
						}
					}
					hi.PeriodCode = Util.Large(decimal.Zero, Util.IdouNissuu(dNDate, dPDate, Cale));
				}
				try {
					hi.Post(true);
				} catch {
				}
			}
			if (AppGlobals.GottenMemoryItem) {
				TItemRc TItemRc = hi.All;
				THeadRc THeadRc = th.All;
				// The item memory is refreshed when ProjOnly is 2 or 3, when either record is new,
				// or when the code and bumo are not in memory yet.
				if (TextExtensions.In(th.ProjOnly, 2, 3) || NewItem || NewHead || !AppStartup.MonitorLib.ItemMemory.GetItemMemory(TItemRc.Code, TItemRc.Bumo, out ItemMemory)) {
					AppStartup.MonitorLib.ItemMemory.AddItemMemory(THeadRc, TItemRc);
				}
			}
		}
		public decimal GetSlipKVol(string porder, int peda) {
			return Database.GetDcm("select KVOL from " + AppStartup.SlipTbl
				+ " where " + Database.MakePOrderEStr(porder, peda));
		}
		/// <summary>
		/// Takes the first row in RBAN order with RBAN above 0 and a status outside the excluded
		/// list. MakeTopStr supplies the fragments that limit it to one row, and the boxed decimal
		/// is cast back by callers.
		/// </summary>
		public object GetOldValInProj(string fld, string sei, int be, int je) {
			string STT, ETT;
			Database.SQL.MakeTopStr(1, out STT, "and", out ETT);
			return Database.GetDcm("select " + STT + " " + fld
				+ " from " + AppStartup.ProjTbl
				+ " where SEIBAN=" + Database.MojiIns(sei)
				+ " and BEDA=" + be.ToString()
				+ " and JEDA=" + je.ToString()
				+ ETT + " and RBAN>0 and not PSTATUS in (6, 62, 7, 72, 8, 82, 9, 92, 10, 102, 50, 502, 59, 592, -7, -72, -8, -82)"
				+ " order by RBAN");
		}
		public void SetPStatus(DataRowEditor pd, TProjRc OrgRc) {
			decimal OrgKvol = OrgRc.KVol;
			// For an original status in the excluded list, the comparison volume comes from the
			// earliest active row instead.
			if (TextExtensions.In(OrgRc.PStatus, 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, 50, 502, 59, 592, -7, -72, -8, -82)) {
				OrgKvol = (decimal)GetOldValInProj("KVOL", pd.Seiban, pd.BEda, pd.JobBranch);
			}
			// Statuses 0, 2, 4 and 42, and an unchanged volume, leave PStatus as it is.
			if (TextExtensions.In(pd.PStatus, 0, 2, 4, 42) || pd.KeyVolume == OrgKvol) {
				return;
			}
			int Status = pd.PStatus;
			// Statuses ending in 2 are divided by 10, e.g. 52 becomes 5, 502 becomes 50 and 12
			// becomes 1.
			if (pd.PStatus % 10 == 2) {
				Status /= 10;
			}
			// Status 5 or 50 to 59 becomes 50 on an increase and 59 on a decrease.
			if (TextExtensions.In(Status, 5) || Status >= 50 && Status < 60) {
				if (pd.KeyVolume > OrgKvol) {
					pd.PStatus = 50;
					return;
				}
			}
			if (TextExtensions.In(Status, 5) || Status >= 50 && Status < 60) {
				if (pd.KeyVolume < OrgKvol) {
					pd.PStatus = 59;
					return;
				}
			}
			// Any other status becomes 10 on an increase. E.g. PStatus 12 with KVOL 100 against 80
			// reduces to 1 and becomes 10. A decrease gives 9 unless the status is 6, 7 or 8.
			if (pd.KeyVolume > OrgKvol) {
				pd.PStatus = 10;
				return;
			}
			if (pd.KeyVolume < OrgKvol) {
				if (TextExtensions.NotIn(pd.PStatus, 6, 7, 8)) {
					pd.PStatus = 9;
				}
			}
		}
		/// <summary>
		/// Each accepted pair of old and new status returns true, and some of them also reset
		/// KeyVolume.
		/// </summary>
		public bool CheckPStatus(DataRowEditor pd, TProjRc OrgRc, ref string ErrStr) {
			bool Result = true;

			if (TextExtensions.In(pd.DbState, DataRowState.Detached, DataRowState.Added)) {
				return true;
			}
			// A deleted row is forced to status 9.
			if (pd.DbState == DataRowState.Deleted) {
				pd.PStatus = 9;
				return true;
			}

			if (OrgRc.PStatus == pd.PStatus) {
				return true;
			}

			// Moving from 9 or 92 back to 1 or 12, or to 13 with DoSeiban 2 and no POrder,
			// restores KVOL from the earliest active row.
			Result = TextExtensions.In(OrgRc.PStatus, 9, 92)
						&& (TextExtensions.In(pd.PStatus, 1, 12)
						|| (TextExtensions.In(pd.PStatus, 13) && pd.DoSeiban == 2 && TextExtensions.isNull(pd.POrder)));
			if (Result) {
				pd.KeyVolume = (decimal)GetOldValInProj("KVOL", pd.Seiban, pd.BEda, pd.JobBranch);
				return true;
			}
			// Moving from 1, 12, 10, 102, 11 or 112 to 9 or 92 clears KeyVolume.
			Result = TextExtensions.In(OrgRc.PStatus, 1, 12, 10, 102, 11, 112)
						&& TextExtensions.In(pd.PStatus, 9, 92);
			if (Result) {
				pd.KeyVolume = decimal.Zero;
				return true;
			}
			Result = TextExtensions.In(OrgRc.PStatus, 6, 62) && TextExtensions.In(pd.PStatus, 6, 62);
			if (Result) {
				return true;
			}
			Result = TextExtensions.In(OrgRc.PStatus, 7, 72, 8, 82, 9, 92, -7, -72, -8, -82)
						&& TextExtensions.In(pd.PStatus, 6, 62);
			if (Result) {
				pd.KeyVolume = (decimal)GetOldValInProj("KVOL", pd.Seiban, pd.BEda, pd.JobBranch);
				return true;
			}
			Result = TextExtensions.In(OrgRc.PStatus, 6, 62)
						&& TextExtensions.In(pd.PStatus, 7, 72, 8, 82, 9, 92);
			if (Result) {
				pd.KeyVolume = decimal.Zero;
				return true;
			}
			Result = TextExtensions.In(OrgRc.PStatus, 7, 72, 8, 82, 9, 92, -7, -72, -8, -82)
						&& TextExtensions.In(pd.PStatus, 7, 72, 8, 82, 9, 92);
			if (Result) {
				return true;
			}
			// From 0 or 2, moves to 6, 62, 7, 72, 8 or 82 are accepted.
			if (TextExtensions.In(OrgRc.PStatus, 0, 2)) {
				if (TextExtensions.In(pd.PStatus, 6, 62, 7, 72, 8, 82)) {
					return true;
				}
			}
			// Any other pair is rejected. The message includes the new status and the SEIBAN, BEDA
			// and JEDA key.
			if (!Result) {
				ErrStr += MessageTranslator.TransMsg(33898) + pd.PStatus + " / "
							+ pd.Seiban + "," + pd.BEda + "," + pd.JobBranch;
				return false;
			} else {
				SetPStatus(pd, OrgRc);
				return true;
			}
		}
		public void SeibanTenkai(SeibanTable bd, string CounterMsg, ref string ErrMsg, MultiValueMap ListTaishou
			, TSeibanTenkaiMode TenkaiMode = TSeibanTenkaiMode.NormalSeibanTenkai
			) {
			// Only HLEVEL 0 or 6 is expanded.
			if (TextExtensions.NotIn(bd.HLevel, 0, 6)) {
				return;
			}
			TItemMemoryRc ItemRc = new TItemMemoryRc();
			int OxCale;
			bool CaleFound;
			int CaleNo;
			string NextB;
			TSlipRc Slip;
			TPrtsMemoryRc PrtsMry;
			string Naiji;
			int HikiateShorikiNo;
			SlipTable th = new SlipTable();
			HikiTable jl = new HikiTable();
			AppStartup.Log.Write(-1, MessageTranslator.TransMsg(2276), "", MessageTranslator.TransMsg(2312) + bd.Seiban + " " + MessageTranslator.TransMsg(56) + bd.BEda.ToString());
			Database.GetItemRc(bd.Code, bd.Bumo, ref ItemRc);
			// Goes ahead only when the item's DoSeiban is in fbs_SeibanSet and a calendar entry
			// exists for NDate. If GetCDays returns 0 for that day, the user must confirm through
			// MsgDlgSW.
			if (!TextExtensions.NotIn(ItemRc.DoSeiban, AppGlobals.fbs_SeibanSet)) {
				OxCale = Util.CaleFind(bd.NDate, 0, out CaleFound);
				if (CaleFound) {
					CaleNo = Database.GetCaleNo(bd.Bumo);
					if (Util.GetCDays(CaleNo, OxCale) != decimal.Zero
							|| Util.MsgDlgSW(true, MessageTranslator.TransMsg(16181) + "\r\n" + MessageTranslator.TransMsg(360)
							+ "\r\n" + MessageTranslator.TransMsg(2312) + bd.Seiban + MessageTranslator.TransMsg(118) + bd.Code
							+ "\r\n" + MessageTranslator.TransMsg(16182) + Util.CutYYMMDD(bd.NDate))
							) {
						// DoSeiban 1 sets DoFHikiate when InternalNote is 0. It records the full
						// key volume in a link row with POrder Mihikiate, sets HLEVEL=1 and
						// returns without using the counter.
						if (ItemRc.DoSeiban == 1) {
							if (bd.InternalNote == 0) {
								DoFHikiate = true;
							}
							LinkPRecord ln = default(LinkPRecord);
							ln.Seiban = bd.Seiban;
							ln.BEda = bd.BEda;
							ln.HVol = bd.KeyVolume;
							ln.POrder = "Mihikiate";
							ln.PEda = 0;
							PurchaseLinkLedger Plan = new PurchaseLinkLedger();
							Plan.GetNoData();
							Plan.Insert(ln);
							Database.ExeSQL("update " + AppStartup.SeibTbl + " set HLEVEL=1"
								+ Database.SetInputDate(false)
								+ " where SEIBAN=" + Database.MojiIns(bd.Seiban)
								+ " and BEDA=" + bd.BEda);
							return;
						} else {
							// NextBumo is used only when DoMultiple is in NextBumoSet and the item
							// names one.
							if (TextExtensions.In(ItemRc.DoMultiple, AppGlobals.NextBumoSet) && TextExtensions.isNotNull(ItemRc.NextBumo)) {
								NextB = ItemRc.NextBumo;
							} else {
								NextB = AppGlobals.NotNextBumo;
							}

							Slip = default(TSlipRc);
							Slip.Code = bd.Code;
							Slip.Bumo = bd.Bumo;
							Slip.NextBumo = NextB;
							Slip.Opt = bd.Opt;
							Slip.KVol = bd.KeyVolume;
							Slip.NDate = bd.NDate;
							Slip.PDate = bd.NDate;
							Slip.Hand = bd.Hand;
							// The root parts record has no parent code, the seiban's code as
							// child, and usage 1.
							PrtsMry = default(TPrtsMemoryRc);
							PrtsMry.Code = "";
							PrtsMry.KCode = bd.Code;
							PrtsMry.Usage = decimal.One;
							Naiji = "";
							if (bd.InternalNote == 1) {
								Naiji = "N";
							}
							HikiateShorikiNo = 0;
							AppStartup.Counter.Start(MessageTranslator.TransMsg(2276), ProgressCounterForm.DefMax, bd.Seiban + " " + bd.BEda.ToString(), true);
							AppStartup.Counter.CMsg3(CounterMsg);
							// Expansion starts at level 0. Only when it succeeds is the row set to
							// HLEVEL=1 with PDATE taken from the FirstPDate member.
							if (SeibanTenkaiSons(0, th, jl, null, bd.Seiban, bd.BEda
								, Slip, PrtsMry, Naiji, ref HikiateShorikiNo, default(TSlipRc), ref ErrMsg
								, ListTaishou, false, TenkaiMode)) {
								Database.ExeSQL("update " + AppStartup.SeibTbl + " set HLEVEL=1,PDATE=" + Database.MojiIns(FirstPDate)
									+ Database.SetInputDate(false)
									+ " where SEIBAN=" + Database.MojiIns(bd.Seiban)
									+ " and BEDA=" + bd.BEda);
							}
						}
					}
				}
			}
			// Reached on every path except the early returns for an HLEVEL outside 0 and 6 and for
			// DoSeiban 1.
			AppStartup.Counter.Stop();
		}
		/// <summary>
		/// Fields are copied into icl in place, and ODate is set equal to NDate. Optional fields
		/// such as JCode, VCode, times, price and tax overwrite icl only when present and non-zero.
		/// </summary>
		private void CopyToSlip(ProjectTable ick, ref TSlipRc icl) {
			icl.Bumo = ick.Bumo;
			icl.Vendor = ick.Vendor;
			icl.Hokan = ick.Hokan;
			icl.KVol = ick.KeyVolume;
			icl.NDate = ick.NDate;
			icl.PDate = ick.PDate;
			icl.YDate = ick.YDate;
			icl.ODate = icl.NDate;
			icl.Note = ick.Note;
			icl.Himoku = ick.Himoku;
			if (TextExtensions.isNotNull(ick.JCode)) {
				icl.JCode = ick.JCode;
			}
			if (TextExtensions.isNotNull(ick.VCode)) {
				icl.VCode = ick.VCode;
			}
			if (TextExtensions.isNotNullBumo(ick.Hokan)) {
				icl.Hokan = ick.Hokan;
			}
			if (TextExtensions.isNotNull(ick.DTime) && ick.DTime != decimal.Zero) {
				icl.DTime = ick.DTime;
			}
			if (TextExtensions.isNotNull(ick.STime) && ick.STime != decimal.Zero) {
				icl.STime = ick.STime;
			}
			if (TextExtensions.isNotNull(ick.Price) && ick.Price != decimal.Zero) {
				icl.Price = ick.Price;
			}
			if (TextExtensions.isNotNull(ick.Tax) && ick.Tax != decimal.Zero) {
				icl.Tax = ick.Tax;
			}
			// A zero tax with a non-zero price is calculated from Price * KeyVolume, e.g. 200 * 3
			// = 600. It uses the tank row found by icl.TID for tax class and rate, or class 1 and
			// the configured rate.
			if (TextExtensions.isNotNull(ick.Tax) && ick.Tax == decimal.Zero && ick.Price != decimal.Zero) {
				decimal TaxRate;
				TankTable Tank = new TankTable();
				if (Tank.GetSQL("select TAXKUBU,TAXRATE from " + AppStartup.TankTbl + " where TID=" + icl.TID.ToString())) {
					Database.GetTax(ick.Vendor, Tank.TaxClass, ick.Price, ick.KeyVolume, ick.Price * ick.KeyVolume, Tank.TaxRate, "", out TaxRate);
				} else {
					Database.GetTax(ick.Vendor, 1, ick.Price, ick.KeyVolume, ick.Price * ick.KeyVolume, ConfigSettings.Tax, "", out TaxRate);
				}
				icl.Tax = TaxRate;
			}
			// POrder and PEda are copied together, and only when a POrder exists.
			if (TextExtensions.isNotNull(ick.POrder)) {
				icl.POrder = ick.POrder;
				icl.PEda = ick.ProcessBranch;
			}
		}
	}
}
