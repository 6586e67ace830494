using System;
using System.Windows.Forms;

namespace Inventory
{
    partial class LabeledEditControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.EdtiEdCb0 = new EditComboControl();
            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(1, 5);
            this.CaptionLabel.Name = "lbl0";
            this.CaptionLabel.Size = new System.Drawing.Size(32, 12);
            this.CaptionLabel.TabIndex = 0;
            this.CaptionLabel.Text = "TEdit";
            // 
            // EdtiEdCb0
            // 
            this.EdtiEdCb0._StrVal = "";
            this.EdtiEdCb0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtiEdCb0.Location = new System.Drawing.Point(120, 1);
            this.EdtiEdCb0.Name = "EdtiEdCb0";
            this.EdtiEdCb0.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtiEdCb0.Size = new System.Drawing.Size(123, 19);
            this.EdtiEdCb0.TabIndex = 2;
            this.EdtiEdCb0.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EdtiEdCb0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.On_KeyDown);
            this.EdtiEdCb0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
            // 
            // TEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;          
            this.Controls.Add(this.EdtiEdCb0); 
            this.Controls.Add(this.CaptionLabel);
            this.Name = "TEdit";
            this.Size = new System.Drawing.Size(246, 20);
            this.Load += new System.EventHandler(this.On_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.On_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    partial class ButtonEditControl
    {
        private System.ComponentModel.IContainer components = null;

        public PlainButton TEditBtnBtn0;

        private void InitializeComponent()
        {
            this.TEditBtnBtn0 = new PlainButton();
            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.Location = new System.Drawing.Point(0, 3);
            // 
            // EdtiEdCb0
            // 
            this.EdtiEdCb0.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EdtiEdCb0.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.EdtiEdCb0.Location = new System.Drawing.Point(0, 23);
            this.EdtiEdCb0.Size = new System.Drawing.Size(238, 19);
            // 
            // TEditBtnBtn0
            // 
            this.TEditBtnBtn0.Location = new System.Drawing.Point(210, 3);
            this.TEditBtnBtn0.Name = "TEditBtnBtn0";
            this.TEditBtnBtn0.Size = new System.Drawing.Size(25, 23);
            this.TEditBtnBtn0.TabIndex = 1;
            this.TEditBtnBtn0.UseVisualStyleBackColor = true;
            this.TEditBtnBtn0.Click += new System.EventHandler(this.On_TEditBtnBtn0Click);
            // 
            // ButtonEditControl
            // 
            this.BoxWidth = 238;
            this._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.TEditBtnBtn0);
            this.Name = "TEditBtn";
            this.Size = new System.Drawing.Size(238, 42);
            this.Load += new System.EventHandler(this.On_Load);
            this.SizeChanged += new System.EventHandler(this.On_SizeChanged);
            this.Controls.SetChildIndex(this.TEditBtnBtn0, 0);
            this.Controls.SetChildIndex(this.CaptionLabel, 0);
            this.Controls.SetChildIndex(this.EdtiEdCb0, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
