/*
 * Lists host order-answer rows, filters them through toolbar toggles and drop-down menus that
 * PrepareSQL turns into WHERE fragments, and exchanges order and answer files with vendors via
 * OrderDataExchange and MailDispatcher. Command_Click handles the main command buttons. Send runs
 * RemindOverdue, ReceiveDt and SendData in that order. Apply runs ApplyAnswers, which writes
 * changed answers into slips via HostToSlipWrite and then calls ExpandSameAnswers. The receive
 * button and the start timer both reach the static ReceiveDt_Static, so exchange, dispatcher and
 * NowReceiving are static and shared by every instance. SelectAgain_Click records a vendor and
 * timestamp that DoAgain_Click later passes to ClearSendReceive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;


namespace OrderEntry
{
  /// <summary>
  /// Window over the host answer table. It overrides the DataEntryForm hooks (Each_Load,
  /// PrepareSQL, Call_CellFormatting, On_CalcFields, TX00_KeyDown, TimerStarted_Tick) to add its
  /// own filters, colouring, key mapping and background receiving.
  /// </summary>
  public class HostWindow : DataEntryForm
  {
    public static HostWindow Instance;
    /// <summary>
    /// Created in the constructor and also assigned to the base Lib, so the base form and this
    /// window work on the same ItemModel.
    /// </summary>
    public ItemModel FrmLib;
    /// <summary>
    /// Static and created lazily by Command_Click or ReceiveDt_Static, whichever runs first.
    /// SendData, RemindOverdue, RequestAgainSelected, ApplyAnswers and SelectAgain_Click
    /// dereference it without a null check, so one of those two must have run before them.
    /// </summary>
    private static OrderDataExchange exchange;

    /// <summary>
    /// Static mail sender shared by sending and receiving. SendData creates it on demand.
    /// ReceiveDt_Static also creates it, but keeps it only after InitMail succeeds.
    /// </summary>
    private static MailDispatcher dispatcher;
    /// <summary>
    /// Built in Each_Load from SystemSettings; HostToSlipWrite calls MentSlip on it, so answers can
    /// only be applied after the window has loaded.
    /// </summary>
    private AlneNix.SlipProcessor slipProcessor;
    /// <summary>
    /// Created on first use, only when an answered slip on branch 0 has a DoSeiban value in
    /// AppGlobals.fbs_SeibanSet and has to be propagated.
    /// </summary>
    private AllocationManager allocationManager;
    /// <summary>
    /// Re-entry guard for SendData: set for the duration of one send and cleared in its finally
    /// block, so a second call meanwhile returns false without sending.
    /// </summary>
    public bool NowSending;

    /// <summary>
    /// The menu items are built in Each_Load, not in InitializeComponent, so they are null until
    /// then; PrepareSQL checks the first item of each group before comparing texts. A choice is
    /// recognised only by comparing the drop-down button's Text with an item's Text.
    /// </summary>
    private MacroMenuItem menuStateAll; // 状態「すべて」
    private MacroMenuItem menuStateNew; // 状態「新規」
    private MacroMenuItem menuStateNotReturned; // 状態「未返信」
    private MacroMenuItem menuStateNeedAnswer; // 「回答必要」 DState NAns以外
    private MacroMenuItem menuStateNoAnswer; // 「未回答」 DState=NAns
    private MacroMenuItem menuStateNotTransferred; // 「未転送」
    private MacroMenuItem menuRefAll;  //参照状態「全て」
    private MacroMenuItem menuRefDivided; //参照状態「分納分」
    private MacroMenuItem menuRefNotSeen; //参照状態「未見」
    private MacroMenuItem menuRefNotAMot; //参照状態「未訂正」
    private MacroMenuItem menuStatusBoth; //状態「両方」
    private MacroMenuItem menuStatusFixed; //状態「確定」
    private MacroMenuItem menuStatusNaiji;//状態「内示」

    private TankTable tankData; // 他のメソッドではtt.TnkDbを使っているがコンフリクト防止のため独自に用意
    /// <summary>
    /// Record reused for every price insert in ReflectPriceToTank; it is cleared once when created,
    /// and before each insert only Code, Vendor, SPrice and Price are set.
    /// </summary>
    private TTankRc tankRc;
    /// <summary>
    /// Value-type key of order number and branch. SameList.Contains compares it field by field
    /// through default struct equality, so two keys with the same POrder and PEda count as one.
    /// </summary>
    private struct OrderKey { public string
      POrder;
      public int PEda;
    } // 発注番号・発注枝番
    /// <summary>
    /// Seiban and BEda pair stored as the value in the SameKaitou dictionaries, under the string
    /// key Seiban + "_" + BEda.
    /// </summary>
    private struct SeibanGroup { public string
      Seiban;
      public int BEda;
    } // 背番・番地
    /// <summary>
    /// Single scratch key reused while collecting SameList entries. Because it is a struct,
    /// List.Add stores a copy, so later reuse does not change entries already stored.
    /// </summary>
    private OrderKey orderKey;
    /// <summary>
    /// againVendor, againDateText and againDateTime are set by SelectAgain_Click and read by
    /// DoAgain_Click. A zero againDateTime means no selection has been made yet, and DoAgain_Click
    /// refuses to run.
    /// </summary>
    private string againVendor;
    private string againDateText;
    private decimal againDateTime;
    private System.ComponentModel.IContainer components;
    private StatefulToolStrip tBar1;
    private MacroButton BtnSend;
    private MacroButton BtnDoAgain;
    private ToolStripSeparator toolStripSeparator2;
    private MacroButton BtnDoRef;
    private ToolStripSeparator toolStripSeparator3;
    private TransactionPanel DblPanelReSendReceive;
    private TabControl TabCont;
    private TabPage TabReSend;
    private TabPage TabReReceive;
    private MacroButton2 BtnSendAgain;
    private TextBoxWithLabel EditSendAgainDate;
    private TextBoxWithLabel EditSendAgainVendorName;
    private MacroButton2 BtnReceveAgain;
    private TextBoxWithLabel EditReceiveAgainDate;
    private TextBoxWithLabel EditReceiveAgainVendorName;
    private SingleButtonToolBar BarSonota;
    private MacroButton BtnSetCmmd;
    private ToolStripSeparator toolStripSeparator5;
    private Label label3;
    private Label label2;
    private Label label5;
    private Label label4;
    private MacroButton BtnAgain;
    private MacroButton BtnMinWID;
    private ToolStripTextBox EditWID;
    private MacroButton BtnReSendRecv;
    private MacroButton BtnRecv;
    private ToolStripSeparator toolStripSeparator7;
    private RadioButtonGroup RadioReDo;
    private StatefulToolStrip tBar3;
    private MacroButton BtnDiference;
    private MacroButton BtnCheckErr;
    private MacroDropDownButton BtnDState;
    private MacroDropDownButton BtnRStatus;
    private MacroDropDownButton BtnRefState;
    /// <summary>
    /// Sets the base form layout flags (main detail grid and tree view on, the other panels off,
    /// start timer interval 100) before InitializeComponent builds the controls, then creates the
    /// item model shared with the base class.
    /// </summary>
    public HostWindow()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = false;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = false;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseTreeView = true;
      FrmCnt.UseBarDesName = false;
      // Interval of the start timer whose Tick is handled by TimerStarted_Tick, which performs a
      // background receive.
      FrmCnt.TimerStartedInterval = 100;

      InitializeComponent();
      FrmLib = new ItemModel();
      Lib = FrmLib;

    }

    /// <summary>
    /// Empty override: the base debug-button handler is not called on this window.
    /// </summary>
    public override void On_DebBtn_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Builds the three filter drop-downs, wires the re-send/re-receive panel's execute button and
    /// assigns key hints. It must run before PrepareSQL, On_BtnAll_Click or HostToSlipWrite can use
    /// the menus and slipProcessor.
    /// </summary>
    public override void Each_Load(object sender, EventArgs e)
    {
      slipProcessor = new AlneNix.SlipProcessor(SystemSettings);

      // Removes the "Put" and "Cancel" navigation buttons from the main data house; this window
      // edits rows only through its own commands.
      MainDh.DeleteNVBtns(new List<string>() { "Put", "Cancel" });

      BarSonota.BtnV.Image = BRABERIO.Properties.Resources.Sonota;
      #region 状態切替メニュー
      menuStateAll = new MacroMenuItem();
      menuStateNew = new MacroMenuItem();
      menuStateNotReturned = new MacroMenuItem();
      menuStateNeedAnswer = new MacroMenuItem();
      menuStateNoAnswer = new MacroMenuItem();
      menuStateNotTransferred = new MacroMenuItem();

      menuStateAll.Text = MessageTranslator.TransMsg(41572);
      menuStateNew.Text = MessageTranslator.TransMsg(41642);
      menuStateNotReturned.Text = MessageTranslator.TransMsg(41643);
      menuStateNeedAnswer.Text = MessageTranslator.TransMsg(41644);
      menuStateNoAnswer.Text = MessageTranslator.TransMsg(41645);
      menuStateNotTransferred.Text = MessageTranslator.TransMsg(41646);

      menuStateAll.Name = "BtnBoth";
      menuStateNew.Name = "BtnNew2";
      menuStateNotReturned.Name = "BtnNotReturn2";
      menuStateNeedAnswer.Name = "BtnNeed";
      menuStateNoAnswer.Name = "BtnNoAns";
      menuStateNotTransferred.Name = "BtnNoTrn";

      BtnDState.DropDownItems.Add(menuStateAll);
      BtnDState.DropDownItems.Add(menuStateNew);
      BtnDState.DropDownItems.Add(menuStateNotReturned);
      BtnDState.DropDownItems.Add(menuStateNeedAnswer);
      BtnDState.DropDownItems.Add(menuStateNoAnswer);
      BtnDState.DropDownItems.Add(menuStateNotTransferred);
      // The "all" item carries the button's initial caption as its Tag. Choosing it puts that
      // caption back on the button, and PrepareSQL compares the caption only with the other items.
      // So no state condition is added, provided that caption differs from their texts. The two
      // other groups below follow the same pattern.
      menuStateAll.Tag = BtnDState.Text;
      #endregion
      #region 参照状態切替メニュー
      menuRefAll = new MacroMenuItem();
      menuRefDivided = new MacroMenuItem();
      menuRefNotSeen = new MacroMenuItem();
      menuRefNotAMot = new MacroMenuItem();

      menuRefAll.Text = MessageTranslator.TransMsg(41572);// すべて
      menuRefDivided.Text = MessageTranslator.TransMsg(41647);// 開示済
      menuRefNotSeen.Text = MessageTranslator.TransMsg(41573);// 未見
      menuRefNotAMot.Text = MessageTranslator.TransMsg(41574);// 未訂正

      menuRefAll.Name = "BtnFSAll";
      menuRefDivided.Name = "BtnFSDivide";
      menuRefNotSeen.Name = "BtnFSNotDone";
      menuRefNotAMot.Name = "BtnFSNotAMot";

      BtnRefState.DropDownItems.Add(menuRefAll);
      BtnRefState.DropDownItems.Add(menuRefDivided);
      BtnRefState.DropDownItems.Add(menuRefNotSeen);
      BtnRefState.DropDownItems.Add(menuRefNotAMot);
      menuRefAll.Tag = BtnRefState.Text;
      #endregion
      #region 状態切替メニュー
      menuStatusBoth = new MacroMenuItem();
      menuStatusFixed = new MacroMenuItem();
      menuStatusNaiji = new MacroMenuItem();

      menuStatusBoth.Text = MessageTranslator.TransMsg(41475);// 両方
      menuStatusFixed.Text = MessageTranslator.TransMsg(41478);// 確定
      menuStatusNaiji.Text = MessageTranslator.TransMsg(41479);// 内示

      menuStatusBoth.Name = "BtnRSBoth";
      menuStatusFixed.Name = "BtnRSKaku";
      menuStatusNaiji.Name = "BtnRSNaiji";

      BtnRStatus.DropDownItems.Add(menuStatusBoth);
      BtnRStatus.DropDownItems.Add(menuStatusFixed);
      BtnRStatus.DropDownItems.Add(menuStatusNaiji);
      menuStatusBoth.Tag = BtnRStatus.Text;
      #endregion

      // Wired here rather than in InitializeComponent; the panel's execute button runs
      // ClearSendReceive with the vendor and time chosen earlier through SelectAgain_Click.
      DblPanelReSendReceive.BtnDo.Click += DoAgain_Click; // 再送信/再受信
      #region Hint設定
      // The four hint keys match the keys TX00_KeyDown maps to the same buttons.
      SystemSettings.SetHint(BtnSend, SystemSettings.KeyMainBtn);
      SystemSettings.SetHint(BtnRecv, SystemSettings.KeySubBtn);
      SystemSettings.SetHint(BtnDoRef, SystemSettings.KeyPost);
      SystemSettings.SetHint(BtnDoAgain, SystemSettings.KeyCopy);
      #endregion
      MainForm6.Instance.lblReceived.Visible = false;
    }

    /// <summary>
    /// Unchecks the difference, re-request and minimum-WID toggles before the base shows data, so
    /// the first query after showing carries none of those conditions; the error toggle is not
    /// reset here.
    /// </summary>
    public override void Each_AfterShown()
    {
      BtnDiference.Checked = false;
      BtnAgain.Checked = false;
      BtnMinWID.Checked = false;
      base.Each_AfterShown();
    }

    /// <summary>
    /// Called by the base with the query parts by reference; each active filter is appended to
    /// WhereStr through SqlHelper.BetweenAnd. The alias h is the host table throughout.
    /// </summary>
    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
    {
      base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
      // Keeps answered rows (ADATETIME set) whose answered volume or date differs from the
      // requested one, e.g. RCVOL 100 with ACVOL 80.
      if (BtnDiference.Checked)
      {
        WhereStr = SqlHelper.BetweenAnd(WhereStr, "h.ADATETIME<>0 and (h.RCVOL<>h.ACVOL or h.RNDATE<>h.ANDATE)");
      }
      if (BtnMinWID.Checked)
      {
        // An empty box is treated as 1, so checking the toggle without typing keeps rows with
        // WID>=1.
        if (TextExtensions.isNull(EditWID.Text))
        {
          EditWID.Text = "1"; // 未入力なら1を入力したこととする。
        }
        int Tmp;
        // A non-integer entry shows a message and returns before any later filter (error, state
        // menus, re-request) is appended, so the query runs with only the conditions added so far.
        if (!int.TryParse(EditWID.Text, out Tmp))
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(41357), null);
          return;
        }
        // The validated text is concatenated as typed, e.g. "3" gives h.WID>=3.
        WhereStr = SqlHelper.BetweenAnd(WhereStr, "h.WID>=" + EditWID.Text);
      }
      if (BtnCheckErr.Checked)
      {
        // Error filter: rows where ANSERR or ERRSTATE is not null.
        WhereStr = SqlHelper.BetweenAnd(WhereStr, "(" + SqlHelper.IsNotNull("h.ANSERR",false) + " or " + SqlHelper.IsNotNull("h.ERRSTATE",false) + ")");
      }
      if (menuStateAll != null)
      { // 状態切替
        // The state menus are matched by caption. When the button shows its default caption
        // nothing matches and no state condition is added.
        if (BtnDState.Text == menuStateNew.Text)
        {// 新規

            // New: COMSTATE 'New' or null, and neither a send timestamp (RDATETIME) nor an answer
            // timestamp (ADATETIME) recorded.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, "((h.COMSTATE=" + SqlHelper.QuoteValue("New") + " or " + SqlHelper.IsNull("COMSTATE",false) + ") and (h.RDATETIME=0 and h.ADATETIME=0))");
        }
        else if (BtnDState.Text == menuStateNotReturned.Text)
        {// 未返信

            // Not returned: answer expected (DSTATE not 'NAns'), sent or transferred, REFSTATE
            // outside the AMot set, sent but not answered. RefStateNotInAMotSQL names REFSTATE
            // unqualified, so Replace prefixes the alias.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("h.DSTATE",SqlHelper.QuoteValue("NAns")) + " and ((h.COMSTATE=" + SqlHelper.QuoteValue("Sent") + " or h.COMSTATE=" + SqlHelper.QuoteValue("TrRv") + ") and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE","h.REFSTATE") + " and (h.RDATETIME<>0 and h.ADATETIME=0))");
        }
        else if (BtnDState.Text == menuStateNeedAnswer.Text)
        {// 回答必要

            // Need answer and No answer (next branch) split on DSTATE = 'NAns'; a null DSTATE
            // falls on the need-answer side via NotEqOrNull.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("h.DSTATE",SqlHelper.QuoteValue("NAns")));
        }
        else if (BtnDState.Text == menuStateNoAnswer.Text)
        {// 未回答

            WhereStr = SqlHelper.BetweenAnd(WhereStr, "h.DSTATE=" + SqlHelper.QuoteValue("NAns"));
        }
        else if (BtnDState.Text == menuStateNotTransferred.Text)
        {// 未転送

            // Not transferred: COMSTATE not 'TrRv' (or null), sent but not answered, REFSTATE
            // outside the AMot set.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("h.COMSTATE",SqlHelper.QuoteValue("TrRv")) + " and h.RDATETIME<>0 and h.ADATETIME=0 and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE","h.REFSTATE"));
        }

      }

      if (menuRefAll != null)
      { // 参照状態切替
        if (BtnRefState.Text == menuRefDivided.Text)
        {// 分納分
          // Divided mode replaces the FROM clause built by the base with a comma self-join to h2,
          // restating the header join m. h2 is a row with ORGNUM set on the same PORDER and IBAN.
          // A branch-0 row (KBAN=0) matches when its PEDA equals h2.ORGNUM. A batch row matches
          // when PEDA agrees and its KBAN equals h2.ORGNUM. In either case a row with an empty
          // ORGNUM of its own also qualifies.
          FromStr = " from " + AppStartup.HostTbl + " h left join " + AppStartup.HeadTbl + " m on m.CODE=h.CODE," + AppStartup.HostTbl + " h2";
          WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.IsNotNull("h2.ORGNUM",false) + @" and h.PORDER=h2.PORDER and h.IBAN=h2.IBAN and 
(
h.KBAN=0 and (h.PEDA=h2.ORGNUM or h.ORGNUM='')
or
h.KBAN<>0 and h.PEDA=h2.PEDA and (h.KBAN=h2.ORGNUM or h.ORGNUM='')
)");
        }
        else if (BtnRefState.Text == menuRefNotSeen.Text)
        {// 未見
            // Not seen: REFSTATE is anything but 'Done', or null.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, SqlHelper.NotEqOrNull("h.REFSTATE",SqlHelper.QuoteValue("Done")));
        }
        else if (BtnRefState.Text == menuRefNotAMot.Text)
        {// 未訂正
            WhereStr = SqlHelper.BetweenAnd(WhereStr, "(" + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE","h.REFSTATE") + ")");
        }
      }

      if (menuStatusBoth != null)
      { // 状態切替
        if (BtnRStatus.Text == menuStatusFixed.Text)
        {// 確定
            // Fixed rows have RSTATUS 0; the other branch uses the configured NaijiStatus value.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, "h.RSTATUS=0");
        }
        else if (BtnRStatus.Text == menuStatusNaiji.Text)
        {// 内示
            WhereStr = SqlHelper.BetweenAnd(WhereStr, "h.RSTATUS=" + SystemSettings.NaijiStatus.ToString());
        }
      }
      if (BtnAgain.Checked)
      {
        // Adds DISTINCT right after the first "select", found case-insensitively by searching the
        // lowered text, because one h row can join several h2 rows below.
        SelectStr = SelectStr.Insert(TextExtensions.Pos(SelectStr.ToLower(), "select", false) + 6, " distinct ");
        // Pairs each row with related rows of the same order and IBAN. On branch 0 it matches the
        // same branch, or the one named by ORGNUM. On a batch it matches the same batch, or the
        // one named by ORGNUM.
        FromStr = FromStr + " left join " + AppStartup.HostTbl + @" h2 on 
h.PORDER=h2.PORDER  and (h.ORGNUM=h2.PEDA or h2.PEDA=h.PEDA) and h.KBAN=h2.KBAN and h2.KBAN=0 and h.IBAN=h2.IBAN
or
h.PORDER=h2.PORDER and h.PEDA=h2.PEDA and (h.ORGNUM=h2.KBAN or h2.KBAN=h.KBAN) and h2.KBAN>0 and h.IBAN=h2.IBAN";
        // Filtering on an h2 column in WHERE drops rows with no matching h2, so only rows with an
        // 'Agin' or 'Hen' counterpart remain.
        WhereStr = SqlHelper.BetweenAnd(WhereStr, "h2.REFSTATE in (" + SqlHelper.QuoteValue("Agin") + "," + SqlHelper.QuoteValue("Hen") + ")");
        // Replaces the base ordering so the rows of one key are listed together, highest
        // REQUESTAGAIN value first.
        OrderByStr = " order by h.PORDER,h.PEDA,h.KBAN,h.IBAN,h.REQUESTAGAIN desc";
      }
    }
    /// <summary>
    /// Shared by the toggle buttons and the WID box. When the clicked toggle ends up checked, All
    /// is cleared and DoSelect set so the redisplay applies the new condition. Unchecking, or
    /// clicking the WID box (not a MacroButton), only redisplays.
    /// </summary>
    private void FilterButton_Click(object sender, EventArgs e)
    {
      if (sender is MacroButton && (sender as MacroButton).Checked)
      {
        ActiveDh.BtnAll.Checked = false;
        ActiveDh.DoSelect = true;
      }
      Redisplay(0);
    }
    /// <summary>
    /// Shared by the three drop-downs. An item with a Tag (an "all" item) restores the default
    /// caption and leaves All as it is. Any other item becomes the caption that PrepareSQL matches,
    /// and clears All so the condition takes effect.
    /// </summary>
    private void StateMenu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (sender is MacroDropDownButton)
      {
        MacroDropDownButton bs = sender as MacroDropDownButton;
        if (e.ClickedItem.Tag != null)
        {
          bs.Text = e.ClickedItem.Tag.ToString();
        }
        else
        {
          bs.Text = e.ClickedItem.Text;
          ActiveDh.BtnAll.Checked = false;
          ActiveDh.DoSelect = true;
        }
        ClickInvoker.SortToolBar(this, PnlHeader);
        Redisplay(0);
      }
    }

    /// <summary>
    /// Resets every filter before the base reload runs: captions come back from the Tags set in
    /// Each_Load, so this needs Each_Load to have run, and the four toggles are unchecked.
    /// </summary>
    public override void On_BtnAll_Click(object sender, EventArgs e)
    {
      BtnDState.Text = menuStateAll.Tag.ToString();
      BtnRefState.Text = menuRefAll.Tag.ToString();
      BtnRStatus.Text = menuStatusBoth.Tag.ToString();
      BtnDiference.Checked = false;
      BtnMinWID.Checked = false;
      BtnCheckErr.Checked = false;
      BtnAgain.Checked = false;

      base.On_BtnAll_Click(sender, e);
      ClickInvoker.SortToolBar(this, PnlHeader);
    }

    /// <summary>
    /// 各一覧の書式設定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void Call_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      base.Call_CellFormatting(sender, e);
      // Only the main grid gets the extra colouring below; other grids keep the base formatting.
      if (!(sender is EnhancedGrid) || (EnhancedGrid)sender != MainDh.Grid) { return; }
      int ci = e.ColumnIndex;
      int cr = e.RowIndex;
      EnhancedGrid eo = (EnhancedGrid)sender;
      // Rows with DSTATE 'NAns' show the no-answer placeholder in the answer columns and skip
      // every later rule for that cell.
      if (eo["DSTATE", cr].Value.ToString() == "NAns")
      {
        if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ANDATE", "ACVOL", "ADATETIME", "AHITO", "TRANFILE" }))
        {
          e.Value = OrderDataExchange.DtNoAnsStr;
        }
        return;
      }
      // && binds tighter than ||, so this reads as three alternatives: a COMSTATE cell holding
      // "Err", or a non-empty ANSERR cell, or a non-empty ERRSTATE cell. Each such cell is painted
      // red.
      if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "COMSTATE" }) && eo[ci, cr].Value.ToString() == "Err" ||
        (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ANSERR" }) && TextExtensions.isNotNull(eo[ci, cr].Value.ToString())) ||
        (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ERRSTATE" }) && TextExtensions.isNotNull(eo[ci, cr].Value.ToString())))
      {
        e.Value = eo[ci, cr].Value;
        eo[ci, cr].Style.BackColor = Color.Red;
      }
      if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ANDATE" }))// 納期
      {
        // Compares the answered date text with the requested RNDATE text. A difference is coloured
        // one way on AMot rows and another way otherwise. Rows with no difference that are not
        // AMot get the change colour when REQUESTAGAIN starts with "Agin".
        if (TextExtensions.isNotNull(eo[ci, cr].Value.ToString()) && eo["RNDATE", cr].Value.ToString() != eo[ci, cr].Value.ToString())
        {
          if (eo["REFSTATE", cr].Value.ToString() == "AMot")
          {
            eo[ci, cr].Style.BackColor = AppGlobals.WDifMotoColorSCM;
          }
          else
          {
            eo[ci, cr].Style.BackColor = AppGlobals.WDifValColorSCM;
          }
        }
        else if (eo["REFSTATE", cr].Value.ToString() != "AMot" && TextExtensions.Substr(eo["REQUESTAGAIN", cr].Value.ToString(), 0, 4) == "Agin")
        {
          eo[ci, cr].Style.BackColor = AppGlobals.HenkouColorSCM;
        }

      }
      if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ACVOL" }))// 数量
      {
        // Same rule for volume, except an answered volume of "0" counts as no answer: ACVOL 80
        // against RCVOL 100 is coloured, ACVOL 0 is not.
        if (eo[ci, cr].Value.ToString() != "0" && eo["RCVOL", cr].Value.ToString() != eo[ci, cr].Value.ToString())
        {
          if (eo["REFSTATE", cr].Value.ToString() == "AMot")
          {
            eo[ci, cr].Style.BackColor = AppGlobals.WDifMotoColorSCM;
          }
          else
          {
            eo[ci, cr].Style.BackColor = AppGlobals.WDifValColorSCM;
          }
        }
        else if (eo["REFSTATE", cr].Value.ToString() != "AMot" && TextExtensions.Substr(eo["REQUESTAGAIN", cr].Value.ToString(), 0, 4) == "Agin")
        {
          eo[ci, cr].Style.BackColor = AppGlobals.HenkouColorSCM;
        }
      }
      // The unit price is masked with the no-answer placeholder unless DSTATE is in DtPriceSet.
      if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "APRICE" }) && TextExtensions.NotIn(eo["DSTATE", cr].Value.ToString(), OrderDataExchange.DtPriceSet))// 単価
      {
        e.Value = OrderDataExchange.DtNoAnsStr;
      }
      // An answer timestamp of 0 is stored for rows not yet answered and is shown blank.
      if (TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "ADATETIME" }) && eo[ci, cr].Value.ToString() == "0")// 回答日時
      {
        e.Value = "";
      }
      // Adds a status suffix to REFSTATE cells other than AMot and Done. The "not returned" text
      // is set when COMSTATE is Sent or TrRv. The "all returned" text replaces it when ADATETIME
      // is set. For example, value "Agin" with COMSTATE "Sent" and ADATETIME 0 shows "Agin<" +
      // message 41480 + ">".
      if (eo["REFSTATE", cr].Value.ToString() != "AMot" && TextExtensions.In(eo.Columns[ci].DataPropertyName, new string[] { "REFSTATE" }) && TextExtensions.NotIn(eo[ci, cr].Value.ToString(), new string[] { "Done" }))
      {// 参照状態が訂正済でなく、完了もしていない
        string rs = "";
        if (TextExtensions.In(eo["COMSTATE", cr].Value.ToString(), new string[] { "Sent", "TrRv" }))
        {
          rs = MessageTranslator.TransMsg(41480);// 未返信
        }
        if (UiMessages.ConvD(eo["ADATETIME", cr].Value) != decimal.Zero)
        {
          rs = MessageTranslator.TransMsg(41481);// 全返信
        }
        if (TextExtensions.isNotNull(rs))
        {
          if (TextExtensions.isNotNull(e.Value.ToString()))
          {
            e.Value = e.Value.ToString() + "<" + rs + ">";
          }
          else
          {
            e.Value = rs;
          }
        }
      }
    }
    /// <summary>
    /// Colours whole rows for StartRow up to but not including LastRow. Each grid row ri is mapped
    /// to its data row r. The error test reads MainData at r, and the grey test reads the grid cell
    /// at ri.
    /// </summary>
    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      base.On_CalcFields(g, StartRow, LastRow, Db);
      for (int ri = StartRow; ri < LastRow; ri++)
      {
        int r = g.GetDtRowIndex(ri);
        // Error background only for rows not in RfAMotSet, so handled rows never turn red here;
        // they get grey text in the next step instead.
        if ((MainData.GetStr("COMSTATE", r) == "Err" || TextExtensions.isNotNull(MainData.GetStr("ANSERR", r)) || TextExtensions.isNotNull(MainData.GetStr("ERRSTATE", r))) && TextExtensions.NotIn(MainData.GetStr("REFSTATE", r), OrderDataExchange.RfAMotSet))// 送受信エラー
        {
          g.Rows[ri].DefaultCellStyle.BackColor = AppGlobals.ErrColorSCM;
        }
        if (TextExtensions.In(g["REFSTATE", ri].Value.ToString(), OrderDataExchange.RfAMotSet))//処理済はグレーで表示
        {
          g.Rows[ri].DefaultCellStyle.ForeColor = AppGlobals.Gray7;
        }
      }
    }
    /// <summary>
    /// Keeps UpDownKeyPressed current for every key, then maps the four configured keys to the
    /// send, receive, apply and re-request buttons (the same keys shown as hints in Each_Load). Any
    /// other key goes to the base handler.
    /// </summary>
    public override void TX00_KeyDown(object sender, KeyEventArgs e)
    {
      if (KeyCancel) { return; }
      if (TextExtensions.In(e.KeyCode, new Keys[] { Keys.Down, Keys.Up, Keys.Next, Keys.Prior }))
      {
        UpDownKeyPressed = true;
      }
      else
      {
        UpDownKeyPressed = false;
      }

      if (e.KeyCode == SystemSettings.KeyMainBtn)
      {
        ClickInvoker.ClickV(BtnSend, ref e);
        return;
      }
      if (e.KeyCode == SystemSettings.KeySubBtn)
      {
        ClickInvoker.ClickV(BtnRecv, ref e);
        return;
      }
      if (e.KeyCode == SystemSettings.KeyPost)
      {
        ClickInvoker.Click(BtnDoRef, true);
        return;
      }
      if (e.KeyCode == SystemSettings.KeyCopy)
      {
        ClickInvoker.Click(BtnDoAgain, true);
        return;
      }

      base.TX00_KeyDown(sender, e);
    }
    #region メソッド
    public enum TMakeWhereStrType
    {/// <summary>単体を指定するのに使う文字列。PORDER以下の一意となる項目。</summary>
      wUnique,
      /// <summary>分納を指定するのに使う文字列。</summary>
      wDivided,
      /// <summary>回答済のものを対象とするための文字列。回答済とはRDATETIME<>0 and ADATETIME<>0を指す。</summary>
      wAnsed
    }
    /// <summary>
    /// 文字列検索対象項目をつなげて返す。
    /// </summary>
    /// <param name="WhereStrType">文字列検索対象のタイプ</param>
    /// <param name="HostData">回答データ</param>
    /// <param name="BetuName">h.PORDERなどのように現在の文字列の頭に付けるものを指定する</param>
    /// <param name="SetAnd">ANDでつなげるかどうか</param>
    /// <returns>つなげた文字列を返す</returns>
    public static string MakeWhereStr(TMakeWhereStrType WhereStrType, HostTable HostData, string BetuName, bool SetAnd)
    {
      string rs = "";
      // A non-empty prefix is given a trailing dot, so "h" and "h." both produce h.CODE; an empty
      // prefix leaves the columns unqualified.
      if (TextExtensions.isNotNull(BetuName))
      {
        if (!BetuName.EndsWith(".")) { BetuName += "."; }
      }
      switch (WhereStrType)
      {
        case TMakeWhereStrType.wUnique:
          // Identifies exactly one host row by all seven key columns. Text values go through
          // EscapeLiteral and numbers through ToString, e.g. prefix "h" and POrder "A'1" give
          // h.PORDER='A''1'.
          rs = BetuName + "CODE='" + EscapeLiteral(HostData.Code) + @"' and " + BetuName + "PORDER='" + EscapeLiteral(HostData.POrder) + @"' and " + BetuName + "PEDA=" + HostData.ProcessBranch.ToString() + " and " + BetuName + "KBAN=" + HostData.BatchNumber.ToString() + " and " + BetuName + "IBAN=" + HostData.BankAccount.ToString() +
            " and " + BetuName + "WID=" + HostData.WorkId.ToString() + " and " + BetuName + "REQUESTAGAIN='" + EscapeLiteral(HostData.RequestAgain) + "'";
          break;
        case TMakeWhereStrType.wAnsed:
          rs = "(" + BetuName + "RDATETIME<>0 and " + BetuName + "ADATETIME<>0)";
          break;
      }
      // With SetAnd the fragment is prefixed by " and " only when it is non-empty, so callers can
      // append it straight after another fragment, as HostToSlipWrite does with wAnsed after
      // wUnique.
      if (SetAnd && TextExtensions.isNotNull(rs)) { rs = " and " + rs; }
      return rs;
    }
    private static string EscapeLiteral(string value)
    {
      // Null becomes an empty string and each single quote is doubled, e.g. A'B becomes A''B, so
      // the value stays inside one SQL literal.
      return value == null ? "" : value.Replace("'", "''");
    }
    private string MakeItemMessage(string POrder, int PEda, int KBan, int IBan, string OrgNum)
    {
      // Builds the label used to group selected rows in RequestAgainSelected. Branch-0 rows show
      // order, branch and IBan. Batch rows also show the batch number, or ORGNUM in its place when
      // ORGNUM is set.
      if (KBan == 0)
      {
        return MessageTranslator.TransMsg(352) + POrder + MessageTranslator.TransMsg(41482) + PEda.ToString() + MessageTranslator.TransMsg(41930) + IBan.ToString();
      }
      else
      {
        if (TextExtensions.isNull(OrgNum))
        {
          return MessageTranslator.TransMsg(352) + POrder + MessageTranslator.TransMsg(38633) + PEda.ToString() + MessageTranslator.TransMsg(30449) + KBan.ToString() + MessageTranslator.TransMsg(41930) + IBan.ToString();
        }
        else
        {
          return MessageTranslator.TransMsg(352) + POrder + MessageTranslator.TransMsg(38633) + PEda.ToString() + MessageTranslator.TransMsg(30449) + OrgNum + MessageTranslator.TransMsg(41930) + IBan.ToString();
        }
      }

    }
    /// <summary>
    /// Runs in one transaction in two passes. The first pass only checks the selection. The second
    /// pass issues a re-request for each selected row that has already been sent. Returns false
    /// when blocked or when a re-request fails, true when the user declines. Otherwise it returns
    /// the result of the last RequestAgain call, which stays false if no selected row had been
    /// sent.
    /// </summary>
    private bool RequestAgainSelected()
    {
      bool ok = false;
      int cnt = 0;
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41471), false);
        List<int> sels = MainDh.SelectedList(1, false, "");
        List<string> msgs = new List<string>();
        List<string> notmsgs = new List<string>();
        string m;
        foreach (int r in sels)
        {
          MainData.CurrentIndex = r;
          m = MakeItemMessage(MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, MainData.BankAccount, MainData.OrgNum);
          // A label goes into msgs only if no selected row with that label has WID 0. For example,
          // label X with rows WID 0 and WID 2 ends in notmsgs, while label Y with a single WID 1
          // row ends in msgs and blocks the run.
          if (MainData.WorkId == 0)
          {
            if (!notmsgs.Contains(m)) { notmsgs.Add(m); }
            if (msgs.Contains(m)) { msgs.Remove(m); }
          }
          else
          {
            if (!notmsgs.Contains(m) && !msgs.Contains(m)) { msgs.Add(m); }
          }
        }
        // Any label in msgs is listed under a heading, and the transaction is rolled back before
        // anything is written.
        if (msgs.Count > 0)
        {
          string M = "\r\n\r\n" + MessageTranslator.TransMsg(32417) + "\r\n";// 項番
          for (int mi = 0; mi < msgs.Count; mi++)
          {
            M += msgs[mi] + "\r\n";
          }
          UiMessages.MsgS(MessageTranslator.TransMsg(41483) + M);
          SqlHelper.RBTrans(MessageTranslator.TransMsg(41471));
          return false;
        }

        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41484) + "\r\n" + MessageTranslator.TransMsg(41575)))
        {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(41471));
          return true;
        }
        foreach (int r in sels)
        {
          MainData.CurrentIndex = r;
          // Only rows already sent (RDateTime set) are re-requested. Rows still waiting for their
          // first answer are logged and skipped, and are not counted in cnt.
          if (MainData.RDateTime != decimal.Zero)
          {
            ok = exchange.RequestAgain((HostTable)MainData, ((HostTable)MainData).All);
            // The first failure rolls back the whole batch, including re-requests already made for
            // earlier rows.
            if (!ok)
            {
              UiMessages.MsgS(MessageTranslator.TransMsg(41210));//発注情報の更新に失敗しました。
              SqlHelper.RBTrans(MessageTranslator.TransMsg(41471));
              return false;
            }
            cnt += 1;
          }
          else
          { // 回答待ち状態
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(41485) + SqlHelper.MakeCodePOrderEKIMsg(MainData.Code, MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, MainData.BankAccount), true);
          }
        }
        SqlHelper.EndTrans(MessageTranslator.TransMsg(41471));
        UiMessages.MsgEnd(cnt);
      }
      catch (Exception E)
      {
        // Any exception rolls back the transaction, and ok is returned as it stood.
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(41471), E);
      }
      return ok;
    }
    /// <summary>
    /// 代替元の発注番号・発注枝番・分納番号を受け取って、現在登録されている伝票の発注枝番・分納番号を返す。
    /// </summary>
    /// <param name="PrtsOrder">発注番号</param>
    /// <param name="PEda">発注枝番</param>
    /// <param name="KBan">分納番号</param>
    /// <returns>見つかればTrue</returns>
    private bool FindCurrentKey(string PrtsOrder, ref int PEda, ref int KBan, int IBan, string OrgNum)
    {
      bool ok = false;
      HostTable kMtu = new HostTable();
      // For a branch-0 row (KBan 0) the candidates are host rows whose PEDA equals OrgNum, checked
      // in WID order. The first one whose order, branch and batch 0 exist in the slip table
      // supplies PEda. For example, OrgNum "2" gives PEda 2 if slip P1/2/0 exists.
      if (KBan == 0)
      {
        if (kMtu.GetSQL("select PORDER,PEDA,KBAN,IBAN,WID,REQUESTAGAIN from " + AppStartup.HostTbl + " where  PORDER=" + SqlHelper.QuoteValue(PrtsOrder) + " and PEDA=" + SqlHelper.QuoteValue(OrgNum) + " and KBAN=" + KBan.ToString() + " and IBAN=" + IBan.ToString() + " order by WID"))
        {
          do
          { // 代替中の伝票を探す
            if (TextExtensions.isNotNull(SqlHelper.GetStr("select PORDER from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(PrtsOrder, kMtu.ProcessBranch, KBan))))
            {
              PEda = kMtu.ProcessBranch;
              return true;
            }
          } while (kMtu.Next());
        }
      }
      else
      {
        // For a batch the candidates keep PEda and have KBAN equal to OrgNum. The first whose slip
        // exists supplies KBan, e.g. OrgNum "1" sets KBan to 1.
        if (kMtu.GetSQL("select PORDER,PEDA,KBAN,IBAN,WID,REQUESTAGAIN from " + AppStartup.HostTbl + " where PORDER=" + SqlHelper.QuoteValue(PrtsOrder) + " and PEDA=" + PEda.ToString() + " and KBAN=" + SqlHelper.QuoteValue(OrgNum) + " and IBAN=" + IBan.ToString() + " order by WID"))
        {
          do
          {
            if (TextExtensions.isNotNull(SqlHelper.GetStr("select PORDER from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(PrtsOrder, PEda, kMtu.BatchNumber))))
            {
              KBan = kMtu.BatchNumber;
              return true;
            }
          } while (kMtu.Next());
        }
        else { return false; }
      }
      // ok is never set in this method, so every path that finds no slip returns false.
      return ok;
    }
    private void ReflectPriceToTank(DataRowEditor HostData)
    {//ﾏｽﾀｰの単価を更新
      // Does nothing unless DoReflectToTankMSCM is on. The table is created on first use and then
      // kept for later calls.
      if (!SystemSettings.DoReflectToTankMSCM) { return; }
      if (tankData == null)
      {
        tankData = new TankTable();// 他のメソッドではtt.TnkDbを使っているがコンフリクト防止のため独自に用意
        tankRc = new TTankRc();
        tankRc.Clear();
      }
      // Looks for price rows of this code and vendor whose TDATE..EDATE range contains the
      // requested date RNDate and whose TVOL does not exceed the received volume.
      if (tankData.GetSQL(@"select TID,SPRICE,PRICE from " + AppStartup.TankTbl + @" where CODE=" + SqlHelper.QuoteValue(HostData.Code) + @" and VENDOR=" + SqlHelper.QuoteValue(HostData.Vendor) + @" 
 and TDATE<=" + SqlHelper.QuoteValue(HostData.RNDate) + @"and EDATE>=" + SqlHelper.QuoteValue(HostData.RNDate) + @" and TVOL<=" + HostData.ReceivedVolume.ToString()))
      {
        // Exactly one match gets the answered price. Several matches are left unchanged, and no
        // match inserts a new price row instead.
        if (tankData.RecordCount == 1)
        {
          tankData.Price = HostData.APrice;
          tankData.Update(false, "", false, true);
        }
      }
      else
      {
        tankRc.Code = HostData.Code;
        tankRc.Vendor = HostData.Vendor;
        tankRc.SPrice = HostData.APrice;
        tankRc.Price = HostData.APrice;
        tankData.Insert(tankRc, TDMode.err, true, false);
      }
    }
    /// <summary>
    /// HostからSlipへ書き込みを行う。回答情報の反映。
    /// </summary>
    /// <param name="HostData">回答データ</param>
    /// <returns>Slipの納期か数量が変わり、背番がある場合はTrue</returns>
    public bool HostToSlipWrite(DataRowEditor HostData)
    {
      // Writes the outcome back to the host row. With no error code it sets REFSTATE 'Done';
      // otherwise it sets ERRSTATE to the code and leaves REFSTATE as is. With SetYDate it also
      // copies the slip's YDate. The wAnsed clause limits the update to rows that are both sent
      // and answered. The callers ignore the returned flag.
      Func<TSlipRc, bool, string, bool> bt = (Slip, SetYDate, ErrStateCode) =>
      {
        string inJup;
        if (TextExtensions.isNull(ErrStateCode))
        {
          inJup = "REFSTATE=" + SqlHelper.QuoteValue("Done") + SqlHelper.SetInputDate(false);//参照状態=Doneを入れる
        }
        else
        {
          inJup = "ERRSTATE=" + SqlHelper.QuoteValue(ErrStateCode) + SqlHelper.SetInputDate(false);
        }
        if (SetYDate)
        {
          inJup = UiMessages.BetweenAddStr(",", inJup, "YDATE=" + SqlHelper.QuoteValue(Slip.YDate));
        }
        string Q = "update " + AppStartup.HostTbl + " Set " + inJup + " where " + MakeWhereStr(TMakeWhereStrType.wUnique, (HostTable)HostData, "", false) + MakeWhereStr(TMakeWhereStrType.wAnsed, null, "", true);
        return SqlHelper.ExeSQL(Q) > 0;
      };
      bool sl = false;
      bool cl = false;
      // Answers of the estimate kind (DState in DtMituSet) go to the request table instead of the
      // slip table. This branch leaves sl and cl false, so it always returns false.
      if (TextExtensions.In(HostData.DState, OrderDataExchange.DtMituSet))
      {//未見積
        RequestTable ccs = new RequestTable();
        if (ccs.GetSQL("select PORDER,PEDA,IBAN,ISTATUS,APRICE,AKVOL,ANDATE,ADATE,INPUTDATE,INPUTUSER from " + AppStartup.IraiTbl + " where " + SqlHelper.MakePOrderEStr(HostData.POrder, HostData.ProcessBranch) + " and IBAN=" + HostData.BankAccount.ToString()))
        {
          string Jup = " Set REFSTATE=" + SqlHelper.QuoteValue("Done") + SqlHelper.SetInputDate(false);
          // Request status 8 only marks the host row with Err3 and leaves the request row
          // unchanged.
          if (TextExtensions.In(ccs.IStatus, new int[] { 8 } ))
          {//中断指図
            Jup += ",ERRSTATE=" + SqlHelper.QuoteValue("Err3");
          }
          else
          {//中断指図以外
            ccs.AccumulatedVolume = HostData.MoveVolume;
            ccs.ANDate = HostData.ANDate;
            ccs.APrice = HostData.APrice;
            // The first six characters of the answer timestamp are formatted as the answer date.
            string VDT = TextExtensions.Substr(HostData.ADateTime.ToString(), 0, 6);
            VDT = UiMessages.SetDateFormat(VDT);
            ccs.ADate = VDT;// ベンダーが入力した回答日
            // Status 5 or 6 becomes 33 and any other status becomes 3, e.g. 2 → 3 and 6 → 33.
            if (TextExtensions.In(ccs.IStatus, new int[] { 5, 6 }))
            {
              ccs.IStatus = 33;
            }
            else
            {
              ccs.IStatus = 3;
            }
            ccs.Update(false, "", false, true);
          }
          // This update uses the unique key only, without the wAnsed restriction that bt applies.
          string Q = "update " + AppStartup.HostTbl + Jup + " where " + MakeWhereStr(TMakeWhereStrType.wUnique, (HostTable)HostData, "", false);
          SqlHelper.ExeSQL(Q);
        }
        else
        {
          Err.Exit(MessageTranslator.TransMsg(41709)); // 指図ﾃﾞｰﾀを取得できませんでした。
        }
      }
      else
      {
        SlipTable mtc = new SlipTable();
        SlipTable mtd = new SlipTable();
        TSlipRc SlipOld = new TSlipRc();
        TSlipRc Slip = new TSlipRc();
        TItemMemoryRc Item = new TItemMemoryRc();
        string ErrStateCode = "";
        // The rows are locked by Seiban when the answer has one and by item code otherwise, before
        // the slip is read.
        if (TextExtensions.isNotNull(HostData.Seiban))
        {
          SqlHelper.LockWithPrts(HostData.Code);
        }
        else
        {
          SqlHelper.LockWithCode(HostData.Code, true);
        }
        // An answer without an item code gets one resolved from the vendor's code and the vendor.
        if (TextExtensions.isNull(HostData.Code))
        {
          HostData.Code = SqlHelper.GetCodeFromVCode(HostData.VCode, HostData.Vendor);
        }
        // Slip key: order, branch, batch, code and vendor, taken as they stand in the answer.
        string W = "PORDER=" + SqlHelper.QuoteValue(HostData.POrder) + " and PEDA=" + HostData.ProcessBranch.ToString() + " and KBAN=" + HostData.BatchNumber.ToString() + " and CODE=" + SqlHelper.QuoteValue(HostData.Code) + " and VENDOR=" + SqlHelper.QuoteValue(HostData.Vendor);
        if (mtc.GetSQL("Select * From " + AppStartup.SlipTbl + " Where " + W))
        {
          SlipOld = mtc.All;
          Slip = mtc.All;
          // sl and cl record whether the answered date or volume differs from the slip. They
          // decide whether MentSlip runs, whether YDate is written back and what the method
          // returns.
          sl = Slip.NDate != HostData.ANDate;
          Slip.NDate = HostData.ANDate;
          cl = Slip.KVol != HostData.MoveVolume;
          Slip.KVol = HostData.MoveVolume;
          Slip.KVol0 = Slip.KVol;
          mtc.NDate = Slip.NDate;
          mtc.PDate = Slip.PDate;
          // Both volumes shrink by the same difference; KeyVolume simply becomes KVol. For
          // example, KeyVolume 100, KeyVolumeOriginal 120 and an answer of 80 give a difference of
          // 20, so KeyVolumeOriginal becomes 100 and KeyVolume 80.
          mtc.KeyVolumeOriginal = mtc.KeyVolumeOriginal - (mtc.KeyVolume - Slip.KVol);
          mtc.KeyVolume = mtc.KeyVolume - (mtc.KeyVolume - Slip.KVol);
          // A price is applied only when DState is in DtPriceSet and the answered price is
          // non-zero. If neither date nor volume changed, the row is saved here directly, because
          // MentSlip is not called on that path.
          if (TextExtensions.In(HostData.DState, OrderDataExchange.DtPriceSet) && HostData.APrice != decimal.Zero)
          {
            mtc.Price = HostData.APrice;
            Slip.Price = HostData.APrice;
            ReflectPriceToTank(HostData);
            if (!sl && !cl)
            {
              mtc.Update(false, "", false, true);
            }
          }
          // Nothing else changed, so the answer row is updated through bt and the method returns
          // false here.
          if (!(sl || cl)) { bt(Slip, sl, ErrStateCode); return false; }
          // Rewrites the slip from its before and after states. The flag arguments are positional
          // and differ from the split-slip call below, so compare the two before changing either.
          slipProcessor.MentSlip(null, mtc, SlipOld, ref Slip, ref Item, TMentHost.No, true, true, false, true, true, false, false, false, true, true, null, false, false);

          AppStartup.Log.Write(1,

        MessageTranslator.TransMsg(40941) + // 指示済
        MessageTranslator.TransMsg(17) + Slip.POrder +
        MessageTranslator.TransMsg(16) + Slip.PEda.ToString() +
        MessageTranslator.TransMsg(41276) + Slip.KBan.ToString() +
        MessageTranslator.TransMsg(23) + Slip.Code +
        MessageTranslator.TransMsg(169) + SlipOld.NDate + "→" + Slip.NDate +
        MessageTranslator.TransMsg(20) + UiMessages.ConvS(SlipOld.KVol, false) + "→" + UiMessages.ConvS(Slip.KVol, false),
          true);
          if (Slip.KBan == 0)
          {   // 代替元に登録があった場合、代替先へ展開
            if (TextExtensions.In(Slip.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
              // Created on first use and kept for later answers in this window.
              if (allocationManager == null)
              { allocationManager = new AllocationManager(SystemSettings); }
              string mm = "";
              allocationManager.MentSeibAllPOrder(SlipOld, Slip, null, ref mm, false, true, true, false, true, false);
            }
          }
        }
        else if (TextExtensions.isNotNull(HostData.OrgNum))
        {
          int PEda = HostData.ProcessBranch;
          int KBan = HostData.BatchNumber;
          int IBan = HostData.BankAccount;
          if (!FindCurrentKey(HostData.POrder, ref PEda, ref KBan, IBan, HostData.OrgNum))
          {
            ErrStateCode = "Err2";
            UiMessages.MsgS("Err2" + MessageTranslator.TransMsg(41974) + MessageTranslator.TransMsg(6) + HostData.POrder + MessageTranslator.TransMsg(2) + HostData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + HostData.BatchNumber.ToString() + MessageTranslator.TransMsg(118) + HostData.Code);
          }
          W = "PORDER=" + SqlHelper.QuoteValue(HostData.POrder) + " and PEDA=" + PEda.ToString() + " and KBAN=" + KBan.ToString() + " and CODE=" + SqlHelper.QuoteValue(HostData.Code) + " and VENDOR=" + SqlHelper.QuoteValue(HostData.Vendor);
          if (mtc.GetSQL("Select * From " + AppStartup.SlipTbl + " Where " + W))
          {// 代替元の伝票から分納を作る
            // SlipOld is cleared so MentSlip treats the copy as a new slip, which is re-keyed to
            // the answer's branch and batch and given the answered volume and date.
            SlipOld.Clear();
            Slip = mtc.All;
            Slip.PEda = HostData.ProcessBranch;
            Slip.KBan = HostData.BatchNumber;
            Slip.KVol = HostData.MoveVolume;
            Slip.KVol0 = Slip.KVol;
            Slip.NDate = HostData.ANDate;
            // A new branch-0 slip starts without allocation: HVol, Seiban and BEda are cleared,
            // and the Seiban may be filled again further down.
            if (Slip.KBan == 0)
            {
              Slip.HVol = decimal.Zero;
              Slip.Seiban = "";
              Slip.BEda = 0;
            }
            SqlHelper.GetItemRc(HostData.Code, HostData.Bumo, ref Item);
            // The lead time comes from the item's expiry fields and the slip volume. The purchase
            // date is then derived from the delivery date and the lead time on the section's
            // calendar, and YDate from both dates, the vendor's slip pattern and the item's DRate.
            decimal Kouk = UiMessages.CalcKouki(Item.ExpiryPeriod, Item.ExpiryPeriod2, Item.TaniKouki, Slip.KVol);
            Slip.PDate = UiMessages.OiageDate(Slip.NDate, Kouk, SqlHelper.GetCaleNo(Slip.Bumo));
            Slip.YDate = UiMessages.CalcYDate(Slip.PDate, Slip.NDate, SqlHelper.GetDenpPattern(Slip.Vendor), Item.DRate, SqlHelper.GetCaleNo(Slip.Bumo));
            // Setting sl makes bt write YDate and lets the method return true when the answer has
            // a Seiban.
            sl = true;
            // mtd starts empty and receives a copy of the origin row, then gets the new key, date
            // and volumes, so the origin row in mtc is left as it is.
            mtd.Table.Rows.Clear();
            SqlHelper.CopyDt2Dt(mtc, mtd, null, false, null, true, true);
            mtd.ProcessBranch = HostData.ProcessBranch;
            mtd.BatchNumber = HostData.BatchNumber;
            mtd.NDate = HostData.ANDate;
            mtd.KeyVolume = HostData.MoveVolume;
            mtd.KeyVolumeOriginal = HostData.MoveVolume;
            if (TextExtensions.In(HostData.DState, OrderDataExchange.DtPriceSet) && HostData.APrice != decimal.Zero)
            {
              mtd.Price = HostData.APrice;
              Slip.Price = HostData.APrice;
              ReflectPriceToTank(HostData);
            }
            bool AutoSeib = Slip.KBan != 0 || !TextExtensions.In(Slip.DoSeiban, AppGlobals.fbs_SeibanSet);// 新分納で代替元に背番があったら指図作成しない
            slipProcessor.MentSlip(null, mtd, SlipOld, ref Slip, ref Item, TMentHost.No, AutoSeib, true, false, false, true, false, false, false, true, true, null, false, false);
            AppStartup.Log.Write(1,
            MessageTranslator.TransMsg(40943) + // 分納指示
            MessageTranslator.TransMsg(17) + Slip.POrder +
            MessageTranslator.TransMsg(16) + Slip.PEda.ToString() +
            MessageTranslator.TransMsg(41276) + Slip.KBan.ToString() +
            MessageTranslator.TransMsg(23) + Slip.Code +
            MessageTranslator.TransMsg(20) + UiMessages.ConvS(Slip.KVol, false) +
            MessageTranslator.TransMsg(169) + Slip.NDate,
            true);
            if (Slip.KBan == 0)
            {   // 展開
              if (TextExtensions.In(Slip.DoSeiban, AppGlobals.fbs_SeibanSet))
              {
                if (allocationManager == null)
                { allocationManager = new AllocationManager(SystemSettings); }
                string mm = "";
                SlipTable dms = new SlipTable();
                // Looks for an allocation row h1 that points at the origin order and branch for
                // the same code and section, with its branch-0 slip. h2 is the unpointed
                // allocation row of the same order and branch for this code and section. Only the
                // current row of the result is used.
                if (dms.GetSQL(@"select s.*,h2.HID,h2.KVOL as H2KVOL from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + @" h1 
left join " + AppStartup.HikiTbl + @" h2 on h1.PORDER=h2.PORDER and h1.PEDA=h2.PEDA and h2.CODE=" + SqlHelper.QuoteValue(mtc.Code) + " and h2.BUMO=" + SqlHelper.QuoteValue(mtc.Bumo) + " and " + SqlHelper.IsNull("h2.IPORDER",false) + @"
 where h1.IPORDER=" + SqlHelper.QuoteValue(mtc.POrder) + " and h1.IEDA=" + mtc.ProcessBranch.ToString() + " and h1.CODE=" + SqlHelper.QuoteValue(mtc.Code) + " and h1.BUMO=" + SqlHelper.QuoteValue(mtc.Bumo) + " and s.PORDER=h1.PORDER and s.PEDA=h1.PEDA and s.KBAN=0"))
                {
                  TSlipRc dmr = dms.All;
                  allocationManager.Tenkai(dmr, ref Slip, ref mm, true, -1, "");
                  // h2's allocation is moved onto the new slip only when exactly one allocation
                  // row is deleted. For example, an HVOL of 10 and an H2KVOL of 5 give 15.
                  if (SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + dms.HID.ToString()) == 1)
                  {
                    SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SlipTbl + " set SEIBAN=" + SqlHelper.QuoteValue(mtc.Seiban) + ",BEDA=" + mtc.BEda.ToString() + ",HVOL=HVOL+" + dms.GetDcm("H2KVOL").ToString() + " where " + SqlHelper.MakePOrderEKStr(Slip.POrder, Slip.PEda, 0));
                  }
                }
              }
            }
          }
          else
          {
            // Found an origin key but no slip under it: the answer is marked Err2 through bt.
            ErrStateCode = "Err2";
            UiMessages.MsgS("Err2" + MessageTranslator.TransMsg(41974) + MessageTranslator.TransMsg(6) + HostData.POrder + MessageTranslator.TransMsg(2) + HostData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + HostData.BatchNumber.ToString() + MessageTranslator.TransMsg(118) + HostData.Code);
          }

        }
        else
        {
          ErrStateCode = "Err2";
          UiMessages.MsgS("Err2" + MessageTranslator.TransMsg(41974) + MessageTranslator.TransMsg(6) + HostData.POrder + MessageTranslator.TransMsg(2) + HostData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + HostData.BatchNumber.ToString() + MessageTranslator.TransMsg(118) + HostData.Code);
        }
        // Writes Done or the error code back to the host row. YDate is copied only when the date
        // changed or a split slip was created (sl).
        bt(Slip, sl, ErrStateCode);
      }
      // True only when the date or volume changed and the answer has a Seiban. ApplyAnswers uses
      // it to collect Seiban groups for ExpandSameAnswers; an empty Seiban gives false even when
      // the slip changed.
      return (sl || cl) && TextExtensions.isNotNull(HostData.Seiban);
    }
    /// <summary>
    /// 単価のみ返事があったのを反映できるか。
    /// </summary>
    private bool CanReflectPriceOnly()
    {
      return true;
    }

    /// <summary>
    /// Keeps the re-send/re-receive fields in step with the row the cursor moves to.
    /// </summary>
    public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
    {
      base.On_AfterScroll(Dh, e);
      SetDblPanelEdit();
    }
    /// <summary>
    /// Creates re-request rows for overdue provisional orders in their own transaction. Rows
    /// qualify when RSTATUS is the provisional status, YDATE is on or before DeliveryLimit,
    /// REFSTATE is outside the AMot set and DSTATE is not an estimate. Each row is joined to its
    /// item and to the vendor's section.
    /// </summary>
    private void RemindOverdue(string DeliveryLimit)
    {//発注済回答催促
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41576), false);
        HostTable HostData = new HostTable();
        THostRc Host;
        string WhereStr = " RSTATUS=" + SystemSettings.NaijiStatus.ToString() +
          " and YDATE<=" + SqlHelper.QuoteValue(DeliveryLimit) +
          " and " + OrderDataExchange.RefStateNotInAMotSQL + " and " + OrderDataExchange.DtNotMituSQL;
        //発注状態が内示で予定納期(期日)が指定日以前で再注(代替)でないもの
        if (HostData.GetSQL("select h.*,i.KOTEIM,s.NOANSTERM,s.WEB from " + AppStartup.HostTbl + " h," + AppStartup.ItemTbl + " i, " + AppStartup.SectTbl + " s where " + WhereStr + " and i.CODE=h.CODE and i.BUMO=h.BUMO and s.BUMO=h.VENDOR"))
        {
          do
          {
          // The new row starts as a copy of the found row. ClearHostRc resets it, and it is marked
          // 'Agin' with RStatus -1 before it is inserted next to the original.
          Host = HostData.All;
          exchange.ClearHostRc(ref Host);
          Host.RefState = "Agin";
          Host.RStatus = -1;
          // DState is recomputed only when DStateOuterKaku is 1 and the item's KOTEIM is 1. "Dt"
          // is passed when the old DState is in DtCanNotDiv.
          if (TextExtensions.In(SystemSettings.DStateOuterKaku, new int[] { 1 }) && TextExtensions.In(HostData.FixedMaterialCost, new int[] { 1 }))
          {
            string FurePrice = "";
            if (TextExtensions.In(Host.DState, OrderDataExchange.DtCanNotDiv))
            {
              FurePrice = "Dt";
            }
            Host.DState = exchange.GetDState( HostData.NoAnsTerm, Host.RNDate, Host.RStatus, Host.Price, Host.Code, Host.Bumo, HostData.Web, FurePrice);
          }
          HostData.Insert(Host);
          // For vendors whose web setting is 1, 3 or 5, the slip is also marked PSUMI 'W' with
          // DDATE set to the limit date.
          if (TextExtensions.In(SqlHelper.GetWeb(HostData.Vendor), new int[] { 1, 3, 5 }))
          {//WEB発注先であったならば
            SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set PSUMI=" + SqlHelper.QuoteValue("W") + ",DDATE=" + SqlHelper.QuoteValue(DeliveryLimit) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEKStr(HostData.POrder, HostData.ProcessBranch, HostData.BatchNumber));
          }
          } while (HostData.Next());
        }
        SqlHelper.EndTrans(MessageTranslator.TransMsg(41576));
      }
      catch (Exception E)
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(41576), E);
      }
    }

    /// <summary>
    /// Writes the rows matching Where to CSV and mails them inside one transaction. Returns true
    /// only when SendMailSCM reports success. The transaction is ended either way, and is rolled
    /// back only on an exception. A call made while NowSending is set returns false.
    /// </summary>
    private bool SendData(string Where)
    {
      bool ok = false;
      if (!NowSending)
      {
        NowSending = true;
        try
        {
          ClickInvoker.MouseHG(this);
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(41205), false);
          exchange.WriteCSV(Where, TByHostOrTrmnl.Host, false);
          if (dispatcher == null)
          {
            dispatcher = new MailDispatcher(exchange.mailer);
          }
          if (dispatcher.SendMailSCM(exchange, TByHostOrTrmnl.Host, TDataOrTran.Data, true))
          {
            ok = true;
          }
          SqlHelper.EndTrans(MessageTranslator.TransMsg(41205));
        }
        catch (Exception E)
        {
          SqlHelper.RBTransErr(MessageTranslator.TransMsg(41205), E);
        }
        finally
        {
          NowSending = false;
          ClickInvoker.MouseDef(this);
        }
      }
      return ok;
    }

    #region 回答受信(public)
    public static System.Type WindowType = typeof(HostWindow);
    /// <summary>
    /// Captured once at type initialisation. The receive transaction runs on this object, while the
    /// rest of the window uses SqlHelper transactions.
    /// </summary>
    private static InventoryCalculator ledgerDb = AppStartup.LedgerDb;
    /// <summary>
    /// Static copy of the network settings, captured at type initialisation. ReceiveDt_Static reads
    /// this copy, while TimerStarted_Tick checks the window's SystemSettings.
    /// </summary>
    private static global::AlneNix.AppSettings appSettings = AppStartup.Network;
    /// <summary>
    /// Static so the timer, the receive button and the send path share one guard; a receive started
    /// while another is running returns false at once.
    /// </summary>
    public static bool NowReceiving = false;
    public override void TimerStarted_Tick(object sender, EventArgs e)
    {
      // Without folder communication and without a sender address, the timer is switched off and
      // the message is shown once; the base tick is skipped.
      if (!SystemSettings.CommunicationByFolder && TextExtensions.isNull(SystemSettings.MsgSendFromAdr_Host))
      {
        TimerStarted.Enabled = false;
        UiMessages.MsgS(UiMessages.MakeSetteiMsg_withRoot(OrderDataExchange.NoSetteiMsg, AppStartup.FileLib.envSCMHost, ""));//本社受信時に受信または送信メールアドレスが保存されていない
        return;
      }
      // The grid is redisplayed only when new answer data was read.
      if (ReceiveDt_Static())
      {
        Redisplay(0);
      }
      base.TimerStarted_Tick(sender, e);
    }

    /// <summary>回答受信処理を呼ぶ。このメソッドは特定Dhを持たないので、別途各Dhで再表示をすること。</summary>
    /// <returns>bool ProcessResult</returns>
    public static bool ReceiveDt_Static()
    {
      if (!appSettings.CommunicationByFolder && TextExtensions.isNull(appSettings.MsgSendFromAdr_Host))
      {
        AppUtilities util = new AppUtilities();
        util.MsgS(util.MakeSetteiMsg_withRoot(OrderDataExchange.NoSetteiMsg, AppStartup.FileLib.envSCMHost, ""), null);//本社受信時に受信または送信メールアドレスが保存されていない
        return false;
      }
      bool ok = false;
      if (exchange == null)
      {
        exchange = new OrderDataExchange(TMailServerInfo.Host, appSettings);
      }
      if (!NowReceiving)
      {
        NowReceiving = true;
        try
        {
          // The dispatcher is kept once InitMail succeeds. If InitMail fails, it is dropped so the
          // next receive retries it, and this returns before any transaction is opened, and
          // NowReceiving is still cleared by the finally block.
          if (dispatcher == null)
          {
            dispatcher = new MailDispatcher(exchange.mailer);
            if (!dispatcher.InitMail("", null, true))
            {
              dispatcher = null;
              AppUtilities util = new AppUtilities();
              util.MsgS(OrderDataExchange.ErrSetteiMsg, null);
              return false;
            }
          }
          // An exception in any later step rolls back everything done in this transaction.
          ledgerDb.BeginTrans(MessageTranslator.TransMsg(41207), false);
          string Subject;
          exchange.ReceiveMail(out Subject, false);
          exchange.ReadTransCSV(TByHostOrTrmnl.Host, false);
          if (exchange.ReadCSV(TByHostOrTrmnl.Host, false))
          {
            exchange.AnsDataCheck();
            ok = true;
          }
          // Sends a Tran-type mail when WriteTransCSV returns true; the mail result is not checked
          // and does not affect the return value.
          if (exchange.WriteTransCSV(TByHostOrTrmnl.Host, false))
          {
            dispatcher.SendMailSCM(exchange, TByHostOrTrmnl.Host, TDataOrTran.Tran, true);
          }
          ledgerDb.EndTrans(MessageTranslator.TransMsg(41207));
        }
        catch (Exception E)
        {
          ledgerDb.RBTransErr(MessageTranslator.TransMsg(41207), E);
        }
        finally
        {
          NowReceiving = false;
        }
      }
      return ok;
    }
    /// <summary>受信する</summary>
    /// <param name="SoujLock">メニューなどからの呼出の場合はTrue</param>
    /// <returns>bool ProcessResult</returns> 
    private bool ReceiveDt(bool SoujLock)
    {
      bool ok = false;
      if (SoujLock)
      {
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41212)+ "\r\n\r\n" + MessageTranslator.TransMsg(41213) + "\r\n" + MessageTranslator.TransMsg(41214),
          UiMessages.MakeSetteiMsg_withParent("", AppStartup.Pipeline.TimerIntervalSCM)))
        {
          return true;
        }
      }
      try
      {
        ClickInvoker.MouseHG(this);
        ok = ReceiveDt_Static();
      }
      finally
      {
        ClickInvoker.MouseDef(this);
      }
      return ok;
    }
    #endregion
    #region 返事不要
    /// <summary>
    /// 回答に変更がない場合、Ｈｏｓｔの参照状態を完了にする
    /// </summary>
    /// <param name="HostData">回答データ</param>
    private void MarkDone(DataRowEditor HostData)
    {
      HostData.RefState = "Done";
      HostData.Update(false, "", false, true);
    }

    #endregion
    /// <summary>
    /// For each Seiban and BEda group changed by an apply run, it scans the branch-0 host rows of
    /// that group outside the AMot set. A row whose slip differs in volume, YDate or requested date
    /// is refreshed from the slip. Orders already applied in this run are skipped, e.g. with (P1,1)
    /// in SameList only P2/1 of the group is checked.
    /// </summary>
    private void ExpandSameAnswers(Dictionary<string, SeibanGroup> SameKaitou, List<OrderKey> SameList)
    {
      // 同一背番・番地の伝票のうち、更新されていないものを再度Hostへ反映する
      if (SameKaitou.Count > 0)
      {
        HostTable HostData = new HostTable();
        SlipTable SlipData = new SlipTable();
        // A separate exchange object built from SystemSettings, used only for SlipToHost.
        OrderDataExchange CR = new OrderDataExchange(TMailServerInfo.Host, SystemSettings);
        foreach (KeyValuePair<string, SeibanGroup> D in SameKaitou)
        {
          if (HostData.GetSQL("select * from " + AppStartup.HostTbl + " where " + OrderDataExchange.RefStateNotInAMotSQL +
            " and KBAN=0 and SEIBAN=" + SqlHelper.QuoteValue(D.Value.Seiban) + " and BEDA=" + D.Value.BEda.ToString()))
          {
            do
            {
              if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(HostData.POrder, HostData.ProcessBranch, 0)))
              {
                orderKey.POrder = SlipData.POrder;
                orderKey.PEda = SlipData.ProcessBranch;
                if (!SameList.Contains(orderKey))
                {
                  if (HostData.ReceivedVolume != SlipData.KeyVolume || HostData.YDate != SlipData.YDate || HostData.RNDate != SlipData.NDate)
                  { // 同じ背番のものを更新してなければ
                    CR.SlipToHost(SlipData.All, HostData.Vendor, true, "", null, false, null);
                  }
                }
              }
            } while (HostData.Next());
          }
        }
      }
    }

    /// <summary>
    /// Applies vendor answers in one transaction. A grid selection is handed to
    /// ApplySelectedAnswers. Otherwise it works on every row with COMSTATE 'TrSt', sent and
    /// answered and outside the AMot set, limited further by the command filter. Returns true only
    /// when rows were fetched.
    /// </summary>
    private bool ApplyAnswers(bool backgnd)
    {// ベンダーからの回答の反映
      List<int> drs = MainDh.SelectedList(0, false, "");
      if (drs.Count > 0)
      {
        return ApplySelectedAnswers(drs);
      }
      bool ok = false;
      HostTable HostData = new HostTable();
      string wh;
      string cmdWh;
      int cnt;
      SeibanGroup KR = new SeibanGroup();
      Dictionary<string, SeibanGroup> SameKaitou = new Dictionary<string, SeibanGroup>();
      List<OrderKey> SameList = new List<OrderKey>();// Slipへ反映した発注番号・発注枝番のリスト
      try
      {
        wh = " COMSTATE=" + SqlHelper.QuoteValue("TrSt") + " and RDATETIME<>0 and ADATETIME<>0 and " + OrderDataExchange.RefStateNotInAMotSQL;
        cnt = SqlHelper.GetInt("Select Count(PORDER) From " + AppStartup.HostTbl + " Where " + wh);
        if (cnt == 0)
        {
          UiMessages.MsgSW(backgnd, MessageTranslator.TransMsg(40805), null);// 対象がありませんでした。
          return false;
        }
        // From the button (backgnd true) the user picks the command filter and may cancel, which
        // returns false; otherwise filter 0 is used.
        if (backgnd)
        {
          TResultRc[] rs;
          if (UiMessages.InputQuery("", MessageTranslator.TransMsg(41435)+ cnt.ToString() + "\r\n" + MessageTranslator.TransMsg(41489)
            , new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, "", exchange.CmmdStr(),
            0, TIQType.RBtn, out rs) == DialogButton.Cancel)
          {
            return ok;
          }
          cmdWh = exchange.MakeCmmdSQL(rs[0].SelectedIndex) + " and ";
        }
        else
        {
          cmdWh = exchange.MakeCmmdSQL(0) + " and ";
        }

        SqlHelper.BeginTrans(MessageTranslator.TransMsg(3820), false);// 注文書等回答
        if (HostData.GetSQLw("Select * From " + AppStartup.HostTbl + " Where  " + cmdWh + wh + " Order By PORDER,PEDA,KBAN,IBAN,WID"))
        {
          HostData.First();
          do
          {
            if (!TextExtensions.In(HostData.RefState, new string[] { "AMot", "Done" }))
            {
              // An answer equal to the request, with no price to apply, is only marked Done. In a
              // do-while, continue jumps to the Next() condition, so the loop still advances.
              if (HostData.ReceivedVolume == HostData.AcceptedVolume && HostData.RNDate == HostData.ANDate)
              {
                if (TextExtensions.NotIn(HostData.DState, OrderDataExchange.DtPriceSet) || (HostData.APrice == decimal.Zero))
                {
                  MarkDone(HostData); //変更無しはDoneのみする。
                  continue;
                }
              }
              if (HostToSlipWrite(HostData))
              { // Slipへ登録。
                // Only branch-0 answers are collected for ExpandSameAnswers: their Seiban group
                // once per key, and their order key once.
                if (HostData.BatchNumber == 0)
                {
                  KR.Seiban = HostData.Seiban;
                  KR.BEda = HostData.BEda;
                  if (!(SameKaitou.ContainsKey(HostData.Seiban + "_" + HostData.BEda.ToString())))
                  {
                    SameKaitou.Add(HostData.Seiban + "_" + HostData.BEda.ToString(), KR);
                  }
                  orderKey.POrder = HostData.POrder;
                  orderKey.PEda = HostData.ProcessBranch;
                  if (!SameList.Contains(orderKey))
                  {
                    SameList.Add(orderKey);
                  }
                }
              }
            }
          } while (HostData.Next());
          ok = true;
        }
        // Runs even when no candidate rows were fetched, in which case both collections are empty
        // and nothing happens.
        ExpandSameAnswers(SameKaitou, SameList);
        SqlHelper.EndTrans(MessageTranslator.TransMsg(3820));// 注文書等回答
        UiMessages.MsgEnd();
      }
      catch (Exception E)
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(3820), E);// 注文書等回答
      }
      return ok;
    }
    /// <summary>
    /// Applies the selected rows after a confirmation that shows their count; declining returns
    /// true. An unchanged date and volume only marks the row Done, whatever the price. Every row
    /// that HostToSlipWrite reports is collected, whatever its batch number.
    /// </summary>
    private bool ApplySelectedAnswers(List<int> sels)
    {
      bool ok = false;
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(41436)+"\r\n" + MessageTranslator.TransMsg(41364), sels.Count.ToString()))
      {
        return true;
      }
      SeibanGroup KR = new SeibanGroup();
      Dictionary<string, SeibanGroup> SameKaitou = new Dictionary<string, SeibanGroup>();
      List<OrderKey> SameList = new List<OrderKey>();// Slipへ反映した発注番号・発注枝番のリスト
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(3820), false);// 注文書等回答
        foreach (int sel in sels)
        {
          MainData.CurrentIndex = sel;
          if (!TextExtensions.In(MainData.RefState, new string[] { "AMot", "Done" }))
          {
            if (MainData.ReceivedVolume == MainData.AcceptedVolume && MainData.RNDate == MainData.ANDate)
            {
              MarkDone(MainData); //変更無しはDoneのみする。
            }
            else if (HostToSlipWrite(MainData))
            { // Slipへ登録。
              KR.Seiban = MainData.Seiban;
              KR.BEda = MainData.BEda;
              if (!(SameKaitou.ContainsKey(MainData.Seiban + "_" + MainData.BEda.ToString())))
              {
                SameKaitou.Add(MainData.Seiban + "_" + MainData.BEda.ToString(), KR);
              }
              orderKey.POrder = MainData.POrder;
              orderKey.PEda = MainData.ProcessBranch;
              if (!SameList.Contains(orderKey))
              {
                SameList.Add(orderKey);
              }
            }
          }
        }
        ok = true;
        ExpandSameAnswers(SameKaitou, SameList);
        SqlHelper.EndTrans(MessageTranslator.TransMsg(3820));// 注文書等回答
        UiMessages.MsgEnd();
      }
      catch (Exception E)
      {
        ok = false;
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(3820), E);// 注文書等回答
      }
      return ok;
    }

    /// <summary>
    /// Returns true at once when self is already checked; otherwise asks with both buttons'
    /// captions formatted into the message and returns the answer.
    /// </summary>
    private bool ConfirmSwitch(MacroButton hst, MacroButton self)
    {
      if (self.Checked == true)
      {
        return true;
      }
      string dat = string.Format(MessageTranslator.TransMsg(42057) + "\r\n" + MessageTranslator.TransMsg(42058) + "\r\n\r\n" + MessageTranslator.TransMsg(42059),hst.Text, self.Text);
      if (UiMessages.MsgDlg(dat))
        return true;
      return false;
    }

    private void Command_Click(object s, EventArgs e)
    {
      // Pending edits of the current row are validated and saved first, so every command acts on
      // stored data.
      Validate();
      if (TextExtensions.In(MainData.DbState, new DataRowState[] { DataRowState.Modified, DataRowState.Added }))
      {
        MainDh.DataKoushin();
      }
      if (exchange == null)
      {
        exchange = new OrderDataExchange(TMailServerInfo.Host, appSettings);
      }

      if (s == BtnSend)
      {
        string Where;
        // SetCmmdWhere builds the send condition from the button caption; when it returns false
        // the method ends without redisplaying.
        if (!exchange.SetCmmdWhere(BtnSend.Text, out Where))
          return;
        // Order matters: overdue re-request rows are created and pending answers are received
        // before SendData writes and mails the rows matching Where.
        RemindOverdue(AppGlobals.Today19S);
        ReceiveDt(false);
        SendData(Where);
      }
      if (s == BtnRecv)
      {
        ReceiveDt(true);
      }
      if (s == BtnDoRef)
      {
        ApplyAnswers(true);
      }
      if (s == BtnDoAgain)
      {
        RequestAgainSelected();
      }
      if (s == BtnReSendRecv)
      {
        // Toggles the re-send/re-receive panel and fills its fields from the current row.
        DblPanelReSendReceive.Switch(EditSendAgainVendorName);
        SetDblPanelEdit();
      }
      // Every command path that reaches here redisplays the grid, including ones that failed or
      // were cancelled.
      Redisplay(0);
    }
    /// <summary>
    /// 選択された行のコマンドを書き換える
    /// </summary>
    /// <param name="sels">選択された行のリスト</param>
    /// <param name="com">新しいコマンド</param>
    private void SetCommand(List<int> sels, string com)
    {
      // Changes all selected rows in one transaction; only rows whose command differs are updated,
      // and any exception rolls back all of them.
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41366), false);//コマンド入力
        foreach (int sel in sels)
        {
          MainData.CurrentIndex = sel;
          if (MainData.Command != com)
          {
            MainData.Command = com;
            MainData.Update(false, "", false, true);
          }
        }
        SqlHelper.EndTrans(MessageTranslator.TransMsg(41366));//コマンド入力
      }
      catch (Exception E)
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(41366), E);//コマンド入力
      }
    }

    private void BtnSetCmmd_Click(object s, EventArgs e)
    {
      List<int> sels = MainDh.SelectedList(1, false, "");
      string com = "N";
      TResultRc[] resus;
      if (UiMessages.InputQuery(MessageTranslator.TransMsg(41417), MessageTranslator.TransMsg(41418) + "\r\n" + MessageTranslator.TransMsg(30633)
        + sels.Count.ToString(),
        new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, "",
        string.Format(MessageTranslator.TransMsg(41419), OrderDataExchange.CmmdNullStr),
        0, TIQType.RBtn, out resus) == DialogButton.Cancel)
      {
        return;
      }

      // Choice 0 clears the command, 1 sets "N" and any other index sets "A"; the initial "N" is
      // always overwritten.
      if (resus[0].SelectedIndex == 0)
      {
        com = "";
      }
      else if (resus[0].SelectedIndex == 1)
      {
        com = "N";
      }
      else
      {
        com = "A";
      }
      SetCommand(sels, com);
    }

    /// <summary>
    /// Does nothing while the panel is hidden. Otherwise it fills the active tab's vendor and
    /// timestamp from the current row and clears the other tab's fields. A zero timestamp is shown
    /// blank, so selecting on it is refused.
    /// </summary>
    public void SetDblPanelEdit()
    {
      if (DblPanelReSendReceive.Visible == true)
      {
        if (TabCont.SelectedTab == TabReSend)
        {
          EditSendAgainVendorName._StrVal = MainData.VendorName;
          string v;
          if (MainData.RDateTime == decimal.Zero)
          { v = ""; }
          else
          {
            v = UiMessages.ConvS(MainData.RDateTime);
          }
          EditSendAgainDate._StrVal = v;
          EditReceiveAgainVendorName._StrVal = "";
          EditReceiveAgainDate._StrVal = "";
        }
        else
        {
          EditSendAgainVendorName._StrVal = "";
          EditSendAgainDate._StrVal = "";
          EditReceiveAgainVendorName._StrVal = MainData.VendorName;
          string v;
          if (MainData.ADateTime == decimal.Zero)
          { v = ""; }
          else
          {
            v = UiMessages.ConvS(MainData.ADateTime);
          }
          EditReceiveAgainDate._StrVal = v;
        }
      }
    }
    private void SelectAgain_Click(object s, EventArgs e)
    {//選択時
      string wh;
      // The command filter comes from the radio choice in the panel and is applied on both tabs.
      string jpn = exchange.MakeCmmdSQL(RadioReDo._ItemIndex);
      if (s == BtnSendAgain)
      {
        if (TextExtensions.isNull(EditSendAgainVendorName._StrVal) || TextExtensions.isNull(EditSendAgainDate._StrVal))
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(41490));
          return;
        }
        againVendor = EditSendAgainVendorName._StrVal;
        againDateText = EditSendAgainDate._StrVal;
        againDateTime = UiMessages.ConvD(againDateText);
        // InvariantCulture keeps '.' as the decimal separator whatever the locale, e.g. 123.5 is
        // written as 123.5 in the SQL.
        wh = " VENDORNAME=" + SqlHelper.QuoteValue(againVendor) + " and " + jpn + " and RDATETIME=" + againDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }
      else
      {
        if (TextExtensions.isNull(EditReceiveAgainVendorName._StrVal) || TextExtensions.isNull(EditReceiveAgainDate._StrVal))
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(41491));
          return;
        }
        againVendor = EditReceiveAgainVendorName._StrVal;
        againDateText = EditReceiveAgainDate._StrVal;
        againDateTime = UiMessages.ConvD(againDateText);
        // Re-receive also leaves out DSTATE 'NAns' rows and matches the answer timestamp instead
        // of the send timestamp.
        wh = " " + SqlHelper.NotEqOrNull("DSTATE",SqlHelper.QuoteValue("NAns")) + " and VENDORNAME=" + SqlHelper.QuoteValue(againVendor) + " and " + jpn + @" and ADATETIME=" + againDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }
      MainDh.BtnAll.Checked = false;
      // Narrows the grid to the matched rows. The stored vendor and timestamp stay set for
      // DoAgain_Click.
      MainDh.GetSiboriData(wh, "", true);
    }
    private void ClearSendReceive(bool SendOrRecv, string Vendor, decimal DateTime)
    {
      List<int> sels = MainDh.SelectedList(9, false, "");
      int cnt = 0;
      string r;
      // The prompt wording depends on whether the selection covers fewer rows than the grid or all
      // of them, and on send or receive mode; the selected count is passed into it.
      if (sels.Count < MainDh.Grid.Rows.Count)
      {
        if (SendOrRecv)
        {// 送信日時
          r = MessageTranslator.TransMsg(41492) + "\r\n" + MessageTranslator.TransMsg(41493);
        }
        else
        {
          r = MessageTranslator.TransMsg(41494) + "\r\n" + MessageTranslator.TransMsg(41493);
        }
      }
      else
      {
        if (SendOrRecv)
        {// 送信日時
          r = MessageTranslator.TransMsg(41495) + "\r\n" + MessageTranslator.TransMsg(41493);
        }
        else
        {
          r = MessageTranslator.TransMsg(41496) + "\r\n" + MessageTranslator.TransMsg(41493);
        }
      }
      if (!UiMessages.MsgDlg(r, sels.Count.ToString()))
      {
        return;
      }
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(41497), false);
        foreach (int sel in sels)
        {
          MainData.CurrentIndex = sel;
          if (SendOrRecv)
          {
            // Re-send: a row already sent by this vendor at this time is set back to 'New' with no
            // send time or attachment, so a later send picks it up again.
            if (!TextExtensions.In(MainData.ComState, new string[] { "New", "Mod" }) && MainData.VendorName == Vendor && MainData.RDateTime == DateTime)
            {
              MainData.ComState = "New";
              MainData.RDateTime = decimal.Zero;
              MainData.AttachFile = "";
            }
            else { continue; }
          }
          else
          {
            // Re-receive: the answer fields are cleared and the row goes back to 'Sent'. Rows
            // whose state, vendor or timestamp does not match are skipped and not counted.
            if (MainData.DState != "NAns" && !TextExtensions.In(MainData.ComState, new string[] { "Sent", "TrRv" }) && MainData.VendorName == Vendor && MainData.ADateTime == DateTime)
            {
              MainData.ComState = "Sent";
              MainData.ANDate = "";
              MainData.AcceptedVolume = decimal.Zero;
              MainData.MoveVolume = decimal.Zero;
              MainData.ADateTime = decimal.Zero;
              MainData.TranFile = "";
              MainData.AHito = "";
              string ON;
              // Also deletes the rows derived from this one (WID not 0, same vendor, outside the
              // AMot set). On branch 0 these have the same order, batch and IBAN with ORGNUM equal
              // to this branch, e.g. ORGNUM '2' for P1/2/0. On a batch they have the same order
              // and branch with ORGNUM equal to this batch number.
              if (MainData.BatchNumber == 0)
              {
                ON = MainData.ProcessBranch.ToString();
                SqlHelper.ExeSQL("delete " + AppStartup.HostTbl + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and KBAN=" + MainData.BatchNumber.ToString()
                  + " and IBAN=" + MainData.BankAccount.ToString() + " and WID<>0 and VENDORNAME=" + SqlHelper.QuoteValue(Vendor) + " and ORGNUM=" + SqlHelper.QuoteValue(ON)
                  + " and " + OrderDataExchange.RefStateNotInAMotSQL);
              }
              else
              {
                ON = MainData.BatchNumber.ToString();
                SqlHelper.ExeSQL("delete " + AppStartup.HostTbl + " where " + SqlHelper.MakePOrderEStr(MainData.POrder, MainData.ProcessBranch) + " and IBAN=" + MainData.BankAccount.ToString()
                  + " and WID<>0 and VENDORNAME=" + SqlHelper.QuoteValue(Vendor) + " and ORGNUM=" + SqlHelper.QuoteValue(ON)
                  + " and " + OrderDataExchange.RefStateNotInAMotSQL);
              }
            }
            else { continue; }
          }
          MainData.Update(false, "", false, true);
          cnt += 1;
        }
        SqlHelper.EndTrans(MessageTranslator.TransMsg(41497));
      }
      catch (Exception E)
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(41497), E);
      }
      // The grid is redisplayed and the count shown even when the transaction was rolled back.
      Redisplay(0);
      UiMessages.MsgEnd(cnt);
    }

    private void DoAgain_Click(object s, EventArgs e)
    {// 再送信/再受信 execute
      // Needs a prior selection through SelectAgain_Click. The selected tab chooses send or
      // receive mode, and the stored vendor and timestamp are used rather than the fields' current
      // text.
      if (againDateTime == decimal.Zero)
      {
        UiMessages.MsgS(MessageTranslator.TransMsg(41498));
        return;
      }
      ClearSendReceive(TabCont.SelectedTab == TabReSend, againVendor, againDateTime);
    }
    #endregion

    #region ツールバー設定
    #region Visual_
    /// <summary>
    /// Disposes the designer container with the form.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbars and the re-send/re-receive panel. The send, re-request, apply, receive
    /// and panel-toggle buttons go to Command_Click. The toggles and the WID box go to
    /// FilterButton_Click, the three drop-downs to StateMenu_DropDownItemClicked and the two panel
    /// select buttons to SelectAgain_Click. The panel toggle, the minimum-WID toggle and the WID
    /// box start hidden.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostWindow));
      tBar1 = new StatefulToolStrip();
      BtnSend = new MacroButton();
      BtnDoAgain = new MacroButton();
      toolStripSeparator2 = new ToolStripSeparator();
      BtnDoRef = new MacroButton();
      toolStripSeparator5 = new ToolStripSeparator();
      BtnSetCmmd = new MacroButton();
      BtnRecv = new MacroButton();
      tBar3 = new StatefulToolStrip();
      BtnDState = new MacroDropDownButton();
      BtnRefState = new MacroDropDownButton();
      BtnRStatus = new MacroDropDownButton();
      toolStripSeparator3 = new ToolStripSeparator();
      BtnDiference = new MacroButton();
      BtnAgain = new MacroButton();
      BtnCheckErr = new MacroButton();
      DblPanelReSendReceive = new TransactionPanel();
      RadioReDo = new RadioButtonGroup();
      TabCont = new TabControl();
      TabReSend = new TabPage();
      label3 = new Label();
      label2 = new Label();
      BtnSendAgain = new MacroButton2();
      EditSendAgainDate = new TextBoxWithLabel();
      EditSendAgainVendorName = new TextBoxWithLabel();
      TabReReceive = new TabPage();
      label5 = new Label();
      label4 = new Label();
      BtnReceveAgain = new MacroButton2();
      EditReceiveAgainDate = new TextBoxWithLabel();
      EditReceiveAgainVendorName = new TextBoxWithLabel();
      BarSonota = new SingleButtonToolBar();
      BtnReSendRecv = new MacroButton();
      toolStripSeparator7 = new ToolStripSeparator();
      BtnMinWID = new MacroButton();
      EditWID = new ToolStripTextBox();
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
      this.PnlHeader.Size = new System.Drawing.Size(1997, 38);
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
      this.tBar1.Dock = System.Windows.Forms.DockStyle.None;
      this.tBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSend,
            this.BtnDoAgain,
            this.toolStripSeparator2,
            this.BtnDoRef,
            this.toolStripSeparator5,
            this.BtnSetCmmd,
            this.BtnRecv});
      this.tBar1.Location = new System.Drawing.Point(368, 2);
      this.tBar1.Name = "tBar1";
      this.tBar1.Size = new System.Drawing.Size(297, 25);
      this.tBar1.TabIndex = 22;
      this.tBar1.Text = "tBar1";
      // 
      // BtnSend
      // 
      this.BtnSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSend.ForeColor = System.Drawing.Color.Maroon;
      this.BtnSend.Image = ((System.Drawing.Image)(resources.GetObject("BtnSend.Image")));
      this.BtnSend.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSend.Name = "BtnSend";
      this.BtnSend.Size = new System.Drawing.Size(33, 22);
      this.BtnSend.Text = MessageTranslator.TransMsg(36465);// 送受
      this.BtnSend.ToolTipText = MessageTranslator.TransMsg(40823);
      this.BtnSend.Click += new System.EventHandler(this.Command_Click);
      // 
      // BtnDoAgain
      // 
      this.BtnDoAgain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDoAgain.Image = ((System.Drawing.Image)(resources.GetObject("BtnDoAgain.Image")));
      this.BtnDoAgain.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDoAgain.Name = "BtnDoAgain";
      this.BtnDoAgain.Size = new System.Drawing.Size(57, 22);
      this.BtnDoAgain.Text = MessageTranslator.TransMsg(41471);
      this.BtnDoAgain.ToolTipText = MessageTranslator.TransMsg(41500);
      this.BtnDoAgain.Click += new System.EventHandler(this.Command_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // BtnDoRef
      // 
      this.BtnDoRef.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDoRef.ForeColor = System.Drawing.Color.Maroon;
      this.BtnDoRef.Image = ((System.Drawing.Image)(resources.GetObject("BtnDoRef.Image")));
      this.BtnDoRef.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDoRef.Name = "BtnDoRef";
      this.BtnDoRef.Size = new System.Drawing.Size(64, 22);
      this.BtnDoRef.Text = MessageTranslator.TransMsg(43276);
      this.BtnDoRef.ToolTipText = MessageTranslator.TransMsg(40830);
      this.BtnDoRef.Click += new System.EventHandler(this.Command_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
      // 
      // BtnSetCmmd
      // 
      this.BtnSetCmmd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSetCmmd.Image = ((System.Drawing.Image)(resources.GetObject("BtnSetCmmd.Image")));
      this.BtnSetCmmd.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSetCmmd.Name = "BtnSetCmmd";
      this.BtnSetCmmd.Size = new System.Drawing.Size(57, 22);
      this.BtnSetCmmd.Text = MessageTranslator.TransMsg(41417);
      this.BtnSetCmmd.ToolTipText = MessageTranslator.TransMsg(41425);
      this.BtnSetCmmd.Click += new System.EventHandler(this.BtnSetCmmd_Click);
      // 
      // BtnRecv
      // 
      this.BtnRecv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnRecv.Image = ((System.Drawing.Image)(resources.GetObject("BtnRecv.Image")));
      this.BtnRecv.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnRecv.Name = "BtnRecv";
      this.BtnRecv.Size = new System.Drawing.Size(33, 22);
      this.BtnRecv.Text = MessageTranslator.TransMsg(40558);
      this.BtnRecv.ToolTipText = MessageTranslator.TransMsg(40824);
      this.BtnRecv.Click += new System.EventHandler(this.Command_Click);
      // 
      // tBar3
      // 
      this.tBar3._AllUpOnClosing = false;
      this.tBar3.Dock = System.Windows.Forms.DockStyle.None;
      this.tBar3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDState,
            this.BtnRefState,
            this.BtnRStatus,
            this.toolStripSeparator3,
            this.BtnDiference,
            this.BtnAgain,
            this.BtnCheckErr});
      this.tBar3.Location = new System.Drawing.Point(692, 2);
      this.tBar3.Name = "tBar3";
      this.tBar3.Size = new System.Drawing.Size(377, 25);
      this.tBar3.TabIndex = 23;
      this.tBar3.Text = "tBar3";
      // 
      // BtnDState
      // 
      this.BtnDState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDState.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnDState.Image = ((System.Drawing.Image)(resources.GetObject("BtnDState.Image")));
      this.BtnDState.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDState.Name = "BtnDState";
      this.BtnDState.Size = new System.Drawing.Size(78, 22);
      this.BtnDState.Text = MessageTranslator.TransMsg(41649);
      this.BtnDState.ToolTipText = MessageTranslator.TransMsg(41650);
      this.BtnDState.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.StateMenu_DropDownItemClicked);
      // 
      // BtnRefState
      // 
      this.BtnRefState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnRefState.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnRefState.Image = ((System.Drawing.Image)(resources.GetObject("BtnRefState.Image")));
      this.BtnRefState.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnRefState.Name = "BtnRefState";
      this.BtnRefState.Size = new System.Drawing.Size(91, 22);
      this.BtnRefState.Text = MessageTranslator.TransMsg(16834);
      this.BtnRefState.ToolTipText = MessageTranslator.TransMsg(41580);
      this.BtnRefState.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.StateMenu_DropDownItemClicked);
      // 
      // BtnRStatus
      // 
      this.BtnRStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnRStatus.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnRStatus.Image = ((System.Drawing.Image)(resources.GetObject("BtnRStatus.Image")));
      this.BtnRStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnRStatus.Name = "BtnRStatus";
      this.BtnRStatus.Size = new System.Drawing.Size(66, 22);
      this.BtnRStatus.Text = MessageTranslator.TransMsg(41469);
      this.BtnRStatus.ToolTipText = MessageTranslator.TransMsg(41470);
      this.BtnRStatus.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.StateMenu_DropDownItemClicked);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
      // 
      // BtnDiference
      // 
      this.BtnDiference.AccessibleName = "CC";
      this.BtnDiference.CheckOnClick = true;
      this.BtnDiference.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDiference.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnDiference.Image = ((System.Drawing.Image)(resources.GetObject("BtnDiference.Image")));
      this.BtnDiference.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDiference.Name = "BtnDiference";
      this.BtnDiference.Size = new System.Drawing.Size(33, 22);
      this.BtnDiference.Text = MessageTranslator.TransMsg(40835);
      this.BtnDiference.ToolTipText = MessageTranslator.TransMsg(40836);
      this.BtnDiference.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // BtnAgain
      // 
      this.BtnAgain.AccessibleName = "CC";
      this.BtnAgain.CheckOnClick = true;
      this.BtnAgain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnAgain.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnAgain.Image = ((System.Drawing.Image)(resources.GetObject("BtnAgain.Image")));
      this.BtnAgain.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnAgain.Name = "BtnAgain";
      this.BtnAgain.Size = new System.Drawing.Size(57, 22);
      this.BtnAgain.Text = MessageTranslator.TransMsg(41471);
      this.BtnAgain.ToolTipText = MessageTranslator.TransMsg(41651);
      this.BtnAgain.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // BtnCheckErr
      // 
      this.BtnCheckErr.AccessibleName = "AA";
      this.BtnCheckErr.CheckOnClick = true;
      this.BtnCheckErr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnCheckErr.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnCheckErr.Image = ((System.Drawing.Image)(resources.GetObject("BtnCheckErr.Image")));
      this.BtnCheckErr.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnCheckErr.Name = "BtnCheckErr";
      this.BtnCheckErr.Size = new System.Drawing.Size(36, 22);
      this.BtnCheckErr.Text = MessageTranslator.TransMsg(5994);
      this.BtnCheckErr.ToolTipText = MessageTranslator.TransMsg(43063);
      this.BtnCheckErr.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // DblPanelReSendReceive
      // 
      this.DblPanelReSendReceive._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.DblPanelReSendReceive._BtnDoText = MessageTranslator.TransMsg(3988);
      this.DblPanelReSendReceive._CanClose = true;
      this.DblPanelReSendReceive._DPnlStyle = AppGlobals.DPnlStyle.Normal;
      this.DblPanelReSendReceive._HeaderText = MessageTranslator.TransMsg(40850);
      this.DblPanelReSendReceive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.DblPanelReSendReceive.Controls.Add(this.RadioReDo);
      this.DblPanelReSendReceive.Controls.Add(this.TabCont);
      this.DblPanelReSendReceive.Location = new System.Drawing.Point(326, 60);
      this.DblPanelReSendReceive.MinimumSize = new System.Drawing.Size(100, 28);
      this.DblPanelReSendReceive.Name = "DblPanelReSendReceive";
      this.DblPanelReSendReceive.OriginalHeight = 0;
      this.DblPanelReSendReceive.Size = new System.Drawing.Size(364, 328);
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
      this.RadioReDo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.RadioReDo.Location = new System.Drawing.Point(43, 248);
      this.RadioReDo.Name = "RadioReDo";
      this.RadioReDo.Size = new System.Drawing.Size(267, 65);
      this.RadioReDo.TabIndex = 7;
      this.RadioReDo.TabStop = false;
      this.RadioReDo.Text = MessageTranslator.TransMsg(41473);
      // 
      // TabCont
      // 
      this.TabCont.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TabCont.Controls.Add(this.TabReSend);
      this.TabCont.Controls.Add(this.TabReReceive);
      this.TabCont.Location = new System.Drawing.Point(0, 33);
      this.TabCont.Name = "TabCont";
      this.TabCont.SelectedIndex = 0;
      this.TabCont.Size = new System.Drawing.Size(362, 213);
      this.TabCont.TabIndex = 1;
      // 
      // TabReSend
      // 
      this.TabReSend.Controls.Add(this.label3);
      this.TabReSend.Controls.Add(this.label2);
      this.TabReSend.Controls.Add(this.BtnSendAgain);
      this.TabReSend.Controls.Add(this.EditSendAgainDate);
      this.TabReSend.Controls.Add(this.EditSendAgainVendorName);
      this.TabReSend.Location = new System.Drawing.Point(4, 22);
      this.TabReSend.Name = "TabReSend";
      this.TabReSend.Padding = new System.Windows.Forms.Padding(3);
      this.TabReSend.Size = new System.Drawing.Size(354, 187);
      this.TabReSend.TabIndex = 0;
      this.TabReSend.Text = MessageTranslator.TransMsg(12474);
      this.TabReSend.UseVisualStyleBackColor = true;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(26, 118);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(269, 12);
      this.label3.TabIndex = 4;
      this.label3.Text = MessageTranslator.TransMsg(41437);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.ForeColor = System.Drawing.Color.Red;
      this.label2.Location = new System.Drawing.Point(19, 18);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(229, 24);
      this.label2.TabIndex = 3;
      this.label2.Text = MessageTranslator.TransMsg(41427);
      // 
      // BtnSendAgain
      // 
      this.BtnSendAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnSendAgain.Location = new System.Drawing.Point(220, 153);
      this.BtnSendAgain.Name = "BtnSendAgain";
      this.BtnSendAgain.Size = new System.Drawing.Size(75, 23);
      this.BtnSendAgain.TabIndex = 2;
      this.BtnSendAgain.Text = MessageTranslator.TransMsg(30041);
      this.BtnSendAgain.UseVisualStyleBackColor = true;
      this.BtnSendAgain.Click += new System.EventHandler(this.SelectAgain_Click);
      // 
      // EditSendAgainDate
      // 
      this.EditSendAgainDate.EditorWidth = 123;
      this.EditSendAgainDate._Caption = MessageTranslator.TransMsg(15631);
      this.EditSendAgainDate._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainDate._FieldType = AppGlobals.TFieldType.ftString;
      this.EditSendAgainDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EditSendAgainDate._LblPos = AppGlobals.EditLabelPos.Left;
      this.EditSendAgainDate.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainDate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainDate._PropertyName = "";
      this.EditSendAgainDate._RowCount = 0;
      this.EditSendAgainDate._StrVal = "";
      this.EditSendAgainDate._UseSSBinding = false;
      this.EditSendAgainDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EditSendAgainDate.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditSendAgainDate.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EditSendAgainDate.Location = new System.Drawing.Point(49, 86);
      this.EditSendAgainDate.Name = "EditSendAgainDate";
      this.EditSendAgainDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EditSendAgainDate.Size = new System.Drawing.Size(246, 20);
      this.EditSendAgainDate.TabIndex = 1;
      this.EditSendAgainDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EditSendAgainDate.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditSendAgainDate.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // EditSendAgainVendorName
      // 
      this.EditSendAgainVendorName.EditorWidth = 123;
      this.EditSendAgainVendorName._Caption = MessageTranslator.TransMsg(1741);
      this.EditSendAgainVendorName._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainVendorName._FieldType = AppGlobals.TFieldType.ftString;
      this.EditSendAgainVendorName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EditSendAgainVendorName._LblPos = AppGlobals.EditLabelPos.Left;
      this.EditSendAgainVendorName.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainVendorName.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditSendAgainVendorName._PropertyName = "";
      this.EditSendAgainVendorName._RowCount = 0;
      this.EditSendAgainVendorName._StrVal = "";
      this.EditSendAgainVendorName._UseSSBinding = false;
      this.EditSendAgainVendorName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EditSendAgainVendorName.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditSendAgainVendorName.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EditSendAgainVendorName.Location = new System.Drawing.Point(49, 56);
      this.EditSendAgainVendorName.Name = "EditSendAgainVendorName";
      this.EditSendAgainVendorName.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EditSendAgainVendorName.Size = new System.Drawing.Size(246, 20);
      this.EditSendAgainVendorName.TabIndex = 0;
      this.EditSendAgainVendorName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EditSendAgainVendorName.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditSendAgainVendorName.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // TabReReceive
      // 
      this.TabReReceive.Controls.Add(this.label5);
      this.TabReReceive.Controls.Add(this.label4);
      this.TabReReceive.Controls.Add(this.BtnReceveAgain);
      this.TabReReceive.Controls.Add(this.EditReceiveAgainDate);
      this.TabReReceive.Controls.Add(this.EditReceiveAgainVendorName);
      this.TabReReceive.Location = new System.Drawing.Point(4, 22);
      this.TabReReceive.Name = "TabReReceive";
      this.TabReReceive.Padding = new System.Windows.Forms.Padding(3);
      this.TabReReceive.Size = new System.Drawing.Size(354, 187);
      this.TabReReceive.TabIndex = 1;
      this.TabReReceive.Text = MessageTranslator.TransMsg(40851);
      this.TabReReceive.UseVisualStyleBackColor = true;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(26, 118);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(269, 32);
      this.label5.TabIndex = 7;
      this.label5.Text = MessageTranslator.TransMsg(41502);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.ForeColor = System.Drawing.Color.Red;
      this.label4.Location = new System.Drawing.Point(19, 18);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(229, 24);
      this.label4.TabIndex = 6;
      this.label4.Text = MessageTranslator.TransMsg(41427);
      // 
      // BtnReceveAgain
      // 
      this.BtnReceveAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnReceveAgain.Location = new System.Drawing.Point(220, 153);
      this.BtnReceveAgain.Name = "BtnReceveAgain";
      this.BtnReceveAgain.Size = new System.Drawing.Size(75, 23);
      this.BtnReceveAgain.TabIndex = 5;
      this.BtnReceveAgain.Text = MessageTranslator.TransMsg(30041);
      this.BtnReceveAgain.UseVisualStyleBackColor = true;
      this.BtnReceveAgain.Click += new System.EventHandler(this.SelectAgain_Click);
      // 
      // EditReceiveAgainDate
      // 
      this.EditReceiveAgainDate.EditorWidth = 123;
      this.EditReceiveAgainDate._Caption = MessageTranslator.TransMsg(15632);
      this.EditReceiveAgainDate._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainDate._FieldType = AppGlobals.TFieldType.ftString;
      this.EditReceiveAgainDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EditReceiveAgainDate._LblPos = AppGlobals.EditLabelPos.Left;
      this.EditReceiveAgainDate.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainDate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainDate._PropertyName = "";
      this.EditReceiveAgainDate._RowCount = 0;
      this.EditReceiveAgainDate._StrVal = "";
      this.EditReceiveAgainDate._UseSSBinding = false;
      this.EditReceiveAgainDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EditReceiveAgainDate.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditReceiveAgainDate.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EditReceiveAgainDate.Location = new System.Drawing.Point(49, 86);
      this.EditReceiveAgainDate.Name = "EditReceiveAgainDate";
      this.EditReceiveAgainDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EditReceiveAgainDate.Size = new System.Drawing.Size(246, 20);
      this.EditReceiveAgainDate.TabIndex = 4;
      this.EditReceiveAgainDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EditReceiveAgainDate.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditReceiveAgainDate.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // EditReceiveAgainVendorName
      // 
      this.EditReceiveAgainVendorName.EditorWidth = 123;
      this.EditReceiveAgainVendorName._Caption = MessageTranslator.TransMsg(1741);
      this.EditReceiveAgainVendorName._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainVendorName._FieldType = AppGlobals.TFieldType.ftString;
      this.EditReceiveAgainVendorName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EditReceiveAgainVendorName._LblPos = AppGlobals.EditLabelPos.Left;
      this.EditReceiveAgainVendorName.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainVendorName.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EditReceiveAgainVendorName._PropertyName = "";
      this.EditReceiveAgainVendorName._RowCount = 0;
      this.EditReceiveAgainVendorName._StrVal = "";
      this.EditReceiveAgainVendorName._UseSSBinding = false;
      this.EditReceiveAgainVendorName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EditReceiveAgainVendorName.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditReceiveAgainVendorName.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EditReceiveAgainVendorName.Location = new System.Drawing.Point(49, 56);
      this.EditReceiveAgainVendorName.Name = "EditReceiveAgainVendorName";
      this.EditReceiveAgainVendorName.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EditReceiveAgainVendorName.Size = new System.Drawing.Size(246, 20);
      this.EditReceiveAgainVendorName.TabIndex = 3;
      this.EditReceiveAgainVendorName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EditReceiveAgainVendorName.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EditReceiveAgainVendorName.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // BarSonota
      // 
      this.BarSonota._AllUpOnClosing = false;
      this.BarSonota._Hint = "";
      this.BarSonota.Dock = System.Windows.Forms.DockStyle.None;
      this.BarSonota.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReSendRecv,
            this.toolStripSeparator7,
            this.BtnMinWID,
            this.EditWID});
      this.BarSonota.Location = new System.Drawing.Point(1100, 2);
      this.BarSonota.Name = "BarSonota";
      this.BarSonota.Size = new System.Drawing.Size(33, 25);
      this.BarSonota.TabIndex = 24;
      this.BarSonota.Text = "taBar1";
      // 
      // BtnReSendRecv
      // 
      this.BtnReSendRecv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnReSendRecv.Image = ((System.Drawing.Image)(resources.GetObject("BtnReSendRecv.Image")));
      this.BtnReSendRecv.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnReSendRecv.Name = "BtnReSendRecv";
      this.BtnReSendRecv.Size = new System.Drawing.Size(57, 22);
      this.BtnReSendRecv.Text = MessageTranslator.TransMsg(40831);// 再送受
      this.BtnReSendRecv.ToolTipText = MessageTranslator.TransMsg(40832);
      this.BtnReSendRecv.Visible = false;
      this.BtnReSendRecv.Click += new System.EventHandler(this.Command_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
      this.toolStripSeparator7.Visible = false;
      // 
      // BtnMinWID
      // 
      this.BtnMinWID.AccessibleName = "CC";
      this.BtnMinWID.CheckOnClick = true;
      this.BtnMinWID.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnMinWID.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnMinWID.Image = ((System.Drawing.Image)(resources.GetObject("BtnMinWID.Image")));
      this.BtnMinWID.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnMinWID.Name = "BtnMinWID";
      this.BtnMinWID.Size = new System.Drawing.Size(33, 22);
      this.BtnMinWID.Text = MessageTranslator.TransMsg(16213);
      this.BtnMinWID.ToolTipText = MessageTranslator.TransMsg(40837);
      this.BtnMinWID.Visible = false;
      this.BtnMinWID.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // EditWID
      // 
      this.EditWID.Name = "EditWID";
      this.EditWID.Size = new System.Drawing.Size(30, 25);
      this.EditWID.Visible = false;
      this.EditWID.Click += new System.EventHandler(this.FilterButton_Click);
      // 
      // HostWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1284, 599);
      this.Controls.Add(this.DblPanelReSendReceive);
      this.Name = "WHost";
      this.Text = "WHost";
      this.Controls.SetChildIndex(this.PnlShadow00, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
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
    #endregion

  }
}
