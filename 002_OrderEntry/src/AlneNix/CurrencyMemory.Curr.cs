/*
 * Caches currency records in memory, on top of the shared record cache, keyed by the currency code
 * padded to a fixed width plus a date string. ReadMemoryCurr uses the XCURR key and value change
 * times to decide whether the cache is still current, must be emptied, or must be filled from the
 * currency table. When it fills the cache, it passes each row to PutCurrMemory. GetCurrMemory
 * serves lookups and DeleteCurrMemory drops one key. ClearMemory also lowers the global currency
 * loaded flag, and WriteMemoryLog appends a dump of the cached keys with their Index0 positions to
 * a log file.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.SqlClient;

namespace AlneNix
{
    /// <summary>
    /// 再分類：通貨
    /// </summary>
    public class CurrencyMemory:RecordCacheBase
    {
        /// <summary>
        /// Padding puts the date at the same offset for codes of any shorter length. With a length
        /// of 4, code "US" and date D give "US  " followed by D. Codes longer than the length are
        /// not cut.
        /// </summary>
        public string MakeCurrKey(string dCurre, string dTDate)
        {
            dCurre = dCurre.PadRight(AppStartup.Network.CurreLen);

            return dCurre + dTDate;
        }


        public bool GetCurrMemory(string dCurre, string dTDate, out TCurrRc CurrRc)
        {
            Object rc;
            string key = MakeCurrKey(dCurre, dTDate);
            // A hit returns the cached record's All view. A miss returns a freshly cleared record
            // together with false, so the out value is not left null.
            bool ok = GetMemory(key, out rc);
            if (ok)
            {
                CurrRc = ((TCurrRc)rc).All;
                return ok;
            }
            CurrRc = new TCurrRc();
            CurrRc.Clear();
            return ok;
        }
      
      
        public void WriteMemoryLog()
        {

            // The log file lives under the current directory, with the file name's extension
            // replaced by Log. The writer opens it in append mode, so earlier dumps are kept.
            string dllpath = System.IO.Path.Combine((Environment.CurrentDirectory + "\\" + MessageTranslator.TransMsg(39049) + "\\") , MessageTranslator.TransMsg(38951));
            // The whole report is built in one string and written once at the end. Each entry line
            // holds the Index0 position for the record's rebuilt key, or -1 when that key is not
            // indexed, then the currency and date.
            string s = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + "\r\nIndex0,CURR\r\n";
            string logpath = System.IO.Path.ChangeExtension(dllpath, "Log");

            string key = "";
            StreamWriter sw = new StreamWriter(logpath, true, System.Text.Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39059), AllRcList.Count, "", true);
            for (int i = 0; i < AllRcList.Count; i++)
            {
                // Null slots in AllRcList are skipped and not counted in the progress counter.
                if (!TextExtensions.isNull(AllRcList[i]))
                {
                    key = MakeCurrKey(((TCurrRc)AllRcList[i]).Curre, ((TCurrRc)AllRcList[i]).TDate);

                    if (Index0.ContainsKey(key))
                    {
                        s += Index0[key].ToString() + ",";
                    }
                    else
                    {
                        s += "-1,";
                    }

                    s += ((TCurrRc)AllRcList[i]).Curre + "," + ((TCurrRc)AllRcList[i]).TDate + "\r\n";
                    AppStartup.CounterForMemoryLib.Count();

                }
            }
            sw.WriteLine(s);
            sw.Close();

            AppStartup.CounterForMemoryLib.Stop();

        }

        public override void ClearMemory()
        {

            base.ClearMemory();
            // Lowering the flag marks the currency cache as not loaded. ReadMemoryCurr raises it
            // again after a complete, uncancelled read.
            AppGlobals.GottenMemoryCurr = false;

        }
        public void PutCurrMemory(TCurrRc CurrRc)
        {
            string key = MakeCurrKey(CurrRc.Curre, CurrRc.TDate);

            // This is an upsert: when _PutMemory returns false, the record is added under the same
            // key instead.
            if (!_PutMemory(key, CurrRc.All))
            {
                AddMemory(key, CurrRc.All);
            }
            // The gotten time is stamped only while it is still zero, so ReadMemoryCurr no longer
            // treats the cache as never filled.
            if (mGottenTime == 0)
            {
                SetGottenTime();
            }
        }
        public void DeleteCurrMemory(TCurrRc CurrRc)
        {
            string key = MakeCurrKey(CurrRc.Curre, CurrRc.TDate);

            DeleteMemory(key);
        }

        public bool ReadMemoryCurr(bool DoRead = false)
        {
            // Without DoRead, a cache that was never filled stays empty. The refresh checks below
            // only apply once something has been loaded.
            if (!DoRead && mGottenTime == 0) return true;

            //キーテーブルから変更時刻を取得
            decimal keyChgTime = AppStartup.ClientDb.GetKeyChangedTime("XCURR");
            decimal valChgTime = AppStartup.ClientDb.GetValChangedTime("XCURR");
            // The cache counts as current when its stamp is at or after both change times.
            // Example: stamp 500, key change 400 and value change 450 return true with no query.
            if (!DoRead)
            {
                if ((mGottenTime == 0) || (mGottenTime >= keyChgTime && mGottenTime >= valChgTime))
                {
                    //取得済みで、前回以降更新が無い場合
                    return true;//MasterTblを読まなくても、ローカルメモリは有効	
                }
            }
            // A key change after the last fill invalidates the whole cache, even when a read
            // follows.
            if (0 < mGottenTime && mGottenTime < keyChgTime)
            {
                ClearMemory();
            }
            // Without DoRead and without ReReadMemoryOnBeginTrans, a value change only empties the
            // cache, and no rows are read here.
            if (!DoRead && !AppGlobals.ReReadMemoryOnBeginTrans)
            {
                if (mGottenTime < valChgTime)
                {
                    ClearMemory();
                }
                return true;
            }
            //-----------------

            InventoryCalculator lib = AppStartup.LedgerDb;
            bool valid = true;//読み込みが正しく終了したかどうか
            string sqlwhere, sqlstr;
            CurrBusiness acs = new CurrBusiness();
            // With a stamp, the read is incremental: only rows whose INPUTDATE is at or after the
            // stamp are fetched and upserted. With no stamp, the whole table is read.
            if (mGottenTime != 0)
            {
                sqlwhere = " where INPUTDATE>=" + lib.ParenthesizeNumber(mGottenTime);
            }
            else
            {
                sqlwhere = "";
            }
            sqlstr = "from " + AppStartup.CurrTbl + sqlwhere;
            // The stamp is renewed before the query runs, so the next incremental window starts no
            // later than this read.
            SetGottenTime();
            // nCount stays -1 when the query fails, and that value shows in the lap message.
            int nCount = -1;
            if (acs.GetSQL("Select * " + sqlstr))
            {
                nCount = acs.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", nCount, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Curr Memory/" + nCount.ToString());
                do
                {
                    AppStartup.CounterForMemoryLib.Count();
                    // Cancelling abandons a partial load: the cache is cleared, false is returned
                    // and the loaded flag is not raised.
                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        valid = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(37501), true);
                        ClearMemory();
                        break;
                    }

                    PutCurrMemory(acs.All);
                } while (acs.Next());

            }
            UpDated = 0;
            acs.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Curr Memory " + nCount.ToString());
            if (valid)
            {
                AppGlobals.GottenMemoryCurr = true;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38952) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);
            return valid;
        }

    }
}
