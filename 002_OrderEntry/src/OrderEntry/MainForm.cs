/*
 * Defines the main window as a PrinSagyForm. The constructor runs the designer layout first, then
 * creates a MainFormLibrary and also stores it in the inherited Lib member, so base-form code and
 * FrmLib share one instance. InitializeComponent sets size, font scaling and title, and calls
 * SetChildIndex with 0 on inherited panels, moving each to the front so the last one set ends on
 * top.
 */
using System;
using System.Windows.Forms;

namespace OrderEntry {
    public class MainForm : PrinSagyForm {
        public static MainForm Instance;
        public MainFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        #region Windows フォーム デザイナで生成されたコード

        public MainForm() {
            //この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            // メインフォーム用ライブラリ
            FrmLib = new MainFormLibrary();
            Lib = FrmLib;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                //Windows フォーム デザイナで生成されたコードをサポートするのに必要です。

                    components.Dispose();
                
            }
            // Runs whether or not components was disposed.
            base.Dispose(disposing);
        }

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        // Windows フォーム デザイナを使用して変更してください。
        // コード エディタを使って変更しないでください。
        //
        //************************************************************************
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // PrinMate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          
            this.ClientSize = new System.Drawing.Size(1167, 599);
            this.Name = "PrinMate";
            this.Text = "PrinMate";
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        //************************************************************************


        #endregion

        //******************************************
        //************************************************************************
        public static Type FormType = typeof(MainForm);
        //************************************************************************
    }
}
