/*
 * Keeps the plan items of one planning run in three sorted indexes, and supplies the key builders,
 * lookups and passes that run over them. AddCN files each plan in CNList under a code, date and
 * counter key, and may also file it in POList or SBList depending on its Who kind. UpdateAll
 * recalculates the plans in CNList key order using one shared set of tables. ReChaining (or
 * ReChainingNew) re-keys plans whose date moved, resets their links and rebuilds them through the
 * recursive Chain, while ChainAll builds links for every plan. BumoLink and VendorLink add
 * themselves to the registry in PlanItem.Plans, so that registry must be assigned before either is
 * built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using tt = AlneNix.AppStartup;

namespace AlneNix
{
    /// <summary>
    ///  BasePlanNo用 後工程からの引継ぎ
    /// </summary>
    public class BumoLink
    {
        /// <summary>部門</summary>
        public string Bumo;
        /// <summary>後工程部門</summary>
        public string NextBumo;
        /// <summary>調達日</summary>
        public decimal Time;
        /// <summary>
        /// Registers the new link in the shared registry's OkureListB, so PlanItem.Plans must
        /// already be assigned when this runs.
        /// </summary>
        public BumoLink(string bumo,string nextbumo,decimal tm)
        {
            this.Bumo = bumo;
            this.NextBumo = nextbumo;
            this.Time = tm;

            // Each constructed link is kept in the list; nothing here removes it or checks for an
            // equal entry, so two links with the same values give two entries.
            PlanItem.Plans.OkureListB.Add(this);
        }
    }
    /// <summary>
    ///  BasePlanNo用 後工程からの引継ぎ
    /// </summary>
    public class VendorLink
    {
        /// <summary>仕入先</summary>
        public string Vendor;
        /// <summary>調達日</summary>
        public decimal Time;

        /// <summary>
        /// Works like the BumoLink constructor but appends to OkureListV, with the same need for
        /// PlanItem.Plans to be set first.
        /// </summary>
        public VendorLink(string vendor,decimal tm)
        {
            this.Vendor = vendor;
            this.Time = tm;
            PlanItem.Plans.OkureListV.Add(this);
        }
    }


    /// <summary>
    /// PlanItemクラスから呼び出される。
    /// PlanItemリストに共通のメソッドを持ったクラス
    /// </summary>
    public class PlanRegistry
    {

        /// <summary>全工程フラグ</summary>
        public PartsSearcher SearchFilterInstance;

        /// <summary>
        /// Backing field for Changed; this class only reads and writes it through the property.
        /// </summary>
        private bool changed;
        public bool Changed { get => changed; set => changed = value; }
        /// <summary>部門別間接材の修正の列数</summary>
        public int FixColsB = -1;
        /// <summary>品番別間接材の修正の列数</summary>
        public int FixColsV = -1;


        #region リスト

        /// <summary>
        /// 計画の入ったSortedList
        /// Key: {Code(+Gku),NDate,c}  ※cは被りを防ぐための連番
        /// Value: 計画クラス
        /// </summary>
        public SortedList<string, PlanItem> CNList = new SortedList<string, PlanItem>();
        /// <summary>
        /// 計画の入ったSortedList
        /// Key: POrder＋PBranch
        /// Value: 計画クラス
        /// /// </summary>
        public SortedList<string, PlanItem> POList = new SortedList<string, PlanItem>();
        /// <summary>
        /// 計画の入ったSortedList
        /// Key: Seiban＋BranchStart
        /// Value: 計画クラス
        /// </summary>
        public SortedList<string, PlanItem> SBList = new SortedList<string, PlanItem>();
        /// <summary>
        /// Filled only by the BumoLink constructor, never by this class directly.
        /// </summary>
        public List<BumoLink> OkureListB = new List<BumoLink>();
        /// <summary>
        /// Filled only by the VendorLink constructor.
        /// </summary>
        public List<VendorLink> OkureListV = new List<VendorLink>();


        /// <summary>
        /// Row descriptions keyed by string; this class declares the two lists but does not fill
        /// them.
        /// </summary>
        public SortedList<string, MakeRowInf> RowsListB = new SortedList<string, MakeRowInf>();
        public SortedList<string, MakeRowInf> RowsListV = new SortedList<string, MakeRowInf>();
        #endregion リスト

        /// <summary>
        /// コンストラクタ
        /// PlanRegistry
        /// </summary>
        /// <param name="TitleColsB">部間間接材の表示の列数</param>
        /// <param name="TitleColsV">品間間接材の表示の列数</param>
        public PlanRegistry(int TitleColsB, int TitleColsV)
        {
            // The -1 field defaults are always replaced here by the caller's column counts.
            FixColsB = TitleColsB;
            FixColsV = TitleColsV;
            SearchFilterInstance = new PartsSearcher(AppStartup.Network.Search255NoFMRP);
            // These assignments set static members of PlanItem, so they affect every plan, not
            // only the plans in this registry; TestMode also makes ReChaining take the
            // ReChainingNew path.
            PlanItem.TestMode = AppStartup.Network.UseNewLogicBGant;

            PlanItem.ColorBySeiban = AppStartup.Network.ColorBySeiban;
            PlanItem.ColorByBunr = AppStartup.Network.ColorByBunr;
        }



        /// <summary>
        /// CNキーを作成
        /// 派生計画に使用
        /// </summary>
        /// <param name="Code">品番</param>
        /// <param name="NDate">日付</param>
        /// <param name="c">連番</param>
        /// <returns>キー</returns>
        public string MakeCNKey(string Code, string NDate, int c)
        {
            // Pads the code to CodeLen so that keys for different codes line up. The counter is
            // left-padded to three characters, so 7 becomes "  7" and 12 becomes " 12", which
            // keeps numeric order under string sorting up to 999.
            return Code.PadRight(AppStartup.Network.CodeLen) + "," + NDate + "," + c.ToString().PadLeft(3);
        }
        /// <summary>
        /// CNキーを作成
        /// 派生計画の親品番計画に使用
        /// </summary>
        /// <param name="Code">品番</param>
        /// <param name="NDate">日付</param>
        /// <returns>キー</returns>
        public string MakeCNKeyMae(string Code, string NDate)
        {
            // Uses "zzz" in place of the counter, so this key sorts after the numbered keys for
            // the same code and date.
            return Code.PadRight(AppStartup.Network.CodeLen) + "," + NDate + ",zzz";
        }
        /// <summary>
        /// CNキーを作成
        /// 通常は0
        /// 同じキーが存在するときは連番を足していく。
        /// </summary>
        /// <param name="pln">計画</param>
        /// <param name="c">連番</param>
        /// <returns>キー</returns>
        public string MakeCNKey(PlanItem pln, int c)
        {
            // Gives the same key as MakeCNKey(pln.Code, pln.NDate, c), built from the plan's
            // current date.
            return pln.Code.PadRight(AppStartup.Network.CodeLen) + "," + pln.NDate + "," + c.ToString().PadLeft(3);
        }
        /// <summary>
        /// POキーを作成
        /// </summary>
        /// <param name="po">指示No</param>
        /// <param name="pe">枝番</param>
        /// <returns>キー</returns>
        public string MakePEKey(string po, int pe)
        {
            // Example: with OrderLen 4, po "A1" and pe 2 give "A1  ,  2".
            return po.PadRight(AppStartup.Network.OrderLen) + "," + pe.ToString().PadLeft(3);
        }
        /// <summary>
        /// SBキー作成
        /// </summary>
        /// <param name="sb">製番</param>
        /// <param name="be">部課</param>
        /// <param name="ne">工程課コード</param>
        /// <param name="je">純工程課コード</param>
        /// <returns>キー</returns>
        public string MakeSBKey(string sb, int be, int ne, int je)
        {
            // A null seiban is treated as empty, so null and "" produce the same key.
            if (sb == null) sb = "";
            return sb.PadRight(AppStartup.Network.SeibanLen) + "," + be.ToString().PadLeft(3) + "," + ne.ToString().PadLeft(3) + "," + je.ToString().PadLeft(3);
        }

        /// <summary>
        /// CNListに計画クラスを追加
        /// </summary>
        /// <param name="pln"></param>
        public void AddCN(PlanItem pln)
        {
            // Probes counters from 0 upward until it finds a free key; a plan whose code and date
            // already have three plans gets counter 3.
            int c = 0;

            while (CNList.ContainsKey(MakeCNKey(pln, c)))
            {
                // If this same plan object is already stored under one of the probed keys, it
                // returns at once, so a repeated add changes none of the three lists.
                if (CNList[MakeCNKey(pln, c)] == pln) return;
                c++;
            }
            CNList.Add(MakeCNKey(pln, c), pln);

            // Only plans with a non-zero DoSeiban are also filed in POList or SBList; other plans
            // live only in CNList.
            if (pln.DoSeiban != 0)
            {
                // Slip, KJob, PV and SlipProj plans are indexed by order number and branch, and
                // all other kinds by seiban. In both lists the first plan stored under a key keeps
                // it, and later plans with the same key are not added.
                if (TextExtensions.In(pln.Who, WhoType.Slip, WhoType.KJob, WhoType.PV, WhoType.SlipProj))
                {
                    if (TextExtensions.isNotNull(pln.POrder))
                        if(POList.ContainsKey(MakePEKey(pln.POrder,pln.PBranch)) == false) 
                            POList.Add(MakePEKey(pln.POrder, pln.PBranch), pln);
                }
                else
                {
                    if (TextExtensions.isNotNull(pln.Seiban))
                        if(SBList.ContainsKey(MakeSBKey(pln.Seiban, pln.BranchStart, pln.NextEda, pln.BranchEnd)) == false)
                            SBList.Add(MakeSBKey(pln.Seiban, pln.BranchStart, pln.NextEda, pln.BranchEnd), pln);
                }
            }


        }
        /// <summary>
        /// 計画リストの計算
        /// </summary>
        /// <returns>予定・実績の更新があったらtrue / なしはfalse</returns>
        public  bool UpdateAll()
        {
            // Set to true as soon as any plan reports a change, and the later plans are still
            // processed.
            bool ret = false;
            bool PDChanged = false;

            // One instance of each table and processor is created per call and passed to every
            // plan's Update, so all plans in a pass work with the same instances.
            SlipTable JK = new SlipTable();
            ProjectTable KB = new ProjectTable();
            HikiTable JR = new HikiTable();
            SlipProcessor YK = new SlipProcessor(AppStartup.Network);
            AllocationManager BC = new AllocationManager(AppStartup.Network);

            // BeginLoop and EndLoop bracket the pass over all plans.
            tt.Err.BeginLoop();
            foreach (var kvp in CNList)
            {
                // The counter is advanced only when it is shown.
                if (tt.Counter.Visible)
                {
                    tt.Counter.Count();
                }
                if (kvp.Value.Update(JK, KB, JR, YK, BC, ref PDChanged ))
                {
                    ret = true;
                }
            }
            tt.Err.EndLoop();
            return ret;
        }

        /// <summary>
        /// リストを再連鎖する。(派生品計画の付け替え)
        /// 原日付か予定日付 どちらで並び替えて再連鎖するかを指定する。
        /// </summary>
        /// <param name="Org">true：原日付で並び替えて再連鎖</param>
        public void ReChaining(bool Org)
        {
            // With TestMode set, the whole pass is done by ReChainingNew and nothing below runs.
            if (PlanItem.TestMode)
            {
                ReChainingNew(Org);
                return;
            }

            // The total is twice the plan count because the later part makes two passes over the
            // plans that are relinked.
            tt.Counter.Start(MessageTranslator.TransMsg(31479), PlanItem.Plans.CNList.Count * 2, "", true);

            // Selects plans with KbanNo 0, DoSeiban 0 and a current date that differs from the
            // original date, in descending key order. The query is lazy, so each Count and
            // ElementAt call runs it again.
            var revCNList = (
                from kvp in CNList
                orderby kvp.Key descending
                where kvp.Value.KbanNo == 0 && kvp.Value.DoSeiban == 0 && kvp.Value.NDate != kvp.Value.NDateOrg
                select kvp);
            // The keys are copied out first because a SortedList cannot be changed while it is
            // being enumerated.
            List<string> gomikey = new List<string> ();
            
            //今回新規でマークされた棄却分(勝手に上書きした分)を抽出して、新しくその日付でマークされるのが確定した分をCNListから抜き取る
            for (int i = 0; i < revCNList.Count(); i++)
            {
                
                gomikey.Add(revCNList.ElementAt(i).Key);
            }
            foreach(string k in gomikey)
            {
                // Each moved plan is taken out and filed again under the date chosen by Org, with
                // the same counter probing that AddCN uses.
                PlanItem pln = CNList[k];
                CNList.Remove(k);

                string Ndate;
                if (Org) Ndate = pln.NDateOrg;
                else Ndate = pln.NDate;


                int n = 0;


                while (CNList.ContainsKey(MakeCNKey(pln.Code, Ndate, n)))
                {
                    // If the plan is found already stored under the probed key, the method returns
                    // at this point, before the relinking passes below.
                    if (CNList[MakeCNKey(pln.Code, Ndate, n)] == pln) return;
                    n++;
                }
                CNList.Add(MakeCNKey(pln.Code, Ndate, n), pln);

            }

            // The query is rebuilt over the re-keyed list and now includes every plan with KbanNo
            // 0 and DoSeiban 0, whether or not its date moved.
            revCNList = (
                from kvp in CNList
                orderby kvp.Key descending
                where kvp.Value.KbanNo == 0 && kvp.Value.DoSeiban == 0
                select kvp);
            for (int i = 0; i < revCNList.Count(); i++)
            {
                tt.Counter.Count();
                PlanItem pln = revCNList.ElementAt(i).Value;

                // A plan with a JCode keeps only the earlier-step plans that share its POrder and
                // PBranch; any other plan loses all of them. Its later-step links and allocation
                // state are reset either way, so the next pass starts from a clean state.
                if (TextExtensions.isNotNull(pln.JCode))
                {
                    for (int mpi = pln._MaePlanList.Count - 1; mpi >= 0; mpi--)
                    {
                        PlanItem ctp = pln.MaePlanList[mpi];
                        if (ctp.POrder != pln.POrder || ctp.PBranch != pln.PBranch)
                        {
                            pln.MaePlanList.RemoveAt(mpi);
                        }
                    }
                }
                else
                {
                    pln._MaePlanList.Clear();
                }

                pln._AtoPlanList.Clear();
                // Setting HikiCount to -1 and hvol to 0 happens for every selected plan before any
                // plan is relinked.
                pln.HikiCount = -1;
                pln.hvol = 0;
            }

            // The second pass starts only after all resets are done, then rebuilds each plan's
            // earlier-step list and follows it recursively through Chain.
            for (int i = 0; i < revCNList.Count(); i++)
            {
                tt.Counter.Count();
                PlanItem pln = revCNList.ElementAt(i).Value;
                
                pln.MakeMaePlnList();
                foreach (PlanItem ctp in pln.MaePlanList)
                {
                    Chain(ctp);
                }
            }

            tt.Counter.Stop();
        }

        /// <summary>
        /// リストを再連鎖する。(派生品計画の付け替え)
        /// 原日付か予定日付 どちらで並び替えて再連鎖するかを指定する。
        /// </summary>
        /// <param name="Org">true：原日付で並び替えて再連鎖</param>
        public void ReChainingNew(bool Org)
        {
            // Runs the same steps as ReChaining, but with plain lists in place of repeated LINQ
            // queries.
            tt.Counter.Start(MessageTranslator.TransMsg(31479), PlanItem.Plans.CNList.Count * 2, "", true);
            
            

            List<string> gomikey = new List<string>();

            //今回新規でマークされた棄却分(勝手に上書きした分)を抽出して、新しくその日付でマークされるのが確定した分をCNListから抜き取る
            foreach (KeyValuePair<string, PlanItem> kvp in CNList) {

                // Only the keys are collected while enumerating; the plans are removed and
                // re-added in the loop below.
                if(kvp.Value.KbanNo == 0 && kvp.Value.DoSeiban == 0 && kvp.Value.NDate != kvp.Value.NDateOrg)  gomikey.Add(kvp.Key);
            }
            
            foreach (string k in gomikey)
            {
                PlanItem pln = CNList[k];
                CNList.Remove(k);

                string Ndate;
                if (Org) Ndate = pln.NDateOrg;
                else Ndate = pln.NDate;


                int n = 0;
                while (CNList.ContainsKey(MakeCNKey(pln.Code, Ndate, n)))
                {
                    // As in ReChaining, finding the same plan under a probed key ends the whole
                    // method here.
                    if (CNList[MakeCNKey(pln.Code, Ndate, n)] == pln) return;
                    n++;
                }
                CNList.Add(MakeCNKey(pln.Code, Ndate, n), pln);

            }

            // The list is filled in ascending key order, and both loops walk it from the end,
            // which gives the descending order used by ReChaining.
            List<PlanItem> revCNList = new List<PlanItem> ();
            foreach (KeyValuePair<string, PlanItem> kvp in CNList)
            {
                if(kvp.Value.KbanNo == 0 && kvp.Value.DoSeiban == 0) revCNList.Add(kvp.Value);
            }

                for (int i = revCNList.Count() - 1; i >= 0; i--)
            {
                tt.Counter.Count();
                PlanItem pln = revCNList[i];

                // Same reset rules as in ReChaining: keep the earlier-step links with matching
                // order and branch when a JCode is present, otherwise clear them.
                if (TextExtensions.isNotNull(pln.JCode))
                {
                    for (int mpi = pln._MaePlanList.Count - 1; mpi >= 0; mpi--)
                    {
                        PlanItem ctp = pln.MaePlanList[mpi];
                        if (ctp.POrder != pln.POrder || ctp.PBranch != pln.PBranch)
                        {
                            pln.MaePlanList.RemoveAt(mpi);
                        }
                    }
                }
                else
                {
                    pln._MaePlanList.Clear();
                }

                pln._AtoPlanList.Clear();
                pln.HikiCount = -1;
                pln.hvol = 0;
            }

            // Relinks only after every plan has been reset.
            for (int i = revCNList.Count() - 1; i >= 0; i--)
            {
                tt.Counter.Count();
                PlanItem pln = revCNList[i];
                
                pln.MakeMaePlnList();
                foreach (PlanItem ctp in pln.MaePlanList)
                {
                    Chain(ctp);
                }
            }
            tt.Counter.Stop();
        }


        /// <summary>
        /// CNListから部品を探す
        /// </summary>
        /// <param name="po">指示No</param>
        /// <param name="pe">枝番</param>
        /// <param name="kb">課番(製品)3桁のコード</param>
        /// <returns>見つかったら、計画クラス／なければnull</returns>
        public PlanItem FindPOrder(string po, int pe, int kb)
        {
            // A linear scan in key order that returns the first plan matching all three values, or
            // null when none matches.
            foreach (var kvp in CNList)
            {
                if (kvp.Value.POrder == po && kvp.Value.PBranch == pe && kvp.Value.KbanNo == kb)
                {
                    return kvp.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// CNListから部品を探す
        /// </summary>
        /// <param name="sb">製番</param>
        /// <param name="be">部課</param>
        /// <returns>見つかったら、計画クラス／なければnull</returns>
        public PlanItem FindSeiban(string sb, int be)
        {
            // Returns the result of FindSeibTop for the first plan, in key order, whose seiban and
            // BranchStart match, not that plan itself.
            foreach (var kvp in CNList)
            {
                if (kvp.Value.Seiban == sb && kvp.Value.BranchStart == be)
                {
                    return kvp.Value.FindSeibTop();
                }
            }
            return null;
        }



        /// <summary>
        /// テスト用。CNListの中身をダンプする。
        /// </summary>
        public void DumpList()
        {
            // Builds one line per entry of the registry in PlanItem.Plans, which may be a
            // different instance from this one, and shows the whole text in a single message.
            string buf = "";
            foreach (var kvp in PlanItem.Plans.CNList)
            {
                PlanItem pln = kvp.Value;
                buf += kvp.Key + "  Code=" + pln.Code + "  " + "POrder=" + pln.POrder + "\r\n";
            }
            AppStartup.Ui.MsgS(buf);
        }

        /// <summary>
        /// 派生品計画を繋ぎ合わせる
        /// </summary>
        /// <param name="pln"> 計画</param>
        public void Chain(PlanItem pln)
        {
            // Depth-first: it rebuilds this plan's earlier-step list and then recurses into each
            // entry, so the depth grows with the length of the chain.
            pln.MakeMaePlnList();
            foreach (PlanItem ctp in pln.MaePlanList)
            {
                Chain(ctp);
            }
        }

        /// <summary>
        /// 全部心部品の派生品計画を繋ぎ合わせる。
        /// </summary>
        /// <param name="Ct"></param>
        public void ChainAll(ProgressCounterForm Ct)
        {
            // The progress total is one step per plan in the shared registry.
            Ct.Start(MessageTranslator.TransMsg(41326), PlanItem.Plans.CNList.Count, "",true);
            Ct.CMsg(MessageTranslator.TransMsg(41327));

            foreach (var kvp in PlanItem.Plans.CNList)
            {
                Ct.Count();

                // 心部品 
                PlanItem pln = kvp.Value;

                // Every plan in the list is treated as a starting point and its chain is built
                // through Chain.
                pln.MakeMaePlnList();

                // 心部品が他の心部品の副部品（親品番計画）になっているケースを発見して連鎖させる。
                foreach (PlanItem ctp in pln.MaePlanList)
                {
                    Chain(ctp);
                }
                // Once the progress bar value passes 20, the message is cleared on every later
                // step.
                if (Ct.PBar.Value > 20) Ct.CMsg("");
            }

        }



        /// <summary>
        /// Describes one display row. This class declares it and uses it as the value type of
        /// RowsListB and RowsListV, but does not fill it.
        /// </summary>
        public struct MakeRowInf
        {
            public string Bumo;
            public string BName;
            public string NextBumo;
            public int Level;
            public string DesName;
            public decimal Power;
            public int CaleN;
            public int CalePowerN;
            public int SortOrder;
        }
    }
}
