namespace OrderEntry
{
    partial class SplitPanelControl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel0 = new System.Windows.Forms.Panel();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.Splitter = new System.Windows.Forms.Splitter();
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
            // Splitter
            //
            this.Splitter.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.Splitter.Location = new System.Drawing.Point(0, 70);
            this.Splitter.MinSize = 0;
            this.Splitter.Name = "Spltr";
            this.Splitter.Size = new System.Drawing.Size(249, 5);
            this.Splitter.TabIndex = 5;
            this.Splitter.TabStop = false;
            //
            // TSPnl
            //
            this.Controls.Add(this.Splitter);
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel0);
            this.Name = "TSPnl";
            this.Size = new System.Drawing.Size(249, 166);
            this.Panel0.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Panel Panel0;
        public System.Windows.Forms.Panel Panel2;
        public System.Windows.Forms.Splitter Splitter;
        public System.Windows.Forms.Panel Panel1;
    }
}
