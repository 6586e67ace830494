/*
 * A docked form holding only a header tool strip with one title button. On load, the button shows
 * the text of ThisFunc when it is set, and clicking the button closes the form. The static
 * Instance and FormType fields are public for other code to read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// バージョンアップ (fcEVerUp): the version-up screen. Its jobs stand nowhere in this tree;
    /// this class carries what the menu and the shared form code use of it (the instance, the type
    /// and the title button).
    /// </summary>
    public class EnvUpgradeForm : BaseDockForm2
    {
        public static EnvUpgradeForm Instance;
        public static Type FormType = typeof(EnvUpgradeForm);

        private IContainer components = null;
        public StatefulToolStrip BarHeader;
        public MacroButton BtnTitle;

        public EnvUpgradeForm()
        {
            InitializeComponent();
        }

        private void EnvUpgradeForm_Load(object sender, EventArgs e)
        {
            // The designer also raises Load, so it stops here before ThisFunc is read.
            if (DesignMode) { return; }
            // When ThisFunc is null, the title button keeps no text.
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
            // EnvUpgradeForm
            // 
            Controls.Add(BarHeader);
            Name = "EVerUp";
            Load += new EventHandler(EnvUpgradeForm_Load);
            BarHeader.ResumeLayout(false);
            BarHeader.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
