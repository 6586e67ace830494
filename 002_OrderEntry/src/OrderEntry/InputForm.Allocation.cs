/*
 * Handles the allocation side of the order-entry form: showing the previous process's result,
 * picking allocation rows, registering them and undoing them on cancel. ShowKoutMoto fills KoutDh
 * from the latest batch through a RecordSaver, and then either shows it for confirmation or
 * registers it at once. ShowHikiMoto stores the allocation keys in Context, loads candidate rows
 * into HActDh and opens DblPanelHikiMoto. BitBtnDoHikiClick locks and registers inside the named
 * transaction "AInpt_BitBtnTourokuClick" and decides in its finally block whether to commit or
 * roll back. DblPanelHikiMotoHeaderAftDblClick closes the panel, either rolling that transaction
 * back or deleting the manual allocations in a transaction of its own. The handlers share Context,
 * TourokuBtnClick, multiSelectMode and PanelHikimotoShowing, so the order in which they run
 * changes their results.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class InputForm : DataEntryForm
    {
        #region "工程元表示"
        /// <summary>
        /// Rechecks the batch's slip rows, leaves unless lastKoutData is the newest batch, then
        /// picks a source record by mode and copies it through RecordSaver.SaveRecords into KoutDh;
        /// pnlShow chooses between showing KoutDh and registering immediately.
        /// </summary>
        public void ShowKoutMoto(DataRowEditor lastKoutData, bool pnlShow = true)
        {
            SlipTable RireQry = new SlipTable();
            // Reads the slip rows for exactly the order, branch and batch of lastKoutData.
            RireQry.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, lastKoutData.BatchNumber, ""),false,null);
            string srErr = "";
            // Delete mode skips the new-record check; in other modes Context.NewRc is passed by
            // ref, so the check can replace it.
            if (GetDMode() != TDMode.Del) Context.NewActCheck(RireQry, ref Context.NewRc, GetDMode(), false, ref srErr);

            // A batch number of 0 always goes on; a positive one goes on only if it is the maximum
            // KBan, so batch 3 with a maximum of 5 returns with nothing changed.
            if (lastKoutData.BatchNumber > 0 && lastKoutData.BatchNumber != SqlHelper.GetMaxKBan(lastKoutData.POrder, lastKoutData.ProcessBranch, true)) return;

            var targetRecord = new DataRowEditor();
            // The "1=2" condition gives an empty result that carries only the SAct column layout.
            // Each source row is copied into it and, with the last process's values set, into
            // KoutDh.
            targetRecord.GetSQL("select * from " + AppStartup.SActTbl + " where 1=2",false,null);
            // Adds the single blank row that RecordSaver fills from each source row.
            targetRecord.AddRow(true);
            // The second argument is true only for the slip-header query in New mode and false for
            // both ActTable2 queries.
            Action<DataRowEditor, bool> DataSearch = new RecordSaver { Form = this, targetRecord = targetRecord, sourceRecord = lastKoutData }.SaveRecords;
            // In New mode the source is the slip header, batch 0, of the same order and branch.
            if (GetDMode() == TDMode.New)
            {
                var Header = new SlipTable();
                if (Header.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(lastKoutData.POrder, lastKoutData.ProcessBranch, 0),false,null))
                {
                    DataSearch(Header, true);
                }
            }
            else
            {
                if (GetDMode() == TDMode.MinusJitu)
                {
                    // Minus-result mode keys the SAct lookup on Context.AkaMotoRc rather than on
                    // lastKoutData.
                    var Act = new ActTable2();
                    if (Act.GetSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKB1Str(Context.AkaMotoRc.POrder, Context.AkaMotoRc.PEda, 0, Context.AkaMotoRc.Bun),false,null))
                    {
                        DataSearch(Act, false);
                    }
                }
                else
                {
                    var Act = new ActTable2();
                    // Other modes read the batch-0 SAct row for lastKoutData's order, branch and
                    // portion.
                    if (Act.GetSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKB1Str(lastKoutData.POrder, lastKoutData.ProcessBranch, 0, lastKoutData.Portion),false,null))
                    {
                        DataSearch(Act, false);
                    }
                }
            }
            // If the saver put nothing into KoutDh, nothing is shown and nothing is registered.
            if (KoutDh.Database.Table.Rows.Count == 0) return;
            if (pnlShow)
            {
                // Only the last flag depends on mode: it is true in Delete mode.
                KoutDh.SetReadOnlyAndColor(false, false, true, GetDMode() == TDMode.Del);
                actionBar.BtnDo.Enabled = true;
                actionBar.BtnCancel.Enabled = true;actionBar.Switch(true);
                KoutDh.MeisaiHyouji();
                return;
            }
            // With pnlShow false the registration runs directly, with no confirmation panel.
            OnRegisterClick(null, null);
        }

        #endregion

        #region "引当マスタ"
        //前工程、次工程の引当データの取得
        public void ShowHikiMoto(string dPOrder, int dEda = 0, int dBun = 0, string dWCode = "", int dKBan = 0, string dAKubu = "",
            int dDoSeiban = 0, int dDoRirekiOya = 0, bool Shorigo = false)
        {
            // The keys are written to the Hiki* fields, which BitBtnDoHikiClick and DoHikiotosi
            // later read back from Context.
            var daihyouRc = Context;
            daihyouRc.HikiOrder = dPOrder;
            daihyouRc.HikiEda = dEda;
            daihyouRc.HikiBun = dBun;
            daihyouRc.HikiWCode = dWCode;
            daihyouRc.HikiKBan = dKBan;
            daihyouRc.HikiAKubu = dAKubu;
            var cPorder_w = "";
            string cBun_w;
            // The BUN filter is added only for a non-zero dBun; for example dBun 2 gives "BUN=2
            // and ".
            if (dBun != 0) cBun_w = "BUN=" + dBun + " and ";
            else cBun_w = "";
            // With no order given, the filter narrows only on IDATE being null (plus MANUHIKI when
            // set below).
            if (TextExtensions.isNotNull(dPOrder))
            {
                // After processing, for kinds in SeikiHaneiSet with a real work code, only the
                // lowest KBan of that order, branch and work code goes on; any other batch returns
                // without loading.
                if (Shorigo && TextExtensions.In(dAKubu, AppGlobals.SeikiHaneiSet) && dWCode != "NONE" &&
                    dKBan != SqlHelper.GetInt("Select Min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(dPOrder) +
                                      " and PEDA=" + dEda + " and WCODE=" + SqlHelper.QuoteValue(dWCode))) return;
                // The fragment ends in " and " so that the IDATE null test can be appended
                // straight after it.
                cPorder_w = "PORDER=" + SqlHelper.QuoteValue(dPOrder) + " and PEDA=" + dEda + " and " + cBun_w + " WCODE=" +
                            SqlHelper.QuoteValue(dWCode) + " and ";
            }
            else cPorder_w = "";

            //手動引当で入力中の物が引当シンボルになるためフィルター
            if (GenrTourokuBtnClick) cPorder_w += AppStartup.LedgerDb.NotEqOrNull("MANUHIKI", "1") + " and ";

            // HActWhere carries the "Where" keyword for this query, while WhereOrgStr is stored
            // without it; DblPanelHikiMotoHeaderAftDblClick compares WhereOrgStr with WhereActStr
            // stripped of "Where" to decide whether to reload.
            string HActSql = HActDh.SelectOrgStr;
            var HActFrom = HActDh.FromOrgStr;
            string HActWhere = " Where " + cPorder_w + SqlHelper.IsNull("IDATE", false);
            HActDh.WhereOrgStr = " " + cPorder_w + SqlHelper.IsNull("IDATE", false);
            // The default order is by KEDA, HID and CODE; the two overrides below reorder by code
            // and source keys, or by HID descending.
            var HActOrderBy = " Order By h.KEDA,h.HID,h.CODE";
            if (dDoRirekiOya == 2 || TextExtensions.In(dDoSeiban, AppGlobals.fbs_SeibanSet))
                HActOrderBy = " Order By h.CODE,h.KEDA,h.IPORDER,h.IEDA,h.IBUN";
            else if (TextExtensions.In(dAKubu, AppGlobals.ExceptKubuSet)) HActOrderBy = " Order By h.KEDA,h.HID desc,h.CODE";
            // An empty load hides the panel only after processing; otherwise the panel still
            // opens, empty.
            if (!HActDh.GetData(HActSql, HActFrom, HActWhere, HActOrderBy) && Shorigo)
            {
                DblPanelHikiMoto.Visible = false;
                PanelHikimotoShowing = DblPanelHikiMoto.Visible;
                return;
            }

            // Visits each loaded row, starting from the current one, and blanks HOKAN wherever it
            // holds the default department value cDefBumo.
            do
            {
                if (HActDh.Database.FieldExist("HOKAN") && HActDh.Database.Hokan == AppGlobals.cDefBumo)
                    HActDh.Database.Hokan = "";
            } while (HActDh.Database.Next());

            // PanelHikimotoShowing is kept equal to the panel's actual visibility.
            DblPanelHikiMoto.Show();
            PanelHikimotoShowing = DblPanelHikiMoto.Visible;
            // After processing, the register button is disabled and the state combo enabled;
            // before processing it is the other way round.
            BtnTouroku00.Enabled = !Shorigo;
            EnabledCombo.Enabled = Shorigo;
            // After processing without a registration click, the combo is locked again and the
            // footer turns red with the combo text and a message.
            if (Shorigo && !TourokuBtnClick)
            {
                EnabledCombo.Enabled = false;
                FooterHikimoto.BackColor = Color.Red;
                UiMessages.MsgF(FooterHikimoto, StateCombo.Text + MessageTranslator.TransMsg(6953));
            }

			UiMessages.MsgF(Footer, Context.HikiOrder);
            // Rebuilds the IPORDER drop-down list only when that grid column is a combo column,
            // typed from HaData's IPORDER column.
            if (DblPanelHikiMoto.Visible && HActDh.Grid.Columns["IPORDER"] is DataGridViewComboBoxColumn)
            {
                var IPORDERClm = (DataGridViewComboBoxColumn)HActDh.Grid.Columns["IPORDER"];
                ClickInvoker.MentDDListForIPOrder(IPORDERClm, HaData.Table.Columns["IPORDER"].DataType);
            }
        }
        #endregion

        /// <summary>
        /// Commits pending grid edits, runs the pre-check, then locks and registers (or deducts
        /// allocations) in a transaction; the finally block commits and redisplays on success, or
        /// rolls back and reopens the panel on failure, then continues any multi-select run.
        /// </summary>
        public void BitBtnDoHikiClick(object sender, EventArgs e)
        {
            bool OKFlg = true;
            bool ErrFlg = false;

            // HikiGridのフォーカス抜けを強制する
            if (TextExtensions.In(HActDh.State, DataRowState.Modified, DataRowState.Added))
            {
                // Pending edits are written before any rows are read, so the check and the
                // registration see them.
                HActDh.DataKoushin();
            }
            ClickInvoker.GridState(HActDh);

            HActDh.Database.First();

            bool okSaihyouji;
            // The method leaves when the pre-check fails or there are no allocation rows; the
            // panel is hidden only when okSaihyouji is set or the rows are empty.
            if (!Context.MaeShori_DblPanelHikiTouroku(TourokuBtnClick, EnabledCombo.Enabled, out okSaihyouji) || !HActDh.Database.ExistRecord)
            {
                if (okSaihyouji || !HActDh.Database.ExistRecord)
                    DblPanelHikiMoto.Visible = false;
                return;
            }

            try
            {
                #region "ロック取得"

                // In Modify mode with registration, and in minus-result mode with registration and
                // KoutDh rows, no transaction is begun here and no locks are taken.
                if (!(SelectedDMode == TDMode.Modi && TourokuBtnClick) &&
                    !(KoutDh.Database.Table.Rows.Count > 0 && SelectedDMode == TDMode.MinusJitu && TourokuBtnClick))
                {
                    // Returning here still runs the finally block below with OKFlg true.
                    if (!UiMessages.CanJituInput(false))
                        return;

                    SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick");

                    if (TourokuBtnClick)
                    {
                        //手動引当伝票があったら、引当伝票のロックも取る
                        if (TextExtensions.isNotNull(HaData))
                        {
                            var Load = new HikiTable();
                            Load.GetSQL("select distinct CODE from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(Context.HikiOrder, Context.HikiEda, ""),false,null);
                            Load.First();
                            HaData.First();
                            // One slot for each distinct allocation code, one for each HaData row,
                            // and one for NewRc.Code; for example, 3 codes and 2 rows fill slots
                            // 0–2, 3–4 and 5.
                            string[] codes =
                                new string[Load.RecordCount + HaData.Table.Rows.Count + 1/* 親品目分、自工程品目分 */];
                            do codes[Load.CurrentIndex] = Load.Code; while (Load.Next());
                            do codes[Load.RecordCount + HaData.CurrentIndex] = HaData.Code; while (HaData.Next());
                            // HaData is rewound after the loop so that later code starts at its
                            // first row.
                            HaData.First();
                            codes[Load.RecordCount + HaData.Table.Rows.Count] = Context.NewRc.Code;

                            // A failed lock clears OKFlg, which leads the finally block to roll
                            // back and reopen the panel.
                            if (!SqlHelper.LockWithCodes(codes)) OKFlg = false;
                        }
                        else
                        {
                            // Without manual allocation rows, the lock is taken by the new
                            // record's code and the allocation order and branch.
                            if (!SqlHelper.LockWithHiki(Context.NewRc.Code, Context.HikiOrder, Context.HikiEda)) OKFlg = false;
                        }
                    }
                }

                #endregion

                if (OKFlg)
                {
                    if (TourokuBtnClick)
                    {
                        var CurMd = GetDMode();
                        // This path is taken when KoutDh holds rows for the same order and branch
                        // as MeiSubData.
                        if (KoutDh.Database.Table.Rows.Count > 0 && MeiSubData.POrder == KoutDh.Database.POrder && MeiSubData.ProcessBranch == KoutDh.Database.ProcessBranch)
                        {
                            if (CurMd == TDMode.New)
                            {
                                // Inside this New-mode branch CurMd is never Modi, so regist is
                                // false and MeiSubData is registered with true.
                                var regist = CurMd == TDMode.Modi && MeiSubData.BatchNumber ==
                                    SqlHelper.GetMaxKBan(MeiSubData.POrder, MeiSubData.ProcessBranch, true);
                                Context.MentSAct(MeiSubData, CurMd, !regist);
                                // The swap has to come after MeiSubData is registered: OrgRc,
                                // NewRc and PlanData are switched to the previous-process records
                                // before KoutDh is registered.
                                Context.OrgRc = Context.OrgKMotoRc;
                                Context.SetMentRc(KoutDh.Database, ref Context.NewRc);
                                Context.PlanData = Context.KoutMotoPlanData;
                                Context.MentSAct(KoutDh.Database, CurMd, true);
                            }
                            else if (Context.HikiKBan == 0)
                            {
                                // When no allocation batch is set, only KoutDh is registered,
                                // using the previous-process records.
                                Context.OrgRc = Context.OrgKMotoRc;
                                SetMentRc(KoutDh.Database, ref Context.NewRc);
                                Context.PlanData = Context.KoutMotoPlanData;
                                Context.MentSAct(KoutDh.Database, CurMd, true);
                            }
                            else if (CurMd == TDMode.Modi && Context.OrgRc.Jitu < Context.NewRc.Jitu)
                            {
                                // Here HikiKBan is non-zero, so regist is false: MeiSubData is
                                // registered with true and KoutDh with false.
                                var regist = Context.HikiKBan == 0;
                                Context.MentSAct(MeiSubData, CurMd, !regist);
                                Context.OrgRc = Context.OrgKMotoRc;
                                SetMentRc(KoutDh.Database, ref Context.NewRc);
                                Context.PlanData = Context.KoutMotoPlanData;
                                Context.MentSAct(KoutDh.Database, CurMd, regist);
                            }
                            else
                            {
                                // regist is false here as well; PlanData is set to
                                // LastKoutPlanData and only MeiSubData is registered.
                                var regist = Context.HikiKBan == 0;
                                Context.PlanData = Context.LastKoutPlanData;
                                Context.MentSAct(MeiSubData, CurMd, !regist);
                            }
                            actionBar.Switch(false);
                        }
                        else
                        {
                            // Left empty unless SubDh, its user filter and MeiSubData are all set;
                            // when built, it selects MeiSubData's batch and portion under alias
                            // "s", followed by SubDh's original where and group-by.
                            var WhereXから実績Db_OrderByXX = "";
                            if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.isNotNull(MeiSubData))
                            {
                                WhereXから実績Db_OrderByXX = SubDh.SelectActStr + SubDh.FromActStr + " where " +
                                                           SqlHelper.MakePOrderEKBStr(MeiSubData.POrder, MeiSubData.ProcessBranch,
                                                               MeiSubData.BatchNumber, MeiSubData.Portion, "s") + " and " + SubDh.WhereOrgStr +
                                                           SubDh.GroupByOrgStr;
                            }

                            Context.MentSAct(MeiSubData, CurMd, true, false, false, null, WhereXから実績Db_OrderByXX, SubDh.WhereOrgStr, SubDh.UserWhereStr);
                        }
                        // Runs only after a registration path, never after a plain allocation
                        // deduction.
                        ChakushuTorikesiAftBunNou();
                    }
                    else
                    {
                        // Without a registration click, the deduction's result becomes OKFlg, and
                        // its follow-up step runs whatever that result is.
                        OKFlg = UserAccess.DoHikiotosi(Footer, Context.HikiOrder, Context.HikiEda, Context.HikiBun, Context.HikiWCode, this,
                            IsConfirmMode, Context.IkkatuBtnClick, false, false, Context.OrgRc, Context.NewRc, TDMode.New);
                        Context.DoHikiotosi_AtoShori(Context.HikiOrder, Context.HikiEda, Context.HikiBun, Context.HikiWCode, Context.HikiKBan,
                            Context.HikiAKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, this, UserAccess.NeedShowHiki_on_DoHikiotosi);
                    }
                }
            }
            catch (Exception ex)
            {
                // ErrFlg records that this block has already rolled back, so the finally block
                // does not roll back a second time.
                OKFlg = false;
                ErrFlg = true;
                ((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");
                AppStartup.Err.Show(MessageTranslator.TransMsg(30446), ex, 0);
            }
            finally
            {
                // Add is enabled only in New mode and outside the ainpt and kinpt input modes.
                BtnAdd00.Enabled = TextExtensions.NotIn(InptMode, InptType.ainpt, InptType.kinpt) &&
                    SelectedDMode == TDMode.New;

                if (OKFlg)
                {
                    SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");

                    // Because && binds tighter than ||, the redisplay runs when the grid has no
                    // multi-select, or when at most one row is selected and multiSelectMode is
                    // neither 1 nor 2.
                    if (!MainDh.Grid.MultiSelect ||
                        MainDh.Grid.SelectedRows.Count <= 1 && !TextExtensions.In(multiSelectMode, 1, 2))
                    {
                        try
                        {
                            Redisplay(0);
                        }
                        catch (Exception ex)
                        {
                            AppStartup.Err.Show(MessageTranslator.TransMsg(41117),
                                ex, 0);
                        }
                    }
                }
                else
                {
                    // The protect-mode warning is shown once, and then the flag is cleared.
                    if (AppGlobals.ProtectMode)
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(10271) + "\r\n" + MessageTranslator.TransMsg(10272),
                            null, null);
                        AppGlobals.ProtectMode = false;
                    }

                    if (!ErrFlg) ((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");

                    // On failure, registration mode is forced and the panel reopened in
                    // after-processing state from NewRc's keys.
                    TourokuBtnClick = true;

                    ShowHikiMoto(Context.NewRc.POrder, Context.NewRc.PEda, Context.NewRc.Bun, Context.NewRc.WCode,
                        Context.NewRc.KBan, Context.NewRc.AKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, true);
                    ClickInvoker.Click(DblPanelHikiMoto.BtnClose, true); // 手動引当でイジれるように
                }

                // The register button is enabled exactly when the allocation panel is hidden.
                BtnTouroku00.Enabled = !DblPanelHikiMoto.Visible;
                FooterHikimoto.BackColor = SystemColors.ButtonFace;
                UiMessages.MsgFClear(FooterHikimoto);
                FooterKmoto.BackColor = SystemColors.ButtonFace;
                UiMessages.MsgFClear(FooterKmoto);

                // Once the panel is closed, the button caption is reset, the source record cleared
                // and SubDh emptied.
                if (!DblPanelHikiMoto.Visible)
                {
                    BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                    Context.MotoRc.Clear();
                    SubDh.GetNoRecord();
                }

                if (SelectedDMode == TDMode.Modi)
                    GenrTourokuBtnClick = false;

                // Mode 1 continues the grid multi-select run.
                if (MainDh.Grid.MultiSelect && multiSelectMode == 1)
                {
                    BitBtnTourokuClick_for_GridMultiSelect();
                }
                //登録する一括登録の場合
                else if (multiSelectMode == 2)
                {
                    // multiSelectMode and TourokuBtnClick are reset before the call, so this block
                    // does not start it again.
                    multiSelectMode = 0;
                    TourokuBtnClick = false;
                    BitBtnIkkatuClick_NewForMulti(true);
                }
            }
        }

        public void BitBtnHikiCancelClick(object sender, EventArgs e)
        {
            // Logs the button title with a message, closes the panel, and re-enables the action
            // bar's buttons if the bar is visible.
            AppStartup.Log.Write(0, "[" + BtnTitle00.Text + MessageTranslator.TransMsg(44497), false);
            ClickInvoker.Click(DblPanelHikiMoto.BtnClose, true);

            if (actionBar.Visible)
            {
                actionBar.BtnDo.Enabled = true;
                actionBar.BtnCancel.Enabled = true;
            }
        }
        //引当元画面を閉じるボタン
        public void HikiMoto_BtnClose_Click(object sender, EventArgs e)
        {
            // Runs the close handling with its default of redisplaying afterwards.
            DblPanelHikiMotoHeaderAftDblClick();
        }

        /// <summary>
        /// Reverses the amount credited to the source record of HaData's current row when a manual
        /// allocation is cancelled; it subtracts from KariUVol on a batch-0 SAct row for "S" or on
        /// a PAct row for "P", and warns if no source is found.
        /// </summary>
        public void RireHikiateKaijyo_On_TourokuCancel(int dRirekiOya)
        {
            // Minus-result mode leaves every amount as it is.
            if (SelectedDMode == TDMode.MinusJitu)
            {
                // 手動引当品に対するマイナス実績では引当処理をスルー
                return;
            }

            // Only history-child rows, or rows whose DoSeiban is in temp_fbs_SeibanSet, have
            // anything to reverse.
            if (HaData.DoRirekiKo == 1 || TextExtensions.In(HaData.DoSeiban, AppGlobals.temp_fbs_SeibanSet))
            {
                // Reads the picked quantity of this allocation by its HID.
                var Picks = SqlHelper.GetDcm("Select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(HaData.HID, false));
                // No reversal when the parent mode is 2 on a child row, or when something is
                // picked and the row either is not a child or points to its own order and branch
                // with a PAct row of this HID and the listed price or seiban conditions hold.
                if ((dRirekiOya == 2 && HaData.DoRirekiKo == 1) ||
                    Picks > decimal.Zero &&
                    (HaData.DoRirekiKo != 1 || HaData.POrder == HaData.iPOrder && HaData.ProcessBranch == HaData.iEda &&
                     TextExtensions.isNotNull(
                         SqlHelper.GetStr("Select PORDER from " + AppStartup.PActTbl + " where" +
                                  SqlHelper.MakePOrderECodeBStr(HaData.iPOrder, HaData.iEda, HaData.Code, HaData.iBun) + " and HID=" +
                                  HaData.HID)) &&
                     (!SystemSettings.RirekiHikiateByKeshikomi ||
                      TextExtensions.In(HaData.DoSeiban, AppGlobals.fbs_SeibanSet) || HaData.UnitPrice <= decimal.Zero ||
                      HaData.UnitPrice >= HaData.OriginalUnitPrice)))
                {
                    return;
                }

                var HikiotosuDB = new ActTable2();
                var NyukinDB = new PActBusiness();
                var NyukinDB2 = new PActBusiness();
                // Reversal needs a source order and an OriginalUnitPrice whose absolute value is
                // above the Gosa tolerance.
                if (TextExtensions.isNotNull(HaData.iPOrder) && Math.Abs(HaData.OriginalUnitPrice) > SystemSettings.Gosa)
                {
                    // For source "S", the batch-0 act row of iPOrder, iEda and iBun loses the
                    // whole OriginalUnitPrice from KariUVol.
                    if (HaData.fromPS == "S" && HikiotosuDB.FindPOrderEdaKBanBun(HaData.iPOrder, HaData.iEda
                        , 0, HaData.iBun))
                    {
                        HikiotosuDB.KariUVol -= HaData.OriginalUnitPrice;
                        HikiotosuDB.Post();
                        return;
                    }
                    if (HaData.fromPS == "P")
                    {
                        var srcFrom = "Select * from " + AppStartup.PActTbl + " where" +
                                      SqlHelper.MakePOrderECodeBStr(HaData.iPOrder, HaData.iEda, HaData.Code, HaData.iBun);
                        if (NyukinDB.GetSQL(srcFrom, false, null))
                        {
                            // For self-referencing children settled by keshikomi at a reduced
                            // price, only the PAct row with this HID is reduced, by
                            // UiMessages.Large of zero and OriginalUnitPrice minus the
                            // allocation's KVOL-TJITU.
                            if (SystemSettings.RirekiHikiateByKeshikomi && HaData.DoSeiban == 0 &&
                                dRirekiOya == 1 &&
                                HaData.DoRirekiKo == 1 && HaData.UnitPrice < HaData.OriginalUnitPrice &&
                                HaData.POrder == HaData.iPOrder &&
                                HaData.ProcessBranch == HaData.iEda)
                            {
                                if (NyukinDB2.GetSQL(srcFrom + " and HID=" + HaData.HID, false, null))
                                {
                                    NyukinDB2.KariUVol -= UiMessages.Large(decimal.Zero,
                                        HaData.OriginalUnitPrice -
                                        SqlHelper.GetDcm("select KVOL-TJITU from " + AppStartup.HikiTbl + " where HID=" +
                                                 HaData.HID));
                                    NyukinDB2.Post();
                                    return;
                                }
                            }
                            // Otherwise the first matching PAct row loses the whole
                            // OriginalUnitPrice.
                            NyukinDB.KariUVol -= HaData.OriginalUnitPrice;
                            NyukinDB.Post();
                            return;
                        }
                    }
                    // Reached when no source row was found; the message lists code, order, branch,
                    // portion and source kind.
                    Msg(MessageTranslator.TransMsg(38737) +
                        "\r\n" +
                        MessageTranslator.TransMsg(1612) +
                        HaData.Code + " " + MessageTranslator.TransMsg(34927)
                        + HaData.iPOrder + " " + MessageTranslator.TransMsg(34928)
                        + UiMessages.ConvS(HaData.iEda, false) + " " + MessageTranslator.TransMsg(34929)
                        + UiMessages.ConvS(HaData.iBun, false) + " " + MessageTranslator.TransMsg(16862)
                        + HaData.fromPS);
                }
            }
        }

        /// <summary>
        /// Closes the allocation panel; after a registration it either rolls back the open Modify
        /// transaction or deletes the manual allocations and recomputes HIKIKU 9 rows, and it
        /// returns false on rollback or error.
        /// </summary>
        public bool DblPanelHikiMotoHeaderAftDblClick(bool DoSaihyouji = true)
        {
            int cDorirekiOya;
            bool FirstOpen;
            bool ReturnBool = true;
            bool OpenFlag = true;

            // HikiGridのフォーカス抜けを強制する
            if (TextExtensions.In(HActDh.State, DataRowState.Modified, DataRowState.Added))
            {
                HActDh.DataKoushin();
            }

            if (TourokuBtnClick)
            {
                // The undo work runs only when this form is the current one or one of the listed
                // form instances.
                if (TextExtensions.In(this, Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance))
                {
                    // A disabled register button means the panel was opened by a registration that
                    // is still pending.
                    if (!BtnTouroku00.Enabled)
                    {
                        // In Modify mode the registration transaction is still open, so rolling it
                        // back is the whole undo.
                        if (SelectedDMode == TDMode.Modi && SqlHelper.InTrans())
                        {
                            if (AppGlobals.ProtectMode)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(10271) + "\r\n" + MessageTranslator.TransMsg(10272),
                                    null);
                                AppGlobals.ProtectMode = false;
                            }

                            ((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");
                            FooterHikimoto.BackColor = SystemColors.ButtonFace;
                            UiMessages.MsgFClear(FooterHikimoto);
                            FooterKmoto.BackColor = SystemColors.ButtonFace;
                            UiMessages.MsgFClear(FooterKmoto);
                            ReturnBool = false;
                        }
                        else
                        {
                            // Otherwise the undo runs in a transaction of its own, named by a
                            // translated message.
                            String trName = MessageTranslator.TransMsg(34858);

                            try
                            {
                                SqlHelper.BeginTrans(trName);
                                HikiCancelClick = true;
                                // DORIREKIOYA from the slip header decides the reversal rules and
                                // whether child rows are deleted.
                                cDorirekiOya = SqlHelper.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where PORDER=" +
                                                        SqlHelper.QuoteValue(Context.NewRc.POrder) + " and PEDA=" + Context.NewRc.PEda);
                                // Reloads HActDh with its original query when the active filter
                                // has drifted from the one ShowHikiMoto stored.
                                if (HActDh.WhereOrgStr.Trim() !=
                                    TextExtensions.DelHeadStr(HActDh.WhereActStr.Trim(), "Where", true).Trim())
                                {
                                    HActDh.GetData(HActDh.SelectOrgStr, HActDh.FromOrgStr, HActDh.WhereOrgStr,
                                        HActDh.OrderByOrgStr);
                                }

                                // Each pass rewinds HaData, reverses the first row's amounts and
                                // deletes a record through HActDh, until HaData reports no record.
                                while (HaData.ExistRecord)
                                {
                                    HaData.First();
                                    RireHikiateKaijyo_On_TourokuCancel(cDorirekiOya);
                                    HActDh.DeleteRecord();
                                }

                                // Parent mode 2 also deletes the order's child allocation rows
                                // that have no IDATE.
                                if (cDorirekiOya == 2)
                                {
                                    SqlHelper.ExeSQL("delete from " + AppStartup.HActTbl + " where PORDER=" +
                                             SqlHelper.QuoteValue(Context.NewRc.POrder) + " and PEDA=" + Context.NewRc.PEda +
                                             " and BUN=" + Context.NewRc.Bun + " and DORIREKIKO=1 and " +
                                             SqlHelper.IsNull("IDATE", false));
                                }

                                // HikiCancelClick is true only while the rows are being deleted.
                                HikiCancelClick = false;
                                if (UserAccess.UAct_HikiData.GetSQL("Select * from " + AppStartup.HikiTbl + " where PORDER=" +
                                                            SqlHelper.QuoteValue(MeiSubData.POrder) + " and PEDA=" +
                                                            MeiSubData.ProcessBranch + " and HIKIKU=9", false, null))
                                {
                                    do
                                    {
                                        // The lot size and first-open flag from the code and
                                        // department feed UseHikiVol, which gives the quantity
                                        // kang to give back.
                                        decimal cLots = SqlHelper.GetHikiLotsFloat(UserAccess.UAct_HikiData.Code,
                                            UserAccess.UAct_HikiData.Bumo, out FirstOpen);
                                        decimal kang = SqlHelper.UseHikiVol(Context.PlanData.KeyVolume, UserAccess.UAct_HikiData.KeyVolume,
                                            MeiSubData.UnitPrice, cLots, FirstOpen);
                                        // Gives TJITU back but keeps it between zero and
                                        // KeyVolume: with KeyVolume 10 and TJITU 8, kang 3 gives
                                        // 5, kang 9 gives 0, and with TJITU 15, kang 2 gives 10.
                                        SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " Set TJITU=" +
                                                 SqlHelper.SQL.Case("",
                                                     " when ((" + UserAccess.UAct_HikiData.KeyVolume +
                                                     ">0 and TJITU - " + SqlHelper.ParenthesizeNumber(kang) + "<=0) or (" +
                                                     UserAccess.UAct_HikiData.KeyVolume + "<0 and TJITU - " +
                                                     SqlHelper.ParenthesizeNumber(kang) + ">=0)) then 0 when ABS(" +
                                                     UserAccess.UAct_HikiData.KeyVolume + ")<ABS(TJITU-" +
                                                     SqlHelper.ParenthesizeNumber(kang) + ") then " + UserAccess.UAct_HikiData.KeyVolume,
                                                     "TJITU-" + SqlHelper.ParenthesizeNumber(kang)) + SqlHelper.SetInputDate(false)
                                                 + " where HID=" + UserAccess.UAct_HikiData.HID);
                                    } while (UserAccess.UAct_HikiData.Next());
                                }

                                SqlHelper.EndTrans(trName);
                                ReturnBool = true;
                            }
                            catch (Exception ex)
                            {
                                // On error the transaction is rolled back and the panel is tagged
                                // NoClose and reopened, so the method reports failure with the
                                // panel still open.
                                SqlHelper.RBTransErr(trName, ex);
                                DblPanelHikiMoto.Tag = AppGlobals.NoClose;
                                DblPanelHikiMoto.Switch(true);
                                OpenFlag = false;
                                ReturnBool = false;
                            }
                        }
                    }
                }

                if (TextExtensions.In(this, Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance))
                {
                    PanelHikimotoShowing = !OpenFlag;
                }

                if (DoSaihyouji)
                {
                    // Redisplays when no rows are selected or no multi-select run is active.
                    if (MainDh.Grid.SelectedRows.Count == 0 || multiSelectMode == 0)
                        try
                        {
                            Redisplay(0);
                        }
                        catch (Exception ex)
                        {
                            AppStartup.Err.Show(MessageTranslator.TransMsg(41117),
                                ex, 0);
                        }
                }
            }

            // Without a registration click OpenFlag stays true, so the button is enabled and the
            // panel is marked as not showing.
            BtnTouroku00.Enabled = OpenFlag;
            PanelHikimotoShowing = !OpenFlag;

            if (SelectedDMode == TDMode.Modi)
                GenrTourokuBtnClick = false;

            if (DoSaihyouji)
            {
                if (MainDh.Grid.MultiSelect && multiSelectMode == 1)
                {
                    // The panel is tagged NoClose before the multi-select run continues.
                    DblPanelHikiMoto.Tag = AppGlobals.NoClose;
                    BitBtnTourokuClick_for_GridMultiSelect();
                }
                else if (multiSelectMode == 2)
                {
                    TourokuBtnClick = false;
                    multiSelectMode = 0;
                    BitBtnIkkatuClick_NewForMulti(true);
                }
            }

            return ReturnBool;
        }

        protected void KarivolReset(DataRowEditor PlanData)
        {
            // Clears KARIVOL on the slip rows matching the plan data's order, branch and batch.
            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SlipTbl + " set KARIVOL=0 where PORDER=" +
                                SqlHelper.QuoteValue(PlanData.POrder) + " and PEDA=" + PlanData.ProcessBranch + " and KBAN=" +
                                PlanData.BatchNumber);
        }

        protected void ChakushuTorikesiAftBunNou()
        {
            // The conditions are tested in order, so the grid Locate is reached only for ASingForm
            // in New mode with the setting on and remaining KVOL-TJITU above zero on a batch with
            // BDATE set.
            if (TextExtensions.In(this, ASingForm.Instance) && SelectedDMode == TDMode.New &&
                SystemSettings.ChakushuTorikesiAftBunNou &&
                SqlHelper.GetDcm("Select KVOL-TJITU from " + AppStartup.SlipTbl + " where" +
                         " PORDER=" + SqlHelper.QuoteValue(Context.NewRc.POrder) +
                         " and PEDA=" + Context.NewRc.PEda +
                         " and KBAN=" + Context.NewRc.KBan +
                         " and " + SqlHelper.IsNotNull("BDATE", false)) > decimal.Zero &&
                MainDh.Grid.Locate("PORDER,PEDA,KBAN", Context.NewRc.POrder, Context.NewRc.PEda, Context.NewRc.KBan))
            {
                ((ASingForm) this).Chakushu(true, false);
            }
        }

        public void BitBtnCancelClick(object sender, EventArgs e)
        {
            // The source record is cleared only in New mode; Modify and Delete only cancel SubDh's
            // edits.
            if (SelectedDMode == TDMode.New)
            {
                SubDh.CancelEdit();
                Context.MotoRc.Clear();
            }
            else if (SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del)
            {
                SubDh.CancelEdit();
            }

            // Whatever the mode, the master check is cleared, SubDh emptied, both kind groups
            // reset and the order button set to state 0.
            SubDh.ClearMasterCheck();
            SubDh.GetNoRecord();

            ClickInvoker.ZokuseiSet(aKubuGroupPrimary);
            ClickInvoker.ZokuseiSet(aKubuGroupSecondary);
            SetMeisaiPOrderBtn(0);

            BtnAdd00.Enabled =
                TextExtensions.NotIn(InptMode, InptType.ainpt, InptType.kinpt) &&
                SelectedDMode == TDMode.New;
        }

        public void BitBtnKariClick(object sender, EventArgs e)
        {
            // Delegates to DblPanelKarisuu.Switch with no argument.
            DblPanelKarisuu.Switch();
        }
    }
}
