using System;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Tool strip of the screens: MacroButtons that share an AccessibleName act as one group in
    /// which only one button stays checked, and with ClickThrough the first click on an inactive
    /// window reaches the button.
    /// </summary>
    public class FilterToolStrip : ToolStrip
    {
        private bool clickThrough;

        private bool allUpOnClosing = false;

        public bool ClickThrough
        {
            get { return this.clickThrough; }
            set { this.clickThrough = value; }
        }

        public bool _AllUpOnClosing
        {
            get { return allUpOnClosing; }
            set { allUpOnClosing = value; }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_MOUSEACTIVATE answered with "activate and eat" becomes plain "activate".
            if (this.clickThrough && ((m.Msg == 0x21) && (((uint)m.Result) == 2)))
            {
                m.Result = (IntPtr)1;
            }
        }

        private void OnItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem is MacroButton)
                {
                    MacroButton N = (MacroButton)e.ClickedItem;
                    // Buttons whose group name contains "NAUP" or "ao" cannot stay on: a click
                    // while on turns them off.
                    if (N.Checked && TextExtensions.isNull(N.AccessibleName) == false && N.AccessibleName.Contains("NAUP"))
                    {
                        N.Checked = false;
                        return;
                    }
                    if (N.Checked && TextExtensions.isNull(N.AccessibleName) == false && N.AccessibleName.Contains("ao"))
                    {
                        N.Checked = false;
                        return;
                    }

                    // Turning one button of a group on turns the others of that group off. The
                    // check runs before the click toggles it, so false means it is turning on.
                    if (N.Checked == false && TextExtensions.isNull(N.AccessibleName) == false)
                    {
                        foreach (ToolStripItem cnt in Items)
                        {
                            if (cnt is MacroButton && cnt != N)
                            {
                                MacroButton Nc = (MacroButton)cnt;
                                if (Nc.Checked == true && Nc.AccessibleName == N.AccessibleName)
                                {
                                    Nc.Checked = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception cz)
            {
                AppGlobals.Err.Show("●", cz);
            }
        }

        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            this.ItemClicked += new ToolStripItemClickedEventHandler(this.OnItemClicked);
            this.ResumeLayout(false);
        }

        public FilterToolStrip()
        {
            InitializeComponent();
        }
    }
}
