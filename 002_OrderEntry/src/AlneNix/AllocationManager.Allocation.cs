/*
 * Distributes quantities over records tagged with SEIBAN and BEDA. HikiateAll walks the link rows
 * of one SEIBAN/BEDA, spreads each "Mihikiate" row's HVOL over matching slips in NDATE order, and
 * passes every slip it visits to HikiateSons. HikiateSons walks the hiki rows of one PORDER/PEDA,
 * ties each row to a slip or splits it across several, stamps a blank SEIBAN/BEDA, and recurses
 * into each visited slip's own order. When DoBSeiban is set or the parent's DOSEIBAN is 1, hiki
 * rows with DOSEIBAN 4 go instead through AllocateHikiate, which draws on the LnkPTbl rows of
 * other SEIBAN rows for the same CODE. HikiateAll and HikiateSons share the sortDirection and
 * statusText fields, and HikiateAll clears fusokuMsgList first so that shortages appended by
 * HikiateSons can be shown together at the end.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

#nullable disable
namespace AlneNix
{
	public partial class AllocationManager 
	{
		/// <summary>
		/// Spreads remain over SEIBAN rows for code, and over their LnkPTbl rows, and returns what
		/// could not be placed; HikiateSons treats a non-zero result as a fatal error. The source
		/// row comes from either the current hikiTable row or the hiki record. The first link that
		/// takes quantity updates the hikiTable row in place, and the caller must Post it. After
		/// that, hiki holds a copy of that row, and each later link inserts a new row with a fresh
		/// HID, provided the copy's Code is not null.
		/// </summary>
		private decimal AllocateHikiate(string code, string nDate, decimal remain, string seiban, int bEda, HikiTable hikiTable, THikiRc hiki, ref List<THikiRc> addedList, MultiValueMap taishouList, bool fromProject = false, TSlipRc slip = default(TSlipRc), TPrtsMemoryRc parts = default(TPrtsMemoryRc))
		{
			PurchaseLinkLedger linkLedger = new PurchaseLinkLedger();
			SeibanTable seibanTable = new SeibanTable();
			decimal remainKVol0;
			decimal origKVol0;
			decimal origKVol;
			// A non-null hikiTable.Code means the cursor row is the source, so its KVOL/KVOL0 pair
			// is the base for recomputing KVOL0 on each split. Otherwise the hiki record's KVol0
			// is the base, with remain as its KVOL.
			if (TextExtensions.isNotNull(hikiTable.Code))
			{
				origKVol0 = hikiTable.KeyVolumeOriginal;
				origKVol = hikiTable.KeyVolume;
				remainKVol0 = Database.CalcNewKVol0_forHiki(origKVol, origKVol0, remain);
			}
			else
			{
				origKVol0 = hiki.KVol0;
				origKVol = remain;
				remainKVol0 = origKVol0;
			}
			// By default, only SEIBAN rows whose NDATE falls on or before nDate are candidates.
			// The HikiateAfterNDate setting drops this limit.
			string nDateCond = " NDATE<=" + Database.MojiIns(nDate);
			if (ConfigSettings.HikiateAfterNDate)
			{
				nDateCond = "";
			}
			string orderDir = "";
			if (!ConfigSettings.DoSeibHikiateOrderbyNDateAsc)
			{
				orderDir = " desc";
			}
			string priorityOrder = "";
			// Each taishou entry that has a SEIBAN adds an OR'd "SEIBAN = x and BEDA = n" test.
			// The CASE wrapper turns the combined test into a leading sort key, so matching SEIBAN
			// rows come before the NDATE ordering.
			if (TextExtensions.isNotNull(taishouList))
			{
				foreach (List<object> values in taishouList.Entries.Values)
				{
					foreach (TTaishouRc taishou in values)
					{
						if (TextExtensions.isNotNull(taishou.Seiban))
						{
							string orPrefix = Database.PlusOr(priorityOrder);
							InventoryCalculator db = Database;
							string seibanPart = " SEIBAN = ";
							string quotedSeiban = Database.MojiIns(taishou.Seiban);
							string bedaPart = " and BEDA = ";
							int beda = taishou.BEda;
							priorityOrder = orPrefix + db.SetKakko(seibanPart + quotedSeiban + bedaPart + beda.ToString());
						}
					}
				}
				if (TextExtensions.isNotNull(priorityOrder))
				{
					priorityOrder = " (CASE when " + priorityOrder + " then 1 else 0 END) DESC , ";
				}
			}
			SeibanTable seibanQuery = seibanTable;
			// Only SEIBAN rows whose HVOL is still below the summed HVOL of their non-"Mihikiate"
			// link rows are returned, so fully used SEIBAN rows are never revisited.
			string seibanSql = "select * from " + AppStartup.SeibTbl + " where CODE=" + Database.MojiIns(code) + Database.AndPlus(nDateCond) + " and HVOL<(Select Sum(p.HVOL) from " + AppStartup.LnkPTbl + " p where  p.SEIBAN=" + AppStartup.SeibTbl + ".SEIBAN and p.PORDER<>" + Database.MojiIns("Mihikiate") + ") \r\n order by " + priorityOrder + " NDATE " + orderDir + " ,SEIBAN,BEDA ";
			bool isChk = false;
			bool? chkbof = null;
			if (seibanQuery.GetSQL(seibanSql, isChk, chkbof))
			{
				// Holds the PORDER + branch keys already charged with their existing hiki KVOL
				// sum. A link for the same order that is seen again, in this call, counts nothing
				// as allocated.
				List<string> seenOrders = new List<string>();
				do
				{
					PurchaseLinkLedger linkQuery = linkLedger;
					// Takes the links of the current SEIBAN row, leaving out the "Mihikiate"
					// placeholder through NotEqOrNull, ordered by PORDER and PEDA.
					string linkSql = "select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(seibanTable.Seiban, seibanTable.BEda) + " and " + Database.NotEqOrNull("PORDER", Database.MojiIns("Mihikiate")) + " order by PORDER,PEDA ";
					isChk = false;
					chkbof = null;
					if (linkQuery.GetSQL(linkSql, isChk, chkbof))
					{
						do
						{
							string orderKey = linkLedger.POrder + " " + linkLedger.ProcessBranch.ToString();
							// This is the KVOL already assigned to this order in HikiTbl. It is
							// subtracted from the link's HVOL only on the first encounter, and
							// only when the link query returned more than one record; otherwise it
							// is treated as zero.
							decimal allocated = Database.GetDcm("select sum(KVOL) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(linkLedger.POrder, linkLedger.ProcessBranch));
							if (seenOrders.Contains(orderKey) || linkLedger.RecordCount == 1)
							{
								allocated = new decimal(0);
							}
							else
							{
								seenOrders.Add(orderKey);
							}
							// A link with nothing left after the existing allocations is skipped.
							// The do/while condition still advances to the next link.
							if (linkLedger.HVolume <= allocated)
							{
								continue;
							}
							// available is taken from two values: the link's unallocated HVOL, and
							// the SEIBAN row's KVOL minus HVOL.
							decimal available = Util.Small(linkLedger.HVolume - allocated, seibanTable.KeyVolume - seibanTable.HVolume);
							// Example: with remain 10 and available 4, the else branch runs. The
							// row gets KVOL 4 and its KVOL0 is recomputed from the base pair.
							// SEIBAN HVOL rises by 4 and remain drops to 6, so the loop moves to
							// the next link. With remain 3 and available 4, this branch runs
							// instead: the row takes all 3, gets the leftover remainKVol0, and
							// remain becomes 0.
							if (available > remain)
							{
								if (TextExtensions.isNotNull(hiki.Code))
								{
									hiki.KVol = remain;
									hiki.KVol0 = remainKVol0;
								}
								else if (hikiTable.KeyVolume != remain)
								{
									hikiTable.KeyVolume = remain;
									hikiTable.KeyVolumeOriginal = remainKVol0;
								}

								seibanTable.HVolume += remain;
								remain = new decimal(0);
							}
							else
							{
								if (TextExtensions.isNotNull(hiki.Code))
								{
									hiki.KVol = available;
									hiki.KVol0 = Database.CalcNewKVol0_forHiki(origKVol, origKVol0, hiki.KVol);
									// remainKVol0 is reduced by the same amount so that the last
									// partial row receives the exact leftover KVOL0 rather than a
									// recomputed one.
									remainKVol0 -= hiki.KVol0;
								}
								else if (hikiTable.KeyVolume != available)
								{
									hikiTable.KeyVolume = available;
									hikiTable.KeyVolumeOriginal = Database.CalcNewKVol0_forHiki(origKVol, origKVol0, hikiTable.KeyVolume);
									remainKVol0 -= hikiTable.KeyVolumeOriginal;
								}

								seibanTable.HVolume += available;
								remain -= available;
							}
							if (TextExtensions.isNotNull(hiki.Code))
							{
								// A zero-quantity row is still inserted when
								// SeibTenkaiMakeHikiZero is on and SlipTbl already holds a row for
								// the hiki's PORDER/PEDA. Rows with a positive KVOL are always
								// inserted.
								if (hiki.KVol > new decimal(0) || ((ConfigSettings.SeibTenkaiMakeHikiZero && hiki.KVol == (new decimal(0))) && Database.GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(hiki.POrder, hiki.PEda)) > 0))
								{
									hiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
									hiki.iPOrder = linkLedger.POrder;
									hiki.iEda = linkLedger.ProcessBranch;
									hiki.Seiban = seiban;
									hiki.BEda = bEda;
									hikiTable.Insert(hiki);
									if (fromProject)
									{
										AppGlobals.ProjTorikomiHikiAddCount++;
									}
									// Runs MentRevOfSlip for the slip and parts passed in, once
									// for each inserted row.
									MentRevOfSlip(slip, parts);
									if (addedList != null)
									{
										addedList.Add(hiki);
									}
								}
							}
							else
							{
								// This row is only tagged here, without Post. Copying it into hiki
								// switches later iterations to the insert path above.
								hikiTable.iPOrder = linkLedger.POrder;
								hikiTable.iEda = linkLedger.ProcessBranch;
								hikiTable.Seiban = seiban;
								hikiTable.BEda = bEda;
								hiki = hikiTable.All;
							}
						}
						while (remain > new decimal(0) && linkLedger.Next());
					}
				}
				while (remain > new decimal(0) && seibanTable.Next());
				// Writes back the HVOL increments made to the SEIBAN rows during the loops.
				seibanTable.Post(true);
			}
			else if ((((ConfigSettings.SeibTenkaiMakeHikiZero && hiki.KVol == (new decimal(0))) && Database.GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(hiki.POrder, hiki.PEda)) > 0) && TextExtensions.isNotNull(hiki.POrder)) && (((Database.GetInt("select count(PORDER) from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(hiki.POrder) + " and PEDA=" + hiki.PEda.ToString() + " and CODE=" + Database.MojiIns(hiki.Code) + " and OYACODE=" + Database.MojiIns(hiki.OyaCode) + " and KVOL=0 and KVOL0=0 and SEIBAN=" + Database.MojiIns("") + " and BEDA=0 and DOSEIBAN=4") <= 0))))
			{
				hiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
				hiki.KVol = remain;
				hiki.KVol0 = remainKVol0;
				// The placeholder is left unlinked, with empty iPOrder and SEIBAN, and it carries
				// the whole remaining quantity.
				hiki.iPOrder = "";
				hiki.iEda = 0;
				hiki.Seiban = "";
				hiki.BEda = 0;
				hikiTable.Insert(hiki);
				if (fromProject)
				{
					AppGlobals.ProjTorikomiHikiAddCount++;
				}
				MentRevOfSlip(slip, parts);
				if (addedList != null)
				{
					addedList.Add(hiki);
				}
			}
			return remain;
		}
		/// <summary>
		/// Assigns the hiki rows of one PORDER/PEDA to slips and then recurses into every slip
		/// visited. So one call from HikiateAll walks the full tree below that slip, and each level
		/// stamps the same Seiban/BEda where it is blank. The hid parameter narrows the work to one
		/// hiki row. Opt can change during the walk to the Opt of a slip that is already linked.
		/// </summary>
		public void HikiateSons(string POrder, int PEda, string OyaBumo, int OyaDoSeiban, string Seiban, int BEda, bool DoBSeiban, int Hand, string PSumiStr, MultiValueMap ListTaishou, bool FromTenkai = false, TSeibanTenkaiMode TenkaiMode = TSeibanTenkaiMode.NoHikiateSeibanTenkai, bool HikiateOnlyFSeiban = false, string Opt = "", int hid = 0)
		{
			AllocationManager.HikiateSonsContext context = new AllocationManager.HikiateSonsContext();
			context.mbc = default(TSlipRc);
			Func<SlipTable, TSlipRc> toSlipRc = new Func<SlipTable, TSlipRc>(context.a);
			bool counterStarted = false;
			// The progress counter is started only when it is not already showing. counterStarted
			// makes sure that only the outermost call, from any recursion depth, stops it.
			if (!AppStartup.Counter.Visible)
			{
				AppStartup.Counter.Start(MessageTranslator.TransMsg(33412), ProgressCounterForm.DefMax, "", true);
				counterStarted = true;
			}
			SlipTable slips = new SlipTable();
			HikiTable hikis = new HikiTable();
			THikiRc originalHiki;
			THikiRc addedHiki;
			string handCond = " and HAND =" + Hand.ToString();
			string nDateCond = "";
			// An HLEVEL of 3 on the SEIBAN row turns on the project change counters, CountHenkou*
			// and ProjTorikomiHikiAddCount, for the rest of this call.
			bool isProject = (3 == Database.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(Seiban, BEda)));
			SlipTable tenkaiSlips = new SlipTable();
			HikiTable tenkaiHikis = new HikiTable();
			TSlipRc currentSlip;
			TSlipRc emptySlip = default(TSlipRc);
			SlipTable parentSlips = new SlipTable();
			TSlipRc parentSlip;
			TPrtsMemoryRc partsMemory = default(TPrtsMemoryRc);
			string pSumi = "";
			int tenkaiCount = 0;
			string tenkaiMsg = "";
			TTaishouRc taishou = default(TTaishouRc);

			List<THikiRc> joinList = new List<THikiRc>();
			if (!ConfigSettings.DoSeibHikiateOrderbyNDateAsc)
			{
				// sortDirection is a shared field. It is set here to descending when ascending
				// NDATE order is not configured, and HikiateAll sets it the same way.
				sortDirection = " desc";
			}
			string topStr = "";
			string topTail = "";
			string hidCond = "";
			if (hid > 0)
			{
				hidCond = " and HID=" + hid.ToString() + " ";
			}
			Database.SQL.MakeTopStr(1, out topStr, "and", out topTail);
			// The existence check limits itself to one row through MakeTopStr. Matching DOSEIBAN 0
			// rows with a null SEIBAN just receive the caller's Seiban/BEda, and are not used for
			// slip matching.
			if (Database.ExistsSQL("select " + topStr + " CODE from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(POrder, PEda) + hidCond + " and DOSEIBAN=0 and " + Database.IsNull("SEIBAN") + " " + PSumiStr + topTail))
			{
				Database.ExeSQL("update " + AppStartup.HikiTbl + " set SEIBAN=" + Database.MojiIns(Seiban) + " ,BEDA=" + BEda.ToString() + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(POrder, PEda) + " and DOSEIBAN=0 and " + Database.IsNull("SEIBAN") + " " + PSumiStr);
			}
			// Kept so that PSumiStr can be restored for each hiki row after a DOSEIBAN 1 row has
			// blanked it.
			string originalPSumiStr = PSumiStr;
			HikiTable hikiQuery = hikis;
			string hikiSql = "select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(POrder, PEda) + hidCond + " and " + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " ";
			bool isChk = false;
			bool? chkbof = null;
			if (hikiQuery.GetSQL(hikiSql, isChk, chkbof))
			{
				do
				{
					// This is a snapshot of the row before any change, so
					// CountHenkouHikiForProjTorikomi can compare before and after.
					originalHiki = hikis.All;
					AppStartup.Counter.Count_CancelExit();
					// In manual expansion mode, a row that is already linked, has a positive
					// ActualQuantity and has a matching taishou entry adds its linked order to
					// ListTaishou under its Code. Later lookups will then favour the same order.
					if (((FromTenkai && TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai) && ((((AppGlobals.TempSeibTenkaiManualMode == 1 && ExistsTaishou(ListTaishou, hikis.OyaCode, hikis.POrder, hikis.ProcessBranch, FromTenkai, TenkaiMode)) && hikis.ActualQuantity > new decimal(0)) && TextExtensions.isNotNull(hikis.iPOrder)))))
					{
						taishou.Code = hikis.Code;
						taishou.POrder = hikis.iPOrder;
						taishou.PEda = hikis.iEda;
						ListTaishou.Add(taishou.Code, taishou);
					}
					if (!ConfigSettings.HikiateAfterNDate)
					{
						// A slip passes the date filter when its NDATE is on or before the hiki's
						// PDate, or when it is the slip the hiki is already linked to.
						nDateCond = " (NDATE<=" + Database.MojiIns(hikis.PDate) + " or (" + Database.MakePOrderEKStr(hikis.iPOrder, hikis.iEda) + "))";
					}
					if (DoBSeiban || TextExtensions.In(OyaDoSeiban, 1))
					{
						// A DOSEIBAN 4 row that is already linked is left untouched. An unlinked
						// one is spread over SEIBAN link rows by AllocateHikiate, with this cursor
						// row as the source. Any quantity left over aborts through Err.Exit.
						if (TextExtensions.In(hikis.DoSeiban, 4))
						{
							if (!TextExtensions.isNull(hikis.iPOrder))
							{
								continue;
							}
							THikiRc newHiki = default(THikiRc);
							List<THikiRc> addedHikis = new List<THikiRc>();
							if (AllocateHikiate(hikis.Code, hikis.PDate, hikis.KeyVolume, Seiban, BEda, hikis, newHiki, ref addedHikis, ListTaishou, isProject) > new decimal(0))
							{
								AppStartup.Err.Exit(MessageTranslator.TransMsg(35000));
							}
							if (addedHikis.Count > 0)
							{
								foreach (THikiRc added in addedHikis)
								{
									JoinHikiAll(added);
								}
							}
							// Posts the in-place changes that AllocateHikiate made to the current
							// row without saving them.
							hikis.Post(true);
							continue;
						}
					}
					string taishouCond = this.a(ListTaishou, hikis.Code, FromTenkai, TenkaiMode);
					decimal remain;
					remain = new decimal(0);
					string nextBumoCond = "";
					string excludeCond = "";
					remain = hikis.KeyVolume;
					bool tenkaiDone = false;
					while (true)
					{
						if (TextExtensions.In(hikis.DoMultiplicity, AppGlobals.NextBumoSet) && TextExtensions.isNotNull(OyaBumo))
						{
							nextBumoCond = " NEXTBUMO = " + Database.MojiIns(OyaBumo) + " and ";
						}
						// With SeibHikiateOnlySameOpt on, slips must share this Opt, unless the
						// slip is the one the hiki already points to.
						string optCond = MakeSeibanOptJyokenStr(hikis.DoSeiban, Opt, "", hikis.iPOrder, hikis.iEda);
						if (hikis.DoSeiban == 1)
						{
							PSumiStr = "";
						}
						else
						{
							PSumiStr = originalPSumiStr;
						}
						SlipTable slipQuery = slips;
						// SORTNUM puts the slip the hiki already references ahead of all others.
						// Candidates must have KBAN 0 and DOSEIBAN 1, 2 or 4, and must match the
						// hiki's Code and the caller's HAND. After that come NDATE in
						// sortDirection order and a preference for the hiki's own BUMO.
						string slipSql = "select CODE,PORDER,PEDA,KBAN,KVOL,KVOL0,HVOL,SEIBAN,BUMO,BEDA,DOSEIBAN,JCODE,HAND,OPT,(case when PORDER=" + Database.MojiIns(hikis.iPOrder) + " and PEDA=" + Util.ConvS(hikis.iEda, false) + " then 1 else 2 END) as SORTNUM,INPUTUSER,INPUTDATE from " + AppStartup.SlipTbl + " where " + taishouCond + nextBumoCond + " CODE=" + Database.MojiIns(hikis.Code) + " and DOSEIBAN in (1,2,4) and KBAN=0 " + handCond + PSumiStr + optCond + " " + Database.AndPlus(nDateCond) + " and  ( " + statusText + "  or  (PORDER=" + Database.MojiIns(hikis.iPOrder) + " and PEDA=" + Util.ConvS(hikis.iEda, false) + "  )) " + excludeCond + " order by SORTNUM,NDATE " + sortDirection + ",(case when BUMO = " + Database.MojiIns(hikis.Bumo) + " then 0 else 1 END),PORDER,PEDA,BUMO";
						bool isChk2 = false;
						bool? chkbof2 = null;
						if (slipQuery.GetSQL(slipSql, isChk2, chkbof2))
						{
							do
							{
								currentSlip = toSlipRc(slips);
								AppStartup.Counter.Count_CancelExit();
								string iPOrder = hikis.iPOrder;
								int iEda = hikis.iEda;
								// A hiki row with a positive ActualQuantity and no iPOrder takes
								// its target order from HActTbl. If no HActTbl row exists, the run
								// stops with an error that shows the lookup condition.
								if ((hikis.ActualQuantity > new decimal(0) && TextExtensions.isNull(hikis.iPOrder)))
								{
									DataRowEditor hAct = new DataRowEditor();
									DataRowEditor hActQuery = hAct;
									string hActSql = "select IPORDER,IEDA from " + AppStartup.HActTbl + " where " + AppStartup.LedgerDb.MakePOrderECodeStr(hikis.POrder, hikis.ProcessBranch, hikis.Code);
									isChk = false;
									chkbof = null;
									if (hActQuery.GetSQL(hActSql, isChk, chkbof))
									{
										iPOrder = hAct.iPOrder;
										iEda = hAct.iEda;
									}
									else
									{
										AppStartup.Err.Exit(MessageTranslator.TransMsg(39833) + "\r\n" + MessageTranslator.TransMsg(39834) + AppStartup.LedgerDb.MakePOrderECodeStr(hikis.POrder, hikis.ProcessBranch, hikis.Code));
									}
									hAct.Free();
								}
								// The slip is the one this hiki belongs to: the whole quantity
								// counts as placed, and any blank SEIBAN/BEDA or iPOrder is filled
								// in without touching HVOL.
								if ((slips.POrder == iPOrder && slips.ProcessBranch == iEda))
								{
									remain = new decimal(0);
									if (TextExtensions.isNull(slips.Seiban))
									{
										slips.Seiban = Seiban;
										slips.BEda = BEda;
										slips.Post(true);
									}
									if (TextExtensions.isNull(hikis.Seiban))
									{
										hikis.Seiban = Seiban;
										hikis.BEda = BEda;
									}
									if (TextExtensions.isNull(hikis.iPOrder))
									{
										hikis.iPOrder = iPOrder;
										hikis.iEda = iEda;
									}
									if (isProject)
									{
										CountHenkouHikiForProjTorikomi(originalHiki, hikis.All);
									}
									hikis.Post(true);
									addedHiki = hikis.All;
									joinList.Add(addedHiki);
									// Later hiki rows in this call use this slip's Opt for their
									// OPT filter.
									if (slips.Opt != Opt)
									{
										Opt = slips.Opt;
									}
								}
								else if (TextExtensions.isNull(hikis.iPOrder))
								{
									// Only unlinked rows draw on a slip, and only while the slip's
									// KeyVolumeOriginal exceeds its HVolume. With
									// HikiateOnlyFSeiban set, only DOSEIBAN 1 rows may draw.
									if (slips.KeyVolumeOriginal > slips.HVolume)
									{
										if (!HikiateOnlyFSeiban || hikis.DoSeiban == 1)
										{
											THikiRc splitHiki;
											// Example: remain 10 on a slip with KeyVolumeOriginal
											// 7 and HVolume 3 gives available 4, so the else
											// branch runs. The slip fills to 7, and a new row with
											// KVOL 4 is inserted and linked to the slip. The
											// current row keeps KVOL 6 with its KVOL0 reduced by
											// the new row's KVOL0, stays unlinked, and goes on to
											// the next slip.
											if (slips.KeyVolumeOriginal - slips.HVolume >= remain)
											{
												slips.HVolume += remain;
												hikis.KeyVolume = remain;
												if (TextExtensions.isNull(hikis.Seiban))
												{
													hikis.Seiban = Seiban;
													hikis.BEda = BEda;
													hikis.iPOrder = slips.POrder;
													hikis.iEda = slips.ProcessBranch;
													hikis.fromPS = "";
												}
												remain = new decimal(0);
											}
											else
											{
												decimal available = slips.KeyVolumeOriginal - slips.HVolume;
												slips.HVolume = slips.KeyVolumeOriginal;
												splitHiki = hikis.All;
												splitHiki.KVol0 = Database.CalcNewKVol0_forHiki(splitHiki.KVol, splitHiki.KVol0, available);
												splitHiki.KVol = available;
												splitHiki.Seiban = Seiban;
												splitHiki.BEda = BEda;
												splitHiki.iPOrder = slips.POrder;
												splitHiki.iEda = slips.ProcessBranch;
												splitHiki.fromPS = "";
												// The split row needs its own HID. It is inserted
												// only if its KVOL is positive.
												splitHiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
												if (splitHiki.KVol > new decimal(0))
												{
													hikis.Insert(splitHiki);
													if (isProject)
													{
														AppGlobals.ProjTorikomiHikiAddCount++;
													}
												}
												remain -= available;
												hikis.KeyVolume = remain;
												hikis.KeyVolumeOriginal -= splitHiki.KVol0;
											}
											if (isProject)
											{
												CountHenkouHikiForProjTorikomi(originalHiki, hikis.All);
											}
											hikis.Post(true);
											if (TextExtensions.isNull(slips.Seiban))
											{
												slips.Seiban = Seiban;
												slips.BEda = BEda;
											}
											// When JCode is set, every SlipTbl row of the same
											// PORDER/PEDA that passes NotEqOrNull on KBAN is also
											// stamped with this Seiban/BEda.
											if (TextExtensions.isNotNull(slips.JCode))
											{
												Database.ExeSQL("update " + AppStartup.SlipTbl + " set SEIBAN=" + Database.MojiIns(Seiban) + " ,BEDA=" + BEda.ToString() + Database.SetInputDate(false) + " where PORDER=" + Database.MojiIns(slips.POrder) + " and PEDA=" + slips.ProcessBranch.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0"));
											}
											if (isProject)
											{
												CountHenkouSlipForProjTorikomi(currentSlip, toSlipRc(slips));
											}
											slips.Post(true);
											addedHiki = hikis.All;
											joinList.Add(addedHiki);
										}
									}
								}
								// The recursion runs for every slip visited, whether or not
								// quantity was placed on it, so SEIBAN stamping reaches the whole
								// tree below each candidate.
								HikiateSons(slips.POrder, slips.ProcessBranch, slips.Bumo, slips.DoSeiban, slips.Seiban, slips.BEda, DoBSeiban, Hand, PSumiStr, ListTaishou, FromTenkai, TenkaiMode, HikiateOnlyFSeiban, slips.Opt);
							}
							while (remain > new decimal(0) && slips.Next());
						}
						// In manual expansion mode with taishou entries, an unlinked row with
						// quantity left over is passed to SeibanTenkaiSons. That call uses the
						// parent slip (KBAN 0 of POrder/PEDA) and a parts record with usage 1. The
						// row is then not reported as short.
						if (TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai && AppGlobals.TempSeibTenkaiManualMode == 1 && TextExtensions.isNotNull(ListTaishou) && ListTaishou.Entries.Count > 0 && (remain > new decimal(0) && TextExtensions.isNull(hikis.iPOrder)))
						{
							SlipTable parentQuery = parentSlips;
							string parentSql = "select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(POrder, PEda) + " and KBAN=0";
							bool isChk3 = false;
							bool? chkbof3 = null;
							parentQuery.GetSQL(parentSql, isChk3, chkbof3);
							parentSlip = parentSlips.All;
							partsMemory.Code = parentSlip.Code;
							partsMemory.KCode = hikis.Code;
							partsMemory.Usage = new decimal(1);
							// pSumi is declared outside the row loop, so once it is set to "N" it
							// stays "N" for later rows in this call.
							if (parentSlip.PSumi == "N")
							{
								pSumi = "N";
							}
							tenkaiCount = 0;
							tenkaiMsg = "";
							SeibanTenkaiSons(PartsSearcher.MagoLevel + 1, tenkaiSlips, tenkaiHikis, null, Seiban, BEda, parentSlip, partsMemory, pSumi, ref tenkaiCount, emptySlip, ref tenkaiMsg, ListTaishou, false, TSeibanTenkaiMode.NormalSeibanTenkai, false, false, new decimal(-1), true);
							tenkaiDone = true;
							break;
						}
						// At most two passes are made. The second runs only when a taishou
						// condition existed and quantity is still left, and it excludes the slips
						// that condition had picked.
						if (!TextExtensions.isNotNull(taishouCond) || !(remain > new decimal(0)))
						{
							break;
						}
						// The trailing "and" is removed before wrapping, so the fragment becomes
						// "and (not (...))".
						excludeCond = Database.AndPlus(Database.SetKakko(" not " + TextExtensions.RemoveLast(taishouCond.Trim(), "and")));
						taishouCond = "";
					}
					if (!tenkaiDone && TextExtensions.isNull(hikis.iPOrder))
					{
						// With SeibTenkaiMakeHikiZero on, rows that have zero KVOL and are still
						// unlinked are not reported.
						if (hikis.KeyVolume > new decimal(0) || !ConfigSettings.SeibTenkaiMakeHikiZero)
						{
							fusokuMsgList.Add(MessageTranslator.TransMsg(6) + hikis.POrder + MessageTranslator.TransMsg(2) + hikis.ProcessBranch.ToString() + MessageTranslator.TransMsg(1612) + hikis.Code + MessageTranslator.TransMsg(243) + remain.ToString());
						}
					}
				}
				while (hikis.Next());
				// JoinHikiAll runs only after the hiki cursor has been fully walked, so joined
				// rows cannot change the rows still being iterated.
				foreach (THikiRc joined in joinList)
				{
					JoinHikiAll(joined);
				}
			}
			if (counterStarted)
			{
				AppStartup.Counter.Stop();
			}
		}
		/// <summary>
		/// Returns an " and ..." OPT filter, or "" when the DOSEIBAN is not in bs_SeibanSet or
		/// SeibHikiateOnlySameOpt is off. betu is a table alias: "s" becomes "s.OPT". A non-empty
		/// POrder also lets that one order's rows through whatever their OPT.
		/// </summary>
		public string MakeSeibanOptJyokenStr(int DoSeiban, string Opt, string betu = "", string POrder = "", int Eda = 0)
		{
			if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
			{
				betu += ".";
			}
			if ((TextExtensions.In(DoSeiban, AppGlobals.bs_SeibanSet) && ConfigSettings.SeibHikiateOnlySameOpt))
			{
				if (TextExtensions.isNull(POrder))
				{
					return " and " + Database.EqChkNull(betu + "OPT", Opt);
				}
				return " and (" + Database.EqChkNull(betu + "OPT", Opt) + " or (" + Database.MakePOrderEKStr(POrder, Eda, 0, betu) + "))";
			}
			return "";
		}
		/// <summary>
		/// Spreads each "Mihikiate" link row of seibdata's SEIBAN/BEDA over free slips, and runs
		/// HikiateSons under every slip it visits. When doHikiate is set, it ends by showing one
		/// combined message with slip shortages and with the hiki shortages that HikiateSons
		/// collected in fusokuMsgList.
		/// </summary>
		public void HikiateAll(DataRowEditor seibdata, MultiValueMap ListTaishou, bool doHikiate = false, bool NoAgain = false, ProjectTable ProjData = null, bool FromTenkai = false, TSeibanTenkaiMode TenkaiMode = TSeibanTenkaiMode.NoHikiateSeibanTenkai, bool HikiateOnlyFSeiban = false)
		{
			AllocationManager.HikiateAllContext context = new AllocationManager.HikiateAllContext();
			context.mbd = default(TSlipRc);
			Func<SlipTable, TSlipRc> toSlipRc = new Func<SlipTable, TSlipRc>(context.a);
			fusokuMsgList.Clear();
			string shortageMsg = "";
			bool counterStarted = false;
			if (!AppStartup.Counter.Visible)
			{
				AppStartup.Counter.Start(MessageTranslator.TransMsg(14820), ProgressCounterForm.DefMax, "", true);
				counterStarted = true;
			}
			AppStartup.Log.Write(-1, MessageTranslator.TransMsg(14820), "", MessageTranslator.TransMsg(2312) + seibdata.Seiban + " " + MessageTranslator.TransMsg(56) + seibdata.BEda.ToString());
			PurchaseLinkLedger links = new PurchaseLinkLedger();
			SlipTable subSlips = new SlipTable();
			SlipTable slips = new SlipTable();
			decimal remain = new decimal(0);
			string handCond = " and HAND =" + seibdata.Hand.ToString();
			bool isProject = (3 == seibdata.HLevel);
			string pSumiCond = "";
			string optCond = "";
			string nDateCond = " NDATE<=" + Database.MojiIns(seibdata.NDate);
			string slipWhere = "";
			if (ConfigSettings.HikiateAfterNDate)
			{
				nDateCond = "";
			}
			if (!ConfigSettings.DoSeibHikiateOrderbyNDateAsc)
			{
				sortDirection = " desc";
			}
			optCond = MakeSeibanOptJyokenStr(seibdata.DoSeiban, seibdata.Opt);
			// DOSEIBAN 1 uses no PSUMI filter. Otherwise, InternalNote 0 excludes PSUMI "N" rows
			// and any other value keeps only PSUMI "N" rows. The same condition is passed to
			// HikiateSons.
			if (seibdata.DoSeiban != 1)
			{
				if (seibdata.InternalNote == 0)
				{
					pSumiCond = " and " + Database.NotEqOrNull("PSUMI", Database.MojiIns("N"));
				}
				else
				{
					pSumiCond = " and PSUMI=" + Database.MojiIns("N");
				}
			}
			PurchaseLinkLedger linkQuery = links;
			string linkSql = "select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(seibdata.Seiban, seibdata.BEda);
			bool isChk = false;
			bool? chkbof = null;
			if (linkQuery.GetSQL(linkSql, isChk, chkbof))
			{
				do
				{
					string taishouCond = "";
					AppStartup.Counter.CMsg3(links.Seiban, true);
					string extraCond = "";
					// A "Mihikiate" row holds quantity not yet placed. Slips are searched by Code,
					// BUMO, HAND, date, status and OPT.
					if (links.POrder == "Mihikiate")
					{
						taishouCond = this.a(ListTaishou, seibdata.Code, FromTenkai, TenkaiMode);
						remain = links.HVolume;
						string doSeibanCond = "DOSEIBAN in(1,2,4) ";
						if (HikiateOnlyFSeiban)
						{
							doSeibanCond = "DOSEIBAN=1 ";
						}
						slipWhere = " where " + doSeibanCond + " and " + taishouCond + " CODE=" + Database.MojiIns(seibdata.Code) + " and KBAN=0 and BUMO=" + Database.MojiIns(seibdata.Bumo) + handCond + Database.AndPlus(nDateCond) + " and " + statusText + extraCond + pSumiCond + optCond + " order by NDATE " + sortDirection + ",PORDER,PEDA ";
					}
					else
					{
						remain = new decimal(0);
						slipWhere = " where DOSEIBAN in (1,2,4) and " + Database.MakePOrderEKStr(links.POrder, links.ProcessBranch) + handCond + extraCond + pSumiCond + optCond;
					}
					while (true)
					{
						SlipTable slipQuery = slips;
						string slipSql = "select PORDER,PEDA,BUMO,KBAN,CODE,KVOL,KVOL0,HVOL,SEIBAN,BEDA,DOSEIBAN,HAND,INPUTUSER,INPUTDATE from " + AppStartup.SlipTbl + slipWhere;
						bool isChk2 = false;
						bool? chkbof2 = null;
						if (slipQuery.GetSQL(slipSql, isChk2, chkbof2))
						{
							do
							{
								TSlipRc currentSlip = toSlipRc(slips);
								AppStartup.Counter.Count_CancelExit();
								// Example: remain 10 and a first slip with 6 free. The partial
								// branch runs: the slip's HVOL rises by 6, remain drops to 4, and
								// a new link row with HVOL 6 for the slip's order is inserted. A
								// next slip with 5 free takes the remaining 4 through the full-fit
								// branch.
								if (remain > new decimal(0) && slips.KeyVolumeOriginal > slips.HVolume)
								{
									if (slips.KeyVolumeOriginal - slips.HVolume >= remain)
									{
										slips.HVolume += remain;
										// If a link row for the slip's order already exists in the
										// loaded table, remain is added to that row, the cursor
										// position is restored, and the current "Mihikiate" row is
										// deleted. Otherwise, the current row is turned into the
										// link for this slip.
										DataRow[] rows = links.Table.Select("PORDER=" + Database.MojiInsS(slips.POrder) + " and PEDA=" + slips.ProcessBranch.ToString());
										if (rows.Length != 0)
										{
											int savedIndex;
											int rowIndex = links.Table.Rows.IndexOf(rows[0]);
											savedIndex = links.CurrentIndex;
											links.CurrentIndex = rowIndex;
											links.HVolume += remain;
											links.Post(true);
											links.CurrentIndex = savedIndex;
											links.Delete(true);
											remain = new decimal(0);
										}
										else
										{
											links.HVolume = remain;
											remain = new decimal(0);
											links.POrder = slips.POrder;
											links.ProcessBranch = slips.ProcessBranch;
											links.Post(true);
										}
									}
									else
									{
										decimal available = slips.KeyVolumeOriginal - slips.HVolume;
										slips.HVolume += available;
										remain -= available;
										if (links.POrder == "Mihikiate")
										{
											LinkPRecord newLink = links.All;
											newLink.HVol = available;
											newLink.POrder = slips.POrder;
											newLink.PEda = slips.ProcessBranch;
											links.Insert(newLink);
											links.HVolume = remain;
											links.Post(true);
										}
										else
										{
											links.HVolume = available;
											links.Post(true);
										}
									}
									// A slip that gets a SEIBAN here also passes it to all SlipTbl
									// rows of its PORDER/PEDA that pass NotEqOrNull on KBAN.
									if (TextExtensions.isNull(slips.Seiban))
									{
										slips.Seiban = seibdata.Seiban;
										slips.BEda = seibdata.BEda;
										SlipTable subQuery = subSlips;
										string subSql = "select * from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(slips.POrder) + " and PEDA=" + slips.ProcessBranch.ToString() + " and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0");
										isChk = false;
										chkbof = null;
										if (subQuery.GetSQL(subSql, isChk, chkbof))
										{
											do
											{
												subSlips.Seiban = slips.Seiban;
												subSlips.BEda = slips.BEda;
											}
											while (subSlips.Next());
											subSlips.Post(true);
										}
									}
									if (isProject)
									{
										CountHenkouSlipForProjTorikomi(currentSlip, toSlipRc(slips));
									}
									slips.Post(true);
								}
								// DoBSeiban is always true here, so DOSEIBAN 4 hiki rows below
								// this slip go through AllocateHikiate.
								HikiateSons(slips.POrder, slips.ProcessBranch, slips.Bumo, slips.DoSeiban, seibdata.Seiban, seibdata.BEda, true, seibdata.Hand, pSumiCond, ListTaishou, FromTenkai, TenkaiMode, HikiateOnlyFSeiban, seibdata.Opt);
							}
							while (remain > new decimal(0) && slips.Next());
							// Quantity still left after the last matching slip is added to the
							// shortage text for this link.
							if (remain > new decimal(0))
							{
								shortageMsg = shortageMsg + MessageTranslator.TransMsg(6) + links.POrder + MessageTranslator.TransMsg(2) + links.ProcessBranch.ToString() + MessageTranslator.TransMsg(1612) + slips.Code + MessageTranslator.TransMsg(243) + remain.ToString() + "\r\n";
							}
						}
						else if ((doHikiate && (links.POrder == lastPurchaseOrder)))
						{
							Util.MsgS(MessageTranslator.TransMsg(36802) + "\r\n\r\n" + MessageTranslator.TransMsg(43610) + "\r\n    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(43611) + "\r\n    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(43612) + "\r\n    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(43613));
						}
						// A second pass without the taishou condition runs only when quantity is
						// left, NoAgain is off, and manual expansion mode is not active.
						if (!TextExtensions.isNotNull(taishouCond) || !(remain > new decimal(0)) || NoAgain || (FromTenkai && TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai && AppGlobals.TempSeibTenkaiManualMode == 1))
						{
							break;
						}
						slipWhere = TextExtensions.ReplaceOnce(slipWhere, taishouCond, "");
						taishouCond = "";
					}
				}
				while (links.Next());
				// HikiateSons entries are appended after the slip shortages.
				if (doHikiate && (fusokuMsgList.Count > 0 || TextExtensions.isNotNull(shortageMsg)))
				{
					string fusokuText = "";
					foreach (string msg in fusokuMsgList)
					{
						fusokuText = fusokuText + "\r\n" + msg;
					}
					Util.MsgS(MessageTranslator.TransMsg(42930) + "\r\n" + MessageTranslator.TransMsg(42931) + "\r\n\r\n" + MessageTranslator.TransMsg(42932) + shortageMsg + fusokuText);
				}
			}
			// Only the call that started the counter stops it.
			if (counterStarted)
			{
				AppStartup.Counter.Stop();
			}
		}
	}
}
