/*
 * Routes every menu launch in the main dock window to the screen it names. btn_Click turns its
 * sender into one FuncItem: a flat button, a macro button, a selected tree node, or a FuncItem
 * passed in by an automated task. It then runs shared gates in a fixed order: the re-entry and
 * initializing checks, the collection-reading check, the close command, the terminal prompt and
 * the open field-editor check. Only after these does a long if-else chain compare the FuncItem
 * with the Commands members and call formManager to show or create a screen, keeping the result in
 * OwnerForm. The isDispatching flag is the one piece of state shared between calls, and the
 * finally block always clears it once the try has been entered.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
namespace OrderEntry
{
    public partial class MainForm6 : DockContent
    {
        #region メニュー構築関連
        #region イベント処理。
        #region btn_Click
        /// <summary>
        /// Central dispatcher for every menu entry point: a FlatButton, a MacroButton2, a TreeView
        /// node or a FuncItem passed in directly by an automated task. Any other sender type does
        /// nothing. Each branch below opens one screen or settings panel and keeps the result in
        /// OwnerForm.
        /// </summary>
        public void btn_Click(object sender, EventArgs e)
        {
            // Guards against re-entry. A dialog shown below pumps messages, so a second click
            // could arrive while this call is still running. That click is dropped, not queued.
            if (isDispatching)
            {
                // This return happens before the try, so the finally does not run for it. The flag
                // stays set, which is correct here, because it belongs to the call already in
                // progress and that call clears it when it ends.
                return;
            }
            // Set before the try so the finally always clears it. Every early return below still
            // leaves the dispatcher usable.
            isDispatching = true;
            // Everything from resolving the sender to the last branch sits in this one try. An
            // exception anywhere in it is caught below and reported once, and it does not
            // propagate to the control that raised the click.
            try
            {

                // Clicks that arrive while the menu is still being built are ignored. This return
                // still goes through the finally, so the re-entry flag is cleared.
                if (isInitializing) return;

                // A null Tag or a null _Func casts to null without error, so func can still be
                // null after the branches below. The first member access, func.Text in the
                // collection-reading check, then throws a null reference exception, which the
                // catch reports.
                FuncItem func;

                // The tests use "is", so subclasses of these types also match. A sender that
                // passes more than one test takes the first branch that matches, in the order
                // written.
                if (sender is FlatButton)
                {
                    // The cast cannot fail here, because the "is" test above has already confirmed
                    // the type.
                    FlatButton btn = (FlatButton)sender;
                    // Only the FlatButton path reads the command from a dedicated member, _Func.
                    // The macro-button and tree paths read it from Tag.
                    func = btn._Func;
                    // Only button clicks are written to the macro log. Tree, macro-button and
                    // automated-task launches are not recorded here.
                    SharedState.Vocabulary._WriteMacro("/GM", btn.Text, false);
                    // Focus moves back to the tab control after a button click.
                    tabC.Focus();
                }
                else if (sender is MacroButton2)
                {
                    // A MacroButton2 carries its FuncItem in Tag. A Tag holding some other type
                    // throws an invalid cast, which the catch below reports.
                    func = (FuncItem)((MacroButton2)sender).Tag;
                }
                else if (sender is TreeView)
                {
                    // A TreeView launch reads the FuncItem from the currently selected node. If no
                    // node is selected, or the Tag is not a FuncItem, an exception is thrown and
                    // the catch reports it.
                    func = (FuncItem)((TreeView)sender).SelectedNode.Tag;
                }
                else if (sender is FuncItem)
                {
                    // Only this path passes a FuncItem itself as the sender, which is what marks
                    // the call as automated in the next step.
                    func = (FuncItem)sender;
                }
                else return;

                // Set on every dispatch, so the flag is true only for the current automated call
                // and is reset by the next UI click.
                AppGlobals.FromAutoTask = sender is FuncItem;

                // (2020-11-06) 収集中のXマクロ実行を実行防止。
                if (SharedState.Vocabulary.CheckShuuchuuReading(func.Text + MessageTranslator.TransMsg(39213))) return;
                #region 保安コードちゃんについて話をしようじゃないか。ユーザーの前で。

                // 「やめろ」ボタンはCommandsが設定されるから...
                // メニューのファイル終了がここで食べられる。2010-03-09
                if (func == Commands.fcClose)
                {
                    // Close does not end this method. Execution falls through to the mode check
                    // and the dispatch chain, and no branch matches fcClose.
                    Close();
                    // とりま最後に残る窓を閉じる機能。
                }

                // All three conditions must hold to reach the terminal prompt. The system mode
                // must be neither Normal nor Terminal. The function must not be the item master or
                // close. The head table must hold more than 50 rows. This check runs a count query
                // on every qualifying dispatch, before any screen opens.
                if (TextExtensions.NotIn(AppGlobals.SystemMode, TSystemMode.Normal, TSystemMode.Terminal) &&
                    TextExtensions.NotIn(func, Commands.fcMItem,Commands.fcClose) &&
                    50 < database.GetInt("select count(*) from " + AppStartup.HeadTbl)

                    )
                {
                    // When the terminal function is already enabled in the config, no prompt is
                    // shown and the terminal function is simply applied again.
                    if (!Config.ActTrml)
                    {
                        // Offers three choices. Abort closes this form. Set turns on the terminal
                        // function and then continues to the screen. Any other answer cancels this
                        // launch.
                        DialogButton ret
                            = messageService.InputQuery("",
                                             MessageTranslator.TransMsg(35859) + "\r\n" +
                                             MessageTranslator.TransMsg(35860) + "\r\n\r\n" +
                                             string.Format(MessageTranslator.TransMsg(41747), funcHaveStore.ActTrml.Title) + "\r\n" +
                                             MessageTranslator.TransMsg(41748) + "\r\n\r\n" +
                                             MessageTranslator.TransMsg(41749),
                                             new DialogButton[] { DialogButton.Yes, DialogButton.Set, DialogButton.Abort });

                        // Close does not return here either. The requested screen is still
                        // dispatched below after this form has been asked to close.
                        if (ret == DialogButton.Abort)
                        {
                            // Yes is offered as a button but has no branch of its own, so choosing
                            // it takes the final else and cancels the launch. Abort does not
                            // change Config.ActTrml, so the next qualifying dispatch shows this
                            // prompt again.
                            Close();
                        }
                        else if (ret == DialogButton.Set)
                        {
                            // The config flag is set before the session switch, so later
                            // dispatches take the silent path in the else branch.
                            Config.ActTrml = true;
                            // Set ends with the same SetTrmlFunc call that the already-enabled
                            // path makes, so both paths run the same session switch before the
                            // screen opens.
                            AppStartup.Sessions.SetTrmlFunc();
                        }
                        else return;
                    }
                    else AppStartup.Sessions.SetTrmlFunc();
                }
                #endregion

                #region 窓直操作監視処理
                // Opening the field editor itself is handled in its own branch, which closes all
                // forms instead. For every other function, an open field editor must be closed
                // first.
                if (func != Commands.envFields)
                {
                    // Application.OpenForms is scanned by index because a form is closed inside
                    // the loop. The break right after the close keeps the index from going stale.
                    for (int i = 0; i < Application.OpenForms.Count; i++)
                    {
                        // Each open form is passed to TextExtensions.In together with
                        // FieldDefinitionForm.Instance. Both outcomes of the prompt leave the
                        // loop, so the prompt appears at most once per dispatch.
                        if (TextExtensions.In(Application.OpenForms[i], FieldDefinitionForm.Instance))
                        {
                            // If the user declines, the launch is cancelled and the field editor
                            // stays open. If the user agrees, the first matching form is closed
                            // and dispatch continues.
                            if (messageService.MsgDlg(MessageTranslator.TransMsg(35653) + "\r\n" +
                                MessageTranslator.TransMsg(46950) + "\r\n" +
                                MessageTranslator.TransMsg(35655) + "\r\n" +
                                MessageTranslator.TransMsg(35656))
                                )
                            {
                                // Close runs the form's normal closing path. If that form cancels
                                // its own closing, it stays open, and dispatch still continues
                                // after the break.
                                Application.OpenForms[i].Close();
                                // Breaking right after the close also ends the scan at the first
                                // match, so no later open form is examined.
                                break;
                            }
                            else return;
                        }
                    }
                }
                #endregion

                #region ここからファンクションの割り当て。

                #region 日次処理(p)(環境/モード/入力/確認,修正,更新,転送,印刷機能)
                // One branch per command. The chain is tested in order and stops at the first
                // match, so an object listed twice only ever opens the screen of its earlier
                // branch. Each FormShow receives the original sender and this command, with
                // MainForm2.Instance as the host.
                if (func == Commands.fcETeik)
                {
                    // For an automated launch, the sender argument is the FuncItem itself, so
                    // FormShow receives the same object as both sender and command. OwnerForm is
                    // overwritten by each dispatch, so it holds only the screen opened most
                    // recently from here.
                    OwnerForm = formManager.FormShow(ETeikForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func==Commands.fcETxtRead)
                {
                    // TextReadForm exposes its type through a lowercase formType member. Member
                    // names differ from screen to screen, so each branch has to use the name its
                    // own form declares.
                    OwnerForm = formManager.FormShow(TextReadForm.formType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcETxtWrite)
                {
                    // fcETxtWrite and fcETranTxtWrite open different screens: this one opens
                    // TextWriteForm, and the other opens TextExportForm.
                    OwnerForm = formManager.FormShow(TextWriteForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcETranTxtRead)
                {
                    // fcETranTxtRead opens TxtReadForm, a type separate from the TextReadForm used
                    // by fcETxtRead, so the two commands do not share a screen.
                    OwnerForm = formManager.FormShow(TxtReadForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcETranTxtWrite)
                {
                    // The transfer-text export opens TextExportForm, not TextWriteForm.
                    OwnerForm = formManager.FormShow(TextExportForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcETranRead)
                {
                    // fcETranRead and fcETranWrite form a pair: one opens TranReadForm and the
                    // other opens TranWriteForm, each with its own FormType.
                    OwnerForm = formManager.FormShow(TranReadForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcETranWrite)
                {
                    OwnerForm = formManager.FormShow(TranWriteForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPSeik)
                {
                    // fcPSeik opens MrpForm.
                    OwnerForm = formManager.FormShow(MrpForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcXJrnlVw)
                {
                    // JournalView is passed through its ViewType member rather than FormType.
                    // FormShow takes it in the same argument position as every form type.
                    OwnerForm = formManager.FormShow(JournalView.ViewType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPBumo)
                {
                    // PlanEditorForm and AllocationPanel, in the next branch, are passed through a
                    // PanelType member but are still opened with FormShow, not with the
                    // create-then-dock pair used for settings panels.
                    OwnerForm = formManager.FormShow(PlanEditorForm.PanelType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPInpt)
                {
                    OwnerForm = formManager.FormShow(AllocationPanel.PanelType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPInptH)
                {
                    // fcPInpt and fcPInptH open different screens: AllocationPanel for the first
                    // and PurchaseEntryForm for this one.
                    OwnerForm = formManager.FormShow(PurchaseEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPrinSagy)
                {
                    // The plain and actual-result variants are separate commands: fcPrinSagy opens
                    // PrinSagyForm here, and fcPrinSagyJitu further down opens PrinSagyJituForm.
                    OwnerForm = formManager.FormShow(PrinSagyForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPMfct)
                {
                    // fcPMfct opens OrderEntryForm2, while fcASoko further down opens
                    // OrderEntryForm, a different type.
                    OwnerForm = formManager.FormShow(OrderEntryForm2.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPSeib)
                {
                    // Three allocation screens are kept apart: fcPSeib opens AllocationTreeForm,
                    // fcARire opens AllocationForm, and fcJRire opens AllocationForm2.
                    OwnerForm = formManager.FormShow(AllocationTreeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcProje)
                {
                    // ProjectEditForm is passed through its ImporterType member.
                    OwnerForm = formManager.FormShow(ProjectEditForm.ImporterType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPGntCrt)
                {
                    // The type comes from DispForm's member t and is passed on unchanged, like
                    // every other type in this chain.
                    OwnerForm = formManager.FormShow(DispForm.t, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPDelv)
                {
                    // fcPDelv uses DeliveryForm2.SelfType, while fcHaiso uses
                    // DeliveryForm.ThisType4, so the two commands open different delivery types.
                    OwnerForm = formManager.FormShow(DeliveryForm2.SelfType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPChng)
                {
                    // fcPChng opens ReplacementForm, while fcMChng in the master section opens
                    // ChangeForm.
                    OwnerForm = formManager.FormShow(ReplacementForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPApprove)
                {
                    // fcPApprove opens PurchaseApprovalForm.
                    OwnerForm = formManager.FormShow(PurchaseApprovalForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPrinMate)
                {
                    // fcPrinMate opens the type exposed by MainForm, and its actual-result
                    // counterpart fcPrinMateJitu opens ActualPrintForm.
                    OwnerForm = formManager.FormShow(MainForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAInptM)
                {
                    // The four input commands map to four separate types: fcAInptM to
                    // InputMainForm, fcAInptK to InputForm2, fcAInpt to InputForm and fcAInptH to
                    // ActInputForm.
                    OwnerForm = formManager.FormShow(InputMainForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAInptK)
                {
                    // InputForm2 uses FormType, while InputForm further down uses a lowercase
                    // formType, so the member name has to match each form.
                    OwnerForm = formManager.FormShow(InputForm2.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPrinMateJitu)
                {
                    // fcPrinMateJitu opens ActualPrintForm.
                    OwnerForm = formManager.FormShow(ActualPrintForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQIrai)
                {
                    // fcQIrai opens IraiQueryForm.
                    OwnerForm = formManager.FormShow(IraiQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcWHost)
                {
                    // HostWindow is passed through its WindowType member.
                    OwnerForm = formManager.FormShow(HostWindow.WindowType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPPay)
                {
                    // fcPPay opens PaymentForm, fcAPay opens AccountsPayableForm, and fcJNyuk
                    // opens PaymentEntryForm. These are three separate screens.
                    OwnerForm = formManager.FormShow(PaymentForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAPay)
                {
                    OwnerForm = formManager.FormShow(AccountsPayableForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAInpt)
                {
                    // InputForm's type is read from a lowercase formType member.
                    OwnerForm = formManager.FormShow(InputForm.formType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAInptH)
                {
                    // fcAInptH opens ActInputForm.
                    OwnerForm = formManager.FormShow(ActInputForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAKens)
                {
                    // fcAKens opens the type exposed by MainForm4 through its lowercase formType
                    // member.
                    OwnerForm = formManager.FormShow(MainForm4.formType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcASoko)
                {
                    // fcASoko opens OrderEntryForm, not the OrderEntryForm2 used by fcPMfct.
                    OwnerForm = formManager.FormShow(OrderEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPrinSagyJitu)
                {
                    // fcPrinSagyJitu opens PrinSagyJituForm, separate from the PrinSagyForm used
                    // by fcPrinSagy.
                    OwnerForm = formManager.FormShow(PrinSagyJituForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcASing)
                {
                    // fcASing opens ASingForm.
                    OwnerForm = formManager.FormShow(ASingForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPPick)
                {
                    // The pick commands split into fcPPick for PickForm, fcAPick for PickActForm,
                    // fcJPick for JPickForm and fcJPAct for ActEntryForm.
                    OwnerForm = formManager.FormShow(PickForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAPick)
                {
                    // fcAPick opens PickActForm.
                    OwnerForm = formManager.FormShow(PickActForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcATAct)
                {
                    // fcATAct opens UDbub through its FormType member.
                    OwnerForm = formManager.FormShow(UDbub.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcARire)
                {
                    // fcARire opens AllocationForm.
                    OwnerForm = formManager.FormShow(AllocationForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQSeib)
                {
                    // fcQSeib opens SeibanSummaryForm.
                    OwnerForm = formManager.FormShow(SeibanSummaryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcAOkur)
                {
                    // fcAOkur opens ScheduleListForm, while fcJOkur in the next branch opens
                    // OkurForm.
                    OwnerForm = formManager.FormShow(ScheduleListForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJOkur)
                {
                    // fcJOkur opens OkurForm.
                    OwnerForm = formManager.FormShow(OkurForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJRece)
                {
                    // fcJRece opens ReceOrderForm.
                    OwnerForm = formManager.FormShow(ReceOrderForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJPrin)
                {
                    // fcJPrin opens ReceivableSlipForm.
                    OwnerForm = formManager.FormShow(ReceivableSlipForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJSkyu)
                {
                    // fcJSkyu opens SkyuForm.
                    OwnerForm = formManager.FormShow(SkyuForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJNyuk)
                {
                    // fcJNyuk opens PaymentEntryForm.
                    OwnerForm = formManager.FormShow(PaymentEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJMitu)
                {
                    // fcJMitu opens EstimateForm.
                    OwnerForm = formManager.FormShow(EstimateForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcWTrml)
                {
                    // The received indicator is hidden when the terminal screen is opened from
                    // here.
                    lblReceived.Visible = false;
                    // The indicator is hidden before FormShow is called, so it stays hidden even
                    // if opening the terminal screen throws and the catch takes over.
                    OwnerForm = formManager.FormShow(TerminalForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJRire)
                {
                    // fcJRire opens AllocationForm2.
                    OwnerForm = formManager.FormShow(AllocationForm2.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJPick)
                {
                    // fcJPick opens JPickForm.
                    OwnerForm = formManager.FormShow(JPickForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJPAct)
                {
                    // fcJPAct opens ActEntryForm.
                    OwnerForm = formManager.FormShow(ActEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJInpt)
                {
                    // fcJInpt opens ReceiptEntryForm, and fcPrinRAct in the next branch opens
                    // ReceiptActPrintForm.
                    OwnerForm = formManager.FormShow(ReceiptEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcPrinRAct)
                {
                    // fcPrinRAct opens ReceiptActPrintForm.
                    OwnerForm = formManager.FormShow(ReceiptActPrintForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJLnkA)
                {
                    // fcJLnkA opens LinkForm.
                    OwnerForm = formManager.FormShow(LinkForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcHaiso)
                {
                    // DeliveryForm is passed through its ThisType4 member.
                    OwnerForm = formManager.FormShow(DeliveryForm.ThisType4, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcHLoad)
                {
                    // fcHLoad opens LoadForm. It is the last branch of the daily-processing group,
                    // and the query group continues the same if-else chain.
                    OwnerForm = formManager.FormShow(LoadForm.FormType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region 照会
                else if (func == Commands.fcQCost)
                {
                    // The cost queries each open their own type: fcQCost opens CostForm, fcQGnkS
                    // opens CostSummaryForm, fcQGnkI opens SectionBreakdownForm, fcQGnkB opens
                    // SeibanTotalForm and fcQGnkL opens CostLedgerForm.
                    OwnerForm = formManager.FormShow(CostForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQGnkS)
                {
                    // fcQGnkS opens CostSummaryForm.
                    OwnerForm = formManager.FormShow(CostSummaryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQGnkI)
                {
                    // fcQGnkI opens SectionBreakdownForm.
                    OwnerForm = formManager.FormShow(SectionBreakdownForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQGnkB)
                {
                    // fcQGnkB opens SeibanTotalForm.
                    OwnerForm = formManager.FormShow(SeibanTotalForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQGnkL)
                {
                    // fcQGnkL opens CostLedgerForm.
                    OwnerForm = formManager.FormShow(CostLedgerForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMTogo)
                {
                    // BomDetailForm is passed through its PivotQueryType member.
                    OwnerForm = formManager.FormShow(BomDetailForm.PivotQueryType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMItem)
                {
                    // fcMItem is exempt from the terminal prompt above. Because the && chain stops
                    // at the function test, the row-count query is never run for this command.
                    OwnerForm = formManager.FormShow(ItemMasterForm2.formType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMSect)
                {
                    // fcMSect opens SectionForm.
                    OwnerForm = formManager.FormShow(SectionForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMWMan)
                {
                    // fcMWMan opens WManForm.
                    OwnerForm = formManager.FormShow(WManForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMPrts)
                {
                    // fcMPrts opens PartsStructureForm.
                    OwnerForm = formManager.FormShow(PartsStructureForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMCale)
                {
                    // CaleMakeForm is passed through its SelfType member.
                    OwnerForm = formManager.FormShow(CaleMakeForm.SelfType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMKout)
                {
                    // fcMKout opens KoutForm.
                    OwnerForm = formManager.FormShow(KoutForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMWork)
                {
                    // fcMWork opens WorkForm.
                    OwnerForm = formManager.FormShow(WorkForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMTank)
                {
                    // fcMTank opens TankForm.
                    OwnerForm = formManager.FormShow(TankForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMJika)
                {
                    // JikaForm is passed through its ThisType2 member.
                    OwnerForm = formManager.FormShow(JikaForm.ThisType2, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMBunk)
                {
                    // fcMBunk opens BunkLovForm.
                    OwnerForm = formManager.FormShow(BunkLovForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMDivi)
                {
                    // DiviForm is passed through its SelfType member.
                    OwnerForm = formManager.FormShow(DiviForm.SelfType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMChng)
                {
                    // fcMChng opens ChangeForm.
                    OwnerForm = formManager.FormShow(ChangeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMCust)
                {
                    // fcMCust opens CustomerMasterForm.
                    OwnerForm = formManager.FormShow(CustomerMasterForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMBaik)
                {
                    // fcMBaik opens BaikForm.
                    OwnerForm = formManager.FormShow(BaikForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMCurr)
                {
                    // fcMCurr opens CurrencyMasterForm.
                    OwnerForm = formManager.FormShow(CurrencyMasterForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMBank)
                {
                    // fcMBank opens BankForm.
                    OwnerForm = formManager.FormShow(BankForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMTeik)
                {
                    // fcMTeik opens TeikiTreeForm, while fcETeik at the top of the chain opens
                    // ETeikForm.
                    OwnerForm = formManager.FormShow(TeikiTreeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMInfo)
                {
                    // fcMInfo opens InfoForm.
                    OwnerForm = formManager.FormShow(InfoForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMPack)
                {
                    // fcMPack opens PackForm.
                    OwnerForm = formManager.FormShow(PackForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMVhcl)
                {
                    // VehicleMasterForm is passed through its MasterFormType member.
                    OwnerForm = formManager.FormShow(VehicleMasterForm.MasterFormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMArea)
                {
                    // MainArea is passed through its OwnerType member.
                    OwnerForm = formManager.FormShow(MainArea.OwnerType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMPay)
                {
                    // fcMPay opens PayeeMasterForm.
                    OwnerForm = formManager.FormShow(PayeeMasterForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQZaik)
                {
                    // fcQZaik opens QZaikForm, while fcQZaikAct in the settings group opens
                    // InventoryAdjustmentForm.
                    OwnerForm = formManager.FormShow(QZaikForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQZold)
                {
                    // fcQZold opens ZoldStockForm.
                    OwnerForm = formManager.FormShow(ZoldStockForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQList)
                {
                    // The list commands each map to their own type: fcQList to QListForm, fcQListH
                    // to TabbedListForm, fcQListP to ListPQueryForm and fcQListSH to
                    // BatchListForm.
                    OwnerForm = formManager.FormShow(QListForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQListH)
                {
                    // fcQListH opens TabbedListForm.
                    OwnerForm = formManager.FormShow(TabbedListForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQListP)
                {
                    // fcQListP opens ListPQueryForm.
                    OwnerForm = formManager.FormShow(ListPQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQListSH)
                {
                    // fcQListSH opens BatchListForm.
                    OwnerForm = formManager.FormShow(BatchListForm.FormType, sender, "", func, MainForm2.Instance);
                }

                else if (func == Commands.fcQAtok)
                {
                    // fcQAtok opens JituPlanForm.
                    OwnerForm = formManager.FormShow(JituPlanForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQUkeb)
                {
                    // fcQUkeb opens ClosingForm.
                    OwnerForm = formManager.FormShow(ClosingForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJList)
                {
                    // fcJList opens JListForm.
                    OwnerForm = formManager.FormShow(JListForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQKaik)
                {
                    // PayablesForm is passed through its ThisType3 member.
                    OwnerForm = formManager.FormShow(PayablesForm.ThisType3, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJUrik)
                {
                    // fcJUrik opens JurikForm.
                    OwnerForm = formManager.FormShow(JurikForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQRire)
                {
                    // fcQRire opens TraceTreeForm.
                    OwnerForm = formManager.FormShow(TraceTreeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQSika)
                {
                    // fcQSika opens SikaForm.
                    OwnerForm = formManager.FormShow(SikaForm.FormType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region ログ,データーベース情報,入換(管理)
                else if (func == Commands.fcXLogVw)
                {
                    // LogViewForm is passed through its ViewType member.
                    OwnerForm = formManager.FormShow(LogViewForm.ViewType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcXQaVw)
                {
                    // fcXQaVw opens NoteEditorForm.
                    OwnerForm = formManager.FormShow(NoteEditorForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQMMst)
                {
                    // fcQMMst opens BomMasterForm.
                    OwnerForm = formManager.FormShow(BomMasterForm.FormType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region 環境（処理設定）

                else if (func == Commands.ecCheck)
                {
                    // Settings panels are handled in two steps. FormCreate builds the owning form,
                    // and EnvPnlShow then docks one of its panels into MainForm2. Instance must
                    // already be set by FormCreate, or the panel access throws and the catch
                    // reports it.
                    OwnerForm = formManager.FormCreate(EnvDataCheckForm.FormType, sender, func, false);
                    // OwnerForm is assigned from FormCreate, so for the settings panels it holds
                    // the owning form, not the docked panel. Every create and dock call in these
                    // branches passes false as its last argument.
                    formManager.EnvPnlShow(EnvDataCheckForm.Instance.dPnlChk, MainForm2.Instance, false);
                }
                else if (func == Commands.ecReCalc)
                {
                    OwnerForm = formManager.FormCreate(EnvReCalcForm.SelfType, sender, func, false);
                    // The recalculation settings dock EnvReCalcForm's dPnlClc panel.
                    formManager.EnvPnlShow(EnvReCalcForm.Instance.dPnlClc, MainForm2.Instance, false);
                }
                else if (func == Commands.ecDeleteOld)
                {
                    OwnerForm = formManager.FormCreate(OldDataDeleteForm.ownerType, sender, func, false);
                    // The old-data deletion settings dock OldDataDeleteForm's dPnlDel panel. The
                    // owner type is read from a lowercase ownerType member.
                    formManager.EnvPnlShow(OldDataDeleteForm.Instance.dPnlDel, MainForm2.Instance, false);
                }
                else if (func == Commands.ecConvert)
                {
                    // ecConvert and fcMsgSWFukkatu share the BulkChangeForm owner but show
                    // different panels of it.
                    OwnerForm = formManager.FormCreate(BulkChangeForm.FormType, sender, func, false);
                    // ChangePanel is docked here.
                    formManager.EnvPnlShow(BulkChangeForm.Instance.ChangePanel, MainForm2.Instance, false);
                }
                else if (func == Commands.ecUpdate)
                {
                    OwnerForm = formManager.FormCreate(DateRangeForm.SelfType, sender, func, false);
                    // The update settings dock DateRangeForm's ContentPanel.
                    formManager.EnvPnlShow(DateRangeForm.Instance.ContentPanel, MainForm2.Instance, false);
                }
                else if (func == Commands.fcQFuku)
                {
                    // From here the group returns to plain FormShow calls, so each of these
                    // screens opens in one step with no separate docking.
                    OwnerForm = formManager.FormShow(QFukuForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcEnvTana)
                {
                    // fcEnvTana opens StockTakeForm.
                    OwnerForm = formManager.FormShow(StockTakeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQZaikAct)
                {
                    // fcQZaikAct opens InventoryAdjustmentForm.
                    OwnerForm = formManager.FormShow(InventoryAdjustmentForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcEnvRirekiZaikoDiff)
                {
                    // fcEnvRirekiZaikoDiff opens StockHistoryDiffForm.
                    OwnerForm = formManager.FormShow(StockHistoryDiffForm.FormType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region 環境(共通設定)
                else if (func == Commands.fcEKngn)
                {
                    // RoleEditForm is passed through a lowercase formType member.
                    OwnerForm = formManager.FormShow(RoleEditForm.formType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcEUser)
                {
                    // UserAdminForm is passed through its ThisType5 member.
                    OwnerForm = formManager.FormShow(UserAdminForm.ThisType5, sender, "", func, MainForm2.Instance);
                }

                else if (func == Commands.fcXMngeVw)
                {
                    // ManageView is passed through its ManageViewType member.
                    OwnerForm = formManager.FormShow(ManageView.ManageViewType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region 照会（素材作成）
                else if (func == Commands.fcQLRec)
                {
                    // The material-building queries that follow each open their own screen type.
                    // None of them shares a type with another branch in this chain.
                    OwnerForm = formManager.FormShow(DetailQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLRAc)
                {
                    // fcQLRAc opens MasterQueryForm.
                    OwnerForm = formManager.FormShow(MasterQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLPAc)
                {
                    // fcQLPAc opens MoveFilterForm.
                    OwnerForm = formManager.FormShow(MoveFilterForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLSlp)
                {
                    // fcQLSlp opens SlipForm.
                    OwnerForm = formManager.FormShow(SlipForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLSAC)
                {
                    // fcQLSAC opens SplitQueryForm.
                    OwnerForm = formManager.FormShow(SplitQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLHik)
                {
                    // fcQLHik opens HikiQueryForm.
                    OwnerForm = formManager.FormShow(HikiQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLHAc)
                {
                    // fcQLHAc opens ItemInfoForm.
                    OwnerForm = formManager.FormShow(ItemInfoForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLHed)
                {
                    // fcQLHed opens HedQueryForm.
                    OwnerForm = formManager.FormShow(HedQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLItm)
                {
                    // fcQLItm opens ItemQueryForm.
                    OwnerForm = formManager.FormShow(ItemQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLSct)
                {
                    // fcQLSct opens SelectionForm.
                    OwnerForm = formManager.FormShow(SelectionForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLMan)
                {
                    // fcQLMan opens ManagementForm.
                    OwnerForm = formManager.FormShow(ManagementForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLPrt)
                {
                    // fcQLPrt opens PrintForm.
                    OwnerForm = formManager.FormShow(PrintForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLCur)
                {
                    // fcQLCur opens QlCurForm.
                    OwnerForm = formManager.FormShow(QlCurForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLTnk)
                {
                    // fcQLTnk opens UnitPriceEntryForm.
                    OwnerForm = formManager.FormShow(UnitPriceEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLBnk)
                {
                    // fcQLBnk opens QlBnkForm.
                    OwnerForm = formManager.FormShow(QlBnkForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLDiv)
                {
                    // fcQLDiv opens QlDivForm.
                    OwnerForm = formManager.FormShow(QlDivForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLChg)
                {
                    // fcQLChg opens QlChgForm.
                    OwnerForm = formManager.FormShow(QlChgForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLKou)
                {
                    // fcQLKou opens KouQueryForm.
                    OwnerForm = formManager.FormShow(KouQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLJik)
                {
                    // fcQLJik opens JikQueryForm.
                    OwnerForm = formManager.FormShow(JikQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLCal)
                {
                    // fcQLCal opens QlCalForm.
                    OwnerForm = formManager.FormShow(QlCalForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLCst)
                {
                    // fcQLCst opens QlCstForm.
                    OwnerForm = formManager.FormShow(QlCstForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLBai)
                {
                    // fcQLBai opens QlBaiForm.
                    OwnerForm = formManager.FormShow(QlBaiForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLTek)
                {
                    // fcQLTek opens RemarkForm.
                    OwnerForm = formManager.FormShow(RemarkForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLWrk)
                {
                    // fcQLWrk opens WorkEntryForm.
                    OwnerForm = formManager.FormShow(WorkEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLZai)
                {
                    // fcQLZai opens StockEntryForm.
                    OwnerForm = formManager.FormShow(StockEntryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLPyA)
                {
                    // fcQLPyA opens PyaQueryForm.
                    OwnerForm = formManager.FormShow(PyaQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLNyk)
                {
                    // fcQLNyk opens NykQueryForm.
                    OwnerForm = formManager.FormShow(NykQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcQLSky)
                {
                    // fcQLSky opens SkyQueryForm.
                    OwnerForm = formManager.FormShow(SkyQueryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMSPrt)
                {
                    // fcMSPrt opens PriceUpdateForm.
                    OwnerForm = formManager.FormShow(PriceUpdateForm.FormType, sender, "", func, MainForm2.Instance);
                }


                else if (func == Commands.fcVSrvc)
                {
                    // fcVSrvc opens ServiceOrderForm, and fcVRsrv in the next branch opens
                    // ReservationForm.
                    OwnerForm = formManager.FormShow(ServiceOrderForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcVRsrv)
                {
                    // fcVRsrv opens ReservationForm.
                    OwnerForm = formManager.FormShow(ReservationForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcShincP)
                {
                    // The chart commands map one to one: fcShincP to OutstandingChartForm,
                    // fcShincJ to CustomerChartForm, fcZaikSuii to InventoryChangeForm, fcTeitai
                    // to InventoryChartForm and fcSeisanDaka to AchievementChartForm.
                    OwnerForm = formManager.FormShow(OutstandingChartForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcShincJ)
                {
                    // fcShincJ opens CustomerChartForm.
                    OwnerForm = formManager.FormShow(CustomerChartForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcMaster)
                {
                    // fcMaster opens DailyStockForm.
                    OwnerForm = formManager.FormShow(DailyStockForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcNouritu)
                {
                    // fcNouritu opens ProfitRateForm.
                    OwnerForm = formManager.FormShow(ProfitRateForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcCostDown)
                {
                    // fcCostDown opens CostDownForm.
                    OwnerForm = formManager.FormShow(CostDownForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcJyuchuuTehai)
                {
                    // This is the same single FormShow call as the other branches, split over
                    // several lines, and it opens MonthlyTrendForm.
                    OwnerForm = formManager.FormShow(
                        MonthlyTrendForm.FormType, 
                        sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcBudomari)
                {
                    // fcBudomari opens BudomariForm.
                    OwnerForm = formManager.FormShow(BudomariForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcZaikSuii)
                {
                    // fcZaikSuii opens InventoryChangeForm.
                    OwnerForm = formManager.FormShow(InventoryChangeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcTeitai)
                {
                    // fcTeitai opens InventoryChartForm.
                    OwnerForm = formManager.FormShow(InventoryChartForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcSeisanDaka)
                {
                    // fcSeisanDaka opens AchievementChartForm.
                    OwnerForm = formManager.FormShow(AchievementChartForm.FormType, sender, "", func, MainForm2.Instance);
                }
                #endregion

                #region 環境(共通設定2)

                // 項目編集
                else if (func == Commands.envFields)
                {
                    // Reopening the field editor while one is already open requires closing every
                    // form first. Declining either the prompt or the close-all leaves everything
                    // as it was.
                    if (formManager.OpenFromCount((FieldDefinitionForm.Instance)) > 0)
                    {
                        // Any count above zero reaches this prompt, so even a single open editor
                        // requires every form to be closed before a new one opens.
                        if (!messageService.MsgDlg(MessageTranslator.TransMsg(28949) + "\r\n" +
                                        MessageTranslator.TransMsg(28950) + "\r\n" +
                                        MessageTranslator.TransMsg(28951)))
                        {
                            // This return still passes through the finally, so the re-entry flag
                            // is cleared and the next click is accepted.
                            return;
                        }
                        // If CloseAllFormEx reports failure, for example because a form refused to
                        // close, the editor is not opened.
                        if (!formManager.CloseAllFormEx(this, true, false, true)) return;
                    }
                    // This line is reached when no editor was open, or after every form was
                    // closed. The open-editor scan earlier in the method is skipped for this
                    // command, so this branch is the only place the editor's state is checked.
                    OwnerForm = formManager.FormShow(FieldDefinitionForm.ClassType, sender, "", func, MainForm2.Instance);
                }
                // ユーザー編集
                else if (func == Commands.envUserFields)
                {
                    // envUserFields opens UserFieldsForm and, unlike envFields, has no close-all
                    // check.
                    OwnerForm = formManager.FormShow(UserFieldsForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcTableVw)
                {
                    // fcTableVw opens TableViewForm.
                    OwnerForm = formManager.FormShow(TableViewForm.FormType, sender, "", func, MainForm2.Instance);
                }

                else if (func == Commands.fcXContVw)
                {
                    // ContentView is passed through its ViewType member.
                    OwnerForm = formManager.FormShow(ContentView.ViewType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcTrnDict)
                {
                    // fcTrnDict opens DictionaryForm.
                    OwnerForm = formManager.FormShow(DictionaryForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcEVerUp)
                {
                    // fcEVerUp opens EnvUpgradeForm.
                    OwnerForm = formManager.FormShow(EnvUpgradeForm.FormType, sender, "", func, MainForm2.Instance);
                }
                else if (func == Commands.fcConnection)
                {
                    // This is the same create-then-dock pattern as the environment panels above,
                    // here showing the database settings tab control.
                    OwnerForm = formManager.FormCreate(DbSettingsForm.FormType, sender, func, false);
                    // Because this branch uses FormCreate and not FormShow, OwnerForm holds the
                    // created settings form, and the tab control is docked as a separate step.
                    formManager.EnvPnlShow(DbSettingsForm.Instance.TabContDB, MainForm2.Instance, false);
                }
                else if (func == Commands.fcMsgSWFukkatu)
                {
                    OwnerForm = formManager.FormCreate(BulkChangeForm.FormType, sender, func, false);
                    // BulkChangeForm.Instance must be set by FormCreate before RestorePanel can be
                    // read. Otherwise the access throws and the catch reports it.
                    formManager.EnvPnlShow(BulkChangeForm.Instance.RestorePanel, MainForm2.Instance, false);
                }
                #endregion
                #region その他

                else if (func.havePrv || func.havePub || func.haveSys)
                {
                    // This is the fallback for functions that no fixed branch matched. Any of the
                    // three permission flags routes to a generic function form, which is always
                    // opened with the public attribute type.
                    OpenFunctionForm(func, AppGlobals.AttribType.pub, sender);
                }
                else if (func.IsUserForm) // メニュー.ユーザー定義情報にある窓。
                {
                    // User-defined windows from the menu definition are checked only after the
                    // permission-flag fallback, so a FuncItem that has both is opened as a
                    // function form. A FuncItem that matches nothing here is silently ignored.
                    UserFormShow(func);
                }

                #endregion
                #endregion
                // Every branch that does not return early ends here, and the finally still runs
                // after this return.
                return;
            }
            catch (Exception er)
            {
                // Any exception from resolving the sender or opening a screen is reported here and
                // not rethrown, so one failing menu entry does not bring down the menu.
                AppStartup.Err.Show("", er, 0);
                // Returning after the report lets the handler finish normally, and the finally
                // then clears isDispatching, so a failed launch does not block the next one.
                return;
            }
            finally
            {
                // Always clears the re-entry flag, including after the early returns and after
                // exceptions.
                isDispatching = false;
                
            }
        }
        #endregion //ボタン処理関連
        #endregion //イベント処理
        #endregion //構築
    }
}
