using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 拡張性をもたせて使うJcodeMasterなどの
    /// バインド元に必要な機能や変数を子クラスで持たせる
    /// 
    /// バインド元の機能として、表示する値、表示する条件式のSelectクエリー、表示結果をもとに更新するのUpdateクエリー
    /// を使用するので、このクラスの要件が欠けていた場合更新が実行できないことに注意
    /// </summary>
    public class WorkFormLibrary : SharedServices
    {
        /// <summary>
        /// 子クラスからインスタンス化できないのでコンストラクターを記述する
        /// </summary>
        public WorkFormLibrary() { }
    }
}
