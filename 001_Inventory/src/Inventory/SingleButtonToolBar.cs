using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Inventory
{
    /// <summary>
    /// Tool bar opened and closed by its first button BtnV: while BtnV is off, the other buttons
    /// are hidden.
    /// </summary>
    public class SingleButtonToolBar : FilterToolStrip
    {
        private System.ComponentModel.IContainer components;
        public MacroButton BtnV;
        /// <summary>The buttons of the bar that are in use (the others stay hidden).</summary>
        public List<MacroButton> BtnVisibleList = new List<MacroButton>();

        public SingleButtonToolBar()
        {
            if (!base.DesignMode)
            {
                this.InitializeComponent();
                this.BtnV.CheckOnClick = true;
                this.BtnV.Visible = true;
            }
        }

        private void BtnV_Click(object sender, EventArgs e)
        {
            // Every other item follows BtnV: shown while it is on, hidden while it is off.
            foreach (ToolStripItem cnt in this.Items)
            {
                if (cnt != this.BtnV)
                {
                    cnt.Available = this.BtnV.Checked;
                }
            }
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
            this.components = new System.ComponentModel.Container();
            this.BtnV = new MacroButton(this.components);
            base.SuspendLayout();
            this.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.BtnV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnV.Name = "BtnV";
            this.BtnV.Size = new System.Drawing.Size(23, 22);
            this.BtnV.Click += new EventHandler(this.BtnV_Click);
            base.Items.AddRange(new ToolStripItem[] { this.BtnV });
            base.ResumeLayout(false);
        }
    }
}
