/*
 * Runs a payment-schedule screen with a header view (MainDh) over purchase rows and a detail view
 * (SubDh) over payment rows, adding filtering, generation, splitting and deletion to the
 * DataEntryForm base. The closing-day and payee toggles feed MakeFilter, which builds each view's
 * SQL condition. Opening the generation panel runs SetDateInput, which fills SimeDate and
 * PrevSimeDate through SetSimebi. The Do button then stores PaymentTermsStart and PaymentTermsEnd
 * and calls BtnPayDataMake3_DoSub, which reads all four, so the panel must be opened before it is
 * run. Generation, splitting and deletion each run inside one SqlHelper transaction, and RowEnter
 * fills the bottom grid with the purchase lines linked to the current payment row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {

    /// <summary>支払処理画面クラス</summary>
    public class PaymentForm : DataEntryForm {

        /// <summary>画面フォーム実体</summary>
        public static PaymentForm Current;

        /// <summary>画面固有の処理ライブラリ</summary>
        public DerivedComponent FrmLib;

        /// <summary>元の支払データ</summary>
        public TPaySRc OrgPaySRc;

        /// <summary>元の「締日」ボタンのチェック状態</summary>
        public bool OrgBtnSimebiChecked;

        /// <summary>元の「支払先コード」ボタンのチェック状態</summary>
        public bool OrgBtnPayeeCodeChecked;

        /// <summary>スプリッター位置の保持用</summary>
        private int MySplitterDist = 0;

        /// <summary>支払先プルダウン選択イベントの抑止</summary>
        private bool SkipPayeeEvent = false;

        /// <summary>
        /// Container for the designer-created components; Dispose releases it when disposing is
        /// true.
        /// </summary>
        private IContainer components;
        private StatefulToolStrip tBar1;
        /// <summary>
        /// Opens the generation panel. TabChanged enables it only on the header view, and
        /// BtnPayDataMake3_DoSub disables it during a run and re-enables it in finally.
        /// </summary>
        private MacroButton TBtnMakePayData;
        private StatefulToolStrip BarPaySibori;
        /// <summary>
        /// Closing-day filter toggle (CheckOnClick). The selection and Enter handlers switch
        /// BtnPayeeCode off when they switch this on, and the reverse; MakeFilter gives
        /// BtnPayeeCode priority if both are checked.
        /// </summary>
        private MacroButton BtnSimebi;
        private TToolStripTextBox EditSimebi;
        private MacroButton BtnPayeeCode;
        /// <summary>
        /// Items are DepartmentOption objects built by CmbPayeeCode_Redraw; their Bumo value is
        /// used as the payee code in filters and lookups.
        /// </summary>
        private BaseTableComboBox CmbPayeeCode;
        private TransactionPanel DPnlCalc;
        /// <summary>
        /// Payment month text; BtnPayDataMake3_DoSub strips slashes from it and writes the result
        /// to PMONTH.
        /// </summary>
        private TextBoxWithLabel EdtTuki;
        private Panel PnlFooter;
        private OrderGrid GoukeiGrid;
        private TextBoxWithLabel EdtPaySaki;
        private MacroButton TBtnYoteiBunkatu;
        /// <summary>
        /// Split panel; its labels carry the source order and branch from BtnBunkatu_Click to
        /// BtnBunkatu_Do_Click.
        /// </summary>
        private TransactionPanel DPnlBunkatu;
        private TextBoxWithLabel EdtYoteigaku;
        private Label label2;
        /// <summary>
        /// Payment-item choice; its text must be a key of DDListHash, and the mapped value is what
        /// gets stored in PAYH.
        /// </summary>
        private LabeledComboBox CmbPayH;
        /// <summary>
        /// Shows the source PAYEDA; the text is placed unquoted into the lookup query in
        /// BtnBunkatu_Do_Click, so it must stay numeric.
        /// </summary>
        private Label LblMotoEda;
        private Label label5;
        /// <summary>
        /// Shows the source PAYORDER; BtnBunkatu_Do_Click reads its Text back to find the row to
        /// split.
        /// </summary>
        private Label LblMotoOrder;
        private Label label3;
        private StatefulToolStrip BarDelete;
        private MacroButton BtnDel;
        /// <summary>
        /// Start of the purchase date range; SetDateInput fills it with the day after PrevSimeDate,
        /// and EditMkSwcTbl_Validating normalizes it.
        /// </summary>
        private EditDbControl EdtStart;
        /// <summary>
        /// End of the purchase date range; SetDateInput fills it with SimeDate.
        /// </summary>
        private EditDbControl EdtLast;

        /// <summary>締日</summary>
        private string SimeDate = "";

        /// <summary>前回締日</summary>
        private string PrevSimeDate = "";

        /// <summary>絞込み開始日</summary>
        private string PaymentTermsStart = "";

        /// <summary>絞込み終了日</summary>
        private string PaymentTermsEnd = "";

        /// <summary>支払科目のプルダウン表示と値の辞書</summary>
        private Dictionary<string, string> DDListHash = new Dictionary<string, string>();

        /// <summary>明細合計グリッド用スプリッター</summary>
        public Splitter Splitter1 = new Splitter();

        /// <summary>機能名を設定するコンストラクタ</summary>
        public PaymentForm() {
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            InitializeComponent();

            // The same DerivedComponent instance is stored in FrmLib and in the base Lib field, so
            // both names refer to one object.
            FrmLib = new DerivedComponent();
            Lib = FrmLib;
        }

        /// <summary>フォーム初期化毎の追加処理</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void Each_Load(object sender, EventArgs e) {
            if (DesignMode) { return; }

            // Relabels the register button and sets its hints; the add and cancel buttons are then
            // taken off the action bar.
            BtnTouroku00.Text = MessageTranslator.TransMsg(1936);
            SetHint(BtnTouroku00, MessageTranslator.TransMsg(30853));
            SystemSettings.SetHint(BtnTouroku00, SystemSettings.KeyMainBtn);
            BarDousa.Items.Remove(BtnAdd00); //追加ボタン削除
            BarDousa.Items.Remove(BtnCancel00);

            // The Do and Cancel buttons of the two transaction panels are wired here rather than
            // in InitializeComponent.
            DPnlCalc.BtnDo.Click += BtnPayDataMake3_Do_Click;
            DPnlBunkatu.BtnDo.Click += BtnBunkatu_Do_Click;
            DPnlBunkatu.BtnCancel.Click += BtnBunkatu_Cancel_Click;

            // Split and delete act on a payment row, so they start disabled; TabChanged enables
            // them only while SubDh is active.
            TBtnYoteiBunkatu.Enabled = false;
            BtnDel.Enabled = false;

            //スプリッター＋合計グリッド
            Splitter1.Parent = PnlBaseSub.Panel2;
            Splitter1.Dock = DockStyle.Bottom;
            // Restores the saved splitter distance for this form's Name; a stored 0 is replaced by
            // 200. TX00_FormClosing writes the value, and TabChanged applies MySplitterDist when
            // the detail view is shown.
            TContRc cRC = CommonLib.GetRc(Name, "SplitterDistance", AppGlobals.AttribType.prv);
            if (cRC.IntVal == 0) { cRC.IntVal = 200; }
            MySplitterDist = cRC.IntVal;
            // The footer holding the totals grid is docked at the bottom of the same panel as the
            // splitter, so the splitter resizes it.
            PnlFooter.Parent = PnlBaseSub.Panel2;
            PnlFooter.Dock = DockStyle.Bottom;
            //---↓グリッド生成コード---
            GoukeiGrid.Dock = DockStyle.Fill;
            // 24 columns, matching in order the 24 values each row gets in On_g_RowEnter: VENDOR,
            // vendor name, PORDER, PEDA, KBAN, BUN, CODE, NAME, AKUBU, FDATE, KDATE, APRICE, JITU,
            // BUY, BUYGAKU, BUYTAX, their sum, TIMEGAKU, VMTIME, CONS, CONSGAKU, CONSTAX, their
            // sum, and the total of the five amounts. Adding or reordering a column means changing
            // both row arrays too.
            GoukeiGrid.ColumnCount = 24;
            GoukeiGrid.Columns[0].HeaderText = MessageTranslator.TransMsg(1741);
            GoukeiGrid.Columns[0].Width = 100;
            GoukeiGrid.Columns[0].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[1].HeaderText = MessageTranslator.TransMsg(3067);
            GoukeiGrid.Columns[1].Width = 120;
            GoukeiGrid.Columns[1].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[2].HeaderText = MessageTranslator.TransMsg(3226);
            GoukeiGrid.Columns[2].Width = 100;
            GoukeiGrid.Columns[2].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[3].HeaderText = MessageTranslator.TransMsg(2278);
            GoukeiGrid.Columns[3].Width = 30;
            GoukeiGrid.Columns[3].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[4].HeaderText = MessageTranslator.TransMsg(31799);
            GoukeiGrid.Columns[4].Width = 30;
            GoukeiGrid.Columns[4].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[5].HeaderText = MessageTranslator.TransMsg(3255);
            GoukeiGrid.Columns[5].Width = 30;
            GoukeiGrid.Columns[5].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[6].HeaderText = MessageTranslator.TransMsg(1739);
            GoukeiGrid.Columns[6].Width = 100;
            GoukeiGrid.Columns[6].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[7].HeaderText = MessageTranslator.TransMsg(1740);
            GoukeiGrid.Columns[7].Width = 120;
            GoukeiGrid.Columns[7].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[8].HeaderText = MessageTranslator.TransMsg(3103);
            GoukeiGrid.Columns[8].Width = 60;
            GoukeiGrid.Columns[8].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[9].HeaderText = MessageTranslator.TransMsg(3282);
            GoukeiGrid.Columns[9].Width = 70;
            GoukeiGrid.Columns[9].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[10].HeaderText = MessageTranslator.TransMsg(25025);
            GoukeiGrid.Columns[10].Width = 70;
            GoukeiGrid.Columns[10].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[11].HeaderText = MessageTranslator.TransMsg(1177);
            GoukeiGrid.Columns[11].Width = 120;
            // Rows are added unbound, so DataPropertyName "Money" acts only as a marker that
            // GoukeiGrid_CellFormatting checks; it is set on columns 11, 14 to 17 and 20 to 23.
            GoukeiGrid.Columns[11].DataPropertyName = "Money";
            GoukeiGrid.Columns[11].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[12].HeaderText = MessageTranslator.TransMsg(3283);
            GoukeiGrid.Columns[12].Width = 100;
            GoukeiGrid.Columns[12].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[13].HeaderText = MessageTranslator.TransMsg(3284);
            GoukeiGrid.Columns[13].Width = 100;
            GoukeiGrid.Columns[13].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[14].HeaderText = MessageTranslator.TransMsg(3285);
            GoukeiGrid.Columns[14].Width = 120;
            GoukeiGrid.Columns[14].DataPropertyName = "Money";
            GoukeiGrid.Columns[14].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[15].HeaderText = MessageTranslator.TransMsg(14326);
            GoukeiGrid.Columns[15].Width = 100;
            GoukeiGrid.Columns[15].DataPropertyName = "Money";
            GoukeiGrid.Columns[15].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[16].HeaderText = MessageTranslator.TransMsg(44151);
            GoukeiGrid.Columns[16].Width = 120;
            GoukeiGrid.Columns[16].DataPropertyName = "Money";
            GoukeiGrid.Columns[16].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[17].HeaderText = MessageTranslator.TransMsg(15637);
            GoukeiGrid.Columns[17].Width = 120;
            GoukeiGrid.Columns[17].DataPropertyName = "Money";
            GoukeiGrid.Columns[17].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[18].HeaderText = MessageTranslator.TransMsg(16933);
            GoukeiGrid.Columns[18].Width = 100;
            GoukeiGrid.Columns[18].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[19].HeaderText = MessageTranslator.TransMsg(3288);
            GoukeiGrid.Columns[19].Width = 100;
            GoukeiGrid.Columns[19].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[20].HeaderText = MessageTranslator.TransMsg(3289);
            GoukeiGrid.Columns[20].Width = 120;
            GoukeiGrid.Columns[20].DataPropertyName = "Money";
            GoukeiGrid.Columns[20].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[21].HeaderText = MessageTranslator.TransMsg(14328);
            GoukeiGrid.Columns[21].Width = 100;
            GoukeiGrid.Columns[21].DataPropertyName = "Money";
            GoukeiGrid.Columns[21].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[22].HeaderText = MessageTranslator.TransMsg(44152);
            GoukeiGrid.Columns[22].Width = 120;
            GoukeiGrid.Columns[22].DataPropertyName = "Money";
            GoukeiGrid.Columns[22].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            GoukeiGrid.Columns[23].HeaderText = MessageTranslator.TransMsg(30991);
            GoukeiGrid.Columns[23].Width = 120;
            GoukeiGrid.Columns[23].DataPropertyName = "Money";
            GoukeiGrid.Columns[23].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            // The formatting handler is attached after the columns exist and applies to every
            // column tagged "Money".
            GoukeiGrid.CellFormatting += GoukeiGrid_CellFormatting;

            GoukeiGrid.ReadOnly = true;
            //---↑グリッド生成コード---

            CmbPayeeCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            // Autocomplete draws from the items CmbPayeeCode_Redraw loads, so it has nothing to
            // offer until Each_Shown has run.
            CmbPayeeCode.AutoCompleteSource = AutoCompleteSource.ListItems;

            // A positive SizeKaiuriHeader fixes the combo's width; zero or less keeps AutoSize.
            if (SystemSettings.SizeKaiuriHeader > 0) {
                CmbPayeeCode.AutoSize = false;
                CmbPayeeCode.Width = SystemSettings.SizeKaiuriHeader;
            }

            //支払科目プルダウンの表示と値の辞書を作成
            string sList = AppGlobals.DDListPayH;
            // DDListPayH is read as a prefix up to the first "=", then entries separated by ";" of
            // the form value:label. For each entry, the text before ":" becomes the dictionary
            // value and the rest becomes the key, so "1:Cash" maps Cash to 1. If a label repeats,
            // the first entry wins.
            UiMessages.CutStr("=", ref sList, false); //初めの「=」を読み飛ばす。
            // Loops until CutStr has consumed the whole list.
            while (sList.isNotNull()) {
                string sKey = UiMessages.CutStr(";", ref sList, false); //「;」までを抜出し
                string sCut = UiMessages.CutStr(":", ref sKey, false); //「:」までを抜出し
                if (! DDListHash.ContainsKey(sKey)) { DDListHash.Add(sKey, sCut); } //辞書に無いもののみ登録
            }
            //---

            SubDh.Navigator.Items.Remove(SubDh.nvCopy); SubDh.Navigator.Items.Remove(SubDh.nvAdd); SubDh.Navigator.Items.Remove(SubDh.nvDel);

            //「TAXGAKU」「UNPAID」は右寄せ
            foreach (EditDbControl fld in SubDh.MeisaiPanel.Controls) {
                // TAXGAKU and UNPAID, the two fields On_CalcFields computes, are right-aligned in
                // the detail panel.
                if (fld._DataField.In("TAXGAKU", "UNPAID")) { fld.EditDbEdt0.TextAlign = HorizontalAlignment.Right; }
            }
        }

        /// <summary>支払先プルダウンを再作成します</summary>
        /// <param name="Byougen">絞込み条件</param>
        /// <param name="OrderBy">並び順</param>
        private void CmbPayeeCode_Redraw(string Byougen, string OrderBy) {
            // The list is cleared first, so a query that returns nothing leaves the combo empty.
            CmbPayeeCode.Items.Clear();  //初期化
            PayeeMasterTable Rec = new PayeeMasterTable();
            // Byougen is placed straight after the table name, so it must be empty or a full where
            // clause. GetSQL positions on the first row, so the do-while adds that row before
            // calling Next.
            if (Rec.GetSQL("select PAYEECODE,PNAME from " + AppStartup.PayMTbl + " " + Byougen + " order by " + OrderBy)) {
                do {
                    DepartmentOption Fld4 = new DepartmentOption(Rec.PayeeCode, Rec.PName);
                    CmbPayeeCode.Items.Add(Fld4);
                } while (Rec.Next());
                // Items show their DropDownStr property and carry the payee code in Bumo, the
                // value MakeFilter and SetDateInput read.
                CmbPayeeCode.ComboBox.DisplayMember = "DropDownStr";
                CmbPayeeCode.ComboBox.ValueMember = "Bumo";
            }
        }

        /// <summary>フォームが最初に画面に表示された時に１回のみ発生するイベント用の追加処理</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void Each_Shown(object sender, EventArgs e) {
            // Returns in the designer and whenever the base form's CaleOpened is false, leaving
            // the payee list unloaded.
            if (DesignMode || (! CaleOpened)) { return; }

            // Loads every payee, sorted by code.
            CmbPayeeCode_Redraw("", "PAYEECODE"); //支払先コード順
        }

        /// <summary>合計グリッドの金額列の書式設定</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public void GoukeiGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            OrderGrid Sender = (OrderGrid)sender;
            // Only columns tagged "Money" are reformatted. Convert.ToDecimal turns a null cell
            // into 0, Gf45 processes the number, and FormatDbl applies the pattern MakeFormat
            // builds from PeriodHyoujiGaku.
            if (Sender.Columns[(e).ColumnIndex].DataPropertyName == "Money") {
                e.Value = UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(Convert.ToDecimal(e.Value)));
            }
        }

        /// <summary>支払データ作成ボタン（入力パネルの開閉）</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPayDataMake3_Click(object sender, EventArgs e) {
            // At least one usable filter is required: the closing-day toggle on with text, or the
            // payee toggle on with an item selected. For example, with the closing-day toggle off
            // and no payee selected, the message is shown and the panel stays closed. With the
            // payee toggle on and a selection, the check passes even if the day box is empty.
            if (((!BtnSimebi.Checked) || (EditSimebi.Text.isNull()))
            && ((!BtnPayeeCode.Checked) || (CmbPayeeCode.SelectedItem == null))) {
                UiMessages.MsgS(MessageTranslator.TransMsg(46459));
                return;
            }

            // Switch toggles the panel. Only when it has just opened are the dates, the month,
            // SimeDate and PrevSimeDate recalculated by SetDateInput, and EdtPaySaki is hidden.
            DPnlCalc.Switch();
            if (DPnlCalc.Visible) {
                SetDateInput();
                EdtPaySaki.Visible = false;
            }
        }

        /// <summary>支払データ作成の実行ボタン</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPayDataMake3_Do_Click(object sender, EventArgs e) {
            // Both range boundaries must be filled; otherwise a message is shown and nothing is
            // filtered or created.
            if (((EdtStart._StrVal.isNull())
            || (EdtLast._StrVal.isNull()))) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44154));
                return;
            }
            // The normalized dates are kept in fields because BtnPayDataMake3_DoSub rebuilds the
            // same range condition from them.
            PaymentTermsStart = UiMessages.SetDateFormat(EdtStart._StrVal);
            PaymentTermsEnd = UiMessages.SetDateFormat(EdtLast._StrVal);

            // An invalid date ends the click without a message.
            if ((UiMessages.IsDate(PaymentTermsStart) == false) || (UiMessages.IsDate(PaymentTermsEnd) == false)) { return; }

            // Re-filters the header view to purchase rows whose FDATE or KDATE falls in the range.
            // The user sees these rows, which the later aggregation reads through FromActStr and
            // WhereActStr, before confirming.
            MainDh.GetSiboriData("(k.FDATE >= " + SqlHelper.QuoteValue(PaymentTermsStart) + " and"
                               + "(k.FDATE <= " + SqlHelper.QuoteValue(PaymentTermsEnd) + ")"
                               + " or(k.KDATE >= " + SqlHelper.QuoteValue(PaymentTermsStart) + ") and"
                               + "(k.KDATE <= " + SqlHelper.QuoteValue(PaymentTermsEnd) + "))");

            // Declining the confirmation keeps the new filter but creates nothing.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44155)
                             + "\r\n" + MessageTranslator.TransMsg(44156))) { return; }
            BtnPayDataMake3_DoSub(sender, e);
        }

        /// <summary>絞り込まれた仕入データから、支払先毎に支払データを作成します</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPayDataMake3_DoSub(object sender, EventArgs e) {
            // PMONTH comes from EdtTuki with slashes removed; a value shorter than five characters
            // gets "20" prepended. For example, "24/05" becomes "2405" and then "202405", while
            // "2024/05" becomes "202405" and is left as is.
            string Yymm = EdtTuki._StrVal;
            Yymm = Yymm.Replace("/", "");
            if (Yymm.Length < 5) {
                Yymm = "20" + Yymm;
            }

            // Declared outside the loop. YoteiDate, SelectBetu and MaxPayGaku are reassigned for
            // each payee before use, and BetuWhere is reset inside the key-query branch.
            string YoteiDate = "";
            string SelectBetu = "";
            string BetuWhere = "";
            decimal MaxPayGaku = decimal.Zero;

            try {
                // Disabled for the duration of the run; the finally block re-enables it on every
                // exit, including the early return.
                TBtnMakePayData.Enabled = false;
                // Everything below runs in one transaction named by the same message. It ends with
                // EndTrans on success, RBTrans on the empty-aggregate path, or RBTransErr in the
                // catch.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44157), true);
                DataRowEditor MotoPayM = new DataRowEditor();
                ActTable2 KaikTbl = new ActTable2();

                // The aggregate editor is bound to the header view's table name.
                MotoPayM.tName = MainDh.Database.tName;
                string Where = "";
                // Where repeats the date-range condition only when both dates are present. It is
                // appended to the per-rate, insert and key queries so they match the filter
                // applied in BtnPayDataMake3_Do_Click.
                if ((EdtStart._StrVal.isNotNull()) && (EdtLast._StrVal.isNotNull())) { 
                    Where = " and (k.FDATE >= " + SqlHelper.QuoteValue(PaymentTermsStart) + " and (k.FDATE <= " + SqlHelper.QuoteValue(PaymentTermsEnd) + ") or (k.KDATE >= " + SqlHelper.QuoteValue(PaymentTermsStart) + ") and (k.KDATE <= " + SqlHelper.QuoteValue(PaymentTermsEnd) + "))";
                }
                
                // Returns one row per payee. The inner query sums BUYGAKU, BUYTAX, TIMEGAKU,
                // CONSGAKU and CONSTAX over the filtered header rows, grouped by payee. The outer
                // join adds the payee master's tax header, rate, currency, OVERPAY, payment-term
                // month and day, and PAYH. No row means nothing to generate, so the transaction is
                // rolled back and the method returns.
                if (MotoPayM.GetSQL("select tmp.PAYEECODE,tmp.BUYGAKU,tmp.BUYTAX,tmp.TIMEGAKU,tmp.CONSGAKU,tmp.CONSTAX,m2.TAXH,m2.TAXRATE,m2.CURRE,m2.OVERPAY,m2.PAYMENTTERMSM,m2.PAYMENTTERMSD,m2.PAYH from (select m.PAYEECODE,sum(BUYGAKU) as BUYGAKU,sum(BUYTAX) as BUYTAX,sum(TIMEGAKU) as TIMEGAKU,sum(CONSGAKU) as CONSGAKU,sum(CONSTAX) as CONSTAX" + MainDh.FromActStr + " left join " + AppStartup.PayMTbl + " m on s.PAYEECODE = m.PAYEECODE " + MainDh.WhereActStr + " group by m.PAYEECODE) tmp left join " + AppStartup.PayMTbl + " m2 on tmp.PAYEECODE=m2.PAYEECODE") == false) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(44158));
                    SqlHelper.RBTrans(MessageTranslator.TransMsg(44157));
                    return;
                }
                // The lock is taken over the CODE values of purchase rows matching the active
                // view's filter before any payment row is inserted.
                SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.KaikTbl + " k " + SqlHelper.SQL.PlusWhere(ActiveDh.WhereActStr) + ")", true);

                // Reused for every payee to read per-tax-rate sums.
                DataRowEditor rPayS3 = new DataRowEditor();
                // First followed by do-while visits each payee row once.
                MotoPayM.First();
                do {
                    // Tax accumulates across rate groups, so it restarts at zero for each payee.
                    decimal TaxGaku = decimal.Zero;
                    // Payment date from SimeDate and this payee's terms; see GetShimeIpKetsumenbi.
                    YoteiDate = GetShimeIpKetsumenbi(MotoPayM, Yymm);
                    // One new order number per payee from GetSetLastOrder, already quoted. It
                    // becomes the inserted PAYORDER and is later written onto this payee's
                    // purchase rows to link them.
                    SelectBetu = SqlHelper.QuoteValue(UiMessages.GetSetLastOrder(27, true));
                    decimal pRate;

                    // TaxHeader 1 (inclusive, per the inline comment): the allocation MaxPayGaku
                    // is the smaller of OVERPAY and purchase plus tax minus CONSGAKU and CONSTAX.
                    // For example, purchase 10000, tax 1000, CONSGAKU 2000 and CONSTAX 200 give
                    // 8800. With OVERPAY 5000 the allocation is 5000; with OVERPAY 9000 it is
                    // 8800.
                    if (MotoPayM.TaxHeader == 1) { // 内税の場合
                        if (MotoPayM.OverPay > ((MotoPayM.PurchaseAmount + MotoPayM.BuyTax) - MotoPayM.ConsGaku - MotoPayM.ConsTax))
                            MaxPayGaku = (MotoPayM.PurchaseAmount + MotoPayM.BuyTax) - MotoPayM.ConsGaku - MotoPayM.ConsTax;
                        else
                            MaxPayGaku = MotoPayM.OverPay;
                        // Inserts a schedule row with branch 0, YOTEIGAKU equal to purchase minus
                        // CONSGAKU, and TAX equal to BUYTAX minus CONSTAX. Nothing is marked as
                        // paid, and HIKIATEGAKU is set to the allocation. The select runs over
                        // this payee's filtered rows grouped by payee, so it yields at most one
                        // row.
                        SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.PaySTbl + " (PMONTH,PAYORDER,PAYEDA,PAYEECODE,PAYH,SIMEDATE,YOTEIDATE,YOTEIGAKU,TAX,PAYSUMIGAKU,HIKIATEGAKU,CURRE" + SqlHelper.DateUserStr(false) + ")\r\n"
                        + "select " + SqlHelper.QuoteValue(Yymm) + "," + SelectBetu + ",0," + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + "," + SqlHelper.QuoteValue(MotoPayM.PayH) + "," + SqlHelper.QuoteValue(SimeDate) + "," + SqlHelper.QuoteValue(YoteiDate) + "," + (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + "," + (MotoPayM.BuyTax - MotoPayM.ConsTax) + ",0," + MaxPayGaku + "," + SqlHelper.QuoteValue(MotoPayM.Curre) + SqlHelper.DateUserVal(false) + " " + MainDh.FromActStr + MainDh.WhereActStr + MainDh.AddWhereAnd(MainDh.WhereActStr, "k.PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + Where) + " group by k.PAYEECODE", true);
                    }
                    else if (MotoPayM.TaxHeader == 2) { //外税仕入明細単位
                        // TaxHeader 2: amounts are summed per tax rate. The tax contained in each
                        // gross amount is extracted as gross times rate over 100 plus rate, then
                        // rounded by OrgF45 with PeriodGaku and Tax45. For example, YOTEIGAKU
                        // 10000 and TAX 1000 at rate 10 give 11000 × 10 / 110 = 1000.
                        rPayS3.GetSQL("select SUM(k.BUYGAKU-k.CONSGAKU) as YOTEIGAKU,SUM(k.BUYTAX-k.CONSTAX) as TAX,k.TAXRATE " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.PAYEECODE = " + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + Where + " group by k.TAXRATE ");
                        do {
                            TaxGaku += UiMessages.OrgF45((rPayS3.YoteiGaku + rPayS3.Tax) * rPayS3.TaxRate / (100 + rPayS3.TaxRate), SystemSettings.PeriodGaku, SystemSettings.Tax45);
                        }
                        while (rPayS3.Next()) ;

                        // The allocation cap is net purchase plus the extracted tax. The stored
                        // TAX is also that extracted tax, not BUYTAX minus CONSTAX as in the first
                        // branch.
                        if (MotoPayM.OverPay > (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + TaxGaku)
                            MaxPayGaku = (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + TaxGaku;
                        else
                            MaxPayGaku = MotoPayM.OverPay;
                        SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.PaySTbl + " (PMONTH,PAYORDER,PAYEDA,PAYEECODE,PAYH,SIMEDATE,YOTEIDATE,YOTEIGAKU,TAX,PAYSUMIGAKU,HIKIATEGAKU,CURRE" + SqlHelper.DateUserStr(false) + ")\r\n"
                        + "select " + SqlHelper.QuoteValue(Yymm) + "," + SelectBetu + ",0," + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + "," + SqlHelper.QuoteValue(MotoPayM.PayH) + "," + SqlHelper.QuoteValue(SimeDate) + "," + SqlHelper.QuoteValue(YoteiDate) + "," + (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + "," + TaxGaku + ",0," + MaxPayGaku + "," + SqlHelper.QuoteValue(MotoPayM.Curre) + SqlHelper.DateUserVal(false) + " " + MainDh.FromActStr + MainDh.WhereActStr + MainDh.AddWhereAnd(MainDh.WhereActStr, "k.PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + Where) + " group by k.PAYEECODE", true);
                    }
                    else { //外税支払単位
                        // Other tax headers: tax is computed on each rate group's net as net ×
                        // rate × 0.01 and rounded per group. For example, 10000 at 8 gives 800 and
                        // 5000 at 10 gives 500, for 1300 in total.
                        rPayS3.GetSQL("select SUM(k.BUYGAKU-k.CONSGAKU) as YOTEIGAKU,k.TAXRATE " + MainDh.FromActStr + " " + MainDh.WhereActStr + " and k.PAYEECODE = " + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + Where + " group by k.TAXRATE ");
                        do {
                            pRate = UiMessages.ConvD(rPayS3.TaxRate);
                            TaxGaku += UiMessages.OrgF45(rPayS3.YoteiGaku * pRate * (decimal)0.01, SystemSettings.PeriodGaku, SystemSettings.Tax45);
                        }
                        while (rPayS3.Next()) ;

                        // Same cap as the TaxHeader 2 branch, using the tax computed here.
                        if(MotoPayM.OverPay>(MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + TaxGaku)
                            MaxPayGaku = (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + TaxGaku;
                        else
                            MaxPayGaku = MotoPayM.OverPay;
                        SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.PaySTbl + " (PMONTH,PAYORDER,PAYEDA,PAYEECODE,PAYH,SIMEDATE,YOTEIDATE,YOTEIGAKU,TAX,PAYSUMIGAKU,HIKIATEGAKU,CURRE" + SqlHelper.DateUserStr(false) + ")\r\n"
                        + "select " + SqlHelper.QuoteValue(Yymm) + "," + SelectBetu + ",0," + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + "," + SqlHelper.QuoteValue(MotoPayM.PayH) + "," + SqlHelper.QuoteValue(SimeDate) + "," + SqlHelper.QuoteValue(YoteiDate) + "," + (MotoPayM.PurchaseAmount - MotoPayM.ConsGaku) + "," + TaxGaku + ",0," + MaxPayGaku + "," + SqlHelper.QuoteValue(MotoPayM.Curre) + SqlHelper.DateUserVal(false) + " " + MainDh.FromActStr + MainDh.WhereActStr + MainDh.AddWhereAnd(MainDh.WhereActStr, "k.PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + Where) + " group by k.PAYEECODE", true);
                    }

                    //引当額を支払マスターの過払額から差し引く
                    if(MaxPayGaku!=decimal.Zero) {
                        // OVERPAY is set to the value read at the start minus the allocation, and
                        // the update is skipped when the allocation is zero. With OVERPAY 5000 and
                        // an allocation of 5000, the master ends at 0.
                        SqlHelper.ExeSQL("update " + AppStartup.PayMTbl + " set OVERPAY=" + (MotoPayM.OverPay - MaxPayGaku) + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode));
                    }

                    // LASTSIMEDATE only moves forward: it is set to the range end only when it is
                    // null or earlier.
                    SqlHelper.ExeSQL("update " + AppStartup.SectTbl + " set LASTSIMEDATE=" + SqlHelper.QuoteValue(PaymentTermsEnd) + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + " and (LASTSIMEDATE<" + SqlHelper.QuoteValue(PaymentTermsEnd) + " or " + SqlHelper.SQL.IsNull("LASTSIMEDATE", false) + ")");

                    // Reads the four key columns of this payee's filtered purchase rows so they
                    // can be linked to the new order; when the query finds nothing, no rows are
                    // linked.
                    if (KaikTbl.GetSQL("select k.PORDER,k.PEDA,k.KBAN,k.BUN " + MainDh.FromActStr + MainDh.WhereActStr + Where + " and (k.PAYEECODE=" + SqlHelper.QuoteValue(MotoPayM.PayeeCode) + ")") == true) {
                        // Reset so that the keys of the previous payee are not carried into this
                        // update.
                        BetuWhere = "";
                        KaikTbl.First();
                        do {
                            // Each key becomes a bracketed condition on alias a, OR-ed onto the
                            // growing condition.
                            BetuWhere = SqlHelper.BetweenOr(BetuWhere, SqlHelper.SetKakko(SqlHelper.MakePOrderEKBStr(KaikTbl.POrder, KaikTbl.ProcessBranch, KaikTbl.BatchNumber, KaikTbl.Portion, "a")));
                        }
                        while (KaikTbl.Next()) ;
                        // The combined condition selects this payee's purchase rows, whose
                        // PAYORDER is then set to the new order number.
                        SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu("update " + AppStartup.SActTbl + " a set PAYORDER=" + SelectBetu + SqlHelper.SetInputDate(false) + " where " + BetuWhere));
                    }
                } while (MotoPayM.Next());

                // Commits only after every payee is processed, so a failure partway through undoes
                // all payees.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44157));

                // Reloads the view and closes the panel after the commit.
                Redisplay(0);
                DPnlCalc.Switch();

                UiMessages.MsgS(AppGlobals.EndMsg);
            }
            catch (Exception ex) {
                // Any exception rolls back the whole run and reports it.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44157), ex);
            }
            finally {
                TBtnMakePayData.Enabled = true;
            }
        }

        /// <summary>オーバーライドして処理したいフィールドだけ指定しコール</summary>
        /// <param name="g">グリッドビュー</param>
        /// <param name="StartRow">グリッドの処理開始行</param>
        /// <param name="LastRow">グリッドの処理終了行</param>
        /// <param name="Db">処理対象データベース</param>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db) {
            // The base fills the rows first; the two computed columns are then overwritten.
            base.On_CalcFields(g, StartRow, LastRow, Db);

            decimal 未払Val = 0;
            // LastRow is exclusive.
            for (int row = StartRow; row < LastRow; row++) {
                // Values are read from Db at the mapped data-row index, not at the grid row
                // number.
                int DtRowIndex = g.GetDtRowIndex(row);

                //項目の自動計算
                if (g.GridExist("TAXGAKU")) {
                    // TAXGAKU = YOTEIGAKU + TAX − DISCOUNT + CHOUSEIGAKU. For example, 10000 +
                    // 1000 − 500 + 200 = 10700.
                    g.SetGrid("TAXGAKU", row, UiMessages.ConvD(Db.GetDcm("YOTEIGAKU", DtRowIndex)) + UiMessages.ConvD(Db.GetDcm("TAX", DtRowIndex)) - UiMessages.ConvD(Db.GetDcm("DISCOUNT", DtRowIndex)) + UiMessages.ConvD(Db.GetDcm("CHOUSEIGAKU", DtRowIndex)));
                }
                if (g.GridExist("UNPAID")) {
                    // UNPAID subtracts PAYSUMIGAKU and HIKIATEGAKU from that same total and is
                    // floored at zero. For example, 10700 − 3000 − 8000 = −300, which is shown as
                    // 0.
                    未払Val = UiMessages.ConvD(Db.GetDcm("YOTEIGAKU", DtRowIndex)) + UiMessages.ConvD(Db.GetDcm("TAX", DtRowIndex)) - UiMessages.ConvD(Db.GetDcm("DISCOUNT", DtRowIndex)) + UiMessages.ConvD(Db.GetDcm("CHOUSEIGAKU", DtRowIndex)) - UiMessages.ConvD(Db.GetDcm("PAYSUMIGAKU", DtRowIndex)) - UiMessages.ConvD(Db.GetDcm("HIKIATEGAKU", DtRowIndex));
                    if (未払Val < 0) { 未払Val = 0; }
                    g.SetGrid("UNPAID", row, 未払Val);
                }
            }
        }

        /// <summary>絞込み条件を作成します</summary>
        /// <param name="Dh">表画面か明細画面のデータヘッダー</param>
        /// <returns>絞込み条件</returns>
        public override string MakeFilter(DataHouseControl Dh) {
            // Header-view conditions use alias k and detail-view conditions use alias p. The payee
            // toggle wins over the closing-day toggle, and an empty input switches its toggle off
            // and adds no condition.
            string str = "";
            if (Dh == MainDh) {
                if (BtnPayeeCode.Checked) {
                    if (CmbPayeeCode.Text.isNotNull()) {
                        DataRowEditor Pay4 = new DataRowEditor();
                        string sql;
                        // A selected DepartmentOption is matched by its code; typed text that
                        // selects no item is matched against PNAME.
                        if ((CmbPayeeCode.SelectedItem != null) && (CmbPayeeCode.SelectedItem is DepartmentOption)) {
                            DepartmentOption PD = CmbPayeeCode.SelectedItem as DepartmentOption;
                            sql = "select PAYEECODE,SIME from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(PD.Bumo);
                        } else {
                            sql = "select PAYEECODE,SIME from " + AppStartup.PayMTbl + " where PNAME=" + SqlHelper.QuoteValue(CmbPayeeCode._StrVal);
                        }
                        // If the payee is not found, the method shows a message and returns an
                        // empty string, so the base filter is not applied either.
                        if (Pay4.GetSQL(sql)) {
                            str = " k.PAYEECODE=" + SqlHelper.QuoteValue(Pay4.PayeeCode);
                        }
                        else {
                            UiMessages.MsgS(MessageTranslator.TransMsg(30993) + CmbPayeeCode.Text + MessageTranslator.TransMsg(30994));
                            return "";
                        }
                    } else { 
                        PayeeCodeOff();
                    }
                }
                else if (BtnSimebi.Checked) {
                    if (EditSimebi.Text.isNotNull()) {
                        // Matches payees whose SIME equals the day number; non-numeric text gives
                        // 0 through SimebiValue.
                        str = " (k.PAYEECODE in (select PAYEECODE from " + AppStartup.PayMTbl + " where SIME=" + SimebiValue() + "))";
                    } else { 
                        BtnSimebi.Checked = false;
                    }
                }
            } else {
                // Detail-view branch: the same lookups as above, but the conditions use alias p.
                if (BtnPayeeCode.Checked) {
                    if (CmbPayeeCode.Text.isNotNull()) {
                        DataRowEditor Pay4 = new DataRowEditor();
                        string sql;
                        if ((CmbPayeeCode.SelectedItem != null) && (CmbPayeeCode.SelectedItem is DepartmentOption)) {
                            DepartmentOption PD = CmbPayeeCode.SelectedItem as DepartmentOption;
                            sql = "select PAYEECODE,SIME from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(PD.Bumo);
                        } else {
                            sql = "select PAYEECODE,SIME from " + AppStartup.PayMTbl + " where PNAME=" + SqlHelper.QuoteValue(CmbPayeeCode._StrVal);
                        }
                        if (Pay4.GetSQL(sql)) {
                            str = " p.PAYEECODE=" + SqlHelper.QuoteValue(Pay4.PayeeCode);
                        }
                        else {
                            UiMessages.MsgS(MessageTranslator.TransMsg(30993) + CmbPayeeCode.Text + MessageTranslator.TransMsg(30994));
                            return "";
                        }
                    } else {
                        PayeeCodeOff();
                    }
                }
                else if (BtnSimebi.Checked) {
                    if (EditSimebi.Text.isNotNull()) {
                        str = " (p.PAYEECODE in (select PAYEECODE from " + AppStartup.PayMTbl + " where SIME=" + SimebiValue() + "))";
                    } else {
                        BtnSimebi.Checked = false;
                    }
                }
            }

            // The payment condition and the base filter are joined by SqlHelper.BetweenAnd.
            return SqlHelper.BetweenAnd(str, base.MakeFilter(Dh));
        }

        /// <summary>支払先コードの絞込みを解除します</summary>
        private void PayeeCodeOff() {
            BtnPayeeCode.Checked = false;
        }

        /// <summary>締日入力欄の値を数値として取得します</summary>
        /// <returns>締日（数値でなければ0）</returns>
        private int SimebiValue() {
            int Day;
            // Surrounding spaces are trimmed and null is treated as empty; TryParse leaves 0 on
            // failure. For example, " 15 " gives 15 and "abc" gives 0.
            int.TryParse((EditSimebi.Text ?? "").Trim(), out Day);
            return Day;
        }

        /// <summary>締日設定
        /// <br>当月の締日が今日より前ならその日を締日とし、前回締日は１か月前とする。</br>
        /// <br>それ以外は前月の締日を締日とし、前々月の締日を前回締日とする。</br>
        /// </summary>
        /// <param name="Day">支払締日の日</param>
        private void SetSimebi(string Day) {
            // Single-digit days are padded so that GetShime_Update compares two-digit strings, and
            // "0" becomes "31". For example, "5" becomes "05".
            if (Day.Length == 1) {
                if (Day == "0") {
                    Day = "31";
                } else {
                    Day = "0" + Day;
                }
            }

            // The first six characters of Today19S give the current year-month; B4Today and
            // B5Today are one and two months earlier.
            string Yymm = AppGlobals.Today19S.Substr(0, 6);
            string Shime = UiMessages.SetYMD19S(Yymm + Day);
            string B4Today = UiMessages.CalcYYMM(Yymm, -1);
            string B5Today = UiMessages.CalcYYMM(B4Today, -1);
            // Uses plain string comparison with Today19S. For example, with closing day 15 on the
            // 20th, the 15th of this month is earlier, so it becomes SimeDate. PrevSimeDate is
            // that date minus the number of days in last month, which lands on the 15th of last
            // month.
            if (string.Compare(Shime, AppGlobals.Today19S) < 0) {
                SimeDate = Shime;
                PrevSimeDate = UiMessages.CalcYYMMDD(SimeDate, -1 * UiMessages.MaxDay(B4Today), "");
                return;
            }

            // Otherwise the closing date falls in last month and the previous one in the month
            // before, each clamped to month end by GetShime_Update. For example, day 31 with a
            // 30-day previous month gives the 30th.
            SimeDate = UiMessages.SetYMD19S(GetShime_Update(B4Today, Day));
            PrevSimeDate = UiMessages.SetYMD19S(GetShime_Update(B5Today, Day));
        }

        /// <summary>支払予定日を割り出し
        /// <br>支払条件の「支払予定月」と「支払予定日」から支払予定日を割り出す。</br>
        /// </summary>
        /// <param name="KaikTbl">割り出す対象のデータベース</param>
        /// <param name="Yymm">支払月</param>
        /// <returns>支払予定日</returns>
        private string GetShimeIpKetsumenbi(DataRowEditor KaikTbl, string Yymm) {
            // Takes SimeDate's year-month, adds the payee's PaymentTermsM months, and uses
            // PaymentTermsD padded to two digits, clamped to month end. For example, a May closing
            // with terms of 1 month and day 31 gives June 30.
            return UiMessages.SetYMD19S(GetShime_Update(UiMessages.CalcYYMM(SimeDate.Substr(0, 6), KaikTbl.PaymentTermsM), KaikTbl.PaymentTermsD.ToString().PadLeft(2, '0')));
        }

        /// <summary>年月と日から年月日を作成します（月末を超える日は月末にします）</summary>
        /// <param name="Yymm">年月</param>
        /// <param name="Day">日</param>
        /// <returns>年月日</returns>
        private string GetShime_Update(string Yymm, string Day) {
            string Ret;
            // Compares strings, so Day must be two digits, which both callers ensure. For example,
            // "31" against a 30-day month is not smaller, so the month end is used; "15" is kept.
            if (string.Compare(Day, UiMessages.MaxDay(Yymm).ToString()) >= 0) {
                Ret = Yymm + UiMessages.MaxDay(Yymm).ToString();
            } else {
                Ret = Yymm + Day;
            }
            return Ret;
        }

        /// <summary>支払データ作成パネルの日付初期値を設定します</summary>
        private void SetDateInput() {
            // With neither a payee nor a day, there is nothing to base the dates on, and the
            // fields keep their values.
            if ((CmbPayeeCode.SelectedItem == null)
             && (EditSimebi.Text.isNull())) { return; }

            string Day = "";
            // A selected payee's SIME from the master takes precedence; the typed day is used only
            // when that lookup yields nothing.
            if (CmbPayeeCode.SelectedItem != null) {
                DepartmentOption Text = CmbPayeeCode.SelectedItem as DepartmentOption;
                Day = SqlHelper.GetStr("select SIME from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(Text.Bumo));
            }
            if ((EditSimebi.Text.isNotNull() && Day.isNull())) { Day = EditSimebi.Text; }
            SetSimebi(Day);
            // Start is the day after PrevSimeDate, end is SimeDate, and the month is SimeDate's
            // year-month. For example, a previous closing of April 15 and a closing of May 15 give
            // a range of April 16 to May 15 and the month May.
            EdtStart._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(UiMessages.CalcYYMMDD(PrevSimeDate, 1, "")));
            EdtLast._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(SimeDate));
            EdtTuki._StrVal = SimeDate.Substr(0, 6);
        }

        /// <summary>TabMainとTabSubのタブを切り替えた時の処理</summary>
        public override void TabChanged() {
            // The totals grid belongs to a detail row, so it is emptied on the header view.
            if (ActiveDh == MainDh) {
                if (GoukeiGrid.RowCount > 0) {
                    do { GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]); } while (GoukeiGrid.RowCount > 0);
                }
            }

            //スプリッター位置
            if (ActiveDh == MainDh) {
                // The splitter position is recorded when returning to the header view and
                // reapplied when the detail view is shown.
                MySplitterDist = Splitter1.SplitPosition;
            } else {
                Splitter1.SplitPosition = MySplitterDist;
            } 
            //---

            //支払データ作成ボタンは(表)でのみ有効に。分割ボタンと削除ボタンは(明細)でのみ有効に。
            TBtnMakePayData.Enabled  = (ActiveDh == MainDh);
            // Split and delete work on the current payment row, so they follow the detail view,
            // while the generate button follows the header view.
            TBtnYoteiBunkatu.Enabled = (ActiveDh == SubDh);
            BtnDel.Enabled           = (ActiveDh == SubDh);

            //再描画
            base.TabChanged();
            // Redisplay runs after the base tab handling.
            Redisplay(0);
        }

        /// <summary>明細行移動時に、支払データの元になった仕入明細を合計グリッドに表示します</summary>
        /// <param name="Dh">表ビューのDh</param>
        /// <param name="e">不要</param>
        public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e) {
            // Does nothing while ActiveDh.StartEvent is false.
            if (ActiveDh.StartEvent == false) { return; }

            if (ActiveDh == SubDh) {
                // The grid is emptied each time the detail row changes, then refilled for the new
                // row unless that row is deleted.
                if (GoukeiGrid.RowCount > 0) {
                    do { GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]); } while (GoukeiGrid.RowCount > 0);
                }
                if (ActiveDh.Database.DbState != DataRowState.Deleted) {
                    VendorPurchaseTable rK = new VendorPurchaseTable();
                    // When CurreKaikake30 is 2, amounts are converted by CRATE: a positive rate
                    // multiplies, zero keeps the value, and a negative rate divides by its
                    // absolute value. For example, 100 at CRATE 150 becomes 15000, and 15000 at
                    // CRATE −150 becomes 100.
                    if (SystemSettings.CurreKaikake30 == 2) {
                        // Selects the purchase lines linked to the current payment row through
                        // PAYORDER, with the vendor name joined from SectTbl.
                        if (rK.GetSQL("Select " +
                                      "k.VENDOR,s.BNAME as VENDORNAME,"+
                                      "k.PORDER,k.PEDA,k.KBAN,k.BUN,k.CODE,k.NAME,k.AKUBU,k.FDATE,k.KDATE," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then APRICE * CRATE when CRATE = 0 then APRICE ", "(APRICE / -CRATE)") + " as APRICE,JITU,BUY," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then BUYGAKU * CRATE when CRATE = 0 then BUYGAKU ", "(BUYGAKU / -CRATE)") + " as BUYGAKU," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then BUYTAX * CRATE when CRATE = 0 then BUYTAX ", "(BUYTAX / -CRATE)") + " as BUYTAX," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then TIMEGAKU * CRATE when CRATE = 0 then TIMEGAKU ", "(TIMEGAKU / -CRATE)") + " as TIMEGAKU," +
                                      "VMTIME,CONS," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then CONSGAKU * CRATE when CRATE = 0 then CONSGAKU ", "(CONSGAKU / -CRATE)") + " as CONSGAKU," +
                                      SqlHelper.SQL.Case("", "when CRATE > 0 then CONSTAX * CRATE when CRATE = 0 then CONSTAX ", "(CONSTAX / -CRATE)") + " as CONSTAX from " + AppStartup.KaikTbl + " k left join " + AppStartup.SectTbl + " s on k.VENDOR=s.BUMO where k.PAYORDER=" + SqlHelper.QuoteValue(SubData.PayOrder) + " and " + SqlHelper.IsNotNull("k.PAYORDER", false) , false)) {
                            
                            do {
                                // Values follow GoukeiGrid's column order; the two subtotals and
                                // the grand total are computed here, not read from the database.
                                GoukeiGrid.Rows.Add(new object[] { 
                                       rK.Vendor, rK.VendorName,
                                    rK.POrder, rK.ProcessBranch, rK.BatchNumber, rK.Portion, rK.Code, rK.Name,rK.AccountClass,UiMessages.ShowDateFormat(rK.FDate),UiMessages.ShowDateFormat(rK.KDate),
                                    rK.APrice,rK.UnitPrice,rK.Buy,rK.PurchaseAmount,rK.BuyTax,rK.PurchaseAmount+rK.BuyTax,rK.TimeGaku,
                                    rK.VMTime,rK.Cons,rK.ConsGaku,rK.ConsTax,rK.ConsGaku+rK.ConsTax,rK.PurchaseAmount+rK.BuyTax+rK.TimeGaku+rK.ConsGaku+rK.ConsTax,
                                });
                            }
                            while (rK.Next());
                        }
                        
                    } else {
                        // Otherwise amounts are shown as stored, with the same row layout.
                        if (rK.GetSQL("Select " +
                                      "k.VENDOR,s.BNAME as VENDORNAME," +
                                      "k.PORDER,k.PEDA,k.KBAN,k.BUN,k.CODE,k.NAME,k.AKUBU,k.FDATE,k.KDATE,APRICE,JITU,BUY,BUYGAKU,BUYTAX,TIMEGAKU,VMTIME,CONS,CONSGAKU,CONSTAX " +
                                      "from " + AppStartup.KaikTbl + " k left join " + AppStartup.SectTbl + " s on k.VENDOR=s.BUMO " +
                                      "where k.PAYORDER=" + SqlHelper.QuoteValue(SubData.PayOrder) + " and " + SqlHelper.IsNotNull("k.PAYORDER", false)
                                    , false)) {
                            do {
                                GoukeiGrid.Rows.Add(new object[] { 
                                        rK.Vendor, rK.VendorName,
                                    rK.POrder,rK.ProcessBranch,rK.BatchNumber,rK.Portion,rK.Code,rK.Name,rK.AccountClass,UiMessages.ShowDateFormat(rK.FDate), UiMessages.ShowDateFormat(rK.KDate), 
                                    rK.APrice,rK.UnitPrice,rK.Buy,rK.PurchaseAmount,rK.BuyTax,rK.PurchaseAmount+rK.BuyTax,rK.TimeGaku,
                                    rK.VMTime,rK.Cons,rK.ConsGaku,rK.ConsTax,rK.ConsGaku+rK.ConsTax,rK.PurchaseAmount+rK.BuyTax+rK.TimeGaku+rK.ConsGaku+rK.ConsTax,
                                });
                            }
                            while (rK.Next());
                        }
                    }
                }
            }
        }

        /// <summary>入力チェック時の独自チェック</summary>
        /// <param name="AllData">オブジェクトビュー配下の全データ</param>
        /// <param name="FName">データフィールド名</param>
        /// <param name="FVal">データフィールド値</param>
        /// <param name="ErrStr">戻りMSG</param>
        /// <returns>チェックOKの場合はtrue、チェックNGの場合はfalse</returns>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
            bool Ret = true;
            // Applies only when TextReadWrite is false, to the detail row, and to the four amount
            // fields. Their net YOTEIGAKU + TAX − DISCOUNT + CHOUSEIGAKU must not be negative; for
            // example, 1000 + 100 − 1200 + 0 = −100 fails. The method never returns null.
            if ((AppGlobals.TextReadWrite == false) && (AllData == SubData) && (FName.In("YOTEIGAKU", "TAX", "DISCOUNT", "CHOUSEIGAKU")) && (AllData.YoteiGaku + AllData.Tax - AllData.Discount + AllData.ChouseiGaku < 0)) {
                ErrStr = ErrStr.AddLine(MessageTranslator.TransMsg(44160));
                Ret = false;
            }
            return Ret;
        }

        /// <summary>データヘッダーのキャンセルボタン押下時実行</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void Dh_Cancel_Click(object sender, EventArgs e) {
            // The header cancel goes through the same path as the form's cancel button.
            On_BtnCancel_Click(sender, e);
        }

        /// <summary>キャンセルボタンが押された時のイベント</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void On_BtnCancel_Click(object sender, EventArgs e) {
            // Cancels the active view's edit, then resets the button and skip state and clears
            // MasterChecker.
            ActiveDh.On_nvCancel_Click(sender, e);
            SetBtnAndSkipFlg(false);
            MasterChecker.Clear();
        }

        /// <summary>画面を閉じる前処理</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e) {
            // The payee filter is cleared before the base closing runs.
            BtnPayeeCode.Checked = false;
            CmbPayeeCode.Text = "";
            CmbPayeeCode.Items.Clear();
            // The splitter position is saved per user under this form's Name and the
            // SplitterDistance entry, which Each_Load reads back.
            TContRc cRC = new TContRc();
            cRC.UserID = AppGlobals.MyUserID;
            cRC.Section = Name;
            cRC.Entry = "SplitterDistance";
            cRC.IntVal = Splitter1.SplitPosition;
            CommonLib.WriteCntRc(cRC, AppGlobals.AttribType.prv);

            base.TX00_FormClosing(sender, e);
        }

        /// <summary>支払予定分割ボタン押下時（分割パネルを開く）</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnBunkatu_Click(object sender, EventArgs e) {
            // A split needs an existing payment order on the current row.
            if (ActiveData.PayOrder.isNull()) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44161));
                return;
            }

            DPnlBunkatu.Switch(true);
            // The source order and branch are shown in labels that BtnBunkatu_Do_Click reads back;
            // the amount starts at 0 and the payment item blank.
            LblMotoOrder.Text = ActiveData.PayOrder;
            LblMotoEda.Text = ActiveData.PayEda.ToString();
            EdtYoteigaku._StrVal = "0";
            CmbPayH._StrVal = "";
        }

        /// <summary>支払予定分割の実行ボタン押下時</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnBunkatu_Do_Click(object sender, EventArgs e) {
            // An empty amount stops the split before the transaction starts.
            if (EdtYoteigaku._StrVal.isNull()) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44162));
                return;
            }

            decimal Gaku;
            // The amount must parse as a decimal; a negative value passes here and is checked
            // after the subtraction.
            if (decimal.TryParse(EdtYoteigaku._StrVal, out Gaku) == false) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44163));
                return;
            }

            //支払科目チェック
            if (DDListHash.ContainsKey(CmbPayH._StrVal) == false) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44164));
                return;
            }
            // The chosen label must be a DDListHash key; the mapped value is stored as PAYH of the
            // new row.
            string PayH = DDListHash[CmbPayH._StrVal];

            try {
                PaymentScheduleTable rPaySMoto = new PaymentScheduleTable();
                PaymentScheduleTable rPayS = new PaymentScheduleTable();

                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44165), true);
        
                // Loads the source row by the order and branch held in the labels.
                rPaySMoto.GetSQL("select * from " + AppStartup.PaySTbl + " where PAYORDER=" + SqlHelper.QuoteValue(LblMotoOrder.Text) +" and PAYEDA=" + LblMotoEda.Text);

                // Copies the source row into rPayS through CopyDt2Dt with the listed columns; the
                // branch, item and amount columns in that list are then set explicitly below.
                SqlHelper.CopyDt2Dt(rPaySMoto, rPayS, new List<string>() {
                    "PAYEDA", "PAYH",
                    "YOTEIGAKU", "TAX", "DISCOUNT", "CHOUSEIGAKU",
                    "PAYSUMIGAKU", "HIKIATEGAKU",
                    "BANK",
                    "NOTE" }, false, null, true, true);

                // The new branch is one past the highest branch of the same order.
                rPayS.PayEda = UiMessages.GetMaxEdaPlusOne(27, rPaySMoto.PayOrder);
                rPayS.PayH = PayH;
                rPayS.YoteiGaku = Gaku; //支払予定金額
                // Tax on the new part is the amount times the payee master's TAXRATE percent,
                // rounded by Taxf45. For example, 3000 at 10 gives 300.
                rPayS.Tax = UiMessages.Taxf45(Gaku * SqlHelper.GetDcm("select TAXRATE from " + AppStartup.PayMTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(rPayS.PayeeCode)) * (decimal)0.01); //消費税額
                // Discount, adjustment, paid amount and allocation start at zero on the new row;
                // allocation may be moved in below.
                rPayS.Discount = 0;
                rPayS.ChouseiGaku = 0;
                rPayS.PaySumiGaku = 0;
                rPayS.HikiateGaku = 0;

                // The source keeps what is left after the new part is taken out. For example,
                // 10000 with 1000 tax, minus 3000 and 300, leaves 7000 and 700.
                rPaySMoto.YoteiGaku = rPaySMoto.YoteiGaku - rPayS.YoteiGaku;
                rPaySMoto.Tax = rPaySMoto.Tax - rPayS.Tax;

                // Three checks run before posting; each calls Err.Exit with its own message. They
                // fire when the source amount or tax is below zero, when the new amount is below
                // zero, or when the source net after adjustment, discount and payments is below
                // zero.
                if (rPaySMoto.YoteiGaku < 0 || rPaySMoto.Tax < 0) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44166));
                }
                else if (rPayS.YoteiGaku < 0) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44167));
                }
                else if ((rPaySMoto.YoteiGaku + rPaySMoto.Tax + rPaySMoto.ChouseiGaku - rPaySMoto.Discount - rPaySMoto.PaySumiGaku) < 0) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44168));
                }

                //元データの引当額が残額を超える分は、分割先へ移す
                decimal Hikiate = 0;
                // Computes the source remainder after its allocation; when it is negative, the
                // excess allocation moves to the new row. For example, a source net of 5500 with
                // HIKIATEGAKU 8000 gives −2500, so the source keeps 5500 and the new row gets
                // 2500, keeping the total at 8000.
                Hikiate = rPaySMoto.YoteiGaku + rPaySMoto.Tax + rPaySMoto.ChouseiGaku - rPaySMoto.Discount - rPaySMoto.PaySumiGaku - rPaySMoto.HikiateGaku;
                if (Hikiate < 0) {
                    rPaySMoto.HikiateGaku = rPaySMoto.HikiateGaku + Hikiate;
                    rPayS.HikiateGaku = -Hikiate;
                }
                //---

                rPayS.Post();
                // The new row is posted before the updated source row, both inside the
                // transaction.
                rPaySMoto.Post();

                // Commits, then closes the panel; on an exception the panel stays open.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44165));
                DPnlBunkatu.Switch();

            }
            catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44165), ex);
            }
            finally {
                // Reloads whether the split succeeded or failed.
                Redisplay(0);
            }
        }

        /// <summary>支払予定分割のキャンセルボタン押下時</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnBunkatu_Cancel_Click(object sender, EventArgs e) {
            // Only hides the panel; nothing has been written.
            DPnlBunkatu.Switch(false);
        }

        /// <summary>支払データ削除ボタン</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPayDel1_Click(object sender, EventArgs e) {
            // A payment order is required on the current row.
            if (ActiveData.PayOrder.isNull()) {
                UiMessages.MsgS(MessageTranslator.TransMsg(44169));
                return;
            }

            PaymentScheduleTable rChkDel = new PaymentScheduleTable();

            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(44170) + "  " + MessageTranslator.TransMsg(44171) + ActiveData.PayOrder + "\r\n\r\n" + MessageTranslator.TransMsg(44172))) {
                // Any branch of the order with a non-zero PAYSUMIGAKU blocks the deletion before
                // the transaction starts.
                if (rChkDel.GetSQL("select * from " + AppStartup.PaySTbl + " where PAYORDER=" + SqlHelper.QuoteValue(ActiveData.PayOrder) +" and PAYSUMIGAKU<>0")) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(44173));
                    return;
                }

                try {
                    // Locks the codes of the linked purchase rows, then clears their PAYORDER,
                    // unlinking them from the order.
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(44174), true);
                    SqlHelper.LockWithAllHead(" where CODE in (select CODE from " + AppStartup.SActTbl + " where PAYORDER=" + SqlHelper.QuoteValue(ActiveData.PayOrder) + ")", true);
                    SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set PAYORDER=" + SqlHelper.QuoteValue("") + SqlHelper.SetInputDate(false) + " where PAYORDER=" + SqlHelper.QuoteValue(ActiveData.PayOrder));
                
                    //引当額を支払マスターの過払額へ戻す。戻した結果がマイナスになる場合は中止する。
                    decimal hikiate = SqlHelper.GetDcm("select SUM(HIKIATEGAKU) from "+ AppStartup.PaySTbl +" where PAYORDER="+SqlHelper.QuoteValue(ActiveData.PayOrder));
                    // Sums HIKIATEGAKU over all branches. A negative sum is refused when OVERPAY
                    // plus that sum would drop below zero; the transaction is rolled back and the
                    // method returns before Redisplay.
                    if (hikiate < 0 && SqlHelper.GetDcm("select OVERPAY+ " + hikiate + " from "+ AppStartup.PayMTbl +" where PAYEECODE=" +SqlHelper.QuoteValue(ActiveData.PayeeCode))<0) {
                        UiMessages.MsgS(MessageTranslator.TransMsg(45496));
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(44174));
                        return;
                    }
                    // A non-zero sum is added back to OVERPAY. For example, 5000 allocated with
                    // OVERPAY 0 leaves OVERPAY at 5000.
                    if (hikiate != 0) {SqlHelper.ExeSQL("update "+ AppStartup.PayMTbl +" set OVERPAY=OVERPAY+" + hikiate + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(ActiveData.PayeeCode));}
                    // Deletes every branch of the order.
                    SqlHelper.ExeSQL("delete from " + AppStartup.PaySTbl + " where PAYORDER=" + SqlHelper.QuoteValue(ActiveData.PayOrder));

                    //画面更新
                    if (GoukeiGrid.RowCount > 0) {
                        // The totals grid showed the deleted order's lines, so it is emptied.
                        do { GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]); } while (GoukeiGrid.RowCount > 0);
                    }
                    
                    //最終締日を残っている支払データの最大締日に戻す
                    SqlHelper.ExeSQL("update " + AppStartup.SectTbl + " set LASTSIMEDATE= (select MAX(SIMEDATE) from " + AppStartup.PaySTbl + " where PAYEECODE=" + SqlHelper.QuoteValue(ActiveDh.Database.PayeeCode) + ")" + SqlHelper.SetInputDate(false) + " where PAYEECODE=" + SqlHelper.QuoteValue(ActiveDh.Database.PayeeCode));

                    // Commits after LASTSIMEDATE has been reset; MAX over no remaining rows makes
                    // it null.
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(44174));
                }
                catch (Exception ex) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(44174), ex);
                }

                // Reloads after either commit or rollback, but only when the dialog was confirmed.
                Redisplay(0);
            }
        }

        /// <summary>支払先プルダウン選択変更時</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPayMkSwcTbl_Click(object sender, EventArgs e) {
            // The flag is set by the callers around CmbPayeeCode_Return; the next selection event
            // clears it and returns at once.
            if (SkipPayeeEvent == true) {
                SkipPayeeEvent = !SkipPayeeEvent;
                return;
            }
            
            // Choosing a payee switches the payee toggle on and the closing-day toggle off.
            if (CmbPayeeCode.Text.isNotNull() && BtnPayeeCode.Checked == false) {
                BtnPayeeCode.Checked = true;
                BtnSimebi.Checked = false;
            }
            // Re-runs filtering with BtnSimebi as the source, so only its empty-input check in
            // Each_ButtonEvents can apply.
            Each_ButtonEvents(BtnSimebi, e);
            // When the header view has records, the chosen payee is moved to the top of the list.
            if (MainDh.Database.ExistRecord) {
                SkipPayeeEvent = true;
                CmbPayeeCode_Return();
                SkipPayeeEvent = false;
            }

            if (CmbPayeeCode.SelectedItem == null) { return; }
            // The closing-day box is then filled with the payee's SIME.
            string PayeeCode = ((DepartmentOption)CmbPayeeCode.SelectedItem).Bumo;
            if (PayeeCode.isNotNull()) {
                int sime = SqlHelper.GetInt("select SIME from " + AppStartup.PayMTbl + " p where p.PAYEECODE=" + SqlHelper.MojiIns_Cast(PayeeCode));
                if (sime.isNotNull()) {
                    EditSimebi.Text = sime.ToString();
                }
            }
        }

        /// <summary>選択中の支払先をプルダウンの先頭に移動</summary>
        private void CmbPayeeCode_Return() {
            // Removes the selected item, reinserts it at index 0 and reselects it, which raises
            // SelectedIndexChanged again.
            if (CmbPayeeCode.SelectedItem == null) { return; }
            DepartmentOption PD = CmbPayeeCode.SelectedItem as DepartmentOption;
            CmbPayeeCode.Items.Remove(PD);
            CmbPayeeCode.Items.Insert(0, PD);
            CmbPayeeCode.SelectedItem = PD;
        }

        /// <summary>締日・支払先入力欄のキー押下時</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnPyMkSwcTbl_KeyDown(object sender, KeyEventArgs e) {
            // Enter applies the typed input. The day box switches the closing-day toggle; the
            // combo switches the payee toggle and, when its text selects no item, picks the first
            // item whose code, or failing that whose name, equals the text.
            if (e.KeyCode == Keys.Return) {
                if (sender == EditSimebi) {
                    if (EditSimebi.Text.isNotNull()) {
                        BtnSimebi.Checked = true;
                        BtnPayeeCode.Checked = false;
                    } else {
                        BtnSimebi.Checked = false;
                    }
                } else if (sender == CmbPayeeCode) {
                    if (CmbPayeeCode.Text.isNotNull()) {
                        BtnPayeeCode.Checked = true;
                        BtnSimebi.Checked = false;
                        if (CmbPayeeCode.SelectedItem == null) {
                            IEnumerable<DepartmentOption> item = CmbPayeeCode.Items.Cast<DepartmentOption>();
                            var items2 = item.Where(x => x.Bumo == CmbPayeeCode.Text).ToList();
                            if (items2.Count() > 0) {CmbPayeeCode.SelectedItem = items2[0];}
                            else {
                                var items3 = item.Where(x => x.BName == CmbPayeeCode.Text).ToList();
                                if (items3.Count() > 0) {CmbPayeeCode.SelectedItem = items3[0];}
                            }
                        }
                    } else { 
                        BtnPayeeCode.Checked = false; 
                    }
                }

                // Reloads with the text box or combo as the source; since it is not a MacroButton,
                // SelectChecked and OnClick stay false.
                Each_ButtonEvents(sender, e);
                if (sender == CmbPayeeCode && MainDh.Database.ExistRecord) {
                    SkipPayeeEvent = true;
                    CmbPayeeCode_Return();
                    SkipPayeeEvent = false;
                }
                return;
            }
            // Shift+Delete moves the selected payee to the top without filtering.
            if (sender == CmbPayeeCode && e.KeyCode == Keys.Delete && e.Shift == true) {
                CmbPayeeCode_Return();
            }
        }

        /// <summary>日付入力欄の書式整形</summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void EditMkSwcTbl_Validating(object sender, CancelEventArgs e) {
            // Validating either date field normalizes both.
            EdtStart._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(EdtStart._StrVal));
            EdtLast._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(EdtLast._StrVal));
        }

        /// <summary>絞込みボタン押下時</summary>
        /// <param name="obj">イベント発生元</param>
        /// <param name="SelectChecked">クリック後の状態</param>
        /// <param name="OnClick">クリックによる押下か</param>
        /// <param name="MyDh">押下したボタンのDh</param>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null) {
            DataHouseControl activeDh;
            // Falls back to ActiveDh when no view is given.
            if (MyDh.isNull()) {
                activeDh = ActiveDh;
            } else {
                activeDh = MyDh;
            }
            // The base runs before the toggles are touched.
            base.MentBtnsChecked(obj, SelectChecked, OnClick, activeDh);
            MacroButton btn = null;
            if (obj is MacroButton) {
                btn = (MacroButton)obj;
            }

            bool SQL = false;
            // A string source containing LinkSQL is treated like the all and do buttons.
            if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL")) {
                SQL = true;
            }
            // These actions reset the filter, so both payment toggles are switched off.
            if (btn == activeDh.BtnAll || btn == activeDh.BtnDo || SQL) {
                BtnSimebi.Checked = false;
                BtnPayeeCode.Checked = false;
            } 
        }

        /// <summary>絞込みボタンイベント処理
        /// <br>条件を再計算して、データを再取得する</br>
        /// </summary>
        /// <param name="obj">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void Each_ButtonEvents(object obj, EventArgs e) {
            MacroButton btn = null;
            bool SelectChecked = false;
            bool OnClick = false;
            if (obj is MacroButton) {
                btn = (MacroButton)obj;
                // Clicking a toggle while its input is empty switches it back off and returns
                // without reloading.
                SelectChecked = btn.Checked;
                OnClick = true;
                if (btn == BtnSimebi && BtnSimebi.Checked && EditSimebi.Text.isNull()) {
                    BtnSimebi.Checked = false;
                    return;
                }
                if (btn == BtnPayeeCode && BtnPayeeCode.Checked && CmbPayeeCode.Text.isNull()) {
                    BtnPayeeCode.Checked = false;
                    return;
                }
            }

            // Called without a view, so ActiveDh is used.
            MentBtnsChecked(btn, SelectChecked, OnClick);

            // Re-fetches the active view with the updated toggles.
            ActiveDh.GetSiboriData();

        }

        /// <summary>絞込みボタンの押下状態を保存します</summary>
        /// <param name="dh">どのDhか（表テーブルか明細テーブルか）</param>
        /// <param name="btn">押下したボタン</param>
        /// <param name="OnClick">クリックによる押下か</param>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick) {
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            // For a click, the button's Checked is inverted around the snapshot, so the saved
            // states are the ones from before the click toggled it.
            if (OnClick && btn is MacroButton) {
                ((MacroButton)btn).Checked = (!((MacroButton)btn).Checked);
            }
            OrgBtnSimebiChecked = BtnSimebi.Checked;
            OrgBtnPayeeCodeChecked = BtnPayeeCode.Checked;
            if (OnClick && btn is MacroButton) {
                ((MacroButton)btn).Checked = (!((MacroButton)btn).Checked);
            }
        }

        /// <summary>絞込みボタンの押下状態を保存時の状態に戻します</summary>
        public override void ReSetBtnsChecked() {
            base.ReSetBtnsChecked();
            // Restores the states recorded by SetOrgBtnsChecked after the base restore.
            BtnSimebi.Checked    = OrgBtnSimebiChecked;
            BtnPayeeCode.Checked = OrgBtnPayeeCodeChecked;
        }

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージリソースを破棄する場合はtrue</param>
        protected override void Dispose(bool disposing) {
            // Designer components are released only when disposing.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. The toolbar buttons go to the generate,
        /// split and delete handlers, and both toggles go to Each_ButtonEvents. The payee combo's
        /// selection and key events go to BtnPayMkSwcTbl_Click and BtnPyMkSwcTbl_KeyDown, and both
        /// date fields go to EditMkSwcTbl_Validating. EditSimebi starts at 31. The form's Name is
        /// set here, and Each_Load and TX00_FormClosing use it as the section for the saved
        /// splitter position.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PaymentForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.tBar1 = new StatefulToolStrip();
            this.TBtnMakePayData = new MacroButton(this.components);
            this.TBtnYoteiBunkatu = new MacroButton(this.components);
            this.BarPaySibori = new StatefulToolStrip();
            this.BtnSimebi = new MacroButton(this.components);
            this.EditSimebi = new TToolStripTextBox();
            this.BtnPayeeCode = new MacroButton(this.components);
            this.CmbPayeeCode = new BaseTableComboBox(this.components);
            this.DPnlCalc = new TransactionPanel();
            this.EdtLast = new EditDbControl();
            this.EdtPaySaki = new TextBoxWithLabel();
            this.EdtTuki = new TextBoxWithLabel();
            this.EdtStart = new EditDbControl();
            this.PnlFooter = new Panel();
            this.GoukeiGrid = new OrderGrid(this.components);
            this.DPnlBunkatu = new TransactionPanel();
            this.LblMotoEda = new Label();
            this.label5 = new Label();
            this.LblMotoOrder = new Label();
            this.label3 = new Label();
            this.CmbPayH = new LabeledComboBox();
            this.label2 = new Label();
            this.EdtYoteigaku = new TextBoxWithLabel();
            this.BarDelete = new StatefulToolStrip();
            this.BtnDel = new MacroButton(this.components);
            ((ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            this.tBar1.SuspendLayout();
            this.BarPaySibori.SuspendLayout();
            this.DPnlCalc.SuspendLayout();
            this.PnlFooter.SuspendLayout();
            ((ISupportInitialize)(this.GoukeiGrid)).BeginInit();
            this.DPnlBunkatu.SuspendLayout();
            this.BarDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarDelete);
            this.PnlHeader.Controls.Add(this.BarPaySibori);
            this.PnlHeader.Controls.Add(this.tBar1);
            this.PnlHeader.Controls.SetChildIndex(this.tBar1, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarPaySibori, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarDelete, 0);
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
            // tBar1
            // 
            this.tBar1._AllUpOnClosing = false;
            this.tBar1.ClickThrough = false;
            this.tBar1.Dock = DockStyle.None;
            this.tBar1.Items.AddRange(new ToolStripItem[] {
            this.TBtnMakePayData});
            this.tBar1.Location = new Point(842, 8);
            this.tBar1.Name = "tBar1";
            this.tBar1.Size = new Size(71, 25);
            this.tBar1.TabIndex = 20;
            this.tBar1.Text = "tBar1";
            // 
            // TBtnMakePayData
            // 
            this.TBtnMakePayData._WriteSelectedRows = true;
            this.TBtnMakePayData.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnMakePayData.ForeColor = Color.Maroon;
            this.TBtnMakePayData.Image = ((Image)(resources.GetObject("TBtnMakePayData.Image")));
            this.TBtnMakePayData.ImageTransparentColor = Color.Magenta;
            this.TBtnMakePayData.Name = "TBtnMakePayData";
            this.TBtnMakePayData.Size = new Size(59, 22);
            this.TBtnMakePayData.Text = MessageTranslator.TransMsg(44252);
            this.TBtnMakePayData.Click += new EventHandler(this.BtnPayDataMake3_Click);
            // 
            // TBtnYoteiBunkatu
            // 
            this.TBtnYoteiBunkatu._WriteSelectedRows = true;
            this.TBtnYoteiBunkatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnYoteiBunkatu.ForeColor = Color.Black;
            this.TBtnYoteiBunkatu.Image = ((Image)(resources.GetObject("TBtnYoteiBunkatu.Image")));
            this.TBtnYoteiBunkatu.ImageTransparentColor = Color.Magenta;
            this.TBtnYoteiBunkatu.Name = "TBtnYoteiBunkatu";
            this.TBtnYoteiBunkatu.Size = new Size(35, 22);
            this.TBtnYoteiBunkatu.Text = MessageTranslator.TransMsg(41043);
            this.TBtnYoteiBunkatu.ToolTipText = MessageTranslator.TransMsg(44253);
            this.TBtnYoteiBunkatu.Click += new EventHandler(this.BtnBunkatu_Click);
            // 
            // BarPaySibori
            // 
            this.BarPaySibori._AllUpOnClosing = false;
            this.BarPaySibori.ClickThrough = false;
            this.BarPaySibori.Dock = DockStyle.None;
            this.BarPaySibori.Items.AddRange(new ToolStripItem[] {
            this.BtnSimebi,
            this.EditSimebi,
            this.BtnPayeeCode,
            this.CmbPayeeCode});
            this.BarPaySibori.Location = new Point(905, 2);
            this.BarPaySibori.Name = "BarPaySibori";
            this.BarPaySibori.Size = new Size(273, 25);
            this.BarPaySibori.TabIndex = 21;
            this.BarPaySibori.Text = "BarPaySibori";
            // 
            // BtnSimebi
            // 
            this.BtnSimebi._WriteSelectedRows = true;
            this.BtnSimebi.AccessibleName = "ts";
            this.BtnSimebi.CheckOnClick = true;
            this.BtnSimebi.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSimebi.ForeColor = Color.MediumBlue;
            this.BtnSimebi.ImageTransparentColor = Color.Magenta;
            this.BtnSimebi.Name = "BtnSimebi";
            this.BtnSimebi.Size = new Size(59, 22);
            this.BtnSimebi.Text = MessageTranslator.TransMsg(4585);
            this.BtnSimebi.ToolTipText = MessageTranslator.TransMsg(4585);
            this.BtnSimebi.Click += new EventHandler(this.Each_ButtonEvents);
            // 
            // EditSimebi
            // 
            this.EditSimebi.Name = "EditSimebi";
            this.EditSimebi.Size = new Size(30, 25);
            this.EditSimebi.Text = "31";
            this.EditSimebi.TextBoxTextAlign = HorizontalAlignment.Right;
            // 
            // BtnPayeeCode
            // 
            this.BtnPayeeCode._WriteSelectedRows = true;
            this.BtnPayeeCode.AccessibleName = "ts";
            this.BtnPayeeCode.CheckOnClick = true;
            this.BtnPayeeCode.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnPayeeCode.ForeColor = Color.MediumBlue;
            this.BtnPayeeCode.ImageTransparentColor = Color.Magenta;
            this.BtnPayeeCode.Name = "BtnPayeeCode";
            this.BtnPayeeCode.Size = new Size(47, 22);
            this.BtnPayeeCode.Text = MessageTranslator.TransMsg(44255);
            this.BtnPayeeCode.ToolTipText = MessageTranslator.TransMsg(44255);
            this.BtnPayeeCode.Click += new EventHandler(this.Each_ButtonEvents);
            // 
            // CmbPayeeCode
            // 
            this.CmbPayeeCode._BaseTbl = AppGlobals.TBaseTbl.PayM;
            this.CmbPayeeCode._StrVal = "";
            this.CmbPayeeCode.Name = "CmbPayeeCode";
            this.CmbPayeeCode.Size = new Size(121, 25);
            this.CmbPayeeCode.SelectedIndexChanged += new EventHandler(this.BtnPayMkSwcTbl_Click);
            this.CmbPayeeCode.KeyDown += new KeyEventHandler(this.BtnPyMkSwcTbl_KeyDown);
            // 
            // DPnlCalc
            // 
            this.DPnlCalc._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DPnlCalc._BtnDoText = MessageTranslator.TransMsg(3988);
            this.DPnlCalc._CanClose = true;
            this.DPnlCalc._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.DPnlCalc._HeaderText = MessageTranslator.TransMsg(44254);
            this.DPnlCalc.BorderStyle = BorderStyle.FixedSingle;
            this.DPnlCalc.Controls.Add(this.EdtLast);
            this.DPnlCalc.Controls.Add(this.EdtPaySaki);
            this.DPnlCalc.Controls.Add(this.EdtTuki);
            this.DPnlCalc.Controls.Add(this.EdtStart);
            this.DPnlCalc.Location = new Point(523, 99);
            this.DPnlCalc.MinimumSize = new Size(100, 28);
            this.DPnlCalc.Name = "DPnlCalc";
            this.DPnlCalc.OriginalHeight = 0;
            this.DPnlCalc.Size = new Size(275, 186);
            this.DPnlCalc.TabIndex = 47;
            this.DPnlCalc.Visible = false;
            // 
            // EdtLast
            // 
            this.EdtLast._BackColor = Color.White;
            this.EdtLast._BxLeft = 125;
            this.EdtLast._Caption = MessageTranslator.TransMsg(32815);
            this.EdtLast._DataField = null;
            this.EdtLast._DspOrder = 0;
            this.EdtLast._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtLast._ImeMode = ImeMode.NoControl;
            this.EdtLast._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtLast._Max = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtLast._MaxLen = 0;
            this.EdtLast._Min = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtLast._OrgBxWidth = 96;
            this.EdtLast._OrgReadOnly = false;
            this.EdtLast._PullDownList = "";
            this.EdtLast._ReadOnly = false;
            this.EdtLast._RowCount = 0;
            this.EdtLast._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            this.EdtLast._StrVal = "";
            this.EdtLast._TBx0AnchorStyle = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.EdtLast._UseSearchBtn = true;
            this.EdtLast.BackColor = SystemColors.Control;
            this.EdtLast.ImeMode = ImeMode.NoControl;
            this.EdtLast.Location = new Point(29, 79);
            this.EdtLast.Name = "EdtLast";
            this.EdtLast.Size = new Size(221, 21);
            this.EdtLast.TabIndex = 1;
            this.EdtLast.Tag = "1";
            this.EdtLast.Validating += new CancelEventHandler(this.EditMkSwcTbl_Validating);
            // 
            // EdtPaySaki
            // 
            this.EdtPaySaki.EditorWidth = 96;
            this.EdtPaySaki._Caption = MessageTranslator.TransMsg(44255);
            this.EdtPaySaki._DefNum = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtPaySaki._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtPaySaki._HintMsg = null;
            this.EdtPaySaki._ImeMode = ImeMode.NoControl;
            this.EdtPaySaki._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtPaySaki.MaxValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtPaySaki.MinValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtPaySaki._PropertyName = "";
            this.EdtPaySaki._RowCount = 0;
            this.EdtPaySaki._StrVal = "";
            this.EdtPaySaki._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.EdtPaySaki._UseSSBinding = false;
            this.EdtPaySaki.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtPaySaki.LabelForeColor = SystemColors.ControlText;
            this.EdtPaySaki.Location = new Point(29, 146);
            this.EdtPaySaki.Name = "EdtPaySaki";
            this.EdtPaySaki.ScrollBars = ScrollBars.None;
            this.EdtPaySaki.Size = new Size(221, 21);
            this.EdtPaySaki.TabIndex = 3;
            this.EdtPaySaki.Tag = "3";
            this.EdtPaySaki.TextAlign = HorizontalAlignment.Left;
            this.EdtPaySaki.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtPaySaki.TxBxForeColor = SystemColors.ControlText;
            // 
            // EdtTuki
            // 
            this.EdtTuki.EditorWidth = 96;
            this.EdtTuki._Caption = MessageTranslator.TransMsg(34548);
            this.EdtTuki._DefNum = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtTuki._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtTuki._HintMsg = null;
            this.EdtTuki._ImeMode = ImeMode.NoControl;
            this.EdtTuki._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtTuki.MaxValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtTuki.MinValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtTuki._PropertyName = "";
            this.EdtTuki._RowCount = 0;
            this.EdtTuki._StrVal = "";
            this.EdtTuki._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.EdtTuki._UseSSBinding = false;
            this.EdtTuki.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtTuki.LabelForeColor = SystemColors.ControlText;
            this.EdtTuki.Location = new Point(29, 118);
            this.EdtTuki.Name = "EdtTuki";
            this.EdtTuki.ScrollBars = ScrollBars.None;
            this.EdtTuki.Size = new Size(221, 21);
            this.EdtTuki.TabIndex = 2;
            this.EdtTuki.Tag = "2";
            this.EdtTuki.TextAlign = HorizontalAlignment.Left;
            this.EdtTuki.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtTuki.TxBxForeColor = SystemColors.ControlText;
            // 
            // EdtStart
            // 
            this.EdtStart._BackColor = Color.White;
            this.EdtStart._BxLeft = 125;
            this.EdtStart._Caption = MessageTranslator.TransMsg(32812);
            this.EdtStart._DataField = null;
            this.EdtStart._DspOrder = 0;
            this.EdtStart._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtStart._ImeMode = ImeMode.NoControl;
            this.EdtStart._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtStart._Max = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtStart._MaxLen = 0;
            this.EdtStart._Min = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtStart._OrgBxWidth = 96;
            this.EdtStart._OrgReadOnly = false;
            this.EdtStart._PullDownList = "";
            this.EdtStart._ReadOnly = false;
            this.EdtStart._RowCount = 0;
            this.EdtStart._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
            this.EdtStart._StrVal = "";
            this.EdtStart._TBx0AnchorStyle = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.EdtStart._UseSearchBtn = true;
            this.EdtStart.BackColor = SystemColors.Control;
            this.EdtStart.ImeMode = ImeMode.NoControl;
            this.EdtStart.Location = new Point(29, 52);
            this.EdtStart.Name = "EdtStart";
            this.EdtStart.Size = new Size(221, 21);
            this.EdtStart.TabIndex = 0;
            this.EdtStart.Tag = "0";
            this.EdtStart.Validating += new CancelEventHandler(this.EditMkSwcTbl_Validating);
            // 
            // PnlFooter
            // 
            this.PnlFooter.Controls.Add(this.GoukeiGrid);
            this.PnlFooter.Location = new Point(119, 155);
            this.PnlFooter.Name = "PnlFooter";
            this.PnlFooter.Size = new Size(236, 140);
            this.PnlFooter.TabIndex = 48;
            // 
            // GoukeiGrid
            // 
            this.GoukeiGrid.RowAKubu = "";
            this.GoukeiGrid.AllowUserToAddRows = false;
            this.GoukeiGrid.AllowUserToOrderColumns = true;
            this.GoukeiGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(209, 224, 237);
            this.GoukeiGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GoukeiGrid.Code = "";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.GoukeiGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GoukeiGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GoukeiGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.GoukeiGrid.EnableHeadersVisualStyles = false;
            this.GoukeiGrid.FDate = "";
            this.GoukeiGrid.Hand = 0;
            this.GoukeiGrid.Location = new Point(15, 19);
            this.GoukeiGrid.MultiSelect = false;
            this.GoukeiGrid.Name = "Grid";
            this.GoukeiGrid.RowPEda = 0;
            this.GoukeiGrid.POrder = "";
            this.GoukeiGrid.RowRBan = 0;
            this.GoukeiGrid.RowHeadersWidth = 21;
            this.GoukeiGrid.RowTemplate.Height = 21;
            this.GoukeiGrid.SFDate = "";
            this.GoukeiGrid.Size = new Size(200, 100);
            this.GoukeiGrid.TabIndex = 0;
            // 
            // DPnlBunkatu
            // 
            this.DPnlBunkatu._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DPnlBunkatu._BtnDoText = MessageTranslator.TransMsg(3988);
            this.DPnlBunkatu._CanClose = true;
            this.DPnlBunkatu._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.DPnlBunkatu._HeaderText = MessageTranslator.TransMsg(44165);
            this.DPnlBunkatu.BorderStyle = BorderStyle.FixedSingle;
            this.DPnlBunkatu.Controls.Add(this.LblMotoEda);
            this.DPnlBunkatu.Controls.Add(this.label5);
            this.DPnlBunkatu.Controls.Add(this.LblMotoOrder);
            this.DPnlBunkatu.Controls.Add(this.label3);
            this.DPnlBunkatu.Controls.Add(this.CmbPayH);
            this.DPnlBunkatu.Controls.Add(this.label2);
            this.DPnlBunkatu.Controls.Add(this.EdtYoteigaku);
            this.DPnlBunkatu.Location = new Point(394, 305);
            this.DPnlBunkatu.MinimumSize = new Size(100, 28);
            this.DPnlBunkatu.Name = "DPnlBunkatu";
            this.DPnlBunkatu.OriginalHeight = 0;
            this.DPnlBunkatu.Size = new Size(275, 256);
            this.DPnlBunkatu.TabIndex = 49;
            this.DPnlBunkatu.Visible = false;
            // 
            // LblMotoEda
            // 
            this.LblMotoEda.AutoSize = true;
            this.LblMotoEda.Location = new Point(123, 71);
            this.LblMotoEda.Name = "LblMotoEda";
            this.LblMotoEda.Size = new Size(43, 12);
            this.LblMotoEda.TabIndex = 10;
            this.LblMotoEda.Text = "PayEda";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(31, 71);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = MessageTranslator.TransMsg(44133);
            // 
            // LblMotoOrder
            // 
            this.LblMotoOrder.AutoSize = true;
            this.LblMotoOrder.Location = new Point(123, 45);
            this.LblMotoOrder.Name = "LblMotoOrder";
            this.LblMotoOrder.Size = new Size(52, 12);
            this.LblMotoOrder.TabIndex = 8;
            this.LblMotoOrder.Text = "PayOrder";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(31, 45);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = MessageTranslator.TransMsg(44423);
            // 
            // CmbPayH
            // 
            this.CmbPayH.ComboWidth = 89;
            this.CmbPayH._Caption = MessageTranslator.TransMsg(44256);
            this.CmbPayH._FieldType = AppGlobals.TFieldType.ftString;
            this.CmbPayH._ImeMode = ImeMode.NoControl;
            this.CmbPayH._LblPos = AppGlobals.EditLabelPos.Left;
            this.CmbPayH.MaxValue = new decimal(new int[] { 0, 0, 0, 0});
            this.CmbPayH.MinValue = new decimal(new int[] { 0, 0, 0, 0});
            this.CmbPayH._PropertyName = "";
            this.CmbPayH._PullDownList = MessageTranslator.TransMsg(44257);
            this.CmbPayH._StrVal = "";
            this.CmbPayH._UseSSBinding = false;
            this.CmbPayH.CmbBxFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.CmbPayH.CmbBxForeColor = SystemColors.WindowText;
            this.CmbPayH.DataSource = null;
            this.CmbPayH.DropDownWidth = 89;
            this.CmbPayH.ImeMode = ImeMode.NoControl;
            this.CmbPayH.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.CmbPayH.LabelForeColor = SystemColors.ControlText;
            this.CmbPayH.Location = new Point(33, 175);
            this.CmbPayH.Name = "CmbPayH";
            this.CmbPayH.SelectedIndex = -1;
            this.CmbPayH.SelectedValue = null;
            this.CmbPayH.Size = new Size(212, 20);
            this.CmbPayH.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(27, 119);
            this.label2.Name = "label2";
            this.label2.Size = new Size(156, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = MessageTranslator.TransMsg(44135);
            // 
            // EdtYoteigaku
            // 
            this.EdtYoteigaku.EditorWidth = 89;
            this.EdtYoteigaku._Caption = MessageTranslator.TransMsg(44258);
            this.EdtYoteigaku._DefNum = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtYoteigaku._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtYoteigaku._HintMsg = null;
            this.EdtYoteigaku._ImeMode = ImeMode.NoControl;
            this.EdtYoteigaku._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtYoteigaku.MaxValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtYoteigaku.MinValue = new decimal(new int[] { 0, 0, 0, 0});
            this.EdtYoteigaku._PropertyName = "";
            this.EdtYoteigaku._RowCount = 0;
            this.EdtYoteigaku._StrVal = "";
            this.EdtYoteigaku._TBx0AnchorStyle = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.EdtYoteigaku._UseSSBinding = false;
            this.EdtYoteigaku.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtYoteigaku.LabelForeColor = SystemColors.ControlText;
            this.EdtYoteigaku.Location = new Point(33, 143);
            this.EdtYoteigaku.Name = "EdtYoteigaku";
            this.EdtYoteigaku.ScrollBars = ScrollBars.None;
            this.EdtYoteigaku.Size = new Size(212, 20);
            this.EdtYoteigaku.TabIndex = 1;
            this.EdtYoteigaku.TextAlign = HorizontalAlignment.Left;
            this.EdtYoteigaku.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtYoteigaku.TxBxForeColor = SystemColors.ControlText;
            // 
            // BarDelete
            // 
            this.BarDelete._AllUpOnClosing = false;
            this.BarDelete.ClickThrough = false;
            this.BarDelete.Dock = DockStyle.None;
            this.BarDelete.Items.AddRange(new ToolStripItem[] {
            this.TBtnYoteiBunkatu,
            this.BtnDel});
            this.BarDelete.Location = new Point(766, 18);
            this.BarDelete.Name = "BarDelete";
            this.BarDelete.Size = new Size(82, 25);
            this.BarDelete.TabIndex = 21;
            this.BarDelete.Text = "BarDelete";
            // 
            // BtnDel
            // 
            this.BtnDel._WriteSelectedRows = true;
            this.BtnDel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDel.Image = ((Image)(resources.GetObject("BtnDel.Image")));
            this.BtnDel.ImageTransparentColor = Color.Magenta;
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new Size(35, 22);
            this.BtnDel.Text = MessageTranslator.TransMsg(3772);
            this.BtnDel.ToolTipText = MessageTranslator.TransMsg(44259);
            this.BtnDel.Click += new EventHandler(this.BtnPayDel1_Click);
            // 
            // PaymentForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1257, 640);
            this.Controls.Add(this.DPnlBunkatu);
            this.Controls.Add(this.PnlFooter);
            this.Controls.Add(this.DPnlCalc);
            this.Name = "PPay";
            this.Text = "PPay";
            this.Controls.SetChildIndex(this.DPnlCalc, 0);
            this.Controls.SetChildIndex(this.PnlFooter, 0);
            this.Controls.SetChildIndex(this.DPnlBunkatu, 0);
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
            ((ISupportInitialize)(this.SourceBinding)).EndInit();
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
            this.tBar1.ResumeLayout(false);
            this.tBar1.PerformLayout();
            this.BarPaySibori.ResumeLayout(false);
            this.BarPaySibori.PerformLayout();
            this.DPnlCalc.ResumeLayout(false);
            this.DPnlCalc.PerformLayout();
            this.PnlFooter.ResumeLayout(false);
            ((ISupportInitialize)(this.GoukeiGrid)).EndInit();
            this.DPnlBunkatu.ResumeLayout(false);
            this.DPnlBunkatu.PerformLayout();
            this.BarDelete.ResumeLayout(false);
            this.BarDelete.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>画面の型</summary>
        public static Type FormType = typeof(PaymentForm);
    }
}
