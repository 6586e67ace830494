using System;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
    partial class ProfitRateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfitRateForm));
            this.BarStyle = new StatefulToolStrip();
            this.BtnDate = new MacroButton();
            this.BtnDateMan = new MacroButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnVendor = new MacroButton();
            this.BtnWMan = new MacroButton();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblBName = new System.Windows.Forms.ToolStripLabel();
            this.EditBName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnBName = new MacroButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LblMName = new System.Windows.Forms.ToolStripLabel();
            this.EditMName = new System.Windows.Forms.ToolStripTextBox();
            this.BtnMName = new MacroButton();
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
            this.BtnDateMan,
            this.toolStripSeparator2,
            this.BtnVendor,
            this.BtnWMan,
            this.Separator1,
            this.LblBName,
            this.EditBName,
            this.BtnBName,
            this.toolStripSeparator1,
            this.LblMName,
            this.EditMName,
            this.BtnMName});
            this.BarStyle.Location = new System.Drawing.Point(766, 2);
            this.BarStyle.Name = "BarStyle";
            this.BarStyle.Size = new System.Drawing.Size(743, 25);
            this.BarStyle.TabIndex = 49;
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
            this.BtnDate.Size = new System.Drawing.Size(93, 22);
            this.BtnDate.Text = MessageTranslator.TransMsg(42766);
            this.BtnDate.ToolTipText = MessageTranslator.TransMsg(42765);
            this.BtnDate.Click += new System.EventHandler(this.BtnOnClick);
            // 
            // BtnDateMan
            // 
            this.BtnDateMan.AccessibleName = "BtnNAUP";
            this.BtnDateMan.CheckOnClick = true;
            this.BtnDateMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDateMan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDateMan.Image = ((System.Drawing.Image)(resources.GetObject("BtnDateMan.Image")));
            this.BtnDateMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDateMan.Name = "BtnDateMan";
            this.BtnDateMan.Size = new System.Drawing.Size(81, 22);
            this.BtnDateMan.Text = MessageTranslator.TransMsg(42767);
            this.BtnDateMan.ToolTipText = MessageTranslator.TransMsg(42765);
            this.BtnDateMan.Click += new System.EventHandler(this.BtnOnClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnVendor
            // 
            this.BtnVendor.AccessibleName = "BtnNAUP";
            this.BtnVendor.CheckOnClick = true;
            this.BtnVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnVendor.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnVendor.Image = ((System.Drawing.Image)(resources.GetObject("BtnVendor.Image")));
            this.BtnVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnVendor.Name = "BtnVendor";
            this.BtnVendor.Size = new System.Drawing.Size(69, 22);
            this.BtnVendor.Text = MessageTranslator.TransMsg(30748);
            this.BtnVendor.ToolTipText = MessageTranslator.TransMsg(42795);
            this.BtnVendor.Click += new System.EventHandler(this.BtnOnClick);
            // 
            // BtnWMan
            // 
            this.BtnWMan.AccessibleName = "BtnNAUP";
            this.BtnWMan.CheckOnClick = true;
            this.BtnWMan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWMan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnWMan.Image = ((System.Drawing.Image)(resources.GetObject("BtnWMan.Image")));
            this.BtnWMan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWMan.Name = "BtnWMan";
            this.BtnWMan.Size = new System.Drawing.Size(57, 22);
            this.BtnWMan.Text = MessageTranslator.TransMsg(42770);
            this.BtnWMan.ToolTipText = MessageTranslator.TransMsg(42795);
            this.BtnWMan.Click += new System.EventHandler(this.BtnOnClick);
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
            this.LblBName.Text = MessageTranslator.TransMsg(13968);
            // 
            // EditBName
            // 
            this.EditBName.Name = "EditBName";
            this.EditBName.Size = new System.Drawing.Size(120, 25);
            this.EditBName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnOnKeyDown);
            // 
            // BtnBName
            // 
            this.BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
            this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnBName.Name = "BtnBName";
            this.BtnBName.Size = new System.Drawing.Size(23, 22);
            this.BtnBName.Text = "toolStripButton1";
            this.BtnBName.Click += new System.EventHandler(this.BtnBName_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LblMName
            // 
            this.LblMName.Name = "LblMName";
            this.LblMName.Size = new System.Drawing.Size(41, 22);
            this.LblMName.Text = MessageTranslator.TransMsg(42773);
            // 
            // EditMName
            // 
            this.EditMName.Name = "EditMName";
            this.EditMName.Size = new System.Drawing.Size(120, 25);
            this.EditMName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnOnKeyDown);
            // 
            // BtnMName
            // 
            this.BtnMName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnMName.Image = ((System.Drawing.Image)(resources.GetObject("BtnMName.Image")));
            this.BtnMName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMName.Name = "BtnMName";
            this.BtnMName.Size = new System.Drawing.Size(23, 22);
            this.BtnMName.Text = "toolStripButton1";
            this.BtnMName.Click += new System.EventHandler(this.BtnMName_Click);
            // 
            // ProfitRateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "DD_Nouritu";
            this.Text = "DD_Nouritu";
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

        public static System.Type FormType = typeof(ProfitRateForm);

        public struct ChartItem
        {
            private int _No;
            public int No { get { return _No; } set { _No = value; } }

            private string _Name;
            public string Name { get { return _Name; } set { _Name = value; } }

            private string _Code;
            public string Code { get { return _Code; } set { _Code = value; } }
        }

        private StatefulToolStrip BarStyle;
        public MacroButton BtnDate;
        private MacroButton BtnVendor;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripLabel LblBName;
        public System.Windows.Forms.ToolStripTextBox EditBName;
        private MacroButton BtnBName;
        private MacroButton BtnWMan;
        private MacroButton BtnMName;
        private System.Windows.Forms.ToolStripLabel LblMName;
        public System.Windows.Forms.ToolStripTextBox EditMName;
        public MacroButton BtnDateMan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
