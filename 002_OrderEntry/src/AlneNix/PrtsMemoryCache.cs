/*
 * Keeps bill-of-materials rows (TPrtsMemoryRc) in memory under three indexes that must stay in
 * step. Index0 holds a composite key of parent code, sub-number, Bumo and child code. Index1
 * groups rows by parent code in a RecordCursor, and Index2 lists row positions by child code.
 * ReadMemoryPrts loads rows through PutPrtsMemory, which sends new keys to AddPrtsMemory to fill
 * all three indexes; DeletePrtsMemory removes a whole parent group from all of them.
 * FilterPrtsMemory stores its conditions in mmBumo and mmOpt and sets the Index1 position, so
 * NextPrtsMemory can only continue after it. GetOyaPrtsMemory and NextOyaPrtsMemory walk Index2
 * with a read position per child code, and CalcSiyouVolOp adds up usage over matching rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// メモリ処理 Clsss(Prts)
    /// </summary>
    public class PrtsMemoryCache : RecordCacheBase
    {
        /// <summary>
        /// 親品コード別インデックス
        /// </summary>
        public SortedList<string, RecordCursor> Index1 = new SortedList<string, RecordCursor>();
        /// <summary>
        /// 子品コード別インデックス
        /// </summary>
        public UniqueMultiValueMap Index2 = new UniqueMultiValueMap();

        /// <summary>
        /// Index1 の現在リスト
        /// </summary>
        public RecordCursor CurrentList;

        /// <summary>
        /// Index1 の位置
        /// </summary>
        public int mCurrent1;

        /// <summary>
        /// 部資用キー作成
        /// </summary>
        private string MakeBuShKey(string Code1, string dBumo, string dKCode, int dKEda)
        {
            // Every field except the last has a fixed width, so neighbouring values cannot run
            // together. Example: with CodeLen 6 and BumoLen 3, Code "A1", KEda 7, Bumo "X" and
            // KCode "C9" give "A1    " + "   7" + "X  " + "C9".
            Code1 = Code1.PadRight(AppStartup.Network.CodeLen);
            string sKEda = dKEda.ToString().PadLeft(4);
            dBumo = dBumo.PadRight(AppStartup.Network.BumoLen);
            return Code1 + sKEda + dBumo + dKCode;
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        public void WriteMemoryLog()
        {
            string LogFile = System.IO.Path.Combine(System.Environment.CurrentDirectory + @"\" + MessageTranslator.TransMsg(39049) + @"\", MessageTranslator.TransMsg(38945));
            string fMsg = MessageTranslator.TransMsg(39128) + System.DateTime.Now.ToString() + "\r\nIndex0,CODE,KCODE,KEDA,BUMO\r\n";
            string fPath = System.IO.Path.ChangeExtension(LogFile, "Log");
            string key = "";
            System.IO.StreamWriter streamwriter = new System.IO.StreamWriter(fPath, true, System.Text.Encoding.UTF8);
            AppStartup.CounterForMemoryLib.Start(MessageTranslator.TransMsg(39056), AllRcList.Count, "", true);
            for (int i = 0; i < AllRcList.Count; i++)
            {
                if (TextExtensions.isNull(AllRcList[i]))
                {
                    continue;
                }
                // The key is rebuilt exactly as AddPrtsMemory builds it, so the Index0 lookup
                // finds the position stored for this record.
                key = MakeBuShKey(((TPrtsMemoryRc)AllRcList[i]).Code, ((TPrtsMemoryRc)AllRcList[i]).Bumo, ((TPrtsMemoryRc)AllRcList[i]).KCode, ((TPrtsMemoryRc)AllRcList[i]).KeySubNumber);

                if (Index0.ContainsKey(key))
                {
                    fMsg += Index0[key].ToString() + ",";
                }
                else
                {
                    fMsg += "-1,";
                }
                fMsg += ((TPrtsMemoryRc)AllRcList[i]).Code + "," + ((TPrtsMemoryRc)AllRcList[i]).KCode + "," + ((TPrtsMemoryRc)AllRcList[i]).KeySubNumber + "," + ((TPrtsMemoryRc)AllRcList[i]).Bumo + "\r\n";

                AppStartup.CounterForMemoryLib.Count();
            }
            streamwriter.WriteLine(fMsg);
            streamwriter.Close();
            AppStartup.CounterForMemoryLib.Stop();
        }

        /// <summary>
        /// メモリクリア
        /// </summary>
        public override void ClearMemory()
        {
            // Besides the base storage, this resets both extra indexes, the Index1 position, the
            // loaded flag and OyakSetTime. No stale row positions are left behind.
            base.ClearMemory();
            Index1.Clear();
            mCurrent1 = 0;
            Index2.Clear();
            AppGlobals.GottenMemoryPrts = false;
            AppGlobals.OyakSetTime = decimal.Zero;
        }

        /// <summary>
        /// 現在位置にあるすべての項目
        /// </summary>
        public TPrtsMemoryRc All
        {
            get
            {
                // The current record is found by taking the cursor at Index1 position mCurrent1,
                // then reading its _Ind2RcPos into AllRcList. SortedList indexing throws when
                // Index1 is empty or mCurrent1 is out of range.
                return ((TPrtsMemoryRc)AllRcList[(int)Index1.Values[mCurrent1]._Ind2RcPos]);
            }
        }

        /// <summary>
        /// 処理済み部品表を識別するキー文字列を作成
        /// </summary>
        public string MakeSameOyakListStr(TPrtsMemoryRc PrtsRc, int KoDoSeiban)
        {
            // Identifies a parent/child pair that has already been handled. Example: Code "P1" and
            // KCode "C1" give "Oya=<P1>---###---Ko=<C1>".
            string key_str = "Oya=<" + PrtsRc.Code + ">" +
                             "---###---" +
                             "Ko=<" + PrtsRc.KCode + ">";
            // The sub-number is added when MakeHikiByEachPrtsData is on. It is also added for rows
            // with no seiban, a set Opt and negative Usage when fmrpMakeHikiDousaOnSeibanTenkai is
            // 2, so such rows are tracked one by one.
            if (AppStartup.Network.MakeHikiByEachPrtsData || (KoDoSeiban == 0 && TextExtensions.isNotNull(PrtsRc.Opt) && PrtsRc.Usage < 0 && (AppStartup.Network.fmrpMakeHikiDousaOnSeibanTenkai == 2)))
            {
                key_str += "---###---" +
                           "KEda=<" + AppStartup.Ui.ConvS(PrtsRc.KeySubNumber) + ">";
            }
            return key_str;
        }

        /// <summary>
        /// 処理済み部品表をリストに追加し、処理を終えるかどうかを返す
        /// </summary>
        private bool CalcSiyouVol__GetOyako3_Nokori(TPrtsMemoryRc KkPrtsRc, TPrtsMemoryRc HkPrtsRc, ref List<string> SameKCodePrtsList, int KoDoSeiban)
        {
            bool OyakoFound = false;

            // The row is recorded as handled only in MakeHikiByEachPrtsData mode. In that mode, a
            // non-negative accumulated Usage tells the caller to stop adding further rows.
            if (AppStartup.Network.MakeHikiByEachPrtsData)
            {
                string sKey = MakeSameOyakListStr(HkPrtsRc, KoDoSeiban);
                SameKCodePrtsList.Add(sKey);
                if (KkPrtsRc.Usage >= 0)
                    OyakoFound = true;
            }
            return OyakoFound;
        }

        /// <summary>
        /// 資用・資用Ｗを乗じる
        /// </summary>
        private void CalcSiyou(ref TPrtsMemoryRc KkPrtsRc, TPrtsMemoryRc HkPrtsRc)
        {
            // Both factors of the ratio are multiplied. Example: Usage 2 with HkPrtsRc.Usage 3
            // gives 6.
            KkPrtsRc.Usage = KkPrtsRc.Usage * HkPrtsRc.Usage;

            KkPrtsRc.UsageWeight = KkPrtsRc.UsageWeight * HkPrtsRc.UsageWeight;
        }

        /// <summary>
        /// 同じ親子の部品表の資用・資用Ｗ・資用Ｆを合算します
        /// </summary>
        public void CalcSiyouVolOp(string Code, TSlipRc OyaSlipRc, ref TPrtsMemoryRc PrtsRc, ref List<string> dSameKCodePrtsList, int KoDoSeiban)
        {
            OptionMatcher opr = new OptionMatcher();
            // The parent slip's option becomes the pattern that candidate rows with a non-empty
            // Opt must match.
            opr.OptionPattern = OyaSlipRc.Opt;
            string PDate = OyaSlipRc.PDate;

            // 親品が異なる場合は、親部品表の値との差を求めておく
            bool DiffOya = PrtsRc.Code != OyaSlipRc.Code;
            TPrtsMemoryRc HkPrtsRc = new TPrtsMemoryRc();
            // When the row's parent differs from the slip's, HkPrtsRc is loaded with factors
            // relating PrtsRc's passed-in values to the values stored for the same key in the
            // database. PrtsRc is then reset to the stored Usage and UsageWeight. The finally
            // block multiplies the factors back in after the summing.
            if (DiffOya)
            {
                PrtsTable PrtsQry = new PrtsTable();
                if (PrtsQry.GetSQL("select " + PrtsTable.SelectStr +
                                    " from " + AppStartup.PrtsTbl + " p"
                                    + " where p.CODE=" + AppStartup.LedgerDb.QuoteValue(PrtsRc.Code) + " and"
                                    + " p.BUMO=" + AppStartup.LedgerDb.QuoteValue(PrtsRc.Bumo) + " and"
                                    + " p.KCODE=" + AppStartup.LedgerDb.QuoteValue(PrtsRc.KCode) + " and"
                                    + " p.KEDA=" + PrtsRc.KeySubNumber.ToString()))
                {
                    HkPrtsRc.Code = OyaSlipRc.Code;
                    HkPrtsRc.KCode = PrtsRc.Code;
                    HkPrtsRc.Usage = AppStartup.Ui.Waru1(PrtsRc.Usage, PrtsQry.UsageAmount);
                    HkPrtsRc.UsageWeight = AppStartup.Ui.Waru1(PrtsRc.UsageWeight, PrtsQry.UsageAmountW);
                    // The fixed-usage difference is scaled by the stored UsageAmountW and combined
                    // with the stored UsageAmount through Waru0.
                    HkPrtsRc.UsageFixed = PrtsRc.UsageFixed - PrtsQry.UsageAmountF;
                    HkPrtsRc.UsageFixed = HkPrtsRc.UsageFixed * PrtsQry.UsageAmountW;
                    HkPrtsRc.UsageFixed = AppStartup.Ui.Waru0(HkPrtsRc.UsageFixed, PrtsQry.UsageAmount);

                    PrtsRc.Usage = PrtsQry.UsageAmount;
                    PrtsRc.UsageWeight = PrtsQry.UsageAmountW;
                }
            }

            // Code is looked up in Index1 first. Only when it has no group there are the rows read
            // from the database.
            int i = Index1.IndexOfKey(Code);
            try
            {
                if (i >= 0) // 部品が親品となる部品表がある
                {
                    // 部品表ループ
                    foreach (KeyValuePair<string, int> pair in Index1.Values[i])
                    {
                        TPrtsMemoryRc hPrtsRc = ((TPrtsMemoryRc)AllRcList[pair.Value]);
                        string yKey = MakeSameOyakListStr(hPrtsRc, KoDoSeiban);

                        // A candidate counts when it is not yet in the handled list and has the
                        // same parent, Bumo and child as PrtsRc but a different sub-number, which
                        // leaves PrtsRc itself out. It also needs an empty or matching option and
                        // must pass OyakYuukMemory for the slip's PDate.
                        if ((!dSameKCodePrtsList.Exists(delegate(string key) { return (key == yKey); }))
                         && (PrtsRc.Code == hPrtsRc.Code) && (PrtsRc.Bumo == hPrtsRc.Bumo) && (PrtsRc.KCode == hPrtsRc.KCode) && (PrtsRc.KeySubNumber != hPrtsRc.KeySubNumber)
                         && (TextExtensions.isNull(hPrtsRc.Opt) || opr.MatchesOption(hPrtsRc.Opt))
                         && (AppStartup.LedgerDb.OyakYuukMemory(PDate, hPrtsRc))
                           )
                        {
                            // Rows with no seiban, a set Opt and negative Usage are not added when
                            // fmrpMakeHikiDousaOnSeibanTenkai is 2. This is the same case in which
                            // MakeSameOyakListStr adds the sub-number.
                            if ((KoDoSeiban != 0)
                             || (!TextExtensions.isNotNull(hPrtsRc.Opt) || (!(hPrtsRc.Usage < 0)
                                                                 || (AppStartup.Network.fmrpMakeHikiDousaOnSeibanTenkai != 2)
                                                                  )
                                )
                               )
                            {
                                this.AccumulateSiyou(ref PrtsRc, hPrtsRc, HkPrtsRc);
                                if (CalcSiyouVol__GetOyako3_Nokori(PrtsRc, hPrtsRc, ref dSameKCodePrtsList, KoDoSeiban))
                                {
                                    // The early return still runs the finally block, so the
                                    // HkPrtsRc factors are applied on every exit path.
                                    return;
                                }
                            }
                        }
                    }
                }
                else // メモリに無い場合はデータベースから読む
                {
                    PrtsTable TqryPrts = new PrtsTable();
                    if (TqryPrts.GetSQL("select " + PrtsTable.SelectStr +
                                         " from " + AppStartup.PrtsTbl + " p" +
                                        " where p.CODE=" + AppStartup.LedgerDb.QuoteValue(Code)))
                    {
                        do
                        {
                            TPrtsMemoryRc hPrtsRc = TqryPrts.AllMemory();
                            string yKey = MakeSameOyakListStr(hPrtsRc, KoDoSeiban);

                            if ((!dSameKCodePrtsList.Exists(delegate(string key) { return key == yKey; }))
                             && (PrtsRc.Code == hPrtsRc.Code) && (PrtsRc.Bumo == hPrtsRc.Bumo) && (PrtsRc.KCode == hPrtsRc.KCode) && (PrtsRc.KeySubNumber != hPrtsRc.KeySubNumber)
                             && (TextExtensions.isNull(hPrtsRc.Opt) || opr.MatchesOption(hPrtsRc.Opt))
                             && (AppStartup.LedgerDb.OyakYuukMemory(PDate, hPrtsRc))
                               )
                            {
                                this.AccumulateSiyou(ref PrtsRc, hPrtsRc, HkPrtsRc);
                                if (CalcSiyouVol__GetOyako3_Nokori(PrtsRc, hPrtsRc, ref dSameKCodePrtsList, KoDoSeiban))
                                {
                                    return;
                                }
                            }
                        } while (TqryPrts.Next());
                    }
                }
            }
            finally
            {
                if (DiffOya)
                {
                    // This happens in finally so that it also runs after an early return or an
                    // exception inside the loops.
                    this.CalcSiyou(ref PrtsRc, HkPrtsRc);
                }
            }
        }

        /// <summary>
        /// 資用・資用Ｗ・資用Ｆを合算する
        /// </summary>
        private void AccumulateSiyou(ref TPrtsMemoryRc KkPrtsRc, TPrtsMemoryRc AddPrtsRc, TPrtsMemoryRc HkPrtsRc)
        {
            // Usage/UsageWeight is treated as a fraction. With both weights at 1, the usages are
            // simply added. Otherwise a/b + c/d becomes (a*d + c*b)/(b*d); for example, 1/2 plus
            // 1/3 gives Usage 5 and UsageWeight 6.
            if (KkPrtsRc.UsageWeight == 1.0m && AddPrtsRc.UsageWeight == 1.0m)
            {
                KkPrtsRc.Usage = KkPrtsRc.Usage + AddPrtsRc.Usage;
            }
            else
            {
                KkPrtsRc.Usage = KkPrtsRc.Usage * AddPrtsRc.UsageWeight + AddPrtsRc.Usage * KkPrtsRc.UsageWeight;
                KkPrtsRc.UsageWeight = KkPrtsRc.UsageWeight * AddPrtsRc.UsageWeight;
            }
            KkPrtsRc.UsageFixed = KkPrtsRc.UsageFixed + AddPrtsRc.UsageFixed;
            // The fixed difference from HkPrtsRc is added in proportion to the added row's
            // Usage/UsageWeight, using decimal division.
            if (HkPrtsRc.UsageFixed != 0.0m)
            {
                KkPrtsRc.UsageFixed = KkPrtsRc.UsageFixed + HkPrtsRc.UsageFixed * AddPrtsRc.Usage / AddPrtsRc.UsageWeight;
            }
        }

        /// <summary>
        /// 部品表メモリに書換え
        /// </summary>
        public bool _PutPrtsMemory(TPrtsMemoryRc PrtsRc)
        {
            string key = MakeBuShKey(PrtsRc.Code, PrtsRc.Bumo, PrtsRc.KCode, PrtsRc.KeySubNumber);

            // This only replaces the stored value under the same composite key, so Index1 and
            // Index2 keep their positions unchanged.
            return base._PutMemory(key, PrtsRc);
        }

        /// <summary>
        /// 部品表メモリに書換え
        /// </summary>
        public void PutPrtsMemory(TPrtsMemoryRc PrtsRc)
        {
            if (!_PutPrtsMemory(PrtsRc))
            {
                // Keys not yet in the cache go through AddPrtsMemory, so Index1 and Index2 learn
                // the new position as well.
                AddPrtsMemory(PrtsRc);
            }
        }

        /// <summary>
        /// 部品表メモリから削除
        /// </summary>
        public void DeletePrtsMemory(string dCode)
        {
            if (Index1.ContainsKey(dCode))
            {
                CurrentList = Index1[dCode];

                // For each row of the parent, the Index0 key and its entry in the child list are
                // removed, and its AllRcList slot is set to null. The slot is not taken out, so
                // positions held elsewhere keep pointing at the right rows.
                foreach (KeyValuePair<string, int> pair in CurrentList)
                {
                    TPrtsMemoryRc PrtsRc = ((TPrtsMemoryRc)AllRcList[pair.Value]);

                    string key = MakeBuShKey(PrtsRc.Code, PrtsRc.Bumo, PrtsRc.KCode, PrtsRc.KeySubNumber);

                    Index0.Remove(key);
                    Index2.GetList(PrtsRc.KCode).Remove(pair.Value);
                    AllRcList[pair.Value] = null;
                }
                Index1.Remove(dCode);
                // UpDated is set to 1 after a deletion; ReadMemoryPrts sets it back to 0 after
                // loading.
                UpDated = 1;
            }
        }

        /// <summary>
        /// 部品表メモリに新規項目
        /// </summary>
        public void AddPrtsMemory(TPrtsMemoryRc PrtsRc)
        {
            string key = MakeBuShKey(PrtsRc.Code, PrtsRc.Bumo, PrtsRc.KCode, PrtsRc.KeySubNumber);
            // AddMemory returns the row's position in AllRcList. The same position is stored in
            // the parent's cursor and in the child code's Index2 list.
            int ix = base.AddMemory(key, PrtsRc);

            //
            // Index1 -> RecordCursor
            //
            string Code1 = PrtsRc.Code;
            if (Index1.ContainsKey(Code1))
            {
                CurrentList = Index1[Code1];
                CurrentList.Add(key, ix);
            }
            else
            {
                // A parent code seen for the first time gets its own cursor over AllRcList,
                // registered in Index1.
                CurrentList = new RecordCursor(AllRcList);
                CurrentList.Add(key, ix);
                Index1.Add(Code1, CurrentList);
            }

            //
            // Index2 -> int
            //
            Index2.Add(PrtsRc.KCode, ix);
        }

        /// <summary>
        /// 目的の部品表を Index1 で検索
        /// </summary>
        private bool _mTDsu_Search(string dKey, out TPrtsMemoryRc PrtsRc)
        {
            bool Found = false;

            int ix = Index1.IndexOfKey(dKey);
            if (ix >= 0)
            {
                // On a hit, the search is positioned on the first row of the parent's group and
                // mEOF is cleared. On a miss, an empty record comes back and mEOF is left as it
                // was.
                mCurrent1 = ix;
                CurrentList = Index1.Values[mCurrent1];
                CurrentList.rCurrent = 0;

                PrtsRc = All;

                mEOF = false;
                Found = true;
            }
            else
            {
                PrtsRc = new TPrtsMemoryRc();
            }
            return Found;
        }

        /// <summary>
        /// Index1 の続き
        /// </summary>
        private bool _mTDsu_Read()
        {
            if ((mCurrent1 >= 0) && (mCurrent1 < Index1.Count))
            {
                CurrentList = Index1.Values[mCurrent1];
                // The cursor only moves within the current parent's group; it never moves on to
                // the next Index1 entry. When the group runs out, mEOF is set.
                if (CurrentList.NextRcs())
                {
                    mEOF = false;
                    return true;
                }
            }
            mEOF = true;
            return false;
        }

        /// <summary>
        /// 親部品表メモリから検索; for CalcKosuSuryo
        /// </summary>
        public bool GetOyaPrtsMemory(string dKCode, out TPrtsMemoryRc PrtsRc)
        {
            bool Found = false;
            // The position for this child code is reset to 0 on every call. The first Index2 entry
            // is returned and the position becomes 1, so NextOyaPrtsMemory continues from the
            // second entry.
            my_Index2Pos.Remove(dKCode);
            if (!my_Index2Pos.ContainsKey(dKCode))
            { my_Index2Pos.Add(dKCode, 0); }
            // 現在の「Index2 位置」が件数以上なら終わり
            if (Index2.GetList(dKCode).Count <= my_Index2Pos[dKCode])
            {
                PrtsRc = new TPrtsMemoryRc();
                return Found;
            }

            PrtsRc = (TPrtsMemoryRc)AllRcList[AppStartup.Ui.ConvI(Index2.GetList(dKCode)[0])];
            my_Index2Pos[dKCode] += 1;
            Found = true;
            return Found;
        }

        /// <summary>
        /// 親部品表メモリから検索; for CalcKosuSuryo
        /// </summary>
        public bool NextOyaPrtsMemory(string dKCode, out TPrtsMemoryRc PrtsRc)
        {
            bool Found = false;
            // 現在の「Index2 位置」が件数以上なら終わり
            if (!my_Index2Pos.ContainsKey(dKCode))
            { my_Index2Pos.Add(dKCode, 0); }

            if (Index2.GetList(dKCode).Count <= my_Index2Pos[dKCode])
            {
                PrtsRc = new TPrtsMemoryRc();
                return Found;
            }

            // 位置がメモリの範囲外なら読み飛ばす
            if ((Index2.GetList(dKCode).Count <= my_Index2Pos[dKCode])
              || (AllRcList.Count <= AppStartup.Ui.ConvI(Index2.GetList(dKCode)[my_Index2Pos[dKCode]])))
            {
                my_Index2Pos[dKCode] += 1;
                PrtsRc = new TPrtsMemoryRc();
                return Found;
            }

            // 現在位置の親部品表を取得して位置を進める
            Found = true;
            PrtsRc = (TPrtsMemoryRc)AllRcList[AppStartup.Ui.ConvI(Index2.GetList(dKCode)[my_Index2Pos[dKCode]])];
            my_Index2Pos[dKCode] += 1;
            return Found;
        }

        /// <summary>
        /// 部品表メモリから次の項目を Bumo, OptCode でフィルタして検索
        /// </summary>
        public bool NextPrtsMemory(out TPrtsMemoryRc PrtsRc)
        {
            bool Found = _mTDsu_Read();
            bool EOT = false;

            // EOF でなければ読む
            if (Found)
            {
                // The row just reached by _mTDsu_Read is checked first. The loop then moves
                // through the group until a row passes MatchesFilter with mmBumo and mmOpt, or the
                // group ends.
                PrtsRc = All;
                do
                {
                    // After a successful advance (not found yet, not at the end), PrtsRc is
                    // refreshed from the new current row. In the first pass Found is still true,
                    // so this is skipped.
                    if ((!Found)
                     && (EOT)
                     && (TextExtensions.isNotNull(All))
                       )
                    {
                        PrtsRc = All;
                    }

                    // その項目が使用中なら、取り込んで終わる
                    Found = MatchesFilter(mmBumo, mmOpt, PrtsRc);
                    if (!Found)
                    {
                        EOT = _mTDsu_Read();
                    }
                    else
                    {
                        EOT = true;
                    }
                } while ((!Found)
                        && EOT);
                // If the group ran out before a match, false is returned; PrtsRc then holds the
                // last row that did not pass.
                if (!EOT)
                {
                    Found = false;
                }
            }
            else
            {
                PrtsRc = new TPrtsMemoryRc();
            }
            return Found;
        }

        /// <summary>
        /// 部品表メモリから目的の項目を Code, Bumo, OptCode でフィルタして検索
        /// </summary>
        public bool FilterPrtsMemory(string dCode, string dBumo, string dOpt, out TPrtsMemoryRc PrtsRc)
        {
            bool Found = false;
            bool EOT = false;

            // 検索条件を公開
            mmCode = dCode;
            mmBumo = dBumo;
            mmOpt = dOpt;

            // 親品コードで部品表メモリを検索
            if (_mTDsu_Search(dCode, out PrtsRc))
            {
                do
                {
                    // その項目が使用中なら、取り込んで終わる
                    Found = MatchesFilter(dBumo, dOpt, PrtsRc);
                    if (!Found)
                    {
                        // NextPrtsMemory applies the filter itself, so a true result here already
                        // means a matching row.
                        EOT = NextPrtsMemory(out PrtsRc);
                    }
                    else
                    {
                        EOT = true;
                    }
                } while (!Found && EOT);
                if (!EOT)
                {
                    Found = false;
                }
            }
            mEOF = !Found;
            return Found;
        }

        /// <summary>
        /// オプションを一文字ずつ比較判定
        /// </summary>
        public bool CheckOptByChar(string dOpt, string RcOpt)
        {
            bool Found = false;
            // Returns true as soon as one position within the shorter string has the same
            // character in both options, and that character is not a wildcard. Example: "A*C" and
            // "B*C" match at the third character.
            for (int i = 0; i < RcOpt.Length; i++)
            {
                if (i >= dOpt.Length)
                {
                    break;
                }

                if ((dOpt[i] == RcOpt[i])
                 && !dOpt[i].In(AppGlobals.WildCard)
                 && !RcOpt[i].In(AppGlobals.WildCard)
                   )
                {
                    return true;
                }
            }
            return Found;
        }

        /// <summary>
        /// TPrtsRc が使用中ならば True (Bumo, OptCode)
        /// </summary>
        public bool MatchesFilter(string dBumo, string dOpt, TPrtsMemoryRc dPrtsRc)
        {
            bool Found = false;

            // Bumo passes when the filter Bumo counts as empty under isNullBumo, when it is equal,
            // or when the row's Bumo equals DefaultAllBumo ignoring case.
            if ((TextExtensions.isNullBumo(dBumo))
              || (dPrtsRc.Bumo == dBumo)
              || (dPrtsRc.Bumo.ToUpper() == AppStartup.Network.DefaultAllBumo.ToUpper())
               )
            {
                // 部品表のオプションが空の場合は、チェックの必要はない
                if ((TextExtensions.isNull(dPrtsRc.Opt))
                  || (dOpt == dPrtsRc.Opt)
                  || ((AppGlobals.GetOptByChar)
                   && CheckOptByChar(dOpt, dPrtsRc.Opt))
                    )
                {
                    Found = true;
                }
            }
            return Found;
        }

        /// <summary>
        /// 部品表メモリ確立
        /// </summary>
        /// <param name="DoRead">
        /// True で読み込む
        /// </param>
        public bool ReadMemoryPrts(bool DoRead, bool FromFmrp = false)
        {
            // Without a forced read, a Prts cache that was never loaded stays empty and the method
            // returns true.
            if (!DoRead && mGottenTime == decimal.Zero)               // 再読込み無しで、一度もメモリ確立を行ってない
            {
                return true;
            }

            // 工場が変わった場合はクリアする
            if (DoRead && TextExtensions.isNotNull(my_Memory_OYAKO_Plant_ID) && (my_Memory_OYAKO_Plant_ID != AppStartup.Network.PlantID))
            {
                ClearMemory();
            }

            decimal keyTime = AppStartup.ClientDb.GetKeyChangedTime("XPRTS");
            decimal valTime = AppStartup.ClientDb.GetValChangedTime("XPRTS");
            if (!DoRead) // 再読込み無しの場合
            {
                if (((mGottenTime == decimal.Zero)    // 一度もメモリ確立処理を行ってない
                   || ((mGottenTime >= keyTime)       // メモリ確立以降にキーの更新無し
                     && (mGottenTime >= valTime)))    // メモリ確立以降に値の更新無し
                  )
                    return true;
            }

            if ((decimal.Zero < mGottenTime) // メモリ確立を行ってるかどうか
             && (mGottenTime < keyTime))     // かつ、メモリ確立処理時間＜キー更新処理時間
            {
                ClearMemory();
            }

            // Unless the read is forced or ReReadMemoryOnBeginTrans is set, the cache is only
            // cleared when values changed after the load, and no rows are read.
            if ((!DoRead) && (!AppGlobals.ReReadMemoryOnBeginTrans))
            {
                if (mGottenTime < valTime)       // メモリ確立処理時間＜更新処理時間（値）
                {
                    ClearMemory();
                }
                return true;
            }
            my_Memory_OYAKO_Plant_ID = AppStartup.Network.PlantID;

            InventoryCalculator LL = AppStartup.LedgerDb;
            System.Boolean SetResult = true;
            System.String sqlFrom;
            System.String sqlInsDateWhere;
            PrtsTable PRes = new PrtsTable();

            // The current GetOptByChar setting is copied into AppGlobals, which MatchesFilter
            // reads.
            AppGlobals.GetOptByChar = AppStartup.Network.GetOptByChar;

            sqlInsDateWhere = "";
            // A normal read filters on INPUTDATE from mGottenTime, and a forced read from
            // mAllGottenTime. With neither set, the condition stays empty and FromWhereSQL gets no
            // date condition.
            if (!DoRead && mGottenTime != 0)
            {
                sqlInsDateWhere = " p.INPUTDATE" + ">=" + LL.ParenthesizeNumber(mGottenTime);
            }
            else if (DoRead && mAllGottenTime != 0)
            {
                sqlInsDateWhere = " p.INPUTDATE" + ">=" + LL.ParenthesizeNumber(mAllGottenTime);
            }
            sqlFrom = PRes.FromWhereSQL(sqlInsDateWhere, FromFmrp);

            // Both stamps are taken before the query runs, so the next incremental read starts
            // from this load.
            SetGottenTime();
            SetAllGottenTime();

            int ProgC = -1;

            // Rows are read in descending CODE, KCODE and KEDA order, so rows are added to
            // AllRcList, and so to each parent's cursor, in that order.
            if (PRes.GetSQL("Select " + PrtsTable.SelectStr + " " + sqlFrom + 
                                   " Order by p.CODE desc,KCODE desc,KEDA desc"))
            {
                ProgC = PRes.RecordCount;
                AppStartup.CounterForMemoryLib.Start("Reading to Memory", ProgC, "", true);
                AppStartup.CounterForMemoryLib.CMsg("Set Prts Memory/" + ProgC.ToString());
                do
                {
                    AppStartup.CounterForMemoryLib.Count();

                    if (AppStartup.CounterForMemoryLib.Canceled)
                    {
                        SetResult = false;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(14946), true);
                        ClearMemory();
                        break;
                    }

                    PutPrtsMemory(PRes.AllMemory());

                } while (PRes.Next());
            }
            UpDated = 0;

            PRes.Free();
            AppStartup.CounterForMemoryLib.Stop();
            RTime.Lap("Set Prts Memory " + ProgC);

            // GottenMemoryPrts is set only after a forced read that was not cancelled.
            if (DoRead && SetResult)
            {
                AppGlobals.GottenMemoryPrts = true;
            }
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(38946) + AllRcList.Count.ToString() + MessageTranslator.TransMsg(385), true);   // メモリに設定しました部品表数:

            return SetResult;
        }

        /// <summary>
        /// 検索条件
        /// </summary>
        public string mmCode = "";
        /// <summary>
        /// FilterPrtsMemory writes all three conditions, but NextPrtsMemory reads only mmBumo and
        /// mmOpt.
        /// </summary>
        public string mmBumo = "";
        public string mmOpt = "";

        /// <summary>
        /// Holds the PlantID of the loaded rows; it stays empty until a read that queries the
        /// database.
        /// </summary>
        private string my_Memory_OYAKO_Plant_ID = "";
        /// <summary>
        /// GetOyaPrtsMemory resets this position for a child code, and both Oya methods move it
        /// forward.
        /// </summary>
        private Dictionary<string, int> my_Index2Pos = new Dictionary<string, int>();// 子品コードごとの Index2 の読み込み位置

        /// <summary>
        /// 親伝票のオプションとの一致判定
        /// </summary>
        private sealed class OptionMatcher
        {
            public string OptionPattern;

            internal bool MatchesOption(string dOpt)
            {
                bool Found = false;
                // An empty pattern makes every non-empty row option fail. Rows with an empty Opt
                // are accepted by the caller before this is called.
                if (TextExtensions.isNull(OptionPattern))
                {
                    return Found;
                }
                if (AppStartup.Network.GetOptByChar)
                {
                    // Characters are compared up to the shorter length. Wildcard positions in the
                    // pattern leave Found as it was, and the first equal non-wildcard character
                    // returns true. Example: pattern "*B" and "AB" match at the second character.
                    int len = AppStartup.Ui.Small(dOpt.Length, OptionPattern.Length);
                    for (int i = 0; i <= len - 1; i++)
                    {
                        if (TextExtensions.NotIn(OptionPattern[i], AppGlobals.WildCards))
                        {
                            Found = OptionPattern[i] == dOpt[i];
                        }
                        if (Found)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With per-character matching off, only an exactly equal option string counts
                    // as a match.
                    Found = OptionPattern == dOpt;
                }
                return Found;
            }
        }

    }

}
