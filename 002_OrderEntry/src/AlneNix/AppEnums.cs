/*
 * Declares shared enumerations, small record structs and one message delegate for the AlneNix
 * namespace, with no logic of their own. Apart from OptCd, each enum numbers its members from 0 in
 * declaration order, so the first member is the default of any unassigned field. The structs are
 * value types with public fields. Assigning one copies its fields, while reference members such as
 * strings, lists and boxed objects are shared between the copies.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// Any method that takes one string and returns void fits this delegate. Like every delegate,
    /// instances can be combined, and invoking a combined one calls each target in turn with the
    /// same message.
    /// </summary>
    public delegate void LicenseMsg(string msg);

    public enum DesNameType
    {
        Kansei,
        Kout,
        Shousai,
        Gai
    }

    public enum LResult
    {
        OK,
        NG,
        Full,
        NoTable,
        Lose,
        OverKeyNoFoundLimit
    }

    public enum OptCd
    {
        /// <summary>
        /// Only this enum starts from an explicit value: Base is 35 and each later member adds one,
        /// so FMRP is 36, Daitai is 59 and None is 60. default(OptCd) is 0, which matches no named
        /// member.
        /// </summary>
        Base = 35,
        FMRP,
        SetSeisan,
        Heijyun,
        MultiLocation,
        BumoGant,
        Haraidasi,
        Koutei,
        Pull,
        Singouki,
        SCM,
        Jyuchuu,
        Seiban,
        Proj,
        BMInfo,
        Rireki,
        Hinsitu,
        Transaction,
        NaibuTou,
        Delv,
        Sai,
        MultiPlant,
        PTJBi,
        Srvc,
        Daitai,
        None
    }

    public enum TActionMode
    {
        Update,
        Insert,
        Duplicated,
        NotSameKind,
        Miteigi
    }

    public enum TContDataType
    {
        STRING,
        INT,
        DECIMAL,
        TEXT
    }

    /// <summary>
    /// データベース接続の種類を定義する列挙子
    /// </summary>
    public enum TDBConnType
    {
        MSSQLType,
        OracleType,
        /// <summary>
        /// OracleODPType sits between OracleType and PostgreSQLType, so from here on the numbers
        /// differ from TDBType. PostgreSQLType is 3 here but 2 there, and UnKnownDBType is 6 here
        /// but 5 there, so an integer cast between the two types shifts these members.
        /// </summary>
        OracleODPType,
        PostgreSQLType,
        MDBType,
        DB2Type,
        UnKnownDBType
    }

    public enum TDMode
    {
        /// <summary>
        /// New, Modi and Del have the same names and the values 0, 1 and 2 as in THenkouMode, but
        /// the two are distinct types that convert only by cast. err is 5 and ProjKaijyo is 9.
        /// </summary>
        New,
        Modi,
        Del,
        NorM,
        MinusJitu,
        err,
        VerUp,
        Kesikomi,
        Kaijyo,
        ProjKaijyo
    }

    public enum TFieldKind
    {
        /// <summary>
        /// No member has an explicit value, so adding one anywhere but the end renumbers every
        /// later member. A new member placed before Float would move Float from 15 to 16 and User
        /// from 38 to 39.
        /// </summary>
        Str,
        StrItem,
        StrBumo,
        StrCode,
        StrName,
        StrHojyo,
        StrTani,
        StrBunr,
        StrDateShift,
        StrTime,
        StrOrder,
        CharKubun,
        StrKubun,
        StrBikou,
        StrApproveKey,
        Float,
        FloatVol,
        FloatGaku,
        FloatTax,
        FloatTank,
        FloatTimeStamp,
        FloatTimeStampMilli,
        FloatOiage,
        FloatLoad,
        FloatRitu,
        FloatTaxRate,
        FloatKeisu,
        FloatTime,
        DateTime,
        Int,
        IntKubun,
        IntParam,
        IntCount,
        IntEda,
        IntBun,
        IntKBan,
        ID,
        UnKind,
        User
    }

    public enum TFieldTp
    {
        /// <summary>
        /// tpNon is 0 and the default, and the members run one per line up to tpUser at 96.
        /// </summary>
        tpNon,
        tpVol,
        tpTank,
        tpGaku,
        tpTime,
        tpATime,
        tpLead,
        tpLoad,
        tpMemo,
        tpFuryou,
        tpSiyou,
        tpRate,
        tpKanzan,
        tpNoTable,
        tpSeikVol,
        tpSeikKubu,
        tpDate,
        tpDate19,
        tpY4MM,
        tpNoNeed,
        tpNoDisp,
        tpNoDispDate,
        tpNoDispTime,
        tpReIssue,
        tpZaik,
        tpZaiTai,
        tpJVol,
        tpIVol,
        tpSiyouKo,
        tpKTank,
        tpTTank,
        tpATank,
        tpTGaku,
        tpNTank,
        tpNGaku,
        tpFTank,
        tpFGaku,
        tpJBTank,
        tpJBGaku,
        tpJCTank,
        tpJCGaku,
        tpJSGaku,
        tpJFTank,
        tpJFGaku,
        tpJFTax,
        tpZTank,
        tpVTank,
        tpCTank,
        tpTimeKubu,
        tpOneSpc,
        tpTeis,
        tpTeisM,
        tpTeisFullM,
        tpTax,
        tpVol0,
        tpJikoku,
        tpZGaku,
        tpCurrRate,
        tpInteger,
        tpCale,
        tpTani,
        tpCKubu,
        tpRitu,
        tpUkebEda,
        tpUkebOyaEda,
        tpKeyField,
        tpJPGaku,
        tpNoChkDate,
        tpNoKanzanVol,
        tpPlusMinusVol,
        tpDateTime,
        tpAnsErr,
        tpHostImportErr,
        tpTrmlImportErr,
        tpWATrn,
        tpStZaik,
        tpDBTank,
        tpDBGaku,
        tpVolMitu,
        tpChkCode,
        tpChkCodeKeyField,
        tpId,
        tpTaxRate,
        tpSDate,
        tpEDate,
        tpNoSetEvent,
        tpCurre,
        tpOkur,
        tpSusumi,
        tpKaik,
        tpUrik,
        tpIPOrder,
        tpLotName,
        tpZOldZenzan,
        tpPsumi,
        tpCmmd,
        tpUser
    }

    public enum TFieldType
    {
        Bool,
        Short,
        Int,
        Long,
        Float,
        Double,
        Decimal,
        String,
        UniString,
        DateTime,
        AutoInc,
        AutoIncLong,
        Memo,
        UniMemo,
        Binary,
        Unknown,
        Other
    }

    public enum THenkouMode
    {
        New,
        Modi,
        Del
    }

    public enum DialogButton
    {
        OK,
        Cancel,
        Yes,
        No,
        NoNeed,
        Set,
        Ignore,
        Abort,
        Jikkou,
        All,
        YesToAll,
        NoToAll,
        Preview,
        Unknown
    }

    public enum TIQType
    {
        Txt,
        Cbx,
        RBtn,
        Lbl,
        Non,
        Memo
    }

    public struct BRARERIXColumnsRc
    {
        public string IColumn;
        public string SColumn;
    }

    public enum TJoinMode
    {
        NotSetJoinMode,
        InnerMode,
        LeftOuterMode,
        RightOuterMode,
        FullMode,
        CrossMode
    }

    public enum TLang
    {
        Japanese,
        SimpleChinese,
        TradChinese,
        English,
        Vietnamese
    }

    public enum TMakeSeibanMode
    {
        SeibanAuto,
        SeibanKakunin,
        NoHikiMakeSeiban,
        ExceptMakeSeiban,
        ProjAuto,
        ProjHikiate,
        HikiateAuto,
        ManualHikiate,
        AutoChoose,
        DontCare,
        SeibanAutoAut,
        NoHikiMakeSeibanAut
    }

    public enum TMentHikiFromType
    {
        FromEnvReCalc,
        FromPInpt,
        FromMPrts
    }

    public enum TMentHost
    {
        Yes,
        No
    }

    public enum TNotNull
    {
        NullOK,
        NullNG,
        Misettei
    }

    /// <summary>
    /// TNotNull and TRequired share member names and values (NullOK 0, NullNG 1, Misettei 2) but
    /// are separate types, so neither can be assigned to the other without a cast.
    /// </summary>
    public enum TRequired
    {
        NullOK,
        NullNG,
        Misettei
    }

    /// <summary>
    /// In a default instance ResultStr is null, Checked is false and SelectedIndex is 0, so a zero
    /// index alone does not show that a selection was made.
    /// </summary>
    public struct TResultRc
    {
        public string ResultStr;
        public bool Checked;
        public int SelectedIndex;
    }

    public enum TSeibanTenkaiMode
    {
        NormalSeibanTenkai,
        ManualSeibanTenkai,
        NoHikiateSeibanTenkai
    }

    public enum TTableKind
    {
        System,
        LicenseKanri,
        MikanMst,
        MikanTran,
        MikanLog,
        MikanView,
        Master,
        MasterLog,
        MasterView,
        Kanri,
        ViewKanri,
        KanriLog,
        KanriView,
        Transaction,
        ViewTransaction,
        TransactionLog,
        TransactionView,
        Shuukei,
        ViewShuukei,
        ShuukeiLog,
        ShuukeiView,
        HaisMst,
        HaisTran,
        HaisLog,
        HaisView,
        DBoard,
        SrvcMst,
        SrvcTran,
        SrvcLog,
        SrvcView,
        UnKind
    }

    public enum TTableType
    {
        ClassOnly,
        Table,
        TempTable,
        View,
        TempView
    }

    public struct TTaishouRc
    {
        public string Code;
        public string POrder;
        public int PEda;
        public string Seiban;
        public int BEda;
    }

    /// <summary>
    /// Carries the five fields of TTaishouRc (Code, POrder, PEda, Seiban, BEda) plus names, dates
    /// and quantities. The two structs are unrelated types, so moving data between them means
    /// copying field by field.
    /// </summary>
    public struct TreeRecord
    {
        public string Code;
        public string Name;
        public string POrder;
        public string PDate;
        public string NDate;
        public string Seiban;
        public int PEda;
        public int BEda;
        public decimal KVol;
        public decimal HVol;
        public int DoSeiban;
        public int KB;
    }

    public enum TUseVCodeMode
    {
        cNoUseVCode,
        cUseVCode
    }

    /// <summary>
    /// OkikaeList is a reference, so copies of a TUserSQL share one list. In a default instance it
    /// is null until a list is assigned.
    /// </summary>
    public struct TUserSQL
    {
        public string SQLStr;
        public List<TFld_Type> OkikaeList;
        public TFieldTp Tp;
    }

    /// <summary>
    /// Both fields are object, so a value type stored in them is boxed and must be unboxed to its
    /// exact type when read back.
    /// </summary>
    public struct TValsRc
    {
        public object InpVal;
        public object SetVal;
    }

    public struct TWhereRc
    {
        public string Where;
        public string WhereWID;
        public string WhereRAgain;
        public string Log;
        public string LogWID;
        public string LogRAgain;
    }

    public enum TWordSearchChkMode
    {
        ChkLeft,
        ChkBoth,
        ChkRight
    }

    public enum WhoType
    {
        PV,
        Slip,
        KJob,
        SlipProj,
        Proj,
        SlipProjOnly
    }
}
