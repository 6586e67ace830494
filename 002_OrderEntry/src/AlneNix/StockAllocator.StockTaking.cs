/*
 * Posts stocktake quantities into stock rows and builds the records that carry those quantities.
 * PActZaikMent_New takes a signed quantity off the ZAIK row for Rc.Moto and, unless Kubu is HC or
 * ZC, adds it to the row for Rc.Hokan. To do this it moves the shared UAct_ZaikData and
 * UAct_ZOldData between the two rows with FindZaik and posts each row before moving on.
 * ZaikTanaHanei builds a Q record with MakeTanaoroshiSaSAct and posts it through ZaikMentTana. The
 * lot path does the same with MakeTanaoroshiSaSActLot, which can create a slip through
 * MakeSlipForSeibanAKubuQ and MentSeikForSeibanAKubuQ; DeleteSlipForSeibanAKubuQ reverses such a
 * slip. Dates before TogetuStartDate are handled as an earlier period, and CheckFlg 1 only checks
 * while 0 and 2 also write.
 */
using System;
using System.Management;
using System.Timers;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    public partial class StockAllocator
    {
        #region 棚卸処理(棚卸修正用)
        /// <summary>
        /// 実棚画面または品目登録画面に入力された棚卸情報を在庫に反映する
        /// </summary>
        /// <param name="Rc">入力された実棚内容</param>
        /// <param name="sw">1=現在数の加算/-1=現在数の減算</param>
        public bool PActZaikMent_New(TPActRc Rc ,int sw,bool NeedBelowZeroChk,TDMode DMode)
        {
            // zKDis mirrors zDis and is passed as the last argument of every quantity put, even
            // where the middle quantity is forced to zero for earlier-period dates. zHeikin
            // carries the Moto row's ASumPrice over to the Hokan side.
            decimal  zDis,zKDis,zHDis, zStKingaku,zHeikin;
            TSActRc ZZsActRc;

            AppStartup.Log.Write(2,MessageTranslator.TransMsg(17533),true);                                                 /* Tt_PActZaikMent_New */

            bool OpenZOld = false;
            bool PutOk;

            // zDis is the signed change. With Jitu0 = 5, sw = 1 takes 5 off the Moto row's ZAIK
            // and adds 5 to the Hokan row's, while sw = -1 does the reverse.
            zDis   = sw * Rc.Jitu0;
            ZZsActRc = new TSActRc();

            zKDis=zDis;

            // FindZaik positions the shared UAct_ZaikData on the Moto row, and every put until the
            // next FindZaik writes to that row; a missing row ends the method through Err.Exit.
            if ( UAct_ZaikData.FindZaik(Rc.Code,Rc.Moto, 9 ) )
            {
                // FDate and TogetuStartDate are compared as strings, so both must use the same
                // sortable format. A date that sorts before the start belongs to an earlier period
                // and needs the ZOld row for the period key returned by GetZengetu.
                if ( string.Compare(Rc.FDate,Settings.TogetuStartDate)<0 ) {
                    string zY4MM=AppStartup.LedgerDb.GetZengetu("",false);

                    OpenZOld =UAct_ZOldData.FindZOld(zY4MM,Rc.Code,Rc.Moto,9);
                    // When no ZOld row exists and SokoAutoAddNouba is set, a row keyed by period,
                    // Code and Moto is inserted with GENKA set to the item's main Bumo. This
                    // happens only in TextReadWrite mode or after the user confirms the dialog;
                    // declining goes to CancelProc.
                    if (!OpenZOld && Settings.SokoAutoAddNouba) {
                        if (AppGlobals.TextReadWrite || Util.MsgDlg(MessageTranslator.TransMsg(42926)+"\r\n"+MessageTranslator.TransMsg(1612)+Rc.Code+MessageTranslator.TransMsg(11)+Rc.Moto)) {
                            Sql.ExeSQL_for_InsertWithUserSql("Insert into "+AppStartup.ZOldTbl+"(Y4MMDD,CODE,HOKAN,GENKA"+Sql.DateUserStr(false)+") values ("
                                                            +Sql.QuoteValue(zY4MM)+","
                                                            +Sql.QuoteValue(Rc.Code)+","
                                                            +Sql.QuoteValue(Rc.Moto)+","
                                                            +Sql.QuoteValue(Sql.GetMainBumo(Rc.Code))
                                                            +Sql.DateUserVal(false)+")",true);
                            Util.MsgIkkatu(null,AppGlobals.TextReadWrite,MessageTranslator.TransMsg(42927)+Rc.Code+":"+Rc.Moto);
                            // Reading the row again positions UAct_ZOldData on the new row, and
                            // OpenZOld then decides whether that record is posted later.
                            OpenZOld =UAct_ZOldData.FindZOld(zY4MM,Rc.Code,Rc.Moto,9);
                        } else {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                        }
                    }
                    // Reached both when auto-add is off and when the insert did not yield a
                    // readable row.
                    if (!OpenZOld)  {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(35903)+"\r\n"+MessageTranslator.TransMsg(35904)+"\r\n\r\n"+MessageTranslator.TransMsg(35905)+zY4MM
                                    +"  "+MessageTranslator.TransMsg(1612)+Rc.Code+"  "+MessageTranslator.TransMsg(6235)+Rc.Moto);
                    }

                }

                // TMOOUT receives zDis as its quantity only for current-period dates; for earlier
                // dates the quantity argument is 0, while zKDis is still passed.
                if ( string.Compare(Rc.FDate,Settings.TogetuStartDate)>=0) {
                    Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,ref Rc.Moto , "TMOOUT", zDis , Rc.Rev, Rc.FDate, zKDis );
                } else {
                    Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code, ref Rc.Moto, "TMOOUT", 0, Rc.Rev, Rc.FDate, zKDis);
                }
                // With SokoHanei on, the out quantity is also added to SOUSUUOUT. For JituTankaH 0
                // to 3 the out amount is ATumiPrice × zDis, so 120 × 5 puts 600 into
                // SOUOUTKINGAKU.
                if ( Settings.SokoHanei ) {
                    Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData,Rc.Code,ref Rc.Moto,"SOUSUUOUT",zDis,Rc.Rev,Rc.FDate,zKDis);
                    if (TextExtensions.In(Settings.JituTankaH, 0, 1, 2, 3)) {
                        zStKingaku  = UAct_ZaikData.ATumiPrice* zDis;
                        Sql.PutZaikKingaku_New(ref UAct_ZaikData, ref UAct_ZOldData,Rc.Code,Rc.Moto,"SOUOUTKINGAKU",zStKingaku,zStKingaku,Rc.FDate);
                    }
                }
                // The Moto row's ZAIK gets the negated change; PutOk is used only in the log line.
                PutOk = Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,ref Rc.Moto , "ZAIK" , (-zDis) , Rc.Rev, Rc.FDate, (-zKDis));
                AppStartup.Log.Write(2,MessageTranslator.TransMsg(17534)+Rc.Code+MessageTranslator.TransMsg(17535)+Rc.Moto+MessageTranslator.TransMsg(17536)+Util.ConvS((-zDis),false)
                                +MessageTranslator.TransMsg(17537)+Util.XBool(PutOk),true);

                // Saigo only moves forward: it becomes FDate only when FDate sorts after the
                // stored value, so an older correction never pulls it back.
                if ( string.Compare(UAct_ZaikData.Saigo,Rc.FDate)<0 ) {
                    UAct_ZaikData.Saigo = Rc.FDate;
                }
                // ASumPrice has to be read here, while UAct_ZaikData still holds the Moto row. The
                // FindZaik on the Hokan side repositions the record, and the Hokan amounts are
                // valued at this figure.
                zHeikin = UAct_ZaikData.ASumPrice;
                // Both records are posted before the next FindZaik so the Moto changes are written
                // before the shared records move to another row. ZOld is posted only when it was
                // opened for an earlier-period date.
                UAct_ZaikData.Post( true, false, true);  /* 作成日09/11/02 追加 */
                if (OpenZOld) { UAct_ZOldData.Post( true, false, true); }             /* 作成日09/11/02 追加 */

            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31587)+Rc.Code+"/"+Rc.Moto);
                return false;
            }

            // For Kubu HC or ZC only the Moto side is adjusted, and no matching increase is made
            // on any row.
            if ( TextExtensions.NotIn(Rc.Kubu,"HC","ZC") )
            {
                // The Hokan row gets the same earlier-period ZOld handling as the Moto row, now
                // keyed by Rc.Hokan.
                if ( UAct_ZaikData.FindZaik(Rc.Code,Rc.Hokan, 9 ) )
                {
                    if ( string.Compare(Rc.FDate,Settings.TogetuStartDate)< 0 )
                    {
                        string zY4MM=AppStartup.LedgerDb.GetZengetu("",false);

                        OpenZOld =UAct_ZOldData.FindZOld(zY4MM,Rc.Code,Rc.Hokan,9);
                        if (!OpenZOld && Settings.SokoAutoAddNouba)
                        {
                            if (AppGlobals.TextReadWrite ||  Util.MsgDlg(MessageTranslator.TransMsg(42928)+"\r\n"+MessageTranslator.TransMsg(1612)+Rc.Code+MessageTranslator.TransMsg(11)+Rc.Hokan) )
                            {
                                Sql.ExeSQL_for_InsertWithUserSql("Insert into "+AppStartup.ZOldTbl+"(Y4MMDD,CODE,HOKAN,GENKA"+Sql.DateUserStr(false)+") values ("
                                                                +Sql.QuoteValue(zY4MM)+","
                                                                +Sql.QuoteValue(Rc.Code)+","
                                                                +Sql.QuoteValue(Rc.Hokan)+","
                                                                +Sql.QuoteValue(Sql.GetMainBumo(Rc.Code))
                                                                +Sql.DateUserVal(false)+")",true);
                                Util.MsgIkkatu(null,AppGlobals.TextReadWrite,MessageTranslator.TransMsg(42929)+Rc.Code+":"+Rc.Hokan);
                                OpenZOld =UAct_ZOldData.FindZOld(zY4MM,Rc.Code,Rc.Hokan,9);
                            }else{
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                            }
                        }
                        if (!OpenZOld)  {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35903)+"\r\n"+MessageTranslator.TransMsg(35904)+"\r\n\r\n"+MessageTranslator.TransMsg(35905)+zY4MM
                                    +"  "+MessageTranslator.TransMsg(1612)+Rc.Code+"  "+MessageTranslator.TransMsg(6235)+Rc.Hokan);
                        }
                    }

                    // The amount and unit-cost update runs before the ZAIK put further down. That
                    // way StockQuantity2 still holds the pre-update quantity that
                    // CalcZaikTankaMent_New receives.
                    if ( Settings.SokoHanei&&TextExtensions.In(Settings.JituTankaH,0,1,2,3) )
                    {
                        zHDis=zDis;
                        // SOUKINGAKU is valued at the Moto row's average price zHeikin, while
                        // SOUTUMIKINGAKU below is valued at Rc.HPrice.
                        zStKingaku=zHeikin* zDis;
                        Sql.PutZaikKingaku_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,Rc.Hokan ,"SOUKINGAKU" , zStKingaku, zStKingaku, Rc.FDate );
                        zStKingaku=Rc.HPrice* zDis;
                        Sql.PutZaikKingaku_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,Rc.Hokan,"SOUTUMIKINGAKU",zStKingaku,zStKingaku, Rc.FDate);

                        // ZZsActRc is a scratch record that carries Code, Hokan, the date, the
                        // Moto average price and its amount (zHeikin × zDis) into the unit-cost
                        // update.
                        ZZsActRc.Clear();
                        ZZsActRc.Code        = Rc.Code;
                        ZZsActRc.Hokan       = Rc.Hokan;
                        ZZsActRc.FDate       = Rc.FDate;
                        ZZsActRc.APrice      = zHeikin;
                        ZZsActRc.KounyuuGaku = zHeikin* zDis;

                        // zSaHenka is the value gap between the two prices. With HPrice 130,
                        // zHeikin 120 and zDis 5 it is (130 − 120) × 5 = 50.
                        decimal zSaHenka = (Rc.HPrice-zHeikin)* zDis;
                        CalcZaikTankaMent_New(
                                                    ref UAct_ZaikData,
                                                    ref UAct_ZOldData,
                                                    ZZsActRc,
                                                    false,
                                                    true,              //取消時フラグ
                                                    Settings.TumiageHanei,   //積上反映フラグ
                                                    UAct_ZaikData.StockQuantity2,//最新在庫数（更新前）
                                                    zDis,             //増減数
                                                    zHDis,             //受払在庫数（−修正）
                                                    0,
                                                    zSaHenka,
                                                    sw,
                                                    DMode);
                    }

                    // TMOIN uses the same period split as TMOOUT.
                    if ( string.Compare(Rc.FDate,Settings.TogetuStartDate)>=0)
                    {
                        Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,ref Rc.Hokan , "TMOIN", zDis, Rc.Rev, Rc.FDate, zKDis);
                    }
                    else
                    {
                        Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,ref Rc.Hokan , "TMOIN" , 0, Rc.Rev, Rc.FDate,  zKDis);
                    }

                    PutOk = Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData, Rc.Code,ref Rc.Hokan , "ZAIK" , zDis, Rc.Rev, Rc.FDate, zKDis);

                    // This reads StockQuantity2 of the Hokan row after the ZAIK put. It applies
                    // only when both NoInputZaikBelow0 and NeedBelowZeroChk are set, and it stops
                    // through Err.Exit.
                    if ( Settings.NoInputZaikBelow0 && NeedBelowZeroChk && UAct_ZaikData.StockQuantity2<0 ) {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(25391)+"\r\n"+MessageTranslator.TransMsg(25392)+Rc.Code+"/"+Rc.Hokan);
                        return false;
                    }

                    // This only shows a message; processing continues with a negative quantity.
                    if ( Settings.DoPickMsgMinusZaik && UAct_ZaikData.StockQuantity2<0 && NeedBelowZeroChk) {
                        Util.MsgIkkatu(null,AppGlobals.TextReadWrite,MessageTranslator.TransMsg(31593)+Rc.Code+"/"+Rc.Hokan);
                    }

                    AppStartup.Log.Write(2,MessageTranslator.TransMsg(17538)+Rc.Code+MessageTranslator.TransMsg(17539)+Rc.Hokan+MessageTranslator.TransMsg(17536)+Util.ConvS(zDis,false)
                                    +MessageTranslator.TransMsg(17537)+Util.XBool(PutOk),true);

                    if ( Settings.SokoHanei ) {
                        Sql.PutZaikVolPlus_New(ref UAct_ZaikData, ref UAct_ZOldData,Rc.Code,ref Rc.Hokan,"SOUSUUIN",zDis,Rc.Rev,Rc.FDate,zKDis);
                    }

                    // FinalInDate, like Saigo, only moves forward.
                    if ( string.Compare(UAct_ZaikData.FinalInDate,Rc.FDate)<0 ) {
                        UAct_ZaikData.FinalInDate = Rc.FDate;
                    }

                    UAct_ZaikData.Post(true,false,true);           /* 作成日09/11/02 追加 */
                    if (OpenZOld) { UAct_ZOldData.Post( true, false, true); }      /* 作成日09/11/02 追加 */

                }else{
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(31587)+Rc.Code+"/"+Rc.Hokan);
                    return false;
                }
            }
            // The Moto row is read again after all posts so its final StockQuantity2 can be
            // checked. Unlike on the Hokan side, the warning here does not depend on
            // NeedBelowZeroChk.
            if ( UAct_ZaikData.FindZaik(Rc.Code,Rc.Moto, 9 ) )
            {
                if ( Settings.NoInputZaikBelow0 && NeedBelowZeroChk && UAct_ZaikData.StockQuantity2<0 ) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(25391)+"\r\n"+MessageTranslator.TransMsg(25392)+Rc.Code+"/"+Rc.Moto);
                    return false;
                }

                if ( Settings.DoPickMsgMinusZaik && UAct_ZaikData.StockQuantity2<0 ) {
                    Util.MsgIkkatu(null,AppGlobals.TextReadWrite,MessageTranslator.TransMsg(31593)+Rc.Code+"/"+Rc.Moto);
                }
            }
            // Reaching this point always reports true; the failing branches above leave through
            // Err.Exit or CancelProc.
            bool result=true;
            AppStartup.Err.Return();

            return result;
        }
        #endregion

        /// <summary>
        /// Posts one stocktake record into ZAIK and TMOIN through the non-_New PutZaikVolPlus. The
        /// StockEntity only confirms that the Code/Hokan row exists, and the finally frees it on
        /// every path, including the early returns.
        /// </summary>
        public void ZaikMentTana(TSActRc MRc, ProgressStatusStrip Footer, bool IkkatuMode)
        {
            decimal zDis,zKDis,zHDis,zZDis;

            // GtKubu is derived from AKubu and AKubu2; only the value "Q" gets posted.
            string GtKubu=Util.GetAKubu(MRc.AKubu,MRc.AKubu2);

            StockEntity ZaikData = new StockEntity();

            try
            {
                if ( !ZaikData.FindZaik(MRc.Code,MRc.Hokan, 9)) {
                    Util.MsgIkkatu(Footer,IkkatuMode,MessageTranslator.TransMsg(31587)+MRc.Code+"/"+MRc.Hokan);
                    return;
                }

                zDis=MRc.Jitu0;
                // Period split: a current-period date gives TMOIN zDis as its quantity and 0 as
                // its last argument, and an earlier date reverses that. With Jitu0 = 3 that is
                // TMOIN(3, 0) or TMOIN(0, 3), while ZAIK gets 3 in both positions either way.
                if (string.Compare(MRc.FDate,Settings.TogetuStartDate)>=0 ) {
                    zKDis  = zDis;
                    zHDis  = 0.0M;
                    zZDis  = zDis;
                } else {
                    zHDis  = zDis;
                    zZDis  = zDis;
                    zKDis  = 0.0M;
                }

                // The existence check and its message come before this kind test, so a missing row
                // is reported even for a record that would not be posted.
                if (GtKubu!="Q") { return; }

                Sql.PutZaikVolPlus(0,MRc.Code,ref MRc.Hokan,"ZAIK",zDis,"",MRc.FDate,zZDis);
                Sql.PutZaikVolPlus(0,MRc.Code,ref MRc.Hokan,"TMOIN",zKDis,"",MRc.FDate,zHDis);
            }
            finally
            {
                ZaikData.Free();
            }
        }

        #region 棚ロット入力
        /// <summary>
        /// Runs the same steps as ZaikMentTana, line for line, for records coming from lot entry.
        /// </summary>
        public void ZaikMentTanaLot(TSActRc MRc, ProgressStatusStrip Footer, bool IkkatuMode)
        {
            decimal zDis,zKDis,zHDis,zZDis;

            string GtKubu = Util.GetAKubu(MRc.AKubu,MRc.AKubu2);

            StockEntity ZaikData = new StockEntity();
            try
            {
                if ( !ZaikData.FindZaik(MRc.Code,MRc.Hokan, 9)) {
                    Util.MsgIkkatu(Footer,IkkatuMode,MessageTranslator.TransMsg(31587)+MRc.Code+"/"+MRc.Hokan);
                    return;
                }

                zDis=MRc.Jitu0;
                if (string.Compare(MRc.FDate,Settings.TogetuStartDate)>=0 ) {
                    zKDis  = zDis;
                    zHDis  = 0.0M;
                    zZDis  = zDis;
                } else {
                    zHDis  = zDis;
                    zZDis  = zDis;
                    zKDis  = 0.0M;
                }

                if (GtKubu!="Q") { return; }

                Sql.PutZaikVolPlus(0,MRc.Code,ref MRc.Hokan,"ZAIK",zDis,"",MRc.FDate,zZDis);
                Sql.PutZaikVolPlus(0,MRc.Code,ref MRc.Hokan,"TMOIN",zKDis,"",MRc.FDate,zHDis);

            }
            finally
            {
                ZaikData.Free();
            }
        }
        #endregion

        #region 汎用品棚卸処理

        #region 実棚Sakubu作成
        /// <summary>
        /// Builds and inserts one Q record for a stocktake difference on one Code/Hokan. CheckFlg 0
        /// or 2 inserts, CheckFlg 1 returns true without touching Jiturc, and any other value
        /// returns false. Jiturc is passed by ref so the caller gets the filled record for posting.
        /// </summary>
        public bool MakeTanaoroshiSaSAct(ref TSActRc Jiturc,
                                       InventoryRecord Zaikrc,
                                       decimal DiffVal,
                                       string FDate,
                                       int DoRirekiko,
                                       int DoSeiban,
                                       int CheckFlg)
        {
            bool result = false;

            ActTable2 SQL = new ActTable2();
            SQL.Open();

            try
            {

            if (CheckFlg==0 || CheckFlg==2)
            {
                Jiturc.Clear();
                // The record takes a fresh order number from GetSetLastOrder(12, ...), with branch
                // 0 and Bun 1.
                Jiturc.POrder = Util.GetSetLastOrder(12, Settings.MultiSetHandOrder);
                Jiturc.PEda   = 0;
                Jiturc.Bun    = 1;
                Jiturc.Code   = Zaikrc.Code;
                Jiturc.Bumo   = Sql.GetMainBumo(Zaikrc.Code);
                Jiturc.Vendor = Sql.GetMainBumoVendor(Zaikrc.Code);
                Jiturc.Hokan  = Zaikrc.Hokan;
                Jiturc.AKubu  = "Q";
                Jiturc.Jitu   = DiffVal;
                Jiturc.Jitu0  = DiffVal;

                // The unit price for a current-period date is the ZAIK ATumiPrice. For an earlier
                // date it is ATUMIPRICE from the ZOld row whose Y4MMDD equals GetY4MM99(FDate).
                // The two conditions are complements, so exactly one of them runs.
                if (string.Compare(FDate,Settings.TogetuStartDate)>=0 ) {
                    Jiturc.APrice = Zaikrc.ATumiPrice;
                } else if ( string.Compare(FDate,Settings.TogetuStartDate)<0 ) {
                    Jiturc.APrice = Sql.GetDcm("Select ATUMIPRICE from "+AppStartup.ZOldTbl
                                        +" where CODE="+Sql.QuoteValue(Zaikrc.Code)+" and HOKAN="+Sql.QuoteValue(Zaikrc.Hokan)
                                        +" and Y4MMDD="+Sql.QuoteValue(Sql.GetY4MM99(FDate)));
                }

                // KounyuuGaku is APrice × Jitu0; with APrice 150 and DiffVal −2 it is −300.
                Jiturc.KounyuuGaku = Jiturc.APrice * Jiturc.Jitu0;
                Jiturc.IDate = AppGlobals.Today19S;
                Jiturc.FDate = FDate;
                Jiturc.FTime  = Util.FormatDateTime("HH:mm",System.DateTime.Now);
                Jiturc.DoRirekiKo  = DoRirekiko;
                Jiturc.DoSeiban    = DoSeiban;
                Jiturc.Himoku      = Sql.GetHimoku(Jiturc.Code,Jiturc.Bumo);

                // result reflects only whether the insert succeeded.
                if ( SQL.Insert(Jiturc, TDMode.New) ) { result = true; }

            }else if (CheckFlg==1) {
                result = true;
            }

        }
        finally
        {
            // SQL is opened before the try so that this finally frees it on every path.
            SQL.Free();
        }
            return result;

        }
        #endregion

        #region 棚卸Sakubu作成(Lot)
        /// <summary>
        /// Builds and inserts a Q record for a lot-level difference. Item data is copied either
        /// from the lot row (fromPS "S") or from a source record found through the lot (fromPS
        /// "P"). For a nonzero DoSeiban it also creates the matching slip through
        /// MakeSlipForSeibanAKubuQ.
        /// </summary>
        public bool MakeTanaoroshiSaSActLot(ref TSActRc Jiturc,
                                          DataRowEditor ZLotData,
                                          decimal DiffVal,
                                          string FDate,
                                          int DoRirekiko,
                                          int DoSeiban,
                                          int CheckFlg)
        {
            bool result = false;
            string FromKubu = "";
            string Bumo = "";
            TSlipRc Sliprc= new TSlipRc();
            SlipTable SQL_SLIP = new SlipTable();
        ActTable2 SQL = new ActTable2();
            SQL.Open();

            try
            {

            if (CheckFlg==0 || CheckFlg==2)
            {
                Jiturc.Clear();

                Jiturc.POrder = ZLotData.POrder;

                // When neither the SAct table nor the Slip table has a PEDA for this POrder, the
                // lot's ProcessBranch is reused. Otherwise the branch is Util.Large of the two
                // maxima plus one; if that yields 4, PEda becomes 5.
                int? MaxJPEda = Sql.GetIntEx("select max(PEDA) from "+AppStartup.SActTbl+" where PORDER="+Sql.QuoteValue(ZLotData.POrder));
                int? MaxCPEda = Sql.GetIntEx("select max(PEDA) from "+AppStartup.SlipTbl+" where PORDER="+Sql.QuoteValue(ZLotData.POrder));

                if (TextExtensions.isNull(MaxJPEda) && TextExtensions.isNull(MaxCPEda)) {
                    Jiturc.PEda = ZLotData.ProcessBranch;
                } else {
                    Jiturc.PEda = Util.Large(Util.ConvI(MaxJPEda),Util.ConvI(MaxCPEda))+1;
                }
                bool? result2;

                if ( ZLotData.fromPS == "S" ) {
                    Jiturc.KBan = ZLotData.BatchNumber;

                    Jiturc.Code = ZLotData.Code;
                    Jiturc.Bumo = ZLotData.Bumo;
                    Jiturc.Vendor = ZLotData.Vendor;
                    Jiturc.WMan = ZLotData.WMan;
                    Jiturc.ATime = ZLotData.ATime;
                    Jiturc.SetTAct = ZLotData.SetTAct;
                    Jiturc.Rate = ZLotData.Rate;
                    Jiturc.CRate = ZLotData.CRate;
                    Jiturc.APrice = ZLotData.APrice;
                    Jiturc.WCode = ZLotData.WCode;
                    Jiturc.Rev = ZLotData.Revision;
                    Jiturc.VCode = ZLotData.VCode;
                    Jiturc.DoRirekiOya = ZLotData.DoRirekiOya;
                    Jiturc.GDate = ZLotData.GDate;
                    Jiturc.Himoku = ZLotData.Himoku;

                    // With DoSeiban set, Sliprc becomes the existing slip for the lot's POrder and
                    // ProcessBranch. When no such slip exists, a minimal one is built with KBan 0
                    // and with DoFukusuu and NextBumo taken from the item and Hokan.
                    if ( DoSeiban != 0 ) {
                        result2 = SQL_SLIP.GetSQL("select * from "+AppStartup.SlipTbl
                                                  +" where "+Sql.MakePOrderEKStr(ZLotData.POrder,ZLotData.ProcessBranch,0,"")
                            );
                        if (result2.Value) {
                            Sliprc = SQL_SLIP.All;
                        } else {
                            Sliprc.POrder = ZLotData.POrder;
                            Sliprc.PEda = ZLotData.ProcessBranch;
                            Sliprc.KBan = 0;
                            Sliprc.DoFukusuu = Sql.GetDoFukusuu(ZLotData.Code);
                            Sql.GetBumoNextBumoFromHokan(ZLotData.Code,ZLotData.Hokan,Sliprc.DoFukusuu,out Bumo, out Sliprc.NextBumo);
                        }
                    }
                } else if ( ZLotData.fromPS == "P" ) {
                    // For "P" lots the source query comes from MakeWithKuSActFromPActOfIPOrder.
                    // When it finds no row, the copied fields stay as Clear left them and no slip
                    // is looked up.
                    FromKubu = Sql.MakeWithKuSActFromPActOfIPOrder(ZLotData);

                    ActTable2 SQL_BIND_SOURCE = new ActTable2();
                    result2 = SQL_BIND_SOURCE.GetSQL(FromKubu);
                    if (result2.Value) {
                        Jiturc.KBan = SQL_BIND_SOURCE.BatchNumber;

                        Jiturc.Code = SQL_BIND_SOURCE.Code;
                        Jiturc.Bumo = SQL_BIND_SOURCE.Bumo;
                        Jiturc.Vendor = SQL_BIND_SOURCE.Vendor;
                        Jiturc.WMan = SQL_BIND_SOURCE.WMan;
                        Jiturc.ATime = SQL_BIND_SOURCE.ATime;
                        Jiturc.SetTAct = SQL_BIND_SOURCE.SetTAct;
                        Jiturc.Rate = SQL_BIND_SOURCE.Rate;
                        Jiturc.CRate = SQL_BIND_SOURCE.CRate;
                        Jiturc.APrice = SQL_BIND_SOURCE.APrice;
                        Jiturc.WCode = SQL_BIND_SOURCE.WCode;
                        Jiturc.Rev = SQL_BIND_SOURCE.Revision;
                        Jiturc.VCode = SQL_BIND_SOURCE.VCode;
                        Jiturc.DoRirekiOya = SQL_BIND_SOURCE.DoRirekiOya;
                        Jiturc.GDate = SQL_BIND_SOURCE.GDate;
                        Jiturc.Himoku = SQL_BIND_SOURCE.Himoku;

                        if ( DoSeiban!=0 )
                        {
                            // Here the slip is looked up by the source record's POrder and
                            // ProcessBranch, not by the lot's.
                            result2 = SQL_SLIP.GetSQL("select * from "+AppStartup.SlipTbl
                                                      +" where "+Sql.MakePOrderEKStr(SQL_BIND_SOURCE.POrder,SQL_BIND_SOURCE.ProcessBranch,0,"")
                                );
                            if (result2.Value) {
                                Sliprc = SQL_SLIP.All;
                            } else {
                                Sliprc.POrder = SQL_BIND_SOURCE.POrder;
                                Sliprc.PEda = SQL_BIND_SOURCE.ProcessBranch;
                                Sliprc.KBan = 0;
                                Sliprc.DoFukusuu = Sql.GetDoFukusuu(ZLotData.Code);
                                Sql.GetBumoNextBumoFromHokan(SQL_BIND_SOURCE.Code,ZLotData.Hokan,Sliprc.DoFukusuu,out Bumo,out Sliprc.NextBumo);
                            }
                        }
                    }

                } else {
                    // For any other fromPS, the lot's POrder and the computed PEda are replaced by
                    // a fresh order number and branch 0.
                    Jiturc.POrder = Util.GetSetLastOrder(12, Settings.MultiSetHandOrder);
                    Jiturc.PEda   = 0;
                }

                Jiturc.Bun    = 1;
                Jiturc.AKubu  = "Q";
                Jiturc.Jitu   = DiffVal;
                Jiturc.Jitu0  = DiffVal;
                Jiturc.IDate = AppGlobals.Today19S;
                Jiturc.FDate = FDate;
                Jiturc.FTime  = Util.FormatDateTime("HH:mm",System.DateTime.Now);

                Jiturc.ADTime   = 0;
                // With ADTime 0, VMTime reduces to DiffVal × ATime, for example 4 × 2.5 = 10.
                Jiturc.VMTime   = Jiturc.ADTime+DiffVal *Jiturc.ATime;
                // SysNote is built from the lot's POrder, ProcessBranch and Portion, joined with
                // translated texts.
                Jiturc.SysNote  =MessageTranslator.TransMsg(46331)+ZLotData.POrder+MessageTranslator.TransMsg(2)+ZLotData.ProcessBranch.ToString()+MessageTranslator.TransMsg(3)+ZLotData.Portion.ToString();
                Jiturc.KounyuuGaku = Jiturc.APrice * Jiturc.Jitu0;
                Jiturc.Hokan    = ZLotData.Hokan;
                Jiturc.LotName  = ZLotData.LotName;
                Jiturc.DoSeiban = DoSeiban;
                Jiturc.DoRirekiKo   = DoRirekiko;

                if (SQL.Insert(Jiturc, TDMode.New))  result = true;
                // Without DoSeiban the insert result is returned here, and the finally still frees
                // SQL. With DoSeiban the slip is priced at the ZAIK ATUMIPRICE for the record's
                // Code and Hokan, and result becomes whatever MakeSlipForSeibanAKubuQ returns.
                if (DoSeiban == 0)
                {
                    return result;
                }
                else
                {
                    decimal ZPrice =Sql.GetDcm("select ATUMIPRICE from "+AppStartup.ZaikTbl
                                        +" where CODE="+Sql.QuoteValue(Jiturc.Code)+" and HOKAN="+Sql.QuoteValue(Jiturc.Hokan));
                    result = MakeSlipForSeibanAKubuQ(Jiturc,ZPrice,Sliprc);
                }

            } else if (CheckFlg==1) {
                result = true;
            }

        }
        finally
        {
            SQL.Free();
        }
            return result;
        }
        #endregion

        #region 実棚Hakubu作成
        /// <summary>
        /// Fills HActrc with a C record for a lot difference but does not insert it, so the caller
        /// has to store it. With CheckFlg 1 or any value other than 0 and 2, HActrc is left as
        /// passed.
        /// </summary>
        public void MakeTanaoroshiSaHActLot(ref THActRc HActrc, //準備DT
                                          DataRowEditor ZLotData,
                                                 decimal DiffVal,
                                                 string FDate,
                                                 int DoRirekiko,
                                                 int DoSeiban,
                                                 int CheckFlg)
        {
            string bumoI;
            string NextBumo;

            ActTable SQL2 = new ActTable();
            SQL2.Open();

            try
            {
            if (CheckFlg==0 || CheckFlg==2)
            {
                HActrc.Clear();
                // AID comes from GetMaxID on the HAct table and the order number from
                // GetSetLastOrder(14, ...). The lot's POrder, ProcessBranch and Portion are kept
                // in iPOrder, iEda and iBun.
                HActrc.AID      = Code.GetMaxID(AppStartup.HActTbl);
                HActrc.POrder   = Util.GetSetLastOrder(14, Settings.MultiSetHandOrder);
                HActrc.PEda     = 0;
                HActrc.Bun      = 1;

                HActrc.Code     = ZLotData.Code;         
                HActrc.Hokan    = ZLotData.Hokan;        
                HActrc.AKubu    = "C";                   
                HActrc.Jitu     = DiffVal;             
                HActrc.Jitu0    =DiffVal;
                HActrc.IDate = AppGlobals.Today19S;             
                HActrc.FDate = FDate;                
                HActrc.FTime    = Util.FormatDateTime("HH:mm",System.DateTime.Now);
                HActrc.iPOrder  = ZLotData.POrder;       
                HActrc.iEda     = ZLotData.ProcessBranch;         
                HActrc.iBun     = ZLotData.Portion;          
                HActrc.fromPS   = ZLotData.fromPS;       

                // manuHiki and DoRirekiKo both take the DoRirekiko argument.
                HActrc.manuHiki = DoRirekiko;            
                HActrc.DoRirekiKo   = DoRirekiko;
                HActrc.DoSeiban = DoSeiban;
                HActrc.SysNote=MessageTranslator.TransMsg(46331)+ZLotData.POrder+MessageTranslator.TransMsg(2)+ZLotData.ProcessBranch.ToString()+MessageTranslator.TransMsg(3)+ZLotData.Portion.ToString();

                HActrc.HID = 0;
                HActrc.KBan=ZLotData.BatchNumber;

                int iDoFukusuu=Sql.GetDoFukusuu(HActrc.Code);
                Sql.GetBumoNextBumoFromHokan(HActrc.Code,HActrc.Hokan,iDoFukusuu,out bumoI, out NextBumo);



                // Bumo is the BUMO of the SEIK row for this Code and Hokan with SKUBU 0. When
                // isNotNullBumo rejects that value, it falls back to the item's main Bumo.
                bumoI=Sql.GetStr("Select BUMO from "+AppStartup.SeikTbl+" where CODE="+Sql.QuoteValue(HActrc.Code)
                           +" and HOKAN="+Sql.QuoteValue(HActrc.Hokan)+" and SKUBU=0");
                if (TextExtensions.isNotNullBumo(bumoI))
                {
                    HActrc.Bumo=bumoI;
                }
                else
                {
                    HActrc.Bumo = Sql.GetMainBumo(HActrc.Code);
                }
                // HPrice is the ZAIK ATUMIPRICE for Code and Hokan at the moment the record is
                // built.
                decimal hprice=Sql.GetDcm("SELECT ATUMIPRICE FROM "
                                             +AppStartup.ZaikTbl+" WHERE CODE="
                                             +Sql.QuoteValue(HActrc.Code)+" and HOKAN="
                                             +Sql.QuoteValue(HActrc.Hokan));
                HActrc.HPrice = hprice;
            }
        }
        finally
        {
            SQL2.Free();
        }
        }
        #endregion

        #region  棚処理（伝票部分）
        /// <summary>
        /// Handles one stocktake difference by building the Q record and, when HaneiZaikVal is set,
        /// posting it to stock. For CheckFlg 1 or 2, a record with DoRirekiko 1 or with DoSeiban in
        /// fbs_SeibanSet is logged and skipped with false.
        /// </summary>
        public bool ZaikTanaHanei(InventoryRecord ZaikRc,
                           decimal DiffVal,
                            string FDate,
                               int DoRirekiko,
                               int DoSeiban,
                              bool IkkatuMode,
                              bool HaneiZaikVal,
                              ref ProgressStatusStrip Footer,
                               int CheckFlg)
        {
        bool result = false;


        TSActRc SActRc = new TSActRc();
            SActRc.Clear();

            if (CheckFlg==1 || CheckFlg==2 ) {
                if (DoRirekiko==1 || TextExtensions.In(DoSeiban,AppGlobals.fbs_SeibanSet)) {
                    AppStartup.Log.Write(1,MessageTranslator.TransMsg(46332)+MessageTranslator.TransMsg(118)+ZaikRc.Code+MessageTranslator.TransMsg(11)+ZaikRc.Hokan,true);
                    return result;
                }
            }

            // SActRc is passed by ref so ZaikMentTana receives the filled record. With CheckFlg 1
            // the builder returns true without filling it, and the flag test below skips posting.
            result=MakeTanaoroshiSaSAct(ref SActRc, ZaikRc, DiffVal, FDate, DoRirekiko, DoSeiban, CheckFlg);

            if ( result && HaneiZaikVal ) {
                if ( CheckFlg==0 || CheckFlg==2 ) {
                    ZaikMentTana(SActRc,Footer,IkkatuMode);
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Passes a slip's Code, Bumo, NextBumo, Hokan, KVol and NDate to
        /// stockSlipRecorder.MentSeik. The two calls differ only in the twelfth argument: false for
        /// DoSeiban in bs_SeibanSet and true otherwise. Since the quantity comes from KVol, a
        /// caller reverses an earlier call by negating KVol.
        /// </summary>
        public void MentSeikForSeibanAKubuQ(TSlipRc src)
        {
            if ( TextExtensions.In(src.DoSeiban,AppGlobals.bs_SeibanSet) ) {
                stockSlipRecorder.MentSeik(src.Code,src.Bumo,src.NextBumo,src.Hokan,0,src.KVol,src.NDate,
                              src.DoFukusuu,src.DoSeiban,false,true,false,true);
            }else{
                stockSlipRecorder.MentSeik(src.Code,src.Bumo,src.NextBumo,src.Hokan,0,src.KVol,src.NDate,
                              src.DoFukusuu,src.DoSeiban,false,true,true,true);
            }
        }

        /// <summary>
        /// The default value new TSlipRc() is only allowed for a value type, so dSlipRc arrives as
        /// a copy and nothing here changes the caller's slip.
        /// </summary>
        public bool MakeSlipForSeibanAKubuQ(TSActRc SActRc,decimal dPrice, TSlipRc dSlipRc=new TSlipRc())
        {
            // Zero or negative quantities create no slip. Instead Jitu0 is added to KVOL0 of the
            // slip with the same POrder, PEda and KBan, so Jitu0 −3 lowers it by 3, and true is
            // returned without checking the update.
            if ( SActRc.Jitu==0 || SActRc.Jitu0<0 ) {
                Sql.ExeSQL("Update "+AppStartup.SlipTbl+" set KVOL0=KVOL0+"+Sql.ParenthesizeNumber(SActRc.Jitu0)
                          +Sql.SetInputDate(false)+" where "+Sql.MakePOrderEKStr(SActRc.POrder,SActRc.PEda,SActRc.KBan,"")
                );
                return true;
            }

            TSlipRc rc = new TSlipRc();
            rc.Clear();

            rc.POrder = SActRc.POrder;
            rc.PEda = SActRc.PEda;
            rc.Code = SActRc.Code;
            rc.Bumo = SActRc.Bumo;
            rc.Vendor = SActRc.Vendor;
            rc.Hokan = SActRc.Hokan;

            // Hand takes the JYOGAI column of the ZAIK row for this Code and Hokan.
            rc.Hand = Sql.GetInt("Select JYOGAI from "+AppStartup.ZaikTbl+" where CODE="+Sql.QuoteValue(SActRc.Code)
                       +" and HOKAN="+Sql.QuoteValue(SActRc.Hokan));

            rc.KVol = SActRc.Jitu0;
            rc.KVol0 = SActRc.Jitu0;
            rc.TJitu = SActRc.Jitu0;
            rc.Price = SActRc.APrice;
            rc.NDate = SActRc.FDate;
            rc.DoRirekiKo = SActRc.DoRirekiKo;
            rc.DoRirekiOya = SActRc.DoRirekiOya;
            rc.DoSeiban = SActRc.DoSeiban;
            rc.PDate = rc.NDate;
            rc.YDate = AppGlobals.Today19S;
            rc.DDate = AppGlobals.Today19S;
            rc.PSumi = "Q";
            // The final price is dPrice, which supersedes the APrice set above. PDate equals
            // NDate, which is the record's FDate.
            rc.Price = dPrice;
            rc.WCode = "NONE";

            TItemMemoryRc ItemRc = new TItemMemoryRc();
            Sql.GetItemRc(rc.Code,rc.Bumo,ref ItemRc ,"",true);
            rc.DoFukusuu = ItemRc.DoMultiple;
            rc.NextBumo  = ItemRc.NextBumo;
            // NextBumo and DoFukusuu default to the item record, and a caller slip that carries a
            // POrder overrides both. Otherwise, for DoFukusuu in NextBumoSet, the item table must
            // hold a row with NotNextBumo or a row matching Code, Bumo and Hokan; if it has
            // neither, the method stops through Err.Exit.
            if ( TextExtensions.isNotNull(dSlipRc.POrder) ) {
                rc.NextBumo = dSlipRc.NextBumo;
                rc.DoFukusuu = dSlipRc.DoFukusuu;
            } else if ( TextExtensions.In(rc.DoFukusuu,AppGlobals.NextBumoSet) ) {
                if (0 >= Sql.GetInt("select count(CODE) from "+AppStartup.ItemTbl
                                    +" where CODE="+Sql.QuoteValue(rc.Code)+" and NEXTBUMO="+Sql.QuoteValue(AppGlobals.NotNextBumo))
                     && 0 >= Sql.GetInt("select count(CODE) from "+AppStartup.ItemTbl
                                        +" where CODE="+Sql.QuoteValue(rc.Code)+" and BUMO="+Sql.QuoteValue(rc.Bumo)
                                        +" and HOKAN="+Sql.QuoteValue(rc.Hokan)))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(47314)+"\r\n"
                                +MessageTranslator.TransMsg(47317)+"\r\n"
                                +MessageTranslator.TransMsg(6)+rc.POrder+MessageTranslator.TransMsg(2)+rc.PEda.ToString()+MessageTranslator.TransMsg(29915)+SActRc.KBan.ToString()
                                +MessageTranslator.TransMsg(118)+rc.Code+MessageTranslator.TransMsg(145)+rc.Bumo+MessageTranslator.TransMsg(11)+rc.Hokan);
                }

                // NextBumo is read from the item row for Code and Hokan; a null value or
                // NotNextBumo falls back to the record's own Hokan.
                rc.NextBumo = Sql.GetStr("select NEXTBUMO from "+AppStartup.ItemTbl
                           +" where CODE="+Sql.QuoteValue(SActRc.Code)
                           +" and HOKAN="+Sql.QuoteValue(SActRc.Hokan));
                if (TextExtensions.isNull(rc.NextBumo) || rc.NextBumo==AppGlobals.NotNextBumo) { rc.NextBumo=SActRc.Hokan; }
            }

            SlipTable SQL = new SlipTable();
            bool result=SQL.Insert(rc,TDMode.New);
            // The stock ledger is updated only after the slip insert succeeds.
            if ( result ) {
                MentSeikForSeibanAKubuQ(rc);
            }

            return result;
        }

        /// <summary>
        /// Reverses and deletes a slip made by MakeSlipForSeibanAKubuQ. The found slip's KVol is
        /// negated on the local copy and sent through MentSeikForSeibanAKubuQ, which undoes the
        /// earlier ledger update.
        /// </summary>
        public void DeleteSlipForSeibanAKubuQ(TSActRc SActRc)
        {
            SlipTable SQL = new SlipTable();
            TSlipRc Rc = new TSlipRc();

            if (SQL.GetSQL("Select * from "+AppStartup.SlipTbl+" where "+Sql.MakePOrderEKStr(SActRc.POrder,SActRc.PEda,SActRc.KBan,""),false)) {
                Rc = SQL.All;
                Rc.KVol = -Rc.KVol;
                MentSeikForSeibanAKubuQ(Rc);
            }

            // Deletion stops through Err.Exit when HVol exceeds Gosa and the Hiki rows for this
            // POrder and PEda have a positive TJITU total.
            decimal jyuko = Rc.HVol;
            if ( jyuko > Settings.Gosa  && Sql.GetDcm("Select Sum(TJITU) from "+AppStartup.HikiTbl+" where "+Sql.MakeIPOrderEStr(Rc.POrder,Rc.PEda,"")) >0) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(39062)+"\r\n"+Sql.MakeCodePOrderEKBMsg(SActRc.Code,SActRc.POrder,SActRc.PEda,SActRc.KBan,SActRc.Bun));
            }

            // The delete uses the same POrder, PEda and KBan key as the lookup above.
            Sql.ExeSQL("Delete from "+AppStartup.SlipTbl+" where "+Sql.MakePOrderEKStr(SActRc.POrder,SActRc.PEda,SActRc.KBan,""));
        }
        #endregion 汎用品棚卸処理

    }
}
