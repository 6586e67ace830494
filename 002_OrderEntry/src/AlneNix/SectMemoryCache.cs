/*
 * Caches department records keyed directly by department code and refreshes them from the XSECT
 * change times. ReadMemorySect uses the same keep, clear or reload rules as the other caches,
 * without a plant check, and queries the department table directly. PutSectMemory updates or adds
 * an entry.
 */
using System;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using System.Linq;

namespace AlneNix
{
    public class SectMemoryCache : RecordCacheBase
    {
		/// <summary>
		/// On a hit the record's All value is returned; on a miss, false with a cleared record.
		/// </summary>
		public bool GetSectMemory(string dBumo, out TSectRc SectRc) {
			Object o;
			bool result = GetMemory(dBumo, out o);
			if (result)
            {
				SectRc = ((TSectRc)o).All;
				return result;
            }
            else
            {
				SectRc = new TSectRc();
				SectRc.Clear();
				return result;
            }
		}
		/// <summary>
		/// Appends one line per non-null cached record to a .Log file, each the Index0 entry for
		/// its department or -1, then BUMO.
		/// </summary>
		public void WriteMemoryLog() {
			string AppLogFile = 
					Path.Combine(System.Environment.CurrentDirectory + "\\" + MessageTranslator.TransMsg(39049) + "\\" , MessageTranslator.TransMsg(38941));

			string TitleLine = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + @"
Index0,BUMO
";
			string fileName = Path.ChangeExtension(AppLogFile, "Log");
			string DataLine = "";

			System.IO.StreamWriter fs = new System.IO.StreamWriter( fileName, true , Encoding.UTF8);
			AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39054), AllRcList.Count, "" , true);
			for( int rcCount = 0;	rcCount < AllRcList.Count;	rcCount++) {
				if(!TextExtensions.isNull( AllRcList[rcCount])) {
				DataLine = 
					((TSectRc)AllRcList[rcCount]).Bumo;
					string key = ((TSectRc)AllRcList[rcCount]).Bumo;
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
		/// Also clears the flag marking a full department load.
		/// </summary>
		public override void ClearMemory()
        {
			base.ClearMemory();
			AppGlobals.GottenMemorySect = false;
        }
        /// <summary>
        /// Stamping the fetch time when still zero lets later refresh checks run for a cache filled
        /// this way.
        /// </summary>
        public void PutSectMemory(TSectRc SectRc) {
			if (!_PutMemory(SectRc.Bumo, SectRc.All))
            {
                AddMemory(SectRc.Bumo, SectRc.All);
            }
			if (mGottenTime == 0)
			{
				SetGottenTime();
			}
		}
		public void DeleteSectMemory(TSectRc SectRc) {
			string key = SectRc.Bumo;
			DeleteMemory(key);
		}
		/// <summary>
		/// With DoRead false this only refreshes: it returns early if nothing was fetched or
		/// nothing changed, and without ReReadMemoryOnBeginTrans it clears on a value change
		/// instead of querying. Returns false only on user cancel.
		/// </summary>
		public bool ReadMemorySect(bool DoRead)
        {
			if (!DoRead && mGottenTime == 0)
			{
				return true;
			}

			decimal iKeyChangedTime = AppStartup.ClientDb.GetKeyChangedTime("XSECT");
			decimal iValChangedTime = AppStartup.ClientDb.GetValChangedTime("XSECT");

			if (!DoRead)
            {
				if (mGottenTime == 0 || (mGottenTime >= iKeyChangedTime &&
					mGottenTime >= iValChangedTime))
				{
					return true;
				}
			}

			// A key change since the last fetch clears the cache before any reload.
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
			string strSQL1;
			string strSQL;

			strSQL1 = "";
			// The INPUTDATE filter applies only when more than 10 records are cached; with 8
			// cached rows, for example, no WHERE clause is added and the whole table is read
			// again.
			if (!DoRead && mGottenTime != 0 && AllRcList.Count > 10)
			{
				strSQL1 = " where INPUTDATE>=" + LL.ParenthesizeNumber(mGottenTime);
			}
			else if (DoRead && mAllGottenTime != 0 && AllRcList.Count > 10)
			{
				strSQL1 = " where INPUTDATE>=" + LL.ParenthesizeNumber(mAllGottenTime);
			}
			strSQL = "from "+AppStartup.SectTbl + strSQL1;

			// Fetch times are stamped before the query, so rows changed while it runs are read
			// again next time.
			SetGottenTime();
			SetAllGottenTime();

			int i = -1;
            SectionTable MB = new SectionTable();
            // INPUTDATE is appended to the select list after the table's standard columns.
            if (MB.GetSQL("Select " + SectionTable.SelectStr + ",INPUTDATE " + strSQL)) {
				i = MB.RecordCount;
				AppStartup.CounterForMemoryLib.Start("Reading to Memory", i, "", true);
				AppStartup.CounterForMemoryLib.CMsg("Set Sect Memory/" + i.ToString());
				while (true)
                {
					AppStartup.CounterForMemoryLib.Count();
				    if (AppStartup.CounterForMemoryLib.Canceled)
				    {
				        NoError = false;
						AppStartup.Log.Write( 1  , MessageTranslator.TransMsg(14945), true );
						// Cancelling empties the cache and leaves GottenMemorySect unset.
						ClearMemory();
						break;
				    }
					PutSectMemory(MB.AllMemory());

				    if (!MB.Next())
				    {
				        break;
				    }
                }
            }
            UpDated = 0;
            MB.Free();
			AppStartup.CounterForMemoryLib.Stop();
			RTime.Lap("Set Sect Memory " + i.ToString());
			// Only a full read that was not cancelled marks the department cache as loaded.
			if (DoRead & NoError)
            {
				AppGlobals.GottenMemorySect = true;
			}

			AppStartup.Log.Write( 0  , MessageTranslator.TransMsg(38942) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true );
			return NoError;
		}
    }
}
