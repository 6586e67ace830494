using System;
using System.Windows.Forms;
using static AlneNix.AppStartup;

namespace AlneNix
{
    public partial class AppUtilities
    {
        /// <summary>
        /// MsgDlg 메시지 종류를 정의한 열거형
        /// </summary>
        public enum TMsgDlgType
        {
            /// <summary>
            /// mtWarning is listed first, so it is the default value of this enum.
            /// </summary>
            mtWarning,
            mtError,
            mtInformation,
            mtConfirmation,
            mtCustom
        }

        /// <summary>
        /// MsgDlg 버튼을 정의한 열거형
        /// </summary>
        public enum TMsgDlgButtons
        {
            mbYes,
            mbNo,
            mbOK,
            mbCancel,
            mbAbort,
            mbRetry,
            mbIgnore,
            mbAll,
            mbHelp,
            mbNoToAll,
            mbYesToAll,
            /// <summary>
            /// The combined sets are separate sequential values, not bit flags, so buttons cannot
            /// be OR-ed together.
            /// </summary>
            mbYesNoCancel,
            mbOKCancel,
            mbAbortRetryIgnore
        }

        /// <summary>
        /// 데이터 테이블 및 파일이 존재하는 경우의 모드
        /// </summary>
        public enum TFileExistMode
        {
            /// <summary>
            /// Stop is listed first, so default(TFileExistMode) is Stop.
            /// </summary>
            Stop, DeleteFile, DeleteTable, Add
        }

        /// <summary>
        /// 날짜 길이를 설정하는 열거형들
        /// </summary>
        public enum DateLenCtrl
        {
            /// <summary>
            /// 연도 4자리
            /// </summary>
            FourDigitYear,

            /// <summary>
            /// 연도 2자리
            /// </summary>
            TwoDigitYear,

            /// <summary>
            /// 연도 1자리
            /// </summary>
            OneDigitYear,

            /// <summary>
            /// 월 2자리
            /// </summary>
            TwoDigitMonth,

            /// <summary>
            /// 월 1자리
            /// </summary>
            OneDigitMonth,

            /// <summary>
            /// 일 2자리
            /// </summary>
            TwoDigitDay,

            /// <summary>
            /// 일 1자리
            /// </summary>
            OneDigitDay,

            /// <summary>
            /// 숫자 1자리
            /// </summary>
            OneDigitSecond,

            /// <summary>
            /// 숫자 0자리(Default)
            /// </summary>
            NoDatePart,
        }

        /// <summary>
        /// 차트 데이터 구간
        /// </summary>
        public enum TBucketType
        {
            /// <summary>
            /// Each value is a length in days, so casting to int gives the bucket width. Month,
            /// Quarter, Half and Year are fixed approximations, not calendar periods. For example,
            /// a 365-day range split by Quarter (90) gives about 4 buckets. Season10 is listed
            /// after Season15 but has the smaller value, so declaration order is not value order.
            /// </summary>
            Day = 1, Week = 7, Season15 = 15, Season10 = 10,
            Month = 30, Quarter = 90, Half = 180, Year = 365
        }

        /// <summary>
        /// 입력창을 닫을 때 발생하는 이벤트
        /// </summary>
        public delegate void InputQueryCloseEvent(InputQueryForm inq);
    }
}
