namespace OrderEntry
{
    partial class CaleMakeForm
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaleMakeForm));
            this.editPanel = new TransactionPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.CbxRemarks = new BindingCheckBox();
            this.RGMakeCaleHani = new RadioButtonGroup();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.mentCalePowerText = new TTextBox();
            this.BtnPickCaleName = new MacroButton2();
            this.LblMentCalePowerNum = new System.Windows.Forms.Label();
            this.EditEndYM = new TTextBox();
            this.mentCaleNumberText = new TTextBox();
            this.shiftTypeCombo = new TComboBox();
            this.LblMentCaleNum = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.EditShift = new TTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.EditStartYM = new TTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.valueInput = new TTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.BtnPickPower = new MacroButton2();
            this.BtnPickKadoubi = new MacroButton2();
            this.cBxTuesday = new BindingCheckBox();
            this.cBxMonday = new BindingCheckBox();
            this.cBxSunday = new BindingCheckBox();
            this.cBxSaturday = new BindingCheckBox();
            this.cBxFriday = new BindingCheckBox();
            this.cBxThursday = new BindingCheckBox();
            this.cBxWednesday = new BindingCheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.saturdayText = new TTextBox();
            this.fridayText = new TTextBox();
            this.thursdayText = new TTextBox();
            this.wednesdayText = new TTextBox();
            this.tuesdayText = new TTextBox();
            this.mondayText = new TTextBox();
            this.sundayText = new TTextBox();
            this.MenuDispCheckCale = new MacroMenuItem(this.components);
            this.DblPanelSearchBumo = new ResizablePanel();
            this.MenuDispSearchBumo = new MacroMenuItem(this.components);
            this.BarHyouji = new StatefulToolStrip();
            this.BtnKadoubi = new MacroButton(this.components);
            this.BtnPower = new MacroButton(this.components);
            this.PnlCaleMeisai = new System.Windows.Forms.Panel();
            this.lblDayN = new System.Windows.Forms.Label();
            this.EdDayN = new EditDbControl();
            this.lblCaleNo = new System.Windows.Forms.Label();
            this.EdCaleNo = new EditDbControl();
            this.lblCaleS = new System.Windows.Forms.Label();
            this.EdCaleS = new EditDbControl();
            this.lblCaleType = new System.Windows.Forms.Label();
            this.EdCaleType = new EditDbControl();
            this.EdDate42 = new EditDbControl();
            this.EdDate23 = new EditDbControl();
            this.EdDate24 = new EditDbControl();
            this.EdDate25 = new EditDbControl();
            this.EdDate26 = new EditDbControl();
            this.EdDate27 = new EditDbControl();
            this.EdDate28 = new EditDbControl();
            this.EdDate29 = new EditDbControl();
            this.EdDate30 = new EditDbControl();
            this.EdDate31 = new EditDbControl();
            this.EdDate32 = new EditDbControl();
            this.EdDate33 = new EditDbControl();
            this.EdDate34 = new EditDbControl();
            this.EdDate35 = new EditDbControl();
            this.EdDate36 = new EditDbControl();
            this.EdDate37 = new EditDbControl();
            this.EdDate38 = new EditDbControl();
            this.EdDate39 = new EditDbControl();
            this.EdDate40 = new EditDbControl();
            this.EdDate41 = new EditDbControl();
            this.EdDate22 = new EditDbControl();
            this.EdDate21 = new EditDbControl();
            this.EdDate2 = new EditDbControl();
            this.EdDate3 = new EditDbControl();
            this.EdDate4 = new EditDbControl();
            this.EdDate5 = new EditDbControl();
            this.EdDate6 = new EditDbControl();
            this.EdDate7 = new EditDbControl();
            this.EdCaleName = new EditDbControl();
            this.EdDate8 = new EditDbControl();
            this.EdDate9 = new EditDbControl();
            this.EdDate10 = new EditDbControl();
            this.EdDate11 = new EditDbControl();
            this.EdDate12 = new EditDbControl();
            this.EdDate13 = new EditDbControl();
            this.EdDate14 = new EditDbControl();
            this.EdDate15 = new EditDbControl();
            this.EdDate16 = new EditDbControl();
            this.EdDate17 = new EditDbControl();
            this.EdDate18 = new EditDbControl();
            this.EdDate19 = new EditDbControl();
            this.EdDate20 = new EditDbControl();
            this.lblTuesday = new System.Windows.Forms.Label();
            this.lblWednesday = new System.Windows.Forms.Label();
            this.lblMonday = new System.Windows.Forms.Label();
            this.lblSaturday = new System.Windows.Forms.Label();
            this.lblFriday = new System.Windows.Forms.Label();
            this.lblThursday = new System.Windows.Forms.Label();
            this.lblSunday = new System.Windows.Forms.Label();
            this.EdDate1 = new EditDbControl();
            this.lblYM = new System.Windows.Forms.Label();
            this.lblUsePowerCale = new System.Windows.Forms.Label();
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
            this.editPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.BarHyouji.SuspendLayout();
            this.PnlCaleMeisai.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarHyouji);
            this.PnlHeader.Controls.SetChildIndex(this.BarHyouji, 0);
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
            // editPanel
            // 
            this.editPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.editPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(4127);
            this.editPanel._CanClose = true;
            this.editPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.editPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(44575);
            this.editPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editPanel.Controls.Add(this.panel1);
            this.editPanel.Location = new System.Drawing.Point(339, 646);
            this.editPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.editPanel.Name = "dPnlMakeCale";
            this.editPanel.OriginalHeight = 0;
            this.editPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.editPanel.Size = new System.Drawing.Size(433, 522);
            this.editPanel.TabIndex = 39;
            this.editPanel.TabStop = true;
            this.editPanel.Visible = false;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.CbxRemarks);
            this.panel1.Controls.Add(this.RGMakeCaleHani);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(431, 516);
            this.panel1.TabIndex = 49;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 366);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(153, 12);
            this.label8.TabIndex = 172;
            this.label8.Text = AlneNix.MessageTranslator.TransMsg(44576);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 175);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(141, 12);
            this.label7.TabIndex = 172;
            this.label7.Text = AlneNix.MessageTranslator.TransMsg(44577);
            // 
            // CbxRemarks
            // 
            this.CbxRemarks._PropertyName = "";
            this.CbxRemarks._Text = AlneNix.MessageTranslator.TransMsg(45277);
            this.CbxRemarks._UseSSBinding = false;
            this.CbxRemarks.AutoSize = true;
            this.CbxRemarks.Location = new System.Drawing.Point(15, 41);
            this.CbxRemarks.Name = "cBxUwagaki";
            this.CbxRemarks.Size = new System.Drawing.Size(306, 16);
            this.CbxRemarks.TabIndex = 118;
            this.CbxRemarks.Text = AlneNix.MessageTranslator.TransMsg(45277);
            this.CbxRemarks.UseVisualStyleBackColor = true;
            // 
            // RGMakeCaleHani
            // 
            this.RGMakeCaleHani._Caption = AlneNix.MessageTranslator.TransMsg(44578);
            this.RGMakeCaleHani._ItemIndex = 2;
            this.RGMakeCaleHani._Items = AlneNix.MessageTranslator.TransMsg(44579);
            this.RGMakeCaleHani._PropertyName = null;
            this.RGMakeCaleHani._UseSSBinding = false;
            this.RGMakeCaleHani.AutoSize = true;
            this.RGMakeCaleHani.Location = new System.Drawing.Point(15, 70);
            this.RGMakeCaleHani.Name = "RGMakeCaleHani";
            this.RGMakeCaleHani.Size = new System.Drawing.Size(390, 90);
            this.RGMakeCaleHani.TabIndex = 173;
            this.RGMakeCaleHani.TabStop = false;
            this.RGMakeCaleHani.Text = AlneNix.MessageTranslator.TransMsg(44578);
            this.RGMakeCaleHani.On_Click += new RadioButtonGroup.Click(this.OnRangeModeChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.mentCalePowerText);
            this.panel3.Controls.Add(this.BtnPickCaleName);
            this.panel3.Controls.Add(this.LblMentCalePowerNum);
            this.panel3.Controls.Add(this.EditEndYM);
            this.panel3.Controls.Add(this.mentCaleNumberText);
            this.panel3.Controls.Add(this.shiftTypeCombo);
            this.panel3.Controls.Add(this.LblMentCaleNum);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.EditShift);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.EditStartYM);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Location = new System.Drawing.Point(15, 182);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(390, 169);
            this.panel3.TabIndex = 169;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(105, 33);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(17, 12);
            this.label14.TabIndex = 184;
            this.label14.Text = "～";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(105, 12);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 183;
            this.label11.Text = "～";
            // 
            // mentCalePowerText
            // 
            this.mentCalePowerText.Location = new System.Drawing.Point(223, 140);
            this.mentCalePowerText.Name = "EditMentCalePowerNum";
            this.mentCalePowerText.Size = new System.Drawing.Size(62, 19);
            this.mentCalePowerText.TabIndex = 157;
            this.Hint00.SetToolTip(this.mentCalePowerText, AlneNix.MessageTranslator.TransMsg(44312));
            // 
            // BtnPickCaleName
            // 
            this.BtnPickCaleName.FlatAppearance.BorderSize = 0;
            this.BtnPickCaleName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnPickCaleName.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.BtnPickCaleName.Location = new System.Drawing.Point(3, 32);
            this.BtnPickCaleName.Name = "BtnPickCaleName";
            this.BtnPickCaleName.Size = new System.Drawing.Size(21, 21);
            this.BtnPickCaleName.TabIndex = 182;
            this.Hint00.SetToolTip(this.BtnPickCaleName, AlneNix.MessageTranslator.TransMsg(44580));
            this.BtnPickCaleName.UseVisualStyleBackColor = true;
            this.BtnPickCaleName.Click += new System.EventHandler(this.CopyStartYmFromDb);
            // 
            // LblMentCalePowerNum
            // 
            this.LblMentCalePowerNum.AutoSize = true;
            this.LblMentCalePowerNum.Location = new System.Drawing.Point(31, 143);
            this.LblMentCalePowerNum.Name = "LblMentCalePowerNum";
            this.LblMentCalePowerNum.Size = new System.Drawing.Size(162, 12);
            this.LblMentCalePowerNum.TabIndex = 159;
            this.LblMentCalePowerNum.Text = AlneNix.MessageTranslator.TransMsg(44581);
            // 
            // EditEndYM
            // 
            this.EditEndYM.Location = new System.Drawing.Point(138, 30);
            this.EditEndYM.Name = "EditEndYM";
            this.EditEndYM.Size = new System.Drawing.Size(50, 19);
            this.EditEndYM.TabIndex = 104;
            // 
            // mentCaleNumberText
            // 
            this.mentCaleNumberText.Location = new System.Drawing.Point(223, 113);
            this.mentCaleNumberText.Name = "EditMentCaleNum";
            this.mentCaleNumberText.Size = new System.Drawing.Size(62, 19);
            this.mentCaleNumberText.TabIndex = 156;
            this.Hint00.SetToolTip(this.mentCaleNumberText, AlneNix.MessageTranslator.TransMsg(44312));
            // 
            // shiftTypeCombo
            // 
            this.shiftTypeCombo.FormattingEnabled = true;
            this.shiftTypeCombo.Items.AddRange(new object[] {
            AlneNix.MessageTranslator.TransMsg(44194),
            AlneNix.MessageTranslator.TransMsg(44201),
            AlneNix.MessageTranslator.TransMsg(44195)});
            this.shiftTypeCombo.Location = new System.Drawing.Point(138, 86);
            this.shiftTypeCombo.Name = "CBoxMakeCaleType";
            this.shiftTypeCombo.Size = new System.Drawing.Size(147, 20);
            this.shiftTypeCombo.TabIndex = 106;
            this.shiftTypeCombo.Text = AlneNix.MessageTranslator.TransMsg(44194);
            // 
            // LblMentCaleNum
            // 
            this.LblMentCaleNum.AutoSize = true;
            this.LblMentCaleNum.Location = new System.Drawing.Point(31, 116);
            this.LblMentCaleNum.Name = "LblMentCaleNum";
            this.LblMentCaleNum.Size = new System.Drawing.Size(174, 12);
            this.LblMentCaleNum.TabIndex = 158;
            this.LblMentCaleNum.Text = AlneNix.MessageTranslator.TransMsg(44582);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 12);
            this.label3.TabIndex = 110;
            this.label3.Text = AlneNix.MessageTranslator.TransMsg(44407);
            this.Hint00.SetToolTip(this.label3, AlneNix.MessageTranslator.TransMsg(30581));
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 109;
            this.label2.Text = AlneNix.MessageTranslator.TransMsg(44323);
            // 
            // EditShift
            // 
            this.EditShift.Location = new System.Drawing.Point(138, 61);
            this.EditShift.Name = "EditShift";
            this.EditShift.Size = new System.Drawing.Size(50, 19);
            this.EditShift.TabIndex = 105;
            this.EditShift.Text = "1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(31, 12);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 107;
            this.label12.Text = AlneNix.MessageTranslator.TransMsg(44324);
            // 
            // EditStartYM
            // 
            this.EditStartYM.Location = new System.Drawing.Point(37, 30);
            this.EditStartYM.Name = "EditStartYM";
            this.EditStartYM.Size = new System.Drawing.Size(50, 19);
            this.EditStartYM.TabIndex = 103;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(31, 65);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 12);
            this.label13.TabIndex = 108;
            this.label13.Text = AlneNix.MessageTranslator.TransMsg(44325);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblUsePowerCale);
            this.panel4.Controls.Add(this.valueInput);
            this.panel4.Controls.Add(this.label17);
            this.panel4.Controls.Add(this.label31);
            this.panel4.Controls.Add(this.BtnPickPower);
            this.panel4.Controls.Add(this.BtnPickKadoubi);
            this.panel4.Controls.Add(this.cBxTuesday);
            this.panel4.Controls.Add(this.cBxMonday);
            this.panel4.Controls.Add(this.cBxSunday);
            this.panel4.Controls.Add(this.cBxSaturday);
            this.panel4.Controls.Add(this.cBxFriday);
            this.panel4.Controls.Add(this.cBxThursday);
            this.panel4.Controls.Add(this.cBxWednesday);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.label6);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.label28);
            this.panel4.Controls.Add(this.label29);
            this.panel4.Controls.Add(this.label30);
            this.panel4.Controls.Add(this.saturdayText);
            this.panel4.Controls.Add(this.fridayText);
            this.panel4.Controls.Add(this.thursdayText);
            this.panel4.Controls.Add(this.wednesdayText);
            this.panel4.Controls.Add(this.tuesdayText);
            this.panel4.Controls.Add(this.mondayText);
            this.panel4.Controls.Add(this.sundayText);
            this.panel4.Location = new System.Drawing.Point(15, 373);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(390, 132);
            this.panel4.TabIndex = 170;
            // 
            // valueInput
            // 
            this.valueInput.Location = new System.Drawing.Point(343, 55);
            this.valueInput.Name = "EditDefPower";
            this.valueInput.Size = new System.Drawing.Size(31, 19);
            this.valueInput.TabIndex = 181;
            this.valueInput.Text = "8";
            this.valueInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.valueInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplyValueOnEnter);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label17.Location = new System.Drawing.Point(334, 41);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 180;
            this.label17.Text = AlneNix.MessageTranslator.TransMsg(44315);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label31.Location = new System.Drawing.Point(13, 79);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(29, 12);
            this.label31.TabIndex = 179;
            this.label31.Text = AlneNix.MessageTranslator.TransMsg(2918);
            // 
            // BtnPickPower
            // 
            this.BtnPickPower.FlatAppearance.BorderSize = 0;
            this.BtnPickPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnPickPower.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.BtnPickPower.Location = new System.Drawing.Point(359, 83);
            this.BtnPickPower.Name = "BtnPickPower";
            this.BtnPickPower.Size = new System.Drawing.Size(21, 21);
            this.BtnPickPower.TabIndex = 178;
            this.Hint00.SetToolTip(this.BtnPickPower, AlneNix.MessageTranslator.TransMsg(44316));
            this.BtnPickPower.UseVisualStyleBackColor = true;
            this.BtnPickPower.Visible = false;
            this.BtnPickPower.Click += new System.EventHandler(this.LoadDayTexts);
            // 
            // BtnPickKadoubi
            // 
            this.BtnPickKadoubi.FlatAppearance.BorderSize = 0;
            this.BtnPickKadoubi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnPickKadoubi.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.BtnPickKadoubi.Location = new System.Drawing.Point(332, 83);
            this.BtnPickKadoubi.Name = "BtnPickKadoubi";
            this.BtnPickKadoubi.Size = new System.Drawing.Size(21, 21);
            this.BtnPickKadoubi.TabIndex = 177;
            this.Hint00.SetToolTip(this.BtnPickKadoubi, AlneNix.MessageTranslator.TransMsg(44317));
            this.BtnPickKadoubi.UseVisualStyleBackColor = true;
            this.BtnPickKadoubi.Visible = false;
            this.BtnPickKadoubi.Click += new System.EventHandler(this.LoadDayCheckboxes);
            // 
            // cBxTuesday
            // 
            this.cBxTuesday._PropertyName = "";
            this.cBxTuesday._Text = "";
            this.cBxTuesday._UseSSBinding = false;
            this.cBxTuesday.AutoSize = true;
            this.cBxTuesday.Checked = true;
            this.cBxTuesday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxTuesday.Location = new System.Drawing.Point(143, 48);
            this.cBxTuesday.Name = "cBxTuesday";
            this.cBxTuesday.Size = new System.Drawing.Size(15, 14);
            this.cBxTuesday.TabIndex = 172;
            this.cBxTuesday.UseVisualStyleBackColor = true;
            this.cBxTuesday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxMonday
            // 
            this.cBxMonday._PropertyName = "";
            this.cBxMonday._Text = "";
            this.cBxMonday._UseSSBinding = false;
            this.cBxMonday.AutoSize = true;
            this.cBxMonday.Checked = true;
            this.cBxMonday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxMonday.Location = new System.Drawing.Point(104, 48);
            this.cBxMonday.Name = "cBxMonday";
            this.cBxMonday.Size = new System.Drawing.Size(15, 14);
            this.cBxMonday.TabIndex = 171;
            this.cBxMonday.UseVisualStyleBackColor = true;
            this.cBxMonday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxSunday
            // 
            this.cBxSunday._PropertyName = "";
            this.cBxSunday._Text = "";
            this.cBxSunday._UseSSBinding = false;
            this.cBxSunday.AutoSize = true;
            this.cBxSunday.Location = new System.Drawing.Point(65, 48);
            this.cBxSunday.Name = "cBxSunday";
            this.cBxSunday.Size = new System.Drawing.Size(15, 14);
            this.cBxSunday.TabIndex = 170;
            this.cBxSunday.UseVisualStyleBackColor = true;
            this.cBxSunday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxSaturday
            // 
            this.cBxSaturday._PropertyName = "";
            this.cBxSaturday._Text = "";
            this.cBxSaturday._UseSSBinding = false;
            this.cBxSaturday.AutoSize = true;
            this.cBxSaturday.Location = new System.Drawing.Point(299, 47);
            this.cBxSaturday.Name = "cBxSaturday";
            this.cBxSaturday.Size = new System.Drawing.Size(15, 14);
            this.cBxSaturday.TabIndex = 176;
            this.cBxSaturday.UseVisualStyleBackColor = true;
            this.cBxSaturday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxFriday
            // 
            this.cBxFriday._PropertyName = "";
            this.cBxFriday._Text = "";
            this.cBxFriday._UseSSBinding = false;
            this.cBxFriday.AutoSize = true;
            this.cBxFriday.Checked = true;
            this.cBxFriday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxFriday.Location = new System.Drawing.Point(260, 47);
            this.cBxFriday.Name = "cBxFriday";
            this.cBxFriday.Size = new System.Drawing.Size(15, 14);
            this.cBxFriday.TabIndex = 175;
            this.cBxFriday.UseVisualStyleBackColor = true;
            this.cBxFriday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxThursday
            // 
            this.cBxThursday._PropertyName = "";
            this.cBxThursday._Text = "";
            this.cBxThursday._UseSSBinding = false;
            this.cBxThursday.AutoSize = true;
            this.cBxThursday.Checked = true;
            this.cBxThursday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxThursday.Location = new System.Drawing.Point(221, 47);
            this.cBxThursday.Name = "cBxThursday";
            this.cBxThursday.Size = new System.Drawing.Size(15, 14);
            this.cBxThursday.TabIndex = 174;
            this.cBxThursday.UseVisualStyleBackColor = true;
            this.cBxThursday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // cBxWednesday
            // 
            this.cBxWednesday._PropertyName = "";
            this.cBxWednesday._Text = "";
            this.cBxWednesday._UseSSBinding = false;
            this.cBxWednesday.AutoSize = true;
            this.cBxWednesday.Checked = true;
            this.cBxWednesday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxWednesday.Location = new System.Drawing.Point(182, 48);
            this.cBxWednesday.Name = "cBxWednesday";
            this.cBxWednesday.Size = new System.Drawing.Size(15, 14);
            this.cBxWednesday.TabIndex = 173;
            this.cBxWednesday.UseVisualStyleBackColor = true;
            this.cBxWednesday.CheckedChanged += new System.EventHandler(this.OnDayCheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(13, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 169;
            this.label4.Text = AlneNix.MessageTranslator.TransMsg(44318);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(141, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 12);
            this.label5.TabIndex = 164;
            this.label5.Text = AlneNix.MessageTranslator.TransMsg(4632);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(180, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 12);
            this.label6.TabIndex = 165;
            this.label6.Text = AlneNix.MessageTranslator.TransMsg(4633);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label9.Location = new System.Drawing.Point(219, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(18, 12);
            this.label9.TabIndex = 166;
            this.label9.Text = AlneNix.MessageTranslator.TransMsg(4634);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label10.ForeColor = System.Drawing.Color.MediumBlue;
            this.label10.Location = new System.Drawing.Point(296, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(18, 12);
            this.label10.TabIndex = 168;
            this.label10.Text = AlneNix.MessageTranslator.TransMsg(4636);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label28.Location = new System.Drawing.Point(258, 21);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(18, 12);
            this.label28.TabIndex = 167;
            this.label28.Text = AlneNix.MessageTranslator.TransMsg(4635);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label29.ForeColor = System.Drawing.Color.Red;
            this.label29.Location = new System.Drawing.Point(63, 21);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(18, 12);
            this.label29.TabIndex = 162;
            this.label29.Text = AlneNix.MessageTranslator.TransMsg(2849);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label30.Location = new System.Drawing.Point(102, 21);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(18, 12);
            this.label30.TabIndex = 163;
            this.label30.Text = AlneNix.MessageTranslator.TransMsg(2848);
            // 
            // saturdayText
            // 
            this.saturdayText.Location = new System.Drawing.Point(295, 76);
            this.saturdayText.Name = "EditSaturday";
            this.saturdayText.Size = new System.Drawing.Size(31, 19);
            this.saturdayText.TabIndex = 160;
            this.saturdayText.Text = "0";
            this.saturdayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.saturdayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // fridayText
            // 
            this.fridayText.Location = new System.Drawing.Point(256, 76);
            this.fridayText.Name = "EditFriday";
            this.fridayText.Size = new System.Drawing.Size(31, 19);
            this.fridayText.TabIndex = 159;
            this.fridayText.Text = "8";
            this.fridayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.fridayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // thursdayText
            // 
            this.thursdayText.Location = new System.Drawing.Point(217, 76);
            this.thursdayText.Name = "EditThursday";
            this.thursdayText.Size = new System.Drawing.Size(31, 19);
            this.thursdayText.TabIndex = 158;
            this.thursdayText.Text = "8";
            this.thursdayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.thursdayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // wednesdayText
            // 
            this.wednesdayText.Location = new System.Drawing.Point(178, 76);
            this.wednesdayText.Name = "EditWednesday";
            this.wednesdayText.Size = new System.Drawing.Size(31, 19);
            this.wednesdayText.TabIndex = 157;
            this.wednesdayText.Text = "8";
            this.wednesdayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.wednesdayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // tuesdayText
            // 
            this.tuesdayText.Location = new System.Drawing.Point(139, 76);
            this.tuesdayText.Name = "EditTuesday";
            this.tuesdayText.Size = new System.Drawing.Size(31, 19);
            this.tuesdayText.TabIndex = 156;
            this.tuesdayText.Text = "8";
            this.tuesdayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tuesdayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // mondayText
            // 
            this.mondayText.Location = new System.Drawing.Point(100, 76);
            this.mondayText.Name = "EditMonday";
            this.mondayText.Size = new System.Drawing.Size(31, 19);
            this.mondayText.TabIndex = 155;
            this.mondayText.Text = "8";
            this.mondayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mondayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // sundayText
            // 
            this.sundayText.Location = new System.Drawing.Point(61, 76);
            this.sundayText.Name = "EditSunday";
            this.sundayText.Size = new System.Drawing.Size(31, 19);
            this.sundayText.TabIndex = 154;
            this.sundayText.Text = "0";
            this.sundayText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sundayText.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDayText);
            // 
            // MenuDispCheckCale
            // 
            this.MenuDispCheckCale.Name = "MenuDispCheckCale";
            this.MenuDispCheckCale.Size = new System.Drawing.Size(174, 22);
            this.MenuDispCheckCale.Text = AlneNix.MessageTranslator.TransMsg(33777);
            this.MenuDispCheckCale.Click += new System.EventHandler(this.ShowCaleInfo);
            // 
            // DblPanelSearchBumo
            // 
            this.DblPanelSearchBumo._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.DblPanelSearchBumo._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.DblPanelSearchBumo._CanClose = true;
            this.DblPanelSearchBumo._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelSearchBumo._HeaderText = AlneNix.MessageTranslator.TransMsg(44569);
            this.DblPanelSearchBumo.BackColor = System.Drawing.SystemColors.Control;
            this.DblPanelSearchBumo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelSearchBumo.Location = new System.Drawing.Point(612, 431);
            this.DblPanelSearchBumo.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelSearchBumo.Name = "DblPanelSearchBumo";
            this.DblPanelSearchBumo.OriginalHeight = 0;
            this.DblPanelSearchBumo.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.DblPanelSearchBumo.Size = new System.Drawing.Size(311, 209);
            this.DblPanelSearchBumo.TabIndex = 47;
            this.DblPanelSearchBumo.TabStop = true;
            this.DblPanelSearchBumo.Visible = false;
            // 
            // MenuDispSearchBumo
            // 
            this.MenuDispSearchBumo.Name = "MenuDispSearchBumo";
            this.MenuDispSearchBumo.Size = new System.Drawing.Size(198, 22);
            this.MenuDispSearchBumo.Text = AlneNix.MessageTranslator.TransMsg(44583);
            this.MenuDispSearchBumo.Click += new System.EventHandler(this.ShowSectionSearch);
            // 
            // BarHyouji
            // 
            this.BarHyouji._AllUpOnClosing = false;
            this.BarHyouji.ClickThrough = false;
            this.BarHyouji.Dock = System.Windows.Forms.DockStyle.None;
            this.BarHyouji.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKadoubi,
            this.BtnPower});
            this.BarHyouji.Location = new System.Drawing.Point(843, 2);
            this.BarHyouji.Name = "BarHyouji";
            this.BarHyouji.Size = new System.Drawing.Size(82, 25);
            this.BarHyouji.TabIndex = 24;
            this.BarHyouji.Text = "BarHyouji";
            // 
            // BtnKadoubi
            // 
            this.BtnKadoubi._WriteSelectedRows = true;
            this.BtnKadoubi.Checked = true;
            this.BtnKadoubi.CheckOnClick = true;
            this.BtnKadoubi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnKadoubi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKadoubi.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKadoubi.Image = ((System.Drawing.Image)(resources.GetObject("BtnKadoubi.Image")));
            this.BtnKadoubi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKadoubi.Name = "BtnKadoubi";
            this.BtnKadoubi.Size = new System.Drawing.Size(35, 22);
            this.BtnKadoubi.Text = AlneNix.MessageTranslator.TransMsg(44584);
            this.BtnKadoubi.ToolTipText = AlneNix.MessageTranslator.TransMsg(44585);
            this.BtnKadoubi.Click += new System.EventHandler(this.OnResetFirst);
            // 
            // BtnPower
            // 
            this.BtnPower._WriteSelectedRows = true;
            this.BtnPower.Checked = true;
            this.BtnPower.CheckOnClick = true;
            this.BtnPower.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnPower.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnPower.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnPower.Image = ((System.Drawing.Image)(resources.GetObject("BtnPower.Image")));
            this.BtnPower.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnPower.Name = "BtnPower";
            this.BtnPower.Size = new System.Drawing.Size(35, 22);
            this.BtnPower.Text = AlneNix.MessageTranslator.TransMsg(2918);
            this.BtnPower.ToolTipText = AlneNix.MessageTranslator.TransMsg(44586);
            this.BtnPower.Click += new System.EventHandler(this.OnResetSecond);
            // 
            // PnlCaleMeisai
            // 
            this.PnlCaleMeisai.Controls.Add(this.lblDayN);
            this.PnlCaleMeisai.Controls.Add(this.EdDayN);
            this.PnlCaleMeisai.Controls.Add(this.lblCaleNo);
            this.PnlCaleMeisai.Controls.Add(this.EdCaleNo);
            this.PnlCaleMeisai.Controls.Add(this.lblCaleS);
            this.PnlCaleMeisai.Controls.Add(this.EdCaleS);
            this.PnlCaleMeisai.Controls.Add(this.lblCaleType);
            this.PnlCaleMeisai.Controls.Add(this.EdCaleType);
            this.PnlCaleMeisai.Controls.Add(this.EdDate42);
            this.PnlCaleMeisai.Controls.Add(this.EdDate23);
            this.PnlCaleMeisai.Controls.Add(this.EdDate24);
            this.PnlCaleMeisai.Controls.Add(this.EdDate25);
            this.PnlCaleMeisai.Controls.Add(this.EdDate26);
            this.PnlCaleMeisai.Controls.Add(this.EdDate27);
            this.PnlCaleMeisai.Controls.Add(this.EdDate28);
            this.PnlCaleMeisai.Controls.Add(this.EdDate29);
            this.PnlCaleMeisai.Controls.Add(this.EdDate30);
            this.PnlCaleMeisai.Controls.Add(this.EdDate31);
            this.PnlCaleMeisai.Controls.Add(this.EdDate32);
            this.PnlCaleMeisai.Controls.Add(this.EdDate33);
            this.PnlCaleMeisai.Controls.Add(this.EdDate34);
            this.PnlCaleMeisai.Controls.Add(this.EdDate35);
            this.PnlCaleMeisai.Controls.Add(this.EdDate36);
            this.PnlCaleMeisai.Controls.Add(this.EdDate37);
            this.PnlCaleMeisai.Controls.Add(this.EdDate38);
            this.PnlCaleMeisai.Controls.Add(this.EdDate39);
            this.PnlCaleMeisai.Controls.Add(this.EdDate40);
            this.PnlCaleMeisai.Controls.Add(this.EdDate41);
            this.PnlCaleMeisai.Controls.Add(this.EdDate22);
            this.PnlCaleMeisai.Controls.Add(this.EdDate21);
            this.PnlCaleMeisai.Controls.Add(this.EdDate2);
            this.PnlCaleMeisai.Controls.Add(this.EdDate3);
            this.PnlCaleMeisai.Controls.Add(this.EdDate4);
            this.PnlCaleMeisai.Controls.Add(this.EdDate5);
            this.PnlCaleMeisai.Controls.Add(this.EdDate6);
            this.PnlCaleMeisai.Controls.Add(this.EdDate7);
            this.PnlCaleMeisai.Controls.Add(this.EdCaleName);
            this.PnlCaleMeisai.Controls.Add(this.EdDate8);
            this.PnlCaleMeisai.Controls.Add(this.EdDate9);
            this.PnlCaleMeisai.Controls.Add(this.EdDate10);
            this.PnlCaleMeisai.Controls.Add(this.EdDate11);
            this.PnlCaleMeisai.Controls.Add(this.EdDate12);
            this.PnlCaleMeisai.Controls.Add(this.EdDate13);
            this.PnlCaleMeisai.Controls.Add(this.EdDate14);
            this.PnlCaleMeisai.Controls.Add(this.EdDate15);
            this.PnlCaleMeisai.Controls.Add(this.EdDate16);
            this.PnlCaleMeisai.Controls.Add(this.EdDate17);
            this.PnlCaleMeisai.Controls.Add(this.EdDate18);
            this.PnlCaleMeisai.Controls.Add(this.EdDate19);
            this.PnlCaleMeisai.Controls.Add(this.EdDate20);
            this.PnlCaleMeisai.Controls.Add(this.lblTuesday);
            this.PnlCaleMeisai.Controls.Add(this.lblWednesday);
            this.PnlCaleMeisai.Controls.Add(this.lblMonday);
            this.PnlCaleMeisai.Controls.Add(this.lblSaturday);
            this.PnlCaleMeisai.Controls.Add(this.lblFriday);
            this.PnlCaleMeisai.Controls.Add(this.lblThursday);
            this.PnlCaleMeisai.Controls.Add(this.lblSunday);
            this.PnlCaleMeisai.Controls.Add(this.EdDate1);
            this.PnlCaleMeisai.Controls.Add(this.lblYM);
            this.PnlCaleMeisai.Location = new System.Drawing.Point(189, 698);
            this.PnlCaleMeisai.Name = "PnlCaleMeisai";
            this.PnlCaleMeisai.Size = new System.Drawing.Size(692, 273);
            this.PnlCaleMeisai.TabIndex = 48;
            // 
            // lblDayN
            // 
            this.lblDayN.AutoSize = true;
            this.lblDayN.BackColor = System.Drawing.SystemColors.Control;
            this.lblDayN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDayN.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDayN.Location = new System.Drawing.Point(17, 196);
            this.lblDayN.Name = "lblDayN";
            this.lblDayN.Size = new System.Drawing.Size(29, 12);
            this.lblDayN.TabIndex = 64;
            this.lblDayN.Text = AlneNix.MessageTranslator.TransMsg(3213);
            this.lblDayN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EdDayN
            // 
            this.EdDayN._BackColor = System.Drawing.Color.White;
            this.EdDayN._BxLeft = 1;
            this.EdDayN._Caption = "";
            this.EdDayN._DataField = null;
            this.EdDayN._DspOrder = 0;
            this.EdDayN._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDayN._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDayN._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDayN._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDayN._MaxLen = 0;
            this.EdDayN._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDayN._OrgBxWidth = 159;
            this.EdDayN._OrgReadOnly = false;
            this.EdDayN._PullDownList = "";
            this.EdDayN._ReadOnly = false;
            this.EdDayN._RowCount = 0;
            this.EdDayN._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDayN._StrVal = "";
            this.EdDayN._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDayN._UseSearchBtn = false;
            this.EdDayN.BackColor = System.Drawing.SystemColors.Control;
            this.EdDayN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDayN.Location = new System.Drawing.Point(19, 211);
            this.EdDayN.Name = "EdDayN";
            this.EdDayN.Size = new System.Drawing.Size(71, 21);
            this.EdDayN.TabIndex = 45;
            // 
            // lblCaleNo
            // 
            this.lblCaleNo.AutoSize = true;
            this.lblCaleNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblCaleNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCaleNo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaleNo.Location = new System.Drawing.Point(17, 108);
            this.lblCaleNo.Name = "lblCaleNo";
            this.lblCaleNo.Size = new System.Drawing.Size(75, 12);
            this.lblCaleNo.TabIndex = 62;
            this.lblCaleNo.Text = AlneNix.MessageTranslator.TransMsg(3190);
            this.lblCaleNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EdCaleNo
            // 
            this.EdCaleNo._BackColor = System.Drawing.Color.White;
            this.EdCaleNo._BxLeft = 1;
            this.EdCaleNo._Caption = "";
            this.EdCaleNo._DataField = null;
            this.EdCaleNo._DspOrder = 0;
            this.EdCaleNo._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdCaleNo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleNo._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdCaleNo._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleNo._MaxLen = 0;
            this.EdCaleNo._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleNo._OrgBxWidth = 159;
            this.EdCaleNo._OrgReadOnly = false;
            this.EdCaleNo._PullDownList = "";
            this.EdCaleNo._ReadOnly = false;
            this.EdCaleNo._RowCount = 0;
            this.EdCaleNo._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdCaleNo._StrVal = "";
            this.EdCaleNo._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdCaleNo._UseSearchBtn = false;
            this.EdCaleNo.BackColor = System.Drawing.SystemColors.Control;
            this.EdCaleNo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleNo.Location = new System.Drawing.Point(19, 123);
            this.EdCaleNo.Name = "EdCaleNo";
            this.EdCaleNo.Size = new System.Drawing.Size(71, 21);
            this.EdCaleNo.TabIndex = 43;
            // 
            // lblCaleS
            // 
            this.lblCaleS.AutoSize = true;
            this.lblCaleS.BackColor = System.Drawing.SystemColors.Control;
            this.lblCaleS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCaleS.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaleS.Location = new System.Drawing.Point(17, 152);
            this.lblCaleS.Name = "lblCaleS";
            this.lblCaleS.Size = new System.Drawing.Size(31, 12);
            this.lblCaleS.TabIndex = 58;
            this.lblCaleS.Text = AlneNix.MessageTranslator.TransMsg(3212);
            this.lblCaleS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EdCaleS
            // 
            this.EdCaleS._BackColor = System.Drawing.Color.White;
            this.EdCaleS._BxLeft = 1;
            this.EdCaleS._Caption = "";
            this.EdCaleS._DataField = null;
            this.EdCaleS._DspOrder = 0;
            this.EdCaleS._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdCaleS._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleS._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdCaleS._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleS._MaxLen = 0;
            this.EdCaleS._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleS._OrgBxWidth = 159;
            this.EdCaleS._OrgReadOnly = false;
            this.EdCaleS._PullDownList = "";
            this.EdCaleS._ReadOnly = false;
            this.EdCaleS._RowCount = 0;
            this.EdCaleS._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdCaleS._StrVal = "";
            this.EdCaleS._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdCaleS._UseSearchBtn = false;
            this.EdCaleS.BackColor = System.Drawing.SystemColors.Control;
            this.EdCaleS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleS.Location = new System.Drawing.Point(19, 167);
            this.EdCaleS.Name = "EdCaleS";
            this.EdCaleS.Size = new System.Drawing.Size(71, 21);
            this.EdCaleS.TabIndex = 44;
            // 
            // lblCaleType
            // 
            this.lblCaleType.AutoSize = true;
            this.lblCaleType.BackColor = System.Drawing.SystemColors.Control;
            this.lblCaleType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCaleType.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaleType.Location = new System.Drawing.Point(17, 63);
            this.lblCaleType.Name = "lblCaleType";
            this.lblCaleType.Size = new System.Drawing.Size(75, 12);
            this.lblCaleType.TabIndex = 56;
            this.lblCaleType.Text = AlneNix.MessageTranslator.TransMsg(44407);
            this.lblCaleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EdCaleType
            // 
            this.EdCaleType._BackColor = System.Drawing.Color.White;
            this.EdCaleType._BxLeft = 1;
            this.EdCaleType._Caption = "";
            this.EdCaleType._DataField = null;
            this.EdCaleType._DspOrder = 0;
            this.EdCaleType._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdCaleType._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleType._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdCaleType._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleType._MaxLen = 0;
            this.EdCaleType._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleType._OrgBxWidth = 159;
            this.EdCaleType._OrgReadOnly = false;
            this.EdCaleType._PullDownList = "";
            this.EdCaleType._ReadOnly = false;
            this.EdCaleType._RowCount = 0;
            this.EdCaleType._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdCaleType._StrVal = "";
            this.EdCaleType._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdCaleType._UseSearchBtn = false;
            this.EdCaleType.BackColor = System.Drawing.SystemColors.Control;
            this.EdCaleType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleType.Location = new System.Drawing.Point(19, 78);
            this.EdCaleType.Name = "EdCaleType";
            this.EdCaleType.Size = new System.Drawing.Size(71, 21);
            this.EdCaleType.TabIndex = 42;
            // 
            // EdDate42
            // 
            this.EdDate42._BackColor = System.Drawing.Color.White;
            this.EdDate42._BxLeft = 1;
            this.EdDate42._Caption = "";
            this.EdDate42._DataField = null;
            this.EdDate42._DspOrder = 0;
            this.EdDate42._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate42._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate42._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate42._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate42._MaxLen = 0;
            this.EdDate42._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate42._OrgBxWidth = 159;
            this.EdDate42._OrgReadOnly = false;
            this.EdDate42._PullDownList = "";
            this.EdDate42._ReadOnly = false;
            this.EdDate42._RowCount = 0;
            this.EdDate42._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate42._StrVal = "";
            this.EdDate42._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate42._UseSearchBtn = false;
            this.EdDate42.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate42.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate42.Location = new System.Drawing.Point(570, 216);
            this.EdDate42.Name = "EdDate42";
            this.EdDate42.Size = new System.Drawing.Size(71, 21);
            this.EdDate42.TabIndex = 41;
            // 
            // EdDate23
            // 
            this.EdDate23._BackColor = System.Drawing.Color.White;
            this.EdDate23._BxLeft = 1;
            this.EdDate23._Caption = "";
            this.EdDate23._DataField = null;
            this.EdDate23._DspOrder = 0;
            this.EdDate23._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate23._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate23._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate23._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate23._MaxLen = 0;
            this.EdDate23._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate23._OrgBxWidth = 159;
            this.EdDate23._OrgReadOnly = false;
            this.EdDate23._PullDownList = "";
            this.EdDate23._ReadOnly = false;
            this.EdDate23._RowCount = 0;
            this.EdDate23._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate23._StrVal = "";
            this.EdDate23._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate23._UseSearchBtn = false;
            this.EdDate23.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate23.Location = new System.Drawing.Point(185, 162);
            this.EdDate23.Name = "EdDate23";
            this.EdDate23.Size = new System.Drawing.Size(71, 21);
            this.EdDate23.TabIndex = 22;
            // 
            // EdDate24
            // 
            this.EdDate24._BackColor = System.Drawing.Color.White;
            this.EdDate24._BxLeft = 1;
            this.EdDate24._Caption = "";
            this.EdDate24._DataField = null;
            this.EdDate24._DspOrder = 0;
            this.EdDate24._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate24._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate24._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate24._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate24._MaxLen = 0;
            this.EdDate24._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate24._OrgBxWidth = 159;
            this.EdDate24._OrgReadOnly = false;
            this.EdDate24._PullDownList = "";
            this.EdDate24._ReadOnly = false;
            this.EdDate24._RowCount = 0;
            this.EdDate24._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate24._StrVal = "";
            this.EdDate24._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate24._UseSearchBtn = false;
            this.EdDate24.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate24.Location = new System.Drawing.Point(262, 162);
            this.EdDate24.Name = "EdDate24";
            this.EdDate24.Size = new System.Drawing.Size(71, 21);
            this.EdDate24.TabIndex = 23;
            // 
            // EdDate25
            // 
            this.EdDate25._BackColor = System.Drawing.Color.White;
            this.EdDate25._BxLeft = 1;
            this.EdDate25._Caption = "";
            this.EdDate25._DataField = null;
            this.EdDate25._DspOrder = 0;
            this.EdDate25._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate25._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate25._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate25._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate25._MaxLen = 0;
            this.EdDate25._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate25._OrgBxWidth = 159;
            this.EdDate25._OrgReadOnly = false;
            this.EdDate25._PullDownList = "";
            this.EdDate25._ReadOnly = false;
            this.EdDate25._RowCount = 0;
            this.EdDate25._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate25._StrVal = "";
            this.EdDate25._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate25._UseSearchBtn = false;
            this.EdDate25.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate25.Location = new System.Drawing.Point(339, 162);
            this.EdDate25.Name = "EdDate25";
            this.EdDate25.Size = new System.Drawing.Size(71, 21);
            this.EdDate25.TabIndex = 24;
            // 
            // EdDate26
            // 
            this.EdDate26._BackColor = System.Drawing.Color.White;
            this.EdDate26._BxLeft = 1;
            this.EdDate26._Caption = "";
            this.EdDate26._DataField = null;
            this.EdDate26._DspOrder = 0;
            this.EdDate26._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate26._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate26._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate26._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate26._MaxLen = 0;
            this.EdDate26._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate26._OrgBxWidth = 159;
            this.EdDate26._OrgReadOnly = false;
            this.EdDate26._PullDownList = "";
            this.EdDate26._ReadOnly = false;
            this.EdDate26._RowCount = 0;
            this.EdDate26._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate26._StrVal = "";
            this.EdDate26._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate26._UseSearchBtn = false;
            this.EdDate26.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate26.Location = new System.Drawing.Point(416, 162);
            this.EdDate26.Name = "EdDate26";
            this.EdDate26.Size = new System.Drawing.Size(71, 21);
            this.EdDate26.TabIndex = 25;
            // 
            // EdDate27
            // 
            this.EdDate27._BackColor = System.Drawing.Color.White;
            this.EdDate27._BxLeft = 1;
            this.EdDate27._Caption = "";
            this.EdDate27._DataField = null;
            this.EdDate27._DspOrder = 0;
            this.EdDate27._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate27._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate27._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate27._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate27._MaxLen = 0;
            this.EdDate27._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate27._OrgBxWidth = 159;
            this.EdDate27._OrgReadOnly = false;
            this.EdDate27._PullDownList = "";
            this.EdDate27._ReadOnly = false;
            this.EdDate27._RowCount = 0;
            this.EdDate27._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate27._StrVal = "";
            this.EdDate27._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate27._UseSearchBtn = false;
            this.EdDate27.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate27.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate27.Location = new System.Drawing.Point(493, 162);
            this.EdDate27.Name = "EdDate27";
            this.EdDate27.Size = new System.Drawing.Size(71, 21);
            this.EdDate27.TabIndex = 26;
            // 
            // EdDate28
            // 
            this.EdDate28._BackColor = System.Drawing.Color.White;
            this.EdDate28._BxLeft = 1;
            this.EdDate28._Caption = "";
            this.EdDate28._DataField = null;
            this.EdDate28._DspOrder = 0;
            this.EdDate28._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate28._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate28._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate28._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate28._MaxLen = 0;
            this.EdDate28._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate28._OrgBxWidth = 159;
            this.EdDate28._OrgReadOnly = false;
            this.EdDate28._PullDownList = "";
            this.EdDate28._ReadOnly = false;
            this.EdDate28._RowCount = 0;
            this.EdDate28._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate28._StrVal = "";
            this.EdDate28._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate28._UseSearchBtn = false;
            this.EdDate28.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate28.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate28.Location = new System.Drawing.Point(570, 162);
            this.EdDate28.Name = "EdDate28";
            this.EdDate28.Size = new System.Drawing.Size(71, 21);
            this.EdDate28.TabIndex = 27;
            // 
            // EdDate29
            // 
            this.EdDate29._BackColor = System.Drawing.Color.White;
            this.EdDate29._BxLeft = 1;
            this.EdDate29._Caption = "";
            this.EdDate29._DataField = null;
            this.EdDate29._DspOrder = 0;
            this.EdDate29._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate29._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate29._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate29._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate29._MaxLen = 0;
            this.EdDate29._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate29._OrgBxWidth = 159;
            this.EdDate29._OrgReadOnly = false;
            this.EdDate29._PullDownList = "";
            this.EdDate29._ReadOnly = false;
            this.EdDate29._RowCount = 0;
            this.EdDate29._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate29._StrVal = "";
            this.EdDate29._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate29._UseSearchBtn = false;
            this.EdDate29.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate29.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate29.Location = new System.Drawing.Point(108, 189);
            this.EdDate29.Name = "EdDate29";
            this.EdDate29.Size = new System.Drawing.Size(71, 21);
            this.EdDate29.TabIndex = 28;
            // 
            // EdDate30
            // 
            this.EdDate30._BackColor = System.Drawing.Color.White;
            this.EdDate30._BxLeft = 1;
            this.EdDate30._Caption = "";
            this.EdDate30._DataField = null;
            this.EdDate30._DspOrder = 0;
            this.EdDate30._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate30._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate30._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate30._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate30._MaxLen = 0;
            this.EdDate30._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate30._OrgBxWidth = 159;
            this.EdDate30._OrgReadOnly = false;
            this.EdDate30._PullDownList = "";
            this.EdDate30._ReadOnly = false;
            this.EdDate30._RowCount = 0;
            this.EdDate30._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate30._StrVal = "";
            this.EdDate30._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate30._UseSearchBtn = false;
            this.EdDate30.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate30.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate30.Location = new System.Drawing.Point(185, 189);
            this.EdDate30.Name = "EdDate30";
            this.EdDate30.Size = new System.Drawing.Size(71, 21);
            this.EdDate30.TabIndex = 29;
            // 
            // EdDate31
            // 
            this.EdDate31._BackColor = System.Drawing.Color.White;
            this.EdDate31._BxLeft = 1;
            this.EdDate31._Caption = "";
            this.EdDate31._DataField = null;
            this.EdDate31._DspOrder = 0;
            this.EdDate31._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate31._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate31._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate31._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate31._MaxLen = 0;
            this.EdDate31._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate31._OrgBxWidth = 159;
            this.EdDate31._OrgReadOnly = false;
            this.EdDate31._PullDownList = "";
            this.EdDate31._ReadOnly = false;
            this.EdDate31._RowCount = 0;
            this.EdDate31._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate31._StrVal = "";
            this.EdDate31._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate31._UseSearchBtn = false;
            this.EdDate31.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate31.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate31.Location = new System.Drawing.Point(262, 189);
            this.EdDate31.Name = "EdDate31";
            this.EdDate31.Size = new System.Drawing.Size(71, 21);
            this.EdDate31.TabIndex = 30;
            // 
            // EdDate32
            // 
            this.EdDate32._BackColor = System.Drawing.Color.White;
            this.EdDate32._BxLeft = 1;
            this.EdDate32._Caption = "";
            this.EdDate32._DataField = null;
            this.EdDate32._DspOrder = 0;
            this.EdDate32._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate32._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate32._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate32._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate32._MaxLen = 0;
            this.EdDate32._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate32._OrgBxWidth = 159;
            this.EdDate32._OrgReadOnly = false;
            this.EdDate32._PullDownList = "";
            this.EdDate32._ReadOnly = false;
            this.EdDate32._RowCount = 0;
            this.EdDate32._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate32._StrVal = "";
            this.EdDate32._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate32._UseSearchBtn = false;
            this.EdDate32.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate32.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate32.Location = new System.Drawing.Point(339, 189);
            this.EdDate32.Name = "EdDate32";
            this.EdDate32.Size = new System.Drawing.Size(71, 21);
            this.EdDate32.TabIndex = 31;
            // 
            // EdDate33
            // 
            this.EdDate33._BackColor = System.Drawing.Color.White;
            this.EdDate33._BxLeft = 1;
            this.EdDate33._Caption = "";
            this.EdDate33._DataField = null;
            this.EdDate33._DspOrder = 0;
            this.EdDate33._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate33._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate33._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate33._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate33._MaxLen = 0;
            this.EdDate33._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate33._OrgBxWidth = 159;
            this.EdDate33._OrgReadOnly = false;
            this.EdDate33._PullDownList = "";
            this.EdDate33._ReadOnly = false;
            this.EdDate33._RowCount = 0;
            this.EdDate33._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate33._StrVal = "";
            this.EdDate33._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate33._UseSearchBtn = false;
            this.EdDate33.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate33.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate33.Location = new System.Drawing.Point(416, 189);
            this.EdDate33.Name = "EdDate33";
            this.EdDate33.Size = new System.Drawing.Size(71, 21);
            this.EdDate33.TabIndex = 32;
            // 
            // EdDate34
            // 
            this.EdDate34._BackColor = System.Drawing.Color.White;
            this.EdDate34._BxLeft = 1;
            this.EdDate34._Caption = "";
            this.EdDate34._DataField = null;
            this.EdDate34._DspOrder = 0;
            this.EdDate34._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate34._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate34._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate34._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate34._MaxLen = 0;
            this.EdDate34._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate34._OrgBxWidth = 159;
            this.EdDate34._OrgReadOnly = false;
            this.EdDate34._PullDownList = "";
            this.EdDate34._ReadOnly = false;
            this.EdDate34._RowCount = 0;
            this.EdDate34._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate34._StrVal = "";
            this.EdDate34._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate34._UseSearchBtn = false;
            this.EdDate34.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate34.Location = new System.Drawing.Point(493, 189);
            this.EdDate34.Name = "EdDate34";
            this.EdDate34.Size = new System.Drawing.Size(71, 21);
            this.EdDate34.TabIndex = 33;
            // 
            // EdDate35
            // 
            this.EdDate35._BackColor = System.Drawing.Color.White;
            this.EdDate35._BxLeft = 1;
            this.EdDate35._Caption = "";
            this.EdDate35._DataField = null;
            this.EdDate35._DspOrder = 0;
            this.EdDate35._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate35._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate35._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate35._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate35._MaxLen = 0;
            this.EdDate35._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate35._OrgBxWidth = 159;
            this.EdDate35._OrgReadOnly = false;
            this.EdDate35._PullDownList = "";
            this.EdDate35._ReadOnly = false;
            this.EdDate35._RowCount = 0;
            this.EdDate35._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate35._StrVal = "";
            this.EdDate35._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate35._UseSearchBtn = false;
            this.EdDate35.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate35.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate35.Location = new System.Drawing.Point(570, 189);
            this.EdDate35.Name = "EdDate35";
            this.EdDate35.Size = new System.Drawing.Size(71, 21);
            this.EdDate35.TabIndex = 34;
            // 
            // EdDate36
            // 
            this.EdDate36._BackColor = System.Drawing.Color.White;
            this.EdDate36._BxLeft = 1;
            this.EdDate36._Caption = "";
            this.EdDate36._DataField = null;
            this.EdDate36._DspOrder = 0;
            this.EdDate36._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate36._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate36._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate36._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate36._MaxLen = 0;
            this.EdDate36._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate36._OrgBxWidth = 159;
            this.EdDate36._OrgReadOnly = false;
            this.EdDate36._PullDownList = "";
            this.EdDate36._ReadOnly = false;
            this.EdDate36._RowCount = 0;
            this.EdDate36._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate36._StrVal = "";
            this.EdDate36._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate36._UseSearchBtn = false;
            this.EdDate36.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate36.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate36.Location = new System.Drawing.Point(108, 216);
            this.EdDate36.Name = "EdDate36";
            this.EdDate36.Size = new System.Drawing.Size(71, 21);
            this.EdDate36.TabIndex = 35;
            // 
            // EdDate37
            // 
            this.EdDate37._BackColor = System.Drawing.Color.White;
            this.EdDate37._BxLeft = 1;
            this.EdDate37._Caption = "";
            this.EdDate37._DataField = null;
            this.EdDate37._DspOrder = 0;
            this.EdDate37._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate37._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate37._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate37._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate37._MaxLen = 0;
            this.EdDate37._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate37._OrgBxWidth = 159;
            this.EdDate37._OrgReadOnly = false;
            this.EdDate37._PullDownList = "";
            this.EdDate37._ReadOnly = false;
            this.EdDate37._RowCount = 0;
            this.EdDate37._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate37._StrVal = "";
            this.EdDate37._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate37._UseSearchBtn = false;
            this.EdDate37.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate37.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate37.Location = new System.Drawing.Point(185, 216);
            this.EdDate37.Name = "EdDate37";
            this.EdDate37.Size = new System.Drawing.Size(71, 21);
            this.EdDate37.TabIndex = 36;
            // 
            // EdDate38
            // 
            this.EdDate38._BackColor = System.Drawing.Color.White;
            this.EdDate38._BxLeft = 1;
            this.EdDate38._Caption = "";
            this.EdDate38._DataField = null;
            this.EdDate38._DspOrder = 0;
            this.EdDate38._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate38._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate38._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate38._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate38._MaxLen = 0;
            this.EdDate38._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate38._OrgBxWidth = 159;
            this.EdDate38._OrgReadOnly = false;
            this.EdDate38._PullDownList = "";
            this.EdDate38._ReadOnly = false;
            this.EdDate38._RowCount = 0;
            this.EdDate38._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate38._StrVal = "";
            this.EdDate38._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate38._UseSearchBtn = false;
            this.EdDate38.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate38.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate38.Location = new System.Drawing.Point(262, 216);
            this.EdDate38.Name = "EdDate38";
            this.EdDate38.Size = new System.Drawing.Size(71, 21);
            this.EdDate38.TabIndex = 37;
            // 
            // EdDate39
            // 
            this.EdDate39._BackColor = System.Drawing.Color.White;
            this.EdDate39._BxLeft = 1;
            this.EdDate39._Caption = "";
            this.EdDate39._DataField = null;
            this.EdDate39._DspOrder = 0;
            this.EdDate39._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate39._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate39._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate39._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate39._MaxLen = 0;
            this.EdDate39._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate39._OrgBxWidth = 159;
            this.EdDate39._OrgReadOnly = false;
            this.EdDate39._PullDownList = "";
            this.EdDate39._ReadOnly = false;
            this.EdDate39._RowCount = 0;
            this.EdDate39._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate39._StrVal = "";
            this.EdDate39._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate39._UseSearchBtn = false;
            this.EdDate39.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate39.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate39.Location = new System.Drawing.Point(339, 216);
            this.EdDate39.Name = "EdDate39";
            this.EdDate39.Size = new System.Drawing.Size(71, 21);
            this.EdDate39.TabIndex = 38;
            // 
            // EdDate40
            // 
            this.EdDate40._BackColor = System.Drawing.Color.White;
            this.EdDate40._BxLeft = 1;
            this.EdDate40._Caption = "";
            this.EdDate40._DataField = null;
            this.EdDate40._DspOrder = 0;
            this.EdDate40._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate40._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate40._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate40._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate40._MaxLen = 0;
            this.EdDate40._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate40._OrgBxWidth = 159;
            this.EdDate40._OrgReadOnly = false;
            this.EdDate40._PullDownList = "";
            this.EdDate40._ReadOnly = false;
            this.EdDate40._RowCount = 0;
            this.EdDate40._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate40._StrVal = "";
            this.EdDate40._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate40._UseSearchBtn = false;
            this.EdDate40.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate40.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate40.Location = new System.Drawing.Point(416, 216);
            this.EdDate40.Name = "EdDate40";
            this.EdDate40.Size = new System.Drawing.Size(71, 21);
            this.EdDate40.TabIndex = 39;
            // 
            // EdDate41
            // 
            this.EdDate41._BackColor = System.Drawing.Color.White;
            this.EdDate41._BxLeft = 1;
            this.EdDate41._Caption = "";
            this.EdDate41._DataField = null;
            this.EdDate41._DspOrder = 0;
            this.EdDate41._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate41._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate41._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate41._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate41._MaxLen = 0;
            this.EdDate41._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate41._OrgBxWidth = 159;
            this.EdDate41._OrgReadOnly = false;
            this.EdDate41._PullDownList = "";
            this.EdDate41._ReadOnly = false;
            this.EdDate41._RowCount = 0;
            this.EdDate41._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate41._StrVal = "";
            this.EdDate41._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate41._UseSearchBtn = false;
            this.EdDate41.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate41.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate41.Location = new System.Drawing.Point(493, 216);
            this.EdDate41.Name = "EdDate41";
            this.EdDate41.Size = new System.Drawing.Size(71, 21);
            this.EdDate41.TabIndex = 40;
            // 
            // EdDate22
            // 
            this.EdDate22._BackColor = System.Drawing.Color.White;
            this.EdDate22._BxLeft = 1;
            this.EdDate22._Caption = "";
            this.EdDate22._DataField = null;
            this.EdDate22._DspOrder = 0;
            this.EdDate22._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate22._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate22._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate22._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate22._MaxLen = 0;
            this.EdDate22._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate22._OrgBxWidth = 159;
            this.EdDate22._OrgReadOnly = false;
            this.EdDate22._PullDownList = "";
            this.EdDate22._ReadOnly = false;
            this.EdDate22._RowCount = 0;
            this.EdDate22._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate22._StrVal = "";
            this.EdDate22._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate22._UseSearchBtn = false;
            this.EdDate22.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate22.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate22.Location = new System.Drawing.Point(108, 162);
            this.EdDate22.Name = "EdDate22";
            this.EdDate22.Size = new System.Drawing.Size(71, 21);
            this.EdDate22.TabIndex = 21;
            // 
            // EdDate21
            // 
            this.EdDate21._BackColor = System.Drawing.Color.White;
            this.EdDate21._BxLeft = 1;
            this.EdDate21._Caption = "";
            this.EdDate21._DataField = null;
            this.EdDate21._DspOrder = 0;
            this.EdDate21._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate21._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate21._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate21._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate21._MaxLen = 0;
            this.EdDate21._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate21._OrgBxWidth = 159;
            this.EdDate21._OrgReadOnly = false;
            this.EdDate21._PullDownList = "";
            this.EdDate21._ReadOnly = false;
            this.EdDate21._RowCount = 0;
            this.EdDate21._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate21._StrVal = "";
            this.EdDate21._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate21._UseSearchBtn = false;
            this.EdDate21.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate21.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate21.Location = new System.Drawing.Point(570, 135);
            this.EdDate21.Name = "EdDate21";
            this.EdDate21.Size = new System.Drawing.Size(71, 21);
            this.EdDate21.TabIndex = 20;
            // 
            // EdDate2
            // 
            this.EdDate2._BackColor = System.Drawing.Color.White;
            this.EdDate2._BxLeft = 1;
            this.EdDate2._Caption = "";
            this.EdDate2._DataField = null;
            this.EdDate2._DspOrder = 0;
            this.EdDate2._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate2._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate2._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate2._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate2._MaxLen = 0;
            this.EdDate2._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate2._OrgBxWidth = 159;
            this.EdDate2._OrgReadOnly = false;
            this.EdDate2._PullDownList = "";
            this.EdDate2._ReadOnly = false;
            this.EdDate2._RowCount = 0;
            this.EdDate2._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate2._StrVal = "";
            this.EdDate2._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate2._UseSearchBtn = false;
            this.EdDate2.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate2.Location = new System.Drawing.Point(185, 81);
            this.EdDate2.Name = "EdDate2";
            this.EdDate2.Size = new System.Drawing.Size(71, 21);
            this.EdDate2.TabIndex = 1;
            // 
            // EdDate3
            // 
            this.EdDate3._BackColor = System.Drawing.Color.White;
            this.EdDate3._BxLeft = 1;
            this.EdDate3._Caption = "";
            this.EdDate3._DataField = null;
            this.EdDate3._DspOrder = 0;
            this.EdDate3._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate3._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate3._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate3._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate3._MaxLen = 0;
            this.EdDate3._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate3._OrgBxWidth = 159;
            this.EdDate3._OrgReadOnly = false;
            this.EdDate3._PullDownList = "";
            this.EdDate3._ReadOnly = false;
            this.EdDate3._RowCount = 0;
            this.EdDate3._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate3._StrVal = "";
            this.EdDate3._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate3._UseSearchBtn = false;
            this.EdDate3.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate3.Location = new System.Drawing.Point(262, 81);
            this.EdDate3.Name = "EdDate3";
            this.EdDate3.Size = new System.Drawing.Size(71, 21);
            this.EdDate3.TabIndex = 2;
            // 
            // EdDate4
            // 
            this.EdDate4._BackColor = System.Drawing.Color.White;
            this.EdDate4._BxLeft = 1;
            this.EdDate4._Caption = "";
            this.EdDate4._DataField = null;
            this.EdDate4._DspOrder = 0;
            this.EdDate4._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate4._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate4._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate4._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate4._MaxLen = 0;
            this.EdDate4._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate4._OrgBxWidth = 159;
            this.EdDate4._OrgReadOnly = false;
            this.EdDate4._PullDownList = "";
            this.EdDate4._ReadOnly = false;
            this.EdDate4._RowCount = 0;
            this.EdDate4._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate4._StrVal = "";
            this.EdDate4._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate4._UseSearchBtn = false;
            this.EdDate4.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate4.Location = new System.Drawing.Point(339, 81);
            this.EdDate4.Name = "EdDate4";
            this.EdDate4.Size = new System.Drawing.Size(71, 21);
            this.EdDate4.TabIndex = 3;
            // 
            // EdDate5
            // 
            this.EdDate5._BackColor = System.Drawing.Color.White;
            this.EdDate5._BxLeft = 1;
            this.EdDate5._Caption = "";
            this.EdDate5._DataField = null;
            this.EdDate5._DspOrder = 0;
            this.EdDate5._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate5._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate5._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate5._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate5._MaxLen = 0;
            this.EdDate5._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate5._OrgBxWidth = 159;
            this.EdDate5._OrgReadOnly = false;
            this.EdDate5._PullDownList = "";
            this.EdDate5._ReadOnly = false;
            this.EdDate5._RowCount = 0;
            this.EdDate5._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate5._StrVal = "";
            this.EdDate5._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate5._UseSearchBtn = false;
            this.EdDate5.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate5.Location = new System.Drawing.Point(416, 81);
            this.EdDate5.Name = "EdDate5";
            this.EdDate5.Size = new System.Drawing.Size(71, 21);
            this.EdDate5.TabIndex = 4;
            // 
            // EdDate6
            // 
            this.EdDate6._BackColor = System.Drawing.Color.White;
            this.EdDate6._BxLeft = 1;
            this.EdDate6._Caption = "";
            this.EdDate6._DataField = null;
            this.EdDate6._DspOrder = 0;
            this.EdDate6._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate6._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate6._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate6._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate6._MaxLen = 0;
            this.EdDate6._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate6._OrgBxWidth = 159;
            this.EdDate6._OrgReadOnly = false;
            this.EdDate6._PullDownList = "";
            this.EdDate6._ReadOnly = false;
            this.EdDate6._RowCount = 0;
            this.EdDate6._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate6._StrVal = "";
            this.EdDate6._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate6._UseSearchBtn = false;
            this.EdDate6.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate6.Location = new System.Drawing.Point(493, 81);
            this.EdDate6.Name = "EdDate6";
            this.EdDate6.Size = new System.Drawing.Size(71, 21);
            this.EdDate6.TabIndex = 5;
            // 
            // EdDate7
            // 
            this.EdDate7._BackColor = System.Drawing.Color.White;
            this.EdDate7._BxLeft = 1;
            this.EdDate7._Caption = "";
            this.EdDate7._DataField = null;
            this.EdDate7._DspOrder = 0;
            this.EdDate7._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate7._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate7._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate7._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate7._MaxLen = 0;
            this.EdDate7._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate7._OrgBxWidth = 159;
            this.EdDate7._OrgReadOnly = false;
            this.EdDate7._PullDownList = "";
            this.EdDate7._ReadOnly = false;
            this.EdDate7._RowCount = 0;
            this.EdDate7._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate7._StrVal = "";
            this.EdDate7._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate7._UseSearchBtn = false;
            this.EdDate7.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate7.Location = new System.Drawing.Point(570, 81);
            this.EdDate7.Name = "EdDate7";
            this.EdDate7.Size = new System.Drawing.Size(71, 21);
            this.EdDate7.TabIndex = 6;
            // 
            // EdCaleName
            // 
            this.EdCaleName._BackColor = System.Drawing.Color.White;
            this.EdCaleName._BxLeft = 1;
            this.EdCaleName._Caption = "";
            this.EdCaleName._DataField = null;
            this.EdCaleName._DspOrder = 0;
            this.EdCaleName._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdCaleName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleName._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdCaleName._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleName._MaxLen = 0;
            this.EdCaleName._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdCaleName._OrgBxWidth = 159;
            this.EdCaleName._OrgReadOnly = false;
            this.EdCaleName._PullDownList = "";
            this.EdCaleName._ReadOnly = false;
            this.EdCaleName._RowCount = 0;
            this.EdCaleName._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdCaleName._StrVal = "";
            this.EdCaleName._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdCaleName._UseSearchBtn = false;
            this.EdCaleName.BackColor = System.Drawing.SystemColors.Control;
            this.EdCaleName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCaleName.Location = new System.Drawing.Point(185, 17);
            this.EdCaleName.Name = "EdCaleName";
            this.EdCaleName.Size = new System.Drawing.Size(71, 21);
            this.EdCaleName.TabIndex = 46;
            // 
            // EdDate8
            // 
            this.EdDate8._BackColor = System.Drawing.Color.White;
            this.EdDate8._BxLeft = 1;
            this.EdDate8._Caption = "";
            this.EdDate8._DataField = null;
            this.EdDate8._DspOrder = 0;
            this.EdDate8._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate8._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate8._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate8._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate8._MaxLen = 0;
            this.EdDate8._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate8._OrgBxWidth = 159;
            this.EdDate8._OrgReadOnly = false;
            this.EdDate8._PullDownList = "";
            this.EdDate8._ReadOnly = false;
            this.EdDate8._RowCount = 0;
            this.EdDate8._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate8._StrVal = "";
            this.EdDate8._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate8._UseSearchBtn = false;
            this.EdDate8.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate8.Location = new System.Drawing.Point(108, 108);
            this.EdDate8.Name = "EdDate8";
            this.EdDate8.Size = new System.Drawing.Size(71, 21);
            this.EdDate8.TabIndex = 7;
            // 
            // EdDate9
            // 
            this.EdDate9._BackColor = System.Drawing.Color.White;
            this.EdDate9._BxLeft = 1;
            this.EdDate9._Caption = "";
            this.EdDate9._DataField = null;
            this.EdDate9._DspOrder = 0;
            this.EdDate9._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate9._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate9._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate9._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate9._MaxLen = 0;
            this.EdDate9._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate9._OrgBxWidth = 159;
            this.EdDate9._OrgReadOnly = false;
            this.EdDate9._PullDownList = "";
            this.EdDate9._ReadOnly = false;
            this.EdDate9._RowCount = 0;
            this.EdDate9._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate9._StrVal = "";
            this.EdDate9._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate9._UseSearchBtn = false;
            this.EdDate9.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate9.Location = new System.Drawing.Point(185, 108);
            this.EdDate9.Name = "EdDate9";
            this.EdDate9.Size = new System.Drawing.Size(71, 21);
            this.EdDate9.TabIndex = 8;
            // 
            // EdDate10
            // 
            this.EdDate10._BackColor = System.Drawing.Color.White;
            this.EdDate10._BxLeft = 1;
            this.EdDate10._Caption = "";
            this.EdDate10._DataField = null;
            this.EdDate10._DspOrder = 0;
            this.EdDate10._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate10._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate10._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate10._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate10._MaxLen = 0;
            this.EdDate10._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate10._OrgBxWidth = 159;
            this.EdDate10._OrgReadOnly = false;
            this.EdDate10._PullDownList = "";
            this.EdDate10._ReadOnly = false;
            this.EdDate10._RowCount = 0;
            this.EdDate10._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate10._StrVal = "";
            this.EdDate10._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate10._UseSearchBtn = false;
            this.EdDate10.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate10.Location = new System.Drawing.Point(262, 108);
            this.EdDate10.Name = "EdDate10";
            this.EdDate10.Size = new System.Drawing.Size(71, 21);
            this.EdDate10.TabIndex = 9;
            // 
            // EdDate11
            // 
            this.EdDate11._BackColor = System.Drawing.Color.White;
            this.EdDate11._BxLeft = 1;
            this.EdDate11._Caption = "";
            this.EdDate11._DataField = null;
            this.EdDate11._DspOrder = 0;
            this.EdDate11._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate11._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate11._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate11._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate11._MaxLen = 0;
            this.EdDate11._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate11._OrgBxWidth = 159;
            this.EdDate11._OrgReadOnly = false;
            this.EdDate11._PullDownList = "";
            this.EdDate11._ReadOnly = false;
            this.EdDate11._RowCount = 0;
            this.EdDate11._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate11._StrVal = "";
            this.EdDate11._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate11._UseSearchBtn = false;
            this.EdDate11.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate11.Location = new System.Drawing.Point(339, 108);
            this.EdDate11.Name = "EdDate11";
            this.EdDate11.Size = new System.Drawing.Size(71, 21);
            this.EdDate11.TabIndex = 10;
            // 
            // EdDate12
            // 
            this.EdDate12._BackColor = System.Drawing.Color.White;
            this.EdDate12._BxLeft = 1;
            this.EdDate12._Caption = "";
            this.EdDate12._DataField = null;
            this.EdDate12._DspOrder = 0;
            this.EdDate12._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate12._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate12._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate12._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate12._MaxLen = 0;
            this.EdDate12._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate12._OrgBxWidth = 159;
            this.EdDate12._OrgReadOnly = false;
            this.EdDate12._PullDownList = "";
            this.EdDate12._ReadOnly = false;
            this.EdDate12._RowCount = 0;
            this.EdDate12._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate12._StrVal = "";
            this.EdDate12._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate12._UseSearchBtn = false;
            this.EdDate12.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate12.Location = new System.Drawing.Point(416, 108);
            this.EdDate12.Name = "EdDate12";
            this.EdDate12.Size = new System.Drawing.Size(71, 21);
            this.EdDate12.TabIndex = 11;
            // 
            // EdDate13
            // 
            this.EdDate13._BackColor = System.Drawing.Color.White;
            this.EdDate13._BxLeft = 1;
            this.EdDate13._Caption = "";
            this.EdDate13._DataField = null;
            this.EdDate13._DspOrder = 0;
            this.EdDate13._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate13._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate13._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate13._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate13._MaxLen = 0;
            this.EdDate13._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate13._OrgBxWidth = 159;
            this.EdDate13._OrgReadOnly = false;
            this.EdDate13._PullDownList = "";
            this.EdDate13._ReadOnly = false;
            this.EdDate13._RowCount = 0;
            this.EdDate13._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate13._StrVal = "";
            this.EdDate13._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate13._UseSearchBtn = false;
            this.EdDate13.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate13.Location = new System.Drawing.Point(493, 108);
            this.EdDate13.Name = "EdDate13";
            this.EdDate13.Size = new System.Drawing.Size(71, 21);
            this.EdDate13.TabIndex = 12;
            // 
            // EdDate14
            // 
            this.EdDate14._BackColor = System.Drawing.Color.White;
            this.EdDate14._BxLeft = 1;
            this.EdDate14._Caption = "";
            this.EdDate14._DataField = null;
            this.EdDate14._DspOrder = 0;
            this.EdDate14._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate14._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate14._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate14._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate14._MaxLen = 0;
            this.EdDate14._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate14._OrgBxWidth = 159;
            this.EdDate14._OrgReadOnly = false;
            this.EdDate14._PullDownList = "";
            this.EdDate14._ReadOnly = false;
            this.EdDate14._RowCount = 0;
            this.EdDate14._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate14._StrVal = "";
            this.EdDate14._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate14._UseSearchBtn = false;
            this.EdDate14.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate14.Location = new System.Drawing.Point(570, 108);
            this.EdDate14.Name = "EdDate14";
            this.EdDate14.Size = new System.Drawing.Size(71, 21);
            this.EdDate14.TabIndex = 13;
            // 
            // EdDate15
            // 
            this.EdDate15._BackColor = System.Drawing.Color.White;
            this.EdDate15._BxLeft = 1;
            this.EdDate15._Caption = "";
            this.EdDate15._DataField = null;
            this.EdDate15._DspOrder = 0;
            this.EdDate15._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate15._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate15._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate15._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate15._MaxLen = 0;
            this.EdDate15._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate15._OrgBxWidth = 159;
            this.EdDate15._OrgReadOnly = false;
            this.EdDate15._PullDownList = "";
            this.EdDate15._ReadOnly = false;
            this.EdDate15._RowCount = 0;
            this.EdDate15._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate15._StrVal = "";
            this.EdDate15._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate15._UseSearchBtn = false;
            this.EdDate15.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate15.Location = new System.Drawing.Point(108, 135);
            this.EdDate15.Name = "EdDate15";
            this.EdDate15.Size = new System.Drawing.Size(71, 21);
            this.EdDate15.TabIndex = 14;
            // 
            // EdDate16
            // 
            this.EdDate16._BackColor = System.Drawing.Color.White;
            this.EdDate16._BxLeft = 1;
            this.EdDate16._Caption = "";
            this.EdDate16._DataField = null;
            this.EdDate16._DspOrder = 0;
            this.EdDate16._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate16._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate16._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate16._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate16._MaxLen = 0;
            this.EdDate16._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate16._OrgBxWidth = 159;
            this.EdDate16._OrgReadOnly = false;
            this.EdDate16._PullDownList = "";
            this.EdDate16._ReadOnly = false;
            this.EdDate16._RowCount = 0;
            this.EdDate16._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate16._StrVal = "";
            this.EdDate16._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate16._UseSearchBtn = false;
            this.EdDate16.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate16.Location = new System.Drawing.Point(185, 135);
            this.EdDate16.Name = "EdDate16";
            this.EdDate16.Size = new System.Drawing.Size(71, 21);
            this.EdDate16.TabIndex = 15;
            // 
            // EdDate17
            // 
            this.EdDate17._BackColor = System.Drawing.Color.White;
            this.EdDate17._BxLeft = 1;
            this.EdDate17._Caption = "";
            this.EdDate17._DataField = null;
            this.EdDate17._DspOrder = 0;
            this.EdDate17._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate17._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate17._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate17._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate17._MaxLen = 0;
            this.EdDate17._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate17._OrgBxWidth = 159;
            this.EdDate17._OrgReadOnly = false;
            this.EdDate17._PullDownList = "";
            this.EdDate17._ReadOnly = false;
            this.EdDate17._RowCount = 0;
            this.EdDate17._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate17._StrVal = "";
            this.EdDate17._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate17._UseSearchBtn = false;
            this.EdDate17.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate17.Location = new System.Drawing.Point(262, 135);
            this.EdDate17.Name = "EdDate17";
            this.EdDate17.Size = new System.Drawing.Size(71, 21);
            this.EdDate17.TabIndex = 16;
            // 
            // EdDate18
            // 
            this.EdDate18._BackColor = System.Drawing.Color.White;
            this.EdDate18._BxLeft = 1;
            this.EdDate18._Caption = "";
            this.EdDate18._DataField = null;
            this.EdDate18._DspOrder = 0;
            this.EdDate18._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate18._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate18._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate18._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate18._MaxLen = 0;
            this.EdDate18._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate18._OrgBxWidth = 159;
            this.EdDate18._OrgReadOnly = false;
            this.EdDate18._PullDownList = "";
            this.EdDate18._ReadOnly = false;
            this.EdDate18._RowCount = 0;
            this.EdDate18._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate18._StrVal = "";
            this.EdDate18._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate18._UseSearchBtn = false;
            this.EdDate18.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate18.Location = new System.Drawing.Point(339, 135);
            this.EdDate18.Name = "EdDate18";
            this.EdDate18.Size = new System.Drawing.Size(71, 21);
            this.EdDate18.TabIndex = 17;
            // 
            // EdDate19
            // 
            this.EdDate19._BackColor = System.Drawing.Color.White;
            this.EdDate19._BxLeft = 1;
            this.EdDate19._Caption = "";
            this.EdDate19._DataField = null;
            this.EdDate19._DspOrder = 0;
            this.EdDate19._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate19._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate19._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate19._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate19._MaxLen = 0;
            this.EdDate19._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate19._OrgBxWidth = 159;
            this.EdDate19._OrgReadOnly = false;
            this.EdDate19._PullDownList = "";
            this.EdDate19._ReadOnly = false;
            this.EdDate19._RowCount = 0;
            this.EdDate19._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate19._StrVal = "";
            this.EdDate19._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate19._UseSearchBtn = false;
            this.EdDate19.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate19.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate19.Location = new System.Drawing.Point(416, 135);
            this.EdDate19.Name = "EdDate19";
            this.EdDate19.Size = new System.Drawing.Size(71, 21);
            this.EdDate19.TabIndex = 18;
            // 
            // EdDate20
            // 
            this.EdDate20._BackColor = System.Drawing.Color.White;
            this.EdDate20._BxLeft = 1;
            this.EdDate20._Caption = "";
            this.EdDate20._DataField = null;
            this.EdDate20._DspOrder = 0;
            this.EdDate20._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate20._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate20._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate20._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate20._MaxLen = 0;
            this.EdDate20._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate20._OrgBxWidth = 159;
            this.EdDate20._OrgReadOnly = false;
            this.EdDate20._PullDownList = "";
            this.EdDate20._ReadOnly = false;
            this.EdDate20._RowCount = 0;
            this.EdDate20._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate20._StrVal = "";
            this.EdDate20._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate20._UseSearchBtn = false;
            this.EdDate20.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate20.Location = new System.Drawing.Point(493, 135);
            this.EdDate20.Name = "EdDate20";
            this.EdDate20.Size = new System.Drawing.Size(71, 21);
            this.EdDate20.TabIndex = 19;
            // 
            // lblTuesday
            // 
            this.lblTuesday.BackColor = System.Drawing.Color.LightGray;
            this.lblTuesday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTuesday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTuesday.Location = new System.Drawing.Point(262, 55);
            this.lblTuesday.Name = "lblTuesday";
            this.lblTuesday.Size = new System.Drawing.Size(71, 18);
            this.lblTuesday.TabIndex = 8;
            this.lblTuesday.Text = AlneNix.MessageTranslator.TransMsg(4632);
            this.lblTuesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWednesday
            // 
            this.lblWednesday.BackColor = System.Drawing.Color.LightGray;
            this.lblWednesday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblWednesday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWednesday.Location = new System.Drawing.Point(339, 55);
            this.lblWednesday.Name = "lblWednesday";
            this.lblWednesday.Size = new System.Drawing.Size(71, 18);
            this.lblWednesday.TabIndex = 7;
            this.lblWednesday.Text = AlneNix.MessageTranslator.TransMsg(4633);
            this.lblWednesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMonday
            // 
            this.lblMonday.BackColor = System.Drawing.Color.LightGray;
            this.lblMonday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMonday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMonday.Location = new System.Drawing.Point(185, 55);
            this.lblMonday.Name = "lblMonday";
            this.lblMonday.Size = new System.Drawing.Size(71, 18);
            this.lblMonday.TabIndex = 6;
            this.lblMonday.Text = AlneNix.MessageTranslator.TransMsg(2848);
            this.lblMonday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSaturday
            // 
            this.lblSaturday.BackColor = System.Drawing.Color.LightGray;
            this.lblSaturday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSaturday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSaturday.Location = new System.Drawing.Point(570, 55);
            this.lblSaturday.Name = "lblSaturday";
            this.lblSaturday.Size = new System.Drawing.Size(71, 18);
            this.lblSaturday.TabIndex = 5;
            this.lblSaturday.Text = AlneNix.MessageTranslator.TransMsg(4636);
            this.lblSaturday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFriday
            // 
            this.lblFriday.BackColor = System.Drawing.Color.LightGray;
            this.lblFriday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFriday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFriday.Location = new System.Drawing.Point(493, 55);
            this.lblFriday.Name = "lblFriday";
            this.lblFriday.Size = new System.Drawing.Size(71, 18);
            this.lblFriday.TabIndex = 4;
            this.lblFriday.Text = AlneNix.MessageTranslator.TransMsg(4635);
            this.lblFriday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblThursday
            // 
            this.lblThursday.BackColor = System.Drawing.Color.LightGray;
            this.lblThursday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblThursday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblThursday.Location = new System.Drawing.Point(416, 55);
            this.lblThursday.Name = "lblThursday";
            this.lblThursday.Size = new System.Drawing.Size(71, 18);
            this.lblThursday.TabIndex = 3;
            this.lblThursday.Text = AlneNix.MessageTranslator.TransMsg(4634);
            this.lblThursday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSunday
            // 
            this.lblSunday.BackColor = System.Drawing.Color.LightGray;
            this.lblSunday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSunday.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSunday.ForeColor = System.Drawing.Color.Red;
            this.lblSunday.Location = new System.Drawing.Point(108, 55);
            this.lblSunday.Name = "lblSunday";
            this.lblSunday.Size = new System.Drawing.Size(71, 18);
            this.lblSunday.TabIndex = 2;
            this.lblSunday.Text = AlneNix.MessageTranslator.TransMsg(2849);
            this.lblSunday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EdDate1
            // 
            this.EdDate1._BackColor = System.Drawing.Color.White;
            this.EdDate1._BxLeft = 1;
            this.EdDate1._Caption = "";
            this.EdDate1._DataField = null;
            this.EdDate1._DspOrder = 0;
            this.EdDate1._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdDate1._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate1._LblPos = AlneNix.AppGlobals.EditLabelPos.Lower;
            this.EdDate1._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate1._MaxLen = 0;
            this.EdDate1._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdDate1._OrgBxWidth = 159;
            this.EdDate1._OrgReadOnly = false;
            this.EdDate1._PullDownList = "";
            this.EdDate1._ReadOnly = false;
            this.EdDate1._RowCount = 0;
            this.EdDate1._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdDate1._StrVal = "";
            this.EdDate1._TBx0AnchorStyle = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EdDate1._UseSearchBtn = false;
            this.EdDate1.BackColor = System.Drawing.SystemColors.Control;
            this.EdDate1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdDate1.Location = new System.Drawing.Point(108, 81);
            this.EdDate1.Name = "EdDate1";
            this.EdDate1.Size = new System.Drawing.Size(71, 21);
            this.EdDate1.TabIndex = 0;
            // 
            // lblYM
            // 
            this.lblYM.BackColor = System.Drawing.Color.LightGray;
            this.lblYM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblYM.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblYM.Location = new System.Drawing.Point(108, 17);
            this.lblYM.Name = "lblYM";
            this.lblYM.Size = new System.Drawing.Size(71, 18);
            this.lblYM.TabIndex = 0;
            this.lblYM.Text = AlneNix.MessageTranslator.TransMsg(42801);
            this.lblYM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUsePowerCale
            // 
            this.lblUsePowerCale.AutoSize = true;
            this.lblUsePowerCale.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUsePowerCale.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUsePowerCale.Location = new System.Drawing.Point(15, 109);
            this.lblUsePowerCale.Name = "lblUsePowerCale";
            this.lblUsePowerCale.Size = new System.Drawing.Size(359, 12);
            this.lblUsePowerCale.TabIndex = 182;
            this.lblUsePowerCale.Text = AlneNix.MessageTranslator.TransMsg(45278);
            // 
            // CaleMakeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1187, 787);
            this.Controls.Add(this.editPanel);
            this.Controls.Add(this.PnlCaleMeisai);
            this.Controls.Add(this.DblPanelSearchBumo);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "MCale";
            this.Text = "MCale";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveWorkSettings);
            this.Controls.SetChildIndex(this.DblPanelSearchBumo, 0);
            this.Controls.SetChildIndex(this.PnlCaleMeisai, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.editPanel, 0);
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
            this.editPanel.ResumeLayout(false);
            this.editPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.BarHyouji.ResumeLayout(false);
            this.BarHyouji.PerformLayout();
            this.PnlCaleMeisai.ResumeLayout(false);
            this.PnlCaleMeisai.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
