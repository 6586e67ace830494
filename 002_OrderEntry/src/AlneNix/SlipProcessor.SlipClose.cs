/*
 * Fills in new order slips and closes existing ones through the shared Db, Calendar and config
 * objects, writing to the slip (SlipTbl), allocation (HikiTbl) and log tables with composed SQL.
 * Slip creation derives quantities, dates, tax and a new order number from a parent slip, the item
 * record, and the vendor and receiving section records. Closing trims or deletes the slip rows
 * under one order, branch and process filter, then cuts the matching allocation rows down to their
 * actuals, logs them and reapplies automatic approval. Project-import calls pass a second slip
 * record; it switches closing to reducing HVOL or re-tagging SEIBAN and BEDA instead of closing
 * outright. Whenever AppGlobals.TextReadWrite is set, user dialogs are skipped and the step goes
 * ahead as if it had been confirmed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace AlneNix
{
    public partial class SlipProcessor
    {
        /// <summary>
        /// 伝票の入力既定値セットかつ伝票発注関連の計算をコントロールから抜き出して共通化
        /// </summary>
        /// <param name="OyaRc">親のサブ伝票レコード</param>
        /// <param name="NewRc">新規のサブ伝票レコード</param>
        /// <param name="ItemRc">親の品テーブルのレコード</param>
        /// <param name="DoSetJikaTank">自家消費先の単価自動読込をするかどうか</param>
        /// <param name="DoLotMatome">親が新規に発注点を割り込んだ時の数量まとめ処理をやるかどうか</param>
        public void SetSlip(TSlipRc OyaRc, ref TSlipRc NewRc, TItemMemoryRc ItemRc, bool DoSetJikaTank, bool DoLotMatome = false)
        {
            // Section record of the vendor. It supplies the Rate and the Gku used by the
            // own-consumption price lookup. For non-supply slips, its DesName also numbers the
            // order.
            TSectRc matomehou = default(TSectRc);
            // Section record of the receiving Bumo. Its CaleN calendar shifts PDate, and for
            // supply slips its DesName numbers the order.
            TSectRc UkeMotoSect = default(TSectRc);

            //■Bumo　空文字列であればItemから
            if (TextExtensions.isNullBumo(NewRc.Bumo))
                NewRc.Bumo = ItemRc.Bumo;
            // Vendor and Hokan default the same way. All three must be set before the GetSectRc
            // lookups below, which read NewRc.Vendor and NewRc.Bumo.
            if (TextExtensions.isNullBumo(NewRc.Vendor))
                NewRc.Vendor = ItemRc.Vendor;
            if (TextExtensions.isNullBumo(NewRc.Hokan))
                NewRc.Hokan = ItemRc.Hokan;

            Db.GetSectRc(NewRc.Vendor, ref matomehou, true, true);
            Db.GetSectRc(NewRc.Bumo, ref UkeMotoSect, true, true);
            // HikiVol keeps the requested KVol from before lot grouping, so HVol can still follow
            // the real need.
            decimal HikiVol;//まとめを行う前のKVol

            //■KVOL

            HikiVol = NewRc.KVol;
            if (DoLotMatome)//発注点割り込み時の数量まとめ処理を行う場合
            {
                // LotMatome regroups the requested quantity using the item's lot count and two lot
                // sizes. This only happens when the caller asks for order-point grouping.
                NewRc.KVol = Db.LotMatome(NewRc.KVol, ItemRc.LotCount, ItemRc.LotSize, ItemRc.LotSize2, false, true);
            }
            // KVol0 is the quantity with the item's defect allowance removed by FuryouNasiVol. It
            // is based on KVol after any grouping.
            NewRc.KVol0 = Calendar.FuryouNasiVol(NewRc.KVol, ItemRc.Furyou);
            NewRc.HVol = NewRc.KVol0;
            // With grouping and no serial blocks, HVol is recomputed from the ungrouped HikiVol.
            // For example, if LotMatome turns a KVol of 7 into 10, KVol0 comes from 10 but HVol
            // comes from 7.
            if (DoLotMatome && ItemRc.SerialBlockCount == 0)
            {
                NewRc.HVol = Calendar.FuryouNasiVol(HikiVol, ItemRc.Furyou);

            }

            //■納期

            NewRc.ODate = NewRc.NDate;//ODATEは発注時に設定．発注されていないので現在のNDATE
            // PDate is NDate shifted by the lead time that CalcKouki derives from the item's two
            // expiry periods, its unit lead time and the final KVol. The shift counts days on the
            // receiving section's calendar, which is why Bumo must be defaulted first.
            NewRc.PDate = Calendar.OiageDate(NewRc.NDate, Calendar.CalcKouki(ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, NewRc.KVol), UkeMotoSect.CaleN);
            NewRc.YDate = AppGlobals.Today19S;//発注日がなくなるので入力日にする。

            // Opt, Seiban and BEda follow the parent slip. The multiple, seiban and history flags
            // follow the item.
            NewRc.Opt = OyaRc.Opt;
            NewRc.DoFukusuu = ItemRc.DoMultiple;
            NewRc.DoSeiban = ItemRc.DoSeiban;
            NewRc.DoRirekiOya = ItemRc.DoRirekiOya;
            NewRc.DoRirekiKo = ItemRc.DoRirekiKo;


            // A new slip starts with no link.
            NewRc.LinkSlip = 0;

            NewRc.Seiban = OyaRc.Seiban;
            NewRc.BEda = OyaRc.BEda;
            //■NBumo
            if (TextExtensions.In(ItemRc.DoMultiple, AppGlobals.NextBumoSet))
            {
                NewRc.NextBumo = OyaRc.Bumo;
            }
            else
            {
                NewRc.NextBumo = ItemRc.NextBumo;
            }
            if (TextExtensions.isNull(NewRc.NextBumo))
            {
                NewRc.NextBumo = AppGlobals.NotNextBumo;
            }
            // The rate always comes from the vendor section.
            NewRc.Rate = matomehou.Rate;

            // Own-consumption destinations take their price through ReadJikaTankForSlip, keyed by
            // the vendor section's Gku. Other slips get a tax computation only when a price record
            // TID is set; a TID of 0 leaves Tax as it was.
            if (DoSetJikaTank)//自家消費先の場合
            {
                ReadJikaTankForSlip(matomehou.Gku, ref NewRc, true, false, false);
            }
            else if (NewRc.TID > 0)//自家消費先でない外注材料費の単価参照
            {
                TankTable OrgDs = new TankTable();
                // If no price row matches the TID, Tax is not recomputed.
                if (OrgDs.GetSQL("select VENDOR,TAXKUBU,PRICE,TAXRATE from " + AppStartup.TankTbl + " where TID=" + NewRc.TID.ToString()))
                {
                    string YDate = "";
                    // The date for the tax lookup follows config.SearchTankDateHouhou. A value of
                    // 0 takes YDate, 1 takes NDate, and 2 defers to the vendor section's
                    // TANKSEARCHKU with the same 0 and 1 meanings; anything else takes today.
                    // YDate was set to today just above, so mode 0 also yields today here.
                    if (config.SearchTankDateHouhou == 0)//Yまで
                    {
                        YDate = NewRc.YDate;
                    }
                    else if (config.SearchTankDateHouhou == 1)//Nまで
                    {
                        YDate = NewRc.NDate;
                    }
                    else if (config.SearchTankDateHouhou == 2)//仕入先による
                    {
                        // For this per-vendor setting, a value of 2 or more falls through to
                        // today's date.
                        int TANKSEARCHKU = Db.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + Db.MojiIns(NewRc.Vendor));
                        if (TANKSEARCHKU == 0)
                        {
                            YDate = NewRc.YDate;
                        }
                        else if (TANKSEARCHKU == 1)
                        {
                            YDate = NewRc.NDate;
                        }
                        else//２以上は今日
                        {
                            YDate = AppGlobals.Today19S;
                        }
                    }
                    else//当日
                    {
                        YDate = AppGlobals.Today19S;
                    }
                    // Tax is written into NewRc.Tax from the price row's vendor, tax class, unit
                    // price and tax rate, applied to the final KVol.
                    Db.GetTax(OrgDs.Vendor, OrgDs.TaxClass, OrgDs.Price, NewRc.KVol, 0, OrgDs.TaxRate, YDate, out NewRc.Tax, false);
                }
            }

            //■承認日時、承認キー、承認者
            NewRc.ApproveDate = "";
            // Approval fields are cleared, so a slip built from a copied record never carries an
            // earlier approval.
            NewRc.ApproveKey = "";
            NewRc.Approver = "";

            // Supply-type slips (DoFukusuu in SikyuuSet) draw the new order number from the
            // receiving section's DesName, and all others from the vendor's. DoFukusuu was copied
            // from the item above, so the item decides which section numbers the order.
            if (TextExtensions.In(NewRc.DoFukusuu, AppGlobals.SikyuuSet))
            {
                NewRc.POrder = Db.GetNewPOrder(UkeMotoSect.DesName, NewRc.DoFukusuu);
            }
            else
            {
                NewRc.POrder = Db.GetNewPOrder(matomehou.DesName, NewRc.DoFukusuu);
            }
        }
        /// <summary>
        /// 引当材料表の仕入先に工程入庫を割当
        /// </summary>
        public void SetHikiWCode(TSlipRc src, TItemMemoryRc irc)
        {
            // 新規登録した伝票が対象なのでTJITUの条件はなしで良い
            if (irc.KoutHiki != 0)
            {
                // Only items with process allocation (KoutHiki not 0) are touched. With a JCode,
                // the process code is read from the slip table; otherwise the slip's own WCode is
                // written.
                if (irc.KoutHiki != 0 && TextExtensions.isNotNull(src.JCode))
                {
                    String cond = "";
                    // Only process rows with a positive KVOL qualify, so rows already zeroed by
                    // closing are skipped.
                    cond = " and KVOL>0";
                    //作業起票画面から起票した工程の伝票の発注先を引当の手配工程欄に入れる
                    SlipTable oyaslip = new SlipTable();
                    // Joins the slip table to the smallest positive KBAN among rows of the same
                    // POrder and PEda, and reads that row's WCODE and VENDOR. If no row matches,
                    // no allocation is updated.
                    if (oyaslip.GetSQL("select s.WCODE,s.VENDOR from " + AppStartup.SlipTbl + " s,(select min(KBAN) as MINKBAN from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEStr(src.POrder, src.PEda, "") + " and KBAN>0" + cond + ") s2 where s.PORDER=" + Db.MojiIns(src.POrder) + " and PEDA=" + src.PEda.ToString() + " and s.KBAN=s2.MINKBAN"))
                    {
                        // hokan stays empty unless both the config option and the parent pick
                        // class apply. In that case a CASE sets HOKAN to the vendor only for rows
                        // whose PICKKU is 2, 3, 12 or 13, and keeps HOKAN elsewhere.
                        String hokan = "";
                        //工程引当の手配工程に発注先を記録する場合、親伝票ならばPICKKUが2,3,12,13はHOKANも発注先へ
                        if (config.MakePickToKoutHikiVendor && TextExtensions.In(src.PickKu, AppGlobals.PickOyaSet))
                            hokan = ",HOKAN=" + Db.SQL.Case("", new WhenThenPair("PICKKU in (2,3,12,13)", Db.MojiIns(oyaslip.Vendor)), "HOKAN");

                        // Every allocation row of the order and branch gets the chosen WCODE and a
                        // fresh input date, except rows whose PSUMI equals "Q".
                        Db.ExeSQL(
                            "update " + AppStartup.HikiTbl + " set WCODE=" + Db.MojiIns(oyaslip.WCode) + hokan + Db.SetInputDate(false) +
                            " where " + Db.MakePOrderEStr(src.POrder, src.PEda, "") + " and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q")));
                    }
                }
                else
                {
                    //自工程登録でなければSlipにセットされている工程コードを引当HIKIに書き込む（無い場合は消去）
                    Db.ExeSQL(
                        "update " + AppStartup.HikiTbl + " set WCODE=" + Db.MojiIns(src.WCode) + Db.SetInputDate(false) +
                        " where " + Db.MakePOrderEStr(src.POrder, src.PEda, "") + " and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q")));
                }
            }
        }
        /// <summary>
        /// 引数の工程番号がすべて"ALL"であるか？
        /// </summary>
        /// <param name="dCode">工程番号</param>
        /// <returns>"ALL"であればfalse 違ったらtrue</returns>
        public bool NotAllBumo(string dCode)
        {
            bool ret = true;
            // The result stays false unless a row below proves otherwise, so a code with no
            // matching rows yields false.
            ret = false;
            PrtsTable dBase = new PrtsTable();
            try
            {
                // Reads the component rows of dCode whose BUMO is not "ALL", or that carry NOKANRI
                // 9 on the part or on the child item. Sorting by BUMO descending sets the order in
                // which rows are visited.
                if (dBase.GetSQL("select KCODE,p.NOKANRI as PNOKANRI,i.NOKANRI as INOKANRI from " + AppStartup.PrtsTbl + " p," + AppStartup.ItemTbl + " i where p.CODE="
                    + Db.MojiIns(dCode) + " and (" + AppStartup.LedgerDb.NotEqOrNull("p.BUMO", Db.MojiIns("ALL")) + " or p.NOKANRI=9 or (KCODE=i.CODE and i.NOKANRI=9)) order by p.BUMO desc"))
                {
                    do
                    {
                        // A row whose part and item NOKANRI both differ from 9 settles the answer
                        // as true at once.
                        if (dBase.GetInt("PNOKANRI") != 9 && dBase.GetInt("INOKANRI") != 9)
                        {
                            ret = true;
                            break;
                        }
                        // Otherwise the child KCODE is checked the same way, recursively and depth
                        // first. A true anywhere below makes this level true.
                        if (NotAllBumo(dBase.KCode))
                        {
                            ret = true;
                            break;
                        }
                    } while (dBase.Next());
                }
            }
            finally
            {
                // Free runs in finally, so the result set is released on break, on normal end, or
                // when a nested call throws.
                dBase.Free();
            }

            return ret;
        }
        /// <summary>
        /// 伝票の締め
        /// </summary>
        /// <param name="CloseRc">伝票レコード</param>
        /// <param name="DoDelete">伝票を削除するかどうか</param>
        /// <param name="DoSeik">整備処理を行うかどうか</param>
        /// <param name="Domsg">締め処理メッセージを表示するかどうか</param>
        /// <param name="FromProjForProccesCount">プロジェクト取込で実際に更新件数を見るなら与える</param>
        /// <param name="FromProjCloseOyaLotAri">プロジェクト取込締めで親にロットまとめ減ありか</param>
        public bool CloseShori(TSlipRc CloseRc, bool DoDelete, bool DoSeik,
            bool Domsg = true, bool FromProjForProccesCount = false, TSlipRc FromProjCloseSlipRc = default(TSlipRc), bool FromProjCloseLotAri = false,
            bool FromProjCloseOyaLotAri = false, bool FromProjCloseSlipNotMyTehai = false, bool MentHiki = true, bool fromPInptDel = false)
        {
            // CloseContext carries the slip, its owner, the flags and the SQL filter shared with
            // its helpers Validate, UpdateStock and SendSlipsToHost.
            CloseContext context = new CloseContext();
            context.Slip = CloseRc;
            context.Owner = this;
            // Only a FromProjCloseSlipRc that has a POrder marks this as a project-import close;
            // the project branches below test this flag.
            bool cIsForProjMentHiki = TextExtensions.isNotNull(FromProjCloseSlipRc.POrder);
            // IsChecked requires no actuals (TJitu and TJituM both 0). It also requires either a
            // PSumi outside cPSumiSet, or MakeCloseDenp off with the record deletable by Del0KVol
            // or IsDelCloseRecord and the call not a plain counting import. It later chooses
            // deleting over trimming.
            context.IsChecked = context.Slip.TJitu == 0 && context.Slip.TJituM == 0 && (TextExtensions.NotIn(context.Slip.PSumi, AppGlobals.cPSumiSet)
            || (config.MakeCloseDenp == false && (config.Del0KVol || Db.IsDelCloseRecord(context.Slip)) && (cIsForProjMentHiki || FromProjForProccesCount == false)));
            // Saved tracks the latest database step. Each write sets it from count >= 0, so a
            // negative count is treated as failure and pooled as an error.
            context.Saved = true;
            // This becomes the method's result: true only when process rows are deleted under a
            // JCode below.
            bool bhikitjituzero = false;
            context.Flagged = false;
            context.HasLinked = false;
            int count = 0;
            // mrc14 holds how many allocation rows have no actuals, so they can be taken out of
            // the update count.
            int mrc14 = 0;
            HikiTable HikiDsMenNokori = new HikiTable();
            THikiRc HikiRc = default(THikiRc);
            TItemMemoryRc ItemRc = default(TItemMemoryRc);

            // This text identifies the order, branch, process number and item in every error and
            // cancel message below.
            context.Message = MessageTranslator.TransMsg(352) + context.Slip.POrder + MessageTranslator.TransMsg(2) + context.Slip.PEda + MessageTranslator.TransMsg(29915) + context.Slip.KBan + MessageTranslator.TransMsg(118) + context.Slip.Code;

            // The SlipName wording depends on whether the slip will be deleted (IsChecked) or this
            // is a counting import.
            if (context.IsChecked || (cIsForProjMentHiki == false && FromProjForProccesCount))
                context.SlipName = MessageTranslator.TransMsg(3772);
            else
                context.SlipName = MessageTranslator.TransMsg(536);

            // A slip without a POrder ends processing through Err.Exit, since every filter below
            // is keyed on it.
            if (TextExtensions.isNull(context.Slip.POrder))
            {
                AppStartup.Err.Exit(context.SlipName + MessageTranslator.TransMsg(31550));
            }

            decimal dNewKVol = 0;
            string hWhere;
            // A process row (KBan > 0) is closed for its own KBAN, while allocations are matched
            // by order, branch and the slip's WCode. A header row (KBan 0) covers the whole order
            // and branch for both filters.
            if (context.Slip.KBan > 0)
            {
                context.Filter = Db.MakePOrderEKStr(context.Slip.POrder, context.Slip.PEda, context.Slip.KBan);
                hWhere = Db.MakePOrderEWStr(context.Slip.POrder, context.Slip.PEda, context.Slip.WCode);
            }
            else
            {
                context.Filter = Db.MakePOrderEStr(context.Slip.POrder, context.Slip.PEda);
                hWhere = Db.MakePOrderEStr(context.Slip.POrder, context.Slip.PEda);
            }
            // sWhere starts equal to Filter and is narrowed later for the approval pass.
            string sWhere = context.Filter;

            Db.GetItemRc(context.Slip.Code, context.Slip.Bumo, ref ItemRc);

            // This applies when closing the first process step of an item with KoutHiki 1. Its
            // allocations would otherwise keep this step's WCODE, so they are handed on before
            // closing.
            if (context.Slip.KBan > 0 && ItemRc.KoutHiki == 1 && context.Slip.KBan == Db.GetMinKBan(context.Slip.POrder, context.Slip.PEda, context.Slip.WCode, true))
            {
                // With no actuals, the user must confirm. The allocations then move to the next
                // process step if it has no actual quantity, or else to the header slip (KBAN 0).
                if (context.Slip.TJitu == 0)
                {
                    if (AppGlobals.TextReadWrite || Calendar.MsgDlg(MessageTranslator.TransMsg(38377) + "\r\n"
                        + MessageTranslator.TransMsg(38378) + "\r\n"
                        + MessageTranslator.TransMsg(38440) + "\r\n"
                        + MessageTranslator.TransMsg(38441) + "\r\n"
                        + MessageTranslator.TransMsg(20577)))
                    {
                        // nextkban becomes -1 when the next step's row is not found or already has
                        // actual quantity, which sends control to the header fallback.
                        int nextkban = Db.GetNextKBan(context.Slip.POrder, context.Slip.PEda, context.Slip.KBan);
                        SlipTable OyaSlip = new SlipTable();
                        if (nextkban > 0)
                        {
                            if (OyaSlip.GetSQL("select WCODE,KVOL,TJITU from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(context.Slip.POrder, context.Slip.PEda, nextkban)))
                            {
                                if (OyaSlip.ActualQuantity == 0)
                                {
                                    Db.ExeSQL(
                                        "update " + AppStartup.HikiTbl + " set WCODE=" + Db.MojiIns(OyaSlip.WCode) + Db.SetInputDate(false) +
                                        " where " + hWhere);
                                }
                                else
                                    nextkban = -1;
                            }
                            else
                                nextkban = -1;
                        }

                        if (nextkban <= 0)
                        {
                            // Falls back to the header row's WCODE. If there is no header row, the
                            // close aborts through Err.Exit.
                            if (OyaSlip.GetSQL("select WCODE,KVOL,TJITU from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(context.Slip.POrder, context.Slip.PEda, 0)))
                            {
                                Db.ExeSQL(
                                        "update " + AppStartup.HikiTbl + " set WCODE=" + Db.MojiIns(OyaSlip.WCode) + Db.SetInputDate(false) +
                                        " where " + hWhere);
                            }
                            else
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(38442) + "\r\n" + context.Message);
                        }
                    }
                    else
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(38381));
                }
                else if (AppGlobals.TextReadWrite == false && Calendar.MsgDlg(MessageTranslator.TransMsg(38382) + "\r\n"
                            + MessageTranslator.TransMsg(38383) + "\r\n"
                            + MessageTranslator.TransMsg(38384)) == false)
                {
                    // With actuals already recorded, only a confirmation is needed and the
                    // allocations keep their WCODE. Declining cancels the run.
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(38385));
                }
            }

            // Validate runs after the process hand-over and before any confirmation or slip write.
            // HasLinked and Flagged are read below as they stand after it.
            context.Validate();

            // The close confirmation appears only when messages are wanted, the session is
            // interactive, and the slip is fully delivered (KVol <= TJitu) or linked. The
            // non-short-circuit | evaluates both sides but gives the same result as ||.
            if (Domsg && !AppGlobals.TextReadWrite && ((context.Slip.KVol <= context.Slip.TJitu) | context.HasLinked))
            {
                // A project import asks only when the import covers all of HVol and the slip is
                // the caller's own arrangement.
                if (!cIsForProjMentHiki || (context.Slip.HVol <= FromProjCloseSlipRc.KVol && !FromProjCloseSlipNotMyTehai))
                {
                    string headMsg;
                    // A slip that is still open can only reach this point through HasLinked, so it
                    // gets a different header text from a fully delivered one.
                    if (context.Slip.KVol > context.Slip.TJitu)
                        headMsg = MessageTranslator.TransMsg(47105);
                    else
                        headMsg = MessageTranslator.TransMsg(36657);
                    if (!Calendar.MsgDlg(headMsg + "\r\n" + MessageTranslator.TransMsg(36658) + "\r\n" + MessageTranslator.TransMsg(36659) + "\r\n"
                        + Db.MakeCodePOrderEKMsg(context.Slip.Code, context.Slip.POrder, context.Slip.PEda, context.Slip.KBan)))
                    {
                        // Declining cancels the whole run for project imports and for input
                        // deletions. Other callers get false before any slip row or stock is
                        // changed.
                        if (cIsForProjMentHiki)
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42867) + MessageTranslator.TransMsg(2277) + "=" + context.Slip.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + context.Slip.BEda.ToString());
                        else if (fromPInptDel)
                            AppStartup.Err.CancelProc(context.SlipName + MessageTranslator.TransMsg(29786) + "\r\n" + context.Message);
                        else
                            return false;
                    }
                }
            }

            // A separate processor built from the same config does the plan update and the pick
            // cleanup below.
            SlipProcessor worker = new SlipProcessor(config);

            if (context.Slip.KBan == 0)
            {
                // Only header slips adjust stock here.
                context.UpdateStock();
            }

            // When exactly one process row with a positive KVOL remains for the order and branch,
            // the header's JCODE is blanked.
            if (context.Slip.KBan > 0 && Db.GetInt("select count(*) from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEStr(context.Slip.POrder, context.Slip.PEda) + " and KBAN>0 and KVOL>0") == 1)
            {
                Db.ExeSQL("update " + AppStartup.SlipTbl + " set JCODE=" + Db.MojiIns("") + Db.SetInputDate(false) + " where " + Db.MakePOrderEKStr(context.Slip.POrder, context.Slip.PEda, 0));
            }

            string where2 = "";
            // Project import with lot grouping on the parent: quantities stay as they are. A note
            // with the closed KVol is put in front of SYSNOTE (cut to 1000 characters), and the
            // rows are re-tagged when the import belongs to another SEIBAN or BEDA.
            if (cIsForProjMentHiki && FromProjCloseOyaLotAri)
            {
                string sysnote = Calendar.CutStr(context.SlipName + MessageTranslator.TransMsg(31559) + Calendar.ConvS(context.Slip.KVol) + " " + context.Slip.SysNote, 1000);
                if (context.Slip.Seiban != FromProjCloseSlipRc.Seiban || context.Slip.BEda != FromProjCloseSlipRc.BEda)
                    where2 = ",SEIBAN = " + Db.MojiIns(FromProjCloseSlipRc.Seiban) + ",BEDA = " + FromProjCloseSlipRc.BEda;
                else
                    where2 = "";
                count = Db.ExeSQL("update " + AppStartup.SlipTbl + " Set SYSNOTE=" + Db.MojiIns(sysnote) + where2 + Db.SetInputDate(false) + " where " + context.Filter);
                if (FromProjForProccesCount && count > 0)
                    AppGlobals.ProjTorikomiSlipModCount += count;
            }
            else if (cIsForProjMentHiki && (context.Slip.HVol > FromProjCloseSlipRc.KVol || FromProjCloseSlipNotMyTehai))
            {
                if (FromProjCloseLotAri && (context.Slip.Seiban != FromProjCloseSlipRc.Seiban || context.Slip.BEda != FromProjCloseSlipRc.BEda))
                    where2 = ",SEIBAN=" + Db.MojiIns(FromProjCloseSlipRc.Seiban) + ",BEDA=" + FromProjCloseSlipRc.BEda;
                else if (FromProjCloseSlipNotMyTehai && context.Slip.HVol - FromProjCloseSlipRc.KVol == 0)
                    where2 = ",SEIBAN=" + Db.MojiIns(FromProjCloseSlipRc.Seiban) + ",BEDA=" + FromProjCloseSlipRc.BEda;
                else
                    where2 = "";
                count = Db.ExeSQL("update " + AppStartup.SlipTbl + " Set HVOL=HVOL-" + Db.KakkoF(FromProjCloseSlipRc.KVol) + where2 + Db.SetInputDate(false) + " where " + context.Filter);
                if (FromProjForProccesCount && count > 0)
                    AppGlobals.ProjTorikomiSlipModCount += count;
            }
            else
            {
                //■伝票の締め
                if (context.IsChecked && (config.Del0KVol || Db.IsDelCloseRecord(context.Slip)))
                {
                    // Deletable slips are removed only when deletion was requested or in
                    // TextReadWrite mode. Otherwise this branch writes nothing and the rows stay
                    // as they are.
                    if (DoDelete || AppGlobals.TextReadWrite)
                    {
                        if (AppStartup.Opt.SCM)
                            context.SendSlipsToHost(context.Filter, 0);
                        count = Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + context.Filter);
                        if (FromProjForProccesCount && count > 0)
                            AppGlobals.ProjTorikomiSlipDelCount += count;
                        // A negative count from ExeSQL counts as failure. The deleted slip is then
                        // logged in Del mode from the in-memory record passed in.
                        context.Saved = 0 <= count;

                        SlipTable SlipDs = new SlipTable();
                        SlipDs.AddRow();
                        SlipDs.Put(context.Slip);
                        SlipDs.InsertLogATrn(context.Slip, context.Slip, TDMode.Del);

                        if (context.Saved == false)
                            AppStartup.Err.Pool(context.SlipName + MessageTranslator.TransMsg(31558), context.Message);
                    }
                }
                else
                {
                    // Otherwise the slip is trimmed rather than removed. A Del log entry is still
                    // written when deletion was requested.
                    if (DoDelete || AppGlobals.TextReadWrite)
                    {
                        SlipTable SlipDs = new SlipTable();
                        SlipDs.AddRow();
                        SlipDs.Put(context.Slip);
                        SlipDs.InsertLogATrn(context.Slip, context.Slip, TDMode.Del);
                    }

                    string where3 = "";
                    string where4 = "";
                    string where5 = "";

                    // PSUMI "D" marks a slip that is not linked and closed short of its quantity,
                    // for example KVol 10 with TJitu 6.
                    if (context.Slip.KVol > context.Slip.TJitu && !context.HasLinked)
                    {
                        where3 = ",PSUMI=" + Db.MojiIns("D");
                    }
                    string sysnote = Calendar.CutStr(context.SlipName + MessageTranslator.TransMsg(31559) + Calendar.ConvS(context.Slip.KVol) + " " + context.Slip.SysNote, 1000);

                    // Under MakeCloseDenp, or a non-project counting import, a short-closed slip
                    // also gets DDATE cleared and EMA set to -1.
                    if (config.MakeCloseDenp || (cIsForProjMentHiki == false && FromProjForProccesCount))
                    {
                        if (context.Slip.KVol > context.Slip.TJitu && !context.HasLinked)
                            where4 = ",DDATE='',EMA=-1";
                    }

                    // dNewKVol is the largest positive TJITU among the filtered rows and becomes
                    // the new KVOL. The tax step below treats 0 as nothing delivered.
                    dNewKVol = Db.GetDcm("select max(TJITU) from " + AppStartup.SlipTbl + " where " + context.Filter + " and TJITU>0 ");
                    // Tax is recomputed only for vendor slips that already carry tax. It drops to
                    // 0 when nothing was delivered; otherwise it is priced on dNewKVol with tax
                    // class 1 and config.Tax, using the same date rule as SetSlip.
                    if (TextExtensions.isNotNull(context.Slip.Vendor) && context.Slip.Tax != 0)
                    {
                        if (dNewKVol == 0)
                        {
                            context.Slip.Tax = 0;
                        }
                        else
                        {
                            string YDate = "";
                            if (config.SearchTankDateHouhou == 0)//Yまで
                            {
                                YDate = context.Slip.YDate;
                            }
                            else if (config.SearchTankDateHouhou == 1)//Nまで
                            {
                                YDate = context.Slip.NDate;
                            }
                            else if (config.SearchTankDateHouhou == 2)//仕入先による
                            {
                                int TANKSEARCHKU = Db.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + Db.MojiIns(context.Slip.Vendor));
                                if (TANKSEARCHKU == 0)
                                {
                                    YDate = context.Slip.YDate;
                                }
                                else if (TANKSEARCHKU == 1)
                                {
                                    YDate = context.Slip.NDate;
                                }
                                else//２以上は今日
                                {
                                    YDate = AppGlobals.Today19S;
                                }
                            }
                            else//当日
                            {
                                YDate = AppGlobals.Today19S;
                            }
                            Db.GetTax(context.Slip.Vendor, 1, context.Slip.Price, dNewKVol, 0, config.Tax, YDate, out context.Slip.Tax, false);
                        }
                    }

                    decimal dLotRem = 0;
                    // For a header slip cut from KVol down to dNewKVol, dLotRem is that cut with
                    // the defect allowance removed. For example, KVol 100 and dNewKVol 60 give
                    // FuryouNasiVol(40, Furyou), which is then taken off KVOL0.
                    if (context.Slip.KBan == 0 && context.Slip.KVol > dNewKVol)
                    {
                        decimal Price = context.Slip.KVol - dNewKVol;
                        decimal Furyou = ItemRc.Furyou;
                        dLotRem = Calendar.FuryouNasiVol(Price, Furyou);
                    }

                    // One UPDATE keeps the old KVOL in WVOL and lowers KVOL to dNewKVol only where
                    // it is larger. KVOL0 is kept where KVOL already fits; otherwise it becomes
                    // dNewKVol on process rows and drops by dLotRem on the header. Every CASE
                    // reads the pre-update KVOL, and rows whose TJITUM exceeds TJITU are left
                    // alone.
                    count = Db.ExeSQL(
                               "Update " + AppStartup.SlipTbl + " Set WVOL=KVOL,KVOL=" + Db.SQL.Case("", new WhenThenPair(" KVOL<=" + dNewKVol.ToString(), "KVOL"), dNewKVol.ToString()) + ",KVOL0=" +
                        Db.SQL.Case("", new WhenThenPair("KVOL<=" + dNewKVol.ToString(), "KVOL0"), Db.SQL.Case("", new WhenThenPair("KBAN>0", dNewKVol.ToString()), "KVOL0-" + Db.KakkoF(dLotRem))) + ",TAX=" + context.Slip.Tax.ToString() + where3 + where5 + where4 +
                       ",SYSNOTE=" + Db.MojiIns(sysnote) + Db.SetInputDate(false) +
                        " Where " + context.Filter + " and TJITUM<=TJITU ");

                    if (FromProjForProccesCount && count > 0)
                        AppGlobals.ProjTorikomiSlipModCount += count;

                    context.Saved = 0 <= count;
                    // The approval pass at the end reads the same rows this update touched.
                    sWhere += " and TJITUM<=TJITU ";
                    if (context.Saved == false)
                        AppStartup.Err.Pool(context.SlipName + MessageTranslator.TransMsg(31560), context.Message);
                }
            }

            if (context.Slip.KBan == 0)
            {
                // The plan is corrected by MentSeik only for header slips closed with DoSeik, Hand
                // 0 and item NoKanri other than 1. The quantity passed is negative: the pre-close
                // KVol from the passed record minus Calendar.Large of dNewKVol and TJitu.
                if (DoSeik && context.Slip.Hand == 0 && ItemRc.NoKanri != 1)
                {
                    // Project imports take this path only without parent lot grouping, when the
                    // import covers HVol, and when the slip is the caller's own.
                    if (FuncWriteSeikProjOnly(ItemRc.ProjOnly) || (TextExtensions.In(context.Slip.DoSeiban, AppGlobals.f0_SeibanSet) && (!cIsForProjMentHiki || (!FromProjCloseOyaLotAri && context.Slip.HVol <= FromProjCloseSlipRc.KVol && !FromProjCloseSlipNotMyTehai))))
                        worker.MentSeik(context.Slip.Code, context.Slip.Bumo, context.Slip.NextBumo, context.Slip.Hokan, 0,
                            -(context.Slip.KVol - Calendar.Large(dNewKVol, context.Slip.TJitu)),
                            context.Slip.NDate, context.Slip.DoFukusuu, context.Slip.DoSeiban, false, false,
                            TextExtensions.NotIn(context.Slip.DoSeiban, AppGlobals.bjs_SeibanSet), false);
                }
                // A header with a JCODE also loses its process rows that never had activity. This
                // happens only if no row of the order and branch has any TJITU or TJITUM; under
                // MakeCloseDenp the row test is WVOL = 0 instead of zero actuals.
                if (TextExtensions.isNotNull(context.Slip.JCode))
                {
                    // Unless Flagged is set, the host is sent the rows together with the new
                    // quantity.
                    if (AppStartup.Opt.SCM && !context.Flagged)
                        context.SendSlipsToHost(context.Filter, dNewKVol);
                    int delobjcount = 0;
                    if (config.MakeCloseDenp)
                    {
                        delobjcount = Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + context.Filter + " and KBAN>0 and WVOL =0 " +
                          "and not exists ( select PORDER,PEDA,KBAN from " + AppStartup.SlipTbl + " where " + context.Filter + " " +
                          "and (TJITU+ TJITUM)>0 ) ");
                        if (FromProjForProccesCount && delobjcount > 0)
                            AppGlobals.ProjTorikomiSlipDelCount += delobjcount;
                    }
                    else
                    {
                        delobjcount = Db.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + context.Filter + " and KBAN>0 and TJITU=0 and TJITUM=0 " +
                        "and not exists ( select PORDER,PEDA,KBAN from " + AppStartup.SlipTbl + " where " + context.Filter + " " +
                        "and (TJITU+ TJITUM)>0 ) ");
                        if (FromProjForProccesCount && delobjcount > 0)
                            AppGlobals.ProjTorikomiSlipDelCount += delobjcount;
                    }
                    // Any deleted process row makes the method return true.
                    if (delobjcount > 0) { bhikitjituzero = true; }
                }

            }

            // DsLoop holds the allocation rows read before they change. It feeds the quantity test
            // below and the Del log near the end.
            HikiTable DsLoop = new HikiTable();
            DsLoop.GetSQL("select * from " + AppStartup.HikiTbl + " where " + hWhere);

            // For lot-grouped project imports, allocations keep their quantities and only take the
            // import's SEIBAN and BEDA when these differ.
            if (cIsForProjMentHiki && (FromProjCloseLotAri || FromProjCloseOyaLotAri))
            {
                if (context.Slip.Seiban != FromProjCloseSlipRc.Seiban || context.Slip.BEda != FromProjCloseSlipRc.BEda)
                {
                    count = Db.ExeSQL("update " + AppStartup.HikiTbl + " Set SEIBAN=" + Db.MojiIns(FromProjCloseSlipRc.Seiban) + ",BEDA=" + FromProjCloseSlipRc.BEda + Db.SetInputDate(false) + " where " + hWhere);
                    if (FromProjForProccesCount && count > 0)
                        AppGlobals.ProjTorikomiHikiModCount += count;
                }
            }
            else if (TextExtensions.isNotNull(context.Slip.JCode) && context.Slip.KBan == 0 && dNewKVol > DsLoop.ActualQuantity)
            {
                // When the header has a JCODE and dNewKVol exceeds DsLoop's current
                // ActualQuantity, MentHikiBySlip re-derives the allocations from the old KVol and
                // dNewKVol. In that case they are not cut to their actuals.
                context.Saved = true;
                MentHikiBySlip(context.Slip.POrder, context.Slip.PEda, context.Slip.KBan,
                    context.Slip.WCode, context.Slip.WCode, context.Slip.JCode, ItemRc.KoutHiki, context.Slip.Bumo, context.Slip.Bumo,
                    context.Slip.KVol, dNewKVol,
                    context.Slip.PDate, context.Slip.PDate, context.Slip.NDate, context.Slip.NDate,
                    !AppGlobals.TextReadWrite, context.Slip.Hand, context.Slip.Hand, context.Slip.DoSeiban, context.Slip.DoFukusuu, context.Slip.Vendor, context.Slip.PickKu,
                    false, FromProjForProccesCount, false, true);
            }
            else if (MentHiki)
            {
                //■締め
                if (cIsForProjMentHiki)
                {
                    // mrc14 counts allocation rows without actuals, so only rows with actuals
                    // reach the import statistics.
                    mrc14 = Db.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " + hWhere + " and TJITU=0");
                    // If the slip has no actuals but some allocation does, the user must confirm.
                    // Declining cancels the run; accepting only clears SEIBAN and BEDA on the
                    // allocations and leaves their quantities alone.
                    if (context.Slip.TJitu + context.Slip.TJituM == 0 && Db.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " + hWhere + " and TJITU>0") > 0)
                    {
                        if (!Calendar.MsgDlg(MessageTranslator.TransMsg(55145) + "\r\n" + MessageTranslator.TransMsg(47143) + "\r\n" + MessageTranslator.TransMsg(55143) + "\r\n" + MessageTranslator.TransMsg(55144)))
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                        }
                        else
                        {
                            Db.ExeSQL("update " + AppStartup.HikiTbl + " Set SEIBAN=" + Db.MojiIns("") + ",BEDA=0" + Db.SetInputDate(false) + " where " + hWhere);
                            count = 0;
                            context.Saved = true;
                        }
                    }
                    else
                    {
                        // Every allocation's KVOL drops to its TJITU. For example, 5 rows updated
                        // with 2 lacking actuals add 3 to ProjTorikomiHikiModCount.
                        count = Db.ExeSQL("update " + AppStartup.HikiTbl + " Set KVOL=TJITU " + Db.SetInputDate(false) + " where " + hWhere);
                        context.Saved = 0 <= count;
                        count -= mrc14;

                        if (FromProjForProccesCount && count > 0)
                            AppGlobals.ProjTorikomiHikiModCount += count;

                        // Each allocation of the whole order and branch with PICKVOL > 0 goes to
                        // CheckDelPickByDelHiki. This query does not use hWhere.
                        if (HikiDsMenNokori.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(context.Slip.POrder, context.Slip.PEda) + " and PICKVOL>0"))
                        {
                            do
                            {
                                HikiRc = HikiDsMenNokori.All;
                                worker.CheckDelPickByDelHiki(HikiRc, null, false);
                            } while (HikiDsMenNokori.Next());
                        }
                    }
                }
                else
                {
                    //■伝票締め
                    mrc14 = 0;
                    // Same cut to actuals and pick cleanup as the project path, without the
                    // confirmation.
                    mrc14 = Db.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " + hWhere + " and TJITU=0");
                    count = Db.ExeSQL("update " + AppStartup.HikiTbl + " Set KVOL=TJITU " + Db.SetInputDate(false) + " where " + hWhere);
                    context.Saved = 0 <= count;
                    count -= mrc14;

                    if (FromProjForProccesCount && count > 0)
                        AppGlobals.ProjTorikomiHikiModCount += count;

                    // Pick伝票があれば引当の削除と同時に削除する
                    if (HikiDsMenNokori.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(context.Slip.POrder, context.Slip.PEda) + " and PICKVOL>0"))
                    {
                        do
                        {
                            HikiRc = HikiDsMenNokori.All;
                            worker.CheckDelPickByDelHiki(HikiRc, null, false);
                        } while (HikiDsMenNokori.Next());
                    }
                }
            }

            // Pools an error if the last allocation step failed, and processing continues.
            if (context.Saved == false)
            {
                AppStartup.Err.Pool(context.SlipName + MessageTranslator.TransMsg(31560), context.Message);
            }

            // 締めの場合
            if (MentHiki && config.Del0KVol | context.IsChecked)
            {
                // Since | binds tighter than &&, this runs when MentHiki is set and either
                // Del0KVol or IsChecked holds. It removes allocations with KVOL 0, including those
                // just cut to a TJITU of 0.
                count = Db.ExeSQL("delete from " + AppStartup.HikiTbl + " where KVOL=0 and " + hWhere);
                if (FromProjForProccesCount && count > 0)
                    AppGlobals.ProjTorikomiHikiDelCount += count;
                context.Saved = 0 <= count;
                if (context.Saved == false)
                {
                    AppStartup.Err.Pool(context.SlipName + MessageTranslator.TransMsg(31558), context.Message);
                }
            }
            // The do-while body runs once even for an empty result, so ExistRecord guards the log
            // write. Every row read into DsLoop is logged in Del mode, whether or not it was
            // deleted.
            do
            {
                if (DsLoop.ExistRecord)
                    DsLoop.InsertLogATrn(DsLoop.All, DsLoop.All, TDMode.Del);
            } while (DsLoop.Next());

            // When any slip approval option is on, each slip row matching sWhere goes to
            // AutoApprove, with blNeedATRN shared across rows by ref. Only rows it approves get
            // their approval fields copied and posted.
            if (config.DSyounin || config.DSyouninSikyu || config.DSyouninSyanai)
            {
                SlipTable DsMent = new SlipTable();
                if (DsMent.GetSQL("select * from " + AppStartup.SlipTbl + " where " + sWhere))
                {
                    bool blNeedATRN = false;
                    do
                    {
                        TSlipRc rc = SlipTable.GetAll(DsMent, false, true);
                        if (AutoApprove(Db.GetGku(rc.Vendor, true), ItemRc.DoMultiple, context.Slip, ref rc, ref blNeedATRN, true))
                        {
                            DsMent.ApproveKey = rc.ApproveKey;
                            DsMent.Approver = rc.Approver;
                            DsMent.ApproveDate = rc.ApproveDate;
                            DsMent.Post(true, false, true);
                        }
                    } while (DsMent.Next());
                }
            }

            // Every path that reaches here resets Saved and calls Err.Return. The result reports
            // deleted process rows, not success; false is also what a caller gets after declining
            // the confirmation.
            context.Saved = true;
            AppStartup.Err.Return();
            return bhikitjituzero;
        }
    }
}
