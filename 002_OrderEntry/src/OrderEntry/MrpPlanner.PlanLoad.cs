/*
 * Loads and merges per-day planning records for MRP. SetHiki reads open volumes from the HikiTbl
 * table, sums them per CODE/BUMO/NEXTBUMO into day buckets, and writes each group through
 * SeikPutInputDate. It also makes sure a SKUBU 6 row exists in the SeikTbl table for each group.
 * ReadSeikData walks the SeikMemory records filtered for one item and routes each SKUBU kind into
 * its own output record through the ReadSeikData_m* helpers, normalising NEXTBUMO through
 * ReadSeikData_mNextBumoCheck first. Afterwards it derives defaults, the forecast addition and the
 * Mikomi offset. State shared across calls lives in fields such as UkemiFMRP, SeikAri, AnySeikAri,
 * the Pending* keys and the Divi arrays sized by SetMaxDiviCount.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry 
{
    public partial class MrpPlanner
    {
		#region "Functions"

		/// <summary>
		/// Accumulates unfinished HikiTbl volume (KVOL-TJITU) per CODE/BUMO/NEXTBUMO into the PV
		/// day array of a SKUBU 6 record, flushing each finished group through SeikPutInputDate. A
		/// non-null CodeStr limits the run to that code and suppresses the progress counter;
		/// NoLogWrite suppresses the opening log line.
		/// </summary>
		public void SetHiki(string CodeStr, bool NoLogWrite = false)
		{
			int dayKind, dayIndex;
			string code, prevCode, prevBumo, prevNextBumo, itemCondition, hikiCondition, bumo, nextBumo, hokan;
			DataRowEditor reader = (DataRowEditor)null;
			TSeikRc hikiSeik = new TSeikRc(0);
			TSeikRc addSeik = new TSeikRc(0);
			if (TextExtensions.isNotNull(CodeStr))
			{
				// CodeStr is turned into a SQL fragment that ends in "and", so it can be placed
				// straight after "where". The isNull checks below, including the one in finally,
				// still tell a filtered run from a full run because an empty argument stays empty.
				CodeStr = " h.CODE=" + database.MojiIns(CodeStr) + " and ";
			}
			if (!NoLogWrite)
			{
				AppStartup.Log.Write(0, MessageTranslator.TransMsg(15481), true);
			}
			try
			{
				Calendar.MouseH();
				reader = new DataRowEditor();
				addSeik.Code = "Tuika";
				itemCondition = "";
				hikiCondition = "";
				// The ORDER BY on CODE, BUMO, NEXTBUMO and PDATE keeps all rows of one key next to
				// each other. The change detection against prevCode, prevBumo and prevNextBumo
				// depends on this order; without it one key would be flushed several times in
				// pieces.
				if (reader.GetSQL("select h.CODE,h.BUMO,h.NEXTBUMO,h.HOKAN,sum(h.KVOL-h.TJITU) as VOL,h.PDATE,nk.DOFUKUSUU,nk.MAINBUMO,h.PICKKU from " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " ik," + AppStartup.HeadTbl + " nk where " + CodeStr + " h.CODE=nk.CODE and h.DOSEIBAN in(0,1)  and h.PDATE>=" + database.MojiIns(Calendar.GetDate(TodayPoint)) + " and h.PDATE<=" + database.MojiIns(Calendar.GetDate(AppGlobals.Maxb)) + " and h.HAND=0 " + hikiCondition + " and h.CODE=ik.CODE and h.BUMO=ik.BUMO and ik.HCTENKANRI=0 and ik.NOKANRI in(0,2) " + itemCondition + " Group by h.CODE,h.BUMO,h.NEXTBUMO,h.HOKAN,h.PDATE,nk.DOFUKUSUU,h.BUMO,nk.MAINBUMO,h.PICKKU Order by h.CODE,h.BUMO,h.NEXTBUMO,h.PDATE", false, null))
				{
					if (TextExtensions.isNull(CodeStr))
					{
						AppStartup.Counter.Start("SetHiki...", reader.RecordCount, "", true);
					}
					// The empty prev values make the first accepted row start a new group. Because
					// prevCode is still empty at that point, the isNotNull check below skips a
					// flush for that first row.
					prevCode = "";
					prevBumo = "";
					prevNextBumo = "";
					while (true)
					{
						code = reader.Code;
						if (TextExtensions.isNull(CodeStr))
						{
							AppStartup.Counter.Count();
						}
						AppStartup.Counter.CMsg2(code);
						// Cancelling leaves the loop early, but the SeikPutInputDate call after
						// the loop still writes the group collected so far.
						if (AppStartup.Counter.Canceled)
						{
							break;
						}
						// dayKind from CaleFindNewNr decides below whether the row counts at all.
						// Only kind 0, or kind 2 when Options.UsePrevDay is set, is accumulated.
						dayIndex = Calendar.CaleFindNewNr(reader.PDate, -1, out dayKind);
						bumo = reader.Bumo;
						nextBumo = reader.NextBumo;
						// HOKAN is only kept for items whose DoMultiplicity is in MultiHikiSet.
						// For PickKu values in PickKoSet it is looked up through database.GetHokan
						// instead of taken from the row.
						if (TextExtensions.In(reader.DoMultiplicity, AppGlobals.MultiHikiSet))
						{
							if (TextExtensions.In(reader.PickKu, AppGlobals.PickKoSet))
							{
								hokan = database.GetHokan(reader.Code, reader.Bumo);
							}
							else
							{
								hokan = reader.Hokan;
							}
						}
						else
						{
							hokan = "";
						}
						// A day index before TodayPoint is pulled up to TodayPoint, so such volume
						// is added to today's bucket.
						if (dayIndex < TodayPoint)
						{
							dayIndex = TodayPoint;
						}
						if (dayKind == 0 || (dayKind == 2 && Options.UsePrevDay))
						{
							// When a new key starts, the previous group is written first. Then a
							// SKUBU 6 row is inserted only if the count query finds none, so
							// repeated runs do not duplicate it. Finally hikiSeik is reset to the
							// new key.
							if (prevCode != code || prevBumo != bumo || prevNextBumo != nextBumo)
							{
								if (TextExtensions.isNotNull(prevCode))
								{
									SeikPutInputDate(addSeik, hikiSeik);
								}
								if (database.GetInt("select count(CODE) from " + AppStartup.SeikTbl + " Where CODE=" + database.MojiIns(code) + " and BUMO=" + database.MojiIns(bumo) + " and SKUBU=6 and NEXTBUMO=" + database.MojiIns(nextBumo)) == 0)
								{
									database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + database.DateUserStr(false) + ") Values (" + database.MojiIns(code) + ",6," + database.MojiIns(bumo) + "," + database.MojiIns(nextBumo) + "," + database.MojiIns(hokan) + database.DateUserVal(false) + ")", true);
								}
								hikiSeik.Clear(0);
								hikiSeik.Code = code;
								hikiSeik.Bumo = bumo;
								hikiSeik.NextBumo = nextBumo;
								hikiSeik.Hokan = hokan;
								hikiSeik.SKubu = 6;
								// For plural-type items, a journal entry is written when the row's
								// BUMO differs from the head table's MAINBUMO.
								if (TextExtensions.In(reader.DoMultiplicity, AppGlobals.PluralSet) && reader.MainBumo != bumo)
								{
									WriteJrnl(true, 44, MessageTranslator.TransMsg(44022), new string[6]
									{
										MessageTranslator.TransMsg(1612),
										code,
										MessageTranslator.TransMsg(14385),
										bumo,
										MessageTranslator.TransMsg(44023),
										reader.MainBumo
									}, 1);
								}
							}
							// Rows of one key on different dates, or with different HOKAN or
							// PICKKU, all add into the same record. For example, 5 and 3 units
							// mapped to the same day index give PV of 8 there.
							hikiSeik.PV[dayIndex] += reader.Volume2;
							// The prev values are only updated for accepted rows, so a rejected
							// row never opens or closes a group.
							prevCode = code;
							prevBumo = bumo;
							prevNextBumo = nextBumo;
						}
						if (reader.Next())
						{
							continue;
						}
						break;
					}
					// Writes the last group, which the key-change check inside the loop never
					// reaches.
					SeikPutInputDate(addSeik, hikiSeik);
				}
			}
			finally
			{
				if (TextExtensions.isNull(CodeStr))
				{
					// Counter.Max is only called on full runs, matching the Counter.Start above.
					AppStartup.Counter.Max();
				}
				reader.Free();
				Calendar.MouseD();
			}
		}
		/// <summary>
		/// Debug helper that logs code and Recover for every SKUBU 6 record in SeikMemory. The
		/// do-while handles the record FirstMemory positions on before the first NextMemory call.
		/// </summary>
		public void debseik()
		{
			memoryStore.SeikMemory.FirstMemory();
			do
			{
				if (memoryStore.SeikMemory.All0.SKubu == 6)
				{
					AppStartup.Log.DebLog("Code=" + memoryStore.SeikMemory.All0.Code + " recover=" + Calendar.ConvS(memoryStore.SeikMemory.All0.Recover));
				}
			}
			while (memoryStore.SeikMemory.NextMemory());
		}

		/// <summary>
		/// For items whose dDoFukusuu is in NotNextBumoSet, tries to move a record with a specific
		/// NEXTBUMO onto AppGlobals.NotNextBumo, both in the tables and in SeikMemory. A journal
		/// entry records the outcome either way.
		/// </summary>
		public void ReadSeikData_mNextBumoCheck(TSeikRc dSeikRc, int dDoFukusuu)
		{
			if (TextExtensions.In(dDoFukusuu, AppGlobals.NotNextBumoSet) && dSeikRc.NextBumo != AppGlobals.NotNextBumo)
			{
				string resultMessage;
				string oldNextBumo = dSeikRc.NextBumo;
				// Conversion needs ttDoNNBHenkan, an item outside BunkHikiSet, and no SeikTbl row
				// already under NotNextBumo. SKUBU 1 also needs no open (KBAN=0) SlipTbl row, and
				// SKUBU 6 no HikiTbl row, already under NotNextBumo. Each check runs only while
				// the earlier ones have passed.
				bool canConvert = ttDoNNBHenkan && !TextExtensions.In(dDoFukusuu, AppGlobals.BunkHikiSet);
				if (canConvert)
				{
					canConvert = database.GetInt("select count( * ) from " + AppStartup.SeikTbl + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo)) == 0;
				}
				if (canConvert && dSeikRc.SKubu == 1)
				{
					canConvert = database.GetInt("select Count( * ) from " + AppStartup.SlipTbl + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo) + " and KBAN=0 ") == 0;
				}
				if (canConvert && dSeikRc.SKubu == 6)
				{
					canConvert = database.GetInt("select Count( * ) from " + AppStartup.HikiTbl + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo)) == 0;
				}
				if (canConvert)
				{
					// The source rows behind the record are moved first: SlipTbl for SKUBU 1,
					// HikiTbl for SKUBU 6, and the SKUBU 5 SeikTbl rows for SKUBU 3.
					if (dSeikRc.SKubu == 1)
					{
						database.ExeSQL("update " + AppStartup.SlipTbl + " set NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo) + database.SetInputDate(false) + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(oldNextBumo) + " and KBAN=0 ");
					}
					if (dSeikRc.SKubu == 6)
					{
						database.ExeSQL("update " + AppStartup.HikiTbl + " set NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo) + database.SetInputDate(false) + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(oldNextBumo));
					}
					if (dSeikRc.SKubu == 3)
					{
						database.ExeSQL("update " + AppStartup.SeikTbl + " set NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo) + database.SetInputDate(false) + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and SKUBU=5 and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(oldNextBumo));
					}
					// SKUBU 0 and 6 rows, together with SKUBU 9 rows under the old NEXTBUMO, are
					// deleted rather than renamed. Every other SKUBU has its SeikTbl row re-keyed
					// in place.
					if (dSeikRc.SKubu == 0 || dSeikRc.SKubu == 6)
					{
						database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and SKUBU in(" + dSeikRc.SKubu + ",9) and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(oldNextBumo));
					}
					else
					{
						database.ExeSQL("update " + AppStartup.SeikTbl + " set NEXTBUMO=" + database.MojiIns(AppGlobals.NotNextBumo) + database.SetInputDate(false) + " where CODE=" + database.MojiIns(dSeikRc.Code) + " and SKUBU=" + dSeikRc.SKubu + " and BUMO=" + database.MojiIns(dSeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(oldNextBumo));
					}
					TSeikRc existingSeik;
					// When SeikMemory already holds a SKUBU 6 record under NotNextBumo, the days
					// TodayPoint..Maxb are added into it and the old record is removed. Otherwise
					// the record is deleted before its NextBumo changes, so it can be put back
					// under the new key.
					if (dSeikRc.SKubu == 6 && memoryStore.SeikMemory.GetSeikMemoryInLoop0(dSeikRc.Code, dSeikRc.Bumo, AppGlobals.NotNextBumo, dSeikRc.SKubu, out existingSeik))
					{
						for (int day = TodayPoint; day <= AppGlobals.Maxb; day++)
						{
							existingSeik.PV[day] += dSeikRc.PV[day];
						}
						memoryStore.SeikMemory.PutSeikMemory(existingSeik);
						memoryStore.SeikMemory.DeleteSeikMemory(dSeikRc);
					}
					else
					{
						memoryStore.SeikMemory.DeleteSeikMemory(dSeikRc);
						dSeikRc.NextBumo = AppGlobals.NotNextBumo;
						memoryStore.SeikMemory.PutSeikMemory(dSeikRc);
					}
				}
				if (canConvert)
				{
					resultMessage = MessageTranslator.TransMsg(21512);
				}
				else
				{
					resultMessage = MessageTranslator.TransMsg(23333);
				}
				WriteJrnl(true, 51, MessageTranslator.TransMsg(38155) + resultMessage, new string[8]
				{
					MessageTranslator.TransMsg(1612),
					dSeikRc.Code,
					MessageTranslator.TransMsg(16862),
					dSeikRc.SKubu.ToString(),
					MessageTranslator.TransMsg(5433),
					dSeikRc.Bumo,
					MessageTranslator.TransMsg(14517),
					oldNextBumo
				}, 1);
			}
		}

		/// <summary>
		/// Places a SKUBU 0 record. A main-bumo record, or any record of a MultiHikiSet item, is
		/// copied into SeikRc. Other bumos are merged into SubSeik, the total, and SubKakutei,
		/// limited to days up to the SelectKaku day for the item's FixedPeriod.
		/// </summary>
		public void ReadSeikData_mSeik0Set(TSeikRc SeikAll2, TItemMemoryRc MainItemRc, bool UkemiFMRP, ref TSeikRc SeikRc, ref TSeikRc SubSeik, ref TSeikRc SubKakutei)
		{
			if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.MultiHikiSet) || SeikAll2.Bumo == MainItemRc.MainBumo)
			{
				SeikAll2.CopySeikTo(ref SeikRc);
			}
			else if (TextExtensions.isNull(SubSeik.Code))
			{
				SeikAll2.CopySeikTo(ref SubSeik);
				SeikAll2.CopySeikTo(ref SubKakutei);
				// On first use, SubKakutei keeps only days up to its SelectKaku day. SubSeik is
				// cut the same way only for BunkSeikSet items when UkemiFMRP is set.
				for (int day = SubKakutei.SelectKaku(MainItemRc.FixedPeriod) + 1; day <= AppGlobals.Maxb; day++)
				{
					SubKakutei.PV[day] = default(decimal);
				}
				if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkSeikSet) && UkemiFMRP)
				{
					for (int day = SubSeik.SelectKaku(MainItemRc.FixedPeriod) + 1; day <= AppGlobals.Maxb; day++)
					{
						SubSeik.PV[day] = default(decimal);
					}
				}
			}
			else
			{
				TSeikRc source = SeikAll2;
				int lastDay;
				// Later records add only up to the fixed day for BunkSeikSet items, otherwise
				// through Maxb. Recover is summed, and SKaku and SDKaku are combined through
				// Calendar.Large and mirrored into SubKakutei.
				if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkSeikSet))
				{
					lastDay = source.SelectKaku(MainItemRc.FixedPeriod);
				}
				else
				{
					lastDay = AppGlobals.Maxb;
				}
				for (int day = 1; day <= lastDay; day++)
				{
					SubSeik.PV[day] += source.PV[day];
				}
				for (int day = 1; day <= source.SelectKaku(MainItemRc.FixedPeriod); day++)
				{
					SubKakutei.PV[day] += source.PV[day];
				}
				SubSeik.Recover += source.Recover;
				SubSeik.SKaku = Calendar.Large(SubSeik.SKaku, source.SKaku);
				SubKakutei.SKaku = SubSeik.SKaku;
				SubSeik.SDKaku = Calendar.Large(SubSeik.SDKaku, source.SDKaku);
				SubKakutei.SDKaku = SubSeik.SDKaku;
			}
		}

		/// <summary>
		/// Used for SKUBU 1 and 2. Rc receives a copy of a qualifying record, so a later qualifying
		/// record replaces an earlier one. Sub receives every record regardless of bumo: the first
		/// is copied and later ones are summed day by day over 1..Maxb.
		/// </summary>
		public void ReadSeikData_mSeik1Set(TSeikRc SeikAll2, TItemMemoryRc MainItemRc, ref TSeikRc Rc, ref TSeikRc Sub)
		{
			if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.MultiHikiSet) || SeikAll2.Bumo == MainItemRc.MainBumo)
			{
				SeikAll2.CopySeikTo(ref Rc);
			}
			if (TextExtensions.isNull(Sub.Code))
			{
				SeikAll2.CopySeikTo(ref Sub);
				return;
			}
			for (int day = 1; day <= AppGlobals.Maxb; day++)
			{
				Sub.PV[day] += SeikAll2.PV[day];
			}
		}

		/// <summary>
		/// Collects SKUBU 6 records but ignores non-main bumos for NotMultiHikiSet items. The first
		/// kept record is copied and later ones are summed over 1..Maxb.
		/// </summary>
		public void ReadSeikData_mSeik6Set(TSeikRc SeikAll2, TItemMemoryRc MainItemRc, ref TSeikRc HikiRc)
		{
			if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NotMultiHikiSet) && SeikAll2.Bumo != MainItemRc.MainBumo)
			{
				return;
			}
			if (TextExtensions.isNull(HikiRc.Code))
			{
				SeikAll2.CopySeikTo(ref HikiRc);
				return;
			}
			for (int day = 1; day <= AppGlobals.Maxb; day++)
			{
				HikiRc.PV[day] += SeikAll2.PV[day];
			}
		}

		/// <summary>
		/// Generic merge: copy the first record, then add PV per day. For example, two records with
		/// PV[5] of 10 and 4 give Seik.PV[5] = 14.
		/// </summary>
		public void ReadSeikData_mSeikSet(TSeikRc SeikAll2, ref TSeikRc Seik)
		{
			if (TextExtensions.isNull(Seik.Code))
			{
				SeikAll2.CopySeikTo(ref Seik);
				return;
			}
			for (int day = 1; day <= AppGlobals.Maxb; day++)
			{
				Seik.PV[day] += SeikAll2.PV[day];
			}
		}

		/// <summary>
		/// Gathers all SeikMemory records of MainItemRc.Code into the typed outputs and returns
		/// whether the item should be planned. All outputs are freshly built on entry, so nothing
		/// carries over between calls except the memory cursor and the class fields.
		/// </summary>
		public bool ReadSeikData(ref TItemMemoryRc MainItemRc, out TSeikRc SeikRc, out TSeikRc SubSeik, out TSeikRc SubKakutei, out TSeikRc HikiRc, out TSeikRc ZenkRc, out TSeikRc TotalZenk, out TSeikRc NeedRc, out TSeikRc SonoRc, out TSeikRc SusumiRc, out TSeikRc TotalSusumi, out TSeikRc jSusumiRc, int FMRPFixLevel, out TSeikRc MikomiRc, out TSeikRc YosokuRc)
		{
			bool result = false;
			TSeikRc emptySeik = new TSeikRc(0);
			string lastBumo, lastNextBumo, lastHokan;
			string notRead = "??NotRead??";
			SeikRc = new TSeikRc(0);
			SubSeik = new TSeikRc(0);
			SubKakutei = new TSeikRc(0);
			HikiRc = new TSeikRc(0);
			ZenkRc = new TSeikRc(0);
			TotalZenk = new TSeikRc(0);
			NeedRc = new TSeikRc(0);
			SonoRc = new TSeikRc(0);
			SusumiRc = new TSeikRc(0);
			TotalSusumi = new TSeikRc(0);
			jSusumiRc = new TSeikRc(0);
			MikomiRc = new TSeikRc(0);
			YosokuRc = new TSeikRc(0);
			bool hasYosoku = false;
			bool hasMikomi = false;
			// The memory is only re-filtered when the previous scan reached the end or holds no
			// data. Otherwise the call resumes at the current record, and AnySeikAri keeps its
			// value from the earlier call.
			if (memoryStore.SeikMemory.mEOF2 || !memoryStore.SeikMemory.mExistData)
			{
				AnySeikAri = memoryStore.SeikMemory.FilterSeikMemory2(MainItemRc.Code);
				if (!AnySeikAri)
				{
					return result;
				}
			}
			else
			{
				result = true;
			}
			lastBumo = notRead;
			lastNextBumo = notRead;
			lastHokan = notRead;
			TSeikRc seik0;
			bool seik0Read;
			int sKubu;
			if (AnySeikAri)
			{
				seik0Read = false;
				while (!memoryStore.SeikMemory.mEOF2)
				{
					ReadSeikData_mNextBumoCheck(memoryStore.SeikMemory.All2, MainItemRc.DoMultiple);
					// MainItemRc is reloaded when the record's BUMO differs, so UkemiFMRP and the
					// helpers use the item data of that bumo.
					if (MainItemRc.Code != SeikRc.Code || MainItemRc.Bumo != memoryStore.SeikMemory.All2.Bumo)
					{
						memoryStore.ItemMemory.GetItemMemory(MainItemRc.Code, memoryStore.SeikMemory.All2.Bumo, out MainItemRc);
					}
					if ((MainItemRc.FixLevel == 0 || MainItemRc.FixLevel > FMRPFixLevel) && TextExtensions.In(MainItemRc.DoSeiban, AppGlobals.f0_SeibanSet) && !Options.EasyMRP)
					{
						UkemiFMRP = true;
					}
					else
					{
						UkemiFMRP = false;
					}
					sKubu = memoryStore.SeikMemory.All2.SKubu;
					// SKUBU values without a case here, such as 5 and 9, are read past without
					// being merged. Only 13 and 14 set the flags that switch on the Mikomi and
					// forecast steps after the loop.
					switch(sKubu)
					{
					case 0:
						seik0Read = true;
						ReadSeikData_mSeik0Set(memoryStore.SeikMemory.All2, MainItemRc, UkemiFMRP, ref SeikRc, ref SubSeik, ref SubKakutei);
						break;
					case 1:
						ReadSeikData_mSeik1Set(memoryStore.SeikMemory.All2, MainItemRc, ref ZenkRc, ref TotalZenk);
						break;
					case 2:
						ReadSeikData_mSeik1Set(memoryStore.SeikMemory.All2, MainItemRc, ref SusumiRc, ref TotalSusumi);
						break;
					case 3:
						ReadSeikData_mSeikSet(memoryStore.SeikMemory.All2, ref NeedRc);
						break;
					case 4:
						ReadSeikData_mSeikSet(memoryStore.SeikMemory.All2, ref jSusumiRc);
						break;
					case 6:
						ReadSeikData_mSeik6Set(memoryStore.SeikMemory.All2, MainItemRc, ref HikiRc);
						break;
					case 7:
						ReadSeikData_mSeikSet(memoryStore.SeikMemory.All2, ref SonoRc);
						break;
					case 13:
						hasMikomi = true;
						ReadSeikData_mSeikSet(memoryStore.SeikMemory.All2, ref MikomiRc);
						break;
					case 14:
						hasYosoku = true;
						ReadSeikData_mSeikSet(memoryStore.SeikMemory.All2, ref YosokuRc);
						break;
					}
					lastBumo = memoryStore.SeikMemory.All2.Bumo;
					lastNextBumo = memoryStore.SeikMemory.All2.NextBumo;
					lastHokan = memoryStore.SeikMemory.All2.Hokan;
					if (!memoryStore.SeikMemory.NextSeikMemory2())
					{
						break;
					}
					// With DoCalcStock, the Pending* fields hold the CODE, BUMO, SKUBU and
					// NEXTBUMO of the last record seen. When the new current record repeats that
					// key and the Hiki condition holds, continue processes it straight away and
					// skips both the key update and the group-end check below.
					if (Options.DoCalcStock)
					{
						bool hikiSettled = !TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NextBumoSet) || !(HikiRc.NextBumo == AppGlobals.NotNextBumo) || !TextExtensions.isNotNull(HikiRc.Code);
						if (memoryStore.SeikMemory.All2.Code == PendingCode && memoryStore.SeikMemory.All2.Bumo == PendingDate && memoryStore.SeikMemory.All2.SKubu == LastDepth && memoryStore.SeikMemory.All2.NextBumo == PendingBumo && hikiSettled)
						{
							continue;
						}
						PendingCode = memoryStore.SeikMemory.All2.Code;
						PendingDate = memoryStore.SeikMemory.All2.Bumo;
						LastDepth = memoryStore.SeikMemory.All2.SKubu;
						PendingBumo = memoryStore.SeikMemory.All2.NextBumo;
					}
					// For MultiHikiSet items the scan stops when BUMO or NEXTBUMO changes. The
					// loop leaves the cursor on the next group's first record, so each call
					// handles one group. If no SKUBU 0 record was read for the finished group, one
					// is fetched from memory and merged before stopping.
					if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.MultiHikiSet) && (lastBumo != memoryStore.SeikMemory.All2.Bumo || lastNextBumo != memoryStore.SeikMemory.All2.NextBumo))
					{
						if (seik0Read || !memoryStore.SeikMemory.GetSeikMemory0(MainItemRc.Code, lastBumo, lastNextBumo, 0, out seik0))
						{
							break;
						}
						ReadSeikData_mNextBumoCheck(seik0, MainItemRc.DoMultiple);
						ReadSeikData_mSeik0Set(seik0, MainItemRc, UkemiFMRP, ref SeikRc, ref SubSeik, ref SubKakutei);
						seik0Read = false;
						break;
					}
				}
			}
			SeikAri = TextExtensions.isNotNull(SeikRc.Code);
			// When no SKUBU 0 record was found, a placeholder key is built. Its BUMO and NEXTBUMO
			// come from HikiRc, then NeedRc, then SonoRc; after that from the last record read
			// (NextBumoSet items only); otherwise from MAINBUMO with NotNextBumo.
			if (TextExtensions.isNull(SeikRc.Code))
			{
				SeikRc.Code = MainItemRc.Code;
				if (TextExtensions.isNotNullBumo(HikiRc.Bumo))
				{
					SeikRc.Bumo = HikiRc.Bumo;
					SeikRc.NextBumo = HikiRc.NextBumo;
				}
				else if (TextExtensions.isNotNullBumo(NeedRc.Bumo))
				{
					SeikRc.Bumo = NeedRc.Bumo;
					SeikRc.NextBumo = NeedRc.NextBumo;
				}
				else if (TextExtensions.isNotNullBumo(SonoRc.Bumo))
				{
					SeikRc.Bumo = SonoRc.Bumo;
					SeikRc.NextBumo = SonoRc.NextBumo;
				}
				if (TextExtensions.isNullBumo(SeikRc.Bumo))
				{
					if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NextBumoSet) && lastBumo != notRead && lastNextBumo != notRead)
					{
						SeikRc.Bumo = lastBumo;
						SeikRc.NextBumo = lastNextBumo;
						if (TextExtensions.isNull(SeikRc.Hokan) && lastHokan != notRead)
						{
							SeikRc.Hokan = lastHokan;
						}
					}
					else
					{
						SeikRc.Bumo = MainItemRc.MainBumo;
						SeikRc.NextBumo = AppGlobals.NotNextBumo;
					}
				}
				SeikRc.SKubu = 0;
				// For DoMultiple 0, a SubSeik with the same key becomes the main record. Otherwise
				// a non-main bumo's SKUBU 0 row is read directly from SeikTbl; either success is
				// journaled.
				if (MainItemRc.DoMultiple == 0)
				{
					if (SeikRc.Code == SubSeik.Code && SeikRc.Bumo == SubSeik.Bumo && SeikRc.NextBumo == SubSeik.NextBumo)
					{
						SubSeik.CopySeikTo(ref SeikRc);
						SeikAri = true;
						SubSeik.Clear(0);
					}
					else if (SeikRc.Bumo != MainItemRc.MainBumo)
					{
						SeikTable seikTable = new SeikTable();
						if (seikTable.GetSQL("SELECT * FROM " + AppStartup.SeikTbl + " Where CODE=" + database.MojiIns(SeikRc.Code) + " and BUMO=" + database.MojiIns(SeikRc.Bumo) + " and NEXTBUMO=" + database.MojiIns(SeikRc.NextBumo) + " and SKUBU=0", false, null))
						{
							SeikRc = seikTable.All;
							SeikAri = true;
							SubSeik.Clear(0);
						}
					}
					if (SeikAri)
					{
						WriteJrnl(true, 49, MessageTranslator.TransMsg(44024), new string[8]
						{
							MessageTranslator.TransMsg(1612),
							SeikRc.Code,
							MessageTranslator.TransMsg(44000),
							MainItemRc.MainBumo,
							MessageTranslator.TransMsg(5433),
							SeikRc.Bumo,
							MessageTranslator.TransMsg(14517),
							SeikRc.NextBumo
						}, 1);
					}
				}
				// With ttFixNewData, a new record gets SDKaku and SKaku from CaleOiageNr applied
				// to TodayPoint with 1 - DRate. Only BunkSeikSet items have it added to
				// SeikMemory.
				if (!SeikAri && ttFixNewData)
				{
					if (MainItemRc.Code != SeikRc.Code || MainItemRc.Bumo != SeikRc.Bumo)
					{
						memoryStore.ItemMemory.GetItemMemory(MainItemRc.Code, SeikRc.Bumo, out MainItemRc);
					}
					BumoCnRc.CaleN = GetCaleNo(MainItemRc.Code, HikiRc.Code, HikiRc.Bumo, SeikRc.Bumo, HikiRc.NextBumo, SeikRc.NextBumo, MainItemRc.DoMultiple, 4, 0);
					SeikRc.SDKaku = Calendar.CaleOiageNr(TodayPoint, -MainItemRc.DRate + decimal.One, BumoCnRc.CaleN, true);
					SeikRc.SKaku = SeikRc.SDKaku;
					if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkSeikSet))
					{
						memoryStore.SeikMemory.AddSeikMemory(SeikRc);
						SeikAri = true;
					}
				}
			}
			TSeikRc seikCopy = new TSeikRc(0);
			SeikRc.CopySeikTo(ref seikCopy);
			if (MainItemRc.Code != SeikRc.Code || MainItemRc.Bumo != SeikRc.Bumo)
			{
				memoryStore.ItemMemory.GetItemMemory(MainItemRc.Code, SeikRc.Bumo, out MainItemRc);
			}
			// NoKanri 9 excludes the item. When a PlantID is set, an item with a null bumo is
			// excluded as well. This replaces any earlier value of result.
			result = (MainItemRc.NoKanri != 9 && (!TextExtensions.isNotNull(Options.PlantID) || !TextExtensions.isNullBumo(MainItemRc.Bumo)));
			// UkemiFMRP is recomputed from the final MainItemRc, since the item may have been
			// reloaded for another bumo above.
			if ((MainItemRc.FixLevel == 0 || MainItemRc.FixLevel > FMRPFixLevel) && TextExtensions.In(MainItemRc.DoSeiban, AppGlobals.f0_SeibanSet) && !Options.EasyMRP)
			{
				UkemiFMRP = true;
			}
			else
			{
				UkemiFMRP = false;
			}
			if ((!UkemiFMRP && ttFixFusokuPlan) || TextExtensions.In(MainItemRc.DoSeiban, AppGlobals.bs_SeibanSet))
			{
				NotChange = true;
			}
			else
			{
				NotChange = false;
			}
			if (TextExtensions.isNull(ZenkRc.Code))
			{
				ZenkRc.Code = SeikRc.Code;
				ZenkRc.SKubu = 1;
				ZenkRc.Bumo = SeikRc.Bumo;
			}
			// For UkemiFMRP items with ChangeKaku 0 and FixedPeriod 0 or 1, SeikRc's days up to
			// the fixed day are taken from ZenkRc. For items with a non-zero ChangeKaku, days
			// TodayPoint..Maxb-1 are reset to the fresh emptySeik's values.
			if (UkemiFMRP && MainItemRc.ChangeKaku == 0)
			{
				if (TextExtensions.In(MainItemRc.FixedPeriod, new int[2]
				{
					0,
					1
				}))
				{
					for (int day = 1; day <= SeikRc.SelectKaku(MainItemRc.FixedPeriod); day++)
					{
						SeikRc.PV[day] = ZenkRc.PV[day];
					}
				}
			}
			else if (MainItemRc.ChangeKaku != 0)
			{
				for (int day = TodayPoint; day < AppGlobals.Maxb; day++)
				{
					SeikRc.PV[day] = emptySeik.PV[day];
				}
			}
			// For NotMultiHikiSet items, SusumiRc is replaced by the all-bumo total.
			if (TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NotMultiHikiSet))
			{
				TotalSusumi.CopySeikTo(ref SusumiRc);
			}
			if (HikiRc.NextBumo == AppGlobals.NotNextBumo)
			{
				HikiRc.NextBumo = NeedRc.NextBumo;
			}
			if (TextExtensions.isNullBumo(HikiRc.Hokan))
			{
				HikiRc.Hokan = NeedRc.Hokan;
			}
			// Forecast (SKUBU 14) quantities are added to NeedRc from one day after the result of
			// CaleOiageDenp. That function is given the calendar start day of the fixed-period PV
			// column, shifted by -Lead on the bumo's calendar. All three calendar variables refer
			// to the same Calendar object.
			if (hasYosoku)
			{
				AppUtilities oiageCalendar = Calendar;
				AppUtilities startCalendar = Calendar;
				AppUtilities pvCalendar = Calendar;
				string pvPrefix = "PV";
				bool found;
				int day = oiageCalendar.CaleOiageDenp(startCalendar.CaleFindStartNr(pvCalendar.GetDateFromPV(pvPrefix + SeikRc.SelectKaku(MainItemRc.FixedPeriod).ToString()), -1, out found), -MainItemRc.Lead, database.GetCaleNo(SeikRc.Bumo)) + 1;
				for (; day <= AppGlobals.Maxb; day++)
				{
					NeedRc.PV[day] += YosokuRc.PV[day];
				}
			}
			if (hasMikomi)
			{
				// The starting surplus is SeikRc.Recover minus the Recover of HikiRc and NeedRc.
				decimal surplus = SeikRc.Recover - HikiRc.Recover - NeedRc.Recover;
				int kakuDay = SeikRc.SelectKaku(MainItemRc.FixedPeriod);
				int firstMikomiDay = 0;
				int caleNo = database.GetCaleNo(MikomiRc.Bumo);
				// Mikomi quantities after the fixed day that fall on a day where GetCDays is zero
				// are moved to the day CaleOiage returns for that day.
				for (int day = kakuDay + 1; day <= AppGlobals.Maxb; day++)
				{
					if (MikomiRc.PV[day] != decimal.Zero && Calendar.GetCDays(caleNo, day) == decimal.Zero)
					{
						int workDay = Calendar.CaleOiage(day, decimal.One, caleNo, true, false, false);
						MikomiRc.PV[workDay] += MikomiRc.PV[day];
						MikomiRc.PV[day] = default(decimal);
					}
				}
				for (int day = kakuDay + 1; day <= AppGlobals.Maxb; day++)
				{
					if (MikomiRc.PV[day] != decimal.Zero)
					{
						firstMikomiDay = day;
						break;
					}
				}
				// Running balance up to the first Mikomi day. Within the fixed period it uses
				// SeikRc and SusumiRc; after it, only demand, jSusumiRc and SonoRc. With no Mikomi
				// left, firstMikomiDay stays 0 and nothing is added.
				for (int day = AppGlobals.TodayPoint; day < firstMikomiDay; day++)
				{
					if (day <= kakuDay)
					{
						surplus += SeikRc.PV[day] - SusumiRc.PV[day] - HikiRc.PV[day] - NeedRc.PV[day] + jSusumiRc.PV[day] + SonoRc.PV[day] - MikomiRc.PV[day];
					}
					else if (day > kakuDay && day < firstMikomiDay)
					{
						surplus += decimal.Zero - HikiRc.PV[day] - NeedRc.PV[day] + jSusumiRc.PV[day] + SonoRc.PV[day];
					}
				}
				// A positive surplus is consumed from the earliest Mikomi days onward. For
				// example, surplus 15 with PV[10]=10 and PV[12]=8 gives PV[10]=0 with 5 left, then
				// PV[12]=3.
				if (surplus > decimal.Zero)
				{
					for (int day = kakuDay + 1; day <= AppGlobals.Maxb; day++)
					{
						if (MikomiRc.PV[day] > decimal.Zero)
						{
							if (surplus <= MikomiRc.PV[day])
							{
								MikomiRc.PV[day] -= surplus;
								break;
							}
							surplus -= MikomiRc.PV[day];
							MikomiRc.PV[day] = default(decimal);
						}
						if (surplus == decimal.Zero)
						{
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Resizes the Divi work arrays only when Network.MaxDiviCount changes. The new arrays
		/// allow indices 0..Maxb and 0..MaxDivi, and any earlier contents are discarded.
		/// </summary>
		public void SetMaxDiviCount()
		{
			if (MaxDivi != AppStartup.Network.MaxDiviCount)
			{
				MaxDivi = AppStartup.Network.MaxDiviCount;
				DiviArray = new decimal[AppGlobals.Maxb + 1, MaxDivi + 1];
				DiviArray1 = new decimal[AppGlobals.Maxb + 1];
				DiviPV = new decimal[AppGlobals.Maxb + 1, MaxDivi + 1];
				TaishouArray = new decimal[MaxDivi + 1];
				DiviMaxVol = new decimal[MaxDivi + 1];
				DiviBumo = new string[MaxDivi + 1];
			}
		}
		#endregion
	}
}
