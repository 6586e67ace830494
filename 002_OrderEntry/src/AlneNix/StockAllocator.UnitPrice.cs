/*
 * Recomputes a stock row's unit price (ASUMPRICE) for the item keyed by Mrc.Code and Mrc.Hokan,
 * and also its ATUMIPRICE when DoTumiageHanei is set. Settings.JituTankaH picks the formula: 0
 * blends the current price with the incoming amount by quantity, 1 takes the incoming amount over
 * its quantity, and 2 or 3 divides the row's accumulated totals by SousuuIn. Both methods first
 * fix the sign of the incoming amount, and in some cases they return early without writing
 * anything. CalcZaikTankaMent_New works on ref ZaikData and ZOldData through Sql.PutZaikTanka_New,
 * also writes the ZOld row when Mrc.FDate sorts before Settings.TogetuStartDate, and can copy the
 * price to the item's other HOKAN rows when Settings.SetSameItemSamePriceOnReCalc is on.
 * CalcZaikTankaMent writes only through Sql.PutZaikTanka and takes the totals for modes 2 and 3
 * from its dumSoukingaku and dumSouTumiKingaku arguments.
 */
using System.Linq;
namespace AlneNix
{
	/// <summary>
	/// DBライト and 点外価格経由 and vDensyouAll経由 伝票用計算式
	/// </summary>
	///
	public partial class StockAllocator
	{
		/// <summary>
		/// 実単価計算 新方式 リアルタイム（仕入とか）
		/// </summary>
		/// <param name="ZaikData"></param>
		/// <param name="ZOldData"></param>
		/// <param name="Mrc"></param>
		/// <param name="NoTankaMent"></param>
		/// <param name="SokoMode"></param>
		/// <param name="DoTumiageHanei"></param>
		/// <param name="ZaikVol"></param>
		/// <param name="tmpHVOL"></param>
		/// <param name="tmpHVOLTanka"></param>
		/// <param name="tmpGaku"></param>
		/// <param name="HikiotosiGaku"></param>
		/// <param name="DousaSw"></param>
		/// <param name="DMode"></param>
		public void CalcZaikTankaMent_New(
			ref StockEntity ZaikData,
			ref ZoldTable ZOldData,
			TSActRc Mrc,
			bool NoTankaMent, //外部でManの原価計算する用
			bool SokoMode,
			bool DoTumiageHanei,
			decimal ZaikVol,
			decimal tmpHVOL,
			decimal tmpHVOLTanka,
			decimal tmpGaku,
			decimal HikiotosiGaku,
			int DousaSw,
			TDMode DMode
		)
		{
			//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝逆見切を無視＝＝＝＝＝＝＝＝＝＝＝＝
			if (Settings.UseATAct && Settings.JituTankaH != 0 || Settings.JituTankaH == 9)
			{
				// && binds tighter than ||, so nothing is written when JituTankaH is 9, or when
				// UseATAct is on and JituTankaH is anything but 0.
				return;
			}
			if (Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) == "N")
			{ //材料調整 更新用なので
				if (tmpHVOL < 0)
				{
					// With ZaikVol 8 and tmpHVOL -2, ZaikVol becomes 10, so the mode 0 guard and
					// the weighted blend below see the quantity as it was before this movement.
					ZaikVol -= tmpHVOL;//変更後の行（出庫側）に仕入ブロックで更新しているので元に戻している
				}
			}
			//-------------------------------------------------------------

			if (Settings.JituTankaH == 0)
			{ //加重平均
				// In mode 0 the row is left untouched when stock after the movement would be zero
				// or less, e.g. ZaikVol 2 with tmpHVOL -2; the "G" code is exempt and carries on.
				if (ZaikVol + tmpHVOL <= 0.0m && Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) != "G")
				{
					return;
				}
			}

			// Set only in the mode 2/3 branch and read again in the ATUMIPRICE mode 2/3 branch, so
			// both divisions use the same quantity adjustment.
			decimal tmpTmpHVOL = 0;
			int KaeshiSw;

			decimal tmpZMkShiiresakiTankaG;

			// The price whose sign is compared with tmpHVOL comes from Jitu for the "G" code and
			// from Jitu0 for every other code.
			if (Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) == "G")
			{ //材料調整
				tmpZMkShiiresakiTankaG = Mrc.Jitu;
			}
			else
			{
				tmpZMkShiiresakiTankaG = Mrc.Jitu0;
			}

			// KaeshiSw is -1 only when quantity and price have opposite signs: tmpHVOL -3 with
			// price 50 gives -150, so -1. A zero quantity or zero price gives 1.
			if (tmpHVOL * tmpZMkShiiresakiTankaG >= 0)
			{
				KaeshiSw = 1;
			}
			else
			{
				KaeshiSw = -1;
			}

			// Unless NoTankaMent is set, the amount is rebuilt from Mrc's KounyuuGaku and VMTime
			// with the sign applied; otherwise the caller's tmpGaku only has its sign adjusted.
			if (!NoTankaMent)
			{
				tmpGaku = Util.CalcGaku(Mrc.KounyuuGaku * KaeshiSw, Mrc.CRate) +
						Util.CalcKakouGaku_New(Mrc.VMTime * KaeshiSw, 0,
					   Mrc.Rate, Mrc.CRate);
			}
			else
			{
				tmpGaku *= KaeshiSw;
			}

			switch (Settings.JituTankaH)
			{
				case 0:
					// With no stock on hand, the old price is ignored and the movement's own
					// amount over its quantity is used. Otherwise Waru0 receives the blended
					// total: ZaikVol 10, ASumPrice 100, tmpGaku 600 and tmpHVOLTanka 5 pass 1600
					// and 15. The denominator adds tmpHVOLTanka, not tmpHVOL.
					if (ZaikVol <= 0)
					{
						Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate, false, false);
					}
					else
					{
						Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(ZaikVol * ZaikData.ASumPrice + tmpGaku, ZaikVol + tmpHVOLTanka), Settings.PeriodTanka), Mrc.FDate, false, false);
					}
					break;
				case 1:
					// Movements in TDMode.Del or TDMode.MinusJitu leave the latest-price mode
					// unchanged.
					if (DMode.NotIn(TDMode.Del, TDMode.MinusJitu))
					{
						Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate, false, false);

						if (Settings.SetSameItemSamePriceOnReCalc)
						{
							// Copies the same price to every other HOKAN row of this CODE. Below,
							// it is also copied to the ZOld rows of the same Y4MMDD, but only when
							// ZOldData matches this item.
							Sql.ExeSQL("Update " + AppStartup.ZaikTbl + " set ASUMPRICE=" + Sql.ParenthesizeNumber(Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka))
							+ Sql.SetInputDate(false)
							+ " where CODE=" + Sql.QuoteValue(Mrc.Code)
							+ " and HOKAN<>" + Sql.QuoteValue(Mrc.Hokan));
							if (string.Compare(Mrc.FDate, Settings.TogetuStartDate) < 0 && ZOldData != null && ZOldData.Code == Mrc.Code && ZOldData.Hokan == Mrc.Hokan)
							{
								Sql.ExeSQL("Update " + AppStartup.ZOldTbl
								+ " set ASUMPRICE=" + Sql.ParenthesizeNumber(Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka))
								+ Sql.SetInputDate(false)
								+ " where CODE=" + Sql.QuoteValue(Mrc.Code)
								+ " and HOKAN<>" + Sql.QuoteValue(Mrc.Hokan)
								+ " and Y4MMDD=" + Sql.QuoteValue(ZOldData.DateText));
							}
						}
					}
					break;
				case 2:
				case 3:
					// The incoming quantity joins the denominator only in SokoMode or for the
					// listed codes; otherwise SousuuIn is used alone.
					if (SokoMode || Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2).In(
						"N",
						"J",
						"L",
						"I",
						"K",
						"T",
						"Z"
						))
					{
						tmpTmpHVOL = tmpHVOL;
					}
					else
					{
						tmpTmpHVOL = 0;
					}

					bool DidUpdItemCode = false;
					bool DidUpdItemCodeOld = false;

					decimal csTempMPriceT = 0;

					StockEntity csTempMData = new StockEntity();
					ZoldTable csTempZOldData = new ZoldTable();

					if (Settings.SetSameItemSamePriceOnReCalc)
					{
						// When GetSQL reports success, the other HOKAN rows' totals are pooled
						// with this row's: others at 3000 over 30 and this row at 1000 over 10,
						// with tmpTmpHVOL 0, pass 4000 and 40 to Waru0. DidUpdItemCode then makes
						// the same price be written to those rows.
						if (csTempMData.GetSQL("Select sum(SOUKINGAKU) as SOUKINGAKU,sum(SOUSUUIN) as SOUSUUIN from " + AppStartup.ZaikTbl + " where CODE=" + Sql.QuoteValue(ZaikData.Code) + " and HOKAN<>" + Sql.QuoteValue(ZaikData.Hokan)))
						{
							DidUpdItemCode = true;
							csTempMPriceT = Util.CF45(Util.Waru0((csTempMData.SouKingaku + ZaikData.SouKingaku), (csTempMData.SousuuIn + ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
						}
						else
						{
							csTempMPriceT = Util.CF45(Util.Waru0((ZaikData.SouKingaku), (ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
						}
					}
					else
					{
						csTempMPriceT = Util.CF45(Util.Waru0((ZaikData.SouKingaku), (ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
					}

					// The current row is written first. The ZOld block below repeats the same
					// pooling against ZOld rows dated ZOldData.DateText, but only when Mrc.FDate
					// sorts before TogetuStartDate and ZOldData is for this CODE and HOKAN.
					Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ASUMPRICE", csTempMPriceT, Mrc.FDate, false, true);
					if (DidUpdItemCode)
					{ //その他商品
						Sql.ExeSQL("Update " + AppStartup.ZaikTbl + " set ASUMPRICE=" + Sql.ParenthesizeNumber(csTempMPriceT)
						+ Sql.SetInputDate(false)
						+ " where CODE=" + Sql.QuoteValue(ZaikData.Code)
						+ " and HOKAN<>" + Sql.QuoteValue(ZaikData.Hokan));
					}



					if (string.Compare(Mrc.FDate, Settings.TogetuStartDate) < 0 && ZOldData != null && ZOldData.Code == ZaikData.Code && ZOldData.Hokan == ZaikData.Hokan)
					{
						decimal csTempOMPriceT = 0;

						if (Settings.SetSameItemSamePriceOnReCalc)
						{//同一商品は同じ原価に
							if (csTempZOldData.GetSQL("Select sum(SOUKINGAKU) as SOUKINGAKU,sum(SOUSUUIN) as SOUSUUIN from " + AppStartup.ZOldTbl + " where CODE=" + Sql.QuoteValue(ZOldData.Code) + " and HOKAN<>" + Sql.QuoteValue(ZOldData.Hokan) + " and Y4MMDD=" + Sql.QuoteValue(ZOldData.DateText)))
							{
								DidUpdItemCodeOld = true;
								csTempOMPriceT = Util.CF45(Util.Waru0((csTempZOldData.SouKingaku + ZOldData.SouKingaku), (csTempZOldData.SousuuIn + ZOldData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
							}
							else
							{
								csTempOMPriceT = Util.CF45(Util.Waru0((ZOldData.SouKingaku), (ZOldData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
							}
						}
						else
						{
							csTempOMPriceT = Util.CF45(Util.Waru0((ZOldData.SouKingaku), (ZOldData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka);
						}
						Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ASUMPRICE", csTempOMPriceT, Mrc.FDate, true, false);
						if (DidUpdItemCodeOld)
						{//同一商品は同じ原価に
							Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " set ASUMPRICE=" + Sql.ParenthesizeNumber(csTempOMPriceT)
							+ Sql.SetInputDate(false)
							+ " where CODE=" + Sql.QuoteValue(ZOldData.Code)
							+ " and HOKAN<>" + Sql.QuoteValue(ZOldData.Hokan)
							+ " and Y4MMDD=" + Sql.QuoteValue(ZOldData.DateText));
						}


					} //end ZOldData

					break;
			} //end JituTanka

			//********************** 取扱高端数丸め新 ****************************************

			if (DoTumiageHanei == true)
			{
				// For codes whose GetDoFukusuu value is in SikyuuSet, the amount is negated. If
				// DoSikyuuAtumi0 is also on and the amount is nonzero, ATUMIPRICE is set to 0 and
				// the method ends.
				bool SikMode = Sql.GetDoFukusuu(Mrc.Code).In(AppGlobals.SikyuuSet);
				if (SikMode == true)
				{
					tmpGaku = -tmpGaku;
				}

				if (SikMode == true && Settings.DoSikyuuAtumi0 && tmpGaku != 0)
				{
					Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", 0, Mrc.FDate, false, false);
					return;
				}
				else
				{
					// HikiotosiGaku is added in every other case, e.g. tmpGaku 500 and
					// HikiotosiGaku -50 give 450 for the ATUMIPRICE formulas.
					tmpGaku = tmpGaku + HikiotosiGaku;
				}
				switch (Settings.JituTankaH)
				{
					case 0:
						if (ZaikVol <= 0)
						{
							Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate, false, false);
						}
						else
						{
							// Same blend as ASUMPRICE, but weighted by the existing ATumiPrice
							// instead of ASumPrice.
							Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(ZaikVol * ZaikData.ATumiPrice + tmpGaku, ZaikVol + tmpHVOLTanka), Settings.PeriodTanka), Mrc.FDate, false, false);
						}
						break;
					case 1:
						if (DMode.NotIn(TDMode.Del, TDMode.MinusJitu))
						{
							Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate, false, false);

							if (Settings.SetSameItemSamePriceOnReCalc)
							{ //同一商品は同じ原価に
								Sql.ExeSQL("Update " + AppStartup.ZaikTbl + " set ATUMIPRICE=" + Sql.ParenthesizeNumber(Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka))
								+ Sql.SetInputDate(false)
								+ " where CODE=" + Sql.QuoteValue(Mrc.Code)
								+ " and HOKAN<>" + Sql.QuoteValue(Mrc.Hokan));
								if (string.Compare(Mrc.FDate, Settings.TogetuStartDate) < 0 && ZOldData != null && ZOldData.Code == Mrc.Code && ZOldData.Hokan == Mrc.Hokan)
								{
									Sql.ExeSQL("Update " + AppStartup.ZOldTbl
									+ " set ATUMIPRICE=" + Sql.ParenthesizeNumber(Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka))
									+ Sql.SetInputDate(false)
									+ " where CODE=" + Sql.QuoteValue(Mrc.Code)
									+ " and HOKAN<>" + Sql.QuoteValue(Mrc.Hokan)
									+ " and Y4MMDD=" + Sql.QuoteValue(ZOldData.DateText));
								}
							}
						}
						break;
					case 2:
					case 3:
						// Modes 2 and 3 divide SouTumiKingaku by the same quantity used for
						// ASUMPRICE, and the ZOld row is computed from its own totals. No copy to
						// other HOKAN rows is made for ATUMIPRICE here.
						Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(ZaikData.SouTumiKingaku, (ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka), Mrc.FDate, false, true);

						if (string.Compare(Mrc.FDate, Settings.TogetuStartDate) < 0 && ZOldData != null && ZOldData.Code == ZaikData.Code && ZOldData.Hokan == ZaikData.Hokan)
						{
							Sql.PutZaikTanka_New(ref ZaikData, ref ZOldData, Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(ZOldData.SouTumiKingaku, (ZOldData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka), Mrc.FDate, true, false);
						}

						break;

				} //end 評価方式
			} // end DoTumiageHanei
		}
		/// <summary>
		/// 実単価計算 新方式
		/// </summary>
		/// <param name="ZaikData"></param>
		/// <param name="Mrc"></param>
		/// <param name="NoTankaMent"></param>
		/// <param name="SokoMode"></param>
		/// <param name="DoTumiageHanei"></param>
		/// <param name="ZaikVol"></param>
		/// <param name="tmpHVOL"></param>
		/// <param name="tmpHVOLTanka"></param>
		/// <param name="tmpGaku"></param>
		/// <param name="HikiotosiGaku"></param>
		public void CalcZaikTankaMent(
			StockEntity ZaikData,
			TSActRc Mrc,
			bool NoTankaMent, //外部でManの原価計算する用
			bool SokoMode,
			bool DoTumiageHanei,
			decimal ZaikVol,
			decimal tmpHVOL,
			decimal tmpHVOLTanka,
			decimal dumSoukingaku,
			decimal dumSouTumiKingaku,
			decimal tmpGaku,
			decimal HikiotosiGaku
		)
		{
			//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝逆見切を無視＝＝＝＝＝＝＝＝＝＝＝＝
			if (Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) == "N")
			{ //材料調整 更新用なので
				// Unlike CalcZaikTankaMent_New, this method has no early return on
				// Settings.UseATAct or JituTankaH 9, and it receives ZaikData by value; the sign
				// handling and the mode 0 guard below match the other method.
				if (tmpHVOL < 0)
				{
					ZaikVol -= tmpHVOL;//変更後の行（出庫側）に仕入ブロックで更新しているので元に戻している
				}
			}
			//-------------------------------------------------------------

			if (Settings.JituTankaH == 0)
			{ //加重平均
				if (ZaikVol + tmpHVOL <= 0.0m && Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) != "G")
				{
					return;
				}
			}

			decimal tmpTmpHVOL = 0;
			int KaeshiSw;

			decimal tmpZMkShiiresakiTankaG;

			if (Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2) == "G")
			{ //材料調整
				tmpZMkShiiresakiTankaG = Mrc.Jitu;
			}
			else
			{
				tmpZMkShiiresakiTankaG = Mrc.Jitu0;
			}

			if (tmpHVOL * tmpZMkShiiresakiTankaG >= 0)
			{
				KaeshiSw = 1;
			}
			else
			{
				KaeshiSw = -1;
			}


			if (!NoTankaMent)
			{
				tmpGaku = Util.CalcGaku(Mrc.KounyuuGaku * KaeshiSw, Mrc.CRate) +
						Util.CalcKakouGaku_New(Mrc.VMTime * KaeshiSw, 0,
					   Mrc.Rate, Mrc.CRate);
			}
			else
			{
				tmpGaku *= KaeshiSw;
			}

			switch (Settings.JituTankaH)
			{
				case 0:
					if (ZaikVol <= 0)
					{
						// Writes go through Sql.PutZaikTanka with only the code, HOKAN and date.
						// This method itself passes no ZOld row, has no DMode filter, and makes no
						// copy to other HOKAN rows.
						Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate);
					}
					else
					{
						Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(ZaikVol * ZaikData.ASumPrice + tmpGaku, ZaikVol + tmpHVOLTanka), Settings.PeriodTanka), Mrc.FDate);
					}
					break;
				case 1:
					// Mode 1 writes for every movement, since this method takes no DMode
					// parameter.
					Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate);
					break;
				case 2:
				case 3:
					if (SokoMode == true || Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2).In(
						"N",
						"J",
						"L",
						"I",
						"K",
						"T",
						"Z"
						))
					{
						tmpTmpHVOL = tmpHVOL;
					}
					else
					{
						tmpTmpHVOL = 0;
					}
					// The total comes from the caller's dumSoukingaku rather than
					// ZaikData.SouKingaku, while the quantity still uses ZaikData.SousuuIn plus
					// tmpTmpHVOL.
					Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ASUMPRICE", Util.CF45(Util.Waru0(dumSoukingaku, (ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka), Mrc.FDate);
					break;
			} //end JituTanka


			//********************** 取扱高端数丸め新 ****************************************

			if (DoTumiageHanei == true)
			{
				bool SikMode = Sql.GetDoFukusuu(Mrc.Code).In(AppGlobals.SikyuuSet);
				if (SikMode == true)
				{
					tmpGaku = -tmpGaku;
				}

				// Same SikyuuSet handling as the other method: a nonzero amount sets ATUMIPRICE to
				// 0 and ends the method here.
				if (SikMode == true && Settings.DoSikyuuAtumi0 && tmpGaku != 0)
				{
					Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ATUMIPRICE", 0, Mrc.FDate);
					return;
				}
				else
				{
					tmpGaku = tmpGaku + HikiotosiGaku;
				}
				switch (Settings.JituTankaH)
				{
					case 0:
						if (ZaikVol <= 0)
						{
							Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate);
						}
						else
						{
							Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(ZaikVol * ZaikData.ATumiPrice + tmpGaku, ZaikVol + tmpHVOLTanka), Settings.PeriodTanka), Mrc.FDate);
						}
						break;
					case 1:
						Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(tmpGaku, tmpHVOL), Settings.PeriodTanka), Mrc.FDate);
						break;
					case 2:
					case 3:
						// dumSouTumiKingaku takes the place of SouTumiKingaku; tmpTmpHVOL was set
						// by the mode 2/3 branch of the first switch, which runs for the same
						// JituTankaH values.
						Sql.PutZaikTanka(Mrc.Code, Mrc.Hokan, "ATUMIPRICE", Util.CF45(Util.Waru0(dumSouTumiKingaku, (ZaikData.SousuuIn + tmpTmpHVOL)), Settings.PeriodTanka), Mrc.FDate);
						break;
				} //end 評価方式
			} // end DoTumiageHanei
		}


	}
}
