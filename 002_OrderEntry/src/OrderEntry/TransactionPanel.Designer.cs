namespace OrderEntry {
    partial class TransactionPanel {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionPanel));
            this.hiddenButton = new OrderEntry.MacroButton2();
            this.Header = new OrderEntry.HeaderStrip();
            this.BtnClose = new OrderEntry.MacroButton();
            this.BtnDo = new OrderEntry.MacroButton();
            this.Spacer1 = new System.Windows.Forms.ToolStripLabel();
            this.BtnCancel = new OrderEntry.MacroButton();
            this.Spacer2 = new System.Windows.Forms.ToolStripLabel();
            this.Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // hiddenButton
            // 
            this.hiddenButton.Location = new System.Drawing.Point(0, 0);
            this.hiddenButton.Name = "btnHiden";
            this.hiddenButton.Size = new System.Drawing.Size(75, 23);
            this.hiddenButton.TabIndex = 2;
            this.hiddenButton.TabStop = false;
            this.hiddenButton.UseVisualStyleBackColor = true;
            this.hiddenButton.Click += new System.EventHandler(this.On_SckUpd);
            // 
            // Header
            // 
            this.Header._AllUpOnClosing = false;
            this.Header._CanClose = true;
            this.Header._ColorBtn = true;
            this.Header._HeaderText = global::AlneNix.MessageTranslator.TransMsg(4083);
            this.Header.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Header.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnClose,
            this.BtnDo,
            this.Spacer1,
            this.BtnCancel,
            this.Spacer2});
            this.Header.Location = new System.Drawing.Point(0, 0);
            this.Header.Name = "Header";
            this.Header.Size = new System.Drawing.Size(362, 25);
            this.Header.TabIndex = 0;
            this.Header.TabStop = true;
            this.Header.Text = "tHeaderStrp1";
            // 
            // BtnClose
            // 
            this.BtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(23, 22);
            this.BtnClose.Text = "×";
            this.BtnClose.Click += new System.EventHandler(this.On_BtnClose_Click);
            // 
            // BtnDo
            // 
            this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDo.Image = ((System.Drawing.Image)(resources.GetObject("BtnDo.Image")));
            this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDo.Name = "BtnDo";
            this.BtnDo.Size = new System.Drawing.Size(36, 22);
            this.BtnDo.Text = global::AlneNix.MessageTranslator.TransMsg(3852);
            // 
            // Spacer1
            // 
            this.Spacer1.Name = "sp1";
            this.Spacer1.Size = new System.Drawing.Size(16, 22);
            this.Spacer1.Text = "  ";
            // 
            // BtnCancel
            // 
            this.BtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
            this.BtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(72, 22);
            this.BtnCancel.Text = global::AlneNix.MessageTranslator.TransMsg(3770);
            // 
            // Spacer2
            // 
            this.Spacer2.Name = "sp2";
            this.Spacer2.Size = new System.Drawing.Size(16, 22);
            this.Spacer2.Text = "  ";
            // 
            // TransactionPanel
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.Header);
            this.Size = new System.Drawing.Size(364, 129);
            this.SizeChanged += new System.EventHandler(this.DPnl_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.On_VisibleChanged);
            this.Click += new System.EventHandler(this.Dpnl_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.On_FirstPaint);
            this.Enter += new System.EventHandler(this.Dpnl_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.On_DownMove1);
            this.MouseLeave += new System.EventHandler(this.Dpnl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.On_MovingMove1);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.On_UpMove1);
            this.Header.ResumeLayout(false);
            this.Header.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
