/*
 * Sets up a search form whose constructor creates a nested library object and stores it both in
 * FrmLib and in the inherited Lib member before running the designer setup. The designer code only
 * reorders controls inherited from the base form and sets the form's size and name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class InventoryForm : SearchForm
    {
        public static InventoryForm Instance;

        //JCodeMasterとの連絡を取りやすくするために定義する
        public InventoryFormLibrary FrmLib;

        private System.ComponentModel.IContainer components;

        public InventoryForm()
        {
            FrmLib = new InventoryFormLibrary();
            // FrmLib and the inherited Lib point to the same object, so state set through either
            // is seen through both; this happens before InitializeComponent runs.
            Lib = FrmLib;
            InitializeComponent();
        }
        #region Windows フォーム デザイナによって生成されたコード
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            // DPnlIkkatu
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // SZaik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1017, 640);
            this.Name = "SZaik";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The new modifier hides the base FormType, so a lookup through this class gives
        /// InventoryForm rather than the base type.
        /// </summary>
        public static new System.Type FormType = typeof(InventoryForm);
        /// <summary>
        /// 拡張性をもたせて使うJcodeMasterなどの
        /// バインド元に必要な機能や変数を子クラスで持たせる
        /// 
        /// バインド元の機能として、表示する値、表示する条件式のSelectクエリー、表示結果をもとに更新するのUpdateクエリー
        /// を使用するので、このクラスの要件が欠けていた場合更新が実行できないことに注意
        /// </summary>
        public class InventoryFormLibrary : SharedServices
        {
            /// <summary>
            /// 子クラスからインスタンス化できないのでコンストラクターを記述する
            /// </summary>
            public InventoryFormLibrary() { }
        }
    }
}
