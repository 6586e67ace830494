/*
 * Runs when the panel is shown outside the designer. If util.GetUsingClientCount reports more than
 * one client, it disables every child control except Header. It then shows LockMsg, a red
 * auto-sized label holding a translated message, beside the header's title area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace OrderEntry
{
    public class LockOverlay : TransactionPanel
    {
        private System.ComponentModel.IContainer components = null;
        private Label LockMsg;

        public LockOverlay()
        {
            InitializeComponent();
        }

        #region フォーム
        protected override void On_VisibleChanged(object sender, EventArgs e)
        {
            // Returns before the base handler, so neither the base behaviour nor the client count
            // query runs while the designer hosts the control.
            if (DesignMode) return;
            base.On_VisibleChanged(sender, e);
            // Only the change to visible is acted on; hiding the panel leaves the enabled state of
            // the children as it is.
            if (this.Visible)
            {
                string lastMsg;
                //複数クライアントチェック用
                if (util.GetUsingClientCount(out lastMsg, false, false) > 1)
                {
                    foreach (Control ctl in Controls)
                    {
                        if (ctl != this.Header)
                        {
                            ctl.Enabled = false;
                        }
                    }
                    LockMsg.Text = AlneNix.MessageTranslator.TransMsg(38127); //ロックメッセージ
                    this.Controls.Add(LockMsg);
                    // Places the label after the widths of BtnTitle and LeftSpacer and 5 pixels
                    // down, so it sits after the header's title area however often it is shown.
                    LockMsg.Location = new Point(Header.BtnTitle.Width + Header.LeftSpacer.Width, 5);
                    // Brought to the front so the label draws over any child control that sits at
                    // the same spot near the header.
                    LockMsg.BringToFront();
                }
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.LockMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.LockMsg.AutoSize = true;
            this.LockMsg.ForeColor = System.Drawing.Color.Red;
            this.LockMsg.Location = new System.Drawing.Point(0, 0);
            this.LockMsg.Name = "LockMsg";
            this.LockMsg.Size = new System.Drawing.Size(100, 23);
            this.LockMsg.TabIndex = 0;
            this.LockMsg.Text = "label1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
