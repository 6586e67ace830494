namespace Inventory
{
    using System;
    using System.Windows.Forms;
    using AlneNix;

    /// <summary>
    /// Header bar of a panel or tab page: a title button between two spacer labels, followed by
    /// the buttons the screen adds.
    /// </summary>
    public class PanelHeader : FilterToolStrip
    {
        private System.ComponentModel.IContainer components;
        public ToolStripLabel LblSpc1;
        public MacroButton BtnTitle;
        public ToolStripLabel LblSpc2;

        private AppSettings settings = AppGlobals.NN;

        private bool firstPaint = true;

        private bool canClose = true;

        private bool flgColorBtn = true;

        public PanelHeader()
        {
            InitializeComponent();
        }

        public string _HeaderText
        {
            get { return this.BtnTitle.Text; }
            set { this.BtnTitle.Text = value; }
        }

        public bool _CanClose
        {
            get { return canClose; }
            set { canClose = value; }
        }

        public bool _ColorBtn
        {
            get { return flgColorBtn; }
            set { flgColorBtn = value; }
        }

        public void SetBtnColor(ToolStrip strp)
        {
            if (this.DesignMode || _ColorBtn == false)
            {
                return;
            }
            // Colouring is cosmetic, so a failure here leaves the colours as they were.
            try
            {
                System.Drawing.Color clr1;
                System.Drawing.Color clr2;
                // The bar itself takes the bar colour only when panel header colouring is on.
                if (settings.IsReady && settings.SetPanelHeaderColor)
                {
                    clr1 = AppGlobals.BarBtnColor;
                    clr2 = AppGlobals.BarFontColor;
                    strp.BackColor = AppGlobals.BarColor;
                }
                else
                {
                    clr1 = AppGlobals.MenuBtnColor;
                    clr2 = AppGlobals.MenuBtnFontColor;
                }
                foreach (ToolStripItem itm in strp.Items)
                {
                    // The title, close and minimise buttons, names ending in NoColor, hidden or
                    // image-only items and the cWhereKu item keep their own colours.
                    if (itm is MacroButton
                            && TextExtensions.NotIn(itm.Name, "BtnTitle", "BtnClose", "BtnMini")
                            && !itm.Name.EndsWith("NoColor")
                            && itm.Visible && itm.DisplayStyle != ToolStripItemDisplayStyle.Image
                            && itm.Text != cWhereKu)
                    {
                        itm.BackColor = clr1;
                        itm.ForeColor = clr2;
                    }
                }
            }
            catch (Exception) { }
        }

        private void UserControl_Paint(object sender, PaintEventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // Runs on the first paint only, so the buttons the screen has added by then are
            // coloured and hooked too.
            if (firstPaint == true)
            {
                firstPaint = false;
                SetBtnColor(this);
                foreach (ToolStripItem itm in this.Items)
                {
                    // Cancel buttons are not hooked, so pressing them never validates the form.
                    if (itm is MacroButton && itm.Name.ToUpper().IndexOf("BTNCANCEL", 0) == -1)
                    {
                        itm.MouseDown += new MouseEventHandler(On_Btn_MouseDown);
                    }
                }
            }
        }

        public void On_Btn_MouseDown(object sender, MouseEventArgs e)
        {
            // Validating on mouse-down lets the focused editor commit its value before the
            // button's Click runs.
            if (!(sender is MacroButton) || TextExtensions.In(((MacroButton)sender).Name, "nvCancel", "nvAdd", "nvPut", "nvCopy", "nvDel") == false)
            {
                this.FindForm().Validate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BtnTitle = new MacroButton();
            this.LblSpc1 = new ToolStripLabel();
            this.LblSpc2 = new ToolStripLabel();
            this.SuspendLayout();
            //
            // BtnTitle
            //
            this.BtnTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(60, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(4083);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(29078);
            //
            // LblSpc1
            //
            this.LblSpc1.Name = "LblSpc1";
            this.LblSpc1.Size = new System.Drawing.Size(24, 22);
            this.LblSpc1.Text = "    ";
            //
            // LblSpc2
            //
            this.LblSpc2.Name = "LblSpc2";
            this.LblSpc2.Size = new System.Drawing.Size(24, 22);
            this.LblSpc2.Text = "  ";
            //
            // PanelHeader
            //
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.Items.AddRange(new ToolStripItem[] { this.LblSpc1, this.BtnTitle, this.LblSpc2 });
            this.Size = new System.Drawing.Size(381, 25);
            this.TabIndex = 2;
            this.Text = "HeaderStrp";
            this.Paint += new PaintEventHandler(this.UserControl_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Compared by text in SetBtnColor, so it is translated once when the type is first used.
        /// </summary>
        public static string cWhereKu = MessageTranslator.TransMsg(29215);
    }
}
