/*
 * Entry form that creates its own `InputMainLibrary` and wires it into the base form. Loading
 * defers to the base form's `Each_Load`.
 */
using System;
using AlneNix;
using System.Windows.Forms;

namespace OrderEntry
{
    // 「入力画面の派生型の宣言
    public class InputMainForm : InputForm
    {


        // ' 「プロパティ
        public static OrderEntry.InputMainForm Instance = null;
        public OrderEntry.InputMainLibrary FrmLib;

        private System.ComponentModel.IContainer components;

        // コンストラクタ

        public InputMainForm()
        {
            this.InitializeComponent();
            // One library instance is assigned to this field, to `Lib` and to the base `FrmLib`.
            FrmLib = new OrderEntry.InputMainLibrary();
            Lib = FrmLib;
            base.FrmLib = FrmLib;
        }

        // 「起動時の処理                   */
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // The designer skips the base load logic.
            if ((base.DesignMode))
            {
                return;
            }
             //「----------------*/
             //	基本Formの処理を呼び出し                 */
             //「----------------*/

            base.Each_Load(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.DockPanelCondition.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 「InputMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "AInptM";
            this.Text = "AInptM";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DblPanelHikiMoto, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.DockPanelCondition.ResumeLayout(false);
            this.DockPanelCondition.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static System.Type FormType = typeof(InputMainForm);
    }
}
