/*
 * At run time, when the panel becomes visible while more than one client is counted as using the
 * program, it disables every child except its header. It then shows a red translated notice beside
 * the header title. The check runs on each VisibleChanged that leaves the panel visible; hiding it
 * takes no action.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using AlneNix;

namespace Inventory
{
    public class LockableContainer : DockablePanel
    {
        /// <summary>
        /// 必要ならデザイナで使用される変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label LockMsg;

     
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LockableContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// VisibleChanged
        /// </summary>
        protected override void On_VisibleChanged(object sender,EventArgs e)
        {
            // In the designer even the base handler is skipped, so nothing is locked while the
            // form is being edited.
            if (DesignMode)
                return;
            base.On_VisibleChanged(sender,e);
            string codes;
            if (this.Visible)
            {
                // A count of 0 or 1 leaves every control usable and shows no notice.
                if (Utility.GetUsingClientCount(out codes) <= 1)
                    return;
                foreach (Control c in this.Controls)
                {
                    if (c == Header)
                        continue;
                    c.Enabled = false;
                }

                LockMsg.Text = MessageTranslator.TransMsg(38127);
                // Controls are disabled before the label is added, so the notice itself stays
                // enabled the first time it appears.
                this.Controls.Add(LockMsg);
                // The label is placed just after the title button and spacer, 5 pixels down, at
                // the same spot however often the panel is shown.
                LockMsg.Location = new Point(Header.BtnTitle.Width + Header.LblSpc1.Width, 5);
                LockMsg.BringToFront();
            }
            return;
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.LockMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LockMsg
            // 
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
        #endregion
    }
}
