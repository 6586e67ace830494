using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 定型処理 (fcETeik): the routine-job screen. Its script editor REdit takes the macro lines
    /// that FormManager records, and the "/TK=command:parameter" lines of an automatic task run
    /// through DoCommand. The routine jobs themselves stand nowhere in this tree; this class
    /// carries what the menu, the macro recorder and the automatic task use of it.
    /// </summary>
    public class ETeikForm : BaseDockForm2
    {
        public static ETeikForm Current;
        public static Type FormType = typeof(ETeikForm);

        // The command names of the "/TK=" lines.
        public const string cStopTx = "StopTx";             // Tx を終了する
        public const string cBeginAAct = "BeginAAct";       // 転送取込（自動取込）を開始する
        public const string cEndAAct = "EndAAct";           // 転送取込（自動取込）を中止する
        public const string cMakeSlip = "MakeSlip";
        public const string cSeibanTenkai = "SeibanTenkai";
        public const string cSeibanHikiate = "SeibanHikiate";
        public const string FmrpCommand = "Fmrp";

        private IContainer components = null;
        public StatefulToolStrip BarHeader;
        public MacroButton BtnTitle;
        public RichTextBox REdit;

        /// <summary>
        /// The parameters given to each command by SetProcParameter, by command name.
        /// </summary>
        Dictionary<string, string> procParameters = new Dictionary<string, string>();

        public ETeikForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the parameter of a command for its next run.
        /// </summary>
        public void SetProcParameter(string FuncName, string param)
        {
            procParameters[FuncName] = param;
        }

        /// <summary>
        /// Runs one "/TK=" command. StopTx ends Tx; BeginAAct and EndAAct start and stop the
        /// automatic transfer read (the start and stop buttons of the transfer read screen). Any
        /// other command ends the run with the error that names an unknown command.
        /// </summary>
        public void DoCommand(object sender, EventArgs e, string FuncName, string param, bool fromEditor)
        {
            if (FuncName == cStopTx)
            {
                FormEnvironment.SystemClose();
            }
            else if (FuncName == cBeginAAct)
            {
                FormEnvironment.FormShow(TranReadForm.FormType, null, "", FieldList.fcETranRead, MainForm2.Instance);
                FormEnvironment.Click(TranReadForm.MainForm.BtnStart);
            }
            else if (FuncName == cEndAAct)
            {
                if (TextExtensions.isNotNull(TranReadForm.MainForm))
                {
                    TranReadForm.MainForm.BtnStop_Click(sender, e);
                }
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(42342) + FuncName);
            }
        }

        private void ETeikForm_Load(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            if (ThisFunc != null) { BtnTitle.Text = ThisFunc.Text; }
        }

        private void BtnTitle_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            BarHeader = new StatefulToolStrip();
            BtnTitle = new MacroButton(components);
            REdit = new RichTextBox();
            BarHeader.SuspendLayout();
            SuspendLayout();
            // 
            // BarHeader
            // 
            BarHeader.GripStyle = ToolStripGripStyle.Hidden;
            BarHeader.Items.AddRange(new ToolStripItem[] { BtnTitle });
            BarHeader.Location = new Point(0, 0);
            BarHeader.Name = "BarHeader";
            BarHeader.Size = new Size(558, 25);
            BarHeader.TabIndex = 0;
            // 
            // BtnTitle
            // 
            BtnTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
            BtnTitle.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Bold);
            BtnTitle.ForeColor = Color.Teal;
            BtnTitle.Name = "BtnTitle";
            BtnTitle.Size = new Size(150, 22);
            BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            BtnTitle.Click += new EventHandler(BtnTitle_Click);
            // 
            // REdit
            // 
            REdit.Dock = DockStyle.Fill;
            REdit.Name = "REdit";
            REdit.TabIndex = 1;
            REdit.WordWrap = false;
            // 
            // ETeikForm
            // 
            Controls.Add(REdit);
            Controls.Add(BarHeader);
            REdit.BringToFront();
            Name = "ETeik";
            Load += new EventHandler(ETeikForm_Load);
            BarHeader.ResumeLayout(false);
            BarHeader.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
