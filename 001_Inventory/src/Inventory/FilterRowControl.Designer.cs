namespace Inventory
{
    partial class FilterRowControl
    {
        private System.ComponentModel.IContainer components = null;
        public MacroButton BtnSelectTorikomi;
        public AlneNix.TToolStripTextBoxLib EditField;
        public ValueEditBox EditVal;
        public AlneNix.TToolStripComboBoxLib ComboOpe;
        public MacroButton BtnNot;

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
            this.BtnSelectTorikomi = new MacroButton();
            this.EditField = new AlneNix.TToolStripTextBoxLib();
            this.EditVal = new ValueEditBox();
            this.ComboOpe = new AlneNix.TToolStripComboBoxLib();
            this.BtnNot = new MacroButton();
            this.SuspendLayout();
            // 
            // BtnSelectTorikomi
            // 
            this.BtnSelectTorikomi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSelectTorikomi.Name = "BtnSelectTorikomi";
            this.BtnSelectTorikomi.Size = new System.Drawing.Size(30, 123);
            this.BtnSelectTorikomi.Text = "→";
            this.BtnSelectTorikomi.ToolTipText = AlneNix.MessageTranslator.TransMsg(29115);
            // 
            // EditField
            // 
            this.EditField.Name = "EditField";
            this.EditField.Size = new System.Drawing.Size(160, 126);
            this.EditField.ToolTipText = AlneNix.MessageTranslator.TransMsg(29116);
            this.EditField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditField_KeyDown);
            // 
            // EditVal
            // 
            this.EditVal.Name = "EditVal";
            this.EditVal.Size = new System.Drawing.Size(210, 126);
            this.EditVal._Text = "";
            this.EditVal.ToolTipText = AlneNix.MessageTranslator.TransMsg(29117);
            // 
            // ComboOpe
            // 
            this.ComboOpe.Name = "ComboOpe";
            this.ComboOpe.Size = new System.Drawing.Size(120, 126);
            this.ComboOpe.ToolTipText = AlneNix.MessageTranslator.TransMsg(29118);
            // 
            // BtnNot
            // 
            this.BtnNot.AccessibleName = "";
            this.BtnNot.CheckOnClick = true;
            this.BtnNot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNot.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.BtnNot.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNot.Name = "BtnNot";
            this.BtnNot.Size = new System.Drawing.Size(30, 123);
            this.BtnNot.ToolTipText = AlneNix.MessageTranslator.TransMsg(29119);
            // 
            // FilterRowControl
            // 
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSelectTorikomi,
            this.EditField,
            this.EditVal,
            this.ComboOpe,
            this.BtnNot});
            this.Size = new System.Drawing.Size(529, 126);
            this.TabIndex = 27;
            this.Text = "TSelect";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
