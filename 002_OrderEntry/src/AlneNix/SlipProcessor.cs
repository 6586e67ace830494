/*
 * Builds allocation rows for a slip's child parts and writes them to either the allocation table
 * or the temporary allocation table. MakeNewHiki walks the parts returned by the parts searcher
 * and turns each valid part into a row through SetNaiyouHiki, with AdjustPDate correcting the
 * date. Each row is then either inserted directly or handed to BunkHiki, which splits it over up
 * to 20 Bumo values by registered ratios. For parents in f0j_SeibanSet it then rereads the rows
 * written and, where GetChngRc reports a due replacement code, rebuilds them under the new code.
 * The shared ledger, calendar, ID counter and cache objects are read from AppStartup when the
 * instance is created.
 */
using System;
using System.Data;

namespace AlneNix
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// Created in the constructor from config.Search255NoFMRP; MakeNewHiki drives it as a
		/// cursor with SearchPrtsLK followed by NextPrtsLK.
		/// </summary>
		private PartsSearcher partsSearcher;
		private AppSettings config;
		private OrderDataExchange hostSender;
		private TSectRc section;
		private TItemMemoryRc itemMemory;
		private AllocationManager calcHelper;
		public const string PickKoStrGassan23 = "PICKKU in (2,3)";
		public const string PickKuIn1213Clause = "PICKKU in (12,13)";
		/// <summary>
		/// These initializers read the AppStartup members once, when the instance is created, so a
		/// later reassignment of those members is not seen here.
		/// </summary>
		public InventoryCalculator Db = AppStartup.LedgerDb;
		public AppUtilities Calendar = AppStartup.Ui;
		public ContStore IdCounter = AppStartup.ClientDb;
		/// <summary>
		/// Written only in MakeNewHiki, when a change record is newly fixed while UseMemory is 1
		/// and GottenMemoryChng is set.
		/// </summary>
		private MemoryCache chngMemoryHub = AppStartup.MonitorLib;
		private FieldValueStore extraMemory = AppStartup.MasterLib;
		public SlipProcessor(AppSettings _NN)
		{
			config = _NN;
			partsSearcher = new PartsSearcher(config.Search255NoFMRP);
		}
		// (公設のみ)分割引当
		public void BunkHiki(THikiRc HikiRc, TSlipRc OyaRc, TItemMemoryRc OyaItemRc, int dDoFukusuu, bool HtmpMode, TPrtsMemoryRc dPrtsRc)
		{
			// Fills a BunkHikiContext and runs its Commit. Ratios uses index 0 for the smallest
			// non-negative Taishou (-1 means none yet), index 1 for the total, and index i+1 for
			// Bumo slot i. The other arrays use slots 1 to 20 and leave index 0 unused.
			BunkHikiContext ctx = new BunkHikiContext();
			ctx.Hiki = HikiRc;
			ctx.Owner = this;
			ctx.Slip = OyaRc;
			ctx.Hand = dDoFukusuu;
			ctx.Ratios = new decimal[22];
			ctx.allocated = new decimal[21];
			ctx.MinVols = new decimal[21];
			ctx.Bumos = new string[21];
			ctx.count3 = 0;
			ctx.Threshold = 0m;
			ctx.TableName = "";
			// Balance is attached as the context's OnSolved callback, and Commit is run only after
			// the ratios have been normalised.
			ctx.OnSolved = new Action(ctx.Balance);
			Action BunkInsert = new Action(ctx.Commit);
			// The target table follows HtmpMode, in the same way as in MakeNewHiki.
			if (HtmpMode)
			{
				ctx.TableName = AppStartup.HTmpTbl;
			}
			else
			{
				ctx.TableName = AppStartup.HikiTbl;
			}
			DiviEntity BRsQry = new DiviEntity();
			ctx.Writer = new HikiTable();
			ItemTable memQry = new ItemTable();
			try
			{
				for (int i = 0; i <= 20; i++)
                {
					ctx.Ratios[i + 1] = 0;
				}
				// -1 marks that no Taishou has been read yet, so the first non-negative one
				// replaces it instead of being compared with it.
				ctx.Ratios[0] = -1;
				for (int i = 1; i <= 20; i++)
                {
					ctx.allocated[i] = 0;
				}
				for (int i = 1; i <= 20; i++)
                {
					ctx.Bumos[i] = "";
				}
				// Gets the calendar index for NDate, then moves it by the parent item's period for
				// the slip quantity on the slip Bumo's calendar. The resulting index selects which
				// PV column is summed.
				int iMaae = Calendar.CaleFind(ctx.Hiki.NDate, -1, out _);
				iMaae = Calendar.CaleOiageNr(iMaae, Calendar.CalcKouki(OyaItemRc.ExpiryPeriod, OyaItemRc.ExpiryPeriod2, OyaItemRc.TaniKouki, ctx.Slip.KVol), Db.GetCaleNo(ctx.Slip.Bumo), true);
				// Threshold is the total of that PV column over SKUBU=6 rows for the code. It
				// decides below whether any share is given at all.
				ctx.Threshold = Db.GetDcm("Select sum(PV" + iMaae.ToString() + ") from " + AppStartup.SeikTbl + " where CODE=" + Db.MojiIns(ctx.Hiki.Code) + " and SKUBU=6");
				// Reads the ratio rows valid on NDate (SDATE <= NDate <= EDATE), highest CJYUN
				// first. The else branch handles the case where no row exists.
				if (BRsQry.GetSQL("select * from " + AppStartup.DiviTbl + " where CODE=" + Db.MojiIns(ctx.Hiki.Code) + " and (EDATE>=" + Db.MojiIns(ctx.Hiki.NDate) + " and SDATE<=" + Db.MojiIns(ctx.Hiki.NDate) + ") Order by CJYUN Desc"))
				{
					do
					{
						TDiviRc dBRo = BRsQry.All;
						// Finds the slot already holding this Bumo, or else the first empty one.
						// Rows with the same Bumo add their BRitu into one slot, and MinVols keeps
						// the BMax of the last such row read.
						int i = 1;
						while (i <= 20 && ctx.Bumos[i] != dBRo.Bumo && TextExtensions.isNotNull(ctx.Bumos[i]))
							i++;
						// A 21st distinct Bumo is logged and reading stops; the 20 slots already
						// filled are still used.
						if (i > 20)
						{
							AppStartup.Err.Log(MessageTranslator.TransMsg(13456) + 20.ToString() + MessageTranslator.TransMsg(13457), "Code=" + ctx.Hiki.Code);
							break;
						}
						ctx.Ratios[i + 1] = ctx.Ratios[i + 1] + dBRo.BRitu;
						// Negative Taishou values are ignored. Otherwise Ratios[0] ends as the
						// smallest one, for example 50 when 80 and 50 are read.
						if (dBRo.Taishou >= 0)
						{
							if (ctx.Ratios[0] < 0)
								ctx.Ratios[0] = dBRo.Taishou;
							else
								ctx.Ratios[0] = Calendar.Small(ctx.Ratios[0], dBRo.Taishou);
						}
						ctx.MinVols[i] = dBRo.BMax;
						ctx.Bumos[i] = dBRo.Bumo;
					} while (BRsQry.Next());
					// count3 is the number of filled slots counted from slot 1, and it bounds
					// every loop below.
					int iSet = 0;
					while (iSet < 20 && TextExtensions.isNotNull(ctx.Bumos[iSet + 1]))
						iSet++;
					ctx.count3 = iSet;
					// The total is built only when Threshold reaches the smallest Taishou. With no
					// Taishou, Ratios[0] stays -1, so any Threshold of -1 or more passes.
					// Otherwise Ratios[1] stays 0 and every share is zeroed below.
					if (ctx.Threshold >= ctx.Ratios[0])
					{
						for (int i = 1; i <= ctx.count3; i++)
						{
							ctx.Ratios[1] = ctx.Ratios[1] + ctx.Ratios[i + 1];
						}
					}
					// Each slot becomes its share of the total. For example, BRitu totals of 3 and
					// 1 give 0.75 and 0.25.
					if (ctx.Ratios[1] != 0)
					{
						for (int i = 1; i <= ctx.count3; i++)
						{
							ctx.Ratios[i + 1] = ctx.Ratios[i + 1] / ctx.Ratios[1];
						}
					}
					else
					{
						for (int i = 1; i <= ctx.count3; i++)
						{
							ctx.Ratios[i + 1] = 0;
						}
					}
					BunkInsert();
				}
				else
				{
					// With no ratio rows for the code, the method only logs and assigns a new ID
					// to ctx.Hiki; nothing is committed here.
					AppStartup.Err.Log(MessageTranslator.TransMsg(31480), MessageTranslator.TransMsg(1612) + ctx.Hiki.Code);
                    ctx.Hiki.HID = IdCounter.GetMaxID(ctx.TableName);
				}
			}
			finally
			{
				BRsQry.Free();
				ctx.Writer.Free();
                memQry.Free();
            }
		}
		/// <summary>
		/// Chooses the Bumo and next-Bumo key for the code, reads the change record into ChngRc and
		/// classifies it. It returns 1 when a replacement code is set, 2 when both old and new
		/// groups are set, and 0 otherwise. A negative dDoFukusuu is looked up first.
		/// </summary>
		public int GetChngRc(string dCode, string dBumo, string dOyaBumo, int dDoFukusuu, out CodeChangeRecord ChngRc)
		{
			if (dDoFukusuu < 0)
            {
				dDoFukusuu = Db.GetDoFukusuu(dCode);
			}
			// Kinds in NotMultiHikiSet use the default all-Bumo value, whatever dBumo holds.
			if (TextExtensions.In(dDoFukusuu, AppGlobals.NotMultiHikiSet))
            {
				dBumo = config.DefaultAllBumo;
			}
			else if (TextExtensions.In(dDoFukusuu, AppGlobals.NextBumoSet))
            {
				// Without a parent Bumo nothing is derived and dBumo is used as passed. The
				// message goes to the log file when both flags are set, and to the error log
				// otherwise.
				if (TextExtensions.isNull(dOyaBumo))
				{
					string smsg = MessageTranslator.TransMsg(31481);
					if ((AppGlobals.NowIn_MentSAct_AExpt && AppGlobals.TextReadWrite))
					{
						smsg += "\r\n" + MessageTranslator.TransMsg(55648);
						AppStartup.Log.Write(1, smsg, MessageTranslator.TransMsg(1612) + dCode, true);
					}
					else
					{
						AppStartup.Err.Log(smsg, MessageTranslator.TransMsg(1612) + dCode);
					}
				}
				else if (TextExtensions.isNullBumo(dBumo))
				{
					dBumo = Db.GetHikiBumo(dCode, dDoFukusuu, dOyaBumo);
				}
			}
			else if (TextExtensions.isNull(dBumo))
			{
				// Other kinds fill an empty Bumo from the item's main Bumo, and fall back to the
				// default when that is empty too.
				dBumo = Db.GetMainBumo(dCode);
				if (TextExtensions.isNull(dBumo))
                {
					dBumo = config.DefaultAllBumo;
				}
			}
			string TMo;
			// The next-Bumo key is the parent Bumo only for NextBumoSet kinds; all others use the
			// fixed NotNextBumo value.
			if (TextExtensions.In(dDoFukusuu, AppGlobals.NextBumoSet))
            {
				TMo = dOyaBumo;
			}
			else
            {
				TMo = AppGlobals.NotNextBumo;
			}
			Db.GetChngRc(dCode, dBumo, TMo, dDoFukusuu, out ChngRc);
			// NewCode is tested first, so a record holding both a new code and groups returns 1.
			if (TextExtensions.isNotNull(ChngRc.NewCode))
            {
				return 1;
			}
			else if (TextExtensions.isNotNull(ChngRc.OldGrp) && TextExtensions.isNotNull(ChngRc.NewGrp))
            {
				return 2;
			}
			else
            {
				return 0;
			}
		}
		/// <summary>
		/// Recomputes inc.PDate only when the part's code differs from the slip's. The slip PDate
		/// is pushed forward by Lead+Lead2, then by the CalcKouki period for quantity inb, both on
		/// the item Bumo's calendar. For example, Lead 2 and Lead2 1 move it 3 units before the
		/// period is added. When the codes match, or no matching item row is found, PDate keeps its
		/// value.
		/// </summary>
		private void AdjustPDate(TSlipRc imz , TPrtsMemoryRc ina, decimal inb, ref THikiRc inc)
        {
			var _JoM = default(decimal);
			var _HMo = default(decimal);
			int _KmDt;
			string _MPdt = inc.NDate;
			string _FSas = inc.PDate;
			var dItemRc = default(TItemMemoryRc);
			if (imz.Code != ina.Code)
            {
				Db.GetItemRc(ina.Code, "", ref dItemRc);
				// A record whose NoKanri equals Kanrisinai is used directly. Otherwise the item
				// table is searched for this code with NOKANRI equal to Kanrisinai in any Bumo.
				if (TextExtensions.In(dItemRc.NoKanri, new int[]{AppGlobals.Kanrisinai }))
                {
					_HMo = dItemRc.Lead + dItemRc.Lead2;
					_KmDt = Db.GetCaleNo(dItemRc.Bumo);
					_JoM = Calendar.CalcKouki(dItemRc.ExpiryPeriod, dItemRc.ExpiryPeriod2, dItemRc.TaniKouki, inb);
					_MPdt = Calendar.OiageDate(imz.PDate, _HMo, _KmDt);
					_FSas = Calendar.OiageDate(_MPdt, _JoM, _KmDt);
                }
				else
                {
					var memQry = new ItemTable();
					if (memQry.GetSQL(" select BUMO,KOUKI,KOUKI2,TANIKOUKI,LEAD,LEAD2 from " + AppStartup.ItemTbl + " where CODE =" + Db.MojiIns(ina.Code) + " and NOKANRI= " + AppGlobals.Kanrisinai.ToString() + " "))
                    {
						_HMo = memQry.Lead + memQry.Lead2;
						_KmDt = Db.GetCaleNo(memQry.Bumo);
						_JoM = Calendar.CalcKouki(memQry.PeriodCode, memQry.Kouki2, memQry.TaniKouki, inb);
						_MPdt = Calendar.OiageDate(imz.PDate, _HMo, _KmDt);
						_FSas = Calendar.OiageDate(_MPdt, _JoM, _KmDt);
					}
                }
            }
			inc.PDate = _FSas;
        }
		// (内容明細)引当行作成
		public THikiRc SetNaiyouHiki_ForDaitai(string NewCode, string NewBumo, string NewHokan, decimal NewKVol, TSlipRc OyaSlipRc, THikiRc OrgHikiRc, TItemMemoryRc NewItemRc, bool InsertMode)
        {
			// Copies OrgHikiRc under a new code and Bumo, refreshing the Hokan, flags, Seiban and
			// PickKu from the new item. Quantities, dates and the HID are replaced only in
			// InsertMode.
			string cDoH = "";
			THikiRc rc = default(THikiRc);

			rc = OrgHikiRc;
			Db.GetItemRc(NewCode, NewBumo, ref NewItemRc);
			rc.Code = NewCode;
			rc.Bumo = NewBumo;
			cDoH = Db.GetHikiHokan(rc.Code, rc.Bumo, NewItemRc.Hokan, 
						OyaSlipRc.Code, OyaSlipRc.Bumo, NewItemRc.DoMultiple, rc.Hand, OyaSlipRc.Vendor, OyaSlipRc.PickKu);
			// The computed Hokan is used when no Hokan is passed, when the new item is in
			// MultiHikiSet, or under the PickKu pairing. In every other case the passed Hokan is
			// kept.
			if (TextExtensions.isNull(NewHokan) || TextExtensions.In(NewItemRc.DoMultiple, AppGlobals.MultiHikiSet) 
				|| (TextExtensions.In(OyaSlipRc.PickKu, new int[] { 1, 3, 13 }) && TextExtensions.In(NewItemRc.PickKu, new int[] { 2, 3, 12, 13 })))
			{
				rc.Hokan = cDoH;
			}
			else
			{
				rc.Hokan = NewHokan;
			}
			rc.NextBumo = Db.GetNextBumo(rc.Code, OyaSlipRc.Bumo);
			rc.DoFukusuu = NewItemRc.DoMultiple;
			rc.DoRirekiKo = NewItemRc.DoRirekiKo;
			rc.DoSeiban = NewItemRc.DoSeiban;
			rc.SeibHku = NewItemRc.SerialBlockCount;
			rc.HikiKu = NewItemRc.HikiKu;
			// The original Seiban and BEda are kept only when the new item has DoSeiban 0 and the
			// original row's DoSeiban is in fbs_SeibanSet.
			if (NewItemRc.DoSeiban == 0 && TextExtensions.In(OrgHikiRc.DoSeiban, AppGlobals.fbs_SeibanSet))
			{
				rc.Seiban = OrgHikiRc.Seiban;
				rc.BEda = OrgHikiRc.BEda;
			}
			else
			{
				rc.Seiban = "";
				rc.BEda = 0;
			}
			// A parent PickKu of 1, 3 or 13 paired with a child PickKu of 2, 3, 12 or 13 keeps the
			// child's value. For example, parent 1 and child 12 give 12, while parent 2 gives 0.
			if (TextExtensions.In(OyaSlipRc.PickKu, new int[] { 1, 3, 13 }) && TextExtensions.In(NewItemRc.PickKu, new int[] { 2, 3, 12, 13 }))
			{
				rc.PickKu = NewItemRc.PickKu;
			}
			else
			{
				rc.PickKu = 0;
			}
			// An inserted row starts with no pick, actual quantity or input date, and takes a
			// fresh HID from the allocation table.
			if (InsertMode)
            {
				rc.KVol = NewKVol;
				rc.KVol0 = NewKVol;
				rc.PickVol = 0;
				rc.TJitu = 0;
				rc.IDate = "";
				rc.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
			}
			return rc;
		}
		// (内容明細)引当行作成　***** THikiRcを返す
		public THikiRc SetNaiyouHiki(string dCode, string dKoBumo, bool isSaisakusei, bool HtmpMode, TPrtsMemoryRc PrtsRc, TSlipRc OyaSlipRc,
			string dNote, string dSysNote, THikiRc HikiOrg, ref TItemMemoryRc KoItemRc,
			bool isAfterCopy=false, decimal NoKanriKouki=-1, decimal NoKanriKouki2 = -1, int OyaEma = 0)
		{
			// Builds a row for child dCode under the parent slip, starting from HikiOrg. An empty
			// HikiOrg.Code marks a new row, whose order keys, quantity and dates come from the
			// slip and the parts record. Otherwise those fields keep HikiOrg's values. KoItemRc is
			// refreshed for the caller.
			THikiRc rc = default(THikiRc);
			string cDoH = "";
			bool isNewRow = TextExtensions.isNull(HikiOrg.Code);

			rc = HikiOrg;
			Db.GetItemRc(dCode, dKoBumo, ref KoItemRc);
			// 4.1.29手配時の「ヘッダを残して再訂正する」で変更された構成品目について、親は明細作成しない場合
			if (isSaisakusei && OyaSlipRc.DoRirekiOya == 2 && KoItemRc.DoRirekiKo == 1)
            {
				// During re-creation, a parent with DoRirekiOya 2 and a child with DoRirekiKo 1
				// get HikiOrg back unchanged. KoItemRc is still refreshed, and MakeNewHiki reads
				// it for the same test.
				return rc;
			}
			rc.Code = dCode;
			rc.Bumo = dKoBumo;
			int oHND;
			// Only a parent Hand of exactly 1 gives 1; every other value gives 0.
			if (OyaSlipRc.Hand == 1)
            {
				oHND = 1;
			}
			else
            {
				oHND = 0;
			}
			rc.Hokan = Db.GetHikiHokan(rc.Code, rc.Bumo, KoItemRc.Hokan,
				OyaSlipRc.Code, OyaSlipRc.Bumo, KoItemRc.DoMultiple, oHND, OyaSlipRc.Vendor, OyaSlipRc.PickKu);
			rc.NextBumo = Db.GetNextBumo(rc.Code, OyaSlipRc.Bumo);
			if (isNewRow)
			{
				rc.POrder = OyaSlipRc.POrder;
				rc.PEda = OyaSlipRc.PEda;
				// The quantity is derived from the slip quantity and the parts record, using its
				// Furyou and the item's HikiLotS, and KVol0 is returned through the out argument.
				rc.KVol = Db.SiyouVolMemory_and_GetPureVol(OyaSlipRc.KVol, PrtsRc, PrtsRc.Furyou, KoItemRc.HikiLotS, out rc._KVol0);
				rc.Opt = PrtsRc.Opt;
				rc.KEda = PrtsRc.KeySubNumber;
				rc.NDate = OyaSlipRc.NDate;
				rc.Hand = oHND;
				rc.WCode = OyaSlipRc.WCode;
				rc.PSumi = OyaSlipRc.PSumi;
				// Only DoSeiban 2 copies the slip's Seiban, while BEda is copied for every new
				// row.
				if (TextExtensions.In(KoItemRc.DoSeiban, new int[] { 2 }))
				{
					rc.Seiban = OyaSlipRc.Seiban;
				}
				rc.BEda = OyaSlipRc.BEda;
				rc.OyaCode = OyaSlipRc.Code;
				rc.IDate = OyaSlipRc.IDate;
			}
			// A NoKanriKouki of 0 or less, including the default -1, uses the slip PDate as is.
			// Otherwise the slip PDate is pushed forward by the period for the row quantity on the
			// row Bumo's calendar.
			if (NoKanriKouki <= 0)
			{
				rc.PDate = OyaSlipRc.PDate;
			}
			else
			{
				decimal iKaisu = Calendar.CalcKouki(NoKanriKouki, NoKanriKouki2, 0, rc.KVol);
				rc.PDate = Calendar.OiageDate(OyaSlipRc.PDate, iKaisu, AppStartup.LedgerDb.GetCaleNo(rc.Bumo));
			}
			// 2018/06/25 登録済み製番の引当行日付は、登録済みの日付にならないようにする
			if (TextExtensions.In(KoItemRc.DoSeiban, AppGlobals.f0_SeibanSet))
			{
				// For kinds in f0_SeibanSet, a PDate before today (compared as strings) is raised
				// to today. The exception is OyaEma -1, or OyaEma 1 with UseSameOrder 1 or 2, when
				// the slip already has a stored PDATE. Other kinds go through CheckPastDate.
				if ((0 < string.Compare(AppGlobals.Today19S, rc.PDate)) && (!(((TextExtensions.In(OyaEma, new int[] { -1 })) 
					|| (TextExtensions.In(OyaEma, new int[] { 1 }) && TextExtensions.In(config.UseSameOrder, new int[] { 1,2 })))
					&& TextExtensions.isNotNull(Db.GetStrField("Select PDATE from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(OyaSlipRc.POrder, OyaSlipRc.PEda, OyaSlipRc.KBan))))))
				{
					rc.PDate = AppGlobals.Today19S;
				}
			}
			else
            {
				rc.PDate = Calendar.CheckPastDate(rc.PDate);
			}
			rc.DoFukusuu = KoItemRc.DoMultiple;
			rc.DoRirekiKo = KoItemRc.DoRirekiKo;
			rc.DoSeiban = KoItemRc.DoSeiban;
			rc.SeibHku = KoItemRc.SerialBlockCount;
			rc.HikiKu = KoItemRc.HikiKu;
			// 4.0.68再訂正時の引落数計算設定
			if (config.CanRemakeHiki_ifPickSumi & isSaisakusei) // 2016/09/23 ifPickSumi 5.1.6
            {
				// PickVol is the smaller of KVol and the JITU0 total minus the PICKVOL already on
				// rows with this Hokan. For example, KVol 10, JITU0 7 and PICKVOL 3 give 4.
				rc.PickVol = Calendar.Small(rc.KVol, 
					Db.GetDcm(" select SUM(JITU0) from " + AppStartup.PActTbl + " where " + Db.MakePOrderECodeStr(rc.POrder, rc.PEda, rc.Code))
					- Db.GetDcm(" select SUM(PICKVOL) from " + AppStartup.HikiTbl + " where " + Db.MakePOrderECodeStr(rc.POrder, rc.PEda, rc.Code) + " and HOKAN= " + Db.MojiIns(rc.Hokan)));
			}
			// 産管区 2:現場代行 3:出庫
			if (TextExtensions.In(OyaSlipRc.PickKu, new int[] { 1, 3, 13 }) && TextExtensions.In(KoItemRc.PickKu, new int[] { 2, 3 ,12 ,13 }))
			{
				rc.PickKu = KoItemRc.PickKu;
			}
			else
			{
				rc.PickKu = 0;
			}
			// Both note fields are cut to 1000 characters before storing.
			rc.Note = Calendar.CutStr(dNote, 1000);
            rc.SysNote = Calendar.CutStr(dSysNote, 1000);
			// A zero-quantity row is flagged HikiKu 7 when MakeZeroHiki is on, which lets
			// MakeNewHiki still insert it. The 7 and 9 test stops an already flagged row from
			// warning again, and rows built after a copy skip the check.
			if (!isAfterCopy && rc.KVol == 0 && rc.HikiKu != 7 && rc.HikiKu != 9)
			{
				if (config.MakeZeroHiki)
                {
					rc.HikiKu = 7;
					string smsg = MessageTranslator.TransMsg(45555) + "\r\n" + MessageTranslator.TransMsg(45556) + "\r\n" + MessageTranslator.TransMsg(45557) + "\r\n" + MessageTranslator.TransMsg(45558)
						+ "\r\n（" + Db.MakeOyaKCodePOrderEMsg(OyaSlipRc.Code, dCode, rc.POrder, rc.PEda) + "）";
					Calendar.MsgCheck("PInpt", "MsgForMakingZeroHikiData", smsg, null);
				}
				else
				{
					Calendar.MsgCheckLog(!AppGlobals.TextReadWrite, "PlanLib", "MakeZeroHikiMsg", MessageTranslator.TransMsg(34984) + "\r\n" + MessageTranslator.TransMsg(9548) + dCode + MessageTranslator.TransMsg(15380) + rc.OyaCode + MessageTranslator.TransMsg(34985));
                }
			}
			return rc;
		}

		// (1)引当部品を調べる SearchPrtsは登録マンドレル対応 (4.0.37)
		// (2)部品(構成品目)の取得
		// (3)引当行の作成(NoDefault=-1)
		// (4)引当行の挿入
		//(5.2.68)return bool
		public bool MakeNewHiki(TSlipRc OyaSlipRc, TItemMemoryRc OyaItemRc, string dNote, string dSysNote,
			ref string MaxRev, int Youto, bool HtmpMode, bool isSaisakusei, int UseMemory, bool MemBln, bool MakeKouteiMode = true, 
			ChngTable cd = null, int OyaEma = 0)
		{
            // Returns the result of the last direct AddHiki call, or true when none was made; rows
            // passed to BunkHiki do not change it. MaxRev is raised to the largest Revision, by
            // string comparison, among parts reaching the insert branch.
            bool result = true;
            var dKoItemRc = default(TItemMemoryRc);
			HikiTable BRsHCm;
			THikiRc dHikiRc3, dHikiRcOrg;
			dHikiRcOrg = default(THikiRc);
			CodeChangeRecord ChngRc;
			TPrtsMemoryRc ChngPrtsRc = default(TPrtsMemoryRc);
            result = true;
            BRsHCm = new HikiTable();
			decimal NoK, NoK2;
			string dKobumo;
			string TblName;
			if (HtmpMode)
			{
				BRsHCm.tName = AppStartup.HTmpTbl;
				TblName = AppStartup.HTmpTbl;
			}
			else
			{
				BRsHCm.tName = AppStartup.HikiTbl;
				TblName = AppStartup.HikiTbl;
            }
			try
            {
				//開始 4.0.37登録マンドレル対応
				if (partsSearcher.SearchPrtsLK(0, OyaSlipRc.Code, OyaSlipRc.Bumo, OyaSlipRc.Opt
					, out ChngPrtsRc, out NoK, out NoK2, out dKobumo, Youto, UseMemory, MemBln))
				{
					// Each pass handles one part; NextPrtsLK refills ChngPrtsRc, NoK, NoK2 and
					// dKobumo for the next pass.
					do
					{
						//診断 2016/09/23
						if (isSaisakusei && !AppStartup.Network.CanRemakeHiki_ifPickSumi && 0 < AppStartup.LedgerDb.GetInt("Select count(HID) from " + AppStartup.HikiTbl + " where " + AppStartup.LedgerDb.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda) + " and PICKVOL>0 "))
						{
							// Re-creation is refused when any row of this order already has
							// PICKVOL > 0 and the setting disallows it. Err.Exit is called with
							// the order number and the setting.
							var smsg = MessageTranslator.TransMsg(25702) + "\r\n" + MessageTranslator.TransMsg(7594) + OyaSlipRc.POrder + " " + MessageTranslator.TransMsg(56) + OyaSlipRc.PEda.ToString()
							+ "\r\n\r\n" + AppStartup.Ui.MakeSetteiMsg(MessageTranslator.TransMsg(37942), AppStartup.Pipeline.CanRemakeHiki_ifPickSumi);
							AppStartup.Err.Exit(smsg);
						}

						AppStartup.Counter.CMsg2(ChngPrtsRc.KCode, false);

						// Part validity is checked against NDate, or against PDate when
						// SearchPrtsByNDate is off.
						var cdt = OyaSlipRc.NDate;
						if (!config.SearchPrtsByNDate)
                        {
							cdt = OyaSlipRc.PDate;
						}
						if (Db.OyakYuukMemory(cdt, ChngPrtsRc))
                        {
						// With OyaEma -1, or OyaEma 1 with UseSameOrder 1 or 2, a stored PDATE
						// earlier than OyaSlipRc.PDate replaces it. The replaced date stays for
						// the remaining parts in this call.
						if (TextExtensions.In(OyaEma, new int[] { -1 }) || (TextExtensions.In(OyaEma, new int[] { 1 })
							&& TextExtensions.In(config.UseSameOrder, new int[] { 1, 2 })))
						{
							var asdate = Db.GetStrField("Select PDATE from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(OyaSlipRc.POrder, OyaSlipRc.PEda, OyaSlipRc.KBan));
							if (TextExtensions.isNotNull(asdate) && 0 < string.Compare(OyaSlipRc.PDate, asdate))
							{
								OyaSlipRc.PDate = asdate;
							}
						}

						// dHikiRcOrg is never assigned, so SetNaiyouHiki builds every part as a
						// new row.
						dHikiRc3 = SetNaiyouHiki(ChngPrtsRc.KCode, dKobumo, isSaisakusei, HtmpMode, ChngPrtsRc, OyaSlipRc,
							dNote, dSysNote, dHikiRcOrg, ref dKoItemRc, false, NoK, NoK2, OyaEma);
						// A child with DoSeiban 0 inherits the parent's Seiban when the parent is
						// in fbs_SeibanSet.
						if (TextExtensions.In(OyaSlipRc.DoSeiban, AppGlobals.fbs_SeibanSet) && dHikiRc3.DoSeiban == 0)
						{
							dHikiRc3.Seiban = OyaSlipRc.Seiban;
							dHikiRc3.BEda = OyaSlipRc.BEda;
						}
						//部品履歴に他へのリンクがある場合は製番依頼元の親(製番依頼元の親)の製番日付を持つチェック(4.0.68)
						if ((NoK + NoK2 < 1))
                        {
							// AdjustPDate runs only when NoK + NoK2 is below 1, that is, when no
							// period was applied in SetNaiyouHiki.
							AdjustPDate(OyaSlipRc, ChngPrtsRc, dHikiRc3.KVol, ref dHikiRc3);
                        }
						// (5.0.26)(5.2.68)
						if (isSaisakusei && OyaSlipRc.DoRirekiOya == 2 && dKoItemRc.DoRirekiKo == 1)
						{
							// Re-created rows matching the early return in SetNaiyouHiki are only
							// logged; rows for bs_SeibanSet children, or DoSeiban 1 children
							// without DoRemakeHikiKoSeiban1, are skipped silently.
							AppStartup.Log.Write(1, MessageTranslator.TransMsg(38183) + "\r\n"
												+ Db.MakeCodePOrderEMsg(OyaSlipRc.Code, OyaSlipRc.POrder, OyaSlipRc.PEda)
												+ MessageTranslator.TransMsg(8990) + dKoItemRc.Code);
						}
						else if (isSaisakusei && (TextExtensions.In(dKoItemRc.DoSeiban, AppGlobals.bs_SeibanSet) || (dKoItemRc.DoSeiban == 1 && !config.DoRemakeHikiKoSeiban1))) //(5.2.68)
							;
						else
						{
							if (0 < string.Compare(ChngPrtsRc.Revision, MaxRev)) //4.0.66 Add "If"
							{
								MaxRev = ChngPrtsRc.Revision;
							}
							// Zero-quantity rows are written only when MakeZeroHiki is on. Kinds
							// in BunkHikiSet go through BunkHiki instead of a single insert.
							if (dHikiRc3.KVol != 0 || config.MakeZeroHiki)
							{
								if (TextExtensions.In(dKoItemRc.DoMultiple, AppGlobals.BunkHikiSet))
								{
									BunkHiki(dHikiRc3, OyaSlipRc, OyaItemRc, dKoItemRc.DoMultiple, HtmpMode, ChngPrtsRc);
								}
								else
								{
									// The new HID is taken first because the PickTbl lookup below
									// keys on it.
									dHikiRc3.HID = IdCounter.GetMaxID(BRsHCm.tName);
									if (!isSaisakusei)
									{
										dHikiRc3.PickVol = Db.GetDcm("select KVOL from " + AppStartup.PickTbl + " where " + Db.MakePOrderECodeStr(OyaSlipRc.POrder, OyaSlipRc.PEda, dHikiRc3.Code) + " and HID =" + dHikiRc3.HID.ToString());
									}
									result= Db.AddHiki(BRsHCm, ref dHikiRc3, true, true, TextExtensions.isNotNull(OyaSlipRc.BDate));
								}
							}
							//構成開始
							if (TextExtensions.In(OyaSlipRc.DoSeiban, AppGlobals.f0j_SeibanSet))
							{
								// Composition pass, only for parents in f0j_SeibanSet and, when cd
								// is given, only for codes listed in it. Rows of this order and
								// part code, except those with PSUMI 'Q', are reread and checked
								// for a due code change.
								if (TextExtensions.isNull(cd) || (0 < cd.RecordCount && 0 < cd.Table.Select("CODE=" + Db.MojiInsS(ChngPrtsRc.KCode)).Length))
								{
									if (BRsHCm.GetSQLw("select * from " + TblName + " where PORDER=" + Db.MojiIns(OyaSlipRc.POrder) +
										" and PEDA=" + OyaSlipRc.PEda.ToString() +
										" and CODE=" + Db.MojiIns(ChngPrtsRc.KCode) +
										" and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q"))))
									{
										string idelCmn = "";
										do
										{
											// Only a replacement code (result 1) that has a CDate
											// is acted on.
											if (GetChngRc(BRsHCm.Code, BRsHCm.Bumo, OyaSlipRc.Bumo, BRsHCm.DoMultiplicity, out ChngRc) == 1
												&& TextExtensions.isNotNull(ChngRc.CDate))
											{
												int iCalNo = Calendar.CaleFind(ChngRc.CDate, -1, out _);
												// uKensa is CDate moved back by the parent's period
												// for the slip quantity. The change applies when
												// that date falls on or before the slip NDate.
												string uKensa = Calendar.GetDate(Calendar.CaleOiage(iCalNo, -Calendar.CalcKouki(OyaItemRc.ExpiryPeriod, OyaItemRc.ExpiryPeriod2, OyaItemRc.TaniKouki, OyaSlipRc.KVol), Db.GetCaleNo(OyaSlipRc.Bumo), true, false, false));
												// 4.0.68変更 期間固定は変更しない
												if (HtmpMode && OyaItemRc.ExpiryPeriod2 + OyaItemRc.TaniKouki > 0)
												{
													// In temporary mode, a parent with ExpiryPeriod2 or
													// TaniKouki set only produces an error-log entry,
													// and processing continues.
													string smsg = MessageTranslator.TransMsg(23636) + "\r\n" + MessageTranslator.TransMsg(31485) + "\r\n" + MessageTranslator.TransMsg(10829) + "\r\n" + MessageTranslator.TransMsg(31486);
													AppStartup.Err.Log(smsg, MessageTranslator.TransMsg(10832) + OyaSlipRc.Code + MessageTranslator.TransMsg(10833) + ChngRc.Code + MessageTranslator.TransMsg(10834) + ChngRc.NewCode + MessageTranslator.TransMsg(113) + OyaSlipRc.NDate);
												}
												if (0 >= string.Compare(uKensa, OyaSlipRc.NDate))
												{
													//構成の再訂正時、新たなアクションの登録は行わない(それは親のアクションの再訂正実行時に行われる)
													if (ChngRc.Fixed == 0)
													{
														// A change record is marked FIXED once. It is
														// written to the change table and logged, and also
														// cached when memory use is on.
														ChngRc.Fixed = 1;
														Db.ExeSQL("update " + AppStartup.ChngTbl + " set FIXED=1" + Db.SetInputDate(false) +
															" where CODE=" + Db.MojiIns(ChngRc.Code) +
															" and BUMO=" + Db.MojiIns(ChngRc.Bumo) +
															" and NEXTBUMO=" + Db.MojiIns(ChngRc.NextBumo));
														AppStartup.Log.Write(1, MessageTranslator.TransMsg(39994) + "  " + MessageTranslator.TransMsg(1612) + ChngRc.Code + " / " + MessageTranslator.TransMsg(21628) + ChngRc.NewCode +
															" / " + MessageTranslator.TransMsg(14517) + ChngRc.NextBumo);
														if (UseMemory == 1 && AppGlobals.GottenMemoryChng)
														{
															chngMemoryHub.ChngMemory.PutChngMemory(ChngRc, BRsHCm.DoMultiplicity);
														}
													}
													// The new code's Bumo follows its own kind: derived
													// from the parent for NextBumoSet, the change
													// record's Bumo for BunkHikiSet, and its main Bumo
													// otherwise.
													int doFukusuuChngCode = Db.GetDoFukusuu(ChngRc.NewCode);
													if (TextExtensions.In(doFukusuuChngCode, AppGlobals.NextBumoSet))
													{
														dKobumo = Db.GetHikiBumo(ChngRc.NewCode, doFukusuuChngCode, OyaSlipRc.Bumo);
													}
													else if (TextExtensions.In(doFukusuuChngCode, AppGlobals.BunkHikiSet))
													{
														dKobumo = ChngRc.Bumo;
													}
													else
													{
														dKobumo = Db.GetMainBumo(ChngRc.NewCode);
													}
                                                    // Rebuilt from the current row, so order keys,
                                                    // quantity and HID stay and only code-dependent
                                                    // fields change.
                                                    dHikiRc3 = SetNaiyouHiki(ChngRc.NewCode, dKobumo, isSaisakusei, HtmpMode, ChngPrtsRc, OyaSlipRc,
														dNote, dSysNote, BRsHCm.All, ref dKoItemRc, false);
													//構成品目が削除の場合「削除」にする
													if (HtmpMode && Db.GetInt("select NOKANRI from " + AppStartup.ItemTbl + " where CODE=" + Db.MojiIns(ChngRc.NewCode)
														+ " and BUMO=" + Db.MojiIns(dKobumo)) == 9)
													{
														// When the new item has NOKANRI 9 in temporary mode,
														// the old row's HID is queued for deletion. The new
														// code's own parts are then expanded and inserted
														// into the temporary table instead.
														var pa2 = new HikiTable();
														pa2.tName = AppStartup.HTmpTbl;
														idelCmn = idelCmn + "," + dHikiRc3.HID.ToString();
														// 構成された品目がマンドレルだったのでその引当()
														TPrtsMemoryRc wChngPrtsRc;
														decimal wNoK;
														decimal wNoK2;
														string wBumo;
														if (partsSearcher.SearchPrtsLK(0, ChngRc.NewCode, ChngRc.Bumo, dHikiRc3.Opt
															, out wChngPrtsRc, out wNoK, out wNoK2, out wBumo, Youto, UseMemory, MemBln))
														{
															var hensuu = OyaSlipRc.NDate; // 対象とするマンドレルの日付
															if (!config.SearchPrtsByNDate)
															{
																hensuu = OyaSlipRc.PDate;
															}
															do
															{
																if (Db.OyakYuukMemory(hensuu, wChngPrtsRc))
																{
																	dHikiRc3 = SetNaiyouHiki(wChngPrtsRc.KCode, wBumo, isSaisakusei, HtmpMode, wChngPrtsRc, OyaSlipRc,
																	dNote, dSysNote, BRsHCm.All, ref dKoItemRc, false);
																	if (dHikiRc3.KVol != 0 || config.MakeZeroHiki)
																	{
																		if (TextExtensions.In(dKoItemRc.DoMultiple, AppGlobals.BunkHikiSet))
																		{
																			BunkHiki(dHikiRc3, OyaSlipRc, OyaItemRc, dKoItemRc.DoMultiple, HtmpMode, wChngPrtsRc);
																		}
																		else
																		{
																			// Rows here get their HID from the temporary table,
																			// since pa2 always targets it.
																			dHikiRc3.HID = IdCounter.GetMaxID(pa2.tName);
																			if (!isSaisakusei)
																			{
																				dHikiRc3.PickVol = Db.GetDcm("select KVOL from " + AppStartup.PickTbl + " where " + Db.MakePOrderECodeStr(OyaSlipRc.POrder, OyaSlipRc.PEda, dHikiRc3.Code) + " and HID =" + dHikiRc3.HID.ToString());
																			}
																			result= Db.AddHiki(pa2, ref dHikiRc3, true, true, TextExtensions.isNotNull(OyaSlipRc.BDate));
																		}
																	}
																}
															} while (partsSearcher.NextPrtsLK(0, out wChngPrtsRc, out wNoK, out wNoK2, out wBumo, Youto, UseMemory));
														}
													}
													else
													{
														// Otherwise the current row is overwritten in place
														// with the rebuilt values.
														BRsHCm.Put(dHikiRc3);
														BRsHCm.Post();
													}
												}
											}
										} while (BRsHCm.Next());
										if (TextExtensions.isNotNull(idelCmn))
										{
											// Queued HIDs such as ",12,15" lose the leading comma
											// and are deleted in one statement once the cursor
											// loop has ended.
											Db.ExeSQL("delete from " + TblName + " where HID in " + Db.SetKakko(TextExtensions.RemoveStart(idelCmn, ",")));
										}
									}
								}
							}								
						}
						//構成終了

					}
				} while (partsSearcher.NextPrtsLK(0, out ChngPrtsRc, out NoK, out NoK2, out dKobumo, Youto, UseMemory));
			} //終了 4.0.37登録マンドレル対応
			//4.1.77 後でボタン機能で行う場合
			if (MakeKouteiMode)
			{
				// Runs whether or not any part was found; only the parent's KoutHiki is passed on
				// to SetHikiWCode.
				var KcdRc = default(TItemMemoryRc);
				KcdRc.KoutHiki = OyaSlipRc.KoutHiki;
				SetHikiWCode(OyaSlipRc, KcdRc);
			}
			//4.0.68再訂正時のみ
			if (config.CanRemakeHiki_ifPickSumi & isSaisakusei) //  2016/09/23 ifPickSumi 5.1.6
            {
				// After re-creation with the setting on, matching "H" action rows are marked with
				// the deleted kubun and pick rows are removed. Both statements are limited to
				// DOSEIBAN=0 and DORIREKIKO<>1.
				Db.ExeSQL("Update " + AppStartup.PActTbl + " set KUBU=" + Db.MojiIns(AppGlobals.PickDeletedKubu) + Db.SetInputDate(false)
					+ "\r\nwhere " + Db.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda)
					// 再訂正しない引当でも日付を変更するため、日付変更する引当行のDOSEIBANのみをチェックする。
					+ " and DOSEIBAN=0 and DORIREKIKO<>1 and KUBU=" + Db.MojiIns("H"));
				Db.ExeSQL("Delete from " + AppStartup.PickTbl + " where " + Db.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda)
					// 再訂正しない引当でもを引落削除するため、削除する引当行のDOSEIBANのみをチェックする。
					+ " and DOSEIBAN=0 and DORIREKIKO<>1");
			}
			}
			finally
			{
				BRsHCm.Free();
			}
			return result;
		}
	}
}
