using System.Windows.Forms;

/// <summary>
/// TxLib用のControl
/// </summary>
namespace AlneNix
{
    /// <summary>
    /// TxLib用のTextBox
    /// </summary>
    public class TTextBoxLib : TextBox
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public TTextBoxLib()
        {
            // Hooked in the constructor so every instance suppresses the beep.
            InitEvent();
        }


        /// <summary>
        /// 初期化
        /// </summary>
        private void InitEvent()
        {
            // Uses the event rather than an override, so the owning control's KeyPress handlers
            // still run.
            this.KeyPress += this.TTextBox_KeyPress;

        }

        #region "KeyPresss補足"
        /// <summary>
        /// キーを押した時の組み合わせを握りつぶす事によって
        /// 「ディン」という音がならない様にしている。
        /// </summary>
        /// <remarks>テキストボックスで文字を入力した時に可能
        /// ※備考
        /// フォーム
        /// Me.KeyPreview = True
        /// に設定してKeyUp()を補足してハンドル可能
        /// </remarks>
        private void TTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Enterキーあ押された。([Enter]、[Esc]キー)
            if (e.KeyChar == 13 && !Multiline || e.KeyChar == 27)
            {

                //イベントはここで終了してしまう。
                e.Handled = true;
            }
        }
        #endregion

    }
}
