/*
 * Keeps work records in memory, keyed by WCode, on top of the Index0 and AllRcList storage of
 * RecordCacheBase. ReadMemoryWork compares mGottenTime with the key and value change times for
 * "XWORK". From that it decides to do nothing, to clear the cache, or to read the work table. Each
 * row it loads goes through PutWorkMemory, which replaces a cached entry or adds a new one.
 * GetWorkMemory and DeleteWorkMemory use the same WCode key. ClearMemory also drops
 * AppGlobals.GottenMemoryWork, and WriteMemoryLog appends one line per cached record.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    /// <summary>
    /// メモリ処理 Clsss(Work)
    /// </summary>
    public class WorkMemoryCache : RecordCacheBase
    {

        /// <summary>
        /// 工程メモリから目的の Item を検索
        /// </summary>
        public bool GetWorkMemory(string dWork, out TWorkRc WorkRc)
        {
            object val;
            // On a miss, a new cleared TWorkRc is returned with false, so the out value is always
            // set.
            if (base.GetMemory(dWork, out val))
            {
                WorkRc = ((TWorkRc)val).All;
                return true;
            }

            WorkRc = new TWorkRc();
            WorkRc.Clear();
            return false;
        }

        /// <summary>
        /// メモリクリア
        /// </summary>
        public override void ClearMemory()
        {
            base.ClearMemory();
            AppGlobals.GottenMemoryWork = false;
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        public void WriteMemoryLog()
        {
            // The log path is built from the current directory and translated folder and file
            // names, and its extension is forced to "Log".
            string LogFile = System.IO.Path.Combine(System.Environment.CurrentDirectory + @"\" + MessageTranslator.TransMsg(39049) + @"\", MessageTranslator.TransMsg(38949));
            string fMsg = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + "\r\nIndex0,WCODE\r\n";
            string fPath = System.IO.Path.ChangeExtension(LogFile, "Log");
            string key = "";
            // The file is opened for appending with UTF-8, so earlier blocks are kept.
            System.IO.StreamWriter streamwriter = new System.IO.StreamWriter(fPath, true, System.Text.Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39058), AllRcList.Count, "", true);
            for (int i = 0; i < AllRcList.Count; i++)
            {
                // Empty slots in AllRcList produce no line.
                if (TextExtensions.isNull(AllRcList[i]))
                {
                    continue;
                }
                key = ((TWorkRc)AllRcList[i]).WCode;
                // A WCode with no Index0 entry is written with position -1.
                if (Index0.ContainsKey(key))
                {
                    fMsg += Index0[key].ToString() + ",";
                }
                else
                {
                    fMsg += "-1,";
                }
                fMsg += ((TWorkRc)AllRcList[i]).WCode + "\r\n";
                AppStartup.CounterForMemoryLib.Count();
            }
            streamwriter.WriteLine(fMsg);
            streamwriter.Close();
            AppStartup.CounterForMemoryLib.Stop();
        }

        /// <summary>
        /// 工程メモリに書換え
        /// </summary>
        public void PutWorkMemory(TWorkRc WorkRc)
        {
            string key;

            key = WorkRc.WCode;

            // When _PutMemory reports false for this WCode, the record is added instead.
            if (!base._PutMemory(key, WorkRc.All))
            {
                base.AddMemory(key, WorkRc.All);
            }
            // The first put into an empty cache stamps the gotten time, which marks the cache as
            // established for ReadMemoryWork.
            if (mGottenTime == decimal.Zero)
                SetGottenTime();
        }
        /// <summary>
        /// 工程メモリから削除
        /// </summary>
        public void DeleteWorkMemory(TWorkRc WorkRc)
        {
            string key;

            key = WorkRc.WCode;

            base.DeleteMemory(key);
        }

        /// <summary>
        /// 工程メモリ確立
        /// </summary>
        public bool ReadMemoryWork(bool DoRead = false)
        {

            // Without a forced read, a cache that was never loaded stays empty and the method
            // returns true without querying.
            if (!DoRead && mGottenTime == decimal.Zero)
            {
                return true;
            }
            decimal keyTime = AppStartup.ClientDb.GetKeyChangedTime("XWORK");
            decimal valTime = AppStartup.ClientDb.GetValChangedTime("XWORK");
            if (!DoRead) // 再読込み無しの場合
            {
                if ((mGottenTime == decimal.Zero) // 一度もメモリ確立処理を行ってない
                  || ((mGottenTime >= keyTime)  // メモリ確立以降にキーの更新無し
                    && (mGottenTime >= valTime)  // メモリ確立以降に値の更新無し
                  )
                   )
                    return true;
            }

            // A key change after the load clears the whole cache before anything else happens.
            if ((decimal.Zero < mGottenTime) // メモリ確立を行ってるかどうか
             && (mGottenTime < keyTime))     // かつ、メモリ確立処理時間＜キー更新処理時間
            {
                ClearMemory();
            }
                
            // Unless the read is forced or ReReadMemoryOnBeginTrans is set, the cache is only
            // cleared on a value change and no rows are read.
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
            WorkTable Work = new WorkTable();

            sqlInsDateWhere = "";
            // After the first load, only rows with INPUTDATE at or after mGottenTime are queried.
            if (mGottenTime != 0)
            {
                sqlInsDateWhere = " where INPUTDATE" + ">=" + LL.ParenthesizeNumber(mGottenTime);
            }
            sqlFrom = "from " + AppStartup.WorkTbl + sqlInsDateWhere;

            // Stamping before the query makes the next incremental read start from this load.
            SetGottenTime();

            int ProgC = -1;
            // The query selects all columns, and each row is stored through Work.All.
            if (Work.GetSQL("Select * " + sqlFrom))
            {
                ProgC = Work.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", ProgC, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Work Memory/" + ProgC.ToString());
                do
                {
                    AppStartup.CounterForMemoryLib.Count();

                    // Cancelling clears the partly loaded cache and makes the method return false.
                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        SetResult = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(37500), true);
                        ClearMemory();
                        break;
                    }

                    PutWorkMemory(Work.All);

                } while (Work.Next());
            }
            UpDated = 0;

            Work.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Work Memory " + ProgC);

            // GottenMemoryWork is set only when the load was not cancelled.
            if (SetResult)
            {
                AppGlobals.GottenMemoryWork = true;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38950) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);   // メモリに設定しました工程数:

            return SetResult;
        }

    }
}
