/*
 * Drives a data-entry screen for stock movement rows, built on DataEntryForm and MainDh. New, Modi
 * and Del toggle buttons pick the mode. TBtnNewClick and MECOrderEnter start a row and
 * GQFNewRecord fills its defaults. Entering an item code in MECodeExit loads its settings and the
 * locations that go into the MOTO and HOKAN combo boxes, whose lists are kept exclusive of each
 * other through originText. BitBtnTourokuClick_New checks the row against the snapshot in
 * stockTransfer.OrgRc and saves it inside a transaction. The save either queues a copy in
 * AllActData for remote processing or calls stockTransfer.MentPAct_ASoko. Each_Load must run
 * first, because it creates stockTransfer and wires every handler.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 在庫出庫
    /// </summary>
    public partial class OrderEntryForm : DataEntryForm
    {
        /// <summary>
        /// Static handle that TBtnNewClick and BitBtnCancelClick use to focus PnlBaseMain. Nothing
        /// in this class assigns it, so it must be set before those handlers run.
        /// </summary>
        public static OrderEntryForm Instance;
        public static Type FormType = typeof(OrderEntryForm);
        /// <summary>
        /// Created in the constructor and also stored in base.Lib, so both names refer to the same
        /// ServiceHost.
        /// </summary>
        public ServiceHost FrmLib;
        /// <summary>
        /// Read only in the remote save path. There it replaces SystemSettings.LastNumOrderIdou
        /// when it is the larger value.
        /// </summary>
        private int lastOrderNumber;
        /// <summary>
        /// Set true when the register transaction starts. Cleared after a successful save, after a
        /// remote duplicate is found, and in the exception handler.
        /// </summary>
        public bool TourokuBtnClick;
        /// <summary>
        /// Reset to false at the start of each register and set true only after the remote activity
        /// row has been posted.
        /// </summary>
        public bool DoTouroku;
        /// <summary>
        /// Cleared after every successful save in BitBtnTourokuClick_New.
        /// </summary>
        public TPActRc SupplementRc;
        public int LineCount;
        /// <summary>
        /// Created in Each_Load only when UseRemoteAct is on. NowRemoteActMode also requires
        /// UseRemoteAct, so the remote save path finds it non-null.
        /// </summary>
        public ActivityTable AllActData;
        public int OrgStatus;
        /// <summary>
        /// Location text the MOTO combo held before its latest change. MTanaNoItemChange puts it
        /// back into the HOKAN list, and it is reset to empty whenever both lists are refilled.
        /// </summary>
        private string originText = "";
        /// <summary>
        /// Starts as a placeholder that SetTEditDBValidatedEvent disposes and replaces with the
        /// real MOTO control in the detail panel.
        /// </summary>
        private EditDbControl motoEdit = new EditDbControl();
        private EditDbControl hokanEdit = new EditDbControl();
        /// <summary>
        /// Text box of the HOKAN control, which is hidden so that its combo box is shown in its
        /// place.
        /// </summary>
        private TextBox hokanTextBox;
        /// <summary>
        /// Placeholder replaced by the IPORDER control. TouroukuBtnClick and MECodeExit trigger its
        /// search button from code.
        /// </summary>
        private EditDbControl iPOrderEdit = new EditDbControl();
        /// <summary>
        /// Built in Each_Load. Row enter, register, cancel and mode switching all dereference it,
        /// so none of them may run before load.
        /// </summary>
        private StockTransferProcessor stockTransfer;
        /// <summary>
        /// Raised by MECodeExit when the item needs an IPORDER lookup that cannot run right away.
        /// The next focus on any bound field runs the search once and clears it.
        /// </summary>
        private bool needIPOrderSearch;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OrderEntryForm()
        {
            // Of these layout switches, only the main detail, tree view, action and mode buttons
            // and the daily-report menu are turned on. Left and right panels, sub areas, the tab
            // container and the bar name are off.
            FrmCnt.UseMainMei = true; // 明細を表示するしない
            FrmCnt.UseSubDh = false; // 下部スポットを使用する使用しない
            FrmCnt.UseTabCnt = false; // 上部親子２重明細を表示するしない
            FrmCnt.UseLeftPanel = false; // 左サイドパネルを表示するしない
            FrmCnt.UseSubMei = false; // 下部スポットを使用する使用しない
            FrmCnt.UseRightPanel = false; // 下部スポットを使用する使用しない
            FrmCnt.UseTreeView = true; // ツリービューを表示するしない
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseModeBtn = true;
            FrmCnt.UseNippouMenu = true;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();
            // The same ServiceHost instance becomes the base class library, so calls made through
            // either name share its state.
            FrmLib = new ServiceHost();
            base.Lib = FrmLib;
        }

        /// <summary>
        /// ロード時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // When the setting asks for it, the main list starts with its "all" button checked.
            if (SystemSettings.DownBtnAll)
                MainDh.BtnAll.Checked = true;

            // Wires focus, validation and combo handlers on the controls placed directly on the
            // first panel of PnlBaseMain.
            SetTEditDBValidatedEvent(PnlBaseMain.Panel1);

            // Needs SystemSettings and UserAccess, which are available at load time. Every later
            // handler that touches stockTransfer depends on this assignment.
            stockTransfer = new StockTransferProcessor(SystemSettings, UserAccess);
            // All three mode buttons get the same accessible name.
            string accessName = "SNTK_NAUP";
            BtnNew000.AccessibleName = accessName;
            BtnModi000.AccessibleName = accessName;
            BtnDel000.AccessibleName = accessName;
            BtnAdd00.ToolTipText = MessageTranslator.TransMsg(36425);
            // MainDh does not commit by itself. BitBtnTourokuClick_New opens and closes its own
            // transaction around the save.
            MainDh.CommitOnDoSQL = false;
            MainDh.NeedTourokuBtn = true;
            // The grid's copy, put, add, delete and cancel navigation buttons are removed. Adding
            // a row is driven by MECOrderEnter and TBtnNewClick through On_nvAdd_Click, and
            // cancelling by BtnCancel00.
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel ,MainDh.nvCancel  });

            // Scans only the direct children of the detail panel. The field name is upper-cased,
            // so any casing of PORDER gets the Enter handler, while SetTEditDBValidatedEvent
            // compares names exactly.
            foreach (Control ctrl in MainDh.MeisaiPanel.Controls)
            {
                if (ctrl is EditDbControl)
                {
                    EditDbControl editDb = (EditDbControl)ctrl;
                    if (editDb._DataField.ToUpper() == "PORDER")
                    {
                        editDb.Enter += new EventHandler(MECOrderEnter);
                    }
                }
            }

            // The three mode buttons share one handler. TBtnNewClick reads their Checked states to
            // tell which mode was chosen.
            BtnNew000.Click += new EventHandler(TBtnNewClick);
            BtnModi000.Click += new EventHandler(TBtnNewClick);
            BtnDel000.Click += new EventHandler(TBtnNewClick);
            BtnModi000.ToolTipText = MessageTranslator.TransMsg(30385);
            BtnDel000.ToolTipText = MessageTranslator.TransMsg(30387);
            // F12 and the cancel key in TX00_KeyDown reach these same handlers through
            // ClickInvoker.
            BtnTouroku00.Click += new EventHandler(BitBtnTourokuClick_New);
            BtnCancel00.Click += new EventHandler(BitBtnCancelClick);
            // Only remote mode needs the activity table, because the local path saves through
            // stockTransfer instead.
            if (SystemSettings.UseRemoteAct)
                AllActData = new ActivityTable();
            //AfterScroll時でないとMainDataの更新ができていないため
            //イベントを登録
            MainDh.Grid.RowEnter += new DataGridViewCellEventHandler(On_MainDh_Grid_RowEnter);
        }

        /// <summary>
        /// 行移動時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void On_MainDh_Grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            //AfterScroll時でないとMainDataの更新ができていないため
            if (SelectedDMode == TDMode.Modi && TextExtensions.In(MainData.DbState, DataRowState.Modified))
            {
                // The list is redisplayed on a row change only in modify mode, and only when the
                // current MainData row has pending modifications.
                Redisplay(0);
            }
        }

        /// <summary>
        /// 検索フィルタを作成する
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            //新規、修正、削除の場合のみに該当するレコードを見る
            string filter = "";
            // With no mode button checked, the condition 1=2 matches no row, so the list stays
            // empty until a mode is chosen. Otherwise no condition is added. The result is
            // combined with the base filter through SqlHelper.BetweenAnd.
            if (!BtnNew000.Checked && !BtnModi000.Checked && !BtnDel000.Checked)
            {
                filter = "1=2";
            }
            else
            {
                filter = "";
            }
            return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
        }

        /// <summary>
        /// 各モード時の画面のコントロール制御を行う
        /// </summary>
        protected override void MakeObjFuncList()
        {
            // Runs the base setup first. The modify, delete and MinusJitu buttons are then all
            // tied to the fcAInpt_Modi permission.
            base.MakeObjFuncList();
            PermissionChecker.SetObjFunc_withReNameObj(BtnModi000, Name, Fields.fcAInpt_Modi, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnDel000, Name, Fields.fcAInpt_Modi, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnMinusJitu000, Name, Fields.fcAInpt_Modi, false); 
        }

        /// <summary>
        /// mentsuitemの設定
        /// </summary>
        public void SetTEditDBValidatedEvent(Control Pnl)
        {
            // Looks only at the direct children of Pnl, and skips controls whose _DataField is
            // empty. Every bound control gets TouroukuBtnClick on both its edit and its combo, so
            // a pending IPORDER search runs on the next focus anywhere.
            foreach (Control ctrl in Pnl.Controls)
            {
                if (ctrl is EditDbControl)
                {
                    EditDbControl editDb = (EditDbControl)ctrl;
                    if (!TextExtensions.isNull(editDb._DataField))
                    {
                        editDb.EditDbEdt0.GotFocus += new EventHandler(TouroukuBtnClick);
                        editDb.EditDbCmb0.GotFocus += new EventHandler(TouroukuBtnClick);
                        //
                        if (editDb._DataField == "CODE")
                        {
                            // Item code validation drives MECodeExit, which loads the item's
                            // settings and refills the location lists.
                            editDb.Validated += new EventHandler(MECodeExit);
                        }
                        else if (editDb._DataField == "MOTO")
                        {
                            // MOTO is entered through its combo box. Text changes keep the HOKAN
                            // list exclusive, validation reloads the price, and items are
                            // owner-drawn with the current item code.
                            editDb.EditDbEdt0.Visible = false;
                            editDb.EditDbCmb0.Visible = true;
                            // The placeholder created with the field is disposed before the
                            // reference moves to the real control.
                            motoEdit.Dispose();
                            motoEdit = editDb;
                            motoEdit.EditDbCmb0.TextChanged += new EventHandler(EditDbCmb0_TextChanged);
                            editDb.Validated += new EventHandler(MCMotoExit);
                            motoEdit.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
                            motoEdit.EditDbCmb0.DrawItem += new DrawItemEventHandler(cmbBx_Hokan_DrawItem);
                            motoEdit._UseSearchBtn = true;
                        }
                        else if (editDb._DataField == "HOKAN")
                        {
                            // HOKAN gets the same combo and drawing setup as MOTO but no
                            // TextChanged handler. Its list is changed only by MOTO edits and by
                            // refills.
                            editDb.EditDbEdt0.Visible = false;
                            editDb.EditDbCmb0.Visible = true;
                            hokanTextBox = editDb.EditDbEdt0;
                            hokanEdit.Dispose();
                            hokanEdit = editDb;
                            hokanEdit.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
                            hokanEdit.EditDbCmb0.DrawItem += new DrawItemEventHandler(cmbBx_Hokan_DrawItem);
                            hokanEdit._UseSearchBtn = true;
                        }
                        else if (editDb._DataField == "IPORDER")
                        {
                            // Keeps the IPORDER control so that its search button can be clicked
                            // from code.
                            iPOrderEdit.Dispose();
                            iPOrderEdit = editDb;
                            iPOrderEdit.EditDbBtn0 = editDb.EditDbBtn0;
                        }
                    }
                }
            }
        }
   
        /// <summary>
        /// Runs the deferred IPORDER search at most once. The flag is cleared whether or not a
        /// search was pending.
        /// </summary>
        void TouroukuBtnClick(object sender, EventArgs e)
        {
            if (needIPOrderSearch)
                iPOrderEdit.On_btn0_Click(sender, e);
            needIPOrderSearch = false;
        }
        private void cmbBx_Hokan_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Both location combos draw their items through ClickInvoker, which is passed the
            // current MainData item code.
            ClickInvoker.cmbBx_Hokan_DrawItem(sender, e, MainData.Code);
        }

        public override void DModeSentakuBtn_Click(object sender, System.EventArgs e)
        {
            base.DModeSentakuBtn_Click(sender, e);
            // The detail add button is usable only in New mode. On_BtnAdd_Click disables it again
            // after use.
            BtnAdd00.Enabled = SelectedDMode == TDMode.New;
        }

        /// <summary>
        /// 新規モードで明細を増やすと明細コントロールを表示する
        /// </summary>
        public override void On_BtnAdd_Click(object sender, EventArgs e)
        {
            //明細入力は新規モードって事にしておく。
            if (SelectedDMode == TDMode.New)
                ClickInvoker.Click(BtnNew000, true);
            // In New mode the New button is clicked again through ClickInvoker before the base
            // adds a detail line. Afterwards the add button stays disabled until a save in New
            // mode or a cancel turns it back on.
            base.On_BtnAdd_Click(sender, e);
            //明細入力ボタンは非活性化する
            BtnAdd00.Enabled = false;
        }

        void EditDbCmb0_TextChanged(object sender, EventArgs e)
        {
            // Fires on every text change of the MOTO combo, including typed text that matches no
            // list item. In that case MTanaNoItemChange removes nothing.
            MCMotoChange(sender);
        }

        /// <summary>
        /// 【編集行Order1】のEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MECOrderEnter(object sender, EventArgs e)
        {
            // Opens the data and shows the detail first if MainDh is not active yet.
            if (!MainDh.Active)
            {
                MainDh.Database.Open();
                MainDh.MeisaiHyouji();
            }
            // Acts only in New mode. An Added row with an empty POrder gets its defaults. An
            // Unchanged row first gets a new row added, then defaults. An Added row that already
            // has a POrder is left as it is, and only the register caption changes.
            if (BtnNew000.Checked)
            {
                //新規モードではMainData行がAdd 
                if (MainDh.State == DataRowState.Added)
                {
                    //初回エンターの場合
                    if (TextExtensions.isNull(MainDh.Database.POrder))
                    {
                        GQFNewRecord(MainDh.Database);
                    }
                }
                else if (MainDh.State == DataRowState.Unchanged)
                {
                    //二回目以降の場合は DoAdd
                    MainDh.On_nvAdd_Click(MainDh.nvAdd, null);
                    GQFNewRecord(MainDh.Database);
                }
                //
                this.BtnTouroku00.Text = MessageTranslator.TransMsg(27);
                //
                return;
            }
        }
        public void MECodeExit(object sender, EventArgs e)
        {
            // Cleared first so that a search left pending by a previous item does not carry over
            // to this one.
            needIPOrderSearch = false;
            ///追加時判定
            if (TextExtensions.In(MainDh.State, new DataRowState[] { DataRowState.Added, DataRowState.Modified }))
            {
                //品ｺｰﾄﾞ入力済時
                if (TextExtensions.isNotNull(MainDh.Database.Code))
                {
                    // When the item is found, its settings are copied onto the row. The unit price
                    // is then read from the stock table for this code at the row's current Moto
                    // location.
                    if (UserAccess.UAct_ItemData.FindCodeBumoH(MainDh.Database.Code, "", false))
                    {
                        MainDh.Database.DoRirekiKo = UserAccess.UAct_ItemData.DoRirekiKo;
                        MainDh.Database.DoSeiban = UserAccess.UAct_ItemData.DoSeiban;

                        MainData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Moto));
                        //ＥＤＩＴ表示切換え　取込指定工程対応
                        MainDh.SetReadOnlyAndColor(false, "MOTO", UserAccess.UAct_ItemData.DoRirekiKo == 1 || TextExtensions.In(UserAccess.UAct_ItemData.DoSeiban, AppGlobals.fbs_SeibanSet));
                        needIPOrderSearch = UserAccess.UAct_ItemData.DoRirekiKo == 1 || TextExtensions.In(UserAccess.UAct_ItemData.DoSeiban, AppGlobals.fbs_SeibanSet);
                        if (needIPOrderSearch)
                        {
                            // The search runs at once only when the item form is open, visible and
                            // owned by this form. Otherwise it waits for the next focus, through
                            // TouroukuBtnClick.
                            if (SItemForm.Instance != null && SItemForm.Instance.Visible)
                            {
                                if (SItemForm.Instance.OwnerFrm == this)
                                {
                                    iPOrderEdit.On_btn0_Click(sender, e);
                                    needIPOrderSearch = false;
                                }
                            }
                        }
                        //ＥＤＩＴ表示切換え  直送
                        if (UserAccess.UAct_ItemData.NoKanri == 2)
                        {
                            // An item whose NoKanri is 2 gets Kubu ZC in place of the default Z
                            // set by GQFNewRecord.
                            MainDh.Database.Kubu = "ZC";
                        }
                    }
                    else
                    {
                        // An unknown code only shows a message. The location lists are still
                        // refilled below for that code.
                        UiMessages.MsgS(MessageTranslator.TransMsg(30511), null);
                    }
                    MTanaNoItemAddE();
                }
                // The detail is redisplayed whenever the row is Added or Modified, even when the
                // code is empty.
                MainDh.MeisaiHyouji();
            }
        }
        /// <summary>
        /// ComboBoxの表示状態をセット
        /// </summary>
        public void CBoxVisibleSet()
        {
            // Restores the combo-over-textbox layout set up in SetTEditDBValidatedEvent, in case
            // something has switched the MOTO or HOKAN edit back to its text box.
            if (motoEdit.EditDbCmb0.Visible == false)
            {
                motoEdit.EditDbCmb0.Visible = true;
                motoEdit.EditDbEdt0.Visible = false;
            }
            if (hokanEdit.EditDbCmb0.Visible == false)
            {
                hokanEdit.EditDbCmb0.Visible = true;
                hokanEdit.EditDbEdt0.Visible = false;
            }
        }

        /// <summary>
        /// 【明細行部】のReadOnlyをセット
        /// </summary>
        public void MeisaiROSet()
        {
            //明細前半Read Onlyセット
            MainDh.SetReadOnlyAndColor(false, true, true, !BtnNew000.Checked && !BtnModi000.Checked);
            //新規、修正モードの時は明細後半Editable
            if (BtnNew000.Checked || BtnModi000.Checked)
            {
                MainDh.SetReadOnlyAndColor(false, true, true, BtnModi000.Checked, "PORDER");
                //ComboBoxの表示状態をセット
                CBoxVisibleSet();
            }
        }

        /// <summary>
        ///[Moto]付帯状況Exit
        /// </summary>
        public void MCMotoExit(object sender, EventArgs e)
        {
            //追加時判定
            if (TextExtensions.In(MainDh.State, new DataRowState[] { DataRowState.Modified, DataRowState.Added }))
            {
                // Unlike MECodeExit, which uses the row's stored Moto, this reads the price for
                // the location currently shown in the MOTO combo.
                decimal price = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainDh.Database.Code) + " and HOKAN=" + SqlHelper.MojiIns(motoEdit.EditDbCmb0.Text));
                MainDh.Database.HPrice = price;
                MainDh.MeisaiHyouji();
            }
        }

        /// <summary>
        /// buhinコードから棚番を検索し、ComboBoxに入れる(編集モード版)
        /// </summary>
        ///
        private void MTanaNoItemAddE()
        {
            //詰め込んでいた棚番は掃除
            motoEdit.EditDbCmb0.Items.Clear();
            // Both lists and originText are reset together, so a stale origin cannot be put back
            // into the new HOKAN list. Each stock-table row for the code adds its HOKAN to both
            // lists. An empty code leaves both lists empty.
            hokanEdit.EditDbCmb0.Items.Clear();
            originText = "";
            //
            if (TextExtensions.isNotNull(MainData.Code))
            {
                if (UserAccess.UAct_ZaikData.GetSQL("select * from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code), false))
                {
                    do
                    {
                        motoEdit.EditDbCmb0.Items.Add(UserAccess.UAct_ZaikData.Hokan);
                        hokanEdit.EditDbCmb0.Items.Add(UserAccess.UAct_ZaikData.Hokan);
                    }
                    while (UserAccess.UAct_ZaikData.Next());
                }
            }
        }

        /// ＭＥ付帯状況変更時,常にオリジがを左側にいれる、オリジの右側には付帯状況をおかない
        private void MTanaNoItemChange(ComboBox source,ref ComboBox  target) 
        {
            //ｵﾘｼﾞｺﾝﾎﾞの値を検索、変更する移動先に存在する時は削除する
            int index = target.Items.IndexOf(source.Text);
            // Removes the MOTO selection from the HOKAN list, then puts back the previous MOTO
            // value if it is missing. Example: both lists hold A, B, C; choosing A leaves HOKAN
            // with B, C; then choosing B leaves C, A.
            if (index != -1)
            {
                target.Items.RemoveAt(index);
            }
            if (TextExtensions.isNotNull(originText) && target.Items.IndexOf(originText) == -1)
            {
                //移動先に消したオリジンを戻す
                target.Items.Add(originText);
            }
        }

        /// <summary>
        /// MEのコンボボックス値が変更
        /// </summary>
        public void MCMotoChange(object sender)
        {
            // A local copy is needed because the ref parameter requires a variable, not a
            // property.
            ComboBox hokanCombo = hokanEdit.EditDbCmb0;
            MTanaNoItemChange(motoEdit.EditDbCmb0, ref hokanCombo);
            // Must be recorded after the list update, so the next change can restore this value.
            originText = motoEdit.EditDbCmb0.Text;
        }


        /// <summary>
        /// 新規モード
        /// </summary>
        ///
        public void GQFNewRecord(DataRowEditor DataSet)
        {
            //空きがあっても内部番号を使わない
            MainDh.Database.POrder = UiMessages.GetSetLastOrder(15, SystemSettings.MultiSetHandOrder);
            // Date, time, Kubu Z and Portion 1 are set on the row. Both location lists are emptied
            // until MECodeExit refills them for the entered code.
            MainDh.Database.FDate = AppGlobals.Today19S;
            MainDh.Database.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
            //デフォルト区分は送り工程
            MainDh.Database.Kubu = "Z";
            MainDh.Database.Portion = 1;
            //詰め込んでいた棚番は掃除
            motoEdit.EditDbCmb0.Items.Clear();
            hokanEdit.EditDbCmb0.Items.Clear();
            // Focus moves only when not in text read/write mode. The loop stops at the first
            // control with TabIndex 0 that is an EditDbControl or a ComboBox, and other control
            // types at that index are passed over.
            if (AppGlobals.TextReadWrite == false)
            {
                for (int i = 0; i < MainDh.MeisaiPanel.Controls.Count; i++)
                {
                    if (MainDh.MeisaiPanel.Controls[i].TabIndex == 0)
                    {
                        //明細行部品最前列にフォーカス移動
                        if (MainDh.MeisaiPanel.Controls[i] is EditDbControl)
                        {
                            ((EditDbControl)MainDh.MeisaiPanel.Controls[i]).SetFocus();
                            break;
                        }
                        else if (MainDh.MeisaiPanel.Controls[i] is ComboBox)
                        {
                            ((ComboBox)MainDh.MeisaiPanel.Controls[i]).Focus();
                            break;
                        }
                    }
                }

                // The detail is redisplayed only in that same non-text mode.
                MainDh.MeisaiHyouji();
            }

        }

        public void TBtnNewClick(object sender, EventArgs e)
        {
            // Before the mode changes, a pending Added or Modified row returns its number through
            // ReturnLastNumOrderIdou and is cancelled, so no half-entered row carries into the new
            // mode.
            if (TextExtensions.In(MainDh.State, new DataRowState[] { DataRowState.Added, DataRowState.Modified }))
            {
                //実績入力された内部番号IDOｺﾝﾄﾛｰﾙ
                stockTransfer.ReturnLastNumOrderIdou(MainDh.Database);
                MainDh.CancelEdit();
                Instance.PnlBaseMain.Focus();
            }
            //
            //トグルボタンのCaption設定
            ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
            // Caption, read-only states and the list refresh always run. The list refresh goes
            // through MakeFilter, so with no mode checked it empties. The remaining steps are
            // skipped while Mada is true.
            MeisaiROSet();
            MainDh.GetSiboriData(true);
            if (Mada)
            {
                return;
            }

            //
            if (BtnNew000.Checked)
            {
                // New mode adds a row unless one is already Added, and fills defaults only when
                // POrder is still empty. Clicking New twice therefore keeps the row already
                // started.
                if (MainDh.State != DataRowState.Added)
                {
                    //DoAddボタンのクリック
                    MainDh.On_nvAdd_Click(MainDh.nvAdd, null);
                    BtnAdd00.Enabled = false;
                }
                //新規モードになった場合では
                if (TextExtensions.isNull(MainDh.Database.POrder))
                {
                    //新規レコード設定
                    GQFNewRecord(MainDh.Database);
                }
            }

            if (!BtnNew000.Checked && !BtnModi000.Checked)
            {
                // The DblPanelHojyo panel is hidden whenever the form leaves new or modify entry.
                DblPanelHojyo.Visible = false;
            }

            //修正モードになった場合では 付帯状況も変更可能に
            if (BtnModi000.Checked)
            {
                // Modify mode refills both location lists for the current code, so the location
                // can be changed.
                MTanaNoItemAddE();
            }
            //
            //照会モードになった場合はフォーカス付与
            if (!BtnNew000.Checked && !BtnModi000.Checked && !BtnDel000.Checked)
            {
                // In inquiry mode, with no mode checked, focus goes back to the list.
                Instance.PnlBaseMain.Focus();
            }
        }

        /// <summary>
        /// Same clean-up as leaving a row in TBtnNewClick: the number is returned, the edit is
        /// cancelled, the list is reloaded and focused, and the add button is enabled again.
        /// </summary>
        public void BitBtnCancelClick(object sender, EventArgs e)
        {
            //実績入力された内部番号IDOｺﾝﾄﾛｰﾙ
            stockTransfer.ReturnLastNumOrderIdou(MainDh.Database);
            MainDh.CancelEdit();
            MainDh.GetSiboriData(true);
            //戻る際は、リスト部品へフォーカスが戻るのが本来
            Instance.PnlBaseMain.Focus();
            //
            MasterChecker.Clear();
            //明細入力ボタンは、有効化する
            BtnAdd00.Enabled = true;

        }
        public bool NowRemoteActMode()
        {
            // Remote saving needs UseRemoteAct, plus either New mode or UseRemoteModi. Example:
            // with remote on, Modi mode and UseRemoteModi off, the row is saved locally.
            return SystemSettings.UseRemoteAct && (BtnNew000.Checked || SystemSettings.UseRemoteModi) ;
        }

        #region 抽出イベント

        /// <summary>
        /// スクロール後イベント
        /// </summary>
        /// <param name="Dh">データホルダー</param>
        /// <param name="e">イベント</param>
        public override void On_AfterScroll(DataHouseControl Dh, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);
        }
        #endregion 抽出イベント

        #region g_OnRowExit
        /// <summary>
        /// OrgRc is refreshed from MainData before the StartEvent check, so it follows the current
        /// row even when events are suppressed. The register handler compares it with MainData.
        /// </summary>
        public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            //基準単位行を、こまごが変更行に移動した場合は、初期値（通常DONOTHING）に戻す。
            stockTransfer.SetMentRc((PActBusiness)MainData, ref stockTransfer.OrgRc);
            if (!ActiveDh.StartEvent)
                return;
            //トグルボタンのCaption設定
            ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
            //
            if (SelectedDMode == TDMode.Modi)
            {
                //ＥＤＩＴ表示切換え　取込指定工程対応
                MainDh.SetReadOnlyAndColor(false, "MOTO", stockTransfer.OrgRc.DoRirekiKo == 1 || TextExtensions.In(stockTransfer.OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet));
                MainDh.SetReadOnlyAndColor(false, "IPORDER", stockTransfer.OrgRc.DoRirekiKo != 1 && !TextExtensions.In(stockTransfer.OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet));
                MTanaNoItemAddE();
            }
        }
        #endregion g_RowExit

        /// <summary>
        /// Returns null unless the IPORDER check sets a result. When IsLogicNasiTextRead is on,
        /// every check below is skipped.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            bool? ret = null;
            //各項目でのValidating段階でのチェック処理を行う
            //MainDataの中身は書き込むために各種バリデーション情報が入る前の値なので確実な動作が必要な場合はここでやる
            //同時にDgrDataの値もみれるが必ずしも常に最新とは限らないので注意
            if (AppGlobals.IsLogicNasiTextRead)
                return ret;

            // UserAccess is created on demand. The lookup fills DoSeiban and DoRirekiKo, which are
            // then pushed into the legacy menu values.
            if (FName == "IPORDER" && TextExtensions.isNotNull(FVal))
            {
                //指示番号の事後チェック
                if (UserAccess == null)
                    UserAccess = new StockAllocator(SystemSettings);
                ret = UserAccess.IPOrderValidatingChk(AllData, FName, FVal, ref ErrStr, ref SearchedRc, true);
                LegacyMenuManager.InpVal("DOSEIBAN", AllData.DoSeiban);
                LegacyMenuManager.InpVal("DORIREKIKO", AllData.DoRirekiKo);

                //工程マスタの設定を参考に入庫検収区分が入庫、資材セットか
                if (TextExtensions.In(AllData.DoSeiban, AppGlobals.fbs_SeibanSet))
                {
                    // For items in fbs_SeibanSet, the order number entered as IPORDER becomes the
                    // row's POrder, and iEda becomes its branch.
                    AllData.POrder = UiMessages.ConvS(FVal);
                    AllData.ProcessBranch = AllData.iEda;
                    if ((!AppGlobals.TextReadWrite && AllData.DbState == DataRowState.Added) ||
                        (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead && AllData.DivisionClass.ToUpper() == SystemSettings.DKubuNew.ToUpper()))
                    {
                        // For a new row, Portion is moved past the highest BUN already stored for
                        // this order and branch. Example: BUN 1 and 2 exist and Portion is 1, so
                        // Portion and BUN become 3; a Portion of 5 stays 5.
                        int maxBun = SqlHelper.GetInt("Select Max(BUN) from " + AppStartup.PActTbl + " where PORDER=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal)) + " and PEDA=" + UiMessages.ConvS(AllData.ProcessBranch));
                        if (maxBun >= AllData.Portion)
                        {
                            LegacyMenuManager.SetVal("BUN", maxBun + 1);
                            AllData.Portion = maxBun + 1;
                        }
                    }
                }
            }
            if (FName == "PORDER")
            {
                if ((!AppGlobals.TextReadWrite && AllData.DbState == DataRowState.Added) ||
                        (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead && AllData.DivisionClass.ToUpper() == SystemSettings.DKubuNew.ToUpper()))
                {
                    // The same BUN bump is applied when PORDER itself is validated, this time with
                    // the branch already on the row.
                    int maxBun = SqlHelper.GetInt("Select Max(BUN) from " + AppStartup.PActTbl + " where PORDER=" + SqlHelper.MojiIns(UiMessages.ConvS(FVal)) + " and PEDA=" + UiMessages.ConvS(AllData.ProcessBranch));
                    if (maxBun >= AllData.Portion)
                    {
                        LegacyMenuManager.SetVal("BUN", maxBun + 1);
                        AllData.Portion = maxBun + 1;
                    }
                }
            }
            // Applies only to HOKAN or JITU0 in New mode outside text read/write mode. Item
            // settings are looked up directly, because the stock table may hold no row for a zero
            // quantity.
            if (!AppGlobals.TextReadWrite && (int)SelectedDMode == (int)TDMode.New && TextExtensions.In(FName, new string[] { "HOKAN", "JITU0" }))
            {
                //ゼロ数量だと在庫マスタにセットされないコードも有り得る

                //デフォルト値を含む規格類を探す
                TItemMemoryRc itemRc = new TItemMemoryRc();
                SqlHelper.GetItemRc(AllData.Code, "", ref itemRc);
                if (TextExtensions.In(itemRc.DoSeiban, AppGlobals.temp_fbs_SeibanSet) || itemRc.DoRirekiKo == 1)
                {
                    // The carry-over form is brought forward only when a location is set, the unit
                    // price is positive and that form is open and visible.
                    if (TextExtensions.isNotNullBumo(AllData.Hokan) && AllData.OriginalUnitPrice > 0 && TextExtensions.isNotNull(CarryOverForm.Instance) && CarryOverForm.Instance.Visible)
                    {
                        //繰越画面を前面に表示
                        CarryOverForm.Instance.BringToFront();
                    }
                }
            }
            return ret;
        }
        #region TourokuBtnClick_New
        /// <summary>
        /// Bound-field errors come first: the user may cancel the row, and the handler then stops.
        /// Validate then runs pending validation before any mode checks.
        /// </summary>
        public void BitBtnTourokuClick_New(object sender, EventArgs e)
        {
            //明細コントロール上でEnterにより更新登録ボタンが押下されて実行された場合は先にValidating&Validatedが発生する
            if (ActiveControlIsTEditDB())
            {
                // ドメイン制限その他入力チェック処理エラーの場合は即処理終わる
                if (ActiveDh.Database.Err_Have)
                {
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                    {
                        ActiveDh.On_nvCancel_Click(null, null);
                    }
                    return;
                }

                if (!Validate())
                    return;
            }
            string DKubuWk = "";
            string ModeStr = "";
            //実行可能な状態か確認する
            if (!UiMessages.CanJituInput(false))
            {
                return;
            }
            // In New mode the caption is set to TransMsg(408) after a save and changed by
            // MECOrderEnter when a row starts. With the changed caption but no Added row, a new
            // row is started and the save stops.
            if (BtnNew000.Checked)
            {
                //新規モードで明細行入力の初期値に戻っている状態では登録しない
                if (BtnTouroku00.Text != MessageTranslator.TransMsg(408))
                {
                    if (MainDh.State != DataRowState.Added)
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(7510), null);
                        MECOrderEnter(sender, null);
                        return;
                    }
                }
            }
            else if (BtnDel000.Checked)
            {
                //削除モードでは初期値に戻す処理は無い為条件追加
                //チェック
                if (stockTransfer.OrgRc.POrder != MainData.POrder ||
                    stockTransfer.OrgRc.PEda != MainData.ProcessBranch ||
                    stockTransfer.OrgRc.Code != MainData.Code)
                {
                    stockTransfer.SetMentRc((PActBusiness)MainData, ref stockTransfer.OrgRc);
                }
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(10823) + "\r\n" + MessageTranslator.TransMsg(352) + stockTransfer.OrgRc.POrder + " " + MessageTranslator.TransMsg(56) + stockTransfer.OrgRc.PEda.ToString() + " " + MessageTranslator.TransMsg(395) + stockTransfer.OrgRc.Code))
                {
                    return;
                }
            }
            else
            {
                //修正モードで明細行入力の初期値に戻っている状態では登録しない
                if (BtnModi000.Checked && MainDh.State != DataRowState.Modified)
                {
                    return;
                }
                //チェック
                if (stockTransfer.OrgRc.POrder != MainData.POrder ||
                    stockTransfer.OrgRc.PEda != MainData.ProcessBranch ||
                    stockTransfer.OrgRc.Code != MainData.Code)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(365) + "\r\n" + MessageTranslator.TransMsg(366), null);
                    Redisplay(1);
                    return;
                }
            }

            //明細に紐付く内部番号と伝番が取れてなければ登録しない
            if (BtnNew000.Checked && BtnTouroku00.Text == MessageTranslator.TransMsg(408))
            {
                return;
            }

            // Every mode needs an active MainDh and an item code.
            if (!MainDh.Active || TextExtensions.isNull(MainData.Code))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(1659) + "\r\n" + MessageTranslator.TransMsg(8806), null);
                return;
            }
            if (BtnNew000.Checked)
            {
                ModeStr = BtnNew000.Text;
            }
            else if (BtnModi000.Checked)
            {
                ModeStr = BtnModi000.Text;
            }
            else if (BtnDel000.Checked)
            {
                ModeStr = BtnDel000.Text;
            }

            string UserOpLog;
            //ﾛｸﾞ出力
            if (SystemSettings.WriteLogInpRirePAct)
            {
                // The log line records the title, mode, button caption and the row's order,
                // branch, code, locations, Kubu and unit price.
                UserOpLog = "[" + MainDh.FrmTitleStr + "]  " + ModeStr +
                     " [" + ((MacroButton)sender).Text + "]" + MessageTranslator.TransMsg(19710) + " " +
                     MessageTranslator.TransMsg(13014) + MainDh.Database.POrder + MessageTranslator.TransMsg(2) + MainDh.Database.ProcessBranch.ToString() +
                     MessageTranslator.TransMsg(118) + MainDh.Database.Code + MessageTranslator.TransMsg(15275) + MainDh.Database.Moto +
                     MessageTranslator.TransMsg(15276) + MainDh.Database.Hokan + MessageTranslator.TransMsg(19720) + MainDh.Database.Kubu + MessageTranslator.TransMsg(17039) + MainDh.Database.OriginalUnitPrice.ToString();
                AppStartup.Log.Write(1, UserOpLog, true);
            }

            try
            {
                TourokuBtnClick = true;
                DoTouroku = false;

                // The same message text names the transaction in BeginTrans, in every EndTrans and
                // in RBTransErr below.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(25736));
                if (!NowRemoteActMode())
                {
                    // The item code is locked only for a local save.
                    SqlHelper.LockWithCode(MainData.Code, true);
                }

                //基準単位行更新削除
                if ((BtnDel000.Checked && !stockTransfer.DelCheck(null, stockTransfer.OrgRc, 9))
                    || (BtnModi000.Checked && !stockTransfer.DelCheck(null, stockTransfer.OrgRc, 0)))
                {
                    MainDh.CancelEdit();
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(25736));
                    return;
                }
                //製造工程品が一致しなかった場合は終わり
                if ((BtnNew000.Checked && !stockTransfer.NewCheck(null, MainData, 1))
                    || (BtnModi000.Checked && !stockTransfer.NewCheck(null, MainData, 0)))
                {
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(25736));
                    return;
                }
                if (NowRemoteActMode())
                {
                    // リモートアクセス用の設定
                    if (BtnNew000.Checked)
                    {
                        DKubuWk = SystemSettings.DKubuNew;
                    }
                    else if (BtnModi000.Checked)
                    {
                        DKubuWk = SystemSettings.DKubuModi;
                    }
                    else if (BtnDel000.Checked)
                    {
                        DKubuWk = SystemSettings.DKubuDel;
                    }
                    else if (BtnMinusJitu000.Checked)
                    {
                        DKubuWk = SystemSettings.DKubuAka;
                    }
                    // The activity kind is the DKubu setting for the current mode, prefixed with
                    // MV-.
                    DKubuWk = "MV-" + DKubuWk;
                    // TextReadWrite is raised for the remote write and lowered after the post or
                    // at the duplicate exit. The 1=2 query loads an empty table, so AddRow starts
                    // from no rows before MainData is copied in.
                    AppGlobals.TextReadWrite = true;
                    AllActData.GetSQL("Select * from " + AppStartup.AActTbl + " where 1=2", true);
                    AllActData.AddRow(true);
                    SqlHelper.CopyDt2Dt(MainData, AllActData, null, false, null, true, true);
                    bool canPost = true;
                    if (TextExtensions.isNotNull(MainData.POrder))
                    {
                        //伝番がある場合
                        string WhereStr = " where PORDER=" + SqlHelper.MojiIns(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and CODE=" + SqlHelper.MojiIns(MainData.Code) + " and " + SqlHelper.IsNull("AKUBU", false) + " and KUBU in (" + SqlHelper.MojiIns("H") + "," + SqlHelper.MojiIns("Z") + ")";
                        string DKubuStr;
                        // With NotUseWroteFlagOnRemoteAct on, only pending delete-kind rows block
                        // the save. Otherwise rows of the current kind also block it.
                        if (SystemSettings.NotUseWroteFlagOnRemoteAct)
                        {
                            DKubuStr = "DKUBU=" + SqlHelper.MojiIns("MV-" + SystemSettings.DKubuDel);
                        }
                        else
                        {
                            DKubuStr = "DKUBU in(" + SqlHelper.MojiIns(DKubuWk) + "," + SqlHelper.MojiIns("MV-" + SystemSettings.DKubuDel) + ")";
                        }
                        if (SqlHelper.GetInt("select Count(PORDER) from " + AppStartup.AActTbl + WhereStr + " and ASTATUS in (0,2,8) and " + DKubuStr) > 0)
                        {
                            //同じ伝票,KEYで未反映がある場合
                            UiMessages.MsgS(MessageTranslator.TransMsg(30502), null);
                            TourokuBtnClick = false;
                            AppGlobals.TextReadWrite = false;
                            AllActData.CancelEdit(false);
                            canPost = false;
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(25736));
                            return;
                        }
                    }
                    if (canPost)
                    {
                        SqlHelper.AllActSet(AllActData, DKubuWk);
                        AllActData.Post(true, false, true);
                        // In New mode, when the posted POrder equals the current last order,
                        // LastNumOrderIdou is raised to lastOrderNumber, but only if that value is
                        // larger.
                        if (BtnNew000.Checked && MainData.POrder == UiMessages.GetSetLastOrder(15, SystemSettings.MultiSetHandOrder) && lastOrderNumber > SystemSettings.LastNumOrderIdou)
                        {
                            SystemSettings.LastNumOrderIdou = lastOrderNumber;
                        }
                        DoTouroku = true;
                        TourokuBtnClick = false;
                        AppGlobals.TextReadWrite = false;
                    }
                }
                else
                {
                    // ローカル処理用の設定
                    TDMode CurrentDMode = GetDMode();
                    //集計情報テーブル保存時の重複判定対応 Start
                    string AdditWhereStr = "";
                    // When the list has a user filter, an extra select is built for this row's key
                    // and portion, and handed to MentPAct_ASoko with the other where parts.
                    if ((MainDh != null) && TextExtensions.isNotNull(MainDh.UserWhereStr))
                    {
                        AdditWhereStr = MainDh.SelectActStr + MainDh.FromActStr + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr(MainData.fromHR, MainData.HID, MainData.POrder, MainData.ProcessBranch, MainData.Code, "p") + " and " + MainDh.GetBetumei("BUN") + "BUN=" + MainData.Portion.ToString() + " and " + MainDh.WhereOrgStr + MainDh.GroupByOrgStr;
                    }
                    stockTransfer.MentPAct_ASoko((PActBusiness)MainData, null, CurrentDMode, MainDh.RequiredList, AdditWhereStr, MainDh.WhereOrgStr, MainDh.UserWhereStr);
                    //集計情報テーブル保存時の重複判定対応 End
                }

                //==実績登録処理↑==//
                SqlHelper.EndTrans(MessageTranslator.TransMsg(25736));

                // After the commit the snapshot and supplementary record are cleared. In New and
                // Modi modes the caption returns to TransMsg(408). The list is redisplayed and the
                // detail cleared.
                SupplementRc.Clear();
                //トグルボタンのCaption設定
                if (BtnNew000.Checked)
                {
                    BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                }
                else if (BtnModi000.Checked)
                {
                    BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                }
                UiMessages.MsgF(Footer, MessageTranslator.TransMsg(36));
                stockTransfer.OrgRc.Clear();
                Redisplay(1);
                TourokuBtnClick = false;
                MainDh.MeisaiClear();
                if (SelectedDMode == TDMode.New)
                {
                    // Re-enabling the add button only in New mode matches DModeSentakuBtn_Click.
                    BtnAdd00.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // The transaction is rolled back with the exception. The row's number is returned
                // and the snapshot cleared, so the next attempt starts clean.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(25736), ex);
                //実績入力された内部番号IDOｺﾝﾄﾛｰﾙ
                stockTransfer.ReturnLastNumOrderIdou(MainDh.Database);
                stockTransfer.OrgRc.Clear();
                TourokuBtnClick = false;
            }
        }
        #endregion TourokuBtnClick_New


        /// <summary>
        /// 画面初期化コントロールの整列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Shown(object sender, EventArgs e)
        {
            // Nothing happens in the designer or before CaleOpened is set. Otherwise the header
            // toolbar buttons are arranged.
            if (base.DesignMode)
                return;
            if (CaleOpened == false)
                return;
            //上部ボタンを整列させる
            ClickInvoker.SortToolBar(this, PnlHeader);

        }

        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            //F12入力による更新処理
            if (e.KeyCode == Keys.F12)
            {
                // F12 clicks the register button, and the configured cancel key clicks the cancel
                // button.
                ClickInvoker.Click(BtnTouroku00, true);
            }
            else if (e.KeyCode == SystemSettings.KeyCancel)
            {
                ClickInvoker.ClickV(BtnCancel00, ref e);
            }
            // Insert is checked separately from the keys above. It clicks the add button, and in
            // Modi, Del or MinusJitu mode the list is then redisplayed.
            if (e.KeyCode == Keys.Insert)
            {
                ClickInvoker.ClickV(BtnAdd00, ref e);
                if (TextExtensions.In((object)SelectedDMode, new object[] { TDMode.Modi, TDMode.Del, TDMode.MinusJitu }))
                {
                    Redisplay(0);
                }
            }


        }

    }
}
