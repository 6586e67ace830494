using AlneNix;
using System.Windows.Forms;


namespace OrderEntry
{
    /// <summary>
    /// 入力画面用の処理ライブラリの基底クラスです。
    /// </summary>
    public class InputBaseLibrary : SharedServices
    {
        // コンストラクタ処理

        public InputBaseLibrary()
        {
        }
    }
}
