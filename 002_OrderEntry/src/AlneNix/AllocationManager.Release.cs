/*
 * Releases and rebuilds allocations that tie hiki table rows to slips and to seiban quantities,
 * and keeps history generations of project rows. The release methods walk hiki or link rows, lower
 * the allocated HVOL on slips or seiban rows, and clear or move the SEIBAN/BEDA they point at. Two
 * of them then pass the adjusted slip record to MentSeibSons, after emptying the shared
 * ClearedSlip and SeibHKuList lists. The allocation methods do the reverse: they take hiki rows
 * with no IPORDER and fill them from slips in NDATE order, splitting a row when one slip cannot
 * cover it. All reads and writes go straight to the database through the table wrappers and SQL
 * text built with the Database helpers.
 */
using System.Data;

namespace AlneNix
{
    public partial class AllocationManager
    {
        #region 解除関連

        /// <summary>引当解除(訂正対応)</summary>
        /// <param name="POrder">発注伝票番号</param>
        /// <param name="PEda">発注伝枝番</param>
        /// <param name="OyaDoSeiban">親の処理区分</param>
        /// <param name="Seiban">番号</param>
        /// <param name="BEda">番号枝番</param>
        /// <param name="DoBSeiban">BBOMから取る</param>
        public void KaijyoSons(string POrder, int PEda, int OyaDoSeiban, string Seiban, int BEda, bool DoBSeiban = false, bool FromProjForProccesCount = false)
        {
            // hi holds every hiki row of the given order and is walked twice: first to release
            // what each row points at, then to merge rows that have become identical.
            HikiTable hi = new HikiTable();  // 引当
            string colName;
            string fmc = "";

            if (hi.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(POrder, PEda), false, null)) {
                do {
                    // Rows with an empty iPOrder point at no slip, so the first pass skips them.
                    if (!TextExtensions.isNull(hi.iPOrder)) {
                        // For DoSeiban 4 the allocation sits on a seiban record, reached through
                        // the slip at iPOrder/iEda joined on SEIBAN and BEDA, and the row's
                        // KeyVolume is taken off that record's HVOL. Any other DoSeiban recurses
                        // into the hiki rows of the slip this row points at, so releases run depth
                        // first down the chain before this row's own slip is adjusted below.
                        if (TextExtensions.In(hi.DoSeiban, 4)) {
                            // 処理区分=製造指示番号なら製造指示番号の計画数削除

                            SlipTable si = new SlipTable();
                            if (si.GetSQL("select s.SEIBAN,s.BEDA,b.HVOL,s.HVOL as WVOL,s.DOSEIBAN from " + AppStartup.SlipTbl + " s," + AppStartup.SeibTbl + " b where " + Database.MakePOrderEKStr(hi.iPOrder, hi.iEda, 0) + " and s.SEIBAN=b.SEIBAN and s.BEDA=b.BEDA", false, null))
                                Database.ExeSQL("update " + AppStartup.SeibTbl + " set HVOL=HVOL-" + Database.ParenthesizeNumber(hi.KeyVolume) + Database.SetInputDate(false) + " where " + Database.MakeSeibEStr(si.Seiban, si.BEda));

                            hi.ClearSeib(true);
                            // Each released row counts as one hiki change in the project import
                            // totals.
                            if (FromProjForProccesCount)
                                ++AppGlobals.ProjTorikomiHikiModCount;

                        } else
                            KaijyoSons(hi.iPOrder, hi.iEda, hi.DoSeiban, Seiban, BEda, DoBSeiban, FromProjForProccesCount);

                        // Runs for every row when DoBSeiban is set and otherwise only for DoSeiban
                        // 1. It comes after the branch above, so the slip at iPOrder/iEda gets its
                        // HVOL back only after everything below it has been released.
                        if (DoBSeiban || TextExtensions.In(hi.DoSeiban, 1)) {   // BBOMから取っている

                            // 発注の引当数を戻して訂正区分クリアー
                            SlipTable spi = new SlipTable();
                            if (spi.GetSQL("select PORDER,PEDA,KBAN,HVOL,SEIBAN,BEDA from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(hi.iPOrder, hi.iEda, 0), false, null)) {
                                string tmp = "";
                                // The slip's SEIBAN/BEDA are cleared only when the released
                                // quantity covers all of its HVOL. For example, HVOL 5 with
                                // KeyVolume 5 clears them, while HVOL 8 with KeyVolume 5 keeps
                                // them.
                                if (spi.HVolume <= hi.KeyVolume)
                                    tmp = ",SEIBAN='',BEDA=0";
                                // With a positive ActualQuantity, HVOL is left as it is. Otherwise
                                // HVOL drops by KeyVolume when WCODE is 'NONE' and is set to 0 for
                                // any other WCODE.
                                if (hi.ActualQuantity > 0)  // 図面実物数
                                    fmc = "HVOL=HVOL";
                                else
                                    fmc = "HVOL= ( case when WCODE=" + Database.QuoteValue("NONE") + " then HVOL-" + Database.ParenthesizeNumber(hi.KeyVolume) + " else 0 end )";
                                // fmc and tmp are spliced into one SET clause, so tmp has to start
                                // with a comma, as it does.
                                Database.ExeSQL("update " + AppStartup.SlipTbl + " set " + fmc + tmp + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(hi.iPOrder, hi.iEda, ""));
                                // The row's seiban is cleared with true only when it has no actual
                                // quantity, matching the HVOL choice above.
                                hi.ClearSeib(hi.ActualQuantity <= 0);

                                // Each slip touched here counts once as a slip change and once as
                                // a hiki change.
                                if (FromProjForProccesCount) {
                                    ++AppGlobals.ProjTorikomiSlipModCount;
                                    ++AppGlobals.ProjTorikomiHikiModCount;
                                }
                            }
                        }

                    }
                } while (hi.Next());

                // Post(true) writes the first pass before the merge pass, and First() rewinds the
                // same cursor, so the second loop works on the updated rows in hi.Table.
                hi.Post(true);
                hi.First();
                do {

                    // In the second pass, a released row is folded into another row with the same
                    // CODE and a different HID. All columns must match except quantity, ids,
                    // seiban, allocation target and input stamp.
                    if (DoBSeiban || TextExtensions.In(hi.DoSeiban, 1)) { // BBOMから取っている
                        DataRow[] rows = hi.Table.Select("CODE=" + Database.QuoteStringValueStatic(hi.Code) + " and " + AppStartup.LedgerDb.NotEqOrNull("HID", hi.HID.ToString()));
                        for (int k = 0; k < rows.Length; ++k) {
                            DataRow mySibkScanDr = rows[k];
                            int mySibkScanR = hi.Table.Rows.IndexOf(mySibkScanDr);

                            bool same = true;
                            // The comparison stops at the first differing column, and values are
                            // compared through ToString().
                            for (int j = 0; j < hi.Table.Columns.Count && same; ++j) {
                                colName = hi.Table.Columns[j].ColumnName;
                                if (TextExtensions.NotIn(colName, new string[]{ "KVOL", "HID", "SEIBAN", "BEDA", "IPORDER", "IEDA", "IBUN", "INPUTDATE", "INPUTUSER" }))
                                    if (hi.GetVal(colName, mySibkScanR).ToString() != hi.GetVal(colName).ToString()) same = false;
                            }
                            if (!same) continue;

                            // For example, if the matching row has KVol 3 and the current row has
                            // KeyVolume 2, the matching row becomes 5 and the current row is
                            // deleted.
                            hi.SetVal("KVol", hi.GetDcm("KVol", mySibkScanR) + hi.KeyVolume, mySibkScanR);
                            hi.Post(true);
                            // Post comes before Delete so the other row's new KVol is written
                            // before this row goes. The break stops at the first match, so the
                            // quantity is added only once.
                            hi.Delete(true);
                            if (FromProjForProccesCount)
                                ++AppGlobals.ProjTorikomiHikiDelCount;
                            break;
                        }
                    }
                } while (hi.Next());
            }
        }

        /// <summary>引当解除</summary>
        /// <param name="POrder">発注伝票番号</param>
        /// <param name="PEda">発注伝枝番</param>
        /// <param name="KaijyoMode">解除モード</param>
        /// <param name="kaijyoSeiban">引当しなおすまえに、引当を削除する番号。指定なければクリアー</param>
        /// <param name="kaijyoBEda">引当しなおすまえに、引当を削除する番号枝番</param>
        /// <param name="sa">伝票の引当数（）差分</param>
        public void KaijyoHikiateByPOrder(string POrder, int PEda, TKaijyoMode KaijyoMode, decimal? sa = null, string kaijyoSeiban = "", int kaijyoBEda = 0, decimal hikiTjitu = 0, decimal hikiPickVol = 0)
        {
            SlipTable s = new SlipTable();
            // The slip is read together with columns from its item row, joined on CODE and BUMO.
            // When nothing matches, nothing is released.
            if (s.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU from " + AppStartup.SlipTbl + " s, " + AppStartup.ItemTbl + " i where " + Database.MakePOrderEKStr(POrder, PEda, 0) + " and s.CODE=i.CODE and s.BUMO=i.BUMO", false, null)) {

                // For DoSeiban 4 the allocation sits on seiban rows reached through the link
                // table. The release runs only when both hikiTjitu and hikiPickVol are zero; the
                // unbraced if on the next line depends on that test.
                if (s.DoSeiban == 4) {

                    SeibanTable bfs = new SeibanTable();

                    if (hikiTjitu == 0 && hikiPickVol == 0)
                    if (bfs.GetSQL(" select se.SEIBAN,se.BEDA,se.KVOL,se.HVOL from " + AppStartup.SeibTbl + " se inner join " + AppStartup.LnkPTbl + " lp on se.SEIBAN=lp.SEIBAN and se.BEDA=lp.BEDA where " + Database.MakePOrderEStr(POrder, PEda), false, null))
                    {
                        // T is the quantity to take back: sa when it is given, otherwise the
                        // slip's whole HVolume.
                        decimal T = s.HVolume;
                        if (sa.HasValue)
                            T = sa.GetValueOrDefault();

                        do {
                            // T is spread over the linked seiban rows in result order, each giving
                            // up at most its own HVOL. For example, T 10 over rows with HVOL 6 and
                            // 8 leaves them at 0 and 4, and the loop stops with T 0 before reading
                            // a third row.
                            decimal X = Util.Small(bfs.HVolume, T);
                            bfs.HVolume -= X;
                            T -= X;
                            bfs.Update();

                        } while (T > 0 && bfs.Next());
                    }
                }
                else
                {

                    // sSeiban keeps the slip's seiban from before any change and is passed to
                    // MentSeibSons as its last argument.
                    string sSeiban = s.Seiban;

                    TSlipRc rs = s.All;
                    // With no hikiTjitu or hikiPickVol, the working copy's HVol is cut by sa, or
                    // set to 0 when sa is null. Otherwise HVol stays as read.
                    if (hikiTjitu == 0 && hikiPickVol == 0) {
                        if (sa.HasValue)
                            rs.HVol -= sa.GetValueOrDefault();
                        else
                            rs.HVol = 0;
                    }

                    // An empty kaijyoSeiban or a fully released slip drops the seiban from rs.
                    // Otherwise the seiban changes only when it equals kaijyoSeiban and
                    // kaijyoBEda.
                    if (TextExtensions.isNull(kaijyoSeiban) || rs.HVol == 0)
                        rs.ClearSeib();
                    else {
                        if (rs.Seiban == kaijyoSeiban && rs.BEda == kaijyoBEda) {
                            //削除しなければならない番号の引当は伝票にある
                            if (Database.GetInt("Select Count (*) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(s.POrder, s.ProcessBranch) + " and " + Database.IsNotNull("SEIBAN", false) + " and (SEIBAN=" + Database.QuoteValue(s.Seiban) + " and BEDA=" + s.BEda.ToString() + ") ") <= 1) {
                                HikiTable hi = new HikiTable();
                                if (hi.GetSQL("select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(s.POrder, s.ProcessBranch) + " and " + Database.IsNotNull("SEIBAN", false) + " and (SEIBAN<>" + Database.QuoteValue(s.Seiban) + " or BEDA<>" + s.BEda.ToString() + ") order by NDATE", false, null)) {
                                    //引当は計画番号にある(伝票が引当てた計画番号=当伝票が引当てている計画番号)
                                    PropagateSeiban(s.POrder, s.ProcessBranch, s.Seiban, s.BEda, hi.Seiban, hi.BEda);
                                    rs.Seiban = hi.Seiban;
                                    rs.BEda = hi.BEda;
                                } else {
                                    rs.ClearSeib();
                                }
                            }
                        }
                    }

                    // ClearedSlip and SeibHKuList are lists shared on this instance. They are
                    // emptied before each MentSeibSons call so entries from an earlier call do not
                    // carry over.
                    ClearedSlip.Clear();
                    SeibHKuList.Clear();
                    string nMemo = ""; DialogButton msgControl = DialogButton.OK;
                    MentSeibInLoop msg = new MentSeibInLoop(false, true);
                    // MentSeibSons gets the slip, its current record, the adjusted rs and the
                    // current seiban, and runs in Kakunin mode with the caller's KaijyoMode.
                    MentSeibSons(s, s.All, rs, s.All.Seiban, s.All.BEda, false, TSeibShoriMode.Kakunin, KaijyoMode, msg, ref msgControl, ref nMemo, false, sSeiban);
                }
            }
        }

        /// <summary>引当解除</summary>
        public void ReleaseAllForSeiban(DataRowEditor SeibData, int taishou, bool FromProjForProccesCount = false)
        {
            // A DoSeiban 4 seiban that still has HVolume allocated is not released. The message
            // goes to Err.Exit and the method returns before any row is touched.
            if (TextExtensions.In(SeibData.DoSeiban, 4) && SeibData.HVolume > 0) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(40594) + "\r\n" + MessageTranslator.TransMsg(35001));
                return;
            }

            CheckShipped(SeibData.Seiban, SeibData.BEda);

            PurchaseLinkLedger llp = new PurchaseLinkLedger();
            PurchaseLinkLedger lln = new PurchaseLinkLedger();
            SlipTable s = new SlipTable();
            TSlipRc rs = default(TSlipRc), rsOri = default(TSlipRc);

            TKaijyoMode kaijN = TKaijyoMode.All;
            // taishou picks the release mode: 0 gives Full2, 1 gives All, 2 gives S, and any other
            // value keeps the All default. kaijyoN starts as that mode and is reset per slip
            // below.
            if (taishou == 0) kaijN = TKaijyoMode.Full2; else if (taishou == 1) kaijN = TKaijyoMode.All; else if (taishou == 2) kaijN = TKaijyoMode.S;
            TKaijyoMode kaijyoN = kaijN;

            AppStartup.Log.Write(-1, MessageTranslator.TransMsg(34516), "", MessageTranslator.TransMsg(2312) + SeibData.Seiban + " " + MessageTranslator.TransMsg(56) + SeibData.BEda.ToString());

            // Every link row of this seiban except the 'Mihikiate' row is a slip allocation to
            // release. For target slips, its quantity ends up in that 'Mihikiate' row.
            if (llp.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(SeibData.Seiban, SeibData.BEda) + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", Database.QuoteValue("Mihikiate")), false, null)) {

                // The progress counter is sized to the link row count. Count_CancelExit is checked
                // on each row, so the run can stop between slips.
                AppStartup.Counter.Start(MessageTranslator.TransMsg(43234) + "\r\n" + MessageTranslator.TransMsg(39138), llp.RecordCount);

                do {
                    AppStartup.Counter.Count(); AppStartup.Counter.Count_CancelExit();

                    if (s.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU from " + AppStartup.SlipTbl + " s, " + AppStartup.ItemTbl + " i where " + Database.MakePOrderEKStr(llp.POrder, llp.ProcessBranch, 0) + " and s.CODE=i.CODE and s.BUMO=i.BUMO", false, null)) {

                        string sNextSeiban = "";
                        int BEdaFuze = 0;
                        isProcessing = true;
                        rs = s.All;  rsOri = s.All;
                        // Only slips whose DoSeiban passes IsKaijyoTarget for kaijN get their HVol
                        // and seiban adjusted. Other slips still go through MentSeibSons below,
                        // with rs as read.
                        if (IsKaijyoTarget(kaijN, s.DoSeiban)) {
                            // For example, slip HVOL 10 with link HVOL 4 leaves rs.HVol at 6, a
                            // partial release, so kaijyoN becomes None2. Link HVOL 10 leaves 0,
                            // and the chosen mode is kept.
                            rs.HVol -= llp.HVolume;  //引当数 - 解除数＝残数

                            if (rs.HVol != 0) {
                                kaijyoN = TKaijyoMode.None2;
                                // When the slip's own seiban is the one being released, a
                                // replacement is searched for in this order. First comes another
                                // non-'Mihikiate' link row of the same slip whose SEIBAN or BEDA
                                // differs. Next is the earliest-NDATE hiki row allocated to the
                                // slip with another seiban. Last is the translated text of message
                                // 39778 with branch 0.
                                if (rs.Seiban == llp.Seiban && rs.BEda == llp.BEda) {
                                    //削除しなければならない番号の引当は伝票にある
                                    if (lln.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakePOrderEStr(rs.POrder, rs.PEda) + " and (" + AppStartup.LedgerDb.NotEqOrNull("PORDER", Database.QuoteValue("Mihikiate")) + " and (" + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", Database.QuoteValue(rs.Seiban)) + " or " + AppStartup.LedgerDb.NotEqOrNull("BEDA", rs.BEda.ToString()) + "))", false, null)) {
                                        //引当は計画番号にある(伝票が引当てた計画番号=当伝票が引当てている計画番号)
                                        sNextSeiban = lln.Seiban;
                                        BEdaFuze = lln.BEda;
                                        rs.Seiban = lln.Seiban;
                                        rs.BEda = lln.BEda;
                                    } else {
                                        HikiTable hi = new HikiTable();
                                        if (hi.GetSQL("select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(rs.POrder, rs.PEda) + " and " + Database.IsNotNull("SEIBAN", false) + " and (" + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", Database.QuoteValue(rs.Seiban)) + " or " + AppStartup.LedgerDb.NotEqOrNull("BEDA", rs.BEda.ToString()) + ") order by NDATE", false, null)) {
                                            //引当は計画番号にある(伝票が引当てた計画番号=当伝票が引当てている計画番号)
                                            sNextSeiban = hi.Seiban;
                                            BEdaFuze = hi.BEda;
                                            rs.Seiban = hi.Seiban;
                                            rs.BEda = hi.BEda;

                                        } else {
                                            sNextSeiban = MessageTranslator.TransMsg(39778);
                                            BEdaFuze = 0;
                                            rs.Seiban = sNextSeiban;
                                            rs.BEda = 0;
                                        }
                                    }
                                }
                            } else {
                                kaijyoN = kaijN;
                            }
                        }
                        // The shared lists are emptied before each slip's MentSeibSons call.
                        ClearedSlip.Clear();
                        SeibHKuList.Clear();
                        string nMemo = ""; DialogButton msgControl = DialogButton.OK;
                        MentSeibInLoop msg = new MentSeibInLoop(false, true);
                        // sNextSeiban carries the replacement found above, or stays empty, into
                        // MentSeibSons along with the import-count flag.
                        MentSeibSons(s, s.All, rs, s.All.Seiban, s.All.BEda, false, TSeibShoriMode.Kakunin, kaijyoN, msg, ref msgControl, ref nMemo, FromProjForProccesCount, sNextSeiban);
                        if (IsKaijyoTarget(kaijN, s.DoSeiban)) {
                            // A fully released slip loses its seiban and is saved. Every hiki row
                            // of its order loses SEIBAN/BEDA, and their IPORDER/IEDA/IBUN are
                            // cleared as well unless the slip has a nonzero ActualQuantity.
                            if (rs.HVol == 0) {
                                s.ClearSeib();
                                if (FromProjForProccesCount)
                                    CountHenkouSlipForProjTorikomi(rsOri, s.All, false);
                                s.Update();
                                string hikiClear = ",IPORDER='',IEDA=0,IBUN=0";
                                if (s.ActualQuantity != 0)
                                    hikiClear = "";
                                Database.ExeSQL("update " + AppStartup.HikiTbl + " set SEIBAN='',BEDA=0" + hikiClear + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(llp.POrder, llp.ProcessBranch, ""));
                            } else {
                                // If rs still names the released seiban and branch, the slip and
                                // the hiki rows of its order are rewritten to sNextSeiban and
                                // BEdaFuze.
                                if (rs.Seiban == llp.Seiban && rs.BEda == llp.BEda) {
                                    s.Seiban = sNextSeiban;
                                    s.BEda = BEdaFuze;
                                    if (FromProjForProccesCount)
                                        CountHenkouSlipForProjTorikomi(rsOri, s.All, false);
                                    s.Update();
                                    Database.ExeSQL("update " + AppStartup.HikiTbl + " set SEIBAN=" + Database.QuoteValue(sNextSeiban) + ",BEDA=" + BEdaFuze.ToString() + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(llp.POrder, llp.ProcessBranch, ""));
                                }
                            }

                            // lln is reused here, so its earlier result is replaced. An existing
                            // 'Mihikiate' row for the seiban takes llp's HVolume and llp is
                            // deleted, for example 3 plus 4 giving 7. Without one, llp itself
                            // becomes that row with ProcessBranch 0.
                            if (lln.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(SeibData.Seiban, SeibData.BEda) + " and PORDER=" + Database.QuoteValue("Mihikiate"), false, null)) {
                                lln.HVolume += llp.HVolume;
                                lln.Post(true);
                                llp.Delete(true);
                            } else {
                                llp.POrder = "Mihikiate";
                                llp.ProcessBranch = 0;
                                llp.Post(true);
                            }
                        }
                    }
                } while (llp.Next());

                // Stop is reached only when link rows were found, matching the Start above.
                AppStartup.Counter.Stop();
            }
        }
        #endregion 解除関連

        #region 引当関連

        /// <summary>引当文字列作成(販売分向け)</summary>
        /// <param name="pdate">販売日</param>
        /// <param name="CheckAct">工程の残数をチェック</param>
        /// <returns>SQL文</returns>
        public string MakeSQL_HikiateKoSlip(string pdate, bool CheckAct, string dPOrder = "", int dPEda = 0)
        {
            string f = "";
            // The PORDER/PEDA filter is added only when dPOrder is not empty.
            if (TextExtensions.isNotNull(dPOrder)) f = " and PORDER=" + Database.QuoteValue(dPOrder) + " and PEDA=" + Util.ConvI(dPEda);
            // Returns only the FROM and WHERE part, so callers prepend their select list and
            // append their order. It selects hiki rows due by pdate, with no IPORDER yet, DOSEIBAN
            // checked through NotEqOrNull against 0, and KVOL above PICKVOL.
            return " from " + AppStartup.HikiTbl + " where PDATE<=" + AppStartup.LedgerDb.QuoteValue(pdate) + " and " + AppStartup.LedgerDb.IsNull("IPORDER", false) + f + " and " + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0") + " and KVOL>PICKVOL";
        }

        /// <summary>販売分向けの発注引当</summary>
        /// <param name="pdate">販売の出荷日</param>
        /// <param name="CheckAct">工程チェック有無</param>
        public void HikiateKoSlip(string pdate, bool CheckAct, string dPOrder = "", int dPEda = 0)
        {
            HikiTable APaths = new HikiTable();
            SlipTable ds = new SlipTable();
            THikiRc rhin; rhin = new THikiRc();
            HikiTable hiN = new HikiTable();
            decimal remain; decimal sZan;
            string az = "";
            string fKact = "";
            string fKact0 = "";

            // sortDirection is a field of the class. It is set to " desc" here only when ascending
            // NDATE order is not configured; otherwise it keeps its current value.
            if (!ConfigSettings.DoSeibHikiateOrderbyNDateAsc)
                sortDirection = " desc";

            if (CheckAct) {
                // With CheckAct, the slip query left joins two sums of JITU0-TUVOL-KARIUVOL. One
                // comes from the SAct table per PORDER/PEDA, for KBAN 0 and the AKUBU values in
                // SeibanHikiateKubu. The other comes from the PAct table per PORDER/PEDA/HOKAN,
                // matched on the slip's HOKAN.
                az = "\r\n left join \r\n(Select PORDER,PEDA,sum(JITU0-TUVOL-KARIUVOL) as ZAN from " + AppStartup.SActTbl + " where KBAN=0 and AKUBU in(" + AppGlobals.SeibanHikiateKubu + ")\r\n group by PORDER,PEDA) a\r\n on a.PORDER=s.PORDER and a.PEDA=s.PEDA\r\n left join \r\n(Select PORDER,PEDA,HOKAN,sum(JITU0-TUVOL-KARIUVOL) as ZAN from " + AppStartup.PActTbl + "\r\n group by PORDER,PEDA,HOKAN) p\r\n on p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.HOKAN=s.HOKAN\r\n";
                // Only slips with a positive remainder in either sum are taken, and a missing sum
                // is read as 0.
                fKact = " and (a.ZAN>0 or p.ZAN>0)";
                fKact0 = ",(case when a.ZAN is null then 0 else a.ZAN end) as ZAN,(case when p.ZAN is null then 0 else p.ZAN end) as HZAN ";
            }

            if (APaths.GetSQL("select * " + MakeSQL_HikiateKoSlip(pdate, CheckAct, dPOrder, dPEda) + " order by PORDER,PEDA", false, null)) {
                do {
                    // remain tracks how much of the current open row is still unallocated.
                    remain = APaths.KeyVolume;
                    // Candidate slips share the row's CODE, are due no later than its PDATE, have
                    // KBAN 0 and still have KVOL0 above HVOL. The do-while under this if runs only
                    // when such slips exist and stops once remain is 0.
                    if (ds.GetSQL("select s.*" + fKact0 + " from " + AppStartup.SlipTbl + " s" + az + " where s.CODE=" + Database.QuoteValue(APaths.Code) + " and s.NDATE<=" + Database.QuoteValue(APaths.PDate) + " and s.KVOL0>s.HVOL and s.KBAN = 0" + fKact + " order by NDATE" + sortDirection, false, null))
                    do {
                        // A slip is used only when its BUMO matches the row, or when the row's
                        // DoMultiplicity is outside MultiHikiSet.
                        if (!TextExtensions.In(APaths.DoMultiplicity, AppGlobals.MultiHikiSet) || ds.Bumo == APaths.Bumo) {
                            // sZan is the slip's free quantity, KeyVolumeOriginal minus HVolume.
                            // With CheckAct it is capped by ds.Balance plus ds.HzanBalance.
                            sZan = (ds.KeyVolumeOriginal - ds.HVolume);
                            if (CheckAct) sZan = Util.Small(sZan, ds.Balance + ds.HzanBalance);
                            // In a partial fill, the slip takes sZan, the open row shrinks by
                            // sZan, and the allocated part becomes its own hiki row pointing at
                            // the slip. For example, a row of 10 against free slips of 4 and then
                            // 8 gives a new row of 4 on the first slip, and the open row of 6 then
                            // goes to the second slip.
                            if (remain > sZan) {
                                APaths.KeyVolume -= sZan;
                                ds.HVolume += sZan;

                                // An existing hiki row with the same order, branch, CODE, target
                                // slip, IBUN and FROMPS takes the quantity and the ActualQuantity
                                // instead of a new row being inserted.
                                if (hiN.GetSQL("Select * from " + AppStartup.HikiTbl + " where PORDER=" + Database.QuoteValue(APaths.POrder) + " and PEDA=" + Util.ConvS(APaths.ProcessBranch) + " and CODE=" + Database.QuoteValue(APaths.Code) + " and IPORDER=" + Database.QuoteValue(ds.POrder) + " and IEDA=" + Util.ConvS(ds.ProcessBranch) + " and IBUN=" + Util.ConvS(APaths.iBun) + " and FROMPS=" + Database.QuoteValue(APaths.fromPS), false, null)) {
                                    // 複数枝番(確定は枝番が同じ、計画は枝番が異なる)で発注引当している
                                    hiN.KeyVolume += sZan;
                                    hiN.ActualQuantity += APaths.ActualQuantity;
                                    hiN.Post(true);
                                } else {
                                    rhin = APaths.All;
                                    // The new row copies the open row with a fresh HID from
                                    // IdCounter, KVol set to sZan, and IPORDER/IEDA set to the
                                    // slip.
                                    rhin.HID = IdCounter.GetMaxID(AppStartup.HikiTbl); rhin.KVol = sZan; rhin.iPOrder = ds.POrder; rhin.iEda = ds.ProcessBranch;
                                    APaths.Insert(rhin, TDMode.New, true, false, false);
                                }
                                remain -= sZan;
                            } else {
                                // In a full fill, the open row itself is pointed at the slip and
                                // the slip takes all of its KeyVolume. When an identical
                                // allocation row already exists, the quantity is merged into it
                                // and the open row is deleted.
                                APaths.iPOrder = ds.POrder;
                                APaths.iEda = ds.ProcessBranch;
                                ds.HVolume += APaths.KeyVolume;

                                if (hiN.GetSQL("Select * from " + AppStartup.HikiTbl + " where PORDER=" + Database.QuoteValue(APaths.POrder) + " and PEDA=" + Util.ConvS(APaths.ProcessBranch) + " and CODE=" + Database.QuoteValue(APaths.Code) + " and IPORDER=" + Database.QuoteValue(ds.POrder) + " and IEDA=" + Util.ConvS(ds.ProcessBranch) + " and IBUN=" + Util.ConvS(APaths.iBun) + " and FROMPS=" + Database.QuoteValue(APaths.fromPS), false, null)) {
                                    // 複数枝番(確定は枝番が同じ、計画は枝番が異なる)で発注引当している
                                    hiN.KeyVolume += APaths.KeyVolume;
                                    hiN.ActualQuantity += APaths.ActualQuantity;
                                    hiN.Post(true);
                                    APaths.Delete(true);
                                }
                                remain = 0;
                            }
                            // Each slip's new HVOL is saved as soon as the slip is handled. The
                            // open rows are written by the Post(true) after the outer loop.
                            ds.Update();
                        }
                    } while (ds.Next() && remain > 0);
                } while (APaths.Next());

                APaths.Post(true);
            }
        }
        
        /// <summary>引当関数を再度実行</summary>
        /// <param name="POrder">輸出伝票番号</param>
        /// <param name="PEda">輸出伝枝番</param>
        /// <param name="HId">輸出伝ID</param>
        public void SaiHikiate(string POrder, int PEda, int HId = 0)
        {
            SlipTable s = new SlipTable();
            HikiTable APaths = new HikiTable();
            THikiRc rhin; rhin = new THikiRc();
            decimal remain;
            string fi = "";

            // A positive HId limits the run to one hiki row.
            if (HId > 0)
                fi = " and HID=" + HId;
            // Only open rows, with IPORDER and IEDA null and DOSEIBAN 1 or 2, are refilled.
            if (APaths.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(POrder, PEda) + fi + " and " + Database.IsNull("IPORDER", false) + " and DOSEIBAN in(1,2) and " + Database.IsNull("IEDA", false), false, null)) {
                do {
                    remain = APaths.KeyVolume;

                    // Slips must match CODE and BUMO, be due by the row's PDATE and have DOSEIBAN
                    // 1 or 2, and are taken in NDATE order.
                    if (s.GetSQL("select CODE,PORDER,PEDA,KBAN,KVOL0,HVOL,SEIBAN,BEDA,DOSEIBAN from " + AppStartup.SlipTbl + " where CODE=" + Database.QuoteValue(APaths.Code) + " and BUMO=" + Database.QuoteValue(APaths.Bumo) + " and NDATE<=" + Database.QuoteValue(APaths.PDate) + " and DOSEIBAN in(1,2) and KVOL0>=HVOL order by NDATE", false, null)) {
                        do {
                            // When the slip's free quantity covers the rest, the row is pointed at
                            // the slip, FROMPS is cleared and the loop ends.
                            if (s.KeyVolumeOriginal - s.HVolume >= remain) {
                                s.HVolume += remain;

                                APaths.iPOrder = s.POrder;
                                APaths.iEda = s.ProcessBranch;
                                APaths.fromPS = "";
                                remain = 0;
                            } else {
                                // Otherwise the slip is filled up to KVOL0, the row keeps only the
                                // free part ax on this slip, and the rest goes to a new row with a
                                // fresh HID and no seiban. For example, a row of 10 against a slip
                                // with 3 free gives this row 3 on the slip and a new row of 7.
                                // remain is set to 0, so later slips are not tried in this run.
                                rhin = APaths.All;
                                rhin.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                decimal ax = s.KeyVolumeOriginal - s.HVolume;
                                s.HVolume = s.KeyVolumeOriginal;

                                rhin.KVol = APaths.KeyVolume - ax;
                                rhin.Seiban = "";
                                rhin.BEda = 0;

                                APaths.iPOrder = s.POrder;
                                APaths.iEda = s.ProcessBranch;
                                APaths.fromPS = "";

                                decimal ay = remain - ax;
                                APaths.KeyVolume = ax;
                                remain = 0;

                                // The new row is inserted only when a positive quantity is left
                                // over.
                                if (ay > 0)
                                    APaths.Insert(rhin, TDMode.New, true, false, false);
                            }
                        } while (remain > 0 && s.Next());
                        // Slip changes are written once after the slip loop, and open rows once
                        // after the outer loop.
                        s.Post(true);
                    }
                } while (APaths.Next());
                APaths.Post(true);
            }
        }

        /// <summary>引当関数を再度実行(指定HIDのみ)</summary>
        /// <param name="hid">輸出伝ID</param>
        /// <param name="newRc">新しく引上げて確保した引当行</param>
        public void SaiHikiateByHID(int hid, ref THikiRc newRc)
        {
            SlipTable s = new SlipTable();
            HikiTable APaths = new HikiTable();
            THikiRc rhin; rhin = new THikiRc();
            decimal remain;

            // Refills the one row with the given HID the same way as SaiHikiate. The row may also
            // have DOSEIBAN 4, while slips still need DOSEIBAN 1 or 2.
            if (APaths.GetSQL("select * from " + AppStartup.HikiTbl + " where HID=" + hid + " and " + Database.IsNull("IPORDER", false) + " and DOSEIBAN in(1,2,4) ", false, null)) {
                do {
                    remain = APaths.KeyVolume;

                    if (s.GetSQL("select CODE,PORDER,PEDA,KBAN,KVOL0,HVOL,SEIBAN,BEDA,DOSEIBAN from " + AppStartup.SlipTbl + " where CODE=" + Database.QuoteValue(APaths.Code) + " and BUMO=" + Database.QuoteValue(APaths.Bumo) + " and NDATE<=" + Database.QuoteValue(APaths.PDate) + " and DOSEIBAN in(1,2) and KVOL0>=HVOL order by NDATE", false, null)) {
                        do {
                            if (s.KeyVolumeOriginal - s.HVolume >= remain) {
                                s.HVolume += remain;

                                APaths.iPOrder = s.POrder;
                                APaths.iEda = s.ProcessBranch;
                                APaths.fromPS = "";
                                remain = 0;

                                // newRc reports what stays open: KVol becomes 0 when the slip
                                // covered everything.
                                newRc.KVol = 0;

                            } else {
                                rhin = APaths.All;
                                rhin.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                decimal ax = s.KeyVolumeOriginal - s.HVolume;
                                s.HVolume = s.KeyVolumeOriginal;

                                rhin.KVol = APaths.KeyVolume - ax;
                                rhin.Seiban = "";
                                rhin.BEda = 0;

                                APaths.iPOrder = s.POrder;
                                APaths.iEda = s.ProcessBranch;
                                APaths.fromPS = "";

                                decimal ay = remain - ax;
                                APaths.KeyVolume = ax;
                                remain = 0;

                                // On a split, newRc.KVol drops by the quantity moved to the new
                                // row. For example, newRc.KVol 10 with a row of 10 and 3 free on
                                // the slip gives a new row of 7, leaving newRc.KVol at 3.
                                newRc.KVol -= rhin.KVol;

                                if (ay > 0)
                                    APaths.Insert(rhin, TDMode.New, true, false, false);
                            }
                        } while (remain > 0 && s.Next());
                        s.Post(true);
                    }
                } while (APaths.Next());
                APaths.Post(true);
            }
        }

        /// <summary>
        /// Keeps history generations of the project rows for one Seiban/BEda/JobBranch. RBAN 0 rows
        /// are current and RBAN 1 and up are older copies; with history turned off, every older
        /// copy is deleted.
        /// </summary>
        public void MentRBan(DataRowEditor ad)
        {
            // 履歴が有効なら
            if (ConfigSettings.RirekiSedaiSuu > 0) {

                // 現在のデータを世代を１つ上げて、登録（古い伝票情報は残しておく）

                string fldlst = "";
                fldlst = TextExtensions.CommaText(AppStartup.Teigi.GetTable(AppStartup.ProjTbl).GetFieldNameList);
                // The field list is the project table's columns with the first RBAN replaced by "1
                // as RBAN", so the select copies the rows unchanged except for RBAN.
                fldlst = TextExtensions.ReplaceOnce(fldlst, "RBAN", "1 as RBAN", true);
                // Older copies move up one generation first, so the copy made next can take RBAN 1
                // without clashing. The insert reads only RBAN 0 rows, which this update leaves
                // alone.
                Database.ExeSQLNoInputDate("update " + AppStartup.ProjTbl + " set RBAN=RBAN+1 where " + Database.MakeProjStr(ad.Seiban, ad.BEda, ad.JobBranch, ">0"));
                Database.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.ProjTbl + " select " + fldlst + " from " + AppStartup.ProjTbl + " where " + Database.MakeProjStr(ad.Seiban, ad.BEda, ad.JobBranch, 0), false);

                // im is the lowest history generation whose PSTATUS is in the listed set, raised
                // to at least RirekiSedaiSuu, and rows above it are deleted. For example,
                // RirekiSedaiSuu 3 with history 1 to 5 and the first listed status at 2 gives im
                // 3, removing 4 and 5.
                int im = Database.GetIntField("select min(RBAN) from " + AppStartup.ProjTbl + " where " + Database.MakeProjStr(ad.Seiban, ad.BEda, ad.JobBranch, "<>0") + " and PSTATUS in (1, 12, 11, 112, 13, 132, 77, 772, 88, 882)");
                im = Util.Large(im, ConfigSettings.RirekiSedaiSuu);
                if (im > 0)
                    Database.ExeSQLNoInputDate("delete from " + AppStartup.ProjTbl + " where " + Database.MakeProjStr(ad.Seiban, ad.BEda, ad.JobBranch, ">" + im));
            } else    //履歴が無効なら
                Database.ExeSQLNoInputDate("delete from " + AppStartup.ProjTbl + " where " + Database.MakeProjStr(ad.Seiban, ad.BEda, ad.JobBranch, ">0"));

        }

        #endregion 引当関連

    }
}
