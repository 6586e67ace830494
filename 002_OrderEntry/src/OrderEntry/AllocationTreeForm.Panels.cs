/*
 * Builds and drives the allocation panels of the form. Two linked-order trees can be compared side
 * by side, and each is built by querying slips for the root and then recursing through allocation
 * rows. Selecting a node in the allocation tree turns into a filter string for the
 * unallocated-order grid. Rows picked from that grid go into the allocated grid and into valueMap,
 * which is keyed by item code. SearchLinkedOrders must assign commonSelectSql, hikiateSelectSql
 * and linkSelectSql before LoadTreeView runs. The overrides restore and save the panel layout, map
 * shortcut keys, colour grid rows and route the add command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using System.Linq;

namespace OrderEntry
{
	public partial class AllocationTreeForm : DataEntryForm
	{
		#region 操作

		//階層TreeViewを作る
		void AddTreeNodes(TreeNode parentNode, AlneNix.DataRowEditor parentRow)
		{
			// Each call opens its own SlipTable, so recursing into a child never moves the
			// parent's cursor. Children are allocation rows (alias h) filtered on the parent's
			// POrder and ProcessBranch. hikiateSelectSql aliases h.IPORDER as PORDER, so the next
			// level descends to the order that the allocation was issued against.
			AlneNix.SlipTable slip = new AlneNix.SlipTable();
			// The loop body reads the current row before calling Next, so a true result is taken
			// to mean a first row is ready. On false no child is added and the recursion ends on
			// this branch.
			if (slip.GetSQL(
				"select " + commonSelectSql + hikiateSelectSql
				+ " from " + AlneNix.AppStartup.HikiTbl + " h left join " + AlneNix.AppStartup.HeadTbl + " n on h.CODE=n.CODE \r\n"
				+ "left join " + AlneNix.AppStartup.SlipTbl + " s on h.IPORDER=s.PORDER and h.IEDA=s.PEDA and s.KBAN=0 \r\n"
				+ "left join " + AlneNix.AppStartup.SlipTbl + " os on os.PORDER=h.PORDER and os.PEDA=h.PEDA and os.KBAN=0 \r\n"
				+ "where " + SqlHelper.MakePOrderEStr(parentRow.POrder, parentRow.ProcessBranch, "h")
				+ " order by h.CODE", false))
			{
				do
				{
					TreeNode node;
					String label = BuildLabel(slip.Code, slip.Name, slip.KeyVolume, slip.NDate, slip.POrder, slip.ProcessBranch, slip.Bumo, slip.Vendor);
					node = parentNode.Nodes.Add(label);
					TNodeInfoRc info = new TNodeInfoRc();
					info.Code = slip.Code;
					info.DoSeiban = slip.DoSeiban;
					info.Inf = new TInfoRc();
					info.Inf.POrder = slip.POrder;
					info.Inf.PEda = slip.ProcessBranch;
					info.Inf.OyaNode = node;
					info.Inf.KVol = slip.KeyVolume;
					// HikiVol takes HIKIVOL, which is h.KVOL (the allocated quantity), while KVol
					// holds the slip's own s.KVOL.
					info.Inf.HikiVol = slip.GetDcm("HIKIVOL");
					info.Inf.HID = slip.HID;
					// KOPO is the parent row's s.PORDER, so each node records the order of the row
					// it hangs under.
					info.Inf.KoPOrder = parentRow.GetStr("KOPO");
					node.Tag = info;
					// Image 0 marks a node whose TJITU sum (s.TJITU+s.TJITUM+h.TJITU+h.PICKVOL) is
					// zero, and image 1 marks a node with some actual quantity.
					if (slip.ActualQuantity == 0)
					{
						node.ImageIndex = 0;
						node.SelectedImageIndex = 0;
					}
					else
					{
						node.ImageIndex = 1;
						node.SelectedImageIndex = 1;
					}

					// When the allocation's SEIBAN differs from the slip's SEIBAN (KOSEIBAN), the
					// node shows imgNoneMark. Only ImageIndex changes here, so the selected image
					// still follows the quantity rule above.
					if (slip.Seiban != slip.GetStr("KOSEIBAN"))
					{
						node.ImageIndex = this.imgNoneMark;
					}

					// The cursor itself is passed as the parent row, so the child query reads
					// slip.POrder and slip.ProcessBranch from the current row.
					this.AddTreeNodes(node, slip);
				}
				while (slip.Next());
			}
		}

		/// <summary>
		/// The passed row must already sit on the record that becomes the root. The method never
		/// calls Next on it, so the caller's cursor stays where it was.
		/// </summary>
		void LoadTreeView(TreeView tree, AlneNix.DataRowEditor row)
		{
			tree.Nodes.Clear();
			String label = BuildLabel(row.Code, row.Name, row.KeyVolume, row.NDate, row.POrder, row.ProcessBranch, row.Bumo, row.Vendor);
			TreeNode topNode = tree.Nodes.Add(label);
			if (row.ActualQuantity == 0)
			{
				topNode.ImageIndex = 0;
				topNode.SelectedImageIndex = 0;
			}
			else
			{
				topNode.ImageIndex = 1;
				topNode.SelectedImageIndex = 1;
			}

			TNodeInfoRc info = new TNodeInfoRc();
			info.Code = row.Code;
			info.DoSeiban = row.DoSeiban;
			info.Inf = new TInfoRc();
			info.Inf.KVol = row.KeyVolume;
			// The root is not an allocation, so its HikiVol is simply its own KeyVolume. POrder
			// and PEda are left unset in the root's info.
			info.Inf.HikiVol = row.KeyVolume;
			info.Inf.OyaNode = topNode;
			info.Inf.KoPOrder = row.GetStr("KOPO");
			topNode.Tag = info;

			this.AddTreeNodes(topNode, row);

			ClickInvoker.CloseTreeView(tree);
		}
		#endregion

		#region イベント
		void SearchLinkedOrders(object sender, EventArgs e)
		{
			// DOSEIBAN comes from the slip and falls back to the item head's value when the slip's
			// is null. KOPO exposes the slip order, which is used for each node's KoPOrder.
			commonSelectSql = "s.BUMO,s.VENDOR,s.PDATE,s.NDATE,s.KVOL,n.NAME,"
				+ SqlHelper.SQL.Case("", new AlneNix.WhenThenPair("s.DOSEIBAN is null", "n.DOSEIBAN"), "s.DOSEIBAN")
				 + " as DOSEIBAN,s.PORDER as KOPO";
			// Used for every child level; TJITU here adds the allocation's quantities to the
			// slip's. KOSEIBAN and KOEDA carry the slip's seiban for the mismatch check in
			// AddTreeNodes.
			hikiateSelectSql = ",h.IPORDER as PORDER,h.IEDA as PEDA,h.CODE,h.KVOL as HIKIVOL,(s.TJITU+s.TJITUM+h.TJITU+h.PICKVOL) as TJITU,h.HID,h.SEIBAN,h.BEDA,s.SEIBAN as KOSEIBAN,s.BEDA as KOEDA";
			// Used only for the roots; these come from the link table, so their TJITU sums only
			// the slip columns.
			linkSelectSql = ",s.PORDER,s.PEDA,s.CODE,(s.TJITU+s.TJITUM) as TJITU";
			// Both sides need a seiban; otherwise a message is shown and neither tree changes. The
			// SQL fragments above are already assigned either way.
			if (AlneNix.TextExtensions.isNull(leftSeibanBox.Text) || AlneNix.TextExtensions.isNull(mainSeibanBox.Text))
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38050));
				return;
			}

			// One cursor serves both queries. Only the first row of each result becomes a root,
			// and the second query replaces the first query's rows.
			AlneNix.SlipTable slip = new AlneNix.SlipTable();
			slip.GetSQL(
				"select " + commonSelectSql + linkSelectSql
				+ " from " + AlneNix.AppStartup.LnkPTbl + " p left join " + AlneNix.AppStartup.SlipTbl + " s on s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0 "
				+ "left join " + AlneNix.AppStartup.HeadTbl + " n on n.CODE=s.CODE "
				+ "where " + SqlHelper.MakeSeibEStr(leftSeibanBox.Text, UiMessages.ConvI(leftNumberBox.Text), "p") + " and s.KBAN=0", false);
			this.LoadTreeView(leftTree, slip);
			slip.GetSQL(
				"select " + commonSelectSql + linkSelectSql
				+ " from " + AlneNix.AppStartup.LnkPTbl + " p left join " + AlneNix.AppStartup.SlipTbl + " s on s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0 "
				+ "left join " + AlneNix.AppStartup.HeadTbl + " n on n.CODE=s.CODE "
				+ "where " + SqlHelper.MakeSeibEStr(mainSeibanBox.Text, UiMessages.ConvI(mainBedaBox.Text), "p") + " and s.KBAN=0", false);
			this.LoadTreeView(mainTree, slip);
			// LoadTreeView leaves the passed cursor unmoved, so slip still holds the main query's
			// first row here.
			TInfoRc info = new TInfoRc();
			info.POrder = slip.POrder;
			info.PEda = slip.ProcessBranch;
			info.OyaNode = mainTree.TopNode;
			this.SyncNodeImages(leftTree.TopNode, mainTree.TopNode, info);
			linkSearchPanel.BtnCancel.Checked = false;
		}

		//製番引当
		void FillSeibanFromMain(object sender, EventArgs e)
		{
			// Shown when the record picked would equal the seiban already chosen on the other
			// side.
			String seiban = AlneNix.MessageTranslator.TransMsg(38051);
			// Only records at HLevel 1 can be copied into the search boxes.
			if (MainData.HLevel != 1)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38052));
				return;
			}

			// setMainSeibanButton fills the left boxes, and any other sender fills the main boxes.
			// In both cases the copy is refused when the record equals the opposite side's seiban
			// and branch.
			if (sender == setMainSeibanButton)
			{
				if (mainSeibanBox.Text != MainData.Seiban || mainBedaBox.Text != MainData.BEda.ToString())
				{
					leftSeibanBox.Text = MainData.Seiban;
					leftNumberBox.Text = MainData.BEda.ToString();
				}
				else
				{
					UiMessages.MsgS(seiban);
				}
			}
			else
			{
				// The main side also rejects records that have an FDate.
				if (AlneNix.TextExtensions.isNotNull(MainData.FDate))
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38053));
					return;
				}

				if (leftSeibanBox.Text != MainData.Seiban || leftNumberBox.Text != MainData.BEda.ToString())
				{
					mainSeibanBox.Text = MainData.Seiban;
					mainBedaBox.Text = MainData.BEda.ToString();
				}
				else
				{
					UiMessages.MsgS(seiban);
				}
			}
		}

		public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			base.On_AfterScroll(Dh, e);
			// Runs only while the link panel is open, the main grid scrolled, and the record has a
			// SEIBAN field at HLevel 1. An empty main pair is filled first; later scrolls fill the
			// empty left pair with any record that differs from main.
			if (linkSearchPanel.Visible && Dh == MainDh
				&& Dh.Database.FieldExist("SEIBAN")
				&& AlneNix.TextExtensions.In<int>(Dh.Database.HLevel, new int[] { 1 }))
			{
				if (AlneNix.TextExtensions.isNull(mainSeibanBox.Text))
				{
					if (AlneNix.TextExtensions.isNotNull(Dh.Database.FDate))
					{
						// An FDate record is never put into the main boxes; the return also skips
						// the order filter further down.
						return;
					}

					mainSeibanBox.Text = Dh.Database.Seiban;
					mainBedaBox.Text = Dh.Database.BEda.ToString();
				}
				else
				{
					if (AlneNix.TextExtensions.isNull(leftSeibanBox.Text))
					{
						if (mainSeibanBox.Text != Dh.Database.Seiban || mainBedaBox.Text != Dh.Database.BEda.ToString())
						{
							leftSeibanBox.Text = Dh.Database.Seiban;
							leftNumberBox.Text = Dh.Database.BEda.ToString();
						}
					}
				}
			}

			// With chkHikiateOnly set, moving in the order grid reloads the main grid. It keeps
			// rows with the same code, a due date up to the order's HDate, and quantity left to
			// allocate; for example KVOL 10 with HVOL 4 stays, and 10 with 10 drops.
			if (Dh == orderDh && chkHikiateOnly.Checked)
			{
				String yen = " f.CODE=" + SqlHelper.MojiIns(orderDh.Database.Code)
					+ " and f.KVOL>f.HVOL and f.NDATE<=" + SqlHelper.MojiIns(orderDh.Database.HDate);
				MainDh.GetSiboriData(yen, "");
			}
		}
		/// <summary>
		/// Boxes are cleared before On_AfterScroll runs, so its empty-box branch refills the main
		/// pair from the current record. This happens only when the panel is visible and ActiveDh
		/// is MainDh.
		/// </summary>
		void ResetSearchFields(object sender, EventArgs e)
		{
			linkSearchPanel.Switch();
			mainSeibanBox.Text = "";
			mainBedaBox.Text = "";
			leftSeibanBox.Text = "";
			leftNumberBox.Text = "";
			On_AfterScroll(ActiveDh, null);
			leftTree.Nodes.Clear();
			mainTree.Nodes.Clear();
		}

		//取消
		void RemoveSelectedAllocations(object sender, EventArgs e)
		{
			int removed = 0;
			foreach (int row in allocatedDh.SelectedList(1, false))
			{
				allocatedDh.Database.CurrentIndex = row;
				// Removing by Code drops the whole list kept under that code in valueMap,
				// including entries added from other rows with the same code.
				if (valueMap.Entries.ContainsKey(allocatedDh.Database.Code) && valueMap.Entries.Remove(allocatedDh.Database.Code))
				{
					removed++;
				}

				// The grid row is deleted whether or not valueMap held its code.
				allocatedDh.Database.Delete(false, false, true);
			}
		}

		void RunHikiateClick(object sender, EventArgs e)
		{
			RunHikiate();
		}

		void AddAllocation(DataHouseControl dh, ref int addedCount, ref int skippedCount)
		{
			// A row counts as a duplicate when code, order, branch and the grid's SSEIBAN/SBEDA
			// all match an entry already kept under that code. Duplicates return without any
			// change or count.
			if (valueMap.Entries.ContainsKey(dh.Database.Code))
			{
				foreach (AlneNix.TTaishouRc existing in valueMap.Entries[dh.Database.Code])
				{
					if (dh.Database.Code == existing.Code
						&& dh.Database.POrder == existing.POrder && dh.Database.ProcessBranch == existing.PEda
						&& UiMessages.ConvS(dh.Grid["SSEIBAN", dh.Database.CurrentIndex].Value) == existing.Seiban
						&& UiMessages.ConvI(dh.Grid["SBEDA", dh.Database.CurrentIndex].Value) == existing.BEda)
					{
						return;
					}
				}
			}

			AlneNix.TTaishouRc added = new AlneNix.TTaishouRc();
			added.Code = dh.Database.Code;
			added.POrder = dh.Database.POrder;
			added.PEda = dh.Database.ProcessBranch;
			added.Seiban = UiMessages.ConvS(dh.Grid["SSEIBAN", dh.Database.CurrentIndex].Value);
			added.BEda = UiMessages.ConvI(dh.Grid["SBEDA", dh.Database.CurrentIndex].Value);
			// valueMap and allocatedDh are updated together, so the duplicate check above stays in
			// step with what the allocated grid shows.
			valueMap.Add(added.Code, added);
			allocatedDh.Database.AddRow(true);
			// The NAME column is created on demand, because the Name assignment below needs it in
			// the table.
			if (!allocatedDh.Database.FieldExist("NAME"))
			{
				allocatedDh.Database.Table.Columns.Add("NAME");
			}

			allocatedDh.Database.Code = added.Code;
			allocatedDh.Database.POrder = added.POrder;
			allocatedDh.Database.ProcessBranch = added.PEda;
			allocatedDh.Database.Seiban = added.Seiban;
			allocatedDh.Database.BEda = added.BEda;
			allocatedDh.Database.Name = SqlHelper.GetName(added.Code);
			// The quantity offered is what is still open on the source row, for example an
			// original KVOL of 100 with HVOL 30 gives 70.
			allocatedDh.Database.KeyVolume = dh.Database.KeyVolumeOriginal - dh.Database.HVolume;
			allocatedDh.Database.AcceptChanges();
			// Rebinding the table makes the grid show the row just appended.
			allocatedDh.bSrc.DataSource = allocatedDh.Database.Table;

			addedCount++;
		}

		void AddSingleAllocation(object sender, EventArgs e)
		{
			int c1 = 0;
			int c2 = 0;
			// Uses whatever row unallocatedDh currently points at.
			this.AddAllocation(unallocatedDh, ref c1, ref c2);
			if (c2 > 0)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(37962));
			}
		}

		void AddSelectedAllocations(object sender, EventArgs e)
		{
			int c1 = 0;
			int c2 = 0;
			// The cursor is moved to each selected row before AddAllocation, because AddAllocation
			// reads the current row and its grid cells.
			foreach (int row in unallocatedDh.SelectedList(1, true))
			{
				unallocatedDh.Database.CurrentIndex = row;
				this.AddAllocation(unallocatedDh, ref c1, ref c2);
			}

			String s = "";
			if (c2 > 0)
			{
				// The summary message ends with the skip count.
				s = "\r\n" + AlneNix.MessageTranslator.TransMsg(37963) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37964) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37965) + c2.ToString();
				UiMessages.MsgS(s);
			}
		}

		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
		{
			if (Dh == unallocatedDh)
			{
				// The [SSEIB] placeholder in the unallocated grid's FROM text becomes a join to
				// the link table, limited to h.DOSEIBAN = 4. It must be replaced before
				// base.PrepareSQL receives the strings.
				FromStr = FromStr.Replace("[SSEIB]",
					"left join " + AlneNix.AppStartup.LnkPTbl + " lp on s.PORDER = lp.PORDER and s.PEDA = lp.PEDA and h.DOSEIBAN = 4");
			}
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
		}

		//TreeviewのItemが選択した時
		void SearchUnallocatedOrders(object sender, TreeViewEventArgs e)
		{
			Func<TreeNode, bool> closeCurrent = new Func<TreeNode, bool>(bx);

			TreeNode itn;
			itn = hikiateTree.SelectedNode;
			// Nodes whose DOSEIBAN is not 1, 2 or 4 clear the grid and show a warning instead of
			// searching.
			if (AlneNix.TextExtensions.NotIn<int>(MainTableView.GetDoSeibanFromNode(itn), new int[] { 1, 2, 4 }))
			{
				unallocatedDh.GetNoRecord();
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(33651));
				return;
			}

			string yen = "";
			string yen11 = "";
			String dateExp;
			String dateCond;

			string ideaNDate = seibanRecord.NDate;

			// kouki comes from the parent node and stays 0 for a root node.
			decimal kouki = 0;
			if (itn.Parent != null)
			{
				kouki = MainTableView.GetKoukiFromNode(itn.Parent);
			}

			// The date limit is OiageDate applied to the seiban's NDate, the parent's kouki and
			// the calendar of the item's main department.
			int caleNO = SqlHelper.GetCaleNo(SqlHelper.GetMainBumo(MainTableView.GetCodeFromNode(itn)));
			dateExp = UiMessages.OiageDate(ideaNDate, kouki, caleNO);

			// With HikiateAfterNDate set there is no due-date limit, so only the code restricts
			// rows at this point.
			if (SystemSettings.HikiateAfterNDate)
			{
				dateCond = "";
			}
			else
			{
				dateCond = " and s.NDATE<=" + SqlHelper.MojiIns(dateExp);
			}
			yen11 = yen11 + "s.CODE=" + SqlHelper.MojiIns(MainTableView.GetCodeFromNode(itn))
				 + dateCond;

			int itDoSeiban = MainTableView.GetDoSeibanFromNode(itn);

			// Root nodes and fb_SeibanSet types compare s.KVOL0 against s.HVOL. Deeper nodes
			// compare se.KVOL against se.HVOL.
			if (AlneNix.TextExtensions.In<int>(itDoSeiban, AlneNix.AppGlobals.fb_SeibanSet)
				|| AlneNix.TextExtensions.isNull(itn.Parent))
			{//一段目は旧引当
				yen = yen11 + " and s.KVOL0>s.HVOL";
			}
			else
			{//二段目は新引当
				yen = yen11 + " and se.KVOL>se.HVOL";
			}

			if (AlneNix.TextExtensions.In<int>(itDoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
			{
				yen += hikiateEngine.MakeSeibanOptJyokenStr(itDoSeiban, seibanRecord.Opt, "s", "", 0);
				// Naiji 0 keeps rows whose PSUMI is not 'N' (or is null), and any other Naiji
				// value keeps only PSUMI 'N'.
				if (seibanRecord.Naiji == 0)
				{
					yen = yen + " and " + SqlHelper.NotEqOrNull("s.PSUMI", SqlHelper.MojiIns("N"));
				}
				else
				{
					yen = yen + " and s.PSUMI=" + SqlHelper.MojiIns("N");
				}
			}

			// When the delegate returns true, ' and 1=2' makes the query return no rows, so the
			// grid still reloads but comes back empty.
			if (closeCurrent.Invoke(itn))
			{
				yen += " and 1=2";
			}

			unallocatedDh.GetSiboriData(yen, " order by s.CODE,s.NDATE");
			// Marks the grid as showing a single-node search rather than the full RunHikiate
			// result.
			chkSearchDone.Checked = false;
		}

		void ToggleTreeView(object sender, EventArgs e)
		{
			// Does nothing on an empty tree; the checkbox decides whether the tree is closed or
			// opened.
			if (hikiateTree.Nodes != null
				&& hikiateTree.Nodes.Count > 0)
			{
				if (chkTreeOpen.Checked)
				{
					ClickInvoker.CloseTreeView(hikiateTree);
				}
				else
				{
					ClickInvoker.OpenTreeView(hikiateTree);
				}
			}
		}

		#region 引当台帳作成
		void ExecuteButtonAction(object sender, EventArgs e)
		{
			#region 引当処理ここから
			try
			{
				// The action is refused when the main record has moved away from the seiban
				// captured by ActivateWithMode.
				if(MainData.Seiban!=seibanRecord.Seiban || MainData.BEda!=seibanRecord.BEda)
				{
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(37967)
					+ "\r\n" + AlneNix.MessageTranslator.TransMsg(37968));
					return;
				}

				// The global manual-mode flag is reset to 0 before the run and again in finally,
				// so it stays 1 only for the length of a manual run, even if that run throws.
				AlneNix.AppGlobals.TempSeibTenkaiManualMode = 0;
				// The button text was built in ActivateWithMode as mode plus TransMsg(3988).
				// Matching the TransMsg(2276) mode selects the tenkai run; any other text
				// allocates the selected slips.
				if (actionPanel.BtnDo.Text == AlneNix.MessageTranslator.TransMsg(2276) + AlneNix.MessageTranslator.TransMsg(3988))
				{
					// Flag 1 is set only in manual tenkai mode with the second entry of the
					// manual-mode list chosen.
					if ((AlneNix.TSeibanTenkaiMode)modeSelector.Tag == AlneNix.TSeibanTenkaiMode.ManualSeibanTenkai
						&& cboManualMode.Text == AlneNix.AppStartup.Pipeline.SeibTenkaiManualMode.ddDict[1])
					{
						AlneNix.AppGlobals.TempSeibTenkaiManualMode = 1;
					}

					RunSeibanTenkai(sender, e);
				}
				else
				{
					HikiateSelectedSlips(sender, e);
				}
				#endregion 
			}
			finally
			{
				AlneNix.AppGlobals.TempSeibTenkaiManualMode = 0;
			}
		}
		void RunHikiate()
		{
			HikiateRunState state = new HikiateRunState();
			state.lus = this;
			state.g = "";
			state.e = seibanRecord.NDate;
			state.b = 0;
			state.f = "";
			state.h = new Action<TreeNode, decimal>(state.a);
			// The walk starts at the selected node, or at the first root when nothing is selected,
			// and is passed 0 as its second argument.
			if (hikiateTree.Nodes.Count >= 1)
			{
				AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(43541), 2, "");
				if (hikiateTree.SelectedNode != null)
				{
					AlneNix.AppStartup.Counter.Count_as1();
					state.h(hikiateTree.SelectedNode, 0);
				}
				else
				{
					AlneNix.AppStartup.Counter.Count_as1();
					state.h(hikiateTree.Nodes[0], 0);
				}

				AlneNix.AppStartup.Counter.Stop();
				// Nothing is queried when state.g stays empty. Otherwise RemoveStart drops its
				// first three characters and the rest is wrapped in parentheses as the base
				// filter.
				if (AlneNix.TextExtensions.isNotNull(state.g))
				{
					AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(43542), 2, "");
					AlneNix.AppStartup.Counter.Count_as1();
					string where = "(" + AlneNix.TextExtensions.RemoveStart(state.g, 3) + ")";
					// With this setting, DOSEIBAN 2 and 4 rows must carry the same OPT as the
					// seiban, while DOSEIBAN 1 rows always pass.
					if (SystemSettings.SeibHikiateOnlySameOpt)//同じオプションのみ製番引当できる
					{
						where = where + " and (s.DOSEIBAN=1 "
							+ " or (s.DOSEIBAN in(2,4) " + " and " + SqlHelper.EqChkNull("s.OPT", seibanRecord.Opt) + "))";
					}

					// This is the same PSUMI rule as in SearchUnallocatedOrders, except that
					// DOSEIBAN 1 rows are exempt here.
					if (AlneNix.TextExtensions.In<int>(seibanRecord.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
					{
						if (seibanRecord.Naiji == 0)
						{
							where = where + " and (" + SqlHelper.NotEqOrNull("s.PSUMI", SqlHelper.MojiIns("N"))
								+ " or s.DOSEIBAN=1 " + ")";
						}
						else
						{
							where = where + " and (s.PSUMI=" + SqlHelper.MojiIns("N") + " or s.DOSEIBAN=1 " + ")";
						}
					}

					unallocatedDh.GetSiboriData(where, " order by s.CODE,s.NDATE", false, false);

					AlneNix.AppStartup.Counter.Stop();
				}
			}

			// Set even when no query ran, which marks the grid state as coming from the full
			// search.
			chkSearchDone.Checked = true;
		}

		/// <summary>
		/// 概要　　：製番引当台帳作成
		/// </summary>
		void RebuildTree()
		{
			// The code comes from lblSelected.Tag, which ActivateWithMode sets; without it a
			// message is shown and nothing is cleared.
			string code = UiMessages.ConvS(lblSelected.Tag);
			if (AlneNix.TextExtensions.isNull(code))
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(37973));
				return;
			}

			//「対象」製番
			hikiateTree.Nodes.Clear();

			//対象として表示する製番引当台帳番号
			unallocatedDh.GetNoRecord();
			// The allocated rows are dropped along with the tree and the unallocated grid.
			allocatedDh.Database.Table.Rows.Clear();

			if (hikiateTree.Nodes.Count > 0)
			{
				hikiateTree.Nodes.Clear();
			}

			// SeiTenkai is set before MakeTreeVw_New builds the tree for the code and the seiban's
			// option.
			MainTableView.SeiTenkai = true;
			MainTableView.MakeTreeVw_New(code, seibanRecord.Opt, hikiateTree, false, true);
			// With ExpandHikiateTrVwOnPnlShow, the tree is expanded and the full search runs at
			// once.
			if (SystemSettings.ExpandHikiateTrVwOnPnlShow)
			{
				AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(43529), 2, "");
				AlneNix.AppStartup.Counter.Count_as1();
				hikiateTree.ExpandAll();
				AlneNix.AppStartup.Counter.Stop();
				RunHikiate();
			}

			// valueMap is cleared after the rebuild, so the duplicate check starts empty for the
			// new tree.
			valueMap.Clear();
		}

		void ActivateWithMode(String mode)
		{
			string titleSeihin = MainData.Code + " " + MainData.Name;

			if (AlneNix.TextExtensions.isNotNull(MainData.Opt))
			{
				titleSeihin = titleSeihin + "  (" + MainData.Opt + ")";
			}

			// A changed title means a different item, so earlier picks in valueMap are dropped.
			if (lblSelected.Text != titleSeihin)
			{
				//新しい部品
				valueMap.Clear();
			}

			// MainData must be a SeibanTable here, or the cast throws. The snapshot is what
			// ExecuteButtonAction later compares against.
			seibanRecord = ((AlneNix.SeibanTable)MainData).All;
			actionPanel.Switch(1);
			lblSelected.Text = titleSeihin;
			lblSelected.Tag = MainData.Code;
			actionPanel.Header.BtnAllUp();
			actionPanel.BtnDo.Text = mode + AlneNix.MessageTranslator.TransMsg(3988);

			// The manual-mode list appears only for the tenkai mode in manual tenkai, and its two
			// entries are rebuilt on every activation.
			if (mode == AlneNix.MessageTranslator.TransMsg(2276) && (AlneNix.TSeibanTenkaiMode)modeSelector.Tag == AlneNix.TSeibanTenkaiMode.ManualSeibanTenkai)
			{
				cboManualMode.Visible = true;
				sepManual.Visible = true;
				cboManualMode.Items.Clear();//他で変えるとバグるので
				cboManualMode.Items.Add(AlneNix.AppStartup.Pipeline.SeibTenkaiManualMode.ddDict[0]);
				cboManualMode.Items.Add(AlneNix.AppStartup.Pipeline.SeibTenkaiManualMode.ddDict[1]);
			}
			else
			{
				cboManualMode.Visible = false;
				sepManual.Visible = false;
			}

			RebuildTree();
			// One-shot reset: the first activation after the flag is set applies the default from
			// SystemSettings, and later activations keep the user's choice.
			if (pendingManualReset)
			{
				pendingManualReset = false;
				cboManualMode.Text = AlneNix.AppStartup.Pipeline.SeibTenkaiManualMode.ddDict[SystemSettings.SeibTenkaiManualMode];
			}
		}
		#endregion
		#endregion

		#region オーバーライド
		public override void Each_Shown(object sender, EventArgs e)
		{
			String wh2p = AlneNix.MessageTranslator.TransMsg(34503);
			String wh2u = AlneNix.MessageTranslator.TransMsg(34508);
			#region 製番管理オプションでなければ製番引当はできない
			if (!AlneNix.AppStartup.Opt.Seiban)
			{
				btnMainAction.Enabled = false;
				btnMainAction.ToolTipText = wh2p;
			}
			#endregion

			#region 製番引当処理できる権限なければできない
			// When both checks fail, this tooltip replaces the one set just above.
			if (!PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcSeibanTenkai))
			{
				btnMainAction.Enabled = false;
				btnMainAction.ToolTipText = wh2u;
			}
			#endregion

			#region 製番／部品管理オプションでなければできない
			// For the other buttons, a missing Seiban option takes precedence over missing
			// permission in the tooltip text.
			if (!AlneNix.AppStartup.Opt.Seiban || !PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcPSeib))
			{
				var wh3 = "";
				if (!AlneNix.AppStartup.Opt.Seiban)
				{
					wh3 = wh2p;
				}
				else
				{
					wh3 = wh2u;
				}

				btnSubAction.Enabled = false;
				btnSubAction.ToolTipText = wh3;
				btnClearFilter.Enabled = false;
				btnClearFilter.ToolTipText = wh3;
				btnPrint.Enabled = false;
				btnPrint.ToolTipText = wh3;
				btnLinkAdd.Enabled = false;
				btnLinkAdd.ToolTipText = wh3;
				btnHistory.Enabled = false;
				MenuTree.Enabled = false;
			}
			#endregion
			chkExpandTree.Checked = false;
			// The saved string is "panel width,outer splitter,inner splitter", with 1000,250,500
			// used when none is stored. Each CutInt call consumes the leading number, so the order
			// must match the one written in TX00_FormClosing.
			String cx = CommonLib.GetTxt(this.Name, "PnlHikiateTrVwWidth", "1000,250,500", AlneNix.AppGlobals.AttribType.prv);
			actionPanel.Width = UiMessages.CutInt(ref cx);
			outerSplit.SplitterDistance = UiMessages.CutInt(ref cx);
			innerSplit.SplitterDistance = UiMessages.CutInt(ref cx);
		}

		protected override void MakeObjFuncList()
		{
			EachFrmGeneralBarList.Clear();
			// The general bar is registered by its upper-cased name before the base list is built.
			EachFrmGeneralBarList.Add(generalBar.Name.ToUpper());
			PermissionChecker.SetObjFunc(chkExpandTree.Name, Fields.envTenkaigyaku);
			base.MakeObjFuncList();
		}

		public override void TX00_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (AlneNix.LicenseManager.ClientManager.ClLastCheckDT != null)
			{
				// Releases the Seiban license option only when a last check time exists.
				AlneNix.LicenseManager.ClientManager.FreeOption(AlneNix.OptCd.Seiban, (DateTime)AlneNix.LicenseManager.ClientManager.ClLastCheckDT);
			}

			// Writes the three values in the same order Each_Shown reads them.
			String wh2 = actionPanel.Width.ToString() + "," + outerSplit.SplitterDistance.ToString()
				+ "," + innerSplit.SplitterDistance.ToString();

			CommonLib.WriteCnt(AlneNix.AppGlobals.MyUserID, base.Name, "PnlHikiateTrVwWidth", "", "", 0, 0, wh2
				, AlneNix.AppGlobals.AttribType.prv);
			base.TX00_FormClosing(sender, e);
		}

		void OnLinkCellClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		public override void SetActiveDh()
		{
			// The base selection runs first; the link tabs then override it with their own handler
			// and panel.
			base.SetActiveDh();
			if (TabCntMain.SelectedTab == linkPTabPage)
			{
				ActiveDh = LinkPDataHandler;
				ActivePnl = linkPanel;
			}
			else if (TabCntMain.SelectedTab == this.linkSTabPage)
			{
				ActiveDh = this.ChildDataHandler;
				ActivePnl = this.seibanPanel;
			}
		}
		void ClickAddButton(object sender, EventArgs e)
		{
			ClickInvoker.Click(BtnAdd00);
		}

		public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, AlneNix.DataRowEditor Db)
		{
			CalcFieldsState state = new CalcFieldsState();
			state.lut = g;
			// StartRow is inclusive and LastRow exclusive. i indexes grid rows, and Dr is the
			// matching data-row index from GetDtRowIndex.
			Action<int> hide = new Action<int>(state.a);
			base.On_CalcFields(g, StartRow, LastRow, Db);
			for (int i = StartRow; i < LastRow; i++)
			{
				int Dr = g.GetDtRowIndex(i);
				// The row state is captured before any styling or SetGrid call, for the check at
				// the end of the loop.
				System.Data.DataRowState AnyRowState = Db.Table.Rows[Dr].RowState;
				
				if (g == this.SubDh.Grid)
				{
					// In the sub grid, KB 1 rows are passed to hide and have PICKVOL and HID
					// greyed. Other rows get read-only colours on their keys and hidden quantity
					// columns.
					if (Db.GetInt("KB", Dr) == 1)
					{
						hide(i);
						g["PICKVOL", i].Style.ForeColor = AlneNix.AppGlobals.BGray1;
						g["HID", i].Style.ForeColor = AlneNix.AppGlobals.BGray1;
					}
					else
					{
						g["PORDER", i].Style.ForeColor = AlneNix.AppGlobals.ReadOnlyForeColor;
						g["PEDA", i].Style.ForeColor = AlneNix.AppGlobals.ReadOnlyForeColor;
						g["CODE", i].Style.ForeColor = AlneNix.AppGlobals.ReadOnlyForeColor;

						g["KVOL0", i].Style.ForeColor = AlneNix.AppGlobals.HideColor;
						g["HVOL", i].Style.ForeColor = AlneNix.AppGlobals.HideColor;
					}

					if (AlneNix.TextExtensions.isNull(Db.GetStr("IPORDER")))
					{
						g["IEDA", i].Style.ForeColor = AlneNix.AppGlobals.HideColor;
						g["IBUN", i].Style.ForeColor = AlneNix.AppGlobals.HideColor;
					}
				}

				if (g == MainDh.Grid)
				{
					// Runs one query per displayed main row: the sum of HVOL times receipt PRICE
					// over link rows for that row's seiban and branch. The result is formatted by
					// CF45_Cust with the period setting and the customer.
					decimal gak = SqlHelper.GetDcm("select sum(ls.HVOL * re.PRICE ) "
						+ " from " + AlneNix.AppStartup.LnkSTbl + " ls left join " + AlneNix.AppStartup.ReceTbl + " re on ls.SORDER=re.SORDER"
						+ " and ls.SEDA = re.SEDA where " + SqlHelper.MakeSeibEStr(Db.GetStr("SEIBAN", Dr), Db.GetInt("BEDA", Dr), "ls"));
					g.SetGrid("JYUCHUGAKU", Dr, UiMessages.CF45_Cust(gak, SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("CUST", Dr))));

					// A zero PHVOL paints the seiban and code red and the PHVOL cell's background
					// red.
					if (g.GridExist("PHVOL") && Db.GetDcm("PHVOL", Dr) == 0)
					{
						g["SEIBAN", i].Style.ForeColor = System.Drawing.Color.Red;
						g["CODE", i].Style.ForeColor = System.Drawing.Color.Red;
						g["PHVOL", i].Style.BackColor = System.Drawing.Color.Red;
					}
				}
				else if (g == this.SubDh.Grid)
				{
					if (Db.GetStr("PORDER", Dr) == "Mihikiate")
					{
						g["SEIBAN", i].Style.ForeColor = System.Drawing.Color.Red;
						g["PORDER", i].Style.ForeColor = System.Drawing.Color.Red;
					}

					// Besides the red colouring, a SEIBAN holding the "Mihikiate" marker is
					// replaced with translated text.
					if (Db.GetStr("SEIBAN", Dr) == "Mihikiate")
					{
						g["SEIBAN", i].Style.ForeColor = System.Drawing.Color.Red;
						g["PORDER", i].Style.ForeColor = System.Drawing.Color.Red;
						g.SetGrid("SEIBAN", Dr, AlneNix.MessageTranslator.TransMsg(45662));
					}
				}
				else
				{
					if (g.GridExist("PORDER") && Db.GetStr("PORDER", Dr) == "Mihikiate")
					{
						g["SEIBAN", i].Style.ForeColor = System.Drawing.Color.Red;
						g["PORDER", i].Style.ForeColor = System.Drawing.Color.Red;
					}
				}

				// If SetGrid or styling turned an Unchanged row into Modified, AcceptChanges
				// returns it to Unchanged. For example, writing JYUCHUGAKU into a freshly loaded
				// row then leaves no pending edit.
				if (AlneNix.TextExtensions.In(AnyRowState, new DataRowState[] { DataRowState.Unchanged }))
				{
					if (AlneNix.TextExtensions.In(Db.Table.Rows[Dr].RowState, new DataRowState[] { DataRowState.Modified }))
					{
						Db.Table.Rows[Dr].AcceptChanges();
					}
				}
			}

		}
		public override void TX00_KeyDown(object sender, KeyEventArgs e)
		{

			// Keys the grid handles for the current cell win over every shortcut below.
			if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode))
			{
				return;
			}

			if ((AlneNix.TextExtensions.In(e.KeyCode, new System.Windows.Forms.Keys[]{SystemSettings.KeyPost})))
			{
				ClickInvoker.ClickV(BtnTouroku00, ref e);
				return;
			}
			if ((AlneNix.TextExtensions.In(e.KeyCode, new System.Windows.Forms.Keys[]{SystemSettings.KeyMainBtn})))
			{
				ClickInvoker.ClickV(btnMainAction, ref e);
				return;
			}
			if ((AlneNix.TextExtensions.In(e.KeyCode, new System.Windows.Forms.Keys[]{SystemSettings.KeySubBtn})))
			{
				ClickInvoker.ClickV(btnSubAction, ref e);
				return;
			}

			// Ctrl+Alt+P is always marked handled. Only when Seik0Clear returns true are the grid
			// state saved, the main data reloaded and all panels closed.
			if (e.KeyCode == Keys.P && e.Alt && e.Control)
			{
				MrpPlanner z = new MrpPlanner();
				if (z.Seik0Clear(this))
				{
					ClickInvoker.GridState(ActiveDh);
					this.MainDh.GetSiboriData(true);
					ClickInvoker.CloseAllPnl(this);
				}

				e.Handled = true;
				return;
			}

			base.TX00_KeyDown(sender, e);
		}

		public override void Dh_Add_Click(object sender, EventArgs e)
		{
			// Adds on the main handler go through On_BtnAdd_Click so the seiban defaults are
			// filled in.
			if (GetDh(sender) != MainDh)
			{
				base.Dh_Add_Click(sender, e);
			}
			else
			{
				On_BtnAdd_Click(sender, e);
			}
		}

		public override void On_BtnAdd_Click(object sender, EventArgs e)
		{
			if (ActiveDh != MainDh)
			{
				TabCntMain.SelectedTab = TabMain;
			}

			MainDh.On_nvAdd_Click(BtnAdd00, null);
			// When the manufacture handler has a seiban, the new row takes that seiban, its NDate
			// and the branch from GetMaxBEda1. Otherwise, with lastOrderField empty,
			// GetSetLastOrder(18, true) gives the seiban and the branch is 0.
			if (AlneNix.TextExtensions.isNotNull(ManufactureDataHandler.Database.Seiban))
			{
				//直前のオーダー
				MainData.Seiban = ManufactureDataHandler.Database.Seiban;
				MainData.BEda = SqlHelper.GetMaxBEda1(MainData.Seiban);
				MainData.NDate = ManufactureDataHandler.Database.NDate;
			}
			else
			{
				if (AlneNix.TextExtensions.isNull(this.lastOrderField._StrVal))
				{
					MainData.Seiban = UiMessages.GetSetLastOrder(18, true);
					MainData.BEda = 0;
				}
			}


			SetBtnAndSkipFlg(true);
			MainDh.MeisaiHyouji();
			// CODE is focused first, then the EDITFOCUS field stored for this form, if any, is
			// focused instead.
			MainDh.MeisaiFocus("CODE");
			String dse = SqlHelper.GetStr("select TEXTVAL from " + AlneNix.AppStartup.ContTbl +
					" where SECTION=" + SqlHelper.MojiIns(this.ActiveDh.OwnerFrm.Name.ToUpper()) +
					" and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
			MainDh.MeisaiFocus(dse);
		}

		public override AlneNix.TDMode GetDMode()
		{
			// An Added row is New. A Modified row, or a cell being edited or left dirty, is Modi.
			// Anything else yields err.
			if (MainData.DbState == DataRowState.Added)
			{
				return AlneNix.TDMode.New;
			}

			if (MainData.DbState == DataRowState.Modified || MainDh.Grid.IsCurrentCellInEditMode || MainDh.Grid.IsCurrentCellDirty)
			{
				return AlneNix.TDMode.Modi;
			}
			return AlneNix.TDMode.err;
		}
		#endregion
	}
}
