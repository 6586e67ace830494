using System.Windows.Forms;

/// <summary>
/// TxLib用のControl
/// </summary>
namespace AlneNix
{
    /// <summary>
    /// TxLib用のComboBox
    /// </summary>
    public class TComboBoxLib : ComboBox
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public TComboBoxLib()
        {
            // The handler is hooked in the constructor, so every instance swallows the keys
            // without designer wiring.
            InitEvent();
        }


        /// <summary>
        /// 初期化
        /// </summary>
        private void InitEvent()
        {
            // Subscribing here rather than overriding OnKeyPress lets other subscribers still see
            // the event.
            this.KeyPress += this.TComboBox_KeyPress;

        }

        #region "KeyPresss補足"
        /// <summary>
        /// キーを押した時の組み合わせを握りつぶす事によって
        /// 「ディン」という音がならない様にしている。
        /// </summary>
        /// <remarks>コンボボックスで文字を入力した時等に可能
        /// ※備考
        /// フォーム
        /// Me.KeyPreview = True
        /// に設定してKeyUp()を補足してハンドル可能
        /// </remarks>
        private void TComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Enterキーあ押された。([Enter]、[Esc]キー)
            if (e.KeyChar == 13 | e.KeyChar == 27)
            {

                //イベントはここで終了してしまう。
                e.Handled = true;
            }
        }
        #endregion

    }
}
