/*
 * Defines an input form that reuses the inherited layout and behaviour but gives it its own
 * library object. The constructor builds the designer layout first, then creates one
 * InputFormLibrary and stores it in three places so that derived and base code share one instance.
 */
using System;
using System.Windows.Forms;

using Oracle.ManagedDataAccess.Client;

namespace OrderEntry
{
    public class InputForm2 : InputForm {
        public static InputForm2 Instance;    // クラス静的インスタンス
        new public InputFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;
        //***************************************************************
        // クラス初期化
        //***************************************************************
        public InputForm2() : base() {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
            FrmLib = new InputFormLibrary();
            Lib = FrmLib;
            // FrmLib here hides the inherited field, so the base field must be set separately, or
            // base-class code would not see this instance.
            base.FrmLib = FrmLib;
        }

        //***************************************************************
        // 各画面クラスのロード
        //***************************************************************
        public override void Each_Load(Object sender, EventArgs e) {
            // At design time, return before the inherited load logic runs.
            if (this.DesignMode)
                return;
            base.Each_Load(sender, e);
        }
        //***************************************************************
        // リソースのクリーンアップ
        //***************************************************************
        protected override void Dispose(bool disposing) {
            // InitializeComponent here never assigns components, so the null check guards this
            // call.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コード
        public static System.Type FormType = typeof(InputForm2);
        #endregion

        /// <summary>
        /// Each SetChildIndex(…, 0) moves a control to the front, so the last one set ends up at
        /// index 0.
        /// </summary>
        new private void InitializeComponent()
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
            // 
            // InputForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DblPanelHikiMoto, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Name = "AInptK";
            this.Text = "AInptK";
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
        
    }

    //***************************************************************
    // クラス内共通処理定義Class
    //***************************************************************
    public class InputFormLibrary : InputBaseLibrary {
        /// <summary>
        /// Only chains to the base constructor.
        /// </summary>
        public InputFormLibrary():base(){
        }

    }

}
