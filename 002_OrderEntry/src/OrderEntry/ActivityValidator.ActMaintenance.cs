/*
 * Books actual entries into the actual table against plan lines, and mirrors entries for a final
 * process step onto the originating step at batch 0. MentSAct is the central routine: it either
 * books one entry or spreads an entry with no plan line over the open plan lines, oldest first.
 * For each entry it locks the plan line, checks required fields, and then inserts, modifies or
 * deletes the record, with the allocation panel in between where needed. When a final-step entry
 * needs mirroring, MentSAct hands over to MentKoutMotoByLastKout, which uses MakeKoutMotoData and
 * SetKoutMotoFromLastKout to build the originating row. MentKoutMotoByLastKout then calls MentSAct
 * once for each step, passing the skip flag so the hand-over does not repeat. MentSAct reads the
 * record fields OrgRc, NewRc, AkaMotoRc, OrgActrc and PlanData, so callers swap these before each
 * call and restore them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using AlneNix;

namespace OrderEntry
{
    public partial class ActivityValidator
    {
        /// <summary>
        /// Books one actual entry, or spreads an entry with no plan line over the open plan lines,
        /// by running one pass per plan line; it reads PlanData, OrgRc, NewRc and AkaMotoRc as
        /// fields, so callers must have these loaded for the step being booked. Most exits go
        /// through CancelProc or return early; SharedState.ErrF.Return(null) runs only when the
        /// loop ends normally.
        /// </summary>
        public void MentSAct(DataRowEditor Db, TDMode DMode, bool FromDblPanelHikiMoto = false, bool SkipShowHikiMoto = false,
            bool SkipMentKoutMotoByLastKout = false, SortedList<int, string> TargetList = null, string SQL = "", string WhereOrgStr = "", string UserWhereStr = "")
        {
            bool runok = false;
            // Set only when POrder is empty, and it is what keeps the do-while loop below running
            // for more than one pass.
            bool OrderOfIkkatu = false;
            bool PriceNull = false;
            bool DTimeNull = false;
            bool TimeNull = false;
            bool CRateNull = false;
            bool RateNull = false;
            bool HimokuNull = false;
            // These are instance fields, not locals. They are reset here because the first bulk
            // pass treats zero as "not yet captured" and then loads the full entered quantities.
            ActualRemaining = 0;
            ActualZeroRemaining = 0;
            decimal TmpJitu = 0;
            decimal TmpJitu0 = 0;
            bool SyuusetuHikimotoAri = false;
            // Stays -1 for any mode other than New, NorM, MinusJitu, Modi or Del; no switch branch
            // then runs, runok stays false and the pass is cancelled.
            int tHor = -1;
            string ErrMsg = "";
            HikiTochuuAri = false; 

            // When final-step entries are mirrored to the originating step, that routine calls
            // this method again with SkipMentKoutMotoByLastKout set, which stops the recursion.
            if (SkipMentKoutMotoByLastKout == false && Options.AutoInputKouteiMoto == true && Options.KouteiType.In(1, 2)
                && MentKoutMotoByLastKout(Db, DMode) == true)
            {
                //最終工程への入力を工程元にも反映する処理で登録済み
                return;
            }

            ActTable2 WT;
            string PlanInstSQL = "";

            string SlipWhereStr = "";

            // The same instance is passed to MaeShoriSAct on every bulk pass, so anything it
            // collects builds up across plan lines.
            ActTable2 DataInfKanryo = new ActTable2();
            // An empty POrder means the entry is not tied to a plan line and must be spread over
            // the open plan lines of this item and batch number.
            if (Db.POrder.isNull())
            {
                OrderOfIkkatu = true;
                // Null flags are captured before the loop so that only the fields the user left
                // empty are filled from each plan line; values the user typed are kept across
                // every pass.
                PriceNull = Db.Table.Rows[Db.CurrentIndex]["APRICE"] is DBNull;
                DTimeNull = Db.Table.Rows[Db.CurrentIndex]["ADTIME"] is DBNull;
                TimeNull = Db.Table.Rows[Db.CurrentIndex]["ATIME"] is DBNull;
                CRateNull = Db.Table.Rows[Db.CurrentIndex]["CRATE"] is DBNull;
                RateNull = Db.Table.Rows[Db.CurrentIndex]["RATE"] is DBNull;
                HimokuNull = Db.Table.Rows[Db.CurrentIndex]["HIMOKU"] is DBNull;
                string VondHokanStr = "";
                // Vendor and storage location, when entered, narrow the plan lines to those that
                // match; either one can be empty on its own.
                if (Db.Vendor.isNotNull())
                {
                    VondHokanStr = " and VENDOR=" + Database.MojiIns(Db.Vendor);
                }
                if (Db.Hokan.isNotNull())
                {
                    VondHokanStr = VondHokanStr + " and HOKAN=" + Database.MojiIns(Db.Hokan);
                }
                // Only plan lines with open quantity (KVOL-TJITU>0) are read, ordered by due date
                // and then order and branch, which fixes the order in which quantity is allocated.
                SlipWhereStr = "select * from " + AppStartup.SlipTbl + " where CODE=" + Database.MojiIns(Db.Code) +
                    " and KBAN=" + Db.BatchNumber.ToString() + VondHokanStr + " and KVOL-TJITU>0 Order by NDATE,PORDER,PEDA";
            }

            // In bulk mode the loop repeats once per open plan line, oldest NDATE first, until the
            // remaining quantity is within Options.Gosa; otherwise it runs exactly once.
            do
            {
                if (OrderOfIkkatu == true)
                {
                    // ActualRemaining is zero only on the first pass, so the full entered
                    // quantities are captured once and then consumed across the passes.
                    if (ActualRemaining == 0)
                    {
                        ActualRemaining = Db.UnitPrice; //取得済みクリア
                        ActualZeroRemaining = Db.OriginalUnitPrice; //取得済みクリア
                    }
                    // When no open plan line is left the method returns, and any quantity not yet
                    // booked is not recorded.
                    if (PlanData.GetSQL(SlipWhereStr, false))
                    {
                        // Plan-line values are carried into the entry row before the key and
                        // supplier fields below are set explicitly from the same plan line.
                        Database.OrgDataToModiData(PlanData, Db, new List<string>() { "NOTE" }, true, true, false, TargetList);

                        // The order, branch, department, vendor and storage location come from the
                        // current plan line, so this pass books against that line and not against
                        // what the user typed.
                        Db.POrder = PlanData.POrder;
                        Db.ProcessBranch = PlanData.ProcessBranch;
                        Db.Bumo = PlanData.Bumo;
                        Db.Vendor = PlanData.Vendor;
                        Db.VCode = PlanData.VCode;
                        Db.Hokan = PlanData.Hokan;
                        // Each pass books at most the open quantity of the current plan line
                        // (KVOL-TJITU); e.g. 100 remaining against a line with 40 open books 40
                        // and leaves 60 for the next pass.
                        TmpJitu = Helper.Small(ActualRemaining, PlanData.KeyVolume - PlanData.ActualQuantity);
                        ActualRemaining -= TmpJitu;
                        // While more than the tolerance is still left, the zero-based quantity is
                        // split the same way; on the last pass it takes everything left, so
                        // rounding gaps between the two quantities end up on the final plan line.
                        if (ActualRemaining > Options.Gosa)
                        {
                            // Example with Gosa 0: 100 booked and 98 zero-based over lines with 40
                            // and 70 open; pass one books 40/40, leaving 60/58; pass two books 60
                            // and, because nothing is left, takes all 58.
                            TmpJitu0 = Helper.Small(ActualZeroRemaining, PlanData.KeyVolume - PlanData.ActualQuantity);
                            ActualZeroRemaining -= TmpJitu0;
                        }
                        else
                        {
                            TmpJitu0 = ActualZeroRemaining;
                            ActualZeroRemaining = 0;
                        }
                        Db.UnitPrice = TmpJitu;
                        Db.OriginalUnitPrice = TmpJitu0;
                        if (PriceNull == true)
                        {
                            Db.APrice = PlanData.Price;
                        }
                        if (DTimeNull == true)
                        {
                            Db.ADTime = PlanData.DTime;
                        }
                        if (TimeNull == true)
                        {
                            Db.ATime = PlanData.STime;
                        }
                        if (CRateNull == true)
                        {
                            // When the rate cannot be entered, it is looked up by the plan line's
                            // vendor and due date instead of being copied from the plan line.
                            if (Options.CanInputCRateSAct == true)
                            {
                                Db.CRate = PlanData.CRate;
                            }
                            else
                            {
                                Db.CRate = Database.GetCRate(PlanData.Vendor, PlanData.NDate);
                            }
                        }
                        if (RateNull == true)
                        {
                            Db.Rate = PlanData.Rate;
                        }
                        if (HimokuNull == true)
                        {
                            Db.Himoku = PlanData.Himoku;
                        }

                        // The amount and machine time use the zero-based quantity
                        // (OriginalUnitPrice), not the booked quantity; e.g. ADTIME 10, ATIME 2
                        // and 5 units give VMTime 20.
                        Db.KounyuuGaku = Helper.CurrVendorGF45(Db.APrice * Db.OriginalUnitPrice, Db.Vendor, Db.FDate);
                        Db.VMTime = Db.ADTime + (Db.ATime * Db.OriginalUnitPrice);
                        decimal ThisTax;
                        // The tax is worked out from the amount just calculated, so the amount
                        // must be set before this call.
                        Database.GetTaxByGaku(PlanData.Code, PlanData.BatchNumber, PlanData.Bumo, 0, Db.Vendor, PlanData.WCode, "",
                            PlanData.Hokan, PlanData.NDate, PlanData.YDate, PlanData.KeyVolume, PlanData.MovingAverage,
                            out ThisTax, TUseVCodeMode.cNoUseVCode, Db.KounyuuGaku, true);
                        Db.Tax = ThisTax;
                        // MaeShoriSAct fills OrgRc and NewRc for this pass; the checks below
                        // depend on them.
                        MaeShoriSAct(Db, DMode, out OrgRc, out NewRc, DataInfKanryo, ref PlanInstSQL, false, null, null);
                    }
                    else
                    {
                        // This exit also skips SharedState.ErrF.Return at the end of the method.
                        return;
                    }
                }

                // A negative-correction entry, or a history-tracked modification from the
                // allocation panel with negative zero-based quantity, needs the red-slip source
                // record; without it the entry cannot continue.
                if (DMode == TDMode.MinusJitu ||
                    (OrgRc.DoRirekiKo == 1 || OrgRc.DoSeiban.In(AppGlobals.fbs_SeibanSet)) &&
                    OrgRc.KBan == 0 && DMode == TDMode.Modi && FromDblPanelHikiMoto == true && OrgRc.Jitu0 < 0)
                {
                    if (AkaMotoRc.POrder.isNull())
                    {
                        // The red-slip source record must already be loaded into AkaMotoRc by the
                        // caller; MakeHAct and the red-slip paths later read it.
                        AppStartup.Err.Exit("AkaMotoRc ga null desu!!!");
                    }
                }
                else
                {
                    // Clearing it here stops a red-slip source left over from an earlier call or
                    // pass from being used for an ordinary entry.
                    AkaMotoRc.Clear();
                }

                // tHor picks the branch below: 1 for new entries, 0 for modifications, 9 for
                // deletion.
                if (DMode.In(TDMode.New, TDMode.NorM, TDMode.MinusJitu))
                {
                    tHor = 1;
                    // A new entry has no previous record, so the original record and the original
                    // actual record are emptied before the checks and the insert use them.
                    OrgRc.Clear();
                    OrgActrc.Clear();
                }
                else if (DMode == TDMode.Modi)
                {
                    tHor = 0;
                }
                else if (DMode == TDMode.Del)
                {
                    tHor = 9;
                }

                // In text read/write mode an entry may arrive without an item code; it is filled
                // from the batch 0 plan line of the same order and branch.
                if (AppGlobals.TextReadWrite && Db.Code.isNull())
                {
                    NewRc.Code = Database.GetStr("select CODE from " + AppStartup.SlipTbl + " where " +
                        Database.MakePOrderEKStr(Db.POrder, Db.ProcessBranch, 0, ""));
                    Db.Code = NewRc.Code;
                }

                // The plan line is locked unless the caller already holds a lock from the
                // allocation panel; a lock failure cancels only this pass and moves on to the next
                // plan line.
                if (FromDblPanelHikiMoto == false || Database.UnderLockWith.isNotNull() == false || Database.UnderLockWith == "NoCheck")
                {
                    // Any lock failure sends Err.Exit and CancelProc and then skips the rest of
                    // this pass.
                    if (Database.LockWithHiki(Db.Code, Db.POrder, Db.ProcessBranch) == false)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(25044));
                        runok = false;
                        AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
                        // In a do-while, continue jumps to the loop condition, so a single entry
                        // ends here and a bulk entry goes on to the next open plan line only while
                        // more than Gosa is left.
                        continue;
                    }
                }

                if (tHor == 1)
                {
                    // A new portion number is the highest existing BUN plus one, ignoring rows
                    // with AKUBU 'A'; when a requested portion is replaced, the replacement is
                    // logged.
                    int NewBun = Database.GetInt("Select Count(BUN) from " + AppStartup.SActTbl + " where " + Db.CurrentWhere());
                    // The count of existing rows under the entry's current key decides whether a
                    // new portion number is needed; with portion 0 it always is. Example: if the
                    // highest BUN of the order, branch and batch is 3, the new portion is 4.
                    if (NewBun == 1 || Db.Portion == 0)
                    {
                        NewBun = 1 + Database.GetInt("Select Max(BUN) from " + AppStartup.SActTbl + " where " +
                            "PORDER=" + Database.MojiIns(Db.POrder) + " and PEDA=" + Helper.ConvS(Db.ProcessBranch, false) +
                            " and KBAN=" + Helper.ConvS(Db.BatchNumber, false) + " and " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.MojiIns("A")));
                        if (Db.Portion > 0)
                        {
                            string msg9799 = MessageTranslator.TransMsg(518) + MessageTranslator.TransMsg(30488) +
                                MessageTranslator.TransMsg(352) + Db.POrder + MessageTranslator.TransMsg(2) + Helper.ConvS(Db.ProcessBranch, false) + MessageTranslator.TransMsg(29915) +
                                Helper.ConvS(Db.ProcessBranch, false) + MessageTranslator.TransMsg(3) + Helper.ConvS(Db.Portion, false) + MessageTranslator.TransMsg(10607) + Helper.ConvS(NewBun, false);
                            AppStartup.Log.Write(1, msg9799, true);
                        }
                        // NewRc.Bun changes only in this branch; otherwise the portion the caller
                        // set on NewRc stays as it is.
                        NewRc.Bun = NewBun;
                    }
                }

                // Required fields and date formats are checked for new entries and modifications
                // only; deletion skips the check.
                if (tHor.In(1, 8, 0))
                {
                    List<string> RequiredFields = new List<string>();
                    // With a form, the required fields come from the form's lists; without one,
                    // they are read from the field definitions, using a separate set for slip or
                    // outsourcing departments depending on the account class.
                    if (parentForm.isNotNull())
                    {
                        // The form keeps separate lists for new entries and for modifications.
                        switch (tHor)
                        {
                            case 1:
                                RequiredFields = formRequiredFieldsNew;
                                break;
                            case 8:
                            case 0:
                                RequiredFields = formRequiredFieldsModi;
                                break;
                        }
                    }
                    else
                    {
                        // The field-definition lookup takes 1 for new entries and 2 for
                        // modifications.
                        int Ndt34 = 2;
                        if (tHor.In(1))
                        {
                            Ndt34 = 1;
                        }

                        string AutoInputKubu = "AINPT";
                        // Departments whose design name is SLIP or GAIC use AINPTM for account
                        // class M and AINPTK for the others; every other department uses AINPT.
                        if (Helper.IsEqDesName(Database.GetDesName(Db.Bumo), "SLIP") || Helper.IsEqDesName(Database.GetDesName(Db.Bumo), "GAIC"))
                        {
                            if (Db.AccountClass == "M")
                            {
                                AutoInputKubu = "AINPTM";
                            }
                            else
                            {
                                AutoInputKubu = "AINPTK";
                            }
                        }
                        Helper.GetFieldRequiredOfEfld(ref RequiredFields, AutoInputKubu, Ndt34);
                    }
                    Db.ChkRequiredFldAndDateFormat(true, RequiredFields);
                }
                // Entries coming from the allocation panel were already checked there, so the
                // check is skipped; deletion needs no calculation check.
                if (FromDblPanelHikiMoto == true)
                {
                    runok = true;
                }
                else if (tHor == 1 || tHor == 8 || tHor == 0)
                {
                    //新規、修正は計算
                    runok = NewActCheck(PlanData, ref NewRc, DMode, false, ref ErrMsg);
                }
                else if (tHor == 9)
                {
                    runok = true;
                }
                switch (tHor)
                {
                    //新規
                    case 1:
                    case 8:
                        // Item data is reloaded only when the code changes, which saves a lookup
                        // on repeated entries for the same item.
                        if (Actions.UAct_ItemData.Code != NewRc.Code)
                        {
                            Actions.UAct_ItemData.FindCodeBumoH(NewRc.Code, NewRc.Bumo, true);
                        }

                        if (FromDblPanelHikiMoto == false)
                        {
                            // These allocation classes may open the allocation panel; if the user
                            // leaves allocation unfinished, the method returns before anything is
                            // saved.
                            if (Helper.Character(NewRc.AKubu).In("J", "K", "N", "I", "L", "M", "A"))
                            {
                                // The setting is taken from whichever known input form is the
                                // parent; in text mode, with no form, or with any other form it
                                // stays false.
                                bool AlwaysShowHikiPnl = false;
                                if (AppGlobals.TextReadWrite == false && parentForm.isNotNull())
                                {
                                    if (parentForm == (object)InputForm.Current)
                                    {
                                        AlwaysShowHikiPnl = InputForm.Current.AlwaysShowHikiPnl;
                                    }
                                    else if (parentForm == (object)InputMainForm.Instance)
                                    {
                                        AlwaysShowHikiPnl = InputMainForm.Instance.AlwaysShowHikiPnl;
                                    }
                                    else if (parentForm == (object)InputForm2.Instance)
                                    {
                                        AlwaysShowHikiPnl = InputForm2.Instance.AlwaysShowHikiPnl;
                                    }
                                    else if (parentForm == (object)ASingForm.Instance)
                                    {
                                        AlwaysShowHikiPnl = ASingForm.Instance.AlwaysShowHikiPnl;
                                    }
                                }
                                // For a new entry the allocation panel works from the source
                                // record's plan quantity and actual quantity (MotoRc.KVol and
                                // TJitu).
                                if (Actions.MakeHAct(Footer,
                                    NewRc, MotoRc.KVol, MotoRc.TJitu,
                                    true, IkkatuBtnClick, ref runok, ref SyuusetuHikimotoAri,
                                    OrgRc, NewRc, DMode, AkaMotoRc, AlwaysShowHikiPnl)
                                    == true)
                                {
                                    // Allocation class M never takes the early return, even when
                                    // allocation is unfinished.
                                    if (Helper.Character(NewRc.AKubu) != "M")
                                    {
                                        // In NorM mode, or when the caller sets SkipShowHikiMoto,
                                        // unfinished allocation does not stop the booking and the
                                        // code carries on.
                                        if (DMode != TDMode.NorM && SyuusetuHikimotoAri == true && SkipShowHikiMoto == false)
                                        {
                                            return;
                                        }
                                        if (AppGlobals.TextReadWrite == true)
                                        {
                                            // In text mode the unfinished-allocation state is kept
                                            // on the instance so the caller can read it after the
                                            // call.
                                            this.HikiTochuuAri = SyuusetuHikimotoAri;
                                        }
                                    }
                                }
                            }
                            if (runok == false)
                            {
                                break;
                            }
                        }

                        if (runok == false)
                        {
                            break;
                        }
                        // Writes the new record; its result decides whether the pass is cancelled
                        // below.
                        runok = NewAct(PlanData, NewRc, Db, DMode, FromDblPanelHikiMoto);

                        // Only in interactive mode and only when the caller gave a user filter,
                        // the saved row is checked against the SQL and filter, and message 46609
                        // is raised when the check returns true.
                        if (AppGlobals.TextReadWrite == false && UserWhereStr.isNotNull() &&
                            SharedState.Vocabulary.Tourokucheck_Lib(SQL, UserWhereStr, DMode, Db) == true)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(46609));
                        }
                        break;
                    // A modification deletes the old record first and then inserts the new one, so
                    // the plan's actual quantity is reversed before it is booked again.
                    case 0:
                        if (FromDblPanelHikiMoto == false)
                        {
                            if (runok == false)
                            {
                                break;
                            }

                            // WT holds the record as currently stored, which DelAct reverses
                            // before the modified record is inserted; Modi mode is passed so the
                            // deletion is handled as part of a change.
                            WT = new ActTable2();
                            WT.GetSQL(("Select * from " + AppStartup.SActTbl + " where " + Db.CurrentWhere(AppStartup.SActTbl)), false);
                            runok = DelAct(PlanData, OrgRc, WT, TDMode.Modi);
                        }

                        if (runok == false)
                        {
                            break;
                        }

                        // When called from the allocation panel, the delete and insert here are
                        // skipped and only the allocation and NewAct steps below run.
                        if (FromDblPanelHikiMoto == false)
                        {
                            if (AppStartup.Opt.Rireki)
                            {
                                if (Options.DoKigenFixedOnModi == true)
                                {
                                    // With history enabled and the option set, a modification
                                    // keeps the original record's GDate instead of the one
                                    // entered.
                                    NewRc.GDate = OrgRc.GDate;
                                }
                            }
                            // An entry already passed to accounting (Keiri 1) is marked 2 so the
                            // change is picked up again.
                            if (NewRc.Keiri == 1)
                            {
                                NewRc.Keiri = 2;
                            }
                            // The user-field list is rebuilt from the row before the insert so
                            // user fields are written with the modified record.
                            Db.MakeUserFldList(Db);
                            ((ActTable2)Db).Insert(NewRc, TDMode.Modi, true, true, false);
                            if (AppGlobals.TextReadWrite == false && UserWhereStr.isNotNull() &&
                                SharedState.Vocabulary.Tourokucheck_Lib(SQL, UserWhereStr, DMode, Db) == true)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(46609));
                            }

                            if (Actions.UAct_ItemData.Code != NewRc.Code)
                            {
                                Actions.UAct_ItemData.FindCodeBumoH(NewRc.Code, NewRc.Bumo, true);
                            }
                        }
                        
                        if (Helper.Character(NewRc.AKubu).In("J", "K", "N", "I", "L", "M", "A") &&
                            FromDblPanelHikiMoto == false)
                        {
                            bool AlwaysShowHikiPnl = false;
                            if (AppGlobals.TextReadWrite == false && parentForm.isNotNull())
                            {
                                if (parentForm == (object)InputForm.Current)
                                {
                                    AlwaysShowHikiPnl = InputForm.Current.AlwaysShowHikiPnl;
                                }
                                else if (parentForm == (object)InputMainForm.Instance)
                                {
                                    AlwaysShowHikiPnl = InputMainForm.Instance.AlwaysShowHikiPnl;
                                }
                                else if (parentForm == (object)InputForm2.Instance)
                                {
                                    AlwaysShowHikiPnl = InputForm2.Instance.AlwaysShowHikiPnl;
                                }
                                else if (parentForm == (object)ASingForm.Instance)
                                {
                                    AlwaysShowHikiPnl = ASingForm.Instance.AlwaysShowHikiPnl;
                                }
                            }
                            // Unlike the new-entry branch, a modification passes the current plan
                            // line's plan and actual quantities to the allocation panel.
                            if (Actions.MakeHAct(
                                    Footer, NewRc, PlanData.KeyVolume, PlanData.ActualQuantity,
                                    true, IkkatuBtnClick, ref runok, ref SyuusetuHikimotoAri,
                                    OrgRc, NewRc, DMode, AkaMotoRc,
                                    AlwaysShowHikiPnl)
                                == true)
                            {
                                if (Helper.Character(NewRc.AKubu) != "M")
                                {
                                    if (DMode != TDMode.NorM && SyuusetuHikimotoAri == true && SkipShowHikiMoto == false)
                                    {
                                        return;
                                    }
                                    if (AppGlobals.TextReadWrite == true)
                                    {
                                        this.HikiTochuuAri = SyuusetuHikimotoAri;
                                    }
                                }
                            }
                        }
                        if (runok == false)
                        {
                            break;
                        }
                        // Always passes Modi and false for the panel flag, also on the path that
                        // comes from the allocation panel.
                        runok = NewAct(PlanData, NewRc, Db, TDMode.Modi, false);
                        if (runok == false)
                        {
                            break;
                        }
                        break;
                    case 9:
                        // Deletion reads the stored record under the entry's current key and lets
                        // DelAct remove it and reverse its effect on the plan.
                        WT = new ActTable2();
                        WT.GetSQL(("Select * from " + AppStartup.SActTbl + " where " + Db.CurrentWhere()), false);
                        runok = DelAct(PlanData, OrgRc, WT, TDMode.Del);
                        if (runok == false)
                        {
                            runok = false;
                            break;
                        }
                        break;
                }

                // Any failure in this pass cancels it through CancelProc; the loop condition still
                // decides whether another plan line is processed.
                if (runok == false)
                {
                    // A failed pass is cancelled, but in bulk mode the quantity already taken from
                    // ActualRemaining for this pass is not given back.
                    AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
                }
            } while (OrderOfIkkatu == true && ActualRemaining > Options.Gosa);

            // Reached only after the loop ends; the early returns above skip it.
            SharedState.ErrF.Return(null);
        }

        /// <summary>
        /// 最終工程の登録・修正・削除が行われた時、工程元のデータを作成して更新し、
        /// 更新した内容を最終工程のデータにも反映する
        /// </summary>
        /// <param name="lastKoutData"></param>
        /// <param name="dMode"></param>
        public void MentKoutMoto(DataRowEditor lastKoutData, TDMode dMode)
        {
            // Mirroring applies only to the final step, meaning the highest KBAN of the order and
            // branch; batch 0 is the originating step itself.
            if (lastKoutData.BatchNumber > 0 && lastKoutData.BatchNumber == Database.GetMaxKBan(lastKoutData.POrder, lastKoutData.ProcessBranch, true))
            {
                // Starts from an empty row that the selected plan or actual values are copied
                // into.
                ActTable2 KoutMotoData = new ActTable2();
                KoutMotoData.GetNoData();
                KoutMotoData.AddRow(true);
                // A new entry builds the originating row from the batch 0 plan line; a negative
                // correction starts from the red-slip source's batch 0 record; a modification or
                // deletion starts from the batch 0 record with the same portion.
                if (dMode == TDMode.New)
                {
                    DataRowEditor PlanSelectData = new DataRowEditor();
                    if (PlanSelectData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                        Database.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, 0, ""), false))
                    {
                        // Plan columns PRICE, DTIME and STIME are copied into the actual columns
                        // APRICE, ADTIME and ATIME.
                        Database.CopyDt2Dt(PlanSelectData, KoutMotoData, null, false, new Dictionary<string, string> {
                    { "PRICE", "APRICE" }, { "DTIME", "ADTIME" }, { "STIME", "ATIME" } }, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        // NewRc is loaded from the built row because MentSAct reads the new record
                        // from this field.
                        SetMentRc(KoutMotoData, ref NewRc);
                        // This nested call does not come back here: the row is at batch 0, so
                        // MakeKoutMotoData returns null, MentKoutMotoByLastKout returns false and
                        // MentSAct books the row normally.
                        MentSAct(KoutMotoData, dMode);
                    }
                }
                else if (dMode == TDMode.MinusJitu)
                {
                    DataRowEditor SActSelectData = new DataRowEditor();
                    if (SActSelectData.GetSQL("select * from " + AppStartup.SActTbl + " where " +
                        Database.MakePOrderEKBStr(AkaMotoRc.POrder, AkaMotoRc.PEda, 0, AkaMotoRc.Bun, ""), false))
                    {
                        // For a negative correction, the red-slip source record is loaded into
                        // AkaMotoRc and the built row into NewRc before booking.
                        Database.CopyDt2Dt(SActSelectData, KoutMotoData, null, false, null, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        SetMentRc(SActSelectData, ref AkaMotoRc);
                        SetMentRc(KoutMotoData, ref NewRc);
                        MentSAct(KoutMotoData, dMode);
                    }
                }
                else
                {
                    DataRowEditor SActSelectData = new DataRowEditor();
                    if (SActSelectData.GetSQL("select * from " + AppStartup.SActTbl + " where " +
                        Database.MakePOrderEKBStr(lastKoutData.POrder, lastKoutData.ProcessBranch, 0, lastKoutData.Portion, ""), false))
                    {
                        Database.CopyDt2Dt(SActSelectData, KoutMotoData, null, false, null, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        // For a modification or deletion, the stored originating record becomes
                        // OrgRc and the built row becomes NewRc.
                        SetMentRc(SActSelectData, ref OrgRc);
                        SetMentRc(KoutMotoData, ref NewRc);
                        MentSAct(KoutMotoData, dMode);
                    }
                }
                //最終工程の方にも工程元で更新したデータをコピー
                Database.CopyDt2Dt(KoutMotoData, lastKoutData, null, false, null, true, true);
            }
        }

        /// <summary>
        /// Returns false when the entry is not for the final step, so MentSAct goes on and books it
        /// normally. Otherwise it books both the final step and the originating step and returns
        /// true, and MentSAct returns at once.
        /// </summary>
        public bool MentKoutMotoByLastKout(DataRowEditor lastKoutData, TDMode dMode, bool fromDblPnlHikimoto = false)
        {
            bool runok = false;

            //工程元の訂正前・訂正後・赤伝元の情報
            TSActRc orgKMotoRc = new TSActRc();
            TSActRc newKMotoRc = new TSActRc();
            TSActRc akaKMotoRc = new TSActRc();
            // The three record arguments come back filled for the originating step: original, new
            // and red-slip source, depending on the mode.
            DataRowEditor KoutMotoData = MakeKoutMotoData(lastKoutData, dMode, ref orgKMotoRc, ref newKMotoRc, ref akaKMotoRc);
            if (KoutMotoData == null)
            {
                return false;
            }
            // From here on the result is always true, whatever the nested bookings do, because
            // failures there are handled by their own cancel paths.
            runok = true;

            // New entries, and modifications that raise the quantity, book the final step first
            // and then the originating step; other modes handle the originating step first.
            if (dMode == TDMode.New || (dMode == TDMode.Modi && OrgRc.Jitu < NewRc.Jitu))
            {
                SlipTable lastKoutPlanSel = new SlipTable();
                SlipTable koutMotoPlanSel = new SlipTable();
                // The final step's current row values feed a calculation check against its own
                // plan line before it is booked.
                TSActRc ThisOrg = ((ActTable2)lastKoutData).All;
                string ErrMsg = "";
                lastKoutPlanSel.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, lastKoutData.BatchNumber, ""), false);
                NewActCheck(lastKoutPlanSel, ref ThisOrg, dMode, false, ref ErrMsg);
                // The fifth argument sets SkipMentKoutMotoByLastKout, so this call books directly
                // and does not come back into this method.
                MentSAct(lastKoutData, dMode, fromDblPnlHikimoto, false, true);

                // The final step's records are set aside while the originating step is booked, and
                // put back afterwards.
                TSActRc OrgRcBackup = OrgRc;
                TSActRc NewRcBackup = NewRc;
                OrgRc = orgKMotoRc;
                NewRc = newKMotoRc;

                koutMotoPlanSel.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(KoutMotoData.POrder, KoutMotoData.ProcessBranch, KoutMotoData.BatchNumber, ""), false);
                NewActCheck(koutMotoPlanSel, ref newKMotoRc, dMode, false, ref ErrMsg);
                // PlanData must point at the originating step's plan line before MentSAct, which
                // reads it as a field.
                PlanData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(KoutMotoData.POrder, KoutMotoData.ProcessBranch, KoutMotoData.BatchNumber, ""), false);
                MentSAct(KoutMotoData, dMode, fromDblPnlHikimoto, false, true);

                OrgRc = OrgRcBackup;
                NewRc = NewRcBackup;
                // PlanData is reloaded with the final step's plan line so the caller sees the same
                // plan line as before this method ran.
                PlanData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, lastKoutData.BatchNumber, ""), false);
            }
            else
            {
                // The shared Org, New and red-slip records are swapped for the originating step's
                // values and restored afterwards, because MentSAct reads them as fields.
                TSActRc OrgRcBackup = OrgRc;
                TSActRc NewRcBackup = NewRc;
                TSActRc AkaMotoBackup = AkaMotoRc;
                OrgRc = orgKMotoRc;
                NewRc = newKMotoRc;
                AkaMotoRc = akaKMotoRc;

                // In this branch the originating step is booked first and the final step second,
                // with PlanData switched to each step's plan line before its call.
                PlanData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(KoutMotoData.POrder, KoutMotoData.ProcessBranch, KoutMotoData.BatchNumber, ""), false);
                MentSAct(KoutMotoData, dMode, fromDblPnlHikimoto, false, true);

                OrgRc = OrgRcBackup;
                NewRc = NewRcBackup;
                AkaMotoRc = AkaMotoBackup;

                PlanData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, lastKoutData.BatchNumber, ""), false);
                // The skip flag is set here too, so booking the final step does not mirror it
                // again.
                MentSAct(lastKoutData, dMode, fromDblPnlHikimoto, false, true);
            }

            return runok;
        }

        /// <summary>
        /// Builds the originating-step row from a final-step entry and fills the record arguments
        /// that belong to the mode: new only for New, red-slip source and new for MinusJitu,
        /// original and new for the other modes. Returns null when the entry is not for the final
        /// step.
        /// </summary>
        public DataRowEditor MakeKoutMotoData(DataRowEditor lastKoutData, TDMode dMode,
            ref TSActRc orgKMotoRc, ref TSActRc newKMotoRc, ref TSActRc akaKMotoRc)
        {
            ActTable2 KoutMotoData = null;
            // Returns null when the entry is not for the final step, and the caller then books
            // normally.
            if (lastKoutData.BatchNumber > 0 && lastKoutData.BatchNumber == Database.GetMaxKBan(lastKoutData.POrder, lastKoutData.ProcessBranch, true))
            {
                KoutMotoData = new ActTable2();
                // The where clause 1=2 returns no rows, only the table schema; columns present
                // only on the final-step row are added so the copy loses nothing.
                KoutMotoData.GetSQL("select * from " + AppStartup.SActTbl + " where 1=2", false);
                // The table name is set so later inserts and key clauses on this row go to the
                // actual table.
                KoutMotoData.tName = AppStartup.SActTbl;
                foreach (DataColumn item in lastKoutData.Table.Columns)
                {
                    if (!KoutMotoData.Table.Columns.Contains(item.ColumnName))
                    {
                        KoutMotoData.Table.Columns.Add(item.ColumnName, item.DataType);
                    }
                }
                // Added after the extra columns, so the new row holds every column of the
                // final-step row.
                KoutMotoData.AddRow(true);
                if (dMode == TDMode.New)
                {
                    DataRowEditor PlanSelectData = new DataRowEditor();
                    if (PlanSelectData.GetSQL("select * from " + AppStartup.SlipTbl + " where " +
                        Database.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, 0, ""), false))
                    {
                        Database.CopyDt2Dt(PlanSelectData, KoutMotoData, null, false, new Dictionary<string, string> {
                        { "PRICE", "APRICE" }, { "DTIME", "ADTIME" }, { "STIME", "ATIME" } }, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        // For a new entry only the new record is filled; the original and red-slip
                        // records keep the values the caller passed in.
                        SetMentRc(KoutMotoData, ref newKMotoRc);
                    }
                }
                else if (dMode == TDMode.MinusJitu)
                {
                    DataRowEditor SActSelectData = new DataRowEditor();
                    if (SActSelectData.GetSQL("select * from " + AppStartup.SActTbl + " where " +
                        Database.MakePOrderEKBStr(AkaMotoRc.POrder, AkaMotoRc.PEda, 0, AkaMotoRc.Bun, ""), false))
                    {
                        Database.CopyDt2Dt(SActSelectData, KoutMotoData, null, false, null, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        // The red-slip source's stored originating record becomes the red-slip
                        // record for the originating step.
                        SetMentRc(SActSelectData, ref akaKMotoRc);
                        SetMentRc(KoutMotoData, ref newKMotoRc);
                    }
                }
                else
                {
                    DataRowEditor SActSelectData = new DataRowEditor();
                    if (SActSelectData.GetSQL("select * from " + AppStartup.SActTbl + " where " +
                        Database.MakePOrderEKBStr(lastKoutData.POrder, lastKoutData.ProcessBranch, 0, lastKoutData.Portion, ""), false))
                    {
                        Database.CopyDt2Dt(SActSelectData, KoutMotoData, null, false, null, true, true);
                        SetKoutMotoFromLastKout(lastKoutData, KoutMotoData, dMode);

                        // If the select finds no row, none of the records is filled, but the built
                        // row is still returned.
                        SetMentRc(SActSelectData, ref orgKMotoRc);
                        SetMentRc(KoutMotoData, ref newKMotoRc);
                    }
                }
            }
            else
            {
                return null;
            }

            return KoutMotoData;
        }

        /// <summary>
        /// 工程元に最終工程の数量や日付などの情報を入れる
        /// </summary>
        /// <param name="LastKoutData"></param>
        /// <param name="KoutMotoData"></param>
        /// <param name="dMode"></param>
        public void SetKoutMotoFromLastKout(DataRowEditor LastKoutData, DataRowEditor KoutMotoData, TDMode dMode)
        {
            if (dMode == TDMode.Modi)
            {
                // In Modi mode the originating row is recorded in OrgActrc before its quantities
                // and dates are overwritten below, so the values from before the change are kept.
                SetMentRc(KoutMotoData, ref OrgActrc);
            }
            // Portion, dates and quantities follow the final step, so both steps hold the same
            // portion and quantity for one entry.
            KoutMotoData.Portion = LastKoutData.Portion;
            KoutMotoData.FDate = LastKoutData.FDate;
            KoutMotoData.FTime = LastKoutData.FTime;
            KoutMotoData.IDate = LastKoutData.IDate;
            KoutMotoData.GDate = LastKoutData.GDate;
            KoutMotoData.UnitPrice = LastKoutData.UnitPrice;
            KoutMotoData.OriginalUnitPrice = LastKoutData.OriginalUnitPrice;
            KoutMotoData.FuryouVol = LastKoutData.FuryouVol;
            if (dMode.In(TDMode.New, TDMode.Modi, TDMode.MinusJitu))
            {
                // Runs after the quantities are copied, so it sees the final step's quantities;
                // deletion skips it.
                SetMinasiZaik(KoutMotoData, 0, false, dMode);
            }
            KoutMotoData.Hokan = LastKoutData.Hokan;
            KoutMotoData.LotName = LastKoutData.LotName;
            KoutMotoData.AccountClass = LastKoutData.AccountClass;
            KoutMotoData.AccountClass2 = LastKoutData.AccountClass2;
            // In process type 1, setup time on a new originating entry is zero while plan quantity
            // stays open; once the plan is complete, it is the sum of setup time across all steps.
            if (dMode == TDMode.New && Options.KouteiType == 1)
            {
                if (Database.ExistsSQL("select PORDER from " + AppStartup.SlipTbl + " where " +
                    Database.MakePOrderEKStr(KoutMotoData.POrder, KoutMotoData.ProcessBranch, 0, "") +
                    " and TJITU>0 and KVOL>TJITU"))
                {
                    //計画残がある場合は段取り時間を実績に入れない
                    KoutMotoData.ADTime = 0;
                }
                else
                {
                    //計画残がない場合は各工程の段取り時間を足しておく
                    KoutMotoData.ADTime = LastKoutData.ADTime + Database.GetDcm("select sum(ADTIME) from " +
                        AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(KoutMotoData.POrder) +
                        " and PEDA=" + KoutMotoData.ProcessBranch.ToString() + " and KBAN>0");
                }
                // Unlike the amount calculation in MentSAct, machine time here leaves out setup
                // time. Example: ATIME 2 and 5 units give VMTime 10.
                KoutMotoData.VMTime = KoutMotoData.ATime * KoutMotoData.OriginalUnitPrice;
            }
            else
            {
                // A negative correction stores setup time as negative so it cancels out the
                // original booking.
                if (dMode == TDMode.MinusJitu && KoutMotoData.ADTime > 0)
                {
                    // Example: setup time 3 becomes -3; setup time that is already zero or
                    // negative is left as it is.
                    KoutMotoData.ADTime *= -1;
                }
                KoutMotoData.VMTime = KoutMotoData.ATime * KoutMotoData.OriginalUnitPrice;
            }

            KoutMotoData.WMan = LastKoutData.WMan;
            List<string> KoutMotoCommonFields = new List<string>();
            bool ExistsUserField = false;
            // Field names of the actual table are collected once each, and the loop notes whether
            // the table has any user-defined fields.
            foreach (FieldDef item in AppStartup.Teigi.GetTable(AppStartup.SActTbl).Fields)
            {
                if (item.isUserField)
                {
                    ExistsUserField = true;
                }
                if (!item.isUserField && !KoutMotoCommonFields.Contains(item.Name))
                {
                    KoutMotoCommonFields.Add(item.Name);
                }
            }
            // User-defined fields are copied only when the table has any; the common fields are
            // passed as the list.
            if(ExistsUserField == true)
            {
                Database.CopyDt2Dt(LastKoutData, KoutMotoData, KoutMotoCommonFields, false, null, true, true);
            }
        }

        /// <summary>
        /// Modification always ends through Err.Exit; for deletion and negative correction in
        /// interactive mode, the message is returned to the caller instead.
        /// </summary>
        public string GetLastKoutErrMsg(TDMode dMode)
        {
            // An empty result means there is no message to show; every mode other than Modi, Del
            // and MinusJitu always returns it.
            string ret = "";
            // The mode is read once, so every branch chooses between text and interactive messages
            // in the same way.
            bool TextReadWrite = AppGlobals.TextReadWrite;
            if (dMode == TDMode.Modi)
            {
                // The message is made of a title line and a second line that differs between text
                // and interactive mode.
                string tanmmei = MessageTranslator.TransMsg(47166);
                if(TextReadWrite == true)
                {
                    AppStartup.Err.Exit(tanmmei + "\r\n" + MessageTranslator.TransMsg(47167));
                }else
                {
                    AppStartup.Err.Exit(tanmmei + "\r\n" + MessageTranslator.TransMsg(47168));
                }
            }
            else if (dMode == TDMode.Del)
            {
                string tanmmei = MessageTranslator.TransMsg(47169);
                if (TextReadWrite == true)
                {
                    AppStartup.Err.Exit(tanmmei + "\r\n" + MessageTranslator.TransMsg(47170));
                }
                else
                {
                    ret = tanmmei + "\r\n" + MessageTranslator.TransMsg(47171);
                }
            }
            else if (dMode == TDMode.MinusJitu)
            {
                string tanmmei = MessageTranslator.TransMsg(47172);
                if (TextReadWrite == true)
                {
                    AppStartup.Err.Exit(tanmmei + "\r\n" + MessageTranslator.TransMsg(47173));
                }
                else
                {
                    ret = tanmmei + "\r\n" + MessageTranslator.TransMsg(47174);
                }
            }
            return ret;

        }
    }
}
