/*
 * Keeps license state, error messages and a log as rows of the shared settings table named by
 * AppStartup.MngeTbl, each row keyed by USERID, SECTION and ENTRY. MakeInstance sets CurrentRole
 * and builds the static ClientManager and ServerManager as the role needs, connects them, sets
 * their timer intervals and log level, derives the static AngouKey, and then asks the server
 * manager whether another server is alive. Where_Static, Insert_Static, Update_Static and
 * Delete_Static build the SQL, passing SECTION, ENTRY and values through ToEncrypt. Set_Val and
 * GetTextVal_WithDTCheck use them to write a value stamped with its time and to read it back with
 * a freshness check. Because ToEncrypt's Dynamic key appends AngouKey, MakeAngouKey has to run
 * before any Dynamic value is written or read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;
using System.Drawing;
using System.IO;
using System.Text;

namespace AlneNix
{
	/// <summary>
	/// ライセンスチェック機能
	/// </summary>
	public class LicenseManager
	{
		//タイマーで繰り返す間隔
		public const int cDef_TimerInterval_sec = 300;
		/// <summary>
		/// The setter falls back to the 300-second default rather than clamping to the nearest
		/// bound. For example, 5 becomes 300, 3601 becomes 300, and 6 is kept as 6.
		/// </summary>
		public int TimerInterval_sec                   //範囲外ならデフォルト値にセット
		{
			get { return timerInterval_sec; }
			set
			{
				if ((cMin_TimerInterval_sec > value) ||
					(cMax_TimerInterval_sec < value)
					)
				{
					timerInterval_sec = cDef_TimerInterval_sec;
				}
				else
				{
					timerInterval_sec = value;
				}
			}
		}
		/// <summary>
		/// Both bounds are inclusive in the TimerInterval_sec setter, so 6 and 3600 are accepted as
		/// given.
		/// </summary>
		protected const int cMin_TimerInterval_sec = 6;
		protected const int cMax_TimerInterval_sec = 3600;
		protected const int CheckLogLevel = 1;
		/// <summary>
		/// MakeInstance sets this to twice the server timer interval, rounded up. IsAliveDate then
		/// adds 30 seconds to it, so with a 300-second interval a written value stays live for 630
		/// seconds.
		/// </summary>
		protected static int AllowSpan_sec; //サーバーとの最大許容差時間(秒)
		//
		//以降キーワード
		//
		public const string cSe_ErrMsg = "SERVERERRMSG";
		public const string cWarning = "WARNING";
		public const string cSe_Client = "CLIENT";              //クライアント用情報
		protected const string cSe_HkyExist = "HKEYEXIST";
		protected const string SectionVersion = "TXVERSION";
		protected const string cSe_Lang = "LANGUAGE";
		protected const string cSe_UsingExpiry = "USINGEXPIRY"; //使用権
		protected const string cSe_MainteExpiry = "MAINTEEXPIRY";   //保守権
		public const string cSe_Log = "LOG";
		public const string cSe_LogInfo = "LOGINFO";
		public const string cSe_HeadCount = "XHEADCOUNT";
		public const string cE_LogKey = "LOGKEY";
		protected const string EntryLicense = "LICENSE";
		protected const string cSe_Opt = "OPTION";
		public const string cSe_AngouKey = "ANGOUKEY";
		public const string cIU_Server = "WINSERVER";
		public MngeData2 MngeData;
		/// <summary>
		/// Used as GroupLevel for rows written with Dynamic false and for the log-level row.
		/// Dynamic rows get 123 and log rows get 321.
		/// </summary>
		public const int cLeavNum = 333;
		public const string cSe_EnvCheck = "ENVCHECK";
		public const string cE_RegKigen = "REGKIGEN";
		public const string cE_AlertDate = "ALERTDATE";
		protected const string cErrMsg_HkyNotMsg = "HardKey is not foud";
		protected const string cVal_NoLimitDate = "NOLIMIT";

		protected const string cVal_Empty = "";

		/// <summary>
		/// Base key for StringUtility.EncryptString and DecryptString. ToEncrypt and ToDecrypt
		/// append AngouKey to it when Dynamic is true.
		/// </summary>
		private const string cCryptKey = "CRYPT_KEY_PLACEHOLDER";

		//=====================================================
		//ログレベル
		//
		public const int cLoglevel = 100;
		/// <summary>
		/// LogWrite_Static writes an entry only when its level is at most the static LogLevel. A
		/// higher number therefore means a more detailed log.
		/// </summary>
		protected const int WarningLogLevel = 98;
		protected const int cInfolvl = 99;

		//
		public SettingStore LicenseDb;
		/// <summary>
		/// Mail-side store and its row helper. Connect opens them with the same connection setting
		/// as LicenseDb.
		/// </summary>
		public MngeData2 MngeDataMail;
		public SettingStore RLMail;

		public DataRowEditor OraKillSessionData;

		/// <summary>
		/// Created by MakeInstance. Static helpers given a null store fall back to one of these
		/// through GetRightRL or GetRightMngeData.
		/// </summary>
		public static LicenseClient ClientManager;
		public static LicenseTimerServer ServerManager;

		/// <summary>
		/// Set by every MakeAngouKey call and shared across all instances. DeleteAngouKey builds
		/// its SQL from angouWhere, so MakeAngouKey must have run on the same instance first.
		/// </summary>
		private static string encSection;
		private static string encEntry;
		private string angouWhere;

		protected OperationOutcome LicenseResult = new OperationOutcome();

		public string OraUserName = "";

		//
		//オプションの表記
		//
		protected int timerInterval_sec = cDef_TimerInterval_sec;
		/// <summary>
		/// Pairs option codes with function items. OptToFunc looks a code up by key, while
		/// FuncToOpt scans the values and returns the first key whose item matches.
		/// </summary>
		private Dictionary<OptCd, FuncItem> OptDic = new Dictionary<OptCd, FuncItem>()
		{
			{OptCd.FMRP, AppStartup.FileLib.OptFMRP},
			{OptCd.SetSeisan, AppStartup.FileLib.OptSetSeisan},
			{OptCd.Heijyun, AppStartup.FileLib.OptHeijyun},
			{OptCd.MultiLocation, AppStartup.FileLib.OptMultiLocation},
			{OptCd.BumoGant, AppStartup.FileLib.OptBumoGant},
			{OptCd.Haraidasi, AppStartup.FileLib.OptHaraidasi},
			{OptCd.Koutei, AppStartup.FileLib.OptKoutei},
			{OptCd.Pull, AppStartup.FileLib.OptPull},
			{OptCd.Singouki, AppStartup.FileLib.OptSingouki},
			{OptCd.SCM, AppStartup.FileLib.OptSCM},
			{OptCd.Jyuchuu, AppStartup.FileLib.OptJyuchuu},
			{OptCd.Seiban, AppStartup.FileLib.OptSeiban},
			{OptCd.Proj, AppStartup.FileLib.OptProj},
			{OptCd.BMInfo, AppStartup.FileLib.OptMInfo},
			{OptCd.Rireki, AppStartup.FileLib.OptRireki},
			{OptCd.Hinsitu, AppStartup.FileLib.OptHinsitu},
			{OptCd.Transaction, AppStartup.FileLib.OptTransaction},
			{OptCd.NaibuTou, AppStartup.FileLib.OptNaibuTou},
			{OptCd.Delv, AppStartup.FileLib.OptDelv},
			{OptCd.Sai, AppStartup.FileLib.OptSai},
			{OptCd.MultiPlant, AppStartup.FileLib.OptMultiPlant},
			{OptCd.PTJBi, AppStartup.FileLib.OptHaiso},
			{OptCd.Srvc, AppStartup.FileLib.OptSrvc},
			{OptCd.Daitai, AppStartup.FileLib.OptDaitai},
		};

		/// <summary>
		/// The `this is LicenseClient` test sees the runtime type even inside this base
		/// constructor, so a LicenseClient gets connection name "RLC" and any other subclass gets
		/// "RLV". The stores are only created here and are opened later by Connect.
		/// </summary>
		public LicenseManager()
		{
			string Conn;
			if (this is LicenseClient)
			{
				Conn = "RLC";
			}
			else
			{
				Conn = "RLV";
			}

			LicenseDb = new SettingStore(Conn);
			// MngeData wraps LicenseDb, so its inserts and reads use the same connection.
			MngeData = new MngeData2(LicenseDb);

			OraKillSessionData = new DataRowEditor();

			RLMail = new SettingStore("RLM"); //Connection　String用の文字列を入れる。
			MngeDataMail = new MngeData2(RLMail);
		}

		//===============================================================================================
		/// <summary>
		/// イニシャル
		/// </summary>
		/// <param name="HowConnect">
		/// OpenConnection用
		/// </param>
		/// <returns></returns>
		public static TServerStatus MakeInstance(ApplicationRole _Iam, string HowConnect = "")
		{
			TServerStatus ret = TServerStatus.NotTableExist;

			// CurrentRole is set first because the role checks below, LogWrite and the log
			// identity all read it.
			CurrentRole = _Iam;

			// Only Tx and DBSetting build a client manager. Service, SettingTool and any other
			// role go straight to the server manager.
			if ((CurrentRole == ApplicationRole.Tx) ||
				(CurrentRole == ApplicationRole.DBSetting))
			{
				ClientManager = new LicenseClient();

				ClientManager.TimerClient = new System.Timers.Timer();
				// The client's ticks show messages and read the settings through the screens'
				// connection, so they are raised on the thread that runs the client's windows.
				ClientManager.TimerClient.SynchronizingObject = UiThreadInvoker();
				ClientManager.TimerClient.Elapsed += new System.Timers.ElapsedEventHandler(ClientManager.Elapsed_TimerClient);

				// On failure the user sees message 40706 and the method returns with ClientManager
				// assigned but ServerManager not rebuilt.
				if (!ClientManager.Connect(AppStartup.Config.MngeConn, HowConnect))
				{
					AppStartup.Ui.MsgBox(MessageTranslator.TransMsg(40706), null );
					return ret;
				}

				// DBSetting only needs AngouKey, which the client reads or creates, and never
				// builds a server manager.
				if (CurrentRole == ApplicationRole.DBSetting)
				{
					ClientManager.MakeAngouKey(out AngouKey, false);
					return ret;
				}

				// The interval is 300 seconds times cBairituForDevelopMode, passed through the
				// setter. A factor of 0.5 gives 150, 3 gives 900, and 20 gives 6000, which is out
				// of range and so resets to 300.
				ClientManager.TimerInterval_sec = System.Convert.ToInt32(cDef_TimerInterval_sec * cBairituForDevelopMode);
			}

			// Reached by Tx, Service, SettingTool and any other role except DBSetting, which has
			// already returned.
			ServerManager = new LicenseTimerServer();

			ServerManager.TimerServer = new System.Timers.Timer();
			// In the client, the seats are kept on the same thread as its own ticks.
			if (CurrentRole == ApplicationRole.Tx)
				ServerManager.TimerServer.SynchronizingObject = ClientManager.TimerClient.SynchronizingObject;
			ServerManager.TimerServer.Elapsed += new System.Timers.ElapsedEventHandler(ServerManager.Elapsed_TimerServer);

			if (!ServerManager.Connect(AppStartup.Config.MngeConn, HowConnect))
			{
				AppStartup.Ui.MsgBox(MessageTranslator.TransMsg(40706), null );
				return ret;
			}

			ServerManager.TimerInterval_sec = System.Convert.ToInt32(cDef_TimerInterval_sec * cBairituForDevelopMode);

			// Uses the interval after the setter's range check. For example, 300 gives 600 and 150
			// gives 300.
			AllowSpan_sec = System.Convert.ToInt32(Math.Ceiling(ServerManager.TimerInterval_sec * 2.0));

			// On the first call the static LogLevel is still -999, so LogLevelMent reads the
			// stored level, or seeds 0. On a later call the level already in memory is written
			// back to the table instead.
			ServerManager.LogLevelMent(LogLevel);

			// RetryCount defaults to 10 and ReleaseTime to 0 when their system rows are missing.
			ServerManager.RetryCount = ServerManager.LicenseDb.GetInt("HKey", "RetryCount", 10, AppGlobals.AttribType.sys);
			ServerManager.ReleaseTime = ServerManager.LicenseDb.GetInt("ServiceMemory", "ReleaseTime", 0, AppGlobals.AttribType.sys);
			//デフォルトはＯＮ
			ServerManager.OraKillSession = ServerManager.LicenseDb.GetBool("ServiceMemory", "OraKillSesson", true, AppGlobals.AttribType.sys);

			//=================================================================
			if ((CurrentRole == ApplicationRole.SettingTool) || (CurrentRole == ApplicationRole.DBSetting))
			{
				return ret;
			}

			// Reads the stored key, creating it when absent, so AngouKey is set before the Dynamic
			// encryption that ExistServer and later reads rely on.
			ServerManager.MakeAngouKey(out AngouKey, false);

			// The service first calls DeleteAll and then regenerates the key with reset true,
			// replacing the value read just above.
			if (CurrentRole == ApplicationRole.Service)
			{
				ServerManager.DeleteAll(false, true, true);

				//アンゴウキーの作成とセットを行う。
				ServerManager.MakeAngouKey(out AngouKey, true);
			}

			// Only AnotherServer and ThisServer are handled. Any other status is returned
			// unchanged with the server timer not started.
			ret = ServerManager.ExistServer();
			switch (ret)
			{
				case TServerStatus.AnotherServer: //他の生存サーバーがある
					// Another live server owns the timer work, so this one disables its timer and
					// records the current user's name in the log.
					ServerManager.TimerServer.Enabled = false;
					LogWrite_Static(ServerManager.MngeData, AppGlobals.MyUserID, 0, MessageTranslator.TransMsg(29717) + AppGlobals.MyUserName);
					break;

				case TServerStatus.ThisServer:
					//===============================================================
					//専用記録
					string Uid = cService;
					string MainMsg = MessageTranslator.TransMsg(39571);
					if (CurrentRole == ApplicationRole.Tx)
					{
						Uid = AppGlobals.MyUserID;
						MainMsg = MessageTranslator.TransMsg(38237);
					}

					string relMsg = MessageTranslator.TransMsg(42216);
					if (!TextExtensions.isNull(AppGlobals.NotNandokukaStr))
					{
						relMsg = MessageTranslator.TransMsg(42217);
					}
					LogWrite_Static(ServerManager.MngeData, Uid, 0,
						MainMsg + "by_" + CurrentRole.ToString() + "  " + Path.GetFileName(Application.ExecutablePath) + "  (" + relMsg + ":" + AppGlobals.cReleaseDate + ")");
					//
					//専用記録終わり
					//===============================================================

					ServerManager.DeleteAll(false, true, true);

					ServerManager.GetMailPortNum();
					ServerManager.TimerEventServer(0);
					ServerManager.StartTimer();
					break;
			}

			return ret;
		}

		/// <summary>
		/// A control of the calling thread with its window made, so that a timer's ticks are posted
		/// to that thread's message loop.
		/// </summary>
		private static System.ComponentModel.ISynchronizeInvoke UiThreadInvoker()
		{
			Control invoker = new Control();
			invoker.CreateControl();
			return invoker;
		}

		//==============================================
		//
        public static bool UseRemoteLK
        {
            set { mbt = value; }
            get { return mbt; }
        }
        private static bool mbt = false;

        /// <summary>
        /// The getter and setter go straight to the public field _ReceiveDefTime, so both names
        /// refer to one flag.
        /// </summary>
        public static bool SkipMailSend
        {
            set { _ReceiveDefTime = value; }
            get { return _ReceiveDefTime; }
        }
		//
		//==============================================

		public static bool TestModeLicense = false;   //引数の文字列が「na」なら trueにしている
		public static bool TestModeWriteCKey = false; //引数の文字列が「wc」なら trueにしている

		/// <summary>
		/// When true, MakeAngouKey hands back an empty key, so Dynamic encryption uses cCryptKey
		/// alone.
		/// </summary>
		public static bool TestAngouKey = false;      //試験目的以外は false に設定

		/// <summary>
		/// Multiplies the default timer interval in MakeInstance. SetArgs changes it only when the
		/// parsed value is above zero. Values below 1 also turn on DebLog.
		/// </summary>
		public static double cBairituForDevelopMode = 1d;
		/// <summary>
		/// Prefix for the debug file path. DebLog appends the role name and ".log" to it.
		/// </summary>
		private static string DebLogPath = MessageTranslator.TransMsg(39239);
		public static bool DoMailAngou = true;
		public static bool _ReceiveDefTime = false;
		public static int SkipMailSendCount = 0;
		public static string KadouchuuMsg = "";
		/// <summary>
		/// Stays Tx until MakeInstance assigns the real role.
		/// </summary>
		public static ApplicationRole CurrentRole = ApplicationRole.Tx;

		/// <summary>
		/// The key row sits under USERID ALL. Its SECTION and ENTRY are encrypted with the base key
		/// only, since the dynamic key does not exist yet. TEXTVAL holds the encrypted creation
		/// time, and STRVAL the part of that text from position 12 on. The key returned is the
		/// first five characters of STRVAL.
		/// </summary>
		public void MakeAngouKey(out string agk, bool ResetAngouKey)
		{
			encSection = StringUtility.EncryptString(cSe_AngouKey, cCryptKey);
            encEntry = StringUtility.EncryptString(EntryLicense, cCryptKey); 

			angouWhere = " where USERID=" + LicenseDb.QuoteValue("ALL") +
				" and SECTION=" + LicenseDb.QuoteValue(encSection) +
				" and ENTRY=" + LicenseDb.QuoteValue(encEntry);

			string kakonnT;

			// A reset overwrites STRVAL, TEXTVAL and the input date of the row matched by
			// angouWhere with values from the current time.
			if (ResetAngouKey) //新規
			{
				string kakonnDate = StringUtility.EncryptString(DateTimeToStr(DateTime.Now), cCryptKey);
				kakonnT = TextExtensions.Substr(kakonnDate, 12, kakonnDate.Length);
				LicenseDb.ExeSQL("update " + AppStartup.MngeTbl +
					" set STRVAL=" + LicenseDb.QuoteValue(kakonnT) +
					",TEXTVAL=" + LicenseDb.QuoteValue(kakonnDate) +
					LicenseDb.SetInputDate(false) +
					angouWhere);
			}
			else
			{
				// When no STRVAL is found, a fresh row with GroupLevel 123 is inserted, so a first
				// run creates the key.
				kakonnT = LicenseDb.GetStr("select STRVAL from " + AppStartup.MngeTbl + angouWhere);
				if (TextExtensions.isNull(kakonnT))
				{
					string kakonnDate = StringUtility.EncryptString(DateTimeToStr(DateTime.Now), cCryptKey);
					TMngeRc MngeRc;
					MngeRc = new TMngeRc();
					MngeRc.UserID = "ALL";
					MngeRc.GroupLevel = 123; //ALLの専用レベル
					MngeRc.Section = encSection;
					MngeRc.Entry = encEntry;
					// In write-check test mode, CKey gets a readable label cut to 40 characters.
					// Otherwise it is "NONE".
					if (TestModeWriteCKey)
					{
						MngeRc.CKey = TextExtensions.Substr("ANGOUKEY / LICENSE / " + kakonnDate, 0, 40);
					}
                    else
                    {
                        MngeRc.CKey = "NONE";
                    }
					MngeRc.TextVal = kakonnDate;
					kakonnT = TextExtensions.Substr(kakonnDate, 12, kakonnDate.Length);
					MngeRc.StrVal = kakonnT;
					MngeData.Insert(MngeRc);
				}
			}

			// Only five characters of STRVAL become the key.
			agk = TextExtensions.Substr(kakonnT, 0, 5);
			if (TestAngouKey)
			{ agk = cVal_Empty; }
		}
		/// <summary>
		/// Removes the key row using the clause left by this instance's last MakeAngouKey call.
		/// </summary>
		public void DeleteAngouKey()
		{
			LicenseDb.ExeSQL("delete " + AppStartup.MngeTbl + angouWhere);
		}

		//==============================================================================

		public bool NeedCheckInForm()
		{
			if (!AppStartup.Teigi.Mnge.IsCreated)
			{
				return false;
			}

			string sql = "select count( * ) " +
				" from " + AppStartup.MngeTbl +
				" where USERID=" +
				LicenseDb.QuoteValue("ALL") +
				" and SECTION=" +
				LicenseDb.QuoteValue("USERS") +
				" and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", LicenseDb.QuoteValue("ADMIN"));

			return 0 < LicenseDb.GetInt(sql);
		}
		//==============================================================================

		/// <summary>
		/// 接続して　テーブル名を作る
		/// </summary>
		/// <returns></returns>
		public virtual bool Connect(ServiceConfig.DBConnSetting cfgDBConn, string HowConnect = "")
		{
			bool ret = LicenseDb.SetOpenConnection(cfgDBConn, HowConnect, false);

			RLMail.SetOpenConnection(cfgDBConn, HowConnect, false);
			
			LicenseDb.teigi = Teigi;

			if (!LicenseDb.teigi.Mnge.IsCreated)
			{
				return false;
			}

			return ret;
		}

		//==============================================================================
		//
		//　各サブルーチン
		//
		//==============================================================================
		private static SettingStore GetRightRL(bool fromSv)
		{
			return (fromSv ? ServerManager.LicenseDb : ClientManager.LicenseDb);
		}
		private static MngeData2 GetRightMngeData(bool fromSv)
		{
			return (fromSv ? ServerManager.MngeData : ClientManager.MngeData);
		}
		//
		//' テーブルをFROMを頭につけて参照して、そこからWhereを作る
		//
		protected string FromWhere(
			string ui,
			string sct,
			string ent = null,
			string txt = null,
			DateTime? CompareDT = null,
			bool DoAngou = true,
			bool Dynamic = true)
		{
			return " from " + AppStartup.MngeTbl + Where(ui, sct, ent, txt, CompareDT, DoAngou, Dynamic);
		}

		//
		//' テーブルを参照して、Where条件を作る
		//
        protected static string Where_Static(
            SettingStore RLForWhere,
            string ui,
            string sct,
            string ent,
            string txt,
            DateTime? CompareDT = null,
            bool DoAngou = true,
            bool Dynamic = true,
            bool fromSv = true)
        {
            // A null store is replaced by the server or client store according to fromSv.
            if (RLForWhere == null)
            {
                RLForWhere = GetRightRL(fromSv);
            }

            string sctstr = "";
            if (sct != null)
            {
                sctstr = " and SECTION=" + RLForWhere.QuoteValue(ToEncrypt(sct.ToUpper(), DoAngou, Dynamic));
            }

            string entstr = "";
            if (ent != null)
            {
                entstr = " and ENTRY=" + RLForWhere.QuoteValue(ToEncrypt(ent.ToUpper(), DoAngou, Dynamic));
            }

            string strval = "";
            if (CompareDT != null)
            {
                strval = " and STRVAL=" + RLForWhere.QuoteValue(ToEncrypt(DateTimeToStr(CompareDT), DoAngou, Dynamic));
            }

            string txtval = "";
            if (txt != null)
            {
                txtval = " and SECTION<>" + RLForWhere.QuoteValue("ROLES") + " and " + RLForWhere.SQL.Cast("TEXTVAL", true) + "=" + RLForWhere.QuoteValue(ToEncrypt(txt, DoAngou, Dynamic));
            }

            return " where USERID=" + RLForWhere.QuoteValue(ui) +
                sctstr + entstr + strval + txtval;
        }
        /// <summary>
        /// Instance form that always builds the clause through this instance's LicenseDb.
        /// </summary>
        protected string Where(
            string ui,
            string sct,
            string ent,
            string txt,
            DateTime? CompareDT = null,
            bool DoAngou = true,
            bool Dynamic = true)
        {
            return Where_Static(LicenseDb, ui, sct, ent, txt, CompareDT, DoAngou, Dynamic);
        }

		//
		//書き込まれた日時が　CompareDT から見て有効かを返す
		//
		protected bool GetTextVal_WithDTCheck(
			string section,
			string entry,
			out string TextVal,
			out DateTime? dtime,
			DateTime? CompareDT = null)
		{
			bool ret = false;

			TextVal = cVal_Empty;
            dtime = null;
			//
            //データ生成時Strval=DateTimeToStr(dt)
            //
			if (MngeData.GetPubSQL("select STRVAL,TEXTVAL" + FromWhere("ALL", section, entry, null, null, true, true), false))
			{
				// DateTime.Parse throws FormatException if the decrypted STRVAL is not a date, for
				// example when it was written under a different AngouKey.
				DateTime dt = StrToDateTime(ToDecrypt(MngeData.StrVal, true, true));
				ret = IsAliveDate(dt, CompareDT);
                dtime = dt;
				if (!ret)
				{
					LogWrite(0, "GetTextVal_WithDTCheck " + section + " /" + entry + " /Written=" + dt.ToString() + " /Now=" + CompareDT.ToString());
				}

				TextVal = ToDecrypt(MngeData.TextVal, true, true);
			}
			else
			{
				LogWrite(2, "GetTextVal_WithDTCheck " + section + " Record is Not Alive");
			}

			return ret;
		}

		/// <summary>
		/// A null CompareDT means "now" as the database reports it. Using the database clock keeps
		/// writers on different machines on one time base.
		/// </summary>
		protected DateTime FillDateTimeVal(SettingStore RL, DateTime? CompareDT)
		{
			DateTime dt;
			if (CompareDT == null)
			{
				dt = RL.GetDBNow();
			}
			else
			{
				dt = (DateTime)CompareDT;
			}

			return dt;
		}


        //
        //書き込み日時に　AllowSpan_sec + 30秒 を足したものが
        //　CompareDT を下回る場合は無効とする
        //　もし CompareDT　が入力されていなければ、無条件にＯＫ（Trueを返す）
        //
        protected bool IsAliveDate(DateTime WrittenDT, DateTime? CompareDT = null)
        {
            if (CompareDT != null)
            {
                return (((DateTime)CompareDT) <= WrittenDT.AddSeconds(AllowSpan_sec + 30));
            }

            return true;
        }

        /// <summary>
        /// Only records the message in AppGlobals.ApplicationExitFromLicense. Nothing here ends the
        /// process.
        /// </summary>
        protected void TerminateAplication(string ErrStr)
        {
            AppGlobals.ApplicationExitFromLicense = ErrStr;
        }

        /// <summary>
        /// Returns the input unchanged when it is null or empty, in TestModeLicense, or when
        /// DoAngou is false. With Dynamic true the key includes AngouKey, so the ciphertext depends
        /// on the current key. An empty AngouKey gives the same key as Dynamic false.
        /// </summary>
        public static string ToEncrypt(string str, bool DoAngou = true, bool Dynamic = true)
        {

            if (TextExtensions.isNull(str))
            {
                return str;
            }

            if (TestModeLicense)
            {
                return str;
            }

            if (!DoAngou)
            {
                return str;
            }

            string key;
            if (Dynamic)
            {
                key = cCryptKey + AngouKey;
            }
            else
            {
                key = cCryptKey;
            }
            return StringUtility.EncryptString(str, key);
        }

        /// <summary>
        /// Mirrors ToEncrypt, so a value must be read back with the same DoAngou and Dynamic flags,
        /// and the same AngouKey, it was written with.
        /// </summary>
        public static string ToDecrypt(string str, bool DoAngou = true, bool Dynamic = true)
        {
            if (TextExtensions.isNull(str))
            {
                return str;
            }

            if (TestModeLicense)
            {
                return str;
            }

            if (!DoAngou)
            {
                return str;
            }

            string key;
            if (Dynamic)
            {
                key = cCryptKey + AngouKey;
            }
            else
            {
                key = cCryptKey;
            }
            return StringUtility.DecryptString(str, key);
        }

        /// <summary>
        /// Produces "yyyy-MM-dd HH:mm:ss" by taking the sortable "s" format and replacing its T
        /// with a space. A null input gives an empty string.
        /// </summary>
        protected static string DateTimeToStr(DateTime? dt)
        {
            return (dt == null) ? "" :
                ((DateTime)dt).ToString("s").Replace("T", " ");
        }

        /// <summary>
        /// Parses with the current culture and throws on text that is not a date.
        /// </summary>
        protected static DateTime StrToDateTime(string dbstr)
        {
            return DateTime.Parse(dbstr);
        }

        /// <summary>
        /// Reads the HKEYEXIST/LICENSE row. CutStr takes the leading piece off HardParm: "D", "F"
        /// and "N" map to Demo, Free and Normal, and anything else to UnKnown. What remains of
        /// HardParm is returned as ServerName. The return value is the freshness result, not
        /// whether the mode was recognised.
        /// </summary>
        protected bool GetHKeyExist(out TSystemMode ht, out DateTime? dtime, out string ServerName, DateTime? CompareDT = null)
        {
            string HardParm;
            string s;

            bool ret = GetTextVal_WithDTCheck(cSe_HkyExist, EntryLicense, out HardParm, out dtime, CompareDT);

            s = Utility.CutStr(ref HardParm);
            if (s == "D")
            {
                ht = TSystemMode.Demo;
            }
            else if (s == "F")
            {
                ht = TSystemMode.Free;
            }
            else if (s == "N")
            {
                ht = TSystemMode.Normal;
            }
            else
            {
                ht = TSystemMode.UnKnown;
            }

            ServerName = HardParm;
            return ret;
        }
        /// <summary>
        /// Only arguments whose part before "=" is "license" are used. The first piece after "=" is
        /// read as a number, and a positive value becomes the interval multiplier, so "license=3"
        /// sets it to 3. A remaining "na" or "wc", in any case, turns on the matching test flag.
        /// </summary>
        public static void SetArgs( string[] args )
        {
            string key;
            string tmpval;
            foreach (string s in args)
            {
                //license=3 のとき、時間が1/3になる
                tmpval = s;
                key = Utility.CutStr("=", ref tmpval, false);
                if (key == "license")
                {
                    string strDouble = Utility.CutStr(ref tmpval);
                    double conDoubleVal = Utility.ConvDbl(strDouble);
                    if (conDoubleVal > 0)
                    {
                        cBairituForDevelopMode = conDoubleVal;
                    }

                    if (tmpval.ToLower() == "na")
                    {
                        TestModeLicense = true;
                    }

                    if (tmpval.ToLower() == "wc")
                    {
                        TestModeWriteCKey = true;
                    }
                }
            }
        }

        public static void SetTestKankyou()
        {
        }

        //================================================================
        //サーバー情報
        public static int LogLevel = -999;
        public static string cService = "Service";
        //レジストリ情報
        public static string RegKeyName = "SOFTWARE\\DEF";
        public static string RegKeyValueName = "Sub";
        //アンゴウキー
        public static string AngouKey = cVal_Empty;
        //
        protected static DataContext Teigi = AppStartup.Teigi;
        protected static AppUtilities Utility = AppStartup.Ui;
        //
        protected FuncItem OptToFunc(OptCd opt)
        {
            if (OptDic.ContainsKey(opt))
            {
                return OptDic[opt];
            }
            return null;
        }


        /// <summary>
        /// Returns OptCd.None when no code maps to the item.
        /// </summary>
        protected OptCd FuncToOpt(FuncItem fnc)
        {
            foreach (KeyValuePair<OptCd, FuncItem> pair in OptDic )
            {
                if( pair.Value == fnc )
                {
                    return pair.Key;
                }
            }
            return OptCd.None;
        }

        /// <summary>
        /// Checks whether an OPTION row exists whose ENTRY is the upper-cased option code. No
        /// CompareDT is passed, so any existing row counts regardless of age.
        /// </summary>
        public bool IsBoughtOpt(FuncItem fc)
        {
            string TextVal;
            DateTime? dtime;
            return GetTextVal_WithDTCheck(cSe_Opt, FuncToOpt(fc).ToString().ToUpper(), out TextVal, out dtime);
        }

        /// <summary>
        /// The head count is stored with Dynamic false, so it uses the base key alone and stays
        /// readable across AngouKey changes. The decrypted text goes through ConvI.
        /// </summary>
        public int GetHeadTblCount(DateTime? CheckingDT)
        {
            string HeadCount = LicenseDb.GetStr("select TEXTVAL " +
                FromWhere("ALL", cSe_HeadCount, EntryLicense, null, null, true, false));

            HeadCount = ToDecrypt(HeadCount, true, false);

            return AppStartup.Ui.ConvI(HeadCount);
        }



        /// <summary>
        /// Reads ENVCHECK/REGKIGEN with the base key. Returns null when the value is empty or not a
        /// date.
        /// </summary>
        protected DateTime? GetRegistryKigen(DateTime? CompareDt = null)	//コンソール、クライアント
        {
            string registoryKigenStr = LicenseDb.GetStr("select TEXTVAL " +
                FromWhere("ALL", cSe_EnvCheck, cE_RegKigen, null, null, true, false));

            registoryKigenStr = ToDecrypt(registoryKigenStr, true, false);

            if (TextExtensions.isNotNull(registoryKigenStr))
            {
                DateTime retDt;
                if (DateTime.TryParse(registoryKigenStr, out retDt))
                {
                    return retDt;
                }
            }
            return null;
        }

        /// <summary>
        /// Any exception while reading or decrypting yields null, the same as a missing or
        /// unparseable value.
        /// </summary>
        protected DateTime? GetAlertDateForPcEnvChange(DateTime? CompareDt = null)
        {
            try
            {
                string alertDateString = LicenseDb.GetStr("select TEXTVAL " +
                   FromWhere("ALL", cSe_EnvCheck, cE_AlertDate, null, null, true, false));

                alertDateString = ToDecrypt(alertDateString, true, false);
                DateTime retval;
                if (DateTime.TryParse(alertDateString, out retval))
                {
                    return retval;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes only when no date is stored or the stored one is at least a day older than setDt.
        /// For example, a stored 09:00 blocks a setDt of 08:59 the next day but allows 09:00. The
        /// date goes in as culture-formatted text and is read back with TryParse in the same
        /// culture.
        /// </summary>
        protected void SetAlertDateForPcEnvChange(DateTime setDt, DateTime? CompareDt = null)
        {
            DateTime? beforeDt = GetAlertDateForPcEnvChange();
            //一回も保存されていなければ、または前に保存してから一日を超えていたら
            if (TextExtensions.isNull(beforeDt) || ((DateTime)beforeDt).AddDays(1) <= setDt)
            {
                Set_Val(cSe_EnvCheck, cE_AlertDate, setDt.ToString(),
                   CompareDt, setDt.ToString(), true, false);
            }
        }

        /// <summary>
        /// Returns the latest of three clocks: database now, local now, and local now shifted by
        /// AppGlobals.DefDate days plus DefTime.
        /// </summary>
        public DateTime GetChk3DateMin()
        {
            DateTime condb = LicenseDb.GetDBNow();
            DateTime consv = DateTime.Now;
            DateTime lcldb = consv.AddDays(AppGlobals.DefDate).Add(AppGlobals.DefTime);
            return Utility.GetMaxDate(new DateTime[] { condb, consv, lcldb });
        }

        /// <summary>
        /// Writes the message to the license log at level 0, then journals it and shows it.
        /// </summary>
        public void MsgLogWrite(string msg)
        {
            LogWrite(0, msg);
            MsgBoxForLicense(msg);
        }

        /// <summary>
        /// The journal entry is written before the box is shown, so it is recorded even while the
        /// modal box waits.
        /// </summary>
        public void MsgBoxForLicense(string msg)
        {
            JrnlWriteForLicense("", msg, "");
            Utility.MsgBox(msg, null);
        }

        /// <summary>
        /// A client logs under the user ID. Other instances log as the service, prefixed "Demo"
        /// with the user in parentheses when the role is Tx, and prune old log rows first.
        /// </summary>
        public void LogWrite(int _LogLevel, string msg)
        {
            string userID;
            if (this is LicenseClient)
            {
                userID = AppGlobals.MyUserID;
            }
            else  //LicenseClient以外は、Service 
            {
                userID = cService;
                if (CurrentRole == ApplicationRole.Tx)
                {
                    userID = "Demo" + userID + "(" + AppGlobals.MyUserID + ")";
                }
                DelOldLog(_LogLevel);
            }
            LogWrite_Static(MngeData, userID, _LogLevel, msg);
        }

        /// <summary>
        /// Opens three temporary connections cloned from the general, client and license stores, so
        /// the caller's connections and transactions are not touched.
        /// </summary>
        public void JrnlWriteForLicense(string dBunrJ, string dNote, string dBikou)
        {
            ContStore ClDBNow = new ContStore("TEMPCL");
            SqlBuilder ClRLTX = new SqlBuilder("TEMPGL");
            SettingStore ClRLMng = new SettingStore("TEMPML");

            ClRLTX.Info = AppStartup.GeneralDb.Info.Clone();
            ClDBNow.Info = AppStartup.ClientDb.Info.Clone();
            ClRLMng.Info = LicenseDb.Info.Clone();
            ClDBNow.Link = ClRLMng;
            string UserMsg = "";
            int ProcNum = 0;

            try
            {
                ClDBNow.SetOpenConnection(ClRLTX.Info, "", false);
                ClRLTX.SetOpenConnection(ClDBNow.Info, "", false);
                ClRLMng.SetOpenConnection(ClRLMng.Info, "", false);

                // If GetMaxID fails, ProcNum stays 0, the error list is cleared and UserMsg
                // records the step. The insert still proceeds.
                try
                {
                    ProcNum = ClDBNow.GetMaxID(AppStartup.JrnlTbl);
                }
                catch
                {
                    UserMsg = MessageTranslator.TransMsg(42332) + "GetMaxID";
                    AppStartup.Err.ErrList.Clear();
                    AppStartup.Err.InCatch(null, false, false);
                }

                // Each text is cut to its journal column length so the insert does not fail on
                // length.
                if (dBunrJ.Length > Teigi.Journal.BunrJ.Length)
                {
                    dBunrJ = TextExtensions.Substr(dBunrJ, 0, Teigi.Journal.BunrJ.Length);
                }

                if (dNote.Length > Teigi.Journal.Note.Length)
                {
                    dNote = TextExtensions.Substr(dNote, 0, Teigi.Journal.Note.Length);
                }

                if (dBikou.Length > Teigi.Journal.Bikou.Length)
                {
                    dBikou = TextExtensions.Substr(dBikou, 0, Teigi.Journal.Bikou.Length);
                }

                ClRLTX.ExeSQLNoCheck(
                    "Insert into " + Teigi.Journal.SchemaTable +
                    " (KUBU,PROCNUM,BUNRJ,NOTE,BIKOU" + ClRLTX.DateUserStr(false) + ") values (" +
                    ClRLTX.QuoteValue(cSe_Log) + "," +
                    ProcNum.ToString() + "," +
                    ClRLTX.QuoteValue(dBunrJ) + "," +
                    ClRLTX.QuoteValue(dNote) + "," +
                    ClRLTX.QuoteValue(dBikou) +
                    ClRLTX.DateUserVal(false) + ")");

                ClDBNow.CloseConnection(null, "");
                ClRLTX.CloseConnection(null, "");
                ClRLMng.CloseConnection(null, "");
            }
            catch (Exception e)
            {
                if (ClDBNow.IsOpened)
                {
                    ClDBNow.CloseConnection(null, "");
                }

                if (ClRLTX.IsOpened)
                {
                    ClRLTX.CloseConnection(null, "");
                }

                if (ClRLMng.IsOpened)
                {
                    ClRLMng.CloseConnection(null, "");
                }

                if (TextExtensions.isNull(UserMsg))
                {
                    UserMsg = AppStartup.Err.GetErrMsgS(e, true);
                }

                string msg = MessageTranslator.TransMsg(31636) + "\r\n" + UserMsg + "\r\n" + MessageTranslator.TransMsg(31637) + "\r\n" +
                    MessageTranslator.TransMsg(31638) + AppStartup.Log.LogPath +
                    "\r\n\r\n" + MessageTranslator.TransMsg(42333);

                AppStartup.Log.Text(msg + AppGlobals.ExecutedSQL);

                Utility.MsgBox(msg, SystemIcons.Error);
            }
        }
        /// <summary>
        /// Reads INTVAL of the single LOGINFO/LOGKEY counter row with CKEY NONE, whatever its
        /// USERID.
        /// </summary>
        public static int GetMaxLogID(SettingStore dRL)
        {
            //
            //ログナンバー最大値の処理
            //
            string wherestr = " where SECTION=" + dRL.QuoteValue(cSe_LogInfo) +
                " and ENTRY=" + dRL.QuoteValue(cE_LogKey) +
                " and CKEY=" + dRL.QuoteValue("NONE");
            return dRL.GetInt("select INTVAL from " + AppStartup.MngeTbl + wherestr);
        }

        /// <summary>
        /// With -999 it reads the stored level from the plain Service/LOGINFO/LOGKEY row, seeding a
        /// row with level 0 when none exists, and sets LogLevel from the text read before seeding.
        /// Any other value is only written to the row and does not change the static LogLevel.
        /// </summary>
        public void LogLevelMent(int lvl = -999)
        {
            System.Action<int> loglvlInit = new Action<int>((iji) =>
                {
                    TMngeRc MngeRc;
                    MngeRc = new TMngeRc();
                    MngeRc.UserID = cService;
                    MngeRc.GroupLevel = cLeavNum;
                    MngeRc.Section = cSe_LogInfo;
                    MngeRc.Entry = cE_LogKey;
                    MngeRc.CKey = "NONE";
                    // Carries the current counter into the rewritten row, so changing the level
                    // does not reset log numbering.
                    MngeRc.IntVal = GetMaxLogID(this.LicenseDb);
                    MngeRc.StrVal = cVal_Empty;
                    MngeRc.TextVal = iji.ToString();
                    this.LicenseDb.WriteMngRc(MngeRc, AppGlobals.AttribType.pub);
                });
            if(lvl == -999)
            {
                string qResult = LicenseDb.GetStr("select TEXTVAL " + FromWhere(cService, cSe_LogInfo, cE_LogKey, null, null, false, false));
                if (TextExtensions.isNull(qResult))
                {
                    loglvlInit(0);
                }
                LogLevel = Utility.ConvI(qResult);
            }
            else
            {
                loglvlInit(lvl);
            }
        }
        /// <summary>
        /// Linear scan by exact service name. Returns null when no installed service matches.
        /// </summary>
        public static ServiceController GetService(string svStr)
        {
            foreach (ServiceController sc in ServiceController.GetServices() )
            {
                if (sc.ServiceName == svStr)
                {
                    return sc;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs only when a message at this level would be logged. Retention in months comes from
        /// FLOATVAL of the counter row, and values of 0 or less, or above 12, fall back to 3. Rows
        /// in the LOG section older than the cutoff are deleted for every user.
        /// </summary>
        public void DelOldLog(int _LogLevel)
        {
            if (LogLevel < _LogLevel)
            {
                return;
            }

            string wherestr = " where SECTION=" + LicenseDb.QuoteValue(cSe_LogInfo) +
                " and ENTRY=" + LicenseDb.QuoteValue(cE_LogKey) +
                " and CKEY=" + LicenseDb.QuoteValue("NONE");

            decimal span_mon = LicenseDb.GetDcm("select FLOATVAL from " + AppStartup.MngeTbl + wherestr);
            if ((span_mon <= 0.0M) || (span_mon > 12.0M))
            {
                span_mon = 3;
            }
            int ispan_mon = Utility.ConvI(span_mon);

            DateTime dt = DateTime.Now.AddMonths(-ispan_mon);
            decimal DateNum = Utility.ConvD(Utility.FormatDateTime("yMMddHHmmss", dt));
            LicenseDb.ExeSQL("delete from " + AppStartup.MngeTbl +
                " where SECTION=" + LicenseDb.QuoteValue(cSe_Log) + " and INPUTDATE<" + DateNum.ToString());
        }

        //===========================================================
        public static void WriteErrMsg_Static(SettingStore RLForWriteErr, MngeData2 MngeDataForWriteErr, string msg, bool Err = true, bool fromSv = true)
        {
            string entKind;
            if (Err)
            {
                entKind = cSe_ErrMsg;
            }
            else
            {
                entKind = cWarning;
            }

            if (RLForWriteErr == null)
            {
                RLForWriteErr = GetRightRL(fromSv);
            }

            if (RLForWriteErr.GetInt("select count(*) from " + AppStartup.MngeTbl +
                " where USERID=" + RLForWriteErr.QuoteValue("ALL") +
                " and SECTION=" + RLForWriteErr.QuoteValue(cSe_ErrMsg) +
                " and ENTRY=" + RLForWriteErr.QuoteValue(entKind)) == 0)
            {
                Insert_Static(MngeDataForWriteErr, cSe_ErrMsg, entKind, cVal_Empty, msg, false, false, fromSv);
            }
            else
            {
                Update_Static(RLForWriteErr, cSe_ErrMsg, entKind, cVal_Empty, msg, false, false, true);
            }

            LogWrite_Static(MngeDataForWriteErr, "ALL", 0, msg, fromSv);
        }
        public void WriteErrMsg(string msg, bool Err = true)
        {
            WriteErrMsg_Static(LicenseDb, MngeData, msg, Err);
        }
        /// <summary>
        /// Reads the same plain row that WriteErrMsg_Static writes, choosing the entry by Err.
        /// </summary>
        public static string GetErrMsg_Static(SettingStore RL, bool Err = true)
        {
            string entKind;
            if (Err)
            {
                entKind = cSe_ErrMsg;
            }
            else
            {
                entKind = cWarning;
            }

            return RL.GetStr("select TEXTVAL from " + AppStartup.MngeTbl +
                " where USERID=" + RL.QuoteValue("ALL") +
                " and SECTION=" + RL.QuoteValue(cSe_ErrMsg) +
                " and ENTRY=" + RL.QuoteValue(entKind));
        }
        public string GetErrMsg(bool Err = true)
        {
            return GetErrMsg_Static(this.LicenseDb, Err);
        }
        /// <summary>
        /// Keeps the row but blanks both STRVAL and TEXTVAL, so the row count WriteErrMsg_Static
        /// tests for stays at one.
        /// </summary>
        public void DeleteErrMsg(bool Err = true)
        {
            string entKind;
            if (Err)
            {
                entKind = cSe_ErrMsg;
            }
            else
            {
                entKind = cWarning;
            }

            Update(cSe_ErrMsg, entKind, cVal_Empty, cVal_Empty, false, false);
        }

        //=================================================================================================
        protected static void Insert_Static(MngeData2 MngeDataForInsert, string sct, string ent, string strval, string txtval,
            bool DoAngou, bool Dynamic, bool fromSv = true)
        {
            TMngeRc MngeRc;
            MngeRc = new TMngeRc();
            MngeRc.UserID = "ALL";
            if (Dynamic)
            {
                MngeRc.GroupLevel = 123; //ALLの専用レベル
            }
            else
            {
                MngeRc.GroupLevel = cLeavNum;
            }
            MngeRc.Section = ToEncrypt(sct.ToUpper(), DoAngou, Dynamic);
            MngeRc.Entry = ToEncrypt(ent.ToUpper(), DoAngou, Dynamic);
            if (TestModeWriteCKey)
            {
                MngeRc.CKey = TextExtensions.Substr(sct + " / " + ent + " / " + txtval, 0, 40);
            }
            else
            {
                MngeRc.CKey = "NONE";
            }
            MngeRc.StrVal = ToEncrypt(strval, DoAngou, Dynamic);
            MngeRc.TextVal = ToEncrypt(txtval, DoAngou, Dynamic);
            if (MngeDataForInsert == null)
            {
                MngeDataForInsert = GetRightMngeData(fromSv);
            }
            MngeDataForInsert.Insert(MngeRc);
        }

        protected void Insert(string sct, string ent, string strval, string txtval, bool DoAngou = true, bool Dynamic = true)
        {
            Insert_Static(MngeData, sct, ent, strval, txtval, DoAngou, Dynamic);
        }

        //
        //クエリーの行数を返却する
        //
        protected static int Update_Static(SettingStore RLForUpdate, string sct, string ent, string strval, string txtval,
            bool DoAngou, bool Dynamic, bool fromSv = true)
        {
            if (RLForUpdate == null)
            {
                RLForUpdate = GetRightRL(fromSv);
            }

            string ustrval = "";
            if (strval != null)
            {
                ustrval = " STRVAL=" + RLForUpdate.QuoteValue(ToEncrypt(strval, DoAngou, Dynamic));
            }

            string utxtval = "";
            if (txtval != null)
            {
                utxtval = " TEXTVAL=" + RLForUpdate.QuoteValue(ToEncrypt(txtval, DoAngou, Dynamic));
            }

            string sval = TextExtensions.BetweenStr(ustrval, ",", utxtval);

            return RLForUpdate.ExeSQL("update " + AppStartup.MngeTbl +
                " set " + sval + RLForUpdate.SetInputDate(false) +
                Where_Static(RLForUpdate, "ALL", sct, ent, null, null, DoAngou, Dynamic));
        }
        protected int Update(string sct, string ent, string strval, string txtval, bool DoAngou, bool Dynamic)
        {
            return Update_Static(this.LicenseDb, sct, ent, strval, txtval, DoAngou, Dynamic);
        }

        //-----------------------------------------------------------------
        //
        //クエリーの行数を返却する
        //
        protected static int Delete_Static(SettingStore RLforDelete, MngeData2 MngeData, 
            string sct, string ent, DateTime? CompareDT, bool DoAngou, bool Dynamic, bool fromSv = true)
        {
            if (RLforDelete == null)
            {
                RLforDelete = GetRightRL(fromSv);
            }

            int c = RLforDelete.ExeSQL("delete from " + AppStartup.MngeTbl +
                Where_Static(RLforDelete, "ALL", sct, ent, null, CompareDT, DoAngou, Dynamic));
            LogWrite_Static(MngeData, "ALL", 2, "Delete_Val " + sct + " Record was Deleted Count=" + c.ToString(), fromSv);
            return c;
        }
        protected int Delete(string sct, string ent, DateTime? CompareDT, bool DoAngou, bool Dynamic)
        {
            return Delete_Static(LicenseDb, MngeData, sct, ent, CompareDT, DoAngou, Dynamic);
        }
        //
        //１つ保存用
        //
        protected bool Set_Val(string section, string entry, string txt, DateTime? CheckingDT, string txtval,
            bool DoAngou = true, bool Dynamic = true)
        {
            // This timestamp becomes STRVAL, which GetTextVal_WithDTCheck later checks with
            // IsAliveDate.
            DateTime dt = FillDateTimeVal(LicenseDb, CheckingDT);

            if (LicenseDb.GetInt("select count(*) " +
                FromWhere("ALL", section, entry, txt, null, DoAngou, Dynamic)) == 0)
            {
                Delete(section, entry, null, DoAngou, Dynamic);
                Insert(section, entry, DateTimeToStr(dt), txtval, DoAngou, Dynamic);
                //
                LogWrite(2, "Set_Val " + section + " Record was Inserted");
                //
                return true;
            }
            else
            {
                int c = Update(section, entry, DateTimeToStr(dt), txtval, DoAngou, Dynamic);

                string kakonnTekuF = cVal_Empty;
                if (c != 1)
                {
                    kakonnTekuF = "in " + "Set_Val" + " Err";
                }

                LogWrite(2, "Set_Val " + section + " Record was Updated " + kakonnTekuF);
                return (c == 1);
            }
        }

        /// <summary>
        /// Written with Dynamic false to match the read in GetHeadTblCount.
        /// </summary>
        public void WriteHeadCount(int HeadCount)
        {
            //暗号化した文字列を置く
            Set_Val(cSe_HeadCount, EntryLicense, null, null, HeadCount.ToString(), true, false);
        }

        /// <summary>
        /// Writes only in the service role, and only when a test flag is on, the multiplier is
        /// below 1, or DoWrite is set. It appends a UTF-8 line with a millisecond timestamp and the
        /// given line number. An empty message opens the file but writes nothing.
        /// </summary>
        public static void DebLog(int line, string msg, bool DoWrite = false)
        {
            if (AppGlobals.Iam == AppGlobals.cService)
            {
                if (TestModeLicense || TestModeWriteCKey || cBairituForDevelopMode < 1 || DoWrite )
                {
                    using (StreamWriter sw = new StreamWriter(DebLogPath + AppGlobals.Iam + ".log", true, Encoding.UTF8))
                    {
                        DateTime dt = DateTime.Now;
                        if (msg != cVal_Empty)
                        {
                            sw.WriteLine(dt.ToString("yy/MM/dd HH:mm:ss:fff ") + " " + line.ToString() + "  " + msg);
                        }
                        sw.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Each entry number comes from the counter row: INTVAL is incremented, read back, and one
        /// is added. For example, 41 becomes 42 and the entry is named "43". Any failure goes to
        /// the Windows event log instead of propagating.
        /// </summary>
        public static void LogWrite_Static(MngeData2 MngeDataForLog, string uid, int _LogLevel, string msg, bool fromSv = true)
        {
            if (LogLevel < _LogLevel)
            {
                return;
            }

			try
			{

				TMngeRc MngeRc;
				MngeRc = new TMngeRc();
				if (MngeDataForLog == null)
				{
					MngeDataForLog = GetRightMngeData(fromSv);
				}
				string wherestr = " where SECTION=" + MngeDataForLog.MngeLibrary.QuoteValue(cSe_LogInfo) +
					" and ENTRY=" + MngeDataForLog.MngeLibrary.QuoteValue(cE_LogKey) +
					" and CKEY=" + MngeDataForLog.MngeLibrary.QuoteValue("NONE");
				MngeDataForLog.MngeLibrary.ExeSQL("update " + AppStartup.MngeTbl + " set INTVAL=INTVAL+1 " +
					MngeDataForLog.MngeLibrary.SetInputDate(false) + wherestr);

				int num = GetMaxLogID(MngeDataForLog.MngeLibrary) + 1;

				MngeRc.UserID = uid;
				// For the service and Tx, the machine name is appended to the user ID and the
				// result is cut to 40 characters.
				if (((AppGlobals.Iam == AppGlobals.cService) || (AppGlobals.Iam == "Tx")))
				{
					MngeRc.UserID = TextExtensions.Substr(MngeRc.UserID + "/" + Environment.MachineName, 0, 40);
				}

				// Log rows use GroupLevel 321 and the plain LOG section, which is what DelOldLog
				// deletes by.
				MngeRc.GroupLevel = 321;
				MngeRc.Section = cSe_Log;
				MngeRc.Entry = num.ToString();
				MngeRc.CKey = "NONE";
				MngeRc.StrVal = cVal_Empty;
				MngeRc.TextVal = msg;
				MngeDataForLog.Insert(MngeRc);
			}
			catch (Exception e)
			{
				Utility.WriteEventLog_New(MessageTranslator.TransMsg(37992) + "\r\n" + e.Message, EventLogEntryType.Information, ".", cVal_Empty);
			}
		}
	}
}
