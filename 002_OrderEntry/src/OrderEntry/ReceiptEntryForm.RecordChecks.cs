/*
 * Runs the record hooks and the allocation calculation for a receipt entry form built on several
 * DataHouseControl handlers. When a LinkAHandle row is checked before saving,
 * EachCheckUpdateRecord validates edits to its source keys, may split reduced quantity into a new
 * link row, and merges duplicate rows; it sets the age and isSelecting flags, which
 * EachCheckAfterCommit reads afterwards to reload the handler. CalcHikiateKanou builds the
 * pOrderFilter and extraCondition strings from the selected list rows and totals how much can be
 * allocated. PrepareSQL then puts those strings into the list query whenever the list reloads.
 * Filter, view and recalc events all end in CalcHikiateKanou.
 */
using System;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {
        #region フィールド定数

        #endregion
        #region フィールド変数
        #endregion

        #region 初期化＆終了処理

        #endregion

        #region 画面配置の設定

        #endregion

        #region 各フィールドへの処理・・・新規登録・更新・削除および取消後に発生する処理

        /// <summary>
        /// それぞれのDataHouseControl内の各フィールドのチェック・確定後に発生する処理です。
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Only non-main handlers go on, and only LinkAHandle has work below.
            if (Dh == MainDh) return;

            if (Dh == LinkAHandle)
            {
                // For an account class of "R", the row takes Code and DoRirekiKo from SubRActData,
                // so the checks below use the parent's values.
                if (SubRActData.AccountClass == "R")
                {
                    Dh.Database.Code = SubRActData.Code;
                    Dh.Database.DoRirekiKo = SubRActData.DoRirekiKo;
                }

                // Outside MinusJitu mode, a change to JITU0 or to any source key field (FROMPS,
                // IPORDER, IEDA, IBUN) calls MentRireHikiateVolJInpt on this handler with true.
                if
            (SelectedDMode != TDMode.MinusJitu && (
                Dh.Database.Changed("JITU0") || Dh.Database.Changed("FROMPS") || Dh.Database.Changed("IPORDER") || Dh.Database.Changed("IEDA") || Dh.Database.Changed("IBUN")))
                    SharedState.Vocabulary.MentRireHikiateVolJInpt(Dh, true);

                if (SelectedDMode == TDMode.MinusJitu)
                {
                    // In MinusJitu mode the source keys may not change: Err.Exit stops with a
                    // message listing code, order, branch, portion and source.
                    if (Dh.Database.Changed("FROMPS") || Dh.Database.Changed("IPORDER") || Dh.Database.Changed("IEDA") || Dh.Database.Changed("IBUN"))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(46377) + "\r\n"
                       + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + Dh.Database.iPOrder +
                       " " + MessageTranslator.TransMsg(34928) + AppStartup.Ui.ConvS(Dh.Database.iEda) +
                       " " + MessageTranslator.TransMsg(34929) + AppStartup.Ui.ConvS(Dh.Database.iBun) +
                       " " + MessageTranslator.TransMsg(16862) + Dh.Database.fromPS);
                    }
                    else if (TextExtensions.In(Dh.Database.DoRirekiKo, new[] { 1, 2 }) && Dh.Database.Changed("JITU0") && Dh.Database.OriginalUnitPrice < 0)
                    {
                        // Sums JITU0 over the other link rows with the same slip and source keys;
                        // NotEqOrNull on RAID leaves the current row out.
                        decimal volsum = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.LnkATbl +
                        " where SORDER=" + SqlHelper.MojiIns(Dh.Database.SOrder) + " and SEDA=" + Dh.Database.SlipNumber + " and IPORDER=" + SqlHelper.MojiIns(Dh.Database.iPOrder) +
                        " and IEDA=" + Dh.Database.iEda + " and IBUN=" + Dh.Database.iBun +
                        " and " + SqlHelper.NotEqOrNull("RAID", Dh.Database.RAID.ToString()));

                        // The row's quantity, taken as absolute, may exceed that sum only by the
                        // Gosa tolerance. Example: OriginalUnitPrice -10 and volsum 7 give 10 - 7
                        // = 3; if 3 is above Gosa, the edit stops and the message shows -7.
                        if (Math.Abs(Dh.Database.OriginalUnitPrice) - volsum > AppStartup.Network.Gosa)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(46378) + "\r\n"
                           + MessageTranslator.TransMsg(1612) + Dh.Database.Code + " " + MessageTranslator.TransMsg(34927) + Dh.Database.iPOrder +
                           " " + MessageTranslator.TransMsg(34928) + AppStartup.Ui.ConvS(Dh.Database.iEda) +
                           " " + MessageTranslator.TransMsg(34929) + AppStartup.Ui.ConvS(Dh.Database.iBun) +
                            " " + MessageTranslator.TransMsg(16862) + Dh.Database.fromPS +
                           " " + MessageTranslator.TransMsg(46379) + AppStartup.Ui.ConvS(-volsum));
                        }
                    }
                }

                // 画面入力時は減量の時のみ、それ以外の時はDB更新時をトリガーにする
                if (TextExtensions.In(Dh.Database.DoRirekiKo, new[] { 1, 2 }) || (TextExtensions.In(SqlHelper.GetDoSeibanRece(Dh.Database.SOrder, Dh.Database.SlipNumber, Dh.Database.Code), AppGlobals.temp_fbs_SeibanSet) &&
                Dh.Database.Changed("JITU0") ||
                 Dh.Database.Changed("FROMPS") || Dh.Database.Changed("IPORDER") || Dh.Database.Changed("IEDA") || Dh.Database.Changed("IBUN")))
                {
                    // The block is entered when DoRirekiKo is 1 or 2, or when the item's seiban
                    // setting is in temp_fbs_SeibanSet and JITU0 changed, or when any source key
                    // changed, because && binds tighter than || in the condition. oldJitu0 is the
                    // JITU0 value the row was loaded with.
                    decimal oldJitu0 = AppStartup.Ui.ConvD(Dh.Database.OrgVal("JITU0", null));
                    // Acts only when the quantity was lowered and the parent's OriginalUnitPrice
                    // is still above the JITU0 total of all rows loaded in LinkAHandle.
                    if (oldJitu0 > Dh.Database.OriginalUnitPrice && SubDh.Database.OriginalUnitPrice > AppStartup.Ui.ConvD(LinkAHandle.Database.Table.Compute("sum(JITU0)", null)))
                    {
                        // zan is the amount removed from this row. Example: 10 lowered to 6 gives
                        // zan 4.
                        decimal zan = oldJitu0 - Dh.Database.OriginalUnitPrice;
                        // When the row is lowered to zero, the row itself takes back the removed
                        // amount and its source keys, lot and Hokan are cleared. Example: 10
                        // lowered to 0 gives OriginalUnitPrice 10 with no source.
                        if (Dh.Database.OriginalUnitPrice == 0)
                        {
                            Dh.Database.OriginalUnitPrice = zan;
                            Dh.Database.iPOrder = "";
                            Dh.Database.iEda = 0;
                            Dh.Database.iBun = 0;
                            Dh.Database.fromPS = "";
                            Dh.Database.LotName = "";
                            Dh.Database.Hokan = "";
                        }
                        else if (SelectedDMode != TDMode.MinusJitu)
                        {
                            // In other modes a new link row is built: an empty LnkATable gets one
                            // row, prefilled from the RHik row with the same REID when that row
                            // exists.
                            LnkATable DB = new LnkATable();
                            RHikTable SEDB = new RHikTable();
                            DB.GetNoData();
                            DB.AddRow();
                            if (SEDB.GetSQL("select * from " + AppStartup.RHikTbl + " where REID=" + Dh.Database.REID))
                                SqlHelper.CopyDt2Dt(SEDB, DB);

                            // The new row's record comes from the current row with its source keys
                            // blanked. Jitu is the parent UnitPrice minus the loaded JITU total,
                            // floored at 0, and Jitu0 is zan. It gets the next RAID from GetMaxID.
                            ActLinkRecord Lnk = ((LnkATable)Dh.Database).All;
                            Lnk.IPOrder = "";
                            Lnk.IEda = 0;
                            Lnk.IBun = 0;
                            Lnk.FromPS = "";
                            Lnk.Jitu = AppStartup.Ui.Large(0, SubDh.Database.UnitPrice - AppStartup.Ui.ConvD(LinkAHandle.Database.Table.Compute("sum(JITU)", null)));
                            Lnk.Jitu0 = zan;
                            Lnk.RAID = CommonLib.GetMaxID(AppStartup.LnkATbl);
                            // After Post writes the row, UpdateActualQuantity updates the parent,
                            // and age asks EachCheckAfterCommit to reload the handler.
                            DB.Put(Lnk);
                            DB.Post();
                            UpdateActualQuantity(SubRActData, Lnk);
                            age = true;
                        }
                    }
                }

                // Looks for other link rows with the same slip and portion, source keys, FROMPS
                // and REID, but a different RAID.
                LnkATable d = new LnkATable();
                if (d.GetSQL("select * from " + AppStartup.LnkATbl +
                              " where " + SqlHelper.MakeSOrderEBStr(Dh.Database.SOrder, Dh.Database.SlipNumber, Dh.Database.Portion, "") +
                              " and " + SqlHelper.MakeIPOrderEBStr(Dh.Database.iPOrder, Dh.Database.iEda, Dh.Database.iBun, "") +
                              " and FROMPS=" + SqlHelper.MojiIns(Dh.Database.fromPS) +
                              " and REID=" + Dh.Database.REID +
                              " and RAID<>" + Dh.Database.RAID))
                {
                    do
                    {
                        // Each match is folded into the current row, which takes its UnitPrice and
                        // OriginalUnitPrice, and is then deleted. Example: current 5 and a
                        // duplicate of 3 leave one row of 8.
                        Dh.Database.UnitPrice += d.UnitPrice;
                        Dh.Database.OriginalUnitPrice += d.OriginalUnitPrice;

                        SqlHelper.ExeSQL("delete from " + AppStartup.LnkATbl + " where RAID=" + d.RAID);
                    } while (d.Next());
                    // Deleting rows changed the table, so the handler is marked for a reload after
                    // commit.
                    isSelecting = true;
                }
            }
        }

        /// <summary>
        /// それぞれのDataHouseControl内の各フィールドのデータベースへの反映後に発生する処理です。
        /// </summary>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // Only an existing LinkAHandle record reloads here; a new record never clears the
            // flags.
            if (Dh == LinkAHandle && !NewRecord)
            {
                if (age)
                {
                    // Each flag causes one GetData and is then cleared, so when both are set the
                    // data is read twice.
                    Dh.GetData();
                    age = false;
                }
                if (isSelecting)
                {
                    Dh.GetData();
                    isSelecting = false;
                }
            }
        }

        /// <summary>
        /// それぞれのDataHouseControl内の各フィールドの削除後に発生する処理です。
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            if (Dh == MainDh) return;
            // For any non-main handler a fixed message is shown; nothing else happens after a
            // delete.
            Msg("Hataraiteinai");
        }
        #endregion

        #region 各コントロールのイベント処理

        private void OnRecalcRequested(object sender, EventArgs e)
        {
            CalcHikiateKanou();
        }

        /// <summary>
        /// Clears the text filters and the list selection. With no rows selected, CalcHikiateKanou
        /// leaves pOrderFilter and extraCondition empty.
        /// </summary>
        private void ClearFilters(object sender, EventArgs e)
        {
            FilterTextBox4.Text = "";
            BEdaEdit.Text = "";
            FilterTextBox2.Text = "";
            FilterTextBox5.Text = "";
            BunEdit.Text = "";
            ListHandler.Grid.ClearSelection();

            CalcHikiateKanou();
        }

        /// <summary>
        ///デバッグ用透明ボタンがクリックされた時の処理
        /// </summary>
        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            // Debug path: opens a transaction named "test", builds link rows for the current mode
            // with MakeLnkA, switches the panel and loads the link rows for the parent's slip and
            // portion.
            SqlHelper.BeginTrans("test");
            MakeLnkA(SubRActData, GetDMode());
            LinkPanel.Switch();
            LinkAHandle.GetSiboriData(SqlHelper.MakeSOrderEBStr(SubRActData.SOrder, SubRActData.SlipNumber, SubRActData.Portion, "a"), "");
        }
        #endregion

        #region 各ハンドラのイベント処理
        #endregion

        #region 個別処理

        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr,
                                        ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // For the list, the whole select is wrapped in a derived table "temp" so the ORDER BY
            // covers the union. The [SERCHDATAS] and [SERCHDATAP] markers become an item code
            // match plus pOrderFilter, with [FROMPS] set to 'S' or 'P' for each branch.
            if (Dh == ListHandler)
            {
                SelectStr = "select * from ( " + SelectStr;
                WhereStr = WhereStr.Replace("[SERCHDATAS]", " and s.CODE = " + SqlHelper.MojiIns(SubDh.Database.Code) + SqlHelper.AndPlus(pOrderFilter.Replace("[FROMPS]", SqlHelper.MojiIns("S"))));
                UnionStr = UnionStr.Replace("[SERCHDATAS]", " and s.CODE = " + SqlHelper.MojiIns(SubDh.Database.Code) + SqlHelper.AndPlus(pOrderFilter.Replace("[FROMPS]", SqlHelper.MojiIns("S"))));
                UnionStr = UnionStr.Replace("[SERCHDATAP]", " and s.CODE = " + SqlHelper.MojiIns(SubDh.Database.Code) + SqlHelper.AndPlus(pOrderFilter.Replace("[FROMPS]", SqlHelper.MojiIns("P"))));
                OrderByStr = ") temp " + OrderByStr;
            }
            // The base class builds the query from the rewritten parts.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
        }

        /// <summary>
        /// Returns the allocatable total for the parent row. As side effects it resets and rebuilds
        /// the list filters, reloads the list, may cap JITU and JITU0, and refreshes the detail
        /// view.
        /// </summary>
        public decimal CalcHikiateKanou()
        {
            decimal vkHikiateKanouSUm = 0;

            //注文関連
            pOrderFilter = "";
            extraCondition = "";
            string mRen = "";
            SeibanTable nylst = new SeibanTable();
            DataRowEditor zanSplitDt = new DataRowEditor();
            string kariuvol = "(s.TUVOL + s.KARIUVOL)";

            // Each selected list row adds an OR term to three conditions. extraCondition matches
            // its seiban and branch, or a null seiban and branch. pOrderFilter matches order,
            // branch, portion, source and seiban. mRen matches the same fields without the seiban.
            if (ListHandler.Database.ExistRecord)
            {
                List<int> crecs = ListHandler.SelectedList(0, true);
                if (crecs.Count > 0)
                {
                    foreach (int crec in crecs)
                    {
                        ListHandler.Database.CurrentIndex = crec;
                        if (TextExtensions.isNull(ListHandler.Database.Seiban)) extraCondition = SqlHelper.PlusOr(extraCondition) +
                                "(" + SqlHelper.IsNull("se.SEIBAN", false) + " and " + SqlHelper.IsNull("se.BEDA", false) + ")";
                        else extraCondition = SqlHelper.PlusOr(extraCondition) +
                                "( se.SEIBAN = " + SqlHelper.MojiIns(ListHandler.Database.Seiban) + " and se.BEDA = " + ListHandler.Database.BEda + ")";

                        pOrderFilter = SqlHelper.PlusOr(pOrderFilter) +
                                "( s.PORDER = " + SqlHelper.MojiIns(ListHandler.Database.POrder) + " and s.PEDA = " + ListHandler.Database.ProcessBranch +
                                " and s.BUN = " + ListHandler.Database.Portion + " and [FROMPS] = " + SqlHelper.MojiIns(ListHandler.Database.fromPS) +
                                " and" + SqlHelper.EqChkNull("se.SEIBAN", ListHandler.Database.Seiban) + " and se.BEDA = " + ListHandler.Database.BEda + ")";

                        mRen = SqlHelper.PlusOr(mRen) + "( s.PORDER = " + SqlHelper.MojiIns(ListHandler.Database.POrder) + " and s.PEDA = " + ListHandler.Database.ProcessBranch +
                                " and s.BUN = " + ListHandler.Database.Portion + " and [FROMPS] = " + SqlHelper.MojiIns(ListHandler.Database.fromPS) + ")";
                    }

                    // SetKakko wraps each OR chain so it combines safely with the surrounding AND
                    // terms.
                    pOrderFilter = SqlHelper.SetKakko(pOrderFilter);
                    extraCondition = SqlHelper.SetKakko(extraCondition);
                }
            }

            // keishiroVol maps a "POrder,ProcessBranch" key to the summed remainder JITU0 - TUVOL
            // - KARIUVOL from both actual tables. Example: two rows for "A1,1" with 3 and 2 give
            // 5.
            SortedList<string, decimal> keishiroVol = new SortedList<string, decimal>();
            DataRowEditor dtKeisiro = new DataRowEditor();
            // Only rows whose remainder is not negative are read. The [FROMPS] marker in mRen
            // becomes the literal 'S' or 'P', so one condition text serves both union branches.
            string mySQL = "select 'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,(s.JITU0)-(s.TUVOL+s.KARIUVOL) as ZAN from " +
                            AppStartup.SActTbl + " s " +
                            " Where s.CODE=" + SqlHelper.MojiIns(SubData.Code) +
                            " and (s.JITU0)>=(s.TUVOL+s.KARIUVOL) and s.KBAN=0 " +
                            " and (s.AKUBU=N'I' or s.AKUBU=N'J' or s.AKUBU=N'K' or s.AKUBU=N'L' or s.AKUBU=N'T' or s.AKUBU=N'Z' or s.AKUBU=N'Q') and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) " +//取引振分の時は、手配済みが減った為に加算
                            SqlHelper.AndPlus(mRen.Replace("[FROMPS]", SqlHelper.MojiIns("S"))) +
                            " union " +
                            "select 'P' as FROMPS,s.PORDER,s.PEDA,s.BUN, (s.JITU0)-" + kariuvol + " as ZAN from " +
                            AppStartup.PActTbl + " s " +
                            " where (s.JITU0)>=" + kariuvol + 
                            " and  s.CODE=" + SqlHelper.MojiIns(SubData.Code) +
                            " and  (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) )" +
                            SqlHelper.AndPlus(mRen.Replace("[FROMPS]", SqlHelper.MojiIns("P")));

            if (dtKeisiro.GetSQL(mySQL))
            {
                do
                {
                    // Zero remainders are left out of the map.
                    if (dtKeisiro.Balance > 0)
                    {
                        if (keishiroVol.ContainsKey(dtKeisiro.POrder + "," + dtKeisiro.ProcessBranch))
                            keishiroVol[dtKeisiro.POrder + "," + dtKeisiro.ProcessBranch] += dtKeisiro.Balance;
                        else
                            keishiroVol.Add(dtKeisiro.POrder + "," + dtKeisiro.ProcessBranch, dtKeisiro.Balance);
                    }
                } while (dtKeisiro.Next());
            }

            DataRowEditor dtZan = new DataRowEditor();
            DataRowEditor dtSplitDt = new DataRowEditor();
            decimal vkHikiateMax = 0;
            decimal keishiroVolKeisiro = 0;

            // The first query is reused as a subquery. It selects seiban rows of the item with
            // positive KVOL - HVOL that are linked through LnkP to an order in that result.
            mySQL = " select se.KVOL - se.HVOL as ZAN,se.HVOL,se.SEIBAN,se.BEDA from " + AppStartup.SeibTbl + " se where se.CODE=" + SqlHelper.MojiIns(SubData.Code) +
                            " and (se.KVOL - se.HVOL) > 0 " + SqlHelper.AndPlus(extraCondition) + "\r\n" +
                            " and Exists ( Select p.SEIBAN, p.BEDA from " + AppStartup.LnkPTbl + " p,\r\n(" +
                            mySQL + ") s \r\n" +
                            "where p.PORDER = s.PORDER and p.PEDA = s.PEDA and se.SEIBAN = p.SEIBAN and se.BEDA = p.BEDA)";

            if (dtZan.GetSQL(mySQL))
            {
                do
                {
                    // For each seiban, vkHikiateMax is its remaining amount. Its LnkP rows are
                    // read in PORDER, PEDA order and draw on the keishiroVol pool.
                    vkHikiateMax = dtZan.Balance;
                    keishiroVolKeisiro = 0;
                    if (dtSplitDt.GetSQL(" select * from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(dtZan.Seiban, dtZan.BEda, "") +
                            " order by PORDER,PEDA "))
                    {
                        do
                        {
                            if (keishiroVol.ContainsKey(dtSplitDt.POrder + "," + dtSplitDt.ProcessBranch))
                            {
                                // If the pool is no larger than the smaller of HVolume and
                                // vkHikiateMax, the whole pool is taken and set to 0; otherwise
                                // HVolume is added and that smaller value is taken from the pool.
                                // Example: pool 5, HVolume 3, max 4 leaves pool 2; the next draw
                                // of 3 takes the final 2.
                                if ((keishiroVol[dtSplitDt.POrder + "," + dtSplitDt.ProcessBranch] - AppStartup.Ui.Small(dtSplitDt.HVolume, vkHikiateMax)) <= 0)
                                {
                                    keishiroVolKeisiro = keishiroVolKeisiro + keishiroVol[dtSplitDt.POrder + "," + dtSplitDt.ProcessBranch];
                                    keishiroVol[dtSplitDt.POrder + "," + dtSplitDt.ProcessBranch] = 0;
                                }
                                else
                                {
                                    keishiroVolKeisiro = keishiroVolKeisiro + dtSplitDt.HVolume;
                                    keishiroVol[dtSplitDt.POrder + "," + dtSplitDt.ProcessBranch] -= AppStartup.Ui.Small(dtSplitDt.HVolume, vkHikiateMax);
                                }
                            }
                        } while (dtSplitDt.Next());
                    }

                    // A seiban adds the smaller of its remaining amount and what it drew. The loop
                    // stops once the total reaches the parent's JITU0.
                    vkHikiateKanouSUm = vkHikiateKanouSUm + AppStartup.Ui.Small(vkHikiateMax, keishiroVolKeisiro);

                } while (SubRActData.OriginalUnitPrice > vkHikiateKanouSUm && dtZan.Next());
            }

            // If the total is still short, every pool entry with a positive balance is tried: its
            // key is split at the comma and the slip's TJITU - HVOL is read.
            if (SubRActData.OriginalUnitPrice > vkHikiateKanouSUm)
            {
                string POrd = "";
                string PEd = "";
                decimal vkHikio;
                vkHikio = 0;
                foreach (string POrdPEd in keishiroVol.Keys)
                {
                    POrd = POrdPEd.Substr(0, POrdPEd.IndexOf(","));
                    PEd = POrdPEd.Substr(POrdPEd.IndexOf(",") + 1);
                    if (keishiroVol[POrdPEd] > 0)
                    {
                        vkHikio = SqlHelper.GetDcm("select TJITU - HVOL from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(POrd, AppStartup.Ui.ConvI(PEd), 0));

                        if (vkHikio > 0)
                        {
                            // Adds the smaller of the pool balance and the slip remainder, and
                            // stops as soon as the parent's JITU0 is covered.
                            vkHikiateKanouSUm = vkHikiateKanouSUm + AppStartup.Ui.Small(keishiroVol[POrdPEd], vkHikio);

                            if (SubRActData.OriginalUnitPrice <= vkHikiateKanouSUm)
                                break;
                        }
                    }
                }
            }

            // Reloads the list through PrepareSQL with the new filters and moves to its first row.
            ListHandler.GetSiboriData(true, null);
            ListHandler.Database.First();

            // When the total is short, a dialog shows it. If the user confirms, JITU and JITU0 are
            // each lowered to the total, but only where they exceed it.
            if (SubRActData.OriginalUnitPrice > vkHikiateKanouSUm
                && AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(41303)+ vkHikiateKanouSUm.ToString()+ MessageTranslator.TransMsg(41304)))
            {
                if (SubRActData.UnitPrice > vkHikiateKanouSUm)
                    SubRActData.SetVal("JITU", vkHikiateKanouSUm);

                if (SubRActData.OriginalUnitPrice > vkHikiateKanouSUm)
                    SubRActData.SetVal("JITU0", vkHikiateKanouSUm);
            }

            SubDh.MeisaiHyouji();

            return vkHikiateKanouSUm;
        }

        private void RefreshHeaderLabels()
        {
            // Does nothing while the switched view is hidden. When the item's DoSeiban is 0 the
            // labels are cleared and no recalculation runs.
            if (!viewSwitcher.Visible) return;
            TItemMemoryRc rc = new TItemMemoryRc();

            SqlHelper.GetItemRc(SubRActData.Code, "", ref rc, "", true);

            if (TextExtensions.In(rc.DoSeiban, new[] { 0 }))
            {
                HeaderLabel1.Text = "";
                HeaderLabel2.Text = "";
                return;
            }

            HeaderLabel1.Text = SubRActData.SOrder + " : " + SubRActData.SlipNumber;
            HeaderLabel2.Text = SubRActData.Code + " : " + SubRActData.Name;

            // Filters are reset before the recalculation, so it starts from no selection.
            pOrderFilter = "";
            extraCondition = "";

            CalcHikiateKanou();
        }

        private void OnSwitchViewClick(object sender, EventArgs e)
        {
            // Switches to view 1, then recalculates for that view.
            viewSwitcher.Switch(1);

            CalcHikiateKanou();
        }

        /// <summary>
        /// Walks the list from its first row and acts once for each run of rows sharing the same
        /// POrder and ProcessBranch.
        /// </summary>
        private decimal ComputeSlipRemaining(SeibanTable nylSt)
        {
            TTaishouRc rc;
            decimal result = 0;
            {
                string lastKey = "";
                ListHandler.Database.First();
                do
                {
                    // The key is POrder and ProcessBranch joined with no separator, so only a
                    // change of either from the previous row starts new work.
                    if (lastKey != ListHandler.Database.POrder + ListHandler.Database.ProcessBranch)
                    {
                        lastKey = ListHandler.Database.POrder + ListHandler.Database.ProcessBranch;
                        rc.Code = ListHandler.Database.Code;
                        rc.POrder = ListHandler.Database.POrder;
                        rc.PEda = ListHandler.Database.ProcessBranch;

                        decimal remaining = AppStartup.Ui.Large(SqlHelper.GetDcm(" select TJITU-HVOL from " + AppStartup.SlipTbl +
                                     " where " + SqlHelper.MakePOrderEKStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, 0)), 0);

                        // Remainders read from the slip table are floored at 0. A zero remainder
                        // skips to the loop's Next() check.
                        if (remaining == 0)
                            continue;

                    }
                } while (ListHandler.Database.Next());
            }

            return result;
        }

    }
    #endregion
}
