/*
 * Compares two project trees, a source tree on the left and a destination tree on the right, and
 * moves branches between them inside database transactions. LoadCompare reads each top record,
 * builds each tree through LoadTree and the recursive LoadChildNodes, then SyncTreeNodes marks
 * differences by setting image indices. MoveNode reads those image indices to decide what may be
 * taken from the right tree (CopyProjectTree rewrites the records) or sent from the left tree
 * (AddChildProject inserts copies under a destination parent). The form fields projCalculator and
 * closer are created on first use, and treeChanged is set after a move, read by RefreshSiboriData
 * and cleared by ResetForm. MarkSeibanComplete separately rewrites the status of the current
 * record in two saved steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using AlneNix;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    /// <summary>
    /// 製番・原価・号機 倒さん
    /// </summary>
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// ボデーのステータスを倒し済みに更新
        /// </summary>
        private void MarkSeibanComplete(object sender, System.EventArgs e)
        {
            // Any exception from here on goes to RBTransErr with the same message key that
            // BeginTrans and EndTrans use. That includes exceptions thrown before BeginTrans is
            // reached.
            try
            {
                if (TextExtensions.isNull((object) selectedData) || TextExtensions.isNull(selectedData.Code))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(47196) + "\r\n" +  //· 送先ボデーが作成されていません。（XXX製番 YYY号機 ZZZ枝番）
                        SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda));
                    return;
                }

                // The selected body must be the current database record. Code is compared with
                // Seiban, Eda2 with BEda and BEda with JobBranch, and this crossed pairing of
                // names is the key mapping used throughout this method.
                if (selectedData.Code != MainDh.Database.Seiban
                    || selectedData.Eda2 != Convert.ToInt32(MainDh.Database.BEda)
                    || selectedData.BEda != Convert.ToInt32(MainDh.Database.JobBranch))
                {
                    // When the selection differs from the current record, this picks the message.
                    // If nothing is loaded, or MainData.Table has no row with that SEIBAN, BEDA
                    // and JEDA and RBAN 0, the not-found message appears. Otherwise the row exists
                    // but is not current and a different message appears. Both paths return before
                    // any change is made.
                    if (MainDh.Database.RecordCount <= 0
                        || MainData.Table.Select("SEIBAN=" + SqlHelper.MojiInsS(selectedData.Code) + " and BEDA=" + selectedData.Eda2.ToString()
                        + " and JEDA=" + selectedData.BEda.ToString() + " and RBAN=0").Length == 0
                        )
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(47197) + "\r\n" +  //· 送先ボデーが見つかりません！（XXX製番 YYY号機 ZZZ枝番）
                            SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda));
                        return;
                    }

                    UiMessages.MsgS(MessageTranslator.TransMsg(47198) + "\r\n" +
                        SqlHelper.MakeProjMsg(selectedData.SeibanText, selectedData.Code, selectedData.Eda2, selectedData.BEda));
                    return;
                }

                // The method goes on only when PStatus is one of the eight listed values and
                // KeyVolume is exactly zero. Otherwise it reports the main record's key and stops.
                if (TextExtensions.NotIn(MainDh.Database.PStatus, new int[] { 6, 62, 7, 72, 8, 82, 9, 92 })
                                                 || 0 != MainDh.Database.KeyVolume)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(47186) + "\r\n" +  //対象外
                        SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch));
                    return;
                }

                // The first argument passes whether text is read-only into the dialog helper. A
                // false answer shows message 29786 and returns before any transaction is opened.
                if (UiMessages.MsgDlgSW(AppGlobals.TextReadWrite == false,
                    MessageTranslator.TransMsg(47187) + "\r\n" + //倒しますか？
                    SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch)) == false)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(29786));
                    return;
                }
                // The transaction starts only after every check and the confirmation, so no early
                // return above can leave a transaction open.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(47188), true);
                // The focus moves to SEIBAN and then to PSTATUS before the status is written. The
                // same focus pattern surrounds each status change and DataKoushin call below.
                MainDh.Dict["SEIBAN"].Focus();
                MainDh.Dict["PSTATUS"].Focus();
                // PStatus is set to 9 in the data, and the loop then selects the combo item whose
                // second column, upper-cased, contains the translated text. Items that are not
                // DataRowView are skipped. The first match wins, and if nothing matches the combo
                // keeps its current selection.
                MainDh.Database.PStatus = 9;
                for (int I = 0; I < MainDh.Dict["PSTATUS"].EditDbCmb0.Items.Count; I++)
                {
                    if (MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I] is System.Data.DataRowView
                        && ((System.Data.DataRowView) MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I]).Row.ItemArray[1]
                            .ToString().ToUpper().Contains(MessageTranslator.TransMsg(47189)))
                    {  //倒し済み
                        MainDh.Dict["PSTATUS"].EditDbCmb0.SelectedIndex = I;
                        break;
                    }
                }

                MainDh.Dict["SEIBAN"].Focus();
                // DataKoushin and MeisaiHyouji save and redisplay status 9 before the second
                // status change. The same record is therefore updated twice within one
                // transaction.
                MainDh.DataKoushin();
                MainDh.MeisaiHyouji();
                MainDh.Dict["SEIBAN"].Focus();
                MainDh.Dict["PSTATUS"].Focus();
                // The second status depends on the record. DoSeiban equal to 2 with an empty
                // POrder gives 13, and any other record gives 1. Each value is paired with a combo
                // item found by its own translated text.
                if (MainDh.Database.DoSeiban == 2 && TextExtensions.isNull(MainDh.Database.POrder))
                {
                    MainDh.Database.PStatus = 13;
                    for (int I = 0; I < MainDh.Dict["PSTATUS"].EditDbCmb0.Items.Count; I++)
                    {
                        if (MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I] is System.Data.DataRowView
                            && ((System.Data.DataRowView) MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I]).Row.ItemArray[
                                1].ToString().ToUpper().Contains(MessageTranslator.TransMsg(55511)))
                        {
                            MainDh.Dict["PSTATUS"].EditDbCmb0.SelectedIndex = I;
                            break;
                        }
                    }
                }
                else
                {
                    MainDh.Database.PStatus = 1;
                    for (int I = 0; I < MainDh.Dict["PSTATUS"].EditDbCmb0.Items.Count; I++)
                    {
                        if (MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I] is System.Data.DataRowView
                            && ((System.Data.DataRowView) MainDh.Dict["PSTATUS"].EditDbCmb0.Items[I]).Row.ItemArray[
                                1].ToString().ToUpper().Contains(MessageTranslator.TransMsg(34214)))
                        {
                            MainDh.Dict["PSTATUS"].EditDbCmb0.SelectedIndex = I;
                            break;
                        }
                    }
                }

                MainDh.Dict["SEIBAN"].Focus();
                MainDh.DataKoushin();
                MainDh.MeisaiHyouji();
                // The trees are rebuilt from the saved search keys while the transaction is still
                // open. EndTrans is reached only if the rebuild does not throw.
                StartMakeTrVw(lastSearchSeiban, savedSeiban, savedJEda);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(47188));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(47188), ex);
            }
        }

        /// <summary>
        /// プロジェクトテーブルレコード更新倒さん一階層on
        /// </summary>
        private void CopyProjectTree(string seiban, int bEda, int jEda)
        {
            // Reads the RBAN 0 record for the given key. If no row is returned, nothing is changed
            // and there is no recursion.
            ProjectTable projTable = new ProjectTable();
            if (projTable.GetSQL("select * from " + AppStartup.ProjTbl + " where "
                                 + SqlHelper.MakeProjStr(seiban, bEda, jEda, 0, ""),
                false, null))
            {
                TProjRc projRc = projTable.All;
                // The status is captured before it is rewritten, because the decision to recurse
                // below depends on the old status and not the new one.
                int oldStatus = projTable.PStatus;
                // The calculator is created once and kept on the form. MoveNode and this method
                // both rely on it.
                if (projCalculator == null)
                {
                    projCalculator = new AllocationManager(SystemSettings);
                }

                // The status is mapped by NewDelePStatus and the volume is set to zero in the
                // in-memory copy. The record is then deleted and re-inserted from that copy, so
                // the read above must come before DeleteProjRecords.
                projRc.PStatus = projCalculator.NewDelePStatus(projRc.PStatus);
                projRc.KVol = 0;
                DeleteProjRecords(seiban, bEda, jEda);
                projTable.Insert(projRc);

                // Child rows are rewritten only when the old status is in chainStatuses. The query
                // is built with MakeProjNextStr, the same helper LoadChildNodes uses to select a
                // node's children.
                if (TextExtensions.In(oldStatus, chainStatuses))
                {
                    if (projTable.GetSQL("select * from " + AppStartup.ProjTbl + " where "
                                         + SqlHelper.MakeProjNextStr(seiban, bEda, jEda, 0, ""),
                        false, null))
                    {
                        // projTable is reused for the child query, and each recursive call creates
                        // its own ProjectTable, so this cursor is not disturbed. Seiban and bEda
                        // stay the same, so the recursion never leaves one seiban and branch.
                        do
                        {
                            CopyProjectTree(seiban, bEda, projTable.JobBranch);
                        } while (projTable.Next());
                    }
                }
            }
        }

        /// <summary>
        /// プロジェクトテーブルレコード更新倒さん二階層on
        /// </summary>
        private void AddChildProject(ProjectTable source, decimal parentVol, System.Windows.Forms.TreeNode parentNode, string fromSeiban, int fromBEda, string toSeiban,
            int toBEda, int nextEda)
        {
            // Copies the source's current record and rekeys it for the destination. The copy gets
            // RBAN 0 and status 0, NextEda points at the destination parent's JEda, and
            // GetMaxJEda1 allocates the JEda in the destination.
            TProjRc projRc = source.All;

            projRc.Seiban = toSeiban;
            projRc.BEda = toBEda;
            projRc.RBan = 0;
            projRc.PStatus = 0;
            projRc.NextEda = nextEda;
            projRc.JEda = SqlHelper.GetMaxJEda1(toSeiban, toBEda);
            // The volume is scaled by Waru0 of the destination parent node's volume and parentVol,
            // the volume of the source record's parent. Each copied level is rescaled against its
            // own parents.
            projRc.KVol *= UiMessages.Waru0(MainTableView.GetKVolFromNode(parentNode), parentVol);
            // The insert goes through the source table object. After that, Code and Name are read
            // from the same object to label the new tree node.
            source.Insert(projRc);

            string code = source.Code;
            string name = source.Name;
            var node = parentNode.Nodes.Add(code + " " + name);

            // The node info records the new JEda and the scaled volume. POrder and PEda are blank
            // and zero in the tag, and OyaNode holds the parent node.
            var nodeInfo = new TNodeInfoRc
            {
                Code = code,
                Name = name,
                Inf = new TInfoRc()
                {
                    POrder = "",
                    PEda = 0,
                    JEda = projRc.JEda,
                    OyaNode = parentNode,
                    KVol = projRc.KVol
                },
                DoSeiban = source.DoSeiban
            };

            node.Tag = nodeInfo;

            // After each insert the new node's parents are expanded. The image of leftTree's
            // selected node is also recomputed through GetImageIndexFromNode.
            MainTableView.ExpandParents(node);
            leftTree.SelectedNode.ImageIndex = MainTableView.GetImageIndexFromNode(leftTree.SelectedNode);
            leftTree.SelectedNode.SelectedImageIndex = MainTableView.GetImageIndexFromNode(leftTree.SelectedNode);

            // Children are read from the source seiban and branch under source.JobBranch. A new
            // table object is used at each level, so the caller's cursor stays valid.
            ProjectTable children = new ProjectTable();
            if (children.GetSQL("select p.*,h.NAME from " + AppStartup.ProjTbl + " p "
                               + "left join " + AppStartup.HeadTbl + " h "
                               + "on h.CODE=p.CODE "
                               + "where " + SqlHelper.MakeProjNextStr(fromSeiban, fromBEda, source.JobBranch, 0, "p")
                , false, null))
            {
                do
                {
                    // Each child is passed the source's KeyVolume as parentVol, the new node as
                    // its parent and projRc.JEda as nextEda. Every copied child therefore links to
                    // the copy just inserted and not to its original parent.
                    AddChildProject(children, source.KeyVolume, node, fromSeiban, fromBEda, toSeiban, toBEda, projRc.JEda);
                } while (children.Next());
            }
        }

        /// <summary>
        /// 製番タブ「選択」ボタン
        /// </summary>
        private void ToggleTreeVisibility(object sender, System.EventArgs e)
        {
            // When the button is unchecked both trees are closed, and when it is checked both are
            // opened.
            if (previewPanel.BtnCancel.Checked == false)
            {
                ClickInvoker.CloseTreeView(leftTree);
                ClickInvoker.CloseTreeView(rightTree);
            }
            else
            {
                ClickInvoker.OpenTreeView(leftTree);
                ClickInvoker.OpenTreeView(rightTree);
            }
        }

        /// <summary>
        /// 対象が倒先か倒種か
        /// </summary>
        private void GetTargetKeys(bool useRight, out string seiban, out int bEda)
        {
            // useRight selects the destination fields (rightSeibanBox with bedaText1). Otherwise
            // the source fields are used (leftSeibanBox with bedaText2). Note that the branch text
            // boxes are crossed against the left and right names.
            if (useRight)
            {
                //倒先
                seiban = rightSeibanBox.Text;
                bEda = UiMessages.ConvI(bedaText1.Text);
                return;
            }

            seiban = leftSeibanBox.Text;
            bEda = UiMessages.ConvI(bedaText2.Text);
        }

        /// <summary>
        /// ラド（取り込み／送り込み）
        /// </summary>
        private void MoveNode(object sender, System.EventArgs e)
        {
            // Both helpers are created on first use and kept on the form for later calls.
            if (projCalculator == null)
            {
                projCalculator = new AllocationManager(SystemSettings);
            }
            
            if(closer == null)
            {
                closer = new AlneNix.SlipProcessor(SystemSettings);
            }

            //実行種別ラドの値を取得
            bool isTake = modeBox.Text == MessageTranslator.TransMsg(3772);
            TreeView tv;
            if (isTake)
            {
                //対象 倒先
                tv = rightTree;
            }
            else
            {
                //対象 倒種
                tv = leftTree;
            }

            //ツリーの選択されているノードを取得
            if (tv.SelectedNode == null)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38021));  //製番ツリーのノードが選択されていません。
                return;
            }
            TreeNode tn;
            tn = tv.SelectedNode;

            // A node shown with lockedImage cannot be moved.
            if (TextExtensions.In(tn.ImageIndex, new int[] { lockedImage }))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38094));
                return;
            }

            //製番ツリーの親ノードを取得
            TreeNode ptn;
            // A top node has no parent. It may still be taken, and it is then removed from the
            // tree's root collection, but it can never be sent.
            ptn = MainTableView.GetOyaNodeFromNode(tn);
            if (ptn == null && isTake == false)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38029));  //製番ツリーのトップノードで実行できません。
                return;
            }
            // ptn is null when a top node is taken, and then there is no parent lock to check.
            if (ptn != null && TextExtensions.In(ptn.ImageIndex, new int[] { lockedImage }))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38095));
                return;
            }

            //完納チェック
            string cSeiban;
            int cBEda;
            // cPJEda is the selected node's own JEda. cSeiban and cBEda come from whichever side
            // isTake selects, so the completion check and the lock apply to the tree being acted
            // on.
            int cPJEda = MainTableView.GetJEdaFromNode(tn);
            GetTargetKeys(isTake, out cSeiban, out cBEda);
            MainTableView.GetCodeFromNode(tn);
            // A seiban and branch that IsFinshed reports as finished is refused in both modes.
            if (projCalculator.IsFinshed(cSeiban, cBEda))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38046) + "\r\n"
                        + MessageTranslator.TransMsg(38047));
                return;
            }

            // This repeats the isTake test against the same mode text.
            if (modeBox.Text == MessageTranslator.TransMsg(3772))
            {
                // Only nodes with normalImage can be taken. SyncTreeNodes gives that image to
                // right-tree nodes that are missing from the left tree and sit under a parent with
                // image 0, 2 or 4.
                if(tn.ImageIndex != normalImage)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(38023));
                    return;
                }

                //確認メッセージを出し、YESなら削除
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38024)) == true)
                {
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38025), false);
                        // The right-side seiban and branch are locked with row 0 inside the
                        // transaction, before any record is rewritten. This transaction is begun
                        // with false, while the other two in this code pass true.
                        SqlHelper.LockWithProje(cSeiban, cBEda, 0);

                        // CopyProjectTree starts at the selected node's JEda and walks down its
                        // children. treeChanged is set only if CopyProjectTree returns without
                        // throwing.
                        CopyProjectTree(cSeiban, cBEda, cPJEda);
                        treeChanged = true;

                        SqlHelper.EndTrans(MessageTranslator.TransMsg(38025));
                    }
                    catch (Exception ex)
                    {
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(38025), ex);
                    }

                    (ptn != null ? ptn.Nodes : tv.Nodes).Remove(tn);

                    //選択ノードを解除
                    rightTree.SelectedNode = null;
                    return;
                }
            }
            else
            {
                // Only nodes with childImage or childLockedImage can be sent. SyncTreeNodes gives
                // those images to left-tree nodes that are missing from the right tree when the
                // left parent's DoSeiban is 2.
                if (TextExtensions.NotIn(tn.ImageIndex, new int[] { childImage, childLockedImage }))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(38028));
                    return;
                }

                // The parent node's JEda becomes the NextEda of the inserted copy, which links it
                // under that parent in the destination.
                int nextEda = MainTableView.GetJEdaFromNode(ptn);

                // The direct TreeNode parent supplies the parentVol used to scale the copied
                // volume.
                TreeNode ccn = tn.Parent;
                if (ccn == null || ccn == null)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(38096));
                    return;
                }

                // Reads the selected node's own source record with its head NAME. If no row is
                // found, the method ends without any message.
                ProjectTable JD = new ProjectTable();
                if (JD.GetSQL("select p.*,h.NAME from " + AppStartup.ProjTbl + " p "
                              + "left join " + AppStartup.HeadTbl + " h "
                              + "on h.CODE=p.CODE "
                              + "where " + SqlHelper.MakeProjStr(cSeiban, cBEda, cPJEda, 0, "p")
                    , false, null))
                {
                    string targetSeiban;
                    int targetBEda;
                    // The destination keys always come from the right-side fields, whichever tree
                    // the node was selected in.
                    GetTargetKeys(true, out targetSeiban, out targetBEda);
                    string parentName = MainTableView.GetNameFromNode(ptn);
                    // The confirmation shows the destination parent's name and key, with nextEda
                    // as the branch, followed by the moving node's name and code. Declining
                    // returns before the transaction begins.
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(38030) + "\r\n"
                                  + MessageTranslator.TransMsg(38156) + SqlHelper.MakeProjMsg(parentName, targetSeiban, targetBEda, nextEda) + "\r\n"
                                  + MessageTranslator.TransMsg(38157) + MainTableView.GetNameFromNode(tn) + "  " + MainTableView.GetCodeFromNode(tn)) == false)
                    {
                        return;
                    }
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38065), true);
                        // The destination is locked before the recursive copy. AddChildProject
                        // adds the new nodes under ptn as it inserts them.
                        SqlHelper.LockWithProje(targetSeiban, targetBEda, 0);
                        AddChildProject(JD, MainTableView.GetKVolFromNode(ccn), ptn, cSeiban,
                                cBEda, targetSeiban, targetBEda, nextEda);

                        treeChanged = true;
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(38065));
                    }
                    catch (Exception ex)
                    {
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(38065), ex);
                    }
                }
            }
        }

        /// <summary>
        /// 取込ラド'Check
        /// </summary>
        private void SetModeStandard(object sender, System.EventArgs e)
        {
            // MoveNode compares modeBox against this same translated text.
            modeBox.Text = MessageTranslator.TransMsg(3772);
        }

        /// <summary>
        /// 送込ラド'Check
        /// </summary>
        private void SetModeAlternate(object sender, System.EventArgs e)
        {
            // Any text other than the take-mode string makes MoveNode send.
            modeBox.Text = MessageTranslator.TransMsg(4784);
        }

        /// <summary>
        /// ノード差分チェック
        /// </summary>
        private void SyncTreeNodes(TreeNode ptnS, TreeNode ppt, TInfoRc JUD)
        {
            // ptnS is a left-tree node and ppt is its right-tree counterpart. Children are paired
            // by code, and if either node is null nothing is marked.
            if (ptnS != null && ppt != null)
            {
                bool found;
                // First pass over the right children. Nodes already marked normalImage or
                // lockedImage are skipped, and each remaining node is looked up among the left
                // children, where the first code match is used.
                foreach (TreeNode tnS in ppt.Nodes)
                {
                    if (TextExtensions.In(tnS.ImageIndex, new int[] { normalImage, lockedImage }) == false)
                    {
                        found = false;
                        foreach (TreeNode tn1 in ptnS.Nodes)
                        {
                            if (MainTableView.GetCodeFromNode(tnS) == MainTableView.GetCodeFromNode(tn1))
                            {
                                // Each child's volume is divided through Waru1 by its own parent's
                                // volume. Both results are then scaled by Large of the two parent
                                // volumes and rounded by f45 with PeriodVol and V45. This lets
                                // trees with different top volumes be compared per unit.
                                decimal KVol1 = UiMessages.Waru1(MainTableView.GetKVolFromNode(tn1), MainTableView.GetKVolFromNode(ptnS));
                                decimal KVol2 = UiMessages.Waru1(MainTableView.GetKVolFromNode(tnS), MainTableView.GetKVolFromNode(ppt));
                                decimal maxVol = UiMessages.Large(MainTableView.GetKVolFromNode(ppt), MainTableView.GetKVolFromNode(ptnS));
                                KVol1 = UiMessages.f45(KVol1 * maxVol, SystemSettings.PeriodVol, SystemSettings.V45);
                                KVol2 = UiMessages.f45(KVol2 * maxVol, SystemSettings.PeriodVol, SystemSettings.V45);
                                          
                                if (KVol1 != KVol2)
                                {
                                    int ImageIndex;
                                    // Images 0, 2 and 4 on the right parent choose changedImage,
                                    // and any other image chooses alteredImage. LoadTree and
                                    // LoadChildNodes give image 0 to nodes with ActualQuantity
                                    // zero.
                                    if (TextExtensions.In(ppt.ImageIndex, new int[] { 0, 2, 4 }))
                                    {
                                        ImageIndex = changedImage;
                                    }
                                    else
                                    {
                                        ImageIndex = alteredImage;
                                    }
                                    
                                    tnS.ImageIndex = ImageIndex;
                                    tnS.SelectedImageIndex = ImageIndex;
                                    MainTableView.ExpandParents(tnS); 
                                }

                                //再帰
                                SyncTreeNodes(tn1, tnS, ((TNodeInfoRc) tnS.Tag).Inf);
                                found = true;
                                break;
                            } 
                        }

                        // A right child with no code match on the left gets normalImage or
                        // lockedImage, depending on its parent's image. SetMagoNode is then called
                        // with lockedImage.
                        if(found == false)
                        {                            
                            int ImageIndex;
                            if (TextExtensions.In(ppt.ImageIndex, new int[] { 0, 2, 4 }))
                            {
                                ImageIndex = normalImage;
                            }
                            else
                            {
                                ImageIndex = lockedImage;
                            }

                            tnS.ImageIndex = ImageIndex;
                            tnS.SelectedImageIndex = ImageIndex;
                            MainTableView.ExpandParents(tnS);
                            MainTableView.SetMagoNode(tnS, lockedImage);
                        }
                    }
                }

                // Second pass over the left children. Nodes already marked childImage or
                // childLockedImage are skipped.
                foreach (TreeNode tn1 in ptnS.Nodes)
                {
                    if (TextExtensions.In(tn1.ImageIndex, new int[] { childImage, childLockedImage }) == false)
                    {
                        found = false;
                        foreach (TreeNode tnS in ppt.Nodes)
                        {
                            if (MainTableView.GetCodeFromNode(tn1) == MainTableView.GetCodeFromNode(tnS))
                            {
                                found = true;
                                break;
                            }
                        }

                        // A left child missing on the right is marked only when its left parent's
                        // DoSeiban is 2. Otherwise it keeps the image set when the tree was
                        // loaded.
                        if (found == false
                            && TextExtensions.In(MainTableView.GetDoSeibanFromNode(ptnS), new int[] { 2 }))
                        {
                            int ImageIndex;
                            int PJEda;

                            if (TextExtensions.In(ppt.ImageIndex, new int[] { 0, 2, 4 }))
                            {
                                ImageIndex = childImage;
                            }
                            else
                            {
                                ImageIndex = childLockedImage;
                            }

                            PJEda = MainTableView.GetJEdaFromNode(tn1);
                            MainTableView.GetOyaNodeFromNode(tn1);

                            // The previous image is saved in OrgImageIndex before it is
                            // overwritten. The caller's JUD object is then placed in the tag and
                            // its JEda is set to this node's JEda.
                            JUD.OrgImageIndex = tn1.ImageIndex;
                            var tn1Tag = ((TNodeInfoRc) tn1.Tag);
                            tn1Tag.Inf = JUD;
                            tn1Tag.Inf.JEda = PJEda;
                            tn1.Tag = tn1Tag;
                            tn1.ImageIndex = ImageIndex;
                            tn1.SelectedImageIndex = ImageIndex;
                            MainTableView.ExpandParents(tn1);
                            MainTableView.SetMagoNode(tn1, childLockedImage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 選択ノード合成文字
        /// </summary>
        private string FormatNodeText(string code, string name,
            decimal vol, string nDate,
            int jEda, string pOrder, int pEda, string bumo, string vendor)
        {
            // Builds "code (name) vol  date  jEda". For example, code A1, name Bolt, vol 2.50 and
            // jEda 3 give "A1 (Bolt) 2.50  <date>  3". With pOrder P9 and pEda 1, "  P9 1" is
            // appended, and "  bumo vendor" always ends the text.
            string NodeText = code + " (" + name + ") " + vol.ToString() + "  " + UiMessages.ShowDateFormatSuraY2MDS(nDate) + "  " + jEda.ToString();

            //発注がある場合
            if (TextExtensions.isNotNull(pOrder))
            {
                NodeText += "  " + pOrder + " " + pEda.ToString();
            }

            NodeText += "  " + bumo + " " + vendor;
            return NodeText;
        }

        /// <summary>
        /// 子ノード作成
        /// </summary>
        private void LoadChildNodes(System.Windows.Forms.TreeNode parentNode, DataRowEditor row)
        {
            // The query joins the head table for the name and the slip row with KBAN 0 for the
            // order. It also joins the parent project, whose JEDA equals this row's NEXTEDA,
            // together with that parent's slip. It leaves out the listed statuses and sorts
            // children by JEDA.
            ProjectTable children = new ProjectTable();
            if (children.GetSQL(
                "select "
                + projectColumns + compareColumns
                + " from " + AppStartup.ProjTbl + " p "
                + "left join " + AppStartup.HeadTbl + " n "
                + "on p.CODE=n.CODE \r\n"
                + "left join " + AppStartup.SlipTbl + " s "
                + "on p.PORDER=s.PORDER and p.PEDA=s.PEDA and s.KBAN=0 \r\n"
                + "left join  " + AppStartup.ProjTbl + " po "
                + "on po.SEIBAN=p.SEIBAN and po.BEDA=p.BEDA and po.JEDA=p.NEXTEDA and po.RBAN=0 \r\n"
                + "left join " + AppStartup.SlipTbl + " os "
                + "on os.PORDER=po.PORDER and os.PEDA=po.PEDA and os.KBAN=0 \r\n"
                + "where " + SqlHelper.MakeProjNextStr(row.Seiban, row.BEda, row.JobBranch, 0, "p")
                + " and not(p.PSTATUS in(9,90,6,7,77,-7,8,88,-8,92,62,72,772,-72,82,882,-82)) "
                + "order by p.JEDA"
             , false, null))
            {
                do
                {
                    string NodeText = FormatNodeText(children.Code, children.Name, children.KeyVolume,
                        children.NDate, children.JobBranch, children.POrder, children.ProcessBranch, children.Bumo, children.Vendor);

                    //親ノードに子ノードを追加
                    var tnS = parentNode.Nodes.Add(NodeText);

                    // OyaNode is set to the node itself here, while AddChildProject stores the
                    // parent node in the same field.
                    var MCurNode = new TNodeInfoRc
                    {
                        Code = children.Code,
                        Name = children.Name,
                        Inf = new TInfoRc
                        {
                            POrder = children.POrder,
                            PEda = children.ProcessBranch,
                            JEda = children.JobBranch,
                            OyaNode = tnS,
                            KVol = children.KeyVolume
                        },
                        DoSeiban = children.DoSeiban
                    };
                    tnS.Tag = MCurNode;

                    //イメージ番号をセットする
                    if (children.ActualQuantity == 0)
                    {
                        tnS.ImageIndex = 0;
                        tnS.SelectedImageIndex = 0;
                    }
                    else
                    {
                        tnS.ImageIndex = 1;
                        tnS.SelectedImageIndex = 1;
                    }
                    // Recursion goes one level per child row, and each level opens its own table
                    // object so the loop above keeps its position.
                    LoadChildNodes(tnS, children);
                } while (children.Next());
            }
        }

        /// <summary>
        /// ツリー作成
        /// </summary>
        private void LoadTree(System.Windows.Forms.TreeView tree, DataRowEditor row)
        {
            // The tree is cleared before rebuilding, so each load replaces the previous contents
            // instead of appending to them.
            tree.Nodes.Clear();
            
            string nodeText = FormatNodeText(row.Code, row.Name, row.KeyVolume, row.NDate,
                row.JobBranch, row.POrder, row.ProcessBranch, row.Bumo, row.Vendor);

            var topNode = tree.Nodes.Add(nodeText);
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
            
            // HikiVol is set only for the top node, equal to its KeyVolume.
            var nodeInfo = new TNodeInfoRc
            {
                Code = row.Code, 
                Name = row.Name,
                DoSeiban = row.DoSeiban,
                
                Inf = new TInfoRc
                {
                    POrder = row.POrder,
                    PEda = row.ProcessBranch,
                    JEda = row.JobBranch,
                    OyaNode = topNode,
                    KVol = row.KeyVolume,
                    HikiVol = row.KeyVolume
                }
            };
            
            topNode.Tag = nodeInfo;
            
            LoadChildNodes(topNode, row);

            // The finished tree starts closed, and ToggleTreeVisibility opens it on request.
            ClickInvoker.CloseTreeView(tree);
        }

        /// <summary>
        /// 製番タブ「検索」ボタン
        /// </summary>
        private void LoadCompare(object sender, System.EventArgs e)
        {
            // Only the two seiban fields are required. Empty branch fields are passed to ConvI as
            // they are.
            if (TextExtensions.isNull(leftSeibanBox.Text) || TextExtensions.isNull(rightSeibanBox.Text))
            {
                //製番と号が未入力の場合はエラー
                UiMessages.MsgS(MessageTranslator.TransMsg(38050));  //製番と号を入力してください。
                return;
            }

            //ツリー作成
            ProjectTable HN = new ProjectTable();
            int jEda;
            int bEda;
            //倒種--製番
            jEda = UiMessages.ConvI(currentVolBox.Text);
            bEda = UiMessages.ConvI(bedaText2.Text);
            // LoadTree reads HN right after this query, whatever GetSQL returns.
            HN.GetSQL("select " + projectColumns + treeColumns + " from "
                      + AppStartup.ProjTbl + " p "
                      + "left join " + AppStartup.SlipTbl + " s "
                      + "on s.PORDER=p.PORDER and s.PEDA=p.PEDA "
                      + "left join " + AppStartup.HeadTbl + " n "
                      + "on n.CODE=p.CODE "
                      + "where " + SqlHelper.MakeProjStr(leftSeibanBox.Text, bEda, jEda, 0, "p"),
                false, null);
            
            LoadTree(leftTree, HN);

            jEda = UiMessages.ConvI(nDateText1.Text);
            bEda = UiMessages.ConvI(bedaText1.Text);
            //倒先--製番
            HN.GetSQL("select " + projectColumns + treeColumns + " from "
                      + AppStartup.ProjTbl + " p "
                      + "left join " + AppStartup.SlipTbl + " s "
                      + "on s.PORDER=p.PORDER and s.PEDA=p.PEDA "
                      + "left join " + AppStartup.HeadTbl + " n "
                      + "on n.CODE=p.CODE "
                      + "where " + SqlHelper.MakeProjStr(rightSeibanBox.Text, bEda, jEda, 0, "p"),
                false, null);
            LoadTree(rightTree, HN);

            // Bdg therefore carries the right top record's POrder, PEda and JEda. It becomes the
            // shared JUD for left nodes that SyncTreeNodes marks at the top level.
            TInfoRc Bdg = new TInfoRc() {POrder = HN.POrder, PEda = HN.ProcessBranch, JEda = HN.JobBranch, OyaNode = rightTree.TopNode};
            SyncTreeNodes(leftTree.TopNode, rightTree.TopNode, Bdg);
            // The select button is unchecked after a new comparison. ToggleTreeVisibility treats
            // the unchecked state as trees closed.
            previewPanel.BtnCancel.Checked = false;
        }

        /// <summary>
        /// 倒先・倒種の切替「倒種切替」「倒先切替」ボタン
        /// </summary>
        private void SetCompareSource(object sender, System.EventArgs e)
        {
            string sameTargetMsg = MessageTranslator.TransMsg(38066);  //同一対象です。
            // The current-button branch puts the current record into the source fields and the
            // other branch puts it into the destination fields. Either way is refused when the
            // opposite side already holds the same seiban and branch.
            if (sender == currentButton)
            {                
                if (rightSeibanBox.Text != MainData.Seiban || bedaText1.Text != MainData.BEda.ToString())
                {
                    leftSeibanBox.Text = MainData.Seiban;
                    currentVolBox.Text = GetMinJeda(MainData.Seiban,MainData.BEda).ToString();
                    bedaText2.Text = MainData.BEda.ToString();
                }
                else
                {
                    UiMessages.MsgS(sameTargetMsg);
                }
            }
            else
            {
                // Only the destination side is blocked when the current record is finished.
                if (projCalculator.IsFinshed(MainData.Seiban, MainData.BEda))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(38053));  // 現在受注完了されているため、変更できません。
                    return;
                }
                if (leftSeibanBox.Text != MainData.Seiban || bedaText2.Text != MainData.BEda.ToString())
                {
                    rightSeibanBox.Text = MainData.Seiban;
                    nDateText1.Text = GetMinJeda(MainData.Seiban,MainData.BEda).ToString();
                    bedaText1.Text = MainData.BEda.ToString();
                }
                else
                {
                    UiMessages.MsgS(sameTargetMsg);
                }
            }
        }

        /// <summary>
        /// 受注データ再表示
        /// </summary>
        private void RefreshSiboriData(object sender, System.EventArgs e)
        {
            // Reloads only after a move has changed the trees and the preview panel is hidden,
            // using the right-side seiban and bedaText1. treeChanged is not cleared here.
            if (treeChanged && !previewPanel.Visible)
            {
                if (TextExtensions.isNotNull(rightSeibanBox.Text))
                {
                    MainDh.GetSiboriData(SqlHelper.MakeSeibEStr(rightSeibanBox.Text,
                        UiMessages.ConvI(bedaText1.Text), ""), "", true);
                }
            }
        }

        private void ResetForm(object sender, System.EventArgs e)
        {
            // Switches the preview panel, clears all six key fields and both trees, and resets
            // treeChanged. On_AfterScroll is called on the active data in between.
            previewPanel.Switch();
            rightSeibanBox.Text = "";
            bedaText1.Text = "";
            nDateText1.Text = "";
            leftSeibanBox.Text = "";
            bedaText2.Text = "";
            currentVolBox.Text = "";
            On_AfterScroll(ActiveDh, null);
            leftTree.Nodes.Clear();
            rightTree.Nodes.Clear();
            treeChanged = false;
        }

        /// <summary>
        /// The bar list is cleared and refilled with this form's bar name in upper case. The
        /// function rights are registered before the base list is built.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(barSource.Name.ToUpper());
            PermissionChecker.SetObjFunc(funcSelector.Name, Fields.envTenkaigyaku);
            base.MakeObjFuncList();
        }

        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The seiban option is released only when a last check time exists, and this happens
            // before the base closing handler runs.
            if (LicenseManager.ClientManager.ClLastCheckDT.HasValue)
            {
                LicenseManager.ClientManager.FreeOption(OptCd.Seiban, LicenseManager.ClientManager.ClLastCheckDT.Value);
            }
            base.TX00_FormClosing(sender, e);
        }
    }
}
