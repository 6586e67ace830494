using System;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
    partial class OutstandingChartForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutstandingChartForm));
            this.BarStyle = new StatefulToolStrip();
            this.BtnDate = new MacroButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnEma = new MacroButton();
            this.BtnKuriage = new MacroButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnNAUP = new MacroButton();
            this.BtnFDate = new MacroButton();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblBName = new System.Windows.Forms.ToolStripLabel();
            this.EditBName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnBName = new MacroButton();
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
            this.BarStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarStyle);
            this.PnlHeader.Controls.SetChildIndex(this.BarStyle, 0);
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
            // BarStyle
            // 
            this.BarStyle._AllUpOnClosing = false;
            this.BarStyle.Dock = System.Windows.Forms.DockStyle.None;
            this.BarStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDate,
            this.toolStripButton1,
            this.BtnEma,
            this.BtnKuriage,
            this.toolStripButton2,
            this.BtnNAUP,
            this.BtnFDate,
            this.Separator1,
            this.LblBName,
            this.EditBName,
            this.BtnBName});
            this.BarStyle.Location = new System.Drawing.Point(759, 2);
            this.BarStyle.Name = "BarStyle";
            this.BarStyle.Size = new System.Drawing.Size(638, 25);
            this.BarStyle.TabIndex = 20;
            this.BarStyle.Text = "tBar1";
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
            this.BtnDate.Text = MessageTranslator.TransMsg(42714);
            this.BtnDate.ToolTipText = MessageTranslator.TransMsg(42817);
            this.BtnDate.Click += new System.EventHandler(this.Btn);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripSeparator1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnEma
            // 
            this.BtnEma.AccessibleName = "BtnNAUP";
            this.BtnEma.CheckOnClick = true;
            this.BtnEma.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnEma.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnEma.Image = ((System.Drawing.Image)(resources.GetObject("BtnEma.Image")));
            this.BtnEma.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnEma.Name = "BtnEma";
            this.BtnEma.Size = new System.Drawing.Size(45, 22);
            this.BtnEma.Text = MessageTranslator.TransMsg(3233);
            this.BtnEma.ToolTipText = MessageTranslator.TransMsg(42818);
            this.BtnEma.Click += new System.EventHandler(this.Btn);
            // 
            // BtnKuriage
            // 
            this.BtnKuriage.AccessibleName = "BtnNAUP";
            this.BtnKuriage.CheckOnClick = true;
            this.BtnKuriage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKuriage.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnKuriage.Image = ((System.Drawing.Image)(resources.GetObject("BtnKuriage.Image")));
            this.BtnKuriage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKuriage.Name = "BtnKuriage";
            this.BtnKuriage.Size = new System.Drawing.Size(33, 22);
            this.BtnKuriage.Text = MessageTranslator.TransMsg(42819);
            this.BtnKuriage.ToolTipText = MessageTranslator.TransMsg(42820);
            this.BtnKuriage.Click += new System.EventHandler(this.Btn);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripSeparator2";
            this.toolStripButton2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnNAUP
            // 
            this.BtnNAUP.AccessibleName = "Btn2NAUP";
            this.BtnNAUP.CheckOnClick = true;
            this.BtnNAUP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNAUP.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNAUP.Image = ((System.Drawing.Image)(resources.GetObject("BtnFDate.Image")));
            this.BtnNAUP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNAUP.Name = "BtnFDate";
            this.BtnNAUP.Size = new System.Drawing.Size(74, 22);
            this.BtnNAUP.Text = MessageTranslator.TransMsg(42821);
            this.BtnNAUP.ToolTipText = MessageTranslator.TransMsg(42822);
            this.BtnNAUP.Click += new System.EventHandler(this.Btn);
            // 
            // BtnFDate
            // 
            this.BtnFDate.AccessibleName = "Btn2NAUP";
            this.BtnFDate.CheckOnClick = true;
            this.BtnFDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnFDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnFDate.Image = ((System.Drawing.Image)(resources.GetObject("BtnNDate.Image")));
            this.BtnFDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnFDate.Name = "BtnNDate";
            this.BtnFDate.Size = new System.Drawing.Size(74, 22);
            this.BtnFDate.Text = MessageTranslator.TransMsg(42823);
            this.BtnFDate.ToolTipText = MessageTranslator.TransMsg(42824);
            this.BtnFDate.Click += new System.EventHandler(this.Btn);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblBName
            // 
            this.LblBName.Name = "LblBName";
            this.LblBName.Size = new System.Drawing.Size(95, 22);
            this.LblBName.Text = MessageTranslator.TransMsg(42825);
            // 
            // EditBName
            // 
            this.EditBName.Name = "EditBName";
            this.EditBName.Size = new System.Drawing.Size(200, 25);
            this.EditBName.KeyDown += this.OnKeyDown;
            // 
            // BtnBName
            // 
            this.BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
            this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBName.Name = "BtnBName";
            this.BtnBName.Size = new System.Drawing.Size(23, 22);
            this.BtnBName.Text = "toolStripButton1";
            this.BtnBName.Click += this.BtnBName_Click;
            // 
            // DD_Shincp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "DD_ShincP";
            this.Text = "DD_Shincp";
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
            this.BarStyle.ResumeLayout(false);
            this.BarStyle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private StatefulToolStrip BarStyle;
        public MacroButton BtnDate;
        private ToolStripSeparator toolStripButton1;
        private MacroButton BtnEma;
        private MacroButton BtnKuriage;
        private ToolStripSeparator toolStripButton2;
        private MacroButton BtnNAUP;
        private MacroButton BtnFDate;
        private ToolStripSeparator Separator1;
        private ToolStripLabel LblBName;
        private ToolStripTextBox EditBName;
        private MacroButton BtnBName;
    }
}
