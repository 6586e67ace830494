using AlneNix;

namespace Inventory {
    /// <summary>全表示画面のライブラリ部実装</summary>
    public class BudomariFormLib : SharedServices {
        /// <summary>コンストラクタ</summary>
        public BudomariFormLib() {
        }
    }
}
