/*
 * Applies one slip change. MentSlip compares the original record with the new one and sets the
 * mode (new, modify or delete). It then works through the related data in a fixed order: linked
 * seiban dates, dependent fields, child rows with KBAN above zero, allocation rows, and finally
 * the insert or post through SlipData and an optional host send. Derived values are written into
 * NewRc, which is passed by ref, and also into the Db parameter row when there is one, so the two
 * stay in step. MentPSumi only adjusts the PSumi, DDate, WVol and SysNote fields of a new record
 * against its original.
 */
using System;
using System.Windows.Forms;


namespace AlneNix {
	///『製番払出・伝票』
	public partial class SlipProcessor {

		///<param name="NewRc">伝票新値</param>
		///<param name="ItemRc">登録品目（新値）</param>
        public bool MentSlip(DataRowEditor Db, SlipTable SlipData, TSlipRc OrgRc, ref TSlipRc NewRc, ref TItemMemoryRc ItemRc, TMentHost MentHost, bool DoSeik = true, bool DoSeibanHiki = false,
            bool IsPInpt = false, bool FromSCMHost = false, bool DoMentTank = true, bool FromProjForProccesCount = false,
            bool FromPlanBunkatu = false, bool AddHikiForPlanBunkatu = false, bool MentHikiOyaSeibanKoFMRP = true, bool DoMentKout = true,
            SlipTable SlipKouteiBunkatuMotoData = null, bool NoMentTankaJika = false, bool FromPDelvForMakeSlip = false) {
            //INPUT
            TDMode Mode = TDMode.Modi;
            // Mode is New when the original record has no POrder, Del when the new KVol is zero,
            // and Modi otherwise. The New test comes first, so a record with no POrder and a KVol
            // of zero still counts as New. Inside this method, Db without "this." is the
            // DataRowEditor parameter, while this.Db is the instance member used for SQL and
            // lookups.
            if (OrgRc.POrder.isNull()) {
                Mode = TDMode.New;
            }
            else if (NewRc.KVol == 0) {
                Mode = TDMode.Del;
            }
            // LockForModHiki decides whether child rows are rebuilt or maintained further down.
            // Outside TextReadWrite it follows DoMentKout. In TextReadWrite mode while not
            // ReadingRece it follows config.MakeKout: 0 never, 1 only for existing records, 2 only
            // for new ones, 3 always, and any other value leaves it false. While ReadingRece it is
            // always true.
            bool LockForModHiki = false;
            if (!AppGlobals.TextReadWrite) {
                LockForModHiki = DoMentKout;
            }
            else if (!AppGlobals.ReadingRece) {
                if (config.MakeKout == 0) {
                    LockForModHiki = false;
                }
                else if (config.MakeKout == 1) {
                    LockForModHiki = (Mode != TDMode.New);
                }
                else if (config.MakeKout == 2) {
                    LockForModHiki = (Mode == TDMode.New);
                }
                else if (config.MakeKout == 3) {
                    LockForModHiki = true;
                }
            }
            else {
                LockForModHiki = true;
            }

            // ResetKout is the return value. It turns true wherever child rows are rebuilt or
            // maintained, and MentKouteiMoto can also set it.
            bool ResetKout = false;
            // Both are fresh records. Their Gku fields are handed to ReadJikaTankForSlip and
            // AutoApprove.
            TSectRc MemGku = new TSectRc();
            TSectRc GkuRc = new TSectRc();
            DataRowEditor OrgDb = new DataRowEditor();
            bool ChangeApprove = false;
            // ESTRSlip is a message text that describes the slip. It is built from the new values
            // for a new record and from the original values otherwise, and it is passed to
            // MentKout.
            string ESTRSlip = "";
            if (OrgRc.POrder.isNull()) {
                ESTRSlip = this.Db.MakeCodePOrderEKMsg(NewRc.Code, NewRc.POrder, NewRc.PEda, NewRc.KBan) + MessageTranslator.TransMsg(20) + NewRc.KVol.ToString() + MessageTranslator.TransMsg(31514) + NewRc.NDate;
            }
            else {
                ESTRSlip = this.Db.MakeCodePOrderEKMsg(OrgRc.Code, OrgRc.POrder, OrgRc.PEda, OrgRc.KBan) + MessageTranslator.TransMsg(31515) + OrgRc.KVol.ToString() + MessageTranslator.TransMsg(31516) + OrgRc.NDate;
            }
            string resultStr = "";
			// With no SlipData and no difference in any compared field, the method returns false
			// before any check or database write. When SlipData is given, the method always
			// continues, even if nothing changed.
			if (SlipData.isNull() && OrgRc.Code == NewRc.Code &&
				OrgRc.Bumo == NewRc.Bumo && OrgRc.Vendor == NewRc.Vendor &&
				OrgRc.WCode == NewRc.WCode && OrgRc.NextBumo == NewRc.NextBumo &&
				OrgRc.TJitu == NewRc.TJitu && OrgRc.PDate == NewRc.PDate &&
				OrgRc.NDate == NewRc.NDate && OrgRc.JCode == NewRc.JCode &&
				OrgRc.KVol == NewRc.KVol && OrgRc.Hand == NewRc.Hand &&
				OrgRc.PEda == NewRc.PEda && OrgRc.Hokan == NewRc.Hokan &&
				OrgRc.Price == NewRc.Price && OrgRc.STime == NewRc.STime &&
				OrgRc.DTime == NewRc.DTime)
				return false;
            // MaeCheckForMentSlip runs before any write and receives NewRc and ItemRc by ref.
            // Every later comparison therefore sees the values as they stand after this check.
            MaeCheckForMentSlip(Db, SlipData, OrgRc, ref NewRc, ref ItemRc, FromSCMHost, FromProjForProccesCount);

			// This block adjusts an existing record against its original; new records skip all of
			// it.
			if (Mode != TDMode.New) {

				// When NDate moves on a record whose DoSeiban is in fbs_SeibanSet, each seiban row
				// linked to this POrder and PEda is checked against its slips and receipts. It
				// then receives the new NDate and PDate.
				if (NewRc.DoSeiban.In(AppGlobals.fbs_SeibanSet) && OrgRc.NDate != NewRc.NDate) {
					SeibanTable SeibRef = new SeibanTable();
                    if (SeibRef.GetSQL("select sb.* from " + AppStartup.SeibTbl + " sb," + AppStartup.LnkPTbl + " lp  where sb.SEIBAN = lp.SEIBAN and sb.BEDA = lp.BEDA and " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "lp"))) {
						string HSS = "";
						DataRowEditor Seib2Rc = new DataRowEditor();
						do {
							// ChkDate is the latest NDATE among the seiban's KBAN 0 slips. If it
							// is earlier than the new NDate, HSS carries that seiban's date change
							// into the messages below. The dates are compared as strings with
							// CompareTo, so both must share one fixed-width format.
							string ChkDate = this.Db.GetStr(" select MAX(sl.NDATE) from " + AppStartup.SlipTbl + " sl, "+AppStartup.LnkPTbl+" lp  where sl.PORDER = lp.PORDER and sl.PEDA = lp.PEDA and KBAN = 0 and "
                                + this.Db.MakeSeibEStr(SeibRef.Seiban, SeibRef.BEda, "lp"));
							string ChkDate2 = this.Db.GetStr(" select MAX(sl.PDATE) from " + AppStartup.SlipTbl + " sl, "+AppStartup.LnkPTbl+" lp  where sl.PORDER = lp.PORDER and sl.PEDA = lp.PEDA and KBAN = 0 and "
                                + this.Db.MakeSeibEStr(SeibRef.Seiban, SeibRef.BEda, "lp"));

							if (ChkDate.CompareTo(NewRc.NDate) < 0) {
								HSS = MessageTranslator.TransMsg(42229) + SeibRef.Seiban + ":" + SeibRef.BEda.ToString() + MessageTranslator.TransMsg(42230) + SeibRef.NDate + "→" + NewRc.NDate + "\r\n";
							}

							ReceiptTableAccess Seib2 = new ReceiptTableAccess();
                            // This looks for receipts linked to the seiban whose NDATE is earlier
                            // than the new NDate. If any are found, Err.CancelProc is called
                            // unless config.HikiateAfterNDateRece is set. In interactive mode the
                            // user is also asked to confirm in a dialog, and declining calls
                            // Err.CancelProc.
                            if (Seib2.GetSQL("select re.SORDER,re.SEDA from " + AppStartup.LnkSTbl + " s," + AppStartup.ReceTbl + " re where " + this.Db.MakeSeibEStr(SeibRef.Seiban, SeibRef.BEda, "s") + " and s.SORDER = re.SORDER and s.SEDA = re.SEDA and NDATE<" + NewRc.NDate)) {

								string HSS2 = "";
								do {
									HSS2 = MessageTranslator.TransMsg(42231) + Seib2.SOrder + ":" + Seib2.SlipNumber.ToString() + "\r\n";
								} while (Seib2.Next());
								if (!(config.HikiateAfterNDateRece)) {
									AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42232) + "\r\n\r\n" + HSS + "\r\n" + HSS2);
								}
								if (!AppGlobals.TextReadWrite && !Calendar.MsgDlg(MessageTranslator.TransMsg(42233) + "\r\n\r\n" + HSS + "\r\n" + HSS2)) {
									AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42234));
								}
							}

							// The seiban row is captured before and after the update so that
							// MentSeibSeik receives both versions. calcHelper is created on first
							// use and then kept on the instance.
							TSeibRc OldRc = SeibRef.All;
							SeibRef.NDate = NewRc.NDate;
							SeibRef.PDate = NewRc.PDate;
							SeibRef.Update(false, "", false, true);
							
							TSeibRc NewRc2 = SeibRef.All;

							if (calcHelper == null) {
								calcHelper = new AllocationManager(config);
							}
							calcHelper.MentSeibSeik(OldRc, NewRc2);
						} while(SeibRef.Next());
					}
				}

				// Only for records whose original DoSeiban is 0, LockWithHiki is called with the
				// original code, POrder and PEda.
				if (OrgRc.DoSeiban == 0)
                    this.Db.LockWithHiki(OrgRc.Code, OrgRc.POrder, OrgRc.PEda);
                // If the original PSumi is in cPSumiSet, any field change resets PSumi to H on
                // NewRc and on the Db row, and clears DDate when MakeMentSlipDenp is set.
                // MakeMentSlipDenp decides when the vendor stayed the same; MakeNewVendorSlipDenp
                // decides when it changed.
                if (OrgRc.PSumi.In(AppGlobals.cPSumiSet)) {
					if (OrgRc.Vendor == NewRc.Vendor && config.MakeMentSlipDenp || OrgRc.Vendor != NewRc.Vendor && config.MakeNewVendorSlipDenp) {
						if (OrgRc.Code != NewRc.Code || OrgRc.Bumo != NewRc.Bumo || OrgRc.Vendor != NewRc.Vendor ||
							OrgRc.WCode != NewRc.WCode || OrgRc.NextBumo != NewRc.NextBumo || OrgRc.TJitu != NewRc.TJitu ||
							OrgRc.PDate != NewRc.PDate || OrgRc.NDate != NewRc.NDate || OrgRc.JCode != NewRc.JCode ||
							OrgRc.KVol != NewRc.KVol || OrgRc.Hand != NewRc.Hand || OrgRc.PEda != NewRc.PEda ||
							OrgRc.Hokan != NewRc.Hokan || OrgRc.Price != NewRc.Price || OrgRc.STime != NewRc.STime ||
							OrgRc.DTime != NewRc.DTime) {
							if (Db != null) {
								Db.PSumi = "H";
								if (config.MakeMentSlipDenp)
									Db.DDate = "";
							}
							NewRc.PSumi = "H";
							if (config.MakeMentSlipDenp)
								NewRc.DDate = "";
						}
					}
				}
				else {
					// Records whose original PSumi is outside cPSumiSet have WVol cleared. The Db
					// row is cleared too, but only when it has a WVOL field.
					NewRc.WVol = 0;
                    if (Db != null && Db.FieldExist("WVOL"))
                        Db.WeightVolume = 0;
                }
				// The date follow-up always runs in interactive mode, and in TextReadWrite mode
				// only when no PDate was supplied. When NDate moved but PDate was left as it was,
				// Calendar.IdouDate shifts PDate from the original dates. YDate is recalculated
				// only when it is unchanged and the original PSumi is outside cPSumiSet.
				if (NewRc.PDate.isNull() || AppGlobals.TextReadWrite == false) {
					if (NewRc.NDate != OrgRc.NDate) {
						if (NewRc.PDate == OrgRc.PDate) {
							NewRc.PDate = Calendar.IdouDate(OrgRc.NDate, NewRc.NDate, OrgRc.PDate,
                                NewRc.Bumo, 1);
						}
						if (NewRc.YDate == OrgRc.YDate && !OrgRc.PSumi.In(AppGlobals.cPSumiSet)) {
							NewRc.YDate = Calendar.CalcYDate(NewRc.PDate, NewRc.NDate, this.Db.GetDenpPattern(NewRc.Vendor),
									ItemRc.DRate, this.Db.GetCaleNo(NewRc.Bumo));
						}
						// When the original has both DDate and PSumi set, a note holding the old
						// NDate is appended to SysNote, and the result is capped at 1000
						// characters.
						if (OrgRc.DDate.isNotNull() && OrgRc.PSumi.isNotNull()) {
							NewRc.SysNote = Calendar.CutStr(NewRc.SysNote + MessageTranslator.TransMsg(35707) +
								Calendar.ShowDateFormat(OrgRc.NDate), 1000);
						}
						// Db.SysNote is copied only when the original PSumi is set; PDate and
						// YDate are always copied.
						if (Db != null) {
							Db.PDate = NewRc.PDate;
							Db.YDate = NewRc.YDate;
							if (OrgRc.PSumi.isNotNull()) {
								Db.SysNote = NewRc.SysNote;
							}
						}
					}
				}

				// When KVol changes, KVol0 keeps its original offset: the new FuryouNasiVol value
				// plus the amount by which the old KVol0 exceeded FuryouNasiVol of the old KVol.
				// For example, if the old KVol gives 100 and the old KVol0 was 105, and the new
				// KVol gives 120, then KVol0 becomes 125.
				if (NewRc.KVol != OrgRc.KVol) {
					NewRc.KVol0 = Calendar.FuryouNasiVol(NewRc.KVol, ItemRc.Furyou) +
						(OrgRc.KVol0 - Calendar.FuryouNasiVol(OrgRc.KVol, ItemRc.Furyou));
					if (Db != null) {
						Db.KeyVolumeOriginal = NewRc.KVol0;
					}
					// Once some WVol is recorded, Ema follows the new KVol against WVol: -1 when
					// KVol is below WVol, 1 when above. When they are equal and the original Ema
					// was non-zero, Ema becomes 0, PSumi becomes P and DDate takes the original
					// YDate. When they are equal and the original Ema was zero, nothing changes.
					if (NewRc.WVol > 0) {
						if (OrgRc.Ema != 0
                            && NewRc.KVol == NewRc.WVol) {

							NewRc.Ema = 0;
							NewRc.DDate = OrgRc.YDate;
							NewRc.PSumi = "P";
							if (Db != null) {
								Db.MovingAverage = NewRc.Ema;
								Db.DDate = NewRc.DDate;
								Db.PSumi = NewRc.PSumi;
							}
						}
						else if (NewRc.KVol < NewRc.WVol) {
							NewRc.Ema = -1;
							if (Db != null) {
								Db.MovingAverage = NewRc.Ema;
							}
						}
						else if (NewRc.KVol > NewRc.WVol) {
							NewRc.Ema = 1;
							if (Db != null) {
								Db.MovingAverage = NewRc.Ema;
							}
						}
					}
				}

				// Vendor-related fields are refreshed when Bumo or Vendor changed. With
				// LockForModHiki they are also refreshed when a child row changed its WCode.
				if (OrgRc.Bumo != NewRc.Bumo || OrgRc.Vendor != NewRc.Vendor || 
                    (LockForModHiki && OrgRc.KBan > 0 && OrgRc.WCode != NewRc.WCode)) {
					
					ProcessTimeTable MemVendor = new ProcessTimeTable();
					TankTable MemNextBumo = new TankTable();
                    decimal MemPrice;

					// For a child row with a new WCode, the vendor is read from the work table's
					// VENDOR for that WCODE. If nothing is found, a message goes to Err.Pool and
					// the vendor stays as it was.
					if (OrgRc.KBan > 0 && OrgRc.WCode != NewRc.WCode) {
						string TS = this.Db.GetStr("select VENDOR from " + AppStartup.WorkTbl + " where WCODE=" + this.Db.MojiIns(NewRc.WCode));
						if (TS.isNotNull()) {
							NewRc.Vendor = TS;
						}
						else {
							AppStartup.Err.Pool(MessageTranslator.TransMsg(31548));
						}
					}
					// MemPrice holds the Db row's price before any reload. In TextReadWrite mode,
					// when the reloaded NewRc.Price differs from it, NewRc takes the Db row's
					// price and tax back.
					MemPrice = 0;
					if (Db != null)
                        MemPrice = Db.Price;

					// On a vendor change with DoMentTank, price, tax, DTime and STime are zeroed
					// and then reloaded for the new vendor. In TextReadWrite mode, a Db row CRate
					// that differs from config.AActFloatDefVal is kept when CanInputCRateSlip is
					// set and the Db row's vendor differs from the original.
					if (DoMentTank && OrgRc.Vendor != NewRc.Vendor) {
						NewRc.Price = 0;
						NewRc.Tax = 0;
						NewRc.DTime = 0;
						NewRc.STime = 0;
						ReadJikaTankForSlip(MemGku.Gku, ref NewRc, true, false, false);
						if (AppGlobals.TextReadWrite && Db.Vendor.isNotNull() && OrgRc.Vendor.isNotNull() && Db.Vendor != OrgRc.Vendor && Db.CRate != config.AActFloatDefVal && config.CanInputCRateSlip) {
							NewRc.CRate = Db.CRate;
						}
					}
					if (Db != null) {
						Db.Vendor = NewRc.Vendor;
						Db.WCode = NewRc.WCode;
                        if (NewRc.TID > 0)
                            Db.TradeId = NewRc.TID;
                        if (AppGlobals.TextReadWrite) {
                            if (MemPrice != NewRc.Price) {
                                NewRc.Price = Db.Price;
                                NewRc.Tax = Db.Tax;
                            }
                        }
                        else {
                            // In interactive mode the reloaded price and tax reach the Db row only
                            // when DoMsgForReTakeTank is off and FVList is absent or has no PRICE
                            // key.
                            if (!config.DoMsgForReTakeTank) {
                                if (!FieldValueStore.FVList.isNotNull() || FieldValueStore.FVList.ContainsKey("PRICE") == false) {
                                    Db.Price = NewRc.Price;
                                    Db.Tax = NewRc.Tax;
                                }
                            }    
                        }
						Db.DTime = NewRc.DTime;
						Db.STime = NewRc.STime;
						Db.Rate = NewRc.Rate;
					}
				}

 				// For PSumi I, a change of KVol or NDate is copied to the IraiTbl row of the same
 				// order. Its ISTATUS stays if it was 0 or 1 and becomes 8 otherwise.
 				if (NewRc.PSumi == "I") {
					if (NewRc.KVol != OrgRc.KVol || NewRc.NDate != OrgRc.NDate) {
						this.Db.ExeSQL("update " + AppStartup.IraiTbl + " set KVOL=" + NewRc.KVol.ToString() +
							",NDATE=" + NewRc.NDate + ",ISTATUS=(case when ISTATUS in(0,1)" +
							" then ISTATUS else 8 end) where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, ""));
					}
				}
			}

			// For a new record, AutoApprove may fill the approval fields. They are copied to the
			// Db row only when it returns true and the row exists.
			if (Mode == TDMode.New) {
                if (AutoApprove(GkuRc.Gku, ItemRc.DoMultiple, OrgRc, ref NewRc, ref ChangeApprove, true) && !Db.isNull()) {
                    Db.ApproveKey = NewRc.ApproveKey;
                    Db.ApproveDate = NewRc.ApproveDate;
                    Db.Approver = NewRc.Approver;
				}

                // On a new KBan 0 record with a JCode and LockForModHiki set, any existing child
                // rows of the order are deleted and then rebuilt. The rebuild uses
                // SlipKouteiBunkatuMotoData when it has rows, otherwise MakeKoutFromXKOUT. The
                // resulting totals on NewRc are then copied to the Db row.
                if ((NewRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet) || FromPlanBunkatu) && LockForModHiki && NewRc.JCode.isNotNull() && NewRc.KBan == 0) {//下請の場合納入作成する
                    this.Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0");
                    string EstrKmk = "";
                    if (FromPlanBunkatu && !SlipKouteiBunkatuMotoData.isNull() && SlipKouteiBunkatuMotoData.RecordCount > 0)
                        MakeKoutByBunkatu(ref NewRc, MentHost, FromProjForProccesCount, FromPlanBunkatu, SlipKouteiBunkatuMotoData);
                    else
					    MakeKoutFromXKOUT(ref NewRc, ref EstrKmk, MentHost, IsPInpt, false);
					if (!Db.isNull()) {
						Db.KoutHiki = NewRc.KoutHiki;
						Db.DTime = NewRc.DTime;
						Db.STime = NewRc.STime;
						Db.Price = NewRc.Price;
						Db.Tax = NewRc.Tax;
					}
					ResetKout = true;
				}
			}
			else {
                // For an existing KBan 0 record whose JCode is set and unchanged, ResetKout
                // becomes true. The child rows are maintained in place by MentKout only when
                // LockForModHiki is set.
                if ((NewRc.JCode.isNotNull() && OrgRc.JCode == NewRc.JCode) && NewRc.KBan == 0) {
                    ResetKout = true;
					if (LockForModHiki) {
                        MentKout(ref NewRc, OrgRc, Db, ItemRc, MentHost, ESTRSlip, IsPInpt, FromProjForProccesCount, NoMentTankaJika);
                    }
                }
                if (LockForModHiki && NewRc.JCode != OrgRc.JCode) { //加工先が変更されたら
					// If the original PSumi is in cPSumiSet, the old child rows are not deleted.
					// They move to PEda plus config.PEda9000 with WVol=KVol, KVol=0 and PSumi H,
					// after any rows already at that shifted PEda are deleted. Otherwise the rows
					// are simply deleted before MakeKoutFromXKOUT rebuilds them.
					if (OrgRc.PSumi.In(AppGlobals.cPSumiSet)) {
						this.Db.ExeSQL("delete " + AppStartup.SlipTbl +
							" where PORDER=" + this.Db.MojiIns(NewRc.POrder) +
							" and (PEDA=" + (NewRc.PEda + Calendar.ConvI(config.PEda9000)).ToString() + ") and KBAN>0");
						this.Db.ExeSQL("update " + AppStartup.SlipTbl + " set PEDA=PEDA+" + config.PEda9000.ToString() + this.Db.SetInputDate(false) + ",WVOL=KVOL,KVOL=0,PSUMI='H',DDATE=" + this.Db.MojiIns("") +
						" where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0");
					}
					else {
						this.Db.ExeSQL("delete " + AppStartup.SlipTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and KBAN>0");
					}
					string EstrKmk = "";
					MakeKoutFromXKOUT(ref NewRc, ref EstrKmk, MentHost, IsPInpt, false);
					if (!Db.isNull()) {
						Db.KoutHiki = NewRc.KoutHiki;
						Db.DTime = NewRc.DTime;
						Db.STime = NewRc.STime;
						Db.Price = NewRc.Price;
						Db.Tax = NewRc.Tax;
					}

					// With the SCM option, each host row of the order that passes
					// RefStateNotInAMotSQL is sent with KVol 0. A row is sent when it has
					// BatchNumber 0 and the new record has a JCode, or when no slip matches its
					// order, vendor, WCode and quantity.
					SetHikiWCode(NewRc, ItemRc);
                    if (AppStartup.Opt.SCM) {
                        HostTable Host = new HostTable();
                        if (Host.GetSQL("select * from " + AppStartup.HostTbl + " h where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "h.") + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "h.REFSTATE"))) {
                            TSlipRc RcHost;
                            RcHost = new TSlipRc();
                            RcHost = NewRc;
                            do {
                                if ((Host.BatchNumber == 0 && NewRc.JCode.isNotNull()) ||
                                        this.Db.GetInt("select count(*) from " + AppStartup.SlipTbl + " s where " + this.Db.MakePOrderEKStr(Host.POrder, Host.ProcessBranch, Host.BatchNumber, "s.") +
                                                " and s.VENDOR=" + this.Db.MojiIns(Host.Vendor) + " and s.WCODE=" + this.Db.MojiIns(Host.WCode) + " and s.KVOL=" + Host.ReceivedVolume.ToString()) == 0) {
                                    RcHost.PEda = Host.ProcessBranch;
                                    RcHost.KBan = Host.BatchNumber;
                                    RcHost.Vendor = Host.Vendor;
                                    RcHost.KVol = 0;
                                    if (hostSender.isNull())
                                        hostSender = new OrderDataExchange(TMailServerInfo.Host, config);
                                    hostSender.SlipToHost(RcHost, Host.Vendor);
                                }
                            } while (Host.Next());
                        }
                    }
					ResetKout = true;
				}

				// On a vendor change of a record whose original PSumi is in cPSumiSet and whose
				// TJitu and TJituM are both zero, a copy of the original is inserted at PEda plus
				// PEda9000. The copy has PSumi D, WVol set to the old KVol, and KVol set to TJitu,
				// which is zero here. If that copy already exists with the new vendor, it is
				// deleted instead.
				if (config.MakeNewVendorSlipDenp &&
					OrgRc.PSumi.In(AppGlobals.cPSumiSet) &&
					OrgRc.Vendor != NewRc.Vendor &&
					OrgRc.TJitu == 0 &&
					OrgRc.TJituM == 0) {
					SlipTable QMent = new SlipTable();
					if (!QMent.GetSQL("select PORDER,PEDA,KBAN,VENDOR from " + AppStartup.SlipTbl + " where " +
										this.Db.MakePOrderEKStr(OrgRc.POrder, OrgRc.PEda + config.PEda9000, OrgRc.KBan, ""))) {
						TSlipRc RC;
						RC = new TSlipRc();
						RC = OrgRc;
						RC.PEda += config.PEda9000;
						RC.WVol = RC.KVol;
						RC.KVol = RC.TJitu;
						RC.PSumi = "D";
						RC.DDate = "";
						QMent.Insert(RC, TDMode.New, true, false,false);
					}
					else {
						if (QMent.Vendor == NewRc.Vendor) {
							QMent.Delete(true, false, true);
						}
					}
				}
			}
			// With LockForModHiki off and KouteiType 3 or 4, KoutHiki is cleared on records that
			// have a JCode or a KBan other than zero.
			if (!LockForModHiki && config.KouteiType.In(3, 4)) {
				if (NewRc.JCode.isNotNull() || NewRc.KBan != 0) {
					NewRc.KoutHiki = 0;
				}
			}
			// For a KBan 0 record, MentSeik adds the new KVol at the new code, Bumo and NDate. For
			// an existing record it also subtracts the original KVol at the original values, so a
			// change nets out. Each side is skipped when its Hand is not zero.
			if (NewRc.KBan == 0 && (FuncWriteSeikProjOnly(ItemRc.ProjOnly) || NewRc.DoSeiban.In(AppGlobals.f0_SeibanSet)) && DoSeik && ItemRc.NoKanri.In(0, 2)) {
				if (NewRc.Hand == 0) {
					MentSeik(NewRc.Code, NewRc.Bumo, NewRc.NextBumo,
						NewRc.Hokan, 0, NewRc.KVol, NewRc.NDate, NewRc.DoFukusuu, 
						OrgRc.DoSeiban,
						NewRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet) && !config.CanChngNDateBeyondSeik,
						config.MakeSeikWithMakeDenp || (Mode == TDMode.New && AppGlobals.TextReadWrite),
							NewRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet), NewRc.PSumi.In(AppGlobals.cPSumiSet));
				}
				if (Mode != TDMode.New) {
					if (OrgRc.Hand == 0) {
						MentSeik(OrgRc.Code, OrgRc.Bumo, OrgRc.NextBumo,
							OrgRc.Hokan, 0, -OrgRc.KVol, OrgRc.NDate, OrgRc.DoFukusuu,
							OrgRc.DoSeiban, false, true, OrgRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet),
							false);
					}
				}
			}
			if (NewRc.KBan != 0) {
				// MentKouteiMoto stands first in the expression, so it is always called even when
				// ResetKout is already true.
				ResetKout = MentKouteiMoto(NewRc, OrgRc, Mode) || ResetKout;
			}
			if (Mode != TDMode.New) {
				// MentHikiBySlip moves existing allocations only when KVol, PDate, NDate, WCode,
				// Hand or Bumo changed. It also requires interactive mode, ReadingRece, or a
				// config.MakeHiki value other than 0 or 2.
				if (AppGlobals.ReadingRece || !AppGlobals.TextReadWrite || !config.MakeHiki.In(0, 2)){
                    if (OrgRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet) || OrgRc.Seiban.isNull() || DoSeibanHiki || OrgRc.KBan > 0) {
                        if (OrgRc.KVol != NewRc.KVol || OrgRc.PDate != NewRc.PDate || OrgRc.NDate != NewRc.NDate || OrgRc.WCode != NewRc.WCode || OrgRc.Hand != NewRc.Hand || OrgRc.Bumo != NewRc.Bumo) {
                            MentHikiBySlip(NewRc.POrder, NewRc.PEda, NewRc.KBan, OrgRc.WCode, NewRc.WCode, NewRc.JCode, ItemRc.KoutHiki,
                            OrgRc.Bumo, NewRc.Bumo, OrgRc.KVol, NewRc.KVol, OrgRc.PDate, NewRc.PDate, OrgRc.NDate, NewRc.NDate,
                            !AppGlobals.TextReadWrite /*スレで行うのではない場合*/, OrgRc.Hand, NewRc.Hand, NewRc.DoSeiban, NewRc.DoFukusuu, NewRc.Vendor, NewRc.PickKu, IsPInpt,
                            FromPlanBunkatu: FromPlanBunkatu, MentHikiOyaSeibanKoFMRP: MentHikiOyaSeibanKoFMRP);
                        }
                    }
				}
                // For a modified KBan 0 seiban record whose Bumo changed and that has allocation
                // rows with DOFUKUSUU 4 or 5, allocations in NextBumoSet get a new BUMO, HOKAN and
                // NEXTBUMO. Each updated row is reread for WriteATrn, and a message goes to
                // Err.Pool when the update affected no row.
                if (!DoSeibanHiki && Mode == TDMode.Modi && OrgRc.DoSeiban.In(AppGlobals.bs_SeibanSet) && OrgRc.Seiban.isNotNull() &&
                    OrgRc.Bumo != NewRc.Bumo && NewRc.KBan == 0 && this.Db.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " +
                        this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and DOFUKUSUU in (4,5)") > 0) {
					HikiTable Hiki = new HikiTable();
                    if (Hiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, ""))) {
						do {
                            if (OrgRc.Bumo != NewRc.Bumo && Hiki.DoMultiplicity.In(AppGlobals.NextBumoSet)) {
								string Bumo1, Hokan1;
								this.Db.GetHikiBumoHokan(Hiki.Code, Hiki.DoMultiplicity, NewRc.Bumo, out Bumo1, out Hokan1);
								int Hikia = this.Db.ExeSQL("update " + AppStartup.HikiTbl + " set BUMO=" + this.Db.MojiIns(Bumo1) + ",HOKAN=" + this.Db.MojiIns(Hokan1) + ",NEXTBUMO=" + this.Db.MojiIns(NewRc.Bumo) + this.Db.SetInputDate(false) + " where HID=" + Hiki.HID.ToString());
								HikiTable h4 = new HikiTable();
								if (h4.GetSQL("select * from " + AppStartup.HikiTbl +
									" where HID= " + Hiki.HID.ToString())) {
									h4.WriteATrn(AppStartup.HikiTbl, TDMode.Modi);
								}
								if (Hikia <= 0) AppStartup.Err.Pool(MessageTranslator.TransMsg(12463));
							}
						} while (Hiki.Next());
					}
				}
			}
			// The H reset is repeated after all earlier steps under the same config rules. This
			// pass changes only NewRc.PSumi, not DDate and not the Db row.
			if (Mode != TDMode.New && NewRc.PSumi.In(AppGlobals.cPSumiSet)) {
 				if (OrgRc.Vendor == NewRc.Vendor && config.MakeMentSlipDenp || OrgRc.Vendor != NewRc.Vendor && config.MakeNewVendorSlipDenp) {
					if (OrgRc.Code != NewRc.Code || OrgRc.Bumo != NewRc.Bumo || OrgRc.Vendor != NewRc.Vendor ||
						OrgRc.WCode != NewRc.WCode || OrgRc.NextBumo != NewRc.NextBumo || OrgRc.TJitu != NewRc.TJitu ||
						OrgRc.PDate != NewRc.PDate || OrgRc.NDate != NewRc.NDate || OrgRc.JCode != NewRc.JCode ||
						OrgRc.KVol != NewRc.KVol || OrgRc.Hand != NewRc.Hand || OrgRc.PEda != NewRc.PEda ||
						OrgRc.Hokan != NewRc.Hokan || OrgRc.Price != NewRc.Price || OrgRc.STime != NewRc.STime ||
						OrgRc.DTime != NewRc.DTime) {
						NewRc.PSumi = "H";
					}
				}
			}
			// For vendors where IsNoPrintVendor holds and no DDate is set yet, the slip becomes P
			// with today's date and WVol=KVol, on NewRc and on the Db row.
			if (this.Db.IsNoPrintVendor(NewRc.Vendor, NewRc.Bumo, NewRc.DoFukusuu) && NewRc.DDate.isNull()) {
				NewRc.PSumi = "P";
				NewRc.DDate = AppGlobals.Today19S;
				NewRc.WVol = NewRc.KVol;
				if (!Db.isNull()) {
					Db.PSumi = "P";
					Db.DDate = AppGlobals.Today19S;
					Db.WeightVolume = NewRc.KVol;
				}
			}
			if (NewRc.DoSeiban.NotIn(AppGlobals.bs_SeibanSet) || (FromPlanBunkatu && AddHikiForPlanBunkatu) || FromPDelvForMakeSlip) {
				// New allocations are made only for a new record or one whose original KVol was
				// zero. The MakeHiki gate here excludes 0 and 1, whereas the MentHikiBySlip gate
				// above excludes 0 and 2.
				if (AppGlobals.ReadingRece || !AppGlobals.TextReadWrite || !config.MakeHiki.In(0, 1)) {

                    if (!(FromPlanBunkatu && !AddHikiForPlanBunkatu)) {
                        if (Mode == TDMode.New || OrgRc.KVol == 0) {

                            // MinKBan stays -1 unless KoutHiki is 1 and a JCode is set. Example:
                            // if GetMinKBan returns 2 and NewRc.KBan is 1, allocations with
                            // PICKVOL 0 are deleted and MakeNewHiki runs again.
                            int MinKBan = -1;
                            if (ItemRc.KoutHiki == 1 && NewRc.JCode.isNotNull()) {
                                MinKBan = this.Db.GetMinKBan(NewRc.POrder, NewRc.PEda, "", true);
                            }
                            if (NewRc.KBan == 0 || MinKBan > NewRc.KBan) {
                                if (MinKBan > NewRc.KBan) {
                                    this.Db.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + this.Db.MakePOrderEStr(NewRc.POrder, NewRc.PEda, "") + " and PICKVOL=0");
                                }
                                MakeNewHiki(NewRc, ItemRc, NewRc.Note, "", ref resultStr,
                                4, false,
                                false,
                                0,
                                true,
                                LockForModHiki, null, 0);
                            }
                        }
                    }
                }
			}
			// SlipData is written only after all dependent changes. A new record is inserted
			// together with any user fields from the Db row; an existing one goes through Put and
			// then Post.
			if (SlipData != null) {

				if ((Mode == TDMode.New)) {

					if (!Db.isNull()) {
						SlipData.MakeUserFldList(Db);
					}
					SlipData.Insert(NewRc, TDMode.New, true, AppGlobals.TextReadWrite, false);
					// With the Rireki option, JizenHikiateMakeSlip and DoRirekiOya 2, a new
					// StockAllocator runs GenryouHikiate after the insert.
					if (AppStartup.Opt.Rireki && config.JizenHikiateMakeSlip &&
								NewRc.DoRirekiOya == 2) {
						StockAllocator h2 = new StockAllocator(config);
						h2.GenryouHikiate();
					}
				}
				else {
					SlipData.Put(NewRc);
					SlipData.Post(true, AppGlobals.TextReadWrite, true);
				}
			}
			OrgDb.Free();
			AppStartup.Err.Return();
			// With the SCM option and MentHost Yes, the slip is sent when GetIsSCM returns true
			// for the new and original vendor. hostSender is created on first use and then kept.
			if (AppStartup.Opt.SCM && MentHost == TMentHost.Yes && this.Db.GetIsSCM(NewRc.Vendor, OrgRc.Vendor)) {
				if (hostSender.isNull())
					hostSender = new OrderDataExchange(TMailServerInfo.Host, config);
				hostSender.SlipToHost(NewRc, OrgRc.Vendor, true, "");

			}

			return ResetKout; //資材伝票に基づく確定支援部確定の変更、キャンセルがあったか否かのフラグ
		}

		public void MentPSumi(ref SlipTable OrgData, ref TSlipRc NewRc, bool mentorg = false) {
		}

		///<summary>伝票納期変更したときにセットするだけ 
		///</summary>
		public void MentPSumi(TSlipRc OrgRc, ref TSlipRc NewRc)
		{
			// Nothing changes unless the original PSumi is in cPSumiSet. Each change of KVol,
			// NDate or Price appends a note with the old value to SysNote, after cutting SysNote
			// so the result fits within cSysNoteMax.
			if (!OrgRc.PSumi.In(AppGlobals.cPSumiSet))
				return;
			if (OrgRc.KVol != NewRc.KVol)
			{
				// A KVol or NDate change resets PSumi to H and clears DDate only when
				// config.MakeChouseiDenp is set; a Price change always does.
				if (config.MakeChouseiDenp)
				{
					NewRc.PSumi = "H";
					NewRc.DDate = "";
				}
				NewRc.SysNote = NewRc.SysNote.CutStr(AppGlobals.cSysNoteMax - (MessageTranslator.TransMsg(36653) + OrgRc.KVol.ToString() + ")").Length, "") + (MessageTranslator.TransMsg(36653) + OrgRc.KVol.ToString() + ")");
			}
			if (OrgRc.NDate != NewRc.NDate)
			{
				if (config.MakeChouseiDenp)
				{
					NewRc.PSumi = "H";
					NewRc.DDate = "";
				}
				NewRc.SysNote = NewRc.SysNote.CutStr(AppGlobals.cSysNoteMax - (MessageTranslator.TransMsg(36654) + Calendar.ShowDateFormat(OrgRc.NDate) + ")").Length, "") + (MessageTranslator.TransMsg(36654) + Calendar.ShowDateFormat(OrgRc.NDate) + ")");
			}
			if (OrgRc.Price != NewRc.Price)
			{
				NewRc.PSumi = "H";
				NewRc.DDate = "";
				NewRc.SysNote = NewRc.SysNote.CutStr(AppGlobals.cSysNoteMax - (MessageTranslator.TransMsg(36655) + OrgRc.Price.ToString() + ")").Length, "") + (MessageTranslator.TransMsg(36655) + OrgRc.Price.ToString() + ")");
			}

			// The no-print vendor check comes last, so it overrides any H set above with P and
			// today's date, and sets WVol to KVol.
			if (Db.IsNoPrintVendor(NewRc.Vendor, NewRc.Bumo, NewRc.DoFukusuu))
			{
				NewRc.PSumi = "P";
				NewRc.DDate = AppGlobals.Today19S;
				NewRc.WVol = NewRc.KVol;
			}
		}
	}
}
