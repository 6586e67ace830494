using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lib用のControl
/// </summary>
namespace AlneNix
{
    /// <summary>
    /// フッターの基本クラス
    /// </summary>
    public class ProgressStatusStrip : StatusStrip
    {
        //設計時に必要なフィールド定義
        private IContainer components;

        //フッターコントロール
        /// <summary>
        /// フッター左ラベル
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel fLabel1;
        /// <summary>
        /// フッタープログレスバー
        /// </summary>
        public System.Windows.Forms.ToolStripProgressBar fProgressBar;
        /// <summary>
        /// フッター右ラベル
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel fLabel2;


        /// <summary>
        /// 初期化
        /// </summary>
        public ProgressStatusStrip()
        {
            InitializeComponent();
        }


        #region "CounterStart"
        /// <summary>
        /// プログレスバーの開始
        /// </summary>
        /// <param name="Title">フッター左ラベルに表示する文字列</param>
        /// <param name="max">プログレスバーの上限値</param>
        public void CounterStart(string Title, int max)
        {
            fLabel1.Text = Title;
            fProgressBar.Visible = true;
            fProgressBar.Maximum = max;
            fProgressBar.Value = 0;

        }
        #endregion
        #region "Count"
        /// <summary>
        /// プログレスバーを進める
        /// </summary>
        public void Count()
        {
            fProgressBar.PerformStep();
        }
        #endregion
        #region "CounterEnd"
        /// <summary>
        /// プログレスバーの終了
        /// </summary>
        /// <param name="msg">フッター左ラベルに表示する文字列</param>
        public void CounterEnd(string msg)
        {
            fLabel1.Text = msg;
            fProgressBar.Value = fProgressBar.Maximum;
            fProgressBar.Visible = false;
        }
        #endregion


        #region "CounterEnd"
        /// <summary>
        /// プログレスバーの終了
        /// </summary>

        public void CounterEnd()
        {
            CounterEnd("");
        }
        #endregion
        #region "MsgS1"
        /// <summary>
        /// フッターの左ラベルに文字列を表示
        /// </summary>
        /// <param name="msg">フッター左ラベルに表示する文字列</param>
        public void MsgS1(string msg)
        {
            fLabel1.Text = msg;
        }
        #endregion
        #region "MsgS2"
        /// <summary>
        /// フッターの右ラベルに文字列を表示
        /// </summary>
        /// <param name="msg">フッター右ラベルに表示する文字列</param>
        public void MsgS2(string msg)
        {
            fLabel2.Text = msg;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.fProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.fLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.SuspendLayout();
            // 
            // fLabel1
            // 
            this.fLabel1.Name = "fLabel1";
            this.fLabel1.Size = new System.Drawing.Size(129, 17);
            this.fLabel1.Text = "                               ";
            // 
            // fProgressBar
            // 
            this.fProgressBar.Name = "fProgressBar";
            this.fProgressBar.Size = new System.Drawing.Size(100, 16);
            this.fProgressBar.Visible = false;
            // 
            // fLabel2
            // 
            this.fLabel2.Name = "fLabel2";
            this.fLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // ProgressStatusStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fLabel1,
            this.fProgressBar,
            this.fLabel2});
            this.Location = new System.Drawing.Point(0, 483);
            this.Name = "Footer";
            this.Size = new System.Drawing.Size(800, 22);
            this.TabIndex = 20;
            this.Text = "Footer";
            this.ResumeLayout(false);
        }


    }
}
