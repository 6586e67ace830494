/*
 * Splits, allocates and rebuilds rows of the delivery detail table (DenpTbl) by composing SQL
 * strings and running them through Database. LotBunkatu breaks a row whose KVOL exceeds the item's
 * lot or capacity into pieces. It rewrites the first piece in place and inserts copies for the
 * rest. MakeHtmp walks unmarked rows with KBAN 0, hands each to approvalService.MakeNewHiki and
 * marks it GSUMI='H'. ReissueCore inserts rows copied from the slip table, fills in names, units
 * and flags, and also ends by marking unmarked rows 'H'. The methods share the settings object,
 * AppGlobals counters and the tables named by AppStartup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using AlneNix;

namespace OrderEntry
{
    public partial class SlipProcessor
    {
        /// <summary>
        /// ロットまとめ指数[DoLotBunkatu]をチェックして納入明細を分割処理
        /// </summary>
        public bool LotBunkatu()
        {
            // Lot starts at one, but every row the query below returns has DOLOTBUNKATU 1 or 2, so
            // Lot is reassigned before use. KINou, SINou and HINou hold the remaining CVOL, the
            // current piece's CVOL and the remaining HVOL.
            decimal DivVol, Lot = decimal.One, KINou, SINou, HINou, HVolDiv;
            decimal Tmp;
            string sPOrder, sPedaStr, QueryStr, FieldList, ItemLogStr = "";
            string SrcPOrder = "", SrcPEda = "";
            int i, Div, PEdaNext, PEda, UseKosu;
            bool fRemake;
            int IDNext;
            string sWhereSub, sWhereParent, sWhereMain;
            DataRowEditor wDataSet = new AlneNix.DataRowEditor();

            // When set, split pieces get a fresh PORDER with PEDA 0 instead of keeping the source
            // PORDER. Rows whose DOSEIBAN is in bs_SeibanSet are excluded from this.
            fRemake = settings.RemakeLotPOrder; //ロット分割再採番するか                

            wDataSet = new AlneNix.DataRowEditor();

            // Counts the source rows that were actually split; rows skipped for a non-positive lot
            // are not counted. The count is logged in the finally block, so it is written even
            // when an exception stops the loop.
            UseKosu = 0;
            try
            {
                // Ui.MouseH is paired with Ui.MouseD in the finally block, so it is undone on
                // every exit.
                Ui.MouseH();

                PEdaNext = 0;
                // PEda is the branch step read from settings.IncEda. The branches of extra pieces
                // are built on a multiple of it.
                PEda = settings.IncEda;

                //'フィールドリストを作成
                FieldList = "BUMO,VENDOR,DESNAME,CODE,VCODE,JCODE,KBAN,PDATE,NDATE,EMA,OPT,DTIME,STIME,PRICE,HOKAN,NEXTBUMO, "
                           + "CJYUN,YDATE,PSUMI,GSUMI,NOTE,DOFUKUSUU,DOSEIBAN,DORIREKIKO,DORIREKIOYA,PICKKU,SEIBAN,BEDA, "
                           + "HAND,RATE,CRATE,TID,APPROVEDATE,KOUTHIKI,HIMOKU";

                // sWhereSub selects slip rows. Together with sWhereParent it finds slip rows with
                // PSUMI 'B', or with PSUMI null or 'I' when DOSEIBAN is 2, 3 or 4. The fragments
                // are joined as plain strings, so each must keep its spaces and connecting words.
                sWhereSub = "Select s.PORDER,s.PEDA,s.PSUMI \r\n"
                             + "from " + AlneNix.AppStartup.SlipTbl + " s \r\n"
                             + "Where ";

                sWhereParent = " (s.PSUMI=" + Database.QuoteValue("B") + " "
                             + "  or (" + Database.IsNull("s.PSUMI", false) + " and s.DOSEIBAN in(2,3,4) ) \r\n"
                             + "    or (s.PSUMI=" + Database.QuoteValue("I") + " and s.DOSEIBAN in(2,3,4) ))";

                // Correlates the slip subquery with the outer detail row d by PORDER and PEDA. Its
                // trailing 'and' lets sWhereParent follow it directly.
                sWhereMain = "(d.PORDER=s.PORDER and d.PEDA=s.PEDA) and ";
                // If any slip row meets sWhereParent, the query drops detail rows whose matching
                // slip row (same PORDER and PEDA) meets it; otherwise a query without the NOT
                // EXISTS is used. Both select only rows whose KVOL exceeds LOTS (mode 1) or PCAPA
                // (mode 2), plus the EMA test from NotEqOrNull against 3.
                if (Database.GetInt("Select count ( * ) from (" + sWhereSub + sWhereParent + ") si") > 0)
                {
                    QueryStr = "Select d.*,i.DOLOTBUNKATU,i.LOTS,i.PCAPA \r\n"
                        + "from " + AlneNix.AppStartup.DenpTbl + " d," + AlneNix.AppStartup.ItemTbl + " i \r\n"
                        + "where d.CODE=i.CODE and d.BUMO=i.BUMO and ((i.DOLOTBUNKATU=1 and i.LOTS<d.KVOL)or(i.DOLOTBUNKATU=2 and i.PCAPA<d.KVOL)) \r\n"
                        + $" and {AppStartup.LedgerDb.NotEqOrNull("d.EMA", "3")}"
                        + " and not Exists(" + sWhereSub + sWhereMain + sWhereParent + ")";
                    
                }
                else
                {
                    QueryStr = "Select d.*,i.DOLOTBUNKATU,i.LOTS,i.PCAPA " 
                        + $"from {AppStartup.DenpTbl} d, {AppStartup.ItemTbl} i "
                        + "where d.CODE=i.CODE and d.BUMO=i.BUMO and ((i.DOLOTBUNKATU=1 and i.LOTS<d.KVOL)or(i.DOLOTBUNKATU=2 and i.PCAPA<d.KVOL)) "
                        + $" and {AppStartup.LedgerDb.NotEqOrNull("d.EMA", "3")}";
                }

                // If GetSQL finds nothing, no row is touched. The do/while handles the current row
                // before calling Next, so the first row is not skipped.
                if (wDataSet.GetSQL(QueryStr))
                {
                    do
                    {
                        // The split unit follows the item setting: LOTS for mode 1, PCAPA for mode
                        // 2.
                        switch (wDataSet.DoLotBunkatu)
                        {
                            case 1:
                                Lot = wDataSet.LotS;
                                break;
                            case 2:
                                Lot = wDataSet.PCapa;
                                break;
                        }

                        // A split with no positive lot (LOTS or PCAPA) would divide by zero or by a
                        // negative number. Such rows are skipped, and their codes are gathered
                        // into one log line written at the end, not one entry per row.
                        if (Lot <= 0)
                        {
                            ItemLogStr = Database.PlusComma(ItemLogStr) + wDataSet.Code; //大量処理の際、無駄にLogに記録しない対応
                        }
                        else
                        {
                            // Number of pieces, rounded up. Example: KVOL 250 with Lot 100 gives
                            // Div 3, and pieces of 100, 100 and 50.
                            Div = (int)Math.Ceiling(wDataSet.KeyVolume / Lot);

                            // Branch base: the source branch rounded down to a multiple of PEda.
                            // Example: branch 23 with PEda 10 gives 20, so the extra pieces take
                            // 21, 22 and so on.
                            PEdaNext = (int)Math.Floor(Convert.ToDouble(wDataSet.ProcessBranch / PEda)) * PEda;

                            // Tmp, KINou and HINou hold what is still to be handed out of KVOL,
                            // CVOL and HVOL. Each piece subtracts its share at the bottom of the
                            // loop.
                            Tmp = wDataSet.KeyVolume; //減算用                            
                            KINou = wDataSet.CaseVolume; //減算用
                            HINou = wDataSet.HVolume; //減算用

                            // Each pass builds one piece: DivVol is the smaller of Lot and the
                            // remaining KVOL. While the remaining CVOL differs from the remaining
                            // KVOL, the gap is added to the current piece's CVOL. Example: KVOL
                            // 250, CVOL 230 and Lot 100 give CVOL 80, 100 and 50.
                            for (i = 1; i <= Div; i++)
                            {
                                //請求数
                                if (Tmp >= Lot)
                                    DivVol = Lot;
                                else
                                    DivVol = Tmp;

                                //該当行目のみ数量を減算する。
                                if (KINou == Tmp)
                                    SINou = DivVol;
                                else
                                    SINou = KINou - Tmp + DivVol;

                                // HVOL is handed out in lot-sized chunks independently of KVOL.
                                // Example: HVOL 120 with Lot 100 gives 100, then 20, then 0 for a
                                // third piece.
                                if (HINou >= Lot)
                                    HVolDiv = Lot;
                                else
                                    HVolDiv = HINou;

                                // Tax is recomputed for each piece from DivVol, with an amount of
                                // Price times DivVol passed through Ui.CF45_Sect. Each piece
                                // therefore carries its own TAX.
                                decimal Tax = 0;
                                Database.GetTaxByGaku(wDataSet.Code, wDataSet.BatchNumber, wDataSet.Bumo, 0,
                                    wDataSet.Vendor, wDataSet.WCode, wDataSet.VCode, wDataSet.Hokan, wDataSet.NDate, wDataSet.YDate,
                                    DivVol, wDataSet.MovingAverage, out Tax, TUseVCodeMode.cNoUseVCode, Ui.CF45_Sect(wDataSet.Price * DivVol,
                                    settings.PeriodGaku, wDataSet.Vendor), true);
                                // The first piece keeps the source row's DID. SrcPOrder and
                                // SrcPEda are set to the key that row has after this update. The
                                // INSERT ... SELECT for later pieces uses that key to copy the
                                // FieldList columns. This update must run first: with renumbering,
                                // the copies look the row up by its new PORDER and PEDA 0.
                                if (i == 1)
                                {
                                    // Renumbering happens only when fRemake is on and DOSEIBAN is
                                    // outside bs_SeibanSet. Otherwise the row keeps its key, and
                                    // the emptied QueryStr makes the UPDATE set only quantities
                                    // and tax.
                                    if (fRemake == true && !TextExtensions.In(wDataSet.DoSeiban, AppGlobals.bs_SeibanSet))
                                    {
                                        // QueryStr, which held the row query earlier, is reused
                                        // here as an extra SET fragment for the UPDATE.
                                        sPOrder = new POrderSource { Owner = this, Source = wDataSet }.NextPOrder();
                                        sPedaStr = "0";
                                        QueryStr = ",PORDER=" + Database.QuoteValue(sPOrder) + ",PEDA=" + sPedaStr;
                                        SrcPOrder = sPOrder;
                                        SrcPEda = sPedaStr;
                                    }
                                    else
                                    {
                                        QueryStr = "";
                                        SrcPOrder = wDataSet.POrder;
                                        SrcPEda = wDataSet.ProcessBranch.ToString();
                                        //現在の納入明細更新
                                    }

                                    //DBへ更新発行を実行
                                    Database.ExeSQL("update " + AlneNix.AppStartup.DenpTbl + " set KVOL=" + Database.ParenthesizeNumber(DivVol) + ",CVOL=" + Database.ParenthesizeNumber(SINou) + ",HVOL=" + Database.ParenthesizeNumber(HVolDiv) + ",TAX=" + Database.ParenthesizeNumber(Tax)
                                        + QueryStr + Database.SetInputDate(false)
                                        + " where DID=" + wDataSet.DetailId.ToString());
                                }
                                else
                                {
                                    // This is the same renumbering test as for the first piece.
                                    // With renumbering, each later piece gets its own new PORDER
                                    // from NextPOrder, with PEDA 0.
                                    if (fRemake == true && !TextExtensions.In(wDataSet.DoSeiban, AppGlobals.bs_SeibanSet))
                                    {
                                        sPOrder = new POrderSource { Owner = this, Source = wDataSet }.NextPOrder();
                                        sPedaStr = "0";
                                    }
                                    else
                                    {
                                        sPOrder = wDataSet.POrder;
                                        // Without renumbering, the pieces share the source PORDER
                                        // and take branches PEdaNext+1, PEdaNext+2, and so on.
                                        // PEdaNext is the branch base computed from the source branch.
                                        sPedaStr = (PEdaNext + i - 1).ToString();
                                    }

                                    // A new DID is taken for each inserted piece.
                                    IDNext = Ids.GetNextID_fromTbl_or_Cont(AlneNix.AppStartup.DenpTbl);

                                    // Copies each FieldList column from the source row found by
                                    // SrcPEda and SrcPOrder. DID, PORDER, PEDA and the piece's
                                    // KVOL, CVOL, HVOL and TAX are supplied directly.
                                    Database.ExeSQL("Insert into " + AlneNix.AppStartup.DenpTbl + "(" + FieldList + ",DID,PORDER,PEDA,KVOL,CVOL,HVOL,TAX" + Database.DateUserStr(true) + ")"
                                        + "Select " + FieldList + "," + IDNext.ToString() + "," + Database.QuoteValue(sPOrder) + "," + sPedaStr + "," + Database.ParenthesizeNumber(DivVol)
                                        + "," + Database.ParenthesizeNumber(SINou) + "," + Database.ParenthesizeNumber(HVolDiv) + "," + Database.ParenthesizeNumber(Tax) + Database.DateUserVal(true)
                                        + " from " + AlneNix.AppStartup.DenpTbl + " where PEDA=" + SrcPEda + " and PORDER=" + Database.QuoteValue(SrcPOrder));
                                }

                                //分割残数量演算
                                Tmp = Tmp - DivVol;
                                // Remaining CVOL and HVOL shrink by what this piece took, so the
                                // last piece receives whatever is left.
                                KINou = KINou - SINou;
                                HINou = HINou - HVolDiv;
                            }
                            UseKosu++;
                        }
                    } while (wDataSet.Next());
                }

                //再採番で親子開通していた時の次のグループポインタ戻し。子が存在しないと、次のポインタにやった親ポインタと被る時ある
                if (fRemake == true && !settings.MultiSetPOrder)
                {
                    // Each counter is copied back only when it is zero or more; a negative
                    // AppGlobals value leaves the stored setting unchanged.
                    if (AppGlobals.LastNumOrderSlip >= 0)
                        settings.LastNumOrderSlip = AppGlobals.LastNumOrderSlip;

                    if (AppGlobals.LastNumOrderWork >= 0)
                        settings.LastNumOrderWork = AppGlobals.LastNumOrderWork;

                    if (AppGlobals.LastNumOrderGaic >= 0)
                        settings.LastNumOrderGaic = AppGlobals.LastNumOrderGaic;

                    if (AppGlobals.LastNumOrderCons >= 0)
                        settings.LastNumOrderCons = AppGlobals.LastNumOrderCons;
                }

                // Returns true whenever no exception occurs, including when no row matched. An
                // exception still runs the finally block and then propagates.
                return true;
            }
            finally
            {
                // The finally block frees the reader and writes two log lines. The codes skipped
                // for a non-positive lot are logged only when any were gathered; the split count
                // is always logged.
                wDataSet.Free();
                Ui.MouseD();

                if (TextExtensions.isNotNull(ItemLogStr))
                    AppStartup.Log.Write(0, MessageTranslator.TransMsg(36942) + "\r\n" + MessageTranslator.TransMsg(20554) + ItemLogStr, true);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(2502) + UseKosu + MessageTranslator.TransMsg(2503), true);
            }
        }

        /// <summary>
        /// //'品目マスターを元にポインタ開通を行って、整合済(納入可能数=発注数)状態にする
        /// </summary>
        /// <param name="UseMemory"></param>
        /// <returns></returns>
        public bool MakeHtmp(int UseMemory)
        {
            DenpyoTable r;
            TSlipRc cTSlip;
            string iPOrder;
            TItemMemoryRc cTItemMemory = new TItemMemoryRc();
            AlneNix.ChngTable HikiTmp;

            //未整合データが存在するかをチェックし、NG時はリターン
            if (Database.GetInt("Select count(DID) from " + AlneNix.AppStartup.DenpTbl + " Where " + Database.IsNull("PORDER", false)) > 0)
            {
                // Any detail row without a PORDER stops the run before anything changes: message
                // 46961 is shown and false is returned.
                Ui.MsgS(MessageTranslator.TransMsg(46961), null, null);
                return false;
            }

            // r reads and edits detail rows, and HikiTmp holds the whole ChngTbl. Both are freed
            // in the finally block, including when the user cancels.
            r = new AlneNix.DenpyoTable();
            HikiTmp = new AlneNix.ChngTable();

            //'全データ整合開始メッセージ
            AlneNix.AppStartup.Log.Write(0, MessageTranslator.TransMsg(12008), true); //'全データを整合開始します。

            try
            {
                // Runs only when rows are already marked 'H'. It clears the mark on those with
                // DOSEIBAN 0 or 1. It then deletes HTmpTbl rows that no longer have a detail row
                // with the same PORDER and PEDA and a non-null GSUMI. The counter is started with
                // 3 steps and advanced twice here.
                if (Database.GetInt("select count(DID) from " + AlneNix.AppStartup.DenpTbl + " where GSUMI=" + Database.QuoteValue("H")) > 0)
                {
                    AlneNix.AppStartup.Counter.Start(MessageTranslator.TransMsg(29944), 3, "", true);
                    Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " set GSUMI=" + Database.QuoteValue("") + " where GSUMI=" + Database.QuoteValue("H") + " and DOSEIBAN in(0,1) ");
                    AlneNix.AppStartup.Counter.Count();
                    Database.ExeSQL("delete from " + AlneNix.AppStartup.HTmpTbl + " where not exists(Select DID from " + AlneNix.AppStartup.DenpTbl + " where "
                        + "PORDER=" + AlneNix.AppStartup.HTmpTbl + ".PORDER and PEDA=" + AlneNix.AppStartup.HTmpTbl + ".PEDA and " + Database.IsNotNull("GSUMI", false) + ")");
                    AlneNix.AppStartup.Counter.Count();
                }

                // Selects unmarked detail rows with KBAN 0 and EMA 0, 1, -1, 3 or 13, in ascending
                // DID order.
                if (r.GetSQLw("select * from " + AlneNix.AppStartup.DenpTbl + " where " + Database.IsNull("GSUMI", false) + " and KBAN=0 "
                    + "and (EMA=0 or EMA=1 or EMA=-1 or EMA=3 or EMA=13) order by DID"))
                {
                    // The progress counter is sized to the row count, and each row advances it
                    // once.
                    AlneNix.AppStartup.Counter.Start(MessageTranslator.TransMsg(12008), r.RecordCount, "", true);
                    //組合情報テーブルを取得
                    HikiTmp.GetSQLw("select * from " + AlneNix.AppStartup.ChngTbl);
                    // ChngTbl is read once and its default view is sorted by CODE before the table
                    // is passed to every MakeNewHiki call.
                    HikiTmp.Table.DefaultView.Sort = "CODE";
                    
                    do
                    {
                        // Converts the current row to a slip record. The cancel check follows, and
                        // returning there skips the r.Post call after the loop.
                        approvalService.SlipFromDenp(r.All, out cTSlip, 0);
                        if (AlneNix.AppStartup.Counter.Canceled)
                            return false;
                        AlneNix.AppStartup.Counter.Count();
                        AlneNix.AppStartup.Counter.CMsg1(cTSlip.Code, false);
                        // Loads the item master data for the row's CODE and BUMO into
                        // cTItemMemory, which is reused across rows.
                        Database.GetItemRc(cTSlip.Code, cTSlip.Bumo, ref cTItemMemory, "", true);

                        // iPOrder is reset for each row and filled by reference. MakeNewHiki runs
                        // with mode 0, and again with mode 3 when the Singouki or Pull option is
                        // on; both calls share the same iPOrder.
                        iPOrder = "";
                        approvalService.MakeNewHiki(cTSlip, cTItemMemory, cTSlip.Note, "", ref iPOrder, 0, true, false, UseMemory, true, true, HikiTmp, r.MovingAverage);
                        if (AlneNix.AppStartup.Opt.Singouki || AlneNix.AppStartup.Opt.Pull)
                            approvalService.MakeNewHiki(cTSlip, cTItemMemory, cTSlip.Note, "", ref iPOrder, 3, true, false, UseMemory, true, true, HikiTmp, r.MovingAverage);

                        // The 'H' mark keeps the row out of this query on a later run. REVISION
                        // takes the PORDER returned by MakeNewHiki only when one was returned.
                        r.GSumi = "H";
                        if (TextExtensions.isNotNull(iPOrder)) r.Revision = iPOrder;
                    } while (r.Next());

                    // All edited rows are written in one Post after the loop.
                    r.Post(true, false, true);
                }

                //計算終了メッセージ
                AlneNix.AppStartup.Log.End(MessageTranslator.TransMsg(10835), false); //'計算終了して終了します。

                return true;
            }
            finally
            {
                r.Free();
                HikiTmp.Free();
            }
        }

        
        /// <summary>
        /// 条件に合致する行から納入明細テーブルを生成して 納入を再印刷します。 
        /// </summary>
        /// <param name="dWhereStr"></param>
        /// <param name="isSlip"></param>
        /// <param name="Youto"></param>
        /// <param name="KJobNeedSlipMode"></param>
        /// <returns>生成作成されたデータの数  戻り</returns>
        public int ReissueCore(string dWhereStr, bool isSlip, int Youto, bool KJobNeedSlipMode)
        {
            // ct sums the values returned by each insert's ExeSQL and is the method's result.
            int ct = 0;
            DataRowEditor wTbl;
            DenpyoTable wsTbl;
            HikiTable HikiTbl;
            HikiTable HikiSouse;
            ItemTable wbTbl;
            string cols, FromRel, Columns, DesName = "", DickName, PsumiCols, PsumiColsV;
            string t1, QueryStr;
            string wSetS;
            int DID;
            decimal Tax;

            ct = 0;
            // For Youto 2, the copied KVOL is what is left after TJITU, and the full KVOL is also
            // read as SVOL; other uses copy KVOL as is. Example: KVOL 100 and TJITU 30 give KVOL
            // 70.
            if (Youto == 2)
                Columns = "(s.KVOL-s.TJITU) as KVOL,s.KVOL as SVOL";
            else
                Columns = "s.KVOL";

            // Only Youto 4 carries PSUMI. PsumiColsV is a select-list fragment here. In the loop
            // it is reassigned to the quoted value inserted right after REISSUE.
            if (Youto == 4)
            {
                PsumiCols = "PSUMI,";
                PsumiColsV = "s.PSUMI,";
            }
            else
            {
                PsumiCols = "";
                PsumiColsV = "";
            }
            // DESNAME is read from the slip row for every slip reissue and for non-slip Youto 1
            // and 2. Other cases look the name up in the loop.
            if (isSlip || (!isSlip && TextExtensions.In(Youto, 1, 2)))
                DickName = ",DESNAME";
            else
                DickName = "";

            // cols is the INSERT column list and must stay in the same order as the values built
            // in wSetS. FromRel is the SELECT list the loop reads. Its leading 0 as DID is not
            // used, because each insert takes its DID from Ids.GetMaxID.
            cols = "DID,PORDER,PEDA,CODE,BUMO,KVOL,CVOL,NDATE,EMA,PDATE,DTIME,STIME,JCODE,YDATE,DESNAME,SEIBAN,BEDA,OPT,NOTE,REISSUE,"
                 + PsumiCols + "TAX,RATE,CRATE,";
            FromRel = "0 as DID,s.PORDER,s.PEDA,s.CODE,s.BUMO," + Columns + ",s.NDATE,s.EMA,s.PDATE,s.DTIME,s.STIME,s.JCODE,s.YDATE"
                    + DickName + ",s.SEIBAN,s.BEDA,s.OPT,s.NOTE," + PsumiColsV + "s.TAX,s.RATE,s.CRATE,";

            // The slip variant adds vendor, price, storage and flag columns, with CURRE taken from
            // the SectTbl row aliased c. Both variants read from SlipTbl.
            if (isSlip == true)
            {
                t1 = AlneNix.AppStartup.SlipTbl;
                cols = cols + "VENDOR,VCODE,NEXTBUMO,PRICE,HOKAN,HVOL,HAND,DOSEIBAN,DOFUKUSUU,DORIREKIKO,DORIREKIOYA,CURRE";
                FromRel = FromRel + "s.VENDOR,VCODE,s.NEXTBUMO,PRICE,HOKAN,HVOL,HAND,DOSEIBAN,DORIREKIKO,DORIREKIOYA,c.CURRE,s.JCODE,DOFUKUSUU";
            }
            else
            {
                t1 = AlneNix.AppStartup.SlipTbl;
                cols = cols + "VENDOR,VCODE,KBAN";
                FromRel = FromRel + "s.VENDOR,s.BUMO,s.CODE,s.KBAN";
            }

            // Drops the trailing comma before FromRel is placed in a SELECT.
            FromRel = Ui.DelLastComma(FromRel);

            string t2, t3, t8;
            // KJobNeedSlipMode adds a second SlipTbl alias, sl, joined on PORDER and PEDA, so only
            // rows with a matching slip row are kept.
            if (KJobNeedSlipMode == true)
            {
                t3 = "," + AlneNix.AppStartup.SlipTbl + " sl ";
                dWhereStr = Database.PlusAnd(dWhereStr) + "s.PORDER=sl.PORDER and s.PEDA=sl.PEDA";
            }
            else
                t3 = "";

            //品目コード検索する級な。
            if (AlneNix.TextExtensions.Pos(dWhereStr.ToUpper(), "BUNR", false) >= 0)
            {
                // A BUNR term anywhere in the condition, in any letter case, sends the condition
                // through ToItemBunr and adds ItemTbl as i, joined on CODE and BUMO.
                dWhereStr = EmaRules.Instance.ToItemBunr(dWhereStr);
                dWhereStr = Database.PlusAnd(dWhereStr) + "s.CODE=i.CODE and s.BUMO=i.BUMO";

                t2 = "," + AlneNix.AppStartup.ItemTbl + " i ";
            }
            else
            {
                t2 = "";
            }

            // Non-slip Youto 3 joins HeadTbl as h on CODE.
            if (Youto == 3 && isSlip == false)
            {
                dWhereStr = Database.PlusAnd(dWhereStr) + "s.CODE=h.CODE";

                t8 = "," + AlneNix.AppStartup.HeadTbl + " h ";
            }
            else
                t8 = "";


            // Slip reissue joins SectTbl as c. The s.VENDOR=c.BUMO join is added only when Youto
            // is not 1, 2 or 4.
            if (isSlip == true)
            {
                if (TextExtensions.In(Youto, 1, 2, 4) == false)
                {
                    dWhereStr = Database.PlusAnd(dWhereStr) + "s.VENDOR=c.BUMO";
                }
                QueryStr = " Select " + FromRel + " from " + t1 + " s," + AppStartup.SectTbl + " c" + t2 + t3 + Database.PlusWhere(dWhereStr);
            }
            else if (TextExtensions.In(Youto, 1, 2))
            {
                // For non-slip Youto 1 and 2, the query is chosen by trial. First, KoutTbl is
                // matched by JCODE, by vendor or DefaultAllBumo, and by KBAN. If that finds
                // nothing and the Proj option is on, the JCODE comes from the ProjTbl row with
                // RBAN 0. Otherwise SectTbl is used with the plain condition. wTbl only probes
                // here and is freed before the real read.
                wTbl = new AlneNix.DataRowEditor();

                QueryStr = " Select " + FromRel + " from " + t1 + " s," + AlneNix.AppStartup.KoutTbl + " c" + t2 + t8 + t3
                    + " where s.JCODE=c.JCODE and (s.VENDOR=c.VENDOR or c.VENDOR=" + Database.QuoteValue(settings.DefaultAllBumo) + ") and s.KBAN=c.KBAN " + Database.AndPlus(dWhereStr);
                if (wTbl.GetSQL(QueryStr) == false)
                {
                    if (AlneNix.AppStartup.Opt.Proj == true)
                    {
                        QueryStr = " Select " + FromRel + " from " + t1 + " s," + AlneNix.AppStartup.KoutTbl + " c" + t2 + t8 + t3
                            + " where c.JCODE=(select JCODE from " + AlneNix.AppStartup.ProjTbl + " p where p.CODE=s.CODE and p.PORDER=s.PORDER and p.RBAN=0)"
                            + " and (c.VENDOR=s.VENDOR or c.VENDOR=" + Database.QuoteValue(settings.DefaultAllBumo) + ") "
                            + "and c.KBAN=s.KBAN " + Database.AndPlus(dWhereStr);

                        if (wTbl.GetSQL(QueryStr) == false)
                        {
                            QueryStr = " Select " + FromRel + " from " + t1 + " s," + AppStartup.SectTbl + " c" + t2 + t8 + t3 + Database.PlusWhere(dWhereStr);
                        }
                    }
                    else
                    {
                        QueryStr = " Select " + FromRel + " from " + t1 + " s," + AppStartup.SectTbl + " c" + t2 + t8 + t3 + Database.PlusWhere(dWhereStr);
                    }
                }

                wTbl.Free();
            }
            else
            {
                // Other non-slip uses read SlipTbl alone, with dWhereStr appended after a literal
                // where.
                QueryStr = " Select " + FromRel + " from " + t1 + " s" + t2 + t8 + " where " + dWhereStr;
            }

            wTbl = new DataRowEditor();
            wsTbl = new AlneNix.DenpyoTable();
            HikiTbl = new AlneNix.HikiTable();
            HikiSouse = new AlneNix.HikiTable();
            wbTbl = new AlneNix.ItemTable();

            // With no matching row, the method returns 0 before any name or GSUMI update runs.
            if (wTbl.GetSQL(QueryStr))
            {
                do
                {
                    if (Youto == 4)
                    {
                        PsumiColsV = "," + Database.QuoteValue(wTbl.PSumi);
                    }
                    else
                    {
                        PsumiColsV = "";
                    }
                    //名前取得
                    if (isSlip == true)
                    {
                        // For slip rows whose DoMultiplicity value is in SikyuuSet, the name comes
                        // from Database.GetDesName for BUMO instead of the row's DESNAME.
                        if (TextExtensions.In(wTbl.DoMultiplicity, AppGlobals.SikyuuSet))
                            DesName = Database.GetDesName(wTbl.Bumo);
                        else
                            DesName = wTbl.DesName;
                    }

                    if (isSlip == false)
                    {
                        if (TextExtensions.In(Youto, 1, 2))
                        {
                            DesName = wTbl.DesName;
                        }
                        else
                        {
                            // Non-slip rows outside Youto 1 and 2 try three sources in turn. First
                            // is KoutTbl by CODE, by vendor or DefaultAllBumo, and by KBAN. With
                            // the Proj option, KoutTbl is tried through the ProjTbl row with RBAN
                            // 0. Last is SectTbl's name for the vendor.
                            DesName = Database.GetStr("select DESNAME from " + AlneNix.AppStartup.KoutTbl + " where CODE=" + Database.QuoteValue(wTbl.Code) + " and (VENDOR=" + Database.QuoteValue(wTbl.Vendor) + " or VENDOR=" + Database.QuoteValue(settings.DefaultAllBumo) + ") and KBAN=" + wTbl.BatchNumber);
                            if (TextExtensions.isNull(DesName))
                            {
                                if (AlneNix.AppStartup.Opt.Proj == true) //'--'取引先工場情報あるのと、プロジェクト情報あったらここに来てしまう。
                                    DesName = Database.GetStr("select k.DESNAME from " + AlneNix.AppStartup.KoutTbl + " k," + AlneNix.AppStartup.ProjTbl + " p where k.JCODE=p.JCode and (k.VENDOR=" + Database.QuoteValue(wTbl.Vendor) + " or k.VENDOR=" + Database.QuoteValue(settings.DefaultAllBumo) + ") and k.KBAN=" + wTbl.BatchNumber
                                        + " and p.CODE=" + Database.QuoteValue(wTbl.Code) + " and p.PORDER=" + Database.QuoteValue(wTbl.POrder) + " and p.RBAN=0");

                                if (TextExtensions.isNull(DesName))
                                    DesName = Database.GetStr("select DESNAME from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.QuoteValue(wTbl.Vendor));
                            }
                        }
                    }

                    // A DID is taken from Ids.GetMaxID for each inserted row.
                    DID = Ids.GetMaxID(AlneNix.AppStartup.DenpTbl);

                    // Only slip Youto 2 recomputes tax, from ShippedVolume and an amount of Price
                    // times KeyVolume. All other cases copy the row's TAX.
                    if (isSlip == true && Youto == 2)
                        Database.GetTaxByGaku(wTbl.Code, wTbl.BatchNumber, wTbl.Bumo, 0, wTbl.Vendor, wTbl.WCode, wTbl.VCode, wTbl.Hokan, wTbl.NDate, wTbl.YDate,
                            wTbl.ShippedVolume, wTbl.MovingAverage, out Tax, TUseVCodeMode.cNoUseVCode, this.Ui.CF45_Sect(wTbl.Price * wTbl.KeyVolume, this.settings.PeriodGaku, wTbl.Vendor), true);
                    else
                        Tax = wTbl.Tax;

                    // Values follow the order of cols. KeyVolume fills both KVOL and CVOL, the
                    // MovingAverage value fills EMA, and Youto fills REISSUE, followed by the
                    // PSUMI fragment for Youto 4.
                    wSetS = DID + "," + Database.QuoteValue(wTbl.POrder) + "," + wTbl.ProcessBranch + "," + Database.QuoteValue(wTbl.Code) + "," + Database.QuoteValue(wTbl.Bumo) + ","
                          + Database.ParenthesizeNumber(wTbl.KeyVolume) + "," + Database.ParenthesizeNumber(wTbl.KeyVolume) + "," + Database.QuoteValue(wTbl.NDate) + "," + wTbl.MovingAverage + "," + Database.QuoteValue(wTbl.PDate) + ","
                          + Database.ParenthesizeNumber(wTbl.DTime) + "," + Database.ParenthesizeNumber(wTbl.STime) + "," + Database.QuoteValue(wTbl.JCode) + "," + Database.QuoteValue(wTbl.YDate) + ","
                          + Database.QuoteValue(DesName) + "," + Database.QuoteValue(wTbl.Seiban) + "," + wTbl.BEda + "," + Database.QuoteValue(wTbl.Opt) + "," + Database.QuoteValue(wTbl.Note) + "," + Youto + PsumiColsV + ","
                          + Database.ParenthesizeNumber(Tax) + "," + Database.ParenthesizeNumber(wTbl.Rate) + "," + Database.ParenthesizeNumber(wTbl.CRate);

                    if (isSlip == true)
                    {
                        wSetS = wSetS + "," + Database.QuoteValue(wTbl.Vendor) + "," + Database.QuoteValue(wTbl.VCode) + "," + Database.QuoteValue(wTbl.NextBumo) + ","
                              + Database.ParenthesizeNumber(wTbl.Price) + "," + Database.QuoteValue(wTbl.Hokan) + "," + Database.ParenthesizeNumber(wTbl.HVolume) + "," + wTbl.Hand + "," + wTbl.DoSeiban + "," + wTbl.DoMultiplicity
                              + "," + wTbl.DoRirekiKo + "," + wTbl.DoRirekiOya + "," + Database.QuoteValue(wTbl.Curre);
                    }
                    else
                    {
                        wSetS = wSetS + "," + Database.QuoteValue(wTbl.Bumo) + "," + Database.QuoteValue(wTbl.Code) + "," + wTbl.BatchNumber;
                    }

                    // ct adds the value returned by each insert.
                    ct += Database.ExeSQL("Insert into " + AlneNix.AppStartup.DenpTbl + Database.SetKakko(cols + Database.DateUserStr(true)) + " values(" + wSetS + Database.DateUserVal(true) + ")");
                    wbTbl.FindCodeBumoH(wTbl.Code, wTbl.Bumo, true);
                } while (wTbl.Next());
            }
            else
            {
                return ct;
            }

            //'--'品名を納入明細テーブルにセット
            Database.ExeSQLNoInputDate(Database.SQL.Query.UpdateBySubQuery("update " + AlneNix.AppStartup.DenpTbl + " d", "Set (VENDORNAME,BUSHO,HITO,TEL,FAX,ZIP,ADR1,ADR2)",
                "(Select s.BNAME,s.BUSHO,s.HITO,s.TEL,s.FAX,s.ZIP,s.ADR1,s.ADR2 From " + AlneNix.AppStartup.SectTbl + " s)", "s.BUMO=d.VENDOR",
                " where " + Database.IsNotNull("d.VENDOR", false), false));

            // These updates have no row filter, so every row in DenpTbl gets BUMONAME, NAME, PCAPA
            // and TANI refreshed, not only the rows inserted above. PCAPA falls back to 1 when the
            // item has none.
            Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " Set BUMONAME=(select BNAME from " + AlneNix.AppStartup.SectTbl + " s where s.BUMO=" + AlneNix.AppStartup.DenpTbl + ".BUMO)");

            Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " Set NAME=(select NAME from " + AlneNix.AppStartup.HeadTbl + " hd where hd.CODE=" + AlneNix.AppStartup.DenpTbl + ".CODE),"
                + "PCAPA=" + Database.NullFuncDefNum("(select PCAPA from " + AlneNix.AppStartup.ItemTbl + " i where i.CODE=" + AlneNix.AppStartup.DenpTbl + ".CODE and i.BUMO=" + AlneNix.AppStartup.DenpTbl + ".BUMO)" + "", 1));

            // With DoKanzan, TANI is TANI1 when KANZANV is 0 and TANI2 otherwise. Without
            // DoKanzan, TANI1 is used.
            if (this.settings.DoKanzan == true)
            {
                Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " Set TANI=(select " + Database.SQL.Case("Case KANZANV", new List<string> { "When 0 Then TANI1" }, "Else TANI2 End")
                    + " from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " hd where i.CODE=" + AlneNix.AppStartup.DenpTbl + ".CODE and i.BUMO=" + AlneNix.AppStartup.DenpTbl + ".BUMO and i.CODE=hd.CODE)");
            }
            else
            {
                Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " Set TANI=(select TANI1 from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " hd where i.CODE=" + AlneNix.AppStartup.DenpTbl + ".CODE and i.BUMO=" + AlneNix.AppStartup.DenpTbl + ".BUMO and i.CODE=hd.CODE)");
            }

            //'計算済情報
            if (!isSlip)
            {
                // Non-slip rows take DOSEIBAN and the DORIREKI flags from the slip row with the
                // same PORDER and PEDA. Rows whose KBAN equals AppGlobals.LastProc also take that
                // slip row's HOKAN.
                Database.ExeSQLNoInputDate(Database.SQL.Query.UpdateBySubQuery("update " + AlneNix.AppStartup.DenpTbl + " d", "Set (DOSEIBAN,DORIREKIKO,DORIREKIOYA)",
                    "(select s.DOSEIBAN,s.DORIREKIKO,s.DORIREKIOYA from " + AlneNix.AppStartup.SlipTbl + " s)", "s.PORDER=d.PORDER and s.PEDA=d.PEDA", " where " + Database.IsNotNull("d.PORDER", false), false));

                Database.ExeSQLNoInputDate("update " + AlneNix.AppStartup.DenpTbl + " set HOKAN=(Select HOKAN from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=" + AlneNix.AppStartup.DenpTbl + ".PORDER and s.PEDA=" + AlneNix.AppStartup.DenpTbl + ".PEDA) where KBAN=" + AppGlobals.LastProc);
            }

            if (HikiTbl.GetSQL("Select h.* from " + AlneNix.AppStartup.HikiTbl + " h," + AlneNix.AppStartup.DenpTbl + " d where d.DORIREKIOYA=2 and h.DORIREKIKO=1"
                + " and h.PORDER=d.PORDER and h.PEDA=d.PEDA and d.KBAN=0 and "
                + Database.IsNull("h.IPORDER", false)))
            {
                do
                {
                } while (HikiTbl.Next());
            }

            if (HikiTbl.GetSQL("Select distinct h.* from " + AlneNix.AppStartup.HikiTbl + " h," + AlneNix.AppStartup.DenpTbl + " d where h.PORDER=d.PORDER and h.PEDA=d.PEDA and " + Database.IsNull("GSUMI", false)))
            {
                do
                {
                    THikiRc hikiRc = HikiTbl.All;
                    if (Youto == 2)
                    {
                        hikiRc.KVol = hikiRc.KVol - hikiRc.TJitu;
                        hikiRc.TJitu = 0;
                    }

                    if (Youto == 3)
                        hikiRc.PSumi = "";

                    hikiRc.HID = Ids.GetMaxID(AlneNix.AppStartup.HTmpTbl);
                    if (hikiRc.HID == 0)
                        hikiRc.HID = hikiRc.HID + 1;
                } while (HikiTbl.Next());
            }

            // Every unmarked row is marked 'H', which keeps it out of MakeHtmp's selection of
            // unmarked rows.
            Database.ExeSQL("update " + AlneNix.AppStartup.DenpTbl + " set GSUMI=" + Database.QuoteValue("H") + Database.SetInputDate(false) + " where " + Database.IsNull("GSUMI", false)); //整合済にセット

            //'再印刷終了メッセージ
            if (Youto == 20)
                AppStartup.Log.Write(0, AlneNix.MessageTranslator.TransMsg(29945) + ct, true);

            wTbl.Free();
            wsTbl.Free();
            HikiTbl.Free();
            HikiSouse.Free();
            wbTbl.Free();

            return ct;

        }

        /// <summary>
        /// Runs ReissueCore without the extra slip join by passing KJobNeedSlipMode false.
        /// </summary>
        public int Reissue(string dWhereStr, bool isSlip, int Youto)
        {
            return ReissueCore(dWhereStr, isSlip, Youto, false);
        }
        /// <summary>
        /// Rewrites alias references s.X to the full slip table name when they follow a space,
        /// comma, '=' or '('. Example: in "where s.CODE=x and (s.PEDA=0", both s. prefixes are
        /// replaced. An s. at the very start of the string is left unchanged.
        /// </summary>
        private string QualifySlipColumns(string bbr)
        {
            bbr = bbr.Replace(" s.", " " + AlneNix.AppStartup.SlipTbl + ".");
            bbr = bbr.Replace(",s.", "," + AlneNix.AppStartup.SlipTbl + ".");
            bbr = bbr.Replace("=s.", "=" + AlneNix.AppStartup.SlipTbl + ".");
            bbr = bbr.Replace("(s.", "(" + AlneNix.AppStartup.SlipTbl + ".");

            return bbr;
        }
    }
}
