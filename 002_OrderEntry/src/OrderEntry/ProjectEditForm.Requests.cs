/*
 * Cancels orders tied to a project (seiban plus branch) and runs batch status changes on project
 * rows, and it also lets a user move project steps by dragging them in the tree.
 * ReleaseProjectOrder works out a quantity for each order linked to the project and passes it to
 * AllocateOrder. AllocateOrder then recurses through allocation rows that point at each order and
 * closes slips through the shared closer. The Mark* and CreateRequestRows helpers add their row
 * counts into the shared affectedCount, which each button handler resets before it calls them
 * inside one transaction. The drag handlers share draggedNode, dragParentPosition and
 * dragNodePosition: OnTreeItemDrag sets them, OnProjectTreeDragOver reads them, and
 * OnProjectTreeDragDrop writes the new NEXTEDA and sets dragParentPosition back to -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// 取消更新
        /// </summary>
        private void AllocateOrder(
            string pOrder,
            int pEda,
            string seiban,
            int bEda,
            decimal cancelVol,
            string rootPOrder,
            int rootPEda,
            TSlipRc parentSlip,
            bool batsStk,
            bool knkZan,
            int level,
            bool forceSashimodosi = false
            )
        {
            // Cancels cancelVol on the slip keyed by pOrder/pEda and recurses one level deeper for
            // each allocation row of the same seiban/bEda that points at it. BatsStk and IsKnkZan
            // start as the caller's flags and may be raised here before being passed down. The
            // parameters batsStk and knkZan keep the caller's values and steer this level's
            // branches. The method uses closer and hikiateKeys, and ReleaseProjectOrder sets these
            // up before its first call.
            bool BatsStk = batsStk;
            bool IsKnkZan = knkZan;
            // IsSashimodosi comes from a forced call, SashimodosiOn is raised when this order has
            // rows in HActTbl, and CheckSashimodosi marks a slip that is the project's own order
            // at level 0, or is listed in hikiateKeys at deeper levels.
            bool IsSashimodosi = false;
            bool SashimodosiOn = false;
            bool CheckSashimodosi = false;

            SlipTable slip = new SlipTable();
            HikiTable hiki = new HikiTable();
            TSlipRc hikiSlip = new TSlipRc();
            TSlipRc closeSlip = new TSlipRc();

            // When no slip row matches pOrder/pEda, nothing is cancelled and the method returns
            // without changes.
            if (slip.GetSQL(
                "select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(pOrder, pEda)))
            {
                hikiSlip = slip.All;
                closeSlip = slip.All;
                // closeSlip is the record handed to every CloseShori call below, carrying the
                // cancelled quantity as KVol and possibly a replacement seiban.
                closeSlip.KVol = cancelVol;

                //分納の存在チェック
                if (slip.ActualQuantity + slip.ActualQuantityM > decimal.Zero)
                {
                    // Any recorded actual quantity (ActualQuantity plus ActualQuantityM above
                    // zero) raises BatsStk for the recursive calls. The branches at this level
                    // still test the caller's batsStk.
                    BatsStk = true;
                }

                //引取が存在する場合は置き換え
                if (!batsStk)
                {
                    // This check runs only when the caller passed batsStk false. If any HActTbl
                    // row exists for the order, the user must confirm unless forceSashimodosi is
                    // set, and declining calls CancelProc with message 29786.
                    if (SqlHelper.GetInt(
                        "select count(*) from " + AppStartup.HActTbl + " where " + SqlHelper.MakePOrderEStr(pOrder, pEda)) > 0)
                    {
                        SashimodosiOn = true;
                        if (!forceSashimodosi && !UiMessages.MsgDlg(
                            MessageTranslator.TransMsg(55145)
                            + "\r\n" + MessageTranslator.TransMsg(47143)
                            + "\r\n" + MessageTranslator.TransMsg(55143)
                            + "\r\n" + MessageTranslator.TransMsg(55144), null))
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                        }
                    }
                }

                // IsSashimodosi is set only when the caller forced it, batsStk is false and no
                // HActTbl rows were found here.
                if ((!batsStk && !SashimodosiOn) & forceSashimodosi)
                {
                    IsSashimodosi = true;
                }

                //引当の処理
                if (slip.HVolume > cancelVol)
                {
                    // Cancelling less than the slip holds leaves a remainder: with HVOL 10 and
                    // cancelVol 4, IsKnkZan becomes true and 6 stays on the slip.
                    IsKnkZan = true;

                    if (hiki.GetSQL(
                        "select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + SqlHelper.MakeIPOrderEStr(pOrder, pEda)
                        + " and " + SqlHelper.IsNotNull("SEIBAN")
                        + " and " + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", SqlHelper.MojiIns(seiban)) + " order by NDATE"))
                    {
                        // The first row by NDATE of another, non-null seiban allocated to this
                        // order gives hikiSlip its Seiban/BEda, which later become the slip's
                        // seiban for the remainder.
                        hikiSlip.Seiban = hiki.Seiban;
                        hikiSlip.BEda = hiki.BEda;
                    }
                }

                //--- 引当処理
                if (hiki.GetSQL(
                    "select HID,KVOL,CODE,IPORDER,IEDA,IBUN,SEIBAN,BEDA,IPORDER,IEDA,DOSEIBAN,INPUTDATE,INPUTUSER "
                    + " from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(pOrder, pEda)
                    + " order by CODE,(case when KVOL=" + SqlHelper.KakkoF(cancelVol) + " then 0 else 1 end)"))
                {
                    // Allocation rows pointing at this order are read by CODE, and within a code a
                    // row whose KVOL equals cancelVol comes first. Only rows of the same seiban
                    // and bEda are followed.
                    do
                    {
                        if (hiki.Seiban == seiban && hiki.BEda == bEda)
                        {
                            // For DoSeiban 4, the seiban linked to the allocating order through
                            // LnkPTbl has its HVOL lowered by cancelVol before the recursion.
                            if (hiki.DoSeiban == 4)
                            {
                                SeibanTable seibanLink = new SeibanTable();
                                if (seibanLink.GetSQL(
                                    "select * from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakePOrderEStr(hiki.iPOrder, hiki.iEda)))
                                {
                                    SqlHelper.ExeSQL(
                                        "update " + AppStartup.SeibTbl + " set HVOL=HVOL - " + SqlHelper.KakkoF(cancelVol) + SqlHelper.SetInputDate(false) + " where "
                                        + SqlHelper.MakeSeibEStr(seibanLink.Seiban, seibanLink.BEda));
                                }
                            }
                            // The child cancels the allocated quantity (hiki.KeyVolume) on the
                            // allocating order, with hikiSlip as its parentSlip. rootPOrder is
                            // read only at level 0, so a placeholder is passed, and the forced
                            // flag is on when this level set either flag.
                            AllocateOrder(hiki.iPOrder, hiki.iEda, seiban, bEda, hiki.KeyVolume, "-999", 0, hikiSlip, BatsStk, IsKnkZan, level + 1, SashimodosiOn | IsSashimodosi);
                        }
                    } while (hiki.Next());
                }

                CheckSashimodosi = false;
                //--- 取消処理
                if (level == 0)
                {
                    // At level 0 the slip counts as the project's own order when its key equals
                    // rootPOrder/rootPEda, which ReleaseProjectOrder fills from project.POrder and
                    // ProcessBranch.
                    CheckSashimodosi = slip.POrder == rootPOrder && slip.ProcessBranch == rootPEda;
                }
                else
                {
                    string keyText = "";
                    foreach (KeyValuePair<string, string> entry in hikiateKeys)
                    {
                        keyText = entry.Key;
                        // A key matches when the piece CutStr returns from it equals the level
                        // followed by the slip code (level 1, code "A12" gives "1A12"). The value
                        // must then equal POrder followed by the branch ("P001" and 0 give
                        // "P0010").
                        if (level.ToString() + slip.Code == UiMessages.CutStr(ref keyText) && entry.Value.isNotNull())
                        {
                            if (slip.POrder + slip.ProcessBranch.ToString() == entry.Value)
                            {
                                CheckSashimodosi = true;
                                break;
                            }
                        }
                    }
                }

                if (knkZan)
                {
                    // Under the caller's knkZan, a slip still owned by this seiban is closed under
                    // the parent slip's seiban instead.
                    if (slip.Seiban == seiban && slip.BEda == bEda)
                    {
                        closeSlip.Seiban = parentSlip.Seiban;
                        closeSlip.BEda = parentSlip.BEda;
                    }

                    closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, false, true);
                }
                else
                {
                    if (batsStk)
                    {
                        closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, false, true);
                    }
                    else
                    {
                        // Partial cancel: the slip is re-pointed to hikiSlip's seiban only when
                        // IsKnkZan is set and the slip is still under this seiban.
                        if (slip.HVolume > cancelVol)
                        {
                            if (IsKnkZan && slip.Seiban == seiban && slip.BEda == bEda)
                            {
                                closeSlip.Seiban = hikiSlip.Seiban;
                                closeSlip.BEda = hikiSlip.BEda;
                            }
                            closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, false, true);
                        }
                        else
                        {
                            // For a sashimodosi, the slip and its allocation rows lose SEIBAN/BEDA
                            // instead of being closed. Slip HVOL is zeroed only when HActTbl rows
                            // were found here, the call was not forced and no partial delivery was
                            // seen.
                            if (SashimodosiOn | IsSashimodosi)
                            {
                                string extraSet = "";
                                if (!IsSashimodosi && !BatsStk && SashimodosiOn)
                                {
                                    extraSet = ",HVOL=0";
                                }

                                SqlHelper.ExeSQL(
                                    "update " + AppStartup.SlipTbl + " Set SEIBAN=" + SqlHelper.MojiIns("") + ",BEDA=0" + extraSet
                                    + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(slip.POrder, slip.ProcessBranch));

                                SqlHelper.ExeSQL(
                                "update " + AppStartup.HikiTbl + " Set SEIBAN=" + SqlHelper.MojiIns("") + ",BEDA=0"
                                + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(slip.POrder, slip.ProcessBranch));
                            }
                            else
                            {
                                if (slip.DoSeiban.In(new int[] { 0, 1 }) || BatsStk || !CheckSashimodosi)
                                {
                                    // Cancelling the whole quantity (HVOL 5, cancelVol 5) leaves
                                    // nothing to re-point, so closeSlip gets an empty seiban and
                                    // branch 0.
                                    if (slip.HVolume - cancelVol == decimal.Zero)
                                    {
                                        closeSlip.Seiban = "";
                                        closeSlip.BEda = 0;
                                    }
                                    closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, (!CheckSashimodosi || slip.DoSeiban.In(new int[] { 0, 1 }) || (BatsStk && slip.HVolume == cancelVol)), true);
                                }
                                else
                                {
                                    if (slip.DDate.isNull() && slip.PSumi.isNull())
                                    {
                                        closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, false, true);
                                    }
                                    else
                                    {
                                        closer.CloseShori(slip.All, true, true, true, false, closeSlip, IsKnkZan, knkZan, false, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 伝票に無い部品構成表を取消
        /// </summary>
        private void ReleaseProjectOrder(string seiban, string bEdaText)
        {

            // closer and projCalculator are created on first use and kept in fields, so every
            // later AllocateOrder call closes slips through the same closer.
            if (closer == null)
            {
                closer = new AlneNix.SlipProcessor(SystemSettings);
            }

            if (projCalculator == null)
            {
                projCalculator = new AllocationManager(SystemSettings);
            }

            ProjectTable project = new ProjectTable();
            DataRowEditor editor = new DataRowEditor();
            TSlipRc slipRc = new TSlipRc();
            decimal remainVol;
            decimal allocVol;

            string orderNo = "";
            int orderEda = 0;
            // An empty bEdaText leaves bEda null, and that null is passed to MakeSeibEStr and
            // GetMinJeda-style filters as is.
            int? bEda = null;
            if (bEdaText.isNotNull())
            {
                bEda = UiMessages.ConvI(bEdaText);
            }

            // MentRBan is applied to every RBAN=0 row of the project before any cancellation reads
            // those rows.
            if (project.GetSQL(
                "select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, bEda) + " and RBAN=0"))
            {
                do
                {
                    projCalculator.MentRBan(project);
                } while (project.Next());
            }

            //--- 取消
            if (project.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, bEda) + " and NEXTEDA=0 and RBAN=0"))
            {
                // When LnkSTbl has rows for this seiban/branch, the user must confirm, and
                // declining calls CancelProc with message 42867 naming the seiban and branch.
                if (0 < SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSeibEStr(seiban, bEda))
                    && !UiMessages.MsgDlg(
                    MessageTranslator.TransMsg(42864) + MessageTranslator.TransMsg(2277) + "=" + seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + bEda.ToString() + "\r\n" + MessageTranslator.TransMsg(42865)
                    + "\r\n" + "\r\n" + MessageTranslator.TransMsg(42866), null))
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42867) + MessageTranslator.TransMsg(2277) + "=" + seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + bEda.ToString());
                }

                // Only the current row of the NEXTEDA=0 query is cancelled here. Rows with a
                // PSTATUS in the first list are skipped, and rows in the second list go on only
                // with a non-zero KVOL.
                if (project.PStatus.NotIn(new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                {
                    if (project.PStatus.NotIn(new int[] { 77, 772, 88, 882 }) || project.KeyVolume != decimal.Zero)
                    {
                        // The allocation walk runs only when GetProjPOrderWhenNullOrFukusuuOfHiki
                        // returns true, leaving its rows in editor. The two list builders run
                        // first so AllocateOrder and the loop below can read their results.
                        if (projCalculator.GetProjPOrderWhenNullOrFukusuuOfHiki(project, ref editor))
                        {
                            GetProjPOrderPEdaList(project.Seiban, project.BEda, project.JobBranch);
                            GetHikiatePOrderPEdaList(project.Seiban, project.BEda);
                            if (project.PStatus.In(new int[] {
                                10, 102, 7, 72, 8, 82, 9, 92, -7,
                                -72, -8, -82 }))
                            {
                                // For these statuses the quantity to release is the previous KVOL
                                // from GetOldDcm, not the current one.
                                remainVol = project.GetOldDcm("KVOL");
                            }
                            else
                            {
                                remainVol = project.KeyVolume;
                            }
                            do
                            {
                                // An editor row with HID above zero is an allocation, so its
                                // iPOrder/iEda is cancelled. Otherwise the row's own order is
                                // cancelled.
                                if (editor.HID > 0)
                                {
                                    orderNo = editor.iPOrder;
                                    orderEda = editor.iEda;
                                }
                                else
                                {
                                    orderNo = editor.POrder;
                                    orderEda = editor.ProcessBranch;
                                }
                                // allocVol is what Small returns for the remaining quantity and
                                // this row's KeyVolume, and it is subtracted before the call. The
                                // loop ends when the rows run out or nothing remains.
                                allocVol = UiMessages.Small(remainVol, editor.KeyVolume);
                                remainVol = remainVol - allocVol;

                                // Each order starts at level 0 with the project's order as root
                                // and an empty parent slip, and it is not forced.
                                AllocateOrder(orderNo, orderEda, seiban, UiMessages.ConvI(bEdaText), allocVol, project.POrder, project.ProcessBranch, slipRc, false, false, 0, false);

                            } while (editor.Next() && remainVol > decimal.Zero);
                        }
                    }
                }


                // The seiban's receiving link is released after the orders are cancelled and
                // before the project rows are rewritten below.
                projCalculator.KaijoReceFromSeib(seiban, UiMessages.ConvI(bEda), true);

                //--- 発注データの有無を判定
                if (project.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, bEda) + " and RBAN=0 order by JEDA"))
                {
                    decimal usedVol = decimal.Zero;
                    do
                    {
                        // For these statuses, request rows (IraiTbl) for the project's order get
                        // ISTATUS 9. CreateRequestRows later ignores such rows when looking for
                        // existing requests.
                        if (project.PStatus.In(new int[] { 5, 52, 50, 502, 59, 592, 55, 552 }))
                        {
                            SqlHelper.ExeSQL(
                            "update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(project.POrder, project.ProcessBranch));
                        }
                        if (project.PStatus.NotIn(new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                        {
                            if (project.PStatus.NotIn(new int[] { 77, 772, 88, 882 }) || project.KeyVolume != decimal.Zero)
                            {
                                // usedVol is reset for each project row and sums, over map entries
                                // whose key piece matches JobBranch, the larger of max TJITUM and
                                // max TJITU among slips still holding HVOL. For example, TJITU 3
                                // and TJITUM 5 add 5.
                                usedVol = decimal.Zero;

                                string keyText = "";
                                string valueText = "";
                                foreach (var entry in hikiatePOrderMap)
                                {
                                    keyText = entry.Key;
                                    valueText = entry.Value;

                                    if (project.JobBranch.ToString() == UiMessages.CutStr(ref keyText) && valueText.isNotNull())
                                    {
                                        orderNo = UiMessages.CutStr(ref valueText);
                                        orderEda = UiMessages.ConvI(valueText);

                                        usedVol = usedVol +
                                            SqlHelper.GetDcm("select(case when MAX(TJITUM) > MAX(TJITU) then MAX(TJITUM) else MAX(TJITU) end)"
                                        + " from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.MojiIns(orderNo) + " and PEDA=" + orderEda.ToString()
                                        + " and HVOL>0");
                                    }
                                }

                                // Every row reaching these updates ends with PSTATUS 882. A row
                                // with used quantity keeps its order and gets KVOL equal to Small
                                // of its quantity and usedVol, and any other row loses KVOL and
                                // its order number.
                                if (usedVol > decimal.Zero)
                                {
                                    if (project.PStatus.In(new int[] {
                                        10, 102, 7, 72, 8, 82, 9, 92, -7,
                                        -72, -8, -82 }))
                                    {
                                        remainVol = project.GetOldDcm("KVOL");
                                    }
                                    else
                                    {
                                        remainVol = project.KeyVolume;
                                    }

                                    usedVol = UiMessages.Small(remainVol, usedVol);

                                    SqlHelper.ExeSQL(
                                    "UPDATE " + AppStartup.ProjTbl + " set PSTATUS=882,KVOL=" + SqlHelper.KakkoF(usedVol) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(project.Seiban, project.BEda, project.JobBranch));
                                }
                                else
                                {
                                    SqlHelper.ExeSQL(
                                    "UPDATE " + AppStartup.ProjTbl + " set PSTATUS=882,KVOL=0,PORDER=" + SqlHelper.MojiIns("") + ",PEDA=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(project.Seiban, project.BEda, project.JobBranch));
                                }

                            }
                            else
                            {
                                SqlHelper.ExeSQL(
                                "UPDATE " + AppStartup.ProjTbl + " set PSTATUS=882,KVOL=0,PORDER=" + SqlHelper.MojiIns("") + ",PEDA=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(project.Seiban, project.BEda, project.JobBranch));
                            }
                        }
                        else
                        {
                            SqlHelper.ExeSQL(
                            "UPDATE " + AppStartup.ProjTbl + " set PSTATUS=882,KVOL=0,PORDER=" + SqlHelper.MojiIns("") + ",PEDA=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(project.Seiban, project.BEda, project.JobBranch));
                        }
                    } while (project.Next());
                }
            }


        }

        /// <summary>
        /// 未発注「伝票に無い部品構成表」提案解除
        /// </summary>
        private void OnProjectReleaseClick(object sender, EventArgs e)
        {
            // Lock, release and redisplay run in one transaction named by message 223. Any
            // exception is rolled back through RBTransErr, and Redisplay(0) runs in both cases.
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(223), false);

                string seiban = MainData.Seiban;
                string noticeText;
                var msg = UiMessages.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(36203), AppStartup.Pipeline.Del0KVol, true) + MessageTranslator.TransMsg(36204)
                    + "\r\n" + MessageTranslator.TransMsg(36205);
                string mBedaStr = UiMessages.ConvS(MainData.BEda);

                // The notice shown in the dialog starts with a different message depending on
                // SystemSettings.Del0KVol.
                if (SystemSettings.Del0KVol)
                {
                    noticeText = MessageTranslator.TransMsg(34143) + "\r\n" + msg;
                }
                else
                {
                    noticeText = MessageTranslator.TransMsg(34144) + "\r\n" + msg;
                }

                // The dialog's first two text fields are prefilled with the current seiban and
                // branch, and results[0]/results[1] hold what the user left in them. Cancel skips
                // the release but still ends the transaction.
                if (UiMessages.InputQuery(MessageTranslator.TransMsg(7382), "",
                    new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel },
                    MessageTranslator.TransMsg(34137),
                    MessageTranslator.TransMsg(2277), seiban, TIQType.Txt, "",
                    MessageTranslator.TransMsg(12880), mBedaStr, TIQType.Txt, "", noticeText, "", TIQType.Lbl, out TResultRc[] results) == DialogButton.Jikkou)
                {
                    // The project rows are locked for the entered seiban/branch before
                    // ReleaseProjectOrder reads or updates them.
                    SqlHelper.LockWithProjeAll(results[0].ResultStr, UiMessages.ConvI(results[1].ResultStr));
                    ReleaseProjectOrder(results[0].ResultStr, results[1].ResultStr);
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(223));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(223), ex);

            }
            Redisplay(0);
        }

        /// <summary>
        /// 統括処理を他の処理から切り離したプロシージャ
        /// </summary>
        private void MarkGkuVendors(string seiban, string bEda)
        {
            //製番条件
            string seibanCond = "";
            // With an empty seiban no seiban condition is added, so the update covers every
            // matching project row.
            if (seiban.isNotNull())
            {
                seibanCond = SqlHelper.MakeSeibEStr(seiban, UiMessages.ConvI(bEda));
            }

            // Rows with PSTATUS 0 or 2 and RBAN 0 that pass the ITEMKUBU filter and whose vendor
            // section has GKU=1 are set to PSTATUS 4.
            string whereText = " where (PSTATUS in(0,2)) and RBAN=0"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5")
                + " and (select GKU from " + AppStartup.SectTbl + " where BUMO=" + AppStartup.ProjTbl + ".VENDOR)=1";
            // BetweenAnd joins the fixed filter with the seiban condition, and the number of
            // updated rows is added to affectedCount.
            string condition = SqlHelper.BetweenAnd(whereText, seibanCond);
            affectedCount = affectedCount + SqlHelper.ExeSQL(
                "update " + AppStartup.ProjTbl + " set PSTATUS=4" + SqlHelper.SetInputDate(false) + condition);
        }

        /// <summary>
        /// 未登録、一品のみを未登録にする
        /// </summary>
        private void OnMarkGkuClick(object sender, EventArgs e)
        {
            // Nothing runs unless the user confirms message 34145.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(34145),
                null))
            {
                return;
            }

            // An empty branch becomes "0" so the lock and filter below use branch 0.
            if (edaInput._StrVal.isNull())
            {
                edaInput._StrVal = "0";
            }

            try
            {
                SqlHelper.BeginTrans(
                    MessageTranslator.TransMsg(34146),
                    true);

                // affectedCount is reset here because the helper only adds to it, and the total
                // decides the "nothing changed" message.
                affectedCount = 0;

                if (seibanInput._StrVal.isNotNull())
                {
                    //工番が入力された
                    SqlHelper.LockWithProjeAll(seibanInput._StrVal, edaInput._IntVal, 1);
                }
                else
                {
                    // Without a seiban, every head whose CODE appears on a project row with
                    // PSTATUS 0 or 2 is locked.
                    SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.ProjTbl + " where (PSTATUS in(0,2)) )", true);
                }

                //統括処理
                MarkGkuVendors(seibanInput._StrVal, edaInput._StrVal);

                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127),
                        null);
                }

                // CloseDPnl runs before EndTrans, and an exception before this point skips both.
                CloseDPnl();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34146));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34146), ex);
            }
            Redisplay(0);

        }

        /// <summary>
        /// 単価の条件に合うデータを未登録にする
        /// </summary>
        private void MarkZeroPriceItems(string seiban, string bEda)
        {
            //製番条件
            string seibanCond = "";
            if (seiban.isNotNull())
            {
                seibanCond = SqlHelper.MakeSeibEStr(seiban, UiMessages.ConvI(bEda));
            }

            // Same filter as MarkGkuVendors, except the vendor test is replaced by the NotEqOrNull
            // filter on PRICE against "0". Matching rows go to PSTATUS 4.
            string whereText = " where (PSTATUS in(0,2)) and RBAN=0"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5")
                + " and " + AppStartup.LedgerDb.NotEqOrNull("PRICE", "0");
            string condition = SqlHelper.BetweenAnd(whereText, seibanCond);
            affectedCount = affectedCount + SqlHelper.ExeSQL(
                "update " + AppStartup.ProjTbl + " set PSTATUS=4" + SqlHelper.SetInputDate(false) + condition);
        }

        /// <summary>
        /// 単価の条件に合うデータを未登録にする
        /// </summary>
        private void OnMarkZeroPriceClick(object sender, EventArgs e)
        {
            // Follows the same confirm, lock and count steps as OnMarkGkuClick, but with message
            // 34147 and the price rule.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(34147),
                null))
            {
                return;
            }

            if (edaInput._StrVal.isNull())
            {
                edaInput._StrVal = "0";
            }

            try
            {
                SqlHelper.BeginTrans(
                    MessageTranslator.TransMsg(34146),
                    true);

                // Reset so the message at the end reflects only this run's updates.
                affectedCount = 0;

                if (seibanInput._StrVal.isNotNull())
                {
                    //工番が入力された
                    SqlHelper.LockWithProjeAll(seibanInput._StrVal, edaInput._IntVal, 1);
                }
                else
                {
                    SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.ProjTbl + " where (PSTATUS in(0,2)) )", true);
                }

                //統括処理
                MarkZeroPriceItems(seibanInput._StrVal, edaInput._StrVal);

                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127),
                        null);
                }

                CloseDPnl();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34146));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34146), ex);
            }
            Redisplay(0);

        }

        /// <summary>
        /// 条件に合うデータを未登録にする
        /// </summary>
        private void MarkNonGkuVendors(string seiban, string bEda)
        {
            //製番条件
            string seibanCond = "";
            if (seiban.isNotNull())
            {
                seibanCond = SqlHelper.MakeSeibEStr(seiban, UiMessages.ConvI(bEda));
            }

            // First pass: rows whose vendor section has GKU=0 go to PSTATUS 5.
            string whereText = " where (PSTATUS in(0,2)) and RBAN=0"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5")
                + " and (select GKU from " + AppStartup.SectTbl + " where BUMO=" + AppStartup.ProjTbl + ".VENDOR)=0";
            string condition = SqlHelper.BetweenAnd(whereText, seibanCond);
            affectedCount = affectedCount + SqlHelper.ExeSQL(
                "update " + AppStartup.ProjTbl + " set PSTATUS=5" + SqlHelper.SetInputDate(false) + condition);

            // Second pass: rows whose vendor has no SectTbl entry also go to 5. Rows moved by the
            // first pass no longer have PSTATUS 0 or 2, so none is counted twice.
            whereText = " where (PSTATUS in(0,2)) and RBAN=0"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5")
                + " and not exists(select BUMO from " + AppStartup.SectTbl + " where BUMO=" + AppStartup.ProjTbl + ".VENDOR)";
            condition = SqlHelper.BetweenAnd(whereText, seibanCond);
            affectedCount = affectedCount + SqlHelper.ExeSQL(
                "update " + AppStartup.ProjTbl + " set PSTATUS=5" + SqlHelper.SetInputDate(false) + condition);
        }

        /// <summary>
        /// 未登録、登録依頼部門が設備・金型類データを未登録にする
        /// </summary>
        private void OnMarkNonGkuClick(object sender, EventArgs e)
        {
            // The four-part confirmation must be accepted before any lock or update.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(35175)
                + "\r\n" + MessageTranslator.TransMsg(22775)
                + "\r\n" + MessageTranslator.TransMsg(35176)
                + "\r\n" + MessageTranslator.TransMsg(35177)
                , null))
            {
                return;
            }

            if (edaInput._StrVal.isNull())
            {
                edaInput._StrVal = "0";
            }

            try
            {
                SqlHelper.BeginTrans(
                    MessageTranslator.TransMsg(34146),
                    true);

                // Both passes of MarkNonGkuVendors add to this one count.
                affectedCount = 0;

                if (seibanInput._StrVal.isNotNull())
                {
                    //工番が入力された
                    SqlHelper.LockWithProjeAll(seibanInput._StrVal, edaInput._IntVal, 1);
                }
                else
                {
                    SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.ProjTbl + " where (PSTATUS in(0,2)) )", true);
                }

                //統括処理
                MarkNonGkuVendors(seibanInput._StrVal, edaInput._StrVal);

                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127),
                        null);
                }

                CloseDPnl();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34146));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34146), ex);
            }
            Redisplay(0);
        }

        /// <summary>
        /// 未登録を手配済みにする
        /// </summary>
        private void CreateRequestRows(string seiban, string bEda)
        {
            //製番条件
            string seibanCond = "";
            if (seiban.isNotNull())
            {
                seibanCond = SqlHelper.MakeSeibEStr(seiban, UiMessages.ConvI(bEda));
            }

            // Project rows in these statuses that have no request row for the same PORDER/PEDA,
            // other than ones passing the ISTATUS filter against 9, get a new request row.
            string whereText = " where p.PSTATUS in(5,52,50,502,59,592) and p.RBAN=0"
                + " and " + AppStartup.LedgerDb.NotEqOrNull("p.ITEMKUBU", "5")
                + "  and not exists(select r.PORDER from " + AppStartup.IraiTbl + " r where p.PORDER=r.PORDER and p.PEDA=r.PEDA and " + AppStartup.LedgerDb.NotEqOrNull("r.ISTATUS", "9") + " )";
            string condition = SqlHelper.BetweenAnd(whereText, seibanCond);

            ProjectTable project = new ProjectTable();
            RequestTable request = new RequestTable();

            // The joins supply DESNAME from the vendor's section and DOFUKUSUU from the head,
            // which GetNewPOrder needs.
            if (project.GetSQL(
                "select p.*,s.DESNAME,h.DOFUKUSUU from " + AppStartup.ProjTbl + " p left join " + AppStartup.SectTbl + " s on p.VENDOR=s.BUMO left join " + AppStartup.HeadTbl + " h on p.CODE=h.CODE " + condition))
            {
                do
                {
                    // A project row without an order number gets a new one with branch 0 and is
                    // saved first, so the copy below carries that number into the request.
                    if (project.POrder.isNull())
                    {
                        project.POrder = SqlHelper.GetNewPOrder(project.DesName, project.DoMultiplicity);
                        project.ProcessBranch = 0;
                        project.Update(false);
                    }

                    // One request row is added per project row. All fields except TAX are copied,
                    // and BankAccount comes from GetMaxIBan1 for the copied order key.
                    request.AddRow(true);
                    SqlHelper.CopyDt2Dt(project, request, new List<string> { "TAX" });
                    request.BankAccount = SqlHelper.GetMaxIBan1(request.POrder, request.ProcessBranch);


                    //強制発注が含まれるか、もとは発注依頼済みならば
                    if (project.PStatus.In(new int[] { 50, 502, 59, 592 }))
                    {
                        // Rows in status 50, 502, 59 or 592 get request status 8 and their project
                        // row is reset to PSTATUS 5, while other rows get status 0.
                        request.IStatus = 8;
                    }
                    else
                    {
                        request.IStatus = 0;
                    }

                    request.Zentei = 0;
                    request.AccumulatedVolume = decimal.Zero;

                    request.fromPS = "P";

                    if (project.PStatus.In(new int[] { 50, 502, 59, 592 }))
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=5" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(project.Seiban, project.BEda, project.JobBranch));
                    }

                    affectedCount++;

                } while (project.Next());

                // All added request rows are posted once after the loop. When the query finds no
                // rows, nothing is added or posted.
                request.Post(true, false, true);

            }
        }

        /// <summary>
        /// 未登録データを手配済みにする
        /// </summary>
        private void OnCreateRequestClick(object sender, EventArgs e)
        {
            // Creating requests needs the user to accept both messages first.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(34149)
                + "\r\n" + MessageTranslator.TransMsg(20781),
                null))
            {
                return;
            }

            if (edaInput._StrVal.isNull())
            {
                edaInput._StrVal = "0";
            }

            try
            {
                SqlHelper.BeginTrans(
                    MessageTranslator.TransMsg(34146),
                    true);

                affectedCount = 0;

                if (seibanInput._StrVal.isNotNull())
                {
                    //工番が入力された
                    SqlHelper.LockWithProjeAll(seibanInput._StrVal, edaInput._IntVal, 1);
                }
                else
                {
                    // This lock covers heads of projects in the request-ready statuses, not those
                    // with status 0 or 2.
                    SqlHelper.LockWithAllHead(
                        " where CODE in (select CODE from " + AppStartup.ProjTbl + " where PSTATUS in(5,52,50,502,59,592))", true);
                }

                //統括処理
                CreateRequestRows(seibanInput._StrVal, edaInput._StrVal);

                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127),
                        null);
                }

                CloseDPnl();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34146));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34146), ex);
            }
            Redisplay(0);

        }

        /// <summary>
        /// 条件に合うデータを未登録にする
        /// </summary>
        private void OnMarkAllClick(object sender, EventArgs e)
        {
            // Runs all four steps in one transaction after a single confirmation.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(34150)
                , null))
            {
                return;
            }

            if (edaInput._StrVal.isNull())
            {
                edaInput._StrVal = "0";
            }

            try
            {
                SqlHelper.BeginTrans(
                    MessageTranslator.TransMsg(34146),
                    true);

                affectedCount = 0;

                if (seibanInput._StrVal.isNotNull())
                {
                    //工番が入力された
                    SqlHelper.LockWithProjeAll(seibanInput._StrVal, edaInput._IntVal, 1);
                }
                else
                {
                    // Without a seiban, only heads of projects with PSTATUS 0 or 2 are locked, the
                    // starting set for the first three steps.
                    SqlHelper.LockWithAllHead(
                        " where CODE in (select CODE from " + AppStartup.ProjTbl + " where (PSTATUS in(0,2)))", true);
                }

                //統括処理
                MarkGkuVendors(seibanInput._StrVal, edaInput._StrVal);
                // The order matters: GKU=1 vendors and then price matches go to 4, the rest go to
                // 5, and only then are requests created. Rows moved to 5 in this run get requests
                // in the same transaction, while rows set to 4 do not.
                MarkZeroPriceItems(seibanInput._StrVal, edaInput._StrVal);
                MarkNonGkuVendors(seibanInput._StrVal, edaInput._StrVal);
                CreateRequestRows(seibanInput._StrVal, edaInput._StrVal);

                // affectedCount here is the sum over all four steps.
                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127),
                        null);
                }

                CloseDPnl();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34146));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34146), ex);
            }
            Redisplay(0);

        }

        /// <summary>
        /// 入力内容を確定して表示を切り替える
        /// </summary>
        private void OnSaveAndSwitch(object sender, EventArgs e)
        {
            // If Validate fails, nothing is saved and the view does not switch.
            if (!Validate())
            {
                return;
            }
            seibanInput.SetBx();

            // The edited data is saved before the buttons are reset and the view is switched to
            // seibanInput.
            MainDh.DataKoushin();
            SetBtnAndSkipFlg(false);
            viewSwitcher.Switch(seibanInput);
        }

        /// <summary>
        /// 製番・枝番の最小の JEDA を取得する
        /// </summary>
        private int GetMinJeda(string seiban, int bEda)
        {
            // Prefers the smallest JEDA among steps with NEXTEDA 0, then the smallest among all
            // steps of the seiban/branch, and 1 when there are none. For example, steps 3 and 5
            // with NEXTEDA 0 give 3.
            int? minJeda = SqlHelper.GetIntEx("select min(JEDA) from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(seiban) + " and BEDA=" + bEda.ToString() + " and NEXTEDA=0");
            if (!minJeda.HasValue)
            {
                minJeda =
                SqlHelper.GetIntEx("select min(JEDA) from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(seiban) + " and BEDA=" + bEda.ToString());
            }

            if (!minJeda.HasValue)
            {
                minJeda = 1;
            }

            return minJeda.Value;
        }

        /// <summary>
        /// 検索条件でツリービューを作成し直す
        /// </summary>
        private void OnSearchTreeClick(object sender, EventArgs e)
        {
            // Clicks BtnLeftRightLeft and syncs the current node before the tree is rebuilt.
            ClickInvoker.Click(BtnLeftRightLeft, true);
            OnProjectNodeSync(sender, e);
            int bEda;

            // An empty branch box is read as branch 0, and the same value feeds GetMinJeda so the
            // tree starts at that branch's first step.
            if (EditTreeBEda.Text.isNotNull())
            {
                bEda = UiMessages.ConvI(EditTreeBEda.Text);
            }
            else
            {
                bEda = 0;
            }
            StartMakeTrVw(EditTreeSeib.Text, bEda, GetMinJeda(EditTreeSeib.Text, bEda));
        }

        /// <summary>
        /// ツリーノードのドラッグ開始
        /// </summary>
        private void OnTreeItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drags are ignored without an item and refused with a message when the Proj option is
            // off or the user lacks read/write permission on fcProje.
            if (e.isNull() || e.Item.isNull())
            {
                return;
            }

            if (!AppStartup.Opt.Proj)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(35624), null);
                return;
            }

            if (!PermissionChecker.MyKengenRW(AppStartup.FileLib.fcProje))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(35625), null);
                return;
            }

            try
            {
                // draggedNode is stored before the check, but a drag starts only when the node and
                // its parent both carry a ProjectKey. Otherwise the positions keep their previous
                // values.
                draggedNode = (TreeNode)e.Item;
                if (draggedNode.Parent.isNull() || !(draggedNode.Tag is ProjectKey) || !(draggedNode.Parent.Tag is ProjectKey))
                {
                    return;
                }
                // The parent's and node's BEda values are the JEDA keys that the drop handler uses
                // to find and rewrite the dragged step's NEXTEDA.
                dragParentPosition = ((ProjectKey)draggedNode.Parent.Tag).BEda;
                dragNodePosition = ((ProjectKey)draggedNode.Tag).BEda;

                // DoDragDrop returns only after the drop or cancel has been handled, so errors in
                // the drag start are shown with message 30656.
                projectTree.DoDragDrop(draggedNode, DragDropEffects.All);
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30656), ex);
            }
        }

        /// <summary>
        /// ツリーノードのドラッグ中: only a node accepted by OnTreeItemDrag can be dropped, and the
        /// node under the cursor is selected to show the new parent.
        /// </summary>
        private void OnProjectTreeDragOver(object sender, DragEventArgs e)
        {
            // dragParentPosition of -1 marks that no accepted drag is active.
            if (dragParentPosition != -1 && e.Data.GetDataPresent(typeof(TreeNode)))
            {
                e.Effect = DragDropEffects.All;
                projectTree.Focus();
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            if (e.Effect != DragDropEffects.None)
            {
                TreeNode overNode = projectTree.FindNodeAt(e.X, e.Y);
                if (overNode != null) { projectTree.SelectedNode = overNode; }
            }
        }

        /// <summary>
        /// ツリーノードのドロップ: the dragged step (JEDA dragNodePosition under the parent step
        /// dragParentPosition) gets the dropped-on step as its NEXTEDA, saved through MainDh so the
        /// usual update checks run; the tree node moves only after the save.
        /// </summary>
        private void OnProjectTreeDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The update and the tree move share one transaction named "Drop", which
                // RBTransShowErrOldStyle rolls back on an exception.
                SqlHelper.BeginTrans("Drop");

                if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    TreeNode targetNode = projectTree.FindNodeAt(e.X, e.Y);

                    if (targetNode != null)
                    {
                        if (dragParentPosition != -1 && dragNodePosition != -1 && targetNode.Tag is ProjectKey)
                        {
                            ProjectKey target = (ProjectKey)targetNode.Tag;
                            int newNextEda = target.BEda;
                            // CheckKouseiLoop is run on the dragged JEDA and the new NEXTEDA
                            // before any change.
                            SqlHelper.CheckKouseiLoop(AppStartup.ProjTbl, dragNodePosition, newNextEda, target.Code, target.Eda2, 0);
                            // Dropping a step onto itself would make it its own NEXTEDA and is
                            // refused with message 34072.
                            if (newNextEda == dragNodePosition)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(34072));
                            }
                            // If a step with the dragged JEDA already has the target as its
                            // NEXTEDA, message 34099 is raised.
                            if (MainData.LFindSeibanJEdaNextEda(target.Code, dragNodePosition, newNextEda))
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(34099));
                            }

                            // The dragged step must be found under its old parent. Only then is
                            // its NextEda replaced and saved through DataKoushin.
                            if (MainData.LFindSeibanJEdaNextEda(target.Code, dragNodePosition, dragParentPosition))
                            {
                                MainData.NextEda = newNextEda;
                                MainDh.DataKoushin();
                            }
                            else
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(34074));
                            }

                            // The tree node moves only after the save, so the tree matches the
                            // stored NEXTEDA.
                            draggedNode.Remove();
                            targetNode.Nodes.Add(draggedNode);
                            targetNode.Expand();
                        }
                    }
                    else
                    {
                        // A drop outside any node shows messages 12519 and 12520 and changes
                        // nothing.
                        UiMessages.MsgS(MessageTranslator.TransMsg(12519) + "\r\n" + MessageTranslator.TransMsg(12520));
                    }
                }
                // Resetting to -1 after the drop makes OnProjectTreeDragOver refuse data until the
                // next accepted drag.
                dragParentPosition = -1;
                SqlHelper.EndTrans("Drop");
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(30655), ex, "Drop");
            }
        }

    }
}
