/*
 * Drives a WinForms screen that prints delivery slips from receivable rows and tracks each row's
 * print status in the PSUMI column of the receivable table. Four toggle buttons choose which rows
 * the grid query returns. PrepareSQL turns their state and the ship-date box into WHERE text, and
 * MentBtnsChecked keeps the buttons consistent and enables only the actions that fit. Printing
 * runs in two transactions: PrintRece first marks the target rows 'Z' and writes CSV files for
 * Excel, then a second step moves those 'Z' rows to 'P' or 'V' or reverts them. Menu actions reset
 * statuses with direct updates, and a side panel fills KARIVOL for open rows up to a chosen date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlneNix;
using System.Linq;

namespace OrderEntry
{
    /// <summary>
    /// 納品書2
    /// </summary>
    public class ReceivableSlipForm : OrderEntry.DataEntryForm
    {
        public static ReceivableSlipForm Instance;   // エリアス(On_FormLoad以外で使用可)

        // スキーマ
        public OrderEntry.StandardItem FrmLib;   // 親(DataEntryForm)のオブジェクトに代入

        /// <summary>
        /// Snapshots of the four filter buttons. SetOrgBtnsChecked writes them and ReSetBtnsChecked
        /// copies them back onto the buttons.
        /// </summary>
        public bool OrgBtnAriChecked = false;
        public bool OrgBtnPrintedChecked = false;
        public bool OrgBtnBunnouChecked = false;
        public bool OrgBtnMiChakushuChecked = false;

        /// <summary>
        /// When true, PrepareSQL leaves out the ship-date limit and PrintRece adds one more line to
        /// its print confirmation. It is public and is only read in this class.
        /// </summary>
        public bool FromHais = false;

        /// <summary>
        /// Created in Each_Load and placed in the data menu. Clicking it runs
        /// MenuKoguchiClear_Click, not MenuSaihakkou_Click.
        /// </summary>
        OrderEntry.MacroMenuItem MenuSaihakkou;

        private System.ComponentModel.IContainer components;
        OrderEntry.MacroMenuItem MenuKoushin;
        SingleButtonToolBar SblPrintSelect;
        OrderEntry.MacroButton BtnPrinted;
        OrderEntry.MacroButton BtnBunnou;
        OrderEntry.MacroButton BtnMiChakushu;
        OrderEntry.MacroButton BtnSaihakkou;
        public OrderEntry.MacroButton BtnAri;
        /// <summary>
        /// Holds BtnAri and the ship-date box. MakeObjFuncList registers its Name in upper case.
        /// </summary>
        OrderEntry.StatefulToolStrip SblSelectShukkaDate;
        OrderEntry.TToolStripTextBox EditShukkaDate;

        /// <summary>
        /// Hidden side panel that BitBtnKariClick toggles. Its inner button runs
        /// SblSelBtnActiv_Click, which reads EditSakuseiDate.
        /// </summary>
        public TransactionPanel DblPanelKarisuu;
        private System.Windows.Forms.Panel PanelKarisuuDate;

        private System.Windows.Forms.Label LabelSakuseiDate;
        public OrderEntry.TTextBox EditSakuseiDate;
        private OrderEntry.MacroButton2 ButtonSakuseiDate;

        public OrderEntry.StatefulToolStrip tStrpKarisuu;
        public OrderEntry.MacroButton BitBtnKari;

        private System.Windows.Forms.Label label1;

        public static System.Type FormType = typeof(ReceivableSlipForm);

        #region フォームの初期化・終了・画面表示/非表示処理

        /// <summary>
        /// コンストラクタ定義
        /// </summary>
        public ReceivableSlipForm()
        {
            // Layout switches on the base form's FrmCnt. They are all set before
            // InitializeComponent, so the base layout sees them when the components are built.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;                     // メイン下のグリッドを有効にするか (必ず false)
            FrmCnt.UseTabCnt = false;                    // メインのタブコントロールを利用するか
            FrmCnt.UseLeftPanel = false;                 // 左側　ツールボックスパネルを利用するか
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;                // 右側　データ表示パネルを利用するか
            FrmCnt.UseTreeView = false;                  // treeView部 UseRightPanelがFalseのとき、有効にしてもTreeViewは.Visible=Falseにしています。
            FrmCnt.UseBtnAll = true;                     // 中段 全件表示、全伝票、アウトラインボタンを使用するか。
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();          //デザイナで記述
            // FrmLib keeps a typed reference to the same schema object that the base class holds
            // in Lib.
            FrmLib = new OrderEntry.StandardItem();
            this.Lib = FrmLib;       // Base側のプロパティに代入
        }

        /// <summary>
        /// 私が追加したイベント設定・エラーチェック・ツールヒント設定
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Relabels the register button as the print action and gives it its hint text.
            BtnTouroku00.Text = MessageTranslator.TransMsg(1936);
            SetHint(BtnTouroku00, MessageTranslator.TransMsg(30853));
            SystemSettings.SetHint(this.BtnTouroku00, SystemSettings.KeyMainBtn);
            this.BarDousa.Items.Remove(this.BtnAdd00);
            this.BarDousa.Items.Remove(this.BtnCancel00);
            this.SblPrintSelect.BtnV.Image = BRABERIO.Properties.Resources.Sonota;
            SetHint(this.SblPrintSelect.BtnV, MessageTranslator.TransMsg(32747));
            // The update-to-'P' menu item goes first in the data menu.
            this.MenuDataKanri.DropDownItems.Insert(0, this.MenuKoushin);
            // Enter in the ship-date box reloads the grid through this handler. TX00_FormClosing
            // removes the handler again.
            this.EditShukkaDate.KeyDown += new KeyEventHandler(SblSelBtnActivClick_KeyDown);
            SetHint(EditShukkaDate, MessageTranslator.TransMsg(32748));

            this.MenuSaihakkou = new MacroMenuItem(MessageTranslator.TransMsg(41459));
            // Inserted just before the last existing item of the data menu.
            this.MenuDataKanri.DropDownItems.Insert(this.MenuDataKanri.DropDownItems.Count - 1, this.MenuSaihakkou);
            this.MenuSaihakkou.Click += new System.EventHandler(this.MenuKoguchiClear_Click);

            PermissionChecker.SetObjFunc("MenuPrintClear", Fields.fcJPrin);
            this.MenuSaihakkou.ToolTipText = MessageTranslator.TransMsg(41460);
            this.MenuSaihakkou.Name = "PrintStatusClear";

            this.MainDh.DelNaviButton(new MacroButton[] { this.MainDh.nvCopy, this.MainDh.nvAdd, this.MainDh.nvDel });
        }

        /// <summary>
        /// Shownイベント
        /// </summary>
        public override void Each_Shown(object sender, System.EventArgs e)
        {
            if (!CaleOpened) return;

            // "両方ポチッ"の確認
            BtnPrinted.Checked = false;
            BtnBunnou.Checked = false;
            BtnMiChakushu.Checked = false;

            // 出荷伝票作成期間
            if (SystemSettings.ShukkaDenpCaleN == 0)
            {
                // When ShukkaDenpCaleN is 0, the ship-date limit is today shifted by
                // ShukkaDenpTerm using plain date arithmetic.
                EditShukkaDate.Text = UiMessages.ShowDateFormat(UiMessages.CalcYYMMDD(AppGlobals.Today19S, SystemSettings.ShukkaDenpTerm, ""));
            }
            else
            {
                int dateCode;
                bool atoOkuri;
                // Otherwise the code finds the calendar start from today, then moves back
                // ShukkaDenpTerm days on calendar ShukkaDenpCaleN and shows the resulting date.
                dateCode = UiMessages.CaleFindStart(AppGlobals.Today19S, -1, out atoOkuri);
                dateCode = UiMessages.CaleOiage(dateCode, -SystemSettings.ShukkaDenpTerm, SystemSettings.ShukkaDenpCaleN, true, false, false);
                EditShukkaDate.Text = UiMessages.ShowDateFormat(UiMessages.GetDate(dateCode));
            }


            // If BtnAri is still checked, the search runs again so the stock-covered query uses
            // the new ship date. That path also clears the other three buttons.
            if (BtnAri.Checked)
            {
                this.EachBtnAllSearches_Click(BtnAri, e);
            }
        }

        /// <summary>
        /// Fills KARIVOL for open receivable rows (KVOL&gt;TJITU) dated up to EditSakuseiDate, then
        /// reloads the grid and reports how many rows changed.
        /// </summary>
        private void SblSelBtnActiv_Click(object sender, System.EventArgs e)
        {
            if (!UiMessages.CanJituInput(false)) return;
            string cWhere = "";
            string cWhere2 = "";
            if (!SystemSettings.CalcLot)
            {
                // When lots are not calculated, only item codes whose head row has DOLOT=0 are
                // updated.
                cWhere = " and " + "(CODE in (select CODE from " + AppStartup.HeadTbl + " where " + "DOLOT=0))";
            }

            string cEnd = UiMessages.SetDateFormat(EditSakuseiDate.Text);
            string cWith = "", cSaiki = "";

            // With rows loaded and BtnAri off, the grid's current filter narrows the update. The
            // code strips the first "where" and swaps the grid alias for the receivable table name
            // so the text can be ANDed into an update on that table.
            if (!(MainData == null))
                if (MainData.ExistRecord && !(BtnAri.Checked))
                {
                    string
                    DhBuff = MainDh.MakeWhereStrKouseiHyouji(MainDh.WhereActStr, out cWith, true);
                    DhBuff = TextExtensions.ReplaceOnce(DhBuff, "where", "", true);
                    DhBuff = TextExtensions.ReplaceUpLw(DhBuff, MainDh.Betumei, AppStartup.ReceTbl + ".");
                    cWhere2 = DhBuff;
                }
            string cWhere4;
            int row;

            // An invalid date stops here, before any update runs.
            if (!UiMessages.IsDate(cEnd, false, true)) return;

            // Only codes whose head row has DORIREKIKO=0 are included.
            cWhere4 = " and " + "(CODE in (select CODE from " + AppStartup.HeadTbl + " where " + "DORIREKIKO=0))";

            // With BtnAri on, cWhere2 is replaced by an EXISTS over the stock-covered query from
            // PrepareSQL. On Oracle the WITH clause sits inside the EXISTS. On other databases it
            // goes into cWith and is prefixed to the update.
            if (BtnAri.Checked)
            {//数量引当ボタン
                if (SqlHelper.DBType == AlneNix.TDBType.OracleType)
                {
                    cSaiki = " with base as (select rownum as rw,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK,HDATE \r\n"
                        + "from " + AlneNix.AppStartup.ReceTbl + " r," + AlneNix.AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN order by r.HDATE)\r\n"
                        + ",saiki as (Select b1.*,(Select Sum(KVOL-TJITU) as KSUM from base where rw<=b1.rw and CODE=b1.CODE) as KVOLSUM from base b1)";
                    cWhere2 = " exists (" + cSaiki + "select sk.SORDER,sk.SEDA " + ActiveDh.FromActStr + TextExtensions.ReplaceUpLw(ActiveDh.WhereActStr, MainDh.Betumei, AppStartup.ReceTbl + ".") + ")";
                }
                else
                {
                    cWith = " with base as (select cast((row_number() over(order by r.CODE,r.HDATE)) as decimal(28,0)) as ROW,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK \r\n"
                        + "from " + AppStartup.ReceTbl + " r," + AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN)\r\n"
                        + ",saiki as (Select bs.*,(Select Sum(KVOL-TJITU) as KSUM from base where ROW<=bs.ROW and CODE=bs.CODE) as KVOLSUM from base bs)";
                    cWhere2 = " exists (select sk.SORDER,sk.SEDA " + ActiveDh.FromActStr + TextExtensions.ReplaceUpLw(ActiveDh.WhereActStr, MainDh.Betumei, AppStartup.ReceTbl + ".") + ")";
                }
            }

            // With SetZaikJitu, KARIVOL is capped by the total stock of the code: the open
            // quantity if it fits, the stock sum if that is not negative, otherwise 0. Example:
            // open 8 with stock 12 gives 8, open 8 with stock 5 gives 5, and stock -2 gives 0.
            // Only codes that have a stock row are touched.
            if (SystemSettings.SetZaikJitu)
            {
                row = SqlHelper.ExeSQL(cWith + " update " + AlneNix.AppStartup.ReceTbl + " set KARIVOL=(Select (" + SqlHelper.SQL.Case("Case ", new List<string> { "when dd.JITU<=dd.ZAIKSUM then dd.JITU"
                    ,"when (dd.JITU>dd.ZAIKSUM)and(dd.ZAIKSUM>=0)then dd.ZAIKSUM" }, "else 0 end")
                    + ") from \r\n(Select * from (select SORDER,SEDA,CODE,KVOL-TJITU as JITU from " + AppStartup.ReceTbl + " where KVOL>TJITU and HDATE<=" + SqlHelper.QuoteValue(cEnd) + cWhere + cWhere4 + SqlHelper.AndPlus(cWhere2) + ") r "
                    + ",(select CODE as CODE2,SUM(ZAIK) as ZAIKSUM from " + AlneNix.AppStartup.ZaikTbl + " group by CODE) z where r.CODE=z.CODE2) dd where " + AppStartup.ReceTbl + ".SORDER=dd.SORDER and " + AppStartup.ReceTbl + ".SEDA=dd.SEDA ) "
                    + SqlHelper.SetInputDate(false) + " where KVOL>TJITU and HDATE<=" + SqlHelper.QuoteValue(cEnd) + cWhere + cWhere4 + SqlHelper.AndPlus(cWhere2) + "and exists(Select CODE from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.ReceTbl + ".CODE) "
                    );
            }
            else
            {
                // Without stock capping, KARIVOL becomes the full open quantity KVOL-TJITU. This
                // branch filters on NDATE rather than HDATE and skips rows whose KARIVOL is
                // -999999.
                row = SqlHelper.ExeSQL(cWith + "update " + AlneNix.AppStartup.ReceTbl + " set KARIVOL=KVOL-TJITU" + SqlHelper.SetInputDate(false) + " where KVOL>TJITU and NDATE<=" + SqlHelper.QuoteValue(cEnd)
                    + " and " + SqlHelper.NotEqOrNull("KARIVOL", "-999999") + cWhere + cWhere4 + SqlHelper.AndPlus(cWhere2));
            }
            Redisplay(0);

            // ExeSQL's affected-row count picks the message, and the count is appended when it is
            // not zero.
            if (row == 0)
                UiMessages.MsgS(MessageTranslator.TransMsg(32703));
            else
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(32704) + row.ToString());
            }
            Redisplay(0);
        }

        #endregion

        #region ボタン制御関係
        /// <summary>
        /// 仮数量表示・非表示
        /// </summary>
        public void BitBtnKariClick(Object sender, System.EventArgs e)
        {
            //引当部パラメータから表示フォーマットにした作成日付を入れ込む
            EditSakuseiDate.Text = UiMessages.ShowDateFormat(UiMessages.GetDate(UiMessages.CaleOiage(AppGlobals.TodayPoint, -SystemSettings.SakuseiKikanJ, 0, true, false, false)));
            // The date is refilled on every toggle, so the panel shows today moved back
            // SakuseiKikanJ calendar days. Switch then shows or hides the panel.
            DblPanelKarisuu.Switch();
        }


        #endregion

        /// <summary>
        /// Registers the ship-date toolbar by its upper-case Name before the base class builds its
        /// function list. The list is cleared first, so repeated calls do not duplicate the entry.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(SblSelectShukkaDate.Name.ToUpper());
            base.MakeObjFuncList();
        }

        /// <summary>
        /// キー押下時の処理（出荷日付欄でのEnterは除く）
        /// </summary>
        public override void TX00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the ship-date box is kept from the base key handling;
            // SblSelBtnActivClick_KeyDown handles it instead.
            if (e.KeyCode == Keys.Return && EditShukkaDate.Focused)
                return;
            base.TX00_KeyDown(sender, e);
        }

        /// <summary>
        /// 出荷日付欄でEnter押下時の再表示
        /// </summary>
        private void SblSelBtnActivClick_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;

            // Round-trips the typed date through storage format and back, so the box shows the
            // normalized form. Redisplay then applies the new limit through PrepareSQL.
            string cDate = UiMessages.SetDateFormat(EditShukkaDate.Text);
            EditShukkaDate.Text = UiMessages.ShowDateFormat(cDate);
            Redisplay(0);
        }

        /// <summary>
        /// 印刷フォーム用のSQL生成。フォームロード時と更新時にコールされる。
        /// </summary>
        /// <param name="Dh">メインデータ</param>
        /// <param name="SelectStr">Select句</param>
        /// <param name="FromStr">From句</param>
        /// <param name="WhereStr">Where句</param>
        /// <param name="UnionStr">Union句 Unionが必要なら、FromStrと同じ様に、句ではない文字列として記述</param>
        /// <param name="OrderByStr">OrderBy句</param>
        public override void PrepareSQL(OrderEntry.DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // The base class builds the standard clauses. This override then ANDs on the
            // print-status, ship-date and progress filters, and for the main grid with BtnAri it
            // replaces the SELECT and FROM with a stock-covered query.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            // A base WHERE containing "1=2" returns no rows. It is dropped when any filter button
            // is checked, so the conditions added below become the whole filter.
            if (BtnAri.Checked || BtnPrinted.Checked || BtnBunnou.Checked || BtnMiChakushu.Checked)
                if (WhereStr.Pos("1=2") >= 0)
                    WhereStr = "";

            string cDate = "";
            string cdate = "";
            //メインより来た時は無視
            if (!FromHais && TextExtensions.isNotNull(EditShukkaDate.Text))
            {
                // Limits rows to HDATE on or before the ship date in the box. It is skipped when
                // the box is empty or FromHais is set.
                cDate = UiMessages.SetDateFormat(EditShukkaDate.Text);
                cdate = " r.HDATE<=" + SqlHelper.QuoteValue(cDate);
                WhereStr = SqlHelper.BetweenAnd(WhereStr, cdate);
            }

            // The printed view keeps rows whose PSUMI is set but is neither 'Z' nor 'A'. The
            // default view keeps unprinted rows: null, 'Z' or 'A'.
            if (BtnPrinted.Checked)
                cdate = SqlHelper.IsNotNull("r.PSUMI", false) + " and " + SqlHelper.NotEqOrNull("r.PSUMI", SqlHelper.QuoteValue("Z")) + " and " + SqlHelper.NotEqOrNull("r.PSUMI", SqlHelper.QuoteValue("A"));
            else
            {
                cdate = SqlHelper.IsNull("r.PSUMI", false) + SqlHelper.OrPlus("r.PSUMI" + "=" + SqlHelper.QuoteValue("Z")) + SqlHelper.OrPlus("r.PSUMI" + "=" + SqlHelper.QuoteValue("A"));
            }
            // 'V' rows always pass the status test. Without CanInputNaiji, the code also requires
            // RSTATUS = 0.
            if (AppStartup.Network.CanInputNaiji)
                cdate = "(" + SqlHelper.BetweenOr(cdate, "r.PSUMI" + "=" + SqlHelper.QuoteValue("V")) + ")";
            else
                cdate = "(" + SqlHelper.BetweenOr(cdate, "r.PSUMI" + "=" + SqlHelper.QuoteValue("V")) + ")"+"and r.RSTATUS = 0";
            WhereStr = SqlHelper.BetweenAnd(WhereStr, cdate);
            cdate = "";


            // Bunnou alone keeps partly shipped rows, where some quantity has been recorded but
            // less than KVOL. MiChakushu alone keeps rows with nothing recorded. With both or
            // neither checked, cdate stays empty.
            if (BtnBunnou.Checked && !BtnMiChakushu.Checked)
                cdate = "(r.KVOL>r.TJITU and r.KVOL>r.TJITUM and (r.TJITU>0 or r.TJITUM>0)) ";
            else if (!BtnBunnou.Checked && BtnMiChakushu.Checked)
                cdate = " (r.TJITU=0 and r.TJITUM=0)";

            WhereStr = SqlHelper.BetweenAnd(WhereStr, cdate);

            // For the main grid with BtnAri, base numbers each receivable/stock pair. saiki adds
            // KVOLSUM, the running total of KVOL-TJITU per CODE up to that row. Oracle numbers
            // rows with rownum in an HDATE-ordered subquery, and other databases use row_number
            // over CODE,HDATE.
            if(Dh == MainDh && BtnAri.Checked) { 
                if (SqlHelper.DBType == AlneNix.TDBType.OracleType)
                {
                    SelectStr = "with base as (select rownum as rw,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK,HDATE \r\n"
                        + "from " + AppStartup.ReceTbl + " r," + AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN \r\n"
                        + "order by r.HDATE)\r\n"
                        + ",saiki as (Select b1.*,(Select Sum(KVOL-TJITU) as KSUM  from base where rw<=b1.rw and CODE=b1.CODE) as KVOLSUM\r\n"
                        + "from base b1)\r\n"
                        + "Select r.* ";
                }
                else { 
                    SelectStr = "with base as (select cast((row_number() over(order by r.CODE,r.HDATE)) as decimal(28,0)) as ROW,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK \r\n"
                        + "from " + AppStartup.ReceTbl + " r," + AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN)\r\n"
                        + ",saiki as (Select bs.*,(Select Sum(KVOL-TJITU) as KSUM from base where ROW<=bs.ROW and CODE=bs.CODE) as KVOLSUM from base bs)\r\n"
                        + "Select r.* ";
                }
                // Adds the receivable columns that the view r lacks, taken from the joined base
                // table r1, plus the stock amount sk.ZAIK.
                SelectStr += " ,"+AppStartup.Teigi.Rece.GetFieldStrWithOut("r1", AppStartup.Teigi.ReceiptView.GetFieldStrWithOut("", "", false, false), false, true)+ ",sk.ZAIK ";
                FromStr = " from saiki sk," + AppStartup.VRceTbl + " r left join " + AppStartup.ReceTbl + " r1 on r.SORDER=r1.SORDER and r.SEDA=r1.SEDA ";
                // Keeps only rows whose cumulative demand fits in stock. Example: stock 10 and
                // open amounts 4, 5, 3 give KVOLSUM 4, 9, 12, so the first two rows are kept and
                // the third is dropped.
                WhereStr += " and ZAIK>=KVOLSUM and sk.SORDER=r.SORDER and sk.SEDA=r.SEDA";
                // The ORDER BY alias is rewritten because this query names the view r rather than
                // v.
                OrderByStr = OrderByStr.Replace(",v.REID", ",r.REID");
            }
        }

        /// <summary>
        /// アウトラインボタンを押してアウトライン履行後に無条件でチェックされる事がないように
        /// しています。（SQLの再構成は、ここに記述した特別な事以外は共通関数に移管されています）
        /// </summary>
        private void EachBtnAllSearches_Click(Object obj, System.EventArgs e)
        {
            // Only a MacroButton sender counts as a click. Any other sender reaches
            // MentBtnsChecked with a null button and OnClick false, which changes no button, then
            // the grid reloads.
            OrderEntry.MacroButton BtnObj = null;
            bool SelectChecked = false;
            bool OnClick = false;
            if (obj is OrderEntry.MacroButton)
            {
                BtnObj = (OrderEntry.MacroButton)obj;
                SelectChecked = BtnObj.Checked;
                OnClick = true;
            }
            MentBtnsChecked(BtnObj, SelectChecked, OnClick, null);
            Redisplay(0);
        }
        /// <summary>
        /// ボタンのチェックを退避
        /// </summary>
        /// <param name="dh"></param>
        /// <param name="btn"></param>
        /// <param name="OnClick"></param>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            // On a click, the clicked button is flipped before the snapshot and flipped back
            // after. The stored values therefore hold its state before the click, while the button
            // keeps its current state.
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            if (OnClick && btn is OrderEntry.MacroButton)
                ((OrderEntry.MacroButton)btn).Checked = !((OrderEntry.MacroButton)btn).Checked;
            OrgBtnAriChecked = this.BtnAri.Checked;
            OrgBtnPrintedChecked = this.BtnPrinted.Checked;
            OrgBtnBunnouChecked = this.BtnBunnou.Checked;
            OrgBtnMiChakushuChecked = this.BtnMiChakushu.Checked;
            if (OnClick && btn is OrderEntry.MacroButton)
                ((OrderEntry.MacroButton)btn).Checked = !((OrderEntry.MacroButton)btn).Checked;
        }

        /// <summary>
        /// 画面破棄時のまとめ
        /// </summary>
        public override void TX00_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.EditShukkaDate.KeyDown -= new KeyEventHandler(SblSelBtnActivClick_KeyDown);
            base.TX00_FormClosing(sender, e);
        }

        /// <summary>
        /// タブが切り替わった時用にチェックボタンを記録、復元
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            // Restores the four filter buttons from the values saved by SetOrgBtnsChecked.
            base.ReSetBtnsChecked();
            this.BtnAri.Checked = OrgBtnAriChecked;
            this.BtnPrinted.Checked = OrgBtnPrintedChecked;
            this.BtnBunnou.Checked = OrgBtnBunnouChecked;
            this.BtnMiChakushu.Checked = OrgBtnMiChakushuChecked;
        }

        public override void MentBtnsChecked(Object obj, bool SelectChecked, bool OnClick, OrderEntry.DataHouseControl MyDh = null)
        {
            DataHouseControl Dh2;
            // Falls back to ActiveDh when no data control is passed.
            if (TextExtensions.isNull(MyDh)) Dh2 = ActiveDh; else Dh2 = MyDh;

            base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh2);

            OrderEntry.MacroButton BtnObj = null;
            if (obj is OrderEntry.MacroButton)
                BtnObj = (OrderEntry.MacroButton)obj;

            bool LinkSqlFlg = false;
            // A string argument containing "LinkSQL" resets the filters the same way the all-rows
            // button does.
            if (obj is string && UiMessages.ConvS(obj).Contains("LinkSQL"))
                LinkSqlFlg = true;
            // Keeps the filters consistent: all-rows clears every button, and BtnAri excludes the
            // print-status buttons. Any print-status button clears BtnAri, and Bunnou and
            // MiChakushu survive only while BtnPrinted is checked.
            if (BtnObj == Dh2.BtnAll || LinkSqlFlg)
            {
                BtnAri.Checked = false;
                BtnPrinted.Checked = false;
                BtnBunnou.Checked = false;
                BtnMiChakushu.Checked = false;
            }
            else if (BtnObj == BtnAri)
            {
                BtnPrinted.Checked = false;
                BtnBunnou.Checked = false;
                BtnMiChakushu.Checked = false;
            }
            else if (TextExtensions.In(BtnObj, BtnPrinted, BtnBunnou, BtnMiChakushu))
            {
                BtnAri.Checked = false;
                if (!BtnPrinted.Checked)
                {
                    BtnBunnou.Checked = false;
                    BtnMiChakushu.Checked = false;
                }
            }
            // In the printed view, printing, Excel/OPRO export and the update menu are disabled.
            // Reissue and the two progress filters are enabled only in that view.
            BtnTouroku00.Enabled = !BtnPrinted.Checked;
            BtnSaihakkou.Enabled = BtnPrinted.Checked;
            BtnBunnou.Enabled = BtnPrinted.Checked;
            BtnMiChakushu.Enabled = BtnPrinted.Checked;
            MenuExcel.Enabled = !BtnPrinted.Checked;
            MenuOPRO.Enabled = !BtnPrinted.Checked;
            // MenuKoushin follows the printed view only when the user has read/write rights on
            // this function; otherwise its state is left as it was.
            if (PermissionChecker.MyKengenRW(ThisFunc))
                MenuKoushin.Enabled = !BtnPrinted.Checked;
        }
        /// <summary>
        /// ヤメボタンクリック
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, System.EventArgs e)
        {
            base.DModeSentakuBtn_Click(sender, e);
            // Reapplies the print caption that Each_Load set, after the base handler has run.
            BtnTouroku00.Text = MessageTranslator.TransMsg(1936);
        }

        /// <summary>
        /// コミット後の再表示
        /// </summary>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // Reloads before the base post-commit handling runs.
            Redisplay(0);
            base.EachCheckAfterCommit(Dh, NewRecord);
        }

        /// <summary>
        /// WIN共通バーの伝票入力ボタンクリック
        /// </summary>
        public override void On_BtnTouroku_Click(Object sender, System.EventArgs e)
        {
            // If the data control holds a database error, the user may cancel the pending edit.
            // Printing stops either way.
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(40057) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
                    ActiveDh.On_nvCancel_Click(null, null);
                return;
            }

            // When the pre-print check fails, the grid is reloaded so it shows current data.
            if (!PrintMaeChk(this.ActiveDh, "r", false, true))
            {
                this.Redisplay(0);
                return;
            }

            if (!Validate()) return;

            //excel印刷確認
            String designDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!designDir.EndsWith("\\")) designDir += "\\";
            // For ExcelPrintAuto 1, 2 or 3, the pick design file must be present before anything
            // is marked.
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3))
            {
                if (!ClickInvoker.ExcelFileChk(designDir + AppStartup.Network.ExcelDesignNamePick)) return;
            }

            //** 各行選択式になっている場合、選択行を取得
            List<int> RecList = MainDh.SelectedList(0, true, "");

            //** 対象件数カウント
            if (!this.MainData.ExistRecord) { UiMessages.MsgS(MessageTranslator.TransMsg(40012)); return; }
            DataRowEditor Db = ClickInvoker.DbFilter(MainDh, "", true);
            // If any candidate row is already 'Z', the user must confirm before printing
            // continues.
            if (Db.Table.Select("PSUMI='Z'").Length != 0)
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41461) + "\r\n" + MessageTranslator.TransMsg(43470))) return;
            if (Db == null) return;

            // Target starts as an empty table with the grid's columns, because "where 1=2" returns
            // no rows.
            DataRowEditor Target = new DataRowEditor();
            Target.tName = MainDh.Database.tName;
            Target.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");
            // Only rows that are blank, null, 'V' or 'A' are printed; 'Z' and 'P' rows are left
            // out.
            foreach (DataRow row in Db.Table.Select("PSUMI='' or PSUMI is null or PSUMI ='V' or PSUMI = 'A'"))
                Target.Table.ImportRow(row);

            if (Target.Table.Rows.Count == 0) { UiMessages.MsgS(MessageTranslator.TransMsg(40012)); return; }
            string cMess = MessageTranslator.TransMsg(40013) + Target.Table.Rows.Count.ToString();
            // With no rows ticked, the prompt says every listed row is the target instead of
            // giving the count.
            if (RecList.Count == 0) cMess = MessageTranslator.TransMsg(40014) + "\r\n" + AppGlobals.cTargetSelectMsg;
            if (UiMessages.MsgDlg(cMess)) //** 処理実施
            {
                // PrintRece reloads the grid in its own finally block, so this path returns
                // without a further Redisplay.
                PrintRece(Target, true, designDir);
                return;
            }
            Redisplay(0);
        }
        /// <summary>
        /// 納品書印刷
        /// </summary>
        /// <param name="ad">データセット</param>
        /// <param name="DoMsg">Msgを表示するか</param>
        /// <param name="DesignDir">Excelフォーマット格納場所</param>
        public void PrintRece(DataRowEditor ad, Boolean DoMsg, String DesignDir)
        {
            // cPrint(data, pm) runs the second transaction. When pm is false it moves the data's
            // 'Z' rows to 'P' or 'V' and reloads the grid. When pm is true it puts 'Z' rows back
            // to blank, or to 'A' for reissue rows.
            Func<AlneNix.DataRowEditor, bool, bool> cPrint;
            String fileName = AppStartup.Network.ExcelPrintFileNameRece;
            String directry = AppStartup.Network.ExcelPrintDirectory;
            String fileNGenp = AppStartup.Network.ExcelPrintFileNameGenpJ;
            // Appends ".csv" when missing and ensures the directory ends with a backslash, so the
            // paths below concatenate correctly.
            if (!fileName.ToLower().EndsWith(".csv")) fileName += ".csv";
            if (!directry.EndsWith("\\")) directry += "\\";

            Encoding enc = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            // Control file written and then held open for reading while the CSVs are produced.
            String ctrlFname = directry + "TxPrintControl.csv";
            System.IO.FileStream filestream = null;
            //空の伝票行テーブルを作製　
            DataRowEditor cord = new DataRowEditor();            //通常分
            cord.tName = MainDh.Database.tName;
            cord.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");

            DataRowEditor cpuri = new DataRowEditor();      //再発行分
            cpuri.tName = MainDh.Database.tName;
            cpuri.GetSQL(MainDh.SelectActStr + MainDh.FromActStr + " where 1=2");

            System.Windows.Forms.DataGridViewColumn sortedClm = null;
            System.ComponentModel.ListSortDirection sortedClmDol = System.ComponentModel.ListSortDirection.Ascending;
            int ryrCounter = 0;
            bool useReopen = false;

            // Locks the heads of codes that have 'Z' rows, then reverts the normal rows to blank
            // and the reissue rows to 'A'. SetPSUMI only touches rows still at 'Z'.
            Action ctLock = () =>
            {
                SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.ReceTbl + " where PSUMI=" + SqlHelper.QuoteValue("Z") + ")", true, "", useReopen);
                SetPSUMI(cord, "");
                SetPSUMI(cpuri, "A");
            };
            cPrint = (ac, pm) =>
            {
                string cMsg = MessageTranslator.TransMsg(42501);
                if (pm) cMsg = MessageTranslator.TransMsg(42502);
                cMsg = cMsg + "\r\n" + MessageTranslator.TransMsg(42513) + "\r\n" + MessageTranslator.TransMsg(42514);
                while (true)
                {
                    try
                    {
                        // The transaction, lock and status update sit inside the retry loop, so
                        // each attempt starts a fresh transaction.
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
                        if (pm)
                            ctLock();
                        else
                        {
                            SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.ReceTbl + " where PSUMI=" + SqlHelper.QuoteValue("Z") + ")", true, "", useReopen);
                            SetPSUMI(ac, "P");
                        }
                    }
                    catch (Exception er)
                    {
                        // Only a failed lock is retried. Any other exception rolls back the
                        // transaction and returns false.
                        if (!AppGlobals.SuccessLock)
                        {
                            // A failed lock is retried. The user is asked on the first failure and
                            // again each time the count passes LockMaxRetryCount, and declining or
                            // cancelling the progress counter gives up. Example: with a maximum of
                            // 3, attempts 1 and 4 ask, and attempts 2 and 3 wait silently.
                            ryrCounter++;
                            if ((AppStartup.Counter.Visible && AppStartup.Counter.Canceled)
                                || ((ryrCounter == 1 || ryrCounter > AppGlobals.LockMaxRetryCount) && !UiMessages.MsgDlg(cMsg + "\r\n\r\n" + MessageTranslator.TransMsg(42503))))
                            {
                                AppStartup.Counter.Stop();
                                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), er);
                                Redisplay(0);
                                UiMessages.MsgS(AppGlobals.cDoPSumiSet);
                                return false;
                            }
                            if (ryrCounter > AppGlobals.LockMaxRetryCount)
                            {
                                // Once past the maximum, the count goes back to 1, so the progress
                                // counter restarts below and a new round of silent retries begins.
                                ryrCounter = 1;
                                AppStartup.Counter.Stop();
                            }
                            ((AlneNix.SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(32749));
                            // Drops the error entries that the failed attempt added, the last two
                            // or the only one, so retries do not pile up in the error list.
                            if (AppStartup.Err.ErrList.Count > 1)
                                AppStartup.Err.ErrList.RemoveRange(AppStartup.Err.ErrList.Count - 2, 2);
                            else
                                AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                            System.Threading.Thread.Sleep(AppGlobals.LockLocalWaitMSec);
                            if (ryrCounter == 1)
                                AppStartup.Counter.Start(MessageTranslator.TransMsg(42504), AppGlobals.LockMaxRetryCount, "", true);
                            else if (AppStartup.Counter.Visible)
                                AppStartup.Counter.Count();
                            // Later lock attempts pass useReopen as true.
                            useReopen = true;
                            continue;
                        }
                        AppStartup.Counter.Stop();
                        SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), er);
                        Redisplay(0);
                        UiMessages.MsgS(AppGlobals.cDoPSumiSet);
                        return false;
                    }
                    break;
                }
                AppStartup.Counter.Stop();
                // After marking the rows printed, the grid is rebound and reloaded, and the sort
                // captured before printing is applied again.
                if (!pm)
                {
                    MainDh.bSrc.DataSource = null;
                    MainDh.GetData();
                    if (sortedClm != null)
                        MainDh.Grid.Sort(sortedClm, sortedClmDol);
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
                return true;
            };

            // Splits the data by status: 'A' rows into cpuri and all others into cord.
            foreach (DataRow row in ad.Table.Select())
            {
                if (row.Field<string>("PSUMI") == "A")
                    cpuri.Table.ImportRow(row);
                else
                    cord.Table.ImportRow(row);
            }

            try
            {
                //ファイルができあがるまでロックする
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316), true);
                // Ticked rows drive the update only when some, but not all, rows are ticked.
                // Example: 3 of 10 ticked uses the 3 rows; 0 or 10 ticked uses the whole current
                // filter.
                bool UseCheckbox = false;
                int iCount = ActiveDh.Grid.SelectedList(0, true).Count;
                UseCheckbox = iCount > 0 && iCount < ActiveDh.Grid.Rows.Count;
                //選択状態分もWhere句を作り直す必要がある
                string clines = "";
                if (UseCheckbox)
                {
                    // Builds one OR of parenthesized order/line predicates, skipping any predicate
                    // already present, and wraps the result in parentheses.
                    ad.First();
                    string cTemp = "";
                    do
                    {
                        cTemp = UiMessages.Kakko(ad.MakeSOrderSStr(""));
                        if (!clines.Contains(cTemp))
                            clines = SqlHelper.BetweenOr(clines, cTemp);
                    } while (ad.Next());
                    clines = UiMessages.Kakko(clines);
                }
                if (UseCheckbox)
                {
                    // Locks the affected heads and marks the ticked rows 'Z', skipping rows
                    // already 'Z'.
                    SqlHelper.LockWithAllHead("where CODE in(select CODE from " + AppStartup.ReceTbl + " where " + clines +" and " + SqlHelper.NotEqOrNull("PSUMI", SqlHelper.QuoteValue("Z")) + ")", true, "", false);
                    SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + " where " + clines + " and " + SqlHelper.NotEqOrNull("PSUMI", SqlHelper.QuoteValue("Z")));
                }
                else
                {
                    String cerImp = "";
                    String cWith = "";
                    String csaiki = "";
                    // Rebuilds the grid's filter as an EXISTS over the receivable rows aliased rr,
                    // so the lock and the update hit the same rows the grid shows. With BtnAri the
                    // stock-covered WITH clause comes along: on Oracle it sits inside the EXISTS,
                    // and elsewhere it is the csaiki prefix.
                    if (BtnAri.Checked)
                    {
                        if (SqlHelper.DBType == AlneNix.TDBType.OracleType)
                        {
                            cerImp = " with base as (select rownum as rw,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK,HDATE \r\n"
                                + "from " + AlneNix.AppStartup.ReceTbl + " r," + AlneNix.AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN order by r.HDATE)\r\n"
                                + ",saiki as (Select b1.*,(Select Sum(KVOL-TJITU) as KSUM from base where rw<=b1.rw and CODE=b1.CODE) as KVOLSUM from base b1)";
                        }
                        else
                        {
                            csaiki = " with base as (select cast((row_number() over(order by r.CODE,r.HDATE)) as decimal(28,0)) as ROW,r.CODE,SORDER,SEDA,KVOL,TJITU,z.ZAIK \r\n"
                                + "from " + AppStartup.ReceTbl + " r," + AppStartup.ZaikTbl + " z where r.CODE=z.CODE and r.HOKAN=z.HOKAN)\r\n"
                                + ",saiki as (Select bs.*,(Select Sum(KVOL-TJITU) as KSUM from base where ROW<=bs.ROW and CODE=bs.CODE) as KVOLSUM from base bs)";
                        }
                        cWith = " exists (" + cerImp + "select sk.SORDER,sk.SEDA " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and sk.SORDER = rr.SORDER and sk.SEDA = rr.SEDA and " + SqlHelper.NotEqOrNull("rr.PSUMI", SqlHelper.QuoteValue("Z")) + ")";
                    }
                    else
                    {
                        cWith = " exists (select r.SORDER,r.SEDA " + ActiveDh.FromActStr + ActiveDh.WhereActStr + " and r.SORDER = rr.SORDER and r.SEDA = rr.SEDA and " + SqlHelper.NotEqOrNull("r.PSUMI", SqlHelper.QuoteValue("Z")) + ")";
                    }
                    // Locks the heads of the matched codes, then marks every matched non-'Z' row
                    // 'Z'. ReSetUpdateBetu adapts the aliased update statement.
                    SqlHelper.LockWithAllHead("where CODE in(select rr.CODE from " + AppStartup.ReceTbl + " rr where " + cWith + ")", true, csaiki, false);
                    SqlHelper.ExeSQL(csaiki + SqlHelper.SQL.Query.ReSetUpdateBetu(" update " + AppStartup.ReceTbl + " rr set PSUMI=" + SqlHelper.QuoteValue("Z") + SqlHelper.SetInputDate(false) + " where " + cWith));
                }
                // The control CSV is written and then opened with read sharing. An IOException
                // here or during the CSV writes lands in the IOException handler, which rolls back
                // and reports the lock.
                UiMessages.WritePrintCtrlCSV(ctrlFname, 0, enc, 0, false, false);
                filestream = new System.IO.FileStream(ctrlFname, System.IO.FileMode.Open
                    , System.IO.FileAccess.Read, System.IO.FileShare.Read);

                // Records the grid's sort column and direction, so cPrint can re-sort after
                // reloading.
                if (MainDh.Grid.SortedColumn != null)
                {
                    sortedClm = MainDh.Grid.SortedColumn;
                    switch (MainDh.Grid.SortOrder)
                    {
                        case System.Windows.Forms.SortOrder.Ascending:
                            sortedClmDol = System.ComponentModel.ListSortDirection.Ascending;
                            break;
                        case System.Windows.Forms.SortOrder.Descending:
                            sortedClmDol = System.ComponentModel.ListSortDirection.Descending;
                            break;
                    }
                }
                //Excelへのデータ出力の為CSV生成
                ad.WriteCSV(directry + fileName, null, false, true, enc, false, false, false, MainDh.UserSQLList, false, false, true);
                // Second CSV with each row expanded by cKomoku, one line per capacity-sized piece.
                cKomoku(ad).WriteCSV(directry + fileNGenp, null, false, true, enc, false, false, false, MainDh.UserSQLList, false, false, true);

                // Commits the 'Z' marks together with the files. Any exception before this point
                // rolls the marks back and returns.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));
            }
            catch (System.IO.IOException)//もしもCSVファイルがロックされていたら
            {
                ((AlneNix.SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(42316));
                UiMessages.MsgS(directry + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780));
                Redisplay(0);
                if (filestream != null) filestream.Close();
                return;
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), er);
                Redisplay(0);
                if (filestream != null) filestream.Close();
                return;
            }

            //印刷処理
            try
            {
                // In automatic Excel modes the workbook opens first, and modes 2 and 3 pass true
                // to OpenExcel. If the user confirms, or DoMsg is false, the rows become printed.
                // Otherwise, and in manual mode, cPrint(ad, true) reverts the 'Z' marks.
                if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 1, 2, 3))
                {
                    ClickInvoker.OpenExcel(DesignDir + SystemSettings.ExcelDesignNameRece, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, 2, 3));
                    string cs = "";
                    if (FromHais) cs = "\r\n" + MessageTranslator.TransMsg(38469);

                    if (!DoMsg || UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857) + cs))
                    {
                        if (cPrint(ad, false) && DoMsg)//エクセル印刷
                            UiMessages.MsgEnd(AppGlobals.EndMsg);
                    }
                    else cPrint(ad, true);
                }
                else
                    if (cPrint(ad, true) && DoMsg) //エクセルを手動で印刷する場合
                    UiMessages.MsgS(MessageTranslator.TransMsg(30856));
            }
            catch (Exception er)
            {
                //エラー処理
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), er);                                 // ロールバック　　
                // A failure during printing rolls back the second transaction and shows the PSUMI
                // notice.
                UiMessages.MsgS(AppGlobals.cDoPSumiSet);
            }
            finally
            {
                // Reloads the grid and releases the control file on every exit from printing.
                Redisplay(0);
                if (filestream != null) filestream.Close();
            }
        }
        /// <summary>
        /// 合わせ品を一つにまとめる
        /// </summary>
        /// <param name="dt">納品データセット</param>
        private DataRowEditor cKomoku(DataRowEditor dt)
        {
            // Without PCAPA and KVOL columns there is nothing to split, and null is returned.
            if(!dt.Table.Columns.Contains("PCAPA") || !dt.Table.Columns.Contains("KVOL")) 
                return null;

            // Copies every column name and type, then adds INNER_VOL, SEQ_NUM and DIVIDE_COUNT for
            // the split rows.
            DataRowEditor cret = new DataRowEditor();
            //スキーマ作成
            foreach(System.Data.DataColumn item in dt.Table.Columns)
            {
                DataColumn buff = new DataColumn();
                buff.ColumnName = item.ColumnName;
                buff.DataType   = item.DataType;
                cret.Table.Columns.Add(buff);
            }
            System.Data.DataColumn cVol  = new DataColumn();
            cVol.ColumnName = "INNER_VOL";
            cVol.DataType   = typeof(decimal);
            cret.Table.Columns.Add(cVol);

            DataColumn cSeq = new DataColumn();
            cSeq.ColumnName = "SEQ_NUM";
            cSeq.DataType   = typeof(Int32);
            cret.Table.Columns.Add(cSeq);

            DataColumn cDiv = new DataColumn();
            cDiv.ColumnName = "DIVIDE_COUNT";
            cDiv.DataType   = typeof(Int32);
            cret.Table.Columns.Add(cDiv);

            for(int i = 0; i < dt.Table.Rows.Count; i++)
            {
                // Rows with zero capacity are skipped, because the split divides by PCAPA.
                if (UiMessages.ConvD(dt.Table.Rows[i]["PCAPA"]) == Decimal.Zero)  continue;
                //合わせ品の場合展開するが、
                //商品名が切り出されていない場合は、合わせ品として成立しないため展開しない。
                if (TextExtensions.isNull(dt.Table.Rows[i]["DESNAMEGENP"].ToString())) continue;
                // The base copy carries the whole remaining quantity KVOLZAN. DIVIDE_COUNT is the
                // number of pieces, KVOLZAN divided by PCAPA rounded up; for example 25 / 10 gives
                // 3.
                DataRow buf = cret.Table.NewRow();
                buf.ItemArray       = dt.Table.Rows[i].ItemArray;
                buf["INNER_VOL"]    =buf["KVOLZAN"];
                buf["DIVIDE_COUNT"] =(int)Math.Ceiling(UiMessages.ConvD(buf["KVOLZAN"])/UiMessages.ConvD(buf["PCAPA"])); 
                // A quantity that fits in one capacity becomes a single row with SEQ_NUM 1.
                if(UiMessages.ConvD(buf["INNER_VOL"]) <= UiMessages.ConvD(buf["PCAPA"]))
                {
                    buf["SEQ_NUM"] = 1;
                    cret.Table.Rows.Add(buf);
                }
                else{
                    // Emits full-capacity rows and subtracts PCAPA from the remainder each pass,
                    // then adds the remainder as the last row. Example: 25 with capacity 10 gives
                    // 10 (seq 1), 10 (seq 2) and 5 (seq 3). Exactly 20 gives 10 and 10, because
                    // the loop stops when the remainder equals PCAPA.
                    Int32 cCounter = 1;
                    do
                    {
                        DataRow item = cret.Table.NewRow();
                        item.ItemArray = buf.ItemArray;
                        item["INNER_VOL"] = UiMessages.ConvD(item["PCAPA"]);
                        item["SEQ_NUM"] = cCounter++;
                        cret.Table.Rows.Add(item);
                        buf["INNER_VOL"]    = UiMessages.ConvD(buf["INNER_VOL"]) - UiMessages.ConvD(buf["PCAPA"]);
                    }while(UiMessages.ConvD(buf["INNER_VOL"]) > UiMessages.ConvD(buf["PCAPA"]));
                    buf["SEQ_NUM"] = cCounter;
                    cret.Table.Rows.Add(buf);
                }
            }
            cret.tName = dt.tName;
            return cret;
        }
        /// <summary>
        /// 更新メニューをクリック。引当バーから呼出
        /// </summary>
        private void MenuKoushin_Click(Object sender, System.EventArgs agg)
        {
            #region *説明
            //* 引当(PSUMI)を納品書プリント待ち(P)に戻します。
            #endregion
            try
            {
                // With no rows loaded, a message is shown and nothing changes.
                if (MainData.RecordCount_Old <= 0) { UiMessages.MsgS(MessageTranslator.TransMsg(698)); return; }
                // A null result means the user cancelled the confirmation. An empty list means no
                // rows are ticked, and every loaded row is updated.
                List<int> recArray = ClickInvoker.MsgDlgDh(MainDh, MessageTranslator.TransMsg(32750), true, false);
                if (recArray == null) return;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32750), true);
                // Locks by the codes of the filtered grid data before the updates run.
                SqlHelper.LockWithCodesFromDt(ClickInvoker.DbFilter(MainDh, "", true));

                MainData.First();
                do
                {
                    // Walks the loaded rows and sets each targeted row to 'P' by its order/line
                    // key, whatever its current status.
                    if (recArray == null || recArray.Count == 0 || recArray.Contains(MainData.CurrentIndex))  //伝票明細の出荷明細の１行づつ
                    {
                        string cwher = "where " + MainData.MakeSOrderSStr("");
                        SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI='P' " + SqlHelper.SetInputDate(false) + cwher);
                    }
                } while (MainData.Next());

                // The reload happens inside the transaction, before the commit.
                MainDh.GetData();

                SqlHelper.EndTrans(MessageTranslator.TransMsg(32750));
                UiMessages.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32750), er);  
            }
        }

        /// <summary>
        /// 選択行を再発行待ち(A)にする
        /// </summary>
        private void MenuSaihakkou_Click(Object sender, System.EventArgs e)
        {
            // Sets the ticked rows, or every loaded row when none is ticked, to 'A' so they print
            // again on the next run.
            if (MainData.RecordCount_Old <= 0) { UiMessages.MsgS(MessageTranslator.TransMsg(698)); return; }
            try
            {
                List<int> P = ClickInvoker.MsgDlgDh(MainDh, MessageTranslator.TransMsg(30859), true, false);
                if (P == null) return;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858), true);
                SqlHelper.LockWithCodesFromDt(ClickInvoker.DbFilter(MainDh, "", true));
                MainData.First();
                do
                {
                    if (P == null || P.Count == 0 || P.Contains(MainData.CurrentIndex))  //伝票明細の出荷明細の１行づつ
                    {
                        string cwher = "where " + MainData.MakeSOrderSStr("");
                        SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue("A") + " " + SqlHelper.SetInputDate(false) + cwher);
                    }
                } while (MainData.Next());
                SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), er);
                return;
            }
            // Leaves the printed view, then reruns the search with this sender and calls the
            // cancel handler to finish the operation.
            BtnMiChakushu.Checked = false;
            BtnBunnou.Checked = false;
            BtnPrinted.Checked = false;
            this.EachBtnAllSearches_Click(sender, e);

            DModeSentakuBtn_Click(sender, e);   // キャンセルボタンを疑似クリックし、終了操作をします


            UiMessages.MsgEnd(AppGlobals.EndMsg);
        }

        /// <summary>
        /// 受注額の計算
        /// </summary>
        public override void On_CalcFields(OrderEntry.OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            // Fills the computed JYUCHUGAKU cell for grid rows StartRow up to LastRow-1, mapping
            // each grid row to its data row.
            base.On_CalcFields(g, StartRow, LastRow, Db);
            for (int i = StartRow; i < LastRow; i++)
            {
                int RI = g.GetDtRowIndex(i);
                if (g.GridExist("JYUCHUGAKU") && !(Db.Table.Rows[RI]["PRICE"] is System.DBNull))
                {
                    DataRowState State = Db.Table.Rows[RI].RowState;

                    // Amount is RECEVOL × PRICE, rounded by CF45_Cust using PeriodGaku and the
                    // row's customer. Example: 3 × 120 gives 360 before rounding. Rows with a null
                    // PRICE are skipped.
                    g.SetGrid("JYUCHUGAKU", i, UiMessages.CF45_Cust(UiMessages.ConvD(Db.GetDcm("RECEVOL", RI)) * UiMessages.ConvD(Db.GetDcm("PRICE", RI)), SystemSettings.PeriodGaku, UiMessages.ConvS(Db.GetStr("CUST", RI))));

                    // If setting the amount turned an unchanged row into a modified one, the
                    // change is accepted, so the computed value alone does not leave the row
                    // pending save.
                    if (TextExtensions.In(State, DataRowState.Unchanged) && TextExtensions.In(Db.Table.Rows[RI].RowState, DataRowState.Modified))
                        Db.Table.Rows[RI].AcceptChanges();
                }
            }
        }

        /// <summary>
        /// メニュー 印刷中(Z)状態のクリア
        /// </summary>
        private void MenuKoguchiClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // After confirmation, every 'Z' row in the receivable table goes back to blank,
                // not only the rows on screen.
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41462) + "\r\n" + MessageTranslator.TransMsg(41499) + "\r\n" + MessageTranslator.TransMsg(41464))) return;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42317), true);
                // Locks the heads of all codes that have 'Z' rows before the update.
                SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.ReceTbl + " Where PSUMI=" + SqlHelper.QuoteValue("Z") + ")", true);
                SqlHelper.ExeSQL("update " + AlneNix.AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue("") + SqlHelper.SetInputDate(false) + " where PSUMI=" + SqlHelper.QuoteValue("Z"));
                SqlHelper.EndTrans(MessageTranslator.TransMsg(42317));
            }
            catch (System.Exception er)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42317), er);
            }
            // Reloads and shows the end message even after a rolled-back failure.
            ActiveDh.GetData();
            UiMessages.MsgEnd(AppGlobals.EndMsg);
        }

        /// <summary>
        /// 印刷中(Z)の行の印刷状態を設定
        /// </summary>
        /// <param name="ad">対象データ</param>
        /// <param name="dhs">設定する状態</param>
        private void SetPSUMI(AlneNix.DataRowEditor ad, string dhs)
        {
            // Updates only rows still at 'Z', one row at a time by order/line key. Null or empty
            // data does nothing.
            if (TextExtensions.isNotNull(ad) && ad.RecordCount > 0)
            {
                ad.First();
                string cwher;
                if (dhs == "P")
                {
                    do
                    {
                        cwher = " where " + ad.MakeSOrderSStr("");
                        // When targeting 'P', a row with a provisional quantity whose KariVol plus
                        // ActualQuantity is below CaseVolume becomes 'V' instead. Example: 3 + 2 <
                        // 10 gives 'V', while 0 provisional gives 'P'.
                        if (ad.KariVol != decimal.Zero && ad.KariVol + ad.ActualQuantity < ad.CaseVolume)
                            SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue("V") + SqlHelper.SetInputDate(false) + cwher + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                        else
                            SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue(dhs) + SqlHelper.SetInputDate(false) + cwher + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                    } while (ad.Next());
                }
                else
                {
                    do
                    {
                        cwher = " where " + ad.MakeSOrderSStr("");
                        // Any other status is written as given, for example blank or 'A' when
                        // ctLock reverts a print.
                        SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set PSUMI=" + SqlHelper.QuoteValue(dhs) + SqlHelper.SetInputDate(false) + cwher + " and PSUMI=" + SqlHelper.QuoteValue("Z"));
                    } while (ad.Next());
                }
            }
        }
        #region 画面デザイン(自動生成コード)

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code. It builds the filter toolbars and the provisional-quantity panel and
        /// wires the click handlers. The print-status buttons start hidden, and Bunnou, MiChakushu
        /// and reissue start disabled until MentBtnsChecked enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderEntry.ReceivableSlipForm));
            this.MenuKoushin = new OrderEntry.MacroMenuItem(this.components);
            this.SblPrintSelect = new OrderEntry.SingleButtonToolBar();
            this.BtnPrinted = new OrderEntry.MacroButton(this.components);
            this.BtnBunnou = new OrderEntry.MacroButton(this.components);
            this.BtnMiChakushu = new OrderEntry.MacroButton(this.components);
            this.BtnSaihakkou = new OrderEntry.MacroButton(this.components);
            this.BtnAri = new OrderEntry.MacroButton(this.components);
            this.SblSelectShukkaDate = new OrderEntry.StatefulToolStrip();
            this.EditShukkaDate = new OrderEntry.TToolStripTextBox();
            this.DblPanelKarisuu = new OrderEntry.TransactionPanel();
            this.PanelKarisuuDate = new System.Windows.Forms.Panel();
            this.LabelSakuseiDate = new System.Windows.Forms.Label();
            this.EditSakuseiDate = new OrderEntry.TTextBox();
            this.ButtonSakuseiDate = new OrderEntry.MacroButton2();
            this.label1 = new System.Windows.Forms.Label();
            this.tStrpKarisuu = new OrderEntry.StatefulToolStrip();
            this.BitBtnKari = new OrderEntry.MacroButton(this.components);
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
            this.SblPrintSelect.SuspendLayout();
            this.SblSelectShukkaDate.SuspendLayout();
            this.DblPanelKarisuu.SuspendLayout();
            this.PanelKarisuuDate.SuspendLayout();
            this.tStrpKarisuu.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(876, 55);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.tStrpKarisuu);
            this.PnlHeader.Controls.Add(this.SblPrintSelect);
            this.PnlHeader.Controls.Add(this.SblSelectShukkaDate);
            this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.SblSelectShukkaDate, 0);
            this.PnlHeader.Controls.SetChildIndex(this.SblPrintSelect, 0);
            this.PnlHeader.Controls.SetChildIndex(this.tStrpKarisuu, 0);
            // 
            // TabMain
            // 
            this.TabMain.Margin = new System.Windows.Forms.Padding(4);
            this.TabMain.Padding = new System.Windows.Forms.Padding(4);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseMain.Size = new System.Drawing.Size(148, 96);
            // 
            // TabSub
            // 
            this.TabSub.Margin = new System.Windows.Forms.Padding(4);
            this.TabSub.Padding = new System.Windows.Forms.Padding(4);
            // 
            // PnlBaseSub
            // 
            this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
            this.PnlBaseSub.Margin = new System.Windows.Forms.Padding(2);
            this.PnlBaseSub.Size = new System.Drawing.Size(148, 96);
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
            this.EditKoumoku00.Margin = new System.Windows.Forms.Padding(4);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // MenuKoushin
            // 
            this.MenuKoushin.Name = "MenuKoushin";
            this.MenuKoushin.Size = new System.Drawing.Size(152, 22);
            this.MenuKoushin.Text = AlneNix.MessageTranslator.TransMsg(30762);
            this.MenuKoushin.Click += new System.EventHandler(this.MenuKoushin_Click);
            // 
            // SblPrintSelect
            // 
            this.SblPrintSelect._AllUpOnClosing = false;
            this.SblPrintSelect._Hint = "";
            this.SblPrintSelect.ClickThrough = false;
            this.SblPrintSelect.Dock = System.Windows.Forms.DockStyle.None;
            this.SblPrintSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnPrinted,
            this.BtnBunnou,
            this.BtnMiChakushu,
            this.BtnSaihakkou});
            this.SblPrintSelect.Location = new System.Drawing.Point(352, 7);
            this.SblPrintSelect.Name = "BarSelect";
            this.SblPrintSelect.Size = new System.Drawing.Size(242, 25);
            this.SblPrintSelect.TabIndex = 38;
            this.SblPrintSelect.Text = "tBar1";
            //
            // BtnPrinted
            //
            this.BtnPrinted._WriteSelectedRows = true;
            this.BtnPrinted.AccessibleName = "pm";
            this.BtnPrinted.CheckOnClick = true;
            this.BtnPrinted.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPrinted.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPrinted.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPrinted.Name = "BtnPrinted";
            this.BtnPrinted.Size = new System.Drawing.Size(47, 22);
            this.BtnPrinted.Text = AlneNix.MessageTranslator.TransMsg(30866);
            this.BtnPrinted.ToolTipText = AlneNix.MessageTranslator.TransMsg(30867);
            this.BtnPrinted.Visible = false;
            this.BtnPrinted.Click += new System.EventHandler(this.EachBtnAllSearches_Click);
            // 
            // BtnBunnou
            // 
            this.BtnBunnou._WriteSelectedRows = true;
            this.BtnBunnou.AccessibleName = "bm";
            this.BtnBunnou.CheckOnClick = true;
            this.BtnBunnou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnBunnou.Enabled = false;
            this.BtnBunnou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnBunnou.Image = ((System.Drawing.Image)(resources.GetObject("BtnBunnou.Image")));
            this.BtnBunnou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBunnou.Name = "BtnBunnou";
            this.BtnBunnou.Size = new System.Drawing.Size(35, 22);
            this.BtnBunnou.Text = AlneNix.MessageTranslator.TransMsg(30868);
            this.BtnBunnou.ToolTipText = AlneNix.MessageTranslator.TransMsg(30869);
            this.BtnBunnou.Visible = false;
            this.BtnBunnou.Click += new System.EventHandler(this.EachBtnAllSearches_Click);
            // 
            // BtnMiChakushu
            // 
            this.BtnMiChakushu._WriteSelectedRows = true;
            this.BtnMiChakushu.AccessibleName = "bm";
            this.BtnMiChakushu.CheckOnClick = true;
            this.BtnMiChakushu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMiChakushu.Enabled = false;
            this.BtnMiChakushu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMiChakushu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMiChakushu.Name = "BtnMiChakushu";
            this.BtnMiChakushu.Size = new System.Drawing.Size(47, 22);
            this.BtnMiChakushu.Text = AlneNix.MessageTranslator.TransMsg(32751);
            this.BtnMiChakushu.ToolTipText = AlneNix.MessageTranslator.TransMsg(32752);
            this.BtnMiChakushu.Visible = false;
            this.BtnMiChakushu.Click += new System.EventHandler(this.EachBtnAllSearches_Click);
            // 
            // BtnSaihakkou
            // 
            this.BtnSaihakkou._WriteSelectedRows = true;
            this.BtnSaihakkou.AccessibleName = "bm";
            this.BtnSaihakkou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSaihakkou.Enabled = false;
            this.BtnSaihakkou.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnSaihakkou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSaihakkou.Name = "BtnSaihakkou";
            this.BtnSaihakkou.Size = new System.Drawing.Size(47, 22);
            this.BtnSaihakkou.Text = AlneNix.MessageTranslator.TransMsg(3240);
            this.BtnSaihakkou.ToolTipText = AlneNix.MessageTranslator.TransMsg(30872);
            this.BtnSaihakkou.Visible = false;
            this.BtnSaihakkou.Click += new System.EventHandler(this.MenuSaihakkou_Click);
            // 
            // SblSelectShukkaDate
            // 
            this.SblSelectShukkaDate._AllUpOnClosing = false;
            this.SblSelectShukkaDate.ClickThrough = false;
            this.SblSelectShukkaDate.Dock = System.Windows.Forms.DockStyle.None;
            this.SblSelectShukkaDate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnAri,
            this.EditShukkaDate});
            this.SblSelectShukkaDate.Location = new System.Drawing.Point(745, 2);
            this.SblSelectShukkaDate.Name = "tBar1";
            this.SblSelectShukkaDate.Size = new System.Drawing.Size(134, 25);
            this.SblSelectShukkaDate.TabIndex = 23;
            this.SblSelectShukkaDate.Text = "tBar1";
            // 
            // BtnAri
            // 
            this.BtnAri._WriteSelectedRows = true;
            this.BtnAri.CheckOnClick = true;
            this.BtnAri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAri.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAri.Image = ((System.Drawing.Image)(resources.GetObject("BtnAri.Image")));
            this.BtnAri.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAri.Name = "BtnAri";
            this.BtnAri.Size = new System.Drawing.Size(55, 22);
            this.BtnAri.Text = AlneNix.MessageTranslator.TransMsg(32753);
            this.BtnAri.ToolTipText = AlneNix.MessageTranslator.TransMsg(32754);
            this.BtnAri.Click += new System.EventHandler(this.EachBtnAllSearches_Click);
            // 
            // EditShukkaDate
            // 
            this.EditShukkaDate.Name = "EditShukkaDate";
            this.EditShukkaDate.Size = new System.Drawing.Size(65, 25);
            // 
            // DblPanelKarisuu
            // 
            this.DblPanelKarisuu._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.DblPanelKarisuu._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.DblPanelKarisuu._CanClose = true;
            this.DblPanelKarisuu._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelKarisuu._HeaderText = AlneNix.MessageTranslator.TransMsg(45492);
            this.DblPanelKarisuu.BackColor = System.Drawing.SystemColors.ControlLight;
            this.DblPanelKarisuu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelKarisuu.Controls.Add(this.PanelKarisuuDate);
            this.DblPanelKarisuu.Location = new System.Drawing.Point(430, 129);
            this.DblPanelKarisuu.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelKarisuu.Name = "DblPanelKarisuu";
            this.DblPanelKarisuu.OriginalHeight = 0;
            this.DblPanelKarisuu.OriginalWidth = 0;
            this.DblPanelKarisuu.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.DblPanelKarisuu.Size = new System.Drawing.Size(291, 127);
            this.DblPanelKarisuu.TabIndex = 43;
            this.DblPanelKarisuu.TabStop = true;
            this.DblPanelKarisuu.Visible = false;
            // 
            // PanelKarisuuDate
            // 
            this.PanelKarisuuDate.BackColor = System.Drawing.SystemColors.Control;
            this.PanelKarisuuDate.Controls.Add(this.LabelSakuseiDate);
            this.PanelKarisuuDate.Controls.Add(this.EditSakuseiDate);
            this.PanelKarisuuDate.Controls.Add(this.ButtonSakuseiDate);
            this.PanelKarisuuDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelKarisuuDate.Location = new System.Drawing.Point(2, 4);
            this.PanelKarisuuDate.Name = "PanelKarisuuDate";
            this.PanelKarisuuDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.PanelKarisuuDate.Size = new System.Drawing.Size(285, 119);
            this.PanelKarisuuDate.TabIndex = 1;
            // 
            // LabelSakuseiDate
            // 
            this.LabelSakuseiDate.AutoSize = true;
            this.LabelSakuseiDate.Location = new System.Drawing.Point(13, 14);
            this.LabelSakuseiDate.Name = "LabelSakuseiDate";
            this.LabelSakuseiDate.Size = new System.Drawing.Size(262, 12);
            this.LabelSakuseiDate.TabIndex = 2;
            this.LabelSakuseiDate.Text = AlneNix.MessageTranslator.TransMsg(45493);
            // 
            // EditSakuseiDate
            // 
            this.EditSakuseiDate.Location = new System.Drawing.Point(38, 61);
            this.EditSakuseiDate.Name = "EditSakuseiDate";
            this.EditSakuseiDate.Size = new System.Drawing.Size(100, 19);
            this.EditSakuseiDate.TabIndex = 1;
            // 
            // ButtonSakuseiDate
            // 
            this.ButtonSakuseiDate.Location = new System.Drawing.Point(161, 59);
            this.ButtonSakuseiDate.Name = "ButtonSakuseiDate";
            this.ButtonSakuseiDate.Size = new System.Drawing.Size(75, 23);
            this.ButtonSakuseiDate.TabIndex = 0;
            this.ButtonSakuseiDate.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.ButtonSakuseiDate.UseVisualStyleBackColor = true;
            this.ButtonSakuseiDate.Click += new System.EventHandler(this.SblSelBtnActiv_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(261, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = AlneNix.MessageTranslator.TransMsg(45493);
            // 
            // tStrpKarisuu
            // 
            this.tStrpKarisuu._AllUpOnClosing = true;
            this.tStrpKarisuu.AllowItemReorder = true;
            this.tStrpKarisuu.ClickThrough = false;
            this.tStrpKarisuu.Dock = System.Windows.Forms.DockStyle.None;
            this.tStrpKarisuu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BitBtnKari});
            this.tStrpKarisuu.Location = new System.Drawing.Point(890, 7);
            this.tStrpKarisuu.Name = "tStrpKarisuu";
            this.tStrpKarisuu.Size = new System.Drawing.Size(47, 25);
            this.tStrpKarisuu.TabIndex = 10000;
            //
            // BitBtnKari
            //
            this.BitBtnKari._WriteSelectedRows = true;
            this.BitBtnKari.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BitBtnKari.ForeColor = System.Drawing.Color.Maroon;
            this.BitBtnKari.Image = ((System.Drawing.Image)(resources.GetObject("BitBtnKari.Image")));
            this.BitBtnKari.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BitBtnKari.Name = "BitBtnKari";
            this.BitBtnKari.Size = new System.Drawing.Size(35, 22);
            this.BitBtnKari.Text = AlneNix.MessageTranslator.TransMsg(3787);
            this.BitBtnKari.ToolTipText = AlneNix.MessageTranslator.TransMsg(6787);
            this.BitBtnKari.Click += new System.EventHandler(this.BitBtnKariClick);
            // 
            // ReceivableSlipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1415, 770);
            this.Controls.Add(this.DblPanelKarisuu);
            this.Name = "JPrin";
            this.Text = "JPrin";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DblPanelKarisuu, 0);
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
            this.SblPrintSelect.ResumeLayout(false);
            this.SblPrintSelect.PerformLayout();
            this.SblSelectShukkaDate.ResumeLayout(false);
            this.SblSelectShukkaDate.PerformLayout();
            this.DblPanelKarisuu.ResumeLayout(false);
            this.DblPanelKarisuu.PerformLayout();
            this.PanelKarisuuDate.ResumeLayout(false);
            this.PanelKarisuuDate.PerformLayout();
            this.tStrpKarisuu.ResumeLayout(false);
            this.tStrpKarisuu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
