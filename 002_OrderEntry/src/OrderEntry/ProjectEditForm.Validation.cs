/*
 * Checks and adjusts project rows edited in the form's grids. When a row is entered, OnRowEnter
 * sets read-only state and colour for each column from the row's receipt number, status and key
 * volume, then copies the row into OrgRc. The status pull-down is replaced by a list chosen from
 * the original status and later put back to the full list. EachValidatingChk checks one field at a
 * time, adding messages to ErrStr and returning false to reject. EachCheckBeforeUpdateRecord
 * checks a whole row before it is written and pools its errors. Both can force a status change to
 * 8 or 82 back to 7, and they share OrgRc, projCalculator and the master snapshot kept by
 * MentMasterMentRcForProj.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.MessageTranslator;

#endregion

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        //工程表

        void OnRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The data host is taken from the grid that raised the event, so one handler can serve
            // every grid that shares it.
            DataHouseControl dataHost = null;
            if (sender is EnhancedGrid)
            {
                dataHost = ((EnhancedGrid) sender).OwnerDh;
            }
            else
            {
                UiMessages.MsgS("sender is not EJShYu in Dh_g_RowEnter");
            }

            // Detached and deleted rows have no editable data, so they are left exactly as the
            // previous row set them.
            if (TextExtensions.In(dataHost.Database.DbState, DataRowState.Detached, DataRowState.Deleted))
            {
                return;
            }

            // A zero receipt number selects the per-column rules below. Any other value goes to
            // the else branch, which makes one row-wide call and no column-specific calls.
            if (dataHost.Database.ReceiptNumber == 0)
            {
                // Every call passes the same first three arguments; only the fourth argument and
                // the optional column name differ. In this branch the row-wide call passes false,
                // and PSTATUS is then set separately to true unless the status is also in
                // fixedStatuses.
                if (TextExtensions.In(dataHost.Database.PStatus, chainStatuses))
                {
                    dataHost.SetReadOnlyAndColor(false, false, true, false);
                    if (TextExtensions.NotIn(dataHost.Database.PStatus, fixedStatuses))
                    {
                        dataHost.SetReadOnlyAndColor(false, false, true, true, "PSTATUS");
                    }
                }
                else
                {
                    // The row-wide call comes first and passes true. The column calls after it
                    // then set individual columns to false, so their order after this line
                    // matters.
                    dataHost.SetReadOnlyAndColor(false, false, true, true);
                    // KVOL gets true only when the key volume is zero and the status is in
                    // kvolLockPStatuses. For example, a key volume of 5 gives false whatever the
                    // status is.
                    if (dataHost.Database.KeyVolume != 0 || TextExtensions.NotIn(dataHost.Database.PStatus, kvolLockPStatuses))
                    {
                        dataHost.SetReadOnlyAndColor(false, false, true, false, "KVOL");
                    }
                    else
                    {
                        dataHost.SetReadOnlyAndColor(false, false, true, true, "KVOL");
                    }

                    if (TextExtensions.In(dataHost.Database.PStatus, fixedStatuses))
                    {
                        dataHost.SetReadOnlyAndColor(false, false, true, false, "PSTATUS");
                    }

                    // KAHI is set to false only when the provisional flag is zero. Otherwise it
                    // keeps the row-wide setting.
                    if (dataHost.Database.ProvisionalFlag == 0)
                    {
                        dataHost.SetReadOnlyAndColor(false, false, true, false, "KAHI");
                    }

                    dataHost.SetReadOnlyAndColor(false, false, true, false, "BUMO");
                    dataHost.SetReadOnlyAndColor(false, false, true, false, "VENDOR");
                    dataHost.SetReadOnlyAndColor(false, false, true, false, "HOKAN");
                    dataHost.SetReadOnlyAndColor(false, false, true, false, "JCODE");
                }

                // These column settings are applied only when the form itself is not read-only.
                // They run after the status rules above, so for NAME, HIMOKU, TANI, BUNRB, BUNRM
                // and user columns they override whatever those rules set.
                if (!ThisReadOnly)
                {
                    // flag is true when the lookup on the row's code returns a value other than 2
                    // or 3. For example, 2 gives false and 0 gives true.
                    bool flag =
                        TextExtensions.NotIn(SqlHelper.GetProjOnlyWithNewCode(dataHost.Database.Code), 2, 3); //直接入力工程以外の場合更新可能
                    dataHost.SetReadOnlyAndColor(false, false, true, flag, "NAME");
                    dataHost.SetReadOnlyAndColor(false, false, true, flag, "HIMOKU");
                    dataHost.SetReadOnlyAndColor(false, false, true, flag, "TANI");

                    dataHost.SetReadOnlyAndColor(false, false, true, false, "BUNRB");
                    dataHost.SetReadOnlyAndColor(false, false, true, flag, "BUNRM");
                    // Every grid column whose field the table definition marks as a user field
                    // gets false, whatever the status rules above set for it.
                    for (int i = 0; i < dataHost.Grid.ColumnCount; i++)
                    {
                        if (AppStartup.Teigi.GetTable(AppStartup.ProjTbl)
                            .GetField(dataHost.Grid.Columns[i].DataPropertyName).isUserField)
                        {
                            dataHost.SetReadOnlyAndColor(false, false, true, false, dataHost.Grid.Columns[i].DataPropertyName);
                        }
                    }
                }

                // OrgRc holds the row as it was when entered. EachValidatingChk and
                // EachCheckBeforeUpdateRecord later compare edits against it.
                OrgRc = ((ProjectTable) dataHost.Database).All;
                // When the row has a POrder, the snapshot's KVol is replaced by the value
                // projCalculator derives from POrder and PEda, instead of the grid value.
                if (TextExtensions.isNotNull(OrgRc.POrder))
                {
                    OrgRc.KVol = projCalculator.GetSlipKVol(OrgRc.POrder, OrgRc.PEda);
                }
            }
            else
            {
                dataHost.SetReadOnlyAndColor(false, false, true, true);
            }
        }

        /// <summary>
        /// Swaps the PSTATUS pull-down list for one chosen by the row's original status, not its
        /// current value. It does nothing when there is no active host, the table has no PSTATUS
        /// field, or the original value is null.
        /// </summary>
        void UpdatePStatusPullDown(object sender, EventArgs e)
        {
            if (TextExtensions.isNull(ActiveDh) || !ActiveDh.Database.FieldExist("PSTATUS"))
            {
                return;
            }

            var orgStatus = ActiveDh.Database.OrgVal("PSTATUS", null);
            if (TextExtensions.isNull(orgStatus))
            {
                return;
            }

            // Each branch tests the original status converted to an int. Only the first branch
            // that matches sets the list. A status matched by no branch leaves the current list in
            // place, although the original value is still selected at the end.
            if (TextExtensions.In(UiMessages.ConvI(orgStatus), 1))
            {
                EditPStatus._PullDownList = TransMsg(35873);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 12))
            {
                EditPStatus._PullDownList = TransMsg(35874);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 6, 7, 8))
            {
                // For statuses 6, 7, 8, 9, 62, 72, 82 and 92 the list also depends on the row: an
                // empty POrder together with DoSeiban equal to 2 picks the first list, and any
                // other combination picks the second.
                if (TextExtensions.isNull(ActiveDh.Database.POrder) && ActiveDh.Database.DoSeiban == 2)
                {
                    EditPStatus._PullDownList = TransMsg(55512); //6,7,8交付
                }
                else
                {
                    EditPStatus._PullDownList = TransMsg(35740);
                }
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 9))
            {
                if (TextExtensions.isNull(ActiveDh.Database.POrder) && ActiveDh.Database.DoSeiban == 2)
                {
                    EditPStatus._PullDownList = TransMsg(55513); //9交付
                }
                else
                {
                    EditPStatus._PullDownList = TransMsg(35875); //9見積時
                }
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 62, 72, 82))
            {
                if (TextExtensions.isNull(ActiveDh.Database.POrder) && ActiveDh.Database.DoSeiban == 2)
                {
                    EditPStatus._PullDownList = TransMsg(55514); //62,72,82交付
                }
                else
                {
                    EditPStatus._PullDownList = TransMsg(35876); //62,72,82見積時
                }
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 92))
            {
                if (TextExtensions.isNull(ActiveDh.Database.POrder) && ActiveDh.Database.DoSeiban == 2)
                {
                    EditPStatus._PullDownList = TransMsg(55515); //92交付
                }
                else
                {
                    EditPStatus._PullDownList = TransMsg(35877); //92見積時
                }
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 10))
            {
                EditPStatus._PullDownList = TransMsg(35878);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 11))
            {
                EditPStatus._PullDownList = TransMsg(35879);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 102))
            {
                EditPStatus._PullDownList = TransMsg(35880);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), 112))
            {
                EditPStatus._PullDownList = TransMsg(35881);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), -7))
            {
                EditPStatus._PullDownList = TransMsg(35882);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), -8))
            {
                EditPStatus._PullDownList = TransMsg(35883);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), -72))
            {
                EditPStatus._PullDownList = TransMsg(35884);
            }
            else if (TextExtensions.In(UiMessages.ConvI(orgStatus), -82))
            {
                EditPStatus._PullDownList = TransMsg(35885);
            }

            // Reselecting the original status after the list swap keeps the combo showing the
            // stored value rather than an entry from the new list.
            EditPStatus.EditDbCmb0.SelectedValue = orgStatus;
        }

        /// <summary>
        /// Puts back the full status list after UpdatePStatusPullDown has narrowed it. Nothing is
        /// restored while no value is selected.
        /// </summary>
        void RestorePStatusPullDown(object sender, EventArgs e)
        {
            var selected = EditPStatus.EditDbCmb0.SelectedValue;
            if (TextExtensions.isNull(selected))
            {
                return;
            }

            // The full list comes from AppGlobals.DDListPStatus, passed through CutStr with "=" on
            // a local copy, so the global string itself is not reassigned.
            string list = AppGlobals.DDListPStatus;
            UiMessages.CutStr("=", ref list, false);
            EditPStatus._PullDownList = list;
            // The selection read before the swap is set again afterwards, so replacing the list
            // does not change the chosen status.
            EditPStatus.EditDbCmb0.SelectedValue = selected;
        }

        /// <summary>
        /// Removes the project rows for one seiban, bEda and jEda, either pruning them or deleting
        /// them all, depending on RirekiSedaiSuu.
        /// </summary>
        void DeleteProjRecords(string seiban, int bEda, int jEda)
        {
            // With a positive RirekiSedaiSuu, every matching row's RBAN is incremented first, and
            // then rows matching MakeProjStr with ">" plus that count are deleted. For example, a
            // count of 3 passes ">3". The update runs first, so the delete sees the incremented
            // values.
            if (SystemSettings.RirekiSedaiSuu > 0)
            {
                SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set RBAN=RBAN+1" + SqlHelper.SetInputDate(false) + " where " +
                          SqlHelper.MakeSeibEStr(seiban, bEda) + " and JEDA=" + jEda.ToString());
                SqlHelper.ExeSQL("delete from " + AppStartup.ProjTbl + " where " +
                          SqlHelper.MakeProjStr(seiban, bEda, jEda, ">" + SystemSettings.RirekiSedaiSuu.ToString()));
            }
            else
            {
                // With no positive count, the condition ">=0" is passed instead, removing every
                // matching row.
                SqlHelper.ExeSQL("delete from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(seiban, bEda, jEda, ">=0"));
            }
        }

        /// <summary>
        /// Keeps YDate no later than PDate and PDate no later than NDate, after one of these fields
        /// has changed. The changed field keeps its value and the others are moved to fit. Nothing
        /// happens when FName names another field or the field is unchanged.
        /// </summary>
        public void ChouseiData(DataRowEditor AllData, string FName)
        {
            //見積日と予定日と納期の調整チェック
            if (FName == "NDATE" && AllData.Changed("NDATE"))
            {
                // Example with values Y=3, P=8 and N changed to 5: P becomes 5 and Y stays 3. If N
                // is changed to 2 instead, P becomes 2, and then Y becomes 2 because 3 is now
                // later than P.
                if (AllData.NDate.CompareTo(AllData.PDate) < 0)
                {
                    AllData.PDate = AllData.NDate;
                }

                if (AllData.PDate.CompareTo(AllData.YDate) < 0)
                {
                    AllData.YDate = AllData.PDate;
                }
            }

            if (FName == "PDATE" && AllData.Changed("PDATE"))
            {
                // When PDate changes, NDate is raised and YDate is lowered to meet it. For
                // example, Y=3, N=6 and P changed to 7 gives N=7 with Y unchanged.
                if (AllData.NDate.CompareTo(AllData.PDate) < 0)
                {
                    AllData.NDate = AllData.PDate;
                }

                if (AllData.PDate.CompareTo(AllData.YDate) < 0)
                {
                    AllData.YDate = AllData.PDate;
                }
            }

            if (FName == "YDATE" && AllData.Changed("YDATE"))
            {
                // When YDate changes, both later dates are raised to it if they are earlier. For
                // example, P=4, N=5 and Y changed to 6 gives P=6 and N=6.
                if (AllData.NDate.CompareTo(AllData.YDate) < 0)
                {
                    AllData.NDate = AllData.YDate;
                }

                if (AllData.PDate.CompareTo(AllData.YDate) < 0)
                {
                    AllData.PDate = AllData.YDate;
                }
            }
        }

        /// <summary>
        /// Moves vendor, VCode, Hokan, price, DTime and STime values between the ref record and
        /// MasterChecker. Without Reset, the record is cleared and filled from MasterChecker's d
        /// fields. With Reset, each field that differs is written back to both the d field and
        /// MasterChecker.MasterRc.
        /// </summary>
        public void MentMasterMentRcForProj(ref TProjRc MasterMentRc, bool Reset = false)
        {
            if (Reset)
            {
                if (MasterChecker.dVendor != MasterMentRc.Vendor)
                {
                    MasterChecker.dVendor = MasterMentRc.Vendor;
                    MasterChecker.MasterRc.Vendor = MasterMentRc.Vendor;
                }

                if (MasterChecker.dVCode != MasterMentRc.VCode)
                {
                    MasterChecker.dVCode = MasterMentRc.VCode;
                    MasterChecker.MasterRc.VCode = MasterMentRc.VCode;
                }

                if (MasterChecker.dHokan != MasterMentRc.Hokan)
                {
                    MasterChecker.dHokan = MasterMentRc.Hokan;
                    MasterChecker.MasterRc.Hokan = MasterMentRc.Hokan;
                }

                // Price, DTime and STime are also pushed into the matching input values through
                // LegacyMenuManager.InpVal. The other three fields update MasterChecker only.
                if (MasterChecker.dPrice != MasterMentRc.Price)
                {
                    MasterChecker.dPrice = MasterMentRc.Price;
                    MasterChecker.MasterRc.Price = MasterMentRc.Price;
                    LegacyMenuManager.InpVal("PRICE", MasterMentRc.Price);
                }

                if (MasterChecker.dDTime != MasterMentRc.DTime)
                {
                    MasterChecker.dDTime = MasterMentRc.DTime;
                    MasterChecker.MasterRc.DTime = MasterMentRc.DTime;
                    LegacyMenuManager.InpVal("DTIME", MasterMentRc.DTime);
                }

                if (MasterChecker.dSTime != MasterMentRc.STime)
                {
                    MasterChecker.dSTime = MasterMentRc.STime;
                    MasterChecker.MasterRc.STime = MasterMentRc.STime;
                    LegacyMenuManager.InpVal("STIME", MasterMentRc.STime);
                }
            }
            else
            {
                MasterMentRc.Clear();
                MasterMentRc.Vendor = MasterChecker.dVendor;
                MasterMentRc.VCode = MasterChecker.dVCode;
                MasterMentRc.Hokan = MasterChecker.dHokan;
                MasterMentRc.Price = MasterChecker.dPrice;
                MasterMentRc.DTime = MasterChecker.dDTime;
                MasterMentRc.STime = MasterChecker.dSTime;
            }
        }

        /// <summary>
        /// Validates one field as it is edited. Messages are appended to ErrStr, and false rejects
        /// the value. Rows of the TeikTbl table are accepted without any check.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool flag = true;
            if (AllData.tName == AppStartup.TeikTbl)
            {
                return flag;
            }

            // keyInfo names the row by seiban and bEda, plus the JEDA branch when the table has
            // that field. Messages below append it so the user can find the row.
            var keyInfo = TransMsg(2277) + "=" + AllData.Seiban + " " + TransMsg(12880) + "=" + AllData.BEda.ToString();
            if (AllData.FieldExist("JEDA"))
            {
                keyInfo = keyInfo + " " + TransMsg(2278) + "=" + AllData.JobBranch.ToString();
            }

            // A NAME longer than SystemSettings.NameLen is rejected before any other check, in
            // either mode.
            if (FName == "NAME" && AllData.Name.Length > SystemSettings.NameLen)
            {
                ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(54613) + "\r\n" + TransMsg(54614) + "\r\n\r\n" + keyInfo + "\r\n" +
                                               TransMsg(1740) + "=" + UiMessages.ConvS(FVal));
                return false;
            }

            // With TextReadWrite set, the checks below compare the edited row against its original
            // values and only add messages, except that CODE may be looked up. The else branch
            // instead corrects values in place.
            if (AppGlobals.TextReadWrite)
            {
                string caption = "｢" + AppStartup.Teigi.GetField(AppStartup.ProjTbl, FName).Caption + "｣";
                // User fields and fields whose definition has no caption are accepted at once, so
                // none of the checks below reach them.
                if (AppStartup.Teigi.GetField(AppStartup.ProjTbl, FName).isUserField ||
                    TextExtensions.isNull(AppStartup.Teigi.GetField(AppStartup.ProjTbl, FName).Caption))
                {
                    return true;
                }

                if (FName == "NAME")
                {
                    caption = "｢" + TransMsg(1740) + "｣";
                }

                if (FName == "TANI")
                {
                    caption = "｢" + TransMsg(3128) + "｣";
                }

                if (FName == "HIMOKU")
                {
                    caption = "｢" + TransMsg(2248) + "｣";
                }

                // The CODE lookup in the head table runs only when IsLogicNasiTextRead is set. An
                // empty result adds a message, but the method does not return here.
                if (AppGlobals.IsLogicNasiTextRead && FName == "CODE" &&
                    TextExtensions.isNull(SqlHelper.GetStr("select CODE from " + AppStartup.HeadTbl + " where CODE=" +
                                            SqlHelper.MojiIns(AllData.Code))))
                {
                    ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(35155) + TransMsg(1739) + "=" + AllData.Code);
                }

                // For modified rows, the else-if chain reports only the first rule that matches.
                // For example, changing NAME on a code whose GetProjOnly result is 0 or 1 reports
                // that message, and the status-based rules are never reached.
                if (!AppGlobals.IsLogicNasiTextRead && AllData.DbState == DataRowState.Modified)
                {
                    int orgStatus = UiMessages.ConvI(AllData.OrgVal("PSTATUS", null));
                    if (TextExtensions.NotIn(FName.ToUpper(), "LINE", "DKUBU", "INPUTDATE", "INPUTUSER"))
                    {
                        if (FName == "CODE" && AllData.Changed(FName))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42170) + keyInfo);
                        }
                        else if (FName == "PORDER" && AllData.Changed(FName))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42171) + keyInfo);
                        }
                        else if (FName == "PEDA" && AllData.Changed(FName))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42184) + keyInfo);
                        }
                        else if (FName == "DOSEIBAN" && AllData.Changed(FName))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42173) + keyInfo);
                        }
                        else if (TextExtensions.In(FName, "NAME", "TANI", "HIMOKU", "BUNRM") && AllData.Changed(FName) &&
                                 TextExtensions.In(SqlHelper.GetProjOnly(AllData.Code), 0, 1))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42185) + caption + " /" + keyInfo);
                        }
                        else if (TextExtensions.In(orgStatus, CanDelSet))
                        {
                            if (FName == "PSTATUS" && AllData.Changed(FName))
                            {
                                ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(45252) + keyInfo);
                            }
                            else if (TextExtensions.NotIn(FName, "JCODE", "BUNRB", "BUNRM", "NOTE", "TANI")
                                     && AllData.Changed(FName) && TextExtensions.isNull(FVal))
                            {
                                ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42186) + caption + " /" + keyInfo);
                            }
                            else
                            {
                                ChouseiData(AllData, FName);
                            }
                        }
                        else if (TextExtensions.NotIn(FName, "NAME", "PSTATUS", "BUMO", "VENDOR", "HOKAN", "KVOL", "JCODE",
                                     "BUNRB", "BUNRM", "TANI", "HIMOKU") && AllData.Changed(FName))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(45253) + caption + " / " + keyInfo);
                        }
                        else if (TextExtensions.NotIn(FName, "JCODE", "BUNRB", "BUNRM", "NOTE", "TANI") && AllData.Changed(FName)
                                 && TextExtensions.isNull(FVal))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42186) + caption + " /" + keyInfo);
                        }
                    }
                }

                // Any text in ErrStr makes this return false, including text the caller passed in
                // before this call.
                if (TextExtensions.isNotNull(ErrStr))
                {
                    return false;
                }
            }
            else
            {
                // For new rows, an entered CODE or NAME is checked against the head table for the
                // same code with a different name. When one is found, that name replaces the row's
                // name.
                if (AllData.DbState == DataRowState.Added)
                {
                    if (FName == "CODE" || FName == "NAME")
                    {
                        string headName = "";
                        headName = SqlHelper.GetStr("select NAME from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(AllData.Code) +
                                        " and " + AppStartup.LedgerDb.NotEqOrNull("NAME", SqlHelper.MojiIns(AllData.Name)));
                        if (TextExtensions.isNotNull(headName))
                        {
                            // Only an edit to NAME shows a message and goes through InpVal. An
                            // edit to CODE sets the name through SetVal with no message.
                            if (FName == "NAME")
                            {
                                UiMessages.MsgS(TransMsg(35156));
                                LegacyMenuManager.InpVal("NAME", headName);
                            }
                            else
                            {
                                LegacyMenuManager.SetVal("NAME", headName);
                            }

                            AllData.Name = headName;
                        }
                    }
                }
                else
                {
                    // On the main record, a KVOL change while the status is 55 or 552 is refused
                    // at once, before any status handling below.
                    if (AllData == MainData && TextExtensions.In(AllData.PStatus, 55, 552) && AllData.Changed("KVOL"))
                    {
                        ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(35386));
                        return false;
                    }

                    bool savedWriteMsg = SystemSettings.WriteMsgRirekiToTbl;
                    SystemSettings.WriteMsgRirekiToTbl = true;
                    // A change to 8 or 82 on the main record is forced back to 7 with a warning
                    // when DoSeiban is in f0_SeibanSet. The next check tests the new status again,
                    // so a status already reset to 7 gets no second message.
                    if (AllData == MainData && TextExtensions.In(AllData.DoSeiban, AppGlobals.f0_SeibanSet)
                        && AllData.Changed("PSTATUS") && TextExtensions.In(AllData.PStatus, 8, 82))
                    {
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, TransMsg(42259) + "\r\n" + TransMsg(42260) + TransMsg(42261));
                        AllData.PStatus = 7;
                    }

                    if (AllData == MainData)
                    {
                        //最終工程が交付以外の状況から交付になる場合
                        if (TextExtensions.In(UiMessages.ConvI(AllData.OrgVal("PSTATUS", null)),
                                1, 12, 10, 102, 11, 112, 13, 132, 55, 552, 6, 62, 7, 72, 77, 772, -7, -72, 8, 82,
                                88, 882, -8, -82, 9, 92)
                            && TextExtensions.In(AllData.DoSeiban, 2) && TextExtensions.isNull(AllData.POrder) //交付のみ・表示番号なし
                            && AllData.Changed("PSTATUS") && TextExtensions.In(AllData.PStatus, 8, 82))
                        {
                            UiMessages.MsgSW(!AppGlobals.TextReadWrite, TransMsg(55516) + "\r\n" + TransMsg(42260) + TransMsg(51725));
                            AllData.PStatus = 7;
                        }
                    }

                    SystemSettings.WriteMsgRirekiToTbl = savedWriteMsg;
                    ChouseiData(AllData, FName);
                }

                // A JEDA value of zero on the main record is refused.
                if (AllData == MainData && TextExtensions.In(FName, "JEDA") && AllData.JobBranch == 0)
                {
                    ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(42515));
                    return false;
                }

                // Changing PRICE on the main record recalculates Tax from the full project record,
                // but only when the row has a code.
                if (AllData == MainData && TextExtensions.In(FName, "PRICE") && TextExtensions.isNotNull(AllData.Code))
                {
                    AllData.Tax = projCalculator.GetTaxForProj(((ProjectTable) AllData).All);
                }

                // The misc amount is (MPrice + MTime × the vendor section's rate) × KeyVolume. For
                // example, MPrice 100, MTime 2, rate 50 and KeyVolume 3 give (100 + 100) × 3 =
                // 600.
                if (AllData == MainData && TextExtensions.In(FName, "MPRICE", "MTIME") && TextExtensions.isNotNull(AllData.Vendor))
                {
                    TSectRc sectRc;
                    sectRc = new TSectRc();
                    SqlHelper.GetSectRc(AllData.Vendor, ref sectRc, true, true);
                    AllData.MiscAmount = (AllData.MPrice + AllData.MTime * sectRc.Rate) * AllData.KeyVolume;
                }
            }

            // Edits to the seiban record go through CheckSeib with a ReceManager created on first
            // use. SearchedRc is cleared afterwards so that lookup result is used for this check
            // only.
            if (AllData == seibanRecord)
            {
                if (seibanChecker == null)
                {
                    seibanChecker = new ReceManager(SystemSettings);
                }

                flag = projCalculator.CheckSeib(AllData, TDMode.New, FName, FVal, SearchedRc, seibanChecker, ref ErrStr,
                    ref itemMemoryRecord, ref receRecord, false, default(TSeibRc));
                SearchedRc = null;
            }
            else if (AllData == MainData && !AppGlobals.TextReadWrite)
            {
                // OrgRc is refreshed from the row's original values when there are any. Otherwise
                // it keeps the copy taken in OnRowEnter.
                if (AllData.HaveOrgRow)
                {
                    OrgRc = ((ProjectTable) AllData).AllOrg;
                }

                // NEXTEDA may not change from zero to a value, nor from a value to zero. Either
                // case is refused with the row's keys and the original value.
                if (AllData.FieldExist("NEXTEDA") && OrgRc.NextEda != AllData.NextEda)
                {
                    if (OrgRc.NextEda == 0)
                    {
                        ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(46432) + "\r\n" + TransMsg(46433) + "\r\n" +
                                                       TransMsg(2277) + "=" + OrgRc.Seiban + ", " + TransMsg(12880) +
                                                       "=" + OrgRc.BEda + ", " + TransMsg(2278) + "=" + OrgRc.JEda +
                                                       ", " + TransMsg(18208) + "=" + OrgRc.NextEda);
                        return false;
                    }
                    else if (AllData.NextEda == 0)
                    {
                        ErrStr = TextExtensions.AddLine(ErrStr, TransMsg(46434) + "\r\n" + TransMsg(46435) + "\r\n" +
                                                       TransMsg(46436) + "\r\n" + TransMsg(2277) + "=" + OrgRc.Seiban +
                                                       ", " + TransMsg(12880) + "=" + OrgRc.BEda + ", " +
                                                       TransMsg(2278) + "=" + OrgRc.JEda + ", " + TransMsg(18208) +
                                                       "=" + OrgRc.NextEda);
                        return false;
                    }
                }

                if (closer == null)
                {
                    closer = new AlneNix.SlipProcessor(SystemSettings);
                }

                // The status check runs first, and the project check runs only if it passes. The
                // master snapshot is filled before CheckProj and written back after it, so changes
                // CheckProj makes to the ref record reach MasterChecker and the inputs.
                flag = projCalculator.CheckPStatus(AllData, OrgRc, ref ErrStr);
                if (flag)
                {
                    MentMasterMentRcForProj(ref MasterMentRcForProj);
                    flag = projCalculator.CheckProj(AllData, FName, FVal, closer, ref ErrStr, ref MasterMentRcForProj);
                    MentMasterMentRcForProj(ref MasterMentRcForProj, true);
                    // Copying the accepted status into OrgRc makes the next field check on this
                    // row compare against it.
                    OrgRc.PStatus = AllData.PStatus;
                }
            }

            return flag;
        }

        /// <summary>
        /// Checks a whole row before it is written. Problems are pooled in AppStartup.Err instead
        /// of being returned, and SharedState.ErrF.Return() runs at the end. TeikTbl rows skip
        /// every check, including that final call.
        /// </summary>
        public override void EachCheckBeforeUpdateRecord(DataHouseControl Dh, bool NewRecord)
        {
            if (Dh.Database.tName == AppStartup.TeikTbl)
            {
                return;
            }

            var keyInfo = TransMsg(2277) + "=" + Dh.Database.Seiban + " " + TransMsg(12880) + "=" + Dh.Database.BEda.ToString();
            if (Dh.Database.FieldExist("JEDA"))
            {
                keyInfo = keyInfo + " " + TransMsg(2278) + "=" + Dh.Database.JobBranch.ToString();
            }

            if (Dh.Database.Name.Length > SystemSettings.NameLen)
            {
                AppStartup.Err.Pool(TransMsg(54613) + "\r\n" + TransMsg(54614) + "\r\n\r\n" + keyInfo + "\r\n" + TransMsg(1740) +
                            "=" + Dh.Database.Name);
            }

            // A new row with an empty name takes its name from its code. An error is pooled only
            // when the code gives no name either. A supplied name is instead checked against a
            // different head-table name for the same code.
            if (NewRecord)
            {
                if (TextExtensions.isNull(Dh.Database.Name))
                {
                    Dh.Database.Name = SqlHelper.GetName(Dh.Database.Code);
                    if (TextExtensions.isNull(Dh.Database.Name))
                    {
                        AppStartup.Err.Pool(TransMsg(42165) + keyInfo);
                    }
                }
                else
                {
                    if (TextExtensions.isNotNull(SqlHelper.GetStr("select NAME from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(Dh.Database.Code) + " and " +
                                  AppStartup.LedgerDb.NotEqOrNull("NAME", SqlHelper.MojiIns(Dh.Database.Name)))))
                    {
                        AppStartup.Err.Pool(TransMsg(35157) + keyInfo);
                    }
                }

                // In text mode, unless IsLogicNasiTextRead is set, a new row without a code gets
                // one made from its seiban and name. projCalculator is created first if needed.
                if (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead)
                {
                    if (TextExtensions.isNull(Dh.Database.Code))
                    {
                        if (projCalculator == null)
                        {
                            projCalculator = new AllocationManager(SystemSettings);
                        }

                        Dh.Database.Code = projCalculator.MakeNewCode(Dh.Database.Seiban, Dh.Database.Name, 1);
                    }

                    // A key volume of zero or less, or an empty Bumo, Vendor or Hokan, each pools
                    // its own error, so one row can report several problems.
                    if (Dh.Database.KeyVolume <= 0)
                    {
                        AppStartup.Err.Pool(TransMsg(42161) + keyInfo);
                    }

                    if (TextExtensions.isNullBumo(Dh.Database.Bumo))
                    {
                        AppStartup.Err.Pool(TransMsg(42162) + keyInfo);
                    }

                    if (TextExtensions.isNullBumo(Dh.Database.Vendor))
                    {
                        AppStartup.Err.Pool(TransMsg(42163) + keyInfo);
                    }

                    if (TextExtensions.isNullBumo(Dh.Database.Hokan))
                    {
                        AppStartup.Err.Pool(TransMsg(42164) + keyInfo);
                    }

                    // A missing YDate defaults to AppGlobals.Today19S, and the status of a new row
                    // read this way is always reset to 0.
                    if (TextExtensions.isNull(Dh.Database.YDate))
                    {
                        Dh.Database.YDate = AppGlobals.Today19S;
                    }

                    Dh.Database.PStatus = 0;
                }
            }
            else
            {
                // For existing rows read from text in New or Modi mode, the status is checked
                // against the original row. Errors go into a local string and are then pooled, so
                // nothing is shown here.
                if (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead
                                      && TextExtensions.In(DModeOfTextRead, TDMode.New, TDMode.Modi))
                {
                    string statusErr = "";
                    if (Dh.Database.HaveOrgRow)
                    {
                        OrgRc = ((ProjectTable) Dh.Database).AllOrg;
                    }

                    if (projCalculator == null)
                    {
                        projCalculator = new AllocationManager(SystemSettings);
                    }

                    projCalculator.CheckPStatus(Dh.Database, OrgRc, ref statusErr);
                    if (TextExtensions.isNotNull(statusErr))
                    {
                        AppStartup.Err.Pool(statusErr);
                    }
                }

                bool savedWriteMsg = SystemSettings.WriteMsgRirekiToTbl;
                SystemSettings.WriteMsgRirekiToTbl = true;
                if (Dh == MainDh && TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.f0_SeibanSet)
                                 && Dh.Database.Changed("PSTATUS") && TextExtensions.In(Dh.Database.PStatus, 8, 82))
                {
                    UiMessages.MsgSW(!AppGlobals.TextReadWrite, TransMsg(42259) + "\r\n" + TransMsg(42260) + TransMsg(42261));
                    Dh.Database.PStatus = 7;
                }

                if (Dh == MainDh)
                {
                    //最終工程が交付以外の状況から交付になる場合
                    if (TextExtensions.In(UiMessages.ConvI(Dh.Database.OrgVal("PSTATUS", null)),
                            1, 12, 10, 102, 11, 112, 13, 132, 55, 552, 6, 62, 7, 72, 77, 772, -7, -72, 8, 82, 88,
                            882, -8, -82, 9, 92)
                        && TextExtensions.In(Dh.Database.DoSeiban, 2) && TextExtensions.isNull(Dh.Database.POrder) //交付のみ・表示番号なし
                        && Dh.Database.Changed("PSTATUS") && TextExtensions.In(Dh.Database.PStatus, 8, 82))
                    {
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, TransMsg(55516) + "\r\n" + TransMsg(42260) + TransMsg(51725));
                        Dh.Database.PStatus = 7;
                    }
                }

                SystemSettings.WriteMsgRirekiToTbl = savedWriteMsg;
            }

            // ErrF.Return() is reached after every branch that is not a TeikTbl row.
            SharedState.ErrF.Return();
        }
    }
}
