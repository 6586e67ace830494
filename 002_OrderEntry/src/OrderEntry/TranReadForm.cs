/*
 * Lists pending history rows in one tab per processing kind and imports them into the business
 * tables; TranWriteForm derives from this form and reuses it for the write direction. ReadAll
 * walks every history row whose ASTATUS is 0, 10 or null, in ascending ZID order. For each row it
 * dispatches, mainly on the two-letter head of DKUBU, to one processor (HI, SL, SA, MV, PA, PR,
 * HA, RE, RA or SE) inside that row's own database transaction, then records the outcome as a
 * status offset and a result text. BtnStart_Click first passes MaeSyori, then runs one pass at
 * once and, when SystemSettings.ATrnInterval is above zero, arms TimerTeik to repeat the pass;
 * BtnStop_Click and form closing undo that state. The pass depends on static flags in AppGlobals,
 * mainly ShuuchuuReading and MyUserID, which ReadAll sets while it runs and resets in its finally
 * block. The status filter buttons feed MakeFilter, and the selected tab drives PrepareSQL and
 * SetActiveDh.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;

namespace OrderEntry
{
    /// <summary>
    /// Base class of TranWriteForm; members that test isWrite, `this is TranWriteForm` or compare
    /// against TranWriteForm.Instance behave differently for that subclass.
    /// </summary>
    public class TranReadForm : DataEntryForm
    {
        /// <summary>
        /// Other members compare FindForm() against this static to run main-form-only steps, and
        /// read its TimerTeik.Enabled to learn whether repeated import is armed; both reads guard
        /// against null first.
        /// </summary>
        public static TranReadForm MainForm = null;

        /// <summary>
        /// Created in the constructor and also assigned to the base field Lib, so base-class code
        /// and this class share one library instance.
        /// </summary>
        public TranWriteBaseLib FrmLib;

        // マスターデータハンドラ
        public DataHouseControl SActDh = null;
        public DataHouseControl MActDh = null;
        /// <summary>
        /// The handlers from here on, except the three that Each_Load never passes to SetAllDh, are
        /// each bound in Each_Load to one tab and its split panel; SetActiveDh maps the selected
        /// tab back to the same handler.
        /// </summary>
        public DataHouseControl HActDh = null;
        public DataHouseControl PActDh = null;
        public DataHouseControl SlipDh = null;
        public DataHouseControl MateDh = null;
        public DataHouseControl HikiDh = null;
        public DataHouseControl PickDh = null;
        public DataHouseControl RActDh = null;
        public DataHouseControl ReceDh = null;
        public DataHouseControl SeibDh = null;
        /// <summary>
        /// Bound to TabRPac with the index 12; PrepareSQL filters its rows with the "PR-" pattern.
        /// </summary>
        public DataHouseControl RPacHandler = null;

        /// <summary>
        /// Read connection, opened in Each_Load when isWrite is false; ReadAll opens one under
        /// another name if this is still null, so a pass never runs without it.
        /// </summary>
        InventoryCalculator py = null;    // 読込用
        /// <summary>
        /// Opened in Each_Load only when isWrite is true; the read form leaves it null.
        /// </summary>
        public InventoryCalculator LLWriteTrn = null; // 書込用

        /// <summary>
        /// Set once in the constructor by a type test, then used to choose between the write path
        /// and the read path in Each_Load, BtnStart_Click, TimerTeik_Tick and FormClosing.
        /// </summary>
        protected bool isWrite;

        /// <summary>
        /// StartTimer sets this to true when no automatic task is on; ReadAll reads it to tell a
        /// button start from an automatic one. BtnStart_Click and ReadAll both reset it to false in
        /// their finally blocks.
        /// </summary>
        public bool PushBtnStart = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage TabSAct;
        private SplitPanelControl PnlBaseSAct;
        private System.Windows.Forms.TabPage TabHAct;
        private SplitPanelControl PnlBaseHAct;
        private System.Windows.Forms.TabPage TabPAct;
        private SplitPanelControl PnlBasePAct;
        private System.Windows.Forms.TabPage TabSlip;
        private SplitPanelControl PnlBaseSlip;
        private System.Windows.Forms.TabPage TabHiki;
        private SplitPanelControl PnlBaseHiki;
        private System.Windows.Forms.TabPage TabRAct;
        private SplitPanelControl PnlBaseRAct;
        private System.Windows.Forms.TabPage TabRece;
        private SplitPanelControl PnlBaseRece;
        private StatefulToolStrip BarStartStop;
        public MacroButton BtnStart;
        public MacroButton BtnStop;
        /// <summary>
        /// StartTimer sets the Interval and enables it, BtnStop_Click disables it, and each Tick
        /// runs one more pass. Other code reads MainForm.TimerTeik.Enabled to decide whether the
        /// screen must stay read-only.
        /// </summary>
        public System.Windows.Forms.Timer TimerTeik;
        private System.Windows.Forms.ToolStripLabel LblInterval;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Holds the six status toggle buttons; MakeFilter turns the first checked one into an
        /// ASTATUS pair.
        /// </summary>
        public StatefulToolStrip BarAStatus;
        private MacroButton BtnSyorimae;
        private MacroButton BtnZumi;
        private MacroButton BtnSyorityuu;
        private MacroButton BtnError;
        private StatefulToolStrip BarHikiSumiChng;
        /// <summary>
        /// Public, so other code can reach it; ChngReadOnlyFlag enables and disables it together
        /// with BtnStart.
        /// </summary>
        public MacroButton BtnHikiSumiStatusChng;
        private System.Windows.Forms.TabPage TabSeib;
        private SplitPanelControl PnlBaseSeib;
        private MacroButton BtnHikityuu;
        private MacroButton BtnJituzan;
        private System.Windows.Forms.TabPage TabRPac;
        private SplitPanelControl PnlBaseRPac;

        // 品目コードの存在確認用
        private DataRowEditor headCodeChecker = new DataRowEditor();

        // トランザクションタイトル
        protected string cKaisi = MessageTranslator.TransMsg(30518);
        /// <summary>
        /// cKaisi is the Start button text that BtnStop_Click restores; cShorichuu replaces it
        /// while a pass is running. Both are read from MessageTranslator once, when the instance is
        /// created.
        /// </summary>
        protected string cShorichuu = MessageTranslator.TransMsg(20122);

        /// <summary>
        /// Static handle to the runtime type of this class.
        /// </summary>
        public static Type FormType = typeof(TranReadForm);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TranReadForm()
        {
            // 'Write'か'Read'かを判定
            if (this is TranWriteForm)
            {
                // `this` is the object being built, so a TranWriteForm instance takes this branch
                // too; the flag is fixed before InitializeComponent and Each_Load read it.
                isWrite = true;
            }
            else
            {
                isWrite = false;
            }

            // These FrmCnt switches are set before InitializeComponent runs: main detail and tab
            // control on, sub handler, left and right panels and sub detail off.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;

            InitializeComponent();

            // The library is created after InitializeComponent, and Lib is pointed at the same
            // object so base-class code and FrmLib act on one instance.
            FrmLib = new TranWriteBaseLib();
            Lib = FrmLib; // 基底クラスからアクセスできるように
        }

        /// <summary>
        /// Runs once at load: builds a handler per tab, opens the connection for this form's
        /// direction, sets up the Start and Stop buttons, and fills the interval label that shows
        /// how often a pass repeats.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            // デザインモードは何もしない
            if (DesignMode) { return; }

            // 履歴データハンドラを作る
            SetAllDh(ref SActDh, MainDh, 1, TabSAct, true, PnlBaseSAct.Panel1, PnlBaseSAct.Panel2, PnlBaseSAct, true, true);
            // Each SetAllDh call binds one handler to MainDh and to one tab's two split panels;
            // the numeric argument differs for each tab (1, 3, 4, 5, 7, 9, 10, 11, 12), and the
            // two trailing true flags are the same for every tab.
            SetAllDh(ref HActDh, MainDh, 3, TabHAct, true, PnlBaseHAct.Panel1, PnlBaseHAct.Panel2, PnlBaseHAct, true, true);
            SetAllDh(ref PActDh, MainDh, 4, TabPAct, true, PnlBasePAct.Panel1, PnlBasePAct.Panel2, PnlBasePAct, true, true);
            SetAllDh(ref SlipDh, MainDh, 5, TabSlip, true, PnlBaseSlip.Panel1, PnlBaseSlip.Panel2, PnlBaseSlip, true, true);
            SetAllDh(ref HikiDh, MainDh, 7, TabHiki, true, PnlBaseHiki.Panel1, PnlBaseHiki.Panel2, PnlBaseHiki, true, true);
            SetAllDh(ref RActDh, MainDh, 9, TabRAct, true, PnlBaseRAct.Panel1, PnlBaseRAct.Panel2, PnlBaseRAct, true, true);
            SetAllDh(ref ReceDh, MainDh, 10, TabRece, true, PnlBaseRece.Panel1, PnlBaseRece.Panel2, PnlBaseRece, true, true);
            SetAllDh(ref SeibDh, MainDh, 11, TabSeib, true, PnlBaseSeib.Panel1, PnlBaseSeib.Panel2, PnlBaseSeib, true, true);
            SetAllDh(ref RPacHandler, MainDh, 12, TabRPac, true, PnlBaseRPac.Panel1, PnlBaseRPac.Panel2, PnlBaseRPac, true, true);

            // データベースに接続
            if (isWrite)
            {
                // The write form opens its connection here; the read form opens py below. Both use
                // AppStartup.Config.DataConn, so only the name string differs.
                LLWriteTrn = new InventoryCalculator("LLWRiteTrn");
                LLWriteTrn.SetOpenConnection(AppStartup.Config.DataConn);
            }
            else
            {
                py = new InventoryCalculator("LLReadTrn");
                py.SetOpenConnection(AppStartup.Config.DataConn);
            }

            // 開始終了ボタン
            BtnStart.Visible = true;
            BtnStop.Visible = true;

            // Both buttons are registered under Fields.OptTransaction, so permission checks treat
            // them as one transaction function.
            PermissionChecker.SetObjFunc(BtnStart.Name, Fields.OptTransaction);
            PermissionChecker.SetObjFunc(BtnStop.Name, Fields.OptTransaction);

            // Applies bar-level settings to the start/stop bar and binds the main and sub keys as
            // hints; TX00_KeyDown maps the same keys to clicks.
            ClickInvoker.ZokuseiSet(BarStartStop);
            SystemSettings.SetHint(BtnStart, SystemSettings.KeyMainBtn);
            SystemSettings.SetHint(BtnStop, SystemSettings.KeySubBtn);

            if (isWrite)
            {
                // The write form hides the start/stop bar and the status-reset bar, so the
                // interval label is only filled on the read form.
                BarStartStop.Visible = false;
                BarHikiSumiChng.Visible = false;
            }
            else
            {
                // ATrnInterval is in seconds (StartTimer multiplies it by 1000). 0 shows message
                // 34043; 60 or more shows whole minutes by integer division, so 150 shows "2"
                // followed by message 12511; under 60, such as 45, shows "45" followed by message
                // 34044.
                if (SystemSettings.ATrnInterval == 0)
                {
                    LblInterval.Text = MessageTranslator.TransMsg(34043);
                }
                else if (SystemSettings.ATrnInterval >= 60 * 1)
                {
                    LblInterval.Text = (SystemSettings.ATrnInterval / 60).ToString() + MessageTranslator.TransMsg(12511);
                }
                else
                {
                    LblInterval.Text = SystemSettings.ATrnInterval.ToString() + MessageTranslator.TransMsg(34044);
                }
            }

            // Walks only the top-level controls of the Slip tab's upper panel; the search button
            // is turned off only on the edit control bound to IPORDER.
            foreach (Control cntrl in PnlBaseSlip.Panel1.Controls)
            {
                if (cntrl is EditDbControl && ((EditDbControl)cntrl)._DataField == "IPORDER") ((EditDbControl)cntrl)._UseSearchBtn = false; // 発注番号探索ボタンを消す
            }
        }

        /// <summary>
        /// Filled anew at the start of each ReadAll pass that finds rows, keyed by the head text of
        /// a number; each value is the ConfigItem that holds that head's last number. The
        /// collection initializer adds keys one by one, so two configured heads with the same text
        /// make Dictionary.Add throw, and ReadAll's outer catch then reports it.
        /// </summary>
        static Dictionary<string, ConfigItem> SkippedLastOrderByOrderHeadTable = null; // string:対象番号の先頭文字 ConfigItem:除外後の最終行番号
        /// <summary>
        /// Built with exactly the same keys as the table above, so any head found there can be
        /// looked up here. The three seiban and ZaikAct heads are fixed to true; the rest come from
        /// network settings.
        /// </summary>
        static Dictionary<string, bool> IsMultiByOrderHeadTable = null; // string:対象番号の先頭文字 bool:複数行設定の有無

        public override void Each_Shown(object sender, EventArgs e)
        {
            // Locks every handler when a pass is running or the main form's timer is armed, so the
            // user cannot edit rows while they are being imported.
            if (AppGlobals.ShuuchuuReading || (TextExtensions.isNotNull(MainForm) && MainForm.TimerTeik.Enabled)) { ChngReadOnlyFlag(true); } //自動取込時は画面を編集できなくする

            if (FindForm() == MainForm)
            {
                // MenuHenkan requires read-write rights on fcHenkan, an editable active grid and
                // row, and neither a running pass nor an armed timer; BtnStop_Click repeats the
                // same test after it clears those last two.
                if (AppStartup.Sessions.MyKengenRW(Fields.fcHenkan) && !ActiveDh.ReadOnlyGrid && !ActiveDh.CurrentReadOnly && !AppGlobals.ShuuchuuReading && !(TextExtensions.isNotNull(MainForm) && MainForm.TimerTeik.Enabled)) MenuHenkan.Enabled = true; else MenuHenkan.Enabled = false;
            }
        }

        /// <summary>
        /// The status buttons are tested in a fixed order and the first checked one wins, so with
        /// both BtnZumi and BtnError checked only "in(1,11)" is used. Each pair is a base status (0
        /// or 10) plus the same offset, for example 10+9=19 for errors. With nothing checked
        /// MyFilter stays empty and only the base filter is returned.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            string MyFilter = "";

            if (BtnSyorimae.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(0,10)");
            else if (BtnZumi.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(1,11)");
            else if (BtnSyorityuu.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(2,12)");
            else if (BtnError.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(9,19)");
            else if (BtnHikityuu.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(7,17)");
            else if (BtnJituzan.Checked)
                MyFilter = SqlHelper.BetweenAnd(MyFilter, " a.ASTATUS in(8,18)");

            return SqlHelper.BetweenAnd(MyFilter, base.MakeFilter(Dh));
        }

        public override void PrepareSQL(
            DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr,
            ref string UnionStr, ref string OrderByStr)
        {
            // cMyFilter collects the DKUBU condition; kubu is the pattern for the selected tab,
            // and without_kubu is used only by the PAct tab.
            string cMyFilter = "";
            string kubu = "";
            string without_kubu = "";
            if (TabCntMain.SelectedTab == TabSAct) kubu = "SA-";
            else if (TabCntMain.SelectedTab == TabHAct) kubu = "HA-";
            else if (TabCntMain.SelectedTab == TabPAct)
            {
                kubu = "MV-";
                without_kubu = "PA-";
                // The PAct tab lists both MV and PA rows, so it gets an OR of two LIKE tests
                // instead of the single test below.
                cMyFilter = SqlHelper.BetweenAnd(cMyFilter, " (a.DKUBU LIKE " + SqlHelper.QuoteValue("%" + kubu + "%") + " or a.DKUBU LIKE " + SqlHelper.QuoteValue("%" + without_kubu + "%") + ")");
            }
            else if (TabCntMain.SelectedTab == TabRAct) kubu = "RA-";
            else if (TabCntMain.SelectedTab == TabSlip) kubu = "SL-";
            else if (TabCntMain.SelectedTab == TabHiki) kubu = "HI-";
            else if (TabCntMain.SelectedTab == TabRece) kubu = "RE-";
            else if (TabCntMain.SelectedTab == TabSeib) kubu = "SE-";
            else if (TabCntMain.SelectedTab == TabRPac) kubu = "PR-";

            // Skips the main tab and the PAct tab. Any other tab that sets no kubu, such as
            // TabSub, gets the pattern "%%", which matches every non-null DKUBU.
            if (!TextExtensions.In(TabCntMain.SelectedTab, TabMain, TabPAct))
            { //仮払タブはMV,PAどちらもあるため除外
                // A contains match, so "SA-" finds every DKUBU holding "SA-" at any position, not
                // only at the start.
                cMyFilter = SqlHelper.BetweenAnd(cMyFilter, " a.DKUBU LIKE " + SqlHelper.QuoteValue("%" + kubu + "%"));
            }

            // The tab condition is ANDed into the caller's WHERE text before the base class builds
            // the rest of the statement.
            WhereStr = SqlHelper.BetweenAnd(WhereStr, cMyFilter);

            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
        }

        /// <summary>
        /// Key handling order: the grid gets the key first; otherwise the main key clicks Start and
        /// the sub key clicks Stop, but not on TranWriteForm.Instance; the base handler then runs
        /// in both cases.
        /// </summary>
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            // グリッドで処理済みの場合は戻る
            if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode)) { return; }

            if (TextExtensions.In(e.KeyCode, SystemSettings.KeyMainBtn) && this != TranWriteForm.Instance)
                ClickInvoker.ClickV(BtnStart, ref e);  //開始
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeySubBtn) && this != TranWriteForm.Instance)
                ClickInvoker.ClickV(BtnStop, ref e); //中止

            base.TX00_KeyDown(sender, e);
        }

        /// <summary>
        /// Only a MacroButton sender passes its checked state and the click flag; any other sender
        /// reaches MentBtnsChecked as null and false. The list is redisplayed after every click.
        /// </summary>
        public void BtnAStatus_Click(object sender, EventArgs e)
        {
            MacroButton MyTBtn = null; bool cChecked = false; bool OnClick = false;

            if (sender is MacroButton)
            {
                MyTBtn = (MacroButton)sender;
                cChecked = MyTBtn.Checked;
                OnClick = true;
            }
            MentBtnsChecked(MyTBtn, cChecked, OnClick);
            Redisplay(0);
        }

        /// <summary>
        /// The handler defaults to ActiveDh when none is given, and the base handling runs first.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl Dh;
            if (TextExtensions.isNull(MyDh)) Dh = ActiveDh;
            else Dh = MyDh;
            base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);

            MacroButton MyBtn = null;
            if (obj is MacroButton) MyBtn = (MacroButton)obj;

            bool isLinkSQL = false;
            // Besides buttons, a string argument containing "LinkSQL" also counts as a request to
            // show every row.
            if ((obj is string) && UiMessages.ConvS(obj).Contains("LinkSQL")) isLinkSQL = true;

            // Clicking the handler's BtnAll or BtnDo, or the LinkSQL case, unchecks all six status
            // buttons, so MakeFilter adds no ASTATUS condition on the next query.
            if ((MyBtn == Dh.BtnAll || MyBtn == Dh.BtnDo) || isLinkSQL)
            {
                this.BtnSyorimae.Checked = false;
                this.BtnZumi.Checked = false;
                this.BtnSyorityuu.Checked = false;
                this.BtnError.Checked = false;
                this.BtnHikityuu.Checked = false;
                this.BtnJituzan.Checked = false;
            }
        }


        /// <summary>
        /// The base picks the handler first; the tab tests below override it for the history tabs,
        /// so the main and sub tabs keep the base's choice. The list is always redisplayed for the
        /// new handler.
        /// </summary>
        public override void SetActiveDh()
        {
            base.SetActiveDh();

            if (TabCntMain.SelectedTab == TabSAct)
            {
                ActiveDh = SActDh;
                ActivePnl = PnlBaseSAct;
            }
            else if (TabCntMain.SelectedTab == TabHAct)
            {
                ActiveDh = HActDh;
                ActivePnl = PnlBaseHAct;
            }
            else if (TabCntMain.SelectedTab == TabPAct)
            {
                ActiveDh = PActDh;
                ActivePnl = PnlBasePAct;
            }
            else if (TabCntMain.SelectedTab == TabRPac)
            {
                ActiveDh = RPacHandler;
                ActivePnl = PnlBaseRPac;
            }
            else if (TabCntMain.SelectedTab == TabSlip)
            {
                ActiveDh = SlipDh;
                ActivePnl = PnlBaseSlip;
            }
            else if (TabCntMain.SelectedTab == TabHiki)
            {
                ActiveDh = HikiDh;
                ActivePnl = PnlBaseHiki;
            }
            else if (TabCntMain.SelectedTab == TabRAct)
            {
                ActiveDh = RActDh;
                ActivePnl = PnlBaseRAct;
            }
            else if (TabCntMain.SelectedTab == TabRece)
            {
                ActiveDh = ReceDh;
                ActivePnl = PnlBaseRece;
            }
            else if (TabCntMain.SelectedTab == TabSeib)
            {
                ActiveDh = SeibDh;
                ActivePnl = PnlBaseSeib;
            }

            Redisplay(0);
        }

        public void BtnStop_Click(object sender, EventArgs e)
        {
            // Clearing this flag also stops a pass that is already running: ReadAll checks it
            // before each row and then closes the form and leaves the loop.
            AppGlobals.ShuuchuuReading = false;   //自動取込キャンセルにも
            ChngReadOnlyFlag(false);
            TimerTeik.Enabled = false; // 自動取込も止める
            // Puts the Start button back to its idle text, colour and enabled state that
            // BtnStart_Click changed.
            BtnStart.Text = cKaisi;
            BtnStart.ForeColor = Color.Maroon;
            BtnStart.Enabled = true;
            ClickInvoker.ChangeMenuBtnColor(false);

            // Same MenuHenkan rule as Each_Shown, now run after the pass flag and this form's
            // timer were cleared, and skipped while ActiveDh is null. BtnStart_Click and
            // FormClosing also call this method.
            if (FindForm() == MainForm)
            {
                if (TextExtensions.isNotNull(ActiveDh))
                {
                    if (AppStartup.Sessions.MyKengenRW(Fields.fcHenkan) && !ActiveDh.ReadOnlyGrid && !ActiveDh.CurrentReadOnly && !AppGlobals.ShuuchuuReading && !(TextExtensions.isNotNull(MainForm) && MainForm.TimerTeik.Enabled))
                        MenuHenkan.Enabled = true;
                    else MenuHenkan.Enabled = false;
                }
            }
        }

        /// <summary>全項目の元の値から履歴のZIDを探す</summary>
        /// <param name="ad">対象データ</param>
        /// <returns>1件に特定できた場合のZID、それ以外は0</returns>
        public int GetZIDFromAllField(DataRowEditor ad)
        {
            int foundZID = 0;
            string cWhere = "";
            ActivityTable chkDa = new ActivityTable();
            string cTbl = AppStartup.AActTbl;
            if (this is TranWriteForm) cTbl = AppStartup.ATrnTbl;

            // "Where 1=2" returns no rows but loads the table's column list, so FieldExist below
            // can test each grid column name.
            chkDa.GetSQL("Select * From " + cTbl + " Where 1=2");
            for (int i = 0; i < ad.Table.Columns.Count; i++)
            {
                string cDataField = ad.Table.Columns[i].ColumnName;
                object cOrgValue = ad.Table.Rows[ad.CurrentIndex][cDataField, DataRowVersion.Original];
                AppGlobals.TFieldType cFieldType = SqlHelper.GetFieldType(ad.Table.Columns[i]);
                if (chkDa.FieldExist(cDataField) && TextExtensions.NotIn(cDataField, "ZID"))
                {
                    string cJoken = "";
                    // Null or empty values become a null test instead of an equality, because an
                    // equality with NULL matches nothing in SQL.
                    if (cOrgValue == null || cOrgValue.ToString() == "")
                        cJoken = SqlHelper.IsNull(cDataField, false);
                    else if (cFieldType == AppGlobals.TFieldType.ftString)
                        cJoken = cDataField + "=" + SqlHelper.QuoteValue(cOrgValue.ToString());
                    else if (cFieldType == AppGlobals.TFieldType.ftDateTime)
                    {
                        // Dates are compared in a different form per database type; on the
                        // non-Oracle path both sides go through CONVERT with style 20, the
                        // "yyyy-mm-dd hh:mi:ss" form, so the match works to the second.
                        if (SqlHelper.DBType == TDBType.OracleType)
                            cJoken = cDataField + "=" + SqlHelper.DateTimeIns(SqlHelper.QuoteValue(cOrgValue.ToString()));
                        else
                            cJoken = "CONVERT(NVARCHAR," + cDataField + " , 20)=CONVERT(DATETIME," + SqlHelper.QuoteValue(cOrgValue.ToString()) + " , 20)";
                    }
                    else
                        cJoken = cDataField + "=" + cOrgValue.ToString();

                    // PlusAnd leaves a trailing "and " after every condition; for two fields the
                    // text becomes "A='x' and B=1 and ", and the next line cuts off the last four
                    // characters.
                    cWhere += SqlHelper.PlusAnd(cJoken);
                }
            }
            if (cWhere.EndsWith("and ")) cWhere = TextExtensions.Substr(cWhere, 0, cWhere.Length - 4);

            // When no column qualifies, cWhere stays empty and no query runs, so the result is 0.
            if (TextExtensions.isNotNull(cWhere))
            {
                // Zero matches, or several identical rows, both leave foundZID at 0, so only an
                // unambiguous match is returned.
                if (chkDa.GetSQL("Select ZID From " + cTbl + " Where " + cWhere) && chkDa.RecordCount == 1)
                    foundZID = chkDa.ZoneId;
            }
            return foundZID;
        }

        /// <summary>
        /// Applies only to a new row that has a ZID column still at 0. A unique match writes the
        /// found ZID into the current row and lets the commit go on; no match shows a message and
        /// cancels the commit.
        /// </summary>
        public override void EachCheckBeforeCommit(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            if (Cancel) return;

            if (NewRecord && Dh.AddDb.FieldExist("ZID") && Dh.AddDb.ZoneId == 0)
            {
                int cZID = GetZIDFromAllField(Dh.AddDb);
                if (cZID > 0)
                {
                    Dh.Database.Table.Rows[Dh.Database.CurrentIndex]["ZID"] = cZID;
                    return;
                }
                UiMessages.MsgS(MessageTranslator.TransMsg(35126) + "\r\n" + MessageTranslator.TransMsg(12398), null);
                Cancel = true;
            }
        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            int OrgAStatus;
            // The stored status comes from the original row, with -1 as the GetOrgVal default; a
            // row without an original version counts as 0.
            if (Dh.Database.HaveOrgRow) OrgAStatus = UiMessages.ConvI(Dh.Database.GetOrgVal("ASTATUS", -1));
            else OrgAStatus = 0;

            // エラーから処理前に戻した場合は結果をクリア
            if (TextExtensions.In(OrgAStatus, 9, 19) && TextExtensions.In(Dh.Database.AStatus, 0, 10) && SystemSettings.ClearEResult)
                Dh.Database.EResult = "";

            // SetNoLockCheck is called before the base update check, so that check runs with it in
            // effect.
            SqlHelper.SetNoLockCheck();
            base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
        }

        /// <summary>取込開始前の確認</summary>
        public bool MaeSyori()
        {
            bool result = true;
            if (SqlHelper.InTransChkNG()) return false;

            if (!AppGlobals.TeikeiReadMode && !UiMessages.MsgDlg(MessageTranslator.TransMsg(30517))) return false;

            string doingInfo = "";
            string doingUser = UiMessages.GetDoingUser(UiMessages.GetDoingEntry(AppGlobals.DoingType.dtFMRP), out doingInfo);
            if (TextExtensions.isNotNull(doingUser) && doingUser == AppGlobals.MyUserID)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(39283) + "\r\n" + MessageTranslator.TransMsg(39284), null);
                return false;
            }

            if (!ClickInvoker.CloseAllFormEx(this, false, true, false))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(21063), null);
                return false;
            }
            return result;
        }

        /// <summary>画面の編集可否を切り替える</summary>
        private void ChngReadOnlyFlag(bool isReadOnly)
        {
            // Does nothing on a form that is read-only itself, so releasing the lock never makes
            // such a form editable.
            if (ThisReadOnly) return;

            // The button and menu settings sit inside the loop, so they are set once per handler
            // with the same value; with an empty DhList nothing changes at all.
            foreach (DataHouseControl Dh in DhList)
            {
                Dh.EndEditAll();
                Dh.SetReadOnlyAndColor(isReadOnly);
                Dh.nvAdd.Enabled = !isReadOnly;
                Dh.nvDel.Enabled = !isReadOnly;
                Dh.nvCopy.Enabled = !isReadOnly;
                Dh.nvCancel.Enabled = !isReadOnly;
                Dh.nvPut.Enabled = !isReadOnly;
                BtnHikiSumiStatusChng.Enabled = !isReadOnly;
                BtnStart.Enabled = !isReadOnly;
                // Only users with ReadWrite2 on fcXSQL have the SQL menu switched, and turning it
                // off also hides an open SQL panel.
                if (PermissionChecker.MyKengen(AppStartup.FileLib.fcXSQL) == TKengen.ReadWrite2)
                {
                    MenuSQL.Enabled = !isReadOnly;
                    if (!MenuSQL.Enabled && DPanelSQL.Visible) DPanelSQL.Visible = false;
                }
            }
        }

        /// <summary>
        /// Validate and DataKoushin come first, so pending grid edits are saved before any pass
        /// reads the tables.
        /// </summary>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            Validate();
            if (MainDh != null) MainDh.DataKoushin();

            try
            {
                // On the main form an open batch panel is closed first; if a transaction is still
                // open the start is refused and the panel stays as it is.
                if (FindForm() == MainForm && BatchPanel.Visible)
                {
                    if (SqlHelper.InTrans())
                    {
                        UiMessages.MsgS(AppGlobals.cHenkan + MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(40111), null);
                        return;
                    }
                    BatchPanel.Switch(false);
                }

                // A pass of this form's direction is already running, so the click is only logged
                // and nothing starts.
                if ((isWrite && AppGlobals.ShuuchuuWriting) || (!isWrite && AppGlobals.ShuuchuuReading))
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(30519));
                }
                else
                {
                    if (!MaeSyori()) return;

                    // The button is shown busy and disabled before the first pass, and StartTimer
                    // arms the repeat before that pass, so later Ticks continue the schedule.
                    BtnStart.Text = cShorichuu;
                    BtnStart.ForeColor = AppGlobals.ReadOnlyForeColor;
                    BtnStart.Enabled = false;
                    StartTimer();

                    if (isWrite)
                    {
                        TranWriteForm.Instance.WriteAll();
                    }
                    else
                    {
                        // Read path: lock every handler and disable MenuHenkan before ReadAll,
                        // which runs on this thread and pumps messages between rows.
                        ChngReadOnlyFlag(true);
                        ClickInvoker.ChangeMenuBtnColor(true);
                        if (FindForm() == MainForm) MenuHenkan.Enabled = false;
                        ReadAll();
                    }

                    // インターバルなしは1回で終了
                    if (SystemSettings.ATrnInterval == 0) BtnStop_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30520), ex, 0);
            }
            finally
            {
                // Always cleared, even when MaeSyori refused or the pass threw.
                PushBtnStart = false;
            }
        }

        /// <summary>
        /// Each Tick runs one full pass of this form's direction. ReadAll returns at once while
        /// ShuuchuuReading is still set, so a Tick that comes during a running pass does nothing.
        /// </summary>
        private void TimerTeik_Tick(object sender, EventArgs e)
        {
            if (isWrite)
            {
                TranWriteForm.Instance.WriteAll();
                return;
            }
            ReadAll();
        }

        /// <summary>定期取込タイマーを開始する</summary>
        private void StartTimer()
        {
            // The setting is in seconds and Timer.Interval in milliseconds, so 300 becomes 300000.
            // A value of 0 leaves the timer off, which makes the start a single pass.
            if (SystemSettings.ATrnInterval > 0)
            {
                TimerTeik.Interval = SystemSettings.ATrnInterval * 1000;
                TimerTeik.Enabled = true;
            }
            // Marks the start as manual only when no automatic task is on; ReadAll reads this flag
            // in its first steps.
            if (!AppGlobals.AutoTask.On) PushBtnStart = true;
        }

        /// <summary>
        /// Works only on the Seib tab: for each grid row from StartRow up to but not including
        /// LastRow it runs two queries, one for the seiban's SDATE, PDATE, HVOL and HLEVEL and one
        /// for the sum of HVOL in LnkPTbl, and writes the results into SeibDh's grid at the
        /// data-table row index.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            DataRowEditor seibInfo = new DataRowEditor();
            base.On_CalcFields(g, StartRow, LastRow, Db);

            if (TabCntMain.SelectedTab == TabSeib)
            {
                for (int i = StartRow; i < LastRow; i++)
                {
                    int dtRow = g.GetDtRowIndex(i);
                    // Keeps the row state from before the display values are written, so the check
                    // at the end can tell if only these writes changed it.
                    DataRowState orgState = Db.Table.Rows[dtRow].RowState;
                    seibInfo.GetSQL("select SDATE,PDATE, HVOL,HLEVEL from " + AppStartup.SeibTbl + "  where " + SqlHelper.MakeSeibEStr(Db.GetStr("SEIBAN", dtRow), Db.GetInt("BEDA", dtRow), ""));
                    // A date is shown only when it is neither "0" nor empty; HVOL, HLEVEL and
                    // PHVOL are always written.
                    if (seibInfo.SDate != "0" && TextExtensions.isNotNull(seibInfo.SDate)) SeibDh.Grid.SetGrid("SDATE", dtRow, seibInfo.SDate);
                    if (seibInfo.PDate != "0" && TextExtensions.isNotNull(seibInfo.PDate)) SeibDh.Grid.SetGrid("PDATE", dtRow, seibInfo.PDate);
                    SeibDh.Grid.SetGrid("HVOL", dtRow, seibInfo.HVolume);
                    SeibDh.Grid.SetGrid("HLEVEL", dtRow, seibInfo.HLevel);
                    SeibDh.Grid.SetGrid("PHVOL", dtRow, SqlHelper.GetDcm("select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(Db.GetStr("SEIBAN", dtRow), Db.GetInt("BEDA", dtRow), "")));

                    // 表示用の値で変更扱いにしない
                    if (orgState == DataRowState.Unchanged && Db.Table.Rows[dtRow].RowState == DataRowState.Modified)
                        Db.Table.Rows[dtRow].AcceptChanges();
                }
            }
        }

        /// <summary>番号を先頭文字と数値部分に分ける</summary>
        /// <param name="Porder">対象番号</param>
        /// <param name="POrderNum">数値部分</param>
        /// <returns>先頭文字</returns>
        public string HeadAndNumPOrder(string Porder, ref int POrderNum)
        {
            string head = "";
            for (int i = 0; i < Porder.Length; i++)
            {
                if (Porder[i] >= '0' && Porder[i] <= '9')
                {
                    int num = 0;
                    if (int.TryParse(TextExtensions.Substr(Porder, i), out num)) POrderNum = num;
                    head = TextExtensions.Substr(Porder, 0, i);
                    return head;
                }
            }
            return head;
        }

        /// <summary>入力時の処理区分から対象テーブルを取得する</summary>
        /// <param name="Taisyou">対象番号の先頭文字</param>
        /// <returns>処理区分に応じた対象テーブル</returns>
        public string TaisyouTblStr(string Taisyou)
        {
            string tName = "";

            if (Taisyou == "SL") tName = AppStartup.SlipTbl;
            if (Taisyou == "SA") tName = AppStartup.SActTbl;
            if (Taisyou == "HI") tName = AppStartup.HikiTbl;
            if (Taisyou == "HA") tName = AppStartup.HActTbl;
            if (Taisyou == "RE") tName = AppStartup.ReceTbl;
            if (Taisyou == "RA") tName = AppStartup.RActTbl;
            if (Taisyou == "MV" || Taisyou == "PA" || Taisyou == "PR") tName = AppStartup.PActTbl;
            if (Taisyou == "SE") tName = AppStartup.SeibTbl;

            return tName;
        }
        /// <summary>
        /// 換算レートの演算子を考慮した換算レートを返却する
        /// </summary>
        /// <param name="dCurrRc">通貨レコード</param>
        public decimal SetKanZanCRate(TCurrRc dCurrRc)
        {
            decimal cCRateT = decimal.One;
            if (dCurrRc.Curre != null)
            {
                if (dCurrRc.COpe == "/" && dCurrRc.CRateS != 0)
                {
                    if (SystemSettings.UseCRateF) cCRateT = -dCurrRc.CRateF;
                    else cCRateT = -dCurrRc.CRateS;
                }
                else if (SystemSettings.UseCRateF) cCRateT = dCurrRc.CRateF;
                else cCRateT = dCurrRc.CRateS;
            }
            return cCRateT;
        }

        #region ReadAll

        /// <summary>
        /// ReadAll
        /// </summary>
        public void ReadAll()
        {
            // Guard against a second pass, for example from a Tick that comes during a long run;
            // the outer finally clears the flag again.
            if (AppGlobals.ShuuchuuReading) return; //実行中は実行されない
            AppGlobals.ShuuchuuReading = true;

            // Holds the user who started the pass; each row temporarily swaps MyUserID to the
            // row's INPUTUSER and must put this value back on every exit path.
            string recoverUser = "";    //InputUserチェックエラー時の元に戻すためのユーザー変数
            string errMsg = "";

            // The mode (New, Modi, Del or err) read from the part of DKUBU after the dash; it
            // decides how every processor below treats the row.
            TDMode GotDMd = TDMode.err;
            bool isMikeikakuVol = true;

            // Despite the name, true means every date checked so far was accepted; it is set to
            // true before each row's checks and false marks a failure.
            bool isDateFormatError_ASect = false;
            string errFieldName_ASect = "", errValue_ASect = "";
            try
            {
                AppStartup.CounterForETranRead.Start(MessageTranslator.TransMsg(30521));

                AppStartup.Log.Write(2, MessageTranslator.TransMsg(20671));
                recoverUser = AppGlobals.MyUserID; // 抜けるときには必ずInputUserを元に戻しておく
                bool isOnAutoTask = false;
                // For a manual start while an automatic task is on, the task flag is turned off
                // only around DoingCancel and restored after it; the third argument is true only
                // for a start that was not made by the button.
                if (PushBtnStart && AppGlobals.AutoTask.On) // 手動操作でタスクを中止した
                {
                    isOnAutoTask = AppGlobals.AutoTask.On;
                    AppGlobals.AutoTask.On = false;
                }
                if (UiMessages.DoingCancel(AppGlobals.DoingAllForTran, AppGlobals.DoingType.dtTrans, !PushBtnStart))
                {
                    return;
                }
                if (isOnAutoTask)
                {
                    AppGlobals.AutoTask.On = isOnAutoTask;
                }
                // Marks the transaction import as running; the outer finally resets it with
                // DoingReset.
                UiMessages.DoingSet(AppGlobals.DoingType.dtTrans);

                // With TranIntfSenyou on, the pass does not start unless the calendar sync
                // succeeds.
                if (AppGlobals.TranIntfSenyou && !new SeikCalendarSync().SeikNewCale(true))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(33382), null);
                    return;
                }

                // py is still null when Each_Load opened only the write connection, so a
                // connection is opened here before DstDa is built on it.
                if (py == null)
                {
                    py = new InventoryCalculator("LLTrn");
                    py.SetOpenConnection(AppStartup.Config.DataConn);
                }

                // DstDa is the cursor over the history rows; every status and result write in the
                // loop goes through it.
                ActivityTable DstDa = new ActivityTable(py);
                DataRowEditor DstTa = new DataRowEditor();
                TItemMemoryRc ItemMemory = new TItemMemoryRc();
                TSectRc Sect = new TSectRc();
                TCustRc Cust = new TCustRc(), KalendeCust = new TCustRc();
                TCurrRc Curre = new TCurrRc();
                SlipTable Slip0 = null;
                HikiTable Hiki0 = null;
                ActTable2 RAct0 = null, RAct1 = null;
                PActBusiness PAct0 = null;
                ActTable HAct0 = null, HAct1 = null;
                global::AlneNix.SlipProcessor TranSeisanClass = null;
                ReceManager TranUriageClass = null;
                ActivityValidator TranUriageJAct = null;
                StockTransferProcessor TranSeisanPAct = null;
                WithdrawalForm TranSeisanHAct = null;
                PickActForm TranUriagePActClass = null;
                ActEntryForm TranUriagePActRClass = null;
                ReceiptEntryForm TranUriageRAct = null;
                ReceiptTableAccess Rece0 = null;
                SeibanTable Seib0 = null;
                string cAKubu;
                string opkDoingTaisyou = "";
                string opkDoingTaisyouErr = MessageTranslator.TransMsg(34865) + "\r\n" + MessageTranslator.TransMsg(34866) + "SA\r\n" + MessageTranslator.TransMsg(35127) + "HA\r\n" + MessageTranslator.TransMsg(35128) + "PA\r\n" + MessageTranslator.TransMsg(35129) + "MV\r\n" + MessageTranslator.TransMsg(34869) + "RA\r\n" + MessageTranslator.TransMsg(34870) + "SL\r\n" + MessageTranslator.TransMsg(46962) + "HI\r\n" + MessageTranslator.TransMsg(34873) + "RE\r\n" + MessageTranslator.TransMsg(39103) + "SE\r\n" + MessageTranslator.TransMsg(34874);
                string opkUserErr = MessageTranslator.TransMsg(34875) + "\r\n" + MessageTranslator.TransMsg(34876) + SystemSettings.DKubuNew + "\r\n" + MessageTranslator.TransMsg(34877) + SystemSettings.DKubuModi + "\r\n" + MessageTranslator.TransMsg(34878) + SystemSettings.DKubuDel + "\r\n" + MessageTranslator.TransMsg(34879);
                // The same column-name list is passed as the third argument of CopyDt2Dt in the
                // HI, SL, SA, MV and HA branches.
                List<string> HaraiSourceTbls = new List<string> { "DOFUKUSUU", "DOSEIBAN", "DORIREKIOYA", "DORIREKIKO", "PICKKU", "HVOL" };

                // With DoMasterRenkei on, master linking runs once before any history row is read.
                if (SystemSettings.DoMasterRenkei)
                {
                    new AccountingFormatter(SystemSettings).MasterRenkei(5); // マスター連携を最初に実行
                }

                bool DoErrClear = false;

                // Paired with Err.EndLoop in the outer finally block.
                Err.BeginLoop(); // エラーチェック用

                AllocationManager TranSeibLink = null;

                AppGlobals.IsTranRead = true;

                // 履歴データ読み込み
                if (DstDa.GetSQLw("select * from " + AppStartup.AActTbl + " where (ASTATUS=0 or ASTATUS=10 or " + SqlHelper.IsNull("ASTATUS", false) + ") Order by ZID"))
                {
                    // Reached only when the query finds at least one row with ASTATUS 0, 10 or
                    // null; the settings that are checked each time are refreshed once per pass,
                    // before any row is handled.
                    AppStartup.Pipeline.ResetSetAll(); // 設定を都度チェックする基本設定を更新

                    // 対象番号の先頭文字ごとに最終番号を更新するための情報
                    SkippedLastOrderByOrderHeadTable = new Dictionary<string, ConfigItem> { { AppStartup.Network.HeadOrderCons, AppStartup.Pipeline.LastNumOrderCons }, { AppStartup.Network.HeadOrderGaic, AppStartup.Pipeline.LastNumOrderGaic }, { AppStartup.Network.HeadOrderSlip, AppStartup.Pipeline.LastNumOrderSlip }, { AppStartup.Network.HeadOrderWork, AppStartup.Pipeline.LastNumOrderWork }, { AppStartup.Network.HeadOrderTuika, AppStartup.Pipeline.LastNumOrderTuika }, { AppStartup.Network.HeadOrderIdou, AppStartup.Pipeline.LastNumOrderIdou }, { AppStartup.Network.HeadOrderRece, AppStartup.Pipeline.LastNumOrderRece }, { AppStartup.Network.HeadOrderSrvc, AppStartup.Pipeline.LastNumOrderSrvc }, { AppStartup.Network.HeadOrderNewSrvc, AppStartup.Pipeline.LastNumOrderNewSrvc }, { AppStartup.Network.HeadOrderSonotaJ, AppStartup.Pipeline.LastNumOrderSonotaJ }, { AppStartup.Network.HeadOrderSonotaH, AppStartup.Pipeline.LastNumOrderSonotaH }, { AppStartup.Network.HeadOrderPick, AppStartup.Pipeline.LastNumOrderPick }, { AppStartup.Network.HeadOrderSonota, AppStartup.Pipeline.LastNumOrderSonota }, { AppStartup.Network.HeadOrderSeiban, AppStartup.Pipeline.LastNumOrderSeiban }, { AppStartup.Network.HeadOrderSeibanAuto, AppStartup.Pipeline.LastNumOrderSeibanAuto }, { AppStartup.Network.HeadOrderZaikAct, AppStartup.Pipeline.LastNumOrderZaikAct } };
                    // The multi-setting flag for each head decides how SetLastNumOrderByCompare
                    // treats that head's last number.
                    IsMultiByOrderHeadTable = new Dictionary<string, bool> { { AppStartup.Network.HeadOrderCons, AppStartup.Network.MultiSetPOrder }, { AppStartup.Network.HeadOrderGaic, AppStartup.Network.MultiSetPOrder }, { AppStartup.Network.HeadOrderSlip, AppStartup.Network.MultiSetPOrder }, { AppStartup.Network.HeadOrderWork, AppStartup.Network.MultiSetPOrder }, { AppStartup.Network.HeadOrderTuika, AppStartup.Network.MultiSetTuikaOrder }, { AppStartup.Network.HeadOrderIdou, AppStartup.Network.MultiSetHandOrder }, { AppStartup.Network.HeadOrderRece, AppStartup.Network.MultiSetSOrder }, { AppStartup.Network.HeadOrderSrvc, AppStartup.Network.MultiSetSrvcOrder }, { AppStartup.Network.HeadOrderNewSrvc, AppStartup.Network.MultiSetSOrder }, { AppStartup.Network.HeadOrderSonotaJ, AppStartup.Network.MultiSetHandOrder }, { AppStartup.Network.HeadOrderSonotaH, AppStartup.Network.MultiSetHandOrder }, { AppStartup.Network.HeadOrderPick, AppStartup.Network.MultiSetHandOrder }, { AppStartup.Network.HeadOrderSonota, AppStartup.Network.MultiSetHandOrder }, { AppStartup.Network.HeadOrderSeiban, true }, { AppStartup.Network.HeadOrderSeibanAuto, true }, { AppStartup.Network.HeadOrderZaikAct, true } };
                    // The base status is read for each record at the start of the loop. Every
                    // outcome is written as an offset from it: +1 done, +2 processing, +7 allocation pending, +8
                    // remaining actual quantity, +9 error. For example, base 10 plus 9 gives 19,
                    // which is the status the error filter button searches for.
                    int cAStatus = DstDa.AStatus;

                    // The progress counter's maximum is the number of rows the query returned.
                    AppStartup.CounterForETranRead.ResetMax(DstDa.RecordCount);

                    // GetSQLw leaves the first row current, so the body runs for it before Next
                    // moves on; the loop ends when Next returns false.
                    do // レコードセットのループ
                    {
                        try
                        {
                            // Re-read for each row so every offset is added to this row's own base
                            // (0, 10 or whatever DstDa returns for a null status).
                            cAStatus = DstDa.AStatus;
                            // A cancel from the progress counter leaves the loop; the list is then
                            // redisplayed unless TeikeiReadMode is on.
                            if (AppStartup.CounterForETranRead.Canceled) break;

                            // Stop or closing cleared the flag, so the form is closed and no
                            // further rows are handled.
                            if (!AppGlobals.ShuuchuuReading) { Close(); break; }
                            // Pumps window messages between rows, which is how a Stop click or the
                            // counter's cancel reaches the flags checked above.
                            System.Windows.Forms.Application.DoEvents();
                            AppGlobals.MyUserID = recoverUser;

                            // Every path below ends this row's transaction with EndTrans on
                            // success or RBTrans on failure, so one row's failure does not undo
                            // the rows before it.
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(30522)); // 履歴１行ごとに

                            AppStartup.CounterForETranRead.Count();
                            AppGlobals.TextReadWrite = true;
                            // Rows with base 10 set SkipWriteATrn for this row only; the inner
                            // finally clears it.
                            AppGlobals.SkipWriteATrn = (DstDa.AStatus == 10);
                            // With CodeStrLChgMode on, columns in MojiChkFldList and CURRE are
                            // upper-cased when ValChk accepts their value, so "abc" is stored as
                            // "ABC".
                            if (SystemSettings.CodeStrLChgMode)
                            {
                                for (int i = 0; i < DstDa.Table.Columns.Count; i++)
                                {
                                    String cDataField = DstDa.Table.Columns[i].ColumnName;
                                    Object cValue = DstDa.Table.Rows[DstDa.CurrentIndex][i];
                                    if (UiMessages.ValChk(cDataField, cValue.ToString(), ref errMsg))
                                    {
                                        if (TextExtensions.In(cDataField, AppGlobals.MojiChkFldList) ||
                                            cDataField == "CURRE")
                                        {
                                            DstDa.Table.Rows[DstDa.CurrentIndex][i] = DstDa.Table.Rows[DstDa.CurrentIndex][i].ToString().ToUpper();
                                        }
                                    }
                                }
                            }
                            // 重要：担当者の書き換えはInputレコードから取得したユーザーで書き込む
                            if (AppGlobals.MyUserID != DstDa.InputUser)
                            {
                                // The row's INPUTUSER becomes the current user only when it is set
                                // and exists as an ENTRY under SECTION "USERS" in MngeTbl, so the
                                // processors below act under that user.
                                if (TextExtensions.isNotNull(DstDa.InputUser)
                                    && AppStartup.ReportDb.ExistsSQL("select ENTRY from " + AppStartup.MngeTbl + " where SECTION=" + AppStartup.ReportDb.QuoteValue("USERS") + " and ENTRY=" + AppStartup.ReportDb.QuoteValue(DstDa.InputUser)))
                                {
                                    AppGlobals.MyUserID = DstDa.InputUser;
                                }
                                else
                                {// 入力ＩＤが未設定か担当者マスターにない場合はエラー
                                    // Error path used throughout the loop: result text, base+9,
                                    // SetOrgData on ASTATUS and ERESULT, Post, restore the user,
                                    // roll back, next row. Here MyUserID is set to INPUTUSER
                                    // before the Post.
                                    DstDa.EResult = MessageTranslator.TransMsg(36822) + "\r\n" + "INPUTUSER = " + DstDa.InputUser;
                                    DstDa.AStatus = cAStatus + 9;
                                    AppGlobals.MyUserID = DstDa.InputUser;

                                    DstDa.SetOrgData("ASTATUS", "ERESULT");
                                    DstDa.Post(true, false);

                                    // 事前に戻しておく（処理続行時の混乱を避けるため）
                                    AppGlobals.MyUserID = recoverUser;

                                    SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                    continue;
                                }
                            }
                            // An absolute 2, not an offset, marking the row as in progress before
                            // dispatch; the paths below replace it before they post.
                            DstDa.AStatus = 2; // 処理中
                            // In the form the error text shows, "SA-" followed by
                            // SystemSettings.DKubuNew, CutStr puts the head before the dash into
                            // opKubu_NoParents and leaves the part after it in opKubu for
                            // GetDMode.
                            string opKubu = DstDa.DivisionClass;
                            string opKubu_NoParents = UiMessages.CutStr("-", ref opKubu, false);
                            // In DevelopMode an unknown mode falls back to NorM and an empty one
                            // to New; otherwise an unknown mode gives err, which is reported
                            // below.
                            if (SystemSettings.DevelopMode)
                            {
                                GotDMd = UiMessages.GetDMode(opKubu, TDMode.NorM);
                                if (TextExtensions.isNull(opKubu))
                                    GotDMd = TDMode.New;
                            }
                            else
                                GotDMd = UiMessages.GetDMode(opKubu, TDMode.err);

                            string ErrMsg = "";
                            // Only these ten heads are handled; any other head sets an error text
                            // that is posted further down.
                            if (TextExtensions.NotIn(opKubu_NoParents, "SA", "HA", "PA", "RA", "SL", "HI", "RE", "MV", "SE", "PR"))
                            {
                                ErrMsg = opkDoingTaisyouErr;
                            }

                            // 受注オプションなしで受注系は処理しない
                            if (TextExtensions.In(opKubu_NoParents, "RE", "RA") && !AppStartup.Opt.Jyuchuu)
                            {
                                DstDa.EResult = MessageTranslator.TransMsg(36775);
                                DstDa.AStatus = cAStatus + 9;
                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                DstDa.Post(true, false);

                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                AppGlobals.MyUserID = recoverUser;

                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                continue;
                            }
                            // 払出オプションなしで仮払は処理しない
                            if (TextExtensions.In(opKubu_NoParents, "PA") && !AppStartup.Opt.Haraidasi)
                            {
                                DstDa.EResult = MessageTranslator.TransMsg(36776);
                                DstDa.AStatus = cAStatus + 9;
                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                DstDa.Post(true, false);

                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                AppGlobals.MyUserID = recoverUser;

                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                continue;
                            }
                            // 受注・発注では製番関連の項目は取り込まない
                            if (TextExtensions.In(opKubu_NoParents.ToUpper(), "RE", "SL"))
                            {
                                if (DstDa.FieldExist("HVOL")) DstDa.HVolume = 0;
                                if (DstDa.FieldExist("SEIBAN")) DstDa.Seiban = "";
                                if (DstDa.FieldExist("BEDA")) DstDa.BEda = 0;
                                if (DstDa.FieldExist("PSUMI")) DstDa.PSumi = "";
                            }

                            // A bad mode adds the mode help text, and also the head help text when
                            // the head was unknown too.
                            if (GotDMd == TDMode.err)
                            {
                                if (TextExtensions.isNotNull(ErrMsg))
                                {
                                    ErrMsg = opkDoingTaisyouErr + "\r\n" + MessageTranslator.TransMsg(24715) + "\r\n" + opkUserErr;
                                }
                                else
                                {
                                    ErrMsg = opkUserErr;
                                }
                            }

                            // Any collected error ends the row here, before any business table is
                            // touched.
                            if (TextExtensions.isNotNull(ErrMsg))
                            {   //オペレーションエラー
                                DstDa.EResult = MessageTranslator.TransMsg(34880) + "\r\n" + ErrMsg + "\r\n" + MessageTranslator.TransMsg(34881) + "\r\n" + "SA-" + SystemSettings.DKubuNew;
                                DstDa.AStatus = cAStatus + 9;

                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                DstDa.Post(true, false);

                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                AppGlobals.MyUserID = recoverUser;

                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                continue; // One Rec Only
                            }

                            // "#" stands in for an empty account class; later tests compare cAKubu
                            // against "#".
                            if (TextExtensions.isNotNull(DstDa.AccountClass)) cAKubu = DstDa.AccountClass;
                            else cAKubu = "#";

                            // 採番済みの番号で最終番号を更新する場合
                            if ((TextExtensions.isNotNull(DstDa.POrder) && DstDa.POrder.Length == SystemSettings.LengthOrder)
                                || (TextExtensions.In(opKubu_NoParents, "SE") && TextExtensions.isNotNull(DstDa.Seiban) && DstDa.Seiban.Length == SystemSettings.LengthOrderSeiban))
                            {
                                #region //AutoOrderBanMake
                                // Only for New rows whose number already has the full configured
                                // length (POrder of LengthOrder, or for SE a Seiban of
                                // LengthOrderSeiban), and only for the kinds listed, is the head's
                                // stored last number compared with this number.
                                if (GotDMd == TDMode.New)
                                {
                                    if (TextExtensions.In(opKubu_NoParents, "SL", "RE", "SE", "MV") || (opKubu_NoParents == "SA" && TextExtensions.In(cAKubu, AppGlobals.ExceptKubuSet)) || (opKubu_NoParents == "HA" && TextExtensions.In(cAKubu, "C")) || (opKubu_NoParents == "RA" && TextExtensions.In(cAKubu, AppGlobals.jExceptKubuSet)))
                                    {
                                        int POrderNum = 0;
                                        string cOrder = DstDa.POrder;
                                        if (TextExtensions.In(opKubu_NoParents, "SE")) cOrder = DstDa.Seiban;
                                        // For example "AB000123" with head "AB" in the table
                                        // passes 123, that head's ConfigItem and its multi flag;
                                        // heads not in the table are skipped.
                                        string POrderEdBan = HeadAndNumPOrder(cOrder, ref POrderNum);
                                        if (SkippedLastOrderByOrderHeadTable.ContainsKey(POrderEdBan))
                                        {
                                            UiMessages.SetLastNumOrderByCompare(SkippedLastOrderByOrderHeadTable[POrderEdBan], IsMultiByOrderHeadTable[POrderEdBan], POrderNum);
                                        }
                                    }
                                }
                                #endregion // AutoOrderBanMake
                            }

                            #region 売上受注情報の読込
                            // GotDa only carries the target table name into InitializeKanzan so
                            // its XCurre can be copied to the history row.
                            DataRowEditor GotDa = new DataRowEditor();
                            DataColumn WkDC = new DataColumn();

                            // Reset for each row so that a failure recorded for an earlier row is
                            // not reported again.
                            isDateFormatError_ASect = true;
                            errFieldName_ASect = ""; errValue_ASect = "";
                            // With TextNoKanzan off, values are converted through the target
                            // table's field definitions; the else branch only checks dates and
                            // turns 8-digit values into dates.
                            if (!SystemSettings.TextNoKanzan)
                            {
                                opkDoingTaisyou = TaisyouTblStr(opKubu_NoParents);

                                GotDa.tName = opkDoingTaisyou;
                                AppStartup.Transactions.InitializeKanzan(GotDa);
                                DstDa.XCurre = GotDa.XCurre;
                                // Construction SA rows without a code take CODE from the slip with
                                // the same order, branch and KBAN.
                                if (TextExtensions.In(opkDoingTaisyou, AppStartup.SActTbl) &&
                                    TextExtensions.In(DstDa.AccountClass, AppGlobals.SeikiKubuSet) &&
                                    TextExtensions.isNull(DstDa.Code))
                                {// コードが設定されていない場合は発注から取得
                                    DstDa.Code = SqlHelper.GetStr(" select CODE from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(DstDa.POrder, DstDa.ProcessBranch, DstDa.BatchNumber));
                                }
                                // A rate of -999 means no rate was given; it is replaced by the
                                // currency rate on a date chosen per table.
                                if (DstDa.CRate == (decimal)-999)
                                { // 換算レートなしは見直し
                                    string FCalcDate = "";
                                    if (TextExtensions.In(opkDoingTaisyou, AppStartup.SlipTbl, AppStartup.SActTbl))
                                    {
                                        if (TextExtensions.isNull(DstDa.Vendor))
                                        {
                                            DstDa.Vendor = SqlHelper.GetStr(" select VENDOR from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(DstDa.POrder, DstDa.ProcessBranch, DstDa.BatchNumber));
                                        }
                                        if (TextExtensions.In(opkDoingTaisyou, AppStartup.SlipTbl))
                                        {

                                            // SearchTankDateHouhou chooses the slip's rate date: 0
                                            // uses YDATE, 1 uses NDATE, 2 uses the vendor's
                                            // TANKSEARCHKU to choose between those two, and
                                            // anything else, or a missing column, uses today.
                                            if (SystemSettings.SearchTankDateHouhou == 0 && DstDa.FieldExist("YDATE"))
                                            {
                                                FCalcDate = DstDa.YDate;
                                            }
                                            else if (SystemSettings.SearchTankDateHouhou == 1 && DstDa.FieldExist("NDATE"))
                                            {
                                                FCalcDate = DstDa.NDate;
                                            }
                                            else if (SystemSettings.SearchTankDateHouhou == 2 && DstDa.FieldExist("VENDOR"))
                                            {
                                                int VendorPaySyubetu = SqlHelper.GetInt("select TANKSEARCHKU from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.QuoteValue(DstDa.Vendor));
                                                if (VendorPaySyubetu == 0 && DstDa.FieldExist("YDATE")) FCalcDate = DstDa.YDate;
                                                else if (VendorPaySyubetu == 1 && DstDa.FieldExist("NDATE")) FCalcDate = DstDa.NDate;
                                                else FCalcDate = AppGlobals.Today19S;
                                            }
                                            else
                                            {
                                                FCalcDate = AppGlobals.Today19S;
                                            }

                                        }
                                        else
                                        {
                                            // SAct rows use FDATE when the column exists,
                                            // otherwise today.
                                            if (DstDa.FieldExist("FDATE")) FCalcDate = DstDa.FDate;
                                            else FCalcDate = AppGlobals.Today19S;
                                        }
                                        // The rate is read for the vendor's currency on the chosen
                                        // date, then signed by SetKanZanCRate.
                                        SqlHelper.GetCurrRc(SqlHelper.GetBumoCurre(DstDa.Vendor), FCalcDate, ref Curre);
                                        DstDa.CRate = SetKanZanCRate(Curre);
                                    }
                                    else if (TextExtensions.In(opkDoingTaisyou, AppStartup.ReceTbl, AppStartup.RActTbl))
                                    {
                                        // Order and sales rows fill an empty CUST from the stored
                                        // order first, so the customer's currency can be found.
                                        if (TextExtensions.isNull(DstDa.Cust))
                                        {
                                            DstDa.Cust = SqlHelper.GetStr(" select CUST from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(DstDa.POrder, DstDa.ProcessBranch));
                                        }
                                        if (TextExtensions.In(opkDoingTaisyou, AppStartup.ReceTbl))
                                        {
                                            // SearchByJDate 1 uses JDATE, 0 or 2 uses CDATE, and
                                            // otherwise, or with the column missing, today is
                                            // used.
                                            if (SystemSettings.SearchByJDate == 1 && DstDa.FieldExist("JDATE")) FCalcDate = DstDa.JDate;
                                            else if (TextExtensions.In(SystemSettings.SearchByJDate, 0, 2) && DstDa.FieldExist("CDATE")) FCalcDate = DstDa.CDate;
                                            else FCalcDate = AppGlobals.Today19S;
                                        }
                                        else
                                        {
                                            if (DstDa.FieldExist("FDATE")) FCalcDate = DstDa.FDate;
                                            else FCalcDate = AppGlobals.Today19S;
                                        }
                                        SqlHelper.GetCurrRc(SqlHelper.GetCustCurre(DstDa.Cust), FCalcDate, ref Curre);
                                        DstDa.CRate = SetKanZanCRate(Curre);
                                    }
                                }
                                // Columns that are null or hold AActFloatDefVal are skipped.
                                // INPUTDATE and DKUBU are skipped too, and every other value is
                                // checked and converted against the target table's definition of
                                // the same column name.
                                for (int i = 0; i < DstDa.Table.Columns.Count; i++)
                                {
                                    WkDC = DstDa.Table.Columns[i];
                                    if (!TextExtensions.isNull(DstDa.GetVal(WkDC.ColumnName)) &&
                                                 !DstDa.GetVal(WkDC.ColumnName).Equals(AppStartup.Network.AActFloatDefVal))
                                    {
                                        if (TextExtensions.isNotNull(WkDC.ColumnName) || DstDa.GetFieldType(WkDC.ColumnName) == AppGlobals.TFieldType.ftString)
                                        {
                                            if (TextExtensions.NotIn(WkDC.ColumnName, "INPUTDATE", "DKUBU") &&
                                                TextExtensions.isNotNull(DstDa.GetVal(WkDC.ColumnName)))
                                            { // 基本は表示日付のまま入っているので、後から日付整形
                                                FieldDef oCustomFJg = AppStartup.Teigi.GetTable(opkDoingTaisyou).GetField(WkDC.ColumnName);
                                                TFieldTp eFieldTp = oCustomFJg.Tp;
                                                if (TextExtensions.In(eFieldTp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpDateTime))
                                                {
                                                    string nDat2 = DstDa.GetStr(WkDC.ColumnName);
                                                    // The first date that fails stops the column loop
                                                    // and keeps its column name and value for the error
                                                    // text.
                                                    isDateFormatError_ASect = UiMessages.SetDateFormatOrg(ref nDat2, 0, AppGlobals.TDateCheckMode.DateCheck, false, true, SystemSettings.DispDateShift, SystemSettings.AddShiftPoint);
                                                    if (!isDateFormatError_ASect)
                                                    {
                                                        errFieldName_ASect = WkDC.ColumnName;
                                                        errValue_ASect = nDat2;
                                                        break;
                                                    }
                                                }

                                                Object WkMojiOb2;
                                                AppGlobals.TextNoKanzan = SystemSettings.TextNoKanzan;
                                                // tName is switched to the target table only for
                                                // EachSetText and put back to AActTbl right after,
                                                // so the rest of the row still works on the history
                                                // table.
                                                DstDa.tName = opkDoingTaisyou;
                                                WkMojiOb2 = AppStartup.Transactions.EachSetText(DstDa, eFieldTp, WkDC.ColumnName, DstDa.GetVal(WkDC.ColumnName).ToString());
                                                DstDa.tName = AppStartup.AActTbl;

                                                // User fields whose names end in DATE are re-read
                                                // raw when AddShiftToUserDateFld is on; an
                                                // 8-character value that parses as Int64 is turned
                                                // into a 19-character date with SetYMD19S, replacing
                                                // the EachSetText result.
                                                if (oCustomFJg.isUserField
                                                    && TextExtensions.Substr(WkDC.ColumnName, WkDC.ColumnName.Length - 4, 4) == "DATE"
                                                    && SystemSettings.AddShiftToUserDateFld)
                                                {
                                                    // ユーザー日付項目は8桁なら日付型に
                                                    WkMojiOb2 = UiMessages.ConvS(DstDa.GetVal(WkDC.ColumnName));
                                                    if (UiMessages.ConvS(WkMojiOb2).Length == 8)
                                                    {
                                                        Int64 tempInt64 = 0;
                                                        if (Int64.TryParse(UiMessages.ConvS(WkMojiOb2), out tempInt64)) WkMojiOb2 = UiMessages.SetYMD19S(UiMessages.ConvS(WkMojiOb2));
                                                    }
                                                }

                                                // The value is written back only when the result
                                                // differs from what the column holds.
                                                if (WkMojiOb2 != DstDa.GetVal(WkDC.ColumnName)) DstDa.SetVal(WkDC.ColumnName, WkMojiOb2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            { // 日付チェックだけ行い、処理対象テーブルを表示のまま格納
                                // Without conversion, dates are still checked and rewritten in
                                // their formatted form, and only INPUTDATE is skipped here, so
                                // DKUBU is also checked.
                                opkDoingTaisyou = TaisyouTblStr(opKubu_NoParents);

                                for (int i = 0; i < DstDa.Table.Columns.Count; i++)
                                {
                                    WkDC = DstDa.Table.Columns[i];
                                    if (!TextExtensions.isNull(DstDa.GetVal(WkDC.ColumnName)) &&
                                                 !DstDa.GetVal(WkDC.ColumnName).Equals(AppStartup.Network.AActFloatDefVal))
                                    {
                                        if (TextExtensions.isNotNull(WkDC.ColumnName) || DstDa.GetFieldType(WkDC.ColumnName) == AppGlobals.TFieldType.ftString)
                                        {
                                            if (WkDC.ColumnName != "INPUTDATE" &&
                                                TextExtensions.isNotNull(DstDa.GetVal(WkDC.ColumnName)))
                                            {
                                                FieldDef oCustomFJg = AppStartup.Teigi.GetTable(opkDoingTaisyou).GetField(WkDC.ColumnName);
                                                TFieldTp eFieldTp = oCustomFJg.Tp;
                                                if (TextExtensions.In(eFieldTp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpDateTime))
                                                {
                                                    string nDat2 = DstDa.GetStr(WkDC.ColumnName);
                                                    isDateFormatError_ASect = UiMessages.SetDateFormatOrg(ref nDat2, 0, AppGlobals.TDateCheckMode.DateCheck, false, true, SystemSettings.DispDateShift, SystemSettings.AddShiftPoint);
                                                    if (!isDateFormatError_ASect)
                                                    {
                                                        errFieldName_ASect = WkDC.ColumnName;
                                                        errValue_ASect = nDat2;
                                                        break;
                                                    }
                                                    DstDa.SetVal(WkDC.ColumnName, nDat2);
                                                }
                                                // Besides real date types, an untyped column ending
                                                // in DATE is treated as a date unless it is one of
                                                // the listed names.
                                                if (TextExtensions.In(eFieldTp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate, TFieldTp.tpNoChkDate)
                                                    || (eFieldTp == TFieldTp.tpNon
                                                        && TextExtensions.Substr(WkDC.ColumnName, WkDC.ColumnName.Length - 4, 4) == "DATE"
                                                        && TextExtensions.NotIn(WkDC.ColumnName, "APPROVEDATE", "P_DATE", "N_DATE", "D_DATE", "O_DATE", "Y_DATE"))) // *DATE項目というだけでは日付扱いできない項目があるので除外
                                                {
                                                    // 8桁なら日付型に
                                                    int Int64Temp = 0;
                                                    // Only 8-character values that parse as int are
                                                    // changed; the largest such value, 99999999, fits in
                                                    // int. User fields are changed only when
                                                    // AddShiftToUserDateFld is on.
                                                    if (UiMessages.ConvS(DstDa.GetVal(WkDC.ColumnName)).Length == 8 &&
                                                        int.TryParse(UiMessages.ConvS(DstDa.GetVal(WkDC.ColumnName)), out Int64Temp)&& (!oCustomFJg.isUserField || SystemSettings.AddShiftToUserDateFld))
                                                    {
                                                        DstDa.SetVal(WkDC.ColumnName, UiMessages.SetYMD19S(UiMessages.ConvS(DstDa.GetVal(WkDC.ColumnName))));

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // A failed date check posts base+9 with the column name and value in
                            // the result text and skips the row.
                            if (!isDateFormatError_ASect)
                            {
                                DstDa.EResult = MessageTranslator.TransMsg(31735) + " → " + MessageTranslator.TransMsg(31736) + errFieldName_ASect + MessageTranslator.TransMsg(31737) + errValue_ASect + AppGlobals.ShiftErrStr;
                                DstDa.AStatus = cAStatus + 9;
                                AppGlobals.MyUserID = DstDa.InputUser;
                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                DstDa.Post(true, false);

                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                AppGlobals.MyUserID = recoverUser;

                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                continue; // One Rec Only
                            }

                            // A row with no account class and a zero KeyVolume is refused unless
                            // its Kubu is Z or H or its head is RE, MV, SE, SL or HI; for example
                            // an SA row with an empty AccountClass and KVOL 0 ends here.
                            if (cAKubu == "#" && DstDa.KeyVolume == 0
                                && DstDa.Kubu != "Z"
                                && DstDa.Kubu != "H"
                                && opKubu_NoParents != "RE"
                                && opKubu_NoParents != "MV" && opKubu_NoParents != "SE" && opKubu_NoParents != "SL" && opKubu_NoParents != "HI")
                            {
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                DstDa.EResult = MessageTranslator.TransMsg(23455);
                                DstDa.AStatus = cAStatus + 9;
                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                DstDa.Post(true, false);

                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                AppGlobals.MyUserID = recoverUser;

                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                continue; // One Rec Only
                            }
                            #endregion 売上受注情報の読込

                            // Dispatch chain: the first branch that matches handles the row. The
                            // DevelopMode alternatives pick a branch from the row's fields when
                            // its head does not already decide it.
                            if (opKubu_NoParents == "HI"
                                || (SystemSettings.DevelopMode && TextExtensions.isNotNull(DstDa.POrder) && cAKubu == "#" && TextExtensions.isNotNull(DstDa.OyaCode) && DstDa.KeyVolume > 0)
                                )
                            {
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                #region HI
                                if (TranSeisanClass == null) TranSeisanClass = new global::AlneNix.SlipProcessor(SystemSettings);
                                // The allocation buffer is created once and cleared for each later
                                // row, so no data from the previous row is left in it.
                                if (Hiki0 == null) Hiki0 = new HikiTable();
                                else Hiki0.Clear();

                                SqlHelper.CopyDt2Dt(DstDa, Hiki0, HaraiSourceTbls);
                                // 前処理
                                THikiRc HikiOrg, HikiNew;
                                HikiTable DstHiki = new HikiTable();
                                // Pre-processing gives the new and original allocation records;
                                // the Del mode stops after this step.
                                TranSeisanClass.MaeShoriHiki(Hiki0, GotDMd, out HikiNew, out HikiOrg, DstHiki, ref errMsg);
                                DstHiki.MakeUserFldList(Hiki0);
                                if (GotDMd != TDMode.Del)
                                {
                                    // 明細処理
                                    TranSeisanClass.MentHiki(Hiki0, DstHiki, HikiNew, ref HikiOrg);
                                    // When the item's DoSeiban is in fbs_SeibanSet, the seiban
                                    // link is updated for this allocation.
                                    if (TextExtensions.In(HikiNew.DoSeiban, AppGlobals.fbs_SeibanSet))
                                    {
                                        if (TranSeibLink == null) TranSeibLink = new AllocationManager(SystemSettings);
                                        bool haveIpOrder;
                                        TranSeibLink.MentSeibHiki(Hiki0, HikiNew, HikiOrg, out haveIpOrder, true);
                                    }
                                    // Runs only when a modified allocation grows and its PickVol
                                    // exceeds the old quantity: old KVol 5, new KVol 8 and PickVol
                                    // 6 trigger the check; an old KVol of 0 never does.
                                    if (GotDMd == TDMode.Modi && HikiNew.KVol > HikiOrg.KVol && HikiNew.PickVol > HikiOrg.KVol && HikiOrg.KVol > 0)
                                    {
                                        TranSeisanClass.CheckPickPActByHikiKVolMinus(HikiNew.POrder, HikiNew.PEda);
                                    }
                                }
                                DstDa.AStatus = cAStatus + 1;
                                #endregion HI
                            }
                            else if (opKubu_NoParents == "SL" || (SystemSettings.DevelopMode && opKubu_NoParents != "SE" && TextExtensions.isNotNullBumo(DstDa.Vendor) && cAKubu == "#" && DstDa.KeyVolume > 0))
                            {
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                #region SL
                                if (TranSeisanClass == null) TranSeisanClass = new global::AlneNix.SlipProcessor(SystemSettings);
                                if (Slip0 == null) Slip0 = new SlipTable();
                                TSlipRc SlipOrg, SlipNew;
                                // MaeShoriSlip fills ItemMemory and the original and new slip
                                // records that every later step reads.
                                TranSeisanClass.MaeShoriSlip(DstDa, GotDMd, ref ItemMemory, out SlipOrg, out SlipNew, Slip0, ref errMsg);

                                if (TextExtensions.In(ItemMemory.DoSeiban, AppGlobals.fbs_SeibanSet))
                                {
                                    if (TranSeibLink == null) TranSeibLink = new AllocationManager(SystemSettings);
                                    TSlipRc seibII = new TSlipRc();
                                    SlipTable seib = new SlipTable();
                                    // A New row that names a parent slip (iPOrder, iEda, KBAN 0)
                                    // takes its seiban data from that slip; if the slip is not
                                    // found while iPOrder is set, the row is posted as an error.
                                    if (TextExtensions.In(GotDMd, TDMode.New))
                                    {
                                        if (!seib.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(DstDa.iPOrder, DstDa.iEda, 0)))
                                        {
                                            if (TextExtensions.isNotNull(DstDa.iPOrder))
                                            {
                                                DstDa.EResult = MessageTranslator.TransMsg(35949);
                                                DstDa.AStatus = cAStatus + 9;
                                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                                DstDa.Post(true, false);

                                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                                AppGlobals.MyUserID = recoverUser;

                                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                                continue; // One Rec Only
                                            }
                                        }
                                        else
                                        {
                                            seibII = seib.All;
                                        }
                                    }
                                    if (GotDMd == TDMode.New)
                                    {
                                        string cNoMake = "";
                                        // Without a parent, the seiban source is this slip with
                                        // Code and Seiban blanked; after Tenkai and KaijyoSons the
                                        // slip's HVol is set to 0.
                                        if (TextExtensions.isNull(DstDa.iPOrder))
                                        {
                                            seibII = SlipNew;
                                            seibII.Code = "";
                                            seibII.Seiban = "";
                                            TranSeibLink.Tenkai(seibII, ref SlipNew, ref cNoMake);
                                            TranSeibLink.KaijyoSons(SlipNew.POrder, SlipNew.PEda, SlipNew.DoSeiban, seibII.Seiban, seibII.BEda);
                                            SlipNew.HVol = 0;
                                        }
                                        else
                                        {
                                            TranSeibLink.Tenkai(seibII, ref SlipNew, ref cNoMake);
                                        }
                                    }
                                    else if (GotDMd == TDMode.Modi)
                                    {
                                        // Since && binds tighter than ||, MentMaeKouteiSeib only
                                        // gates the NDATE test; a change in KVol or HVol alone
                                        // also takes this branch.
                                        if (SystemSettings.MentMaeKouteiSeib && SlipNew.NDate != SlipOrg.NDate || SlipNew.KVol != SlipOrg.KVol || SlipNew.HVol != SlipOrg.HVol)
                                        {
                                            SlipNew.HVol = SlipOrg.HVol;
                                            string cMikeikaku_Tuika = "";
                                            TranSeibLink.MentSeibAllPOrder(SlipOrg, SlipNew, Slip0, ref cMikeikaku_Tuika, false, true, false, false, SystemSettings.MentMaeKouteiSeib, false);
                                        }
                                        else if (TextExtensions.isNotNull(SlipOrg.POrder) && SlipOrg.NDate != SlipNew.NDate && SlipOrg.PSumi != "Q")
                                        {
                                            HikiTable hiki = new HikiTable();
                                            // 取引完了していない引当は納期を再計算
                                            string orderIsSeibOrder = "case when s.SEIBAN=h.SEIBAN then '11' else '22' end";
                                            if (hiki.GetSQL("select h.*,s.PORDER as PO,s.PEDA as PE,s.SEIBAN as SS,s.BEDA as SB from " + AppStartup.HikiTbl + " h left join " + AppStartup.SlipTbl + " s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0 "
                                                + " where " + SqlHelper.MakePOrderEStr(SlipOrg.POrder, SlipOrg.PEda, "h")
                                                + " order by h.CODE, case when " + SqlHelper.IsNull("s.SEIBAN") + " then '55' else " + orderIsSeibOrder + " end,HID")) // 複数受注引当だった場合は製番引当から更新する
                                            {
                                                do
                                                {
                                                    hiki.NDate = SlipNew.NDate;
                                                    // Each allocation's PDATE moves by the day count
                                                    // NissuuSa returns for the slip's old and new PDATE;
                                                    // if that is 3, every allocation's PDATE is moved 3
                                                    // days by CalcYYMMDD.
                                                    hiki.PDate = UiMessages.CalcYYMMDD(hiki.PDate, UiMessages.NissuuSa(SlipOrg.PDate, SlipNew.PDate), MessageTranslator.TransMsg(9682) + " : HID=" + hiki.HID.ToString() + ", " + MessageTranslator.TransMsg(16861) + "=" + hiki.PDate + "\r\n" + MessageTranslator.TransMsg(12398));
                                                    hiki.Update(false);
                                                }
                                                while (hiki.Next());
                                            }
                                        }

                                        // For modified rows the seiban volume is taken from
                                        // Slip0.HVolume after these steps.
                                        SlipNew.HVol = Slip0.HVolume;
                                    }
                                    else if (GotDMd == TDMode.Del)
                                    {
                                        // Deleting a slip that names a parent first removes the
                                        // matching allocations; if none were removed a message is
                                        // shown and the row's transaction is rolled back without
                                        // posting a status.
                                        if (TextExtensions.isNotNull(DstDa.iPOrder)
                                            && SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderECodeStr(DstDa.iPOrder, DstDa.iEda, DstDa.Code) + " and " + SqlHelper.MakeIPOrderEStr(DstDa.POrder, DstDa.ProcessBranch)) == 0)
                                        {
                                            UiMessages.MsgS(MessageTranslator.TransMsg(36777) + "\r\n" + MessageTranslator.TransMsg(39735) + "\r\n" + MessageTranslator.TransMsg(36760) + SqlHelper.MakeCodePOrderEKMsg(DstDa.Code, DstDa.POrder, DstDa.ProcessBranch, DstDa.BatchNumber), null);
                                            SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                            continue; // One Rec Only
                                        }

                                        // The removal is passed on as the original slip with KVol
                                        // 0, so MentSeibAllPOrder sees the whole quantity go away.
                                        SlipNew = SlipOrg;
                                        SlipNew.KVol = 0;

                                        string cMikeikaku_Tuika = "";
                                        TranSeibLink.MentSeibAllPOrder(SlipOrg, SlipNew, null, ref cMikeikaku_Tuika, false, true, false, false, true, false);

                                        if (TextExtensions.In(SlipOrg.DoSeiban, AppGlobals.bs_SeibanSet))
                                        {
                                            TranSeisanClass.CloseShori(SlipOrg, true, true);
                                        }
                                    }
                                }
                                SqlHelper.CopyDt2Dt(DstDa, Slip0, HaraiSourceTbls);
                                SlipTable Slip1 = new SlipTable();
                                if (GotDMd != TDMode.Del)
                                {
                                    // The last MentSlip argument comes out as follows: Modi or Del
                                    // gives true, New with DoSeiban 0 gives true, and New with
                                    // DoSeiban 1 gives false.
                                    isMikeikakuVol = TextExtensions.In(ItemMemory.DoSeiban, 1);
                                    if (TextExtensions.In(ItemMemory.DoSeiban, 1) && GotDMd == TDMode.New)
                                    {
                                        isMikeikakuVol = false;
                                    }
                                    TranSeisanClass.MentSlip(Slip0, Slip0, SlipOrg, ref SlipNew, ref ItemMemory, TMentHost.Yes, GotDMd != TDMode.New || TextExtensions.In(ItemMemory.DoSeiban, 0) || (isMikeikakuVol && TextExtensions.isNull(SlipNew.Seiban)));
                                    // MentChakushuZaik runs when BDATE is given and the row is New
                                    // or the original had no BDATE.
                                    if (TextExtensions.isNotNull(DstDa.BDate))
                                    {
                                        if (GotDMd == TDMode.New || TextExtensions.isNull(SlipOrg.BDate))
                                        {
                                            SqlHelper.MentChakushuZaik(Slip0, SlipOrg);
                                        }
                                    }

                                    #region nyuukaOsoReport
                                    // An open slip (empty PSUMI) with a DDATE is passed to Kousin
                                    // with "P" for its current row index.
                                    if (Slip0.PSumi == "" && TextExtensions.isNotNull(Slip0.DDate))
                                    {
                                        SlipProcessor DoNyuukaOsoReport = new SlipProcessor(SystemSettings);
                                        DoNyuukaOsoReport.Kousin(Slip0, "P", new List<int>() { Slip0.CurrentIndex }, true);
                                    }
                                    #endregion
                                }

                                DstDa.AStatus = cAStatus + 1;

                                #endregion SL
                            }
                            else if (TextExtensions.In(cAKubu, AppGlobals.SeikiKubuSet)
                                && (opKubu_NoParents == "SA" || (SystemSettings.DevelopMode && TextExtensions.isNull(DstDa.OyaCode))))
                            {
                                #region 工事売上
                                // Construction sales: the row is rebuilt as a one-row sales table,
                                // run through the same steps as manual entry, and may leave a
                                // remaining-quantity row or an allocation-pending status.
                                AppStartup.CounterForETranRead.CMsg(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder);
                                string cSQL;
                                DataRow dr;

                                // The check runs only when at least one of the two settings is
                                // off; GKU 1 on the vendor selects the Sagy setting and any other
                                // value selects the Sizai setting, and a PSUMI outside cPSumiSet
                                // posts an error.
                                if (!SystemSettings.CanSagyInptFromTranWithoutPSumi || !SystemSettings.CanSizaiInptFromTranWithoutPSumi)
                                {
                                    DataRowEditor info = new DataRowEditor();
                                    info.GetSQL("select s.PSUMI,c.GKU from " + AppStartup.SlipTbl + " s left join " + AppStartup.SectTbl + " c on s.VENDOR=c.BUMO where " + SqlHelper.MakePOrderEKStr(DstDa.POrder, DstDa.ProcessBranch, DstDa.BatchNumber, "s"));
                                    if (info.RecordCount > 0)
                                    {
                                        if (!SystemSettings.CanSagyInptFromTranWithoutPSumi && info.GakuCode == 1)
                                        {
                                            if (TextExtensions.NotIn(info.PSumi, AppGlobals.cPSumiSet))
                                            {
                                                DstDa.EResult = UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(42197), AppStartup.Pipeline.CanSagyInptFromTranWithoutPSumi);
                                                DstDa.AStatus = cAStatus + 9;
                                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                                DstDa.Post(true, false);

                                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                                AppGlobals.MyUserID = recoverUser;

                                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522)); continue; // One Rec Only
                                            }
                                        }
                                        else if (!SystemSettings.CanSizaiInptFromTranWithoutPSumi && info.GakuCode != 1)
                                        {
                                            if (TextExtensions.NotIn(info.PSumi, AppGlobals.cPSumiSet))
                                            {
                                                DstDa.EResult = UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(42197), AppStartup.Pipeline.CanSizaiInptFromTranWithoutPSumi);
                                                DstDa.AStatus = cAStatus + 9;
                                                DstDa.SetOrgData("ASTATUS", "ERESULT");
                                                DstDa.Post(true, false);

                                                // 事前に戻しておく（処理続行時の混乱を避けるため）
                                                AppGlobals.MyUserID = recoverUser;

                                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522)); continue; // One Rec Only
                                            }
                                        }
                                    }
                                }

                                if (TranUriageJAct == null) TranUriageJAct = new ActivityValidator(SystemSettings, null, null, null, null);
                                if (RAct0 == null) RAct0 = new ActTable2();
                                if (RAct1 == null) RAct1 = new ActTable2();

                                // The extra DKUBU column lets ReadToDataTable_MaeShori fill one
                                // new row from DstDa; that column is removed again before MentSAct
                                // writes the row.
                                cSQL = "select '' as DKUBU," + AppStartup.SActTbl + ".* from " + AppStartup.SActTbl + " where 1=2";
                                RAct1.GetSQL(cSQL);
                                dr = RAct1.Table.NewRow();

                                TranUriageJAct.ReadToDataTable_MaeShori("", cSQL, null, ref dr, DstDa);
                                RAct1.Table.Rows.Add(dr);
                                RAct1.CurrentIndex = 0;
                                SqlHelper.OrgDataToModiData(RAct1, DstDa);   // 新規登録対象項目がないので

                                SqlHelper.CopyDt2Dt(DstDa, RAct1, HaraiSourceTbls);

                                TranUriageJAct.IkkatuBtnClick = true;
                                TranUriageJAct.ReadToDataTable_AtoShori(GotDMd, null, ref RAct1, DstDa);
                                TranUriageJAct.MaeShoriSAct(RAct1, GotDMd, out TranUriageJAct.OrgRc, out TranUriageJAct.NewRc, RAct0, ref errMsg, false, DstDa);  // トランザクション用なので自動で消さない
                                RAct1.Table.Columns.Remove("DKUBU");
                                TranUriageJAct.MentSAct(RAct1, GotDMd);
                                // A remaining actual quantity above Gosa adds a copy of the
                                // history row with base+8 and the remaining quantities, so for
                                // base 0 and a remainder of 2.5 the new row has status 8 and JITU
                                // 2.5.
                                if (TranUriageJAct.ActualRemaining > SystemSettings.Gosa)
                                {
                                    TAActRc newDstDa = DstDa.All;
                                    newDstDa.Jitu = TranUriageJAct.ActualRemaining;
                                    newDstDa.Jitu0 = TranUriageJAct.ActualZeroRemaining;
                                    newDstDa.AStatus = cAStatus + 8;
                                    newDstDa.EResult = MessageTranslator.TransMsg(38402);

                                    DstDa.Insert(newDstDa);
                                }

                                // An unfinished allocation gives base+7 and adds message 36320 to
                                // the result, cut to 2000 characters.
                                if (TranUriageJAct.HikiTochuuAri)
                                {
                                    DstDa.AStatus = cAStatus + 7;
                                    DstDa.EResult = TextExtensions.Substr(UiMessages.BetweenAddStr("\r\n", DstDa.EResult, MessageTranslator.TransMsg(36320)), 0, 2000);
                                }
                                else
                                    DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }
                            else if (TextExtensions.In(cAKubu, AppGlobals.ExceptKubuSet) && opKubu_NoParents == "SA") // 工事以外の売上計上
                            {
                                #region 工事以外の売上計上
                                // Non-construction sales: a one-row sales table is filled from
                                // DstDa, its CODE must exist in HeadTbl, and then the AExpt
                                // processing runs.
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);

                                if (TranUriageJAct == null) TranUriageJAct = new ActivityValidator(SystemSettings, null, null, null, null);
                                if (RAct0 == null) RAct0 = new ActTable2();
                                if (RAct1 == null) RAct1 = new ActTable2();

                                string cSQL = "select '' as DKUBU," + AppStartup.SActTbl + ".* from " + AppStartup.SActTbl + " where 1=2";
                                RAct1.GetSQL(cSQL);
                                RAct1.AddRow();

                                SqlHelper.OrgDataToModiData(RAct1, DstDa);   // 新規登録対象項目がないので

                                // Only DKUBU is passed as the column list here, unlike the
                                // HaraiSourceTbls list used in the other branches.
                                SqlHelper.CopyDt2Dt(DstDa, RAct1, new List<string>() { "DKUBU" });
                                TranUriageJAct.ReadToDataTable_AtoShori_AExpt(GotDMd, null, ref RAct1, DstDa);
                                if (!headCodeChecker.GetSQL("select CODE from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(RAct1.Code)))
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(53387));
                                }

                                TranUriageJAct.MaeShoriSAct(RAct1, GotDMd, out TranUriageJAct.OrgRc, out TranUriageJAct.NewRc, RAct0, ref errMsg, true, DstDa);  // トランザクション用なので自動で消さない

                                TranUriageJAct.IkkatuBtnClick = true;
                                TranUriageJAct.MentSAct_AExpt(RAct1, GotDMd);

                                // A row given without an order number takes the number, branch and
                                // portion that processing assigned.
                                if (TextExtensions.isNull(DstDa.POrder))
                                {
                                    DstDa.POrder = RAct1.POrder;
                                    DstDa.ProcessBranch = RAct1.ProcessBranch;
                                    DstDa.Portion = RAct1.Portion;
                                }
                                if (TranUriageJAct.HikiTochuuAri)
                                {
                                    DstDa.AStatus = cAStatus + 7;
                                    DstDa.EResult = TextExtensions.Substr(UiMessages.BetweenAddStr("\r\n", DstDa.EResult, MessageTranslator.TransMsg(36320)), 0, 2000);
                                }
                                else
                                    DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }
                            else if (opKubu_NoParents == "MV" || (SystemSettings.DevelopMode && DstDa.Kubu == "Z" && DstDa.BatchNumber == 0 && cAKubu == "#")) // 移動
                            {
                                #region 移動
                                // Stock move: RemainingJitu is reset for each row because the
                                // processor is reused; the ASOKO required-field list is read
                                // before MentPAct_ASoko runs.
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                if (TranSeisanPAct == null)
                                {
                                    TranSeisanPAct = new StockTransferProcessor(SystemSettings, null);
                                }
                                TranSeisanPAct.RemainingJitu = 0;

                                string cSQL = "select '' as DKUBU," + AppStartup.PActTbl + ".* from " + AppStartup.PActTbl + " where 1=2";
                                if (PAct0 == null) PAct0 = new PActBusiness();
                                PAct0.GetSQL(cSQL);

                                SqlHelper.CopyDt2Dt(DstDa, PAct0, HaraiSourceTbls);

                                TranSeisanPAct.ReadToDataTable_AtoShori_ASoko(GotDMd, null, ref PAct0, DstDa);
                                List<string> requiredASoko = new List<string>();
                                UiMessages.GetFieldRequiredOfEfld(ref requiredASoko, "ASOKO");
                                TranSeisanPAct.MentPAct_ASoko(PAct0, DstDa, GotDMd, requiredASoko);
                                // A remaining quantity above Gosa adds a copy of the row with
                                // base+8 and that remainder in JITU0.
                                if (TranSeisanPAct.RemainingJitu > SystemSettings.Gosa)
                                {
                                    TAActRc newDstDa = DstDa.All;
                                    newDstDa.Jitu0 = TranSeisanPAct.RemainingJitu;
                                    newDstDa.AStatus = cAStatus + 8;
                                    newDstDa.EResult = MessageTranslator.TransMsg(43744);
                                    DstDa.Insert(newDstDa);
                                }
                                DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }
                            else if (opKubu_NoParents == "PA" || (SystemSettings.DevelopMode && DstDa.Kubu == "H" && DstDa.BatchNumber == 0 && cAKubu == "#")) // 仮払
                            {
                                #region 仮払
                                // PA and PR rows each go through their own entry class, created
                                // once with a one-row buffer; an empty FDATE becomes today before
                                // registration.
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                if (TranUriagePActClass == null)
                                {
                                    TranUriagePActClass = new PickActForm();
                                    TranUriagePActClass.TranPActData = new PActBusiness();
                                    TranUriagePActClass.TranPActData.AddRow();
                                }
                                if (TextExtensions.isNull(DstDa.FDate))
                                {
                                    DstDa.FDate = AppGlobals.Today19S;
                                }
                                TranUriagePActClass.TranTouroku(DstDa, GotDMd, true);
                                SharedState.ErrF.Return(null);
                                DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }
                            else if (opKubu_NoParents == "PR") // 通過
                            {
                                #region 通過
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                if (TranUriagePActRClass == null)
                                {
                                    TranUriagePActRClass = new ActEntryForm();
                                    TranUriagePActRClass.TranPActData = new PActBusiness();
                                    TranUriagePActRClass.TranPActData.AddRow();
                                }
                                if (TextExtensions.isNull(DstDa.FDate))
                                {
                                    DstDa.FDate = AppGlobals.Today19S;
                                }
                                TranUriagePActRClass.TranTouroku(DstDa, GotDMd, true);
                                SharedState.ErrF.Return(null);
                                DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }

                            else if (opKubu_NoParents == "HA"
                                || (SystemSettings.DevelopMode && DstDa.BatchNumber == 0 && TextExtensions.In(cAKubu, AppGlobals.HikiKubuSet))
                                )
                            {
                                #region HA
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                // The withdrawal processor is created once per pass, so the H and
                                // C kinds allowed at the first HA row apply to all later HA rows;
                                // with neither right the kinds array stays null.
                                if (TranSeisanHAct == null)
                                {
                                    string[] hActKubu = null; //権限で許可されている区分
                                    TKengen HKubu = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_H);
                                    TKengen CKubu = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_C);
                                    if (HKubu == TKengen.ReadWrite2 && CKubu == TKengen.ReadWrite2)
                                    {
                                        hActKubu = new string[] { "H", "C" };
                                    }
                                    else if (HKubu == TKengen.ReadWrite2)
                                    {
                                        hActKubu = new string[] { "H" };
                                    }
                                    else if (CKubu == TKengen.ReadWrite2)
                                    {
                                        hActKubu = new string[] { "C" };
                                    }
                                    TranSeisanHAct = new WithdrawalForm(SystemSettings, UserAccess, null, hActKubu);
                                }
                                if (HAct0 == null) HAct0 = new ActTable();
                                if (HAct1 == null) HAct1 = new ActTable();

                                string cSQL = "select '' as DKUBU," + AppStartup.HActTbl + ".* from " + AppStartup.HActTbl + " where 1=2";
                                HAct1.GetSQL(cSQL);
                                DataRow drH = HAct1.Table.NewRow();
                                HAct1.Table.Rows.Add(drH);

                                SqlHelper.CopyDt2Dt(DstDa, HAct1, HaraiSourceTbls);

                                TranSeisanHAct.ReadToDataTable_AtoShori_HAct(GotDMd, null, ref HAct1, DstDa);
                                TranSeisanHAct.MaeShoriHAct(HAct1, GotDMd, out TranSeisanHAct.OrgHActrc, out TranSeisanHAct.HNewRc, HAct0, ref errMsg);
                                TranSeisanHAct.MentHAct_AInptH(HAct1, GotDMd, false, false);
                                // A row given without an order number takes the number, branch and
                                // portion from the withdrawal table.
                                if (TextExtensions.isNull(DstDa.POrder))
                                {
                                    DstDa.POrder = HAct1.POrder;
                                    DstDa.ProcessBranch = HAct1.ProcessBranch;
                                    DstDa.Portion = HAct1.Portion;
                                }
                                DstDa.AStatus = cAStatus + 1;
                                #endregion
                            }
                            else if (AppStartup.Opt.Jyuchuu && (opKubu_NoParents == "RE" // 受注の見積
                                || (SystemSettings.DevelopMode && (TextExtensions.isNotNull(DstDa.Cust) || TextExtensions.isNotNull(DstDa.Nouba)) && (DstDa.BatchNumber == 0 && cAKubu == "#") && (DstDa.KeyVolume > 0 || DstDa.CaseVolume > 0)))
                                )
                            {
                                #region "受注"の見積
                                // ReadingRece is set while an order row is being handled; the
                                // branch end and the outer finally both clear it.
                                AppGlobals.ReadingRece = true;

                                bool PseibMadeFlag = false;

                                // With MakeSOrderAut on, a missing order number is taken from
                                // GetSetLastOrder(10, MultiSetSOrder) before processing.
                                if (TextExtensions.isNull(DstDa.POrder) && SystemSettings.MakeSOrderAut)
                                {
                                    DstDa.POrder = UiMessages.GetSetLastOrder(10, SystemSettings.MultiSetSOrder);
                                }
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17886) + DstDa.POrder, false);
                                if (TranUriageClass == null) TranUriageClass = new ReceManager(SystemSettings);
                                if (Rece0 == null) Rece0 = new ReceiptTableAccess();

                                TReceRc ReceOrg2, ReceNew;
                                TranUriageClass.TranMaeShoriRece(DstDa, GotDMd, out ReceOrg2, out ReceNew, ref Rece0, ref ItemMemory, ref Sect, ref Cust, ref KalendeCust, ref Curre, ref errMsg);

                                if (GotDMd != TDMode.Del)
                                {
                                    // 明細処理
                                    if (TranSeibLink == null) TranSeibLink = new AllocationManager(SystemSettings);

                                    // The new record's HVOL is read from the stored order, not
                                    // from the history row.
                                    ReceNew.HVol = SqlHelper.GetDcm(" select HVOL from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(DstDa.POrder, DstDa.ProcessBranch));
                                    // When a parent order is named and the status equals
                                    // NaijiKesikomi, the status is reset to 0 before MentRece.
                                    if (DstDa.FieldExist("IPORDER") && TextExtensions.isNotNull(DstDa.iPOrder) &&
                                            ReceNew.RStatus == SystemSettings.NaijiKesikomi
                                    )
                                    {
                                        ReceNew.RStatus = 0;
                                    }
                                    string mentMsg;
                                    TranUriageClass.MentRece(GotDMd, ReceOrg2, ref ReceNew, ItemMemory, ref Sect,
                                        TranSeibLink.GetMakeSeibanMode(),
                                        false, out PseibMadeFlag, out mentMsg, null, false);

                                    Rece0.RStatus = ReceNew.RStatus;
                                    Rece0.MakeUserFldList(Rece0);
                                    if (GotDMd == TDMode.New)
                                    {
                                        Rece0.Insert(ReceNew, TDMode.New, true, true, false);

                                        // With LinkSlip 1, each XSLIP user field whose USERSQL
                                        // mentions XRECE is copied to every slip row of the new
                                        // order, in KBAN order; all rows are posted once after
                                        // every field is set.
                                        if (ReceNew.LinkSlip == 1)
                                        {
                                            UserFieldDataAccess LinkInfoRece = new UserFieldDataAccess();
                                            if (LinkInfoRece.GetSQL("select * from " + AppStartup.UfldTbl + " where TNAME=" + SqlHelper.QuoteValue("XSLIP") + " and USERSQL like " + SqlHelper.QuoteValue("%XRECE%")))
                                            { // 受注のユーザー項目を発注のユーザー項目に連鎖
                                                SlipTable linkDt = new SlipTable();
                                                if (linkDt.GetSQL("select * from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.QuoteValue(ReceNew.SOrder) + " and PEDA=" + ReceNew.SEda + " order by KBAN"))
                                                {
                                                    do
                                                    {
                                                        linkDt.CurrentIndex = 0;
                                                        do
                                                        {
                                                            Object userValue = Rece0.GetUserSQLValue(LinkInfoRece.UserSql, linkDt);
                                                            linkDt.SetVal(LinkInfoRece.Field, userValue);
                                                        }
                                                        while (linkDt.Next());
                                                    }
                                                    while (LinkInfoRece.Next());
                                                    linkDt.Post(true, false);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Rece0.All = ReceNew;

                                        // With DoLogWriteRece 1 a modified order is also written
                                        // through Insert with TDMode.Modi.
                                        if (SystemSettings.DoLogWriteRece == 1)
                                        {
                                            Rece0.Insert(ReceNew, TDMode.Modi, false, false, true);
                                        }
                                    }
                                }
                                SalesLinkLedger seibOrgGrp = new SalesLinkLedger();
                                SeibanTable seibTbl = new SeibanTable();

                                // A code change on an order that had a seiban is refused once any
                                // actual exists; otherwise the seiban link is released.
                                if (ReceNew.Code != ReceOrg2.Code && ReceOrg2.DoSeiban != 0)
                                {
                                    if (TextExtensions.isNull(TranSeibLink)) TranSeibLink = new AllocationManager(SystemSettings);
                                    if (ReceNew.TJitu > 0 || ReceNew.TJituM > 0) AppStartup.Err.Exit(MessageTranslator.TransMsg(38887));
                                    new ReceiptTableAccess();
                                    TranSeibLink._KaijyoFromRece(seibOrgGrp, seibTbl, Rece0.HVolume, 0, Rece0.SOrder, Rece0.SlipNumber, Rece0, true, TDMode.Modi);
                                }
                                // Seiban work is done here only when MentRece did not already make
                                // one.
                                if (TextExtensions.In(ItemMemory.DoSeiban, AppGlobals.fbs_SeibanSet) && !PseibMadeFlag)
                                {
                                    if (TextExtensions.isNull(TranSeibLink)) TranSeibLink = new AllocationManager(SystemSettings);
                                    TMakeSeibanMode seibMd = TranSeibLink.GetMakeSeibanMode();
                                    if (GotDMd == TDMode.New)
                                    {
                                        TranSeibLink.MakeSeibanFromRece(TranUriageClass, seibOrgGrp, seibTbl, Rece0, ref ItemMemory, seibMd, true);
                                    }
                                    else if (GotDMd == TDMode.Modi)
                                    {
                                        TranSeibLink.MentSeibanFromRece(ReceOrg2, Rece0, ref ItemMemory, false, seibMd, true, TDMode.Modi);
                                        TranSeibLink.MentSeibanNDateFromRece(ReceOrg2, Rece0);
                                    }
                                    else
                                    {
                                        TranSeibLink.DeleteFromRece(seibOrgGrp, seibTbl, Rece0.HVolume, 0, Rece0, true, TDMode.Del);
                                    }
                                }
                                // Consuming a parent order: the parent must exist; a different
                                // code needs CanHikiateOtherCode and the user's confirmation; and
                                // the remainder must not be 0.
                                if (TextExtensions.In(GotDMd, TDMode.New, TDMode.Modi) && DstDa.FieldExist("IPORDER") && TextExtensions.isNotNull(DstDa.iPOrder))
                                {
                                    TMakeSeibanMode seibMd = TranSeibLink.GetMakeSeibanMode();

                                    string cWkMsg1;
                                    ReceiptTableAccess csACtHujiOyaRc = new ReceiptTableAccess();
                                    if (!csACtHujiOyaRc.GetSQL("select * from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(DstDa.iPOrder, DstDa.iEda)))
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(46951));
                                    else
                                    {
                                        TItemMemoryRc seibMo2 = new TItemMemoryRc();
                                        if (Rece0.Code != csACtHujiOyaRc.Code)
                                        {
                                            if (!SystemSettings.CanHikiateOtherCode) AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34889) + "\r\n" + MessageTranslator.TransMsg(34890) + "\r\n\r\n" + MessageTranslator.TransMsg(34891), AppStartup.Pipeline.CanHikiateOtherCode));
                                            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34442) + "\r\n" + MessageTranslator.TransMsg(34443) + "\r\n" + MessageTranslator.TransMsg(34444)))
                                            {
                                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34445));
                                            }
                                            TranUriageClass.SetItem(csACtHujiOyaRc.Code, csACtHujiOyaRc.Hokan, ref seibMo2);
                                        }
                                        else seibMo2 = ItemMemory;
                                        // For example a parent with KVol 10 and actual 4 has 6
                                        // left; a new order of 8 stops with an error unless
                                        // CanHikiateLargeVol is on.
                                        decimal CleanJituZan = csACtHujiOyaRc.KeyVolume - csACtHujiOyaRc.ActualQuantity;
                                        if (CleanJituZan == 0)
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34448));
                                        if ((Rece0.KeyVolume > CleanJituZan) && !SystemSettings.CanHikiateLargeVol)
                                        {
                                            AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34892) + "\r\n" + MessageTranslator.TransMsg(34893) + "\r\n\r\n" + MessageTranslator.TransMsg(34891), AppStartup.Pipeline.CanHikiateLargeVol));
                                        }
                                        TReceRc OrgRece = csACtHujiOyaRc.All;
                                        TReceRc NewRece = OrgRece;
                                        if (TextExtensions.NotIn(OrgRece.LinkSlip, 0))
                                        {
                                            if (!SystemSettings.CanHikiateLinkSlip)
                                            {
                                                AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34894) + "\r\n" + MessageTranslator.TransMsg(34895) + "\r\n" + MessageTranslator.TransMsg(1872) + "\r\n" + MessageTranslator.TransMsg(34896), AppStartup.Pipeline.CanHikiateLinkSlip));
                                            }
                                            if (TextExtensions.In(Rece0.LinkSlip, 0))
                                            {
                                                AppStartup.Err.Exit(MessageTranslator.TransMsg(34897) + "\r\n" + MessageTranslator.TransMsg(34898));
                                            }
                                        }

                                        // The parent's quantities are reduced and floored at 0:
                                        // CVol 10 minus 8 gives 2, and 5 minus 8 gives 0.
                                        NewRece.CVol = UiMessages.Large(NewRece.CVol - Rece0.KeyVolume, 0);
                                        csACtHujiOyaRc.CaseVolume = NewRece.CVol;
                                        NewRece.KVol = UiMessages.Large(NewRece.KVol - Rece0.KeyVolume, 0);
                                        csACtHujiOyaRc.KeyVolume = NewRece.KVol;

                                        if (SystemSettings.MemoMotoOrder)
                                        {
                                            Rece0.SysNote += MessageTranslator.TransMsg(34899) + OrgRece.SOrder + MessageTranslator.TransMsg(2) + OrgRece.SEda;
                                            Rece0.Update(false);
                                            csACtHujiOyaRc.SysNote += MessageTranslator.TransMsg(34899) + Rece0.SOrder + MessageTranslator.TransMsg(2) + Rece0.SlipNumber;
                                        }

                                        TranUriageClass.MentRece(TDMode.Kesikomi, OrgRece, ref NewRece, seibMo2, ref Sect,
                                            seibMd,
                                            false, out PseibMadeFlag, out cWkMsg1, null, true);

                                        if (csACtHujiOyaRc.HVolume > 0)
                                            TranSeibLink.MentSeibanFromRece(OrgRece, csACtHujiOyaRc, ref seibMo2, false, seibMd, false, TDMode.Kesikomi);

                                        // A parent left with KeyVolume 0 is deleted; otherwise it
                                        // is posted.
                                        if (csACtHujiOyaRc.KeyVolume == 0) csACtHujiOyaRc.Delete(true, true);
                                        else csACtHujiOyaRc.Post(true, true);
                                    }
                                }
                                DstDa.AStatus = cAStatus + 1;

                                AppGlobals.ReadingRece = false;
                                #endregion "受注"の見積
                            }
                            else if (AppStartup.Opt.Jyuchuu && (opKubu_NoParents == "RA" //受注の売上計上
                                || (SystemSettings.DevelopMode && (DstDa.BatchNumber == 0 && TextExtensions.In(cAKubu, AppGlobals.jSeikiKubuSet)
                                || TextExtensions.In(cAKubu, AppGlobals.jExceptKubuSet))))
                                )
                            {
                                #region "受注"の売上計上
                                // Order sales: the customer given in the row is kept in SaveCust
                                // because TranMaeShoriRAct may replace it, and it is put back when
                                // SearchByNouba is on.
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(17885) + DstDa.POrder, false);
                                if (TranUriageRAct == null) TranUriageRAct = new ReceiptEntryForm();
                                if (TranUriageClass == null) TranUriageClass = new ReceManager(SystemSettings);

                                TranUriageClass.ReadToDataTable_AtoShoriRAct(GotDMd, null, DstDa);

                                string SaveCust = DstDa.Cust;
                                TranUriageClass.TranMaeShoriRAct(DstDa, GotDMd, ref ItemMemory, ref Sect, ref Cust, ref KalendeCust, ref Curre, ref errMsg);
                                if (TextExtensions.In(GotDMd, TDMode.New, TDMode.Modi)
                                   && TextExtensions.isNotNull(SaveCust) && SystemSettings.SearchByNouba)
                                {
                                    // 入力された得意先を優先する
                                    DstDa.Cust = SaveCust;
                                }

                                // Unless CanInputCustRAct is on, a regular sale whose customer
                                // differs from the order's CUST stops with an error.
                                if (TextExtensions.In(GotDMd, TDMode.New, TDMode.Modi) && TextExtensions.In(DstDa.AccountClass, AppGlobals.jSeikiKubuSet)
                                    && !SystemSettings.CanInputCustRAct && TextExtensions.isNotNull(DstDa.Cust) && DstDa.Cust != SystemSettings.AActNullVal &&
                                    DstDa.Cust != SqlHelper.GetStr("select CUST from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(DstDa.SOrder, DstDa.SlipNumber)))
                                {
                                    AppStartup.Err.Exit("[" + AppStartup.Pipeline.CanInputCustRAct.Title + MessageTranslator.TransMsg(45506), errMsg);
                                }
                                TranUriageRAct.MentJAct(DstDa, GotDMd);
                                DstDa.AStatus = cAStatus + 1;
                                #endregion "受注"の売上計上
                            }
                            else if (AppStartup.Opt.Seiban && opKubu_NoParents == "SE")
                            {
                                #region tblSeib
                                // Seiban rows need the Seiban option; the seiban is locked before
                                // CheckNewSeib and before any change is written.
                                AppStartup.CounterForETranRead.CMsg1(MessageTranslator.TransMsg(1612) + DstDa.Code + MessageTranslator.TransMsg(39100) + DstDa.Seiban, false);
                                if (TextExtensions.isNull(TranSeibLink)) TranSeibLink = new AllocationManager(SystemSettings);
                                if (TranUriageClass == null) TranUriageClass = new ReceManager(SystemSettings);
                                if (Seib0 == null) Seib0 = new SeibanTable();

                                TSeibRc seibOrg, seibNew;

                                TranSeibLink.TranMaeShoriSeib(DstDa, Seib0, GotDMd, out seibOrg, out seibNew, ref errMsg, null);
                                SqlHelper.LockWithSeibAll(seibNew.Seiban, seibNew.BEda, false);
                                TranSeibLink.CheckNewSeib(Seib0, false);

                                // A Naiji change on HLevel 1 or 3 is an error unless
                                // ChngSeibNaijiTrn is on. When it is on and DoSeiban is in
                                // bs_SeibanSet, "N" goes into the third argument of
                                // ResetPsumiToSlipHiki for a new Naiji of 0 and into the fourth
                                // otherwise.
                                if (seibOrg.Naiji != seibNew.Naiji && TextExtensions.In(seibNew.HLevel, 1, 3))
                                {
                                    if (!SystemSettings.ChngSeibNaijiTrn)
                                    {
                                        DstDa.EResult = DstDa.EResult + MessageTranslator.TransMsg(39158);
                                        DstDa.AStatus = cAStatus + 9;
                                        DstDa.SetOrgData("ASTATUS", "ERESULT");
                                        DstDa.Post(true, false);

                                        SqlHelper.RBTrans(MessageTranslator.TransMsg(30522));
                                        continue;
                                    }
                                    else if (TextExtensions.In(seibNew.DoSeiban, AppGlobals.bs_SeibanSet))
                                    {
                                        if (TextExtensions.In(seibNew.Naiji, 0))
                                            TranSeibLink.ResetPsumiToSlipHiki(seibNew.Seiban, seibNew.BEda.ToString(), "N", "");
                                        else
                                            TranSeibLink.ResetPsumiToSlipHiki(seibNew.Seiban, seibNew.BEda.ToString(), "", "N");
                                    }
                                }
                                if (GotDMd == TDMode.New)
                                {
                                    Seib0.Insert(seibNew, TDMode.New, true);
                                    TranSeibLink.MentSeibSeikNewRecord(seibNew);
                                }
                                else if (GotDMd == TDMode.Modi)
                                {
                                    // Only a top-level seiban (HLevel 1) updates all related
                                    // seibans before its own update and post.
                                    if (Seib0.HLevel == 1)
                                    {
                                        string MikeikakuTuika = "";
                                        TranSeibLink.MentSeibAllSeib(Seib0, seibOrg, seibNew, ref MikeikakuTuika);
                                    }
                                    TranSeibLink.MentSeibSeik(seibOrg, seibNew);
                                    Seib0.Post(true, false);
                                }
                                else if (GotDMd == TDMode.Del)
                                {
                                    // DelSeibTrn chooses NokosuJitu for the delete; otherwise
                                    // CancelJitu is used.
                                    AllocationManager.TSeibShoriMode NokosuFlag = AllocationManager.TSeibShoriMode.CancelJitu;
                                    if (SystemSettings.DelSeibTrn) NokosuFlag = AllocationManager.TSeibShoriMode.NokosuJitu;
                                    TranSeibLink.DeleteSeib(Seib0, NokosuFlag, false);
                                    Seib0.Delete(true, false);
                                }
                                DstDa.AStatus = cAStatus + 1;
                                #endregion tblSeib
                            }
                            else
                            {
                                // Reached only when no branch matched, for example an RE or RA row
                                // without the Jyuchuu option that got past the checks above.
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35130));
                            }

                            // 正常終了：結果を書き込んで確定
                            SharedState.ErrF.Return(null);
                            // Messages from the processors and from Err are joined; an empty
                            // result clears ERESULT, so a row that succeeds after an earlier error
                            // loses the old text.
                            errMsg += AppStartup.Err.GetErrMsg("");
                            if (TextExtensions.isNotNull(errMsg)) DstDa.EResult = errMsg;
                            else DstDa.EResult = "";
                            DstDa.SetOrgData("ASTATUS", "ERESULT");
                            DstDa.Post(true, false);
                            System.Threading.Thread.Sleep(AppGlobals.SleepCount);

                            AppGlobals.MyUserID = recoverUser;
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(30522));
                        }
                        catch (Exception e)
                        {
                            // A stop from the counter's button rolls back the row, redisplays and
                            // leaves ReadAll; the outer finally still restores the flags.
                            if (AppStartup.CounterForETranRead.BtnStoped)
                            {
                                SqlHelper.RBTrans(MessageTranslator.TransMsg(30522), e);
                                Redisplay(1);
                                return;
                            }

                            // Errors from running at the same time or from conflicting updates
                            // keep the row at its base status so the next pass retries it; the
                            // same happens when SuccessLock is false, which is set back to true
                            // here. Other errors give base+9.
                            bool isNotChkAbleErr = (e is DbOperationException && (((DbOperationException)e).isDoujiJikkouErr || ((DbOperationException)e).isKoushinKyougouErr));
                            // エラー終わり
                            if (AppGlobals.SuccessLock && !isNotChkAbleErr) DstDa.AStatus = cAStatus + 9;
                            else
                            {
                                AppGlobals.SuccessLock = true;
                                DstDa.AStatus = cAStatus;
                            }
                            // The error text is appended to the existing result and cut to 2000
                            // characters.
                            DstDa.EResult = TextExtensions.Substr(UiMessages.BetweenAddStr("\r\n", DstDa.EResult, Err.GetErrMsgS(e, !isNotChkAbleErr)), 0, 2000);
                            DstDa.SetOrgData("ASTATUS", "ERESULT");
                            if (AppStartup.Counter.Visible) AppStartup.Counter.Stop();

                            // If even the error post fails, the row's changes are rejected so the
                            // cursor stays usable for the next row.
                            try { DstDa.Post(true, false); }
                            catch (Exception) { DstDa.RejectChanges(); }

                            // 事前に戻しておく（処理続行時の混乱を避けるため）
                            AppGlobals.MyUserID = recoverUser;

                            // Retryable errors are rolled back with a log entry naming the row's
                            // ZID.
                            if (isNotChkAbleErr)
                                SqlHelper.RBTransWriteLog(MessageTranslator.TransMsg(30522), e, "ZID=" + DstDa.ZoneId);
                            else SqlHelper.RBTrans(MessageTranslator.TransMsg(30522), e);
                        }
                        finally
                        {
                            // Runs after every row, including skipped ones, so no message or skip
                            // flag carries over to the next row.
                            errMsg = "";

                            AppGlobals.SkipWriteATrn = false;
                        }
                    }
                    while (DstDa.Next()); // レコード開始へ
                    // Redisplays once after the loop, not per row, and not at all in
                    // TeikeiReadMode.
                    if (!AppGlobals.TeikeiReadMode)   // 定時取込中は再表示しない
                        Redisplay(1);
                }
                return;
            }
            catch (Exception e)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30520), e, 0);
            }
            finally
            {
                // Outer cleanup after any exit: the loop flags, counter, Doing entry, PushBtnStart
                // and the user are reset; TextReadWrite stays on while a write pass runs.
                AppGlobals.IsTranRead = false;
                Err.EndLoop("");

                AppStartup.CounterForETranRead.Stop();
                if (!AppGlobals.ShuuchuuWriting)
                {
                    AppGlobals.TextReadWrite = false;
                }
                AppGlobals.ReadingRece = false;
                AppGlobals.ShuuchuuReading = false;

                UiMessages.DoingReset(AppGlobals.DoingType.dtTrans);
                PushBtnStart = false;
                AppGlobals.MyUserID = recoverUser;   // InputUserを元に戻す
                if (SystemSettings.WriteTranReadLog)
                {
                    AppStartup.Log.End(MessageTranslator.TransMsg(20672));
                }
            }
        }
        #endregion

        #region fromTbl
        /// <summary>
        /// LoadFromTbl
        /// </summary>
        /// <param name="dAActData">履歴データ</param>
        /// <param name="OrgStatus">元の状態</param>
        /// <param name="tbl">対象テーブル</param>
        /// <param name="dAllData">対象データ</param>
        public void LoadFromTbl(ref ActivityTable dAActData, int OrgStatus, String tbl, ref DataRowEditor dAllData)
        {
            // Sets the status only in memory: an IDATE gives base+9, a missing Code, Bumo or
            // POrder gives base+9, and success gives base+1 (10 becomes 11). Posting the history
            // row is left to the caller.
            string Joken = "";
            try
            {
                if (TextExtensions.isNotNull(dAActData.IDate))
                {
                    dAActData.AStatus = OrgStatus + 9;
                    dAActData.EResult = MessageTranslator.TransMsg(23453);
                    return;
                }
                if (TextExtensions.isNull(dAActData.Code) || TextExtensions.isNullBumo(dAActData.Bumo) || TextExtensions.isNull(dAActData.POrder))
                {
                    dAActData.AStatus = OrgStatus + 9;
                    dAActData.EResult = MessageTranslator.TransMsg(23454);
                    return;
                }
                dAActData.AStatus = OrgStatus + 2; // 処理（読込）中
                switch (tbl)
                {
                    // XHIKI rows match on order, branch, code and Bumo; XSLIP rows match on order,
                    // branch and KBAN. The table name is then replaced by the configured table.
                    case "XHIKI":
                        Joken = "PORDER=" + SqlHelper.QuoteValue(dAActData.POrder) + " and PEDA=" + dAActData.ProcessBranch + " and CODE=" + SqlHelper.QuoteValue(dAActData.Code);
                        if (TextExtensions.isNotNullBumo(dAActData.Bumo)) Joken = Joken + " and BUMO=" + SqlHelper.QuoteValue(dAActData.Bumo);
                        tbl = AppStartup.HikiTbl;
                        break;
                    case "XSLIP":
                        Joken = "PORDER=" + SqlHelper.QuoteValue(dAActData.POrder) + " and PEDA=" + dAActData.ProcessBranch + " and KBAN=" + dAActData.BatchNumber;
                        tbl = AppStartup.SlipTbl;
                        break;
                }

                // An existing row is overwritten and posted only when CopyDt2Dt returns true;
                // otherwise a new row is built from the columns both tables share.
                if (dAllData.GetSQLw("select * from " + tbl + " where " + Joken))
                { //変更
                    if (SqlHelper.CopyDt2Dt(dAActData, dAllData)) dAllData.Post(true, false);
                }
                else
                { //新規
                    DataRow dr;
                    dr = dAllData.Table.NewRow();
                    for (int i = 0; i < dAActData.Table.Columns.Count; i++)
                    {
                        String cDataField = dAActData.Table.Columns[i].ColumnName;
                        if (dAllData.FieldExist(cDataField))
                        {
                            // Null IEDA, IBUN and PICKVOL become 0, and a null HID becomes the
                            // table's current maximum plus 1.
                            if (TextExtensions.In(cDataField, "IEDA", "IBUN", "PICKVOL") && dAActData.GetVal(i) == null)
                            {
                                dr[cDataField] = 0;
                            }
                            else if (TextExtensions.In(cDataField, "HID") && dAActData.GetVal(i) == null)
                            {
                                dr[cDataField] = SqlHelper.RestMaxID_fromTbl(tbl) + 1;
                            }
                            else
                            {
                                dr[cDataField] = dAActData.GetVal(i);
                            }
                        }
                    }
                    dAllData.Table.Rows.Add(dr);
                    dAllData.Post(true, false);
                }
                dAActData.AStatus = OrgStatus + 1; // 処理後
            }
            catch (Exception e)
            {
                // Any exception marks the row base+9 and shows the error instead of passing it to
                // the caller.
                dAActData.AStatus = OrgStatus + 9;
                AppStartup.Err.Show(MessageTranslator.TransMsg(30523), e, 0);
            }
        }
        #endregion

        private void TranReadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled when CheckShuuchuuReading returns true; otherwise this form's
            // direction flag is cleared and the Stop steps run with null arguments.
            if (SharedState.Vocabulary.CheckShuuchuuReading(this.BtnTitle00.Text + MessageTranslator.TransMsg(39215))) { e.Cancel = true; return; }

            if (isWrite)
                AppGlobals.ShuuchuuWriting = false;
            else
                AppGlobals.ShuuchuuReading = false;
            this.BtnStop_Click(null, null);
            AppStartup.CounterForETranRead.Stop();
        }

        /// <summary>
        /// Status 7 becomes 1 and 17 becomes 11 (minus 6) only for rows whose order and branch have
        /// no HAct row with a null IDATE; rows that still have one stay at 7 or 17.
        /// </summary>
        private void BtnHikiSumiStatusChng_Click(object sender, EventArgs e)
        {   // 引当中の履歴のうち、未確定の払出がないものを処理済みに戻す
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(36370)))
            {
                SqlHelper.ExeSQLNoInputDate("update " + AppStartup.AActTbl + " set ASTATUS=ASTATUS-6,ERESULT='' where ASTATUS in(7,17) and not exists(Select * from " 
                    + AppStartup.HActTbl + " where PORDER=" + AppStartup.AActTbl + ".PORDER and PEDA=" + AppStartup.AActTbl + ".PEDA and " + SqlHelper.IsNull("IDATE") + ")");
                Redisplay(0);
            }
        }

        /// <summary>
        /// Releases the components container, which owns the timer and the buttons, before the base
        /// form's own disposal.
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
        /// Builds the tabs, bars and buttons and wires their Click, Tick and FormClosing handlers.
        /// Each SetChildIndex(x, 0) moves x to the front, so the tabs end up ordered Main, Sub,
        /// SAct, HAct, PAct, RAct, Slip, Hiki, Rece, Seib, RPac.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranReadForm));
            this.TabSAct = new System.Windows.Forms.TabPage();
            this.PnlBaseSAct = new SplitPanelControl();
            this.TabHAct = new System.Windows.Forms.TabPage();
            this.PnlBaseHAct = new SplitPanelControl();
            this.TabPAct = new System.Windows.Forms.TabPage();
            this.PnlBasePAct = new SplitPanelControl();
            this.TabSlip = new System.Windows.Forms.TabPage();
            this.PnlBaseSlip = new SplitPanelControl();
            this.TabHiki = new System.Windows.Forms.TabPage();
            this.PnlBaseHiki = new SplitPanelControl();
            this.TabRAct = new System.Windows.Forms.TabPage();
            this.PnlBaseRAct = new SplitPanelControl();
            this.TabRece = new System.Windows.Forms.TabPage();
            this.PnlBaseRece = new SplitPanelControl();
            this.BarStartStop = new StatefulToolStrip();
            this.BtnStart = new MacroButton(this.components);
            this.BtnStop = new MacroButton(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblInterval = new System.Windows.Forms.ToolStripLabel();
            this.TimerTeik = new System.Windows.Forms.Timer(this.components);
            this.BarAStatus = new StatefulToolStrip();
            this.BtnSyorimae = new MacroButton(this.components);
            this.BtnZumi = new MacroButton(this.components);
            this.BtnSyorityuu = new MacroButton(this.components);
            this.BtnHikityuu = new MacroButton(this.components);
            this.BtnJituzan = new MacroButton(this.components);
            this.BtnError = new MacroButton(this.components);
            this.BarHikiSumiChng = new StatefulToolStrip();
            this.BtnHikiSumiStatusChng = new MacroButton(this.components);
            this.TabSeib = new System.Windows.Forms.TabPage();
            this.PnlBaseSeib = new SplitPanelControl();
            this.TabRPac = new System.Windows.Forms.TabPage();
            this.PnlBaseRPac = new SplitPanelControl();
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
            this.TabSAct.SuspendLayout();
            this.TabHAct.SuspendLayout();
            this.TabPAct.SuspendLayout();
            this.TabSlip.SuspendLayout();
            this.TabHiki.SuspendLayout();
            this.TabRAct.SuspendLayout();
            this.TabRece.SuspendLayout();
            this.BarStartStop.SuspendLayout();
            this.BarAStatus.SuspendLayout();
            this.BarHikiSumiChng.SuspendLayout();
            this.TabSeib.SuspendLayout();
            this.TabRPac.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Location = new System.Drawing.Point(360, 183);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlJyoku
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(889, 69);
            this.DockPanelCondition.Size = new System.Drawing.Size(371, 165);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarHikiSumiChng);
            this.PnlHeader.Controls.Add(this.BarStartStop);
            this.PnlHeader.Controls.Add(this.BarAStatus);
            this.PnlHeader.Controls.SetChildIndex(this.BarAStatus, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarStartStop, 0);
            this.PnlHeader.Controls.SetChildIndex(this.BarHikiSumiChng, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabSAct);
            this.TabCntMain.Controls.Add(this.TabHAct);
            this.TabCntMain.Controls.Add(this.TabPAct);
            this.TabCntMain.Controls.Add(this.TabRAct);
            this.TabCntMain.Controls.Add(this.TabSlip);
            this.TabCntMain.Controls.Add(this.TabHiki);
            this.TabCntMain.Controls.Add(this.TabRece);
            this.TabCntMain.Controls.Add(this.TabSeib);
            this.TabCntMain.Controls.Add(this.TabRPac);
            this.TabCntMain.Location = new System.Drawing.Point(6, 7);
            this.TabCntMain.Controls.SetChildIndex(this.TabRPac, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSeib, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabRece, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabHiki, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSlip, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabRAct, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabPAct, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabHAct, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSAct, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // DPnlIkkatu
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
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
            // TabSAct
            // 
            this.TabSAct.Controls.Add(this.PnlBaseSAct);
            this.TabSAct.Location = new System.Drawing.Point(4, 22);
            this.TabSAct.Name = "TabSAct";
            this.TabSAct.Padding = new System.Windows.Forms.Padding(3);
            this.TabSAct.Size = new System.Drawing.Size(156, 104);
            this.TabSAct.TabIndex = 2;
            this.TabSAct.Text = MessageTranslator.TransMsg(30255);
            this.TabSAct.UseVisualStyleBackColor = true;
            // 
            // PnlBaseSAct
            // 
            this.PnlBaseSAct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseSAct.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseSAct.Name = "PnlBaseSAct";
            this.PnlBaseSAct.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseSAct.SplitterDistance = 70;
            this.PnlBaseSAct.TabIndex = 0;
            // 
            // TabHAct
            // 
            this.TabHAct.Controls.Add(this.PnlBaseHAct);
            this.TabHAct.Location = new System.Drawing.Point(4, 22);
            this.TabHAct.Name = "TabHAct";
            this.TabHAct.Padding = new System.Windows.Forms.Padding(3);
            this.TabHAct.Size = new System.Drawing.Size(156, 104);
            this.TabHAct.TabIndex = 4;
            this.TabHAct.Text = MessageTranslator.TransMsg(4995);
            this.TabHAct.UseVisualStyleBackColor = true;
            // 
            // PnlBaseHAct
            // 
            this.PnlBaseHAct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseHAct.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseHAct.Name = "PnlBaseHAct";
            this.PnlBaseHAct.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseHAct.SplitterDistance = 70;
            this.PnlBaseHAct.TabIndex = 0;
            // 
            // TabPAct
            // 
            this.TabPAct.Controls.Add(this.PnlBasePAct);
            this.TabPAct.Location = new System.Drawing.Point(4, 22);
            this.TabPAct.Name = "TabPAct";
            this.TabPAct.Padding = new System.Windows.Forms.Padding(3);
            this.TabPAct.Size = new System.Drawing.Size(156, 104);
            this.TabPAct.TabIndex = 5;
            this.TabPAct.Text = MessageTranslator.TransMsg(30260);
            this.TabPAct.UseVisualStyleBackColor = true;
            // 
            // PnlBasePAct
            // 
            this.PnlBasePAct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBasePAct.Location = new System.Drawing.Point(3, 3);
            this.PnlBasePAct.Name = "PnlBasePAct";
            this.PnlBasePAct.Size = new System.Drawing.Size(150, 98);
            this.PnlBasePAct.SplitterDistance = 70;
            this.PnlBasePAct.TabIndex = 0;
            // 
            // TabSlip
            // 
            this.TabSlip.Controls.Add(this.PnlBaseSlip);
            this.TabSlip.Location = new System.Drawing.Point(4, 22);
            this.TabSlip.Name = "TabSlip";
            this.TabSlip.Padding = new System.Windows.Forms.Padding(3);
            this.TabSlip.Size = new System.Drawing.Size(156, 104);
            this.TabSlip.TabIndex = 6;
            this.TabSlip.Text = MessageTranslator.TransMsg(30262);
            this.TabSlip.UseVisualStyleBackColor = true;
            // 
            // PnlBaseSlip
            // 
            this.PnlBaseSlip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseSlip.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseSlip.Name = "PnlBaseSlip";
            this.PnlBaseSlip.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseSlip.SplitterDistance = 70;
            this.PnlBaseSlip.TabIndex = 0;
            // 
            // TabHiki
            // 
            this.TabHiki.Controls.Add(this.PnlBaseHiki);
            this.TabHiki.Location = new System.Drawing.Point(4, 22);
            this.TabHiki.Name = "TabHiki";
            this.TabHiki.Padding = new System.Windows.Forms.Padding(3);
            this.TabHiki.Size = new System.Drawing.Size(156, 104);
            this.TabHiki.TabIndex = 8;
            this.TabHiki.Text = MessageTranslator.TransMsg(9682);
            this.TabHiki.UseVisualStyleBackColor = true;
            // 
            // PnlBaseHiki
            // 
            this.PnlBaseHiki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseHiki.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseHiki.Name = "PnlBaseHiki";
            this.PnlBaseHiki.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseHiki.SplitterDistance = 70;
            this.PnlBaseHiki.TabIndex = 0;
            // 
            // TabRAct
            // 
            this.TabRAct.Controls.Add(this.PnlBaseRAct);
            this.TabRAct.Location = new System.Drawing.Point(4, 22);
            this.TabRAct.Name = "TabRAct";
            this.TabRAct.Padding = new System.Windows.Forms.Padding(3);
            this.TabRAct.Size = new System.Drawing.Size(156, 104);
            this.TabRAct.TabIndex = 10;
            this.TabRAct.Text = MessageTranslator.TransMsg(4674);
            this.TabRAct.UseVisualStyleBackColor = true;
            // 
            // PnlBaseRAct
            // 
            this.PnlBaseRAct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseRAct.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseRAct.Name = "PnlBaseRAct";
            this.PnlBaseRAct.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseRAct.SplitterDistance = 70;
            this.PnlBaseRAct.TabIndex = 0;
            // 
            // TabRece
            // 
            this.TabRece.Controls.Add(this.PnlBaseRece);
            this.TabRece.Location = new System.Drawing.Point(4, 22);
            this.TabRece.Name = "TabRece";
            this.TabRece.Padding = new System.Windows.Forms.Padding(3);
            this.TabRece.Size = new System.Drawing.Size(156, 104);
            this.TabRece.TabIndex = 11;
            this.TabRece.Text = MessageTranslator.TransMsg(9110);
            this.TabRece.UseVisualStyleBackColor = true;
            // 
            // PnlBaseRece
            // 
            this.PnlBaseRece.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseRece.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseRece.Name = "PnlBaseRece";
            this.PnlBaseRece.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseRece.SplitterDistance = 70;
            this.PnlBaseRece.TabIndex = 0;
            // 
            // BarStartStop
            // 
            this.BarStartStop._AllUpOnClosing = false;
            this.BarStartStop.ClickThrough = false;
            this.BarStartStop.Dock = System.Windows.Forms.DockStyle.None;
            this.BarStartStop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnStart,
            this.BtnStop,
            this.toolStripSeparator1,
            this.LblInterval});
            this.BarStartStop.Location = new System.Drawing.Point(669, 2);
            this.BarStartStop.Name = "BarStartStop";
            this.BarStartStop.Size = new System.Drawing.Size(167, 25);
            this.BarStartStop.TabIndex = 16;
            this.BarStartStop.Text = "BarStartStop";
            // 
            // BtnStart
            // 
            this.BtnStart._WriteSelectedRows = true;
            this.BtnStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnStart.ForeColor = System.Drawing.Color.Maroon;
            this.BtnStart.Image = ((System.Drawing.Image)(resources.GetObject("BtnStart.Image")));
            this.BtnStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnStart.Name = "BtnStart";
            this.BtnStart.Size = new System.Drawing.Size(59, 22);
            this.BtnStart.Text = MessageTranslator.TransMsg(30518);
            this.BtnStart.Click += new System.EventHandler(this.BtnStart_Click);
            // 
            // BtnStop
            // 
            this.BtnStop._WriteSelectedRows = true;
            this.BtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnStop.Image = ((System.Drawing.Image)(resources.GetObject("BtnStop.Image")));
            this.BtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnStop.Name = "BtnStop";
            this.BtnStop.Size = new System.Drawing.Size(59, 22);
            this.BtnStop.Text = MessageTranslator.TransMsg(30525);
            this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblInterval
            // 
            this.LblInterval.Name = "LblInterval";
            this.LblInterval.Size = new System.Drawing.Size(31, 22);
            this.LblInterval.Text = MessageTranslator.TransMsg(34045);
            // 
            // TimerTeik
            // 
            this.TimerTeik.Tick += new System.EventHandler(this.TimerTeik_Tick);
            // 
            // BarAStatus
            // 
            this.BarAStatus._AllUpOnClosing = false;
            this.BarAStatus.ClickThrough = false;
            this.BarAStatus.Dock = System.Windows.Forms.DockStyle.None;
            this.BarAStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSyorimae,
            this.BtnZumi,
            this.BtnSyorityuu,
            this.BtnHikityuu,
            this.BtnJituzan,
            this.BtnError});
            this.BarAStatus.Location = new System.Drawing.Point(391, 2);
            this.BarAStatus.Name = "BarAStatus";
            this.BarAStatus.Size = new System.Drawing.Size(306, 25);
            this.BarAStatus.TabIndex = 15;
            this.BarAStatus.Text = "taBar1";
            // 
            // BtnSyorimae
            // 
            this.BtnSyorimae._WriteSelectedRows = true;
            this.BtnSyorimae.AccessibleName = "ip";
            this.BtnSyorimae.CheckOnClick = true;
            this.BtnSyorimae.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSyorimae.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSyorimae.Image = ((System.Drawing.Image)(resources.GetObject("BtnSyorimae.Image")));
            this.BtnSyorimae.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSyorimae.Name = "BtnSyorimae";
            this.BtnSyorimae.Size = new System.Drawing.Size(47, 22);
            this.BtnSyorimae.Text = MessageTranslator.TransMsg(20386);
            this.BtnSyorimae.ToolTipText = MessageTranslator.TransMsg(35131);
            this.BtnSyorimae.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BtnZumi
            // 
            this.BtnZumi._WriteSelectedRows = true;
            this.BtnZumi.AccessibleName = "ip";
            this.BtnZumi.CheckOnClick = true;
            this.BtnZumi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZumi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZumi.Image = ((System.Drawing.Image)(resources.GetObject("BtnZumi.Image")));
            this.BtnZumi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZumi.Name = "BtnZumi";
            this.BtnZumi.Size = new System.Drawing.Size(34, 22);
            this.BtnZumi.Text = MessageTranslator.TransMsg(26184);
            this.BtnZumi.ToolTipText = MessageTranslator.TransMsg(35132);
            this.BtnZumi.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BtnSyorityuu
            // 
            this.BtnSyorityuu._WriteSelectedRows = true;
            this.BtnSyorityuu.AccessibleName = "ip";
            this.BtnSyorityuu.CheckOnClick = true;
            this.BtnSyorityuu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSyorityuu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSyorityuu.Image = ((System.Drawing.Image)(resources.GetObject("BtnSyorityuu.Image")));
            this.BtnSyorityuu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSyorityuu.Name = "BtnSyorityuu";
            this.BtnSyorityuu.Size = new System.Drawing.Size(47, 22);
            this.BtnSyorityuu.Text = MessageTranslator.TransMsg(17882);
            this.BtnSyorityuu.ToolTipText = MessageTranslator.TransMsg(35133);
            this.BtnSyorityuu.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BtnHikityuu
            // 
            this.BtnHikityuu._WriteSelectedRows = true;
            this.BtnHikityuu.AccessibleName = "ip";
            this.BtnHikityuu.CheckOnClick = true;
            this.BtnHikityuu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHikityuu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHikityuu.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikityuu.Image")));
            this.BtnHikityuu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHikityuu.Name = "BtnHikityuu";
            this.BtnHikityuu.Size = new System.Drawing.Size(59, 22);
            this.BtnHikityuu.Text = MessageTranslator.TransMsg(37422);
            this.BtnHikityuu.ToolTipText = MessageTranslator.TransMsg(43305);
            this.BtnHikityuu.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BtnJituzan
            // 
            this.BtnJituzan._WriteSelectedRows = true;
            this.BtnJituzan.AccessibleName = "ip";
            this.BtnJituzan.CheckOnClick = true;
            this.BtnJituzan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnJituzan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnJituzan.Image = ((System.Drawing.Image)(resources.GetObject("BtnJituzan.Image")));
            this.BtnJituzan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnJituzan.Name = "BtnJituzan";
            this.BtnJituzan.Size = new System.Drawing.Size(71, 22);
            this.BtnJituzan.Text = MessageTranslator.TransMsg(43306);
            this.BtnJituzan.ToolTipText = MessageTranslator.TransMsg(43307);
            this.BtnJituzan.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BtnError
            // 
            this.BtnError._WriteSelectedRows = true;
            this.BtnError.AccessibleName = "ip";
            this.BtnError.CheckOnClick = true;
            this.BtnError.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnError.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnError.Image = ((System.Drawing.Image)(resources.GetObject("BtnError.Image")));
            this.BtnError.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnError.Name = "BtnError";
            this.BtnError.Size = new System.Drawing.Size(36, 22);
            this.BtnError.Text = MessageTranslator.TransMsg(5994);
            this.BtnError.ToolTipText = MessageTranslator.TransMsg(35134);
            this.BtnError.Click += new System.EventHandler(this.BtnAStatus_Click);
            // 
            // BarHikiSumiChng
            // 
            this.BarHikiSumiChng._AllUpOnClosing = false;
            this.BarHikiSumiChng.ClickThrough = false;
            this.BarHikiSumiChng.Dock = System.Windows.Forms.DockStyle.None;
            this.BarHikiSumiChng.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnHikiSumiStatusChng});
            this.BarHikiSumiChng.Location = new System.Drawing.Point(840, 2);
            this.BarHikiSumiChng.Name = "BarHikiSumiChng";
            this.BarHikiSumiChng.Size = new System.Drawing.Size(91, 25);
            this.BarHikiSumiChng.TabIndex = 17;
            this.BarHikiSumiChng.Text = "tBar1";
            // 
            // BtnHikiSumiStatusChng
            // 
            this.BtnHikiSumiStatusChng._WriteSelectedRows = true;
            this.BtnHikiSumiStatusChng.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHikiSumiStatusChng.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikiSumiStatusChng.Image")));
            this.BtnHikiSumiStatusChng.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHikiSumiStatusChng.Name = "BtnHikiSumiStatusChng";
            this.BtnHikiSumiStatusChng.Size = new System.Drawing.Size(79, 22);
            this.BtnHikiSumiStatusChng.Text = MessageTranslator.TransMsg(36377);
            this.BtnHikiSumiStatusChng.ToolTipText = MessageTranslator.TransMsg(36370);
            this.BtnHikiSumiStatusChng.Click += new System.EventHandler(this.BtnHikiSumiStatusChng_Click);
            // 
            // TabSeib
            // 
            this.TabSeib.Controls.Add(this.PnlBaseSeib);
            this.TabSeib.Location = new System.Drawing.Point(4, 22);
            this.TabSeib.Name = "TabSeib";
            this.TabSeib.Padding = new System.Windows.Forms.Padding(3);
            this.TabSeib.Size = new System.Drawing.Size(156, 104);
            this.TabSeib.TabIndex = 12;
            this.TabSeib.Text = MessageTranslator.TransMsg(9747);
            this.TabSeib.UseVisualStyleBackColor = true;
            // 
            // PnlBaseSeib
            // 
            this.PnlBaseSeib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseSeib.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseSeib.Name = "PnlBaseSeib";
            this.PnlBaseSeib.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseSeib.SplitterDistance = 70;
            this.PnlBaseSeib.TabIndex = 1;
            // 
            // TabRPac
            // 
            this.TabRPac.Controls.Add(this.PnlBaseRPac);
            this.TabRPac.Location = new System.Drawing.Point(4, 22);
            this.TabRPac.Name = "TabRPac";
            this.TabRPac.Padding = new System.Windows.Forms.Padding(3);
            this.TabRPac.Size = new System.Drawing.Size(156, 104);
            this.TabRPac.TabIndex = 13;
            this.TabRPac.Text = MessageTranslator.TransMsg(44533);
            this.TabRPac.UseVisualStyleBackColor = true;
            // 
            // PnlBaseRPac
            // 
            this.PnlBaseRPac.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseRPac.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseRPac.Name = "PnlBaseRPac";
            this.PnlBaseRPac.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseRPac.SplitterDistance = 70;
            this.PnlBaseRPac.TabIndex = 2;
            // 
            // TranReadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ETranRead";
            this.Text = "ETranRead";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TranReadForm_FormClosing);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
            this.TabSAct.ResumeLayout(false);
            this.TabHAct.ResumeLayout(false);
            this.TabPAct.ResumeLayout(false);
            this.TabSlip.ResumeLayout(false);
            this.TabHiki.ResumeLayout(false);
            this.TabRAct.ResumeLayout(false);
            this.TabRece.ResumeLayout(false);
            this.BarStartStop.ResumeLayout(false);
            this.BarStartStop.PerformLayout();
            this.BarAStatus.ResumeLayout(false);
            this.BarAStatus.PerformLayout();
            this.BarHikiSumiChng.ResumeLayout(false);
            this.BarHikiSumiChng.PerformLayout();
            this.TabSeib.ResumeLayout(false);
            this.TabRPac.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
