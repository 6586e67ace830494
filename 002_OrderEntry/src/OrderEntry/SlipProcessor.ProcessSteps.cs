/*
 * Fills and rebuilds rows of the slip table named by DenpTbl. _DenpSetVendorTanka walks base rows
 * (KBAN=0), fills in vendor, price, dates, storage, destination, times, rate and note, and writes
 * them back through a second cursor over the same rows. MakeKoutei deletes every process row
 * (KBAN>0), regenerates them through an AlneNix.SlipProcessor and a KouteiContext, then rolls
 * process time, price and tax onto the base rows. MemoryJyunnbiOK loads in-memory data or stops
 * via Err.Exit. MakeDenpNum_DenpKuriage offsets a record's quantity against an existing EMA=1 row
 * for the same item, section and next section.
 */
using System;
using System.Collections.Generic;
using AlneNix;
using System.Windows.Forms;
using System.Management;

namespace OrderEntry
{
	public partial class SlipProcessor //権限・環境組替使用
	{
		/// <summary>
		/// Returns false when the counter is canceled or price lookups left errors to report;
		/// otherwise true, including when the first query finds no rows. With SeibanSaiHakkouMode
		/// set, no process note is appended.
		/// </summary>
		public bool _DenpSetVendorTanka(bool SeibanSaiHakkouMode) //伝票ファイル作り直しで発行中工程の直送先単価設定時 SeibanSaiHakkouMode
		{
			bool result = true;
			bool BErrOk = true;
			DenpyoTable W = new DenpyoTable();
			ProcessTimeTable BLJ = new ProcessTimeTable();
			string ST;
			string STFrom;
			string BErrMsg = "";
			TDenpRc ToW;
			DenpyoTable A2 = new DenpyoTable();
			int BCont = 0;
			TankTable NMj = new TankTable();
			TItemMemoryRc ItemRc = new TItemMemoryRc();

			AppStartup.Log.Write(0, MessageTranslator.TransMsg(8328), true);
			// The joins need an item row and a section row for the item's vendor, so slips without
			// them are neither read nor rewritten.
			STFrom = " from " + AppStartup.DenpTbl + " d," + AppStartup.ItemTbl + " i," + AppStartup.SectTbl + " s " + "Where (d.KBAN=0)" + "and(d.EMA=0 or d.EMA=1 or d.EMA=2 or d.EMA=4)" + "and(d.CODE=i.CODE)and(d.BUMO=i.BUMO)" + "and(i.VENDOR=s.BUMO)";
			ST = "select d.*,i.TANKAH,i.VENDOR as IVENDOR,i.HOKAN as IHOKAN," + "s.GKU,s.RATE as SRATE " + STFrom + " Order by d.DID";

			//W←伝票ファイル
			if (W.GetSQL(ST, false))
			{
				// A2 reads plain slip columns for the same DIDs in the same DID order, so its
				// current row stays aligned with W's as both advance once per pass.
				A2.GetSQL("select * from " + AppStartup.DenpTbl + " d2 " + "Where d2.DID in(select d.DID " + STFrom + ") Order by d2.DID", false);
				var loopTo = W.RecordCount;
				AppStartup.Counter.Start(MessageTranslator.TransMsg(8328), loopTo);
				do
				{
					AppStartup.Counter.Count();
					AppStartup.Counter.CMsg1(W.Code);
					// On cancel nothing is posted and the WEB update below is skipped.
					if (AppStartup.Counter.Canceled)
					{
						result = false;
						break;
					}

					ToW = W.All;
					//業者がスペースだったら代表値を設定する
					if (TextExtensions.isNullBumo(ToW.Vendor))
					{
						// Only an empty vendor is filled. TankaH=2 with a blank item vendor falls
						// back to the slip's section; TankaH=3 uses NextBumo only when DoFukusuu
						// is in SikyuuSet, else the vendor becomes Bumo further down.
						switch (W.TankaH)
						{
							case 1: //元部門
								ToW.Vendor = ToW.Bumo;
								break;
							case 2: //品目に設定されている業者
								ToW.Vendor = W.GetStr("IVENDOR");
								if (TextExtensions.isNullBumo(ToW.Vendor))
									ToW.Vendor = ToW.Bumo; //品目に業者がなかったら部門の業者
								break;
							case 3: //直送先
								if (TextExtensions.In(ToW.DoFukusuu, AppGlobals.SikyuuSet))
									ToW.Vendor = ToW.NextBumo;
								break;
						}
					}
					//一時単価表が空だったら品目の代表
					if (!((W.GakuCode == 1) & !settings.SerachTankShanai))
					{
						// Skipped only when GakuCode is 1 and SerachTankShanai is off. The lookup
						// can rewrite code, vendor, VCode and storage, and sets price, rate, tax
						// and TID on ToW.
						if (!Database._GetVendorVCodeTanka(ref ToW.Code, ToW.KBan, ToW.Bumo, out ToW.Price, ref ToW.Vendor, out ToW.CRate, ToW.WCode, ref ToW.VCode, ref ToW.Hokan, ToW.NDate, ToW.YDate, ToW.KVol, ToW.Ema, out ToW.Tax, TUseVCodeMode.cNoUseVCode, 0, false, out ToW.TID, true, 2))
						{
							// A failed lookup is reported only when DoFukusuu is outside SikyuuSet
							// and settings.ItemVendor is off; other failures pass silently.
							if (TextExtensions.NotIn(ToW.DoFukusuu, AppGlobals.SikyuuSet) & !settings.ItemVendor)
							{
								// BErrOk marks the first failure, so the header is added once,
								// followed by one line per item code and section.
								if (BErrOk)
								{
									BErrOk = false;
									BErrMsg = MessageTranslator.TransMsg(37731) + "\r\n「" + AppStartup.Pipeline.ItemVendor.Title + MessageTranslator.TransMsg(37732) + "\r\n\r\n";
								}
								BErrMsg = BErrMsg + MessageTranslator.TransMsg(1612) + ToW.Code + MessageTranslator.TransMsg(5433) + ToW.Bumo + "\r\n";
							}
						}
					}
					//業者があったらパターンを求める
					if (TextExtensions.isNullBumo(ToW.Vendor))
						ToW.Vendor = ToW.Bumo;
					string denpatan = Database.GetDenpPattern(ToW.Vendor);
					if (TextExtensions.isNotNull(denpatan))
					{
						//品目マスタ読込み
						if (ItemRc.Code != ToW.Code | ItemRc.Bumo != ToW.Bumo)
						{
							// ItemRc is reused across passes and reloaded only when code or
							// section differs from the record last loaded.
							Database.GetItemRc(ToW.Code, ToW.Bumo, ref ItemRc, "", true);
						}
						ToW.YDate = Ui.CalcYDate(ToW.PDate, ToW.NDate, denpatan, ItemRc.DRate, Database.GetCaleNo(ToW.Bumo));
					}
					//ヤード名は品目マスタから求める　業者はヤード品目マスタから求める　業者がスペースの場合は部門を設定する
					if (TextExtensions.isNullBumo(ToW.Hokan))
					{
						ToW.Hokan = W.GetStr("IHOKAN");
					}
					if (!TextExtensions.In(W.DoMultiplicity, AppGlobals.SikyuuSet))
						ToW.DesName = Database.GetDesName(ToW.Vendor);
					if (TextExtensions.isNull(ToW.VCode))
						ToW.VCode = ToW.Code;
					// Times are looked up when GakuCode is 1 or SerachJikaShagai is on, and
					// replace the slip's only when FindJika finds a record.
					if (W.GakuCode == 1 | settings.SerachJikaShagai)
					{
						if (BLJ.FindJika(ToW.Code, ToW.Vendor, ToW.WCode))
						{
							ToW.DTime = BLJ.DTime;
							ToW.STime = BLJ.STime;
						}
					}
					//掛率は直送先貸倒掛率(注文の場合は未使用)
					if (ToW.Vendor == W.GetStr("IVENDOR"))
					{
						// The join pairs the section with the item vendor, so SRATE is that
						// vendor's rate; any other vendor's rate is queried from SectTbl.
						ToW.Rate = W.GetDcm("SRATE");
					}
					else
					{
						ToW.Rate = Database.GetDcm("select RATE from " + AppStartup.SectTbl + " where BUMO=" + Database.QuoteValue(ToW.Vendor));
					}
					if (!SeibanSaiHakkouMode) //SemibanSaiHakkouModeのときは備考欄をひかない
					{
						if (TextExtensions.isNotNull(ToW.Note))
						{
							// A space separates existing text from the appended process note, and
							// the result is cut to 1000 characters.
							ToW.Note = ToW.Note + " ";
						}
						ToW.Note = ToW.Note + Database.GetStr("select NOTE from " + AppStartup.KoutTbl + " where JCODE=" + Database.QuoteValue(ToW.JCode) + " and KBAN=0");
						ToW.Note = Ui.CutStr(ToW.Note, 1000);
					}
					//A2←ToW
					A2.All_SetOnly = ToW;
					BCont = BCont + 1;
					A2.Next();
				}
				while (W.Next());
				if (result)
				{
					// All buffered A2 changes are posted in one call, even when price errors were
					// collected.
					A2.Post(true, false);
					if (!BErrOk)
					{
						Ui.MsgS(BErrMsg);
						// Returning here gives false and skips the WEB update and the frees below.
						AppStartup.Log.ErrLogCount = 0;
						return false;
					}
				}
			}
			// Covers all slip rows, process rows included, whose vendor section has WEB=1.
			if (result)
			{
				//伝票ファイル←伝票ファイル
				Database.ExeSQL("update " + AppStartup.DenpTbl + " Set PSUMI=" + Database.QuoteValue("W") + Database.SetInputDate() + " where Exists(Select BUMO From " + AppStartup.SectTbl + " s Where " + AppStartup.DenpTbl + ".VENDOR=s.BUMO and s.WEB=1)");
			}
			W.Free();
			BLJ.Free();
			NMj.Free();

			AppStartup.Log.Write(0, MessageTranslator.TransMsg(34807) + BCont.ToString() + MessageTranslator.TransMsg(2497), true);
			SharedState.Vocabulary.ShowLogVw_ShiboriErr();
			return result;
		}

		//フレーム工程作成
		//新規手配、作業指示書出力、MRP作成　　メモリ更新後のみ使用
		public bool MakeKoutei()
		{
			// Returns false if AddkoutDenp or the upsert fails, but the following pass and the
			// roll-up still run. Must run after memory is updated.
			KouteiContext ctx = new KouteiContext();
			ctx.Owner = this;
			ctx.Table = new DenpyoTable();
			bool result;
			DenpyoTable A;
			string ST = "", BNDate = "";
			decimal B1T = 0, B1Kaku = 0;
			ctx.DenpWriter = new global::AlneNix.SlipProcessor(settings);

			int BCont;
			// Each product-process row goes to ctx.Upsert with ToD, which keeps its default value
			// on every call.
			Func<TDenpRc, DenpyoTable, bool> upsert = ctx.Upsert;
			TDenpRc ToD = default(TDenpRc), ToS = default(TDenpRc);

			result = true;
			BCont = 0;

			AppStartup.Log.Write(0, MessageTranslator.TransMsg(29893), true);

			A = new DenpyoTable();

			//伝票ファイル
			ctx.Table = new DenpyoTable();
			// A returned row means some slip has no PORDER, and the run stops there.
			if (A.GetSQL("Select PORDER from " + AppStartup.DenpTbl + " Where " + Database.IsNull("PORDER"), false))
			{
				AppStartup.Err.Exit(MessageTranslator.TransMsg(29894));
			}

			//フレーム工程の旧工程を削除
			Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where KBAN>0");
			//新しい工程を作成
			//文字図番号枝番ソートで読込み
			if (A.GetSQL(ctx.DenpWriter.MakeKoutSQL(), false))
			{
				AppStartup.Counter.Start(MessageTranslator.TransMsg(29893), A.RecordCount);
				do
				{
					AppStartup.Counter.Count();
					// ToS holds the previous row's code, order and branch; when any differs, B1T,
					// B1Kaku and BNDate restart from this row, and within a group AddkoutDenp
					// carries them forward by ref.
					if (ToS.Code != A.Code || ToS.POrder != A.POrder || ToS.PEda != A.ProcessBranch)
					{
						B1T = A.KeyVolume;
						B1Kaku = A.CaseVolume;
						BNDate = A.NDate;
					}

					if (!ctx.DenpWriter.AddkoutDenp(ref B1T, ref B1Kaku, ref BNDate, A, ctx.Table))
					{
						result = false;
						break;
					}

					//パレットは紐は工程を作る最小工程でもつ ソート2でも最初のが最小 パレット損失時は紐の工程あっても元がなかったらエラーするから
					if (A.KoutHiki != 0)
					{
						// Only the row whose BatchNumber equals MINKBAN updates HTmpTbl for its
						// order and branch.
						if (A.BatchNumber == A.GetInt("MINKBAN"))
						{
							// Stays empty unless MakePickToKoutHikiVendor is on and PickKu is in
							// PickOyaSet; then HOKAN becomes the vendor for PICKKU 2, 3, 12 or 13
							// and is kept otherwise.
							string pickhozon = ""; //共用パレットの場合は業者がピックになるよ
							if (settings.MakePickToKoutHikiVendor && TextExtensions.In(A.PickKu, AppGlobals.PickOyaSet))
								pickhozon = ",HOKAN=" + Database.SQL.Case("", new WhenThenPair("PICKKU in (2,3,12,13)", Database.QuoteValue(A.Vendor)), "HOKAN");
							Database.ExeSQL("update " + AppStartup.HTmpTbl + " set WCODE=" + Database.QuoteValue(A.WCode) + pickhozon + Database.SetInputDate() + " where PORDER=" + Database.QuoteValue(A.POrder) + " and PEDA=" + Ui.ConvS(A.ProcessBranch));
						}
					}
					ToS.Code = A.Code;
					ToS.POrder = A.POrder;
					ToS.PEda = A.ProcessBranch;
					BCont = BCont + 1;
				}
				while (A.Next());
			}

			//製品工程
			ST = "Select distinct d.DID,d.CODE,d.BUMO,s.PORDER,s.PEDA,s.KBAN,d.JCODE,s.VCODE,s.WCODE,d.CJYUN,d.GSUMI,d.REV,d.DESNAME,d.TID,d.KOUTHIKI,s.NOTE,d.PDATE,d.NDATE,\r\n" +
				Database.SQL.Case("Case ", new List<string>(new string[] {"when (d.CVOL=d.KVOL) then s.KVOL", "when (d.EMA in(-2,2,-4,4)) then (d.KVOL/d.CVOL)*s.KVOL"}), "Else (d.KVOL/(d.CVOL-d.KVOL))*s.KVOL End") + " as KVOL,d.EMA,d.YDATE,d.PSUMI,d.CVOL,s.HOKAN," + "d.NEXTBUMO,s.VENDOR,d.HAND,d.DOFUKUSUU,d.DOSEIBAN,d.DORIREKIKO,d.DORIREKIOYA,d.PICKKU,d.SEIBAN,d.BEDA," + "s.STIME,s.DTIME,s.NDATE as FDATE,s.PDATE as BDATE,s.PRICE,d.OPT,d.HVOL,d.RATE,d.CRATE," + "d.USERID,s.HIMOKU,s.SYSNOTE";
			// KVOL is rescaled from the detail quantity: equal CVOL and KVOL take s.KVOL; EMA ±2
			// or ±4 use KVOL/CVOL; others use KVOL/(CVOL-KVOL). E.g. d.KVOL=10, d.CVOL=40, EMA=1,
			// s.KVOL=6 gives 10/30*6 = 2.
			if (A.GetSQL(ST + "\r\n" + 
			             " From " + AppStartup.DenpTbl + " d," + AppStartup.SlipTbl + " s Where d.PORDER=s.PORDER and d.PEDA=s.PEDA and d.KBAN=s.KBAN and s.KBAN>0\r\n" +
						 " and Exists(Select PORDER from " + AppStartup.SlipTbl + " where PORDER=d.PORDER and PEDA=d.PEDA and " + AppStartup.LedgerDb.NotEqOrNull("d.CVOL", "0") + " ) order by s.PORDER,s.PEDA,s.KBAN desc", false))
			{
				AppStartup.Counter.Start(MessageTranslator.TransMsg(29893), A.RecordCount);
				do
				{
					AppStartup.Counter.Count();

					// Rows with zero or negative quantity, or MovingAverage 3, are skipped but
					// still counted in BCont.
					if (A.KeyVolume > 0 && TextExtensions.NotIn(A.MovingAverage, new int[]{3}))
					{
						if (!upsert(ToD, A))
						{
							result = false;
							break;
						}
					}

					BCont = BCont + 1;
				}
				while (A.Next());
			}
			string ss = "";
			// Each subquery sums over the same order and branch's process rows; DenpTbl sums come
			// first, then SlipTbl sums, then 0 when both are null.
			string ssT = "(Select sum(DTIME) from " + AppStartup.DenpTbl + " d where d.PORDER=" + AppStartup.DenpTbl + ".PORDER and d.PEDA=" + AppStartup.DenpTbl + ".PEDA and d.KBAN>0)";
			string ssS = "(Select sum(STIME) from " + AppStartup.DenpTbl + " d where d.PORDER=" + AppStartup.DenpTbl + ".PORDER and d.PEDA=" + AppStartup.DenpTbl + ".PEDA and d.KBAN>0)";
			string ssP = "(Select sum(PRICE) from " + AppStartup.DenpTbl + " d where d.PORDER=" + AppStartup.DenpTbl + ".PORDER and d.PEDA=" + AppStartup.DenpTbl + ".PEDA and d.KBAN>0)";
			string ssTT = "(Select sum(DTIME) from " + AppStartup.SlipTbl + " s where s.PORDER=" + AppStartup.DenpTbl + ".PORDER and s.PEDA=" + AppStartup.DenpTbl + ".PEDA and s.KBAN>0)";
			string ssST = "(Select sum(STIME) from " + AppStartup.SlipTbl + " s where s.PORDER=" + AppStartup.DenpTbl + ".PORDER and s.PEDA=" + AppStartup.DenpTbl + ".PEDA and s.KBAN>0)";
			string ssPT = "(Select sum(PRICE) from " + AppStartup.SlipTbl + " s where s.PORDER=" + AppStartup.DenpTbl + ".PORDER and s.PEDA=" + AppStartup.DenpTbl + ".PEDA and s.KBAN>0)";
			string ssTax = "(Select sum(TAX) from " + AppStartup.DenpTbl + " d where d.PORDER=" + AppStartup.DenpTbl + ".PORDER and d.PEDA=" + AppStartup.DenpTbl + ".PEDA and d.KBAN>0)";
			string ssTaxS = "(Select sum(TAX) from " + AppStartup.SlipTbl + " s where s.PORDER=" + AppStartup.DenpTbl + ".PORDER and s.PEDA=" + AppStartup.DenpTbl + ".PEDA and s.KBAN>0)";

			//最小工程に完成品の時間を設定
			if (settings.SumSyousaiTime)
			{
				ss = "DTIME=" + Database.SQL.Case("", new WhenThenPair(ssT + " is not null", ssT), Database.SQL.Case("", new WhenThenPair(ssTT + " is not null", ssTT), "0")) + ",STIME=" + Database.SQL.Case("", new WhenThenPair(ssS + " is not null", ssS), Database.SQL.Case("", new WhenThenPair(ssST + " is not null", ssST), "0"));
			}
			if (settings.SumSyousaiPrice)
			{
				ss = Database.PlusComma(ss) + "PRICE=" + Database.SQL.Case("", new WhenThenPair(ssP + " is not null", ssP), Database.SQL.Case("", new WhenThenPair(ssPT + " is not null", ssPT), "0")) + ",TAX=" + Database.SQL.Case("", new WhenThenPair(ssTax + " is not null", ssTax), Database.SQL.Case("", new WhenThenPair(ssTaxS + " is not null", ssTaxS), "0"));
			}
			if (TextExtensions.In(settings.KouteiType, new int[]{3, 4}))
			{
				ss = Database.PlusComma(ss) + " KOUTHIKI=0 ";
			}
			if (TextExtensions.isNotNull(ss))
			{
				// Only base rows with a JCODE are updated, and only when some setting added a
				// column.
				Database.ExeSQL("update " + AppStartup.DenpTbl + " set " + ss + Database.SetInputDate() + " where " + Database.IsNotNull("JCODE") + " and KBAN=0");
			}

			A.Free();
			ctx.Table.Free();

			AppStartup.Log.Write(0, MessageTranslator.TransMsg(34808) + BCont + MessageTranslator.TransMsg(2435), true);
			return result;
		}

		//メモリ準備OK
		//新規手配、MRP作成
		public bool MemoryJyunnbiOK(int ShoriMode, bool FromETeik)
		{
			// Returns true whenever it returns; on a failed read the doing status is set to an
			// error before Err.Exit. ShoriMode and FromETeik are not read.
			bool result = true;

			//伝票ファイル
			if (!memory.AllMemoryRead(true, false))
			{
				Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29985), false);
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35773));
			}
			return result;
		}

		//手配対象幅めっちゃでかかったらつくらない
		public void MakeDenpNum_DenpKuriage(ref TDenpRc Rc, decimal DKaku, decimal dTJituMForCont)
		{
           
			// Rc is left as is when CVol is positive or no row matches. Otherwise it is offset
			// against the first EMA=1 row found with the same code, section and next section.
			DenpyoTable W;

			if (Rc.CVol > 0)
				return;
			W = new DenpyoTable();
			if (W.GetSQLw("Select * from " + AppStartup.DenpTbl + " where CODE=" + Database.QuoteValue(Rc.Code) + " and BUMO=" + Database.QuoteValue(Rc.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(Rc.NextBumo) + " and NDATE<=" + Database.QuoteValue(Rc.NDate) + " and KVOL>=" + Database.ParenthesizeNumber(-Rc.KVol) + " and EMA=1 Order by NDATE,VENDOR"))
			{
				// Same date: e.g. Rc.KVol=-3 and W.KVOL=5 give Rc.KVol=2, and W's row is deleted
				// so Rc replaces it.
				if (Rc.NDate == W.NDate)
				{
					// With UseSameOrder 1, or 2 plus an open unlinked slip for the same code,
					// section and date, case quantities are added; otherwise Rc takes W's
					// quantity, vendor, price, times, storage, names, codes and note.
					Rc.KVol = Rc.KVol + W.KeyVolume;
					if (settings.UseSameOrder == 1 || (settings.UseSameOrder == 2 && Database.ExistsSQL(" select CODE from " + AppStartup.SlipTbl + " where CODE= " + Database.QuoteValue(Rc.Code) + " and BUMO= " + Database.QuoteValue(Rc.Bumo) + "and NDATE=" + Database.QuoteValue(Rc.NDate) + " and LINKSLIP = 0 and " + Database.IsNull("DDATE")))) //同一発注の場合は合計する
					{
						Rc.CVol = Rc.CVol + W.CaseVolume;
					}
					else
					{
						Rc.CVol = Rc.KVol;
						Rc.Vendor = W.Vendor;
						Rc.Price = W.Price;
						Rc.DTime = W.DTime;
						Rc.STime = W.STime;
						Rc.Hokan = W.Hokan;
						Rc.DesName = W.DesName;
						Rc.VCode = W.VCode;
						Rc.JCode = W.JCode; //工程番号引継
						Rc.Note = W.Note; //備考引継
					}
					Rc.Ema = 1;
					Rc.POrder = "";
					Rc.PEda = 0;
					Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + W.DetailId.ToString());
					return;
				}
				else
				{
					// Earlier date: W's row keeps the remainder only while it exceeds
					// settings.Gosa. With W.KVOL=5, Rc.KVol=-3 and Gosa=0, 2 > 0 so KVOL and CVOL
					// drop by 3; with W.KVOL=3 the row is deleted.
					if (W.KeyVolume + Rc.KVol > settings.Gosa)
					{
						Database.ExeSQL("update " + AppStartup.DenpTbl + " set KVOL=KVOL+" + Database.ParenthesizeNumber(Rc.KVol) + ",CVOL=CVOL+" + Database.ParenthesizeNumber(Rc.KVol) + Database.SetInputDate() + " where DID=" + W.DetailId.ToString());
					}
					else
					{
						Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + W.DetailId.ToString());
					}
					// Rc now carries the offset amount as its own quantity (3 in the example) and
					// moves to W's dates.
					Rc.KVol = -Rc.KVol;
					Rc.CVol = Rc.KVol;

					// Without a pattern, YDate is shifted from the old to the new date before
					// NDate changes; with one it is recomputed afterwards from the new dates and
					// DKaku.
					string ppp = Database.GetDenpPattern(Rc.Vendor);
					if (TextExtensions.isNull(ppp))
					{
						Rc.YDate = Ui.IdouDate(Rc.NDate, W.NDate, Rc.YDate, Rc.Bumo, 2);
					}

					// The old NDate is recorded in SysNote before being overwritten, only when
					// PSumi is set.
					if (TextExtensions.isNotNull(Rc.PSumi))
					{
						Rc.SysNote = Ui.CutStr(Rc.SysNote + MessageTranslator.TransMsg(16160) + Ui.ShowDateFormat(Rc.NDate), 1000);
					}
					Rc.NDate = W.NDate;
					Rc.PDate = W.PDate;
					if (TextExtensions.isNotNull(ppp))
					{
						Rc.YDate = Ui.CalcYDate(Rc.PDate, Rc.NDate, ppp, DKaku, Database.GetCaleNo(Rc.Bumo));
					}
					
					// 13 replaces 3 when dTJituMForCont equals the new quantity and PSumi is
					// empty.
					Rc.Ema = 3; //変更済
					if (dTJituMForCont == Rc.KVol && TextExtensions.isNull(Rc.PSumi)) { //加工済みだったら二重きりあげフラグはやめておかう
						Rc.Ema = 13;
						//二重切り上げ用の訂正マーク
					}
				}
			}
			else if (W.GetSQLw("Select DID,KVOL from " + AppStartup.DenpTbl + " where CODE=" + Database.QuoteValue(Rc.Code) + " and BUMO=" + Database.QuoteValue(Rc.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(Rc.NextBumo) + " and NDATE=" + Database.QuoteValue(Rc.NDate) + " and KVOL<" + Database.ParenthesizeNumber(-Rc.KVol) + " and EMA=1 Order by KVOL,VENDOR"))
			{
				// Same-date rows smaller than the reduction, smallest first: Rc.KVol=-5 and
				// W.KVOL=2 give Rc.KVol=-3 and CVol=2, and W's row is deleted.
				Rc.KVol = Rc.KVol + W.KeyVolume;
				Rc.CVol = W.KeyVolume;
				Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + W.DetailId.ToString());
			}
		}
	}
}
