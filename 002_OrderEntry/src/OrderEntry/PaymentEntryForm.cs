/*
 * Runs a payment-receipt entry screen that records receipts against billing rows and keeps billing
 * and customer totals in step. In New mode the main grid lists billing rows, and each row picked
 * is copied into a fresh receipt row in SubDh. In Modi, Del and MinusJitu modes a second grid,
 * NyukListDh, lists existing receipts, and the row picked is loaded into SubDh. Registering goes
 * through Touroku, which runs NewActCheck or DelActCheck and then NewAct or DelAct. Those update
 * the billing row's PaymentAmount (or NYUKIN) and the customer's OVERTAKE. MeiSubData, OrgMRc and
 * MRc carry the edited, original and reversed receipt between these steps, so the selection
 * handlers must run before registering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
namespace OrderEntry
{
    /// <summary>
    /// Mode-driven entry form. SelectedDMode picks both the grid shown on the left (MainDh or
    /// NyukListDh) and the rules Touroku applies when the register button is pressed.
    /// </summary>
    public class PaymentEntryForm : DataEntryForm
    {
       	/// <summary>
       	/// Form library object; the constructor also assigns it to the inherited Lib.
       	/// </summary>
       	public  OkurListFormLib FrmLib;
        /// <summary>
        /// Sets which shared layout parts the base form builds, before InitializeComponent creates
        /// the controls. UseTreeView is set twice, and the later false is the value that stands.
        /// </summary>
        public PaymentEntryForm() //初期化処理、フォームのLoad前に動く最初の初期化処理
        {
            FrmCnt.UseTreeView = true;
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseNaviPanel = true;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseModeBtn = true;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();

            FrmLib = new OkurListFormLib();
            Lib = FrmLib;
        }

        /// <summary>
        /// Static slot for the form instance; nothing shown here assigns it.
        /// </summary>
        public static PaymentEntryForm Instance;
        public static Type FormType = typeof(PaymentEntryForm);
        /// <summary>
        /// SubDh's database cast to ReceiptAccess, set in Each_Load. It is the receipt row being
        /// edited, and SetNewRecord, NewAct and the MinusJitu steps read and write it.
        /// </summary>
        public ReceiptAccess MeiSubData;
        /// <summary>
        /// Receipt row as it was before editing. Touroku sets it from AllOrg for Modi and Del,
        /// NewAct uses it for the old amount plus charge, and MeisaiSet_forMinusJitu clears it.
        /// </summary>
        private PaymentReceipt OrgMRc;
        /// <summary>
        /// Receipt being reversed in MinusJitu mode. MeisaiSet_forMinusJitu sets it, and
        /// NewActCheck and NewAct read it afterwards, so it must be loaded before registering in
        /// that mode.
        /// </summary>
        private PaymentReceipt MRc;
        /// <summary>
        /// Grid of existing receipts used in Modi, Del and MinusJitu modes. It shares
        /// MainDh.GridPanel with the billing grid, and SetActiveDh switches which one is visible.
        /// </summary>
        private DataHouseControl NyukListDh;
        private IContainer components;
        /// <summary>
        /// Each_Load replaces this instance with the panel control bound to SMONTH. If no such
        /// control exists, the instance created here stays in use.
        /// </summary>
        private EditDbControl SMonth = new EditDbControl();
        /// <summary>
        /// Each_Load replaces this with the control bound to NKUBU and hooks its combo text change
        /// to InputAreaSet.
        /// </summary>
        private EditDbControl NKubu = new EditDbControl();

        #region Form Delegates
        /// <summary>
        /// Rebuilds the base layout for this screen: the sub-detail panel moves into the main pane,
        /// the receipt-list grid is created, and the mode and selection events are wired. New mode
        /// is checked at the end of the mode setup.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
			
            if (this.DesignMode) return;
            #region Visibleを設定
            SubDh.ReadOnlyGrid = false;
            SubDh.NeedTourokuBtn = true;
            //初期表示用
            ClickInvoker.SetFill(SubDh.Grid, MainDh.GridPanel);
            SubDh.Grid.Visible = false;
            #endregion
            //共通初期化
            InptDh = SubDh;
            MeiSubData = (ReceiptAccess)SubDh.Database;
            #region ボタン位置設定
            // All four mode buttons get the same AccessibleName string, so they are handled as one
            // group.
            string TargetBtnSts = "Nyuk_NAUP";
            this.BtnNew000.AccessibleName = TargetBtnSts;
            this.BtnModi000.AccessibleName = TargetBtnSts;
            this.BtnDel000.AccessibleName = TargetBtnSts;
            this.BtnMinusJitu000.AccessibleName = TargetBtnSts;
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
            SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvPut, SubDh.nvAdd, SubDh.nvDel, SubDh.nvCancel });
            #endregion
            //ペイン修正 --"メイン画面"　⇑上下入れ替え
            Control ParentPanel = this.PnlBaseSub.Panel1.Parent;
            // These three SetFill calls swap the sub and main panes. The sub panel takes the main
            // pane's parent, and the main panel takes the sub pane's old parent, which was
            // captured on the line above before it moved.
            ClickInvoker.SetFill(PnlBaseSub.Panel1, this.PnlBaseMain.Panel1.Parent);
            ClickInvoker.SetFill(this.PnlBaseMain.Panel1, ParentPanel);
            ClickInvoker.SetFill(this.PnlBaseMain, this.BasePnlCenter.Panel2);
            TabCntMain.Visible = false;
            PnlBaseMain.Panel1.Controls.Clear();
            // Detail editing happens in the sub panel, which now sits where the main pane was.
            ActivePnl.Panel1 = PnlBaseSub.Panel1;
            BtnNew000.Checked = false;
            BtnModi000.Checked = false;
            BtnDel000.Checked = false;
            BtnTouroku00.Checked = false;
            // Handlers are attached after the buttons are unchecked, and New is then checked as
            // the starting mode.
            BtnNew000.Click += new EventHandler(DModeSentakuBtn_Click);
            BtnModi000.Click += new EventHandler(DModeSentakuBtn_Click);
            BtnDel000.Click += new EventHandler(DModeSentakuBtn_Click);
            BtnNew000.Checked = true;
            #region MouseとKeyUpで新記録位置を動かす
            // Creates NyukListDh through the base helper. Its grid is then fitted into
            // MainDh.GridPanel next to the billing grid.
            SetAllDh(ref NyukListDh, null, 2, null, false, null, null, null, true, true);
            ClickInvoker.SetFill(NyukListDh.Grid, MainDh.GridPanel);
            NyukListDh.Grid.Visible = false;
            SubDh.Grid.Visible = true;
            //右→左に動かす
            MainDh.Grid.Click += new EventHandler(MainDh_lin_Click);
            MainDh.Grid.KeyUp += new KeyEventHandler(MainDh_lin_KeyUp);
            //左→右に動かす
            NyukListDh.Grid.Click += new EventHandler(Mode1011_Dh_lin_Click);
            NyukListDh.Grid.KeyUp += new KeyEventHandler(Mode1011_Dh_lin_KeyUp);
            #endregion
            #region COMBO変更
            // Scans the main panel's edit controls by their bound field and keeps or extends three
            // of them: SMONTH, NKUBU and NNUM.
            foreach (Control C in this.PnlBaseMain.Panel1.Controls)
            {
                if (C is EditDbControl)
                {
                    EditDbControl TEGe = (EditDbControl)C;
                    if ("SMONTH" == TEGe._DataField)
                    {
                        SMonth.Dispose();
                        SMonth = TEGe;
                    }
                    else if ("NKUBU" == TEGe._DataField) //一旦、支払、手形入力欄制御
                    {
                        NKubu.Dispose();
                        NKubu = TEGe;
                        NKubu.EditDbCmb0.TextChanged += new EventHandler(ECNKUBU_TextChanged);
                    }
                    else if ("NNUM" == TEGe._DataField) //伝票番号にNew専用ボタンを表示
                    {
                        // The NNUM field gets a search-style button that shows the new-order
                        // image. Clicking it fires BtnAdd00, which is hidden just below, so the
                        // add action is only reached from this field.
                        TEGe._UseSearchBtn = true;
                        TEGe.EditDbBtn0.Click += new EventHandler(ECNNUM_BtnClick);
                        TEGe.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
                        TEGe._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.NewOrder;
                        SetHint(TEGe.EditDbBtn0, MessageTranslator.TransMsg(32742));
                    }
                }
            }
            #endregion
            BtnAdd00.Visible = false;
            NyukListDh.DelNaviButton(new MacroButton[] { NyukListDh.nvCopy, NyukListDh.nvPut, NyukListDh.nvAdd, NyukListDh.nvDel, NyukListDh.nvCancel });
        }
        /// <summary>
        /// Hides both grids when the form is shown, as long as CaleOpened is set. Neither grid
        /// appears until SetActiveDh runs for a mode.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (DesignMode || !CaleOpened) return;
            NyukListDh.Grid.Visible = false;//初期表示表示OFF。
            SubDh.Grid.Visible = false;
        }
        //▼左→右カーソルを移動させるイベント
        private void Mode1011_Dh_lin_Click(object sender, EventArgs e)
        {
            NyukListDh.Grid.Cell = NyukListDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
            if (NyukListDh.Grid.Cell == null) return;
            GridNyukMeisaiSet();
        }
        /// <summary>
        /// Up and Down keys reload SubDh from the receipt-list row the arrow key moved to.
        /// </summary>
        private void Mode1011_Dh_lin_KeyUp(object sender, KeyEventArgs e)
        {
            if (TextExtensions.In(e.KeyCode, Keys.Up, Keys.Down))
            {
                GridNyukMeisaiSet();
            }
        }
        //▲左→右カーソルを移動させるイベント
        public override String MakeFilter(DataHouseControl Dh)
        {
            if (Dh == MainDh) return base.MakeFilter(Dh);
            string r = base.MakeFilter(Dh);
            string s = "";
            if (Dh == NyukListDh && SelectedDMode == TDMode.MinusJitu)
            {
                s = "(n.AMOUNT>0)";
            }
			return SqlHelper.BetweenAnd(s, r);
        }
        //↓Gridに表示されている対象入金をSubDhに移す
        public void GridNyukMeisaiSet()
        {
            if (TextExtensions.In(SelectedDMode, TDMode.MinusJitu))
            {
                // The list row is copied into SubDh first, because MeisaiSet_forMinusJitu reads
                // SubDh's current row as MRc.
                SqlHelper.CopyDt2Dt(NyukListDh.Database, SubDh.Database);

                OrgMRc = ((ReceiptAccess)NyukListDh.Database).All;
                if (SelectedDMode == TDMode.MinusJitu)
                {
                    MeisaiSet_forMinusJitu();
                    // After MeisaiSet_forMinusJitu builds the new row, the branch number comes
                    // from GetMaxBunNyuk1, and amount and charge are set to the list row's values
                    // negated. For example, a listed amount of 5000 with a charge of 200 becomes
                    // -5000 and -200.
                    MeiSubData.NBranchNumber = SqlHelper.GetMaxBunNyuk1(MeiSubData.NNum);
                    MeiSubData.Amount = -(NyukListDh.Database.Amount);
                    MeiSubData.Charge = -(NyukListDh.Database.Charge);
                }
                SubDh.MeisaiHyouji();
            }

            if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del))//Modi&Delの前提
            {
                SubDh.GetSiboriData(SqlHelper.MakeNnumEStr(NyukListDh.Database.NNum, NyukListDh.Database.NBranchNumber, "n"), "");
            }
        }
        /// <summary>
        /// 各画面のイベントハンドラ情報ﾘｽﾄ
        /// ※ここで設定したメソッドは「FuncName」で定義したメソッドのみ呼出せる
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            base.MakeObjFuncList();
            PermissionChecker.SetObjFunc_withReNameObj(BtnModi000, this.Name, Fields.fcAInpt_Modi, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnDel000, this.Name, Fields.fcAInpt_Modi, false);
        }
        /// <summary>
        /// Picks the grid and pane for the current mode. New works on the billing grid (MainDh).
        /// Modi, Del and MinusJitu work on NyukListDh, with SubDh made read-only and recoloured for
        /// ThisFunc.
        /// </summary>
        public override void SetActiveDh()
        {
            if (SelectedDMode == TDMode.New)
            {
                ActiveDh = MainDh;
                ActivePnl = PnlBaseMain;
                NyukListDh.Grid.Visible = false; //修正&取消用GridNyu非表示
                MainDh.Grid.Visible = true;
            }
            else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
            {
                ActiveDh = NyukListDh;
                ActivePnl = PnlBaseMain;
                MainDh.Grid.Visible = false;
                NyukListDh.Grid.Visible = true; //修正&取消用GridNyu表示
                SubDh.ReadOnlyGrid = true;
                SubDh.SetReadOnlyAndColor(ThisFunc);
            }
        }
        /// <summary>
        /// For any of the four mode buttons, the billing summary fields in SubDh are shown only in
        /// New mode. They are matched on the control name from position 6 onward. The pane is then
        /// re-sorted, and the base switch runs before the read-only rules and the empty-record
        /// reset.
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, EventArgs e)
        {
            if (TextExtensions.In(sender, BtnNew000, BtnModi000, BtnDel000, BtnMinusJitu000))
            {
                foreach (EditDbControl EE in SubDh.Dict.Values)
                {
                    if(TextExtensions.In(TextExtensions.Substr(EE.Name,6),"URIAGEGAKU","TAX","CHOUSEIGAKU","NYUKIN","HIKIATEGAKU","UNPAID"))
                    {
                        EE.Visible = ((sender == BtnNew000) ? true : false);
                    }
                }
                ClickInvoker.SortEditDb(ActivePnl.Panel1);
            }
            base.DModeSentakuBtn_Click(sender, e);
            DModeSentakuBtn_Click2();
            SubDh.GetNoRecord();
        }
        /// <summary>
        /// Applies read-only rules after a mode switch. In MinusJitu everything is locked first,
        /// and then PDATE, AMOUNT and CHARGE are reopened, so only the date and the amounts can be
        /// entered for a reversal.
        /// </summary>
        private void DModeSentakuBtn_Click2()
        {
            if (BtnDel000.Checked)
            {
                this.SubDh.SetReadOnlyAndColor(true);
            }
            else //BtnModi000.Checked
            {
                this.SubDh.SetReadOnlyAndColor(true, SubDh.ReadOnlyGrid, true, SubDh.ReadOnlyMei);
            }
            if (SelectedDMode == TDMode.MinusJitu)
            {
                this.SubDh.SetReadOnlyAndColor(true);
                this.SubDh.SetReadOnlyAndColor("PDATE", false);
                this.SubDh.SetReadOnlyAndColor("AMOUNT", false);
                this.SubDh.SetReadOnlyAndColor("CHARGE", false);
            }
        }
        /// <summary>
        /// Clicking a billing row starts a new receipt from it, but only when the grid has a
        /// current cell.
        /// </summary>
        private void MainDh_lin_Click(object sender, EventArgs e)
        {
            if (TextExtensions.isNull(MainDh.Grid.CurrentCell)) return;
            SetNewRecord(MeiSubData);
        }
        /// <summary>
        /// Arrow-key moves on the billing grid save a pending edit on MainDh first, through
        /// DataKoushin, so it is not lost when the row changes. The detail is then rebuilt for the
        /// new row.
        /// </summary>
        private void MainDh_lin_KeyUp(object sender, KeyEventArgs e)
        {
            if (TextExtensions.In(e.KeyCode, Keys.Up, Keys.Down))
            {
                if (TextExtensions.In(MainDh.State, DataRowState.Modified))
                {
                    MainDh.DataKoushin();
                }
                if (SelectedDMode == TDMode.MinusJitu)
                {
                    MeisaiSet_forMinusJitu();
                }
                else
                {
                    SetNewRecord(MeiSubData);
                }
            }
        }
        /// <summary>
        /// Replaces Data's contents with one new row built from the current billing row. The
        /// existing receipt number is kept, so several billing rows picked in a row share one NNum.
        /// A new number from GetSetLastOrder(16) is used only when none is set yet. The branch is
        /// reset to 0 and the date to today.
        /// </summary>
        public void SetNewRecord(DataRowEditor Data)
        {
            // If the detail data is inactive, GetNoRecord is run first so that Data has a table to
            // clear and add to.
            if (MeiSubData.Active == false)
            {
                SubDh.GetNoRecord();
            }
            string S = Data.NNum;
            Data.Table.Rows.Clear();
            Data.AddRow();
            Data.AddMode = false;
            // NOTE is excluded from the copy, so the billing row's note does not carry into the
            // receipt.
            SqlHelper.CopyDt2Dt(MainData, Data, new List<string> { "NOTE" });
            if (TextExtensions.isNull(S))
            {
                Data.NNum = UiMessages.GetSetLastOrder(16);
            }
            else
            {
                Data.NNum = S;
            }
            Data.NBranchNumber = 0;
            Data.PDate = AppGlobals.Today19S;
            Data.NoteClass = SystemSettings.DefaultNKubu;
            // The SMONTH combo's item list is emptied.
            SMonth.EditDbCmb0.Items.Clear(); //高速化
            MainDh.MeisaiFocus();
            SubDh.MeisaiHyouji();
        }
        /// <summary>
        /// Locks BANK, CHARGE, BILL and BDATE first, then unlocks the pair that matches the NKUBU
        /// code. TRS unlocks BANK and CHARGE, BLL unlocks BILL and BDATE, and null or any other
        /// code leaves all four locked.
        /// </summary>
        public void InputAreaSet(object dNKubu)
        {
            MainDh.SetReadOnlyAndColor("BANK", true);
            MainDh.SetReadOnlyAndColor("CHARGE", true);
            MainDh.SetReadOnlyAndColor("BILL", true);
            MainDh.SetReadOnlyAndColor("BDATE", true);
            if (TextExtensions.isNull(dNKubu)) return;
            if (dNKubu.ToString() == "TRS")
            {
                MainDh.SetReadOnlyAndColor("BANK", false); //振込
                MainDh.SetReadOnlyAndColor("CHARGE", false);
            }
            if (dNKubu.ToString() == "BLL")
            {
                MainDh.SetReadOnlyAndColor("BILL", false); //手形
                MainDh.SetReadOnlyAndColor("BDATE", false);
            }
        }
        private void ECNKUBU_TextChanged(object sender, EventArgs e)
        {
            InputAreaSet(NKubu._Value);
        }
        /// <summary>
        /// Field-level lookups run only when TextReadWrite is false, and the method returns true in
        /// every case. BANK fills GName from the bank table. CUST fills SMonth with the earliest
        /// billing month where URIAGEGAKU+TAX is still above NYUKIN, taking one row ordered by
        /// SMONTH.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, String FName, Object FVal, ref String ErrStr)
        {
            if (AppGlobals.TextReadWrite == false)
            {
                if (FName == "BANK" && TextExtensions.isNotNull(FVal))
                {
                    AllData.GName = SqlHelper.GetStr("select GNAME from " + AppStartup.BankTbl + " where BANK=" + SqlHelper.MojiIns(FVal.ToString()));
                }
                if (FName == "CUST")
                {
                    AllData.SMonth=SqlHelper.GetStr(SqlHelper.SQL.Query.MakeLimitRowCount("Select SMONTH from "+AppStartup.SkyuTbl + " where CUST=" + SqlHelper.MojiIns(AllData.Cust) + " and (URIAGEGAKU+TAX)>NYUKIN order by SMONTH",1));
                }
            }
            return true;
        }
        /// <summary>
        /// Once the form is shown, button and skip flags are reset after every update check.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            if (thisShown)
            {
                SetBtnAndSkipFlg(false);
            }
            SharedState.ErrF.Return();
        }
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        { }
        /// <summary>
        /// Adds on the billing grid go through the form's own add action, while other grids keep
        /// the base behaviour. Dh_Put_Click and Dh_Cancel_Click route the same way.
        /// </summary>
        public override void Dh_Add_Click(object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Add_Click(sender, e);
            }
            else
            {
                On_BtnAdd_Click(sender, e);
            }
        }
        #region On_和
        /// <summary>
        /// Adds a row to MainDh and focuses the field named in the control table. The lookup uses
        /// SECTION set to the active form's name in upper case (JNYUK, from InitializeComponent)
        /// and CKEY set to EDITFOCUS.
        /// </summary>
        public override void On_BtnAdd_Click(object sender, EventArgs e)
        {
            MainDh.On_nvAdd_Click(BtnAdd00, null);
            MainDh.MeisaiHyouji();
            String NewFocusName = SqlHelper.GetStr("select TEXTVAL from " + AlneNix.AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and " + "CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
            MainDh.MeisaiFocus(NewFocusName);
        }
        private void ECNNUM_BtnClick(object sender, EventArgs e)
        {
            ClickInvoker.Click(BtnAdd00);
        }
        public override void Dh_Put_Click(object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Put_Click(sender, e);
                return;
            }
            else
            {
                On_BtnTouroku_Click(sender, e);
            }
        }
        /// <summary>
        /// Register action. An existing error on the active data stops it, and it cancels the edit
        /// only if the dialog is confirmed. New mode builds receipts for every selected billing row
        /// through SetNewAct. Other modes run Touroku once for SubDh against the billing row of
        /// SubData's SkyOrder and SkyEdition, between BeginTrans and EndTrans.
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
            // FromBtn stays true while registration runs and is reset just before Redisplay.
            SubDh.FromBtn = true;
            // When an edit control has focus, its pending value may not have been validated yet,
            // so errors are checked again and Validate runs before registering.
            if (ActiveControlIsTEditDB())
            {
                if (ActiveDh.Database.Err_Have)
                {
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                    {
                        ActiveDh.On_nvCancel_Click(null, null);
                    }
                    return;
                }
                else if (!Validate()) return;
            }
            if (TextExtensions.In(SelectedDMode, TDMode.New))
            {
                SetNewAct(MeiSubData);
            }
            else
            {
                try
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(44260), true);
                    SkyuTable ORActData = new SkyuTable();
                    ORActData.GetSQL("Select * from " + AppStartup.SkyuTbl + " where " + SqlHelper.MakeSkyOrderEStr(SubData.SkyOrder, SubData.SkyEdition), false);
                    Touroku(SelectedDMode, SubDh, ORActData.All);
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(44260));
                }
                catch (Exception E)
                {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(44260), E);
                }
            }
            SubDh.FromBtn = false;
            Redisplay(1);
        }
        /// <summary>
        /// Registers one new receipt per selected billing row. Each row gets its own transaction,
        /// so a row that fails is rolled back and skipped while the loop goes on to the next.
        /// </summary>
        private void SetNewAct(ReceiptAccess NyukSubData)
        {
            SalesBillingRecord sDbdD;
            // A standalone DataHouseControl owned by this form, with fresh ReceiptAccess objects
            // as Database and AddDb. Touroku registers through it instead of SubDh.
            DataHouseControl MakeInsthD = new DataHouseControl();
            MakeInsthD.OwnerFrm = this;

            List<int> ListOrder = MainDh.SelectedList(1);
            SubDh.FromBtn = true;
            Validate();

            ReceiptAccess ResultEditDB = new ReceiptAccess();
            MakeInsthD.Database = ResultEditDB;
            ReceiptAccess ResultEditDB2 = new ReceiptAccess();
            MakeInsthD.AddDb = ResultEditDB2;

            MakeInsthD.SelectStrMain = "*";

            string sio;
            // The confirmation text depends on the selection. One row, or fewer rows than
            // MainData.RecordCount_Old, uses one message, and selecting every row uses the other.
            // The count is appended to the prompt.
            if (ListOrder.Count == 1 || ListOrder.Count < MainData.RecordCount_Old) sio = MessageTranslator.TransMsg(35122);
            else sio = MessageTranslator.TransMsg(15545);
            if (!UiMessages.MsgDlg(sio + MessageTranslator.TransMsg(44261) + "\r\n" + MessageTranslator.TransMsg(30633) + ListOrder.Count.ToString())) { return; }

            foreach (int Crnt in ListOrder)
            {
                try
                {
                    // Moving CurrentIndex first makes SetNewRecord copy from this billing row.
                    MainData.CurrentIndex = Crnt;
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(44262), true);
                    sDbdD = ((SkyuTable)MainData).All;
                    // With a single selection, the receipt already in SubData is kept unless the
                    // selected billing row has a different SkyOrder. With several rows, each
                    // receipt is rebuilt, and since SetNewRecord keeps the existing NNum, all of
                    // them share the first receipt number.
                    if (ListOrder.Count == 1)
                    {
                        if (MainData.SkyOrder != SubData.SkyOrder)
                        {
                            SetNewRecord(MeiSubData);
                        }
                        SqlHelper.CopyDt2Dt(SubData, MakeInsthD.Database);
                    }
                    else
                    {
                        SetNewRecord(MeiSubData);
                        SqlHelper.CopyDt2Dt(SubData, MakeInsthD.Database);
                    }
                    // Skips the row if its billing record no longer exists in the billing table by
                    // SkyOrder and SkyEda. A message is shown only when TextReadWrite is false.
                    if (0 >= SqlHelper.GetInt("Select count(SKYORDER) from " + AppStartup.SkyuTbl + " where " + SqlHelper.MakeSkyOrderEStr(sDbdD.SkyOrder, sDbdD.SkyEda)))
                    {
                        UiMessages.MsgSW(AppGlobals.TextReadWrite == false, MessageTranslator.TransMsg(44263) + "\r\n" + MessageTranslator.TransMsg(44428) + "=" + sDbdD.SkyOrder + "," + MessageTranslator.TransMsg(2278) + "=" + sDbdD.SkyEda.ToString());
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(44262));
                        continue;
                    }
                    else if (TextExtensions.isNull(MakeInsthD.Database.SkyOrder))
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(44262));
                        continue;
                    }
                    Touroku(TDMode.New, MakeInsthD, sDbdD);
                    // When SubDh has a user filter, the new receipt must still pass Tourokucheck
                    // against it. Otherwise its transaction is rolled back.
                    if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr))
                    {
                        Boolean sTourokuChk = true;
                        ClickInvoker.Tourokucheck(SubDh, SelectedDMode, MakeInsthD.Database, ref sTourokuChk);
                        if (!sTourokuChk)
                        {
                            SqlHelper.RBTrans(MessageTranslator.TransMsg(44288));
                            continue;
                        }
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(44262));
                }
                catch (Exception EI)
                {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(44262), EI);
                }
            }
        }
        #endregion
        /// <summary>
        /// Pre-registration checks, which report through Err.Exit. The first check applies only
        /// when both prior-month flags are set. It rejects a PDate before TogetuStartDate, and in
        /// Modi mode it also rejects the original date being earlier.
        /// </summary>
        public bool NewActCheck(DataRowEditor NewData, SalesBillingRecord _SkyuRc, TDMode DMode, ReceiptAccess OrgData = null)
        {
            if (SystemSettings.NoInputLastMonthPay && SystemSettings.NoInputLastMonthJitu
                && (((DMode == TDMode.New || DMode == TDMode.MinusJitu) && string.Compare(NewData.PDate, SystemSettings.TogetuStartDate) < 0)
                || ((DMode == TDMode.Modi) && (string.Compare(OrgData.PDate, SystemSettings.TogetuStartDate) < 0 || string.Compare(NewData.PDate, SystemSettings.TogetuStartDate) < 0))
                ))
            {
                string TempStr = NewData.PDate;
                // In Modi mode, when the new date is after the start date, the earlier original
                // date is the one reported, since it is what failed the check.
                if (DMode == TDMode.Modi)
                {
                    if (string.Compare(NewData.PDate, SystemSettings.TogetuStartDate) > 0)
                    {
                        TempStr = OrgData.PDate;
                    }
                }
                AppStartup.Err.Exit(AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + MessageTranslator.TransMsg(46163) + NewData.NNum + "  "
                    + MessageTranslator.TransMsg(46164) + NewData.NBranchNumber.ToString() + "  "
                    + MessageTranslator.TransMsg(46165) + TempStr);
            }

            // Modi must not leave the receipt number's total negative. DifTotal is the original
            // amount plus charge minus the new amount plus charge. For example, with a stored
            // total of 500 for the NNUM, original 300 and new 100, DifTotal is 200 and 500 - 200 =
            // 300, which passes.
            if (DMode == TDMode.Modi)
            {
                Decimal DifTotal = new decimal();
                DifTotal = OrgData.Amount + OrgData.Charge - (SubDh.Database.Amount + SubDh.Database.Charge);
                UiMessages.Large(_SkyuRc.NyuKin - (_SkyuRc.UriageGaku + _SkyuRc.Tax + _SkyuRc.ChouseiGaku), Decimal.Zero);
                if (SqlHelper.GetDcm("select SUM(AMOUNT)+SUM(CHARGE) from " + AppStartup.NyukTbl + " where NNUM=" + SqlHelper.MojiIns(NewData.NNum)) - DifTotal < Decimal.Zero)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(45804)); //NyukinCheck
                }
            }
            // MinusJitu uses MRc, set by MeisaiSet_forMinusJitu. The reversed receipt must not be
            // negative, and the reversal plus the original must not fall below zero. For example,
            // original 300 with reversal -300 gives 0, which passes. The billing NyuKin plus the
            // reversal must also stay at or above zero.
            if (DMode == TDMode.MinusJitu)
            {
                if (MRc.Amount + MRc.Charge < Decimal.Zero)
                { AppStartup.Err.Exit(MessageTranslator.TransMsg(45805)); }
                if (NewData.Amount + NewData.Charge + (MRc.Amount + MRc.Charge) < Decimal.Zero) { AppStartup.Err.Exit(MessageTranslator.TransMsg(45806)); }
                if (_SkyuRc.NyuKin + (NewData.Amount + NewData.Charge) < Decimal.Zero) { AppStartup.Err.Exit(MessageTranslator.TransMsg(45807) + "\r\n" + MessageTranslator.TransMsg(42655) + "\r\n\r\n" + MessageTranslator.TransMsg(44285) + UiMessages.ConvS(-(UiMessages.Small(MRc.Amount + MRc.Charge, _SkyuRc.NyuKin)))); }
            }
            SharedState.ErrF.Return();
            return true;
        }
        /// <summary>
        /// 入出金New前提Touroku(可読性UP)
        /// </summary>
        /// <param name="_SubDh">_subdh</param>
        public void Touroku(TDMode DMode, DataHouseControl _SubDh, SalesBillingRecord _SkyuRc)
        {
            Validate();
            _SubDh.Database.ChkRequiredFldAndDateFormat(true, _SubDh.RequiredList);
            // Inactive data, or data without a SkyOrder, is pooled as an error and nothing is
            // written.
            if (!_SubDh.Database.Active || TextExtensions.isNull(_SubDh.Database.SkyOrder))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(1659));
                return;
            }
            if (TextExtensions.In(DMode, TDMode.Del, TDMode.Modi) && AppGlobals.TextReadWrite == false)
            {
                OrgMRc = ((ReceiptAccess)_SubDh.Database).AllOrg;
            }

            bool l_RecalcUriageGaku = false;
            if (DMode == TDMode.Del)
            {
                if (DelActCheck(_SubDh.Database))
                {
                    l_RecalcUriageGaku = DelAct(_SubDh.Database, TDMode.Del);
                }
                else l_RecalcUriageGaku = false;
                if (l_RecalcUriageGaku)
                {
                    _SubDh.DeleteRecord();
                }
            }
            else
            {
                if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
                {
                    if (NewActCheck(_SubDh.Database, _SkyuRc, DMode))
                    {
                        NewAct(_SubDh, _SkyuRc, DMode);
                    }
                }
                else if (DMode == TDMode.Modi)
                {
                    // The stored row is read by NNUM and NEDA so that NewActCheck compares against
                    // the saved values, not the edited ones.
                    ReceiptAccess DbNyuOrg = new ReceiptAccess();
                    DbNyuOrg.GetSQL("Select * from " + AppStartup.NyukTbl + " where NNUM=" + SqlHelper.MojiIns(_SubDh.Database.NNum) + " and NEDA=" + _SubDh.Database.NBranchNumber.ToString(), false);
                    if (NewActCheck(_SubDh.Database, _SkyuRc, DMode, DbNyuOrg))
                    {
                        // A Keiri value of 1 is changed to 2 when the receipt is modified.
                        if (_SubDh.Database.Keiri == 1)
                        {
                            _SubDh.Database.Keiri = 2;
                        }
                        NewAct(_SubDh, _SkyuRc, DMode);
                    }
                }
                // After a Modi or MinusJitu write, the row must still match SubDh's user filter.
                // If not, Err.Exit reports it.
                if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.In(DMode, TDMode.MinusJitu, TDMode.Modi))
                {
                    Boolean sTourokuChk = true;
                    ClickInvoker.Tourokucheck(SubDh, SelectedDMode, SubDh.Database, ref sTourokuChk);
                    if (!sTourokuChk)
                    {
                        //弾く場合、検索条件の見直しをして頂けるように案内。
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(46611));
                    }
                }
            }
            _SkyuRc.Clear(); //メモリ解放
            SubDh.GetNoRecord();
            SharedState.ErrF.Return();
        }
        /// <summary>
        /// Turns SubDh's current receipt into a reversing draft. MRc keeps the original, and the
        /// stored rows for that NNum are copied into a newly added SubDh row. Amount and charge are
        /// negated, the date is set to today and Keiri to 0.
        /// </summary>
        public void MeisaiSet_forMinusJitu()
        {
            MRc = ((ReceiptAccess)SubDh.Database).All;
            ReceiptAccess OriginalDataBaseYuAndMRc = new ReceiptAccess();
            OriginalDataBaseYuAndMRc.GetSQL("select * from " + AppStartup.NyukTbl + " where " + SqlHelper.MakeNnumEBStr(MRc.NNum), false);
            SubDh.GetNoRecord();
            SubDh.On_nvAdd_Click(null, null);
            SqlHelper.CopyDt2Dt(OriginalDataBaseYuAndMRc, MeiSubData);
            MeiSubData.Amount = -(MeiSubData.Amount);
            MeiSubData.Charge = -(MeiSubData.Charge);
            MeiSubData.PDate = AppGlobals.Today19S;
            MeiSubData.Keiri = 0;
            // OrgMRc is cleared here, so a MinusJitu registration does not carry an original row
            // from an earlier Modi or Del.
            OrgMRc.Clear();
            // The detail is redisplayed only when TextReadWrite is false.
            if (AppGlobals.TextReadWrite == false) SubDh.MeisaiHyouji();
        }
        /// <summary>
        /// Reverses a receipt's effect on the billing row and the customer's OVERTAKE. BeforeSum is
        /// the stored amount plus charge, and billed means UriageGaku+Tax+ChouseiGaku-HikiateGaku.
        /// The billing NYUKIN is then written as PaymentAmount - BeforeSum.
        /// </summary>
        public bool DelAct(DataRowEditor Data, TDMode DMode)
        {
            SkyuTable ORActData = new SkyuTable();
            DataRowEditor ORNyukData = new DataRowEditor();
            ORActData.GetSQL("select * from " + AppStartup.SkyuTbl + " where " + SqlHelper.MakeSkyOrderEStr(SubData.SkyOrder, SubData.SkyEdition), false);
            ORNyukData.GetSQL("select * from " + AppStartup.NyukTbl + " where NNUM=" + SqlHelper.MojiIns(Data.NNum) + " and NEDA=" + Data.NBranchNumber.ToString(), false);
            Decimal BeforeSum = ORNyukData.Amount + ORNyukData.Charge;
            // Overpaid case, where PaymentAmount is above billed. Example: PaymentAmount 1000,
            // billed 770, BeforeSum 300. Since 770 > 1000-300, TORI = 1000-770 = 230. With
            // BeforeSum 100, 770 is not above 900, so TORI = 100. OVERTAKE is lowered by TORI.
            if (DMode == TDMode.Del && ORActData.PaymentAmount - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku) > Decimal.Zero)
            {
                Decimal TORI = new decimal();
                TORI = Decimal.Zero;
                if (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku > ORActData.PaymentAmount - BeforeSum)
                {
                    TORI = ORActData.PaymentAmount - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku);
                }
                else
                {
                    TORI = BeforeSum;
                }
                // When the customer's OVERTAKE is below TORI, the user must confirm. Declining
                // returns false, and nothing is written.
                if (SqlHelper.GetDcm("select OVERTAKE from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust)) < TORI)
                {
                    if (!UiMessages.MsgDlgNo(MessageTranslator.TransMsg(46612))) { return false; }
                }
                SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=(select OVERTAKE from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust) + ")-(" + TORI.ToString() + ") " + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust));
            }
            else if (DMode == TDMode.Del && BeforeSum < Decimal.Zero && ORActData.PaymentAmount - BeforeSum - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku) > Decimal.Zero)
            {
                Decimal TORI = ORActData.PaymentAmount - BeforeSum - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku);
                SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=(select OVERTAKE from " + AppStartup.CustTbl + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust) + ")+(" + TORI.ToString() + ") " + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust));
            }
            //skyu.Nyukinが-でも0でも実行
            SqlHelper.ExeSQL("update " + AppStartup.SkyuTbl + " set NYUKIN=" + (ORActData.PaymentAmount - BeforeSum).ToString() + SqlHelper.SetInputDate() + " where " + SqlHelper.MakeSkyOrderEStr(SubData.SkyOrder, SubData.SkyEdition));
            return true;
        }
        /// <summary>
        /// Checks whether a receipt may be deleted. It runs the same prior-month date check as
        /// NewActCheck, then reads the stored receipt and its billing row. If the billing
        /// PaymentAmount is below this receipt's amount plus charge, the user must confirm, and
        /// declining returns false.
        /// </summary>
        public bool DelActCheck(DataRowEditor Data)
        {
            if (SystemSettings.NoInputLastMonthPay && SystemSettings.NoInputLastMonthJitu && string.Compare(Data.PDate, SystemSettings.TogetuStartDate) < 0)
            {
                AppStartup.Err.Exit(AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + MessageTranslator.TransMsg(46163) + Data.NNum + "  "
                    + MessageTranslator.TransMsg(46164) + Data.NBranchNumber.ToString() + "  "
                    + MessageTranslator.TransMsg(46165) + Data.PDate);
            }

            SkyuTable ORActData = new SkyuTable();
            DataRowEditor ORNyukData = new DataRowEditor();
            ORNyukData.GetSQL("select * from " + AppStartup.NyukTbl + " where NNUM=" + SqlHelper.MojiIns(Data.NNum) + " and NEDA=" + Data.NBranchNumber.ToString(), false);
            ORActData.GetSQL("select * from " + AppStartup.SkyuTbl + " where " + SqlHelper.MakeSkyOrderEStr(ORNyukData.SkyOrder, ORNyukData.SkyEdition), false);
            if (ORActData.PaymentAmount < (ORNyukData.Amount + ORNyukData.Charge))
            {
                if (!UiMessages.MsgDlgNo(MessageTranslator.TransMsg(45809))) { return false; }
            }
            return true;
        }
        /// <summary>
        /// Applies a new, modified or reversing receipt to its billing row and customer. Excess
        /// means PaymentAmount minus billed. OVERTAKE changes by Tori, and PaymentAmount is then
        /// updated and posted. Nothing is written if the billing row is not found.
        /// </summary>
        public bool NewAct(DataHouseControl subdh, SalesBillingRecord SkyuRc, TDMode DMode)
        {
            SkyuTable ORActData = new SkyuTable();
            Decimal Tori = new decimal();
            Tori = Decimal.Zero;
            if (ORActData.GetSQL("Select * from " + AppStartup.SkyuTbl + " where " + SqlHelper.MakeSkyOrderEStr(subdh.Database.SkyOrder, subdh.Database.SkyEdition), false))
            {
                if (DMode == TDMode.New)
                {
                    // In New mode Tori takes the receipt's amount plus charge from SubDh.Database,
                    // combined with UiMessages.Small of the current excess and zero. OVERTAKE is
                    // raised only when Tori is above zero.
                    Tori = SubDh.Database.Amount + SubDh.Database.Charge + UiMessages.Small(ORActData.PaymentAmount - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku), Decimal.Zero);
                    if (Tori > Decimal.Zero)
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=OVERTAKE+" + Tori.ToString() + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust));
                    }
                    // An empty staff field is filled with the login name. A name longer than
                    // Network.NameLen is cut to that length and logged.
                    if (TextExtensions.isNull(subdh.Database.Hito))
                    {
                        if (AlneNix.AppStartup.Network.NameLen < AlneNix.AppGlobals.MyUserName.Length)
                        {
                            subdh.Database.Hito = TextExtensions.Substr(AlneNix.AppGlobals.MyUserName, 0, AlneNix.AppStartup.Network.NameLen);
                            AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(45851) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(45852) + "\r\n" + "｢" + AlneNix.MessageTranslator.TransMsg(3923) + "｣=" + AlneNix.AppGlobals.MyUserName
                                + " (" + UiMessages.ConvS(AlneNix.AppGlobals.MyUserName.Length) + AlneNix.MessageTranslator.TransMsg(40245) + ")\r\n" +
                                "[" + AlneNix.MessageTranslator.TransMsg(27939) + "]=" + UiMessages.ConvS(SystemSettings.NameLen) + AlneNix.MessageTranslator.TransMsg(40245), true);
                        }
                        else
                        {
                            subdh.Database.Hito = AlneNix.AppGlobals.MyUserName;
                        }
                    }
                }
                else if (TextExtensions.In(DMode, TDMode.Modi) && MeiSubData.Amount + MeiSubData.Charge != OrgMRc.Amount + OrgMRc.Charge)
                {
                    Decimal NewtTargetKakusyu = ORActData.PaymentAmount - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku);
                    if (NewtTargetKakusyu > Decimal.Zero)
                    {
                        Tori = MeiSubData.Amount + MeiSubData.Charge - (OrgMRc.Amount + OrgMRc.Charge);
                        if (NewtTargetKakusyu + Tori < Decimal.Zero) Tori = -NewtTargetKakusyu;
                    }
                    else
                    {
                        Tori = UiMessages.Large(NewtTargetKakusyu + (MeiSubData.Amount + MeiSubData.Charge) - (OrgMRc.Amount + OrgMRc.Charge), 0);
                    }
                    SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE=OVERTAKE +" + Tori.ToString() + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust));
                }
                else if (DMode == TDMode.MinusJitu)
                {
                    // A reversal lowers OVERTAKE only when there is an excess. Example: excess 200
                    // with reversal -150 gives Tori -150, and with reversal -300 gives Tori -200.
                    decimal TargetKakusyu = ORActData.PaymentAmount - (ORActData.UriageGaku + ORActData.Tax + ORActData.ChouseiGaku - ORActData.HikiateGaku);
                    if (TargetKakusyu > Decimal.Zero)
                    {
                        if (TargetKakusyu >= -(MeiSubData.Amount + MeiSubData.Charge))
                        {
                            Tori = MeiSubData.Amount + MeiSubData.Charge;   //減らす
                        }
                        else
                        {
                            Tori = -TargetKakusyu;    //減らす
                        }
                        SqlHelper.ExeSQL("update " + AppStartup.CustTbl + " set OVERTAKE = OVERTAKE +" + Tori.ToString() + SqlHelper.SetInputDate() + " where CUST=" + SqlHelper.MojiIns(ORActData.Cust));
                    }
                    // The reversed receipt's number and branch are appended to the billing SysNote
                    // and stored as the new row's SysNote.
                    MeiSubData.SysNote = UiMessages.BetweenAddStr("\r\n", SkyuRc.SysNote, MessageTranslator.TransMsg(46570) + MRc.NNum + " " + MessageTranslator.TransMsg(46164) + UiMessages.ConvS((MRc.NEda))); //情報集約フィールド
                }
                // Modi swaps the old total for the new one, for example 1000 - 500 + 100 = 600.
                // New and MinusJitu add the new total, which is negative for a reversal.
                if (TextExtensions.In(DMode, TDMode.Del, TDMode.Modi))
                {
                    ORActData.PaymentAmount = ORActData.PaymentAmount - (OrgMRc.Amount + OrgMRc.Charge) + (MeiSubData.Amount + MeiSubData.Charge);
                }
                else
                {
                    ORActData.PaymentAmount = ORActData.PaymentAmount + MeiSubData.Amount + MeiSubData.Charge;
                }
                ORActData.Post();
            }
            ORActData.Free();
            AppStartup.Log.Write(2, MessageTranslator.TransMsg(45074) + subdh.Database.SkyOrder + MessageTranslator.TransMsg(16) + subdh.Database.SkyEdition.ToString(), true);
            subdh.DataKoushin();
            SharedState.ErrF.Return();
            return true;
        }
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);
        }
        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            if (GetDh(sender) != MainDh)
            {
                base.Dh_Cancel_Click(sender, e);
                return;
            }
            else
            {
                On_BtnCancel_Click(sender, e);
            }
        }
        /// <summary>
        /// Cancels the active grid's edit and resets button flags and the master check state.
        /// </summary>
        public override void On_BtnCancel_Click(object sender, EventArgs e)
        {
            ActiveDh.On_nvCancel_Click(sender, e);
            SetBtnAndSkipFlg(false);
            MasterChecker.Clear();
        }
        /// <summary>
        /// Sum of UriageGaku and Tax for the given row.
        /// </summary>
        public decimal GetUriageGaku(RActTable RActData)
        {
            return RActData.UriageGaku + RActData.Tax;
        }
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
        }
        /// <summary>
        /// While a grid is being edited, the KeyPost key fires the register button instead of the
        /// base key handling.
        /// </summary>
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost))//Gridを編集中の登録キーの動作を変更
            {
                ClickInvoker.ClickV(BtnTouroku00, ref e);
                return;
            }
            base.TX00_KeyDown(sender, e);
        }
        #endregion
        /// <summary>
        /// Disposes designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup. The Name set here (JNyuk) is the section key On_BtnAdd_Click uses in
        /// upper case, and it is passed to PermissionChecker.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // PaymentEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "JNyuk";
            this.Text = "JNyuk";
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
