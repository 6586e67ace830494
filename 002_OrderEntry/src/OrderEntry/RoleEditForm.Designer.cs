using System.ComponentModel;
using AlneNix;

namespace OrderEntry {
    partial class RoleEditForm {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        
        private IContainer components = null;
        
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleEditForm));
            this.pnlFunc = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTVHeader = new System.Windows.Forms.Panel();
            this.pnlFMHeader = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnRoleDel = new OrderEntry.MacroButton2();
            this.BtnRoleNew = new OrderEntry.MacroButton2();
            this.BtnRoleMod = new OrderEntry.MacroButton2();
            this.EdtSearch = new OrderEntry.TextBoxWithButton();
            this.pnlTVBase = new System.Windows.Forms.Panel();
            this.TVFuncs = new OrderEntry.MacroTreeView();
            this.Grid = new OrderEntry.EnhancedGrid();
            this.BarBase = new OrderEntry.StatefulToolStrip();
            this.BtnTitle = new OrderEntry.MacroButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.BtnTreeSwitch = new OrderEntry.MacroButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.BtnDo = new OrderEntry.MacroButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.btnHyouji = new OrderEntry.MacroButton();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.pnlFunc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlTVHeader.SuspendLayout();
            this.pnlFMHeader.SuspendLayout();
            this.pnlTVBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.BarBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFunc
            // 
            this.pnlFunc.Controls.Add(this.splitContainer1);
            this.pnlFunc.Location = new System.Drawing.Point(69, 45);
            this.pnlFunc.Name = "pnlFunc";
            this.pnlFunc.Size = new System.Drawing.Size(511, 405);
            this.pnlFunc.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1.SizeChanged += new System.EventHandler(this.CalcForJobbleTop);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.Grid);
            this.splitContainer1.Size = new System.Drawing.Size(511, 405);
            this.splitContainer1.SplitterDistance = 210;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlTVHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.EdtSearch, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlTVBase, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(210, 405);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnlTVHeader
            // 
            this.pnlTVHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTVHeader.Controls.Add(this.pnlFMHeader);
            this.pnlTVHeader.Controls.Add(this.BtnRoleDel);
            this.pnlTVHeader.Controls.Add(this.BtnRoleNew);
            this.pnlTVHeader.Controls.Add(this.BtnRoleMod);
            this.pnlTVHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTVHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlTVHeader.Name = "pnlTVHeader";
            this.pnlTVHeader.Size = new System.Drawing.Size(204, 199);
            this.pnlTVHeader.TabIndex = 0;
            // 
            // pnlFMHeader
            // 
            this.pnlFMHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFMHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFMHeader.Controls.Add(this.label9);
            this.pnlFMHeader.Controls.Add(this.label8);
            this.pnlFMHeader.Controls.Add(this.label7);
            this.pnlFMHeader.Controls.Add(this.label3);
            this.pnlFMHeader.Controls.Add(this.label6);
            this.pnlFMHeader.Controls.Add(this.label4);
            this.pnlFMHeader.Controls.Add(this.label2);
            this.pnlFMHeader.Controls.Add(this.label1);
            this.pnlFMHeader.Location = new System.Drawing.Point(18, 100);
            this.pnlFMHeader.Name = "panel1";
            this.pnlFMHeader.Size = new System.Drawing.Size(167, 78);
            this.pnlFMHeader.TabIndex = 6;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label9.Location = new System.Drawing.Point(35, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 12);
            this.label9.TabIndex = 11;
            this.label9.Text = MessageTranslator.TransMsg(29280);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label8.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label8.Location = new System.Drawing.Point(12, 40);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "N";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label7.Location = new System.Drawing.Point(12, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 12);
            this.label7.TabIndex = 9;
            this.label7.Text = "R";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label3.Location = new System.Drawing.Point(35, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = MessageTranslator.TransMsg(29281);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label6.Location = new System.Drawing.Point(12, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "W";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label4.Location = new System.Drawing.Point(6, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = MessageTranslator.TransMsg(16096);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label2.Location = new System.Drawing.Point(35, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = MessageTranslator.TransMsg(29282);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label1.Location = new System.Drawing.Point(35, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = MessageTranslator.TransMsg(29283);
            // 
            // BtnRoleDel
            // 
            this.BtnRoleDel.Location = new System.Drawing.Point(18, 38);
            this.BtnRoleDel.Name = "BtnRoleDel";
            this.BtnRoleDel.Size = new System.Drawing.Size(167, 23);
            this.BtnRoleDel.TabIndex = 1;
            this.BtnRoleDel.Text = MessageTranslator.TransMsg(29284);
            this.BtnRoleDel.UseVisualStyleBackColor = true;
            this.BtnRoleDel.Click += new System.EventHandler(this.btnJyogai2_Click);
            // 
            // BtnRoleNew
            // 
            this.BtnRoleNew.Location = new System.Drawing.Point(18, 11);
            this.BtnRoleNew.Name = "BtnRoleNew";
            this.BtnRoleNew.Size = new System.Drawing.Size(167, 23);
            this.BtnRoleNew.TabIndex = 0;
            this.BtnRoleNew.Text = MessageTranslator.TransMsg(29285);
            this.BtnRoleNew.UseVisualStyleBackColor = true;
            this.BtnRoleNew.Click += new System.EventHandler(this.btnJyogai_Click);
            // 
            // BtnRoleMod
            // 
            this.BtnRoleMod.Location = new System.Drawing.Point(18, 65);
            this.BtnRoleMod.Name = "BtnRoleMod";
            this.BtnRoleMod.Size = new System.Drawing.Size(167, 23);
            this.BtnRoleMod.TabIndex = 2;
            this.BtnRoleMod.Text = MessageTranslator.TransMsg(43975);
            this.BtnRoleMod.UseVisualStyleBackColor = true;
            this.BtnRoleMod.Click += new System.EventHandler(this.btnJyogai3_Click);
            // 
            // EdtSearch
            // 
            this.EdtSearch.EditorWidth = 182;
            this.EdtSearch._Caption = MessageTranslator.TransMsg(11585);
            this.EdtSearch._FieldType = AppGlobals.TFieldType.ftUnknown;
            this.EdtSearch._Image = global::BRABERIO.Properties.Resources.Siborikomi;
            this.EdtSearch._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSearch._LblPos = AppGlobals.EditLabelPos.Upper;
            this.EdtSearch.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtSearch.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtSearch._PropertyName = "";
            this.EdtSearch._RowCount = 0;
            this.EdtSearch._StrVal = "";
            this.EdtSearch._UseSSBinding = false;
            this.EdtSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSearch.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSearch.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtSearch.Location = new System.Drawing.Point(3, 208);
            this.EdtSearch.Name = "EdtSearch";
            this.EdtSearch.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtSearch.Size = new System.Drawing.Size(204, 33);
            this.EdtSearch.TabIndex = 7;
            this.EdtSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.Hint.SetToolTip(this.EdtSearch, MessageTranslator.TransMsg(29289));
            this.EdtSearch.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSearch.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // pnlTVBase
            // 
            this.pnlTVBase.Controls.Add(this.TVFuncs);
            this.pnlTVBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTVBase.Location = new System.Drawing.Point(3, 248);
            this.pnlTVBase.Name = "pnlTVBase";
            this.pnlTVBase.Size = new System.Drawing.Size(204, 241);
            this.pnlTVBase.TabIndex = 3;
            // 
            // TVFuncs
            // 
            this.TVFuncs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TVFuncs.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TVFuncs.FullRowSelect = true;
            this.TVFuncs.ItemHeight = 19;
            this.TVFuncs.Location = new System.Drawing.Point(0, 0);
            this.TVFuncs.Margin = new System.Windows.Forms.Padding(3, 3, 3, 20);
            this.TVFuncs.Name = "TVFuncs";
            this.TVFuncs.Size = new System.Drawing.Size(204, 241);
            this.TVFuncs.TabIndex = 1;
            this.Hint.SetToolTip(this.TVFuncs, MessageTranslator.TransMsg(29286));
            this.TVFuncs.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewService_AfterCollapse);
            this.TVFuncs.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewService_AfterCollapse);
            this.TVFuncs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewService_AfterSelect);
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 21;
            this.Grid.Size = new System.Drawing.Size(299, 405);
            this.Grid.TabIndex = 0;
            this.Grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellEndEdit);
            this.Grid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellEnter);
            this.Grid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.Grid_EditingControlShowing);
            this.Grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_RowEnter);
            this.Grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.btnJyogai4_Click);
            // 
            // BarBase
            // 
            this.BarBase._AllUpOnClosing = true;
            this.BarBase.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTitle,
            this.toolStripLabel2,
            this.BtnTreeSwitch,
            this.toolStripLabel1,
            this.BtnDo,
            this.toolStripLabel4,
            this.btnHyouji});
            this.BarBase.Location = new System.Drawing.Point(0, 0);
            this.BarBase.Name = "BarBase";
            this.BarBase.Size = new System.Drawing.Size(725, 25);
            this.BarBase.TabIndex = 20;
            // 
            // BtnTitle
            // 
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            this.BtnTitle.Image = ((System.Drawing.Image)(resources.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(130, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(26413);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new System.EventHandler(this.btnTitle_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabel2.Text = " ";
            // 
            // BtnTreeSwitch
            // 
            this.BtnTreeSwitch.AccessibleName = "Tr";
            this.BtnTreeSwitch.Checked = true;
            this.BtnTreeSwitch.CheckOnClick = true;
            this.BtnTreeSwitch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnTreeSwitch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeSwitch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeSwitch.Name = "BtnTreeSwitch";
            this.BtnTreeSwitch.Size = new System.Drawing.Size(72, 22);
            this.BtnTreeSwitch.Text = MessageTranslator.TransMsg(29287);
            this.BtnTreeSwitch.ToolTipText = MessageTranslator.TransMsg(29288);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // BtnDo
            // 
            this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDo.ForeColor = System.Drawing.Color.Maroon;
            this.BtnDo.Image = ((System.Drawing.Image)(resources.GetObject("BtnDo.Image")));
            this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDo.Name = "BtnDo";
            this.BtnDo.Size = new System.Drawing.Size(36, 22);
            this.BtnDo.Text = MessageTranslator.TransMsg(27);
            this.BtnDo.ToolTipText = MessageTranslator.TransMsg(29204);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabel4.Text = " ";
            // 
            // btnHyouji
            // 
            this.btnHyouji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnHyouji.Image = ((System.Drawing.Image)(resources.GetObject("btnHyouji.Image")));
            this.btnHyouji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHyouji.Name = "btnHyouji";
            this.btnHyouji.Size = new System.Drawing.Size(48, 22);
            this.btnHyouji.Text = MessageTranslator.TransMsg(3802);
            // 
            // RoleEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(725, 505);
            this.Controls.Add(this.BarBase);
            this.Controls.Add(this.pnlFunc);
            this.Name = "EnvRole";
            this.Text = "EnvRole";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.T2_FormClosing);
            this.Load += new System.EventHandler(this.T2_Load);
            this.Shown += new System.EventHandler(this.T2_Shown);
            this.Controls.SetChildIndex(this.pnlFunc, 0);
            this.Controls.SetChildIndex(this.BarBase, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.pnlFunc.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlTVHeader.ResumeLayout(false);
            this.pnlFMHeader.ResumeLayout(false);
            this.pnlFMHeader.PerformLayout();
            this.pnlTVBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.BarBase.ResumeLayout(false);
            this.BarBase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public System.Windows.Forms.Panel pnlFunc;
        private System.Windows.Forms.Panel pnlTVHeader;
        public OrderEntry.EnhancedGrid Grid;
        public OrderEntry.MacroTreeView TVFuncs;
        private OrderEntry.MacroButton2 BtnRoleNew;
        private OrderEntry.MacroButton2 BtnRoleDel;
        private OrderEntry.MacroButton2 BtnRoleMod;
        private System.Windows.Forms.Panel pnlFMHeader;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        public OrderEntry.StatefulToolStrip BarBase;
        public OrderEntry.MacroButton BtnTitle;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        public OrderEntry.MacroButton BtnTreeSwitch;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private OrderEntry.MacroButton BtnDo;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private OrderEntry.MacroButton btnHyouji;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlTVBase;
        private OrderEntry.TextBoxWithButton EdtSearch;

        public static System.Type formType = typeof(RoleEditForm);

        #region SPL用

        private void MyRoleColumnChanged(System.Collections.Generic.List<FuncItem> funcList, int col, string key) {
            foreach (FuncItem Df in funcList) {
                for (int j = 0; j < Grid.RowCount; j++) {
                    if (Df == (FuncItem)Grid.Rows[j].Tag) {
                        Grid.SetGrid(col, j, key);
                    }


                }
            }
        }
        private void ReadFuncList(System.Collections.Generic.List<FuncItem> funcList, int col, string key) {
            for (int i = 0; i < funcList.Count; i++) {
                for (int j = 0; j < Grid.Rows.Count; j++) {
                    if (funcList[i] == (FuncItem)Grid.Rows[j].Tag && key != Grid.GetGridStr(col, j, true).ToUpper()) {
                        funcList.Remove(funcList[i]);
                        i--;
                        break;
                    }
                }
            }
            bool flg = false;
            for (int i = 0; i < Grid.RowCount; i++) {
                flg = false;
                if (key == Grid.GetGridStr(col, i, true).ToUpper()) {

                    for (int j = 0; j < funcList.Count; j++) {
                        if ((FuncItem)Grid.Rows[i].Tag == funcList[j]) {
                            flg = true;
                            break;
                        }
                    }
                    if (!flg) {
                        FuncItem rowFunc = (FuncItem)Grid.Rows[i].Tag;
                        if (rowFunc != null) {
                            funcList.Add(rowFunc);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// グリッド クリック時の表 ツリービュー
        /// </summary>
        public class GridRow {
            private string _HeadStr;
            private FuncItem _Func;

            public string HeadStr {
                get {
                    return _HeadStr;
                }
                set {
                    _HeadStr = value;
                }
            }
            public FuncItem Func {
                get {
                    return _Func;
                }
                set {
                    _Func = value;
                }
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="str"></param>
            /// <param name="func"></param>
            public GridRow(string str, FuncItem func) {
                this._HeadStr = str;
                this._Func = func;
            }
        }
        #endregion
    }
}
