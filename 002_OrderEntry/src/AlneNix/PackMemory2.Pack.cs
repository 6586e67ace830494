/*
 * Caches pack records in memory, on top of the shared record cache, keyed by Code and Cust, each
 * padded to its configured width. ReadMemoryPack uses the XPACK key and value change times to
 * decide whether the cache is current, must be emptied, or must be filled. Filling is done in full
 * or incrementally through PackTable's select and from clauses, with each row passed to
 * PutPackMemory. GetPackMemory looks records up and DeletePackMemory drops one key. ClearMemory
 * also lowers the global pack loaded flag, and WriteMemoryLog appends a dump of the cached keys
 * with their Index0 positions to a log file.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// 再分類：梱包管理モジュール
    /// </summary>
    public class PackMemory2 : RecordCacheBase
    {
        private string MakePackkey(string iml, string imm)
        {
            string v;

            // The customer part uses the Bumo width, and padding fixes where it starts. Example:
            // with a code width of 6, "AB" and "C1" give "AB    " followed by "C1" padded to the
            // Bumo width.
            v = iml.PadRight(AppStartup.Network.CodeLen) +
                imm.PadRight(AppStartup.Network.BumoLen);
            return v;
        }

        // double return method
        public bool GetPackMemory(string dCode, string dCust, out TPackRc PackRc)
        {
            object rc;
            bool ok;
            string key;

            key = this.MakePackkey(dCode, dCust);
            ok = GetMemory(key, out rc);
            // A miss yields a freshly cleared record and false rather than a null.
            if (ok)
            {
                PackRc = ((TPackRc)rc).All;
                return ok;
            }
            PackRc = new TPackRc();
            PackRc.Clear();
            return ok;

        }

        public void WriteMemoryLog()
        {
            // The log file lives under the current directory, with the extension changed to Log.
            // The writer appends to any existing file.
            string dllpath = System.IO.Path.Combine((Environment.CurrentDirectory + "\\" + MessageTranslator.TransMsg(39049) + "\\"), MessageTranslator.TransMsg(39060));
            string s = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + "\r\nIndex0,CODE,CUST\r\n";
            string logpath = System.IO.Path.ChangeExtension(dllpath, "Log");

            string key = "";
            StreamWriter sw = new StreamWriter(logpath, true, System.Text.Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39061), AllRcList.Count, "", true);
            for (int i = 0; i < AllRcList.Count; i++)
            {
                if (!TextExtensions.isNull(AllRcList[i]))
                {
                    key = MakePackkey(((TPackRc)AllRcList[i]).Code, ((TPackRc)AllRcList[i]).Cust);

                    // Each entry records the Index0 position for the record's rebuilt key, or -1
                    // when the key is not indexed, followed by Code and Cust. Null slots are
                    // skipped.
                    if (Index0.ContainsKey(key))
                    {
                        s += Index0[key].ToString() + ",";
                    }
                    else
                    {
                        s += ",-1";
                    }

                    s += "," + ((TPackRc)AllRcList[i]).Code + "," + ((TPackRc)AllRcList[i]).Cust + "\r\n";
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
            // ReadMemoryPack raises this flag again only after a complete, uncancelled read.
            AppGlobals.GottenMemoryPack = false;

        }

        public void PutPackMemory(TPackRc PackRc)
        {
            // This is an upsert: when _PutMemory returns false, the record is added under the same
            // key.
            if (!_PutMemory(MakePackkey(PackRc.Code, PackRc.Cust), PackRc.All))
            {
                AddMemory(MakePackkey(PackRc.Code, PackRc.Cust), PackRc.All);
            }
            // The gotten time is set only while it is still zero, so ReadMemoryPack stops treating
            // the cache as never filled.
            if (mGottenTime == 0)
            {
                SetGottenTime();
            }
        }
        public void DeletePackMemory(TPackRc PackRc)
        {
            var key = MakePackkey(PackRc.Code, PackRc.Cust);

            DeleteMemory(key);
        }


        public bool ReadMemoryPack(bool DoRead = false)
        {
            // Without DoRead, an unfilled cache is left alone.
            if (!DoRead && mGottenTime == 0) return true;

            //キーテーブルから変更時刻を取得
            decimal keyChgTime = AppStartup.ClientDb.GetKeyChangedTime("XPACK");
            decimal valChgTime = AppStartup.ClientDb.GetValChangedTime("XPACK");
            if (!DoRead)
            {
                // The cache counts as current when the stamp is at or after both change times.
                // Example: stamp 500 with changes at 400 and 450 returns true with no query, while
                // a value change at 600 falls through.
                if ((mGottenTime == 0) || (mGottenTime >= keyChgTime && mGottenTime >= valChgTime))
                {
                    //取得済みで、前回以降更新が無い場合
                    return true;//MasterTblを読まなくても、ローカルメモリは有効	
                }
            }
            // A key change since the last fill clears the cache before any read.
            if (0 < mGottenTime && mGottenTime < keyChgTime)
            {
                ClearMemory();
            }
            // In this mode a value change only empties the cache, and nothing is read.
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
            PackTable acs = new PackTable();
            if (mGottenTime != 0)
            {
                // The p. prefix ties the filter to the alias in PackTable's from clause. With no
                // stamp, the full set is read.
                sqlwhere = " where p.INPUTDATE>=" + lib.ParenthesizeNumber(mGottenTime);
            }
            else
            {
                sqlwhere = "";
            }
            sqlstr = acs.FromWhereStr(sqlwhere);
            // The stamp is renewed before the query, so the next incremental window starts no
            // later than this read.
            SetGottenTime();
            int nCount = -1;
            if (acs.GetSQL("Select " + acs.SelectStr + " " + sqlstr))
            {
                nCount = acs.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", nCount, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Pack Memory/" + nCount.ToString());
                do
                {
                    AppStartup.CounterForMemoryLib.Count();
                    // Cancelling clears what was loaded, logs it, and returns false without
                    // raising the loaded flag.
                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        valid = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(38386), true);
                        ClearMemory();
                        break;
                    }

                    PutPackMemory(acs.All);
                } while (acs.Next());

            }
            // UpDated is reset and the reader freed whether or not the query or the load
            // succeeded.
            UpDated = 0;
            acs.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Pack Memory " + nCount.ToString());
            if (valid)
            {
                AppGlobals.GottenMemoryPack = true;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38954) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);
            return valid;
        }


    }
}
