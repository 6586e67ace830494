/*
 * Pairs a caption label with an EditComboControl and leaves their placement to
 * LabeledEditControl.SetBx, which reads _LblPos and Gap. Set both fields and then call SetBx,
 * because changing the fields alone moves nothing. SetFocus passes the focus straight to the
 * editor.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Field editor of a detail panel: a caption and an editor, laid out by the caption position.
    /// </summary>
    public class BxFieldControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public Label CaptionLabel;
        public EditComboControl EdtiEdCb0;
        public int Gap;
        public AppGlobals.EditLabelPos _LblPos;

        public BxFieldControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            EdtiEdCb0.SetFocus();
        }

        /// <summary>
        /// Places the caption and the editor again for the caption position.
        /// </summary>
        public void SetBx()
        {
            // Gap and _LblPos are read at this moment, so call this again after changing either
            // one.
            LabeledEditControl.SetBx(CaptionLabel, EdtiEdCb0, _LblPos, Gap);
        }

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
            this.CaptionLabel = new Label();
            this.EdtiEdCb0 = new EditComboControl();
            this.SuspendLayout();
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(1, 5);
            this.CaptionLabel.Name = "lbl0";
            this.CaptionLabel.TabIndex = 0;
            this.EdtiEdCb0.Location = new System.Drawing.Point(120, 1);
            this.EdtiEdCb0.Name = "EdtiEdCb0";
            this.EdtiEdCb0.Size = new System.Drawing.Size(123, 19);
            this.EdtiEdCb0.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EdtiEdCb0);
            this.Controls.Add(this.CaptionLabel);
            this.Name = "BxField";
            this.Size = new System.Drawing.Size(246, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
