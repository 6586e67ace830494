/*
 * Keeps customer records in memory, keyed by the Cust code, on top of the Index0 and AllRcList
 * storage of RecordCacheBase. ReadMemoryCust compares mGottenTime with the key and value change
 * times for "XCUST". From that it decides to do nothing, to clear the cache, or to query the
 * customer table. Each row it loads goes through PutCustMemory, which replaces a cached entry or
 * adds a new one. GetCustMemory and DeleteCustMemory use the same Cust key. ClearMemory also drops
 * AppGlobals.GottenMemoryCust, and WriteMemoryLog appends one CSV line per cached record to a log
 * file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using AlneNix;


namespace AlneNix
{
    /// <summary>
    /// メモリ処理 Clsss(Cust)
    /// </summary>
    public class CustMemoryCache : RecordCacheBase
    {

        /// <summary>
        /// 納入先メモリから目的の Item を検索
        /// </summary>
        public bool GetCustMemory(string dCust, out TCustRc CustRc)
        {
            object val;
            // On a hit, the stored record's All value is handed back. On a miss, the caller gets a
            // new cleared record and false, so the out value is always set.
            if (base.GetMemory(dCust, out val))
            {
                CustRc = ((TCustRc)val).All;
                return true;
            }

            CustRc = new TCustRc();
            CustRc.Clear();
            return false;
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        public void WriteMemoryLog()
        {
            string LogFile = System.IO.Path.Combine(System.Environment.CurrentDirectory + @"\" + MessageTranslator.TransMsg(39049) + @"\", MessageTranslator.TransMsg(38947));
            string fMsg = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + "\r\nIndex0,CUST\r\n";
            string fPath = System.IO.Path.ChangeExtension(LogFile, "Log");
            string key = "";
            // The file is opened in append mode with UTF-8, so each call adds a new timestamped
            // block after earlier ones.
            System.IO.StreamWriter streamwriter = new System.IO.StreamWriter(fPath, true, System.Text.Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39057), AllRcList.Count, "", true);
            for (int i = 0; i < AllRcList.Count; i++)
            {
                // Empty slots in AllRcList are skipped, so they produce no line and do not advance
                // the progress counter.
                if (TextExtensions.isNull(AllRcList[i]))
                {
                    continue;
                }
                key = ((TCustRc)AllRcList[i]).Cust;
                // A record whose code is not found in Index0 is written with position -1. This
                // shows list entries that no index points to.
                if (Index0.ContainsKey(key))
                {
                    fMsg += Index0[key].ToString() + ",";
                }
                else
                {
                    fMsg += "-1,";
                }
                fMsg += ((TCustRc)AllRcList[i]).Cust + "\r\n";
                AppStartup.CounterForMemoryLib.Count();
            }
            // The whole block is built in memory and written in one call, so nothing is written to
            // the file until the loop has finished.
            streamwriter.WriteLine(fMsg);
            streamwriter.Close();
            AppStartup.CounterForMemoryLib.Stop();
        }

        /// <summary>
        /// メモリクリア
        /// </summary>
        public override void ClearMemory()
        {
            base.ClearMemory();
            // Resetting the flag tells other code that the customer cache is no longer loaded.
            AppGlobals.GottenMemoryCust = false;
        }

        /// <summary>
        /// 納入先メモリに書換え
        /// </summary>
        public void PutCustMemory(TCustRc CustRc)
        {
            // When _PutMemory reports false for this code, the record is added as a new entry
            // instead.
            if (!base._PutMemory(CustRc.Cust, CustRc.All))
            {
                base.AddMemory(CustRc.Cust, CustRc.All);
            }

            // The first put into an empty cache stamps the gotten time. Later ReadMemoryCust calls
            // then treat the cache as established and compare against change times.
            if (mGottenTime == decimal.Zero)
                SetGottenTime();

        }
        /// <summary>
        /// 納入先メモリから削除
        /// </summary>
        public void DeleteCustMemory(TCustRc CustRc)
        {
            string key;

            key = CustRc.Cust;

            base.DeleteMemory(key);
        }

        /// <summary>
        /// 納入先メモリ確立
        /// </summary>
        public bool ReadMemoryCust(bool DoRead = false)
        {
            // Without a forced read, a cache that was never loaded stays empty and the method
            // returns true without touching the database.
            if (!DoRead && mGottenTime == decimal.Zero) // 再読込み無しで、一度もメモリ確立を行ってない
            {
                return true;
            }

            decimal keyTime = AppStartup.ClientDb.GetKeyChangedTime("XCUST");
            decimal valTime = AppStartup.ClientDb.GetValChangedTime("XCUST");
            if (!DoRead) // 再読込み無しの場合
            {
                // Nothing has changed since the load when mGottenTime is not older than either
                // change time, so the cache is kept as it is.
                if ((mGottenTime == decimal.Zero) // 一度もメモリ確立処理を行ってない
                  || ((mGottenTime >= keyTime)  // メモリ確立以降にキーの更新無し
                    && (mGottenTime >= valTime)  // メモリ確立以降に値の更新無し
                  )
                   )
                    return true;
            }

            // A key change after the load can make cached keys stale, so the whole cache is
            // dropped before any reload.
            if ((decimal.Zero < mGottenTime) // メモリ確立を行ってるかどうか
             && (mGottenTime < keyTime))     // かつ、メモリ確立処理時間＜キー更新処理時間
            {
                ClearMemory();
            }

            // Unless the read is forced or ReReadMemoryOnBeginTrans is set, the cache is not
            // refreshed here. It is only cleared when values changed after the load, and the
            // method returns true either way.
            if ((!DoRead) && (!AppGlobals.ReReadMemoryOnBeginTrans))
            {
                if (mGottenTime < valTime)                 // メモリ確立処理時間＜更新処理時間（値）
                {
                    ClearMemory();
                }
                return true;
            }

            InventoryCalculator LL = AppStartup.LedgerDb;
            System.Boolean SetResult = true;
            System.String sqlFrom;
            System.String sqlInsDateWhere;
            CustomerTable Cust = new CustomerTable();

            sqlInsDateWhere = "";
            // Once mGottenTime is set, only rows with INPUTDATE at or after it are read. A cache
            // that was never loaded reads the whole table.
            if (mGottenTime != 0)
            {
                sqlInsDateWhere = " where INPUTDATE" + ">=" + LL.ParenthesizeNumber(mGottenTime);
            }
            sqlFrom = "from " + AppStartup.CustTbl + sqlInsDateWhere;

            // The time is stamped before the query runs, so the next incremental read's ">="
            // filter starts from this moment.
            SetGottenTime();

            int ProgC = -1;
            // The do-while handles the current row before calling Next, so it relies on GetSQL
            // leaving the cursor on the first row when it returns true.
            if (Cust.GetSQL("Select " + CustomerTable.SelectStr + ",INPUTDATE " + sqlFrom))
            {
                ProgC = Cust.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", ProgC, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Cust Memory/" + ProgC.ToString());
                do
                {
                    AppStartup.CounterForMemoryLib.Count();

                    // Cancelling from the progress counter clears everything already loaded and
                    // makes the method return false.
                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        SetResult = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(37499), true);
                        ClearMemory();
                        break;
                    }

                    PutCustMemory(Cust.AllMemory());

                } while (Cust.Next());
            }
            UpDated = 0;

            Cust.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Cust Memory " + ProgC);

            // GottenMemoryCust is set only when the loop ran to the end without being cancelled.
            if (SetResult)
            {
                AppGlobals.GottenMemoryCust = true;
            }
            // The logged count is AllRcList.Count after loading.
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38948) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);   // メモリに設定しました納入先数:

            return SetResult;
        }

    }
}
