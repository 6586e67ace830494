/*
 * Provides the calendar arithmetic that moves dates by working-day amounts, plus a scripted or
 * interactive single-field input dialog. Dates map to integer points: GetDate and SetDate read the
 * WideCale string array, and GetCDays reads per-calendar day values from WideCaleTableOne. Both
 * add AppGlobals.SaCaleP to the point, and NewWideCaleCDays must run first to allocate these
 * arrays. The IdouNissuu family measures a signed working distance between two dates, where a
 * positive value means the new date is earlier. The IdouDate family applies such a distance to
 * HajimeDate through CaleOiage. When a date is outside the calendar, they fall back to plain
 * calendar-day shifts with NidssuuSa and CalcYYMMDD.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;

namespace AlneNix
{
	public partial class AppUtilities
	{
		/// <summary>
		/// Lock-free subscription: the loop reads the current delegate and builds the combined one.
		/// CompareExchange installs it only if the field still holds what was read; otherwise it
		/// retries with the newer value, so concurrent subscribers are not lost.
		/// </summary>
		public event InputQueryCloseEvent CloseInputQuery
		{
			add
			{
				var x1 = inputQueryCloseHandler;
				InputQueryCloseEvent x2;
				do
				{
					x2 = x1;
					InputQueryCloseEvent x3 = (InputQueryCloseEvent)Delegate.Combine(x2, value);
					x1 = System.Threading.Interlocked.CompareExchange(ref inputQueryCloseHandler, x3, x2);
				} while ((x1 != x2));
			}
			remove
			{
				var x1 = inputQueryCloseHandler;
				InputQueryCloseEvent x2;
				do
				{
					x2 = x1;
					InputQueryCloseEvent x3 = (InputQueryCloseEvent)Delegate.Remove(x2, value);
					x1 = System.Threading.Interlocked.CompareExchange(ref inputQueryCloseHandler, x3, x2);
				} while ((x1 != x2));
			}
		}
		/// <summary>
		/// Invokes every subscriber with the closing form, and does nothing when nobody has
		/// subscribed.
		/// </summary>
		public void CallCloseInputQuery(InputQueryForm inq) { if (inputQueryCloseHandler != null) inputQueryCloseHandler(inq); }

		#region 日付計算

		/// <summary>
		/// JPから正負のoiage日を捌けたJPを返す
		/// 稼働日基準で繰り込む
		/// oiage==0ならGyakuで逆向きに稼働日を探す
		/// </summary>
		public int CaleOiage(int moto, decimal oiage, int cn, bool CnOfSect = true, bool Gyaku = false, bool FromGnt = false)
		{
			int inc;
			// An out-of-range calendar number is reported, if a message is produced, and then
			// replaced by calendar 1 instead of failing.
			if(cn > Settings.CaleCnt) {
				string msg = MakeErrStrOfCaleN(cn, CnOfSect);
				if(TextExtensions.isNotNull(msg)) {
					MsgS(msg, null);
				}
				cn = 1;
			}

			// Unless called from the Gnt path, a day whose value on this calendar is at or above
			// the fixed threshold stops the move: the start point is returned and no remainder is
			// recorded.
			if(!FromGnt) {
				if(GetCDays(cn, moto) >= (new decimal(90000, 0, 0, false, 1))) {
					oiageAmount = 0;
					return moto;
				}
			}
			//loopに入る

			moto = CalePointChange(moto, 1);

			// A zero amount means snapping to a working day rather than moving: the walk passes
			// every day whose working amount is not positive. With Gyaku set it walks to higher
			// points, otherwise to lower ones, and stops at the first day with working time or at
			// the array bound.
			if(oiage == ((new decimal(0, 0, 0, false, 1)))) {
				if(Gyaku) {
					for(; ; ) {
						if(moto > AppGlobals.LDateCalePoint) {
							break;
						} else {
							if(KadouJikan(WideCaleTableOne[cn, moto]) <= oiage) {
								moto++;
							} else {
								break;
							}
						}

					}
				} else {
					for(; ; ) {
						if(moto <= 1) {
							break;
						} else {
							if(KadouJikan(WideCaleTableOne[cn, moto]) <= oiage) {
								moto--;
							} else {
								break;
							}
						}

					}
				}
				oiageAmount = 0;
				return CalePointChange(moto, -1);
			}

			// A positive amount moves toward earlier points and a negative one toward later
			// points; inc is the step sign used to consume the amount.
			if((oiage) > (new decimal(0, 0, 0, false, 1))) {
				inc = 1;
			} else {
				inc = -1;
			}

			// Each step moves one point and subtracts that day's working amount, so non-working
			// days are passed over for free. Example: amount 2, with working amounts 1, 0, 1 on
			// the three earlier days, ends three points back with 0 left.
			while((inc) * oiage > (new decimal(0, 0, 0, false, 1)) &&
				(moto - inc >= 1 && moto - inc <= AppGlobals.LDateCalePoint)) {
				moto -= inc;
				oiage -= (inc) * KadouJikan(WideCaleTableOne[cn, moto]); //余り控えて
			}

			// The leftover, positive if a bound was hit or negative on overshoot, is kept in
			// oiageAmount for callers such as OiageDate to check.
			oiageAmount = oiage;
			moto = CalePointChange(moto, -1);
			return moto;
		}

		//jp は引落日をCustCNで countしたもの
		public int CaleOiageYLead(int jp, decimal oi, int CustCN, int BumoCN)
		{
			int ret, a1;
			// First moves by the amount on the customer calendar. The setting then chooses the
			// calendar used to settle holidays: 0 uses calendar 1, 1 keeps BumoCN, 2 accepts the
			// customer result as is, and any other value uses calendar 0.
			a1 = CaleOiage(jp, oi, CustCN, false, false, false);
			switch(Settings.KuriageByHoliday) {
				case 0://標準VB
					BumoCN = 1;
					break;
				case 1://部門単位
					break;
				case 2:
					return a1;
				default:
					BumoCN = 0;
					break;
			}
			// While the landing day is a holiday on the chosen calendar, it snaps with a zero
			// move. A negative amount (a later date) sets Gyaku, which walks forward; a positive
			// amount walks back, so the snap keeps the direction of the original move.
			while(0 == GetCDays(BumoCN, a1) && a1 != AppGlobals.WideCaleP1) { //標準
				a1 = CaleOiage(a1, 0, BumoCN, true, (oi < 0));
			}
			ret = a1;
			return ret;
		}

		//oldDateはcale anc
		//oiageは正の値(繰り戻して返す)
		public string OiageDate(string OldDate, decimal oi, int cn = 0)
		{
			string res;
			int jp;
			bool b;
			// The second result of CaleFind tells whether the date lies in the loaded calendar. If
			// it does not, the date is shifted by plain calendar days.
			jp = CaleFind(OldDate, -1, out b);
			res = OldDate;
			if(b) {
				jp = CaleOiage(jp, oi, cn);
				// If the working-day move left more than Settings.Gosa unconsumed, it ran into the
				// calendar edge. The remaining shift is then done in calendar days from the date
				// reached.
				if(Math.Abs(oiageAmount) <= Settings.Gosa) {
					return GetDate(jp);
				} else {
					OldDate = GetDate(jp);
					res = CalcYYMMDD(OldDate, -Convert.ToInt32(oi), "");
				}
			} else {
				res = CalcYYMMDD(OldDate, -Convert.ToInt32(oi), "");
			}
			return res;
		}

		//今日より前なら今日を返す
		public string OiageDateToday(string OldDate, decimal oi, int cn)
		{
			string res = OiageDate(OldDate, oi, cn);
			// Dates are compared as strings, which relies on the fixed-width date format ordering
			// like the dates themselves.
			if(String.Compare(res, AppGlobals.Today19S) < 0) {
				res = AppGlobals.Today19S;
			}
			return res;

		} //function



		//oldDateはcale anc
		//newDateもcale anc
		public decimal IdouNissuu(string OldDate, string NewDate, int CN)
		{
			// Returns a signed working distance, positive when NewDate is earlier than OldDate,
			// which matches the sign CaleOiage expects for moving earlier.
			if(NewDate == OldDate) {
				return 0;
			}
			decimal res, sa;
			int OldPoint, NewPoint, i, sta, fin, sen;
			bool b, c;
			NewPoint = CaleFind(NewDate, -1, out b);
			OldPoint = CaleFind(OldDate, -1, out c);
			if(b && c) {
				// The summed range excludes the lower point and includes the upper one. Example:
				// Old=10, New=7 sums points 8..10.
				if(NewPoint < OldPoint) {
					sta = NewPoint + 1;
					fin = OldPoint;
					sen = 1;
				} else {
					sta = OldPoint + 1;
					fin = NewPoint;
					sen = -1;
				}
				sa = 0;
				for(i = sta; i <= fin; i++) {
					sa = sa + GetCDays(CN, i);
				}
				// When the included end point is a non-working day, one is added, so a move that
				// starts or ends on a holiday still counts that day. Example: values 1, 1, 0 on
				// points 8..10 with Old=10 give 2+1=3.
				if(NewPoint < OldPoint && KadouJikan(GetCDays(CN, OldPoint)) <= 0) {
					//戻すときと前倒すときではカウントに違いがある
					sa = sa + 1;
				}
				if(OldPoint < NewPoint && KadouJikan(GetCDays(CN, NewPoint)) <= 0) {
					sa = sa + 1;
				}
				res = sen * sa;
			} else {
				// If either date is outside the calendar, the negated calendar-day difference is
				// used instead.
				res = -NissuuSa(OldDate, NewDate);
			}

			return res;
		}
		public decimal IdouNissuuHajimeDate(string OldDate, string NewDate, string HajimeDate, int CN)
		{
			if(NewDate == OldDate) {
				return 0;
			}
			// An empty HajimeDate falls back to the plain distance with its own end-point rule.
			if(TextExtensions.isNull(HajimeDate)) {
				return IdouNissuu(OldDate, NewDate, CN);
			}
			decimal res, sa;
			int OldPoint, NewPoint, i, sta, fin, sen;
			bool b, c;
			NewPoint = CaleFind(NewDate, -1, out b);
			OldPoint = CaleFind(OldDate, -1, out c);
			if(b && c) {
				if(NewPoint < OldPoint) {
					sta = NewPoint + 1;
					fin = OldPoint;
					sen = 1;
				} else {
					sta = OldPoint + 1;
					fin = NewPoint;
					sen = -1;
				}
				sa = 0;
				for(i = sta; i <= fin; i++) {
					sa = sa + GetCDays(CN, i);
				}
				// The end-point correction applies only when HajimeDate precedes OldDate. It adds
				// or removes one day depending on which of the two ends is a working day, with
				// opposite signs for the two directions.
				if(string.Compare(HajimeDate, OldDate) < 0) {
					if(NewPoint < OldPoint) {
						if(KadouJikan(GetCDays(CN, OldPoint)) <= 0 && KadouJikan(GetCDays(CN, NewPoint)) >= 1) {
							sa = sa + 1;
						}
						if(KadouJikan(GetCDays(CN, OldPoint)) >= 1 && KadouJikan(GetCDays(CN, NewPoint)) <= 0) {
							sa = sa - 1;
						}
					}
					if(OldPoint < NewPoint) {
						if(KadouJikan(GetCDays(CN, OldPoint)) >= 1 && KadouJikan(GetCDays(CN, NewPoint)) <= 0) {
							sa = sa + 1;
						}
						if(KadouJikan(GetCDays(CN, OldPoint)) <= 0 && KadouJikan(GetCDays(CN, NewPoint)) >= 1) {
							sa = sa - 1;
						}
					}
				}
				res = sen * sa;
			} else {
				res = -NissuuSa(OldDate, NewDate);
			}
			return res;

		}

		//INs: NewDate,OldDate = AlignDateと同じ形式１？２のみ
		//Pub
		public decimal IdouNissuuHoliday(string OldDate, string NewDate, int CN, bool CountToHoliday = true)
		{
			decimal res, sa;
			int OldPoint, NewPoint, minP, maxP, Direct;
			bool b, c;
			NewPoint = CaleFind(NewDate, -1, out b);
			OldPoint = CaleFind(OldDate, -1, out c);
			if(b && c) {  //繰上げ繰下げ計算
				// With CountToHoliday, landing later than the start on a non-working day returns
				// the calendar-day difference instead of a working count.
				if(CountToHoliday) {
					if(NewPoint < OldPoint && KadouJikan(GetCDays(CN, OldPoint)) == 0
					|| NewPoint > OldPoint && KadouJikan(GetCDays(CN, NewPoint)) == 0) {
						//金融機関は前か後ろかに休日になるので
						return -NissuuSa(OldDate, NewDate);
					}
				}
				if(NewPoint < OldPoint) {
					minP = NewPoint;
					maxP = OldPoint;
					Direct = 1;
				} else {
					minP = OldPoint;
					maxP = NewPoint;
					Direct = -1;
				}

				if(CountToHoliday) {
					// start点も見ちゃう
					// 例）minP 00年１月３日(月)	maxP 00年１月９日(日)	OldPoint=minP  NewPoint=maxP
					//     sa=1+1+0+1+1+0+0(7日間まとめて)
					sa = -KadouJikan(GetCDays(CN, OldPoint));
					for(int i = minP; i <= maxP; i++) {
						sa += KadouJikan(GetCDays(CN, i));
					}
				} else {
					sa = 0;
					// Without CountToHoliday, the sum covers minP..maxP-1, so the lower end counts
					// and the upper end does not. The zero check only skips adding nothing.
					for(int i = minP + 1; i <= maxP; i++) {
						if(!(KadouJikan(GetCDays(CN, i - 1)) == 0)) {
							sa = sa + KadouJikan(GetCDays(CN, i - 1));
						}
					}
				}
				res = Direct * sa;
			} else {
				res = -NissuuSa(OldDate, NewDate);
			}

			return res;
		}

		//INs: NewDate,OldDate = AlignDateと同じ形式１？２のみ
		public decimal IdouNissuuHolidayForGnt(string OldDate, string NewDate, int CN)
		{
			decimal res, sa;
			int OldPoint, NewPoint, minP, maxP, Direct;
			bool b, c;
			NewPoint = CaleFind(NewDate, -1, out b);
			OldPoint = CaleFind(OldDate, -1, out c);
			if(b && c) {
				// Same early exit as IdouNissuuHoliday: a non-working later endpoint gives the
				// calendar-day difference.
				if(NewPoint < OldPoint && KadouJikan(GetCDays(CN, OldPoint)) == 0
				|| NewPoint > OldPoint && KadouJikan(GetCDays(CN, NewPoint)) == 0) {
					//金融機関は前か後ろかに休日になるので
					return -NissuuSa(OldDate, NewDate);
				}
				sa = 0;
				if(NewPoint < OldPoint) {
					minP = NewPoint;
					maxP = OldPoint;
					Direct = 1;
					// Comparing the working amounts of the two ends decides which end is included.
					// In this branch the sum is either minP..maxP-1 or minP+1..maxP.
					if(KadouJikan(GetCDays(CN, OldPoint)) >= KadouJikan(GetCDays(CN, NewPoint))) {
						//Pattern 1,1  1,0
						for(int i = minP; i < maxP; i++) {
							sa = sa + KadouJikan(GetCDays(CN, i));
						}
					} else {
						//Pattern 0,1
						for(int i = minP + 1; i <= maxP; i++) {
							sa = sa + KadouJikan(GetCDays(CN, i));
						}
					}
				} else {
					minP = OldPoint;
					maxP = NewPoint;
					Direct = -1;
					if(KadouJikan(GetCDays(CN, OldPoint)) <= KadouJikan(GetCDays(CN, NewPoint))) {
						//Pattern 0,0  0,1
						for(int i = minP; i < maxP; i++) {
							sa = sa + KadouJikan(GetCDays(CN, i));
						}
					} else {
						//Pattern 1,0
						for(int i = minP + 1; i <= maxP; i++) {
							sa = sa + KadouJikan(GetCDays(CN, i));
						}
					}
				}
				res = Direct * sa;
			} else {
				res = -NissuuSa(OldDate, NewDate);
			}

			return res;
		}

		//Date Coordination
		//HajimeDate 日付突合のファーストデートで、保持する値。
		public string IdouDate(string OldDate, string NewDate, string HajimeDate, string dBumo, int DateKind)
		{
			// With DateKind 2, a HajimeDate starting with eight 9s is returned untouched, before
			// any calendar lookup.
			if(DateKind == 2 && TextExtensions.Substr(HajimeDate, 0, 8) == "99999999") {
				return HajimeDate;
			}
			// When the old value is the original date, the new value is taken as is, with no
			// distance applied.
			if(OldDate == HajimeDate) {
				return NewDate;
			}
			string res;
			bool sw = false;
			// Kinds 0 and 1 are clamped to today only when past dates cannot be entered. Kind 2 is
			// always clamped.
			if(TextExtensions.In(DateKind, 0, 1) && !Settings.CanInputPastDate
			|| DateKind == 2) {
				sw = true;
			} else {
				sw = false;
			}
			if(sw) {
				res = IdouDateToday(OldDate, NewDate, HajimeDate, dBumo);
			} else {
				res = _IdouDate(OldDate, NewDate, HajimeDate, dBumo);
			}
			return res;
		}

		public string IdouDate(string HajimeDate, int CN, decimal Nissuu, int DateKind)
		{
			if(DateKind == 2 && TextExtensions.Substr(HajimeDate, 0, 8) == "99999999") {
				return HajimeDate;
			}
			if(Nissuu == 0) {
				return HajimeDate;
			}
			string res;
			bool sw = false;
			// Unlike the date-pair overload, DateKind 2 is not clamped to today here.
			if(TextExtensions.In(DateKind, 0, 1) && !Settings.CanInputPastDate) {
				sw = true;
			} else {
				sw = false;
			}
			if(sw) {
				res = IdouDateToday(HajimeDate, CN, Nissuu);
			} else {
				res = _IdouDate(HajimeDate, CN, Nissuu);
			}
			return res;
		}

		//Public
		//dBumo部門コードで部門カレを決める  Nulleが入ると部門１を採用
		public string _IdouDate(string OldDate, string NewDate, string HajimeDate, string dBumo)
		{
			if(OldDate == HajimeDate) {
				return NewDate;
			}
			string res;
			int PN, Pcdate, bumo;  //Point
			// An empty department code uses calendar 1.
			if(TextExtensions.isNotNull(dBumo)) {
				bumo = Db.GetCaleNo(dBumo);
			} else {
				bumo = 1;
			}
			bool sw;
			// The distance is measured between Old and New and then replayed from HajimeDate, so
			// HajimeDate moves by the same working amount.
			decimal Nissuu = IdouNissuuHoliday(OldDate, NewDate, bumo, false);
			Pcdate = CaleFind(HajimeDate, -1, out sw);
			// The move stays on the calendar only while the target point stays above WideCaleP0.
			// Otherwise it shifts by calendar days; Convert.ToInt32 rounds a fractional amount to
			// the nearest integer, ties to even.
			if(sw && (Pcdate - Nissuu) > AppGlobals.WideCaleP0) {
				PN = CaleOiage(Pcdate, Nissuu, bumo, true);
				res = GetDate(PN);
			} else {
				res = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
			}

			return res;
		}

		public string _IdouDate(string HajimeDate, int CN, decimal Nissuu, bool FromGnt = false)
		{
			if(Nissuu == 0) {
				return HajimeDate;
			}
			string res;
			int PN, Pcdate;  //Point
			bool sw;
			Pcdate = CaleFind(HajimeDate, -1, out sw);
			// On the Gnt path the move is done first and its result checked against WideCaleP0.
			// Passing FromGnt also skips the threshold stop in CaleOiage.
			if(sw && FromGnt) {
				PN = CaleOiage(Pcdate, Nissuu, CN, true, false, FromGnt);
				if(PN > AppGlobals.WideCaleP0) {
					res = GetDate(PN);
				} else {
					res = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
				}
			} else if(sw && (Pcdate - Nissuu) > AppGlobals.WideCaleP0) {
				PN = CaleOiage(Pcdate, Nissuu, CN, true, false, FromGnt);
				res = GetDate(PN);
			} else {
				res = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
			}

			return res;
		}

		//Date Calendarization

		//Public
		//dBumo部門コードで部門カレを決める  Nulleが入ると部門１を採用
		//HajimeDate 日付突合のファーストデートで、保持する値。
		public string IdouDateToday(string OldDate, string NewDate, string HajimeDate, string dBumo)
		{
			if(OldDate == HajimeDate) {
				return NewDate;
			}
			string res;
			int PN, Pcdate, balis;  //Point
			int DBNO;
			if(TextExtensions.isNotNull(dBumo)) {
				// The calendar number comes from AppStartup.LedgerDb here, not from Db as in
				// _IdouDate.
				DBNO = AppStartup.LedgerDb.GetCaleNo(dBumo);
			} else {
				DBNO = 1;
			}
			bool sw;
			decimal Nissuu = IdouNissuuHajimeDate(OldDate, NewDate, HajimeDate, DBNO);
			Pcdate = CaleFind(HajimeDate, -1, out sw);
			if(sw && (Pcdate - Nissuu) > AppGlobals.WideCaleP0) {
				PN = CaleOiage(Pcdate, Nissuu, DBNO);
				// Only a move to an earlier point is clamped: if today's point is later than the
				// result, today is used.
				if(PN < Pcdate) { //今日を逆行禁止
					balis = CaleFind(AppGlobals.Today19S, -1, out sw);
					if(sw && balis > PN) {
						PN = balis;
					}
				}
				res = GetDate(PN);
			} else {
				res = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
			}

			return res;
		}

		public string IdouDateToday(string HajimeDate, int CN, decimal Nissuu)
		{
			if(Nissuu == 0) {
				return HajimeDate;
			}
			string res;
			int PN, Pcdate, balis;  //Point
			bool sw;
			Pcdate = CaleFind(HajimeDate, -1, out sw);
			if(sw && (Pcdate - Nissuu) > AppGlobals.WideCaleP0) {
				PN = CaleOiage(Pcdate, Nissuu, CN);
				// Same today clamp as the date-pair overload, applied to an explicit distance.
				if(PN < Pcdate) { //今日を逆行禁止
					balis = CaleFind(AppGlobals.Today19S, -1, out sw);
					if(sw && balis > PN) {
						PN = balis;
					}
				}
				res = GetDate(PN);
			} else {
				res = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
			}

			return res;
		}

		//可動カレで突合
		public string IdouDateWithOutSide(string OldDate, string NewDate, string HajimeDate, string dBumo)
		{

			if(OldDate == HajimeDate) {
				return NewDate;
			}
			string ret;
			int PN, cnt, DBNO;  //Point
			if(TextExtensions.isNotNull(dBumo)) {
				DBNO = Db.GetCaleNo(dBumo);
			} else {
				DBNO = 1;
			}
			decimal Nissuu;
			bool newSw, oldSw, sw, sw2 = false;
			int newP = CaleFind(NewDate, -1, out newSw);
			int oldP = CaleFind(OldDate, -1, out oldSw);
			int HajimeP = CaleFind(HajimeDate, -1, out sw);
			//可動差
			Nissuu = IdouNissuuHajimeDate(OldDate, NewDate, HajimeDate, DBNO);
			if(sw) {
				if(newSw && oldSw) {
					// A non-negative distance moves earlier. The non-working days between
					// WideCaleP1 and HajimeP are counted to check the move still ends above
					// WideCaleP0; otherwise the calendar-day difference replaces the distance.
					if(Nissuu >= 0) {// 先発
						cnt = 0;
						for(PN = HajimeP; PN > AppGlobals.WideCaleP1; PN--) {
							if(KadouJikan(GetCDays(DBNO, PN)) <= 0) {
								cnt++;
							}
						}
						if((HajimeP - cnt) - Nissuu > AppGlobals.WideCaleP0) {
							sw2 = true;
						} else {
							Nissuu = -NissuuSa(OldDate, NewDate);
						}
					} else { //後発
						// A negative distance moves later. The non-working days after HajimeP up
						// to WideCalePEnd are counted to check the target stays within
						// WideCalePEnd.
						cnt = 0;
						for(PN = HajimeP + 1; PN <= AppGlobals.WideCalePEnd; PN++) {
							if(KadouJikan(GetCDays(DBNO, PN)) <= 0) {
								cnt++;
							}
						}
						if(HajimeP + cnt - Nissuu <= AppGlobals.WideCalePEnd) {
							sw2 = true;
						} else {
							Nissuu = -NissuuSa(OldDate, NewDate);
						}

					}
				}
			} else if(newSw && oldSw) {
				Nissuu = -NissuuSa(OldDate, NewDate);
			}

			// The calendar move is used only when HajimeDate was found and the range check passed.
			// Every other case shifts HajimeDate by calendar days.
			if(sw && sw2) {
				PN = CaleOiage(HajimeP, Nissuu, DBNO);
				ret = GetDate(PN);
			} else {
				ret = CalcYYMMDD(HajimeDate, -Convert.ToInt32(Nissuu), "");
			}

			return ret;
		}

		#endregion //日付計算

		public int ChokkinKadoubiFind(int jp, int cn, int Houkou)
		{
			int res;

			res = jp;
			// Houkou -1 walks back past non-working days but not below WideCaleP1. Any other value
			// walks forward up to WideCalePEnd. A start point that is already a working day is
			// returned unchanged.
			if(Houkou == -1) {
				//逆向きだったら
				while(!(res <= AppGlobals.WideCaleP1)) { //最古を逃していないか
					if(KadouJikan(GetCDays(cn, res)) <= 0) {
						res--;
					} else {
						break;
					}
				}
			} else {
				while(!(AppGlobals.WideCalePEnd <= res)) {
					if(KadouJikan(GetCDays(cn, res)) <= 0) {
						res++;
					} else {
						break;
					}
				}
			}

			return res;
		}
		public string GetDate(int jp)
		{
			string res = "";
			// A missing calendar array ends the program through Err.Exit with message 35002
			// instead of returning an empty date.
			if(TextExtensions.isNotNull(WideCale)) {
				//JPは計算上１～  配列にして０～
				res = WideCale[jp + AppGlobals.SaCaleP];
			} else {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(35002));
			}
			return res;
		}
		public string GetDateNonErr(int jp)
		{
			string res = "";
			// Same lookup as GetDate, but returns an empty string when the calendar is not loaded.
			if(TextExtensions.isNotNull(WideCale)) {
				res = WideCale[jp + AppGlobals.SaCaleP];
			}
			return res;
		}

		public string GetDateFromPV(string pv)
		{
			int j = GetNumFromPV(pv);
			// Any value at or below fallbackNumber, including both failure returns of
			// GetNumFromPV, gives an empty string.
			if(j > fallbackNumber) {
				return GetDate(j);
			} else {
				return "";
			}
		}
		public int GetNumFromPV(string pv)
		{
			// Input must start with the exact "PV" prefix. Parse failure returns the negated
			// fallbackNumber, so the two failures can be told apart.
			if(!pv.StartsWith("PV")) {
				MsgS("GetNumFrpmPV ni watasareta mojiretu no senntouga PV deha arimasenn desita", null);
				return fallbackNumber;
			}
			int tmp;
			if(int.TryParse(TextExtensions.Substr(pv, 2, pv.Length - 2), out tmp)) {
				return tmp;
			} else {
				MsgS("GetNumFrpmPV ni watasareta mojiretu no suuji bubunn ga int ni hennkann dekimasenn desita", null);
				return -fallbackNumber;
			}
		}

		public string CalcYDate_NoCaleOK(string PDate, string NDate, string Pattern, decimal DKaku, int CN)
		{
			if(DKaku < 0) {
				return AppGlobals.Today19S;
			}
			string res = "";
			string JureiS = "";
			// The previous input date is used as the base only when the setting is on and a
			// previous date exists.
			if(Settings.MakeDenpByPDate && TextExtensions.isNotNull(PDate)) {
				JureiS = PDate; // 前回列、前回入力日を参照する
			} else {
				JureiS = NDate;
			}
			res = OiageDateToday(JureiS, DKaku, CN);
			bool B;
			int cnt = CaleFind(res, 0, out B);
			if(B) {
				// For results after today with a weekday pattern, the date is moved back to that
				// weekday. Adding 7 to week keeps the difference positive. Example: result on 4,
				// target 2: changeCnt is 1 plus the converted value of the day before, and
				// CaleOiage moves back by that amount.
				if(cnt > AppGlobals.TodayPoint && TextExtensions.isNotNull(Pattern)) {
					int changeCnt;
					int changeWeek;
					int week;
					changeWeek = GetWeekFromPattern(Pattern);
					week = GetWeek(cnt);
					changeCnt = 0; //振替日[歴日]
					if(changeWeek > week) {
						week = week + 7;
					}
					if(changeWeek != week) {
						changeCnt = 1;
						for(int i = 1; i < (week - changeWeek); i++) {
							changeCnt = changeCnt + (int)(ConvI(GetCDays(CN, cnt - i)));
						}
					}
					cnt = CaleOiage(cnt, changeCnt, CN);
				}
				// The final point is never earlier than today.
				if(cnt < AppGlobals.TodayPoint) {
					cnt = AppGlobals.TodayPoint;
				}
				return GetDate(cnt);
			} else {
				return res;
			}
		}
		public string CalcYDate(string PDate, string NDate, string Pattern, decimal DKaku, int CN)
		{
			if(DKaku < 0) {
				return AppGlobals.Today19S;
			}
			bool Found;
			int cnt;
			// Same as CalcYDate_NoCaleOK, but it works on calendar points from the start and does
			// not fall back to the returned string when the date is not found.
			if(Settings.MakeDenpByPDate && TextExtensions.isNotNull(PDate)) {
				cnt = CaleFind(PDate, 0, out Found); // 前回列、前回入力日を参照する
			} else {
				cnt = CaleFind(NDate, 0, out Found);
			}
			cnt = CaleOiage(cnt, DKaku, CN);
			if(cnt > AppGlobals.TodayPoint && TextExtensions.isNotNull(Pattern)) {
				int chengeWeek, changeCnt;
				chengeWeek = GetWeekFromPattern(Pattern);
				int week = GetWeek(cnt);
				changeCnt = 0; //振替日[歴日]
				if(chengeWeek > week) {
					week = week + 7;
				}
				if(chengeWeek != week) {
					changeCnt = 1;
					for(int i = 1; i < week - chengeWeek; i++) {
						changeCnt = changeCnt + (int)(ConvI(GetCDays(CN, cnt - i)));
					}
				}
				cnt = CaleOiage(cnt, changeCnt, CN);
			}
			if(cnt < AppGlobals.TodayPoint) {
				cnt = AppGlobals.TodayPoint;
			}
			return GetDate(cnt);
		}
		public int GetWeekFromPattern(string Pattern)
		{
			// Matching ignores case. Any unrecognised pattern, including SUN, gives 1. A null
			// pattern would throw, so callers check for it first.
			Pattern = Pattern.ToUpper();
			if(Pattern == "MON") {
				return (2);
			}
			if(Pattern == "TUE") {
				return (3);
			}
			if(Pattern == "WED") {
				return (4);
			}
			if(Pattern == "THU") {
				return (5);
			}
			if(Pattern == "FRI") {
				return (6);
			}
			if(Pattern == "SAT") {
				return (7);
			}
			return (1);
		}
		public void SetDate(int jp, string val)
		{
			// Writes are ignored while the calendar is not allocated.
			if(TextExtensions.isNotNull(WideCale)) {
				WideCale[jp + AppGlobals.SaCaleP] = val;
			}
		}

		public decimal GetCDays(int CaleNum, int DayNum)
		{
			decimal ret = 0;
			if(TextExtensions.isNotNull(WideCaleTableOne)) {
				// The table is indexed by calendar number and shifted point. Reads before
				// allocation return 0.
				ret = WideCaleTableOne[CaleNum, DayNum + AppGlobals.SaCaleP];
			}
			return ret;
		}
		public void SetCDays(int CaleNum, int DayNum, decimal val)
		{
			if(TextExtensions.isNotNull(WideCaleTableOne)) {
				WideCaleTableOne[CaleNum, DayNum + AppGlobals.SaCaleP] = val;
			}
		}
		public decimal GetPowerDays(int CaleNum, int DayNum)
		{
			decimal ret = 0;
			if(TextExtensions.isNotNull(WideCaleTableTwo)) {
				// Power-calendar values live in a separate table sized by the highest power
				// calendar number.
				ret = WideCaleTableTwo[CaleNum, DayNum + AppGlobals.SaCaleP];
			}
			return ret;
		}
		public void SetPowerDays(int CaleNum, int DayNum, decimal val)
		{
			if(TextExtensions.isNotNull(WideCaleTableTwo)) {
				WideCaleTableTwo[CaleNum, DayNum + AppGlobals.SaCaleP] = val;
			}
		}
		public void NewWideCaleCDays()
		{
			// All arrays share one length: past days plus AppGlobals.CaleAddCount plus future days
			// plus 1. The slot at WideCaleP0 is marked as not yet read.
			WideCale = new string[Settings.CalendarRangePastDays + AppGlobals.CaleAddCount + Settings.CalendarRangeFutureDays + 1];
			SetDate(AppGlobals.WideCaleP0, "!!NotRead");
			WideCaleTableOne = new decimal[Settings.CaleCnt + 1, Settings.CalendarRangePastDays + AppGlobals.CaleAddCount + Settings.CalendarRangeFutureDays + 1];
			// The row count of the power table comes from the highest CALENO with CALETYPE 3 in
			// the calendar table.
			MaxPowerCaleNo = Db.GetInt("select max(CALENO) from " + AppStartup.CaleTbl + " where CALETYPE=3");
			WideCaleTableTwo = new decimal[MaxPowerCaleNo + 1, Settings.CalendarRangePastDays + AppGlobals.CaleAddCount + Settings.CalendarRangeFutureDays + 1];
			WideCaleBucket = new decimal[Settings.CalendarRangePastDays + AppGlobals.CaleAddCount + Settings.CalendarRangeFutureDays + 1];
		}

		public void CaleCopyTo(ref string[] CaleArray, int i)
		{
			if(TextExtensions.isNotNull(WideCale)) {
				// Array.CopyTo throws if the destination is too short from index i.
				WideCale.CopyTo(CaleArray, i);
			}
		}
		public void CaleBucketCopyTo(ref decimal[] CaleBucketArray, int i)
		{
			if(TextExtensions.isNotNull(WideCaleBucket)) {
				WideCaleBucket.CopyTo(CaleBucketArray, i);
			}
		}
		public decimal GetCaleBucket(int jp)
		{
			// Before allocation every bucket reads as 1, not 0.
			decimal ret = 1;
			if(TextExtensions.isNotNull(WideCaleBucket)) {
				ret = WideCaleBucket[jp + AppGlobals.SaCaleP];
			}
			return ret;
		}
		public void SetCaleBucket(int jp, decimal val)
		{
			if(TextExtensions.isNotNull(WideCaleBucket)) {
				WideCaleBucket[jp + AppGlobals.SaCaleP] = val;
			}
		}
		//カレンダーマスタで休み以外だけを扱う距離、SQLのBetweenのようなイメージ
		public int Distance(int start, int last, int CaleN)
		{
			int ret = 0;
			// Half-open range [start, last). Counts days whose raw value is positive.
			for(int i = start; i < last; i++) {
				if(GetCDays(CaleN, i) > 0) {
					ret++;
				}
			}
			return ret;
		}
		//カレンダーマスタで休み以外だけを扱う距離、SQLのBetweenのようなイメージ
		public int DistanceEx(int start, int last, int CaleN)
		{
			int ret = 0;
			// Same range as Distance, but sums each day's converted working amount instead of
			// counting days.
			for(int i = start; i < last; i++) {
				if(KadouJikan(GetCDays(CaleN, i)) > 0) {
					ret += ConvI(KadouJikan(GetCDays(CaleN, i)));
				}
			}
			return ret;
		}
		public void ReadMacroIQ(InputQueryForm inq, out string Btn)
		{
			// Script entries come from AppGlobals.AutoTask.InqStrs; nothing happens when it is
			// empty or blank.
			if(TextExtensions.isNull(AppGlobals.AutoTask.InqStrs) || TextExtensions.isNull(AppGlobals.AutoTask.InqStrs.Trim())) {
				Btn = "";
				return;
			}
			string line = AppGlobals.AutoTask.InqStrs;
			// The first entry is read from a copy, so it is only peeked. The name between "Inq="
			// and ";" is then compared with the form title, ignoring case.
			string wk = CutStr(ref line).Trim();
			string Inq, cmd = "";
			line = TextExtensions.ReplaceUpLw(wk, "Inq=", "");
			Inq = CutStr(";", ref line, false);
			// If the entry belongs to another dialog, only a BTN command is honoured as the way to
			// close it, and the script entry is left unconsumed.
			if(TextExtensions.isNull(Inq) || (Inq.ToUpper() != inq.Text.ToUpper())) {
				if(TextExtensions.isNotNull(line)) {
					cmd = CutStr(":", ref line, false);
				}
				if(cmd == "BTN") {
					//指定の閉じ方があるような場合は優先
					Btn = line;
				} else {
					Btn = "";
				}
				return;
			}
			// A matching entry is removed from the shared script here, so the next dialog sees the
			// following entry.
			wk = CutStr(ref AppGlobals.AutoTask.InqStrs).Trim();
			Inq = CutStr(";", ref wk, false);
			Btn = "";
			string Val = "";
			// Each result item takes the next "cmd:value" pair. A pair whose command does not fit
			// the item type stays in cmd and is tried against the next item.
			for(int i = 0; i < inq.ResultAry.Length; i++) {
				if(TextExtensions.isNull(cmd)) {
					Val = CutStr(";", ref wk, false);
					cmd = CutStr(":", ref Val, false).ToLower();
				}
				if((cmd == "txt" || cmd == "mem") && TextExtensions.In(inq.QueryItems[i].IQType, TIQType.Txt, TIQType.Memo)) {
					inq.ResultAry[i].ResultStr = Val;
					cmd = "";
					continue;
				}
				if(cmd == "cbx" && inq.QueryItems[i].IQType == TIQType.Cbx) {
					if(Val.ToUpper() == "ON") {
						inq.ResultAry[i].Checked = true;
					} else {
						inq.ResultAry[i].Checked = false;
					}
					cmd = "";
					continue;
				}
				if(cmd == "rdo" && inq.QueryItems[i].IQType == TIQType.RBtn) {
					int D;
					if(int.TryParse(Val, out D)) {
						inq.ResultAry[i].SelectedIndex = D;
					}
					cmd = "";
					continue;
				}
				if(cmd == "btn" && TextExtensions.isNotNull(Val)) {
					Btn = Val.ToUpper();
					cmd = "";
					continue;
				}
			}
			// If no btn pair was read, whatever follows the next colon in the remaining entry
			// becomes the button.
			if(TextExtensions.isNull(Btn)) {
				line = CutStr(":", ref wk, false);
				Btn = wk;
			}
		}
		public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title, string _Msg, object _Def, TIQType _IQType, out TResultRc Result, Icon _Icon = null, bool _WriteLog = true, DialogButton defBtn = DialogButton.Yes)
		{
			InputQueryRequest[] AryIQRc = new InputQueryRequest[] { new InputQueryRequest(_Title, _Msg, _Def, _IQType, "") };
			InputQueryForm wInputQuery = new InputQueryForm(Header, HeaderTitle, Btns, AryIQRc, _Icon, defBtn);
			var colr = Color.WhiteSmoke;
			wInputQuery.BackColor = colr;
			wInputQuery.QueryPart1.TextPanel.BackColor = colr;
			wInputQuery.QueryPart1.HintTextBox.BackColor = colr;
			wInputQuery.PnlBtn.BackColor = SystemColors.Control;
			wInputQuery.WriteLog = _WriteLog;
			// In scripted mode the dialog is never shown. A scripted button returns at once with
			// the form's initial result, before the load handler runs.
			if(AppGlobals.AutoTask.On) {
				string ButTxt = "";
				ReadMacroIQ(wInputQuery, out ButTxt);
				if(TextExtensions.isNotNull(ButTxt)) {
					Result = wInputQuery.ResultAry[0];
					return ParseDialogButton(ButTxt);
				}

				// The load handler is called directly so the result array is filled as if the form
				// had opened.
				wInputQuery.UInputQuery_Load(null, null);
				DialogButton btnType = DialogButton.Unknown;
				// A pending AutoTask.Btn wins. Otherwise the first of Yes, OK, and Jikkou offered
				// by Btns is pressed, and the pending button is cleared after use.
				if(TextExtensions.isNotNull(AppGlobals.AutoTask.Btn)) {
					btnType = ParseDialogButton(AppGlobals.AutoTask.Btn);
				} else if(Btns.Contains(DialogButton.Yes)) {
					btnType = DialogButton.Yes;
				} else if(Btns.Contains(DialogButton.OK)) {
					btnType = DialogButton.OK;
				} else if(Btns.Contains(DialogButton.Jikkou)) {
					btnType = DialogButton.Jikkou;
				}
				if(btnType != DialogButton.Unknown) {
					wInputQuery.SetResult(btnType);
					Result = wInputQuery.ResultAry[0];
					AppGlobals.AutoTask.Btn = "";
					return btnType;
				}

			}
			// With no scripted answer, the dialog is shown modally and its chosen button and first
			// result are returned.
			InputQueryForm.Showed = true;
			wInputQuery.ShowDialog();
			Result = wInputQuery.ResultAry[0];
			return wInputQuery.ResultBtn;
		}

	}
}
