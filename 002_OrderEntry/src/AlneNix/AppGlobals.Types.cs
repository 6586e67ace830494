/*
 * Declares the enums, small constant classes and automatic-task state that AppGlobals and its
 * callers use to name kinds of value, so code passes a typed choice instead of a bare number.
 * Enums without explicit values number from zero in declaration order, and this is how the setting
 * values noted on TViewStyle and TYMDFormat map onto members. Several enums mirror values stored
 * in item-master columns and give them explicit numbers. The nested static classes each expose one
 * const. TAutoTask, with its single shared instance, carries the state of a running script.
 */
using System;

namespace AlneNix
{
    public static partial class AppGlobals
    {
        /// <summary>
        /// XCONT の値の持ち主：ユーザ個人、全員共通、システム
        /// </summary>
        public enum AttribType
        {
            /// <summary>
            /// prv, pub and sys take 0, 1 and 2 in that order.
            /// </summary>
            prv,
            pub,
            sys
        }

        /// <summary>
        /// 列の型（DataColumn の型から SqlBuilder.GetFieldType が決める）
        /// </summary>
        public enum TFieldType
        {
            /// <summary>
            /// ftUnknown is 0, so a field of this type that was never assigned reads as ftUnknown.
            /// </summary>
            ftUnknown,
            ftString,
            ftInteger,
            ftDecimal,
            ftDouble,
            ftFloat,
            ftCurrency,
            ftBool,
            ftDate,
            ftDate99,
            ftTime,
            ftDateTime,
            ftAutoInc,
            ftMemo,
            ftWideString,
            ftBlob,
            ftCLOB,
            ftNone
        }

        /// <summary>
        /// 入力欄のラベルの位置
        /// </summary>
        public enum EditLabelPos
        {
            Left,
            Upper,
            Lower,
            Right
        }

        /// <summary>
        /// 入力欄の検索ボタンの種類（ボタンの絵が変わる）
        /// </summary>
        public enum SearchBtnType
        {
            SearcFrm,
            Calendar,
            NewOrder,
            TenKey
        }

        /// <summary>
        /// ドッキングパネルのボタン構成
        /// </summary>
        public enum DPnlStyle
        {
            Normal,
            NoBtn,
            UseCancelBtn,
            UseDoBtn,
            InTrans,
            Jyoplu
        }

        /// <summary>
        /// 排他する処理の種類（XCONT の Doing 項目ごと）
        /// </summary>
        public enum DoingType
        {
            dtFMRP,
            dtMakeSlip,
            dtSeiban,
            dtCaleKousin,
            dtRecov,
            dtSinc,
            dtKousin,
            dtReceRead,
            dtSlipRead,
            dtSeikRead,
            dtBumonGant,
            dtSeibGant,
            dtMakeTrce,
            dtTextRead,
            dtTrans
        }

        /// <summary>
        /// 更新の結果
        /// </summary>
        public enum KoushinResult
        {
            Succeed,
            Warn,
            Failed
        }

        /// <summary>
        /// 更新前チェックの指示
        /// </summary>
        public enum TKoushinMode
        {
            Normal,
            Cancel,
            Skip,
            ByPrimaryKey
        }

        /// <summary>
        /// 画面方式（設定値 0：ドック（MDI、MainForm2） 1：フロート（SDI））
        /// </summary>
        public enum TViewStyle
        {
            /// <summary>
            /// StandardStyle and SDIStyle are other names for FloatStyle, all with value 1, while
            /// setting 0 is DockStyle. ToString on 1 may print any of the three names, so compare
            /// by value, not by name text.
            /// </summary>
            DockStyle,
            FloatStyle,
            StandardStyle = FloatStyle,
            SDIStyle = FloatStyle
        }

        /// <summary>
        /// 日付の並び（設定値 0：YMD 1：DMY 2：MDY）
        /// </summary>
        public enum TYMDFormat
        {
            /// <summary>
            /// Settings 0, 1 and 2 match YMD, DMY and MDY by declaration order, so reordering the
            /// members changes what stored settings mean.
            /// </summary>
            YMD,
            DMY,
            MDY
        }

        public enum TShowShiftMode
        {
            NoShift,
            ShowShiftHead,
            ShowShfitTail,
            NoShowShift
        }

        public enum TShowYearMode
        {
            NoYear,
            ShowYear2,
            ShowYear4
        }

        public enum TDateCheckMode
        {
            NoDateCheck,
            DateCheck,
            DateNulCheck
        }

        /// <summary>
        /// 日付区切りを画面に出すか、印刷に出すか
        /// </summary>
        public enum TShowDateKugiriMode
        {
            NoDateKugiri,
            ShowDateKugiri,
            PrintDateKugiri,
            ShowPrintDateKugiri
        }

        /// <summary>
        /// 選択欄が参照するマスタ
        /// </summary>
        public enum TBaseTbl
        {
            Item,
            Head,
            Sect,
            Cust,
            Skyu,
            PayM,
            WMan,
            Work
        }

        /// <summary>
        /// DB の接続方式
        /// </summary>
        public enum DBType
        {
            DBSQLServer,
            DBSQLServer2,
            DBSQLServerODBC,
            DBSQLServerODBC2,
            DBOracleODP,
            DBOdpMan
        }

        /// <summary>
        /// 品目マスタ DORIREKIOYA の値
        /// </summary>
        public enum DoRirekiOya
        {
            /// <summary>
            /// NoExpand and AddRirekiKara both equal 2, so a stored 2 can't tell them apart and
            /// either name matches it.
            /// </summary>
            IsExpand = 1,
            NoExpand = 2,
            AddRirekiKara = 2
        }

        /// <summary>
        /// 品目マスタ DORIREKIKO の値
        /// </summary>
        public enum DoRirekiKo
        {
            Yes = 1
        }

        public enum eDoRirekiKo
        {
            /// <summary>
            /// This is a separate type from DoRirekiKo: 1 is DoRirekiKo.Yes and 0 is
            /// eDoRirekiKo.Mukou. Comparing one with the other needs a cast through int.
            /// </summary>
            Mukou = 0
        }

        /// <summary>
        /// 品目マスタ DOSEIBAN の値（0 は製番なし）
        /// </summary>
        public enum eDoSeiban
        {
            Und = 0,
            // The three kinds of fbs_SeibanSet, in its order.
            fbsV = 1,
            /// <summary>
            /// fbsV, fbsR and fbsT are the distinct bits 1, 2 and 4, so OR-ing fbsV and fbsT gives
            /// 5 with no collision. The enum has no Flags attribute, so ToString of 5 prints the
            /// number.
            /// </summary>
            fbsR = 2,
            fbsT = 4
        }

        /// <summary>
        /// 品目マスタ NOKANRI の値
        /// </summary>
        public enum NoKanri
        {
            Input = 1,
            Move = 9
        }

        /// <summary>
        /// 品目マスタ MATOMEH の値
        /// </summary>
        public enum MatomeH
        {
            IsRegister = 1,
            AfterRegisterSiyo = 2
        }

        /// <summary>
        /// 品目マスタ LOTHT の値
        /// </summary>
        public enum LotHTKind
        {
            /// <summary>
            /// Each WithoutTanka member is its base plus 10: 1 becomes 11 here, and 2 becomes 12 in
            /// LotHKind. The four values kept in the LOTHT column therefore never collide.
            /// </summary>
            PerOrder = 1,
            PerOrderWithoutTanka = 11
        }

        /// <summary>
        /// 品目マスタ LOTHT の値
        /// </summary>
        public enum LotHKind
        {
            EqualMoneyMinute = 2,
            EqualMoneyMinuteWithoutTanka = 12
        }

        /// <summary>
        /// 製番メンテの方式（MentProjBySlip の mode）
        /// </summary>
        public static class MentProjMode
        {
            /// <summary>
            /// A plain int const, not an enum, so any int can be passed where this mode is
            /// expected.
            /// </summary>
            public const int gmOoyose = 10;
        }

        /// <summary>
        /// 権限：解除は権限なし
        /// </summary>
        public static class Kengen
        {
            /// <summary>
            /// Kaijo is just another name for TKengen.None; as a const, its value is built into
            /// callers.
            /// </summary>
            public const TKengen Kaijo = TKengen.None;
        }

        /// <summary>
        /// 入力モード：通常
        /// </summary>
        public static class DMode
        {
            public const TDMode Normal = TDMode.NorM;
        }

        /// <summary>
        /// DB 種別：SQL Server
        /// </summary>
        public static class DBType1
        {
            public const TDBType SQLSVR = TDBType.MSSQLType;
        }

        /// <summary>
        /// 自動処理（スクリプト実行）の状態
        /// </summary>
        public class TAutoTask
        {
            /// <summary>
            /// Start and End only set On. Nokori, InqStrs, Btn and CmNum keep their values across
            /// runs, so a new run that needs them empty must clear them itself.
            /// </summary>
            public bool On;
            /// <remarks>まだ実行していない残りの指示</remarks>
            public string Nokori = "";
            /// <remarks>INQ 指示の並び（カンマ区切り）</remarks>
            public string InqStrs = "";
            /// <remarks>次の問合せで押すボタン</remarks>
            public string Btn = "";
            public int CmNum;

            public void Start()
            {
                On = true;
            }

            public void End()
            {
                On = false;
            }
        }

        /// <summary>
        /// One shared TAutoTask for the whole process; FromAutoTask is a separate flag that Start
        /// and End don't touch.
        /// </summary>
        public static TAutoTask AutoTask = new TAutoTask();
        public static bool FromAutoTask = false;
    }
}
