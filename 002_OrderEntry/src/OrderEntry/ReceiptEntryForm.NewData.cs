/*
 * Builds a new shipment row (RActTable) from a selected order row (ReceiptTableAccess) and works
 * out the quantity it may ship. SetNewData clears and refills the row, picks AccountClass from the
 * order's remaining quantities, then calls ComputeAllocation, SetJituFromLotZan and
 * ResolveStorageLocation in that order. Each of the three refines UnitPrice/OriginalUnitPrice or
 * Hokan on the same row, and SetJituFromLotZan compares its stock totals against the value
 * ComputeAllocation left there. SeibanHikiateZan computes the same kind of remainder from the
 * LnkP/LnkS link tables, and AKUBUSet applies the item's default classes. The rest of the file
 * colors required input fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 出荷登録
    /// </summary>
    public partial class ReceiptEntryForm : DataEntryForm
    {
        /// <summary>
        /// Caps the row's UnitPrice/OriginalUnitPrice by stock that is still free, read from the
        /// RHik, LnkP/LnkS, SAct and PAct tables. It expects ComputeAllocation to have run first,
        /// because several branches only lower OriginalUnitPrice and never raise it. When no branch
        /// matches or no query returns rows, the row keeps its incoming values.
        /// </summary>
        public void SetJituFromLotZan(RActTable RActData)
        {
            // Only classes S and V in TDMode.err are recalculated; every other row returns
            // untouched.
            if (RActData.AccountClass.In("S", "V") && SelectedDMode == TDMode.err) //直接出荷または先出荷の場合
            {
                // These fragments stay empty unless the condition below fills them, so the union
                // queries then start with an empty prefix and use the default OrderByStr.
                String SrcWhereStr = "";
                String LHSrcWhereStr = "";
                String FROMStrS = "";//出荷
                String FROMStrP = "";//在庫
                String SelectStrP = "";
                // Oldest GDATE first, then FDATE/FTIME, so older lots come first in the stock
                // rows.
                String OrderByStr = " Order by GDATE asc,FDATE asc,FTIME asc";

                //引当対象を特定する条件句の作成
                if (MainData.DoSeiban.In(AppGlobals.fbs_SeibanSet) || (Records.ItemRc.DoRirekiKo != (int)AppGlobals.eDoRirekiKo.Mukou && AppStartup.Network.AllTourokMode != 2))
                {
                    // Every out parameter is overwritten here, including OrderByStr. SrcWhereStr
                    // becomes the prefix of each union query built below.
                    SrcWhereStr = SqlHelper.MakeWithKuRirePActHikiateOrderBySActFDate(out SelectStrP, out FROMStrS, out FROMStrP, out LHSrcWhereStr, out OrderByStr, RActData.Code);
                }

                //◆生買収分を確保しているかを確認する
                if (MainData.DoSeiban.In(AppGlobals.fbs_SeibanSet))
                {
                    //------計画引当-------
                    //品名コード別に出荷可能在庫数量を取得して合計する
                    DataRowEditor dtLnkS = new DataRowEditor();
                    // Keyed by POrder concatenated with ProcessBranch, so each ordering line adds
                    // its stock to the total at most once.
                    SortedList<String, decimal> LnkPHVolList = new SortedList<string, decimal>();
                    // SeibanHVol0 is the quantity already allocated for the current key,
                    // SeibanHVol is what that key requires, SS is the running stock sum (never
                    // reset between keys), and PP is the grand total.
                    decimal SeibanHVol0 = 0;
                    decimal SeibanHVol = 0;
                    decimal SS = 0;
                    decimal PP = 0;
                    String OldSeiban = "";

                    RHikTable RHik_dtLJ = new RHikTable();
                    PActBusiness dte = new PActBusiness();

                    // Reservations recorded for this order and slip that still have a positive
                    // PICKVOL.
                    String SQL = "select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber) + " and PICKVOL>0";
                    // When reservations exist they decide the result on their own, and the
                    // link-table logic below is skipped.
                    if (RHik_dtLJ.GetSQL(SQL))
                    {
                        do
                        {
                            // For each reservation, adds the free PAct quantity (JITU0-TUVOL)
                            // whose HID matches its REID, with FROMHR 'R' and the row's HOKAN.
                            PP += SqlHelper.GetDcm("select sum(JITU0-TUVOL) from " + AppStartup.PActTbl + " where HID=" + RHik_dtLJ.REID.ToString() + " and FROMHR=" + SqlHelper.MojiIns("R") + " and HOKAN=" + SqlHelper.MojiIns(RActData.Hokan));
                        } while (RHik_dtLJ.Next());
                        // In this branch both fields are set to PP without comparing it to the
                        // earlier OriginalUnitPrice.
                        RActData.UnitPrice = PP;
                        RActData.OriginalUnitPrice = PP;

                        return;
                    }

                    //---- 既に引当されたPActの出荷可能在庫数を取得して合計する
                    if (dtLnkS.GetSQL("select p.PORDER,p.PEDA,p.HVOL,s.SEIBAN,s.BEDA, s.HVOL as SHVOL from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where " + SqlHelper.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber) + " and p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA order by s.SEIBAN,s.BEDA "))
                    {
                        // Rows come from LnkP joined to LnkS on SEIBAN/BEDA, sorted by
                        // SEIBAN,BEDA, so rows of one group sit next to each other.
                        do
                        {
                            // A change in SEIBAN+BEDA against the previous row marks the start of
                            // a new group.
                            if (OldSeiban != dtLnkS.Seiban + dtLnkS.BEda.ToString())
                            {
                                //生買づけ所要数を取得する
                                SeibanHVol = dtLnkS.GetDcm("SHVOL");
                                OldSeiban = dtLnkS.Seiban + dtLnkS.BEda.ToString();
                            }

                            // The already-allocated quantity is read only the first time a key
                            // appears, because the key is added to the list further down in the
                            // same pass.
                            if (!LnkPHVolList.ContainsKey(dtLnkS.POrder + dtLnkS.ProcessBranch.ToString()))
                            {
                                //明細単位で、引き当てられた出荷可能在庫数を取得している
                                SeibanHVol0 = SqlHelper.GetDcm(" select SUM(l.JITU0) from " + AppStartup.LnkATbl + " l left join " + AppStartup.RActTbl + " a on l.SORDER=a.SORDER and l.SEDA=a.SEDA and l.BUN=a.BUN where " + SqlHelper.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber, "l.") + " and " + SqlHelper.MakeIPOrderEStr(dtLnkS.POrder, dtLnkS.ProcessBranch, "l.") + " and a.AKUBU= " + SqlHelper.MojiIns(RActData.AccountClass));
                            }

                            //同一POrder毎の必要数を合計する
                            int BkCrnt = dtLnkS.CurrentIndex;
                            // The value read from SHVOL above is replaced here by a full rescan.
                            // For every row with the same key it adds the smaller of HVolume and
                            // SHVOL. Example: rows with (5,3) and (2,4) give 3+2=5.
                            SeibanHVol = 0;
                            String dtLnkSOS = dtLnkS.POrder + dtLnkS.ProcessBranch.ToString();
                            // The rescan moves the shared cursor, so its position is saved in
                            // BkCrnt beforehand and restored afterwards. Without that, the outer
                            // Next would skip or repeat rows.
                            dtLnkS.First();
                            do
                            {
                                if (dtLnkS.POrder + dtLnkS.ProcessBranch.ToString() == dtLnkSOS)
                                {
                                    SeibanHVol += AppStartup.Ui.Small(dtLnkS.HVolume, dtLnkS.GetDcm("SHVOL"));
                                }
                            } while (dtLnkS.Next());
                            dtLnkS.CurrentIndex = BkCrnt;

                            if (LnkPHVolList.ContainsKey(dtLnkS.POrder + dtLnkS.ProcessBranch.ToString()) == false)//IPOrderの予約在庫数は一度だけ加算する
                            {
                                // Starts the key at 0 so it counts as processed even when the
                                // stock query returns nothing.
                                LnkPHVolList.Add(dtLnkS.POrder + dtLnkS.ProcessBranch.ToString(), 0);

                                DataRowEditor dtS = new DataRowEditor();
                                // Union of free SAct stock (classes I,J,K,L,T,Z,Q with KBAN 0) and
                                // PAct stock for the same CODE and HOKAN. Both parts are limited
                                // to this POrder/branch, and only rows with JITU0 above
                                // TUVOL+KARIUVOL are taken.
                                SQL = SrcWhereStr + SqlHelper.MakeUnionSQLStr("union all",
                                new string[]{
                        "(select 'S' as FROMPS,a.PORDER,a.PEDA,a.BUN,(a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME\r\n" + FROMStrS + " from " + AppStartup.SActTbl + " a \r\n"
                        + " Where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and a.KBAN=0 " + " and (a.AKUBU=N'I' or a.AKUBU=N'J' or a.AKUBU=N'K' or a.AKUBU=N'L' or a.AKUBU=N'T' or a.AKUBU=N'Z' or a.AKUBU=N'Q') and " + " a.CODE=" + SqlHelper.MojiIns(RActData.Code) + " and " + " (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) )\r\n and a." + " HOKAN=" + SqlHelper.MojiIns(RActData.Hokan) + " and " + SqlHelper.MakePOrderEKStr(dtLnkS.POrder, dtLnkS.ProcessBranch, 0, "a") + ")",
                        "(select 'P' as FROMPS,a.PORDER,a.PEDA,a.BUN, (a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME\r\n" + FROMStrP + "from " + SelectStrP + AppStartup.PActTbl + " a \r\n"
                        + " where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and " + " a.CODE=" + SqlHelper.MojiIns(RActData.Code) + " and " + " (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) )\r\n and a." + " HOKAN=" + SqlHelper.MojiIns(RActData.Hokan) + " and (" + SqlHelper.MakePOrderEStr(dtLnkS.POrder, dtLnkS.ProcessBranch, "a") + " or " + SqlHelper.MakeIPOrderEStr(dtLnkS.POrder, dtLnkS.ProcessBranch, "a") + ")\r\n" + LHSrcWhereStr + ")"
                        }, OrderByStr);
                                if (dtS.GetSQL(SQL))
                                {
                                    do
                                    {
                                        // SS keeps what previous keys added, so later keys compare
                                        // against the cumulative stock.
                                        SS += dtS.Balance;
                                    } while (dtS.Next());
                                    // Adds the smaller of the stock and the still-unallocated
                                    // need. Example: SS 10, need 8, already allocated 3, so
                                    // min(10,5)=5 is added.
                                    LnkPHVolList[dtLnkS.POrder + dtLnkS.ProcessBranch.ToString()] += AppStartup.Ui.Small(SS, SeibanHVol - SeibanHVol0);
                                }
                            }
                        } while (dtLnkS.Next());

                        foreach (decimal sss in LnkPHVolList.Values)
                        {
                            PP += sss;
                        }
                        // The result is the smallest of the cumulative stock, the summed per-key
                        // amounts and the main row's KeyVolume minus ActualQuantity. Example: 10,
                        // 5 and 4 give 4.
                        RActData.OriginalUnitPrice = AppStartup.Ui.Small(AppStartup.Ui.Small(SS, PP), MainDh.Database.KeyVolume - MainDh.Database.ActualQuantity);
                        RActData.UnitPrice = RActData.OriginalUnitPrice;
                        // If the link query returned no rows, execution instead runs to the end of
                        // the method and the row keeps its values.
                        return;
                    }
                }
                else if (Records.ItemRc.DoRirekiKo != (int)AppGlobals.eDoRirekiKo.Mukou && AppStartup.Network.AllTourokMode != 2) //生かさレコードがない場合　在庫再計算
                {
                    //---- 通常出荷品目の場合

                    DataRowEditor Rd = new DataRowEditor();
                    // Same union as in the link branch but without any POrder limit, so it covers
                    // all free stock of this CODE and HOKAN.
                    String SQL = SrcWhereStr + SqlHelper.MakeUnionSQLStr("union all", new string[]{
                    "(select 'S' as FROMPS,a.PORDER,a.PEDA,a.BUN,(a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME\r\n" + FROMStrS + " from " + AppStartup.SActTbl + " a \r\n"
                    + " Where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and a.KBAN=0 " + " and (a.AKUBU=N'I' or a.AKUBU=N'J' or a.AKUBU=N'K' or a.AKUBU=N'L' or a.AKUBU=N'T' or a.AKUBU=N'Z' or a.AKUBU=N'Q') and " + " a.CODE=" + SqlHelper.MojiIns(RActData.Code) + " and " + " (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) )\r\n and a." + " HOKAN=" + SqlHelper.MojiIns(RActData.Hokan) + ")",
                    //「先出荷（通常）」と「生かさ在庫」、「先出荷（VIP出荷）」に分けて、それぞれの合計数量で比較更新する
                    "(select 'P' as FROMPS,a.PORDER,a.PEDA,a.BUN, (a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME\r\n" + FROMStrP + "from " + SelectStrP + AppStartup.PActTbl + " a \r\n"
                    + " where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and " + " a.CODE=" + SqlHelper.MojiIns(RActData.Code) + " and " + " (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) )\r\n and a." + " HOKAN=" + SqlHelper.MojiIns(RActData.Hokan) + LHSrcWhereStr + ")"
                    }, OrderByStr);

                    RHikTable RHik_dtLJ = new RHikTable();
                    new PActBusiness();
                    decimal PP = decimal.Zero;

                    //RHikTblにあるか確認
                    String RHikSQL = "select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber) + " and PICKVOL>0";
                    // As in the other branch, existing reservations take precedence over free
                    // stock.
                    if (RHik_dtLJ.GetSQL(RHikSQL))
                    {
                        do
                        {
                            PP += SqlHelper.GetDcm("select sum(JITU0-TUVOL) from " + AppStartup.PActTbl + " where HID=" + RHik_dtLJ.REID.ToString() + " and FROMHR=" + SqlHelper.MojiIns("R") + " and HOKAN=" + SqlHelper.MojiIns(RActData.Hokan));
                        } while (RHik_dtLJ.Next());
                        // The reservation sum is only applied when it does not exceed the quantity
                        // ComputeAllocation set. Otherwise the row keeps that quantity.
                        if (PP <= RActData.OriginalUnitPrice)
                        {
                            RActData.UnitPrice = PP;
                            RActData.OriginalUnitPrice = PP;
                            return;
                        }
                    }
                    else
                    {
                        //RHikTblにない場合
                        RHikSQL = "select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(RActData.SOrder, RActData.SlipNumber) + " and FROMPS in('S','P')";
                        // Without a positive PICKVOL, reservations whose FROMPS is S or P are used
                        // instead.
                        if (RHik_dtLJ.GetSQL(RHikSQL))
                        {
                            do
                            {
                                // Only reservations taken from the same storage location (Moto
                                // equal to Hokan) count.
                                if (RHik_dtLJ.Moto == RActData.Hokan)
                                {
                                    // Adds each reservation's remaining quantity. Example:
                                    // KeyVolume 6 and ActualQuantity 2 add 4.
                                    PP += RHik_dtLJ.KeyVolume - RHik_dtLJ.ActualQuantity;
                                }
                            } while (RHik_dtLJ.Next());

                            // Free stock from the union query is added on top of the reserved
                            // remainder.
                            if (Rd.GetSQL(SQL))
                            {
                                do
                                {
                                    PP += Rd.Balance;
                                } while (Rd.Next());
                            }

                            // As above, the total only replaces the row's quantity when it is not
                            // larger.
                            if (PP <= RActData.OriginalUnitPrice)
                            {
                                RActData.UnitPrice = PP;
                                RActData.OriginalUnitPrice = PP;
                                return;
                            }
                        }
                        else if (Rd.GetSQL(SQL))
                        {
                            // No reservations at all: the quantity comes from free stock alone.
                            do
                            {
                                PP = PP + Rd.Balance;
                            } while (Rd.Next());
                            if (PP <= RActData.OriginalUnitPrice)
                            {
                                // This branch and the zero branch below store the result on
                                // SubDh.Database instead of RActData.
                                SubDh.Database.UnitPrice = PP;
                                SubDh.Database.OriginalUnitPrice = PP;
                                return;
                            }
                        }
                        else
                        {
                            // Neither reservations nor free stock were found, so both quantities
                            // are set to zero.
                            SubDh.Database.UnitPrice = decimal.Zero;
                            SubDh.Database.OriginalUnitPrice = decimal.Zero;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Prepares RActData as a new shipment row for the order in ReceData. It aborts early if
        /// MainData is inactive or if the order key changes while the class is being chosen. It
        /// then computes quantities, dates, tax, currency rate and amount, and finally snapshots
        /// the row into ReceiptRecordCopy.
        /// </summary>
        public void SetNewData(ReceiptTableAccess ReceData, ref RActTable RActData)
        {
            // Marks the form as having no current record while the new row is built.
            CurrentId = -1;
            if (!MainData.Active)
            {
                // Shows message 32705 and leaves RActData unchanged.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32705)); return;
            }
            // Loads the item record into Records.ItemRc, which the class selection, AKUBUSet and
            // SetJituFromLotZan read later on.
            itemResolver.SetItem(ReceData.Code, ReceData.Hokan, ref Records.ItemRc);
            SharedState.ErrF.Return();
            // The order key is saved here so a change during class selection can be detected
            // further down.
            int BkSEda = ReceData.SlipNumber;
            String BkSOrder = ReceData.SOrder;

            //-----------
            if (RActData.DbState.In(DataRowState.Added, DataRowState.Modified))
            {
                // Pending edits are cancelled first so that clearing the rows does not leave a
                // half-edited row behind.
                RActData.CancelEdit();
            }
            RActData.Table.Rows.Clear();
            // Copies every order field into the row except WATRN, which is set to 0 below.
            SqlHelper.CopyDt2Dt(ReceData, RActData, new List<String>(new String[] { "WATRN" }));

            //----------
            if (ActiveDh.Database.ExistRecord)
            {
                // Overlays user-defined fields taken from the selected grid row, matching it by
                // the current data index.
                SqlHelper.UserFldMakeActData(RActData, MainData, ActiveDh.Grid.Rows[ActiveDh.Grid.GetDtRowIndex(ActiveDh.Database.CurrentIndex)], MainDh.GrdFieldStr);
            }

            //MainDh.lrh内の目的受注は更新日を今日にする。
            if (MainDh.Grid.MultiSelect && RActData.FDate.isNotNull()) //複数選択している場合
            {
                // With several orders selected, the target FDate becomes today. This decides which
                // branch the date selection below takes.
                ReceiptRecord.FDate = AppGlobals.Today19S;
            }

            //受注の更新など用
            RActData.WAtrn = 0;

            // BUN for the new row is taken from the helper for this SORDER/SEDA.
            RActData.Portion = SqlHelper.GetMaxBunRAct1(ReceData.SOrder, ReceData.SlipNumber);
            RActData.APrice = ReceData.Price;

            // AccountClass selection. X when nothing remains (KeyVolume 10, ActualQuantityM 10) or
            // X is already selected. Otherwise V when ActualQuantityM is positive, S when only
            // ActualQuantity is positive, and else the current selection with the item defaults
            // applied.
            if (ReceData.KeyVolume - ReceData.ActualQuantityM == 0 || akubuValue == "X")
            {
                RActData.AccountClass = "X";
                RActData.AccountClass2 = Akubu2Editor._StrVal;  //X;
                // AccountClass2 ends up as the item's DefaultJKu2.
                RActData.AccountClass2 = (Records.ItemRc.DefaultJKu2);  //X;
            }
            else if (akubuValue != "X" && ReceData.ActualQuantityM > decimal.Zero)
            {
                RActData.AccountClass = "V";
                RActData.AccountClass2 = (Records.ItemRc.DefaultJKu2);
                BtnAKubu_V.Checked = true;
                SetAkubuAndClear(BtnAKubu_V);
            }
            else if (akubuValue != "X" && ReceData.ActualQuantity > decimal.Zero && ReceData.ActualQuantityM == 0)
            {
                RActData.AccountClass = "S";
                RActData.AccountClass2 = (Records.ItemRc.DefaultJKu2);
                BtnAKubu_S.Checked = true;
                SetAkubuAndClear(BtnAKubu_S);
            }
            else
            {
                RActData.AccountClass = akubuValue;
                RActData.AccountClass2 = Akubu2Editor._StrVal;
                AKUBUSet(ReceData.Code, ReceData.Hokan, RActData, Records.ItemRc);
            }

            // If the order key no longer matches the saved values, the cancel button is clicked
            // and no quantities are computed.
            if (ReceData.SOrder != BkSOrder || ReceData.SlipNumber != BkSEda)
            {
                SharedState.Vocabulary.Click(BtnCancel00, true); return;
            }

            // Order matters: ComputeAllocation sets the base quantity, SetJituFromLotZan may lower
            // it, and ResolveStorageLocation may change Hokan.
            ComputeAllocation(ReceData, ref RActData);
            SetJituFromLotZan(RActData);
            ResolveStorageLocation(ref RActData);

            // DetailCache gets a copy of the order, used for the unit price lookup and the tax
            // comparison below.
            SqlHelper.CopyDt2Dt(ReceData, DetailCache);

            //後で出荷の実績取得のため取引先マスタはここで取得する
            if (SqlHelper.GetCustRc(ReceData.Cust, ref Records.CustRc) == true)
            {
                // Only runs when the customer record was found, so Records.CustRc is filled before
                // it is used.
                itemResolver.isExistBaikM(DetailCache, true);  //数量に応じた売単価の取得(正誤取得用)
            }

            //出荷登録で変更された税额と受注数量を加味した場合の仮の税率を算出。
            if (ReceData.KeyVolume * ReceData.Price != decimal.Zero && ReceData.Tax != DetailCache.Tax)
            {
                // Effective tax rate when the order's tax differs from the cached one. Example:
                // Tax 80, KeyVolume 10 and Price 100 give 0.08. The guard above prevents division
                // by zero.
                thisTaxRate = ReceData.Tax / (ReceData.KeyVolume * ReceData.Price);
            }
            else { thisTaxRate = decimal.Zero; }

            RActData.IDate = AppGlobals.Today19S; //今日(yyyy/mm/dd)
            //日付の取得
            if (ReceiptRecord.FDate == AppGlobals.Today19S && ReceData.FieldExist("FDATE") && ReceData.GetVal("FDATE").isNotNull()) //目的受注指定がない場合は入力日指示
            {
                // The order's own FDATE is used only when the target date is today and the order
                // has a non-null FDATE field.
                RActData.FDate = ReceData.GetStr("FDATE");
            }
            else if (RActData.FDate.isNull())
            {
                // An existing FDate on the row is kept; only an empty one is filled from the
                // target date or today.
                if (ReceiptRecord.FDate.isNotNull())
                {
                    RActData.FDate = ReceiptRecord.FDate; //目的受注指示
                }
                else
                {
                    RActData.FDate = AppGlobals.Today19S; //今日
                }
            }

            // The entry time is the local clock at the moment of preparation, formatted as HH:mm.
            RActData.FTime = (AppStartup.Ui.FormatDateTime("HH:mm", DateTime.Now)); //担当のシステムの現在時間

            RActData.DoRirekiKo = (Records.ItemRc.DoRirekiKo);//登録時の指示レベルを記録する
            // Receives the tax rate computed above; it is zero when the taxes matched or the
            // amount was zero.
            itemResolver.CheckRAct(RActData, ReceData, thisTaxRate, Records.ItemRc, Records.CustRc, "");

            // A currency rate is set only outside read mode and for classes in jSeikiKubuSet.
            if (AppGlobals.TextReadWrite == false && RActData.AccountClass.In(AppGlobals.jSeikiKubuSet))
            {
                if (SelectedDMode == TDMode.err && AppStartup.Network.GetCRateForRAct) //通常レートの場合
                {
                    decimal SurcCRate = 1;

                    //登録更新日付
                    String FDateStr = RActData.FDate;
                    // Without a shipment date, today is used to pick the rate.
                    if (RActData.FDate.isNull()) FDateStr = AppGlobals.Today19S;
                    //----------------------------------通貨レートを取得する-------------------
                    String TTableStr = "Left Join (select cu1.* from " + AppStartup.CurrTbl + " cu1,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where TDATE <= " + SqlHelper.MojiIns(FDateStr) + " group by CURRE) cu2 where cu1.CURRE=cu2.CURRE and cu1.TDATE=cu2.TDATE) cu on c.CURRE=cu.CURRE";
                    //cu側レートが0なら１それ以外はcu側レート
                    SurcCRate = SqlHelper.GetDcm("select " + SqlHelper.SQL.Case("cu.COPE", " when '/' then cu.CRATES * -1 ", SqlHelper.SQL.Case("cu.CRATES", " when 0 then 1", "cu.CRATES")) + " from " + AppStartup.CustTbl + " c " + TTableStr + " where c.CUST = " + SqlHelper.MojiIns(ReceData.Cust));
                    // The query takes, per currency, the newest rate dated on or before FDateStr.
                    // It negates the rate when COPE is '/' and maps a rate of 0 to 1. A zero
                    // result here is also turned into 1, so the multiplier is never zero.
                    if (SurcCRate == 0) { SurcCRate = 1; }

                    RActData.CRate = SurcCRate;
                }
                else
                {
                    // Outside the normal-rate path, the order's own rate is kept.
                    RActData.CRate = ReceData.CRate;//受注IDから取得する
                }
            }

            String JDateStr = "";
            // SearchByJDate 1 uses the order's JDATE; 0 or 2 use CDATE; anything else, or a
            // missing field, uses today.
            if (AppStartup.Network.SearchByJDate == 1 && ReceData.FieldExist("JDATE")) //受注基準日付設定が【受注納入日】で且つ 受注に納入日フィールドが存在する
            {
                JDateStr = ReceData.JDate; //受注の納入日
            }
            else if (AppStartup.Network.SearchByJDate.In(0, 2) && ReceData.FieldExist("CDATE")) //受注基準日付設定が【出荷確認日】で且つ 受注に出荷確認日フィールドが存在する
            {
                JDateStr = ReceData.CDate; //受注の出荷確認日
            }
            else { JDateStr = AppGlobals.Today19S; } //受注基準日付設定が上記以外なら、今の日時をいれる
            // The order's tax is copied only when the full order quantity is shipped and the
            // amount computed for that date equals UriageGaku. Otherwise the tax computed by
            // CheckRAct stays.
            if (ReceData.KeyVolume == RActData.UnitPrice && ReceData.KeyVolume == RActData.OriginalUnitPrice && AppStartup.Ui.CurrCustGF45(ReceData.KeyVolume * ReceData.Price, ReceData.Cust, JDateStr) == RActData.UriageGaku)
            {
                RActData.Tax = ReceData.Tax;
            }

            // TURIAGE always holds UriageGaku plus Tax.
            RActData.SetDcm("TURIAGE", RActData.UriageGaku + RActData.Tax);
            if (MainDh.Database.Table.Rows.Count > 0)
            {
                // The input date is stamped only when the main grid has rows.
                SqlHelper.SetTodayInputDate(RActData, false, false);
            }

            //--------------
            ReceiptRecordCopy = RActData.All;
        }
        /// <summary>
        /// Recomputes the quantities for a new shipment from the order. epd ends in UnitPrice and
        /// epe in OriginalUnitPrice, both clamped at zero or capped by KariVol. If no branch
        /// matches (a linked slip with class other than V/S/X), both stay 0.
        /// </summary>
        private void ComputeAllocation(ReceiptTableAccess epb, ref RActTable epc) //受注と出荷登録処理で 実績数量を再計算する
        {
            decimal epd = 0;
            decimal epe = 0;
            if (epc.AccountClass == "X")
            {
                //納品書登録の場合は、注文品目長は取らず受注−出荷未登録数−実績スリップ合計数を計算する
                epd = epb.ActualQuantityM - epb.ActualQuantity; //受注の移動推定数余りを取得する
                // Shipped V quantity (including A rows whose AKUBU2 is V) minus the quantity
                // already entered as X. Example: V rows 12 and X rows 5 give 7.
                epe = SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(epb.SOrder) + " and SEDA=" + epb.SlipNumber.ToString() + " and ((AKUBU=" + SqlHelper.MojiIns("V") + ")or(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("V") + "))") - SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(epb.SOrder) + " and SEDA=" + epb.SlipNumber.ToString() + " and ((AKUBU=" + SqlHelper.MojiIns("X") + ")or(AKUBU=" + SqlHelper.MojiIns("A") + " and AKUBU2=" + SqlHelper.MojiIns("X") + "))");

                if (AppStartup.Network.SetZaikJitu)
                {
                    decimal SurcZai = SqlHelper.GetDcm("select sum(ZAIKM) from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(epb.Code));
                    // With SetZaikJitu on, the result cannot exceed the ZAIKM stock total for the
                    // code.
                    epe = AppStartup.Ui.Small(epe, SurcZai); //数量でおかしくなるので在庫数で制限を掛ける
                }
            }
            else if (epb.LinkSlip.In(0) || !AppStartup.Network.CheckLinkSlipJitu)
            {
                // This branch handles orders with no linked slip, or runs when linked-slip
                // checking is turned off.
                if (epc.AccountClass.In("V"))
                {
                    if (epb.DoSeiban == (int)AppGlobals.eDoSeiban.Und) //受注登録の生かさ対象ではない（指示レベル：無し）
                    {
                        // Remaining order quantity against ActualQuantityM. Example: KeyVolume 10
                        // and ActualQuantityM 4 leave 6, capped by ZAIK stock when SetZaikJitu is
                        // on.
                        epd = epb.KeyVolume - epb.ActualQuantityM; //受注の移動推定数余りを取得する
                        if (AppStartup.Network.SetZaikJitu)
                        {
                            epd = AppStartup.Ui.Small(epd, SqlHelper.GetDcm("select sum(ZAIK) from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(epb.Code))); //数量でおかしくなるので在庫数で制限を掛ける
                        }
                        epe = epd;
                    }
                    else
                    {
                        // For other DoSeiban values the quantity already on the row is kept.
                        epe = epc.OriginalUnitPrice;
                        epd = epe;
                    }
                }
                else if (epb.DoSeiban == (int)AppGlobals.eDoSeiban.Und || AppStartup.Network.AllTourokMode == 1)
                {
                    // Remaining quantity measured against ActualQuantity; it also applies when
                    // AllTourokMode is 1.
                    epd = epb.KeyVolume - epb.ActualQuantity; //受注の実績数余りを取得する
                    if (AppStartup.Network.SetZaikJitu)
                    {
                        epd = AppStartup.Ui.Small(epd, SqlHelper.GetDcm("select sum(ZAIK) from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(epb.Code))); //数量でおかしくなるので在庫数で制限を掛ける
                    }
                    epe = epd;
                }
                else
                {
                    epe = epc.OriginalUnitPrice;
                    epd = epe;
                }
            }
            else if (epc.AccountClass.In("V", "S"))
            {
                // For a linked slip, TJITU of that slip sets the upper bound.
                decimal epf = SqlHelper.GetDcm("Select TJITU from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(epb.SOrder, epb.SlipNumber, 0));
                decimal epg;
                if (epc.AccountClass == "V")
                {
                    epd = epb.KeyVolume - epb.ActualQuantityM; //受注の移動推定数余りを取得する
                    epg = epb.ActualQuantityM;
                }
                else
                {
                    epd = epb.KeyVolume - epb.ActualQuantity; //受注の実績数余りを取得する
                    epg = epb.ActualQuantity;
                }
                // Smaller of the order remainder and the slip quantity not yet shipped, clamped at
                // 0. Example: remainder 6, TJITU 10 and 7 shipped give min(6,3)=3.
                epd = AppStartup.Ui.Small(epd, AppStartup.Ui.Large(0, (epf - epg))); //スリップ指示分の余り数
                epe = epd;
            }

            if (epb.KariVol == 0)
            { //受注の仮出荷数があるか
                // Without KariVol, negative results are clamped to zero.
                epc.UnitPrice = AppStartup.Ui.Large(epd, decimal.Zero);
                epc.OriginalUnitPrice = AppStartup.Ui.Large(epe, decimal.Zero);
            }
            else
            { //仮出荷数と計算報を比較して小さい方
                // With KariVol present, the smaller value wins. Example: KariVol 2 and remainder 5
                // give 2.
                epc.UnitPrice = AppStartup.Ui.Small(epb.KariVol, epd);
                epc.OriginalUnitPrice = AppStartup.Ui.Small(epb.KariVol, epe);
            }
        }
        /// <summary>
        /// For X rows, takes Hokan from the most recent V row (highest BUN) of the same order and
        /// slip.
        /// </summary>
        private void ResolveStorageLocation(ref RActTable epd)
        {
            if (epd.AccountClass == "X")
            {
                string epe;
                string epf;
                // Builds the fragments that limit the query to one row; one goes after select and
                // the other at the end of the where clause.
                SqlHelper.SQL.MakeTopStr(1, out epe, " and ", out epf);
                String epg = SqlHelper.GetStr("select " + epe + " HOKAN from " + AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(epd.SOrder) + " and SEDA=" + epd.SlipNumber.ToString() + " and AKUBU=" + SqlHelper.MojiIns("V") + epf + " order by BUN desc");
                // If no V row exists, Hokan is left as it is.
                if (epg.isNotNull())
                {
                    epd.Hokan = epg;
                }
            }
        }


        /// <summary>
        /// Sets both quantities to the link-table remainder for the row's iPOrder/iEda, capped by
        /// SActZan and never below 0.
        /// </summary>
        public void SeibanHikiateZan(ref RActTable Rd, decimal SActZan)
        {
            SalesLinkLedger dt = new SalesLinkLedger();
            PurchaseLinkLedger dt2 = new PurchaseLinkLedger();
            decimal dt3 = 0;
            decimal LnkPShvol = 0;
            decimal LnkSShvol = 0;

            // Every LnkP allocation for the row's iPOrder/iEda, with its SEIBAN/BEDA.
            if (dt2.GetSQL(" select HVOL,SEIBAN,BEDA from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakePOrderEStr(Rd.iPOrder, Rd.iEda, "")))
            {
                do
                {
                    // An LnkP row counts only if this order and slip have an LnkS row with the
                    // same SEIBAN/BEDA. HVolume is read from the first LnkS row returned.
                    if (dt.GetSQL("select HVOL from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSOrderEStr(Rd.SOrder, Rd.SlipNumber, "") + " and " + SqlHelper.MakeSeibEStr(dt2.Seiban, dt2.BEda)))
                    {
                        LnkSShvol += dt.HVolume;
                        LnkPShvol += dt2.HVolume;
                    }
                } while (dt2.Next());
            }
            // Quantity already shipped for this order, slip and iPOrder with the row's class.
            dt3 = SqlHelper.GetDcm(" select SUM(JITU0) from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(Rd.SOrder, Rd.SlipNumber, "") + " and " + SqlHelper.MakeIPOrderEStr(Rd.iPOrder, Rd.iEda, "") + " and AKUBU= " + SqlHelper.MojiIns(Rd.AccountClass));

            // Example: SActZan 10, LnkS 6, LnkP 8 and 2 shipped give min(10, min(6,8)-2)=4.
            Rd.OriginalUnitPrice = AppStartup.Ui.Small(SActZan, AppStartup.Ui.Small(LnkSShvol, LnkPShvol) - dt3);
            Rd.UnitPrice = Rd.OriginalUnitPrice;
            // A negative remainder, from shipping more than was linked, is turned into 0.
            if (Rd.OriginalUnitPrice <= 0) { Rd.OriginalUnitPrice = 0; Rd.UnitPrice = 0; }
        }
        /// <summary>
        /// Applies the item's default classes. The item's class is used only if it and the current
        /// selection are both in jSeikiKubuSet and the user has write rights for that class.
        /// AccountClass2 uses the item default when one is set.
        /// </summary>
        public void AKUBUSet(String Code, string Hokan, RActTable RActData, TItemMemoryRc ItemRc)
        {
            // In read mode no class is changed.
            if (AppGlobals.TextReadWrite == true)
            {
                return;
            } //閲覧の場合は何もしない
            if (Code.isNotNull())
            {
                // Reads Records.ItemRc, not the ItemRc parameter.
                string Kubu = Records.ItemRc.DefaultJKu.ToUpper();//AKUBU;
                string Kubu2 = Records.ItemRc.DefaultJKu2;//AKUBU2

                if (Kubu.Trim().isNull())
                {//デフォルト指定なし
                    // With no item default, the class editor keeps the current selection.
                    AkubuEditor._StrVal = akubuValue;
                }
                else if (Kubu.In(AppGlobals.jSeikiKubuSet) && akubuValue.In(AppGlobals.jSeikiKubuSet))
                {
                    // Each class button is clicked only when the user has write rights for that
                    // class's input; without rights AccountClass stays unchanged.
                    if (Kubu.In("S") && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcJInpt_S))
                    {
                        RActData.AccountClass = Kubu;
                        SharedState.Vocabulary.Click(BtnList_S, true);
                    }
                    else if (Kubu.In("V") && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcJInpt_V))
                    {
                        RActData.AccountClass = Kubu;
                        SharedState.Vocabulary.Click(BtnList_V, true);
                    }
                    else if (Kubu.In("X") && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcJInpt_X))
                    {
                        RActData.AccountClass = Kubu;
                        SharedState.Vocabulary.Click(BtnList_X, true);
                    }
                }
                if (Kubu2.Trim().isNull())
                {//デフォルト指定なし
                    // Without an item default for the second class, the editor's value is used.
                    RActData.AccountClass2 = Akubu2Editor._Value;
                }
                else
                {
                    RActData.AccountClass2 = Kubu2;
                }
            }
        }

        /// <summary>
        /// Colors input fields: the three IPORDER fields get fixed settings, and required, empty,
        /// editable fields get RequiredColor. SORDER, CODE and CUST also turn NoFixReadOnlyColor
        /// when read-only.
        /// </summary>
        public void On_SetRequiredColor(bool OnNullErr = true)
        {
            //登録種別の指示レベルが【無】以外において、登録指示レベルが【無】か【受注登録のみ】以外で色設定
            if (!Records.ItemRc.DoSeiban.NotIn(0) && !Records.ItemRc.DoRirekiKo.NotIn(0))
            {
                // Runs when both DoSeiban and DoRirekiKo of the item are 0 (the double negation
                // reduces to In(0)), and applies the same flags to IPORDER, IEDA and IBUN.
                SubDh.SetReadOnlyAndColor(false, true, true, true, "IPORDER");
                SubDh.SetReadOnlyAndColor(false, true, true, true, "IEDA");
                SubDh.SetReadOnlyAndColor(false, true, true, true, "IBUN");
            }
            //入力可能色設定
            foreach (EditDbControl ced in PnlBaseSub.Panel1.Controls)
            {
                // Required color only for fields in RequiredList that are empty and editable.
                // Other fields are reset to white only if they currently show RequiredColor, so
                // other colors stay.
                if (SubDh.RequiredList.Contains(ced._DataField) && ced._Value.isNull() && (!ced._ReadOnly))
                {
                    ced._BackColor = AppGlobals.RequiredColor;
                }
                else if (ced._BackColor == AppGlobals.RequiredColor)
                {
                    ced._BackColor = Color.White;
                }
            }
            //受注IDが入力できない場合のみ白系
            EditDbControl CEd = SubDh.FindEditDb("SORDER", false);
            // SORDER, CODE and CUST share one rule: NoFixReadOnlyColor when read-only,
            // RequiredColor when the menu option is on and the value is empty, otherwise white.
            if (CEd._ReadOnly)
            {
                CEd._BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            else if (MenuColorRequiredField.Checked && SubData.SOrder.isNull() && (!CEd._ReadOnly))
            {
                CEd._BackColor = AppGlobals.RequiredColor;
            }
            else
            {
                CEd._BackColor = Color.White;
            }
            //コードが入力できない場合のみ白系
            CEd = SubDh.FindEditDb("CODE", false);
            if (CEd._ReadOnly)
            {
                CEd._BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            else if (MenuColorRequiredField.Checked && SubData.Code.isNull() && (!CEd._ReadOnly))
            {
                CEd._BackColor = AppGlobals.RequiredColor;
            }
            else
            {
                CEd._BackColor = Color.White;
            }
            //取引先が入力できない場合のみ白系
            CEd = SubDh.FindEditDb("CUST", false);
            if (CEd._ReadOnly)
            {
                CEd._BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            else if (MenuColorRequiredField.Checked && SubData.Cust.isNull() && (!CEd._ReadOnly))
            {
                CEd._BackColor = AppGlobals.RequiredColor;
            }
            else
            {
                CEd._BackColor = Color.White;
            }
            //出荷数が入力できない場合のみ白系
            CEd = SubDh.FindEditDb("JITU", false);
            // JITU counts as empty when UnitPrice is 0; it has no read-only color, so a read-only
            // field ends up white.
            if (MenuColorRequiredField.Checked && SubData.UnitPrice == 0 && (!CEd._ReadOnly))
            {
                CEd._BackColor = AppGlobals.RequiredColor;
            }
            else
            {
                CEd._BackColor = Color.White;
            }
            //出荷日が入力できない場合のみ白系
            CEd = SubDh.FindEditDb("FDATE", false);
            // FDATE follows the same rule as JITU, based on a null date.
            if (MenuColorRequiredField.Checked && SubData.FDate.isNull() && (!CEd._ReadOnly))
            {
                CEd._BackColor = AppGlobals.RequiredColor;
            }
            else
            {
                CEd._BackColor = Color.White;
            }
        }
        /// <summary>
        /// 必須ハイライト();
        /// </summary>
        public override void On_MenuColorRequiredField_Click(object sender, EventArgs e)
        {
            // Toggles the menu check before recoloring, so ColorField and the calls below see the
            // new state.
            MenuColorRequiredField.Checked = !MenuColorRequiredField.Checked;
            ColorField();
            // While Change is set, required colors are reapplied; otherwise they are switched off.
            if (Change)
            {
                SubDh.SetRequiredColor(false);
            }
            else
            {
                SubDh.SetRequiredColorOff();
            }
        }
    }
}
