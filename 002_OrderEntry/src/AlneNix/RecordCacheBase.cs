/*
 * Base for table-like in-memory caches. A key-sorted index maps each key to a slot in a record
 * list, and a cursor walks that index in key order. Put, add and delete set the UpDated flag that
 * MemoryCache checks, and ClearMemory resets all state. RecordCursor gives a separate key-sorted
 * cursor over a record list passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms  ;

/*メモリーテーブルＤＢ クローン*/
namespace AlneNix
{
    public class RecordCacheBase
    {
        /// <summary>
        /// Maps key to slot in AllRcList. Traversal follows key order, not insertion order.
        /// </summary>
        public SortedList<string, int> Index0 = new SortedList<string, int>();
        /// <summary>
        /// Only grows between clears; DeleteMemory nulls a slot rather than removing it, so the
        /// slots stored in Index0 stay valid.
        /// </summary>
        public List<object> AllRcList = new List<object>();
        /// <summary>
        /// Position in Index0, not in AllRcList; -1 means before the first record.
        /// </summary>
        public int mCurrent; //レコードポインター
        public int Tag;
        public int UpDated;
        public bool mEOF;   //Table対応
        public bool IsSorted = false;   //Table対応
        //ソート済み
        public decimal mGottenTime;//メモリー 時刻存在チェック
        public decimal mAllGottenTime;//メモリ有り無し判断用
        public StepTimer RTime = AppStartup.RapTimeLib;

        public RecordCacheBase() //コンストラクタ
        {
        }

        public virtual void ClearMemory()
        {
            Index0.Clear();
            AllRcList.Clear();     // リストの消去
            mCurrent = (int )0;    /*とりあえず初期化*/     //Table対応
            mEOF = false;       //Table対応
            mGottenTime = 0;
            UpDated = 0;
            mAllGottenTime = 0;
            IsSorted = false;
        }
        public virtual void SetGottenTime()
        {
            if (MemoryCache.SakanoboriTime == -1)
            {
                // Computed once for all caches, e.g. JikanGosa 10 gives 11, which is then
                // subtracted from today's input date.
                MemoryCache.SakanoboriTime = AppStartup.Ui.ConvD((AppStartup.Network.JikanGosa * 1.1));        //(10% + 数割り込む)
            }
            mGottenTime = AppStartup.LedgerDb.TodayInputDate() - MemoryCache.SakanoboriTime;        //(10% + 数割り込む)
        }
        public void SetAllGottenTime()
        {
            if (MemoryCache.SakanoboriTime == -1)
            {
                MemoryCache.SakanoboriTime = AppStartup.Ui.ConvD((AppStartup.Network.JikanGosa * 1.1));        //(10% + 数割り込む)
            }
            mAllGottenTime = AppStartup.LedgerDb.TodayInputDate() - MemoryCache.SakanoboriTime;        //(10% + 数割り込む)
        }

        public bool IsExist(string Key)
        {
            return Index0.ContainsKey(Key);
        }
        protected int Ind2RcPos(int m)
        {
            return Index0.Values[m];
        }

        /*テーブルハンドラーライク
         GetMemory:key
         PutMemory:key
         FirstMemory
         NextMemory
         AddMemory オートナンバー付加
        */

        public virtual void FirstMemory()
        {
            // -1 makes the next NextMemory land on position 0.
            mCurrent = (int )(-1);
            mEOF = false;
        }

        public virtual bool GetMemory(string key, out object obj)
        {
            bool ExecutedbyV = false;
            mEOF = false; //Table対応
            AppGlobals.LastOpeTime = DateTime.Now;
            // On a miss mCurrent becomes negative, so a following NextMemory starts from the first
            // key.
            mCurrent = Index0.IndexOfKey(key);
            if (mCurrent >= 0)
            {
                obj = AllRcList[Ind2RcPos(mCurrent)];
                ExecutedbyV = true;
            }
            else
            {
                obj = null;
                ExecutedbyV = false;
            }
            return ExecutedbyV;
        }
        /// <summary>
        /// Replaces only an existing key, yet marks the cache updated even on a miss.
        /// </summary>
        public virtual bool _PutMemory(string key, object obj)
        {
            bool ret;
            int x;
            x = Index0.IndexOfKey(key);
            if (x >= 0)
            {
                AllRcList[Ind2RcPos(x)] = obj;
                ret = true;
            }
            else
            {
                ret = false;
            }
            UpDated = 1;
            return ret;
        }
        public virtual void PutMemory(string key, object obj)
        {
            if (_PutMemory(key, obj) == false)
            {
                AddMemory(key, obj);
            }
        }

        public virtual int AddMemory(string key, object obj)
        {
            int i;
            i =(int )AllRcList.Count;
            // SortedList.Add throws on a duplicate or null key before the list grows, so index and
            // list stay aligned. With 3 records the new one gets slot 3.
            Index0.Add(key, i);
            AllRcList.Add(obj);
            UpDated = 1;
            return i;
        }

        public virtual void DeleteMemory(string key)
        {
            int i;
            i = Index0.IndexOfKey(key);
            if (i >= 0)
            {
                AllRcList[Ind2RcPos(i)] = null;
                Index0.RemoveAt(i);
                // After RemoveAt, position i holds the key that followed the deleted one.
                this.mCurrent = i;
            }
            UpDated = 1;
        }
        public virtual bool NextMemory()
        {
            bool ExecutedbyV;
            ExecutedbyV = true;//Table対応
            // On an empty cache Count - 1 is -1, so this sets mEOF at once. At the last record
            // mCurrent stays put.
            if (mCurrent < Index0.Count - 1)
            {
                mCurrent++;
            }
            else
            {
                mEOF = true;//Table対応
                ExecutedbyV = false;
            }
            return ExecutedbyV;
        }
        public virtual bool NextMemory(out object obj)
        {
            bool ExecutedbyV;
            ExecutedbyV = NextMemory();
            // Reads the record even at end of data, returning the last one again; with no
            // current record, as on an empty cache, obj is null.
            obj = (mCurrent >= 0 && mCurrent < Index0.Count) ? AllRcList[Ind2RcPos(mCurrent)] : null;
            return ExecutedbyV;
        }

        public virtual bool PrevMemory()
        {
            bool ExecutedbyV;
            ExecutedbyV = true;//Table対応
            // Returns false with mEOF set from position 0 or -1.
            if (mCurrent > 0)
            {
                mCurrent--;
            }
            else
            {
                mEOF = true;//Table対応
                ExecutedbyV = false;
            }
            return ExecutedbyV;
        }
        public virtual bool PrevMemory(out object obj)
        {
            bool ExecutedbyV;
            ExecutedbyV = PrevMemory();
            obj = (mCurrent >= 0 && mCurrent < Index0.Count) ? AllRcList[Ind2RcPos(mCurrent)] : null;
            return ExecutedbyV;
        }

        /*SPNFnでしか使わないのでＣｌａｓｓ：ＴＤａｔａＲｅａｄと同じ名前にした*/
        public virtual bool CatchMemory(int m, out object obj)
        {
            bool ExecutedbyV = true;
            obj = null;
            // Reads by index position without moving mCurrent. Out of range gives false and a new
            // empty object, not null.
            if (m >= 0 && m <= Index0.Count - 1)
            {
                obj = AllRcList[Ind2RcPos(m)];
                ExecutedbyV = true;
            }
            else
            {
                obj = new object();
                ExecutedbyV = false;
            }
            return ExecutedbyV;
        }

        public void ReportError(string Tbl, string Fld1, string Fld2, string dCode, string dBumo)
        {
        }
    }

    /// <summary>
    /// The caller fills this sorted list with keys and slots. rCurrent starts at 0, so the first
    /// successful NextRcs call returns the entry at position 1.
    /// </summary>
    public class RecordCursor : SortedList<string,int >
    {
        public int rCurrent;
        public int tmp;
        List<object> records;

        public RecordCursor(List<object> AllRcList)
        {
            records = AllRcList;
            rCurrent = (int )0;
        }

        public bool NextRcs()
        {
            if (rCurrent < Count - 1)
            {
                rCurrent++;
                return true;
            }
            return false;
        }
        public bool NextRcs(out object obj)
        {
            bool tmp;
            tmp = NextRcs();
            if (tmp == true)
            {
                obj = records[_Ind2RcPos];
            return tmp;
            }
            // At the end rCurrent stays on the last position and obj is null.
            obj = null;
            return tmp;
        }
        public int _Ind2RcPos
        {
            get { return Values[rCurrent]; }
        }
    }
}
