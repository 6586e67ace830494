/*
 * A Windows Forms button that, on every click, calls StaticLoader.MainLibrary.WriteMacro with
 * itself and true, on top of whatever Click handlers its users attach.
 */
using System;
using System.Windows.Forms;

namespace Inventory
{
    /// <summary>
    /// A button whose every click is written to the macro recorder.
    /// </summary>
    public class PlainButton : Button
    {
        private System.ComponentModel.IContainer components;

        public PlainButton() : base()
        {
            this.InitializeComponent();
            // This is subscribed in the constructor, before any outside handler can be, so the
            // macro write runs first on each click.
            this.Click += new System.EventHandler(this.OnClickWriteMacro);
        }

        private void OnClickWriteMacro(object sender, EventArgs e)
        {
            StaticLoader.MainLibrary.WriteMacro(this, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
