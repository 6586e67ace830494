using AlneNix;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OrderEntry
{
    /// <summary>
    /// DataHouseControl専用のデータフィールド集
    /// </summary>
    public class QueryState
    {
        //制御フラグ
        /// <summary>
        /// データ登録時のチェックをスキップ
        /// </summary>
        public bool _SkipValidateFlg = false;
        /// <summary>
        /// フォームクロージングでエラーが発生した場合trueにしてください
        /// </summary>
        public bool _FrmClosingNGFlg = false;
        /// <summary>
        /// データベースへの登録処理をスキップ
        /// </summary>
        public bool _SkipDataKoushinFlg = false;
        /// <summary>
        /// 検索時のスキップ
        /// </summary>
        public bool _SkipMeisaiHyoujiFlg = false;
        /// <summary>
        /// フォーム変数の初期化完了フラグ(Trueにしない限りイベントは発生しません」
        /// </summary>
        public bool _StartEvent = false;
        /// <summary>
        /// コピー直後
        /// </summary>
        public bool _IsAfterCopy = false;




        //Where文、Join文、Order文など
        /// <summary>
        /// 権限をWhere部品にしたもの
        /// </summary>
        public string _WhereBunStr = "";
        /// <summary>
        /// 現在検索中の条件部分
        /// </summary>
        public string _NowWhereStr = "WHERE 1=2";
        /// <summary>
        /// ヘッダーのWHERE文を生成する場合に使用
        /// </summary>
        public string _HeaderWhereStr = "";
        /// <summary>
        /// ヘッダーで検索した場合にメッセージに使用
        /// </summary>
        public string _OrgHeaderWhereStr = "";
        /// <summary>
        /// Original header condition field paired with _OrgHeaderWhereStr; like the other Org
        /// strings it is kept separately from the working string so the message can show what was
        /// searched.
        /// </summary>
        public string _OrgHeaderWhereField = "";
        /// <summary>
        /// Unlike _NowWhereStr, which starts as "WHERE 1=2" so an unconfigured search matches no
        /// rows, these start empty and must be checked before being joined into SQL.
        /// </summary>
        public string _MinyuuryokuWhereStr = "";
        public string _OrgMinyuuryokuWhereStr = "";
        /// <summary>
        /// With文
        /// </summary>
        public string _WithActStr = "";
        /// <summary>
        /// select文
        /// </summary>
        public string _SelectActStr = "";
        /// <summary>
        /// from文
        /// </summary>
        public string _FromActStr = "";
        /// <summary>
        /// Where文
        /// </summary>
        public string _WhereActStr = "";
        /// <summary>
        /// Group By文
        /// </summary>
        public string _GroupByActStr = "";
        /// <summary>
        /// Order By文
        /// </summary>
        public string _OrderByActStr = "";
        /// <summary>
        /// 印刷が押されたのか印刷プレビューが押されたのかorderbyを切り替える。
        /// </summary>
        public string _OrderByPrintStr = "";
    }
}
