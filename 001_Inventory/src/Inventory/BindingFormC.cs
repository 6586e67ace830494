using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Base of the tool screens: a dockable window whose editors bind to its own per-user
    /// settings through BSS, and whose control settings are read on load and written on close.
    /// </summary>
    public class BindingFormC : DockContent
    {
        public FuncItem ThisFunc;
        public FormUserSettings FormSession;
        public object MenuControl;
        public bool isLoaded = false;
        private System.ComponentModel.IContainer components;
        public ToolTip Hint;

        public ErrorHandler Err = AppGlobals.Err;
        public AppUtilities UL = AppGlobals.UL;
        public FormHelpers ULF = StaticLoader.MainLibrary;

        public BindingSource BSS = new BindingSource();

        public BindingFormC()
        {
            InitializeComponent();
        }

        private void BindingFormC_Load(object sender, EventArgs e)
        {
            // The shared objects are not set up in the designer.
            if (DesignMode) { return; }
            if (null != ThisFunc) { AppGlobals.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43422), true); }
            FormSession = new FormUserSettings(this);
            BSS.DataSource = FormSession;
            // isLoaded is raised after the control settings are restored, so handlers that check
            // it ignore the changes made while restoring.
            ULF.AllReadControlEnv(this);
            isLoaded = true;
        }

        private void BindingFormC_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Focusing and validating first commits a pending edit in the active control.
            if (AppGlobals.NN.ViewStyle == 1) { Focus(); Validate(); }
            ULF.AllWriteControlEnv(this, true);
        }

        private void BindingFormC_FormClosed(object sender, FormClosedEventArgs e)
        {
            isLoaded = false;
            if (null != ThisFunc) { AppGlobals.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43423), true); }
        }

        // コントロールのツールチップ表示
        public void SetHint(Control me, string msg)
        {
            Hint.SetToolTip(me, msg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.ClientSize = new Size(600, 400);
            this.Name = "TM00";
            this.Text = "TM00";
            this.Load += new EventHandler(this.BindingFormC_Load);
            this.FormClosing += new FormClosingEventHandler(this.BindingFormC_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.BindingFormC_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
