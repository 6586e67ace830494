/*
 * Runs the hikiate actions of the allocation tree form: bulk hikiate of selected order rows,
 * dragging tree nodes or outside rows onto nodes, and cancelling one hikiate. A drag starts in
 * OnTreeItemDrag, which records dragNode and dragTreeItem. OnTreeDragOver chooses the effect and
 * selects the hovered node. OnTreeDragDrop takes the tree-move path only when dragSourceRecord has
 * no rows. Otherwise it asks for quantity and date, then calls AllocateDroppedItem, which reads
 * the dialog results and savedSeibDDMode. Each change runs inside a named SqlHelper transaction
 * that a catch block rolls back through RBTransErr.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
namespace OrderEntry
{
	public partial class AllocationTreeForm : DataEntryForm
	{
		private void OnHikiateSelectedClick(object sender, System.EventArgs e)
		{
			// Returns the indexes of the selected order rows. With no row selected, the handler
			// shows a message and does nothing else.
			List<int> selectedRows = orderDh.SelectedList(1, true, "NDATE,SORDER,SEDA");
			if (selectedRows.Count == 0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(39605), null);//注文行を選択してください。を表示
				return;
			}
			// The confirmation text ends with the number of selected rows, so the user sees how
			// many rows will be processed.
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38738) + "\r\n" + MessageTranslator.TransMsg(31009) + selectedRows.Count.ToString(), null))
				return;
			SalesLinkLedger ledger = new SalesLinkLedger();
			SeibanTable seibanTable = new SeibanTable(); //作成品表示用
			// seibanChecker and hikiateEngine are created on first use and kept for later clicks.
			if (seibanChecker == null) seibanChecker = new ReceManager(SystemSettings);
			try {
				if (hikiateEngine == null) hikiateEngine = new AllocationManager(SystemSettings);
				bool sameCodeOnly = chkHikiateOnly.Checked;
				foreach (int row in selectedRows) {
					// Moving CurrentIndex makes every orderDh.Database field below refer to this
					// row.
					orderDh.Database.CurrentIndex = row;
					// The check applies only when the checkbox is ticked and both codes are
					// non-empty. A row whose code differs from the start code goes to Err.Exit.
					if (sameCodeOnly && TextExtensions.isNotNull(MainData.Code) && TextExtensions.isNotNull(orderDh.Database.Code) && MainData.Code != orderDh.Database.Code)
						AppStartup.Err.Exit(MessageTranslator.TransMsg(46959));//開始品番と注文品番が異なります。のメッセージを表示
					// Each row gets its own transaction and lock, so a row declined below is
					// rolled back without touching rows already committed.
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(32583), true);
					SqlHelper.LockWithCode(orderDh.Database.Code, true);
					CheckReceiptInputDate(orderDh.Database.SOrder, orderDh.Database.SlipNumber, orderDh.Database.InputDate);
					if (!SystemSettings.HikiateAfterNDateRece) {
						// The receipt HDATE and the seiban NDATE are compared as strings. That
						// order matches the real date order only when both columns use the same
						// fixed-width format.
						string receiptDate = SqlHelper.GetStr("select HDATE from " + AppStartup.ReceTbl + " where SORDER=" + SqlHelper.QuoteValue(orderDh.Database.SOrder) + " and SEDA=" + orderDh.Database.SlipNumber.ToString());
						string seibanDate = SqlHelper.GetStr("select NDATE from " + AppStartup.SeibTbl + " where SEIBAN=" + SqlHelper.QuoteValue(MainData.Seiban) + " and BEDA=" + MainData.BEda.ToString());
						// An empty seiban date skips the check. An earlier receipt date than the
						// seiban date is refused.
						if (TextExtensions.isNotNull(seibanDate) && receiptDate.CompareTo(seibanDate) < 0)
							AppStartup.Err.Exit(MessageTranslator.TransMsg(42179));//納品希望日が納入日の日数をオーバーしています。のメッセージを表示
					}
					//手動以外はそのまま引当を開始
					if (TextExtensions.NotIn(MakeSeibanMode, TMakeSeibanMode.ManualHikiate))
						hikiateEngine.MakeSeibanFromRece(seibanChecker, ledger, seibanTable, (ReceiptTableAccess)orderDh.Database, ref itemMemory, MakeSeibanMode, false, -1);
					else {//更新前に確認
						// In manual mode each row needs its own confirmation. Declining rolls back
						// this row's transaction and moves on to the next row.
						if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39741) + "\r\n" + SqlHelper.MakeSeibEStr(MainData.Seiban, MainData.BEda), null)) {
							((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(32583));
							continue;
						}
						hikiateEngine.HikiateFromRece(orderDh.Database, MainData.Seiban, MainData.BEda, true, -1, false);//（ＤＢ上書き）
					}
					// Writes the changed order row back before the commit.
					orderDh.Database.Update(false, "", false, true);		//作成品番をＤＢ書込
					SqlHelper.EndTrans(MessageTranslator.TransMsg(32583));
				}
				// The tree and order data are refreshed once, after all rows are done.
				Redisplay(0);		//引当済の納入指図を表示更新
				orderDh.GetSiboriData(true);	//取り置き済の納入データ最新化
			} catch (Exception ex) {SqlHelper.RBTransErr(MessageTranslator.TransMsg(32583), ex);}
		}
		//ドラッグ/ドロップ
		private void OnTreeItemDrag(object sender, ItemDragEventArgs e)//ドラッグ開始
		{
			// Drag events without an item are ignored.
			if (TextExtensions.isNull(e) || TextExtensions.isNull(e.Item))
				return;
			try {
				// Kept in a field because OnTreeDragDrop uses it for the tree-move path.
				dragNode = (TreeNode) e.Item;	//管理情報を残す
				// Root nodes have no parent hikiate to move, so they cannot be dragged.
				if (TextExtensions.isNull(dragNode.Parent))
					return;	//親がなければ存在しない
				if (dragNode.Parent == null)
					return;	//親がなければ存在しない
				// Only nodes tagged with a TreeRecord can be dragged. Other tags get a message.
				if (!(dragNode.Tag is TreeRecord)) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42447), null);
					return;
				}
				dragTreeItem = (TreeRecord) dragNode.Tag;
				// DoDragDrop returns only after the drop or cancel, so the drop handler runs while
				// this call is still active.
				this.allocationTree.DoDragDrop(dragTreeItem, DragDropEffects.All);
			} catch (Exception ex) {
				AppStartup.Err.Show(MessageTranslator.TransMsg(30656), ex);
			}
		}
		private void OnTreeDragOver(object sender, System.Windows.Forms.DragEventArgs e)//ドラッグ中
		{
			System.Drawing.Point clientPoint;
			// In read-only mode no effect is set here.
			if (this.ThisReadOnly) return;
			// When no outside rows are being dragged, this is a move inside the tree. Every effect
			// is allowed, and the target is checked only when it is dropped.
			if (dragSourceRecord == null || dragSourceRecord.Table.Rows.Count == 0) {
				ggsEffectAll(e);
				return;
			}
			System.Drawing.Point screenPoint = new Point(e.X, e.Y);
			// DragEventArgs coordinates are screen points, so they are converted before the hit
			// test.
			clientPoint = this.allocationTree.PointToClient(screenPoint);
			TreeViewHitTestInfo hitInfo = this.allocationTree.HitTest(clientPoint.X, clientPoint.Y);
			if (hitInfo != null) {
				if (hitInfo.Node != null && hitInfo.Node.Tag is TreeRecord) {
					TreeRecord hitRecord = (TreeRecord) hitInfo.Node.Tag;//ノードのタグは、TreeRecord
					// Refused targets return before the node is selected and before Move is set.
					// This happens when the target has the dragged code or its DoSeiban is not in
					// bs_SeibanSet.
					if (hitRecord.Code == dragSourceRecord.Code || TextExtensions.NotIn(hitRecord.DoSeiban, AppGlobals.bs_SeibanSet)) {
						return;		//親品番と同じはダメ/親品番が指図書作成品ではない
					} else if (hitRecord.Seiban != EditTreeSeib.Text || hitRecord.BEda.ToString() != EditTreeBEda.Text) {
						if (SystemSettings.OtherSeiban == 0)
							return;	//指図書違いはダメ
					}
				}
				// The selected node becomes the drop target read by the outside-row path of
				// OnTreeDragDrop. A null or non-TreeRecord node can be selected here too, and the
				// drop handler answers it with a message.
				this.allocationTree.SelectedNode = hitInfo.Node;
			}
			e.Effect = DragDropEffects.Move;
		}
		private static void ggsEffectAll(System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.All;
		}
		private void OnTreeDragDrop(object sender, System.Windows.Forms.DragEventArgs e)//ドロップしたとき
		{
			if (this.ThisReadOnly) return;
			try {
				// The tree-move path needs both an empty drag source and a node recorded by
				// OnTreeItemDrag.
				if ((dragSourceRecord == null || dragSourceRecord.Table.Rows.Count == 0) && dragNode != null) {//ツリー内のノード移動を実行
					TreeNode targetNode = allocationTree.FindNodeAt(e.X, e.Y);
					if (targetNode != null) {
						if (!(targetNode.Tag is TreeRecord)) {
							UiMessages.MsgS(MessageTranslator.TransMsg(40250), null);//ドラッグ可能対象のノードではありません。を表示
							return;
						}
						TreeRecord targetRecord = (TreeRecord) targetNode.Tag;	//移動先のタグ
						// Dropping a node on a node with the same code does nothing.
						if (dragTreeItem.Code == targetRecord.Code)	//同じ品番
							return;
						if (!(dragNode.Parent.Tag is TreeRecord)) {
							UiMessages.MsgS(MessageTranslator.TransMsg(42448), null);
							return;
						}
						TreeRecord parentRecord = (TreeRecord) dragNode.Parent.Tag;
						SqlHelper.BeginTrans("Drop", true);
						// Locks the dragged code together with the target code and the old parent
						// code before the hikiate row is rewritten.
						SqlHelper.LockWithPrtsAll(((TreeRecord) dragNode.Tag).Code, true, new List<string> { targetRecord.Code, parentRecord.Code });
						// The tree nodes move only when the database transfer succeeds. On refusal
						// nothing was written, so EndTrans commits no change from it.
						if (TransferHikiateSlip(parentRecord, dragTreeItem, targetRecord)) {
							dragNode.Parent.Nodes.Remove(dragNode);
							targetNode.Nodes.Add(dragNode);
							targetNode.Expand();
							Redisplay(0);
						}
						SqlHelper.EndTrans("Drop");
					}
				} else {
					if (allocationTree.SelectedNode == null) {	//ドロップ先のノードが選択されていない
						UiMessages.MsgS(MessageTranslator.TransMsg(40249), null);//ドロップ先のノードを選択してください。を表示
						return;
					}
					if (!(allocationTree.SelectedNode.Tag is TreeRecord)) {//ノードのタグがTreeRecord以外
						UiMessages.MsgS(MessageTranslator.TransMsg(40250), null);//ドラッグ可能対象のノードではありません。を表示
						return;
					}
					TreeRecord dropRecord = (TreeRecord) allocationTree.SelectedNode.Tag;
					if (dropRecord.Code == dragSourceRecord.Code) {//ドロップ先が、ドラッグ中の品番と同じかをチェック
						UiMessages.MsgS(MessageTranslator.TransMsg(40251), null);//親品番は、ドラッグ中の品番と異なる必要があります。を表示
						return;
					}
					// A confirmation is asked when the source's GetOyak value is lower than the
					// target's. Declining returns before any transaction starts.
					if (SqlHelper.GetOyak(dragSourceRecord.Code) < SqlHelper.GetOyak(dropRecord.Code)) {
						if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(40252), null))
							return;
					}
					SqlHelper.BeginTrans("Drop", true);
					// Locks the source code together with the target code before the dialog, so
					// both stay locked while the user answers.
					SqlHelper.LockWithPrtsAll(dragSourceRecord.Code, true, new List<string> { dropRecord.Code });
					string sourceName = SqlHelper.GetName(dragSourceRecord.Code);
					TResultRc[] results;
					int doSeiban = SqlHelper.GetDoSeiban(dragSourceRecord.Code);
					// This dialog adds a radio row for SeibDDMode when DoSeiban is 2, or when
					// AddFMRPSlip is on and DoSeiban is in f0_SeibanSet.
					if (doSeiban == 2 || (SystemSettings.AddFMRPSlip && TextExtensions.In(doSeiban, AppGlobals.f0_SeibanSet))) {//確認に業務手配書のオプションを追加
						// The fields map to results as follows: index 2 is the quantity, preset to
						// the target KVol; index 3 is the date, preset to the target PDate shifted
						// by CalcYYMMDD with -1; index 4 is the radio row. Cancel rolls back
						// "Drop".
						if (AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(40179), "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, MessageTranslator.TransMsg(40180),
							dropRecord.Code + "  " + dropRecord.Name, "", TIQType.Lbl, MessageTranslator.TransMsg(40181), dragSourceRecord.Code + "  " + sourceName, "", TIQType.Lbl, "",
							MessageTranslator.TransMsg(40182), dropRecord.KVol.ToString(), TIQType.Txt, "", MessageTranslator.TransMsg(8758), UiMessages.ShowDateFormat(UiMessages.CalcYYMMDD(dropRecord.PDate, -1, "")), TIQType.Txt, "",
							MessageTranslator.TransMsg(47286), SystemSettings.SeibDDMode, TIQType.RBtn, out results) != DialogButton.OK) {
								((SqlBuilder)SqlHelper).RBTrans("Drop"); return;
						}
						// The chosen mode is saved in SystemSettings, so the next dialog starts on
						// it. It is also copied to savedSeibDDMode, which AllocateDroppedItem
						// reads: 1 keeps the set, 2 uses an existing slip.
						SystemSettings.SeibDDMode = results[4].SelectedIndex;
						savedSeibDDMode = SystemSettings.SeibDDMode;
					} else {
						if (AppStartup.Ui.InputQuery(MessageTranslator.TransMsg(40179), "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, MessageTranslator.TransMsg(40180),
							dropRecord.Code + "  " + dropRecord.Name, "", TIQType.Lbl, MessageTranslator.TransMsg(40181), dragSourceRecord.Code + "  " + sourceName, "", TIQType.Lbl, "",
							MessageTranslator.TransMsg(40182), dropRecord.KVol.ToString(), TIQType.Txt, "", MessageTranslator.TransMsg(8758), UiMessages.ShowDateFormat(UiMessages.CalcYYMMDD(dropRecord.PDate, -1, "")), TIQType.Txt, out results) != DialogButton.OK) {
								((SqlBuilder)SqlHelper).RBTrans("Drop"); return;
						}
						// Without the radio row the mode is forced to 0, so new slips are always
						// created.
						savedSeibDDMode = 0;
					}
					AllocateDroppedItem(allocationTree.SelectedNode, dropRecord, dragSourceRecord, results);
					SqlHelper.EndTrans("Drop");
					//既存の指図を引き当てる場合は、引当対象の指図一覧を表示
					if (savedSeibDDMode == 2 && doSeiban != 0) {
						pendingNode = allocationTree.SelectedNode;
						ClickInvoker.FormShow(SlipTreeForm.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip, null);
						string dateCondition = "";
						if (!SystemSettings.HikiateAfterNDate)
							dateCondition = " and NDATE<=" + SqlHelper.QuoteValue(dropRecord.PDate);
						// Lists only the source code's slips that still have open quantity, where
						// KVOL0 minus HVOL is above zero.
						SlipTreeForm.Frm.andWhere = " s.CODE=" + SqlHelper.QuoteValue(dragSourceRecord.Code) + " and s.KBAN=0 and s.KVOL0-s.HVOL>0 and s.DOSEIBAN in(1,2,4) " + dateCondition;
						SlipTreeForm.Frm.BarMultiSelect.Enabled = false;
						SlipTreeForm.Frm.BringToFront();
						// OwnerFrm lets the slip list return to this form.
						SlipTreeForm.Frm.OwnerFrm = this;	//戻るためにこの画面を記録
						SlipTreeForm.Frm.TopMost = true;	//常に上に表示
					}
				}
				// Clearing the rows makes the next DragOver and drop take the tree-move path,
				// unless the source rows are filled again.
				if (dragSourceRecord != null) dragSourceRecord.Table.Rows.Clear();//ドラッグ中の変数の初期化
				dragNode = null;	//ドラッグ中の変数の初期化
				dragTreeItem.Code = "";	//ドラッグ中の変数の初期化
			} catch (Exception ex) {SqlHelper.RBTransErr("Drop", ex);}
		}
		/// <summary>
		/// Moves the hikiate row of a dragged child from its old parent slip to the new parent
		/// slip. It returns false, writing nothing, when no row matches or when a check refuses.
		/// </summary>
		private bool TransferHikiateSlip(TreeRecord oldParent, TreeRecord moved, TreeRecord newParent)//親構成の変更
		{
			bool transferred = false;
			HikiTable hiki = new HikiTable();
			// The moved slip's BUMO picks the one hikiate row under the old parent when the same
			// code appears for several BUMO values.
			string bumo = SqlHelper.GetStr("select BUMO from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(moved.POrder, moved.PEda));
			if (hiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(oldParent.POrder, oldParent.PEda, moved.Code) + " and BUMO=" + SqlHelper.QuoteValue(bumo))) {
				// Rows already worked or picked cannot be moved.
				if (hiki.ActualQuantity > 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42449), null);	//実働していたらエラー
					return false;
				}
				if (hiki.PickVol > 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42450), null);	//ピックしていたらエラー
					return false;
				}
				SlipTable targetSlip = new SlipTable();
				if (targetSlip.GetSQL("select PDATE,NDATE,TJITU,TJITUM from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(newParent.POrder, newParent.PEda))) {
					// The moved row takes its PDATE and NDATE from the new parent's header slip.
					hiki.PDate = targetSlip.PDate;		//ヘッダー日程をPDATE、NDATEに書込
					hiki.NDate = targetSlip.NDate;
				} else {
					UiMessages.MsgS(MessageTranslator.TransMsg(42451), null);
					return false;
				}
				// Any work on the new parent refuses the move. For example, TJITU 0 and TJITUM 3
				// give 3, which is above zero.
				if (targetSlip.ActualQuantity + targetSlip.ActualQuantityM > 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(42452), null);
					return false;
				}
				// Pointing POrder, ProcessBranch and OyaCode at the new parent moves the row from
				// the old parent to the new one.
				hiki.POrder = newParent.POrder;
				hiki.ProcessBranch = newParent.PEda;
				hiki.OyaCode = newParent.Code;
				hiki.Update(false, "", false, true);
				transferred = true;
			}
			return transferred;
		}
		/// <summary>
		/// Adds the dropped source under the target slip, either as new slips or by using an
		/// existing one as savedSeibDDMode says. It then adds the resulting rows to the tree under
		/// parentNode.
		/// </summary>
		private void AllocateDroppedItem(TreeNode parentNode, TreeRecord target, DataRowEditor source, TResultRc[] results)//ドロップで納入指図を追加
		{
			DropContext context = new DropContext();
			context.luv = this;
			SlipTable slip = new SlipTable();
			TSlipRc emptySlip = default(TSlipRc);
			string setHid = "";
			context.e = new HikiTable();
			bool keepSet = savedSeibDDMode == 1;
			bool useExisting = savedSeibDDMode == 2;
			// Which of these two delegates runs is chosen by useExisting at each call site below.
			Action<TPrtsMemoryRc, TItemMemoryRc> addNewSlip = context.a;
			Action<TPrtsMemoryRc, TItemMemoryRc> useExistingSlip = context.b;
			// Reads the target's slip row with the third argument 0. If none is found, the user
			// gets message 40256 and nothing is written.
			if (slip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(target.POrder, target.PEda, 0))) {
				TItemMemoryRc item = default(TItemMemoryRc);
				TSectRc sect = default(TSectRc);
				TPrtsMemoryRc parts = default(TPrtsMemoryRc);
				// The target record is saved in context.c before the slip table is cleared and
				// reused to hold the source row.
				context.c = slip.All;	//ドロップ先SlipRcデータ
				SqlHelper.GetItemRc(slip.Code, "", ref context.f, "", true);	//ドロップ先品番の品目情報
				slip.Table.Rows.Clear();
				SqlHelper.CopyDt2Dt(source, slip, null, false, null, true, true);
				SqlHelper.GetItemRc(slip.Code, "", ref item, "", true);	//ドロップ元品番の品目情報
				// context.d starts as the copied source record. Its quantity and date are then
				// replaced with the values the user confirmed in the dialog.
				context.d = slip.All;
				context.d.KVol = UiMessages.ConvD(results[2].ResultStr);
				context.d.NDate = UiMessages.SetDateFormat(results[3].ResultStr);
				if (closeOperations == null) closeOperations = new AlneNix.SlipProcessor(SystemSettings);
				try {
					string whereClause = "";
					string hidCondition = "";
					// Called only inside the drop handler's "Drop" transaction, so this begins none, and
					// the refusals below roll back "Drop" itself.
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(40179), false);
					// When NoKanri is 9, the source item is expanded into its parts list, and each
					// usable child is handled on its own.
					if (item.NoKanri == 9) {
						PartsSearcher searcher = new PartsSearcher(SystemSettings.Search255NoFMRP);
						parts.Clear();
						List<TSlipRc> newSlips = new List<TSlipRc>();
						List<decimal> addLeads = new List<decimal>();
						decimal addLead = 0;
						decimal unusedVol = 0;
						string unusedText;
						TItemMemoryRc child = default(TItemMemoryRc);
						// The set quantity is kept because context.d.KVol is overwritten for each
						// child.
						decimal setVol = context.d.KVol;//セット品の数量をコピー
						SqlHelper.GetSectRc(context.d.Bumo, ref sect, true, true);
						// The start date is computed from the requested date and a CalcKouki span,
						// on the section calendar. It temporarily replaces the target PDate, and
						// originalPDate keeps the old value for baseDate.
						string startDate = UiMessages.OiageDate(context.d.NDate, UiMessages.CalcKouki(item.ExpiryPeriod, item.ExpiryPeriod2, item.TaniKouki, context.d.KVol), sect.CaleN);
						string originalPDate = context.c.PDate;
						context.c.PDate = startDate;
						if (searcher.SearchPrtsLK(0, item.Code, item.Bumo, context.c.Opt, out parts, out addLead, out unusedVol, out unusedText, 1, 0, true)) {
							do {
								string baseDate = context.c.NDate;
								// The date used to filter parts is the target NDATE, or the
								// original PDATE when SearchPrtsByNDate is off.
								if (!SystemSettings.SearchPrtsByNDate)
									baseDate = originalPDate;
								// Parts that fail OyakYuukMemory for baseDate are skipped and add
								// nothing to hidCondition.
								if (SqlHelper.OyakYuukMemory(baseDate, parts)) {
									SqlHelper.GetItemRc(parts.KCode, "", ref child, "", true);
									context.d.Code = child.Code;
									context.d.Bumo = child.Bumo;
									context.d.Vendor = child.Vendor;
									context.d.Hokan = child.Hokan;
									// Each child's quantity comes from the set quantity through
									// SiyouVolMemory, using the child's Furyou and HikiLotS.
									context.d.KVol = SqlHelper.SiyouVolMemory(setVol, parts, child.Furyou, child.HikiLotS);//使用子から使用数量
									// The child's due date is startDate moved by the child's Lead
									// plus Lead2 plus this part's addLead, on the section
									// calendar.
									context.d.NDate = UiMessages.OiageDate(startDate, child.Lead + child.Lead2 + addLead, sect.CaleN);
									if (TextExtensions.In(child.DoSeiban, AppGlobals.bs_SeibanSet)) {
										if (useExisting) {
											useExistingSlip(parts, item);
											whereClause = "where HID=" + UiMessages.ConvS(context.luu.HID);
											// hidCondition collects one bracketed term per handled
											// child, joined with BetweenOr, for the final tree
											// query.
											hidCondition = SqlHelper.BetweenOr(hidCondition, UiMessages.Kakko("HID=" + UiMessages.ConvS(context.luu.HID)));
										} else {
											closeOperations.SetSlip(context.c, ref context.d, child, true, keepSet);
											slip.Insert(context.d, TDMode.New);
											// newSlips and addLeads are filled together, so the
											// same index pairs each new slip with its addLead in
											// the pass after the loop.
											newSlips.Add(context.d); addLeads.Add(addLead);
											hidCondition = SqlHelper.BetweenOr(hidCondition, UiMessages.Kakko(SqlHelper.MakeIPOrderEStr(context.d.POrder, context.d.PEda, "h")));
										}
									} else {
										// A target with TJitu above zero refuses the drop and
										// rolls back the whole "Drop" transaction.
										if (context.c.TJitu > 0) {
											UiMessages.MsgS(MessageTranslator.TransMsg(40253) + "\r\n" + MessageTranslator.TransMsg(40254) + "\r\n" + MessageTranslator.TransMsg(40255), null);//親品番に子品番を追加はできません。のメッセージを表示
											((SqlBuilder)SqlHelper).RBTrans("Drop");
											return;
										}
										if (SystemSettings.AddFMRPSlip && !useExisting) {//確認に業務手配書のオプションを追加
											closeOperations.SetSlip(context.c, ref context.d, child, true, keepSet);
											slip.Insert(context.d, TDMode.New);
											newSlips.Add(context.d); addLeads.Add(addLead);
										}
										if (useExisting) useExistingSlip(parts, child); else addNewSlip(parts, child);
										hidCondition = SqlHelper.BetweenOr(hidCondition, UiMessages.Kakko("HID=" + UiMessages.ConvS(context.luu.HID)));
									}
								}
							} while (searcher.NextPrtsLK(0, out parts, out addLead, out unusedVol, out unusedText, 1, 0));
							// Slips are expanded or maintained only after every part has been
							// inserted. Set-type slips go to Tenkai with their addLead, and the
							// others go to MentSlip.
							for (int i = 0; i < newSlips.Count; i++) {
								TSlipRc newSlip = newSlips[i];
								if (TextExtensions.In(newSlip.DoSeiban, AppGlobals.bs_SeibanSet)) {
									hikiateEngine.Tenkai(context.c, ref newSlip, ref setHid, true, addLeads[i], item.Code, true);
								} else {
									SqlHelper.GetItemRc(newSlip.Code, "", ref child, "", true);
									closeOperations.MentSlip(null, null, emptySlip, ref newSlip, ref child, TMentHost.Yes, true, false, true, false, true);
								}
							}
							// Limits the refreshed rows to the target slip and the collected child
							// terms, ordered by code.
							whereClause = "where " + SqlHelper.MakePOrderEStr(context.c.POrder, context.c.PEda, "h") + " and " + UiMessages.Kakko(hidCondition) + "\r\n order by h.CODE";
						}
						// An empty hidCondition means no part was handled, which includes the case
						// where the parts search found nothing, so the drop is rolled back.
						if (TextExtensions.isNull(hidCondition)) {
							UiMessages.MsgS(MessageTranslator.TransMsg(47176), null);
							((SqlBuilder)SqlHelper).RBTrans("Drop");
							return;
						}
					} else
						if (TextExtensions.In(item.DoSeiban, AppGlobals.bs_SeibanSet)) {
						if (useExisting) {
							useExistingSlip(parts, item);
							whereClause = "where HID=" + UiMessages.ConvS(context.luu.HID);
						}else{
							// The true-or-false flag passed to SetSlip depends on whether the
							// source rows came from the item table.
							closeOperations.SetSlip(context.c, ref context.d, item, source.tName == AppStartup.ItemTbl, keepSet);
							slip.Insert(context.d, TDMode.New);
							hikiateEngine.Tenkai(context.c, ref context.d, ref setHid, true, -1, "", true);
							whereClause = "where " + SqlHelper.MakePOrderEStr(context.c.POrder, context.c.PEda, "h") + " and " + SqlHelper.MakeIPOrderEStr(context.d.POrder, context.d.PEda, "h");
						}
					}else{//製造指図書追加
						if (context.c.TJitu > 0) {
							UiMessages.MsgS(MessageTranslator.TransMsg(40253) + "\r\n" + MessageTranslator.TransMsg(40254) + "\r\n" + MessageTranslator.TransMsg(40255), null);//親品番に子品番を追加はできません。のメッセージを表示
							((SqlBuilder)SqlHelper).RBTrans("Drop");
							return;
						}
						// An item with DoSeiban 0 cannot use an existing slip.
						if (item.DoSeiban == 0 && useExisting) {
							UiMessages.MsgS(MessageTranslator.TransMsg(47287), null);
							((SqlBuilder)SqlHelper).RBTrans("Drop");
							return;
						}
						if (SystemSettings.AddFMRPSlip && !useExisting) {//確認に業務手配書のオプションを追加
							closeOperations.SetSlip(context.c, ref context.d, item, source.tName == AppStartup.ItemTbl, keepSet);
							slip.Insert(context.d, TDMode.New);
							closeOperations.MentSlip(null, null, emptySlip, ref context.d, ref item, TMentHost.Yes, true, false, true, false, true);
						}
						if (useExisting) useExistingSlip(parts, item); else addNewSlip(parts, item);
						whereClause = "where HID=" + UiMessages.ConvS(context.luu.HID);
					}
					SlipTable addedRows = new SlipTable();
					// Left joins keep hikiate rows that have no slip, and for those rows KVOL
					// falls back to the hikiate quantity.
					if (addedRows.GetSQL("select " + commonSelectSql + ",h.CODE,h.HID,case when s.KVOL is null then h.KVOL else s.KVOL end as KVOL,s.HVOL" +
										" from " + AppStartup.HikiTbl + " h left join " + AppStartup.HeadTbl + " n on h.CODE=n.CODE \r\n" +
										"left join " + AppStartup.SlipTbl + " s on h.IPORDER=s.PORDER and h.IEDA=s.PEDA and s.KBAN=0 \r\n" +
										"left join " + AppStartup.SectTbl + " c on c.BUMO=s.BUMO\r\n" + whereClause)) {
						// The do/while adds the row GetSQL is positioned on first, then each row
						// that Next reaches.
						do {
							this.AddTreeNode(null, context.c.Seiban, context.c.BEda, addedRows, parentNode);
						} while (addedRows.Next());
						parentNode.ExpandAll();
						// After using an existing slip, the tree selection moves to the node with
						// the HID just used.
						if (useExisting && this.allocationTree != null)
							this.SelectNodeByKb(this.allocationTree.TopNode, context.luu.HID);//追加された行へ移動
					}
					SqlHelper.EndTrans(MessageTranslator.TransMsg(40179));
				} catch (Exception ex) { SqlHelper.RBTransErr(MessageTranslator.TransMsg(40179), ex);}
			} else
				UiMessages.MsgS(MessageTranslator.TransMsg(40256), null);//このスリップデータは存在しません。を表示
		}
		/// <summary>
		/// Cancels the hikiate of the selected slip node against its parent, after checks, a
		/// confirmation and a log entry.
		/// </summary>
		private void OnCancelHikiateClick(object sender, System.EventArgs e)//引当の解除
		{
			if (allocationTree.SelectedNode == null || !(allocationTree.SelectedNode.Tag is TreeRecord)) {
				UiMessages.MsgS(MessageTranslator.TransMsg(698), null);//指図書を選択してください。のメッセージを表示
				return;
			}
			TreeRecord selected = (TreeRecord) allocationTree.SelectedNode.Tag;
			// A root node keeps this empty record, so its POrder is null and the check below
			// refuses it.
			TreeRecord parent = new TreeRecord();//親のTreeRecord
			if (allocationTree.SelectedNode.Parent != null && allocationTree.SelectedNode.Parent.Tag is TreeRecord)
				parent = (TreeRecord) allocationTree.SelectedNode.Parent.Tag;
			// Nodes with DoSeiban 0 have no hikiate to cancel.
			if (selected.DoSeiban == 0) {
				UiMessages.MsgS(MessageTranslator.TransMsg(44654), null);
				return;
			}
			if (TextExtensions.isNull(parent.POrder)) {//親があって、かつ、引当があって表示しているはず
				UiMessages.MsgS(MessageTranslator.TransMsg(45507), null);
				return;
			}
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44655) + "\r\n" + SqlHelper.MakeCodePOrderEMsg(selected.Code, selected.POrder, selected.PEda), null))
				return;
			if (hikiateEngine == null) hikiateEngine = new AllocationManager(SystemSettings);
			try {
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44656), true);
				SqlHelper.LockWithPOrderAll(selected.POrder, selected.PEda, true);
				// The log entry is written inside the transaction, before the hikiate row is
				// changed.
				AppStartup.Log.Write(-1, MessageTranslator.TransMsg(45908), "", MessageTranslator.TransMsg(2312) + parent.Seiban + " " + MessageTranslator.TransMsg(43033) + parent.BEda.ToString() + MessageTranslator.TransMsg(6) + selected.POrder + " " + MessageTranslator.TransMsg(56) + selected.PEda.ToString());//引当解除時のログ出力
				HikiTable hiki = new HikiTable();
				// If the branch box does not parse, editBEda stays 0 and the query matches BEDA=0.
				int.TryParse(EditTreeBEda.Text, out int editBEda);
				// The row is found by the parent's PORDER and PEDA, the selected code, the seiban
				// and branch in the edit boxes, and the selected slip's IPORDER.
				if (hiki.GetSQL("select * from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.QuoteValue(parent.POrder) + " and PEDA=" + parent.PEda.ToString() + " and CODE=" + SqlHelper.QuoteValue(selected.Code) +
							" and SEIBAN=" + SqlHelper.QuoteValue(EditTreeSeib.Text) + " and BEDA=" + editBEda.ToString() + " and " + SqlHelper.MakeIPOrderEStr(selected.POrder, selected.PEda))) {//引当の解除
					// Rows that are already worked or picked go to Err.Exit, with a message naming
					// both the child slip and the parent slip.
					if (hiki.ActualQuantity > 0)
						AppStartup.Err.Exit(MessageTranslator.TransMsg(46046) + "\r\n" + MessageTranslator.TransMsg(46047) + "\r\n\r\n" + SqlHelper.MakeCodePOrderEMsg(selected.Code, selected.POrder, selected.PEda) + "\r\n" + SqlHelper.MakeOyaCodePOrderPWMsg(parent.Code, parent.POrder, parent.PEda, hiki.WCode));//エラーメッセージの表示
					if (hiki.PickVol > 0)
						AppStartup.Err.Exit(MessageTranslator.TransMsg(53429) + "\r\n" + MessageTranslator.TransMsg(53430) + "\r\n\r\n" + SqlHelper.MakeCodePOrderEMsg(selected.Code, selected.POrder, selected.PEda) + "\r\n" + SqlHelper.MakeOyaCodePOrderPWMsg(parent.Code, parent.POrder, parent.PEda, hiki.WCode));//エラーメッセージの表示
					// The current values are taken before ClearSeib, so MentSeibHiki gets the
					// record as it was before the cancel, next to an empty record.
					THikiRc current = hiki.All;
					hikiateEngine.MentSeibHiki(hiki, current, new THikiRc(), out bool changed, false);
					hiki.ClearSeib(true);//引当データの解除
					hiki.Post(true, false, true);
					hikiateEngine.JoinHikiAll(hiki.All);
				} else
					AppStartup.Err.Exit(MessageTranslator.TransMsg(44657));
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44656));
				// Reloads the search results so the tree shows the cancelled hikiate.
				LoadSearchResults(sender, e);//更新処理
			} catch (Exception ex) {SqlHelper.RBTransErr(MessageTranslator.TransMsg(44656), ex);}
		}
	}
}
