/*
 * Runs a stock-take cycle over two grids, MainDh for stock rows and SubDh for lot rows, tracked by
 * SystemSettings.TanaStartDate and TanaStartEndFlg (1 after start, 9 during end processing, 0
 * after stop, commit or an immediate end). The start, stop and end handlers open a transaction,
 * check with Tana_JizenCheck and act through Tanaoroshi with a matching mode number. Tanaoroshi
 * saves the prior date and flag in FrmLib temporaries so that mode 5 can restore them. When ending
 * leaves the transaction open, ShowTransTana points the transaction panel's buttons at commit
 * (mode 4) and rollback (mode 5). Print, CSV export and import handlers rebuild the screen's query
 * or load files, and the filter buttons feed MakeFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Stock-take screen built on DataEntryForm. Most cycle steps call into FrmLib, which the
    /// constructor also stores in the base Lib field so that base code and this form share one
    /// processor instance.
    /// </summary>
    public class StockTakeForm : DataEntryForm
    {
        /// <summary>
        /// Type handle for this form, in the same pattern as SikaForm.FormType, which BtnSika_Click
        /// passes to ClickInvoker.FormShow to open that form by type.
        /// </summary>
        public static System.Type FormType = typeof(StockTakeForm);
        #region メンバ
        public static StockTakeForm Frm;                                    //自フォーム
        /// <summary>
        /// Shared processor. Besides doing the start, end and file work, it holds
        /// ssTempTanaStartDate, ssTempTanaEndDate and ssTempTanaStartEndFlg. These carry values
        /// between Tanaoroshi modes, and from the end dialog into mode 3 and mode 4.
        /// </summary>
        public StockTakingProcessor FrmLib;                                 //自フォームライブラリ
        /// <summary>
        /// Set by reference inside MasterChecker.MentTana during EachCheckUpdateRecord. When it is
        /// true after an existing record is committed, EachCheckAfterCommit clears it and re-runs
        /// the active query once.
        /// </summary>
        bool URequery = false;
        /// <summary>
        /// Guards ShowTransTana so the transaction panel's Do and Cancel handlers are swapped only
        /// on the first call. Without it, each later end would attach DBComitTana and
        /// DBRoleBackTana again, and one click would commit or roll back several times.
        /// </summary>
        public bool FirstFlg = true;
        /// <summary>
        /// Cleared before each import in BtnReadTana_Click and checked after the import ends; the
        /// completion message appears only if it is true by then. Being public and static, it can
        /// be set from outside this form during the read.
        /// </summary>
        public static bool ShowEndMsgForRead = false;

        /// <summary>
        /// Container for designer-created components; Dispose releases it only when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Menu and toolbar items built in InitializeComponent. Each Lot-suffixed read or write
        /// control mirrors its main counterpart at the same location, and SetActiveDh shows
        /// whichever set matches the selected tab.
        /// </summary>
        private System.Windows.Forms.ToolStrip BarTana;
        private MacroDropDownButton DDBtnTana;
        private MacroMenuItem BtnTanaStart;
        private MacroMenuItem BtnPrnTana;
        private MacroMenuItem BtnPrnTanaLot;
        private MacroMenuItem BtnTanaStop;
        private MacroMenuItem BtnTanaEnd;
        private MacroButton BtnSa;
        private MacroButton BtnSika;
        private MacroButton BtnReadTana;
        private MacroButton BtnReadTanaLot;
        private TToolStripTextBox EditFileNameTana;
        private TToolStripTextBox EditFileNameTanaLot;
        private MacroButton BtnFolderTana;
        private MacroButton BtnFolderTanaLot;
        private SingleButtonToolBar BarWriteTana;
        private SingleButtonToolBar BarWriteTanaLot;
        private MacroButton BtnWriteTana;
        private MacroButton BtnWriteTanaLot;
        private TToolStripTextBox EditFileNameTanaKaki;
        private TToolStripTextBox EditFileNameTanaKakiLot;
        private MacroButton BtnFolderTanaKaki;
        private MacroButton BtnFolderTanaKakiLot;
        private SingleButtonToolBar BarReadTana;
        private SingleButtonToolBar BarReadTanaLot;
        private MacroButton BtnOther;
        private MacroButton BtnRireki;
        private MacroButton BtnSeiban;
        public MacroButton BtnLot;
        public MacroButton BtnZero;
        private MacroButton TBtnKigen;
        private MacroButton TBtnCheck;
        /// <summary>
        /// Date-limit panel for the lot tab. Its BtnDo toggles because Each_Load sets CheckOnClick.
        /// MakeFilter adds an FDATE condition only while the panel is visible, tBxKigen has text
        /// and BtnDo is checked; RdoKigen picks the comparison direction.
        /// </summary>
        public TransactionPanel dPnlKigen;
        private TTextBox tBxKigen;
        private System.Windows.Forms.StatusStrip statusStrip3;
        private RadioButtonGroup RdoKigen;
        private System.Windows.Forms.Label label6;
        #endregion
        #region コンストラクタ・ロード
        /// <summary>
        /// Sets the base layout flags on FrmCnt before InitializeComponent builds the controls,
        /// then creates the processor, so FrmLib and the inherited Lib end up referring to the same
        /// object.
        /// </summary>
        public StockTakeForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseNaviPanel = false;
            InitializeComponent();
            FrmLib = new StockTakingProcessor();
            this.Lib = FrmLib;
        }

        /// <summary>
        /// Wires the stock-take menu and loads environment settings. Resets the start, stop and end
        /// items through BtnTanaEnabledSet, makes both grids read-only, then reopens only ZAIKTANA
        /// and ZSTATUS where the cycle state allows. Applies read and write permissions to the file
        /// bars, and hides the lot-only controls until SetActiveDh shows them.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            /*棚卸ボタン処理*/
            TanaBtnSet();

            /*環境設定取得処理*/
            UiMessages.GetXContFirst();

            /*ボタン制御*/
            BtnTanaEnabledSet(false);

            LabelTrans0.Text = AlneNix.MessageTranslator.TransMsg(29403);               //トランザクション画面の先頭の説明テキストを変える

            // Both grids start fully read-only; the block below may reopen ZAIKTANA, and ZSTATUS
            // on the lot grid, but no other column.
            MainDh.SetReadOnlyAndColor(true);
            SubDh.SetReadOnlyAndColor(true);

            // Editing is reopened only when the form is writable and at least one grid is not
            // read-only. With no start date and CanInputZaikTana off, mode 0 keeps the main
            // ZAIKTANA column locked. Otherwise mode 1 opens it, and ZSTATUS is unlocked on the
            // lot grid. Example: with TanaStartDate already set, the code always takes the mode 1
            // branch, whatever CanInputZaikTana says.
            if (!ThisReadOnly)
            {
                if (!MainDh.ReadOnlyGrid || !SubDh.ReadOnlyGrid)
                {
                    if (TextExtensions.isNull(SystemSettings.TanaStartDate) && !SystemSettings.CanInputZaikTana)
                    {
                        ZaikTanaROSet(0);
                    }
                    else
                    {
                        ZaikTanaROSet(1);
                        SubDh.SetReadOnlyAndColor("ZSTATUS", false);
                    }
                }
            }

            BtnSika.Visible = false;

            //読込・書込用ボタン
            BarReadTana.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            // The visible button of each read or write bar shows a blue text caption. Main and lot
            // bars get the same captions, since only one bar of each pair is visible at a time.
            BarReadTana.BtnV.Text = AlneNix.MessageTranslator.TransMsg(44713);
            BarReadTana.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
            BarReadTanaLot.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BarReadTanaLot.BtnV.Text = AlneNix.MessageTranslator.TransMsg(44713);
            BarReadTanaLot.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
            BarWriteTana.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BarWriteTana.BtnV.Text = AlneNix.MessageTranslator.TransMsg(44714);
            BarWriteTana.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
            BarWriteTanaLot.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BarWriteTanaLot.BtnV.Text = AlneNix.MessageTranslator.TransMsg(44714);
            BarWriteTanaLot.BtnV.ForeColor = System.Drawing.Color.MediumBlue;

            // A user without ReadWrite2 rights on the read function loses every import control on
            // both the main and lot bars, including the folder pickers, so neither tab can import.
            if (PermissionChecker.MyKengen(AlneNix.AppStartup.FileLib.envTanaYomi) != TKengen.ReadWrite2)
            {
                BarReadTana.BtnV.Enabled = false;
                EditFileNameTana.Enabled = false;
                BtnReadTana.Enabled = false;
                BtnFolderTana.Enabled = false;

                BarReadTanaLot.BtnV.Enabled = false;
                EditFileNameTanaLot.Enabled = false;
                BtnReadTanaLot.Enabled = false;
                BtnFolderTanaLot.Enabled = false;
            }
            // Same rule for the write function: without ReadWrite2 rights, both CSV export bars
            // and their folder pickers are disabled.
            if (PermissionChecker.MyKengen(AlneNix.AppStartup.FileLib.envTanaKaki) != TKengen.ReadWrite2)
            {
                BarWriteTana.BtnV.Enabled = false;
                EditFileNameTanaKaki.Enabled = false;
                BtnWriteTana.Enabled = false;
                BtnFolderTanaKaki.Enabled = false;

                BarWriteTanaLot.BtnV.Enabled = false;
                EditFileNameTanaKakiLot.Enabled = false;
                BtnWriteTanaLot.Enabled = false;
                BtnFolderTanaKakiLot.Enabled = false;
            }
            // Ties BtnRireki and BtnSeiban to their option functions through PermissionChecker,
            // keyed by control name.
            PermissionChecker.SetObjFunc(BtnRireki.Name, Fields.OptRireki);
            PermissionChecker.SetObjFunc(BtnSeiban.Name, Fields.OptSeiban);
            // KigenDo_Click handles the date-limit panel's Do button. With CheckOnClick, its
            // Checked state becomes the on/off switch that MakeFilter and dPnlKigen_VisibleChanged
            // test.
            dPnlKigen.BtnDo.Click += new EventHandler(KigenDo_Click);
            dPnlKigen.BtnDo.CheckOnClick = true;

            // Lot-tab controls start hidden, and the lot print item stays disabled. SetActiveDh
            // shows these and hides the main-tab ones when the sub tab is selected.
            BtnLot.Visible = false;
            BtnZero.Visible = false;
            TBtnKigen.Visible = false;
            TBtnCheck.Visible = false;

            BtnPrnTanaLot.Enabled = false;
            // Copy, add and delete are removed from both grids' navigators, so those navigator
            // actions are not offered on this screen.
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvAdd, MainDh.nvDel });
            SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvAdd, SubDh.nvDel });
            // Each lot bar shares its location with the matching main bar, so it is hidden until
            // the sub tab becomes active.
            BarReadTanaLot.Visible = false;
            BarWriteTanaLot.Visible = false;
        }
        #endregion

        #region PrepareSQL
        /// <summary>
        /// Lets the base build the query pieces, then fills the [ZENGETU] placeholder in the FROM
        /// part with the quoted previous-month key from SqlHelper.GetZengetu. A FROM text without
        /// the placeholder passes through unchanged.
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            /*前月取得*/
            FromStr = FromStr.Replace("[ZENGETU]", SqlHelper.QuoteValue(SqlHelper.GetZengetu("", false)));
        }
        #endregion

        #region 棚卸ボタンイベント
        /// <summary>
        /// Attaches the stock-take menu handlers. Each_Load calls it once; calling it again would
        /// attach every handler a second time, so each click would run twice.
        /// </summary>
        public void TanaBtnSet()
        {
            //棚卸開始
            BtnTanaStart.Click += new EventHandler(BtnTanaStart_Click);
            //棚卸表印刷
            BtnPrnTana.Click += new EventHandler(BtnPrnTana_Click);
            BtnPrnTanaLot.Click += new EventHandler(BtnPrnTanaLot_Click);
            //棚卸中止
            BtnTanaStop.Click += new EventHandler(BtnTanaStop_Click);
            //棚卸終了
            BtnTanaEnd.Click += new EventHandler(BtnTanaEnd_Click);
        }
        #endregion

        #region フォームを閉じるときの処理
        /// <summary>
        /// 棚卸終了処理のトランザクション中であれば、確認のうえロールバックする
        /// </summary>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Acts only while a transaction is open and the flag is 9, the state Tanaoroshi(3)
            // leaves when DoCommitTana defers the commit. Declining the prompt cancels the close
            // and shows the transaction panel again. Accepting runs mode 5, which rolls back and
            // restores the saved start date and flag before the base closing logic runs.
            if (SqlHelper.InTrans() && SystemSettings.TanaStartEndFlg == 9)
            {
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(11461) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29404) + "\r\n" + AlneNix.MessageTranslator.TransMsg(28248)))
                {
                    e.Cancel = true;
                    ShowTransTana(AlneNix.MessageTranslator.TransMsg(17519));   //トランザクション画面表示
                    return;
                }
                Tanaoroshi(5);  //取消・ロールバック処理
            }

            base.TX00_FormClosing(sender, e);
        }
        #endregion

        #region 棚卸ボタンイベント処理
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            // Only updates of existing records trigger the requery. URequery is cleared before
            // DoSQL, so the requery happens once per flagged commit.
            if (!NewRecord && URequery)
            {
                URequery = false;
                DoSQL(ActiveDh, null);
            }
        }

        /// <summary>
        /// 棚卸開始ボタンイベント処理
        /// </summary>
        public void BtnTanaStart_Click(object sender, EventArgs e)
        {
            // Starts a cycle inside a transaction. It checks that the flag is 0, shows the current
            // start options in a confirmation dialog, and rebuilds the lot stock-take table from
            // the S and P source tables. It then runs Tanaoroshi(1) and posts the start date on
            // the main board. Any exception in these steps goes to RBTransErr, with the same
            // transaction name used by BeginTrans and EndTrans.
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(29405), true);

                /*--棚卸事前チェック--*/
                Tana_JizenCheck(1);

                string StrSetZaikTana = "";
                string StrSetTanaZen = "";
                string StrSetZaikTanaLot = "";
                string TmpTogetuStartDate = "";
                string TmpTogetuEndDate = "";
                // The dialog's period fields start with the current month's start and end dates.
                // Each field is left empty when the stored value equals the constant compared
                // here.
                if (SystemSettings.TogetuStartDate != "000000011") TmpTogetuStartDate = UiMessages.ShowDateFormatYMD(SystemSettings.TogetuStartDate);
                if (SystemSettings.TogetuEndDate != "999999991") TmpTogetuEndDate = UiMessages.ShowDateFormatYMD(SystemSettings.TogetuEndDate);

                // Display text of the three start options for the dialog. Each setting is used as
                // an index into its ddList, so it must be within that list's range.
                StrSetZaikTana = AlneNix.AppStartup.Pipeline.SetZaikTana.ddList[SystemSettings.SetZaikTana];       //在庫棚卸処理選択
                StrSetTanaZen = AlneNix.AppStartup.Pipeline.SetTanaZen.ddList[SystemSettings.SetTanaZen];          //棚卸前在庫処理選択
                StrSetZaikTanaLot = AlneNix.AppStartup.Pipeline.SetZaikTanaLot.ddList[SystemSettings.SetZaikTanaLot];        //ロット棚卸在庫処理選択

                // The dialog returns one result per field, in order: indexes 0 to 3 are labels, 4
                // is the checkbox, and 5 and 6 are the two date boxes. That is why the code below
                // reads res[4], res[5] and res[6]; inserting a field before them shifts these
                // indexes.
                AlneNix.TResultRc[] res;

                //開始するかどうかの確認
                if (UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(11448), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort }, "",
                    AlneNix.MessageTranslator.TransMsg(12279) + "\r\n\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(29406), "", TIQType.Lbl, "", "",
                        "  ●" + AlneNix.MessageTranslator.TransMsg(46299) + "\r\n  " + AlneNix.MessageTranslator.TransMsg(28257) + UiMessages.MakeSetteiMsg("", AlneNix.AppStartup.Pipeline.SetZaikTana, false, true)
                            + "  →  " + StrSetZaikTana, "", TIQType.Lbl, "", "",
                        "  " + AlneNix.MessageTranslator.TransMsg(28257) + UiMessages.MakeSetteiMsg("", AlneNix.AppStartup.Pipeline.SetTanaZen, false, true)
                            + "  →  " + StrSetTanaZen, "", TIQType.Lbl, "", "",
                        "  ●" + AlneNix.MessageTranslator.TransMsg(46300) + "\r\n  " + AlneNix.MessageTranslator.TransMsg(28257) + UiMessages.MakeSetteiMsg("", AlneNix.AppStartup.Pipeline.SetZaikTanaLot, false, true)
                            + "  →  " + StrSetZaikTanaLot, "", TIQType.Lbl, "", "\r\n",
                        AlneNix.MessageTranslator.TransMsg(46345), false, TIQType.Cbx, "", "",
                        "    " + AlneNix.MessageTranslator.TransMsg(46346) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(3178), TmpTogetuStartDate, TIQType.Txt, "", "", AlneNix.MessageTranslator.TransMsg(3179), TmpTogetuEndDate, TIQType.Txt, "",
                        out res,
                        null) == DialogButton.Jikkou)
                {
                    #region SQL作成
                    // An empty class setting falls back to the list I,J,K,L,T,Z, which
                    // MakeAKubuJyokenStr turns into the AKUBU condition used on the S table.
                    string CalcSikaJituKubun = SystemSettings.SikaJituKubu;     //必要データ取得
                    string CalcSikaJituKubun_Hojyo = "";
                    if (TextExtensions.isNull(CalcSikaJituKubun)) CalcSikaJituKubun = "I,J,K,L,T,Z";
                    string CalcSikaJituKubun_Head = SqlHelper.MakeAKubuJyokenStr(CalcSikaJituKubun, "");

                    CalcSikaJituKubun = "";
                    // A non-empty auxiliary list becomes an AKUBU2 exclusion: each comma item adds
                    // a not-equal-or-null test joined by and, and the group is closed by or AKUBU2
                    // is null. Example: X,Y gives "and (NotEqOrNull(X) and NotEqOrNull(Y) or
                    // AKUBU2 is null)". Since and binds tighter than or, a row passes when it
                    // matches neither X nor Y, or when it has no AKUBU2.
                    CalcSikaJituKubun = SystemSettings.SikaJituKubuHojyo;
                    if (TextExtensions.isNotNull(CalcSikaJituKubun))//空白は無条件
                    {
                        string Kubun = UiMessages.CutStr(ref CalcSikaJituKubun);
                        CalcSikaJituKubun_Hojyo = " and (" + SqlHelper.NotEqOrNull("AKUBU2", SqlHelper.QuoteValue(Kubun));
                        while (TextExtensions.isNotNull(CalcSikaJituKubun))
                        {
                            Kubun = UiMessages.CutStr(ref CalcSikaJituKubun);
                            CalcSikaJituKubun_Hojyo += " and " + SqlHelper.NotEqOrNull("AKUBU2", SqlHelper.QuoteValue(Kubun));
                        }
                        CalcSikaJituKubun_Hojyo += " or " + SqlHelper.IsNull("AKUBU2", false) + ")";
                    }

                    // The AKUBU condition and the optional AKUBU2 part are joined and passed
                    // through KakkoChk before they are placed in the S-table branch below.
                    CalcSikaJituKubun_Head = UiMessages.KakkoChk(CalcSikaJituKubun_Head + CalcSikaJituKubun_Hojyo);

                    // Nine target columns of the lot table, matched by position to the nine
                    // expressions in SelectStrSet. SEIBAN and BEDA fall back to an empty string
                    // and 0 when no slip row matches the left join.
                    string SelectStrWhere = "PORDER,PEDA,BUN,CODE,FROMPS,HOKAN,SEIBAN,BEDA,NOTE";
                    string SelectStrSet = "Select s.PORDER,s.PEDA,s.BUN,s.CODE,s.FROMPS,s.HOKAN,(case when sl.SEIBAN is not null then sl.SEIBAN else " + SqlHelper.MojiIns_Cast("") + " end),(case when sl.BEDA is not null then sl.BEDA else 0 end),s.NOTE";
                    // The source is a union all of two branches, which must keep the same column
                    // count and order because union pairs columns by position. S-table rows
                    // (FROMPS 'S') are filtered by the class condition, the DORIREKIKO/DOSEIBAN
                    // flags and non-zero JITU0. P-table rows (FROMPS 'P') need JITU0 above 0, with
                    // missing columns filled by empty strings or 0. Both branches derive ZAN as
                    // JITU0 minus TUVOL.
                    string FromStrSet = "From (" +
                         SqlHelper.MakeUnionSQLStr("Union all", new string[]{
                        "(Select CODE,VCODE,LOTNAME,HOKAN,JITU0-TUVOL as ZAN,JITU,JITU0,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL,ADTIME,ATIME,APRICE,BUMO,VENDOR,AKUBU,AKUBU2,PORDER,PEDA,KBAN,BUN,IDATE," + SqlHelper.QuoteValue("S") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN\r\n"
                        +"  from " + AlneNix.AppStartup.SActTbl + " where " + CalcSikaJituKubun_Head + " and (DORIREKIKO=1 or DOSEIBAN<>0) and " + SqlHelper.NotEqOrNull("JITU0","0") + ")",
                        "(Select CODE," + SqlHelper.MojiIns_Cast("") + " ,LOTNAME,HOKAN,JITU0 -TUVOL as ZAN,JITU0,JITU0 ,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL, 0, 0,HPRICE," + SqlHelper.MojiIns_Cast("") + "," + SqlHelper.MojiIns_Cast("") + "," + SqlHelper.MojiIns_Cast("") + "," + SqlHelper.MojiIns_Cast("") + ",PORDER,PEDA,0,BUN,FDATE," + SqlHelper.QuoteValue("P") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN\r\n"+
                        " from " + AlneNix.AppStartup.PActTbl + " where (DORIREKIKO=1 or DOSEIBAN<>0) and JITU0>0)",
                    }, ""
                    ) +") s\r\n"
                        + " left join " + AlneNix.AppStartup.SectTbl + " sh on s.HOKAN=sh.BUMO\r\n"
                        + " left join " + AlneNix.AppStartup.SectTbl + " sb on s.BUMO=sb.BUMO\r\n"
                        + " left join " + AlneNix.AppStartup.SectTbl + " sv on s.VENDOR=sv.BUMO\r\n"
                        + " left join " + AlneNix.AppStartup.SlipTbl + " sl on s.PORDER=sl.PORDER and s.PEDA=sl.PEDA and s.KBAN=sl.KBAN\r\n"
                        + ","+AlneNix.AppStartup.HeadTbl+" n";
                    // Joins each row to the head table by CODE, keeps items with DORIREKIKO=1 or
                    // non-zero DOSEIBAN there, and keeps only KBAN 0. P-table rows always pass
                    // that last test, because their branch supplies KBAN as 0.
                    string WhereStrSet = " where s.CODE=n.CODE and (n.DORIREKIKO=1 or n.DOSEIBAN<>0) and s.KBAN=0";

                    // With the checkbox on, both dates are required. If either is empty, the
                    // handler shows a message and ends the transaction, which has changed no rows
                    // at this point.
                    if (res[4].Checked == true)
                    {
                        if (TextExtensions.isNull(res[5].ResultStr) || TextExtensions.isNull(res[6].ResultStr))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46347), null, null);
                            SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(29405));
                            return;
                        }
                    }

                    // Both date texts are converted in place into the stored date form. If either
                    // conversion fails, the transaction is ended and nothing is inserted.
                    if(res[4].Checked == true )
                    if (!UiMessages.SetDateFormatChkEx(ref res[5].ResultStr,true,AlneNix.AppGlobals.TShowShiftMode.NoShift,AlneNix.AppGlobals.TYMDFormat.DMY)
                        || !UiMessages.SetDateFormatChkEx(ref res[6].ResultStr,true,AlneNix.AppGlobals.TShowShiftMode.NoShift, AlneNix.AppGlobals.TYMDFormat.DMY))
                    {
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(29405));
                        return;
                    }
                    // Lots with remaining quantity (ZAN not 0) are always taken. When the period
                    // is given, zero-remainder lots whose FDATE falls inside it are added too.
                    // Example: a lot with ZAN 0 and FDATE between the two dates is included only
                    // when the checkbox was ticked.
                    if (res[4].Checked == true && TextExtensions.isNotNull(res[5].ResultStr) && TextExtensions.isNotNull(res[6].ResultStr))
                    {
                        //残ありに加えて、指定期間内の残ゼロも対象
                        WhereStrSet += " and (ZAN<>0 or (FDATE>=" + SqlHelper.QuoteValue(res[5].ResultStr) + " and FDATE<=" + SqlHelper.QuoteValue(res[6].ResultStr) + "and ZAN=0))";
                    }
                    else
                    {
                        WhereStrSet += " and ZAN<>0";
                    }

                    // Rows found in the lot stock-take table are deleted first. The insert runs
                    // only when the second select finds none, so a start never adds new rows on
                    // top of leftover ones.
                    AlneNix.ZLotRecordTable jitsukiSb = new AlneNix.ZLotRecordTable();

                    if (jitsukiSb.GetSQL("select * from " + AlneNix.AppStartup.ZLotTbl))
                    {
                        SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.ZLotTbl);
                    }
                    if (!jitsukiSb.GetSQL("select * from " + AlneNix.AppStartup.ZLotTbl))
                    {
                        if (AlneNix.AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                        {
                            SqlHelper.ExeSQL(" insert into " + AlneNix.AppStartup.ZLotTbl + "\r\n" + UiMessages.Kakko(SelectStrWhere) + " \r\n " + SelectStrSet + "\r\n " + FromStrSet + "\r\n " + WhereStrSet);
                        }
                        else
                        {
                            SqlHelper.ExeSQL(" insert into " + AlneNix.AppStartup.ZLotTbl + "\r\n" + UiMessages.Kakko(SelectStrWhere) + "\r\n" + SelectStrSet + "\r\n" + FromStrSet + "\r\n" + WhereStrSet);
                        }
                    }
                    #endregion

                    /*--棚卸開始--*/
                    Tanaoroshi(1);

                    //掲示板に棚卸開始日を表示する
                    string CommentStr = UiMessages.YYYYMMDDSToTDateTime(SystemSettings.TanaStartDate).ToShortDateString();
                    // Publishes the start date on the shared board for all users and appends it to
                    // EditBoard.Tag. Stop and commit remove exactly this text (message, date and
                    // two line breaks), so all three places must build it the same way, or the
                    // notice stays on the board.
                    CommonLib.WriteCnt("ALL", ((Control)MainForm6.Instance).Name, "BoardTana", "NONE", "", 0, 0, AlneNix.MessageTranslator.TransMsg(28232) + CommentStr, AlneNix.AppGlobals.AttribType.pub);
                    MainForm6.Instance.EditBoard.Tag += AlneNix.MessageTranslator.TransMsg(28232) + CommentStr + "\r\n\r\n";
                    MainForm6.Instance.EditBoard.Text = MainForm6.Instance.EditBoard.Tag + CommonLib.GetTxt(((Control)MainForm6.Instance).Name, "Board", "NONE", "", AlneNix.AppGlobals.AttribType.pub);
                    MainForm6.Instance.EditBoard.ForeColor = System.Drawing.Color.Red;
                    MainForm6.Instance.EditBoard.Visible = true;
                    /*--再表示データセット*/
                    Redisplay(0);
                }
                // The transaction opened at the top is ended here even when the user aborted the
                // dialog, in which case no rows were changed.
                SharedState.ErrF.Return();

                SqlHelper.EndTrans( AlneNix.MessageTranslator.TransMsg(29405));

            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(29405), ex);
            }
        }


        /// <summary>
        /// 棚卸表印刷ボタンイベント処理
        /// </summary>
        public void BtnPrnTana_Click(object sender, EventArgs _e1)
        {
            // Needs at least one main record. Builds a temporary grid from the screen's current
            // query plus the ZAIKTANA-ZAIK difference, fills the user-SQL columns, writes
            // ForPrint.csv, and opens the Excel design file when automatic printing is configured.
            if (MainData.ExistRecord == false)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30850), null, null);
                return;
            }
            try
            {
                Dictionary<string, string> ColType = new Dictionary<string, string>();

                // Temporary holder used only to shape and write the print data. Its table name is
                // the stock table, which the column-type lookup below reads, and its cell
                // formatting goes through this form's On_CellFormatting.
                DataHouseControl TmpDh = new DataHouseControl();
                TmpDh.OwnerFrm = this;
                TmpDh.Database.tName = AlneNix.AppStartup.ZaikTbl;
                TmpDh.Name = ActiveDh.Name;
                TmpDh.TabTitleStr = AlneNix.MessageTranslator.TransMsg(46302);
                TmpDh.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.On_CellFormatting);

                string SelectStr = "";	                //SELECT文情報文字列
                string FromStr = "";		            //FROM文情報文字列
                string WhereStr = "";		            //WHERE文情報文字列

                // Takes the SELECT, FROM and WHERE pieces of the screen's query and normalises
                // them. MakeWhereStrKouseiHyouji also returns a special-display prefix, which is
                // put in front of the final SQL.
                ClickInvoker.GetSQLStr(this, out SelectStr, out FromStr, out WhereStr);

                SelectStr = SqlHelper.SQL.GetSelectStr(SelectStr, false);
                FromStr = SqlHelper.SQL.GetFromStr(FromStr, false);

                string DisplaySpecialCondition;     //表示特別条件内容
                WhereStr = ActiveDh.MakeWhereStrKouseiHyouji(WhereStr, out DisplaySpecialCondition);

                string SelectStr2 = "";

                AlneNix.DataRowEditor CmnMt = new AlneNix.DataRowEditor();

                int CmnMtCrnt = ActiveDh.Database.CurrentIndex;

                //名称表示取得
                ColType.Add("CODE", AlneNix.MessageTranslator.TransMsg(1739));
                ColType.Add("NAME", AlneNix.MessageTranslator.TransMsg(1740));
                ColType.Add("BUNR", AlneNix.MessageTranslator.TransMsg(3050));
                ColType.Add("REV", AlneNix.MessageTranslator.TransMsg(15174));
                ColType.Add("JYOGAI", AlneNix.MessageTranslator.TransMsg(6416));
                ColType.Add("HOKAN", AlneNix.MessageTranslator.TransMsg(3068));
                ColType.Add("HOKANNAME", AlneNix.MessageTranslator.TransMsg(4562));
                ColType.Add("ZAIK", AlneNix.MessageTranslator.TransMsg(3126));
                ColType.Add("TANI", AlneNix.MessageTranslator.TransMsg(3128));
                ColType.Add("ZAIKTANA", AlneNix.MessageTranslator.TransMsg(11440));
                ColType.Add("SA", AlneNix.MessageTranslator.TransMsg(2920));
                ColType.Add("ZAIKGAKU", AlneNix.MessageTranslator.TransMsg(3129));
                ColType.Add("STZAIK", AlneNix.MessageTranslator.TransMsg(3054));
                ColType.Add("ZAIKK", AlneNix.MessageTranslator.TransMsg(3130));
                ColType.Add("CHAKUSHUZAIK", AlneNix.MessageTranslator.TransMsg(21515));
                ColType.Add("SIKAZAIK", AlneNix.MessageTranslator.TransMsg(4670));
                ColType.Add("ZAIKM", AlneNix.MessageTranslator.TransMsg(3132));
                ColType.Add("MINASIZAIK", AlneNix.MessageTranslator.TransMsg(20473));

                // Fixed print columns come first. ColList then collects extra names from the
                // ZaikTanaPrint setting, skipping fixed names and repeats. Example: a setting of
                // CODE,NOTE,NOTE adds only NOTE.
                string LastCols = "CODE,NAME,BUNR,REV,JYOGAI,HOKAN,HOKANNAME,ZAIK,TANI,ZAIKTANA,SA,ZAIKGAKU,STZAIK,ZAIKK,CHAKUSHUZAIK,SIKAZAIK,ZAIKM,MINASIZAIK";

                List<string> LastColList = new List<string>();
                while (TextExtensions.isNotNull(LastCols)) LastColList.Add(UiMessages.CutStr(ref LastCols));

                List<string> ColList = new List<string>();
                string DispCols = AlneNix.AppStartup.Network.ZaikTanaPrint;
                string DspCol = "";
                while (TextExtensions.isNotNull(DispCols))
                {
                    DspCol = UiMessages.CutStr(ref DispCols);
                    if (!LastColList.Contains(DspCol) && !ColList.Contains(DspCol)) ColList.Add(DspCol);
                }
                if (TextExtensions.NotIn(ColType, new object[] { LastColList }))
                {
                    foreach (string col in ColList)
                    {
                        // An extra column takes the main grid's header text when the main grid has
                        // a column of that name; otherwise the column name itself becomes the
                        // header.
                        if (MainDh.Grid.Columns.Contains(col))
                            ColType.Add(col, MainDh.Grid.Columns[col].HeaderText);
                        else
                            ColType.Add(col, col);
                    }
                }

                //DataGridView列作成処理
                foreach (KeyValuePair<string, string> col in ColType)
                {
                    // Setting DataPropertyName to the key binds each column to the query result
                    // column of the same name.
                    TmpDh.Grid.Columns.Add(col.Key, col.Value);
                    TmpDh.Grid.Columns[col.Key].DataPropertyName = col.Key;
                }

                // Numeric columns are right-aligned. A field whose type is tpNon for the table is
                // re-typed by ReSetTpWhenCalcField. SA is named explicitly because it is computed
                // in the query rather than stored.
                for (int i = 0; i < TmpDh.Grid.Columns.Count; i++)
                {
                    string fld = TmpDh.Grid.Columns[i].DataPropertyName;
                    AlneNix.TFieldTp Tp = AlneNix.AppStartup.Teigi.GetField(TmpDh.Database.tName, fld).Tp;
                    if (TextExtensions.In(Tp,
                        AlneNix.TFieldTp.tpNon
                        ))
                    {
                        AlneNix.AppStartup.Transactions.ReSetTpWhenCalcField(TmpDh.Database, ref Tp, fld);
                    }
                    if (TextExtensions.In(Tp, AlneNix.AppGlobals.IntDcmTpSet)
                        || TextExtensions.In(fld, new string[] { "SA" }))
                    {
                        TmpDh.Grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                    }
                }

                AlneNix.DataRowEditor db = TmpDh.Database;

                // Final print query: the special-display prefix, the screen's select list, the
                // difference SA = ZAIKTANA - ZAIK, and the active grid's order. SelectStr2 is
                // empty, so the difference follows the select list directly. Example: ZAIKTANA 12
                // and ZAIK 10 give SA 2.
                string Sql = DisplaySpecialCondition +
                                "Select " + SelectStr + "," + SelectStr2 + "(z.ZAIKTANA-z.ZAIK) as SA\r\n" +
                                    "From " + FromStr + "\r\n" +
                                    WhereStr + "\r\n" + ActiveDh.OrderByActStr;
                if (db.GetSQL(Sql))
                {
                    TmpDh.bSrc.DataSource = TmpDh.Database.Table;
                    TmpDh.Grid.DataSource = TmpDh.bSrc;

                    // Output always goes to ForPrint.csv in the print folder, replacing the
                    // previous file. Both folders get a trailing backslash so the plain
                    // concatenations below form full paths.
                    string FileNameCSV = "ForPrint.csv";
                    string DirectoryCSV = AlneNix.AppStartup.Network.ExcelPrintDirectory;
                    string DirectoryForDesign = AlneNix.AppStartup.Network.ExcelPrintDesignDirectory;
                    if (!DirectoryCSV.EndsWith("\\")) DirectoryCSV = DirectoryCSV + "\\";
                    if (!DirectoryForDesign.EndsWith("\\")) DirectoryForDesign = DirectoryForDesign + "\\";

                    //印刷用CSVファイル出力
                    System.Text.Encoding enc = UiMessages.GetEncodingFromName(AlneNix.AppStartup.Network.PrintCSVFileEncode);

                    // Fills each user-SQL column row by row. Both current indexes move to row i,
                    // and each [Field] placeholder is replaced by a quoted string from the
                    // temporary table or a raw value from ActiveDh at the same index. The column
                    // is added on first use as string or decimal, and the scalar result is stored.
                    // Because non-string values come from ActiveDh by index, both tables must list
                    // rows in the same order. The saved indexes are restored afterwards.
                    int Rec = TmpDh.Database.CurrentIndex;
                    int mRec = ActiveDh.Database.CurrentIndex;
                    for (int i = 0; i < TmpDh.Database.Table.Rows.Count; i++)
                    {
                        TmpDh.Database.CurrentIndex = i;
                        ActiveDh.Database.CurrentIndex = i;
                        foreach (string colName in ActiveDh.UserSQLList.Keys)
                        {
                            TUserSQL userSQL = ActiveDh.UserSQLList[colName];
                            string exeSQL = ActiveDh.UserSQLList[colName].SQLStr;
                            foreach (TFld_Type flds in userSQL.OkikaeList)
                            {
                                string fldName = "";
                                if (flds.fType == AppGlobals.TFieldType.ftString)
                                {
                                    fldName = SqlHelper.QuoteValue(TmpDh.Database.GetStr(flds.Fld));
                                }
                                else
                                {
                                    fldName = ActiveDh.Database.GetStr(flds.Fld);
                                }
                                exeSQL = exeSQL.Replace("[" + flds.Fld + "]", fldName);
                                if (!TmpDh.Database.Table.Columns.Contains(colName))
                                {
                                    if (flds.fType == AppGlobals.TFieldType.ftString)
                                        TmpDh.Database.Table.Columns.Add(colName, typeof(string));
                                    else
                                        TmpDh.Database.Table.Columns.Add(colName, System.Type.GetType("System.Decimal"));
                                }
                            }
                            TmpDh.Database.Table.Rows[i][colName] = SqlHelper.GetStr(exeSQL);
                        }
                    }
                    TmpDh.Database.CurrentIndex = Rec;
                    ActiveDh.Database.CurrentIndex = mRec;

                    // Writes the bound grid to the CSV in the configured encoding; the Excel step
                    // below uses this file.
                    TmpDh.Grid.WriteCSV(DirectoryCSV + FileNameCSV, null, null, false, true, enc,false,false,"","",
                        true);

                    //Excel印刷処理
                    if (TextExtensions.In(AlneNix.AppStartup.Network.ExcelPrintAuto,new[]{1,2,3}))
                        ClickInvoker.OpenExcel(DirectoryForDesign + SystemSettings.ExcelDesignNameForm);
                    else
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30856), null, null);
                    }
                }
                else
                {
                    // When GetSQL returns false, no file is written and only a message appears.
                    Msg(AlneNix.MessageTranslator.TransMsg(34715));
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// ロット棚卸表印刷ボタンイベント処理
        /// </summary>
        public void BtnPrnTanaLot_Click(object sender, EventArgs _e1)
        {
	        // Lot version of the print. It needs a lot record, reads from the lot stock-take
	        // table, and computes SA as ZAIKTANA - TANAZEN instead of ZAIKTANA - ZAIK. Errors are
	        // reported through Err.Show.
	        if (SubData.ExistRecord == false)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30850), null, null);
                return;
            }
            try
            {
                Dictionary<string, string> ColType = new Dictionary<string, string>();

                DataHouseControl TmpDh = new DataHouseControl();
                TmpDh.OwnerFrm = this;
                TmpDh.Database.tName = AlneNix.AppStartup.ZLotTbl;
                TmpDh.Name = SubDh.Name;
                TmpDh.TabTitleStr = AlneNix.MessageTranslator.TransMsg(46303);
                TmpDh.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.On_CellFormatting);

                string SelectStr = "";	                //SELECT文情報文字列
                string FromStr = "";		            //FROM文情報文字列
                string WhereStr = "";		            //WHERE文情報文字列

                ClickInvoker.GetSQLStr(this, out SelectStr, out FromStr, out WhereStr);

                SelectStr = SqlHelper.SQL.GetSelectStr(SelectStr, false);
                FromStr = SqlHelper.SQL.GetFromStr(FromStr, false);

                string DisplaySpecialCondition;     //表示特別条件内容
                WhereStr = SubDh.MakeWhereStrKouseiHyouji(WhereStr, out DisplaySpecialCondition);

                string SelectStr2 = "";

                AlneNix.DataRowEditor CmnMt = new AlneNix.DataRowEditor();

                int CmnMtCrnt = SubDh.Database.CurrentIndex;

                // BUNR comes from the per-warehouse item row when the head item's DOFUKUSUU is 3,
                // 4 or 5 and that row has a value. Otherwise it comes from the item row of the
                // head's MAINBUMO, and failing that it is empty. Both item joins are added to FROM
                // for this, and the query below uses distinct.
                SelectStr += ",(case when h.DOFUKUSUU in (3,4,5) and i.BUNR is not null then i.BUNR else (case when i2.BUNR is not null then i2.BUNR else " + SqlHelper.MojiIns_Cast("") + " end) end) as BUNR";
                FromStr += " left join " + AlneNix.AppStartup.ItemTbl + " i on z.CODE=i.CODE and z.HOKAN=i.HOKAN left join "
                + AlneNix.AppStartup.ItemTbl + " i2 on z.CODE=i2.CODE and h.MAINBUMO=i2.BUMO";

                //名称表示取得
                ColType.Add("ZSTATUS", AlneNix.MessageTranslator.TransMsg(9341));
                ColType.Add("PORDER", AlneNix.MessageTranslator.TransMsg(3226));
                ColType.Add("PEDA", AlneNix.MessageTranslator.TransMsg(2278));
                ColType.Add("BUN", AlneNix.MessageTranslator.TransMsg(3255));
                ColType.Add("CODE", AlneNix.MessageTranslator.TransMsg(1739));
                ColType.Add("NAME", AlneNix.MessageTranslator.TransMsg(1740));
                ColType.Add("FROMPS", AlneNix.MessageTranslator.TransMsg(3024));
                ColType.Add("LOTNAME", AlneNix.MessageTranslator.TransMsg(3261));
                ColType.Add("BUNR", AlneNix.MessageTranslator.TransMsg(3050));
                ColType.Add("HOKAN", AlneNix.MessageTranslator.TransMsg(3068));
                ColType.Add("HOKANNAME", AlneNix.MessageTranslator.TransMsg(4562));
                ColType.Add("TANI", AlneNix.MessageTranslator.TransMsg(3128));
                ColType.Add("ZAIKTANA", AlneNix.MessageTranslator.TransMsg(11440));
                ColType.Add("SA", AlneNix.MessageTranslator.TransMsg(2920));
                ColType.Add("ZAN", AlneNix.MessageTranslator.TransMsg(24117));
                ColType.Add("JITU0", AlneNix.MessageTranslator.TransMsg(32088));

                // Fixed lot print columns. Extras come from ZaikTanaPrintLot and are deduplicated
                // as in the main print, but their headers are still looked up in the main grid.
                string LastCols = "ZSTATUS,PORDER,PEDA,BUN,CODE,NAME,FROMPS,LOTNAME,BUNR,HOKAN,HOKANNAME,TANI,ZAIKTANA,SA,ZAN,JITU0";

                List<string> LastColList = new List<string>();
                while (TextExtensions.isNotNull(LastCols)) LastColList.Add(UiMessages.CutStr(ref LastCols));

                List<string> ColList = new List<string>();
                string DispCols = AlneNix.AppStartup.Network.ZaikTanaPrintLot;
                string DspCol = "";
                while (TextExtensions.isNotNull(DispCols))
                {
                    DspCol = UiMessages.CutStr(ref DispCols);
                    if (!LastColList.Contains(DspCol) && !ColList.Contains(DspCol)) ColList.Add(DspCol);
                }
                if (TextExtensions.NotIn(ColType, new object[] { LastColList }))
                {
                    foreach (string col in ColList)
                    {
                        if (MainDh.Grid.Columns.Contains(col))
                            ColType.Add(col, MainDh.Grid.Columns[col].HeaderText);
                        else
                            ColType.Add(col, col);
                    }
                }

                //DataGridView列作成処理
                foreach (KeyValuePair<string, string> col in ColType)
                {
                    TmpDh.Grid.Columns.Add(col.Key, col.Value);
                    TmpDh.Grid.Columns[col.Key].DataPropertyName = col.Key;
                }

                for (int i = 0; i < TmpDh.Grid.Columns.Count; i++)
                {
                    string fld = TmpDh.Grid.Columns[i].DataPropertyName;
                    AlneNix.TFieldTp Tp = AlneNix.AppStartup.Teigi.GetField(TmpDh.Database.tName, fld).Tp;
                    if (TextExtensions.In(Tp,
                        AlneNix.TFieldTp.tpNon
                        ))
                    {
                        AlneNix.AppStartup.Transactions.ReSetTpWhenCalcField(TmpDh.Database, ref Tp, fld);
                    }
                    if (TextExtensions.In(Tp, AlneNix.AppGlobals.IntDcmTpSet)
                        || TextExtensions.In(fld, new string[] { "SA" }))
                    {
                        TmpDh.Grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                    }
                }

                AlneNix.DataRowEditor db = TmpDh.Database;

                // Example: ZAIKTANA 8 and TANAZEN 10 give SA -2 for that lot row.
                string Sql = DisplaySpecialCondition +
                                "Select distinct " + SelectStr + "," + SelectStr2 + "(z.ZAIKTANA-z.TANAZEN) as SA\r\n" +
                                    "From " + FromStr + "\r\n" +
                                    WhereStr + "\r\n" + SubDh.OrderByActStr;
                if (db.GetSQL(Sql))
                {
                    TmpDh.bSrc.DataSource = TmpDh.Database.Table;
                    TmpDh.Grid.DataSource = TmpDh.bSrc;

                    string FileNameCSV = "ForPrint.csv";
                    string DirectoryCSV = AlneNix.AppStartup.Network.ExcelPrintDirectory;
                    string DirectoryForDesign = AlneNix.AppStartup.Network.ExcelPrintDesignDirectory;
                    if (!DirectoryCSV.EndsWith("\\")) DirectoryCSV += "\\";
                    if (!DirectoryForDesign.EndsWith("\\")) DirectoryForDesign += "\\";

                    //印刷用CSVファイル出力
                    System.Text.Encoding enc = UiMessages.GetEncodingFromName(AlneNix.AppStartup.Network.PrintCSVFileEncode);

                    int Rec = TmpDh.Database.CurrentIndex;
                    int mRec = ActiveDh.Database.CurrentIndex;
                    for (int i = 0; i < TmpDh.Database.Table.Rows.Count; i++)
                    {
                        TmpDh.Database.CurrentIndex = i;
                        ActiveDh.Database.CurrentIndex = i;
                        foreach (string colName in SubDh.UserSQLList.Keys)
                        {
                            TUserSQL userSQL = SubDh.UserSQLList[colName];
                            string exeSQL = SubDh.UserSQLList[colName].SQLStr;
                            foreach (TFld_Type flds in userSQL.OkikaeList)
                            {
                                string fldName = "";
                                if (flds.fType == AppGlobals.TFieldType.ftString)
                                {
                                    fldName = SqlHelper.QuoteValue(TmpDh.Database.GetStr(flds.Fld));
                                }
                                else
                                {
                                    fldName = SubDh.Database.GetStr(flds.Fld);
                                }
                                exeSQL = exeSQL.Replace("[" + flds.Fld + "]", fldName);
                                if (!TmpDh.Database.Table.Columns.Contains(colName))
                                {
                                    if (flds.fType == AppGlobals.TFieldType.ftString)
                                        TmpDh.Database.Table.Columns.Add(colName, typeof(string));
                                    else
                                        TmpDh.Database.Table.Columns.Add(colName, System.Type.GetType("System.Decimal"));
                                }
                            }
                            TmpDh.Database.Table.Rows[i][colName] = SqlHelper.GetStr(exeSQL);
                        }
                    }
                    TmpDh.Database.CurrentIndex = Rec;
                    ActiveDh.Database.CurrentIndex = mRec;

                    // Same file name and folder as the main print, so a lot print replaces the
                    // last main print file.
                    TmpDh.Grid.WriteCSV(DirectoryCSV + FileNameCSV, null, null, false, true, enc, false, false, "","",true);

                    //Excel印刷処理
                    if (TextExtensions.In(AlneNix.AppStartup.Network.ExcelPrintAuto, new[] { 1, 2, 3 }))
                        ClickInvoker.OpenExcel(DirectoryForDesign + SystemSettings.ExcelDesignNameForm);
                    else
                    {
                        UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(30856), null, null);
                    }
                }
                else
                {
                    Msg(AlneNix.MessageTranslator.TransMsg(34715));
                }
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(46360), ex);
            }
        }

        /// <summary>
        /// 在庫棚卸テキストファイル出力ボタンイベント処理
        /// </summary>
        public void BtnTextWriteTana_Click(object sender, EventArgs _e1)
        {
            // Exports the main grid's stock-take data through FrmLib (mode 9, passing the
            // inherited Footer) inside a transaction. The pre-check for mode 9 only tests that the
            // form and main grid are writable.
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(29408), true);

                /*棚卸事前チェック*/
                Tana_JizenCheck(9);

                /*--在庫棚卸--*/
                Tanaoroshi(9);

                SharedState.ErrF.Return();

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(29408));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(29408), ex);
            }
        }

        /// <summary>
        /// 棚卸テキストファイル読込ボタンイベント処理
        /// </summary>
        public void BtnTextReadTana_Click(object sender, EventArgs _e1)
        {
            // Imports stock-take quantities through FrmLib (mode 10). The pre-check pools an error
            // when no cycle is active and direct input is off, and mode 10 skips the load under
            // the same condition.
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(29409), true);

                /*棚卸事前チェック*/
                Tana_JizenCheck(10);

                /*--在庫棚卸--*/
                Tanaoroshi(10);

                SharedState.ErrF.Return();

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(29409));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(29409), ex);
            }
        }

        /// <summary>
        /// 棚卸中止ボタンイベント処理
        /// </summary>
        public void BtnTanaStop_Click(object sender, EventArgs _e1)
        {
            // Cancels a started cycle after confirmation. The pre-check requires the flag to be
            // neither 0 nor 9; mode 2 then clears the start date and flag, and the board notice
            // added at start is removed.
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(29410),true);

                /*--棚卸事前チェック--*/
                Tana_JizenCheck(2);

                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(17488) + "\r\n" + AlneNix.MessageTranslator.TransMsg(17528)))
                {
                    // CommentStr must be built before Tanaoroshi(2), which blanks TanaStartDate;
                    // after that, the text to remove could no longer be rebuilt.
                    string CommentStr = UiMessages.YYYYMMDDSToTDateTime(SystemSettings.TanaStartDate).ToShortDateString();
                    /*在庫、ロット在庫取消処理*/
                    Tanaoroshi(2);
                    MainForm6.Instance.EditBoard.Tag = MainForm6.Instance.EditBoard.Tag.ToString().Replace(AlneNix.MessageTranslator.TransMsg(28232) + CommentStr + "\r\n\r\n", "");
                    MainForm6.Instance.EditBoard.Text = MainForm6.Instance.EditBoard.Text.Replace(AlneNix.MessageTranslator.TransMsg(28232) + CommentStr + "\r\n\r\n", "");
                    // Clears the shared board content for all users, undoing the write made at
                    // start.
                    CommonLib.WriteCnt("ALL", ((Control)MainForm6.Instance).Name, "BoardTana", "NONE", "", 0, 0, "", AlneNix.AppGlobals.AttribType.pub);
                    MainForm6.Instance.EditBoard.ForeColor = System.Drawing.Color.Black;
                    MainForm6.Instance.EditBoard.Visible = false;

                }
                SharedState.ErrF.Return();

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(29410));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(29410), ex);
            }
        }

        /// <summary>
        /// 棚卸終了ボタンイベント処理
        /// </summary>
        public void BtnTanaEnd_Click(object sender, EventArgs _e1)
        {
            // Ends a cycle. It validates pending edits, asks for the end date and whether to
            // compare with the previous month, and checks the date against the month settings. It
            // then runs FrmLib.ChkEndTana, and runs Tanaoroshi(3) only when every check passes.
            // ErrFlg records any stop.
            bool ErrFlg = false;
            try
            {
                // Validate pushes pending edits in the focused control before the end checks read
                // the data.
                Validate();
                // In ProtectMode no transaction is opened here. Mode 3 skips EndTrans under the
                // same condition, so the two stay paired.
                if (!AppGlobals.ProtectMode)
                {
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(17519), true);
                }

                /*--棚卸事前チェック--*/
                Tana_JizenCheck(3);

                string StrChkZenZanTanaZen = "";

                // Only a dialog label, showing the SetDefaultATumiPrice setting as [ON] or [OFF].
                if (SystemSettings.SetDefaultATumiPrice)
                {
                    StrChkZenZanTanaZen = "[ON]";
                }
                else
                {
                    StrChkZenZanTanaZen = "[OFF]";
                }
                string DefaultEndDate = UiMessages.ShowDateFormatYMD(AlneNix.AppGlobals.Today19S);

                string TmpStr = string.Format(AlneNix.MessageTranslator.TransMsg(46348), AlneNix.AppStartup.Pipeline.ChkZenZanTanaZen.Title);

                // Result indexes follow field order: 0 to 2 are labels, 3 is the end-date box, and
                // 4 is the comparison checkbox, which defaults to ChkZenZanTanaZen.
                AlneNix.TResultRc[] res;

                if (UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(17519), "",
                    new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort },
                    "", AlneNix.MessageTranslator.TransMsg(29411) + "\r\n\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(29406), "", TIQType.Lbl, "", "",
                        "  ●" + AlneNix.MessageTranslator.TransMsg(46299), "", TIQType.Lbl, "", "",
                        "  " + AlneNix.MessageTranslator.TransMsg(28257) + AlneNix.MessageTranslator.TransMsg(29412) + "  →  " + StrChkZenZanTanaZen + "\r\n", "",
                        TIQType.Lbl, "", "", AlneNix.MessageTranslator.TransMsg(29413), DefaultEndDate, TIQType.Txt, "", "\r\n", TmpStr,
                        SystemSettings.ChkZenZanTanaZen, TIQType.Cbx, "", out res) == DialogButton.Jikkou)
                {
                    //前月残と棚卸前在庫の不一致チェック
                    if (res[4].Checked == true)
                    {
                        // Counts stock rows whose TANAZEN differs from the previous month's
                        // monthly ZAIK, or that have no monthly row but a non-zero TANAZEN.
                        // Example: an item with TANAZEN 5 and no row for the previous month is
                        // counted.
                        if (0 < SqlHelper.GetInt("Select Count (*) " +
                            "from " + AlneNix.AppStartup.ZaikTbl + " z left join " + AlneNix.AppStartup.ZOldTbl + " o on z.CODE = o.CODE and z.HOKAN = o.HOKAN and o.Y4MMDD = " +
                            SqlHelper.QuoteValue(SqlHelper.GetZengetu("", false)) +
                            "where z.TANAZEN <> o.ZAIK or(o.CODE is null and z.TANAZEN <> 0)"))
                        {
                            // Yes calls FrmLib.StartTanaorosi(0, 3) before carrying on, and No
                            // carries on unchanged. Any other answer sets ErrFlg and cancels
                            // through Err.CancelProc.
                            AlneNix.DialogButton Btn3 = UiMessages.MsgDlg3(
                                AlneNix.MessageTranslator.TransMsg(43058) + "\r\n\r\n" +
                                AlneNix.MessageTranslator.TransMsg(43059) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(43060) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(43061), null, false);
                            if (Btn3 == AlneNix.DialogButton.Yes)
                            {
                                FrmLib.StartTanaorosi(0, 3);
                            }
                            else if (Btn3 != DialogButton.No)
                            {
                                ErrFlg = true;
                                AlneNix.AppStartup.Err.CancelProc(MessageTranslator.TransMsg(43062));
                            }
                        }
                    }

                    /*--パラメーター引渡し--*/
                    FrmLib.ssTempTanaEndDate = res[3].ResultStr;

                    // The date is converted in place, then compared with string.Compare against
                    // the stored month boundaries. These checks rely on all of the values having
                    // the same fixed-width, year-first text form.
                    if (!UiMessages.SetDateFormatChkEx(ref FrmLib.ssTempTanaEndDate,true
                        ,AlneNix.AppGlobals.TShowShiftMode.NoShift,AlneNix.AppGlobals.TYMDFormat.DMY))
                    {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(12976)+ AlneNix.MessageTranslator.TransMsg(8758)+"="+res[3].ResultStr);
                    }
                    //棚卸日チェック

                    if (string.Compare(FrmLib.ssTempTanaEndDate,SystemSettings.ZengetuStartDate)<0)
                    {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(40601)+"\r\n"+AlneNix.MessageTranslator.TransMsg(8758)+"="+FrmLib.ssTempTanaEndDate);
                    }

                    //前月以前
                    if(SystemSettings.NoInputLastMonthJitu && string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuStartDate) < 0)
                    {
                        AlneNix.AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(40602) + "\r\n" + AlneNix.MessageTranslator.TransMsg(8758) + "=" + FrmLib.ssTempTanaEndDate + "\r\n" + AlneNix.MessageTranslator.TransMsg(40470) + "=", AlneNix.AppStartup.Pipeline.NoInputLastMonthJitu, false, true));
                    }

                    //翌月以降
                    if (SystemSettings.NoInputNextMonthJitu && string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuEndDate) > 0)
                    {
                        AlneNix.AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(40603) + "\r\n" + AlneNix.MessageTranslator.TransMsg(8758) + "=" + FrmLib.ssTempTanaEndDate + "\r\n" + AlneNix.MessageTranslator.TransMsg(40470) + "=", AlneNix.AppStartup.Pipeline.NoInputNextMonthJitu, false, true));
                    }

                    //当月より前で月次在庫データがない場合
                    if (string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuStartDate) < 0)
                    {
                        if(0==SqlHelper.GetInt("Select Count(Y4MMDD) from "+AlneNix.AppStartup.ZOldTbl+" where Y4MMDD="+SqlHelper.QuoteValue(SqlHelper.GetY4MM99(FrmLib.ssTempTanaEndDate))))
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(40604)+"\r\n"+AlneNix.MessageTranslator.TransMsg(36726)+"\r\n"+AlneNix.MessageTranslator.TransMsg(8758)+"="+FrmLib.ssTempTanaEndDate);
                    }

                    // A failed ChkEndTana ends the transaction without ending the cycle and
                    // refreshes the screen; the flag stays as it was.
                    if (!FrmLib.ChkEndTana()) ErrFlg = true;

                    /*棚卸終了処理*/
                    if (!ErrFlg) Tanaoroshi(3);
                    else
                    {
                        SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(17519));
                        Redisplay(0);
                    }
                }
                else
                {
                    ((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(17519));
                }

                SharedState.ErrF.Return();

            }
            catch (System.Exception ex)
            {
                // Any exception rolls back under the same transaction name and marks the run as
                // failed.
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(17519), ex);
                ErrFlg = true;
            }
        }
        #endregion

        #region ボタン共通イベント処理
        #region トランザクション画面表示
        /// <summary>
        /// Shows the transaction panel. On the first call only, the panel's default commit and
        /// rollback handlers are replaced with DBComitTana and DBRoleBackTana. From then on, its
        /// buttons run Tanaoroshi modes 4 and 5 for this form.
        /// </summary>
        public void ShowTransTana(string _TransName)
        {
            DPnlTrans.ShowTrans(_TransName,null);
            if (FirstFlg)
            {
                DPnlTrans.BtnDo.Click -= DPnlTrans.On_DBComit;
                DPnlTrans.BtnCancel.Click -= DPnlTrans.On_DBRoleBack;
                DPnlTrans.BtnDo.Click += DBComitTana;
                DPnlTrans.BtnCancel.Click += DBRoleBackTana;
                FirstFlg = false;
            }
        }
		#endregion

		#region DBコミット時のイベント処理
		/// <summary>
		/// Do button of the transaction panel after a deferred end. CommentStr is taken before
		/// Tanaoroshi(4) clears TanaStartDate; then the start notice is removed from the board and
		/// the shared board content is cleared.
		/// </summary>
		public void DBComitTana(object sender, EventArgs e)
        {
            try
            {
                string CommentStr = UiMessages.YYYYMMDDSToTDateTime(SystemSettings.TanaStartDate).ToShortDateString();
                /*在庫、ロット在庫確定処理*/
                Tanaoroshi(4);
                MainForm6.Instance.EditBoard.Tag = MainForm6.Instance.EditBoard.Tag.ToString().Replace(AlneNix.MessageTranslator.TransMsg(28232) + CommentStr + "\r\n\r\n", "");
                MainForm6.Instance.EditBoard.Text = MainForm6.Instance.EditBoard.Text.Replace(AlneNix.MessageTranslator.TransMsg(28232) + CommentStr + "\r\n\r\n", "");
                CommonLib.WriteCnt("ALL", ((Control)MainForm6.Instance).Name, "BoardTana", "NONE", "", 0, 0, "", AlneNix.AppGlobals.AttribType.pub);
                MainForm6.Instance.EditBoard.ForeColor = System.Drawing.Color.Black;
                MainForm6.Instance.EditBoard.Visible = false;

            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29414), ex);
            }
        }
		#endregion

		#region DB取消し時のイベント処理
		/// <summary>
		/// Cancel button of the transaction panel: rolls back through mode 5, which restores the
		/// saved start date and flag.
		/// </summary>
		public void DBRoleBackTana(object sender, EventArgs e)
        {
            try
            {
                Tanaoroshi(5);
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29415), ex);
            }
        }
		#endregion

		#region 棚卸ボタンの有効無効状態制御
		/// <summary>
		/// Sets the start, stop and end items from the cycle state. With no start date, only start
		/// is enabled. With a start date, stop and end are enabled, unless OnTransaction is true;
		/// mode 3 passes true while it waits for commit, and then all three are disabled.
		/// </summary>
		public void BtnTanaEnabledSet(bool OnTransaction)
        {
            if (TextExtensions.isNull(SystemSettings.TanaStartDate))   //棚卸未処理中
            {
                BtnTanaStart.Enabled = true;
                BtnTanaStop.Enabled = false;
                BtnTanaEnd.Enabled = false;
            }
            else if (TextExtensions.isNotNull(SystemSettings.TanaStartDate))  //棚卸処理中
            {
                if (!OnTransaction)
                {
                    BtnTanaStart.Enabled = false;
                    BtnTanaStop.Enabled = true;
                    BtnTanaEnd.Enabled = true;
                }
                else//トランザクション中
                {
                    BtnTanaStart.Enabled = false;
                    BtnTanaStop.Enabled = false;
                    BtnTanaEnd.Enabled = false;
                }
            }
        }
		#endregion
		/// <summary>
		/// Locks or unlocks the ZAIKTANA column on both grids; nothing changes when the form or the
		/// main grid is read-only. The lot column is editable only while a start date exists. Mode
		/// 0 opens the main column only when a cycle is started or CanInputZaikTana is on. Mode 1
		/// opens it, mode 2 locks both, and any other value leaves the main column locked. Example:
		/// mode 0 with no start date and CanInputZaikTana off locks both.
		/// </summary>
		public void ZaikTanaROSet(int Mode)
        {
            if (ThisReadOnly || MainDh.ReadOnlyGrid) return;

            bool MainReadonly=true;
            bool SubReadonly=TextExtensions.isNull(SystemSettings.TanaStartDate);

            switch (Mode)
            {
                case 0:
                    MainReadonly = (TextExtensions.isNull(SystemSettings.TanaStartDate) && !SystemSettings.CanInputZaikTana);
                    break;
                case 1:
                    MainReadonly = false;
                    break;
                case 2:
                    MainReadonly = true;
                    SubReadonly = true;
                    break;
            }
            MainDh.SetReadOnlyAndColor("ZAIKTANA", MainReadonly);
            SubDh.SetReadOnlyAndColor("ZAIKTANA", SubReadonly);
        }

		#region 事前チェック
        /// <summary>
        /// Builds a block of option notes: one section when Opt.Rireki is on and one when
        /// Opt.Seiban is on, separated by a blank line through AddStrAfter. Returns an empty string
        /// when neither option is on.
        /// </summary>
        public string ChkRirekiSeibanItem(bool EndMode)
        {
            string ChkMsg = "";

            /*履歴オプションチェック*/
            if (AlneNix.AppStartup.Opt.Rireki == true)
            {
                ChkMsg = "●" + AlneNix.MessageTranslator.TransMsg(21065) + "\r\n" + "  " + AlneNix.MessageTranslator.TransMsg(21066)
                        + "\r\n" + "  1)" + AlneNix.MessageTranslator.TransMsg(29416) + "\r\n" + "  2)" + AlneNix.MessageTranslator.TransMsg(29417) + "\r\n" + "  3)" + AlneNix.MessageTranslator.TransMsg(29418);
            }

            /*製番オプションチェック*/
            if (AlneNix.AppStartup.Opt.Seiban == true)
            {
                ChkMsg = UiMessages.AddStrAfter(ChkMsg, "\r\n" + "\r\n")
                    + "●" + AlneNix.MessageTranslator.TransMsg(38715) + "\r\n" + "  " + "1)" + AlneNix.MessageTranslator.TransMsg(38716)
                        + "\r\n" + "  " + "2)" + AlneNix.MessageTranslator.TransMsg(38815) + "\r\n  " + AlneNix.MessageTranslator.TransMsg(38816);
            }

            return ChkMsg;
        }

        /// <summary>
        /// 棚卸事前チェック
        /// </summary>
        /// <param name="TnaorosiControl">分岐条件値</param>
        public void Tana_JizenCheck(int TnaorosiControl)
        {
            if (ThisReadOnly)
            {
                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(32399) + " → [" + MainDh.FrmTitleStr + "]");
            }
            if (MainDh.CurrentReadOnly)
            {
                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(32400) + "\r\n" + AlneNix.MessageTranslator.TransMsg(33207));
            }

            switch (TnaorosiControl)
            {
                case 1://開始
                    if (SystemSettings.TanaStartEndFlg != 0)
                    {
                        AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(22824));
                        // The menu items are reset from the stored state when the check finds the
                        // cycle already running.
                        BtnTanaEnabledSet(false);
                    }
                    break;
                case 11://棚卸表印刷
                    if (MainDh.Database != null)
                    {
                        if (TextExtensions.isNull(MainDh.MemoSQL.Text))
                        {
                            AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(380));
                        }
                    }
                    break;
                case 10://テキスト取り込み
                    if (SystemSettings.TanaStartEndFlg == 0 && !SystemSettings.CanInputZaikTana)
                    {
                        AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(29419) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32402));
                    }
                    break;
                case 2://中止
                case 3://終了
                    if (SystemSettings.TanaStartEndFlg == 0 || SystemSettings.TanaStartEndFlg == 9)
                    {
                        AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(22825));
                        BtnTanaEnabledSet(false);
                    }
                    break;
            }
            SharedState.ErrF.Return();
        }
        #endregion

        #region 棚卸処理
        /// <summary>
        /// 棚卸処理実行
        /// </summary>
        /// <param name="TnaorosiControl">処理区分</param>
        /// <returns></returns>
        public bool Tanaoroshi(int TnaorosiControl)
        {
            bool ReturnFlg = true;
            int SetZaikTanaSP = 0;
            int SetTanaZenSP = 0;
            int SetZaikTanaLotSP = 0;
            int SetZaikTanaLotSPTana = 0;
            switch (TnaorosiControl)
            {
                case 1:	//棚卸開始
                    try
                    {
                        UiMessages.MouseH();

                        /*--棚卸期間設定--*/
                        SystemSettings.TanaStartDate = AppGlobals.Today19S;
                        FrmLib.ssTempTanaStartDate = "";          //取消用棚卸開始日をブランク
                        SystemSettings.TanaStartEndFlg = 1;         //棚卸期間フラグ

                        /*--在庫棚卸　在庫処理--*/
                        switch (SystemSettings.SetZaikTana)
                        {
                            case 0:
                                SetZaikTanaSP = 1;
                                break;
                            case 1:
                                SetZaikTanaSP = 2;
                                break;
                            case 2:
                                SetZaikTanaSP = 0;
                                break;
                            case 3:
                                SetZaikTanaSP = 3;
                                break;
                        }

                        /*--在庫棚卸　棚卸前在庫処理--*/
                        switch (SystemSettings.SetTanaZen)
                        {
                            case 0:
                                SetTanaZenSP = 1;
                                break;
                            case 1:
                                SetTanaZenSP = 3;
                                break;
                            case 2:
                                SetTanaZenSP = 0;
                                break;
                        }
                        FrmLib.StartTanaorosi(SetZaikTanaSP, SetTanaZenSP);

                        /*--ロット在庫棚卸--*/
                        switch (SystemSettings.SetZaikTanaLot)
                        {
                            case 0:
                                SetZaikTanaLotSP = 1;
                                break;
                            case 1:
                                SetZaikTanaLotSP = 2;
                                break;
                        }

                        SetZaikTanaLotSPTana = 1;
                        FrmLib.StartTanaorosiLot(SetZaikTanaLotSP, SetZaikTanaLotSPTana);

                        /*--棚卸画面ロック処理--*/
                        BtnTanaEnabledSet(false);
                        ZaikTanaROSet(1);
                        SubDh.SetReadOnlyAndColor("ZSTATUS", false);

                        DoSQL(ActiveDh);
                    }
                    finally
                    {
                        UiMessages.MouseD();
                    }
                    break;
                case 9://在庫棚卸テキストファイル出力
                    FrmLib.SaveToFileZaikTana(this, MainDh.Database, "", Footer, "");
                    break;
                case 10://在庫棚卸テキストファイル読込
                    if (SystemSettings.TanaStartEndFlg != 0
                        || (SystemSettings.TanaStartEndFlg == 0 && SystemSettings.CanInputZaikTana))
                    {
                        // The last argument is true only when no cycle is running and
                        // CanInputZaikTana is on, the one case in which the load runs outside a
                        // cycle.
                        FrmLib.LoadFromFileZaikTana(this, MainDh.Database, Footer, 99999, 0, SystemSettings.TanaStartEndFlg == 0 && SystemSettings.CanInputZaikTana);
                    }
                    break;
                case 11:
                    // Opens the main data when MemoSQL holds SQL. It then passes that SQL, and a
                    // name built from a short prefix of the table name plus Tana, to
                    // PrintJokenSet.
                    if (MainDh.Database != null)
                    {
                        if (TextExtensions.isNotNull(MainDh.MemoSQL.Text))
                        {
                            MainDh.Database.Open();
                        }
                    }
                    FrmLib.PrintJokenSet(MainDh.MemoSQL.Text, TextExtensions.Substr(SqlHelper.SQL.Lib.GetTableNameOnly(MainDh.Database.tName), 1, 4) + "Tana");   //棚卸表印刷
                    break;
                case 2://棚卸中止
                    // Stop only resets the state and screen; the transaction is ended by
                    // BtnTanaStop_Click, which opened it.
                    SystemSettings.TanaStartDate = "";          //棚卸開始日 取消
                    FrmLib.ssTempTanaStartDate = "";          //棚卸開始日 取消
                    SystemSettings.TanaStartEndFlg = 0;         //棚卸期間フラグ

                    /*--棚卸画面ロック解除処理--*/
                    BtnTanaEnabledSet(false);
                    ZaikTanaROSet(0);
                    SubDh.SetReadOnlyAndColor("ZSTATUS", true);

                    DoSQL(ActiveDh);

                    break;
                case 3://終了

                    UiMessages.MouseH();

                    // The current flag is saved before it becomes 9, so mode 5 can put it back if
                    // the end fails or is cancelled.
                    FrmLib.ssTempTanaStartEndFlg = SystemSettings.TanaStartEndFlg;     //棚卸期間フラグ保存
                    SystemSettings.TanaStartEndFlg = 9;             //棚卸期間フラグ

                    try
                    {
                        /*--データロック--*/
                        SqlHelper.LockWithSQLStr("CODE in("
                            + "select distinct (case when z.CODE is null then t.CODE else z.CODE end) as CODE from "
                            + AlneNix.AppStartup.ZaikTbl + " z full join " + AlneNix.AppStartup.ZLotTbl + " t on z.CODE=t.CODE and z.HOKAN=t.HOKAN "
                            + "where (z.TANAZEN<>z.ZAIKTANA or t.TANAZEN<>t.ZAIKTANA)"
                            + ")",true);

                        // A caller that set no end date gets today.
                        if (TextExtensions.isNull(FrmLib.ssTempTanaEndDate))
                        {
                            FrmLib.ssTempTanaEndDate = AlneNix.AppGlobals.Today19S;

                        }

                        // Runs FrmLib.SetATumiPriceZenPrice with the end date and the current
                        // month's start before the quantities are applied by SetTanaorosiVal.
                        FrmLib.SetATumiPriceZenPrice(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuStartDate);

                        /*--棚卸--*/
                        if (!FrmLib.SetTanaorosiVal(FrmLib.ssTempTanaEndDate, ref Footer))
                        {
                            ReturnFlg = false;
                            FrmLib.ssTempTanaStartDate = SystemSettings.TanaStartDate;
                            Tanaoroshi(5);//ロールバック処理
                            return ReturnFlg;
                        }
                        else
                        {
                            DoSQL(ActiveDh);
                        }

                        // With DoCommitTana on, the transaction stays open: the start date is
                        // saved for a possible rollback, every item and column is locked, and the
                        // panel waits for Do (mode 4) or Cancel (mode 5). Otherwise the end is
                        // committed at once and the state returns to no cycle.
                        if (SystemSettings.DoCommitTana)
                        {
                            /*-- 棚卸開始日temp保存 --*/
                            FrmLib.ssTempTanaStartDate = SystemSettings.TanaStartDate;

                            /*--在庫棚卸 画面ロック処理--*/
                            BtnTanaEnabledSet(true);
                            ZaikTanaROSet(2);
                            SubDh.SetReadOnlyAndColor("ZSTATUS", true);

                            /*--トランザクション画面表示--*/
                            ShowTransTana(AlneNix.MessageTranslator.TransMsg(17519));
                        }
                        else
                        {
                            /*--トランザクション終了--*/
                            if (!AppGlobals.ProtectMode)
                            {
                                // Skipped in ProtectMode, where BtnTanaEnd_Click opened no
                                // transaction.
                                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(17519));
                            }
                            SystemSettings.TanaStartDate = "";
                            FrmLib.ssTempTanaStartDate = "";
                            SystemSettings.TanaStartEndFlg = 0;
                            BtnTanaEnabledSet(false);
                            ZaikTanaROSet(0);
                            SubDh.SetReadOnlyAndColor("ZSTATUS", true);

                            UiMessages.MsgEnd(AlneNix.AppGlobals.EndMsg, null, null);
                        }
                        break;
                    }
                    catch
                    {
                        ReturnFlg = false;
                        FrmLib.ssTempTanaStartDate = SystemSettings.TanaStartDate;
                        Tanaoroshi(5);//ロールバック処理
                        return ReturnFlg;
                    }
                    finally
                    {
                        // Stops the time counter and restores the cursor on every path, including
                        // the early returns.
                        AlneNix.AppStartup.Counter.Stop();        //時間計測停止
                        UiMessages.MouseD();
                    }
                case 4:
                    // Commits the end: the transaction is ended, the cycle state is cleared, and
                    // the end date from the dialog is stored as TanaEndDate. The panel is switched
                    // off when it is visible.
                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(17519));

                    SystemSettings.TanaStartDate = "";           //棚卸開始日 確定
                    SystemSettings.TanaStartEndFlg = 0;          //棚卸期間フラグ

                    SystemSettings.TanaEndDate = FrmLib.ssTempTanaEndDate;

                    BtnTanaEnabledSet(false);
                    ZaikTanaROSet(0);
                    SubDh.SetReadOnlyAndColor("ZSTATUS", true);
                    if (DPnlTrans.Visible)
                        DPnlTrans.Switch(-1);

                    break;

                // Rolls back the open transaction and restores TanaStartDate and the flag from the
                // FrmLib temporaries. Example: when an end fails after a start, the saved date and
                // flag 1 are put back, so the cycle returns to started with editing reopened.
                case 5:
                    ((AlneNix.SqlBuilder)SqlHelper).RBTrans(AlneNix.MessageTranslator.TransMsg(17519));

                    SystemSettings.TanaStartDate = FrmLib.ssTempTanaStartDate;           //棚卸開始日 戻し
                    FrmLib.ssTempTanaStartDate = "";
                    SystemSettings.TanaStartEndFlg = FrmLib.ssTempTanaStartEndFlg;          //棚卸期間フラグ

                    /*--棚卸画面ロック解除処理--*/
                    ZaikTanaROSet(1);
                    SubDh.SetReadOnlyAndColor("ZSTATUS", false);

                    DoSQL(ActiveDh);
                    BtnTanaEnabledSet(false);
                    if (DPnlTrans.Visible) DPnlTrans.Switch(-1);

                    break;
            }
            return ReturnFlg;
        }
        #endregion
        #endregion

        #region イベント処理(テンポラリ変更可能・DB更新前処理)
        /// <summary>
        /// Toggles temporary write mode on the main grid. Pending edits end first, so they finish
        /// under the old mode. Read-only applies mode 2, which locks ZAIKTANA on both grids, and
        /// writable applies mode 0. Add, delete and bulk change then follow the new state and the
        /// user's rights.
        /// </summary>
        public override void On_MenuTempCanWrite_Click(object sender, EventArgs e)
        {
            if (ActiveDh.CurrentReadOnly)
            {
                MenuTempCanWrite.Checked = true;
            }
            else
            {
                MenuTempCanWrite.Checked = false;
            }

            MainDh.EndEditAll();

            MainDh.CurrentReadOnly = !MainDh.CurrentReadOnly;

            if (MainDh.CurrentReadOnly)
            {
                ZaikTanaROSet(2);
            }
            else
            {
                ZaikTanaROSet(0);
            }
            MainDh.nvAdd.Enabled = (!MainDh.ReadOnlyGrid && !MainDh.CurrentReadOnly);
            MainDh.nvDel.Enabled = (!MainDh.ReadOnlyGrid && !MainDh.CurrentReadOnly);
            MenuHenkan.Enabled = AlneNix.AppStartup.Sessions.MyKengenRW(Fields.fcHenkan) && (!MainDh.ReadOnlyGrid && !MainDh.CurrentReadOnly);
        }

		/// <summary>
		/// Runs master checks only for main-grid records. MentTana is first called with its last
		/// argument true to gather errors and warnings. Outside text read/write mode, an error
		/// shows a message and returns before the second call, and a warning needs confirmation,
		/// with abort cancelling through Err.CancelProc. The second call, with false, follows; in
		/// text read/write mode it runs directly without messages.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
        {
            if (ActiveDh == SubDh) return;      //棚卸は親品目だけ

            string TmpTenkaiMent = AlneNix.MessageTranslator.TransMsg(46439);

            string ErrMsg = "";
            string WarnMsg = "";
            string ConMsgStr = "";
            new AlneNix.SlipProcessor(AlneNix.AppStartup.Network);

            MasterChecker.MentTana(Dh.Database, NewRecord, ref ErrMsg,
                ref WarnMsg, ref URequery, ref ConMsgStr, true);

            SharedState.ErrF.Return();

            if (TextExtensions.isNotNull(ErrMsg) || TextExtensions.isNotNull(WarnMsg))
            {
                if (!AppGlobals.TextReadWrite)
                {
                    if (TextExtensions.isNotNull(ErrMsg))
                    {
                        //エラー処理
                        UiMessages.MsgS(TmpTenkaiMent + "\r\n\r\n" + ErrMsg, null, null);
                        return;
                    }
                    if (TextExtensions.isNotNull(WarnMsg))
                    {
                        //ワーニング処理
                        WarnMsg = "●" + AlneNix.MessageTranslator.TransMsg(29406) + "\r\n" + WarnMsg;
                    }

                    AlneNix.TResultRc[] TmpRes1 = null;

                    if (UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(29422), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort }
                    , ""
                    , TmpTenkaiMent + "\r\n\r\n" + WarnMsg
                    , "", TIQType.Lbl, "", out TmpRes1) != DialogButton.Jikkou)
                    {
                        Err.CancelProc(AlneNix.MessageTranslator.TransMsg(22929));
                    }
                }
            }

            MasterChecker.MentTana(Dh.Database, NewRecord, ref ErrMsg,
                ref WarnMsg, ref URequery, ref ConMsgStr, false);
            SharedState.ErrF.Return();
        }

		#region マスタフィルタ文作成処理
		/// <summary>
		/// マスタフィルタ文作成処理
		/// </summary>
		/// <returns></returns>
		public override string MakeFilter(DataHouseControl Dh)
        {
            string TmpFilterStr = "";

            if (TabCntMain.SelectedTab == TabMain)
            {
                /*差*/
                if (BtnSa.Checked)
                {
                    //差が0ではないもの
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "z.TANAZEN<>z.ZAIKTANA";
                }

                /*履歴・製番*/
                if (BtnRireki.Checked && BtnSeiban.Checked)
                {
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "(h.DORIREKIKO=1 or " + SqlHelper.NotEqOrNull("h.DOSEIBAN","0")  + ")";
                }
                else
                {
                    if (BtnRireki.Checked)
                    {
                        TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "h.DORIREKIKO=1";
                    }
                    if (BtnSeiban.Checked)
                    {
                        TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + SqlHelper.NotEqOrNull("h.DOSEIBAN","0");
                    }
                }
                if (BtnOther.Checked)
                {
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "h.DOSEIBAN=0 and " + SqlHelper.NotEqOrNull("h.DORIREKIKO","1");
                }
            }

            if (TabCntMain.SelectedTab == TabSub)
            {
                // The sub tab adds lot-name and ZAN>0 options and applies the flag tests to s
                // instead of h.
                if (BtnLot.Checked) TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + SqlHelper.IsNotNull("LOTNAME", false);

                /*0以外・差*/
                if (BtnZero.Checked) TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "(ZAN>0)";
                if (BtnSa.Checked)
                {
                    //差が0ではないもの
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "z.TANAZEN<>z.ZAIKTANA";
                }

                /*履歴・製番*/
                if (BtnRireki.Checked && BtnSeiban.Checked)
                {
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "(s.DORIREKIKO=1 or " + SqlHelper.NotEqOrNull("s.DOSEIBAN", "0") + ")";
                }
                else
                {
                    if (BtnRireki.Checked)
                    {
                        TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + "s.DORIREKIKO=1";
                    }
                    if (BtnSeiban.Checked)
                    {
                        TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + SqlHelper.NotEqOrNull("s.DOSEIBAN", "0");
                    }
                }

                //指定期限以内
                string KigenSetumei = "";
                // RdoKigen index 0 keeps lots with FDATE on or before the entered date; any other
                // index keeps those on or after it.
                if (dPnlKigen.Visible && TextExtensions.isNotNull(tBxKigen.Text) && dPnlKigen.BtnDo.Checked)
                {
                    if (RdoKigen._ItemIndex == 0)
                        KigenSetumei = "<=";
                    else
                        KigenSetumei = ">=";
                    string ZaiKigen = UiMessages.SetDateFormat(tBxKigen.Text);
                    TmpFilterStr = SqlHelper.PlusAnd(TmpFilterStr) + " FDATE" + KigenSetumei
                    + SqlHelper.QuoteValue(UiMessages.SetDateFormat(ZaiKigen));
                }

                return TmpFilterStr;
            }

            return TmpFilterStr;
        }
        #endregion

        #region アクティブ時
        /// <summary>
        /// Each tab change swaps the visible controls. The main tab shows BtnOther, the main
        /// read/write bars and the main print item. The sub tab shows the lot, zero, date-limit and
        /// check buttons, the lot bars and the lot print item. Paired bars share a location, so
        /// only one of each pair is on screen.
        /// </summary>
        public override void SetActiveDh()
        {
            base.SetActiveDh();
            if (TabCntMain.SelectedTab == TabMain)
            {
                BtnLot.Visible = false;
                BtnZero.Visible = false;
                TBtnKigen.Visible = false;
                TBtnCheck.Visible = false;
                BtnPrnTana.Enabled = true;
                BtnPrnTanaLot.Enabled = false;
                BtnOther.Visible = true;
                BarReadTana.Visible = true;
                BarReadTanaLot.Visible = false;
                BarWriteTana.Visible = true;
                BarWriteTanaLot.Visible = false;
            }
            else if (TabCntMain.SelectedTab == TabSub)
            {
                BtnLot.Visible = true;
                BtnZero.Visible = true;
                TBtnKigen.Visible = true;
                TBtnCheck.Visible = true;
                BtnPrnTana.Enabled = false;
                BtnPrnTanaLot.Enabled = true;
                BtnOther.Visible = false;
                BarReadTana.Visible = false;
                BarReadTanaLot.Visible = true;
                BarWriteTana.Visible = false;
                BarWriteTanaLot.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// A null MyDh means the active grid. After the base handling, pressing the grid's All or
        /// Do button, or a string caller containing LinkSQL, clears the four filter buttons.
        /// BtnOther and the BtnRireki/BtnSeiban pair exclude each other: checking BtnOther unchecks
        /// both, and either of them being checked unchecks BtnOther.
        /// </summary>
        public override void MentBtnsChecked(object obj,bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl Dh;

            if (TextExtensions.isNull(MyDh))
            {
                Dh = ActiveDh;
            }
            else
            {
                Dh = MyDh;
            }

            base.MentBtnsChecked(obj,SelectChecked, OnClick, Dh);

            MacroButton Btn = null;
            if (obj is MacroButton) Btn = (MacroButton)obj;

            bool IsLinkCall = false;
            if (obj is String && UiMessages.ConvS(obj).Contains("LinkSQL"))
                IsLinkCall = true;


            if ((Btn == Dh.BtnAll || Btn == Dh.BtnDo) || (IsLinkCall))
            {
                BtnOther.Checked = false;
                BtnRireki.Checked = false;
                BtnSeiban.Checked = false;
                BtnSa.Checked = false;
            }

            if (Btn == BtnOther)
            {
                if (BtnOther.Checked)
                {
                    BtnRireki.Checked = false;
                    BtnSeiban.Checked = false;
                    return;
                }
            }
            if (BtnRireki.Checked || BtnSeiban.Checked)
            {
                BtnOther.Checked = false;
            }
        }
		#endregion

		#region ----絞込みボタン及びファイル入出力----

		/*差・履歴・製番・その他ボタン用*/
		void BtnFilter_Click(object sender, EventArgs e)
        {
            // Only a MacroButton sender passes its checked state; any other sender reaches
            // MentBtnsChecked as null with both flags false. The screen is then redisplayed so
            // that MakeFilter applies the new state.
            MacroButton Btn = null;
            bool SelectChecked = false;
            bool ClickOn = false;
            if (sender is MacroButton)
            {
                Btn = (MacroButton)sender;
                SelectChecked = Btn.Checked;
                ClickOn = true;
            }

            MentBtnsChecked(Btn, SelectChecked, ClickOn);

            Redisplay(0);
        }

        /// <summary>
        /// Opens SikaForm, filtered to the current main record's CODE when there is one and
        /// unfiltered otherwise.
        /// </summary>
        void BtnSika_Click(object sender, EventArgs e)
        {
            if (TextExtensions.isNull(MainData.Code))
            {
                ClickInvoker.FormShow(SikaForm.FormType, sender, "", Fields.fcQSika, MainForm2.Instance);
            }
            else
            {
                string TsekiJyoken = "[Betumei]CODE=" + SqlHelper.QuoteValue(MainData.Code);
                ClickInvoker.FormShow(SikaForm.FormType, sender, TsekiJyoken, Fields.fcQSika, MainForm2.Instance);
            }
        }

        /// <summary>
        /// The lot and &gt;0 filters act only on the sub tab, and they refresh through
        /// GetSiboriData rather than a full redisplay.
        /// </summary>
        void BtnLotZero_Click(object sender, EventArgs e)
        {
            TabPage TmpTabPage = TabCntMain.SelectedTab;
            if (TmpTabPage == TabSub)
            {
                MacroButton Btn = null;  //情報取得
                bool SelectChecked = false;
                bool ClickOn = false;
                if (sender is MacroButton)
                {
                    Btn = (MacroButton)sender;
                    SelectChecked = Btn.Checked;
                    ClickOn = true;
                }

                MentBtnsChecked(Btn, SelectChecked, ClickOn);

                ActiveDh.GetSiboriData(true);
            }
        }

        /// <summary>
        /// Switches the date-limit panel through dPnlKigen.Switch, on the sub tab only.
        /// </summary>
        void TBtnKigen_Click(object sender, EventArgs e)
        {
            TabPage TmpTabPage = TabCntMain.SelectedTab;
            if (TmpTabPage == TabSub)
            {
                //期限パネルを表示
                dPnlKigen.Switch(tBxKigen);
            }
        }

        /// <summary>
        /// Dry run of the end checks. The same date checks as BtnTanaEnd_Click and
        /// FrmLib.ChkEndTana run inside their own transaction, then the error list is cleared and
        /// the screen redisplayed, so nothing is ended. The entered date is still left in
        /// FrmLib.ssTempTanaEndDate.
        /// </summary>
        void TBtnCheck_Click(object sender, EventArgs e)
        {
            try
            {
                Validate();
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(46555),true);

                string DefaultEndDate = UiMessages.ShowDateFormatYMD(AlneNix.AppGlobals.Today19S);

                // Only index 3, the date box, is read; the other entries are label or empty
                // fields.
                AlneNix.TResultRc[] res;

                if (UiMessages.InputQuery(AlneNix.MessageTranslator.TransMsg(46555), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort },
                    "", AlneNix.MessageTranslator.TransMsg(46556), "", TIQType.Lbl, "", "", "",
                        "", TIQType.Non, "", "", "",
                        "", TIQType.Non, "", "", AlneNix.MessageTranslator.TransMsg(46563), DefaultEndDate, TIQType.Txt, "", "\r\n",""
                        ,"", TIQType.Non, "", out res) == DialogButton.Jikkou)
                {
                    FrmLib.ssTempTanaEndDate = res[3].ResultStr;

                    if (!UiMessages.SetDateFormatChkEx(ref FrmLib.ssTempTanaEndDate, true
                        ,AlneNix.AppGlobals.TShowShiftMode.NoShift,AlneNix.AppGlobals.TYMDFormat.DMY))
                    {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(12976)+ AlneNix.MessageTranslator.TransMsg(8758)+"="+res[3].ResultStr);
                    }
                    //棚卸日チェック

                    if (string.Compare(FrmLib.ssTempTanaEndDate,SystemSettings.ZengetuStartDate)<0)
                    {
                        AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(40601)+"\r\n"+AlneNix.MessageTranslator.TransMsg(8758)+"="+FrmLib.ssTempTanaEndDate);
                    }

                    //前月以前
                    if(SystemSettings.NoInputLastMonthJitu && string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuStartDate) < 0)
                    {
                        AlneNix.AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(40602) + "\r\n" + AlneNix.MessageTranslator.TransMsg(8758) + "=" + FrmLib.ssTempTanaEndDate + "\r\n" + AlneNix.MessageTranslator.TransMsg(40470) + "=", AlneNix.AppStartup.Pipeline.NoInputLastMonthJitu, false, true));
                    }

                    //翌月以降
                    if (SystemSettings.NoInputNextMonthJitu && string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuEndDate) > 0)
                    {
                        AlneNix.AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(40603) + "\r\n" + AlneNix.MessageTranslator.TransMsg(8758) + "=" + FrmLib.ssTempTanaEndDate + "\r\n" + AlneNix.MessageTranslator.TransMsg(40470) + "=", AlneNix.AppStartup.Pipeline.NoInputNextMonthJitu, false, true));
                    }

                    //当月より前で月次在庫データがない場合
                    if (string.Compare(FrmLib.ssTempTanaEndDate, SystemSettings.TogetuStartDate) < 0)
                    {
                        if (0 == SqlHelper.GetInt("Select Count(Y4MMDD) from " + AlneNix.AppStartup.ZOldTbl + " where Y4MMDD=" + SqlHelper.QuoteValue(SqlHelper.GetY4MM99(FrmLib.ssTempTanaEndDate))))
                            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(40604) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36726)
                                + "\r\n" + AlneNix.MessageTranslator.TransMsg(8758) + "=" + FrmLib.ssTempTanaEndDate);
                    }

                    FrmLib.ChkEndTana();

                    // Errors collected by the checks are dropped, so this dry run leaves no
                    // pending messages.
                    AlneNix.AppStartup.Err.ErrList.Clear();//エラー削除
                    Redisplay(0);
                }
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(46555));
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(46555), ex);
            }
        }

        /// <summary>
        /// When Do has just been checked, an empty or invalid date unchecks it and returns before
        /// any filter changes. Otherwise the filter state is updated, and BtnZero is set to match
        /// Do, so a date limit always comes with the ZAN&gt;0 filter. The lot grid is then
        /// re-filtered.
        /// </summary>
        void KigenDo_Click(object sender, EventArgs e)
        {
            if (dPnlKigen.BtnDo.Checked)
            {
                if (TextExtensions.isNull(tBxKigen.Text))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34931), null, null);
                    dPnlKigen.BtnDo.Checked = false;
                    return;
                }

                //入力チェック
                string TmpKigen = tBxKigen.Text;
                if (!UiMessages.SetDateFormatChk(ref TmpKigen,true))
                {
                    dPnlKigen.BtnDo.Checked = false;
                    return;
                }
            }

            MacroButton Btn = null;  //情報取得
            bool SelectChecked = false;
            bool ClickOn = false;
            if (sender is MacroButton)
            {
                Btn = (MacroButton)sender;
                SelectChecked = Btn.Checked;
                ClickOn = true;
            }

            MentBtnsChecked(Btn, SelectChecked, ClickOn);

            if (dPnlKigen.BtnDo.Checked)
            {
                //0をチェック入れる。
                BtnZero.Checked = true;
            }
            else
            {
                BtnZero.Checked = false;
            }

            ActiveDh.GetSiboriData(true);
        }

        /// <summary>
        /// Hiding the panel while its filter is on unchecks Do and re-filters, so the date limit is
        /// not left applied while out of sight; MakeFilter also ignores it while the panel is
        /// hidden.
        /// </summary>
        void dPnlKigen_VisibleChanged(object sender, System.EventArgs e)
        {
            if (dPnlKigen.Visible == false && dPnlKigen.BtnDo.Checked)
            {
                dPnlKigen.BtnDo.Checked = false;
                MentBtnsChecked(dPnlKigen.BtnDo, false, true);
                ActiveDh.GetSiboriData(true);

            }
        }

		#region BtnReadTana_Click
		/// <summary>
		/// Imports a CSV, inside a transaction, through a TextReadForm created on demand: into the
		/// stock table on the main tab, or the lot stock-take table on the sub tab. The file name
		/// comes from the tab's text box. An empty name means the default name in the current
		/// directory, after confirmation; a missing file stops with a message.
		/// </summary>
		void BtnReadTana_Click(object sender, EventArgs e)
        {
            string FileName = EditFileNameTana.Text; //テキストを代入

            string FileNameDefault = "TXTANA.csv";
            if (TabCntMain.SelectedTab == TabMain)
            {
                FileNameDefault = "TXTANA.csv";
            }
            if (TabCntMain.SelectedTab == TabSub)
            {
                FileNameDefault = "TXTANALOT.csv";
                FileName = EditFileNameTanaLot.Text; //テキストを代入
            }

            //ファイルのフルパス
            string AllPath = System.Environment.CurrentDirectory + "\\" + FileNameDefault;

            //空文字だった場合、標準ファイルを使用する
            if (FileName == "")
            {
                string DefaultMsg = string.Format(AlneNix.MessageTranslator.TransMsg(46349), FileNameDefault);
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(42635) + "\r\n" + DefaultMsg))
                {
                    return;
                }
                FileName = AllPath;
            }

            // ファイルが存在しているかどうか
            if (!File.Exists(FileName))
            {
                Msg(AlneNix.MessageTranslator.TransMsg(42637) + "\r\n" + AlneNix.MessageTranslator.TransMsg(34076) + FileName);
                return;
            }

            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40285) + "\r\n" + AlneNix.MessageTranslator.TransMsg(34076) + FileName))
            {
                return;
            }


            // Reset so that a value left from an earlier import cannot trigger the completion
            // message.
            ShowEndMsgForRead = false;
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(34077),false);

                if (TextReadForm.Instance == null)
                    ClickInvoker.FormCreate(TextReadForm.formType, null, Fields.fcETxtRead, false);


                if (TabCntMain.SelectedTab == TabMain)
                {
                    TextReadForm.Instance.ReadTextFile(this, AlneNix.AppStartup.ZaikTbl, FileName, true, false, "", true);
                }
                if (TabCntMain.SelectedTab == TabSub)
                {
                    TextReadForm.Instance.ReadTextFile(this, AlneNix.AppStartup.ZLotTbl, FileName, true, false, "", true);
                }

                /*--再表示データセット*/
                Redisplay(0);

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(34077));


                if (ShowEndMsgForRead)
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(42634), null, null);
                }
            }
            catch (System.Exception ex)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(34077), ex);
            }
            finally
            {
                // The reader form is disposed and cleared after every attempt, successful or not,
                // so the next import creates a fresh one.
                TextReadForm.Instance.Dispose();
                TextReadForm.Instance = null;
            }
        }
		#endregion
		#region BtnFolderTana_Click
		/// <summary>
		/// CutStrEnd splits the text box value so the dialog opens in the folder part with the file
		/// part preselected; the chosen path replaces the text box content. RestoreDirectory puts
		/// the process current directory back after the dialog, which keeps the default import path
		/// unchanged.
		/// </summary>
		void BtnFolderTana_Click(object sender, EventArgs e)
        {
            string Directory;
            string FileName;
            FileName = EditFileNameTana.Text;

            Directory = UiMessages.CutStrEnd("\\", ref FileName);


            OpenFileDialog TmpDialog = new OpenFileDialog();

            TmpDialog.Title = AlneNix.MessageTranslator.TransMsg(34078);
            TmpDialog.Filter = AlneNix.MessageTranslator.TransMsg(15244);
            TmpDialog.InitialDirectory = Directory;
            TmpDialog.FileName = FileName;

            TmpDialog.RestoreDirectory = true;


            if (TmpDialog.ShowDialog() == DialogResult.OK) EditFileNameTana.Text = TmpDialog.FileName;


        }
		#endregion

		#region BtnFolderTanaLot_Click
        /// <summary>
        /// Lot-tab version of the file picker, writing the chosen path into EditFileNameTanaLot.
        /// </summary>
        void BtnFolderTanaLot_Click(object sender, EventArgs e)
        {
            string Directry;
            string FileName;
            FileName = EditFileNameTanaLot.Text;

            Directry = UiMessages.CutStrEnd("\\", ref FileName);


            OpenFileDialog TmpDialog = new OpenFileDialog();

            TmpDialog.Title = AlneNix.MessageTranslator.TransMsg(34078);
            TmpDialog.Filter = AlneNix.MessageTranslator.TransMsg(15244);
            TmpDialog.InitialDirectory = Directry;
            TmpDialog.FileName = FileName;

            TmpDialog.RestoreDirectory = true;


            if (TmpDialog.ShowDialog() == DialogResult.OK) EditFileNameTanaLot.Text = TmpDialog.FileName;
        }
		#endregion

		private void EditFileNameTana_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string FileName = EditFileNameTana.Text;
            }
        }

        private void EditFileNameTanaLot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string FileName = EditFileNameTanaLot.Text;
            }
        }

		#region BtnWriteTana_Click
		/// <summary>
		/// Writes the visible tab's rows to CSV, with the text box deciding the path. Empty uses
		/// the default name in the current directory. A value not ending in .csv must be an
		/// existing folder, and the default name is appended. A .csv value needs an existing parent
		/// folder. EndsWith is case-sensitive here, so a name ending in .CSV takes the folder
		/// branch. Each case asks for confirmation.
		/// </summary>
		void BtnWriteTana_Click(object sender, EventArgs e)
        {
            //格納するファイルパスと名称指定
            string FileName = EditFileNameTanaKaki.Text;

            string FileNameDefault = "TXTANA.csv";
            string DefaultExportPath = System.Environment.CurrentDirectory;
            if (TabCntMain.SelectedTab == TabMain)
            {
                FileNameDefault = "TXTANA.csv";
                FileName = EditFileNameTanaKaki.Text; //テキストを代入
            }
            if (TabCntMain.SelectedTab == TabSub)
            {
                FileNameDefault ="TXTANALOT.csv";
                FileName = EditFileNameTanaKakiLot.Text; //テキストを代入
            }

            if (FileName == "")
            {
                //ファイルが指定されていなければ標準の場所に出力
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(42638) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42639)
                    + "\r\n" + AlneNix.MessageTranslator.TransMsg(42640) + DefaultExportPath + "\\" + FileNameDefault))
                {
                    return;
                }
            }
            else if (!FileName.EndsWith(".csv"))
            {
                if (!Directory.Exists(FileName))
                {
                    Msg(AlneNix.MessageTranslator.TransMsg(42641));
                    return;
                }
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40286) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42640) + FileName + "\\" + FileNameDefault))
                {
                    return;
                }
            }
            else
            {
                if (!Directory.Exists(Path.GetDirectoryName(FileName)))
                {
                    Msg(AlneNix.MessageTranslator.TransMsg(42641));
                    return;
                }
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(40286) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42640) + FileName))
                {
                    return;
                }
            }


            /*--在庫テキストファイルへ保存処理--*/
            try
            {
                Dictionary<string, string> ColType = new Dictionary<string, string>();

                DataHouseControl TmpDh = new DataHouseControl();
                TmpDh.OwnerFrm = this;
                TmpDh.Database.tName = AlneNix.AppStartup.ZaikTbl;
                TmpDh.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.On_CellFormatting);

                string SelectStr = "";	                //SELECT文情報文字列
                string FromStr = "";		            //FROM文情報文字列
                string WhereStr = "";		            //WHERE文情報文字列

                ClickInvoker.GetSQLStr(this, out SelectStr, out FromStr, out WhereStr);

                SelectStr = SqlHelper.SQL.GetSelectStr(SelectStr, false);
                FromStr = SqlHelper.SQL.GetFromStr(FromStr, false);

                string DisplaySpecialCondition;     //表示特別条件内容
                WhereStr = ActiveDh.MakeWhereStrKouseiHyouji(WhereStr, out DisplaySpecialCondition);

                AlneNix.DataRowEditor CmnMt = new AlneNix.DataRowEditor();

                int CmnMtCrnt = ActiveDh.Database.CurrentIndex;

                string LastCols = "";

                // The fixed leading columns differ per tab; the lot tab also switches to distinct
                // and adds the same BUNR rule as the lot print.
                if (TabCntMain.SelectedTab == TabMain)
                {
                    LastCols = "DKUBU,CODE,NAME,BUNR,REV,JYOGAI,HOKAN,HOKANNAME,ZAIK,ZAIKGAKU,TANAZEN,ZAIKTANA,TANI";
                }
                if (TabCntMain.SelectedTab == TabSub)
                {
                    LastCols = "DKUBU,ZSTATUS,PORDER,PEDA,BUN,CODE,NAME,FROMPS,LOTNAME,DORIREKIKO,DOSEIBAN,BUNR,REV,HOKAN,HOKANNAME,ZAIK,ZAIKGAKU,TANAZEN,ZAIKTANA,TANI";
                    //分類（倉庫別の品目があればそちらを優先）
                    SelectStr = " distinct " + SelectStr + ",(case when h.DOFUKUSUU in (3,4,5) and i.BUNR is not null then i.BUNR else (case when i2.BUNR is not null then i2.BUNR else " + SqlHelper.MojiIns_Cast("") + " end) end) as BUNR";
                    FromStr += " left join " + AlneNix.AppStartup.ItemTbl + " i on z.CODE=i.CODE and z.HOKAN=i.HOKAN left join "
                    + AlneNix.AppStartup.ItemTbl + " i2 on z.CODE=i2.CODE and h.MAINBUMO=i2.BUMO";
                }

                List<string> ColList = new List<string>();
                string CsvCols = "";
                // Fixed columns plus the configured extra list; repeats are dropped, keeping each
                // name at its first position. Example: a setting of CODE,NOTE keeps CODE where the
                // fixed list has it and adds NOTE at the end.
                if (TabCntMain.SelectedTab == TabMain)
                {
                    CsvCols = LastCols + "," + AlneNix.AppStartup.Network.ZaikTanaCSV;
                }
                if (TabCntMain.SelectedTab == TabSub)
                {
                    CsvCols = LastCols + "," + AlneNix.AppStartup.Network.ZaikTanaCSVLot;
                }
                string Col = "";
                while (TextExtensions.isNotNull(CsvCols))
                {
                    Col = UiMessages.CutStr(ref CsvCols);
                    if (!ColList.Contains(Col)) ColList.Add(Col);
                }
                foreach (string col in ColList)
                {
                    if (MainDh.Grid.Columns.Contains(col))
                        ColType.Add(col, MainDh.Grid.Columns[col].HeaderText);
                    else
                        ColType.Add(col, col);
                }


                //DataGridView列作成処理
                foreach (KeyValuePair<string, string> col in ColType)
                {
                    TmpDh.Grid.Columns.Add(col.Key, col.Value);
                    TmpDh.Grid.Columns[col.Key].DataPropertyName = col.Key;
                }

                for (int i = 0; i < TmpDh.Grid.Columns.Count; i++)
                {
                    string fld = TmpDh.Grid.Columns[i].DataPropertyName;
                    AlneNix.TFieldTp Tp = AlneNix.AppStartup.Teigi.GetField(TmpDh.Database.tName, fld).Tp;
                    if (TextExtensions.In(Tp,
                        AlneNix.TFieldTp.tpNon
                        ))
                    {
                        AlneNix.AppStartup.Transactions.ReSetTpWhenCalcField(TmpDh.Database, ref Tp, fld);
                    }
                    if (TextExtensions.In(Tp, AlneNix.AppGlobals.IntDcmTpSet)
                        || TextExtensions.In(fld,new string[]{ "SA" }))
                    {
                        TmpDh.Grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                    }
                }
                // SA matches the prints: ZAIKTANA - ZAIK on the main tab, ZAIKTANA - TANAZEN on
                // the lot tab.
                string SelectStr3 = "";
                if (TabCntMain.SelectedTab == TabMain)
                {
                    SelectStr3 = ",(z.ZAIKTANA-z.ZAIK) as SA";
                }
                if (TabCntMain.SelectedTab == TabSub)
                {
                    SelectStr3 = ",(z.ZAIKTANA-z.TANAZEN) as SA";
                }
                AlneNix.DataRowEditor CsvDb = TmpDh.Database;
                if (CsvDb.GetSQL(DisplaySpecialCondition +
                                    "Select " + SelectStr + SelectStr3 + "\r\n" +
                                        "From " + FromStr + "\r\n" +
                                        WhereStr + "\r\n" + ActiveDh.OrderByActStr))
                {
                    TmpDh.bSrc.DataSource = TmpDh.Database.Table;
                    TmpDh.Grid.DataSource = TmpDh.bSrc;

                    //出力ファイルのフルパス作成
                    string ExportPath = "";
                    // The path is rebuilt from the text box the same way the checks above read it.
                    // Example: a folder value D on the lot tab becomes D\TXTANALOT.csv.
                    if (FileName == "")
                    {
                        ExportPath = DefaultExportPath + "\\" + FileNameDefault;  //未入力時は標準パス
                    }
                    else
                    {
                        if (TabCntMain.SelectedTab == TabMain) ExportPath = EditFileNameTanaKaki.Text;
                        if (TabCntMain.SelectedTab == TabSub) ExportPath = EditFileNameTanaKakiLot.Text;

                        if (!ExportPath.EndsWith(".csv"))
                        {
                            ExportPath = ExportPath + "\\" + FileNameDefault;
                        }
                    }
                    System.Text.Encoding enc = UiMessages.GetEncodingFromName(AlneNix.AppStartup.Network.PrintCSVFileEncode);

                    //ユーザーSQL列の値をセットする
                    int TmpDhRec = CsvDb.CurrentIndex;
                    // User-SQL columns are filled the same way as in the prints, pairing CsvDb and
                    // ActiveDh rows by index.
                    int BaseDhRec = ActiveDh.Database.CurrentIndex;
                    for (int i = 0; i < CsvDb.Table.Rows.Count; i++)
                    {
                        CsvDb.CurrentIndex = i;
                        ActiveDh.Database.CurrentIndex = i;
                        foreach (string colName in ActiveDh.UserSQLList.Keys)
                        {
                            TUserSQL userSQL = ActiveDh.UserSQLList[colName];
                            string exeSQL = ActiveDh.UserSQLList[colName].SQLStr;
                            foreach (TFld_Type flds in userSQL.OkikaeList)
                            {
                                string fldName = "";
                                if (flds.fType == AppGlobals.TFieldType.ftString)
                                {
                                    fldName = SqlHelper.QuoteValue(CsvDb.GetStr(flds.Fld));
                                }
                                else
                                {
                                    fldName = ActiveDh.Database.GetStr(flds.Fld);
                                }
                                exeSQL = exeSQL.Replace("[" + flds.Fld + "]", fldName);
                                if (!CsvDb.Table.Columns.Contains(colName))
                                {
                                    if (flds.fType == AppGlobals.TFieldType.ftString)
                                        CsvDb.Table.Columns.Add(colName, typeof(string));
                                    else
                                        CsvDb.Table.Columns.Add(colName, System.Type.GetType("System.Decimal"));
                                }
                            }
                            CsvDb.Table.Rows[i][colName] = SqlHelper.GetStr(exeSQL);
                        }
                    }
                    CsvDb.CurrentIndex = TmpDhRec;
                    ActiveDh.Database.CurrentIndex = BaseDhRec;

                    // Comma formatting is turned off for this write, and the saved setting is put
                    // back right after it.
                    bool TmpCalcStr = AlneNix.AppStartup.Network.PrnDoComma;
                    AlneNix.AppStartup.Network.PrnDoComma = false;
                    TmpDh.Grid.WriteCSV(ExportPath, null, null, false, !AlneNix.AppStartup.Network.TextNoKanzan, enc,false,false,"",
                         "", false, "", 0, false, "", true, false);
                    AlneNix.AppStartup.Network.PrnDoComma = TmpCalcStr;
                    Msg(AlneNix.MessageTranslator.TransMsg(42642));
                }
                else
                {
                    Msg(AlneNix.MessageTranslator.TransMsg(42393));
                }
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(46361),ex);
            }
        }
		#endregion


		#region BtnFolderTanaKaki_Click
		/// <summary>
		/// Picks an export folder. The text box receives the folder plus TXTANA.csv, so the next
		/// export takes the .csv branch of BtnWriteTana_Click.
		/// </summary>
		void BtnFolderTanaKaki_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            string FileNameDefault = "TXTANA.csv";

            folderDlg.Description = AlneNix.MessageTranslator.TransMsg(29699) + "\r\n"
                + AlneNix.MessageTranslator.TransMsg(40287) + FileNameDefault + "\r\n" + AlneNix.MessageTranslator.TransMsg(29688) + EditFileNameTanaKaki.Text;
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;

            //既存パスがあれば、そのパスを初期フォルダとして設定
            folderDlg.SelectedPath = EditFileNameTanaKaki.Text;

            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                EditFileNameTanaKaki.Text = folderDlg.SelectedPath + "\\" + FileNameDefault;
            }


        }
		#endregion
		#region BtnFolderTanaKakiLot_Click
		/// <summary>
		/// Lot version of the folder picker: appends TXTANALOT.csv and writes the result into
		/// EditFileNameTanaKakiLot.
		/// </summary>
		void BtnFolderTanaKakiLot_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            string FileNameDefault = "TXTANALOT.csv";

            folderDlg.Description = AlneNix.MessageTranslator.TransMsg(29699) + "\r\n"
                + AlneNix.MessageTranslator.TransMsg(40287) + FileNameDefault + "\r\n" + AlneNix.MessageTranslator.TransMsg(29688) + EditFileNameTanaKakiLot.Text;
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;

            //既存パスがあれば、そのパスを初期フォルダとして設定
            folderDlg.SelectedPath = EditFileNameTanaKakiLot.Text;

            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                EditFileNameTanaKakiLot.Text = folderDlg.SelectedPath + "\\" + FileNameDefault;
            }

        }
		#endregion
		private void EditFileNameTanaKaki_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string FileName = EditFileNameTanaKaki.Text;
            }
        }

        private void EditFileNameTanaKakiLot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string FileName = EditFileNameTanaKakiLot.Text;
            }
        }
        #endregion

        #region デザイナ
        /// <summary>
        /// Releases the designer components, then lets the base form dispose its own resources.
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
        /// Designer setup: creates the stock-take drop-down with its five items, the filter
        /// toolbar, the read and write bars with their lot copies, and the date-limit panel. Main
        /// and lot bars share locations. Both read buttons call BtnReadTana_Click and both write
        /// buttons call BtnWriteTana_Click, which branch on the selected tab. Read and write
        /// buttons, file boxes and folder buttons start hidden, and the filter buttons toggle on
        /// click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StockTakeForm));
            this.DDBtnTana = new MacroDropDownButton();
            this.BtnTanaStart = new MacroMenuItem(this.components);
            this.BtnPrnTana = new MacroMenuItem(this.components);
            this.BtnPrnTanaLot = new MacroMenuItem(this.components);
            this.BtnTanaStop = new MacroMenuItem(this.components);
            this.BtnTanaEnd = new MacroMenuItem(this.components);
            this.BarTana = new System.Windows.Forms.ToolStrip();
            this.BtnSa = new MacroButton(this.components);
            this.BtnSika = new MacroButton(this.components);
            this.BarReadTana = new SingleButtonToolBar();
            this.BarReadTanaLot = new SingleButtonToolBar();
            this.BtnReadTana = new MacroButton(this.components);
            this.BtnReadTanaLot = new MacroButton(this.components);
            this.EditFileNameTana = new TToolStripTextBox();
            this.EditFileNameTanaLot = new TToolStripTextBox();
            this.BtnFolderTana = new MacroButton(this.components);
            this.BtnFolderTanaLot = new MacroButton(this.components);
            this.BarWriteTana = new SingleButtonToolBar();
            this.BarWriteTanaLot = new SingleButtonToolBar();
            this.BtnWriteTana = new MacroButton(this.components);
            this.BtnWriteTanaLot = new MacroButton(this.components);
            this.EditFileNameTanaKaki = new TToolStripTextBox();
            this.EditFileNameTanaKakiLot = new TToolStripTextBox();
            this.BtnFolderTanaKaki = new MacroButton(this.components);
            this.BtnFolderTanaKakiLot = new MacroButton(this.components);
            this.BtnRireki = new MacroButton(this.components);
            this.BtnSeiban = new MacroButton(this.components);
            this.BtnOther = new MacroButton(this.components);
            this.BtnLot = new MacroButton();
            this.BtnZero = new MacroButton();
            this.TBtnKigen = new MacroButton();
            this.TBtnCheck = new MacroButton();
            this.dPnlKigen = new TransactionPanel();
            this.RdoKigen = new RadioButtonGroup();
            this.tBxKigen = new TTextBox();
            this.statusStrip3 = new System.Windows.Forms.StatusStrip();
            this.label6 = new System.Windows.Forms.Label();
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
            this.BarTana.SuspendLayout();
            this.BarReadTana.SuspendLayout();
            this.BarReadTanaLot.SuspendLayout();
            this.BarWriteTana.SuspendLayout();
            this.BarWriteTanaLot.SuspendLayout();
            this.SuspendLayout();
            //
            // DPanelSQL
            //
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            //
            // PnlHeader
            //
            this.PnlHeader.Controls.Add(this.BarReadTana);
            this.PnlHeader.Controls.Add(this.BarWriteTana);
            this.PnlHeader.Controls.Add(this.BarReadTanaLot);
            this.PnlHeader.Controls.Add(this.BarWriteTanaLot);
            this.PnlHeader.Controls.Add(this.BarTana);
            this.PnlHeader.Size = new System.Drawing.Size(1200, 33);
            this.PnlHeader.Controls.SetChildIndex(this.BarTana, 0);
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
            // DPnlCale
            //
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            //
            // DPnlSort
            //
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            //
            // DDBtnTana
            //
            this.DDBtnTana.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DDBtnTana.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTanaStart,
            this.BtnPrnTana,
            this.BtnPrnTanaLot,
            this.BtnTanaStop,
            this.BtnTanaEnd});
            this.DDBtnTana.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DDBtnTana.Name = "DDBtnTana";
            this.DDBtnTana.Size = new System.Drawing.Size(76, 22);
            this.DDBtnTana.Text = AlneNix.MessageTranslator.TransMsg(29423);
            //
            // BtnTanaStart
            //
            this.BtnTanaStart.Name = "BtnTanaStart";
            this.BtnTanaStart.Size = new System.Drawing.Size(154, 22);
            this.BtnTanaStart.Text = AlneNix.MessageTranslator.TransMsg(29424);
            //
            // BtnPrnTana
            //
            this.BtnPrnTana.Name = "BtnPrnTana";
            this.BtnPrnTana.Size = new System.Drawing.Size(154, 22);
            this.BtnPrnTana.Text = AlneNix.MessageTranslator.TransMsg(46302);
            //
            // BtnPrnTanaLot
            //
            this.BtnPrnTanaLot.Name = "BtnPrnTanaLot";
            this.BtnPrnTanaLot.Size = new System.Drawing.Size(154, 22);
            this.BtnPrnTanaLot.Text = AlneNix.MessageTranslator.TransMsg(46303);
            //
            // BtnTanaStop
            //
            this.BtnTanaStop.Name = "BtnTanaStop";
            this.BtnTanaStop.Size = new System.Drawing.Size(154, 22);
            this.BtnTanaStop.Text = AlneNix.MessageTranslator.TransMsg(29426);
            //
            // BtnTanaEnd
            //
            this.BtnTanaEnd.Name = "BtnTanaEnd";
            this.BtnTanaEnd.Size = new System.Drawing.Size(154, 22);
            this.BtnTanaEnd.Text = AlneNix.MessageTranslator.TransMsg(29427);
            //
            // BarTana
            //
            this.BarTana.Dock = System.Windows.Forms.DockStyle.None;
            this.BarTana.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOther,
            this.BtnLot,
            this.BtnZero,
            this.BtnRireki,
            this.BtnSeiban,
            this.BtnSa,
            this.TBtnKigen,
            this.TBtnCheck,
            this.DDBtnTana,
            this.BtnSika});
            this.BarTana.Location = new System.Drawing.Point(725, 2);
            this.BarTana.Name = "BarTana";
            this.BarTana.Size = new System.Drawing.Size(391, 25);
            this.BarTana.TabIndex = 15;
            this.BarTana.Text = "BarTana";
            //
            // BtnSa
            //
            this.BtnSa._WriteSelectedRows = true;
            this.BtnSa.CheckOnClick = true;
            this.BtnSa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSa.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSa.Image = ((System.Drawing.Image)(resources.GetObject("BtnSa.Image")));
            this.BtnSa.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSa.Name = "BtnSa";
            this.BtnSa.Size = new System.Drawing.Size(47, 22);
            this.BtnSa.Text = AlneNix.MessageTranslator.TransMsg(38684);
            this.BtnSa.ToolTipText = AlneNix.MessageTranslator.TransMsg(40232);
            this.BtnSa.Click += new System.EventHandler(this.BtnFilter_Click);
            //
            // BtnSika
            //
            this.BtnSika._WriteSelectedRows = true;
            this.BtnSika.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSika.Image = ((System.Drawing.Image)(resources.GetObject("BtnSika.Image")));
            this.BtnSika.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSika.Name = "BtnSika";
            this.BtnSika.Size = new System.Drawing.Size(72, 22);
            this.BtnSika.Text = AlneNix.MessageTranslator.TransMsg(38713);
            this.BtnSika.ToolTipText = AlneNix.MessageTranslator.TransMsg(38714);
            this.BtnSika.Click += new System.EventHandler(this.BtnSika_Click);
            //
            // BtnLot
            //
            this.BtnLot.CheckOnClick = true;
            this.BtnLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLot.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLot.Name = "BtnLot";
            this.BtnLot.Size = new System.Drawing.Size(47, 22);
            this.BtnLot.Text = AlneNix.MessageTranslator.TransMsg(3261);
            this.BtnLot.ToolTipText = AlneNix.MessageTranslator.TransMsg(6895);
            this.BtnLot.Click += new System.EventHandler(this.BtnLotZero_Click);
            //
            // BtnZero
            //
            this.BtnZero.CheckOnClick = true;
            this.BtnZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZero.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZero.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZero.Name = "BtnZero";
            this.BtnZero.Size = new System.Drawing.Size(36, 22);
            this.BtnZero.Text = " >0 ";
            this.BtnZero.ToolTipText = AlneNix.MessageTranslator.TransMsg(6896);
            this.BtnZero.Click += new System.EventHandler(this.BtnLotZero_Click);
            //
            // TBtnKigen
            //
            this.TBtnKigen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnKigen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TBtnKigen.Image = ((System.Drawing.Image)(resources.GetObject("TBtnKigen.Image")));
            this.TBtnKigen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnKigen.Name = "TBtnKigen";
            this.TBtnKigen.Size = new System.Drawing.Size(47, 22);
            this.TBtnKigen.Text = AlneNix.MessageTranslator.TransMsg(8758);
            this.TBtnKigen.Click += new System.EventHandler(this.TBtnKigen_Click);
            //
            // TBtnCheck
            //
            this.TBtnCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnCheck.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TBtnCheck.Image = ((System.Drawing.Image)(resources.GetObject("TBtnCheck.Image")));
            this.TBtnCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnCheck.Name = "TBtnCheck";
            this.TBtnCheck.Size = new System.Drawing.Size(47, 22);
            this.TBtnCheck.Text = AlneNix.MessageTranslator.TransMsg(46536);
            this.TBtnCheck.Click += new System.EventHandler(this.TBtnCheck_Click);
            //
            // dPnlKigen
            //
            this.dPnlKigen._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.dPnlKigen._BtnDoText = AlneNix.MessageTranslator.TransMsg(34932);
            this.dPnlKigen._CanClose = false;
            this.dPnlKigen._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.dPnlKigen._HeaderText = AlneNix.MessageTranslator.TransMsg(23696);
            this.dPnlKigen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlKigen.Controls.Add(this.RdoKigen);
            this.dPnlKigen.Controls.Add(this.tBxKigen);
            this.dPnlKigen.Controls.Add(this.statusStrip3);
            this.dPnlKigen.Controls.Add(this.label6);
            this.dPnlKigen.Location = new System.Drawing.Point(412, 44);
            this.dPnlKigen.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlKigen.Name = "dPnlKigen";
            this.dPnlKigen.Size = new System.Drawing.Size(293, 185);
            this.dPnlKigen.TabIndex = 42;
            this.dPnlKigen.TabStop = true;
            this.dPnlKigen.Visible = false;
            this.dPnlKigen.VisibleChanged += new System.EventHandler(this.dPnlKigen_VisibleChanged);
            //
            // RdoKigen
            //
            this.RdoKigen._Caption = AlneNix.MessageTranslator.TransMsg(21044);
            this.RdoKigen._ItemIndex = 0;
            this.RdoKigen._Items = AlneNix.MessageTranslator.TransMsg(34933);
            this.RdoKigen._PropertyName = null;
            this.RdoKigen._UseSSBinding = false;
            this.RdoKigen.Location = new System.Drawing.Point(17, 77);
            this.RdoKigen.Name = "RdoKigen";
            this.RdoKigen.Size = new System.Drawing.Size(256, 65);
            this.RdoKigen.TabIndex = 22;
            this.RdoKigen.TabStop = false;
            this.RdoKigen.Text = AlneNix.MessageTranslator.TransMsg(21044);
            //
            // tBxKigen
            //
            this.tBxKigen.Location = new System.Drawing.Point(103, 45);
            this.tBxKigen.Name = "tBxKigen";
            this.tBxKigen.Size = new System.Drawing.Size(114, 19);
            this.tBxKigen.TabIndex = 8;
            //
            // statusStrip3
            //
            this.statusStrip3.Location = new System.Drawing.Point(0, 161);
            this.statusStrip3.Name = "statusStrip3";
            this.statusStrip3.Size = new System.Drawing.Size(291, 22);
            this.statusStrip3.TabIndex = 5;
            this.statusStrip3.Text = "statusStrip3";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = AlneNix.MessageTranslator.TransMsg(11712);
            //
            // BarReadTana
            //
            this.BarReadTana._AllUpOnClosing = false;
            this.BarReadTana._Hint = "";
            this.BarReadTana.ClickThrough = false;
            this.BarReadTana.Dock = System.Windows.Forms.DockStyle.None;
            this.BarReadTana.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadTana,
            this.EditFileNameTana,
            this.BtnFolderTana});
            this.BarReadTana.Location = new System.Drawing.Point(662, 8);
            this.BarReadTana.Name = "BarReadTana";
            this.BarReadTana.Size = new System.Drawing.Size(35, 25);
            this.BarReadTana.TabIndex = 16;
            this.BarReadTana.Text = "taBar1";
            //
            // BtnReadTana
            //
            this.BtnReadTana._WriteSelectedRows = true;
            this.BtnReadTana.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnReadTana.ForeColor = System.Drawing.Color.Maroon;
            this.BtnReadTana.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnReadTana.Name = "BtnReadTana";
            this.BtnReadTana.Size = new System.Drawing.Size(46, 22);
            this.BtnReadTana.Text = AlneNix.MessageTranslator.TransMsg(26199);
            this.BtnReadTana.ToolTipText = AlneNix.MessageTranslator.TransMsg(42644);
            this.BtnReadTana.Visible = false;
            this.BtnReadTana.Click += new System.EventHandler(this.BtnReadTana_Click);
            //
            // EditFileNameTana
            //
            this.EditFileNameTana.Name = "EditFileNameTana";
            this.EditFileNameTana.Size = new System.Drawing.Size(100, 25);
            this.EditFileNameTana.Visible = false;
            this.EditFileNameTana.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameTana_KeyDown);
            //
            // BtnFolderTana
            //
            this.BtnFolderTana._WriteSelectedRows = true;
            this.BtnFolderTana.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnFolderTana.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.BtnFolderTana.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnFolderTana.Name = "BtnFolderTana";
            this.BtnFolderTana.Size = new System.Drawing.Size(23, 22);
            this.BtnFolderTana.Text = "toolStripButton2";
            this.BtnFolderTana.ToolTipText = AlneNix.MessageTranslator.TransMsg(42645);
            this.BtnFolderTana.Visible = false;
            this.BtnFolderTana.Click += new System.EventHandler(this.BtnFolderTana_Click);
            //
            // BarReadTanaLot
            //
            this.BarReadTanaLot._AllUpOnClosing = false;
            this.BarReadTanaLot._Hint = "";
            this.BarReadTanaLot.ClickThrough = false;
            this.BarReadTanaLot.Dock = System.Windows.Forms.DockStyle.None;
            this.BarReadTanaLot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadTanaLot,
            this.EditFileNameTanaLot,
            this.BtnFolderTanaLot});
            this.BarReadTanaLot.Location = new System.Drawing.Point(662, 8);
            this.BarReadTanaLot.Name = "BarReadTanaLot";
            this.BarReadTanaLot.Size = new System.Drawing.Size(35, 25);
            this.BarReadTanaLot.TabIndex = 16;
            this.BarReadTanaLot.Text = "taBar1";
            //
            // BtnReadTanaLot
            //
            this.BtnReadTanaLot._WriteSelectedRows = true;
            this.BtnReadTanaLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnReadTanaLot.ForeColor = System.Drawing.Color.Maroon;
            this.BtnReadTanaLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnReadTanaLot.Name = "BtnReadTanaLot";
            this.BtnReadTanaLot.Size = new System.Drawing.Size(46, 22);
            this.BtnReadTanaLot.Text = AlneNix.MessageTranslator.TransMsg(26199);
            this.BtnReadTanaLot.ToolTipText = AlneNix.MessageTranslator.TransMsg(42644);
            this.BtnReadTanaLot.Visible = false;
            this.BtnReadTanaLot.Click += new System.EventHandler(this.BtnReadTana_Click);
            //
            // EditFileNameTanaLot
            //
            this.EditFileNameTanaLot.Name = "EditFileNameTanaLot";
            this.EditFileNameTanaLot.Size = new System.Drawing.Size(100, 25);
            this.EditFileNameTanaLot.Visible = false;
            this.EditFileNameTanaLot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameTanaLot_KeyDown);
            //
            // BtnFolderTanaLot
            //
            this.BtnFolderTanaLot._WriteSelectedRows = true;
            this.BtnFolderTanaLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnFolderTanaLot.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.BtnFolderTanaLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnFolderTanaLot.Name = "BtnFolderTanaLot";
            this.BtnFolderTanaLot.Size = new System.Drawing.Size(23, 22);
            this.BtnFolderTanaLot.Text = "toolStripButton2";
            this.BtnFolderTanaLot.ToolTipText = AlneNix.MessageTranslator.TransMsg(42645);
            this.BtnFolderTanaLot.Visible = false;
            this.BtnFolderTanaLot.Click += new System.EventHandler(this.BtnFolderTanaLot_Click);
            //
            // BarWriteTana
            //
            this.BarWriteTana._AllUpOnClosing = false;
            this.BarWriteTana._Hint = "";
            this.BarWriteTana.ClickThrough = false;
            this.BarWriteTana.Dock = System.Windows.Forms.DockStyle.None;
            this.BarWriteTana.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnWriteTana,
            this.EditFileNameTanaKaki,
            this.BtnFolderTanaKaki});
            this.BarWriteTana.Location = new System.Drawing.Point(792, 1);
            this.BarWriteTana.Name = "BarWriteTana";
            this.BarWriteTana.Size = new System.Drawing.Size(35, 25);
            this.BarWriteTana.TabIndex = 17;
            this.BarWriteTana.Text = "taBar1";
            //
            // BtnWriteTana
            //
            this.BtnWriteTana._WriteSelectedRows = true;
            this.BtnWriteTana.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWriteTana.ForeColor = System.Drawing.Color.Maroon;
            this.BtnWriteTana.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWriteTana.Name = "BtnWriteTana";
            this.BtnWriteTana.Size = new System.Drawing.Size(43, 22);
            this.BtnWriteTana.Text = AlneNix.MessageTranslator.TransMsg(26237);
            this.BtnWriteTana.ToolTipText = AlneNix.MessageTranslator.TransMsg(42646);
            this.BtnWriteTana.Visible = false;
            this.BtnWriteTana.Click += new System.EventHandler(this.BtnWriteTana_Click);
            //
            // EditFileNameTanaKaki
            //
            this.EditFileNameTanaKaki.Name = "EditFileNameTanaKaki";
            this.EditFileNameTanaKaki.Size = new System.Drawing.Size(100, 25);
            this.EditFileNameTanaKaki.Visible = false;
            this.EditFileNameTanaKaki.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameTanaKaki_KeyDown);
            //
            // BtnFolderTanaKaki
            //
            this.BtnFolderTanaKaki._WriteSelectedRows = true;
            this.BtnFolderTanaKaki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnFolderTanaKaki.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.BtnFolderTanaKaki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnFolderTanaKaki.Name = "BtnFolderTanaKaki";
            this.BtnFolderTanaKaki.Size = new System.Drawing.Size(23, 22);
            this.BtnFolderTanaKaki.Text = "toolStripButton2";
            this.BtnFolderTanaKaki.ToolTipText = AlneNix.MessageTranslator.TransMsg(42647);
            this.BtnFolderTanaKaki.Visible = false;
            this.BtnFolderTanaKaki.Click += new System.EventHandler(this.BtnFolderTanaKaki_Click);
            //
            // BarWriteTanaLot
            //
            this.BarWriteTanaLot._AllUpOnClosing = false;
            this.BarWriteTanaLot._Hint = "";
            this.BarWriteTanaLot.ClickThrough = false;
            this.BarWriteTanaLot.Dock = System.Windows.Forms.DockStyle.None;
            this.BarWriteTanaLot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnWriteTanaLot,
            this.EditFileNameTanaKakiLot,
            this.BtnFolderTanaKakiLot});
            this.BarWriteTanaLot.Location = new System.Drawing.Point(792, 1);
            this.BarWriteTanaLot.Name = "BarWriteTanaLot";
            this.BarWriteTanaLot.Size = new System.Drawing.Size(35, 25);
            this.BarWriteTanaLot.TabIndex = 17;
            this.BarWriteTanaLot.Text = "taBar1Lot";
            //
            // BtnWriteTanaLot
            //
            this.BtnWriteTanaLot._WriteSelectedRows = true;
            this.BtnWriteTanaLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWriteTanaLot.ForeColor = System.Drawing.Color.Maroon;
            this.BtnWriteTanaLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWriteTanaLot.Name = "BtnWriteTanaLot";
            this.BtnWriteTanaLot.Size = new System.Drawing.Size(43, 22);
            this.BtnWriteTanaLot.Text = AlneNix.MessageTranslator.TransMsg(26237);
            this.BtnWriteTanaLot.ToolTipText = AlneNix.MessageTranslator.TransMsg(42646);
            this.BtnWriteTanaLot.Visible = false;
            this.BtnWriteTanaLot.Click += new System.EventHandler(this.BtnWriteTana_Click);
            //
            // EditFileNameTanaKakiLot
            //
            this.EditFileNameTanaKakiLot.Name = "EditFileNameTanaKakiLot";
            this.EditFileNameTanaKakiLot.Size = new System.Drawing.Size(100, 25);
            this.EditFileNameTanaKakiLot.Visible = false;
            this.EditFileNameTanaKakiLot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameTanaKakiLot_KeyDown);
            //
            // BtnFolderTanaKakiLot
            //
            this.BtnFolderTanaKakiLot._WriteSelectedRows = true;
            this.BtnFolderTanaKakiLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnFolderTanaKakiLot.Image = global::BRABERIO.Properties.Resources.Ten3;
            this.BtnFolderTanaKakiLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnFolderTanaKakiLot.Name = "BtnFolderTanaKakiLot";
            this.BtnFolderTanaKakiLot.Size = new System.Drawing.Size(23, 22);
            this.BtnFolderTanaKakiLot.Text = "toolStripButton2Lot";
            this.BtnFolderTanaKakiLot.ToolTipText = AlneNix.MessageTranslator.TransMsg(42647);
            this.BtnFolderTanaKakiLot.Visible = false;
            this.BtnFolderTanaKakiLot.Click += new System.EventHandler(this.BtnFolderTanaKakiLot_Click);
            //
            // BtnRireki
            //
            this.BtnRireki._WriteSelectedRows = true;
            this.BtnRireki.CheckOnClick = true;
            this.BtnRireki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnRireki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnRireki.Image = ((System.Drawing.Image)(resources.GetObject("BtnRireki.Image")));
            this.BtnRireki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRireki.Name = "BtnRireki";
            this.BtnRireki.Size = new System.Drawing.Size(35, 22);
            this.BtnRireki.Text = AlneNix.MessageTranslator.TransMsg(38681);
            this.BtnRireki.ToolTipText = AlneNix.MessageTranslator.TransMsg(38682);
            this.BtnRireki.Click += new System.EventHandler(this.BtnFilter_Click);
            //
            // BtnSeiban
            //
            this.BtnSeiban._WriteSelectedRows = true;
            this.BtnSeiban.CheckOnClick = true;
            this.BtnSeiban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSeiban.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSeiban.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeiban.Image")));
            this.BtnSeiban.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSeiban.Name = "BtnSeiban";
            this.BtnSeiban.Size = new System.Drawing.Size(35, 22);
            this.BtnSeiban.Text = AlneNix.MessageTranslator.TransMsg(2277);
            this.BtnSeiban.ToolTipText = AlneNix.MessageTranslator.TransMsg(38683);
            this.BtnSeiban.Click += new System.EventHandler(this.BtnFilter_Click);
            //
            // BtnOther
            //
            this.BtnOther._WriteSelectedRows = true;
            this.BtnOther.CheckOnClick = true;
            this.BtnOther.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnOther.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnOther.Image = ((System.Drawing.Image)(resources.GetObject("BtnOther.Image")));
            this.BtnOther.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnOther.Name = "BtnOther";
            this.BtnOther.Size = new System.Drawing.Size(83, 22);
            this.BtnOther.Text = AlneNix.MessageTranslator.TransMsg(45710);
            this.BtnOther.ToolTipText = AlneNix.MessageTranslator.TransMsg(45711);
            this.BtnOther.Click += new System.EventHandler(this.BtnFilter_Click);
            //
            // StockTakeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1401, 704);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Controls.Add(this.dPnlKigen);
            this.Name = "EnvTana";
            this.Text = "EnvTana";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.dPnlKigen, 0);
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
            this.BarTana.ResumeLayout(false);
            this.BarTana.PerformLayout();
            this.BarReadTana.ResumeLayout(false);
            this.BarReadTana.PerformLayout();
            this.BarReadTanaLot.ResumeLayout(false);
            this.BarReadTanaLot.PerformLayout();
            this.BarWriteTana.ResumeLayout(false);
            this.BarWriteTana.PerformLayout();
            this.BarWriteTanaLot.ResumeLayout(false);
            this.BarWriteTanaLot.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
