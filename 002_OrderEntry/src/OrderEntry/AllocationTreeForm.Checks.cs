/*
 * Validates and saves edits to SEIBAN rows on an allocation form, and runs two batch operations
 * over the filtered rows. Field validation either refreshes the manufacture detail view after a
 * SEIBAN entry or hands the check to hikiateEngine.CheckSeib. The update hooks take snapshots of
 * the original and edited rows in OrgSeibRc and NewSeibRc. They pool errors for disallowed
 * changes, prompt the user, lock rows and pass the changes on through hikiateEngine.
 * RunSeibanTenkai and DeleteSeibanRecords walk LogicMainData one row at a time, each row in its
 * own transaction that locks, runs CheckInputDateNotStale and then acts. Three filter buttons feed
 * MakeFilter, and their checked state is saved and restored around the base button handling.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class AllocationTreeForm : DataEntryForm
    {
        /// <summary>
        /// The manufacture branch always returns true; only the main-data branch can return false,
        /// through CheckSeib. SearchedRc is cleared on every exit, so a looked-up record affects
        /// only the one validation that follows the lookup.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool isValid = true;
            // Reference comparisons decide which data set the field belongs to. Edits in any other
            // data set skip both branches and return true.
            if (ManufactureDataHandler != null && AllData == ManufactureDataHandler.Database)
            {
                if (FName == "SEIBAN")
                {
                    // A looked-up ManufactureOrderRow is copied into the ledger first, so the
                    // customer lookup and the detail refresh below see its values.
                    if (SearchedRc != null && SearchedRc is ManufactureOrderRow)
                    {
                        ((ManufactureOrderLedger)ManufactureDataHandler.Database).SetAll((ManufactureOrderRow)SearchedRc, false);
                    }
                    // The customer name is fetched only when a Cust code is present; otherwise
                    // CustName is left as it was.
                    if (TextExtensions.isNotNull(ManufactureDataHandler.Database.Cust))
                    {
                        ManufactureDataHandler.Database.CustName = SqlHelper.GetCustName(ManufactureDataHandler.Database.Cust);
                    }
                    // MakeFilter reads currentSeiban to restrict MainDh to this SEIBAN, so it must
                    // be set before GetSiboriData re-queries.
                    currentSeiban = AllData.Seiban;
                    ManufactureDataHandler.MeisaiHyouji();
                    MainDh.GetSiboriData();
                }
            }
            else if (AllData == MainData)
            {
                // The checker is created lazily on first use and then reused on later calls.
                if (seibanChecker == null) seibanChecker = new ReceManager(SystemSettings);
                isValid = hikiateEngine.CheckSeib(AllData, GetDMode(), FName, FVal, SearchedRc, seibanChecker, ref ErrStr, ref itemMemory, ref seibanReceipt, true, new TSeibRc());
            }
            SearchedRc = null;
            return isValid;
        }

        /// <summary>
        /// Runs before the row is written. OrgSeibRc holds the original row, or a cleared record
        /// for a new row, and NewSeibRc holds the edited row. Rule checks pool errors through
        /// Err.Pool, then the rows are locked and checked for staleness, and dependent data is
        /// maintained. ErrF.Return at the end hands back whatever was pooled.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            if (Dh.Database.HaveOrgRow)
            {
                OrgSeibRc = ((SeibanTable)Dh.Database).AllOrg;
            }
            else
            {
                OrgSeibRc.Clear();
            }
            NewSeibRc = ((SeibanTable)Dh.Database).All;
            // The comparison record takes the new FDate, so a row that differs only in FDate gives
            // changed == false.
            TSeibRc orgCompare = OrgSeibRc.All;
            orgCompare.FDate = NewSeibRc.FDate;
            bool changed = !NewSeibRc.Equals(orgCompare);
            // A row that already has an FDate may not change in any other field.
            if (TextExtensions.isNotNull(Dh.Database.FDate) & changed) AppStartup.Err.Pool(MessageTranslator.TransMsg(38054));
            // This runs only when duplicate SEIBAN entry is off and the SEIBAN already exists. A
            // new row with an existing SEIBAN is rejected. So is an edit that keeps the SEIBAN but
            // moves to another BEda, for example S1/BEda 1 edited to S1/BEda 2.
            if (!SystemSettings.CanInputSameSeiban && SqlHelper.GetInt("Select Count(*) from " + AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(NewSeibRc.Seiban)) > 0)
            {
                TSeibRc orgRecord;
                orgRecord = new TSeibRc();
                if (Dh.Database.HaveOrgRow)
                {
                    orgRecord = ((SeibanTable)Dh.Database).AllOrg;
                }
                else
                {
                    orgRecord.Clear();
                }
                if (TextExtensions.isNull(orgRecord.Seiban) || (orgRecord.Seiban == Dh.Database.Seiban && orgRecord.BEda != Dh.Database.BEda)) AppStartup.Err.Pool(MessageTranslator.TransMsg(34921));
            }
            // Rejected HLevel moves are 1 to 0 or 5, 0 or 5 to 1, 1 to 6, and 6 to 1. A row that
            // stays at HLevel 3 may not change KVol.
            if (TextExtensions.In(OrgSeibRc.HLevel, 1) && TextExtensions.In(NewSeibRc.HLevel, 0, 5)) AppStartup.Err.Pool(MessageTranslator.TransMsg(34922));
            if (TextExtensions.In(OrgSeibRc.HLevel, 0, 5) && TextExtensions.In(NewSeibRc.HLevel, 1)) AppStartup.Err.Pool(MessageTranslator.TransMsg(35189));
            if (TextExtensions.In(OrgSeibRc.HLevel, 1) && TextExtensions.In(NewSeibRc.HLevel, 6)) AppStartup.Err.Pool(MessageTranslator.TransMsg(46065));
            if (TextExtensions.In(OrgSeibRc.HLevel, 6) && TextExtensions.In(NewSeibRc.HLevel, 1)) AppStartup.Err.Pool(MessageTranslator.TransMsg(46066));
            if (TextExtensions.In(OrgSeibRc.HLevel, 3) && TextExtensions.In(NewSeibRc.HLevel, 3) && OrgSeibRc.KVol != NewSeibRc.KVol) AppStartup.Err.Pool(MessageTranslator.TransMsg(43444));
            // Finds the earliest NDATE among receipt rows linked to this SEIBAN/BEda. The next
            // line compares it with NDate as a string.
            string minReceDate = SqlHelper.GetStr("select min(re.NDATE) from " + AppStartup.LnkSTbl + " s," + AppStartup.ReceTbl + " re where " + SqlHelper.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda, "s") + " and s.SORDER = re.SORDER and s.SEDA = re.SEDA ");
            // The error is pooled only when HVol > 0, a linked receipt date sorts before NDate,
            // and HikiateAfterNDateRece is off.
            if (NewSeibRc.HVol > 0 && TextExtensions.isNotNull(minReceDate) && 0 > string.Compare(minReceDate, NewSeibRc.NDate) && !SystemSettings.HikiateAfterNDateRece) AppStartup.Err.Pool(MessageTranslator.TransMsg(42179));
            // A Naiji change at HLevel 1 or 3 needs confirmation. When the new Naiji is 1 the
            // alternate message pair is shown; any other value gets the default pair. Rows with
            // DoSeiban 1 skip the prompt entirely.
            if (OrgSeibRc.Naiji != NewSeibRc.Naiji && TextExtensions.In(NewSeibRc.HLevel, 1, 3))
            {
                string question = MessageTranslator.TransMsg(43518);
                string detail = MessageTranslator.TransMsg(35782);
                if (TextExtensions.In(NewSeibRc.Naiji, 1))
                {
                    question = MessageTranslator.TransMsg(35783);
                    detail = MessageTranslator.TransMsg(35784);
                }
                if (TextExtensions.NotIn(NewSeibRc.DoSeiban, 1))
                {
                    // If the user confirms, ResetPsumiToSlipHiki runs in its own transaction after
                    // the SEIBAN is locked. A failure is rolled back through RBTransErr.
                    if (UiMessages.MsgDlg(question + "\r\n" + detail))
                    {
                        try
                        {
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(39603), true);
                            SqlHelper.LockWithSeibAll(NewSeibRc.Seiban, NewSeibRc.BEda, true);
                            // The two calls differ only in which of the last two arguments carries
                            // "N". The choice depends on whether the new Naiji is 0.
                            if (TextExtensions.In(NewSeibRc.Naiji, 0))
                            {
                                hikiateEngine.ResetPsumiToSlipHiki(NewSeibRc.Seiban, NewSeibRc.BEda.ToString(), "N", "");
                            }
                            else
                            {
                                hikiateEngine.ResetPsumiToSlipHiki(NewSeibRc.Seiban, NewSeibRc.BEda.ToString(), "", "N");
                            }
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(39603));
                        }
                        catch (Exception ex)
                        {
                            SqlHelper.RBTransErr(MessageTranslator.TransMsg(39603), ex);
                        }
                    }
                    else
                    {
                        // If the user declines, Naiji is put back to its original value in both
                        // the row and the NAIJI combo box, so the save goes ahead unchanged on
                        // that field.
                        Dh.Database.InternalNote = OrgSeibRc.Naiji;
                        MainDh.FindEditDb("NAIJI", true).EditDbCmb0.SelectedValue = OrgSeibRc.Naiji;
                    }
                }
            }
            // The new snapshot keeps the original InputDate.
            NewSeibRc.InputDate = OrgSeibRc.InputDate;
            // Both the current key and the original key (when there is one) are locked before the
            // original's INPUTDATE is compared with the loaded value.
            SqlHelper.LockWithSeibAll(MainData.Seiban, MainData.BEda, false);
            if (TextExtensions.isNotNull(OrgSeibRc.Seiban))
            {
                SqlHelper.LockWithSeibAll(OrgSeibRc.Seiban, OrgSeibRc.BEda, false);
                CheckInputDateNotStale(OrgSeibRc.Seiban, OrgSeibRc.BEda, MainData.InputDate);
            }
            // CheckNewSeib runs only after the locks and the staleness check above.
            hikiateEngine.CheckNewSeib((SeibanTable)Dh.Database, false);

            // Dependent rows are maintained only when the row stays at HLevel 1 and something
            // other than FDate changed. ChangeSeib also runs when the key itself moved, that is
            // when SEIBAN or BEda differs.
            if (TextExtensions.In(OrgSeibRc.HLevel, 1) && TextExtensions.In(NewSeibRc.HLevel, 1) && changed)
            {
                string message = "";
                hikiateEngine.MentSeibAllSeib(Dh.Database, OrgSeibRc, NewSeibRc, ref message, false);
                if (OrgSeibRc.Seiban != NewSeibRc.Seiban || OrgSeibRc.BEda != NewSeibRc.BEda)
                {
                    hikiateEngine.ChangeSeib(OrgSeibRc.Seiban, OrgSeibRc.BEda, NewSeibRc.Seiban, NewSeibRc.BEda, 1);
                }
            }
            // For ProjOnly 0 or 2, any change to KVol or NDate is passed to MentSeibSeik.
            if (TextExtensions.In(itemMemory.ProjOnly, 0, 2))
            {
                if (OrgSeibRc.KVol != NewSeibRc.KVol || OrgSeibRc.NDate != NewSeibRc.NDate)
                {
                    hikiateEngine.MentSeibSeik(OrgSeibRc, NewSeibRc);
                }
            }
            // The button and skip flags are reset only while the form is shown.
            if (thisShown)
            {
                SetBtnAndSkipFlg(false);
            }

            SharedState.ErrF.Return(null);
        }

        /// <summary>
        /// Runs after a successful write, and only for HLevel 1 rows. The snapshots are taken again
        /// here because this hook runs apart from EachCheckUpdateRecord. With the SCM option on, a
        /// change to KVol or NDate is passed to a lazily created hostChecker.
        /// </summary>
        public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            if (Dh.Database.HLevel != 1)
            {
                return;
            }
            if (Dh.Database.HaveOrgRow)
            {
                OrgSeibRc = ((SeibanTable)Dh.Database).AllOrg;
            }
            else
            {
                OrgSeibRc.Clear();
            }
            NewSeibRc = ((SeibanTable)Dh.Database).All;
            if (AppStartup.Opt.SCM)
            {
                if (OrgSeibRc.KVol != NewSeibRc.KVol || OrgSeibRc.NDate != NewSeibRc.NDate)
                {
                    if (hostChecker == null) hostChecker = new OrderDataExchange(TMailServerInfo.Host, SystemSettings);
                    hostChecker.CheckHost(NewSeibRc.Seiban, NewSeibRc.BEda);
                }
            }
        }

        /// <summary>
        /// Only MainDh deletions do extra work here: lock, check staleness, then DeleteSeib in
        /// NokosuJitu mode. Every data house then returns its pooled errors.
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                SqlHelper.LockWithSeibAll(MainData.Seiban, MainData.BEda, true);
                CheckInputDateNotStale(MainData.Seiban, MainData.BEda, MainData.InputDate);
                hikiateEngine.DeleteSeib((SeibanTable)MainData, AllocationManager.TSeibShoriMode.NokosuJitu, true);
            }

            SharedState.ErrF.Return(null);
        }

        /// <summary>
        /// Put on MainDh goes through the form-level register path. Other data houses use the base
        /// handler.
        /// </summary>
        public override void Dh_Put_Click(object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Put_Click(sender, e);
                return;
            }
            On_BtnTouroku_Click(sender, e);
        }

        /// <summary>
        /// A row with errors offers a cancel and stops without saving. Otherwise the flags are set,
        /// the grid is copied into MainDh, and the row is put. The flags are reset and the panel
        /// closed only on Succeed; after any other result the flags stay set.
        /// </summary>
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }
            if (!Validate()) return;
            SetBtnAndSkipFlg(true);
            GridToDh(MainDh);
            MainDh.On_nvPut_Click(sender, e);
            if (MainDh.result == AppGlobals.KoushinResult.Succeed)
            {
                SetBtnAndSkipFlg(false);
                CloseDPnl();
            }
        }

        /// <summary>
        /// Cancel on MainDh goes through the form-level cancel. Other data houses use the base
        /// handler.
        /// </summary>
        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Cancel_Click(sender, e);
                return;
            }
            On_BtnCancel_Click(sender, e);
        }

        /// <summary>
        /// Besides cancelling the active row and resetting the flags, this clears MasterChecker.
        /// </summary>
        public override void On_BtnCancel_Click(object sender, EventArgs e)
        {
            ActiveDh.On_nvCancel_Click(sender, e);
            SetBtnAndSkipFlg(false);
            MasterChecker.Clear();
        }

        /// <summary>
        /// For MainDh the filter has three parts joined by BetweenAnd: the SEIBAN restriction when
        /// currentSeiban is set, at most one filter-button condition (checked in the order
        /// unsettled, settled, unallocated), and the base filter. For example, currentSeiban "A1"
        /// with settled checked gives Betumei + "SEIBAN=" + MojiIns("A1"), joined with "HLEVEL=1
        /// and FDATE is null" and the base filter.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                string filter = "";
                if (TextExtensions.isNotNull(currentSeiban))
                {
                    filter = Dh.Betumei + "SEIBAN=" + SqlHelper.MojiIns(currentSeiban);
                }
                if (unsettledFilterButton.Checked)
                {
                    // Unsettled rows have HLEVEL <= 0 or 6, a positive KVOL, and non-null SEIBAN,
                    // CODE and NDATE. These are the same conditions RunSeibanTenkai requires
                    // before it processes a row.
                    filter = SqlHelper.BetweenAnd(filter, " (HLEVEL<=0 or HLEVEL=6) and f.KVOL>0 and " + SqlHelper.IsNotNull("f.SEIBAN") + " and " + SqlHelper.IsNotNull("f.CODE") + " and " + SqlHelper.IsNotNull("f.NDATE"));
                }
                else if (settledFilterButton.Checked)
                {
                    filter = SqlHelper.BetweenAnd(filter, " HLEVEL=1 and " + SqlHelper.IsNull("f.FDATE"));
                }
                else if (unallocatedFilterButton.Checked)
                {
                    // Unallocated rows have HLEVEL 1 or 3 and no FDATE. They must also be
                    // referenced from either of two link tables by a row whose SEIBAN or PORDER is
                    // the literal "Mihikiate".
                    filter = SqlHelper.BetweenAnd(filter, " HLEVEL in(1,3) and " + SqlHelper.IsNull("f.FDATE") + "\r\nand(\r\n       Exists(Select * from " + AppStartup.SeSHTbl + " v\r\n              where v.usingseib = f.SEIBAN and v.usingbeda = f.BEDA and v.SEIBAN = " + SqlHelper.MojiIns("Mihikiate") + ")\r\n       or\r\n       Exists(Select * from " + AppStartup.LnkPTbl + " p where p.SEIBAN = f.SEIBAN and p.BEDA = f.BEDA and p.PORDER = " + SqlHelper.MojiIns("Mihikiate") + ")\r\n      )");
                }
                return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
            }
            return base.MakeFilter(Dh);
        }

        /// <summary>
        /// Runs inside the caller's transaction, and a false return stops the batch.
        /// DoOyakSetSeiban 2 requires OyakSetAll to succeed. DoOyakSetSeiban 1 rewrites OYAK in the
        /// head table directly. The memory read of SEIBAN data must also succeed.
        /// </summary>
        bool PrepareSeibanSpread(int recordCount)
        {
            AppStartup.Counter.Start("Spread...", recordCount, "", true);
            UiMessages.DoingSet(AppGlobals.DoingType.dtSeiban, false);
            UiMessages.CheckLastOrderNum();
            if (SystemSettings.DoOyakSetSeiban == 2 && !UAll.OyakSetAll())
            {
                return false;
            }
            if (SystemSettings.DoOyakSetSeiban == 1)
            {
                // The lock clause is the OR of the WHERE clauses of the three updates below, so
                // every row they touch is locked first.
                SqlHelper.LockWithAllHead(" where (exists(select CODE from " + AppStartup.PrtsTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE) and OYAK=" + 255.ToString() + ")\r\n or \r\n (not exists(select CODE from " + AppStartup.PrtsTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE) and OYAK<>" + 255.ToString() + ")\r\n or \r\n (exists(select NEWCODE from " + AppStartup.ChngTbl + " where NEWCODE=" + AppStartup.HeadTbl + ".CODE) and OYAK<>" + 256.ToString() + ")", true);
                // Order matters here. The first update lowers OYAK 255 by 2 for codes that have
                // parts. The second sets 255 for codes without parts. The third runs last, so a
                // code with no parts that is also a NEWCODE ends at 256.
                SqlHelper.ExeSQL("update " + AppStartup.HeadTbl + " set OYAK=OYAK-" + 2.ToString() + SqlHelper.SetInputDate(false) + " where exists(select CODE from " + AppStartup.PrtsTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE) and OYAK=" + 255.ToString());
                SqlHelper.ExeSQL("update " + AppStartup.HeadTbl + " set OYAK=" + 255.ToString() + SqlHelper.SetInputDate(false) + " where not exists(select CODE from " + AppStartup.PrtsTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE) and OYAK<>" + 255.ToString());
                SqlHelper.ExeSQL("update " + AppStartup.HeadTbl + " set OYAK=" + 256.ToString() + SqlHelper.SetInputDate(false) + " where exists(select NEWCODE from " + AppStartup.ChngTbl + " where NEWCODE=" + AppStartup.HeadTbl + ".CODE) and OYAK<>" + 256.ToString());
            }
            if (!SystemSettings.Search255NoFMRP)
            {
                AppStartup.Log.Write(-1, MessageTranslator.TransMsg(22025), true);
            }
            if (!AppStartup.MonitorLib.AllMemoryReadSeib(true))
            {
                UiMessages.DoingErrSet(AppGlobals.DoingType.dtSeiban, MessageTranslator.TransMsg(29985));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Batch expansion of the filtered rows. The isTenkaiRunning guard and the button state
        /// block re-entry. Each early return inside the try still runs the finally block. The
        /// finally block releases the Seiban option, resets the doing state, the counter and the
        /// flags, and re-enables the button if the user has permission.
        /// </summary>
        void RunSeibanTenkai(object sender, System.EventArgs e)
        {
            if (isTenkaiRunning) return;
            if (!btnMainAction.Enabled) return;
            string transName = "";

            try
            {
                isTenkaiRunning = true;
                StepTimer timer = AppStartup.RapTimeLib;
                timer.Start();
                if (!LicenseManager.ClientManager.CheckSeibanTenkai()) return;
                LicenseManager.ClientManager.NowSeiban = true;
                if (SystemSettings.CanSeibTenkaiDoingGantt)
                {
                    if (UiMessages.DoingCancel(AppGlobals.DoingAllForCanSeibTenkaiDoingGantt, AppGlobals.DoingType.dtSeiban))
                    {
                        return;
                    }
                }
                else if (UiMessages.DoingCancel(AppGlobals.DoingAllForSeiban, AppGlobals.DoingType.dtSeiban))
                {
                    return;
                }
                // Any pending edit is registered before the rows are read. RecordCount_Old <= 0
                // means there is nothing to expand.
                ClickInvoker.Click(BtnTouroku00, true);
                if (MainData.RecordCount_Old <= 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(2276));
                LogicMainData.Clear();
                // LogicMainData is rebuilt from MainDh ordered by NDATE,SEIBAN. A single row whose
                // HLevel is not 0 or 6 is rejected up front.
                LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1, true, "NDATE,SEIBAN");
                if (LogicMainData.RecordCount == 1 && TextExtensions.NotIn(LogicMainData.HLevel, 0, 6))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(37974) + "\r\n" + MessageTranslator.TransMsg(1872));
                    return;
                }
                // The mode comes from modeSelector.Tag and defaults to NormalSeibanTenkai.
                TSeibanTenkaiMode ceID = TSeibanTenkaiMode.NormalSeibanTenkai;
                if (TextExtensions.isNotNull(modeSelector.Tag))
                {
                    ceID = (TSeibanTenkaiMode)modeSelector.Tag;
                }
                // Confirmation is skipped when the call comes from actionPanel.BtnDo or the
                // no-hikiate item is checked. For one row, Manual mode or a declined prompt
                // switches to ActivateWithMode instead. For several rows, a declined prompt just
                // returns.
                if (sender != actionPanel.BtnDo && !noHikiateSeibanTenkaiItem.Checked)
                {
                    if (LogicMainData.RecordCount == 1)
                    {
                        if (ceID == TSeibanTenkaiMode.ManualSeibanTenkai || !UiMessages.MsgDlg(MessageTranslator.TransMsg(38055) + "\r\n" + MessageTranslator.TransMsg(38056) + "\r\n" + MessageTranslator.TransMsg(13125)))
                        {
                            ActivateWithMode(MessageTranslator.TransMsg(2276));
                            return;
                        }
                    }
                    else if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32863) + "\r\n" + MessageTranslator.TransMsg(31009) + LogicMainData.RecordCount))
                    {
                        return;
                    }
                }
                transName = MessageTranslator.TransMsg(37741);
                // Preparation gets its own transaction, and it is committed even when preparation
                // returns false.
                SqlHelper.BeginTrans(transName);
                if (!PrepareSeibanSpread(LogicMainData.RecordCount))
                {
                    SqlHelper.EndTrans(transName);
                    return;
                }
                SqlHelper.EndTrans(transName);

                string linedename = "";
                int ctr = 0;
                AppGlobals.SyousaiKouteiNote = true;

                do
                {
                    // A row is processed only if SEIBAN, Code and NDate are set, KeyVolume is
                    // positive, and HLevel is 0 or 6. Other rows are skipped without a message.
                    if (TextExtensions.isNotNull(LogicMainData.Seiban)
                        && TextExtensions.isNotNull(LogicMainData.Code)
                        && LogicMainData.KeyVolume > 0
                        && TextExtensions.isNotNull(LogicMainData.NDate)
                        && TextExtensions.In(LogicMainData.HLevel, 0, 6))
                    {
                        // Rows with DoSeiban 1 and InternalNote 1 are skipped. A message is shown
                        // only when this is the only row.
                        if (TextExtensions.In(LogicMainData.DoSeiban, 1) && LogicMainData.InternalNote == 1)
                        {
                            if (LogicMainData.RecordCount == 1)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(39604));
                            }
                        }
                        else
                        {
                            transName = MessageTranslator.TransMsg(39635) + "\r\n" + MessageTranslator.TransMsg(2312) + LogicMainData.Seiban + " " + MessageTranslator.TransMsg(56) + LogicMainData.BEda;
                            SqlHelper.BeginTrans(transName);
                            // DoFHikiate is cleared before SeibanTenkai, which may set it. When it
                            // is set, HikiateAll runs in the same row transaction and the flag is
                            // cleared again.
                            hikiateEngine.DoFHikiate = false;

                            // The parts tree and the order are locked first, then the order is
                            // checked for staleness, and only then is it expanded.
                            SqlHelper.LockWithPrtsAll(LogicMainData.Code, true, null, LogicMainData.Opt);
                            SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda, true);
                            CheckInputDateNotStale(LogicMainData.Seiban, LogicMainData.BEda, LogicMainData.InputDate);
                            linedename = "";
                            // ctr counts only processed rows, while the label uses RecordCount.
                            // With 5 filtered rows and the first skipped, the first label reads
                            // "1/5".
                            ctr = ctr + 1;

                            hikiateEngine.SeibanTenkai((SeibanTable)LogicMainData, ctr.ToString() + "/" + LogicMainData.RecordCount.ToString(), ref linedename, valueMap, ceID);

                            if (hikiateEngine.DoFHikiate)
                            {
                                hikiateEngine.HikiateAll(LogicMainData, valueMap, false, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
                                hikiateEngine.DoFHikiate = false;
                            }
                            SqlHelper.EndTrans(transName);
                            timer.Lap(ctr.ToString() + MessageTranslator.TransMsg(37519));

                            // Line names collected by SeibanTenkai are reported after that row
                            // commits.
                            if (TextExtensions.isNotNull(linedename))
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(39636) + "\r\n" + linedename);
                            }
                        }
                    }
                } while (LogicMainData.Next());
                AppGlobals.SyousaiKouteiNote = false;

                // With Rireki and JizenHikiateMakeSlip both on, slip processing runs once after
                // all rows, in a separate transaction.
                if (AppStartup.Opt.Rireki)
                {
                    if (SystemSettings.JizenHikiateMakeSlip)
                    {
                        SlipProcessor di = new SlipProcessor(SystemSettings);

                        transName = MessageTranslator.TransMsg(37742);
                        SqlHelper.BeginTrans(transName);

                        di.DenpGenryouHikiate();

                        SqlHelper.EndTrans(transName);
                    }
                }
                AppStartup.Counter.Stop();
                Application.DoEvents();
                CloseDPnl();
                Redisplay(0);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(32865));

                timer.Stop();

                // Changes are accepted after the redisplay, and the timing log follows only in
                // speed-test mode.
                MainData.AcceptChanges();
                if (AppStartup.Network.SpeedTestMode)
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(30896) + "\t" + DebEdit.Text + "\r\n" + timer.Str + "\r\n" + MessageTranslator.TransMsg(37520) + SqlHelper.GetInt("select count(*) from " + AppStartup.SlipTbl), true);
                    ClickInvoker.ShowLogVw();
                }

                UiMessages.MsgS(AppGlobals.EndMsg);
                return;
            }
            catch (Exception ee)
            {
                // transName is assigned before each BeginTrans, so the rollback names whichever
                // transaction was last begun.
                SqlHelper.RBTransErr(transName, ee);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(32866));
            }
            finally
            {
                if (LicenseManager.ClientManager.ClLastCheckDT.HasValue)
                {
                    LicenseManager.ClientManager.FreeOption(OptCd.Seiban, LicenseManager.ClientManager.ClLastCheckDT.Value);
                }
                LicenseManager.ClientManager.NowSeiban = false;

                UiMessages.DoingReset(AppGlobals.DoingType.dtSeiban);
                if (AppStartup.Counter.Visible)
                {
                    AppStartup.Counter.Stop();
                }
                AppGlobals.SyousaiKouteiNote = false;
                isTenkaiRunning = false;

                if (!btnMainAction.Enabled && AppStartup.Opt.Seiban && PermissionChecker.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai))
                {
                    btnMainAction.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Callers lock the key first and then call this. A loaded inputDate older than the
        /// database value, for example 100 against 101, means the row changed since it was read.
        /// The form is redisplayed and Err.Exit reports the key. Equal or newer values pass. When
        /// the row is missing, the message depends on whether OrgSeibRc has a SEIBAN.
        /// </summary>
        void CheckInputDateNotStale(string seiban, int beda, decimal inputDate)
        {
            //'データベース上のINPUTDATEと比較する
            SeibanTable current = new SeibanTable();

            if (current.GetSQL(" select INPUTDATE from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(seiban, beda)))
            {
                if (inputDate.CompareTo(current.InputDate) < 0)
                {
                    Redisplay(0);
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42711) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + beda.ToString());
                    return;
                }
            }
            else
            {
                Redisplay(0);
                if (TextExtensions.isNotNull(OrgSeibRc.Seiban))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42969));
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42711) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + seiban + ", " + MessageTranslator.TransMsg(2278) + "=" + beda.ToString());
                }
                return;
            }
        }

        void OnFilterButtonClicked(object sender, EventArgs e)
        {

            // When the sender is not a MacroButton, button stays null and onClick false, so only
            // the Redisplay branch below can run.
            MacroButton button = null;
            bool isChecked = false;
            bool onClick = false;
            if (sender is MacroButton)
            {
                button = ((MacroButton)sender);
                isChecked = button.Checked;
                onClick = true;
            }
            MentBtnsChecked(button, isChecked, onClick);

            // The unsettled filter re-queries ordered by NDATE. The previous ordering is restored
            // in finally, even if the query throws.
            if (button == unsettledFilterButton)
            {
                string orgOrder = MainDh.OrderByOrgStr;
                MainDh.OrderByOrgStr = "Order by f.NDATE";
                try
                {
                    MainDh.GetSiboriData();
                }
                finally
                {
                    MainDh.OrderByOrgStr = orgOrder;
                }
            }
            else Redisplay(0);
        }


        /// <summary>
        /// The clicked button is inverted before the three flags are copied, then inverted back.
        /// The saved flags therefore hold the opposite of its current Checked, while the button
        /// itself ends unchanged.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }

            OrgBtnMitenkaiChecked = unsettledFilterButton.Checked;
            OrgBtnSumiChecked = settledFilterButton.Checked;
            OrgBtnMihikiateChecked = unallocatedFilterButton.Checked;

            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }

        /// <summary>
        /// Restores the three filter buttons from the flags saved in SetOrgBtnsChecked.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();
            unsettledFilterButton.Checked = OrgBtnMitenkaiChecked;
            settledFilterButton.Checked = OrgBtnSumiChecked;
            unallocatedFilterButton.Checked = OrgBtnMihikiateChecked;
        }

        /// <summary>
        /// A null MyDh falls back to ActiveDh. Clicking BtnAll or BtnDo, or passing a string
        /// containing "LinkSQL", unchecks all three filter buttons, so MakeFilter then adds no
        /// button condition.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl dh;
            if (TextExtensions.isNull(MyDh))
            {
                dh = ActiveDh;
            }
            else
            {
                dh = MyDh;
            }
            base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);
            MacroButton clickedButton = null;
            if (obj is MacroButton)
            {
                clickedButton = ((MacroButton)obj);
            }

            bool linkSql = false;
            if (obj is string)
            {
                if (UiMessages.ConvS(obj).Contains("LinkSQL"))
                {
                    linkSql = true;
                }
            }
            if (clickedButton == dh.BtnAll || clickedButton == dh.BtnDo || linkSql)
            {
                unsettledFilterButton.Checked = false;
                settledFilterButton.Checked = false;
                unallocatedFilterButton.Checked = false;
            }
        }

        /// <summary>
        /// Delete does nothing when the active data set has no record.
        /// </summary>
        public override void Dh_Del_Click(object sender, EventArgs e)
        {
            if (!ActiveDh.Database.ExistRecord)
            {
                return;
            }
            base.Dh_Del_Click(sender, e);
        }

        /// <summary>
        /// Batch delete of the filtered rows after the pending edit is saved. Each row runs in its
        /// own transaction. A failure rolls back only that row and stops the counter, and the loop
        /// goes on to the next row. The end message appears only if at least one row succeeded.
        /// </summary>
        void DeleteSeibanRecords(object sender, EventArgs e)
        {
            MainDh.DataKoushin();
            LogicMainData.Clear();
            LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1, false);
            TResultRc[] answers;
            string defaultCheck = "0";
            // SeibDelChk sets the checkbox default. answers[0] is the radio choice, answers[1] the
            // label and answers[2] the checkbox.
            if (SystemSettings.SeibDelChk) defaultCheck = "1";
            if (UiMessages.InputQuery(MessageTranslator.TransMsg(35545), "", new DialogButton[2] { DialogButton.Jikkou, DialogButton.Cancel }, "", MessageTranslator.TransMsg(37743), "0", TIQType.RBtn, "", "\r\n" + MessageTranslator.TransMsg(35617) + LogicMainData.RecordCount + MessageTranslator.TransMsg(385) + "\r\n" + MessageTranslator.TransMsg(36166), "", TIQType.Lbl, "", MessageTranslator.TransMsg(42671), defaultCheck, TIQType.Cbx, out answers) != DialogButton.Jikkou)
            {
                return;
            }
            AllocationManager.TSeibShoriMode mode = AllocationManager.TSeibShoriMode.NokosuJitu;
            // A checked box selects CancelJitu; otherwise the mode stays NokosuJitu.
            if (answers[2].Checked) mode = AllocationManager.TSeibShoriMode.CancelJitu;
            int deletedCount = 0;
            AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(33508), LogicMainData.RecordCount);
            do
            {//毎件順次削除
                string transName = "";
                try
                {
                    AppStartup.Counter.Count();
                    transName = MessageTranslator.TransMsg(33508) + "\r\n" + MessageTranslator.TransMsg(2312) + LogicMainData.Seiban + " " + MessageTranslator.TransMsg(56) + LogicMainData.BEda;
                    SqlHelper.BeginTrans(transName, true);
                    SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda, true);
                    CheckInputDateNotStale(LogicMainData.Seiban, LogicMainData.BEda, LogicMainData.InputDate);
                    hikiateEngine.DeleteSeib((SeibanTable)LogicMainData, mode, (answers[0].SelectedIndex == 0));
                    deletedCount += 1;
                    // Radio index 0 removes the SEIBAN row itself. Any other choice keeps the row
                    // and resets HLEVEL to 0. The same choice is also passed to DeleteSeib.
                    if (answers[0].SelectedIndex == 0)
                    {
                        SqlHelper.ExeSQL("delete from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(LogicMainData.Seiban, LogicMainData.BEda));
                    }
                    else
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set HLEVEL=0 " + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSeibEStr(LogicMainData.Seiban, LogicMainData.BEda));
                    }
                    SqlHelper.EndTrans(transName);
                }
                catch (Exception ex)
                {
                    SqlHelper.RBTransErr(transName, ex);
                    AppStartup.Counter.StopAbs();
                }
            } while (LogicMainData.Next());
            if (deletedCount > 0)
            {
                Msg(AppGlobals.EndMsg);
            }
            AppStartup.Counter.StopAbs();
            Redisplay(0);
        }
    }
}
