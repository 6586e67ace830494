/*
 * Runs the month-end closing for stock and billing, and shows the saved current and previous
 * periods next to a proposed next pair of periods. BindControls wires the handlers once the form
 * has loaded. RecalcDateRange rolls the displayed periods forward into the input boxes and picks
 * the month to archive. OnExecuteClick then does three steps inside one shared transaction:
 * SaveDateRange stores the new periods, MakeOldRecords copies the stock table into the history
 * table for that month, and DeleteStockRecords zeroes the monthly counters. The separate buttons
 * run one of these steps alone, each in its own transaction. Period and month state lives in
 * DisplaySettings, in the Display and Input boxes, and in the TeikaHou fields.
 */
namespace OrderEntry
{
    /// <summary>
    /// 月締め処理メニューフォーム
    /// </summary>
    public partial class DateRangeForm : BaseDockForm
    {
        #region　参照用宣言
        // 参照用必要な変数などを宣言
        public AlneNix.InventoryCalculator Database = AlneNix.AppStartup.LedgerDb;                     // 全共通サブルーチン
        /// <summary>
        /// Like Database above, this is taken from AppStartup when the form is built, so every
        /// method here calls the same shared helper objects rather than its own copies.
        /// </summary>
        public AlneNix.AppUtilities Dialogs = AlneNix.AppStartup.Ui;                       // ユーザー共通サブルーチン

        /// <summary>
        /// Set to true when the combo picks the current period and to false for the previous period
        /// or when the TeikaHou panel is opened; it starts as true.
        /// </summary>
        public bool TeikaHouTougetuMode = true;

        /// <summary>
        /// This pair is filled in BindControls and then copied into ModeLabel by OnPeriodChanged.
        /// The second string also carries the date returned by GetZengetu, formatted for display.
        /// </summary>
        public string TeikaHouTougetuStr = "";
        public string TeikaHouZengetuStr = "";

        public static DateRangeForm Instance;                             // インスタンス
        #endregion

        #region　コンポーネント
        #region IContainer
        private System.ComponentModel.IContainer components;
        #endregion

        #region ボタン系
        private MacroButton2 StartDateBoxA;
        private MacroButton2 StartDateBoxB;
        private MacroButton2 StartDateBoxC;
        private MacroButton2 StartDateBoxD;
        private MacroButton2 StartDateBoxE;
        #endregion

        #region パネル系
        public TransactionPanel TeikaHouPanel;   // 定型報の絞込条件パネル
        private TextBoxWithLabel TeikaHouDateBox;
        private System.Windows.Forms.Label TeikaHouLabel;
        private MacroButton2 TeikaHouStartBox;
        private MacroButton2 TeikaHouEndBox;
        private System.Windows.Forms.Panel TeikaHouInputPanel;
        private MacroButton2 TeikaHouMonthBox;
        private System.Windows.Forms.Label TeikaHouMonthLabel;
        private MacroButton2 TeikaHouAmountBoxA;
        private MacroButton2 TeikaHouAmountBoxB;

        private System.Windows.Forms.Label TeikaHouCaptionA;
        private System.Windows.Forms.Label TeikaHouCaptionB;
        private System.Windows.Forms.Label TeikaHouCaptionC;
        private System.Windows.Forms.Label TeikaHouCaptionD;
        private MacroButton2 TeikaHouValueBoxA;
        private MacroButton2 TeikaHouValueBoxB;

        private System.Windows.Forms.Panel LeftInputPanel;
        private BindingCheckBox LeftDateBox;
        private MacroButton2 LeftValueBoxA;
        private MacroButton2 LeftValueBoxB;
        private System.Windows.Forms.Label LeftCaptionA;
        private System.Windows.Forms.Label LeftCaptionB;
        private BindingCheckBox LeftDateBoxB;

        private System.Windows.Forms.Panel RightInputPanel;
        private BindingCheckBox RightDateBox;
        private MacroButton2 RightValueBoxA;
        private MacroButton2 RightValueBoxB;
        private System.Windows.Forms.Label RightCaptionA;
        private System.Windows.Forms.Label RightCaptionB;
        private BindingCheckBox RightDateBoxB;
        private System.Windows.Forms.Label RightCaptionC;
        private System.Windows.Forms.Label RightCaptionD;
        private System.Windows.Forms.Label RightCaptionE;

        /// <summary>
        /// BindControls adds exactly two items, the previous period end at index 0 and the current
        /// period end at index 1. OnPeriodChanged depends on that order.
        /// </summary>
        private TComboBox PeriodCombo;
        private TTextBox PeriodText;
        /// <summary>
        /// Holds twelve month choices built by LoadMonthOptions, with the oldest first.
        /// </summary>
        private TComboBox MonthCombo;

        private System.Windows.Forms.Panel PeriodPanel;
        private MacroButton2 PeriodBoxA;
        private MacroButton2 PeriodBoxB;

        private System.Windows.Forms.Label PeriodCaptionA;
        private System.Windows.Forms.Label PeriodCaptionB;
        public TransactionPanel dPnlTogetu;   // 今月分締メニューパネル
        public LockOverlay ContentPanel;
        #endregion

        #region タブコントロール
        private System.Windows.Forms.TabControl MainTabs;
        private System.Windows.Forms.TabPage SummaryTab;
        private System.Windows.Forms.TabPage DetailTab;
        private System.Windows.Forms.TabPage ReportTab;
        private MacroButton2 SummaryBoxA;
        private MacroButton2 SummaryBoxB;
        private System.Windows.Forms.TabPage SettingsTab;
        private MacroButton2 SettingsBoxA;
        private MacroButton2 SettingsBoxB;
        #endregion

        #region　ラベル
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label3;
        private MacroButton2 HeaderBox;
        private RadioButtonGroup MainRadioGroup;
        private RadioButtonGroup TimeRadioGroup;
        private MacroButton2 ActionBoxA;
        private MacroButton2 ActionBoxB;
        private System.Windows.Forms.Label ModeLabel;
        private System.Windows.Forms.Label ModeLabelB;
        private System.Windows.Forms.Label ModeLabelC;
        #endregion

        #region 削除ログ
        public TransactionPanel PnlDeleteLog;
        private System.Windows.Forms.Label DeleteLogLabel;
        private MacroButton2 DeleteLogBoxA;
        private MacroButton2 DeleteLogBoxB;
        private MacroButton2 DeleteAllCheck;
        #endregion

        #region その他
        private TTextBox DeleteLogText;
        private System.Windows.Forms.MonthCalendar DateCalendar;
        private MacroButton2 InternalTouBox;
        #endregion

        #region 右クリック
        private System.Windows.Forms.ContextMenuStrip DateContextMenu;
        private MacroMenuItem ContextActionA;
        private MacroMenuItem ContextActionB;
        private MacroMenuItem ContextActionC;
        private MacroMenuItem ContextActionD;
        #endregion

        #region 日付
        /// <summary>
        /// 全体日付前回始め
        /// </summary>
        private TextBoxWithLabel ZengetuStartInput;

        /// <summary>
        /// 全体日付前回終り
        /// </summary>
        private TextBoxWithLabel ZengetuEndInput;

        /// <summary>
        /// 全体日付今月始め
        /// </summary>
        private TextBoxWithLabel TogetuStartInput;

        /// <summary>
        /// 全体日付今月終り
        /// </summary>
        private TextBoxWithLabel TogetuEndInput;

        /// <summary>
        /// Holds the month that MakeOldRecords archives. RecalcDateRange fills it from the day
        /// before the new current start.
        /// </summary>
        private TextBoxWithLabel TargetMonthInput;

        /// <summary>
        /// The four Display boxes show the saved periods and are made read-only in BindControls.
        /// The Input boxes hold the proposed next periods that SaveDateRange writes back to
        /// DisplaySettings.
        /// </summary>
        private TextBoxWithLabel TogetuEndDisplay;

        private TextBoxWithLabel TogetuStartDisplay;

        private TextBoxWithLabel ZengetuEndDisplay;

        private TextBoxWithLabel ZengetuStartDisplay;
        #endregion

        private System.Windows.Forms.Label InfoLabelA;
        private System.Windows.Forms.Label InfoLabelB;
        private System.Windows.Forms.Label InfoLabelC;
        private System.Windows.Forms.Label InfoLabelD;
        private System.Windows.Forms.Label InfoLabelE;
        private System.Windows.Forms.Label InfoLabelF;

        private System.Windows.Forms.Label InfoLabelG;
        #endregion

        private System.Windows.Forms.Label InfoLabelH;
        private System.Windows.Forms.Panel InfoPanel;
        private MacroButton2 InfoBox;

        #region コントロール
        private System.Windows.Forms.Label InfoCaptionA;
        private System.Windows.Forms.Label InfoCaptionB;
        #endregion

        private System.Windows.Forms.Label InfoCaptionC;
        private MacroMenuItem InfoActionButton;
        private System.Windows.Forms.Label InfoCaptionD;
        private RadioButtonGroup FourthChoice;
        private MacroButton2 InfoBoxB;
        private TransactionPanel InfoPanelB;
        private System.Windows.Forms.Label InfoCaptionE;
        private RadioButtonGroup EighthChoice;
        private TextBoxWithLabel EndDateInput;
        private TextBoxWithLabel InfoInputB;
        private MacroButton2 InfoBoxC;
        private System.Windows.Forms.Label InfoCaptionF;
        private System.Windows.Forms.Label InfoCaptionG;
        private System.Windows.Forms.Label InfoCaptionH;
        private RadioButtonGroup RateSelector;
        private EditDbControl CaptionedDateBoxA;
        private MacroButton2 InfoBoxD;
        private TransactionPanel ExchangePanel;
        private EditDbControl CaptionedDateBoxB;
        private System.Windows.Forms.Label InfoCaptionI;
        private System.Windows.Forms.Label InfoCaptionJ;
        private System.Windows.Forms.Label InfoCaptionK;
        private MacroButton2 InfoBoxE;
        private TextBoxWithLabel ExchangeEndInput;
        private TextBoxWithLabel ExchangeStartInput;
        private System.Windows.Forms.Label InfoCaptionL;
        private RadioButtonGroup FifthChoice;
        private System.Windows.Forms.Label NoteLabelA;
        private System.Windows.Forms.Label NoteLabelB;
        private System.Windows.Forms.Label NoteLabelC;
        private System.Windows.Forms.Label NoteLabelD;
        private System.Windows.Forms.Label NoteLabelE;
        private System.Windows.Forms.Label NoteLabelF;
        private System.Windows.Forms.Label NoteLabelG;
        private System.Windows.Forms.Label NoteLabelH;
        private TransactionPanel CloseOldPanel;
        private System.Windows.Forms.Label NoteLabelI;
        private RadioButtonGroup SeventhChoice;
        private System.Windows.Forms.Label NoteLabelJ;
        private System.Windows.Forms.Label NoteLabelK;
        private TTextBox FromDateText;
        private TTextBox ToDateText;
        private System.Windows.Forms.Label NoteLabelL;
        private System.Windows.Forms.Label NoteLabelM;
        private System.Windows.Forms.Label NoteLabelN;
        private TTextBox NoteTextA;
        private TTextBox NoteTextB;
        private BindingCheckBox NoteDateBoxA;
        private BindingCheckBox NoteDateBoxB;
        private BindingCheckBox NoteDateBoxC;
        private System.Windows.Forms.Label NoteLabelO;
        private System.Windows.Forms.Label NoteLabelP;
        private System.Windows.Forms.SplitContainer OuterSplit;
        private System.Windows.Forms.SplitContainer InnerSplit;
        private RadioButtonGroup SubRadioGroup;

        public DateRangeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load-time wiring. It hooks the execute and maintenance buttons, the three radio groups,
        /// the period combo and the two free date boxes, fills the period combo, builds the mode
        /// captions and the month list, and locks the period display boxes. Nothing is hooked when
        /// CloseFormWithErr is set, so a form that failed to open gets no handlers.
        /// </summary>
        private void BindControls(object sender, System.EventArgs e)
        {
            if (CloseFormWithErr)
            {
                return;
            }
            // Only the monthly panel's execute button is hooked here. The single-step handlers
            // further down are not attached in this method.
            dPnlTogetu.BtnDo.Click += new System.EventHandler(OnExecuteClick);
            // All three groups share one handler, so a choice in any group clears the others.
            MainRadioGroup.On_Click += new RadioButtonGroup.Click(OnChoiceClick);
            SubRadioGroup.On_Click += new RadioButtonGroup.Click(OnChoiceClick);
            FourthChoice.On_Click += new RadioButtonGroup.Click(OnChoiceClick);
            CloseOldPanel.BtnDo.Click += new System.EventHandler(RunMaintenance);

            // The insertion order fixes the indexes: previous period end first, current period end
            // second. OnPeriodChanged reads index 1 as the current period, so swapping these two
            // entries would invert the mode.
            PeriodCombo.Items.AddRange(new object[]
            {
                Dialogs.ShowDateFormat(DisplaySettings.ZengetuEndDate),
                Dialogs.ShowDateFormat(DisplaySettings.TogetuEndDate)
            });
            PeriodCombo.TextChanged += new System.EventHandler(OnPeriodTextChanged);
            PeriodCombo.SelectedIndexChanged += new System.EventHandler(OnPeriodChanged);

            // The previous-period caption ends with the date from GetZengetu in brackets, so it is
            // worked out once here rather than on every combo change.
            TeikaHouTougetuStr = AlneNix.MessageTranslator.TransMsg(8552);
            TeikaHouZengetuStr = AlneNix.MessageTranslator.TransMsg(23880) + "(" + Dialogs.ShowDateFormat(Database.GetZengetu("", false)) + ")";
            // The month list starts from the previous period, which matches the default of the
            // period combo.
            LoadMonthOptions(DisplaySettings.ZengetuStartDate);

            // When the NaibuTou option is off, the control is both disabled and hidden, so it can
            // neither be seen nor triggered.
            if (!AlneNix.AppStartup.Opt.NaibuTou)
            {
                InternalTouBox.Enabled = false;
                InternalTouBox.Visible = false;
            }

            // 日付表示欄は参照のみ
            TogetuStartDisplay.ReadOnly = true;
            // The previous-period Input boxes are locked as well, because RecalcDateRange derives
            // them and they are not typed in.
            TogetuEndDisplay.ReadOnly = true;
            TogetuStartDisplay.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            TogetuEndDisplay.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            ZengetuStartDisplay.ReadOnly = true;
            ZengetuEndDisplay.ReadOnly = true;
            ZengetuStartDisplay.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            ZengetuEndDisplay.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            ZengetuStartInput.ReadOnly = true;
            ZengetuEndInput.ReadOnly = true;
            ZengetuStartInput.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;
            ZengetuEndInput.TxBxBackColor = AlneNix.AppGlobals.NoFixReadOnlyColor;

            // Both free date boxes normalise their text on Enter and again when focus leaves, so a
            // date typed without Enter is still reformatted.
            ToDateText.Leave += new System.EventHandler(OnDateLeave);
            FromDateText.Leave += new System.EventHandler(OnDateLeave);
            ToDateText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDateKeyPress);
            FromDateText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDateKeyPress);
        }

        /// <summary>
        /// Only the Enter key ('\r') triggers normalisation; every other key is left to the box.
        /// Read-only boxes and senders that are not TTextBox are skipped.
        /// </summary>
        private void OnDateKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }
            TTextBox box = sender as TTextBox;
            if (box == null || box.ReadOnly)
            {
                return;
            }
            string text = box.Text;
            // SetDateFormatChk edits the text in place through ref. SetYMD19S then converts the
            // result, and that converted text replaces what the user typed.
            Dialogs.SetDateFormatChk(ref text, true);
            box.Text = AlneNix.AppStartup.Ui.SetYMD19S(text);
        }

        /// <summary>
        /// This is the same normalisation as OnDateKeyPress, run on focus loss. It repeats the same
        /// steps on the same kinds of boxes and keeps the same read-only guard.
        /// </summary>
        private void OnDateLeave(object sender, System.EventArgs e)
        {
            TTextBox box = sender as TTextBox;
            if (box == null || box.ReadOnly)
            {
                return;
            }
            string text = box.Text;
            Dialogs.SetDateFormatChk(ref text, true);
            box.Text = AlneNix.AppStartup.Ui.SetYMD19S(text);
        }

        /// <summary>
        /// 指定月の候補（過去12か月）を設定する
        /// </summary>
        private void LoadMonthOptions(string startDate)
        {
            // The list is cleared first, so each call replaces the previous choices. When the
            // start date equals the fixed value compared below, the list stays empty.
            MonthCombo.Items.Clear();
            if (startDate == "000000011")
            {
                return;
            }
            System.Collections.ArrayList months = new System.Collections.ArrayList();
            string month = startDate;
            // The loop runs for i = 1 to 11, which steps back eleven months. Each result is
            // inserted at index 0, so the earliest month ends up first. For a start month M, the
            // list becomes M-11, M-10, …, M-1.
            for (int i = 1; i < 12; i++)
            {
                month = Dialogs.OffsetMonth(month, -1);
                months.Insert(0, Dialogs.ShowDateFormat(month));
            }
            // The start month itself is appended last, which makes twelve entries in all, with M
            // at the end.
            months.Add(Dialogs.ShowDateFormat(startDate));
            MonthCombo.Items.AddRange(months.ToArray());
        }

        /// <summary>
        /// Index 1, the current period end, switches to current-period mode. Any other index,
        /// including -1 when nothing is selected, falls into previous-period mode. The mode sets
        /// the caption, TeikaHouTougetuMode, the month list and the preset month.
        /// </summary>
        private void OnPeriodChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)sender;
            if (combo.SelectedIndex == 1)
            {
                ModeLabel.Text = TeikaHouTougetuStr;
                TeikaHouTougetuMode = true;
                LoadMonthOptions(DisplaySettings.TogetuStartDate);
                MonthCombo.Text = Dialogs.ShowDateFormat(DisplaySettings.TogetuStartDate);
            }
            else
            {
                ModeLabel.Text = TeikaHouZengetuStr;
                TeikaHouTougetuMode = false;
                LoadMonthOptions(DisplaySettings.ZengetuStartDate);
                MonthCombo.Text = Dialogs.ShowDateFormat(DisplaySettings.ZengetuStartDate);
            }
            // The chosen period text is mirrored into PeriodText whichever branch ran.
            PeriodText.Text = combo.Text;
        }

        /// <summary>
        /// This keeps PeriodText in step when the combo text changes without a selection change,
        /// for example when text is typed or assigned in code.
        /// </summary>
        private void OnPeriodTextChanged(object sender, System.EventArgs e)
        {
            PeriodText.Text = ((System.Windows.Forms.ComboBox)sender).Text;
        }

        /// <summary>
        /// 選択されたグループ以外の選択を解除する
        /// </summary>
        private void OnChoiceClick(object sender, System.EventArgs e)
        {
            // The groups are compared by reference with the sender. For example, a click in
            // SubRadioGroup resets MainRadioGroup and FourthChoice to -1 and leaves
            // SubRadioGroup's own choice alone.
            foreach (RadioButtonGroup group in new RadioButtonGroup[] { MainRadioGroup, SubRadioGroup, FourthChoice })
            {
                if (!ReferenceEquals(group, sender))
                {
                    group._ItemIndex = -1;
                }
            }
        }

        /// <summary>
        /// Switch toggles the monthly panel inside ContentPanel. The next period is recalculated
        /// only when the panel becomes visible.
        /// </summary>
        private void ToggleTogetuPanel(object sender, System.EventArgs e)
        {
            dPnlTogetu.Switch(ContentPanel);
            if (dPnlTogetu.Visible)
            {
                RecalcDateRange();
                // The execute button is turned back on here because a successful OnExecuteClick
                // disables it. Reopening the panel recalculates the periods before another run can
                // start.
                dPnlTogetu.BtnDo.Enabled = true;
            }
        }

        /// <summary>
        /// Opening the TeikaHou panel always starts in previous-period mode. The combo and the text
        /// box are preset to the previous period end, and the month box is cleared.
        /// </summary>
        private void ToggleTeikaHouPanel(object sender, System.EventArgs e)
        {
            TeikaHouPanel.Switch(ContentPanel);
            TeikaHouTougetuMode = false;
            string date = DisplaySettings.ZengetuEndDate;
            if (TeikaHouPanel.Visible)
            {
                MonthCombo.Text = "";
                PeriodCombo.Text = Dialogs.ShowDateFormat(date);
                PeriodText.Text = Dialogs.ShowDateFormat(date);
            }
        }

        /// <summary>
        /// 月末処理（請求更新）
        /// </summary>
        private void RunMonthEndProcess(object sender, System.EventArgs e)
        {
            // The variable starts as the current timeout, so the finally block still restores a
            // sensible value when the method returns before SetTempCommandTimeout has run.
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            bool rewritten = false;
            try
            {
                // Every other open form must close first. If CloseAllFormEx reports failure,
                // nothing else runs.
                if (!LayoutManager.CloseAllFormEx(this, true, true, true))
                {
                    return;
                }
                // MrpForm is closed separately when it is showing, after the general close.
                if (LayoutManager.Appeared(MrpForm.Instance))
                {
                    MrpForm.Instance.Close();
                }
                AlneNix.SeikCalendarSync sync = new AlneNix.SeikCalendarSync();
                // The temporary timeout is set only after the form checks pass. The out parameter
                // receives the value that the finally block restores.
                Dialogs.SetTempCommandTimeout(out timeout);
                // When SeikKosin returns false, the method stops with no further work and no end
                // message.
                if (!sync.SeikKosin("", true))
                {
                    return;
                }
                AlneNix.AppStartup.MonitorLib.AllMemoryClose();
                // This extra step runs only with the Jyuchuu option on. Receipt data is then
                // either written with the start position from CaleFindStart or used to rewrite
                // billing, depending on NoUseRece.
                if (AlneNix.AppStartup.Opt.Jyuchuu)
                {
                    AlneNix.AppStartup.Log.Write(0, AlneNix.MessageTranslator.TransMsg(2211), true);
                    bool found;
                    int start = Dialogs.CaleFindStart(AlneNix.AppGlobals.Today19S, -1, out found);
                    AlneNix.AccountingFormatter formatter = new AlneNix.AccountingFormatter(DisplaySettings);
                    if (DisplaySettings.NoUseRece)
                    {
                        formatter.WriteReceOther(start);
                    }
                    else
                    {
                        formatter.ReWriteSeikByRece("");
                        // The flag records that ReWriteSeikByRece ran, and the end message below
                        // is skipped in that case.
                        rewritten = true;
                    }
                }
                // The end message appears after a completed SeikKosin run, unless
                // ReWriteSeikByRece ran.
                if (!rewritten)
                {
                    Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg, null, null);
                }
            }
            finally
            {
                // The finally block restores the timeout on every path, including the early
                // returns and any exception.
                Dialogs.ResetTempCommandTimeout(timeout);
            }
        }

        /// <summary>
        /// 新カレンダー作成
        /// </summary>
        private void RunNewCalendarProcess(object sender, System.EventArgs e)
        {
            // This follows the same timeout pattern as RunMonthEndProcess. The finally block
            // restores the original timeout even if the forms do not close.
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                if (!LayoutManager.CloseAllFormEx(this, true, true, true))
                {
                    return;
                }
                AlneNix.SeikCalendarSync sync = new AlneNix.SeikCalendarSync();
                Dialogs.SetTempCommandTimeout(out timeout);
                // The end message is shown only when SeikNewCale reports success.
                if (sync.SeikNewCale(false))
                {
                    Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg, null, null);
                }
            }
            finally
            {
                Dialogs.ResetTempCommandTimeout(timeout);
            }
        }

        /// <summary>
        /// 現在の期間から次の前月・今月の期間を求める
        /// </summary>
        private void RecalcDateRange()
        {
            // CalcTogetuDate works on copies of the displayed current period through ref, and its
            // result becomes the proposed current period in the Input boxes. The Display boxes are
            // not changed.
            string startDate = TogetuStartDisplay._StrVal;
            string endDate = TogetuEndDisplay._StrVal;
            Dialogs.CalcTogetuDate(ref startDate, ref endDate);
            TogetuStartInput._StrVal = startDate;
            TogetuEndInput._StrVal = endDate;
            // When the displayed start equals the fixed value compared here, the previous period
            // is worked out from the new current period with CalcZengetuDate. Otherwise the period
            // being closed, the one shown now, becomes the new previous period.
            if (TogetuStartDisplay._StrVal == "000000011")
            {
                Dialogs.CalcZengetuDate(ref startDate, ref endDate);
                ZengetuStartInput._StrVal = startDate;
                ZengetuEndInput._StrVal = endDate;
            }
            else
            {
                ZengetuStartInput._StrVal = TogetuStartDisplay._StrVal;
                ZengetuEndInput._StrVal = TogetuEndDisplay._StrVal;
            }
            // The archive month comes from the day before the new current start, as given by the
            // -1 offset. GetY4MM99 then turns that day into the month value stored in
            // TargetMonthInput.
            string previousDay = Dialogs.CalcYYMMDD(TogetuStartInput._StrVal, -1, "");
            TargetMonthInput._StrVal = Database.GetY4MM99(previousDay);
        }

        /// <summary>
        /// 在庫の月間集計をクリアする
        /// </summary>
        private void DeleteStockRecords(bool useTransaction)
        {
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                Dialogs.SetTempCommandTimeout(out timeout);
                if (useTransaction)
                {
                    // A transaction is opened only when the method is called on its own. Inside
                    // OnExecuteClick, the outer transaction covers this update.
                    Database.BeginTrans("Clear", true);
                }
                // The update has no WHERE clause, so all seven monthly counters are zeroed on
                // every row of the stock table.
                Database.ExeSQLNoInputDate("UpDate " + AlneNix.AppStartup.ZaikTbl + " Set TMIN=0,TMOUT=0,TMOIN=0,TMOOUT=0,TMHIKI=0,TMOHIKI=0,TMKIGENOUT=0");
                if (useTransaction)
                {
                    Database.EndTrans("Clear");
                }
            }
            catch (System.Exception ex)
            {
                // With its own transaction, a failure is rolled back and handled here. With
                // useTransaction false, the exception is rethrown so the caller's catch can roll
                // back the shared transaction.
                if (useTransaction)
                {
                    Database.RBTransErr("Clear", ex);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                Dialogs.ResetTempCommandTimeout(timeout);
            }
        }

        /// <summary>
        /// 指定月の在庫履歴を作成する
        /// </summary>
        private void MakeOldRecords(string month, bool useTransaction)
        {
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                Dialogs.SetTempCommandTimeout(out timeout);
                if (useTransaction)
                {
                    // The transaction is named MakeZOld. This name has to match the EndTrans and
                    // RBTransErr calls below.
                    Database.BeginTrans("MakeZOld", true);
                }
                // The month must form a valid date once its first six characters are taken and
                // "011" is appended. This is the same pattern ResetDefaultDateRange uses to build
                // the first day of a month. An empty month is also rejected: its own transaction
                // is ended, and inside an outer transaction the refusal is thrown.
                if (!Dialogs.IsDate(AlneNix.TextExtensions.Substr(month, 0, 6) + "011", false, true) || AlneNix.TextExtensions.isNull(month))
                {
                    if (!useTransaction) AlneNix.AppStartup.Err.Exit("「" + TargetMonthInput._Caption + AlneNix.MessageTranslator.TransMsg(39409));
                    Dialogs.MsgS("「" + TargetMonthInput._Caption + AlneNix.MessageTranslator.TransMsg(39409), null, null);
                    Database.EndTrans("MakeZOld");
                    return;
                }
                string oldTable = AlneNix.AppStartup.ZOldTbl;
                string stockTable = AlneNix.AppStartup.ZaikTbl;
                // This checks whether the history table already holds rows for this month. If it
                // does, the user must confirm before they are replaced. Declining ends the
                // transaction and returns, and no rows change.
                if (AlneNix.AppStartup.LedgerDb.GetInt("select count(Y4MMDD) from " + oldTable + " where Y4MMDD=" + Database.MojiIns(month)) > 0
                    && !Dialogs.MsgDlgSwYesNo(true, month + AlneNix.MessageTranslator.TransMsg(39447) + "\r\n" + AlneNix.MessageTranslator.TransMsg(37842), null))
                {
                    Database.EndTrans(AlneNix.MessageTranslator.TransMsg(37840));
                    return;
                }
                // This guard lets only a non-empty month reach the copy and adjustment steps.
                if (AlneNix.TextExtensions.isNotNull(month))
                {
                    Dialogs.SetTempCommandTimeout(out timeout);
                    AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(39137) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39138), 0, "", true);

                    // 在庫テーブルと履歴テーブルの項目を照合する
                    System.Collections.Generic.List<string> stockFields = AlneNix.AppStartup.Teigi.GetTable(stockTable).GetFieldNameList;
                    // Every history field except Y4MMDD must exist in the stock table. For
                    // example, if the history table has Y4MMDD, CODE, HOKAN and X while the stock
                    // table has only CODE and HOKAN, then X is reported and the run stops.
                    System.Collections.Generic.List<string> commonFields = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string> unmatchedFields = new System.Collections.Generic.List<string>();
                    foreach (string field in AlneNix.AppStartup.Teigi.GetTable(oldTable).GetFieldNameList)
                    {
                        if (stockFields.Contains(field))
                        {
                            commonFields.Add(field);
                        }
                        else if (field != "Y4MMDD")
                        {
                            unmatchedFields.Add(field);
                        }
                    }
                    // Any history field missing from the stock table stops the run with Err.Exit,
                    // and the message lists the unmatched names.
                    if (unmatchedFields.Count != 0)
                    {
                        AlneNix.AppStartup.Err.Exit("\r\n" + AlneNix.MessageTranslator.TransMsg(42143) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42144) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(42145) + "  " + AlneNix.TextExtensions.CommaText(unmatchedFields));
                    }
                    // When the counts differ, some stock fields have no match in the history
                    // table. Those names are added to the list and reported by a second Err.Exit.
                    // Together the two checks require the same field set, apart from Y4MMDD.
                    if (commonFields.Count != stockFields.Count)
                    {
                        foreach (string field in stockFields)
                        {
                            if (!commonFields.Contains(field))
                            {
                                unmatchedFields.Add(field);
                            }
                        }
                        AlneNix.AppStartup.Err.Exit("\r\n" + AlneNix.MessageTranslator.TransMsg(42146) + "\r\n" + AlneNix.MessageTranslator.TransMsg(42147) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(42145) + "  " + AlneNix.TextExtensions.CommaText(unmatchedFields));
                    }

                    // The period start comes from DisplaySettings.TogetuStartDate. Inside
                    // OnExecuteClick, SaveDateRange has already written the new current start
                    // there, so the adjustments below use that new start.
                    string monthValue = Database.MojiIns(month);
                    string periodStart = Database.MojiIns(DisplaySettings.TogetuStartDate);
                    // Rows for the month are deleted first, so a rerun replaces the snapshot
                    // instead of adding duplicate rows.
                    Database.ExeSQL("delete from " + oldTable + " where Y4MMDD=" + monthValue);
                    // Every stock row is copied with the month value as its first column, followed
                    // by the common fields in stock-table order. The adjustments run only if
                    // ExeSQL returns zero or more.
                    if (Database.ExeSQL("Insert Into " + oldTable + " select " + monthValue + "," + AlneNix.TextExtensions.CommaText(commonFields) + " from " + stockTable) >= 0)
                    {
                        // 今月開始日以降の入出庫分を差し引く
                        string kubun = AlneNix.AppGlobals.SeikiHaneiKubu;
                        // With SonotaHanei on, the kinds T and Z are added to the kind list used
                        // for the incoming-quantity join from SActTbl.
                        if (DisplaySettings.SonotaHanei)
                        {
                            kubun = kubun + "," + Database.MojiIns("T") + "," + Database.MojiIns("Z");
                        }
                        // The souin_sa join sums JITU0 per CODE and HOKAN for the chosen kinds
                        // dated on or after the period start. The snapshot rows are matched on
                        // CODE, HOKAN and the month.
                        string joinSql = "from " + oldTable + " zo left outer join ( Select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.SActTbl
                            + " where (AKUBU in(" + kubun + ") )and FDATE >= " + periodStart
                            + " group by CODE,HOKAN )  souin_sa on zo.CODE=souin_sa.CODE and zo.HOKAN=souin_sa.HOKAN and zo.Y4MMDD=" + monthValue;
                        // The kind G is added only after souin_sa has been built, so G counts
                        // toward the amount join below and not the quantity join above.
                        if (DisplaySettings.SonotaHanei)
                        {
                            kubun = kubun + "," + Database.MojiIns("G");
                        }
                        // The sougaku_sa join sums an amount per CODE and HOKAN from KOUNYUUGAKU
                        // plus (ADTIME + ATIME × JITU0) × RATE. This sum is subtracted from
                        // SOUKINGAKU.
                        joinSql = joinSql + " left outer join (select CODE,HOKAN,sum(KOUNYUUGAKU +(ADTIME + ATIME * JITU0) * RATE) as SUM_KINGAKU from " + AlneNix.AppStartup.SActTbl
                            + " where (AKUBU in(" + kubun + ")) and FDATE >= " + periodStart
                            + "group by CODE,HOKAN) sougaku_sa on zo.CODE=sougaku_sa.CODE and zo.HOKAN=sougaku_sa.HOKAN  and zo.Y4MMDD=" + monthValue;

                        // These three adjustments stay empty unless SokoHanei is on. When they are
                        // empty, the PActTbl terms drop out of the update formulas entirely.
                        string outAdjust = "";
                        string amountAdjust = "";
                        string inAdjust = "";
                        // With SokoHanei on, three PActTbl joins are added. Incoming and amount
                        // are grouped by HOKAN, and outgoing is grouped by MOTO and matched to the
                        // snapshot's HOKAN. The amount term multiplies the quantity by
                        // zo.ASUMPRICE.
                        if (DisplaySettings.SokoHanei)
                        {
                            outAdjust = "+" + Database.NullFunc0("souout_pa.SUM_JITU0");
                            amountAdjust = "+" + Database.NullFunc0("(sougaku_pa.SUM_JITU0) * (zo.ASUMPRICE)");
                            inAdjust = "+" + Database.NullFunc0("souin_pa.SUM_JITU0");
                            joinSql = joinSql + "left outer join ( select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.PActTbl
                                + " where FDATE >= " + periodStart
                                + " group by CODE,HOKAN ) souin_pa on zo.CODE=souin_pa.CODE and zo.HOKAN=souin_pa.HOKAN  and zo.Y4MMDD=" + monthValue
                                + "left outer join(select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.PActTbl
                                + " where FDATE >= " + periodStart
                                + " group by CODE,HOKAN) sougaku_pa on zo.CODE=sougaku_pa.CODE and zo.HOKAN=sougaku_pa.HOKAN  and zo.Y4MMDD=" + monthValue
                                + "left outer join ( select CODE,MOTO,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.PActTbl
                                + " where FDATE >= " + periodStart
                                + " group by CODE, MOTO) souout_pa on zo.CODE=souout_pa.CODE and zo.HOKAN=souout_pa.MOTO  and zo.Y4MMDD=" + monthValue;
                        }

                        // The kind list is rebuilt from jSeikiHaneiKubu for the RActTbl outgoing
                        // join, with R added when SonotaHaneiJ is on.
                        kubun = AlneNix.AppGlobals.jSeikiHaneiKubu;
                        if (DisplaySettings.SonotaHaneiJ)
                        {
                            kubun = kubun + "," + Database.MojiIns("R");
                        }
                        joinSql = joinSql + "left outer join(select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.RActTbl
                            + " where (AKUBU in(" + kubun + ")) and FDATE >= " + periodStart
                            + "group by CODE, HOKAN) souout_ra on zo.CODE=souout_ra.CODE and zo.HOKAN=souout_ra.HOKAN  and zo.Y4MMDD=" + monthValue;

                        // With SonotaHanei on, a fourth outgoing source from SActTbl with the
                        // kinds N, B and U is added to the outgoing total. Otherwise the term
                        // stays empty.
                        string otherOutAdjust = "";
                        if (DisplaySettings.SonotaHanei)
                        {
                            kubun = Database.MojiIns("N") + "," + Database.MojiIns("B") + "," + Database.MojiIns("U");
                            joinSql = joinSql + "left outer join(select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.SActTbl
                                + " where (AKUBU in(" + kubun + ")) and FDATE >= " + periodStart
                                + "group by CODE, HOKAN) souout_sa on zo.CODE=souout_sa.CODE and zo.HOKAN=souout_sa.HOKAN  and zo.Y4MMDD=" + monthValue;
                            otherOutAdjust = "+" + Database.NullFunc0("souout_sa.SUM_JITU0");
                        }

                        // The HActTbl outgoing join uses SeikiHaneiKubu plus H, and also T, F and
                        // C when SonotaHanei is on.
                        kubun = AlneNix.AppGlobals.SeikiHaneiKubu + "," + Database.MojiIns("H");
                        if (DisplaySettings.SonotaHanei)
                        {
                            kubun = kubun + "," + Database.MojiIns("T") + "," + Database.MojiIns("F") + "," + Database.MojiIns("C");
                        }
                        // Every join is a left outer join, and every sum goes through NullFunc0. A
                        // snapshot row with no movements since the period start is therefore
                        // reduced by zero and stays unchanged.
                        joinSql = joinSql + "left outer join( select CODE,HOKAN,sum(JITU0) as SUM_JITU0 from " + AlneNix.AppStartup.HActTbl
                            + " where (AKUBU in(" + kubun + ") and FDATE >= " + periodStart
                            + ") group by CODE,HOKAN) souout_ha on zo.CODE=souout_ha.CODE and zo.HOKAN=souout_ha.HOKAN and zo.Y4MMDD=" + monthValue;

                        // The adjustment is written as an UPDATE with a FROM join here. The Oracle
                        // branch uses a correlated subquery instead. For any other DB type, the
                        // snapshot keeps the raw copied values. For example, SOUSUUIN 100 with 30
                        // from souin_sa and 5 from souin_pa becomes 100 − (30 + 5) = 65.
                        if (AlneNix.AppStartup.LedgerDb.DBType == AlneNix.TDBType.MSSQLType)
                        {
                            Database.ExeSQL("update " + oldTable
                                + " set SOUSUUIN=( SOUSUUIN -(" + Database.NullFunc0("(souin_sa.SUM_JITU0)") + inAdjust
                                + ")),SOUKINGAKU= (SOUKINGAKU -(" + Database.NullFunc0("sougaku_sa.SUM_KINGAKU") + amountAdjust
                                + ")),SOUSUUOUT=   (SOUSUUOUT -(" + Database.NullFunc0("souout_ra.SUM_JITU0") + outAdjust + "+" + Database.NullFunc0("souout_ha.SUM_JITU0") + otherOutAdjust + "))"
                                + Database.SetInputDate(false) + " " + joinSql + " where Y4MMDD=" + monthValue);
                        }
                        else if (AlneNix.AppStartup.LedgerDb.DBType == AlneNix.TDBType.OracleType)
                        {
                            // Oracle sets the five columns as one tuple from a subquery tied back
                            // to each row by CODE and HOKAN. This includes INPUTDATE and
                            // INPUTUSER, which the MSSQL branch sets through SetInputDate.
                            Database.ExeSQL("update " + oldTable
                                + " Set (SOUSUUIN,SOUKINGAKU,SOUSUUOUT,INPUTDATE,INPUTUSER) =  (select  SOUSUUIN - (" + Database.NullFunc0("souin_sa.SUM_JITU0 ") + inAdjust
                                + ") as SOUSUUIN_CALC,SOUKINGAKU - (" + Database.NullFunc0("sougaku_sa.SUM_KINGAKU") + amountAdjust
                                + ") as SOUKINGAKU_CALC,SOUSUUOUT - (" + Database.NullFunc0("souout_ra.SUM_JITU0") + outAdjust + "+" + Database.NullFunc0("souout_ha.SUM_JITU0") + otherOutAdjust
                                + ") as SOUSUUOUT_CALC   ," + Database.KakkoF(Database.TodayInputDate(false, false)) + "," + Database.MojiIns(AlneNix.AppGlobals.MyUserID)
                                + " " + joinSql + " where Y4MMDD=" + monthValue
                                + " and " + oldTable + ".CODE=zo.CODE and " + oldTable + ".HOKAN=zo.HOKAN ) where Y4MMDD=" + monthValue);
                        }
                        // The log line is written only when the insert reported success.
                        AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(25101) + month, true);
                    }
                }
                // The method's own transaction is committed only on the standalone path. Inside
                // OnExecuteClick, the outer transaction is committed later.
                if (useTransaction)
                {
                    Database.EndTrans("MakeZOld");
                }
            }
            catch (System.Exception ex)
            {
                // With its own transaction, a failure is rolled back here. Otherwise it is
                // rethrown so the single shared transaction in OnExecuteClick can be rolled back.
                if (useTransaction)
                {
                    Database.RBTransErr("MakeZOld", ex);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                Dialogs.ResetTempCommandTimeout(timeout);
            }
        }

        /// <summary>
        /// 入力された期間を設定に保存する
        /// </summary>
        private void SaveDateRange(string startDate, string endDate, bool useTransaction)
        {
            // The two parameters are only validated. The values actually saved come from the four
            // Input boxes, and the start and end parameters receive values from the current-period
            // Input boxes.
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                // Both dates must be valid and non-empty. Standalone, a failure shows a message
                // and returns. Inside the shared transaction, Err.Exit is called before the
                // message.
                if (!Dialogs.IsDate(startDate, false, true) || !Dialogs.IsDate(endDate, false, true)
                    || AlneNix.TextExtensions.isNull(startDate) || AlneNix.TextExtensions.isNull(endDate))
                {
                    if (!useTransaction) AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(39410));
                    Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(39410), null, null);
                    return;
                }
                // The mouse state set by MouseH is reset by MouseD in the finally block, including
                // on the early return above.
                Dialogs.MouseH();
                Dialogs.SetTempCommandTimeout(out timeout);
                if (useTransaction)
                {
                    Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35062), false);
                }
                // The Input boxes are written into DisplaySettings first, and the Display boxes
                // are then refreshed from DisplaySettings. This keeps the screen in line with the
                // stored settings.
                DisplaySettings.ZengetuStartDate = ZengetuStartInput._StrVal;
                DisplaySettings.ZengetuEndDate = ZengetuEndInput._StrVal;
                DisplaySettings.TogetuStartDate = TogetuStartInput._StrVal;
                DisplaySettings.TogetuEndDate = TogetuEndInput._StrVal;
                ZengetuStartDisplay._StrVal = DisplaySettings.ZengetuStartDate;
                ZengetuEndDisplay._StrVal = DisplaySettings.ZengetuEndDate;
                TogetuStartDisplay._StrVal = DisplaySettings.TogetuStartDate;
                TogetuEndDisplay._StrVal = DisplaySettings.TogetuEndDate;
                if (useTransaction)
                {
                    Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35062));
                }
            }
            catch (System.Exception ex) when (useTransaction)
            {
                // The catch filter means only standalone calls handle errors here. With
                // useTransaction false there is no matching catch, so the exception reaches
                // OnExecuteClick, which rolls back.
                if (useTransaction)
                {
                    Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35062), ex);
                }
            }
            finally
            {
                // The timeout and the mouse state are restored on every path.
                Dialogs.ResetTempCommandTimeout(timeout);
                Dialogs.MouseD();
            }
        }

        /// <summary>
        /// 期間を当日の月を今月として初期化する
        /// </summary>
        private void ResetDefaultDateRange(bool useTransaction)
        {
            // This resets both periods from today's date. Unlike SaveDateRange, it ignores the
            // Input boxes.
            int timeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                AlneNix.AppGlobals.CommandTimeout = timeout;
                if (useTransaction)
                {
                    Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35062), false);
                }
                // The current period runs from the first six characters of Today19S plus "011" to
                // those six characters plus MaxDay plus "z". For example, if those characters are
                // "202403" and MaxDay returns 31, the period is "202403011" to "20240331z".
                string togetuStart = AlneNix.TextExtensions.Substr(AlneNix.AppGlobals.Today19S, 0, 6) + "011";
                string togetuEnd = AlneNix.TextExtensions.Substr(AlneNix.AppGlobals.Today19S, 0, 6);
                togetuEnd = togetuEnd + Dialogs.MaxDay(togetuEnd).ToString() + "z";
                string zengetuStart = togetuStart;
                string zengetuEnd = togetuEnd;
                // The previous period is derived from the new current period by CalcZengetuDate,
                // working on copies through ref.
                Dialogs.CalcZengetuDate(ref zengetuStart, ref zengetuEnd);
                DisplaySettings.ZengetuStartDate = zengetuStart;
                DisplaySettings.ZengetuEndDate = zengetuEnd;
                // DisplaySettings is written first and the Display boxes are refreshed from it,
                // the same order used in SaveDateRange.
                DisplaySettings.TogetuStartDate = togetuStart;
                DisplaySettings.TogetuEndDate = togetuEnd;
                ZengetuStartDisplay._StrVal = DisplaySettings.ZengetuStartDate;
                ZengetuEndDisplay._StrVal = DisplaySettings.ZengetuEndDate;
                TogetuStartDisplay._StrVal = DisplaySettings.TogetuStartDate;
                TogetuEndDisplay._StrVal = DisplaySettings.TogetuEndDate;
                if (useTransaction)
                {
                    Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35062));
                }
            }
            catch (System.Exception ex)
            {
                if (useTransaction)
                {
                    Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35062), ex);
                }
            }
            finally
            {
                Dialogs.ResetTempCommandTimeout(timeout);
            }
        }

        /// <summary>
        /// 月締め実行
        /// </summary>
        private void OnExecuteClick(object sender, System.EventArgs e)
        {
            // The run stops when ExistAnotherUser reports another user, before any prompt appears.
            if (Dialogs.ExistAnotherUser(true, "", false))
            {
                return;
            }
            // This measures how far the new start lies after today. For example, a start 25 days
            // ahead gives 25, which is 20 or more, so the warning naming the new period is shown.
            // If the dialog returns true, the run stops. If the converted value does not parse as
            // an integer, no warning appears.
            System.TimeSpan span = AlneNix.AppStartup.Ui.YYYYMMDDSToTDateTime(TogetuStartInput._StrVal) - AlneNix.AppStartup.Ui.YYYYMMDDSToTDateTime(AlneNix.AppGlobals.Today19S);
            int days = 0;
            if (int.TryParse(Dialogs.ConvS(span.TotalDays, false), out days) && days >= 20
                && Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(55128) + "\r\n" + AlneNix.MessageTranslator.TransMsg(55129) + TogetuStartInput._StrVal + AlneNix.MessageTranslator.TransMsg(55130) + TogetuEndInput._StrVal, null))
            {
                return;
            }
            // Even when the date check passes, the closing must still be confirmed before any data
            // changes.
            if (!Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39411), null))
            {
                return;
            }
            string transName = AlneNix.MessageTranslator.TransMsg(4444);
            try
            {
                // The database and ConfigReader transactions share one name. They are opened
                // before the three steps and committed only after all three succeed.
                Database.BeginTrans(transName, true);
                ConfigReader.BeginTrans(transName, true);
                // The steps run with useTransaction false, so any exception propagates to the
                // catch below and the whole closing is rolled back together.
                SaveDateRange(TogetuStartInput._StrVal, TogetuEndInput._StrVal, false);
                // The snapshot must come before DeleteStockRecords, because it copies the stock
                // counters that the next step sets to zero. It also relies on the new period start
                // that SaveDateRange has just stored.
                MakeOldRecords(TargetMonthInput._StrVal, false);
                // The monthly counters are zeroed last, after the snapshot holds the closing
                // values.
                DeleteStockRecords(false);
                Database.EndTrans(transName);
                ConfigReader.EndTrans(transName);
                // The button stays disabled after success until ToggleTogetuPanel reopens the
                // panel and recalculates, which prevents a second run on the same proposed
                // periods.
                dPnlTogetu.BtnDo.Enabled = false;
                Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg + "\r\n" + Caption, null, null);
            }
            catch (System.Exception ex)
            {
                // The rollback calls come first, and the Display boxes are then refilled from
                // DisplaySettings, so the screen shows the settings as they stand after the
                // rollback calls.
                ConfigReader.RBTrans(transName);
                AlneNix.AppStartup.Pipeline.ResetSetAll();
                Database.RBTransErr(transName, ex);
                ZengetuStartDisplay._StrVal = DisplaySettings.ZengetuStartDate;
                ZengetuEndDisplay._StrVal = DisplaySettings.ZengetuEndDate;
                TogetuStartDisplay._StrVal = DisplaySettings.TogetuStartDate;
                TogetuEndDisplay._StrVal = DisplaySettings.TogetuEndDate;
            }
        }

        /// <summary>
        /// This saves the proposed periods alone, in their own transaction, after the other-user
        /// check and a confirmation. Any error is rolled back inside SaveDateRange.
        /// </summary>
        private void OnSaveRangeClick(object sender, System.EventArgs e)
        {
            if (Dialogs.ExistAnotherUser(true, "", false))
            {
                return;
            }
            if (!Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39412), null))
            {
                return;
            }
            // With useTransaction true, SaveDateRange commits or rolls back by itself, so nothing
            // here needs its own try block.
            SaveDateRange(TogetuStartInput._StrVal, TogetuEndInput._StrVal, true);
            Dialogs.MsgEnd(null, null, null);
        }

        /// <summary>
        /// This builds the history snapshot for TargetMonthInput alone, using the period start
        /// already saved in DisplaySettings.
        /// </summary>
        private void OnMakeOldClick(object sender, System.EventArgs e)
        {
            if (Dialogs.ExistAnotherUser(true, "", false))
            {
                return;
            }
            if (!Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39413) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39414), null))
            {
                return;
            }
            // MakeOldRecords opens, commits or rolls back its own MakeZOld transaction on this
            // path.
            MakeOldRecords(TargetMonthInput._StrVal, true);
            Dialogs.MsgEnd(null, null, null);
        }

        /// <summary>
        /// This zeroes the monthly stock counters alone, after the other-user check and a
        /// confirmation.
        /// </summary>
        private void OnDeleteStockClick(object sender, System.EventArgs e)
        {
            if (Dialogs.ExistAnotherUser(true, "", false))
            {
                return;
            }
            if (!Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39444), null))
            {
                return;
            }
            // With useTransaction true, failures are rolled back inside DeleteStockRecords and are
            // not rethrown to this handler.
            DeleteStockRecords(true);
            Dialogs.MsgEnd(null, null, null);
        }
    }
}
