/*
 * Posts single transactions to stock rows in the KeyJ table, which are keyed by CODE and HOKAN
 * plus ExtraWhere. Each CalcContext method loads the stock row into LinkRecord and adjusts its
 * quantity (ZAIK), its unit prices and its in, out and deduction counters. It then posts the row
 * and writes the resulting unit price back to the matching action table with plain update
 * statements. The methods share CalcContext fields such as Kubu, LineQuantity, the Amount values
 * and the Code strings, so each call overwrites what the previous one left. PriceSearchState
 * builds the SQL for a tank-price search, and ParentPartsCollector gathers distinct parent part
 * codes.
 */
using System;
using System.Collections.Generic;

namespace AlneNix {
	public partial class InventoryCalculator : SqlBuilder {
		/// <summary>
		/// The values are numbered explicitly as 0, 1 and 2.
		/// </summary>
		public enum TLockTimeOutResult {
			Success=0,
			Err,
			Timeout
		}

		#region CalcContext
		private sealed partial class CalcContext {
			#region ApplyInbound
			/// <summary>
			/// Receives one action row into stock and, for pricing classes, recomputes the average
			/// prices ASUMPRICE and ATUMIPRICE before adding the quantity.
			/// </summary>
			internal void ApplyInbound() {
				Kubu = SqlBuilder.Util.GetAKubu(ActRecords.AccountClass, ActRecords.AccountClass2);
				LineQuantity = ActRecords.OriginalUnitPrice;
				// Class "G" adds no quantity, so the averages below divide by the existing stock
				// alone.
				if( Kubu == "G" ) {
					AmountG = 0m;
				}
				else {
					AmountG = LineQuantity;
				}
				string StockSql = "select " + ColumnPrefix + "CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE,TMIN,TMOUT,TMOIN,TMOOUT,TMHIKI,TMOHIKI,INPUTDATE,INPUTUSER from " + KeyJ
					+ " where CODE=" + Owner.QuoteValue(ActRecords.Code)
					+ " and HOKAN=" + Owner.QuoteValue(ActRecords.Hokan)
					+ Owner.AndPlus(ExtraWhere);
				// If the stock row cannot be read, nothing is changed.
				if( !LinkRecord.GetSQL(StockSql, false, null) ) { return; }

				bool IsSeiki = IsSeikiPredicate(ActRecords.POrder, ActRecords.ProcessBranch, ActRecords.BatchNumber, ActRecords.AccountClass);
				// With KouteiType 1 and a seiki row, only the purchase amount counts. Otherwise
				// the processing amount from VMTime is added.
				if( Owner.Options.KouteiType == 1 && IsSeiki ) {
					AmountM = SqlBuilder.Util.CalcGaku(ActRecords.KounyuuGaku, ActRecords.CRate);
				}
				else {
					AmountM = SqlBuilder.Util.CalcGaku(ActRecords.KounyuuGaku, ActRecords.CRate)
						+ SqlBuilder.Util.CalcKakouGaku_New(ActRecords.VMTime, 0m, ActRecords.Rate, ActRecords.CRate);
				}
				// AmountN starts from AmountM and then collects the cost of deducted parts.
				AmountN = AmountM;

				if( (Owner.Options.SonotaHanei && Kubu == "T") || HikiCount < 255 ) {
					string HikiSql = "select z.ATUMIPRICE,h.CODE,h.HOKAN,JITU0,PORDER,PEDA,BUN,h.AKUBU,h.AKUBU2,h.FDATE,h.AID from " + AppStartup.HActTbl + " h," + KeyJ
						+ " z where PORDER=" + Owner.QuoteValue(ActRecords.POrder)
						+ " and PEDA=" + ActRecords.ProcessBranch.ToString()
						+ " and BUN=" + ActRecords.Portion.ToString()
						+ " and WCODE=" + Owner.QuoteValue(ActRecords.WCode)
						+ " and z.CODE=h.CODE and z.HOKAN=h.HOKAN"
						+ Owner.AndPlus(Owner.AddBetumei("z.", ExtraWhere));
					if( PriceRows.GetSQL(HikiSql, false, null) ) {
						// Do-while: the first row is read on GetSQL's success, and Next moves to
						// the following row.
						do {
							// Part costs are added row by row here, except for seiki rows with
							// KoutHiki 1, which are summed in one grouped query below.
							if( !IsSeiki || ActRecords.KoutHiki != 1 ) {
								AmountN += PriceRows.ATumiPrice * PriceRows.OriginalUnitPrice;
							}
							CodeQ = SqlBuilder.Util.GetAKubu(PriceRows.AccountClass, PriceRows.AccountClass2);
							// The FDate range test compares strings, so it orders correctly only
							// for dates of equal width.
							if( Kubu == CodeQ || (string.Compare(PriceRows.FDate, FromDate) >= 0 && string.Compare(PriceRows.FDate, ToDate) <= 0) ) {
								CodeR = "";
								CodeS = "";
								// Exactly one of CodeR and CodeS gets a counter update: TMHIKI for
								// seiki classes, TMOHIKI for the rest.
								if( CodeQ.In(AppGlobals.SeikiHaneiSet) ) {
									CodeR = ",TMHIKI=TMHIKI+" + Owner.ParenthesizeNumber(PriceRows.OriginalUnitPrice);
								}
								else {
									CodeS = ",TMOHIKI=TMOHIKI+" + Owner.ParenthesizeNumber(PriceRows.OriginalUnitPrice);
								}
								Owner.ExeSQL("update " + KeyJ + " set ZAIK=ZAIK-" + Owner.ParenthesizeNumber(PriceRows.OriginalUnitPrice) + CodeR + CodeS + Owner.SetInputDate(false)
									+ " where CODE=" + Owner.QuoteValue(PriceRows.Code)
									+ " and HOKAN=" + Owner.QuoteValue(PriceRows.Hokan)
									+ Owner.AndPlus(ExtraWhere));
								// The deduction row gets the part's current ATUMIPRICE as HPRICE.
								if( CodeQ.In(AppGlobals.SeikiHaneiSet) || (Owner.Options.SonotaHanei && CodeQ.In(new string[]{"T", "Z", "G"})) ) {
									Owner.ExeSQL("update " + AppStartup.HActTbl + " set HPRICE=" + Owner.ParenthesizeNumber(PriceRows.ATumiPrice) + Owner.SetInputDate(false)
										+ " where AID=" + PriceRows.AccountId.ToString());
								}
							}
						} while ( PriceRows.Next() );
					}
					if( IsSeiki && ActRecords.KoutHiki == 1 ) {
						string SumSql = "Select Sum(JITU0*ATUMIPRICE) as HPRICE,Sum(JITU) as JITU,Min(h.KVOL) as KVOL from " + AppStartup.HActTbl + " a," + KeyJ + " z ," + AppStartup.HikiTbl + " h  \r\nwhere a.CODE=z.CODE and a.HOKAN=z.HOKAN and a.PORDER=" + Owner.QuoteValue(ActRecords.POrder)
							+ " and a.PEDA=" + ActRecords.ProcessBranch.ToString()
							+ "\r\n and h.HID =a.HID \r\n"
							+ Owner.AndPlus(Owner.AddBetumei("z.", ExtraWhere))
							+ "\r\ngroup by a.CODE";
						if( PriceRows.GetSQL(SumSql, false, null) ) {
							decimal HikiTotal = 0m;
							do {
								// HPrice is scaled by this action's UnitPrice against the row's
								// UnitPrice, then by the row's KVOL against the action's
								// KeyVolume, through two Waru0 calls.
								decimal HikiPrice = SqlBuilder.Util.Waru0(PriceRows.HPrice * ActRecords.UnitPrice, PriceRows.UnitPrice);
								HikiPrice = SqlBuilder.Util.Waru0(HikiPrice * PriceRows.KeyVolume, ActRecords.KeyVolume);
								HikiTotal += HikiPrice;
							} while ( PriceRows.Next() );
							AmountN += HikiTotal;
						}
					}
				}
				// For batch rows, the deduction updates already run stay in place, but LinkRecord
				// is neither changed nor posted.
				if( ActRecords.BatchNumber > 0 ) { return; }

				if( Kubu.In(AppGlobals.SeikiHaneiSet)
					|| (Owner.Options.SonotaHanei && Kubu.In(new string[]{"T", "Z", "G"}))
					|| ((ActRecords.DoSeiban.In(AppGlobals.fbs_SeibanSet) || ActRecords.DoRirekiKo.In(new int[]{1}))
						&& Owner.Options.SonotaHaneiSeiban && Kubu.In(new string[]{"Q"})) ) {
					// With stock on hand, both prices become the value-weighted average of the
					// existing stock and this receipt, over stock plus AmountG.
					if( LinkRecord.StockQuantity2 > 0m ) {
						AmountT = SqlBuilder.Util.Waru0(LinkRecord.StockQuantity2 * LinkRecord.ASumPrice + AmountM, LinkRecord.StockQuantity2 + AmountG);
						LinkRecord.ASumPrice = SqlBuilder.Util.OrgF45(AmountT, Owner.Options.PeriodHyoujiTanka, Owner.Options.G45);
						AmountN = SqlBuilder.Util.Waru0(LinkRecord.StockQuantity2 * LinkRecord.ATumiPrice + AmountN, LinkRecord.StockQuantity2 + AmountG);
						LinkRecord.ATumiPrice = SqlBuilder.Util.OrgF45(AmountN, Owner.Options.PeriodHyoujiTanka, Owner.Options.G45);
					}
					else if( LinkRecord.StockQuantity2 + LineQuantity > 0m ) {
						AmountT = SqlBuilder.Util.Waru0(AmountM, AmountG);
						LinkRecord.ASumPrice = SqlBuilder.Util.OrgF45(AmountT, Owner.Options.PeriodHyoujiTanka, Owner.Options.G45);
						LinkRecord.ATumiPrice = SqlBuilder.Util.Waru0(AmountN, LineQuantity);
					}
				}
				// "G" and "F" leave the quantity alone. Otherwise seiki classes count into TimeIn
				// and the rest into TimeOfficeIn.
				if( Kubu.NotIn(new string[]{"G", "F"}) ) {
					LinkRecord.StockQuantity2 = LinkRecord.StockQuantity2 + AmountG;
					if( Kubu.In(AppGlobals.SeikiHaneiSet) ) {
						LinkRecord.TimeIn = LinkRecord.TimeIn + AmountG;
					}
					else {
						LinkRecord.TimeOfficeIn = LinkRecord.TimeOfficeIn + AmountG;
					}
				}
				// A single Post writes all the LinkRecord changes made above.
				LinkRecord.Post(true, false, true);
			}
			#endregion

			#region ApplyOutbound
			internal void ApplyOutbound() {
				Kubu = SqlBuilder.Util.GetAKubu(ActRecords.AccountClass, ActRecords.AccountClass2);
				string StockSql = "select " + ColumnPrefix + "CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE,TMIN,TMOUT,TMOIN,TMOOUT,TMHIKI,TMOHIKI,INPUTDATE,INPUTUSER from " + KeyJ
					+ " where CODE=" + Owner.QuoteValue(ActRecords.Code)
					+ " and HOKAN=" + Owner.QuoteValue(ActRecords.Hokan)
					+ Owner.AndPlus(ExtraWhere);
				if( LinkRecord.GetSQL(StockSql, false, null) ) {
					// Before the quantity drops, the current ATUMIPRICE is stored as APRICE on the
					// matching shipment line with KBAN=0.
					if( Owner.Options.SonotaHanei && Kubu.In(AppGlobals.ZaikOutKubuSetch) ) {
						Owner.ExeSQL("update " + AppStartup.SActTbl + " set APRICE=" + Owner.ParenthesizeNumber(LinkRecord.ATumiPrice) + Owner.SetInputDate(false)
							+ " where PORDER=" + Owner.QuoteValue(ActRecords.POrder)
							+ " and PEDA=" + ActRecords.ProcessBranch.ToString()
							+ " and BUN=" + ActRecords.Portion.ToString()
							+ " and KBAN=0");
					}
					// OriginalUnitPrice is the quantity taken out here. If the stock row is not
					// found, nothing happens.
					LinkRecord.StockQuantity2 = LinkRecord.StockQuantity2 - ActRecords.OriginalUnitPrice;
					LinkRecord.TMOOut = LinkRecord.TMOOut + ActRecords.OriginalUnitPrice;
					LinkRecord.Post(true, false, true);
				}
			}
			#endregion

			#region ApplyTransfer
			internal void ApplyTransfer() {
				// Moves stock from Moto to Hokan. Kinds HC and ZC only reduce the source.
				// Destination prices are averaged only with SokoHanei on.
				if( Owner.Options.SokoHanei && ReadRecords.Kubu.NotIn(new string[]{"HC", "ZC"}) ) {
					LinkRecord.GetSQL("Select ZAIK,ASUMPRICE,ATUMIPRICE,INPUTDATE,INPUTUSER from " + KeyJ
						+ " where CODE=" + Owner.QuoteValue(ReadRecords.Code)
						+ " and HOKAN=" + Owner.QuoteValue(ReadRecords.Hokan)
						+ Owner.AndPlus(ExtraWhere), false, null);
					// If the destination would not end up with positive stock, its prices are left
					// unchanged.
					if( LinkRecord.StockQuantity2 + ReadRecords.OriginalUnitPrice <= 0.0m ) {
						CodeV = "";
					}
					else {
						// An empty destination takes the incoming prices, from columns 1 and 2, as
						// they are.
						if( LinkRecord.StockQuantity2 <= 0m ) {
							AmountT = ReadRecords.GetDcm(1);
							AmountN = ReadRecords.GetDcm(2);
						}
						else {
							// Otherwise each price is weighted by quantity between the existing
							// stock and the incoming amount.
							AmountT = SqlBuilder.Util.Waru0(LinkRecord.StockQuantity2 * LinkRecord.ASumPrice + SqlBuilder.Util.Gf45(ReadRecords.OriginalUnitPrice * ReadRecords.GetDcm(1)), LinkRecord.StockQuantity2 + ReadRecords.OriginalUnitPrice);
							AmountN = SqlBuilder.Util.Waru0(LinkRecord.StockQuantity2 * LinkRecord.ATumiPrice + SqlBuilder.Util.Gf45(ReadRecords.OriginalUnitPrice * ReadRecords.GetDcm(2)), LinkRecord.StockQuantity2 + ReadRecords.OriginalUnitPrice);
						}
						CodeV = ",ASUMPRICE=" + Owner.ParenthesizeNumber(AmountT) + ",ATUMIPRICE=" + Owner.ParenthesizeNumber(AmountN);
					}
				}
				else {
					CodeV = "";
				}
				if( ReadRecords.Kubu.NotIn(new string[]{"HC", "ZC"}) ) {
					Owner.ExeSQL("update " + KeyJ + " set ZAIK=ZAIK+" + Owner.ParenthesizeNumber(ReadRecords.OriginalUnitPrice)
						+ ",TMOIN=TMOIN+" + Owner.ParenthesizeNumber(ReadRecords.OriginalUnitPrice) + CodeV + Owner.SetInputDate(false)
						+ " where CODE=" + Owner.QuoteValue(ReadRecords.Code)
						+ " and HOKAN=" + Owner.QuoteValue(ReadRecords.Hokan)
						+ Owner.AndPlus(ExtraWhere));
				}
				Owner.ExeSQL("update " + KeyJ + " set ZAIK=ZAIK-" + Owner.ParenthesizeNumber(ReadRecords.OriginalUnitPrice)
					+ ",TMOOUT=TMOOUT+" + Owner.ParenthesizeNumber(ReadRecords.OriginalUnitPrice) + Owner.SetInputDate(false)
					+ " where CODE=" + Owner.QuoteValue(ReadRecords.Code)
					+ " and HOKAN=" + Owner.QuoteValue(ReadRecords.Moto)
					+ Owner.AndPlus(ExtraWhere));
				// Writes the transfer price and prefixes "*" to KUBU through the SQL concatenation
				// operator.
				Owner.ExeSQL("update " + AppStartup.PActTbl + " set HPRICE=" + Owner.ParenthesizeNumber(ReadRecords.GetDcm(2))
					+ ",KUBU=" + Owner.QuoteValue("*") + Owner.SQL.Joint() + "KUBU" + Owner.SetInputDate(false)
					+ " where PORDER=" + Owner.QuoteValue(ReadRecords.POrder)
					+ " and PEDA=" + ReadRecords.ProcessBranch.ToString()
					+ " and CODE=" + Owner.QuoteValue(ReadRecords.Code)
					+ " and BUN=" + ReadRecords.Portion.ToString());
				// CodeW keeps the code of the last transferred item for later use.
				CodeW = ReadRecords.Code;
			}
			#endregion

			#region ApplyHikiReturn
			/// <summary>
			/// Reverses a deduction. The price-write test below uses the Kubu computed here, the
			/// class of this deduction row.
			/// </summary>
			internal void ApplyHikiReturn() {
				string StockSql = "select " + ColumnPrefix + "CODE,HOKAN,ZAIK,ATUMIPRICE,TMOHIKI,TMHIKI,INPUTDATE,INPUTUSER from " + KeyJ
					+ " where CODE=" + Owner.QuoteValue(PriceRows.Code)
					+ " and HOKAN=" + Owner.QuoteValue(PriceRows.Hokan)
					+ Owner.AndPlus(ExtraWhere);
				if( LinkRecord.GetSQL(StockSql, false, null) ) {
					// The returned quantity leaves stock and is counted as a deduction: seiki
					// classes and "H" go to TimeDeduction, all others to TMOHiki.
					LinkRecord.StockQuantity2 = LinkRecord.StockQuantity2 - PriceRows.OriginalUnitPrice;
					Kubu = SqlBuilder.Util.GetAKubu(PriceRows.AccountClass, PriceRows.AccountClass2);
					if( Kubu.In(TextExtensions.Concat(AppGlobals.SeikiHaneiSet, new string[]{"H"})) ) {
						LinkRecord.TimeDeduction = LinkRecord.TimeDeduction + PriceRows.OriginalUnitPrice;
					}
					else {
						LinkRecord.TMOHiki = LinkRecord.TMOHiki + PriceRows.OriginalUnitPrice;
					}
					if( Kubu.In(TextExtensions.Concat(AppGlobals.SeikiHaneiSet, new string[]{"H"})) || Owner.Options.SonotaHanei ) {
						Owner.ExeSQL("update " + AppStartup.HActTbl + " set HPRICE=" + Owner.ParenthesizeNumber(LinkRecord.ATumiPrice) + Owner.SetInputDate(false)
							+ " where AID=" + PriceRows.AccountId.ToString());
					}
					// The post happens only when the stock row was found.
					LinkRecord.Post(true, false, true);
				}
			}
			#endregion

			#region ApplySlipDispatch
			internal void ApplySlipDispatch() {
				// Dispatches a sales slip line. Only classes in jZaikOutKubuSetch reduce stock,
				// but the row is posted and its price written back either way.
				Kubu = SqlBuilder.Util.GetAKubu(PriceRecords.AccountClass, PriceRecords.AccountClass2);
				LineQuantity = PriceRecords.OriginalUnitPrice;
				string StockSql = "select " + ColumnPrefix + "CODE,HOKAN,ZAIK,ATUMIPRICE,TMOUT,TMOOUT,TMIN,TMOIN,INPUTDATE,INPUTUSER from " + KeyJ
					+ " where CODE=" + Owner.QuoteValue(PriceRecords.Code)
					+ " and HOKAN=" + Owner.QuoteValue(PriceRecords.Hokan)
					+ Owner.AndPlus(ExtraWhere);
				if( LinkRecord.GetSQL(StockSql, false, null) ) {
					if( Kubu.In(AppGlobals.jZaikOutKubuSetch) ) {
						LinkRecord.StockQuantity2 = LinkRecord.StockQuantity2 - LineQuantity;
						if( Kubu.In(AppGlobals.jSeikiKubuSet) ) {
							LinkRecord.TMOut = LinkRecord.TMOut + LineQuantity;
						}
						else {
							LinkRecord.TMOOut = LinkRecord.TMOOut + LineQuantity;
						}
					}
					LinkRecord.Post(true, false, true);
					// The sales action row gets the part's ATUMIPRICE as HPRICE.
					Owner.ExeSQL("update " + AppStartup.RActTbl + " set HPRICE=" + Owner.ParenthesizeNumber(LinkRecord.ATumiPrice) + Owner.SetInputDate(false)
						+ " where SORDER=" + Owner.QuoteValue(PriceRecords.SOrder)
						+ " and SEDA=" + SqlBuilder.Util.ConvS(PriceRecords.SlipNumber, false)
						+ " and BUN=" + SqlBuilder.Util.ConvS(PriceRecords.Portion, false));
				}
			}
			#endregion
		}
		#endregion

		#region PriceSearchState
		private sealed class PriceSearchState {
			public InventoryCalculator Owner;
			public string TankWhereBase;
			public string OrderClause;
			public string VendorClause;
			public string SectClauseA;
			public string SectClauseB;
			public string PlainClause;
			public bool Found;
			public TankTable TankRow;

			/// <summary>
			/// OnlyTid gives a bare TID query on the base condition. SearchTankDateHouhou 2 gives a
			/// UNION ALL of two section-filtered queries. Any other setting gives one TID query
			/// with the vendor and plain clauses.
			/// </summary>
			internal string BuildTankSearchSql(bool OnlyTid) {
				string SqlStr;
				if( OnlyTid ) {
					SqlStr = "select t.TID from " + AppStartup.TankTbl + " t " + Owner.PlusWhere(TankWhereBase) + OrderClause;
				}
				else if( Owner.Options.SearchTankDateHouhou == 2 ) {
					// Sections flagged TANKSEARCHKU 0 use SectClauseA and those flagged 1 use
					// SectClauseB, and OrderClause sorts the combined result.
					SqlStr = Owner.MakeUnionSQLStr("Union all", new string[]{
						"Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s "
							+ Owner.PlusWhere(TankWhereBase + Owner.AndPlus(VendorClause) + Owner.AndPlus(SectClauseA))
							+ " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=0 ",
						"Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s "
							+ Owner.PlusWhere(TankWhereBase + Owner.AndPlus(VendorClause) + Owner.AndPlus(SectClauseB))
							+ " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=1"
					}, OrderClause);
				}
				else {
					SqlStr = "select t.TID from " + AppStartup.TankTbl + " t " + Owner.PlusWhere(TankWhereBase + Owner.AndPlus(VendorClause) + Owner.AndPlus(PlainClause)) + OrderClause;
				}
				return SqlStr;
			}

			/// <summary>
			/// Found records whether a row was read. Callers should check it before trusting the
			/// returned TradeId.
			/// </summary>
			internal int ReadTankId(string SqlStr) {
				Found = TankRow.GetSQL(SqlStr, false, null);
				return TankRow.TradeId;
			}
		}
		#endregion

		#region ParentPartsCollector
		private sealed class ParentPartsCollector {
			public InventoryCalculator Owner;
			public Func<string, bool> IsExcluded;
			public List<string> CollectedCodes;

			/// <summary>
			/// Returns true when at least one parent exists, even if every parent was excluded or
			/// already collected. Codes are added once each, in the order found.
			/// </summary>
			internal bool CollectParentParts(string Code) {
				bool Hit = false;
				new PrtsTable();
				TPrtsMemoryRc rc;
				if( Owner.GetOyaPrtsRc(Code, out rc) ) {
					do {
						Hit = true;
						if( !IsExcluded(rc.Code) && !CollectedCodes.Contains(rc.Code) ) {
							CollectedCodes.Add(rc.Code);
						}
					} while ( Owner.NextOyaPrtsRc(Code, out rc) );
				}
				return Hit;
			}
		}
		#endregion
	}
}
