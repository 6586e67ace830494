/*
 * Declares enumerations and one struct grouped under host/terminal roles, constraints, file
 * formats, mail notification, the log form and licensing. Each enum numbers its members from 0 in
 * declaration order, so the first member is the default of any unassigned field. Where a Miteigi
 * member exists it sits last, so a default value is never Miteigi. TFld_Type is the only struct,
 * and it pairs a field name with a type taken from AppGlobals rather than the namespace-level
 * TFieldType.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>DataCodeを表す列挙子</summary>
    public enum TByHostOrTrmnl {
        /// <remarks>ホスト</remarks>
        Host,
        /// <remarks>ホスト予定</remarks>
        HostYotei,
        /// <remarks>端末</remarks>
        Trmnl,
        /// <remarks>端末予定</remarks>
        TrmnlYotei,
        /// <remarks>未定義。代入時は Miteigi 以外が望ましい</remarks>
        Miteigi
    } 

    /// <summary>
    /// 端末かホストかを設定する
    /// </summary>
    public enum TServerStatus { 
        /// <summary>
        /// AnotherServer is 0, so an unassigned TServerStatus reads as another server rather than
        /// NotTableExist (2).
        /// </summary>
        AnotherServer, 
        ThisServer, 
        NotTableExist 
    }

    /// <summary>
    /// コンストレイント種別
    /// </summary>
    public enum TConstraintType { 
        Check, 
        ForeignKey, 
        Unique, 
        PrimaryKey, 
        /// <summary>
        /// CnstAll is 4 and follows Check 0, ForeignKey 1, Unique 2 and PrimaryKey 3. It is an
        /// ordinary value, not an OR of the four.
        /// </summary>
        CnstAll 
    }


    /// <summary>
    /// ファイルの区切り方向けの形式
    /// </summary>
    public enum TCsvFormat { 
        /// <summary>
        /// TabDelimited is 0, so it is the format of any unassigned field.
        /// </summary>
        TabDelimited, 
        CSVDelimited, 
        Delimited, 
        FixedLength 
    }

    /// <summary>
    /// IsTableExists等のデータベースで検索する場合に使用する
    /// </summary>
    public enum TSQLQueryType {
        /// <value>使用禁止</value>
        UnKnowType,
        /// <value>SELECT</value>
        SelectType,
        /// <value>INSERT</value>
        InsertType,
        /// <value>UPDATE</value>
        UpdateType,
        /// <value>DELETE</value>
        DeleteType
    }

#region "メール通知定義"
    /// <summary>
    /// データコードかトランコードか
    /// </summary>
    public enum TDataOrTran
    {
        Data,
        Tran,
        /// <summary>
        /// Miteigi is 2, and a default TDataOrTran is Data.
        /// </summary>
        Miteigi
    }
    /// <summary>
    /// ファイルのタイプ
    /// </summary>
    public enum TFileType
    {
        /// <summary>
        /// csv through xml hold 0 to 6 both here and in TFileType2, but 7 is xmlNoSchma here and
        /// xmlWithSchma there. A value cast between the two types at 7 therefore lands on the
        /// opposite schema member. accdb is 8 in both, and the direct_, olejet_ and oleace_ members
        /// continue here from 9 to 22.
        /// </summary>
        csv, 
        txt,
        xls,
        xlsx,
        mdb,
        html,
        xml,
        xmlNoSchma,
        accdb,
        direct_csv,
        direct_txt,
        direct_xml,
        direct_xmlNoSchma,
        olejet_csv,
        oleace_csv,
        olejet_txt,
        oleace_txt,
        olejet_xls,
        oleace_xls,
        oleace_xlsx,
        olejet_mdb,
        oleace_accdb,
        olejet_html
    }
    /// <summary>
    /// ファイルのタイプ
    /// </summary>
    public enum TFileType2
    {
        /// <summary>
        /// Mirrors the first seven members of TFileType and stops at accdb (8). It has no direct_,
        /// olejet_ or oleace_ members, so only values 0 to 8 map across.
        /// </summary>
        csv, 
        txt, 
        xls,
        xlsx,
        mdb,
        html, 
        xml, 
        xmlWithSchma,
        accdb
    }

    /// <summary>
    /// メールサーバの情報を設定できる
    /// </summary>
    public enum TMailServerInfo
    {
        /// <summary>
        /// Host is 0 and the default, and Miteigi is 3.
        /// </summary>
        Host,
        Trml,
        Other,
        Miteigi
    }

    /// <summary>
    /// TDisplayOwner_メール通知 params
    /// </summary>
    public struct TFld_Type
    {
        /// <remarks>MasterName_DataFld</remarks>
        public string Fld;
        /// <remarks>Fld.Type</remarks>
        public AppGlobals.TFieldType fType;
    }
#endregion

#region "Txログフォーム"
    /// <summary>
    /// システムモードを示す列挙子
    /// </summary>
    public enum TSystemMode {
        /// <remarks>未取得</remarks>
        UnKnown, 
        /// <remarks>通常</remarks>
        Normal, 
        /// <remarks>フリー使用</remarks>
        Free, 
        /// <remarks>デモ使用</remarks>
        Demo,
        /// <remarks>端末専用起動</remarks>
        Terminal
    }
#endregion

#region "ライセンス"
    /// <summary>
    /// ロック用のハードキー種別を表す列挙子
    /// </summary>
    public enum THardKeyType {
        /// <remarks>使われていないか、ソフトロック</remarks>
        Non, 
        /// <remarks>ハードキーメイン</remarks>
        Main, 
        /// <remarks>ハードキーのSVメイン</remarks>
        SVMain, 
        /// <remarks>ハードキーのSV（サブキー）</remarks>
        SV
    }

    /// <summary>
    /// 権限を表す列挙子
    /// </summary>
    public enum TKengen {
        /// <remarks>権限なし</remarks>
        None, 
        /// <remarks>RO権限</remarks>
        ReadOnly2, 
        /// <remarks>RW権限</remarks>
        ReadWrite2
    }

    /// <summary>
    /// 各データの名前を定義する
    /// </summary>
    public enum TKeyDatas {
        /// <remarks>ソフト左側バージョン</remarks>
        VerL, 
        /// <remarks>ソフト右側バージョン</remarks>
        VerR, 
        /// <remarks>ハードキーロックの種類</remarks>
        HardKeyType, 
        /// <remarks>予備</remarks>
        IsYobi, 
        /// <remarks>試用ライセンス（左側）</remarks>
        LicenseL, 
        /// <remarks>試用ライセンス（右側）</remarks>
        LicenseR,
        /// <remarks>保守年</remarks>
        MaintYear, 
        /// <remarks>保守月</remarks>
        MaintMonth, 
        /// <remarks>保守日</remarks>
        MaintDay,
        /// <remarks>保守に付随する有効期限年</remarks>
        ExperyYear, 
        /// <remarks>保守に付随する有効期限月</remarks>
        ExperyMonth, 
        /// <remarks>保守に付随する有効期限日</remarks>
        ExperyDay, 
        /// <remarks>右半分のの左側シリアルに租もう（ソフトバージョン毎）</remarks>
        PasskeyL, 
        /// <remarks>右半分のの左側シリアルに租もう（ソフトバージョン毎）</remarks>
        PasskeyR, 
        /// <remarks>日本語</remarks>
        LangJpn, 
        /// <remarks>中国語（簡体）</remarks>
        LangSChinese,
        /// <remarks>中国語（繁体）</remarks>
        LangTChinese, 
        /// <remarks>英語</remarks>
        LangEng, 
        /// <remarks>ベトナム語</remarks>
        LangVietnam
    }
#endregion
}
