namespace OrderEntry
{
    // The designer part of DateRangeForm (月締め処理メニュー), written for this build: the form's own
    // parts declare the controls and their handlers but had no InitializeComponent. It creates the
    // controls that the code uses and the ones that carry its handlers, in a plain layout; texts
    // are left empty where the code sets none.
    partial class DateRangeForm
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ContentPanel = new LockOverlay();
            this.MainTabs = new System.Windows.Forms.TabControl();
            this.DetailTab = new System.Windows.Forms.TabPage();
            this.StartDateBoxA = new MacroButton2();
            this.StartDateBoxB = new MacroButton2();
            this.StartDateBoxC = new MacroButton2();
            this.StartDateBoxD = new MacroButton2();
            this.StartDateBoxE = new MacroButton2();
            this.ActionBoxA = new MacroButton2();
            this.ActionBoxB = new MacroButton2();
            this.HeaderBox = new MacroButton2();
            this.InfoBoxD = new MacroButton2();
            this.InternalTouBox = new MacroButton2();
            this.SummaryTab = new System.Windows.Forms.TabPage();
            this.MainRadioGroup = new RadioButtonGroup();
            this.SubRadioGroup = new RadioButtonGroup();
            this.FourthChoice = new RadioButtonGroup();
            this.SummaryBoxA = new MacroButton2();
            this.SummaryBoxB = new MacroButton2();
            this.SettingsTab = new System.Windows.Forms.TabPage();
            this.TimeRadioGroup = new RadioButtonGroup();
            this.SettingsBoxA = new MacroButton2();
            this.SettingsBoxB = new MacroButton2();
            this.dPnlTogetu = new TransactionPanel();
            this.ZengetuStartDisplay = new TextBoxWithLabel();
            this.ZengetuEndDisplay = new TextBoxWithLabel();
            this.TogetuStartDisplay = new TextBoxWithLabel();
            this.TogetuEndDisplay = new TextBoxWithLabel();
            this.ZengetuStartInput = new TextBoxWithLabel();
            this.ZengetuEndInput = new TextBoxWithLabel();
            this.TogetuStartInput = new TextBoxWithLabel();
            this.TogetuEndInput = new TextBoxWithLabel();
            this.TargetMonthInput = new TextBoxWithLabel();
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.InfoBox = new MacroButton2();
            this.InfoBoxB = new MacroButton2();
            this.TeikaHouPanel = new TransactionPanel();
            this.PeriodCombo = new TComboBox();
            this.PeriodText = new TTextBox();
            this.MonthCombo = new TComboBox();
            this.ModeLabel = new System.Windows.Forms.Label();
            this.TeikaHouInputPanel = new System.Windows.Forms.Panel();
            this.TeikaHouDateBox = new TextBoxWithLabel();
            this.TeikaHouStartBox = new MacroButton2();
            this.TeikaHouEndBox = new MacroButton2();
            this.TeikaHouMonthBox = new MacroButton2();
            this.TeikaHouAmountBoxA = new MacroButton2();
            this.TeikaHouAmountBoxB = new MacroButton2();
            this.TeikaHouValueBoxA = new MacroButton2();
            this.TeikaHouValueBoxB = new MacroButton2();
            this.LeftInputPanel = new System.Windows.Forms.Panel();
            this.LeftDateBox = new BindingCheckBox();
            this.LeftValueBoxA = new MacroButton2();
            this.LeftDateBoxB = new BindingCheckBox();
            this.LeftValueBoxB = new MacroButton2();
            this.RightInputPanel = new System.Windows.Forms.Panel();
            this.RightDateBox = new BindingCheckBox();
            this.RightValueBoxA = new MacroButton2();
            this.RightDateBoxB = new BindingCheckBox();
            this.RightValueBoxB = new MacroButton2();
            this.PeriodPanel = new System.Windows.Forms.Panel();
            this.PeriodBoxA = new MacroButton2();
            this.PeriodBoxB = new MacroButton2();
            this.PnlDeleteLog = new TransactionPanel();
            this.DeleteLogText = new TTextBox();
            this.DateCalendar = new System.Windows.Forms.MonthCalendar();
            this.DeleteAllCheck = new MacroButton2();
            this.DeleteLogBoxA = new MacroButton2();
            this.DeleteLogBoxB = new MacroButton2();
            this.InfoPanelB = new TransactionPanel();
            this.InfoInputB = new TextBoxWithLabel();
            this.EndDateInput = new TextBoxWithLabel();
            this.CaptionedDateBoxA = new EditDbControl();
            this.EighthChoice = new RadioButtonGroup();
            this.RateSelector = new RadioButtonGroup();
            this.InfoBoxC = new MacroButton2();
            this.ExchangePanel = new TransactionPanel();
            this.ExchangeStartInput = new TextBoxWithLabel();
            this.ExchangeEndInput = new TextBoxWithLabel();
            this.CaptionedDateBoxB = new EditDbControl();
            this.FifthChoice = new RadioButtonGroup();
            this.InfoBoxE = new MacroButton2();
            this.CloseOldPanel = new TransactionPanel();
            this.NoteLabelI = new System.Windows.Forms.Label();
            this.NoteTextA = new TTextBox();
            this.NoteTextB = new TTextBox();
            this.FromDateText = new TTextBox();
            this.ToDateText = new TTextBox();
            this.NoteDateBoxC = new BindingCheckBox();
            this.NoteDateBoxB = new BindingCheckBox();
            this.NoteDateBoxA = new BindingCheckBox();
            this.DateContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InfoActionButton = new MacroMenuItem();
            this.ContextActionA = new MacroMenuItem();
            this.ContextActionB = new MacroMenuItem();
            this.ContextActionC = new MacroMenuItem();
            this.ContextActionD = new MacroMenuItem();
            this.ContentPanel.SuspendLayout();
            this.MainTabs.SuspendLayout();
            this.DetailTab.SuspendLayout();
            this.SummaryTab.SuspendLayout();
            this.SettingsTab.SuspendLayout();
            this.dPnlTogetu.SuspendLayout();
            this.InfoPanel.SuspendLayout();
            this.TeikaHouPanel.SuspendLayout();
            this.TeikaHouInputPanel.SuspendLayout();
            this.LeftInputPanel.SuspendLayout();
            this.RightInputPanel.SuspendLayout();
            this.PeriodPanel.SuspendLayout();
            this.PnlDeleteLog.SuspendLayout();
            this.InfoPanelB.SuspendLayout();
            this.ExchangePanel.SuspendLayout();
            this.CloseOldPanel.SuspendLayout();
            this.DateContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel._CanClose = true;
            this.ContentPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.ContentPanel._HeaderText = Caption;
            this.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContentPanel.Controls.Add(this.MainTabs);
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.MinimumSize = new System.Drawing.Size(100, 100);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(640, 480);
            this.ContentPanel.TabIndex = 0;
            this.ContentPanel.Visible = false;
            // 
            // MainTabs
            // 
            this.MainTabs.Controls.Add(this.DetailTab);
            this.MainTabs.Controls.Add(this.SummaryTab);
            this.MainTabs.Controls.Add(this.SettingsTab);
            this.MainTabs.Location = new System.Drawing.Point(2, 30);
            this.MainTabs.Name = "MainTabs";
            this.MainTabs.SelectedIndex = 0;
            this.MainTabs.Size = new System.Drawing.Size(634, 445);
            this.MainTabs.TabIndex = 0;
            this.MainTabs.SelectedIndexChanged += new System.EventHandler(this.SetButtonHints);
            // 
            // DetailTab
            // 
            this.DetailTab.Controls.Add(this.StartDateBoxA);
            this.DetailTab.Controls.Add(this.StartDateBoxB);
            this.DetailTab.Controls.Add(this.StartDateBoxC);
            this.DetailTab.Controls.Add(this.StartDateBoxD);
            this.DetailTab.Controls.Add(this.StartDateBoxE);
            this.DetailTab.Controls.Add(this.ActionBoxA);
            this.DetailTab.Controls.Add(this.ActionBoxB);
            this.DetailTab.Controls.Add(this.HeaderBox);
            this.DetailTab.Controls.Add(this.InfoBoxD);
            this.DetailTab.Controls.Add(this.InternalTouBox);
            this.DetailTab.Location = new System.Drawing.Point(4, 22);
            this.DetailTab.Name = "DetailTab";
            this.DetailTab.Padding = new System.Windows.Forms.Padding(3);
            this.DetailTab.Size = new System.Drawing.Size(626, 419);
            this.DetailTab.TabIndex = 0;
            this.DetailTab.Text = AlneNix.MessageTranslator.TransMsg(29473);
            this.DetailTab.UseVisualStyleBackColor = true;
            // 
            // StartDateBoxA
            // 
            this.StartDateBoxA.Location = new System.Drawing.Point(20, 20);
            this.StartDateBoxA.Name = "StartDateBoxA";
            this.StartDateBoxA.Size = new System.Drawing.Size(150, 23);
            this.StartDateBoxA.TabIndex = 0;
            this.StartDateBoxA.Text = AlneNix.MessageTranslator.TransMsg(25046);
            this.StartDateBoxA.UseVisualStyleBackColor = true;
            this.StartDateBoxA.Click += new System.EventHandler(this.ToggleTogetuPanel);
            // 
            // StartDateBoxB
            // 
            this.StartDateBoxB.Location = new System.Drawing.Point(20, 50);
            this.StartDateBoxB.Name = "StartDateBoxB";
            this.StartDateBoxB.Size = new System.Drawing.Size(150, 23);
            this.StartDateBoxB.TabIndex = 1;
            this.StartDateBoxB.Text = AlneNix.MessageTranslator.TransMsg(24274);
            this.StartDateBoxB.UseVisualStyleBackColor = true;
            this.StartDateBoxB.Click += new System.EventHandler(this.ToggleTeikaHouPanel);
            // 
            // StartDateBoxC
            // 
            this.StartDateBoxC.Location = new System.Drawing.Point(20, 80);
            this.StartDateBoxC.Name = "StartDateBoxC";
            this.StartDateBoxC.Size = new System.Drawing.Size(150, 23);
            this.StartDateBoxC.TabIndex = 2;
            this.StartDateBoxC.Text = AlneNix.MessageTranslator.TransMsg(45134);
            this.StartDateBoxC.UseVisualStyleBackColor = true;
            this.StartDateBoxC.Click += new System.EventHandler(this.OpenSummaryPanel);
            // 
            // StartDateBoxD
            // 
            this.StartDateBoxD.Location = new System.Drawing.Point(20, 110);
            this.StartDateBoxD.Name = "StartDateBoxD";
            this.StartDateBoxD.Size = new System.Drawing.Size(150, 23);
            this.StartDateBoxD.TabIndex = 3;
            this.StartDateBoxD.Text = AlneNix.MessageTranslator.TransMsg(45202);
            this.StartDateBoxD.UseVisualStyleBackColor = true;
            this.StartDateBoxD.Click += new System.EventHandler(this.OpenExchangePanel);
            // 
            // StartDateBoxE
            // 
            this.StartDateBoxE.Location = new System.Drawing.Point(20, 140);
            this.StartDateBoxE.Name = "StartDateBoxE";
            this.StartDateBoxE.Size = new System.Drawing.Size(150, 23);
            this.StartDateBoxE.TabIndex = 4;
            this.StartDateBoxE.Text = AlneNix.MessageTranslator.TransMsg(25055);
            this.StartDateBoxE.UseVisualStyleBackColor = true;
            this.StartDateBoxE.Click += new System.EventHandler(this.OnShowSettingsClick);
            // 
            // ActionBoxA
            // 
            this.ActionBoxA.Location = new System.Drawing.Point(230, 20);
            this.ActionBoxA.Name = "ActionBoxA";
            this.ActionBoxA.Size = new System.Drawing.Size(150, 23);
            this.ActionBoxA.TabIndex = 5;
            this.ActionBoxA.Text = AlneNix.MessageTranslator.TransMsg(29472);
            this.ActionBoxA.UseVisualStyleBackColor = true;
            this.ActionBoxA.Click += new System.EventHandler(this.RunMonthEndProcess);
            // 
            // ActionBoxB
            // 
            this.ActionBoxB.Location = new System.Drawing.Point(230, 50);
            this.ActionBoxB.Name = "ActionBoxB";
            this.ActionBoxB.Size = new System.Drawing.Size(150, 23);
            this.ActionBoxB.TabIndex = 6;
            this.ActionBoxB.Text = AlneNix.MessageTranslator.TransMsg(33735);
            this.ActionBoxB.UseVisualStyleBackColor = true;
            this.ActionBoxB.Click += new System.EventHandler(this.RunNewCalendarProcess);
            // 
            // HeaderBox
            // 
            this.HeaderBox.Location = new System.Drawing.Point(230, 80);
            this.HeaderBox.Name = "HeaderBox";
            this.HeaderBox.Size = new System.Drawing.Size(150, 23);
            this.HeaderBox.TabIndex = 7;
            this.HeaderBox.Text = AlneNix.MessageTranslator.TransMsg(23891);
            this.HeaderBox.UseVisualStyleBackColor = true;
            this.HeaderBox.Click += new System.EventHandler(this.SnapshotButtonClick);
            // 
            // InfoBoxD
            // 
            this.InfoBoxD.Location = new System.Drawing.Point(230, 110);
            this.InfoBoxD.Name = "InfoBoxD";
            this.InfoBoxD.Size = new System.Drawing.Size(150, 23);
            this.InfoBoxD.TabIndex = 8;
            this.InfoBoxD.Text = AlneNix.MessageTranslator.TransMsg(25047);
            this.InfoBoxD.UseVisualStyleBackColor = true;
            this.InfoBoxD.Click += new System.EventHandler(this.OnClearTotalClick);
            // 
            // InternalTouBox
            // 
            this.InternalTouBox.Location = new System.Drawing.Point(230, 140);
            this.InternalTouBox.Name = "InternalTouBox";
            this.InternalTouBox.Size = new System.Drawing.Size(150, 23);
            this.InternalTouBox.TabIndex = 9;
            this.InternalTouBox.Text = AlneNix.MessageTranslator.TransMsg(39163);
            this.InternalTouBox.UseVisualStyleBackColor = true;
            this.InternalTouBox.Click += new System.EventHandler(this.OpenDeleteLogPanel);
            // 
            // SummaryTab
            // 
            this.SummaryTab.Controls.Add(this.MainRadioGroup);
            this.SummaryTab.Controls.Add(this.SubRadioGroup);
            this.SummaryTab.Controls.Add(this.FourthChoice);
            this.SummaryTab.Controls.Add(this.SummaryBoxA);
            this.SummaryTab.Controls.Add(this.SummaryBoxB);
            this.SummaryTab.Location = new System.Drawing.Point(4, 22);
            this.SummaryTab.Name = "SummaryTab";
            this.SummaryTab.Padding = new System.Windows.Forms.Padding(3);
            this.SummaryTab.Size = new System.Drawing.Size(626, 419);
            this.SummaryTab.TabIndex = 1;
            this.SummaryTab.UseVisualStyleBackColor = true;
            // 
            // MainRadioGroup
            // 
            this.MainRadioGroup._Caption = "";
            this.MainRadioGroup._Items = AlneNix.MessageTranslator.TransMsg(29447) + "," + AlneNix.MessageTranslator.TransMsg(29449) + "," + AlneNix.MessageTranslator.TransMsg(29451) + "," + AlneNix.MessageTranslator.TransMsg(29452) + "," + AlneNix.MessageTranslator.TransMsg(29455);
            this.MainRadioGroup._PropertyName = "";
            this.MainRadioGroup._UseSSBinding = false;
            this.MainRadioGroup.Location = new System.Drawing.Point(10, 10);
            this.MainRadioGroup.Name = "MainRadioGroup";
            this.MainRadioGroup.Size = new System.Drawing.Size(180, 150);
            this.MainRadioGroup.TabIndex = 0;
            this.MainRadioGroup.TabStop = false;
            // 
            // SubRadioGroup
            // 
            this.SubRadioGroup._Caption = "";
            this.SubRadioGroup._Items = AlneNix.MessageTranslator.TransMsg(29457) + "," + AlneNix.MessageTranslator.TransMsg(29460) + "," + AlneNix.MessageTranslator.TransMsg(29457) + AlneNix.MessageTranslator.TransMsg(29460);
            this.SubRadioGroup._PropertyName = "";
            this.SubRadioGroup._UseSSBinding = false;
            this.SubRadioGroup.Location = new System.Drawing.Point(200, 10);
            this.SubRadioGroup.Name = "SubRadioGroup";
            this.SubRadioGroup.Size = new System.Drawing.Size(180, 100);
            this.SubRadioGroup.TabIndex = 1;
            this.SubRadioGroup.TabStop = false;
            // 
            // FourthChoice
            // 
            this.FourthChoice._Caption = "";
            this.FourthChoice._Items = AlneNix.MessageTranslator.TransMsg(42607) + "," + AlneNix.MessageTranslator.TransMsg(42608) + "," + AlneNix.MessageTranslator.TransMsg(42607) + AlneNix.MessageTranslator.TransMsg(42608);
            this.FourthChoice._PropertyName = "";
            this.FourthChoice._UseSSBinding = false;
            this.FourthChoice.Location = new System.Drawing.Point(390, 10);
            this.FourthChoice.Name = "FourthChoice";
            this.FourthChoice.Size = new System.Drawing.Size(180, 100);
            this.FourthChoice.TabIndex = 2;
            this.FourthChoice.TabStop = false;
            // 
            // SummaryBoxA
            // 
            this.SummaryBoxA.Location = new System.Drawing.Point(200, 130);
            this.SummaryBoxA.Name = "SummaryBoxA";
            this.SummaryBoxA.Size = new System.Drawing.Size(150, 23);
            this.SummaryBoxA.TabIndex = 3;
            this.SummaryBoxA.Text = AlneNix.MessageTranslator.TransMsg(30041);
            this.SummaryBoxA.UseVisualStyleBackColor = true;
            this.SummaryBoxA.Click += new System.EventHandler(this.OnOpenSelectedItemClick);
            // 
            // SummaryBoxB
            // 
            this.SummaryBoxB.Location = new System.Drawing.Point(390, 130);
            this.SummaryBoxB.Name = "SummaryBoxB";
            this.SummaryBoxB.Size = new System.Drawing.Size(150, 23);
            this.SummaryBoxB.TabIndex = 4;
            this.SummaryBoxB.Text = AlneNix.MessageTranslator.TransMsg(3852);
            this.SummaryBoxB.UseVisualStyleBackColor = true;
            this.SummaryBoxB.Click += new System.EventHandler(this.OnApplyPriceClick);
            // 
            // SettingsTab
            // 
            this.SettingsTab.Controls.Add(this.TimeRadioGroup);
            this.SettingsTab.Controls.Add(this.SettingsBoxA);
            this.SettingsTab.Controls.Add(this.SettingsBoxB);
            this.SettingsTab.Location = new System.Drawing.Point(4, 22);
            this.SettingsTab.Name = "SettingsTab";
            this.SettingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.SettingsTab.Size = new System.Drawing.Size(626, 419);
            this.SettingsTab.TabIndex = 2;
            this.SettingsTab.UseVisualStyleBackColor = true;
            // 
            // TimeRadioGroup
            // 
            this.TimeRadioGroup._Caption = "";
            this.TimeRadioGroup._Items = AlneNix.MessageTranslator.TransMsg(35078) + "," + AlneNix.MessageTranslator.TransMsg(35080);
            this.TimeRadioGroup._PropertyName = "";
            this.TimeRadioGroup._UseSSBinding = false;
            this.TimeRadioGroup.Location = new System.Drawing.Point(10, 10);
            this.TimeRadioGroup.Name = "TimeRadioGroup";
            this.TimeRadioGroup.Size = new System.Drawing.Size(180, 80);
            this.TimeRadioGroup.TabIndex = 0;
            this.TimeRadioGroup.TabStop = false;
            // 
            // SettingsBoxA
            // 
            this.SettingsBoxA.Location = new System.Drawing.Point(200, 10);
            this.SettingsBoxA.Name = "SettingsBoxA";
            this.SettingsBoxA.Size = new System.Drawing.Size(150, 23);
            this.SettingsBoxA.TabIndex = 1;
            this.SettingsBoxA.Text = AlneNix.MessageTranslator.TransMsg(13056);
            this.SettingsBoxA.UseVisualStyleBackColor = true;
            this.SettingsBoxA.Click += new System.EventHandler(this.OnOpenCostFormClick);
            // 
            // SettingsBoxB
            // 
            this.SettingsBoxB.Location = new System.Drawing.Point(200, 40);
            this.SettingsBoxB.Name = "SettingsBoxB";
            this.SettingsBoxB.Size = new System.Drawing.Size(150, 23);
            this.SettingsBoxB.TabIndex = 2;
            this.SettingsBoxB.Text = AlneNix.MessageTranslator.TransMsg(3852);
            this.SettingsBoxB.UseVisualStyleBackColor = true;
            this.SettingsBoxB.Click += new System.EventHandler(this.OnApplyCostClick);
            // 
            // dPnlTogetu
            // 
            this.dPnlTogetu._CanClose = true;
            this.dPnlTogetu._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.dPnlTogetu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlTogetu.Controls.Add(this.ZengetuStartDisplay);
            this.dPnlTogetu.Controls.Add(this.ZengetuEndDisplay);
            this.dPnlTogetu.Controls.Add(this.TogetuStartDisplay);
            this.dPnlTogetu.Controls.Add(this.TogetuEndDisplay);
            this.dPnlTogetu.Controls.Add(this.ZengetuStartInput);
            this.dPnlTogetu.Controls.Add(this.ZengetuEndInput);
            this.dPnlTogetu.Controls.Add(this.TogetuStartInput);
            this.dPnlTogetu.Controls.Add(this.TogetuEndInput);
            this.dPnlTogetu.Controls.Add(this.TargetMonthInput);
            this.dPnlTogetu.Controls.Add(this.InfoPanel);
            this.dPnlTogetu.ContextMenuStrip = this.DateContextMenu;
            this.dPnlTogetu.Location = new System.Drawing.Point(0, 0);
            this.dPnlTogetu.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlTogetu.Name = "dPnlTogetu";
            this.dPnlTogetu.Size = new System.Drawing.Size(640, 480);
            this.dPnlTogetu.TabIndex = 1;
            this.dPnlTogetu.Visible = false;
            // 
            // ZengetuStartDisplay
            // 
            this.ZengetuStartDisplay.EditorWidth = 120;
            this.ZengetuStartDisplay._Caption = "";
            this.ZengetuStartDisplay._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ZengetuStartDisplay._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ZengetuStartDisplay._PropertyName = "ZengetuStartDate";
            this.ZengetuStartDisplay.Location = new System.Drawing.Point(20, 40);
            this.ZengetuStartDisplay.Name = "ZengetuStartDisplay";
            this.ZengetuStartDisplay.Size = new System.Drawing.Size(280, 20);
            this.ZengetuStartDisplay.TabIndex = 0;
            // 
            // ZengetuEndDisplay
            // 
            this.ZengetuEndDisplay.EditorWidth = 120;
            this.ZengetuEndDisplay._Caption = "";
            this.ZengetuEndDisplay._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ZengetuEndDisplay._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ZengetuEndDisplay._PropertyName = "ZengetuEndDate";
            this.ZengetuEndDisplay.Location = new System.Drawing.Point(320, 40);
            this.ZengetuEndDisplay.Name = "ZengetuEndDisplay";
            this.ZengetuEndDisplay.Size = new System.Drawing.Size(280, 20);
            this.ZengetuEndDisplay.TabIndex = 1;
            // 
            // TogetuStartDisplay
            // 
            this.TogetuStartDisplay.EditorWidth = 120;
            this.TogetuStartDisplay._Caption = "";
            this.TogetuStartDisplay._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TogetuStartDisplay._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TogetuStartDisplay._PropertyName = "TogetuStartDate";
            this.TogetuStartDisplay.Location = new System.Drawing.Point(20, 70);
            this.TogetuStartDisplay.Name = "TogetuStartDisplay";
            this.TogetuStartDisplay.Size = new System.Drawing.Size(280, 20);
            this.TogetuStartDisplay.TabIndex = 2;
            // 
            // TogetuEndDisplay
            // 
            this.TogetuEndDisplay.EditorWidth = 120;
            this.TogetuEndDisplay._Caption = "";
            this.TogetuEndDisplay._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TogetuEndDisplay._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TogetuEndDisplay._PropertyName = "TogetuEndDate";
            this.TogetuEndDisplay.Location = new System.Drawing.Point(320, 70);
            this.TogetuEndDisplay.Name = "TogetuEndDisplay";
            this.TogetuEndDisplay.Size = new System.Drawing.Size(280, 20);
            this.TogetuEndDisplay.TabIndex = 3;
            // 
            // ZengetuStartInput
            // 
            this.ZengetuStartInput.EditorWidth = 120;
            this.ZengetuStartInput._Caption = "";
            this.ZengetuStartInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ZengetuStartInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ZengetuStartInput._PropertyName = "";
            this.ZengetuStartInput._UseSSBinding = false;
            this.ZengetuStartInput.Location = new System.Drawing.Point(20, 110);
            this.ZengetuStartInput.Name = "ZengetuStartInput";
            this.ZengetuStartInput.Size = new System.Drawing.Size(280, 20);
            this.ZengetuStartInput.TabIndex = 4;
            // 
            // ZengetuEndInput
            // 
            this.ZengetuEndInput.EditorWidth = 120;
            this.ZengetuEndInput._Caption = "";
            this.ZengetuEndInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ZengetuEndInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ZengetuEndInput._PropertyName = "";
            this.ZengetuEndInput._UseSSBinding = false;
            this.ZengetuEndInput.Location = new System.Drawing.Point(320, 110);
            this.ZengetuEndInput.Name = "ZengetuEndInput";
            this.ZengetuEndInput.Size = new System.Drawing.Size(280, 20);
            this.ZengetuEndInput.TabIndex = 5;
            // 
            // TogetuStartInput
            // 
            this.TogetuStartInput.EditorWidth = 120;
            this.TogetuStartInput._Caption = "";
            this.TogetuStartInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TogetuStartInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TogetuStartInput._PropertyName = "";
            this.TogetuStartInput._UseSSBinding = false;
            this.TogetuStartInput.Location = new System.Drawing.Point(20, 140);
            this.TogetuStartInput.Name = "TogetuStartInput";
            this.TogetuStartInput.Size = new System.Drawing.Size(280, 20);
            this.TogetuStartInput.TabIndex = 6;
            // 
            // TogetuEndInput
            // 
            this.TogetuEndInput.EditorWidth = 120;
            this.TogetuEndInput._Caption = "";
            this.TogetuEndInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TogetuEndInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TogetuEndInput._PropertyName = "";
            this.TogetuEndInput._UseSSBinding = false;
            this.TogetuEndInput.Location = new System.Drawing.Point(320, 140);
            this.TogetuEndInput.Name = "TogetuEndInput";
            this.TogetuEndInput.Size = new System.Drawing.Size(280, 20);
            this.TogetuEndInput.TabIndex = 7;
            // 
            // TargetMonthInput
            // 
            this.TargetMonthInput.EditorWidth = 120;
            this.TargetMonthInput._Caption = "";
            this.TargetMonthInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TargetMonthInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TargetMonthInput._PropertyName = "";
            this.TargetMonthInput._UseSSBinding = false;
            this.TargetMonthInput.Location = new System.Drawing.Point(20, 170);
            this.TargetMonthInput.Name = "TargetMonthInput";
            this.TargetMonthInput.Size = new System.Drawing.Size(280, 20);
            this.TargetMonthInput.TabIndex = 8;
            // 
            // InfoPanel
            // 
            this.InfoPanel.Controls.Add(this.InfoBox);
            this.InfoPanel.Controls.Add(this.InfoBoxB);
            this.InfoPanel.Location = new System.Drawing.Point(20, 210);
            this.InfoPanel.Name = "PnlSysStart";
            this.InfoPanel.Size = new System.Drawing.Size(600, 60);
            this.InfoPanel.TabIndex = 9;
            this.InfoPanel.Visible = false;
            // 
            // InfoBox
            // 
            this.InfoBox.Location = new System.Drawing.Point(10, 10);
            this.InfoBox.Name = "InfoBox";
            this.InfoBox.Size = new System.Drawing.Size(150, 23);
            this.InfoBox.TabIndex = 0;
            this.InfoBox.Text = AlneNix.MessageTranslator.TransMsg(39416);
            this.InfoBox.UseVisualStyleBackColor = true;
            this.InfoBox.Click += new System.EventHandler(this.OnCloseMonthClick);
            // 
            // InfoBoxB
            // 
            this.InfoBoxB.Location = new System.Drawing.Point(180, 10);
            this.InfoBoxB.Name = "InfoBoxB";
            this.InfoBoxB.Size = new System.Drawing.Size(150, 23);
            this.InfoBoxB.TabIndex = 1;
            this.InfoBoxB.Text = AlneNix.MessageTranslator.TransMsg(39417);
            this.InfoBoxB.UseVisualStyleBackColor = true;
            this.InfoBoxB.Click += new System.EventHandler(this.OnKishoRebuildClick);
            // 
            // TeikaHouPanel
            // 
            this.TeikaHouPanel._CanClose = true;
            this.TeikaHouPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.TeikaHouPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TeikaHouPanel.Controls.Add(this.PeriodCombo);
            this.TeikaHouPanel.Controls.Add(this.PeriodText);
            this.TeikaHouPanel.Controls.Add(this.MonthCombo);
            this.TeikaHouPanel.Controls.Add(this.ModeLabel);
            this.TeikaHouPanel.Controls.Add(this.TeikaHouInputPanel);
            this.TeikaHouPanel.Controls.Add(this.LeftInputPanel);
            this.TeikaHouPanel.Controls.Add(this.RightInputPanel);
            this.TeikaHouPanel.Controls.Add(this.PeriodPanel);
            this.TeikaHouPanel.Location = new System.Drawing.Point(0, 0);
            this.TeikaHouPanel.MinimumSize = new System.Drawing.Size(100, 100);
            this.TeikaHouPanel.Name = "dPnlTeikaHou";
            this.TeikaHouPanel.Size = new System.Drawing.Size(640, 480);
            this.TeikaHouPanel.TabIndex = 2;
            this.TeikaHouPanel.Visible = false;
            // 
            // PeriodCombo
            // 
            this.PeriodCombo.FormattingEnabled = true;
            this.PeriodCombo.Location = new System.Drawing.Point(20, 40);
            this.PeriodCombo.Name = "PeriodCombo";
            this.PeriodCombo.Size = new System.Drawing.Size(120, 20);
            this.PeriodCombo.TabIndex = 0;
            // 
            // PeriodText
            // 
            this.PeriodText.Location = new System.Drawing.Point(160, 40);
            this.PeriodText.Name = "PeriodText";
            this.PeriodText.Size = new System.Drawing.Size(100, 19);
            this.PeriodText.TabIndex = 1;
            // 
            // MonthCombo
            // 
            this.MonthCombo.FormattingEnabled = true;
            this.MonthCombo.Location = new System.Drawing.Point(280, 40);
            this.MonthCombo.Name = "MonthCombo";
            this.MonthCombo.Size = new System.Drawing.Size(120, 20);
            this.MonthCombo.TabIndex = 2;
            // 
            // ModeLabel
            // 
            this.ModeLabel.AutoSize = true;
            this.ModeLabel.Location = new System.Drawing.Point(420, 44);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(0, 12);
            this.ModeLabel.TabIndex = 3;
            // 
            // TeikaHouInputPanel
            // 
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouDateBox);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouStartBox);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouEndBox);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouMonthBox);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouAmountBoxA);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouAmountBoxB);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouValueBoxA);
            this.TeikaHouInputPanel.Controls.Add(this.TeikaHouValueBoxB);
            this.TeikaHouInputPanel.Location = new System.Drawing.Point(20, 70);
            this.TeikaHouInputPanel.Name = "panel3";
            this.TeikaHouInputPanel.Size = new System.Drawing.Size(600, 130);
            this.TeikaHouInputPanel.TabIndex = 4;
            // 
            // TeikaHouDateBox
            // 
            this.TeikaHouDateBox.EditorWidth = 120;
            this.TeikaHouDateBox._Caption = "";
            this.TeikaHouDateBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TeikaHouDateBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TeikaHouDateBox._PropertyName = "";
            this.TeikaHouDateBox._UseSSBinding = false;
            this.TeikaHouDateBox.Location = new System.Drawing.Point(10, 10);
            this.TeikaHouDateBox.Name = "TeikaHouDateBox";
            this.TeikaHouDateBox.Size = new System.Drawing.Size(280, 20);
            this.TeikaHouDateBox.TabIndex = 0;
            // 
            // TeikaHouStartBox
            // 
            this.TeikaHouStartBox.Location = new System.Drawing.Point(10, 40);
            this.TeikaHouStartBox.Name = "TeikaHouStartBox";
            this.TeikaHouStartBox.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouStartBox.TabIndex = 1;
            this.TeikaHouStartBox.Text = AlneNix.MessageTranslator.TransMsg(3159);
            this.TeikaHouStartBox.UseVisualStyleBackColor = true;
            this.TeikaHouStartBox.Click += new System.EventHandler(this.OnAtumiPriceCheckClick);
            // 
            // TeikaHouEndBox
            // 
            this.TeikaHouEndBox.Location = new System.Drawing.Point(170, 40);
            this.TeikaHouEndBox.Name = "TeikaHouEndBox";
            this.TeikaHouEndBox.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouEndBox.TabIndex = 2;
            this.TeikaHouEndBox.Text = AlneNix.MessageTranslator.TransMsg(23965);
            this.TeikaHouEndBox.UseVisualStyleBackColor = true;
            this.TeikaHouEndBox.Click += new System.EventHandler(this.OnClearTeikaClick);
            // 
            // TeikaHouMonthBox
            // 
            this.TeikaHouMonthBox.Location = new System.Drawing.Point(330, 40);
            this.TeikaHouMonthBox.Name = "TeikaHouMonthBox";
            this.TeikaHouMonthBox.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouMonthBox.TabIndex = 3;
            this.TeikaHouMonthBox.Text = AlneNix.MessageTranslator.TransMsg(24094);
            this.TeikaHouMonthBox.UseVisualStyleBackColor = true;
            this.TeikaHouMonthBox.Click += new System.EventHandler(this.OnFromRActClick);
            // 
            // TeikaHouAmountBoxA
            // 
            this.TeikaHouAmountBoxA.Location = new System.Drawing.Point(10, 70);
            this.TeikaHouAmountBoxA.Name = "TeikaHouAmountBoxA";
            this.TeikaHouAmountBoxA.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouAmountBoxA.TabIndex = 4;
            this.TeikaHouAmountBoxA.Text = AlneNix.MessageTranslator.TransMsg(23956);
            this.TeikaHouAmountBoxA.UseVisualStyleBackColor = true;
            this.TeikaHouAmountBoxA.Click += new System.EventHandler(this.OnFromBaikClick);
            // 
            // TeikaHouAmountBoxB
            // 
            this.TeikaHouAmountBoxB.Location = new System.Drawing.Point(170, 70);
            this.TeikaHouAmountBoxB.Name = "TeikaHouAmountBoxB";
            this.TeikaHouAmountBoxB.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouAmountBoxB.TabIndex = 5;
            this.TeikaHouAmountBoxB.Text = AlneNix.MessageTranslator.TransMsg(36720);
            this.TeikaHouAmountBoxB.UseVisualStyleBackColor = true;
            this.TeikaHouAmountBoxB.Click += new System.EventHandler(this.OnSetTeikaTumiClick);
            // 
            // TeikaHouValueBoxA
            // 
            this.TeikaHouValueBoxA.Location = new System.Drawing.Point(330, 70);
            this.TeikaHouValueBoxA.Name = "TeikaHouValueBoxA";
            this.TeikaHouValueBoxA.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouValueBoxA.TabIndex = 6;
            this.TeikaHouValueBoxA.Text = AlneNix.MessageTranslator.TransMsg(24275);
            this.TeikaHouValueBoxA.UseVisualStyleBackColor = true;
            this.TeikaHouValueBoxA.Click += new System.EventHandler(this.OnWriteTeikaSaClick);
            // 
            // TeikaHouValueBoxB
            // 
            this.TeikaHouValueBoxB.Location = new System.Drawing.Point(10, 100);
            this.TeikaHouValueBoxB.Name = "TeikaHouValueBoxB";
            this.TeikaHouValueBoxB.Size = new System.Drawing.Size(150, 23);
            this.TeikaHouValueBoxB.TabIndex = 7;
            this.TeikaHouValueBoxB.Text = AlneNix.MessageTranslator.TransMsg(24271);
            this.TeikaHouValueBoxB.UseVisualStyleBackColor = true;
            this.TeikaHouValueBoxB.Click += new System.EventHandler(this.OnSetLowPriceClick);
            // 
            // LeftInputPanel
            // 
            this.LeftInputPanel.Controls.Add(this.LeftDateBox);
            this.LeftInputPanel.Controls.Add(this.LeftValueBoxA);
            this.LeftInputPanel.Controls.Add(this.LeftDateBoxB);
            this.LeftInputPanel.Controls.Add(this.LeftValueBoxB);
            this.LeftInputPanel.Location = new System.Drawing.Point(20, 210);
            this.LeftInputPanel.Name = "panel4";
            this.LeftInputPanel.Size = new System.Drawing.Size(290, 80);
            this.LeftInputPanel.TabIndex = 5;
            // 
            // LeftDateBox
            // 
            this.LeftDateBox._PropertyName = "";
            this.LeftDateBox._Text = "";
            this.LeftDateBox._UseSSBinding = false;
            this.LeftDateBox.AutoSize = true;
            this.LeftDateBox.Location = new System.Drawing.Point(10, 14);
            this.LeftDateBox.Name = "LeftDateBox";
            this.LeftDateBox.Size = new System.Drawing.Size(15, 14);
            this.LeftDateBox.TabIndex = 0;
            this.LeftDateBox.UseVisualStyleBackColor = true;
            // 
            // LeftValueBoxA
            // 
            this.LeftValueBoxA.Location = new System.Drawing.Point(40, 10);
            this.LeftValueBoxA.Name = "LeftValueBoxA";
            this.LeftValueBoxA.Size = new System.Drawing.Size(150, 23);
            this.LeftValueBoxA.TabIndex = 1;
            this.LeftValueBoxA.Text = AlneNix.MessageTranslator.TransMsg(45986);
            this.LeftValueBoxA.UseVisualStyleBackColor = true;
            this.LeftValueBoxA.Click += new System.EventHandler(this.OnFromJikaClick);
            // 
            // LeftDateBoxB
            // 
            this.LeftDateBoxB._PropertyName = "";
            this.LeftDateBoxB._Text = "";
            this.LeftDateBoxB._UseSSBinding = false;
            this.LeftDateBoxB.AutoSize = true;
            this.LeftDateBoxB.Location = new System.Drawing.Point(10, 44);
            this.LeftDateBoxB.Name = "LeftDateBoxB";
            this.LeftDateBoxB.Size = new System.Drawing.Size(15, 14);
            this.LeftDateBoxB.TabIndex = 2;
            this.LeftDateBoxB.UseVisualStyleBackColor = true;
            // 
            // LeftValueBoxB
            // 
            this.LeftValueBoxB.Location = new System.Drawing.Point(40, 40);
            this.LeftValueBoxB.Name = "LeftValueBoxB";
            this.LeftValueBoxB.Size = new System.Drawing.Size(150, 23);
            this.LeftValueBoxB.TabIndex = 3;
            this.LeftValueBoxB.Text = AlneNix.MessageTranslator.TransMsg(25102);
            this.LeftValueBoxB.UseVisualStyleBackColor = true;
            this.LeftValueBoxB.Click += new System.EventHandler(this.OnFromSActAverageClick);
            // 
            // RightInputPanel
            // 
            this.RightInputPanel.Controls.Add(this.RightDateBox);
            this.RightInputPanel.Controls.Add(this.RightValueBoxA);
            this.RightInputPanel.Controls.Add(this.RightDateBoxB);
            this.RightInputPanel.Controls.Add(this.RightValueBoxB);
            this.RightInputPanel.Location = new System.Drawing.Point(330, 210);
            this.RightInputPanel.Name = "panel5";
            this.RightInputPanel.Size = new System.Drawing.Size(290, 80);
            this.RightInputPanel.TabIndex = 6;
            // 
            // RightDateBox
            // 
            this.RightDateBox._PropertyName = "";
            this.RightDateBox._Text = "";
            this.RightDateBox._UseSSBinding = false;
            this.RightDateBox.AutoSize = true;
            this.RightDateBox.Location = new System.Drawing.Point(10, 14);
            this.RightDateBox.Name = "RightDateBox";
            this.RightDateBox.Size = new System.Drawing.Size(15, 14);
            this.RightDateBox.TabIndex = 0;
            this.RightDateBox.UseVisualStyleBackColor = true;
            // 
            // RightValueBoxA
            // 
            this.RightValueBoxA.Location = new System.Drawing.Point(40, 10);
            this.RightValueBoxA.Name = "RightValueBoxA";
            this.RightValueBoxA.Size = new System.Drawing.Size(150, 23);
            this.RightValueBoxA.TabIndex = 1;
            this.RightValueBoxA.Text = AlneNix.MessageTranslator.TransMsg(23954);
            this.RightValueBoxA.UseVisualStyleBackColor = true;
            this.RightValueBoxA.Click += new System.EventHandler(this.OnFromTankClick);
            // 
            // RightDateBoxB
            // 
            this.RightDateBoxB._PropertyName = "";
            this.RightDateBoxB._Text = "";
            this.RightDateBoxB._UseSSBinding = false;
            this.RightDateBoxB.AutoSize = true;
            this.RightDateBoxB.Location = new System.Drawing.Point(10, 44);
            this.RightDateBoxB.Name = "RightDateBoxB";
            this.RightDateBoxB.Size = new System.Drawing.Size(15, 14);
            this.RightDateBoxB.TabIndex = 2;
            this.RightDateBoxB.UseVisualStyleBackColor = true;
            // 
            // RightValueBoxB
            // 
            this.RightValueBoxB.Location = new System.Drawing.Point(40, 40);
            this.RightValueBoxB.Name = "RightValueBoxB";
            this.RightValueBoxB.Size = new System.Drawing.Size(150, 23);
            this.RightValueBoxB.TabIndex = 3;
            this.RightValueBoxB.Text = AlneNix.MessageTranslator.TransMsg(25102);
            this.RightValueBoxB.UseVisualStyleBackColor = true;
            this.RightValueBoxB.Click += new System.EventHandler(this.OnSActPriceApplyClick);
            // 
            // PeriodPanel
            // 
            this.PeriodPanel.Controls.Add(this.PeriodBoxA);
            this.PeriodPanel.Controls.Add(this.PeriodBoxB);
            this.PeriodPanel.Location = new System.Drawing.Point(20, 300);
            this.PeriodPanel.Name = "panel6";
            this.PeriodPanel.Size = new System.Drawing.Size(600, 50);
            this.PeriodPanel.TabIndex = 7;
            // 
            // PeriodBoxA
            // 
            this.PeriodBoxA.Location = new System.Drawing.Point(10, 10);
            this.PeriodBoxA.Name = "PeriodBoxA";
            this.PeriodBoxA.Size = new System.Drawing.Size(150, 23);
            this.PeriodBoxA.TabIndex = 0;
            this.PeriodBoxA.Text = AlneNix.MessageTranslator.TransMsg(24273);
            this.PeriodBoxA.UseVisualStyleBackColor = true;
            this.PeriodBoxA.Click += new System.EventHandler(this.OnSwapTeikaClick);
            // 
            // PeriodBoxB
            // 
            this.PeriodBoxB.Location = new System.Drawing.Point(180, 10);
            this.PeriodBoxB.Name = "PeriodBoxB";
            this.PeriodBoxB.Size = new System.Drawing.Size(150, 23);
            this.PeriodBoxB.TabIndex = 1;
            this.PeriodBoxB.Text = AlneNix.MessageTranslator.TransMsg(24272);
            this.PeriodBoxB.UseVisualStyleBackColor = true;
            this.PeriodBoxB.Click += new System.EventHandler(this.OnCopyAtumiClick);
            // 
            // PnlDeleteLog
            // 
            this.PnlDeleteLog._CanClose = true;
            this.PnlDeleteLog._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.PnlDeleteLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlDeleteLog.Controls.Add(this.DeleteLogText);
            this.PnlDeleteLog.Controls.Add(this.DateCalendar);
            this.PnlDeleteLog.Controls.Add(this.DeleteAllCheck);
            this.PnlDeleteLog.Controls.Add(this.DeleteLogBoxA);
            this.PnlDeleteLog.Controls.Add(this.DeleteLogBoxB);
            this.PnlDeleteLog.Header.Items.Add(this.ContextActionD);
            this.PnlDeleteLog.Location = new System.Drawing.Point(0, 0);
            this.PnlDeleteLog.MinimumSize = new System.Drawing.Size(100, 100);
            this.PnlDeleteLog.Name = "PnlDeleteLog";
            this.PnlDeleteLog.Size = new System.Drawing.Size(640, 480);
            this.PnlDeleteLog.TabIndex = 3;
            this.PnlDeleteLog.Visible = false;
            // 
            // DeleteLogText
            // 
            this.DeleteLogText.Location = new System.Drawing.Point(20, 40);
            this.DeleteLogText.Name = "DeleteLogText";
            this.DeleteLogText.Size = new System.Drawing.Size(100, 19);
            this.DeleteLogText.TabIndex = 0;
            // 
            // DateCalendar
            // 
            this.DateCalendar.Location = new System.Drawing.Point(20, 70);
            this.DateCalendar.Name = "DateCalendar";
            this.DateCalendar.TabIndex = 1;
            this.DateCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnCalendarDateChanged);
            this.DateCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnCalendarSelected);
            // 
            // DeleteAllCheck
            // 
            this.DeleteAllCheck.Location = new System.Drawing.Point(280, 70);
            this.DeleteAllCheck.Name = "DeleteAllCheck";
            this.DeleteAllCheck.Size = new System.Drawing.Size(150, 23);
            this.DeleteAllCheck.TabIndex = 2;
            this.DeleteAllCheck.Text = AlneNix.MessageTranslator.TransMsg(39163);
            this.DeleteAllCheck.UseVisualStyleBackColor = true;
            this.DeleteAllCheck.Click += new System.EventHandler(this.DeleteOldLogs);
            // 
            // DeleteLogBoxA
            // 
            this.DeleteLogBoxA.Location = new System.Drawing.Point(280, 100);
            this.DeleteLogBoxA.Name = "DeleteLogBoxA";
            this.DeleteLogBoxA.Size = new System.Drawing.Size(150, 23);
            this.DeleteLogBoxA.TabIndex = 3;
            this.DeleteLogBoxA.Text = AlneNix.MessageTranslator.TransMsg(39163);
            this.DeleteLogBoxA.UseVisualStyleBackColor = true;
            this.DeleteLogBoxA.Click += new System.EventHandler(this.DeleteOldLogs);
            // 
            // DeleteLogBoxB
            // 
            this.DeleteLogBoxB.Location = new System.Drawing.Point(280, 130);
            this.DeleteLogBoxB.Name = "DeleteLogBoxB";
            this.DeleteLogBoxB.Size = new System.Drawing.Size(150, 23);
            this.DeleteLogBoxB.TabIndex = 4;
            this.DeleteLogBoxB.Text = AlneNix.MessageTranslator.TransMsg(39163);
            this.DeleteLogBoxB.UseVisualStyleBackColor = true;
            this.DeleteLogBoxB.Click += new System.EventHandler(this.DeleteOldLogs);
            // 
            // InfoPanelB
            // 
            this.InfoPanelB._CanClose = true;
            this.InfoPanelB._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.InfoPanelB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InfoPanelB.Controls.Add(this.InfoInputB);
            this.InfoPanelB.Controls.Add(this.EndDateInput);
            this.InfoPanelB.Controls.Add(this.CaptionedDateBoxA);
            this.InfoPanelB.Controls.Add(this.EighthChoice);
            this.InfoPanelB.Controls.Add(this.RateSelector);
            this.InfoPanelB.Controls.Add(this.InfoBoxC);
            this.InfoPanelB.Location = new System.Drawing.Point(0, 0);
            this.InfoPanelB.MinimumSize = new System.Drawing.Size(100, 100);
            this.InfoPanelB.Name = "InfoPanelB";
            this.InfoPanelB.Size = new System.Drawing.Size(640, 480);
            this.InfoPanelB.TabIndex = 4;
            this.InfoPanelB.Visible = false;
            // 
            // InfoInputB
            // 
            this.InfoInputB.EditorWidth = 120;
            this.InfoInputB._Caption = "";
            this.InfoInputB._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.InfoInputB._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.InfoInputB._PropertyName = "";
            this.InfoInputB._UseSSBinding = false;
            this.InfoInputB.Location = new System.Drawing.Point(20, 40);
            this.InfoInputB.Name = "InfoInputB";
            this.InfoInputB.Size = new System.Drawing.Size(280, 20);
            this.InfoInputB.TabIndex = 0;
            // 
            // EndDateInput
            // 
            this.EndDateInput.EditorWidth = 120;
            this.EndDateInput._Caption = "";
            this.EndDateInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EndDateInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EndDateInput._PropertyName = "";
            this.EndDateInput._UseSSBinding = false;
            this.EndDateInput.Location = new System.Drawing.Point(320, 40);
            this.EndDateInput.Name = "EndDateInput";
            this.EndDateInput.Size = new System.Drawing.Size(280, 20);
            this.EndDateInput.TabIndex = 1;
            // 
            // CaptionedDateBoxA
            // 
            this.CaptionedDateBoxA._Caption = "";
            this.CaptionedDateBoxA._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.CaptionedDateBoxA._StrVal = "";
            this.CaptionedDateBoxA.Location = new System.Drawing.Point(20, 70);
            this.CaptionedDateBoxA.Name = "CaptionedDateBoxA";
            this.CaptionedDateBoxA.Size = new System.Drawing.Size(280, 21);
            this.CaptionedDateBoxA.TabIndex = 2;
            // 
            // EighthChoice
            // 
            this.EighthChoice._Caption = "";
            this.EighthChoice._Items = AlneNix.MessageTranslator.TransMsg(28660) + "," + AlneNix.MessageTranslator.TransMsg(3782);
            this.EighthChoice._PropertyName = "";
            this.EighthChoice._UseSSBinding = false;
            this.EighthChoice.Location = new System.Drawing.Point(20, 110);
            this.EighthChoice.Name = "EighthChoice";
            this.EighthChoice.Size = new System.Drawing.Size(180, 80);
            this.EighthChoice.TabIndex = 3;
            this.EighthChoice.TabStop = false;
            // 
            // RateSelector
            // 
            this.RateSelector._Caption = "";
            this.RateSelector._Items = AlneNix.MessageTranslator.TransMsg(1182) + "," + AlneNix.MessageTranslator.TransMsg(33717);
            this.RateSelector._PropertyName = "";
            this.RateSelector._UseSSBinding = false;
            this.RateSelector.Location = new System.Drawing.Point(220, 110);
            this.RateSelector.Name = "RateSelector";
            this.RateSelector.Size = new System.Drawing.Size(180, 80);
            this.RateSelector.TabIndex = 4;
            this.RateSelector.TabStop = false;
            // 
            // InfoBoxC
            // 
            this.InfoBoxC.Location = new System.Drawing.Point(20, 210);
            this.InfoBoxC.Name = "InfoBoxC";
            this.InfoBoxC.Size = new System.Drawing.Size(150, 23);
            this.InfoBoxC.TabIndex = 5;
            this.InfoBoxC.Text = AlneNix.MessageTranslator.TransMsg(45134);
            this.InfoBoxC.UseVisualStyleBackColor = true;
            this.InfoBoxC.Click += new System.EventHandler(this.UpdateSlipRates);
            // 
            // ExchangePanel
            // 
            this.ExchangePanel._CanClose = true;
            this.ExchangePanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.ExchangePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExchangePanel.Controls.Add(this.ExchangeStartInput);
            this.ExchangePanel.Controls.Add(this.ExchangeEndInput);
            this.ExchangePanel.Controls.Add(this.CaptionedDateBoxB);
            this.ExchangePanel.Controls.Add(this.FifthChoice);
            this.ExchangePanel.Controls.Add(this.InfoBoxE);
            this.ExchangePanel.Location = new System.Drawing.Point(0, 0);
            this.ExchangePanel.MinimumSize = new System.Drawing.Size(100, 100);
            this.ExchangePanel.Name = "ExchangePanel";
            this.ExchangePanel.Size = new System.Drawing.Size(640, 480);
            this.ExchangePanel.TabIndex = 5;
            this.ExchangePanel.Visible = false;
            // 
            // ExchangeStartInput
            // 
            this.ExchangeStartInput.EditorWidth = 120;
            this.ExchangeStartInput._Caption = "";
            this.ExchangeStartInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ExchangeStartInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ExchangeStartInput._PropertyName = "";
            this.ExchangeStartInput._UseSSBinding = false;
            this.ExchangeStartInput.Location = new System.Drawing.Point(20, 40);
            this.ExchangeStartInput.Name = "ExchangeStartInput";
            this.ExchangeStartInput.Size = new System.Drawing.Size(280, 20);
            this.ExchangeStartInput.TabIndex = 0;
            // 
            // ExchangeEndInput
            // 
            this.ExchangeEndInput.EditorWidth = 120;
            this.ExchangeEndInput._Caption = "";
            this.ExchangeEndInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ExchangeEndInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ExchangeEndInput._PropertyName = "";
            this.ExchangeEndInput._UseSSBinding = false;
            this.ExchangeEndInput.Location = new System.Drawing.Point(320, 40);
            this.ExchangeEndInput.Name = "ExchangeEndInput";
            this.ExchangeEndInput.Size = new System.Drawing.Size(280, 20);
            this.ExchangeEndInput.TabIndex = 1;
            // 
            // CaptionedDateBoxB
            // 
            this.CaptionedDateBoxB._Caption = "";
            this.CaptionedDateBoxB._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.CaptionedDateBoxB._StrVal = "";
            this.CaptionedDateBoxB.Location = new System.Drawing.Point(20, 70);
            this.CaptionedDateBoxB.Name = "CaptionedDateBoxB";
            this.CaptionedDateBoxB.Size = new System.Drawing.Size(280, 21);
            this.CaptionedDateBoxB.TabIndex = 2;
            // 
            // FifthChoice
            // 
            this.FifthChoice._Caption = "";
            this.FifthChoice._Items = AlneNix.MessageTranslator.TransMsg(28660) + "," + AlneNix.MessageTranslator.TransMsg(3782) + "," + AlneNix.MessageTranslator.TransMsg(9110) + "," + AlneNix.MessageTranslator.TransMsg(11848) + "," + AlneNix.MessageTranslator.TransMsg(32632);
            this.FifthChoice._PropertyName = "";
            this.FifthChoice._UseSSBinding = false;
            this.FifthChoice.Location = new System.Drawing.Point(20, 110);
            this.FifthChoice.Name = "FifthChoice";
            this.FifthChoice.Size = new System.Drawing.Size(180, 150);
            this.FifthChoice.TabIndex = 3;
            this.FifthChoice.TabStop = false;
            // 
            // InfoBoxE
            // 
            this.InfoBoxE.Location = new System.Drawing.Point(20, 280);
            this.InfoBoxE.Name = "InfoBoxE";
            this.InfoBoxE.Size = new System.Drawing.Size(150, 23);
            this.InfoBoxE.TabIndex = 4;
            this.InfoBoxE.Text = AlneNix.MessageTranslator.TransMsg(45202);
            this.InfoBoxE.UseVisualStyleBackColor = true;
            this.InfoBoxE.Click += new System.EventHandler(this.UpdateExchangeRates);
            // 
            // CloseOldPanel
            // 
            this.CloseOldPanel._CanClose = true;
            this.CloseOldPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.CloseOldPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CloseOldPanel.Controls.Add(this.NoteLabelI);
            this.CloseOldPanel.Controls.Add(this.NoteTextA);
            this.CloseOldPanel.Controls.Add(this.NoteTextB);
            this.CloseOldPanel.Controls.Add(this.FromDateText);
            this.CloseOldPanel.Controls.Add(this.ToDateText);
            this.CloseOldPanel.Controls.Add(this.NoteDateBoxC);
            this.CloseOldPanel.Controls.Add(this.NoteDateBoxB);
            this.CloseOldPanel.Controls.Add(this.NoteDateBoxA);
            this.CloseOldPanel.Location = new System.Drawing.Point(0, 0);
            this.CloseOldPanel.MinimumSize = new System.Drawing.Size(100, 100);
            this.CloseOldPanel.Name = "CloseOldPanel";
            this.CloseOldPanel.Size = new System.Drawing.Size(640, 480);
            this.CloseOldPanel.TabIndex = 6;
            this.CloseOldPanel.Visible = false;
            // 
            // NoteLabelI
            // 
            this.NoteLabelI.AutoSize = true;
            this.NoteLabelI.Location = new System.Drawing.Point(20, 40);
            this.NoteLabelI.Name = "NoteLabelI";
            this.NoteLabelI.Size = new System.Drawing.Size(0, 12);
            this.NoteLabelI.TabIndex = 0;
            // 
            // NoteTextA
            // 
            this.NoteTextA.Location = new System.Drawing.Point(380, 40);
            this.NoteTextA.Name = "NoteTextA";
            this.NoteTextA.Size = new System.Drawing.Size(100, 19);
            this.NoteTextA.TabIndex = 1;
            // 
            // NoteTextB
            // 
            this.NoteTextB.Location = new System.Drawing.Point(500, 40);
            this.NoteTextB.Name = "NoteTextB";
            this.NoteTextB.Size = new System.Drawing.Size(100, 19);
            this.NoteTextB.TabIndex = 2;
            // 
            // FromDateText
            // 
            this.FromDateText.Location = new System.Drawing.Point(380, 70);
            this.FromDateText.Name = "FromDateText";
            this.FromDateText.Size = new System.Drawing.Size(100, 19);
            this.FromDateText.TabIndex = 3;
            // 
            // ToDateText
            // 
            this.ToDateText.Location = new System.Drawing.Point(500, 70);
            this.ToDateText.Name = "ToDateText";
            this.ToDateText.Size = new System.Drawing.Size(100, 19);
            this.ToDateText.TabIndex = 4;
            // 
            // NoteDateBoxC
            // 
            this.NoteDateBoxC._PropertyName = "";
            this.NoteDateBoxC._Text = "";
            this.NoteDateBoxC._UseSSBinding = false;
            this.NoteDateBoxC.AutoSize = true;
            this.NoteDateBoxC.Location = new System.Drawing.Point(380, 110);
            this.NoteDateBoxC.Name = "NoteDateBoxC";
            this.NoteDateBoxC.Size = new System.Drawing.Size(15, 14);
            this.NoteDateBoxC.TabIndex = 5;
            this.NoteDateBoxC.UseVisualStyleBackColor = true;
            // 
            // NoteDateBoxB
            // 
            this.NoteDateBoxB._PropertyName = "";
            this.NoteDateBoxB._Text = "";
            this.NoteDateBoxB._UseSSBinding = false;
            this.NoteDateBoxB.AutoSize = true;
            this.NoteDateBoxB.Location = new System.Drawing.Point(380, 140);
            this.NoteDateBoxB.Name = "NoteDateBoxB";
            this.NoteDateBoxB.Size = new System.Drawing.Size(15, 14);
            this.NoteDateBoxB.TabIndex = 6;
            this.NoteDateBoxB.UseVisualStyleBackColor = true;
            // 
            // NoteDateBoxA
            // 
            this.NoteDateBoxA._PropertyName = "";
            this.NoteDateBoxA._Text = "";
            this.NoteDateBoxA._UseSSBinding = false;
            this.NoteDateBoxA.AutoSize = true;
            this.NoteDateBoxA.Location = new System.Drawing.Point(380, 170);
            this.NoteDateBoxA.Name = "NoteDateBoxA";
            this.NoteDateBoxA.Size = new System.Drawing.Size(15, 14);
            this.NoteDateBoxA.TabIndex = 7;
            this.NoteDateBoxA.UseVisualStyleBackColor = true;
            // 
            // DateContextMenu
            // 
            this.DateContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoActionButton,
            this.ContextActionA,
            this.ContextActionB,
            this.ContextActionC});
            this.DateContextMenu.Name = "DateContextMenu";
            this.DateContextMenu.Size = new System.Drawing.Size(181, 92);
            // 
            // InfoActionButton
            // 
            this.InfoActionButton.Name = "InfoActionButton";
            this.InfoActionButton.Size = new System.Drawing.Size(180, 22);
            this.InfoActionButton.Text = AlneNix.MessageTranslator.TransMsg(32513);
            this.InfoActionButton.Click += new System.EventHandler(this.OnToggleLogClick);
            // 
            // ContextActionA
            // 
            this.ContextActionA.Name = "ContextActionA";
            this.ContextActionA.Size = new System.Drawing.Size(180, 22);
            this.ContextActionA.Text = AlneNix.MessageTranslator.TransMsg(39412);
            this.ContextActionA.Click += new System.EventHandler(this.OnSaveRangeClick);
            // 
            // ContextActionB
            // 
            this.ContextActionB.Name = "ContextActionB";
            this.ContextActionB.Size = new System.Drawing.Size(180, 22);
            this.ContextActionB.Text = AlneNix.MessageTranslator.TransMsg(39413);
            this.ContextActionB.Click += new System.EventHandler(this.OnMakeOldClick);
            // 
            // ContextActionC
            // 
            this.ContextActionC.Name = "ContextActionC";
            this.ContextActionC.Size = new System.Drawing.Size(180, 22);
            this.ContextActionC.Text = AlneNix.MessageTranslator.TransMsg(39444);
            this.ContextActionC.Click += new System.EventHandler(this.OnDeleteStockClick);
            // 
            // ContextActionD
            // 
            this.ContextActionD.Name = "ContextActionD";
            this.ContextActionD.Size = new System.Drawing.Size(180, 22);
            this.ContextActionD.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.ContextActionD.Click += new System.EventHandler(this.SetDateToTwoMonthsAgo);
            // 
            // DateRangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.dPnlTogetu);
            this.Controls.Add(this.TeikaHouPanel);
            this.Controls.Add(this.PnlDeleteLog);
            this.Controls.Add(this.InfoPanelB);
            this.Controls.Add(this.ExchangePanel);
            this.Controls.Add(this.CloseOldPanel);
            this.Controls.Add(this.ContentPanel);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "DateRangeForm";
            this.Text = Caption;
            this.Load += new System.EventHandler(this.BindControls);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.MainTabs.ResumeLayout(false);
            this.MainTabs.PerformLayout();
            this.DetailTab.ResumeLayout(false);
            this.DetailTab.PerformLayout();
            this.SummaryTab.ResumeLayout(false);
            this.SummaryTab.PerformLayout();
            this.SettingsTab.ResumeLayout(false);
            this.SettingsTab.PerformLayout();
            this.dPnlTogetu.ResumeLayout(false);
            this.dPnlTogetu.PerformLayout();
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.TeikaHouPanel.ResumeLayout(false);
            this.TeikaHouPanel.PerformLayout();
            this.TeikaHouInputPanel.ResumeLayout(false);
            this.TeikaHouInputPanel.PerformLayout();
            this.LeftInputPanel.ResumeLayout(false);
            this.LeftInputPanel.PerformLayout();
            this.RightInputPanel.ResumeLayout(false);
            this.RightInputPanel.PerformLayout();
            this.PeriodPanel.ResumeLayout(false);
            this.PeriodPanel.PerformLayout();
            this.PnlDeleteLog.ResumeLayout(false);
            this.PnlDeleteLog.PerformLayout();
            this.InfoPanelB.ResumeLayout(false);
            this.InfoPanelB.PerformLayout();
            this.ExchangePanel.ResumeLayout(false);
            this.ExchangePanel.PerformLayout();
            this.CloseOldPanel.ResumeLayout(false);
            this.CloseOldPanel.PerformLayout();
            this.DateContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
