/*
 * Drives order-slip entry on this panel: the add, cancel, copy and save buttons, the five status
 * check boxes, field validation, quantity allocation and the per-record hooks that run before and
 * during an update. Add, cancel and save requests from MainDh go to the On_Btn handlers, and
 * requests from any other data house go to the base class. Several members share state across
 * calls: EachValidatingChk sets pendingCount, which EachCheckUpdateRecord reads later.
 * On_BtnDoHenkan_Click clears henkanKeys and sets henkanInProgress for
 * EachCheckBeforeUpdateRecord, and hasPendingSave lets one programmatic combo change pass
 * ShowOrderModeMessage silently. OrgSlipRc is reloaded from the row's original values before each
 * check, and EachCheckUpdateRecord calls Ment_Hikiate in check-only mode when a quantity grows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 注文書
    /// </summary>
    public partial class AllocationPanel : DataEntryForm
    {
        #region ボタンコントロール

        /// <summary>
        /// 品番入力欄のボタンが押されて、CODE変更コントロール表示
        /// </summary>
        public override void On_BtnDesName_Click(System.Object sender, System.EventArgs e)
        {
            // Clicking BtnV of the name bar leaves BarProc's buttons as they are, and any other button
            // clears them.
            if (sender != ActiveDh.BarDesName.BtnV)
            {
                ClickInvoker.OffAllBtns(BarProc);
            }
            // The base handler runs for every sender, including BtnV.
            base.On_BtnDesName_Click(sender, e);
        }

        #endregion

        #region 表示件数

        /// <summary>
        /// 表示件数が押された
        /// </summary>
        public override void On_BtnSelectRecord_Click(object sender, EventArgs e)
        {
            // SubData is read only after the base handler has run.
            base.On_BtnSelectRecord_Click(sender, e);
            if (SubData.Table.Rows.Count > 0)
            {
                // Set before changing dousaCombo so that ShowOrderModeMessage swallows this change
                // without a message. The handler resets the flag.
                hasPendingSave = true;
                // The combo index is 0 when SubData.Hand is 0, and 1 for any other Hand value; for
                // example, Hand 3 gives index 1. This path never selects index 2.
                int i = 0;
                if (SubData.Hand != 0)
                {
                    i = 1;
                }
                this.dousaCombo.SelectedIndex = i;
            }
            // The data house is re-queried only when the current DoSeiban is in fbs_SeibanSet.
            if (TextExtensions.In(ActiveDh.Database.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                String WStr = "";
                // A blank WhereOrgStr adds nothing, so the clause is not left with a dangling "
                // and ".
                if (TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim()))
                {
                    WStr = " and " + MainDh.WhereOrgStr;
                }
                // Keeps only rows s that have a HikiTbl row pointing to them through IPORDER and
                // whose PORDER is the current POrder. The alias s must come from
                // ActiveDh.FromOrgStr, because this string adds only the where clause.
                String KyuukyuuChkStr = " where exists ( select hi.PORDER from " + AppStartup.HikiTbl + " hi where hi.IPORDER = s.PORDER and hi.PORDER=" + SqlHelper.MojiIns(ActiveDh.Database.POrder) + " ) " + WStr;
                ActiveDh.GetData(ActiveDh.SelectOrgStr + ActiveDh.FromOrgStr + KyuukyuuChkStr, true);
            }
        }

        #endregion

        #region メニューボタン四種ボタン処理

        /// <summary>
        /// Handles the status toggle buttons. A MacroButton sender passes its own checked state
        /// with OnClick true, and any other sender passes null with both flags false.
        /// </summary>
        private void subMentBtn_Click(System.Object sender, System.EventArgs e)
        {
            MacroButton btn = null;
            bool MyChecked = false;
            bool OnClick = false;
            if (sender is MacroButton)
            {
                btn = (MacroButton)(sender);
                MyChecked = btn.Checked;
                OnClick = true;
            }
            //四種ボタンの状態確認
            MentBtnsChecked(btn, MyChecked, OnClick);
            // The name-bar buttons are turned off after the check states are updated and before
            // the list is redrawn with Redisplay(0).
            ClickInvoker.OffAllBtns(ActiveDh.BarDesName);
            Redisplay(0);
        }
        #endregion

        #region ボタンの状態保存

        /// <summary>
        /// Saves the five status check states into the OrgBtn fields that ReSetBtnsChecked
        /// restores. When OnClick is set and btn is a MacroButton, btn is flipped for the save and
        /// then flipped back. If btn is one of the five boxes, its opposite state is the one
        /// stored; for example, a box checked at the call is saved as unchecked and stays checked
        /// on screen.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh, System.Object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);

            //クリックされたボタンの状態を一時的に反転
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }

            //ボダンの状態保存
            this.OrgBtnMaeChecked = this.UnprocessedCheck.Checked;
            this.OrgBtnAtoChecked = this.ProcessedCheck.Checked;
            this.OrgBtnMityakusyuChecked = this.NotShippedCheck.Checked;
            this.OrgBtnBunChecked = this.PartlyShippedCheck.Checked;
            this.OrgBtnKanryouChecked = this.FullyShippedCheck.Checked;

            //サブをもとにもどす
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }

        #endregion

        #region ボタンの状態復元

        /// <summary>
        /// Restores the five boxes from the values last stored by SetOrgBtnsChecked, after the base
        /// restore has run.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();

            //四種の状態を戻す
            this.UnprocessedCheck.Checked = this.OrgBtnMaeChecked;
            this.ProcessedCheck.Checked = this.OrgBtnAtoChecked;
            this.NotShippedCheck.Checked = this.OrgBtnMityakusyuChecked;
            this.PartlyShippedCheck.Checked = this.OrgBtnBunChecked;
            this.FullyShippedCheck.Checked = this.OrgBtnKanryouChecked;
        }

        #endregion

        #region 四ボタンオフ

        /// <summary>
        /// Resolves the data house, using MyDh when one is given and ActiveDh otherwise, and passes
        /// it to the base. It then clears all five status boxes when obj is that data house's
        /// BtnAll or BtnDo, or is a string that contains LinkSQL. SelectChecked and OnClick only
        /// reach the base call.
        /// </summary>
        public override void MentBtnsChecked(System.Object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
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
            MacroButton tool = null;
            if (obj is MacroButton)
            {
                tool = (MacroButton)(obj);
            }
            bool LinkSQLClick = false;
            // A string argument containing LinkSQL is handled like a press of BtnAll or BtnDo.
            if ((obj is string) && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
            {
                LinkSQLClick = true;
            }
            // The single | evaluates all three operands, which gives the same result as || here.
            if (tool == dh.BtnAll | tool == dh.BtnDo | LinkSQLClick)
            {
                this.UnprocessedCheck.Checked = false;
                this.ProcessedCheck.Checked = false;
                this.NotShippedCheck.Checked = false;
                this.PartlyShippedCheck.Checked = false;
                this.FullyShippedCheck.Checked = false;
            }
        }

        #endregion

        #region 追加部門

        /// <summary>
        ///  変更
        /// </summary>
        private void ShowOrderModeMessage(object sender, EventArgs e)
        {
            // Changes made while Mada is set, or right after a programmatic selection, show no
            // message. hasPendingSave is cleared in both cases.
            if (Mada || hasPendingSave == true)
            {
                hasPendingSave = false;
                return;
            }
            else
            {
                // Index 1 and index 2 each have their own message. Index 0 and any other value,
                // including -1 when nothing is selected, fall to the last branch.
                if (dousaCombo.SelectedIndex == 1)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30768));
                }
                else if (dousaCombo.SelectedIndex == 2)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30769));
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30770));
                }
            }
        }

        #endregion

        #region 伝票コピー

        public override void Dh_Copy_Click(object sender, EventArgs e)
        {
            //コピー開始行を反映
            if (ActiveDh != MainDh)
            {
                // MakePOrderPKStr gives the key of the current row. It is read once before the
                // switch to TabMain and once after, so a change of the current row caused by the
                // tab switch can be detected.
                string iOrig = ActiveData.MakePOrderPKStr("");
                TabCntMain.SelectedTab = TabMain;
                string iNew = ActiveData.MakePOrderPKStr("");
                // When the two keys differ, the copy stops with a message and the base copy is not
                // run.
                if (iOrig != iNew)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30771) + "\r\n" + MessageTranslator.TransMsg(30772));
                    return;
                }
            }

            base.Dh_Copy_Click(sender, e);
            // Only a copy that leaves a row in the Added state on MainDh enters new-slip mode. In
            // that mode the detail is shown, focus goes to KVOL and OrgSlipRc is cleared so that
            // no original values remain.
            if (ActiveData.DbState == DataRowState.Added && GetDh(sender) == MainDh)
            {
                //新規モード時
                SetBtnAndSkipFlg(true);
                MainDh.MeisaiHyouji();
                MainDh.MeisaiFocus("KVOL");
                OrgSlipRc.Clear();
            }
        }

        #endregion

        #region 行追加

        /// <summary>
        /// Requests from MainDh are routed to On_BtnAdd_Click, and requests from any other data
        /// house go to the base add.
        /// </summary>
        public override void Dh_Add_Click(System.Object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Add_Click(sender, e);
                return;
            }
            On_BtnAdd_Click(sender, e);
        }

        public override void On_BtnAdd_Click(System.Object sender, EventArgs e)
        {
            // If the confirmation is declined, nothing is added.
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30773)))
            {
                if (ActiveDh != MainDh)
                {
                    TabCntMain.SelectedTab = TabMain;
                }
                // The new row is added through MainDh's navigator with BtnAdd00 as the sender,
                // even when the panel started on another tab.
                MainDh.On_nvAdd_Click(this.BtnAdd00, null);
                // The master checker and OrgSlipRc are cleared so that no values from the previous
                // slip carry over into the new row.
                this.MasterChecker.Clear();
                OrgSlipRc.Clear();

                //行追加処理手前に、自動で伝票No作成
                if (dousaCombo.SelectedIndex == 0 && SystemSettings.MakeTuikaOrderAut == 1 ||
                    dousaCombo.SelectedIndex != 0 && SystemSettings.MakeHandOrderAut == 1)
                {
                    if (AppGlobals.TextReadWrite == false)
                    {
                        // When LengthOrder is zero or negative, the message shows HeadOrderTuika
                        // and the length, the edit is cancelled and the method returns without
                        // calling the base add.
                        if (SystemSettings.LengthOrder <= 0)
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(30774) + "\r\n" + SystemSettings.HeadOrderTuika + ":" + UiMessages.Kakko(SystemSettings.LengthOrder));
                            MainData.CancelEdit(false);
                            return;
                        }
                        else
                        {
                            // POrder takes the number returned by GetSetLastOrder, and RowPEda
                            // starts at 0.
                            MainDh.Grid.POrder = UiMessages.GetSetLastOrder(9, SystemSettings.MultiSetTuikaOrder);
                            MainDh.Grid.RowPEda = 0;
                        }
                    }
                }
                MainDh.Grid.Hand = SelectedItemIndex;
                this.BarProc.SetAllBtnOff();
                SetBtnAndSkipFlg(true);
                MainDh.MeisaiHyouji();
                MainDh.MeisaiFocus("CODE");

                // The base add runs last, after the row, its number and the buttons are prepared.
                base.On_BtnAdd_Click(sender, e);
            }
        }

        #endregion

        #region 取消

        /// <summary>
        /// 新規開始キャンセル
        /// </summary>
        public override void Dh_Cancel_Click(System.Object sender, EventArgs e)
        {
            // Requests from MainDh are routed to On_BtnCancel_Click, and requests from any other
            // data house go to the base cancel.
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Cancel_Click(sender, e);
                return;
            }
            On_BtnCancel_Click(sender, e);
        }

        /// <summary>
        /// 新規開始キャンセル
        /// </summary>
        public override void On_BtnCancel_Click(System.Object sender, EventArgs e)
        {
            // Cancels on ActiveDh, which is not always MainDh, then resets the buttons and clears
            // the master checker.
            ActiveDh.On_nvCancel_Click(sender, e);
            SetBtnAndSkipFlg(false);
            this.MasterChecker.Clear();
        }

        #endregion

        #region 登録ボタン押下

        /// <summary>
        /// 新規保存行
        /// </summary>
        public override void Dh_Put_Click(System.Object sender, System.EventArgs e)
        {
            // For a data house other than MainDh, OrgSlipRc is refreshed with SetMentRc after the
            // base save.
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Put_Click(sender, e);
                SetMentRc(ref OrgSlipRc);
                return;
            }
            On_BtnTouroku_Click(sender, e);
        }
        /// <summary>
        /// 新規保存行
        /// </summary>
        public override void On_BtnTouroku_Click(System.Object sender, EventArgs e)
        {
            // When the row already carries an error, the user is asked whether to cancel the edit.
            // In either case the method returns without saving.
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }
            else if (!Validate())
            {
                return;
            }
            else
            {
                // The buttons and skip flags are set before the save. They are cleared only when
                // the save succeeds, so after a failure they stay set.
                SetBtnAndSkipFlg(true);

                //更新内容を適用
                GridToDh(MainDh);

                // GridToDh copies the grid's values into MainDh first, so the save posts what is
                // on screen.
                MainDh.On_nvPut_Click(sender, e);       //新規登録

                if (MainDh.result == AppGlobals.KoushinResult.Succeed)
                {
                    // Changes are accepted and OrgSlipRc is refreshed only when the result is
                    // Succeed. CloseDPnl runs after a failure as well.
                    MainDh.Database.AcceptChanges();
                    SetBtnAndSkipFlg(false);
                    SetMentRc(ref this.OrgSlipRc);
                }
                CloseDPnl();
            }
        }
        #endregion

        #region イベント処理
        public override void TX00_KeyDown(System.Object sender, KeyEventArgs e)
        {
            // Keys the grid handles itself end here and are not processed further.
            if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode))
            {
                return;
            }
            // KeyPost keys press BtnTouroku00, KeySubBtn presses BtnAdd00, and any other key goes
            // to the base handler.
            if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost))
            {
                ClickInvoker.ClickV(BtnTouroku00, ref e);
                return;
            }
            else if (e.KeyCode == SystemSettings.KeySubBtn)
            {
                ClickInvoker.ClickV(BtnAdd00, ref e);
                return;
            }
            base.TX00_KeyDown(sender, e);
        }

        #endregion

        #region チェック処理

        /// <summary>
        /// Validates one field, named by FName, of the slip row AllData. It appends messages to
        /// ErrStr and returns true or false, never null. Ret starts true and can be set false by
        /// the DoSeiban 4 check and by CheckSlip. The other failing checks return false at once.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, Object FVal, ref string ErrStr)
        {
            bool Ret = true;

            // OrgSlipRc holds the row's original values, or is empty for a new row. An empty
            // OrgSlipRc.Code is what marks the row as new in the checks below.
            if (AllData.HaveOrgRow)
            {
                OrgSlipRc = ((SlipTable)AllData).AllOrg;
            }
            else
            {
                OrgSlipRc.Clear();
            }

            //入力チェック
            SqlHelper.GetItemRc(AllData.Code, AllData.Bumo, ref itemMemory);

            // A new row whose item has DoSeiban 4 is rejected with message 33790. Validation still
            // continues so that CheckSlip can add its own messages.
            if (TextExtensions.isNull(OrgSlipRc.Code) && TextExtensions.isNotNull(AllData.Code) && !AppGlobals.TextReadWrite && itemMemory.DoSeiban == 4)
            {
                ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33790));
                Ret = false;
            }
            if (CloseProcessor == null)
                CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);

            // &= keeps an earlier failure: Ret that is already false stays false even when
            // CheckSlip returns true.
            Ret &= CloseProcessor.CheckSlip(AllData, TextExtensions.isNull(OrgSlipRc.Code), FName, ref itemMemory, ref ErrStr, false, OrgSlipRc);

            //各行の始め
            if (Ret && FName == "CODE" && !AppGlobals.TextReadWrite && TextExtensions.In(itemMemory.DoSeiban, AppGlobals.fb_SeibanSet) && TextExtensions.In(AllData.DbState, DataRowState.Added))
            {
                // pendingCount records the parent check for the later update. It is 1 with a parent row in
                // the detail panel, -1 without one, and 0 when the setting refused a row without a
                // parent. EachCheckUpdateRecord stops a new DoSeiban 2 row when it is 0.
                pendingCount = 0;
                // ChkAns is true only when the detail panel is visible, SubData has records and
                // SubData has a POrder.
                bool ChkAns = PnlNaviMeisaiIsVisible(10) && SubData.RecordCount > 0 && TextExtensions.isNotNull(SubData.POrder);
                if (ChkAns)
                {
                    pendingCount = 1;
                }
                else
                {
                    pendingCount = -1;
                }

                if (!ChkAns)
                {
                    if (TextExtensions.In(itemMemory.DoSeiban, 2))
                    {
                        // When CanInputNoOya is on, a DoSeiban 2 row without a parent needs
                        // confirmation. Declining rejects the field with 41608, and accepting
                        // continues with pendingCount at -1.
                        if (SystemSettings.CanInputNoOya)
                        {
                            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41605) + "\r\n" +
                                            MessageTranslator.TransMsg(41606) + "\r\n" +
                                            MessageTranslator.TransMsg(41607) + "\r\n" +
                                          "\r\n" + MessageTranslator.TransMsg(41623))
                            )
                            {
                                ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(41608));
                                return false;
                            }
                        }
                        else
                        {
                            pendingCount = 0;
                            ErrStr = TextExtensions.AddLine(ErrStr, UiMessages.MakeSetteiMsg(
                                            MessageTranslator.TransMsg(41624),
                                            AppStartup.Pipeline.CanInputNoOya, true, true
                                            ));
                            return false;
                        }
                    }
                }
                else
                {
                    // kyuu is the DoSeiban of the parent's item. A DoSeiban 2 child needs a parent
                    // in bs_SeibanSet, and any other child needs one in fbs_SeibanSet. On failure
                    // pendingCount stays 1.
                    int kyuu = SqlHelper.GetDoSeiban(SubData.Code);
                    if (TextExtensions.In(itemMemory.DoSeiban, 2))
                    {
                        if (TextExtensions.NotIn(kyuu, AppGlobals.bs_SeibanSet))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(41578));
                            return false;
                        }
                    }
                    else
                    {
                        if (TextExtensions.NotIn(kyuu, AppGlobals.fbs_SeibanSet))
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(41609));
                            return false;
                        }
                    }
                }

                // With a parent present, empty fields of the new row are filled from the parent
                // and the item master.
                if (ChkAns)
                {
                    //Bumo
                    if (TextExtensions.isNullBumo(AllData.Bumo))
                    {
                        AllData.Bumo = itemMemory.Bumo;
                    }

                    //Volume
                    if (AllData.KeyVolume == 0m)
                    {
                        // A quantity of 0 takes the parent's KeyVolume and is then checked again
                        // as KVOL. Any message goes into ErrStr, and Ret is left as it is.
                        AllData.KeyVolume = SubData.KeyVolume;
                        if (CloseProcessor == null)
                            CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);
                        CloseProcessor.CheckSlip(AllData, true, "KVOL", ref itemMemory, ref ErrStr, false, OrgSlipRc);
                    }

                    //納入指定日
                    if (TextExtensions.isNull(AllData.NDate))
                    {
                        // An empty NDate is computed from the parent's PDate and the item's Lead,
                        // then checked again as NDATE.
                        AllData.NDate = UiMessages.IdouDateToday(SubData.PDate, 0, itemMemory.Lead);
                        CloseProcessor.CheckSlip(AllData, true, "NDATE", ref itemMemory, ref ErrStr, false, OrgSlipRc);
                    }

                    //製番：未入力なら引継ぎ
                    if (TextExtensions.isNull(AllData.Seiban) && TextExtensions.isNotNull(SubData.Seiban))
                    {
                        // Seiban and BEda are copied together, and only when this row has no
                        // Seiban and the parent has one.
                        AllData.Seiban = SubData.Seiban;
                        AllData.BEda = SubData.BEda;
                    }

                }

            }

            // Runs only for the HOKAN field, and only while CannotInptNewDenpIfNoubaNG is on.
            if ((FName == "HOKAN" & SystemSettings.CannotInptNewDenpIfNoubaNG) && !UserAccess.UAct_ZaikData.FindZaikR(AllData.Code, AllData.Hokan, 9))
            {
                // FindZaikR failing for the item and Hokan rejects the field at once, whatever Ret
                // holds.
                ErrStr = TextExtensions.AddLine(ErrStr, UiMessages.MakeSetteiMsg(
                                    MessageTranslator.TransMsg(43652) + "\r\n",
                                    AppStartup.Pipeline.CannotInptNewDenpIfNoubaNG, true, true)
                               );
                return false;
            }

            // 単価と取引IDに変更がない場合、VendorCode は元のまま
            if (!AppGlobals.TextReadWrite && TextExtensions.isNotNull((object)AllData.Price) && TextExtensions.isNotNull((object)AllData.TradeId)
                && FName != "VCODE"
                && AllData.Price == OrgSlipRc.Price && AllData.TradeId == OrgSlipRc.TID)
                AllData.VCode = OrgSlipRc.VCode;

            // The existing VCode is restored only when FName is not VCODE, so a vendor code being
            // entered directly is kept.
            return Ret;

        }

        #endregion

        #region 引き当て

        /// <summary>
        /// 元データから今回入力した注文書の量の引き当てを行う。
        /// </summary>
        private bool Ment_Hikiate(TSlipRc ProjectData, TSlipRc KakuteiData, bool OnlyCheck, out string ret_ErrStr, out bool ret_CalTtime)
        {
            // Allocates the quantity increase of the slip, remaining = KakuteiData.KVol -
            // ProjectData.KVol, from free HikiTbl rows of the same Code, meaning rows whose
            // IPORDER is null. The first pass moves volume into allocation rows that already point
            // to this slip. A second pass, run only outside check mode and only when some quantity
            // is still left, points free rows at the slip directly. The return value is whether
            // ret_ErrStr holds text.
            HikiateContext context = new HikiateContext();
            context.Owner = this;
            context.Slip = KakuteiData;
            ret_CalTtime = false;
            context.Updated = false;
            Action<decimal> hasuuAdd = context.AddVolume;

            String seibanCond = "";
            if (TextExtensions.isNotNull(context.Slip.Seiban))
            {
                // When the slip has a Seiban, only free rows whose own slip has that Seiban are
                // considered.
                seibanCond = " and Exists(Select * from " + AppStartup.SlipTbl + " where PORDER=" + AppStartup.HikiTbl + ".PORDER and PEDA=" + AppStartup.HikiTbl + ".PEDA and SEIBAN=" + SqlHelper.MojiIns(context.Slip.Seiban) + ")";
            }
            ret_ErrStr = "";
            // For example, a new KVol of 15 against an original KVol of 10 leaves 5 to allocate.
            decimal remaining = context.Slip.KVol - ProjectData.KVol;

            HikiTable Hiki1_AA = new HikiTable();
            HikiTable AA = new HikiTable();
            String dateCond = "";
            // When HikiateAfterNDate is off, only free rows with PDATE on or after the slip's
            // NDate are used.
            if (!SystemSettings.HikiateAfterNDate)
            {
                dateCond = " and PDATE>=" + SqlHelper.MojiIns(context.Slip.NDate);
            }
            if (Hiki1_AA.GetSQL("select * from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.MojiIns(context.Slip.Code) + " and " + SqlHelper.IsNull("IPORDER") + dateCond + seibanCond))
            {
                do
                {
                    // Finds allocation rows under the free row's POrder and branch, with the same
                    // Code and with IPORDER equal to this slip's POrder and PEda.
                    if (AA.GetSQL(
                                  "select HID,PORDER,PEDA,OYACODE,KVOL,INPUTDATE,INPUTUSER from " + AppStartup.HikiTbl
                                + " where " + SqlHelper.MakePOrderEStr(Hiki1_AA.POrder, Hiki1_AA.ProcessBranch)
                                + " and CODE=" + SqlHelper.MojiIns(context.Slip.Code)
                                + " and " + SqlHelper.MakeIPOrderEStr(context.Slip.POrder, context.Slip.PEda)))
                    {
                        do
                        {
                            // In check mode the first allocation row found returns at once with
                            // its message. A free row with no matching allocation row adds its
                            // message instead.
                            if (OnlyCheck)
                            {
                                ret_ErrStr = SqlHelper.MakeCodePOrderEMsg(AA.OyaCode, AA.POrder, AA.ProcessBranch);
                                return true;
                            }
                            // A free row that fits entirely is moved into the allocation row and
                            // deleted; for example, with 5 remaining and a free row of 3, 2
                            // remain. Otherwise only the remainder moves; for example, with 2
                            // remaining and a free row of 8, the free row keeps 6 and remaining
                            // becomes 0.
                            if (remaining >= Hiki1_AA.KeyVolume)
                            {
                                hasuuAdd(Hiki1_AA.KeyVolume);
                                AA.KeyVolume += Hiki1_AA.KeyVolume;
                                AA.Post();
                                remaining -= Hiki1_AA.KeyVolume;
                                Hiki1_AA.Delete();
                            }
                            else if (remaining < Hiki1_AA.KeyVolume)
                            {
                                hasuuAdd(remaining);
                                Hiki1_AA.KeyVolume -= remaining;
                                Hiki1_AA.Post();
                                AA.KeyVolume += remaining;
                                remaining = 0m;
                                AA.Post();
                            }
                            if (!(remaining > 0m))
                            {
                                break;
                            }
                        } while (AA.Next());
                    }
                    else
                    {
                        // The message is put in front of the text already collected, so the most
                        // recent free row is listed first.
                        ret_ErrStr = SqlHelper.MakeCodePOrderEMsg(Hiki1_AA.OyaCode, Hiki1_AA.POrder, Hiki1_AA.ProcessBranch) + "\r\n" + ret_ErrStr;
                    }
                } while ((remaining > 0m && Hiki1_AA.Next()));

                // The second pass is skipped in check mode, and also when the first pass allocated
                // everything.
                if (OnlyCheck || !(remaining > 0m))
                {
                    ret_CalTtime = context.Updated;
                    return TextExtensions.isNotNull(ret_ErrStr);
                }

                // Hiki2_AA is the same object as Hiki1_AA. The query reloads the free rows, and
                // the loop below works on them through Hiki1_AA.
                HikiTable Hiki2_AA = Hiki1_AA;
                if (Hiki2_AA.GetSQL("select * from " + AppStartup.HikiTbl + " where CODE=" + SqlHelper.MojiIns(context.Slip.Code) + " and " + SqlHelper.IsNull("IPORDER") + dateCond + seibanCond))
                {
                    do
                    {
                        // A free row that fits entirely is pointed at this slip through iPOrder
                        // and iEda.
                        if (remaining >= Hiki1_AA.KeyVolume)
                        {
                            hasuuAdd(Hiki1_AA.KeyVolume);
                            remaining -= Hiki1_AA.KeyVolume;
                            Hiki1_AA.iPOrder = context.Slip.POrder;
                            Hiki1_AA.iEda = context.Slip.PEda;
                            Hiki1_AA.Post();
                        }
                        else if (remaining < Hiki1_AA.KeyVolume)
                        {
                            // A partial fit splits the free row. SaidaiRec is read from All before
                            // the free row is reduced by the remainder, then gets the remainder,
                            // this slip's key and a new HID from GetMaxID, and is inserted. For
                            // example, with 2 remaining and a free row of 8, the free row keeps 6
                            // and a new row of 2 is allocated.
                            hasuuAdd(remaining);
                            THikiRc SaidaiRec = Hiki1_AA.All;
                            Hiki1_AA.KeyVolume -= remaining;
                            Hiki1_AA.Post();

                            SaidaiRec.KVol = remaining;
                            remaining = 0m;
                            SaidaiRec.iPOrder = context.Slip.POrder;
                            SaidaiRec.iEda = context.Slip.PEda;
                            SaidaiRec.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
                            AA.Insert(SaidaiRec, TDMode.New, true, false, false);
                        }
                    } while ((remaining > 0m && Hiki1_AA.Next()));
                }
            }

            // ret_CalTtime reports context.Updated after the hasuuAdd calls.
            ret_CalTtime = context.Updated;
            return TextExtensions.isNotNull(ret_ErrStr);
        }
        #endregion

        #region 新規処理


        protected override void On_BtnDoHenkan_Click(System.Object sender, EventArgs e)
        {
            // Keys from a previous run are cleared so that only rows of this conversion count as
            // already updated. henkanInProgress marks the run for EachCheckBeforeUpdateRecord.
            henkanKeys.Clear();
            henkanInProgress = true;
            base.On_BtnDoHenkan_Click(sender, e);
            henkanInProgress = false;
        }

        /// <summary>
        /// 登録更新処理
        /// </summary>
        public override void EachCheckBeforeUpdateRecord(DataHouseControl Dh, bool NewRecord)
        {
            // For an existing row with a BDate, OrgSlipRc is reloaded. MentChakushuZaik runs only
            // when KeyVolume differs from the original KVol.
            if (!NewRecord && TextExtensions.isNotNull(Dh.Database.BDate))
            {
                if (Dh.Database.HaveOrgRow)
                {
                    OrgSlipRc = ((SlipTable)Dh.Database).AllOrg;
                }
                else
                {
                    OrgSlipRc.Clear();
                }


                if (Dh.Database.KeyVolume != OrgSlipRc.KVol)
                {
                    SqlHelper.MentChakushuZaik((SlipTable)Dh.Database, OrgSlipRc);
                }
            }

            // The duplicate check below applies only while On_BtnDoHenkan_Click has henkanInProgress set.
            if (!henkanInProgress)
            {
                return;
            }

            string MyPoKey;
            string FuPoKey;
            // The keys combine POrder, branch and a last part that is 0 when BatchNumber is 0 and
            // 1 otherwise. For example, POrder P1 with branch 2 and BatchNumber 0 gives MyPoKey
            // P1_2_0 and FuPoKey P1_2_1.
            if (Dh.Database.BatchNumber == 0)
            {
                MyPoKey = Dh.Database.POrder + "_" + Dh.Database.ProcessBranch.ToString() + "_0";
                FuPoKey = Dh.Database.POrder + "_" + Dh.Database.ProcessBranch.ToString() + "_1";
            }
            else
            {
                MyPoKey = Dh.Database.POrder + "_" + Dh.Database.ProcessBranch.ToString() + "_1";
                FuPoKey = Dh.Database.POrder + "_" + Dh.Database.ProcessBranch.ToString() + "_0";
            }

            // If the counterpart key was already recorded during this conversion run, the user is
            // asked. Confirming cancels the run with 39387, and declining continues.
            if (this.henkanKeys.Contains(FuPoKey))
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(39384) + "\r\n"
                            + MessageTranslator.TransMsg(39385) + "\r\n"
                            + MessageTranslator.TransMsg(39386)
                    ))
                {
                    Err.CancelProc(MessageTranslator.TransMsg(39387));
                }
            }
            // The key is recorded for the rows that follow. Outside a conversion run the method
            // returns before this point and before the base call.
            this.henkanKeys.Add(MyPoKey);

            base.EachCheckBeforeUpdateRecord(Dh, NewRecord);
        }


        /// <summary>
        /// 登録更新処理
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {

            // The update is cancelled with 29786 when CheckPBumo fails.
            if (!ClickInvoker.CheckPBumo())
            {
                Err.CancelProc(MessageTranslator.TransMsg(29786));
            }

            // dataChanged is true only for a changed existing row whose Seiban has HLEVEL 3.
            if (!NewRecord && TextExtensions.isNotNull(Dh.Database.Seiban) && 3 == SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda)))
            {
                dataChanged = Dh.ChkChanged(Dh.Database.Table.Rows[Dh.Database.CurrentIndex]);
            }
            else
            {
                dataChanged = false;
            }

            // HasDetailRows is evaluated only when NyukaArari is called, at each place it is used
            // below.
            Func<bool> NyukaArari = HasDetailRows;
            if (Dh.Database.HaveOrgRow)
            {
                OrgSlipRc = ((SlipTable)Dh.Database).AllOrg;
            }
            else
            {
                OrgSlipRc.Clear();
            }
            // Cancels the update only when all of these hold: a changed existing HLEVEL 3 row
            // whose quantity changed to 0, a GetSeibHku of 0, an ActualQuantity of 0, at least one
            // ProjTbl row for the Seiban and the order, and a declined dialog. && stops at the
            // first false test, so the dialog is reached only after all the others hold.
            if(dataChanged  && OrgSlipRc.KVol != Dh.Database.KeyVolume && Dh.Database.KeyVolume == 0m &&  SqlHelper.GetSeibHku(Dh.Database.Code, Dh.Database.Bumo) == 0 && Dh.Database.ActualQuantity == 0m && 0 < SqlHelper.GetInt(
                        "select count(SEIBAN) from " + AppStartup.ProjTbl
                        + " where "+ SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda)
                        + " and " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch)
                    )
                    && !UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47084) + "\r\n"
                                                      + MessageTranslator.TransMsg(47081) + "\r\n"
                                                      + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47082) + "\r\n"
                                                      + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47083)
                        , null))
            {
                Err.CancelProc(MessageTranslator.TransMsg(29786));
            }
            Dh.Database.WAtrn = 0;
            // NewSlipRc takes the row's current values but keeps the original InputDate. isNewSlip
            // is reset here and is set again only by the allocation check below.
            NewSlipRc = ((SlipTable)Dh.Database).All;
            NewSlipRc.InputDate = OrgSlipRc.InputDate;
            isNewSlip = false;


            // In TextReadWrite mode, MakeKout decides which rows with a BatchNumber above 0 end
            // the method early. Mode 1 ends it when an original POrder exists, mode 2 when none
            // exists, and mode 3 in both cases. For example, mode 2 with an empty original POrder
            // and BatchNumber 1 returns here.
            if (AppGlobals.TextReadWrite && SystemSettings.MakeKout != 0)
            {
                if (SystemSettings.MakeKout == 1)
                {
                    // 入庫時作成する場合
                    if (TextExtensions.isNotNull(OrgSlipRc.POrder) && Dh.Database.BatchNumber > 0)
                    {
                        return;
                    }
                }
                else if (SystemSettings.MakeKout == 2)
                {
                    // 検収時作成する場合
                    if (TextExtensions.isNull(OrgSlipRc.POrder) && Dh.Database.BatchNumber > 0)
                    {
                        return;
                    }
                }
                else if (SystemSettings.MakeKout == 3 && Dh.Database.BatchNumber > 0)
                {
                    return;
                }
            }

            // An item code that does not belong to Bumo stops the update, with the code and Bumo
            // shown.
            if (TextExtensions.isNotNull(Dh.Database.Code) && !SqlHelper.CheckItemBumo(Dh.Database.Code, Dh.Database.Bumo))
            {
                Err.Exit(MessageTranslator.TransMsg(28256) + " → " + Dh.Database.Code + MessageTranslator.TransMsg(28257) + Dh.Database.Bumo);
            }



            if (!AppGlobals.TextReadWrite && TextExtensions.isNotNull(Dh.Database.Code) && TextExtensions.isNotNull(Dh.Database.Vendor) && TextExtensions.NotIn(SqlHelper.GetDoFukusuu(Dh.Database.Code), AppGlobals.SikyuuSet))
            {
                // The vendor price is read only for a new row or when the vendor is unchanged.
                if (NewRecord || OrgSlipRc.Vendor == Dh.Database.Vendor)
                {
                    TSlipRc TT = SlipTable.GetAll(Dh.Database, false, false);
                    CloseProcessor.ReadJikaTankForSlip(SqlHelper.GetGku(Dh.Database.Vendor, true), ref TT, true, false, false);
                }
            }

            // A new row with a nonzero DoSeiban locks by item code. Any other new row, and an
            // existing row whose original DoSeiban is nonzero, locks by POrder and branch. An
            // existing row whose original DoSeiban is 0 takes no lock.
            if (NewRecord || OrgSlipRc.DoSeiban != 0)
            {
                if (NewRecord && NewSlipRc.DoSeiban != 0)
                {
                    SqlHelper.LockWithPrtsAll(NewSlipRc.Code);
                }
                else
                {
                    SqlHelper.LockWithPOrderAll(Dh.Database.POrder, Dh.Database.ProcessBranch);
                }
            }


            // POrderの変更チェック
            if (!AppGlobals.TextReadWrite && !NewRecord && OrgSlipRc.POrder != Dh.Database.POrder)
            {
                // Declining the dialog restores the original POrder.
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(47154) + "\r\n"
                             + MessageTranslator.TransMsg(47155) + "\r\n\r\n"
                             + MessageTranslator.TransMsg(47143)
                    )
                    )
                {
                    Dh.Database.POrder = OrgSlipRc.POrder;
                }
            }


            if (CloseProcessor == null)
                CloseProcessor = new AlneNix.SlipProcessor(SystemSettings);

            // The flag is true for DoSeiban 1, except for a new row with BatchNumber 0 outside
            // TextReadWrite that has detail rows.
            bool 新規Or製品 = TextExtensions.In(NewSlipRc.DoSeiban, 1);
            if (TextExtensions.In(NewSlipRc.DoSeiban, 1) && NewRecord && Dh.Database.BatchNumber == 0 && !AppGlobals.TextReadWrite && NyukaArari())
            {
                新規Or製品 = false;
            }
            // The seventh argument is true for DoSeiban 0, for the flag above or for an existing
            // row. For example, a new DoSeiban 1 row with detail rows passes false.
            isInitialized = CloseProcessor.MentSlip(Dh.Database, null, OrgSlipRc, ref NewSlipRc, ref itemMemory
                            , TMentHost.Yes
                            , NewSlipRc.DoSeiban == 0 || 新規Or製品 || !NewRecord
                            , false, true, false, true, false, false, false, false, true, null, false, false);

            bool keikakuHenkou = false;
            // A DoSeiban 4 row with an original row may not change KVol or NDate. keikakuHenkou
            // then keeps the allocation block below from running.
            if (TextExtensions.In(NewSlipRc.DoSeiban, 4) && Dh.Database.HaveOrgRow)
            {
                if (NewSlipRc.KVol != OrgSlipRc.KVol || NewSlipRc.NDate != OrgSlipRc.NDate)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(35992));
                    keikakuHenkou = true;
                }
            }
            // Allocation runs only for DoSeiban in fb_SeibanSet with BatchNumber 0.
            if (!keikakuHenkou && TextExtensions.In(NewSlipRc.DoSeiban, AppGlobals.fb_SeibanSet) && Dh.Database.BatchNumber == 0)
            {
                TSlipRc KyoutuuInfo = new TSlipRc();

                if (NewRecord && Dh.Database.BatchNumber == 0)
                {
                    if (
                        Dh.Database.BatchNumber == 0
                        && !AppGlobals.TextReadWrite
                        )
                    {
                        if (AllocationHandler == null)
                            AllocationHandler = new AllocationManager(SystemSettings);
                        bool 引当別廷番 = NyukaArari();
                        // With detail rows, the slip takes SubData's Seiban and BEda, and HVolume
                        // is set to KeyVolume.
                        if (引当別廷番)
                        {
                            KyoutuuInfo = ((SlipTable)SubData).All;
                            Dh.Database.Seiban = KyoutuuInfo.Seiban;
                            Dh.Database.BEda = KyoutuuInfo.BEda;
                            Dh.Database.HVolume = Dh.Database.KeyVolume;
                        }
                        else
                        {
                            // pendingCount equal to 0 means validation refused a row without a parent, so a
                            // new DoSeiban 2 row stops here.
                            if (!AppGlobals.TextReadWrite && pendingCount == 0 && TextExtensions.In(NewSlipRc.DoSeiban, 2))
                            {
                                Err.Exit(MessageTranslator.TransMsg(33466) + "\r\n" + MessageTranslator.TransMsg(41610));
                            }
                            // Without detail rows, the shared info is based on NewSlipRc with Code
                            // and Seiban blanked.
                            KyoutuuInfo = NewSlipRc;
                            KyoutuuInfo.Code = "";
                            KyoutuuInfo.Seiban = "";
                        }


                        string 結果 = "";
                        if (引当別廷番 || TextExtensions.In(NewSlipRc.DoSeiban, 2))
                        {
                            // Here isInitialized is replaced, not combined, by the Tenkai result.
                            isInitialized = AllocationHandler.Tenkai(KyoutuuInfo, ref NewSlipRc, ref 結果, true, -1, "");
                            AllocationHandler.KaijyoSons(NewSlipRc.POrder, NewSlipRc.PEda, NewSlipRc.DoSeiban, KyoutuuInfo.Seiban, KyoutuuInfo.BEda);
                        }
                    }
                }
                else
                {
                    if (AllocationHandler == null)
                        AllocationHandler = new AllocationManager(SystemSettings);

                    // Only a quantity increase on a DoSeiban 2 row is checked against existing
                    // allocations. Any found allocations produce a warning when the slip has no
                    // Seiban, and set isNewSlip otherwise.
                    if (TextExtensions.In(NewSlipRc.DoSeiban, 2)
                        && NewSlipRc.KVol > OrgSlipRc.KVol
                        && SqlHelper.GetSeibHku(NewSlipRc.Code, NewSlipRc.Bumo) == 0
                        )
                    {
                        // 数量がUPしている時、引当チェック
                        string ErrStr;
                        bool CalTtime;
                        // Check-only mode allocates nothing. It only reports whether free rows
                        // would be allocated to this slip.
                        if (Ment_Hikiate(OrgSlipRc, NewSlipRc, true, out ErrStr, out CalTtime))
                        {
                            if (TextExtensions.isNull(NewSlipRc.Seiban))
                            {
                                UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(39744) + "\r\n"
                                            + MessageTranslator.TransMsg(47077) + "\r\n"
                                            + "\r\n" + MessageTranslator.TransMsg(38669) + "\r\n" + ErrStr
                                        );
                            }
                            else
                            {
                                isNewSlip = true;
                            }
                        }
                    }
                    string ret_ErrStr2 = "";
                    // |= keeps isInitialized true if MentSlip already reported a change. The last argument
                    // tells whether the original actual quantity equals the new quantity.
                    isInitialized |= AllocationHandler.MentSeibAllPOrder(OrgSlipRc, NewSlipRc, null, ref ret_ErrStr2, false, true, true, false, btnAutoSeiban.Checked, OrgSlipRc.TJitu == NewSlipRc.KVol);
                }
            }
            // & evaluates both sides. A vendor change is refused while PSumi is I.
            if (NewSlipRc.Vendor != OrgSlipRc.Vendor & NewSlipRc.PSumi == "I")
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(38459));
            }

            // The buttons are reset only while thisShown is set.
            if (thisShown)
            {
                SetBtnAndSkipFlg(false);
            }

            // The early MakeKout returns above skip this call.
            SharedState.ErrF.Return();
        }

        #endregion
    }
}
