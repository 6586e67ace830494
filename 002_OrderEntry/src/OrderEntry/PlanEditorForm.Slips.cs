/*
 * Creates and displays plan rows for the editor's two grids, and drives the panels that act on the
 * selected plan. CreateLinkedSlip turns a source PlanItem into a new plan with its own slip
 * record. It writes that plan through the lazily built ProjOnlyWriter inside one database
 * transaction and rewires the MaePlanList and AtoPlanList links; for some Seiban cases it also
 * moves rows of the HikiTbl table onto the new slip. AddSlipRow turns an already stored slip row
 * into a PlanItem for display. The grid handlers read the PlanItem held in the Tag of BumoGrid's
 * or VendorGrid's current cell and pass it, with a mode, to ShowActionPanel; that mode is kept in
 * the actionMode field, so a later mode 0 reuses it. The link panel shows the two link lists in
 * maeGrid and atoGrid and removes one link on request, while the date panel loads a plan's date
 * into calendar and routes its day buttons, reset button and DateChanged handler into
 * CalendarDateChanged.
 */
using System.Linq;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Management;
using AlneNix;

namespace OrderEntry {
    public partial class PlanEditorForm : BaseDockForm2 {

        /// <summary>
        /// Registers a new plan derived from source with the given quantity. The new PlanItem
        /// copies source's Who, Code, Name, Bumo, NextBumo, Vendor and date fields and gets a slip
        /// record through GetSlipRc. ProjOnlyWriter checks and writes that record, then the plan
        /// joins PlanItem.Plans and is inserted into CurrentGrid at the row before source's row.
        /// The writes sit between BeginTrans and EndTrans, and any exception thrown inside that
        /// block is handed to RBTransErr for rollback.
        /// </summary>
        private void CreateLinkedSlip(PlanItem source, decimal quantity, decimal stock, bool sortRows, bool linkNext) {
            //  Description:新規で予定登録を行う
            // 
            //  Argument   :PlanItem source  = 予定の元になった計画
            //             :decimal quantity = 登録数量
            //             :decimal stock    = 表示用の在庫
            //             :bool sortRows    = ソートして表示する
            //             :bool linkNext    = 次工程以降の予定登録
            // 
            //  Returns    :
            // 
            //  Notes      :
            PlanItem plan = new PlanItem(source.Who, source.Code, source.Name, source.Bumo, Database.GetBumoName(source.Bumo), source.NextBumo, Database.GetBumoName(source.NextBumo), source.Vendor, Database.GetBumoName(source.Vendor), source.DDate, source.PDate, source.NDate, quantity, source.PKet);
            // Copies source's DoSeiban and DoFukusuu flags; the fb_SeibanSet checks further down
            // read DoSeiban back from source and from newSlip.
            plan.SetKubu(source.DoSeiban, source.DoFukusuu);
            // The Seiban is copied only for an onward link whose source has one. The third
            // argument is 0 here, whereas AddSlipRow passes the slip's HVolume in that position.
            if (linkNext && TextExtensions.isNotNull(source.Seiban)) {
                plan.SetSeiban(source.Seiban, source.BranchStart, 0);
            }
            int pBranch, prevKban;
            // Picks the new plan's PBranch and the KBan it follows. A source with KbanNo 0 gets a
            // fresh branch one past the highest existing PEda of its POrder (highest 3 gives 4)
            // and prevKban 0. A source with a KbanNo keeps its own PBranch and takes PrevKBan's
            // value for that POrder, branch and KbanNo.
            if (source.KbanNo == 0) {
                pBranch = Database.GetMaxPEda(source.POrder) + 1;
                prevKban = 0;
            } else {
                pBranch = source.PBranch;                      //元計画の枝番
                prevKban = Database.PrevKBan(source.POrder, source.PBranch, source.KbanNo);   //元計画の直前の計画割
            }
            // The two zeros sit where AddSlipRow passes the slip's actual quantities, so the new
            // plan starts without actuals; LinkSlip is taken over from source.
            plan.SetSlipInfo(source.POrder, pBranch, prevKban, source.JCode, source.WCode, source.WName, source.ODate, 0, 0, source.LinkSlip);
            // The final false sits where AddSlipRow passes true when KeyVolume is at or below
            // ActualQuantity. TimeFlag is a form field passed by ref, so SetTime can change it for
            // later calls.
            plan.SetTime(source.Lead, source.DTime, source.STime, source.CaleN, ref this.TimeFlag, false);
            plan.BkColor = AppGlobals.NewPlnColor;
            // Both cell references are copied for now; the grid check further down replaces them
            // so that the new plan keeps a cell only in the grid it is inserted into.
            plan.bCell = source.bCell;
            plan.vCell = source.vCell;
            try {
                // From here to EndTrans the slip, project and allocation writes form one
                // transaction. The same message text is used for begin, commit and rollback.
                Database.BeginTrans(MessageTranslator.TransMsg(30729), true);
                // The lock on the item code is taken only for a plain registration; the linkNext
                // path skips it.
                if (!linkNext) {
                    Database.LockWithPrts(plan.Code);
                }
                SlipTable slips = new SlipTable();
                TSlipRc oldSlip, newSlip;
                // GetSlipRc fills the old and new slip records from plan, with source as
                // reference; both its last flag and DontCopy get !linkNext. The old record is then
                // cleared, and the new record's HVol is set to the caller's stock and its WVol to
                // 0. plan.hvol mirrors stock so the grid shows the same figure.
                plan.GetSlipRc(slips, out oldSlip, out newSlip, source, !linkNext);
                newSlip.DontCopy(!linkNext);
                oldSlip.Clear();
                newSlip.HVol = stock;
                plan.hvol = stock;
                newSlip.WVol = 0;
                // The writer is built on first use and kept on the form, so later registrations
                // reuse the same instance and its AppConfig.
                if (this.ProjOnlyWriter == null) {
                    this.ProjOnlyWriter = new AlneNix.SlipProcessor(AppConfig);
                }
                // The pre-check works on the same slips, oldSlip and newSlip that MentSlip
                // receives later. newSlip goes by ref, so any change the check makes to it carries
                // into the write. An exception here skips every change below and goes to the
                // rollback.
                this.ProjOnlyWriter.MaeCheckForMentSlip(slips, null, oldSlip, ref newSlip, ref this.itemMemory, false, false);
                DataGridViewCell cell;
                int rowIndex;
                List<PlanItem> oldMaePlans;
                if (linkNext) {
                    // A source with a KbanNo is split so that the new plan sits between source and
                    // source's MaePlanList entries. Example: source with Mae entries A and B ends
                    // with MaePlanList {plan}, and plan gets MaePlanList {A, B} and AtoPlanList
                    // {source}. A and B each gain plan and lose source in their AtoPlanList.
                    if (source.KbanNo > 0) {
                        //次工程分割納入計画の場合処理(親子の立場は変えたままにしておく)
                        plan.AddAtoPlan(source);
                        //先親予定を子に先に設定してしまう
                        oldMaePlans = new List<PlanItem>(source.MaePlanList);
                        foreach (PlanItem maePlanItem in source.MaePlanList) {
                            plan.AddMaePlan(maePlanItem);
                            maePlanItem.AddAtoPlan(plan);
                        }
                        //先親予定を削除
                        foreach (PlanItem maePlanItem in oldMaePlans) {
                            maePlanItem._AtoPlanList.Remove(source);
                            source._MaePlanList.Remove(maePlanItem);
                        }
                        source.AddMaePlan(plan);
                    } else {
                        //通常の計画の場合処理
                        foreach (PlanItem atoPlanItem in source.AtoPlanList) {
                            // For a process-level source (KbanNo 0 with a JCode), only AtoPlanList
                            // entries with KbanNo 0 are shared with the new plan; otherwise every
                            // entry is. Each link is added on both sides, plan to entry and entry
                            // to plan.
                            if (source.KbanNo == 0 && TextExtensions.isNotNull(source.JCode)) {  //工程レベルの計画
                                if (atoPlanItem.KbanNo == 0) {
                                    plan.AddAtoPlan(atoPlanItem);
                                    atoPlanItem.AddMaePlan(plan);
                                }
                            } else {
                                plan.AddAtoPlan(atoPlanItem);
                                atoPlanItem.AddMaePlan(plan);
                            }
                        }
                        // The same KbanNo 0 filter and two-sided linking apply to source's
                        // MaePlanList entries.
                        foreach (PlanItem maePlanItem in source.MaePlanList) {
                            if (source.KbanNo == 0 && TextExtensions.isNotNull(source.JCode)) {  //工程レベルの計画
                                if (maePlanItem.KbanNo == 0) {
                                    plan.AddMaePlan(maePlanItem);
                                    maePlanItem.AddAtoPlan(plan);
                                }
                            } else {
                                plan.AddMaePlan(maePlanItem);
                                maePlanItem.AddAtoPlan(plan);
                            }
                        }
                    }
                }
                //予定用グリッドを取得
                cell = GetCell(this.CurrentGrid, source);
                // Searches upward from source's cell, in the same column, for the nearest cell
                // whose Tag is null and uses that cell for the new plan. Example: source in row 5,
                // with tagged cells in rows 4 and 3 and an untagged cell in row 2, yields row 2.
                // If no cell above is untagged, source's own cell is kept.
                for (rowIndex = cell.RowIndex - 1; rowIndex >= 0; rowIndex += -1) {
                    if (this.CurrentGrid[cell.ColumnIndex, rowIndex].Tag == null) {
                        cell = this.CurrentGrid[cell.ColumnIndex, rowIndex];
                        break;
                    }
                }
                // rowIndex is reused: from here it holds source's row in the grid being edited.
                // The reference comparison below decides whether that row is read from bCell or
                // from vCell.
                rowIndex = -1;
                if ((object)this.CurrentGrid == (object)this.BumoGrid) {
                    rowIndex = source.bCell.RowIndex;
                    plan.bCell = cell;
                    plan.vCell = null;
                } else {
                    rowIndex = source.vCell.RowIndex;
                    plan.bCell = null;
                    plan.vCell = cell;
                }
                //次工程分割計画の場合は、先工程に対してスライドの作成を行う。
                if (linkNext && source.BranchEnd > 0) {
                    if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(46460) + "\r\n" + MessageTranslator.TransMsg(2189) + "\r\n\r\n" + MessageTranslator.TransMsg(46461))) {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(46462));
                    }
                    // Selects the project row with source's Seiban, with BranchStart as BEDA,
                    // BranchEnd as JEDA and RBAN 0.
                    string sql = "select * from " + AppStartup.ProjTbl + " where SEIBAN=" + Database.MojiIns(source.Seiban) + " and BEDA=" + source.BranchStart + " and JEDA=" + source.BranchEnd + " and RBAN=0 ";

                    var bub = new ProjectTable();
                    var sakisui = new ProjectTable();
                    // When that row exists, a new row is added to sakisui and filled from it. The
                    // new row then gets the next JEDA from GetMaxJEda1, plan's PBranch and plan's
                    // KVol, and the original row's KeyVolume is set to source.KVol. Both rows are
                    // posted, and plan adopts the new row's JobBranch as BranchEnd, along with its
                    // NextEda. If the select finds nothing, plan's BranchEnd and NextEda stay as
                    // they were.
                    if(bub.GetSQL(sql, false)) {
                        //先工程の行数を伸ばす
                        sakisui.AddRow(true);
                        Database.CopyDt2Dt(bub, sakisui);

                        sakisui.JobBranch = Database.GetMaxJEda1(source.Seiban, source.BranchStart);
                        sakisui.ProcessBranch = plan.PBranch;　　//先工程の後
                        sakisui.KeyVolume = plan.KVol;
                        sakisui.Post(true,false,true);
                        bub.KeyVolume = source.KVol;
                        bub.Post(true,false,true);
                        plan.BranchEnd = sakisui.JobBranch;
                        plan.NextEda = sakisui.NextEda;
                    }
                }

                PlanItem.Plans.AddCN(plan);

                // rowIndex minus one targets the row before source's row, and sortRows is passed
                // through to decide whether InsertPlanRow sorts.
                InsertPlanRow(this.CurrentGrid, plan, sortRows, true, rowIndex - 1);

                //各テーブル更新

                //予定テーブル登録
                this.ProjOnlyWriter.MentSlip(slips, 
                                             null, 
                                             oldSlip, 
                                             ref newSlip, 
                                             ref this.itemMemory, 
                                             TMentHost.Yes, 
                                             true, 
                                             false, 
                                             false, 
                                             false, 
                                             true, 
                                             false, 
                                             true, 
                                             TextExtensions.NotIn(newSlip.DoSeiban,AppGlobals.fb_SeibanSet) || TextExtensions.isNull(newSlip.Seiban) && newSlip.KBan == 0, 
                                             true, 
                                             true, 
                                             this.pendingSlip, 
                                             false, 
                                             false);
                // The MentSlip call above writes with the same slips, oldSlip and newSlip as the
                // pre-check. Its fourteenth argument is true when newSlip.DoSeiban is outside
                // fb_SeibanSet, or when newSlip has no Seiban and KBan is 0, since && binds
                // tighter than ||. The new record is then added to slips in TDMode.New.
                slips.Insert(newSlip, 
                             TDMode.New, 
                             true, 
                             false, 
                             false);
                //次工程の場合
                if (plan.KbanNo == 0 && TextExtensions.isNotNull(plan.JCode)) {
                    //先予定リストをメモリに登録 aソート有
                    LoadPlanChildren(plan, true);
                }
                //自納品の場合
                if (linkNext && TextExtensions.In(source.DoSeiban, AppGlobals.fb_SeibanSet) && TextExtensions.isNotNull(source.Seiban) && source.KbanNo == 0) {
                    // Runs for an onward link of a process source (KbanNo 0) whose DoSeiban is in
                    // fb_SeibanSet and which has a Seiban. It hands allocation rows to the new
                    // slip: first a share of the rows under source's own POrder and PBranch, then
                    // rows from the plans in source's AtoPlanList, until newSlip.KVol is used up.
                    HikiTable hikiRows = new HikiTable();
                    HikiTable parentHiki = new HikiTable();
                    //予定管理
                    new SlipTable();
                    new HikiTable();
                    new HikiTable();
                    SlipTable slipRows = new SlipTable();
                    TSlipRc atoOldSlip, atoNewSlip;
                    THikiRc hiki;
                    // remaining starts at the new slip's volume and shrinks as AtoPlanList rows
                    // are linked. totalVol, queried next, sums KVOL over source's slip and the new
                    // slip (each matched by POrder, PEda and KBan) and is the denominator for
                    // splitting the parent rows.
                    decimal remaining = newSlip.KVol;
                    decimal allotted, ratio, totalVol;
                    TItemMemoryRc itemRc = new TItemMemoryRc();
                    //デッドロックしないように先頭に（注文、計画枝番）で更新をかけておく！
                    totalVol = Database.GetDcm("select sum(KVOL) from " + AppStartup.SlipTbl + " where (PORDER=" + Database.MojiIns(source.POrder) + " and PEDA=" + AppStartup.Ui.ConvS(source.PBranch) + " and KBAN=" + AppStartup.Ui.ConvS(source.KbanNo) + ") or (PORDER=" + Database.MojiIns(newSlip.POrder) + " and PEDA=" + AppStartup.Ui.ConvS(newSlip.PEda) + " and KBAN=" + AppStartup.Ui.ConvS(newSlip.KBan) + ")");
                    // isFirst is cleared inside the do loop, so the parent split runs at most
                    // once, and only after a parent query returns rows. If that query finds none,
                    // the next AtoPlanList plan tries again.
                    bool isFirst = true;
                    // Walks source's AtoPlanList and stops once remaining reaches 0; a plan whose
                    // allocation query finds nothing is skipped without using any volume.
                    foreach (PlanItem atoPlan in source.AtoPlanList) {
                        if (remaining == 0) {
                            break;
                        }
                        atoPlan.GetSlipRc(slips, out atoOldSlip, out atoNewSlip, null, true);
                        // Looks up allocation rows for this plan's slip POrder and PEda and
                        // source's Code that have no IPORDER yet. No Next call follows, so the
                        // fields read below are those of the row the query leaves current.
                        if (hikiRows.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderECodeStr(atoOldSlip.POrder, atoOldSlip.PEda, source.Code, "") + " and " +  Database.IsNull("IPORDER"))) {
                            // The row takes as much of remaining as it holds. Example: remaining
                            // 10 and a row of 6 gives allotted 6 and leaves remaining 4; a
                            // following row of 8 then gives allotted 4 and leaves remaining 0.
                            if (hikiRows.KeyVolume > remaining) {
                                allotted = remaining;
                                remaining = 0;
                            } else {
                                allotted = hikiRows.KeyVolume;
                                remaining -= hikiRows.KeyVolume;
                            }
                            // A row whose KeyVolume is zero or negative gives allotted at or below
                            // 0, which ends the walk.
                            if (allotted <= 0) {
                                break;
                            }
                            // The parent split queries the rows under source's POrder and PBranch,
                            // and the do loop splits each of them in turn.
                            if (isFirst) {
                                if (parentHiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(source.POrder, source.PBranch))) {
                                    do {
                                        isFirst = false;
                                        hiki = parentHiki.All;
                                        //部品情報
                                        Database.GetItemRc(hiki.Code, hiki.Bumo, ref itemRc);
                                        // Each parent row gives the new slip a share set by Waru1
                                        // of the new slip's KVol over totalVol. The share is
                                        // passed through f45 with the PeriodVol and V45 settings,
                                        // and through FuryouNasiVol with the item's Furyou. If the
                                        // ratio came out as 0.25, a parent row of 40 would give 10
                                        // before f45 and keep 30.
                                        ratio = AppStartup.Ui.Waru1(newSlip.KVol, totalVol);
                                        hiki.KVol = parentHiki.KeyVolume * ratio;
                                        hiki.KVol = AppStartup.Ui.f45(hiki.KVol, AppConfig.PeriodVol, AppConfig.V45);
                                        hiki.KVol0 = AppStartup.Ui.FuryouNasiVol(hiki.KVol, itemRc.Furyou);
                                        // The parent row keeps what is left, and its
                                        // KeyVolumeOriginal is recomputed from that remainder.
                                        parentHiki.KeyVolume = parentHiki.KeyVolume - hiki.KVol;
                                        parentHiki.KeyVolumeOriginal = AppStartup.Ui.FuryouNasiVol(parentHiki.KeyVolume, itemRc.Furyou);
                                        // The split copy is moved under the new slip's POrder and
                                        // PEda.
                                        hiki.POrder = newSlip.POrder;
                                        hiki.PEda = newSlip.PEda;
                                        // When one of source's MaePlanList plans matches the
                                        // parent row's Code, POrder and iEda, the copy's iPOrder,
                                        // iEda and iBun point to source, and the parent row takes
                                        // the new slip's Seiban and BEda.
                                        foreach (PlanItem maePlan in source.MaePlanList) {
                                            if (maePlan.Code == parentHiki.Code && maePlan.POrder == parentHiki.POrder && maePlan.PBranch == parentHiki.iEda) {
                                                hiki.iPOrder = source.POrder;
                                                hiki.iEda = source.PBranch;
                                                hiki.iBun = 0;
                                                parentHiki.Seiban = newSlip.Seiban;
                                                parentHiki.BEda = newSlip.BEda;
                                            }
                                        }
                                        // The copy starts with TJitu 0 and a fresh HID from
                                        // GetMaxID before it is inserted as new; the parent rows
                                        // are posted together after the loop.
                                        hiki.TJitu = 0;
                                        hiki.HID = SettingStore.GetMaxID(AppStartup.HikiTbl);
                                        parentHiki.Insert(hiki, TDMode.New, true, false, false);
                                    } while (parentHiki.Next());
                                    parentHiki.Post(true, false, true);
                                }
                            }
                            // A partial share keeps the rest of the row as an unlinked allocation.
                            if (allotted < hikiRows.KeyVolume) {
                                // Splits a row larger than its share: the original row is cut to
                                // allotted, and a copy carrying the leftover is inserted with a
                                // fresh HID and the original's other fields. Example: a row of 8
                                // with allotted 4 becomes a row of 4, linked below, plus a new row
                                // of 4.
                                hiki = hikiRows.All;
                                Database.GetItemRc(hiki.Code, hiki.Bumo, ref itemRc);
                                hiki.KVol = hikiRows.KeyVolume - allotted;
                                hiki.KVol0 = AppStartup.Ui.FuryouNasiVol(hiki.KVol, itemRc.Furyou);
                                hiki.HID = SettingStore.GetMaxID(AppStartup.HikiTbl);
                                hikiRows.KeyVolume = allotted;
                                hikiRows.KeyVolumeOriginal = AppStartup.Ui.FuryouNasiVol(allotted, itemRc.Furyou);
                                hikiRows.Insert(hiki, TDMode.New, true, false, false);
                            }
                            // The kept row, whole or cut, is now linked to the new slip through
                            // iPOrder, iEda and iBun 0.
                            hikiRows.iPOrder = newSlip.POrder;
                            hikiRows.iEda = newSlip.PEda;
                            hikiRows.iBun = 0;
                            //予定の工程上流が注残でなく、まだ製番引当が行われていない場合、この時点で製番引当を行う
                            if (slipRows.GetSQL("select SEIBAN,BEDA from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(hikiRows.POrder) + " and PEDA=" + AppStartup.Ui.ConvS(hikiRows.ProcessBranch) + " and KBAN=0")) {
                                hikiRows.Seiban = slipRows.Seiban;
                                hikiRows.BEda = slipRows.BEda;
                                if (Database.GetInt("select count(HID) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEBStr(hikiRows.iPOrder, hikiRows.iEda, 0, "")) <= 0) {
                                    Database.ExeSQL("Update " + AppStartup.SlipTbl + " set SEIBAN=" + Database.MojiIns(hikiRows.Seiban) + ",BEDA=" + AppStartup.Ui.ConvS(hikiRows.BEda) + Database.SetInputDate() + " where PORDER=" + Database.MojiIns(hikiRows.iPOrder) + " and PEDA=" + AppStartup.Ui.ConvS(hikiRows.iEda) + " and KBAN=0");
                                    Database.ExeSQL("Update " + AppStartup.HikiTbl + " set SEIBAN=" + Database.MojiIns(hikiRows.Seiban) + ",BEDA=" + AppStartup.Ui.ConvS(hikiRows.BEda) + Database.SetInputDate() + " where " + Database.MakePOrderEStr(hikiRows.iPOrder, hikiRows.iEda, ""));
                                }
                            }
                            // The handled row is posted inside the loop, within the same
                            // transaction as the slip write.
                            hikiRows.Post(true, false, true);
                        }
                    }
                }
                // For an onward Seiban link, without the KbanNo test used above, source's row is
                // cleared and reinserted with sorting. Its hvol is first read back from the slip
                // table's HVOL.
                if (linkNext && TextExtensions.In(source.DoSeiban, AppGlobals.fb_SeibanSet) && TextExtensions.isNotNull(source.Seiban)) {
                    ClearCell(this.CurrentGrid, source, true);
                    //  テーブルを更新したので、元計画の所要数の表示を変更する
                    source.hvol = Database.GetDcm("select HVOL from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(source.POrder, source.PBranch, source.KbanNo));
                    InsertPlanRow(this.CurrentGrid, source, true, true, -1);
                }
                //予定平準計算
                plan.MakeMaePlnList();
                // Commit is reached only when nothing above threw.
                Database.EndTrans(MessageTranslator.TransMsg(30729));
            } catch (Exception ex) {
                // An exception from the block rolls the transaction back under the same message;
                // it is not rethrown here.
                Database.RBTransErr(MessageTranslator.TransMsg(30729), ex);
            }
        }

        /// <summary>
        /// Turns one stored slip row into a PlanItem for the grids and adds slip.KeyVolume to the
        /// caller's running total. Display flags, colour, set group and branch fields come from the
        /// caller. The work name is read from WorkTbl when the slip has a WCode.
        /// </summary>
        private void AddSlipRow(WhoType who, SlipTable slip, bool showRow, ref decimal total, string code, string name, string bumo, string nextBumo, string nDate, int doSeiban, int doMultiple, int desKind, decimal lead, decimal extraValue1, decimal extraValue2, string setGroup, int caleN, string extraText, Color backColor, int branchEnd, int nextBranch, int pieceDigits) {
            //  Description:計画表示
            // 
            //  Argument   :SlipTable slip = 計画のサブクエリ
            // 
            //  Returns    :
            // 
            //  Notes      :
            string workName = "";
            PlanItem plan = new PlanItem(who, code, name, bumo, Database.GetBumoName(bumo), nextBumo, Database.GetBumoName(nextBumo), slip.Vendor, Database.GetBumoName(slip.Vendor), slip.DDate, slip.PDate, nDate, slip.KeyVolume, pieceDigits);
            // The total grows before the display filter below, so rows hidden by DispNoZan still
            // count toward it.
            total += slip.KeyVolume;
            plan.SetKubu(doSeiban, doMultiple);
            // Seiban data is kept only when doSeiban is nonzero, with the slip's HVolume as the
            // third value.
            if (doSeiban != 0) {
                plan.SetSeiban(slip.Seiban, slip.BEda, slip.HVolume);
            }
            //工程名
            if (!TextExtensions.isNull(slip.WCode)) {
                // One query per row fetches the work name; an empty WCode leaves the name empty.
                workName = Database.GetStr("select WNAME from " + AppStartup.WorkTbl + " where WCODE=" + Database.MojiIns(slip.WCode));
            } else {
                workName = "";
            }
            //計画データ設定
            plan.SetSlipInfo(slip.POrder, slip.ProcessBranch, slip.BatchNumber, slip.JCode, slip.WCode, workName, slip.ODate, slip.ActualQuantity, slip.ActualQuantityM, slip.LinkSlip);
            // The last flag is true when the slip's actual quantity has reached its KeyVolume.
            plan.SetTime(lead, slip.DTime, slip.STime, caleN, ref this.TimeFlag, (slip.KeyVolume <= slip.ActualQuantity));
            plan.BkColor = backColor;
            plan.DesName = ClassifyDesName(slip.BatchNumber, slip.JCode, slip.DesName, desKind, doMultiple);
            plan.SetGrp = setGroup;
            plan.BranchEnd = branchEnd;
            plan.NextEda = nextBranch;
            //在庫表示データ登録 bソート無
            if (!AppConfig.DispNoZan || slip.KeyVolume > slip.ActualQuantity) {
                PlanItem.Plans.AddCN(plan);
                // showRow false keeps the plan in Plans but out of the grid. LoadPlanChildren
                // below still runs for any plan with a JCode, whether filtered out or not.
                if (showRow) {
                    InsertPlanRow(this.CurrentGrid, plan, true, true, -1);
                }
            }
            //次工程の場合
            if (TextExtensions.isNotNull(plan.JCode)) {
                //先予定リストをメモリに登録 aソート無
                LoadPlanChildren(plan, false);
            }
        }
        #region 予定数登録

        /// <summary>
        /// Opens or refreshes the action panel for plan. A series of checks can stop it, most with
        /// a message: a read-only editor, a JCode plan outside IsLoadingAll, a nonzero LinkSlip, or
        /// a Seiban plan with no AtoPlanList and stock on its slip. A nonzero mode replaces the
        /// stored actionMode, while 0 keeps it. The mode then picks the header, the labels, and
        /// whether amountBox gets the quantity or part of the date.
        /// </summary>
        private void ShowActionPanel(PlanItem plan, int mode) {
            //  Description:予定登録の起動
            // 
            //  Argument   :PlanItem plan - 予定情報
            //             :int mode      = 表示内容 0:前回の表示内容のまま
            // 
            //  Returns    :
            // 
            //  Notes      :
            if (this.DPnlCale.Visible) {
                // An open date panel is closed first, even if a check below then stops the method.
                this.DPnlCale.Switch(-1);
            }
            
            // Stops without a message of its own when CheckExistPBumoData returns false.
            if (!this.CheckExistPBumoData()) {
                return;
            }
            if (!this.IsEditable) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41984));
                return;
            }

            if (!this.IsLoadingAll && TextExtensions.isNotNull(plan.JCode)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(38560));
                return;
            }
            if (plan.LinkSlip != 0) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35888));
                return;
            }
            // Uses fbs_SeibanSet, not the fb_SeibanSet of CreateLinkedSlip. The slip-table query
            // looks for HVOL above 0 for the plan's POrder, PBranch and KbanNo.
            if (TextExtensions.In(plan.DoSeiban, AppGlobals.fbs_SeibanSet) && plan.AtoPlanList.Count == 0) {
                if (Database.ExistsSQL("select CODE from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(plan.POrder, plan.PBranch, plan.KbanNo) + " and HVOL>0 ")) {
                    //次納入工程の親計画が存在しない場合(=自納品計画の枝番計画または枝番回計画の場合)に、引当ありの出庫計画について
                    //予定の登録を行うと、出庫の引当を連動させるタイミングの差異で、出庫の部品の数量を調整できないことがあるので。
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(47036) + "\r\n(" + MessageTranslator.TransMsg(47037) + ")");
                    return;
                }
            }
            //予定登録方法を変更
            if (mode != 0) {
                // actionMode is a form field, so the cell-down handlers, which pass 0, keep the
                // mode chosen when the panel was opened.
                actionMode = mode;
            }
            // Switch is called only when the panel is hidden, so a repeated request does not close
            // it. Visible is checked again below in case Switch left the panel hidden.
            if (!this.actionPanel.Visible) {
                this.actionPanel.Switch();
            }
            // BtnDo is re-enabled on each call that passes the checks, because mode 2 disables it
            // for a plan without a POrder and that state would otherwise carry over to the next
            // plan.
            this.actionPanel.BtnDo.Enabled = true;
            if (this.actionPanel.Visible) {
                //出庫入庫別の内容でパネルのヘッダーを設定
                if (actionMode == -1)
                    this.actionPanel._HeaderText = MessageTranslator.TransMsg(30728);
                else if (actionMode == 1)
                    this.actionPanel._HeaderText = MessageTranslator.TransMsg(30729);
                else if (actionMode == 2) {
                    this.actionPanel._HeaderText = MessageTranslator.TransMsg(30730);
                    if (TextExtensions.isNull(plan.POrder))
                        this.actionPanel.BtnDo.Enabled = false;
                } else
                    this.actionPanel._HeaderText = MessageTranslator.TransMsg(35146);
                // The panel's Tag holds the plan the panel now targets, replacing any earlier one.
                this.actionPanel.Tag = plan;
                this.quantityLabel.Visible = true;
                this.messageLabel.Visible = true;
                this.messageLabel.Text = MessageTranslator.TransMsg(30754);
                this.infoLabel.Text = AppStartup.Ui.ShowDateFormatSura(plan.NDate) + "\r\n" + this.FormatToolTip(plan, true);
                if (actionMode == 2) {
                    this.infoLabel.Text = this.infoLabel.Text + "\r\n" + MessageTranslator.TransMsg(47038);
                }
                // actual is Large of TJitu and TJituM. The quantity and message labels stay
                // visible only when actual is above 0 and the mode is not 1. Mode -1 shows actual.
                // Mode 2 shows KVol minus actual (KVol 100 with actual 40 shows 60), or a
                // completion message when KVol is at or below TJitu.
                decimal actual = AppStartup.Ui.Large(plan.TJitu, plan.TJituM);
                //実績が0でも表示したいときはこの条件を外す
                if (actual > 0 && actionMode != 1) {
                    if (actionMode == -1)
                        this.quantityLabel.Text = actual + MessageTranslator.TransMsg(30732);
                    else if (actionMode == 2) {
                        if (plan.KVol <= plan.TJitu) {
                            this.messageLabel.Text = MessageTranslator.TransMsg(47039);
                            this.quantityLabel.Text = MessageTranslator.TransMsg(47040);
                        } else {
                            this.messageLabel.Text = MessageTranslator.TransMsg(47046);
                            this.quantityLabel.Text = (plan.KVol - actual) + MessageTranslator.TransMsg(30733);
                        }
                    }
                } else {
                    this.quantityLabel.Visible = false;
                    this.messageLabel.Visible = false;
                }
                // Mode 3 fills amountBox with Substr(NDate, 2, 6); the other modes fill it with
                // the plan's KVol.
                if (actionMode == 3) {
                    this.amountBox.Text = TextExtensions.Substr(plan.NDate, 2, 6);
                } else {
                    this.amountBox.Text = plan.KVol + "";
                }
                this.amountBox.Focus();
            }
        }

        /// <summary>
        /// Opens the action panel in mode -1 for the PlanItem in BumoGrid's current cell; cells
        /// whose Tag is empty or not a PlanItem are ignored.
        /// </summary>
        private void OnLeftGridCellClick(object sender, DataGridViewCellEventArgs e) {
            //  Description:計画情報上でダブルクリック
            // 
            //  Argument   :object sender
            //             :DataGridViewCellEventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :計画登録

            if (this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null) {
                if (this.BumoGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, -1);
                }
            }
        }
        /// <summary>
        /// VendorGrid counterpart of OnLeftGridCellClick, also using mode -1.
        /// </summary>
        private void OnRightGridCellClick(object sender, DataGridViewCellEventArgs e) {
            //  Description:計画情報上でダブルクリック
            // 
            //  Argument   :object sender
            //             :DataGridViewCellEventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :計画登録

            if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, -1);
                }
            }
        }
        /// <summary>
        /// While the action panel is open, moving to another PlanItem cell re-targets the panel
        /// with mode 0, keeping the current actionMode; nothing happens while the panel is closed.
        /// </summary>
        private void OnLeftGridCellDown(object sender, DataGridViewCellEventArgs e) {
            //  Description:登録パネル表示中に選択された計画を反映
            // 
            //  Argument   :object sender
            //             :DataGridViewCellEventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :

            if (this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null) {
                if (this.BumoGrid.CurrentCell.Tag is PlanItem) {
                    if (this.actionPanel.Visible) {
                        ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, 0);
                    }
                }
            }
        }
        /// <summary>
        /// VendorGrid counterpart of OnLeftGridCellDown.
        /// </summary>
        private void OnRightGridCellDown(object sender, DataGridViewCellEventArgs e) {
            if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    if (this.actionPanel.Visible) {
                        ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the action panel in mode -1. BumoGrid's cell is used when BumoGrid is CurrentGrid
        /// and its cell holds a PlanItem. Otherwise VendorGrid's current cell is tried, even when
        /// CurrentGrid is BumoGrid.
        /// </summary>
        private void OnGridEditRequested(object sender, EventArgs e) {
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                this.ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, -1);
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, -1);
                }
            }
        }
        /// <summary>
        /// Same cell choice as OnGridEditRequested, opening the panel in mode 1.
        /// </summary>
        private void OnGridLinkRequested(object sender, EventArgs e) {
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                this.ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, 1);
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, 1);
                }
            }
        }
        /// <summary>
        /// Same cell choice, opening in mode 2, where BtnDo is disabled for a plan without a
        /// POrder.
        /// </summary>
        private void OnGridChangeRequested(object sender, EventArgs e) {
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                this.ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, 2);
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, 2);
                }
            }
        }

        /// <summary>
        /// Same cell choice, opening in mode 3, which puts part of NDate into amountBox.
        /// </summary>
        private void OnGridDateRequested(object sender, EventArgs e) {
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                this.ShowActionPanel((PlanItem)this.BumoGrid.CurrentCell.Tag, 3);
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    this.ShowActionPanel((PlanItem)this.VendorGrid.CurrentCell.Tag, 3);
                }
            }
        }

        #endregion

        #region 予定実績内容確認
        /// <summary>
        /// Builds the seven columns shared by maeGrid and atoGrid. Widths come from the saved
        /// GridZengoColumnWidth setting, which defaults to seven values, and widths is passed by
        /// ref to CutInt once per column, in column order. Only the first three columns get Names
        /// (PORDER, PEDA and KBAN), which OnLinkPanelButtonClick reads through GetGridStr and
        /// GetGridInt.
        /// </summary>
        private void SetupGridColumns(EnhancedGrid grid) {
            //  Description:DGV 内容
            // 
            //  Argument   :EnhancedGrid grid
            // 
            //  Returns    :
            // 
            //  Notes      :
            string widths = SettingStore.GetTxt(this.Name, "GridZengoColumnWidth", "80,20,20,100,150,80,20", AppGlobals.AttribType.prv);
            grid.ColumnCount = 7;
            grid.Columns[0].HeaderText = MessageTranslator.TransMsg(3226);
            grid.Columns[0].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[0].Name = "PORDER";
            grid.Columns[0].DataPropertyName = "PORDER";
            grid.Columns[1].HeaderText = MessageTranslator.TransMsg(2278);
            grid.Columns[1].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[1].Name = "PEDA";
            grid.Columns[1].DataPropertyName = "PEDA";
            grid.Columns[2].HeaderText = MessageTranslator.TransMsg(31799);
            grid.Columns[2].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[2].Name = "KBAN";
            grid.Columns[2].DataPropertyName = "KBAN";
            grid.Columns[3].HeaderText = MessageTranslator.TransMsg(1739);
            grid.Columns[3].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[3].DataPropertyName = "CODE";
            grid.Columns[4].HeaderText = MessageTranslator.TransMsg(1740);
            grid.Columns[4].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[4].DataPropertyName = "NAME";
            grid.Columns[5].HeaderText = MessageTranslator.TransMsg(2277);
            grid.Columns[5].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[5].DataPropertyName = "SEIBAN";
            grid.Columns[6].HeaderText = MessageTranslator.TransMsg(12880);
            grid.Columns[6].Width = AppStartup.Ui.CutInt(ref widths);
            grid.Columns[6].DataPropertyName = "BEDA";
            // The button handlers are attached here, so each grid set up adds another
            // subscription. With both grids set up through LoadLinkGrids, a click raises
            // OnLinkPanelButtonClick twice, and its isClickHandled toggle lets one of the two
            // calls through.
            this.linkPanel.BtnDo.Click += this.OnLinkPanelButtonClick;
            this.linkPanel.BtnCancel.Click += this.OnLinkPanelButtonClick;
        }

        /// <summary>
        /// Removes one link between the link panel's plan and the plan in the first selected row.
        /// The link is taken out of both plans' lists, and a message reports whether a match was
        /// found.
        /// </summary>
        private void OnLinkPanelButtonClick(object sender, EventArgs e) {
            //  Description:先後計画の関連解除
            // 
            //  Argument   :object sender
            //             :EventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :
            if (this.isClickHandled) {
                // isClickHandled flips on each call: the first call of a click sets it and
                // proceeds, and the second sees it set, clears it and returns. With two
                // subscriptions, a click therefore runs the body once.
                this.isClickHandled = false;
                return;
            }
            this.isClickHandled = true;
            bool isMae = false;
            bool removed = false;
            List<int> selected;
            EnhancedGrid grid;
            // The sender picks the side: BtnDo means maeGrid and MaePlanList, and any other sender
            // means atoGrid and AtoPlanList.
            if (sender == (object)this.linkPanel.BtnDo) {
                grid = this.maeGrid;
                isMae = true;
            } else {
                grid = this.atoGrid;
                isMae = false;
            }
            // Only the first selected row is unlinked. An empty selection does nothing.
            selected = grid.SelectedList(9, false, null);
            if (selected == null || selected.Count == 0) {
                return;
            }
            // Declining the confirmation closes the panel without changing any list.
            if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(35892), null)) {
                this.linkPanel.Switch(false);
                return;
            }
            //テーブル更新


            if (this.linkPanel.Tag != null && this.linkPanel.Tag is PlanItem) {
                PlanItem plan = (PlanItem)this.linkPanel.Tag;
                List<PlanItem> list;
                if (isMae) {
                    list = plan.MaePlanList;
                } else {
                    list = plan.AtoPlanList;
                }
                // Matches on the selected row's POrder, PEda and KBAN. The loop breaks right after
                // removing, so taking an entry out of the list it walks skips nothing.
                for (int i = 0; i < list.Count; i++) {
                    PlanItem item = list[i];
                    if (item.POrder == grid.GetGridStr("PORDER", selected[0]) && item.PBranch == grid.GetGridInt("PEDA", selected[0]) && item.KbanNo == grid.GetGridInt("KBAN", selected[0])) {
                        list.Remove(item);
                        if (isMae) {
                            item.AtoPlanList.Remove(plan);
                        } else {
                            item.MaePlanList.Remove(plan);
                        }
                        removed = true;
                        break;
                    }
                }
                // The panel closes after the search whether or not a link was removed.
                this.linkPanel.Switch(false);
                if (removed) {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(7379));
                } else {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35893));
                }
            } else {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35894));
            }
        }

        /// <summary>
        /// Prepares the link panel for plan: it sets up the columns on first use, binds maeGrid to
        /// MaePlanList and atoGrid to AtoPlanList, and stores plan in linkPanel.Tag for
        /// OnLinkPanelButtonClick. A null plan leaves the grids as they were.
        /// </summary>
        private void LoadLinkGrids(PlanItem plan) {
            //  Description:予定実績内容確認
            // 
            //  Argument   :PlanItem plan
            // 
            //  Returns    :
            // 
            //  Notes      :
            if (this.maeGrid.ColumnCount == 0) {
                this.SetupGridColumns(this.maeGrid);
            }
            if (this.atoGrid.ColumnCount == 0) {
                this.SetupGridColumns(this.atoGrid);
            }
            if (plan != null) {
                this.linkPanel.Tag = plan;
                // Setting DataSource to null first makes the grid rebind even when the same list
                // object is assigned again, so earlier list edits show up.
                this.maeGrid.DataSource = null;
                this.maeGrid.DataSource = plan.MaePlanList;
                this.atoGrid.DataSource = null;
                this.atoGrid.DataSource = plan.AtoPlanList;
                // Selection is cleared so that a removal needs a row the user picked rather than
                // one selected by default.
                foreach (DataGridViewRow row in this.maeGrid.SelectedRows) {
                    row.Selected = false;
                }
                foreach (DataGridViewRow row in this.atoGrid.SelectedRows) {
                    row.Selected = false;
                }
            }
        }

        /// <summary>
        /// Opens or closes the link panel for the selected plan, using the same
        /// BumoGrid-then-VendorGrid cell choice as the request handlers. The read-only check comes
        /// after the plan lookup. The grids load only if Switch leaves the panel visible, and
        /// nothing opens when no plan is found.
        /// </summary>
        private void OpenLinkPanel(object sender, EventArgs e) {
            //  Description:予定実績内容確認の開始
            // 
            //  Argument   :object sender
            //             :EventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :
            if (DPnlCale.Visible) { DPnlCale.Switch(-1); }//変更日付選択パネルが表示されている場合は閉じる
            if (!this.CheckExistPBumoData()) {return;}
            PlanItem plan = null;
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                plan = (PlanItem)this.BumoGrid.CurrentCell.Tag;
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    plan = (PlanItem)this.VendorGrid.CurrentCell.Tag;
                }
            }
            if (!this.IsEditable) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41985));
                return;
            }
            if (plan != null) {
                this.linkPanel.Switch();
                if (this.linkPanel.Visible) {
                    this.LoadLinkGrids(plan);
                }
            }
        }

        /// <summary>
        /// Copies column widths from the grid that raised the event to the other grid; for example,
        /// widening maeGrid's column 4 to 200 sets atoGrid's column 4 to 200. It returns while
        /// either grid has no columns. Both loops use maeGrid's column count, which equals
        /// atoGrid's because both come from SetupGridColumns.
        /// </summary>
        private void SyncColumnWidths(object sender, DataGridViewColumnEventArgs e) {
            //  Description:予定実績内容確認グリッド幅
            // 
            //  Argument   :object sender
            //             :DataGridViewColumnEventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :
            int i;
            if (this.maeGrid.ColumnCount == 0 || this.atoGrid.ColumnCount == 0) {
                return;
            }
            if (sender == (object)this.maeGrid) {
                for (i = 0; i < this.maeGrid.Columns.Count; i++) {
                    this.atoGrid.Columns[i].Width = this.maeGrid.Columns[i].Width;
                }
                return;
            }
            for (i = 0; i < this.maeGrid.Columns.Count; i++) {
                this.maeGrid.Columns[i].Width = this.atoGrid.Columns[i].Width;
            }
        }
        /// <summary>
        /// Opens the date panel for the selected plan and shows the plan's PDate in calendar. A
        /// plan without a POrder is refused with a message, and the plan is kept in calendar.Tag
        /// for ResetCalendarDate.
        /// </summary>
        private void OpenDatePicker(object sender, EventArgs e) {
            //  Description:変更日付選択パネルの表示
            // 
            //  Argument   :object sender
            //             :EventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :

            PlanItem plan = null;
            if ((object)this.CurrentGrid == (object)this.BumoGrid && this.BumoGrid.CurrentCell != null && this.BumoGrid.CurrentCell.Tag != null && this.BumoGrid.CurrentCell.Tag is PlanItem) {
                plan = (PlanItem)this.BumoGrid.CurrentCell.Tag;
            } else if (this.VendorGrid.CurrentCell != null && this.VendorGrid.CurrentCell.Tag != null) {
                if (this.VendorGrid.CurrentCell.Tag is PlanItem) {
                    plan = (PlanItem)this.VendorGrid.CurrentCell.Tag;
                }
            }
            if (!this.IsEditable) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41984));
                return;
            }
            if (plan == null) {
                return;
            }

            if (TextExtensions.isNull(plan.POrder)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46785));
                return;
            }
            this.DPnlCale.Switch();
            //変更日付選択カレンダーへ日付反映。
            if (this.DPnlCale.Visible) {
                this.DPnlCale.Focus();
                this.DPnlCale._HeaderText = MessageTranslator.TransMsg(36007);
                this.calendar.Tag = plan;
                string dateText = TextExtensions.Substr(plan.PDate, 0, 8);
                string format = "yyyyMMdd";
                // The first eight characters of PDate must read as yyyyMMdd, or ParseExact throws
                // a FormatException, which nothing here catches; the null provider means the
                // current culture is used.
                DateTime date = DateTime.ParseExact(dateText, format, null);
                this.calendar.SetDate(date);
            }
        }
        /// <summary>
        /// Moves the calendar selection by one day, back for previousButton and forward for any
        /// other sender, then recalculates through CalendarDateChanged.
        /// </summary>
        private void ShiftCalendarDay(object sender, EventArgs e) {
            //  Description:選択日付を1日前後に移動
            // 
            //  Argument   :object sender
            //             :EventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :
            int days;
            if (sender == (object)this.previousButton) {
                days = -1;
            } else {
                days = 1;
            }
            this.calendar.SetDate(this.calendar.SelectionStart.AddDays(days));
            // CalendarDateChanged is called with a null sender and null args, here and in the two
            // methods below, so it has to work without them.
            this.CalendarDateChanged(null, null);
        }

        /// <summary>
        /// Returns the calendar to the plan's PDateOrg. It casts calendar.Tag, so it depends on
        /// OpenDatePicker having stored a PlanItem there.
        /// </summary>
        private void ResetCalendarDate(object sender, EventArgs e) {
            //  Description:元の日付に戻る
            // 
            //  Argument   :object sender
            //             :EventArgs e
            // 
            //  Returns    :
            // 
            //  Notes      :
            string dateText = TextExtensions.Substr(((PlanItem)this.calendar.Tag).PDateOrg, 0, 8);
            string format = "yyyyMMdd";
            DateTime date = DateTime.ParseExact(dateText, format, null);
            this.calendar.SetDate(date);
            this.CalendarDateChanged(null, null);
        }

        /// <summary>
        /// Forwards the calendar's own date change to CalendarDateChanged, dropping the event data.
        /// </summary>
        private void OnCalendarDateChanged(object sender, DateRangeEventArgs e) {
            //  Description:変更カレンダー選択時
            // 
            //  Returns    :
            // 
            //  Notes      :
            this.CalendarDateChanged(null, null);
        }
        #endregion
    }
}
