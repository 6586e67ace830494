/*
 * Gives screens a common dockable window. Each instance owns a FormUserSettings object exposed
 * through BSS and logs its function's title when opened and closed. Before closing in view style 1
 * it commits a pending edit, and once shown it closes itself when a load error was flagged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Base of the environment screens: a dockable window whose editors bind to its own per-user
    /// settings through BSS.
    /// </summary>
    public class BaseForm : DockContent
    {
        /// <summary>
        /// Created in the constructor with this form as owner, so it exists before any control
        /// binds to BSS.
        /// </summary>
        public FormUserSettings DataSource;
        public BindingSource BSS = new BindingSource();

        public object MenuControl = null;
        public FuncItem ThisFunc = null;
        /// <summary>Set by a screen whose load failed; the screen closes itself once shown.</summary>
        protected bool CloseFormWithErr = false;

        private System.ComponentModel.IContainer components = null;
        public ToolTip Hint;

        public BaseForm()
        {
            // The binding source is set up before InitializeComponent so that bindings made there
            // find it ready.
            DataSource = new FormUserSettings(this);
            BSS.DataSource = DataSource;
            InitializeComponent();
        }

        private void BaseForm_Load(object sender, EventArgs e)
        {
            // The designer runs Load as well; returning here keeps the log calls out of design
            // time.
            if (this.DesignMode)
            {
                return;
            }
            if (ThisFunc != null)
            {
                // Opening and closing are logged only for forms given a ThisFunc, with message
                // 43422 appended here and message 43423 on close.
                AppGlobals.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43422), true);
            }
        }

        private void BaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Focusing and validating first commits a pending edit in the active control.
            if (AppGlobals.NN.ViewStyle == 1)
            {
                this.Focus();
                this.Validate();
            }
        }

        private void BaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ThisFunc != null)
            {
                AppGlobals.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43423), true);
            }
        }

        private void BaseForm_Shown(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // Checked at Shown, after every Load handler has run, so a flag set during load still
            // closes the window; the close then passes through FormClosing and FormClosed as
            // usual.
            if (CloseFormWithErr)
            {
                Close();
            }
        }

        public void SetHint(Control me, string msg)
        {
            Hint.SetToolTip(me, msg);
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
            this.components = new System.ComponentModel.Container();
            this.Hint = new ToolTip(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 178);
            this.Name = "TE00";
            this.Text = "TE00";
            this.FormClosing += new FormClosingEventHandler(this.BaseForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.BaseForm_FormClosed);
            this.Load += new EventHandler(this.BaseForm_Load);
            this.Shown += new EventHandler(this.BaseForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
