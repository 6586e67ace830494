/*
 * Carries the edits made to a project row over to the data that depends on it, and also handles
 * deleting a project and shifting its dates in bulk. MentProj compares a row's original values
 * with its edited ones, and asks the user to confirm changes to quantity, code, due date,
 * department, vendor or storage. It then updates request, slip, price, time and stock data to
 * match. EachCheckAfterUpdate runs the base check and then MentItemMaster, which copies changed
 * project columns into the head and item master rows. Dh_Del_Click does its work inside one
 * transaction and fills OrgRc, which EachCheckDeleteRecord then reads to clean up related rows.
 * DateZurasi moves a job's dates through OiageDateProj and ResetProjectForCopy; projCalculator,
 * closer, itemMemoryRecord and the MasterChecker flags are shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
    /// <summary> プロジェクトフォーム </summary>
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary> プロジェクトの変更内容を関連データに反映する処理</summary>
        /// <param name="Db"></param>
        /// <param name="NewRecord"></param>
        public void MentProj(DataRowEditor Db, bool NewRecord)
        {
            // The redisplay flag is cleared first, so it is true after this call only if a
            // department, vendor or storage change is found below.
            MasterChecker.NeedSaihyoujiFlg = false;

            // New records are skipped, so for them the method changes nothing.
            if (NewRecord == false)
            {
                //手配ステータスで必要数・コード・納期が変更された場合
                if (TextExtensions.In(Db.PStatus, new int[] { 05, 52 }))
                {
                    // Stays empty unless the quantity, code or due date changed, and then the
                    // confirmation below is skipped.
                    string reasonMsg = "";
                    //手配ステータスで必要数が変更されていたら、示達再評価不能を発生させる
                    if (Db.Changed("KVOL"))
                    {
                        reasonMsg = MessageTranslator.TransMsg(3227);
                    }
                    //手配ステータスでコードか納期が変更されていたら、示達再評価不能を発生させる
                    else if (Db.Changed("CODE") || Db.Changed("NDATE"))
                    {
                        // Because this is an else-if, when KVOL and CODE both change the message
                        // uses only the quantity reason.
                        reasonMsg = MessageTranslator.TransMsg(35389);
                    }

                    if (TextExtensions.isNotNull(reasonMsg))
                    {
                        // The first argument passes !TextReadWrite to the dialog helper. The text
                        // lists the job number, job branch and code, so the user can tell which
                        // row is affected.
                        if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(35390) + reasonMsg + "\r\n" + MessageTranslator.TransMsg(35391) + "\r\n" + MessageTranslator.TransMsg(35392) +
                            "\r\n" + MessageTranslator.TransMsg(2277) + "=" + Db.Seiban + " " + MessageTranslator.TransMsg(2278) + "=" + UiMessages.ConvS(Db.JobBranch) + " " + MessageTranslator.TransMsg(1739) + "=" + Db.Code))
                        {
                            // Accepting sets ISTATUS=9 on every request row for this order number
                            // and process branch, before the edit is saved.
                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(Db.POrder) + " and PEDA=" + Db.ProcessBranch);
                        }
                        else
                        {
                            // Declining hands a cancel message to Err.CancelProc instead of
                            // updating the request rows.
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35393));
                        }
                    }
                }

                //入荷登録済みの場合は必要数を変更できない
                if (TextExtensions.In(Db.PStatus, new int[] { 55, 552 }))
                {
                    // The status sets {05, 52} and {55, 552} do not overlap, so at most one of
                    // these two quantity checks applies to a row.
                    if (Db.Changed("KVOL"))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(35386));
                    }
                }

                // Collects one line per changed field (department, vendor, storage). A field is
                // added only when its original value is non-empty, its new value passes
                // isNotNullBumo, and Changed reports a change.
                string changeMsg = "";
                // The original values come from OrgVal through ConvS. They are used both in the
                // message and for the comparisons with cProjBumo further down.
                string orgBumo = UiMessages.ConvS(Db.OrgVal("BUMO"));
                string orgVendor = UiMessages.ConvS(Db.OrgVal("VENDOR"));
                string orgHokan = UiMessages.ConvS(Db.OrgVal("HOKAN"));
                if (TextExtensions.isNotNull(orgBumo) && TextExtensions.isNotNullBumo(Db.Bumo) && Db.Changed("BUMO"))
                {
                    // For example, an original department A01 edited to B02 adds a new line
                    // reading "label  A01 → B02".
                    changeMsg += "\r\n    " + MessageTranslator.TransMsg(35394) + "  " + orgBumo + " → " + Db.Bumo;
                }
                if (TextExtensions.isNotNull(orgVendor) && TextExtensions.isNotNullBumo(Db.Vendor) && Db.Changed("VENDOR"))
                {
                    changeMsg += "\r\n    " + MessageTranslator.TransMsg(35395) + "     " + orgVendor + " → " + Db.Vendor;
                }
                if (TextExtensions.isNotNull(orgHokan) && TextExtensions.isNotNullBumo(Db.Hokan) && Db.Changed("HOKAN"))
                {
                    changeMsg += "\r\n    " + MessageTranslator.TransMsg(35396) + "  " + orgHokan + " → " + Db.Hokan;
                }
                // If none of the three fields changed, all the propagation below is skipped.
                if (TextExtensions.isNotNull(changeMsg))
                {
                    MasterChecker.NeedSaihyoujiFlg = true;//編集終了時に構成表の再表示を行う

                    //テキスト読込中でなければ確認する。
                    if (AppGlobals.TextReadWrite == false && DialogButton.Yes != UiMessages.MsgDlgManual2(MessageTranslator.TransMsg(40294) +
                        "\r\n\r\n  " + MessageTranslator.TransMsg(37163) + " :\r\n    " + SqlHelper.MakeProjMsg(Db.Name, Db.Seiban, Db.BEda, Db.JobBranch) +
                        "\r\n  " + MessageTranslator.TransMsg(40295) + " :" + changeMsg + "\r\n\r\n" + MessageTranslator.TransMsg(35398) + "\r\n" + MessageTranslator.TransMsg(46958),
                        new DialogButton[] { DialogButton.Yes, DialogButton.Cancel }, null))
                    {
                        // Reached only when text reading is off and the user picks anything other
                        // than Yes. During text reading the prompt is not shown and propagation
                        // goes on.
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35393));
                    }

                    // Repeats the test from above so that only the fields listed in the message
                    // are propagated; if the test changes, change all three pairs together.
                    if (TextExtensions.isNotNull(orgBumo) && TextExtensions.isNotNullBumo(Db.Bumo) && Db.Changed("BUMO"))
                    {
                        // VendorChangeFlg is reset here, before MentBumo runs for a department
                        // change.
                        MasterChecker.VendorChangeFlg = false;
                        // The item master is updated when the old department is cProjBumo or
                        // GetDoFukusuu returns 0 for the code. Any other result updates the
                        // order's slip.
                        if (orgBumo == AppGlobals.cProjBumo || AppStartup.LedgerDb.GetDoFukusuu(Db.Code) == 0)
                        {
                            // If MentBumo returns false, the message is passed to Err.Exit.
                            if (MasterChecker.MentBumo(Db.Code, orgBumo, Db.Bumo, "", Db) == false)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(32488));
                            }
                            // Records change times for the item entry of this code and, with a
                            // null key, for XSEIK.
                            AppStartup.ClientDb.WriteKeyChangedTime("XITEM", Db.Code);
                            AppStartup.ClientDb.WriteKeyChangedTime("XSEIK", null);
                        }
                        else if (AppStartup.LedgerDb.GetDoFukusuu(Db.Code) != 0)
                        {
                            // The project is added to projCalculator, with its three dates, only
                            // when WriteSeikProjOnly is off and the head row's PROJONLY for this
                            // code is 1 or 3.
                            if (SystemSettings.WriteSeikProjOnly == false &&
                                TextExtensions.In(SqlHelper.GetInt("Select PROJONLY from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(Db.Code)), 1, 3))
                            {
                                projCalculator.AddItem(Db, Db.YDate, Db.PDate, Db.NDate);
                            }

                            // Looks up the slip for this order and process branch, and changes it
                            // only when GetSQL returns true.
                            SlipTable slipTable = new SlipTable();
                            if (slipTable.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(Db.POrder, Db.ProcessBranch, 0, "")))
                            {
                                // The lock is taken before the slip is read into the two records
                                // and handed to MentSlip.
                                SqlHelper.LockWithHiki(Db.Code, Db.POrder, Db.ProcessBranch);//排他処理

                                // All is read once before Bumo and PSumi are assigned and once
                                // after, and MentSlip gets the two reads as the old and the new
                                // slip.
                                TSlipRc oldSlip = slipTable.All;
                                slipTable.Bumo = Db.Bumo;
                                slipTable.PSumi = "";

                                TSlipRc newSlip = slipTable.All;
                                // newSlip and the shared itemMemoryRecord are passed by ref, so
                                // MentSlip may replace either one. The other arguments are fixed
                                // flags.
                                closer.MentSlip(slipTable, null, oldSlip, ref newSlip, ref itemMemoryRecord, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, false, false);
                                // The slip row is written only after MentSlip has processed the
                                // change.
                                slipTable.Update(false, "", false, true);
                            }
                        }
                    }
                    // Vendor change: a vendor that was cProjBumo goes through MentVendor with no
                    // order. For any other old vendor, its rate rows are copied and the order and
                    // slip are updated.
                    if (TextExtensions.isNotNull(orgVendor) && TextExtensions.isNotNullBumo(Db.Vendor) && Db.Changed("VENDOR"))
                    {
                        //変更前が自社の場合
                        if (orgVendor == AppGlobals.cProjBumo)
                        {
                            // An empty order number and branch 0 are passed, so MentVendor is not
                            // tied to one order here.
                            if (MentVendor(Db.Code, orgVendor, Db.Vendor, "", 0, Db) == false)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35399));
                            }
                            // Records the item change time for this code once the vendor has been
                            // updated.
                            CommonLib.WriteValChangededTime("XITEM", Db.Code);
                        }
                        else
                        {
                            //共通設定外注取引登録の自動振替設定されている
                            if (AppStartup.Network.ChgVendorToJikaTank)
                            {
                                //テキスト読込中でないか、読込時のマスタ登録が許可されている
                                if (AppGlobals.TextReadWrite == false || (AppGlobals.TextReadWrite == true && AppStartup.Network.NoAddMasterInReading == false))
                                {
                                    //変更前取引先の時間データと単価データを変更後取引先へ複写する
                                    AppStartup.LedgerDb.ExeSQL("insert into " + AppStartup.JikaTbl + " (CODE,WCODE,VENDOR,DTIME,STIME,DTSUM,DANSUU,ADTIME,SOUTIME,SOUSUUIN,ATIME,NOTE" + AppStartup.LedgerDb.DateUserStr(false) + ") select j.CODE,j.WCODE," + AppStartup.LedgerDb.MojiIns(Db.Vendor) + ",j.DTIME,j.STIME,j.DTSUM,j.DANSUU,j.ADTIME,j.SOUTIME,j.SOUSUUIN,j.ATIME,j.NOTE" + AppStartup.LedgerDb.DateUserVal(false) + " from " + AppStartup.JikaTbl + " j where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(orgVendor) + " and not Exists(Select CODE from " + AppStartup.JikaTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(Db.Vendor) + ")");
                                    // The JikaTbl insert just before this copies the old vendor's
                                    // time rows for this code under the new vendor, and does so
                                    // only when the new vendor has none for the code. This lock is
                                    // held around the TankTbl insert, whose IDs are built from
                                    // MAX(TID).
                                    AppStartup.ClientDb.CanLockContLastID(AppStartup.TankTbl);
                                    // Each copied price row gets MAX(TID) plus its rank among the
                                    // old vendor's rows for this code. For example, with
                                    // MAX(TID)=100 and source TIDs 7, 12 and 30, the copies get
                                    // 101, 102 and 103. NOT EXISTS skips the copy when the new
                                    // vendor already has rows.
                                    AppStartup.LedgerDb.ExeSQL("insert into " + AppStartup.TankTbl + " (TID,CODE,VCODE,VENDOR,WCODE,MAKERNAME,TDATE,EDATE,TVOL,TEMA,SPRICE,PRICE,TAXRATE,TAXKUBU,SOUKINGAKU,SOUSUUIN,APRICE,HOKAN,NOTE" + AppStartup.LedgerDb.DateUserStr(false) + ") select ((select MAX(TID) from " + AppStartup.TankTbl + ")+(select count( * ) from " + AppStartup.TankTbl + " tt where t.TID>=tt.TID and tt.CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and tt.VENDOR=" + AppStartup.LedgerDb.MojiIns(orgVendor) + ")) as TEMPTID,t.CODE,t.VCODE," + AppStartup.LedgerDb.MojiIns(Db.Vendor) + ",t.WCODE,t.MAKERNAME,t.TDATE,t.EDATE,t.TVOL,t.TEMA,t.SPRICE,t.PRICE,t.TAXRATE,t.TAXKUBU,t.SOUKINGAKU,t.SOUSUUIN,t.APRICE,t.HOKAN,t.NOTE" + AppStartup.LedgerDb.DateUserVal(false) + " from " + AppStartup.TankTbl + " t where t.CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and t.VENDOR=" + AppStartup.LedgerDb.MojiIns(orgVendor) + " and not Exists(Select CODE from " + AppStartup.TankTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(Db.Code) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(Db.Vendor) + ")");
                                    // Released right after the insert, so the ID counter is locked
                                    // only while the new TIDs are being computed.
                                    AppStartup.ClientDb.UnLockContLastID(AppStartup.TankTbl);
                                }
                            }
                            // The order-level vendor update runs only when the row has an order
                            // number. The old vendor is read again through OrgVal, which gives the
                            // same value as orgVendor.
                            if (TextExtensions.isNotNull(Db.POrder))
                            {
                                if (MentVendor(Db.Code, UiMessages.ConvS(Db.OrgVal("VENDOR")), Db.Vendor, Db.POrder, Db.ProcessBranch, Db) == false)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(35399));
                                }
                            }
                            // Looks up the slip for this order and process branch, and changes it
                            // only when GetSQL finds it.
                            SlipTable vendorSlipTable = new SlipTable();
                            if (vendorSlipTable.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(Db.POrder, Db.ProcessBranch, 0, "")))
                            {
                                // closer is created here if it has not been created yet, so
                                // MentSlip has an instance to run on.
                                if (closer == null)
                                {
                                    closer = new AlneNix.SlipProcessor(SystemSettings);
                                }
                                SqlHelper.LockWithHiki(Db.Code, Db.POrder, Db.ProcessBranch);//排他処理

                                // oldSlip2.Vendor is overwritten with orgVendor, so the old record
                                // given to MentSlip holds the vendor from before the edit,
                                // whatever the slip row stores.
                                TSlipRc oldSlip2 = vendorSlipTable.All;
                                oldSlip2.Vendor = orgVendor;

                                TSlipRc newSlip2 = vendorSlipTable.All;
                                // After MentSlip, the price, tax, trade, vendor code and time
                                // values come from the project row, while CRate and Rate come from
                                // newSlip2 as MentSlip left it.
                                closer.MentSlip(vendorSlipTable, null, oldSlip2, ref newSlip2, ref itemMemoryRecord, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, false, false);
                                vendorSlipTable.Price = Db.Price;
                                vendorSlipTable.Tax = Db.Tax;
                                vendorSlipTable.CRate = newSlip2.CRate;
                                vendorSlipTable.TradeId = Db.TradeId;
                                vendorSlipTable.VCode = Db.VCode;
                                vendorSlipTable.DTime = Db.DTime;
                                vendorSlipTable.STime = Db.STime;
                                vendorSlipTable.Rate = newSlip2.Rate;
                                // Written once, after all the fields above are set.
                                vendorSlipTable.Update(false, "", false, true);
                            }
                        }

                        // Applies to statuses 04 and 42 when PSTATUS itself was not edited in this
                        // change.
                        if (TextExtensions.In(Db.PStatus, new int[] { 04, 42 }))
                        {
                            if (Db.Changed("PSTATUS") == false)
                            {
                                if (UiMessages.MsgDlgSwYesNo(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(35400) + "\r\n" + MessageTranslator.TransMsg(35401)))
                                {
                                    // Once the user agrees, the status drops to 0. The status set
                                    // checked next does not include 0, so that block is skipped
                                    // for this row.
                                    Db.PStatus = 0;
                                    SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(Db.POrder) + " and PEDA=" + UiMessages.ConvS(Db.ProcessBranch));
                                }
                            }
                        }

                        // For statuses 05, 52, 55 and 552, and with PSTATUS itself unchanged, the
                        // vendor change is allowed only from a type-0 vendor to a type-1 vendor.
                        // Any other pair reaches Err.Exit.
                        if (TextExtensions.In(Db.PStatus, new int[] { 05, 52, 55, 552 }))
                        {
                            if (Db.Changed("PSTATUS") == false)
                            {
                                //変更前取引先の区分が0で、変更後取引先の区分が1の場合
                                if (SqlHelper.GetGku(orgVendor, true) == 0 && SqlHelper.GetGku(Db.Vendor, true) == 1)
                                {
                                    // Worked case: status 52 with a vendor going from type 0 to
                                    // type 1. Accepting closes the request rows and sets the
                                    // status to 4, so the 55/552 test below is false and its
                                    // dialog is not shown.
                                    if (TextExtensions.In(Db.PStatus, new int[] { 05, 52 }))
                                    {
                                        if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(35402) + "\r\n" + MessageTranslator.TransMsg(23162) + "\r\n" + MessageTranslator.TransMsg(35403) + "\r\n" + MessageTranslator.TransMsg(35404)))
                                        {
                                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(Db.POrder) + " and PEDA=" + UiMessages.ConvS(Db.ProcessBranch));
                                            // Status 4 falls outside both status sets, so no later
                                            // block in this method picks this row up again.
                                            Db.PStatus = 4;
                                        }
                                        else
                                        {
                                            // Declining passes the message to Err.CancelProc, and
                                            // the status and request rows stay as they were.
                                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35405));
                                        }
                                    }
                                    if (TextExtensions.In(Db.PStatus, new int[] { 55, 552 }))
                                    {
                                        if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(35402) + "\r\n" + MessageTranslator.TransMsg(23162) + "\r\n" + MessageTranslator.TransMsg(35403) + "\r\n" + MessageTranslator.TransMsg(35406) + "\r\n" + MessageTranslator.TransMsg(35686)))
                                        {
                                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(Db.POrder) + " and PEDA=" + UiMessages.ConvS(Db.ProcessBranch));
                                            // Only for statuses 55 and 552: besides closing the
                                            // request rows, the slip's YDATE is set to the
                                            // project's YDate.
                                            SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set YDATE=" + SqlHelper.MojiIns(Db.YDate) + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(Db.POrder) + " and PEDA=" + UiMessages.ConvS(Db.ProcessBranch));
                                            Db.PStatus = 4;
                                        }
                                        else
                                        {
                                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35405));
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached for any vendor-type pair other than 0 → 1 while the
                                    // status is in this set.
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(35408) + "\r\n" + MessageTranslator.TransMsg(35409));
                                }
                            }
                        }
                    }
                    if (TextExtensions.isNotNull(orgHokan) && TextExtensions.isNotNullBumo(Db.Hokan) && Db.Changed("HOKAN"))
                    {
                        // Out argument required by MentHokan.
                        bool converted;
                        //変更前が自社の場合
                        if (orgHokan == AppGlobals.cProjBumo)
                        {
                            // A storage change from cProjBumo updates the item master through
                            // MentHokan, with no table name and no order.
                            if (MasterChecker.MentHokan(Db.Code, orgHokan, Db.Hokan, out converted, "", "", 0, Db) == false)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(32483));
                            }
                            CommonLib.WriteValChangededTime("XITEM", Db.Code);
                        }
                        else
                        {
                            // Stock data for the new department and storage is added whether or
                            // not the row has an order number.
                            MasterChecker.ZaikDataAdd(Db.Code, Db.Bumo, Db.Hokan, "");

                            // Because of &&, MentHokan runs only when the order number is
                            // non-empty, and Err.Exit is reached only when that call returns
                            // false.
                            if (TextExtensions.isNotNull(Db.POrder) && MasterChecker.MentHokan(Db.Code, orgHokan, Db.Hokan, out converted, "XITEM", Db.POrder, Db.ProcessBranch, Db) == false)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(32483));
                            }
                        }
                    }
                }
            }
        }

        /// <summary> プロジェクトの更新後処理</summary>
        /// <param name="Dh"></param>
        /// <param name="NewRecord"></param>
        /// <param name="Cancel"></param>
        public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            // The base check runs first, then the master update with the control's own Database as
            // the row.
            base.EachCheckAfterUpdate(Dh, NewRecord, ref Cancel);

            //プロジェクトのマスタ修正処理
            MentItemMaster(Dh, Dh.Database, NewRecord);
        }

        /// <summary>
        /// 該当の部品がマスタ登録されている場合に、プロジェクトで修正された内容をマスタに反映する。
        /// </summary>
        /// <param name="Dh"></param>
        /// <param name="Db"></param>
        /// <param name="NewRecord"></param>
        public void MentItemMaster(DataHouseControl Dh, DataRowEditor Db, bool NewRecord)
        {
            // Runs only for existing rows, only on the main control or Proj2–Proj4, and only when
            // GetProjOnlyWithNewCode returns 2 or 3 for the code.
            if (NewRecord == false && TextExtensions.In(Dh, new object[] { MainDh, Proj2Dh, Proj3Dh, Proj4Dh }) && TextExtensions.In(SqlHelper.GetProjOnlyWithNewCode(Db.Code), 2, 3))
            {
                // These two lists collect the columns to leave out when copying into the head row
                // and the item row. A column is left out when it is not defined in the target
                // table, is excluded by name, or was not changed.
                List<string> headFields = new List<string>();//ヘッドの更新から除くフィールド
                List<string> itemFields = new List<string>();//アイテムの更新から除くフィールド
                bool headChanged = false;//ヘッドの更新フラグ
                bool itemChanged = false;//アイテムの更新フラグ
                // The column lists come from the table definitions, not from the live tables.
                List<string> headDefFields = AppStartup.Teigi.GetTable(AppStartup.HeadTbl).GetFieldNameList;//ヘッドテーブルの定義フィールド取得
                List<string> itemDefFields = AppStartup.Teigi.GetTable(AppStartup.ItemTbl).GetFieldNameList;//アイテムテーブルの定義フィールド取得
                string colName = "";
                string destName = "";
                // Columns are read from every control whose main table is ProjTbl, but changes are
                // checked on Db. The Contains tests keep a column from being listed twice when
                // several controls share it.
                foreach (DataHouseControl item in DhList)
                {
                    if (item.MainTblStr == AppStartup.ProjTbl)
                    {
                        foreach (DataColumn dtCol in item.Database.Table.Columns)//各フィールドの判定
                        {
                            colName = dtCol.ColumnName;
                            destName = dtCol.ColumnName;
                            // Project TANI maps to TANI1 and BUNRM maps to BUNR. This mapping is
                            // used only for the membership test, and the copy calls below pass the
                            // matching rename maps.
                            if (TextExtensions.In(colName, "TANI"))
                            {
                                destName = "TANI1";
                            }
                            if (TextExtensions.In(colName, "BUNRM"))
                            {
                                destName = "BUNR";
                            }
                            //対象テーブルに存在し変更されたフィールドなら更新対象
                            if (headDefFields.Contains(destName) && TextExtensions.NotIn(colName, "CODE") && Db.Changed(colName))
                            {
                                // Example: NOTE has changed and HeadTbl defines NOTE, so
                                // headChanged becomes true and NOTE is copied. An unchanged KVOL
                                // goes into headFields and is not copied.
                                headChanged = true;
                            }
                            else if (headFields.Contains(colName) == false)
                            {
                                // CODE always ends up here, so the key is never overwritten.
                                headFields.Add(colName);
                            }

                            if (itemDefFields.Contains(destName) && TextExtensions.NotIn(colName, "CODE", "BUMO", "VENDOR", "HOKAN") && Db.Changed(colName))
                            {
                                // The item copy also leaves out BUMO, VENDOR and HOKAN. Their
                                // changes go through MentBumo, MentVendor and MentHokan in
                                // MentProj, and BUMO is also part of the lookup key below.
                                itemChanged = true;
                            }
                            else if (itemFields.Contains(colName) == false)
                            {
                                // A column changed only in a field the item table lacks ends up
                                // here rather than setting itemChanged.
                                itemFields.Add(colName);
                            }
                        }
                    }
                }
                // The head row is loaded by code and written only if both a change was found and
                // the row exists.
                if (headChanged)
                {
                    HeadRecordTable headTable = new HeadRecordTable();
                    if (headTable.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(Db.Code)))
                    {
                        // Copies every column not listed in headFields, renaming TANI to TANI1 on
                        // the way.
                        SqlHelper.CopyDt2Dt(Db, headTable, headFields, false, new Dictionary<string, string> { { "TANI", "TANI1" } }, true, true);
                        headTable.Post(true, false, true);
                    }
                }
                if (itemChanged)
                {
                    // The item row is found by code plus the project's current department.
                    ItemTable itemTable = new ItemTable();
                    if (itemTable.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(Db.Code) + " and BUMO=" + SqlHelper.MojiIns(Db.Bumo)))
                    {
                        // Read before the copy, because the copy may change DisplayRounding.
                        decimal oldDisplayRounding = itemTable.DisplayRounding;
                        SqlHelper.CopyDt2Dt(Db, itemTable, itemFields, false, new Dictionary<string, string> { { "BUNRM", "BUNR" } }, true, true);

                        //変更前の表示用の値と一致していた場合は、変更後の値に合わせる。
                        if (oldDisplayRounding == itemTable.Rounding)
                        {
                            // Example: the old DisplayRounding is 0.5, the copy sets it to 1 and
                            // Rounding is 0.5, so Rounding becomes 1. Had Rounding been 0.1, it
                            // would stay as it was.
                            itemTable.Rounding = itemTable.DisplayRounding;
                        }

                        // Written once, after the rounding adjustment.
                        itemTable.Post(true, false, true);
                    }
                }
            }
        }

        /// <summary> プロジェクトの確定解除</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Dh_Del_Click(object sender, EventArgs e)
        {
            // Only detail-level senders are handled. For the main control this override runs, and
            // other controls fall back to the base handler.
            if (IsDetail(sender))
            {
                if (GetDh(sender) == MainDh)
                {
                    // A row with a receipt number only shows a message and returns, before any
                    // transaction is started.
                    if (MainData.ReceiptNumber > 0)
                    {
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(42398) + "\r\n" + SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch) + " " + MessageTranslator.TransMsg(19111) + "=" + MainData.ReceiptNumber);
                        return;
                    }

                    // Status 132 is also turned away with a message before the transaction starts.
                    if (MainData.PStatus == 132)
                    {
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(46946) + "\r\n" + SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch));
                        return;
                    }

                    try
                    {
                        // Everything below runs inside one transaction. Any exception ends in
                        // RBTransErr, and EndTrans is reached only when nothing has thrown.
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(43002), true);

                        //受注の排他処理
                        SqlHelper.LockWithProjeAll(MainData.Seiban, MainData.BEda, 1, true);

                        // A status in CanDelSet deletes the row. Any other status re-evaluates the
                        // status and zeroes the quantity instead.
                        if (TextExtensions.In(MainData.PStatus, CanDelSet))
                        {
                            //最終工程の場合
                            if (MainData.NextEda == 0)
                            {
                                // A final-process row (NextEda 0) asks for confirmation and is
                                // deleted as is, without any status change.
                                if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(35163) + "\r\n" + SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch)) == false)
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                                // EachCheckDeleteRecord reads OrgRc, so it is filled before
                                // DeleteRecord is called further down.
                                OrgRc = (MainDh.Database as ProjectTable).All;//確定解除される前の情報を取得
                            }
                            //最終工程以外の場合
                            else
                            {
                                if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(10823) + "\r\n" + SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch)) == false)
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                                // Filled before PStatus and KeyVolume change, so OrgRc keeps the
                                // values from before the change.
                                OrgRc = (MainDh.Database as ProjectTable).All;//確定解除される前の情報を取得

                                // AllocationManager is created only when it is first needed.
                                if (projCalculator == null)
                                {
                                    projCalculator = new AllocationManager(SystemSettings);
                                }

                                //ステータスを再評価
                                MainData.PStatus = projCalculator.NewDelePStatus(MainData.PStatus);
                                // The quantity is zeroed and DataKoushin applies the edit before
                                // MentRBan runs.
                                MainData.KeyVolume = (decimal)0;
                                MainDh.DataKoushin();

                                projCalculator.MentRBan(MainData);
                            }
                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch);
                            // Both CanDelSet branches finish by closing the request rows and
                            // deleting the row.
                            MainDh.DeleteRecord();//データベースの更新と、画面データの削除
                        }
                        else
                        {
                            //使用不能ステータスの範囲判定
                            string statusMsg = "";
                            // Statuses 77, 772, 88 and 882 with a quantity of zero or less are
                            // refused. The message text depends on which pair the status is in,
                            // and the key fields are added to it.
                            if (TextExtensions.In(MainData.PStatus, 77, 772, 88, 882) && MainData.KeyVolume <= 0)
                            {
                                if (TextExtensions.In(MainData.PStatus, 77, 772))
                                {
                                    statusMsg = MessageTranslator.TransMsg(43003);
                                }
                                else
                                {
                                    statusMsg = MessageTranslator.TransMsg(43004);
                                }

                                AppStartup.Err.CancelProc(statusMsg + "\r\n" +
                                    MessageTranslator.TransMsg(2277) + "=" + MainData.Seiban + ", " +
                                    MessageTranslator.TransMsg(12880) + "=" + MainData.BEda + ", " +
                                    MessageTranslator.TransMsg(2278) + "=" + MainData.JobBranch + ", " +
                                    MessageTranslator.TransMsg(1739) + "=" + MainData.Code);
                            }

                            // When DelStatusDisp is non-empty, its text is formatted into a
                            // different confirmation message.
                            string confirmMsg = MessageTranslator.TransMsg(47190);
                            if (TextExtensions.isNotNull(DelStatusDisp))
                            {
                                confirmMsg = string.Format(MessageTranslator.TransMsg(47199), DelStatusDisp);
                            }
                            if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, confirmMsg + "\r\n" + SqlHelper.MakeProjMsg(MainData.Name, MainData.Seiban, MainData.BEda, MainData.JobBranch)) == false)
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                            }

                            if (projCalculator == null)
                            {
                                projCalculator = new AllocationManager(SystemSettings);
                            }

                            //ステータスを再評価
                            MainData.PStatus = projCalculator.NewDelePStatus(MainData.PStatus);
                            // The quantity is zeroed and the change applied before any override of
                            // the status.
                            MainData.KeyVolume = (decimal)0;
                            MainDh.DataKoushin();
                            // When DelStatusDisp is set, DelStatusValue replaces the status
                            // computed by NewDelePStatus, and DataKoushin runs again to apply it.
                            if (TextExtensions.isNotNull(DelStatusDisp))
                            {
                                MainData.PStatus = DelStatusValue;
                                MainDh.DataKoushin();
                            }

                            // In this branch OrgRc is read after the status and quantity updates,
                            // whereas the branches above read it before.
                            MainDh.MeisaiHyouji();
                            OrgRc = (MainDh.Database as ProjectTable).All;//確定解除される前の情報を取得

                            // This branch closes the request rows but does not delete the project
                            // row.
                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch);
                        }
                        // Commits only after every branch above has finished.
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(43002));

                    }
                    catch (Exception ex)
                    {
                        // Any exception raised inside the try block rolls back the transaction
                        // here.
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(43002), ex);
                    }
                }
                else
                {
                    base.Dh_Del_Click(sender, e);
                }
            }
        }

        /// <summary> プロジェクト確定解除のプロジェクトのデータ削除前チェック</summary>
        /// <param name="Dh"></param>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // Only the main control's deletes are handled. OrgRc must already hold the row from
            // before the release.
            if (Dh == MainDh)
            {
                // A row with RBan above 0 needs none of the cleanup below.
                if (OrgRc.RBan > 0)
                {
                    return;
                }

                //ナビ明細に表示中のプロジェクトならクリアする
                if (ProjNaviDh.Database.Seiban == Dh.Database.Seiban && ProjNaviDh.Database.BEda == Dh.Database.BEda && ProjNaviDh.Database.JobBranch == Dh.Database.JobBranch)
                {
                    // Clears the navigation detail when it shows the job number, branch and job
                    // branch being deleted.
                    ClearPnlNaviMeisai();
                }

                //最終工程の場合
                if (OrgRc.NextEda == 0)
                {
                    // True when the HVOL read from SeibTbl for this job is greater than zero.
                    bool hasHVol = SqlHelper.GetDcm("select HVOL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(OrgRc.Seiban, OrgRc.BEda)) > (decimal)0;

                    if (hasHVol)
                    {
                        // Asks before removing the related planning data. Declining passes the
                        // message to Err.CancelProc.
                        if (UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(46440) + "\r\n" + MessageTranslator.TransMsg(46441) + "\r\n" + SqlHelper.MakeProjMsg(SqlHelper.GetName(OrgRc.Code), OrgRc.Seiban, OrgRc.BEda, OrgRc.JEda)) == false)
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                        }

                        if (projCalculator == null)
                        {
                            projCalculator = new AllocationManager(SystemSettings);
                        }

                        //将来需要と計画受を削除
                        projCalculator.KaijoReceFromSeib(OrgRc.Seiban, OrgRc.BEda, false);
                    }

                    //他に最終工程が残っていない場合は関連データを削除する。
                    if (0 >= SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(OrgRc.Seiban, OrgRc.BEda) + " and " + AppStartup.LedgerDb.NotEqOrNull("JEDA", OrgRc.JEda.ToString()) + " and RBAN=0 and NEXTEDA=0"))
                    {
                        // Reached when the count finds no other final-process row with RBAN 0 for
                        // the job. The job's remaining rows whose NEXTEDA or RBAN pass NotEqOrNull
                        // against 0 are deleted, and then its SeibTbl row.
                        SqlHelper.ExeSQL("delete from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(OrgRc.Seiban, OrgRc.BEda) + " and (" + AppStartup.LedgerDb.NotEqOrNull("NEXTEDA", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("RBAN", "0") + ")");
                        // The job-level row is deleted after its project rows.
                        SqlHelper.ExeSQL("delete from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(OrgRc.Seiban, OrgRc.BEda));
                    }
                }
                //最終工程以外の場合
                else
                {
                    //子の次工程番号を書き換える。
                    SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set NEXTEDA=" + OrgRc.NextEda.ToString() + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjNextStr(OrgRc.Seiban, OrgRc.BEda, OrgRc.JEda));
                }
            }
        }

        /// <summary> プロジェクト削除後に画面を再表示する</summary>
        /// <param name="DelDb"></param>
        /// <param name="Cancel"></param>
        public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            // Redisplays with argument 0 after the delete and leaves Cancel untouched.
            Redisplay(0);
        }

        /// <summary> 日付をずらす処理本体</summary>
        /// <param name="OldDate">元の日付</param>
        /// <param name="oi">ずらす日数</param>
        /// <param name="cn">カレンダー番号</param>
        /// <param name="DateFlg">入荷日なら1、納期日なら0</param>
        /// <returns></returns>
        public string OiageDateProj(string OldDate, decimal oi, int cn, int DateFlg)
        {
            // OiageDate moves the date by oi days on calendar cn, and CheckPastDate then processes
            // the result.
            string newDate = UiMessages.OiageDate(OldDate, oi, cn);
            return UiMessages.CheckPastDate(newDate);
        }

        //プロジェクトの日付の一括ずらし
        public void DateZurasi(string dSeiban, string dBEda, int sa, decimal dRate, int dKahi)
        {
            // Rows are edited in this table object and written together after the loop.
            ProjectTable projTable = new ProjectTable();
            int cn;
            int? maxibn;
            string CmtIraiColumn;
            string CmtIraiVal;
            // Overwritten for each row before use, in the YDate calculation.
            decimal dKaku = 0;

            //指定受注の検索
            if (projTable.GetSQLw("select p.SEIBAN,p.BEDA,p.JEDA,p.RBAN,p.NEXTEDA,p.YDATE,p.PDATE,p.NDATE,p.BUMO,p.PSTATUS,p.PORDER,p.PEDA,p.CODE,p.VENDOR,p.KVOL,p.KAHI,p.NOTE,p.INPUTDATE,p.INPUTUSER from " + AppStartup.ProjTbl + " p where " + SqlHelper.MakeSeibEStr(dSeiban, UiMessages.ConvI(dBEda), "p.") + " and p.PSTATUS in (0,2,1,12,4,42,5,52,50,502,59,592) and p.RBAN=0 order by p.BUMO"))
            {
                // Starts at the first row returned and moves on with Next until it returns false.
                // The query covers only the listed statuses with RBAN 0, ordered by department.
                do
                {
                    // Example: with FukushaMaxJEda = 3, job branches 3 and 5 are processed and job
                    // branch 2 is left unchanged.
                    if (FukushaMaxJEda <= projTable.JobBranch)
                    {
                        // Resets the row first: the quantity is scaled, the flag set, and the
                        // order number and status cleared, before the dates are recalculated.
                        ResetProjectForCopy(ref projTable, dRate, dKahi);
                        // The calendar number comes from the row's department, so rows in
                        // different departments may move over different working days.
                        cn = SqlHelper.GetCaleNo(projTable.Bumo);
                        // sa is negated, so sa = 5 passes -5 days for both PDate and NDate.
                        projTable.PDate = OiageDateProj(projTable.PDate, (decimal)(-sa), cn, 1);
                        projTable.NDate = OiageDateProj(projTable.NDate, (decimal)(-sa), cn, 0);
                        dKaku = SqlHelper.GetDcm("select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(projTable.Code) + " and BUMO=" + SqlHelper.MojiIns(projTable.Bumo));
                        // YDate is derived from the shifted PDate and NDate, the vendor's slip
                        // pattern and the item's DKAKU for this code and department.
                        projTable.YDate = UiMessages.CalcYDate(projTable.PDate, projTable.NDate, SqlHelper.GetDenpPattern(projTable.Vendor), dKaku, cn);
                        if (TextExtensions.In(projTable.PStatus, new int[] { 05, 52 }))
                        {
                            SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where PORDER=" + SqlHelper.MojiIns(projTable.POrder) + " and PEDA=" + projTable.ProcessBranch);
                            maxibn = SqlHelper.GetMaxIBan1(projTable.POrder, projTable.ProcessBranch);
                            CmtIraiColumn = "PORDER,PEDA,IBAN,CODE,NAME,VENDOR,ISTATUS,ZENTEI,KVOL,TANI,NDATE,SEIBAN,BEDA,NOTE";
                            CmtIraiVal = SqlHelper.MojiIns(projTable.POrder) + "," + projTable.ProcessBranch + "," + maxibn + "," + SqlHelper.MojiIns(projTable.Code) + "," + SqlHelper.MojiIns(projTable.Name) + "," + SqlHelper.MojiIns(projTable.Vendor) + ",8,0," + UiMessages.ConvS(projTable.KeyVolume) + "," + SqlHelper.MojiIns(projTable.Tani) + "," + SqlHelper.MojiIns(projTable.NDate) + "," + SqlHelper.MojiIns(dSeiban) + "," + projTable.BEda + "," + SqlHelper.MojiIns(projTable.Note);
                            SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.IraiTbl + " (" + CmtIraiColumn + ") values(" + CmtIraiVal + ")", true);
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(23714) + MessageTranslator.TransMsg(2277) + "=" + dSeiban + MessageTranslator.TransMsg(35539) + "=" + projTable.JobBranch + MessageTranslator.TransMsg(11007) + "=" + projTable.Code, true);
                        }
                    }
                }
                while (projTable.Next());
                // Post is called once after the loop, not once per row.
                projTable.Post(true, false, true);
            }
            // Free is called whether or not the query returned rows.
            projTable.Free();
        }

        /// <summary>
        /// Sets a row up as a fresh copy. Example: KeyVolume 10 with rate 1.5 becomes 15, the order
        /// number becomes empty, the process branch becomes 0 and the status becomes 0.
        /// </summary>
        private void ResetProjectForCopy(ref ProjectTable table, decimal rate, int kahi)
        {
            //数にレートを掛ける。
            table.KeyVolume = table.KeyVolume * rate;

            // The given value is stored as is, with no check.
            table.ProvisionalFlag = kahi;

            table.POrder = "";
            table.ProcessBranch = 0;

            table.PStatus = 0;
        }
    }
}
