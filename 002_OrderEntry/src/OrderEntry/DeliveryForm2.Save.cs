/*
 * Sends the rows selected in the main grid, recalculates their delivery data, and writes
 * delivery-detail records to the database. SaveDelivery first commits or rejects pending grid
 * edits and drops rows whose RSTATUS is non-zero. It then asks which send mode to use, refreshes
 * the in-memory data for the chosen mode, and merges split-delivery rows through
 * MergeDuplicateRows. Finally it may call WriteDelivery with the progress counter already running.
 * The counter, delvBinding, filteredRows and allCheckBox are shared by these steps, so the merge
 * must finish before the write reads filteredRows. The file also holds grid-sync, CSV-export and
 * Dispose handlers for the same form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{
    public partial class DeliveryForm2 : DataEntryForm
    {
        private void SaveDelivery(object sender, EventArgs e)
        {
            try
            {
                // When the flag is set, edits are discarded and the detail view redrawn instead of
                // committed; the send still goes ahead with the current selection.
                if (NotCommitOnGridRowChng00)
                {
                    MainDh.RejectChanges();
                    MainDh.MeisaiHyouji();
                }
                else
                {
                    if (!Validate()) return;
                    // A value still being typed in an edit control, directly or nested two split
                    // panels deep, differs from its original value; the data is rejected and
                    // redrawn before the commit so that half-finished input is not saved.
                    if (ActiveControlIsTEditDB())
                    {
                        var ab = (ActiveControl is EditDbControl) ?
                            (EditDbControl)ActiveControl :
                            (EditDbControl)((SplitPanelControl)((SplitPanelControl)ActiveControl).ActiveControl).ActiveControl;
                        if (ab.OrgStrVal != ab._StrVal)
                        {
                            MainDh.RejectChanges();
                            MainDh.MeisaiHyouji();
                        }
                    }
                    // A non-zero result from committing the current row stops the send before any
                    // selection is read.
                    if (MainDh.DataKoushin(MainDh.Database.CurrentIndex) != 0) return;
                }

                //処理対象の行
                var RowList = MainDh.SelectedList(9, true);
                if (RowList.Count > 0)
                {
                    // The loop runs backwards so that removing entry a never shifts the entries
                    // still to be visited; any row with non-zero RSTATUS is also deselected in the
                    // grid so the selection shows what will actually be sent.
                    for (int a = (RowList.Count - 1); a >= 0; a--)
                    {
                        if (AppStartup.Ui.ConvI(MainDh.Database.Table.Rows[RowList[a]]["RSTATUS"]) != 0)
                        {
                            for (int a1 = 0; a1 < MainDh.Grid.SelectedRows.Count; a1++)
                            {
                                if (RowList[a] == MainDh.Grid.SelectedRows[a1].Index)
                                {
                                    MainDh.Grid.SelectedRows[a1].Selected = false;
                                    break;
                                }
                            }
                            RowList.Remove(RowList[a]);
                        }
                    }
                }
                if (RowList.Count == 0)
                {
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42562) /* 更新対象が選択されていません。 */);
                    return;
                }

                var AllSpec = false;

                var Msg = MessageTranslator.TransMsg(42563) /*【Enter】送信処理を行います。*/ + "\r\n" + MessageTranslator.TransMsg(30633) /*送信処理対象＝*/ + RowList.Count.ToString();
                // Yes, NoNeed and Cancel are the only outcomes; the checkbox is the fourth input
                // item, which is why its state is read from OutVal[3] below.
                var ret = AppStartup.Ui.InputQuery(
                    MessageTranslator.TransMsg(55445) /*送信処理選択*/ ,
                    "",
                    new DialogButton[] { DialogButton.Yes, DialogButton.NoNeed, DialogButton.Cancel },
                    "", Msg + "\r\n",
                    "",
                    TIQType.Lbl,
                    "", "", MessageTranslator.TransMsg(41901) /*ENTERでは、通常送信行のみを送信処理を行います。*/ + "\r\n" + MessageTranslator.TransMsg(41902) /*SPACEまたは[＊]では、指定された送信数量・納品数量の行のみを送信対象とします。*/ + "\r\n", "",
                    TIQType.Lbl, "", "", MessageTranslator.TransMsg(42040) /*CTRL+SpecKeyでは、取消明細を送信対象外とします。*/ + "\r\n" + MessageTranslator.TransMsg(42041) /*CTRL+[＊]では、すべての明細を送信対象とします。*/ , "",
                    TIQType.Lbl, "", "\r\n",
                    MessageTranslator.TransMsg(55446), keepPriorFlag,
                    TIQType.Cbx, "",
                    out var OutVal);
                // The checkbox state is kept for the next dialog even when the user cancels.
                keepPriorFlag = OutVal[3].Checked;
                switch (ret)
                {
                    // Cancel returns before the progress counter starts, so there is nothing to
                    // stop.
                    case DialogButton.Cancel: return;
                }

                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(41903) /*送信処理を行っています。*/);

                // Yes runs the full recovery recalculation and a reload of the groups; NoNeed only
                // reloads the selected codes, or clears the pending list's data when it already
                // holds records.
                if (ret == DialogButton.Yes)
                {
                    AppStartup.Counter.CMsg(MessageTranslator.TransMsg(2579));
                    ResetRecovery(RowList);
                    AppStartup.Counter.CMsg(MessageTranslator.TransMsg(42194));
                    ReloadSeikMemoryByCodes(RowList);
                    AppStartup.Counter.CMsg(MessageTranslator.TransMsg(30900));
                    LoadSeikMemoryGroups();
                }
                else
                {
                    AppStartup.Counter.CMsg1(MessageTranslator.TransMsg(42195), false); //送信エラーのクリア処理を行っています。
                    if (pendingList.AllRcList.Count == 0) ReloadSeikMemoryByCodes(RowList);
                    else pendingList.ClearSeikTeahi();
                }
                AppStartup.Counter.CMsg(MessageTranslator.TransMsg(42196));
                // Split-delivery rows must be merged before allocation and before WriteDelivery
                // reads filteredRows.
                MergeDuplicateRows(RowList);

                AppStartup.Counter.CMsg(MessageTranslator.TransMsg(41903));
                AllocateDelvMemory(AllSpec);

                CloseDPnl();
                AppStartup.Counter.CMsg(MessageTranslator.TransMsg(42193));
                Redisplay(0);

                MergePendingIfChecked();

                // Write modes 2 and 3 create the file here; ShowMsg false makes WriteDelivery skip
                // split-delivery rows unless allCheckBox is checked, and it reuses the counter
                // started above.
                if(TextExtensions.In(AppStartup.Network.HowWriteToXDlvM , new int[]{ 2 , 3 }))
                {
                    AppStartup.Counter.CMsg(MessageTranslator.TransMsg(43257) /*納品書明細ファイルを生成しています*/);
                    WriteDelivery(false);
                }


                AppStartup.Counter.StopAbs();
                // In development mode the delivery tab is shown and its double-click handler run
                // before the view returns to the main tab.
                if (AppGlobals.DevelopMode)
                {
                    TabCntMain.SelectedTab = delvTab;
                    On_TabCntMain_DoubleClick(null, null);
                }
                TabCntMain.SelectedTab = mainTab;
                ApplyDispColumn();

            }
            catch (Exception er)
            {
                // The counter is stopped here as well, so a failure midway does not leave the
                // progress display open.
                AppStartup.Counter.StopAbs();
                Err.Show(MessageTranslator.TransMsg(41903), er);
            }
        }

        private void ResetRecovery(List<int> RowList)
        {
            AppStartup.Counter.CMsg1(MessageTranslator.TransMsg(41906) + "\r\n" + MessageTranslator.TransMsg(41907), false);

            // The planner is created once and reused; the static continue flag is set before
            // clearing and recalculating.
            if (recovery == null) recovery = new MrpPlanner();
            MrpPlanner.__Continue = true;
            recovery.SeikClear(false, false);
            recovery.CalcRecoverNew("");

        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            ApplyDispColumn();
        }

        private void OnAllCheckChanged(object sender, EventArgs e)
        {
          // Checking a MacroButton unchecks the main handler's "all" button, so the two selections
          // exclude each other; the result grid is refreshed in either case.
          if(sender is MacroButton)
          {
            if(((MacroButton)sender).Checked)
            {
              MainDh.BtnAll.Checked = false;
            }
          }
          RefreshKekkaGrid(true);
        }

        //リストの行移動に併せて、一覧表用の表示位置も移動
        private void SyncGridSelection(object sender, DataGridViewCellEventArgs e)
        {
          // Syncing only happens while delvGrid is hosted outside delvTab, i.e. while it is shown
          // next to kekkaGrid.
          if(delvGrid.Parent != delvTab)
          {
            if(delvGrid.CurrentRow == null) return;
            var SOrder = delvGrid.GetGridStr("Code" , e.RowIndex , true);
            var Code = delvGrid.GetGridStr("Bumo" , e.RowIndex , true);
            // The result-grid row must match the delivery row's Code and Bumo columns with SKubu
            // 21; if none matches, the current cell is left unchanged.
            if(kekkaGrid.Locate("Code,Bumo,SKubu" , new object[]{ SOrder , Code , 21 }))
              kekkaGrid.CurrentCell = kekkaGrid["SKubu" , kekkaGrid.CurrentRow.Index];

          }
        }

        /// <summary>
        /// 選択されているタブによって出力対象のグリッドを切り替えてファイル出力
        /// </summary>
        public override void On_MenuTabCSV_Click(object sender, EventArgs e)
        {
            // Tab three exports delvGrid as "Data2", tab two exports kekkaGrid as "Data1", and any
            // other tab uses the default export.
            if(ActiveTab == ActiveTabKind.Three) OutPutFile(1, delvGrid, "Data2");
            else if(ActiveTab == ActiveTabKind.Two) OutPutFile(1, kekkaGrid, "Data1");
            else OutPutFile(1);
        }


        private void MergeDuplicateRows(List<object> Del)
        {
            // The binding is detached while rows are removed and re-attached at the end, so the
            // grid never shows the list half-merged.
            delvBinding.DataSource = null;
            WorkOrderItem mdT, mdT2;

            // Walking from the end lets a merged row absorb later duplicates before it is visited
            // itself. Example: rows 0, 1 and 2 share order, branch, Code, Bumo and ANDate with
            // AKVol 5, 3 and 2. At Idx 2, row 1 becomes 5 and row 2 is removed; at Idx 1, row 0
            // becomes 10 and row 1 is removed.
            for (int Idx = Del.Count - 1; Idx >= 0; Idx--)
            {
                mdT = (WorkOrderItem)Del[Idx];
                // Only orders whose BUNKATUH is 2 or 3 are merged; this costs one query per row.
                if (!TextExtensions.NotIn(SqlHelper.GetInt("select BUNKATUH from " + AppStartup.DelvTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString()), new int[] { 2, 3 }))
                {
                    for (int Idx2 = Idx - 1; Idx2 >= 0; Idx2--) //２回目以降の分納品である納品情報はリストから取り除く
                    {
                        mdT2 = (WorkOrderItem)Del[Idx2];
                        // The backward scan stops at the first row of another order or branch, so
                        // duplicates are found only while rows of one order stay adjacent.
                        if (mdT2.SOrder != mdT.SOrder || mdT2.IraiEda != mdT.IraiEda)
                            break;
                        if (mdT2.Code == mdT.Code && mdT2.Bumo == mdT.Bumo && mdT2.ANDate == mdT.ANDate)
                        {
                            mdT2.AKVol += mdT.AKVol;
                            mdT2.AHVol += mdT.AHVol;
                            mdT2.KVol += mdT.KVol;
                            mdT2.HVol += mdT.HVol;
                            // The absorbed row is removed from delvMemory as well as from the
                            // list, keeping the two in step.
                            delvMemory.DeleteDelvMemory(mdT);

                            Del.RemoveAt(Idx);
                            break;
                        }
                    }
                }
            }
            delvBinding.DataSource = Del;
        }

        private void MergePendingIfChecked()
        {
            // filteredRows are merged only when allCheckBox is checked, which is also the case
            // where WriteDelivery keeps split-delivery rows.
            if (!allCheckBox.Checked) return;

            MergeDuplicateRows(filteredRows);
        }
        /// <summary>
        /// 指定された明細行情報を指示書明細レコードに移送する。
        /// </summary>
        private void CopyRowToDelivery(WorkOrderItem mdT, ref DeliveryMasterRecord DlvMCls)
        {
            DlvMCls.SOrder = mdT.SOrder;
            DlvMCls.IraiEda = mdT.IraiEda;
            // ProcDate is always today's value; ProcNum is not set here and the caller must assign
            // it after each copy.
            DlvMCls.ProcDate = AppGlobals.Today19S;
            DlvMCls.OyaCode = mdT.OyaCode;
            DlvMCls.JEda = mdT.JEda;
            DlvMCls.NextEda = mdT.NextEda;
            DlvMCls.Code = mdT.Code;
            DlvMCls.Bumo = mdT.Bumo;
            DlvMCls.Vendor = mdT.Vendor;
            DlvMCls.dAPDate = AppStartup.Ui.SetDateFormat(mdT.dAPDate);
            DlvMCls.dANDate = AppStartup.Ui.SetDateFormat(mdT.dANDate);
            DlvMCls.dCDate = AppStartup.Ui.SetDateFormat(mdT.dCDate);
            DlvMCls.AKVol = mdT.AKVol;
            DlvMCls.AHVol = mdT.AHVol;
            DlvMCls.dPDate = AppStartup.Ui.SetDateFormat(mdT.dPDate);
            DlvMCls.dNDate = AppStartup.Ui.SetDateFormat(mdT.dNDate);
            DlvMCls.KVol = mdT.KVol;
            DlvMCls.HVol = mdT.HVol;
            DlvMCls.Siyou = mdT.Siyou;
            DlvMCls.SiyouW = mdT.SiyouW;
            DlvMCls.SiyouF = mdT.SiyouF;
        }

        /// <summary>
        /// 指示書明細Mファイルを指定されたＤＢに保存
        /// </summary>
        /// <param name="ShowMsg"></param>
        private void WriteDelivery(bool ShowMsg = true)
        {
            // With a null or empty filteredRows, a message is shown and nothing is asked or
            // written.
            if (TextExtensions.isNull(filteredRows) || filteredRows.Count <= 0)
            {
                AppStartup.Ui.MsgSW(!AppStartup.Counter.Visible, MessageTranslator.TransMsg(43259) /*保存対象がありません*/);
                return;
            }
            if (!AppStartup.Ui.MsgDlgSW(!AppStartup.Counter.Visible, MessageTranslator.TransMsg(43260)))
            {
                return;
            }
            var StartCounter = false;
            try
            {
                // The counter is started only when no caller has started it, and StartCounter
                // records whether this method must stop it.
                if (!AppStartup.Counter.Visible)
                {
                    StartCounter = true;
                    AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(43257) /*納品書明細ファイルを生成しています*/);
                }

                string Sordernew = "";
                int irai = -1;
                int ProcNum = 0;
                AppStartup.Counter.ResetMax(filteredRows.Count);
                DeliveryMasterRecord DlvM;
                // One record object is reused for every insert; CopyRowToDelivery overwrites its
                // fields and ProcNum is set afterwards.
                DlvM = new DeliveryMasterRecord();
                DlvM.Clear();
                DeliveryDetailTable DlvMDb = new DeliveryDetailTable();
                {
                    WorkOrderItem mdT;
                    for (int Idx = 0; Idx < filteredRows.Count; Idx++)
                    {
                        mdT = (WorkOrderItem)filteredRows[Idx];
                        // Called once per row so the user can cancel during a long write.
                        AppStartup.Counter.Count_CancelExit();

                        // Called with ShowMsg false and allCheckBox unchecked, rows of orders with
                        // BUNKATUH 2 or 3 are skipped.
                        if (!(ShowMsg || allCheckBox.Checked))
                        {
                            if (TextExtensions.In(SqlHelper.GetInt("select BUNKATUH from " + AppStartup.DelvTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString()), new int[] { 2, 3 }))
                                continue;
                        }

                        // The query checks the latest saved record for this order and branch,
                        // taken at the highest PROCDATE and then that date's highest PROCNUM; a
                        // positive result whose PORDER is not null causes the row to be logged and
                        // skipped.
                        if (0 < SqlHelper.GetInt("select * from " + AppStartup.DlvMTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString() + " and PROCDATE=(select max(d.PROCDATE) from " + AppStartup.DlvMTbl + " d where d.SORDER=" + AppStartup.DlvMTbl + ".SORDER and d.IRAIEDA=" + AppStartup.DlvMTbl + ".IRAIEDA) and PROCNUM=(select max(d2.PROCNUM) from " + AppStartup.DlvMTbl + " d2 where d2.SORDER=" + AppStartup.DlvMTbl + ".SORDER and d2.IRAIEDA=" + AppStartup.DlvMTbl + ".IRAIEDA and d2.PROCDATE=" + AppStartup.DlvMTbl + ".PROCDATE) and " + SqlHelper.IsNotNull("PORDER", false)))
                        {
                            AppStartup.Err.Log(MessageTranslator.TransMsg(43410) + "\r\n    " + MessageTranslator.TransMsg(42587) /*注文番号*/ + "=" + mdT.SOrder + ", " + MessageTranslator.TransMsg(42588) /*依頼書内枝番*/ + "=" + mdT.IraiEda.ToString());
                            continue;
                        }

                        CopyRowToDelivery(mdT, ref DlvM);

                        // Numbering is worked out only when the order or branch differs from the
                        // previous row, so consecutive rows of one order share a ProcNum.
                        if (Sordernew != mdT.SOrder || irai != mdT.IraiEda)
                        {
                            Sordernew = mdT.SOrder;
                            irai = mdT.IraiEda;
                            //以前の内容を削除
                            if (TextExtensions.In(AppStartup.Network.HowWriteToXDlvM, new int[] { 1, 3 })
                                && DlvMDb.GetSQL("select * from " + AppStartup.DlvMTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString()))
                            {
                                SqlHelper.ExeSQL("delete from " + AppStartup.DlvMTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString());
                                ProcNum = 1;
                            }
                            else
                                ProcNum = 1 + SqlHelper.GetInt("select max(PROCNUM) from " + AppStartup.DlvMTbl + " where SORDER=" + SqlHelper.MojiIns(mdT.SOrder) + " and IRAIEDA=" + mdT.IraiEda.ToString() + " and PROCDATE=" + SqlHelper.MojiIns(AppGlobals.Today19S));
                        }
                        DlvM.ProcNum = ProcNum;

                        DlvMDb.Insert(DlvM); //登録

                    }
                }
                SharedState.Vocabulary.ShowLogVw_ShiboriErr();

                // After all inserts, DoSQL is run on SubDh and the counter is set to its maximum.
                DoSQL(SubDh);

                AppStartup.Counter.Max();

                if (StartCounter)
                {
                    AppStartup.Counter.StopAbs();
                }

            }
            catch (Exception er)
            {
                // The counter is stopped only when this method started it, so a caller that owns
                // the counter keeps control of it.
                if (StartCounter)
                {
                    AppStartup.Counter.StopAbs();
                }
                Err.Show(MessageTranslator.TransMsg(43257) /*納品書明細ファイルを生成しています*/, er);
            }
        }


        private void OnWriteClick(object sender, EventArgs e)
        {
            // The button path passes ShowMsg true, so split-delivery rows are written even when
            // allCheckBox is unchecked.
            WriteDelivery();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form's cleanup.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
