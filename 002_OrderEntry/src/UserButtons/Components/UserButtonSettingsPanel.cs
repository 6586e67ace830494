/*
 * A WinForms user control that lays out three rows under one heading label. Each row has a small
 * image button, a caption text box, a field text box, a content text box and an operator combo
 * box. InitializeComponent creates and places all sixteen child controls. The Load handler then
 * fills the three combo pull-down lists. The controls are public fields, so outside code reads and
 * sets them directly.
 */
namespace UserButtons.Components
{
	public class UserButtonSettingsPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The three image buttons sit at the left edge at y 34, 57 and 79, one per row.
		/// </summary>
		public OrderEntry.MacroButton2 BtnTorikomiUTeigi3;
		public OrderEntry.MacroButton2 BtnTorikomiUTeigi2;
		public OrderEntry.MacroButton2 BtnTorikomiUTeigi1;
		public System.Windows.Forms.Label LblUserTeigiBtn;

		/// <summary>
		/// Row 1 editors put their labels above and are 36 high; rows 2 and 3 put labels on the
		/// left and are 20 high.
		/// </summary>
		public OrderEntry.TextBoxWithLabel EditNaiyou1;
		public OrderEntry.TextBoxWithLabel EditField2;
		public OrderEntry.TextBoxWithLabel EditNaiyou2;
		public OrderEntry.TextBoxWithLabel EditNaiyou3;
		public OrderEntry.LabeledComboBox OperatorCombo3;
		public OrderEntry.TextBoxWithLabel EditBtnCapt3;
		public OrderEntry.LabeledComboBox OperatorCombo2;
		public OrderEntry.TextBoxWithLabel EditField1;
		public OrderEntry.TextBoxWithLabel EditField3;
		public OrderEntry.TextBoxWithLabel EditBtnCapt1;
		public OrderEntry.TextBoxWithLabel EditBtnCapt2;
		public OrderEntry.LabeledComboBox OperatorCombo1;

		public UserButtonSettingsPanel()
		{
			InitializeComponent();
		}

		private void UserButtonSettingsPanel_Load(object sender, System.EventArgs e)
		{
			// The designer leaves each list empty, so the combos get their six comma-joined
			// entries only once Load runs. All three lists are identical.
			OperatorCombo1._PullDownList = AlneNix.AppGlobals.cEQStr + "," + AlneNix.AppGlobals.cPEQStr + "," + AlneNix.AppGlobals.cIncStr + "," + AlneNix.AppGlobals.cLGStr + "," + AlneNix.AppGlobals.cSMLStr + "," + AlneNix.AppGlobals.cNasiStr;
			OperatorCombo2._PullDownList = AlneNix.AppGlobals.cEQStr + "," + AlneNix.AppGlobals.cPEQStr + "," + AlneNix.AppGlobals.cIncStr + "," + AlneNix.AppGlobals.cLGStr + "," + AlneNix.AppGlobals.cSMLStr + "," + AlneNix.AppGlobals.cNasiStr;
			OperatorCombo3._PullDownList = AlneNix.AppGlobals.cEQStr + "," + AlneNix.AppGlobals.cPEQStr + "," + AlneNix.AppGlobals.cIncStr + "," + AlneNix.AppGlobals.cLGStr + "," + AlneNix.AppGlobals.cSMLStr + "," + AlneNix.AppGlobals.cNasiStr;
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			// The shown code never assigns components, so it stays null and is skipped here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserButtonSettingsPanel));
            this.BtnTorikomiUTeigi3 = new OrderEntry.MacroButton2();
            this.BtnTorikomiUTeigi2 = new OrderEntry.MacroButton2();
            this.BtnTorikomiUTeigi1 = new OrderEntry.MacroButton2();
            this.LblUserTeigiBtn = new System.Windows.Forms.Label();
            this.EditNaiyou1 = new OrderEntry.TextBoxWithLabel();
            this.EditField2 = new OrderEntry.TextBoxWithLabel();
            this.EditNaiyou2 = new OrderEntry.TextBoxWithLabel();
            this.EditNaiyou3 = new OrderEntry.TextBoxWithLabel();
            this.OperatorCombo3 = new OrderEntry.LabeledComboBox();
            this.EditBtnCapt3 = new OrderEntry.TextBoxWithLabel();
            this.OperatorCombo2 = new OrderEntry.LabeledComboBox();
            this.EditField1 = new OrderEntry.TextBoxWithLabel();
            this.EditField3 = new OrderEntry.TextBoxWithLabel();
            this.EditBtnCapt1 = new OrderEntry.TextBoxWithLabel();
            this.EditBtnCapt2 = new OrderEntry.TextBoxWithLabel();
            this.OperatorCombo1 = new OrderEntry.LabeledComboBox();
            this.SuspendLayout();
            // 
            // BtnTorikomiUTeigi3
            // 
            this.BtnTorikomiUTeigi3.Image = ((System.Drawing.Image)(resources.GetObject("BtnTorikomiUTeigi3.Image")));
            this.BtnTorikomiUTeigi3.Location = new System.Drawing.Point(1, 79);
            this.BtnTorikomiUTeigi3.Name = "BtnTorikomiUTeigi3";
            this.BtnTorikomiUTeigi3.Size = new System.Drawing.Size(21, 21);
            this.BtnTorikomiUTeigi3.TabIndex = 41;
            this.BtnTorikomiUTeigi3.UseVisualStyleBackColor = true;
            // 
            // BtnTorikomiUTeigi2
            // 
            this.BtnTorikomiUTeigi2.Image = ((System.Drawing.Image)(resources.GetObject("BtnTorikomiUTeigi2.Image")));
            this.BtnTorikomiUTeigi2.Location = new System.Drawing.Point(1, 57);
            this.BtnTorikomiUTeigi2.Name = "BtnTorikomiUTeigi2";
            this.BtnTorikomiUTeigi2.Size = new System.Drawing.Size(21, 21);
            this.BtnTorikomiUTeigi2.TabIndex = 40;
            this.BtnTorikomiUTeigi2.UseVisualStyleBackColor = true;
            // 
            // BtnTorikomiUTeigi1
            // 
            this.BtnTorikomiUTeigi1.Image = ((System.Drawing.Image)(resources.GetObject("BtnTorikomiUTeigi1.Image")));
            this.BtnTorikomiUTeigi1.Location = new System.Drawing.Point(1, 34);
            this.BtnTorikomiUTeigi1.Name = "BtnTorikomiUTeigi1";
            this.BtnTorikomiUTeigi1.Size = new System.Drawing.Size(21, 21);
            this.BtnTorikomiUTeigi1.TabIndex = 39;
            this.BtnTorikomiUTeigi1.UseVisualStyleBackColor = true;
            // 
            // LblUserTeigiBtn
            // 
            this.LblUserTeigiBtn.AutoSize = true;
            this.LblUserTeigiBtn.Location = new System.Drawing.Point(4, 3);
            this.LblUserTeigiBtn.Name = "LblUserTeigiBtn";
            this.LblUserTeigiBtn.Size = new System.Drawing.Size(175, 12);
            this.LblUserTeigiBtn.TabIndex = 38;
            this.LblUserTeigiBtn.Text = AlneNix.MessageTranslator.TransMsg(29120);
            // 
            // EditNaiyou1
            // 
            this.EditNaiyou1.EditorWidth = 97;
            this.EditNaiyou1._Caption = AlneNix.MessageTranslator.TransMsg(2332);
            this.EditNaiyou1._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNaiyou1._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou1._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.EditNaiyou1.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou1._PropertyName = "UserCont1";
            this.EditNaiyou1._RowCount = 0;
            this.EditNaiyou1._StrVal = "";
            this.EditNaiyou1._UseSSBinding = false;
            this.EditNaiyou1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou1.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou1.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditNaiyou1.Location = new System.Drawing.Point(215, 19);
            this.EditNaiyou1.Margin = new System.Windows.Forms.Padding(4);
            this.EditNaiyou1.Name = "EditNaiyou1";
            this.EditNaiyou1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditNaiyou1.Size = new System.Drawing.Size(97, 36);
            this.EditNaiyou1.TabIndex = 29;
            this.EditNaiyou1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditNaiyou1.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou1.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditField2
            // 
            this.EditField2.EditorWidth = 102;
            this.EditField2._Caption = AlneNix.MessageTranslator.TransMsg(4822);
            this.EditField2._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditField2._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField2._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditField2.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField2._PropertyName = "UserField2";
            this.EditField2._RowCount = 0;
            this.EditField2._StrVal = "";
            this.EditField2._UseSSBinding = false;
            this.EditField2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField2.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField2.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditField2.Location = new System.Drawing.Point(108, 58);
            this.EditField2.Margin = new System.Windows.Forms.Padding(4);
            this.EditField2.Name = "EditField2";
            this.EditField2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditField2.Size = new System.Drawing.Size(102, 20);
            this.EditField2.TabIndex = 31;
            this.EditField2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditField2.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField2.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditNaiyou2
            // 
            this.EditNaiyou2.EditorWidth = 97;
            this.EditNaiyou2._Caption = AlneNix.MessageTranslator.TransMsg(2332);
            this.EditNaiyou2._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNaiyou2._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou2._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNaiyou2.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou2._PropertyName = "UserCont2";
            this.EditNaiyou2._RowCount = 0;
            this.EditNaiyou2._StrVal = "";
            this.EditNaiyou2._UseSSBinding = false;
            this.EditNaiyou2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou2.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou2.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditNaiyou2.Location = new System.Drawing.Point(215, 58);
            this.EditNaiyou2.Margin = new System.Windows.Forms.Padding(4);
            this.EditNaiyou2.Name = "EditNaiyou2";
            this.EditNaiyou2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditNaiyou2.Size = new System.Drawing.Size(97, 20);
            this.EditNaiyou2.TabIndex = 33;
            this.EditNaiyou2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditNaiyou2.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou2.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditNaiyou3
            // 
            this.EditNaiyou3.EditorWidth = 97;
            this.EditNaiyou3._Caption = AlneNix.MessageTranslator.TransMsg(2332);
            this.EditNaiyou3._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNaiyou3._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou3._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNaiyou3.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou3.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNaiyou3._PropertyName = "UserCont3";
            this.EditNaiyou3._RowCount = 0;
            this.EditNaiyou3._StrVal = "";
            this.EditNaiyou3._UseSSBinding = false;
            this.EditNaiyou3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNaiyou3.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou3.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditNaiyou3.Location = new System.Drawing.Point(215, 80);
            this.EditNaiyou3.Margin = new System.Windows.Forms.Padding(4);
            this.EditNaiyou3.Name = "EditNaiyou3";
            this.EditNaiyou3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditNaiyou3.Size = new System.Drawing.Size(97, 20);
            this.EditNaiyou3.TabIndex = 37;
            this.EditNaiyou3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditNaiyou3.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditNaiyou3.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // OperatorCombo3
            // 
            this.OperatorCombo3.ComboWidth = 75;
            this.OperatorCombo3._Caption = AlneNix.MessageTranslator.TransMsg(29062);
            this.OperatorCombo3._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.OperatorCombo3._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo3._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.OperatorCombo3.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo3.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo3._PropertyName = "UserOpe3";
            this.OperatorCombo3._PullDownList = "";
            this.OperatorCombo3._StrVal = "";
            this.OperatorCombo3._UseSSBinding = false;
            this.OperatorCombo3.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo3.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.OperatorCombo3.DataSource = null;
            this.OperatorCombo3.DropDownWidth = 44;
            this.OperatorCombo3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo3.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo3.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.OperatorCombo3.Location = new System.Drawing.Point(317, 80);
            this.OperatorCombo3.Margin = new System.Windows.Forms.Padding(4);
            this.OperatorCombo3.Name = "CmbOpe3";
            this.OperatorCombo3.SelectedIndex = -1;
            this.OperatorCombo3.SelectedValue = null;
            this.OperatorCombo3.Size = new System.Drawing.Size(75, 20);
            this.OperatorCombo3.TabIndex = 36;
            // 
            // EditBtnCapt3
            // 
            this.EditBtnCapt3.EditorWidth = 81;
            this.EditBtnCapt3._Caption = AlneNix.MessageTranslator.TransMsg(4032);
            this.EditBtnCapt3._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditBtnCapt3._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt3._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditBtnCapt3.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt3.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt3._PropertyName = "UserCapt3";
            this.EditBtnCapt3._RowCount = 0;
            this.EditBtnCapt3._StrVal = "";
            this.EditBtnCapt3._UseSSBinding = false;
            this.EditBtnCapt3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt3.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt3.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditBtnCapt3.Location = new System.Drawing.Point(23, 80);
            this.EditBtnCapt3.Margin = new System.Windows.Forms.Padding(4);
            this.EditBtnCapt3.Name = "EditBtnCapt3";
            this.EditBtnCapt3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditBtnCapt3.Size = new System.Drawing.Size(81, 20);
            this.EditBtnCapt3.TabIndex = 34;
            this.EditBtnCapt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditBtnCapt3.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt3.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // OperatorCombo2
            // 
            this.OperatorCombo2.ComboWidth = 75;
            this.OperatorCombo2._Caption = AlneNix.MessageTranslator.TransMsg(29062);
            this.OperatorCombo2._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.OperatorCombo2._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo2._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.OperatorCombo2.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo2._PropertyName = "UserOpe2";
            this.OperatorCombo2._PullDownList = "";
            this.OperatorCombo2._StrVal = "";
            this.OperatorCombo2._UseSSBinding = false;
            this.OperatorCombo2.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo2.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.OperatorCombo2.DataSource = null;
            this.OperatorCombo2.DropDownWidth = 44;
            this.OperatorCombo2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo2.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo2.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.OperatorCombo2.Location = new System.Drawing.Point(317, 58);
            this.OperatorCombo2.Margin = new System.Windows.Forms.Padding(4);
            this.OperatorCombo2.Name = "CmbOpe2";
            this.OperatorCombo2.SelectedIndex = -1;
            this.OperatorCombo2.SelectedValue = null;
            this.OperatorCombo2.Size = new System.Drawing.Size(75, 20);
            this.OperatorCombo2.TabIndex = 32;
            // 
            // EditField1
            // 
            this.EditField1.EditorWidth = 102;
            this.EditField1._Caption = AlneNix.MessageTranslator.TransMsg(4822);
            this.EditField1._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditField1._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField1._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.EditField1.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField1._PropertyName = "UserField1";
            this.EditField1._RowCount = 0;
            this.EditField1._StrVal = "";
            this.EditField1._UseSSBinding = false;
            this.EditField1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField1.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField1.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditField1.Location = new System.Drawing.Point(108, 19);
            this.EditField1.Margin = new System.Windows.Forms.Padding(4);
            this.EditField1.Name = "EditField1";
            this.EditField1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditField1.Size = new System.Drawing.Size(102, 36);
            this.EditField1.TabIndex = 27;
            this.EditField1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditField1.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField1.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditField3
            // 
            this.EditField3.EditorWidth = 102;
            this.EditField3._Caption = AlneNix.MessageTranslator.TransMsg(4822);
            this.EditField3._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditField3._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField3._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditField3.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField3.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditField3._PropertyName = "UserField3";
            this.EditField3._RowCount = 0;
            this.EditField3._StrVal = "";
            this.EditField3._UseSSBinding = false;
            this.EditField3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditField3.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField3.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditField3.Location = new System.Drawing.Point(108, 80);
            this.EditField3.Margin = new System.Windows.Forms.Padding(4);
            this.EditField3.Name = "EditField3";
            this.EditField3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditField3.Size = new System.Drawing.Size(102, 20);
            this.EditField3.TabIndex = 35;
            this.EditField3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditField3.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditField3.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditBtnCapt1
            // 
            this.EditBtnCapt1.EditorWidth = 81;
            this.EditBtnCapt1._Caption = AlneNix.MessageTranslator.TransMsg(4032);
            this.EditBtnCapt1._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditBtnCapt1._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt1._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.EditBtnCapt1.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt1._PropertyName = "UserCapt1";
            this.EditBtnCapt1._RowCount = 0;
            this.EditBtnCapt1._StrVal = "";
            this.EditBtnCapt1._UseSSBinding = false;
            this.EditBtnCapt1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt1.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt1.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditBtnCapt1.Location = new System.Drawing.Point(23, 19);
            this.EditBtnCapt1.Margin = new System.Windows.Forms.Padding(4);
            this.EditBtnCapt1.Name = "EditBtnCapt1";
            this.EditBtnCapt1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditBtnCapt1.Size = new System.Drawing.Size(81, 36);
            this.EditBtnCapt1.TabIndex = 26;
            this.EditBtnCapt1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditBtnCapt1.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt1.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // EditBtnCapt2
            // 
            this.EditBtnCapt2.EditorWidth = 81;
            this.EditBtnCapt2._Caption = AlneNix.MessageTranslator.TransMsg(4032);
            this.EditBtnCapt2._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditBtnCapt2._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt2._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditBtnCapt2.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBtnCapt2._PropertyName = "UserCapt2";
            this.EditBtnCapt2._RowCount = 0;
            this.EditBtnCapt2._StrVal = "";
            this.EditBtnCapt2._UseSSBinding = false;
            this.EditBtnCapt2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBtnCapt2.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt2.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditBtnCapt2.Location = new System.Drawing.Point(23, 58);
            this.EditBtnCapt2.Margin = new System.Windows.Forms.Padding(4);
            this.EditBtnCapt2.Name = "EditBtnCapt2";
            this.EditBtnCapt2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditBtnCapt2.Size = new System.Drawing.Size(81, 20);
            this.EditBtnCapt2.TabIndex = 30;
            this.EditBtnCapt2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditBtnCapt2.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBtnCapt2.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // OperatorCombo1
            // 
            this.OperatorCombo1.ComboWidth = 75;
            this.OperatorCombo1._Caption = AlneNix.MessageTranslator.TransMsg(29062);
            this.OperatorCombo1._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.OperatorCombo1._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo1._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.OperatorCombo1.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.OperatorCombo1._PropertyName = "UserOpe1";
            this.OperatorCombo1._PullDownList = "";
            this.OperatorCombo1._StrVal = "";
            this.OperatorCombo1._UseSSBinding = false;
            this.OperatorCombo1.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo1.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.OperatorCombo1.DataSource = null;
            this.OperatorCombo1.DropDownWidth = 44;
            this.OperatorCombo1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OperatorCombo1.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OperatorCombo1.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.OperatorCombo1.Location = new System.Drawing.Point(317, 19);
            this.OperatorCombo1.Margin = new System.Windows.Forms.Padding(4);
            this.OperatorCombo1.Name = "CmbOpe1";
            this.OperatorCombo1.SelectedIndex = -1;
            this.OperatorCombo1.SelectedValue = null;
            this.OperatorCombo1.Size = new System.Drawing.Size(75, 36);
            this.OperatorCombo1.TabIndex = 28;
            // 
            // UserButtonSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnTorikomiUTeigi3);
            this.Controls.Add(this.BtnTorikomiUTeigi2);
            this.Controls.Add(this.BtnTorikomiUTeigi1);
            this.Controls.Add(this.LblUserTeigiBtn);
            this.Controls.Add(this.EditNaiyou1);
            this.Controls.Add(this.EditField2);
            this.Controls.Add(this.EditNaiyou2);
            this.Controls.Add(this.EditNaiyou3);
            this.Controls.Add(this.OperatorCombo3);
            this.Controls.Add(this.EditBtnCapt3);
            this.Controls.Add(this.OperatorCombo2);
            this.Controls.Add(this.EditField1);
            this.Controls.Add(this.EditField3);
            this.Controls.Add(this.EditBtnCapt1);
            this.Controls.Add(this.EditBtnCapt2);
            this.Controls.Add(this.OperatorCombo1);
            this.Name = "TUserBtnSet";
            this.Size = new System.Drawing.Size(395, 103);
            this.Load += new System.EventHandler(this.UserButtonSettingsPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
