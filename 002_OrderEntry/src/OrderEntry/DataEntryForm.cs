/*
 * Sets up a docked data-entry form when it loads; the one body serves many concrete forms, and the
 * result depends on the FrmCnt feature flags, on SystemSettings, and on which form instance `this`
 * is. Toolbars and panels are shown, hidden or removed, and event handlers are wired. Helper
 * objects are then created and the saved title, size and splitter positions are read from a stored
 * record. SetAllDh builds the main and optional sub data handlers, and a row-editor type is chosen
 * for each table before the overridable Each_Load and Each_AfterLoad hooks run.
 * AppGlobals.SkipWriteingMacro stays true for the whole call, and any exception is shown to the
 * user instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
    public partial class DataEntryForm : WeifenLuo.WinFormsUI.Docking.DockContent
    {


        /// <summary>
        /// Runs the whole setup in a fixed order: bars and buttons first, then helpers, then data
        /// handlers, then per-form hooks. Later steps read objects built by earlier ones (MainDh,
        /// Lib, SessionState), so moving a step can leave a field null or unset when it is used.
        /// </summary>
        public void TX00_Load(object sender, EventArgs e)
        {
            try
            {
                // In the designer none of the runtime setup runs; the finally block still executes
                // and sets SkipWriteingMacro to false.
                if (DesignMode) return;
                // Stays true until the finally block, which resets it on normal completion, on the
                // early return after the calendar check, and after a caught exception.
                AppGlobals.SkipWriteingMacro = true;

                // The load is logged only when a function entry is attached to the form.
                if (ThisFunc != null)
                    AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43422), true);

                AppStartup.Pipeline.ResetSetAll();

                SuspendLayout();

                // An unused bar is hidden and also taken out of PnlHeader, so it keeps no space in
                // the header layout.
                if (FrmCnt.UseDousaBtn)
                {
                    BarDousa.Visible = true;
                }
                else
                {
                    BarDousa.Visible = false;
                    PnlHeader.Controls.Remove(BarDousa);
                }
                if (FrmCnt.UseModeBtn)
                {
                    BarMode.Visible = true;
                }
                else
                {
                    BarMode.Visible = false;
                    PnlHeader.Controls.Remove(BarMode);
                }

                // Each known form reads its own setting: value 1 drops BtnMinusJitu000, value 2
                // drops BtnModi000 and BtnDel000, and any other value keeps all three buttons.
                // Forms with an empty branch keep every button. Forms that match no branch lose
                // BtnMinusJitu000 in the final else.
                if (this == InputForm.Current)
                {
                    if (SystemSettings.SeisanJituBtnHyouji == 1)
                    {
                        BarMode.Items.Remove(BtnMinusJitu000);
                    }
                    else if (SystemSettings.SeisanJituBtnHyouji == 2)
                    {
                        BarMode.Items.Remove(BtnModi000);
                        BarMode.Items.Remove(BtnDel000);
                    }
                }
                else if (this.In(InputMainForm.Instance, InputForm2.Instance))
                {
                    if (SystemSettings.SizaiJituBtnHyouji == 1)
                    {
                        BarMode.Items.Remove(BtnMinusJitu000);
                    }
                    else if (SystemSettings.SizaiJituBtnHyouji == 2)
                    {
                        BarMode.Items.Remove(BtnModi000);
                        BarMode.Items.Remove(BtnDel000);
                    }
                }
                else if (this == ReceiptEntryForm.Instance)
                {
                    if (SystemSettings.SyukkaJituBtnHyouji == 1)
                    {
                        BarMode.Items.Remove(BtnMinusJitu000);
                    }
                    else if (SystemSettings.SyukkaJituBtnHyouji == 2)
                    {
                        BarMode.Items.Remove(BtnModi000);
                        BarMode.Items.Remove(BtnDel000);
                    }
                }
                else if (this == ASingForm.Instance)
                {
                }
                else if (this == ActInputForm.Instance)
                {
                    if (SystemSettings.HikiJituBtnHyouji == 1)
                    {
                        BarMode.Items.Remove(BtnMinusJitu000);
                    }
                    else if (SystemSettings.HikiJituBtnHyouji == 2)
                    {
                        BarMode.Items.Remove(BtnModi000);
                        BarMode.Items.Remove(BtnDel000);
                    }
                }
                else if (this == PickActForm.Instance)
                {
                }
                else if (this == ActEntryForm.Instance)
                {
                }
                else if (this.In(ReceOrderForm.Frm, TranReadForm.MainForm))
                {
                    // The guard reads SystemSettings.NaijiStatus, but the loop count comes from
                    // AppStartup.Network.NaijiStatus. Convert.ToInt32 throws on a non-numeric
                    // value, and the outer catch then ends the load.
                    if (SystemSettings.NaijiStatus > 1)
                    {
                        // Builds a semicolon-separated list for DDListRStatus. With a network
                        // status of 2 it is msg42909 ; "1"+msg42910+"1" ; "2"+msg42910+"2" ;
                        // "3"+msg42911, which gives status+2 entries with the last one numbered
                        // status+1.
                        string ss, s2;
                        int ind;
                        int iNaiji = Convert.ToInt32(AppStartup.Network.NaijiStatus);
                        ind = iNaiji + 1;
                        ss = MessageTranslator.TransMsg(42909);
                        for (int i = 1; i <= iNaiji; i++)
                        {
                            // The loop number appears twice, once as a prefix and once as a suffix
                            // around the translated text.
                            s2 = i + MessageTranslator.TransMsg(42910) + (i).ToString();
                            ss = ss + ";" + s2;
                        }

                        ss = ss + ";" + ind + MessageTranslator.TransMsg(42911);
                        AppGlobals.DDListRStatus = ss;
                    }
                }
                else if (this.In(AccountsPayableForm.Instance, PaymentEntryForm.Instance))
                {
                }
                else
                {
                    BarMode.Items.Remove(BtnMinusJitu000);
                }

                // Only one of the two navigation buttons is kept: these two forms lose BtnKoNavi,
                // and every other form loses BtnkoDrop.
                if (this.In(ProjectEditForm.Instance, AllocationPanel.Current))
                {
                    BarNaviPnl.Items.Remove(BtnKoNavi);
                }
                else
                {
                    BarNaviPnl.Items.Remove(BtnkoDrop);
                }

                // BtnV's visibility is copied from the bar after the bar's own visibility is set,
                // so the two always match.
                BarNaviPnl.Visible = FrmCnt.UseNaviPanel;
                BarNaviPnl.BtnV.Visible = BarNaviPnl.Visible;

                if (!FrmCnt.UseRenkeiBtn)
                {
                    BarTitle.Items.Remove(BtnRenkei);
                }
                // Tab pages are made visible only when the tab control is in use; otherwise they
                // are left as they were.
                if (FrmCnt.UseTabCnt)
                {
                    foreach (TabPage g in TabCntMain.TabPages)
                    {
                        g.Visible = true;
                    }
                }
                MenuColorRequiredField.Checked = SystemSettings.ColorRequiredField;

                // For tree-style forms a bold "×" close button is built here and added to that
                // form's tree header, where its click runs On_BtnLRLeft_Click. Every form except
                // InfoForm also subscribes to its header's SizeChanged. InfoForm puts the button
                // on BarTvM instead, with no size handler.
                if (this.In(PartsStructureForm.Current, InfoForm.Instance, TeikiTreeForm.Current, ProjectEditForm.Instance, TraceTreeForm.Instance, AllocationTreeForm.Instance))
                {
                    var BtnTreeClose = new MacroButton();
                    BtnTreeClose.Name = "BtnTreeClose";
                    BtnTreeClose.Size = new Size(23, 22);
                    BtnTreeClose.Text = "×";
                    BtnTreeClose.Font = new Font(BtnTreeClose.Font, FontStyle.Bold);
                    BtnTreeClose.ToolTipText = MessageTranslator.TransMsg(35998);
                    if (this == PartsStructureForm.Current)
                    {
                        PartsStructureForm.Current.BarTreeHeader.Items.Add(BtnTreeClose);
                        PartsStructureForm.Current.BarTreeHeader.SizeChanged += BarTreeHeader_SizeChanged;
                    } else if (this == ProjectEditForm.Instance)
                    {
                        ProjectEditForm.Instance.BarTreeHeader.Items.Add(BtnTreeClose);
                        ProjectEditForm.Instance.BarTreeHeader.SizeChanged += BarTreeHeader_SizeChanged;
                    } else if (this == AllocationTreeForm.Instance)
                    {
                        AllocationTreeForm.Instance.BarTreeHeader.Items.Add(BtnTreeClose);
                        AllocationTreeForm.Instance.BarTreeHeader.SizeChanged += BarTreeHeader_SizeChanged;
                    }
                    else if (this == TeikiTreeForm.Current)
                    {
                        TeikiTreeForm.Current.BarTreeHeader.Items.Add(BtnTreeClose);
                        TeikiTreeForm.Current.BarTreeHeader.SizeChanged += BarTreeHeader_SizeChanged;
                    }
                    else if (this == TraceTreeForm.Instance)
                    {
                        TraceTreeForm.Instance.BarTreeHeader.Items.Add(BtnTreeClose);
                        TraceTreeForm.Instance.BarTreeHeader.SizeChanged += BarTreeHeader_SizeChanged;
                    } else if (this == InfoForm.Instance)
                    {
                        InfoForm.Instance.BarTvM.Items.Add(BtnTreeClose);
                    }

                    // Alignment and the click handler are set after the button is added, so they
                    // apply whichever header received it.
                    BtnTreeClose.Alignment = ToolStripItemAlignment.Right;
                    BtnTreeClose.Click += On_BtnLRLeft_Click;
                }


                // These subscriptions use +=, so each further call of this method adds another
                // copy of every handler.
                DPnlSort.BtnDo.Click += SaveSortHistory;
                DPnlSort.BtnCancel.Click += ClearSortText;

                // TextSortTitle and tempButton1 go into the sort panel header; the title text is
                // cleared only after it is added.
                DPnlSort.Header.Items.Add(TextSortTitle);
                tempButton1.Text = MessageTranslator.TransMsg(3772);
                tempButton1.Click += DeleteSortHistory;
                DPnlSort.Header.Items.Add(tempButton1);

                TextSortTitle.Text = "";

                SessionState = new UserSettings(this);
                SourceBinding.DataSource = SessionState;

                // Lib is normally assigned before Load runs; if not, a fallback is created here
                // and a message box is shown, and loading goes on with that instance.
                if (Lib == null)
                {
                    Lib = new SharedServices();
                    Msg(MessageTranslator.TransMsg(35383) + "\r\n" + "<TX00_Load>  de  <Lib = new X00_Lib();> ga  jikkou saremashita!!!" + "\r\ngaitou no Form de <Lib= new() >ga fusoku shite imasu!!! ");
                }
                // Lib gets SystemSettings as its SQL helper and the new session state; UserAccess
                // is passed to it a few lines down, once it exists.
                Lib.SqlHelper = SystemSettings;
                Lib.SessionSettings = SessionState;


                UAll = new AccountingFormatter(SystemSettings); //ここで一応作っておく(null回避)
                // UAll and UserAccess are both built from SystemSettings, and UserAccess becomes
                // Lib.UserAccess below.
                UserAccess = new StockAllocator(SystemSettings);
                LegacyMenuManager = AppStartup.MasterLib;


                // For these three forms MasterChecker is not created here and keeps whatever value
                // it already had.
                if (this.NotIn(CarryOverForm.Instance, SectionForm2.Frm, InventoryForm.Instance))
                {
                    MasterChecker = new DepartmentChangeService(DhList);
                }

                Lib.UserAccess = UserAccess;

                // This runs after Lib and UserAccess are set up and before any check of read/write
                // rights below.
                PermissionChecker.MakeObjFuncListForFields();

                // With the tree bar in use but no structure buttons, the four structure-related
                // buttons are removed. Without the tree bar, the whole bar leaves the header, and
                // the Items.Remove calls below then act on a detached bar.
                if (FrmCnt.UseTreeView)
                {
                    BarTree.Visible = true;
                    if (!FrmCnt.UseBtnKousei)
                    {
                        BarTree.Items.Remove(BtnKousei00);
                        BarTree.Items.Remove(BtnKos00);
                        BarTree.Items.Remove(ReverseButton);
                        BarTree.Items.Remove(BtnOyas00);
                    }
                }
                else
                {
                    PnlHeader.Controls.Remove(BarTree);
                }

                // termButton is stored in the Tag of the six date-range items, which links them to
                // it. Without the term condition, those items, termButton and EditTreeOpt00 are
                // all removed from the tree bar.
                if (FrmCnt.UseTreeYuukTermJyoken)
                {
                    BtnSetTodayForYuukTerm00.Tag = termButton;
                    EditPrtsYuukDateS00.Tag = termButton;
                    EditPrtsYuukDateE00.Tag = termButton;
                    calendarButtonStart.Tag = termButton;
                    calendarButtonEnd.Tag = termButton;
                    periodLabel.Tag = termButton;


                    // Extra hint lines are added to existing tooltips, so text set in the designer
                    // is kept.
                    BtnSetTodayForYuukTerm00.ToolTipText = MessageTranslator.TransMsg(46080) + "\r\n" + MessageTranslator.TransMsg(45862);
                    BtnAlivePrtsOnly00.ToolTipText = BtnAlivePrtsOnly00.ToolTipText +
                        "\r\n" + MessageTranslator.TransMsg(46081);

                }
                else
                {
                    BarTree.Items.Remove(BtnSetTodayForYuukTerm00);
                    BarTree.Items.Remove(termButton);
                    BarTree.Items.Remove(EditPrtsYuukDateS00);
                    BarTree.Items.Remove(EditPrtsYuukDateE00);
                    BarTree.Items.Remove(calendarButtonStart);
                    BarTree.Items.Remove(calendarButtonEnd);
                    BarTree.Items.Remove(periodLabel);
                    BarTree.Items.Remove(EditTreeOpt00);

                }


                // TraceTreeForm also loses the alive-only toggle and EditTreeBumo00, on top of any
                // earlier removals.
                if (this.In(TraceTreeForm.Instance))
                {
                    BarTree.Items.Remove(BtnAlivePrtsOnly00);
                    BarTree.Items.Remove(EditTreeBumo00);
                }

                // PnlHeader moves into PnlTop and fills it, and SplitBase fills its own parent.
                PnlTop.Controls.Add(PnlHeader); PnlHeader.Height = PnlHeader.Height;
                PnlHeader.Dock = DockStyle.Fill; SplitBase.Dock = DockStyle.Fill;

                // A form is read-only if the user lacks read/write rights on ThisFunc, or if it is
                // one of three forms whose edit setting is off. When IamTx is false the form is
                // always writable.
                if (AppGlobals.IamTx)
                {
                    ThisReadOnly = !(PermissionChecker.MyKengenRW(ThisFunc)) || (this.In(UDbub.Current) && !SystemSettings.UseATAct) ||
                        (this.In(ZoldStockForm.Current) && !SystemSettings.CanModifyZOld) || (this.In(ContentView.Instance) && !SystemSettings.CanModifyXCont);
                }
                else
                {
                    ThisReadOnly = false;
                }

                // The seiban bar needs both the form flag and read/write rights on OptSeiban.
                if (FrmCnt.UseSeibanHyouji && (PermissionChecker.MyKengenRW(Fields.OptSeiban)))
                {
                    BarSeibanHyouji.Visible = true;
                }
                else
                {
                    BarSeibanHyouji.Visible = false;
                }

                // Hints for the post and cancel buttons are built from the configured key
                // settings.
                SystemSettings.SetHint(BtnTouroku00, SystemSettings.KeyPost);
                SystemSettings.SetHint(BtnCancel00, SystemSettings.KeyCancel);

                // Bar images are set only for visible bars, but every hint is set anyway, so
                // hidden bars still carry their tooltip text.
                if (BarTree.Visible)
                {
                    BarTree.BtnV.Image = BRABERIO.Properties.Resources.TreeView;
                }
                SetHint(BarTree.BtnV, MessageTranslator.TransMsg(28216));

                BarMultiSelect.BtnV.Image = BRABERIO.Properties.Resources.Master;
                BarMultiSelect.BtnV.CheckedChanged += HandleMultiSelectChanged;

                if (BarNaviPnl.Visible)
                {
                    if (FrmCnt.UseBtnSelectRecord)
                    {
                        BtnSelectRecord.Image = BRABERIO.Properties.Resources.Torikomi;
                    }
                    else
                    {
                        BarNaviPnl.Items.Remove(BtnSelectRecord);
                    }
                    BarNaviPnl.BtnV.Image = BRABERIO.Properties.Resources.TitlePnl;

                }

                SetHint(BarNaviPnl.BtnV, MessageTranslator.TransMsg(31138));

                BarNaviPnl.BtnV.CheckedChanged += BarNaviPnl_BtnV_CheckedChanged;

                if (BarYose.Visible)
                {
                    BarYose.BtnV.Image = BRABERIO.Properties.Resources.Yose;
                }
                SetHint(BarYose.BtnV, MessageTranslator.TransMsg(28218));

                BarYose.BtnV.Click += BtnYose_BtnV_Click;
                if (BarGazou.Visible)
                {
                    BarGazou.BtnV.Image = BRABERIO.Properties.Resources.Gazou;
                }
                SetHint(BarGazou.BtnV, MessageTranslator.TransMsg(31141));

                if (BarMode.Visible)
                {
                    BarMode.BtnV.Image = BRABERIO.Properties.Resources.Mode;
                }
                SetHint(BarMode.BtnV, MessageTranslator.TransMsg(31143));

                // lastKey holds EditMaster00's text as it is before any data is loaded.
                lastKey = EditMaster00.Text;

                if (BarSeibanHyouji.Visible)
                {
                    BarSeibanHyouji.BtnV.Image = BRABERIO.Properties.Resources.Seiban;
                    SetHint(BarSeibanHyouji.BtnV, MessageTranslator.TransMsg(38783));
                    BtnTreeSeib00.Image = BRABERIO.Properties.Resources.TreeView2;
                    SetHint(BtnTreeSeib00, MessageTranslator.TransMsg(33557));
                }

                naviButton.Image = new Bitmap(BRABERIO.Properties.Resources.Torikomi, 16, 16);

                BtnLRRight.Image = BRABERIO.Properties.Resources.Hidari;
                BtnLeftRightLeft.Image = BRABERIO.Properties.Resources.Migi;

                // Forms derived from BaseForm2 get a down arrow as both text and image; all other
                // forms get the up image only.
                if (this is BaseForm2)
                {
                    BtnUD.Text = "↓";
                    BtnUD.Image = BRABERIO.Properties.Resources.Sita;
                }
                else
                {
                    BtnUD.Image = BRABERIO.Properties.Resources.Ue;
                }

                // Builds the main data handler (index 0) into MainDh by ref. All later MainDh,
                // MainData and Active* references depend on this call having run.
                SetAllDh(ref MainDh, null, 0, TabMain, FrmCnt.UseMainMei, PnlBaseMain.Panel1,
                    PnlBaseMain.Panel2, PnlBaseMain, FrmCnt.UseBtnAll, true,
                    null);

                // The active handler, data and panel start out pointing at the main set, and
                // PrevDh also starts at MainDh.
                ActiveDh = MainDh; ActiveData = MainDh.Database; ActivePnl = PnlBaseMain;

                SetDesNameBtn();

                MainData = MainDh.Database;
                PrevDh = MainDh;

                // There are three layouts. UseBarMaster keeps every item and narrows EditMaster00
                // to 50. UseBtnMultiSelect keeps only BtnV, box-select and select-all, walking
                // backwards so RemoveAt does not shift items not yet visited. Otherwise the bar is
                // removed from the header.
                if (FrmCnt.UseBarMaster)
                {
                    BarMultiSelect.Visible = true;
                    EditMaster00.Width = 50;
                    SetHint(BarMultiSelect.BtnV,
                        MessageTranslator.TransMsg(28217) + "\r\n" +
                        MessageTranslator.TransMsg(39849));
                }
                else if (FrmCnt.UseBtnMultiSelect)
                {
                    BarMultiSelect.Visible = true;
                    for (var i = BarMultiSelect.Items.Count - 1; i >= 0; i--)
                    {
                        if (BarMultiSelect.Items[i] != BarMultiSelect.BtnV &&
                              BarMultiSelect.Items[i] != BtnBoxSelect00 &&
                              BarMultiSelect.Items[i] != BtnAllselect
                            )
                        {
                            BarMultiSelect.Items.RemoveAt(i);
                        }
                    }
                    // A read-only grid gets a different hint from an editable one.
                    if (MainDh.ReadOnlyGrid)
                    {
                        SetHint(BarMultiSelect.BtnV, MessageTranslator.TransMsg(39850));
                    }
                    else
                    {
                        SetHint(BarMultiSelect.BtnV,
                            MessageTranslator.TransMsg(39851) + "\r\n" + MessageTranslator.TransMsg(39849));
                    }
                }
                else
                {
                    BarMultiSelect.Visible = false;
                    PnlHeader.Controls.Remove(BarMultiSelect);
                }

                // All four mode buttons share one handler, including any already removed from
                // BarMode above.
                BtnNew000.Click += DModeSentakuBtn_Click;
                BtnModi000.Click += DModeSentakuBtn_Click;
                BtnDel000.Click += DModeSentakuBtn_Click;
                BtnMinusJitu000.Click += DModeSentakuBtn_Click;

                DPanelSQL.BtnDo.Click += SQLRetry_Click;

                DockPanelCondition.BtnDo.Click += BtnJyokuTekiyou_Click;

                BtnTitle00.Click += CloseForm;

                // Loads this form's stored record by Name. When its string value is empty, it
                // defaults to MainDh's title.
                TContRc cc = CommonLib.GetRc(Name, "Form", "NONE", AppGlobals.AttribType.prv);
                if (TextExtensions.isNull(cc.StrVal))
                {
                    cc.StrVal = MainDh.FrmTitleStr;
                }

                // User forms always show MainDh's title; other forms show the stored value,
                // trimmed. lastFilter keeps whichever text was used.
                if (IsUserForm)
                {
                    BtnTitle00.Text = MainDh.FrmTitleStr;
                }
                else
                {
                    BtnTitle00.Text = cc.StrVal.Trim();
                }
                lastFilter = BtnTitle00.Text;


                // cc.TextVal is a semicolon-separated record that CutStr and CutInt consume in
                // order through ref: form size, left splitter, right splitter, then (only with
                // UseNaviPanel) the center splitter. Reordering these calls would shift every
                // field onto the wrong target.
                FrmCnt.OrgFormSize = UiMessages.CutStr(";", ref cc.TextVal, false);

                // The saved size and position are applied only to a normal window, so a maximized
                // or minimized form keeps its state.
                if (WindowState == FormWindowState.Normal)
                {
                    ClickInvoker.SetPositionAndSize(this, FrmCnt.OrgFormSize);
                }

                // A stored 0 becomes null. The wanted position is kept in Tag while the splitter
                // itself is collapsed to 0 here. For example, with fields "…;120;0;80" the left
                // Tag becomes 120, the right Tag null, and the center Tag 80.
                int? splitPos = UiMessages.CutInt(";", ref cc.TextVal); if (splitPos == 0) splitPos = null;
                SpltrLeft.Tag = splitPos;
                SpltrLeft.MinSize = 0; SpltrLeft.SplitPosition = 0;

                splitPos = UiMessages.CutInt(";", ref cc.TextVal); if (splitPos == 0) splitPos = null;
                RightSplitter.Tag = splitPos;
                RightSplitter.MinSize = 0; RightSplitter.SplitPosition = 0;



                if (FrmCnt.UseNaviPanel)
                {
                    splitPos = UiMessages.CutInt(";", ref cc.TextVal); if (splitPos == 0) splitPos = null;
                    BasePnlCenter.Tag = splitPos;
                    BasePnlCenter.SplitterDistance = 0;
                }



                // With tabs in use, the tab control fills the lower part of the center panel;
                // otherwise it is hidden.
                if (FrmCnt.UseTabCnt)
                {
                    ClickInvoker.SetFill(TabCntMain, BasePnlCenter.Panel2);
                }
                else
                {
                    TabCntMain.Visible = false;
                }

                // Without a side panel, its splitter, base panel and toggle button are all hidden.
                if (FrmCnt.UseRightPanel)
                {
                    BtnLRRight.Visible = true;
                }
                else
                {
                    RightSplitter.Visible = false; BasePnlRight.Visible = false; BtnLRRight.Visible = false;
                }
                if (FrmCnt.UseLeftPanel)
                {
                    BtnLeftRightLeft.Visible = true;
                }
                else
                {
                    SpltrLeft.Visible = false; BasePnlLeft.Visible = false; BtnLeftRightLeft.Visible = false;
                }

                // The sub handler (index 1) is built only when enabled; otherwise its tab page is
                // removed and SubDh and SubData are not set here.
                if (FrmCnt.UseSubDh)
                {
                    SetAllDh(ref SubDh, null, 1, TabSub, FrmCnt.UseSubMei, PnlBaseSub.Panel1,
                            PnlBaseSub.Panel2, PnlBaseSub, FrmCnt.UseBtnAll, true,
                            null);
                    SubData = SubDh.Database;
                }
                else
                {
                    TabCntMain.TabPages.Remove(TabSub);
                    TabCntMain.SelectedTab.Show(); // Mono leaves hidden the page that takes a removed selected page's place
                }

                // With no detail grid on either side, the up/down toggle and its separator have
                // nothing to switch and are removed.
                if (
                    (!FrmCnt.UseMainMei) && (!FrmCnt.UseSubMei))
                {
                    BarTitle.Items.Remove(BarBaseSeparator2);
                    BarTitle.Items.Remove(BtnUD);
                }



                // The title label and button label are moved into the upper center panel at fixed
                // offsets. The navigation detail panel fills below them from a top of
                // LblUeBtn.Top*2 + Height; for Top 2 and Height 20 that is 24.
                LblUeTitle.Parent = BasePnlCenter.Panel1;
                LblUeTitle.Location = new Point(0, 4);
                LblUeTitle.Dock = DockStyle.None;
                LblUeBtn.Parent = BasePnlCenter.Panel1;
                LblUeBtn.Location = new Point(0, 2);
                ClickInvoker.SetFill(PnlNaviMeisai, BasePnlCenter.Panel1, LblUeBtn.Top + LblUeBtn.Top + LblUeBtn.Height, 0);
                // Without the navigation panel, the whole upper pane and its splitter are hidden
                // and its height set to 0.
                if (FrmCnt.UseNaviPanel)
                {
                    BasePnlCenter.Splitter.MinSize = 0;
                    BasePnlCenter.Panel1.BorderStyle = BorderStyle.Fixed3D;
                    PnlNaviMeisai.SizeChanged += PnlUeMeisai_SizeChanged;
                }
                else
                {
                    BasePnlCenter.Panel1.Visible = false;
                    BasePnlCenter.Splitter.Visible = false;
                    BasePnlCenter.SplitterDistance = 0;
                }

                if (FrmCnt.UseNippouMenu)
                {
                    MenuNippou.Visible = true;
                }

                MenuExcel.Click += MenuExcel_Click;

                // The OPRO menu gets its handler but is hidden.
                MenuOPRO.Click += MenuOPRO_Click;
                MenuOPRO.Visible = false;

                // Cuts the image bar down to BtnV and BtnImage, walking backwards, before
                // LoadYobidasiButtons runs. BtnImage is then dropped if the main table has no CODE
                // field.
                for (int i = BarGazou.Items.Count - 1; i >= 0; i--)
                {
                    if (BarGazou.Items[i] != BarGazou.BtnV &&
                        BarGazou.Items[i] != BtnImage)
                    {
                        BarGazou.Items.RemoveAt(i);
                    }
                }
                LoadYobidasiButtons();
                if (!MainDh.Database.FieldExist("CODE"))
                {
                    BarGazou.Items.Remove(BtnImage);
                }

                // Printing is disabled when the parent output function is missing or lacks
                // read/write rights. The XTableVw form is then enabled again if the user has
                // read/write rights on fcTableVw.
                if (AppGlobals.IamTx)
                {
                    FuncItem pfunc = FindOutputDataFunc(ThisFunc.ParentFunc);
                    if (pfunc == null || !(PermissionChecker.MyKengenRW(pfunc)))
                    {
                        MenuPrint.Enabled = false;
                        if (Name.In("XTableVw"))
                        {
                            if (PermissionChecker.MyKengenRW(Fields.fcTableVw))
                            {
                                MenuPrint.Enabled = true;
                            }
                        }
                    }
                }

                // Outside develop mode, the debug controls are only hidden on these two forms; on
                // all others they are removed and disposed, so they must not be touched again
                // later.
                if (!SystemSettings.DevelopMode)
                {
                    if (this.In(MrpForm.Instance, AllocationTreeForm.Instance))
                    {
                        DebEdit.Visible = false;
                        DebBtn.Visible = false;
                    }
                    else
                    {
                        BarTitle.Items.Remove(DebEdit);
                        BarTitle.Items.Remove(DebBtn);
                        DebEdit.Dispose();
                        DebBtn.Dispose();
                    }
                }

                // Data is fetched at once only when the "all" toggle is both checked and enabled.
                if (MainDh.BtnAll.Checked && MainDh.BtnAll.Enabled)
                {
                    MainDh.GetSiboriData(true);
                }

                BtnSeitenkai00.Click += BtnSeitenkai_Click;
                BtnGyakutenkai00.Click += BtnSeitenkai_Click;

                CmbSeiban00.KeyDown += HandleSeibanKeyDown;

                ShowTxMessage();
                AppGlobals.TextNoKanzan = SystemSettings.TextNoKanzan;



                // Picks the row editor for the main table. The management table gets MngeData2 on
                // the report database. Otherwise a type is looked up by table name and built with
                // its parameterless constructor. With an empty name or no match, a plain
                // DataRowEditor on the ledger database is used and isTxTable is cleared.
                Type iType = null;
                if (MainDh.MainTblStr == AppStartup.MngeTbl)
                {
                    LogicMainData = new MngeData2(AppStartup.ReportDb);
                    LogicMainData.tName = MainDh.MainTblStr;
                }
                else
                {
                    if (MainDh.MainTblStr != "")
                    {
                        iType = UiMessages.GetAllDataType(MainDh.MainTblStr);
                    }
                    if (iType != null)
                    {
                        LogicMainData = (DataRowEditor)Activator.CreateInstance(iType); LogicMainData.tName = MainDh.MainTblStr;
                    }
                    else
                    {
                        LogicMainData = new DataRowEditor(AppStartup.LedgerDb); LogicMainData.tName = MainDh.MainTblStr;
                        MainDh.isTxTable = false;
                    }
                }
                
                if (FrmCnt.UseSubDh)
                {
                    if (SubDh.MainTblStr == AppStartup.MngeTbl)
                    {
                        LogicSubData = new MngeData2(AppStartup.ReportDb);
                        LogicSubData.tName = SubDh.MainTblStr;
                    }
                    else
                    {
                        // iType is reset first so a type found for the main table cannot carry
                        // over to the sub table.
                        iType = null;
                        if (SubDh.MainTblStr != "")
                        {
                            iType = UiMessages.GetAllDataType(SubDh.MainTblStr);
                        }
                        if (iType != null)
                        {
                            LogicSubData = (DataRowEditor)Activator.CreateInstance(iType); LogicSubData.tName = SubDh.MainTblStr;
                        }
                        else
                        {
                            LogicSubData = new DataRowEditor(AppStartup.LedgerDb); LogicSubData.tName = SubDh.MainTblStr;
                            SubDh.isTxTable = false;
                        }
                    }
                }


                SetHint(PnlHeader, MessageTranslator.TransMsg(28231));

                // If the calendar check fails, the method returns here. The finally block still
                // runs, but the per-form hooks, the calendar panel setup and isLoaded = true are
                // all skipped.
                if (AppGlobals.IamTx && FrmCnt.NeedCaleOpen)
                {
                    CaleOpened = ClickInvoker.CaleCheck(true);
                    if (!CaleOpened) return;
                }

                // The title color is applied only when the setting parses and the color is fully
                // opaque (alpha 255); a translucent or unparsable value leaves the default color.
                if (TextExtensions.isNotNull(SystemSettings.MainMenuColor))
                {
                    Color? L_Clr = UiMessages.GetColorFromStr(SystemSettings.MainMenuColor);
                    if (L_Clr != null)
                    {
                        if (L_Clr.Value.A == Byte.MaxValue)
                        {
                            BtnTitle00.BackColor = L_Clr.Value;
                        }
                    }
                }
                // Hooks for derived forms run only after all base setup, so overrides can rely on
                // MainDh, Lib and the editors above.
                Each_Load(sender, e);
                Each_AfterLoad();

                BtnAlivePrtsOnly00.Checked = SystemSettings.ShowPrtsTreeAliveOnly;

                // isDirty is simply the inverse of the FixEditDB setting.
                isDirty = !(SystemSettings.FixEditDB);

                subMenuItem1.Text = AppStartup.Pipeline.UseDropDownList.Title;

                subMenuItem8.Checked = AppGlobals.HeaderWrapMode;

                // BtnDo is moved to index 3 of the calendar header, followed by a one-space label
                // at index 4. Insert needs at least three items left after the removal, or it
                // throws.
                DPnlCale.BtnDo.Click += OnCalendarOkClick;
                DPnlCale.BtnCancel.Click += DPnlCale_BtnCancel_Click;
                DPnlCale.Header.LeftSpacer.Text = "  ";
                DPnlCale.Header.Items.Remove(DPnlCale.BtnDo);
                DPnlCale.Header.Items.Insert(3, DPnlCale.BtnDo);
                ToolStripLabel tlsLabel = new ToolStripLabel();
                tlsLabel.Text = " ";
                DPnlCale.Header.Items.Insert(4, tlsLabel);

                DPnlCale.BtnClose.Visible = false;
                // The cancel handler is called directly once with this method's sender and event
                // arguments, to put the calendar panel into the same state a cancel click would.
                DPnlCale_BtnCancel_Click(sender, e);

                // The delete toggle stays visible only when the main navigator has a delete
                // button, and it is enabled only when HideDeleteButton equals 1.
                if (MainDh.Navigator.Items.Contains(MainDh.nvDel))
                {
                    DeleteToggle.Enabled = SystemSettings.HideDeleteButton == 1;
                }
                else
                {
                    DeleteToggle.Visible = false;
                }

                // The no-commit-on-row-change mode is turned on only for forms that have a main
                // detail grid.
                NotCommitOnGridRowChng00 = SystemSettings.NotCommitOnGridRowChng && FrmCnt.UseMainMei;

                // Set only after every earlier step succeeds; an exception or the calendar return
                // leaves it unset.
                isLoaded = true;

                // The default floating window size is set only in dock view style and only when
                // the form is attached to a dock panel.
                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && TextExtensions.isNotNull(DockPanel))
                {
                    DockPanel.DefaultFloatWindowSize = new Size(600, 600);
                }
            }
            catch (Exception E)
            {
                // The exception is shown and not rethrown, so the caller sees a normal return with
                // setup partly done.
                AppStartup.Err.Show("Err in Load", E);
                return;
            }
            finally
            {
                AppGlobals.SkipWriteingMacro = false;
            }
        }

        /// <summary>
        /// Empty hook for derived forms. It is called from TX00_Load after all base setup and
        /// before Each_AfterLoad, with the same sender and event arguments.
        /// </summary>
        public virtual void Each_Load(object sender, EventArgs e)
        {
        }
    }
}
