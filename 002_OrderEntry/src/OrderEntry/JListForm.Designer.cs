namespace OrderEntry
{
    partial class JListForm
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JListForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TabNum = new System.Windows.Forms.TabPage();
            this.PnlBaseNum = new OrderEntry.SplitPanelControl();
            this.TabMoney = new System.Windows.Forms.TabPage();
            this.PnlBaseMoney = new OrderEntry.SplitPanelControl();
            this.TabOpt = new System.Windows.Forms.TabPage();
            this.PnlBaseOpt = new OrderEntry.SplitPanelControl();
            this.BarKingaku = new OrderEntry.StatefulToolStrip();
            this.BtnKingaku = new System.Windows.Forms.ToolStripButton();
            this.PnlFooter = new System.Windows.Forms.Panel();
            this.GoukeiGrid = new OrderEntry.OrderGrid(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.TabNum.SuspendLayout();
            this.TabMoney.SuspendLayout();
            this.TabOpt.SuspendLayout();
            this.BarKingaku.SuspendLayout();
            this.PnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarKingaku);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarKingaku, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabNum);
            this.TabCntMain.Controls.Add(this.TabMoney);
            this.TabCntMain.Controls.Add(this.TabOpt);
            this.TabCntMain.Controls.SetChildIndex(this.TabOpt, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMoney, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabNum, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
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
            // TabNum
            // 
            this.TabNum.Controls.Add(this.PnlBaseNum);
            this.TabNum.Location = new System.Drawing.Point(4, 22);
            this.TabNum.Name = "TabNum";
            this.TabNum.Padding = new System.Windows.Forms.Padding(3);
            this.TabNum.Size = new System.Drawing.Size(156, 104);
            this.TabNum.TabIndex = 2;
            this.TabNum.Text = AlneNix.MessageTranslator.TransMsg(30052);
            this.TabNum.UseVisualStyleBackColor = true;
            // 
            // PnlBaseNum
            // 
            this.PnlBaseNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseNum.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseNum.Name = "PnlBaseNum";
            this.PnlBaseNum.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseNum.SplitterDistance = 70;
            this.PnlBaseNum.TabIndex = 1;
            // 
            // TabMoney
            // 
            this.TabMoney.Controls.Add(this.PnlBaseMoney);
            this.TabMoney.Location = new System.Drawing.Point(4, 22);
            this.TabMoney.Name = "TabMoney";
            this.TabMoney.Padding = new System.Windows.Forms.Padding(3);
            this.TabMoney.Size = new System.Drawing.Size(156, 104);
            this.TabMoney.TabIndex = 3;
            this.TabMoney.Text = AlneNix.MessageTranslator.TransMsg(32610);
            this.TabMoney.UseVisualStyleBackColor = true;
            // 
            // PnlBaseMoney
            // 
            this.PnlBaseMoney.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseMoney.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseMoney.Name = "PnlBaseMoney";
            this.PnlBaseMoney.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseMoney.SplitterDistance = 70;
            this.PnlBaseMoney.TabIndex = 2;
            // 
            // TabOpt
            // 
            this.TabOpt.Controls.Add(this.PnlBaseOpt);
            this.TabOpt.Location = new System.Drawing.Point(4, 22);
            this.TabOpt.Name = "TabOpt";
            this.TabOpt.Padding = new System.Windows.Forms.Padding(3);
            this.TabOpt.Size = new System.Drawing.Size(156, 104);
            this.TabOpt.TabIndex = 4;
            this.TabOpt.Text = AlneNix.MessageTranslator.TransMsg(32612);
            this.TabOpt.UseVisualStyleBackColor = true;
            // 
            // PnlBaseOpt
            // 
            this.PnlBaseOpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseOpt.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseOpt.Name = "PnlBaseOpt";
            this.PnlBaseOpt.Size = new System.Drawing.Size(150, 98);
            this.PnlBaseOpt.SplitterDistance = 70;
            this.PnlBaseOpt.TabIndex = 3;
            // 
            // BarKingaku
            // 
            this.BarKingaku._AllUpOnClosing = false;
            this.BarKingaku.ClickThrough = false;
            this.BarKingaku.Dock = System.Windows.Forms.DockStyle.None;
            this.BarKingaku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKingaku});
            this.BarKingaku.Location = new System.Drawing.Point(838, 2);
            this.BarKingaku.Name = "BarKingaku";
            this.BarKingaku.Size = new System.Drawing.Size(71, 25);
            this.BarKingaku.TabIndex = 10000;
            this.BarKingaku.Text = "BarKingaku";
            // 
            // BtnKingaku
            // 
            this.BtnKingaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKingaku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnKingaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnKingaku.Image")));
            this.BtnKingaku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKingaku.Name = "BtnKingaku";
            this.BtnKingaku.Size = new System.Drawing.Size(59, 22);
            this.BtnKingaku.Text = AlneNix.MessageTranslator.TransMsg(43819);
            this.BtnKingaku.ToolTipText = AlneNix.MessageTranslator.TransMsg(43820);
            this.BtnKingaku.Click += new System.EventHandler(this.Kingaku_Click);
            // 
            // PnlFooter
            // 
            this.PnlFooter.Controls.Add(this.GoukeiGrid);
            this.PnlFooter.Location = new System.Drawing.Point(411, 349);
            this.PnlFooter.Name = "PnlFooter";
            this.PnlFooter.Size = new System.Drawing.Size(200, 100);
            this.PnlFooter.TabIndex = 47;
            // 
            // GoukeiGrid
            // 
            this.GoukeiGrid.RowAKubu = "";
            this.GoukeiGrid.AllowUserToAddRows = false;
            this.GoukeiGrid.AllowUserToOrderColumns = true;
            this.GoukeiGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
            this.GoukeiGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GoukeiGrid.Code = "";
            this.GoukeiGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GoukeiGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GoukeiGrid.EnableHeadersVisualStyles = false;
            this.GoukeiGrid.FDate = "";
            this.GoukeiGrid.Hand = 0;
            this.GoukeiGrid.Location = new System.Drawing.Point(24, 30);
            this.GoukeiGrid.MultiSelect = false;
            this.GoukeiGrid.Name = "Grid";
            this.GoukeiGrid.RowPEda = 0;
            this.GoukeiGrid.POrder = "";
            this.GoukeiGrid.RowRBan = 0;
            this.GoukeiGrid.RowHeadersWidth = 21;
            this.GoukeiGrid.RowTemplate.Height = 21;
            this.GoukeiGrid.Size = new System.Drawing.Size(159, 40);
            this.GoukeiGrid.TabIndex = 0;
            // 
            // JListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.Add(this.PnlFooter);
            this.Name = "JList";
            this.Text = "JList";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.PnlFooter, 0);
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
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.TabNum.ResumeLayout(false);
            this.TabMoney.ResumeLayout(false);
            this.TabOpt.ResumeLayout(false);
            this.BarKingaku.ResumeLayout(false);
            this.BarKingaku.PerformLayout();
            this.PnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabPage TabNum;
        private OrderEntry.SplitPanelControl PnlBaseNum;
        private System.Windows.Forms.TabPage TabMoney;
        private System.Windows.Forms.TabPage TabOpt;
        private OrderEntry.SplitPanelControl PnlBaseMoney;
        private OrderEntry.SplitPanelControl PnlBaseOpt;
        private OrderEntry.StatefulToolStrip BarKingaku;
        private System.Windows.Forms.ToolStripButton BtnKingaku;
        private System.Windows.Forms.Panel PnlFooter;
        private OrderEntry.OrderGrid GoukeiGrid;
    }
}
