namespace Inventory
{
    partial class SplitPanelControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel Panel0;
        public System.Windows.Forms.Panel Panel2;
        public System.Windows.Forms.Splitter SplitBar;
        public System.Windows.Forms.Panel Panel1;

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
            this.Panel0 = new System.Windows.Forms.Panel();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.SplitBar = new System.Windows.Forms.Splitter();
            this.Panel0.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel0
            // 
            this.Panel0.BackColor = System.Drawing.SystemColors.Control;
            this.Panel0.Controls.Add(this.Panel1);
            this.Panel0.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel0.Location = new System.Drawing.Point(0, 0);
            this.Panel0.Name = "Panel0";
            this.Panel0.Size = new System.Drawing.Size(249, 70);
            this.Panel0.TabIndex = 0;
            // 
            // Panel1
            // 
            this.Panel1.AutoScroll = true;
            this.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(249, 70);
            this.Panel1.TabIndex = 0;
            // 
            // Panel2
            // 
            this.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.Panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel2.Location = new System.Drawing.Point(0, 70);
            this.Panel2.Name = "Panel2";
            this.Panel2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.Panel2.Size = new System.Drawing.Size(249, 96);
            this.Panel2.TabIndex = 2;
            // 
            // SplitBar
            // 
            this.SplitBar.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.SplitBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.SplitBar.Location = new System.Drawing.Point(0, 70);
            this.SplitBar.MinSize = 0;
            this.SplitBar.Name = "Spltr";
            this.SplitBar.Size = new System.Drawing.Size(249, 5);
            this.SplitBar.TabIndex = 5;
            this.SplitBar.TabStop = false;
            // 
            // SplitPanelControl
            // 
            this.Controls.Add(this.SplitBar);
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel0);
            this.Name = "TSPnl";
            this.Size = new System.Drawing.Size(249, 166);
            this.Panel0.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
