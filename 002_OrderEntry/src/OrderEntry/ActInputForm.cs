/*
 * Runs a WinForms entry screen that lists open slip rows in MainDh or existing records in HActDh,
 * loads one row into the SubDh editor, and posts it as a new, changed, deleted or negated
 * (MinusJitu) record. Each_Load wires the grids, panels and events, and DModeSentakuBtn_Click
 * switches between modes. SetActiveDh and MakeFilter then decide which list is shown and how it is
 * filtered. Grid clicks, the Insert key and the AKubu buttons fill the editor through
 * GridMainMeisaiSet, GridSubMeisaiSet and GQFMeiSubNewRecord. BitBtnTourokuClick posts inside one
 * "AHikiTouroku" transaction, through AllActData in remote mode or through the WithdrawalForm
 * record buffers otherwise. Those buffers (HikiMotoRc, OrgHActrc, HActOrgRc, HNewRc, AkaMotoRc)
 * carry state from selection to posting, and the global TextReadWrite flag is raised during remote
 * posting and always reset afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Depends on DataEntryForm for MainDh, SubDh, ActiveDh, InptDh, the mode buttons (BtnNew000,
    /// BtnModi000, BtnDel000, BtnMinusJitu000) and SelectedDMode; the FrmCnt flags set in the
    /// constructor choose which of the base layout parts this form uses.
    /// </summary>
    public class ActInputForm : DataEntryForm
    {
        public static ActInputForm Instance;
        public EmptyComponent FrmLib;
        /// <summary>
        /// Record list shown in place of the MainDh grid for Modi, Del and MinusJitu; its LinkSQL
        /// is set from the slip row clicked in MainGrid_Click.
        /// </summary>
        public DataHouseControl HActDh;
        /// <summary>
        /// HActDh.Database cast to ActTable in Each_Load, so it follows whichever record row is
        /// current in the HActDh grid.
        /// </summary>
        public AlneNix.ActTable GridHActData;
        /// <summary>
        /// Record re-read by AID in ActGrid_Click and on Insert; GridSubMeisaiSet builds its editor
        /// query from it, and MeisaiSet_forMinusJitu copies and negates it.
        /// </summary>
        public AlneNix.ActTable OrgHActData;
        /// <summary>
        /// SubDh.Database cast to ActTable; this is the single editor row that is filled, validated
        /// and posted.
        /// </summary>
        public AlneNix.ActTable MeiSubData;
        /// <summary>
        /// Created and opened only when UseRemoteAct is set; the remote branch of
        /// BitBtnTourokuClick writes through it, so that branch depends on the option staying set.
        /// </summary>
        protected AlneNix.ActivityTable AllActData;
        /// <summary>
        /// Input mode: ainpt for AKubu "H", aexpt for anything else (see SetInptMode); it also
        /// drives BtnAdd00.Enabled and several locks in AkaSeri.
        /// </summary>
        public InptType InptMode;
        /// <summary>
        /// Holds the record buffers that pass state from selection (SetMotoRc, SetMentRc) to
        /// posting (NewActCheck, NewAct, DelAct); built in Each_Load with the AKubu letters the
        /// user may write.
        /// </summary>
        private WithdrawalForm actPosting;
        /// <summary>
        /// True only while BitBtnTourokuClick is running; the finally block clears it.
        /// </summary>
        protected bool TourokuBtnClick;
        protected int dumLastOrder;
        /// <summary>
        /// Set once in Each_Load from the Daitai option and read/write permission on fcDaitaiH;
        /// BtnDaitai can only be enabled when this is true.
        /// </summary>
        private bool Frm26_Using;

        private IContainer components;
        public SingleButtonToolBar BarAKubu;
        public MacroButton BtnAKubu_H;
        public MacroButton BtnAKubu_C;
        private StatefulToolStrip BarDaitai;
        private MacroButton BtnDaitai;
        /// <summary>
        /// Carries the AKubu letter picked by SetAKubuChecked; GQFMeiSubNewRecord copies it to the
        /// grid row AKubu when cmbBxAKubu is empty.
        /// </summary>
        ToolStripComboBox cmbBxAKubuMain = new ToolStripComboBox();
        /// <summary>
        /// Carries the AKubu letter of the row being built in New mode ("H" or "C"); SetDefField,
        /// MEAPorderKeyDown and GQFMeiSubNewRecord branch on its text.
        /// </summary>
        ToolStripComboBox cmbBxAKubu = new ToolStripComboBox();
        /// <summary>
        /// Placeholder, replaced in SetTEditDBValidatedEvent by the editor bound to HOKAN; its
        /// combo list is refilled whenever a code is chosen.
        /// </summary>
        EditDbControl TEI_HOKAN = new EditDbControl();
        /// <summary>
        /// Placeholder, disposed and replaced in Each_Load by the editor bound to PORDER, whose
        /// search button gets BtnTableSentaku laid over it.
        /// </summary>
        EditDbControl TEI_PORDER = new EditDbControl();
        /// <summary>
        /// Extra button placed on top of the PORDER search button; AkaSeri and AKubuBtn_Click
        /// decide when it is visible, and its click is forwarded to BtnAdd00.
        /// </summary>
        MacroButton2 BtnTableSentaku = new MacroButton2();
        /// <summary>
        /// Lookup used by the CODE unlock rule: FindCode on the parent code (OyaCode), then
        /// DoRirekiOya must not be 2 and DoSeiban must be 0.
        /// </summary>
        AlneNix.HeadRecordTable SItemZ = new AlneNix.HeadRecordTable();

        /// <summary>
        /// Both texts are translated once when the type is first used and are shown together in the
        /// footer by GQFMeiSubNewRecord when manuHiki is 1.
        /// </summary>
        private static string OskNumMode = AlneNix.MessageTranslator.TransMsg(409);
        private static string OskCodeMode = AlneNix.MessageTranslator.TransMsg(34029);

        public enum InptType
        {
            ainpt = 0, aexpt = 1
        }

        /// <summary>
        /// Sets the base layout flags before InitializeComponent runs, then replaces the base Lib
        /// with a new EmptyComponent kept in FrmLib; BitBtnTourokuClick reads UserAccess through
        /// FrmLib.
        /// </summary>
        public ActInputForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseModeBtn = true;
            FrmCnt.UseNippouMenu = true;
            FrmCnt.UseBarDesName = false;
            // フォーム構築
            InitializeComponent();
            FrmLib = new EmptyComponent();
            this.Lib = this.FrmLib;
        }

        #region メインフォームLoad

        /// <summary>
        /// Runs once the form loads and does nothing in the designer. It places HActDh's grid over
        /// MainDh's panel, makes SubDh the editor, hooks the grid, PORDER and posting events, swaps
        /// the panels, and builds actPosting from the user's AKubu permissions.
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            BarAKubu.BtnV.Image = BRABERIO.Properties.Resources.OnPlan;
            SetHint(BarAKubu.BtnV, MessageTranslator.TransMsg(32648));
            // アクション共通メソッド
            SetAllDh(ref HActDh, null, 2);
            // 表示用のデータベースを作る
            GridHActData = (ActTable)HActDh.Database;
            // ReadOnlyGrid is raised only around SetReadOnlyAndColor, so that call sees the grid
            // as read-only, and is then lowered again.
            MainDh.ReadOnlyGrid = true;
            MainDh.SetReadOnlyAndColor(ThisFunc);
            MainDh.ReadOnlyGrid = false;
            // 一覧データグリッドで表示するDhを変える
            ClickInvoker.SetFill(HActDh.Grid, MainDh.GridPanel);
            HActDh.Grid.Visible = false;
            SubDh.Grid.Visible = true;
            // Automatic commit is turned off on all three data holders; BitBtnTourokuClick and
            // On_DebBtn_Click begin and end their own transactions around the writes.
            MainDh.CommitOnDoSQL = false;
            SubDh.CommitOnDoSQL = false;
            HActDh.CommitOnDoSQL = false;
            // 明細データ用のコントロール入力（登録・変更時などの編集）に使うDataHeaderにしておく
            InptDh = SubDh;

            // 編集するフォームだけ、アクセスの認可をセットする
            string gKengenName = "SNTK_NAUP";
            // All four edit-mode buttons share one access name, so one permission entry grants or
            // denies every editing mode together.
            BtnNew000.AccessibleName = gKengenName;
            BtnModi000.AccessibleName = gKengenName;
            BtnDel000.AccessibleName = gKengenName;
            BtnMinusJitu000.AccessibleName = gKengenName;
            // スナップバーの項目を消す
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
            HActDh.DelNaviButton(new MacroButton[] { HActDh.nvCopy, HActDh.nvPut, HActDh.nvAdd, HActDh.nvDel, HActDh.nvCancel });

            // MainGrid_Click loads a slip row and its records; ActGrid_Click loads one existing
            // record into the editor.
            MainDh.Grid.Click += new System.EventHandler(MainGrid_Click);
            HActDh.Grid.Click += new System.EventHandler(ActGrid_Click);
            // 画面部品の表示位置設定
            Control PnlP = this.PnlBaseSub.Panel1.Parent;
            ClickInvoker.SetFill(this.PnlBaseSub.Panel1, this.PnlBaseMain.Panel1.Parent, 0, 0);
            ClickInvoker.SetFill(this.PnlBaseMain.Panel1, PnlP, 0, 0);
            ClickInvoker.SetFill(this.PnlBaseMain, this.BasePnlCenter.Panel2, 0, 0);
            TabCntMain.Visible = false;
            this.PnlBaseMain.Panel1.Controls.Clear();
            ActivePnl.Panel1 = this.PnlBaseSub.Panel1;

            // ボタン初期値をすべてFalse
            BtnNew000.Checked = false;
            BtnModi000.Checked = false;
            BtnDel000.Checked = false;
            BtnTouroku00.Checked = false;
            // 編集画面用の明細行をもつTBd
            MeiSubData = (ActTable)SubDh.Database;
            // 実績削除用
            OrgHActData = new ActTable();
            // 明細の登録・訂正・削除
            BtnTouroku00.Click += new System.EventHandler(BitBtnTourokuClick);
            // 明細をキャンセルして一覧へ
            BtnCancel00.Click += new System.EventHandler(BitBtnCancelClick);
            // 明細のフィールド入力チェック、処理追加を使えるようにする
            SetTEditDBValidatedEvent(PnlBaseSub.Panel1);
            // Only direct children of the editor panel are scanned, so a PORDER editor nested
            // deeper would not be found or replaced.
            foreach (Control tCnT in PnlBaseSub.Panel1.Controls)
            {
                if (tCnT is EditDbControl)
                {
                    EditDbControl tTEditDB = (EditDbControl)tCnT;
                    if (tTEditDB._DataField == "PORDER")
                    {
                        // The placeholder created with the field is disposed before the real
                        // PORDER editor takes its place.
                        TEI_PORDER.Dispose();
                        TEI_PORDER = tTEditDB;
                        TEI_PORDER._UseSearchBtn = true;
                        // The search button goes through BCK_TEI_PORDER, so an empty editor gets a
                        // blank row before the search form opens.
                        TEI_PORDER.EditDbBtn0.Click += new System.EventHandler(BCK_TEI_PORDER);
                        // 検索ボタンの種類
                        TEI_PORDER._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
                        // BtnTableSentaku is given the search button's size and left edge, is
                        // brought in front of it and starts hidden; Each_Shown later sets the two
                        // side by side.
                        TEI_PORDER.Controls.Add(BtnTableSentaku);
                        BtnTableSentaku.Image = BRABERIO.Properties.Resources.NewOrder;
                        SetHint(BtnTableSentaku, MessageTranslator.TransMsg(43594));
                        BtnTableSentaku.Top = 0;
                        BtnTableSentaku.Size = TEI_PORDER.EditDbBtn0.Size;
                        BtnTableSentaku.Left = TEI_PORDER.EditDbBtn0.Left;
                        BtnTableSentaku.BringToFront();
                        BtnTableSentaku.Visible = false;
                        BtnTableSentaku.FlatStyle = FlatStyle.Flat;
                        BtnTableSentaku.FlatAppearance.BorderSize = 0;
                        BtnTableSentaku.Click += new System.EventHandler(BtnTableSentaku_Click);
                    }
                }
            }

            // リモートのみ
            if (SystemSettings.UseRemoteAct)
            {
                AllActData = new AlneNix.ActivityTable();
                AllActData.Open();
            }

            TabCntMain.TabPages.Remove(TabSub);
            // Letters the user may post: both fcAInptH_H and fcAInptH_C at ReadWrite2 give
            // {"H","C"}, only one gives that letter alone, and neither leaves the array null.
            string[] aKubu_Set = null;
            TKengen KengenH = AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.fcAInptH_H);
            TKengen KengenC = AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.fcAInptH_C);
            if (KengenH == TKengen.ReadWrite2 && KengenC == TKengen.ReadWrite2)
            {
                aKubu_Set = new string[] { "H", "C" };
            }
            else if (KengenH == TKengen.ReadWrite2)
            {
                aKubu_Set = new string[] { "H" };
            }
            else if (KengenC == TKengen.ReadWrite2)
            {
                aKubu_Set = new string[] { "C" };
            }

            actPosting = new WithdrawalForm(SystemSettings, UserAccess, null, aKubu_Set);
            // BtnDaitai starts unchecked and is enabled only when the option and the read/write
            // permission are both present; DModeSentakuBtn_Click narrows this further by mode.
            Frm26_Using = AlneNix.AppStartup.Opt.Daitai && PermissionChecker.MyKengenRW(Fields.fcDaitaiH);
            BtnDaitai.Checked = false;
            BtnDaitai.Enabled = Frm26_Using;
        }
        /// <summary>
        /// When SubData has no row, a blank added row is made and filled with
        /// GQFMeiSubNewRecord(false), which does not issue a new order number; then the normal
        /// search click runs.
        /// </summary>
        private void BCK_TEI_PORDER(object sender, System.EventArgs e)
        {
            if (SubData.RecordCount == 0)
            {
                SubDh.GetNoRecord();
                SubDh.On_nvAdd_Click(null, null);
                GQFMeiSubNewRecord(false);
                SubDh.MeisaiHyouji();
            }
            TEI_PORDER.On_btn0_Click(TEI_PORDER.EditDbBtn0, e);
        }
        /// <summary>
        /// Simulates a BtnAdd00 click, which switches to New mode with AKubu "C".
        /// </summary>
        private void BtnTableSentaku_Click(object sender, System.EventArgs e)
        {
            ClickInvoker.Click(BtnAdd00, true);
        }

        /// <summary>
        /// New shows the slip list (MainDh) as the header source, while Modi, Del and MinusJitu
        /// show the record list (HActDh); any other mode leaves ActiveDh and the grids as they
        /// were.
        /// </summary>
        public override void SetActiveDh()
        {
            // 見出しは、
            // 修正、訂正　－　HActDh
            // 新規なら　－　MainDh（伝票）
            if (SelectedDMode == AlneNix.TDMode.New)
            {
                ActiveDh = MainDh;
                ActivePnl = PnlBaseMain;
                HActDh.Grid.Visible = false;
                MainDh.Grid.Visible = true;
            }
            else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
            {
                ActiveDh = HActDh;
                ActivePnl = PnlBaseMain;
                MainDh.Grid.Visible = false;
                HActDh.Grid.Visible = true;
            }

        }

        #endregion

        /// <summary>
        /// 主一覧（伝票）を検索する条件を変える場合は、ここに書く
        /// </summary>
        private string MakeMainFilter(DataHouseControl dh)
        {
            // Builds the fixed condition for the slip list. In New mode a slip qualifies only
            // while KVOL is above TJITU and PSUMI is one of P, T, M, W, H and not N; other modes
            // add no condition.
            string FilterAriJogaiStr = "";

            if (BtnNew000.Checked)
            {
                string DoSeibanSikibetu = "";
                // Each setting adds an "or" term inside the outer parentheses, widening the PSUMI
                // test: one term admits rows whose se.GKU is not 1 or is null, the other admits
                // se.GKU=1.
                if (SystemSettings.CanSizaiInptWithoutPSumi || SystemSettings.CanSagyInptWithoutPSumi)
                {
                    if (SystemSettings.CanSizaiInptWithoutPSumi)
                    {
                        DoSeibanSikibetu = DoSeibanSikibetu + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("se.GKU", "1") + "  ";
                    }
                    if (SystemSettings.CanSagyInptWithoutPSumi)
                    {
                        DoSeibanSikibetu += " or se.GKU=1 ";
                    }
                }
                string headStr = "";
                FilterAriJogaiStr = headStr + " (k.KVOL>k.TJITU) and ((k.PSUMI in ('P','T','M','W','H') and ("
                    + AlneNix.AppStartup.LedgerDb.NotEqOrNull("k.PSUMI", SqlHelper.QuoteValue("N"))
                    + "))" 
                    + DoSeibanSikibetu 
                    + ") ";
            }

            // dh.FilterAriJogaiStr is stored before the remote clause below is added, so when that
            // clause applies the stored value and the returned value differ.
            dh.FilterAriJogaiStr = FilterAriJogaiStr;

            // In remote mode the slip list, and only that list, also hides slips that already have
            // a pending remote record (DKUBU "HA-" plus DKubuNew, ASTATUS 0 or 2) for the same
            // PORDER, PEDA, CODE and HID.
            if (SystemSettings.UseRemoteAct && !SystemSettings.NotUseWroteFlagOnRemoteAct && dh == MainDh)
            {
                string NowActDoneCheck_SQLStr = "Not Exists(select * from " + AlneNix.AppStartup.AActTbl + " a where a.DKUBU="
                    + SqlHelper.QuoteValue("HA-" + SystemSettings.DKubuNew)
                    + " and a.PORDER=k.PORDER and a.PEDA=k.PEDA and a.CODE=k.CODE and a.HID=k.HID and a.ASTATUS in(0,2))";
                FilterAriJogaiStr = SqlHelper.BetweenAnd(FilterAriJogaiStr, NowActDoneCheck_SQLStr);
            }

            return FilterAriJogaiStr;
        }

        private string MakeActFilter(DataHouseControl dh)
        {
            string FilterAriJogaiStr = "";

            // Only MinusJitu restricts the record list, to rows with JITU above zero, since only a
            // positive quantity can be negated; the result is also stored on dh.
            if (TextExtensions.In(SelectedDMode, TDMode.MinusJitu))
            {
                FilterAriJogaiStr = SqlHelper.BetweenAnd(FilterAriJogaiStr, "(a.JITU>0)");
            }

            dh.FilterAriJogaiStr = FilterAriJogaiStr;

            return FilterAriJogaiStr;
        }

        /// <summary>
        /// Picks the holder-specific condition (MakeMainFilter for MainDh, MakeActFilter for
        /// HActDh, none for any other holder) and joins it with the base filter.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // 絶対条件;
            string JyoukenBetu = "";
            if (Dh == MainDh)
            {
                JyoukenBetu = MakeMainFilter(Dh);
            }
            else if (Dh == HActDh)
            {
                JyoukenBetu = MakeActFilter(Dh);
            }
            return SqlHelper.BetweenAnd(JyoukenBetu, base.MakeFilter(Dh));
        }

        /// <summary>
        /// Maps the two AKubu buttons to their permission fields and clears the general bar list
        /// before the base builds the function list.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            PermissionChecker.SetObjFunc(BtnAKubu_H.Name, Fields.fcAInptH_H);
            PermissionChecker.SetObjFunc(BtnAKubu_C.Name, Fields.fcAInptH_C);
            EachFrmGeneralBarList.Clear();
            base.MakeObjFuncList();
        }

        /// <summary>
        /// Sets which SubDh fields are locked for the current mode. The whole row is locked in Del
        /// and MinusJitu and AKUBU is always locked; key, IPORDER, CODE and HOKAN rules apply in
        /// New or Modi; MinusJitu reopens the quantity fields.
        /// </summary>
        private void AkaSeri()
        {
            SubDh.SetReadOnlyAndColor(TextExtensions.In(SelectedDMode, TDMode.Del, TDMode.MinusJitu));
            SubDh.SetReadOnlyAndColor("AKUBU", true);

            if ((BtnNew000.Checked || BtnModi000.Checked))
            {
                // 新規の外段入力のときは、品番のロックをしない
                bool MojiFLock = !(BtnNew000.Checked) || (InptMode != InptType.aexpt);
                SubDh.SetReadOnlyAndColor("PORDER", MojiFLock);
                SubDh.SetReadOnlyAndColor("PEDA", MojiFLock);
                SubDh.SetReadOnlyAndColor("CODE", MojiFLock);
                if (SelectedDMode == TDMode.New)
                {
                    // IPORDER is locked when DoRirekiKo is 0 and DoSeiban is not 1, 2 or 4. For
                    // example, DoRirekiKo 0 with DoSeiban 3 locks it, and DoSeiban 2 opens it; New
                    // reads MainData, Modi reads SubData.
                    MojiFLock = MainData.DoRirekiKo == 0 && !TextExtensions.In(MainData.DoSeiban, 1, 2, 4);
                    // CODE is reopened only with BtnDaitai enabled and checked, a parent item
                    // found in SItemZ with DoRirekiOya not 2 and DoSeiban 0, and DoSeiban 0 on the
                    // row; in New the aexpt mode never qualifies here.
                    if (InptMode != InptType.aexpt && BtnDaitai.Enabled && BtnDaitai.Checked && MainData.DoSeiban == 0 && SItemZ.FindCode(MainData.OyaCode) && SItemZ.DoRirekiOya != 2 && SItemZ.DoSeiban == 0)
                    {
                        SubDh.SetReadOnlyAndColor("CODE", false);
                    }
                }
                else if (SelectedDMode == TDMode.Modi)
                {
                    MojiFLock = SubData.DoRirekiKo == 0 && !TextExtensions.In(SubData.DoSeiban, 1, 2, 4);
                    if (BtnDaitai.Enabled && BtnDaitai.Checked && SubData.DoSeiban == 0 && SItemZ.FindCode(SubData.OyaCode) && SItemZ.DoRirekiOya != 2 && SItemZ.DoSeiban == 0)
                    {
                        SubDh.SetReadOnlyAndColor("CODE", false);
                    }
                }
                SubDh.SetReadOnlyAndColor("IPORDER", MojiFLock);

                // The overlay button follows the PORDER editor: shown when PORDER is editable,
                // hidden when it is locked.
                BtnTableSentaku.Visible = !(TEI_PORDER._ReadOnly);

                // HOKAN is locked only in Modi when the row has DoRirekiKo set or DoSeiban 1, 2 or
                // 4; in New it stays editable.
                MojiFLock = (SelectedDMode == TDMode.Modi) && (SubData.DoRirekiKo != 0 || TextExtensions.In(SubData.DoSeiban, 1, 2, 4));
                SubDh.SetReadOnlyAndColor("HOKAN", MojiFLock);
            }

            // MinusJitu reopens JITU, JITU0, FDATE and NOTE; HPRICE is opened and then locked
            // again, so it ends locked.
            if (SelectedDMode == TDMode.MinusJitu)
            {
                SubDh.SetReadOnlyAndColor("JITU", false);
                SubDh.SetReadOnlyAndColor("JITU0", false);
                SubDh.SetReadOnlyAndColor("HPRICE", false);
                SubDh.SetReadOnlyAndColor("FDATE", false);
                SubDh.SetReadOnlyAndColor("NOTE", false);
                SubDh.SetReadOnlyAndColor("HPRICE", true);
            }
        }

        /// <summary>
        /// Runs DenpGenryouHikiate inside its own transaction and refreshes only on success; any
        /// exception rolls back and reports through RBTransErr. Begin, End and rollback must use
        /// the same translated key.
        /// </summary>
        public override void On_DebBtn_Click(object sender, System.EventArgs e)
        {
            SlipProcessor processor = new SlipProcessor(SystemSettings);
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(510), true);
                processor.DenpGenryouHikiate();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(510));
                Redisplay();

            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(510), ex);
            }
        }


        #region テキスト編集コントロールイベント関連（主だった処理）

        /// <summary>
        /// Hooks the field editors directly under Pnl. PORDER, PEDA and CODE re-run defaults on
        /// Validated, JITU reacts to keys on its inner edit box, and HOKAN switches to an
        /// owner-drawn combo whose exit fills price and section.
        /// </summary>
        public void SetTEditDBValidatedEvent(System.Windows.Forms.Control Pnl)
        {
            foreach (System.Windows.Forms.Control Cnt in Pnl.Controls)
            {
                if (Cnt is EditDbControl)
                {
                    EditDbControl TxTmp = (EditDbControl)Cnt;
                    if (!TextExtensions.isNull(TxTmp._DataField))
                    {
                        SubDh.IsReadOnlyEdit(TxTmp._DataField);
                        if (TxTmp._DataField == "PORDER" || TxTmp._DataField == "PEDA" || TxTmp._DataField == "CODE")
                        {
                            TxTmp.Validated += new System.EventHandler(MEAPorderKeyDown);
                        }
                        if (TxTmp._DataField == "JITU")
                        {
                            // The handler is attached to the inner edit box rather than the
                            // wrapper, and MEAJituKeyDown casts its sender to TextBox.
                            TxTmp.EditDbEdt0.KeyDown += new KeyEventHandler(MEAJituKeyDown);
                        }
                        if (TxTmp._DataField == "HOKAN")
                        {

                            // HOKAN is entered by combo instead of free text; the combo's items
                            // are refilled by SetDefField, GQFMeiSubNewRecord and
                            // EachValidatingChk whenever the code changes.
                            TxTmp.EditDbEdt0.Visible = false;
                            TxTmp.EditDbCmb0.Visible = true;
                            TxTmp.Validated += new System.EventHandler(MCAHokanExit);
                            TEI_HOKAN = TxTmp;
                            TEI_HOKAN.EditDbCmb0.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
                            TEI_HOKAN.EditDbCmb0.DrawItem += new System.Windows.Forms.DrawItemEventHandler(HokanCombo_DrawItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drawing is delegated together with the current row's Code, so the drawing can depend on
        /// the item.
        /// </summary>
        private void HokanCombo_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            ClickInvoker.cmbBx_Hokan_DrawItem(sender, e, MeiSubData.Code);
        }

        /// <summary>
        /// Passes the HOKAN editor's field name and text to SetDefField, which then sets HPrice and
        /// Bumo for that storage place.
        /// </summary>
        public void MCAHokanExit(System.Object sender, System.EventArgs e)
        {
            SetDefField(((EditDbControl)sender)._DataField, ((EditDbControl)sender)._StrVal);
        }

        #region フィールドに値定義
        /// <summary>
        /// Forces New mode if needed, sets aexpt, selects AKubu "C" through SetAKubuChecked, then
        /// puts focus on the field named by the EDITFOCUS entry in ContTbl for this form; BtnAdd00
        /// stays disabled until a mode change, cancel or posting recomputes it.
        /// </summary>
        public override void On_BtnAdd_Click(object sender, System.EventArgs e)
        {
            if (SelectedDMode != TDMode.New)
            {
                ClickInvoker.Click(BtnNew000, true);
            }
            InptMode = InptType.aexpt;

            SetAKubuChecked();
            string sFocusField = SqlHelper.GetStr("select TEXTVAL from " + AlneNix.AppStartup.ContTbl + " where SECTION=" + SqlHelper.QuoteValue(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.QuoteValue("EDITFOCUS"));
            SubDh.MeisaiFocus(sFocusField);
            BtnAdd00.Enabled = false;
        }

        /// <summary>
        /// 起動時と新規、状態、メニューで　　ＡＫｕｂｕ初期値入力
        /// </summary>
        public void SetAKubuChecked()
        {
            // 該当画面に最後に入力したモードを取得
            string sAKubu = SessionState.LastInputAKubu;
            // Last AKubu used for ainpt and aexpt respectively; SetAKubuChecked prefers these over
            // the defaults.
            string sAKubu_AExpt = SessionState.LastInputAKubu_AExpt;

            cmbBxAKubuMain.Text = "";
            // Scans BarAKubu for enabled, visible buttons and clicks the first one whose letter
            // matches the last-used letter for the current mode. For example, aexpt with
            // LastInputAKubu_AExpt "C" and BtnAKubu_C enabled and visible selects "C" and returns
            // true.
            Func<SingleButtonToolBar, bool> selectMatchingButton = bar =>
            {
                foreach (ToolStripItem item in bar.Items)
                {
                    if (!(item is MacroButton) || !item.Enabled || !item.Visible)
                        continue;

                    var aKubu = GetAKubu((MacroButton)item);

                    if ((TextExtensions.In(InptMode, InptType.ainpt) && aKubu == "H" && aKubu == sAKubu) ||
                        (TextExtensions.In(InptMode, InptType.aexpt) && aKubu == "C" && aKubu == sAKubu_AExpt))
                    {
                        cmbBxAKubuMain.Text = aKubu;
                        ClickInvoker.Click(item, true);
                        return true;
                    }
                }

                return false;
            };
            if (selectMatchingButton(BarAKubu))
                return;

            // With no match, the mode's default button is clicked if visible ("H" for ainpt, "C"
            // for aexpt); if it is hidden, cmbBxAKubuMain stays empty and nothing is clicked.
            if (TextExtensions.In(InptMode, InptType.ainpt))
            {
                if (BtnAKubu_H.Visible)
                {
                    cmbBxAKubuMain.Text = "H";
                    ClickInvoker.Click(BtnAKubu_H, true);
                }
            }
            else if (TextExtensions.In(InptMode, InptType.aexpt))
            {
                if (BtnAKubu_C.Visible)
                {
                    cmbBxAKubuMain.Text = "C";
                    ClickInvoker.Click(BtnAKubu_C, true);
                }
            }
        }
        /// <summary>
        /// 伝票編集・現フォーム入力様式項目の処理
        /// </summary>
        /// <param name="FName"></param>
        /// <param name="dVal"></param>
        public void SetDefField(string FName, string dVal)
        {
            // Does nothing while the editor has no row, so events fired on an empty editor are
            // ignored.
            if (MeiSubData.RecordCount == 0)
            {
                return;
            }
            switch (FName)
            {
                // A chosen storage place sets HPrice from the stock record when found, and Bumo
                // from the SeikTbl row with SKUBU=0 for this code and place, falling back to
                // GetMainBumo.
                case "HOKAN":
                    if (TextExtensions.isNotNull(MeiSubData.Code) && TextExtensions.isNotNull(dVal))
                    {
                        if (UserAccess.UAct_ZaikData.FindZaik(MeiSubData.Code, dVal, 9) == true)
                        {
                            MeiSubData.HPrice = UserAccess.UAct_ZaikData.ATumiPrice;
                        }
                        string sBMO_Str = SqlHelper.GetStr("Select BUMO from " + AlneNix.AppStartup.SeikTbl + " where CODE=" + SqlHelper.QuoteValue(MeiSubData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(dVal) + " and SKUBU=0");
                        if (TextExtensions.isNotNullBumo(sBMO_Str))
                        {
                            MeiSubData.Bumo = sBMO_Str;
                        }
                        else
                        {
                            MeiSubData.Bumo = SqlHelper.GetMainBumo(MeiSubData.Code);
                        }
                    }
                    break;
                // Only rows with AKubu "C" react to a code change here; PORDER and PEDA
                // validations reach this switch but fall through without effect.
                case "CODE":
                    if (cmbBxAKubu.Text == "C")
                    {
                        if (TextExtensions.isNull(dVal))
                        {
                            return;
                        }
                        string tmpStr1 = "";
                        string tmpStr2 = "";
                        int FukusuuHoukan = SqlHelper.GetDoFukusuu(dVal);
                        SqlHelper.GetBumoNextBumoFromHokan(dVal, MeiSubData.Hokan, FukusuuHoukan, out tmpStr1, out tmpStr2);
                        // 常に取ってくるようにしておく
                        if (UserAccess.UAct_ItemData.FindCodeBumoH(dVal, tmpStr1, false))
                        {
                            // Item flags are copied only when the matching option is on:
                            // DoRirekiKo into both manuHiki and DoRirekiKo under Rireki, DoSeiban
                            // under Seiban.
                            if (AlneNix.AppStartup.Opt.Rireki)
                            {
                                MeiSubData.manuHiki = UserAccess.UAct_ItemData.DoRirekiKo;
                                MeiSubData.DoRirekiKo = UserAccess.UAct_ItemData.DoRirekiKo;
                            }
                            if (AlneNix.AppStartup.Opt.Seiban)
                            {
                                MeiSubData.DoSeiban = UserAccess.UAct_ItemData.DoSeiban;
                            }
                        }
                        // tmpStr1 is reused here for the section read from SeikTbl for the new
                        // code and current place.
                        tmpStr1 = SqlHelper.GetStr("Select BUMO from " + AlneNix.AppStartup.SeikTbl + " where CODE=" + SqlHelper.QuoteValue(dVal) + " and HOKAN=" + SqlHelper.QuoteValue(MeiSubData.Hokan) + " and SKUBU=0");
                        if (TextExtensions.isNotNullBumo(tmpStr1))
                        {
                            MeiSubData.Bumo = tmpStr1;
                        }
                        else
                        {
                            MeiSubData.Bumo = SqlHelper.GetMainBumo(dVal);
                        }
                        
                        // Refills the HOKAN combo from every stock row of the code, ordered by
                        // HOKAN, counting them in Tookoko. If no row exists, GetSQLw returns
                        // false, the list stays empty and Hokan is left as it was.
                        TEI_HOKAN.EditDbCmb0.Items.Clear();
                        int Tookoko = 0;
                        if (UserAccess.UAct_ZaikData.GetSQLw("SELECT * FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(dVal) + " ORDER BY HOKAN"))
                        { 
                            do
                            {
                                string thisHokan = UserAccess.UAct_ZaikData.Hokan;
                                TEI_HOKAN.EditDbCmb0.Items.Add(thisHokan);
                                Tookoko = Tookoko + 1;
                            } while (UserAccess.UAct_ZaikData.Next());

                            // One place is taken directly, since the cursor still sits on that
                            // only row. With several places, the item's default place is used if
                            // listed, and its price is read separately.
                            if (Tookoko == 1)
                            {
                                MeiSubData.Hokan = UserAccess.UAct_ZaikData.Hokan;
                                MeiSubData.HPrice = UserAccess.UAct_ZaikData.ATumiPrice;
                            }
                            else if (TEI_HOKAN.EditDbCmb0.Items.IndexOf(UserAccess.UAct_ItemData.Hokan) > -1)
                            {
                                MeiSubData.Hokan = UserAccess.UAct_ItemData.Hokan;
                                decimal HPrice = SqlHelper.GetDcm("SELECT ATUMIPRICE FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(dVal) + " and HOKAN=" + SqlHelper.QuoteValue(UserAccess.UAct_ItemData.Hokan));
                                MeiSubData.HPrice = HPrice;
                            }
                        }
                        
                        // Recomputes the IPORDER lock from SubData's flags, which may have just
                        // changed through the item lookup above.
                        SubDh.SetReadOnlyAndColor("IPORDER", (SubData.DoRirekiKo == 0 && TextExtensions.In(SubData.DoSeiban, 1, 2, 4) == false));
                    }
                    break;
            }

        }

        // 入力行製番検索部の用意
        public void MEAPorderKeyDown(System.Object sender, System.EventArgs e)
        {
            // Acts only for AKubu "C": clears the footer and the source buffer HikiMotoRc, then in
            // New re-runs SetDefField for the validated field.
            if (cmbBxAKubu.Text != "C")
            {
                return;
            }
            UiMessages.MsgFClear(Footer);
            actPosting.HikiMotoRc.Clear();
            if (BtnNew000.Checked && cmbBxAKubu.Text == "C")
            {
                SetDefField(((EditDbControl)sender)._DataField, ((EditDbControl)sender)._StrVal);
            }

            // OrgHActrc keeps the original record only in Modi; in any other mode it is cleared.
            if (!BtnModi000.Checked)
            {
                actPosting.OrgHActrc.Clear();
            }
        }



        #endregion

        #endregion

        /// <summary>
        /// F12 posts and the configured cancel key cancels. Insert loads the current row: in New
        /// with "C" it reselects the AKubu, in New with "H" it loads the slip row, and in Modi, Del
        /// or MinusJitu it loads the selected record as ActGrid_Click does. Any other key goes to
        /// the base handler.
        /// </summary>
        public override void TX00_KeyDown(System.Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                ClickInvoker.Click(BtnTouroku00, true);
            }
            else if (e.KeyCode == SystemSettings.KeyCancel)  // 'キャンセル
            {
                ClickInvoker.ClickV(BtnCancel00, ref e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                // 外段
                if (BtnAKubu_C.Checked)
                {
                    // Insert with "C" in any other mode does nothing and does not reach the base
                    // handler.
                    if (TextExtensions.In(SelectedDMode, TDMode.New))
                    {
                        SetAKubuChecked();
                        return;
                    }
                }
                else
                {
                    if (TextExtensions.In(SelectedDMode, TDMode.New))
                    {
                        if (MainDh.Grid.CurrentRow != null)
                        {
                            GridMainMeisaiSet();
                        }
                    }

                    // Same steps as ActGrid_Click: re-read the record by AID, derive its AKubu,
                    // set InptMode, fill and show the editor.
                    if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu) && GridHActData.POrder != "")
                    {
                        OrgHActData.GetSQL("Select * from " + GridHActData.tName + " where AID=" + UiMessages.ConvS(GridHActData.AccountId, false), false);
                        string tmpAkubu = UiMessages.GetAKubu(GridHActData.AccountClass, GridHActData.AccountClass2);
                        SetInptMode(tmpAkubu);
                        GridSubMeisaiSet();
                        SubDh.MeisaiHyouji();
                        return;
                    }

                }
            }
            else
            {
                base.TX00_KeyDown(sender, e);
            }

        }

        
        /// <summary>
        /// 実績量validate→リターン＋値がちゃんと入ったとき
        /// </summary>
        public void MEAJituKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            decimal Vol;
            // 実績入力、実数⇔換算
            if ((e.KeyCode == Keys.Return) && TextExtensions.In(MeiSubData.DbState, DataRowState.Modified, DataRowState.Added)
                && SqlHelper.GetItemRc(MeiSubData.Code, MeiSubData.Bumo, ref SqlHelper.HyoujiItemD, "", true))
            {
                // Only a Return on an added or modified row whose item was found triggers the
                // conversion. The text must parse as a decimal; the converted value is set as
                // OriginalUnitPrice, using the item's KanzanZ, with commas removed first.
                if (decimal.TryParse((((TextBox)sender).Text), out Vol))
                {
                    MeiSubData.OriginalUnitPrice = AlneNix.AppStartup.Transactions.ResetKanzanVol(SqlHelper.HyoujiItemD, SqlHelper.HyoujiItemD.KanzanZ, UiMessages.ConvD(UiMessages.DelComma(((TextBox)sender).Text)));
                }
            }
        }

        /// <summary>
        /// Discards the edit and empties the editor. BtnAdd00 is enabled only outside Modi, Del and
        /// MinusJitu with aexpt; for example New with "C" enables it and New with "H" disables it.
        /// </summary>
        public void BitBtnCancelClick(System.Object sender, System.EventArgs e)
        {
            SubDh.CancelEdit();
            SubDh.ClearMasterCheck();
            SubDh.GetNoRecord();

            BtnAdd00.Enabled = !(BtnModi000.Checked || BtnDel000.Checked || BtnMinusJitu000.Checked) && InptMode == InptType.aexpt;
            actPosting.SetOKIPOrder = false;
        }

        /// <summary>
        /// The base handler runs first so SelectedDMode is current before AkaSeri sets locks.
        /// BtnTouroku00 follows the clicked button's checked state, and Redisplay refreshes the
        /// lists.
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, EventArgs e)
        {
            base.DModeSentakuBtn_Click(sender, e);
            AkaSeri();
            BtnAdd00.Enabled = !(BtnModi000.Checked || BtnDel000.Checked || BtnMinusJitu000.Checked) && InptMode == InptType.aexpt;
            SubDh.GetNoRecord();
            BtnTouroku00.Enabled = ((MacroButton)(sender)).Checked;
            Redisplay();

            // Modi and Del need the record list filled; with no LinkSQL and an empty list it is
            // loaded here so the user has rows to pick.
            if (BtnModi000.Checked || BtnDel000.Checked)
            {
                if (TextExtensions.isNull(HActDh.LinkSQL) && HActDh.Database.RecordCount == 0)
                {
                    HActDh.GetSiboriData();
                }
            }

            // BtnDaitai is unchecked on every mode change and is enabled only in New or Modi when
            // Frm26_Using holds.
            BtnDaitai.Checked = false;
            BtnDaitai.Enabled = Frm26_Using && (TextExtensions.In(SelectedDMode, TDMode.New, TDMode.Modi));
        }

        /// <summary>
        /// Loads the current slip row into the editor in New mode. It first drops any pending edit,
        /// makes sure AKubu "H" is selected, records the slip as the source (HikiMotoRc), then
        /// copies the slip into a fresh row and fills the rest through GQFMeiSubNewRecord.
        /// </summary>
        public void GridMainMeisaiSet()
        {
            if (MainData.Active == false)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(6952));
                return;
            }
            if (TextExtensions.In(SubDh.State, DataRowState.Added, DataRowState.Modified))
            {
                SubDh.CancelEdit();
            }
            SubDh.GetNoRecord();
            // Outside New the editor is only emptied and no row is built.
            if (BtnNew000.Checked)
            {
                if (!BtnAKubu_H.Checked)
                {
                    ClickInvoker.Click(BtnAKubu_H, true);
                }
                // The source must be set before GQFMeiSubNewRecord, whose "H" branch stops when
                // HikiMotoRc has no POrder.
                actPosting.SetMotoRc((HikiTable)MainData, ref actPosting.HikiMotoRc);
                SubDh.GetNoRecord();
                SubDh.On_nvAdd_Click(null, null);
                SqlHelper.CopyDt2Dt(MainData, SubData);
                GQFMeiSubNewRecord(true);
                SubDh.MeisaiHyouji();
                ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
                actPosting.OrgHActrc.Clear();
            }
        }

        /// <summary>
        /// Fills a freshly added editor row. "C" rows get a new order number, dates and IDs; other
        /// rows are built from the source slip named in HikiMotoRc. Returns at once while
        /// TextReadWrite is set and opens MainData if closed. The record snapshot at the end is
        /// skipped on any early return.
        /// </summary>
        public void GQFMeiSubNewRecord(bool SetNewPOrderOnAKubuC = true)
        {
            if (AlneNix.AppGlobals.TextReadWrite)
            {
                return;
            }
            AkaSeri();
            if (MainData.Active == false)
            {
                MainData.Open();
            }
            // クエリでオープンしているときのみ
            if (SubDh.Database.Active == true)
            {
                // 入力モード
                if (TextExtensions.isNull(cmbBxAKubu.Text))
                {
                    SubDh.Grid.RowAKubu = cmbBxAKubuMain.Text;
                }
                // Only "C" rows get a new order number, and only when SetNewPOrderOnAKubuC is
                // true; BCK_TEI_PORDER passes false so a search does not use up a number.
                if (cmbBxAKubu.Text == "C")
                {
                    // 指示伝票工順
                    if (SetNewPOrderOnAKubuC)
                    {
                        // 伝票工順発行
                        if (SystemSettings.LengthOrder <= 0)
                        {
                            // A configured order length of zero or less stops the build with a
                            // message, leaving the row without a number.
                            UiMessages.MsgS(MessageTranslator.TransMsg(411) + "\r\n" + SystemSettings.HeadOrderSonotaH + ":" + UiMessages.Kakko(SystemSettings.LengthOrder));
                            return;
                        }
                        actPosting.dumLastOrder = SystemSettings.LastNumOrderSonotaH + 1;

                        SubDh.Database.POrder = UiMessages.GetSetLastOrder(14, SystemSettings.MultiSetHandOrder);

                        // Next portion number for the new order: for example, an existing MAX(BUN)
                        // of 2 gives 3.
                        SubDh.Database.Portion = SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.HActTbl + " WHERE PORDER=" + SqlHelper.QuoteValue(SubDh.Database.POrder)) + 1;
                    }
                    // 指示伝票計上日；
                    SubDh.Database.IDate = AlneNix.AppGlobals.Today19S;
                    // Both dates are today and FTime is the current HH:mm; the AID comes from
                    // GetMaxID on the record table, and AccountClass takes the AKubu letter.
                    SubDh.Database.FDate = AlneNix.AppGlobals.Today19S;
                    // 報告入力最終更新時間
                    SubDh.Database.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
                    SubDh.Database.AccountId = CommonLib.GetMaxID(AlneNix.AppStartup.HActTbl);
                    SubDh.Database.AccountClass = cmbBxAKubu.Text;

                }
                else
                {
                    // 伝票が引き当てられていること
                    AlneNix.DataRowEditor HikiRc = new AlneNix.DataRowEditor();
                    // HikiRc is freed in the finally block, so every return below still releases
                    // it.
                    try
                    {
                        // 指示伝票情報に発生を取得
                        if (TextExtensions.isNull(actPosting.HikiMotoRc.POrder))
                        {
                            return;
                        }
                        else
                        {
                            // The source item must exist for the source's code and section;
                            // otherwise a message names the code and the row is left unfilled.
                            if (!UserAccess.UAct_ItemData.FindCodeBumoH(actPosting.HikiMotoRc.Code, actPosting.HikiMotoRc.Bumo, true))
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(30432) + actPosting.HikiMotoRc.Code);
                                return;
                            }

                            // 複数倉庫製品に対応
                            UserAccess.UAct_ZaikData.GetSQLw("SELECT * FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(actPosting.HikiMotoRc.Code) + " ORDER BY HOKAN");
                            // The HOKAN combo is refilled from every stock row of the source code,
                            // ordered by HOKAN.
                            TEI_HOKAN.EditDbCmb0.Items.Clear();
                            do
                            {
                                string thisHokan = UserAccess.UAct_ZaikData.Hokan;
                                TEI_HOKAN.EditDbCmb0.Items.Add(thisHokan);
                            } while (UserAccess.UAct_ZaikData.Next());


                            // The source slip row is read by HID; if it is missing, a message
                            // names the table, order and branch.
                            if (HikiRc.GetSQL("select * from " + AlneNix.AppStartup.HikiTbl + " where HID=" + actPosting.HikiMotoRc.HID, false) == false)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(413) + AlneNix.AppStartup.HikiTbl + "/" + actPosting.HikiMotoRc.POrder + "/" + actPosting.HikiMotoRc.PEda);
                                return;
                            }

                            // A source with PSumi "N" is refused with a message naming the order
                            // and branch.
                            if (HikiRc.PSumi == "N")
                            {
                                UiMessages.MsgIkkatu(Footer, AlneNix.AppGlobals.TextReadWrite, MessageTranslator.TransMsg(47164) + "\r\n" + MessageTranslator.TransMsg(352) + actPosting.HikiMotoRc.POrder + MessageTranslator.TransMsg(2) + actPosting.HikiMotoRc.PEda.ToString(), null);
                                return;
                            }

                            // The row is filled only while the remaining quantity (KeyVolume minus
                            // ActualQuantity) exceeds Gosa, or KeyVolume is 0. For example, 100
                            // minus 95 with Gosa 1 leaves 5 and fills the row; 100 minus 99.5
                            // leaves 0.5 and goes to the else branch.
                            if (HikiRc.KeyVolume - HikiRc.ActualQuantity > SystemSettings.Gosa || HikiRc.KeyVolume == 0)
                            {
                                SubDh.Database.AccountId = CommonLib.GetMaxID(AlneNix.AppStartup.HActTbl);
                                SubDh.Database.HID = HikiRc.HID;
                                SubDh.Database.POrder = HikiRc.POrder;
                                SubDh.Database.ProcessBranch = HikiRc.ProcessBranch;
                                SubDh.Database.Code = HikiRc.Code;
                                SubDh.Database.Bumo = HikiRc.Bumo;
                                //実績入力区分
                                SubDh.Database.AccountClass = cmbBxAKubu.Text;
                                //その他値を入れる
                                SubDh.Database.Seiban = HikiRc.Seiban;
                                SubDh.Database.BEda = HikiRc.BEda;
                                SubDh.Database.Portion = 1;
                                // Unless DoCheckHikiSiyou is set, both quantities start at the
                                // remaining amount, 5 in the example above.
                                if (!SystemSettings.DoCheckHikiSiyou)
                                {
                                    decimal Vol56 = HikiRc.KeyVolume - HikiRc.ActualQuantity;
                                    SubDh.Database.UnitPrice = Vol56;
                                    SubDh.Database.OriginalUnitPrice = Vol56;
                                }
                                SubDh.Database.IDate = AlneNix.AppGlobals.Today19S;
                                
                                // An empty FDATE takes the slip grid's FDATE when that column
                                // exists and TextReadWrite is off, otherwise today.
                                if (TextExtensions.isNull(SubDh.Database.FDate))
                                {
                                    if (AlneNix.AppGlobals.TextReadWrite == false && TextExtensions.isNotNull(MainDh.Grid.Columns["FDATE"]))
                                    {
                                        SubDh.Database.FDate = MainDh.Grid.FDate;
                                    }
                                    else
                                    {
                                        SubDh.Database.FDate = AlneNix.AppGlobals.Today19S;
                                    }
                                }
                                SubDh.Database.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);

                                if (AlneNix.AppStartup.Opt.Rireki)
                                {
                                    SubDh.Database.manuHiki = HikiRc.DoRirekiKo;
                                    SubDh.Database.DoRirekiKo = HikiRc.DoRirekiKo;
                                    // The source balance lookup runs for DoRirekiKo 2, or for 1
                                    // when the slip's DORIREKIOYA is not 2.
                                    if (SubDh.Database.DoRirekiKo == 2 || (SubDh.Database.DoRirekiKo == 1 && SqlHelper.GetInt("Select DORIREKIOYA from " + AlneNix.AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(HikiRc.POrder) + " and PEDA=" + HikiRc.ProcessBranch) != 2))
                                    {
                                        AlneNix.DataRowEditor AllTRc = new AlneNix.DataRowEditor();

                                        string jituStr = "(s.TUVOL + s.KARIUVOL)";
                                        string andStr1 = "";
                                        string andStr2 = "";
                                        // With a PICKKU value in PickKoSet, only TUVOL counts as
                                        // used, and the P-side rows are limited to the same order,
                                        // branch and HID when the row has HID.
                                        if (HikiRc.FieldExist("PICKKU") && TextExtensions.In(HikiRc.PickKu, AlneNix.AppGlobals.PickKoSet))
                                        {
                                            jituStr = "(s.TUVOL)";
                                            andStr1 = " and s.PORDER = " + SqlHelper.QuoteValue(SubDh.Database.POrder) + " and s.PEDA = " + SubDh.Database.ProcessBranch;
                                            if (SubDh.Database.FieldExist("HID"))
                                            {
                                                andStr2 = " and s.HID = " + SubDh.Database.HID;
                                            }
                                        }

                                        // 転記できるのは、分納残のみ
                                        string Sql = "select 'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,(s.JITU0-s.HAIKI)-(s.TUVOL+s.KARIUVOL) as ZAN,s.FDATE from " + AlneNix.AppStartup.SActTbl + " s  Where (s.JITU0-s.HAIKI)>(s.TUVOL+s.KARIUVOL) and s.KBAN=0  and (s.AKUBU=N'I' or s.AKUBU=N'J' or s.AKUBU=N'K' or s.AKUBU=N'L' or s.AKUBU=N'T' or s.AKUBU=N'Z' or s.AKUBU=N'Q') and " + 
                                            " s.CODE=" + SqlHelper.QuoteValue(SubDh.Database.Code) + " and " + " (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) and s." + " HOKAN=" + SqlHelper.QuoteValue(SubDh.Database.Hokan) + andStr1 + 
                                            " union select 'P' as FROMPS,s.PORDER,s.PEDA,s.BUN, (s.JITU0-s.HAIKI)-" + jituStr + " as ZAN,s.FDATE from " + AlneNix.AppStartup.PActTbl + " s  where (s.JITU0-s.HAIKI)>" + jituStr + " and " + " s.CODE=" + SqlHelper.QuoteValue(SubDh.Database.Code) + " and " + 
                                            " (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) )" + andStr1 + andStr2 + " and s." + " HOKAN=" + SqlHelper.QuoteValue(SubDh.Database.Hokan) + " order by FDATE";

                                        // The first row, with the oldest FDATE, of the union of S-
                                        // and P-side rows with a positive balance for this code
                                        // and place supplies iPOrder, iEda, iBun and fromPS. The
                                        // quantity is capped at that row's balance: remaining 5
                                        // with ZAN 3 gives 3.
                                        if (AllTRc.GetSQL(Sql, false) == true)
                                        {
                                            SubDh.Database.iPOrder = AllTRc.POrder;
                                            SubDh.Database.iEda = AllTRc.ProcessBranch;
                                            SubDh.Database.iBun = AllTRc.Portion;
                                            SubDh.Database.fromPS = AllTRc.fromPS;
                                            if (HikiRc.KeyVolume - HikiRc.ActualQuantity > AllTRc.Balance)
                                            {
                                                SubDh.Database.UnitPrice = AllTRc.Balance;
                                                SubDh.Database.OriginalUnitPrice = AllTRc.Balance;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    SubDh.Database.manuHiki = 0;
                                    SubDh.Database.DoRirekiKo = 0;
                                }
                                SubDh.Database.Note = HikiRc.Note;
                                // DoRirekiKo 1 under a slip with DORIREKIOYA 2 takes the i-fields
                                // from the source slip row instead of the balance lookup.
                                if (SubDh.Database.DoRirekiKo == 1)
                                {
                                    if (SqlHelper.GetInt("Select DORIREKIOYA from " + AlneNix.AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(HikiRc.POrder) + " and PEDA=" + HikiRc.ProcessBranch) == 2)
                                    {
                                        SubDh.Database.iPOrder = HikiRc.iPOrder;
                                        SubDh.Database.iEda = HikiRc.iEda;
                                        SubDh.Database.iBun = HikiRc.iBun;
                                        SubDh.Database.fromPS = HikiRc.fromPS;
                                    }
                                }

                                // With manuHiki 1 the place is not copied from the source; a
                                // single listed place is used if FindZaikNotJYOGAI accepts it, and
                                // otherwise a footer message asks the user.
                                if (SubDh.Database.manuHiki == 1)
                                {
                                    if (AlneNix.AppGlobals.TextReadWrite)
                                    {
                                        if (TEI_HOKAN.EditDbCmb0.Items.Count == 1)
                                        {
                                            string selectedHokan = UiMessages.ConvS(TEI_HOKAN.EditDbCmb0.Items[0],false);
                                            if (UserAccess.UAct_ZaikData.FindZaikNotJYOGAI(SubDh.Database.Code,selectedHokan))
                                            {
                                                SubDh.Database.Hokan = selectedHokan;
                                                decimal HPrice = SqlHelper.GetDcm("SELECT ATUMIPRICE FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(SubDh.Database.Code) + " and HOKAN=" + SqlHelper.QuoteValue(selectedHokan));
                                                SubDh.Database.HPrice = HPrice;
                                            }
                                            else
                                            {
                                                UiMessages.MsgF(Footer, MessageTranslator.TransMsg(8765) + SubDh.Database.Code + MessageTranslator.TransMsg(11) + TEI_HOKAN.EditDbCmb0.Items[0]?.ToString());
                                            }
                                        }
                                        else
                                        {
                                            UiMessages.MsgF(Footer, MessageTranslator.TransMsg(414) + SubDh.Database.Code);
                                        }
                                    }
                                    else
                                    {
                                        UiMessages.MsgF(Footer, OskNumMode + "\r\n" + OskCodeMode);
                                    }
                                }
                                else
                                {
                                    // Otherwise the place comes from the source slip and HPrice
                                    // from that place's stock row.
                                    SubDh.Database.Hokan = HikiRc.Hokan;
                                    decimal HPrice = SqlHelper.GetDcm("SELECT ATUMIPRICE FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(HikiRc.Code) + " and HOKAN=" + SqlHelper.QuoteValue(HikiRc.Hokan));
                                    //置場単価取得
                                    SubDh.Database.HPrice = HPrice;
                                }
                            }
                            else
                            {
                                //新規で;指示数にない
                                if (BtnNew000.Checked)
                                {
                                    UiMessages.MsgF(Footer, MessageTranslator.TransMsg(415));
                                    return;
                                }

                            }
                            // Shown after a filled row, and also when the remaining quantity is
                            // out of range outside New mode.
                            UiMessages.MsgF(Footer, MessageTranslator.TransMsg(416));
                        }
                    }
                    finally
                    {
                        HikiRc.Free();
                    }

                }
                // Snapshots the built row into HActOrgRc; early returns above skip this.
                actPosting.SetMentRc(MeiSubData, ref actPosting.HActOrgRc);

            }
        }

        /// <summary>
        /// A mouse click in the slip grid loads its records. Clicks outside any cell are ignored.
        /// aexpt falls back to ainpt, and in New the slip is loaded into the editor. The record
        /// list is then limited to the same PORDER, PEDA and WCODE and reloaded.
        /// </summary>
        private void MainGrid_Click(System.Object sender, System.EventArgs e)
        {
            if (sender == MainDh.Grid)
            {
                // マウスならここから取る
                MainDh.Grid.Cell = MainDh.Grid.GetCellFromMose(((System.Windows.Forms.MouseEventArgs)e).X, ((System.Windows.Forms.MouseEventArgs)e).Y);
                // e is cast to MouseEventArgs, so this handler relies on being raised with mouse
                // arguments.
                if (MainDh.Grid.Cell == null)
                {
                    return;
                }
            }
            if (TextExtensions.In(InptMode, InptType.aexpt))
            {
                InptMode = InptType.ainpt;
            }

            if (MainDh.Grid.GetGridStr("PORDER") != "")
            {
                if (BtnNew000.Checked)
                {
                    GridMainMeisaiSet();
                }
                string linkStr = " a.PORDER=" + SqlHelper.QuoteValue(MainDh.Database.POrder) + " and a.PEDA=" + UiMessages.ConvS(MainDh.Database.ProcessBranch, false) + " and a.WCODE=" + SqlHelper.QuoteValue(MainDh.Database.WCode);
                HActDh.LinkSQL = linkStr;

                // HeaderWhereStr is cleared only when the holder says LinkSQL overrides it, so the
                // link alone decides the rows.
                if (HActDh.LinkSQL != "" && HActDh.ClearLinkSQLByHeaderWhereStr)
                {
                    HActDh.HeaderWhereStr = "";
                }
                HActDh.GetSiboriData();

            }
        }

        /// <summary>
        /// A click on a record re-reads it by AID into OrgHActData, and its AKubu, from
        /// AccountClass and AccountClass2, sets InptMode. GridSubMeisaiSet then loads and shows it;
        /// clicks outside any cell do nothing.
        /// </summary>
        private void ActGrid_Click(object sender, System.EventArgs e)
        {
            // マウスならここから取る
            HActDh.Grid.Cell = HActDh.Grid.GetCellFromMose(((System.Windows.Forms.MouseEventArgs)e).X, ((System.Windows.Forms.MouseEventArgs)e).Y);
            if (HActDh.Grid.Cell == null)
            {
                return;
            }
            if (GridHActData.POrder != "")
            {
                OrgHActData.GetSQL("Select * from " + GridHActData.tName + " where AID=" + UiMessages.ConvS(GridHActData.AccountId, false), false);
                string tmpAkubu = UiMessages.GetAKubu(GridHActData.AccountClass, GridHActData.AccountClass2);
                SetInptMode(tmpAkubu);

                GridSubMeisaiSet();
                SubDh.MeisaiHyouji() ;

            }
        }

        /// <summary>
        /// ボタン名から実績入力区分を返す
        /// </summary>
        public string GetAKubu(MacroButton Btn)
        {
            // Returns the one character at position Length-1 of the button name; callers compare
            // it with "H" and "C", the last letters of BtnAKubu_H and BtnAKubu_C.
            string tmpName = Btn.Name;
            return AlneNix.TextExtensions.Substr(tmpName, tmpName.Length - 1, 1);
        }

        /// <summary>
        /// 実績入力区分から入力モードを決める
        /// </summary>
        public void SetInptMode(string dAKubu)
        {
            // Only "H" gives ainpt; "C", an empty string or any other letter gives aexpt.
            if (TextExtensions.In(dAKubu, "H"))
            {
                //①入力
                InptMode = InptType.ainpt;
            }
            else
            {
                //②外段
                InptMode = InptType.aexpt;
            }
        }

        /// <summary>
        /// 入力区分ボタン切り替えたとき
        /// </summary>
        private void AKubuBtn_Click(System.Object sender, System.EventArgs e)
        {

            // Sets InptMode from the clicked button and recomputes BtnAdd00. In New it rebuilds
            // the editor row: "H" copies the slip first, and "C" starts empty and gets a new order
            // number from GQFMeiSubNewRecord(true) on every click.
            string tmpAkubu = GetAKubu((MacroButton)sender);
            SetInptMode(tmpAkubu);
            BtnAdd00.Enabled = !(BtnModi000.Checked || BtnDel000.Checked || BtnMinusJitu000.Checked) && InptMode == InptType.aexpt;
            // 新規モード
            if (BtnNew000.Checked)
            {
                cmbBxAKubu.Text = tmpAkubu;
                if (TextExtensions.In(MeiSubData.DbState, DataRowState.Modified, DataRowState.Added))
                {
                    SubDh.CancelEdit();
                }
                SubDh.GetNoRecord();
                SubDh.On_nvAdd_Click(null, null);
                if (tmpAkubu == "H")
                {
                    SqlHelper.CopyDt2Dt(MainData, SubDh.Database);
                }
                MeiSubData.AccountClass = tmpAkubu;
                GQFMeiSubNewRecord(true);
                SubDh.MeisaiHyouji();
                // The PORDER search button and its overlay are shown only for "C", where the user
                // enters the order number.
                BtnTableSentaku.Visible = (tmpAkubu == "C");
                TEI_PORDER.EditDbBtn0.Visible = (tmpAkubu == "C");
                // Unchecking BtnDaitai raises BtnDaitai_CheckedChanged, which in New discards the
                // row again if a grid row is current.
                if (BtnDaitai.Enabled)
                    BtnDaitai.Checked = false;
            }
        }

        /// <summary>
        /// 実績明細から引き当てて入力するとき
        /// </summary>
        public void GridSubMeisaiSet()
        {

            // Loads the selected record into the editor for Modi, Del or MinusJitu; nothing
            // happens when the grid row has no POrder.
            if (GridHActData.POrder == "")
            {
                return;
            }

            // The editor row is read from OrgHActData's table by AID, joined for SEIBAN and BEDA
            // from the slip table, the item NAME, and section names for BUMO and HOKAN.
            SubDh.GetData("Select a.*,hi.SEIBAN,hi.BEDA,h.NAME,s1.BNAME as BUMONAME,s2.BNAME as HOKANNAME from " + OrgHActData.tName + " a left join " + AlneNix.AppStartup.HikiTbl + " hi on a.HID = hi.HID " + " left join " + AlneNix.AppStartup.HeadTbl + " h on a.CODE=h.CODE left join " + AlneNix.AppStartup.SectTbl + " s1 on a.BUMO=s1.BUMO left join " + AlneNix.AppStartup.SectTbl + " s2 on a.HOKAN=s2.BUMO where AID=" + UiMessages.ConvS(OrgHActData.AccountId, false));

            // The source slip is looked up by the record's HID and becomes HikiMotoRc when found;
            // otherwise HikiMotoRc keeps its previous contents.
            string Sql = "select * from " + AlneNix.AppStartup.HikiTbl + " where HID=" + MeiSubData.HID;
            if (actPosting.tempHikiData.GetSQL(Sql, false))
            {
                actPosting.SetMotoRc(actPosting.tempHikiData, ref actPosting.HikiMotoRc);
            }

            // OrgHActrc snapshots the row as loaded, and HActOrgRc snapshots the grid row; DelAct
            // and the delete message use HActOrgRc.
            actPosting.SetMentRc(MeiSubData, ref actPosting.OrgHActrc);
            actPosting.SetMentRc(GridHActData, ref actPosting.HActOrgRc);

            AkaSeri();
            // Copies display values the editor grid shares with the record grid, except columns
            // listed in HActDh.OrgFieldList.
            foreach (DataGridViewColumn DgvC in HActDh.Grid.Columns)
            {
                string sField = DgvC.Name.ToUpper();
                if (SubDh.Grid.Columns.Contains(sField) && !HActDh.OrgFieldList.Contains(sField))
                {
                    SubDh.Grid[DgvC.Name, SubDh.Grid.CurrentRowIndex].Value = HActDh.Grid[DgvC.Name, HActDh.Grid.CurrentRowIndex].Value;
                }
            }

            SubDh.MeisaiHyouji();

            //修正・削除できる条件
            if ((!AlneNix.AppGlobals.TextReadWrite))
            {
                // BtnTouroku00 and BtnCancel00 are enabled only when TextReadWrite is off.
                if (TextExtensions.In(SelectedDMode, TDMode.New, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
                {
                    BtnTouroku00.Enabled = true;
                }
                BtnCancel00.Enabled = true;
                ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
            }

            // MinusJitu replaces the loaded row with a negated copy.
            if (SelectedDMode == TDMode.MinusJitu)
            {
                MeisaiSet_forMinusJitu();
            }

        }

        /// <summary>
        /// Builds the negating row. A new row gets a copy of the active list's row (HActDh in
        /// MinusJitu) or of OrgHActData, both quantities change sign, and MinasiZaik is limited by
        /// the total over the same order, branch, code and HID. It then gets today's IDate and a
        /// new AID.
        /// </summary>
        public void MeisaiSet_forMinusJitu()
        {
            SubDh.GetNoRecord();
            SubDh.On_nvAdd_Click(null, null, true);

            if (ActiveDh != null)
            {
                SqlHelper.CopyDt2Dt(ActiveDh.Database, MeiSubData);
            }
            else
            {
                SqlHelper.CopyDt2Dt(OrgHActData, MeiSubData);
            }

            MeiSubData.UnitPrice = -MeiSubData.UnitPrice;
            MeiSubData.OriginalUnitPrice = -MeiSubData.OriginalUnitPrice;

            // AllMina sums MINASIZAIK over every record with the original's PORDER, PEDA, CODE and
            // HID.
            decimal AllMina = SqlHelper.GetDcm("select sum(MINASIZAIK) from " + AlneNix.AppStartup.HActTbl + " where " +
                SqlHelper.MakePOrderECodeHIDStr(OrgHActData.POrder, OrgHActData.ProcessBranch, OrgHActData.Code, OrgHActData.HID, ""));
            // Non-negative originals use UiMessages.Small of the copied value and AllMina,
            // negative ones use UiMessages.Large, and the result is negated either way.
            if (OrgHActData.MinasiZaik >= 0)
            {
                MeiSubData.MinasiZaik = -(UiMessages.Small(MeiSubData.MinasiZaik, AllMina));
            }
            else
            {
                MeiSubData.MinasiZaik = -(UiMessages.Large(MeiSubData.MinasiZaik, AllMina));
            }

            MeiSubData.IDate = AlneNix.AppGlobals.Today19S;
            //アクションIDを求める
            MeiSubData.AccountId = CommonLib.GetMaxID(AlneNix.AppStartup.HActTbl);
            // AkaMotoRc keeps the original record; remote posting takes its Bun as the portion of
            // the negating row.
            actPosting.AkaMotoRc = OrgHActData.All;
            actPosting.OrgHActrc.Clear();

        }

        /// <summary>
        /// Remote posting applies in New, and in other modes only with UseRemoteModi. For example,
        /// UseRemoteAct on with UseRemoteModi off in Del mode gives false, so Del posts locally.
        /// </summary>
        public bool NowRemoteActMode()
        {
            return SystemSettings.UseRemoteAct && (BtnNew000.Checked || SystemSettings.UseRemoteModi);
        }

        #region 登録処理
        /// <summary>
        /// Posts the editor row. It checks the editor, optionally logs, then inside the
        /// "AHikiTouroku" transaction takes the remote, Del, Modi or New path. The finally block
        /// commits or rolls back by Yes, resets the flags and refreshes; any return inside try
        /// still passes through finally.
        /// </summary>
        private void BitBtnTourokuClick(object sender, System.EventArgs e)
        {
            // When focus is in a field editor, a row with recorded errors stops posting, and the
            // user may cancel the edit; otherwise form validation must pass.
            if (ActiveControlIsTEditDB())
            {
                if (ActiveDh.Database.Err_Have)
                {
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" +  MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                    {
                        ActiveDh.On_nvCancel_Click(null, null);
                    }
                    return;
                }
                else
                {
                    if (!(this.Validate()))
                    {
                        return;
                    }
                }
            }

            bool Yes;
            bool rolledBack = false;
                         
            string dumDKubu = "";
            string logMode = "";
            // && binds before ||, so an empty Code always stops posting, while an empty POrder
            // stops it only when UseRemoteAct is off.
            if (SystemSettings.UseRemoteAct == false && MeiSubData.POrder == "" || MeiSubData.Code == "")
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(1659));
                return;
            }
            //お知らせログ情報を作る
            if (SystemSettings.WriteLogInpRireSAct == true)
            {
                // logMode is taken from the checked New, Modi or Del button; MinusJitu leaves it
                // empty. The message casts sender to MacroButton for its text.
                if (BtnNew000.Checked)
                {
                    logMode = BtnNew000.Text;
                }
                else if (BtnModi000.Checked)
                {
                    logMode = BtnModi000.Text;
                }
                else if (BtnDel000.Checked)
                {
                    logMode = BtnDel000.Text;
                }

                string message = "[" + MessageTranslator.TransMsg(8966) + "]"
                    + "  " + logMode + " [" + (sender as MacroButton).Text + "]" + MessageTranslator.TransMsg(19710) + " "
                    + MessageTranslator.TransMsg(6) + MeiSubData.POrder + MessageTranslator.TransMsg(2) + MeiSubData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + MeiSubData.Portion.ToString()
                    + MessageTranslator.TransMsg(118) + MeiSubData.Code + MessageTranslator.TransMsg(8509) + MeiSubData.AccountClass
                    + MessageTranslator.TransMsg(19715) + MeiSubData.UnitPrice.ToString()  
                    + MessageTranslator.TransMsg(19716) + MeiSubData.OriginalUnitPrice.ToString();
                AlneNix.AppStartup.Log.Write(1, message, true);

            }
            

            #region 各行から実績Rcを作る　
            Yes = false;
            try
            {
                TourokuBtnClick = true;
                // Local posting locks the item code first; if the lock fails, the transaction is
                // rolled back and nothing is written.
                SqlHelper.BeginTrans("AHikiTouroku", true);
                if (NowRemoteActMode() == false)
                {
                    if (SqlHelper.LockWithCode(MeiSubData.Code, true) == false)
                    {
                        ((SqlBuilder)SqlHelper).RBTrans("AHikiTouroku");
                        return;
                    }
                }
                //必須項目チェックを実施
                MeiSubData.ChkRequiredFldAndDateFormat(true, SubDh.RequiredList);
                // Missing IDATE or FDATE defaults to today after the required-field check.
                bool tmpBln = SubDh.Grid.IsCurrentRowDirty;
                if (MeiSubData.IDate == "")
                {
                    MeiSubData.IDate = AlneNix.AppGlobals.Today19S;
                }
                if (MeiSubData.FDate == "")
                {
                    MeiSubData.FDate = AlneNix.AppGlobals.Today19S;
                }

                // Remote mode writes one row to AllActData instead of the record tables, with
                // DKUBU "HA-" plus the mode's code. TextReadWrite is raised here so other handlers
                // stay quiet, and the finally block lowers it.
                if (NowRemoteActMode())
                {
                    AlneNix.TDMode Dmode = GetDMode();
                    dumDKubu = UiMessages.GetDKubu(Dmode);
                    dumDKubu = "HA-" + dumDKubu;

                    AlneNix.AppGlobals.TextReadWrite = true;
                    AllActData.GetNoData();
                    AllActData.AddRow(true);

                    actPosting.SetMentRc(MeiSubData, ref actPosting.HNewRc);

                    // A failed check returns; finally then rolls back and resets state.
                    if (actPosting.NewActCheck(FrmLib.UserAccess.UAct_HikiData, ref actPosting.HNewRc, SelectedDMode, false, false) == false)
                    {
                        return;
                    }

                    SqlHelper.CopyDt2Dt(MeiSubData, AllActData);
                    if (Dmode == AlneNix.TDMode.MinusJitu)
                    {
                        AllActData.Portion = actPosting.AkaMotoRc.Bun;
                    }

                    //修正の場合の元行に渡すキー項目を準備
                    string Sql36 = "";
                    // A pending duplicate is looked for by HID for "H", or by PORDER, PEDA, BUN
                    // and CODE for other letters with an order number; with no order number and
                    // not "H", no check runs.
                    if (actPosting.HNewRc.AKubu == "H" || actPosting.HNewRc.POrder != "")
                    {
                        if (actPosting.HNewRc.AKubu == "H")
                        {
                            Sql36 = " where HID=" + actPosting.HNewRc.HID;
                        }
                        else
                        {
                            Sql36 = " where PORDER=" + SqlHelper.QuoteValue(actPosting.HNewRc.POrder) + " and PEDA=" + actPosting.HNewRc.PEda + " and BUN=" + AllActData.Portion + " and CODE=" + SqlHelper.QuoteValue(actPosting.HNewRc.Code);
                        }

                        string andStr;
                        // With NotUseWroteFlagOnRemoteAct only pending deletes count as
                        // duplicates; otherwise rows of the same mode also count.
                        if (SystemSettings.NotUseWroteFlagOnRemoteAct)
                        {
                            andStr = "DKUBU=" + SqlHelper.QuoteValue("HA-" + SystemSettings.DKubuDel);
                        }
                        else
                        {
                            andStr = "DKUBU in("
                                + SqlHelper.QuoteValue(dumDKubu) + "," + SqlHelper.QuoteValue("HA-" + SystemSettings.DKubuDel) + ")";
                        }

                        // Any pending row with ASTATUS 0, 2 or 8 blocks posting with a message.
                        if (SqlHelper.GetInt("select Count(PORDER) from " + AlneNix.AppStartup.AActTbl + Sql36
                            + " and ASTATUS in (0,2,8) and " + andStr) > 0)
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(20002));
                            TourokuBtnClick = false;
                            AlneNix.AppGlobals.TextReadWrite = false;
                            return;
                        }
                    }

                    SqlHelper.AllActSet(AllActData, dumDKubu);
                    AllActData.Post(true, false, true);
                    BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                    Yes = true;
                }else if (BtnDel000.Checked)
                {
                    // Del runs Tourokucheck when SubDh, its UserWhereStr and MeiSubData are all
                    // present; a false result stops posting. DelAct then removes the original
                    // taken from HActOrgRc.
                    if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.isNotNull(MeiSubData))
                    {
                        ClickInvoker.Tourokucheck(SubDh, SelectedDMode, MeiSubData, ref Yes, true, false);
                        if (Yes == false)
                        {
                            return;
                        }
                    }

                    Yes = actPosting.DelAct(FrmLib.UserAccess.UAct_HikiData, actPosting.HActOrgRc, MeiSubData, AlneNix.TDMode.Del);
                }
                else if (BtnModi000.Checked)
                {

                    // Modi posts as delete-then-insert: check the new values, delete the original
                    // (HActOrgRc), insert HNewRc, re-read it by AID, then apply NewAct.
                    actPosting.MakeHikiFromHAct_forSeiban(ref MeiSubData, SelectedDMode);
                    actPosting.SetMentRc(MeiSubData, ref actPosting.HNewRc);
                    // The last argument tells NewActCheck whether BtnDaitai is both enabled and
                    // checked.
                    if (actPosting.NewActCheck(FrmLib.UserAccess.UAct_HikiData, ref actPosting.HNewRc, SelectedDMode, false, BtnDaitai.Enabled && BtnDaitai.Checked) == true)
                    {
                        MeiSubData.MakeUserFldList(MeiSubData);
                        Yes = actPosting.DelAct(FrmLib.UserAccess.UAct_HikiData, actPosting.HActOrgRc, MeiSubData, AlneNix.TDMode.Modi);
                        if (Yes == true)
                        {
                            // For an "H" record whose slip code differs from the new code, SysNote
                            // records both codes; this is skipped while TextReadWrite is on.
                            if (AlneNix.AppGlobals.TextReadWrite == false)
                            {
                                if (UiMessages.GetAKubu(actPosting.HNewRc.AKubu, actPosting.HNewRc.AKubu2) == "H" && TextExtensions.isNotNull(FrmLib.UserAccess.UAct_HikiData.Code) && FrmLib.UserAccess.UAct_HikiData.Code != actPosting.HNewRc.Code)
                                {
                                    actPosting.HNewRc.SysNote = MessageTranslator.TransMsg(46486) + actPosting.HNewRc.Code + "   " + MessageTranslator.TransMsg(46190) + FrmLib.UserAccess.UAct_HikiData.Code;
                                }
                            }
                            MeiSubData.Insert(actPosting.HNewRc, AlneNix.TDMode.Modi, true, true, false);
                            if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.isNotNull(MeiSubData))
                            {
                                ClickInvoker.Tourokucheck(SubDh, SelectedDMode, MeiSubData, ref Yes, true, false);
                                if (Yes == false)
                                {
                                    return;
                                }
                            }
                            // MeiSubData is reloaded from the record table by the new AID, so
                            // NewAct works on the inserted row.
                            MeiSubData.GetSQLw("Select * from " + AlneNix.AppStartup.HActTbl + " where AID=" + actPosting.HNewRc.AID);

                            Yes = actPosting.NewAct(FrmLib.UserAccess.UAct_HikiData, actPosting.HNewRc, MeiSubData, SelectedDMode);
                        }
                        else
                        {
                            Yes = false;
                        }
                    }
                    else
                    {
                        Yes = false;
                    }
                }
                else
                {

                    // 新規、
                    actPosting.MakeHikiFromHAct_forSeiban(ref MeiSubData, SelectedDMode);
                    // New checks the row, applies NewAct, then runs Tourokucheck, whose result can
                    // turn Yes to false and so cause a rollback.
                    actPosting.SetMentRc(MeiSubData, ref actPosting.HNewRc);
                    if (actPosting.NewActCheck(FrmLib.UserAccess.UAct_HikiData, ref actPosting.HNewRc, SelectedDMode, false, BtnDaitai.Enabled && BtnDaitai.Checked))
                    {
                        Yes = actPosting.NewAct(FrmLib.UserAccess.UAct_HikiData, actPosting.HNewRc, MeiSubData, SelectedDMode);
                        if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.isNotNull(MeiSubData))
                        {
                            ClickInvoker.Tourokucheck(SubDh, SelectedDMode, MeiSubData, ref Yes, true, false);
                        }
                    }
                    else
                    {
                        Yes = false;
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The catch rolls back with an error report and sets rolledBack, so finally does
                // not roll back a second time.
                Yes = false;
                SqlHelper.RBTransErr("AHikiTouroku", ex);
                rolledBack = true;
            }
            finally
            {
                // BtnAdd00 is recomputed with the same rule used on cancel and mode change.
                BtnAdd00.Enabled = !(BtnModi000.Checked || BtnDel000.Checked || BtnMinusJitu000.Checked) && InptMode == InptType.aexpt;
                if (Yes == true)
                {
                    // Del reports the deleted original from HActOrgRc; the other paths report the
                    // new row from HNewRc.
                    if (BtnDel000.Checked)
                    {
                        UiMessages.MsgF(Footer, MessageTranslator.TransMsg(405) + actPosting.HActOrgRc.POrder + "/" + actPosting.HActOrgRc.PEda + "/" + actPosting.HActOrgRc.Bun + MessageTranslator.TransMsg(10) + actPosting.HActOrgRc.Code + MessageTranslator.TransMsg(8752) + UiMessages.ConvS(actPosting.HActOrgRc.Jitu, false) + MessageTranslator.TransMsg(8763) + UiMessages.ConvS(actPosting.HActOrgRc.Jitu0, false));
                    }
                    else
                    {
                        UiMessages.MsgF(Footer, MessageTranslator.TransMsg(406) + actPosting.HNewRc.POrder + "/" + actPosting.HNewRc.PEda + "/" + actPosting.HNewRc.Bun + MessageTranslator.TransMsg(118) + actPosting.HNewRc.Code + MessageTranslator.TransMsg(8752) + UiMessages.ConvS(actPosting.HNewRc.Jitu, false) + MessageTranslator.TransMsg(8763) + UiMessages.ConvS(actPosting.HNewRc.Jitu0, false));
                        // Remembers the posted row as "POrder,PEda,Bun,Code,AID"; for example P1,
                        // 1, 2, C9, 500 gives "P1,1,2,C9,500".
                        SessionState.LastInputData = actPosting.HNewRc.POrder + "," + actPosting.HNewRc.PEda + "," + actPosting.HNewRc.Bun + "," + actPosting.HNewRc.Code + "," + actPosting.HNewRc.AID;
                    }
                    // Commits only when Yes is true; otherwise the footer is cleared and the
                    // transaction is rolled back unless the catch already did it.
                    SqlHelper.EndTrans("AHikiTouroku");
                }
                else
                {
                    UiMessages.MsgFClear(Footer);
                    if (!rolledBack)
                    {
                        ((SqlBuilder)SqlHelper).RBTrans("AHikiTouroku");
                    }
                }

                // Ｓ＿に戻る
                if (Yes == true)
                {
                    BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                    actPosting.HikiMotoRc.Clear();
                }
                // Runs on every exit: clears TourokuBtnClick and SetOKIPOrder, lowers
                // TextReadWrite, refreshes the lists and empties the editor.
                TourokuBtnClick = false;
                actPosting.SetOKIPOrder = false;
                AlneNix.AppGlobals.TextReadWrite = false;
                Redisplay();
                SubDh.GetNoRecord();
            }
            #endregion
        }
        #endregion

     /// <summary>
     /// Runs only after the calendar has opened. Both secondary grids are hidden, and the overlay
     /// button takes the search button's left edge while the search button moves left by the
     /// overlay's width: a search button at 100 and an overlay width of 20 give 100 and 80.
     /// </summary>
     public override void Each_Shown(object sender, System.EventArgs e)
        {
            if (CaleOpened == false)
            {
                return;
            }
            HActDh.Grid.Visible = false;
            SubDh.Grid.Visible = false;
            if (BtnTableSentaku.Left != TEI_PORDER.EditDbBtn0.Left)
            {
                BtnTableSentaku.Left = TEI_PORDER.EditDbBtn0.Left;
                TEI_PORDER.EditDbBtn0.Left = BtnTableSentaku.Left - BtnTableSentaku.Width;
            }
        }

        /// <summary>
        /// Per-field validation hook. It returns the IPORDER check's result, false on a rejected
        /// code change, and otherwise null.
        /// </summary>
        public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool? TmpFlg = null;

            if (FName == "IPORDER" && !AlneNix.AppGlobals.TextReadWrite)
            {
                TmpFlg = UserAccess.IPOrderValidatingChk(AllData, FName, FVal, ref ErrStr, ref SearchedRc);
            }

            // Entering PORDER looks up the parent code of that order and branch (KBAN=0); OYACODE
            // is locked when one is found and TextReadWrite is off.
            if (FName == "PORDER")
            {
                AllData.OyaCode = SqlHelper.GetStr("Select CODE from " + AlneNix.AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(FVal.ToString()) + " and PEDA=" + UiMessages.ConvS(AllData.ProcessBranch, false) + " and KBAN=0");
                if (AlneNix.AppGlobals.TextReadWrite == false)
                {
                    SubDh.SetReadOnlyAndColor("OYACODE",TextExtensions.isNotNull(AllData.OyaCode));
                }
            }

            // For "C" rows whose DoSeiban is in fbjs_SeibanSet, JITU fills OriginalUnitPrice and
            // JITU0 fills UnitPrice.
            if (TextExtensions.In(FName, "JITU", "JITU0") && AllData.AccountClass == "C" && TextExtensions.In(AllData.DoSeiban, AlneNix.AppGlobals.fbjs_SeibanSet))
            {
                // 画面と配列が逆
                if (FName == "JITU")
                {
                    AllData.OriginalUnitPrice = UiMessages.ConvD(FVal);
                }
                if (FName == "JITU0")
                {
                    AllData.UnitPrice = UiMessages.ConvD(FVal);
                }
            }
            // OK　CODE
            if (FName == "CODE" && !AlneNix.AppGlobals.TextReadWrite && TextExtensions.isNotNull(AllData.Code) && AllData.Code != UiMessages.ConvS(AllData.GetOrgVal("CODE"), false))
            {
                // Runs only when CODE actually changed from its original value. It reloads
                // section, item flags, place and price, clears the i-fields, and refills the HOKAN
                // combo.
                AllData.Bumo = SqlHelper.GetMainBumo(AllData.Code);
                SqlHelper.GetItemRc(AllData.Code, AllData.Bumo, ref SqlHelper.HyoujiItemD);
                // '常に取ってくるようにしておく
                if (UserAccess.UAct_ItemData.FindCodeBumoH(AllData.Code, AllData.Bumo, false))
                {
                    if (AlneNix.AppStartup.Opt.Rireki)
                    {
                        AllData.manuHiki = SqlHelper.HyoujiItemD.DoRirekiKo;
                        AllData.DoRirekiKo = SqlHelper.HyoujiItemD.DoRirekiKo;
                    }
                    // For non-"C" rows under the Seiban option, the code may change only when both
                    // the original DOSEIBAN and the new item's DoSeiban are 0; otherwise an error
                    // is added and false returned.
                    if (AlneNix.AppStartup.Opt.Seiban && AllData.AccountClass != "C")
                    {
                        if (UiMessages.ConvI(AllData.GetOrgVal("DOSEIBAN")) != 0)
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(46484));
                            return false;
                        }
                        if (SqlHelper.HyoujiItemD.DoSeiban != 0)
                        {
                            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(46485));
                            return false;
                        }
                        AllData.DoSeiban = SqlHelper.HyoujiItemD.DoSeiban;
                    }
                }
                AllData.Hokan = SqlHelper.HyoujiItemD.Hokan;
                AllData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AlneNix.AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(AllData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(AllData.Hokan));

                if (TextExtensions.isNotNull(AllData.iPOrder))
                {
                    AllData.iPOrder = "";
                    AllData.iEda = 0;
                    AllData.iBun = 0;
                    AllData.fromPS = "";
                }
                // Same place selection as SetDefField: one stock row is taken directly, and with
                // several the item's default place is used if listed; this part writes to
                // MeiSubData, not AllData.
                TEI_HOKAN.EditDbCmb0.Items.Clear();
                int Tookoko = 0;
                if (UserAccess.UAct_ZaikData.GetSQLw("SELECT * FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(UiMessages.ConvS(FVal, false)) + " ORDER BY HOKAN"))
                {
                    do
                    {
                        string thisHokan = UserAccess.UAct_ZaikData.Hokan;
                        TEI_HOKAN.EditDbCmb0.Items.Add(thisHokan);
                        Tookoko = Tookoko + 1;
                    } while (UserAccess.UAct_ZaikData.Next());

                    //複数倉庫
                    if (Tookoko == 1)
                    {
                        MeiSubData.Hokan = UserAccess.UAct_ZaikData.Hokan;
                        MeiSubData.HPrice = UserAccess.UAct_ZaikData.ATumiPrice;
                    }
                    else if (TEI_HOKAN.EditDbCmb0.Items.IndexOf(UserAccess.UAct_ItemData.Hokan) > -1)
                    {
                        MeiSubData.Hokan = UserAccess.UAct_ItemData.Hokan;
                        decimal HPrice = SqlHelper.GetDcm("SELECT ATUMIPRICE FROM " + AlneNix.AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(UiMessages.ConvS(FVal, false)) + " and HOKAN=" + SqlHelper.QuoteValue(UserAccess.UAct_ItemData.Hokan));
                        MeiSubData.HPrice = HPrice;
                    }
                }

                SubDh.SetReadOnlyAndColor("IPORDER", (AllData.DoRirekiKo == 0 && TextExtensions.In(AllData.DoSeiban, new int[]{1, 2, 4}) == false));
            }

            // For JITU on the editor row, OriginalUnitPrice is copied from UnitPrice after the "C"
            // rule above has run.
            if (AllData == SubData && TextExtensions.In(FName, "JITU") && AlneNix.AppGlobals.TextReadWrite == false && TextExtensions.In(AllData.DbState, DataRowState.Modified, DataRowState.Added))
            {
                AllData.OriginalUnitPrice = AllData.UnitPrice;
            }
            return TmpFlg;
        }

        /// <summary>
        /// Toggles required-field colouring; the Change value read after ColorField decides whether
        /// SubDh's required colours are turned on or off.
        /// </summary>
        public override void On_MenuColorRequiredField_Click(System.Object sender, System.EventArgs e)
        {
            MenuColorRequiredField.Checked = !MenuColorRequiredField.Checked;
            ColorField();
            if (Change == true)
            {
                SubDh.SetRequiredColor(false);
            }
            else
            {
                SubDh.SetRequiredColorOff();
            }
        }


        #region データ入力部分コントロールイベント関連

        /// <summary>
        /// Acts only when either grid has a current row. Checking reopens CODE under the same rules
        /// AkaSeri uses, while New with aexpt always qualifies. Unchecking in New or Modi discards
        /// the edit, empties the editor and reapplies the locks.
        /// </summary>
        private void BtnDaitai_CheckedChanged(object sender, System.EventArgs e)
        {

            if (MainDh.Grid.CurrentRow != null || HActDh.Grid.CurrentRow != null)
            {
                if (BtnDaitai.Checked)
                {
                    bool isCodeEnable = false;
                    if (SelectedDMode == AlneNix.TDMode.New)
                    {
                        if (InptMode == InptType.aexpt)
                        {
                            isCodeEnable = true;
                        }
                        else if (MainData.DoSeiban == 0 && SItemZ.FindCode(MainData.OyaCode) && SItemZ.DoRirekiOya != 2 && SItemZ.DoSeiban == 0)
                        {
                            isCodeEnable = true;
                        }
                    }
                    else if (SelectedDMode == AlneNix.TDMode.Modi)
                    {
                        if (SubData.DoSeiban == 0 && SItemZ.FindCode(SubData.OyaCode) && SItemZ.DoRirekiOya != 2 && SItemZ.DoSeiban == 0)
                        {
                            isCodeEnable = true;
                        }
                    }
                    SubDh.SetReadOnlyAndColor("CODE", !isCodeEnable);
                }
                else
                {
                    if (TextExtensions.In(SelectedDMode, TDMode.New, TDMode.Modi))
                    {
                        SubDh.CancelEdit();
                        SubDh.ClearMasterCheck();
                        SubDh.GetNoRecord();
                        AkaSeri();
                    }
                }
            }

        }


        #endregion
        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header toolbars. The AKubu bar holds BtnAKubu_H and BtnAKubu_C, both hidden
        /// at first and both routed to AKubuBtn_Click; their names end in the letters GetAKubu
        /// reads. The BtnDaitai bar raises BtnDaitai_CheckedChanged. All buttons toggle on click,
        /// and the form's Name is set to "AInptH".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActInputForm));
            this.BarAKubu = new SingleButtonToolBar();
            this.BtnAKubu_H = new MacroButton(this.components);
            this.BtnAKubu_C = new MacroButton(this.components);
            this.BarDaitai = new StatefulToolStrip();
            this.BtnDaitai = new MacroButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarAKubu.SuspendLayout();
            this.BarDaitai.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarDaitai);
            this.PnlHeader.Controls.Add(this.BarAKubu);
            this.PnlHeader.Size = new System.Drawing.Size(1272, 34);
            this.PnlHeader.Controls.SetChildIndex(this.BarAKubu, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarDaitai, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BarAKubu
            // 
            this.BarAKubu._AllUpOnClosing = true;
            this.BarAKubu._Hint = "";
            this.BarAKubu.AllowItemReorder = true;
            this.BarAKubu.ClickThrough = false;
            this.BarAKubu.Dock = System.Windows.Forms.DockStyle.None;
            this.BarAKubu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnAKubu_H,
            this.BtnAKubu_C});
            this.BarAKubu.Location = new System.Drawing.Point(737, 0);
            this.BarAKubu.Name = "BarAKubu";
            this.BarAKubu.Size = new System.Drawing.Size(35, 25);
            this.BarAKubu.TabIndex = 23;
            // 
            // BtnAKubu_H
            // 
            this.BtnAKubu_H._WriteSelectedRows = true;
            this.BtnAKubu_H.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_H.CheckOnClick = true;
            this.BtnAKubu_H.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_H.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_H.Image = ((System.Drawing.Image)(resources.GetObject("BtnAKubu_H.Image")));
            this.BtnAKubu_H.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_H.Name = "BtnAKubu_H";
            this.BtnAKubu_H.Size = new System.Drawing.Size(59, 22);
            this.BtnAKubu_H.Text = MessageTranslator.TransMsg(3306);
            this.BtnAKubu_H.ToolTipText = MessageTranslator.TransMsg(30434);
            this.BtnAKubu_H.Visible = false;
            this.BtnAKubu_H.Click += new System.EventHandler(this.AKubuBtn_Click);
            // 
            // BtnAKubu_C
            // 
            this.BtnAKubu_C._WriteSelectedRows = true;
            this.BtnAKubu_C.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_C.CheckOnClick = true;
            this.BtnAKubu_C.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_C.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_C.Image = ((System.Drawing.Image)(resources.GetObject("BtnAKubu_C.Image")));
            this.BtnAKubu_C.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_C.Name = "BtnAKubu_C";
            this.BtnAKubu_C.Size = new System.Drawing.Size(71, 22);
            this.BtnAKubu_C.Text = MessageTranslator.TransMsg(30435);
            this.BtnAKubu_C.ToolTipText = MessageTranslator.TransMsg(30436);
            this.BtnAKubu_C.Visible = false;
            this.BtnAKubu_C.Click += new System.EventHandler(this.AKubuBtn_Click);
            // 
            // BarDaitai
            // 
            this.BarDaitai._AllUpOnClosing = false;
            this.BarDaitai.ClickThrough = false;
            this.BarDaitai.Dock = System.Windows.Forms.DockStyle.None;
            this.BarDaitai.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDaitai});
            this.BarDaitai.Location = new System.Drawing.Point(1010, 9);
            this.BarDaitai.Name = "BarDaitai";
            this.BarDaitai.Size = new System.Drawing.Size(78, 25);
            this.BarDaitai.TabIndex = 10000;
            this.BarDaitai.Text = "BarDaitai";
            // 
            // BtnDaitai
            // 
            this.BtnDaitai._WriteSelectedRows = true;
            this.BtnDaitai.CheckOnClick = true;
            this.BtnDaitai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDaitai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDaitai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDaitai.Image")));
            this.BtnDaitai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDaitai.Name = "BtnDaitai";
            this.BtnDaitai.Size = new System.Drawing.Size(35, 22);
            this.BtnDaitai.Text = MessageTranslator.TransMsg(46483);
            this.BtnDaitai.CheckedChanged += new System.EventHandler(this.BtnDaitai_CheckedChanged);
            // 
            // ActInputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "AInptH";
            this.Text = "AInptH";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarAKubu.ResumeLayout(false);
            this.BarAKubu.PerformLayout();
            this.BarDaitai.ResumeLayout(false);
            this.BarDaitai.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static Type FormType = typeof(ActInputForm);
    }
}
