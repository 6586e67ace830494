/*
 * Lists slip rows and lets the user narrow them with five toggle buttons that test due date NDATE
 * against today and compare the quantities KVOL, TJITU and TJITUM. It can also mail each section
 * its own rows as a CSV file, and close selected slips. A toggle click goes through
 * MentBtnsChecked and then reloads the data, while the PrepareSQL and MakeFilter overrides add
 * this screen's date placeholders and filter fragment to the query text. The Org* fields keep a
 * snapshot of the five toggle states that ReSetBtnsChecked writes back. Each_Load must run before
 * mailing or closing, because it creates SlipProc and fills AllDh, which those paths use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Screen class whose SQL pieces, filter, toggle handling and row colouring are supplied by
    /// overriding DataEntryForm hooks.
    /// </summary>
    public class ScheduleListForm : DataEntryForm
    {
        public static ScheduleListForm Instance;

        /// <summary>
        /// Adds nothing to FormLibraryDefault; the constructor creates one and hands it to the base
        /// class as Lib.
        /// </summary>
        public class FormLibrary : FormLibraryDefault
        {
            public FormLibrary() { }
        }

        /// <summary>
        /// 画面の型
        /// </summary>
        public static Type FormType = typeof(ScheduleListForm);

        /// <summary>
        /// Same object as the inherited Lib, assigned once in the constructor.
        /// </summary>
        public ScheduleListForm.FormLibrary FrmLib;

        /// <summary>
        /// 納期メッセージボタンのチェック状態
        /// </summary>
        public bool OrgBtnYoteiChecked = false;

        /// <summary>
        /// 納期割れメッセージボタンのチェック状態
        /// </summary>
        public bool OrgBtnOkureChecked = false;

        /// <summary>
        /// 納期割れ限度メッセージボタンのチェック状態
        /// </summary>
        public bool OrgBtnOkureGendoChecked = false;

        /// <summary>
        /// 進捗見えるボタンのチェック状態
        /// </summary>
        public bool OrgBtnSusumiChecked = false;

        /// <summary>
        /// 検査待ちボタンのチェック状態
        /// </summary>
        public bool OrgBtnKensaMachiChecked = false;

        /// <summary>
        /// 変更前伝票レコードのバックアップ用変数
        /// </summary>
        public TSlipRc OrgSlipRc;
        /// <summary>
        /// 変更後伝票レコード用変数
        /// </summary>
        public TSlipRc NewSlipRc;

        /// <summary>
        /// Null until Each_Load creates it; BtnClose_Click calls CloseShori on it for each slip it
        /// closes.
        /// </summary>
        private AlneNix.SlipProcessor SlipProc = null;

        /// <summary>
        /// Created on first use in BtnClose_Click and kept afterwards; its MentRcList collects
        /// process records during one close run and is cleared at the start of the next.
        /// </summary>
        private AllocationManager AllocMgr = null;

        /// <summary>
        /// Null until SetAllDh assigns it through a ref argument in Each_Load; MakeSendMailCSV
        /// copies its grid columns and uses its drop-down settings and UserSQL list.
        /// </summary>
        private DataHouseControl AllDh = null;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 納期分メッセージ用ボタン
        /// </summary>
        public MacroButton ScheduledButton;

        /// <summary>
        /// 納期割れメッセージ用ボタン
        /// </summary>
        public MacroButton BtnOkure;

        /// <summary>
        /// 納期割れ限度メッセージ用ボタン
        /// </summary>
        public MacroButton BtnOkureGendo;

        /// <summary>
        /// 進捗見えるボタン
        /// </summary>
        public MacroButton BtnSusumi;

        /// <summary>
        /// 検査待ちボタン
        /// </summary>
        public MacroButton BtnKensaMachi;

        /// <summary>
        /// 納期メッセージツールバー
        /// </summary>
        public StatefulToolStrip BarAOkurHyouji;

        /// <summary>
        /// Mail toolbar holding BtuIkkatu, BtnOne and EditVendor; InitializeComponent sets all
        /// three items to hidden.
        /// </summary>
        private SingleButtonToolBar BarMail;
        /// <summary>
        /// Calls SendMail with no vendor, so every section with a mail address is sent its list.
        /// </summary>
        private MacroButton BtuIkkatu;
        /// <summary>
        /// Sends only to the section code typed into EditVendor.
        /// </summary>
        private MacroButton BtnOne;
        /// <summary>
        /// Holds the section code that BtnOne_Click passes to SendMail as vendor.
        /// </summary>
        private TToolStripTextBox EditVendor;

        /// <summary>
        /// 終了ボタンバー
        /// </summary>
        public SingleButtonToolBar BarProc;

        /// <summary>
        /// 終了ボタン
        /// </summary>
        public MacroButton BtnClose;
        /// <summary>
        /// Hidden grid that MakeSendMailCSV fills from MainDh and SendMail writes out as each
        /// section's CSV file.
        /// </summary>
        private OrderGrid MailGrid;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ScheduleListForm()
        {
            FrmCnt.UseMainMei = true;                      // デフォルトでは表示
            FrmCnt.UseSubDh = false;                       // デフォルトでは表示
            FrmCnt.UseTabCnt = false;                      // モックアップ用タブの表示状態
            FrmCnt.UseLeftPanel = false;                   // モックアップ用ペインの表示状態
            FrmCnt.UseSubMei = false;                      // モックアップ用ペインの表示状態
            FrmCnt.UseRightPanel = false;                  // モックアップ用ペインの表示状態
            FrmCnt.UseTreeView = true;                     // モックアップ用ツリービューの表示状態

            // Creates the toggle buttons, mail bar and MailGrid that the overrides below read.
            this.InitializeComponent();
            //共通ロジッククラスの生成
            FrmLib = new FormLibrary();
            // Giving the base class the same instance keeps Lib and FrmLib in step.
            Lib = FrmLib;
        }

        /// <summary>
        /// 画面表示時に呼び出されるメソッド
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Rebuilt with the current SystemSettings each time the form loads.
            SlipProc = new AlneNix.SlipProcessor(SystemSettings);

            //仮に用意した各ボタンの初期設定
            BtnOkureGendo.Text = SystemSettings.OkureGendo.ToString() + MessageTranslator.TransMsg(10904);

            // If any toggle is already on when the form loads, the data is reloaded at once so the
            // filter from MakeFilter applies.
            if (ScheduledButton.Checked || BtnOkure.Checked || BtnOkureGendo.Checked ||
                BtnSusumi.Checked || BtnKensaMachi.Checked)
            {
                ActiveDh.GetSiboriData(true);
            }

            BarMail.BtnV.Image = BRABERIO.Properties.Resources.Mail;
            BarProc.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            // AllDh is passed by ref so SetAllDh can assign it; the mail CSV path depends on it
            // afterwards.
            SetAllDh(ref AllDh, null, 2, null, false, null, null, null, true, true, null);
        }

        /// <summary>
        /// 機能ボタンと機能ボタンリストを紐付けを行うメソッド
        /// </summary>
        protected override void MakeObjFuncList()
        {
            // Clearing first keeps repeated calls from registering the toolbar name twice; the
            // upper-cased name of the toggle bar is in the list before the base builds the
            // function-button list.
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarAOkurHyouji.Name.ToUpper());
            // 共通ロジッククラスの機能ボタンリストを取得
            base.MakeObjFuncList();
        }

        /// <summary>
        /// Where 句、または Select 句、From 句、Where 句、Union 句を生成するメソッド
        /// </summary>
        /// <param name="Dh">データハンドル</param>
        /// <param name="SelectStr">Select 句</param>
        /// <param name="FromStr">From 句</param>
        /// <param name="WhereStr">Where 句</param>
        /// <param name="UnionStr">Union 句</param>
        /// <param name="OrderByStr">OrderBy 句</param>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // Uses Today19S when it is set, else today's date as yyyyMMdd with a trailing "1"
            // appended.
            string ccIncToday = AppGlobals.Today19S;
            if (TextExtensions.isNull(ccIncToday))
                ccIncToday = DateTime.Today.ToString("yyyyMMdd") + "1";
            // Seven days from today in the same shape; only WhereStr receives it, while SelectStr
            // only gets [ccIncToday].
            DateTime ccfuture = DateTime.Today;
            ccfuture = ccfuture.AddDays(7);
            string ccfutureday = ccfuture.ToString("yyyyMMdd") + "1";
            // Placeholders in the query text are swapped for quoted values before base.PrepareSQL
            // runs.
            WhereStr = WhereStr.Replace("[ccIncToday]", SqlHelper.QuoteValue(ccIncToday));
            WhereStr = WhereStr.Replace("[ccfuture]", SqlHelper.QuoteValue(ccfutureday));
            SelectStr = SelectStr.Replace("[ccIncToday]", SqlHelper.QuoteValue(ccIncToday));

            // When KouteiType is 3 or 4, only rows with KBAN=0 are kept.
            if (TextExtensions.In(SystemSettings.KouteiType, new[] { 3, 4 }))
            {
                WhereStr = SqlHelper.PlusAnd(WhereStr) + " KBAN=0";
            }

            // Base processing runs after the placeholder swap and before the final condition, so
            // that condition is joined onto whatever the base produced.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            // 検査待ちではない時
            if (!BtnKensaMachi.Checked)
            {
                // Unless the inspection-wait toggle is on, a row stays only if NDATE is today or
                // later, or KVOL exceeds the larger of TJITU and TJITUM. For example, KVOL 10,
                // TJITU 4 and TJITUM 6 compare 10 with 6, so the row is kept even when overdue.
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "(s.NDATE>=" + SqlHelper.QuoteValue(ccIncToday) + " or s.KVOL>(case when s.TJITU>s.TJITUM then s.TJITU else s.TJITUM END))");
            }
        }

        /// <summary>
        /// フィルタを作成するメソッド
        /// SQL部品（左側に挿入する検索条件）
        /// </summary>
        /// <param name="Dh"></param>
        /// <returns>フィルター</returns>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // This screen's fragment is built in MyFilter, and each checked toggle below
            // overwrites it. When several toggles are on, the last one in this order wins:
            // BtnOkure, BtnSusumi, ScheduledButton, BtnOkureGendo, BtnKensaMachi. With none on,
            // MyFilter stays empty.
            string Today;
            string Filter = "";
            string MyFilter = "";
            string StrD;

            // Today19S is the reference date for the overdue and progress tests; the scheduled and
            // limit tests replace Today with shifted dates.
            Today = AppGlobals.Today19S;


            //フィルタ部品      
            //納期割れチェック
            if (BtnOkure.Checked)
            {
                // OIncToday decides whether a row due today already counts as overdue (<=) or not
                // yet (<).
                if (SystemSettings.OIncToday)
                    StrD = "(NDATE<=" + SqlHelper.QuoteValue(Today) + ")";
                else
                    StrD = "(NDATE<" + SqlHelper.QuoteValue(Today) + ")";
                // Overdue also needs KVOL above both TJITU and TJITUM.
                MyFilter = StrD + "and(KVOL>TJITU)" + "and(KVOL>TJITUM)";
            }
            //進捗見えるチェック
            if (BtnSusumi.Checked)
            {
                // SIncToday decides whether a due date of today counts for the progress view.
                if (SystemSettings.SIncToday)
                    StrD = "(NDATE>=" + SqlHelper.QuoteValue(Today) + ")";
                else
                    StrD = "(NDATE>" + SqlHelper.QuoteValue(Today) + ")";
                // Progress means the row is not yet past due and TJITU or TJITUM is non-zero, in
                // the form NotEqOrNull builds.
                MyFilter = "(" + StrD + " and (" + AppStartup.LedgerDb.NotEqOrNull("TJITU", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0") + "))";
            }

            //納期分チェック
            if (ScheduledButton.Checked)
            {
                //先行優先
                int Sakiyuki = SystemSettings.Sakiyuki;
                // The reference date is moved Sakiyuki days by CalcYYMMDD. For example, Sakiyuki 3
                // selects unfinished rows with NDATE up to today plus 3.
                Today = UiMessages.SetYMD19S(UiMessages.CalcYYMMDD(Today, Sakiyuki));
                MyFilter = "(NDATE<=" + SqlHelper.QuoteValue(Today) + ")and(KVOL>TJITU)" + "and(KVOL>TJITUM)";
            }

            //納期割れ限度チェック
            if (BtnOkureGendo.Checked)
            {
                //納期遅れ限度
                Today = UiMessages.SetYMD19S(UiMessages.CalcYYMMDD(AppGlobals.TodayS, -SystemSettings.OkureGendo));
                // Starts from TodayS shifted back OkureGendo days, so only rows at least that late
                // remain. For example, OkureGendo 5 keeps NDATE up to five days before today.
                MyFilter = "(NDATE<=" + SqlHelper.QuoteValue(Today) + ")and(KVOL>TJITU)" + "and(KVOL>TJITUM)";
            }

            //検査待ちチェック
            if (BtnKensaMachi.Checked)
            {
                // Inspection wait means TJITUM is non-zero and ahead of TJITU, and KVOL is still
                // above TJITU.
                MyFilter = " (" + AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0") + ")and(TJITUM>TJITU)and (KVOL>TJITU)";
            }

            // The base filter is joined with this screen's fragment; when the base gives nothing,
            // the fragment is used alone.
            Filter = base.MakeFilter(Dh);

            if (TextExtensions.isNull(Filter))
                Filter = MyFilter;
            else
                Filter = SqlHelper.BetweenAnd(MyFilter, Filter);

            return Filter;
        }

        /// <summary>
        /// 納期メッセージ系チェックボタン押下時のメソッド
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BtnOkureMsgFrm_Click(object sender, EventArgs e)
        {
            // Shared click handler for all five toggles. Because CheckOnClick is set, Checked
            // already holds the new state when Click fires, and that state is passed on as
            // SelectChecked. After MentBtnsChecked adjusts the toggles, GetSiboriData reloads so
            // the new filter applies.
            MacroButton Btn = null;
            bool SelectChecked = false;
            bool OnClick = false;
            if (sender is MacroButton)
            {
                Btn = (MacroButton)sender;
                SelectChecked = Btn.Checked;
                OnClick = true;
            }
            MentBtnsChecked(Btn, SelectChecked, OnClick, null);
            ActiveDh.GetSiboriData(true);
        }

        /// <summary>
        /// OrgBtnチェックボタンコントロールの状態設定（押下時のみ使用）
        /// </summary>
        /// <param name="dh">処理中のDh</param>
        /// <param name="btn">押されたチェックボタンハンドル</param>
        /// <param name="OnClick">ハンドル生（ボタン押下時）か</param>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            // Base state is recorded first, then this screen's five toggles.
            base.SetOrgBtnsChecked(dh, btn, OnClick);

            // On a click, the clicked button's Checked has already flipped; inverting it here
            // makes the snapshot below record its value from before the click.
            if (OnClick && btn is MacroButton)
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;

            // Snapshot read back later by ReSetBtnsChecked.
            OrgBtnYoteiChecked = ScheduledButton.Checked;
            OrgBtnOkureChecked = BtnOkure.Checked;
            OrgBtnOkureGendoChecked = BtnOkureGendo.Checked;
            OrgBtnSusumiChecked = BtnSusumi.Checked;
            OrgBtnKensaMachiChecked = BtnKensaMachi.Checked;

            // Puts back the live value inverted above; without this second inversion the button
            // would keep showing the opposite state.
            if (OnClick && btn is MacroButton)
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
        }

        /// <summary>
        /// OrgBtnチェックボタンコントロールの状態設定
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            // After the base restores its own controls, the five toggles get the states saved by
            // SetOrgBtnsChecked.
            base.ReSetBtnsChecked();

            ScheduledButton.Checked = OrgBtnYoteiChecked;
            BtnOkure.Checked = OrgBtnOkureChecked;
            BtnOkureGendo.Checked = OrgBtnOkureGendoChecked;
            BtnSusumi.Checked = OrgBtnSusumiChecked;
            BtnKensaMachi.Checked = OrgBtnKensaMachiChecked;
        }

        /// <summary>
        /// チェックボタン初期状態をメンテするメソッド
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="SelectChecked"></param>
        /// <param name="OnClick"></param>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            // MyDh lets a caller target another data handle; null means ActiveDh.
            DataHouseControl Dh;
            if (MyDh == null) Dh = ActiveDh;
            else Dh = MyDh;

            base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);

            // Object をボタンコントロールに変更
            MacroButton LastSelectedCtl = null;
            // obj can be a MacroButton or a string; only a button is kept for the comparison
            // below.
            if (TextExtensions.isNotNull(obj) && obj is MacroButton)
            {
                LastSelectedCtl = (MacroButton)obj;
            }

            bool DoLinkSQL = false;
            // A string containing "LinkSQL" marks a call coming from a link, which also clears the
            // toggles.
            if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
            {
                DoLinkSQL = true;
            }

            // Clearing after the base call means show-all, run and link requests start with none
            // of this screen's toggles applied.
            if (LastSelectedCtl == Dh.BtnAll || LastSelectedCtl == Dh.BtnDo || DoLinkSQL)
            {
                // 全件表示・実行・リンクから来た時は一旦全部OFFにします
                ScheduledButton.Checked = false;       // 納期分メッセージ用
                BtnOkure.Checked = false;       // 納期割れメッセージ用
                BtnOkureGendo.Checked = false;  // 納期割れ限度メッセージ用
                BtnSusumi.Checked = false;      // 進捗見えるメッセージ用
                BtnKensaMachi.Checked = false;  // 検査待ちメッセージ用
            }
        }

        /// <summary>
        /// 各画面内でのCalcFields処理を実施する
        /// </summary>
        /// <param name="g">OrderGridのインスタンス</param>
        /// <param name="StartRow">計算を開始する行</param>
        /// <param name="LastRow">計算を終了する行</param>
        /// <param name="Db">元となるDb</param>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // Base computed fields come first, then row colours for rows from StartRow up to but
            // excluding LastRow.
            base.On_CalcFields(g, StartRow, LastRow, Db);

            //納期割れや、画面毎の条件付き背景
            for (int xx = StartRow; xx < LastRow; ++xx)
            {
                ClickInvoker.SetNoSeibanRowColor(g, Db, xx);
            }
        }

        /// <summary>
        /// メールに載せるファイルを作成する
        /// </summary>
        public string MakeSendMailCSV()
        {
            //巨大なSQLをまとめて実行できないので、まず最初のSELECTの結果で作成しているMailGridに対して、
            //USERSQLに記載のSQLをMailGrid行数分行う
            MailGrid.DataSource = null;
            // Columns are copied from AllDh's grid only the first time, while MailGrid has none.
            if (MailGrid.Columns.Count < 1) AllDh.Grid.ColumCopy(MailGrid);

            //見積工数はusersqlの結果を代入するので型を変える
            SortedList<string, Type> TypeDef = new SortedList<string, Type>();
            TypeDef["EMA"] = typeof(System.Decimal);

            //ドロップダウンリスト付き項目をリストボックスタイプに変更
            ClickInvoker.SetGridCombBox(MailGrid, MainDh.Database, AllDh.FrmName, AllDh.DropDownStr, TypeDef);

            // Binding MainDh's current table means the rows are whatever SendMail last loaded with
            // GetSiboriData.
            MailGrid.DataSource = MainDh.Database.Table;

            string TmpStr;
            Type ColumType;
            // Each row runs every UserSQL entry. Each [Fld] placeholder takes that row's cell
            // text, quoted with QuoteValue for string fields and inserted bare otherwise. GetStr
            // then runs the query, and the result is converted to the type of the column named by
            // the entry key. For example, a string field CODE holding A1 turns [CODE] into the
            // quoted A1.
            for (int p = 0; p < MailGrid.Rows.Count; ++p)
            {
                // The whole inner loop is skipped when AllDh has no UserSQL text.
                if (p >= 0 && TextExtensions.isNotNull(AllDh.UserSQLStr))
                {
                    //UserSql部品
                    foreach (var kvp in AllDh.UserSQLList)
                    {
                        TUserSQL tu = kvp.Value;
                        TmpStr = tu.SQLStr;

                        foreach (TFld_Type fld in tu.OkikaeList)
                        {
                            if (fld.fType == AppGlobals.TFieldType.ftString)
                                TmpStr = TmpStr.Replace("[" + fld.Fld + "]", SqlHelper.QuoteValue(MailGrid.GetGridStr(fld.Fld, p, true)));
                            else
                                TmpStr = TmpStr.Replace("[" + fld.Fld + "]", MailGrid.GetGridStr(fld.Fld, p, true));
                        }
                        TmpStr = SqlHelper.GetStr(TmpStr);

                        // Int, decimal and double columns get numeric conversions; any other type
                        // is stored as text.
                        ColumType = MailGrid[kvp.Key, p].ValueType;
                        if (ColumType == typeof(int))
                            MailGrid[kvp.Key, p].Value = UiMessages.ConvI(TmpStr);
                        else if (ColumType == typeof(decimal))
                            MailGrid[kvp.Key, p].Value = UiMessages.ConvD(TmpStr);
                        else if (ColumType == typeof(double))
                            MailGrid[kvp.Key, p].Value = UiMessages.ConvDbl(TmpStr);
                        else
                            MailGrid[kvp.Key, p].Value = UiMessages.ConvS(TmpStr, false);
                    }
                }
            }

            // The CSV itself is written by SendMail from MailGrid; this method always returns an
            // empty string.
            return "";
        }

        /// <summary>
        /// メールを送る
        /// </summary>
        /// <param name="DoMsg">メールキャンセル時のメッセージを表示するか</param>
        public void SendMail(string vendor, bool DoMsg)
        {
            // Mails its own list as a CSV attachment to each section with a MAIL address, or only
            // to the vendor section when one is given. Any exception is reported through Err.Show.
            // The finally block restores the cursor, stops the counter and resets TextReadWrite on
            // every exit, including the early returns.
            try
            {
                MailDispatcher MMJBn = new MailDispatcher(null);

                ClickInvoker.MouseHG(this);

                string FLDS = MessageTranslator.TransMsg(36481);
                // A vendor selects a different prompt for the confirmation dialog.
                if (TextExtensions.isNotNull(vendor)) FLDS = MessageTranslator.TransMsg(36487);

                //メール実行時に作成したCSVをメール送信時に削除、
                //された結果、送信前のキャンセルに対応できないため、確認画面を追加する
                if (MMJBn.InitMail(FLDS + "\r\n" +
                        "「" + SystemSettings.MailSubjectPlanList + MessageTranslator.TransMsg(36482), Fields.fcAOkur, DoMsg) == false) return;

                // Err.Begin and Err.End bracket a completed send run with the same message.
                Err.Begin(MessageTranslator.TransMsg(36463));

                SortedList<String, String> SelectTitleL = new SortedList<String, String>();
                // Column names handed to WriteCSV together with the empty SelectTitleL list.
                List<string> SelectTitleE = new List<string>() { "DTIME", "STIME", "TAX", "RATE", "CRATE", "PRICE", "HACHUUGAKU", "CURRE", "HIMOKU", "APPROVEKEY", "APPROVER", "APPROVEDATE", "INPUTDATE", "INPUTUSER" };
                string FileName = "";
                // Date part of the file name: the displayed date with the date separator removed.
                string Today = UiMessages.ShowDateFormat(AppGlobals.Today19S).Replace(SystemSettings.DateSeparator, "");
                string SelectStr = "";


                SectionTable Rc = new SectionTable();

                // With a vendor, the section must exist and have a mail address, otherwise a
                // message is shown and nothing is sent; SelectStr then limits the section query to
                // that code.
                if (TextExtensions.isNotNull(vendor))
                {
                    if (Rc.GetSQL("select s.BUMO,s.BNAME,s.MAIL from " + AppStartup.SectTbl + " s where s.BUMO=" + SqlHelper.QuoteValue(vendor), false))
                    {
                        if (TextExtensions.isNull(Rc.Mail))
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(36485));
                            return;
                        }
                    }
                    else
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(36486));
                        return;
                    }
                    SelectStr = " and s.BUMO=" + SqlHelper.QuoteValue(vendor);
                }

                // Kept true for the whole run; the finally block sets it back to false.
                AppGlobals.TextReadWrite = true;
                // Only sections whose MAIL is not null are visited; if the query finds none,
                // nothing is sent and the counter is not started.
                if (Rc.GetSQL("select s.BUMO,s.BNAME,s.MAIL from " + AppStartup.SectTbl + " s where " + SqlHelper.IsNotNull("s.MAIL", false) + SelectStr, false))
                {
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(36463), Rc.RecordCount, "", true);
                    MMJBn.Mailer.Clear();
                    // The do-while handles the first section returned by GetSQL before Next is
                    // called.
                    do
                    {
                        AppStartup.Counter.Count();
                        // Loads this section's slips: DOFUKUSUU 0 to 4 match on VENDOR, and
                        // DOFUKUSUU 5 matches on BUMO.
                        MainDh.GetSiboriData("" +
                            " (s.DOFUKUSUU in(0,1,2,3,4) and s.VENDOR=" + SqlHelper.QuoteValue(Rc.Bumo) + ") " +
                            "or (s.DOFUKUSUU=5 and s.BUMO=" + SqlHelper.QuoteValue(Rc.Bumo) + ")"
                            , "", true);
                        // Must follow the reload, because MakeSendMailCSV binds MailGrid to the
                        // table just loaded.
                        MakeSendMailCSV();
                        // A section with no matching slips gets no file and no mail.
                        if (MainDh.Database.ExistRecord)
                        {
                            // For example, section B01 gives MailFolder\YoteiKanri_B01_ followed
                            // by the date and .csv.
                            FileName = SystemSettings.MailFolder + "\\YoteiKanri_" + Rc.Bumo + "_" + Today + ".csv";
                            // The top line passed in is built by the mailer from the title text,
                            // the mail address and the section name.
                            MailGrid.WriteCSV(FileName, SelectTitleL, SelectTitleE, false, false, UiMessages.GetEncodingFromName(SystemSettings.CSVFileEncode),
                                false, false, "", "", false, "", 0, true, MMJBn.Mailer.TopLine(BtnTitle00.Text, Rc.Mail, Rc.BName), false, false, false);

                            MMJBn.SendMail(Rc.Mail, SystemSettings.MailSubjectPlanList, SystemSettings.MailMessagePlanList, new List<string>() { FileName }, true, false);
                        }
                    } while (Rc.Next());
                    // After all sections, the counter stops and EndMailMsg lets the mailer finish.
                    AppStartup.Counter.Stop();
                    MMJBn.EndMailMsg();
                }

                Err.End(MessageTranslator.TransMsg(36463));
            }
            catch (Exception ee)
            {
                Err.Show(MessageTranslator.TransMsg(36463), ee, 0);
            }
            finally
            {
                ClickInvoker.MouseDef(this);
                AppStartup.Counter.Stop();
                AppGlobals.TextReadWrite = false;
            }
        }

        private void BtuMail_Click(object sender, EventArgs e)
        {
            //納期確認書を送ります
            SendMail("", true);
        }

        private void BtnOne_Click(object sender, EventArgs e)
        {
            string vendor;
            // An empty section code shows a message and stops.
            if (TextExtensions.isNull(EditVendor.Text))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(36484));
                return;
            }
            vendor = EditVendor.Text;

            SectionTable Rc = new SectionTable();
            // Checks that the section exists and has a mail address before calling SendMail, which
            // repeats the same check.
            if (Rc.GetSQL("select BUMO,BNAME,MAIL from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.QuoteValue(vendor), false))
            {
                if (TextExtensions.isNull(Rc.Mail))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(36485));
                    return;
                }
            }
            else
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(36486));
                return;
            }

            SendMail(EditVendor.Text, true);
        }

        private void RecordNoCheck()
        {
            // Confirms that the current row still exists in the slip table, using a WHERE clause
            // built from the row's keys. If it is gone, the list is redisplayed and
            // AppStartup.Err.Exit reports the order, branch, batch number and code.
            if (SqlHelper.ExistsSQL("select CODE from " + AppStartup.SlipTbl + " " + ActiveDh.MakeWhereStr(ActiveData.Table.Rows[ActiveData.CurrentIndex], false)) == false)
            {
                Redisplay(0);
                AppStartup.Err.Exit(MessageTranslator.TransMsg(39990) + "\r\n" + MessageTranslator.TransMsg(39948) + ActiveData.POrder + MessageTranslator.TransMsg(2) + ActiveData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + ActiveData.BatchNumber.ToString() + MessageTranslator.TransMsg(10) + ActiveData.Code);
            }
        }

        /// <summary>
        /// 納期確認の際に終了ボタンを使用した際に起動するメソッド
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Closes the selected slips one by one, each in its own transaction, after a
            // confirmation; an empty list shows a message instead.
            if (ActiveData.RecordCount_Old <= 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698));
                return;
            }
            List<int> selidx = ActiveDh.SelectedList(1, false, "");  //表示しているレコードのみ是正

            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(32845)))
            { // キャンセルしますか
                bool Success = false;

                try
                {
                    // Created on first use and reused on later runs.
                    if (AllocMgr == null) AllocMgr = new AllocationManager(SystemSettings);

                    // Emptied so process records from an earlier run are not processed again.
                    AllocMgr.MentRcList.Clear();
                    //工程の親要素を使用しているのかどうか
                    TSlipRc MentSlipRc = new TSlipRc();
                    if (BarNaviPnl.BtnV.Checked)
                    {
                        MentSlipRc.POrder = SubData.POrder;
                        MentSlipRc.PEda = SubData.ProcessBranch;
                    }

                    // Starts as Cancel; once the process-completion question is confirmed it stays
                    // Jikkou, so that question is asked at most once per run.
                    DialogButton doSeiban = DialogButton.Cancel;

                    foreach (int p in selidx)
                    {
                        MainData.CurrentIndex = p;

                        // Rows with KeyVolume 0 are not closed: with a single selection a message
                        // ends the run, otherwise the row is skipped.
                        if (MainData.KeyVolume == 0)
                        {
                            if (selidx.Count == 1)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(30766) + "\r\n" + MainData.MakeCodePOrderPKMsg());
                                return;
                            }
                            continue;
                        }

                        // Each row gets its own transaction, ended by EndTrans at the bottom;
                        // every early return below rolls it back with RBTrans first.
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(30765), false);

                        // Runs inside the transaction, right before the slip record is read.
                        RecordNoCheck();

                        // Full slip record of the current row, used by every step below.
                        OrgSlipRc = ((SlipTable)(object)MainData).All;

                        //納品済みで作番があり、納品数量Ｆ０の時はまず作番分割
                        if (TextExtensions.In(OrgSlipRc.DoSeiban, AppGlobals.fbs_SeibanSet) && TextExtensions.isNotNull(OrgSlipRc.Seiban) && OrgSlipRc.KBan == 0)
                        {
                            // This branch applies when DoSeiban is in fbs_SeibanSet, a Seiban is
                            // set and KBan is 0. With DoSeiban 2 and no TJitu, the user is asked
                            // whether to go on. Any answer but Jikkou rolls back this row and ends
                            // the run, while rows already committed stay closed.
                            if (TextExtensions.In(OrgSlipRc.DoSeiban, new[] { 2 }) && TextExtensions.isNotNull(OrgSlipRc.Seiban) && OrgSlipRc.TJitu == 0)
                            {
                                //メッセージで中止する、実行をクリックした場合はキャンセルして次へ
                                TResultRc ResultRc;
                                if (UiMessages.InputQuery(AppGlobals.MySystemName, "", new DialogButton[] { DialogButton.Abort, DialogButton.Jikkou }, "",
                                    MessageTranslator.TransMsg(46934) + "\r\n" + MessageTranslator.TransMsg(32417) + " : " + SqlHelper.MakeCodePOrderEKMsg(OrgSlipRc.Code, OrgSlipRc.POrder, OrgSlipRc.PEda, OrgSlipRc.KBan) + "\r\n" + MessageTranslator.TransMsg(46935) + "\r\n" +
                                    "    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(46414) + " : " + MessageTranslator.TransMsg(36469) + "\r\n" +
                                    "    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(46936) + " : " + MessageTranslator.TransMsg(46937),
                                    "", TIQType.Lbl, out ResultRc, null, true, DialogButton.Abort) != DialogButton.Jikkou)
                                {
                                    ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(30765));
                                    return;
                                }

                                //工程管理の工程状況が済ではない要素が存在しているかチェック
                                if (doSeiban != DialogButton.Jikkou && AppStartup.Opt.Proj && SqlHelper.GetSeibHku(OrgSlipRc.Code, OrgSlipRc.Bumo) == 0 &&
                                    OrgSlipRc.TJitu == 0 && SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban, OrgSlipRc.BEda)) == 3 &&
                                    SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban, OrgSlipRc.BEda) + " and " + SqlHelper.MakePOrderEStr(OrgSlipRc.POrder, OrgSlipRc.PEda, "")) > 0)
                                {
                                    // Asked only when the Proj option is on, GetSeibHku is 0, the
                                    // Seiban's HLEVEL is 3 and ProjTbl has rows for this Seiban
                                    // and order; declining rolls back and ends the run.
                                    doSeiban = UiMessages.InputQuery(AppGlobals.MySystemName,
                                        MessageTranslator.TransMsg(47080) + "\r\n" + MessageTranslator.TransMsg(47081) + "\r\n" +
                                        MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47082) + "\r\n" +
                                        MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(47083),
                                        new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort });
                                    if (doSeiban != DialogButton.Jikkou)
                                    {
                                        ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(30765));
                                        return;
                                    }
                                }
                            }
                            //入力から　登録する時点
                            else if (OrgSlipRc.DoSeiban == 1 && TextExtensions.isNotNull(OrgSlipRc.Seiban) && OrgSlipRc.TJitu == 0)
                            {
                                // DoSeiban 1 with no TJitu asks a yes/no question; answering no
                                // rolls back and ends the run.
                                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(47047) + "\r\n" + MessageTranslator.TransMsg(36760) + SqlHelper.MakeCodePOrderEKMsg(OrgSlipRc.Code, OrgSlipRc.POrder, OrgSlipRc.PEda, OrgSlipRc.KBan) + "\r\n" + SqlHelper.MakeSeibEMsg(OrgSlipRc.Seiban, OrgSlipRc.BEda)) == false)
                                {
                                    ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(30765));
                                    return;
                                }
                            }

                            // 注文全体をロックする
                            SqlHelper.LockWithPOrderAll(MainData.POrder, MainData.ProcessBranch, true);

                            if (AllocMgr == null) AllocMgr = new AllocationManager(SystemSettings);

                            // 注文全体を一旦解放分で分割
                            NewSlipRc = OrgSlipRc;
                            // The new record carries the delivered quantity TJitu as KVol, for
                            // example 4 when TJitu is 4. MentSeibAllPOrder then works through the
                            // whole order from OrgSlipRc to NewSlipRc.
                            NewSlipRc.KVol = OrgSlipRc.TJitu;
                            string saveLastSeiban = "";
                            AllocMgr.MentSeibAllPOrder(OrgSlipRc, NewSlipRc, null, ref saveLastSeiban, false, true, false, false, true, true);
                        }
                        // 作番なし時
                        else
                        {
                            // Outside the branch above, only this per-slip lock is taken instead
                            // of the whole-order lock.
                            SqlHelper.LockWithHiki(MainData.Code, MainData.POrder, MainData.ProcessBranch);
                        }

                        // Success is overwritten for every closed row, so the final message
                        // depends on the last row that reached this line.
                        Success = SlipProc.CloseShori(OrgSlipRc, true, true, true, false, new TSlipRc(), false, false, false, true, false);

                        // 工程完了連動チェック
                        // 完了にしたトランザクションの工程トランザクション
                        if (TextExtensions.isNotNull(OrgSlipRc.Seiban) && 3 == SqlHelper.GetInt("select HLEVEL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban, OrgSlipRc.BEda)))
                        {
                            // When the slip's Seiban has HLEVEL 3, a process record is queued for
                            // after the loop, carrying the JEDA of the order's project row with
                            // RBAN=0.
                            AllocationManager.TMentRc MentRc = new AllocationManager.TMentRc();
                            int JEda;
                            JEda = SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(OrgSlipRc.Seiban, OrgSlipRc.BEda) + " and RBAN=0 and PORDER=" + SqlHelper.QuoteValue(OrgSlipRc.POrder));
                            MentRc.Seiban = OrgSlipRc.Seiban;
                            MentRc.BEda = OrgSlipRc.BEda;
                            MentRc.JEda = UiMessages.ConvI(JEda);
                            AllocMgr.MentRcList.Add(MentRc);
                        }

                        // Commits this row before moving to the next.
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(30765));
                    }

                    // Process updates run after all transactions, once per distinct Seiban plus
                    // BEda. The key is the two joined as text, for example S1 and 2 give S12.
                    if (AllocMgr.MentRcList.Count > 0)
                    {
                        List<string> SeibEList = new List<string>();
                        for (int i = 0; i < AllocMgr.MentRcList.Count; i++)
                        {
                            //重複していない内部工程の場合実行する。
                            if (!SeibEList.Contains(AllocMgr.MentRcList[i].Seiban + AllocMgr.MentRcList[i].BEda.ToString()))
                            {
                                SeibEList.Add(AllocMgr.MentRcList[i].Seiban + AllocMgr.MentRcList[i].BEda.ToString());
                                AllocMgr.MentProjBySlip(AllocMgr.MentRcList[i].Seiban, AllocMgr.MentRcList[i].BEda, AllocMgr.MentRcList[i].JEda, 30, true, AllocMgr.MentRcList, OrgSlipRc.KVol, OrgSlipRc.KVol, null, null);
                            }
                        }
                    }

                    // Reached only when the loop finishes; early returns skip the redisplay.
                    Redisplay(0);

                    // The count shown is selidx.Count, which covers all selected rows, including
                    // skipped ones.
                    if (Success)
                        UiMessages.MsgEnd(MessageTranslator.TransMsg(30767) + selidx.Count.ToString());

                }
                catch (Exception e2)
                {
                    // Any exception rolls back the open transaction and reports the error.
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(30765), e2);
                }
            }
        }

        #region Visual Studio で生成されたコード

        /// <summary>
        /// Windows フォーム デザイナで使用されます。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components created on this.components, such as the MacroButtons and
            // MailGrid, before the base dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ScheduleListForm));

            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();

            this.BarAOkurHyouji = new StatefulToolStrip();
            this.ScheduledButton = new MacroButton(this.components);
            this.BtnOkure = new MacroButton(this.components);
            this.BtnOkureGendo = new MacroButton(this.components);
            this.BtnSusumi = new MacroButton(this.components);
            this.BtnKensaMachi = new MacroButton(this.components);
            this.BarMail = new SingleButtonToolBar();
            this.BtuIkkatu = new MacroButton(this.components);
            this.BtnOne = new MacroButton(this.components);
            this.EditVendor = new TToolStripTextBox();
            this.BarProc = new SingleButtonToolBar();
            this.BtnClose = new MacroButton(this.components);
            this.MailGrid = new OrderGrid(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarAOkurHyouji.SuspendLayout();
            this.BarMail.SuspendLayout();
            this.BarProc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MailGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarProc);
            this.PnlHeader.Controls.Add(this.BarMail);
            this.PnlHeader.Controls.Add(this.BarAOkurHyouji);
            this.PnlHeader.Size = new System.Drawing.Size(1300, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarAOkurHyouji, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarMail, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarProc, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Location = new System.Drawing.Point(971, 84);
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
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BarAOkurHyouji
            // 
            this.BarAOkurHyouji._AllUpOnClosing = false;
            this.BarAOkurHyouji.ClickThrough = false;
            this.BarAOkurHyouji.Dock = DockStyle.None;
            this.BarAOkurHyouji.Items.AddRange(new ToolStripItem[] {
            this.ScheduledButton,
            this.BtnOkure,
            this.BtnOkureGendo,
            this.BtnSusumi,
            this.BtnKensaMachi});
            this.BarAOkurHyouji.Location = new System.Drawing.Point(646, 2);
            this.BarAOkurHyouji.Name = "BarAOkurHyouji";
            this.BarAOkurHyouji.Size = new System.Drawing.Size(206, 25);
            this.BarAOkurHyouji.TabIndex = 21;
            this.BarAOkurHyouji.Text = "BarAOkurHyouji";
            // 
            // ScheduledButton
            // 
            this.ScheduledButton._WriteSelectedRows = true;
            this.ScheduledButton.AccessibleName = "des";
            this.ScheduledButton.CheckOnClick = true;
            this.ScheduledButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ScheduledButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.ScheduledButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnYotei.Image")));
            this.ScheduledButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ScheduledButton.Name = "BtnYotei";
            this.ScheduledButton.Size = new System.Drawing.Size(36, 22);
            this.ScheduledButton.Text = MessageTranslator.TransMsg(3839);
            this.ScheduledButton.ToolTipText = MessageTranslator.TransMsg(6792);
            this.ScheduledButton.Click += new System.EventHandler(this.BtnOkureMsgFrm_Click);
            // 
            // BtnOkure
            // 
            this.BtnOkure._WriteSelectedRows = true;
            this.BtnOkure.AccessibleName = "des";
            this.BtnOkure.CheckOnClick = true;
            this.BtnOkure.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnOkure.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnOkure.Image = ((System.Drawing.Image)(resources.GetObject("BtnOkure.Image")));
            this.BtnOkure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOkure.Name = "BtnOkure";
            this.BtnOkure.Size = new System.Drawing.Size(36, 22);
            this.BtnOkure.Text = MessageTranslator.TransMsg(3219);
            this.BtnOkure.ToolTipText = MessageTranslator.TransMsg(6791);
            this.BtnOkure.Click += new System.EventHandler(this.BtnOkureMsgFrm_Click);
            // 
            // BtnOkureGendo
            // 
            this.BtnOkureGendo._WriteSelectedRows = true;
            this.BtnOkureGendo.AccessibleName = "des";
            this.BtnOkureGendo.CheckOnClick = true;
            this.BtnOkureGendo.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnOkureGendo.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnOkureGendo.Image = ((System.Drawing.Image)(resources.GetObject("BtnOkureGendo.Image")));
            this.BtnOkureGendo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOkureGendo.Name = "BtnOkureGendo";
            this.BtnOkureGendo.Size = new System.Drawing.Size(50, 22);
            this.BtnOkureGendo.Text = MessageTranslator.TransMsg(10903);
            this.BtnOkureGendo.ToolTipText = MessageTranslator.TransMsg(6793);
            this.BtnOkureGendo.Click += new System.EventHandler(this.BtnOkureMsgFrm_Click);
            // 
            // BtnSusumi
            // 
            this.BtnSusumi._WriteSelectedRows = true;
            this.BtnSusumi.AccessibleName = "des";
            this.BtnSusumi.CheckOnClick = true;
            this.BtnSusumi.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSusumi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSusumi.Image = ((System.Drawing.Image)(resources.GetObject("BtnSusumi.Image")));
            this.BtnSusumi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSusumi.Name = "BtnSusumi";
            this.BtnSusumi.Size = new System.Drawing.Size(36, 22);
            this.BtnSusumi.Text = MessageTranslator.TransMsg(3722);
            this.BtnSusumi.ToolTipText = MessageTranslator.TransMsg(6790);
            this.BtnSusumi.Click += new System.EventHandler(this.BtnOkureMsgFrm_Click);
            // 
            // BtnKensaMachi
            // 
            this.BtnKensaMachi._WriteSelectedRows = true;
            this.BtnKensaMachi.AccessibleName = "des";
            this.BtnKensaMachi.CheckOnClick = true;
            this.BtnKensaMachi.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnKensaMachi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKensaMachi.Image = ((System.Drawing.Image)(resources.GetObject("BtnKensaMachi.Image")));
            this.BtnKensaMachi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKensaMachi.Name = "BtnKensaMachi";
            this.BtnKensaMachi.Size = new System.Drawing.Size(36, 22);
            this.BtnKensaMachi.Text = MessageTranslator.TransMsg(5259);
            this.BtnKensaMachi.ToolTipText = MessageTranslator.TransMsg(6794);
            this.BtnKensaMachi.Click += new System.EventHandler(this.BtnOkureMsgFrm_Click);
            // 
            // BarMail
            // 
            this.BarMail._AllUpOnClosing = false;
            this.BarMail._Hint = "";
            this.BarMail.ClickThrough = false;
            this.BarMail.Dock = DockStyle.None;
            this.BarMail.Items.AddRange(new ToolStripItem[] {
            this.BtuIkkatu,
            this.BtnOne,
            this.EditVendor});
            this.BarMail.Location = new System.Drawing.Point(850, 2);
            this.BarMail.Name = "BarMail";
            this.BarMail.Size = new System.Drawing.Size(35, 25);
            this.BarMail.TabIndex = 25;
            this.BarMail.Text = "taBar1";
            // 
            // BtuIkkatu
            // 
            this.BtuIkkatu._WriteSelectedRows = true;
            this.BtuIkkatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtuIkkatu.Image = ((System.Drawing.Image)(resources.GetObject("BtuIkkatu.Image")));
            this.BtuIkkatu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtuIkkatu.Name = "BtuIkkatu";
            this.BtuIkkatu.Size = new System.Drawing.Size(60, 22);
            this.BtuIkkatu.Text = MessageTranslator.TransMsg(36489);
            this.BtuIkkatu.ToolTipText = MessageTranslator.TransMsg(36490);
            this.BtuIkkatu.Visible = false;
            this.BtuIkkatu.Click += new System.EventHandler(this.BtuMail_Click);
            // 
            // BtnOne
            // 
            this.BtnOne._WriteSelectedRows = true;
            this.BtnOne.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnOne.Image = ((System.Drawing.Image)(resources.GetObject("BtnOne.Image")));
            this.BtnOne.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOne.Name = "BtnOne";
            this.BtnOne.Size = new System.Drawing.Size(60, 22);
            this.BtnOne.Text = MessageTranslator.TransMsg(36491);
            this.BtnOne.ToolTipText = MessageTranslator.TransMsg(36492) + "\r\n" + MessageTranslator.TransMsg(45491);
            this.BtnOne.Visible = false;
            this.BtnOne.Click += new System.EventHandler(this.BtnOne_Click);
            // 
            // EditVendor
            // 
            this.EditVendor.Name = "EditVendor";
            this.EditVendor.Size = new System.Drawing.Size(200, 25);
            this.EditVendor.ToolTipText = MessageTranslator.TransMsg(36493);
            this.EditVendor.Visible = false;
            // 
            // BarProc
            // 
            this.BarProc._AllUpOnClosing = false;
            this.BarProc._Hint = MessageTranslator.TransMsg(40205);
            this.BarProc.ClickThrough = false;
            this.BarProc.Dock = DockStyle.None;
            this.BarProc.Items.AddRange(new ToolStripItem[] {
            this.BtnClose});
            this.BarProc.Location = new System.Drawing.Point(885, 2);
            this.BarProc.Name = "BarProc";
            this.BarProc.Size = new System.Drawing.Size(35, 25);
            this.BarProc.TabIndex = 22;
            this.BarProc.Text = "ttStrp2";
            // 
            // BtnClose
            // 
            this.BtnClose._WriteSelectedRows = true;
            this.BtnClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(60, 22);
            this.BtnClose.Text = MessageTranslator.TransMsg(536);
            this.BtnClose.ToolTipText = MessageTranslator.TransMsg(32845);
            this.BtnClose.Visible = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // MailGrid
            // 
            this.MailGrid.RowAKubu = "";
            this.MailGrid.AllowUserToAddRows = false;
            this.MailGrid.AllowUserToOrderColumns = true;
            this.MailGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.MailGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            this.MailGrid.Code = "";
            this.MailGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MailGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.MailGrid.EnableHeadersVisualStyles = false;
            this.MailGrid.FDate = "";
            this.MailGrid.Hand = 0;
            this.MailGrid.Location = new System.Drawing.Point(515, 242);
            this.MailGrid.MultiSelect = false;
            this.MailGrid.Name = "MailGrid";
            this.MailGrid.RowPEda = 0;
            this.MailGrid.POrder = "";
            this.MailGrid.RowRBan = 0;
            this.MailGrid.RowHeadersWidth = 21;
            this.MailGrid.RowTemplate.Height = 21;
            this.MailGrid.Size = new System.Drawing.Size(59, 51);
            this.MailGrid.TabIndex = 48;
            this.MailGrid.Visible = false;
            // 
            // ScheduleListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1403, 752);
            this.Controls.Add(this.MailGrid);
            this.Name = "AOkur";
            this.Text = "AOkur";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.MailGrid, 0);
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
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarAOkurHyouji.ResumeLayout(false);
            this.BarAOkurHyouji.PerformLayout();
            this.BarMail.ResumeLayout(false);
            this.BarMail.PerformLayout();
            this.BarProc.ResumeLayout(false);
            this.BarProc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MailGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
