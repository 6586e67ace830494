/*
 * Holds one planning row (a PV plan, slip, job or project, told apart by Who) with its current
 * values beside Org copies taken at load, and links plans to one another through the shared static
 * registry Plans. Setting NDate or PVPos moves the calendar position and, once VMKouki has been
 * computed, re-derives PDate from it; SetTime is therefore normally called after SetPV or SetSlip.
 * MakeMaePlnList matches this plan's Hiki lines or parts against earlier plans in Plans, consuming
 * their spare volume through hvol and linking both ways with AddMaePlan. Update writes the edits
 * back in one transaction and then resets the Org copies. DeleteAllPlan and CancelAllPlan act on
 * every plan in the registry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Drawing;
using tt = AlneNix.AppStartup;

namespace AlneNix
{
	public class PlanItem
	{
		public static bool ColorBySeiban;
		public static bool ColorByBunr;

		/**表示用追加クラス***************************************/
		public bool Changed;
		public System.Windows.Forms.DataGridViewCell bCell;//無しだとたまにinvalide crossthread 発生
		public System.Windows.Forms.DataGridViewCell vCell;//無しだとたまにinvalide crossthread 発生
		public System.Drawing.Color BkColor;

		/// <summary>
		/// These three are copied from the AppStartup statics when the instance is created, so an
		/// instance keeps the objects it started with even if those statics are later replaced.
		/// </summary>
		public AppUtilities Util = AppStartup.Ui;
		public InventoryCalculator Db = AppStartup.LedgerDb;
		public AppSettings Config = AppStartup.Network;

		/**計画の属性******************************************/
		private WhoType _Who; public WhoType Who { get { return _Who; } set { _Who = value; } }
		private string _POrder; public string POrder { get { return _POrder; } set { _POrder = value; } }
		private int _PBranch; public int PBranch { get { return _PBranch; } set { _PBranch = value; } }
		private int _KbanNo; public int KbanNo { get { return _KbanNo; } set { _KbanNo = value; } }
		/**品目、製番、部門情報************************************/
		private string _Code; public string Code { get { return _Code; } set { _Code = value; } }
		private string _Name; public string Name {get {return _Name;} set {_Name = value;}}
		private string _Bumo; public string Bumo { get { return _Bumo; } set { _Bumo = value; } }
		private string _BumoName; public string BumoName { get { return _BumoName; } set { _BumoName = value; } }
		private string _BumoOrg; public string BumoOrg { get { return _BumoOrg; } set { _BumoOrg = value; } }
		private string _NextBumo; public string NextBumo { get { return _NextBumo; } set { _NextBumo = value; } }
		private string _NextBumoName; public string NextBumoName { get { return _NextBumoName; } set { _NextBumoName = value; } }
		private string _NextBumoOrg; public string NextBumoOrg { get { return _NextBumoOrg; } set { _NextBumoOrg = value; } }

		/// <summary>
		/// Scratch record that Db.GetItemRc fills for each part in the PV branch of MakeMaePlnList.
		/// </summary>
		private TItemMemoryRc _ItemRc;
		private string _Seiban; public string Seiban { get { return _Seiban; } set { _Seiban = value; } }
		private int _BranchStart; public int BranchStart { get { return _BranchStart; } set { _BranchStart = value; } }
		private int _BranchEnd; public int BranchEnd { get { return _BranchEnd; } set { _BranchEnd = value; } }
		private int _NextEda; public int NextEda { get { return _NextEda; } set { _NextEda = value; } }
		private DesNameType _DesName; public DesNameType DesName { get { return _DesName; } set { _DesName = value; } }
		private string _SetGrp; public string SetGrp { get { return _SetGrp; } set { _SetGrp = value; } }

		//add 20170216
		public System.Collections.Generic.List<string> RegiBumoNext
		{
			get
			{
				// -1 means the list has not been built yet. It is built on first read and cached,
				// so later edits to Bumo, NextBumo or DoFukusuu do not change it.
				if (_BumoNextCount == -1)
				{ 
					if (DoFukusuu == 0)
					{ 
						// Entries have the form "Bumo,NextBumo", for example "A1,B2".
						_RegiBumoNext.Add(Bumo+","+NextBumo);
					}
					else
					{
						SeikTable bd1 = new SeikTable();
						// Reads the distinct Bumo/NextBumo pairs stored in SeikTbl for this code
						// with SKUBU=0. If there are none, the plan's own pair is used, so the
						// list is never left empty.
						if (bd1.GetSQL("select distinct BUMO,NEXTBUMO from " + tt.SeikTbl
							+ " where CODE=" + Db.MojiIns(Code) + " and SKUBU=0", false))
						{ 
							do
							{ 
								_RegiBumoNext.Add(bd1.Bumo + "," + bd1.NextBumo);
							} while (bd1.Next());
						}
						else
						{ 
							_RegiBumoNext.Add(Bumo + "," + NextBumo);
						}
					}
					_BumoNextCount = 1;
				}
				return _RegiBumoNext; 
			}
		}

		//add 20170216
		public System.Collections.Generic.List<string> RegiVendor
		{
			get
			{
				if (_VendorCount == -1)
				{ 
					ProcessTimeTable bd1 = new ProcessTimeTable();
					// Reads the distinct non-null vendors recorded for this code. Each entry ends
					// with a comma.
					if (bd1.GetSQL("select distinct VENDOR from " + tt.JikaTbl + " where CODE=" + Db.MojiIns(Code)
						+ " and " + Db.IsNotNull("VENDOR",false),false))
					{ 
						do
						{ 
							_RegiVendor.Add(bd1.Vendor + ",");
						} while (bd1.Next());
					}
					// Adds the plan's own vendor when the query did not return it, so the current
					// vendor as of the first read is always offered.
					if (!_RegiVendor.Contains(Vendor + ","))
					{ 
						_RegiVendor.Add(Vendor + ",");
					}
					_VendorCount = 1;
				}
				return _RegiVendor; 
			}
		}

		private string _Vendor = ""; public string Vendor { get { return _Vendor; } set { _Vendor = value; } }
		private string _VendorName; public string VendorName { get { return _VendorName; } set { _VendorName = value; } }
		private string _VendorOrg; public string VendorOrg { get { return _VendorOrg; } set { _VendorOrg = value; } }
		private string _JCode; public string JCode { get { return _JCode; } set { _JCode = value; } }
		private string _WCode; public string WCode { get { return _WCode; } set { _WCode = value; } }
		private string _WName; public string WName{get{return _WName;}set{_WName = value;}}
		private string _PDate; public string PDate { get { return _PDate; } set { _PDate = value; } }
		private string _PDateOrg; public string PDateOrg { get { return _PDateOrg; } set { _PDateOrg = value; } }
		/// <summary>
		/// Looks up the calendar position of the new date, then re-derives PDate from that position
		/// before storing the date. PDate changes only when VMKouki has already been computed.
		/// </summary>
		private string _NDate; public string NDate { get { return _NDate; } set { TestPV = Util.CaleFind(value, -1, out TestCale0); SetPDate(TestPV); _NDate = value; } }
		private string _NDateOrg; public string NDateOrg { get { return _NDateOrg; } set { _NDateOrg = value; } }
		private string _DDate; public string DDate { get { return _DDate; } set { _DDate = value; } }

		// --add 20170114
		private static bool TestCale0;
		/// <summary>
		/// Calendar position that matches NDate. It stays -1 until NDate or PVPos is set.
		/// </summary>
		private int TestPV = -1;
		/// <summary>
		/// The reverse of the NDate setter: it turns the position into a date and writes _NDate
		/// directly, then re-derives PDate.
		/// </summary>
		public int PVPos { get { return TestPV; } set { _NDate = Util.GetDate(value); TestPV = value;  SetPDate(TestPV);} }
		// --
		public int ColB { get { return PVPos + Plans.FixColsB - 1; } }
		public int ColV { get { return PVPos + Plans.FixColsV - 1; } }

		// --add 20170120
		private int _CaleN;public int CaleN { get { return _CaleN; } set { _CaleN = value; }}
		private int _LinkSlip; public int LinkSlip { get { return _LinkSlip; } set { _LinkSlip = value; } }

		/// <summary>
		/// Grid row of the plan. It stays -1 until SetXY is called.
		/// </summary>
		public int RowY = -1;

		public void SetXY(int pvpos, int y)
		{
			// Assigning PVPos also rewrites NDate and, when VMKouki is known, PDate.
			PVPos = pvpos; RowY = y;
		}


		private string _ODate;public string ODate{get { return _ODate; }set { _ODate = value; }}

		/// <summary>
		/// Backing lists. _MaePlanList and _AtoPlanList are the two directions of the same link,
		/// and AddMaePlan keeps them symmetric.
		/// </summary>
		public System.Collections.Generic.List<string> _RegiBumoNext = new System.Collections.Generic.List<string>();
		public System.Collections.Generic.List<string> _RegiVendor = new System.Collections.Generic.List<string>();
		public System.Collections.Generic.List<OrderLine> _HikiList = new System.Collections.Generic.List<OrderLine>();
		public System.Collections.Generic.List<PlanItem> _MaePlanList = new System.Collections.Generic.List<PlanItem>();
		public System.Collections.Generic.List<PlanItem> _AtoPlanList = new System.Collections.Generic.List<PlanItem>();

		/// <summary>
		/// When this list is non-empty, MakeMaePlnList hangs the matched earlier plans on the entry
		/// whose WCode matches the Hiki line, not on this plan.
		/// </summary>
		public System.Collections.Generic.List<PlanItem> KoutPlanList = new System.Collections.Generic.List<PlanItem>();

		/// <summary>
		/// -1 means not yet loaded. After HikiList loads, HikiCount holds the number of lines, or
		/// 0.
		/// </summary>
		private int _BumoNextCount = -1;
		private int _VendorCount = -1;
		public int HikiCount=-1;

		private TSlipRc _Slip0;
		private TSlipRc _Slip;
		private TProjRc _Proj0;
		private TProjRc _Proj;

		public static bool TestMode = false;
		/// <summary>
		/// Registry shared by every plan. Its lists are looked up by the Find methods, and
		/// DeleteAllPlan replaces it.
		/// </summary>
		public static PlanRegistry Plans = new PlanRegistry(4,3);
		/// <summary>
		/// One shared empty list, returned by HikiList for every plan that has no lines.
		/// </summary>
		private static System.Collections.Generic.List<OrderLine> _HikiHaitteNai = new System.Collections.Generic.List<OrderLine>();
		public static bool dCanModify = true;

		public PlanItem()
		{

		}

		public PlanItem(string code, string name, string bumo, string bumoname, string nextbumo, string nextbumoname
			, string pdate, int pvpos, decimal kvol, int pket)
		{
			SetPV(code, name, bumo, bumoname, nextbumo, nextbumoname, pdate, pvpos, kvol, pket);
		}
		/// <summary>
		/// Every Org field receives the same value as its working field, and CheckDataByOtherClient
		/// and Update later compare against these Org copies.
		/// </summary>
		public void SetPV(string code, string name, string bumo, string bumoname, string nextbumo, string nextbumoname
			, string pdate, int pvpos, decimal kvol, int pket)
		{
			Who = WhoType.PV;
			Code=code;
			Name=name;
			Bumo=bumo;
			BumoName=bumoname;
			BumoOrg=bumo;
			NextBumo=nextbumo;
			NextBumoName=nextbumoname;
			NextBumoOrg=nextbumo;
			PDate=pdate;
			PDateOrg=pdate;

			// PVPos derives NDate from the position, so NDateOrg must be copied after this
			// assignment. PDate is left as passed here because VMKouki is not yet computed on a
			// fresh plan.
			PVPos=pvpos;
			NDateOrg=NDate;
			// PKet is set before KVol because the KVol setter uses PKet to round HyoujiKVol.
			PKet=pket;
			KVol=kvol;KVolOrg=kvol;
		}
		public PlanItem(WhoType who , string code , string name , string bumo , string bumoname , string nextbumo , string nextbumoname
			, string vendor, string vendorname
			, string dDate,string pDate , string nDate , decimal kvol , int pket)
		{
			SetSlip(who,code,name,bumo,bumoname,nextbumo,nextbumoname,vendor,vendorname,dDate,pDate,nDate,kvol,pket);
		}
		public void SetSlip(WhoType who, string code, string name, string bumo, string bumoname, string nextbumo, string nextbumoname
			, string vendor, string vendorname
			, string dDate, string pDate, string nDate, decimal kvol, int pket)
		{
			Who = who;
			Code = code;
			Name = name;
			Bumo = bumo;
			BumoName = bumoname;
			BumoOrg = bumo;
			NextBumo = nextbumo;
			NextBumoName = nextbumoname;
			NextBumoOrg = nextbumo;
			// NDate is assigned before PDate because the NDate setter can rewrite PDate. The pDate
			// passed in then overwrites that result.
			NDate = nDate;
			NDateOrg = nDate;
			PDate = pDate;
			PDateOrg = pDate;
			DDate = dDate;
			PKet = pket;
			KVol = kvol;
			KVolOrg = kvol;
			Vendor = vendor;
			VendorName = vendorname;
			VendorOrg = vendor;
		}
		public void SetKubu(int doSeiban,int doFukusuu)
		{
			// DoFukusuu must be set before RegiBumoNext is first read, because that list is built
			// once.
			DoSeiban=doSeiban;DoFukusuu=doFukusuu;
		}
		public void SetSeiban(string seiban, int beda , decimal dHVol = 0)
		{
			// dHVol is stored as SeihinHVol, which CheckDataByOtherClient compares while hvol is
			// still 0.
			Seiban=seiban;BranchStart=beda;SeihinHVol=dHVol;
		}

		public void SetTime(decimal lead, decimal dTime , decimal sTime , int calen , ref bool ErrCalenMsgZumi , bool isKanryou = false)
		{
			Lead = lead;
			DTime = dTime; STime = sTime; CaleN = calen;
			// A calendar number beyond Config.CaleCnt is reported, then replaced by calendar 1.
			// The ref flag lets a caller that loops over many plans show the message only once.
			if(CaleN > Config.CaleCnt)
			{
				if (!ErrCalenMsgZumi)
				{
					Util.MsgS(MessageTranslator.TransMsg(44018) + "\r\n"
						+ MessageTranslator.TransMsg(1916) + "=" + Bumo + "\r\n"
						+ MessageTranslator.TransMsg(44019) + "=" + CaleN.ToString() + "\r\n"
						+ MessageTranslator.TransMsg(27998) + "=" + Config.CaleCnt.ToString());
					ErrCalenMsgZumi = true;
				}
				CaleN = 1;
			}
			// Computes VMKouki from the current PDate and NDate. isKanryou becomes the NoMsg
			// argument.
			CalcVMKouki(isKanryou);
		}

		public void SetSlipInfo(string porder, int peda, int kban , string jcode , string wcode , string wname , string odate , decimal tjitu , decimal tjitum , int linkslip)
		{
			POrder = porder;PBranch = peda;KbanNo = kban;JCode = jcode;WCode = wcode;WName = wname;ODate = odate;
			TJitu = tjitu;TJituM = tjitum;
			LinkSlip = linkslip;
		}
		public void SetPDate(int PvX)
		{
			// Reads the field rather than VMKouki, so this does nothing until CalcVMKouki has run.
			// That keeps early date assignments during setup from changing PDate.
			if (_calcVMKouki >= 0)
			{
				var d = (decimal)VMKouki;
				// PDate is the date for the position Util.CaleOiage returns from PvX, VMKouki days
				// and calendar CaleN.
				PDate = Util.GetDate(Util.CaleOiage(PvX, d, CaleN, true, false, false));
			}
		}

		public System.Collections.Generic.List<OrderLine> HikiList
		{
			get
			{
				if (HikiCount == -1)
				{
					// Only Slip and SlipProj plans load Hiki lines from the database. All other
					// kinds are recorded as having none.
					if (TextExtensions.In(Who, new object[] { WhoType.Slip, WhoType.SlipProj }))
					{
						HikiTable bd1 = new HikiTable();
						// Joins Hiki rows for this POrder/PBranch with head, item and section
						// data. A row matches an item either by NextBumo, or when the item's
						// NextBumo is null and the row carries AppGlobals.NotNextBumo.
						if (bd1.GetSQL("select k.HID,k.CODE,k.BUMO,k.NEXTBUMO,k.HOKAN,k.NDATE,k.PDATE,k.KVOL,k.IPORDER,IEDA,k.WCODE,h.DOFUKUSUU,i.LEAD from "
							+ tt.HikiTbl + " k," + tt.HeadTbl + " h," + tt.ItemTbl + " i," + tt.SectTbl + " c"
							+ " where c.BUMO=k.BUMO and  k.PORDER=" + Db.MojiIns(POrder) + " and k.PEDA=" + PBranch.ToString()
							+ " and h.CODE=k.CODE and i.CODE=k.CODE and i.BUMO=k.BUMO and (i.NEXTBUMO=k.NEXTBUMO or "
							+ Db.IsNull("i.NEXTBUMO", false) + " and k.NEXTBUMO=" + Db.MojiIns(AppGlobals.NotNextBumo) + ")", false))
						{
							do
							{
								OrderLine hi = new OrderLine();
								hi.RecordId = bd1.HID;
								hi.Code = bd1.Code;
								hi.KVol = bd1.KeyVolume;
								hi.WCode = bd1.WCode;
								hi.Bumo = bd1.Bumo;
								// Each Org field starts equal to its current value so later edits
								// to the line can be detected.
								hi.BumoOrg = hi.Bumo;
								hi.NextBumo = bd1.NextBumo;
								hi.NextBumoOrg = hi.NextBumo;
								hi.Hokan = bd1.Hokan;
								hi.HokanOrg = hi.Hokan;
								hi.NDate = bd1.NDate;
								hi.NDateOrg = hi.NDate;
								hi.PDate = bd1.PDate;
								hi.PDateOrg = hi.PDate;
								hi.iPOrder = bd1.iPOrder;
								hi.Eda = bd1.iEda;
								hi.DuplicateCount = bd1.DoMultiplicity;
								hi.Lead = bd1.Lead;
								_HikiList.Add(hi);
							} while (bd1.Next());
							// The do-loop runs at least once when GetSQL succeeds, so the count is
							// 1 or more here.
							HikiCount = _HikiList.Count;
						}
						else
						{
							HikiCount = 0;
						}
					}
					else
					{
						HikiCount = 0;
					}
				}
				if (HikiCount > 0) return _HikiList;
				// Callers get the shared empty list, not _HikiList, whenever no lines were found.
				return _HikiHaitteNai;
			}
		}

		// 前計画の残数を引当に割り当て、引当が満たされたらtrueを返す
		private static bool AllocateMae(ref OrderLine hi, PlanItem mae, System.Collections.Generic.List<PlanItem> result)
		{
			// zan is the volume of mae not yet taken by others, and the shortfall is hi.KVol -
			// hi.HandVolume. Example: mae KVol 10, hvol 4 gives zan 6. With hi KVol 8 and
			// HandVolume 5 the need is 3, so mae.hvol becomes 7, HandVolume becomes 8 and the
			// method returns true.
			decimal zan = mae.KVol - mae.hvol;
			if (zan > hi.KVol - hi.HandVolume)
			{
				mae.hvol = mae.hvol + hi.KVol - hi.HandVolume;
				hi.HandVolume = hi.KVol;
				result.Add(mae);
			}
			else if (zan > 0)
			{
				mae.hvol = mae.hvol + zan;
				hi.HandVolume = hi.HandVolume + zan;
				result.Add(mae);
			}
			return hi.KVol - hi.HandVolume <= 0;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListFromHikiInfo(ref OrderLine hi, string kcode, string pdate, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (TestMode)
				return FindMaeListFromHikiInfoNew(ref hi, kcode, pdate, ref result);
			// Nothing is searched when the line is already covered. hi is passed by ref so the
			// caller sees the HandVolume allocated here.
			if (hi.HandVolume >= hi.KVol)
				return result;

			// Candidates have a key at or below MakeCNKeyMae(kcode, pdate), the same code, KbanNo
			// 0, DoSeiban 0 and spare volume. They are visited from the highest key down, and the
			// loop stops as soon as the line is covered.
			System.Collections.Generic.List<PlanItem> maeList = Plans.CNList
				.OrderByDescending(kv => kv.Key)
				.Where(kv => kv.Key.CompareTo(Plans.MakeCNKeyMae(kcode, pdate)) <= 0
					&& kv.Value.Code == kcode && kv.Value.KbanNo == 0 && kv.Value.DoSeiban == 0
					&& kv.Value.KVol > kv.Value.hvol)
				.Select(kv => kv.Value)
				.ToList();

			foreach (PlanItem mae in maeList)
			{
				if (AllocateMae(ref hi, mae, result))
					break;
			}
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListFromHikiInfoNew(ref OrderLine hi, string kcode, string pdate, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (hi.HandVolume >= hi.KVol)
				return result;

			System.Collections.Generic.List<PlanItem> maeList = new System.Collections.Generic.List<PlanItem>();
			// Stopping at the first key above the limit relies on CNList enumerating keys in
			// ascending order. Walking the collected list backwards then gives the same visit
			// order as the sorted query.
			foreach (var kv in Plans.CNList)
			{
				if (kv.Key.CompareTo(Plans.MakeCNKeyMae(kcode, pdate)) > 0)
					break;
				if (kv.Value.Code == kcode && kv.Value.KbanNo == 0 && kv.Value.DoSeiban == 0 && kv.Value.KVol > kv.Value.hvol)
					maeList.Add(kv.Value);
			}
			for (int i = maeList.Count - 1; i >= 0; i--)
			{
				if (AllocateMae(ref hi, maeList[i], result))
					break;
			}
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListForDoFukusuu(ref OrderLine hi, string kcode, string pdate, string bumo, string nextbumo, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (TestMode)
				return FindMaeListForDoFukusuuNew(ref hi, kcode, pdate, bumo, nextbumo, ref result);
			if (hi.HandVolume >= hi.KVol)
				return result;

			// Matches on BumoOrg and NextBumoOrg, ignores DoSeiban and has no spare-volume filter.
			// Plans with nothing left pass through AllocateMae unchanged and are not added.
			System.Collections.Generic.List<PlanItem> maeList = Plans.CNList
				.OrderByDescending(kv => kv.Key)
				.Where(kv => kv.Key.CompareTo(Plans.MakeCNKeyMae(kcode, pdate)) <= 0
					&& kv.Value.Code == kcode && kv.Value.BumoOrg == bumo && kv.Value.NextBumoOrg == nextbumo
					&& kv.Value.KbanNo == 0)
				.Select(kv => kv.Value)
				.ToList();

			foreach (PlanItem mae in maeList)
			{
				if (AllocateMae(ref hi, mae, result))
					break;
			}
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListForDoFukusuuNew(ref OrderLine hi, string kcode, string pdate, string bumo, string nextbumo, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (hi.HandVolume >= hi.KVol)
				return result;

			System.Collections.Generic.List<PlanItem> maeList = new System.Collections.Generic.List<PlanItem>();
			// Same early stop as FindMaeListFromHikiInfoNew, which likewise relies on CNList
			// enumerating keys in ascending order.
			foreach (var kv in Plans.CNList)
			{
				if (kv.Key.CompareTo(Plans.MakeCNKeyMae(kcode, pdate)) > 0)
					break;
				if (kv.Value.Code == kcode && kv.Value.BumoOrg == bumo && kv.Value.NextBumoOrg == nextbumo && kv.Value.KbanNo == 0)
					maeList.Add(kv.Value);
			}
			for (int i = maeList.Count - 1; i >= 0; i--)
			{
				if (AllocateMae(ref hi, maeList[i], result))
					break;
			}
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeByIPOrder(ref OrderLine hi, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (hi.HandVolume >= hi.KVol)
				return result;

			// An iPOrder names one exact earlier plan, looked up by order and Eda in POList.
			string key = Plans.MakePEKey(hi.iPOrder, hi.Eda);
			if (Plans.POList.ContainsKey(key))
			{
				PlanItem mae = Plans.POList[key];
				// Allocation here is all or nothing. For example, a remaining 5 against a need of
				// 6 links nothing and leaves HandVolume unchanged.
				if (mae.KVol - mae.hvol >= hi.KVol - hi.HandVolume)
				{
					mae.hvol = mae.hvol + hi.KVol - hi.HandVolume;
					hi.HandVolume = hi.KVol;
					result.Add(mae);
				}
			}
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListForProj(PlanItem pln, ref System.Collections.Generic.List<PlanItem> result)
		{
			if (TestMode)
				return FindMaeListForProjNew(pln, ref result);

			// The key range uses this plan's Seiban and branches while the value filter uses
			// pln's. MakeMaePlnList passes this, so the two agree there. Every match is added, and
			// no volume is allocated.
			var maeList = Plans.SBList
				.OrderBy(kv => kv.Key)
				.Where(kv => kv.Key.CompareTo(Plans.MakeSBKey(Seiban, BranchStart, BranchEnd, 0)) >= 0
					&& kv.Key.CompareTo(Plans.MakeSBKey(Seiban, BranchStart, BranchEnd + 1, 0)) < 0
					&& kv.Value.Seiban == pln.Seiban && kv.Value.BranchStart == pln.BranchStart
					&& kv.Value.NextEda == pln.BranchEnd);

			foreach (var kv in maeList)
				result.Add(kv.Value);
			return result;
		}

		public System.Collections.Generic.List<PlanItem> FindMaeListForProjNew(PlanItem pln, ref System.Collections.Generic.List<PlanItem> result)
		{
			foreach (var kv in Plans.SBList)
			{
				// Leaves the loop at the first key at or past the upper bound, which relies on
				// SBList enumerating keys in ascending order.
				if (kv.Key.CompareTo(Plans.MakeSBKey(Seiban, BranchStart, BranchEnd + 1, 0)) >= 0)
					break;
				if (kv.Key.CompareTo(Plans.MakeSBKey(Seiban, BranchStart, BranchEnd, 0)) >= 0
					&& kv.Value.Seiban == pln.Seiban && kv.Value.BranchStart == pln.BranchStart && kv.Value.NextEda == pln.BranchEnd)
					result.Add(kv.Value);
			}
			return result;
		}

		public void MakeMaePlnList()
		{
			// Plans with a non-zero KbanNo get no earlier links.
			if (KbanNo != 0)
				return;

			if (TextExtensions.In(Who, new object[] { WhoType.Slip, WhoType.SlipProj }))
			{
				// Reading HikiList loads the lines when they are not yet loaded. If none load, it
				// returns the empty shared list, so the loop body, which indexes _HikiList
				// directly, never runs.
				if (HikiCount != 0 && HikiList != null)
				{
					for (int i = 0; i < HikiList.Count; i++)
					{
						OrderLine hi = _HikiList[i];
						System.Collections.Generic.List<PlanItem> maeList = new System.Collections.Generic.List<PlanItem>();
						if (TextExtensions.isNotNull(hi.iPOrder))
							maeList = FindMaeByIPOrder(ref hi, ref maeList);
						else
							maeList = FindMaeListFromHikiInfo(ref hi, hi.Code, Util.OiageDate(PDate, hi.Lead, CaleN), ref maeList);

						if (maeList.Count == 0)
							continue;

						// When KoutPlanList has entries, links go to the first entry whose WCode
						// equals the line's WCode. If none matches, the links are dropped.
						if (KoutPlanList.Count > 0)
						{
							foreach (PlanItem kout in KoutPlanList)
							{
								if (hi.WCode == kout.WCode)
								{
									foreach (PlanItem mae in maeList)
										kout.AddMaePlan(mae);
									break;
								}
							}
						}
						else
						{
							foreach (PlanItem mae in maeList)
								AddMaePlan(mae);
						}
					}
				}
			}
			else if (TextExtensions.In(Who, new object[] { WhoType.Proj, WhoType.SlipProjOnly }))
			{
				System.Collections.Generic.List<PlanItem> maeList = new System.Collections.Generic.List<PlanItem>();
				maeList = FindMaeListForProj(this, ref maeList);
				foreach (PlanItem mae in maeList)
					AddMaePlan(mae);
			}
			else if (Who == WhoType.PV)
			{
				TPrtsMemoryRc prts;
				string bumoK, hokanK;
				decimal vol1, vol2;
				// Walks the parts of this plan's Code and Bumo. For each part, a fresh Hiki line
				// is built and matched against earlier plans of the part's code.
				if (Plans.SearchFilterInstance.SearchPrtsLK(0, Code, Bumo, "", out prts, out vol1, out vol2, out bumoK, 0, 1, true))
				{
					_HikiList = new System.Collections.Generic.List<OrderLine>();
					TItemMemoryRc item = default(TItemMemoryRc);
					Db.GetItemRc(prts.Code, Bumo, ref item, "", true);
					string sdate = NDate;
					// By default the lookup date is NDate moved by the period that Util.CalcKouki
					// derives from the item and KVol. Config.SearchPrtsByNDate keeps NDate itself.
					if (!Config.SearchPrtsByNDate)
					{
						decimal kouki = Util.CalcKouki(item.ExpiryPeriod, item.ExpiryPeriod2, item.TaniKouki, KVol);
						sdate = Util.OiageDate(sdate, kouki, Db.GetCaleNo(item.Bumo));
					}
					do
					{
						// continue in a do-while jumps to the while condition, so NextPrtsLK still
						// advances past a part that is skipped here.
						if (!Db.OyakYuukMemory(sdate, prts))
							continue;

						int doFukusuu = Db.GetDoFukusuu(prts.KCode);
						OrderLine ko = new OrderLine();
						ko.Code = prts.KCode;
						ko.HandVolume = 0;
						System.Collections.Generic.List<PlanItem> maeList = new System.Collections.Generic.List<PlanItem>();
						if (AppGlobals.NextBumoSet.Contains(doFukusuu))
						{
							// Here the part's Bumo comes from GetHikiBumoHokan, and earlier plans
							// must also have this plan's Bumo as their NextBumo.
							Db.GetHikiBumoHokan(prts.KCode, doFukusuu, Bumo, out bumoK, out hokanK);
							Db.GetItemRc(prts.KCode, bumoK, ref _ItemRc, "", true);
							ko.Bumo = bumoK;
							// The needed volume is derived from this plan's KVol and the part's
							// defect and lot values.
							ko.KVol = Db.SiyouVolMemory(KVol, prts, _ItemRc.Furyou, _ItemRc.HikiLotS);
							maeList = FindMaeListForDoFukusuu(ref ko, prts.KCode, PDate, bumoK, Bumo, ref maeList);
						}
						else
						{
							Db.GetItemRc(prts.KCode, "", ref _ItemRc, "", true);
							bumoK = _ItemRc.Bumo;
							ko.Bumo = bumoK;
							ko.KVol = Db.SiyouVolMemory(KVol, prts, _ItemRc.Furyou, _ItemRc.HikiLotS);
							maeList = FindMaeListFromHikiInfo(ref ko, prts.KCode, Util.OiageDate(PDate, _ItemRc.Lead, CaleN), ref maeList);
						}
						foreach (PlanItem mae in maeList)
							AddMaePlan(mae);
						// Each line is added after allocation, so its HandVolume shows how much
						// earlier plans covered.
						_HikiList.Add(ko);
					} while (Plans.SearchFilterInstance.NextPrtsLK(0, out prts, out vol1, out vol2, out bumoK, 0, 1));
				}
			}
			else
			{
				Util.MsgS("Who ga fumei in MaePlanList");
			}
		}

		public System.Collections.Generic.List<PlanItem> MaePlanList { get { return _MaePlanList; } }

		public void AddMaePlan(PlanItem pln)
		{
			// A plan linked to itself is reported and refused.
			if (ReferenceEquals(pln, this))
			{
				Util.MsgS("Jibunn ga AddMaePlan ni haitte kimasita POrder=" + pln.POrder);
				return;
			}
			if (_MaePlanList == null) { _MaePlanList = new System.Collections.Generic.List<PlanItem>(); }
			// Both directions are added without duplicates, so each AddMaePlan call leaves the Mae
			// and Ato lists consistent.
			if (!_MaePlanList.Contains(pln)) { _MaePlanList.Add(pln); }
			if (pln._AtoPlanList == null) { pln._AtoPlanList = new System.Collections.Generic.List<PlanItem>(); }
			if (!pln._AtoPlanList.Contains(this)) { pln._AtoPlanList.Add(this); }
		}

		public System.Collections.Generic.List<PlanItem> AtoPlanList { get { return _AtoPlanList; } }

		public void AddAtoPlan(PlanItem pln)
		{
			// Adds only this direction, unlike AddMaePlan.
			if (_AtoPlanList == null) { _AtoPlanList = new System.Collections.Generic.List<PlanItem>(); }
			if (!_AtoPlanList.Contains(pln)) { _AtoPlanList.Add(pln); }
		}

		public void CheckDataByOtherClient(SlipTable sd , PlanItem pln)
		{
            // Compares the freshly read slip with the Org values captured when pln was loaded. Any
            // difference means the row changed in the database after loading. For seiban plans,
            // the held volume is compared with SeihinHVol while hvol is 0, and with hvol after
            // that.
            if (sd.KeyVolume != pln.KVolOrg || sd.NDate != pln.NDateOrg || sd.PDate != pln.PDateOrg
                || sd.Bumo != pln.BumoOrg || sd.Vendor != pln.VendorOrg 
				|| sd.NextBumo!=pln.NextBumoOrg
                || (AppGlobals.fbs_SeibanSet.Contains(pln.DoSeiban)
                    && ((pln.hvol == 0 && sd.HVolume != pln.SeihinHVol)
                        || (pln.hvol > 0 && sd.HVolume != pln.hvol))))
            {
                string msg = "";
                if (sd.KeyVolume != pln.KVolOrg)
                    msg += MessageTranslator.TransMsg(47055) + "=" + pln.KVolOrg.ToString() + "  " + MessageTranslator.TransMsg(47056) + "=" + sd.KeyVolume.ToString() + "\r\n";
                if (sd.NDate != pln.NDateOrg)
                    msg += MessageTranslator.TransMsg(53500) + "=" + pln.NDateOrg + "  " + MessageTranslator.TransMsg(53501) + "=" + sd.NDate + "\r\n";
                if (sd.PDate != pln.PDateOrg)
                    msg += MessageTranslator.TransMsg(53502) + "=" + pln.PDateOrg + "  " + MessageTranslator.TransMsg(53503) + "=" + sd.PDate + "\r\n";
                if (sd.Bumo != pln.BumoOrg)
                    msg += MessageTranslator.TransMsg(53504) + "=" + pln.BumoOrg + "  " + MessageTranslator.TransMsg(53505) + "=" + sd.Bumo + "\r\n";
                if (sd.Vendor != pln.VendorOrg)
                    msg += MessageTranslator.TransMsg(53506) + "=" + pln.VendorOrg + "  " + MessageTranslator.TransMsg(43679) + "=" + sd.Vendor + "\r\n";

				if(sd.NextBumo!=pln.NextBumoOrg)
                    msg += MessageTranslator.TransMsg(53507) + "=" + pln.NextBumoOrg + "  " + MessageTranslator.TransMsg(53508) + "="
						+ sd.NextBumo + "\r\n";

                if (AppGlobals.fbs_SeibanSet.Contains(pln.DoSeiban))
                {
                    if (pln.hvol == 0 && sd.HVolume != pln.SeihinHVol)
                        msg += MessageTranslator.TransMsg(47058) + "=" + pln.SeihinHVol.ToString() + "  " + MessageTranslator.TransMsg(47059) + "=" + sd.HVolume.ToString() + "\r\n";
                    if (pln.hvol > 0 && sd.HVolume != pln.hvol)
                        msg += MessageTranslator.TransMsg(47058) + "=" + pln.hvol.ToString() + "  " + MessageTranslator.TransMsg(47059) + "=" + sd.HVolume.ToString() + "\r\n";
                }

                // All differing fields are listed together with the plan's keys before tt.Err.Exit
                // is called.
                tt.Err.Exit(MessageTranslator.TransMsg(53509) + "\r\n"
	                + MessageTranslator.TransMsg(3226) + "=" + pln.POrder + "  " +MessageTranslator.TransMsg(12881) + "=" + pln.PBranch.ToString() + "  " + MessageTranslator.TransMsg(31799) + "="+ pln.KbanNo.ToString() + "  " + MessageTranslator.TransMsg(1739) + "=" + pln.Code + "\r\n" 
					+ msg + "\r\n"
	                + MessageTranslator.TransMsg(53510));
            }
        }
		public void GetSlipRc(SlipTable sd, out TSlipRc OrgRc, out TSlipRc NewRc , PlanItem MotoPlan=null , bool DoCheck=true)
		{	
            // With MotoPlan given, the slip is located by MotoPlan's branch and Kban, while the
            // written record takes this plan's branch and Kban.
            var pEda = PBranch;
            var kBan = KbanNo;
            var MotoPlanSet = (MotoPlan != null);
			if(MotoPlan!=null)
            {
                pEda = MotoPlan.PBranch;kBan = MotoPlan.KbanNo;
            }
            if (sd.GetSQL("select s.* from " + tt.SlipTbl + " s where " + Db.MakePOrderEKStr(POrder, pEda, kBan,"s"), false ))
			{
				//OK
			}
			else
			{
				tt.Err.Exit(MessageTranslator.TransMsg(53994));
			}

			// The change check runs against whichever plan's Org values match the slip that was
			// read.
			if(DoCheck) {if (MotoPlan == null) {CheckDataByOtherClient(sd, this); }else { CheckDataByOtherClient(sd, MotoPlan); } }

			NewRc = sd.All;
			if(MotoPlanSet)
			{
				NewRc.PEda = PBranch; NewRc.KBan=KbanNo;
				// With MotoPlan, OrgRc is a new empty record, not the loaded one, so the
				// comparison below runs against its default values.
				OrgRc = new TSlipRc();
			}
			else OrgRc=NewRc;

			ProcessTimeTable jd =new ProcessTimeTable();
			NewRc.Bumo=Bumo;
			NewRc.NextBumo=NextBumo;
			if(TextExtensions.isNotNull(Vendor)){NewRc.Vendor=Vendor;}
				
			NewRc.JCode=JCode;
			NewRc.WCode=WCode;
			NewRc.PDate=PDate;
			NewRc.NDate=NDate;
			NewRc.ODate=NDate;
			NewRc.DTime=DTime;
			NewRc.STime=STime;
				
			// When Bumo or Vendor differs, price, VCode, Hokan and tax are derived again. A vendor
			// that was equal to the old Bumo and is unchanged follows the new Bumo, and Hokan does
			// the same.
			if(OrgRc.Bumo != Bumo || OrgRc.Vendor != Vendor)	
			{
				Db.GetVendorVCodeTanka(ref NewRc.Code,NewRc.KBan,NewRc.Bumo,out NewRc.Price , ref NewRc.Vendor,NewRc.WCode, ref NewRc.VCode,
				                      ref NewRc.Hokan,NewRc.NDate,NewRc.YDate,NewRc.KVol,NewRc.Ema , out NewRc.Tax,
									TUseVCodeMode.cNoUseVCode,true,true);
				if(OrgRc.Vendor==Vendor && OrgRc.Vendor==OrgRc.Bumo)
				{
					NewRc.Vendor=NewRc.Bumo;
					if(OrgRc.Hokan==NewRc.Hokan && OrgRc.Hokan==OrgRc.Bumo){NewRc.Hokan=NewRc.Bumo;}
				}
				// Process times come from the Jika table when it has a row for this code, vendor
				// and WCode. Otherwise the plan's own times stay.
				if(jd.FindJika(NewRc.Code , Vendor , NewRc.WCode))
				{NewRc.DTime = jd.DTime;NewRc.STime = jd.STime;}
			}

			// WVol is set from the loaded quantity before KVol is overwritten with the plan's
			// volume.
			if(AppGlobals.cPSumiSet.Contains(NewRc.PSumi))
			{
				NewRc.WVol = NewRc.KVol;
			}
			else
			{ NewRc.WVol = 0; }
			
			NewRc.KVol=KVol;
			NewRc.KVol0=KVol;
		}
		public void GetProjRc(ProjectTable pd , out TProjRc OrgRc , out TProjRc NewRc)
		{
			// Reads the project row for Seiban/BEDA/JEDA with RBAN=0. A missing row ends through
			// tt.Err.Exit.
			if (pd.GetSQL("select * from " + tt.ProjTbl + " where SEIBAN=" + Db.MojiIns(Seiban) + " and BEDA=" + BranchStart.ToString()
							+ " and JEDA=" + BranchEnd.ToString() + " and RBAN=0", false))
			{
				//OK
			}
			else
			{
				tt.Err.Exit(MessageTranslator.TransMsg(31478));
			}
			NewRc = pd.All;
			// Only project kinds compare against the loaded row. Other kinds get an empty OrgRc.
			if (TextExtensions.In(Who,
				new object[] { WhoType.Proj, WhoType.SlipProj, WhoType.SlipProjOnly })) OrgRc=NewRc;
			else OrgRc = new TProjRc();

			NewRc.Bumo=Bumo;
			if(TextExtensions.isNotNull(Vendor)){NewRc.Vendor=Vendor;}
			NewRc.JCode=JCode;
			NewRc.PDate=PDate;
			NewRc.NDate=NDate;
			
			if(OrgRc.Bumo != Bumo)
			{
				string wc="";decimal haseigk;
				Db.GetVendorVCodeTanka(ref NewRc.Code, 0, NewRc.Bumo, out NewRc.Price, ref NewRc.Vendor, wc, ref NewRc.VCode,
				                      ref NewRc.Hokan,NewRc.NDate,NewRc.YDate,NewRc.KVol,0, out haseigk,
									TUseVCodeMode.cNoUseVCode,true,true);
				if(OrgRc.Vendor==NewRc.Vendor && OrgRc.Vendor==OrgRc.Bumo)
				{
					NewRc.Vendor=NewRc.Bumo;
					if(OrgRc.Hokan==NewRc.Hokan && OrgRc.Hokan==OrgRc.Bumo){NewRc.Hokan=NewRc.Bumo;}
				}
			}

			NewRc.KVol=KVol;
			NewRc.DTime=DTime;
			NewRc.STime=STime;
		}

		public int SaNissuu(string d1, string d2, int CN)
		{
			bool c;
			int c0 = Util.CaleFind(d1, 0, out c);
			int c1 = Util.CaleFind(d2, 0, out c);
			// Returns a signed calendar distance, positive when d2 is later. Example: positions 10
			// and 13 give Distance(10, 13, CN), and swapping the dates gives its negative.
			if (c0 < c1) return Util.Distance(c0, c1, CN);
			return -Util.Distance(c1, c0, CN);
		}
		/// <summary>
		/// Returns true only when the write succeeded and the vendor moved along with Bumo. It
		/// returns false when nothing changed or the transaction was rolled back.
		/// </summary>
		public bool Update(SlipTable sd, ProjectTable pd, HikiTable hd, SlipProcessor PL, AllocationManager US, ref bool DoApprove)
        {
	        if (!Changed)
		        return false;

	        bool VendorChanged = false;
			try
			{
				Db.BeginTrans(MessageTranslator.TransMsg(46788), true);
				Db.LockWithHiki(Code, POrder, PBranch);

				int pv = 0;
				bool cale0;
				// Calendar position of the date the quantity was originally booked under.
				pv = Util.CaleFind(NDateOrg, 0, out cale0);
				if (Who == WhoType.PV)
				{
					string d0;
					TSeikRc mc;
					if (Who == WhoType.PV)
					{
						d0 = "PV" + pv.ToString();
						// Moves the quantity between PV columns of SeikTbl. Example: NDateOrg at
						// position 5, NDate at 7, KVolOrg 10 and KVol 12 give PV5 -= 10 on the
						// original Bumo/NextBumo row and PV7 += 12 on the current row.
						Db.ExeSQL("update " + tt.SeikTbl
						          + " set " + d0 + "=" + d0 + "-" + KVolOrg.ToString()
						          + Db.SetInputDate(false) + " where CODE=" + Db.MojiIns(Code) + " and BUMO=" + Db.MojiIns(BumoOrg) + " and NEXTBUMO=" + Db.MojiIns(NextBumoOrg) + " and SKUBU=0");

						// The in-memory copy, when loaded, receives the same deltas as the table.
						if (AppGlobals.GottenMemorySeik && AppStartup.MonitorLib.SeikMemory.GetSeikMemory0(Code, BumoOrg, NextBumoOrg, 0, out mc))
						{ mc.PV[pv] -= KVolOrg; AppStartup.MonitorLib.SeikMemory.PutSeikMemory(mc); }
					}
					else{Who = WhoType.PV;}

					pv = Util.CaleFind(NDate, 0, out cale0);
					d0 = "PV" + pv.ToString();
					Db.ExeSQL("update " + tt.SeikTbl
					          + " set " + d0 + "=" + d0 + "+" + KVol.ToString()
					          + Db.SetInputDate(false) + " where CODE=" + Db.MojiIns(Code) + " and BUMO=" + Db.MojiIns(Bumo) + " and NEXTBUMO=" + Db.MojiIns(NextBumo) + " and SKUBU=0");

					if (AppGlobals.GottenMemorySeik && AppStartup.MonitorLib.SeikMemory.GetSeikMemory0(Code, Bumo, NextBumo, 0, out mc))
					{ mc.PV[pv] += KVol; AppStartup.MonitorLib.SeikMemory.PutSeikMemory(mc); }
				}
				else if(TextExtensions.In(Who,
					new object[] { WhoType.Slip, WhoType.KJob, WhoType.SlipProj, WhoType.SlipProjOnly }))
				{
					GetSlipRc(sd,out _Slip0,out _Slip,null,true);
					// Flags a vendor change only when Bumo and Vendor both changed and, in both
					// records, the vendor equals the Bumo.
					if (_Slip0.Bumo != _Slip.Bumo && _Slip0.Vendor != _Slip.Vendor && _Slip0.Vendor == _Slip0.Bumo && _Slip.Vendor == _Slip.Bumo)
					{ VendorChanged = true; }
					if(Config.MakeRespDenp)
					{
						if (_Slip0.DoSeiban == 0)
						{
							Db.LockWithHiki(_Slip0.Code, _Slip0.POrder, _Slip0.PEda);
						}

						// For an original PSumi in cPSumiSet, the settings decide whether the new
						// slip takes PSumi "H". MakeMentSlipDenp also clears DDate. Otherwise WVol
						// is reset.
						if(AppGlobals.cPSumiSet.Contains(_Slip0.PSumi))
						{
							if((_Slip0.Vendor==_Slip.Vendor && Config.MakeMentSlipDenp)
							   || (_Slip0.Vendor!=_Slip.Vendor && Config.MakeNewVendorSlipDenp))
							{
								_Slip.PSumi="H";
								if(Config.MakeMentSlipDenp){_Slip.DDate="";}
							}
						}
						else
						{
							_Slip.WVol=0;
						}

						if(Config.MakeNewVendorSlipDenp && AppGlobals.cPSumiSet.Contains(_Slip0.PSumi)
						   && _Slip0.Vendor != _Slip.Vendor)
						{
							// With no actual results recorded, a companion slip at PEda +
							// Config.PEda9000 is created from the original when absent. That copy
							// has PSumi "D", WVol set to the old KVol, and KVol set to TJitu.
							if(_Slip0.TJitu==0 && _Slip0.TJituM==0)
							{
								SlipTable sq3 = new SlipTable();
								if (!sq3.GetSQL("select PORDER,PEDA,KBAN,VENDOR from " + tt.SlipTbl + " where "
												   + Db.MakePOrderEKStr(_Slip0.POrder, _Slip0.PEda + Config.PEda9000,
																		_Slip0.KBan, ""), false))
								{
									TSlipRc t0 = new TSlipRc();
									t0 = _Slip0;
									t0.PEda += Config.PEda9000;
									t0.WVol = t0.KVol;
									t0.KVol = t0.TJitu;
									t0.PSumi = "D";
									t0.DDate = "";
									if (!Db.IsNoPrintVendor(t0.Vendor, t0.Bumo, t0.DoFukusuu) || t0.KVol > 0)
									{
										sq3.Insert(t0, TDMode.New, true, false, false);
									}
								}
								else if(sq3.Vendor==_Slip.Vendor)
								{
									sq3.Delete(true, false, true);
								}
							}
						}
                    }	

					if (_Slip.KBan == 0 && Who != WhoType.SlipProjOnly)
					{
						// For Kban 0 the new quantity is added under the new keys and the original
						// quantity is subtracted under the original keys.
						PL.MentSeik(_Slip.Code, _Slip.Bumo, _Slip.NextBumo, _Slip.Hokan, 0, _Slip.KVol , _Slip.NDate, _Slip.DoFukusuu, _Slip0.DoSeiban
							, !AppGlobals.bs_SeibanSet.Contains(_Slip.DoSeiban) && !Config.CanChngNDateBeyondSeik, Config.MakeSeikWithMakeDenp, !AppGlobals.bs_SeibanSet.Contains(_Slip.DoSeiban)
							, AppGlobals.cPSumiSet.Contains(_Slip.PSumi));
						PL.MentSeik(_Slip0.Code, _Slip0.Bumo, _Slip0.NextBumo, _Slip0.Hokan, 0, -_Slip0.KVol, _Slip0.NDate, _Slip0.DoFukusuu,_Slip0.DoSeiban, false,true,
							!AppGlobals.bs_SeibanSet.Contains(_Slip0.DoSeiban),false);
					}
					// sd still holds the old NDate here, so n is the day shift from old to new. It
					// must be computed before sd.NDate is overwritten.
					int n=SaNissuu(sd.NDate,_Slip.NDate,CaleN);

					if(_Slip0.NDate != _Slip.NDate)
					{
						// Prepends the old date to SysNote, keeping at most 1000 characters.
						// AutoApprove may fill the approval fields.
						sd.SysNote=Util.CutStr(MessageTranslator.TransMsg(35707) + Util.ShowDateFormat(_Slip0.NDate) + "\r\n" + sd.SysNote,1000);
						if(PL.AutoApprove(Db.GetGku(sd.Vendor, true),sd.DoMultiplicity , _Slip0 , ref _Slip , ref DoApprove,true))
						{sd.ApproveKey=_Slip.ApproveKey;sd.ApproveDate=_Slip.ApproveDate;sd.Approver=_Slip.Approver;}
					}

					sd.NDate=_Slip.NDate;
					sd.PDate=_Slip.PDate;
					sd.DDate=_Slip.DDate;
					// YDate is recomputed only when the original PSumi is outside cPSumiSet.
					if(!AppGlobals.cPSumiSet.Contains(_Slip0.PSumi))
					{sd.YDate=Util.CalcYDate(_Slip.PDate,_Slip.NDate,Db.GetDenpPattern(_Slip.Vendor),Db.GetDKaku(_Slip.Code,_Slip.Bumo),Db.GetCaleNo(_Slip.Bumo));}
					sd.Bumo=_Slip.Bumo;
                    sd.NextBumo = _Slip.NextBumo;

                    sd.Vendor=_Slip.Vendor;
					sd.Hokan=_Slip.Hokan;
					sd.KeyVolume=_Slip.KVol;
					sd.KeyVolumeOriginal=_Slip.KVol0;
					
					sd.JCode=_Slip.JCode;
					sd.DTime=_Slip.DTime;
					sd.STime=_Slip.STime;
					sd.PSumi=_Slip.PSumi;
					sd.WCode=_Slip.WCode;
					sd.Price=_Slip.Price;
					sd.Tax=_Slip.Tax;
					sd.Rate=_Slip.Rate;
					
					// For a vendor that IsNoPrintVendor reports, the slip gets PSumi "P", DDate
					// today, and a weight volume equal to the key volume.
					if(Db.IsNoPrintVendor(sd.Vendor,sd.Bumo,sd.DoMultiplicity))
					{
						sd.PSumi="P";sd.DDate = AppGlobals.Today19S;
						sd.WeightVolume=sd.KeyVolume;
					}

                    sd.Post(true, true, true);

                    if (hd.GetSQL("select * from " + tt.HikiTbl + " where " + Db.MakePOrderEStr(POrder, PBranch, ""), false))
                    {
						int minkban = 0;
						do
						{
							// Hiki dates of a Kban 0 slip move by the same shift as the slip.
							// Example: n = 3 passes -3 to GetOiageDate.
							if (KbanNo == 0 && n != 0)
							{
								bool wt;
								hd.PDate = Util.GetOiageDate(hd.PDate , (decimal)-n, CaleN, DoSeiban , true , out wt, false);
								hd.NDate = Util.GetOiageDate(hd.NDate , (decimal)-n, CaleN, DoSeiban, true , out wt, false);
							}

                            // Which Hokan a picking row receives depends on the config flags and,
                            // for process picking, on whether this is the lowest Kban of the
                            // order.
                            if (AppGlobals.NotMultiHikiSet.Contains(hd.DoMultiplicity) && AppGlobals.PickKoSet.Contains(hd.PickKu))
                            {
                                if (TextExtensions.isNotNull(sd.JCode) && sd.KoutHiki == 1 && Config.MakePickToKoutHikiVendor && TextExtensions.In(Config.KouteiType, new int[] { 1, 2 }))
                                {
                                    minkban = Db.GetMinKBan(hd.POrder, hd.ProcessBranch, "", true);
                                    if (KbanNo == minkban) hd.Hokan = sd.Vendor;
                                }
                                else if (KbanNo == 0)
                                {
                                    if (Config.SetPickSakiVendor) hd.Hokan = sd.Vendor;
                                    else hd.Hokan = sd.Bumo;
                                }
                            }
                            else if (KbanNo == 0 && AppGlobals.NextBumoSet.Contains(hd.DoMultiplicity))
                            {
                                string b, h;
                                Db.GetHikiBumoHokan(hd.Code, hd.DoMultiplicity, sd.Bumo, out b, out h);
                                hd.Bumo = b; hd.Hokan = h;hd.NextBumo = sd.Bumo;
                            }
							hd.Post(true, true, true);

						}while (hd.Next());
                    }

					// When the date changed, the seiban record follows it. PDate is replaced only
					// when it is already set, and MentSeibSeik receives the before and after
					// records.
					if (AppGlobals.fbs_SeibanSet.Contains(_Slip.DoSeiban)&& _Slip0.NDate != _Slip.NDate)
					{
						SeibanTable d = new SeibanTable();
						if(d.GetSQL("select * from " + tt.SeibTbl
						            + " where SEIBAN=" + Db.MojiIns(_Slip.Seiban) + " and BEDA=" + _Slip.BEda.ToString()
							        + " and CODE=" +Db.MojiIns(_Slip.Code), false))
						{
							TSeibRc ta=d.All;
							d.NDate = _Slip.NDate;
							if (TextExtensions.isNotNull(d.PDate)){ d.PDate = _Slip.PDate; }
							d.Post(true, false, true);
							US.MentSeibSeik(ta,d.All);
						}
					}
				}
				// This is a separate if, so SlipProj and SlipProjOnly run both the slip part and
				// the project part.
				if (TextExtensions.In(Who,
					new object[] { WhoType.Proj, WhoType.SlipProj, WhoType.SlipProjOnly }))
				{
					GetProjRc(pd , out _Proj0, out _Proj);
					// The project row is written only when GetSeibHku returns 1.
					if(1==Db.GetSeibHku(pd.Code,pd.Bumo))
					{
						if (_Proj0.Bumo != _Proj.Bumo && _Proj0.Vendor != _Proj.Vendor && _Proj0.Vendor == _Proj0.Bumo && _Proj.Vendor == _Proj.Bumo)
						{ VendorChanged = true; }
						pd.NDate=_Proj.NDate;
						pd.PDate=_Proj.PDate;
						pd.YDate=Util.CalcYDate(_Proj.PDate,_Proj.NDate,Db.GetDenpPattern(_Proj.Vendor),Db.GetDKaku(_Proj.Code,_Proj.Bumo),Db.GetCaleNo(_Proj.Bumo));
						pd.Bumo=_Proj.Bumo;
						pd.Vendor=_Proj.Vendor;
						pd.Hokan=_Proj.Hokan;
						pd.JCode=_Proj.JCode;
						pd.DTime=_Proj.DTime;
						pd.STime=_Proj.STime;
						pd.Post(true, false, true);	
					}
					// Only pure project plans update the seiban record here, because the slip
					// kinds already did it above.
					if(Who==WhoType.Proj)
					{
						if(AppGlobals.fbs_SeibanSet.Contains(_Proj.DoSeiban) && _Proj0.NDate != _Proj.NDate)
						{
							SeibanTable d = new SeibanTable();
							if(d.GetSQL("select * from " + tt.SeibTbl
							            + " where SEIBAN=" + Db.MojiIns(_Proj.Seiban) + " and BEDA=" + _Proj.BEda.ToString()
								        + " and CODE=" +Db.MojiIns(_Proj.Code), false))
							{
								TSeibRc ta=d.All;
								d.NDate = _Proj.NDate;
								if (TextExtensions.isNotNull(d.PDate)){ d.PDate = _Proj.PDate; }
								d.Post(true, false, true);
								US.MentSeibSeik(ta,d.All);
							}
						}
					}
				}

				// The Org values now match what was written, so later checks and PV deltas start
				// from them.
				NDateOrg=NDate;
				PDateOrg=PDate;
				BumoOrg=Bumo;NextBumoOrg=NextBumo;VendorOrg=Vendor;KVolOrg=KVol;
				Changed=false;
				Db.EndTrans(MessageTranslator.TransMsg(46788));
                return VendorChanged;
			}
			catch (Exception e)
			{
				// An exception raised before the Org values are reset leaves them, and Changed, as
				// they were.
				Db.RBTransInLoop(MessageTranslator.TransMsg(46788), e);
				return false;
			}

		}

		public static bool DeleteAllPlan(bool domsg)
		{
			// Returns false without clearing when the user declines the confirmation.
			if (domsg && Plans.CNList.Count > 0)
			{ if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30737))) return false; }
            tt.Log.Write(-1, "", MessageTranslator.TransMsg(47045), "", false);
			foreach (var m in PlanItem.Plans.CNList){
				PlanItem m0 = m.Value;

				// Clears each plan's lists so that the Mae and Ato links between plans are
				// dropped.
				if (m0._RegiBumoNext != null) { m0._RegiBumoNext.Clear(); }
				if (m0._RegiVendor != null) { m0._RegiVendor.Clear(); }

				if (m0._HikiList != null) { m0._HikiList.Clear(); }
				if (m0._AtoPlanList != null) { m0._AtoPlanList.Clear(); }
				if (m0._MaePlanList != null) { m0._MaePlanList.Clear(); }
				m0 = null;
			}
			PlanItem.Plans.CNList.Clear();
			PlanItem.Plans.OkureListB.Clear();PlanItem.Plans.OkureListV.Clear();
			// The static registry is replaced. Anything still holding the old registry sees only
			// its cleared lists.
			PlanItem.Plans = null;
			Plans = new PlanRegistry(4, 3);
			return true;
		}

		public static void CancelAllPlan()
		{
			foreach (var m in PlanItem.Plans.CNList)
			{
				PlanItem m0 = m.Value;
				m0.Bumo = m0.BumoOrg;
				m0.Vendor = m0.VendorOrg;
				m0.KVol = m0.KVolOrg;
				// Restoring NDate re-derives PDate, so PDate is restored afterwards and VMKouki is
				// then recomputed from the restored pair. The database is not touched.
				m0.NDate = m0.NDateOrg;
				m0.PDate = m0.PDateOrg;
				m0.CalcVMKouki(false);
				m0.NextBumo = m0.NextBumoOrg;
				m0.Changed = false;
			}
		}
		public decimal KVol { get { return _KVol; } set { _KVol = value;
				var kvos=""; 
				// With UseItemPeriodVol, the display volume is KVol rounded to PKet digits with
				// Config.V45, formatted and parsed back. Otherwise it equals KVol.
				if(Config.UseItemPeriodVol )
				{
					kvos = Util.FormatDbl(Util.MakeFormat(PKet),Util.OrgF45(_KVol,PKet,Config.V45));
					HyoujiKVol = Util.ConvD(kvos);
				}
				else
				{
					HyoujiKVol=_KVol;
				}
		}}
		private decimal _KVol; public decimal KVolOrg { get; set; }
		private decimal _HyoujiKVol; public decimal HyoujiKVol { get { return _HyoujiKVol; } set { _HyoujiKVol = value; } }
		private int _PKet;public int PKet { get{return _PKet;}set{_PKet = value;}}

		/// <summary>
		/// Volume of this plan already taken by later plans through AllocateMae. In DevelopMode,
		/// exceeding KVol is reported, but the value is still stored.
		/// </summary>
		private decimal _hvol=0; public decimal hvol { get{return _hvol;}set{_hvol = value; if(Config.DevelopMode && _hvol>KVol){Util.MsgS("over hvol"); } }}

		private decimal _SeihinHVol=0;

        public decimal SeihinHVol { get { return _SeihinHVol; } set { _SeihinHVol = value; } }
		private decimal _TJitu=0; public decimal TJitu{ get{return _TJitu;}set{_TJitu=value;} }
		private decimal _TJituM=0; public decimal TJituM{ get{return _TJituM;}set{_TJituM=value;} }

		private decimal _DTime=0; public decimal DTime{ get{return _DTime;}set{_DTime=value;} }
		private decimal _STime=0; public decimal STime{ get{return _STime;}set{_STime=value;} }

		/// <summary>
		/// Remaining volume times STime plus DTime. Example: DTime 30, STime 2, KVol 10 and TJitu 4
		/// give 30 + 2 × 6 = 42, while a remaining volume of 0 or less gives 0.
		/// </summary>
		public decimal VMTime { get { if (KVol - TJitu <= 0) { return 0;} return DTime + STime * (KVol - TJitu); } }
		public decimal KVolZan { get { return KVol-TJitu; } }
		public decimal STimeVol { get { return VMTime; } }



		private decimal _Lead=0; public decimal Lead{ get{return _Lead;}set{_Lead=value;} }

		/// <summary>
		/// -1 means not computed, and reading VMKouki computes it. SetPDate checks the field
		/// itself, so it does not trigger this computation.
		/// </summary>
		private int _calcVMKouki = -1; public int VMKouki { get { if (_calcVMKouki < 0) { _calcVMKouki = CalcVMKouki(); }return _calcVMKouki; } set { _calcVMKouki = value; } }
		public int CalcVMKouki(bool NoMsg = false)
		{
			// An empty PDate returns 0 without caching, so _calcVMKouki keeps its old value.
			if (TextExtensions.isNull(PDate)) return 0;
			bool c;
			// NoMsg passes -1 instead of 0 to CaleFind, the same argument the NDate setter uses.
			int c10 = 0;if (NoMsg) { c10 = -1; }
			int p = Util.CaleFind(PDate, c10,out c), n = Util.CaleFind(NDate, c10,out c);
			int c1 = 0;
			// Counts the days in [PDate, NDate) that have a non-zero day value on calendar CaleN.
			// Example: positions 3 to 7 with position 5 at zero give 3, and NDate at or before
			// PDate gives 0.
			for (int ht = p; ht < n; ht++)
			{
				if (Util.GetCDays(CaleN, ht) > 0) { c1++; }
			}
			_calcVMKouki = c1;
			return c1;
		}


        /// <summary>
        /// 子品計画（順引き用）まで登り切ったplnを返す関数
        /// </summary>
        public PlanItem FindSeibTop()
        {
            // The recursion ends only at a plan that has no Ato links.
            if (_AtoPlanList.Count == 0)
                return this;

            PlanItem seibTop = null;
            // When there are several Ato links, the result from the last one is returned.
            foreach (PlanItem pln in this._AtoPlanList)
                seibTop = pln.FindSeibTop();

            return seibTop;
        }
        private int _doSeiban = 0; public int DoSeiban { get { return _doSeiban; } set { _doSeiban = value; } }
        private int _doFukusuu = 0; public int DoFukusuu { get { return _doFukusuu; }set{ _doFukusuu= value; } }
	}

}
