using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 外部テキスト読込処理
    /// </summary>
    public partial class TextReadForm : BaseDockForm2
    {
        #region 個別情報

        public static System.Type formType = typeof(TextReadForm);

        #endregion

        static ErrorHandler dbErrors = new ErrorHandler();

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextReadForm));
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            this.GridTxt = new DataGridView();
            this.TransCheckBox = new BindingCheckBox();
            this.MasterCheckBox = new BindingCheckBox();
            this.BarHeader = new StatefulToolStrip();
            this.BtnTitle = new MacroButton(this.components);
            this.SpacerLabel1 = new ToolStripLabel();
            this.DoButton = new MacroButton(this.components);
            this.SpacerLabel2 = new ToolStripLabel();
            this.KaijyoButton = new MacroButton(this.components);
            this.SpacerLabel3 = new ToolStripLabel();
            this.SpacerLabel5 = new ToolStripLabel();
            this.ShowGridButton = new MacroButton(this.components);
            this.FromGridButton = new MacroButton(this.components);
            this.SpacerLabel4 = new ToolStripLabel();
            this.DelGridButton = new MacroButton(this.components);
            this.SpacerLabel6 = new ToolStripLabel();
            this.WriteCsvButton = new MacroButton(this.components);
            this.MainSplit = new SplitContainer();
            this.ModeRadio2 = new RadioButton();
            this.ModeRadio1 = new RadioButton();
            this.OptionPanel = new Panel();
            this.EdtFolder = new TextBoxWithButton();
            this.uwagakiCheck = new BindingCheckBox();
            this.SkipCaptionCheckBox = new BindingCheckBox();
            this.ReadFileEdit = new TTextBox();
            this.SeikUwagakiCheckBox = new BindingCheckBox();
            this.DesNameConvertCheckBox = new BindingCheckBox();
            this.DoUpdateCheckBox = new BindingCheckBox();
            this.truncateCheck = new BindingCheckBox();
            this.TypeLabel = new Label();
            this.KanriCheckBox = new BindingCheckBox();
            this.ShuukeiCheckBox = new BindingCheckBox();
            this.GridSplit = new SplitContainer();
            this.GridPanel = new Panel();
            this.resultGrid = new EnhancedGrid();
            this.ErrorSplitter = new Splitter();
            this.ErrorEdit = new TTextBox();
            this.DelGridMenuItem = new MacroMenuItem(this.components);
            ((ISupportInitialize)(this.DataBinder)).BeginInit();
            ((ISupportInitialize)(this.GridTxt)).BeginInit();
            this.BarHeader.SuspendLayout();
            ((ISupportInitialize)(this.MainSplit)).BeginInit();
            this.MainSplit.Panel1.SuspendLayout();
            this.MainSplit.Panel2.SuspendLayout();
            this.MainSplit.SuspendLayout();
            this.OptionPanel.SuspendLayout();
            ((ISupportInitialize)(this.GridSplit)).BeginInit();
            this.GridSplit.Panel1.SuspendLayout();
            this.GridSplit.Panel2.SuspendLayout();
            this.GridSplit.SuspendLayout();
            this.GridPanel.SuspendLayout();
            ((ISupportInitialize)(this.resultGrid)).BeginInit();
            this.SuspendLayout();
            //
            // GridTxt
            //
            this.GridTxt.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridTxt.Dock = DockStyle.Fill;
            this.GridTxt.Location = new Point(0, 0);
            this.GridTxt.Name = "GridTxt";
            this.GridTxt.RowTemplate.Height = 21;
            this.GridTxt.Size = new Size(216, 337);
            this.GridTxt.TabIndex = 1;
            this.GridTxt.CellClick += new DataGridViewCellEventHandler(this.OnGridCellClick);
            this.GridTxt.SizeChanged += new EventHandler(this.OnGridResize);
            //
            // cBxTrans
            //
            this.TransCheckBox._PropertyName = "";
            this.TransCheckBox._Text = MessageTranslator.TransMsg(26218);
            this.TransCheckBox._UseSSBinding = false;
            this.TransCheckBox.AutoSize = true;
            this.TransCheckBox.Location = new Point(23, 52);
            this.TransCheckBox.Name = "cBxTrans";
            this.TransCheckBox.Size = new Size(126, 16);
            this.TransCheckBox.TabIndex = 6;
            this.TransCheckBox.Text = MessageTranslator.TransMsg(26218);
            this.TransCheckBox.UseVisualStyleBackColor = true;
            this.TransCheckBox.CheckedChanged += new EventHandler(this.OnOptionChanged);
            //
            // cBxMaster
            //
            this.MasterCheckBox._PropertyName = "";
            this.MasterCheckBox._Text = MessageTranslator.TransMsg(33979);
            this.MasterCheckBox._UseSSBinding = false;
            this.MasterCheckBox.AutoSize = true;
            this.MasterCheckBox.Location = new Point(23, 16);
            this.MasterCheckBox.Name = "cBxMaster";
            this.MasterCheckBox.Size = new Size(228, 16);
            this.MasterCheckBox.TabIndex = 4;
            this.MasterCheckBox.Text = MessageTranslator.TransMsg(33979);
            this.MasterCheckBox.UseVisualStyleBackColor = true;
            this.MasterCheckBox.CheckedChanged += new EventHandler(this.OnOptionChanged);
            //
            // BarHeader
            //
            this.BarHeader._AllUpOnClosing = true;
            this.BarHeader.ClickThrough = false;
            this.BarHeader.GripStyle = ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new ToolStripItem[] {
                this.BtnTitle,
                this.SpacerLabel1,
                this.DoButton,
                this.SpacerLabel2,
                this.KaijyoButton,
                this.SpacerLabel3,
                this.SpacerLabel5,
                this.ShowGridButton,
                this.FromGridButton,
                this.SpacerLabel4,
                this.DelGridButton,
                this.SpacerLabel6,
                this.WriteCsvButton});
            this.BarHeader.Location = new Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new Size(958, 25);
            this.BarHeader.TabIndex = 94;
            //
            // BtnTitle
            //
            this.BtnTitle._WriteSelectedRows = true;
            this.BtnTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Bold);
            this.BtnTitle.ForeColor = Color.Teal;
            this.BtnTitle.Image = ((Image)(resources.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new Size(152, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(15144);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new EventHandler(this.OnCloseClick);
            //
            // toolStripLabel1
            //
            this.SpacerLabel1.Name = "toolStripLabel1";
            this.SpacerLabel1.Size = new Size(12, 22);
            this.SpacerLabel1.Text = " ";
            //
            // BtnDo
            //
            this.DoButton._WriteSelectedRows = true;
            this.DoButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DoButton.ForeColor = Color.Maroon;
            this.DoButton.Image = ((Image)(resources.GetObject("BtnDo.Image")));
            this.DoButton.ImageTransparentColor = Color.Magenta;
            this.DoButton.Name = "BtnDo";
            this.DoButton.Size = new Size(72, 22);
            this.DoButton.Text = MessageTranslator.TransMsg(26221);
            this.DoButton.ToolTipText = MessageTranslator.TransMsg(26222);
            this.DoButton.Click += new EventHandler(this.OnReadClick);
            //
            // toolStripLabel2
            //
            this.SpacerLabel2.Name = "toolStripLabel2";
            this.SpacerLabel2.Size = new Size(12, 22);
            this.SpacerLabel2.Text = " ";
            //
            // BtnKaijyo
            //
            this.KaijyoButton._WriteSelectedRows = true;
            this.KaijyoButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.KaijyoButton.Image = ((Image)(resources.GetObject("BtnKaijyo.Image")));
            this.KaijyoButton.ImageTransparentColor = Color.Magenta;
            this.KaijyoButton.Name = "BtnKaijyo";
            this.KaijyoButton.Size = new Size(60, 22);
            this.KaijyoButton.Text = MessageTranslator.TransMsg(26223);
            this.KaijyoButton.ToolTipText = MessageTranslator.TransMsg(26224);
            this.KaijyoButton.Click += new EventHandler(this.BtnKaijyo_Click);
            //
            // toolStripLabel3
            //
            this.SpacerLabel3.Name = "toolStripLabel3";
            this.SpacerLabel3.Size = new Size(12, 22);
            this.SpacerLabel3.Text = " ";
            //
            // toolStripLabel5
            //
            this.SpacerLabel5.Name = "toolStripLabel5";
            this.SpacerLabel5.Size = new Size(76, 22);
            this.SpacerLabel5.Text = "                 ";
            //
            // GridHyouji
            //
            this.ShowGridButton._WriteSelectedRows = true;
            this.ShowGridButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ShowGridButton.ImageTransparentColor = Color.Magenta;
            this.ShowGridButton.Name = "GridHyouji";
            this.ShowGridButton.Size = new Size(96, 22);
            this.ShowGridButton.Text = MessageTranslator.TransMsg(35909);
            this.ShowGridButton.Click += new EventHandler(this.OnReadClick);
            //
            // BtnFromGrid
            //
            this.FromGridButton._WriteSelectedRows = true;
            this.FromGridButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.FromGridButton.ForeColor = Color.Maroon;
            this.FromGridButton.Image = ((Image)(resources.GetObject("BtnFromGrid.Image")));
            this.FromGridButton.ImageTransparentColor = Color.Magenta;
            this.FromGridButton.Name = "BtnFromGrid";
            this.FromGridButton.Size = new Size(120, 22);
            this.FromGridButton.Text = MessageTranslator.TransMsg(29694);
            this.FromGridButton.ToolTipText = MessageTranslator.TransMsg(32440);
            this.FromGridButton.Click += new EventHandler(this.OnRunClick);
            //
            // toolStripLabel4
            //
            this.SpacerLabel4.Name = "toolStripLabel4";
            this.SpacerLabel4.Size = new Size(12, 22);
            this.SpacerLabel4.Text = " ";
            //
            // BtnDelGrid
            //
            this.DelGridButton._WriteSelectedRows = true;
            this.DelGridButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DelGridButton.Image = ((Image)(resources.GetObject("BtnDelGrid.Image")));
            this.DelGridButton.ImageTransparentColor = Color.Magenta;
            this.DelGridButton.Name = "BtnDelGrid";
            this.DelGridButton.Size = new Size(72, 22);
            this.DelGridButton.Text = MessageTranslator.TransMsg(29383);
            this.DelGridButton.ToolTipText = MessageTranslator.TransMsg(32441);
            this.DelGridButton.Click += new EventHandler(this.DeleteSelectedRows);
            //
            // toolStripLabel6
            //
            this.SpacerLabel6.Name = "toolStripLabel6";
            this.SpacerLabel6.Size = new Size(12, 22);
            this.SpacerLabel6.Text = " ";
            //
            // BtnWriteCSV
            //
            this.WriteCsvButton._WriteSelectedRows = true;
            this.WriteCsvButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.WriteCsvButton.Image = ((Image)(resources.GetObject("BtnWriteCSV.Image")));
            this.WriteCsvButton.ImageTransparentColor = Color.Magenta;
            this.WriteCsvButton.Name = "BtnWriteCSV";
            this.WriteCsvButton.Size = new Size(96, 22);
            this.WriteCsvButton.Text = MessageTranslator.TransMsg(26227);
            this.WriteCsvButton.ToolTipText = MessageTranslator.TransMsg(26228);
            this.WriteCsvButton.Click += new EventHandler(this.OnExportCsvClick);
            //
            // Container1
            //
            this.MainSplit.FixedPanel = FixedPanel.Panel1;
            this.MainSplit.Location = new Point(39, 56);
            this.MainSplit.Name = "Container1";
            this.MainSplit.Orientation = Orientation.Horizontal;
            this.MainSplit.Panel1.Controls.Add(this.ModeRadio2);
            this.MainSplit.Panel1.Controls.Add(this.ModeRadio1);
            this.MainSplit.Panel1.Controls.Add(this.OptionPanel);
            this.MainSplit.Panel1.Controls.Add(this.TypeLabel);
            this.MainSplit.Panel1.Controls.Add(this.KanriCheckBox);
            this.MainSplit.Panel1.Controls.Add(this.ShuukeiCheckBox);
            this.MainSplit.Panel1.Controls.Add(this.MasterCheckBox);
            this.MainSplit.Panel1.Controls.Add(this.TransCheckBox);
            this.MainSplit.Panel2.Controls.Add(this.GridSplit);
            this.MainSplit.Size = new Size(1056, 515);
            this.MainSplit.SplitterDistance = 174;
            this.MainSplit.TabIndex = 96;
            //
            // radioButton2
            //
            this.ModeRadio2.AutoSize = true;
            this.ModeRadio2.Font = new Font("MS UI Gothic", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.ModeRadio2.Location = new Point(344, 21);
            this.ModeRadio2.Name = "radioButton2";
            this.ModeRadio2.Size = new Size(141, 15);
            this.ModeRadio2.TabIndex = 100;
            this.ModeRadio2.TabStop = true;
            this.ModeRadio2.Text = MessageTranslator.TransMsg(36335);
            this.ModeRadio2.UseVisualStyleBackColor = true;
            this.ModeRadio2.CheckedChanged += new EventHandler(this.OnTranFolderClick);
            //
            // radioButton1
            //
            this.ModeRadio1.AutoSize = true;
            this.ModeRadio1.Font = new Font("MS UI Gothic", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.ModeRadio1.Location = new Point(344, 3);
            this.ModeRadio1.Name = "radioButton1";
            this.ModeRadio1.Size = new Size(231, 15);
            this.ModeRadio1.TabIndex = 99;
            this.ModeRadio1.TabStop = true;
            this.ModeRadio1.Text = MessageTranslator.TransMsg(35600);
            this.ModeRadio1.UseVisualStyleBackColor = true;
            this.ModeRadio1.CheckedChanged += new EventHandler(this.OnUseSameFolderClick);
            //
            // panel1
            //
            this.OptionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.OptionPanel.Controls.Add(this.DesNameConvertCheckBox);
            this.OptionPanel.Controls.Add(this.truncateCheck);
            this.OptionPanel.Controls.Add(this.EdtFolder);
            this.OptionPanel.Controls.Add(this.uwagakiCheck);
            this.OptionPanel.Controls.Add(this.SkipCaptionCheckBox);
            this.OptionPanel.Controls.Add(this.ReadFileEdit);
            this.OptionPanel.Controls.Add(this.SeikUwagakiCheckBox);
            this.OptionPanel.Controls.Add(this.DoUpdateCheckBox);
            this.OptionPanel.Location = new Point(344, 40);
            this.OptionPanel.Name = "panel1";
            this.OptionPanel.Size = new Size(700, 130);
            this.OptionPanel.TabIndex = 98;
            //
            // EdtFolder
            //
            this.EdtFolder.EditorWidth = 668;
            this.EdtFolder._Caption = MessageTranslator.TransMsg(26217);
            this.EdtFolder._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtFolder._FieldType = AppGlobals.TFieldType.ftUnknown;
            this.EdtFolder._HintMsg = null;
            this.EdtFolder._Image = BRABERIO.Properties.Resources.Ten3;
            this.EdtFolder._ImeMode = ImeMode.NoControl;
            this.EdtFolder._LblPos = AppGlobals.EditLabelPos.Upper;
            this.EdtFolder.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtFolder.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtFolder._PropertyName = "ReadFolder";
            this.EdtFolder._RowCount = 0;
            this.EdtFolder._StrVal = "";
            this.EdtFolder._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.EdtFolder.ImeMode = ImeMode.NoControl;
            this.EdtFolder.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtFolder.LabelForeColor = SystemColors.ControlText;
            this.EdtFolder.Location = new Point(3, 0);
            this.EdtFolder.Name = "EdtFolder";
            this.EdtFolder.ScrollBars = ScrollBars.None;
            this.EdtFolder.Size = new Size(690, 33);
            this.EdtFolder.TabIndex = 15;
            this.EdtFolder.TextAlign = HorizontalAlignment.Left;
            this.EdtFolder.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.EdtFolder.TxBxForeColor = SystemColors.ControlText;
            this.EdtFolder.SizeChanged += new EventHandler(this.AlignCheckBoxes);
            this.EdtFolder.KeyDown += new KeyEventHandler(this.EdtFolder_KeyDown);
            //
            // CBxUwagaki
            //
            this.uwagakiCheck._PropertyName = "";
            this.uwagakiCheck._Text = MessageTranslator.TransMsg(32443);
            this.uwagakiCheck._UseSSBinding = false;
            this.uwagakiCheck.AutoSize = true;
            this.uwagakiCheck.Location = new Point(3, 42);
            this.uwagakiCheck.Name = "CBxUwagaki";
            this.uwagakiCheck.Size = new Size(442, 16);
            this.uwagakiCheck.TabIndex = 9;
            this.uwagakiCheck.Text = MessageTranslator.TransMsg(32443);
            this.uwagakiCheck.UseVisualStyleBackColor = true;
            //
            // cBxSkipCaption
            //
            this.SkipCaptionCheckBox._PropertyName = "";
            this.SkipCaptionCheckBox._Text = MessageTranslator.TransMsg(39407);
            this.SkipCaptionCheckBox._UseSSBinding = false;
            this.SkipCaptionCheckBox.AutoSize = true;
            this.SkipCaptionCheckBox.Location = new Point(451, 78);
            this.SkipCaptionCheckBox.Name = "cBxSkipCaption";
            this.SkipCaptionCheckBox.Size = new Size(136, 16);
            this.SkipCaptionCheckBox.TabIndex = 16;
            this.SkipCaptionCheckBox.Text = MessageTranslator.TransMsg(39407);
            this.SkipCaptionCheckBox.UseVisualStyleBackColor = true;
            this.SkipCaptionCheckBox.CheckedChanged += new EventHandler(this.OnSkipCaptionChanged);
            //
            // EdtReadFile
            //
            this.ReadFileEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ReadFileEdit.BackColor = SystemColors.Window;
            this.ReadFileEdit.Location = new Point(3, 100);
            this.ReadFileEdit.Name = "EdtReadFile";
            this.ReadFileEdit.Size = new Size(666, 19);
            this.ReadFileEdit.TabIndex = 14;
            this.Hint.SetToolTip(this.ReadFileEdit, MessageTranslator.TransMsg(26230));
            //
            // CBxSeikUwagaki
            //
            this.SeikUwagakiCheckBox._PropertyName = "";
            this.SeikUwagakiCheckBox._Text = MessageTranslator.TransMsg(29696);
            this.SeikUwagakiCheckBox._UseSSBinding = false;
            this.SeikUwagakiCheckBox.AutoSize = true;
            this.SeikUwagakiCheckBox.Checked = true;
            this.SeikUwagakiCheckBox.CheckState = CheckState.Checked;
            this.SeikUwagakiCheckBox.Location = new Point(3, 60);
            this.SeikUwagakiCheckBox.Name = "CBxSeikUwagaki";
            this.SeikUwagakiCheckBox.Size = new Size(211, 16);
            this.SeikUwagakiCheckBox.TabIndex = 10;
            this.SeikUwagakiCheckBox.Text = MessageTranslator.TransMsg(29696);
            this.SeikUwagakiCheckBox.UseVisualStyleBackColor = true;
            //
            // CbxDesNameHenkan
            //
            this.DesNameConvertCheckBox._PropertyName = "";
            this.DesNameConvertCheckBox._Text = MessageTranslator.TransMsg(44764);
            this.DesNameConvertCheckBox._UseSSBinding = false;
            this.DesNameConvertCheckBox.AutoSize = true;
            this.DesNameConvertCheckBox.Location = new Point(451, 60);
            this.DesNameConvertCheckBox.Name = "CbxDesNameHenkan";
            this.DesNameConvertCheckBox.Size = new Size(201, 16);
            this.DesNameConvertCheckBox.TabIndex = 13;
            this.DesNameConvertCheckBox.Text = MessageTranslator.TransMsg(44764);
            this.DesNameConvertCheckBox.UseVisualStyleBackColor = true;
            //
            // CbxDoUpdateCheck
            //
            this.DoUpdateCheckBox._PropertyName = "DoUpdateCheck";
            this.DoUpdateCheckBox._Text = MessageTranslator.TransMsg(29695);
            this.DoUpdateCheckBox.AutoSize = true;
            this.DoUpdateCheckBox.Location = new Point(3, 78);
            this.DoUpdateCheckBox.Name = "CbxDoUpdateCheck";
            this.DoUpdateCheckBox.Size = new Size(182, 16);
            this.DoUpdateCheckBox.TabIndex = 11;
            this.DoUpdateCheckBox.Text = MessageTranslator.TransMsg(29695);
            this.DoUpdateCheckBox.UseVisualStyleBackColor = true;
            //
            // CBxDelBefRead
            //
            this.truncateCheck._PropertyName = "";
            this.truncateCheck._Text = MessageTranslator.TransMsg(34798);
            this.truncateCheck._UseSSBinding = false;
            this.truncateCheck.AutoSize = true;
            this.truncateCheck.Location = new Point(451, 42);
            this.truncateCheck.Name = "CBxDelBefRead";
            this.truncateCheck.Size = new Size(227, 16);
            this.truncateCheck.TabIndex = 12;
            this.truncateCheck.Text = MessageTranslator.TransMsg(34798);
            this.truncateCheck.UseVisualStyleBackColor = true;
            //
            // LblTyui
            //
            this.TypeLabel.AutoSize = true;
            this.TypeLabel.ForeColor = Color.MediumBlue;
            this.TypeLabel.Location = new Point(21, 97);
            this.TypeLabel.Name = "LblTyui";
            this.TypeLabel.Size = new Size(263, 12);
            this.TypeLabel.TabIndex = 97;
            this.TypeLabel.Text = MessageTranslator.TransMsg(39805);
            this.Hint.SetToolTip(this.TypeLabel, MessageTranslator.TransMsg(39843));
            //
            // cBxKanri
            //
            this.KanriCheckBox._PropertyName = "";
            this.KanriCheckBox._Text = MessageTranslator.TransMsg(32442);
            this.KanriCheckBox._UseSSBinding = false;
            this.KanriCheckBox.AutoSize = true;
            this.KanriCheckBox.Location = new Point(23, 33);
            this.KanriCheckBox.Name = "cBxKanri";
            this.KanriCheckBox.Size = new Size(120, 16);
            this.KanriCheckBox.TabIndex = 5;
            this.KanriCheckBox.Text = MessageTranslator.TransMsg(32442);
            this.KanriCheckBox.UseVisualStyleBackColor = true;
            this.KanriCheckBox.CheckedChanged += new EventHandler(this.OnOptionChanged);
            //
            // cBxShuukei
            //
            this.ShuukeiCheckBox._PropertyName = "";
            this.ShuukeiCheckBox._Text = MessageTranslator.TransMsg(26231);
            this.ShuukeiCheckBox._UseSSBinding = false;
            this.ShuukeiCheckBox.AutoSize = true;
            this.ShuukeiCheckBox.Location = new Point(23, 72);
            this.ShuukeiCheckBox.Name = "cBxShuukei";
            this.ShuukeiCheckBox.Size = new Size(124, 16);
            this.ShuukeiCheckBox.TabIndex = 7;
            this.ShuukeiCheckBox.Text = MessageTranslator.TransMsg(26231);
            this.ShuukeiCheckBox.UseVisualStyleBackColor = true;
            this.ShuukeiCheckBox.CheckedChanged += new EventHandler(this.OnOptionChanged);
            //
            // Container2
            //
            this.GridSplit.Dock = DockStyle.Fill;
            this.GridSplit.FixedPanel = FixedPanel.Panel1;
            this.GridSplit.Location = new Point(0, 0);
            this.GridSplit.Name = "Container2";
            this.GridSplit.Panel1.Controls.Add(this.GridTxt);
            this.GridSplit.Panel2.Controls.Add(this.GridPanel);
            this.GridSplit.Panel2.Controls.Add(this.ErrorSplitter);
            this.GridSplit.Panel2.Controls.Add(this.ErrorEdit);
            this.GridSplit.Size = new Size(1056, 337);
            this.GridSplit.SplitterDistance = 216;
            this.GridSplit.TabIndex = 0;
            //
            // PnlGrid
            //
            this.GridPanel.Controls.Add(this.resultGrid);
            this.GridPanel.Dock = DockStyle.Fill;
            this.GridPanel.Location = new Point(0, 45);
            this.GridPanel.Name = "PnlGrid";
            this.GridPanel.Size = new Size(836, 292);
            this.GridPanel.TabIndex = 3;
            //
            // Grid
            //
            this.resultGrid.AllowUserToAddRows = false;
            this.resultGrid.AllowUserToOrderColumns = true;
            this.resultGrid.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.FromArgb(209, 224, 237);
            this.resultGrid.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.resultGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.resultGrid.Dock = DockStyle.Fill;
            this.resultGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.resultGrid.EnableHeadersVisualStyles = false;
            this.resultGrid.Location = new Point(0, 0);
            this.resultGrid.MultiSelect = false;
            this.resultGrid.Name = "Grid";
            this.resultGrid.RowHeadersWidth = 21;
            this.resultGrid.RowTemplate.Height = 21;
            this.resultGrid.Size = new Size(836, 292);
            this.resultGrid.TabIndex = 0;
            //
            // SpltErr
            //
            this.ErrorSplitter.Dock = DockStyle.Top;
            this.ErrorSplitter.Location = new Point(0, 42);
            this.ErrorSplitter.Name = "SpltErr";
            this.ErrorSplitter.Size = new Size(836, 3);
            this.ErrorSplitter.TabIndex = 2;
            this.ErrorSplitter.TabStop = false;
            //
            // EditErr
            //
            this.ErrorEdit.Dock = DockStyle.Top;
            this.ErrorEdit.Location = new Point(0, 0);
            this.ErrorEdit.Multiline = true;
            this.ErrorEdit.Name = "EditErr";
            this.ErrorEdit.ScrollBars = ScrollBars.Vertical;
            this.ErrorEdit.Size = new Size(836, 42);
            this.ErrorEdit.TabIndex = 1;
            //
            // MenuDelGrid
            //
            this.DelGridMenuItem.Name = "MenuDelGrid";
            this.DelGridMenuItem.Size = new Size(193, 22);
            this.DelGridMenuItem.Text = MessageTranslator.TransMsg(29383);
            this.DelGridMenuItem.Click += new EventHandler(this.OnDeleteButtonClick);
            //
            // ETxtRead
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1172, 631);
            this.Controls.Add(this.MainSplit);
            this.Controls.Add(this.BarHeader);
            this.Name = "ETxtRead";
            this.Text = "ETxtRead";
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.Load += new EventHandler(this.ETxtRead_Load);
            this.Shown += new EventHandler(this.ApplyRowPermissions);
            this.KeyDown += new KeyEventHandler(this.ETxtRead_KeyDown);
            this.Controls.SetChildIndex(this.BarHeader, 0);
            this.Controls.SetChildIndex(this.MainSplit, 0);
            ((ISupportInitialize)(this.DataBinder)).EndInit();
            ((ISupportInitialize)(this.GridTxt)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            this.MainSplit.Panel1.ResumeLayout(false);
            this.MainSplit.Panel1.PerformLayout();
            this.MainSplit.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.MainSplit)).EndInit();
            this.MainSplit.ResumeLayout(false);
            this.OptionPanel.ResumeLayout(false);
            this.OptionPanel.PerformLayout();
            this.GridSplit.Panel1.ResumeLayout(false);
            this.GridSplit.Panel2.ResumeLayout(false);
            this.GridSplit.Panel2.PerformLayout();
            ((ISupportInitialize)(this.GridSplit)).EndInit();
            this.GridSplit.ResumeLayout(false);
            this.GridPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.resultGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Collects FileItem rows for one scan, using the owner form to build paths and count
        /// warnings.
        /// </summary>
        private sealed class FileScanContext
        {
            public TextReadForm owner;
            public string contentText;
            public bool skipExisting;
            public List<FileItem> items;
            public Action<string, string, bool, string> reportAction;

            internal void AddItem(string caption, string tableName, bool option, string fileNameOverride)
            {
                string fileName;
                if (TextExtensions.isNotNull(fileNameOverride))
                {
                    fileName = fileNameOverride;
                }
                else
                {
                    fileName = tableName;
                }
                // The override or table name is only a base name; GetTextFilePath turns it into
                // the path, and the existence test uses BuildFullPath of that result.
                fileName = owner.GetTextFilePath(tableName, fileName, option);
                bool exists = File.Exists(owner.BuildFullPath(fileName));
                // Every existing file adds one to the owner's warningCount, whether or not the
                // item ends up checked.
                if (exists)
                {
                    owner.warningCount = owner.warningCount + 1;
                }
                // Pre-check an item only when its file exists, the content text names the table
                // and existing files are not being skipped; any one of these false leaves it
                // unchecked.
                bool check = exists && this.contentText.Contains(tableName) && !this.skipExisting;
                // The ContTbl and MngeTbl tables are never pre-checked, even when all three
                // conditions above hold.
                if (TextExtensions.In(tableName, new string[] { AppStartup.ContTbl, AppStartup.MngeTbl }))
                {
                    check = false;
                }
                // Done always starts false here; IsExist records the file test made above.
                this.items.Add(new FileItem(check, false, caption, tableName, fileName, exists));
            }

            /// <summary>
            /// The last two arguments swap order on the way to reportAction, which takes the option
            /// before the file name override.
            /// </summary>
            internal void InvokeReport(string caption, string tableName, string fileNameOverride, bool option)
            {
                this.reportAction(caption, tableName, option, fileNameOverride);
            }
        }
    }

    /// <summary>
    /// One row of the file list: a table, its file name and its check and done state.
    /// </summary>
    public class FileItem
    {
        public FileItem(bool check, bool done, string caption, string name, string filename, bool isexist)
        {
            this.Checked = check;
            this.Done = done;
            this.Caption = caption;
            this.IsExist = isexist;
            this.FileName = filename;
            this.Name = name;
        }
        bool _checked;
        /// <summary>
        /// Checked: 番号チェックボックス
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        bool done;

        /// <summary>
        /// Done:読み込み済み
        /// </summary>
        public bool Done
        {
            get { return done; }
            set { done = value; }
        }
        string _Caption;
        /// <summary>
        /// Caption:説明
        /// </summary>
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }
        bool _IsExist;
        /// <summary>
        /// IsExist:既存
        /// </summary>
        public bool IsExist
        {
            get { return _IsExist; }
            set { _IsExist = value; }
        }
        string _fileName;
        /// <summary>
        /// FileName:テーブル名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        string _name;
        /// <summary>
        /// Name:元テーブル名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

    }
}
