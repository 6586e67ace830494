namespace OrderEntry
{
    partial class AchievementChartForm
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AchievementChartForm));
            this.BarGraph = new OrderEntry.StatefulToolStrip();
            this.BtnDate = new OrderEntry.MacroButton();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblBName = new System.Windows.Forms.ToolStripLabel();
            this.EditBName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnBName = new OrderEntry.MacroButton();
            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarGraph);
            this.PnlHeader.Controls.SetChildIndex(this.BarGraph, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BarGraph
            // 
            this.BarGraph._AllUpOnClosing = false;
            this.BarGraph.Dock = System.Windows.Forms.DockStyle.None;
            this.BarGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDate,
            this.Separator1,
            this.LblBName,
            this.EditBName,
            this.BtnBName});
            this.BarGraph.Location = new System.Drawing.Point(766, 2);
            this.BarGraph.Name = "BarStyle";
            this.BarGraph.Size = new System.Drawing.Size(278, 25);
            this.BarGraph.TabIndex = 50;
            this.BarGraph.Text = "tBar1";
            // 
            // BtnDate
            // 
            this.BtnDate.AccessibleName = "BtnNAUP";
            this.BtnDate.CheckOnClick = true;
            this.BtnDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDate.Image = ((System.Drawing.Image)(resources.GetObject("BtnDate.Image")));
            this.BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDate.Name = "BtnDate";
            this.BtnDate.Size = new System.Drawing.Size(33, 22);
            this.BtnDate.Text = global::AlneNix.MessageTranslator.TransMsg(42714);
            this.BtnDate.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42765);
            this.BtnDate.Click += new System.EventHandler(this.ActMain);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblBName
            // 
            this.LblBName.Name = "LblBName";
            this.LblBName.Size = new System.Drawing.Size(53, 22);
            this.LblBName.Text = global::AlneNix.MessageTranslator.TransMsg(13968);
            // 
            // EditBName
            // 
            this.EditBName.Name = "EditBName";
            this.EditBName.Size = new System.Drawing.Size(120, 25);
            this.EditBName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChKeyDownMain);
            // 
            // BtnBName
            // 
            this.BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
            this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBName.Name = "BtnBName";
            this.BtnBName.Size = new System.Drawing.Size(23, 22);
            this.BtnBName.Text = "toolStripButton1";
            this.BtnBName.Click += new System.EventHandler(this.BtnBNameClick);
            // 
            // AchievementChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "DD_SeisanDaka";
            this.Text = "DD_SeisanDaka";
            this.Controls.SetChildIndex(this.Chart02, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarGraph.ResumeLayout(false);
            this.BarGraph.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private OrderEntry.StatefulToolStrip BarGraph;
        public OrderEntry.MacroButton BtnDate;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripLabel LblBName;
        public System.Windows.Forms.ToolStripTextBox EditBName;
        private OrderEntry.MacroButton BtnBName;
    }
}
