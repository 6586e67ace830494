/*
 * A header toolbar that shows a title button between two spacer labels. On its first paint it
 * recolors its macro buttons and makes them validate the form on mouse down. SetBtnColor picks a
 * color pair from the global settings and applies it to the macro buttons that qualify.
 * UserControl_Paint runs it once, guarded by firstPaint, and attaches On_Btn_MouseDown to each
 * MacroButton whose name lacks "BTNCANCEL". Items added after that first paint are not reached by
 * this one-time pass.
 */
namespace OrderEntry {
    using System;
    using System.Windows.Forms;


    public class HeaderStrip : StatefulToolStrip {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStripLabel LeftSpacer;
        public MacroButton BtnTitle;
        public System.Windows.Forms.ToolStripLabel RightSpacer;


        /// <summary>
        /// Taken from AppStartup.Network when the field is initialized. SetBtnColor checks its
        /// IsReady and SetPanelHeaderColor flags each time it runs.
        /// </summary>
        private AlneNix.AppSettings settings = AlneNix.AppStartup.Network;

        /// <summary>
        /// Cleared on the first paint outside design mode, so the coloring and handler wiring in
        /// UserControl_Paint happen only once per instance.
        /// </summary>
        private bool firstPaint = true;

        private bool canClose = true;

        /// <summary>
        /// When false, SetBtnColor returns before touching any colors.
        /// </summary>
        private bool flgColorBtn = true;


        public HeaderStrip() {
            InitializeComponent();
        }

        public string _HeaderText {
            get { return this.BtnTitle.Text; }
            set { this.BtnTitle.Text = value; }
        }

        public bool _CanClose {
            get { return canClose; }
            set { canClose = value; }
        }

        public bool _ColorBtn {
            get { return flgColorBtn; }
            set { flgColorBtn = value; }
        }

        /// <summary>
        /// Works on any ToolStrip passed in, not only this one. With ready settings and
        /// SetPanelHeaderColor on, it uses the bar color pair and also recolors the strip's
        /// background; otherwise it uses the menu button pair and leaves the background as is.
        /// Exceptions are swallowed, so a failure partway leaves some items recolored and others
        /// not.
        /// </summary>
        public void SetBtnColor(ToolStrip strp) {
            if (this.DesignMode || _ColorBtn == false) {
                return;
            }
            try {
                System.Drawing.Color clr1;
                System.Drawing.Color clr2;
                if (settings.IsReady && settings.SetPanelHeaderColor) {
                    clr1 = AlneNix.AppGlobals.BarBtnColor;
                    clr2 = AlneNix.AppGlobals.BarFontColor;
                    strp.BackColor = AlneNix.AppGlobals.BarColor;
                } else {
                    clr1 = AlneNix.AppGlobals.MenuBtnColor;
                    clr2 = AlneNix.AppGlobals.MenuBtnFontColor;
                }
                // Only visible MacroButtons are recolored, and these are skipped: the title, close
                // and minimize names, names ending in "NoColor", image-only buttons, and text
                // equal to cWhereKu. For example, a text button "BtnSave" gets clr1/clr2, while
                // "BtnSaveNoColor" keeps its colors.
                foreach (ToolStripItem itm in strp.Items) {
                    if (itm is MacroButton
                            && AlneNix.TextExtensions.NotIn(itm.Name, "BtnTitle", "BtnClose", "BtnMini")
                            && !itm.Name.EndsWith("NoColor")
                            && itm.Visible && itm.DisplayStyle != ToolStripItemDisplayStyle.Image
                            && itm.Text != cWhereKu) {
                        itm.BackColor = clr1;
                        itm.ForeColor = clr2;
                    }
                }
            } catch (Exception) { }
        }

        private void UserControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            if (this.DesignMode) {
                return;
            }
            if (firstPaint == true) {
                firstPaint = false;
                SetBtnColor(this);
                foreach (ToolStripItem itm in this.Items) {
                    // The name is uppercased before the search, so the match ignores case;
                    // "btnCancelOrder" is skipped as well.
                    if (itm is MacroButton && itm.Name.ToUpper().IndexOf("BTNCANCEL", 0) == -1) {
                        itm.MouseDown += new System.Windows.Forms.MouseEventHandler(On_Btn_MouseDown);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the owning form when a macro button is pressed, so pending edits in other
        /// controls are checked first. Senders named nvCancel, nvAdd, nvPut, nvCopy or nvDel skip
        /// validation, and a sender that is not a MacroButton always triggers it.
        /// </summary>
        public void On_Btn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (!(sender is MacroButton) || AlneNix.TextExtensions.In(((MacroButton)sender).Name, "nvCancel", "nvAdd", "nvPut", "nvCopy", "nvDel") == false) {
                this.FindForm().Validate();
            }
        }

        /// <summary>
        /// Each short overload forwards to the five-argument AddBtn, filling in "" for text, 0 for
        /// width and false for either separator flag when omitted.
        /// </summary>
        public void AddBtn(bool sprt1, ToolStripItem cnt, string txt, bool sprt2) {
            this.AddBtn(sprt1, cnt, txt, 0, sprt2);
        }

        public void AddBtn(bool sprt1, ToolStripItem cnt, string txt) {
            this.AddBtn(sprt1, cnt, txt, 0, false);
        }

        public void AddBtn(bool sprt1, ToolStripItem cnt, int w) {
            this.AddBtn(sprt1, cnt, "", w, false);
        }

        public void AddBtn(ToolStripItem cnt, string txt) {
            this.AddBtn(false, cnt, txt, 0, false);
        }

        public void AddBtn(ToolStripItem cnt, int w) {
            this.AddBtn(false, cnt, "", w, false);
        }

        /// <summary>
        /// Unchecks every checked MacroButton on this strip and leaves other items alone.
        /// </summary>
        public void BtnAllUp() {
            foreach (ToolStripItem itm in this.Items) {
                if (itm is MacroButton && ((MacroButton)itm).Checked) {
                    ((MacroButton)itm).Checked = false;
                }
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the items in order left spacer, title, right spacer. The title text and tooltip
        /// come from the message translator, and the Paint hook wired here drives the one-time
        /// setup.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderStrip));
            this.BtnTitle = new MacroButton();
            this.LeftSpacer = new ToolStripLabel();
            this.RightSpacer = new ToolStripLabel();
            this.SuspendLayout();
            // 
            // BtnTitle
            // 
            this.BtnTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Image = (System.Drawing.Image)resources.GetObject("LblTitle.Image");
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(60, 22);
            this.BtnTitle.Text = AlneNix.MessageTranslator.TransMsg(4083);
            this.BtnTitle.ToolTipText = AlneNix.MessageTranslator.TransMsg(29078);
            // 
            // LeftSpacer
            // 
            this.LeftSpacer.Name = "LblSpc1";
            this.LeftSpacer.Size = new System.Drawing.Size(24, 22);
            this.LeftSpacer.Text = "    ";
            // 
            // RightSpacer
            // 
            this.RightSpacer.Name = "LblSpc2";
            this.RightSpacer.Size = new System.Drawing.Size(24, 22);
            this.RightSpacer.Text = "  ";
            // 
            // HeaderStrip
            // 
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.Items.AddRange(new ToolStripItem[] { this.LeftSpacer,this.BtnTitle,this.RightSpacer});
            this.Size = new System.Drawing.Size(381, 25);
            this.TabIndex = 2;
            this.Text = "HeaderStrp";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControl_Paint);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Translated once, when the type is first used. SetBtnColor compares item text against it
        /// and leaves a matching button uncolored.
        /// </summary>
        public static string cWhereKu = AlneNix.MessageTranslator.TransMsg(29215);
    }
} // End of OrderEntry_HeaderStrip
