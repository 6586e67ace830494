/*
 * Keeps delivery records (WorkOrderItem) in memory under one primary key and four secondary
 * indexes, each holding positions into the shared AllRcList. AddDelvMemory stores a record and
 * registers it in every index. DeleteDelvMemory removes the record's keys, drops the record, then
 * rebuilds all indexes from the records that remain. Indexes 1, 2 and 4 are read through Get/Next
 * pairs in which the caller owns the cursor. Index 3 is walked in sorted key order through
 * First/Next/Last/Prev using the shared mCurrent3 cursor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace AlneNix
{
    /// <summary>
    /// 再分類：MDELV 配納メモリ関係
    /// </summary>
    public class DeliveryMemory : RecordCacheBase
    {
        //デリバリー関係
        //一次キー配納先単位
        public string mCurrentKey1 = "";
        //二次キー品番単位
        public string mCurrentKey2 = "";
        /// <summary>
        /// Holds the last key built by GetDelvMemory4 or NextDelvMemory4.
        /// </summary>
        public string mCurrentKey4 = "";

        //索引取得用
        //基本
        public UniqueMultiValueMap Index1 = new UniqueMultiValueMap();
        public UniqueMultiValueMap Index2 = new UniqueMultiValueMap();
        /// <summary>
        /// Sorted by key, so reading Values in order yields AllRcList positions ordered by
        /// ParentKubun, then date, then insertion position.
        /// </summary>
        private SortedList<string, Int32> Index3 = new SortedList<string, Int32>();

        public UniqueMultiValueMap Index4 = new UniqueMultiValueMap(); 

        //索引３の場合　list.Keyを参照して、List.Valueを用いてAllRcList内のRecを特定するため
        //listの中に同じものがあると使えません。
        public int mCurrent3 = -1;

        /// <summary>
        /// Maps a sorted position in Index3 to the AllRcList position stored under that key.
        /// </summary>
        private int GetAllRcListIndex3(int index)
        {
            return (Index3.Values[index]);
        }

        //デリバリーメモリ初期化
        public override void ClearMemory()
        {
            base.ClearMemory();
            Index1.Clear();
            Index2.Clear();
            Index3.Clear();
            // After a clear, the next NextDelvMemory3 starts again at the first sorted entry.
            mCurrent3 = -1;
            Index4.Clear();
        }


        //一次キー配納先単位
        public string MakeDelvkey(string SOrder, int SEda, int PEda)
        {
            // The layout is the order padded to 18 with '=', then both branch numbers left-padded
            // to 3 with '-'. Example: "A1", 2, 15 gives "A1", sixteen '=' and then "--2-15".
            // Orders longer than 18 characters or branch numbers over three digits lengthen the
            // key rather than being cut.
            return SOrder.PadRight(18, '=') + SEda.ToString().PadLeft(3, '-') + PEda.ToString().PadLeft(3, '-');
        }

        public string MakeDelvkey(WorkOrderItem Rc)
        {
            return MakeDelvkey(Rc.SOrder, Rc.IraiEda, Rc.JEda);
        }

        //二次キー品番単位
        public string MakeDelvkey1(string SOrder, int SEda, int PEda)
        {
            // Same layout as MakeDelvkey, so a record's Index1 key equals its primary key.
            return SOrder.PadRight(18, '=') + SEda.ToString().PadLeft(3, '-') + PEda.ToString().PadLeft(3, '-');
        }
        public string MakeDelvkey1(WorkOrderItem Rc)
        {
            return MakeDelvkey1(Rc.SOrder, Rc.IraiEda, Rc.JEda);
        }

        public string MakeDelvkey2(string SOrder, int SEda, int NextEda)
        {
            // Differs from the primary key only in ending with NextEda, which groups records
            // sharing an order, a branch and a next branch.
            return SOrder.PadRight(18, '=') + SEda.ToString().PadLeft(3, '-') + NextEda.ToString().PadLeft(3, '-');
        }
        public string MakeDelvkey2(WorkOrderItem Rc)
        {
            return MakeDelvkey2(Rc.SOrder, Rc.IraiEda, Rc.NextEda);
        }


        /// <summary>
        /// CalcNoukiFromOyaNDate chooses which date drives the ordering, and the position suffix
        /// makes each key distinct per record. Example: ParentKubun 7 at position 42 gives "0007",
        /// the date, then "00042". Zero padding keeps string order equal to numeric order while
        /// values fit their widths.
        /// </summary>
        public string MakeDelvkey3(WorkOrderItem rc, int Index)
        {
            string Hiduke;
            if (AppGlobals.CalcNoukiFromOyaNDate)
                Hiduke = rc.OyaNDate;
            else
                Hiduke = rc.NDate;

            return rc.ParentKubun.ToString().PadLeft(4, '0') + Hiduke + Index.ToString().PadLeft(5, '0');
        }

        public string MakeDelvkey4(string Code,string Bumo)
        {
            // The code is padded to 25 with '-', and Bumo follows unpadded.
            return Code.PadRight(25,'-') +  Bumo ;
        }

        // double return method
        public bool GetDelvMemory(string SOrder, int SEda, int PEda, out WorkOrderItem Rc)
        {
            object rc;
            string key;

            key = MakeDelvkey(SOrder, SEda, PEda);
            bool ok = GetMemory(key, out rc);
            if (ok)
            {
                // A hit returns the record's All view. A miss returns a new WorkOrderItem with
                // false.
                Rc = ((WorkOrderItem)rc).All;
                return ok;
            }
            Rc = new WorkOrderItem();
            return ok;
        }

        public void PutDelvMemory(WorkOrderItem Rc)
        {
            string key = MakeDelvkey(Rc);
            // This only replaces an existing entry. When _PutMemory returns false the program ends
            // through Err.Exit, so new records must go through AddDelvMemory, which also fills the
            // secondary indexes.
            if (!_PutMemory(key, Rc))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(42100));
            }
        }

        public void AddDelvMemory(WorkOrderItem Rc)
        {
            string key = MakeDelvkey(Rc);

            // Every secondary index stores the position returned by AddMemory, and Index3 also
            // embeds it in its key.
            int index = AddMemory(key, Rc);

            key = MakeDelvkey1(Rc);
            Index1.Add(key, index);

            key = MakeDelvkey2(Rc);
            Index2.Add(key, index);

            key = MakeDelvkey4(Rc.Code, Rc.Bumo);
            Index4.Add(key, index);

            key = MakeDelvkey3(Rc, index);
            // SortedList.Add throws on a duplicate key. The position suffix keeps keys distinct
            // for distinct positions.
            Index3.Add(key, index);
        }

        public void DeleteDelvMemory(WorkOrderItem Rc)
        {
            string key = MakeDelvkey(Rc);

            // The position is read before the key is removed, because each secondary delete and
            // the Index3 key need it.
            int index = (int)Index0[key];

            if (!Index0.Remove(key))
            {
                AppStartup.Err.Exit("DelvMemory Index0 Delete Err Key=" + key);
            }

            key = MakeDelvkey1(Rc);
            Index1.Delete(key, index);

            key = MakeDelvkey2(Rc);
            Index2.Delete(key, index);

            key = MakeDelvkey4(Rc.Code, Rc.Bumo);
            Index4.Delete(key, index);

            key = MakeDelvkey3(Rc, index);
            // A missing Index3 key is reported through Err.Exit, the same way as a missing primary
            // key.
            if (!Index3.Remove(key))
            {
                AppStartup.Err.Exit("DelvMemory Index3 Delete Err Key=" + key);
            }
            // SOrder is overwritten only after every key has been built, because the primary,
            // Index1 and Index2 keys all include it.
            Rc.SOrder = "deleted";
            // RemoveAt shifts every later position down by one, so every index is rebuilt from the
            // remaining records afterwards.
            AllRcList.RemoveAt(index);
            // ClearMemory resets mCurrent3 to -1, so the walk position is saved and restored
            // around the rebuild.
            int cur3 = mCurrent3;
            // The remaining records are copied into a new list so they survive ClearMemory. They
            // are then re-added one by one, which gives them fresh positions and fresh Index3
            // keys.
            var rest = AllRcList.Cast<WorkOrderItem>().ToList();
            ClearMemory();
            foreach (var r in rest)
            {
                AddDelvMemory(r);
            }
            mCurrent3 = cur3;
        }

        public bool GetDelvMemory1(string SOrder, int SEda, int PEda, out WorkOrderItem Rc)
        {
            bool NextDelvMemory1;

            NextDelvMemory1 = true;
            mCurrentKey1 = MakeDelvkey1(SOrder, SEda, PEda);
            // Only the first match is returned here. Callers continue with NextDelvMemory1,
            // holding their own cursor and starting it at 0 for this record.
            if (Index1.GetList(mCurrentKey1).Count <= 0)
            {
                Rc = new WorkOrderItem();
                return false;
            }
            var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index1.GetList(mCurrentKey1)[0])];
            Rc = DDelvRc;
            return NextDelvMemory1;

        }
        public bool NextDelvMemory1(ref WorkOrderItem Rc, ref int mCurrent1)
        {
            // The key is rebuilt from the record passed in, so Rc must belong to the group being
            // walked. Example: with three matches and the cursor at 0, two calls yield entries 1
            // and 2. The third call returns false with a new empty record, sets mEOF and leaves
            // the cursor at 2.
            mCurrentKey1 = MakeDelvkey1(Rc.SOrder, Rc.IraiEda, Rc.JEda);

            bool NextDelvMemory1 = true;
            if (mCurrent1 < Index1.GetList(mCurrentKey1).Count - 1)
            {
                mCurrent1++;
                var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index1.GetList(mCurrentKey1)[mCurrent1])];
                Rc = DDelvRc;
            }
            else
            {
                Rc = new WorkOrderItem();
                NextDelvMemory1 = false;
            }
            mEOF = !NextDelvMemory1;
            return NextDelvMemory1;

        }


        public bool GetDelvMemory2(string SOrder, int SEda, int NextEda, out WorkOrderItem Rc)
        {
            bool NextDelvMemory2;

            NextDelvMemory2 = true;
            mCurrentKey2 = MakeDelvkey2(SOrder, SEda, NextEda);
            if (Index2.GetList(mCurrentKey2).Count <= 0)
            {
                Rc = new WorkOrderItem();
                return false;
            }
            var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index2.GetList(mCurrentKey2)[0])];
            Rc = DDelvRc;
            return NextDelvMemory2;
        }
        public bool NextDelvMemory2(ref WorkOrderItem Rc, ref int mCurrent2)
        {
            // Follows the same cursor rules as NextDelvMemory1, but keyed by NextEda instead of
            // the second branch number.
            mCurrentKey2 = MakeDelvkey2(Rc.SOrder, Rc.IraiEda, Rc.NextEda);

            bool NextDelvMemory2 = true;
            if (mCurrent2 < Index2.GetList(mCurrentKey2).Count - 1)
            {
                mCurrent2++;
                var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index2.GetList(mCurrentKey2)[mCurrent2])];
                Rc = DDelvRc;
            }
            else
            {
                Rc = new WorkOrderItem();
                NextDelvMemory2 = false;
            }
            mEOF = !NextDelvMemory2;
            return NextDelvMemory2;

        }



        public int GetDelvMemory4(string Code,string Bumo, out WorkOrderItem Rc)
        {
            //検索したキーメモ
            mCurrentKey4 = MakeDelvkey4(Code, Bumo);
            // Returns the number of matches instead of a flag: 0 with a new empty record when
            // there are none, otherwise the count with the first match. A caller can use the count
            // to bound NextDelvMemory4.
            if (Index4.GetList(mCurrentKey4).Count <= 0)
            {
                Rc = new WorkOrderItem();
                return 0;
            }
            var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index4.GetList(mCurrentKey4)[0])];
            Rc = DDelvRc;
            return Index4.GetList(mCurrentKey4).Count;
        }
        public bool NextDelvMemory4(ref WorkOrderItem Rc, ref int mCurrent4)
        {
            // Follows the same cursor rules as NextDelvMemory1, with the key rebuilt from Code and
            // Bumo.
            mCurrentKey4 = MakeDelvkey4(Rc.Code,Rc.Bumo);

            bool NextDelvMemory4 = true;
            if (mCurrent4 < Index4.GetList(mCurrentKey4).Count - 1)
            {
                mCurrent4++;
                var DDelvRc = (WorkOrderItem)AllRcList[AppStartup.Ui.ConvI(Index4.GetList(mCurrentKey4)[mCurrent4])];
                Rc = DDelvRc;
            }
            else
            {
                Rc = new WorkOrderItem();
                NextDelvMemory4 = false;
            }
            mEOF = !NextDelvMemory4;
            return NextDelvMemory4;

        }



        public bool FirstDelvMemory3(out WorkOrderItem Rc)
        {
            // Starting at -1 makes the next call land on sorted position 0. On an empty index it
            // returns false with a null record.
            mCurrent3 = -1;
            return NextDelvMemory3(out Rc);
        }
        
        public bool NextDelvMemory3(out WorkOrderItem Rc)
        {
            Func<int, int> G = GetAllRcListIndex3;

            bool ok = true;
            // At the end, the record is null rather than a new object, unlike the other Next
            // methods, and mEOF is set. The cursor stays on the last position.
            if (mCurrent3 < Index3.Count - 1)
            {
                mCurrent3++;
                Rc = (WorkOrderItem)AllRcList[G(mCurrent3)];
            }
            else
            {
                Rc = null;
                mEOF = true;
                ok = false;
            }
            return ok;
        }

        public bool LastDelvMemory3(out WorkOrderItem Rc)
        {
            // Setting the cursor to Count lets PrevDelvMemory3 step onto the last sorted position,
            // Count - 1.
            mCurrent3 = Index3.Count;
            return PrevDelvMemory3(out Rc);
        }

        public bool PrevDelvMemory3(out WorkOrderItem Rc)
        {
            Func<int, int> G = GetAllRcListIndex3;

            bool ok = true;
            // The walk stops at position 0. A further call returns false with a null record and
            // sets mEOF.
            if (mCurrent3 > 0)
            {
                mCurrent3--;
                Rc = (WorkOrderItem)AllRcList[G(mCurrent3)];
            }
            else
            {
                Rc = null; 
                mEOF = true;
                ok = false;
            }
            return ok;
        }

    }
}
