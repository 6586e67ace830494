/*
 * An in-memory cache of TSeikRc records, loaded from the Seik table and written back to it. Each
 * record sits in the base cache under a fixed-width key built from Code, Bumo, NextBumo and SKubu.
 * Two secondary sorted indexes group the records, Index1 by Code+Bumo+NextBumo and Index2 by Code
 * alone, and each keeps its own filter cursor. AddSeikMemory and DeleteSeikMemory update the base
 * cache and both indexes together, and shift the cursors so a walk in progress stays on its
 * record. ReadMemorySeik fills a working instance and an original instance, and WriteMemorySeik
 * compares the two to emit UPDATE or INSERT statements.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using WeifenLuo.WinFormsUI;

namespace AlneNix
{
    /// <summary>
    /// One instance is used as the working copy and a second as the original that the working copy
    /// is compared against. The read and write methods take that second instance as a parameter.
    /// </summary>
    public class SeikMemory2 : RecordCacheBase
    {
        /// <summary>
        /// Index1 walk state: the group cursor, its position within Index1, and whether
        /// NextSeikMemory1 has run out.
        /// </summary>
        public RecordCursor CurrentSet1;
        public int mCurrent1;
        public bool mEOF1;
        /// <summary>
        /// Index2 walk state. AddSeikMemory and DeleteSeikMemory move mCurrent2 when a group is
        /// inserted or removed ahead of it, so it keeps pointing at the same code.
        /// </summary>
        public RecordCursor CurrentSet2;
        public int mCurrent2;
        public bool mEOF2;
        /// <summary>
        /// Set true by a successful FilterSeikMemory1 or FilterSeikMemory2; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool mExistData;
        /// <summary>
        /// Snapshot slots written by SaveCurrent2 and read back by RestorCurrent2.
        /// </summary>
        public string SvCode2;
        public int SvCurrent2;
        public bool SvEOF2;

        // ---------------------
        // '1:Write Memory Log 
        // ---------------------
        public void WriteMemoryLog0()
        {
            // Folder and file name come from translated message texts under the current directory.
            // The extension is then swapped for "Log", so the CSV is appended to that .Log file.
            string FPath2 = Path.Combine(System.Environment.CurrentDirectory + @"\" + MessageTranslator.TransMsg(39049) + @"\", MessageTranslator.TransMsg(39050));
            string S = "Index0,CODE,BUMO,NEXTBUMO,SKUBU\r\n";
            string FLPath = Path.ChangeExtension(FPath2, "Log");
            string TBuf = "";
            // Opened in append mode, so repeated dumps pile up in the same file, each starting
            // with its own header row.
            StreamWriter SW = new StreamWriter(FLPath, true, Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39051), AllRcList.Count, "", true);
            // Write Text File
            {
                for (int i = 0; i < AllRcList.Count; i++)
                {
                    // Skips list slots that isNull reports, so only live records are logged and
                    // counted.
                    if (!TextExtensions.isNull(AllRcList[i]))
                    {
                        TBuf = MakeSeikKey0(((TSeikRc)AllRcList[i]).Code, ((TSeikRc)AllRcList[i]).Bumo, ((TSeikRc)AllRcList[i]).NextBumo, ((TSeikRc)AllRcList[i]).SKubu);
                        // The first column is the value Index0 holds for the record's rebuilt key,
                        // or -1 when that key is not in Index0.
                        if (Index0.ContainsKey(TBuf))
                        {
                            S += Index0[TBuf].ToString() + ",";
                        }
                        else
                        {
                            S += "-1,";
                        }
                        S += ((TSeikRc)AllRcList[i]).Code + "," + ((TSeikRc)AllRcList[i]).Bumo + "," + ((TSeikRc)AllRcList[i]).NextBumo + "," + ((TSeikRc)AllRcList[i]).SKubu + "\r\n";
                        AppStartup.CounterForMemoryLib.Count();
                    }
                }
                // The whole CSV is built in memory and written with one WriteLine once every
                // record has been visited.
                SW.WriteLine(S);
                SW.Close();
            }
            AppStartup.CounterForMemoryLib.Stop();
        }

        // ---------------------
        // '3:Seik Memory
        // ---------------------

        // ----------
        // make key
        // ----------
        public string MakeSeikKey0(string dCode, string dBumo, string dNextBumo, int dSKubu)
        {
            // Padding puts every field at a fixed offset, so keys line up field by field when
            // sorted. Example with CodeLen 6 and BumoLen 3: ("A1","B","C",2) gives "A1    B  C
            // 2". Values longer than the width are not truncated and would push later fields out
            // of line.
            dCode = dCode.PadRight(AppStartup.Network.CodeLen);
            dBumo = dBumo.PadRight(AppStartup.Network.BumoLen);
            dNextBumo = dNextBumo.PadRight(AppStartup.Network.BumoLen);
            return dCode + dBumo + dNextBumo + dSKubu.ToString().PadLeft(2);
        }
        /// <summary>
        /// The same padded layout without SKubu, so a Key1 is always the leading part of the Key0
        /// of every record it groups.
        /// </summary>
        public string MakeSeikKey1(string dCode, string dBumo, string dNextBumo)
        {
            dCode = dCode.PadRight(AppStartup.Network.CodeLen);
            dBumo = dBumo.PadRight(AppStartup.Network.BumoLen);
            dNextBumo = dNextBumo.PadRight(AppStartup.Network.BumoLen);
            return dCode + dBumo + dNextBumo;
        }

        /// <summary>
        /// Empties both secondary indexes, resets their cursors and drops the loaded flag, on top
        /// of the base cache reset.
        /// </summary>
        public override void ClearMemory()
        {
            base.ClearMemory();
            Index1.Clear();
            mCurrent1 = 0;
            Index2.Clear();
            mCurrent2 = 0;
            AppGlobals.GottenMemorySeik = false;
        }

        // '  -------------------
        // '  'get all
        // '  -------------------
        public void FirstSeikMemory0(out TSeikRc SeikRc)
        {
            // FirstMemory only resets the base position; the following NextSeikMemory0 steps onto
            // the first record and sets CrntKey0. On an empty cache the out value is a fresh
            // TSeikRc(0).
            FirstMemory();
            NextSeikMemory0(out SeikRc);
        }

        public TSeikRc All0
        {
            get
            {
                TSeikRc SeikRc;
                // Reads the record at the base cursor mCurrent. When CatchSeikMemory fails, this
                // yields the mAll of a fresh TSeikRc(0).
                CatchSeikMemory(mCurrent, out SeikRc);
                return SeikRc.mAll;
            }
            // The setter writes straight into the list slot mapped from mCurrent and leaves the
            // keys and indexes as they are.
            set { AllRcList[Ind2RcPos(mCurrent)] = value; }
        }
        public TSeikRc All1
        {   // '作業中キーでアクセス
            // Reads through the group cursor at mCurrent1. The SortedList Values indexer throws
            // when Index1 is empty or mCurrent1 is out of range.
            get { return ((TSeikRc)AllRcList[Index1.Values[mCurrent1]._Ind2RcPos]).mAll; }
        }
        public TSeikRc All2
        {
            get { return ((TSeikRc)AllRcList[Index2.Values[mCurrent2]._Ind2RcPos]).mAll; }
        }

        public bool GetSeikMemory0(string dCode, string dBumo, string dNextBumo, int dSKubu, out TSeikRc SeikRc)
        {
            // A null or empty NextBumo is replaced with AppGlobals.NotNextBumo before the key is
            // built. GetSeikMemoryInLoop0 does not make this substitution.
            if (TextExtensions.isNull(dNextBumo)) { dNextBumo = AppGlobals.NotNextBumo; }
            string key = MakeSeikKey0(dCode, dBumo, dNextBumo, dSKubu);
            return GetSeikMemoryByKey(key, out SeikRc);
        }

        bool GetSeikMemoryByKey(string key, out TSeikRc SeikRc)
        {
            bool B;
            // Index0 gives a position in key order; Ind2RcPos maps that position to the slot in
            // AllRcList. A miss returns false with a fresh TSeikRc(0).
            int Loc = Index0.IndexOfKey(key);
            if (Loc >= 0)
            {
                SeikRc = ((TSeikRc)AllRcList[Ind2RcPos(Loc)]).mAll;
                B = true;
            }
            else
            {
                SeikRc = new TSeikRc(0);
                B = false;
            }
            return B;
        }

        // '  -------------------
        // '  'filter
        // '  -------------------
        public bool FilterSeikMemory1(string dCode, string dBumo, string dNextBumo)
        {
            // On a hit, the cursor moves to the group, its inner cursor is rewound to 0, and the
            // filter values are remembered for NextSeikMemory1.
            bool B = true;
            int Loc;
            string tVal = MakeSeikKey1(dCode, dBumo, dNextBumo);
            Loc = Index1.IndexOfKey(tVal);
            if (Loc >= 0)
            {
                mCurrent1 = Loc;
                mEOF1 = false;
                CurrentSet1 = Index1.Values[mCurrent1];
                CurrentSet1.rCurrent = 0;
                mmCode1 = dCode;
                mmBumo1 = dBumo;
                mmNextBumo1 = dNextBumo;
                mExistData = true;
            }
            else
            {
                // On a miss, mEOF1 and the previous filter values are left untouched, unlike
                // FilterSeikMemory2, which marks EOF.
                B = false;
            }
            return B;
        }
        public bool FilterSeikMemory2(string dCode)
        {
            bool B = true;
            int Loc = Index2.IndexOfKey(dCode);
            if (Loc >= 0)
            {
                mCurrent2 = Loc;
                mEOF2 = false;
                CurrentSet2 = Index2.Values[mCurrent2];
                CurrentSet2.rCurrent = 0;
                mmCode2 = dCode;
                mExistData = true;
            }
            else
            {
                B = false;
                // On a miss only mEOF2 is set; mmCode2 keeps the previous filter code.
                mEOF2 = true;
            }
            return B;
        }

        public bool GetSeikMemoryInLoop0(string dCode, string dBumo, string dNextBumo, int dSKubu, out TSeikRc SeikRc)
        {
            bool B = true;
            // Same lookup as GetSeikMemoryByKey, but NextBumo is keyed exactly as passed.
            string key = MakeSeikKey0(dCode, dBumo, dNextBumo, dSKubu);
            int Loc = Index0.IndexOfKey(key);
            if (Loc >= 0)
            {
                SeikRc = ((TSeikRc)AllRcList[Ind2RcPos(Loc)]).mAll;
            }
            else
            {
                SeikRc = new TSeikRc(0);
                B = false;
            }
            return B;
        }

        public bool _PutSeikMemory(TSeikRc SeikRc)
        {
            // A blank Code is reported and shown to the user, but the put still goes ahead with a
            // key made of padding.
            if (TextExtensions.isNull(SeikRc.Code))
            {
                string Msg = MessageTranslator.TransMsg(43503) + "\r\n" + MessageTranslator.TransMsg(43504) + "\r\n" + MessageTranslator.TransMsg(43496);
                AppStartup.Err.Log(MessageTranslator.TransMsg(43505), Msg, "");
                AppStartup.Log.ErrLogCount--;
                AppStartup.Ui.MsgS(Msg);
            }
            string key = MakeSeikKey0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, SeikRc.SKubu);
            // Only the base cache is touched here. A false result is what sends PutSeikMemory on
            // to AddSeikMemory, which also fills Index1 and Index2.
            return base._PutMemory(key, SeikRc.mAll);
        }

        public void PutSeikMemory(TSeikRc SeikRc)
        {
            // Updates the record in place when its key already exists; otherwise adds it along
            // with its index entries.
            if (!_PutSeikMemory(SeikRc))
            {
                AddSeikMemory(SeikRc);
            }
        }
        public void PVClear()
        {
            // Zeroes PV[1] through PV[Maxb] of the record under the base cursor, so it must be
            // called while a First/Next walk is positioned on a record. PV[0] is left as is.
            for (int i = 1; i <= AppGlobals.Maxb; i++)
            {
                ((TSeikRc)AllRcList[Ind2RcPos(mCurrent)]).PV[i] = 0;
            }
        }

        public void AddSeikMemory(TSeikRc SeikRc)
        {
            int Loc;
            if (TextExtensions.isNull(SeikRc.Code))
            {
                string Msg = MessageTranslator.TransMsg(43506) + "\r\n" + MessageTranslator.TransMsg(43504) + "\r\n" + MessageTranslator.TransMsg(43496);
                AppStartup.Err.Log(MessageTranslator.TransMsg(43507), Msg, "");
                AppStartup.Log.ErrLogCount--;
                AppStartup.Ui.MsgS(Msg);
            }
            string key = MakeSeikKey0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, SeikRc.SKubu);
            // The position AddMemory returns is what both secondary groups store for this key.
            Loc = base.AddMemory(key, SeikRc.mAll);
            // A key that sorts before CrntKey0 (the record the current walk returned last) lands
            // ahead of it, so mCurrent is bumped to stay on that record. Example: the walk is at 5
            // and a smaller key is added, so the record moves to 6 and mCurrent becomes 6.
            if (key.CompareTo(CrntKey0) < 0)
            {
                mCurrent++;
            }

            // '１対多  1=Code,Bumo,NextBumo   多=SeikMemoryPos
            string key1 = MakeSeikKey1(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo);
            // Files the record under its Code+Bumo+NextBumo group, creating the group on first
            // use. CurrentSet1 is left pointing at the group just touched.
            if (Index1.ContainsKey(key1))
            {
                CurrentSet1 = Index1[key1];
                CurrentSet1.Add(key, Loc);
            }
            else
            {
                CurrentSet1 = new RecordCursor(AllRcList);
                CurrentSet1.Add(key, Loc);
                Index1.Add(key1, CurrentSet1);
            }

            // '１対多  1=加重＿指図コード  多=SeikMemoryPos
            if (Index2.ContainsKey(SeikRc.Code))
            {
                // When the group's current record shares this Code and the new key sorts before
                // it, the group's inner cursor rCurrent is advanced so it still points at the same
                // record.
                if (All2.Code == SeikRc.Code)
                {
                    if (MakeSeikKey0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, SeikRc.SKubu).CompareTo(MakeSeikKey0(All2.Code, All2.Bumo, All2.NextBumo, All2.SKubu)) < 0)
                    {
                        Index2[SeikRc.Code].rCurrent++;
                    }
                }
                CurrentSet2 = Index2[SeikRc.Code];
                CurrentSet2.Add(key, Loc);
            }
            else
            {
                // '現在対象より小さい場合
                if (mCurrent2 > 0 && mCurrent2 < Index2.Count && SeikRc.Code.CompareTo(Index2.Keys[mCurrent2]) < 0)
                {
                    mCurrent2++;
                }
                CurrentSet2 = new RecordCursor(AllRcList);
                CurrentSet2.Add(key, Loc);
                Index2.Add(SeikRc.Code, CurrentSet2);
            }
        }

        public void DeleteSeikMemory(TSeikRc SeikRc)
        {
            int Loc;

            string tVal = MakeSeikKey0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, SeikRc.SKubu);

            // '関連除去
            string key1 = MakeSeikKey1(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo);
            // The key is removed from its Index1 group, but the group itself stays in Index1 even
            // when it becomes empty.
            Loc = Index1.IndexOfKey(key1);
            if (Loc >= 0)
            {
                CurrentSet1 = Index1.Values[Loc];
                CurrentSet1.Remove(tVal);
            }
            string key2 = SeikRc.Code;
            Loc = Index2.IndexOfKey(key2);
            if (Loc >= 0)
            {
                CurrentSet2 = Index2.Values[Loc];
                CurrentSet2.Remove(tVal);
                // An emptied Index2 group is dropped. A group removed ahead of the cursor pulls
                // mCurrent2 back by one; removing the cursor's own group clears the filter and
                // sets EOF.
                if (CurrentSet2.Count == 0)
                {
                    Index2.Remove(key2);
                    if (Loc < mCurrent2) { mCurrent2--; }
                    else if (Loc == mCurrent2)
                    {
                        mmCode2 = "";
                        mEOF2 = true;
                    }
                }
            }
            // The base cache entry is removed only after both secondary groups have let go of the
            // key.
            base.DeleteMemory(tVal);
        }

        public bool CatchSeikMemory(int m, out TSeikRc SeikRc)
        {
            object oSeikRc;
            // A miss in the base cache returns false with a fresh TSeikRc(0) rather than leaving
            // the out value unset.
            bool B = base.CatchMemory(m, out oSeikRc);
            if (B)
            {
                SeikRc = ((TSeikRc)oSeikRc).mAll;
                return B;
            }
            SeikRc = new TSeikRc(0);
            return B;
        }

        public bool NextSeikMemory0(out TSeikRc SeikRc)
        {
            bool B = base.NextMemory();
            if (B)
            {
                SeikRc = this.All0;
                // CrntKey0 records the key just returned; AddSeikMemory compares against it to
                // keep mCurrent aligned. It is not reset when the walk ends.
                CrntKey0 = MakeSeikKey0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, SeikRc.SKubu);
                return B;
            }
            SeikRc = new TSeikRc(0);
            return B;
        }

        public bool NextSeikMemory1()
        {
            // '指定したもの以外が見つかるまでNextしていく
            bool B = false;
            // An empty mmCode1 means no filter is active (or the last one ran out), so the method
            // returns false without touching Index1.
            if (TextExtensions.isNull(mmCode1)) { B = false; }
            // '終了キー範囲内であれば
            else if (mCurrent1 >= 0 && mCurrent1 < Index1.Count)
            { B = (CurrentSet1 = Index1.Values[mCurrent1]).NextRcs(); }
            // Clearing the filter code makes later calls return false until FilterSeikMemory1 is
            // called again.
            if (!B) { mmCode1 = ""; }
            mEOF1 = !B;
            return B;
        }
        public bool NextSeikMemory2()
        {
            // '指定したもの以外が見つかるまでNextしていく
            bool B = false;
            if (TextExtensions.isNull(mmCode2)) { B = false; }
            // '終了キー範囲内であれば
            else if (mCurrent2 >= 0 && mCurrent2 < Index2.Count)
            { B = (CurrentSet2 = Index2.Values[mCurrent2]).NextRcs(); }
            if (!B) { mmCode2 = ""; }
            mEOF2 = !B;
            return B;
        }
        public void SaveCurrent2()
        {
            // Only the code, position and EOF flag are saved. CurrentSet2 and its inner rCurrent
            // are not part of the snapshot.
            SvCode2 = mmCode2;
            SvCurrent2 = mCurrent2;
            SvEOF2 = mEOF2;
        }
        public void RestorCurrent2()
        {
            mmCode2 = SvCode2;
            mCurrent2 = SvCurrent2;
            mEOF2 = SvEOF2;
        }

        public bool PrevSeikMemory0(out TSeikRc SeikRc)
        {
            // Unlike NextSeikMemory0, stepping back does not update CrntKey0.
            bool B = base.PrevMemory();
            if (B)
            {
                SeikRc = this.All0;
                return B;
            }
            SeikRc = new TSeikRc(0);
            return B;
        }

        // '======================================
        // '======================================
        // '	区間のメモリを、テーブルと対比して
        // '	現在のメモリ値をテーブルにUpdate
        // '	加工がない場合はインサートする
        // '======================================
        public bool WriteMemorySeik(SeikMemory2 OrgSeikMemory, int TPoint)
        {
            // The working memory is walked and each eligible record is compared with
            // OrgSeikMemory. Changed PV values are written back with an UPDATE, missing records
            // are INSERTed, and OrgSeikMemory is kept in step. It returns false only when the user
            // cancels.
            var OutputBuffer = new StringBuilder();
            var Db = AppStartup.LedgerDb;
            var Ui = AppStartup.Ui;
            TSeikRc Record = new TSeikRc(0), OriginalRecord = new TSeikRc(0);
            AppStartup.CounterForMemoryLib.Start("OutPut Seik", Index0.Count, "", true);
            AppStartup.CounterForMemoryLib.CMsg("OutPut Seik");
            SeikTable Query = new SeikTable();
            Query.GetNoData();
            int UpdateCount, InsertCount;
            UpdateCount = 0; InsertCount = 0;
            bool BlRet = true;
            // '1:仕掛けﾗｲﾝの挿入、ｱｯﾌﾟﾃﾞｰﾄ処理
            Action Process = new Action(() =>
            {
                string CV = "";
                string Ss = "";
                bool DoUpd = false;
                OutputBuffer.Clear();
                // Process reads Record and OriginalRecord through the closure, so it always works
                // on the record the loop just fetched.
                if (OrgSeikMemory.GetSeikMemory0(Record.Code, Record.Bumo, Record.NextBumo, Record.SKubu, out OriginalRecord))
                {
                    // Only PV columns from TPoint up to Maxb are compared. Example: with TPoint 3,
                    // a change in PV3 and PV5 adds a fragment for each, giving ",PV3=…,PV5=…".
                    for (int i = TPoint; i <= AppGlobals.Maxb; i++)
                    {
                        if (OriginalRecord.PV[i] != Record.PV[i])
                        {
                            DoUpd = true;
                            OutputBuffer.Append(",");
                            OutputBuffer.Append("PV");
                            OutputBuffer.Append(i.ToString());
                            OutputBuffer.Append("=");
                            OutputBuffer.Append(Db.ParenthesizeNumber(Record.PV[i]));
                        }
                    }
                    // '3:Update for changed
                    if (DoUpd)
                    {
                        // The counters split by SKubu (0 versus any other value), not by whether
                        // an UPDATE or an INSERT ran.
                        if (Record.SKubu == 0) { UpdateCount++; } else { InsertCount++; }
                        AppStartup.CounterForMemoryLib.CMsg1(Record.Code, false);
                        // Removing the first character drops the leading comma of the first
                        // fragment.
                        CV = OutputBuffer.ToString().Remove(0, 1);
                        Ss = Ui.MakeString(new string[] { "update ", AppStartup.SeikTbl, " Set ", CV, Db.SetInputDate(), " where CODE=", Db.QuoteValue(Record.Code), " and SKUBU=", Record.SKubu.ToString(), " and BUMO=", Db.QuoteValue(Record.Bumo), " and NEXTBUMO=", Db.QuoteValue(Record.NextBumo) });
                        Db.ExeSQL(Db.OomojiKomojiChg(Ss));
                        // Copying the written record into the original memory keeps it matching
                        // the table, so a later compare does not report the same change again.
                        OrgSeikMemory.PutSeikMemory(Record);
                    }
                }
                else
                {
                    // '4:Insert for not found
                    AppStartup.CounterForMemoryLib.CMsg1(Record.Code, false);
                    // When the original has no such key, the record is added to it and inserted
                    // into the table as a whole.
                    OrgSeikMemory.PutSeikMemory(Record);
                    Query.Insert(Record);
                    if (Record.SKubu == 0) { UpdateCount++; } else { InsertCount++; }
                }
                return;
            });
            FirstMemory();
            while (NextSeikMemory0(out Record))
            {
                AppStartup.CounterForMemoryLib.Count();
                // On cancel the loop stops, but the query object is still freed and the counter
                // still stopped below.
                if (AppStartup.CounterForMemoryLib.Canceled)
                {
                    BlRet = false;
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(14942), true);
                    break;
                }


                // '未織込み
                // '指図区分,Non,加工変更,未記帳
                if (TextExtensions.In(Record.SKubu, new int[] { 0, 2, 6 }) || (Record.SKubu == 7 && AppStartup.Network.KigenHanei) || (Record.SKubu == 9 && AppStartup.Network.DoCalcStock))
                {
                    Process();
                }
            }
            Query.Free();
            RTime.Lap(MessageTranslator.TransMsg(14943) + (UpdateCount + InsertCount).ToString() + " (" + UpdateCount.ToString() + "+" + InsertCount.ToString() + ")");
            AppStartup.CounterForMemoryLib.Stop();
            return BlRet;
        }

        public bool ReadMemorySeik(SeikMemory2 OrgSeikMemory, bool DoRead, bool ReadSeib = false)
        {
            // A refresh (DoRead false) of a cache that was never loaded does nothing.
            if (!DoRead && mGottenTime == 0) { return true; }
            // A full read for a different plant than the one last read discards both memories
            // first.
            if (DoRead && TextExtensions.isNotNull(mReadPlantID) && mReadPlantID != AppStartup.Network.PlantID)
            {
                ClearMemory();
                OrgSeikMemory.ClearMemory();
            }
            decimal mass = AppStartup.ClientDb.GetKeyChangedTime("XSEIK");
            decimal VassChangedTime = AppStartup.ClientDb.GetValChangedTime("XSEIK");
            if (!DoRead)
            {
                // For a refresh, nothing is done when the last load is at least as new as both the
                // key-change and value-change times recorded for XSEIK.
                if (mGottenTime == 0 || (mGottenTime >= mass && mGottenTime >= VassChangedTime)) { return true; }
            }

            // If keys changed after the last load, both memories are cleared, since a partial
            // reread cannot apply key changes.
            if (0 < mGottenTime && mGottenTime < mass)
            {
                ClearMemory();
                OrgSeikMemory.ClearMemory();
            }
            // '再読み込みしない場合は、KeyとValは必ず作成する、Memoryのみを作り直す

            if (!DoRead && !AppGlobals.ReReadMemoryOnBeginTrans)
            {
                // With ReReadMemoryOnBeginTrans off, a refresh never queries: changed values just
                // empty both memories, and it returns true.
                if (mGottenTime < VassChangedTime) { ClearMemory(); OrgSeikMemory.ClearMemory(); }
                return true;
            }
            mReadPlantID = AppStartup.Network.PlantID;
            // '条件
            string w = "";
            // '取得SQL
            string mSQL = "";
            // '戻値
            bool Ret = true;
            var Db = AppStartup.LedgerDb;
            var Ui = AppStartup.Ui;
            TSeikRc SeikRc = new TSeikRc(0);
            SeikTable Seik;

            string errMsg = "";

            Seik = new SeikTable();
            //'更新処理
            {
                w = "";
                // A refresh reads only rows whose INPUTDATE is at or after the last load time. A
                // full read uses the last full-load time when one is set.
                if (!DoRead && mGottenTime != 0)
                {
                    w = " and s.INPUTDATE>=" + Db.ParenthesizeNumber(mGottenTime);
                }
                else if (DoRead && mAllGottenTime != 0)
                {
                    w = " and s.INPUTDATE>=" + Db.ParenthesizeNumber(mAllGottenTime);
                }
                mSQL = Seik.SelectSQL(w, ReadSeib);
            }
            int rc = -1;
            // Both stamps are taken before the query runs, and the filter uses >=, so rows stamped
            // while the read is in progress still qualify next time.
            SetGottenTime();
            SetAllGottenTime();
            var dBeforeManu = false;
            if (Seik.GetSQL(mSQL))
            {
                rc = Seik.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", rc, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Seik Memory/" + rc.ToString());

                do
                {
                    AppStartup.CounterForMemoryLib.Count();
                    // Cancelling clears this memory and returns false, but OrgSeikMemory keeps
                    // whatever was already put into it.
                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        Ret = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(14947), true);
                        ClearMemory();
                        break;
                    }
                    // Rows with no IBUMO are still loaded; their Code and Bumo are collected and
                    // shown together after the loop.
                    if (TextExtensions.isNull(Seik.GetStr("IBUMO"))) { errMsg = errMsg + MessageTranslator.TransMsg(1612) + Seik.Code + MessageTranslator.TransMsg(145) + Seik.Bumo + "\r\n"; }
                    SeikRc = Seik.All;
                    // Every row goes into this memory; only eligible kinds also go into the
                    // original, matching the filter in WriteMemorySeik.
                    if (TextExtensions.In(SeikRc.SKubu, new int[] { 0, 2, 6 }) || (SeikRc.SKubu == 7 && AppStartup.Network.KigenHanei) || (SeikRc.SKubu == 9 && AppStartup.Network.DoCalcStock))
                    {
                        OrgSeikMemory.PutSeikMemory(SeikRc);
                    }
                    PutSeikMemory(SeikRc);
                    if (SeikRc.SKubu == 2 & dBeforeManu) {
                        SeikRc.SKubu = 22;
                        PutSeikMemory(SeikRc);
                    }
                }
                while (Seik.Next());
            }
            if (TextExtensions.isNotNull(errMsg))
            {
                Ui.MsgS(MessageTranslator.TransMsg(33876) + "\r\n" + MessageTranslator.TransMsg(37930) + "\r\n" + MessageTranslator.TransMsg(37931) + "\r\n" + errMsg);
            }
            UpDated = 0;
            Seik.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Seik Memory " + rc.ToString());
            // The loaded flag is set only by a full read that was not cancelled.
            if (DoRead && Ret)
            {
                AppGlobals.GottenMemorySeik = true;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38938) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);
            return Ret;
        }



        /// <summary>
        /// Operates on the two memories passed in rather than on this instance. For records of
        /// SKubu 2 or 4, PV values are zeroed in both while the records themselves are kept.
        /// </summary>
        public void DeleteSeikSusumi(SeikMemory2 SeikMemory, SeikMemory2 OrgSeikMemory)
        {
            TSeikRc SeikRc;
            SeikMemory.FirstSeikMemory0(out SeikRc);
            // A do-while runs the body once on the value from FirstSeikMemory0 before calling
            // Next, so the first record is checked too.
            do
            {
                // '対象
                // '仕掛区分,Non,並行GR
                // 'SDKakuはLTやETSで使うので残しておき、PVを0にしてテーブルの各PVフィールドを0にする
                // '今回の織込で取消された区分
                if (TextExtensions.In(SeikRc.SKubu, new int[] { 2, 4 }))
                {
                    SeikMemory.PVClear();
                }
            }
            while (SeikMemory.NextSeikMemory0(out SeikRc));

            OrgSeikMemory.FirstSeikMemory0(out SeikRc);
            do
            {
                // '対象
                // '仕掛区分,Non,並行GR
                // 'SDKakuはLTやETSで使うので残しておき、PVを0にしてテーブルの各PVフィールドを0にする
                // '今回の織込で取消された区分
                if (TextExtensions.In(SeikRc.SKubu, new int[] { 2, 4 }))
                {
                    OrgSeikMemory.PVClear();
                }
            }
            while (OrgSeikMemory.NextSeikMemory0(out SeikRc));
        }

        /// <summary>
        /// Adds the Seik rows whose CODE appears as kocode in saiki and whose SKUBU is 0, 2, 3, 4,
        /// 6 or 7, reading PV1 through MaxNoukiP.
        /// </summary>
        public void ReadMemorySeikByOyaCode(string Oya)
        {
            string tKey;
            string kukanOnSqAll = "";
            string p3Seiban = "";
            // On Oracle the text from MakeWithKuCode goes inside the IN (...) in front of the
            // subquery; on other databases it goes in front of the whole statement.
            if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
            {
                p3Seiban = AppStartup.LedgerDb.MakeWithKuCode(Oya);
            }
            else
            {
                kukanOnSqAll = AppStartup.LedgerDb.MakeWithKuCode(Oya);
            }
            var Seik = new SeikTable();
            TSeikRc AllRc;
            string S = "CODE,BUMO,SKUBU,NEXTBUMO,HOKAN,SDKAKU,SKAKU,RECOVER," + AppStartup.LedgerDb.MakePVStr(1, AppGlobals.MaxNoukiP, "", ",");
            string agSQL = kukanOnSqAll + "select " + S + " from " + AppStartup.SeikTbl + " where CODE in (" + p3Seiban + "select distinct kocode from saiki) and SKUBU in(0,2,4,3,6,7)";
            if (Seik.GetSQL(agSQL))
            {
                do
                {
                    AllRc = SeikTable.GetAll(Seik, false, AppGlobals.MaxNoukiP);

                    tKey = MakeSeikKey0(AllRc.Code, AllRc.Bumo, AllRc.NextBumo, AllRc.SKubu);
                    // Keys already in memory are skipped, so records already held win over the
                    // table's values.
                    if (!IsExist(tKey))
                    {
                        AddSeikMemory(AllRc);
                    }
                }
                while (Seik.Next());
            }
        }

        // '---------------------------
        // '製造指図共通メモリ以下追加SDK出荷用
        // '---------------------------
        public void ClearSeikTeahi()
        {
            // Zeroes the PV values of records of SKubu 20 or 21, calling Count_CancelExit on the
            // counter before each one.
            TSeikRc tSeikRc;
            FirstSeikMemory0(out tSeikRc);
            do
            {
                if (TextExtensions.In(tSeikRc.SKubu, new int[] { 20, 21 }))
                {
                    AppStartup.Counter.Count_CancelExit();
                    PVClear();
                }
            }
            while (NextSeikMemory0(out tSeikRc));
        }

        public void DumpSeikMemory(string Msg)
        {
            // The base cursor is saved because the dump runs its own First/Next walk over the
            // whole memory.
            int Saku = mCurrent;
            TSeikRc SeikRc;
            FirstSeikMemory0(out SeikRc);
            string TSS;
            AppStartup.Log.Text("DumpSeikMemory  " + Msg + "  Start -----------------");
            do
            {
                AppStartup.Log.Text("C=" + mCurrent + " Code=" + SeikRc.Code + " Bumo=" + SeikRc.Bumo + " NextBumo=" + SeikRc.NextBumo + MessageTranslator.TransMsg(21107) + SeikRc.SKubu + " sKaku=" + SeikRc.SKaku + " sDKaku=" + SeikRc.SDKaku + " Recover=" + AppStartup.Ui.ConvS(SeikRc.Recover));
                TSS = "";
                // Only PV1 through PV9 are logged, and only when non-zero; RemoveStart drops the
                // leading comma.
                for (int i = 1; i < 10; i++)
                {
                    if (SeikRc.PV[i] != 0)
                        TSS += ",PV" + i.ToString() + "=" + SeikRc.PV[i];
                }
                if (TextExtensions.isNotNull(TSS)) { AppStartup.Log.Text(TSS.RemoveStart(1)); }
            }
            while (NextSeikMemory0(out SeikRc));
            AppStartup.Log.Text("DumpSeikMemory  End -----------------");
            // Restores mCurrent, but CrntKey0 is left at the key of the last record dumped.
            mCurrent = Saku;
        }

        // '====================
        // 'Index1
        // '1対多1=Code,Bumo,NextBumo
        // '====================
        public SortedList<string, RecordCursor> Index1 = new SortedList<string, RecordCursor>();
        /// <summary>
        /// Code, Bumo and NextBumo of the active Index1 filter; an empty mmCode1 means no filter is
        /// active.
        /// </summary>
        public string mmCode1 = "";
        public string mmBumo1 = "";
        public string mmNextBumo1 = "";
        // '====================
        // 'Index2
        // '1対多1=加重=指図番号
        // '====================
        public SortedList<string, RecordCursor> Index2 = new SortedList<string, RecordCursor>();
        /// <summary>
        /// Code of the active Index2 filter. It is cleared when the walk ends or its group is
        /// deleted.
        /// </summary>
        public string mmCode2 = "";
        /// <summary>
        /// Key of the record NextSeikMemory0 returned last, used by AddSeikMemory to decide whether
        /// mCurrent must shift.
        /// </summary>
        public string CrntKey0 = "";

        /// <summary>
        /// Plant ID of the last full read; ReadMemorySeik clears both memories when a later full
        /// read is for another plant.
        /// </summary>
        string mReadPlantID = "";
    }
}
