/*
 * Turns per-day shortages and parent requirements into offset, spread day arrays, and keeps
 * part-code changes in step with them. Oiage pushes each day's shortage back by the item's lead
 * time. OiageJibunKouki_MakeHiki nets parent requirement against supply and places each child
 * volume earlier by expiry and kouki days. WriteHikiDataMemory stores the result in seik memory or
 * BufferThree. ResolveChangeDate finds when a code change takes effect, and ApplyChangeGroups
 * removes and re-adds child requirements through AdjustRequirementsForPart, then reruns MainLoop.
 * All loops index day arrays from TodayPoint to a last day. MakeHiki sets the shared
 * BumoCnRc.CaleN, and every later GetCDays call reads it.
 */
using System;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// クラス：MRP計算処理クラス
	/// </summary>
	public partial class MrpPlanner
	{
		/// <summary>
		/// 上げ納を作成する
		/// </summary>
		/// <param name="MainItemRc">主品レコード</param>
		/// <param name="SeikRc">現所要配列</param>
		/// <param name="OiageRc">作成する上げ納配列</param>
		/// <param name="MotoRc">作成する不足配列</param>
		/// <param name="NeedRc">現所要配列（前工程利用を含む）</param>
		/// <param name="HikiRc">現引当配列</param>
		/// <param name="jSusumiRc">現進め数配列</param>
		/// <param name="SonoRc">其の他進め数配列</param>
		/// <param name="mx">日配列の最終要素数（0の場合はDFMRP計算用）</param>
		public void Oiage(TItemMemoryRc MainItemRc, TSeikRc SeikRc, out TSeikRc OiageRc, out TSeikRc MotoRc, TSeikRc NeedRc, TSeikRc HikiRc, TSeikRc jSusumiRc, TSeikRc SonoRc, int mx)
		{
			// Both outputs are built with the caller's mx before a zero mx is replaced by
			// AppGlobals.Maxb, so the zero case builds them with argument 0 while the loop still
			// runs to Maxb.
			OiageRc = new TSeikRc(mx);
			MotoRc = new TSeikRc(mx);
			if (mx == 0)
			{
				mx = AppGlobals.Maxb;
			}
			int start = TodayPoint;
			int end = mx;
			for (int i = start; i <= end; i++)
			{
				// Net shortage per day is requirement plus allocation minus both in-progress
				// counts; for example need 10, allocated 5, susumi 8 and other 2 give 5.
				decimal shortage = NeedRc.PV[i] + HikiRc.PV[i] - jSusumiRc.PV[i] - SonoRc.PV[i];
				// Decimal equality ignores scale, so this zero with scale 1 equals decimal.Zero;
				// days with no shortage write nothing to either output.
				if (shortage != new decimal(0, 0, 0, false, 1)) {
					// MotoRc keeps every nonzero shortage on its own day, unshifted, while OiageRc
					// receives the lead-shifted copy.
					MotoRc.PV[i] = shortage;
					// A day whose calendar day value reaches this fixed threshold takes its whole
					// shortage on the same day, with no lead offset or spreading.
					if (Calendar.GetCDays(BumoCnRc.CaleN, i) >= new decimal(90000, 0, 0, false, 1)) {
						OiageRc.PV[i] = shortage;
					}
					else {
						decimal leadDays;
						// With no Lead2 the lead is just |Lead|.
						if (MainItemRc.Lead2 == decimal.Zero) {
							leadDays = Math.Abs(MainItemRc.Lead);
						}
						else {
							// With Lead2 set, the lead starts at Lead+Lead2 and drops by one while
							// the calendar offset from day i stays at or before the fixed period
							// plus one, but never below Lead; Lead 2 and Lead2 3 try 5, 4, 3 and
							// 2.
							int shift = 0;
							while (SeikRc.SelectKaku(MainItemRc.FixedPeriod) + 1 > Calendar.CaleOiageNr(i, MainItemRc.Lead + MainItemRc.Lead2 - new decimal(shift), BumoCnRc.CaleN, true) && new decimal(shift) < MainItemRc.Lead2)
							{
								shift++;
							}
							leadDays = Math.Abs(MainItemRc.Lead + MainItemRc.Lead2 - new decimal(shift));
						}
						int target;
						// A nonzero lead starts counting on the previous day, while a zero lead,
						// or day 1, keeps the same day.
						if (i > 1 && leadDays != decimal.Zero) {
							target = i - 1;
						}
						else {
							target = i;
						}
						// Walks back, subtracting each day's calendar days until the remaining
						// lead fits in one day; zero-day holidays are always passed over and day 1
						// is the floor. With lead 3 and one day each, it stops at i-3 with 1 left.
						while (target > 1 && (leadDays > Calendar.GetCDays(BumoCnRc.CaleN, target) || Calendar.GetCDays(BumoCnRc.CaleN, target) == decimal.Zero)) {
							leadDays -= Calendar.GetCDays(BumoCnRc.CaleN, target);
							target--;
						}
						decimal portion;
						// The landing day gets shortage × remaining lead / days of day i, rounded;
						// for example shortage 10, remaining lead 0.5 and day i worth 1 give 5. A
						// zero-day i or no lead puts the whole shortage there.
						if (Calendar.GetCDays(BumoCnRc.CaleN, i) != decimal.Zero && leadDays > decimal.Zero) {
							portion = Calendar.RoundVolume(Calendar.Waru0(shortage * leadDays, Calendar.GetCDays(BumoCnRc.CaleN, i)));
						}
						else {
							portion = shortage;
						}
						// Rounding or a lead larger than the day could exceed the shortage, so the
						// portion is capped at it.
						if (Math.Abs(portion) > Math.Abs(shortage)) {
							portion = shortage;
						}
						OiageRc.PV[target] = OiageRc.PV[target] + portion;
						decimal rest = shortage - portion;
						// The rest spreads forward day by day in proportion to each day's calendar
						// days against day i, each piece capped at what remains, until nothing is
						// left or mx is reached.
						while (rest != decimal.Zero && target < mx)
						{
							target++;
							if (target != i || target != mx) {
								portion = Calendar.RoundVolume(shortage * Calendar.GetCDays(BumoCnRc.CaleN, target) / Calendar.GetCDays(BumoCnRc.CaleN, i));
							}
							else {
								portion = rest;
							}
							if (Math.Abs(portion) > Math.Abs(rest)) {
								portion = rest;
							}
							OiageRc.PV[target] = OiageRc.PV[target] + portion;
							rest -= portion;
						}
						// A remainder still over the Gosa tolerance at the end of the horizon is
						// not placed anywhere; it is written to the journal with the day and item
						// code.
						if (Math.Abs(rest) > Options.Gosa) {
							WriteJrnl(true, 96, MessageTranslator.TransMsg(15448), new string[]
							{
								MessageTranslator.TransMsg(2518) + Calendar.Kakko(target.ToString()),
								MessageTranslator.TransMsg(1612),
								MainItemRc.Code,
								MessageTranslator.TransMsg(20149),
								Calendar.FloatToStrP(rest, MainItemRc.PDigits + 3)
							}, 2);
						}
					}
				}
			}
		}

		/// <summary>
		/// 自分の工程の子部品の引き当てデータを作成して、メモリに書き込む
		/// </summary>
		/// <param name="ItemRc">品番レコード</param>
		/// <param name="PrtsRc">展開部品レコード</param>
		/// <param name="SeikRc">主品現所要配列</param>
		/// <param name="KoHikiRc">子部品現引当配列</param>
		/// <param name="SusumiRc">子部品現進め数配列</param>
		/// <param name="ZenkRc">親部品現引当配列</param>
		/// <param name="dKouki">親部品の好機日数</param>
		/// <param name="dKouki2">子部品の加工余裕日数</param>
		/// <param name="KoDoFukusuu">親部品の同時購入回数</param>
		/// <param name="KoHikiLotS">親部品の最少引当数</param>
		public void OiageJibunKouki_MakeHiki(TItemMemoryRc ItemRc, TPrtsMemoryRc PrtsRc, TSeikRc SeikRc, ref TSeikRc KoHikiRc, TSeikRc SusumiRc, TSeikRc ZenkRc, decimal dKouki, decimal dKouki2, int KoDoFukusuu, decimal KoHikiLotS)
		{
			// The context bundles parent requirement, parent supply, the parts record and the
			// minimum allocation factor; BalanceShortages, CalcSiyouVolume and ConsumeStock used
			// below act on these fields.
			AllocationContext context = new AllocationContext();
			context.Request = SeikRc;
			context.Supply = ZenkRc;
			context.Memory = PrtsRc;
			context.Owner = this;
			context.Factor = KoHikiLotS;
			// Target holds the per-day net of request minus supply, and basePv the quantity that
			// later scales the unit kouki days.
			context.Target = new TSeikRc(0);
			TSeikRc basePv = new TSeikRc(0);
			TSeikRc shiftPv = new TSeikRc(0);
			context.StockPv = default(TSeikRc);
			context.BackStock = default(TSeikRc);
			// This sets the shared calendar number that every GetCDays call below, and Oiage,
			// reads, so it must come before them.
			BumoCnRc.CaleN = GetCaleNo(ItemRc.Code, "", "", context.Request.Bumo, "", context.Request.NextBumo, ItemRc.DoMultiple, 1, 0);
			int lastSusumi = 0;
			int startDay = TodayPoint;
			int maxb = AppGlobals.Maxb;
			// For each day this records the last nonzero susumi day, sets Target, and sets basePv
			// to the supply, or to the request when supply is zero. Request 10 with supply 4 gives
			// Target 6 and basePv 4.
			for (int i = startDay; i <= maxb; i++)
			{
				if (SusumiRc.PV[i] != decimal.Zero) {
					lastSusumi = i;
				}
				context.Target.PV[i] = context.Request.PV[i] - context.Supply.PV[i];
				if (context.Supply.PV[i] == decimal.Zero) {
					basePv.PV[i] = context.Request.PV[i];
				}
				else {
					basePv.PV[i] = context.Supply.PV[i];
				}
			}
			// When busy, balancing goes to the context. Otherwise the manual shift below runs only
			// if some susumi exists and MakeTokkyuuCancelDenp is off, and only up to the last
			// susumi day.
			Action balance = context.BalanceShortages;
			if (IsBusy) {
				balance();
			}
			else if (lastSusumi > 0 && !Options.MakeTokkyuuCancelDenp) {
				int day = TodayPoint;
				while (day <= lastSusumi)
				{
					// A day with a positive shift amount, susumi and nonzero Target pulls negative
					// shift amounts from later days within the fixed period. Target and shiftPv
					// move by the same amount, so their gap is kept.
					if (shiftPv.PV[day] > decimal.Zero && SusumiRc.PV[day] != decimal.Zero && context.Target.PV[day] != decimal.Zero) {
						decimal moving = shiftPv.PV[day];
						if (context.Target.PV[day] > decimal.Zero) {
							int next = day + 1;
							int limit = context.Request.SelectKaku(ItemRc.FixedPeriod);
							// Example: moving 5 meets a later -3, which is not larger than 5, so
							// Target on this day drops by 3 and the later day rises by 3, that
							// shift is zeroed, and 2 is still to move.
							for (int j = next; j <= limit; j++)
							{
								if (shiftPv.PV[j] < decimal.Zero) {
									if (Math.Abs(shiftPv.PV[j]) > moving) {
										context.Target.PV[day] = context.Target.PV[day] - moving;
										context.Target.PV[j] = context.Target.PV[j] + moving;
										shiftPv.PV[day] = shiftPv.PV[day] - moving;
										shiftPv.PV[j] = shiftPv.PV[j] + moving;
										moving = default(decimal);
										break;
									}
									context.Target.PV[day] = context.Target.PV[day] + shiftPv.PV[j];
									shiftPv.PV[day] = shiftPv.PV[day] + shiftPv.PV[j];
									moving += shiftPv.PV[j];
									context.Target.PV[j] = context.Target.PV[j] - shiftPv.PV[j];
									shiftPv.PV[j] = default(decimal);
									if (moving == decimal.Zero) {
										break;
									}
								}
							}
						}
						// If nothing was moved, the mode is not UkemiFMRP, and the day is still
						// negative, positive Target is drawn from earlier days back to TodayPoint,
						// the nearest first, until the amount is covered.
						if (moving != decimal.Zero && !UkemiFMRP && moving == shiftPv.PV[day] && context.Target.PV[day] < decimal.Zero) {
							int prev = day - 1;
							while (prev >= TodayPoint)
							{
								if (context.Target.PV[prev] > decimal.Zero) {
									if (context.Target.PV[prev] >= moving) {
										context.Target.PV[prev] = context.Target.PV[prev] - moving;
										context.Target.PV[day] = context.Target.PV[day] + moving;
										moving = default(decimal);
										break;
									}
									context.Target.PV[day] = context.Target.PV[day] + context.Target.PV[prev];
									moving -= context.Target.PV[prev];
									context.Target.PV[prev] = default(decimal);
								}
								prev--;
							}
						}
					}
					else if (context.Target.PV[day] > decimal.Zero) {
						int next = day + 1;
						int limit = context.Request.SelectKaku(ItemRc.FixedPeriod);
						for (int k = next; k <= limit; k++)
						{
							if (context.Target.PV[k] < decimal.Zero && SusumiRc.PV[k] > decimal.Zero) {
								if (Math.Abs(context.Target.PV[day]) >= SusumiRc.PV[k]) {
									SusumiRc.PV[k] = default(decimal);
								}
								else {
									context.Target.PV[day] = default(decimal);
									SusumiRc.PV[k] = SusumiRc.PV[k] - context.Target.PV[day];
									context.Target.PV[k] = context.Target.PV[k] + SusumiRc.PV[k];
								}
							}
						}
					}
					day++;
				}
			}
			// The stock arrays are cleared, then filled only on negative Target days found below.
			context.StockPv.Clear(0);
			context.BackStock.Clear(0);
			int startDay2 = TodayPoint;
			int maxb2 = AppGlobals.Maxb;
			for (int l = startDay2; l <= maxb2; l++)
			{
				string date = Calendar.GetDate(l);
				// Unless SearchPrtsByNDate is set, the structure validity check uses the day's
				// date moved by the expiry-based kouki.
				if (context.Target.PV[l] != decimal.Zero && !Options.SearchPrtsByNDate) {
					decimal kouki = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, context.Target.PV[l]);
					date = Calendar.OiageDate(date, kouki, database.GetCaleNo(ItemRc.Bumo));
				}
				// For a nonzero day with a valid structure, the scan finds the first day from here
				// with negative Target and loads the summed TJITU of open slips for the parent
				// code due that date, joined to allocations for the child code.
				if (context.Target.PV[l] != decimal.Zero && database.OyakYuukMemory(date, context.Memory)) {
					int negativeDay = l;
					while (negativeDay <= AppGlobals.Maxb && context.Target.PV[negativeDay] >= decimal.Zero)
					{
						negativeDay++;
					}
					if (negativeDay <= AppGlobals.Maxb && context.Target.PV[negativeDay] < decimal.Zero) {
						context.StockPv.PV[negativeDay] = database.GetDcm(string.Concat(new string[]
						{
							"select sum(h.TJITU) from ",
							AppStartup.HikiTbl,
							" h,",
							AppStartup.SlipTbl,
							" s where s.LINKSLIP<>1 and s.CODE=",
							database.QuoteValue(context.Memory.Code),
							" and s.NDATE=",
							database.QuoteValue(Calendar.GetDate(negativeDay)),
							" and h.PORDER=s.PORDER and h.PEDA=s.PEDA and s.KBAN=0 and s.KVOL<> s.TJITU and h.CODE=",
							database.QuoteValue(context.Memory.KCode)
						}));
						// BackStock keeps a copy of the same queried quantity per day.
						context.BackStock.PV[negativeDay] = context.StockPv.PV[negativeDay];
					}
				}
			}
			Func<decimal, decimal, decimal, string, decimal> calcVolume = context.CalcSiyouVolume;
			Func<decimal, int, decimal> consume = context.ConsumeStock;
			// When every offset (both expiry periods, both kouki arguments and the unit kouki) is
			// zero, each day's volume is added on its own day with no spreading.
			if (ItemRc.ExpiryPeriod + ItemRc.ExpiryPeriod2 + dKouki + dKouki2 == new decimal(0, 0, 0, false, 1) && ItemRc.TaniKouki == new decimal(0, 0, 0, false, 1)) {
				int startDay3 = TodayPoint;
				int maxb3 = AppGlobals.Maxb;
				for (int m = startDay3; m <= maxb3; m++)
				{
					string pdate = Calendar.GetDate(m);
					if (context.Target.PV[m] != decimal.Zero && database.OyakYuukMemory(pdate, context.Memory)) {
						// The volume comes from the day's Target, request, supply and unshifted
						// date. When not busy, it is first reduced through ConsumeStock for that
						// day.
						decimal volume = calcVolume(context.Target.PV[m], context.Request.PV[m], context.Supply.PV[m], pdate);
						if (!IsBusy) {
							volume = consume(volume, m);
						}
						KoHikiRc.PV[m] = KoHikiRc.PV[m] + volume;
					}
				}
			}
			else {
				int startDay4 = TodayPoint;
				int maxb4 = AppGlobals.Maxb;
				for (int n = startDay4; n <= maxb4; n++)
				{
					string date = Calendar.GetDate(n);
					string pdate = date;
					// The shifted date is used only for the validity check; the volume still uses
					// the unshifted pdate.
					if (context.Target.PV[n] != new decimal(0, 0, 0, false, 1) && !Options.SearchPrtsByNDate) {
						decimal kouki = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, context.Target.PV[n]);
						date = Calendar.OiageDate(date, kouki, database.GetCaleNo(ItemRc.Bumo));
					}
					if (context.Target.PV[n] != new decimal(0, 0, 0, false, 1) && database.OyakYuukMemory(date, context.Memory)) {
						decimal volume = calcVolume(context.Target.PV[n], context.Request.PV[n], context.Supply.PV[n], pdate);
						if (!IsBusy) {
							volume = consume(volume, n);
						}
						// Days at or above the calendar threshold take the whole volume in place,
						// as in Oiage.
						if (Calendar.GetCDays(BumoCnRc.CaleN, n) >= new decimal(90000, 0, 0, false, 1)) {
							KoHikiRc.PV[n] = KoHikiRc.PV[n] + volume;
						}
						else {
							int target = n - 1;
							// Unit kouki days scale with the day's base quantity, so TaniKouki 0.1
							// and basePv 20 give 2. The result is rounded by OrgF45 when
							// KuriageTaniKouki is set.
							decimal taniDays = ItemRc.TaniKouki * basePv.PV[n];
							if (Options.KuriageTaniKouki) {
								taniDays = Calendar.OrgF45(taniDays, 0, 1);
							}
							decimal portion;
							// A negative volume with a second expiry or kouki period is returned
							// on the PDATE of an existing allocation row. The row is matched first
							// by the exact KVOL computed from supply, then by any row for this
							// NDATE.
							if (volume < decimal.Zero && ItemRc.ExpiryPeriod2 + dKouki2 > decimal.Zero) {
								string pdateStr = database.GetStr(string.Concat(new string[]
								{
									"select PDATE from ",
									AppStartup.HikiTbl,
									" where CODE=",
									database.QuoteValue(KoHikiRc.Code),
									" and OYACODE=",
									database.QuoteValue(context.Request.Code),
									" and BUMO=",
									database.QuoteValue(KoHikiRc.Bumo),
									" and NEXTBUMO=",
									database.QuoteValue(KoHikiRc.NextBumo),
									" and NDATE=",
									database.QuoteValue(Calendar.GetDate(n)),
									" and KVOL=",
									database.ParenthesizeNumber(database.SiyouVolFmrpMemory(context.Supply.PV[n], context.Memory, context.Factor, 1))
								}));
								if (TextExtensions.isNull(pdateStr)) {
									pdateStr = database.GetStr(string.Concat(new string[]
									{
										"select PDATE from ",
										AppStartup.HikiTbl,
										" where CODE=",
										database.QuoteValue(KoHikiRc.Code),
										" and OYACODE=",
										database.QuoteValue(context.Request.Code),
										" and BUMO=",
										database.QuoteValue(KoHikiRc.Bumo),
										" and NEXTBUMO=",
										database.QuoteValue(KoHikiRc.NextBumo),
										" and NDATE=",
										database.QuoteValue(Calendar.GetDate(n))
									}));
								}
								if (TextExtensions.isNotNull(pdateStr)) {
									// When such a date is found, the whole volume goes to its day
									// index and nothing is spread.
									target = Calendar.CaleFindNr(pdateStr, 0, out bool flag);
									portion = volume;
								}
								else {
									decimal days;
									// Days past the fixed period use the full offset including the
									// second expiry and dKouki2, while days within it use only
									// ExpiryPeriod, dKouki and unit days; ExpiryPeriod 2, dKouki 1
									// and no unit days give 3.
									if (context.Request.SelectKaku(ItemRc.FixedPeriod) < n) {
										days = ItemRc.ExpiryPeriod + ItemRc.ExpiryPeriod2 + dKouki + dKouki2 + taniDays;
									}
									else {
										days = ItemRc.ExpiryPeriod + dKouki + taniDays;
									}
									// Walks back from the previous day, subtracting calendar days,
									// but never past TodayPoint.
									while (target > TodayPoint && days > Calendar.GetCDays(BumoCnRc.CaleN, target))
									{
										days -= Calendar.GetCDays(BumoCnRc.CaleN, target);
										target--;
									}
									// Landing on or before today on a zero day moves the target to
									// TodayPoint and sets the offset to day n's full days, so the
									// whole volume falls on today.
									if (target <= TodayPoint && (Calendar.GetCDays(BumoCnRc.CaleN, target) == new decimal(0, 0, 0, false, 1) || target < TodayPoint)) {
										if (target < n) {
											target = TodayPoint;
											days = Calendar.GetCDays(BumoCnRc.CaleN, n);
										}
									}
									if (Calendar.GetCDays(BumoCnRc.CaleN, n) != decimal.Zero) {
										// Unlike Oiage, this proportional portion is not rounded,
										// and a zero-day n takes the whole volume.
										portion = volume * days / Calendar.GetCDays(BumoCnRc.CaleN, n);
									}
									else {
										portion = volume;
									}
									if (Math.Abs(portion) > Math.Abs(volume)) {
										portion = volume;
									}
								}
							}
							else {
								// Same offset walk and proportion as the branch above, for
								// positive volumes or items with no second period.
								decimal days;
								if (context.Request.SelectKaku(ItemRc.FixedPeriod) < n) {
									days = ItemRc.ExpiryPeriod + ItemRc.ExpiryPeriod2 + dKouki + dKouki2 + taniDays;
								}
								else {
									days = ItemRc.ExpiryPeriod + dKouki + taniDays;
								}
								while (target > TodayPoint && days > Calendar.GetCDays(BumoCnRc.CaleN, target))
								{
									days -= Calendar.GetCDays(BumoCnRc.CaleN, target);
									target--;
								}
								if (target <= TodayPoint && (Calendar.GetCDays(BumoCnRc.CaleN, target) == new decimal(0, 0, 0, false, 1) || target < TodayPoint)) {
									if (target < n) {
										target = TodayPoint;
										days = Calendar.GetCDays(BumoCnRc.CaleN, n);
									}
								}
								if (Calendar.GetCDays(BumoCnRc.CaleN, n) != decimal.Zero) {
									portion = volume * days / Calendar.GetCDays(BumoCnRc.CaleN, n);
								}
								else {
									portion = volume;
								}
								if (Math.Abs(portion) > Math.Abs(volume)) {
									portion = volume;
								}
							}
							// The portion lands on the target day and the rest spreads forward by
							// each day's share of day n, unrounded, up to Maxb.
							KoHikiRc.PV[target] = KoHikiRc.PV[target] + portion;
							decimal rest = volume - portion;
							while (rest != decimal.Zero && target < AppGlobals.Maxb)
							{
								target++;
								if (target != n || target != AppGlobals.Maxb) {
									portion = volume * Calendar.GetCDays(BumoCnRc.CaleN, target) / Calendar.GetCDays(BumoCnRc.CaleN, n);
								}
								else {
									portion = rest;
								}
								if (Math.Abs(portion) > Math.Abs(rest)) {
									portion = rest;
								}
								KoHikiRc.PV[target] = KoHikiRc.PV[target] + portion;
								rest -= portion;
							}
							// Any rest over Gosa left at Maxb is journaled with the day and item
							// code, not placed.
							if (Math.Abs(rest) > Options.Gosa) {
								WriteJrnl(true, 95, MessageTranslator.TransMsg(15451), new string[]
								{
									MessageTranslator.TransMsg(2518) + Calendar.Kakko(target.ToString()),
									MessageTranslator.TransMsg(1612),
									ItemRc.Code,
									MessageTranslator.TransMsg(20138),
									Calendar.FloatToStrP(rest, ItemRc.PDigits + 3)
								}, 2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 子部品所要量を引き当て配列に書き込む
		/// </summary>
		/// <param name="KoHikiRc">子部品現引当配列</param>
		/// <param name="kCode">子部品コード</param>
		/// <param name="kBumo">子部品工程</param>
		/// <param name="kNextBumo">次工程</param>
		/// <param name="dFixLevel">確定レベル</param>
		/// <returns>0</returns>
		public int WriteHikiDataMemory(TSeikRc KoHikiRc, string kCode, string kBumo, string kNextBumo, int dFixLevel)
		{
			// Process and next process are always overwritten from the arguments before storing.
			KoHikiRc.Bumo = kBumo;
			KoHikiRc.NextBumo = kNextBumo;
			// An empty code marks a new array. It gets the child code and allocation kind 6, then
			// goes to seik memory when that is loaded, or is inserted into BufferThree.
			if (TextExtensions.isNull(KoHikiRc.Code)) {
				KoHikiRc.Code = kCode;
				KoHikiRc.SKubu = 6;//引当
				if (AppGlobals.GottenMemorySeik) {
					memoryStore.SeikMemory.PutSeikMemory(KoHikiRc);
				}
				else {
					BufferThree.Insert(KoHikiRc);
				}
			}
			else if (AppGlobals.GottenMemorySeik) {
				memoryStore.SeikMemory.PutSeikMemory(KoHikiRc);
			}
			else if (BufferThree.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + database.QuoteValue(KoHikiRc.Code) + " and BUMO=" + database.QuoteValue(KoHikiRc.Bumo) + " and NEXTBUMO=" + database.QuoteValue(KoHikiRc.NextBumo) + " and SKUBU=" + KoHikiRc.SKubu.ToString(), false, default(bool?))) {
				BufferThree.Put(KoHikiRc, 0);
			}
			else {
				BufferThree.Insert(KoHikiRc);
			}
			return 0;
		}

		/// <summary>
		/// 進め数配列をメモリに書き込む
		/// </summary>
		/// <param name="SusumiRc">進め数配列</param>
		public void WriteSusumi(TSeikRc SusumiRc)
		{
			memoryStore.SeikMemory.PutSeikMemory(SusumiRc);
		}

		/// <summary>
		/// Returns the day index on which a code change takes effect. That is the first day the
		/// projected stock balance drops below the Gosa tolerance, delayed past the last planned
		/// supply when a new code exists, or the fixed CDate when Fixed is 1. An SDate not found on
		/// the calendar returns Maxb+1.
		/// </summary>
		private int ResolveChangeDate(TItemMemoryRc itemRc, ref CodeChangeRecord changeRc, TSeikRc seikRc, TSeikRc supplyRc, TSeikRc keepRc, TSeikRc needRc, TSeikRc prevProcessRc, TSeikRc inProcessRc, TSeikRc lineInProcessRc, decimal stock)
		{
			int day, readyDay, startDay;
			// The balance starts from stock above the minimum stock.
			decimal balance = stock - itemRc.MinZaik;
			if (TextExtensions.isNotNull(changeRc.SDate)) {
				bool flag;
				startDay = Calendar.CaleFindNr(changeRc.SDate, -1, out flag);
				if (!flag) {
					return AppGlobals.Maxb + 1;
				}
				startDay = Calendar.Large(startDay, TodayPoint);
			}
			else {
				startDay = TodayPoint;
			}
			day = startDay;
			// Each day adds supply and subtracts previous-process, required and kept quantities
			// less both in-process counts. The loop stops on the first day the balance reaches
			// -Gosa or lower: balance 10 with need 4 a day stops on the third day at -2.
			while (balance > -Options.Gosa && day <= AppGlobals.Maxb) {
				balance = balance + supplyRc.PV[day] - (prevProcessRc.PV[day] + needRc.PV[day] + keepRc.PV[day] - inProcessRc.PV[day] - lineInProcessRc.PV[day]);
				if (balance > -Options.Gosa) {
					if (day <= AppGlobals.Maxb) {
						day++;
					}
					else {
						return -1;
					}
				}
			}
			// With a new code, the day is pushed to at least the last positive-supply day within
			// the fixed period plus ceil(Lead) plus 1; supply on day 5 with Lead 1.5 gives 8.
			if (TextExtensions.isNotNull(changeRc.NewCode)) {
				readyDay = startDay;
				int lastDay = seikRc.SelectKaku(itemRc.FixedPeriod);
				for (int i = startDay; i <= lastDay; i++) {
					if (supplyRc.PV[i] > new decimal(0, 0, 0, false, 0)) {
						readyDay = i + (int)Math.Ceiling(itemRc.Lead) + 1;
					}
				}
				day = Calendar.Large(day, readyDay);
			}
			// A fixed change keeps its CDate. If that date is later than the computed day, this is
			// journaled before the CDate's index is returned.
			if (changeRc.Fixed == 1) {
				if (TextExtensions.isNotNull(changeRc.CDate) && string.Compare(changeRc.CDate, Calendar.GetDate(day)) > 0 && TextExtensions.isNotNull(Calendar.GetDate(day))) {
					WriteJrnl(true, 54, MessageTranslator.TransMsg(29955), new string[]
					{
						MessageTranslator.TransMsg(18678),
						MessageTranslator.TransMsg(1612),
						itemRc.Code,
						MessageTranslator.TransMsg(20151),
						Calendar.GetDate(day),
						MessageTranslator.TransMsg(21135),
						changeRc.CDate
					}, 2);
				}
				bool flag2;
				day = Calendar.CaleFindNr(changeRc.CDate, -1, out flag2);
			}
			else {
				// Otherwise the computed date becomes CDate, except that a Fixed 3 record keeps
				// its earlier CDate. Setting both old and new groups marks the change FIXED=3, and
				// the change table and change memory are updated.
				string date = Calendar.GetDate(day);
				if (changeRc.Fixed == 3 && TextExtensions.isNotNull(changeRc.CDate) && string.Compare(date, changeRc.CDate) > 0) {
					date = changeRc.CDate;
				}
				changeRc.CDate = date;
				string text = "";
				if (TextExtensions.isNotNull(changeRc.OldGrp) && TextExtensions.isNotNull(changeRc.NewGrp)) {
					text = ",FIXED=3";
					changeRc.Fixed = 3;
				}
				database.ExeSQL(string.Concat(new string[]
				{
					"update ",
					AppStartup.ChngTbl,
					" set CDATE=",
					database.QuoteValue(changeRc.CDate),
					text,
					database.SetInputDate(false),
					" where CODE=",
					database.QuoteValue(changeRc.Code),
					" and BUMO=",
					database.QuoteValue(changeRc.Bumo),
					" and NEXTBUMO=",
					database.QuoteValue(changeRc.NextBumo)
				}));
				memoryStore.ChngMemory.PutChngMemory(changeRc, itemRc.DoMultiple);
			}
			return day;
		}

		/// <summary>
		/// For parent code prtsRc.Code, adds usage × sign to the child's allocation array (kind 6)
		/// for each child day, taken from each parent requirement row (kind 0). A sign of -1
		/// removes the requirement and +1 adds it back.
		/// </summary>
		private void AdjustRequirementsForPart(TPrtsMemoryRc prtsRc, ChangeGroup group, int sign)
		{
			TSeikRc seikRc = default;
			// The seik memory cursor is saved here and restored at the end, because the scan moves
			// it.
			memoryStore.SeikMemory.SaveCurrent2();
			if (memoryStore.SeikMemory.FilterSeikMemory2(prtsRc.Code)) {
				new PrtsTable();
				SlipTable slip = new SlipTable();
				bool flag;
				int payloadIndex = Calendar.CaleFindNr(group.Hokan, 0, out flag);
				int lastIndex = AppGlobals.Maxb;
				int oyaIndex;
				int pointIndex = 0;
				TItemMemoryRc itemRc = default(TItemMemoryRc);
				KeyCount key = default(KeyCount);
				key.Name = prtsRc.Code;
				do {
					TSeikRc all = memoryStore.SeikMemory.All2;
					if (all.SKubu == 0) {
						// When Seq differs from Kubu, the day range ends one past the row's SKaku
						// instead of at Maxb.
						if (group.Seq != group.Kubu) {
							lastIndex = all.SKaku + 1;
						}
						database.GetItemRc(all.Code, all.Bumo, ref itemRc, "", true);
						int caleNo = database.GetCaleNo(itemRc.Bumo);
						seikRc.Code = prtsRc.KCode;
						seikRc.Bumo = database.GetBumoItemRcFromOyaBumo(prtsRc.KCode, all.Bumo, out TItemMemoryRc itemRc2);
						seikRc.NextBumo = database.GetNextBumo(prtsRc.KCode, prtsRc.Code, itemRc2.DoMultiple);
						int caleNo2 = database.GetCaleNo(seikRc.Bumo);
						// When the child allocation array is missing and NoKanri is not 9, the run
						// stops through Err.Exit.
						bool seikMemoryInLoop = memoryStore.SeikMemory.GetSeikMemoryInLoop0(seikRc.Code, seikRc.Bumo, seikRc.NextBumo, 6, out seikRc);
						if (seikMemoryInLoop || itemRc2.NoKanri == 9) {
							if (!seikMemoryInLoop) {
								seikRc.Code = prtsRc.KCode;
								seikRc.Bumo = database.GetBumoItemRcFromOyaBumo(prtsRc.KCode, all.Bumo, out itemRc2);
								seikRc.NextBumo = database.GetNextBumo(prtsRc.KCode, prtsRc.Code, itemRc2.DoMultiple);
							}
							bool reachedEnd = false;
							for (int i = payloadIndex; i <= lastIndex; i++) {
								bool skip = false;
								oyaIndex = i - 1;
								// For each child day, this searches forward for the parent day
								// whose kouki offset reaches that child day. A zero child day is
								// skipped, one zero parent day is stepped over, and reaching the
								// last index ends the whole range.
								do {
									if (Calendar.GetCDays(caleNo2, i) == decimal.Zero) {
										skip = true;
										break;
									}
									oyaIndex++;
									if (Calendar.GetCDays(caleNo, oyaIndex) == decimal.Zero) {
										oyaIndex++;
									}
									if (oyaIndex >= lastIndex) {
										reachedEnd = true;
										break;
									}
									pointIndex = Calendar.CaleOiageNr(oyaIndex, Calendar.CalcKouki(itemRc.ExpiryPeriod, itemRc.ExpiryPeriod2, itemRc.TaniKouki, all.PV[oyaIndex]), caleNo, true);
								}
								while (pointIndex < i);
								if (reachedEnd) {
									break;
								}
								key.Level = oyaIndex;
								// OyaRecords holds parent days already refused for this parent
								// code, so they are never adjusted again.
								if (!skip && all.PV[oyaIndex] > decimal.Zero && !OyaRecords.Contains(key)) {
									// When removing, a day is skipped, remembered and journaled if
									// slips issued on the child date for the parent, due on or
									// after the parent date, already carry actuals or picked
									// quantities.
									if (sign < 0) {
										string date = Calendar.GetDate(i);
										string date2 = Calendar.GetDate(oyaIndex);
										if (slip.GetSQL("select s.CODE,s.PORDER,s.PEDA,s.TJITU,s.TJITUM,sum(h.PICKVOL) as PICKVOL \r\nfrom " + AppStartup.SlipTbl + " s left join " + AppStartup.HikiTbl + " h on h.PORDER=s.PORDER and h.PEDA=s.PEDA \r\nwhere s.CODE=" + database.QuoteValue(prtsRc.Code) + " and s.NDATE>=" + database.QuoteValue(date2) + " and s.PDATE=" + database.QuoteValue(date) + "\r\ngroup by s.CODE,s.PORDER,s.PEDA,s.TJITU,s.TJITUM", false, default(bool?))) {
											if (slip.ActualQuantity > decimal.Zero || slip.ActualQuantityM > decimal.Zero || slip.PickVol > decimal.Zero) {
												skip = true;
												KeyCount record = default(KeyCount);
												record.Name = prtsRc.Code;
												record.Level = oyaIndex;
												OyaRecords.Add(record);
												if (slip.ActualQuantity != decimal.Zero || slip.ActualQuantityM != decimal.Zero) {
													WriteJrnl(false, 43, MessageTranslator.TransMsg(37720), new string[]
													{
														MessageTranslator.TransMsg(36407),
														slip.Code,
														MessageTranslator.TransMsg(37721),
														itemRc.Name,
														MessageTranslator.TransMsg(352),
														slip.POrder,
														MessageTranslator.TransMsg(56),
														slip.ProcessBranch.ToString()
													}, 1);
												}
												else {
													WriteJrnl(false, 42, MessageTranslator.TransMsg(37722), new string[]
													{
														MessageTranslator.TransMsg(36407),
														slip.Code,
														MessageTranslator.TransMsg(37721),
														itemRc.Name,
														MessageTranslator.TransMsg(352),
														slip.POrder,
														MessageTranslator.TransMsg(56),
														slip.ProcessBranch.ToString()
													}, 1);
												}
											}
										}
									}
									if (!skip) {
										seikRc.PV[i] = seikRc.PV[i] + database.SiyouVolMemory(all.PV[oyaIndex], prtsRc, itemRc2.Furyou, itemRc2.HikiLotS) * new decimal(sign);
									}
								}
							}
							// An existing array is written back to memory. A new one is passed
							// down through PropagateHikiToChildren with empty extra arrays.
							if (seikMemoryInLoop) {
								memoryStore.SeikMemory.PutSeikMemory(seikRc);
							}
							else {
								PropagateHikiToChildren(itemRc2, seikRc, new TSeikRc(0), new TSeikRc(0));
							}
						}
						else {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(37723));
						}
					}
				}
				while (memoryStore.SeikMemory.NextSeikMemory2());
			}
			memoryStore.SeikMemory.RestorCurrent2();
		}

		/// <summary>
		/// Applies the pending change groups for one kubu. Parts in the group's Code2 change group
		/// lose their child requirements, and parts in its Bumo2 group gain them. Each affected
		/// child code and label is collected once, journaled, and replanned through MainLoop. When
		/// IsReady, the run only reports, sets status 987 and returns.
		/// </summary>
		private void ApplyChangeGroups(int level, int kubu, TItemMemoryRc itemRc, ref int status, int oyak)
		{
			if (EasyMRP) {
				return;
			}
			if (PendingItems.Count == 0) {
				return;
			}
			if (IsReady) {
				WriteToEditor(MessageTranslator.TransMsg(38004));
				status = 987;
				return;
			}
			PrtsTable prts = new PrtsTable();
			CodePair pair = default(CodePair);
			List<CodePair> list = new List<CodePair>();
			foreach (ChangeGroup group in PendingItems) {
				if (group.Kubu == kubu) {
					if (prts.GetSQL("select " + PrtsTable.SelectStr + "  from " + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " h where p.CHGGRP=" + database.QuoteValue(group.Code2) + " and h.CODE=p.KCODE and h.OYAK=" + oyak.ToString(), false, default(bool?))) {
						do {
							AdjustRequirementsForPart(prts.AllMemory(), group, -1);
							pair.Key = prts.KCode;
							pair.Value = "～ " + group.NextBumo2 + MessageTranslator.TransMsg(37726);
							if (!list.Contains(pair)) {
								list.Add(pair);
							}
						}
						while(prts.Next());
					}
					if (prts.GetSQL("select " + PrtsTable.SelectStr + " from " + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " h where p.CHGGRP=" + database.QuoteValue(group.Bumo2) + " and h.CODE=p.KCODE and h.OYAK=" + oyak.ToString(), false, default(bool?))) {
						do {
							AdjustRequirementsForPart(prts.AllMemory(), group, 1);
							pair.Key = prts.KCode;
							pair.Value = group.Hokan + MessageTranslator.TransMsg(37727);
							if (!list.Contains(pair)) {
								list.Add(pair);
							}
						}
						while(prts.Next());
					}
				}
			}
			// The journal array holds the header message in slot 0 and one line per child after
			// it.
			string[] array = new string[list.Count + 1];
			array[0] = MessageTranslator.TransMsg(37728);
			int index = 1;
			foreach (CodePair entry in list) {
				array[index] = entry.Key + " " + database.GetName(entry.Key) + "  " + entry.Value;
				index++;
			}
			if (list.Count > 0) {
				WriteJrnl(false, 0, MessageTranslator.TransMsg(37729), array, -1);
			}
			foreach (CodePair entry in list) {
				MainLoop(level, itemRc, ref status, entry.Key);
			}
			// Walking backwards lets RemoveAt drop this kubu's groups without skipping the items
			// that follow.
			for (int i = PendingItems.Count - 1; i >= 0; i--) {
				if (PendingItems[i].Kubu == kubu) {
					PendingItems.RemoveAt(i);
				}
			}
		}
	}
}
