/*
 * Builds the correction source record for the last process and runs the change and limit checks
 * used around stock allocation. KouteiMotoSet reads the slip, item, per-process totals and price
 * table rows for one order and branch, then fills a DataRowEditor with dates, storage, vendor,
 * quantities, time totals, rates, price and amount, and stamps it with KMoto "K". NeedHikiTeisei
 * and HenkouAriChkForSiharai compare an old and a new TSActRc field by field. The act and hiki
 * limit checks share _ChkJituLimit, and both limit getters return 999 when the item table gives
 * null; the IsTargetTo methods read 999 as "no check". SeibanZaikRitu folds per-item stock ratios
 * into a minimum that starts at 1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AlneNix;
namespace AlneNix {
	public partial class StockAllocator {
		#region """""""""INデータモトデータ生成関連"""""""""
		///訂正のために入力ビューのモトデータを用意する
		/// <summary>
		/// 訂正のために入力ビューのモトデータを用意する
		/// </summary>
		/// <param name="KmotoData"></param>
		/// <param name="Newrc"></param>
		/// <param name="SlipMode"></param>
		/// <param name="isExpt"></param>
		/// <param name="isNew"></param>
		/// <param name="isAka"></param>
		public void KouteiMotoSet(DataRowEditor KmotoData, TSActRc Newrc, bool SlipMode, bool isExpt, bool isNew, bool isAka)
		{
			// Fu stays 0 unless Fut is not positive and a price row is found; the final APrice is
			// always Fu + Fut.
			decimal Fu = 0M;
			// Only records of the last process (KBan equal to AppGlobals.LastProc) are handled;
			// for any other KBan the method returns without touching KmotoData. Every table object
			// created here is freed in the finally block, including on the early returns after
			// message 2404.
			if (Newrc.KBan == AppGlobals.LastProc) {
				var Hin = new ItemTable();
				var ActTot = new ActTable2();
				var SlipCal = new SlipTable();
				var HenkouAriGa = new ActTable2();
				var Rirk = new TankTable();
				var Cal = new SectionTable();
				try {
					string HinBumo;
					///SLIP
					if (!isExpt) {
						// Outside isExpt, the slip row for the order and branch supplies the item
						// section, storage, vendor, rates, quantity and date used further down.
						// With isExpt the item is looked up with an empty section, and the slip
						// object is never read.
						SlipCal.GetSQL("Select BUMO,VENDOR,VCODE,NOUBA,KVOL,TJITU,NDATE,DOSEIBAN,DORIREKIKO,DORIREKIOYA,DOFUKUSUU,RATE,CRATE from " + AppStartup.SlipTbl + " where PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and PEDA=" + Newrc.PEda);
						HinBumo = SlipCal.Bumo;
					} else {
						HinBumo = "";
					}
					///HIN
					Hin.FindCodeBumoFH("BUMO,HOKAN,DOFUKUSUU,DOSEIBAN,DORIREKIKO,DORIREKIOYA,GAKUJ", Newrc.Code, HinBumo, true);
					decimal ATime = 0M;
					decimal ADTime = 0M;
					decimal VMTime = 0M;
					decimal Fut = 0M;
					// In slip mode only the existence of the per-process total row is checked. The
					// time and price totals stay 0, so APrice comes from the price table alone.
					if (SlipMode) {
						if (isNew) {
							if (!ActTot.FindPOrderEdaKBan(Newrc.POrder, Newrc.PEda, Newrc.KBan)) {
								Util.MsgS(MessageTranslator.TransMsg(2404) + Newrc.POrder + "/" + Newrc.PEda);
								return;
							}
						} else {
							int Bun;
							if (isAka) {
								// With isAka the stored portion number is offset by
								// Settings.AkaDefBun; for example, with AkaDefBun 100 a Bun of 103
								// is looked up as 3.
								Bun = Newrc.Bun - Settings.AkaDefBun;
							} else {
								Bun = Newrc.Bun;
							}
							if (!ActTot.FindPOrderEdaKBanBun(Newrc.POrder, Newrc.PEda, Newrc.KBan, Bun)) {
								Util.MsgS(MessageTranslator.TransMsg(2404) + Newrc.POrder + "/" + Newrc.PEda + "/" + Newrc.Bun);
								return;
							}
						}
					} else {
						if (!isExpt) {
							// Chooses between the two totals paths by tolerance. When KeyVolume -
							// ActualQuantity - Newrc.Jitu is at least Settings.Gosa away from zero
							// the first path runs. For example, KeyVolume 100, ActualQuantity 60
							// and Jitu 40 give 0 and take the second path.
							if (Math.Abs(SlipCal.KeyVolume - SlipCal.ActualQuantity - Newrc.Jitu) >= Settings.Gosa) {
								///MAXACTを取得しに行く
								if (HenkouAriGa.GetSQL("Select sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.ATIME end") + "*k.JITU0) as ATIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.ADTIME end") + ") as ADTIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.VMTIME end") + ") as VMTIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 1 Then k.APRICE" }, "else ((k.ATIME*k.RATE)+k.APRICE) end") + "*k.JITU0) as APRICE,sum(k.JITU0) as JITU0,k.KBAN from " + AppStartup.SActTbl + " k," + AppStartup.SectTbl + " s where k.PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and k.PEDA=" + Newrc.PEda + " and " + AppStartup.LedgerDb.NotEqOrNull("k.KBAN", AppGlobals.LastProc.ToString()) + " and k.KBUMO=s.BUMO group by k.KBAN Order By k.KBAN")) {
									// The query sums the times and prices of the order's process
									// rows per KBAN, leaving out the last process. It weights each
									// row by its section's GKU: GKU 0 sections contribute no time,
									// and price is APRICE for GKU 1 and ATIME*RATE+APRICE
									// otherwise.
									do {
										// Each group's totals are passed through Util.Waru with
										// that group's OriginalUnitPrice before being added.
										// Groups are therefore combined one at a time rather than
										// as one raw sum.
										ATime += Util.Waru(HenkouAriGa.ATime, HenkouAriGa.OriginalUnitPrice);
										ADTime += Util.Waru(HenkouAriGa.ADTime, HenkouAriGa.OriginalUnitPrice);
										VMTime += Util.Waru(HenkouAriGa.VMTime, HenkouAriGa.OriginalUnitPrice);
										Fut += Util.Waru(HenkouAriGa.APrice, HenkouAriGa.OriginalUnitPrice);
									} while (HenkouAriGa.Next());
								}
								// Only ADTime and VMTime are scaled by the new record's Jitu0
								// here; ATime and Fut keep their accumulated per-group values.
								ADTime *= Newrc.Jitu0;
								VMTime *= Newrc.Jitu0;
								// The new record's own values are added according to the GKU of
								// the section in Newrc.Vendor; if that section row is not found,
								// nothing is added. A GKU other than 1 contributes price only, as
								// ATime*Rate+APrice.
								if (Cal.GetSQL("Select GKU from " + AppStartup.SectTbl + " where BUMO=" + Sql.QuoteValue(Newrc.Vendor))) {
									if (Cal.GakuCode == 1) {
										ATime += Newrc.ATime;
										ADTime += Newrc.ADTime;
										VMTime += Newrc.VMTime;
										Fut += Newrc.APrice;
									} else {
										Fut += Newrc.ATime * Newrc.Rate + Newrc.APrice;
									}
								}
							} else {
								///普通のMAXACTを取得しに行く
								if (HenkouAriGa.GetSQL("Select sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.ATIME end") + "*k.JITU0) as ATIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.ADTIME end") + ") as ADTIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 0 Then 0" }, "else k.VMTIME end") + ") as VMTIME,sum(" + Sql.SQL.Case("s.GKU", new List<string> { "When 1 Then k.APRICE" }, "else ((k.ATIME*k.RATE)+k.APRICE) end") + "*k.JITU0) as APRICE,sum(k.JITU0) as JITU0,k.KBAN from " + AppStartup.SActTbl + " k," + AppStartup.SectTbl + " s where k.PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and k.PEDA=" + Newrc.PEda + " and k.KBUMO=s.BUMO group by k.KBAN Order By k.KBAN")) {
									// Same grouped sums as the first path, but over every KBAN
									// including the last process, and added without Util.Waru.
									do {
										ATime += HenkouAriGa.ATime;
										ADTime += HenkouAriGa.ADTime;
										VMTime += HenkouAriGa.VMTime;
										Fut += HenkouAriGa.APrice;
									} while (HenkouAriGa.Next());
								}
								// When AppGlobals.TextReadWrite is set, the new record is not
								// added to these totals.
								if (!AppGlobals.TextReadWrite) {
									if (Cal.GetSQL("Select GKU from " + AppStartup.SectTbl + " where BUMO=" + Sql.QuoteValue(Newrc.Vendor))) {
										if (Cal.GakuCode == 1) {
											// ATime and APrice are multiplied by Jitu0 to match
											// the query's ATIME*JITU0 and APRICE*JITU0 sums, while
											// ADTime and VMTime are summed unscaled, as in the
											// query.
											ATime += Newrc.ATime * Newrc.Jitu0;
											ADTime += Newrc.ADTime;
											VMTime += Newrc.VMTime;
											Fut += Newrc.APrice * Newrc.Jitu0;
										} else {
											Fut += (Newrc.ATime * Newrc.Rate + Newrc.APrice) * Newrc.Jitu0;
										}
									}
								}
								// The plain stored totals for the order and branch are subtracted.
								// What remains is the GKU-weighted sums (plus the new record)
								// minus the unweighted sums. ATime and Fut are then passed through
								// Util.Waru with Newrc.Jitu0, while ADTime and VMTime stay as
								// totals.
								ATime -= Sql.GetDcm("Select Sum(ATIME*JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and PEDA=" + Newrc.PEda);
								ATime = Util.Waru(ATime, Newrc.Jitu0);
								ADTime -= Sql.GetDcm("Select Sum(ADTIME) from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and PEDA=" + Newrc.PEda);
								VMTime -= Sql.GetDcm("Select Sum(VMTIME) from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and PEDA=" + Newrc.PEda);
								Fut -= Sql.GetDcm("Select Sum(APRICE*JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(Newrc.POrder) + " and PEDA=" + Newrc.PEda);
								Fut = Util.Waru(Fut, Newrc.Jitu0);
							}
						}
						// With isExpt the totals block above is skipped, so the times are the new
						// record's own values and Fut stays 0.
						if (isExpt) {
							ATime += Newrc.ATime;
							ADTime += Newrc.ADTime;
							VMTime += Newrc.VMTime;
						}
					}
					KmotoData.POrder = Newrc.POrder;
					KmotoData.ProcessBranch = Newrc.PEda;
					KmotoData.Portion = Newrc.Bun;
					KmotoData.Code = Newrc.Code;
					// The section comes from the item row, which was looked up with the slip's
					// section, or with an empty section when isExpt.
					KmotoData.Bumo = Hin.Bumo;
					KmotoData.BDate = Newrc.BDate;
					KmotoData.IDate = AppGlobals.Today19S;
					KmotoData.FDate = Newrc.FDate;
					KmotoData.BTime = Newrc.BTime;
					KmotoData.FTime = Newrc.FTime;
					KmotoData.AccountClass = Newrc.AKubu;
					KmotoData.AccountClass2 = Newrc.AKubu2;
					///保管
					if (isExpt) {
						// Storage is set in one of three ways: the item's storage for isExpt, the
						// slip vendor when the slip's DoMultiplicity is in AppGlobals.SikyuuSet,
						// and the slip's NOUBA otherwise.
						KmotoData.Hokan = Hin.Hokan;
					} else if (TextExtensions.In(SlipCal.DoMultiplicity, AppGlobals.SikyuuSet)) {
						KmotoData.Hokan = SlipCal.Vendor;
					} else {
						KmotoData.Hokan = SlipCal.Nouba;
					}
					///取引先
					if (isExpt) {
						// With isExpt the vendor is the item's section and the vendor code is the
						// item code itself.
						KmotoData.Vendor = KmotoData.Bumo;
						KmotoData.VCode = Newrc.Code;
					} else {
						KmotoData.Vendor = SlipCal.Vendor;
						KmotoData.VCode = SlipCal.VCode;
					}
					KmotoData.Note = Newrc.Note;
					KmotoData.LotName = Newrc.LotName;
					///数量
					KmotoData.UnitPrice = Newrc.Jitu;
					// Newrc.Jitu goes into UnitPrice and Newrc.Jitu0 into OriginalUnitPrice; the
					// Hin.AmountJ switch below multiplies price by one or both of these.
					KmotoData.OriginalUnitPrice = Newrc.Jitu0;
					///経過時間
					KmotoData.ADTime = ADTime;
					KmotoData.ATime = ATime;
					KmotoData.VMTime = VMTime;
					///レート関係
					if (isExpt) {
						// With isExpt the rate is read from the vendor's section row, and CRate is
						// left as it was.
						KmotoData.Rate = Sql.GetDcm("Select RATE from " + AppStartup.SectTbl + " where BUMO=" + Sql.QuoteValue(KmotoData.Vendor));
					} else {
						KmotoData.Rate = SlipCal.Rate;
						KmotoData.CRate = SlipCal.CRate;
					}
					///単価の取得
					string TnWhere = " CODE=" + Sql.QuoteValue(Newrc.Code);
					// The price lookup has a required part and an optional part. The required part
					// is the item code, plus the vendor when one is set. The optional part is a
					// matching or null vendor code, TVOL not above the quantity, and TDATE not
					// after the date. If the full filter finds nothing, the required part alone is
					// tried.
					string TnWhereSub = "";
					///納入単価を使用している場合は、これで引いても見つからないはずだが・・
					if (TextExtensions.isNotNullBumo(KmotoData.Vendor)) {
						TnWhere = Sql.PlusAnd(TnWhere) + "VENDOR=" + Sql.QuoteValue(KmotoData.Vendor);
					}
					if (TextExtensions.isNotNull(KmotoData.VCode)) {
						TnWhereSub = Sql.PlusAnd(TnWhereSub) + "(VCODE=" + Sql.QuoteValue(KmotoData.VCode) + " or " + Sql.IsNull("VCODE", false) + ")";
					}
					if (isExpt) {
						///単価の取得に数量と日付から期限を調査
						if (Newrc.Jitu != 0M) {
							TnWhereSub = Sql.PlusAnd(TnWhereSub) + "TVOL<=" + Sql.ParenthesizeNumber(Newrc.Jitu);
						}
						if (TextExtensions.isNotNull(Newrc.FDate)) {
							TnWhereSub = Sql.PlusAnd(TnWhereSub) + "TDATE<=" + Sql.QuoteValue(Util.SetYMD19S(Newrc.FDate));
						}
					} else {
						if (SlipCal.KeyVolume != 0M) {
							TnWhereSub = Sql.PlusAnd(TnWhereSub) + "TVOL<=" + Sql.ParenthesizeNumber(SlipCal.KeyVolume);
						}
						if (TextExtensions.isNotNull(SlipCal.NDate)) {
							TnWhereSub = Sql.PlusAnd(TnWhereSub) + "TDATE<=" + Sql.QuoteValue(Util.SetYMD19S(SlipCal.NDate));
						}
					}
					// The ordering makes the first hit the row with the latest TDATE, then the
					// largest TVOL, then the lowest PRICE.
					if (Rirk.GetSQLw("select * from " + AppStartup.TankTbl + " where " + TnWhere + Sql.AndPlus(TnWhereSub) + " Order By VENDOR,TDATE DESC,TVOL DESC,PRICE ASC,VCODE desc")) {
						KmotoData.APrice = Rirk.Price;
					} else if (Rirk.GetSQLw("select * from " + AppStartup.TankTbl + " where " + TnWhere + " Order By VENDOR,TDATE DESC,TVOL DESC,PRICE ASC,VCODE desc")) {
						KmotoData.APrice = Rirk.Price;
					}
					// A positive accumulated Fut is used alone. Otherwise the price table price is
					// added to it: a Fut of 0 gives the table price, and no row found gives APrice
					// = Fut.
					if (Fut > 0M) {
						Fu = 0M;
					} else {
						if (Rirk.GetSQL("select * from " + AppStartup.TankTbl + " where " + TnWhere + Sql.AndPlus(TnWhereSub) + " Order By VENDOR,TDATE DESC,TVOL DESC,PRICE ASC,VCODE desc")) {
							Fu = Rirk.Price;
						} else if (Rirk.GetSQL("select * from " + AppStartup.TankTbl + " where " + TnWhere + " Order By VENDOR,TDATE DESC,TVOL DESC,PRICE ASC,VCODE desc")) {
							Fu = Rirk.Price;
						}
					}
					KmotoData.APrice = Fu + Fut;
					// The amount is APrice times OriginalUnitPrice (AmountJ 0), UnitPrice (1) or
					// the smaller of the two (2), passed through Util.Gf45_Sect with the vendor.
					// For example, UnitPrice 10, OriginalUnitPrice 12 and APrice 5 give 50 for
					// AmountJ 2. Any other AmountJ leaves KounyuuGaku as it was.
					switch (Hin.AmountJ) {
						case 0:
							///揃数単位
							KmotoData.KounyuuGaku = Util.Gf45_Sect(KmotoData.OriginalUnitPrice * KmotoData.APrice, KmotoData.Vendor);
							break;
						case 1:
							///入注単位
							KmotoData.KounyuuGaku = Util.Gf45_Sect(KmotoData.UnitPrice * KmotoData.APrice, KmotoData.Vendor);
							break;
						case 2:
							///小さい方
							KmotoData.KounyuuGaku = Util.Gf45_Sect(Util.Small(KmotoData.UnitPrice, KmotoData.OriginalUnitPrice) * KmotoData.APrice, KmotoData.Vendor);
							break;
					}
					///固有情報
					if (isExpt) {
						// The per-item flags come from the item row for isExpt and from the slip
						// row otherwise, matching the source used for storage and vendor.
						KmotoData.DoSeiban = Hin.DoSeiban;
						KmotoData.DoRirekiKo = Hin.DoRirekiKo;
						KmotoData.DoRirekiOya = Hin.DoRirekiOya;
					} else {
						KmotoData.DoSeiban = SlipCal.DoSeiban;
						KmotoData.DoRirekiKo = SlipCal.DoRirekiKo;
						KmotoData.DoRirekiOya = SlipCal.DoRirekiOya;
					}
					// KMoto "K" stamps the record as filled by this method.
					KmotoData.KMoto = "K";
				} finally {
					Hin.Free();
					ActTot.Free();
					SlipCal.Free();
					HenkouAriGa.Free();
					Rirk.Free();
					Cal.Free();
				}
			}
		}
        /// <summary>
        /// Returns s unchanged when TextExtensions.Pos reports no colon (a negative position).
        /// Otherwise it takes the text before the colon through TextExtensions.Substr, trims it,
        /// and strips "(" and ")".
        /// </summary>
        public string HokanCheck(string s)
        {
            var Rtn = default(string);
            // 保管情報は対象から外す
            int Pos = TextExtensions.Pos(s, ":", false);
            if (Pos >= 0) {
                string Xx = TextExtensions.Substr(s, 0, Pos - 1).Trim();
                Rtn = Util.Strip(")", Util.Strip("(", Xx));
            } else {
                Rtn = s;
            }
            return Rtn;
        }
		/// <summary>
		///   数量計算が必要な変更かをチェックする
		/// </summary>
		/// <param name="OrgRc"    >旧データ</param>
		/// <param name="NewRc"    >新データ</param>
		/// <param name="DoHenkouCK">INのをチェックするのでなく、変更ページなので制御を入れる</param>
		/// <returns></returns>
		public bool NeedHikiTeisei(TSActRc OrgRc, TSActRc NewRc, bool DoHenkouCK = false)
		{
			// Answers true unless the change can be shown not to matter. False is returned only
			// when all of these hold: Settings.DoHikiOnlyifNecessary or DoHenkouCK is on, the old
			// POrder is not null, all twelve compared fields match, and (under DoHenkouCK) Hokan
			// matches too. Without DoHenkouCK, Hokan is not compared.
			bool rtn = true;
			bool HokanCheck;
			///投入数だけ変更された場合は引当調整をかけない
			if (DoHenkouCK) {
				HokanCheck = OrgRc.Hokan == NewRc.Hokan;
			} else {
				///INのをチェックするのでなく、変更ページなので制御を入れる
				HokanCheck = true;
			}
			// The non-short-circuit | and & evaluate every operand, but the outcome is the same as
			// with || and &&.
			if (Settings.DoHikiOnlyifNecessary | DoHenkouCK) {
				if ((TextExtensions.isNotNull(OrgRc.POrder) && OrgRc.AKubu == NewRc.AKubu && OrgRc.AKubu2 == NewRc.AKubu2 && OrgRc.POrder == NewRc.POrder && OrgRc.PEda == NewRc.PEda && OrgRc.Bun == NewRc.Bun && OrgRc.Code == NewRc.Code && OrgRc.Jitu == NewRc.Jitu && OrgRc.Jitu0 == NewRc.Jitu0 && OrgRc.MinasiZaik == NewRc.MinasiZaik && OrgRc.FDate == NewRc.FDate && OrgRc.IDate == NewRc.IDate && OrgRc.FuryouVol == NewRc.FuryouVol) & HokanCheck) {
                    rtn = false;
                }
            }
			return rtn;
		}
		/// <summary>
		///   支払合計対象データかどうかチェック
		/// </summary>
		/// <param name="OrgRc"    >旧データ</param>
		/// <param name="NewRc"    >新データ</param>
		/// <returns></returns>
		public bool HenkouAriChkForSiharai(TSActRc OrgRc, TSActRc NewRc)
		{
			// Returns false only when all fifteen listed fields are equal; any difference,
			// including in Tax, the rates or KounyuuGaku, returns true. AKubu2, Hokan and the
			// order keys are not compared.
			bool rtn = true;
			///支払合計対象項目が変更されていなければ処理しない。
			if (OrgRc.Code == NewRc.Code && OrgRc.Vendor == NewRc.Vendor && OrgRc.AKubu == NewRc.AKubu && OrgRc.Jitu == NewRc.Jitu && OrgRc.Jitu0 == NewRc.Jitu0 && OrgRc.FDate == NewRc.FDate && OrgRc.ADTime == NewRc.ADTime && OrgRc.ATime == NewRc.ATime && OrgRc.VMTime == NewRc.VMTime && OrgRc.Tax == NewRc.Tax && OrgRc.Rate == NewRc.Rate && OrgRc.CRate == NewRc.CRate && OrgRc.APrice == NewRc.APrice && OrgRc.KounyuuGaku == NewRc.KounyuuGaku && OrgRc.VCode == NewRc.VCode) {
				rtn = false;
			}
			return rtn;
		}
		#region ""限度比率チェック""
		/// <summary>
		///   限度チェックを行う
		///   (新規登録時・変更時・数量デフォルト時)
		/// </summary>
		/// <param name="JituLimitPercent">限度比率</param>
		/// <param name="Jitu"           >入注数</param>
		/// <param name="Jitu0"          >揃数</param>
		/// <param name="ChkMinus"       >プラスのみ </param>
		/// <returns>&lt;pre&gt;
		///    RTN=0 限度内
		///    RTN=1 限度超える
		///    RTN=-1 限度少ない
		/// &lt;/pre&gt;</returns>
		public int _ChkJituLimit(decimal JituLimitPercent, decimal Jitu, decimal Jitu0, bool ChkMinus)
		{
            // Expresses Jitu0 as a percent change from Jitu and compares it with the limit,
            // allowing Settings.Gosa of slack. For example, with limit 10 and Jitu 100, Jitu0 115
            // gives U 15 and returns 1 unless Gosa is 5 or more. Jitu0 80 gives U -20 and returns
            // -1 only when ChkMinus is set; otherwise it returns 0.
            var ret = 0;
            decimal U = default(decimal);
            ///まず入注数とマスターの数量から増加比率を算出
            if (Jitu != 0) {
                // A Jitu of 0 takes the else branch with U 999, which exceeds any ordinary limit;
                // a limit of exactly 999 leaves a difference of 0.
                U = (Jitu0 / Jitu - 1) * 100;
            } else {
                ///入注数が０の場合は、最大のコードにして限度外にします
                U = 999;
            }
            ///マスタの限度比率からチェック
            if (0 <= U) {
                ///増加する場合
                if (U - JituLimitPercent <= Settings.Gosa) {
                } else {
                    ret = 1;
                }
            } else if (ChkMinus) {
                ///削減する場合
                if (Math.Abs(U) - JituLimitPercent <= Settings.Gosa) {
                } else {
                    ret = -1;
                }
            }
            return ret;
		}
		///''' <summary>
		///'''   AAAAAリミット比率を取得する
		///'''   ※項目品番情報から取得する
		///''' </summary>
		///''' <param name="Code">   品番                  </param>
		///''' <param name="Bumo">   枝番                  </param>
		///''' <returns>AAAAA限度比率</returns>
		public decimal GetActLimitPercent(string Code, string Bumo)
		{
			// A null from Sql.GetDcmEx for the item code and section maps to 999, which
			// IsTargetToChkActLimit reads as "no check".
			decimal rtn;
			decimal? Tmp = Sql.GetDcmEx("Select ACTLIMIT From " + AppStartup.ItemTbl + " Where CODE= " + Sql.QuoteValue(Code) + " and BUMO=" + Sql.QuoteValue(Bumo));
			if (Tmp == null) {
				rtn = 999;
			} else {
				rtn = Util.ConvD(Tmp);
			}
			return rtn;
		}

		/// <summary>
		///   AAAAAリミット度チェックを行うかどうかを判定
		/// </summary>
		/// <param name="ActLimitPercent">AAAAAリミット比率     </param>
		/// <param name="Code">  品番                  </param>
		/// <param name="Bumo">  枝番                  </param>
		/// <param name="DMode">   データ処理モード      </param>
		/// <returns>True   処理する
		///             False  処理しない
		///             AAAAA比率は参照変数で返します</returns>
		public bool IsTargetToChkActLimit(ref decimal ActLimitPercent, string Code, string Bumo, TDMode DMode)
		{
			// TDMode.MinusJitu is never checked, and the ref value is left untouched. A limit of 0
			// counts as not yet loaded and is replaced from the item table, so callers can pass 0
			// once and reuse the loaded value. A stored limit of 0 is read again on every call.
			if (DMode == TDMode.MinusJitu) {
				return false;
			}
			if (ActLimitPercent == 0M) {
				ActLimitPercent = GetActLimitPercent(Code, Bumo);
			}
			bool rtn;
			// Any value other than 999, including 0 read from the table, counts as a limit to
			// check.
			if (ActLimitPercent != 999) {
				rtn = true;
			} else {
				rtn = false;
			}
			return rtn;
		}
		/// <summary>
		///   AAAAAリミット度チェックを行う
		///   (新規登録時・変更時・数量デフォルト時)
		/// </summary>
		/// <param name="ActLimitPercent">AAAAAリミット比率     </param>
		/// <param name="Jitu    &gt;          入注数
		///   </param>
		/// <param name="Jitu0        ">     揃数
		///   </param>
		/// <returns>&lt;pre&gt;
		///    RTN=0 AAAAAリミット以内
		///    RTN=1 AAAAAリミットを超える
		///    RTN=-1 AAAAAリミットを満たさない
		/// &lt;/pre&gt;</returns>
		public int _ChkActLimit(decimal ActLimitPercent, decimal Jitu, decimal Jitu0, bool ChkMinus)
		{
			// Act and hiki checks share _ChkJituLimit's percentage rule; this wrapper adds nothing
			// of its own.
			return _ChkJituLimit(ActLimitPercent, Jitu, Jitu0, ChkMinus);
		}
		/// <summary>
		///   AAAAAリミット度チェックを行う
		///   (新規登録時・変更時・数量デフォルト時)
		/// </summary>
		/// <param name="ActLimitPercent">AAAAAリミット比率     </param>
		/// <param name="Jitu    &gt;          入注数
		///   </param>
		/// <param name="Jitu0        ">     揃数
		///   </param>
		/// <returns>&lt;pre&gt;
		///    RTN=0 AAAAAリミット以内
		///    RTN=1 AAAAAリミットを超える
		///    RTN=-1 AAAAAリミットを満たさない
		/// &lt;/pre&gt;</returns>
		public int ChkActLimit(decimal ActLimitPercent, decimal Jitu, decimal Jitu0)
		{
			// Whether a drop below the limit is reported follows Settings.ActLimitChkMinus.
			return _ChkActLimit(ActLimitPercent, Jitu, Jitu0, Settings.ActLimitChkMinus);
		}
		/// <summary>
		///   引当リミット比率を取得する
		///   ※項目品番情報から取得する
		/// </summary>
		/// <param name="Code">   品番                  </param>
		/// <param name="Bumo">   枝番                  </param>
		/// <returns></returns>
		public decimal GetHikiLimitPercent(string Code, string Bumo)
		{
			// Same lookup and 999 default as GetActLimitPercent, but reading the HIKILIMIT column.
			decimal rtn;
			decimal? Tmp = Sql.GetDcmEx("Select HIKILIMIT From " + AppStartup.ItemTbl + " Where CODE= " + Sql.QuoteValue(Code) + " and BUMO=" + Sql.QuoteValue(Bumo));
			if (Tmp == null) {
				rtn = 999;
			} else {
				rtn = Util.ConvD(Tmp);
			}
			return rtn;
		}
		/// <summary>
		///   引当リミット度チェックを行うかどうかを判定
		/// </summary>
		/// <param name="HikiLimitPercent">引当リミット比率     </param>
		/// <param name="Code">  品番                   </param>
		/// <param name="Bumo">  枝番                   </param>
		/// <returns>True   処理する
		///             False  処理しない
		///             引当比率は参照変数で返します</returns>
		public bool IsTargetToChkHikiLimit(ref decimal HikiLimitPercent, string Code, string Bumo)
		{
			// Unlike the act check there is no mode exemption; a 0 limit is loaded from the table,
			// and 999 turns the check off.
			if (HikiLimitPercent == 0M) {
				HikiLimitPercent = GetHikiLimitPercent(Code, Bumo);
			}
			bool rtn;
			if (HikiLimitPercent != 999) {
				rtn = true;
			} else {
				rtn = false;
			}
			return rtn;
		}
		///''' <summary>
		///'''   AAAAAリミット度チェックを行う
		///'''   (新規登録時・変更時・数量デフォルト時)
		///''' </summary>
		///''' <param name="HikiLimitPercent">AAAAAリミット比率     </param>
		///''' <param name="Jitu    &gt;          入注数
		/// 
		///''' </param>
		///''' <param name="Jitu0        ">     揃数
		/// 
		///''' </param>
		///''' <returns>&lt;pre&gt;
		///'''    RTN=0 AAAAAリミット以内
		///'''    RTN=1 AAAAAリミットを超える
		///'''    RTN=-1 AAAAAリミットを満たさない
		///''' &lt;/pre&gt;</returns>
		public int _ChkHikiLimit(decimal HikiLimitPercent, decimal Jitu, decimal Jitu0, string AKubu, string[] ExcludeAKubun, bool ChkMinus)
		{
			int rtn = 0;
            // An AKubu found in ExcludeAKubun returns 0 (within limit) without computing the
            // ratio.
            if (Util.FindIndStrArray(ExcludeAKubun, AKubu) >= 0) {
                return rtn;
            }
			rtn = _ChkJituLimit(HikiLimitPercent, Jitu, Jitu0, ChkMinus);
            return rtn;
		}
		/// <summary>
		///   引当リミット度チェックを行う
		///   (新規登録時・変更時・数量デフォルト時)
		/// </summary>
		/// <param name="HikiLimitPercent">引当リミット比率     </param>
		/// <param name="Jitu    &gt;          入注数
		///   </param>
		/// <param name="Jitu0        ">     揃数
		///   </param>
		/// <returns>&lt;pre&gt;
		///    RTN=0 引当リミット以内
		///    RTN=1 引当リミットを超える
		///    RTN=-1 引当リミットを満たさない
		/// &lt;/pre&gt;</returns>
		public int ChkHikiLimit(decimal HikiLimitPercent, decimal Jitu, decimal Jitu0, string AKubu, string[] ExcludeAKubun)
		{
			// Whether a drop below the limit is reported follows Settings.HikiLimitChkMinus.
			return _ChkHikiLimit(HikiLimitPercent, Jitu, Jitu0, AKubu, ExcludeAKubun, Settings.HikiLimitChkMinus);
		}

        #endregion

        /// <summary>
        /// 伝票番号の連番を作る
        /// </summary>
        /// <param name="SlNoHd">変な数値じゃないか調査</param>
        /// <param name="LastSlNo">見つけた最大値</param>
        /// <returns></returns>
		public string NewSlNo(string SlNoHd, string LastSlNo)
		{
            // Takes the part of LastSlNo after the SlNoHd prefix, adds 1, and left-pads it with
            // zeros to Settings.LengthSlNo minus the prefix length. For example, prefix "A",
            // LengthSlNo 6 and LastSlNo "A00041" give 41, then 42, then "A00042".
            string Last = TextExtensions.Substr(LastSlNo, SlNoHd.Length + 1 - 1, LastSlNo.Length);
            int lth = Settings.LengthSlNo - SlNoHd.Length;
            decimal Jit = Util.ConvD(Last);
            Jit++;
            Last = Util.ConvS(Jit);
			return SlNoHd + Util.LeftZero(Last, lth);
		}
		/// <summary>
		/// True when AppStartup.KensTbl has at least one row for the order and branch whose BUN
		/// passes LedgerDb.NotEqOrNull against "0".
		/// </summary>
		public bool KensAlreadyMadeOnAInpt(DataRowEditor HojyoData)
        {
            ///検査かを引いてくる
            return 0 < Sql.GetInt("Select Count( * ) from " + AppStartup.KensTbl + " where PORDER=" + Sql.QuoteValue(HojyoData.POrder) + " and PEDA=" + HojyoData.ProcessBranch + " and " + AppStartup.LedgerDb.NotEqOrNull("BUN", "0"));
		}
		/// <summary>
		/// The record's KeyVolume minus the summed JITU0 of AppStartup.KensTbl rows for its order
		/// and branch; grouping by PORDER,PEDA yields a single total row.
		/// </summary>
		public decimal KensZan(DataRowEditor HojyoData)
        {
            return HojyoData.KeyVolume - Sql.GetDcm("select Sum(JITU0) from " + AppStartup.KensTbl + " where PORDER=" + Sql.QuoteValue(HojyoData.POrder) + " and PEDA=" + HojyoData.ProcessBranch + " group by PORDER,PEDA");
		}
		///''' <summary>
		///'''   未検査からのロット登録の制御をする
		///''' </summary>
		///''' <param name="ZaikData">   小口在庫のレコードセット
		  /// 
		///''' </param>
		///''' <param name="AllData">    メモリーデータのレコードセット
		  /// 
		///''' </param>
		public void RevCheck(StockEntity ZaikData, DataRowEditor AllData)
        {
        }
        #endregion
        #region "--ロジカル元量"
        /// <summary>
        ///   正番在庫率を調査する(ロジカル元量で使用)
        ///   すべての正番品番の検査残数/(揃い数-手配済数)の最小値を返す
        ///   ※なお、手配済み数が揃数を超えた場合は０（計算にならんから）
        /// </summary>
        /// <param name="AllData">     画面用レコード           </param>
        /// <param name="SlipData"> SLIP用レコード          </param>
        /// <param name="dZaikSum"> 引当合計可変にするか     </param>
        /// <returns></returns>
        /// <remarks>■ロジカル元量で使うので未引当も考慮する必要がある
        ///   〇デフォルト値は合計が変わるので１回は合算する必要がある。
        ///     引当品                （引当残数の合計） / （－Ｓｌｉｐの引当済み数－Ｓｌｉｐの投入数）
        ///     切断欠品作業があった場合（すべての品番の引当残数 / （Ｓｌｉｐの揃数－Ｓｌｉｐの投入数））
        ///   〇品番毎の引当合計が変わるので、それぞれで計算して最小値を取る必要あり
        ///     固定ベース引当  （引当残数の合計） / （Ｓｌｉｐの揃数 - Ｓｌｉｐの引当済み数 - Ｓｌｉｐの投入数）
        /// 
        ///  (1)デフォルト値
        ///     （引当引当品在庫数/(SLIP品番の引当済数－今仕掛の投入数)の最小値）
        ///  　 ０除算が発生しそうな場合はなにもしない
        ///  (2)引当品の計算（切断欠品作業がSLIPにあった場合はEXCEPTのみが引当品になる。）
        ///      SUM(引当品在庫数) / （SLIP品番の引当済み数－今仕掛の投入数）
        ///      切断欠品作業があった場合(切断欠品作業以外のSLIPは、投入中SLIP)
        ///      SUM(引当品在庫数) / （SLIP品番の揃数 - 今仕掛の投入数)
        /// 
        ///  (3)引当品以外  小さい方を返す
        ///     A.下記より一番小さい値を得る
        ///      引当品在庫数 / 引当品手配数－引当品引当数	 引当品全般
        ///     B.下記より一番小さい値を得る
        ///      ROUND(引当品在庫数 / ( (引当品全体の必要手配数-引当品引当済数－今仕掛投入数) / (引当品全体の（必要手配数－引当品引当済数）)),2)	最小未引当数を含む一行
        ///  (4)引当品計切断欠品作業がSLIPにあった場合
        ///      計切断欠品作業があった場合
        ///      ROUND(引当品在庫数 / ( (引当品全体の必要手配数-引当品引当済数－今仕掛投入数) / (引当品全体の（必要手配数－引当品引当済数）)),2) 全て対象
        /// 
        ///     A.下記より一番小さい値を得る
        ///      引当品在庫数 / 引当品手配数－引当品引当数	 切断欠品作業以外
        ///     B.下記より一番小さい値を得る
        ///      ROUND(引当品在庫数 / ( (引当品全体の揃数-引当品引当済数－今仕掛投入数（切断欠品以外）) / (引当品全体の（必要手配数－引当品引当済数）)) ,2)	切断欠品作業以外
        ///  (5) -1 は SLIPになし        </remarks>
        public decimal SeibanZaikRitu(DataRowEditor AllData, SlipTable SlipData, bool dZaikSum)
        {
            // The result is -1 when the slip has no order number. Otherwise it starts at 1 and
            // every later change goes through Util.Small, so the return value is at most 1.
            var RetVal = default(decimal);
            RetVal = 0;
            string kh = "";
            if (TextExtensions.isNull(SlipData.POrder)) {
                RetVal = -1;
                return RetVal;
            }
            string zt ;
            // With dZaikSum, stock is matched per storage location as well as item code; without
            // it, all locations of the code are summed.
            if (dZaikSum) {
                zt = " and z.HOKAN=h.HOKAN";
            } else {
                zt = "";
            }
            RetVal = 1;
            // The first stage takes items with DOSEIBAN 0; when the slip's DoRirekiOya is 2, only
            // DORIREKIKO 0 or 2 rows among them are kept.
            if (SlipData.DoRirekiOya == 2) {
                kh = " and h.DOSEIBAN=0 and h.DORIREKIKO in(0,2) ";
            } else {
                kh = " and h.DOSEIBAN=0 ";
            }
            // Yields one row per WCODE and CODE with its KVOL, TJITU and available stock
            // (ZAIK-CHAKUSHUZAIK) summed over the joined stock rows.
            string SQL = Sql.MakeJoinSQLStr("select h.WCODE,h.CODE,KVOL,TJITU,sum(ZAIK-CHAKUSHUZAIK) as ZAIK", "From " + AppStartup.HikiTbl + " h", new[] {
                "left Join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE" + zt
            }, "Where PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and PEDA=" + Util.ConvS(SlipData.ProcessBranch) + kh + " group by h.WCODE,h.CODE,KVOL,TJITU");
            string tw = "";
            // When the slip has a JCode, the ratio comes from the highest earlier slip row whose
            // KVOL is nonzero and still above its TJITU. If no such row exists, each item's stock
            // is compared with its WCODE's slip KVOL instead.
            string HnS2;
            ///ロット切れ区画のみ制御
            if (TextExtensions.isNotNull(SlipData.JCode)) {
                HnS2 = "";
                // A positive BatchNumber limits that search to lower KBAN values.
                if (SlipData.BatchNumber > 0) {
                    HnS2 = "and KBAN<" + SlipData.BatchNumber;
                }
                var HiData = new DataRowEditor();
                if (HiData.GetSQL("Select k.PORDER,k.KVOL,k.TJITU From " + AppStartup.SlipTbl + " k Where k.PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and k.PEDA=" + SlipData.ProcessBranch + " and k.KBAN=(Select Max(KBAN) from " + AppStartup.SlipTbl + " where PORDER=k.PORDER and PEDA=k.PEDA and KVOL<>0 and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0") + " " + HnS2 + ") and k.KVOL>k.TJITU")) {
                    // For example, that row's ActualQuantity 30, this slip's 10 and KeyVolume 50
                    // give 20/50 = 0.4. A negative difference is clamped to 0, which drives the
                    // result to 0.
                    decimal kZ = Util.Large(decimal.Zero, HiData.ActualQuantity - SlipData.ActualQuantity);
                    RetVal = Util.Small(RetVal, kZ / HiData.KeyVolume);
                } else {
                    if (AllData.GetSQL(SQL)) {
                        do {
                            var RvData = new SlipTable();
                            RvData.GetSQL(" select KVOL from " + AppStartup.SlipTbl + " where " + Sql.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch, "") + " and WCODE = " + Sql.QuoteValue(AllData.WCode));
                            // Rows whose KVOL equals TJITU are skipped, and so are rows where a
                            // KVOL of the divisor is 0 (this row's, or the WCODE's slip KVOL, which
                            // reads 0 when that slip row is missing), so no division meets a zero.
                            if (AllData.KeyVolume - AllData.ActualQuantity != decimal.Zero && AllData.KeyVolume != decimal.Zero && RvData.KeyVolume != decimal.Zero) {
                                // The divisor equals the WCODE's slip KVOL up to decimal rounding,
                                // so the ratio is stock over that slip quantity.
                                RetVal = Util.Small(RetVal, AllData.StockQuantity2 / (RvData.KeyVolume / AllData.KeyVolume * AllData.KeyVolume));
                            }
                        }
                        while (AllData.Next());
                    }
                }
                // Only the slip at the lowest positive KBAN goes on to the in-progress item stage;
                // any other batch returns the first-stage ratio here.
                if (SlipData.BatchNumber != Sql.GetInt("select min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and PEDA=" + SlipData.ProcessBranch + " and KBAN>0")) {
                    return RetVal;
                }
            } else if (AllData.GetSQL(SQL)) {
                do {
                    // Without a JCode, each item's ratio is stock over its remaining quantity
                    // KVOL-TJITU; for example, stock 30, KVOL 100 and TJITU 40 give 0.5. Rows with
                    // nothing remaining are skipped.
                    if (AllData.KeyVolume - AllData.ActualQuantity != decimal.Zero) {
                        RetVal = Util.Small(RetVal, AllData.StockQuantity2 / (AllData.KeyVolume - AllData.ActualQuantity));
                    }
                }
                while (AllData.Next());
            }

            ///仕掛在庫の品番再取得
            tw = "";
            // The second stage covers in-progress items with DOSEIBAN 1, 2 or 4. When DoRirekiOya
            // is 2 it adds DORIREKIKO 1 rows, and IBUN is also selected and grouped.
            if (SlipData.DoRirekiOya == 2) {
                kh = " and (h.DOSEIBAN in(1,2,4)  or h.DORIREKIKO=1 )";
                tw = ",h.IBUN";
            } else {
                kh = " and h.DOSEIBAN in(1,2,4) ";
            }
            var zt1 = "";
            var zt2 = "";
            var zt3 = "";
            var zt4 = "";
            // These four fragments add storage matching to the process-total, stock-total and slip
            // subqueries when dZaikSum is set.
            if (dZaikSum) {
                zt1 = " and s.HOKAN=h.HOKAN ";
                zt2 = " and z.HOKAN=h.HOKAN ";
                zt3 = ",s.HOKAN ";
                zt4 = ",HOKAN ";
            }
            {
                // Kz is ZANP plus the smaller of NOTPICKVOL and ZANS+ZANZ, with each null read as
                // 0. For example, ZANP 5, NOTPICKVOL 8, ZANS 3 and ZANZ 2 give 5 + 5 = 10. The
                // select clamps a negative Kz to 0 as ZAN.
                string Kz = "(" + Sql.NullFunc0("p.ZANP") + " + (case when " + Sql.NullFunc0("hh.NOTPICKVOL") + " <= " + Sql.NullFunc0("s.ZANS") + " + " + Sql.NullFunc0("z.ZANZ") + " then " + Sql.NullFunc0("hh.NOTPICKVOL") + " else " + Sql.NullFunc0("s.ZANS") + " + " + Sql.NullFunc0("z.ZANZ") + " end))";
                // p sums JITU0-TUVOL of this order's process rows per source order. z sums
                // JITU0-TUVOL-KARIUVOL of KUBU 'Z' rows. s sums the same for KBAN 0 rows of the
                // source order's KBAN-0 slip with AKUBU in AppGlobals.SeibanHikiateKubu and
                // positive JITU0. hh sums KVOL-TJITU of this order's rows with PICKVOL 0.
                SQL = Sql.MakeJoinSQLStr("select h.CODE,sum(h.KVOL)as KVOL,sum(h.TJITU)as TJITU,h.DORIREKIKO,h.PORDER,h.IPORDER,h.IEDA" + tw + ",(case when " + Kz + " < 0 then 0 else " + Kz + " end) as ZAN", "From " + AppStartup.HikiTbl + " h", new[] {
                    "left Join (Select IPORDER,IEDA,sum(JITU0-TUVOL) as ZANP,HOKAN from " + AppStartup.PActTbl + " where (PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and PEDA=" + Util.ConvS(SlipData.ProcessBranch) + ")  group by IPORDER,IEDA,HOKAN) p on p.IPORDER=h.IPORDER and p.IEDA=h.IEDA and p.HOKAN=h.HOKAN",
                    "left join (select IPORDER,IEDA,sum(JITU0-TUVOL-KARIUVOL) as ZANZ" + zt4 + " from " + AppStartup.PActTbl + " where KUBU=" + Sql.QuoteValue("Z") + " group by IPORDER,IEDA" + zt4 + ") z on z.IPORDER=h.IPORDER and z.IEDA=h.IEDA" + zt2,
                    "left Join (Select s.PORDER,s.PEDA,s.KBAN" + zt3 + ",sum(s.JITU0-s.TUVOL-s.KARIUVOL) as ZANS from " + AppStartup.SActTbl + " s," + AppStartup.SlipTbl + " sl where s.KBAN=0 and s.PORDER = sl.PORDER and s.PEDA = sl.PEDA and sl.KBAN =0 and s.AKUBU in (" + AppGlobals.SeibanHikiateKubu + ") and JITU0>0  group by s.PORDER,s.PEDA,s.KBAN" + zt3 + ") s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA" + zt1,
                    "left join (select PORDER,PEDA,CODE,HOKAN,sum(KVOL-TJITU) as NOTPICKVOL from " + AppStartup.HikiTbl + " where PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and PEDA=" + Util.ConvS(SlipData.ProcessBranch) + "and PICKVOL=0 group by PORDER,PEDA,CODE,HOKAN) hh on hh.PORDER=h.PORDER and hh.PEDA=h.PEDA and hh.CODE=h.CODE"
                }, "Where h.PORDER=" + Sql.QuoteValue(SlipData.POrder) + " and h.PEDA=" + Util.ConvS(SlipData.ProcessBranch) + kh + " group by h.CODE,h.DORIREKIKO,h.PORDER ,h.IPORDER,h.IEDA,ZANP,ZANS,ZANZ,NOTPICKVOL" + tw);
                if (AllData.GetSQL(SQL)) {
                    // Totals accumulate while consecutive rows share a Code; seeding TmpCode with
                    // the first row's Code prevents a flush before any row is counted.
                    string TmpCode = AllData.Code;
                    decimal KK = default(decimal);
                    decimal TT = default(decimal);
                    decimal ZZ = default(decimal);

                    ///取得したデータで在庫率を算出
                    do {

                        // On a code change, the previous code's totals become one ratio and are
                        // reset; the same rule runs once more after the loop for the last code.
                        if (TmpCode != AllData.Code) {
                            ///品番が切り替わった場合
                            if (KK - TT != decimal.Zero) {
                                // With a JCode and KoutHiki 0 the ratio is (ZZ+TT)/KK, which
                                // counts already-taken quantity as covered; otherwise the ratio is
                                // ZZ/(KK-TT).
                                if (TextExtensions.isNotNull(SlipData.JCode) && SlipData.KoutHiki == 0) {
                                    RetVal = Util.Small(RetVal, (ZZ + TT) / KK);
                                } else {
                                    RetVal = Util.Small(RetVal, ZZ / (KK - TT));
                                }
                            }
                            TmpCode = AllData.Code;
                            KK = 0;
                            TT = 0;
                            ZZ = 0;
                        }

                        ///仕掛進捗品種のチェック内容は、固定品
                        if (SlipData.DoRirekiOya == 2 && AllData.DoRirekiKo == 1 && AllData.iBun > 0) {

                            // Under DoRirekiOya 2, DORIREKIKO 1 rows with a positive iBun count
                            // their whole remainder KVOL-TJITU as covered, without looking at
                            // Balance.
                            KK += AllData.KeyVolume;
                            TT += AllData.ActualQuantity;
                            ZZ += AllData.KeyVolume - AllData.ActualQuantity;

                        } else {
                            KK += AllData.KeyVolume;
                            TT += AllData.ActualQuantity;
                            //切削欠品は作業時点で科残数は０なので、KUBANからは取得不可
                            if (TextExtensions.isNotNull(SlipData.JCode) && SlipData.KoutHiki == 0) {
                                // Balance is capped at KeyVolume in the JCode case, or at
                                // KeyVolume minus the running TT otherwise. For example, a single
                                // row with KVOL 10, TJITU 4 and Balance 3 adds min(3, 6) = 3,
                                // giving 3/(10-4) = 0.5.
                                ZZ += Util.Small(AllData.Balance, AllData.KeyVolume);
                            } else {
                                ZZ += Util.Small(AllData.Balance, AllData.KeyVolume - TT);
                            }
                        }

                    }
                    while (AllData.Next());
                    // This is the final flush for the last code; a code whose KK equals its TT
                    // contributes no ratio.
                    if (KK - TT != decimal.Zero) {
                        //切削欠品は作業時点で科残数は０なので、KUBANからは取得不可
                        if (TextExtensions.isNotNull(SlipData.JCode) && SlipData.KoutHiki == 0) {
                            RetVal = Util.Small(RetVal, (ZZ + TT) / KK);
                        } else {
                            RetVal = Util.Small(RetVal, ZZ / (KK - TT));
                        }
                    }
                }
                // The returned value is the smallest of 1 and every ratio from both stages that
                // reached this point.
                return RetVal;
            }
        }
        #endregion
    }
}
