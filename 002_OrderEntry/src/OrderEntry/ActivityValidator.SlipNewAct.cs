/*
 * Records an actual-quantity entry against a slip and keeps the linked quantity tables in step
 * with it. NewAct runs item, stock, price and process checks, inserts the record in New and
 * MinusJitu modes, and then updates the slip's TJITU, KVOL0 and HVOL columns. For seiban records
 * it also shifts HVOL and KVOL between LnkPTbl, HikiTbl and SeibTbl rows. The release helpers take
 * volume off rows and park it on "Mihikiate" rows or on new HikiTbl rows with the seiban cleared,
 * and the SaiHikiate helpers pull it back. Most loops walk a query result with do/while and stop
 * once the remaining volume is at or below Options.Gosa or the rows run out.
 */
using System;
using AlneNix;

namespace OrderEntry
{
	public partial class ActivityValidator
	{
		#region Methods
		/// <summary>
		/// Shows the source record on the form only when the flag is set and Frm is an InputForm; a
		/// null or any other form is ignored. NewAct calls this right after DoHikiotosi, whether or
		/// not that call succeeded.
		/// </summary>
		public void DoHikiotosi_AtoShori(string dHikiOrder,int dEda,int dBun,string dWCode,int dKBan,string dAKubu,int dDoSeiban,int dDoRirekiOya,object Frm,bool dNeedShowHiki)
		{
			if (dNeedShowHiki)
			{
				if (Frm != null)
				{
					if (Frm is InputForm)
					{
						(((InputForm)(Frm))).ShowHikiMoto(dHikiOrder, dEda, dBun, dWCode, dKBan, dAKubu, dDoSeiban, dDoRirekiOya, true);
					}
				}
			}
		}
		/// <summary>
		/// Takes KVOL back from HikiTbl rows keyed to this record's order and copies each released
		/// amount onto a new row with the seiban cleared.
		/// </summary>
		public void HikiSeibanKaijyo(decimal dNeedKaijyoVol,SlipTable dPData,TSActRc dSActRc)
		{
			decimal JituKane;
			decimal Mikeshi;
			// For DoSeiban 4, only the KVOL above the slip's reduced HVOL is released. Example:
			// HVolume 100, need 30 and KVOL sum 80 give 70 < 80, so 10 is released; with a sum of
			// 60, nothing is released.
			if (dSActRc.DoSeiban == 4)
			{
				JituKane = Database.GetDcm("Select Sum(KVOL) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEBCodeStr(dPData.POrder, dPData.ProcessBranch, 0, dPData.Code, ""));
				if (dPData.HVolume - dNeedKaijyoVol < JituKane)
				{
					dNeedKaijyoVol = JituKane - (dPData.HVolume - dNeedKaijyoVol);
				}
				else
				{
					return;
				}
			}
			HikiTable H = new HikiTable();
			// SORTNUM gives the slip's own Seiban/BEda rows 2 and sorts them last, so other rows
			// are drained first. Only rows with KVOL above zero and PICKVOL zero are read.
			if (H.GetSQL("Select h.*,(case when SEIBAN=" + Database.MojiIns(dPData.Seiban) + " and BEDA=" + Helper.ConvS(dPData.BEda, false) + " then 2 else 1 END) as SORTNUM from " + AppStartup.HikiTbl + " h where h.CODE=" + Database.MojiIns(dSActRc.Code) + " and h.IPORDER=" + Database.MojiIns(dSActRc.POrder) + " and h.IEDA=" + Helper.ConvS(dSActRc.PEda, false) + " and h.KVOL>0 and h.PICKVOL=0 order by SORTNUM"))
			{
				do
				{
					// A row gives up at most the smaller of its KeyVolume minus ActualQuantity and
					// what is still needed.
					Mikeshi = Helper.Small(H.KeyVolume - H.ActualQuantity, dNeedKaijyoVol);
					dNeedKaijyoVol -= Mikeshi;
					H.KeyVolume -= Mikeshi;
					H.Post(true, false, true);
					// The record copy is taken after the post and before any delete, so the new
					// row below starts from this row's values.
					THikiRc rHik = H.All;
					// With PSumi "Q", an emptied row is deleted instead of being kept at zero.
					if (H.KeyVolume == 0 && dPData.PSumi == "Q")
					{
						H.Delete(true, false, true);
					}
					// The new row carries only the released amount, with zero TJitu, no seiban and
					// a fresh HID from the table's maximum.
					rHik.KVol = Mikeshi;
					rHik.TJitu = 0;
					rHik.ClearSeib();
					rHik.HID = CommonHelpers.GetMaxID(AppStartup.HikiTbl);
					var BeJ = new HikiTable();
					Database.AddHiki(BeJ, ref rHik, false, false, false);
				} 	while (!(dNeedKaijyoVol <= Options.Gosa || !H.Next()));
			}
		}
		/// <summary>
		/// Lowers SeibTbl HVOL for the slip's order when DoSeiban is 4, using the same excess rule
		/// as HikiSeibanKaijyo: nothing happens unless the reduced HVolume falls below the KVOL
		/// sum.
		/// </summary>
		public void s_Seiban_XSeibKaijyo(decimal dNeedKaijyoVol,SlipTable dPData,TSActRc dSActRc)
		{
			if (dSActRc.DoSeiban == 4)
			{
				decimal JituKane = Database.GetDcm("Select Sum(KVOL) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEBCodeStr(dPData.POrder, dPData.ProcessBranch, 0, dPData.Code, ""));
				if (dPData.HVolume - dNeedKaijyoVol < JituKane)
				{
					decimal Mikeshi = JituKane - (dPData.HVolume - dNeedKaijyoVol);
					SeibanTable S = new SeibanTable();
					// Joins SeibTbl to the LnkPTbl rows of this order and branch, with the slip's
					// own Seiban/BEda sorted last.
					if (S.GetSQL("Select s.*,p.PORDER,p.PEDA,p.HVOL as PHVOL\r\n,(case when p.SEIBAN=" + Database.MojiIns(dPData.Seiban) + " and p.BEDA=" + Helper.ConvS(dPData.BEda, false) + " then 2 else 1 END) as SORTNUM\r\nfrom " + AppStartup.LnkPTbl + " p," + AppStartup.SeibTbl + " s\r\nwhere s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA and p.PORDER=" + Database.MojiIns(dPData.POrder) + " and p.PEDA=" + dPData.ProcessBranch + "\r\norder by SORTNUM"))
					{
						do
						{
							decimal SumHV = S.GetDcm("PHVOL");
							decimal DelV = Helper.Small(SumHV, S.HVolume);
							// Each row gives the smallest of its link HVOL (PHVOL), its own HVOL
							// and the amount still to release.
							decimal Del = Helper.Small(DelV, Mikeshi);
							S.HVolume -= Del;
							Mikeshi -= Del;
							S.Update(false, "", false, true);
						} 	while (!(Mikeshi <= Options.Gosa || !S.Next()));
					}
				}
			}
		}
		/// <summary>
		/// Releases link volume in two stages. SeibTbl goes first through s_Seiban_XSeibKaijyo.
		/// Then the LnkPTbl rows are drained, and each released amount is parked under key
		/// "Mihikiate" with PEDA 0 and the same Seiban/BEda.
		/// </summary>
		public void ReleaseLinkedPlanSerial(decimal dNeedKaijyoVol,SlipTable dPData,TSActRc dSActRc)
		{
			s_Seiban_XSeibKaijyo(dNeedKaijyoVol, dPData, dSActRc);
			PurchaseLinkLedger PH = new PurchaseLinkLedger();
			// The own Seiban/BEda rows sort last, and SEIBAN and BEDA then fix the order among the
			// rest.
			if (PH.GetSQL("Select p.*,(case when SEIBAN=" + Database.MojiIns(dPData.Seiban) + " and BEDA=" + Helper.ConvS(dPData.BEda, false) + " then 2 else 1 END) as SORTNUM  from " + AppStartup.LnkPTbl + " p where p.PORDER=" + Database.MojiIns(dSActRc.POrder) + " and p.PEDA=" + Helper.ConvS(dSActRc.PEda, false) + " order by SORTNUM,SEIBAN,BEDA"))
			{
				do
				{
					decimal hVol = Helper.Small(PH.HVolume, dNeedKaijyoVol);
					dNeedKaijyoVol -= hVol;
					PH.HVolume -= hVol;
					PH.Post(true, false, true);
					// The copy is taken before a possible delete so that it still holds this row's
					// Seiban and BEda for the parked row.
					LinkPRecord rPH = PH.All;
					if (PH.HVolume == 0 && dPData.PSumi == "Q")
					{
						PH.Delete(true, false, true);
					}
					rPH.HVol = hVol;
					rPH.POrder = "Mihikiate";
					rPH.PEda = 0;
					var PH_N = new PurchaseLinkLedger();
					// Adds to an existing parked row for this Seiban/BEda, or inserts the copy as
					// a new parked row.
					if (PH_N.GetSQL("Select * from " + AppStartup.LnkPTbl + " where PORDER=" + Database.MojiIns(rPH.POrder) + " and PEDA=" + Helper.ConvS(rPH.PEda, false) + " and SEIBAN=" + Database.MojiIns(rPH.Seiban) + " and BEDA=" + Helper.ConvS(rPH.BEda, false)))
					{
						PH_N.HVolume += rPH.HVol;
						PH_N.Post(true, false, true);
					}
					else
					{
						PH_N.Insert(rPH);
					}
				} 	while (!(dNeedKaijyoVol <= Options.Gosa || !PH.Next()));
			}
		}
		/// <summary>
		/// Reverses HikiSeibanKaijyo by moving KVOL from HikiTbl rows that have no IPORDER onto
		/// this record's rows. The amount moved is reported in SaiHikiateVol.
		/// </summary>
		public void HikiSeibanSaiHikiate(decimal dCanSaiHikiateVol,SlipTable dPData,TSActRc dSActRc,out decimal SaiHikiateVol)
		{
			SaiHikiateVol = 0;
			decimal PMH;
			// For DoSeiban 4, the request is capped to the gap between the link HVOL sum and the
			// KVOL sum. Example: 50 and 45 with 10 requested give 5. A gap at or below
			// Options.Gosa returns with SaiHikiateVol 0.
			if (dSActRc.DoSeiban == 4)
			{
				PMH = Database.GetDcm("Select Sum(HVOL) from " + AppStartup.LnkPTbl + " where PORDER=" + Database.MojiIns(dPData.POrder) + " and PEDA=" + Helper.ConvS(dPData.ProcessBranch, false));
				decimal JituKane = Database.GetDcm("Select Sum(KVOL) from " + AppStartup.HikiTbl + " where IPORDER=" + Database.MojiIns(dPData.POrder) + " and IEDA=" + Helper.ConvS(dPData.ProcessBranch, false));
				decimal Aki = 0;
				if (PMH - JituKane > Options.Gosa)
				{
					Aki = PMH - JituKane;
				}
				dCanSaiHikiateVol = Helper.Small(Aki, dCanSaiHikiateVol);
				if (dCanSaiHikiateVol <= Options.Gosa)
				{
					return;
				}
			}
			HikiTable H = new HikiTable();
			if (H.GetSQL("Select * from " + AppStartup.HikiTbl + " where CODE=" + Database.MojiIns(dSActRc.Code) + " and IPORDER=" + Database.MojiIns(dSActRc.POrder) + " and IEDA=" + Helper.ConvS(dSActRc.PEda, false) + " and IBUN=0 and PICKVOL=0"))
			{
				do
				{
					THikiRc rH = H.All;
					var H_M = new HikiTable();
					// Sources are rows with the same code and PORDER/PEDA, a null IPORDER, IEDA 0
					// and PICKVOL 0.
					if (H_M.GetSQL("Select * from " + AppStartup.HikiTbl + " where CODE=" + Database.MojiIns(dSActRc.Code) + " and PORDER=" + Database.MojiIns(rH.POrder) + " and PEDA=" + Helper.ConvI(rH.PEda) + " and " + Database.IsNull("IPORDER", false) + " and IEDA=0 and PICKVOL=0"))
					{
						do
						{
							// A source row larger than the remainder is reduced and kept.
							// Otherwise the row is drained, deleted, and the loop moves on to the
							// next source.
							if (H_M.KeyVolume > dCanSaiHikiateVol)
							{
								H.KeyVolume += dCanSaiHikiateVol;
								H_M.KeyVolume -= dCanSaiHikiateVol;
								H_M.Post(true, false, true);
								SaiHikiateVol += dCanSaiHikiateVol;
								dCanSaiHikiateVol = 0;
							}
							else
							{
								H.KeyVolume += H_M.KeyVolume;
								dCanSaiHikiateVol -= H_M.KeyVolume;
								SaiHikiateVol += H_M.KeyVolume;
								H_M.Delete(true, false, true);
							}
						} 	while (!(dCanSaiHikiateVol <= Options.Gosa || !H_M.Next()));
						// The target row is posted once, after its sources are processed. It is
						// left unposted if no source rows exist.
						H.Post(true, false, true);
					}
				} 	while (!(dCanSaiHikiateVol <= Options.Gosa || !H.Next()));
			}
			// For DoSeiban 4, the moved amount goes back onto SeibTbl HVOL, this time with the own
			// Seiban/BEda first. Each row takes at most the smaller of PHVOL and its free room,
			// KeyVolume minus HVolume.
			if (dSActRc.DoSeiban == 4 && SaiHikiateVol > Options.Gosa)
			{
				decimal Nokori = SaiHikiateVol;
				SeibanTable S = new SeibanTable();
				if (S.GetSQL("Select s.*,p.PORDER,p.PEDA,p.HVOL as PHVOL\r\n,(case when p.SEIBAN=" + Database.MojiIns(dPData.Seiban) + " and p.BEDA=" + Helper.ConvS(dPData.BEda, false) + " then 1 else 2 END) as SORTNUM\r\nfrom " + AppStartup.LnkPTbl + " p," + AppStartup.SeibTbl + " s\r\nwhere s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA and p.PORDER=" + Database.MojiIns(dPData.POrder) + " and p.PEDA=" + dPData.ProcessBranch + "\r\norder by SORTNUM"))
				{
					do
					{
						decimal SumHV = S.GetDcm("PHVOL");
						decimal HnkV = Helper.Small(SumHV, S.KeyVolume - S.HVolume);
						decimal Del = Helper.Small(HnkV, Nokori);
						S.HVolume += Del;
						Nokori -= Del;
						S.Update(false, "", false, true);
					} 	while (!(Nokori <= Options.Gosa || !S.Next()));
				}
				// Reset so that a caller adding SaiHikiateVol to the slip's HVOL adds nothing in
				// this case, because the volume was booked on SeibTbl instead.
				SaiHikiateVol = 0;
			}
		}
		/// <summary>
		/// Reverses the parking in ReleaseLinkedPlanSerial. For each LnkPTbl row of the order, HVOL
		/// is pulled back from "Mihikiate" rows with the same Seiban/BEda and any PEDA. This method
		/// makes no DoSeiban check.
		/// </summary>
		public void LnkPSeibanSaiHikiate(decimal dCanSaiHikiateVol,SlipTable dPData,TSActRc dSActRc,out decimal SaiHikiateVol)
		{
			SaiHikiateVol = 0;
			PurchaseLinkLedger PH = new PurchaseLinkLedger();
			if (PH.GetSQL("Select * from " + AppStartup.LnkPTbl + " where PORDER=" + Database.MojiIns(dSActRc.POrder) + " and PEDA=" + Helper.ConvS(dSActRc.PEda, false)))
			{
				do
				{
					LinkPRecord rPH = PH.All;
					var PH_M = new PurchaseLinkLedger();
					if (PH_M.GetSQL("Select * from " + AppStartup.LnkPTbl + " where PORDER=" + Database.MojiIns("Mihikiate") + " and SEIBAN=" + Database.MojiIns(rPH.Seiban) + " and BEDA=" + Helper.ConvI(rPH.BEda)))
					{
						do
						{
							// Same take-or-drain rule as HikiSeibanSaiHikiate: a larger parked row
							// is reduced and kept, and a smaller one is emptied into PH and
							// deleted.
							if (PH_M.HVolume > dCanSaiHikiateVol)
							{
								PH.HVolume += dCanSaiHikiateVol;
								PH_M.HVolume -= dCanSaiHikiateVol;
								PH_M.Post(true, false, true);
								SaiHikiateVol += dCanSaiHikiateVol;
								dCanSaiHikiateVol = 0;
							}
							else
							{
								PH.HVolume += PH_M.HVolume;
								dCanSaiHikiateVol -= PH_M.HVolume;
								SaiHikiateVol += PH_M.HVolume;
								PH_M.Delete(true, false, true);
							}
						} 	while (!(dCanSaiHikiateVol <= Options.Gosa || !PH_M.Next()));
						PH.Post(true, false, true);
					}
				} 	while (!(dCanSaiHikiateVol <= Options.Gosa || !PH.Next()));
			}
		}
		/// <summary>
		/// Books quantity from AKubu "N" entries onto SeibTbl HVOL through this record's LnkPTbl
		/// rows. DelMode runs the same walk backwards and subtracts.
		/// </summary>
		public void MentSeibHVolOnAKubuN(SlipTable PData,TSActRc SActRc,decimal NeedMentHVol,bool DelMode=false)
		{
			if ((TextExtensions.In(SActRc.DoSeiban, AppGlobals.fbs_SeibanSet)))
			{
				string FeDesc;
				int FeSign = 1;
				// DelMode walks SEIBAN/BEDA in descending order and applies a negative sign,
				// undoing rows in the reverse of the normal order.
				if (DelMode)
				{
					FeDesc = " Order by SEIBAN desc,BEDA desc";
					FeSign = -1;
				}
				else
				{
					FeDesc = " Order by SEIBAN,BEDA";
				}
				// A need of zero or less does nothing, and that includes skipping the SActTbl
				// update.
				if (NeedMentHVol > 0)
				{
					if (!DelMode)
					{
						// Normal mode first stores the need as this record's HVOL.
						Database.ExeSQL("Update " + AppStartup.SActTbl + " set HVOL=" + Database.KakkoF(NeedMentHVol) + Database.SetInputDate(false) + " where " + Database.MakePOrderEKBStr(SActRc.POrder, SActRc.PEda, SActRc.KBan, SActRc.Bun, ""));
					}
					PurchaseLinkLedger PH = new PurchaseLinkLedger();
					SalesLinkLedger SB = new SalesLinkLedger();
					SeibanTable S = new SeibanTable();
					if (PH.GetSQL("Select * from " + AppStartup.LnkPTbl + " where PORDER=" + Database.MojiIns(SActRc.POrder) + " and PEDA=" + Helper.ConvS(SActRc.PEda, false) + FeDesc))
					{
						do
						{
							if (S.GetSQL("Select * from " + AppStartup.SeibTbl + " where SEIBAN=" + Database.MojiIns(PH.Seiban) + " and BEDA=" + Helper.ConvI(PH.BEda)))
							{
								decimal MentVol;
								if (DelMode)
								{
									// DelMode can take back only what SeibTbl holds beyond the
									// HVOL already linked in LnkSTbl for that seiban.
									decimal TmpPkV = Database.GetDcm("Select Sum(HVOL) from " + AppStartup.LnkSTbl + " where SEIBAN=" + Database.MojiIns(PH.Seiban) + " and BEDA=" + Helper.ConvS(PH.BEda, false));
									MentVol = Helper.Small(PH.HVolume, S.HVolume - TmpPkV);
								}
								else
								{
									// Normal mode fills up to the seiban row's free room, limited
									// by the link row's HVOL.
									MentVol = Helper.Small(PH.HVolume, S.KeyVolume - S.HVolume);
								}
								if (MentVol > 0)
								{
									MentVol = Helper.Small(MentVol, NeedMentHVol);
									S.HVolume += FeSign * MentVol;
									S.Post(true, false, true);
									NeedMentHVol -= MentVol;
								}
							}
						} 	while (PH.Next() && !(NeedMentHVol <= 0));
					}
					// Any need left in normal mode means the seiban rows had no room for it. The
					// message shows Jitu minus that remainder.
					if (!DelMode && NeedMentHVol > 0)
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(42555) + "\r\n" + MessageTranslator.TransMsg(42556) + "\r\n" + MessageTranslator.TransMsg(41915) + Helper.ConvS(SActRc.Jitu - NeedMentHVol, false));
					}
				}
			}
		}
		/// <summary>
		/// Returns true only after every step passes. Each failing check returns false at the point
		/// where it fails.
		/// </summary>
		public bool NewAct(SlipTable PData,TSActRc Nrc,DataRowEditor Dst,TDMode DMode,bool DoHikiBtnClick)
		{
			bool NewAct;
			int KigenKubu = 0;
			string FeDesc;
			string RinVal = "";
			int Seibhku;
			decimal Furyou;
			DataRowEditor UAct;
			string MinGdate;
			NewAct = false;
			string AKubu = Helper.GetAKubu(Nrc.AKubu, Nrc.AKubu2);
			if (!HaikiKubuCheck(Dst, AKubu))
			{
				return NewAct;
			}
			// In Modi, the entry's Jitu is taken out of ActualQuantity first, so the later test on
			// ActualQuantity + Nrc.Jitu does not count it twice.
			if (DMode == TDMode.Modi)
			{
				if ((TextExtensions.In(Helper.Character(AKubu), AppGlobals.SeikiHaneiSet)))
				{
					PData.ActualQuantity -= Nrc.Jitu;
				}
			}
			// Item data is reloaded only when the entry's code differs from the cached one.
			if (Actions.UAct_ItemData.Code != Nrc.Code)
			{
				Actions.UAct_ItemData.FindCodeBumoH(Nrc.Code, Nrc.Bumo, true);
			}
			// KigenKubu stays 0 unless Rireki is on and DoRirekiOya is 1 or 2. When it stays 0,
			// the GDATE step below is skipped.
			if (AppStartup.Opt.Rireki && TextExtensions.In(Nrc.DoRirekiOya, 1, 2))
			{
				KigenKubu = Actions.UAct_ItemData.KigenKubu;
			}
			Seibhku = Actions.UAct_ItemData.ProductionClass;
			Furyou = Actions.UAct_ItemData.Furyou;
			// MinasiZaik is kept only when the item's MinasiKubu is 3, 4, 5 or 6.
			if (Nrc.MinasiZaik != 0 && !TextExtensions.In(Actions.UAct_ItemData.MinasiKubu, 3, 4, 5, 6))
			{
				Nrc.MinasiZaik = 0;
			}
			if (TextExtensions.isNullBumo(OrgRc.Hokan) && TextExtensions.isNotNullBumo(MotoRc.Hokan))
			{
				OrgRc.Hokan = MotoRc.Hokan;
			}
			// A false stock check ends the method before anything is inserted.
			if (!Actions.ZaikMent_New(ref Nrc, 1, Footer, true, IkkatuBtnClick, TextExtensions.isNotNull(PData.JCode) && Options.KouteiType == 1, true, OrgRc, Nrc, DMode))
			{
				return NewAct;
			}
			int Fukusuu = PData.DoMultiplicity;
			Actions.CalcTankaMent(Nrc, MotoRc, Actions.UAct_ItemData.Vendor, Database.GetGku(Nrc.Vendor, true), Fukusuu, 1, Footer, IkkatuBtnClick, 0, DMode);
			Actions.KouteiJikaMent(Nrc, JikaMentRc, true, DMode);
			bool NeedHikiotosi;
			if (AppStartup.Opt.Seiban && IkkatuBtnClick)
			{
				NeedHikiotosi = true;
			}
			else
			{
				NeedHikiotosi = true;
			}
			bool NG;
			if (NeedHikiotosi)
			{
				// The button path uses the form's Hiki* key. Otherwise the entry's own key is
				// used, with flags taken from AKubu and GenrTourokuBtnClick.
				if (DoHikiBtnClick)
				{
					NG = !Actions.DoHikiotosi(Footer, HikiOrder, HikiEda, HikiBun, HikiWCode, parentForm, true, IkkatuBtnClick, false, false, OrgRc, Nrc, DMode);
					DoHikiotosi_AtoShori(HikiOrder, HikiEda, HikiBun, HikiWCode, HikiKBan, HikiAKubu, Nrc.DoSeiban, Nrc.DoRirekiOya, parentForm, Actions.NeedShowHiki_on_DoHikiotosi);
				}
				else
				{
					NG = !Actions.DoHikiotosi(Footer, Nrc.POrder, Nrc.PEda, Nrc.Bun, Nrc.WCode, parentForm, true, IkkatuBtnClick, Nrc.AKubu != "A", GenrTourokuBtnClick, OrgRc, Nrc, DMode);
					DoHikiotosi_AtoShori(Nrc.POrder, Nrc.PEda, Nrc.Bun, Nrc.WCode, Nrc.KBan, Nrc.AKubu, Nrc.DoSeiban, Nrc.DoRirekiOya, parentForm, Actions.NeedShowHiki_on_DoHikiotosi);
				}
				if (NG)
				{
					NewAct = false;
					return NewAct;
				}
			}
			// Finds the earliest GDATE among the SActTbl and PActTbl rows that HActTbl links,
			// through IPORDER/IEDA/IBUN, to this entry's key and AKubu.
			if (KigenKubu == 3)
			{
				FeDesc = "Select Min(s.GDATE) from (select GDATE,PORDER,PEDA,BUN from " + AppStartup.SActTbl + " union all select GDATE,PORDER,PEDA,BUN from " + AppStartup.PActTbl + ") s,";
				FeDesc += AppStartup.HActTbl + " h where h.PORDER=" + Database.MojiIns(Nrc.POrder) + " and h.PEDA=" + Nrc.PEda + " and h.BUN=" + Nrc.Bun + " and h.AKUBU=" + Database.MojiIns(Nrc.AKubu) + " and " + Database.IsNotNull("h.IPORDER", false) + " and h.IPORDER=s.PORDER and h.IEDA=s.PEDA and h.IBUN=s.BUN and " + Database.IsNotNull("s.GDATE", false);
				MinGdate = Database.GetStr(FeDesc);
				if (TextExtensions.isNotNull(MinGdate))
				{
					// The dates are compared as strings. Modi rewrites the stored record unless
					// DoKigenFixedOnModi is set. New and MinusJitu change Nrc instead, before the
					// insert below, so the inserted record carries the earlier date.
					if ((string.Compare(MinGdate, Nrc.GDate) < 0))
					{
						if (DMode == TDMode.Modi)
						{
							if (!Options.DoKigenFixedOnModi)
							{
								Database.ExeSQL("update " + AppStartup.SActTbl + " set GDATE=" + Database.MojiIns(MinGdate) + " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda + " and KBAN=" + Nrc.KBan + " and BUN=" + Nrc.Bun);
							}
						}
						else if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
						{
							Nrc.GDate = MinGdate;
						}
					}
				}
			}
			// MinusJitu records the source record's order, branch and BUN in SysNote.
			if (DMode == TDMode.MinusJitu)
			{
				Nrc.SysNote = Helper.BetweenAddStr("\r\n", Nrc.SysNote, MessageTranslator.TransMsg(41230) + AkaMotoRc.POrder + " " + MessageTranslator.TransMsg(56) + Helper.ConvS(AkaMotoRc.PEda, false) + " " + MessageTranslator.TransMsg(8773) + Helper.ConvS(AkaMotoRc.Bun, false));
			}
			if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
			{
				// The entry is inserted and then read back by its key to confirm it. Either
				// failure reports through Err.Exit and returns false.
				UAct = new ActTable2();
				UAct.Open();
				Dst.CancelEdit(false);
				if (TextExtensions.isNotNull(Dst))
				{
					UAct.MakeUserFldList(Dst);
				}
				if (!((ActTable2)UAct).Insert(Nrc, DMode, true, true, false))
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(12434) + "\r\n" + MessageTranslator.TransMsg(12398) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda + MessageTranslator.TransMsg(29915) + Nrc.KBan + MessageTranslator.TransMsg(3) + Nrc.Bun);
					NewAct = false;
					return NewAct;
				}
				if (!UAct.FindPOrderEdaKBanBun(Nrc.POrder, Nrc.PEda, Nrc.KBan, Nrc.Bun))
				{
					AppStartup.Err.Exit(MessageTranslator.TransMsg(12435) + "\r\n" + MessageTranslator.TransMsg(12398) + "\r\n" + MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda + MessageTranslator.TransMsg(3) + Nrc.Bun);
					NewAct = false;
					return NewAct;
				}
				UAct.Free();
			}
			string AJitu;
			// For reversal entries (MinusJitu, or Modi with a source order), the source record's
			// TUVOL is lowered by Jitu0. This happens only for KBan 0 with DoRirekiKo 1 or a
			// seiban entry.
			if (DMode == TDMode.MinusJitu || (DMode == TDMode.Modi && TextExtensions.isNotNull(AkaMotoRc.POrder)))
			{
				if (Nrc.KBan == 0)
				{
					if ((Nrc.DoRirekiKo == 1 || TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet)))
					{
						Database.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Helper.ConvD(-Nrc.Jitu0) + Database.SetInputDate(false) + " where " + Database.MakePOrderEKBStr(AkaMotoRc.POrder, AkaMotoRc.PEda, AkaMotoRc.KBan, AkaMotoRc.Bun, ""));
					}
				}
			}
			if (Nrc.AKubu != "A")
			{
				// FeDesc is reused here as the WHERE clause for the slip updates.
				FeDesc = " where PORDER=" + Database.MojiIns(Nrc.POrder) + " and PEDA=" + Nrc.PEda + " and KBAN=" + Nrc.KBan;
				if ((TextExtensions.In(Helper.Character(AKubu), AppGlobals.SeikiHaneiSet)))
				{
					// With KouteiType 3 and a JCode, when this entry completes KBan 0 within
					// Options.Gosa, the order's KBAN>0 slip rows are deleted.
					if (Options.KouteiType == 3 && TextExtensions.isNotNull(PData.JCode) && Nrc.KBan == 0 && System.Math.Abs(PData.KeyVolume - (PData.ActualQuantity + Nrc.Jitu)) < Options.Gosa)
					{
						Database.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(Nrc.POrder, Nrc.PEda, "") + " and KBAN>0 ");
					}
					RinVal = "";
					string FeW2 = "";
					if (Nrc.AKubu == "N")
					{
						// Example for AKubu "N": Jitu 10, KeyVolumeOriginal 100 and HVolume 95
						// take 5 off KVOL0 and pass 5 to MentSeibHVolOnAKubuN. A remainder of zero
						// does nothing there.
						decimal NAppendVol = Helper.Small(Nrc.Jitu, PData.KeyVolumeOriginal - PData.HVolume);
						RinVal = ",KVOL0=KVOL0-" + Database.KakkoF(NAppendVol);
						MentSeibHVolOnAKubuN(PData, Nrc, Nrc.Jitu - NAppendVol, false);
					}
					else
					{
						// For other AKubu values, Jitu0 minus FuryoNasi is added to KVOL0. For
						// KBan 0 the same difference also adjusts HVOL and the linked rows.
						decimal FuryoNasi = Helper.FuryouNasiVol(Nrc.Jitu, Furyou);
						if (Nrc.Jitu0 != FuryoNasi)
						{
							RinVal = ",KVOL0=KVOL0+" + Database.KakkoF(Nrc.Jitu0 - FuryoNasi);
							if (Nrc.KBan == 0)
							{
								if (Seibhku == 1)
								{
									// w0 is the JITU0 total of the other BUNs under this key.
									decimal w0 = Database.GetDcm("select sum(JITU0) from " + AppStartup.SActTbl + FeDesc + " and " + Database.NotEqOrNull("BUN", Nrc.Bun.ToString()));
									if (TextExtensions.isNotNull(PData.JCode) && Nrc.Jitu != Nrc.Jitu0)
									{
										// With a JCode and Jitu different from Jitu0, a decrease
										// is skipped once this entry and the other BUNs already
										// reach HVolume. The HikiTbl row below follows the same
										// rule against its own KVOL.
										if (Nrc.Jitu0 - FuryoNasi < 0 && Nrc.Jitu0 + w0 >= PData.HVolume)
										{
											FeW2 = "";
										}
										else
										{
											FeW2 = ",HVOL=HVOL+" + Database.KakkoF(Nrc.Jitu0 - FuryoNasi);
										}
									}
									else
									{
										FeW2 = ",HVOL=HVOL+" + Database.KakkoF(Nrc.Jitu0 - FuryoNasi);
									}
									var PL = new HikiTable();
									// Only the first matching HikiTbl row is adjusted, because
									// there is no loop over the result.
									if (PL.GetSQL("Select HID,PORDER,PEDA,CODE,KVOL,TJITU,PICKVOL,FROMPS,IPORDER,IEDA,INPUTDATE,INPUTUSER from " + AppStartup.HikiTbl + " where CODE=" + Database.MojiIns(Nrc.Code) + " and IPORDER=" + Database.MojiIns(Nrc.POrder) + " and IEDA=" + Helper.ConvS(Nrc.PEda, false) + " and PICKVOL=0"))
									{
										if (TextExtensions.isNotNull(PData.JCode) && Nrc.Jitu != Nrc.Jitu0)
										{
											if (!(Nrc.Jitu0 - FuryoNasi < 0 && Nrc.Jitu0 + w0 >= PL.KeyVolume))
											{
												PL.KeyVolume += Nrc.Jitu0 - FuryoNasi;
												PL.Post(true, false, true);
											}
										}
										else
										{
											PL.KeyVolume += Nrc.Jitu0 - FuryoNasi;
											PL.Post(true, false, true);
										}
									}
								}
								else if (TextExtensions.In(Nrc.DoSeiban, AppGlobals.fbs_SeibanSet))
								{
									// Decrease case. Example: HVolume 100, KeyVolumeOriginal 100,
									// Jitu0 90 and FuryoNasi 95 give OverVol 5, which is taken off
									// slip HVOL, the link rows and HikiTbl.
									if (FuryoNasi > Nrc.Jitu0)
									{
										decimal OverVol = PData.HVolume - (PData.KeyVolumeOriginal + (Nrc.Jitu0 - FuryoNasi));
										if (OverVol > Options.Gosa)
										{
											FeW2 = ",HVOL=HVOL-" + Database.KakkoF(OverVol);
											ReleaseLinkedPlanSerial(OverVol, PData, Nrc);
											HikiSeibanKaijyo(OverVol, PData, Nrc);
										}
									}
									else if (FuryoNasi < Nrc.Jitu0)
									{
										// Increase case: the same amount is offered to both
										// reallocation helpers, and slip HVOL grows by the sum
										// they return.
										decimal MinusVol = Nrc.Jitu0 - FuryoNasi;
										if (MinusVol > Options.Gosa)
										{
											decimal LnkVol;
											LnkPSeibanSaiHikiate(MinusVol, PData, Nrc, out LnkVol);
											decimal HikiVol;
											HikiSeibanSaiHikiate(MinusVol, PData, Nrc, out HikiVol);
											FeW2 = ",HVOL=HVOL+" + Database.KakkoF(HikiVol + LnkVol);
										}
									}
								}
							}
						}
					}
					AJitu = "";
					// TJITU is increased only outside Modi, so an edit does not add the quantity
					// again.
					if (DMode != TDMode.Modi)
					{
						AJitu = "TJITU=(TJITU+" + Database.KakkoF(Nrc.Jitu) + "),";
					}
					Database.ExeSQL("Update " + AppStartup.SlipTbl + " set " + AJitu + " IDATE=" + Database.MojiIns(AppGlobals.Today19S) + RinVal + FeW2 + Database.SetInputDate(false) + FeDesc);
				}
				// Entries whose AKubu starts with "M" add their Jitu to TJITUM.
				if (Helper.Character(AKubu) == "M")
				{
					Database.ExeSQL("update " + AppStartup.SlipTbl + " set TJITUM=TJITUM+" + Database.KakkoF(Nrc.Jitu) + ",IDATE=" + Database.MojiIns(AppGlobals.Today19S) + Database.SetInputDate(false) + FeDesc);
				}
			}
			if (Options.DoTJituCheck)
			{
				TJituCheck(Nrc);
			}
			// The confirmation in the footer shows the order, branch, code and Jitu of the saved
			// entry.
			Helper.MsgF(Footer, MessageTranslator.TransMsg(352) + Nrc.POrder + MessageTranslator.TransMsg(2) + Nrc.PEda + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(15) + Helper.ConvS(Nrc.Jitu, false));
			TTimeModiCheck(DMode, OrgRc, Nrc);
			SharedState.ErrF.Return(null);
			NewAct = true;
			
			return NewAct;
		}

		#endregion
	}
}
