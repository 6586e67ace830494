using System.Windows.Forms;

namespace OrderEntry
{
    public partial class ButtonBarPanel : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private void InitializeComponent()
        {
            Components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.PnlDate = new System.Windows.Forms.Panel();
            this.BtnDateOk = new MacroButton2();
            this.DateTextBox = new TTextBox();
            this.DateCalendar = new System.Windows.Forms.MonthCalendar();
            this.DateLabel = new System.Windows.Forms.Label();
            this.DateHintLabel = new System.Windows.Forms.Label();
            this.PnlBunrColor = new System.Windows.Forms.Panel();
            this.BtnBetumeiDelete = new MacroButton2();
            this.BtnBetumeiAdd = new MacroButton2();
            this.BtnColorHyouji = new MacroButton2();
            this.BtnResetTable = new MacroButton2();
            this.BtnBunrColorAdd = new MacroButton2();
            this.BtnBunrColorDelete = new MacroButton2();
            this.GridBunrColor = new EnhancedGrid();
            this.PnlTxtBetumei = new System.Windows.Forms.Panel();
            this.BtnHimokuDelete = new MacroButton2();
            this.BtnBetumeiTouroku = new MacroButton2();
            this.BtnBetumeiWrite = new MacroButton2();
            this.BtnBetumeiRead = new MacroButton2();
            this.GridTxtBetumei = new EnhancedGrid();
            this.MsgReprintPanel = new System.Windows.Forms.Panel();
            this.BtnDateCancel = new MacroButton2();
            this.TxtBetumeiLabel = new System.Windows.Forms.Label();
            this.PnlGetLastNum = new System.Windows.Forms.Panel();
            this.BtnGetLastNumAll = new MacroButton2();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnGetLastNum = new MacroButton2();
            this.label5 = new System.Windows.Forms.Label();
            this.PnlWebDel = new System.Windows.Forms.Panel();
            this.MySelectLabel = new System.Windows.Forms.Label();
            this.BunrColorLabel = new System.Windows.Forms.Label();
            this.BtnWebDel = new MacroButton2();
            this.PnlRemakeTable = new System.Windows.Forms.Panel();
            this.WebDelLabel = new System.Windows.Forms.Label();
            this.PnlResetTable = new System.Windows.Forms.Panel();
            this.ResetTableLabel = new System.Windows.Forms.Label();
            this.BtnRemakeTable = new MacroButton2();
            this.RemakeTableLabel = new System.Windows.Forms.Label();
            this.ToolTips = new System.Windows.Forms.ToolTip(this.Components);
            this.PnlHimoku = new System.Windows.Forms.Panel();
            this.HimokuLabel = new System.Windows.Forms.Label();
            this.BtnHimokuAdd = new MacroButton2();
            this.BtnHimokuTouroku = new MacroButton2();
            this.BtnHimokuHyouji = new MacroButton2();
            this.GridHimoku = new EnhancedGrid();
            this.PnlUserBtnArea = new System.Windows.Forms.Panel();
            this.UserBtnLabel = new System.Windows.Forms.Label();
            this.BtnUserBtnDelete = new MacroButton2();
            this.UserBtnKindBox = new TComboBox();
            this.BtnUserBtnAdd = new MacroButton2();
            this.UserBtnNameBox = new TTextBox();
            this.UserBtnHost = new RadioButtonGroup();
            this.PnlUserBtn = new System.Windows.Forms.Panel();
            this.BtnUserBtnUp = new MacroButton2();
            this.BtnUserBtnTouroku = new MacroButton2();
            this.BtnUserBtnHyouji = new MacroButton2();
            this.GridUserBtn = new EnhancedGrid();
            this.UserBtnBindingSource = new System.Windows.Forms.BindingSource(this.Components);
            this.PnlMySelectArea = new System.Windows.Forms.Panel();
            this.CBMySelectOr = new BindingCheckBox();
            this.CBMySelectAnd = new BindingCheckBox();
            this.MySelectKindBox = new TComboBox();
            this.BtnMySelectTouroku = new MacroButton2();
            this.BtnMySelectDelete = new MacroButton2();
            this.BtnMySelectDown = new MacroButton2();
            this.BtnMySelectUp = new MacroButton2();
            this.BtnMySelectHyouji = new MacroButton2();
            this.GrdMySelect = new EnhancedGrid();
            this.PnlOPROCheck = new System.Windows.Forms.Panel();
            this.BtnReConnect = new MacroButton2();
            this.BtnOPROCGICommit = new MacroButton2();
            this.OPROCTextB = new TTextBox();
            this.OPROCLabel = new System.Windows.Forms.Label();
            this.ServerLabel = new System.Windows.Forms.Label();
            this.BtnPrinterList = new MacroButton2();
            this.BtnServerList = new MacroButton2();
            this.OPROCTextA = new TTextBox();
            this.BtnVersion = new MacroButton2();
            this.PnlMessage = new System.Windows.Forms.Panel();
            this.YobidasiBtnKindBox = new TComboBox();
            this.BtnMessageHyouji = new MacroButton2();
            this.BtnMessageTouroku = new MacroButton2();
            this.MessageTextBox = new TTextBox();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.PnlYobidasiBtn = new System.Windows.Forms.Panel();
            this.BtnYobidasiBtnAdd = new MacroButton2();
            this.BtnYobidasiBtnTouroku = new MacroButton2();
            this.BtnYobidasiBtnHyouji = new MacroButton2();
            this.GridYobidasiBtn = new EnhancedGrid();
            this.YobidasiBindingSource = new System.Windows.Forms.BindingSource(this.Components);
            this.PnlYobidasiBtnArea = new System.Windows.Forms.Panel();
            this.BtnPBumoHide = new MacroButton2();
            this.BtnKakusi = new MacroButton2();
            this.PBumoValueD = new TextBoxWithLabel();
            this.YobidasiLabel = new System.Windows.Forms.Label();
            this.PBumoValueA = new TextBoxWithLabel();
            this.PBumoValueB = new TextBoxWithLabel();
            this.PBumoValueC = new TextBoxWithLabel();
            this.BtnPBumoAddA = new MacroButton2();
            this.BtnPBumoAddB = new MacroButton2();
            this.PnlPBumoMeisai = new System.Windows.Forms.Panel();
            this.PBumoComboA = new TComboBox();
            this.BtnPBumoFldSet = new MacroButton2();
            this.PBumoComboB = new TComboBox();
            this.BtnPBumoMeisaiCancel = new MacroButton2();
            this.BtnPBumoMeisaiTouroku = new MacroButton2();
            this.PBumoTextBox = new TTextBox();
            this.PBumoLabel = new System.Windows.Forms.Label();
            this.PnlTeikUserSql = new System.Windows.Forms.Panel();
            this.BtnTeikUserSqlAdd = new MacroButton2();
            this.BtnTeikUserSqlTouroku = new MacroButton2();
            this.BtnTeikUserSqlHyouji = new MacroButton2();
            this.GridTeikUserSql = new EnhancedGrid();
            this.TeikUserSqlBindingSource = new System.Windows.Forms.BindingSource(this.Components);
            this.TeikUserSqlLabel = new System.Windows.Forms.Label();
            this.PnlDate.SuspendLayout();
            this.PnlBunrColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridBunrColor)).BeginInit();
            this.PnlTxtBetumei.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridTxtBetumei)).BeginInit();
            this.MsgReprintPanel.SuspendLayout();
            this.PnlGetLastNum.SuspendLayout();
            this.PnlWebDel.SuspendLayout();
            this.PnlRemakeTable.SuspendLayout();
            this.PnlResetTable.SuspendLayout();
            this.PnlHimoku.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridHimoku)).BeginInit();
            this.PnlUserBtnArea.SuspendLayout();
            this.PnlUserBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridUserBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserBtnBindingSource)).BeginInit();
            this.PnlMySelectArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdMySelect)).BeginInit();
            this.PnlOPROCheck.SuspendLayout();
            this.PnlMessage.SuspendLayout();
            this.PnlYobidasiBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridYobidasiBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YobidasiBindingSource)).BeginInit();
            this.PnlYobidasiBtnArea.SuspendLayout();
            this.PnlPBumoMeisai.SuspendLayout();
            this.PnlTeikUserSql.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridTeikUserSql)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TeikUserSqlBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlDate
            // 
            this.PnlDate.Controls.Add(this.BtnDateOk);
            this.PnlDate.Controls.Add(this.DateTextBox);
            this.PnlDate.Controls.Add(this.DateCalendar);
            this.PnlDate.Controls.Add(this.DateLabel);
            this.PnlDate.Controls.Add(this.DateHintLabel);
            this.PnlDate.Location = new System.Drawing.Point(103, 511);
            this.PnlDate.Name = "PnlDate";
            this.PnlDate.Size = new System.Drawing.Size(486, 167);
            this.PnlDate.TabIndex = 94;
            this.PnlDate.Visible = false;
            this.PnlDate.VisibleChanged += new System.EventHandler(this.SetCalendarToToday);
            // 
            // BtnDateOk
            // 
            this.BtnDateOk.ForeColor = System.Drawing.Color.Maroon;
            this.BtnDateOk.Location = new System.Drawing.Point(96, 126);
            this.BtnDateOk.Name = "BtnDate";
            this.BtnDateOk.Size = new System.Drawing.Size(75, 22);
            this.BtnDateOk.TabIndex = 10;
            this.BtnDateOk.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnDateOk.UseVisualStyleBackColor = true;
            this.BtnDateOk.Click += new System.EventHandler(this.OnDefDateChangeClick);
            // 
            // DateTextBox
            // 
            this.DateTextBox.Location = new System.Drawing.Point(59, 17);
            this.DateTextBox.Name = "EdtDate";
            this.DateTextBox.Size = new System.Drawing.Size(152, 19);
            this.DateTextBox.TabIndex = 6;
            this.DateTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCalendarKeyPress);
            // 
            // DateCalendar
            // 
            this.DateCalendar.Location = new System.Drawing.Point(255, 5);
            this.DateCalendar.MaxSelectionCount = 1;
            this.DateCalendar.Name = "cLdCalendarDate";
            this.DateCalendar.TabIndex = 7;
            this.DateCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnCalendarDateRangeChanged);
            this.DateCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnCalendarViewChanged);
            // 
            // DateLabel
            // 
            this.DateLabel.Location = new System.Drawing.Point(57, 52);
            this.DateLabel.Name = "label9";
            this.DateLabel.Size = new System.Drawing.Size(166, 26);
            this.DateLabel.TabIndex = 8;
            this.DateLabel.Text = AlneNix.MessageTranslator.TransMsg(11582);
            // 
            // DateHintLabel
            // 
            this.DateHintLabel.Location = new System.Drawing.Point(57, 83);
            this.DateHintLabel.Name = "label10";
            this.DateHintLabel.Size = new System.Drawing.Size(159, 36);
            this.DateHintLabel.TabIndex = 9;
            this.DateHintLabel.Text = AlneNix.MessageTranslator.TransMsg(11583);
            // 
            // PnlBunrColor
            // 
            this.PnlBunrColor.Controls.Add(this.BtnBetumeiDelete);
            this.PnlBunrColor.Controls.Add(this.BtnBetumeiAdd);
            this.PnlBunrColor.Controls.Add(this.BtnColorHyouji);
            this.PnlBunrColor.Controls.Add(this.BtnResetTable);
            this.PnlBunrColor.Controls.Add(this.BtnBunrColorAdd);
            this.PnlBunrColor.Controls.Add(this.BtnBunrColorDelete);
            this.PnlBunrColor.Controls.Add(this.GridBunrColor);
            this.PnlBunrColor.Location = new System.Drawing.Point(459, 208);
            this.PnlBunrColor.Name = "PnlBunrColor";
            this.PnlBunrColor.Size = new System.Drawing.Size(333, 272);
            this.PnlBunrColor.TabIndex = 100;
            // 
            // BtnBetumeiDelete
            // 
            this.BtnBetumeiDelete.Location = new System.Drawing.Point(15, 165);
            this.BtnBetumeiDelete.Name = "BtnNotExist";
            this.BtnBetumeiDelete.Size = new System.Drawing.Size(129, 23);
            this.BtnBetumeiDelete.TabIndex = 8;
            this.BtnBetumeiDelete.Text = AlneNix.MessageTranslator.TransMsg(29376);
            this.ToolTips.SetToolTip(this.BtnBetumeiDelete, AlneNix.MessageTranslator.TransMsg(29377));
            this.BtnBetumeiDelete.UseVisualStyleBackColor = true;
            this.BtnBetumeiDelete.Click += new System.EventHandler(this.OnDeleteUnusedColors);
            // 
            // BtnBetumeiAdd
            // 
            this.BtnBetumeiAdd.Location = new System.Drawing.Point(15, 194);
            this.BtnBetumeiAdd.Name = "BtnDelColorNull";
            this.BtnBetumeiAdd.Size = new System.Drawing.Size(129, 23);
            this.BtnBetumeiAdd.TabIndex = 7;
            this.BtnBetumeiAdd.Text = AlneNix.MessageTranslator.TransMsg(29378);
            this.ToolTips.SetToolTip(this.BtnBetumeiAdd, AlneNix.MessageTranslator.TransMsg(29379));
            this.BtnBetumeiAdd.UseVisualStyleBackColor = true;
            this.BtnBetumeiAdd.Click += new System.EventHandler(this.OnDeleteEmptyColors);
            // 
            // BtnColorHyouji
            // 
            this.BtnColorHyouji.Location = new System.Drawing.Point(15, 26);
            this.BtnColorHyouji.Name = "BtnColorHyouji";
            this.BtnColorHyouji.Size = new System.Drawing.Size(129, 23);
            this.BtnColorHyouji.TabIndex = 5;
            this.BtnColorHyouji.Text = AlneNix.MessageTranslator.TransMsg(29380);
            this.ToolTips.SetToolTip(this.BtnColorHyouji, AlneNix.MessageTranslator.TransMsg(29381));
            this.BtnColorHyouji.UseVisualStyleBackColor = true;
            this.BtnColorHyouji.Click += new System.EventHandler(this.BtnColorHyouji_Click);
            // 
            // BtnResetTable
            // 
            this.BtnResetTable.Image = global::BRABERIO.Properties.Resources.ChooseColor;
            this.BtnResetTable.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnResetTable.Location = new System.Drawing.Point(15, 89);
            this.BtnResetTable.Name = "BtnDlg";
            this.BtnResetTable.Size = new System.Drawing.Size(129, 23);
            this.BtnResetTable.TabIndex = 4;
            this.BtnResetTable.Text = AlneNix.MessageTranslator.TransMsg(29382);
            this.BtnResetTable.UseVisualStyleBackColor = true;
            this.BtnResetTable.Click += new System.EventHandler(this.PickColor);
            // 
            // BtnBunrColorAdd
            // 
            this.BtnBunrColorAdd.Location = new System.Drawing.Point(15, 136);
            this.BtnBunrColorAdd.Name = "BtnDelColor";
            this.BtnBunrColorAdd.Size = new System.Drawing.Size(129, 23);
            this.BtnBunrColorAdd.TabIndex = 2;
            this.BtnBunrColorAdd.Text = AlneNix.MessageTranslator.TransMsg(29383);
            this.ToolTips.SetToolTip(this.BtnBunrColorAdd, AlneNix.MessageTranslator.TransMsg(29384));
            this.BtnBunrColorAdd.UseVisualStyleBackColor = true;
            this.BtnBunrColorAdd.Click += new System.EventHandler(this.OnDeleteColor);
            // 
            // BtnBunrColorDelete
            // 
            this.BtnBunrColorDelete.Location = new System.Drawing.Point(15, 59);
            this.BtnBunrColorDelete.Name = "BtnMakeColor";
            this.BtnBunrColorDelete.Size = new System.Drawing.Size(129, 23);
            this.BtnBunrColorDelete.TabIndex = 1;
            this.BtnBunrColorDelete.Text = AlneNix.MessageTranslator.TransMsg(21118);
            this.ToolTips.SetToolTip(this.BtnBunrColorDelete, AlneNix.MessageTranslator.TransMsg(29385));
            this.BtnBunrColorDelete.UseVisualStyleBackColor = true;
            this.BtnBunrColorDelete.Click += new System.EventHandler(this.AddDefaultColors);
            // 
            // GridBunrColor
            // 
            this.GridBunrColor.AllowUserToAddRows = false;
            this.GridBunrColor.AllowUserToOrderColumns = true;
            this.GridBunrColor.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridBunrColor.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridBunrColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridBunrColor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridBunrColor.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridBunrColor.EnableHeadersVisualStyles = false;
            this.GridBunrColor.Location = new System.Drawing.Point(160, 3);
            this.GridBunrColor.MultiSelect = false;
            this.GridBunrColor.Name = "GridBunrColor";
            this.GridBunrColor.RowHeadersWidth = 21;
            this.GridBunrColor.RowTemplate.Height = 21;
            this.GridBunrColor.Size = new System.Drawing.Size(170, 266);
            this.GridBunrColor.TabIndex = 0;
            this.GridBunrColor.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnPlaceholderCellClick);
            this.GridBunrColor.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnColorCellEdited);
            this.GridBunrColor.DoubleClick += new System.EventHandler(this.OnPlaceholderClick);
            this.GridBunrColor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyDown);
            // 
            // PnlTxtBetumei
            // 
            this.PnlTxtBetumei.BackColor = System.Drawing.SystemColors.Control;
            this.PnlTxtBetumei.Controls.Add(this.BtnHimokuDelete);
            this.PnlTxtBetumei.Controls.Add(this.BtnBetumeiTouroku);
            this.PnlTxtBetumei.Controls.Add(this.BtnBetumeiWrite);
            this.PnlTxtBetumei.Controls.Add(this.BtnBetumeiRead);
            this.PnlTxtBetumei.Controls.Add(this.GridTxtBetumei);
            this.PnlTxtBetumei.Location = new System.Drawing.Point(553, 148);
            this.PnlTxtBetumei.Name = "PnlTxtBetumei";
            this.PnlTxtBetumei.Size = new System.Drawing.Size(310, 172);
            this.PnlTxtBetumei.TabIndex = 98;
            // 
            // BtnHimokuDelete
            // 
            this.BtnHimokuDelete.Location = new System.Drawing.Point(21, 95);
            this.BtnHimokuDelete.Name = "BtnTxtDel";
            this.BtnHimokuDelete.Size = new System.Drawing.Size(125, 23);
            this.BtnHimokuDelete.TabIndex = 4;
            this.BtnHimokuDelete.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnHimokuDelete.UseVisualStyleBackColor = true;
            this.BtnHimokuDelete.Click += new System.EventHandler(this.OnDeleteBetumeiRows);
            // 
            // BtnBetumeiTouroku
            // 
            this.BtnBetumeiTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnBetumeiTouroku.Location = new System.Drawing.Point(21, 132);
            this.BtnBetumeiTouroku.Name = "BtnBetumeiTouroku";
            this.BtnBetumeiTouroku.Size = new System.Drawing.Size(125, 23);
            this.BtnBetumeiTouroku.TabIndex = 3;
            this.BtnBetumeiTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnBetumeiTouroku.UseVisualStyleBackColor = true;
            this.BtnBetumeiTouroku.Click += new System.EventHandler(this.SaveBetumeiText);
            // 
            // BtnBetumeiWrite
            // 
            this.BtnBetumeiWrite.Location = new System.Drawing.Point(21, 53);
            this.BtnBetumeiWrite.Name = "BtnBetumeiWrite";
            this.BtnBetumeiWrite.Size = new System.Drawing.Size(125, 23);
            this.BtnBetumeiWrite.TabIndex = 2;
            this.BtnBetumeiWrite.Text = AlneNix.MessageTranslator.TransMsg(29370);
            this.BtnBetumeiWrite.UseVisualStyleBackColor = true;
            this.BtnBetumeiWrite.Click += new System.EventHandler(this.BtnBetumeiWrite_Click);
            // 
            // BtnBetumeiRead
            // 
            this.BtnBetumeiRead.Location = new System.Drawing.Point(21, 24);
            this.BtnBetumeiRead.Name = "BtnBetumeiRead";
            this.BtnBetumeiRead.Size = new System.Drawing.Size(125, 23);
            this.BtnBetumeiRead.TabIndex = 1;
            this.BtnBetumeiRead.Text = AlneNix.MessageTranslator.TransMsg(29371);
            this.BtnBetumeiRead.UseVisualStyleBackColor = true;
            this.BtnBetumeiRead.Click += new System.EventHandler(this.BtnBetumeiRead_Click);
            // 
            // GridTxtBetumei
            // 
            this.GridTxtBetumei.AllowUserToAddRows = false;
            this.GridTxtBetumei.AllowUserToOrderColumns = true;
            this.GridTxtBetumei.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridTxtBetumei.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.GridTxtBetumei.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridTxtBetumei.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridTxtBetumei.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridTxtBetumei.EnableHeadersVisualStyles = false;
            this.GridTxtBetumei.Location = new System.Drawing.Point(162, 0);
            this.GridTxtBetumei.MultiSelect = false;
            this.GridTxtBetumei.Name = "GridTxtBetumei";
            this.GridTxtBetumei.RowHeadersWidth = 21;
            this.GridTxtBetumei.RowTemplate.Height = 21;
            this.GridTxtBetumei.Size = new System.Drawing.Size(148, 172);
            this.GridTxtBetumei.TabIndex = 0;
            this.GridTxtBetumei.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.UpperCaseBetumeiKey);
            // 
            // MsgReprintPanel
            // 
            this.MsgReprintPanel.Controls.Add(this.BtnDateCancel);
            this.MsgReprintPanel.Controls.Add(this.TxtBetumeiLabel);
            this.MsgReprintPanel.Location = new System.Drawing.Point(142, 475);
            this.MsgReprintPanel.Name = "PnlMsgSaihyouji";
            this.MsgReprintPanel.Size = new System.Drawing.Size(341, 78);
            this.MsgReprintPanel.TabIndex = 95;
            // 
            // BtnDateCancel
            // 
            this.BtnDateCancel.ForeColor = System.Drawing.Color.Maroon;
            this.BtnDateCancel.Location = new System.Drawing.Point(255, 41);
            this.BtnDateCancel.Name = "BtnMsgSaihyouji";
            this.BtnDateCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnDateCancel.TabIndex = 1;
            this.BtnDateCancel.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.BtnDateCancel.UseVisualStyleBackColor = true;
            // 
            // TxtBetumeiLabel
            // 
            this.TxtBetumeiLabel.Location = new System.Drawing.Point(28, 21);
            this.TxtBetumeiLabel.Name = "label2";
            this.TxtBetumeiLabel.Size = new System.Drawing.Size(211, 43);
            this.TxtBetumeiLabel.TabIndex = 0;
            this.TxtBetumeiLabel.Text = AlneNix.MessageTranslator.TransMsg(29372);
            // 
            // PnlGetLastNum
            // 
            this.PnlGetLastNum.Controls.Add(this.TeikUserSqlLabel);
            this.PnlGetLastNum.Controls.Add(this.BtnGetLastNumAll);
            this.PnlGetLastNum.Controls.Add(this.label1);
            this.PnlGetLastNum.Controls.Add(this.BtnGetLastNum);
            this.PnlGetLastNum.Controls.Add(this.label5);
            this.PnlGetLastNum.Location = new System.Drawing.Point(191, 444);
            this.PnlGetLastNum.Name = "PnlGetLastNum";
            this.PnlGetLastNum.Size = new System.Drawing.Size(455, 126);
            this.PnlGetLastNum.TabIndex = 99;
            // 
            // BtnGetLastNumAll
            // 
            this.BtnGetLastNumAll.ForeColor = System.Drawing.Color.DarkRed;
            this.BtnGetLastNumAll.Location = new System.Drawing.Point(335, 70);
            this.BtnGetLastNumAll.Name = "BtnGetLastNumAll";
            this.BtnGetLastNumAll.Size = new System.Drawing.Size(75, 23);
            this.BtnGetLastNumAll.TabIndex = 3;
            this.BtnGetLastNumAll.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.BtnGetLastNumAll.UseVisualStyleBackColor = true;
            this.BtnGetLastNumAll.Click += new System.EventHandler(this.OnResetAllOrderClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = AlneNix.MessageTranslator.TransMsg(29374);
            // 
            // BtnGetLastNum
            // 
            this.BtnGetLastNum.Location = new System.Drawing.Point(335, 24);
            this.BtnGetLastNum.Name = "BtnGetLastNum";
            this.BtnGetLastNum.Size = new System.Drawing.Size(75, 23);
            this.BtnGetLastNum.TabIndex = 1;
            this.BtnGetLastNum.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.BtnGetLastNum.UseVisualStyleBackColor = true;
            this.BtnGetLastNum.Click += new System.EventHandler(this.OnResetLastNumClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(219, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = AlneNix.MessageTranslator.TransMsg(29375);
            // 
            // PnlWebDel
            // 
            this.PnlWebDel.Controls.Add(this.MySelectLabel);
            this.PnlWebDel.Controls.Add(this.BunrColorLabel);
            this.PnlWebDel.Controls.Add(this.BtnWebDel);
            this.PnlWebDel.Location = new System.Drawing.Point(501, 183);
            this.PnlWebDel.Name = "PnlWebDel";
            this.PnlWebDel.Size = new System.Drawing.Size(453, 136);
            this.PnlWebDel.TabIndex = 101;
            // 
            // MySelectLabel
            // 
            this.MySelectLabel.AutoSize = true;
            this.MySelectLabel.ForeColor = System.Drawing.Color.Red;
            this.MySelectLabel.Location = new System.Drawing.Point(45, 86);
            this.MySelectLabel.Name = "label15";
            this.MySelectLabel.Size = new System.Drawing.Size(41, 12);
            this.MySelectLabel.TabIndex = 2;
            this.MySelectLabel.Text = AlneNix.MessageTranslator.TransMsg(29386);
            // 
            // BunrColorLabel
            // 
            this.BunrColorLabel.Location = new System.Drawing.Point(35, 32);
            this.BunrColorLabel.Name = "label7";
            this.BunrColorLabel.Size = new System.Drawing.Size(382, 40);
            this.BunrColorLabel.TabIndex = 1;
            this.BunrColorLabel.Text = AlneNix.MessageTranslator.TransMsg(47177);
            // 
            // BtnWebDel
            // 
            this.BtnWebDel.ForeColor = System.Drawing.Color.Maroon;
            this.BtnWebDel.Location = new System.Drawing.Point(316, 75);
            this.BtnWebDel.Name = "BtnWebDel";
            this.BtnWebDel.Size = new System.Drawing.Size(75, 23);
            this.BtnWebDel.TabIndex = 0;
            this.BtnWebDel.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnWebDel.UseVisualStyleBackColor = true;
            // 
            // PnlRemakeTable
            // 
            this.PnlRemakeTable.Controls.Add(this.WebDelLabel);
            this.PnlRemakeTable.Location = new System.Drawing.Point(224, 401);
            this.PnlRemakeTable.Name = "PnlRemakeTable";
            this.PnlRemakeTable.Size = new System.Drawing.Size(322, 92);
            this.PnlRemakeTable.TabIndex = 102;
            // 
            // WebDelLabel
            // 
            this.WebDelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WebDelLabel.Location = new System.Drawing.Point(38, 33);
            this.WebDelLabel.Name = "label8";
            this.WebDelLabel.Size = new System.Drawing.Size(236, 39);
            this.WebDelLabel.TabIndex = 0;
            this.WebDelLabel.Text = AlneNix.MessageTranslator.TransMsg(29388);
            // 
            // PnlResetTable
            // 
            this.PnlResetTable.Controls.Add(this.ResetTableLabel);
            this.PnlResetTable.Controls.Add(this.BtnRemakeTable);
            this.PnlResetTable.Controls.Add(this.RemakeTableLabel);
            this.PnlResetTable.Location = new System.Drawing.Point(277, 356);
            this.PnlResetTable.Name = "PnlResetTable";
            this.PnlResetTable.Size = new System.Drawing.Size(354, 93);
            this.PnlResetTable.TabIndex = 103;
            // 
            // ResetTableLabel
            // 
            this.ResetTableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetTableLabel.Location = new System.Drawing.Point(27, 57);
            this.ResetTableLabel.Name = "label12";
            this.ResetTableLabel.Size = new System.Drawing.Size(234, 30);
            this.ResetTableLabel.TabIndex = 2;
            this.ResetTableLabel.Text = AlneNix.MessageTranslator.TransMsg(29389);
            this.ResetTableLabel.Visible = false;
            // 
            // BtnRemakeTable
            // 
            this.BtnRemakeTable.Location = new System.Drawing.Point(276, 61);
            this.BtnRemakeTable.Name = "BtnResetTable";
            this.BtnRemakeTable.Size = new System.Drawing.Size(75, 23);
            this.BtnRemakeTable.TabIndex = 1;
            this.BtnRemakeTable.Text = AlneNix.MessageTranslator.TransMsg(3852);
            this.BtnRemakeTable.UseVisualStyleBackColor = true;
            this.BtnRemakeTable.Visible = false;
            this.BtnRemakeTable.Click += new System.EventHandler(this.RepairDecimalScales);
            // 
            // RemakeTableLabel
            // 
            this.RemakeTableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RemakeTableLabel.Location = new System.Drawing.Point(40, 31);
            this.RemakeTableLabel.Name = "label11";
            this.RemakeTableLabel.Size = new System.Drawing.Size(278, 23);
            this.RemakeTableLabel.TabIndex = 0;
            this.RemakeTableLabel.Text = AlneNix.MessageTranslator.TransMsg(43997);
            // 
            // PnlHimoku
            // 
            this.PnlHimoku.Controls.Add(this.HimokuLabel);
            this.PnlHimoku.Controls.Add(this.BtnHimokuAdd);
            this.PnlHimoku.Controls.Add(this.BtnHimokuTouroku);
            this.PnlHimoku.Controls.Add(this.BtnHimokuHyouji);
            this.PnlHimoku.Controls.Add(this.GridHimoku);
            this.PnlHimoku.Location = new System.Drawing.Point(331, 313);
            this.PnlHimoku.Name = "PnlHimoku";
            this.PnlHimoku.Size = new System.Drawing.Size(315, 180);
            this.PnlHimoku.TabIndex = 106;
            // 
            // HimokuLabel
            // 
            this.HimokuLabel.Location = new System.Drawing.Point(15, 75);
            this.HimokuLabel.Name = "label3";
            this.HimokuLabel.Size = new System.Drawing.Size(124, 52);
            this.HimokuLabel.TabIndex = 4;
            this.HimokuLabel.Text = AlneNix.MessageTranslator.TransMsg(29391);
            // 
            // BtnHimokuAdd
            // 
            this.BtnHimokuAdd.Location = new System.Drawing.Point(15, 44);
            this.BtnHimokuAdd.Name = "BtnHimokuDelete";
            this.BtnHimokuAdd.Size = new System.Drawing.Size(124, 23);
            this.BtnHimokuAdd.TabIndex = 3;
            this.BtnHimokuAdd.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnHimokuAdd.UseVisualStyleBackColor = true;
            this.BtnHimokuAdd.Click += new System.EventHandler(this.OnDeleteHimokuRows);
            // 
            // BtnHimokuTouroku
            // 
            this.BtnHimokuTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnHimokuTouroku.Location = new System.Drawing.Point(15, 135);
            this.BtnHimokuTouroku.Name = "BtnHimokuTouroku";
            this.BtnHimokuTouroku.Size = new System.Drawing.Size(124, 23);
            this.BtnHimokuTouroku.TabIndex = 2;
            this.BtnHimokuTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnHimokuTouroku.UseVisualStyleBackColor = true;
            this.BtnHimokuTouroku.Click += new System.EventHandler(this.SaveHimokuList);
            // 
            // BtnHimokuHyouji
            // 
            this.BtnHimokuHyouji.Location = new System.Drawing.Point(15, 15);
            this.BtnHimokuHyouji.Name = "BtnHimokuHyouji";
            this.BtnHimokuHyouji.Size = new System.Drawing.Size(124, 23);
            this.BtnHimokuHyouji.TabIndex = 1;
            this.BtnHimokuHyouji.Text = AlneNix.MessageTranslator.TransMsg(29380);
            this.BtnHimokuHyouji.UseVisualStyleBackColor = true;
            this.BtnHimokuHyouji.Click += new System.EventHandler(this.BtnHimokuHyouji_Click);
            // 
            // GridHimoku
            // 
            this.GridHimoku.AllowUserToAddRows = false;
            this.GridHimoku.AllowUserToOrderColumns = true;
            this.GridHimoku.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridHimoku.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.GridHimoku.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridHimoku.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridHimoku.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridHimoku.EnableHeadersVisualStyles = false;
            this.GridHimoku.Location = new System.Drawing.Point(145, 3);
            this.GridHimoku.MultiSelect = false;
            this.GridHimoku.Name = "GridHimoku";
            this.GridHimoku.RowHeadersWidth = 21;
            this.GridHimoku.RowTemplate.Height = 21;
            this.GridHimoku.Size = new System.Drawing.Size(167, 174);
            this.GridHimoku.TabIndex = 0;
            this.GridHimoku.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ValidateHimokuKey);
            // 
            // PnlUserBtnArea
            // 
            this.PnlUserBtnArea.Controls.Add(this.UserBtnLabel);
            this.PnlUserBtnArea.Controls.Add(this.BtnUserBtnDelete);
            this.PnlUserBtnArea.Controls.Add(this.UserBtnKindBox);
            this.PnlUserBtnArea.Controls.Add(this.BtnUserBtnAdd);
            this.PnlUserBtnArea.Controls.Add(this.UserBtnNameBox);
            this.PnlUserBtnArea.Controls.Add(this.UserBtnHost);
            this.PnlUserBtnArea.Location = new System.Drawing.Point(382, 281);
            this.PnlUserBtnArea.Name = "pnlAddDesName";
            this.PnlUserBtnArea.Size = new System.Drawing.Size(501, 157);
            this.PnlUserBtnArea.TabIndex = 107;
            // 
            // UserBtnLabel
            // 
            this.UserBtnLabel.AutoSize = true;
            this.UserBtnLabel.Location = new System.Drawing.Point(350, 101);
            this.UserBtnLabel.Name = "label4";
            this.UserBtnLabel.Size = new System.Drawing.Size(168, 12);
            this.UserBtnLabel.TabIndex = 5;
            this.UserBtnLabel.Text = AlneNix.MessageTranslator.TransMsg(29392);
            // 
            // BtnUserBtnDelete
            // 
            this.BtnUserBtnDelete.Location = new System.Drawing.Point(347, 67);
            this.BtnUserBtnDelete.Name = "BtnDelDesName";
            this.BtnUserBtnDelete.Size = new System.Drawing.Size(75, 23);
            this.BtnUserBtnDelete.TabIndex = 4;
            this.BtnUserBtnDelete.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnUserBtnDelete.UseVisualStyleBackColor = true;
            this.BtnUserBtnDelete.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // UserBtnKindBox
            // 
            this.UserBtnKindBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.UserBtnKindBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserBtnKindBox.FormattingEnabled = true;
            this.UserBtnKindBox.Location = new System.Drawing.Point(346, 39);
            this.UserBtnKindBox.Name = "CBxDelDesName";
            this.UserBtnKindBox.Size = new System.Drawing.Size(121, 20);
            this.UserBtnKindBox.TabIndex = 3;
            // 
            // BtnUserBtnAdd
            // 
            this.BtnUserBtnAdd.ForeColor = System.Drawing.Color.Maroon;
            this.BtnUserBtnAdd.Location = new System.Drawing.Point(205, 65);
            this.BtnUserBtnAdd.Name = "BtnAddDesName";
            this.BtnUserBtnAdd.Size = new System.Drawing.Size(75, 23);
            this.BtnUserBtnAdd.TabIndex = 2;
            this.BtnUserBtnAdd.Text = AlneNix.MessageTranslator.TransMsg(3988);
            this.BtnUserBtnAdd.UseVisualStyleBackColor = true;
            this.BtnUserBtnAdd.Click += new System.EventHandler(this.OnAddClick);
            // 
            // UserBtnNameBox
            // 
            this.UserBtnNameBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.UserBtnNameBox.Location = new System.Drawing.Point(203, 39);
            this.UserBtnNameBox.Name = "EditAddDesName";
            this.UserBtnNameBox.ReadOnly = true;
            this.UserBtnNameBox.Size = new System.Drawing.Size(122, 19);
            this.UserBtnNameBox.TabIndex = 1;
            // 
            // UserBtnHost
            // 
            this.UserBtnHost._Caption = AlneNix.MessageTranslator.TransMsg(29393);
            this.UserBtnHost._ItemIndex = -1;
            this.UserBtnHost._Items = AlneNix.MessageTranslator.TransMsg(45194);
            this.UserBtnHost._PropertyName = null;
            this.UserBtnHost._UseSSBinding = false;
            this.UserBtnHost.Location = new System.Drawing.Point(28, 31);
            this.UserBtnHost.Name = "RdoAddDesName";
            this.UserBtnHost.Size = new System.Drawing.Size(153, 100);
            this.UserBtnHost.TabIndex = 0;
            this.UserBtnHost.TabStop = false;
            this.UserBtnHost.Text = AlneNix.MessageTranslator.TransMsg(29393);
            this.UserBtnHost.YokoNarabi = false;
            this.UserBtnHost.On_Click += new RadioButtonGroup.Click(this.OnDDListSelectionChanged);
            // 
            // PnlUserBtn
            // 
            this.PnlUserBtn.Controls.Add(this.BtnUserBtnUp);
            this.PnlUserBtn.Controls.Add(this.BtnUserBtnTouroku);
            this.PnlUserBtn.Controls.Add(this.BtnUserBtnHyouji);
            this.PnlUserBtn.Controls.Add(this.GridUserBtn);
            this.PnlUserBtn.Location = new System.Drawing.Point(416, 247);
            this.PnlUserBtn.Name = "PnlUserBtn";
            this.PnlUserBtn.Size = new System.Drawing.Size(388, 122);
            this.PnlUserBtn.TabIndex = 108;
            // 
            // BtnUserBtnUp
            // 
            this.BtnUserBtnUp.Location = new System.Drawing.Point(27, 86);
            this.BtnUserBtnUp.Name = "BtnUserBtnDel";
            this.BtnUserBtnUp.Size = new System.Drawing.Size(75, 23);
            this.BtnUserBtnUp.TabIndex = 3;
            this.BtnUserBtnUp.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnUserBtnUp.UseVisualStyleBackColor = true;
            this.BtnUserBtnUp.Click += new System.EventHandler(this.DeleteUserButton);
            // 
            // BtnUserBtnTouroku
            // 
            this.BtnUserBtnTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnUserBtnTouroku.Location = new System.Drawing.Point(27, 49);
            this.BtnUserBtnTouroku.Name = "BtnUserBtnTouroku";
            this.BtnUserBtnTouroku.Size = new System.Drawing.Size(75, 23);
            this.BtnUserBtnTouroku.TabIndex = 2;
            this.BtnUserBtnTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnUserBtnTouroku.UseVisualStyleBackColor = true;
            this.BtnUserBtnTouroku.Click += new System.EventHandler(this.BtnUserBtnTouroku_Click);
            // 
            // BtnUserBtnHyouji
            // 
            this.BtnUserBtnHyouji.Location = new System.Drawing.Point(27, 17);
            this.BtnUserBtnHyouji.Name = "BtnUserBtnHyouji";
            this.BtnUserBtnHyouji.Size = new System.Drawing.Size(75, 23);
            this.BtnUserBtnHyouji.TabIndex = 1;
            this.BtnUserBtnHyouji.Text = AlneNix.MessageTranslator.TransMsg(29394);
            this.BtnUserBtnHyouji.UseVisualStyleBackColor = true;
            this.BtnUserBtnHyouji.Click += new System.EventHandler(this.OnUserButtonFormLoad);
            // 
            // GridUserBtn
            // 
            this.GridUserBtn.AllowUserToAddRows = false;
            this.GridUserBtn.AllowUserToOrderColumns = true;
            this.GridUserBtn.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridUserBtn.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.GridUserBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridUserBtn.AutoGenerateColumns = false;
            this.GridUserBtn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridUserBtn.DataSource = this.UserBtnBindingSource;
            this.GridUserBtn.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridUserBtn.EnableHeadersVisualStyles = false;
            this.GridUserBtn.Location = new System.Drawing.Point(120, 3);
            this.GridUserBtn.MultiSelect = false;
            this.GridUserBtn.Name = "GridUserBtn";
            this.GridUserBtn.RowHeadersWidth = 21;
            this.GridUserBtn.RowTemplate.Height = 21;
            this.GridUserBtn.Size = new System.Drawing.Size(265, 116);
            this.GridUserBtn.TabIndex = 0;
            this.GridUserBtn.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnUserButtonCellValueChanged);
            this.GridUserBtn.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserButtonRowAdded);
            // 
            // PnlMySelectArea
            // 
            this.PnlMySelectArea.Controls.Add(this.CBMySelectOr);
            this.PnlMySelectArea.Controls.Add(this.CBMySelectAnd);
            this.PnlMySelectArea.Controls.Add(this.MySelectKindBox);
            this.PnlMySelectArea.Controls.Add(this.BtnMySelectTouroku);
            this.PnlMySelectArea.Controls.Add(this.BtnMySelectDelete);
            this.PnlMySelectArea.Controls.Add(this.BtnMySelectDown);
            this.PnlMySelectArea.Controls.Add(this.BtnMySelectUp);
            this.PnlMySelectArea.Controls.Add(this.BtnMySelectHyouji);
            this.PnlMySelectArea.Controls.Add(this.GrdMySelect);
            this.PnlMySelectArea.Location = new System.Drawing.Point(48, 559);
            this.PnlMySelectArea.Name = "PnlMySelect";
            this.PnlMySelectArea.Size = new System.Drawing.Size(490, 234);
            this.PnlMySelectArea.TabIndex = 110;
            // 
            // CBMySelectOr
            // 
            this.CBMySelectOr._PropertyName = "CBMySelectAndChecked";
            this.CBMySelectOr._Text = "or";
            this.CBMySelectOr.AccessibleName = "ao";
            this.CBMySelectOr.Appearance = System.Windows.Forms.Appearance.Button;
            this.CBMySelectOr.Location = new System.Drawing.Point(76, 91);
            this.CBMySelectOr.Name = "CBMySelectOr";
            this.CBMySelectOr.Size = new System.Drawing.Size(53, 23);
            this.CBMySelectOr.TabIndex = 8;
            this.CBMySelectOr.Text = "or";
            this.CBMySelectOr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CBMySelectOr.UseVisualStyleBackColor = true;
            this.CBMySelectOr.Click += new System.EventHandler(this.OnSelectAndUnchecked);
            // 
            // CBMySelectAnd
            // 
            this.CBMySelectAnd._PropertyName = "CBMySelectAndChecked";
            this.CBMySelectAnd._Text = "and";
            this.CBMySelectAnd.AccessibleName = "ao";
            this.CBMySelectAnd.Appearance = System.Windows.Forms.Appearance.Button;
            this.CBMySelectAnd.Checked = true;
            this.CBMySelectAnd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBMySelectAnd.Location = new System.Drawing.Point(18, 91);
            this.CBMySelectAnd.Name = "CBMySelectAnd";
            this.CBMySelectAnd.Size = new System.Drawing.Size(53, 23);
            this.CBMySelectAnd.TabIndex = 7;
            this.CBMySelectAnd.Text = "and";
            this.CBMySelectAnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CBMySelectAnd.UseVisualStyleBackColor = true;
            this.CBMySelectAnd.Click += new System.EventHandler(this.OnSelectAndChecked);
            // 
            // MySelectKindBox
            // 
            this.MySelectKindBox.FormattingEnabled = true;
            this.MySelectKindBox.Location = new System.Drawing.Point(18, 10);
            this.MySelectKindBox.Name = "CBoxMySelect";
            this.MySelectKindBox.Size = new System.Drawing.Size(111, 20);
            this.MySelectKindBox.TabIndex = 6;
            // 
            // BtnMySelectTouroku
            // 
            this.BtnMySelectTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnMySelectTouroku.Location = new System.Drawing.Point(18, 119);
            this.BtnMySelectTouroku.Name = "BtnMySelectTouroku";
            this.BtnMySelectTouroku.Size = new System.Drawing.Size(111, 23);
            this.BtnMySelectTouroku.TabIndex = 5;
            this.BtnMySelectTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnMySelectTouroku.UseVisualStyleBackColor = true;
            this.BtnMySelectTouroku.Click += new System.EventHandler(this.SaveMySelect_Click);
            // 
            // BtnMySelectDelete
            // 
            this.BtnMySelectDelete.Location = new System.Drawing.Point(18, 146);
            this.BtnMySelectDelete.Name = "BtnMySelectDelete";
            this.BtnMySelectDelete.Size = new System.Drawing.Size(111, 23);
            this.BtnMySelectDelete.TabIndex = 4;
            this.BtnMySelectDelete.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnMySelectDelete.UseVisualStyleBackColor = true;
            this.BtnMySelectDelete.Click += new System.EventHandler(this.DeleteRow_Click);
            // 
            // BtnMySelectDown
            // 
            this.BtnMySelectDown.Location = new System.Drawing.Point(18, 63);
            this.BtnMySelectDown.Name = "BtnMySelectDown";
            this.BtnMySelectDown.Size = new System.Drawing.Size(111, 23);
            this.BtnMySelectDown.TabIndex = 3;
            this.BtnMySelectDown.Text = AlneNix.MessageTranslator.TransMsg(4712);
            this.BtnMySelectDown.UseVisualStyleBackColor = true;
            this.BtnMySelectDown.Click += new System.EventHandler(this.MoveRowDown_Click);
            // 
            // BtnMySelectUp
            // 
            this.BtnMySelectUp.Location = new System.Drawing.Point(18, 36);
            this.BtnMySelectUp.Name = "BtnMySelectUp";
            this.BtnMySelectUp.Size = new System.Drawing.Size(111, 23);
            this.BtnMySelectUp.TabIndex = 2;
            this.BtnMySelectUp.Text = AlneNix.MessageTranslator.TransMsg(4711);
            this.BtnMySelectUp.UseVisualStyleBackColor = true;
            this.BtnMySelectUp.Click += new System.EventHandler(this.MoveRowUp_Click);
            // 
            // BtnMySelectHyouji
            // 
            this.BtnMySelectHyouji.Location = new System.Drawing.Point(18, 173);
            this.BtnMySelectHyouji.Name = "BtnMySelectHyouji";
            this.BtnMySelectHyouji.Size = new System.Drawing.Size(111, 23);
            this.BtnMySelectHyouji.TabIndex = 1;
            this.BtnMySelectHyouji.Text = AlneNix.MessageTranslator.TransMsg(3927);
            this.BtnMySelectHyouji.UseVisualStyleBackColor = true;
            this.BtnMySelectHyouji.Visible = false;
            this.BtnMySelectHyouji.Click += new System.EventHandler(this.Reload_Click);
            // 
            // GrdMySelect
            // 
            this.GrdMySelect.AllowUserToAddRows = false;
            this.GrdMySelect.AllowUserToOrderColumns = true;
            this.GrdMySelect.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GrdMySelect.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.GrdMySelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GrdMySelect.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.GrdMySelect.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GrdMySelect.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GrdMySelect.EnableHeadersVisualStyles = false;
            this.GrdMySelect.Location = new System.Drawing.Point(142, 3);
            this.GrdMySelect.MultiSelect = false;
            this.GrdMySelect.Name = "GrdMySelect";
            this.GrdMySelect.RowHeadersWidth = 21;
            this.GrdMySelect.RowTemplate.Height = 21;
            this.GrdMySelect.Size = new System.Drawing.Size(345, 228);
            this.GrdMySelect.TabIndex = 0;
            // 
            // PnlOPROCheck
            // 
            this.PnlOPROCheck.Controls.Add(this.BtnReConnect);
            this.PnlOPROCheck.Controls.Add(this.BtnOPROCGICommit);
            this.PnlOPROCheck.Controls.Add(this.OPROCTextB);
            this.PnlOPROCheck.Controls.Add(this.OPROCLabel);
            this.PnlOPROCheck.Controls.Add(this.ServerLabel);
            this.PnlOPROCheck.Controls.Add(this.BtnPrinterList);
            this.PnlOPROCheck.Controls.Add(this.BtnServerList);
            this.PnlOPROCheck.Controls.Add(this.OPROCTextA);
            this.PnlOPROCheck.Controls.Add(this.BtnVersion);
            this.PnlOPROCheck.Location = new System.Drawing.Point(593, 111);
            this.PnlOPROCheck.Name = "PnlOPROCheck";
            this.PnlOPROCheck.Size = new System.Drawing.Size(518, 211);
            this.PnlOPROCheck.TabIndex = 111;
            this.PnlOPROCheck.Visible = false;
            // 
            // BtnReConnect
            // 
            this.BtnReConnect.Location = new System.Drawing.Point(17, 177);
            this.BtnReConnect.Name = "BtnReConnect";
            this.BtnReConnect.Size = new System.Drawing.Size(137, 23);
            this.BtnReConnect.TabIndex = 20;
            this.BtnReConnect.Text = AlneNix.MessageTranslator.TransMsg(29395);
            this.BtnReConnect.UseVisualStyleBackColor = true;
            this.BtnReConnect.Click += new System.EventHandler(this.TestReconnectDb_Click);
            // 
            // BtnOPROCGICommit
            // 
            this.BtnOPROCGICommit.ForeColor = System.Drawing.Color.Maroon;
            this.BtnOPROCGICommit.Location = new System.Drawing.Point(16, 56);
            this.BtnOPROCGICommit.Name = "BtnOPROCGICommit";
            this.BtnOPROCGICommit.Size = new System.Drawing.Size(138, 23);
            this.BtnOPROCGICommit.TabIndex = 19;
            this.BtnOPROCGICommit.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnOPROCGICommit.UseVisualStyleBackColor = true;
            // 
            // OPROCTextB
            // 
            this.OPROCTextB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OPROCTextB.Location = new System.Drawing.Point(168, 66);
            this.OPROCTextB.Multiline = true;
            this.OPROCTextB.Name = "txtOPROInfo";
            this.OPROCTextB.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.OPROCTextB.Size = new System.Drawing.Size(341, 125);
            this.OPROCTextB.TabIndex = 17;
            this.OPROCTextB.WordWrap = false;
            // 
            // OPROCLabel
            // 
            this.OPROCLabel.Location = new System.Drawing.Point(24, 34);
            this.OPROCLabel.Name = "label16";
            this.OPROCLabel.Size = new System.Drawing.Size(42, 16);
            this.OPROCLabel.TabIndex = 16;
            this.OPROCLabel.Text = "CGI";
            // 
            // ServerLabel
            // 
            this.ServerLabel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerLabel.Location = new System.Drawing.Point(14, 9);
            this.ServerLabel.Name = "label14";
            this.ServerLabel.Size = new System.Drawing.Size(166, 16);
            this.ServerLabel.TabIndex = 15;
            this.ServerLabel.Text = "OPRO XServer";
            // 
            // BtnPrinterList
            // 
            this.BtnPrinterList.Location = new System.Drawing.Point(16, 148);
            this.BtnPrinterList.Name = "BtnPrinterList";
            this.BtnPrinterList.Size = new System.Drawing.Size(137, 23);
            this.BtnPrinterList.TabIndex = 14;
            this.BtnPrinterList.Text = AlneNix.MessageTranslator.TransMsg(29396);
            this.BtnPrinterList.UseVisualStyleBackColor = true;
            this.BtnPrinterList.Click += new System.EventHandler(this.TestPrinterList_Click);
            // 
            // BtnServerList
            // 
            this.BtnServerList.Location = new System.Drawing.Point(17, 119);
            this.BtnServerList.Name = "BtnServerList";
            this.BtnServerList.Size = new System.Drawing.Size(137, 23);
            this.BtnServerList.TabIndex = 13;
            this.BtnServerList.Text = AlneNix.MessageTranslator.TransMsg(29397);
            this.BtnServerList.UseVisualStyleBackColor = true;
            this.BtnServerList.Click += new System.EventHandler(this.TestServerList_Click);
            // 
            // OPROCTextA
            // 
            this.OPROCTextA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OPROCTextA.Location = new System.Drawing.Point(77, 31);
            this.OPROCTextA.Name = "EdtOPROCGI";
            this.OPROCTextA.Size = new System.Drawing.Size(435, 19);
            this.OPROCTextA.TabIndex = 12;
            // 
            // BtnVersion
            // 
            this.BtnVersion.Location = new System.Drawing.Point(17, 90);
            this.BtnVersion.Name = "BtnVersion";
            this.BtnVersion.Size = new System.Drawing.Size(137, 23);
            this.BtnVersion.TabIndex = 11;
            this.BtnVersion.Text = AlneNix.MessageTranslator.TransMsg(29398);
            this.BtnVersion.UseVisualStyleBackColor = true;
            this.BtnVersion.Click += new System.EventHandler(this.TestVersion_Click);
            // 
            // PnlMessage
            // 
            this.PnlMessage.Controls.Add(this.YobidasiBtnKindBox);
            this.PnlMessage.Controls.Add(this.BtnMessageHyouji);
            this.PnlMessage.Controls.Add(this.BtnMessageTouroku);
            this.PnlMessage.Controls.Add(this.MessageTextBox);
            this.PnlMessage.Controls.Add(this.MessageLabel);
            this.PnlMessage.Location = new System.Drawing.Point(12, 599);
            this.PnlMessage.Name = "PnlMessage";
            this.PnlMessage.Size = new System.Drawing.Size(487, 165);
            this.PnlMessage.TabIndex = 112;
            // 
            // YobidasiBtnKindBox
            // 
            this.YobidasiBtnKindBox.FormattingEnabled = true;
            this.YobidasiBtnKindBox.Location = new System.Drawing.Point(17, 43);
            this.YobidasiBtnKindBox.Name = "CBoxMessage";
            this.YobidasiBtnKindBox.Size = new System.Drawing.Size(111, 20);
            this.YobidasiBtnKindBox.TabIndex = 21;
            // 
            // BtnMessageHyouji
            // 
            this.BtnMessageHyouji.Location = new System.Drawing.Point(17, 98);
            this.BtnMessageHyouji.Name = "BtnMessageHyouji";
            this.BtnMessageHyouji.Size = new System.Drawing.Size(111, 23);
            this.BtnMessageHyouji.TabIndex = 20;
            this.BtnMessageHyouji.Text = AlneNix.MessageTranslator.TransMsg(3927);
            this.BtnMessageHyouji.UseVisualStyleBackColor = true;
            this.BtnMessageHyouji.Visible = false;
            this.BtnMessageHyouji.Click += new System.EventHandler(this.LoadMessageFields);
            // 
            // BtnMessageTouroku
            // 
            this.BtnMessageTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnMessageTouroku.Location = new System.Drawing.Point(17, 69);
            this.BtnMessageTouroku.Name = "BtnMessageTouroku";
            this.BtnMessageTouroku.Size = new System.Drawing.Size(111, 23);
            this.BtnMessageTouroku.TabIndex = 19;
            this.BtnMessageTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnMessageTouroku.UseVisualStyleBackColor = true;
            this.BtnMessageTouroku.Click += new System.EventHandler(this.SaveMessageFields);
            // 
            // MessageTextBox
            // 
            this.MessageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageTextBox.Location = new System.Drawing.Point(141, 43);
            this.MessageTextBox.Multiline = true;
            this.MessageTextBox.Name = "txtMessage";
            this.MessageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.MessageTextBox.Size = new System.Drawing.Size(330, 95);
            this.MessageTextBox.TabIndex = 17;
            this.MessageTextBox.WordWrap = false;
            // 
            // MessageLabel
            // 
            this.MessageLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MessageLabel.Location = new System.Drawing.Point(139, 21);
            this.MessageLabel.Name = "lblMessage";
            this.MessageLabel.Size = new System.Drawing.Size(235, 16);
            this.MessageLabel.TabIndex = 15;
            this.MessageLabel.Text = AlneNix.MessageTranslator.TransMsg(38128);
            // 
            // PnlYobidasiBtn
            // 
            this.PnlYobidasiBtn.Controls.Add(this.BtnYobidasiBtnAdd);
            this.PnlYobidasiBtn.Controls.Add(this.BtnYobidasiBtnTouroku);
            this.PnlYobidasiBtn.Controls.Add(this.BtnYobidasiBtnHyouji);
            this.PnlYobidasiBtn.Controls.Add(this.GridYobidasiBtn);
            this.PnlYobidasiBtn.Location = new System.Drawing.Point(639, 83);
            this.PnlYobidasiBtn.Name = "PnlYobidasiBtn";
            this.PnlYobidasiBtn.Size = new System.Drawing.Size(388, 122);
            this.PnlYobidasiBtn.TabIndex = 114;
            // 
            // BtnYobidasiBtnAdd
            // 
            this.BtnYobidasiBtnAdd.Location = new System.Drawing.Point(27, 86);
            this.BtnYobidasiBtnAdd.Name = "BtnYobidasiBtnDel";
            this.BtnYobidasiBtnAdd.Size = new System.Drawing.Size(76, 23);
            this.BtnYobidasiBtnAdd.TabIndex = 3;
            this.BtnYobidasiBtnAdd.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnYobidasiBtnAdd.UseVisualStyleBackColor = true;
            this.BtnYobidasiBtnAdd.Click += new System.EventHandler(this.DeleteYobidasiButton);
            // 
            // BtnYobidasiBtnTouroku
            // 
            this.BtnYobidasiBtnTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnYobidasiBtnTouroku.Location = new System.Drawing.Point(27, 49);
            this.BtnYobidasiBtnTouroku.Name = "BtnYobidasiBtnTouroku";
            this.BtnYobidasiBtnTouroku.Size = new System.Drawing.Size(76, 23);
            this.BtnYobidasiBtnTouroku.TabIndex = 2;
            this.BtnYobidasiBtnTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnYobidasiBtnTouroku.UseVisualStyleBackColor = true;
            this.BtnYobidasiBtnTouroku.Click += new System.EventHandler(this.BtnYobidasiBtnTouroku_Click);
            // 
            // BtnYobidasiBtnHyouji
            // 
            this.BtnYobidasiBtnHyouji.Location = new System.Drawing.Point(27, 17);
            this.BtnYobidasiBtnHyouji.Name = "BtnYobidasiBtnHyouji";
            this.BtnYobidasiBtnHyouji.Size = new System.Drawing.Size(76, 23);
            this.BtnYobidasiBtnHyouji.TabIndex = 1;
            this.BtnYobidasiBtnHyouji.Text = AlneNix.MessageTranslator.TransMsg(29394);
            this.BtnYobidasiBtnHyouji.UseVisualStyleBackColor = true;
            this.BtnYobidasiBtnHyouji.Click += new System.EventHandler(this.OnYobidasiFormLoad);
            // 
            // GridYobidasiBtn
            // 
            this.GridYobidasiBtn.AllowUserToAddRows = false;
            this.GridYobidasiBtn.AllowUserToOrderColumns = true;
            this.GridYobidasiBtn.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridYobidasiBtn.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.GridYobidasiBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridYobidasiBtn.AutoGenerateColumns = false;
            this.GridYobidasiBtn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridYobidasiBtn.DataSource = this.YobidasiBindingSource;
            this.GridYobidasiBtn.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridYobidasiBtn.EnableHeadersVisualStyles = false;
            this.GridYobidasiBtn.Location = new System.Drawing.Point(120, 3);
            this.GridYobidasiBtn.MultiSelect = false;
            this.GridYobidasiBtn.Name = "GridYobidasiBtn";
            this.GridYobidasiBtn.RowHeadersWidth = 21;
            this.GridYobidasiBtn.RowTemplate.Height = 21;
            this.GridYobidasiBtn.Size = new System.Drawing.Size(265, 116);
            this.GridYobidasiBtn.TabIndex = 0;
            this.GridYobidasiBtn.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnYobidasiCellValueChanged);
            this.GridYobidasiBtn.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnYobidasiRowAdded);
            // 
            // PnlYobidasiBtnArea
            // 
            this.PnlYobidasiBtnArea.Controls.Add(this.BtnPBumoHide);
            this.PnlYobidasiBtnArea.Controls.Add(this.BtnKakusi);
            this.PnlYobidasiBtnArea.Controls.Add(this.PBumoValueD);
            this.PnlYobidasiBtnArea.Controls.Add(this.YobidasiLabel);
            this.PnlYobidasiBtnArea.Controls.Add(this.PBumoValueA);
            this.PnlYobidasiBtnArea.Controls.Add(this.PBumoValueB);
            this.PnlYobidasiBtnArea.Controls.Add(this.PBumoValueC);
            this.PnlYobidasiBtnArea.Controls.Add(this.BtnPBumoAddA);
            this.PnlYobidasiBtnArea.Controls.Add(this.BtnPBumoAddB);
            this.PnlYobidasiBtnArea.Location = new System.Drawing.Point(684, 41);
            this.PnlYobidasiBtnArea.Name = "PnlMailTest";
            this.PnlYobidasiBtnArea.Size = new System.Drawing.Size(1153, 161);
            this.PnlYobidasiBtnArea.TabIndex = 115;
            // 
            // BtnPBumoHide
            // 
            this.BtnPBumoHide.Location = new System.Drawing.Point(42, 101);
            this.BtnPBumoHide.Name = "BtnWLClear";
            this.BtnPBumoHide.Size = new System.Drawing.Size(75, 23);
            this.BtnPBumoHide.TabIndex = 9;
            this.BtnPBumoHide.Text = AlneNix.MessageTranslator.TransMsg(41194);
            this.BtnPBumoHide.UseVisualStyleBackColor = true;
            this.BtnPBumoHide.Click += new System.EventHandler(this.ResetServerSelection_Click);
            // 
            // BtnKakusi
            // 
            this.BtnKakusi.Location = new System.Drawing.Point(13, 135);
            this.BtnKakusi.Name = "BtnKakusi";
            this.BtnKakusi.Size = new System.Drawing.Size(67, 20);
            this.BtnKakusi.TabIndex = 8;
            this.BtnKakusi.Text = AlneNix.MessageTranslator.TransMsg(41019);
            this.BtnKakusi.UseVisualStyleBackColor = true;
            this.BtnKakusi.Visible = false;
            this.BtnKakusi.Click += new System.EventHandler(this.BtnKakusi_Click);
            // 
            // PBumoValueD
            // 
            this.PBumoValueD.EditorWidth = 246;
            this.PBumoValueD._Caption = AlneNix.MessageTranslator.TransMsg(41020);
            this.PBumoValueD._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueD._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.PBumoValueD._HintMsg = null;
            this.PBumoValueD._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PBumoValueD._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.PBumoValueD.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueD.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueD._PropertyName = "";
            this.PBumoValueD._RowCount = 0;
            this.PBumoValueD._StrVal = AlneNix.MessageTranslator.TransMsg(7615);
            this.PBumoValueD._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PBumoValueD._UseSSBinding = false;
            this.PBumoValueD.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueD.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.PBumoValueD.Location = new System.Drawing.Point(624, 34);
            this.PBumoValueD.Name = "EditReceAdr";
            this.PBumoValueD.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.PBumoValueD.Size = new System.Drawing.Size(452, 20);
            this.PBumoValueD.TabIndex = 7;
            this.PBumoValueD.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PBumoValueD.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueD.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // YobidasiLabel
            // 
            this.YobidasiLabel.AutoSize = true;
            this.YobidasiLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.YobidasiLabel.Location = new System.Drawing.Point(38, 22);
            this.YobidasiLabel.Name = "label6";
            this.YobidasiLabel.Size = new System.Drawing.Size(91, 12);
            this.YobidasiLabel.TabIndex = 6;
            this.YobidasiLabel.Text = AlneNix.MessageTranslator.TransMsg(41021);
            // 
            // PBumoValueA
            // 
            this.PBumoValueA.EditorWidth = 246;
            this.PBumoValueA._Caption = AlneNix.MessageTranslator.TransMsg(41022);
            this.PBumoValueA._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueA._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.PBumoValueA._HintMsg = null;
            this.PBumoValueA._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PBumoValueA._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.PBumoValueA.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueA.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueA._PropertyName = "";
            this.PBumoValueA._RowCount = 0;
            this.PBumoValueA._StrVal = AlneNix.MessageTranslator.TransMsg(7615);
            this.PBumoValueA._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PBumoValueA._UseSSBinding = false;
            this.PBumoValueA.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueA.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.PBumoValueA.Location = new System.Drawing.Point(172, 32);
            this.PBumoValueA.Name = "EditSendAdr";
            this.PBumoValueA.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.PBumoValueA.Size = new System.Drawing.Size(428, 20);
            this.PBumoValueA.TabIndex = 5;
            this.PBumoValueA.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PBumoValueA.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueA.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // PBumoValueB
            // 
            this.PBumoValueB.EditorWidth = 246;
            this.PBumoValueB._Caption = AlneNix.MessageTranslator.TransMsg(36472);
            this.PBumoValueB._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueB._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.PBumoValueB._HintMsg = null;
            this.PBumoValueB._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PBumoValueB._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.PBumoValueB.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueB.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueB._PropertyName = "";
            this.PBumoValueB._RowCount = 0;
            this.PBumoValueB._StrVal = AlneNix.MessageTranslator.TransMsg(41023);
            this.PBumoValueB._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PBumoValueB._UseSSBinding = false;
            this.PBumoValueB.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueB.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.PBumoValueB.Location = new System.Drawing.Point(172, 71);
            this.PBumoValueB.Name = "EditSubject";
            this.PBumoValueB.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.PBumoValueB.Size = new System.Drawing.Size(904, 20);
            this.PBumoValueB.TabIndex = 4;
            this.PBumoValueB.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PBumoValueB.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueB.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // PBumoValueC
            // 
            this.PBumoValueC.EditorWidth = 246;
            this.PBumoValueC._Caption = AlneNix.MessageTranslator.TransMsg(36471);
            this.PBumoValueC._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueC._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.PBumoValueC._HintMsg = null;
            this.PBumoValueC._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PBumoValueC._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.PBumoValueC.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueC.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PBumoValueC._PropertyName = "";
            this.PBumoValueC._RowCount = 3;
            this.PBumoValueC._StrVal = AlneNix.MessageTranslator.TransMsg(41024);
            this.PBumoValueC._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PBumoValueC._UseSSBinding = false;
            this.PBumoValueC.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueC.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.PBumoValueC.Location = new System.Drawing.Point(172, 100);
            this.PBumoValueC.Name = "EditBody";
            this.PBumoValueC.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.PBumoValueC.Size = new System.Drawing.Size(904, 23);
            this.PBumoValueC.TabIndex = 3;
            this.PBumoValueC.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PBumoValueC.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoValueC.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // BtnPBumoAddA
            // 
            this.BtnPBumoAddA.Location = new System.Drawing.Point(42, 72);
            this.BtnPBumoAddA.Name = "BtnRecv";
            this.BtnPBumoAddA.Size = new System.Drawing.Size(75, 23);
            this.BtnPBumoAddA.TabIndex = 1;
            this.BtnPBumoAddA.Text = AlneNix.MessageTranslator.TransMsg(40558);
            this.BtnPBumoAddA.UseVisualStyleBackColor = true;
            this.BtnPBumoAddA.Click += new System.EventHandler(this.ReceiveMail_Click);
            // 
            // BtnPBumoAddB
            // 
            this.BtnPBumoAddB.Location = new System.Drawing.Point(42, 44);
            this.BtnPBumoAddB.Name = "BtnSend";
            this.BtnPBumoAddB.Size = new System.Drawing.Size(75, 23);
            this.BtnPBumoAddB.TabIndex = 0;
            this.BtnPBumoAddB.Text = AlneNix.MessageTranslator.TransMsg(36465);
            this.BtnPBumoAddB.UseVisualStyleBackColor = true;
            this.BtnPBumoAddB.Click += new System.EventHandler(this.SendTestMail_Click);
            // 
            // PnlPBumoMeisai
            // 
            this.PnlPBumoMeisai.Controls.Add(this.PBumoComboA);
            this.PnlPBumoMeisai.Controls.Add(this.BtnPBumoFldSet);
            this.PnlPBumoMeisai.Controls.Add(this.PBumoComboB);
            this.PnlPBumoMeisai.Controls.Add(this.BtnPBumoMeisaiCancel);
            this.PnlPBumoMeisai.Controls.Add(this.BtnPBumoMeisaiTouroku);
            this.PnlPBumoMeisai.Controls.Add(this.PBumoTextBox);
            this.PnlPBumoMeisai.Controls.Add(this.PBumoLabel);
            this.PnlPBumoMeisai.Location = new System.Drawing.Point(753, 9);
            this.PnlPBumoMeisai.Name = "PnlPBumoMeisai";
            this.PnlPBumoMeisai.Size = new System.Drawing.Size(487, 203);
            this.PnlPBumoMeisai.TabIndex = 113;
            // 
            // PBumoComboA
            // 
            this.PBumoComboA.FormattingEnabled = true;
            this.PBumoComboA.Location = new System.Drawing.Point(17, 43);
            this.PBumoComboA.Name = "CBoxPBumoMeisai";
            this.PBumoComboA.Size = new System.Drawing.Size(111, 20);
            this.PBumoComboA.TabIndex = 32;
            // 
            // BtnPBumoFldSet
            // 
            this.BtnPBumoFldSet.Location = new System.Drawing.Point(17, 95);
            this.BtnPBumoFldSet.Name = "BtnPBumoFldSet";
            this.BtnPBumoFldSet.Size = new System.Drawing.Size(111, 23);
            this.BtnPBumoFldSet.TabIndex = 24;
            this.BtnPBumoFldSet.Text = AlneNix.MessageTranslator.TransMsg(44566);
            this.BtnPBumoFldSet.UseVisualStyleBackColor = true;
            this.BtnPBumoFldSet.Click += new System.EventHandler(this.PasteFieldName_Click);
            // 
            // PBumoComboB
            // 
            this.PBumoComboB.FormattingEnabled = true;
            this.PBumoComboB.Location = new System.Drawing.Point(17, 69);
            this.PBumoComboB.Name = "CBoxPBumoField";
            this.PBumoComboB.Size = new System.Drawing.Size(111, 20);
            this.PBumoComboB.TabIndex = 21;
            // 
            // BtnPBumoMeisaiCancel
            // 
            this.BtnPBumoMeisaiCancel.Location = new System.Drawing.Point(18, 153);
            this.BtnPBumoMeisaiCancel.Name = "BtnPBumoMeisaiCancel";
            this.BtnPBumoMeisaiCancel.Size = new System.Drawing.Size(111, 23);
            this.BtnPBumoMeisaiCancel.TabIndex = 20;
            this.BtnPBumoMeisaiCancel.Text = AlneNix.MessageTranslator.TransMsg(3770);
            this.BtnPBumoMeisaiCancel.UseVisualStyleBackColor = true;
            this.BtnPBumoMeisaiCancel.Click += new System.EventHandler(this.BtnPBumoMeisaiCancel_Click);
            // 
            // BtnPBumoMeisaiTouroku
            // 
            this.BtnPBumoMeisaiTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnPBumoMeisaiTouroku.Location = new System.Drawing.Point(17, 124);
            this.BtnPBumoMeisaiTouroku.Name = "BtnPBumoMeisaiTouroku";
            this.BtnPBumoMeisaiTouroku.Size = new System.Drawing.Size(111, 23);
            this.BtnPBumoMeisaiTouroku.TabIndex = 19;
            this.BtnPBumoMeisaiTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnPBumoMeisaiTouroku.UseVisualStyleBackColor = true;
            this.BtnPBumoMeisaiTouroku.Click += new System.EventHandler(this.SaveFormulaText);
            // 
            // PBumoTextBox
            // 
            this.PBumoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PBumoTextBox.Location = new System.Drawing.Point(141, 43);
            this.PBumoTextBox.Multiline = true;
            this.PBumoTextBox.Name = "txtPBumoMeisai";
            this.PBumoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PBumoTextBox.Size = new System.Drawing.Size(330, 133);
            this.PBumoTextBox.TabIndex = 17;
            this.PBumoTextBox.WordWrap = false;
            // 
            // PBumoLabel
            // 
            this.PBumoLabel.AutoSize = true;
            this.PBumoLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PBumoLabel.Location = new System.Drawing.Point(139, 21);
            this.PBumoLabel.Name = "lblPBumoMeisai";
            this.PBumoLabel.Size = new System.Drawing.Size(74, 12);
            this.PBumoLabel.TabIndex = 15;
            this.PBumoLabel.Text = AlneNix.MessageTranslator.TransMsg(38128);
            // 
            // PnlTeikUserSql
            // 
            this.PnlTeikUserSql.Controls.Add(this.BtnTeikUserSqlAdd);
            this.PnlTeikUserSql.Controls.Add(this.BtnTeikUserSqlTouroku);
            this.PnlTeikUserSql.Controls.Add(this.BtnTeikUserSqlHyouji);
            this.PnlTeikUserSql.Controls.Add(this.GridTeikUserSql);
            this.PnlTeikUserSql.Location = new System.Drawing.Point(610, 595);
            this.PnlTeikUserSql.Name = "PnlTeikUserSql";
            this.PnlTeikUserSql.Size = new System.Drawing.Size(388, 122);
            this.PnlTeikUserSql.TabIndex = 116;
            // 
            // BtnTeikUserSqlAdd
            // 
            this.BtnTeikUserSqlAdd.Location = new System.Drawing.Point(27, 86);
            this.BtnTeikUserSqlAdd.Name = "BtnTeikUserSqlDel";
            this.BtnTeikUserSqlAdd.Size = new System.Drawing.Size(75, 23);
            this.BtnTeikUserSqlAdd.TabIndex = 3;
            this.BtnTeikUserSqlAdd.Text = AlneNix.MessageTranslator.TransMsg(3772);
            this.BtnTeikUserSqlAdd.UseVisualStyleBackColor = true;
            this.BtnTeikUserSqlAdd.Click += new System.EventHandler(this.DeleteTeikUserSql);
            // 
            // BtnTeikUserSqlTouroku
            // 
            this.BtnTeikUserSqlTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnTeikUserSqlTouroku.Location = new System.Drawing.Point(27, 49);
            this.BtnTeikUserSqlTouroku.Name = "BtnTeikUserSqlTouroku";
            this.BtnTeikUserSqlTouroku.Size = new System.Drawing.Size(75, 23);
            this.BtnTeikUserSqlTouroku.TabIndex = 2;
            this.BtnTeikUserSqlTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnTeikUserSqlTouroku.UseVisualStyleBackColor = true;
            this.BtnTeikUserSqlTouroku.Click += new System.EventHandler(this.BtnTeikUserSqlTouroku_Click);
            // 
            // BtnTeikUserSqlHyouji
            // 
            this.BtnTeikUserSqlHyouji.Location = new System.Drawing.Point(27, 17);
            this.BtnTeikUserSqlHyouji.Name = "BtnTeikUserSqlHyouji";
            this.BtnTeikUserSqlHyouji.Size = new System.Drawing.Size(75, 23);
            this.BtnTeikUserSqlHyouji.TabIndex = 1;
            this.BtnTeikUserSqlHyouji.Text = AlneNix.MessageTranslator.TransMsg(29394);
            this.BtnTeikUserSqlHyouji.UseVisualStyleBackColor = true;
            this.BtnTeikUserSqlHyouji.Click += new System.EventHandler(this.OnTeikUserSqlFormLoad);
            // 
            // GridTeikUserSql
            // 
            this.GridTeikUserSql.AllowUserToAddRows = false;
            this.GridTeikUserSql.AllowUserToOrderColumns = true;
            this.GridTeikUserSql.AllowUserToResizeRows = false;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridTeikUserSql.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.GridTeikUserSql.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridTeikUserSql.AutoGenerateColumns = false;
            this.GridTeikUserSql.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridTeikUserSql.DataSource = this.TeikUserSqlBindingSource;
            this.GridTeikUserSql.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridTeikUserSql.EnableHeadersVisualStyles = false;
            this.GridTeikUserSql.Location = new System.Drawing.Point(120, 3);
            this.GridTeikUserSql.MultiSelect = false;
            this.GridTeikUserSql.Name = "GridTeikUserSql";
            this.GridTeikUserSql.RowHeadersWidth = 21;
            this.GridTeikUserSql.RowTemplate.Height = 21;
            this.GridTeikUserSql.Size = new System.Drawing.Size(265, 116);
            this.GridTeikUserSql.TabIndex = 0;
            this.GridTeikUserSql.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnTeikUserSqlRowAdded);
            // 
            // TeikUserSqlLabel
            // 
            this.TeikUserSqlLabel.AutoSize = true;
            this.TeikUserSqlLabel.Location = new System.Drawing.Point(25, 98);
            this.TeikUserSqlLabel.Name = "label13";
            this.TeikUserSqlLabel.Size = new System.Drawing.Size(148, 12);
            this.TeikUserSqlLabel.TabIndex = 4;
            this.TeikUserSqlLabel.Text = AlneNix.MessageTranslator.TransMsg(46290);
            // 
            // ButtonBarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1268, 776);
            this.Controls.Add(this.PnlTeikUserSql);
            this.Controls.Add(this.PnlUserBtn);
            this.Controls.Add(this.PnlPBumoMeisai);
            this.Controls.Add(this.PnlYobidasiBtnArea);
            this.Controls.Add(this.PnlYobidasiBtn);
            this.Controls.Add(this.PnlOPROCheck);
            this.Controls.Add(this.PnlWebDel);
            this.Controls.Add(this.PnlBunrColor);
            this.Controls.Add(this.PnlUserBtnArea);
            this.Controls.Add(this.PnlHimoku);
            this.Controls.Add(this.PnlResetTable);
            this.Controls.Add(this.PnlRemakeTable);
            this.Controls.Add(this.PnlGetLastNum);
            this.Controls.Add(this.MsgReprintPanel);
            this.Controls.Add(this.PnlDate);
            this.Controls.Add(this.PnlMySelectArea);
            this.Controls.Add(this.PnlMessage);
            this.Controls.Add(this.PnlTxtBetumei);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "EnvSet_Hojyo";
            this.Text = "EnvSet_Hojyo";
            this.Load += new System.EventHandler(this.OnNoopEvent);
            this.PnlDate.ResumeLayout(false);
            this.PnlDate.PerformLayout();
            this.PnlBunrColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridBunrColor)).EndInit();
            this.PnlTxtBetumei.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridTxtBetumei)).EndInit();
            this.MsgReprintPanel.ResumeLayout(false);
            this.PnlGetLastNum.ResumeLayout(false);
            this.PnlGetLastNum.PerformLayout();
            this.PnlWebDel.ResumeLayout(false);
            this.PnlWebDel.PerformLayout();
            this.PnlRemakeTable.ResumeLayout(false);
            this.PnlResetTable.ResumeLayout(false);
            this.PnlHimoku.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridHimoku)).EndInit();
            this.PnlUserBtnArea.ResumeLayout(false);
            this.PnlUserBtnArea.PerformLayout();
            this.PnlUserBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridUserBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserBtnBindingSource)).EndInit();
            this.PnlMySelectArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdMySelect)).EndInit();
            this.PnlOPROCheck.ResumeLayout(false);
            this.PnlOPROCheck.PerformLayout();
            this.PnlMessage.ResumeLayout(false);
            this.PnlMessage.PerformLayout();
            this.PnlYobidasiBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridYobidasiBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YobidasiBindingSource)).EndInit();
            this.PnlYobidasiBtnArea.ResumeLayout(false);
            this.PnlYobidasiBtnArea.PerformLayout();
            this.PnlPBumoMeisai.ResumeLayout(false);
            this.PnlPBumoMeisai.PerformLayout();
            this.PnlTeikUserSql.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridTeikUserSql)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TeikUserSqlBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
