/*
 * Builds one question row for an input dialog: a heading label, then exactly one of three panels
 * (prompt plus edit field, radio group, or check box) picked by a TIQType value. SetType is the
 * single entry point: it stacks the heading, shows only the panel for the type, fills its field
 * from val or from a bound property, then sets the control's height to the bottom of the visible
 * panel. The firstLayout flag limits width padding and radio button setup to the first visible
 * call. The measured width leaves through MaxWidth.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace AlneNix {
    public class InputQueryPanel : UserControl {
        public InputQueryPanel() {
            InitializeComponent();
            this.baseTextHeight = this.MainTextBox.Height;
            // When a system font name is configured, only the font family changes; size, style and
            // unit are copied from the designer fonts.
            if (TextExtensions.isNotNull(AppGlobals.FontNameSys)) {
                this.HeadingLabel.Font = new Font(AppGlobals.FontNameSys, this.HeadingLabel.Font.Size, this.HeadingLabel.Font.Style, this.HeadingLabel.Font.Unit);
                this.Edit0.LabelFont = new Font(AppGlobals.FontNameSys, this.Edit0.LabelFont.Size, this.Edit0.LabelFont.Style, this.Edit0.LabelFont.Unit);
                this.Edit0.TxBxFont = new Font(AppGlobals.FontNameSys, this.Edit0.TxBxFont.Size, this.Edit0.TxBxFont.Style, this.Edit0.TxBxFont.Unit);
            }
        }

        /// <summary>
        /// str is the prompt (for RBtn, caption then items) and val the initial value; a non-empty
        /// PropertyName makes the bound control's value replace val. Panel widths copy this.Width
        /// at call time.
        /// </summary>
        public void SetType(bool DoWhiteLabel, string Hd, string str, object val, TIQType typ, string PropertyName) {
            // Top accumulates the y offset where the chosen panel starts.
            int Top, gap = 2;
            ToolTip tp = new ToolTip();

            // Non returns before firstLayout is cleared, so a later visible call still counts as
            // the first layout.
            if (typ == TIQType.Non) {
                this.Visible = false;
                return;
            }
            this.Visible = true;

            this.HeadingLabel.Text = Hd;
            this.HeadingLabel.Left = 0;
            this.HeadingLabel.Top = 0;
            Top = 0;

            string s9 = "";

            if (this.HeadingLabel.Text != "") {
                // A CrLfHalf prefix adds a 6-pixel gap. The bare marker collapses the label and
                // shifts Top by 6; marker plus text moves the label down, e.g. a 15-pixel label
                // gives Top = 6 + 15 + 2 = 23.
                if (this.HeadingLabel.Text.StartsWith("CrLfHalf")) {
                    s9 = this.HeadingLabel.Text;
                    if (this.HeadingLabel.Text == "CrLfHalf") {
                        this.HeadingLabel.Height = 0;
                        this.ul.CutStr("CrLfHalf", ref s9, false);
                        this.HeadingLabel.Text = s9;
                        Top += 6;
                    } else {
                        this.HeadingLabel.Top = 6;
                        this.ul.CutStr("CrLfHalf", ref s9, false);
                        this.HeadingLabel.Text = s9;
                        Top += this.HeadingLabel.Bottom + gap;
                    }
                } else {
                    Top += this.HeadingLabel.Bottom + gap;
                }
            } else {
                this.HeadingLabel.Height = 0;
                Top = 0;
            }

            // The same prefix on the prompt pushes the panel down another 6 pixels.
            if (str != "" && str.StartsWith("CrLfHalf")) {
                s9 = str;
                this.ul.CutStr("CrLfHalf", ref s9, false);
                str = s9;
                Top += 6;
            }

            // str is split at "//": the returned part becomes the prompt and whatever remains in
            // d9 becomes the tooltip of both text boxes.
            if (TextExtensions.In(typ, TIQType.Txt, TIQType.Lbl, TIQType.Memo)) {
                string d9 = str;
                str = StringUtility.CutStr_static(false, "//", ref d9, false);
                if (TextExtensions.isNotNull(d9)) {
                    tp.SetToolTip(this.MainTextBox, d9);
                }
                this.CheckPanel.Visible = false;
                this.RadioPanel.Visible = false;
                this.TextPanel.Visible = true;
                this.TextPanel.Location = new Point(0, Top);
                this.TextPanel.Width = this.Width;
                this.MainTextBox.Text = str;
                this.MainTextBox.Multiline = true;
                // Height scales with line count, e.g. three lines at a 12-pixel preferred height
                // give 36. With no text the old height stays, but the box is hidden and Edit0
                // moves to the top.
                if (this.MainTextBox.Lines.Length != 0) {
                    this.MainTextBox.Height = this.MainTextBox.PreferredHeight * this.MainTextBox.Lines.Length;
                }
                this.MainTextBox.Top = 0;

                if (this.MainTextBox.Text == "") {
                    this.MainTextBox.Visible = false;
                    this.Edit0.Top = 0;
                } else {
                    this.MainTextBox.Visible = true;
                    this.Edit0.Top = this.MainTextBox.Bottom + gap;
                }
                this.Edit0.Left = 2;
                this.Edit0.Width = this.Width - 3;
                this.Edit0.tBx0.Left = 2;
                this.Edit0.tBx0.Width = this.Width - 2;

                val = this.ul.ConvS(val, false);
                // Lbl shows only the prompt, and the panel ends 2 pixels below it.
                if (typ == TIQType.Lbl) {
                    this.Edit0.Visible = false;
                    this.TextPanel.Height = this.MainTextBox.Bottom + 2;
                    if (DoWhiteLabel) {
                        this.MainTextBox.BackColor = Color.WhiteSmoke;
                    }
                } else {
                    // Memo makes a 60-pixel multi-line box that accepts Enter, at a fixed top of
                    // 25 rather than under the prompt.
                    if (typ == TIQType.Memo) {
                        this.Edit0.tBx0.Multiline = true;
                        this.Edit0.Height = 60;
                        this.Edit0.tBx0.Height = this.Edit0.Height;
                        this.Edit0.Top = 25;
                        this.Edit0.tBx0.AcceptsReturn = true;
                    }

                    // Binding runs before the text is written, so the bound string wins over the
                    // passed val.
                    if (TextExtensions.isNotNull(PropertyName)) {
                        this.Edit0._PropertyName = PropertyName;
                        this.Edit0._UseSSBinding = true;
                        this.Edit0.Do_UseBinding();
                        val = this.Edit0._StrVal;
                    }

                    this.Edit0.tBx0.Text = this.ul.ConvS(val, false);

                    this.TextPanel.Height = this.Edit0.Bottom + 2;
                    if (TextExtensions.isNotNull(d9)) {
                        tp.SetToolTip(this.Edit0.tBx0, d9);
                    }
                }
                // Padding for the prompt's left offset plus 8, and the panel resize, apply only on
                // the first layout.
                this.maxWidth = this.ul.TextWidth(this.MainTextBox, this.MaxWidth);
                if (this.firstLayout) {
                    this.maxWidth = this.maxWidth + this.MainTextBox.Left + 8;
                }
                if (this.firstLayout) {
                    this.TextPanel.Width = this.maxWidth;
                }

            } else if (typ == TIQType.RBtn) {
                this.TextPanel.Visible = false;
                this.CheckPanel.Visible = false;
                this.RadioPanel.Location = new Point(0, Top);
                this.RadioPanel.Width = this.Width;
                this.Radio0.Left = 2;
                // The first piece cut from str becomes the caption, and the remainder is the item
                // list.
                this.Radio0._Caption = this.ul.CutStr(ref str);
                this.Radio0._Items = str;
                // Counts items by cutting pieces from a copy until it is null or empty. Height is
                // 20 per item plus 25, e.g. three items give 85, and the panel adds 8.
                int n = 0;
                string s10 = this.Radio0._Items;
                while ((s10 != null) && (s10 != "")) {
                    this.ul.CutStr(ref s10);
                    n++;
                };
                this.Radio0.Height = n * 20 + 25;

                if (TextExtensions.isNotNull(PropertyName)) {
                    this.Radio0._PropertyName = PropertyName;
                    this.Radio0._UseSSBinding = true;
                    this.Radio0.Do_UseBinding();
                    val = this.Radio0._ItemIndex;
                }
                this.Radio0._ItemIndex = this.ul.ConvI(val);

                // SetRButton runs only on the first layout; later calls just set _ItemIndex.
                if (this.firstLayout) {
                    this.Radio0.SetRButton();
                }
                this.RadioPanel.Height = this.Radio0.Height + 8;
                this.maxWidth = this.Radio0.Width;
                if (this.firstLayout) {
                    this.maxWidth = this.maxWidth + 14;
                }
                if (this.firstLayout) {
                    this.RadioPanel.Width = this.maxWidth;
                }

            } else if (typ == TIQType.Cbx) {
                // The check box text and tooltip are split at "//" like the text types.
                string d10 = str;
                str = this.ul.CutStr("//", ref d10, false);
                this.TextPanel.Visible = false;
                this.RadioPanel.Visible = false;
                this.CheckPanel.Location = new Point(0, Top);
                this.CheckPanel.Width = this.Width;
                // With the designer layout this is 3 + 16 + 2 = 21.
                this.CheckPanel.Height = this.Check0.Bottom + gap;
                this.Check0.Left = gap;
                this.Check0.Text = str;
                if (TextExtensions.isNotNull(PropertyName)) {
                    this.Check0._PropertyName = PropertyName;
                    this.Check0._UseSSBinding = true;
                    this.Check0.Do_UseBinding();
                    val = this.Check0.Checked;
                }
                if (this.ul.ConvB(val)) {
                    this.Check0.Checked = true;
                }
                this.maxWidth = this.ul.TextWidth(this.Check0, this.MaxWidth);
                if (this.firstLayout) {
                    this.maxWidth = this.maxWidth + 34;
                }
                if (this.firstLayout) {
                    this.CheckPanel.Width = this.maxWidth;
                }
                if (TextExtensions.isNotNull(d10)) {
                    tp.SetToolTip(this.Check0, d10);
                }
            }

            // Height becomes the bottom of the first visible Panel in Controls order. If none is
            // visible, the height is unchanged.
            int h = this.Height;
            foreach (Control cs in this.Controls) {
                if (cs is Panel && cs.Visible) {
                    h = cs.Bottom;
                    break;
                }
            }
            this.Height = h;

            // Cleared after every visible layout, so padding and SetRButton apply once.
            this.firstLayout = false;
        }

        private int baseTextHeight;
        private int maxWidth;
        public int MaxWidth {
            get { return this.maxWidth; }
        }

        ContStore cbw = AppGlobals.CL;
        /// <summary>
        /// Shared AppGlobals utility used for all cutting, conversion and text measuring here.
        /// </summary>
        AppUtilities ul = AppGlobals.UL;
        private bool firstLayout = true;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel TextPanel;
        public TTextBoxLib MainTextBox;
        public System.Windows.Forms.Panel CheckPanel;
        public System.Windows.Forms.Panel RadioPanel;
        public System.Windows.Forms.Label HeadingLabel;
        public EditField Edit0;
        public CheckField Check0;
        public RadioGroupField Radio0;

        /// <summary>
        /// The Controls.Add order (heading, radio, check, text) is the order SetType scans when
        /// sizing the control.
        /// </summary>
        private void InitializeComponent() {
            this.TextPanel = new System.Windows.Forms.Panel();
            this.Edit0 = new EditField();
            this.MainTextBox = new AlneNix.TTextBoxLib();
            this.CheckPanel = new System.Windows.Forms.Panel();
            this.Check0 = new CheckField();
            this.RadioPanel = new System.Windows.Forms.Panel();
            this.Radio0 = new RadioGroupField();
            this.HeadingLabel = new System.Windows.Forms.Label();
            this.TextPanel.SuspendLayout();
            this.CheckPanel.SuspendLayout();
            this.RadioPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextPanel
            // 
            this.TextPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextPanel.BackColor = System.Drawing.SystemColors.Control;
            this.TextPanel.Controls.Add(this.Edit0);
            this.TextPanel.Controls.Add(this.MainTextBox);
            this.TextPanel.Location = new System.Drawing.Point(18, 23);
            this.TextPanel.Name = "PnlTxtBx";
            this.TextPanel.Size = new System.Drawing.Size(274, 43);
            this.TextPanel.TabIndex = 0;
            // 
            // Edit0
            // 
            this.Edit0._BxWidth = 268;
            this.Edit0._Caption = "";
            this.Edit0._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.Edit0._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Edit0._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.Edit0._Max = 0M;
            this.Edit0._Min = 0M;
            this.Edit0._PropertyName = "";
            this.Edit0._RowCount = 0;
            this.Edit0._StrVal = "";
            this.Edit0._UseSSBinding = false;
            this.Edit0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Edit0.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(128)));
            this.Edit0.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.Edit0.Location = new System.Drawing.Point(3, 21);
            this.Edit0.Name = "Edit0";
            this.Edit0.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Edit0.Size = new System.Drawing.Size(268, 20);
            this.Edit0.TabIndex = 1;
            this.Edit0.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.Edit0.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(128)));
            this.Edit0.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // MainTextBox
            // 
            this.MainTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MainTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MainTextBox.Location = new System.Drawing.Point(3, 3);
            this.MainTextBox.Name = "tBx0";
            this.MainTextBox.ReadOnly = true;
            this.MainTextBox.Size = new System.Drawing.Size(269, 12);
            this.MainTextBox.TabIndex = 0;
            this.MainTextBox.TabStop = false;
            // 
            // CheckPanel
            // 
            this.CheckPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckPanel.BackColor = System.Drawing.SystemColors.Control;
            this.CheckPanel.Controls.Add(this.Check0);
            this.CheckPanel.Location = new System.Drawing.Point(20, 72);
            this.CheckPanel.Name = "PnlCBx";
            this.CheckPanel.Size = new System.Drawing.Size(272, 22);
            this.CheckPanel.TabIndex = 2;
            // 
            // Check0
            // 
            this.Check0._PropertyName = "";
            this.Check0._Text = "Check0";
            this.Check0._UseSSBinding = false;
            this.Check0.AutoSize = true;
            this.Check0.Location = new System.Drawing.Point(4, 3);
            this.Check0.Name = "Check0";
            this.Check0.Size = new System.Drawing.Size(66, 16);
            this.Check0.TabIndex = 0;
            this.Check0.Text = "Check0";
            this.Check0.UseVisualStyleBackColor = true;
            // 
            // RadioPanel
            // 
            this.RadioPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RadioPanel.BackColor = System.Drawing.SystemColors.Control;
            this.RadioPanel.Controls.Add(this.Radio0);
            this.RadioPanel.Location = new System.Drawing.Point(20, 98);
            this.RadioPanel.Name = "PnlRBtn";
            this.RadioPanel.Size = new System.Drawing.Size(272, 113);
            this.RadioPanel.TabIndex = 3;
            // 
            // Radio0
            // 
            this.Radio0._Caption = "Radio0";
            this.Radio0._ItemIndex = 0;
            this.Radio0._Items = null;
            this.Radio0._PropertyName = null;
            this.Radio0._UseSSBinding = false;
            this.Radio0.Location = new System.Drawing.Point(7, 7);
            this.Radio0.Name = "Radio0";
            this.Radio0.Size = new System.Drawing.Size(259, 100);
            this.Radio0.TabIndex = 0;
            this.Radio0.TabStop = false;
            this.Radio0.Text = "Radio0";
            // 
            // HeadingLabel
            // 
            this.HeadingLabel.AutoSize = true;
            this.HeadingLabel.BackColor = System.Drawing.SystemColors.Control;
            this.HeadingLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.HeadingLabel.Location = new System.Drawing.Point(17, 7);
            this.HeadingLabel.Name = "Lbl0";
            this.HeadingLabel.Size = new System.Drawing.Size(37, 15);
            this.HeadingLabel.TabIndex = 18;
            this.HeadingLabel.Text = "      ";
            // 
            // TInputQueryPrts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.HeadingLabel);
            this.Controls.Add(this.RadioPanel);
            this.Controls.Add(this.CheckPanel);
            this.Controls.Add(this.TextPanel);
            this.Name = "TInputQueryPrts";
            this.Size = new System.Drawing.Size(307, 234);
            this.TextPanel.ResumeLayout(false);
            this.TextPanel.PerformLayout();
            this.CheckPanel.ResumeLayout(false);
            this.CheckPanel.PerformLayout();
            this.RadioPanel.ResumeLayout(false);
            this.RadioPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
