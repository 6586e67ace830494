/*
 * Handles the category toggle buttons of the input form and its record-level button overrides.
 * OnModeSelected unchecks the other buttons in both toolbars and reads a category code from the
 * clicked button. It then switches InptMode, stores the code in SessionState and, in New mode,
 * syncs ModeSelector with the multi-select and add buttons. The delete override replaces the base
 * delete for HActDh rows whose AccountClass is in either of two global sets. Inside one
 * transaction it lowers KARIUVOL, then deletes or updates the row. Each_Shown resets the grids and
 * checked state once CaleOpened is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace OrderEntry
{
    public partial class InputForm : DataEntryForm
    {
        /// <summary>
        /// Sender must be a MacroButton, or the cast in GetAKubu's argument throws.
        /// </summary>
        private void OnModeSelected(object sender, System.EventArgs e)
        {
            SingleButtonToolBar primaryBar = aKubuGroupPrimary;
            SingleButtonToolBar secondaryBar = aKubuGroupSecondary;
            // Captured before SetInptMode so later branches can tell a change into or out of
            // aexpt/kexpt.
            var previousMode = InptMode;
            List<SingleButtonToolBar> bars = new List<SingleButtonToolBar>();
            bars.Add(primaryBar);
            bars.Add(secondaryBar);
            // UncheckOthers gets each of the two toolbars in turn with the clicked button.
            for (int i = 0; i <= bars.Count - 1; i++)
            {
                var bar = bars[i];
                HandlerCache.Instance.UncheckOthers(bar, sender);
            }

            string aKubu = GetAKubu((MacroButton)sender);

            //Why：ｺｰﾄﾞを選択しなおして、区分を'T'に直した時にDblPanelHikiMotoが開いていない
            if ((DblPanelHikiMoto.Visible && ModeSelector.Text == "K" || !aKubu.In("J", "N", "F", "T")))
            {
                // The block runs when the panel is visible while ModeSelector is K, or when the
                // code is none of J, N, F, T; && binds before ||. Returning leaves InptMode and
                // ModeSelector unchanged, though the toolbars were already unchecked above.
                if (!DblPanelHikiMotoHeaderAftDblClick(false))
                {
                    return;
                }

                DblPanelHikiMoto.Switch(false);
            }

            SetInptMode(aKubu);
            if ((InptMode == InptType.ainpt | InptMode == InptType.kinpt))
            {
                // ainpt/kinpt remember the code only outside loading, while aexpt/kexpt always
                // store it in a separate field.
                if (!isLoading)
                {
                    SessionState.LastInputAKubu = aKubu;
                }
            }
            else if ((InptMode == InptType.aexpt | InptMode == InptType.kexpt))
            {
                SessionState.LastInputAKubu_AExpt = aKubu;
            }

            if (SelectedDMode == TDMode.New)
            {
                if (ModeSelector.Text != aKubu)
                {
                    string oldText = ModeSelector.Text;
                    ModeSelector.Text = aKubu;

                    if (!isLoading)
                    {
                        // Redisplay only when moving into or out of K or M: J to K redisplays, J
                        // to N does not.
                        if ((oldText.In("K", "M") | aKubu.In("K", "M")))
                        {
                            Redisplay((int)SelectedDMode);
                        }
                    }
                }

                if ((InptMode == InptType.aexpt | InptMode == InptType.kexpt))
                {
                    //AEXPTの間は複数選択入力させない
                    BarMultiSelect.BtnV.Checked = false;
                    BarMultiSelect.BtnV.Enabled = false;

                    // A fresh record is prepared when SubData has no Code or the previous mode was
                    // ainpt/kinpt. Otherwise the current record keeps its data and only gets the
                    // new AccountClass and a detail refresh.
                    if (SubData.Code.isNull() || (previousMode == InptType.ainpt | previousMode == InptType.kinpt))
                    {
                        Context.OrgActrc.Clear();
                        PrepareNewRecord();
                    }
                    else
                    {
                        SubData.AccountClass = aKubu;
                        SubDh.MeisaiHyouji();
                    }
                }
                else if ((previousMode == InptType.aexpt | previousMode == InptType.kexpt))
                {
                    //AEXPTをC以外にしたらCancel00Clickを実行する。
                    ClickInvoker.Click(BtnCancel00, true);
                    // Undoes the disable applied while in aexpt/kexpt.
                    BarMultiSelect.BtnV.Enabled = true;
                }
            }
            else if ((SelectedDMode == TDMode.Modi && !MeiSubData.POrder.isNull() && !MeiSubData.Code.isNull()))
            {
                if (MeiSubData.AccountClass != aKubu)
                {
                    ModeSelector.Text = aKubu;
                }
            }

            ApplyReadOnlyRules();
            // Add is enabled only in New mode under aexpt or kexpt.
            BtnAdd00.Enabled = (SelectedDMode == TDMode.New) && ((InptMode == InptType.aexpt) | (InptMode == InptType.kexpt));
        }

        /// <summary>
        /// Does nothing in design mode or until CaleOpened is set.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            //Ctor内でShow()したUIの後にそのUIを操作するとハマるので、このようにフラグで操作タイミングをコントロールしてます。
            if (DesignMode | !CaleOpened)
            {
                return;
            }

            if (ReferenceEquals(this, ASingForm.Instance))
            {
                checkModiMode._Hint = MessageTranslator.TransMsg(43588);
                // Checked state is tested first so the click is issued only when the box is
                // unchecked.
                if (!checkModiMode.BtnV.Checked)
                {
                    ClickInvoker.Click(checkModiMode.BtnV, true);
                }
                ASingForm.Instance.BtnOrder.Checked = false;
            }

            //Why: ﾄﾗﾝ起動直後にﾊﾝｶｸが表示されているとその後のｺｰﾄﾞ指定で再表示しない
            SActDh.Grid.Visible = false;
            SubDh.Grid.Visible = false;
            SetAKubuChecked();

            alwaysShowCheck.Checked = false;
            AlwaysShowHikiPnl = false;
        }

        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            base.Dh_Cancel_Click(sender, e);
            // The extra refresh after the base cancel applies only to HActDh.
            if (GetDh(sender) == HActDh)
            {
                GQFHActAfterScroll(null, null);
            }
        }

        public override void Dh_Del_Click(object sender, EventArgs e)
        {
            // `|` binds tighter than `&&`, so the sender must be HActDh and AccountClass must be
            // in either set; every other case falls to the base delete.
            if (GetDh(sender) == HActDh && HaData.AccountClass.In(AppGlobals.SeikiHaneiSet) | HaData.AccountClass.In(AppGlobals.ExceptHikiAriKubuSet))
            {
                // A DoRirekiOya of 2 blocks the delete with a message and no changes.
                if (SubDh.Database.DoRirekiOya == 2)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(39606), null, null);
                    return;
                }

                string msg = MessageTranslator.TransMsg(38255) + " " + MessageTranslator.TransMsg(12860) + HaData.POrder + " " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(HaData.ProcessBranch, false) + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(HaData.Portion, false) + " " + MessageTranslator.TransMsg(395) + HaData.Code;
                bool deleteRow = false;
                // A zero UnitPrice means the row itself is removed; otherwise it is kept and
                // updated with OriginalUnitPrice zeroed. The message is swapped only when
                // OriginalUnitPrice is nonzero.
                if (HaData.UnitPrice == 0)
                {
                    deleteRow = true;
                    if (HaData.OriginalUnitPrice != 0)
                    {
                        msg = MessageTranslator.TransMsg(10823) + " " + MessageTranslator.TransMsg(12860) + HaData.POrder + " " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(HaData.ProcessBranch, false) + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(HaData.Portion, false) + " " + MessageTranslator.TransMsg(395) + HaData.Code;
                    }
                }

                // A removable row with zero OriginalUnitPrice is deleted without prompting; all
                // others need confirmation.
                if (deleteRow && HaData.OriginalUnitPrice == 0 || UiMessages.MsgDlg(msg, null))
                {
                    try
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38256), true);
                        SqlHelper.LockWithCode(HaData.Code, true);
                        if (HaData.iPOrder.isNotNull())
                        {
                            if (HaData.DoRirekiKo == 1 | HaData.DoSeiban.In(AppGlobals.fbs_SeibanSet))
                            {
                                //--- 実荷在庫減らす
                                decimal reduceQty = HaData.OriginalUnitPrice;
                                // On the same order and branch as the source, only the released
                                // part is taken off. OriginalUnitPrice 10 with UnitPrice 4 gives
                                // 6, and UnitPrice 0 or at least 10 gives 0. On a different source
                                // the full 10 is taken.
                                if (HaData.POrder == HaData.iPOrder && HaData.ProcessBranch == HaData.iEda)
                                {
                                    if (HaData.UnitPrice > 0 && HaData.UnitPrice < HaData.OriginalUnitPrice)
                                    {
                                        reduceQty = HaData.OriginalUnitPrice - HaData.UnitPrice;
                                    }
                                    else
                                    {
                                        reduceQty = 0;
                                    }
                                }

                                // S rows adjust SActTbl keyed by order, branch and iBun; others
                                // adjust PActTbl, also keyed by Code.
                                if (HaData.fromPS == "S")
                                {
                                    SqlHelper.ExeSQL("Update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.KakkoF(reduceQty) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKBStr(HaData.iPOrder, HaData.iEda, 0, HaData.iBun, ""));
                                }
                                else
                                {
                                    SqlHelper.ExeSQL("Update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + SqlHelper.KakkoF(reduceQty) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderECodeBStr(HaData.iPOrder, HaData.iEda, HaData.Code, HaData.iBun, ""));
                                }
                            }
                        }

                        // Zeroed before DeleteRecord or Update, so a kept row is saved with no
                        // original quantity.
                        HaData.OriginalUnitPrice = 0;
                        if (deleteRow)
                        {
                            HActDh.DeleteRecord();
                        }
                        else
                        {
                            HaData.Update(false, "", false, false);
                        }

                        SqlHelper.EndTrans(MessageTranslator.TransMsg(38256));
                        // The flag is cleared before reloading so one delete triggers one reload;
                        // otherwise only calculated fields are refreshed.
                        if (DoRedisplay)
                        {
                            DoRedisplay = false;
                            HActDh.GetData();
                        }
                        else
                        {
                            HActDh.CallCalcFields(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure after BeginTrans rolls back under the same transaction
                        // label, including the KARIUVOL update.
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(38256), ex);
                    }
                }
            }
            else
            {
                base.Dh_Del_Click(sender, e);
            }
        }

        public override void Dh_Copy_Click(object sender, EventArgs e)
        {
            base.Dh_Copy_Click(sender, e);
            // After the base copy, a newly added HActDh record triggers a click on nvPut.
            if (GetDh(sender) == HActDh && !HaData.isNull() && HaData.DbState == DataRowState.Added)
            {
                ClickInvoker.Click(HActDh.nvPut, true);
            }
        }

        public void DblPanelHikiMotoClose(object sender, System.EventArgs e)
        {
            // Only writes a log line built from the title text; the panel itself is not touched.
            AppStartup.Log.Write(0, "[" + BtnTitle00.Text + MessageTranslator.TransMsg(44499), false);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, before the base form releases its
            // own resources.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
