/*
 * Runs a grid form over the terminal answer table named by AppStartup.TrmlTbl. It narrows the grid
 * query with toolbar filters, colors answer cells, guards edits, and runs the send, receive,
 * bulk-answer, divide, re-request and apply-to-receipt operations. Toolbar clicks go through
 * ButtonClick, and the timer goes through TimerStarted_Tick into the static ReceiveDt_Static. The
 * static fields DataExchange, MailSender, NowReceiving and This_Static are shared by the timer
 * path and every form instance. MailSender is only created inside ReceiveDt_Static, so the send
 * branch calls mod(false) before Make2UpFormat. HenkoShitei and moe hand rows one at a time to
 * ApplyToReceipt, which writes through the receipt form held by ClickInvoker.JReceFrm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Overrides the DataEntryForm hooks for load, SQL preparation, cell formatting, calculated
    /// fields, key handling, validation and update checks. Each override calls its base method, and
    /// then adds the terminal-table rules on top.
    /// </summary>
    public class TerminalForm : DataEntryForm
    {

        #region 静的変数・メソッド

        public static TerminalForm Frm;
        /// <summary>
        /// Created on demand by ReceiveDt_Static, so the timer-driven receive can call the instance
        /// helpers IKakunin, RecAllUpdate and Zero_Cust_Ans even when no form of this type is open.
        /// </summary>
        public static TerminalForm This_Static;
        public static Type FormType = typeof(TerminalForm);
        /// <summary>
        /// These three static fields take their values once, when the type is first initialized. If
        /// AppStartup reassigns these members later, the static receive path keeps the earlier
        /// objects.
        /// </summary>
        static InventoryCalculator StaticDb = AppStartup.LedgerDb;
        static AlneNix.AppSettings StaticSettings = AppStartup.Network;
        static AppUtilities StaticUtil = AppStartup.Ui;

        /// <summary>
        /// Picks the condition MakeWhereStr returns. Every member has its own case there.
        /// wWithOutSetTran yields an empty condition, and the key-based members read their values
        /// from the passed record.
        /// </summary>
        public enum TMakeWhereStrType
        {
            wWithOutSetTran,
            wWithOutDtNoNeedAns,
            wWithoutRfAgain,
            wNotAnsYet,
            wAnsed,
            wPorderPEda,
            wUnique,
            wGroup,
            wOriginal
        };

        /// <summary>
        /// Re-entrancy flag for ReceiveDt_Static. While it is true, another call returns true at
        /// once without touching mail or the database. The finally blocks in ReceiveDt_Static and
        /// mod reset it to false.
        /// </summary>
        public static bool NowReceiving = false;

        /// <summary>
        /// Shared by all instances and created lazily, both by ReceiveDt_Static and at the top of
        /// ButtonClick. Any path that uses it must run after one of those two.
        /// </summary>
        static OrderDataExchange DataExchange;
        /// <summary>
        /// Created once on the first successful InitMail in ReceiveDt_Static, and set back to null
        /// when that init fails so the next call retries. Make2UpFormat reads it without creating
        /// it.
        /// </summary>
        static MailDispatcher MailSender;

        #endregion

        #region メンバ変数

        #region メイン
        /// <summary>
        /// The same object is also stored in the base class's Lib in the constructor, so the base
        /// class and this form share one library instance.
        /// </summary>
        public TerminalFormLib FrmLib;
        /// <summary>
        /// Guard used only by Make2UpFormat. If it is already set, no CSV is written and no mail is
        /// sent.
        /// </summary>
        public bool NowSending;
        #endregion
        #region 回答状態
        /// <summary>
        /// These drop-down items are built in Each_Load and not in InitializeComponent. They stay
        /// null until load, which is why PrepareSQL tests BtnBoth, BtnFSAll and BtnRSBoth for null
        /// before reading filter captions.
        /// </summary>
        MacroMenuItem BtnBoth;
        MacroMenuItem BtnNoReturn;
        MacroMenuItem BtnReturn;
        MacroMenuItem BtnNeed;
        MacroMenuItem BtnNoAns;
        MacroMenuItem BtnNoTrn;
        #endregion
        #region 絞り込み
        MacroMenuItem BtnFSAll;
        MacroMenuItem BtnFSDivide;
        MacroMenuItem BtnFSDivideSent;
        MacroMenuItem BtnFSNotDone;
        MacroMenuItem BtnFSNotAMot;
        #endregion
        #region 再回収指示
        MacroMenuItem BtnRSBoth;
        MacroMenuItem BtnRSKaku;
        MacroMenuItem BtnRSNaiji;
        #endregion
        #region 再送再受信
        /// <summary>
        /// Set by BtnAgain_Click when a re-send or re-receive search runs, and read by BtnDo_Click.
        /// AgainDateTime stays 0 until a search succeeds, and BtnDo_Click refuses to act while it
        /// is 0.
        /// </summary>
        string AgainCustName;
        string AgainDateStr;
        decimal AgainDateTime;
        #endregion

        #region コントロール
        private System.ComponentModel.IContainer components = null;
        private StatefulToolStrip tBar1;
        private MacroButton BtnSend;
        private ToolStripSeparator toolStripSeparator1;
        private MacroButton BtnSame;
        private MacroButton BtnDivide;
        private ToolStripSeparator toolStripSeparator2;
        private MacroButton BtnDoRef;
        private StatefulToolStrip tBar3;
        private MacroButton BtnDiference;
        private MacroButton BtnCheckErr;
        private ToolStripSeparator toolStripSeparator3;
        private TransactionPanel DblPanelReSendReceive;
        private TabControl TabCont;
        private TabPage TabReSend;
        private MacroButton2 BtnSendAgain;
        private TextBoxWithLabel EditSendAgainDate;
        private TextBoxWithLabel EditSendAgainCustName;
        private TabPage TabReReceive;
        private MacroButton2 BtnReceveAgain;
        private TextBoxWithLabel EditReceiveAgainDate;
        private TextBoxWithLabel EditReceiveAgainCustName;
        private MacroButton BtnSetCmmd;
        private ToolStripSeparator toolStripSeparator5;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private MacroButton BtnAgain;
        private MacroButton BtnHenkou;
        private SingleButtonToolBar BarSonota;
        private MacroButton BtnReSendRecv;
        private ToolStripSeparator toolStripSeparator7;
        private MacroButton BtnMinWID;
        private ToolStripTextBox EditWID;
        private MacroButton BtnRecv;
        private RadioButtonGroup RadioReDo;
        private MacroButton BtnMaster;
        private MacroDropDownButton BtnDState;
        private MacroDropDownButton BtnRStatus;
        private MacroDropDownButton BtnRefState;
        #endregion

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The layout flags are set before InitializeComponent builds the controls. The library
        /// object is assigned afterwards.
        /// </summary>
        public TerminalForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseBarDesName = false;
            FrmCnt.TimerStartedInterval = 100;

            InitializeComponent();

            FrmLib = new TerminalFormLib();
            Lib = FrmLib;
        }
        #endregion

        #region イベントハンドラ

        #region 初期化

        /// <summary>
        /// Finishes setup that the designer does not do. It builds the three filter drop-downs,
        /// wires the panel and grid events, and binds the hint keys to the same buttons that
        /// TX00_KeyDown triggers.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Removes the base navigator's Put and Cancel buttons from the main data house.
            MainDh.DeleteNVBtns(new List<string>() { "Put", "Cancel" });
            BarSonota.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            #region <回答状態>
            BtnBoth = new MacroMenuItem();
            BtnNoReturn = new MacroMenuItem();
            BtnReturn = new MacroMenuItem();
            BtnNeed = new MacroMenuItem();
            BtnNoAns = new MacroMenuItem();
            BtnNoTrn = new MacroMenuItem();
            BtnBoth.Text = MessageTranslator.TransMsg(41572);
            BtnNoReturn.Text = MessageTranslator.TransMsg(41643);
            BtnReturn.Text = MessageTranslator.TransMsg(41657);
            BtnNeed.Text = MessageTranslator.TransMsg(41644);
            BtnNoAns.Text = MessageTranslator.TransMsg(41645);
            BtnNoTrn.Text = MessageTranslator.TransMsg(41646);
            BtnBoth.Name = "BtnBoth";
            BtnNoReturn.Name = "BtnNoReturn";
            BtnReturn.Name = "BtnReturn";
            BtnNeed.Name = "BtnNeed";
            BtnNoAns.Name = "BtnNoAns";
            BtnNoTrn.Name = "BtnNoTrn";
            this.BtnDState.DropDownItems.Add(this.BtnBoth);
            this.BtnDState.DropDownItems.Add(this.BtnNoReturn);
            this.BtnDState.DropDownItems.Add(this.BtnReturn);
            this.BtnDState.DropDownItems.Add(this.BtnNeed);
            this.BtnDState.DropDownItems.Add(this.BtnNoAns);
            this.BtnDState.DropDownItems.Add(this.BtnNoTrn);
            // The first item's Tag keeps the drop-down's initial caption. Choosing that item, or
            // On_BtnAll_Click, puts the caption back. PrepareSQL applies a filter only when the
            // caption equals one of the other items' text, so a restored caption adds no
            // condition.
            BtnBoth.Tag = BtnDState.Text;
            #endregion

            #region <絞り込み>
            BtnFSAll = new MacroMenuItem();
            BtnFSDivide = new MacroMenuItem();
            BtnFSDivideSent = new MacroMenuItem();
            BtnFSNotDone = new MacroMenuItem();
            BtnFSNotAMot = new MacroMenuItem();
            BtnFSAll.Text = MessageTranslator.TransMsg(41572);
            BtnFSDivide.Text = MessageTranslator.TransMsg(41658);
            BtnFSDivideSent.Text = MessageTranslator.TransMsg(41647);
            BtnFSNotDone.Text = MessageTranslator.TransMsg(41573);
            BtnFSNotAMot.Text = MessageTranslator.TransMsg(41574);
            BtnFSAll.Name = "BtnFSAll";
            BtnFSDivide.Name = "BtnFSDivide";
            BtnFSDivideSent.Name = "BtnFSDivideSent";
            BtnFSNotDone.Name = "BtnFSNotDone";
            BtnFSNotAMot.Name = "BtnFSNotAMot";
            this.BtnRefState.DropDownItems.Add(this.BtnFSAll);
            this.BtnRefState.DropDownItems.Add(this.BtnFSDivide);
            this.BtnRefState.DropDownItems.Add(this.BtnFSDivideSent);
            this.BtnRefState.DropDownItems.Add(this.BtnFSNotDone);
            this.BtnRefState.DropDownItems.Add(this.BtnFSNotAMot);
            // Same pattern as BtnBoth: the Tag on the first item holds the caption that means no
            // filter.
            BtnFSAll.Tag = BtnRefState.Text;
            #endregion

            #region <再回収指示>
            BtnRSBoth = new MacroMenuItem();
            BtnRSKaku = new MacroMenuItem();
            BtnRSNaiji = new MacroMenuItem();
            BtnRSBoth.Text = MessageTranslator.TransMsg(41475);
            BtnRSKaku.Text = MessageTranslator.TransMsg(41478);
            BtnRSNaiji.Text = MessageTranslator.TransMsg(41479);
            BtnRSBoth.Name = "BtnRSBoth";
            BtnRSKaku.Name = "BtnRSKaku";
            BtnRSNaiji.Name = "BtnRSNaiji";
            this.BtnRStatus.DropDownItems.Add(this.BtnRSBoth);
            this.BtnRStatus.DropDownItems.Add(this.BtnRSKaku);
            this.BtnRStatus.DropDownItems.Add(this.BtnRSNaiji);
            // Same pattern as BtnBoth: the Tag on the first item holds the caption that means no
            // filter.
            BtnRSBoth.Tag = BtnRStatus.Text;
            #endregion

            #region イベント設定
            // The panel's Do button runs the re-send or re-receive action. RowEnter toggles which
            // answer columns are editable for the row being entered.
            DblPanelReSendReceive.BtnDo.Click += new EventHandler(this.BtnDo_Click);
            this.MainDh.Grid.RowEnter += new DataGridViewCellEventHandler(this.Grid_RowEnter);
            #endregion

            // These hint keys match the key-to-button mapping in TX00_KeyDown: main, sub, post,
            // search and copy keys trigger send, receive, apply, bulk answer and divide.
            SystemSettings.SetHint(this.BtnSend, SystemSettings.KeyMainBtn);
            SystemSettings.SetHint(this.BtnRecv, SystemSettings.KeySubBtn);
            SystemSettings.SetHint(this.BtnDoRef, SystemSettings.KeyPost);
            SystemSettings.SetHint(this.BtnSame, SystemSettings.KeySearch);
            SystemSettings.SetHint(this.BtnDivide, SystemSettings.KeyCopy);

            MainForm6.Instance.lblReceived.Visible = false;
        }
        #endregion
        #region 一覧フォームを表示したら
        /// <summary>
        /// 一覧フォームを表示したら
        /// </summary>
        public override void Each_AfterShown()
        {
            // The toggle filters are cleared before base.Each_AfterShown runs, so anything the
            // base class does afterwards sees them off.
            BtnDiference.Checked = false;
            BtnAgain.Checked = false;
            BtnMinWID.Checked = false;
            base.Each_AfterShown();
        }
        #endregion
        #region PrepareSQL
        /// <summary>
        /// 親フォーム独自のSQL文を追加して絞り込めるイベント
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // Runs the base preparation first. Each active filter is then joined to WhereStr with
            // SqlHelper.BetweenAnd, and the conditions use the main table alias t.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);


            if (BtnDiference.Checked)//差分あるもの
            {
                // Keeps rows where a nonzero answered quantity differs from the received quantity,
                // or where a set answer date differs from the requested date RNDATE.
                WhereStr = SqlHelper.BetweenAnd(WhereStr, string.Format("(t.ACVOL<>0 and t.RCVOL<>t.ACVOL or {0} and t.RNDATE<>t.ANDATE)",
                    SqlHelper.IsNotNull("t.ANDATE", false)));
            }
            if (BtnMinWID.Checked)
            {
                // An empty box is treated as 1, so the filter becomes t.WID>=1.
                if (TextExtensions.isNull(EditWID.Text))
                {
                    EditWID.Text = "1";
                }
                int NowKsu;
                // When the text is not an integer, the method shows a message and returns. The
                // error, drop-down and BtnAgain conditions below are then not added to this query.
                if (!int.TryParse(EditWID.Text, out NowKsu))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(41357), null, null);
                    return;
                }

                // The text is appended as typed once it has parsed. For example, "3" adds
                // t.WID>=3.
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "t.WID>=" + EditWID.Text);
            }
            // Keeps rows that carry any answer error or error state text.
            if (BtnCheckErr.Checked)
            {
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "(" + SqlHelper.IsNotNull("t.ANSERR", false) + " or "
                                                       + SqlHelper.IsNotNull("t.ERRSTATE", false) + ")");
            }
            // Each branch picks its condition by comparing the drop-down's caption with a menu
            // item's text. Every branch also excludes the REFSTATE values in RefStateNotInAMotSQL,
            // after renaming the column to t.REFSTATE.
            if (BtnBoth != null)
            {
                if (BtnDState.Text == BtnNoReturn.Text)
                {
                    // Rows that are not "NAns" and have been received but not yet answered, that
                    // is RDATETIME set and ADATETIME still 0.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("t.DSTATE", SqlHelper.MojiIns("NAns")) + " and " +
                        OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + " and (t.RDATETIME<>0 and t.ADATETIME=0)");

                }
                else if (BtnDState.Text == BtnReturn.Text)
                {
                    // Rows that have both a receive and an answer timestamp.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, "t.RDATETIME<>0 and t.ADATETIME<>0  and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
                else if (BtnDState.Text == BtnNeed.Text)
                {
                    // All rows except "NAns" ones, whatever their timestamps.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("t.DSTATE", SqlHelper.MojiIns("NAns")) + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
                else if (BtnDState.Text == BtnNoAns.Text)
                {
                    // Only rows whose DSTATE is "NAns".
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, "t.DSTATE=" + SqlHelper.MojiIns("NAns") + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
                else if (BtnDState.Text == BtnNoTrn.Text)
                {
                    // Answered rows whose COMSTATE is not "TrRv" or is null.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("t.COMSTATE", SqlHelper.MojiIns("TrRv")) + " and t.RDATETIME<>0 and t.ADATETIME<>0 and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
            }
            // Filters on the divide state in REFSTATE. "Div" rows are split either into unanswered
            // rows or into all received rows.
            if (BtnFSAll != null)
            {
                if (BtnRefState.Text == BtnFSDivide.Text)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr,
                        "(" + SqlHelper.NotEqOrNull("t.DSTATE", SqlHelper.MojiIns("NAns")) + " and t.REFSTATE=" + SqlHelper.MojiIns("Div") + " and t.RDATETIME<>0 and t.ADATETIME=0 and t.ADATETIME=0 and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + ")");
                }
                else if (BtnRefState.Text == BtnFSDivideSent.Text)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr,
                        "(" + SqlHelper.NotEqOrNull("t.DSTATE", SqlHelper.MojiIns("NAns")) + " and t.REFSTATE=" + SqlHelper.MojiIns("Div") + " and t.RDATETIME<>0 and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + ")");
                }
                else if (BtnRefState.Text == BtnFSNotDone.Text)
                {
                    // Rows whose REFSTATE is not yet "Done", or is null.
                    WhereStr = SqlHelper.BetweenAnd(WhereStr,
                        "(" + SqlHelper.NotEqOrNull("t.REFSTATE", SqlHelper.MojiIns("Done")) + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + ")");
                }
                else if (BtnRefState.Text == BtnFSNotAMot.Text)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr,
                        "(" + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE") + ")");
                }
            }
            // Two choices: RSTATUS 0, or RSTATUS equal to the configured
            // SystemSettings.NaijiStatus. The first item leaves the query as it is.
            if (BtnRSBoth != null)//再回収指示
            {
                if (BtnRStatus.Text == BtnRSKaku.Text)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, "t.RSTATUS=0 and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
                else if (BtnRStatus.Text == BtnRSNaiji.Text)
                {
                    WhereStr = SqlHelper.BetweenAnd(WhereStr, "t.RSTATUS=" + SystemSettings.NaijiStatus.ToString() + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t.REFSTATE"));
                }
            }

            if (BtnAgain.Checked)//再送再受信指示-重複データ
            {
                // Inserts "distinct" right after the first "select", found without regard to case.
                // The +6 is the length of "select", so "select t.*" becomes "select distinct
                // t.*". This removes the duplicate t rows the join below can produce.
                SelectStr = SelectStr.Insert(TextExtensions.Pos(SelectStr.ToLower(), "select", false) + 6, " distinct ");
                // Pairs each row with related rows of the same PORDER and IBAN. For KBAN=0 the
                // partner matches on PEDA, or on ORGNUM equal to its PEDA. For KBAN>0 it matches
                // on PEDA and on KBAN, or on ORGNUM equal to its KBAN. The second rule is the
                // ORGNUM that DivideAnswerResult sets.
                FromStr = FromStr + " left join " + AppStartup.TrmlTbl + " t2 on \r\n" +
                          "t.PORDER=t2.PORDER and t.IBAN=t2.IBAN and (t.ORGNUM=t2.PEDA or t2.PEDA=t.PEDA) and t.KBAN=t2.KBAN and t2.KBAN=0\r\n" +
                          "or\r\n"
                          + "t.PORDER=t2.PORDER and t.IBAN=t2.IBAN and t.PEDA=t2.PEDA and (t.ORGNUM=t2.KBAN or t2.KBAN=t.KBAN) and t2.KBAN>0";

                // Only rows with a partner whose REFSTATE is "Agin" or "Hen" are kept. ReOrderDisp
                // creates "Hen" rows.
                WhereStr = SqlHelper.BetweenAnd(WhereStr, "t2.REFSTATE in (" + SqlHelper.MojiIns("Agin") + "," + SqlHelper.MojiIns("Hen") + ")");
                // Groups the rows by key, with the newest REQUESTAGAIN first, when sorted
                // descending as text.
                OrderByStr = " order by t.PORDER,t.PEDA,t.KBAN,t.IBAN,t.REQUESTAGAIN desc";
            }
        }

        /// <summary>
        /// Runs for the toggle buttons. Turning a toggle on unchecks the base "all" button and sets
        /// DoSelect. The grid is redisplayed in both directions, so turning a toggle off also
        /// refreshes it.
        /// </summary>
        void FilterButton_Click(object sender, EventArgs e)
        {
            if (sender is MacroButton && (sender as MacroButton).Checked)
            {
                this.ActiveDh.BtnAll.Checked = false;
                ActiveDh.DoSelect = true;
            }
            Redisplay(0);
        }

        /// <summary>
        /// Handles all three filter drop-downs. An item with a Tag is the first item and restores
        /// the no-filter caption. Any other item becomes the caption and unchecks the "all" button.
        /// The toolbar is then re-sorted and the grid reloaded, and PrepareSQL reads the new
        /// caption.
        /// </summary>
        void FilterDropDown_ItemClicked(object sender, ToolStripItemClickedEventArgs e)  // <回答状態,絞り込み,再回収指示>
        {
            if (sender is MacroDropDownButton)
            {
                var ss = sender as MacroDropDownButton;
                if (e.ClickedItem.Tag != null)
                {
                    ss.Text = e.ClickedItem.Tag.ToString();
                }
                else
                {
                    ss.Text = e.ClickedItem.Text;
                    this.ActiveDh.BtnAll.Checked = false;
                    ActiveDh.DoSelect = true;
                }
                ClickInvoker.SortToolBar(this, PnlHeader);
                Redisplay(0);
            }
        }
        /// <summary>
        /// Resets every filter this form adds before the base "all" handling reloads. The Tags it
        /// reads are set in Each_Load, so this handler relies on load having run.
        /// </summary>
        public override void On_BtnAll_Click(object sender, EventArgs e)
        {
            BtnDState.Text = BtnBoth.Tag.ToString();
            BtnRefState.Text = BtnFSAll.Tag.ToString();
            BtnRStatus.Text = BtnRSBoth.Tag.ToString();
            BtnDiference.Checked = false;
            BtnMinWID.Checked = false;
            BtnCheckErr.Checked = false;
            BtnAgain.Checked = false;
            base.On_BtnAll_Click(sender, e);
            ClickInvoker.SortToolBar(this, PnlHeader);
        }

        #endregion

        #region 表示セルの書式
        /// <summary>
        /// 表示セルの書式
        /// </summary>
        public override void Call_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the main grid is formatted here. Other grids get only the base formatting.
            base.Call_CellFormatting(sender, e);
            if (!(sender is EnhancedGrid) || sender != (object)MainDh.Grid)
                return;
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            EnhancedGrid g = (EnhancedGrid)sender;

            #region DSTATEがNAns(回答なし)の行
            // For "NAns" rows, the answer columns show OrderDataExchange.DtNoAnsStr in place of
            // their value. The early return skips every other rule below for these rows.
            if (g["DSTATE", row].Value.ToString() == "NAns")
            {
                if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ANDATE", "ACVOL", "ADATETIME", "AHITO", "TRANFILE" })) //回答日,回答数量,回答日時,回答者,添付ファイル
                {
                    e.Value = OrderDataExchange.DtNoAnsStr;
                }
                return;
            }
            #endregion

            #region ANSERR
            // Paints the cell red when COMSTATE is "Err", or when ANSERR or ERRSTATE holds text.
            // The color is set on the cell's Style, so it stays after this event.
            if ((TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "COMSTATE" }) && g[col, row].Value.ToString() == "Err")
                || (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ANSERR" }) && TextExtensions.isNotNull(g[col, row].Value.ToString()))
                || (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ERRSTATE" }) && TextExtensions.isNotNull(g[col, row].Value.ToString())))
            {
                e.Value = g[col, row].Value;
                g[col, row].Style.BackColor = Color.Red;
            }
            #endregion

            #region ANDATE
            // cANDATE and cACVOL collect a color and are applied at the end. SystemColors.Window
            // means no color, so later rules in this method can still replace the choice first.
            Color cANDATE = SystemColors.Window;
            if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ANDATE" }))//欄色
            {
                if (g["DSTATE", row].Value.ToString() == "NAns")//回答なしは色を付けない
                {
                    cANDATE = AppGlobals.NoFixReadOnlyColor;
                    g["AHITO", row].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                    g["NOTE", row].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
                }
                else if (TextExtensions.isNotNull(g[col, row].Value.ToString()) && g["RNDATE", row].Value.ToString() != g[col, row].Value.ToString())//回収納期-回答納期
                {
                    if (g["REFSTATE", row].Value.ToString() == "AMot")
                    {
                        cANDATE = AppGlobals.WDifMotoColorSCM;
                    }
                    else
                    {
                        cANDATE = AppGlobals.WDifValColorSCM;
                    }
                }
                // For price-answer states in DtPriceSet, an answer date with a zero APRICE marks
                // the price cell with NeedColor.
                if (TextExtensions.isNotNull(g[col, row].Value) && TextExtensions.In(g["DSTATE", row].Value.ToString(), OrderDataExchange.DtPriceSet))//回答価格
                {
                    if (UiMessages.ConvD(g["APRICE", row].Value) == 0)
                    {
                        g["APRICE", row].Style.BackColor = AppGlobals.NeedColor;
                    }
                }
            }
            #endregion

            #region ACVOL
            Color cACVOL = SystemColors.Window;
            if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ACVOL" }))//欄色
            {
                if (g["DSTATE", row].Value.ToString() == "NAns")//回答なしは色を付けない
                {
                    cACVOL = AppGlobals.NoFixReadOnlyColor;
                }
                else if (g[col, row].Value.ToString() != "0" && g["RCVOL", row].Value.ToString() != g[col, row].Value.ToString())//回収数-回答数量
                {
                    if (g["REFSTATE", row].Value.ToString() == "AMot")
                    {
                        cACVOL = AppGlobals.WDifMotoColorSCM;
                    }
                    else
                    {
                        cACVOL = AppGlobals.WDifValColorSCM;
                    }
                }
                else if (g["REFSTATE", row].Value.ToString() == "Div")//参照区分=分割
                {
                    cACVOL = AppGlobals.NeedAnsColoSCM;
                }
                if (0 != UiMessages.ConvD(g[col, row].Value) && TextExtensions.In(g["DSTATE", row].Value.ToString(), OrderDataExchange.DtPriceSet))//回答価格
                {
                    if (UiMessages.ConvD(g["APRICE", row].Value) == 0)
                    {
                        g["APRICE", row].Style.BackColor = AppGlobals.NeedColor;
                    }
                }
            }
            #endregion

            #region ADATETIME
            if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ADATETIME" }))//回答日時
            {
                // An answer timestamp of 0 means not answered, so it is shown blank and not as 0.
                if (g[col, row].Value.ToString() == "0")
                {
                    e.Value = "";
                }
            }
            #endregion
            // For rows other than "AMot", a REQUESTAGAIN that begins with "Agin" overrides the
            // ACVOL and ANDATE colors chosen above, because cACVOL and cANDATE are only applied
            // afterwards.
            if (g["REFSTATE", row].Value.ToString() != "AMot")
            {
                if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ACVOL" }) && TextExtensions.Substr(g["REQUESTAGAIN", row].Value.ToString(), 0, 4) == "Agin")//変更
                {
                    cACVOL = AppGlobals.HenkouColorSCM;
                }
                if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ANDATE" }) && TextExtensions.Substr(g["REQUESTAGAIN", row].Value.ToString(), 0, 4) == "Agin")//変更
                {
                    cANDATE = AppGlobals.HenkouColorSCM;
                }
                if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "APRICE" }) && TextExtensions.In(g["DSTATE", row].Value.ToString(), OrderDataExchange.DtPriceSet) && TextExtensions.Substr(g["REQUESTAGAIN", row].Value.ToString(), 0, 4) == "Agin")//回答価格
                {
                    g[col, row].Style.BackColor = AppGlobals.HenkouColorSCM;
                }
                // The REFSTATE cell gets a translated marker. An unanswered row also gets
                // NeedAnsColoSCM. A display value "Div" becomes "Div<marker>", and an empty value
                // becomes just the marker.
                if (g["DSTATE", row].Value.ToString() != "NAns" && TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "REFSTATE" }))
                {
                    string blinkstr = "";
                    if (UiMessages.ConvD(g["ADATETIME", row].Value) == 0)
                    {
                        g[col, row].Style.BackColor = AppGlobals.NeedAnsColoSCM;
                        blinkstr = MessageTranslator.TransMsg(41503);
                    }
                    else
                    {
                        blinkstr = MessageTranslator.TransMsg(41059);
                    }
                    if (TextExtensions.isNotNull(blinkstr))
                    {
                        if (TextExtensions.isNotNull(e.Value.ToString()))
                        {
                            e.Value = e.Value.ToString() + "<" + blinkstr + ">";
                        }
                        else
                        {
                            e.Value = blinkstr;
                        }
                    }
                }
            }

            // The collected colors are written last, so the "Agin" overrides above win over the
            // difference colors.
            if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ACVOL" }) && cACVOL != SystemColors.Window)//欄色
            {
                g[col, row].Style.BackColor = cACVOL;
            }
            if (TextExtensions.In(g.Columns[col].DataPropertyName, new string[] { "ANDATE" }) && cANDATE != SystemColors.Window)//欄色
            {
                g[col, row].Style.BackColor = cANDATE;
            }
        }
        #endregion

        #region On_CalcFields
        /// <summary>
        /// For grid rows StartRow up to, but not including, LastRow, this maps each grid index to
        /// its data row. It colors error rows and AMot-set rows, and syncs NAME and NOUBANAME with
        /// the item and customer masters. Each sync updates the database directly by primary key
        /// and also writes the new value into the grid.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
            TItemMemoryRc Itm = new TItemMemoryRc();
            TCustRc CstR = new TCustRc();

            for (int i = StartRow; i < LastRow; i++)
            {
                int row = g.GetDtRowIndex(i);
                {
                    if (MainData.GetStr("COMSTATE", row) == "Err"
                        || TextExtensions.isNotNull(MainData.GetStr("ANSERR", row))
                        || TextExtensions.isNotNull(MainData.GetStr("ERRSTATE", row)))
                    {//エラー部分はエラー色に
                        g.Rows[i].DefaultCellStyle.BackColor = AppGlobals.ErrColorSCM;
                    }
                }
                // Rows whose REFSTATE is in RfAMotSet get gray text.
                if (TextExtensions.In(g["REFSTATE", i].Value.ToString(), OrderDataExchange.RfAMotSet))
                {//回収済みのものは灰色
                    g.Rows[i].DefaultCellStyle.ForeColor = AppGlobals.Gray7;
                }
                // The row state is saved before the grid writes below. Those writes would
                // otherwise leave a row that was Unchanged marked Modified.
                var SaveRowState = Db.Table.Rows[row].RowState;
                string KeyWhere = Db.MakeWhereByPrimaryKey(false, Db.Table.Rows[row], "", false);
                string NAME = MainData.GetStr("NAME", row);
                SqlHelper.GetItemRc(MainData.GetStr("CODE", row), "", ref Itm, "", true);
                // Only runs when the master has the code. A code with no master leaves the stored
                // NAME as it is.
                if (TextExtensions.isNotNull(Itm.Code) && NAME != Itm.Name)
                {//品名マスターの物と違う時は修正
                    SqlHelper.ExeSQLNoInputDate("update " + Db.tName + " set NAME=" + SqlHelper.MojiIns(Itm.Name) + KeyWhere);
                    g["NAME", i].Value = Itm.Name;
                }
                string NOUBANAME = MainData.GetStr("NOUBANAME", row);
                SqlHelper.GetCustRc(MainData.GetStr("NOUBA", row), ref CstR, true, true);
                // Only runs when the customer master has a record for NOUBA and its name differs.
                if (TextExtensions.isNotNull((CstR.Cust)) && NOUBANAME != CstR.CName)
                {//顧客マスターの名前と違う時は修正
                    SqlHelper.ExeSQLNoInputDate("update " + Db.tName + " set NOUBANAME=" + SqlHelper.MojiIns(CstR.CName) + KeyWhere);
                    g["NOUBANAME", i].Value = CstR.CName;
                }
                // An Unchanged row turned Modified only by the writes above is accepted again. For
                // example, a row that changed only its NAME sync goes back to Unchanged, so the
                // form does not treat it as a user edit.
                if (TextExtensions.In(SaveRowState, new[] { DataRowState.Unchanged })
                    && TextExtensions.In(Db.Table.Rows[row].RowState, new[] { DataRowState.Modified }))
                {//フィールドの変化でModifiedに代わるのはNGなのでこうしておく
                    Db.Table.Rows[row].AcceptChanges();
                }
            }

        }
        #endregion

        #endregion

        #region Keyイベント

        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            // The up, down and page key flag is recorded before any command key is handled. Each
            // command key clicks its toolbar button and returns, so the base handler does not also
            // process that key.
            if (KeyCancel)
                return;
            //↑、↓のキーを押したことを記録しておく
            UpDownKeyPressed = TextExtensions.In(e.KeyCode, new Keys[] { Keys.Down, Keys.Up, Keys.Next, Keys.Prior });

            //コマンドキーによるボタンクリック
            if (e.KeyCode == SystemSettings.KeyMainBtn)
            {
                ClickInvoker.ClickV(BtnSend, ref e);
                return;
            }
            else if (e.KeyCode == SystemSettings.KeySubBtn)
            {
                ClickInvoker.ClickV(BtnRecv, ref e);
                return;
            }
            else if (e.KeyCode == SystemSettings.KeyPost)
            {
                ClickInvoker.ClickV(BtnDoRef, ref e);
                return;
            }
            else if (e.KeyCode == SystemSettings.KeySearch)
            {
                ClickInvoker.ClickV(BtnSame, ref e);
                return;
            }
            else if (e.KeyCode == SystemSettings.KeyCopy)
            {
                ClickInvoker.ClickV(BtnDivide, ref e);
                return;
            }
            base.TX00_KeyDown(sender, e);
        }

        #endregion

        #region 補助

        #region 回答日が休日だったら訂正する
        /// <summary>
        /// 回答日が休日チェック。訂正を選んだらtrue
        /// </summary>
        /// <param name="AllData"></param>
        /// <returns></returns>
        bool AnstDateHolidayChk(DataRowEditor AllData)
        {

            // Active only when AppGlobals.TextReadWrite is off and the setting is 1 or 2.
            // ApplyToReceipt turns TextReadWrite on while it writes, so this form does not prompt
            // during those writes. Setting 2 flags week values 1 and 7, and setting 1 flags only
            // 1. The value comes from UiMessages.GetWeek on the first 8 characters of ANDate.
            if (!AppGlobals.TextReadWrite && TextExtensions.In(SystemSettings.CheckANDateHolidayTrml, new int[] { 1, 2 }))
            {
                string chkdate = TextExtensions.Substr(AllData.ANDate, 0, 8);
                int week = UiMessages.GetWeek(chkdate);
                if ((SystemSettings.CheckANDateHolidayTrml == 2 && TextExtensions.In(week, new int[] { 1, 7 })) ||
                     (SystemSettings.CheckANDateHolidayTrml == 1 && TextExtensions.In(week, new int[] { 1 })))
                {
                    // On Yes, ANDate is reloaded through GetStr with the flag set (only when an
                    // original row exists), and the row edit is cancelled through the navigator's
                    // Cancel button. On No, the entered date is kept and the method returns false.
                    if (UiMessages.InputQuery("", MessageTranslator.TransMsg(41936) + "\r\n" + MessageTranslator.TransMsg(41937) + "\r\n\r\n" + MessageTranslator.TransMsg(41938)
                                              , new[] { DialogButton.Yes, DialogButton.No
                                              }, null) == DialogButton.Yes)
                    {

                        if (AllData.HaveOrgRow)
                        {
                            AllData.ANDate = AllData.GetStr("ANDATE", true);
                        }
                        ClickInvoker.Click(ActiveDh.nvCancel, true);
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region 独自チェック
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)//入力チェック
        {
            // The answerer is stamped with the current user on every validated field, before any
            // check, so even a failed or cancelled edit has already set AHito.
            AllData.AHito = AppGlobals.MyUserName;

            if (FName == "ANDATE")
            {
                if (AnstDateHolidayChk(AllData))
                {
                    return false;
                }
            }

            return base.EachValidatingChk(AllData, FName, FVal, ref ErrStr);
        }
        #endregion
        #region EachCheckUpdateRecord
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Runs the base check first, then the holiday prompt, which sets Cancel when the user
            // chooses to correct the date. For existing rows that are sent, received, "NAns" or in
            // RfAMotSet, only a change to CMMD alone may be saved.
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
            if (AnstDateHolidayChk(Dh.Database))
            {
                koushinMode = AppGlobals.TKoushinMode.Cancel;
            }
            if (!NewRecord)
            {
                if (TextExtensions.In(Dh.Database.ComState, new[] { "Sent", "TrRv" }) //送信済み
                    || TextExtensions.In(Dh.Database.DState, new[] { "NAns" })//回答なし
                    || TextExtensions.In(Dh.Database.RefState, OrderDataExchange.RfAMotSet))//回収済み
                {
                    var Changeds = Dh.Database.GetChangedFieldList();
                    // Examples: changes {"CMMD"} pass; {"CMMD","NOTE"} fail because the count is
                    // over 1; {"NOTE"} fails, and so does an empty change list, because neither
                    // contains CMMD.
                    if (Changeds.Count > 1 || !Changeds.Contains("CMMD"))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(41659) + "\r\n" + MessageTranslator.TransMsg(41660), null, null);
                        koushinMode = AppGlobals.TKoushinMode.Cancel;
                    }
                }
            }
        }
        #endregion

        #region WHERE文生成

        /// <summary>
        /// 種類に応じたWHERE条件を作る
        /// </summary>
        public string MakeWhereStr(TMakeWhereStrType WhereStrType, DataRowEditor TrmlRc, string BetuName1, string BetuName2, bool SetAnd)
        {
            // UiMessages.AddPeriod prepares the alias, so passing "t" gives columns such as
            // t.DSTATE, and "" gives bare column names. The cases that read TrmlRc need a record.
            // The callers that pass null use only wWithOutSetTran, wWithOutDtNoNeedAns, wNotAnsYet
            // and wAnsed.
            string SqlAndStr = "";
            BetuName1 = UiMessages.AddPeriod(BetuName1);
            BetuName2 = UiMessages.AddPeriod(BetuName2);
            switch (WhereStrType)
            {
                case TMakeWhereStrType.wWithOutSetTran:
                    SqlAndStr = "";
                    break;
                case TMakeWhereStrType.wWithOutDtNoNeedAns:
                    SqlAndStr = SqlHelper.NotEqOrNull(BetuName1 + "DSTATE", SqlHelper.MojiIns("NAns"));
                    break;
                case TMakeWhereStrType.wWithoutRfAgain:
                    SqlAndStr = SqlHelper.NotEqOrNull(BetuName1 + "REFSTATE", SqlHelper.MojiIns("Agin"));
                    break;
                case TMakeWhereStrType.wNotAnsYet:
                    SqlAndStr = "(" + BetuName1 + "RDATETIME<>0 and " + BetuName1 + "ADATETIME=0)";
                    break;
                case TMakeWhereStrType.wAnsed:
                    SqlAndStr = "(" + BetuName1 + "RDATETIME<>0 and " + BetuName1 + "ADATETIME<>0)";
                    break;
                case TMakeWhereStrType.wPorderPEda:
                    // Matches all rows of one key (CUSTNAME, PORDER, PEDA, KBAN, IBAN), whatever
                    // their WID or REQUESTAGAIN. GetMaxWID1 uses this to find the next WID.
                    SqlAndStr = BetuName1 + "CUSTNAME=" + SqlHelper.MojiIns(TrmlRc.CustName) + " and "
                                 + BetuName1 + "PORDER=" + SqlHelper.MojiIns(TrmlRc.POrder) + " and "
                                 + BetuName1 + "PEDA=" + TrmlRc.ProcessBranch.ToString() + " and "
                                 + BetuName1 + "KBAN=" + TrmlRc.BatchNumber.ToString() + " and "
                                 + BetuName1 + "IBAN=" + TrmlRc.BankAccount.ToString();
                    break;
                case TMakeWhereStrType.wUnique:
                    // Narrows the key to one record by adding WID and REQUESTAGAIN. CheckSendData
                    // wraps it in not(...) to exclude the record being checked from its group
                    // counts.
                    SqlAndStr = BetuName1 + "CUSTNAME=" + SqlHelper.MojiIns(TrmlRc.CustName)
                                 + " and " + BetuName1 + "PORDER=" + SqlHelper.MojiIns(TrmlRc.POrder)
                                 + " and " + BetuName1 + "PEDA=" + TrmlRc.ProcessBranch.ToString()
                                 + " and " + BetuName1 + "KBAN=" + TrmlRc.BatchNumber.ToString()
                                 + " and " + BetuName1 + "IBAN=" + TrmlRc.BankAccount.ToString()
                                 + " and " + BetuName1 + "WID=" + TrmlRc.WorkId.ToString()
                                 + " and " + BetuName1 + "REQUESTAGAIN=" + SqlHelper.MojiIns(TrmlRc.RequestAgain);
                    break;
                case TMakeWhereStrType.wOriginal:
                    // Same as wUnique, except that it also matches rows whose WID equals their own
                    // ORGNUM.
                    SqlAndStr = BetuName1 + "CUSTNAME=" + SqlHelper.MojiIns(TrmlRc.CustName)
                                  + " and " + BetuName1 + "PORDER=" + SqlHelper.MojiIns(TrmlRc.POrder)
                                  + " and " + BetuName1 + "PEDA=" + TrmlRc.ProcessBranch.ToString()
                                  + " and " + BetuName1 + "KBAN=" + TrmlRc.BatchNumber.ToString()
                                  + " and " + BetuName1 + "IBAN=" + TrmlRc.BankAccount.ToString()
                                  + " and " + BetuName1 + "REQUESTAGAIN=" + SqlHelper.MojiIns(TrmlRc.RequestAgain)
                                  + " and (" + BetuName1 + "WID=" + TrmlRc.WorkId.ToString() + " or "
                                       + BetuName1 + "WID=" + BetuName1 + "ORGNUM)";
                    break;
                case TMakeWhereStrType.wGroup:
                    // The key group restricted to received, unanswered rows. For example, with
                    // CUSTNAME 'A', PORDER 'P1', PEDA 1, KBAN 0 and IBAN 2, this gives the five
                    // equalities plus (RDATETIME<>0 and ADATETIME=0).
                    SqlAndStr = BetuName1 + "CUSTNAME=" + SqlHelper.MojiIns(TrmlRc.CustName)
                                  + " and " + BetuName1 + "PORDER=" + SqlHelper.MojiIns(TrmlRc.POrder)
                                  + " and " + BetuName1 + "PEDA=" + TrmlRc.ProcessBranch.ToString()
                                  + " and " + BetuName1 + "KBAN=" + TrmlRc.BatchNumber.ToString()
                                  + " and " + BetuName1 + "IBAN=" + TrmlRc.BankAccount.ToString()
                                  + " and (" + BetuName1 + "RDATETIME<>0  and " + BetuName1 + "ADATETIME=0)";
                    break;
                default:
                    break;
            }

            // With SetAnd, SqlHelper.AndPlus adds the joiner. Callers rely on this when they
            // append several results together, as SetSameAnswer does.
            if (SetAnd)
                SqlAndStr = SqlHelper.AndPlus(SqlAndStr);
            return SqlAndStr;
        }
        #endregion

        #region レコード移動後
        public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            // After moving to another record, the re-send or re-receive panel fields are refreshed
            // from the new current row.
            base.On_AfterScroll(Dh, e);
            SetDblPanelEdit();
        }

        /// <summary>
        /// 行に入ったら回答区分に応じて編集可否を切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The editable answer columns depend on DSTATE. ACVOL and ANVOL are editable only for
            // the listed states, and APRICE only for the states in DtPriceSet. The state is read
            // from the owner data house's Database.
            var FDh = (EnhancedGrid)sender;

            FDh.OwnerDh.SetReadOnlyAndColor("ACVOL", TextExtensions.NotIn(FDh.OwnerDh.Database.DState, new[] { "DtDv", "DtSm", "DvPr", "SmPr", "VlMt" }));//回答数量
            FDh.OwnerDh.SetReadOnlyAndColor("ANVOL", TextExtensions.NotIn(FDh.OwnerDh.Database.DState, new[] { "DtDv", "Dt", "DvPr", "DtPr", "DtMt", "VlMt" }));//確定数量
            FDh.OwnerDh.SetReadOnlyAndColor("APRICE", TextExtensions.NotIn(FDh.OwnerDh.Database.DState, OrderDataExchange.DtPriceSet));//回答価格
        }
        #endregion

        #region Send
        /// <summary>
        /// Checks one row before sending. Rows in RfAMotSet pass at once. Otherwise COMSTATE must
        /// be "TrSt", "Mod", empty or "Err", the row must be unanswered, and it must not be "NAns".
        /// Then cs0, cs1 and cs3 run in that order, and the first failure returns false. ShowMsg
        /// decides whether the failure message is shown.
        /// </summary>
        public bool CheckSendData(TrmlTable TrmlData, bool ShowMsg)
        {
            Func<bool> cs0 = () =>
            {
                #region <RCVOLチェック>
                // Excludes the checked row itself from the group count below, so the count finds
                // only other rows with the same problem.
                string sqlw = " and not(" + MakeWhereStr(TMakeWhereStrType.wUnique, TrmlData,
                                                  "", "", false) + ")";
                // A received quantity with no positive answered quantity is rejected unless the
                // row is "Div".
                if (TrmlData.ReceivedVolume > 0 && TrmlData.AcceptedVolume <= 0 && TrmlData.RefState != "Div")
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41069) + "\r\n" + MessageTranslator.TransMsg(41070) + "\r\n" +
                                               MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                    return false;
                }
                decimal TrmlDataSumACVol;
                // Fails when another unanswered row of the same group (not "Div", not "NAns", not
                // in RfAMotSet) has a received quantity but no positive answered quantity.
                var TrmlCount = SqlHelper.GetInt("Select Count( * ) From " + AppStartup.TrmlTbl
                                          + " Where " + MakeWhereStr(TMakeWhereStrType.wGroup, TrmlData,
                                                  "", "", false)
                                          + sqlw
                                          + " and ACVOL<=0 and RCVOL>0 and " + OrderDataExchange.RefStateNotInAMotSQL
                                          + " and " + SqlHelper.NotEqOrNull("REFSTATE", SqlHelper.MojiIns("Div"))
                                          + " and " + SqlHelper.NotEqOrNull("DSTATE", SqlHelper.MojiIns("NAns")));
                if (0 < TrmlCount)
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41071) + "\r\n" + MessageTranslator.TransMsg(41070) + "\r\n" +
                                               MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                    return false;
                }
                if (TextExtensions.In(TrmlData.DState, new[] { "VlMt" }))
                {
                    return true;
                }
                // For rows that are not "Mod" or "Hen" and have WorkId 0, the answered quantities
                // summed by DataExchange.GetSumACVol must equal the received quantity. For
                // example, RCVOL 100 with ACVOLs 60 and 40 passes. A sum of 90 fails unless DSTATE
                // is "DtSm", which accepts any sum below RCVOL.
                if (TextExtensions.NotIn(TrmlData.RefState, new[] { "Mod", "Hen" }) && TrmlData.WorkId == 0)
                {
                    TrmlDataSumACVol = DataExchange.GetSumACVol(AppStartup.TrmlTbl, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber, TrmlData.BankAccount, TrmlData.RequestAgain, true, "SUM(t.ACVOL)");
                    if (TrmlData.ReceivedVolume == TrmlDataSumACVol ||
                            (TrmlData.ReceivedVolume > TrmlDataSumACVol && TrmlData.DState == "DtSm"))//合算の時
                    {
                        return true;
                    }
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41074) + "\r\n" + MessageTranslator.TransMsg(41073) + "\r\n"
                                             + MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber) + "\r\n"
                                             + MessageTranslator.TransMsg(41506) + TrmlData.ReceivedVolume.ToString()
                                             + MessageTranslator.TransMsg(41507) + TrmlDataSumACVol.ToString(), null);
                    return false;
                }
                return true;
                #endregion
            };
            Func<bool> cs1 = () =>
            {
                #region<回答日チェック>
                bool ret1 = true;
                string sqlw = " and not(" + MakeWhereStr(TMakeWhereStrType.wUnique, TrmlData,
                                                  "", "", false) + ")";

                // The row's own answer date is required. The count after it then rejects the row
                // when another eligible row of its group has no ANDATE.
                if (TextExtensions.isNull(TrmlData.ANDate))
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41075) + "\r\n" +
                                               MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                    return false;
                }
                var TrmlCount = SqlHelper.GetInt("Select Count( * ) From " + AppStartup.TrmlTbl
                                          + " Where " + MakeWhereStr(TMakeWhereStrType.wGroup, TrmlData,
                                                  "", "", false)
                                          + sqlw
                                          + " and " + SqlHelper.IsNull("ANDATE", false) + " and " + OrderDataExchange.RefStateNotInAMotSQL
                                          + " and " + SqlHelper.NotEqOrNull("DSTATE", SqlHelper.MojiIns("NAns")));
                if (0 < TrmlCount)
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41076) + "\r\n" +
                                               MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                    return false;
                }
                return ret1;
                #endregion


            };

            Func<bool> cs3 = () =>
            {
                #region 改定価格回答で回答価格が0
                // For the price-revision states, a zero APrice blocks sending unless the
                // CanSendZeroPrice setting allows it.
                if (TextExtensions.In(TrmlData.DState, new[] { "DvPr", "DtPr", "SmPr", "Prc" }))//改定価格回答あり
                {
                    if (TrmlData.APrice == 0 && !SystemSettings.CanSendZeroPrice)
                    {
                        UiMessages.MsgSW(ShowMsg, string.Format(MessageTranslator.TransMsg(41693) +
                            "\r\n" + MessageTranslator.TransMsg(41694), AppStartup.Pipeline.CanSendZeroPrice.Title) +
                            "\r\n" + MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);

                        return false;
                    }
                }
                return true;
                #endregion
            };

            if (TextExtensions.In(TrmlData.RefState, OrderDataExchange.RfAMotSet))//回収済み
            {
                return true;
            }
            if (TextExtensions.In(TrmlData.ComState, new[] { "TrSt", "Mod" }) || TextExtensions.isNull(TrmlData.ComState) || TrmlData.ComState == "Err")
            {
                if (TrmlData.ADateTime == 0 && TrmlData.DState != "NAns")//0でなければ登録はされているので、以降のチェック不要
                {
                    if (!cs0())
                    {
                        return false;
                    }
                    if (!cs1())
                    {
                        return false;
                    }
                    if (!cs3())
                    {
                        return false;
                    }
                }
                else
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41077) + "\r\n" +
                               MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                    return false;
                }
            }
            else
            {
                UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(41077) + "\r\n" +
                           MessageTranslator.TransMsg(41505) + SqlHelper.MakeCodePOrderEKMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch, TrmlData.BatchNumber), null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 送信対象データをすべてチェックする
        /// </summary>
        bool CheckAll(string CmmdStr)
        {
            // Selects every unanswered, dated row that matches the send command and is not in
            // RfAMotSet. Each row is checked with messages on, and the loop keeps going after a
            // failure so every bad row is reported. The method returns false if any row fails, or
            // if no row matches.
            bool retVal = true;
            string WhereStr = " Where " + CmmdStr + " and ADATETIME=0 and " + SqlHelper.IsNotNull("ANDATE", false) + " and " + OrderDataExchange.RefStateNotInAMotSQL;
            TrmlTable TrmlData = new TrmlTable();
            if (TrmlData.GetSQL("select * from " + AppStartup.TrmlTbl + WhereStr, false, null))
            {
                do
                {
                    if (!CheckSendData(TrmlData, true))
                    {
                        retVal = false;
                    }
                } while (TrmlData.Next());
            }
            else
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698), null, null);
                return false;
            }
            return retVal;
        }
        #endregion

        #region 受付データへ反映
        /// <summary>
        /// 回答データを受付データに反映する
        /// </summary>
        bool ApplyToReceipt(TrmlTable TrmlData, bool ByTmFc)
        {
            // Rows with RStatus 2 are skipped when CanTorikomiNaijiData is off. The skip is logged
            // and still returns true, so callers treat it as handled.
            if (TrmlData.RStatus == 2 && !SystemSettings.CanTorikomiNaijiData)
            {
                AppStartup.Err.Log(MessageTranslator.TransMsg(41939) + SqlHelper.MakeCodePOrderEMsg(TrmlData.Code, TrmlData.POrder, TrmlData.ProcessBranch));
                return true;
            }
            bool retVal = false;
            ReceiptTableAccess ReceDt = new ReceiptTableAccess();
            ClickInvoker.SetJReceFrm();
            SqlHelper.CopyDt2Dt(TrmlData, ReceDt, null, false, null, true, true);
            ReceDt.SOrder = TrmlData.POrder;
            // The receipt's slip number packs the branch numbers. For example, PEDA 3, KBAN 2 and
            // a multiplier of 100 give 203. SOrder together with this number identifies the
            // receipt looked up below.
            ReceDt.SlipNumber = TrmlData.ProcessBranch + TrmlData.BatchNumber * SystemSettings.MultipliedValueOfTrmnl;
            // The receipt takes the answer date and answered quantity when they exist, and
            // otherwise the requested date and received quantity. An empty delivery destination
            // falls back to the customer, and RStatus -1 becomes 0 and 2 becomes 1.
            if (TextExtensions.isNotNull(TrmlData.ANDate))
            {
                ReceDt.CDate = TrmlData.ANDate;
            }
            else
            {
                ReceDt.CDate = TrmlData.RNDate;
            }
            if (TrmlData.AcceptedVolume != 0)
            {
                ReceDt.CaseVolume = TrmlData.AcceptedVolume;
            }
            else
            {
                ReceDt.CaseVolume = TrmlData.ReceivedVolume;
            }
            if (TextExtensions.isNull(ReceDt.Nouba))
            {
                ReceDt.Nouba = ReceDt.Cust;
            }
            if (ReceDt.RStatus == -1)
            {
                ReceDt.RStatus = 0;
            }
            if (ReceDt.RStatus == 2)
            {
                ReceDt.RStatus = 1;
            }
            DataExchange.SetNDateKVolJDate(ref ReceDt);
            string TblName, KeyWhere;
            // Chooses which table gets REFSTATE "Done" afterwards. The TmFc table is keyed by
            // customer name, order and code. The terminal table is keyed by the full row key and
            // code, and skips rows in RfAMotSet.
            if (ByTmFc)
            {
                TblName = AppStartup.TmFcTbl;
                KeyWhere = " Where CUSTNAME=" + SqlHelper.MojiIns(TrmlData.CustName) + " and PORDER=" + SqlHelper.MojiIns(TrmlData.POrder) + " and CODE=" + SqlHelper.MojiIns(TrmlData.Code);
            }
            else
            {
                TblName = AppStartup.TrmlTbl;
                KeyWhere = " Where CUSTNAME=" + SqlHelper.MojiIns(TrmlData.CustName) + " and PORDER=" + SqlHelper.MojiIns(TrmlData.POrder)
                           + " and PEDA=" + TrmlData.ProcessBranch.ToString() + " and KBAN=" + TrmlData.BatchNumber.ToString()
                           + " and IBAN=" + TrmlData.BankAccount.ToString() + " and WID=" + TrmlData.WorkId.ToString()
                           + " and CODE=" + SqlHelper.MojiIns(TrmlData.Code) + " and " + OrderDataExchange.RefStateNotInAMotSQL;
            }
            SqlHelper.LockWithCode(TrmlData.Code, true);
            // An existing receipt with the same code is deleted when the source row is in
            // RfAMotSet or has a zero received quantity. It is rewritten when quantity, date or
            // destination differ. If nothing differs, the source REFSTATE stays as it is, but the
            // result is still true.
            if (ClickInvoker.JReceFrm.MainData.GetSQLw("Select * From " + AppStartup.ReceTbl + " Where SORDER=" + SqlHelper.MojiIns(ReceDt.SOrder) + " and SEDA=" + ReceDt.SlipNumber.ToString()))
            {
                if (ReceDt.Code == ClickInvoker.JReceFrm.MainData.Code)
                {
                    if (TextExtensions.In(TrmlData.RefState, OrderDataExchange.RfAMotSet) || TrmlData.ReceivedVolume == 0)
                    {
                        ClickInvoker.JReceFrm.MainDh.DeleteRecord();
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(41661), true);
                    }
                    else if (ReceDt.CaseVolume != ClickInvoker.JReceFrm.MainData.CaseVolume
                             || ReceDt.CDate != ClickInvoker.JReceFrm.MainData.CDate
                             || ReceDt.Nouba != ClickInvoker.JReceFrm.MainData.Nouba)
                    {
                        // TextReadWrite is on while the receipt form is written, so
                        // AnstDateHolidayChk in this form does not prompt during the write.
                        AppGlobals.TextReadWrite = true;
                        SqlHelper.CopyDt2Dt(ReceDt, ClickInvoker.JReceFrm.MainData, null, false, null, true, true);
                        ClickInvoker.JReceFrm.MainDh.DataKoushin();
                        AppGlobals.TextReadWrite = false;
                        SqlHelper.ExeSQL("update " + TblName + " set CUST=" + SqlHelper.MojiIns(TrmlData.Cust) + ",REFSTATE=" + SqlHelper.MojiIns("Done") + " " + SqlHelper.SetInputDate(false) + KeyWhere);
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(41358), true);
                    }
                    retVal = true;
                }
                else
                {
                    // A receipt found under the same slip but with a different code is only
                    // logged, and the method returns false.
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(41359) + "\r\n" + MessageTranslator.TransMsg(41360) + ReceDt.Code + MessageTranslator.TransMsg(41361) + ClickInvoker.JReceFrm.MainData.Code, true);
                }
            }
            else if (TextExtensions.NotIn(TrmlData.RefState, OrderDataExchange.RfAMotSet) && TrmlData.ReceivedVolume != 0)
            {
                AppGlobals.TextReadWrite = true;
                // When the receipt form has no rows loaded, a cleared row is added first, so that
                // the copy below has a row to fill.
                if (ClickInvoker.JReceFrm.MainData.RecordCount == 0)
                {
                    ((ReceiptTableAccess)ClickInvoker.JReceFrm.MainData).AddRow(true);
                    TReceRc ReceRc = new TReceRc();
                    ReceRc.Clear();
                    ((ReceiptTableAccess)ClickInvoker.JReceFrm.MainData).SetAll(ReceRc, 0);
                }
                SqlHelper.CopyDt2Dt(ReceDt, ClickInvoker.JReceFrm.MainData, null, false, null, true, true);
                ClickInvoker.JReceFrm.MainDh.SkipDataKoushinFlg = false;
                string ErrStr = "";
                // The receipt form's own per-column validation runs on the copied values before
                // DataKoushin saves them.
                foreach (DataColumn Col in ClickInvoker.JReceFrm.MainData.Table.Columns)
                {
                    ClickInvoker.JReceFrm.EachValidatingChk(ClickInvoker.JReceFrm.MainData, Col.ColumnName, ClickInvoker.JReceFrm.MainData.GetStr(Col.ColumnName), ref ErrStr);
                }
                ClickInvoker.JReceFrm.MainDh.DataKoushin();
                AppGlobals.TextReadWrite = false;
                SqlHelper.ExeSQL("update " + TblName + " set CODE=" + SqlHelper.MojiIns(TrmlData.Code) + ",CUST=" + SqlHelper.MojiIns(TrmlData.Cust) + ",REFSTATE=" + SqlHelper.MojiIns("Done") + " " + SqlHelper.SetInputDate(false) + KeyWhere);
                retVal = true;
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(41362), true);
            }
            return retVal;
        }
        #endregion

        #region Receive
        /// <summary>
        /// 一致回答で回答数量未入力のものに回収数を入れる
        /// </summary>
        void Zero_Cust_Ans()
        {
            // Answers "Dt" rows that are still unanswered and have no answer date, by copying
            // RCVOL into ACVOL. Rows in RfAMotSet are left out.
            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TrmlTbl + " Set ACVOL=RCVOL where DSTATE=" + SqlHelper.MojiIns("Dt")
                                        + " and " + SqlHelper.IsNull("ANDATE", false)
                                        + MakeWhereStr(TMakeWhereStrType.wNotAnsYet, null, "", "", true)
                                        + " and " + OrderDataExchange.RefStateNotInAMotSQL);
        }

        /// <summary>
        /// 再回収指示された元データを回収済みにする
        /// </summary>
        void RecAllUpdate(bool showMsg)
        {
            TrmlTable TrmlDt = new TrmlTable();
            ReceiptTableAccess ReceDt = new ReceiptTableAccess();
            try
            {
                string SqlStr;
                // The count covers all unanswered "Agin" rows. The update loop below only visits
                // those with no ORGNUM.
                int AginCount = SqlHelper.GetInt("Select Count(PORDER) From " + AppStartup.TrmlTbl + " Where REFSTATE=" + SqlHelper.MojiIns("Agin") + " and ADATETIME=0");
                if (showMsg && !UiMessages.MsgDlg(MessageTranslator.TransMsg(41508) + AginCount.ToString() + MessageTranslator.TransMsg(385), null))
                {
                    return;
                }
                if (AginCount > 0)
                {
                    TrmlTable AginDt = new TrmlTable();
                    if (AginDt.GetSQL("select * from " + AppStartup.TrmlTbl + " where REFSTATE=" + SqlHelper.MojiIns("Agin") + " and ADATETIME=0 and " + SqlHelper.IsNull("ORGNUM", false), false, null))
                    {
                        do
                        {
                            // For each such "Agin" row, every other row of the same key with a
                            // different REQUESTAGAIN is marked "AMot", so only the latest request
                            // stays active.
                            SqlStr = "update " + AppStartup.TrmlTbl + " set REFSTATE=" + SqlHelper.MojiIns("AMot") + SqlHelper.SetInputDate(false)
                                     + " where " + DataExchange.MakePEKorgWhere("", AginDt.Cust, AginDt.POrder, AginDt.ProcessBranch, AginDt.BatchNumber, AginDt.BankAccount, "", "")
                                     + "and REQUESTAGAIN<>" + SqlHelper.MojiIns(AginDt.RequestAgain);
                            SqlHelper.ExeSQL(SqlStr);
                        } while (AginDt.Next());
                    }
                }
            }
            finally
            {
                TrmlDt.Free();
                ReceDt.Free();
            }
        }

        /// <summary>
        /// 回答エラーの件数を知らせる
        /// </summary>
        void IKakunin()
        {
            // Counts unanswered rows that carry answer-error text. When there are any, one message
            // lists the count and the HErr, CErr, KErr, DErr, SErr and MErr codes with their
            // translated meanings.
            int ErrCount = SqlHelper.GetInt("Select Count(PORDER) From " + AppStartup.TrmlTbl + " Where " + SqlHelper.IsNotNull("ANSERR", false) + " and ADATETIME=0");
            if (ErrCount > 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41106) + "\r\n" + MessageTranslator.TransMsg(41107) + ErrCount.ToString() + MessageTranslator.TransMsg(385) + "\r\n\r\n"
                                + MessageTranslator.TransMsg(41108)
                                + "\r\nHErr" + MessageTranslator.TransMsg(41109)
                                + "\r\nCErr" + MessageTranslator.TransMsg(41110)
                                + "\r\nKErr" + MessageTranslator.TransMsg(41111)
                                + "\r\nDErr" + MessageTranslator.TransMsg(41112)
                                + "\r\nSErr" + MessageTranslator.TransMsg(41113)
                                + "\r\nMErr" + MessageTranslator.TransMsg(41114), null, null);
            }
        }

        /// <summary>
        /// タイマーで動かしている
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TimerStarted_Tick(object sender, EventArgs e)
        {
            // In mail mode with no sender address configured, the timer is stopped before the
            // message is shown, so the message does not come back on every tick.
            if (!SystemSettings.CommunicationByFolder)
            {
                if (TextExtensions.isNull(SystemSettings.MsgSendFromAdr_Trml))
                {
                    TimerStarted.Enabled = false;
                    UiMessages.MsgS(UiMessages.MakeSetteiMsg_withRoot(OrderDataExchange.NoSetteiMsg, AppStartup.FileLib.envSCMTrml, "", true), null, null);
                    return;
                }
            }
            // Redisplays only when ReceiveDt_Static returns true, which happens when a data CSV
            // was read or when a receive was already running.
            if (ReceiveDt_Static())
            {
                Redisplay(0);
            }
            base.TimerStarted_Tick(sender, e);
        }
        /// <summary>
        /// Static, so it runs with or without an open form. Mail receive, CSV import and the reply
        /// all run in one transaction. On an exception, StaticDb.RBTransErr rolls it back, and
        /// NowReceiving is always cleared at the end.
        /// </summary>
        public static bool ReceiveDt_Static()
        {
            if (!StaticSettings.CommunicationByFolder)
            {
                if (TextExtensions.isNull(StaticSettings.MsgSendFromAdr_Trml))
                {
                    StaticUtil.MsgS(StaticUtil.MakeSetteiMsg_withRoot(OrderDataExchange.NoSetteiMsg, AppStartup.FileLib.envSCMTrml, "", true), null, null);
                    return false;
                }
            }
            bool CallRet = false;
            // This_Static and DataExchange are created before the busy check, so the first call
            // sets up both even if a receive is already running.
            if (This_Static == null)
            {
                This_Static = new TerminalForm();
            }
            if (DataExchange == null)
            {
                DataExchange = new OrderDataExchange(TMailServerInfo.Trml, StaticSettings);
            }
            if (NowReceiving)
            {
                return true;
            }
            try
            {
                if (MailSender == null)
                {
                    MailSender = new MailDispatcher(DataExchange.mailer);
                    // When mail init fails, MailSender is set back to null so the next call tries
                    // again, and the method returns false without opening a transaction.
                    if (!MailSender.InitMail("", null, true))
                    {
                        MailSender = null;
                        StaticUtil.MsgS(OrderDataExchange.ErrSetteiMsg, null, null);
                        return false;
                    }
                }
                StaticDb.BeginTrans(MessageTranslator.TransMsg(41207), false);
                NowReceiving = true;
                string PopMsgs;
                DataExchange.ReceiveMail(out PopMsgs, false);// メール受信
                // Imports transmission CSVs and reports answer errors, then imports data CSVs.
                // After a data import, superseded "Agin" originals are closed and unanswered "Dt"
                // rows are filled. Any transmission CSV written for the terminal side is then
                // mailed.
                if (DataExchange.ReadTransCSV(TByHostOrTrmnl.Trmnl, false))
                {
                    This_Static.IKakunin();
                }
                if (DataExchange.ReadCSV(TByHostOrTrmnl.Trmnl, false))
                {
                    This_Static.RecAllUpdate(false);
                    This_Static.Zero_Cust_Ans();
                    CallRet = true;
                }
                if (DataExchange.WriteTransCSV(TByHostOrTrmnl.Trmnl, false))
                {
                    MailSender.SendMailSCM(DataExchange, TByHostOrTrmnl.Trmnl, TDataOrTran.Tran, true);
                }
                StaticDb.EndTrans(MessageTranslator.TransMsg(41207));
            }
            catch (Exception err)
            {
                StaticDb.RBTransErr(MessageTranslator.TransMsg(41207), err);
            }
            finally
            {
                NowReceiving = false;
            }
            return CallRet;
        }


        /// <summary>
        /// Runs a receive on demand. With showMsg, declining the prompt returns true, so the caller
        /// goes on as if the receive had run. Otherwise the result of ReceiveDt_Static is returned,
        /// with an hourglass cursor while it runs.
        /// </summary>
        bool mod(bool showMsg)
        {
            bool ret = false;
            if (showMsg && !UiMessages.MsgDlg(MessageTranslator.TransMsg(41212) + "\r\n\r\n"
                                    + MessageTranslator.TransMsg(41213) + "\r\n" + MessageTranslator.TransMsg(41214), UiMessages.MakeSetteiMsg_withParent("", AppStartup.Pipeline.TimerIntervalSCM, false), null))
            {
                return true;
            }

            try
            {
                ClickInvoker.MouseHG(this);

                ret = TerminalForm.ReceiveDt_Static();
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41207), err);
            }
            finally
            {
                NowReceiving = false;
                ClickInvoker.MouseDef(this);
            }
            return ret;
        }
        #endregion

        #region <回収納期回答一括-回答日>
        /// <summary>
        /// 回収納期回答一括
        /// </summary>
        public bool SetSameAnswer(bool ShowMsg)
        {
            bool ReturnVal = false;
            string MatchStr;
            string CmmdStr = "";
            // The match is unanswered rows that are not "NAns". The wWithOutSetTran part adds no
            // condition of its own.
            MatchStr = MakeWhereStr(TMakeWhereStrType.wNotAnsYet, null, "", "", false)
                       + MakeWhereStr(TMakeWhereStrType.wWithOutDtNoNeedAns, null, "", "", true)
                       + MakeWhereStr(TMakeWhereStrType.wWithOutSetTran, null, "", "", true);

            var TrmlCount = SqlHelper.GetInt("Select Count( * ) From " + AppStartup.TrmlTbl
                             + " Where " + MatchStr
                             + " and (ACVOL=0 or " + SqlHelper.IsNull("ANDATE", false) + ")"
                             + " and " + OrderDataExchange.RefStateNotInAMotSQL);
            // With messages on, no candidate rows gives a message and true. Otherwise the user
            // picks a command option, and its index becomes the command condition. Without
            // messages, option 0 is used.
            if (ShowMsg)
            {
                if (TrmlCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698), null, null);
                    return true;
                }
                TResultRc[] ResultDt;
                if (UiMessages.InputQuery("", MessageTranslator.TransMsg(41410)
                                                 + TrmlCount.ToString() + "\r\n" + MessageTranslator.TransMsg(41489),
                            new[] { DialogButton.Jikkou, DialogButton.Cancel }, "",
                            DataExchange.CmmdStr(), 0, TIQType.RBtn,
                            "", MessageTranslator.TransMsg(41100) + "\r\n" + MessageTranslator.TransMsg(41101), 0, TIQType.Lbl, out ResultDt, null
                            ) == DialogButton.Cancel)
                {
                    return ReturnVal;
                }
                CmmdStr = DataExchange.MakeCmmdSQL(ResultDt[0].SelectedIndex, "") + " and ";
            }
            else
            {
                CmmdStr = DataExchange.MakeCmmdSQL(0, "") + " and ";
            }
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41041), false);
                var TrmlW = new TrmlTable();
                // Each zero-quantity row with no ORGNUM gets the rest of its group's received
                // quantity. For example, RCVOL 100 with other answered rows of 30 and 20 gives
                // ACVOL 50. AHito is stamped with the current user.
                if (TrmlW.GetSQL("select "
                               + " PORDER,PEDA,KBAN,IBAN,WID,REQUESTAGAIN,ACVOL,RCVOL,AHITO"
                               + " from " + AppStartup.TrmlTbl + " t"
                               + " where " + CmmdStr + MatchStr + " and " + SqlHelper.IsNull("ORGNUM", false)
                               + " and ACVOL=0 and " + OrderDataExchange.RefStateNotInAMotSQL, false, null))
                {
                    do
                    {
                        TrmlW.AcceptedVolume = TrmlW.ReceivedVolume - DataExchange.GetSumACVol(AppStartup.TrmlTbl, TrmlW.POrder, TrmlW.ProcessBranch, TrmlW.BatchNumber, TrmlW.BankAccount, TrmlW.RequestAgain, false, "SUM(t.ACVOL)");
                        TrmlW.AHito = AppGlobals.MyUserName;
                        TrmlW.Update(false);
                    } while (TrmlW.Next());
                }
                // Then every matching row with no answer date takes RNDATE as its answer date.
                // This step and the quantity step share one transaction.
                SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TrmlTbl + " Set ANDATE=RNDATE where "
                               + CmmdStr + MatchStr
                               + " and " + SqlHelper.IsNull("ANDATE", false) + " and " + OrderDataExchange.RefStateNotInAMotSQL);

                ReturnVal = true;
                SqlHelper.EndTrans(MessageTranslator.TransMsg(41041));
            }
            catch (Exception err)
            {
                ReturnVal = false;
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41041), err);
            }
            return ReturnVal;
        }
        #endregion

        #region <回収納期回答一括-選択行>
        /// <summary>
        /// The same fill as SetSameAnswer, but only for the selected rows that are unanswered, not
        /// in RfAMotSet and not "NAns". Declining the prompt returns true. A row is saved only when
        /// its date or quantity actually changed.
        /// </summary>
        bool SetANDate(List<int> SelectedList)
        {
            bool ReturnVal = false;
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41412) + "\r\n" +
                MessageTranslator.TransMsg(41364), SelectedList.Count.ToString(), null)
                )
            {
                return true;
            }

            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41229), false);
                foreach (int row in SelectedList)
                {
                    MainData.CurrentIndex = row;
                    bool isModified = false;
                    if (MainData.ADateTime == 0 &&
                       TextExtensions.NotIn(MainData.RefState, OrderDataExchange.RfAMotSet) &&
                       TextExtensions.NotIn(MainData.DState, new[] { "NAns" })
                       )//回収済み、回答なし、回答済み以外
                    {
                        if (TextExtensions.isNull(MainData.ANDate))
                        {
                            isModified = true;
                            MainData.ANDate = MainData.RNDate;
                        }

                        if (MainData.AcceptedVolume == 0 && TextExtensions.isNull(MainData.OrgNum))
                        {
                            // For example, RCVOL 100 with 100 already answered elsewhere gives 0.
                            // That equals the current ACVOL, so the quantity alone does not mark
                            // the row modified.
                            var TrmlSumACVol = MainData.ReceivedVolume - DataExchange.GetSumACVol(AppStartup.TrmlTbl, MainData.POrder,
                                MainData.ProcessBranch, MainData.BatchNumber, MainData.BankAccount, MainData.RequestAgain, false, "SUM(t.ACVOL)");

                            if (MainData.AcceptedVolume != TrmlSumACVol)
                            {
                                isModified = true;
                                MainData.AcceptedVolume = TrmlSumACVol;
                            }
                        }

                        if (isModified)
                        {
                            MainData.AHito = AppGlobals.MyUserName;
                            MainData.Update(false);
                        }
                    }
                }
                ReturnVal = true;
                SqlHelper.EndTrans(MessageTranslator.TransMsg(41229));
            }
            catch (Exception err)
            {
                ReturnVal = false;
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41229), err);
            }
            return ReturnVal;
        }
        #endregion

        #region ReSendAll
        /// <summary>
        /// A grid selection limits the fill to those rows. With nothing selected, every matching
        /// row is filled.
        /// </summary>
        bool ReSendAll(bool showMsg)
        {
            bool retVal = false;
            List<int> selectList = MainDh.SelectedList(0, false, "");
            if (selectList.Count > 0)
            {
                retVal = SetANDate(selectList);
            }
            else
            {
                retVal = SetSameAnswer(showMsg);
            }
            return retVal;
        }
        #endregion

        #region アップフォーマット生成　データファイル
        /// <summary>
        /// Writes the send CSV for the chosen command and mails it inside one transaction. The
        /// result is true only when the mail send reports success. NowSending is cleared in its own
        /// finally block, so an exception does not leave it set.
        /// </summary>
        bool Make2UpFormat(string CmmdStr)
        {
            bool retVal = false;
            try
            {
                ClickInvoker.MouseHG(this);
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41222), false);
                if (!NowSending)
                {
                    NowSending = true;
                    try
                    {
                        DataExchange.WriteCSV(CmmdStr, TByHostOrTrmnl.Trmnl, false);
                        if (MailSender.SendMailSCM(DataExchange, TByHostOrTrmnl.Trmnl, TDataOrTran.Data, true))
                        {
                            retVal = true;
                        }
                    }
                    finally
                    {
                        NowSending = false;
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(41222));
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41222), err);
            }
            finally
            {
                ClickInvoker.MouseDef(this);
            }
            return retVal;
        }
        #endregion

        #region 分割回答チェック・分割生成
        /// <summary>
        /// Lists the DSTATE values that allow a divided answer. ChkDivideAnswer uses this.
        /// </summary>
        public bool isDtDvideOKs(string DState)
        {
            return TextExtensions.In(DState, new[] { "DtDv", "DtSm", "DvPr", "SmPr" });
        }
        public bool ChkDivideAnswer(DataRowEditor TrmlRc)
        {
            bool retVal = false;
            // Dividing needs a row that is not yet transmitted (COMSTATE "TrSt" or empty) and not
            // yet answered. Each failed condition shows its own message and returns false.
            if ((TrmlRc.ComState == "TrSt" || TextExtensions.isNull(TrmlRc.ComState)) && TrmlRc.ADateTime == 0)
            {
                if (isDtDvideOKs(TrmlRc.DState))
                {
                    retVal = true;
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(41223), null, null);
                    retVal = false;
                }
            }
            else
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41225), null, null);
                retVal = false;
            }
            return retVal;
        }
        #region 最大WID+1の算出
        public int GetMaxWID1(DataRowEditor TrmlData)
        {
            int retVal = 0;
            int? MaxID;
            // MAX(WID)+1 over the row's key. For example, existing WIDs 0 and 1 give 2. When there
            // are no rows, the database returns null and the method returns 0.
            string SqlStr = "Select MAX(WID)+1 From " + AppStartup.TrmlTbl + " Where " + MakeWhereStr(TMakeWhereStrType.wPorderPEda, TrmlData, "", "", false);
            MaxID = SqlHelper.GetIntEx(SqlStr);
            if (TextExtensions.isNotNull(MaxID))
            {
                retVal = MaxID.Value;
            }
            return retVal;
        }
        #endregion
        /// <summary>
        /// Splits a received, unanswered row. The original is marked "Div", and a new row is
        /// inserted with the next WID and cleared answer fields. "NAns" rows and rows with zero
        /// received quantity are refused before any prompt.
        /// </summary>
        bool DivideAnswerResult(DataHouseControl FDh)
        {
            DataRowEditor TrmlRc = FDh.Database;
            if (TrmlRc.DState == "NAns")
            {
                UiMessages.MsgS(OrderDataExchange.DtNoAnsStr + MessageTranslator.TransMsg(41413), null, null);//回答なしは作成しない
                return false;
            }
            if (TrmlRc.ReceivedVolume == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41662), null, null);//回収数0は作成しない
                return false;
            }
            bool retVal = false;
            try
            {
                if (!ChkDivideAnswer(TrmlRc))
                {
                    return false;
                }
                FDh.Grid.CurrentRow.Selected = true;
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(41414) + "\r\n" + MessageTranslator.TransMsg(41228), null))
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(41226), false);
                    // Only a received, unanswered row is split. Otherwise the transaction is ended
                    // with nothing inserted and the result is false.
                    if (TrmlRc.RDateTime != 0 && TrmlRc.ADateTime == 0)//--未処理の物
                    {
                        if (TrmlRc.RefState == "Done")
                        {
                            TrmlRc.RefState = "Mod";
                        }
                        TrmlRc.RefState = "Div";
                        TrmlRc.Update(false);

                        var All = ((TrmlTable)TrmlRc).All;

                        All.WID = GetMaxWID1(TrmlRc);
                        All.ANDate = "";
                        All.ACVol = 0;
                        All.ADateTime = 0;
                        All.ErrState = "";
                        All.ComState = "";
                        // The first split records where the row came from: PEDA when KBAN is 0,
                        // otherwise KBAN. PrepareSQL's BtnAgain join matches these same values.
                        if (TextExtensions.isNull(All.OrgNum))
                        {
                            if (All.KBan == 0)
                            {
                                All.OrgNum = All.PEda.ToString();
                            }
                            else
                            {
                                All.OrgNum = All.KBan.ToString();
                            }
                        }

                        retVal = ((TrmlTable)TrmlRc).Insert(All);
                    }
                    else
                    {
                        retVal = false;
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(41226));
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41226), err);
            }
            return retVal;
        }
        #endregion

        #region 一括反映
        bool HenkoShitei(bool ShowMsg)
        {
            // With a grid selection, only those rows are applied through moe. The bulk path below
            // runs only when nothing is selected.
            var SelRows = this.MainDh.SelectedList(0, false, "");
            if (SelRows.Count > 0)
            {
                moe(SelRows);
                return true;
            }

            bool ReturnVal = false;
            string TrmlWSql;
            string TrmlHSql;
            string SqlForOrderBy;
            string CmmdStr;
            int TrmlCount;

            TrmlTable TrmlData = new TrmlTable();

            try
            {
                // First pass: rows already marked "AMot" or "HMot", so their receipts are handled
                // first.
                TrmlHSql = " t1.REFSTATE in ('AMot','HMot')";

                // Second pass: rows outside RefStateNotInAMotSQL's exclusions whose PORDER has no
                // "Div" row that is still short of "TrRv". With no such partner, t2.PORDER is null
                // and t1.PORDER is compared with a fixed literal, so the row stays. With a
                // partner, the PORDERs are equal and the row is dropped.
                TrmlWSql = " " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "t1.REFSTATE")
                        + " and t1.PORDER<>case when t2.PORDER is null then "
                        + SqlHelper.MojiIns_Cast("detarame") + " else t2.PORDER"
                        + " end";
                SqlForOrderBy =
                    "left join " + AppStartup.TrmlTbl + " t2 on t2.REFSTATE=" + SqlHelper.MojiIns("Div")
                    + " and " + SqlHelper.NotEqOrNull("t2.COMSTATE", SqlHelper.MojiIns("TrRv"))
                    + " and t2.PORDER=t1.PORDER";


                // The count covers only second-pass rows. When it is zero, the method returns
                // false before the first pass runs.
                TrmlCount = SqlHelper.GetInt("Select Count(t1.PORDER) From " + AppStartup.TrmlTbl + " t1 " + SqlForOrderBy + " Where " + TrmlWSql);
                if (TrmlCount == 0)
                {
                    UiMessages.MsgSW(ShowMsg, MessageTranslator.TransMsg(40805), null);
                    return false;
                }
                if (ShowMsg)
                {
                    TResultRc[] ResultDt;
                    if (UiMessages.InputQuery("", MessageTranslator.TransMsg(41415)
                                         + TrmlCount.ToString() + "\r\n" + MessageTranslator.TransMsg(41489),
                                new[] { DialogButton.Jikkou, DialogButton.Cancel }, "",
                                DataExchange.CmmdStr(), 0, TIQType.RBtn, out ResultDt, null) == DialogButton.Cancel)
                    {
                        return ReturnVal;
                    }
                    CmmdStr = DataExchange.MakeCmmdSQL(ResultDt[0].SelectedIndex, "t1.") + " and ";
                }
                else
                {
                    CmmdStr = DataExchange.MakeCmmdSQL(0, "t1.") + " and ";
                }
                if (TrmlData.GetSQLw("Select distinct t1.* from " + AppStartup.TrmlTbl + " t1 " + SqlForOrderBy +
                                    " Where " + CmmdStr + TrmlHSql +
                                    " Order by t1.PORDER,t1.WID"))
                {
                    // Each row gets its own transaction, so an exception rolls back only the
                    // current row. Rows finished before it stay committed.
                    do
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41229), true);
                        AppStartup.Log.Write(1, TrmlData.POrder + TrmlData.ProcessBranch.ToString() + TrmlData.BatchNumber.ToString() + TrmlData.WorkId.ToString(), true);

                        this.ApplyToReceipt(TrmlData, false);

                        SqlHelper.EndTrans(MessageTranslator.TransMsg(41229));
                    } while (TrmlData.Next());
                    ReturnVal = true;
                }
                if (TrmlData.GetSQLw("Select distinct t1.* from " + AppStartup.TrmlTbl + " t1 " + SqlForOrderBy +
                                    " Where " + CmmdStr + TrmlWSql +
                                    " Order by t1.PORDER,t1.WID"))
                {
                    do
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41229), true);
                        AppStartup.Log.Write(1, TrmlData.POrder + TrmlData.ProcessBranch.ToString() + TrmlData.BatchNumber.ToString() + TrmlData.WorkId.ToString(), true);

                        this.ApplyToReceipt(TrmlData, false);

                        SqlHelper.EndTrans(MessageTranslator.TransMsg(41229));
                    } while (TrmlData.Next());
                    ReturnVal = true;
                }

                SharedState.ErrF.Return(null);
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41229), err);
            }

            return ReturnVal;
        }

        void moe(List<int> SelectedList)
        {
            // Applies the selected rows one per transaction. A "Div" row is applied only once its
            // COMSTATE is "TrRv", which matches the bulk rule in HenkoShitei. Only applied rows
            // are counted in the closing message.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41363) + "\r\n" +
                MessageTranslator.TransMsg(41364) + "\r\n" +
                MessageTranslator.TransMsg(41663), SelectedList.Count.ToString(), null)
                )
            {
                return;
            }

            try
            {
                int HenkoCnt = 0;
                foreach (int row in SelectedList)
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(41229), true);
                    MainData.CurrentIndex = row;
                    if (MainData.RefState != "Div"
                        || TextExtensions.In(MainData.ComState, new[] { "TrRv" }))
                    {
                        AppStartup.Log.Write(1, MainData.POrder + MainData.ProcessBranch.ToString() +
                            MainData.BatchNumber.ToString() + MainData.WorkId.ToString(), true);
                        this.ApplyToReceipt((TrmlTable)MainData, false);
                        HenkoCnt++;

                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(41229));
                }
                UiMessages.MsgEnd(HenkoCnt, null, null);
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41229), err);
            }
        }

        void ReOrderDisp()
        {
            // A re-request needs a row that is answered, not "NAns", not in RfAMotSet, and whose
            // key group has no "NAns" row. Each failed condition shows its own message.
            if (TextExtensions.In(MainData.RefState, OrderDataExchange.RfAMotSet))//回収済み
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41664), null, null);
                return;
            }
            if (TextExtensions.In(MainData.DState, new[] { "NAns" }))//回答なし
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41940), null, null);
                return;
            }
            if (MainData.ADateTime == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41515), null, null);
                return;
            }
            var cmd = "select count(*) from " + AppStartup.TrmlTbl + " where " + DataExchange.MakePEKorgWhere("", MainData.Cust, MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, MainData.BankAccount, "", "")
                      + " and DSTATE=" + SqlHelper.MojiIns("NAns");
            if (SqlHelper.GetInt(cmd) > 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41941), null, null);
                return;
            }
            MainDh.Grid.CurrentRow.Selected = true;
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41581), null))
            {
                return;
            }

            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41465), false);

                // The new row reopens the request. COMSTATE is cleared, REFSTATE is "Hen", and
                // REQUESTAGAIN is "Agin" followed by DataExchange.GetMaxAgain1, for example
                // "Agin2" when that returns 2. The original becomes "HMot", which HenkoShitei's
                // first pass picks up.
                var DtRc4w = ((TrmlTable)MainData).All;
                DtRc4w.ComState = "";
                DtRc4w.RefState = "Hen";
                DtRc4w.RequestAgain = "Agin" + DataExchange.GetMaxAgain1(DtRc4w.POrder, DtRc4w.PEda, DtRc4w.KBan, DtRc4w.IBan, DtRc4w.WID, TByHostOrTrmnl.Trmnl);
                DtRc4w.ADateTime = 0;
                DtRc4w.ErrState = "";

                ((TrmlTable)MainData).Insert(DtRc4w);

                MainData.RefState = "HMot";
                MainData.Update(false);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(41465));
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41465), err);
            }
            UiMessages.MsgEnd((string)null, null, null);
        }
        #endregion

        #region Button Clicks
        void ButtonClick(object sender, EventArgs e)
        {
            // Validate pushes any open cell edit into the data. A pending modified or added row is
            // saved before the action runs, so the actions read saved values.
            base.Validate();
            if (TextExtensions.In(MainData.DbState, new[] { DataRowState.Modified, DataRowState.Added }))
            {
                MainDh.DataKoushin();
            }

            if (DataExchange == null)
            {
                DataExchange = new OrderDataExchange(TMailServerInfo.Trml, StaticSettings);
            }
            // Send first resolves the command condition from the button text, then receives with
            // mod(false), which also creates MailSender. It stops if any row fails CheckAll, and
            // only then writes and mails the data. An early return here skips the closing
            // Redisplay.
            if (sender == BtnSend)
            {//送信
                string CmmdStr = "";
                if (!DataExchange.SetCmmdWhere(BtnSend.Text, out CmmdStr))
                {
                    return;
                }
                mod(false);
                if (!CheckAll(CmmdStr))
                {
                    return;
                }
                Make2UpFormat(CmmdStr);
            }
            if (sender == BtnRecv)
            {//受信
                mod(true);
            }
            if (sender == BtnSame)
            {//回収納期回答一括
                ReSendAll(true);
            }
            if (sender == BtnDivide)
            {//分割回答
                DivideAnswerResult(MainDh);
            }
            if (sender == BtnDoRef)//一括反映
            {
                HenkoShitei(true);
            }
            // Shows or hides the re-send/re-receive panel with the customer-name box as the focus
            // target, then fills its fields from the current row.
            if (sender == BtnReSendRecv)//再送再受信パネル切り替え
            {
                DblPanelReSendReceive.Switch(EditSendAgainCustName);
                SetDblPanelEdit();
            }
            if (sender == BtnHenkou)
            {
                ReOrderDisp();
            }
            Redisplay(0);
        }

        #region 指示の一括設定
        /// <summary>
        /// Writes the command only to rows whose value differs, all in one transaction.
        /// </summary>
        void SetCommandForRows(List<int> Rows, string Cmmd)
        {
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41366), false);
                foreach (int row in Rows)
                {
                    MainData.CurrentIndex = row;
                    if (MainData.Command != Cmmd)
                    {
                        MainData.Command = Cmmd;
                        MainData.Update(false);
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(41366));
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41366), err);
            }
        }

        void BtnSetCmmd_Click(object sender, EventArgs e)
        {
            List<int> Rows = MainDh.SelectedList(1, false, "");
            string Cmmd = "N";
            TResultRc[] ResultDt;
            if (UiMessages.InputQuery(MessageTranslator.TransMsg(41417), MessageTranslator.TransMsg(41418) + "\r\n" + MessageTranslator.TransMsg(30633) + Rows.Count.ToString(),
                    new[] { DialogButton.Jikkou, DialogButton.Cancel }, "",
                    string.Format(MessageTranslator.TransMsg(41419), OrderDataExchange.CmmdNullStr), 0, TIQType.RBtn, out ResultDt, null) == DialogButton.Cancel)
            {
                return;
            }
            // Option 0 clears the command, option 1 sets "N", and any later option sets "A".
            if (ResultDt[0].SelectedIndex == 0)
            {
                Cmmd = "";
            }
            else if (ResultDt[0].SelectedIndex == 1)
            {
                Cmmd = "N";
            }
            else
            {
                Cmmd = "A";
            }
            SetCommandForRows(Rows, Cmmd);
        }
        #endregion

        #region 再送再受信
        public void SetDblPanelEdit()
        {
            // When the panel is visible, the open tab decides which pair of fields takes the
            // current row's customer name and timestamp. The other pair is cleared. A timestamp of
            // 0 is shown as an empty date.
            if (DblPanelReSendReceive.Visible)
            {
                string DateStr;
                if (TabCont.SelectedTab == TabReSend)
                {
                    EditSendAgainCustName._StrVal = MainData.CustName;
                    if (MainData.ADateTime == 0)
                    {
                        DateStr = "";
                    }
                    else
                    {
                        DateStr = UiMessages.ConvS(MainData.ADateTime, false);
                    }
                    EditSendAgainDate._StrVal = DateStr;
                    EditReceiveAgainCustName._StrVal = "";
                    EditReceiveAgainDate._StrVal = "";
                    return;
                }
                EditSendAgainCustName._StrVal = "";
                EditSendAgainDate._StrVal = "";
                EditReceiveAgainCustName._StrVal = MainData.CustName;
                if (MainData.RDateTime == 0)
                {
                    DateStr = "";
                }
                else
                {
                    DateStr = UiMessages.ConvS(MainData.RDateTime, false);
                }
                EditReceiveAgainDate._StrVal = DateStr;
            }
        }

        void BtnAgain_Click(object sender, EventArgs e)
        {
            string WhereStr;
            // RadioReDo's index picks the command condition. The customer name and date are kept
            // in the Again fields, so that BtnDo_Click acts on what was searched and not on later
            // edits to the boxes.
            string CmmdSql = DataExchange.MakeCmmdSQL(RadioReDo._ItemIndex, "");
            if (sender == BtnSendAgain)
            {
                if (TextExtensions.isNull(EditSendAgainCustName._StrVal) || TextExtensions.isNull(EditSendAgainDate._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(41517), null, null);
                    return;
                }
                AgainCustName = EditSendAgainCustName._StrVal;
                AgainDateStr = EditSendAgainDate._StrVal;
                AgainDateTime = UiMessages.ConvD(AgainDateStr);
                // The re-send search leaves out "NAns" rows and matches on the answer timestamp.
                // The decimal is written with the invariant culture, so the SQL always uses a
                // period as the decimal separator.
                WhereStr = " " + SqlHelper.NotEqOrNull("DSTATE", SqlHelper.MojiIns("NAns")) + " and " + CmmdSql
                           + " and CUSTNAME=" + SqlHelper.MojiIns(AgainCustName)
                           + " and ADATETIME=" + AgainDateTime.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                if (TextExtensions.isNull(EditReceiveAgainCustName._StrVal) || TextExtensions.isNull(EditReceiveAgainDate._StrVal))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(41518), null, null);
                    return;
                }
                AgainCustName = EditReceiveAgainCustName._StrVal;
                AgainDateStr = EditReceiveAgainDate._StrVal;
                AgainDateTime = UiMessages.ConvD(AgainDateStr);
                // The re-receive search matches on the receive timestamp and does not leave out
                // "NAns" rows.
                WhereStr = " CUSTNAME=" + SqlHelper.MojiIns(AgainCustName) + " and " + CmmdSql
                           + "and RDATETIME=" + AgainDateTime.ToString(CultureInfo.InvariantCulture);
            }
            MainDh.BtnAll.Checked = false;
            MainDh.GetSiboriData(WhereStr, "", true, null);
        }

        void DoReSendReceive(bool IsReSend, string CustName, decimal DateTimeVal)
        {
            // The prompt differs depending on whether the selection covers fewer rows than the
            // grid shows. The confirmation shows the number of selected rows.
            List<int> Rows = MainDh.SelectedList(9, false, "");
            int Cnt = 0;
            string Msg;
            if (Rows.Count < MainDh.Grid.Rows.Count)
            {
                if (IsReSend)
                {
                    Msg = MessageTranslator.TransMsg(41492) + "\r\n" + MessageTranslator.TransMsg(41493);
                }
                else
                {
                    Msg = MessageTranslator.TransMsg(41494) + "\r\n" + MessageTranslator.TransMsg(41493);
                }
            }
            else if (IsReSend)
            {
                Msg = MessageTranslator.TransMsg(41495) + "\r\n" + MessageTranslator.TransMsg(41493);
            }
            else
            {
                Msg = MessageTranslator.TransMsg(41496) + "\r\n" + MessageTranslator.TransMsg(41493);
            }
            if (!UiMessages.MsgDlg(Msg, Rows.Count.ToString(), null))
            {
                return;
            }
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(41497), false);
                foreach (int row in Rows)
                {
                    MainData.CurrentIndex = row;
                    if (IsReSend)
                    {
                        // Re-send resets each matching sent row to "Rcvd" with no answer timestamp
                        // and no attachment. Rows that are "NAns", already "Rcvd" or "TrSt", or
                        // belong to another customer or timestamp are skipped.
                        if (MainData.DState == "NAns" || TextExtensions.In(MainData.ComState, new[] { "Rcvd", "TrSt" })
                            || MainData.CustName != CustName || MainData.ADateTime != DateTimeVal)
                        {
                            continue;
                        }
                        MainData.ComState = "Rcvd";
                        MainData.ADateTime = 0;
                        MainData.AttachFile = "";
                        MainData.Update(false);
                    }
                    else
                    {
                        if (TextExtensions.In(MainData.ComState, new[] { "Sent", "TrRv" })
                            || MainData.CustName != CustName || MainData.RDateTime != DateTimeVal)
                        {
                            continue;
                        }
                        // Re-receive deletes every row of that customer and receive timestamp. The
                        // statement runs once per qualifying selected row, and Cnt counts those
                        // selected rows, not the deleted ones.
                        SqlHelper.ExeSQL("delete from " + AppStartup.TrmlTbl + " where CUSTNAME=" + SqlHelper.MojiIns(CustName) + " and RDATETIME=" + DateTimeVal.ToString());
                    }
                    Cnt++;
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(41497));
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41497), err);
            }
            Redisplay(0);
            UiMessages.MsgEnd(Cnt, null, null);
        }

        void BtnDo_Click(object sender, EventArgs e)
        {
            // AgainDateTime is 0 until a search in BtnAgain_Click has set it, so the action cannot
            // run before a search.
            if (AgainDateTime == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41498), null, null);
                return;
            }
            DoReSendReceive(TabCont.SelectedTab == TabReSend, AgainCustName, AgainDateTime);
        }
        #endregion

        #region 品目マスターにマスタがない場合は作成
        void ItemRegistration(object sender, EventArgs e)
        {
            // Works on the selected rows. The dialog checkboxes are ResultDt indices 0, 2 and 4,
            // with labels at 1 and 3: create missing item masters, add a sales price when none
            // exists, and update an existing price.
            List<int> List = MainDh.SelectedList(1, false, "");
            if (List.Count == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(41656), null, null);
                return;
            }
            TResultRc[] ResultDt;
            if (UiMessages.InputQuery("", MessageTranslator.TransMsg(41695) + List.Count.ToString(),
                    new[] { DialogButton.Jikkou, DialogButton.Cancel },
                    "", MessageTranslator.TransMsg(41696), "1", TIQType.Cbx,
                    "", MessageTranslator.TransMsg(41697), "", TIQType.Lbl,
                    "", MessageTranslator.TransMsg(41698), "1", TIQType.Cbx,
                    "", MessageTranslator.TransMsg(41699), "", TIQType.Lbl,
                    "", MessageTranslator.TransMsg(41700), "0", TIQType.Cbx, out ResultDt, null) == DialogButton.Cancel)
            {
                return;
            }
            ///品目
            TItemMemoryRc Itm = new TItemMemoryRc();
            ///品目工程情報
            HeadRecordTable HDt = new HeadRecordTable();
            THeadRc MnsHd = new THeadRc();
            MnsHd.Clear();
            ///品目情報
            ItemTable Itm2 = new ItemTable();
            TItemRc ItmDt = new TItemRc();
            ItmDt.Clear();
            ///売単価情報
            BaikRecordTable BDt = new BaikRecordTable();
            SalesPriceRecord BaiRc = new SalesPriceRecord();
            BaiRc.Clear();


            try
            {
                foreach (int row in List)
                {
                    MainData.CurrentIndex = row;
                    SqlHelper.GetItemRc(MainData.Code, "", ref Itm, "", true);

                    // Each row has its own transaction. An exception rolls back the current row
                    // and stops the loop, while earlier rows stay committed.
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(41701), false);
                    // Item masters are created only when the code has no master yet. ERRSTATE has
                    // the no-master marker removed on the terminal rows of that code.
                    if (ResultDt[0].Checked && TextExtensions.isNull(Itm.Code))
                    {
                        /// 品目工程情報・品目情報にコード登録
                        MnsHd.Code = MainData.Code;
                        MnsHd.Name = MainData.Name;
                        HDt.Insert(MnsHd, TDMode.err, true, false);
                        ItmDt.Code = MainData.Code;
                        Itm2.Insert(ItmDt, TDMode.err, true, false);
                        SqlHelper.ExeSQL("Update " + AppStartup.TrmlTbl + " set ERRSTATE=Replace(ERRSTATE," + SqlHelper.MojiIns(OrderDataExchange.cNoMaster) + "," + SqlHelper.MojiIns("") + ")" + SqlHelper.SetInputDate(false) + " where CODE=" + SqlHelper.MojiIns(MainData.Code));

                    }
                    if (ResultDt[2].Checked)
                    {
                        // When a price record exists for the code, it is updated only if option 4
                        // is checked and the price differs. When none exists, a new record with
                        // the row's code, customer and price is inserted.
                        if (BDt.GetSQL("select BID,PRICE from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code), false, null))
                        {
                            /// 売単価の更新
                            if (ResultDt[4].Checked && BDt.Price != MainData.Price)
                            {
                                BDt.Price = MainData.Price;
                                BDt.Update(false);
                            }

                        }
                        else
                        {
                            BaiRc.Code = MainData.Code;
                            BaiRc.Cust = MainData.Cust;
                            BaiRc.Price = MainData.Price;
                            BDt.Insert(BaiRc, TDMode.err, true, false);
                        }
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(41701), false);
                }
                Redisplay(0);
                UiMessages.MsgEnd((string)null, null, null);
            }
            catch (Exception err)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(41701), err);
            }
        }
        #endregion
        #endregion

        #endregion

        #region デザイナー
        /// <summary>
        /// Disposes the designer's component container, then lets the base form release the rest.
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
        /// Builds and places the toolbars and the re-send/re-receive panel. It connects the action
        /// buttons (BtnSend, BtnSame, BtnDivide, BtnHenkou, BtnDoRef, BtnRecv and BtnReSendRecv) to
        /// ButtonClick, and the check toggles to FilterButton_Click. The drop-downs go to
        /// FilterDropDown_ItemClicked, the two panel buttons to BtnAgain_Click, and BtnMaster to
        /// ItemRegistration.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalForm));
            this.tBar1 = new StatefulToolStrip();
            this.BtnSend = new MacroButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.BtnSame = new MacroButton();
            this.BtnDivide = new MacroButton();
            this.BtnHenkou = new MacroButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.BtnDoRef = new MacroButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.BtnSetCmmd = new MacroButton();
            this.BtnRecv = new MacroButton();
            this.tBar3 = new StatefulToolStrip();
            this.BtnDState = new MacroDropDownButton();
            this.BtnRefState = new MacroDropDownButton();
            this.BtnRStatus = new MacroDropDownButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.BtnDiference = new MacroButton();
            this.BtnAgain = new MacroButton();
            this.BtnCheckErr = new MacroButton();
            this.DblPanelReSendReceive = new TransactionPanel();
            this.RadioReDo = new RadioButtonGroup();
            this.TabCont = new TabControl();
            this.TabReSend = new TabPage();
            this.label4 = new Label();
            this.label2 = new Label();
            this.BtnSendAgain = new MacroButton2();
            this.EditSendAgainDate = new TextBoxWithLabel();
            this.EditSendAgainCustName = new TextBoxWithLabel();
            this.TabReReceive = new TabPage();
            this.label5 = new Label();
            this.label3 = new Label();
            this.BtnReceveAgain = new MacroButton2();
            this.EditReceiveAgainDate = new TextBoxWithLabel();
            this.EditReceiveAgainCustName = new TextBoxWithLabel();
            this.BarSonota = new SingleButtonToolBar();
            this.BtnMaster = new MacroButton();
            this.BtnReSendRecv = new MacroButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.BtnMinWID = new MacroButton();
            this.EditWID = new ToolStripTextBox();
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
            this.tBar1.SuspendLayout();
            this.tBar3.SuspendLayout();
            this.DblPanelReSendReceive.SuspendLayout();
            this.TabCont.SuspendLayout();
            this.TabReSend.SuspendLayout();
            this.TabReReceive.SuspendLayout();
            this.BarSonota.SuspendLayout();
            this.SuspendLayout();
            //
            // DPanelSQL
            //
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            //
            // PnlHeader
            //
            this.PnlHeader.Controls.Add(this.tBar3);
            this.PnlHeader.Controls.Add(this.BarSonota);
            this.PnlHeader.Controls.Add(this.tBar1);
            this.PnlHeader.Size = new Size(1597, 38);
            this.PnlHeader.Controls.SetChildIndex(this.tBar1, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarSonota, 0);
            this.PnlHeader.Controls.SetChildIndex(this.tBar3, 0);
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
            // tBar1
            //
            this.tBar1._AllUpOnClosing = false;
            this.tBar1.Dock = DockStyle.None;
            this.tBar1.Items.AddRange(new ToolStripItem[] {
                this.BtnSend,
                this.toolStripSeparator1,
                this.BtnSame,
                this.BtnDivide,
                this.BtnHenkou,
                this.toolStripSeparator2,
                this.BtnDoRef,
                this.toolStripSeparator5,
                this.BtnSetCmmd,
                this.BtnRecv});
            this.tBar1.Location = new Point(369, 2);
            this.tBar1.Name = "tBar1";
            this.tBar1.Size = new Size(393, 25);
            this.tBar1.TabIndex = 22;
            this.tBar1.Text = "tBar1";
            //
            // BtnSend
            //
            this.BtnSend.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSend.ForeColor = Color.Maroon;
            this.BtnSend.Image = ((Image)(resources.GetObject("BtnSend.Image")));
            this.BtnSend.ImageTransparentColor = Color.Magenta;
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new Size(33, 22);
            this.BtnSend.Text = MessageTranslator.TransMsg(39066);
            this.BtnSend.ToolTipText = MessageTranslator.TransMsg(41040);
            this.BtnSend.Click += new EventHandler(this.ButtonClick);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            //
            // BtnSame
            //
            this.BtnSame.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSame.Image = ((Image)(resources.GetObject("BtnSame.Image")));
            this.BtnSame.ImageTransparentColor = Color.Magenta;
            this.BtnSame.Name = "BtnSame";
            this.BtnSame.Size = new Size(45, 22);
            this.BtnSame.Text = MessageTranslator.TransMsg(41041);
            this.BtnSame.ToolTipText = MessageTranslator.TransMsg(41042);
            this.BtnSame.Click += new EventHandler(this.ButtonClick);
            //
            // BtnDivide
            //
            this.BtnDivide.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDivide.Image = ((Image)(resources.GetObject("BtnDivide.Image")));
            this.BtnDivide.ImageTransparentColor = Color.Magenta;
            this.BtnDivide.Name = "BtnDivide";
            this.BtnDivide.Size = new Size(33, 22);
            this.BtnDivide.Text = MessageTranslator.TransMsg(41043);
            this.BtnDivide.ToolTipText = MessageTranslator.TransMsg(41044);
            this.BtnDivide.Click += new EventHandler(this.ButtonClick);
            //
            // BtnHenkou
            //
            this.BtnHenkou.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnHenkou.Image = ((Image)(resources.GetObject("BtnHenkou.Image")));
            this.BtnHenkou.ImageTransparentColor = Color.Magenta;
            this.BtnHenkou.Name = "BtnHenkou";
            this.BtnHenkou.Size = new Size(45, 22);
            this.BtnHenkou.Text = MessageTranslator.TransMsg(43302);
            this.BtnHenkou.ToolTipText = MessageTranslator.TransMsg(41466);
            this.BtnHenkou.Click += new EventHandler(this.ButtonClick);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            //
            // BtnDoRef
            //
            this.BtnDoRef.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDoRef.ForeColor = Color.Maroon;
            this.BtnDoRef.Image = ((Image)(resources.GetObject("BtnDoRef.Image")));
            this.BtnDoRef.ImageTransparentColor = Color.Magenta;
            this.BtnDoRef.Name = "BtnDoRef";
            this.BtnDoRef.Size = new Size(88, 22);
            this.BtnDoRef.Text = MessageTranslator.TransMsg(43303);
            this.BtnDoRef.ToolTipText = MessageTranslator.TransMsg(41046);
            this.BtnDoRef.Click += new EventHandler(this.ButtonClick);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            //
            // BtnSetCmmd
            //
            this.BtnSetCmmd.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSetCmmd.Image = ((Image)(resources.GetObject("BtnSetCmmd.Image")));
            this.BtnSetCmmd.ImageTransparentColor = Color.Magenta;
            this.BtnSetCmmd.Name = "BtnSetCmmd";
            this.BtnSetCmmd.Size = new Size(57, 22);
            this.BtnSetCmmd.Text = MessageTranslator.TransMsg(41417);
            this.BtnSetCmmd.ToolTipText = MessageTranslator.TransMsg(41425);
            this.BtnSetCmmd.Click += new EventHandler(this.BtnSetCmmd_Click);
            //
            // BtnRecv
            //
            this.BtnRecv.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnRecv.Image = ((Image)(resources.GetObject("BtnRecv.Image")));
            this.BtnRecv.ImageTransparentColor = Color.Magenta;
            this.BtnRecv.Name = "BtnRecv";
            this.BtnRecv.Size = new Size(33, 22);
            this.BtnRecv.Text = MessageTranslator.TransMsg(40558);
            this.BtnRecv.ToolTipText = MessageTranslator.TransMsg(41049);
            this.BtnRecv.Click += new EventHandler(this.ButtonClick);
            //
            // tBar3
            //
            this.tBar3._AllUpOnClosing = false;
            this.tBar3.Dock = DockStyle.None;
            this.tBar3.Items.AddRange(new ToolStripItem[] {
                this.BtnDState,
                this.BtnRefState,
                this.BtnRStatus,
                this.toolStripSeparator3,
                this.BtnDiference,
                this.BtnAgain,
                this.BtnCheckErr});
            this.tBar3.Location = new Point(762, 2);
            this.tBar3.Name = "tBar3";
            this.tBar3.Size = new Size(365, 25);
            this.tBar3.TabIndex = 24;
            this.tBar3.Text = "tBar3";
            //
            // BtnDState
            //
            this.BtnDState.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDState.ForeColor = Color.MediumBlue;
            this.BtnDState.Image = ((Image)(resources.GetObject("BtnDState.Image")));
            this.BtnDState.ImageTransparentColor = Color.Magenta;
            this.BtnDState.Name = "BtnDState";
            this.BtnDState.Size = new Size(66, 22);
            this.BtnDState.Text = MessageTranslator.TransMsg(41653);
            this.BtnDState.ToolTipText = MessageTranslator.TransMsg(41654);
            this.BtnDState.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.FilterDropDown_ItemClicked);
            //
            // BtnRefState
            //
            this.BtnRefState.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnRefState.ForeColor = Color.MediumBlue;
            this.BtnRefState.Image = ((Image)(resources.GetObject("BtnRefState.Image")));
            this.BtnRefState.ImageTransparentColor = Color.Magenta;
            this.BtnRefState.Name = "BtnRefState";
            this.BtnRefState.Size = new Size(91, 22);
            this.BtnRefState.Text = MessageTranslator.TransMsg(16834);
            this.BtnRefState.ToolTipText = MessageTranslator.TransMsg(41580);
            this.BtnRefState.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.FilterDropDown_ItemClicked);
            //
            // BtnRStatus
            //
            this.BtnRStatus.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnRStatus.ForeColor = Color.MediumBlue;
            this.BtnRStatus.Image = ((Image)(resources.GetObject("BtnRStatus.Image")));
            this.BtnRStatus.ImageTransparentColor = Color.Magenta;
            this.BtnRStatus.Name = "BtnRStatus";
            this.BtnRStatus.Size = new Size(66, 22);
            this.BtnRStatus.Text = MessageTranslator.TransMsg(41469);
            this.BtnRStatus.ToolTipText = MessageTranslator.TransMsg(41470);
            this.BtnRStatus.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.FilterDropDown_ItemClicked);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            //
            // BtnDiference
            //
            this.BtnDiference.AccessibleName = "CC";
            this.BtnDiference.CheckOnClick = true;
            this.BtnDiference.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnDiference.ForeColor = Color.MediumBlue;
            this.BtnDiference.Image = ((Image)(resources.GetObject("BtnDiference.Image")));
            this.BtnDiference.ImageTransparentColor = Color.Magenta;
            this.BtnDiference.Name = "BtnDiference";
            this.BtnDiference.Size = new Size(33, 22);
            this.BtnDiference.Text = MessageTranslator.TransMsg(40835);
            this.BtnDiference.ToolTipText = MessageTranslator.TransMsg(41052);
            this.BtnDiference.Click += new EventHandler(this.FilterButton_Click);
            //
            // BtnAgain
            //
            this.BtnAgain.AccessibleName = "CC";
            this.BtnAgain.CheckOnClick = true;
            this.BtnAgain.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAgain.ForeColor = Color.MediumBlue;
            this.BtnAgain.Image = ((Image)(resources.GetObject("BtnAgain.Image")));
            this.BtnAgain.ImageTransparentColor = Color.Magenta;
            this.BtnAgain.Name = "BtnAgain";
            this.BtnAgain.Size = new Size(57, 22);
            this.BtnAgain.Text = MessageTranslator.TransMsg(41471);
            this.BtnAgain.ToolTipText = MessageTranslator.TransMsg(43304);
            this.BtnAgain.Click += new EventHandler(this.FilterButton_Click);
            //
            // BtnCheckErr
            //
            this.BtnCheckErr.AccessibleName = "AA";
            this.BtnCheckErr.CheckOnClick = true;
            this.BtnCheckErr.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnCheckErr.ForeColor = Color.MediumBlue;
            this.BtnCheckErr.Image = ((Image)(resources.GetObject("BtnCheckErr.Image")));
            this.BtnCheckErr.ImageTransparentColor = Color.Magenta;
            this.BtnCheckErr.Name = "BtnCheckErr";
            this.BtnCheckErr.Size = new Size(36, 22);
            this.BtnCheckErr.Text = MessageTranslator.TransMsg(5994);
            this.BtnCheckErr.ToolTipText = MessageTranslator.TransMsg(43063);
            this.BtnCheckErr.Click += new EventHandler(this.FilterButton_Click);
            //
            // DblPanelReSendReceive
            //
            this.DblPanelReSendReceive._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DblPanelReSendReceive._BtnDoText = MessageTranslator.TransMsg(3988);
            this.DblPanelReSendReceive._CanClose = true;
            this.DblPanelReSendReceive._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.DblPanelReSendReceive._HeaderText = MessageTranslator.TransMsg(40850);
            this.DblPanelReSendReceive.BorderStyle = BorderStyle.FixedSingle;
            this.DblPanelReSendReceive.Controls.Add(this.RadioReDo);
            this.DblPanelReSendReceive.Controls.Add(this.TabCont);
            this.DblPanelReSendReceive.Location = new Point(478, 434);
            this.DblPanelReSendReceive.MinimumSize = new Size(100, 28);
            this.DblPanelReSendReceive.Name = "DblPanelReSendReceive";
            this.DblPanelReSendReceive.OriginalHeight = 0;
            this.DblPanelReSendReceive.Size = new Size(361, 322);
            this.DblPanelReSendReceive.TabIndex = 43;
            this.DblPanelReSendReceive.Visible = false;
            //
            // RadioReDo
            //
            this.RadioReDo._Caption = MessageTranslator.TransMsg(41473);
            this.RadioReDo._ItemIndex = 0;
            this.RadioReDo._Items = MessageTranslator.TransMsg(43191);
            this.RadioReDo._PropertyName = null;
            this.RadioReDo._UseSSBinding = false;
            this.RadioReDo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.RadioReDo.Location = new Point(43, 246);
            this.RadioReDo.Name = "RadioReDo";
            this.RadioReDo.Size = new Size(267, 65);
            this.RadioReDo.TabIndex = 6;
            this.RadioReDo.TabStop = false;
            this.RadioReDo.Text = MessageTranslator.TransMsg(41473);
            //
            // TabCont
            //
            this.TabCont.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.TabCont.Controls.Add(this.TabReSend);
            this.TabCont.Controls.Add(this.TabReReceive);
            this.TabCont.Location = new Point(0, 27);
            this.TabCont.Name = "TabCont";
            this.TabCont.SelectedIndex = 0;
            this.TabCont.Size = new Size(359, 213);
            this.TabCont.TabIndex = 1;
            //
            // TabReSend
            //
            this.TabReSend.Controls.Add(this.label4);
            this.TabReSend.Controls.Add(this.label2);
            this.TabReSend.Controls.Add(this.BtnSendAgain);
            this.TabReSend.Controls.Add(this.EditSendAgainDate);
            this.TabReSend.Controls.Add(this.EditSendAgainCustName);
            this.TabReSend.Location = new Point(4, 22);
            this.TabReSend.Name = "TabReSend";
            this.TabReSend.Padding = new Padding(3);
            this.TabReSend.Size = new Size(351, 187);
            this.TabReSend.TabIndex = 0;
            this.TabReSend.Text = MessageTranslator.TransMsg(12474);
            this.TabReSend.UseVisualStyleBackColor = true;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(26, 118);
            this.label4.Name = "label4";
            this.label4.Size = new Size(269, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = MessageTranslator.TransMsg(41428);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(19, 18);
            this.label2.Name = "label2";
            this.label2.Size = new Size(229, 24);
            this.label2.TabIndex = 4;
            this.label2.Text = MessageTranslator.TransMsg(41427);
            //
            // BtnSendAgain
            //
            this.BtnSendAgain.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BtnSendAgain.Location = new Point(220, 144);
            this.BtnSendAgain.Name = "BtnSendAgain";
            this.BtnSendAgain.Size = new Size(75, 23);
            this.BtnSendAgain.TabIndex = 2;
            this.BtnSendAgain.Text = MessageTranslator.TransMsg(30041);
            this.BtnSendAgain.UseVisualStyleBackColor = true;
            this.BtnSendAgain.Click += new EventHandler(this.BtnAgain_Click);
            //
            // EditSendAgainDate
            //
            this.EditSendAgainDate.EditorWidth = 123;
            this.EditSendAgainDate._Caption = MessageTranslator.TransMsg(15632);
            this.EditSendAgainDate._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainDate._FieldType = AppGlobals.TFieldType.ftString;
            this.EditSendAgainDate._ImeMode = ImeMode.NoControl;
            this.EditSendAgainDate._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditSendAgainDate.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainDate.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainDate._PropertyName = "";
            this.EditSendAgainDate._RowCount = 0;
            this.EditSendAgainDate._StrVal = "";
            this.EditSendAgainDate._UseSSBinding = false;
            this.EditSendAgainDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.EditSendAgainDate.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditSendAgainDate.LabelForeColor = SystemColors.ControlText;
            this.EditSendAgainDate.Location = new Point(49, 86);
            this.EditSendAgainDate.Name = "EditSendAgainDate";
            this.EditSendAgainDate.ScrollBars = ScrollBars.None;
            this.EditSendAgainDate.Size = new Size(246, 20);
            this.EditSendAgainDate.TabIndex = 1;
            this.EditSendAgainDate.TextAlign = HorizontalAlignment.Left;
            this.EditSendAgainDate.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditSendAgainDate.TxBxForeColor = SystemColors.ControlText;
            //
            // EditSendAgainCustName
            //
            this.EditSendAgainCustName.EditorWidth = 123;
            this.EditSendAgainCustName._Caption = MessageTranslator.TransMsg(3316);
            this.EditSendAgainCustName._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainCustName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditSendAgainCustName._ImeMode = ImeMode.NoControl;
            this.EditSendAgainCustName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditSendAgainCustName.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainCustName.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSendAgainCustName._PropertyName = "";
            this.EditSendAgainCustName._RowCount = 0;
            this.EditSendAgainCustName._StrVal = "";
            this.EditSendAgainCustName._UseSSBinding = false;
            this.EditSendAgainCustName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.EditSendAgainCustName.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditSendAgainCustName.LabelForeColor = SystemColors.ControlText;
            this.EditSendAgainCustName.Location = new Point(49, 56);
            this.EditSendAgainCustName.Name = "EditSendAgainCustName";
            this.EditSendAgainCustName.ScrollBars = ScrollBars.None;
            this.EditSendAgainCustName.Size = new Size(246, 20);
            this.EditSendAgainCustName.TabIndex = 0;
            this.EditSendAgainCustName.TextAlign = HorizontalAlignment.Left;
            this.EditSendAgainCustName.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditSendAgainCustName.TxBxForeColor = SystemColors.ControlText;
            //
            // TabReReceive
            //
            this.TabReReceive.Controls.Add(this.label5);
            this.TabReReceive.Controls.Add(this.label3);
            this.TabReReceive.Controls.Add(this.BtnReceveAgain);
            this.TabReReceive.Controls.Add(this.EditReceiveAgainDate);
            this.TabReReceive.Controls.Add(this.EditReceiveAgainCustName);
            this.TabReReceive.Location = new Point(4, 22);
            this.TabReReceive.Name = "TabReReceive";
            this.TabReReceive.Padding = new Padding(3);
            this.TabReReceive.Size = new Size(351, 187);
            this.TabReReceive.TabIndex = 1;
            this.TabReReceive.Text = MessageTranslator.TransMsg(40851);
            this.TabReReceive.UseVisualStyleBackColor = true;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new Point(26, 118);
            this.label5.Name = "label5";
            this.label5.Size = new Size(235, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = MessageTranslator.TransMsg(41429);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Red;
            this.label3.Location = new Point(19, 18);
            this.label3.Name = "label3";
            this.label3.Size = new Size(229, 24);
            this.label3.TabIndex = 6;
            this.label3.Text = MessageTranslator.TransMsg(41427);
            //
            // BtnReceveAgain
            //
            this.BtnReceveAgain.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BtnReceveAgain.Location = new Point(220, 144);
            this.BtnReceveAgain.Name = "BtnReceveAgain";
            this.BtnReceveAgain.Size = new Size(75, 23);
            this.BtnReceveAgain.TabIndex = 5;
            this.BtnReceveAgain.Text = MessageTranslator.TransMsg(30041);
            this.BtnReceveAgain.UseVisualStyleBackColor = true;
            this.BtnReceveAgain.Click += new EventHandler(this.BtnAgain_Click);
            //
            // EditReceiveAgainDate
            //
            this.EditReceiveAgainDate.EditorWidth = 123;
            this.EditReceiveAgainDate._Caption = MessageTranslator.TransMsg(15631);
            this.EditReceiveAgainDate._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainDate._FieldType = AppGlobals.TFieldType.ftString;
            this.EditReceiveAgainDate._ImeMode = ImeMode.NoControl;
            this.EditReceiveAgainDate._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditReceiveAgainDate.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainDate.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainDate._PropertyName = "";
            this.EditReceiveAgainDate._RowCount = 0;
            this.EditReceiveAgainDate._StrVal = "";
            this.EditReceiveAgainDate._UseSSBinding = false;
            this.EditReceiveAgainDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.EditReceiveAgainDate.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditReceiveAgainDate.LabelForeColor = SystemColors.ControlText;
            this.EditReceiveAgainDate.Location = new Point(49, 86);
            this.EditReceiveAgainDate.Name = "EditReceiveAgainDate";
            this.EditReceiveAgainDate.ScrollBars = ScrollBars.None;
            this.EditReceiveAgainDate.Size = new Size(246, 20);
            this.EditReceiveAgainDate.TabIndex = 4;
            this.EditReceiveAgainDate.TextAlign = HorizontalAlignment.Left;
            this.EditReceiveAgainDate.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditReceiveAgainDate.TxBxForeColor = SystemColors.ControlText;
            //
            // EditReceiveAgainCustName
            //
            this.EditReceiveAgainCustName.EditorWidth = 123;
            this.EditReceiveAgainCustName._Caption = MessageTranslator.TransMsg(3316);
            this.EditReceiveAgainCustName._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainCustName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditReceiveAgainCustName._ImeMode = ImeMode.NoControl;
            this.EditReceiveAgainCustName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditReceiveAgainCustName.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainCustName.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditReceiveAgainCustName._PropertyName = "";
            this.EditReceiveAgainCustName._RowCount = 0;
            this.EditReceiveAgainCustName._StrVal = "";
            this.EditReceiveAgainCustName._UseSSBinding = false;
            this.EditReceiveAgainCustName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.EditReceiveAgainCustName.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditReceiveAgainCustName.LabelForeColor = SystemColors.ControlText;
            this.EditReceiveAgainCustName.Location = new Point(49, 56);
            this.EditReceiveAgainCustName.Name = "EditReceiveAgainCustName";
            this.EditReceiveAgainCustName.ScrollBars = ScrollBars.None;
            this.EditReceiveAgainCustName.Size = new Size(246, 20);
            this.EditReceiveAgainCustName.TabIndex = 3;
            this.EditReceiveAgainCustName.TextAlign = HorizontalAlignment.Left;
            this.EditReceiveAgainCustName.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EditReceiveAgainCustName.TxBxForeColor = SystemColors.ControlText;
            //
            // BarSonota
            //
            this.BarSonota._AllUpOnClosing = false;
            this.BarSonota._Hint = "";
            this.BarSonota.Dock = DockStyle.None;
            this.BarSonota.Items.AddRange(new ToolStripItem[] {
                this.BtnMaster,
                this.BtnReSendRecv,
                this.toolStripSeparator7,
                this.BtnMinWID,
                this.EditWID});
            this.BarSonota.Location = new Point(1136, 4);
            this.BarSonota.Name = "BarSonota";
            this.BarSonota.Size = new Size(33, 25);
            this.BarSonota.TabIndex = 45;
            this.BarSonota.Text = "taBar1";
            //
            // BtnMaster
            //
            this.BtnMaster.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnMaster.Image = ((Image)(resources.GetObject("BtnMaster.Image")));
            this.BtnMaster.ImageTransparentColor = Color.Magenta;
            this.BtnMaster.Name = "BtnMaster";
            this.BtnMaster.Size = new Size(69, 22);
            this.BtnMaster.Text = MessageTranslator.TransMsg(41701);
            this.BtnMaster.ToolTipText = MessageTranslator.TransMsg(41050);
            this.BtnMaster.Visible = false;
            this.BtnMaster.Click += new EventHandler(this.ItemRegistration);
            //
            // BtnReSendRecv
            //
            this.BtnReSendRecv.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnReSendRecv.Image = ((Image)(resources.GetObject("BtnReSendRecv.Image")));
            this.BtnReSendRecv.ImageTransparentColor = Color.Magenta;
            this.BtnReSendRecv.Name = "BtnReSendRecv";
            this.BtnReSendRecv.Size = new Size(57, 22);
            this.BtnReSendRecv.Text = MessageTranslator.TransMsg(40831);
            this.BtnReSendRecv.ToolTipText = MessageTranslator.TransMsg(41050);
            this.BtnReSendRecv.Visible = false;
            this.BtnReSendRecv.Click += new EventHandler(this.ButtonClick);
            //
            // toolStripSeparator7
            //
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 25);
            this.toolStripSeparator7.Visible = false;
            //
            // BtnMinWID
            //
            this.BtnMinWID.AccessibleName = "CC";
            this.BtnMinWID.CheckOnClick = true;
            this.BtnMinWID.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnMinWID.ForeColor = Color.MediumBlue;
            this.BtnMinWID.Image = ((Image)(resources.GetObject("BtnMinWID.Image")));
            this.BtnMinWID.ImageTransparentColor = Color.Magenta;
            this.BtnMinWID.Name = "BtnMinWID";
            this.BtnMinWID.Size = new Size(33, 22);
            this.BtnMinWID.Text = MessageTranslator.TransMsg(16213);
            this.BtnMinWID.ToolTipText = MessageTranslator.TransMsg(40837);
            this.BtnMinWID.Visible = false;
            this.BtnMinWID.Click += new EventHandler(this.FilterButton_Click);
            //
            // EditWID
            //
            this.EditWID.Name = "EditWID";
            this.EditWID.Size = new Size(30, 25);
            this.EditWID.Visible = false;
            //
            // TerminalForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1304, 599);
            this.Controls.Add(this.DblPanelReSendReceive);
            this.Name = "WTrml";
            this.Text = "WTrml";
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DblPanelReSendReceive, 0);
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
            this.tBar1.ResumeLayout(false);
            this.tBar1.PerformLayout();
            this.tBar3.ResumeLayout(false);
            this.tBar3.PerformLayout();
            this.DblPanelReSendReceive.ResumeLayout(false);
            this.DblPanelReSendReceive.PerformLayout();
            this.TabCont.ResumeLayout(false);
            this.TabReSend.ResumeLayout(false);
            this.TabReSend.PerformLayout();
            this.TabReReceive.ResumeLayout(false);
            this.TabReReceive.PerformLayout();
            this.BarSonota.ResumeLayout(false);
            this.BarSonota.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
