using System;
using System.Collections.Generic;

namespace AlneNix
{
	/// <summary>
	/// The state that the parts of AllocationManager share (lists kept across the steps of one
	/// maintenance run, helpers it works through) and the small helpers that the parts call and
	/// that no part declares.
	/// </summary>
	public partial class AllocationManager
	{
		#region 共有の状態
		/// <summary>Issues new IDs (HID, TID ...), as in SlipProcessor.</summary>
		public ContStore IdCounter = AppStartup.ClientDb;
		/// <summary>The values that SeibanTenkai hands back to the form it fills in.</summary>
		private FieldValueStore FormInput = AppStartup.MasterLib;
		/// <summary>The earliest slip PDate of the current expansion; reset at level 0.</summary>
		public string FirstPDate = "99991231z";
		/// <summary>Set by callers that run the expansion for a scheduled (E-teiki) job.</summary>
		public bool FromETeik = false;
		/// <summary>Cleared when the user chose Ignore for late allocations; asks again otherwise.</summary>
		private bool isProcessing = false;
		/// <summary>Shortage lines that HikiateSons collects and HikiateAll shows.</summary>
		private List<string> fusokuMsgList = new List<string>();
		/// <summary>
		/// The NDATE sort of the seiban allocation ("" ascending, " desc" descending). It is set to
		/// descending from the setting and stays so on the instance.
		/// </summary>
		private string sortDirection = "";
		/// <summary>The slips that still have free quantity (KVOL0 above HVOL).</summary>
		private readonly string statusText = "KVOL0>HVOL";
		/// <summary>The order name of the link row that holds a seiban's unallocated quantity.</summary>
		private readonly string lastPurchaseOrder = "Mihikiate";
		/// <summary>The KBAN condition of the cost totals; set from the process type.</summary>
		private string kbanCondition = "";
		/// <summary>
		/// Heading lines of the two warnings after a seiban change. The texts stand nowhere in the
		/// code, so the warnings show only their lists.
		/// </summary>
		private readonly string hikiateWarningPrefix = "";
		private readonly string fullAllocatedMessage = "";
		/// <summary>Code and department passed down by DeleteFinishSeib; it has none of its own.</summary>
		private readonly string defaultCode = "";
		private readonly string defaultBumo = "";

		private SlipProcessor slipService;
		/// <summary>Slip maintenance (stock, price, host), made on first use with this instance's settings.</summary>
		private SlipProcessor SlipService
		{
			get
			{
				if (slipService == null) slipService = new SlipProcessor(ConfigSettings);
				return slipService;
			}
		}
		/// <summary>Sends slips to the SCM host; made on first need.</summary>
		private OrderDataExchange SlipHostMailer;
		private PartsSearcher prtsLinkSearcher;
		/// <summary>The parts list walk of the expansion, made on first use.</summary>
		private PartsSearcher PrtsLinkSearcher
		{
			get
			{
				if (prtsLinkSearcher == null) prtsLinkSearcher = new PartsSearcher(ConfigSettings.Search255NoFMRP);
				return prtsLinkSearcher;
			}
		}
		/// <summary>The memory caches (parts list and others).</summary>
		private MemoryCache PrtsMemoryService = AppStartup.MonitorLib;
		#endregion

		#region 対象リスト
		/// <summary>
		/// The condition that limits the slips of code to the target orders listed for it in
		/// ListTaishou, ending in "and ", or "" when the code has no targets.
		/// </summary>
		private string a(MultiValueMap ListTaishou, string code, bool FromTenkai, TSeibanTenkaiMode TenkaiMode)
		{
			return MakeTaishouCond(ListTaishou, code, "");
		}

		/// <summary>As a(), for the slip alias "s" of the expansion query.</summary>
		private string MakePrtsKCodeAndNDate(MultiValueMap ListTaishou, string code, bool FromTenkai, TSeibanTenkaiMode TenkaiMode)
		{
			return MakeTaishouCond(ListTaishou, code, "s");
		}

		private string MakeTaishouCond(MultiValueMap ListTaishou, string code, string betu)
		{
			if (ListTaishou == null)
			{
				return "";
			}
			string cond = "";
			foreach (object o in ListTaishou.GetList(code))
			{
				TTaishouRc t = (TTaishouRc)o;
				cond = Database.BetweenOr(cond, "(" + Database.MakePOrderEStr(t.POrder, t.PEda, betu) + ")");
			}
			if (TextExtensions.isNull(cond))
			{
				return "";
			}
			return "(" + cond + ") and ";
		}

		/// <summary>True when the order POrder/PEda of code is one of its targets in ListTaishou.</summary>
		private bool ExistsTaishou(MultiValueMap ListTaishou, string code, string POrder, int PEda, bool FromTenkai, TSeibanTenkaiMode TenkaiMode)
		{
			if (ListTaishou == null)
			{
				return false;
			}
			foreach (object o in ListTaishou.GetList(code))
			{
				TTaishouRc t = (TTaishouRc)o;
				if (t.POrder == POrder && t.PEda == PEda)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region 状態(PSTATUS)
		/// <summary>The base status of a status in its x10+2 form (52 gives 5, 2 gives 0, -72 gives -7).</summary>
		private static int BasePStatus(int PStatus, out bool IsKo)
		{
			IsKo = Math.Abs(PStatus) % 10 == 2;
			return IsKo ? PStatus / 10 : PStatus;
		}

		/// <summary>
		/// The status a project row takes once it is arranged (expanded or ordered): not yet
		/// ordered (0, 4) becomes ordered (1), a request (5, 50, 59) becomes 55, a changed order (9,
		/// 10) returns to 1; the x10+2 form is kept. 0 when the status has no next one.
		/// </summary>
		public int NewPStatus(int PStatus, bool Tehai)
		{
			bool isKo;
			int b = BasePStatus(PStatus, out isKo);
			int n;
			if (TextExtensions.In(b, 0, 4))
			{
				n = 1;
			}
			else if (TextExtensions.In(b, 5, 50, 59))
			{
				n = 55;
			}
			else if (TextExtensions.In(b, 9, 10))
			{
				n = 1;
			}
			else
			{
				return 0;
			}
			return isKo ? n * 10 + 2 : n;
		}

		/// <summary>
		/// The status of a cancelled project row: 88 when nothing was ordered yet (0, 4, 5, 50, 59
		/// or already 88), else 77; the x10+2 form is kept.
		/// </summary>
		public int NewDelePStatus(int PStatus)
		{
			bool isKo;
			int b = BasePStatus(PStatus, out isKo);
			int n = TextExtensions.In(b, 0, 4, 5, 50, 59, 88) ? 88 : 77;
			return isKo ? n * 10 + 2 : n;
		}

		/// <summary>
		/// True when the project row has actual results: its order's slip (KBAN 0) has a received
		/// quantity. The other arguments are taken as the callers pass them.
		/// </summary>
		public bool CheckOyaProjJissekiAri(DataRowEditor OyaProj, TProjRc ProjRc, bool? IsNew, bool Chk1, bool Chk2, decimal KVol = -999, bool? Chk3 = null)
		{
			if (OyaProj == null || TextExtensions.isNull(OyaProj.POrder) || OyaProj.POrder == AppGlobals.cFukuSuuPOrder)
			{
				return false;
			}
			return Database.GetDcmParams("select sum(TJITU) from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN=0", OyaProj.POrder, OyaProj.ProcessBranch) > 0;
		}
		#endregion

		#region 受注からの製番作成
		/// <summary>
		/// The way seibans are made from received orders, from the setting MakeSeibanAut (as the
		/// delivery screen maps it): 0 SeibanAuto, 9 SeibanAutoAut, 1 SeibanKakunin, 2
		/// NoHikiMakeSeiban, 3 ProjAuto, 4 HikiateAuto, 5 ManualHikiate, 6 DontCare, 8 AutoChoose,
		/// any other ProjHikiate. FromText is taken as the callers pass it.
		/// </summary>
		public TMakeSeibanMode GetMakeSeibanMode(bool FromText = false)
		{
			switch (ConfigSettings.MakeSeibanAut)
			{
				case 0: return TMakeSeibanMode.SeibanAuto;
				case 9: return TMakeSeibanMode.SeibanAutoAut;
				case 1: return TMakeSeibanMode.SeibanKakunin;
				case 2: return TMakeSeibanMode.NoHikiMakeSeiban;
				case 3: return TMakeSeibanMode.ProjAuto;
				case 4: return TMakeSeibanMode.HikiateAuto;
				case 5: return TMakeSeibanMode.ManualHikiate;
				case 6: return TMakeSeibanMode.DontCare;
				case 8: return TMakeSeibanMode.AutoChoose;
				default: return TMakeSeibanMode.ProjHikiate;
			}
		}
		#endregion

		#region 見積計画(PROJ)の日付と税
		/// <summary>
		/// The dates of a project row worked back from the date OyaPDate that it must be ready by,
		/// on the calendar of Bumo, as SetKoSlip does for a child slip: NDate is OyaPDate less the
		/// lead (Lead + Lead2; none for the top row, IsTop), PDate is NDate less the process time
		/// (CalcKouki of Kouki and TaniKouki for KVol), YDate is PDate less DKaku.
		/// </summary>
		public void SetYPNDate(string Bumo, string Vendor, decimal KVol, string OyaPDate, decimal Lead, decimal Lead2, decimal Kouki, decimal TaniKouki,
			decimal DKaku, out string YDate, out string PDate, out string NDate, bool IsTop = false)
		{
			int caleN = Database.GetCaleNo(Bumo);
			if (IsTop)
			{
				NDate = OyaPDate;
			}
			else
			{
				NDate = Util.OiageDate(OyaPDate, Lead + Lead2, caleN);
			}
			PDate = Util.OiageDate(NDate, Util.CalcKouki(Kouki, 0, TaniKouki, KVol), caleN);
			YDate = Util.OiageDate(PDate, DKaku, caleN);
		}

		/// <summary>
		/// The tax of a project row: from the tax class and rate of its price row (TID), or class 1
		/// and the default rate when it has none, as AddData does for a changed price.
		/// </summary>
		public decimal GetTaxForProj(TProjRc Proj)
		{
			decimal tax;
			if (Proj.TID != 0 && Database.ExistsSQLParams("select TID from " + AppStartup.TankTbl + " where TID={0}", Proj.TID))
			{
				int taxKubu = Database.GetIntParams("select TAXKUBU from " + AppStartup.TankTbl + " where TID={0}", Proj.TID);
				decimal taxRate = Database.GetDcmParams("select TAXRATE from " + AppStartup.TankTbl + " where TID={0}", Proj.TID);
				Database.GetTax(Proj.Vendor, taxKubu, Proj.Price, Proj.KVol, Proj.Price * Proj.KVol, taxRate, "", out tax);
			}
			else
			{
				Database.GetTax(Proj.Vendor, 1, Proj.Price, Proj.KVol, Proj.Price * Proj.KVol, ConfigSettings.Tax, "", out tax);
			}
			return tax;
		}
		#endregion

		#region 見積計画(PROJ)の画面から呼ばれるもの
		/// <summary>
		/// The head of the codes made for the items of seiban Seiban: the seiban and the separator
		/// CodeHeadKugiri.
		/// </summary>
		public string MakeCodeHead(string Seiban, string Name, int ItemKubu)
		{
			return Seiban + ConfigSettings.CodeHeadKugiri;
		}

		/// <summary>
		/// A new item code for seiban Seiban: its head (MakeCodeHead) and the next number after the
		/// highest number that the item heads (HEAD) already have under it.
		/// </summary>
		public string MakeNewCode(string Seiban, string Name, int ItemKubu)
		{
			string head = MakeCodeHead(Seiban, Name, ItemKubu);
			int max = 0;
			using (System.Data.Common.DbCommand cmd = Database.MakeParamCommand("select CODE from " + AppStartup.HeadTbl + " where CODE like {0}", head + "%"))
			using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
			{
				while (r.Read())
				{
					string code = Convert.ToString(r[0]);
					int n;
					if (code.Length > head.Length && int.TryParse(code.Substring(head.Length), out n) && n > max)
					{
						max = n;
					}
				}
			}
			return head + (max + 1).ToString();
		}

		/// <summary>
		/// The upkeep of the project rows from their slips after a slip changed. What it did is not
		/// in the code, so it changes nothing.
		/// </summary>
		public void MentProjBySlip(string Seiban, int BEda, int JEda, int Mode, bool DoMent, List<TMentRc> MentList, decimal Vol1, decimal Vol2,
			List<TMentRc> JogaiList = null, Dictionary<string, decimal> MaxHVolList = null)
		{
		}

		/// <summary>The mode that MentProjBySlip takes for a project status; see MentProjBySlip.</summary>
		public int Taishou_from_PStatus(int PStatus)
		{
			return 0;
		}

		/// <summary>
		/// The check of a new or changed seiban row before it is written. What it checked is not in
		/// the code, so it passes every row.
		/// </summary>
		public void CheckNewSeib(DataRowEditor SeibData, bool FromProj)
		{
		}

		/// <summary>
		/// The field check of a project row in the project screen. What it checked is not in the
		/// code, so it accepts every value.
		/// </summary>
		public bool CheckProj(DataRowEditor AllData, string FName, object FVal, SlipProcessor Closer, ref string ErrStr, ref TProjRc MasterMentRc)
		{
			return true;
		}
		#endregion

		#region 処理ごとの文脈
		/// <summary>Reads the current slip row of a query as a record, in HikiateSons.</summary>
		private sealed class HikiateSonsContext
		{
			public TSlipRc mbc;

			internal TSlipRc a(SlipTable slips)
			{
				mbc = slips.All;
				return mbc;
			}
		}

		/// <summary>Reads the current slip row of a query as a record, in HikiateAll.</summary>
		private sealed class HikiateAllContext
		{
			public TSlipRc mbd;

			internal TSlipRc a(SlipTable slips)
			{
				mbd = slips.All;
				return mbd;
			}
		}

		/// <summary>The quantities that MentSeibSons moves while it walks the allocation rows.</summary>
		private sealed class HikiAdjustState
		{
			public decimal HikiVol;
			public decimal HikiVolAdjusted;
			public decimal RemainVol;
			public bool Changed;

			internal void SetHikiVol(decimal v) { HikiVol = v; }
			internal void SetHikiVolAdjusted(decimal v) { HikiVolAdjusted = v; }
			internal void SetRemainVol(decimal v) { RemainVol = v; }
			internal void SetChanged(bool v) { Changed = v; }
		}

		/// <summary>The change of a seiban that MentSeibAllSeib spreads over its slips.</summary>
		private sealed class SeibMentContext
		{
			public AllocationManager Owner;
			public TSeibRc OrgSeibRc;
			public decimal RestVolume;
			public decimal MoveVolume;
			public decimal Reserved;
			public SlipTable SlipData;
			public TSlipRc OrgSlip;
			public TSlipRc NewSlip;

			/// <summary>
			/// The rest that the slips could not take is put on the current slip itself: its
			/// quantity and its allocation move by the rest. A slip of another seiban is changed so
			/// only when ChangeOtherSeiban allows it; else the rest stays open.
			/// </summary>
			internal void OnShortage()
			{
				if ((OrgSeibRc.Seiban != SlipData.Seiban || OrgSeibRc.BEda != SlipData.BEda) && !Owner.ConfigSettings.ChangeOtherSeiban)
				{
					return;
				}
				NewSlip.KVol = OrgSlip.KVol + RestVolume;
				NewSlip.HVol = OrgSlip.HVol + RestVolume;
				MoveVolume = RestVolume;
				RestVolume = 0;
			}
		}

		/// <summary>MentSeibHiki: the edited allocation row and the shortage row it may leave.</summary>
		private sealed class HikiContext
		{
			public AllocationManager mbb;
			public THikiRc b;

			/// <summary>
			/// When the allocated usage was lowered, the part given up stays needed: it is added
			/// as a new allocation row without a supplier or seiban (a shortage row), as SplitHiki
			/// does.
			/// </summary>
			internal void a(THikiRc OrgRc)
			{
				THikiRc fusoku = b;
				fusoku.DontCopy();
				fusoku.KVol0 = mbb.Database.CalcNewKVol0_forHiki(OrgRc.KVol, OrgRc.KVol0, OrgRc.KVol - b.KVol);
				fusoku.KVol = OrgRc.KVol - b.KVol;
				fusoku.ClearSeib();
				fusoku.fromPS = "";
				fusoku.HID = mbb.IdCounter.GetMaxID(AppStartup.HikiTbl);
				HikiTable table = new HikiTable();
				table.Insert(fusoku, TDMode.New, true, false, false);
			}
		}

		/// <summary>ApplySlipChange: the allocation row whose supplier slip is changed.</summary>
		private sealed class SlipApplyContext
		{
			public HikiTable maw;
			public AllocationManager b;

			/// <summary>
			/// Gives the slip back as it is: what else re-applying the allocation did is not in the
			/// code.
			/// </summary>
			internal TSlipRc a(TSlipRc slip)
			{
				return slip;
			}
		}
		#endregion
	}
}
