/*
 * Splits one slip into two and moves part of its Hiki rows to the new slip. It also refreshes
 * vendor prices on selected grid rows, rebuilds Hiki rows for one or many slips, and handles form
 * showing and closing. SplitSlipClick is also reached from the Enter key through HandleEnterKey.
 * It checks the current row and the typed quantity, copies MainData into the shared currentSlip
 * field, shrinks the source slip with TrySaveVolume and then calls SplitSlip. SplitSlip reads
 * currentSlip, hikiBuffer and itemMemory, and builds CloseProcessor and AllocationHandler on first
 * use. The split, the price refresh and the Hiki rebuild each run between BeginTrans and EndTrans,
 * and they roll back through RBTrans or RBTransErr when a check rejects the data or an exception
 * is caught.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace OrderEntry
{
    public partial class AllocationPanel : DataEntryForm
    {
        /// <summary>
        /// Builds the new slip from currentSlip with KeyVolume set to newVolume and holdVolume as
        /// its hold volume, then saves it through CloseProcessor. When currentSlip is a batch-0
        /// slip whose DoSeiban is in fb_SeibanSet and which has a Seiban, it also moves Hiki volume
        /// to the new slip. The caller must have filled currentSlip and already reduced the source
        /// slip's volume. The manual argument is not read here.
        /// </summary>
        private void SplitSlip(decimal newVolume, decimal holdVolume, bool manual)
        {
            AlneNix.SlipTable newSlip;
            int processBranch;
            int batchNumber;
            // The new slip starts as a full copy of the current slip's row, so every field not
            // overwritten below keeps the source value.
            newSlip = new AlneNix.SlipTable();
            newSlip.AddRow(true);
            SqlHelper.CopyDt2Dt(currentSlip, newSlip, (List<string>)null, false, (Dictionary<string, string>)null, true, true);
            newSlip.KeyVolume = newVolume;
            // A batch-0 source gets a fresh process branch one above the order's highest PEda and
            // stays at batch 0. For example, if the highest PEda is 3, the new slip gets branch 4.
            // A batched source keeps its branch and takes the batch number returned by PrevKBan.
            if(currentSlip.BatchNumber == 0)
            {
                processBranch = SqlHelper.GetMaxPEda(currentSlip.POrder) + 1;
                batchNumber = 0;
            }
            else
            {
                processBranch = currentSlip.ProcessBranch;
                batchNumber = SqlHelper.PrevKBan(currentSlip.POrder, currentSlip.ProcessBranch, currentSlip.BatchNumber);
            }

            newSlip.ProcessBranch = processBranch;
            newSlip.BatchNumber = batchNumber;
            // The new slip starts with no recorded actual quantity in either field, whatever the
            // source had already reported.
            newSlip.ActualQuantity = decimal.Zero;
            newSlip.ActualQuantityM = decimal.Zero;
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30729), true);
                AlneNix.SlipTable slipTable = new AlneNix.SlipTable();
                AlneNix.TSlipRc oldRc, newRc;
                // GetSlipRc fills the old and new record pair for the split slip. Clearing oldRc
                // makes the maintenance calls below treat newRc as a record with no earlier state.
                GetSlipRc(newSlip, slipTable, out oldRc, out newRc, currentSlip.ProcessBranch, currentSlip.BatchNumber);
                newRc.DontCopy(false);
                oldRc.Clear();
                newRc.HVol = holdVolume;
                newSlip.HVolume = holdVolume;
                // The hold volume comes from the caller, and WVol is reset to zero before the
                // record is checked and maintained.
                newRc.WVol = default(decimal);
                // CloseProcessor is created on first use and reused by later splits and Hiki
                // rebuilds in this form.
                if (CloseProcessor == null)
                {
                    CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
                }
                CloseProcessor.MaeCheckForMentSlip(slipTable, (AlneNix.SlipTable)null, oldRc, ref newRc, ref itemMemory, false, false);
                // The prompt appears only when newRc has a Seiban and the Seiban table reports
                // HLEVEL 3 for it. A negative answer goes to CancelProc. A positive answer goes on
                // to copy the project row.
                if (AlneNix.TextExtensions.isNotNull(newRc.Seiban) && 3 == SqlHelper.GetInt("select HLEVEL from " + AlneNix.AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(newRc.Seiban, newRc.BEda, "")))
                {
                    if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(46460) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2189) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(46461)))
                    {
                        AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(46462));
                    }
                    AlneNix.ProjectTable sourceProject = new AlneNix.ProjectTable();
                    AlneNix.ProjectTable newProject = new AlneNix.ProjectTable();
                    // Only the source's project row with RBAN=0 for the same Seiban, BEda, order
                    // and branch is copied. If there is none, no project row is added for the new
                    // slip.
                    if (sourceProject.GetSQL(("select * from " + AlneNix.AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(currentSlip.Seiban) + " and BEDA=" + currentSlip.BEda.ToString() + " and PORDER=" + SqlHelper.MojiIns(currentSlip.POrder) + " and PEDA=" + currentSlip.ProcessBranch.ToString() + " and RBAN=0 "), false, (bool?)null))
                    {
                        newProject.AddRow(true);
                        SqlHelper.CopyDt2Dt(sourceProject, newProject, (List<string>)null, false, (Dictionary<string, string>)null, true, true);
                        // The copied project row gets the next job branch from GetMaxJEda1, the
                        // new slip's branch and the new slip's volume. The source project row is
                        // then given currentSlip.KeyVolume as it stands at this point.
                        newProject.JobBranch = SqlHelper.GetMaxJEda1(currentSlip.Seiban, currentSlip.BEda);
                        newProject.ProcessBranch = newSlip.ProcessBranch;
                        newProject.KeyVolume = newSlip.KeyVolume;
                        newProject.Post(true, false, true);
                        sourceProject.KeyVolume = currentSlip.KeyVolume;
                        sourceProject.Post(true, false, true);
                    }
                }

                // The fourteenth argument is true when newRc's DoSeiban is outside fb_SeibanSet,
                // or when newRc has no Seiban and its KBan is 0. hikiBuffer, cleared by
                // SplitSlipClick, is passed through to the maintenance call.
                CloseProcessor.MentSlip(slipTable, (AlneNix.SlipTable)null, oldRc, ref newRc, ref itemMemory, AlneNix.TMentHost.Yes, true, false, false, false, true, false, true, ((AlneNix.TextExtensions.NotIn(newRc.DoSeiban, AlneNix.AppGlobals.fb_SeibanSet)) || ((AlneNix.TextExtensions.isNull(newRc.Seiban)) && (0 == newRc.KBan))), true, true, hikiBuffer, false, false);
                // The new slip is inserted into slipTable only after MentSlip has run, so the Hiki
                // moves below see it as already present.
                slipTable.Insert(newRc, AlneNix.TDMode.New, true, false, false);
                if ((AlneNix.TextExtensions.In(currentSlip.DoSeiban, AlneNix.AppGlobals.fb_SeibanSet)) && ((AlneNix.TextExtensions.isNotNull(currentSlip.Seiban)) && (0 == currentSlip.BatchNumber)))
                {
                    AlneNix.HikiTable parentHiki = new AlneNix.HikiTable();
                    AlneNix.HikiTable ownHiki = new AlneNix.HikiTable();
                    AlneNix.SlipTable childSlips = new AlneNix.SlipTable();
                    AlneNix.HikiTable checkHiki = new AlneNix.HikiTable();
                    AlneNix.SlipTable seibanSlip = new AlneNix.SlipTable();
                    AlneNix.TSlipRc childOldRc, childNewRc;
                    AlneNix.THikiRc hikiRc;
                    // restVolume starts at the new slip's volume and is used up one child at a
                    // time. totalVolume is the summed KVOL of the source slip and the new slip,
                    // and it is used below as the base for splitting the source's own Hiki rows.
                    decimal restVolume = newRc.KVol;
                    decimal takeVolume, rate, totalVolume;
                    AlneNix.TItemMemoryRc itemRc = default(AlneNix.TItemMemoryRc);
                    totalVolume = (SqlHelper.GetDcm("select sum(KVOL) from " + AlneNix.AppStartup.SlipTbl + " where (PORDER=" + SqlHelper.MojiIns(currentSlip.POrder) + " and PEDA=" + UiMessages.ConvS(currentSlip.ProcessBranch, false) + " and KBAN=" + UiMessages.ConvS(currentSlip.BatchNumber, false) + ") or (PORDER=" + SqlHelper.MojiIns(newRc.POrder) + " and PEDA=" + UiMessages.ConvS(newRc.PEda, false) + " and KBAN=" + UiMessages.ConvS(newRc.KBan, false) + ")"));
                    bool isFirstHiki = true;
                    string bunkatuCondition = "";
                    if (AllocationHandler == null)
                    {
                        AllocationHandler = new AlneNix.AllocationManager(SystemSettings);
                    }
                    // When AllocationHandler has listed split HIDs, slips that own those Hiki rows
                    // also count as children. They are added through an extra OR condition on the
                    // child query.
                    if (AllocationHandler.BunkatuHIDList.Count > 0)
                    {
                        bunkatuCondition = " or exists(select h.HID from " + AlneNix.AppStartup.HikiTbl + " h where h.HID in(" + AlneNix.TextExtensions.CommaText(AllocationHandler.BunkatuHIDList) + ") and h.PORDER=s.PORDER and h.PEDA=s.PEDA)";
                    }
                    // The child slips are those whose Hiki rows are issued from the source's order
                    // and branch at batch 0 for the source code, plus any slips matched by the
                    // split-HID condition.
                    if (childSlips.GetSQL("select s.* from " + AlneNix.AppStartup.SlipTbl + " s where exists(select h.HID from " + AlneNix.AppStartup.HikiTbl + " h where h.PORDER=s.PORDER and h.PEDA=s.PEDA and " + SqlHelper.MakeIPOrderEBCodeStr(currentSlip.POrder, currentSlip.ProcessBranch, 0, currentSlip.Code, "h") + ")" + bunkatuCondition, false, (bool?)null))
                    {
                        do
                        {
                            // The loop stops as soon as the new slip's volume has been fully
                            // assigned, so any later children keep their current source.
                            if(restVolume==decimal.Zero)
                            {
                                break;
                            }
                            GetSlipRc(childSlips, slipTable, out childOldRc, out childNewRc, -1, -1);
                            // Only the child's Hiki row for the source code that has no IPORDER is
                            // re-pointed. A child with no such row is skipped without using any
                            // volume.
                            if (parentHiki.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(childOldRc.POrder, childOldRc.PEda, currentSlip.Code, "") + " and " + SqlHelper.IsNull("IPORDER", false), false, (bool?)null))
                            {
                                // Each child takes the smaller of its own Hiki volume and what is
                                // left. For example, with 30 left, a child of 20 takes 20 and
                                // leaves 10. The next child, of 15, then takes 10 and leaves 0,
                                // and the loop stops on the check that follows.
                                if(parentHiki.KeyVolume > restVolume)
                                {
                                    takeVolume = restVolume;
                                    restVolume = decimal.Zero;
                                }
                                else
                                {
                                    takeVolume = parentHiki.KeyVolume;
                                    restVolume -= parentHiki.KeyVolume;
                                }

                                // A child whose Hiki volume is zero or negative ends the whole
                                // loop rather than being skipped.
                                if (takeVolume <= decimal.Zero)
                                {
                                    break;
                                }
                                // The source's own Hiki rows are split only once. isFirstHiki is
                                // cleared inside that loop, so if the source has no Hiki rows the
                                // step is tried again for the next child.
                                if (isFirstHiki)
                                {
                                    if (ownHiki.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(currentSlip.POrder, currentSlip.ProcessBranch, ""), false, (bool?)null))
                                    {
                                        do
                                        {
                                            isFirstHiki = false;
                                            hikiRc = ownHiki.All;
                                            SqlHelper.GetItemRc(hikiRc.Code, hikiRc.Bumo, ref itemRc, "", true);
                                            // Each own Hiki row gives the new slip a share based
                                            // on the new slip's volume against totalVolume. For
                                            // example, with a rate of 0.4 and an own volume of
                                            // 100, the new row gets 40 before f45 rounding and the
                                            // source row keeps 60.
                                            rate = UiMessages.Waru1(newRc.KVol, totalVolume);
                                            hikiRc.KVol = ownHiki.KeyVolume * rate;
                                            hikiRc.KVol = UiMessages.f45(hikiRc.KVol, SystemSettings.PeriodVol, SystemSettings.V45);
                                            // KVol0 and the source row's original volume are both
                                            // recomputed with FuryouNasiVol from the item's Furyou
                                            // value, so that they stay consistent with the new
                                            // KVol figures.
                                            hikiRc.KVol0 = UiMessages.FuryouNasiVol(hikiRc.KVol, itemRc.Furyou);
                                            ownHiki.KeyVolume = ownHiki.KeyVolume - hikiRc.KVol;
                                            ownHiki.KeyVolumeOriginal = UiMessages.FuryouNasiVol(ownHiki.KeyVolume, itemRc.Furyou);
                                            // The copied Hiki record is moved onto the new slip's
                                            // order and branch. It gets a new HID from GetMaxID
                                            // and zero TJitu before it is inserted next to the
                                            // source rows.
                                            hikiRc.POrder = newRc.POrder;
                                            hikiRc.PEda = newRc.PEda;
                                            if (checkHiki.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(currentSlip.POrder, currentSlip.ProcessBranch, ""), false, (bool?)null))
                                            {
                                                do
                                                {
                                                    // When a row of the source order and branch matches
                                                    // this allocation's code and is issued from that same
                                                    // order and branch, the new allocation is pointed at
                                                    // the source slip and the source row takes on the new
                                                    // slip's Seiban and BEda.
                                                    if((checkHiki.Code==ownHiki.Code)&&(checkHiki.iPOrder==ownHiki.POrder)&&(checkHiki.iEda==ownHiki.ProcessBranch))
                                                    {
                                                        hikiRc.iPOrder = currentSlip.POrder;
                                                        hikiRc.iEda = currentSlip.ProcessBranch;
                                                        hikiRc.iBun = 0;
                                                        ownHiki.Seiban = newRc.Seiban;
                                                        ownHiki.BEda = newRc.BEda;
                                                    }
                                                } while (checkHiki.Next());
                                            }
                                            hikiRc.TJitu = default(decimal);
                                            hikiRc.HID = CommonLib.GetMaxID(AlneNix.AppStartup.HikiTbl);
                                            ownHiki.Insert(hikiRc, AlneNix.TDMode.New, true, false, false);
                                        } while (ownHiki.Next());
                                        // All split own Hiki rows and their new copies are posted
                                        // together after the loop.
                                        ownHiki.Post(true, false, true);
                                    }
                                }
                                // The child's Hiki row is re-pointed so that it is issued from the
                                // new slip at batch 0 instead of the source.
                                parentHiki.iPOrder = newRc.POrder;
                                parentHiki.iEda = newRc.PEda;
                                parentHiki.iBun = 0;
                                // The re-pointed row takes the Seiban and BEda of the child's own
                                // batch-0 slip. If that slip is not found, the row keeps its
                                // current values.
                                if (seibanSlip.GetSQL("select SEIBAN,BEDA from " + AlneNix.AppStartup.SlipTbl + " where PORDER=" + SqlHelper.MojiIns(parentHiki.POrder) + " and PEDA=" + UiMessages.ConvS(parentHiki.ProcessBranch, false) + " and KBAN=0", false, (bool?)null))
                                {
                                    parentHiki.Seiban = seibanSlip.Seiban;
                                    parentHiki.BEda = seibanSlip.BEda;
                                    // The count is taken before parentHiki is posted, so this
                                    // re-pointing is not included. When nothing is yet issued from
                                    // the new slip, the new slip's batch-0 row and its Hiki rows
                                    // are set to the child's Seiban and BEda.
                                    if(SqlHelper.GetInt("select count(HID) from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakeIPOrderEBStr(parentHiki.iPOrder, parentHiki.iEda, 0, ""))<=0)
                                    {
                                        SqlHelper.ExeSQL("Update " + AlneNix.AppStartup.SlipTbl + " set SEIBAN=" + SqlHelper.MojiIns(parentHiki.Seiban) + ",BEDA=" + UiMessages.ConvS(parentHiki.BEda, false) + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(parentHiki.iPOrder) + " and PEDA=" + UiMessages.ConvS(parentHiki.iEda, false) + " and KBAN=0");
                                        SqlHelper.ExeSQL("Update " + AlneNix.AppStartup.HikiTbl + " set SEIBAN=" + SqlHelper.MojiIns(parentHiki.Seiban) + ",BEDA=" + UiMessages.ConvS(parentHiki.BEda, false) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(parentHiki.iPOrder, parentHiki.iEda, ""));
                                    }
                                }
                                parentHiki.Post(true, false, true);
                            }
                        } while (childSlips.Next());
                    }
                }
                // The transaction ends only after every child has been handled. Any exception in
                // the steps above rolls back the new slip, the project rows and all Hiki changes
                // together.
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30729));
            }
            catch (System.Exception ex)
            {

                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30729), ex);
            }
        }

        /// <summary>
        /// Runs the checks in order and returns with a message at the first one that fails: no
        /// rows, a linked slip, nothing left beyond the actual quantity, then the two database
        /// checks. The split happens only when the quantity box is not empty.
        /// </summary>
        private void SplitSlipClick(System.Object sender, System.EventArgs e)
        {
            try
            {
                if ((MainData.RecordCount <= 0))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47019));
                    return;
                }
                if ((MainData.LinkSlip != 0))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47020));
                    return;
                }
                if ((MainData.KeyVolume <= MainData.ActualQuantity))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47033));
                    return;
                }
                // A batch-0 slip with a JCode cannot be split once any later batch of the same
                // order and branch has a positive JITU sum in the actuals table.
                if ((AlneNix.TextExtensions.isNotNull(MainData.JCode) && (MainData.BatchNumber == 0) && (decimal.Zero < SqlHelper.GetDcm("select sum(JITU) from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and KBAN>0"))))
                {
                    UiMessages.MsgS((AlneNix.MessageTranslator.TransMsg(54735) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(3226) + "=" + MainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(12881) + "=" + MainData.ProcessBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(31799) + "=" + MainData.BatchNumber.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + MainData.Code));
                    return;
                }
                // This check blocks the split only when DoSeiban is in fbs_SeibanSet, no Hiki row
                // is issued from this slip, and the slip has a positive HVOL.
                if ((AlneNix.TextExtensions.In(MainData.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet) && AlneNix.TextExtensions.isNull(SqlHelper.GetIntEx("select HID from " + AlneNix.AppStartup.HikiTbl + " where " + SqlHelper.MakeIPOrderEBStr(MainData.POrder, MainData.ProcessBranch, 0, "")))) && SqlHelper.ExistsSQL("select CODE from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, "") + " and HVOL>0 "))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47021) + "\r\n(" + AlneNix.MessageTranslator.TransMsg(47037) + ")");
                    return;
                }
                decimal quantity;
                // An empty quantity box ends the handler silently, without any message.
                if ((!(((AlneNix.TextExtensions.isNull(quantityTextBox.Text)))))) { 
                    quantity = UiMessages.ConvD(quantityTextBox.Text);
                    // The quantity must be positive and no larger than KeyVolume. A quantity equal
                    // to KeyVolume passes this check and is then tested against the actual
                    // quantity inside the transaction.
                    if ((quantity <= decimal.Zero))
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30722));
                        return;
                    }
                    if ((MainData.KeyVolume < quantity))
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(47022));
                        return;
                    }
                    // currentSlip becomes the shared source for SplitSlip here. When it is a
                    // batched slip and the dialog returns true, the handler stops before any
                    // database work.
                    SqlHelper.CopyDt2Dt(MainData, currentSlip, (List<string>)null, false, (Dictionary<string, string>)null, true, true);
                    if ((((currentSlip.BatchNumber > 0)) && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(39456) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39457) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39458))))
                    {
                        return;
                    }
                    hikiBuffer.Clear(null);
                    try
                    {
                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(47023), true);
                        // The remaining volume is KeyVolume minus the value Large returns for the
                        // two actual quantities, minus the split quantity. For example, with
                        // KeyVolume 100, Large giving 50 and a quantity of 60, the result is -10,
                        // so the transaction is rolled back with the available amount shown.
                        if ((currentSlip.KeyVolume-UiMessages.Large(currentSlip.ActualQuantity,currentSlip.ActualQuantityM)-quantity< decimal.Zero))
                        {
                            UiMessages.MsgS(string.Format(AlneNix.MessageTranslator.TransMsg(47034) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47035) + UiMessages.Large(currentSlip.ActualQuantity, currentSlip.ActualQuantityM).ToString(), (currentSlip.KeyVolume-UiMessages.Large(currentSlip.ActualQuantity,currentSlip.ActualQuantityM))));
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(47023));
                            return;
                        }
                        // The order and branch are locked before the source volume is reduced.
                        // SplitSlip runs only if TrySaveVolume accepts the reduced source volume.
                        SqlHelper.LockWithPOrderAll(currentSlip.POrder, currentSlip.ProcessBranch, true);
                        if (this.TrySaveVolume(currentSlip.KeyVolume - quantity))
                        {
                            // SplitSlip opens its own BeginTrans and EndTrans pair while this
                            // transaction is still open.
                            this.SplitSlip(quantity, currentSlip.HVolume - UiMessages.Small(currentSlip.HVolume, currentSlip.KeyVolume), true);
                        }
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(47023));
                        // The grid is redisplayed only after the commit. NaviPanelVisible.Switch
                        // runs whether the split was committed or rolled back.
                        Redisplay(0);
                    }
                    catch (System.Exception ex)
                    {
                        SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(47023), ex);
                    }
                    NaviPanelVisible.Switch();
                }
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.InCatch(ex, false, false);
            }
        }

        /// <summary>
        /// Pressing Enter in the bound control runs the same split as the button, passing the key
        /// event on as plain EventArgs.
        /// </summary>
        private void HandleEnterKey(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.Return))
            {
                this.SplitSlipClick(sender, ((EventArgs)(e)));
            }
        }

        /// <summary>
        /// For each selected row with no positive actual quantity, looks up the vendor unit price
        /// again. The row is updated and saved through DataKoushin only when the lookup succeeds,
        /// returns the same vendor and gives a different price.
        /// </summary>
        private void RefreshVendorPrices(System.Object sender, System.EventArgs e)
        {

            System.Collections.Generic.List<System.Int32> selected; AlneNix.TSlipRc slipRc; System.Int32 current;
            selected = ActiveDh.SelectedList(1, true, "");
            if ((((selected.Count > 0)) && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(46975) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46976) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(45686) + selected.Count.ToString())))
            {
                try
                {
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(46974), true);
                    // The grid's current index is saved because each row is visited by moving
                    // CurrentIndex. It is restored before the commit.
                    current = ActiveDh.Database.CurrentIndex;
                    foreach (System.Int32 row in selected)
                    {
                        ActiveDh.Database.CurrentIndex = row;
                        if (!(ActiveDh.Database.ActualQuantity > decimal.Zero))
                        {
                            slipRc = ((AlneNix.SlipTable)(ActiveDh.Database)).All;
                            if (SqlHelper._GetVendorVCodeTanka(ref slipRc.Code, slipRc.KBan, slipRc.Bumo, out slipRc.Price, ref slipRc.Vendor, out slipRc.CRate, slipRc.WCode, ref slipRc.VCode, ref slipRc.Hokan, slipRc.NDate, slipRc.YDate, slipRc.KVol, slipRc.Ema, out slipRc.Tax, AlneNix.TUseVCodeMode.cUseVCode, ActiveDh.Database.HachuuGaku, false, out slipRc.TID, true, 1, true) && (ActiveDh.Database.Vendor==slipRc.Vendor && ActiveDh.Database.Price!=slipRc.Price))
                            {
                                ActiveDh.Database.Price = slipRc.Price;
                                ActiveDh.Database.Tax = slipRc.Tax;
                                ActiveDh.Database.TradeId = slipRc.TID;
                                ActiveDh.DataKoushin();
                            }
                        }
                    }
                    ActiveDh.Database.CurrentIndex = current;
                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(46974));
                    // The end message reports how many rows were selected, not how many prices
                    // changed. Only DbOperationException is caught and rolled back here.
                    UiMessages.MsgEnd(selected.Count);
                }
                catch (AlneNix.DbOperationException ex)
                {

                    SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(46974), ex);
                }
            }
        }

        /// <summary>
        /// Hooks the Enter and Leave events of the two editors' first combo and edit controls to
        /// the pull-down handlers. It also makes PSUMI read-only in both grids and sets the first
        /// action item and the auto-Seiban check from settings.
        /// </summary>
        public override void Each_Shown(System.Object sender, System.EventArgs e)
        {
            if (AlneNix.TextExtensions.isNotNull(primaryEditor))
            {
                primaryEditor.EditDbCmb0.Enter += new System.EventHandler(this.ResetPullDown);
                primaryEditor.EditDbEdt0.Enter += new System.EventHandler(this.ResetPullDown);
                primaryEditor.EditDbCmb0.Leave += new System.EventHandler(this.RefreshPullDown);
                primaryEditor.EditDbEdt0.Leave += new System.EventHandler(this.RefreshPullDown);
            }
            if (AlneNix.TextExtensions.isNotNull(psumiInfoEdit))
            {
                psumiInfoEdit.EditDbCmb0.Enter += new System.EventHandler(this.ResetSubPullDown);
                psumiInfoEdit.EditDbEdt0.Enter += new System.EventHandler(this.ResetSubPullDown);
                psumiInfoEdit.EditDbCmb0.Leave += new System.EventHandler(this.RefreshSubPullDown);
                psumiInfoEdit.EditDbEdt0.Leave += new System.EventHandler(this.RefreshSubPullDown);
            }
            MainDh.SetReadOnlyAndColor("PSUMI", true);
            InfoDh.SetReadOnlyAndColor("PSUMI", true);
            dousaCombo.SelectedIndex = 0;
            btnAutoSeiban.Checked = SystemSettings.ModKoSlipSeiban;
        }

        /// <summary>
        /// On closing, a new or modified main row that still has no Code is reverted with
        /// CancelEdit, so it is not left half-entered in the table.
        /// </summary>
        private void CancelEditOnClose(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if ((((((MainDh.State == System.Data.DataRowState.Added)) || ((MainDh.State == System.Data.DataRowState.Modified))))) && AlneNix.TextExtensions.isNull(MainData.Code))
            {
                MainDh.Database.Table.Rows[MainDh.Database.CurrentIndex].CancelEdit();
            }
        }

        /// <summary>
        /// Rebuilds Hiki rows through CloseProcessor.MentHikiSai. With zero or one row selected, it
        /// checks settings and actual quantities for the current row and confirms the rebuild. With
        /// more than one row selected, it confirms once and then tests each row on its own, listing
        /// the rows that could not be rebuilt.
        /// </summary>
        private void RemakeHiki(System.Object sender, System.EventArgs e)
        {
            bool multiple;
            string failedList;
            System.String seibanNote, slipText;
            try
            {
                multiple = false;
                failedList = "";
                if ((((ActiveDh == null)) || ((AlneNix.TextExtensions.In(ActiveDh.SelectedList(0, false, "").Count, 0, 1)))))
                {
                    seibanNote = "";
                    slipText = AlneNix.MessageTranslator.TransMsg(43959) + "  " + AlneNix.MessageTranslator.TransMsg(3226) + "=" + MainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + MainData.ProcessBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(31799) + "=" + MainData.BatchNumber.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + MainData.Code;
                    // Slips whose DoSeiban is in bs_SeibanSet can be rebuilt only when
                    // CanRemakeHikiOnSeiban24 is set. In that case an extra note is added to the
                    // confirmation text.
                    if(AlneNix.TextExtensions.In(MainData.DoSeiban,AlneNix.AppGlobals.bs_SeibanSet))
                    {
                        if (!SystemSettings.CanRemakeHikiOnSeiban24)
                        {
                            UiMessages.MsgS(UiMessages.MakeSetteiMsg("",AlneNix.AppStartup.Pipeline.CanRemakeHikiOnSeiban24,false,true) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39144) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39145) + "\r\n" + slipText);
                            return;
                        }
                        seibanNote = AlneNix.MessageTranslator.TransMsg(39146) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39147) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39148);
                    }
                    if ((((MainData.LinkSlip != 0)) && !SystemSettings.CanRemakeHikiOnLinkSlip))
                    {
                        UiMessages.MsgS(UiMessages.MakeSetteiMsg("",AlneNix.AppStartup.Pipeline.CanRemakeHikiOnLinkSlip,false,true)+"\r\n"+ AlneNix.MessageTranslator.TransMsg(39149) + "\r\n" + slipText);
                        return;
                    }
                    // Any recorded actual quantity, in either field, blocks a single-row rebuild.
                    if ((((MainData.ActualQuantity + MainData.ActualQuantityM) > decimal.Zero)))
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30796) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30797) + "\r\n" + slipText);
                        return;
                    }
                    if (!(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(38164) + "\r\n" + UiMessages.AddStrAfter(seibanNote, "\r\n", false) + slipText)))
                    {
                        return;
                    }
                }
                else if (ActiveDh.SelectedList(0, false, "").Count > 1)
                {
                    if ((!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43189))))
                    {
                        return;
                    }
                    multiple = true;
                }
                if (CloseProcessor == null)
                {
                    CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
                }
                if (!(multiple))
                {
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(11691), true);
                    // For a batched slip the user is asked to rebuild from the batch-0 slip of the
                    // same order and branch instead. If that slip is missing, or the user
                    // declines, the transaction is rolled back.
                    if ((MainData.BatchNumber > 0))
                    {
                        if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43960) + "\r\n" + AlneNix.MessageTranslator.TransMsg(3226) + "=" + MainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + MainData.ProcessBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(31799) + "=" + MainData.BatchNumber.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + MainData.Code + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43961)))
                        {
                            AlneNix.SlipTable headSlip = new AlneNix.SlipTable();
                            if (headSlip.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, 0, ""), false, (bool?)null))
                            {
                                if(!CloseProcessor.MentHikiSai(headSlip, AlneNix.TMentHikiFromType.FromPInpt))
                                    SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                            }
                            else
                            {
                                UiMessages.MsgS((AlneNix.MessageTranslator.TransMsg(43962) + "\r\n" + AlneNix.MessageTranslator.TransMsg(3226) + "=" + MainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + MainData.ProcessBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(31799) + "=0, " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + MainData.Code));
                                SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                            }
                        }
                        else
                        {
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                        }
                    }
                    else
                    {
                        // A stale-data check. When the grid has a display time and no slip row of
                        // this order and branch is older than it or was written by the current
                        // user, every row was changed by someone else after display. In that case
                        // the grid is reloaded and the rebuild is rolled back.
                        if ((AlneNix.TextExtensions.isNotNull(ActiveDh) && ActiveDh.LastHyoujiTime > 0 ) && ((AlneNix.AppStartup.LedgerDb.GetInt("select count(CODE) from " + AlneNix.AppStartup.SlipTbl + " where " + AlneNix.AppStartup.LedgerDb.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and (INPUTDATE<" + ActiveDh.LastHyoujiTime.ToString() + " or INPUTUSER=" + SqlHelper.MojiIns(AlneNix.AppGlobals.MyUserID) + ")") == 0)))
                        {
                            ActiveDh.GetData();
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30022) + "\r\n" + AlneNix.MessageTranslator.TransMsg(38203));
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                        }
                        else if (!(CloseProcessor.MentHikiSai((AlneNix.SlipTable)MainData, AlneNix.TMentHikiFromType.FromPInpt)))
                        {
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                        }
                    }
                    // EndTrans is called on every single-row path, including after a rollback.
                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(11691));
                }
                else
                {
                    // Each selected row gets its own transaction, so one failing row does not undo
                    // rows that were already rebuilt.
                    System.Collections.Generic.List<System.Int32> rows; AlneNix.TItemMemoryRc itemRc;
                    rows = ActiveDh.SelectedList(1, false, "");
                    itemRc = default(AlneNix.TItemMemoryRc);
                    foreach (System.Int32 row in rows)
                    {
                        bool remade = false;
                        MainData.CurrentIndex = row;
                        SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(11691), true);
                        itemRc.Clear();
                        SqlHelper.GetItemRc(MainData.Code, "", ref itemRc, "", true);  
                        // Batched rows are never rebuilt in the multiple-row path and always
                        // appear in the failure list.
                        if (MainData.BatchNumber == 0)
                        {
                            if (!(AlneNix.TextExtensions.In(MainData.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet)) || SystemSettings.CanRemakeHikiOnSeiban24)
                            {
                                if (MainData.LinkSlip == 0 || SystemSettings.CanRemakeHikiOnLinkSlip)
                                {
                                    // Items whose ProjOnly is 1 or 3 are skipped, as are slips
                                    // that have Hiki rows with positive TJITU and PSUMI not equal
                                    // to Q.
                                    if (!(AlneNix.TextExtensions.In(itemRc.ProjOnly, 1, 3)))
                                    {
                                        if (0 >= AlneNix.AppStartup.LedgerDb.GetInt("Select count(HID) from " + AlneNix.AppStartup.HikiTbl + " where " + AlneNix.AppStartup.LedgerDb.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and TJITU>0 and " + SqlHelper.NotEqOrNull("PSUMI", SqlHelper.MojiIns("Q"))))
                                        {
                                            // Hiki rows with picked volume block the rebuild when
                                            // their DOSEIBAN is 1, 2 or 4 or DORIREKIKO is 1.
                                            // Other picked rows block it only when
                                            // CanRemakeHiki_ifPickSumi is off.
                                            if (0 >= AlneNix.AppStartup.LedgerDb.GetInt("Select count(HID) from " + AlneNix.AppStartup.HikiTbl + " where " + AlneNix.AppStartup.LedgerDb.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and PICKVOL>0 and (DOSEIBAN in(1,2,4)  or DORIREKIKO=1) and " + SqlHelper.NotEqOrNull("PSUMI", SqlHelper.MojiIns("Q"))))
                                            {
                                                if (AlneNix.AppStartup.Network.CanRemakeHiki_ifPickSumi || 0 >= AlneNix.AppStartup.LedgerDb.GetInt("Select count(HID) from " + AlneNix.AppStartup.HikiTbl + " where " + AlneNix.AppStartup.LedgerDb.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and PICKVOL>0  and " + SqlHelper.NotEqOrNull("PSUMI", SqlHelper.MojiIns("Q"))))
                                                {
                                                    // This is the same stale-data check as the
                                                    // single-row path, but here it only marks the row as
                                                    // failed, without reloading the grid.
                                                    if (!((AlneNix.TextExtensions.isNotNull(ActiveDh) && ActiveDh.LastHyoujiTime > 0 ) && ((AlneNix.AppStartup.LedgerDb.GetInt("select count(CODE) from " + AlneNix.AppStartup.SlipTbl + " where " + AlneNix.AppStartup.LedgerDb.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch, "") + " and (INPUTDATE<" + ActiveDh.LastHyoujiTime.ToString() + " or INPUTUSER=" + SqlHelper.MojiIns(AlneNix.AppGlobals.MyUserID) + ")")) == 0)))
                                                    {
                                                        remade = CloseProcessor.MentHikiSai((AlneNix.SlipTable)MainData, AlneNix.TMentHikiFromType.FromPInpt);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (!remade)
                        {
                            failedList = failedList + "\r\n" + AlneNix.MessageTranslator.TransMsg(43959) + "  " + AlneNix.MessageTranslator.TransMsg(3226) + "=" + MainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + MainData.ProcessBranch.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(31799) + "=" + MainData.BatchNumber.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + MainData.Code;
                            SqlHelper.RBTrans(AlneNix.MessageTranslator.TransMsg(11691));
                        }
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(11691));
                    }
                }
                // The end message is always shown. Rows that could not be rebuilt are appended
                // below it, so a single-row run never lists any.
                if ((!(AlneNix.TextExtensions.isNull(failedList))))
                {
                    UiMessages.MsgS((((AlneNix.AppGlobals.EndMsg + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43190) + "\r\n") + failedList)));
                }
                else
                {
                    UiMessages.MsgS(AlneNix.AppGlobals.EndMsg);
                }
            }
            catch (System.Exception ex)
            {

                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(11691), ex);
            }
        }
    }
}
