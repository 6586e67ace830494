/*
 * Records actual payments against payment schedule rows, and lets the user modify, delete or add a
 * negating entry for existing payment detail rows. The main grid lists schedule rows (MainData, a
 * PaymentScheduleTable). SubDh is the input card for one actual payment row, and APayDh is a
 * second grid of stored actual rows used in every mode except New. The mode buttons and
 * SetActiveDh decide which grid is shown, and row clicks fill SubDh. BitBtnTourokuClick then wraps
 * Touroku in transactions: the check methods run first, then NewAct and DelAct rewrite PAYSUMIGAKU
 * on the schedule table and OVERPAY on the payee master. The fields scrapDbSts and minusJituFromOC
 * carry the selected or source row from grid events into the checks, so a row must be selected
 * before registering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// A対象画面
    /// </summary>
    public class AccountsPayableForm : DataEntryForm
    {
        public static AccountsPayableForm Instance;

        /// <summary>
        /// Created in the constructor and also assigned to the inherited Lib, so both names refer
        /// to the same library object.
        /// </summary>
        public DefaultFormLib3 FrmLib;

        /// <summary>
        /// 関連詳細データ
        /// </summary>
        public PaymentActualTable MeiSubData;

        /// <summary>
        /// 選択中の支払明細
        /// </summary>
        private TPayARc scrapDbSts;

        /// <summary>
        /// 金額マイナス実登用 「→●」に表示たい内容
        /// </summary>
        private TPayARc minusJituFromOC;

        /// <summary>
        /// 支払明細グリッド
        /// </summary>
        public DataHouseControl APayDh;

        /// <summary>
        /// Holds designer-created components; disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>比較用。データ削除時</summary>
        private string oldAPayWhereStr = "";

        public static Type FormType = typeof(AccountsPayableForm);

        public AccountsPayableForm()
        {
            //親フォーム以外の設定
            FrmCnt.UseMainMei = true;   //画面メイン：Ｍ明細を使用する
            FrmCnt.UseSubDh = true;     //画面メイン：Ｍ画面下のカード型画面を使う
            FrmCnt.UseTabCnt = true;    //Ｍ配面上：タブ型制御機能
            FrmCnt.UseLeftPanel = false;    //画面メイン：左側パネル
            FrmCnt.UseSubMei = true;        //画面下：メイン詳細：Ｓ明細を使用する
            FrmCnt.UseNaviPanel = true;     //フォームの下側部品エリア
            FrmCnt.UseRightPanel = false;   //フォームの右側部品エリア
            FrmCnt.UseTreeView = false;     //左側を、TreeViewにするか のフラグ
            FrmCnt.UseDousaBtn = true;      //左側の下にボタンを表示する
            FrmCnt.UseModeBtn = true;       //左側の上にボタンを表示する
            FrmCnt.UseBarDesName = false;   //画面下のバーに、生成プログラム名を表示するか

            InitializeComponent();

            FrmLib = new DefaultFormLib3(); //宣言部のUCInfoDLLの作成
            Lib = FrmLib;

        }

        /// <summary>
        /// フォームの各ロードイベント
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;

            // The sub card starts editable and shows its own register button; SetActiveDh makes
            // the grid read-only again outside New mode.
            SubDh.ReadOnlyGrid = false;
            SubDh.NeedTourokuBtn = true;

            //サブ画面作り
            ClickInvoker.SetFill(SubDh.Grid, MainDh.GridPanel);
            SubDh.Grid.Visible = false;

            // InptDh points at SubDh, so input handling in the base form works on the actual
            // payment card.
            InptDh = SubDh; //データ入力画面制御クラス

            //ボタンの識別名
            String padstr = "SNTK_NAUP";
            BtnNew000.AccessibleName = padstr;
            BtnModi000.AccessibleName = padstr;
            BtnDel000.AccessibleName = padstr;
            BtnMinusJitu000.AccessibleName = padstr;

            //ナビゲーションボタン物理消し
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
            SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvPut, SubDh.nvAdd, SubDh.nvDel, SubDh.nvCancel });

            //初期配置と、タブ切り替え時の配置を同じにする
            Control base_panel_parent = PnlBaseSub.Panel1.Parent;
            // base_panel_parent is read before this call because the call moves PnlBaseSub.Panel1.
            // The next call puts PnlBaseMain.Panel1 where PnlBaseSub.Panel1 used to be, so the two
            // Panel1 containers trade places.
            ClickInvoker.SetFill(PnlBaseSub.Panel1, PnlBaseMain.Panel1.Parent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain.Panel1, base_panel_parent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain, BasePnlCenter.Panel2, 0, 0);

            // The tab control is hidden, and the sub panel becomes the active Panel1, so the
            // layout no longer depends on tab switching.
            TabCntMain.Visible = false;
            PnlBaseMain.Panel1.Controls.Clear();
            ActivePnl.Panel1 = PnlBaseSub.Panel1;
            BtnNew000.Checked = false;
            BtnModi000.Checked = false;
            BtnDel000.Checked = false;
            BtnTouroku00.Checked = false;

            // The mode buttons share DModeSentakuBtn_Click, which also updates field visibility
            // and read-only state.
            BtnNew000.Click += DModeSentakuBtn_Click;
            BtnModi000.Click += DModeSentakuBtn_Click;
            BtnDel000.Click += DModeSentakuBtn_Click;

            // A cast of SubDh.Database, not a copy: values written through MeiSubData are what
            // SubDh displays and saves.
            MeiSubData = (PaymentActualTable)SubDh.Database;
            BtnTouroku00.Click += BitBtnTourokuClick;
            BtnCancel00.Click += BitBtnCancelClick;

            // The form starts with New mode selected; this is set after the Click handlers are
            // attached.
            BtnNew000.Checked = true;

            //元の条件を保存しておく
            oldAPayWhereStr = MainDh.WhereOrgStr;

            // In New mode, clicking a schedule row or moving with the arrow keys rebuilds the sub
            // card from that row through GridMainMeisaiSet_New.
            MainDh.Grid.Click += main_CellMouseClick;        // g.CellMouseClick
            MainDh.Grid.KeyUp += main_CellMouseClickKey;     //キーボード

            //サブ画面作り
            SetAllDh(ref APayDh, null, 2, null, false, null, null, null, true, true);
            // APayDh's grid also fills the main grid panel; SetActiveDh switches visibility
            // between MainDh and APayDh.
            ClickInvoker.SetFill(APayDh.Grid, MainDh.GridPanel);
            APayDh.Grid.Visible = false;
            SubDh.Grid.Visible = true;
            // Clicks and arrow keys on APayDh load the chosen actual row, or build a negating row,
            // through GridAPayMeisaiSet.
            APayDh.Grid.Click += g_CellMouseClick;        // g.CellMouseClick
            APayDh.Grid.KeyUp += g_CellMouseClickKey;     //キーボード

            BtnAdd00.Visible = false;
            APayDh.DelNaviButton(new MacroButton[] { APayDh.nvCopy, APayDh.nvPut, APayDh.nvAdd, APayDh.nvDel, APayDh.nvCancel });
        }

        public override void Each_Shown(object sender, EventArgs e)
        {
            if (DesignMode) return;
            // The grids are hidden on show only when CaleOpened is true.
            if (!CaleOpened) return;

            APayDh.Grid.Visible = false;
            SubDh.Grid.Visible = false;

        }

        protected override void MakeObjFuncList()
        {
            //非表示化
            EachFrmGeneralBarList.Clear();
            // EachFrmGeneralBarList is emptied before the base method builds the function list.
            base.MakeObjFuncList();
        }

        /// <summary>
        /// 各FrmのActiveDhを設定する.
        /// </summary>
        public override void SetActiveDh()
        {
            // New mode registers against schedule rows, so MainDh is active. Modi, Del and
            // MinusJitu work on stored actual rows, so APayDh is active and SubDh becomes a
            // read-only grid.
            if (SelectedDMode == TDMode.New) //New
            {
                ActiveDh = MainDh;
                ActivePnl = PnlBaseMain;
                APayDh.Grid.Visible = false;
                MainDh.Grid.Visible = true;
            }
            else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu)) //"修正、削除"
            {
                ActiveDh = APayDh;
                ActivePnl = PnlBaseMain;

                //サブはグリッドなので見せない
                MainDh.Grid.Visible = false;
                APayDh.Grid.Visible = true;

                SubDh.ReadOnlyGrid = true;
                SubDh.SetReadOnlyAndColor(ThisFunc); //ページを切り替えたときも再度実行させたいのでここに置く
            }
        }

        /// <summary>
        /// フィルター作成
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            //MainDh
            if (Dh == MainDh)
            {
                // The WHERE text saved in Each_Load is restored before each MainDh filter build,
                // so changes made to WhereOrgStr elsewhere do not carry over.
                Dh.WhereOrgStr = oldAPayWhereStr;
                return base.MakeFilter(Dh);
            }

            String WhereSqlStrAnd = base.MakeFilter(Dh);
            //サブ
            String Where = "";
            // In MinusJitu mode, APayDh lists only rows with a positive PAYGAKU, since only those
            // can be negated; in other cases Where stays empty and only the base filter applies.
            if (Dh == APayDh && SelectedDMode == TDMode.MinusJitu)
            {
                Where = "(a.PAYGAKU>0)";
            }
            return SqlHelper.BetweenAnd(Where, WhereSqlStrAnd);
        }

        /// <summary>
        /// 修正・削除を押した、マイナス実行を押したときの、サブグリッドの指定
        /// </summary>
        public void GridAPayMeisaiSet()
        {
            // Does nothing in New mode. In Modi and Del, SubDh is filtered to the one actual row
            // matching the selected APayDh row's PayOrder, PayEda and Portion.
            if (SelectedDMode == TDMode.MinusJitu)
            {
                //マイナス実
                MeisaiSet_forMinusJitu();
            }
            else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del))
            {
                SubDh.GetSiboriData(SqlHelper.MakePayOrderEBStr(APayDh.Database.PayOrder, APayDh.Database.PayEda, APayDh.Database.Portion, "a"), "");

            }
        }

        /// <summary>
        /// ※「新規」の場合
        /// </summary>
        public void GridMainMeisaiSet_New()
        {
            // Skipped while ActiveDh.StartEvent is false.
            if (ActiveDh.StartEvent == false)
                return;

            if (SelectedDMode == TDMode.New)
                GridMainMeisaiSet();
        }

        public void GridMainMeisaiSet()
        {
            // Without an open schedule row there is nothing to copy from, so a message is shown
            // and the sub card is left alone.
            if (!MainData.Active)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(6952));
                return;
            }

            // A pending added or modified sub row is cancelled through ActiveDh before the card is
            // replaced, and an empty record is opened if the sub data is closed.
            if (TextExtensions.In(MeiSubData.DbState, DataRowState.Added, DataRowState.Modified))
                ActiveDh.CancelEdit();
            if (!MeiSubData.Active)
                SubDh.GetNoRecord();

            // Only in New mode, and only when the main row is not itself being edited.
            // MeiSubNewRecord reaches SetOrgPayAData, which clears the rows and adds its own fresh
            // row before copying.
            if (SelectedDMode == TDMode.New
                && !TextExtensions.In(MainDh.State, DataRowState.Added, DataRowState.Modified)) //新規→メイン画面
            {
                MeiSubData.Table.Rows.Add(MeiSubData.Table.NewRow()); // サブ1行追加
                MeiSubNewRecord((PaymentScheduleTable)MainData);      //　サブに表示するデータ作成
                SubDh.MeisaiHyouji();                                 //　サブグリッドに表示する
            }
        }

        /// <summary>
        /// 明細部レコードデータ設定
        /// </summary>
        /// <param name="PaySData"></param>
        public void MeiSubNewRecord(PaymentScheduleTable PaySData)
        {
            // Text read/write mode leaves the card untouched. MainData is opened if needed, and
            // defaults are copied only when MeiSubData is active.
            if (AppGlobals.TextReadWrite) return;
            if (!MainData.Active) MainData.Open();

            //支払情報Sから引き継ぎ
            if (MeiSubData.Active)
            {
                //明細部の支払情報Sから引き継ぎ
                SetOrgPayAData(PaySData, MeiSubData);
            }
        }

        /// <summary>
        /// マイナス実行のサブグリッド設定
        /// </summary>
        public void MeisaiSet_forMinusJitu()
        {
            // The selected APayDh row is kept in minusJituFromOC; NewActCheck later uses it to
            // limit the negative amount.
            minusJituFromOC = ((PaymentActualTable)APayDh.Database).All;        //最初のデータを確保

            //基となるレコードをsql発行して取得
            PaymentActualTable scrapDb_pbd = new PaymentActualTable();
            // Loads the source actual row joined with its schedule row (PAYORDER/PAYEDA), bank
            // (BANK) and payee master (via the schedule's PAYEECODE), selected by the source
            // PayOrder, PayEda and Bun.
            scrapDb_pbd.GetSQL(
                "select a.*,b.ANUM,b.GNAME,b.NNAME,b.GKUBU,p2.PNAME" +
                " from " + AppStartup.PayATbl + " a left join " + AppStartup.PaySTbl + " s on a.PAYORDER=s.PAYORDER and a.PAYEDA=s.PAYEDA" +
                " left join " + AppStartup.BankTbl + " b on a.BANK=b.BANK" +
                " left join " + AppStartup.PayMTbl + " p2 on p2.PAYEECODE=s.PAYEECODE" +
                " where " + SqlHelper.MakePayOrderEBStr(minusJituFromOC.PayOrder, minusJituFromOC.PayEda, minusJituFromOC.Bun, "a"));

            // The card is emptied and one blank row is added before copying, so only values from
            // the source query end up in it.
            SubDh.GetNoRecord(); //表示データを無にして

            SubDh.On_nvAdd_Click(null, null, true); //一行追加して、コントロールを空白にして

            //同じ項目は値を同様に
            SqlHelper.CopyDt2Dt(scrapDb_pbd, MeiSubData, null, false, null, true);

            // The copied amount is negated, so a source PAYGAKU of 5000 becomes -5000, and the
            // date is set to today.
            MeiSubData.PayGaku = -MeiSubData.PayGaku;
            MeiSubData.PDate = AppGlobals.Today19S;

            //最大の枝番をとり、MeiSubData.Portionの再設定をしておく
            MeiSubData.Portion = SqlHelper.GetMaxBunAPay1(minusJituFromOC.PayOrder, minusJituFromOC.PayEda);
            // Keiri is reset to 0 on the new row instead of keeping the source row's value.
            MeiSubData.Keiri = 0;

            //選択中の明細をクリアしておく
            scrapDbSts.Clear();
            // scrapDbSts is cleared above because the selected-row snapshot does not apply to a
            // new negating row; the card is redrawn except in text read/write mode.
            if (!AppGlobals.TextReadWrite) SubDh.MeisaiHyouji();
        }

        /// <summary>
        /// サブ画面に支払い情報をセット
        /// </summary>
        public void SetOrgPayAData(PaymentScheduleTable PaySData, PaymentActualTable PayAData)
        {
            //サブ画面に決められた情報だけ初期値としてセットする。
            PayAData.Table.Rows.Clear();
            // The target table is reduced to exactly one new row, and AddMode is turned off before
            // all same-named fields are copied from the schedule row.
            PayAData.Table.Rows.Add(PayAData.Table.NewRow());
            PayAData.AddMode = false;

            //全部入力
            SqlHelper.CopyDt2Dt(PaySData, PayAData, null, false, null, true);
            //該当の項目には別の値を
            PayAData.PayGaku = PaySData.YoteiGaku + PaySData.Tax - PaySData.Discount + PaySData.ChouseiGaku - PaySData.PaySumiGaku - PaySData.HikiateGaku;
            // The amount above is YoteiGaku + Tax - Discount + ChouseiGaku - PaySumiGaku -
            // HikiateGaku. For example, 10000 + 1000 - 500 + 0 - 3000 - 0 = 7500. Portion and
            // PDate are then set, replacing the copied values.
            PayAData.Portion = SqlHelper.GetMaxBunAPay1(PaySData.PayOrder, PaySData.PayEda);
            PayAData.PDate = AppGlobals.Today19S;
        }

        //支払メイン画面選択時
        private void main_CellMouseClick(object sender, EventArgs e)
        {
            // A click that leaves no current cell is ignored.
            if (MainDh.Grid.CurrentCell == null) return;
            GridMainMeisaiSet_New();
        }
        //支払メイン画面選択時 キーボード
        private void main_CellMouseClickKey(object sender, KeyEventArgs e)
        {
            // Only Up and Down keys trigger the refresh; other keys pass through.
            if (TextExtensions.In(e.KeyCode, Keys.Up, Keys.Down))
            {
                if (TextExtensions.In(MainDh.State, DataRowState.Modified))
                {
                    //更新してないと、前の支払いデータに対して実行されてしまう問題への対策
                    MainDh.DataKoushin();
                }
                GridMainMeisaiSet_New();
            }
        }

        private void g_CellMouseClick(object sender, EventArgs e)
        {
            // The cell is taken from the mouse coordinates of the click, and a click outside any
            // cell stops here.
            MouseEventArgs ex = e as MouseEventArgs;
            APayDh.Grid.Cell = APayDh.Grid.GetCellFromMose(ex.X, ex.Y);
            if (APayDh.Grid.Cell == null) return;
            GridAPayMeisaiSet();
        }

        /// <summary>
        /// 新規・修正画面選択時のサブグリッド表示
        /// </summary>
        private void g_CellMouseClickKey(object sender, KeyEventArgs e)
        {
            //キーボード操作
            if (TextExtensions.In(e.KeyCode, Keys.Up, Keys.Down))
            {
                // Up and Down keys reload the sub card for the newly current APayDh row.
                GridAPayMeisaiSet();
            }
        }

        /// <summary>
        /// Grid表示変更時
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // Only delegates to the base; nothing is computed here.
            base.On_CalcFields(g, StartRow, LastRow, Db);
        }

        /// <summary>
        /// 行移動時
        /// </summary>
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);
            if (Dh == APayDh)
            {
                // The current APayDh row is kept in scrapDbSts. NewActCheck reads its PayGaku in
                // Modi mode, Touroku replaces it with the original values, and
                // MeisaiSet_forMinusJitu clears it.
                scrapDbSts = ((PaymentActualTable)APayDh.Database).All;
            }
        }

        /// <summary>
        /// 支払明細で、修正をするとき、支払合計金額を操作不可にする機能
        /// </summary>
        private void SetReadOnly_MeisaiWK()
        {
            // Delete mode locks every field. Other modes combine the ReadOnlyGrid and ReadOnlyMei
            // settings.
            if (BtnDel000.Checked)
            {
                SubDh.SetReadOnlyAndColor(true);
            }
            else
            {
                SubDh.SetReadOnlyAndColor(true, SubDh.ReadOnlyGrid, true, SubDh.ReadOnlyMei);//プロパティで変更出来る変数を併用
            }
            // MinusJitu locks everything first and then unlocks only PDATE, PAYGAKU and CHARGE;
            // the order matters because the blanket call would undo the unlocks.
            if (SelectedDMode == TDMode.MinusJitu)
            {
                SubDh.SetReadOnlyAndColor(true);
                SubDh.SetReadOnlyAndColor("PDATE", false);
                SubDh.SetReadOnlyAndColor("PAYGAKU", false);
                SubDh.SetReadOnlyAndColor("CHARGE", false);
            }
        }

        /// <summary>
        /// 処理モード選択ボタン機能
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, EventArgs e)
        {
            // For the four mode buttons, the schedule-side amount fields (matched by
            // Substr(cs.Name, 6)) are visible only in New mode, and the tab order is rebuilt
            // because visibility changed.
            if (TextExtensions.In(sender, BtnNew000, BtnModi000, BtnDel000, BtnMinusJitu000))
            {
                foreach (EditDbControl cs in SubDh.Dict.Values)
                {
                    if (TextExtensions.In(TextExtensions.Substr(cs.Name, 6), "YOTEIGAKU", "TAX", "DISCOUNT", "CHOUSEIGAKU", "TAXGAKU", "PAYSUMIGAKU", "HIKIATEGAKU", "UNPAID"))
                        cs.Visible = (sender == BtnNew000);
                }
                ClickInvoker.SortEditDb(ActivePnl.Panel1, 0, true, true);//タブ順設定
            }
            // SetReadOnly_MeisaiWK runs after the base handler and reads SelectedDMode and
            // BtnDel000.Checked as they stand then; the card is emptied last.
            base.DModeSentakuBtn_Click(sender, e);
            SetReadOnly_MeisaiWK();
            SubDh.GetNoRecord();
        }

        /// <summary>
        /// TWデータ登録・修正
        /// </summary>
        public void Touroku(TDMode DMode, DataHouseControl _SubDh, TPaySRc _OrgPaySRc)
        {
            // Validate pushes pending control edits into the record before the required-field and
            // date-format check reads it.
            Validate();
            _SubDh.Database.ChkRequiredFldAndDateFormat(true, _SubDh.RequiredList);
            //必須
            if (!_SubDh.Database.Active || TextExtensions.isNull(_SubDh.Database.PayOrder))
            {
                // A record that is not active, or has no PayOrder, is reported through Err.Pool
                // and nothing is written.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(1659));
                return;
            }

            if (TextExtensions.In(DMode, TDMode.Del, TDMode.Modi))
            {
                // Outside text mode, the original values of the record being changed are kept in
                // scrapDbSts.
                if (!AppGlobals.TextReadWrite)
                    scrapDbSts = ((PaymentActualTable)_SubDh.Database).AllOrg;
            }

            bool tourokuOk;
            // Delete first checks that PAYSUMIGAKU can absorb the removal, then DelAct adjusts the
            // totals, and only when it returns true is the row removed from the grid data.
            if (DMode == TDMode.Del) //"削除"
            {
                if (DelActCheck(_SubDh.Database))
                    tourokuOk = DelAct(_SubDh.Database,TDMode.Del);
                else tourokuOk = false;

                if (tourokuOk) _SubDh.DeleteRecord();
            }
            else
            {
                // New and MinusJitu share one path: NewActCheck reports failures through Err.Exit
                // and otherwise returns true, and NewAct then adds the amount to the schedule row.
                if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu))
                {
                    //※マイナス実用処理
                    if (NewActCheck(_SubDh.Database, _OrgPaySRc, DMode) )
                    {
                        NewAct(_SubDh, _OrgPaySRc, DMode);
                    }
                }
                else if (DMode == TDMode.Modi) //変更
                {
                    //初回データ保持
                    PaymentActualTable TargetPayA = new PaymentActualTable();
                    // The stored row, as it is before the edit, is loaded by PayOrder, PayEda and
                    // Portion. DelAct(TargetPayA, Modi) first takes its old amount out of
                    // PAYSUMIGAKU, and NewAct then adds the new amount, so the check must pass
                    // before either runs.
                    TargetPayA.GetSQL("Select * from " + AppStartup.PayATbl + " where " + SqlHelper.MakePayOrderEBStr(_SubDh.Database.PayOrder, _SubDh.Database.PayEda, _SubDh.Database.Portion, ""));

                    if (NewActCheck(_SubDh.Database, _OrgPaySRc, TDMode.Modi, TargetPayA) && DelAct(TargetPayA, TDMode.Modi))
                    {
                        if (_SubDh.Database.Keiri == 1) //明細が経理済みフラグを落としてしまう「支払経理W状態→手動値=1」の操作防止
                        {
                            _SubDh.Database.Keiri = 2;
                        }
                        NewAct(_SubDh, _OrgPaySRc, TDMode.Modi, TargetPayA);
                    }
                }
                // In Modi and MinusJitu, when SubDh carries a user WHERE condition, the saved row
                // is checked against it, and a failure is reported through Err.Exit.
                if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr)
                    && TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.MinusJitu)) //明細行のチェック
                {
                    tourokuOk = true;
                    ClickInvoker.Tourokucheck(SubDh, SelectedDMode, _SubDh.Database, ref tourokuOk, true);
                    if (!tourokuOk) AppStartup.Err.Exit(MessageTranslator.TransMsg(46611));
                }
            }


            // The caller's schedule record and the card are cleared after every outcome, and
            // ErrF.Return runs last.
            _OrgPaySRc.Clear();
            _SubDh.GetNoRecord();
            SharedState.ErrF.Return();
        }

        /// <summary>
        /// 登録・修正		登録・修正をします
        /// </summary>
        public void BitBtnTourokuClick(object sender, EventArgs e)
        {
            //全体 EachFrm.BitBtnTourokuClick対策
            SubDh.FromBtn = true;
            // When focus is in an edit control and the active record has errors, the user can
            // choose to cancel the edit; either way nothing is registered.
            if (ActiveControlIsTEditDB())
            {
                if (ActiveDh.Database.Err_Have)
                {
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n"
                        + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                        ActiveDh.On_nvCancel_Click(null, null);
                    return;
                }
                else if (!Validate()) return;
            }

            // New mode registers one row per selected schedule row, each in its own transaction;
            // the other modes run Touroku once, inside a single transaction.
            if (SelectedDMode == TDMode.New) //"新規"
            {
                this.On_BitBtnTourokuClick_New((PaymentActualTable)SubDh.Database);
            }
            else
            {
                try
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(44106), true);
                    PaymentScheduleTable OtherData = new PaymentScheduleTable();
                    // The schedule row for the card's PayOrder and PayEda is loaded as the
                    // original schedule values that Touroku and its checks compare against.
                    OtherData.GetSQL("Select * from " + AppStartup.PaySTbl + " where " + SqlHelper.MakePayOrderEStr(SubData.PayOrder, SubData.PayEda, ""));
                    Touroku(SelectedDMode, SubDh, OtherData.All);
                    // EndTrans is reached only when Touroku returns normally; any exception rolls
                    // the transaction back through RBTransErr.
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(44106));
                }
                catch (Exception e2) { SqlHelper.RBTransErr(MessageTranslator.TransMsg(44106), e2); }

            } //"修正、削除"

            SubDh.FromBtn = false;

            Redisplay(1);
            // A synthetic cell position (0, 0) re-runs row-enter handling on MainDh in New mode,
            // or on SubDh otherwise; Redisplay(1) and Redisplay(0) bracket this refresh and the
            // card clearing.
            DataGridViewCellEventArgs e1 = new DataGridViewCellEventArgs(0, 0);
            if (SelectedDMode == TDMode.New) //"新規"
                On_g_RowEnter(MainDh, e1);
            else
                On_g_RowEnter(SubDh, e1);
            SubDh.Modified = false;
            SubDh.MeisaiClear();

            Redisplay(0);
        }

        /// <summary>
        /// 新規登録。「新規」と「マイナス実」で共用
        /// </summary>
        public bool NewAct(DataHouseControl subdh, TPaySRc OrgPaySRc, TDMode DMode, PaymentActualTable OrgData = null)
        {
            //支払情報Ｓ取得
            PaymentScheduleTable PaySData = new PaymentScheduleTable();
            // When no schedule row is found for the card's PayOrder and PayEda, no totals are
            // changed, but the log entry and DataKoushin still run.
            decimal over = 0;
            if (PaySData.GetSQL("Select * from " + AppStartup.PaySTbl + " where " + SqlHelper.MakePayOrderEStr(subdh.Database.PayOrder, subdh.Database.PayEda, "")))
            {
                //変更前のデータ
                decimal BeforeSa = OrgPaySRc.PaySumiGaku - (OrgPaySRc.YoteiGaku + OrgPaySRc.Tax - OrgPaySRc.Discount + OrgPaySRc.ChouseiGaku - OrgPaySRc.HikiateGaku);

                // BeforeSa = PaySumiGaku - (YoteiGaku + Tax - Discount + ChouseiGaku -
                // HikiateGaku) from the original schedule values. For example, paid 8000 against a
                // due of 10000 gives -2000, and a positive value means more was paid than is due.
                // The new amount is then added to the freshly read PaySumiGaku.
                PaySData.PaySumiGaku += subdh.Database.PayGaku;

                //変更後のデータ
                decimal AfterSa = PaySData.PaySumiGaku - (PaySData.YoteiGaku + PaySData.Tax - PaySData.Discount + PaySData.ChouseiGaku - PaySData.HikiateGaku);
                // AfterSa is the same difference after the addition. For example, 8000 + 3000 -
                // 10000 = 1000. In New mode a positive AfterSa is added to OVERPAY, so 500 becomes
                // 1500.
                over = SqlHelper.GetDcm("select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(PaySData.PayeeCode));
                if (DMode == TDMode.New) //"新規"
                {
                    if (AfterSa > 0) //支払情報Sの支払済み金額が変更すると、支払先マスタの過払い金額を変更
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=" + (over + AfterSa).ToString() + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(PaySData.PayeeCode));
                    }
                }
                else if (DMode == TDMode.Modi) //変更
                {
                    decimal sa_now = 0;

                    // In Modi, sa_now = old amount - new amount. OVERPAY is set directly to
                    // Large(BeforeSa - sa_now, 0), not added to the current value. For example,
                    // with BeforeSa 1000 and an edit from 5000 to 4000, sa_now is 1000 and the
                    // value passed is 0.
                    sa_now = OrgData.PayGaku - subdh.Database.PayGaku;

                    if (BeforeSa > 0 || BeforeSa - sa_now > 0) //支払情報Sの支払済み金額が変更すると、支払先マスタの過払い金額を変更
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=" + UiMessages.Large(BeforeSa - sa_now, 0).ToString() + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(PaySData.PayeeCode));
                    }
                }
                else if (DMode == TDMode.MinusJitu) //マイナス実
                {
                    // In MinusJitu, PayGaku is negative. With OVERPAY 3000 and BeforeSa 2000: an
                    // amount of -500 gives 2500, while -5000 makes BeforeSa + PayGaku negative, so
                    // OVERPAY becomes 3000 - 2000 = 1000.
                    if (BeforeSa > 0) //支払情報Sの支払済み金額が変更すると、支払先マスタの過払い金額を変更
                    {
                        decimal OverChange = over + subdh.Database.PayGaku;
                        if (BeforeSa + subdh.Database.PayGaku < 0)
                        {
                            OverChange = over - BeforeSa;
                        }
                        SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=" + OverChange.ToString() + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(PaySData.PayeeCode));
                    }
                }

                //データ更新
                PaySData.Post(true, false, true);
            }
            // The schedule row with its raised PaySumiGaku is posted inside the found branch; Free
            // runs in both cases.
            PaySData.Free();

            AppStartup.Log.Write(2, MessageTranslator.TransMsg(44277) + subdh.Database.PayOrder + MessageTranslator.TransMsg(16) + subdh.Database.PayEda.ToString());
            // DataKoushin saves the actual payment row itself, and the method returns true on
            // every path.
            subdh.DataKoushin();
            SharedState.ErrF.Return();

            return true;
        }

        public bool NewActCheck(DataRowEditor NewData, TPaySRc OrgPaySRc, TDMode DMode, PaymentActualTable OrgData = null)
        {
            #region チェック 1-先月までの支払明細データ入力チェック
            //チェック 1-先月までの支払明細データ入力チェック
            decimal over;
            // The prior-month lock applies only when both settings are on. New and MinusJitu check
            // the new date. Modi fails if either the stored date or the new date falls before
            // TogetuStartDate, compared as strings.
            if (SystemSettings.NoInputLastMonthPay && SystemSettings.NoInputLastMonthJitu)
            {
                if ((TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu) && String.Compare(NewData.PDate, SystemSettings.TogetuStartDate) < 0)
                    || (DMode == TDMode.Modi && (String.Compare(OrgData.PDate, SystemSettings.TogetuStartDate) < 0 || String.Compare(NewData.PDate, SystemSettings.TogetuStartDate) < 0)))
                {
                    string date = NewData.PDate;
                    if (DMode == TDMode.Modi && String.Compare(NewData.PDate, SystemSettings.TogetuStartDate) > 0)
                    {
                        date = OrgData.PDate; //修正後の日付での判定だと修正だけで登録可能になってしまうため、修正前で検出
                    }
                    AppStartup.Err.Exit(AppGlobals.MsgDoNotInputPriorMonth + "\r\n" +
                            MessageTranslator.TransMsg(46166) + NewData.PayOrder + "  " + MessageTranslator.TransMsg(46167) + NewData.PayEda.ToString() + "  " + MessageTranslator.TransMsg(46168) + date);
                }
            }
            #endregion

            #region チェック 2-マイナス伝票は登録できない
            // A zero amount is rejected. A negative amount is rejected in New mode, and in Modi
            // when the selected row (scrapDbSts) was positive, so a positive row cannot be edited
            // into a negative one.
            if (NewData.PayGaku == 0) //0円はエラー
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(44278));
            }
            if (NewData.PayGaku < 0)
            {
                if (DMode == TDMode.New)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44279));
                }
                if (DMode == TDMode.Modi && scrapDbSts.PayGaku > 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44280));
                }
            }
            #endregion

            #region チェック 3-修正　過払い金チェック
            // Sa is how much the edit lowers the amount. For example, 5000 edited to 4000 gives
            // 1000. SumiGaku is the schedule's overpaid part, passed through Large with 0. The
            // check fails when OVERPAY minus Small(Sa, SumiGaku) would go below zero.
            if (DMode == TDMode.Modi)
            {
                over = SqlHelper.GetDcm("select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(OrgPaySRc.PayeeCode));
                //修正金額-支払済金額＞過払い金額の場合は過払い金計算に取り込むデータが計れないのでエラー
                decimal Sa = OrgData.PayGaku - NewData.PayGaku;

                decimal SumiGaku = UiMessages.Large(OrgPaySRc.PaySumiGaku - (OrgPaySRc.YoteiGaku + OrgPaySRc.Tax - OrgPaySRc.Discount + OrgPaySRc.ChouseiGaku - OrgPaySRc.HikiateGaku), 0);

                if (over - UiMessages.Small(Sa, SumiGaku) < 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44281));
                }

                // The edit also may not lower the PAYGAKU total of this PayOrder/PayEda below
                // zero. For example, a total of 3000 with Sa 4000 fails.
                if (SqlHelper.GetDcm("select SUM(PAYGAKU) from " + AppStartup.PayATbl
                              + " where " + SqlHelper.MakePayOrderEStr(NewData.PayOrder, NewData.PayEda, "")) - Sa < 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(45489));
                }
            }
            #endregion

            #region チェック 4-マイナス実　のチェック
            // MinusJitu checks compare against minusJituFromOC, the source row captured in
            // MeisaiSet_forMinusJitu. When they pass, a note naming the source PayOrder, PayEda
            // and Bun is appended to MeiSubData.SysNote.
            if (DMode == TDMode.MinusJitu)
            {
                if (minusJituFromOC.PayGaku < 0) //あり得るケースは、「支払金額なし支払い」を行っていたケース。つまりマイナス実を2回以上行うと発生する。
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44282));
                }
                // The negation may not exceed the source amount (source 5000, entry -6000 fails),
                // nor the schedule's PaySumiGaku; the second message shows the negated Small of
                // the two.
                if (NewData.PayGaku + minusJituFromOC.PayGaku < 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44283));
                }
                if (OrgPaySRc.PaySumiGaku + NewData.PayGaku < 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44284) + "\r\n" + MessageTranslator.TransMsg(42655)
                        + "\r\n\r\n" + MessageTranslator.TransMsg(44285) + UiMessages.ConvS(-UiMessages.Small(minusJituFromOC.PayGaku, OrgPaySRc.PaySumiGaku)));
                }
                // When the schedule is overpaid, OVERPAY differs from that overpaid amount, and
                // OVERPAY plus the negative entry would drop below zero, the entry is rejected.
                over = SqlHelper.GetDcm("select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(OrgPaySRc.PayeeCode));
                if (OrgPaySRc.PaySumiGaku - (OrgPaySRc.YoteiGaku + OrgPaySRc.Tax - OrgPaySRc.Discount + OrgPaySRc.ChouseiGaku - OrgPaySRc.HikiateGaku) > 0
                    && over != OrgPaySRc.PaySumiGaku + -(OrgPaySRc.YoteiGaku + OrgPaySRc.Tax - OrgPaySRc.Discount + OrgPaySRc.ChouseiGaku - OrgPaySRc.HikiateGaku)
                    && over + NewData.PayGaku < 0)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44286));
                }

                //備考につなげて書き込む
                this.MeiSubData.SysNote = UiMessages.BetweenAddStr("\r\n", MeiSubData.SysNote, MessageTranslator.TransMsg(46565) + UiMessages.ConvS(minusJituFromOC.PayOrder) + " " + MessageTranslator.TransMsg(46167) + UiMessages.ConvS(minusJituFromOC.PayEda) + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(minusJituFromOC.Bun));
            }
            #endregion

            SharedState.ErrF.Return();
            return true;
        }

        public bool DelAct(DataRowEditor Data, TDMode DMode)
        {
            // The stored actual row is reloaded by its keys, and then its schedule row. PaySaving
            // is the due amount: YoteiGaku + Tax - Discount + ChouseiGaku - HikiateGaku.
            PaymentScheduleTable scrapDb1_bd = new PaymentScheduleTable();
            DataRowEditor WK_bdb = new DataRowEditor();
            WK_bdb.GetSQL("select * from " + AppStartup.PayATbl + " where " + SqlHelper.MakePayOrderEBStr(Data.PayOrder, Data.PayEda, Data.Portion, ""));
            scrapDb1_bd.GetSQL("select * from " + AppStartup.PaySTbl + " where " + SqlHelper.MakePayOrderEStr(WK_bdb.PayOrder, WK_bdb.PayEda, ""));
            decimal PaySaving = scrapDb1_bd.YoteiGaku + scrapDb1_bd.Tax - scrapDb1_bd.Discount + scrapDb1_bd.ChouseiGaku - scrapDb1_bd.HikiateGaku;

            // When deleting from an overpaid schedule, only the overpayment this row caused is
            // taken from OVERPAY. With a due of 10000 and 12000 paid, a 3000 row gives 12000 -
            // 3000 = 9000, which is below the due, so SubD is 2000; a 1000 row gives SubD 1000.
            if (DMode == TDMode.Del && scrapDb1_bd.PaySumiGaku - PaySaving > 0)//削除
            {
                decimal SubD;
                if (PaySaving > scrapDb1_bd.PaySumiGaku - WK_bdb.PayGaku)
                {
                    SubD = scrapDb1_bd.PaySumiGaku - PaySaving;
                }
                else
                {
                    SubD = WK_bdb.PayGaku;
                }
                // If OVERPAY is smaller than SubD, the user is told and false is returned before
                // any update, so Touroku keeps the row.
                if (SqlHelper.GetDcm("select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(scrapDb1_bd.PayeeCode)) < SubD)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(44287));
                    return false;
                }
                //過払いマスタの借方にSubD（支払い登録しすぎ差分）を足し、「金額修正の記録」追加
                SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=(select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(scrapDb1_bd.PayeeCode) + ")-(" + SubD.ToString() + ") "
                    + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(scrapDb1_bd.PayeeCode));
            }
            else if (DMode == TDMode.Del && WK_bdb.PayGaku < 0 && scrapDb1_bd.PaySumiGaku - WK_bdb.PayGaku - PaySaving > 0)
            {
                // Deleting a negative row that leaves the schedule overpaid adds the excess back
                // to OVERPAY. For example, paid 9000, row -2000 and due 10000 give 9000 + 2000 -
                // 10000 = 1000.
                decimal SubD = scrapDb1_bd.PaySumiGaku - WK_bdb.PayGaku - PaySaving;
                //過払いマスタの借方にSubD（支払い登録しすぎ差分）を足し、「金額修正の記録」追加
                SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=(select OVERPAY from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(scrapDb1_bd.PayeeCode) + ")+(" + SubD.ToString() + ") "
                                + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(scrapDb1_bd.PayeeCode));
            }

            //支払合計の更新 「支払合計金額＝支払情報Sの支払済み金額」修正・削除なら同じ
            SqlHelper.ExeSQL("update " + AppStartup.PaySTbl + " set PAYSUMIGAKU=" + (scrapDb1_bd.PaySumiGaku - WK_bdb.PayGaku).ToString()
                        + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePayOrderEStr(WK_bdb.PayOrder, WK_bdb.PayEda, ""));

            // PAYSUMIGAKU always drops by the stored row's amount. In Modi neither OVERPAY branch
            // runs, and NewAct later adds the new amount back; the actual row itself is not
            // deleted here.
            return true;
        }

        /// <summary>
        /// テキスト入出力時の削除処理
        /// </summary>
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
            // Runs only during text read/write. UserAccess is created on first use, and the same
            // check-then-delete pair as Touroku is applied.
            if (!AppGlobals.TextReadWrite) return;
            if (UserAccess == null) UserAccess = new StockAllocator(SystemSettings);
            if (DelActCheck(Dh.Database)) DelAct(Dh.Database, TDMode.Del);
        }
        /// <summary>
        /// 削除前のチェック
        /// </summary>
        public bool DelActCheck(DataRowEditor Data)
        {
            //CheckDelact チェック 明細が先月以前なら削除不可
            if (SystemSettings.NoInputLastMonthPay && SystemSettings.NoInputLastMonthJitu && String.Compare(Data.PDate, SystemSettings.TogetuStartDate) < 0)
            {
                // A row dated before TogetuStartDate cannot be deleted when both prior-month
                // settings are on.
                AppStartup.Err.Exit(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" +
                                MessageTranslator.TransMsg(46166) + Data.PayOrder + "  " + MessageTranslator.TransMsg(46167) + Data.PayEda.ToString() + "  " + MessageTranslator.TransMsg(46168) + Data.PDate);
            }

            //支払い情報Sの取得
            PaymentScheduleTable scrapDb1_bd = new PaymentScheduleTable();
            // The stored row and its schedule row are loaded exactly as in DelAct, so the check
            // sees the values DelAct will use.
            DataRowEditor WK_bdb = new DataRowEditor();
            //削除条件に使用した支払い明細の情報を取得
            WK_bdb.GetSQL("select * from " + AppStartup.PayATbl + " where " + SqlHelper.MakePayOrderEBStr(Data.PayOrder, Data.PayEda, Data.Portion, ""));
            //削除条件に使用した支払い明細の情報に加え、支払い情報Sの情報を取得
            scrapDb1_bd.GetSQL("select * from " + AppStartup.PaySTbl + " where " + SqlHelper.MakePayOrderEStr(WK_bdb.PayOrder, WK_bdb.PayEda, ""));

            //支払い情報Sの支払済み金額が減算の金額より小さいとエラー
            if (scrapDb1_bd.PaySumiGaku < WK_bdb.PayGaku)
            {
                // PaySumiGaku must cover the row being removed. For example, 2000 paid against a
                // 3000 row fails.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(45490));
            }

            return true;
        }

        /// <summary>
        /// 新規登録。メイン画面で選択した行ごとに登録する
        /// </summary>
        private void On_BitBtnTourokuClick_New(PaymentActualTable InputData)
        {
            TPaySRc OrgPaySRc;
            // A scratch data house owned by this form holds each row to register, so SubDh's own
            // record is not saved directly.
            DataHouseControl WorkDh = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
            WorkDh.OwnerFrm = this;
            List<int> SelectedRows = MainDh.SelectedList(1, true, "");
            SubDh.FromBtn = true;
            Validate();
            PaymentActualTable WorkData = new PaymentActualTable();
            WorkDh.Database = WorkData;
            PaymentActualTable WorkAddData = new PaymentActualTable();
            WorkDh.AddDb = WorkAddData;
            WorkDh.SelectStrMain = "*";
            // Each selected schedule row gets its own transaction, so a skipped or failed row
            // rolls back only itself.
            foreach (int Row in SelectedRows)
            {
                try
                {
                    // Moving CurrentIndex makes MainData and OrgPaySRc refer to this selected
                    // schedule row.
                    MainData.CurrentIndex = Row;
                    bool checkOk = true;
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(44288), true);
                    OrgPaySRc = ((PaymentScheduleTable)MainData).All;
                    if (SelectedRows.Count == 1)
                    {
                        //1行のみなら画面の入力内容を使う
                        if (MainData.PayOrder != SubData.PayOrder)
                        {
                            // The card is refilled when it belongs to a different PayOrder than
                            // the selected row (PayEda is not compared), and then the screen
                            // values are copied into the work record.
                            SetOrgPayAData((PaymentScheduleTable)MainData, (PaymentActualTable)SubData);
                        }
                        SqlHelper.CopyDt2Dt(SubData, WorkDh.Database, null, false, null, true);
                    }
                    else
                    {
                        // With several rows selected, the card is ignored and each row gets the
                        // computed defaults from SetOrgPayAData.
                        SetOrgPayAData((PaymentScheduleTable)MainData, (PaymentActualTable)WorkDh.Database);
                    }

                    //支払情報Sが無い場合はスキップ
                    if (0 >= SqlHelper.GetInt("Select count(PAYORDER) from " + AppStartup.PaySTbl + " where " + SqlHelper.MakePayOrderEStr(OrgPaySRc.PayOrder, OrgPaySRc.PayEda, "")))
                    {
                        // A schedule row that no longer exists is reported (the message appears
                        // only outside text mode), and that row's transaction is rolled back.
                        UiMessages.MsgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(44289) + "\r\n" + MessageTranslator.TransMsg(44290) + "=" + OrgPaySRc.PayOrder + "," + MessageTranslator.TransMsg(2278) + "=" + OrgPaySRc.PayEda.ToString(), null);
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(44288));
                        continue;
                    }
                    // A work record without PayOrder is rolled back silently.
                    if (TextExtensions.isNull(WorkDh.Database.PayOrder))
                    {
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(44288));
                        continue;
                    }

                    Touroku(TDMode.New, WorkDh, OrgPaySRc);
                    if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr))
                    {
                        // The registered row must still match SubDh's user WHERE condition; if it
                        // does not, that row's transaction is rolled back instead of committed.
                        ClickInvoker.Tourokucheck(SubDh, SelectedDMode, WorkDh.Database, ref checkOk, true);
                        if (!checkOk)
                        {
                            SqlHelper.RBTrans(MessageTranslator.TransMsg(44288));
                            continue;
                        }
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(44288));
                }
                catch (Exception ex) { SqlHelper.RBTransErr(MessageTranslator.TransMsg(44288), ex); }
            }
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        public void BitBtnCancelClick(object sender, EventArgs e)
        {
            // In New mode the main edit is cancelled, the schedule grid is reloaded and the card
            // is rebuilt from the current schedule row. Other modes cancel and reload only the sub
            // card.
            if (SelectedDMode == TDMode.New) //"新規"
            {
                MainDh.CancelEdit();
                MainDh.ClearMasterCheck();
                MainDh.GetSiboriData(true);
                GridMainMeisaiSet();
                SubDh.Modified = false;
                return;
            }
            SubDh.CancelEdit();
            SubDh.ClearMasterCheck();
            SubDh.GetSiboriData(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: it sets the child z-order of the form's panels, the client size and the
        /// "APay" name and caption, inside suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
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
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // AccountsPayableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "APay";
            this.Text = "APay";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
