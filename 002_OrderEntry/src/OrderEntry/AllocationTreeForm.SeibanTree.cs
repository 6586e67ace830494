/*
 * Builds, edits and compares allocation trees for a production number and branch, and splits grid
 * rows into fixed-size pieces. ReloadAfterToggle copies the header numbers into the tree edit
 * boxes and calls LoadSearchResults. LoadSearchResults sets the shared commonSelectSql field and
 * adds one root per linked order through AddTreeNode. AddTreeNode then builds each subtree through
 * LoadChildNodes and BuildNodeText, so commonSelectSql must be set before either runs.
 * ApplyNodeAction deletes or adds a component allocation inside a transaction, in the mode chosen
 * by the modeButton text that SetModeSeiban and SetModeAlternate write. SyncNodeImages marks
 * differences between two trees through node image indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public partial class AllocationTreeForm : DataEntryForm { //入出庫（出庫配分表）

		/// <summary>
		/// 指定数量で明細行を分割する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SplitOrderRows(object sender, EventArgs e) {
			// Nothing is split unless a row is current and the split size is above zero; either
			// way the buttons at the end are switched.
			if (detailGrid.CurrentRow != null && detailGrid.CurrentRow.Index != -1 && UiMessages.ConvD(splitVolumeBox.Text) > 0) {
				SeibanTable lQty = new SeibanTable();
				// The "where 1= 2" condition returns no rows, so lQty gets the result columns but
				// starts empty and collects only the pieces built below.
				lQty.GetSQL(MainDh.SelectOrgStr + MainDh.FromOrgStr + " where 1= 2 " + MainDh.GroupByOrgStr, false);
				// Maps each production number to the highest branch number handed out so far in
				// this run, so two rows of the same number never reuse a branch.
				Dictionary<string, int> lUsedBEda = new Dictionary<string, int>();

				for (int ii = 0; ii < detailGrid.Rows.Count; ii++) {
					// Moving currentSlip's index makes every following read and write on
					// currentSlip apply to grid row ii.
					currentSlip.CurrentIndex = ii;

					// A production number and branch with more than one link row is reported and
					// skipped, so that row adds no pieces to the result.
					if (SqlHelper.GetInt(" select count(SEIBAN) from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSeibEStr(currentSlip.Seiban, currentSlip.BEda, "")) > 1) {
						UiMessages.MsgS(MessageTranslator.TransMsg(42275), null);
						continue;
					}

					// New branch numbers continue from the highest existing one for this
					// production number, including pieces made earlier in this split, so each
					// piece gets a branch not yet used.
					int ii2 = SqlHelper.GetMaxBEda(currentSlip.Seiban);
					int lLastBEda;
					if (lUsedBEda.TryGetValue(currentSlip.Seiban, out lLastBEda)) {
						ii2 = Math.Max(ii2, lLastBEda);
					}
					// The original quantities are kept so the source row can be restored after its
					// pieces are copied.
					decimal lOldVol = currentSlip.KeyVolume;
					decimal lOldHVol = currentSlip.HVolume;
					decimal lOldVol2 = currentSlip.HVolume;
					decimal lNokori = currentSlip.KeyVolume - UiMessages.ConvD(splitVolumeBox.Text);
					// Only a row larger than the split size is divided, and only divided rows
					// reach lQty. Example: KeyVolume 25, split 10, HVolume 12, highest branch 3
					// gives pieces of 10 (H 10, own branch), 10 (H 2, branch 4) and 5 (H 0, branch
					// 5).
					if (currentSlip.KeyVolume > UiMessages.ConvD(splitVolumeBox.Text)) {
						currentSlip.KeyVolume = UiMessages.ConvD(splitVolumeBox.Text);
						currentSlip.KeyVolume = UiMessages.ConvD(splitVolumeBox.Text);
						currentSlip.HVolume = Math.Min(lOldVol2, currentSlip.KeyVolume);
						lOldVol2 -= currentSlip.HVolume;
						// The first piece is a full copy of the current row, so it keeps the row's
						// own branch number and note.
						lQty.AddRow(true);
						SqlHelper.CopyDt2Dt(currentSlip, lQty);
						while (lNokori > 0) {
							ii2++;
							// Each later piece holds what remains of the H quantity, up to its own size.
							currentSlip.HVolume = Math.Min(lOldVol2, Math.Min(lNokori, UiMessages.ConvD(splitVolumeBox.Text)));
							lOldVol2 -= currentSlip.HVolume;
							lQty.AddRow(true);
							// Later pieces are copied with NOTE named in the column list passed to
							// CopyDt2Dt, unlike the first piece.
							SqlHelper.CopyDt2Dt(currentSlip, lQty, new List<string>() { "NOTE" });
							// Each later piece takes a full split size while enough remains, and
							// the remainder otherwise; setting lNokori to zero ends the loop.
							if (lNokori >= UiMessages.ConvD(splitVolumeBox.Text)) {
								lQty.KeyVolume = UiMessages.ConvD(splitVolumeBox.Text);
								lNokori -= UiMessages.ConvD(splitVolumeBox.Text);
							} else {
								lQty.KeyVolume = lNokori;
								lNokori = 0;
							}
							lQty.BEda = ii2;
						}
						// Stores the last branch used, so the next row with this production number
						// continues from it even before the database holds the new branches.
						lUsedBEda[currentSlip.Seiban] = ii2;
						// Restoring the quantities leaves the source row as it was; only lQty
						// holds the split result.
						currentSlip.KeyVolume = lOldVol;
						currentSlip.HVolume = lOldHVol;
					}
				}

				// Clearing DataSource before binding lQty makes the grid rebuild its binding for
				// the new table.
				detailGrid.DataSource = null;
				detailGrid.DataSource = lQty.Table;
			}

			// These button states are set whether or not any row was split.
			mainButtonPanel.BtnDo.Enabled = true;
			runButton.Enabled = false;
		}
		/// <summary>
		/// 製番ツリーを印刷する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrintSeibanTree(object sender, EventArgs e) {
			// Printing needs at least one tree node; an empty tree only shows a message.
			if (allocationTree.TopNode == null) {
				UiMessages.MsgS(MessageTranslator.TransMsg(39910), null);
				return;
			}

			TreeViewBuilder lImage = new TreeViewBuilder();
			TreeNode lNodeOrder = lImage.GetTopNode(allocationTree.TopNode);

			TreePrinter lBTp = new TreePrinter(-1);

			String lBuff = lNodeOrder.Text;
			// The first CutStr result is discarded and the second, trimmed, becomes the caption
			// text after the header numbers.
			String lSeib = UiMessages.CutStr(" ", ref lBuff, false);
			lSeib = UiMessages.CutStr(" ", ref lBuff, false).Trim();

			string lCapt = MessageTranslator.TransMsg(39944) + EditTreeSeib.Text + ":" + EditTreeBEda.Text +
				" " + lSeib;

			lBTp.StartTreePrint(allocationTree, lNodeOrder, TreePrinter.TTreeMode.Seiban, lCapt);
		}

		/// <summary>
		/// 左右切り替え後にツリーを再表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReloadAfterToggle(Object sender, EventArgs e) {
			// The toggle button is clicked only while its text equals YoseMigiHe, so the later
			// reload always runs in the same left/right state.
			if (BtnLeftRightLeft.Text == AppGlobals.YoseMigiHe) {
				ClickInvoker.Click(BtnLeftRightLeft, true); //左右切り替え
			}
			// The header fields must be filled first, because LoadSearchResults reads its
			// production and branch numbers from them.
			LoadSeibanFields(sender, e);
			LoadSearchResults(sender, e);
		}
		/// <summary>
		/// ヘッダーの製番・枝番をセットする
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LoadSeibanFields(Object sender, EventArgs e) {
			EditTreeSeib.Text = MainData.Seiban;
			EditTreeBEda.Text = MainData.BEda.ToString();
		}
		//ツリーノードの表示文字列
		private string BuildNodeText(string nSeib, int nBEda, DataRowEditor rHead) {
			string l2 = "";
			if (rHead.POrder.isNotNull()) {
				l2 = rHead.ProcessBranch.ToString();
			} else if (rHead.DoSeiban != 0) {
				l2 = MessageTranslator.TransMsg(34546);
			}
			string l3 = "";
			if (rHead.POrder.isNotNull() ) {
				// A node whose order belongs to a different production number or branch than the
				// tree's gets a translated prefix followed by "number:branch".
				if (rHead.Seiban != nSeib || rHead.BEda != nBEda) {
					l3 = MessageTranslator.TransMsg(39945) + rHead.Seiban + ":" + rHead.BEda;
				}
			}
			return string.Concat(rHead.Code, " ", rHead.Name, " ", rHead.POrder, ":", l2, "  × ", rHead.KeyVolume, "(", rHead.HVolume, ") "
				, UiMessages.ShowDateFormatSuraY2MDS(rHead.NDate)
				, l3);
		}
		/// <summary>
		/// Adds the allocation rows under the order held by rXxHead as children of nTvNode, then
		/// recurses into each child, so the whole subtree is built depth first. Each call uses its
		/// own SlipTable, so the recursion does not move the caller's cursor.
		/// </summary>
		private void LoadChildNodes(TreeNode nTvNode, string nSeib, int nBEda, DataRowEditor rXxHead) {
			SlipTable l_Q = new SlipTable();

			// KVOL comes from the linked slip when one exists and from the allocation row
			// otherwise. The section join uses the vendor for DOFUKUSUU 0 to 4 and the department
			// for 5, taken from the slip when present and from the item master when not.
			if (l_Q.GetSQL(
				"select " + commonSelectSql + ",h.CODE,h.HID,case when s.KVOL is null then h.KVOL else s.KVOL end as KVOL,s.HVOL,h.PORDER as HORDER,h.PEDA as HEDA\r\n" +
				" from " + AppStartup.HikiTbl + " h \r\n" +
				"left join " + AppStartup.HeadTbl + " n on h.CODE=n.CODE \r\n" +
				"left join " + AppStartup.SlipTbl + " s on h.IPORDER=s.PORDER and h.IEDA=s.PEDA and s.KBAN=0 \r\n" +
				"left join " + AppStartup.ItemTbl + " i on n.CODE = i.CODE and i.BUMO = n.MAINBUMO\r\n" +
				"left join " + AppStartup.SectTbl + " c on (\r\n" +
				"(s.PORDER is not null and((h.DOFUKUSUU in (0, 1, 2, 3, 4) and c.BUMO = s.VENDOR) or(h.DOFUKUSUU = 5 and c.BUMO = s.BUMO)))\r\n" +
				"or\r\n" +
				"(s.PORDER is null and((h.DOFUKUSUU in (0, 1, 2, 3, 4) and c.BUMO = i.VENDOR) or(h.DOFUKUSUU = 5 and c.BUMO = i.BUMO)))\r\n" +
				")\r\n" +
				"where " + SqlHelper.MakePOrderEStr(rXxHead.POrder, rXxHead.ProcessBranch, "h") + " order by h.CODE", false)) {
				do {
					string l8 = BuildNodeText(nSeib, nBEda, l_Q);
					TreeNode l_Kk = nTvNode.Nodes.Add(l8);

					TreeRecord l_NodeTag = new TreeRecord();
					l_NodeTag.Code = l_Q.Code;
					l_NodeTag.Name = l_Q.Name;
					l_NodeTag.Seiban = l_Q.Seiban;
					l_NodeTag.BEda = l_Q.BEda;

					// KB 1 marks a node backed by a slip order. Otherwise KB holds the negated
					// HID, and the order fields hold the allocation row's own parent order
					// (HORDER, HEDA).
					if (l_Q.POrder.isNotNull()) {
						l_NodeTag.POrder = l_Q.POrder;
						l_NodeTag.PEda = l_Q.ProcessBranch;
						l_NodeTag.KB = 1;
					} else {
						l_NodeTag.POrder = l_Q.GetStr("HORDER");
						l_NodeTag.PEda = l_Q.GetInt("HEDA");
						l_NodeTag.KB = -l_Q.HID;
					}

					l_NodeTag.PDate = l_Q.PDate;
					l_NodeTag.NDate = l_Q.NDate;
					l_NodeTag.KVol = l_Q.KeyVolume;
					l_NodeTag.DoSeiban = l_Q.DoSeiban;
					l_NodeTag.HVol = l_Q.HVolume;
					l_Kk.Tag = l_NodeTag;

					// A row with no production number, or with the same number and branch as the
					// header boxes, gets its normal design mark; a row borrowed from another
					// number gets the Karimono image.
					if (l_Q.Seiban.isNull()
						|| (l_Q.Seiban == EditTreeSeib.Text && l_Q.BEda.ToString() == EditTreeBEda.Text)) {
						l_Kk.ImageIndex = MainTableView.DesNameMark(l_Q.DesName, l_Q.DoSeiban != 0, 0);
					} else {
						l_Kk.ImageIndex = AppGlobals.Karimono;
					}
					l_Kk.SelectedImageIndex = l_Kk.ImageIndex;
					// The recursion stops on a branch when GetSQL returns false, meaning the order
					// has no allocation rows below it.
					LoadChildNodes(l_Kk, nSeib, nBEda, l_Q);
				} while (l_Q.Next());
			} //if

		}
		/// <summary>
		/// Adds a root node to nTvView when it is given, and otherwise adds a child under nOyaNode;
		/// one of the two must be non-null.
		/// </summary>
		private void AddTreeNode(TreeView nTvView, string nSeib, int nBEda, DataRowEditor rXxHead, TreeNode nOyaNode = null) {
			string l8 = BuildNodeText(nSeib, nBEda, rXxHead);
			TreeNode l_Kk;
			if (nTvView != null) {
				l_Kk = nTvView.Nodes.Add(l8);
			} else {
				l_Kk = nOyaNode.Nodes.Add(l8);
			}

			TreeRecord l_NodeTag = new TreeRecord();
			l_NodeTag.Code = rXxHead.Code;
			l_NodeTag.Name = rXxHead.Name;
			l_NodeTag.Seiban = rXxHead.Seiban;
			l_NodeTag.BEda = rXxHead.BEda;
			l_NodeTag.POrder = rXxHead.POrder;
			l_NodeTag.PEda = rXxHead.ProcessBranch;
			l_NodeTag.PDate = rXxHead.PDate;
			l_NodeTag.NDate = rXxHead.NDate;
			l_NodeTag.KVol = rXxHead.KeyVolume;
			l_NodeTag.DoSeiban = rXxHead.DoSeiban;
			l_NodeTag.HVol = rXxHead.HVolume;
			// KB follows the same rule as in LoadChildNodes: 1 for a node with an order, the
			// negated HID for one without.
			l_NodeTag.KB = 1;
			if (rXxHead.POrder.isNull()) {
				l_NodeTag.KB = -rXxHead.HID;
			}
			l_Kk.Tag = l_NodeTag;

			l_Kk.ImageIndex = MainTableView.DesNameMark(rXxHead.DesName, rXxHead.DoSeiban != 0, 0);
			// Unlike child nodes, a root shows the OpenNode image while selected.
			l_Kk.SelectedImageIndex = AppGlobals.OpenNode;
			LoadChildNodes(l_Kk, nSeib, nBEda, rXxHead);
			if (nTvView != null) {
				// The whole view is expanded only when a root was added to a TreeView.
				ClickInvoker.OpenTreeView(nTvView);
			}
			// While the sub tab is open it is refreshed. If its where clause still holds the
			// no-rows condition "where 1=2" (compared case-insensitively), clicking BtnAll fills
			// the list.
			if (TabSub == TabCntMain.SelectedTab) {
				Redisplay(0);
				if (SubDh.WhereActStr.ToUpper().Contains("where 1=2".ToUpper())) {
					ClickInvoker.Click(SubDh.BtnAll, true);    //リストを表示する
				}
			}
		}
		/// <summary>
		/// 製番・枝番で手配ツリーを作成する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LoadSearchResults(Object sender, EventArgs e) {

			// One message text serves two cases: no linked rows at all, and a linked row with no
			// slip order.
			string lNoDataMsg = MessageTranslator.TransMsg(43500) + "\r\n" + MessageTranslator.TransMsg(43501);

			// Stored in a field because LoadChildNodes also builds its query from it. DOSEIBAN
			// falls back to the item master value when the slip's is null, and TJITU is the sum of
			// TJITU and TJITUM.
			commonSelectSql = "s.SEIBAN,s.BEDA,s.PORDER,s.PEDA,s.PDATE,s.NDATE,c.DESNAME,n.NAME,"
				+ SqlHelper.SQL.Case("", new WhenThenPair("s.DOSEIBAN is null", "n.DOSEIBAN"), "s.DOSEIBAN") + " as DOSEIBAN,(s.TJITU+s.TJITUM) as TJITU";

			SlipTable lRow = new SlipTable();

			// Finds the orders linked to the header's production number and branch, joined to
			// their slips with KBAN 0.
			string lSql = "select " + commonSelectSql +
					",s.CODE" + ",s.KVOL" +
					",p.HVOL" +
					" from " + AppStartup.LnkPTbl + " p \r\n" +
					"left join " + AppStartup.SlipTbl + " s on s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0\r\n" +
					"left join " + AppStartup.HeadTbl + " n on n.CODE=s.CODE \r\n" +
					"left join " + AppStartup.SectTbl + " c on c.BUMO=s.VENDOR \r\n" +
					"where " +
					SqlHelper.MakeSeibEStr(EditTreeSeib.Text, UiMessages.ConvI(EditTreeBEda.Text), "p");

			if (lRow.GetSQL(lSql, false)) {

				allocationTree.Nodes.Clear();

				do {
					// A link row whose slip join found nothing gets a message instead of a node;
					// continue moves on to the next row.
					if (lRow.POrder.isNotNull()) {
						AddTreeNode(allocationTree, EditTreeSeib.Text, UiMessages.ConvI(EditTreeBEda.Text), lRow);
					} else {
						AppStartup.Ui.MsgS(lNoDataMsg, null);
						continue;
					}
				} while (lRow.Next());

				// The tree was fully expanded by AddTreeNode, so the button is set to offer
				// closing.
				BtnTreeOpen.Text = AppGlobals.cClose;

				if (TabCntMain.SelectedTab != TabSub) {
					TabCntMain.SelectedTab = TabSub;
				}
				if (SystemSettings.DownBtnAll) {
					SubDh.GetAllData();
				}
			} else {
				// With no linked rows, the sub list is emptied only if its tab is showing, and the
				// tree is cleared.
				if (TabCntMain.SelectedTab == TabSub) {
					SubDh.GetNoRecord();
				}

				allocationTree.Nodes.Clear();
				AppStartup.Ui.MsgS(lNoDataMsg, null);
			}
		}

		/// <summary>
		/// ツリーのオープン、クローズを切り替える
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToggleTreeOpen(object sender, EventArgs e) {
			// The button text doubles as the open or closed state, so each click flips both the
			// tree and the text.
			if (BtnTreeOpen.Text == AppGlobals.cOpen) {
				ClickInvoker.OpenTreeView(allocationTree);
				BtnTreeOpen.Text = AppGlobals.cClose;
			} else {
				ClickInvoker.CloseTreeView(allocationTree);
				BtnTreeOpen.Text = AppGlobals.cOpen;
			}

		}
		/// <summary>
		/// 左右のツリーを展開または折りたたむ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToggleTreeCollapse(Object sender, EventArgs e) {

			// Both comparison trees follow the BtnCancel check state: unchecked closes them,
			// checked opens them.
			if (linkSearchPanel.BtnCancel.Checked == false) {
				ClickInvoker.CloseTreeView(leftTree);
				ClickInvoker.CloseTreeView(mainTree);
			} else {
				ClickInvoker.OpenTreeView(leftTree);
				ClickInvoker.OpenTreeView(mainTree);
			}
		}
		/// <summary>
		/// 製番と枝番を取得する
		/// </summary>
		/// <param name="nL"></param>
		/// <param name="nSeib"></param>
		/// <param name="nBEda"></param>
		private void GetSeibanAndEda(bool nL, out string nSeib, out int nBEda) {
			string l;
			// True reads the main boxes and false reads the left boxes, matching the tree that
			// ApplyNodeAction picks for each mode.
			if (nL) {
				nSeib = mainSeibanBox.Text;
				l = mainBedaBox.Text;
			} else {
				nSeib = leftSeibanBox.Text;
				l = leftNumberBox.Text;
			}
			// CutInt receives l by reference, so the value converted on the next line is whatever
			// text CutInt leaves in l.
			nBEda = UiMessages.CutInt(" ", ref l);
			nBEda = UiMessages.ConvI(l);
		}
		/// <summary>
		/// ボタンパネルのボタンを押した時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ApplyNodeAction(object sender, EventArgs e) {
			TSlipRc lRecA = new TSlipRc();
			TSlipRc lRecB = new TSlipRc();
			// The engines are created on first use and then reused across clicks.
			if (hikiateEngine == null) {
				hikiateEngine = new AllocationManager(SystemSettings);
			}

			if (closeOperations == null) {
				closeOperations = new AlneNix.SlipProcessor(SystemSettings);
			}

			// The modeButton text selects the mode: the text that SetModeSeiban writes means
			// deletion on mainTree, and any other text means extraction from leftTree.
			bool l_Spb = modeButton.Text == MessageTranslator.TransMsg(3772);

			TreeView l_TvButton;

			if (l_Spb) {
				l_TvButton = mainTree;
			} else {
				l_TvButton = leftTree;
			}

			if (l_TvButton.SelectedNode == null) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38021), null);
				return;
			}

			TreeNode l_TvNode = l_TvButton.SelectedNode;

			if (l_Spb) {
				// In deletion mode only nodes with the imgSeibanNodeOpen image qualify; in
				// extraction mode only imgKoNode nodes do. Unmatched nodes are refused in both
				// modes.
				if (l_TvNode.ImageIndex != imgSeibanNodeOpen) {
					UiMessages.MsgS(MessageTranslator.TransMsg(38023), null);
					return;
				}
			} else if (l_TvNode.ImageIndex.NotIn(imgKoNode)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38028), null);
				return;
			}
			if (l_TvNode.ImageIndex.In(imgUnmatchedNode)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38094), null);
				return;
			}
			TreeNode l_Parent = MainTableView.GetOyaNodeFromNode(l_TvNode);
			// Extraction needs a parent node to attach the new node to; deletion goes on without
			// one.
			if (l_Parent == null && !l_Spb) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38029), null);
				return;
			}
			if (!l_Spb && l_Parent.ImageIndex.In(1)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38095), null);
				return;
			}
			string l_Seib;
			int l_BEda;
			GetSeibanAndEda(l_Spb, out l_Seib, out l_BEda);

			// Nothing is changed once the production number and branch are finished.
			if (hikiateEngine.IsFinshed(l_Seib, l_BEda)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(38046) + "\r\n"
						+ MessageTranslator.TransMsg(38047));
				return;
			}

			if (modeButton.Text == MessageTranslator.TransMsg(3772)) {    //「削除」
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38024))) {
					try {
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(38025));
						string lPOrder = MainTableView.GetPOrderFromNode(l_TvNode);
						int lPEda = MainTableView.GetPEdaFromNode(l_TvNode);
						// The order is locked inside the transaction before its allocation row and
						// slip are read, so the checks below see rows no other session can change
						// meanwhile.
						SqlHelper.LockWithPOrderAll(lPOrder, lPEda, true);
						SlipTable lReTsq =
							new SlipTable();							      //検索用関数
						int lHID = MainTableView.GetHIDFromNode(l_TvNode);
						if (lReTsq.GetSQL(
							"select TJITU,PICKVOL,SEIBAN,BEDA" +
							" from " + AppStartup.HikiTbl + " where HID=" + lHID)) {
							// An allocation with actual or picked quantity cannot be deleted; the
							// transaction is rolled back and the method returns.
							if (lReTsq.ActualQuantity + lReTsq.PickVol > 0) {
								UiMessages.MsgS(MessageTranslator.TransMsg(38048) + "\r\n"
									+ MessageTranslator.TransMsg(34999));
								SqlHelper.RBTrans(MessageTranslator.TransMsg(38025));
								return;
							}
							SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + lHID);
						}

						if (lPOrder.isNotNull()) {
							if (lReTsq.GetSQL(
									"select * from " + AppStartup.SlipTbl +
									" where " + SqlHelper.MakePOrderEKStr(lPOrder, lPEda)
								)) {
								// The slip is refused on the same basis: any actual quantity,
								// including the M part, rolls back the deletion.
								if (lReTsq.ActualQuantity + lReTsq.ActualQuantityM > 0) {
									UiMessages.MsgS(MessageTranslator.TransMsg(38049) + "\r\n"
										+ MessageTranslator.TransMsg(34999));

									SqlHelper.RBTrans(MessageTranslator.TransMsg(38025));
									return;
								}
								lRecA = lReTsq.All;
								int l_DoSeiban = MainTableView.GetDoSeibanFromNode(l_TvNode);
								// For linked production types the slip is maintained with one
								// quantity set to zero: KVol when DoSeiban is 2, HVol otherwise.
								if (l_DoSeiban.In(AppGlobals.fb_SeibanSet)) {
									lRecB = lRecA;
									if (l_DoSeiban.In(2)) {
										lRecB.KVol = 0;
									} else {
										lRecB.HVol = 0;
									}
									string lMSg = "";
									hikiateEngine.MentSeibAllPOrder(lRecA, lRecB, null, ref lMSg, false, false, false, false, true, false);
								}


								if (closeOperations == null) {
									closeOperations = new AlneNix.SlipProcessor(SystemSettings);
								}
								// DoSeiban 2 slips are closed through CloseShori; any other slip
								// has its production number cleared through lRecB and is written
								// back by assigning All.
								if (l_DoSeiban.In(2)) {
									closeOperations.CloseShori(lRecA, true, true, true, false, new TSlipRc(), false, false, false, true, false);
								} else {
									lRecB.ClearSeib();
									lReTsq.All = lRecB;
								}
							} else {
								UiMessages.MsgS(MessageTranslator.TransMsg(38026));

								SqlHelper.RBTrans(MessageTranslator.TransMsg(38025));
								return;
							}
						}
						SqlHelper.EndTrans(MessageTranslator.TransMsg(38025));
					} catch (Exception ex) {
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(38025), ex);
					}
					// The node is removed after the try block, so this also runs when the catch
					// has rolled back; the early returns above skip it.
					l_Parent.Nodes.Remove(l_TvNode);
					mainTree.SelectedNode = null;
				}
			} else {
				SlipTable lReTsq =
					new SlipTable();							         //検索用関数

				if (lReTsq.GetSQL(
						"select * from " + AppStartup.SlipTbl +
						" where " + SqlHelper.MakePOrderEStr(MainTableView.GetPOrderFromNode(l_TvNode), MainTableView.GetPEdaFromNode(l_TvNode))
					)) {

					// Declining the confirmation returns before any transaction starts.
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38030) + "\r\n"
							+ MessageTranslator.TransMsg(38031) + SqlHelper.MakeCodePOrderEMsg(lReTsq.Code, lReTsq.POrder, lReTsq.ProcessBranch) + "\r\n"
							+ MessageTranslator.TransMsg(38032) + MainTableView.GetCodeFromNode(leftTree.SelectedNode)
							)) {
						return;
					}

					try {
						SqlHelper.BeginTrans(MessageTranslator.TransMsg(38033), true);
						// Locks by the slip's item code for the rest of the transaction.
						SqlHelper.LockWithPrtsAll(lReTsq.Code, true);
						lRecA = lReTsq.All;
						TItemMemoryRc l_ItemRc;
						SqlHelper.GetBumoItemRcFromOyaBumo(MainTableView.GetCodeFromNode(l_TvNode), lRecA.Bumo, out l_ItemRc);

						PrtsTable lReTsqPrts = new PrtsTable();
						TPrtsMemoryRc lPrtsRc = new TPrtsMemoryRc();
						// The component link is looked up under the slip's item first, then under
						// the code of the left tree's selected node's parent. If neither exists, a
						// record holding only the two codes is used.
						if (lReTsqPrts.GetSQL(
								"select " + PrtsTable.SelectStr + "from " + AppStartup.PrtsTbl + " "
								+ "p where "
								+ "CODE=" + SqlHelper.QuoteValue(lReTsq.Code) + " "
								+ "and KCODE=" + SqlHelper.QuoteValue(MainTableView.GetCodeFromNode(l_TvNode))
							)) {
							lPrtsRc = lReTsqPrts.AllMemory();
						} else {
							//親の品目の構成部品かどうか
							string l_ParentCode = null;
							if (leftTree.SelectedNode.Parent != null) {
								l_ParentCode = MainTableView.GetCodeFromNode(leftTree.SelectedNode.Parent);
							}

							if (l_ParentCode.isNotNull()) {

								if (lReTsqPrts.GetSQL(
										"select " + PrtsTable.SelectStr + "from " + AppStartup.PrtsTbl + " "
										+ "p where "
										+ "CODE=" + SqlHelper.QuoteValue(l_ParentCode) + " "
										+ "and KCODE=" + SqlHelper.QuoteValue(MainTableView.GetCodeFromNode(l_TvNode))
									)) {
									lPrtsRc = lReTsqPrts.AllMemory();
								} else {
									lPrtsRc.Clear();
									lPrtsRc.Code = lReTsq.Code;
									lPrtsRc.KCode = MainTableView.GetCodeFromNode(l_TvNode);
								}
							} else {
								lPrtsRc.Clear();
								lPrtsRc.Code = lReTsq.Code;
								lPrtsRc.KCode = MainTableView.GetCodeFromNode(l_TvNode);
							}
						}

						// Any DoSeiban other than 2 gets a new allocation row with its HID from
						// GetMaxID. DoSeiban 2 gets a new child slip that is numbered from the
						// order sequence, expanded through Tenkai and inserted.
						if (MainTableView.GetDoSeibanFromNode(l_TvNode).NotIn(2)) {
							THikiRc lH_more_1 = new THikiRc();
							hikiateEngine.SetHiki(ref lH_more_1, lRecA, lPrtsRc,
								l_ItemRc.Bumo, l_ItemRc);
							lH_more_1.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
							HikiTable lBp =
								new HikiTable();					//登録用関数
							lBp.Insert(lH_more_1, TDMode.New, true);    //引挿入
						} else {
							TSectRc lBumoRc = new TSectRc();
							TSectRc lVendorRc = new TSectRc();
							SqlHelper.GetSectRc(l_ItemRc.Bumo, ref lBumoRc, true, true);
							SqlHelper.GetSectRc(l_ItemRc.Vendor, ref lVendorRc, true, true);
							lRecB.Clear();
							string lMsg = "";
							hikiateEngine.SetKoSlip(1, lRecA.Seiban, lRecA.BEda, ref lRecB, lRecA, lPrtsRc, l_ItemRc.Bumo, l_ItemRc, lBumoRc, ref lMsg);
							lRecB = closeOperations.SetSlipSeib(lRecB, l_ItemRc, lBumoRc, ref lVendorRc, true);

							// The new child slip always starts at branch 0 under its new order
							// number.
							lRecB.POrder = UiMessages.GetSetLastOrder(9, SystemSettings.MultiSetTuikaOrder);
							lRecB.PEda = 0;
							hikiateEngine.Tenkai(lRecA, ref lRecB, ref lMsg);

							lReTsq.Insert(lRecB, TDMode.New, true);
						}
						// The new node goes under the selected node's parent, and the left tree's
						// selected node takes the moved node's image.
						TreeNode lNode = l_Parent.Nodes.Add(MainTableView.GetCodeFromNode(l_TvNode) + " " + l_ItemRc.Name);
						MainTableView.ExpandParents(lNode);
						leftTree.SelectedNode.ImageIndex = MainTableView.GetImageIndexFromNode(l_TvNode);
						leftTree.SelectedNode.SelectedImageIndex = MainTableView.GetImageIndexFromNode(l_TvNode);

						SqlHelper.EndTrans(MessageTranslator.TransMsg(38033));
					} catch (Exception ex) {
						SqlHelper.RBTransErr(MessageTranslator.TransMsg(38033), ex);
					}

				}
			}
		}
		/// <summary>
		/// Writes the text that ApplyNodeAction takes as deletion mode.
		/// </summary>
		private void SetModeSeiban(Object sender, EventArgs e) {
			modeButton.Text = MessageTranslator.TransMsg(3772);  //部品削除
		}
		/// <summary>
		/// Any text other than the deletion text makes ApplyNodeAction run extraction.
		/// </summary>
		private void SetModeAlternate(Object sender, EventArgs e) {
			modeButton.Text = MessageTranslator.TransMsg(4784);   //部品抽出
		}


		/// <summary>
		/// 左右のツリーを比較してノードの画像を設定する
		/// </summary>
		/// <param name="mTLContinue">比較元のノード</param>
		/// <param name="mTRContinue">比較先のノード</param>
		/// <param name="pNode">ノード情報</param>
		private void SyncNodeImages(TreeNode mTLContinue, TreeNode mTRContinue, TInfoRc pNode) {


			// A null node on either side ends the recursion for that branch.
			if (mTLContinue == null || mTRContinue == null) {
				return;
			}

			bool l_FoundINC;
			// A right node still marked imgNoneMark gets back its selected image, and its
			// descendants are marked with magoKind instead of being compared.
			if (mTRContinue.ImageIndex == imgNoneMark) {
				mTRContinue.ImageIndex = mTRContinue.SelectedImageIndex;
				MainTableView.SetMagoNode(mTRContinue, magoKind, null);
			} else {
				foreach (TreeNode l_TRNode in mTRContinue.Nodes) {

					// Right children already marked open or unmatched were handled before and are
					// skipped.
					if (l_TRNode.ImageIndex.In(imgSeibanNodeOpen, imgUnmatchedNode) == false) {

						l_FoundINC = false;
						foreach (TreeNode l_TLNode in mTLContinue.Nodes) {

							// Children are paired by item code, and only the first left child with
							// that code is used.
							if (MainTableView.GetCodeFromNode(l_TRNode) == MainTableView.GetCodeFromNode(l_TLNode)) {

								// Each side's child quantity is passed to Waru1 with its own
								// parent's KVol, scaled by UiMessages.Large of the two parent
								// KVols and passed to f45 with the period and V45 settings. This
								// lets both sides be compared against a common parent quantity.
								decimal l_ddLNodeKVol = UiMessages.Waru1(MainTableView.GetHikiVolFromNode(l_TLNode), MainTableView.GetKVolFromNode(mTLContinue));
								decimal l_ddRNodeKVol = UiMessages.Waru1(MainTableView.GetHikiVolFromNode(l_TRNode), MainTableView.GetKVolFromNode(mTRContinue));

								decimal ddKVol3 = UiMessages.Large(MainTableView.GetKVolFromNode(mTRContinue), MainTableView.GetKVolFromNode(mTLContinue));

								l_ddLNodeKVol = UiMessages.f45(l_ddLNodeKVol * ddKVol3, SystemSettings.PeriodVol, SystemSettings.V45);
								l_ddRNodeKVol = UiMessages.f45(l_ddRNodeKVol * ddKVol3, SystemSettings.PeriodVol, SystemSettings.V45);

								//数量が異なる場合
								if (l_ddLNodeKVol != l_ddRNodeKVol) {

									int l_Img;
									// The changed mark has two variants, chosen by whether the
									// right parent's image is 0, 2 or 4.
									if (mTRContinue.ImageIndex.In(0, 2, 4) == true) {
										l_Img = imgChangedNodeA;
									} else {
										l_Img = imgChangedNodeB;
									}
									l_TRNode.ImageIndex = l_Img;
									l_TRNode.SelectedImageIndex = l_Img;
									MainTableView.ExpandParents(l_TRNode);
								}

								// Matched pairs are compared one level deeper, with the right
								// child's own node info.
								SyncNodeImages(l_TLNode, l_TRNode, ((TNodeInfoRc)l_TRNode.Tag).Inf);
								l_FoundINC = true;
								break;
							}
						}

						if (l_FoundINC == false) {
							int l_Img;
							// A right child with no left partner is marked imgSeibanNodeOpen when
							// both it and its parent show image 0, 2 or 4 and its DoSeiban is not
							// 4. Otherwise it is marked unmatched, and so are its descendants.
							if (mTRContinue.ImageIndex.In(0, 2, 4)
								&& l_TRNode.ImageIndex.In(0, 2, 4)
								&& MainTableView.GetDoSeibanFromNode(l_TRNode).NotIn(4)
								) {
								l_Img = imgSeibanNodeOpen;
							} else {
								l_Img = imgUnmatchedNode;
							}
							l_TRNode.ImageIndex = l_Img;
							l_TRNode.SelectedImageIndex = l_Img;
							MainTableView.ExpandParents(l_TRNode);

							MainTableView.SetMagoNode(l_TRNode, imgUnmatchedNode, 1);
						}
					}
				}
			}

			// A left node still marked imgNoneMark gets back its selected image, and its children
			// are not checked.
			if (mTLContinue.ImageIndex == imgNoneMark) {
				mTLContinue.ImageIndex = mTLContinue.SelectedImageIndex;
				return;
			}
			foreach (TreeNode mmNod in mTLContinue.Nodes) {
				if (mmNod.ImageIndex.In(imgKoNode, imgKoMatchedNode) == false) {
					bool lfound = false;
					foreach (TreeNode mamNod in mTRContinue.Nodes) {
						if (MainTableView.GetCodeFromNode(mmNod) == MainTableView.GetCodeFromNode(mamNod)) {
							lfound = true;
							break;
						}
					}
					// A left child missing on the right is marked only when the right parent has a
					// child order.
					if (lfound == false && MainTableView.GetKoPOrderFromNode(mTRContinue).isNotNull()) {
						int kai;
						if (mTRContinue.ImageIndex.In(0, 2, 4) == true
							&& MainTableView.GetDoSeibanFromNode(mmNod).NotIn(4)
							) {
							kai = imgKoNode;
						} else {
							kai = imgKoMatchedNode;
						}

						// The child's original image is saved in pNode before it is overwritten.
						pNode.OrgImageIndex = mmNod.ImageIndex;
						TNodeInfoRc pDT = (TNodeInfoRc)mmNod.Tag;
						// The tag is assigned back after editing, which keeps the change even if
						// TNodeInfoRc is a value type whose cast would otherwise be a copy.
						pDT.Inf = pNode;
						mmNod.Tag = pDT;

						mmNod.ImageIndex = kai;
						mmNod.SelectedImageIndex = kai;

						MainTableView.ExpandParents(mmNod);

						MainTableView.SetMagoNode(mmNod, imgKoMatchedNode, null);
					}
				}
			}
		}

		/// <summary>
		/// 表示用名称作成
		/// </summary>
		/// <param name="fS"></param>
		/// <param name="fM"></param>
		/// <param name="dz"></param>
		/// <param name="irLID"></param>
		/// <param name="irRID"></param>
		/// <param name="ia"></param>
		/// <param name="ds"></param>
		/// <param name="hf"></param>
		/// <returns></returns>
		private string BuildLabel(string fS, string fM, decimal dz, string irLID, string irRID, int ia, string ds, string hf) { 	//表示用名称作成

			// Produces "fS (fM) dz  date". When irRID is given, "  irRID ia" follows, and "  ds
			// hf" always ends the label. Example: "A1", "M", 5, no irRID, "X", "Y" gives "A1 (M) 5
			// <date>  X Y".
			string s1 = fS + " (" + fM + ") " + dz.ToString() + "  " + UiMessages.ShowDateFormatSuraY2MDS(irLID)
			;
			if (irRID.isNotNull()) {
				s1 += "  " + irRID + " " + ia.ToString();
			}
			s1 += "  " + ds + " " + hf;
			return s1;

		}
	}
}
