namespace OrderEntry
{
  public class HardKeyForm : BaseDockForm
  {
    public static HardKeyForm Instance;
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    public TransactionPanel KeyConvPanel;
    private MacroButton2 BtnExit;
    private TTextBox tBxHKeyPass;
    private TTextBox tBxRandomVal;
    private System.Windows.Forms.Label label416;
    private System.Windows.Forms.Label label417;
    private System.Windows.Forms.Label label418;
    private System.Windows.Forms.Label label419;
    private System.Windows.Forms.Label label420;
    private System.Windows.Forms.Label label421;
    private System.Windows.Forms.Label label422;
    private System.Windows.Forms.Label label423;
    private System.Windows.Forms.Label label424;
    public TransactionPanel dPnlHardKey;
    private System.Windows.Forms.TabControl tabControlHkey;
    private System.Windows.Forms.TabPage page77;
    private MacroButton2 BtnDrChk;
    private MacroButton2 tBxBtnHKeyTest;
    private System.Windows.Forms.Label label425;
    private TTextBox tBxHkeyExpiry;
    private System.Windows.Forms.Label label426;
    private MacroButton2 BtnHoshuKosin;
    private System.Windows.Forms.Label label428;
    private System.Windows.Forms.GroupBox gBx2;
    private System.Windows.Forms.RadioButton rBxSBPSmallType;
    private System.Windows.Forms.RadioButton rBxSmallType;
    private System.Windows.Forms.GroupBox gBx1;
    private System.Windows.Forms.RadioButton rBxNetHaspType;
    private System.Windows.Forms.RadioButton rBxLocalHaspType;
    private System.Windows.Forms.RadioButton rBxSVClientType;
    private System.Windows.Forms.RadioButton rBxLocalSentinelType;
    private System.Windows.Forms.RichTextBox rTxHkey;
    private TTextBox tBxHkeyHoshu;
    private System.Windows.Forms.Label label430;
    private System.Windows.Forms.TabPage page79;
    private System.Windows.Forms.Label label433;
    private System.Windows.Forms.Label label434;
    private System.Windows.Forms.Label label435;
    private System.Windows.Forms.Label label436;
    private System.Windows.Forms.Label label437;
    private System.Windows.Forms.Label label438;
    private System.Windows.Forms.Label label439;
    private System.Windows.Forms.Label label440;
    private System.Windows.Forms.Label label441;
    private System.Windows.Forms.Label label442;
    private System.Windows.Forms.Label label443;
    private System.Windows.Forms.Label label444;
    private System.Windows.Forms.Label label445;
    private System.Windows.Forms.GroupBox gBx3;
    private System.Windows.Forms.RadioButton rBxYobiKaijoOnPw;
    private System.Windows.Forms.RadioButton rBxYobiKaijoOnIE;
    public static System.Type SelfType = typeof(HardKeyForm);
    public HardKeyForm()
    {
      this.InitializeComponent();
    }
    private void EnvHardKey_Load(object sender, System.EventArgs e)
    {
      if (true == CloseFormWithErr)
      {
        return;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.KeyConvPanel = new TransactionPanel();
      this.BtnExit = new MacroButton2();
      this.tBxHKeyPass = new TTextBox();
      this.tBxRandomVal = new TTextBox();
      this.label416 = new System.Windows.Forms.Label();
      this.label417 = new System.Windows.Forms.Label();
      this.label418 = new System.Windows.Forms.Label();
      this.label419 = new System.Windows.Forms.Label();
      this.label420 = new System.Windows.Forms.Label();
      this.label421 = new System.Windows.Forms.Label();
      this.label422 = new System.Windows.Forms.Label();
      this.label423 = new System.Windows.Forms.Label();
      this.label424 = new System.Windows.Forms.Label();
      this.dPnlHardKey = new TransactionPanel();
      this.tabControlHkey = new System.Windows.Forms.TabControl();
      this.page77 = new System.Windows.Forms.TabPage();
      this.BtnDrChk = new MacroButton2();
      this.tBxBtnHKeyTest = new MacroButton2();
      this.label425 = new System.Windows.Forms.Label();
      this.tBxHkeyExpiry = new TTextBox();
      this.label426 = new System.Windows.Forms.Label();
      this.BtnHoshuKosin = new MacroButton2();
      this.label428 = new System.Windows.Forms.Label();
      this.gBx2 = new System.Windows.Forms.GroupBox();
      this.rBxSBPSmallType = new System.Windows.Forms.RadioButton();
      this.rBxSmallType = new System.Windows.Forms.RadioButton();
      this.gBx1 = new System.Windows.Forms.GroupBox();
      this.rBxNetHaspType = new System.Windows.Forms.RadioButton();
      this.rBxLocalHaspType = new System.Windows.Forms.RadioButton();
      this.rBxSVClientType = new System.Windows.Forms.RadioButton();
      this.rBxLocalSentinelType = new System.Windows.Forms.RadioButton();
      this.rTxHkey = new System.Windows.Forms.RichTextBox();
      this.tBxHkeyHoshu = new TTextBox();
      this.label430 = new System.Windows.Forms.Label();
      this.page79 = new System.Windows.Forms.TabPage();
      this.label433 = new System.Windows.Forms.Label();
      this.label434 = new System.Windows.Forms.Label();
      this.label435 = new System.Windows.Forms.Label();
      this.label436 = new System.Windows.Forms.Label();
      this.label437 = new System.Windows.Forms.Label();
      this.label438 = new System.Windows.Forms.Label();
      this.label439 = new System.Windows.Forms.Label();
      this.label440 = new System.Windows.Forms.Label();
      this.label441 = new System.Windows.Forms.Label();
      this.label442 = new System.Windows.Forms.Label();
      this.label443 = new System.Windows.Forms.Label();
      this.label444 = new System.Windows.Forms.Label();
      this.label445 = new System.Windows.Forms.Label();
      this.gBx3 = new System.Windows.Forms.GroupBox();
      this.rBxYobiKaijoOnPw = new System.Windows.Forms.RadioButton();
      this.rBxYobiKaijoOnIE = new System.Windows.Forms.RadioButton();
      ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
      this.KeyConvPanel.SuspendLayout();
      this.dPnlHardKey.SuspendLayout();
      this.tabControlHkey.SuspendLayout();
      this.page77.SuspendLayout();
      this.gBx2.SuspendLayout();
      this.gBx1.SuspendLayout();
      this.page79.SuspendLayout();
      this.gBx3.SuspendLayout();
      this.SuspendLayout();
      // 
      // KeyConvPanel
      // 
      this.KeyConvPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
      this.KeyConvPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
      this.KeyConvPanel._CanClose = true;
      this.KeyConvPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
      this.KeyConvPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(25282);
      this.KeyConvPanel.AutoSize = true;
      this.KeyConvPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.KeyConvPanel.Controls.Add(this.BtnExit);
      this.KeyConvPanel.Controls.Add(this.tBxHKeyPass);
      this.KeyConvPanel.Controls.Add(this.tBxRandomVal);
      this.KeyConvPanel.Controls.Add(this.label416);
      this.KeyConvPanel.Controls.Add(this.label417);
      this.KeyConvPanel.Controls.Add(this.label418);
      this.KeyConvPanel.Controls.Add(this.label419);
      this.KeyConvPanel.Controls.Add(this.label420);
      this.KeyConvPanel.Controls.Add(this.label421);
      this.KeyConvPanel.Controls.Add(this.label422);
      this.KeyConvPanel.Controls.Add(this.label423);
      this.KeyConvPanel.Controls.Add(this.label424);
      this.KeyConvPanel.Location = new System.Drawing.Point(29, 215);
      this.KeyConvPanel.Name = "dPnlHKeyConv";
      this.KeyConvPanel.Size = new System.Drawing.Size(314, 220);
      this.KeyConvPanel.TabIndex = 85;
      this.KeyConvPanel.TabStop = true;
      this.KeyConvPanel.Visible = false;
      // 
      // BtnExit
      // 
      this.BtnExit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BtnExit.Location = new System.Drawing.Point(248, 173);
      this.BtnExit.Name = "BtnExit";
      this.BtnExit.Size = new System.Drawing.Size(45, 20);
      this.BtnExit.TabIndex = 2;
      this.BtnExit.Text = AlneNix.MessageTranslator.TransMsg(3859);
      this.BtnExit.UseVisualStyleBackColor = true;
      // 
      // tBxHKeyPass
      // 
      this.tBxHKeyPass.Location = new System.Drawing.Point(143, 174);
      this.tBxHKeyPass.Name = "tBxHKeyPass";
      this.tBxHKeyPass.Size = new System.Drawing.Size(101, 19);
      this.tBxHKeyPass.TabIndex = 1;
      // 
      // tBxRandomVal
      // 
      this.tBxRandomVal.Location = new System.Drawing.Point(143, 155);
      this.tBxRandomVal.Name = "tBxRandomVal";
      this.tBxRandomVal.ReadOnly = true;
      this.tBxRandomVal.Size = new System.Drawing.Size(101, 19);
      this.tBxRandomVal.TabIndex = 0;
      // 
      // label416
      // 
      this.label416.AutoSize = true;
      this.label416.Location = new System.Drawing.Point(28, 177);
      this.label416.Name = "label416";
      this.label416.Size = new System.Drawing.Size(116, 12);
      this.label416.TabIndex = 18;
      this.label416.Text = AlneNix.MessageTranslator.TransMsg(14212);
      // 
      // label417
      // 
      this.label417.AutoSize = true;
      this.label417.Location = new System.Drawing.Point(32, 90);
      this.label417.Name = "label417";
      this.label417.Size = new System.Drawing.Size(81, 12);
      this.label417.TabIndex = 12;
      this.label417.Text = AlneNix.MessageTranslator.TransMsg(14216);
      // 
      // label418
      // 
      this.label418.AutoSize = true;
      this.label418.Location = new System.Drawing.Point(28, 159);
      this.label418.Name = "label418";
      this.label418.Size = new System.Drawing.Size(96, 12);
      this.label418.TabIndex = 17;
      this.label418.Text = AlneNix.MessageTranslator.TransMsg(14211);
      // 
      // label419
      // 
      this.label419.AutoSize = true;
      this.label419.Location = new System.Drawing.Point(141, 120);
      this.label419.Name = "label419";
      this.label419.Size = new System.Drawing.Size(142, 12);
      this.label419.TabIndex = 16;
      this.label419.Text = AlneNix.MessageTranslator.TransMsg(35366);
      // 
      // label420
      // 
      this.label420.AutoSize = true;
      this.label420.Location = new System.Drawing.Point(141, 105);
      this.label420.Name = "label420";
      this.label420.Size = new System.Drawing.Size(120, 12);
      this.label420.TabIndex = 14;
      this.label420.Text = "Fax      03-5550-0100";
      // 
      // label421
      // 
      this.label421.AutoSize = true;
      this.label421.Location = new System.Drawing.Point(141, 90);
      this.label421.Name = "label421";
      this.label421.Size = new System.Drawing.Size(117, 12);
      this.label421.TabIndex = 13;
      this.label421.Text = "Tel      03-5550-0199";
      // 
      // label422
      // 
      this.label422.AutoSize = true;
      this.label422.Location = new System.Drawing.Point(32, 64);
      this.label422.Name = "label422";
      this.label422.Size = new System.Drawing.Size(180, 12);
      this.label422.TabIndex = 11;
      this.label422.Text = AlneNix.MessageTranslator.TransMsg(25284);
      // 
      // label423
      // 
      this.label423.AutoSize = true;
      this.label423.Location = new System.Drawing.Point(32, 49);
      this.label423.Name = "label423";
      this.label423.Size = new System.Drawing.Size(183, 12);
      this.label423.TabIndex = 7;
      this.label423.Text = AlneNix.MessageTranslator.TransMsg(29221);
      // 
      // label424
      // 
      this.label424.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label424.Location = new System.Drawing.Point(16, 40);
      this.label424.Name = "label424";
      this.label424.Size = new System.Drawing.Size(279, 100);
      this.label424.TabIndex = 15;
      // 
      // dPnlHardKey
      // 
      this.dPnlHardKey._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
      this.dPnlHardKey._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
      this.dPnlHardKey._CanClose = true;
      this.dPnlHardKey._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
      this.dPnlHardKey._HeaderText = AlneNix.MessageTranslator.TransMsg(3903);
      this.dPnlHardKey.AutoSize = true;
      this.dPnlHardKey.BackColor = System.Drawing.SystemColors.Control;
      this.dPnlHardKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.dPnlHardKey.Controls.Add(this.tabControlHkey);
      this.dPnlHardKey.Location = new System.Drawing.Point(388, 12);
      this.dPnlHardKey.Name = "dPnlHardKey";
      this.dPnlHardKey.Size = new System.Drawing.Size(339, 587);
      this.dPnlHardKey.TabIndex = 86;
      this.dPnlHardKey.TabStop = true;
      this.dPnlHardKey.Visible = false;
      // 
      // tabControlHkey
      // 
      this.tabControlHkey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControlHkey.Controls.Add(this.page77);
      this.tabControlHkey.Controls.Add(this.page79);
      this.tabControlHkey.Location = new System.Drawing.Point(-1, 25);
      this.tabControlHkey.Name = "tabControlHkey";
      this.tabControlHkey.SelectedIndex = 0;
      this.tabControlHkey.Size = new System.Drawing.Size(339, 559);
      this.tabControlHkey.TabIndex = 0;
      // 
      // page77
      // 
      this.page77.Controls.Add(this.BtnDrChk);
      this.page77.Controls.Add(this.tBxBtnHKeyTest);
      this.page77.Controls.Add(this.label425);
      this.page77.Controls.Add(this.tBxHkeyExpiry);
      this.page77.Controls.Add(this.label426);
      this.page77.Controls.Add(this.BtnHoshuKosin);
      this.page77.Controls.Add(this.label428);
      this.page77.Controls.Add(this.gBx2);
      this.page77.Controls.Add(this.gBx1);
      this.page77.Controls.Add(this.rTxHkey);
      this.page77.Controls.Add(this.tBxHkeyHoshu);
      this.page77.Controls.Add(this.label430);
      this.page77.Location = new System.Drawing.Point(4, 22);
      this.page77.Name = "page77";
      this.page77.Padding = new System.Windows.Forms.Padding(3);
      this.page77.Size = new System.Drawing.Size(331, 533);
      this.page77.TabIndex = 0;
      this.page77.Text = AlneNix.MessageTranslator.TransMsg(3948);
      this.page77.UseVisualStyleBackColor = true;
      // 
      // BtnDrChk
      // 
      this.BtnDrChk.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BtnDrChk.Location = new System.Drawing.Point(96, 321);
      this.BtnDrChk.Name = "BtnDrChk";
      this.BtnDrChk.Size = new System.Drawing.Size(142, 20);
      this.BtnDrChk.TabIndex = 9;
      this.BtnDrChk.Text = AlneNix.MessageTranslator.TransMsg(15289);
      this.BtnDrChk.UseVisualStyleBackColor = true;
      // 
      // tBxBtnHKeyTest
      // 
      this.tBxBtnHKeyTest.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tBxBtnHKeyTest.Location = new System.Drawing.Point(18, 321);
      this.tBxBtnHKeyTest.Name = "tBxBtnHKeyTest";
      this.tBxBtnHKeyTest.Size = new System.Drawing.Size(77, 20);
      this.tBxBtnHKeyTest.TabIndex = 8;
      this.tBxBtnHKeyTest.Text = AlneNix.MessageTranslator.TransMsg(3950);
      this.tBxBtnHKeyTest.UseVisualStyleBackColor = true;
      // 
      // label425
      // 
      this.label425.AutoSize = true;
      this.label425.Location = new System.Drawing.Point(16, 291);
      this.label425.Name = "label425";
      this.label425.Size = new System.Drawing.Size(112, 12);
      this.label425.TabIndex = 89;
      this.label425.Text = AlneNix.MessageTranslator.TransMsg(14597);
      // 
      // tBxHkeyExpiry
      // 
      this.tBxHkeyExpiry.Location = new System.Drawing.Point(247, 291);
      this.tBxHkeyExpiry.Name = "tBxHkeyExpiry";
      this.tBxHkeyExpiry.ReadOnly = true;
      this.tBxHkeyExpiry.Size = new System.Drawing.Size(68, 19);
      this.tBxHkeyExpiry.TabIndex = 7;
      this.tBxHkeyExpiry.Text = AlneNix.MessageTranslator.TransMsg(14598);
      // 
      // label426
      // 
      this.label426.AutoSize = true;
      this.label426.Location = new System.Drawing.Point(16, 275);
      this.label426.Name = "label426";
      this.label426.Size = new System.Drawing.Size(108, 12);
      this.label426.TabIndex = 87;
      this.label426.Text = AlneNix.MessageTranslator.TransMsg(25266);
      // 
      // BtnHoshuKosin
      // 
      this.BtnHoshuKosin.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BtnHoshuKosin.Location = new System.Drawing.Point(246, 238);
      this.BtnHoshuKosin.Name = "BtnHoshuKosin";
      this.BtnHoshuKosin.Size = new System.Drawing.Size(69, 20);
      this.BtnHoshuKosin.TabIndex = 5;
      this.BtnHoshuKosin.Text = AlneNix.MessageTranslator.TransMsg(25304);
      this.BtnHoshuKosin.UseVisualStyleBackColor = true;
      // 
      // label428
      // 
      this.label428.AutoSize = true;
      this.label428.BackColor = System.Drawing.Color.White;
      this.label428.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label428.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.label428.Location = new System.Drawing.Point(291, 118);
      this.label428.Name = "label428";
      this.label428.Size = new System.Drawing.Size(24, 14);
      this.label428.TabIndex = 83;
      this.label428.Text = "2.2";
      // 
      // gBx2
      // 
      this.gBx2.Controls.Add(this.rBxSBPSmallType);
      this.gBx2.Controls.Add(this.rBxSmallType);
      this.gBx2.Location = new System.Drawing.Point(18, 73);
      this.gBx2.Name = "gBx2";
      this.gBx2.Size = new System.Drawing.Size(297, 41);
      this.gBx2.TabIndex = 1;
      this.gBx2.TabStop = false;
      this.gBx2.Text = AlneNix.MessageTranslator.TransMsg(16955);
      // 
      // rBxSBPSmallType
      // 
      this.rBxSBPSmallType.AutoSize = true;
      this.rBxSBPSmallType.Location = new System.Drawing.Point(159, 16);
      this.rBxSBPSmallType.Name = "rBxSBPSmallType";
      this.rBxSBPSmallType.Size = new System.Drawing.Size(83, 16);
      this.rBxSBPSmallType.TabIndex = 1;
      this.rBxSBPSmallType.TabStop = true;
      this.rBxSBPSmallType.Text = AlneNix.MessageTranslator.TransMsg(35367);
      this.rBxSBPSmallType.UseVisualStyleBackColor = true;
      // 
      // rBxSmallType
      // 
      this.rBxSmallType.AutoSize = true;
      this.rBxSmallType.Location = new System.Drawing.Point(22, 17);
      this.rBxSmallType.Name = "rBxSmallType";
      this.rBxSmallType.Size = new System.Drawing.Size(68, 16);
      this.rBxSmallType.TabIndex = 0;
      this.rBxSmallType.TabStop = true;
      this.rBxSmallType.Text = AlneNix.MessageTranslator.TransMsg(35368);
      this.rBxSmallType.UseVisualStyleBackColor = true;
      // 
      // gBx1
      // 
      this.gBx1.Controls.Add(this.rBxNetHaspType);
      this.gBx1.Controls.Add(this.rBxLocalHaspType);
      this.gBx1.Controls.Add(this.rBxSVClientType);
      this.gBx1.Controls.Add(this.rBxLocalSentinelType);
      this.gBx1.Location = new System.Drawing.Point(18, 6);
      this.gBx1.Name = "gBx1";
      this.gBx1.Size = new System.Drawing.Size(297, 61);
      this.gBx1.TabIndex = 0;
      this.gBx1.TabStop = false;
      this.gBx1.Text = AlneNix.MessageTranslator.TransMsg(16952);
      // 
      // rBxNetHaspType
      // 
      this.rBxNetHaspType.AutoSize = true;
      this.rBxNetHaspType.Location = new System.Drawing.Point(159, 32);
      this.rBxNetHaspType.Name = "rBxNetHaspType";
      this.rBxNetHaspType.Size = new System.Drawing.Size(119, 16);
      this.rBxNetHaspType.TabIndex = 3;
      this.rBxNetHaspType.TabStop = true;
      this.rBxNetHaspType.Text = AlneNix.MessageTranslator.TransMsg(16954);
      this.rBxNetHaspType.UseVisualStyleBackColor = true;
      // 
      // rBxLocalHaspType
      // 
      this.rBxLocalHaspType.AutoSize = true;
      this.rBxLocalHaspType.Location = new System.Drawing.Point(159, 16);
      this.rBxLocalHaspType.Name = "rBxLocalHaspType";
      this.rBxLocalHaspType.Size = new System.Drawing.Size(78, 16);
      this.rBxLocalHaspType.TabIndex = 2;
      this.rBxLocalHaspType.TabStop = true;
      this.rBxLocalHaspType.Text = AlneNix.MessageTranslator.TransMsg(3958);
      this.rBxLocalHaspType.UseVisualStyleBackColor = true;
      // 
      // rBxSVClientType
      // 
      this.rBxSVClientType.AutoSize = true;
      this.rBxSVClientType.Location = new System.Drawing.Point(22, 33);
      this.rBxSVClientType.Name = "rBxSVClientType";
      this.rBxSVClientType.Size = new System.Drawing.Size(143, 16);
      this.rBxSVClientType.TabIndex = 1;
      this.rBxSVClientType.TabStop = true;
      this.rBxSVClientType.Text = AlneNix.MessageTranslator.TransMsg(16953);
      this.rBxSVClientType.UseVisualStyleBackColor = true;
      // 
      // rBxLocalSentinelType
      // 
      this.rBxLocalSentinelType.AutoSize = true;
      this.rBxLocalSentinelType.Location = new System.Drawing.Point(22, 17);
      this.rBxLocalSentinelType.Name = "rBxLocalSentinelType";
      this.rBxLocalSentinelType.Size = new System.Drawing.Size(98, 16);
      this.rBxLocalSentinelType.TabIndex = 0;
      this.rBxLocalSentinelType.TabStop = true;
      this.rBxLocalSentinelType.Text = AlneNix.MessageTranslator.TransMsg(3955);
      this.rBxLocalSentinelType.UseVisualStyleBackColor = true;
      // 
      // rTxHkey
      // 
      this.rTxHkey.Location = new System.Drawing.Point(0, 347);
      this.rTxHkey.Name = "rTxHkey";
      this.rTxHkey.Size = new System.Drawing.Size(331, 184);
      this.rTxHkey.TabIndex = 10;
      this.rTxHkey.Text = "";
      // 
      // tBxHkeyHoshu
      // 
      this.tBxHkeyHoshu.Location = new System.Drawing.Point(247, 272);
      this.tBxHkeyHoshu.Name = "tBxHkeyHoshu";
      this.tBxHkeyHoshu.ReadOnly = true;
      this.tBxHkeyHoshu.Size = new System.Drawing.Size(68, 19);
      this.tBxHkeyHoshu.TabIndex = 6;
      this.tBxHkeyHoshu.Text = AlneNix.MessageTranslator.TransMsg(14598);
      // 
      // label430
      // 
      this.label430.AutoSize = true;
      this.label430.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.label430.ForeColor = System.Drawing.Color.Blue;
      this.label430.Location = new System.Drawing.Point(16, 118);
      this.label430.Name = "label430";
      this.label430.Size = new System.Drawing.Size(247, 12);
      this.label430.TabIndex = 74;
      this.label430.Text = AlneNix.MessageTranslator.TransMsg(8917);
      // 
      // page79
      // 
      this.page79.Controls.Add(this.label433);
      this.page79.Controls.Add(this.label434);
      this.page79.Controls.Add(this.label435);
      this.page79.Controls.Add(this.label436);
      this.page79.Controls.Add(this.label437);
      this.page79.Controls.Add(this.label438);
      this.page79.Controls.Add(this.label439);
      this.page79.Controls.Add(this.label440);
      this.page79.Controls.Add(this.label441);
      this.page79.Controls.Add(this.label442);
      this.page79.Controls.Add(this.label443);
      this.page79.Controls.Add(this.label444);
      this.page79.Controls.Add(this.label445);
      this.page79.Controls.Add(this.gBx3);
      this.page79.Location = new System.Drawing.Point(4, 22);
      this.page79.Name = "page79";
      this.page79.Size = new System.Drawing.Size(331, 533);
      this.page79.TabIndex = 3;
      this.page79.Text = AlneNix.MessageTranslator.TransMsg(17497);
      this.page79.UseVisualStyleBackColor = true;
      // 
      // label433
      // 
      this.label433.AutoSize = true;
      this.label433.Location = new System.Drawing.Point(41, 169);
      this.label433.Name = "label433";
      this.label433.Size = new System.Drawing.Size(224, 12);
      this.label433.TabIndex = 30;
      this.label433.Text = AlneNix.MessageTranslator.TransMsg(17504);
      // 
      // label434
      // 
      this.label434.AutoSize = true;
      this.label434.Location = new System.Drawing.Point(41, 153);
      this.label434.Name = "label434";
      this.label434.Size = new System.Drawing.Size(179, 12);
      this.label434.TabIndex = 29;
      this.label434.Text = AlneNix.MessageTranslator.TransMsg(17501);
      // 
      // label435
      // 
      this.label435.AutoSize = true;
      this.label435.Location = new System.Drawing.Point(41, 137);
      this.label435.Name = "label435";
      this.label435.Size = new System.Drawing.Size(215, 12);
      this.label435.TabIndex = 28;
      this.label435.Text = AlneNix.MessageTranslator.TransMsg(17502);
      // 
      // label436
      // 
      this.label436.AutoSize = true;
      this.label436.Location = new System.Drawing.Point(28, 84);
      this.label436.Name = "label436";
      this.label436.Size = new System.Drawing.Size(65, 12);
      this.label436.TabIndex = 27;
      this.label436.Text = AlneNix.MessageTranslator.TransMsg(17505);
      // 
      // label437
      // 
      this.label437.AutoSize = true;
      this.label437.Location = new System.Drawing.Point(28, 114);
      this.label437.Name = "label437";
      this.label437.Size = new System.Drawing.Size(226, 12);
      this.label437.TabIndex = 26;
      this.label437.Text = AlneNix.MessageTranslator.TransMsg(17507);
      // 
      // label438
      // 
      this.label438.AutoSize = true;
      this.label438.Location = new System.Drawing.Point(28, 99);
      this.label438.Name = "label438";
      this.label438.Size = new System.Drawing.Size(254, 12);
      this.label438.TabIndex = 25;
      this.label438.Text = AlneNix.MessageTranslator.TransMsg(17506);
      // 
      // label439
      // 
      this.label439.AutoSize = true;
      this.label439.Location = new System.Drawing.Point(28, 25);
      this.label439.Name = "label439";
      this.label439.Size = new System.Drawing.Size(77, 12);
      this.label439.TabIndex = 24;
      this.label439.Text = AlneNix.MessageTranslator.TransMsg(17503);
      // 
      // label440
      // 
      this.label440.AutoSize = true;
      this.label440.Location = new System.Drawing.Point(41, 199);
      this.label440.Name = "label440";
      this.label440.Size = new System.Drawing.Size(81, 12);
      this.label440.TabIndex = 19;
      this.label440.Text = AlneNix.MessageTranslator.TransMsg(14216);
      // 
      // label441
      // 
      this.label441.AutoSize = true;
      this.label441.Location = new System.Drawing.Point(143, 229);
      this.label441.Name = "label441";
      this.label441.Size = new System.Drawing.Size(142, 12);
      this.label441.TabIndex = 23;
      this.label441.Text = AlneNix.MessageTranslator.TransMsg(35366);
      // 
      // label442
      // 
      this.label442.AutoSize = true;
      this.label442.Location = new System.Drawing.Point(143, 214);
      this.label442.Name = "label442";
      this.label442.Size = new System.Drawing.Size(120, 12);
      this.label442.TabIndex = 21;
      this.label442.Text = "Fax      03-5550-0100";
      // 
      // label443
      // 
      this.label443.AutoSize = true;
      this.label443.Location = new System.Drawing.Point(143, 199);
      this.label443.Name = "label443";
      this.label443.Size = new System.Drawing.Size(117, 12);
      this.label443.TabIndex = 20;
      this.label443.Text = "Tel      03-5550-0199";
      // 
      // label444
      // 
      this.label444.AutoSize = true;
      this.label444.Location = new System.Drawing.Point(28, 53);
      this.label444.Name = "label444";
      this.label444.Size = new System.Drawing.Size(230, 12);
      this.label444.TabIndex = 18;
      this.label444.Text = AlneNix.MessageTranslator.TransMsg(17500);
      // 
      // label445
      // 
      this.label445.AutoSize = true;
      this.label445.Location = new System.Drawing.Point(28, 39);
      this.label445.Name = "label445";
      this.label445.Size = new System.Drawing.Size(243, 12);
      this.label445.TabIndex = 17;
      this.label445.Text = AlneNix.MessageTranslator.TransMsg(17499);
      // 
      // gBx3
      // 
      this.gBx3.Controls.Add(this.rBxYobiKaijoOnPw);
      this.gBx3.Controls.Add(this.rBxYobiKaijoOnIE);
      this.gBx3.Location = new System.Drawing.Point(16, 269);
      this.gBx3.Name = "gBx3";
      this.gBx3.Size = new System.Drawing.Size(279, 61);
      this.gBx3.TabIndex = 1;
      this.gBx3.TabStop = false;
      this.gBx3.Text = AlneNix.MessageTranslator.TransMsg(21765);
      // 
      // rBxYobiKaijoOnPw
      // 
      this.rBxYobiKaijoOnPw.AutoSize = true;
      this.rBxYobiKaijoOnPw.Location = new System.Drawing.Point(22, 35);
      this.rBxYobiKaijoOnPw.Name = "rBxYobiKaijoOnPw";
      this.rBxYobiKaijoOnPw.Size = new System.Drawing.Size(213, 16);
      this.rBxYobiKaijoOnPw.TabIndex = 1;
      this.rBxYobiKaijoOnPw.Text = AlneNix.MessageTranslator.TransMsg(21766);
      this.rBxYobiKaijoOnPw.UseVisualStyleBackColor = true;
      // 
      // rBxYobiKaijoOnIE
      // 
      this.rBxYobiKaijoOnIE.AutoSize = true;
      this.rBxYobiKaijoOnIE.Checked = true;
      this.rBxYobiKaijoOnIE.Location = new System.Drawing.Point(22, 17);
      this.rBxYobiKaijoOnIE.Name = "rBxYobiKaijoOnIE";
      this.rBxYobiKaijoOnIE.Size = new System.Drawing.Size(211, 16);
      this.rBxYobiKaijoOnIE.TabIndex = 0;
      this.rBxYobiKaijoOnIE.TabStop = true;
      this.rBxYobiKaijoOnIE.Text = AlneNix.MessageTranslator.TransMsg(21767);
      this.rBxYobiKaijoOnIE.UseVisualStyleBackColor = true;
      // 
      // EnvHardKey
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(739, 562);
      this.Controls.Add(this.dPnlHardKey);
      this.Controls.Add(this.KeyConvPanel);
      this.Name = "EnvHardKey";
      this.Load += new System.EventHandler(this.EnvHardKey_Load);
      ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
      this.KeyConvPanel.ResumeLayout(false);
      this.KeyConvPanel.PerformLayout();
      this.dPnlHardKey.ResumeLayout(false);
      this.dPnlHardKey.PerformLayout();
      this.tabControlHkey.ResumeLayout(false);
      this.page77.ResumeLayout(false);
      this.page77.PerformLayout();
      this.gBx2.ResumeLayout(false);
      this.gBx2.PerformLayout();
      this.gBx1.ResumeLayout(false);
      this.gBx1.PerformLayout();
      this.page79.ResumeLayout(false);
      this.page79.PerformLayout();
      this.gBx3.ResumeLayout(false);
      this.gBx3.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
