/*
 * Runs the bulk-entry handlers of the input form and the defaulting and recalculation helpers for
 * its detail record. ButtonSakuseiDateClick sets a provisional quantity (KARIVOL) on slip rows in
 * the current filtered view in one transaction. BitBtnIkkatuClick_NewForMulti then reads rows that
 * carry such a quantity into dumPlanData and creates one detail record per row, each in its own
 * transaction. That loop stops early whenever a source-entry panel or the action bar is shown, so
 * the user can finish that row. GQFNewRecord and AKUBUSet fill defaults for a new MeiSubData
 * record and store a snapshot in NowInputRc, which GakuPriceTimeRendouSet compares against when it
 * keeps amount/price and time fields consistent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
    public partial class InputForm : DataEntryForm
    {
        /// <summary>
        /// Sets KARIVOL to the remaining quantity on every slip row that is in the main grid's
        /// filtered result, is due on or before the entered date and is still open. It then
        /// redisplays the grid. It returns without changes when input is not allowed, the date is
        /// rejected, nothing is narrowed, or the user declines the confirmation.
        /// </summary>
        public virtual void ButtonSakuseiDateClick(object sender, EventArgs e)
        {
            // The false argument is passed as is; a false result stops the handler before any date
            // or SQL work.
            if (!UiMessages.CanJituInput(false))
                return;

            // ::4.1.11 下段作成No一括設定
            string sakdate = UiMessages.SetDateFormat(this.EditSakuseiDate.Text);
            // The string comparison below orders dates correctly only when both values share the
            // same fixed-width format, which SetDateFormat supplies for sakdate. The check is
            // skipped when TogetuEndDate equals the literal shown.
            if (SystemSettings.NoInputNextMonthNDate && SystemSettings.TogetuEndDate != "999999991")
            {
                if (string.Compare(sakdate, SystemSettings.TogetuEndDate) > 0)
                {
                    UiMessages.MsgS(AlneNix.AppGlobals.MsgDoNotInputNextMonthNdate);
                    return;
                }
            }
            // When CalcLot is off, only codes whose head-table row has DOLOT=0 are touched, and
            // the confirmation text gains a line saying so.
            string wTantoFilterCond;
            string WClmsg;
            if (SystemSettings.CalcLot)
            {
                wTantoFilterCond = "";
                WClmsg = "";
            }
            else
            {
                wTantoFilterCond = " and (CODE in (select CODE from " + AlneNix.AppStartup.HeadTbl + " where DOLOT=0))";
                WClmsg = "\r\n" + AlneNix.MessageTranslator.TransMsg(45494);
            }
            string wErrorJougai;
            // In mode "L" there is no DORIREKIOYA restriction. In confirm mode the row itself must
            // have DORIREKIOYA=0. Otherwise the plan row's slip row with the same PORDER and PEDA
            // must have DORIREKIOYA=0.
            if (this.ModeSelector.Text == "L")
            {
                wErrorJougai = "";
            }
            else
            {
                if(IsConfirmMode)
                {
                    wErrorJougai = " and DORIREKIOYA=0 ";
                }
                else
                {
                    wErrorJougai = " and exists(Select PORDER from " + AlneNix.AppStartup.SlipTbl + " where PORDER=" + PlanTbl + ".PORDER and PEDA=" + PlanTbl + ".PEDA and DORIREKIOYA=0)";
                }

                WClmsg = WClmsg + "\r\n" + AlneNix.MessageTranslator.TransMsg(508);
            }
            // Builds the user's narrowing condition from the search panel; it is merged with the
            // view's base WHERE only after confirmation.
            string wSiboriWhere = MainDh.SiboriWhereBun(MainDh.SearchPanel, MainDh.SearchPanel.BtnDo.Checked, MainDh.SearchPanel.BtnAnd.Checked, "");
            // Because && binds tighter than ||, this aborts either when no narrowing and no
            // category button is active, or when the grid is empty, even if a filter is set.
            if (!MainDh.SiboriAri && !MainDh.BtnAll.Checked && !BtnHatu.Checked && !BtnSagyou.Checked && !BtnGai.Checked && !BtnShikyu.Checked || MainData.RecordCount == 0)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(36700) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36701));
                return;
            }
            // The dialog shows the date in display form plus any extra lines collected in WClmsg;
            // only a positive answer runs the update.
            if(UiMessages.MsgDlgSW(true, AlneNix.MessageTranslator.TransMsg(45495) + UiMessages.ShowDateFormat(sakdate) + ">\r\n" + WClmsg))
            {
                var wToriRcake = "";
                try
                {

                    string wMainSelect = MainDh.SelectOrgStr;
                    string wMainFrom = MainDh.FromOrgStr;
                    string wMainWhere = MainDh.WhereOrgStr;

                    // Combines the view's original WHERE with the narrowing condition, so the
                    // subqueries below see exactly the rows the grid shows.
                    wSiboriWhere = MainDh.MakeWhere(wMainWhere, true, wSiboriWhere);

                    string wMainSql =
                        wMainSelect + "\r\n" + wMainFrom + "\r\n where " + wSiboriWhere;


                    // Lock and update share one transaction; any exception in either rolls back
                    // through RBTransErr and is reported there.
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43749), true);

                    // Locks the item codes of the rows the update is about to change, using the
                    // same quantity, date, IDATE and filter conditions applied to the view rows
                    // ss.
                    SqlHelper.LockWithSQLStr("CODE in(Select distinct ss.CODE from (" + wMainSql + ") ss Where KVOL>TJITU and NDATE<=" + SqlHelper.QuoteValue(sakdate) + " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("IDATE", SqlHelper.QuoteValue(AlneNix.AppGlobals.cRemoteInput)) + " or " + SqlHelper.IsNull("IDATE", false) + ")" + wToriRcake + wTantoFilterCond + wErrorJougai + ")", true);

                    // Example: KVOL 100, TJITU 30 gives KARIVOL 70; rows with KVOL<=TJITU are
                    // skipped. Rows whose IDATE is the remote-input marker are excluded. The
                    // exists clause ties each slip row to a view row by PORDER, PEDA and KBAN.
                    SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SlipTbl + " set KARIVOL=KVOL-TJITU" + SqlHelper.SetInputDate(false) +
                        " where KVOL>TJITU and NDATE<=" + SqlHelper.QuoteValue(sakdate) +
                        " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("IDATE", SqlHelper.QuoteValue(AlneNix.AppGlobals.cRemoteInput)) + " or " + SqlHelper.IsNull("IDATE", false) + ")" +
                        wToriRcake + wTantoFilterCond + wErrorJougai +
                        " and exists(Select PORDER from (" + wMainSql + ") ss where ss.PORDER=" + AlneNix.AppStartup.SlipTbl + ".PORDER and ss.PEDA=" + AlneNix.AppStartup.SlipTbl + ".PEDA and ss.KBAN=" + AlneNix.AppStartup.SlipTbl + ".KBAN)");

                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43749));

                }
                catch (Exception e2)
                {
                    SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43749), e2);
                }

                // Runs after both the commit and the rollback path, so the grid always reflects
                // the database state after the attempt.
                Redisplay(0);
        
                UiMessages.MsgF(this.Footer, AlneNix.AppGlobals.EndMsg);          
            }
        }
        /// <summary>
        /// Creates detail records from rows with a provisional quantity, one transaction per row,
        /// advancing through dumPlanData until the rows run out or a panel needs user input.
        /// IsSaiki true skips the start-date prompt when auto-task is off.
        /// </summary>
        public void BitBtnIkkatuClick_NewForMulti(bool IsSaiki = false)
        {
            if (CheckAKubuCodesMissing())
            {
                return;
            }
            string wMainSql = "";
            string WErrRcake;
            string WSQL;
            bool wMoved;
            string wErrorColNames="";

            // Drops any pending add or edit on the sub data so the first bulk record starts from a
            // clean row.
            if (AlneNix.TextExtensions.In(this.SubDh.State, new DataRowState[]{ System.Data.DataRowState.Modified, System.Data.DataRowState.Added }))
            {
                this.SubDh.CancelEdit();
            }

            if (!this.UiMessages.CanJituInput(false))
            {
                return;
            }

            string DojugaiKakunoOpen2;
            // A fresh table per call; the finally block always frees it, including on early
            // returns.
            this.dumPlanData = new AlneNix.SlipTable();
            try
            {

                // Bulk entry works only in New mode, so the New button is clicked programmatically
                // first.
                if (this.SelectedDMode != AlneNix.TDMode.New)
                {

                    this.ClickInvoker.Click(this.BtnNew000, true);

                    this.BtnNew000.Checked = true;
                }

                //::1.2.9.3作業入力 呼元チェック
                Context.IkkatuBtnClick = true;
                this.UserAccess.AbortKIkkatuMode = false;
                wMoved = false;
                if (!this.MainDh.BtnAll.Checked)
                {

                    this.MainData.Open();
                }

                if (!this.SubDh.Active)
                {

                    this.SubDh.GetNoRecord();
                }

                this.GridSActData.Open();

                this.UserAccess.KIkkatuMode = false;
                // Only in confirm mode is wMainSql built; otherwise it stays empty and is passed
                // to GetSQL as is.
                if (this.IsConfirmMode)
                {

                    string wHikiOrder = "";

                    string wSiboriWhere = this.MainDh.SiboriWhereBun(this.MainDh.SearchPanel, this.MainDh.SearchPanel.BtnDo.Checked, this.MainDh.SearchPanel.BtnAnd.Checked, "");
                    // Same guard as in ButtonSakuseiDateClick: it needs some narrowing or category
                    // selection and a non-empty grid.
                    if (!MainDh.SiboriAri && !MainDh.BtnAll.Checked && !BtnHatu.Checked && !BtnSagyou.Checked && !BtnGai.Checked && !BtnShikyu.Checked || MainData.RecordCount == 0)
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(36700) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36701));
                        return;
                    }

                    //ユーザーによる絞込条件を付け加える
                    string wMainSelect = this.MainDh.SelectOrgStr;
                    string wMainFrom = this.MainDh.FromOrgStr;
                    string wMainWhere = this.MainDh.WhereOrgStr;
                    // Sorts by OYAK descending, then due date, order and branch. The case
                    // expression puts KBAN 0 after every nonzero KBAN of the same branch.
                    wHikiOrder = " order by h.OYAK desc,s.NDATE,s.PORDER,s.PEDA,case s.KBAN when 0 then 2 else 1 end,s.KBAN";

                    wSiboriWhere = this.MainDh.MakeWhere(wMainWhere, true, wSiboriWhere);
                    // Adds the rule that KARIVOL is set, the remaining KVOL-TJITU is positive and
                    // IDATE is not the remote-input marker. Rows already sent by remote entry,
                    // which sets that marker below, are therefore not picked again.
                    wSiboriWhere = this.MainDh.MakeWhere(wSiboriWhere, true, AlneNix.AppStartup.LedgerDb.NotEqOrNull("s.KARIVOL", "0") + " and s.KVOL-s.TJITU>0 and  (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("s.IDATE", SqlHelper.QuoteValue(AlneNix.AppGlobals.cRemoteInput)) + " or " + SqlHelper.IsNull("s.IDATE", false) + ")");

                    wMainSql = wMainSelect + "\r\n" + wMainFrom + "\r\n where " + wSiboriWhere + "\r\n" + wHikiOrder;
                }
                // On a false result a message is shown and no record is entered; the finally block
                // still runs.
                if (dumPlanData.GetSQL(wMainSql))
                {
                    //任意変更を禁止はしていないがその場合は当日で自動着手処理を行う。
                    if (AlneNix.AppGlobals.AutoTask.On)
                    {
                        // With auto-task on, today's date is used without asking.
                        inputDate = AlneNix.AppGlobals.Today19S;
                    }
                    else if (!IsSaiki)
                    {
                        bool needConfirm = false;
                        // Starts from the last input date. If that date is today, it skips the
                        // prompt and asks only for confirmation afterwards. Otherwise it prompts
                        // until SetDateFormatChk accepts the entry, and cancelling the prompt ends
                        // the whole run.
                        while (true)
                        {
                            inputDate = UiMessages.ShowDateFormat(Context.LastInputRc.FDate);

                            //着手日を入力値、前回初期値、システム日付の優先順位でセットする
                            if (inputDate == AlneNix.AppGlobals.Today19S)
                            {
                                needConfirm = true;
                                break;
                            }
                            if (!UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(15649), AlneNix.MessageTranslator.TransMsg(15650), ref inputDate, null, true))
                                return;
                            if (this.UiMessages.SetDateFormatChk(ref inputDate, true))
                                break;
                        }

                        // 当日の場合は確認
                        if (needConfirm && !UiMessages.MsgDlgSW(true, AlneNix.MessageTranslator.TransMsg(455)))
                            return;
                    }

                    // The panel flag is cleared before the loop because the loop condition stops
                    // as soon as a row sets it again.
                    this.DblPanelHikiMoto.Visible = false;
                    this.PanelHikimotoShowing = false;
                    AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(522), false);
                    // Each pass handles the current dumPlanData row in its own "Ikkatu"
                    // transaction. wMoved decides commit or rollback, so a rejected row leaves the
                    // database unchanged and the loop goes on.
                    do
                    {
                        wMoved = false;
                        //--登録--
                        Context.LastInputRc.FDate = inputDate;
                        // Loads the current plan row into MotoRc, whose code, order and branch
                        // drive the lock below.
                        Context.SetMotoRc(dumPlanData, ref Context.MotoRc);
                        try
                        {
                            SqlHelper.BeginTrans("Ikkatu", true);
                            // If the lock fails, wMoved stays false and the transaction is rolled
                            // back for this row.
                            if (SqlHelper.LockWithHiki(Context.MotoRc.Code, Context.MotoRc.POrder, Context.MotoRc.PEda))
                            {
                                this.SubDh.On_nvAdd_Click(null, null);

                                // Copies the plan row into the new sub record, leaving SYSNOTE
                                // out, and then applies new-record defaults.
                                SqlHelper.CopyDt2Dt(dumPlanData, MeiSubData, new List<string>() { "SYSNOTE" }, false, null, true, true);
                                GQFMeiSubNewRecord(MeiSubData);
                                this.UiMessages.MsgF(this.Footer, AlneNix.MessageTranslator.TransMsg(416));
                                Context.OrgActrc.Clear();

                                SetMentRc(MeiSubData, ref Context.NewRc, TextReadMode);

                                MeiSubData.FTime = UiMessages.FormatDateTime("HH:mm", System.DateTime.Now);

                                MeiSubData.IDate = AlneNix.AppGlobals.Today19S;

                                if (IsConfirmMode || wMoved)
                                {
                                    // Validates the new record; its result decides whether the row
                                    // is written. Column names that fail validation are collected
                                    // in wErrorColNames.
                                    wMoved = Context.NewActCheck(Context.PlanData, ref Context.NewRc, AlneNix.TDMode.New, false, ref wErrorColNames);

                                    if (wMoved)
                                    {
                                        //リモート作業か？
                                        if (NowRemoteActMode())
                                        {
                                            DojugaiKakunoOpen2 = SystemSettings.DKubuNew;
                                            AlneNix.AppGlobals.TextReadWrite = true;
                                            // The "where 1=2" query returns no rows and only opens
                                            // the table's structure, so AllActData can take a new
                                            // record.
                                            this.AllActData.GetSQL("Select * from " + AlneNix.AppStartup.AActTbl + " where 1=2", true);
                                            this.AllActData.AddMode = true;

                                            // Copies each main-table field that AActTbl also has.
                                            // The listed field names are skipped silently, and any
                                            // other missing field produces a message but does not
                                            // stop the copy.
                                            for (int i = 0; i < MeiSubData.FieldCount; i++)
                                            {
                                                WSQL = MeiSubData.GetFieldName(i);
                                                if (SubDh.LstMainTblField.Contains(WSQL))
                                                {
                                                    if (this.AllActData.FieldExist(WSQL))
                                                    {
                                                        this.AllActData.SetVal(WSQL, MeiSubData.Get(i));
                                                    }
                                                    else if (WSQL != "AKA" && WSQL != "KEIRI" && WSQL != "KARIUVOL" && WSQL != "DORIREKIKO" && WSQL != "DORIREKIOYA" && WSQL != "CURRE" && WSQL != "TUVOL" && WSQL != "KMOTO" && WSQL != "DOSEIBAN" && WSQL != "WATRN")
                                                    { //AActTblに無いはず
                                                        UiMessages.MsgS(WSQL + AlneNix.MessageTranslator.TransMsg(17741));
                                                    }
                                                }
                                            }
                                            //ちょっと気持ち悪いが、ここで安心チェック(万一の場合はロールバックされる)
                                            WErrRcake = " where PORDER=" + SqlHelper.QuoteValue(MeiSubData.POrder) + " and PEDA=" + MeiSubData.ProcessBranch.ToString() + " and KBAN=" + MeiSubData.BatchNumber.ToString();
                                            // If an AActTbl row with the same key, BUN and DKUBU
                                            // already has one of the listed ASTATUS values, the
                                            // new record is cancelled and wMoved=false forces a
                                            // rollback.
                                            if (SqlHelper.GetInt("select Count(PORDER) from " + AlneNix.AppStartup.AActTbl + WErrRcake + " and ASTATUS in (0,2,8) and BUN=" + MeiSubData.Portion.ToString() + " and DKUBU=" + SqlHelper.QuoteValue(DojugaiKakunoOpen2)) > 0)
                                            {
                                                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30447) + "\r\n" +
                                                    AlneNix.MessageTranslator.TransMsg(352) + MeiSubData.POrder + " " + AlneNix.MessageTranslator.TransMsg(56) + MeiSubData.ProcessBranch.ToString() + " " + AlneNix.MessageTranslator.TransMsg(8773) + MeiSubData.Portion.ToString() + " " + AlneNix.MessageTranslator.TransMsg(1612) + MeiSubData.Code
                                                );
                                                AlneNix.AppGlobals.TextReadWrite = false;
                                                this.AllActData.CancelEdit(false);
                                                wMoved = false;
                                            }
                                            else
                                            {
                                                SqlHelper.AllActSet(this.AllActData, DojugaiKakunoOpen2); //リモート時の作業を更新
                                                this.AllActData.Post(true, false, true);
                                                // Marks the plan row with the remote-input IDATE,
                                                // which excludes it from later bulk runs and from
                                                // ButtonSakuseiDateClick.
                                                SqlHelper.ExeSQL("Update " + this.PlanTbl + " set IDATE=" + SqlHelper.QuoteValue(AlneNix.AppGlobals.cRemoteInput) + SqlHelper.SetInputDate(false) + WErrRcake);
                                                wMoved = true;
                                                AlneNix.AppGlobals.TextReadWrite = false;
                                                this.SubDh.CancelEdit();
                                            }
                                        }
                                        else
                                        {
                                            //原工程自動入力
                                            if (SystemSettings.AutoInputKouteiMoto && AlneNix.TextExtensions.In(SystemSettings.KouteiType, new int[]{ 1, 2 }) && MeiSubData.BatchNumber > 0 && MeiSubData.BatchNumber == SqlHelper.GetMaxKBan(MeiSubData.POrder, MeiSubData.ProcessBranch, true))
                                            {
                                                if (SystemSettings.OpenKmoto)
                                                {
                                                    ShowKoutMoto(MeiSubData, true);
                                                }
                                                else
                                                {
                                                    ShowKoutMoto(MeiSubData, false);
                                                }
                                                // When source-process rows are found,
                                                // multiSelectMode 2 and TourokuBtnClick are set for
                                                // the follow-up input.
                                                if (KoutDh.Database.Table.Rows.Count > 0)
                                                {
                                                    TourokuBtnClick = true;
                                                    multiSelectMode = 2;
                                                }
                                                else
                                                {
                                                    multiSelectMode = 0;
                                                }
                                            }
                                            else
                                            {
                                                AlneNix.TDMode WDMode = GetDMode();

                                                // Other rows go through MentSAct with the current
                                                // mode and then open the source-entry panel. When
                                                // that panel stays visible, the loop condition ends
                                                // the run after this row's transaction finishes.
                                                Context.MentSAct(MeiSubData, WDMode);

                                                //引き元入力パネル表示処理
                                                ShowHikiMoto(
                                                    Context.NewRc.POrder,
                                                    Context.NewRc.PEda,
                                                    Context.NewRc.Bun,
                                                    Context.NewRc.WCode,
                                                    Context.NewRc.KBan,
                                                    Context.NewRc.AKubu,
                                                    Context.NewRc.DoSeiban,
                                                    Context.NewRc.DoRirekiOya,
                                                    true
                                                    );

                                                if (PanelHikimotoShowing)
                                                {
                                                    TourokuBtnClick = true;
                                                    multiSelectMode = 2;
                                                }
                                                else
                                                {
                                                    multiSelectMode = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (wMoved)
                            {
                                // KARIVOL is reset only for rows that passed, inside the same
                                // transaction, so it commits or rolls back together with the new
                                // record.
                                KarivolReset(dumPlanData);
                            }

                            if (wMoved)
                            {
                                SqlHelper.EndTrans("Ikkatu");
                            }
                            else
                            {
                                this.SubDh.CancelEdit();
                                SqlHelper.RBTrans("Ikkatu");
                            }
                        }
                        catch (Exception e3)
                        {
                            // An exception rolls back only this row; the loop condition is still
                            // evaluated, so processing continues with the next row.
                            multiSelectMode = 0;
                            SqlHelper.RBTransErr("Ikkatu", e3);
                        }
                    } while (!PanelHikimotoShowing && (!actionBar.Visible && dumPlanData.Next()));
                }
                else
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(458));
                }
            }
            finally
            {
                // multiSelectMode is cleared only when the cursor is on the last row; otherwise
                // the value set in the loop is kept.
                if (dumPlanData.Table.Rows.Count - 1 == dumPlanData.CurrentIndex)
                {
                    multiSelectMode = 0;
                }

                this.dumPlanData.Free();

                Context.IkkatuBtnClick = false;

                AlneNix.AppStartup.Log.End(AlneNix.MessageTranslator.TransMsg(529), false);

                Redisplay(0);

                // Runs on every exit path, including the date-prompt cancel and the
                // narrowing-guard returns.
                DblPanelKarisuu.Switch();      
            }
        }
        public void BitBtnIkkatuClick_New(object sender, System.EventArgs e)
        {
            // Button entry point; it always shows the date prompt unless auto-task is on.
            BitBtnIkkatuClick_NewForMulti(false);
        }
        public void MEACodeExit(object sender, System.EventArgs e)
        {

            // Defaults are applied only while a record is being added or edited, so leaving the
            // field while browsing changes nothing.
            if (AlneNix.TextExtensions.In(SubDh.State, new DataRowState[]{System.Data.DataRowState.Added, System.Data.DataRowState.Modified}))
            {

                AExpt_SetDefField(((EditDbControl)sender)._DataField, ((EditDbControl)sender).Text);

                this.SubDh.MeisaiHyouji(0);
            }
        }
        /// <summary>
        /// dDataField names the field just changed. Forward: KounyuuGaku =
        /// CurrVendorGF45(multiplier × APrice) and VMTime = ADTime + multiplier × ATime. Reverse: a
        /// changed amount or time recomputes APrice or ATime with Waru0. For APRICE, ATIME, ADTIME
        /// and the reverse paths, setting 0 recalculates at once, 2 asks first, and other values do
        /// not recalculate.
        /// </summary>
        public void GakuPriceTimeRendouSet(string dDataField)
        {
            // The multiplier is fetched again at each use because JITU, FURYOUVOL or FDATE may
            // have just changed.
            Func<decimal> calTimesu = GetStandardPrice;

            decimal wTimesu;
            decimal nn;
            if (AlneNix.TextExtensions.In(dDataField, new string[]{
					"VENDOR",
					"JITU",
					"JITU0",
					"FURYOUVOL",
					"FDATE"
				}) || (dDataField == "APRICE" && AlneNix.TextExtensions.In(SystemSettings.AutoSetKounyuuGaku, new int[]{ 0, 2 })))
            {

                wTimesu = calTimesu();
                // Example: multiplier 3 and APrice 200 give 600, which CurrVendorGF45 adjusts for
                // the vendor and FDate.
                decimal kounyuugaku = this.UiMessages.CurrVendorGF45(wTimesu * this.MeiSubData.APrice, this.MeiSubData.Vendor, this.MeiSubData.FDate);

                if (kounyuugaku != this.MeiSubData.KounyuuGaku)
                {
                    // Declining returns at once, which also skips the NowInputRc updates below, so
                    // the old baseline stays.
                    if (  dDataField == "APRICE"
                        && SystemSettings.AutoSetKounyuuGaku == 2
                        && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10889), null)
                        ) return;
                    this.MeiSubData.KounyuuGaku = kounyuugaku;
                }
            }

            // The comparison with NowInputRc keeps the reverse calculation from running when the
            // field is left without a real change.
            if (dDataField == "KOUNYUUGAKU" &&
                AlneNix.TextExtensions.In(SystemSettings.AutoSetKounyuuGaku, new int[]{ 0, 2 }) &&
                NowInputRc.KounyuuGaku != MeiSubData.KounyuuGaku)
            {
                if (SystemSettings.AutoSetKounyuuGaku == 0
                    || (SystemSettings.AutoSetKounyuuGaku == 2 && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10890), null)))
                {
                    wTimesu = calTimesu();
                    // Example: amount 600 with multiplier 3 gives APrice 200 through Waru0.
                    this.MeiSubData.APrice = UiMessages.Waru0(MeiSubData.KounyuuGaku, wTimesu);
                }
            }
            // Records the current amount as the baseline for the next call.
            NowInputRc.KounyuuGaku = MeiSubData.KounyuuGaku;


            if (AlneNix.TextExtensions.In(dDataField, new string[]{
					"JITU",
					"JITU0",
					"FURYOUVOL",
					"FDATE"
				}) || ((dDataField == "ATIME" || dDataField == "ADTIME") && AlneNix.TextExtensions.In(SystemSettings.AutoSetVMTime, new int[]{ 0, 2 })))
            {

                wTimesu = calTimesu();
                // Example: ADTime 10, multiplier 3, ATime 5 give VMTime 25.
                nn = this.MeiSubData.ADTime + wTimesu * MeiSubData.ATime;

                if (nn != this.MeiSubData.VMTime)
                {
                    if (dDataField == "ATIME" || dDataField == "ADTIME")
                    {
                        if (SystemSettings.AutoSetVMTime == 2
                            && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10891), null)
                            ) return;
                    }
                    this.MeiSubData.VMTime = nn;
                }
            }

            if (dDataField == "VMTIME" && 
                AlneNix.TextExtensions.In(SystemSettings.AutoSetVMTime, new int[]{ 0, 2 }) &&
                NowInputRc.VMTime != MeiSubData.VMTime)
            {
                if (SystemSettings.AutoSetVMTime == 0
                    || (SystemSettings.AutoSetVMTime == 2 && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10892), null)))
                {
                    wTimesu = calTimesu();
                    // Reverse of the above: (25 − 10) with multiplier 3 gives ATime 5.
                    MeiSubData.ATime = UiMessages.Waru0(MeiSubData.VMTime - MeiSubData.ADTime, wTimesu);
                }
            }
            // Records the current time as the baseline for the next call.
            NowInputRc.VMTime = MeiSubData.VMTime;

        }

        public void MCAHokanEnter(object sender, System.EventArgs e)
        {
            if (this.SelectedDMode == AlneNix.TDMode.New 
                || this.SelectedDMode == AlneNix.TDMode.Modi)
            {
                // Fills the storage drop-down lazily, only in New or Modi mode and only while the
                // list is empty; GQFNewRecord clears it for each new record.
                if (DropCombo.EditDbCmb0.Items.Count == 0)
                {
                    MCAHokanSet(MeiSubData.Code);
                }
            }
        }
        public void MCAHokanChange(object sender)
        {
            // Applies the storage default only when the input mode is aexpt.
            if (InptMode == InptType.aexpt)
            {
                AExpt_SetDefField("HOKAN", this.DropCombo.Text);
            }
        }
        /// <summary>
        /// Fills the defaults of a new detail record and snapshots it into NowInputRc. It returns
        /// immediately while the global TextReadWrite flag is set.
        /// </summary>
        public void GQFNewRecord(AlneNix.DataRowEditor DataSet)
        {
            string wNewOrder;

            if (AlneNix.AppGlobals.TextReadWrite)
                return;

            DoSetAPrice = true; // ::2.1.4.1承認要求
            //オーダー番号セット
            wNewOrder = this.UiMessages.GetSetLastOrder(this.Context.FormNumToOrderKind(), this.SystemSettings.MultiSetHandOrder);
            this.MeiSubData.IDate = AlneNix.AppGlobals.Today19S;    //着手日空白防止 2007/05/21
            // LastInputFDate is overwritten below whenever Context is not null.
            this.MeiSubData.FDate = this.LastInputFDate;   //返答日空白防止 2007/09/13

            //指図入力画面から呼ばれている場合
            if (AlneNix.TextExtensions.isNotNull(Context))
            {
                //返答日
                this.MeiSubData.FDate = Context.LastInputRc.FDate;
            }

            //担当者
            if (AlneNix.TextExtensions.isNotNull(Context))
            {
                this.MeiSubData.WMan = Context.LastInputRc.WMAN;
            }

            //担当者
            if (!AlneNix.AppGlobals.TextReadWrite)
            {
                if (base.Name == "ATAct" || base.Name == "AInpt" || base.Name == "ASing")
                {
                    if (AlneNix.TextExtensions.isNotNull(Context))
                        this.MeiSubData.MName = this.Context.LastInputRc.MNAME;
                }
            }

            // When no staff came from the last input and a system default exists, it uses that
            // default and looks up its name in the staff table; the name is copied only for the
            // three form names listed.
            if (this.Context.LastInputRc.WMAN == "" && AlneNix.TextExtensions.isNotNull(SystemSettings.WMan))
            {
                DataSet.WMan = this.SystemSettings.WMan;
                AlneNix.DataRowEditor wds = new AlneNix.DataRowEditor();
                wds.GetSQL("Select * from " + AlneNix.AppStartup.WManTbl + " where WMAN = " + AlneNix.AppStartup.LedgerDb.QuoteValue(this.SystemSettings.WMan));

                if (!AlneNix.AppGlobals.TextReadWrite)
                {
                    if (base.Name == "AInpt" || base.Name == "ATAct" || base.Name == "ASing")
                    {
                        if (wds != null)
                        {
                            DataSet.MName = wds.MName;
                        }
                    }
                }
            }
            this.MeiSubData.POrder = wNewOrder;
            this.MeiSubData.ProcessBranch = 0;
            this.MeiSubData.AccountClass = this.ModeSelector.Text;

            // The portion number (BUN) is normally the highest existing BUN below AkaDefBun for
            // this order, branch and batch, plus one. Example: existing BUN 1 and 2 give 3. Class
            // B items found with DoRirekiKo 1 instead use the current SAct portion plus BDefBun.
            if (this.MeiSubData.AccountClass == "B")
            {
                if (AlneNix.TextExtensions.isNotNull(this.MeiSubData.Code) && UserAccess.UAct_ItemData.FindCodeBumoH(this.MeiSubData.Code, this.MeiSubData.Bumo))
                {
                    // The DoSeiban and history flags are copied from the item only for batch
                    // number 0.
                    if (this.MeiSubData.BatchNumber == 0)
                    {
                        this.MeiSubData.DoSeiban = UserAccess.UAct_ItemData.DoSeiban;
                        this.MeiSubData.DoRirekiKo = UserAccess.UAct_ItemData.DoRirekiKo;
                        this.MeiSubData.DoRirekiOya = UserAccess.UAct_ItemData.DoRirekiOya;
                    }
                    //赤一行しか無い場合は（枝版、子方履歴依存）で決める
                    if (UserAccess.UAct_ItemData.DoRirekiKo == 1)
                    {
                        this.MeiSubData.Portion = this.SActDh.Database.Portion + SystemSettings.BDefBun;
                    }
                    else
                    {
                        this.MeiSubData.Portion = SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.SActTbl + " WHERE PORDER=" + SqlHelper.QuoteValue(this.MeiSubData.POrder) + " and PEDA=" + UiMessages.ConvS(this.MeiSubData.ProcessBranch, false) + " and KBAN=" + UiMessages.ConvS(this.MeiSubData.BatchNumber, false) + " and BUN<" + SystemSettings.AkaDefBun) + 1;
                    }
                }
                else
                {
                    this.MeiSubData.Portion = SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.SActTbl + " WHERE PORDER=" + SqlHelper.QuoteValue(this.MeiSubData.POrder) + " and PEDA=" + UiMessages.ConvS(this.MeiSubData.ProcessBranch, false) + " and KBAN=" + UiMessages.ConvS(this.MeiSubData.BatchNumber, false) + " and BUN<" + SystemSettings.AkaDefBun) + 1;
                }
            }
            else
            {
                this.MeiSubData.Portion = SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.SActTbl + " WHERE PORDER=" + SqlHelper.QuoteValue(this.MeiSubData.POrder) + " and PEDA=" + UiMessages.ConvS(this.MeiSubData.ProcessBranch, false) + " and KBAN=" + UiMessages.ConvS(this.MeiSubData.BatchNumber, false) + " and BUN<" + SystemSettings.AkaDefBun) + 1;
            }

            this.MeiSubData.FTime = UiMessages.FormatDateTime("HH:mm", System.DateTime.Now);

            //機種に応じて補正改訂を設定
            AKUBUSet(Context.OrgRc.Code, Context.OrgRc.Bumo, Context.OrgRc.AKubu2);

            //作業更新用暫定recordセット
            this.SetMentRc(MeiSubData, ref NowInputRc);
            this.DropCombo.EditDbCmb0.Items.Clear();
            InputingSActRc.Clear();

            UserAccess.UAct_ItemData.Clear();
        }
        /// <summary>
        /// Sets AccountClass and AccountClass2 from the item's defaults. When the item's default
        /// class is blank, a class is computed only if none is set. When the default is in
        /// ExceptKubuSet it overrides the current class; other defaults leave the class unchanged.
        /// Nothing happens when dCode is empty.
        /// </summary>
        public void AKUBUSet(string dCode, string dBumo, string dAkubu2)
        {
            //機種に応じて補正改訂を設定
            if (AlneNix.TextExtensions.isNotNull(dCode))
            {
                string aKubu = "";
                string aKubu2 = "";
                if (UserAccess.UAct_ItemData.FindCodeBumoH(dCode, dBumo, true))
                {
                    // The default class is upper-cased before use; the second class is copied as
                    // stored, and only when it is not blank.
                    aKubu = UserAccess.UAct_ItemData.DefaultAKu.ToUpper();
                    aKubu2 = UserAccess.UAct_ItemData.DefaultAKu2;
                }

                if (AlneNix.TextExtensions.isNull(aKubu.Trim()))
                {
                    if (AlneNix.TextExtensions.isNull(this.MeiSubData.AccountClass))
                    {
                        this.MeiSubData.AccountClass = CharKubu();
                    }
                }
                else if (AlneNix.TextExtensions.In(UiMessages.Character(aKubu), AlneNix.AppGlobals.ExceptKubuSet))
                {
                    //枝番制御しない品目は一時的にAKUBU=Hの作業もあり得る
                    this.MeiSubData.AccountClass = aKubu;
                }

                if (AlneNix.TextExtensions.isNotNull(aKubu2.Trim()))
                {
                    this.MeiSubData.AccountClass2 = aKubu2;
                }
            }
        }
        /// <summary>
        /// While the place field is editable, exactly one of the field button and the print menu is
        /// visible, chosen by whether dDoSeiban is in fbs_SeibanSet; when it is read-only, both
        /// keep their current visibility.
        /// </summary>
        protected void SetMeisaiPOrderBtn(int dDoSeiban)
        {
            if (!this.PlaceField._ReadOnly)
            {
                this.PlaceField.EditDbBtn0.Visible = AlneNix.TextExtensions.In(dDoSeiban, AlneNix.AppGlobals.fbs_SeibanSet);
                this.PrintMenu.Visible = AlneNix.TextExtensions.NotIn(dDoSeiban, AlneNix.AppGlobals.fbs_SeibanSet);
            }
        }
    }
}
