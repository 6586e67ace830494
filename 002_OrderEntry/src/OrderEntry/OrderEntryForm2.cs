/*
 * Drives a two-tab order entry screen: a parent grid (MainDh) for the order and a child-part grid
 * (SubDh) for rows sharing its SEIBAN. Each_Load rewires toolbar buttons and the SEIBAN field's
 * button, so "next slip" inserts empty child rows in one transaction and "new order" routes to the
 * add handler. Field validation is delegated to AllocationManager, and the row-lookup fields
 * passed by ref carry results between validation calls. The update and delete checks hold the
 * parent/child rules (duplicate SEIBAN, HLEVEL=1 rows) before the base class saves or deletes.
 * Each_Load must run before validation, since it creates allocationManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;
using WeifenLuo.WinFormsUI.Docking;


using HtmlAgilityPack;

namespace OrderEntry
{
	/// <summary>
	/// OrderEntryForm2 の概要の説明です。
    /// [PMfct-入力画面][PMfct-入力画面]
	/// </summary>
	public class OrderEntryForm2 : DataEntryForm
    {
        /// <summary>
        /// Designer container, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region OrderEntryForm2

        public static OrderEntryForm2 Current;
        public FormLibrary FrmLib;
        /// <summary>
        /// Created lazily on the first EachValidatingChk call and then reused for every later call.
        /// </summary>
        private AlneNix.ReceManager receManager;
        /// <summary>
        /// Created in Each_Load; EachValidatingChk dereferences it, so validation before load would
        /// fail.
        /// </summary>
        private AlneNix.AllocationManager allocationManager;
        /// <summary>
        /// These lookup rows are passed by ref to CheckMfct/CheckSeib, so what one validation call
        /// fills in stays visible to the next.
        /// </summary>
        private AlneNix.TReceRc receRow;
        private AlneNix.TCustRc customerRow;
        private AlneNix.TCurrRc currencyRow;
        private AlneNix.TItemMemoryRc itemMemoryRow;
        /// <summary>
        /// Set in EachCheckUpdateRecord for the parent grid: the stored version of the row (or a
        /// cleared one for a new row) and the edited version, compared to detect a changed FDate.
        /// </summary>
        private AlneNix.ManufactureOrderRow originalMfct;
        private AlneNix.ManufactureOrderRow currentMfct;

        public OrderEntryForm2()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;         //基本は1段なので2段の画面では必要
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseBarMaster = true;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseTabCnt = true;        //タブで画面分割方式
            FrmCnt.UseTreeView = true;      //ツリービュ方式
            FrmCnt.UseNaviPanel = false;    //常時固定的なグリッド以外のものをナビパネルに表示する。　(リボンバーより上側)
            FrmCnt.UseBtnKousei = false;
            FrmCnt.UseBarDesName = false;
            
            InitializeComponent();      //TW_フォーム初期化とはここでしている
            // The same instance is stored in Lib, so base-class code using Lib sees this form's
            // library.
            FrmLib = new FormLibrary();
            Lib = FrmLib;
            //初期化をする
            BarMultiSelect.TabIndex = 22;
        }
        /// <summary>
        /// Placeholder only; Each_Load disposes it and replaces it with the panel's SEIBAN control.
        /// </summary>
        public EditDbControl EditSeiban = new EditDbControl();
        public override void Each_Load(Object sender, EventArgs e)
        {
            allocationManager = new AlneNix.AllocationManager(SystemSettings);
            // 見出しバーをクリックして、見出しバーを隠す
            ClickInvoker.Click(BarMultiSelect.BtnV, true);
            BarMultiSelect.Items.Remove(BarMultiSelect.BtnV);
            BarMultiSelect.BtnV.Checked = false;
            // 動作ボタンを非表示
            BarMultiSelect.Items.Remove(BtnCopy00);
            BarMultiSelect.Items.Remove(BtnDel00);
            BarMultiSelect.Items.Remove(BtnUDCode);
            //次伝作成ボタン
            BtnTuika00.Text = MessageTranslator.TransMsg(32583);
            BtnTuika00.ForeColor = Color.Maroon;
            BtnTuika00.ToolTipText = MessageTranslator.TransMsg(32852);
            // Detaching the base handler first makes this button run only UF_BtnTuika00_Click.
            BtnTuika00.Click -= On_BtnTuika00_Click;
            BtnTuika00.Click += UF_BtnTuika00_Click;

            EditMaster00.ToolTipText = MessageTranslator.TransMsg(32853); //オーダー入力
            // The foreach casts every control in Panel1 to EditDbControl, so any other control
            // type in that panel would throw here.
            foreach (EditDbControl c in PnlBaseMain.Panel1.Controls)
            {
                if (c._DataField == "SEIBAN")
                {
                    EditSeiban.Dispose();   //「{EditDbControl.EditDbControl()}の初期化子でスタックがオーバーフローしました。」の対応
                    EditSeiban = c;

                    //新オーダー作成ボタン機能を追加
                    EditSeiban._UseSearchBtn = true;
                    // The search button no longer searches; it now runs UF_EditSeiban_Btn0_Click,
                    // which presses BtnAdd00.
                    EditSeiban.EditDbBtn0.Click -= EditSeiban.On_btn0_Click;
                    EditSeiban.EditDbBtn0.Click += UF_EditSeiban_Btn0_Click;
                    EditSeiban.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
                    EditSeiban._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
                    SetHint(EditSeiban.EditDbBtn0, MessageTranslator.TransMsg(32854));
                }
            }
        }

        private void UF_BtnTuika00_Click(object cv_sender, EventArgs e)
        {
            // Works only from the parent tab, where MainData holds the order being copied.
            if (!ReferenceEquals(TabCntMain.SelectedTab, TabMain))
            {
                return;
            }

            // 未登録かも
            if (TextExtensions.isNull(MainData.Seiban))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(32855));
                return;
            }

            // The returned count is the number of child rows to create; 0 means the user stopped.
            int tmp_fukushakaisuu = CheckFukushaKaisuu(MessageTranslator.TransMsg(28234));
            if (tmp_fukushakaisuu == 0)
            {
                return;
            }
            else if (!SystemSettings.CanInputSameSeiban)
            {
                // With duplicate SEIBANs disallowed, an order already present in the SEIBAN table
                // is refused; otherwise a count above one is cut to one after confirmation, e.g. 3
                // becomes 1.
                if (SqlHelper.GetInt("Select Count(*) From " + AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(MainData.Seiban)) > 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(35149) + "\r\n" + MessageTranslator.TransMsg(35150) + "\r\n" + MessageTranslator.TransMsg(2312) + MainData.Seiban); // ごめんなさい！こんステムのマスタ「自社オーダー番号が登録されていないもの」のみ使用可能。
                    return;
                }
                else if (tmp_fukushakaisuu > 1)
                {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35151) + "\r\n" + MessageTranslator.TransMsg(35152)))
                    {
                        return;
                    }
                    tmp_fukushakaisuu = 1;
                }
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33471)))
            {
                return;
            }
            //空の子部品を予め決められた複写回数分作って、即時登録して終わる
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(33472));
                // Only the listed header fields are copied from the parent; KVol is fixed at 1 and
                // a missing NDate falls back to today.
                TSeibRc SeibRc = new TSeibRc { Seiban = MainData.Seiban, HDate = MainData.HDate, NDate = MainData.NDate, SOrder = MainData.SOrder, SEda = MainData.SlipNumber, Cust = MainData.Cust };
                if (TextExtensions.isNull(SeibRc.NDate))
                {
                    SeibRc.NDate = AppGlobals.Today19S;
                }
                SeibRc.Nouba = MainData.Nouba;
                SeibRc.KVol = 1;
                SeibRc.Note = MainData.Note;
                // Branch numbers continue from GetMaxBEda1: if it returns 5 and the count is 3,
                // rows get BEda 5, 6 and 7. The same SeibRc object is reused, with only BEda
                // changed per insert.
                int StartBEda = SqlHelper.GetMaxBEda1(SeibRc.Seiban);
                for (int i = 0; i < tmp_fukushakaisuu; i++)
                {
                    SeibRc.BEda = StartBEda + i;
                    ((SeibanTable)(object)SubData).Insert(SeibRc);
                }
                EditMaster00.Text = "";
                SqlHelper.EndTrans(MessageTranslator.TransMsg(33472));
            }
            catch (Exception ex)
            {
                // Any failure in the inserts or EndTrans goes to RBTransErr with the same
                // transaction label used at begin.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(33472), ex);
            }

            // Runs whether or not the transaction succeeded; it shows the child tab and reloads
            // its rows filtered by this SEIBAN.
            TabCntMain.SelectedTab= TabSub;
            // サブタブ切り替えに伴い子部品を再表示
            string sWhere = " SEIBAN=" + SqlHelper.MojiIns(MainData.Seiban);
            SubDh.GetSiboriData(sWhere);
            CloseDPnl(); // 10Keyを閉じる
        }

        private void UF_EditSeiban_Btn0_Click(object cv_sender, EventArgs e)
        {
            ClickInvoker.Click(BtnAdd00, true);
        }
       
        /// <summary>
        /// 入力画面へのキーの受け渡しがあるTXコントロールのキー処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TX00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPost and KeyMainBtn act as the register button, and KeySubBtn as the add button;
            // all other keys go to the base handler.
            if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost, SystemSettings.KeyMainBtn))
            {
                ClickInvoker.ClickV(BtnTouroku00, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeySubBtn))
            {
                ClickInvoker.ClickV(BtnAdd00, ref e);
            }
            else
            {
                base.TX00_KeyDown(sender, e);
            }
        }
        public override void Dh_Add_Click(object sender, EventArgs e)
        {
            // Only the parent grid's add is redirected to the form-level add; other grids keep
            // base behaviour. Put and Cancel below follow the same pattern.
            if ((GetDh(sender) != MainDh))
            {
                base.Dh_Add_Click(sender, e);
            }
            else
            {
                On_BtnAdd_Click(sender, e);
            }
        }
        public override void On_BtnAdd_Click(object sender, EventArgs e)
        {
            // 子部品タブだったら、親部品に切り替える
            if (!ReferenceEquals(ActiveDh, MainDh))
            {
                TabCntMain.SelectedTab = TabMain;
            }
            MainDh.On_nvAdd_Click(BtnAdd00, null);       //基本の新規ボタン処理
            if (TextExtensions.isNull(EditSeiban._StrVal))
            {
                // When the SEIBAN field is empty, a number from GetSetLastOrder is filled in.
                MainData.Seiban = UiMessages.GetSetLastOrder(18, true);
            }
            MainData.JDate = AppGlobals.Today19S;
            SetBtnAndSkipFlg(true);    // 登録ボタンを使用可能にするときは true

            MainDh.MeisaiHyouji();
            // フォーカスコントロールを遷移
            MainDh.MeisaiFocus("SEIBAN");
            string focusDataField = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
            MainDh.MeisaiFocus(focusDataField);
        }
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            if (receManager == null)
            {
                receManager = new ReceManager(SystemSettings);
            }
            bool rslt;
            // Parent-row fields are checked with CheckMfct and child-row fields with CheckSeib,
            // which also gets the field value.
            if (AllData == MainData)
            {
                rslt = allocationManager.CheckMfct(AllData, SelectedDMode, FName, SearchedRc, receManager, ref ErrStr, ref receRow, ref customerRow, ref currencyRow);
            }
            else
            {
                rslt = allocationManager.CheckSeib(AllData, SelectedDMode, FName, FVal, SearchedRc, receManager, ref ErrStr, ref itemMemoryRow, ref receRow);
            }
            // Clearing SearchedRc means a search result is used by one validation only.
            SearchedRc = null;

            return rslt;
        }
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // 入力表示されていない場合はスキップする。
            if (thisShown)
            {
                SetBtnAndSkipFlg(false);
            }
            SqlHelper.SetNoLockCheck(); // プログラムの最後迄「WITH (NOLOCK)」

            // 親部品グリッドの保存チェック
            if (Dh == MainDh)
            {
                if (Dh.Database.HaveOrgRow)
                {
                    // Without a stored row, originalMfct is cleared, so any non-empty FDate counts
                    // as changed.
                    originalMfct = ((ManufactureOrderLedger)(object)Dh.Database).AllOrg;
                }
                else
                {
                    originalMfct.Clear();
                }
                currentMfct = ((ManufactureOrderLedger)(object)Dh.Database).All;
                // The saved row keeps the stored input date, not the one held in the grid.
                currentMfct.InputDate = originalMfct.InputDate;

                // 納期回答日修正
                if (currentMfct.FDate != originalMfct.FDate && TextExtensions.isNotNull(currentMfct.FDate))
                {
                    // Declining returns before ErrF.Return, so the usual error-return step is
                    // skipped.
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33473)))
                    {
                        return;
                    }
                    // オーダーの納期回答日を修正する
                    SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set FDATE=" + SqlHelper.MojiIns(currentMfct.FDate) + SqlHelper.SetInputDate() + " where SEIBAN=" + SqlHelper.MojiIns(originalMfct.Seiban));
                }
            }
            // 子部品グリッドの保存チェック
            else if (Dh == SubDh)
            {
                if (Dh.Database.HLevel == 1)
                {
                    // Child-grid rows with HLevel 1 are rejected outright via Err.Exit.
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(40113));
                }
                if (!SystemSettings.CanInputSameSeiban && Dh.Database.FieldExist("SEIBAN"))  // MODULE横断機能のメンテナンス画面で使用する場合機能停止のため
                {
                    if (SqlHelper.GetInt("Select count(*) From " + AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(Dh.Database.Seiban)) > 0)
                    {
                        TSeibRc Org;
                        if (Dh.Database.HaveOrgRow)
                        {
                            Org = ((SeibanTable)(object)Dh.Database).AllOrg;
                        }
                        else
                        {
                            Org = new TSeibRc();
                            Org.Clear();
                        }
                        // A brand-new row, a row changed to an already registered order number, or a
                        // different branch of an existing order number, is
                        // reported as a duplicate. Re-saving the same branch is allowed.
                        if (TextExtensions.isNull(Org.Seiban) || Org.Seiban != Dh.Database.Seiban || Org.BEda != Dh.Database.BEda)
                        {
                            // Unlike the Exit calls, this uses Err.Pool; the message ends with the
                            // conflicting SEIBAN.
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(34906) +"\r\n" +  MessageTranslator.TransMsg(2312) + Dh.Database.Seiban); // こんステムのマスタ「自社オーダー番号が登録されていないもの」のみ使用可能。
                        }
                    }
                }
            }
            // Reached after both the parent and child checks unless the FDate dialog returned
            // early.
            SharedState.ErrF.Return();
        }

        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                // 子部品削除
                if (SqlHelper.GetInt("select count(*) from " + AppStartup.SeibTbl + " where SEIBAN=" + SqlHelper.MojiIns(Dh.Database.Seiban) + " and HLEVEL=1") > 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(33474));
                }
            }
            else if (Dh == SubDh)
            {
                if (Dh.Database.HLevel == 1)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(40114));
                }
            }
            SharedState.ErrF.Return();
        }

        public override void Dh_Put_Click(object sender, EventArgs e)
        {
            if ((GetDh(sender) != MainDh))
            {
                base.Dh_Put_Click(sender, e);
            }
            else
            {
                On_BtnTouroku_Click(sender, e);
            }
        }
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            // With pending row errors, the user sees them and may cancel the edit; either way
            // nothing is saved.
            if (ActiveDh.Database.Err_Have)
            {
                // エラーを表示なし、キャンセル。　（表示された場合はスキップ）
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }
            else
            {
                if (!base.Validate())
                {
                    return;
                }
            }
            SetBtnAndSkipFlg(true);

            if (ReferenceEquals(ActiveDh, MainDh))
            {
                // Grid contents are copied into the parent data first so the put saves what was
                // typed.
                GridToDh(MainDh);
                MainDh.On_nvPut_Click(sender, e);
            }
            else if (ReferenceEquals(ActiveDh, SubDh))
            {
                SubDh.On_nvPut_Click(sender, e);
            }
            // Tests MainDh.result even when the child grid was the one saved.
            if (MainDh.result == AlneNix.AppGlobals.KoushinResult.Succeed) // データが未変更だったら
            {
                SetBtnAndSkipFlg(false);
            }

            CloseDPnl(); // 10Keyを閉じる
        }

        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            if ((GetDh(sender) != MainDh))
            {
                base.Dh_Cancel_Click(sender, e);
            }
            else
            {
                On_BtnCancel_Click(sender, e);
            }
        }
        public override void On_BtnCancel_Click(object sender, EventArgs e)
        {
            ActiveDh.On_nvCancel_Click(sender, e);
            SetBtnAndSkipFlg(false);
            // Cancel also resets the master checker, so earlier master lookups don't carry into
            // the next entry.
            MasterChecker.Clear();
        }

        public override string MakeFilter(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                string ret = "";
                // The parent filter is BetweenAnd of an empty string and the base filter.
                return SqlHelper.BetweenAnd(ret, base.MakeFilter(Dh));
            }
            else
            {
                return base.MakeFilter(Dh);
            }
        }
        /// <summary>
        /// Frees the designer container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != (this.components))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Only reorders existing inherited panels and sets size and the name "PMfct"; no new
        /// controls are created here.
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
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // PMfct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "PMfct";
            this.Text = "PMfct";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            this.SplitBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Exposes the form's type through a static field.
        /// </summary>
        public static Type FormType = typeof(OrderEntryForm2);
    }

    /// <summary>
    /// FormLibrary の概要の説明です。
    /// [PMfct-入力画面][PMfct-入力画面]
    /// </summary>
    public class FormLibrary : SharedServices
    {
        /// <summary>
        /// Adds nothing to SharedServices; it exists so the form has its own library instance.
        /// </summary>
        public FormLibrary()
        {
        }
    }
}
