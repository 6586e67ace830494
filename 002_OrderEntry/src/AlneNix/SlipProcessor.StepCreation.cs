/*
 * Fills in and checks the derived fields of an order entry row, and builds the per-step process
 * records and slips of an order from its step master. CheckHiki reacts to one edited field: it
 * looks up the item and the order's branch-0 slip to fill location, next section, name and pick
 * fields, and can reject the value. MakeKoutSQL, SetDenpRc and SlipFromDenp build or copy records
 * between the Denp and slip shapes. AddkoutDenp and AddKoutFromXKOUT each create one step. The
 * callers pass the running volume and date back in by ref, so each step starts from the one
 * before. MakeKoutFromXKOUT drives that chain, and MentKouteiMoto keeps the parent slip's price
 * and time sums in line with later edits.
 */
using ClosedXML.Excel;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Linq;
using System.Windows.Forms;


namespace AlneNix
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// Called after the field FName gets the value FVal. It updates AllData in place and
		/// appends any messages to ErrStr. It returns false for a negative KVOL, or for an empty
		/// NEXTBUMO on a code that needs one.
		/// </summary>
		public bool CheckHiki(DataRowEditor AllData, SlipTable SlipData, string FName, object FVal, ref string ErrStr,
											bool isAfterCopy, bool MsgShowFlg = true)
		{
			// Only the negative KVOL case clears Result while processing goes on; the NEXTBUMO
			// error returns false at once instead.
			bool Result = true;

			// ごくまれに空数でオーバーフローするので其の対策
			if (FName == "KVOL" && !AppGlobals.TextReadWrite && AllData.KeyVolume < 0)
			{
				// The message is added but the method goes on filling fields, so the caller gets
				// both the derived values and false.
				ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36222));
				Result = false;
			}
			//
			if (FName == "CODE")
			{
				// 品番を入力した場合
				//
				// 品番情報を取得
				TItemMemoryRc ItemData = new TItemMemoryRc();
				// If the item lookup fails, nothing in this CODE branch is changed and FVal is not
				// rejected here.
				if (Db.GetItemRc(FVal.ToString(), "", ref ItemData, "", true))
				{
					// The same rule applies to Bumo, Hokan and NextBumo below: a value is
					// overwritten when it is empty, or always when TextReadWrite is off.
					if (TextExtensions.isNullBumo(AllData.Bumo) || !AppGlobals.TextReadWrite)
					{
						AllData.Bumo = ItemData.Bumo;
					}
					SlipTable Qd = new SlipTable();
					// The 0 passed to MakePOrderEKStr picks the branch-0 slip of this order. Its
					// Bumo, DoMultiplicity, Hand, Vendor and PickKu feed the storage choice, and
					// Hokan and NextBumo stay untouched if no such row exists.
					if (Qd.GetSQL(" select * from  " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, 0, "")))
					{
						if (TextExtensions.isNullBumo(AllData.Hokan) || !AppGlobals.TextReadWrite)
						{
							// 保管場所を引き当てて配置
							AllData.Hokan = Db.GetHikiHokan(AllData.Code, AllData.Bumo, ItemData.Hokan, AllData.OyaCode, Qd.Bumo, Qd.DoMultiplicity, Qd.Hand, Qd.Vendor, Qd.PickKu);
						}
						if (TextExtensions.isNullBumo(AllData.NextBumo) || !AppGlobals.TextReadWrite)
						{
							// 次工程を入力する場合
							if (TextExtensions.In(ItemData.DoMultiple, AppGlobals.NotMultiHikiSet))
							{
								AllData.NextBumo = AppGlobals.NotNextBumo;// ０版は文字でセットされる
							}
							else
							{
								// For items not in NotMultiHikiSet, the next section comes from
								// the code, the slip's Bumo and the item's DoMultiple.
								AllData.NextBumo = Db.GetNextBumo(AllData.Code, Qd.Bumo, ItemData.DoMultiple);
							}
						}
					}
					if (TextExtensions.isNotNullBumo(AllData.Hokan))
					{
						if (AllData.FieldExist("HokanName"))
						{
							// Runs whenever Hokan is set, so a Hokan kept from earlier input also
							// gets its name refreshed, but only for rows that carry a HokanName
							// field.
							AllData.HokanName = Db.GetStr("select BNAME from " + AppStartup.SectTbl + " where  BUMO = " + Db.MojiIns(AllData.Hokan));
						}
					}
					// Skipped only when IsLogicNasiTextRead and TextReadWrite are both true.
					if (!AppGlobals.IsLogicNasiTextRead || !AppGlobals.TextReadWrite)
					{
						// 製番発行区分、引き当て区分を置く
						AllData.ProductionClass = ItemData.SerialBlockCount;
						AllData.HikiKu = ItemData.HikiKu;
					}
				}
			}
			else if (FName == "HOKAN")
			{
				if (AllData.FieldExist("HokanName"))
				{
					AllData.HokanName = Db.GetStr("select BNAME from " + AppStartup.SectTbl + " where  BUMO = " + Db.MojiIns(AllData.Hokan));
				}
			}
			//
			if (TextExtensions.isNotNullBumo(AllData.Bumo) && AllData.FieldExist("BumoName"))
			{
				// Runs for every FName, so BumoName follows any Bumo change made in the CODE
				// branch above.
				AllData.BumoName = Db.GetBumoName(AllData.Bumo);
			}
			if (FName == "NEXTBUMO" && TextExtensions.isNull(AllData.NextBumo))
			{
				// An empty next section is an error only when the code's GetDoFukusuu value is in
				// NextBumoSet; otherwise NotNextBumo fills it.
				if (TextExtensions.In(AppStartup.LedgerDb.GetDoFukusuu(AllData.Code), AppGlobals.NextBumoSet
					) == true)
				{
					// Returning here skips the step-data and PickKu logic below, though BumoName
					// has already been set.
					ErrStr = TextExtensions.AddLine(ErrStr, "" +
									MessageTranslator.TransMsg(31506) +
									"\r\n" + Db.MakeCodePOrderEMsg(AllData.Code, AllData.POrder, AllData.ProcessBranch));
					return false;
				}
				else
				{
					AllData.NextBumo = AppGlobals.NotNextBumo;
				}
			}
			//
			TItemMemoryRc Item = new TItemMemoryRc();
			// 製番のセット
			if (TextExtensions.In(FName, new string[] { "CODE", "BUMO" })
				&& TextExtensions.isNotNull(AllData.Code) && TextExtensions.isNotNullBumo(AllData.Bumo)
			&& SlipData != null && SlipData.FieldCount > 0)
			{
				// Only for CODE or BUMO edits, and only once code, section and a non-empty
				// SlipData exist.
				THikiRc BData = new THikiRc();
				{
					// A separate SlipProcessor on the same config runs SetNaiyouHiki, so this
					// instance's state is not used for it.
					SlipProcessor processor = new SlipProcessor(config);
					// コードから自工程分の引き当て情報を作る
					// その情報を伝票に上書きする
					// 自工程なので、修理区分は見ない
					TPrtsMemoryRc bPrtsData = new TPrtsMemoryRc();
					bPrtsData.Clear();
					SlipTable SlipD = new SlipTable();
					TSlipRc SlipSD;
					// SlipData is reused only when it holds the same order number; otherwise the
					// branch-0 slip of AllData's order is read fresh.
					if (TextExtensions.isNull(SlipData.POrder) || SlipData.POrder != AllData.POrder)
					{
						SlipD.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, 0, ""));
						SlipSD = SlipD.All;
					}
					else
					{
						SlipSD = SlipData.All;
					}
					// The slip volume is replaced with the volume being entered, so SetNaiyouHiki
					// works from the current input, not the stored one.
					SlipSD.KVol = AllData.KeyVolume;

					BData = processor.SetNaiyouHiki(AllData.Code, AllData.Bumo, false, false, bPrtsData, SlipSD, "", "", BData, ref Item, isAfterCopy, -1, -1, 0);
				}
			}
			// 引当てをする
			if (TextExtensions.isNotNull(AllData.Code) && TextExtensions.isNotNullBumo(AllData.Bumo)
			&& SlipData != null && SlipData.FieldCount > 0)
			{
				int? sPickKu;
				// Same reuse rule as above: the stored PICKKU is read only when SlipData belongs
				// to another order or has none.
				if (TextExtensions.isNull(SlipData.POrder) || SlipData.POrder != AllData.POrder)
				{
					sPickKu = Db.GetIntEx("select PICKKU from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, 0, ""));
				}
				else
				{
					sPickKu = SlipData.PickKu;
				}
				// A null slip PickKu leaves AllData.PickKu as it was.
				if (TextExtensions.isNotNull(sPickKu))
				{
					Db.GetItemRc(AllData.Code, AllData.Bumo, ref Item);
					//CodeとEda(Bumo)が一致するのはFEのみ
					if (TextExtensions.In(sPickKu, new object[] { (int)TPickKu.kKaishu, (int)TPickKu.kKaishuTai, (int)TPickKu.kKaishuP })
					&& TextExtensions.In(Item.PickKu, new int[] { (int)TPickKu.kKara, (int)TPickKu.kKaishuTai, (int)TPickKu.kKaraP, (int)TPickKu.kKaishuP }))
					{
						//空工程・回収の伝票を引き抜く場合
						AllData.PickKu = Item.PickKu;
					}
					else
					{
						// Every other combination of slip and item PickKu resets the row to 0.
						AllData.PickKu = 0;
					}
				}
			}
			//
			return Result;
		}


		/// <summary>
		/// Returns true when the head table's OYAK for dCode is kGenzairyo or any value above it in
		/// the enum.
		/// </summary>
		public bool IsNoSons(string dCode)
		{
			if (Db.GetInt("Select OYAK from " + AppStartup.HeadTbl + " where CODE=" + Db.MojiIns(dCode)) >= (int)TOyaK.kGenzairyo)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Builds the query for the step rows of each order. PSUMI takes sl.PSUMI when exactly one
		/// of d.PSUMI and sl.PSUMI is null and the other is H or P; otherwise it takes d.PSUMI.
		/// DTIME and STIME come from the code's own time row j, or from the ja row stored under
		/// code ALL when j has none. The mk subquery gives each JCODE its lowest KBAN as MINKBAN.
		/// </summary>
		public string MakeKoutSQL()
		{
			// 震動工程
			string cSQL =
			("Select Distinct "
			+ "d.CODE,d.BUMO,k.KBAN,mk.MINKBAN,"
			+ "w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU,w.WCODE,k.JCODE,w.NOTE," + Db.MojiIns("") + " as SYSNOTE,w.VENDOR,w.KENSA,w.HIMOKU,"
			+ "s.DESNAME,s.RATE,i.KOUTHIKI,"
			+ "d.PORDER,d.PEDA,d.PDATE,d.NDATE,d.KVOL,d.EMA,d.OPT,d.YDATE,"
			+ "(case when (("
			+ Db.IsNull("d.PSUMI", false)
			+ " and sl.PSUMI=" + Db.MojiIns("H") + ") or (d.PSUMI=" + Db.MojiIns("H") + " and " + Db.IsNull("sl.PSUMI", false)
			+ ")) or (("
			+ Db.IsNull("d.PSUMI", false)
			+ " and sl.PSUMI=" + Db.MojiIns("P") + ") or (d.PSUMI=" + Db.MojiIns("P") + " and " + Db.IsNull("sl.PSUMI", false)
			+ "))"
			+ " then sl.PSUMI else d.PSUMI end) as PSUMI,"
			+ "d.HOKAN,d.NEXTBUMO,d.HAND,d.DOFUKUSUU,d.DOSEIBAN,d.DORIREKIKO,d.DORIREKIOYA,d.PICKKU,d.SEIBAN,d.BEDA,d.HVOL,d.VCODE,d.TAX,d.CRATE,d.REV,d.GSUMI,"
			+ "d.CJYUN,d.CVOL,"
			+ "case when j.DTIME is null then ja.DTIME else j.DTIME end as DTIME,"
			+ "case when j.STIME is null then ja.STIME else j.STIME end as STIME,0 as PRICE,0 as TID");
			//震動工程ここまで

			string cFROM =
				(" From " + AppStartup.DenpTbl + " d left join " + AppStartup.ItemTbl + " i on i.CODE=d.CODE and i.BUMO=d.BUMO "
				 + "left join " + AppStartup.KoutTbl + " k on k.JCODE=d.JCODE left join " + AppStartup.WorkTbl + " w on k.WCODE=w.WCODE "
				 + "left join " + AppStartup.JikaTbl + " j on d.CODE=j.CODE and w.VENDOR=j.VENDOR and k.WCODE=j.WCODE "
				 //震動工程
				 + "left join " + AppStartup.JikaTbl + " ja on ja.CODE=" + Db.MojiIns("ALL") + " and w.VENDOR=ja.VENDOR and k.WCODE=ja.WCODE "
				 //震動工程ここまで
				 + "left join " + AppStartup.SectTbl + " s on s.BUMO=w.VENDOR left join " + AppStartup.SlipTbl + " sl on sl.PORDER=d.PORDER and sl.PEDA=d.PEDA and sl.KBAN=k.KBAN " +
				 ",(select k2.JCODE,min(k2.KBAN) as MINKBAN from " + AppStartup.KoutTbl + " k2 group by k2.JCODE) mk");
			// Takes only parent rows, KBAN 0, that have a process code. The not-Exists test never
			// matches (KBAN 0 and >0), so every order gets its frame steps; MakeKoutei joins them
			// to the existing step slips (d.KBAN=s.KBAN) to overwrite them afterwards.
			string cWHERE =
				(" Where " + Db.IsNotNull("d.JCODE", false) + " and d.KBAN=0 and  not Exists(Select s.PORDER from " + AppStartup.SlipTbl + " s where s.PORDER=d.PORDER and s.PEDA=d.PEDA and s.KBAN=d.KBAN and s.KBAN>0 and d.KVOL<>0 ) and k.JCODE=mk.JCODE");
			// Steps of one order and branch come last step first, the same KBAN-descending order
			// MakeKoutFromXKOUT walks.
			string cORDERBY = " order by d.PORDER,d.PEDA,k.KBAN desc";
			// The four parts are joined with CRLF, so callers can append to the ORDER BY only
			// after splitting or rebuilding.
			return cSQL + "\r\n" + cFROM + "\r\n" + cWHERE + "\r\n" + cORDERBY;
		}

		/// <summary>
		/// Builds a fresh slip record from a Denp record. dFuryou is used only to derive KVol0.
		/// </summary>
		public void SlipFromDenp(TDenpRc Denprc, out TSlipRc Sliprc, decimal dFuryou)
		{
			Sliprc = new TSlipRc();
			// オーダー番号、枝
			Sliprc.POrder = Denprc.POrder;
			Sliprc.PEda = Denprc.PEda;
			Sliprc.KBan = Denprc.KBan;
			Sliprc.Code = Denprc.Code;
			Sliprc.Bumo = Denprc.Bumo;
			Sliprc.Vendor = Denprc.Vendor;
			Sliprc.JCode = Denprc.JCode;
			Sliprc.WCode = Denprc.WCode;
			Sliprc.VCode = Denprc.VCode;
			//
			Sliprc.Hokan = Denprc.Hokan;
			Sliprc.NextBumo = Denprc.NextBumo;
			// そのまんま↑
			Sliprc.KVol = Denprc.KVol;
			// KVol is copied unchanged, while KVol0 is KVol run through FuryouNasiVol with the
			// given rate.
			Sliprc.KVol0 = Calendar.FuryouNasiVol(Denprc.KVol, dFuryou);
			// 工場を跨ぐ外注処理
			if (Db.IsNoPrintVendor(Denprc.Vendor, Denprc.Bumo, Denprc.DoFukusuu))
			{
				// For a vendor IsNoPrintVendor accepts, the slip is born done: PSumi P, DDate
				// today and WVol equal to KVol, whatever PSumi the Denp had.
				Sliprc.PSumi = "P";
				Sliprc.DDate = AppGlobals.Today19S;
				Sliprc.WVol = Sliprc.KVol;
			}
			else
			{
				Sliprc.PSumi = Denprc.PSumi;
			}
			Sliprc.HVol = Denprc.HVol;
			Sliprc.Seiban = Denprc.Seiban;
			Sliprc.BEda = Denprc.BEda;

			Sliprc.Ema = Denprc.Ema;
			Sliprc.PDate = Denprc.PDate;
			Sliprc.NDate = Denprc.NDate;
			Sliprc.TID = Denprc.TID;
			Sliprc.Price = Denprc.Price;
			Sliprc.DTime = Denprc.DTime;
			Sliprc.STime = Denprc.STime;
			Sliprc.Opt = Denprc.Opt;
			Sliprc.Rev = Denprc.Rev;
			Sliprc.Note = Denprc.Note;
			Sliprc.SysNote = Denprc.SysNote;
			Sliprc.Hand = Denprc.Hand;
			Sliprc.YDate = Denprc.YDate;
			//コードの複幅可否
			Sliprc.DoFukusuu = Denprc.DoFukusuu;
			Sliprc.DoSeiban = Denprc.DoSeiban;
			Sliprc.DoRirekiKo = Denprc.DoRirekiKo;
			Sliprc.DoRirekiOya = Denprc.DoRirekiOya;
			Sliprc.PickKu = Denprc.PickKu;
			Sliprc.KoutHiki = Denprc.KoutHiki;
			//承認関連
			Sliprc.ApproveKey = Denprc.ApproveKey;
			Sliprc.Approver = Denprc.Approver;
			Sliprc.ApproveDate = Denprc.ApproveDate;
			// ODate has no Denp counterpart here and starts out as the Denp's NDate.
			Sliprc.ODate = Denprc.NDate;
			Sliprc.Rate = Denprc.Rate;
			Sliprc.CRate = Denprc.CRate;
			Sliprc.Tax = Denprc.Tax;
			Sliprc.Himoku = Denprc.Himoku;
		}

		/// <summary>
		/// Copies an entry row into a new Denp record. PEda comes from ProcessBranch, KBan from
		/// BatchNumber and Ema from MovingAverage.
		/// </summary>
		public void SetDenpRc(out TDenpRc Drc, DataRowEditor DData)
		{
			Drc = new TDenpRc();
			//引数のオーダー番号、オーダー枝引きにきた
			Drc.POrder = DData.POrder;
			Drc.Code = DData.Code;
			Drc.PEda = DData.ProcessBranch;
			Drc.KBan = DData.BatchNumber;
			Drc.Hand = DData.Hand;
			Drc.DoFukusuu = DData.DoMultiplicity;
			Drc.DoSeiban = DData.DoSeiban;
			Drc.DoRirekiKo = DData.DoRirekiKo;
			Drc.DoRirekiOya = DData.DoRirekiOya;
			Drc.PickKu = DData.PickKu;
			Drc.Seiban = DData.Seiban;
			Drc.TID = DData.TradeId;
			Drc.KoutHiki = DData.KoutHiki;
			Drc.BEda = DData.BEda;
			//コードを工程にし替えていく
			//ここからは入力値
			Drc.Bumo = DData.Bumo;
			Drc.NextBumo = DData.NextBumo;
			Drc.Vendor = DData.Vendor;
			Drc.Hokan = DData.Hokan;
			Drc.JCode = DData.JCode;     //ここで品番でなく工程品番に！
			//ここからは工程情報より
			Drc.VCode = DData.VCode;
			if (TextExtensions.isNull(Drc.VCode))
			{
				// An empty VCode falls back to the item code.
				Drc.VCode = Drc.Code;
			}
			Drc.WCode = DData.WCode;

			//ここからは単価情報より
			Drc.Price = DData.Price;
			//ここからはコード情報より
			Drc.DesName = DData.DesName;
			Drc.Ema = DData.MovingAverage;
			//
			Drc.YDate = DData.YDate;
			Drc.PSumi = DData.PSumi;
			Drc.Note = DData.Note;
			Drc.SysNote = DData.SysNote;
			Drc.KVol = DData.KeyVolume;
			Drc.CVol = DData.CaseVolume;
			Drc.NDate = DData.NDate;
			Drc.Rate = DData.Rate;
			Drc.CRate = DData.CRate;
			Drc.STime = DData.STime;
			Drc.DTime = DData.DTime;
			Drc.Himoku = DData.Himoku;
		}

		/// <summary>
		/// Creates and inserts one step Denp record. On the way in, sKVol, sCVol and sPDate carry
		/// the values of the step before. On the way out they hold this step's volumes and PDate
		/// for the next call.
		/// </summary>
		public bool AddkoutDenp(ref decimal sKVol, ref decimal sCVol, ref string sPDate, DataRowEditor DData, DenpyoTable AddDenpData)
		{
			bool Result;
			int DateIndex, TCaleNo;
			TDenpRc DakcR;
			SetDenpRc(out DakcR, DData);
			// Volumes pass through Calendar.Waru with 1 minus the percent defect rate, then get
			// rounded; Furyou 5 gives the factor 0.95.
			DakcR.KVol = Calendar.RoundVolume(Calendar.Waru(sKVol, 1 - DData.Furyou * new decimal(0.01)));
			DakcR.CVol = Calendar.RoundVolume(Calendar.Waru(sCVol, 1 - DData.Furyou * new decimal(0.01)));
			DateIndex = Calendar.CaleFind(sPDate, 2, out Result);
			//土周日祝日状況に応じて投入日もリードタイムを置く
			//年内最終日から取れるところまで取り、年間で長い部分は営業日休日日程さえ満たせば
			//年越しにはならない？
			TCaleNo = Db.GetCaleNo(DakcR.Vendor);

			// Lead days are applied on the vendor's calendar, starting from the incoming date's
			// calendar index.
			DateIndex = Calendar.CaleOiage(DateIndex, DData.Lead, TCaleNo, true, false, false); // 全社なのでfalse固定
			// CanNotPastPDate1_NDate2Kout decides clamping: 0 clamps neither date, 1 clamps both
			// NDate and PDate to today, 2 clamps only NDate.
			if (config.CanNotPastPDate1_NDate2Kout == 0)
			{
				DakcR.NDate = Calendar.GetDate(DateIndex);
			}
			else if (DateIndex > AppGlobals.TodayPoint)
			{
				DakcR.NDate = Calendar.GetDate(DateIndex);
			}
			else
			{
				DakcR.NDate = Calendar.GetDate(AppGlobals.TodayPoint);
			}
			//
			//土周日祝日状況に応じて完成希望日もリードタイムを置く
			DateIndex = Calendar.CaleOiage(DateIndex, Calendar.CalcKouki(DData.PeriodCode, 0, DData.TaniKouki, DakcR.KVol), TCaleNo, true, false, false);  // 全社なのでfalse固定
			// The second offset starts from the unclamped index, so a clamped NDate does not push
			// PDate later.
			if (config.CanNotPastPDate1_NDate2Kout != 1)
			{
				DakcR.PDate = Calendar.GetDate(DateIndex); //マスト受入日
			}
			else if (DateIndex > AppGlobals.TodayPoint)
			{
				DakcR.PDate = Calendar.GetDate(DateIndex);
			}
			else
			{
				DakcR.PDate = Calendar.GetDate(AppGlobals.TodayPoint);
			}
			// For any step but the last KBAN of the process code, the next section is the next
			// step's vendor, or the item's VENDOR when that is empty.
			if (DakcR.KBan != Db.GetMaxKBan(DakcR.JCode))
			{
				DakcR.NextBumo = Db.GetNextVendor(DakcR.JCode, DakcR.KBan);
				if (TextExtensions.isNull(DakcR.NextBumo))
				{
					DakcR.NextBumo = Db.GetStr("Select VENDOR from " + AppStartup.ItemTbl
													+ " where CODE=" + Db.MojiIns(DakcR.Code) + " and BUMO="
													+ Db.MojiIns(DakcR.Bumo));
				}
			}
			else
			{
				// The last step hands over to the vendor of the order's branch-0 Denp row.
				DakcR.NextBumo = Db.GetStr("select VENDOR from " + AppStartup.DenpTbl + " where " + Db.MakePOrderEKStr(DakcR.POrder, DakcR.PEda, 0, ""));
			}
			decimal dSission;
			// Fills price, vendor, VCode, storage, tax and TID for the step. dSission is dropped,
			// and CRate is read separately on the next line.
			Db._GetVendorVCodeTanka(ref DakcR.Code, DakcR.KBan, DakcR.Bumo, out DakcR.Price, ref DakcR.Vendor, out dSission, DakcR.WCode, ref DakcR.VCode, ref DakcR.Hokan, DakcR.NDate, DakcR.YDate, DakcR.KVol, DakcR.Ema, out DakcR.Tax, TUseVCodeMode.cNoUseVCode, 0, false, out DakcR.TID);
			DakcR.CRate = Db.GetCRate(DakcR.Vendor, DakcR.NDate);
			//
			DakcR.InputDate = Db.TodayInputDate();
			//

			DakcR.DID = IdCounter.GetMaxID(AppStartup.DenpTbl);

			//製番依頼は伝票を作らないので製番処理フラグの0化はここだけ
			if (TextExtensions.In(config.KouteiType, new int[] { (int)TKouteiType.kSeibanK, (int)TKouteiType.kSeibanNashiNahuda }))
			{
				// Under the two seiban step types, KoutHiki is cleared on every created step.
				DakcR.KoutHiki = 0;
			}

			// These write-backs are what chain the steps: the next call starts from this PDate and
			// these volumes.
			sPDate = DakcR.PDate;
			sKVol = DakcR.KVol;
			sCVol = DakcR.CVol;

			// Returns the insert result. The ref values above are already updated even if the
			// insert fails.
			return AddDenpData.Insert(DakcR);
		}

		/// <summary>
		/// Creates and inserts one step slip from step-master row KoutRc, based on source slip
		/// SlipRc. sKVol and sPDate chain between calls as in AddkoutDenp. Times, prices and tax
		/// accumulate into SumTimePrice when the sum options are on, and a past date clamped to
		/// today is added to ErrMsg.
		/// </summary>
		public bool AddKoutFromXKOUT(ref decimal sKVol, ref string sPDate,
										Dictionary<string, decimal> SumTimePrice, TKoutRc KoutRc, TSlipRc SlipRc, SlipTable AddData,
										ref string ErrMsg,
										ref bool DoApprove, bool IsPInpt = false)
		{
			bool Result;
			int DateIndex, TCaleNo;
			TSlipRc aSlipd = new TSlipRc();
			TWorkRc Workrc = new TWorkRc();
			WorkTable WorkData = new WorkTable();
			if (WorkData.GetSQL("select * from " + AppStartup.WorkTbl + " where WCODE=" + Db.MojiIns(KoutRc.WCode)))
			{
				Workrc = WorkData.All;
			}
			else
			{
				// A WCODE missing from the work table ends processing through Err.Exit, with the
				// process and work codes in the detail.
				AppStartup.Err.Exit(MessageTranslator.TransMsg(31510), "JCODE=" + KoutRc.JCode + " WCODE=" + KoutRc.WCode);
			}
			aSlipd = SlipRc;
			aSlipd.HVol = 0;
			aSlipd.Ema = 0;
			aSlipd.KBan = KoutRc.KBan;
			aSlipd.WCode = KoutRc.WCode;
			aSlipd.Vendor = Db.GetVendorFromWCode(aSlipd.WCode);
			aSlipd.Himoku = WorkData.Himoku;
			// Volume uses the work row's defect rate: Furyou 10 gives the factor 0.9 applied to
			// the previous step's volume.
			aSlipd.KVol = Calendar.RoundVolume(Calendar.Waru(sKVol, 1 - Workrc.Furyou * new decimal(0.01)));
			aSlipd.WVol = 0;
			if (AppGlobals.SyousaiKouteiNote)
			{
				// The work note replaces the slip note only when SyousaiKouteiNote is on.
				aSlipd.Note = WorkData.Note;
			}
			// 工場を跨ぐ外注処理
			if (Db.IsNoPrintVendor(aSlipd.Vendor, aSlipd.Bumo, aSlipd.DoFukusuu))
			{
				// A step whose own vendor is not printed is created done, with DDate today and
				// WVol equal to KVol.
				aSlipd.DDate = AppGlobals.Today19S;
				aSlipd.PSumi = "P";
				aSlipd.WVol = aSlipd.KVol;
			}
			else if (SlipRc.PSumi == "P" && Db.IsNoPrintVendor(SlipRc.Vendor, SlipRc.Bumo, SlipRc.DoFukusuu))
			{
				//(Org.)で、外部日なし非印刷の場合は外部完了ずみは消して予定になる
				//＜理由＞外部日なし非印刷は(Org.)と次工程が自動的につながれている事が前提
				//ので通常は(Org.)と次工程が日程発行した際に、(Org.)に次工程の日程ができるから
				aSlipd.DDate = "";
				aSlipd.PSumi = "";
			}
			ProcessTimeTable VendorTbl = new ProcessTimeTable();
			decimal dRate = Db.GetDcm("select RATE from " + AppStartup.SectTbl + " where BUMO=" + Db.MojiIns(aSlipd.Vendor));
			aSlipd.Rate = dRate;

			// Time per piece prefers the row for this code and falls back to the ALL row for the
			// same vendor and work code.
			if (VendorTbl.GetSQL("select case when j.DTIME is null then ja.DTIME else j.DTIME end as DTIME,case when j.STIME is null then ja.STIME else j.STIME end as STIME \r\n" +
					"from " + AppStartup.JikaTbl + " ja left join " + AppStartup.JikaTbl + " j on j.CODE=" + Db.MojiIns(aSlipd.Code) + " and j.VENDOR=" + Db.MojiIns(aSlipd.Vendor) + " and j.WCODE=" + Db.MojiIns(aSlipd.WCode) + "\r\n" +
					"where  ( ja.CODE=" + Db.MojiIns(aSlipd.Code) + " or ja.CODE = " + Db.MojiIns("ALL") + ") and ja.VENDOR=" + Db.MojiIns(aSlipd.Vendor) + " and ja.WCODE=" + Db.MojiIns(aSlipd.WCode)
			))
			{
				//品番別時間単価は品番単価が優先する
				aSlipd.DTime = VendorTbl.DTime;
				aSlipd.STime = VendorTbl.STime;
				if (config.SumSyousaiTime)
				{
					// Adds into the caller's running totals; the dictionary keys are created by
					// MakeKoutFromXKOUT.
					SumTimePrice["DTIME"] += VendorTbl.DTime;
					SumTimePrice["STIME"] += VendorTbl.STime;
				}
			}
			else
			{
				// With no time row at all, both times are zero and nothing is added to the totals.
				aSlipd.DTime = 0;
				aSlipd.STime = 0;
			}


			#region 日程計算
			DateIndex = Calendar.CaleFind(sPDate, 2, out Result);
															  //土周日祝日状況に応じて投入日もリードタイムを置く
															  //年内最終日から取れるところまで取り、年間で長い部分は営業日休日日程さえ満たせば
															  //年越しにはならない？

			TCaleNo = Db.GetCaleNo(aSlipd.Vendor);

			bool arrang = false;
			// Same date rules as AddkoutDenp, except a clamp to today also sets arrang.
			DateIndex = Calendar.CaleOiage(DateIndex, Workrc.Lead, TCaleNo, true, false, false); // 全社なので
			if (config.CanNotPastPDate1_NDate2Kout == 0)
			{
				aSlipd.NDate = Calendar.GetDate(DateIndex);
			}
			else if (DateIndex > AppGlobals.TodayPoint)
			{
				aSlipd.NDate = Calendar.GetDate(DateIndex);
			}
			else
			{
				aSlipd.NDate = Calendar.GetDate(AppGlobals.TodayPoint);
				// NDate has been moved up to today; the warning below is raised once even if PDate
				// is moved as well.
				arrang = true;
			}
			//
			DateIndex = Calendar.CaleOiage(DateIndex, Calendar.CalcKouki(Workrc.Kouki, 0, Workrc.TaniKouki, aSlipd.KVol), TCaleNo, true, false, false);  // 全社なので
			if (config.CanNotPastPDate1_NDate2Kout != 1)
			{
				aSlipd.PDate = Calendar.GetDate(DateIndex);
			}
			else if (DateIndex > AppGlobals.TodayPoint)
			{
				aSlipd.PDate = Calendar.GetDate(DateIndex);
			}
			else
			{
				aSlipd.PDate = Calendar.GetDate(AppGlobals.TodayPoint);
				arrang = true;
			}

			//過去日が今日になるのをメッセージに出すようにする

			if (arrang)
			{
				// The warning names the code, its name, order, branch and step, and is both
				// appended to ErrMsg and written to the log at error level.
				string ErrString = MessageTranslator.TransMsg(39864)
				+ Db.MakeCodeNamePOrderEKMsg(aSlipd.Code, Db.GetName(aSlipd.Code), aSlipd.POrder, aSlipd.PEda, aSlipd.KBan);

				ErrMsg = ErrMsg + "\r\n" + ErrString;
				AppStartup.Log.Write((int)eLogLevel.kError, MessageTranslator.TransMsg(39865) + ErrString);

			}
			//
			#endregion
			//
			
			if (aSlipd.KBan != Db.GetMaxKBan(aSlipd.JCode))
			{
				aSlipd.NextBumo = Db.GetNextVendor(aSlipd.JCode, aSlipd.KBan);
				if (TextExtensions.isNull(aSlipd.NextBumo))
				{
					aSlipd.NextBumo = Db.GetStr("Select VENDOR from " + AppStartup.ItemTbl
					                                                  + " where CODE=" + Db.MojiIns(aSlipd.Code) + " and BUMO="
					                                                  + Db.MojiIns(aSlipd.Bumo));
				}
			}
			else
			{
				// The last step hands over to the source slip's vendor.
				aSlipd.NextBumo = SlipRc.Vendor;
			}
			
			Db._GetVendorVCodeTanka(ref aSlipd.Code, aSlipd.KBan, aSlipd.Bumo, out aSlipd.Price, ref aSlipd.Vendor, out aSlipd.CRate, aSlipd.WCode, ref aSlipd.VCode, ref aSlipd.Hokan, aSlipd.NDate, aSlipd.YDate, aSlipd.KVol, aSlipd.Ema, out aSlipd.Tax, TUseVCodeMode.cNoUseVCode, 0, false, out aSlipd.TID);
			// The CRate that _GetVendorVCodeTanka returned through its out parameter is replaced
			// by the rate GetCRate gives for the vendor at NDate.
			aSlipd.CRate = Db.GetCRate(aSlipd.Vendor, aSlipd.NDate);
			//金額端数の端数を積む
			if (config.SumSyousaiPrice)
			{
				SumTimePrice["PRICE"] += aSlipd.Price;
				SumTimePrice["TAX"] += aSlipd.Tax;
			}

			//
			aSlipd.InputDate = Db.TodayInputDate();
			//
			sPDate = aSlipd.PDate;
			// Write-backs for the next call in the chain.
			sKVol = aSlipd.KVol;
			#region //個別製番取り込み直下


			if ((AppStartup.Opt.SCM) && Db.GetIsSCM(aSlipd.Vendor))
			{
				// hostSender is created once, on the first SCM vendor met, and reused by later
				// calls on this instance.
				if (hostSender == null)
				{
					hostSender = new OrderDataExchange(TMailServerInfo.Host, config);
				}
				hostSender.SlipToHost(aSlipd, null, true);//KVolの保管を残しておくことでより詳細な事後在庫更新情報を作る
			}
			//<== 製番取り込みで次工程への企業間受注データを作る

			AutoApprove(Db.GetGku(aSlipd.Vendor), aSlipd.DoFukusuu, new TSlipRc(), ref aSlipd, ref DoApprove);

#endregion
			// Inserted as a new record; IsPInpt is passed through unchanged.
			return AddData.Insert(aSlipd, TDMode.New, true, IsPInpt);
		}

		/// <summary>
		/// Creates the step slips for Src's process code and rolls their totals back into Src. Rows
		/// come in KBAN-descending order, seeded with Src.KVol and Src.NDate.
		/// </summary>
		public void MakeKoutFromXKOUT(ref TSlipRc Src, ref string ErrMsg, TMentHost MentHost, bool IsPInpt = false, bool FromProjForProccesCount = false)
		{
			OutputTable DAKc = new OutputTable();
			SlipTable ADD = new SlipTable();
			string StrDate = "";
			decimal KVol;
			Dictionary<string, decimal> SumTimePrice =
					new Dictionary<string, decimal>()
			{	{"TAX", 0}, {"PRICE",0}
				,{"DTIME", 0}, {"STIME", 0}
			};

			// Without ReadWrite2 rights on the step option, no step is made and Src is left
			// unchanged.
			if (AppStartup.Sessions.MyKengen(AppStartup.FileLib.OptKoutei) != TKengen.ReadWrite2)
				return;
			// The last step is handled first and each earlier step starts from the PDate and
			// volume the later one produced.
			if (DAKc.GetSQL("select * from " + AppStartup.KoutTbl + " where JCODE=" + Db.MojiIns(Src.JCode) + " order by KBAN desc"))
			{
				KVol = Src.KVol;
				StrDate = Src.NDate;

				if (TextExtensions.In(config.KouteiType, new int[] { (int)TKouteiType.kSeibanK, (int)TKouteiType.kSeibanNashiNahuda }))
				{
					Src.KoutHiki = 0;
				}
				// One flag is shared by every step in the loop, so AutoApprove in one step can see
				// what an earlier step set.
				bool DoApprove = false;//承認依頼中（次工程発行で発行済に戻されるため）

				do
				{
					// A row without a work code is pooled as an error and skipped, leaving KVol
					// and StrDate as they were for the next row.
					if (TextExtensions.isNull(DAKc.WCode))
					{
						AppStartup.Err.Pool(MessageTranslator.TransMsg(31511), MessageTranslator.TransMsg(575) + DAKc.Code + MessageTranslator.TransMsg(17) + DAKc.POrder + MessageTranslator.TransMsg(16) + DAKc.ProcessBranch + MessageTranslator.TransMsg(31512) + DAKc.JCode);
					}
					else if (!AddKoutFromXKOUT(ref KVol, ref StrDate, SumTimePrice, DAKc.All, Src, ADD, ref ErrMsg, ref DoApprove, IsPInpt))
					{
						AppStartup.Err.Pool(MessageTranslator.TransMsg(31513));
					}
					else if (FromProjForProccesCount)
					{
						// Counts only steps that were inserted.
						AppGlobals.ProjTorikomiSlipAddCount++;
					}

				} while (DAKc.Next());
				if (config.SumSyousaiPrice)
				{
					// The summed values replace Src's tax and price; they are not added to them.
					Src.Tax = Calendar.ConvD(SumTimePrice["TAX"]);
					Src.Price = Calendar.ConvD(SumTimePrice["PRICE"]);
				}
				if (config.SumSyousaiTime)
				{
					Src.DTime = Calendar.ConvD(SumTimePrice["DTIME"]);
					Src.STime = Calendar.ConvD(SumTimePrice["STIME"]);
				}
			}
			// Hands back the errors pooled during the loop.
			AppStartup.Err.Return();
		}

		/// <summary>
		/// Adjusts the branch-0 slip's summed price, tax and times for one step change, and posts
		/// it. Returns true only when that slip exists and at least one sum option is on.
		/// </summary>
		public bool MentKouteiMoto(TSlipRc NewRc, TSlipRc OrgRc, TDMode DMode)
		{
			SlipTable Qd = new SlipTable();
			//フィールドがなければSQLが飛んでくる
			if (Qd.GetSQL(" select PORDER,PEDA,KBAN,DTIME,STIME,PRICE,TAX " +
					" from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(NewRc.POrder, NewRc.PEda, 0, "")))
			{
				// Delete mode flips the sign of the new record's values before the old values are
				// subtracted.
				decimal mp = 1;
				if (DMode == TDMode.Del)
				{
					mp = -1;
				}
				if (config.SumSyousaiPrice)
				{
					// On an edit, a price going from 100 to 150 adds 150 minus 100, which is 50,
					// to the parent.
					Qd.Price += NewRc.Price * mp - OrgRc.Price;
					Qd.Tax += NewRc.Tax * mp - OrgRc.Tax;
				}
				if (config.SumSyousaiTime)
				{
					Qd.STime += NewRc.STime * mp - OrgRc.STime;
					Qd.DTime += NewRc.DTime * mp - OrgRc.DTime;
				}
				if (config.SumSyousaiTime || config.SumSyousaiPrice)
				{
					// Posted only when something was summed, so with both options off the parent
					// row is read but never written.
					Qd.Post(true);
					return true;
				}
			}
			return false;

		}




	}
}
