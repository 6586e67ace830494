/*
 * Creates shortage-part slips for an order branch, or removes them when cancelling, and purges
 * past order data. MakePullData walks the parts found by partsSearcher for the main slip's code.
 * For each part it can add an allocation row, works out the shortage quantity from slip, stock and
 * allocation totals, and inserts or deletes the resulting slip. DeletePastDataRenzoku selects
 * finished (PORDER, PEDA) pairs up to a cut-off day. It passes each pair to
 * DeletePastDataPOrerPEda, which clears slips, actuals, allocations and picks in a fixed order
 * through DeletePastDataSlipSAct and its sibling routines.
 */
#region


#endregion

namespace AlneNix
{
    public partial class SlipProcessor
    {
        /// <summary>
        /// 不足データを引き当て・差出として作成
        /// UPDATE  ?.?  New
        /// </summary>
        /// <param name="Torikesi"></param>
        /// <param name="MainData"></param>
        /// <param name="dDengon"></param>
        /// <param name="MultiMode"></param>
        public void MakePullData(bool Torikesi, SlipTable MainData, string dDengon = "", bool MultiMode = false)
        {
            // Working records are built up field by field across loop iterations, so fields set
            // for one part stay in place for the next part unless overwritten.
            TPrtsMemoryRc TPrts = default(TPrtsMemoryRc);
            TSlipRc TSlip = default(TSlipRc);
            THikiRc THiki = default(THikiRc);
            TSectRc TSect = default(TSectRc);
            TItemRc TItem = default(TItemRc);
            string bumo = "";
            string StrHozonKo = "";
            // HikiKvol is never reassigned, so every allocation row inserted below gets a KVol of
            // zero.
            decimal HikiKvol = 0;




            SlipTable BQJMTU;
            StockEntity BLJBAU;
            ItemTable BNFUJU;
            SectionTable BUDFTU;
            HikiTable BQLJIU;
            // Edaban first carries the new slip branch number and is then reused as a calendar
            // position for date arithmetic; maxPEda alone carries the running branch counter.
            int maxPEda, sposeda, Edaban, bean;

            var porder = MainData.POrder;
            var Code = MainData.Code;
            string rate;
            bool isOk;
            // The prompt text uses one message id when cancelling and another when creating, and
            // both append the order number, branch and code.
            var msgStr = Torikesi
                ? MessageTranslator.TransMsg(10912) + "\r\n" + porder + " " + MainData.ProcessBranch + " " + Code
                : MessageTranslator.TransMsg(14740) + "\r\n" + porder + " " + MainData.ProcessBranch + " " + Code; //差出を作成 Msg  //引当を作成 Msg

            // In multi mode the prompt is written to the log instead of shown, and processing goes
            // ahead without asking; otherwise a declined dialog ends the method before any table
            // is opened.
            if (MultiMode) AppStartup.Log.Write(1, msgStr);
            if (MultiMode || Calendar.MsgDlg(msgStr))
            {
                // Only the slip and allocation tables are opened here; the other three helpers are
                // used through GetSQL or lookup calls, and all five are released in the finally
                // block.
                BQJMTU = new SlipTable();
                BQJMTU.Open();

                BQLJIU = new HikiTable();
                BQLJIU.Open();

                BLJBAU = new StockEntity();
                BNFUJU = new ItemTable();
                BUDFTU = new SectionTable();

                try
                {
                    TSlip.Clear();
                    THiki.Clear();
                    TSect.Clear();

                    // The progress counter started here is stopped in the finally block, so the
                    // early returns below still close it.
                    AppStartup.Counter.Start("Spread...", ProgressCounterForm.DefMax, "", true);

                    // New slip branch numbers must not clash with either table, so the highest
                    // PEDA for this order is taken from both and the larger one is kept. For
                    // example, 3 and 5 give 5, and the first new slip then gets 6.
                    maxPEda = Db.GetInt("SELECT MAX(PEDA) FROM " + AppStartup.DenpTbl + " WHERE PORDER="
                                        + Db.QuoteValue(porder));
                    sposeda = Db.GetInt("SELECT MAX(PEDA) FROM " + AppStartup.SlipTbl + " WHERE PORDER="
                                        + Db.QuoteValue(porder));
                    maxPEda = Calendar.Large(maxPEda, sposeda);


                    // The calendar position found for the main slip's PDate becomes the base from
                    // which lead times are added later; a missing calendar entry is reported
                    // through the error handler.
                    bean = Calendar.CaleFind(MainData.PDate, -1, out isOk);
                    if (!isOk) AppStartup.Err.Exit(MessageTranslator.TransMsg(32661) + MainData.PDate); //暦マスターに指定された計算機番号が見つかりませんでした     //ERROR


                    //処理済み不足データ用伝票処理
                    if (TextExtensions.isNotNull(dDengon))
                    {
                        // When a message text is passed and either option is on, a message is
                        // written for every allocation line of this order branch and WCode whose
                        // item has NOKANRI 0 or 2.
                        if (AppStartup.Opt.Singouki || AppStartup.Opt.Pull)
                        {
                            // Each row returns the quantity still owed (KVOL minus TJITU) together
                            // with HAND, and these are handed to WriteDengon with the main slip's
                            // NDate.
                            if (BQLJIU.GetSQL("Select h.CODE,(h.KVOL-TJITU) as KVOL,HAND from " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i where PORDER=" + Db.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch + " and WCODE=" + Db.QuoteValue(MainData.WCode) + " and h.CODE=i.CODE and h.BUMO=i.BUMO and i.NOKANRI in(0,2)"))
                            {
                                // The do-while relies on a successful GetSQL already sitting on
                                // the first row.
                                do
                                {
                                    WriteDengon(BQLJIU.Code, BQLJIU.KeyVolume, MainData.NDate, dDengon, BQLJIU.Hand);
                                } while (BQLJIU.Next());
                            }
                        }
                    }


                    // This return comes after the message step, so messages are still written when
                    // automatic pull slips are turned off.
                    if (!AppStartup.Opt.Pull) return; ////部品の自動差出作成設定がOFFの場合は自動差出を作成しない。UPDATE 2.1  H21.4.3 

                    //不足明細データ処理
                    if (partsSearcher.SearchPrts(0, Code, MainData.Bumo, MainData.Opt, out TPrts, out rate, 4, 0))
                    {
                        // This flag is declared outside the loop, so AutoApprove sees and updates
                        // one shared value for every part in this run.
                        bool autoApproved = false;
                        do
                        {
                            // The item row is joined to its unit-price row for the same vendor
                            // with WCODE 'NONE', and to the section row whose BUMO equals the
                            // item's VENDOR. Without all of these matches the part counts as
                            // missing.
                            if (BNFUJU.GetSQL(
                                "select i.BUMO,i.JCODE,i.KOUTHIKI,j.DTIME,j.STIME,i.STZAIK,i.MINZAIK,i.LEAD,i.LEAD2,i.KOUKI,i.KOUKI2,i.TANIKOUKI,i.FURYOU,i.HOKAN,n.DOFUKUSUU,i.LOTH,i.LOTS,i.LOTS2,i.VENDOR,i.NOTE,j.NOTE,b.RATE from " +
                                AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," + AppStartup.JikaTbl + " j,"
                                + AppStartup.SectTbl + " b where i.CODE=" + Db.QuoteValue(TPrts.KCode) +
                                " and i.CODE=j.CODE and i.VENDOR=j.VENDOR and j.WCODE=" +
                                Db.QuoteValue("NONE") + " and i.VENDOR=b.BUMO"))
                            {
                                // Only the lot sizes are copied into TItem, and these are what
                                // LotMatome reads later.
                                bumo = BNFUJU.Bumo;
                                TItem.LotH = BNFUJU.LotH;
                                TItem.LotS = BNFUJU.LotS;
                                TItem.LotS2 = BNFUJU.LotS2;
                            }
                            else
                            {
                                // A missing item master row stops the whole run: the remaining
                                // parts are skipped, and the finally block still frees the tables.
                                Calendar.MsgS(MessageTranslator.TransMsg(32662) + "\r\n" + MessageTranslator.TransMsg(10916) + "\r\nCode=" + TPrts.KCode);
                                bumo = MessageTranslator.TransMsg(8576);
                                return;
                            }

                            // An allocation row is added only if none exists yet for this order,
                            // branch and part code, so running the method again does not create
                            // duplicates.
                            if (TextExtensions.isNull(Db.GetStr("select PORDER from " + AppStartup.HikiTbl + " where PORDER=" + Db.QuoteValue(porder) + " and PEDA=" + MainData.ProcessBranch + " and CODE=" + Db.QuoteValue(TPrts.KCode))))
                            {
                                //明細データを引当テーブルに設定
                                THiki.POrder = porder;
                                THiki.PEda = MainData.ProcessBranch;

                                THiki.Code = TPrts.KCode;
                                THiki.Bumo = bumo;
                                THiki.Hokan = BQJMTU.Hokan;
                                THiki.KVol = HikiKvol;

                                THiki.NDate = MainData.NDate;
                                THiki.Opt = MainData.Opt;
                                THiki.PSumi = "P"; //不足データを作成したから

                                THiki.Note = MainData.Note;

                                THiki.OyaCode = MainData.Code;
                                // The new HID comes from IdCounter.GetMaxID for the allocation
                                // table before the row is inserted.
                                THiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);

                                // When cancelling, the allocation record is filled in but never
                                // inserted.
                                if (!Torikesi) BQLJIU.Insert(THiki);
                            }

                            // The section calendar is fetched again only when the part's section
                            // differs from the one already held in TSect, so runs of parts from
                            // one section reuse a single lookup.
                            if (TSect.Bumo != bumo)
                            {
                                if (BUDFTU.GetSQL("select CALEN from " + AppStartup.SectTbl + " where BUMO=" +
                                                  Db.QuoteValue(bumo)))
                                {
                                    TSect.Bumo = bumo;
                                    TSect.CaleN = BUDFTU.CaleN;
                                }
                                else
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(10917) + bumo); //VENDOR=BUMO マスターレコードが無い！
                                }
                            }

                            TSlip.POrder = porder;

                            // Each processed part uses up one branch number even when no slip is
                            // inserted. For example, with a maximum of 5, the parts get 6, 7 and
                            // so on.
                            Edaban = maxPEda + 1;
                            maxPEda = Edaban;
                            TSlip.PEda = Edaban;

                            TSlip.Code = TPrts.KCode;
                            TSlip.Bumo = bumo;
                            //不足繰返し指示が0でない場合、次部門を製造指示書部門に設定する UPDATE 2.3 H22.1.23 

                            TSlip.NextBumo = TextExtensions.In(BNFUJU.DoMultiplicity, AppGlobals.MultiHikiSet)
                                ? MainData.Bumo
                                : AppGlobals.NotNextBumo;
                                                   //不足繰返し指示が0でないときだけ

                            var TJUsum1 = Db.GetDcm("Select Sum(KVOL-TJITU) from " + AppStartup.SlipTbl + " where CODE=" +
                                                    Db.QuoteValue(TSlip.Code));
                            decimal ZAIK1;
                            // With the option on and DoMultiplicity in NotNextBumoSet, stock is
                            // summed over all locations for the code. Otherwise only the stock at
                            // the location of this order branch's allocation row counts.
                            if (config.ShowCanStartZaikSum && TextExtensions.In(BNFUJU.DoMultiplicity, AppGlobals.NotNextBumoSet))
                                ZAIK1 = Db.GetDcm("select SUM(ZAIK) from " + AppStartup.ZaikTbl + " where CODE=" +
                                                  Db.QuoteValue(TSlip.Code));
                            else
                                ZAIK1 = Db.GetDcm("select ZAIK from " + AppStartup.ZaikTbl + " z," + AppStartup.HikiTbl +
                                                  " h  where z.CODE=" + Db.QuoteValue(TSlip.Code) +
                                                  " and z.CODE=h.CODE and z.HOKAN=h.HOKAN and PORDER=" +
                                                  Db.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch);



                            // TUKvol is the quantity still owed on allocations for this code
                            // across all orders, whereas TJUsum1 is the quantity still open on
                            // slips for the code.
                            var TUKvol = Db.GetDcm("Select Sum(KVOL-TJITU) from " + AppStartup.HikiTbl + " where CODE=" +
                                                   Db.QuoteValue(TSlip.Code));
                            //select stock
                            TSlip.KVol = -TJUsum1 - ZAIK1 + TUKvol + BNFUJU.StockQuantity;
                            // The shortage is allocations owed, minus open slips, minus stock,
                            // plus BNFUJU.StockQuantity. For example, with 30 owed, 10 on slips, 5
                            // in stock and 0 as StockQuantity, the result is 15, so a slip is
                            // built. A zero or negative result builds nothing.
                            if (TSlip.KVol > 0)
                            {
                                // The quantity is rounded to lot sizes through TItem, and KVol0 is
                                // then taken from that rounded figure by FuryouNasiVol.
                                TSlip.KVol = Db.LotMatome(TSlip.KVol, TItem, false);
                                TSlip.KVol0 = Calendar.FuryouNasiVol(TSlip.KVol, TItem.Furyou);


                                //リードタイムの次作業日の決定
                                Edaban = Calendar.CaleOiage(bean, BNFUJU.Lead + BNFUJU.Lead2, TSect.CaleN, true);
                                Edaban = Calendar.Large(Edaban, AppGlobals.TodayPoint);
                                TSlip.NDate = Calendar.GetDate(Edaban);

                                // PDate is computed from the due-date position by adding the work
                                // period that CalcKouki gives for this quantity, again measured on
                                // the section calendar and held no earlier than today.
                                Edaban = Calendar.CaleOiage(Edaban, Calendar.CalcKouki(BNFUJU.PeriodCode, BNFUJU.Kouki2, BNFUJU.TaniKouki, TSlip.KVol), TSect.CaleN, true);
                                Edaban = Calendar.Large(Edaban, AppGlobals.TodayPoint);
                                TSlip.PDate = Calendar.GetDate(Edaban);

                                TSlip.ODate = TSlip.NDate;
                                TSlip.Vendor = BNFUJU.Vendor;
                                // With no vendor on the item, the section code is used as the
                                // vendor.
                                if (TextExtensions.isNull(TSlip.Vendor)) TSlip.Vendor = TSlip.Bumo;

                                TSlip.YDate = AppGlobals.Today19S;

                                TSlip.DTime = BNFUJU.DTime;
                                TSlip.STime = BNFUJU.STime;
                                TSlip.Rate = BNFUJU.Rate;

                                //マーク印刷されたときから差出になるオプション追加 UPDATE 2.1 H21.1.21 
                                if (config.MakePullDataAsPrinted)
                                {
                                    // With this option on, the slip is saved as already issued:
                                    // the full quantity is set as WVol, both issue dates are
                                    // today, and PSumi is 'P'.
                                    TSlip.WVol = TSlip.KVol;
                                    TSlip.DDate = AppGlobals.Today19S;
                                    TSlip.FstDDate = AppGlobals.Today19S;
                                    TSlip.PSumi = "P";
                                }

                                TSlip.Opt = MainData.Opt;
                                TSlip.JCode = BNFUJU.JCode;
                                TSlip.KoutHiki = BNFUJU.KoutHiki;
                                TSlip.VCode = TPrts.KCode;
                                //未信号作成

                                if (BLJBAU.FindOneZaikHokan(TPrts.KCode, ref StrHozonKo, 9)) //在庫と同じ保管棚がある場合はセットする
                                    TSlip.Hokan = StrHozonKo;
                                else
                                    TSlip.Hokan = BNFUJU.Hokan;


                                TSlip.Note = Calendar.CutStr(BNFUJU.Note + BNFUJU.Note, 255);


                                TSlip.Dengon = dDengon; //テーブル定義の変更 & 処理済みでの伝票機能

                                // AutoApprove gets the grade looked up for the slip's vendor and
                                // can change TSlip through ref before it is inserted.
                                if (!Torikesi)
                                    AutoApprove(Db.GetGku(TSlip.Vendor, true), 0, TSlip, ref TSlip, ref autoApproved, true);
                            }

                            // Cancelling deletes every slip for the order and code whose IDATE is
                            // null. This happens whatever KVol came to, and it is not limited to
                            // the current branch number.
                            if (Torikesi)
                                Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where PORDER=" +
                                          Db.QuoteValue(TSlip.POrder) + " and CODE=" + Db.QuoteValue(TSlip.Code) +
                                          " and " + Db.IsNull("IDATE", false)); //取消では作成されたものだけ削除 2012.9.3
                            else if (TSlip.KVol > 0) BQJMTU.Insert(TSlip);







                            //製造指示書からの自動ｵｰﾀﾞ･差出

                            if (TSlip.KVol > 0 && TextExtensions.isNotNull(TSlip.JCode))
                            {
                                // MakeKoutFromXKOUT takes loginno by ref, so a fresh empty value
                                // is supplied for each part.
                                string loginno="";

                                // A work-order code on a slip with a positive quantity also
                                // produces process slips from it. This runs even when cancelling,
                                // because that path computes KVol as well.
                                MakeKoutFromXKOUT(ref TSlip, ref loginno, TMentHost.Yes);
                            }
                        } while (partsSearcher.NextPrts(0, out TPrts, out rate, 4, 0));
                    }
                }
                finally
                {
                    // Runs on every exit, including both early returns, and ends with Err.Return.
                    AppStartup.Counter.Stop();
                    BQJMTU.Free();
                    BQLJIU.Free();
                    BLJBAU.Free();
                    BNFUJU.Free();
                    BUDFTU.Free();

                    AppStartup.Err.Return();
                }
            }
        }


        /// <summary>
        /// 指定日以前のデータを削除（関連削除も行う、存在しないデータをチェック）
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="DelMikan"></param>
        /// <param name="DelSeiban"></param>
        public void DeletePastDataRenzoku(string StartDay, bool DelMikan = false, bool DelSeiban = false)
        {
            // sel ends up holding the query that picks the (PORDER, PEDA) pairs to purge; only
            // those two columns of each row are used.
            var sel = "";
            string strSqlDefSeiban = "";
            string StrRireki = "";

            // Unless DelSeiban is set, rows with DOSEIBAN outside 0 and 1 are never selected.
            if (!DelSeiban) strSqlDefSeiban = " and DOSEIBAN in(0,1) ";

            if (DelMikan) //未完は単独削除 親なし子だけ、自分を削除
            {
                // The unfinished-work mode picks KBAN=0 actual rows in two cases. One is a slip of
                // the same pair due by StartDay with no allocation due later. The other is an
                // actual of the same pair in ExceptKubu that finished by StartDay.
                sel =
                    "select * from " + AppStartup.SActTbl +
                    " where "
                    + "((Exists(Select * from " + AppStartup.SlipTbl +
                    " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)and(" + AppStartup.SlipTbl + ".NDATE<=" + Db.QuoteValue(StartDay) + ")and(" + AppStartup.SlipTbl + ".KBAN=0)) and not Exists(select * from " + AppStartup.HikiTbl + " "
                    + "where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))) or (Exists(Select * from " + AppStartup.SActTbl + " a  "
                    + "where (" + AppStartup.SActTbl + ".PORDER=a.PORDER)and(" + AppStartup.SActTbl + ".PEDA=a.PEDA)and(a.AKUBU in (" + AppGlobals.ExceptKubu + "))and " + Db.IsNotNull("FDATE", false) + " and(a.FDATE<=" + Db.QuoteValue(StartDay) +
                    ")and(a.KBAN=0))))" + strSqlDefSeiban + " and(KBAN=0)";
            }
            else
            {
                // With the history option on, slips are held back when a KBAN=0 actual of the same
                // pair has DORIREKIKO=1 and JITU0 greater than TUVOL in the allocation kinds.
                if (AppStartup.Opt.Rireki) //[2007/3/28]
                {
                    StrRireki = " and not Exists(select * from " + AppStartup.SActTbl +
                                " where " + AppStartup.SActTbl + ".DORIREKIKO=1 and " + AppStartup.SlipTbl + ".PORDER=" +
                                AppStartup.SActTbl + ".PORDER" + " and " + AppStartup.SlipTbl +
                                ".PEDA=" + AppStartup.SActTbl + ".PEDA and JITU0>TUVOL and AKUBU in (" +
                                AppGlobals.HikiateTaishouKubuSet + ") and " + AppStartup.SActTbl + ".KBAN=0) ";
                }


                // The normal mode picks KBAN=0 slips due by StartDay and fully completed
                // (KVOL=TJITU). The pair must also have no actual still open or finishing after
                // StartDay, no allocation owed or due later, and no open allocation actual.
                sel =
                    "select * from " + AppStartup.SlipTbl +
                    " where not Exists(Select * from " + AppStartup.SActTbl +
                    " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)and(" + AppStartup.SActTbl + ".KBAN=0)and(" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + "or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")))"
                    + " and not Exists(select * from " + AppStartup.HikiTbl + " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and((" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)or(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")))"
                    + " and not Exists(Select * from " + AppStartup.HActTbl + " "
                    + "where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)and(" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + "or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")))"
                    + strSqlDefSeiban + StrRireki + " and(NDATE<=" + Db.QuoteValue(StartDay) + ")and(KVOL=TJITU)and(KBAN=0)";
            }

            string POrder;
            int PEda;
            // An empty result leaves the loop unrun, so nothing is deleted.
            DataRowEditor SQL = new DataRowEditor(); //未完報告書空・完了時処理


            // Each selected pair is purged in full before the cursor moves on.
            if (SQL.GetSQL(sel))
            {
                do
                {
                    POrder = SQL.POrder;
                    PEda = SQL.ProcessBranch;
                    DeletePastDataPOrerPEda(StartDay, POrder, PEda, DelMikan, DelSeiban); //POrderﾍﾟｱの削除
                } while (SQL.Next()); //過去データ削除
            }
        }

        /// <summary>
        /// POrderを指定して削除
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="dPOrder"></param>
        /// <param name="dPEda"></param>
        /// <param name="DelMikan"></param>
        /// <param name="DelSeiban"></param>
        public void DeletePastDataPOrerPEda(string StartDay, string dPOrder, int dPEda, bool DelMikan = false, bool DelSeiban = false)
        {
            // The KBAN<>0 pass runs first, while the KBAN=0 rows that its subqueries test are
            // still in the table.
            DeletePastDataSlipSAct(StartDay, false, DelMikan, DelSeiban, dPOrder, dPEda);
            DeletePastDataSlipSAct(StartDay, true, DelMikan, DelSeiban, dPOrder, dPEda);
            // Allocation data and pick data are cleared after both slip passes, using the same day
            // and flags.
            DeletePastDataHikiHAct(StartDay, DelMikan, DelSeiban, dPOrder, dPEda);
            DeletePastDataPickPAct(StartDay, DelMikan, DelSeiban, dPOrder, dPEda);
        }

        /// <summary>
        /// OT POR指定して削除
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="KBan0Mode"></param>
        /// <param name="DelMikan"></param>
        /// <param name="DelSeiban"></param>
        /// <param name="dPOrder"></param>
        /// <param name="dPEda"></param>
        public void DeletePastDataSlipSAct(string StartDay, bool KBan0Mode, bool DelMikan = false, bool DelSeiban = false, string dPOrder = "", int dPEda = 0)
        {
            string sub11 = "", sub0 = "", StrSdSeiban = "", StrRireki = "", Edaban, StrPorder = "", StrSActPorder = "";

            // The KBAN<>0 pass runs only when the Koutei option is on; the KBAN=0 pass always
            // runs.
            if (!AppStartup.Opt.Koutei && !KBan0Mode) return;

            //KBan0Mode = True=OTの削除  False=ORの削除


            if (string.Compare(StartDay, Calendar.SetYMD19S(AppGlobals.TodayS)) >= 0)
            {
                // StartDay must compare lower than today's date in the same text form, so a
                // cut-off of today or later only raises the error. The compare orders dates
                // correctly only when both strings share that fixed-width layout.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(1325)); //当日以前の日付のみ削除可
                return;
            }


            // With an empty order number no pair filter is added, and the deletes below cover
            // every qualifying order.
            if (TextExtensions.isNotNull(dPOrder))
            {
                StrPorder = " and (" + AppStartup.SlipTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.SlipTbl +
                            ".PEDA=" + dPEda + ")";
                StrSActPorder = " and (" + AppStartup.SActTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.SActTbl +
                                ".PEDA=" + dPEda + ")";
            }


            if (KBan0Mode) //工程品
            {
                // Edaban holds a SQL comparison fragment for KBAN here, and it is appended after
                // each KBAN column name.
                Edaban = "=0";
                if (!DelSeiban) StrSdSeiban = " and DOSEIBAN in(0,1) "; //工程品は製番1.2は削除しない
            }
            else //製番品
            {
                // For KBAN<>0 rows, sub11 (for the slip table) and sub0 (for the actual table)
                // stop deletion while the pair's KBAN=0 slip or actual is still open.
                Edaban = "<>0";
                if (!DelMikan) //製番品  '手配済みのかけている製番品も未完として削除したいときの処理

                    //製番1.2は親製造指示書が残っている場合は削除しない
                    //製番1.2は削除しない場合も親製造指示書のみ削除されたらもれなく削除する
                {
                    // The DOSEIBAN 2 or 4 term is placed inside the blocking subqueries as an OR.
                    // As a result, any KBAN=0 slip or actual of the pair with those values keeps
                    // its KBAN<>0 rows.
                    if (!DelSeiban) StrSdSeiban = "or DOSEIBAN in(2,4) ";
                    sub11 = " and not Exists(select * from " + AppStartup.SlipTbl + " s where (" + AppStartup.SlipTbl + ".PORDER=s.PORDER)and(" + AppStartup.SlipTbl + ".PEDA=s.PEDA)and(s.KBAN=0)and((s.NDATE>" + Db.QuoteValue(StartDay) + ")or(s.KVOL>s.TJITU)" + StrSdSeiban + ")) and not Exists(Select * from " + AppStartup.SActTbl + " a where (" + AppStartup.SlipTbl + ".PORDER=a.PORDER)and(" + AppStartup.SlipTbl + ".PEDA=a.PEDA)and(a.KBAN=0)and(" + Db.IsNull("a.FDATE", false) + "or(a.FDATE>" + Db.QuoteValue(StartDay) + ")" + StrSdSeiban + "))";
                    sub0 = " and not Exists(select * from " + AppStartup.SlipTbl + " s where (" + AppStartup.SActTbl + ".PORDER=s.PORDER)and(" + AppStartup.SActTbl + ".PEDA=s.PEDA)and(s.KBAN=0)and((s.NDATE>" + Db.QuoteValue(StartDay) + ")or(s.KVOL>s.TJITU)" + StrSdSeiban + ")) and not Exists(Select * from " + AppStartup.SActTbl + " a where (" + AppStartup.SActTbl + ".PORDER=a.PORDER)and(" + AppStartup.SActTbl + ".PEDA=a.PEDA)and(a.KBAN=0)and(" + Db.IsNull("a.FDATE", false) + "or(a.FDATE>" + Db.QuoteValue(StartDay) + ")" + StrSdSeiban + "))";
                    // Cleared so the DOSEIBAN term appears only inside sub11 and sub0, not in the
                    // outer WHERE.
                    StrSdSeiban = "";
                }
                else
                {
                    // Here the blocking subqueries check only a later NDATE or the DOSEIBAN term;
                    // remaining quantity and open actuals are not tested.
                    if (!DelSeiban) StrSdSeiban = "or DOSEIBAN in(2,4) ";
                    sub11 = " and not Exists(select * from " + AppStartup.SlipTbl + " s where (" + AppStartup.SlipTbl + ".PORDER=s.PORDER)and(" + AppStartup.SlipTbl + ".PEDA=s.PEDA)and(s.KBAN=0)and((s.NDATE>" + Db.QuoteValue(StartDay) + ")" + StrSdSeiban + "))";
                    sub0 = " and not Exists(select * from " + AppStartup.SlipTbl + " s where (" + AppStartup.SActTbl + ".PORDER=s.PORDER)and(" + AppStartup.SActTbl + ".PEDA=s.PEDA)and(s.KBAN=0)and((s.NDATE>" + Db.QuoteValue(StartDay) + ")" + StrSdSeiban + "))";
                    StrSdSeiban = "";
                }
            }


            if (DelMikan) //未完は単独削除 親なし子だけ、自分を削除
            {
                // Actuals are deleted before slips because their condition tests for a slip of the
                // same pair due by StartDay, and that test would fail once the slips were gone.
                Db.ExeSQL("delete from " + AppStartup.SActTbl + " where ((Exists(Select * from " + AppStartup.SlipTbl + " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)and(" + AppStartup.SlipTbl + ".NDATE<=" + Db.QuoteValue(StartDay) + ")and(" + AppStartup.SlipTbl + ".KBAN" + Edaban + ")) and not Exists(select * from " + AppStartup.HikiTbl + " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))" + sub0 + ") or (Exists(Select * from " + AppStartup.SActTbl + " a where (" + AppStartup.SActTbl + ".PORDER=a.PORDER)and(" + AppStartup.SActTbl + ".PEDA=a.PEDA)and(a.AKUBU in (" + AppGlobals.ExceptKubu + "))and " + Db.IsNotNull("FDATE", false) + " and(a.FDATE<=" + Db.QuoteValue(StartDay) + ")" + "and(a.KBAN" + Edaban + "))))" + StrSdSeiban + " and(KBAN" + Edaban + ")" + StrSActPorder);
                // A slip is deleted when no slip of its pair with the same KBAN class is due after
                // StartDay and no allocation of the pair is due after it; sub11 and the pair
                // filter narrow this further.
                Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where not Exists(Select * from " + AppStartup.SlipTbl + " t where (" + AppStartup.SlipTbl + ".PORDER=t.PORDER)and(" + AppStartup.SlipTbl + ".PEDA=t.PEDA)and(t.NDATE>" + Db.QuoteValue(StartDay) + ")and(t.KBAN" + Edaban + ")) and not Exists(select * from " + AppStartup.HikiTbl + " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))" + sub11 + StrSdSeiban + " and(KBAN" + Edaban + ")" + StrPorder);
            }
            else
            {
                //DORIREKIKO=1 の場合はJITU0>TUVOLの場合は削除を行わない
                if (AppStartup.Opt.Rireki)
                {
                    // Same history hold as in the selection query, limited here to actuals of the
                    // same KBAN class.
                    StrRireki = " and not Exists(select * from " + AppStartup.SActTbl +
                                " where " + AppStartup.SActTbl + ".DORIREKIKO=1 and " + AppStartup.SlipTbl + ".PORDER=" +
                                AppStartup.SActTbl + ".PORDER" + " and " + AppStartup.SlipTbl +
                                ".PEDA=" + AppStartup.SActTbl + ".PEDA and JITU0>TUVOL and AKUBU in (" +
                                AppGlobals.HikiateTaishouKubuSet + ") and " + AppStartup.SActTbl + ".KBAN" + Edaban + ") ";
                }


                // Completed slips due by StartDay go only when the pair has no open actual, no
                // owed or later allocation, no open allocation actual, and no pick actual
                // finishing after StartDay for one of its allocation lines.
                Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where not Exists(Select * from " + AppStartup.SActTbl + " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)and(" + AppStartup.SActTbl + ".KBAN" + Edaban + ")and(" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + "or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")))" + " and not Exists(select * from " + AppStartup.HikiTbl + " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and((" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)or(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")))" + " and not Exists(Select * from " + AppStartup.HActTbl + " where (" + AppStartup.SlipTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)and(" + AppStartup.SlipTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)and(" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + "or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")))" + " and not Exists(select * from " + AppStartup.PActTbl + " p," + AppStartup.HikiTbl + " h  where (" + AppStartup.SlipTbl + ".PORDER=p.PORDER"
                          + " and " + AppStartup.SlipTbl + ".PEDA=p.PEDA and p.PORDER=h.PORDER and p.PEDA=h.PEDA and h.HID=p.HID and h.CODE=p.CODE)and(p.FDATE>" + Db.QuoteValue(StartDay) + "))" + sub11 + StrSdSeiban + StrRireki + " and(NDATE<=" + Db.QuoteValue(StartDay) + ")and(KVOL=TJITU)and(KBAN" + Edaban + ")" + StrPorder);


                //STRACTから消すとき正常に引き当てされている場合は削除しない。 Order -> Hiki relation

                if (AppStartup.Opt.Rireki)
                {
                    // Rewritten to test the actual row's own columns, because the next delete
                    // works on the actual table directly.
                    StrRireki = " and not (DORIREKIKO=1 and JITU0>TUVOL and AKUBU in (" + AppGlobals.HikiateTaishouKubuSet +
                                "))";
                }


                // Runs after the slip delete. Actuals finished by StartDay are removed only when
                // no slip, actual, allocation, allocation actual or pick actual of the pair is
                // still open or dated after StartDay.
                Db.ExeSQL("delete from " + AppStartup.SActTbl + " where not Exists(Select * from " + AppStartup.SlipTbl + " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)and(" + AppStartup.SlipTbl + ".KBAN" + Edaban + ")and((" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")or(" + AppStartup.SlipTbl + ".KVOL>" + AppStartup.SlipTbl + ".TJITU)))" + " and not Exists(select * from " + AppStartup.SActTbl + " dum  where (" + AppStartup.SActTbl + ".PORDER=dum.PORDER)and(" + AppStartup.SActTbl + ".PEDA=dum.PEDA)and(dum.KBAN" + Edaban + ")and(" + Db.IsNull("dum.FDATE", false) + "or(dum.FDATE>" + Db.QuoteValue(StartDay) + ")))" + " and not Exists(select * from " + AppStartup.HikiTbl + " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)and((" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")or(" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)))" + " and not Exists(Select * from " + AppStartup.HActTbl + " where (" + AppStartup.SActTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)and(" + AppStartup.SActTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)and(" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + "or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")))" + " and not Exists(select * from " + AppStartup.PActTbl + " p," + AppStartup.HikiTbl + " h  where (" + AppStartup.SActTbl + ".PORDER=p.PORDER"
                          + " and " + AppStartup.SActTbl + ".PEDA=p.PEDA and p.PORDER=h.PORDER and p.PEDA=h.PEDA and h.HID=p.HID and h.CODE=p.CODE)and(p.FDATE>" + Db.QuoteValue(StartDay) + "))" + sub0 + StrSdSeiban + StrRireki + " and " + Db.IsNotNull("FDATE", false) + " and(FDATE<=" + Db.QuoteValue(StartDay) + ")and(KBAN" + Edaban + ")" + StrSActPorder);
            }
        }
    }
}
