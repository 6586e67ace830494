/*
 * Fills a new activity row from a source row and the activity table. It works out the open
 * quantities, amount, tax, times, next BUN and a MinasiZaik value for a production order's process
 * step. The constructor wires in settings, a StockAllocator, the owning form, a combo box and the
 * allowed AccountClass codes. SetNewData reads shared fields set outside it (MotoRc, LastInputRc,
 * MeiWMan, OrgActrc) and calls AKUBUSet to pick the class; at KBAN 0 it may finish with
 * SetMinasiZaik. SetNewDataK then copies price and time values from the newest M row into a K row.
 * CalcWorkTime and ConvVMTime turn begin and finish stamps into a duration in the configured unit.
 */
using AlneNix;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace OrderEntry {
	public partial class ActivityValidator {
		public bool HikiTochuuAri;
		public AlneNix.AppSettings Options;	//ここは開示
		public AlneNix.StockAllocator Actions;	//ここは開示
		public int OrgStatus;
		/// <summary>
		/// AccountClass codes that may be assigned automatically; SetNewData checks for "K" here
		/// and AKUBUSet checks an item default against it.
		/// </summary>
		public string[] ssCanInputAKubu;
		/// <summary>
		/// Passed to MsgIkkatu when SetMinasiZaik reports a value over the MinasiGendo limit.
		/// </summary>
		public bool IkkatuBtnClick = false;
		protected bool GenrTourokuBtnClick = false;
		/// <summary>
		/// When true and TextReadWrite is off, SetNewData and SetMinasiZaik write
		/// Options.AActFloatDefVal instead of computed price, amount, times and MinasiZaik.
		/// </summary>
		protected bool NowRemoteActPOrderNullMode = false;
		public string HikiWCode = "NONE";
		public string HikiAKubu = "";
		public string HikiOrder;
		public int HikiEda = 0;
		public int HikiBun = 0;
		public int HikiKBan = 0;
		public decimal ActualRemaining = 0;
		public decimal ActualZeroRemaining = 0;
		public AlneNix.TSActRc OrgRc = new AlneNix.TSActRc();
		public AlneNix.TSActRc NewRc = new AlneNix.TSActRc();
		public AlneNix.TSActRc OrgKMotoRc = new AlneNix.TSActRc();
		/// <summary>
		/// Source slip record; its Code, Bumo, KVol, Price, TJitu and TJituM drive class choice,
		/// tax reuse and the MinasiZaik formula.
		/// </summary>
		public AlneNix.TSlipRc MotoRc = new AlneNix.TSlipRc();
		public AlneNix.TSActRc KouteiRc = new AlneNix.TSActRc();
		public AlneNix.ProcessTimeTable JikaData = null;
		protected AlneNix.LaborCostRecord JikaMentRc = new AlneNix.LaborCostRecord();
		public AlneNix.AppUtilities Helper = AppStartup.Ui;	//ここは開示
		public AlneNix.ErrorHandler Err = AppStartup.Err;	//ここは開示
		public AlneNix.SlipTable PlanData = new AlneNix.SlipTable();
		public AlneNix.SlipTable KoutMotoPlanData = new AlneNix.SlipTable();
		public AlneNix.SlipTable LastKoutPlanData = new AlneNix.SlipTable();
		/// <summary>
		/// Supplies the FDate, WMAN and MNAME defaults read by SetNewData; cleared by the
		/// parameterless constructor.
		/// </summary>
		public ActivityValidator.LastInputStru LastInputRc = new LastInputStru();
		/// <summary>
		/// When non-empty, MeiWMan and MeiMName take priority over LastInputRc for the worker
		/// fields and suppress the Options.WMan default.
		/// </summary>
		public string MeiWMan = "";
		public string MeiMName = "";
		/// <summary>
		/// Filled in the constructor from the owning form's name, with mode 1 for the new list and
		/// mode 2 for the modify list.
		/// </summary>
		private System.Collections.Generic.List<string> formRequiredFieldsNew = new System.Collections.Generic.List<string>();
		private System.Collections.Generic.List<string> formRequiredFieldsModi = new System.Collections.Generic.List<string>();
		public string cVendorTitle = MessageTranslator.TransMsg(13968);
		/// <summary>
		/// Its text is read by CharKubu to pick the AccountClass when no item default applies.
		/// </summary>
		private ToolStripComboBox kubuComboBox = new ToolStripComboBox();
		protected AlneNix.ActTable2 dSActData = new AlneNix.ActTable2();
		/// <summary>
		/// Values of the row being edited; SetMinasiZaik subtracts its Jitu, Jitu0 and MinasiZaik
		/// so that row is not counted twice in the table sums.
		/// </summary>
		public AlneNix.TSActRc OrgActrc = new AlneNix.TSActRc();
		public AlneNix.TSActRc AkaMotoRc = new AlneNix.TSActRc();
		public AlneNix.PActBusiness PActData = new AlneNix.PActBusiness();
		public string SlipNotFoundMsg = MessageTranslator.TransMsg(39346) + "\r\n" + MessageTranslator.TransMsg(39347);
		public int LineCount;
		public AlneNix.ProgressStatusStrip Footer;
		/// <summary>
		/// Compared by reference with InputForm.Current, ASingForm.Instance and UDbub.Current to
		/// decide whether name fields and computed work time are filled.
		/// </summary>
		private Object parentForm;

		/// <summary>
		/// Every other constructor chains here, so JikaData exists and LastInputRc starts cleared.
		/// </summary>
		public ActivityValidator() {
			JikaData = new AlneNix.ProcessTimeTable();
			LastInputRc.Clear();
		}
		public ActivityValidator(AlneNix.AppSettings dNN, AlneNix.StockAllocator dUA, Object dFrm,
			ToolStripComboBox dCBoxAKubu, string[] dCanInputAKubu) : this() {
			Options = dNN;
			// A null allocator is replaced by a new one built from the same settings, so Actions
			// is set after this constructor.
			if (dUA == null) {
				Actions = new AlneNix.StockAllocator(Options);
			} else {
				Actions = dUA;
			}
			parentForm = dFrm;
			if (TextExtensions.isNotNull(dFrm)) {
				// The required-field lists are only loaded when a form is given; otherwise both
				// stay empty.
				Helper.GetFieldRequiredOfEfld(ref formRequiredFieldsNew, ((System.Windows.Forms.Form)dFrm).Name, 1);
				Helper.GetFieldRequiredOfEfld(ref formRequiredFieldsModi, ((System.Windows.Forms.Form)dFrm).Name, 2);
			}
			this.kubuComboBox = dCBoxAKubu;
			// A null list falls back to a fixed set of 14 class codes.
			if (dCanInputAKubu == null) {
				ssCanInputAKubu = new string[] { "J", "M", "K", "I", "L", "N", "T", "Z", "F", "G", "B", "U", "D", "Q" };
			} else {
				ssCanInputAKubu = dCanInputAKubu;
			}
		}
		//SetOldData/////////////////////////////////////
		public void SetMotoRc(AlneNix.DataRowEditor Data, ref AlneNix.TSlipRc MRc) {
			MRc = ((AlneNix.SlipTable)Data).All;
		}

		//SetNewData/////////////////////////////////////
		public void SetNewData(
			AlneNix.DataRowEditor DataSet,
			AlneNix.DataRowEditor PData
			) {
			DataSet.POrder = PData.POrder;
			DataSet.ProcessBranch = PData.ProcessBranch;
			DataSet.Code = PData.Code;
			DataSet.Bumo = PData.Bumo;
			DataSet.Vendor = PData.Vendor;
			DataSet.BatchNumber = PData.BatchNumber;

			DataSet.WCode = PData.WCode;
			DataSet.Note = PData.Note;
			DataSet.Rate = PData.Rate;
			DataSet.CRate = PData.CRate;
			// In remote null mode the price is the configured default instead of the source price;
			// the amount, times and VMTime below follow the same rule.
			if (NowRemoteActPOrderNullMode && !AppGlobals.TextReadWrite) {
				DataSet.APrice = Options.AActFloatDefVal;
			} else {
				DataSet.APrice = PData.Price;
			}
			DataSet.Hokan = PData.Hokan;
			DataSet.VCode = PData.VCode;
			DataSet.Revision = PData.Revision;

			decimal remainingVol;
			string kbanCond;
			decimal remainingVol0;
			DataSet.BatchNumber = PData.BatchNumber;
			// Restricts the later JITU0 sums for the K case to this KBAN.
			kbanCond = " and KBAN=" + DataSet.BatchNumber.ToString();
			// A source whose ActualQuantityM already equals KeyVolume (for example 100 and 100)
			// becomes a K row when K is allowed; any other case asks AKUBUSet, using MotoRc's Code
			// and Bumo.
			if (PData.KeyVolume - PData.ActualQuantityM == 0 && TextExtensions.In("K", ssCanInputAKubu)) {
				DataSet.AccountClass = "K";
			} else {
				AKUBUSet(MotoRc.Code, MotoRc.Bumo, DataSet);
			}
			int minKBan;
			bool isLaterProcess = false;
			decimal priorRemaining;
			decimal priorRemaining0;
			// Only with KouteiType 1 and a JCode is the row checked against the smallest KBan; a
			// -1 result counts as 0, so BatchNumber 2 against minimum 0 marks a later process.
			if (Options.KouteiType == 1 && TextExtensions.isNotNull(PData.JCode)) {
				minKBan = Database.GetMinKBan(PData.POrder, PData.ProcessBranch);
				if (minKBan == -1) {
					minKBan = 0;
				}
				if (PData.BatchNumber != minKBan) {
					isLaterProcess = true;
				}
			}
			priorRemaining = 0;
			priorRemaining0 = 0;
			if (isLaterProcess) {
				int priorKBan;
				decimal currentJitu0Sum, priorJitu0Sum, priorTotal;
				decimal doneVol;
				string kubuList;
				// For a later process, priorRemaining is the prior step's TJITU less what this
				// step has done, floored at 0; for example TJITU 80 and ActualQuantity 50 give 30.
				// M rows use ActualQuantityM and sum only M rows.
				priorKBan = Database.GetPriorKBan(PData.POrder, PData.ProcessBranch, PData.BatchNumber);
				priorTotal = Database.GetDcm("Select TJITU"
					+ " from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(PData.POrder, PData.ProcessBranch, priorKBan));
				doneVol = PData.ActualQuantity;
				kubuList = AppGlobals.SeikiHaneiKubu;
				if (DataSet.AccountClass == "M") {
					doneVol = PData.ActualQuantityM;
					kubuList = Database.MojiIns("M");
				}
				priorRemaining = Helper.Large(0, priorTotal - doneVol);
				priorJitu0Sum = Database.GetDcm("Select Sum(JITU0) from " + AppStartup.SActTbl + " where " + Database.MakePOrderEKStr(PData.POrder, PData.ProcessBranch, priorKBan) + "and AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")");
				currentJitu0Sum = Database.GetDcm("Select Sum(JITU0) from " + AppStartup.SActTbl + " where " + Database.MakePOrderEKStr(PData.POrder, PData.ProcessBranch, PData.BatchNumber) + "and AKUBU in (" + kubuList + ")");
				// The JITU0 counterpart: prior step's JITU0 over SeikiHaneiKubu rows minus this
				// step's JITU0 sum, floored at 0.
				priorRemaining0 = Helper.Large(0, priorJitu0Sum - currentJitu0Sum);
			}
			// remainingVol is KeyVolume less ActualQuantityM for M, ActualQuantityM less
			// ActualQuantity for K, and KeyVolume less ActualQuantity otherwise. For K,
			// remainingVol0 is M rows' JITU0 minus K rows' JITU0 plus FURYOUVOL.
			if (DataSet.AccountClass == "M") {
				//通常の制作実績(数量-訂正以外数) を入力単位調整
				remainingVol = PData.KeyVolume - PData.ActualQuantityM;
				remainingVol0 = remainingVol;
			} else if (DataSet.AccountClass == "K") {
				//訂正実績 訂正訂正数 - 訂正以外数
				remainingVol = PData.ActualQuantityM - PData.ActualQuantity;
				remainingVol0 = Database.GetDcm("select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(DataSet.POrder) + " and PEDA=" + DataSet.ProcessBranch.ToString() + kbanCond + " and (AKUBU=" + Database.MojiIns("M") + ")")
					- Database.GetDcm("select sum(JITU0) + sum(FURYOUVOL) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(DataSet.POrder) + " and PEDA=" + DataSet.ProcessBranch.ToString() + kbanCond + " and (AKUBU=" + Database.MojiIns("K") + ")");
			} else {
				//訂正以外 数量 - 訂正以外数
				remainingVol = PData.KeyVolume - PData.ActualQuantity;
				remainingVol0 = remainingVol;
			}
			// A nonzero KariVol caps the quantity; for example KariVol 10 and remaining 25 give
			// 10, and a later-process cap of 30 then leaves 10.
			if (PData.KariVol == 0) {
				DataSet.UnitPrice = remainingVol;
			} else {
				//入力単位調整
				DataSet.UnitPrice = Helper.Small(PData.KariVol, remainingVol);
			}
			if (isLaterProcess) {
				DataSet.UnitPrice = Helper.Small(priorRemaining, DataSet.UnitPrice);
			}

			if (PData.KariVol == 0) {
				DataSet.OriginalUnitPrice = remainingVol0;
			} else {
				//入力単位調整
				DataSet.OriginalUnitPrice = Helper.Small(PData.KariVol, remainingVol0);
			}
			// As with UnitPrice, this cap applies on top of the KariVol-capped value, so in a
			// later process the KariVol cap on OriginalUnitPrice carries over.
			if (isLaterProcess) {
				DataSet.OriginalUnitPrice = Helper.Small(priorRemaining0, DataSet.OriginalUnitPrice);
			}


			string vendorRef;

			vendorRef = DataSet.Vendor;
			// The amount is APrice times OriginalUnitPrice, not UnitPrice, converted by
			// CurrVendorGF45 for the vendor and FDate.
			if (NowRemoteActPOrderNullMode && !AppGlobals.TextReadWrite) {
				DataSet.KounyuuGaku = Options.AActFloatDefVal;
			} else {
				DataSet.KounyuuGaku = Helper.CurrVendorGF45(DataSet.APrice * DataSet.OriginalUnitPrice, vendorRef, DataSet.FDate);
			}
			// If both quantities equal MotoRc.KVol and the amount equals KVol times Price, the
			// source tax is kept as is. Otherwise tax is recomputed from MotoRc's fields and the
			// new amount.
			if ((MotoRc.KVol == DataSet.UnitPrice) && (MotoRc.KVol == DataSet.OriginalUnitPrice) &&
				(MotoRc.KVol * MotoRc.Price == DataSet.KounyuuGaku)) {
				DataSet.Tax = PData.Tax;
				// In the matching case CRate is refreshed only when all three conditions hold.
				if (!AppGlobals.TextReadWrite &&
					TextExtensions.In(DataSet.AccountClass, AppGlobals.SeikiKubuSet) &&
					Options.GetCRateForSAct) {
					DataSet.CRate = Database.GetCRate(DataSet.Vendor, LastInputRc.FDate);
				}
			} else {
				decimal vals, crateRef;
				string wCodeRef;
				wCodeRef = MotoRc.WCode;
				crateRef = MotoRc.CRate;
				Database.GetTaxByGakuCRate(MotoRc.Code, MotoRc.KBan, MotoRc.Bumo, 0, vendorRef, out crateRef, wCodeRef, MotoRc.VCode, MotoRc.Hokan, MotoRc.NDate, MotoRc.YDate, MotoRc.KVol, MotoRc.Ema, out vals, TUseVCodeMode.cNoUseVCode, DataSet.KounyuuGaku);
				DataSet.Tax = vals;
				// In the recomputed case, any one of these conditions refreshes CRate from the
				// vendor and LastInputRc.FDate.
				if (AppGlobals.TextReadWrite ||
					TextExtensions.NotIn(DataSet.AccountClass, AppGlobals.SeikiKubuSet) ||
					Options.GetCRateForSAct) {
					DataSet.CRate = Database.GetCRate(DataSet.Vendor, LastInputRc.FDate);
				}
			}
			DataSet.DoSeiban = PData.DoSeiban;
			DataSet.DoRirekiKo = PData.DoRirekiKo;
			DataSet.DoRirekiOya = PData.DoRirekiOya;

			string akaCond, maxBunSql;
			// The BUN search ignores rows with AKUBU2 "A" and BUN at or above Options.AkaDefBun;
			// for DoRirekiKo 1 it also ignores rows whose AKUBU is "B".
			if (DataSet.DoRirekiKo == 1) {
				akaCond = " and (not(AKUBU2=" + Database.MojiIns("A") + " and BUN>=" + Helper.ConvS(Options.AkaDefBun) + "))"
				   + " and " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.MojiIns("B"));
			} else {
				akaCond = " and (not(AKUBU2=" + Database.MojiIns("A") + " and BUN>=" + Helper.ConvS(Options.AkaDefBun) + "))";
			}
			// The configured worker is a default only when the vendor's section has GKU 1 and
			// neither MeiWMan nor LastInputRc gives a worker; the name is looked up but set only
			// for the three listed forms.
			if (Database.GetInt("Select GKU from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(DataSet.Vendor)) == 1 && TextExtensions.isNotNull(Options.WMan) && MeiWMan == "" && LastInputRc.WMAN == "") {
				DataSet.WMan = Options.WMan;
				DataRowEditor rsMan = new DataRowEditor();
				rsMan.GetSQL("select * from " + AppStartup.WManTbl + " where WMAN = " + AppStartup.LedgerDb.MojiIns(Options.WMan));
				if (!AppGlobals.TextReadWrite) {
					if (parentForm == InputForm.Current || parentForm == ASingForm.Instance || parentForm == UDbub.Current) {
						if (rsMan != null) {
							DataSet.MName = rsMan.MName;
						}
					}
				}
			}
			maxBunSql = "SELECT MAX(BUN) FROM " + AppStartup.SActTbl
				+ " WHERE PORDER=" + Database.MojiIns(PData.POrder)
				+ " and PEDA=" + PData.ProcessBranch.ToString()
				+ " and KBAN=" + PData.BatchNumber.ToString()
				+ akaCond;
			// The next portion number follows the highest matching BUN; a highest BUN of 3 gives
			// 4.
			DataSet.Portion = Database.GetInt(maxBunSql) + 1;
			// Times come from the default in remote null mode or from the source when UseATAct is
			// off. With UseATAct on, only SetTAct is flagged and ADTime and ATime keep their
			// values.
			if (NowRemoteActPOrderNullMode && !AppGlobals.TextReadWrite) {
				DataSet.ADTime = Options.AActFloatDefVal;
				DataSet.ATime = Options.AActFloatDefVal;
			} else if (!Options.UseATAct) {
				DataSet.ADTime = PData.DTime;
				DataSet.ATime = PData.STime;
				// At KBAN 0 with KouteiType 1 and no AutoInputKouteiMoto, ADTime becomes the
				// ADTIME sum of the later processes while nothing has been done yet, and 0
				// afterwards.
				if (Options.KouteiType == 1 && !Options.AutoInputKouteiMoto && PData.BatchNumber == 0) {
					if (PData.ActualQuantity == 0) {
						DataSet.ADTime = Database.GetDcm("select sum(ADTIME) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(PData.POrder) + " and PEDA=" + PData.ProcessBranch.ToString() + " and KBAN>0");
					} else {
						DataSet.ADTime = 0;
					}
				}
			} else {
				DataSet.SetTAct = 1;
			}
			DataSet.BDate = PData.BDate;
			DataSet.IDate = AppGlobals.Today19S;

			// An empty FDate, or a last input date other than today, is replaced by the last input
			// date.
			if (TextExtensions.isNull(DataSet.FDate) || LastInputRc.FDate != AppGlobals.Today19S) {
				DataSet.FDate = LastInputRc.FDate;
			}
			// LastInputRc's worker is used when FDate is empty or a last worker exists, unless
			// MeiWMan is set; otherwise a non-empty MeiWMan is used.
			if ((TextExtensions.isNull(DataSet.FDate) || LastInputRc.WMAN != "") && MeiWMan == "") {
				DataSet.WMan = LastInputRc.WMAN;
				if (!AppGlobals.TextReadWrite &&
					(parentForm == InputForm.Current ||
					 parentForm == UDbub.Current ||
					 parentForm == ASingForm.Instance)) {
					DataSet.MName = LastInputRc.MNAME;
				}
			} else {
				if (TextExtensions.isNotNull(MeiWMan)) {
					DataSet.WMan = MeiWMan;
					if (!AppGlobals.TextReadWrite) {
						if (parentForm == InputForm.Current ||
							parentForm == UDbub.Current ||
							parentForm == ASingForm.Instance) {
							DataSet.MName = MeiMName;
						}
					}
				}
			}
			DataSet.FTime = Helper.FormatDateTime("HH:mm", System.DateTime.Now);
			DataSet.BTime = PData.BTime;
			if (NowRemoteActPOrderNullMode && !AppGlobals.TextReadWrite) {
				DataSet.VMTime = Options.AActFloatDefVal;
			} else {
				// Total time is setup time plus unit time per piece; for example ADTime 5, ATime 2
				// and OriginalUnitPrice 10 give 25.
				DataSet.VMTime
					= DataSet.ADTime + DataSet.ATime * DataSet.OriginalUnitPrice;
			}
			// On ASingForm with a time unit set, VMTime is measured from begin to finish, and
			// ATime is derived back through Waru0. For example 90 minutes in unit 2, ADTime 10 and
			// OriginalUnitPrice 20 give ATime 4.
			if (parentForm == ASingForm.Instance && Options.UnitOfTime != 0 && TextExtensions.isNotNull(DataSet.BDate) && TextExtensions.isNotNull(DataSet.BTime)) {
				TimeSpan? ts = CalcWorkTime(DataSet.BDate, DataSet.BTime
											, DataSet.FDate, DataSet.FTime
											);
				if (TextExtensions.isNotNull(ts)) {
					DataSet.VMTime = ConvVMTime(ts.Value);
					DataSet.ATime = Helper.Waru0(DataSet.VMTime - DataSet.ADTime, DataSet.OriginalUnitPrice);
				}
			}
			// GDate is derived from FDate and the item's Kigen only when Rireki is on and the
			// item's KigenKubu is in the auto-calculated set.
			if (AppStartup.Opt.Rireki) {
				if (TextExtensions.In(Actions.UAct_ItemData.KigenKubu, AppGlobals.KigenAutoCalcSet)) {
					DataSet.GDate = Helper.CalcYYMMDD(DataSet.FDate, Actions.UAct_ItemData.Kigen, "");
				}
			}
			//0実績の残が0でないときはマイナス在庫計算
			if (DataSet.UnitPrice != DataSet.OriginalUnitPrice && DataSet.BatchNumber == 0) {
				//マイナス在庫はJituを再セット後なので、jituが指定されない場合の値でよい
				SetMinasiZaik(DataSet, 0, false, AlneNix.TDMode.New);
			}
		}
		/// <summary>
		/// Returns null when any of the four parts is empty. Dates are read as four-digit year,
		/// two-digit month and two-digit day at offsets 0, 4 and 6; times are split at ":" into
		/// hour and minute. For example "08:30" to "17:15" on one day gives 8 hours 45 minutes, and
		/// a finish before the begin gives a negative span.
		/// </summary>
		public System.Nullable<TimeSpan> CalcWorkTime(string BDate, string BTime, string FDate, string FTime) {
			System.Nullable<TimeSpan> ret;
			if (TextExtensions.isNull(BDate) || TextExtensions.isNull(BTime) || TextExtensions.isNull(FDate) || TextExtensions.isNull(FTime)) {
				ret = null;
				return ret;
			}
			try {
				int beginYear = System.Convert.ToInt32(TextExtensions.Substr(BDate, 0, 4));
				int beginMonth = System.Convert.ToInt32(TextExtensions.Substr(BDate, 4, 2));
				int beginDay = System.Convert.ToInt32(TextExtensions.Substr(BDate, 6, 2));
				string beginTimeRest = BTime;
				int beginHour = System.Convert.ToInt32(Helper.CutStr(":", ref beginTimeRest, false));
				int beginMinute = System.Convert.ToInt32(beginTimeRest);
				//begin
				System.DateTime dtBegin = new DateTime(beginYear, beginMonth, beginDay, beginHour, beginMinute, 0);
				int endYear = System.Convert.ToInt32(TextExtensions.Substr(FDate, 0, 4));
				int endMonth = System.Convert.ToInt32(TextExtensions.Substr(FDate, 4, 2));
				int endDay = System.Convert.ToInt32(TextExtensions.Substr(FDate, 6, 2));
				string endTimeRest = FTime;
				int endHour = System.Convert.ToInt32(Helper.CutStr(":", ref endTimeRest, false));
				int endMinute = System.Convert.ToInt32(endTimeRest);
				//end
				System.DateTime dtEnd = new DateTime(endYear, endMonth, endDay, endHour, endMinute, 0);
				System.TimeSpan span = dtEnd - dtBegin;
				ret = span;
			} catch (System.Exception e) {
				AppStartup.Err.Exit(e.Message);
				ret = null;
			}
			return ret;

		}
		/// <summary>
		/// Turns a span into a number in Options.UnitOfTime; a 90-minute span gives 1.5 for unit 1,
		/// 90 for unit 2, 5400 for unit 3, and 0 for any other unit.
		/// </summary>
		public decimal ConvVMTime(TimeSpan ts) {
			switch (Options.UnitOfTime) {
				case 1:
					//h
					return (decimal)ts.TotalHours;
				case 2:
					//m
					return (decimal)ts.TotalMinutes;
				case 3:
					//s
					return (decimal)ts.TotalSeconds;
				default:
					//none
					return 0;
			}
		}
		/// <summary>
		/// Acts only on K rows. The newest M row for the same order, PEDA and KBAN supplies APrice,
		/// times, LotName and, with Rireki, GDate; amount, tax and VMTime are then recomputed from
		/// those values.
		/// </summary>
		public void SetNewDataK(
			AlneNix.ActTable2 DataSet
			) {
			if (DataSet.AccountClass == "K") {
				ActTable2 sourceRs = new AlneNix.ActTable2();
				string kbanCond;
				kbanCond = " and KBAN=" + Helper.ConvS(DataSet.BatchNumber);
				string vendorRef;
				// Ordering by BUN descending makes the copied values those of the latest M row; if
				// no M row exists the K row is left unchanged.
				if (sourceRs.GetSQL("Select * from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(DataSet.POrder) + " and PEDA=" + Helper.ConvS(DataSet.ProcessBranch) + kbanCond
					+ " and ((AKUBU=" + Database.MojiIns("M") + ")) Order by BUN desc")) {
					DataSet.APrice = sourceRs.APrice;

					vendorRef = DataSet.Vendor;
					DataSet.KounyuuGaku = Helper.CurrVendorGF45(DataSet.APrice * DataSet.OriginalUnitPrice, vendorRef, DataSet.FDate);
					decimal valZRef;
					valZRef = 0;
					// Unlike SetNewData, tax is always recomputed here from MotoRc's fields and
					// the new amount.
					Database.GetTaxByGaku(MotoRc.Code, MotoRc.KBan, MotoRc.Bumo, 0, vendorRef, MotoRc.WCode, MotoRc.VCode, MotoRc.Hokan, MotoRc.NDate, MotoRc.DDate, MotoRc.KVol, MotoRc.Ema, out valZRef, TUseVCodeMode.cNoUseVCode, DataSet.KounyuuGaku, true);
					DataSet.Tax = valZRef;

					DataSet.ADTime = sourceRs.ADTime;
					DataSet.ATime = sourceRs.ATime;
					DataSet.VMTime = DataSet.ADTime + DataSet.ATime * DataSet.OriginalUnitPrice;
					DataSet.LotName = sourceRs.LotName;
					if (AppStartup.Opt.Rireki) {
						DataSet.GDate = sourceRs.GDate;
					}

					string lotMessage = "";
					DataRowEditor lotRs = new DataRowEditor();
					// More than one distinct lot name among the M rows clears LotName and builds a
					// message listing each name.
					if (lotRs.GetSQL("select distinct LOTNAME from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(DataSet.POrder)
						+ " and PEDA=" + Helper.ConvS(DataSet.ProcessBranch) + kbanCond + " and AKUBU=" + Database.MojiIns("M"))
						&& lotRs.Table.Rows.Count > 1) {
						DataSet.LotName = "";
						lotMessage = MessageTranslator.TransMsg(47030);
						do {
							lotMessage += "\r\n" + lotRs.LotName;
						} while (lotRs.Next());
					}
					//管理単価と実績単価が違う場合のエラー処理
					if (sourceRs.RecordCount > 1
						&& (1 < Database.GetInt("Select Count( * ) from (Select distinct CODE,APRICE,ADTIME,ATIME from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(DataSet.POrder)
						+ " and PEDA=" + Helper.ConvS(DataSet.ProcessBranch) + kbanCond + " and ((AKUBU=" + Database.MojiIns("M") + "))) d"))
						) {
						if (TextExtensions.isNotNull(lotMessage)) {
							lotMessage = "\r\n\r\n" + lotMessage;
						}
						Helper.MsgSW(!AlneNix.AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47027) + "\r\n" + MessageTranslator.TransMsg(33764) + "\r\n" + MessageTranslator.TransMsg(352) + DataSet.POrder + MessageTranslator.TransMsg(2) + Helper.ConvS(DataSet.ProcessBranch) + lotMessage);
						lotMessage = "";
					}
					if (TextExtensions.isNotNull(lotMessage)) {
						Helper.MsgSW(!AlneNix.AppGlobals.TextReadWrite, lotMessage);
					}
				}
			}
		}
		//SetMinasiZaik/////////////////////////////////////
		public void SetMinasiZaik(AlneNix.DataRowEditor dQF, decimal TextMinasiVol, bool TextMinasiVolAri, AlneNix.TDMode DMode) {
			if (dQF.BatchNumber > 0) {
				return;
			}
			Database.GetItemRc(dQF.Code, dQF.Bumo, ref Database.HyoujiItemD);
			if (TextExtensions.In(Database.HyoujiItemD.MinasiKubu, new int[] { 3, 4, 5, })) {
				decimal minasiRef;
				decimal minasiRefMin;
				if (NowRemoteActPOrderNullMode && !AppGlobals.TextReadWrite) {
					minasiRefMin = Options.AActFloatDefVal;
				} else {
					// minasiRef is the share expected to be good; Furyou 5 gives 0.95.
					minasiRef = 1.0M - Database.HyoujiItemD.Furyou / 100.0M;
					decimal sumJitu0AllS;
					// Both sums cover rows whose AKUBU is in SeikiHaneiKubu, plus "A" rows whose
					// AKUBU2 is in that set.
					sumJitu0AllS = Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(dQF.POrder)
						 + " and PEDA=" + dQF.ProcessBranch.ToString() + " and KBAN=0"
						 + " and (AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")"
						 + "or(AKUBU=" + Database.MojiIns("A") + " and(AKUBU2 in (" + AppGlobals.SeikiHaneiKubu + "))))");
					decimal sumMinusMinusS;
					sumMinusMinusS = Database.GetDcm("Select sum(MINASIZAIK) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(dQF.POrder)
						 + " and PEDA=" + dQF.ProcessBranch.ToString() + " and KBAN=0"
						 + " and (AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")"
						 + "or(AKUBU=" + Database.MojiIns("A") + " and(AKUBU2 in (" + AppGlobals.SeikiHaneiKubu + "))))");
					// When modifying in TextReadWrite mode, OrgActrc is reloaded by order, PEDA
					// and BUN if it holds another row. If no such row exists, the method returns
					// without changing MinasiZaik.
					if (AppGlobals.TextReadWrite
						&& DMode == TDMode.Modi
						) {
						if (OrgActrc.POrder != dQF.POrder || OrgActrc.PEda != dQF.ProcessBranch
							|| OrgActrc.Bun != dQF.Portion) {
							ActTable2 rs = new ActTable2();
							try {
								if (rs.GetSQL(
											   "Select * from " + AppStartup.SActTbl
											   + " where PORDER=" + Database.MojiIns(dQF.POrder)
											   + " and PEDA=" + dQF.ProcessBranch.ToString()
											   + " and BUN=" + dQF.Portion.ToString()
											   + " and KBAN=0"
									)
									) {
									OrgActrc = rs.All;
								} else {
									return;
								}
							} finally {
								rs.Free();
							}
						}
					}
					// A typed value is used as given; otherwise the value is expected good output
					// minus the good output still open, recorded JITU0 and other rows' MinasiZaik.
					// For example KVol 100, factor 0.95, UnitPrice 100, OriginalUnitPrice 90 and
					// zero sums give 95 − (0 + 90) − 0 = 5, if Zf45 leaves 95 and 0 unchanged.
					if (TextMinasiVolAri) {
						minasiRefMin = TextMinasiVol;
					} else {
						minasiRefMin =
							Helper.Zf45(MotoRc.KVol * minasiRef)
							- (Helper.Zf45((MotoRc.KVol - (MotoRc.TJitu + dQF.UnitPrice - OrgActrc.Jitu)) * minasiRef)
							  + (sumJitu0AllS + dQF.OriginalUnitPrice - OrgActrc.Jitu0))
							 - (sumMinusMinusS - OrgActrc.MinasiZaik);
					}
					string mStr;
					if (minasiRefMin < 0) {
						// For kubu 3 a computed negative value may not push the order's total
						// below zero; it is limited to minus the other rows' total.
						if (Database.HyoujiItemD.MinasiKubu == 3 && minasiRefMin + (sumMinusMinusS - OrgActrc.MinasiZaik) < 0 && !TextMinasiVolAri) {
							minasiRefMin = -(sumMinusMinusS - OrgActrc.MinasiZaik);
						}
					} else if (minasiRefMin > 0) {
						// For kubu 5 a computed positive value is replaced by minus the other
						// rows' total, which brings the order's total to zero.
						if (Database.HyoujiItemD.MinasiKubu == 5 && minasiRefMin + (sumMinusMinusS - OrgActrc.MinasiZaik) > 0 && !TextMinasiVolAri) {
							minasiRefMin = -(sumMinusMinusS - OrgActrc.MinasiZaik);
						}
						// When MinasiGendo is set and the result would leave expected good output
						// below KVol times (1 − MinasiGendo/100), a message is shown. A computed
						// value is reset to 0, but a typed value is kept.
						if (minasiRefMin > 0
							&& 0 < Database.HyoujiItemD.MinasiGendo 
							&& 0 < minasiRefMin + sumMinusMinusS
							&& Helper.Zf45(MotoRc.KVol * minasiRef) - (minasiRefMin + sumMinusMinusS - OrgActrc.MinasiZaik) < Helper.Zf45(MotoRc.KVol * (1.0M - Database.HyoujiItemD.MinasiGendo / 100.0M))) {
							mStr = "\r\n" + MessageTranslator.TransMsg(352) + dQF.POrder
									 + " " + MessageTranslator.TransMsg(56) + dQF.ProcessBranch.ToString()
									 + " " + MessageTranslator.TransMsg(8773) + dQF.Portion.ToString();
							if (!TextMinasiVolAri) {
								Helper.MsgIkkatu(Footer, IkkatuBtnClick
											, MessageTranslator.TransMsg(20530) + "\r\n" + MessageTranslator.TransMsg(20531) + "\r\n" + MessageTranslator.TransMsg(20532) + Helper.ConvS(minasiRefMin) + mStr);
								minasiRefMin = 0;
							} else {
								Helper.MsgIkkatu(Footer, IkkatuBtnClick
											, MessageTranslator.TransMsg(23287) + "\r\n" + MessageTranslator.TransMsg(23288) + "\r\n" + MessageTranslator.TransMsg(23289) + Helper.ConvS(minasiRefMin) + mStr);
							}
						}
					}
				}
				dQF.MinasiZaik = minasiRefMin;
			}
		}

		/// <summary>
		/// Gives no class in TextReadWrite mode; otherwise converts the combo box text through
		/// Helper.Character.
		/// </summary>
		public string CharKubu() {
			if (AppGlobals.TextReadWrite) {return "";}
			return Helper.Character(kubuComboBox.Text);
		}


		/// <summary>
		/// Only a row with a code that is Added or Modified gets a class. The item's upper-cased
		/// default class is taken only if MotoRc.TJituM is 0 and the default is non-blank, in
		/// SeikiKubuSet and in ssCanInputAKubu; otherwise the combo box decides.
		/// </summary>
		public void AKUBUSet(string dCode, string dBumo, AlneNix.DataRowEditor Data) {
			if (TextExtensions.isNotNull(dCode)) {
				if (Data.DbState == DataRowState.Modified
					|| Data.DbState == DataRowState.Added) {
					string baseKubu = "";
					string SRtn2 = "";
					if (Actions.UAct_ItemData.FindCodeBumoH(dCode, dBumo, true)) {
						baseKubu = Actions.UAct_ItemData.DefaultAKu.ToUpper();
						SRtn2 = Actions.UAct_ItemData.DefaultAKu2;
					}

					if (MotoRc.TJituM == 0 && TextExtensions.isNotNull(baseKubu.Trim())
						&& TextExtensions.In(baseKubu, AppGlobals.SeikiKubuSet) 
						&& TextExtensions.In(baseKubu,ssCanInputAKubu)
						) {
						Data.AccountClass = baseKubu;
					} else {
						Data.AccountClass = CharKubu();
					}
					// AccountClass2 is overwritten only when the item gives a non-blank second
					// default; otherwise the row's value stays.
					if (!TextExtensions.isNull(SRtn2.Trim())) {
						Data.AccountClass2 = SRtn2;
					}

				}
			}
		}
	}
}
