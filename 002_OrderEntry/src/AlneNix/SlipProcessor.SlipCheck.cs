/*
 * Validates one edited field of an order slip row and fills in the fields that depend on it,
 * returning false when a check fails. Error text is appended to ErrStr line by line. FName selects
 * which branches run: date derivation, order-number generation, an item refresh that cascades into
 * vendor, rate and order prefix, a price/tax/time lookup through ReadJikaTankForSlip,
 * storage-location (Hokan) selection and KVOL0 recalculation. ItemRc is shared with the caller by
 * ref as a cache of the last item read, and the class fields extraMemory, section and itemMemory
 * are written along the way.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;


namespace AlneNix
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// FName is the name of the field just changed. ItemRc is read and written: it is compared
		/// with AllData.Code/Bumo to decide whether the item must be re-read. ErrStr accumulates
		/// messages rather than being replaced. Most branches overwrite a field outright when
		/// AppGlobals.TextReadWrite is false, and only fill it when it is blank or at its default
		/// value when TextReadWrite is true.
		/// </summary>
		public bool CheckSlip(DataRowEditor AllData, bool isNew, string FName, ref TItemMemoryRc ItemRc, ref string ErrStr, bool DoCheckJikaTank = true, TSlipRc OldSlipRc = default(TSlipRc))
		{
			// The result starts true and failing checks only set it to false. Later checks still
			// run, so one call can collect several messages in ErrStr.
			bool a = true;
			// Only a negative quantity is rejected; zero passes.
			if ((FName == "KVOL") && (AllData.KeyVolume < 0)) {
				ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36221));
				a = false;
			}
			// The error is raised only when YDATE was changed away from an original value that
			// converts to "999999999". An unchanged value passes.
			if ((FName == "YDATE")) {
				if (!(AllData.YDate == Calendar.ConvS(AllData.GetOrgVal("YDATE", -1), false))) {
					if (Calendar.ConvS(AllData.GetOrgVal("YDATE", -1), false) == "999999999") {
						ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(37533));
						a = false;
					}
				}
			}
			
			// The leading "false ||" has no effect, so this is TextWrite &&
			// config.TextRWMitsumori.
			bool ShouldAutoOrder()
			{
				return (false || AppGlobals.TextWrite) && this.config.TextRWMitsumori;
			}
			
			// An order number is generated only when POrder is empty. With a vendor and auto
			// ordering, the name source is Bumo for DoMultiplicity in SikyuuSet and Vendor
			// otherwise. With no vendor while auto ordering and TextReadWrite are both on, neither
			// branch runs and POrder stays empty.
			if ((FName == "PORDER")) {
				if ((TextExtensions.isNull(AllData.POrder))) {
					if ((TextExtensions.isNotNull(AllData.Vendor)) && ShouldAutoOrder()) {
						if ((TextExtensions.In(AllData.DoMultiplicity, AppGlobals.SikyuuSet))) {
							AllData.POrder = Db.GetNewPOrder(Db.GetDesName(AllData.Bumo), AllData.DoMultiplicity);
						} else {
							AllData.POrder = Db.GetNewPOrder(Db.GetDesName(AllData.Vendor), AllData.DoMultiplicity);
						}
					} else if ((!AppGlobals.TextReadWrite || !ShouldAutoOrder())) {
						AllData.POrder = Calendar.GetSetLastOrder(9, this.config.MultiSetTuikaOrder);
					}
					// The branch is reset and both values are pushed to extraMemory even if POrder
					// is still empty.
					AllData.ProcessBranch = 0;
					extraMemory.InpVal("PORDER", AllData.POrder);
					extraMemory.InpVal("PEDA", AllData.ProcessBranch);
				}
			} else if ((FName == "PDATE")) {
				// NDate is derived from PDate only when NDate is blank, by shifting PDate with the
				// negated Kouki. If Code or Bumo is missing (batch 0) or WCode is empty, Kouki
				// stays 0 and the shift is zero. Db.GetItemRc here overwrites the caller's ItemRc,
				// which affects the cache test further down.
				if ((TextExtensions.isNotNull(AllData.PDate)) && (TextExtensions.isNull(AllData.NDate))) {
					decimal Kouki = 0;
					if (AllData.BatchNumber == 0) {
						if ((TextExtensions.isNotNull(AllData.Code)) && (TextExtensions.isNotNullBumo(AllData.Bumo))) {
							Db.GetItemRc(AllData.Code, AllData.Bumo, ref ItemRc, "");
							Kouki = Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, AllData.KeyVolume);
						}
					} else if ((TextExtensions.isNotNullNone(AllData.WCode))) {
						TWorkRc WorkRc = default(TWorkRc);
						Db.GetWorkRc(AllData.WCode, ref WorkRc);
						Kouki = Calendar.CalcKouki(WorkRc.Kouki, 0, WorkRc.TaniKouki, AllData.KeyVolume);
					}
					AllData.NDate = Calendar.OiageDate(AllData.PDate, -Kouki, Db.GetCaleNo(AllData.Bumo));
					// A derived NDate earlier than today is replaced by CheckPastDate(PDate).
					if ((Calendar.CompareStr(AllData.NDate, AppGlobals.Today19S) < 0)) {
						AllData.NDate = Calendar.CheckPastDate(AllData.PDate);
					}
				}
				// Read as (YDate blank) or (not TextReadWrite and PSumi not in cPSumiSet). A
				// filled YDate is recomputed only outside text read/write and only while PSumi is
				// outside the set.
				if ((TextExtensions.isNull(AllData.YDate)) || !AppGlobals.TextReadWrite) {
					if ((TextExtensions.isNull(AllData.YDate)) || TextExtensions.NotIn(AllData.PSumi, AppGlobals.cPSumiSet)) {
						AllData.YDate = Calendar.CalcYDate(AllData.PDate, AllData.NDate, Db.GetDenpPattern(AllData.Vendor), Db.GetDKaku(AllData.Code, AllData.Bumo), Db.GetCaleNo(AllData.Bumo));
					}
				}
			} else if ((FName == "NDATE")) {
				if ((TextExtensions.isNotNull(AllData.NDate))) {
					// The reverse of the PDATE branch: PDate is derived by shifting NDate by a
					// positive Kouki. This happens when PDate is blank, or on a new slip outside
					// text read/write. If the query finds no row, PDate is left as it is.
					if ((TextExtensions.isNull(AllData.PDate)) || ((isNew && !AppGlobals.TextReadWrite))) {
						ItemTable TmpRec = new ItemTable();
						string Sql;
						if (AllData.BatchNumber == 0) {
							Sql = "select KOUKI,KOUKI2,TANIKOUKI from " + AppStartup.ItemTbl + " where CODE=" + Db.MojiIns(AllData.Code) + " and BUMO=" + Db.MojiIns(AllData.Bumo);
						} else {
							// Work records have no second period column, so the query supplies 0
							// for KOUKI2 to keep the same shape as the item query.
							Sql = "select KOUKI,0 as KOUKI2,TANIKOUKI from " + AppStartup.WorkTbl + " where WCODE=" + Db.MojiIns(AllData.WCode);
						}
						if (TmpRec.GetSQL(Sql)) {
							AllData.PDate = Calendar.OiageDate(AllData.NDate, Calendar.CalcKouki(TmpRec.PeriodCode, TmpRec.Kouki2, TmpRec.TaniKouki, AllData.KeyVolume), Db.GetCaleNo(AllData.Bumo));
						}
					}
					if ((TextExtensions.isNull(AllData.YDate)) || !AppGlobals.TextReadWrite) {
						if ((TextExtensions.isNull(AllData.YDate)) || TextExtensions.NotIn(AllData.PSumi, AppGlobals.cPSumiSet)) {
							AllData.YDate = Calendar.CalcYDate(AllData.PDate, AllData.NDate, Db.GetDenpPattern(AllData.Vendor), Db.GetDKaku(AllData.Code, AllData.Bumo), Db.GetCaleNo(AllData.Bumo));
						}
					}
					// The Year2 normalisation runs after YDate has been computed, so CalcYDate
					// sees NDate before SetYMD19S.
					if (config.Year2) {
						AllData.NDate = Calendar.SetYMD19S(AllData.NDate);
					}
				}
			} else if ((FName == "KBAN")) {
				// ChekLastKBanJitu writes its own message into ErrStr; only the result flag is
				// handled here.
				if (!ChekLastKBanJitu(AllData.BatchNumber, AllData.POrder, AllData.ProcessBranch, ref ErrStr, "")) {
					a = false;
				}
			} else if ((FName == "NEXTBUMO")) {
				// An empty NEXTBUMO is an error for DoMultiplicity 4 or 5. Any other value gets
				// the NotNextBumo placeholder, which later code treats as equivalent to empty.
				if ((TextExtensions.isNullBumo(AllData.NextBumo))) {
					if (TextExtensions.In(AllData.DoMultiplicity, new int[] {
						4,
						5
					})) {
						ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(31506) + "\r\n" + Db.MakeCodePOrderEKMsg(AllData.Code,  AllData.POrder,  AllData.ProcessBranch,  AllData.BatchNumber));
						a = false;
					} else {
						AllData.NextBumo = AppGlobals.NotNextBumo;
					}
				}
			}
			// Runs for CODE, or for BUMO/KVOL/NDATE/YDATE once a code exists. The refresh at the
			// next test is skipped when the slip is not new, ItemRc already matches Code and Bumo,
			// and both Bumo and Vendor are set. Example: editing KVOL on a saved slip with a
			// cached item goes straight to the Himoku step.
			if (((FName == "CODE") || ((FName == "BUMO" || FName == "KVOL" || FName == "NDATE" || FName == "YDATE") && TextExtensions.isNotNull(AllData.Code)))) {
				if ((isNew || ItemRc.Code != AllData.Code || ItemRc.Bumo != AllData.Bumo || TextExtensions.isNullBumo(AllData.Bumo) || TextExtensions.isNullBumo(AllData.Vendor))) {
					// && binds tighter than ||, so this reads CODE, or (BUMO with a non-empty
					// Code). The same applies to the later Himoku test.
					if ((FName == "CODE" || FName == "BUMO" && TextExtensions.isNotNull(AllData.Code))) {
						// Bumo is cleared when the code changes so that the previous item's Bumo
						// is not used for the new lookup.
						if ((FName == "CODE" && ItemRc.Code != AllData.Code)) {
							AllData.Bumo = "";
						}
						
						// A failed read records an error but does not stop the method. The copies
						// below then take whatever ItemRc holds.
						if (!( Db.GetItemRc(AllData.Code, AllData.Bumo, ref ItemRc))) {
							ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(37937) + "\r\n" + MessageTranslator.TransMsg(1612) + AllData.Code + MessageTranslator.TransMsg(13693) + AllData.Bumo);
							a = false;
						}
						AllData.DoMultiplicity = ItemRc.DoMultiple;
						// The non-short-circuit & with isNew gives the same result as &&. The note
						// is copied only for a new slip and a CODE edit; during ShuuchuuReading it
						// is appended with a space separator instead of replacing the existing
						// note.
						if ((config.SetBikouToSlip && AllData.FieldExist("NOTE") && FName == "CODE") & isNew && !AppGlobals.TextReadNoNote) {
							if ((AppGlobals.ShuuchuuReading)) {
								AllData.Note = Calendar.BetweenAddStr(" ", AllData.Note, ItemRc.Note);
							} else {
								AllData.Note = ItemRc.Note;
							}
						}
						if (AllData.FieldExist("KOUTHIKI")) {
							AllData.KoutHiki = ItemRc.KoutHiki;
						}

						if ((!AppGlobals.TextReadWrite) || TextExtensions.isNull(AllData.JCode)) {
							AllData.JCode = ItemRc.JCode;
						}

						// The item's NextBumo is used only when the slip has none or holds the
						// NotNextBumo placeholder.
						if ((TextExtensions.isNullBumo(AllData.NextBumo)) || AllData.NextBumo == AppGlobals.NotNextBumo) {
							if ((TextExtensions.isNotNull(ItemRc.NextBumo))) {
								AllData.NextBumo = ItemRc.NextBumo;
							}
						}

						if (!AppGlobals.TextReadWrite || TextExtensions.isNullBumo(AllData.Bumo)) {
							AllData.Bumo = ItemRc.Bumo;
						}
					}
				
					// When ItemRc.TankaH is 0, the vendor comes from _GetVendorVCodeTanka;
					// otherwise it comes from the item. The current vendor is replaced silently
					// when any of the listed conditions holds. Otherwise a dialog showing the
					// current and proposed vendor asks first, and declining keeps the current
					// vendor.
					if ((!AppGlobals.TextReadWrite) || TextExtensions.isNullBumo(AllData.Vendor)) {
						if (ItemRc.TankaH == 0) {
							TSlipRc TmpSlipRec = SlipTable.GetAll(AllData, false);
							// The copy's vendor is cleared so the lookup chooses a vendor instead
							// of starting from the one already entered.
							TmpSlipRec.Vendor = "";
							decimal tmptorikesiritu = 0;
							decimal TmpKesiritu = 0;
							
							int curmode = 0;
							if (Db._GetVendorVCodeTanka(ref TmpSlipRec.Code, TmpSlipRec.KBan, TmpSlipRec.Bumo,
							                            out TmpKesiritu, ref TmpSlipRec.Vendor, out TmpSlipRec.CRate,
							                            TmpSlipRec.WCode, ref TmpSlipRec.VCode, ref TmpSlipRec.Hokan,
							                            TmpSlipRec.NDate, TmpSlipRec.YDate, TmpSlipRec.KVol, TmpSlipRec.Ema,
							                            out tmptorikesiritu, TUseVCodeMode.cNoUseVCode,(decimal)0,false,out curmode, true, 1, false) ){
								if (AppGlobals.TextReadWrite || TextExtensions.In(FName, "CODE", "VENDOR") || TextExtensions.isNullBumo(AllData.Vendor) || AllData.Vendor == TmpSlipRec.Vendor || ((!FieldValueStore.FVList.ContainsKey("VENDOR")) && isNew) || !config.DoMsgForReTakeTank) {
									AllData.Vendor = TmpSlipRec.Vendor;
								} else if (Calendar.MsgDlg(MessageTranslator.TransMsg(47158) + "\r\n" + MessageTranslator.TransMsg(47159) + "\r\n\r\n" + MessageTranslator.TransMsg(47160) + AllData.Vendor + "\r\n" + MessageTranslator.TransMsg(47161) + TmpSlipRec.Vendor)) {
									AllData.Vendor = TmpSlipRec.Vendor;
									// extraMemory is updated only when VENDOR is a registered
									// field value.
									if (FieldValueStore.FVList.ContainsKey("VENDOR")) {
										extraMemory.InpVal("VENDOR", AllData.Vendor);
									}
								}
							}
						} else if ((AppGlobals.TextReadWrite || TextExtensions.In(FName, "CODE", "VENDOR") || TextExtensions.isNullBumo(AllData.Vendor) || AllData.Vendor == ItemRc.Vendor || ((!FieldValueStore.FVList.ContainsKey("VENDOR")) && isNew) || !config.DoMsgForReTakeTank)) {
							AllData.Vendor = ItemRc.Vendor;
						} else if (Calendar.MsgDlg(MessageTranslator.TransMsg(47158) + "\r\n" + MessageTranslator.TransMsg(47159) + "\r\n\r\n" + MessageTranslator.TransMsg(47160) + AllData.Vendor + "\r\n" + MessageTranslator.TransMsg(47161) + ItemRc.Vendor)) {
							AllData.Vendor = ItemRc.Vendor;
							if (FieldValueStore.FVList.ContainsKey("VENDOR")) {
								extraMemory.InpVal("VENDOR", AllData.Vendor);
							}
						}
					}

					// Names, order prefix and rate are refreshed only once a vendor is known.
					if ((TextExtensions.isNotNullBumo(AllData.Vendor))) {
						if ((AllData.FieldExist("VendorName"))) {
							AllData.VendorName = Db.GetBumoName(AllData.Vendor);
						}
						if ((AllData.FieldExist("BumoName"))) {
							AllData.BumoName = Db.GetBumoName(AllData.Bumo);
						}
						if ((AllData.FieldExist("DesName"))) {
							AllData.DesName = Db.GetDesName(AllData.Vendor);
						}
						if ((TextExtensions.isNotNullBumo(AllData.Vendor))) {
							// For a new slip with auto ordering, POrder is regenerated when it is
							// empty or does not start with the head derived from the relevant
							// DesName. For example, an order number carried over from another
							// vendor whose prefix no longer matches is replaced.
							if ((isNew && ShouldAutoOrder())) {
								string Mihosir = "";
								if ((TextExtensions.In(AllData.DoMultiplicity, AppGlobals.SikyuuSet))) {
									Mihosir = Calendar.GetHeadOrderFromDesName(Db.GetDesName(AllData.Bumo));
									if ((TextExtensions.isNull(AllData.POrder) || !AllData.POrder.StartsWith(Mihosir))) {
										AllData.POrder = Db.GetNewPOrder(Db.GetDesName(AllData.Bumo), AllData.DoMultiplicity);
									}
								} else {
									Mihosir = Calendar.GetHeadOrderFromDesName(Db.GetDesName(AllData.Vendor));
									if ((TextExtensions.isNull(AllData.POrder) || !AllData.POrder.StartsWith(Mihosir))) {
										AllData.POrder = Db.GetNewPOrder(Db.GetDesName(AllData.Vendor), AllData.DoMultiplicity);
									}
								}
							}
						}
						// This fills the class field section, whose Rate is then copied.
						Db.GetSectRc(AllData.Vendor, ref section);
						if ((AllData.FieldExist("RATE"))) {
							if ((!AppGlobals.TextReadWrite || AllData.Rate == config.AActFloatDefVal)) {
								AllData.Rate = section.Rate;
							}
						}
					}
				}
				
				// Himoku is copied from ItemRc even when the refresh above was skipped.
				if (FName == "CODE" || FName == "BUMO" && TextExtensions.isNotNull(AllData.Code)) {
					if ((!AppGlobals.TextReadWrite || !AppGlobals.IsLogicNasiTextRead)) {
						if ((AllData.FieldExist("HIMOKU"))) {
							AllData.Himoku = ItemRc.Himoku;
						}
					}
				}
			}
			// A PRICE edit recomputes tax on a copy, passing KVol * Price as the amount. For
			// example, KVol 3 and Price 200 pass 600.
			if ((TextExtensions.isNotNull(AllData.Code) && TextExtensions.In(FName, "PRICE"))){
				TSlipRc tmprec = SlipTable.GetAll(AllData, false);
				Db.GetTaxByGaku(tmprec.Code, tmprec.KBan, tmprec.Bumo, tmprec.Price, tmprec.Vendor, tmprec.WCode, tmprec.VCode, tmprec.Hokan, tmprec.NDate, tmprec.YDate, tmprec.KVol, tmprec.Ema, out tmprec.Tax, TUseVCodeMode.cNoUseVCode, tmprec.KVol * tmprec.Price, DoCheckJikaTank);
				AllData.Tax = tmprec.Tax;
			}
			// WCODE triggers the lookup only for a nonzero BatchNumber.
			if ((TextExtensions.isNotNull(AllData.Code) && TextExtensions.In(FName, "CODE", "BUMO", "VENDOR", "KVOL", "NDATE", "PDATE", "NEXTBUMO", "HAND", "YDATE") || (FName == "WCODE" && AllData.BatchNumber > 0))){
				if ((TextExtensions.isNotNull(AllData.Code))){
					TSlipRc SlipRc2= SlipTable.GetAll(AllData, false);
					SectionTable TmpRec2 = new SectionTable();
					bool UpdatedPrice = false;
					// Only the copy gets "NONE"; AllData.WCode is not touched here.
					if ((SlipRc2.KBan == 0)) {
						SlipRc2.WCode = "NONE";
					}
					if ((TextExtensions.isNotNullBumo(AllData.Vendor))) {
						// The vendor's GKU row is required. Without it the whole lookup is skipped
						// and the result flag is left unchanged.
						if ((TmpRec2.GetSQL("select GKU from " + AppStartup.SectTbl + " where BUMO=" + Db.MojiIns(AllData.Vendor)))) {
							bool aPrev = a;
							try {
								// Clearing Hokan on the copy lets the lookup choose a storage
								// location after a code change outside text read/write.
								if (FName == "CODE" && ! AppGlobals.TextReadWrite) {
									SlipRc2.Hokan = "";
								}
								
								// The return value of ReadJikaTankForSlip replaces the result
								// for the lookup below; the result from earlier checks in this
								// call is combined back in afterwards.
								a = ReadJikaTankForSlip(TmpRec2.GakuCode, ref SlipRc2, DoCheckJikaTank, false, false);
								// Values from the lookup are copied back only when they are
								// non-empty, so a blank result never erases an entered vendor,
								// WCode, VCode or Hokan.
								if (a) {
									if (TextExtensions.isNotNullBumo(SlipRc2.Vendor)) {
										AllData.Vendor = SlipRc2.Vendor;
									}
									if ((AllData.FieldExist("VendorName"))) {
										AllData.VendorName = Db.GetBumoName(AllData.Vendor);
									}
									if ((AllData.FieldExist("BumoName"))) {
										AllData.BumoName = Db.GetBumoName(AllData.Bumo);
									}
									// POrder is regenerated here only on a VENDOR edit and only
									// outside SikyuuSet, because the SikyuuSet prefix depends on
									// Bumo rather than Vendor.
									if ((isNew && TextExtensions.In(FName, "VENDOR") && ShouldAutoOrder() && !TextExtensions.In(AllData.DoMultiplicity, AppGlobals.SikyuuSet))) {
										string Mhid = Calendar.GetHeadOrderFromDesName(Db.GetDesName(AllData.Vendor));
										if ((TextExtensions.isNull(AllData.POrder) || !AllData.POrder.StartsWith(Mhid))) {
											AllData.POrder = Db.GetNewPOrder(Db.GetDesName(AllData.Vendor), AllData.DoMultiplicity);
										}
									}
									if ((AllData.FieldExist("DesName"))) {
										AllData.DesName = Db.GetDesName(AllData.Vendor);
									}
									if ((TextExtensions.isNotNull(SlipRc2.WCode))) {
										AllData.WCode = SlipRc2.WCode;
									}
									if ((TextExtensions.isNotNull(SlipRc2.VCode))) {
										AllData.VCode = SlipRc2.VCode;
									}
									if ((TextExtensions.isNotNullBumo(SlipRc2.Hokan))) {
										AllData.Hokan = SlipRc2.Hokan;
										if ((TextExtensions.isNotNullBumo(AllData.Hokan) && AllData.FieldExist("HokanName"))) {
											AllData.HokanName = Db.GetBumoName(AllData.Hokan);
										}
                        			}
									// The old TradeId is kept so that declining the new price
									// restores it, leaving TID and Price from the same source.
									int tmpTID = AllData.TradeId;
									if ((! AppGlobals.TextReadWrite || AllData.Price == config.AActFloatDefVal)) {
										if (AllData.FieldExist("TID")) {
											AllData.TradeId = SlipRc2.TID;
										}
									}
									if ((!AppGlobals.TextReadWrite || AllData.Price == config.AActFloatDefVal)) {
										// MsgDlg is the last operand of the || chain, so the
										// dialog appears only when every silent condition is
										// false.
										if ((AppGlobals.TextReadWrite || FName == "CODE" || AllData.Price == SlipRc2.Price || ((!FieldValueStore.FVList.ContainsKey("PRICE")) && isNew) || !config.DoMsgForReTakeTank || Calendar.MsgDlg(MessageTranslator.TransMsg(43116) + "\r\n" + MessageTranslator.TransMsg(43117) + "\r\n\r\n" + MessageTranslator.TransMsg(43118) + AllData.Price.ToString() + "\r\n" + MessageTranslator.TransMsg(43119) + SlipRc2.Price.ToString())))  {
											AllData.Price = SlipRc2.Price;
											UpdatedPrice = true;
										} else {
											AllData.TradeId = tmpTID;
										}
									}
									if ((!AppGlobals.TextReadWrite || AllData.Tax == config.AActFloatDefVal)) {
										// If the looked-up tax cannot be taken, tax is recomputed
										// for the kept AllData.Price, unless TAX is a registered
										// field value. For example, a kept price of 150 with KVol
										// 4 is recomputed on an amount of 600.
										if ((AppGlobals.TextReadWrite || FName == "CODE" || AllData.Tax == SlipRc2.Tax || ((! FieldValueStore.FVList.ContainsKey("PRICE") && ! FieldValueStore.FVList.ContainsKey("TAX")) && UpdatedPrice)))  {
											AllData.Tax = SlipRc2.Tax;
										} else if ((! FieldValueStore.FVList.ContainsKey("TAX") && Db.GetTaxByGaku(SlipRc2.Code, SlipRc2.KBan, SlipRc2.Bumo, AllData.Price, SlipRc2.Vendor, SlipRc2.WCode, SlipRc2.VCode, SlipRc2.Hokan, SlipRc2.NDate, SlipRc2.YDate, SlipRc2.KVol, SlipRc2.Ema, out SlipRc2.Tax, TUseVCodeMode.cNoUseVCode, SlipRc2.KVol * AllData.Price, true)))  {
											AllData.Tax = SlipRc2.Tax;
										}
                        			}
									UpdatedPrice = false;
									// Process times are refreshed only for CODE, VENDOR, or WCODE
									// on a batch slip. In text read/write only values at or below
									// zero are filled.
									if ((TextExtensions.In(FName, "CODE", "VENDOR") || (FName == "WCODE" && AllData.BatchNumber > 0))){
										if ((! AppGlobals.TextReadWrite || AllData.STime <= 0)) {
											if ((AppGlobals.TextReadWrite || FName == "CODE" || ! FieldValueStore.FVList.ContainsKey("STIME"))) {
												AllData.STime = SlipRc2.STime;
											}
										}
										if ((! AppGlobals.TextReadWrite || AllData.DTime <= 0)) {
											if ((AppGlobals.TextReadWrite || FName == "CODE" || ! FieldValueStore.FVList.ContainsKey("DTIME"))) {
												AllData.DTime = SlipRc2.DTime;
											}
										}
                        			}
									
									// This refreshes the class field itemMemory, used for PickKu
									// below.
									Db.GetItemRc(AllData.Code,AllData.Bumo, ref itemMemory);
									if ((AllData.FieldExist("CRATE"))) {
										if ((! AppGlobals.TextReadWrite || AllData.CRate == config.AActFloatDefVal)) {
											AllData.CRate = SlipRc2.CRate;
                            			}
                        			}
									
									// & again behaves like && here; ODate is seeded from NDate
									// only on a new slip.
									if ((AllData.FieldExist("ODATE") & isNew)) {
                        				AllData.ODate = AllData.NDate;
									}
									
									if (!AppGlobals.IsLogicNasiTextRead && AppGlobals.TextReadWrite && AllData.FieldExist("APPROVEDATE")) {
										AllData.ApproveDate = "";
                        			}

									if ((AllData.FieldExist("PICKKU"))) {
										AllData.PickKu = itemMemory.PickKu;
									}
									
									// VCode falls back to the item code when the lookup supplied
									// none.
									if (TextExtensions.isNull(AllData.VCode)) {
										AllData.VCode = AllData.Code;
									}
									
								} else if (SlipRc2.Vendor == config.DefProjVendor) {
									a = true;
								}

								if (! AppGlobals.TextReadWrite) {
									// A second lookup, with the last flag true, runs outside text
									// read/write. If it fails, a CODE edit clears price, tax and
									// times outright. For the other listed fields, a price is
									// cleared only if it is already 0, or if PRICE is not
									// registered and either messages are off with
									// TankaCheckForTourokuSlip not 2, or the user confirms.
									if (!ReadJikaTankForSlip(TmpRec2.GakuCode, ref SlipRc2, DoCheckJikaTank, false, true)) {
										if (FName == "CODE") {
											AllData.Price = 0;
											AllData.Tax = 0;
											AllData.DTime = 0;
											AllData.STime = 0;
										} else if (TextExtensions.In(FName, new string[] {
											"BUMO",
											"VENDOR",
											"KVOL",
											"NDATE",
											"PDATE",
											"NEXTBUMO",
											"HAND"
										}) ) {
											if( (AllData.Price==0) || ( !FieldValueStore.FVList.ContainsKey("PRICE") &&
											                                   (!config.DoMsgForReTakeTank && config.TankaCheckForTourokuSlip!=2 || 
											                                   Calendar.MsgDlg(MessageTranslator.TransMsg(43120) + "\r\n\r\n" + MessageTranslator.TransMsg(43118) + AllData.Price.ToString()))) ){
												AllData.Price = 0;
												if( ! FieldValueStore.FVList.ContainsKey("TAX")) {
													AllData.Tax = 0;
												}
											}
											if( ! FieldValueStore.FVList.ContainsKey("DTIME")) {
												AllData.DTime = 0;
                                			}
											if( ! FieldValueStore.FVList.ContainsKey("STIME")) {
												AllData.STime = 0;
                                			}
                            			}
                        			} else if (FName == "CODE") {
										ProcessTimeTable TmpBikouRec = new ProcessTimeTable();
										bool CheckJika = false;
										decimal tmptorikesiritu = -1;
										decimal TmpKesiritu = -1;
										int mode;												
										bool CheckUKC = Db._GetVendorVCodeTanka(ref SlipRc2.Code, SlipRc2.KBan, SlipRc2.Bumo,
										                                        out tmptorikesiritu, ref SlipRc2.Vendor, out SlipRc2.CRate,
										                                        SlipRc2.WCode, ref SlipRc2.VCode, ref SlipRc2.Hokan,
										                                        SlipRc2.NDate, SlipRc2.YDate, SlipRc2.KVol, SlipRc2.Ema,
										                                        out TmpKesiritu, TUseVCodeMode.cNoUseVCode,0,false,out mode, true, 1, true);
										
										CheckJika = TmpBikouRec.FindJika(SlipRc2.Code, SlipRc2.Vendor, SlipRc2.WCode);
										
										if ((CheckUKC && ! CheckJika)) {
											AllData.DTime = 0;
											AllData.STime = 0;
                            			}
										if ((! CheckUKC & CheckJika)) {
											AllData.Price = 0;
											AllData.Tax = 0;
                            			}
                        			}
                    			}
							} catch (Exception ex) {
								// The exception is reported and not rethrown; execution continues
								// with the merge below, using whatever the result flag held when
								// the exception occurred.
								AppStartup.Err.InCatch(MessageTranslator.TransMsg(33644), ex, false, false);
							}
							// An earlier failure cannot be cleared by a successful lookup. For
							// example, a negative KVOL that already set the flag to false keeps
							// the method returning false.
							a = a && aPrev;
						}
						// The item's Hokan is used when the copy has none, including when the GKU
						// query found no row.
						if ((TextExtensions.isNullBumo(SlipRc2.Hokan))) {
							AllData.Hokan = ItemRc.Hokan;
							if ((TextExtensions.isNotNullBumo(AllData.Hokan) && AllData.FieldExist("HokanName"))) {
								AllData.HokanName = Db.GetBumoName(AllData.Hokan);
							}
						}
					}
					if ((AllData.Hand == 0)){
						// For Hand 0, the Hokan is taken from the SEIK row with SKUBU=0 for Code,
						// Bumo and NextBumo, provided every gate holds. Among the gates,
						// DoMultiplicity 4 or 5 requires a real NextBumo rather than the
						// placeholder. A missing row is an error unless IsLogicNasiTextRead or
						// MakeSeikWithMakeDenp is set.
						if ((FuncWriteSeikProjOnly(ItemRc.ProjOnly) && TextExtensions.isNotNull(AllData.Code) && TextExtensions.isNotNullBumo(AllData.Bumo) && TextExtensions.isNotNullBumo(AllData.NextBumo) && AllData.BatchNumber == 0 && (!AppGlobals.TextReadWrite || !this.config.MakeSeikWithMakeDenp || Calendar.CompareStr(Calendar.GetDate(0), AllData.NDate) >= 0 || Calendar.CompareStr(Calendar.GetDate(AppGlobals.Maxb), AllData.NDate) < 0 || ItemRc.NoKanri == 9) && (false || !TextExtensions.In(AllData.DoMultiplicity, 4, 5) || (!TextExtensions.isNullBumo(AllData.Bumo) && !TextExtensions.isNullBumo(AllData.NextBumo) && !(AllData.NextBumo == AppGlobals.NotNextBumo))))){
							SeikTable TmpRec3 = new SeikTable();
							if ((TmpRec3.GetSQL("select HOKAN from " + AppStartup.SeikTbl + " where CODE=" + Db.MojiIns(AllData.Code) + " and BUMO=" + Db.MojiIns(AllData.Bumo) + " and NEXTBUMO=" + Db.MojiIns(AllData.NextBumo) + " and SKUBU=0"))){
								if ((TextExtensions.isNotNullBumo(TmpRec3.Hokan))){
									AllData.Hokan = Db.GetDenpHokan(AllData.DoMultiplicity, TmpRec3.Hokan, AllData.NextBumo);
								}
							} else if (!AppGlobals.IsLogicNasiTextRead && !config.MakeSeikWithMakeDenp)
							{
								ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(31507) + "\r\n" + MessageTranslator.TransMsg(1612) + AllData.Code + MessageTranslator.TransMsg(145) + AllData.Bumo + MessageTranslator.TransMsg(13128) + AllData.NextBumo);
								a = false;
							}
						}
					} else if ((0 >= Db.GetInt("select count(HOKAN) from " + AppStartup.ZaikTbl + " where CODE=" + Db.MojiIns(AllData.Code) + " and HOKAN=" + Db.MojiIns(AllData.Hokan) + " and JYOGAI=1"))){
						string TmpStr2 = Db.GetStr("select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + Db.MojiIns(AllData.Code) + " and JYOGAI=1");
						if ((TextExtensions.isNotNull(TmpStr2))){
							AllData.Hokan = TmpStr2;
						} else {
							ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(39760) + "\r\n" + MessageTranslator.TransMsg(39761));
							a = false;
						}
					}
				}
			}
			if ((TextExtensions.In(FName, new string[] {
				"VENDOR"
			}) && TextExtensions.isNotNullBumo(AllData.Vendor))) {
				// A VENDOR edit refreshes the rate through the class field section, as in the item
				// branch.
				Db.GetSectRc(AllData.Vendor, ref section);
				if ((AllData.FieldExist("RATE"))) {
					if ((!AppGlobals.TextReadWrite || AllData.Rate == config.AActFloatDefVal)) {
						AllData.Rate = section.Rate;
					}
				}
			}
			if ((TextExtensions.In(FName, new string[] {
				"KVOL"
			}))) {
				if ((!AppGlobals.TextReadWrite || !AppGlobals.IsLogicNasiTextRead)) {
					if ((AllData.FieldExist("KVOL0"))) {
						if ((isNew)) {
							// On a new slip, KVOL0 is FuryouNasiVol of the quantity. On an
							// existing slip, the previous difference between KVOL0 and the
							// adjusted KVOL is kept. For example, old KVOL0 110 with an adjusted
							// old KVOL of 100, and an adjusted new KVOL of 150, gives 160.
							AllData.KeyVolumeOriginal = Calendar.FuryouNasiVol(AllData.KeyVolume, ItemRc.Furyou);
						} else {
							decimal TmpKVol;
							decimal TmpKVol0;
							// An ActivityTable row reads its stored KVOL and KVOL0 from the slip
							// table by order key; other rows use their original values.
							if ((AllData is ActivityTable)) {
								SlipTable TmpRec = new SlipTable();
								TmpRec.GetSQL("Select KVOL,KVOL0 from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, AllData.BatchNumber));
								TmpKVol = TmpRec.KeyVolume;
								TmpKVol0 = TmpRec.KeyVolumeOriginal;
							} else {
								TmpKVol = Calendar.ConvD(AllData.OrgVal("KVOL"));
								TmpKVol0 = Calendar.ConvD(AllData.OrgVal("KVOL0"));
							}
							AllData.KeyVolumeOriginal = Calendar.FuryouNasiVol(AllData.KeyVolume, ItemRc.Furyou) + (TmpKVol0 - Calendar.FuryouNasiVol(TmpKVol, ItemRc.Furyou));
						}
					}
				}
			}
			// True only when no check in this call set the flag to false.
			return a;
		}
	}
}
