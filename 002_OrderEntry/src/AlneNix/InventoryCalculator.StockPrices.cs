/*
 * Recalculates stock unit prices (ASUMPRICE) with the quantity and amount totals derived from
 * them. It works either on the live stock table or on the previous month's snapshot rows in the
 * old-stock table. One CalcContext holds the record sets, date range, target table and row filter,
 * and its Apply methods are bound to argument-less delegates that the day-by-day replay calls for
 * each row. Options.JituTankaH picks the method: 0 replays each day's movements level by level, 1
 * takes the newest qualifying movement's price, 2 and 3 compute weighted averages in set-based
 * SQL, and 9 copies the previous period's price. The work runs in a try block that commits with
 * EndTransWithMsg, rolls back on an exception and always frees the record sets.
 */
using System;

namespace AlneNix
{
public partial class InventoryCalculator : SqlBuilder
{

	/// <summary>
	/// ZAIK用の改訂単価を計算する
	/// </summary>
	///
	///引数:{CalcTougetuMode}  true 当月計算  false 前月計算
	///
	public void CalcAPriceZaik(bool CalcTougetuMode = true)
	{

		// The context carries the state that the Apply methods bound below share with this method:
		// the record sets, the current level, the date range, the target table and its extra WHERE
		// clause.
		CalcContext ctx = new CalcContext();
		ctx.Owner = this;
		ctx.LinkRecord = new StockEntity();
		ctx.ActRecords = new ActTable2();
		ctx.PriceRecords = new RActTable();
		ctx.ReadRecords = new PActBusiness();
		ctx.PriceRows = new ActTable();

		DataRowEditor Md = null;

		// Fdate is the date string of the day being replayed in mode 0. FDateInd and FDateEnd are
		// the day indices that loop walks.
		string Fdate = "";
		int FDateInd = 0;
		int FDateEnd = 0;
		bool isFirst = false;

		ctx.HikiCount = 0;
		ctx.CodeQ = "";
		ctx.KeyJ = "";
		ctx.ColumnPrefix = "";
		ctx.ExtraWhere = "";

		bool N_ZaikTableFound = false;
		string heanzen = "";

		ctx.FromDate = Options.TogetuStartDate;
		ctx.ToDate = Options.TogetuEndDate;

		// Current-month mode writes into the live stock table with no row filter. Previous-month
		// mode writes into the old-stock table and uses the previous month's date range. There
		// ExtraWhere limits it to snapshot rows whose Y4MMDD is the month GetZengetu returns.
		// heanzen stays empty in current mode and is the base date passed to MakeZengetuStr and
		// GetZengetu.
		if (CalcTougetuMode) {
			ctx.KeyJ = AppStartup.ZaikTbl;
		} else {
			ctx.KeyJ = AppStartup.ZOldTbl;
			// ColumnPrefix puts Y4MMDD in front of the column list that the per-location branch of
			// mode 1 reads, so the rows it reads and posts back include the snapshot month.
			ctx.ColumnPrefix = "Y4MMDD,";
			ctx.FromDate = Options.ZengetuStartDate;
			ctx.ToDate = Options.ZengetuEndDate;
			heanzen = Options.ZengetuStartDate;
			ctx.ExtraWhere = "Y4MMDD=" + QuoteValue(GetZengetu("", false)) + " ";
		}

		bool ZenkiMode = false;
		// In mode 3 the range starts at a business-term start instead of the month start.
		// ZenkiMode is true only in previous-month mode when the current term start, compared as
		// text, lies after the previous month's end. The previous month then belongs to the
		// earlier term, whose start is used.
		if (Options.JituTankaH == 3) {
			ZenkiMode = !CalcTougetuMode && Options.ToukiStartDate.CompareTo(Options.ZengetuEndDate) > 0;
			if (ZenkiMode) {
				ctx.FromDate = Options.ZenkiStartDate;
			} else {
				ctx.FromDate = Options.ToukiStartDate;
			}
		}

		// Mode 1 calls this predicate to decide whether a movement's processing cost is left out
		// of its amount.
		ctx.IsSeikiPredicate = ctx.HasSlipOrActual;

		// The loops below position a record set on a row and then call one of these. The delegates
		// take no arguments, so the row reaches them only through ctx.
		Action ResetGaku = ctx.RecalcKMotoTimes;
		Action FetchSlip = ctx.ApplyInbound;
		Action FetchOutOr = ctx.ApplyTransfer;
		Action FetchOutHold = ctx.ApplyOutbound;
		Action FetchHPart = ctx.ApplyHikiReturn;
		Action FetchRPart = ctx.ApplySlipDispatch;

		// These are the instances the try block uses and the finally block frees.
		ctx.LinkRecord = new StockEntity();
		ctx.ActRecords = new ActTable2();
		ctx.PriceRecords = new RActTable();
		Md = new DataRowEditor();
		ctx.ReadRecords = new PActBusiness();
		ctx.PriceRows = new ActTable();

		if (GetInt("Select Count( * ) From " + AppStartup.ZOldTbl + " WHERE Y4MMDD=" + QuoteValue(GetZengetu("", false))) != 0) {
			N_ZaikTableFound = true;
		} else {
			N_ZaikTableFound = false;
		}


		try
		{
			// Runs before the switch, so it precedes every pricing method, including the set-based
			// ones.
			ResetGaku();

			// Options.JituTankaH selects the pricing method. A value with no case runs nothing
			// here and goes straight to EndTransWithMsg.
			switch (Options.JituTankaH) {
				case 0:
					// The transaction opens before the reset update, so a cancel on any later day
					// also rolls back the reset.
					BeginTrans("CalcAPriceZaik", true);
					// Resets each target row to the previous period's stock and prices via
					// MakeZengetuStr and zeroes the month's movement totals. Replaying the days
					// below then builds up from that starting point.
					ExeSQL("update " + ctx.KeyJ + " set ZAIK=" + MakeZengetuStr("ZAIK", ctx.KeyJ, heanzen) + ",ASUMPRICE=" + MakeZengetuStr("ASUMPRICE", ctx.KeyJ, heanzen) + ",ATUMIPRICE=" + MakeZengetuStr("ATUMIPRICE", ctx.KeyJ, heanzen) + ",TMIN=0,TMOUT=0,TMOIN=0,TMOOUT=0,TMHIKI=0,TMOHIKI=0" + SetInputDate(false) + Util.AddWhere(ctx.ExtraWhere));
					// Turns both range ends into day indices that Util.GetDate maps back to date
					// strings for the queries.
					FDateInd = Util.CaleFind(ctx.FromDate, -1, out isFirst);
					FDateEnd = Util.CaleFind(ctx.ToDate, -1, out isFirst);

					AppStartup.Counter.Start("Doing...", (FDateEnd - FDateInd), "", true);
					AppStartup.Log.Write(0, MessageTranslator.TransMsg(22535), true);
					AppStartup.Log.Write(-1, MessageTranslator.TransMsg(31775) + Util.GetDate(FDateInd), true);
					// Both ends are inclusive, so indices 100 to 130 replay 31 days.
					for (; FDateInd <= FDateEnd; FDateInd++){
						Fdate = Util.GetDate(FDateInd);
						AppStartup.Counter.Count();
						AppStartup.Counter.CMsg("Date=" + Fdate);
						// Cancelling rolls the transaction back and returns from inside the try,
						// so the finally block still frees the record sets.
						if (AppStartup.Counter.Canceled) {
							RBTrans("CalcAPriceZaik");
							return;
						}

						// Within a day, item levels run from the highest OYAK value down. For each
						// level the movement kinds run in a fixed order: inbound, transfers,
						// outbound, then the H table and the R table.
						if (Md.GetSQL("select distinct OYAK from " + AppStartup.HeadTbl + " order by OYAK desc", false, null)) { do {

							// HikiCount carries the level into every query below, each of which
							// joins HeadTbl on OYAK so it keeps only items at that level.
							ctx.HikiCount = Md.ParentFlag;
							AppStartup.Counter.CMsg2("OyakLevel=" + ctx.HikiCount.ToString(), false);

							// Selects the day's inbound movements: classes in ZaikInKubuSet or G,
							// N, F, either directly or through AKUBU2 when AKUBU is A. The left
							// join fills KVOL and KOUTHIKI from the matching slip only for rows
							// whose AKUBU is in SeikiHaneiKubu; for other rows they are null.
							if (ctx.ActRecords.GetSQL("select s.PORDER,s.PEDA,s.BUN,s.KBAN,s.WCODE,s.CODE,s.HOKAN,s.JITU,s.JITU0,s.APRICE,s.KOUNYUUGAKU,s.RATE,s.CRATE,s.VMTIME,s.AKUBU,s.AKUBU2,s.DOSEIBAN,s.DORIREKIKO,sl.KVOL,sl.KOUTHIKI\r\n"
							 + " from " + AppStartup.SActTbl + " s\r\n"
							 + " left join " + AppStartup.SlipTbl + " sl\r\n"
							  + " on s.PORDER =sl.PORDER and s.PEDA=sl.PEDA and s.KBAN=sl.KBAN\r\n"
							 + " and s.AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")\r\n," + AppStartup.HeadTbl + " h\r\n"
							 + " where s.FDATE=" + QuoteValue(Fdate) + " and s.CODE=h.CODE and h.OYAK=" + ctx.HikiCount.ToString() + " and (AKUBU in (" + AppGlobals.ZaikInKubuSet + "," + QuoteValue("G") + "," + QuoteValue("N") + "," + QuoteValue("F") + ") or ((AKUBU=" + QuoteValue("A") + ")and(AKUBU2 in (" + AppGlobals.ZaikInKubuSet + "," + QuoteValue("G") + "," + QuoteValue("N") + "," + QuoteValue("F") + "))))\r\n"
							  + " Order by s.CODE,s.PORDER,s.PEDA,s.BUN", false, null)) {
								do {
									FetchSlip();
								} while (!(ctx.ActRecords.Next() == false));
							}

							// Transfers are read in passes. Each pass starts with CodeW empty and
							// reads the day's transfer rows with the source balance (z1, location
							// MOTO) and the destination balance (z2, location HOKAN). A pass stops
							// early when a row's code equals CodeW. Any pass that leaves CodeW
							// non-empty triggers a fresh read, and the loop ends only after a pass
							// leaves it empty.
							do {
								ctx.CodeW = "";
								// Leaves out rows whose KUBU matches '*_' or '*__'; under standard
								// LIKE that is a literal asterisk followed by one or two
								// characters. Rows sharing a code and time are ordered by the
								// stock left at the source after the move, largest first.
								if (ctx.ReadRecords.GetSQL("select z1.ZAIK,z1.ASUMPRICE,z1.ATUMIPRICE,"
								 + "  z2.ZAIK,z2.ASUMPRICE,z2.ATUMIPRICE,"
								  + "  p.CODE,p.MOTO,p.HOKAN,p.JITU0,p.KUBU,p.PORDER,p.PEDA,p.BUN"
								 + "  from " + AppStartup.PActTbl + " p," + ctx.KeyJ + " z1," + ctx.KeyJ + " z2," + AppStartup.HeadTbl + " h where FDATE=" + QuoteValue(Fdate) + "" + " and h.CODE=p.CODE and h.OYAK=" + ctx.HikiCount.ToString() + "" + AndPlus(AddBetumei("z1.", ctx.ExtraWhere)) + AndPlus(AddBetumei("z2.", ctx.ExtraWhere)) + " and not((KUBU like " + QuoteValue("*_") + ") or (KUBU like " + QuoteValue("*__") + ")) and z1.CODE=p.CODE and z1.HOKAN=p.MOTO and z2.CODE=p.CODE and z2.HOKAN=p.HOKAN order by p.CODE,p.FTIME,p.MOTO,z1.ZAIK-p.JITU0 desc ,p.PORDER", false, null)) {
									do {
										if (ctx.CodeW == ctx.ReadRecords.Code) {
											break;
										}
										FetchOutOr();
									} while (!(ctx.ReadRecords.Next() == false));
								}
							} while (!TextExtensions.isNull(ctx.CodeW));

							// After all passes, drops the first character of every KUBU of that
							// pattern for the day, with a substring from position 2. For example,
							// '*HC' becomes 'HC'.
							ExeSQL("update " + AppStartup.PActTbl + " set KUBU=" + SQL.Substr("KUBU", 2, 4) + SetInputDate(false) + " where (KUBU like " + QuoteValue("*_") + " or KUBU like " + QuoteValue("*__") + ") and FDATE=" + QuoteValue(Fdate));

							//出庫以外単価更新
							if (ctx.ActRecords.GetSQL("select s.PORDER,s.PEDA,s.BUN,s.CODE,s.HOKAN,s.JITU,s.JITU0,s.APRICE,s.ADTIME,s.ATIME,s.VENDOR,s.AKUBU,s.AKUBU2 from " + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " h where s.FDATE=" + QuoteValue(Fdate) + " and s.KBAN=0 and s.CODE=h.CODE and h.OYAK=" + ctx.HikiCount.ToString() + " and (AKUBU in (" + AppGlobals.ZaikOutKubuSet + "," + QuoteValue("N") + ") or ((AKUBU=" + QuoteValue("A") + ")and(AKUBU2 in (" + AppGlobals.ZaikOutKubuSet + "," + QuoteValue("N") + ")))) Order by s.CODE,s.PORDER,s.PEDA,s.BUN", false, null)) {
								// Each KBAN 0 row whose class is in ZaikOutKubuSet or N, directly
								// or through AKUBU2 under A, goes to ApplyOutbound.
								do {
									FetchOutHold();
								} while (!(ctx.ActRecords.Next() == false));
							}

							// An H-table row of the day goes to ApplyHikiReturn only when no
							// S-table row with the same PORDER, PEDA, BUN and WCODE lies anywhere
							// in the calculation range, not just on this day.
							if (ctx.PriceRows.GetSQL("select h.CODE,h.HOKAN,h.AKUBU,h.AKUBU2,h.JITU0,PORDER,PEDA,BUN,AID from " + AppStartup.HActTbl + " h," + AppStartup.HeadTbl + " n where h.FDATE=" + QuoteValue(Fdate) + " and h.CODE=n.CODE and n.OYAK=" + ctx.HikiCount.ToString() + " and not exists(select PORDER,PEDA,BUN from " + AppStartup.SActTbl + " s where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.BUN=h.BUN and s.WCODE=h.WCODE and s.FDATE>=" + QuoteValue(ctx.FromDate) + " and s.FDATE<=" + QuoteValue(ctx.ToDate) + ")order by h.CODE,h.PORDER,h.PEDA,h.BUN", false, null)) {
								do {
									FetchHPart();
								} while (!(ctx.PriceRows.Next() == false));
							}

							// The day's R-table rows for this level go to ApplySlipDispatch,
							// ordered by code and then SORDER, SEDA, BUN.
							if (ctx.PriceRecords.GetSQL("select r.SORDER,r.SEDA,r.BUN,r.CODE,r.HOKAN,r.JITU0,r.AKUBU,r.AKUBU2 from " + AppStartup.RActTbl + " r," + AppStartup.HeadTbl + " h where r.FDATE=" + QuoteValue(Fdate) + " and r.CODE=h.CODE and h.OYAK=" + ctx.HikiCount.ToString() + " Order by r.CODE,r.SORDER,r.SEDA,r.BUN", false, null)) {
								do {
									FetchRPart();
								} while (!(ctx.PriceRecords.Next() == false));
							}

						} while (!(Md.Next() == false));
						}
					}
					{
						AppStartup.Log.Write(-1, MessageTranslator.TransMsg(31776) + Util.GetDate(FDateEnd), true);
						// After the last day, rebuilds the amount total of every target row from
						// its final price and SOUSUUIN.
						ExeSQL("Update " + ctx.KeyJ + " set SOUKINGAKU=ASUMPRICE*SOUSUUIN" + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
						AppStartup.Counter.Max();
					}
					break;
				case 1:
				{
					//前月を設定
					ExeSQL("Update " + ctx.KeyJ + " set ASUMPRICE=" + SQL.NullFunc0("(select ASUMPRICE from " + AppStartup.ZOldTbl + " zz where Y4MMDD=" + QuoteValue(GetZengetu(heanzen, false)) + " and zz.CODE=" + AddBetumei(ctx.KeyJ, ".CODE") + " and zz.HOKAN=" + AddBetumei(ctx.KeyJ, ".HOKAN") + ")") + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
					// Each target row already holds its previous-month snapshot price. The loops
					// below overwrite it only where a qualifying movement is found.
					if (Options.SetSameItemSamePriceOnReCalc) {
						// Same-price variant: one pass per distinct code with an S or P movement
						// in the range at any location. The chosen price is written to every
						// location of that code.
						if (ctx.LinkRecord.GetSQL("select distinct CODE from " + ctx.KeyJ + " z  where (Exists(select * from " + AppStartup.SActTbl + " s where s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.FDATE>=" + QuoteValue(ctx.FromDate) + " and s.FDATE<=" + QuoteValue(ctx.ToDate) + ") or Exists(select * from " + AppStartup.PActTbl + " p where p.CODE=z.CODE and p.HOKAN=z.HOKAN and p.FDATE>=" + QuoteValue(ctx.FromDate) + " and p.FDATE<=" + QuoteValue(ctx.ToDate) + ")) " + AndPlus(ctx.ExtraWhere) + " order by CODE", false, null)) {
							AppStartup.Counter.Start("Doing...", ctx.LinkRecord.RecordCount, "", true);
							do {
								AppStartup.Counter.Count();
								AppStartup.Counter.CMsg1(ctx.LinkRecord.Code, false);
								// The union merges real movements (KBAN 0) with transfers. A
								// transfer row carries the source location's price as both APRICE
								// and KOUNYUUGAKU and its JITU0 as both quantities. It also has an
								// empty class, zero time and rates, and FTIME '999'. Rows are
								// sorted newest first, so the first qualifying row sets the price.
								if (ctx.ActRecords.GetSQL(MakeUnionSQLStr("Union", new[]{"(Select PORDER,PEDA,AKUBU,AKUBU2,DOSEIBAN,DORIREKIKO,APRICE,KOUNYUUGAKU,JITU,JITU0,VMTIME,                              FDATE,                      FTIME,RATE,CRATE,INPUTDATE from " + AppStartup.SActTbl + " where CODE=" + QuoteValue(ctx.LinkRecord.Code) + " and KBAN=0 and FDATE>=" + QuoteValue(ctx.FromDate) + " and FDATE<=" + QuoteValue(ctx.ToDate) + ")", "(Select PORDER,PEDA," + MojiIns_Cast("") + " ," + MojiIns_Cast("") + " ,DOSEIBAN,DORIREKIKO,z.ASUMPRICE,z.ASUMPRICE,p.JITU0,p.JITU0 ,0      ,p.FDATE as FDATE," + MojiIns_Cast("999") + " as FTIME,0   ,0    ,p.INPUTDATE from " + AppStartup.PActTbl + " p," + ctx.KeyJ + " z " + " where p.CODE=" + QuoteValue(ctx.LinkRecord.Code) + " and p.FDATE>=" + QuoteValue(ctx.FromDate) + " and p.FDATE<=" + QuoteValue(ctx.ToDate) + " and p.CODE=z.CODE and p.MOTO=z.HOKAN" + AndPlus(AddBetumei("z.", ctx.ExtraWhere)) + ")"}, "Order by FDATE desc,FTIME desc"), false, null)) { do {
									ctx.Kubu = Util.GetAKubu(ctx.ActRecords.AccountClass, ctx.ActRecords.AccountClass2);
									// LineQuantity takes OriginalUnitPrice and is passed with the
									// amount to Waru0 below.
									ctx.LineQuantity = ctx.ActRecords.OriginalUnitPrice;
									// A row qualifies if any of these holds: its combined class is
									// in SeikiHaneiSet; SonotaHanei is on and the class is T, Z or
									// G; SokoHanei is on and the row has no account class; or
									// SonotaHaneiSeiban is on for a Q row whose DoSeiban is in
									// fbs_SeibanSet or whose DoRirekiKo is 1.
									if (TextExtensions.In(ctx.Kubu, AppGlobals.SeikiHaneiSet) || (Options.SonotaHanei && TextExtensions.In(ctx.Kubu, new string[]{"T","Z","G"})) || ((Options.SokoHanei && TextExtensions.isNull(ctx.ActRecords.AccountClass)) || (Options.SonotaHaneiSeiban && TextExtensions.In(ctx.ActRecords.AccountClass, new string[]{"Q"}) && (TextExtensions.In(ctx.ActRecords.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(ctx.ActRecords.DoRirekiKo, new int[]{1}))))) {
										decimal AsumPrice;
										// With no account class, the row's KounyuuGaku becomes the
										// price unchanged.
										if (TextExtensions.isNull(ctx.ActRecords.AccountClass)) {
											AsumPrice = ctx.ActRecords.KounyuuGaku;
										} else {
											// With KouteiType 1 and the predicate true for this
											// order and branch, only the CRate-adjusted purchase
											// amount counts. Otherwise the processing amount from
											// VMTime, Rate and CRate is added. Waru0 with
											// LineQuantity, then OrgF45 with PeriodHyoujiTanka and
											// G45, gives the price.
											if (TextExtensions.isNotNull(ctx.ActRecords.AccountClass) && Options.KouteiType == 1 && ctx.IsSeikiPredicate(ctx.ActRecords.POrder, ctx.ActRecords.ProcessBranch, 0, ctx.ActRecords.AccountClass)) {
												ctx.AmountM = Util.CalcGaku(ctx.ActRecords.KounyuuGaku, ctx.ActRecords.CRate);
											} else {
												ctx.AmountM = Util.CalcGaku(ctx.ActRecords.KounyuuGaku, ctx.ActRecords.CRate) + Util.CalcKakouGaku_New(ctx.ActRecords.VMTime, decimal.Zero, ctx.ActRecords.Rate, ctx.ActRecords.CRate);
											}
											ctx.AmountT = Util.Waru0(ctx.AmountM, ctx.LineQuantity);

											AsumPrice = Util.OrgF45(ctx.AmountT, Options.PeriodHyoujiTanka, Options.G45);
										}
										ExeSQL("update " + ctx.KeyJ + " set ASUMPRICE=" + ParenthesizeNumber(AsumPrice) + SetInputDate(false) + " where CODE=" + QuoteValue(ctx.LinkRecord.Code) + AndPlus(ctx.ExtraWhere));
										// The break ends the scan at the newest qualifying row, so
										// older rows never override it.
										break;
									}
								} while (!(ctx.ActRecords.Next() == false));
								}
							} while (!(ctx.LinkRecord.Next() == false));
							ExeSQL("Update " + ctx.KeyJ + " set SOUKINGAKU=ASUMPRICE*SOUSUUIN" + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
							AppStartup.Counter.Max();
						}
					} else {
						// Per-location variant: one row per code and location with a movement in
						// the range. Each is read into LinkRecord so its ASUMPRICE can be set and
						// posted back.
						if (ctx.LinkRecord.GetSQL("select " + ctx.ColumnPrefix + "CODE,HOKAN,ASUMPRICE,INPUTDATE,INPUTUSER from " + ctx.KeyJ + " z  where (Exists(select * from " + AppStartup.SActTbl + " s where s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.FDATE>=" + QuoteValue(ctx.FromDate) + " and s.FDATE<=" + QuoteValue(ctx.ToDate) + ") or Exists(select * from " + AppStartup.PActTbl + " p where p.CODE=z.CODE and p.HOKAN=z.HOKAN and p.FDATE>=" + QuoteValue(ctx.FromDate) + " and p.FDATE<=" + QuoteValue(ctx.ToDate) + ")) " + AndPlus(ctx.ExtraWhere) + " order by CODE,HOKAN", false, null)) {
							AppStartup.Counter.Start("Doing...", ctx.LinkRecord.RecordCount, "", true);
							do {
								AppStartup.Counter.Count();
								AppStartup.Counter.CMsg1(ctx.LinkRecord.Code, false);
								AppStartup.Counter.CMsg2(ctx.LinkRecord.Hokan, false);
								// Same union as the same-price variant, narrowed to this location
								// on both sides.
								if (ctx.ActRecords.GetSQL(MakeUnionSQLStr("Union", new[]{"(Select PORDER,PEDA,AKUBU,AKUBU2,DOSEIBAN,DORIREKIKO,APRICE,KOUNYUUGAKU,JITU,JITU0,VMTIME,                              FDATE,                      FTIME,RATE,CRATE,INPUTDATE from " + AppStartup.SActTbl + " where CODE=" + QuoteValue(ctx.LinkRecord.Code) + " and HOKAN=" + QuoteValue(ctx.LinkRecord.Hokan) + " and KBAN=0 and FDATE>=" + QuoteValue(ctx.FromDate) + " and FDATE<=" + QuoteValue(ctx.ToDate) + ")", "(Select PORDER,PEDA," + MojiIns_Cast("") + " ," + MojiIns_Cast("") + " ,DOSEIBAN,DORIREKIKO,z.ASUMPRICE,z.ASUMPRICE,p.JITU0,p.JITU0 ,0      ,p.FDATE as FDATE," + MojiIns_Cast("999") + " as FTIME,0   ,0    ,p.INPUTDATE from " + AppStartup.PActTbl + " p," + ctx.KeyJ + " z " + " where p.CODE=" + QuoteValue(ctx.LinkRecord.Code) + " and p.HOKAN=" + QuoteValue(ctx.LinkRecord.Hokan) + " and p.FDATE>=" + QuoteValue(ctx.FromDate) + " and p.FDATE<=" + QuoteValue(ctx.ToDate) + " and p.CODE=z.CODE and p.MOTO=z.HOKAN" + AndPlus(AddBetumei("z.", ctx.ExtraWhere)) + ")"}, "Order by FDATE desc,FTIME desc"), false, null)) { do {
									ctx.Kubu = Util.GetAKubu(ctx.ActRecords.AccountClass, ctx.ActRecords.AccountClass2);
									ctx.LineQuantity = ctx.ActRecords.OriginalUnitPrice;
									if (TextExtensions.In(ctx.Kubu, AppGlobals.SeikiHaneiSet) || (Options.SonotaHanei && TextExtensions.In(ctx.Kubu, new string[]{"T","Z","G"})) || ((Options.SokoHanei && TextExtensions.isNull(ctx.ActRecords.AccountClass)) || (Options.SonotaHaneiSeiban && TextExtensions.In(ctx.ActRecords.AccountClass, new string[]{"Q"}) && (TextExtensions.In(ctx.ActRecords.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(ctx.ActRecords.DoRirekiKo, new int[]{1}))))) {
										if (TextExtensions.isNull(ctx.ActRecords.AccountClass)) {
											ctx.LinkRecord.ASumPrice = ctx.ActRecords.KounyuuGaku;
											break;
										} else {
											if (TextExtensions.isNotNull(ctx.ActRecords.AccountClass) && Options.KouteiType == 1 && ctx.IsSeikiPredicate(ctx.ActRecords.POrder, ctx.ActRecords.ProcessBranch, 0, ctx.ActRecords.AccountClass)) {
												ctx.AmountM = Util.CalcGaku(ctx.ActRecords.KounyuuGaku, ctx.ActRecords.CRate);
											} else {
												ctx.AmountM = Util.CalcGaku(ctx.ActRecords.KounyuuGaku, ctx.ActRecords.CRate) + Util.CalcKakouGaku_New(ctx.ActRecords.VMTime, decimal.Zero, ctx.ActRecords.Rate, ctx.ActRecords.CRate);
											}
											ctx.AmountT = Util.Waru0(ctx.AmountM, ctx.LineQuantity);

											ctx.LinkRecord.ASumPrice = Util.OrgF45(ctx.AmountT, Options.PeriodHyoujiTanka, Options.G45);
											break;
										}
									}
								} while (!(ctx.ActRecords.Next() == false));
								}
								// Posts every row, even when nothing qualified; such a row writes
								// back the snapshot price it was read with.
								ctx.LinkRecord.Post(true, false, true);
							} while (!(ctx.LinkRecord.Next() == false));
							// The amount rebuild and Counter.Max run only when the location query
							// returned rows.
							ExeSQL("Update " + ctx.KeyJ + " set SOUKINGAKU=ASUMPRICE*SOUSUUIN" + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
							AppStartup.Counter.Max();
						}
					}

					break;
				}
				case 2:
				case 3:
				{
					//まずアイテムマスターにあるのならばその値をセットしておく
					AppStartup.Counter.Start("SOUKINGAKU...", 0, "", true);
					string Calc_DupFix = "";
					// In previous-month mode, prefixes ExtraWhere with the target table name so
					// correlated subqueries match only the current snapshot row, e.g. 'and
					// <table>.Y4MMDD=...'.
					if (!CalcTougetuMode) {
						Calc_DupFix = " and " + ctx.KeyJ + "." + ctx.ExtraWhere;
					}
					// Rows still priced at 0 first take the average master SSUMPRICE for the same
					// code and location. Rows still at 0 after that take the master row whose BUMO
					// equals the item's MAINBUMO.
					ExeSQLNoInputDate("update " + ctx.KeyJ + " set ASUMPRICE=(Select avg(SSUMPRICE) from " + AppStartup.ItemTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + " group by CODE,HOKAN)" + "where Exists(Select CODE,HOKAN from " + AppStartup.ItemTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + ") and ASUMPRICE=0");
					ExeSQLNoInputDate("update " + ctx.KeyJ + " set ASUMPRICE=(Select i.SSUMPRICE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ctx.KeyJ + "." + "CODE" + Calc_DupFix + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO)" + "where Exists(Select i.CODE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ctx.KeyJ + "." + "CODE" + Calc_DupFix + " and i.CODE=h.CODE and i.BUMO=h.MAINBUMO)" + " and ASUMPRICE=0");
					string StrKubu2 = "";
					// StrKubu2 lists the classes counted for quantity. G is appended only after
					// the quantity subqueries are built, so with SonotaHanei on, G movements add
					// to amounts but not to quantities.
					StrKubu2 = AppGlobals.SeikiHaneiKubu;

					if (Options.SonotaHanei) {
						StrKubu2 = StrKubu2 + "," + QuoteValue("T") + "," + QuoteValue("Z");
					}

					string Calc_DupFix_SonotaS1 = "";
					string Calc_DupFix_SonotaS2 = "";
					if (Options.SonotaHaneiSeiban) {
						// With SonotaHaneiSeiban on, Q movements also count when DOSEIBAN is 1, 2
						// or 4 or DORIREKIKO is 1. S2 is the same clause for queries that alias
						// the table as s.
						Calc_DupFix_SonotaS1 = " or ((DOSEIBAN in(1,2,4)  or DORIREKIKO=1 ) and AKUBU=" + QuoteValue("Q") + ")";
						Calc_DupFix_SonotaS2 = " or ((s.DOSEIBAN in(1,2,4)  or s.DORIREKIKO=1 ) and AKUBU=" + QuoteValue("Q") + ")";
					}

					string Calc_DupFix_S1_1 = "";
					// Quantity received per code and location in the range: the sum of JITU0 over
					// KBAN 0 S-table rows of the counted classes.
					Calc_DupFix_S1_1 = NullFunc0("(select sum(JITU0) from " + AppStartup.SActTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + " and (AKUBU in (" + StrKubu2 + ")" + Calc_DupFix_SonotaS1 + ") and KBAN=0 and FDATE>=" + QuoteValue(ctx.FromDate) + " and FDATE<=" + QuoteValue(ctx.ToDate) + " group by CODE,HOKAN)");
					string Calc_DupFix_S1_1_CKazu = "";
					// In current-month mode the quantity stored in SOUSUUIN has no upper date
					// bound, so it counts every movement from the range start on. In
					// previous-month mode it equals the bounded sum.
					if (CalcTougetuMode) {
						Calc_DupFix_S1_1_CKazu = NullFunc0("(select sum(JITU0) from " + AppStartup.SActTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + " and (AKUBU in (" + StrKubu2 + ")" + Calc_DupFix_SonotaS1 + ") and KBAN=0 and FDATE>=" + QuoteValue(ctx.FromDate) + " group by CODE,HOKAN)");
					} else {
						Calc_DupFix_S1_1_CKazu = Calc_DupFix_S1_1;
					}

					if (Options.SonotaHanei) {
						StrKubu2 = StrKubu2 + "," + QuoteValue("G");

					}

					string Porder_Calc = "";
					string Calc_DupFix_S1_3 = "";
					string Calc_DupFix_S1_3_CKin = "";
					if (Options.KouteiType == 1) {
						// Purchase amount plus the processing cost (ADTIME + ATIME*JITU0)*RATE.
						// The cost is added only when the condition IsNull builds for the slip's
						// JCODE holds. Example: 1000 + (10 + 2*5)*30 = 1600.
						Porder_Calc = "s.KOUNYUUGAKU+(case when (" + IsNull("p.JCODE", false) + ") then ((s.ADTIME+s.ATIME*s.JITU0)*s.RATE) else 0 end)";
						if (Options.UseFukusuuCurre) {
							// A positive CRATE multiplies the amount and a negative one divides it
							// by its absolute value: 1600 with CRATE -4 gives 400. A CRATE of 0
							// leaves the amount unchanged.
							Porder_Calc = "(" + SQL.Case("Case ", new System.Collections.Generic.List<string>{"when s.CRATE>0 then ((" + Porder_Calc + ")*s.CRATE)", "when s.CRATE<0 then ((" + Porder_Calc + ")/(-s.CRATE))"}, "else (" + Porder_Calc + ") end") + ")";
						}
						Calc_DupFix_S1_3 = NullFunc0("(select sum(" + Porder_Calc + ") from " + AppStartup.SActTbl + " s left join " + AppStartup.SlipTbl + " p on s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=p.KBAN  where s.CODE=" + ctx.KeyJ + "." + "CODE and s.HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + " and (AKUBU in (" + StrKubu2 + ")" + Calc_DupFix_SonotaS2 + ") and s.KBAN=0 and s.FDATE>=" + QuoteValue(ctx.FromDate) + " and s.FDATE<=" + QuoteValue(ctx.ToDate) + " group by s.CODE,s.HOKAN)");
						if (CalcTougetuMode) {
							// The unbounded variant is made by removing text, so the removed
							// fragment must match, character for character, the one written a line
							// above. The same holds at the other two such replacements.
							Calc_DupFix_S1_3_CKin = Calc_DupFix_S1_3.Replace(" and s.FDATE<=" + QuoteValue(ctx.ToDate), "");
						} else {
							Calc_DupFix_S1_3_CKin = Calc_DupFix_S1_3;
						}
					} else {
						// Without KouteiType 1, the processing cost is always added and no slip
						// join is made.
						Porder_Calc = "KOUNYUUGAKU+(ADTIME+ATIME*JITU0)*RATE";
						if (Options.UseFukusuuCurre) {
							Porder_Calc = "(" + SQL.Case("Case ", new System.Collections.Generic.List<string>{"when s.CRATE>0 then ((" + Porder_Calc + ")*s.CRATE)", "when s.CRATE<0 then ((" + Porder_Calc + ")/(-s.CRATE))"}, "else (" + Porder_Calc + ") end") + ")";
						}
						Calc_DupFix_S1_3 = NullFunc0("(select sum(" + Porder_Calc + ") from " + AppStartup.SActTbl + " s where s.CODE=" + ctx.KeyJ + "." + "CODE and s.HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + " and (AKUBU in (" + StrKubu2 + ")" + Calc_DupFix_SonotaS1 + ") and KBAN=0 and FDATE>=" + QuoteValue(ctx.FromDate) + " and FDATE<=" + QuoteValue(ctx.ToDate) + " group by CODE,HOKAN)");
						if (CalcTougetuMode) {
							Calc_DupFix_S1_3_CKin = Calc_DupFix_S1_3.Replace(" and FDATE<=" + QuoteValue(ctx.ToDate), "");
						} else {
							Calc_DupFix_S1_3_CKin = Calc_DupFix_S1_3;
						}
					}

					string Calc_DupFix_S1_2 = "";
					string Calc_DupFix_S1_2_CKazu = "";
					string Calc_DupFix_S1_2_1 = "";
					string Calc_DupFix_S1_2_1_CKin = "";
					if (Options.SokoHanei) {
						// With SokoHanei on, P-table transfer quantities also count, except KUBU
						// HC and ZC. Their value is the quantity times the ASUMPRICE at the source
						// location (z joined on MOTO).
						Calc_DupFix_S1_2 = "+" + NullFunc0("(select sum(JITU0) from " + AppStartup.PActTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + "  and FDATE>=" + QuoteValue(ctx.FromDate) + " and FDATE<=" + QuoteValue(ctx.ToDate) + AndPlus(NotInOrNull("KUBU", QuoteValue("HC") + "," + QuoteValue("ZC"))) + " group by CODE,HOKAN)");
						if (CalcTougetuMode) {
							Calc_DupFix_S1_2_CKazu = "+" + NullFunc0("(select sum(JITU0) from " + AppStartup.PActTbl + " where CODE=" + ctx.KeyJ + "." + "CODE and HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + "  and FDATE>=" + QuoteValue(ctx.FromDate) + AndPlus(NotInOrNull("KUBU", QuoteValue("HD") + "," + QuoteValue("ZC"))) + " group by CODE,HOKAN)");
						} else {
							Calc_DupFix_S1_2_CKazu = Calc_DupFix_S1_2;
						}
						Calc_DupFix_S1_2_1 = "+" + NullFunc0("(select sum(p.JITU0*z.ASUMPRICE) from " + AppStartup.PActTbl + " p," + ctx.KeyJ + " z  where p.CODE=" + ctx.KeyJ + "." + "CODE and p.HOKAN=" + ctx.KeyJ + "." + "HOKAN" + Calc_DupFix + "  and p.FDATE>=" + QuoteValue(ctx.FromDate) + " and p.FDATE<=" + QuoteValue(ctx.ToDate) + AndPlus(NotInOrNull("KUBU", QuoteValue("HC") + "," + QuoteValue("ZC"))) + " and p.CODE=z.CODE and p.MOTO=z.HOKAN" + " group by p.CODE,p.HOKAN)");
						if (CalcTougetuMode) {
							Calc_DupFix_S1_2_1_CKin = Calc_DupFix_S1_2_1.Replace(" and p.FDATE<=" + QuoteValue(ctx.ToDate), "");
						} else {
							Calc_DupFix_S1_2_1_CKin = Calc_DupFix_S1_2_1;
						}
					} else {
						Calc_DupFix_S1_2 = "";
						Calc_DupFix_S1_2_1 = "";
					}

					// PZaikDate is the base date for the opening-balance snapshot: empty in
					// current mode, the previous month start otherwise, and the term start in mode
					// 3. zaikOldMode0 records whether a snapshot exists for GetKisho of that date
					// and is passed to GetZengetu.
					string PZaikDate = "";
					if (!CalcTougetuMode) {
						PZaikDate = Options.ZengetuStartDate;
					}
					bool zaikOldMode0 = false;
					if (Options.JituTankaH == 3) {
						if (ZenkiMode) {
							PZaikDate = Options.ZenkiStartDate;
						} else {
							PZaikDate = Options.ToukiStartDate;
						}
						zaikOldMode0 = 0 < GetInt("Select Count(*) from " + AppStartup.ZOldTbl + " where Y4MMDD=" + QuoteValue(GetKisho(PZaikDate)));
					}
					string KyangZaikSQL = " where zo.Y4MMDD=" + QuoteValue(GetZengetu(PZaikDate, zaikOldMode0)) + " and zo.CODE=" + ctx.KeyJ + ".CODE and zo.HOKAN=" + ctx.KeyJ + ".HOKAN ";

					string Calc_DupFix_S1_1_Z = "";
					string Calc_KagakuIns_1_1 = "";
					// Opening quantity and value come from the snapshot row with the same code and
					// location.
					Calc_DupFix_S1_1_Z = NullFunc0("(select ZAIK from " + AppStartup.ZOldTbl + " zo " + KyangZaikSQL + ")");
					Calc_KagakuIns_1_1 = NullFunc0("(select ZAIK*ASUMPRICE from " + AppStartup.ZOldTbl + " zo " + KyangZaikSQL + ")");
					AppStartup.Counter.Start("ASUMPRICE...", 0, "", true);

					// One statement sets three columns. ASUMPRICE is (opening value plus range
					// amounts) divided by (opening quantity plus range quantities), or 0 when that
					// quantity is 0. SOUSUUIN and SOUKINGAKU use the unbounded current-month
					// variants. Example: 10 at 100 (1000) plus 5 received for 600 gives 1600 / 15
					// ≈ 106.67.
					ExeSQL("update " + ctx.KeyJ + " set ASUMPRICE=(Select " + SQL.Case("SOUSUUIN_DUM", new System.Collections.Generic.List<string>{"When 0 Then 0"}, "else SOUKINGAKU_DUM/SOUSUUIN_DUM end") + "\r\n" + "from (Select (" + Calc_DupFix_S1_1_Z + ")+(" + Calc_DupFix_S1_1 + Calc_DupFix_S1_2 + ") as SOUSUUIN_DUM\r\n" + "," + Calc_KagakuIns_1_1 + "+(" + Calc_DupFix_S1_3 + Calc_DupFix_S1_2_1 + ") as SOUKINGAKU_DUM\r\n" + ",CODE,HOKAN from " + ctx.KeyJ + PlusWhere(ctx.ExtraWhere) + ") DUMTBL \r\n" + "where DUMTBL.CODE=" + ctx.KeyJ + ".CODE and DUMTBL.HOKAN=" + ctx.KeyJ + ".HOKAN)\r\n" + ",SOUSUUIN=(Select SOUSUUIN_DUM\r\n" + "from (Select (" + Calc_DupFix_S1_1_Z + ")+(" + Calc_DupFix_S1_1_CKazu + Calc_DupFix_S1_2_CKazu + ") as SOUSUUIN_DUM\r\n" + ",CODE,HOKAN from " + ctx.KeyJ + PlusWhere(ctx.ExtraWhere) + ") DUMTBL \r\n" + "where DUMTBL.CODE=" + ctx.KeyJ + ".CODE and DUMTBL.HOKAN=" + ctx.KeyJ + ".HOKAN)\r\n" + ",SOUKINGAKU=(Select SOUKINGAKU_DUM\r\n" + "from (Select (" + Calc_KagakuIns_1_1 + ")+(" + Calc_DupFix_S1_3_CKin + Calc_DupFix_S1_2_1_CKin + ") as SOUKINGAKU_DUM\r\n" + ",CODE,HOKAN from " + ctx.KeyJ + PlusWhere(ctx.ExtraWhere) + ") DUMTBL \r\n" + "where DUMTBL.CODE=" + ctx.KeyJ + ".CODE and DUMTBL.HOKAN=" + ctx.KeyJ + ".HOKAN)\r\n" + "" + SetInputDate(false) + "\r\n" + "" + PlusWhere(ctx.ExtraWhere));
					if (Options.SetSameItemSamePriceOnReCalc) {
						// Then every location of a code gets the quantity-weighted average of its
						// locations' prices. Example: 10 at 100 and 30 at 120 give 4600 / 40 =
						// 115. The result is 0 when the code's total quantity is 0.
						ExeSQL("Update " + ctx.KeyJ + " set ASUMPRICE=(Select " + SQL.Case("Sum(z.SOUSUUIN)", new System.Collections.Generic.List<string>{"When 0 Then 0"}, "else Sum(z.ASUMPRICE*z.SOUSUUIN)/Sum(z.SOUSUUIN) end") + "\r\n" + "from " + ctx.KeyJ + " z where z.CODE=" + ctx.KeyJ + ".CODE" + AndPlus(AddBetumei("z.", ctx.ExtraWhere)) + ")\r\n" + "" + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
					}
					break;
				}
				case 9:

					// Mode 9 copies the price from the previous period through MakeZengetuStr and
					// rebuilds the amount from it.
					AppStartup.Counter.Start("Doing...", 0, "", true);
					ExeSQL("update " + ctx.KeyJ + " set ASUMPRICE=" + MakeZengetuStr("ASUMPRICE", ctx.KeyJ, heanzen) + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
					ExeSQL("Update " + ctx.KeyJ + " set SOUKINGAKU=ASUMPRICE*SOUSUUIN" + SetInputDate(false) + PlusWhere(ctx.ExtraWhere));
					break;

			} //switch



			// Reached after any case, including a JituTankaH value with no matching case.
			EndTransWithMsg("CalcAPriceZaik");
			return;
		} catch (Exception ex) {
			// An exception from any SQL or record set step is shown with message 31777 and rolled
			// back through RBTransShowErrOldStyle. The method then returns without rethrowing.
			RBTransShowErrOldStyle(MessageTranslator.TransMsg(31777), ex, "CalcAPriceZaik");
			return;
		} finally {
			// Runs after success, after an exception and after the cancel return in mode 0. It
			// frees all six record sets and stops the counter.
			ctx.LinkRecord.Free();


			ctx.ActRecords.Free();


			ctx.PriceRecords.Free();


			Md.Free();


			ctx.ReadRecords.Free();


			ctx.PriceRows.Free();

			AppStartup.Counter.Stop();
		}


	}


}
}
