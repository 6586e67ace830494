/*
 * Declares the database-facing enumerations and one position struct. Members without an explicit
 * value count up from 0, so the first member is the default of an unset field. In TSQLType,
 * SQLType1 is declared first and is therefore 0, while SQLType0 is 1.
 */
namespace AlneNix
{
    /// <summary>Tx共通のデータベースアクセスの関数で処理する対象のシステムを定義する列挙子</summary>
    public enum ApplicationRole
    {
        /// <remarks>Tx</remarks>
        Tx,
        /// <remarks>サービスプログラム</remarks>
        Service,
        /// <remarks>設定ファイルツール</remarks>
        SettingTool,
        /// <remarks>データベース構築ツール</remarks>
        DBSetting
    }

    /// <summary>データベースの種別を表す列挙子</summary>
    public enum TDBType
    {
        /// <remarks>Microsoft SQLサーバデータベース</remarks>
        MSSQLType,
        /// <remarks>Oracleデータベース</remarks>
        OracleType,
        /// <remarks>PostgreSQLデータベース</remarks>
        PostgreSQLType,
        /// <remarks>Microsoft Access.mdbデータベース</remarks>
        MDBType,
        /// <remarks>IBM DB2データベース</remarks>
        DB2Type,
        /// <remarks>未定義・不明な場合　代入時は不明以外が望ましい</remarks>
        UnKnownDBType
    }
    /// <summary>データベース接続に使用する認証方法</summary>
    public enum TDBAuth
    {
        /// <remarks>ユーザ名・パスワードで接続する</remarks>
        DBServerAuth,
        /// <remarks>OSのログオンユーザー認証で接続する　Microsoft SQLのみ可能</remarks>
        WindowsAuth,
    }
    
    /// <summary>データベースへの接続を確認するために使用する列挙子</summary>
    public enum TDBConnectResult
    {
        /// <remarks>成功（DB検索条件でデータへの検索が可能な状態）</remarks>
        drSucceed,
        /// <remarks>失敗（DBは存在するが、対象のデータベースのデータは無い）</remarks>
        drNoExists,
        /// <remarks>失敗（DBの存在が無、または接続EROR）</remarks>
        drErr
    }

    /// <summary>
    /// UnKnowType is 0, so an unset TSQLLangType field holds exactly the member whose remark
    /// forbids its use.
    /// </summary>
    public enum TSQLLangType {

        /// <remarks>使用禁止</remarks>
        UnKnowType, 
        /// <remarks>データ操作言語</remarks>
        DMLType, 
        /// <remarks>データ定義言語</remarks>
        DDLType, 
        /// <remarks>データ制御言語</remarks>
        DCLType
        
    }

    /// <summary>SQLの機能の世代を定義する列挙子　パラメータで使用可能</summary>
    public enum TSQLType {
        /// <remarks>ODBCバイナリSQLサーバSQL機能（デフォルト）</remarks>
        SQLType1, 
        /// <remarks>ODBCワンＰ用ＳＱＬ機能</remarks>
        SQLType0
    }

    /// <summary>文字別名置換の方法を定義する列挙子</summary>
    public enum TSQLChangeCase {
        /// <remarks>大文字</remarks>
        UpperCase, 
        /// <remarks>小文字</remarks>
        LowerCase
    }

    /// <summary>サンプル数を制限する場合の丸め方法</summary>
    public enum TSQLRound {
        /// <remarks>丸めはしない</remarks>
        NoRound, 
        /// <remarks>繰り上げ丸め</remarks>
        RoundUp, 
        /// <remarks>四捨五入丸め</remarks>
        Round, 
        /// <remarks>繰り下げ丸め</remarks>
        RoundDown, 
        /// <remarks>切り捨て丸め</remarks>
        RoundCut
    }

    /// <summary>
    /// The values are sequential, not bit flags. OpExceptSubQuery is 3 and OpExceptKakko is 4, so
    /// OR-ing OpWordSearch (1) with OpGetLastPos (2) yields 3, which is OpExceptSubQuery rather
    /// than both options.
    /// </summary>
    public enum TSQLSearchPosOptions
    {
        /// <remarks>大文字小文字を考慮した検索</remarks>
        OpDefCaseSearch = 0,
        /// <remarks>Wordで考慮　したい検索</remarks>
        OpWordSearch = 1,
        /// <remarks>位置文字列の最後の場所をwhileで回して検索　したい検索　最後の見つけた場所を検索</remarks>
        OpGetLastPos = 2,
        /// <remarks>サブクエリーは除外（適用外）位置文字列位置検索</remarks>
        OpExceptSubQuery,
        /// <remarks>カッコは除外（適用外）位置文字列位置検索</remarks>
        OpExceptKakko
    }

    /// <summary>
    /// A default ParenRange has StartP and EndP both 0, which cannot be told apart from a range set
    /// to start and end at position 0.
    /// </summary>
    public struct ParenRange {
        public int StartP;//開始位置
        public int EndP;//終了
    }

    /// <summary>
    /// The explicit values 0, 1 and 2 equal the implicit ones, so they fix the numbering rather
    /// than change it.
    /// </summary>
    public enum TDivideStrOpt
    {
        /// <remarks>開始文字列の前から切る</remarks>
        OpDivideBeforeKey = 0,
        /// <remarks>開始文字列の後から切る</remarks>
        OpDivideAfterKey = 1,
        /// <remarks>開始文字、終了文字を含めない　＝　開始文字から終了文字までを返却</remarks>
        OpExceptKey = 2
    }
}
