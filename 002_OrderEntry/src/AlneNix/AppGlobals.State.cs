/*
 * Holds the program's process-wide switches, counters and small numeric settings as static fields
 * of the shared AppGlobals partial class, so any code in the application reads and writes the same
 * values without passing them around. Nothing here runs logic. Each field starts at its
 * initializer when the class is first used, then keeps the last value any caller assigned. The
 * groups cover the size of the part structure, text read and write modes, which cached masters
 * have been loaded and when each last changed, and flags for work in progress.
 */
namespace AlneNix
{
    public static partial class AppGlobals
    {
        #region 構成の大きさ
        /// <remarks>階層の数（部品構成の LVL01..LVL10）</remarks>
        public const int KaisouSuu = 10;
        /// <remarks>工程の数（KOUTKBAN1..KOUTKBAN10）</remarks>
        public const int KouteiSuu = 10;
        /// <remarks>最終工程の工程番号（KBAN=0 が親の行）</remarks>
        public const int LastProc = 0;
        /// <remarks>ツリーの絵の番号：他製番の借り物</remarks>
        public const int Karimono = 15;
        public static int tabi = 0;
        #endregion

        #region テキスト読込・書出し
        /// <remarks>テキスト読込中（画面を出さずに処理する）</remarks>
        public static bool TextReadWrite = false;
        public static bool OrgTextReadwrite = false;
        public static bool TextWrite = false;
        public static bool TextReadFromGrid = false;
        public static bool TextReadNoNote = false;
        public static bool IsLogicNasiTextRead = false;
        public static bool IsTranRead = false;
        public static bool TeikeiReadMode = false;
        public static int TextReadRowNum = 0;
        public static bool ShuuchuuReading = false;
        public static bool ShuuchuuWriting = false;
        public static bool ReadingRece = false;
        public static bool ReadingMacro = false;
        public static bool WriteingMacro = false;
        public static bool SkipWriteingMacro = false;
        public static bool FromTogo = false;
        public static bool NoOld = false;
        public static bool NoComma = false;
        #endregion

        #region 読込んだメモリの状態
        /// <summary>
        /// One flag per cached master, named by the same suffixes as the ChangedTime fields below
        /// (Item, Prts, Sect, Seik, Chng, Work, Cust, Curr, Pack). All of them start false, and
        /// they stay false until something sets them.
        /// </summary>
        public static bool GottenMemoryItem = false;
        public static bool GottenMemoryPrts = false;
        public static bool GottenMemorySect = false;
        public static bool GottenMemorySeik = false;
        public static bool GottenMemoryChng = false;
        public static bool GottenMemoryWork = false;
        public static bool GottenMemoryCust = false;
        public static bool GottenMemoryCurr = false;
        public static bool GottenMemoryPack = false;
        /// <remarks>表ごとの最終変更時刻（yyMMddHHmmss の数値）</remarks>
        public static decimal ChangedTimeItem = 0;
        public static decimal ChangedTimePrts = 0;
        public static decimal ChangedTimeSect = 0;
        public static decimal ChangedTimeSeik = 0;
        public static decimal ChangedTimeChng = 0;
        public static decimal ChangedTimeWork = 0;
        public static decimal ChangedTimeCust = 0;
        public static decimal ChangedTimeCurr = 0;
        public static decimal ChangedTimePack = 0;
        public static bool ReReadMemoryOnBeginTrans = false;
        public static bool NeedMCaleOpen = false;
        public static bool Cale2SeikRead = false;
        #endregion

        #region 処理中の状態
        public static bool NowPrinting = false;
        /// <summary>
        /// DoLock and SuccessLock start true, unlike the flags around them, so code that reads them
        /// before any assignment sees locking on and the last lock as succeeded.
        /// </summary>
        public static bool DoLock = true;
        public static bool SuccessLock = true;
        public static bool LogWritten = false;
        public static bool ErrWritten = false;
        public static bool ErrExitOnPool = false;
        // On: a master's save stamps its change time and drops its cached row (ContStore.WriteKeyChangedTime);
        // the text read turns it off for its rows and back on after them (TextReadForm).
        public static bool WriteChangedTime = true;
        public static bool WriteLog = true;
        public static bool OutPutJournal = false;
        public static bool OutPutHeader = false;
        public static bool MakeDenpJibunBln = false;
        public static bool TempModifyKeyField = false;
        public static bool SkipAutoApprove = false;
        public static bool SkipWriteATrn = false;
        public static bool NowIn_MentSAct_AExpt = false;
        public static bool SyousaiKouteiNote = false;
        public static bool FCanMove = false;
        public static bool DevelopingDelv = false;
        /// <summary>
        /// Keys.None is the Windows Forms value for no key, so until this is assigned no search key
        /// is set.
        /// </summary>
        public static System.Windows.Forms.Keys KeySearch = System.Windows.Forms.Keys.None;
        public static bool UseNoKanri = true;
        public static bool UseSingleQuoteOnFieldVal = true;
        public static bool ssCanCostDisp = true;
        public static int TempSeibTenkaiManualMode = 0;
        public static int tmpUseDDList = 0;
        public static int OrgUseDDList = 0;
        public static int JrnlKonkai = 0;
        public static int fMRPCount = 0;
        /// <remarks>プロジェクト取込の件数</remarks>
        public static int ProjTorikomiHikiAddCount = 0;
        /// <summary>
        /// These six counters (added, modified and deleted, for Hiki and for Slip) start at zero
        /// and nothing in this class resets them, so a caller counting one import must zero them
        /// first.
        /// </summary>
        public static int ProjTorikomiHikiModCount = 0;
        public static int ProjTorikomiHikiDelCount = 0;
        public static int ProjTorikomiSlipAddCount = 0;
        public static int ProjTorikomiSlipModCount = 0;
        public static int ProjTorikomiSlipDelCount = 0;
        /// <remarks>誤差（設定 Gosa から起動時に作る）</remarks>
        public static decimal f45GosaMinus = 1m;
        /// <summary>
        /// Until startup replaces them, the values seen here are 1, 0.5 and 0.
        /// </summary>
        public static decimal Gosa45Value049 = 0.5m;
        public static decimal Gosa45Value001 = 0m;
        #endregion
    }
}
