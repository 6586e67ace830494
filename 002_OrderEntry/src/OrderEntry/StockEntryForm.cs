/*
 * Builds a DataEntryForm screen titled QLZai that turns on only the UseMainMei flag and plugs in
 * its own StockEntryLibrary as the shared Lib. After the base class builds the query, it fills the
 * [NENGETU] placeholder in the FROM clause. Here the flags are set before InitializeComponent
 * runs. The designer code only reorders inherited controls and sets the size and title.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
    public class StockEntryForm : DataEntryForm
    {
        public static StockEntryForm Instance;
        public StockEntryLibrary FrmLib;
        private IContainer components = null;

        public StockEntryForm()
        {

            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            InitializeComponent();
            FrmLib = new StockEntryLibrary();
            // Lib is the base-class reference, so this assignment makes inherited code use this
            // form's StockEntryLibrary, while FrmLib keeps the typed reference.
            Lib = FrmLib;
   
        }

        public override void Each_Load(Object sender, EventArgs e)
        {

        }


        /// <summary>
        /// FROM 句の [NENGETU] を前月に置き換える。
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            // The base call must run first so that the placeholder is replaced in the FROM text it
            // has just built. Replace swaps every occurrence and leaves the text unchanged when
            // there is none.
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
            FromStr = FromStr.Replace("[NENGETU]", SqlHelper.MojiIns(SqlHelper.GetZengetu("", false)));
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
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

        /// <summary>
        /// Each SetChildIndex call with 0 moves that control to the front of its collection, so
        /// within each block the last call ends on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // StockEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLZai";
            this.Text = "QLZai";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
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
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public static Type FormType = typeof(StockEntryForm);
    }

    /// <summary>
    /// 共有クラス
    /// フォーム内で宣言した変数は親フォームに受け継がれていないので、共有関数を新しく再定義する。
    /// </summary>
    public class StockEntryLibrary : SharedServices
    {
        public StockEntryLibrary()
        {
        }
    }
}
