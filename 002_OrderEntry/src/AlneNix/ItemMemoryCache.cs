/*
 * Caches item records in memory, keyed by padded code plus department, with Index2 listing every
 * cached position for each code so lookups by main department, storage location or parent
 * department scan only that code's records. ReadMemoryItem applies keep, clear or reload rules to
 * the XITEM change times and can load a single code or every code, passing each row to
 * PutItemMemory. PutItemMemory updates an existing key or falls through to AddItemMemory, which
 * records the new position in Index2. DeleteItemMemory removes a code's records and its Index2
 * entry together. The two record builders copy fields from other record shapes into TItemMemoryRc.
 */
using System;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace AlneNix
{
	public class ItemMemoryCache : RecordCacheBase
    {
		/// <summary>
		/// Appends one line per non-null cached record to a .Log file: the Index0 entry for its
		/// rebuilt key or -1, then CODE and BUMO, all written in a single call.
		/// </summary>
		public void WriteMemoryLog() {
			string AppLogFile = 
					Path.Combine(System.Environment.CurrentDirectory + "\\" + MessageTranslator.TransMsg(39049) + "\\" , MessageTranslator.TransMsg(39052));

			string TitleLine = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + @"
Index0,CODE,BUMO
";
			string fileName = Path.ChangeExtension(AppLogFile, "Log");
			string DataLine = "";

			AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39053), AllRcList.Count, "" , true);

			System.IO.StreamWriter fs = new System.IO.StreamWriter( fileName, true, Encoding.UTF8);
			for( int rcCount = 0;	rcCount < AllRcList.Count;	rcCount++) {
				if(!TextExtensions.isNull( AllRcList[rcCount])) {
				DataLine = 
					((TItemMemoryRc)AllRcList[rcCount]).Code + "," + 
					((TItemMemoryRc)AllRcList[rcCount]).Bumo;
					string key = MakeItemKey(
						((TItemMemoryRc)AllRcList[rcCount]).Code,
						((TItemMemoryRc)AllRcList[rcCount]).Bumo);
					{
						{
							if (Index0.ContainsKey(key))
							{
								TitleLine = TitleLine + Index0[key].ToString() + ",";
                            }
							else
							{
								TitleLine = TitleLine + "-1,";
							}
							TitleLine = TitleLine + DataLine + "\r\n";
                        }
                        AppStartup.CounterForMemoryLib.Count();
					}
                }
			}
            fs.WriteLine(TitleLine);
			fs.Close();
			AppStartup.CounterForMemoryLib.Stop();
		}
		/// <summary>
		/// With CodeLen 5, ("A1","B") gives "A1   B"; the department is not padded.
		/// </summary>
		public string MakeItemKey(string dCode, string dBumo)
        {
			dCode = dCode.PadRight(AppStartup.Network.CodeLen);
			return dCode + dBumo;
        }
		/// <summary>
		/// Index2 holds positions into the record list, so it is emptied along with the base store;
		/// the flag marking a full item load is cleared too.
		/// </summary>
		public override void ClearMemory()
        {
			base.ClearMemory();
			Index2.Clear();
			AppGlobals.GottenMemoryItem = false;
        }
        /// <summary>
        /// A null department routes to the main-department search; otherwise the exact key is used,
        /// and a miss returns false with a cleared record.
        /// </summary>
        public bool GetItemMemory(string dCode, string dBumo, out TItemMemoryRc ItemRc) {
			if (TextExtensions.isNullBumo(dBumo))
            {
				return GetMainBumoItemMemory(dCode, out ItemRc);
            }
			else
            {
				string key = MakeItemKey(dCode, dBumo);
				Object o;
				bool result = GetMemory(key, out o);
				if (result)
                {
					ItemRc = (TItemMemoryRc)o;
					return result;
                }
                else
                {
					ItemRc = new TItemMemoryRc();
					ItemRc.Clear();
					return result;
                }
			}
		}
		/// <summary>
		/// Scans only the positions Index2 lists for the code and returns the first record whose
		/// Bumo equals its own MainBumo.
		/// </summary>
		public bool GetMainBumoItemMemory(string dCode, out TItemMemoryRc ItemRc) {
			Object o = null;
			foreach (int i in Index2.GetList(dCode)) {
				o = AllRcList[i];
				if (((TItemMemoryRc)o).Code == dCode && 
					((TItemMemoryRc)o).MainBumo == 
					((TItemMemoryRc)o).Bumo)
                {
					ItemRc = (TItemMemoryRc)o;
					return true;
                }
			}
			ItemRc = new TItemMemoryRc();
			ItemRc.Clear();
			return false;
		}
		/// <summary>
		/// Same scan as the main-department search, but matches the storage location Hokan.
		/// </summary>
		public bool GetFromHokanItemMemory(string dCode, string dHokan, out TItemMemoryRc ItemRc) {
			Object o = null;
			foreach (int i in Index2.GetList(dCode)) {
				o = AllRcList[i];
				if (((TItemMemoryRc)o).Code == dCode 
					&& ((TItemMemoryRc)o).Hokan == dHokan)
                {
					ItemRc = (TItemMemoryRc)o;
					return true;
                }
			}
			ItemRc = new TItemMemoryRc();
			ItemRc.Clear();
			return false;
		}
		/// <summary>
		/// Same scan, matching the record's NextBumo against the given parent department.
		/// </summary>
		public bool GetFromOyaBumoItemMemory(string dCode, string dOyaBumo, out TItemMemoryRc ItemRc) {
			Object o = null;
			foreach (int i in Index2.GetList(dCode)) {
				o = AllRcList[i];
				if (((TItemMemoryRc)o).Code == dCode && 
					((TItemMemoryRc)o).NextBumo == dOyaBumo)
                {
					ItemRc = (TItemMemoryRc)o;
					return true;
                }
			}
			ItemRc = new TItemMemoryRc();
			ItemRc.Clear();
			return false;
		}
		/// <summary>
		/// Loads a single code as a full read; because a code is given, neither fetch time nor
		/// GottenMemoryItem is changed.
		/// </summary>
		public bool ReadMemoryCode(string Code) {
			const bool FromFmrp = false;
			return ReadMemoryItem(true, Code, FromFmrp);
		}
		/// <summary>
		/// Only updates an existing key. Stamping the fetch time when it is still zero matters
		/// because ReadMemoryItem skips refresh checks while it is zero, so a cache filled this way
		/// still gets refreshed later.
		/// </summary>
		public bool _PutItemMemory(TItemMemoryRc ItemRc) {
			string key = MakeItemKey(ItemRc.Code, ItemRc.Bumo);
			if (mGottenTime == 0)
            {
				SetGottenTime();
            }
			return _PutMemory(key, ItemRc);
		}
		/// <summary>
		/// A false result from the update means the key is new, so the record is added instead.
		/// </summary>
		public void PutItemMemory(TItemMemoryRc ItemRc) {
			if (!_PutItemMemory(ItemRc))
            {
				AddItemMemory(ItemRc);
			}
			if (mGottenTime == 0)
			{
				SetGottenTime();
			}
		}
		public void AddItemMemory(TItemMemoryRc ItemRc) {
			string key = MakeItemKey(ItemRc.Code, ItemRc.Bumo);
			AddMemory(key, ItemRc);
			// The recorded position is the last index of AllRcList after AddMemory; each
			// department of a code adds another position under the same code entry.
			Index2.Add(ItemRc.Code, AllRcList.Count - 1);
			if (mGottenTime == 0)
			{
				SetGottenTime();
			}
		}
		/// <summary>
		/// Each listed position is turned back into its code-plus-department key for DeleteMemory;
		/// the code's Index2 entry is removed only after all of them.
		/// </summary>
		public void DeleteItemMemory(string dCode) {
			Object o = null;
			foreach (int i in Index2.GetList(dCode)) {
				o = AllRcList[i];
				string key = MakeItemKey(((TItemMemoryRc)o).Code, ((TItemMemoryRc)o).Bumo);
				DeleteMemory(key);
			}
			Index2.Entries.Remove(dCode);
		}

		private string PlantID = "";
		/// <summary>
		/// Maps each item code to the AllRcList positions of its cached records.
		/// </summary>
		public MultiValueMap Index2 = new MultiValueMap();
		/// <summary>
		/// Refresh rules match the other caches: with DoRead false it returns early if nothing was
		/// fetched or nothing changed, clears on a key change, and without ReReadMemoryOnBeginTrans
		/// clears on a value change and returns without querying. Code limits the query to one
		/// item, and FromFmrp is passed through to SelectSQL. Returns false only on user cancel.
		/// </summary>
		public bool ReadMemoryItem(bool DoRead, string Code = "", bool FromFmrp = false)
        {
			if (!DoRead && mGottenTime == 0)
            {
				return true;
            }

			// A full read for a different plant than the one last loaded starts from an empty
			// cache.
			if (DoRead && TextExtensions.isNotNull(PlantID) && PlantID != AppStartup.Network.PlantID)
            {
				ClearMemory();
            }

			decimal iKeyChangedTime = AppStartup.ClientDb.GetKeyChangedTime("XITEM");
			decimal iValChangedTime = AppStartup.ClientDb.GetValChangedTime("XITEM");

			if (!DoRead)
            {
				if (mGottenTime == 0 || (mGottenTime >= iKeyChangedTime &&
					mGottenTime >= iValChangedTime))
                {
					return true;
                }
            }

			// Keys changed after the last fetch, so merging new rows alone could leave entries
			// under old keys.
			if (0 < mGottenTime && mGottenTime < iKeyChangedTime)
            {
				ClearMemory();
            }

			if (!DoRead && !AppGlobals.ReReadMemoryOnBeginTrans)
            {
				if (mGottenTime < iValChangedTime)
				{
					ClearMemory();
				}
				return true;
			}
			PlantID = AppStartup.Network.PlantID;
			InventoryCalculator LL = AppStartup.LedgerDb;
			bool NoError = true;
			string strSQL;
			string strSQL1;
			string w1;
			w1 = "";

			// The code is added through QuoteValue rather than concatenated raw.
			if (TextExtensions.isNotNull(Code)) {
				w1 = " and h.CODE=" + LL.QuoteValue(Code);
			}
			ItemTable MB = new ItemTable();
			strSQL1 = w1;
			// An incremental read takes rows where either the i or the h table's INPUTDATE is at
			// or after the fetch time, so a change on either side is picked up.
			if (!DoRead && mGottenTime != 0) {
				strSQL1 = w1 +
					" and (i.INPUTDATE>=" + LL.ParenthesizeNumber(mGottenTime) +
					" or h.INPUTDATE>=" + LL.ParenthesizeNumber(mGottenTime) + ")";
			} else if (DoRead && mAllGottenTime != 0) {
				strSQL1 = w1 +
					" and (i.INPUTDATE>=" + LL.ParenthesizeNumber(mAllGottenTime) +
					" or h.INPUTDATE>=" + LL.ParenthesizeNumber(mAllGottenTime) + ")";
			}
			strSQL = MB.SelectSQL(strSQL1, FromFmrp);

			// For reads not limited to one code, the timestamps are taken before the query runs, so
			// rows changed during the read are fetched again next time rather than missed.
			if (!TextExtensions.isNotNull(Code)) {
				SetGottenTime();
				SetAllGottenTime();
			}

			int i = -1;
			if (MB.GetSQL(strSQL)) {
                i = MB.RecordCount;
				AppStartup.CounterForMemoryLib.Start("Reading to Memory", i, "", true);
				AppStartup.CounterForMemoryLib.CMsg("Set Item Memory/" + i.ToString());
				while (true)
                {
					AppStartup.CounterForMemoryLib.Count();
				    if (AppStartup.CounterForMemoryLib.Canceled)
				    {
				        NoError = false;
						AppStartup.Log.Write( 1  , MessageTranslator.TransMsg(14944), true );
						ClearMemory();
						break;
					}
                    PutItemMemory(MB.AllMemory());

                    if (!MB.Next())
					{
						break;
					}
                }
			}
			UpDated = 0;
			MB.Free();
			AppStartup.CounterForMemoryLib.Stop();
			RTime.Lap("Set Item Memory " + i.ToString());
			// Only a full read of every code that finished without cancel marks the item cache as
			// loaded.
			if (DoRead & NoError & !TextExtensions.isNotNull(Code))
            {
				AppGlobals.GottenMemoryItem = true;
			}
			AppStartup.Log.Write( 0  , MessageTranslator.TransMsg(38940) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true );
			return NoError;
		}

		/// <summary>
		/// Fills a new TItemMemoryRc from an edited row without adding it to the cache. Several
		/// fields take differently named sources, for example Rate from Rounding, StartStock from
		/// StockQuantity and ExpiryPeriod from PeriodCode.
		/// </summary>
		public void MemoryItemAll(DataRowEditor AllData, out TItemMemoryRc ItemRc) {
			ItemRc = new TItemMemoryRc();
			ItemRc.Code          =AllData.Code;
			ItemRc.Name          =AllData.Name;
			ItemRc.Bunr          =AllData.Bunr;
			ItemRc.Bumo          =AllData.Bumo;
			ItemRc.HcTenKanri    =AllData.HcTenKanri;
			ItemRc.PDigits       =AllData.PieceDigits;
			ItemRc.NextBumo      =AllData.NextBumo;
			ItemRc.PlantID       =AllData.PlantID;
			ItemRc.Bunr          =AllData.Bunr;
			ItemRc.FixLevel      =AllData.FixLevel;
			ItemRc.Rate          =AllData.Rounding;
			ItemRc.DRate          =AllData.DisplayRounding;
			ItemRc.FixedPeriod          =AllData.FixedMaterialCost;
			ItemRc.StartStock        =AllData.StockQuantity;
			ItemRc.MaxZaik       =AllData.MaxZaik;
			ItemRc.MinZaik       =AllData.MinZaik;
			ItemRc.ZaikMin       =AllData.ZaikMin;
			ItemRc.Kuriage       =AllData.Kuriage;
			ItemRc.Replenish        =AllData.SupplementQuantity;
			ItemRc.ChangeKaku    =AllData.ChangeKaku;
			ItemRc.HikiKu        =AllData.HikiKu;
			ItemRc.KoutHiki      =AllData.KoutHiki;
			ItemRc.MinasiKubu    =AllData.MinasiKubu;
			ItemRc.MinasiGendo   =AllData.MinasiGendo;
			ItemRc.PickKu        =AllData.PickKu;
			ItemRc.PickLotS      =AllData.PickLotS;
			ItemRc.NoKanri       =AllData.NoKanri;
			ItemRc.ExpiryPeriod         =AllData.PeriodCode;
			ItemRc.ExpiryPeriod2        =AllData.Kouki2;
			ItemRc.TaniKouki     =AllData.TaniKouki;
			ItemRc.Lead          =AllData.Lead;
			ItemRc.Lead2         =AllData.Lead2;
			ItemRc.Furyou        =AllData.Furyou;
			ItemRc.LotCount          =AllData.LotH;
			ItemRc.LotSize          =AllData.LotS;
			ItemRc.LotSize2         =AllData.LotS2;
			ItemRc.MaxLotH       =AllData.MaxLotH;
			ItemRc.MaxLotS       =AllData.MaxLotS;
			ItemRc.LotCountTotal         =AllData.LotHT;
			ItemRc.LotKikan      =AllData.LotKikan;
			ItemRc.Vendor        =AllData.Vendor;
			ItemRc.Hokan         =AllData.Hokan;
			ItemRc.MainBumo      =AllData.MainBumo;
			ItemRc.DoMultiple     =AllData.DoMultiplicity;
			ItemRc.DoRirekiKo    =AllData.DoRirekiKo;
			ItemRc.ProjOnly      =AllData.ProjOnly;
			ItemRc.DoSeiban      =AllData.DoSeiban;
			ItemRc.SerialBlockCount       =AllData.ProductionClass;
			ItemRc.ParentFlag          =AllData.ParentFlag;
			ItemRc.DoRirekiOya   =AllData.DoRirekiOya;
			ItemRc.JCode         =AllData.JCode;
			ItemRc.PCapa         =AllData.PCapa;
			ItemRc.LevelJ         =AllData.AmountJ;
			ItemRc.KanzanZ       =AllData.KanzanZ;
			ItemRc.KanzanP       =AllData.KanzanP;	
			ItemRc.KanzanZA      =AllData.KanzanZA;
			ItemRc.KanzanJ       =AllData.KanzanJ;
			ItemRc.KanzanV       =AllData.KanzanV;
			ItemRc.KanzanK       =AllData.KanzanK;
			ItemRc.DoLotSplit         =AllData.LotCount;
			ItemRc.Tani1         =AllData.Tani1;
			ItemRc.Tani2         =AllData.Tani2;
			ItemRc.DefaultAKu         =AllData.DefaultAKu;
			ItemRc.DefaultAKu2        =AllData.DefaultAKu2;
			ItemRc.DefaultJKu         =AllData.DefaultJKu;
			ItemRc.DefaultJKu2        =AllData.DefaultJKu2;
			ItemRc.TankaH        =AllData.TankaH;
			ItemRc.KigenKubu     =AllData.KigenKubu;
			ItemRc.Kigen         =AllData.Kigen;
			ItemRc.HikiLotS      =AllData.HikiLotS;
			ItemRc.Uchikiri      =AllData.Uchikiri;
			ItemRc.StZaikEnd     =AllData.STZaikEnd;
		}
		/// <summary>
		/// Merges a header and an item record: name, plant, main department, multi-allocation,
		/// history, serial and lot flags and Tani1 come from HeadRc, the rest from ItemRc, and the
		/// result goes through PutItemMemory.
		/// </summary>
		public void AddItemMemory(THeadRc HeadRc, TItemRc ItemRc) {
			TItemMemoryRc rc;
			rc = new TItemMemoryRc();
			rc.Code          =ItemRc.Code;
			rc.Name          =HeadRc.Name;
			rc.Bunr          =ItemRc.Bunr;
			rc.Bumo          =ItemRc.Bumo;
			rc.HcTenKanri    =ItemRc.HcTenKanri;
			rc.PDigits       =ItemRc.PKet;
			rc.PlantID       =HeadRc.PlantID;
			rc.Bunr          =ItemRc.Bunr;
			rc.FixLevel      =ItemRc.FixLevel;
			rc.Rate          =ItemRc.Kaku;
			rc.DRate         =ItemRc.DKaku;
			rc.StartStock        =ItemRc.StZaik;
			rc.MaxZaik       =ItemRc.MaxZaik;
			rc.MinZaik       =ItemRc.MinZaik;
			rc.ZaikMin       =ItemRc.ZaikMin;
			rc.Kuriage       =ItemRc.Kuriage;
			rc.Replenish        =ItemRc.Hojyuu;
			rc.ChangeKaku    =ItemRc.ChangeKaku;
			rc.HikiKu        =ItemRc.HikiKu;
			rc.KoutHiki      =ItemRc.KoutHiki;
			rc.MinasiKubu    =ItemRc.MinasiKubu;
			rc.MinasiGendo   =ItemRc.MinasiGendo;
			rc.PickKu        =ItemRc.PickKu;
			rc.PickLotS      =ItemRc.PickLotS;
			rc.NoKanri       =ItemRc.NoKanri;
			rc.ExpiryPeriod         =ItemRc.Kouki;
			rc.ExpiryPeriod2        =ItemRc.Kouki2;
			rc.TaniKouki     =ItemRc.TaniKouki;
			rc.Lead          =ItemRc.Lead;
			rc.Lead2         =ItemRc.Lead2;
			rc.Furyou        =ItemRc.Furyou;
			rc.LotCount          =ItemRc.LotH;
			rc.LotSize          =ItemRc.LotS;
			rc.LotSize2         =ItemRc.LotS2;
			rc.MaxLotH       =ItemRc.MaxLotH;
			rc.MaxLotS       =ItemRc.MaxLotS;
			rc.LotCountTotal         =ItemRc.LotHT;
			rc.LotKikan      =ItemRc.LotKikan;
			rc.Vendor        =ItemRc.Vendor;
			rc.Hokan         =ItemRc.Hokan;
			rc.MainBumo      =HeadRc.MainBumo;
			rc.DoMultiple     =HeadRc.DoFukusuu;
			rc.DoRirekiKo    =HeadRc.DoRirekiKo;
			rc.ProjOnly      =HeadRc.ProjOnly;
			rc.DoSeiban      =HeadRc.DoSeiban;
			rc.SerialBlockCount       =HeadRc.SeibHku;
			rc.ParentFlag          =HeadRc.Oyak;
			rc.DoRirekiOya   =HeadRc.DoRirekiOya;
			rc.JCode         =ItemRc.JCode;
			rc.PCapa         =ItemRc.PCapa;
			rc.LevelJ         =ItemRc.GakuJ;
			rc.KanzanZ       =ItemRc.KanzanZ;
			rc.KanzanP       =ItemRc.KanzanP;
			rc.KanzanZA      =ItemRc.KanzanZA;
			rc.KanzanJ       =ItemRc.KanzanJ;
			rc.KanzanV       =ItemRc.KanzanV;
			rc.KanzanK       =ItemRc.KanzanK;
			rc.DoLotSplit         =HeadRc.DoLot;
			rc.Tani1         =HeadRc.Tani1;
			rc.Tani2         =ItemRc.Tani2;
			rc.DefaultAKu         =ItemRc.dfAKu;
			rc.DefaultAKu2        =ItemRc.dfAKu2;
			rc.DefaultJKu         =ItemRc.dfJKu;
			rc.DefaultJKu2        =ItemRc.dfJKu2;
			rc.TankaH        =ItemRc.TankaH;
			rc.KigenKubu     =ItemRc.KigenKubu;
			rc.Kigen         =ItemRc.Kigen;
			rc.NextBumo      =ItemRc.NextBumo;
			rc.HikiLotS      =ItemRc.HikiLotS;
			rc.Uchikiri      =ItemRc.Uchikiri;
			rc.StZaikEnd     =ItemRc.STZaikEnd;
			PutItemMemory(rc);
		}
    }
}
