namespace OrderEntry
{
    partial class OrderEntryForm
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.DblPanelHojyo = new OrderEntry.ResizablePanel();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(997, 59);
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
            // DblPanelHojyo
            // 
            this.DblPanelHojyo._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.DblPanelHojyo._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.DblPanelHojyo._CanClose = true;
            this.DblPanelHojyo._DPnlStyle = global::AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelHojyo._HeaderText = global::AlneNix.MessageTranslator.TransMsg(13038);
            this.DblPanelHojyo.BackColor = System.Drawing.SystemColors.Control;
            this.DblPanelHojyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelHojyo.Location = new System.Drawing.Point(401, 94);
            this.DblPanelHojyo.Name = "DblPanelHojyo";
            this.DblPanelHojyo.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.DblPanelHojyo.Size = new System.Drawing.Size(290, 229);
            this.DblPanelHojyo.TabIndex = 37;
            this.DblPanelHojyo.TabStop = true;
            this.DblPanelHojyo.Visible = false;
            // 
            // ASoko
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.Add(this.DblPanelHojyo);
            this.Name = "ASoko";
            this.Text = "ASoko";
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DblPanelHojyo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public OrderEntry.ResizablePanel DblPanelHojyo;
    }
}
