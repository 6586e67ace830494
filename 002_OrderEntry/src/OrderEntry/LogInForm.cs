/*
 * Shows a fixed-size login dialog whose captions come from MessageTranslator. When OK is pressed
 * it copies the typed user ID and password into public fields, and on closing it records in Btn
 * whether OK ended the showing. Enter and Escape work as OK and Cancel through AcceptButton and
 * CancelButton, so keyboard use runs the same click and closing handlers as the mouse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// The login dialog of the start (Launcher.Main): user ID, password and language. The start
    /// creates it once through FormManager.FormCreate(SelfType) and shows it again on each retry.
    /// OK takes the typed user ID and password into UserID and PassWord; Btn tells whether the
    /// last showing was left with OK.
    /// </summary>
    public class LogInForm : Form
    {
        public static LogInForm Current;
        public static Type SelfType = typeof(LogInForm);

        /// <summary>
        /// True when the dialog was last closed with OK.
        /// </summary>
        public bool Btn = false;
        public string UserID = "";
        public string PassWord = "";

        private System.ComponentModel.IContainer components = null;
        public Label LblSetumei;
        private Label LblUserID;
        public TextBox EdtUserID;
        private Label LblPassWord;
        public TextBox EdtPassWord;
        public LabeledComboBox CmbLang;
        public TextBox EdtInfo;
        public Button BtnOk;
        private Button BtnCancel;

        public LogInForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            LblSetumei = new Label();
            LblUserID = new Label();
            EdtUserID = new TextBox();
            LblPassWord = new Label();
            EdtPassWord = new TextBox();
            CmbLang = new LabeledComboBox();
            EdtInfo = new TextBox();
            BtnOk = new Button();
            BtnCancel = new Button();
            SuspendLayout();
            // 
            // LblSetumei
            // 
            LblSetumei.Location = new Point(12, 9);
            LblSetumei.Name = "LblSetumei";
            LblSetumei.Size = new Size(330, 18);
            LblSetumei.TabIndex = 0;
            LblSetumei.Text = "";
            // 
            // LblUserID (the caption of the user ID column of the user administration)
            // 
            LblUserID.Location = new Point(12, 36);
            LblUserID.Name = "LblUserID";
            LblUserID.Size = new Size(100, 18);
            LblUserID.TabIndex = 1;
            LblUserID.Text = MessageTranslator.TransMsg(24780);
            // 
            // EdtUserID
            // 
            EdtUserID.ImeMode = ImeMode.Disable;
            EdtUserID.Location = new Point(118, 33);
            EdtUserID.Name = "EdtUserID";
            EdtUserID.Size = new Size(224, 19);
            EdtUserID.TabIndex = 2;
            // 
            // LblPassWord (the caption of the password column of the user administration)
            // 
            LblPassWord.Location = new Point(12, 61);
            LblPassWord.Name = "LblPassWord";
            LblPassWord.Size = new Size(100, 18);
            LblPassWord.TabIndex = 3;
            LblPassWord.Text = MessageTranslator.TransMsg(4107);
            // 
            // EdtPassWord
            // 
            EdtPassWord.ImeMode = ImeMode.Disable;
            EdtPassWord.Location = new Point(118, 58);
            EdtPassWord.Name = "EdtPassWord";
            EdtPassWord.PasswordChar = '*';
            EdtPassWord.Size = new Size(224, 19);
            EdtPassWord.TabIndex = 4;
            // 
            // CmbLang (bound to the language setting MyLanguage after the login)
            // 
            CmbLang._Caption = AppStartup.FileLib.envLanguage.Text;
            CmbLang._LblPos = AppGlobals.EditLabelPos.Left;
            CmbLang._PropertyName = "MyLanguage";
            CmbLang.BackColor = Color.Transparent;
            CmbLang.Location = new Point(12, 83);
            CmbLang.Name = "CmbLang";
            CmbLang.Size = new Size(330, 20);
            CmbLang.TabIndex = 5;
            // 
            // EdtInfo
            // 
            EdtInfo.Location = new Point(12, 110);
            EdtInfo.Multiline = true;
            EdtInfo.Name = "EdtInfo";
            EdtInfo.ReadOnly = true;
            EdtInfo.ScrollBars = ScrollBars.Vertical;
            EdtInfo.Size = new Size(330, 60);
            EdtInfo.TabIndex = 6;
            EdtInfo.TabStop = false;
            // 
            // BtnOk
            // 
            BtnOk.DialogResult = DialogResult.OK;
            BtnOk.Location = new Point(196, 178);
            BtnOk.Name = "BtnOk";
            BtnOk.Size = new Size(70, 23);
            BtnOk.TabIndex = 7;
            BtnOk.Text = "OK";
            BtnOk.UseVisualStyleBackColor = true;
            BtnOk.Click += new EventHandler(BtnOk_Click);
            // 
            // BtnCancel
            // 
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(272, 178);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(70, 23);
            BtnCancel.TabIndex = 8;
            BtnCancel.Text = MessageTranslator.TransMsg(3770);
            BtnCancel.UseVisualStyleBackColor = true;
            // 
            // LogInForm
            // 
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(354, 211);
            Controls.Add(LblSetumei);
            Controls.Add(LblUserID);
            Controls.Add(EdtUserID);
            Controls.Add(LblPassWord);
            Controls.Add(EdtPassWord);
            Controls.Add(CmbLang);
            Controls.Add(EdtInfo);
            Controls.Add(BtnOk);
            Controls.Add(BtnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LogInForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = AppGlobals.MySystemName;
            FormClosing += new FormClosingEventHandler(LogInForm_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // These fields are written only here. A showing left with Cancel, Escape or the close
            // box keeps the values from the last OK, so read them only when Btn is true.
            UserID = EdtUserID.Text;
            PassWord = EdtPassWord.Text;
        }

        private void LogInForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every showing ends here, so Btn always tells how the last one was left.
            Btn = (DialogResult == DialogResult.OK);
        }
    }
}
