/*
 * Holds the process-wide values of the running program in one static class: literal release and
 * version values, flags and strings about how the program was started, the logged-in user, and the
 * calendar positions and numbering counters that other code fills in. The shared-object and
 * setting regions hold no state of their own. Each access reads AppStartup or AppStartup.Network
 * at that moment, so those members show whatever AppStartup holds and must not be used before it
 * has built those objects. The other fields are plain statics that keep their defaults until other
 * code assigns them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// プログラム全体の共有値（起動中のプログラム、ログインユーザ、処理中フラグ、計算用の位置など）。
    /// 共有オブジェクトと設定値は AppStartup が持ち、ここでは同じ名前で取り次ぐ。
    /// </summary>
    public static partial class AppGlobals
    {
        #region リリース・バージョン
        /// <remarks>3つの起動プログラム(Tx, RaldaVel, TxService)のビルド日付と一致しなければ起動しない</remarks>
        public const string cReleaseDate = "2024/04/15";
        /// <remarks>ライセンス情報に書かれるTxのバージョン</remarks>
        public static int VersionNumber = 41;
        /// <remarks>ハードキーに書かれたTxのバージョン</remarks>
        public const int cVerInt = 41;
        /// <remarks>サービス用ハードキーのバージョン</remarks>
        public const int cVerSV = 41;
        /// <summary>
        /// TxExeName is a const, so callers get the text compiled into them. MySystemName and
        /// MyTrayName are writable statics that carry the same 41 as cVerInt and cVerSV. None of
        /// them is derived from those constants, so a new version number has to be written into
        /// each literal.
        /// </summary>
        public const string TxExeName = "Tx41.exe";
        public static string MySystemName = "Tx41";
        public static string MyTrayName = "TxService41";
        /// <remarks>難読化していないビルドなので false</remarks>
        public static bool Nandokuka_Lib = false;
        public static string NotNandokukaStr = "";
        #endregion

        #region 起動中のプログラム
        /// <remarks>"Tx"、cService、cServiceTool、cDbTool のどれか</remarks>
        public static string Iam = "";
        public static bool IamTx = true;
        /// <summary>
        /// Nothing is stored here: each read goes to LicenseManager.cService, while cServiceTool
        /// and cDbTool below are local constants.
        /// </summary>
        public static string cService => LicenseManager.cService;
        public const string cServiceTool = "SettingTool";
        public const string cDbTool = "DBSetting";
        /// <remarks>"First" は初回接続</remarks>
        public static string HowConnect = "";
        public static TSystemMode SystemMode = TSystemMode.UnKnown;
        public static bool DevelopMode = false;
        public static bool ProtectMode = false;
        public static bool NoTransForDebug = false;
        public static bool SQLTestMode = false;
        public static bool EnvVerUp_Upgrading = false;
        public static string ApplicationExitFromLicense = "";
        public static DateTime? RegistryKigen = null;
        public static DateTime? HkeySiyouKigen = null;
        public static string InitReadFolder = "";
        public static string script = "";
        public static string LogFileName = "";
        public static bool NowShutDown = false;
        public static bool NowForceShutDown = false;
        public static bool IsDblLogIn = false;
        /// <summary>
        /// Set from DateTime.Now when the class's static fields are initialised, at or before first
        /// use, not at login. It changes only when other code assigns it.
        /// </summary>
        public static DateTime LastOpeTime = DateTime.Now;
        public static string ExecutedSQL = "";
        #endregion

        #region ログインユーザ
        public static string MyUserID = "";
        public static string MyUserName = "";
        public static string MyPassWord = "";
        public static string MyGroupID = "";
        public static int MyGroupLevel = 0;
        public static string MyPlantID = "";
        /// <remarks>ユーザIDとユーザ名</remarks>
        public static Dictionary<string, string> AllUserNameList = new Dictionary<string, string>();
        #endregion

        #region 言語
        /// <summary>
        /// UseImeLangSet must hold exactly the same strings as LangStrList, since the comparisons
        /// are by text; a new language that needs the IME goes into both lists with the same
        /// spelling.
        /// </summary>
        public static string[] LangStrList = new string[] { "Japanese", "English", "Chinese", "ChiTrad", "Vietnam" };
        /// <remarks>IMEを使う言語</remarks>
        public static string[] UseImeLangSet = new string[] { "Japanese", "Chinese", "ChiTrad" };
        /// <summary>
        /// Evaluated on every read with an ordinal, case-sensitive comparison, so "japanese" in
        /// lower case reads as not Japanese.
        /// </summary>
        public static bool isJapanese => MessageTranslator.ReadLanguage == "Japanese";
        #endregion

        #region 共有オブジェクト（AppStartup が持つもの）
        /// <summary>
        /// Every member of this region forwards to AppStartup and caches nothing. A read made
        /// before AppStartup has assigned an object returns what AppStartup held then, possibly
        /// null, and a later read sees any replacement.
        /// </summary>
        public static DataContext Teigi => AppStartup.Teigi;
        public static ErrorHandler Err => AppStartup.Err;
        public static JournalLogger Log => AppStartup.Log;
        /// <summary>
        /// Counter and RR are the only members here with setters, and they write straight into
        /// AppStartup. Every other reader of AppStartup.Counter or AppStartup.Sessions therefore
        /// sees the assignment.
        /// </summary>
        public static ProgressCounterForm Counter { get => AppStartup.Counter; set => AppStartup.Counter = value; }
        public static OptionFlags Opt => AppStartup.Opt;
        public static List<FuncGroup> SetList => AppStartup.SetList;
        public static bool IsLoaded => AppStartup.IsLoaded;
        public static TDBConnType OrgDBConnType => AppStartup.OrgDBConnType;
        /// <summary>
        /// UL and StringUtil are two names for the one AppStartup.Ui object; a change made through
        /// either shows through the other.
        /// </summary>
        public static AppUtilities UL => AppStartup.Ui;
        public static AppUtilities StringUtil => AppStartup.Ui;
        public static SqlBuilder GL => AppStartup.GeneralDb;
        public static SettingStore RLX => AppStartup.ReportDb;
        public static ContStore CL => AppStartup.ClientDb;
        public static InventoryCalculator LL => AppStartup.LedgerDb;
        public static AppSettings NN => AppStartup.Network;
        public static ConfigManager PP => AppStartup.Pipeline;
        public static ServiceConfig FF => AppStartup.Config;
        public static BindingSource BNN => AppStartup.NetworkBinding;
        public static MemoryCache ML => AppStartup.MonitorLib;
        public static FunctionCatalog FL => AppStartup.FileLib;
        public static FuncPermissionManager RR { get => AppStartup.Sessions; set => AppStartup.Sessions = value; }
        #endregion

        #region 設定値（AppStartup.Network の値）
        /// <remarks>仮想日：実際の日付からの日数</remarks>
        public static double DefDate => AppStartup.Network.DefDate;
        public static bool InputDate => AppStartup.Network.InputDate;
        public static bool TranIntfSenyou => AppStartup.Network.TranIntfSenyou;
        public static bool UseDbDate => AppStartup.Network.UseDbDate;
        public static bool WriteTranLog => AppStartup.Network.WriteTranLog;
        #endregion

        #region 起動時に設定値から写す値
        /// <remarks>起動時に AppStartup.Network.ViewStyle を読んだ時点の画面方式。途中で変えない</remarks>
        public static TViewStyle ViewStyle = TViewStyle.FloatStyle;
        public static int Maxb = 0;
        public static int MaxLevel = 0;
        public static string CalendarRange = "";
        public static string PGntCrtRange = "";
        public static double DefDate_Org = 0;
        /// <summary>
        /// These start at 30 and 15 and are separate from the AppSettings items of the same names.
        /// A changed setting reaches these fields only when code copies it.
        /// </summary>
        public static int CommandTimeout = 30;
        public static int ConnectionTimeout = 15;
        public static int OracleFecthSize = 0;
        public static int LockMaxRetryCount = 0;
        public static int LockLocalWaitMSec = 0;
        public static int LockQueryLockTimeoutFirstMSec = 0;
        public static int LockQueryLockTimeoutWaitMSec = 0;
        public static float FontSizeSys = 9;
        public static float FontSizeData = 9;
        public static double FontSizeRatioSys = 1;
        public static double FontSizeRatioData = 1;
        public static string FontNameSys = "";
        public static int EditHeight = 0;
        /// <remarks>ラベルが上にある入力欄の高さ（入力欄とラベルの二段）</remarks>
        public static int EditUpperHeight => EditHeight * 2;
        public static int EditWidth = 0;
        public static int EditBxLeft = 0;
        public static bool HeaderWrapMode = false;
        public static bool HideOnAutoTask = false;
        public static bool MakeLogFields = false;
        public static bool UseTaskOnGetObj = false;
        public static bool GetOptByChar = false;
        public static bool CalcNoukiFromOyaNDate = false;
        public static bool TextNoKanzan = false;
        public static string DateSeparator = "/";
        public static string ShortDateFormat = "YY/MM/DD";
        /// <remarks>年月日文字列の長さ（日付区切りありなしで MainForm6 が変える）</remarks>
        public static int YMD19len = 9;
        public static int YMDlen = 6;
        public static int MDlen = 4;
        public static int SeikFixGridCol = 0;
        #endregion

        #region 日付・カレンダー位置
        /// <remarks>今日（yyyyMMdd + シフト）</remarks>
        public static string Today19S = "";
        public static string TodayS = "";
        public static string TodaySr = "";
        public static string Today99 = "";
        /// <remarks>仮想日の時刻差</remarks>
        public static TimeSpan DefTime = new TimeSpan(0);
        public static int TodayPoint = 0;
        public static int SaCaleP = 0;
        public static int FDateCalePoint = 0;
        public static int LDateCalePoint = 0;
        public static int WideCaleP0 = 0;
        public static int WideCaleP1 = 0;
        public static int WideCalePEnd = 0;
        public static int MaxNoukiP = 0;
        /// <remarks>カレンダー配列の過去側に足す余白</remarks>
        public const int CaleAddCount = 10;
        public static string SeikPV1Date = "";
        public static string Shime = "";
        public static string NextShime = "";
        public static string Zenkaishime = "";
        public static string PGntCrtDisplayStartDay = "";
        public static string PGntCrtDisplayEndDay = "";
        public static int FixKigenKikan = -1;
        public static decimal MyMemoryCalendarReadTime = 0;
        public static decimal OyakSetTime = 0;
        public static List<string> ShiftSetteiList = new List<string>();
        public static string ShiftErrStr = "";
        #endregion

        #region 伝票番号（-1 は未採番）
        /// <summary>
        /// Each counter has a LengthNum field with the same stem below, and AppSettings has
        /// LastNumOrder and HeadOrder items for the same 23 stems. This field is its own static, so
        /// writing it does not change the stored AppSettings value of the same name.
        /// </summary>
        public static int LastNumOrderWork = -1;
        public static int LastNumOrderSlip = -1;
        public static int LastNumOrderGaic = -1;
        public static int LastNumOrderCons = -1;
        public static int LastNumOrderTuika = -1;
        public static int LastNumOrderHaiso = -1;
        public static int LastNumOrderDelv = -1;
        public static int LastNumOrderRece = -1;
        public static int LastNumOrderSrvc = -1;
        public static int LastNumOrderNewSrvc = -1;
        public static int LastNumOrderSonotaJ = -1;
        public static int LastNumOrderSonota = -1;
        public static int LastNumOrderSonotaH = -1;
        public static int LastNumOrderIdou = -1;
        public static int LastNumOrderNyuk = -1;
        public static int LastNumOrderPick = -1;
        public static int LastNumOrderSeiban = -1;
        public static int LastNumOrderSeibanAuto = -1;
        public static int LastNumOrderHsFc = -1;
        public static int LastNumOrderZaikAct = -1;
        public static int LastNumOrderPay = -1;
        public static int LastNumOrderSky = -1;
        public static int LastNumOrderSPick = -1;
        /// <remarks>番号部の桁数（0 以下なら次の採番で求める）</remarks>
        public static int LengthNumWork = 0;
        public static int LengthNumSlip = 0;
        public static int LengthNumGaic = 0;
        public static int LengthNumCons = 0;
        public static int LengthNumTuika = 0;
        public static int LengthNumHaiso = 0;
        public static int LengthNumDelv = 0;
        public static int LengthNumRece = 0;
        public static int LengthNumSrvc = 0;
        public static int LengthNumNewSrvc = 0;
        public static int LengthNumSonotaJ = 0;
        public static int LengthNumSonota = 0;
        public static int LengthNumSonotaH = 0;
        public static int LengthNumIdou = 0;
        public static int LengthNumNyuk = 0;
        public static int LengthNumPick = 0;
        public static int LengthNumSeiban = 0;
        public static int LengthNumSeibanAuto = 0;
        public static int LengthNumHsFc = 0;
        public static int LengthNumZaikAct = 0;
        public static int LengthNumPay = 0;
        public static int LengthNumSky = 0;
        public static int LengthNumSPick = 0;
        #endregion
    }
}
