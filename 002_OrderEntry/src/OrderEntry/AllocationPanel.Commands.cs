/*
 * Builds the allocation tree for one order line and runs batch commands over the rows selected in
 * the grid. LoadHeaderNode makes the current record the root node. LoadDetailNodes then adds each
 * allocation row for an order number and branch and recurses into the order each row was allocated
 * from, so the tree follows the chain of allocations. OnReloadDetailClick checks that the labels
 * written by On_AfterScroll still match ActiveData before it rebuilds both trees and marks their
 * differences. The bulk-allocate and date-recalculation handlers visit each selected row by
 * setting the data's CurrentIndex, and they wrap their writes in transactions that pass any caught
 * exception to RBTransErr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using System.Diagnostics;

namespace OrderEntry
{
    public partial class AllocationPanel : DataEntryForm
    {
        /// <summary>
        /// 引当データの出力
        /// </summary>
        /// <param name="node">出力先のTreeNode</param>
        /// <param name="porder"></param>
        /// <param name="peda"></param>
        private void LoadDetailNodes(TreeNode node, string porder, int peda)
        {
            // GetSQL serves as the test for a first row. The do/while below reads the current row
            // before it calls Next, so it runs only after a successful query.
            HikiTable hiki = new HikiTable();
            // Joins each allocation row with its item head for the name, and with the slip table
            // twice under KBAN=0. Alias s is the row's own order, whose actual quantities are
            // added into TJITU. Alias ks is the order it was allocated from (IPORDER/IEDA). That
            // order's DOSEIBAN wins over the head's when present, and its PORDER comes back as
            // KOPO. Sorting by CODE keeps sibling nodes in code order.
            if (hiki.GetSQL(
@"select h.PORDER,h.PEDA,h.CODE,h.BUMO,h.KVOL as HIKIVOL,ks.KVOL,h.PDATE,h.IPORDER,h.IEDA,h.HID,n.NAME,(s.TJITU+s.TJITUM+h.TJITU) as TJITU,h.PICKVOL," + SqlHelper.SQL.Case("", new WhenThenPair("ks.DOSEIBAN is null", "n.DOSEIBAN"), "ks.DOSEIBAN") + @" as DOSEIBAN,ks.PORDER as KOPO
from " + AppStartup.HikiTbl + " h left join " + AppStartup.HeadTbl + @" n on h.CODE=n.CODE 
left join " + AppStartup.SlipTbl + @" s on h.PORDER=s.PORDER and s.PEDA=h.PEDA and s.KBAN=0 
left join " + AppStartup.SlipTbl + @" ks on h.IPORDER=ks.PORDER and ks.PEDA=h.IEDA and ks.KBAN=0 
where " + SqlHelper.MakePOrderEStr(porder, peda, "h") + @"
order by h.CODE", false))
            {
                do
                {
                    // Unlike the root, a detail node shows the allocated quantity HIKIVOL next to
                    // the key volume, and it shows the allocated-from order rather than the row's
                    // own.
                    string text = MakeNodeText(hiki.Code, hiki.Name, hiki.KeyVolume, hiki.GetDcm("HIKIVOL"), hiki.iPOrder, hiki.iEda, hiki.PDate);

                    TreeNode child = node.Nodes.Add(text);
                    // The Tag keeps the allocation's HID and the allocated-from order and branch.
                    // OyaNode points back at this same node, so later handlers can reach both the
                    // row and its node from the Tag.
                    TNodeInfoRc info = default(TNodeInfoRc); info.Code = hiki.Code; info.DoSeiban = hiki.DoSeiban;
                    info.Inf = new TInfoRc() { HID = hiki.HID, POrder = hiki.iPOrder, PEda = hiki.iEda, OyaNode = child,
                                             HikiVol = hiki.GetDcm("HIKIVOL"), KVol = hiki.KeyVolume, KoPOrder = hiki.GetStr("KOPO") };
                    child.Tag = info;
                    // Image 1 is used when there is an actual quantity, or when picking has
                    // started and either DoSeiban is nonzero or the setting forbids remaking after
                    // picking. Example: ActualQuantity 0, PickVol 5, DoSeiban 0 and
                    // CanRemakeHiki_ifPickSumi true give mityakusyuStateCode instead.
                    if (hiki.ActualQuantity != 0 || (hiki.PickVol != 0 && (hiki.DoSeiban != 0 || !SystemSettings.CanRemakeHiki_ifPickSumi)))
                    {
                        child.ImageIndex = 1;
                        child.SelectedImageIndex = 1;
                    }
                    else
                    {
                        child.ImageIndex = this.mityakusyuStateCode;
                        child.SelectedImageIndex = this.mityakusyuStateCode;
                    }
                    // Recursion descends into the allocated-from order. It stops where that order
                    // has no allocation rows and GetSQL fails.
                    LoadDetailNodes(child, hiki.iPOrder, hiki.iEda);
                }
                while (hiki.Next());
            }
        }

        /// <summary>
        /// 最新のヘッダ情報のTreeNodeを作成
        /// </summary>
        /// <param name="header"></param>
        private void LoadHeaderNode(DataRowEditor header)
        {
            // Clearing first keeps a repeated reload from adding a second root.
            headerTree.Nodes.Clear();                                                                                      // TreeNodeのクリア
            // The header has no separate allocated quantity, so the key volume fills both quantity
            // slots.
            string text = MakeNodeText(header.Code, header.Name, header.KeyVolume, header.KeyVolume, header.POrder, header.ProcessBranch, header.NDate);
            TreeNode root = headerTree.Nodes.Add(text);

            // Only the sum is tested, so ActualQuantity 3 with ActualQuantityM -3 still gives
            // image 0.
            if (header.ActualQuantity + header.ActualQuantityM == 0) 
            {
                root.ImageIndex = 0; root.SelectedImageIndex = 0;
            }
            else 
            {
                root.ImageIndex = 1; root.SelectedImageIndex = 1;
            }
            TNodeInfoRc info = default(TNodeInfoRc); info.Code = header.Code; info.DoSeiban = header.DoSeiban;
            // The root has no HID, and its KoPOrder is its own order number.
            info.Inf = new TInfoRc() { POrder=header.POrder, PEda=header.ProcessBranch, KVol=header.KeyVolume, OyaNode=root, KoPOrder=header.POrder};
            root.Tag = info;
            LoadDetailNodes(root, header.POrder, header.ProcessBranch);

            // Runs after the whole subtree is built, so it acts on every node added above.
            ClickInvoker.CloseTreeView(headerTree);                     
        }

        private void OnReloadDetailClick(object sender, EventArgs e)
        {
            // The labels hold "order  branch" and "code  name", joined by the two spaces used in
            // On_AfterScroll. CutStr returns the part before the separator and leaves the rest in
            // text, which is then parsed as the branch.
            string text = firstHeaderLabel.Text;
            string porder = UiMessages.CutStr("  ", ref text, false);
            string code; int peda = UiMessages.ConvI(text);
            text = codeLabel.Text;
            code = UiMessages.CutStr("  ", ref text, false);

            // The trees are rebuilt only if the labels still describe ActiveData. Otherwise a
            // message is shown and nothing is reloaded.
            if (ActiveData.POrder != porder || ActiveData.ProcessBranch != peda || ActiveData.Code != code)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38034) + "\r\n" + MessageTranslator.TransMsg(38035));
                return;
            }
            if(TextExtensions.isNotNull(ActiveData.Seiban))
            {
                // A seiban whose HLEVEL is 3 blocks the reload. Rows with no seiban skip this
                // lookup.
                if (SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ActiveData.Seiban, ActiveData.BEda)) == 3)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(38036));
                    return;
                }
            }

            // 表示データセット
            LoadHeaderNode(this.MainData);

            // text is passed by ref to MakeTreeVw, so it is reset before the call.
            text = "";
            MainTableView.MakeTreeVw(code, MainData.Vendor, detailTree, null, ref text, false, this, false, false, false, false);         // サプライヤツリー表示              ◆
            TInfoRc info;
            // This seeds the comparison with the header root's order and branch. It must come
            // after LoadHeaderNode, since it reads headerTree.TopNode.
            info = new TInfoRc(); info.POrder = MainData.POrder; info.PEda = MainData.ProcessBranch; info.OyaNode = headerTree.TopNode;
            // Both trees must be built before this call because it walks both TopNodes.
            MarkTreeDifferences(this.detailTree.TopNode, this.headerTree.TopNode, info);                                       // 引当ツリー表示

            this.listPanel.BtnCancel.Checked = false;
        }

        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);

            // Only data that has both PORDER and CODE updates the labels. The trees are cleared,
            // so they stay empty until the next reload instead of showing another order's data.
            if (this.listPanel.Visible && Dh.Database.FieldExist("PORDER") && Dh.Database.FieldExist("CODE"))
            {
                this.firstHeaderLabel.Text = Dh.Database.POrder + "  " + Dh.Database.ProcessBranch.ToString();
                this.codeLabel.Text = Dh.Database.Code + "  " + Dh.Database.Name;
                this.headerTree.Nodes.Clear();
                this.detailTree.Nodes.Clear();
            }
        }

        private void OnToggleSearchClick(object sender, EventArgs e)
        {
            this.listPanel.Switch();
            // Passes null for e, so this override and its base must tolerate a missing event
            // argument.
            On_AfterScroll(ActiveDh, null);
        }

        private void OnToggleMultiSelectClick(object sender, EventArgs e)
        {
            hikakuPanel.Switch(multiSelectButton);
        }

        private void OnBulkAllocateClick(object sender, EventArgs e)
        {
            try
            {
                // Holds indexes into the grid's data. Each one is later made the current row of
                // MainData.
                List<int> rows = ActiveDh.SelectedList(1);
                if (rows.Count == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34104));
                    return;
                }
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34105))) return;

                // The transaction is opened before locking, so the locks cover every row processed
                // in the loop.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(4807), true);
                if(rows.Count == 1)
                {
                    // With one selected row, only MainData's current code is locked.
                    SqlHelper.LockWithCode(MainData.Code, true);
                }
                else
                {
                    // Collects each distinct Code from the filtered data once, in first-seen
                    // order. For example, codes A, B, A give the lock list [A, B].
                    DataRowEditor filtered = ClickInvoker.DbFilter(ActiveDh);
                    List<string> codes = new List<string>();
                    filtered.First();
                    do { if (!codes.Contains(filtered.Code)) codes.Add(filtered.Code); } while (filtered.Next());
                    SqlHelper.LockWithCodes(codes.ToArray());
                }

                RequestTable request = new RequestTable();
                string vendor = "", psumiCond = "";
                // gku starts at -1, so nothing qualifies until a vendor lookup returns 0. A first
                // row with an empty vendor matches the initial "" and skips the lookup. answer
                // starts at OK so that the first differing date asks the user.
                int count = 0, gku = -1; DialogButton answer = DialogButton.OK;
                SlipTable slip = new SlipTable();
                // Keys are Code and Vendor joined together. One request per pair is made through
                // the ikkatu path.
                Dictionary<string, string> handled = new Dictionary<string, string>();
                foreach (int row in rows)
                {
                    // Setting CurrentIndex makes every MainData property below read this selected
                    // row.
                    MainData.CurrentIndex = row;
                    // A row qualifies when dataNaviExtra is checked or when PSumi is still empty.
                    if(dataNaviExtra.Checked || !TextExtensions.isNotNull(this.MainData.PSumi))
                    {
                        // Only zero-price rows with no DDate qualify, and only if their code and
                        // vendor pair has not already been handled.
                        if (MainData.Price == 0 && !TextExtensions.isNotNull(this.MainData.DDate) && !handled.ContainsKey(this.MainData.Code + this.MainData.Vendor))
                        {
                            // itemMemory is reloaded only when the code changes, so consecutive
                            // rows with the same code reuse it.
                            if (this.MainData.Code != this.itemMemory.Code)
                            {
                                SqlHelper.GetItemRc(this.MainData.Code, this.MainData.Bumo, ref itemMemory);
                            }
                            // The Gku lookup is repeated only when the vendor differs from the
                            // previous row's vendor.
                            if (vendor != this.MainData.Vendor)
                            {
                                vendor = this.MainData.Vendor;
                                gku = SqlHelper.GetGku(vendor, true);
                            }
                            // Only vendors whose Gku is 0 (outside companies) get a quotation request.
                            if (!TextExtensions.NotIn(gku, 0))
                            {
                                // Decided from the item's DoSeiban. It chooses between copying the
                                // earliest matching slip and copying the current row.
                                bool ikkatu = SqlHelper.IkkatuMitumoriHantei(itemMemory.DoSeiban);

                                // 実績無しで作成
                                if (!dataNaviExtra.Checked)
                                    psumiCond = SqlHelper.NotInOrNull("PSUMI", SqlHelper.MojiIns("I"));

                                // Finds the zero-price slips for this code and vendor that have
                                // the earliest NDATE, also filtered by psumiCond when
                                // dataNaviExtra is unchecked.
                                if (ikkatu && slip.GetSQL(" select * from " + AppStartup.SlipTbl + " where CODE= " + SqlHelper.MojiIns(MainData.Code) + " and VENDOR= " + SqlHelper.MojiIns(MainData.Vendor) + SqlHelper.AndPlus(psumiCond) + " and PRICE=0 and NDATE=( select MIN(NDATE) from " + AppStartup.SlipTbl + " where CODE= " + SqlHelper.MojiIns(MainData.Code) + " and VENDOR= " + SqlHelper.MojiIns(MainData.Vendor) + " and PRICE=0 " + SqlHelper.AndPlus(psumiCond) + ")"))
                                {
                                    // The question is asked only while YesToAll has not been
                                    // chosen, and only if the earliest slip's date differs from
                                    // this row's NDate.
                                    if (TextExtensions.NotIn(answer, DialogButton.YesToAll) && slip.NDate != this.MainData.NDate)
                                    {
                                        TResultRc[] results; answer = UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(38630), AlneNix.MessageTranslator.TransMsg(38631),
                                            new DialogButton[] { DialogButton.YesToAll, DialogButton.Yes, DialogButton.No }, "",
                                            MessageTranslator.TransMsg(38632) + slip.POrder + MessageTranslator.TransMsg(38633) + slip.ProcessBranch + MessageTranslator.TransMsg(38634) + slip.Code + MessageTranslator.TransMsg(29892) + slip.Vendor + "\r\n\r\n" + MessageTranslator.TransMsg(38635) + "\r\n" + MessageTranslator.TransMsg(38636),
                                            "", TIQType.Lbl, "", out results);
                                    }
                                    // No skips this row and resets answer to OK, so the next
                                    // differing row asks again.
                                    if (answer == DialogButton.No)
                                    {
                                        answer = DialogButton.OK;
                                        continue;
                                    }
                                    // The slip was selected by the same code and vendor that the
                                    // ContainsKey check used, so this Add cannot meet an existing
                                    // key.
                                    handled.Add(slip.Code + slip.Vendor, slip.Vendor);
                                    // The new request row is copied from the earliest slip here,
                                    // and from the current row in the else branch.
                                    request.AddRow(true);
                                    SqlHelper.CopyDt2Dt(slip, request, null, false, null, true, true);
                                }
                                else
                                {
                                    request.AddRow(true);
                                    SqlHelper.CopyDt2Dt(MainData, request, null, false, null, true, true);
                                }
                                
                                // These settings apply to the request row just added. The bank
                                // account comes from that row's order and branch.
                                request.BankAccount = SqlHelper.GetMaxIBan1(request.POrder, request.ProcessBranch);
                                request.IStatus = 0;                                                 // 見積時の取引区分
                                request.Zentei = 0;                                                  // 見積時は前提条件なし  2011/7/26
                                request.AccumulatedVolume = 0;                                       // 過大発注はないものとする
                                request.fromPS = "S";
                                // count is the number of request rows added. It decides below
                                // whether anything is posted.
                                count++;

                                // 引当表PSUM`I`をUPDATE
                                if (ikkatu)
                                    SqlHelper.ExeSQL(" update " + AppStartup.SlipTbl + " set PSUMI = " + SqlHelper.MojiIns("I") + "  where CODE = " + SqlHelper.MojiIns(MainData.Code) + " and VENDOR= " + SqlHelper.MojiIns(MainData.Vendor) + " and PRICE=0 ");
                                else
                                {
                                    // Without ikkatu, only this row is marked and then saved
                                    // through DataKoushin. The ikkatu branch instead marks every
                                    // zero-price slip of the code and vendor directly in SQL.
                                    MainData.PSumi = "I";
                                    MainDh.DataKoushin();
                                }

                            }
                        }
                    }
                }

                // The panel switch and redisplay happen before posting and still inside the
                // transaction.
                hikakuPanel.Switch();
                Redisplay(0);
                // Posting happens before EndTrans, so a failure while posting reaches the catch
                // below.
                if (count > 0) request.Post(true, false, true);
                else UiMessages.MsgS(MessageTranslator.TransMsg(19804));
                SqlHelper.EndTrans(MessageTranslator.TransMsg(4807));
            }
            catch (Exception ex)
            {
                // Catches any exception, including the cancel path's skipped prompts and failures
                // inside Post.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(4807), ex);
            }
        }

        private void OnMultiSelectChanged(object sender, EventArgs e)
        {
            foreach (DataHouseControl dh in DhList)
            {
                // Multi-select on every grid follows the comparison panel's visibility.
                dh.Grid.MultiSelect = (this.hikakuPanel.Visible);
            }
        }


        private void OnPullClick(object sender, EventArgs e)
        {
            string input = "";
            // Continues only when the user confirms. input then holds what was typed.
            if (UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(11707),
                              AlneNix.MessageTranslator.TransMsg(11708) + "\r\n" + AlneNix.MessageTranslator.TransMsg(14735) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(11572),
                              ref input))
            {
                // The row checks run after the input dialog, so an empty row is reported only
                // after the user has entered input.
                if (!MainData.Active || TextExtensions.isNull(MainData.POrder))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(1659));
                    return;
                }

                try
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(11707), true);
                    SqlHelper.LockWithPrts(MainData.Code);

                    // MainData is cast to SlipTable. A failed cast or any error in MakePullData
                    // goes to RBTransErr.
                    CloseProcessor.MakePullData(false, (SlipTable)MainData, input, false);

                    SqlHelper.EndTrans(MessageTranslator.TransMsg(11707));
                    // Redisplay runs only after EndTrans succeeds.
                    Redisplay(1);
                }
                catch (Exception ex)
                {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(11707), ex);
                }
            }
        }

        private void OnSearchHidden(object sender, EventArgs e)
        {
            if (!this.listPanel.Visible)
            {
                // The grid is refreshed when the search list panel is hidden.
                Redisplay(0);
            }
        }

        private void OnRecalcDateClick(object sender, EventArgs e)
        {
            if (!(this.ActiveDh.Database.ExistRecord))
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30898));
                return;
            }

            List<int> rows = this.ActiveDh.SelectedList(1);
            if (rows.Count == 0)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(44169));
                return;
            }

            if (rows.Count > 0)
            {
                // The confirmation shows how many rows are selected.
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(47029) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45686) + rows.Count.ToString())) return;

                // The current index is saved here and restored after the loop, because the loop
                // moves it to each selected row.
                int current = this.ActiveDh.Database.CurrentIndex;
                                
                HikiTable hiki = new HikiTable();
                string list = ""; int skipped = 0;
                foreach (int row in rows)
                {
                    this.ActiveDh.Database.CurrentIndex = row;
                    // For BatchNumber 0 rows, allocation rows whose PDATE is null or differs from
                    // this row's PDate are listed with their HID. The user may skip the row.
                    if (this.ActiveDh.Database.BatchNumber == 0)
                    {
                        if (hiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(this.ActiveDh.Database.POrder, this.ActiveDh.Database.ProcessBranch) + " and " + SqlHelper.NotEqOrNull("PDATE", SqlHelper.MojiIns(this.ActiveDh.Database.PDate))))
                        {
                            // list is reset for each row, so a prompt names only that row's
                            // allocations.
                            list = "";
                            do
                            {
                                list += "\r\n" + SqlHelper.MakeOyaKCodePOrderEMsg(hiki.OyaCode, hiki.Code, hiki.POrder, hiki.ProcessBranch) + " HID=" + hiki.HID;
                            } while (hiki.Next());
                            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(47048) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47049) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(32417) + list))
                            {
                                skipped++;
                                continue;
                            }
                        }
                    }                  
                    // Each row gets its own transaction, so a failed row does not undo the rows
                    // already saved.
                    try
                    {
                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(47028), true);
                        SqlHelper.LockWithHiki(this.ActiveDh.Database.Code, this.ActiveDh.Database.POrder, this.ActiveDh.Database.ProcessBranch);
                        ItemTable item = new ItemTable();
                        string sql;
                        // With BatchNumber 0, lead-time data comes from the item table by code and
                        // BUMO. Otherwise it comes from the work table by WCODE, with KOUKI2 fixed
                        // at 0.
                        if (this.ActiveDh.Database.BatchNumber == 0)
                        {
                            sql = "select KOUKI,KOUKI2,TANIKOUKI from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(ActiveDh.Database.Code) + " and BUMO=" + SqlHelper.MojiIns(ActiveDh.Database.Bumo);
                        }
                        else
                        {
                            sql = "select KOUKI,0 as KOUKI2,TANIKOUKI from " + AppStartup.WorkTbl + " where WCODE=" + SqlHelper.MojiIns(ActiveDh.Database.WCode);
                        }
                        if (item.GetSQL(sql))
                        {
                            // The lead time is calculated from the fetched columns and the key
                            // volume. PDate is then derived from NDate and that lead time, using
                            // the calendar number of the row's Bumo.
                            decimal leadTime = UiMessages.CalcKouki(item.PeriodCode, item.Kouki2, item.TaniKouki, ActiveDh.Database.KeyVolume);
                            this.ActiveDh.Database.PDate = UiMessages.OiageDate(this.ActiveDh.Database.NDate, leadTime, SqlHelper.GetCaleNo(ActiveDh.Database.Bumo));
                            this.ActiveDh.DataKoushin();
                            if (ActiveDh.Database.BatchNumber == 0)
                            {
                                // For BatchNumber 0, every allocation row of this order and branch
                                // receives the new PDATE.
                                SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " set PDATE=" + SqlHelper.MojiIns(ActiveDh.Database.PDate) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(this.ActiveDh.Database.POrder, this.ActiveDh.Database.ProcessBranch));
                            }
                        }
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(47028));
                    }
                    catch (DbOperationException ex)
                    {
                        SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(47028), ex);
                    }
                }
                this.ActiveDh.Database.CurrentIndex = current;
                this.Redisplay(0);
                // Reports selected minus skipped rows. Example: 5 selected with 1 declined gives
                // 4, even if a transaction failed.
                UiMessages.MsgEnd(rows.Count - skipped);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
