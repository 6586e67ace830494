/*
 * Keeps code-change records in memory, keyed by padded code, department and next department, and
 * refreshes them from the XCHNG change times. ReadMemoryChng compares the stored fetch times with
 * the table's key and value change times to decide whether to keep, clear or reload the cache,
 * then passes each query row to PutChngMemory. PutChngMemory updates an existing entry or calls
 * AddChngMemory, which also indexes the record under its new code in Index2 for GetChngNewMemory.
 * GetChngMemory looks up by the old code.
 */
using System;
using System.Data.OracleClient;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlneNix
{
    public class ChngMemoryCache : RecordCacheBase
    {
		/// <summary>
		/// Position in Index2 found by the last GetChngNewMemory call, negative when that lookup
		/// missed.
		/// </summary>
		public int mCurrent2;

		public override void FirstMemory()
		{
			mCurrent = -1;
			mCurrent2 = -1;
		}
		/// <summary>
		/// Appends one line per non-null cached record to a .Log file under the working directory:
		/// the Index0 entry for the record's rebuilt key, or -1 if the key is absent, then CODE,
		/// BUMO and NEXTBUMO. All text is built in TitleLine and written in one call.
		/// </summary>
		public void WriteMemoryLog() {
			string AppLogFile = 
					Path.Combine(System.Environment.CurrentDirectory + "\\" + MessageTranslator.TransMsg(39049) + "\\" , MessageTranslator.TransMsg(47297));

			string TitleLine = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + @"
Index0,CODE,BUMO,NEXTBUMO
";
			string fileName = Path.ChangeExtension(AppLogFile, "Log");
			string DataLine = "";

			System.IO.StreamWriter fs = new System.IO.StreamWriter( fileName, true , Encoding.UTF8);

			AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(47298), AllRcList.Count, "" , true);
			for( int rcCount = 0;	rcCount < AllRcList.Count;	rcCount++) {
				if(!TextExtensions.isNull( AllRcList[rcCount])) {
				DataLine = 
					((CodeChangeRecord)AllRcList[rcCount]).Code + "," + 
					((CodeChangeRecord)AllRcList[rcCount]).Bumo + "," +
					((CodeChangeRecord)AllRcList[rcCount]).NextBumo;
					string key = MakeChngKey(
						((CodeChangeRecord)AllRcList[rcCount]).Code,
						((CodeChangeRecord)AllRcList[rcCount]).Bumo,
						((CodeChangeRecord)AllRcList[rcCount]).NextBumo);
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
		/// Code and department are right-padded to fixed lengths so the parts cannot run together;
		/// with CodeLen 5 and BumoLen 3, ("A1","B","X") gives "A1   B  X". The next department is
		/// appended unpadded.
		/// </summary>
		public string MakeChngKey(string dCode, string dBumo, string dNextBumo)
        {
			dCode = dCode.PadRight(AppStartup.Network.CodeLen);
			dBumo = dBumo.PadRight(AppStartup.Network.BumoLen);
			return dCode + dBumo + dNextBumo;
        }
        public bool GetChngMemory(string dCode, string dBumo, string dNextBumo, int dDoFukusuu, out CodeChangeRecord ChngRc) {
			string key;
			bool result;
			Object o;

			key = MakeChngKey(dCode, dBumo, dNextBumo);
			result = GetMemory(key, out o);
			// A miss under a multi-allocation mode falls back to the code's all-departments entry
			// with an empty next department, the form PutChngMemory stores such records in.
			if (!result && TextExtensions.In(dDoFukusuu, AppGlobals.MultiHikiSet))
            {
				key = MakeChngKey(dCode, AppStartup.Network.DefaultAllBumo, "");
				result = GetMemory(key, out o);
			}

			if(result)
            {
				ChngRc = ((CodeChangeRecord)o).All;
            }
			else
			{
				// On a miss the caller still gets a cleared record alongside false.
				ChngRc = new CodeChangeRecord();
				ChngRc.Clear();
			}
			return result;
		}

		/// <summary>
		/// Maps the new-code key to the record's position in AllRcList; only the first record added
		/// for a given key is kept.
		/// </summary>
		public SortedList<string, int> Index2 = new SortedList<string, int>();
		private string PlantID = "";

		public bool GetChngNewMemory(string dNewCode, string dBumo, string dNextBumo, int dDoFukusuu, out CodeChangeRecord ChngRc) {
			string key;
			bool result;
			mEOF = false;
			// Outside multi-allocation modes the caller's department values are replaced, so
			// lookups match records stored under the all-departments and no-next-department
			// values.
			if (TextExtensions.In(dDoFukusuu, AppGlobals.NotMultiHikiSet))
            {
				dBumo = AppStartup.Network.DefaultAllBumo;
				dNextBumo = AppGlobals.NotNextBumo;
            }

			key = MakeChngKey(dNewCode, dBumo, dNextBumo);
			mCurrent2 = Index2.IndexOfKey(key);
			if (mCurrent2 >= 0)
			{
				ChngRc = ((CodeChangeRecord)AllRcList[Index2.Values[mCurrent2]]).All;
				result = true;
			}
			else
			{
				ChngRc = new CodeChangeRecord();
				result = false;
			}
			return result;
		}

		public override void ClearMemory()
        {
			base.ClearMemory();
			Index0.Clear();
			mCurrent = 0;
			this.AllRcList.Clear();
			Index2.Clear();
			mCurrent2 = 0;
			mEOF = false;
			AppGlobals.GottenMemoryChng = false;
        }
        public void PutChngMemory(CodeChangeRecord ChngRc, int dDoFukusuu) {
            // For multi-allocation records whose department is the all-departments value, compared
            // in upper case, the next department is blanked so the key matches GetChngMemory's
            // fallback.
            if (TextExtensions.In(dDoFukusuu, AppGlobals.MultiHikiSet) && 
				TextExtensions.isDefaultAllBumo(ChngRc.Bumo.ToUpper(), true))
            {
				ChngRc.NextBumo = "";
			}

			string key = MakeChngKey(ChngRc.Code, ChngRc.Bumo, ChngRc.NextBumo);
			if (!_PutMemory(key, ChngRc.All))
            {
				AddChngMemory(key, ChngRc.All);
            }
		}
		public void AddChngMemory(string key, CodeChangeRecord ChngRc) {
			// The duplicate check keeps SortedList.Add from throwing on a repeated new-code key.
			int ct = AddMemory(key, ChngRc);
			key = MakeChngKey(ChngRc.NewCode, ChngRc.Bumo, ChngRc.NextBumo);
			if (Index2.IndexOfKey(key) < 0) {
                Index2.Add(key, ct);
			}
		}
		public void DeleteChngMemory(CodeChangeRecord ChngRc) {
			string key = MakeChngKey(ChngRc.Code, ChngRc.Bumo, ChngRc.NextBumo);
			DeleteMemory(key);
		}
		/// <summary>
		/// With DoRead false this is a refresh check that returns early when nothing has been
		/// fetched or the cache is newer than both change times. Returns false only when the user
		/// cancels the load.
		/// </summary>
		public bool ReadMemoryChng(bool DoRead)
        {		
			if(!DoRead && mGottenTime == 0)
            {
				return true;
            }
			// A full read for a plant other than the one last loaded starts from an empty cache.
			if (DoRead && TextExtensions.isNotNull(PlantID) && PlantID != AppStartup.Network.PlantID)
			{
				ClearMemory();
			}

			decimal iKeyChangedTime = AppStartup.ClientDb.GetKeyChangedTime("XCHNG");
			decimal iValChangedTime = AppStartup.ClientDb.GetValChangedTime("XCHNG");

			if (!DoRead)
            {
				if (mGottenTime == 0 || (mGottenTime >= iKeyChangedTime &&
					mGottenTime >= iValChangedTime))
				{
					return true;
				}
			}

			// A key change since the last fetch clears the cache, since merging new rows alone
			// would leave entries under old keys.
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
			InventoryCalculator LL = AppStartup.LedgerDb;
			bool NoError = true;
			string strSQL;
			string strSQL1;
			string strSQL2;

			PlantID = AppStartup.Network.PlantID;
			strSQL2 = "";
			// A refresh filters on the last fetch time, a full read on the last full-fetch time;
			// with neither set the whole table is read.
			if (!DoRead && mGottenTime != 0)
            {
				strSQL2 = " and c.INPUTDATE>="+LL.ParenthesizeNumber(mGottenTime);
			}
            else if(DoRead && mAllGottenTime != 0)
            {
				strSQL2 = " and c.INPUTDATE>=" + LL.ParenthesizeNumber(mAllGottenTime);
			}

			ChngTable HB = new ChngTable();

			strSQL1 = HB.FromWhereStr(strSQL2);

			strSQL = "Select " + HB.SelectStr + strSQL1;

			// Both fetch times are stamped before the query runs, so the next filter overlaps this
			// read instead of leaving a gap.
			SetGottenTime();
			SetAllGottenTime();

			int i = -1;
            if (HB.GetSQL(strSQL))
            {
                i = HB.RecordCount;
				AppStartup.CounterForMemoryLib.Start("Reading to Memory", i, "", true);
				AppStartup.CounterForMemoryLib.CMsg("Set Chng Memory/" + i.ToString());
				while (true)
				{
					AppStartup.CounterForMemoryLib.Count();
				    if (AppStartup.CounterForMemoryLib.Canceled)
				    {
				        NoError = false;
						// Cancelling empties the cache, so GottenMemoryChng stays unset.
						AppStartup.Log.Write( 1  , MessageTranslator.TransMsg(21635), true );
						ClearMemory();
						break;
					}
                    PutChngMemory(HB.AllMemory(), HB.DoMultiplicity);

					if (!HB.Next())
				    {
				        break;
				    }
                }
            }
            UpDated = 0;
            HB.Free();
			AppStartup.CounterForMemoryLib.Stop();
			RTime.Lap("Set Chng Memory " + i.ToString());
			if (DoRead & NoError)
            {
				AppGlobals.GottenMemoryChng = true;
			}
			AppStartup.Log.Write( 0  , MessageTranslator.TransMsg(47299) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true );
			return NoError;
		}

    }
}
