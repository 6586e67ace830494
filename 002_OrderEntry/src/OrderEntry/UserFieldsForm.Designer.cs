using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	partial class UserFieldsForm
	{
		public static UserFieldsForm Instance;
        private IContainer components;
		public StatefulToolStrip BarHeader;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private MacroButton BtnTouroku;
		private SplitContainer SPnl;
		private TreeView TrVw;
        private ToolStripLabel toolStripLabel3;
        private MacroButton BtnCancel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private MacroButton BtnDefault;
        private SplitContainer SPnl2;
        private ContextMenuStrip MenuColor;
        private MacroMenuItem MenuOpenDialog;
        private MacroMenuItem MenuCopyColor;
        private MacroMenuItem CopyColorPaste;
        private MacroMenuItem MenuEraseColor;
        private ToolStripLabel toolStripLabel4;
        private ToolStripLabel toolStripLabel5;
        public MacroButton BtnTitle;
        private TransactionPanel DPanelHelp;
        private TTextBox tBxHelp;
        private Panel PnlHelp;
        private MacroButton BtnHelp;
        private EnhancedGrid FldGrid;
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFieldsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.BarHeader = new StatefulToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.BtnTitle = new MacroButton(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnTouroku = new MacroButton(this.components);
            this.BtnCancel = new MacroButton(this.components);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnDefault = new MacroButton(this.components);
            this.BtnHelp = new MacroButton(this.components);
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.SPnl = new System.Windows.Forms.SplitContainer();
            this.TrVw = new System.Windows.Forms.TreeView();
            this.SPnl2 = new System.Windows.Forms.SplitContainer();
            this.FldGrid = new EnhancedGrid();
            this.MenuColor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuOpenDialog = new MacroMenuItem(this.components);
            this.MenuCopyColor = new MacroMenuItem(this.components);
            this.CopyColorPaste = new MacroMenuItem(this.components);
            this.MenuEraseColor = new MacroMenuItem(this.components);
            this.DPanelHelp = new TransactionPanel();
            this.PnlHelp = new System.Windows.Forms.Panel();
            this.tBxHelp = new TTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.BarHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnl)).BeginInit();
            this.SPnl.Panel1.SuspendLayout();
            this.SPnl.Panel2.SuspendLayout();
            this.SPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnl2)).BeginInit();
            this.SPnl2.Panel1.SuspendLayout();
            this.SPnl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FldGrid)).BeginInit();
            this.MenuColor.SuspendLayout();
            this.DPanelHelp.SuspendLayout();
            this.PnlHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarHeader
            // 
            this.BarHeader._AllUpOnClosing = true;
            this.BarHeader.ClickThrough = false;
            this.BarHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.BtnTitle,
            this.toolStripLabel2,
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.BtnTouroku,
            this.BtnCancel,
            this.toolStripSeparator2,
            this.BtnDefault,
            this.BtnHelp,
            this.toolStripLabel4,
            this.toolStripLabel5});
            this.BarHeader.Location = new System.Drawing.Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new System.Drawing.Size(868, 25);
            this.BarHeader.TabIndex = 23;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel3.Text = " ";
            // 
            // BtnTitle
            // 
            this.BtnTitle._WriteSelectedRows = true;
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            this.BtnTitle.Image = ((System.Drawing.Image)(resources.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(155, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(44789);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel2.Text = " ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnTouroku
            // 
            this.BtnTouroku._WriteSelectedRows = true;
            this.BtnTouroku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnTouroku.Image = ((System.Drawing.Image)(resources.GetObject("BtnTouroku.Image")));
            this.BtnTouroku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTouroku.Name = "BtnTouroku";
            this.BtnTouroku.Size = new System.Drawing.Size(35, 22);
            this.BtnTouroku.Text = MessageTranslator.TransMsg(27);
            this.BtnTouroku.ToolTipText = MessageTranslator.TransMsg(29204);
            this.BtnTouroku.Click += new System.EventHandler(this.Toroku);
            // 
            // BtnCancel
            // 
            this.BtnCancel._WriteSelectedRows = true;
            this.BtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
            this.BtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(57, 22);
            this.BtnCancel.Text = MessageTranslator.TransMsg(3770);
            this.BtnCancel.Click += new System.EventHandler(this.Back_user_field);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnDefault
            // 
            this.BtnDefault._WriteSelectedRows = true;
            this.BtnDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDefault.Image = ((System.Drawing.Image)(resources.GetObject("BtnDefault.Image")));
            this.BtnDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.Size = new System.Drawing.Size(78, 22);
            this.BtnDefault.Text = MessageTranslator.TransMsg(29208);
            this.BtnDefault.Click += new System.EventHandler(this.Del_user_field);
            // 
            // BtnHelp
            // 
            this.BtnHelp._WriteSelectedRows = true;
            this.BtnHelp.CheckOnClick = true;
            this.BtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("BtnHelp.Image")));
            this.BtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHelp.Name = "BtnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(23, 22);
            this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(40, 22);
            this.toolStripLabel4.Text = "           ";
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(40, 22);
            this.toolStripLabel5.Text = "           ";
            // 
            // SPnl
            // 
            this.SPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SPnl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SPnl.Location = new System.Drawing.Point(35, 28);
            this.SPnl.Name = "SPnl";
            // 
            // SPnl.Panel1
            // 
            this.SPnl.Panel1.Controls.Add(this.TrVw);
            // 
            // SPnl.Panel2
            // 
            this.SPnl.Panel2.Controls.Add(this.SPnl2);
            this.SPnl.Size = new System.Drawing.Size(770, 497);
            this.SPnl.SplitterDistance = 200;
            this.SPnl.TabIndex = 25;
            // 
            // TrVw
            // 
            this.TrVw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrVw.Location = new System.Drawing.Point(0, 0);
            this.TrVw.Name = "TrVw";
            this.TrVw.Size = new System.Drawing.Size(200, 497);
            this.TrVw.TabIndex = 0;
            this.TrVw.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TrVwAfterSelect);
            // 
            // SPnl2
            // 
            this.SPnl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SPnl2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.SPnl2.IsSplitterFixed = true;
            this.SPnl2.Location = new System.Drawing.Point(0, 0);
            this.SPnl2.Name = "SPnl2";
            this.SPnl2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SPnl2.Panel1
            // 
            this.SPnl2.Panel1.Controls.Add(this.DPanelHelp);
            this.SPnl2.Panel1.Controls.Add(this.FldGrid);
            this.SPnl2.Panel2.AutoScroll = true;
            this.SPnl2.Panel2.Enabled = false;
            this.SPnl2.Size = new System.Drawing.Size(566, 497);
            this.SPnl2.SplitterDistance = 235;
            this.SPnl2.TabIndex = 25;
            // 
            // FldGrid
            // 
            this.FldGrid.AllowUserToAddRows = false;
            this.FldGrid.AllowUserToOrderColumns = true;
            this.FldGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237))))); // #d1e0ed から転記
            this.FldGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.FldGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FldGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FldGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.FldGrid.EnableHeadersVisualStyles = false;
            this.FldGrid.Location = new System.Drawing.Point(0, 0);
            this.FldGrid.MultiSelect = false;
            this.FldGrid.Name = "FldGrid";
            this.FldGrid.RowHeadersWidth = 21;
            this.FldGrid.RowTemplate.Height = 21;
            this.FldGrid.Size = new System.Drawing.Size(566, 235);
            this.FldGrid.TabIndex = 24;
            this.FldGrid.SizeChanged += new System.EventHandler(this.FldGrid_SizeChanged);
            // 
            // MenuColor
            // 
            this.MenuColor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOpenDialog,
            this.MenuCopyColor,
            this.CopyColorPaste,
            this.MenuEraseColor});
            this.MenuColor.Name = "MenuColor";
            this.MenuColor.Size = new System.Drawing.Size(188, 92);
            // 
            // MenuOpenDialog
            // 
            this.MenuOpenDialog.Name = "MenuOpenDialog";
            this.MenuOpenDialog.Size = new System.Drawing.Size(187, 22);
            this.MenuOpenDialog.Text = MessageTranslator.TransMsg(29219);
            // 
            // MenuCopyColor
            // 
            this.MenuCopyColor.Name = "MenuCopyColor";
            this.MenuCopyColor.Size = new System.Drawing.Size(187, 22);
            this.MenuCopyColor.Text = MessageTranslator.TransMsg(41025);
            // 
            // CopyColorPaste
            // 
            this.CopyColorPaste.Name = "CopyColorPaste";
            this.CopyColorPaste.Size = new System.Drawing.Size(187, 22);
            this.CopyColorPaste.Text = MessageTranslator.TransMsg(41026);
            // 
            // MenuEraseColor
            // 
            this.MenuEraseColor.Name = "MenuEraseColor";
            this.MenuEraseColor.Size = new System.Drawing.Size(187, 22);
            this.MenuEraseColor.Text = MessageTranslator.TransMsg(29220);
            // 
            // DPanelHelp
            // 
            this.DPanelHelp._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DPanelHelp._BtnDoText = MessageTranslator.TransMsg(3988);
            this.DPanelHelp._CanClose = true;
            this.DPanelHelp._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DPanelHelp._HeaderText = MessageTranslator.TransMsg(3865);
            this.DPanelHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DPanelHelp.Controls.Add(this.PnlHelp);
            this.DPanelHelp.Location = new System.Drawing.Point(201, 31);
            this.DPanelHelp.MinimumSize = new System.Drawing.Size(100, 28);
            this.DPanelHelp.Name = "DPanelHelp";
            this.DPanelHelp.OriginalHeight = 0;
            this.DPanelHelp.Size = new System.Drawing.Size(843, 466);
            this.DPanelHelp.TabIndex = 26;
            this.DPanelHelp.TabStop = true;
            this.DPanelHelp.Visible = false;
            // 
            // PnlHelp
            // 
            this.PnlHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlHelp.Controls.Add(this.tBxHelp);
            this.PnlHelp.Location = new System.Drawing.Point(0, 29);
            this.PnlHelp.Name = "PnlHelp";
            this.PnlHelp.Size = new System.Drawing.Size(841, 435);
            this.PnlHelp.TabIndex = 1;
            // 
            // tBxHelp
            // 
            this.tBxHelp.BackColor = System.Drawing.Color.White;
            this.tBxHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tBxHelp.Location = new System.Drawing.Point(0, 0);
            this.tBxHelp.Multiline = true;
            this.tBxHelp.Name = "tBxHelp";
            this.tBxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tBxHelp.Size = new System.Drawing.Size(841, 435);
            this.tBxHelp.TabIndex = 0;
            // 
            // UserFieldsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(952, 593);
            this.Controls.Add(this.SPnl);
            this.Controls.Add(this.BarHeader);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "EnvUserFields";
            this.Text = "EnvUserFields";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Controls.SetChildIndex(this.BarHeader, 0);
            this.Controls.SetChildIndex(this.SPnl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            this.SPnl.Panel1.ResumeLayout(false);
            this.SPnl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SPnl)).EndInit();
            this.SPnl.ResumeLayout(false);
            this.SPnl2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SPnl2)).EndInit();
            this.SPnl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FldGrid)).EndInit();
            this.MenuColor.ResumeLayout(false);
            this.DPanelHelp.ResumeLayout(false);
            this.DPanelHelp.PerformLayout();
            this.PnlHelp.ResumeLayout(false);
            this.PnlHelp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
