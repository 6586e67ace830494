/*
 * Reverses the stock movements booked against one order line, then logs how many were undone.
 * DeleteHikiotosi first checks that the slip qualifies. It then rewinds the allocation rows'
 * actual quantities, and for each movement row that has an IDATE it restores the stock record,
 * reduces the parent S or P row and its provisional volume, and deletes the row. Last, it
 * bulk-deletes the movement rows without an IDATE. The class-level cursors UAct_HikiData,
 * UAct_HActData, UAct_ZaikData and UAct_SActData are reused between phases.
 * MentHikiateHVol_on_Hikiotosi recomputes a slip's HVolume. GenryouHikiate reruns Hikiate_Genr
 * over qualifying allocation rows.
 */
using System;

namespace AlneNix{

	/// <summary>入出庫データの関数群のためのクラス</summary>
	public partial class StockAllocator
	{

		#region 入出庫への登録処理：0与DeleteHikiotosi
		/// <summary>入出庫データを削除し入出庫から落とす。
		/// 消し込み対象が消し込みされていた場合は復元する。</summary>
		public bool DeleteHikiotosi(ProgressStatusStrip Footer, string dHikiOrder, string dFdate, string dFTime, int dEda, int dBun,
			string dWCode, decimal dJitu, decimal OyaKvol, string dCode, string dAKubu, bool dSlipMode,
			TSActRc OyaOrgRc, TSActRc OyaNewRc, TDMode DMode, string NewFdate)
		{
			OldTableUpdater oldTable = new OldTableUpdater();
			oldTable.owner = this;
			oldTable.enabled = false;
			oldTable.condition = "";
			int Num, SeibanNum;
			bool OldKessanZengetuDate;
			int HikiKu;
			string sAKubu;
			ActTable NewHActData;
			PActBusiness UAct_PActData;
			string ChakuDate;
			decimal HikiLots;
			bool KouteiARK;
			// Every stock change below is mirrored through this delegate into the prior-month
			// table, keyed by the condition set for the current movement row.
			Func<decimal, string, bool> ZaikStKin_Add = oldTable.UpdateOldTableAmount;

			// The incoming dSlipMode is always overwritten. With && binding tighter than ||, the
			// test is one of two cases. Either a SeikiHaneiSet class sits on the lowest KBAN for
			// its PORDER/PEDA/WCODE, or an ExceptHikiAriKubuSet class sits on KBan 0.
			if (TextExtensions.In(Settings.KouteiType, 1, 2)) {
				dSlipMode = TextExtensions.In(OyaOrgRc.AKubu, AppGlobals.SeikiHaneiSet) && OyaOrgRc.KBan == Sql.GetInt("Select Min(KBAN) from "+AppStartup.SlipTbl+" where PORDER="+Sql.MojiIns(OyaOrgRc.POrder)+" and PEDA="+OyaOrgRc.PEda.ToString()+" and WCODE="+Sql.MojiIns(OyaOrgRc.WCode))
						 || TextExtensions.In(OyaOrgRc.AKubu, AppGlobals.ExceptHikiAriKubuSet) && OyaOrgRc.KBan == 0;
			} else {
				dSlipMode = OyaOrgRc.KBan == 0 ;
			}

			// A line that does not qualify has nothing to undo, so it counts as success.
			if (!dSlipMode) {
				return true;
			}

			// A modification that needs no correction leaves every row untouched. A delete always
			// continues.
			if (DMode == TDMode.Modi && !NeedHikiTeisei(OyaOrgRc, OyaNewRc, false)) {
				return true;
			}

			NewHActData = new ActTable();

			UAct_PActData = new PActBusiness();

			// Dates are compared as strings against the current-month start. When the original
			// date is earlier, the TMOHiki/TimeDeduction decrements further down are skipped.
			OldKessanZengetuDate = string.Compare(dFdate, Settings.TogetuStartDate) < 0;
			// The prior-month mirror is switched by the new date, not the original one, so the two
			// flags can differ.
			oldTable.enabled = string.Compare(NewFdate, Settings.TogetuStartDate) < 0;

			Num = 0;
			// Phase one only applies to SeikiHaneiSet classes. Allocation rows of this order,
			// branch and work code are visited in CODE,BUMO order.
			if (TextExtensions.In(Util.Character(dAKubu),AppGlobals.SeikiHaneiSet)) { 
				if (UAct_HikiData.GetSQL("select * from " +AppStartup.HikiTbl+ " where PORDER="+Sql.MojiIns(dHikiOrder)+
						" and PEDA="+dEda.ToString()+" and WCODE="+Sql.MojiIns(dWCode)+" order by CODE,BUMO",false)) {
					do {
						// UseJitu is the part of the row's actual quantity that this line
						// consumed, and RestJitu is what remains once it is taken back.
						HikiLots = Sql.GetHikiLotsFloat(UAct_HikiData.Code, UAct_HikiData.Bumo,out KouteiARK);
						var UseJitu = Sql.UseHikiVol(OyaKvol,UAct_HikiData.KeyVolume,dJitu,HikiLots,KouteiARK);
						var RestJitu = UAct_HikiData.ActualQuantity - UseJitu;
						// RestJitu is clamped to the sign range of KeyVolume. With KeyVolume 10,
						// actual 4 and UseJitu 6, RestJitu is -2 and becomes 0. A RestJitu of 12
						// is capped at 10.
						if (TextExtensions.In(Util.Character(dAKubu), new []{"I","L"}) || UAct_HikiData.HikiKu == 9) {
							if (UAct_HikiData.KeyVolume>0 && RestJitu<=0 || UAct_HikiData.KeyVolume<0 && RestJitu>=0) {
								RestJitu = 0;
							} else if (Math.Abs(UAct_HikiData.KeyVolume) < Math.Abs(RestJitu)) {
								RestJitu = UAct_HikiData.KeyVolume;
							}
						}
						// 出庫在庫
						if (TextExtensions.In(Util.Character(dAKubu),new []{"I","L"})) {	// 調整
							// For class I, the rest is written and MentKariUVolOnAKubuI gets the
							// consumed quantity. For class L, only HikiKu 9 rows change.
							switch (Util.Character(dAKubu)) {
							case "I":
								UAct_HikiData.ActualQuantity = RestJitu;
								MentKariUVolOnAKubuI(UAct_HikiData.All, UseJitu, true);
								break;
							case "L":
								if (UAct_HikiData.HikiKu == 9) {
									UAct_HikiData.ActualQuantity = RestJitu;
								}
								break;
							default:
								break;
							}
						} else {
							// 一部引当
							if (UAct_HikiData.HikiKu == 8) {	// 入庫登録残あり
							} else if (UAct_HikiData.HikiKu == 9) {
								// A HikiKu 9 row that drops to zero also loses its IDate.
								UAct_HikiData.ActualQuantity = RestJitu;
								if (UAct_HikiData.ActualQuantity == 0) {
									UAct_HikiData.IDate = "";
								}
							}
						}
						// The rewound quantity must not exceed the key volume in magnitude. If it
						// does, the error names the action, order, branch, portion and both
						// quantities, and the method returns false.
						if (Math.Abs(UAct_HikiData.ActualQuantity) > Math.Abs(UAct_HikiData.KeyVolume)) {
							var ActionName = MessageTranslator.TransMsg(3772);	// 入庫取消
							if (DMode == TDMode.Modi) {
								ActionName = MessageTranslator.TransMsg(3773);	// 修正
							}
							AppStartup.Err.Exit(string.Format(MessageTranslator.TransMsg(47104) , ActionName)+"\r\n"
								+ MessageTranslator.TransMsg(352)+dHikiOrder+MessageTranslator.TransMsg(2)+dEda+MessageTranslator.TransMsg(3)+dBun+"\r\n"
								+string.Format(MessageTranslator.TransMsg(47103) , ActionName)+Util.ConvS(UAct_HikiData.ActualQuantity,false)+" "+MessageTranslator.TransMsg(12363)+Util.ConvS(UAct_HikiData.KeyVolume,false));
							return false;
						}
						// Each allocation row is posted as soon as it is adjusted, before the next
						// one is read.
						UAct_HikiData.Post(true, false, true);
					} while (UAct_HikiData.Next());
				}
			}
			// Phase two handles only movement rows that have an IDATE. Rows without one are
			// deleted in bulk at the end with no stock changes.
			if (UAct_HActData.GetSQLw("Select * from " +AppStartup.HActTbl+ " where PORDER="+Sql.MojiIns(dHikiOrder)+
					" and PEDA="+dEda+" and BUN="+dBun+" and WCODE="+Sql.MojiIns(dWCode)+" and "+Sql.IsNotNull("IDATE",false))) {
				// ChakuDate is filled from the slip's BDATE only when the Singouki option is on.
				// When it is non-empty, ChakushuZaik is restored as well.
				if (!AppStartup.Opt.Singouki) {
					ChakuDate = "";
				} else {
					ChakuDate = Sql.GetStr("Select BDATE from " +AppStartup.SlipTbl+ " where PORDER="+Sql.MojiIns(dHikiOrder)+" and PEDA="+dEda+" and WCODE="+Sql.MojiIns(dWCode));
				}
				do {
					// The condition is rebuilt for each row so that the mirror targets the prior
					// month's record for this code and storage location.
					oldTable.condition = " WHERE Y4MMDD="+Sql.MojiIns(Sql.GetZengetu())+"\r\n"
						+"and CODE="+Sql.MojiIns(UAct_HActData.Code)+"\r\n"
						+"and HOKAN="+Sql.MojiIns(UAct_HActData.Hokan);

					SeibanNum = 0;
					// The account class worked out here drives every branch for this movement row.
					sAKubu = Util.GetAKubu(UAct_HActData.AccountClass,UAct_HActData.AccountClass2);
					// The allocation cursor is reused by reloading the row by HID, which replaces
					// the phase-one result. Rows whose HikiKu is not 0, 1 or 7 are skipped
					// entirely. In this do-while, continue still reaches Next().
					if (TextExtensions.In(sAKubu,AppGlobals.SeikiHaneiSet) && dAKubu != "L") {
						if (UAct_HikiData.GetSQL("Select HID,TJITU,HIKIKU,DOSEIBAN,CODE,KVOL,SEIBAN,IPORDER,IEDA,IBUN,INPUTDATE,INPUTUSER from "+AppStartup.HikiTbl+" where HID="+UAct_HActData.HID,false)) {
							if (!TextExtensions.In(UAct_HikiData.HikiKu, new []{0,1,7})) {
								continue;
							}
							// This movement's UnitPrice comes back off the actual quantity. For
							// example, 10 minus 4 leaves 6.
							UAct_HikiData.ActualQuantity = UAct_HikiData.ActualQuantity - UAct_HActData.UnitPrice;
							SeibanNum = UAct_HikiData.DoSeiban;
							// On delete, the link to the input order is cleared when the quantity
							// is below the tolerance Gosa, Seiban is empty and DoSeiban is in
							// fbs_SeibanSet.
							if (DMode == TDMode.Del && TextExtensions.In(SeibanNum, AppGlobals.fbs_SeibanSet) && UAct_HikiData.ActualQuantity < Settings.Gosa && TextExtensions.isNull(UAct_HikiData.Seiban)) {
								UAct_HikiData.iPOrder = "";
								UAct_HikiData.iEda = 0;
								UAct_HikiData.iBun = 0;
							}
							if (Math.Abs(UAct_HikiData.ActualQuantity) > Math.Abs(UAct_HikiData.KeyVolume)) {
								var ActionName = MessageTranslator.TransMsg(3772);	// 入庫取消
								if (DMode == TDMode.Modi) {
									ActionName = MessageTranslator.TransMsg(3773);	// 修正
								}
								AppStartup.Err.Exit(string.Format(MessageTranslator.TransMsg(47104) , ActionName)+"\r\n"
									+ MessageTranslator.TransMsg(352)+dHikiOrder+MessageTranslator.TransMsg(2)+dEda+MessageTranslator.TransMsg(3)+dBun+"\r\n"
									+string.Format(MessageTranslator.TransMsg(47103) , ActionName)+Util.ConvS(UAct_HikiData.ActualQuantity,false)+" "+MessageTranslator.TransMsg(12363)+Util.ConvS(UAct_HikiData.KeyVolume,false));
								return false;
							}
							UAct_HikiData.Post(true, false, false);
						}
					}
					// A stock record is required only when Hokan passes isNotNullBumo. A missing
					// record aborts with the order, code, location and class.
					if (TextExtensions.isNotNullBumo(UAct_HActData.Hokan)) {
						if (UAct_ZaikData.FindZaik(UAct_HActData.Code, UAct_HActData.Hokan, 9)) {
							switch(sAKubu) {
							// Only J, N, K, T and F restore stock and count toward Num. Every
							// other class leaves the record untouched.
							case "L": case "I": case "G": case "M": case "U": case "B": case "H": case "Z":
								break;
							case "J": case "N": case "K": case "T": case "F":
								// Stock gets the original quantity back. ChakushuZaik gets
								// UnitPrice instead, and MinasiZaik changes only for J and K.
								UAct_ZaikData.StockQuantity2 = UAct_ZaikData.StockQuantity2 + UAct_HActData.OriginalUnitPrice;
								ZaikStKin_Add(UAct_HActData.OriginalUnitPrice, "Zaik");
								if (TextExtensions.isNotNull(ChakuDate)) {
									UAct_ZaikData.ChakushuZaik = UAct_ZaikData.ChakushuZaik + UAct_HActData.UnitPrice;
									ZaikStKin_Add(UAct_HActData.UnitPrice, "ChakushuZaik");
								}
								if (TextExtensions.In(sAKubu,"J","K")) {
									UAct_ZaikData.MinasiZaik = UAct_ZaikData.MinasiZaik + UAct_HActData.MinasiZaik;
									ZaikStKin_Add(UAct_HActData.MinasiZaik, "MinasiZaik");
								}
								// T and F reduce TMOHiki, and the rest reduce TimeDeduction. The
								// mirror call below runs even when a pre-period date skips this
								// step.
								if (!OldKessanZengetuDate) {
									if(TextExtensions.In(sAKubu,new[]{"T","F"})) {
										UAct_ZaikData.TMOHiki = UAct_ZaikData.TMOHiki - UAct_HActData.OriginalUnitPrice;
									} else {
										UAct_ZaikData.TimeDeduction = UAct_ZaikData.TimeDeduction - UAct_HActData.OriginalUnitPrice;
									}
								}
								if(TextExtensions.In(sAKubu,new[]{"T","F"})) {
									ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "TMOHiki");
								} else {
									ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "TMHiki");
								}
								// The cumulative outgoing quantity and amount are reduced, with
								// the amount priced at ATumiPrice. At 120 per unit and 5 units,
								// SouOutKinGaku drops by 600. For T and F this happens only when
								// SonotaHanei is set.
								if(TextExtensions.In(sAKubu,new[]{"T","F"})) {
									if (Settings.SonotaHanei) {
										UAct_ZaikData.SousuuOut = UAct_ZaikData.SousuuOut - UAct_HActData.OriginalUnitPrice;
										UAct_ZaikData.SouOutKinGaku = UAct_ZaikData.SouOutKinGaku - UAct_ZaikData.ATumiPrice * UAct_HActData.OriginalUnitPrice;

										ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "SousuuOut");
										ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "SouOutKinGaku");
									}
								} else {
									UAct_ZaikData.SousuuOut = UAct_ZaikData.SousuuOut - UAct_HActData.OriginalUnitPrice;
									UAct_ZaikData.SouOutKinGaku = UAct_ZaikData.SouOutKinGaku - UAct_ZaikData.ATumiPrice * UAct_HActData.OriginalUnitPrice;

									ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "SousuuOut");
									ZaikStKin_Add(-UAct_HActData.OriginalUnitPrice, "SouOutKinGaku");
								}
								UAct_ZaikData.Post(true, false, true);
								// Num counts the restored stock records and is later added to the
								// bulk-delete count.
								Num++;
								break;
							default:
								break;
							}	// sAKubu
						} else {
							AppStartup.Err.Exit(MessageTranslator.TransMsg(19530)+"\r\n"
								+UAct_HActData.POrder+":"+UAct_HActData.Code+":"+UAct_HActData.Hokan+":"+UAct_HActData.AccountClass+"\r\n"
								+MessageTranslator.TransMsg(12398));
							return false;
						}
					}

					// Parent rows are adjusted only when the movement has an input order and its
					// class is not H or C.
					if (TextExtensions.isNotNull(UAct_HActData.iPOrder) &&
						!TextExtensions.In(sAKubu,new[]{"H","C"})) {
						if (UAct_HActData.DoRirekiKo == 1 || TextExtensions.In(UAct_HActData.DoSeiban,AppGlobals.temp_fbs_SeibanSet)) {	// jp,ap,ip=1,8,9
							// An S parent is found by input order, branch, KBan 0 and portion.
							// KariUVol rises only in RirekiOyaMode 2 for classes other than T and
							// F, and only when MentKariuvol returns false. Because of
							// short-circuiting, MentKariuvol is not called otherwise.
							if (UAct_HActData.fromPS == "S" && UAct_SActData.FindPOrderPEdaKBanBunA(UAct_HActData.iPOrder,UAct_HActData.iEda,0,UAct_HActData.iBun)) {
								UAct_SActData.TotalVolume = UAct_SActData.TotalVolume - UAct_HActData.OriginalUnitPrice;
								if (RirekiOyaMode == 2 && !TextExtensions.In(sAKubu,new[]{"T","F"}) &&
									TextExtensions.NotIn(UAct_HActData.DoSeiban,AppGlobals.fbs_SeibanSet) && !MentKariuvol(UAct_SActData, UAct_HActData.HID)) {
									UAct_SActData.KariUVol = UAct_SActData.KariUVol + UAct_HActData.OriginalUnitPrice;
								}
								UAct_SActData.Post(true, false, false);
							} else if (UAct_HActData.fromPS == "P" && UAct_PActData.GetSQL("Select * from "+AppStartup.PActTbl+" where "+Sql.MakePOrderECodeBStr(UAct_HActData.iPOrder,UAct_HActData.iEda,UAct_HActData.Code,UAct_HActData.iBun), false)) {
								UAct_PActData.TotalVolume = UAct_PActData.TotalVolume - UAct_HActData.OriginalUnitPrice;
								decimal PickVol=0;
								// PICKVOL is read only for SeikiHaneiSet classes. Otherwise it
								// stays 0, and only RirekiOyaMode 2 opens the adjustment.
								if (TextExtensions.In(sAKubu,AppGlobals.SeikiHaneiSet)) {
									PickVol = Sql.GetDcm("Select PICKVOL from "+AppStartup.HikiTbl+" where HID="+UAct_HActData.HID);
								}
								if (RirekiOyaMode == 2 || PickVol > 0) {
									if (!TextExtensions.In(sAKubu,new[]{"T","F"})) { // 手配,支給張出は在庫変更の都度仮引当を算出する->仮引当不一致が起こりえない
										if (RirekiOyaMode != 2 || !MentKariuvol(UAct_PActData,UAct_HActData.HID)) {
											// The adjustment applies when DoRirekiKo is not 1. It
											// also applies in mode 1 when the movement is under
											// its own input order and branch and the P row has a
											// non-null KARIUVOL for this HID.
											if (UAct_HActData.DoRirekiKo != 1 || RirekiOyaMode == 1 && UAct_HActData.POrder==UAct_HActData.iPOrder && UAct_HActData.ProcessBranch==UAct_HActData.iEda &&
												TextExtensions.isNotNull(Sql.GetDcmEx("Select p.KARIUVOL from "+AppStartup.PActTbl+" p where p.PORDER="+Sql.MojiIns(UAct_HActData.iPOrder)+" and p.PEDA="+UAct_HActData.iEda+" and p.CODE="+Sql.MojiIns(UAct_HActData.Code)+" and p.BUN="+UAct_HActData.iBun+" and p.HID="+UAct_HActData.HID))) {
												// normal kurikosi jp,ap,ip = 1,8,9
												if ((TextExtensions.In(UAct_HActData.DoSeiban, AppGlobals.temp_fbs_SeibanSet) || RirekiOyaMode == 1 && UAct_HActData.DoRirekiKo == 1) &&
													UAct_HActData.UnitPrice > 0 && UAct_HActData.POrder == UAct_HActData.iPOrder && UAct_HActData.ProcessBranch == UAct_HActData.iEda) {
													// KariVol is the P row's KARIUVOL less the JITU0 of
													// other unreceived rows for this HID, excluding this
													// AID. That part is replaced by min(KariVol +
													// original, KVOL - TJITU). With KariUVol 10, KariVol
													// 6, original 3 and a limit of 7, the result is 10 -
													// 6 + 7 = 11.
													if (UAct_HActData.UnitPrice <= UAct_HActData.OriginalUnitPrice) {
														var KariVol = Sql.GetDcm("Select p.KARIUVOL-(select "+Sql.SQL.Case("",new WhenThenPair("sum(h.JITU0) is null ","0"),"sum(h.JITU0)")+" from "+AppStartup.HActTbl+" h where ("+Sql.NotEqOrNull("h.PORDER",Sql.MojiIns(UAct_HActData.iPOrder))+" or "+Sql.NotEqOrNull("h.PEDA",UAct_HActData.iEda.ToString())+") and h.CODE="+Sql.MojiIns(UAct_HActData.Code)+" and h.HID="+UAct_HActData.HID+" and "+Sql.IsNull("h.IDATE",false)+" and "+Sql.NotEqOrNull("h.AID",UAct_HActData.AccountId.ToString())+")"
															+ "-(select "+Sql.SQL.Case("",new WhenThenPair("sum(h.JITU0) is null ","0"),"sum(h.JITU0)")+" from "+AppStartup.HActTbl+" h where h.PORDER="+Sql.MojiIns(UAct_HActData.iPOrder)+" and h.PEDA="+UAct_HActData.iEda+" and h.CODE="+Sql.MojiIns(UAct_HActData.Code)+" and h.HID="+UAct_HActData.HID+" and "+Sql.IsNull("h.IDATE",false)+" and "+Sql.NotEqOrNull("h.AID",UAct_HActData.AccountId.ToString())+") from "+AppStartup.PActTbl+" p where p.PORDER="+Sql.MojiIns(UAct_HActData.iPOrder)+" and p.PEDA="+UAct_HActData.iEda+" and p.CODE="+Sql.MojiIns(UAct_HActData.Code)+" and p.BUN="+UAct_HActData.iBun+" and p.HID="+UAct_HActData.HID);
														UAct_PActData.KariUVol = UAct_PActData.KariUVol - KariVol + Util.Small(
															KariVol+UAct_HActData.OriginalUnitPrice,
															Sql.GetDcm("select KVOL-TJITU from "+AppStartup.HikiTbl+" where HID="+UAct_HActData.HID))
															;
													} else {
														// When UnitPrice exceeds the original, the increase
														// above the original is capped by the row's free
														// quantity, floored at 0. With original 3, UnitPrice
														// 8 and free 2, KariUVol rises by 5.
														UAct_PActData.KariUVol = UAct_PActData.KariUVol + UAct_HActData.OriginalUnitPrice +
															Util.Small(UAct_HActData.UnitPrice-UAct_HActData.OriginalUnitPrice,
																Util.Large(0,
																	Sql.GetDcm("Select JITU0-TUVOL-KARIUVOL-HAIKI from "+AppStartup.PActTbl+" where "+Sql.MakePOrderECodeBStr(UAct_HActData.iPOrder,UAct_HActData.iEda,UAct_HActData.Code,UAct_HActData.iBun))));
													}
												} else {
													UAct_PActData.KariUVol = UAct_PActData.KariUVol + UAct_HActData.OriginalUnitPrice;
												}
											}	// isNotNull
										}
									}
								}
								UAct_PActData.Post(true, false, false);
							} else {
								// When no parent is found, this is an error only if the quantity
								// exceeds Gosa. Smaller amounts pass silently.
								if (Math.Abs(UAct_HActData.OriginalUnitPrice) > Settings.Gosa) {
									var ActionName = MessageTranslator.TransMsg(2338);	// 入出庫レベルエラー
									if (TextExtensions.In(UAct_HActData.DoSeiban,AppGlobals.temp_fbs_SeibanSet)) {
										ActionName = MessageTranslator.TransMsg(38799);	// 入出庫側にエラー
									}
									AppStartup.Err.Exit(ActionName+"\r\n"
										+MessageTranslator.TransMsg(1612)+UAct_HActData.Code+" "+MessageTranslator.TransMsg(34927)+UAct_HActData.iPOrder+" "+MessageTranslator.TransMsg(34928)+Util.ConvS(UAct_HActData.iEda,false)+" "+MessageTranslator.TransMsg(34929)+Util.ConvS(UAct_HActData.iBun,false)+" "+MessageTranslator.TransMsg(16862)+UAct_HActData.fromPS+"\r\n\r\n"
										+MessageTranslator.TransMsg(12398));
									return false;
								}
							}
						}

						// （仮を含む）引当数有効数更新
						MentHikiateHVol_on_Hikiotosi(UAct_HActData, DMode, true);
					}

					// SeikiHaneiSet classes take HikiKu from the allocation row. Other classes
					// take it from the item's code and section.
					if (TextExtensions.In(sAKubu,AppGlobals.SeikiHaneiSet)) {
						HikiKu = Sql.GetInt("Select HIKIKU from "+AppStartup.HikiTbl+" where HID="+UAct_HActData.HID);
					} else {
						HikiKu = Sql.GetHikikuItem(UAct_HActData.Code,UAct_HActData.Bumo);
					}
					// ０は投入品
					if (TextExtensions.In(HikiKu,new[]{0,1,7}) && !TextExtensions.In(sAKubu,new[]{"H","C"}) || TextExtensions.In(sAKubu,new[]{"F","T"})) {
						// 管理用の場合はHActに残したいので上記の条件に「H」、「C」は入っていない
						// ジャンク入庫：入出庫→手配データは「手配→入出庫」のつながりを見る事ができなくなるので「入出庫→手配」の変更時には「手配データ」に変更履歴を残す
						if (DMode == TDMode.Del) {
							// Only a delete writes a history record, and it does so before the row
							// is removed by AID. A modification removes the row without history.
							UAct_HActData.WriteATrn(AppStartup.HActTbl,TDMode.Del,null,true);
						}
						Sql.ExeSQL("delete from "+AppStartup.HActTbl+" where AID="+UAct_HActData.AccountId);
					}
				} while (UAct_HActData.Next());
			}
			// Unreceived rows are removed in one statement, and their count is added to the
			// restored-stock count.
			Num += Sql.ExeSQL("delete from "+AppStartup.HActTbl+" where PORDER="+Sql.MojiIns(dHikiOrder)+" and PEDA="+dEda+" and BUN="+dBun+" and WCODE="+Sql.MojiIns(dWCode)+" and "+Sql.IsNull("IDATE",false));
			if (Num > 0) {
				Util.MsgF(Footer,Num+MessageTranslator.TransMsg(2339));	// 件の入出庫を取り消しました
			} else {
				Util.MsgF(Footer,MessageTranslator.TransMsg(2340));	// 入出庫を取り消しました
			}
			// Each error path has already returned false, so reaching here always yields true.
			var re = true;
			NewHActData.Free();
			UAct_PActData.Free();
			AppStartup.Err.Return();
			return re;
		}
		#endregion

		/// <summary>
		/// Only DoSeiban values in temp_fbs_SeibanSet change the slip. DeleteHikiotosi calls this
		/// before it deletes the movement row, so SumJitu0 still includes that row.
		/// </summary>
		public void MentHikiateHVol_on_Hikiotosi(ActTable dHActData, TDMode DMode, bool DelMode=false)
		{
			if (TextExtensions.In(dHActData.DoSeiban, AppGlobals.temp_fbs_SeibanSet)) {
				HikiTable MTmpHikiData = new HikiTable();

				MTmpHikiData.GetSQL("Select * from "+AppStartup.HikiTbl+" where HID="+Util.ConvS(dHActData.HID),false);
				// Allocations picked per order from SP or PP sources leave the slip untouched.
				if (TextExtensions.In(MTmpHikiData.PickKu,AppGlobals.PickKoByPoSet) && TextExtensions.In(MTmpHikiData.fromPS,new[]{"SP","PP"})) {
					return;
				}

				decimal DiffVol=0;
				SlipTable UAct_SlipData = new SlipTable();
				if (UAct_SlipData.GetSQL("Select * from "+AppStartup.SlipTbl+" where "+Sql.MakePOrderEKStr(dHActData.iPOrder,dHActData.iEda,0), false)) {
					// DelMode2 is set on delete when the slip Seiban or allocation iPOrder is
					// empty and TJITU is below Gosa. The slip's HVolume then loses KVOL, floored
					// at 0.
					bool DelMode2 = false;
					if (DMode == TDMode.Del) {
						if (TextExtensions.isNull(UAct_SlipData.Seiban) || TextExtensions.isNull(MTmpHikiData.iPOrder)) {
							DelMode2 = Settings.Gosa > Sql.GetDcm("Select TJITU from "+AppStartup.HikiTbl+" where HID="+Util.ConvS(dHActData.HID));
						}
					}
					// For ProductionClass 0, the difference between the two quantities is used,
					// negated on delete. With UnitPrice 5 and original 3 on delete, DiffVol is -2
					// and HVolume rises by 2. The warning is only pooled, and the update still
					// applies.
					if (MTmpHikiData.ProductionClass == 0) {
						DiffVol = dHActData.UnitPrice - dHActData.OriginalUnitPrice;
						if (DelMode) {
							DiffVol = -DiffVol;
						}
						if (Math.Abs(DiffVol) > Settings.Gosa) {
							if (UAct_SlipData.HVolume - DiffVol > UAct_SlipData.KeyVolumeOriginal) {
								AppStartup.Err.Pool(MessageTranslator.TransMsg(38702)+"\r\n"
									+MessageTranslator.TransMsg(12860)+dHActData.POrder+" "+MessageTranslator.TransMsg(34697)+Util.ConvS(dHActData.ProcessBranch,false)+" "+MessageTranslator.TransMsg(8773)+Util.ConvS(dHActData.Portion,false)+" "+MessageTranslator.TransMsg(1612)+dHActData.Code+" "+MessageTranslator.TransMsg(38703)+Util.ConvS(dHActData.OriginalUnitPrice,false)+" "+MessageTranslator.TransMsg(38704)+Util.ConvS(dHActData.UnitPrice+Util.Large(0,UAct_SlipData.KeyVolumeOriginal-UAct_SlipData.HVolume),false));
							}
							UAct_SlipData.HVolume = UAct_SlipData.HVolume - DiffVol;
						}
					} else {
						// For other production classes, the JITU0 total over every movement row of
						// this HID drives the change.
						var SumJitu0 = Sql.GetDcm("Select Sum(JITU0) from "+AppStartup.HActTbl+" where HID="+Util.ConvS(dHActData.HID));
						if (! DelMode) {	// 入出庫追加時
							if (!(MTmpHikiData.KeyVolume > MTmpHikiData.ActualQuantity && MTmpHikiData.KeyVolume >= SumJitu0)) {
								if (MTmpHikiData.KeyVolume > MTmpHikiData.ActualQuantity && MTmpHikiData.KeyVolume > SumJitu0) {
									DiffVol = SumJitu0 - MTmpHikiData.KeyVolume;
								} else {
									// The increase is SumJitu0 over KeyVolume, capped at the
									// original quantity. With sum 15, key 10 and original 3, it is
									// 5 - 2 = 3. With sum 12, it is 2.
									DiffVol = SumJitu0 - MTmpHikiData.KeyVolume - Util.Large(0,SumJitu0-dHActData.OriginalUnitPrice-MTmpHikiData.KeyVolume);
								}
								// This update is applied only if HVolume stays within
								// KeyVolumeOriginal. Otherwise only a warning is pooled.
								if (UAct_SlipData.HVolume + DiffVol <= UAct_SlipData.KeyVolumeOriginal) {
									UAct_SlipData.HVolume = UAct_SlipData.HVolume + DiffVol;
								} else {
									AppStartup.Err.Pool(MessageTranslator.TransMsg(38702)+"\r\n"
										+MessageTranslator.TransMsg(12860)+dHActData.POrder+" "+MessageTranslator.TransMsg(34697)+Util.ConvS(dHActData.ProcessBranch,false)+" "+MessageTranslator.TransMsg(8773)+Util.ConvS(dHActData.Portion,false)+" "+MessageTranslator.TransMsg(1612)+dHActData.Code+" "+MessageTranslator.TransMsg(38703)+Util.ConvS(dHActData.OriginalUnitPrice,false)+" "+MessageTranslator.TransMsg(38704)+Util.ConvS(dHActData.UnitPrice+Util.Large(0,UAct_SlipData.KeyVolumeOriginal-UAct_SlipData.HVolume),false));
								}
							}
						} else {	// 入出庫削除時
							// Overdrawn allocations give back at most this row's original
							// quantity. With sum 12, key 10 and original 3, HVolume drops by 2.
							if (MTmpHikiData.KeyVolume < SumJitu0) {
								DiffVol = Util.Small(SumJitu0-MTmpHikiData.KeyVolume,dHActData.OriginalUnitPrice);
								UAct_SlipData.HVolume = UAct_SlipData.HVolume - DiffVol;
							} else if (MTmpHikiData.KeyVolume > SumJitu0 && MTmpHikiData.KeyVolume == MTmpHikiData.ActualQuantity+dHActData.UnitPrice) {
								DiffVol = MTmpHikiData.KeyVolume - SumJitu0;
								if (UAct_SlipData.HVolume + DiffVol <= UAct_SlipData.KeyVolumeOriginal) {
									UAct_SlipData.HVolume = UAct_SlipData.HVolume + DiffVol;
								} else {
									AppStartup.Err.Pool(MessageTranslator.TransMsg(43642)+"\r\n"
										+MessageTranslator.TransMsg(43643)+"\r\n\r\n"
										+MessageTranslator.TransMsg(12860)+dHActData.POrder+" "+MessageTranslator.TransMsg(34697)+Util.ConvS(dHActData.ProcessBranch,false)+" "+MessageTranslator.TransMsg(8773)+Util.ConvS(dHActData.Portion,false)+" "+MessageTranslator.TransMsg(1612)+dHActData.Code+MessageTranslator.TransMsg(243)+Util.ConvS(UAct_SlipData.HVolume+DiffVol-UAct_SlipData.KeyVolumeOriginal,false)+" "+MessageTranslator.TransMsg(38704)+Util.ConvS(UAct_SlipData.KeyVolumeOriginal-UAct_SlipData.HVolume,false));
								}
							}
						}
					}
					if (DelMode2) {
						var HikiKVol = Sql.GetDcm("Select KVOL from "+AppStartup.HikiTbl+" where HID="+Util.ConvS(dHActData.HID));
						UAct_SlipData.HVolume = Util.Large(0,UAct_SlipData.HVolume - HikiKVol);
					}
					UAct_SlipData.Post(true, false, true);
				}
			}
		}

		/// <summary>在庫引当:  Hikiate_Genr</summary>
		public bool GenryouHikiate()
		{
			// With the Rireki option off, no allocation is rerun.
			if (!AppStartup.Opt.Rireki) {
				return true;
			}
			// This local cursor shadows the class-level UAct_HikiData, so DeleteHikiotosi's cursor
			// is not moved here.
			HikiTable UAct_HikiData = new HikiTable();

			// Rows qualify when the slip at KBAN 0 has DORIREKIOYA 2 and the allocation has
			// DORIREKIKO 1, DOSEIBAN 0 and no IPORDER.
			var MainSQL = "from "+AppStartup.HikiTbl+" h,"+AppStartup.SlipTbl+" s where s.DORIREKIOYA=2 "
								+ "and h.DORIREKIKO=1 and (h.DOSEIBAN=0 and "+Sql.IsNull("IPORDER",false)+") "
								+ "and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 ";

			// The item heads for exactly the codes the loop will visit are locked before any row
			// is read.
			Sql.LockWithAllHead("where CODE in (select h.CODE " + MainSQL + ")");

			// Rows are processed by PDATE, so earlier requirements are allocated first.
			if (UAct_HikiData.GetSQL("Select h.* "+MainSQL+" order by h.PDATE",false)) {
				do {
					Hikiate_Genr(UAct_HikiData.All, false, "");
				} while (UAct_HikiData.Next());
			}
			UAct_HikiData.Free();
			return true;
		}
	}
}
