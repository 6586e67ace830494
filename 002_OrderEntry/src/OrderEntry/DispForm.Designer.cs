namespace OrderEntry
{
    public partial class DispForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private EnhancedGrid dgv;

        private StatefulToolStrip BarLink;
        private MacroButton BtnHanei;
        private MacroButton BtnDouki;
        private MacroButton BtnChousei;
        private MacroButton BtnGyakuten;
        private MacroButton BtnToday;
        private System.Windows.Forms.PictureBox DragBar;


        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispForm));
            this.dgv = new EnhancedGrid();
            this.BarLink = new StatefulToolStrip();
            this.BtnHanei = new MacroButton(this.components);
            this.BtnDouki = new MacroButton(this.components);
            this.BtnChousei = new MacroButton(this.components);
            this.BtnGyakuten = new MacroButton(this.components);
            this.BtnToday = new MacroButton(this.components);
            this.DragBar = new System.Windows.Forms.PictureBox();
            this.dPnlPDate = new TransactionPanel();
            this.BtnModosu = new MacroButton2();
            this.BtnMigi = new MacroButton2();
            this.CalePDate = new System.Windows.Forms.MonthCalendar();
            this.BtnLeft = new MacroButton2();
            this.MenuSub = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuChangePDate = new MacroMenuItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.BarLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DragBar)).BeginInit();
            this.dPnlPDate.SuspendLayout();
            this.MenuSub.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarLink);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarLink, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.SelectedIndexChanged += new System.EventHandler(this.On_TabCntMain_SelectedIndexChanged);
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
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font( "MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgv.EnableHeadersVisualStyles = false;
            this.dgv.Location = new System.Drawing.Point(429, 257);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 21;
            this.dgv.RowTemplate.Height = 21;
            this.dgv.Size = new System.Drawing.Size(139, 84);
            this.dgv.TabIndex = 42;
            this.dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler( this.dgv_CellPainting);
            // 
            // BarLink
            // 
            this.BarLink._AllUpOnClosing = false;
            this.BarLink.ClickThrough = false;
            this.BarLink.Dock = System.Windows.Forms.DockStyle.None;
            this.BarLink.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnHanei,
            this.BtnDouki,
            this.BtnChousei,
            this.BtnGyakuten,
            this.BtnToday});
            this.BarLink.Location = new System.Drawing.Point(657, 2);
            this.BarLink.Name = "BarLink";
            this.BarLink.Size = new System.Drawing.Size(319, 25);
            this.BarLink.TabIndex = 43;
            this.BarLink.Text = "BarLink";
            // 
            // BtnHanei
            // 
            this.BtnHanei._WriteSelectedRows = true;
            this.BtnHanei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHanei.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnHanei.Image = ((System.Drawing.Image)(resources.GetObject( "BtnHanei.Image")));
            this.BtnHanei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHanei.Name = "BtnHanei";
            this.BtnHanei.Size = new System.Drawing.Size(35, 22);
            this.BtnHanei.Text = AlneNix.MessageTranslator.TransMsg(7098);
            this.BtnHanei.ToolTipText = AlneNix.MessageTranslator.TransMsg(33463);
            this.BtnHanei.Click += new System.EventHandler(this.On_BtnKanriHanei_Click);
            // 
            // BtnDouki
            // 
            this.BtnDouki._WriteSelectedRows = true;
            this.BtnDouki.AccessibleName = "Renkei";
            this.BtnDouki.CheckOnClick = true;
            this.BtnDouki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDouki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDouki.Image = ((System.Drawing.Image)(resources.GetObject( "BtnDouki.Image")));
            this.BtnDouki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDouki.Name = "BtnDouki";
            this.BtnDouki.Size = new System.Drawing.Size(71, 22);
            this.BtnDouki.Text = AlneNix.MessageTranslator.TransMsg(30743);
            this.BtnDouki.ToolTipText = AlneNix.MessageTranslator.TransMsg(35994);
            // 
            // BtnChousei
            // 
            this.BtnChousei._WriteSelectedRows = true;
            this.BtnChousei.AccessibleName = "Renkei";
            this.BtnChousei.Checked = true;
            this.BtnChousei.CheckOnClick = true;
            this.BtnChousei.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnChousei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnChousei.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnChousei.Image = ((System.Drawing.Image)(resources.GetObject( "BtnChousei.Image")));
            this.BtnChousei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnChousei.Name = "BtnChousei";
            this.BtnChousei.Size = new System.Drawing.Size(59, 22);
            this.BtnChousei.Text = AlneNix.MessageTranslator.TransMsg(35995);
            this.BtnChousei.ToolTipText = AlneNix.MessageTranslator.TransMsg(36199);
            // 
            // BtnGyakuten
            // 
            this.BtnGyakuten._WriteSelectedRows = true;
            this.BtnGyakuten.AccessibleName = "Renkei";
            this.BtnGyakuten.CheckOnClick = true;
            this.BtnGyakuten.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnGyakuten.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnGyakuten.Image = ((System.Drawing.Image)(resources.GetObject( "BtnGyakuten.Image")));
            this.BtnGyakuten.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGyakuten.Name = "BtnGyakuten";
            this.BtnGyakuten.Size = new System.Drawing.Size(107, 22);
            this.BtnGyakuten.Text = AlneNix.MessageTranslator.TransMsg(30744);
            this.BtnGyakuten.ToolTipText = AlneNix.MessageTranslator.TransMsg(35997);
            // 
            // BtnToday
            // 
            this.BtnToday._WriteSelectedRows = true;
            this.BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnToday.Image = ((System.Drawing.Image)(resources.GetObject("BtnToday.Image" )));
            this.BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnToday.Name = "BtnToday";
            this.BtnToday.Size = new System.Drawing.Size(35, 22);
            this.BtnToday.Text = AlneNix.MessageTranslator.TransMsg(4887);
            this.BtnToday.Click += new System.EventHandler(this.ToolStripButton2_Click);
            // 
            // DragBar
            // 
            this.DragBar.Location = new System.Drawing.Point(68, 93);
            this.DragBar.Name = "DragBar";
            this.DragBar.Size = new System.Drawing.Size(30, 40);
            this.DragBar.TabIndex = 43;
            this.DragBar.TabStop = false;
            // 
            // dPnlPDate
            // 
            this.dPnlPDate._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.dPnlPDate._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.dPnlPDate._CanClose = true;
            this.dPnlPDate._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.dPnlPDate._HeaderText = AlneNix.MessageTranslator.TransMsg(36007);
            this.dPnlPDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlPDate.Controls.Add(this.BtnModosu);
            this.dPnlPDate.Controls.Add(this.BtnMigi);
            this.dPnlPDate.Controls.Add(this.CalePDate);
            this.dPnlPDate.Controls.Add(this.BtnLeft);
            this.dPnlPDate.Location = new System.Drawing.Point(566, 44);
            this.dPnlPDate.MinimumSize = new System.Drawing.Size(100, 100);
            this.dPnlPDate.Name = "dPnlPDate";
            this.dPnlPDate.OriginalHeight = 0;
            this.dPnlPDate.OriginalWidth = 0;
            this.dPnlPDate.Size = new System.Drawing.Size(220, 241);
            this.dPnlPDate.TabIndex = 102;
            this.dPnlPDate.Visible = false;
            // 
            // BtnModosu
            // 
            this.BtnModosu.Location = new System.Drawing.Point(71, 197);
            this.BtnModosu.Name = "BtnModosu";
            this.BtnModosu.Size = new System.Drawing.Size(75, 23);
            this.BtnModosu.TabIndex = 3;
            this.BtnModosu.Text = AlneNix.MessageTranslator.TransMsg(3770);
            this.BtnModosu.UseVisualStyleBackColor = true;
            this.BtnModosu.Click += new System.EventHandler(this.BtnModosu_Click);
            // 
            // BtnMigi
            // 
            this.BtnMigi.Image = global::BRABERIO.Properties.Resources.Migi;
            this.BtnMigi.Location = new System.Drawing.Point(148, 197);
            this.BtnMigi.Name = "BtnMigi";
            this.BtnMigi.Size = new System.Drawing.Size(60, 23);
            this.BtnMigi.TabIndex = 4;
            this.BtnMigi.UseVisualStyleBackColor = true;
            this.BtnMigi.Click += new System.EventHandler(this.On_BtnKizonN_Click);
            // 
            // CalePDate
            // 
            this.CalePDate.Location = new System.Drawing.Point(9, 32);
            this.CalePDate.Name = "CalePDate";
            this.CalePDate.TabIndex = 1;
            // 
            // BtnLeft
            // 
            this.BtnLeft.Image = global::BRABERIO.Properties.Resources.Hidari;
            this.BtnLeft.Location = new System.Drawing.Point(9, 197);
            this.BtnLeft.Name = "BtnLeft";
            this.BtnLeft.Size = new System.Drawing.Size(60, 23);
            this.BtnLeft.TabIndex = 2;
            this.BtnLeft.UseVisualStyleBackColor = true;
            this.BtnLeft.Click += new System.EventHandler(this.On_BtnKizonN_Click);
            // 
            // MenuSub
            // 
            this.MenuSub.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuChangePDate});
            this.MenuSub.Name = "MenuSub";
            this.MenuSub.Size = new System.Drawing.Size(177, 26);
            // 
            // MenuChangePDate
            // 
            this.MenuChangePDate.Name = "MenuChangePDate";
            this.MenuChangePDate.Size = new System.Drawing.Size(176, 22);
            this.MenuChangePDate.Text = AlneNix.MessageTranslator.TransMsg(36007);
            this.MenuChangePDate.Click += new System.EventHandler(this.MenuChangePDate_Click);
            // 
            // DispForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1130, 599);
            this.Controls.Add(this.dPnlPDate);
            this.Controls.Add(this.DragBar);
            this.Controls.Add(this.dgv);
            this.Name = "PGntCrt";
            this.Text = "PGntCrt";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TX01_FormClosing);
            this.Controls.SetChildIndex(this.dgv, 0);
            this.Controls.SetChildIndex(this.DragBar, 0);
            this.Controls.SetChildIndex(this.dPnlPDate, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.BarLink.ResumeLayout(false);
            this.BarLink.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DragBar)).EndInit();
            this.dPnlPDate.ResumeLayout(false);
            this.dPnlPDate.PerformLayout();
            this.MenuSub.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public TransactionPanel dPnlPDate;
        private MacroButton2 BtnModosu;
        private MacroButton2 BtnMigi;
        private System.Windows.Forms.MonthCalendar CalePDate;
        private MacroButton2 BtnLeft;
        private System.Windows.Forms.ContextMenuStrip MenuSub;
        private MacroMenuItem MenuChangePDate;
    }
}
