/*
 * Holds shared UI-text translation and license-mail routines. MessageTranslator loads one
 * language's text table from the ledger database into a static ID-to-text dictionary, and TransMsg
 * reads from it. The table is loaded on demand the first time ReadLanguage is read.
 * LicenseMailClient sends license mails asynchronously over SMTP, guarded by the static
 * SendingMail flag that SendCompleted clears. It reads replies by speaking IMAP over a TCP stream
 * and returns the key lines of mails whose key, start time and send time match this machine. Two
 * string-keyed multi-value maps and plain structs for mail and server settings complete the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 各FWの固有処理や数個の窓で使われる処理はこのクラスのメソッドに記する。
	/// </summary>
	public partial class MessageTranslator
	{
	    #region メンバ
	    public static bool IsWebServer = false;

	    /// <summary>
	    /// True only after SetLang has filled TransMessages from the database; while it is false,
	    /// every read of ReadLanguage tries the load again.
	    /// </summary>
	    public static bool dctReady = false;

	    public static bool NeedReplaceTpics = false;
	    public static bool LBCMode = false;
	    public static string ReplaceStr = "";
	    public struct ReplaceVal
	    {
	        public string OrgStr, NewStr;
	    }
	    public static List<ReplaceVal> ReplaceList = new List<ReplaceVal>();

	    public static string SampleTranslation = "未翻訳";
	    public static bool GlobalVer = true;
	    /// <summary>
	    /// 設定ファイルの言語
	    /// </summary>
	    public static string CfgLanguage { get { return ServiceConfig.MyLanguage; } }
	    public static string SelectedLanguage = null;
	    public static string SvName = "", DbName = "", UsName = "", PWord = "";
	    public static bool TALVERIOMode = false;
	    public const string CrLfm = "\r\n";

	    /// <summary>
	    /// 読み込んだ言語。読むと、まだ辞書が読めていなければ、設定の言語（無ければログインで選ばれた言語、前の言語、それも無ければ Japanese）で読み込む（SetLang）
	    /// </summary>
	    public static string ReadLanguage
	    {
	        get
	        {
	            // Order of choice: configured language, then the login language, then the last
	            // requested language, then "Japanese". Example: nothing configured, no connection
	            // and _ReadLanguage empty gives SetLang("Japanese"). That call returns early
	            // without a connection, so dctReady stays false and the next read retries.
	            if (!dctReady) SetLang(!string.IsNullOrEmpty(CfgLanguage) ? CfgLanguage : !string.IsNullOrEmpty(ChosenLanguage) ? ChosenLanguage : (string.IsNullOrEmpty(_ReadLanguage) ? "Japanese" : _ReadLanguage));
	            return _ReadLanguage;
	        }
	        // Assigning only stores the name; loading happens through SetLang.
	        set { _ReadLanguage = value; }
	    }
	    private static string _ReadLanguage = "";

	    /// <summary>
	    /// ログインで選ばれ、設定 MyLanguage に保存された言語。データベースに未接続なら null
	    /// </summary>
	    private static string ChosenLanguage
	    {
	        get
	        {
	            SqlBuilder db = AppStartup.LedgerDb;
	            // Uses the same connection test as SetLang; the network setting is read only once
	            // the ledger database has connected.
	            return db == null || db.OOPdce == null || !db.HasConnected ? null : AppStartup.Network.MyLanguage;
	        }
	    }
	    #endregion

	    #region Public

	    #region メッセージ辞書
	    /// <summary>
	    /// SetLang replaces this dictionary as a whole rather than changing it in place, so a
	    /// reference taken earlier keeps the old table.
	    /// </summary>
	    public static Dictionary<int, string> TransMessages = new Dictionary<int, string>();
	    #endregion

	    #region インスタンス
	    /// <summary>
	    /// Built during type initialisation with AppEnvironment.ExeMode; the constructor does
	    /// nothing with the mode.
	    /// </summary>
	    public static MessageTranslator Instance = new MessageTranslator(AppEnvironment.ExeMode);

	    /// <summary>
	    /// 実行モード("DB","TX","SV")ごとのインスタンス。文言は SetLang で読み込む
	    /// </summary>
	    public MessageTranslator(string exeMode)
	    {
	    }
	    #endregion

	    #region メッセージ取得
	    /// <summary>
	    /// 文言IDの文言を返す。辞書(XDICT)にない時は "#" + ID を返す
	    /// </summary>
	    public static string TransMsg(int id)
	    {
	        string msg;
	        // A missing ID comes back as "#" plus the number; for example, an unloaded 39317 shows
	        // as "#39317", so untranslated text stays visible instead of blank.
	        if (TransMessages.TryGetValue(id, out msg))
	        {
	            return msg;
	        }
	        return "#" + id.ToString();
	    }

	    /// <summary>
	    /// 文字列で書かれた文言はそのまま返す（辞書はIDで引く）
	    /// </summary>
	    public static string TransMsg(string msg)
	    {
	        // Lets callers pass literal text through the same call they use for IDs.
	        return msg;
	    }
	    #endregion

	    #region 言語の切替
	    /// <summary>
	    /// 言語を切り替え、XDICTからその言語の文言(LNG=言語コード)を読み込む。
	    /// ユーザーが直した文言(LNG=言語コード+"U")があればそちらを使う。
	    /// 同じ言語を読み込み済みなら何もしない。DBに未接続なら読まず、TransMsgは "#"+ID を返す
	    /// </summary>
	    public static void SetLang(string lang)
	    {
	        // A repeat request for a language that is already loaded does nothing. If the earlier
	        // load of that language failed (dctReady false), it is tried again.
	        if (lang == _ReadLanguage && dctReady)
	        {
	            return;
	        }
	        _ReadLanguage = lang;
	        dctReady = false;
	        // The old table is dropped before the connection check. While unconnected, or after a
	        // failed read, TransMsg therefore returns "#"+ID for every ID.
	        TransMessages = new Dictionary<int, string>();

	        SqlBuilder db = AppStartup.LedgerDb;
	        if (db == null || db.OOPdce == null || !db.HasConnected)
	        {
	            return;
	        }

	        string code;
	        // Only these four names have their own code; any other value, including "Japanese" and
	        // null, loads "JPN".
	        switch (lang)
	        {
	            case "English": code = "ENG"; break;
	            case "Chinese": code = "CHN"; break;
	            case "ChiTrad": code = "CTR"; break;
	            case "Vietnam": code = "VTN"; break;
	            default: code = "JPN"; break;
	        }

	        try
	        {
	            // Rows are collected into a fresh dictionary and published only after all of them
	            // are read. An exception part way through is swallowed by the empty catch, leaving
	            // the empty table from above and dctReady false.
	            Dictionary<int, string> dct = new Dictionary<int, string>();
	            System.Data.Common.DbDataAdapter adp;
	            System.Data.Common.DbCommandBuilder bld;
	            System.Data.DataTable tbl = null;
	            // The store opens and closes its connection around the fill, as for every other read.
	            db.GetDataTableParams(out adp, out bld, false, ref tbl, "select LNG,DID,TXTVAL from " + AppStartup.DictTbl + " where LNG={0} or LNG={1} order by LNG", code, code + "U");
	            // LNG順なので、"U"付きの行が後から上書きする
	            foreach (System.Data.DataRow row in tbl.Rows)
	            {
	                // Null or empty text is skipped, so a blank user row never hides the base
	                // wording.
	                string txt = row.IsNull(2) ? "" : row[2].ToString();
	                if (txt != "")
	                {
	                    // Stored text carries the two-character escape \r\n, which is turned into
	                    // a real line break here. Within one code, a repeated DID keeps the last
	                    // row read.
	                    dct[Convert.ToInt32(row[1])] = txt.Replace("\\r\\n", "\r\n");
	                }
	            }
	            TransMessages = dct;
	            dctReady = true;
	        }
	        catch (Exception)
	        {
	        }
	    }
	    #endregion

	    #endregion
	}

	/// <summary>
	/// Key Valueのペアを記憶しKey内の順データを捜すために使う
	/// </summary>
	public class MultiValueMap
	{
	    /// <summary>
	    /// Each key owns its own list, and List.Contains compares values with Equals, so a value is
	    /// stored once per key.
	    /// </summary>
	    public Dictionary<string, List<object>> Entries = new Dictionary<string, List<object>>();

	    /// <summary>
	    /// Key Valueのペアを記憶して置く
	    /// </summary>
	    public void Add(string Key, Object Value)
	    {
	        if (!Entries.ContainsKey(Key))
	        {
	            Entries[Key] = new List<object>();
	        }

	        // Adding a value already present under the key is ignored; Add("a",1) twice leaves a
	        // single 1 under "a".
	        if (!GetList(Key).Contains(Value))
	        {
	            Entries[Key].Add(Value);
	        }
	    }

	    /// <summary>
	    /// そのkeyでValueのリストを返す
	    /// </summary>
	    public List<object> GetList(string Key)
	    {
	        if (Entries.ContainsKey(Key))
	        {
	            return Entries[Key];
	        }
	        // A missing key yields a new, unattached empty list, so adding to it does not change
	        // the map.
	        return new List<object>();
	    }

	    /// <summary>
	    /// データを消去する
	    /// </summary>
	    public void Clear()
	    {
	        // The lists are emptied before the dictionary is dropped, so a list a caller got
	        // earlier from GetList is emptied as well.
	        foreach (KeyValuePair<string, List<object>> kvp in Entries)
	        {
	            kvp.Value.Clear();
	        }
	        Entries.Clear();
	    }
	}

	/// <summary>
	/// 通常のKeyなしListと違い二次キー付の並列Listです
	/// </summary>
	public class UniqueMultiValueMap
	{
	    /// <summary>
	    /// Uses the same storage and per-key de-duplication as MultiValueMap, with Delete added.
	    /// </summary>
	    public Dictionary<string, List<Object>> Entries = new Dictionary<string, List<object>>();

	    /// <summary>
	    /// Key ValueのペアをList形式で記憶して置く
	    /// </summary>
	    public void Add(string Key, Object Value)
	    {
	        if (!Entries.ContainsKey(Key))
	        {
	            Entries[Key] = new List<object>();
	        }

	        if (!GetList(Key).Contains(Value))
	        {
	            Entries[Key].Add(Value);
	        }
	    }

	    /// <summary>
	    /// データを消去する
	    /// </summary>
	    public void Clear()
	    {
	        // Unlike MultiValueMap.Clear, only the dictionary is dropped; lists handed out earlier
	        // keep their values.
	        Entries.Clear();
	    }

	    /// <summary>
	    /// そのkeyでValueのリストを返す
	    /// </summary>
	    public List<object> GetList(string Key)
	    {
	        if (Entries.ContainsKey(Key))
	        {
	            return Entries[Key];
	        }
	        return new List<object>();
	    }

	    /// <summary>
	    /// EntriesのKeyのList<object>からデータを削除する。
	    /// 消して空になればEntriesからList<object>を削除する
	    /// </summary>
	    public void Delete(string Key, Object Value)
	    {
	        // Indexing Entries throws KeyNotFoundException when the key is absent. With two or
	        // more values, only the given value is removed and the key stays.
	        if (Entries[Key].Count > 1)
	        {
	            if (!Entries[Key].Remove(Value))
	            {
	                // Reached when the key holds several values but none of them equals Value.
	                AppStartup.Err.Exit("◆TDupliList Delete Err DctList not Exist Key=「" + Key + "」Val=" + Value);
	            }
	        }
	        else if (!Entries.Remove(Key))
	        {
	            AppStartup.Err.Exit("◆TDupliList Delete Err KeyDct not Exist Key=「" + Key + "」");
	        }
	    }
	}

	/// <summary>
	/// ライセンス認証メイルへの操作用定数と関数群
	/// </summary>
	public class LicenseMailClient
	{
	    /// <summary>
	    /// Shared by all instances. It is set after SendAsync starts and cleared by SendCompleted
	    /// or by the error path. SendForLicense returns at once while it is true, and Wait loops on
	    /// it.
	    /// </summary>
	    public static bool SendingMail = false;

	    /// <summary>
	    /// Replacement text for "=" in encrypted bodies. MakeBody swaps it in, and
	    /// ReceiveForLicense swaps it back before decrypting, so both sides must use the same
	    /// value.
	    /// </summary>
	    private static string EQ_OkikaeMoji = "EQ_OkikaeMoji";

        #region メール送信準備
        /// <summary>
        /// Created on the first send and reused, with SendCompleted attached only once. The error
        /// path disposes it and sets it to null, so the next send builds and attaches a new one.
        /// </summary>
        public System.Net.Mail.SmtpClient SmtpClientForLicense;

	    #endregion

        #region ライセンス認証の送信
        public string SendForLicense(
            string Host,
            string FromAdr,
            string PassWord,
            int SMTPPort,
            string ToAdr,
            string Subject,
            string Body, string sendtiem)
        {
            string ErrMsg = "";
            try
            {
                // System.Net.Mail.SmtpClient runs one SendAsync at a time, so a request made while
                // a send is in flight returns an empty string without sending.
                if (SendingMail)
                {
                    return ErrMsg;
                }

                Wait();

                // The sender address is FromAdr@Host, while the server actually contacted is
                // AppGlobals.SendHost, set below.
                System.Net.Mail.MailMessage MM = new System.Net.Mail.MailMessage(
                   FromAdr + "@" + Host,
                   ToAdr,
                   Subject,
                   Body);  // メールを作る

                MM.Priority = System.Net.Mail.MailPriority.High;

                // Asks the server for a delivery status on success, on failure and on delay.
                MM.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnSuccess |
                    System.Net.Mail.DeliveryNotificationOptions.OnFailure |
                    System.Net.Mail.DeliveryNotificationOptions.Delay;

                // Code page 50220 is ISO-2022-JP, used for both subject and body.
                System.Text.Encoding ISO2022JPEncoding = System.Text.Encoding.GetEncoding(50220);

                MM.SubjectEncoding = ISO2022JPEncoding;
                MM.BodyEncoding = ISO2022JPEncoding;

                if (SmtpClientForLicense == null)
                {
                    // 何度もnewSmtpClient() して大丈夫か分からないので残しておく
                    SmtpClientForLicense = new System.Net.Mail.SmtpClient();
                    SmtpClientForLicense.SendCompleted += new System.Net.Mail.SendCompletedEventHandler(
                        this.SendCompleted);
                }

                SmtpClientForLicense.Host = AppGlobals.SendHost;
                SmtpClientForLicense.Port = SMTPPort;
                SmtpClientForLicense.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;

                // Credentials are attached only when the port is 587.
                if (SMTPPort == 587)
                {
                    SmtpClientForLicense.Credentials = new System.Net.NetworkCredential(FromAdr, PassWord);
                }

                SmtpClientForLicense.Timeout = 15000; //15秒でタイムアウト(デフォルト100秒)(リターンコード以外のタイムアウトもあるためリターンコード設定時も必要)

                // The message is also passed as the user state, so SendCompletedMsg can read its
                // subject and recipients and then dispose it.
                SmtpClientForLicense.SendAsync(MM, MM);  // これは非同期(直ぐ返る。検査はSendCompletedで行う)
                // Set only after SendAsync has returned without throwing.
                SendingMail = true;

                // Recorded so that ReceiveForLicense can match reply mails against this send time.
                LicenseTimerServer.SendTime = sendtiem;

                // The return value is always empty; failures are reported through the UI or the
                // service log instead.
                return ErrMsg;
            }
            catch (Exception e)
            {
                string Msg = MessageTranslator.TransMsg(39317) + "\r\nMessage : " + e.Message;

                // The service tool shows the error through AppStartup.Ui.MsgS and the service
                // writes it to the license log; other roles only get the reset below.
                if (AppGlobals.Iam == AppGlobals.cServiceTool)
                {
                    AppStartup.Ui.MsgS(Msg);
                }
                else if (AppGlobals.Iam == AppGlobals.cService)
                {
                    LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(39566) + e.Message );
                }
                // The client is dropped so the next call configures a fresh one, and SendingMail
                // is cleared so later sends are not blocked.
                SmtpClientForLicense.Dispose();
                SmtpClientForLicense = null;
                SendingMail = false;
            }
            return ErrMsg;
        }

	    /// <summary>
	    /// Gets the finished message back from UserState, builds the text to report, and returns
	    /// the title and recipients through the out parameters.
	    /// </summary>
	    private string SendCompletedMsg(System.ComponentModel.AsyncCompletedEventArgs e, out string MailTitl, out string MailTo)
	    {
	        System.Net.Mail.MailMessage MM = (System.Net.Mail.MailMessage)e.UserState;
	        string Msg = MM.Subject;

	        // The subject up to its first comma is dropped, and the next part is taken as
	        // MailTitl.
	        AppStartup.Ui.CutStr(",", ref Msg);
	        MailTitl = AppStartup.Ui.CutStr(ref Msg);

	        // Cancelled takes precedence over Error. A successful send yields text only for the
	        // service tool and an empty string otherwise.
	        if (e.Cancelled)
	        {
	            Msg = MessageTranslator.TransMsg(39320) + MailTitl;
	        }
	        else if (e.Error != null)
	        {
	            Msg = MessageTranslator.TransMsg(39477) + "\r\n" +
		                MessageTranslator.TransMsg(39478) + "\r\n" + MessageTranslator.TransMsg(39479) + "\r\n" + MessageTranslator.TransMsg(39480) + "\r\n" + MessageTranslator.TransMsg(39481);
	        }
	        else if (AppGlobals.Iam == AppGlobals.cServiceTool)
	        {
	            Msg = MessageTranslator.TransMsg(39482) + "\r\n\r\n" +
	                    MessageTranslator.TransMsg(39483) + "\r\n" + MessageTranslator.TransMsg(39484);
	        }
	        else
	        {
	            Msg = "";
	        }

	        MailTo = MM.To.ToString();

	        // The message is disposed once its subject and recipients have been read.
	        MM.Dispose();
	        return Msg;
	    }

		/// <summary>
		/// 送信終了通知
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
            string ResultMessage, MailTitl, MailTo;

            ResultMessage = SendCompletedMsg(e, out MailTitl, out MailTo);

            // Only errors reach the service log; the service tool sees every outcome, success
            // included.
            if (e.Error != null && AppGlobals.Iam == AppGlobals.cService)
            {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, ResultMessage);
            }
            if (AppGlobals.Iam == AppGlobals.cServiceTool)
            {
                AppStartup.Ui.MsgS(ResultMessage);
            }

            // Cleared last, so Wait and the next SendForLicense treat the send as finished only
            // after it has been reported.
            SendingMail = false;
		}
    #endregion

        #region ライセンス認証の受信
        //--- ライセンス認証メイルの親機子機間の認証------------------------------------------
        static bool Receiving = false;

	    #region 受信
        /// <summary>
        /// ライセンス認証メイルの本文を作る
        /// </summary>
        public static string MakeBody(string nkey,
			string lid, string StartTime, string SendTime, string MachineName, string honbun)
		{
			// The body is comma-separated: cKeyStr, then cNKey=nkey, LicenseId=lid,
			// cSendTime=SendTime, cStartTime=StartTime, cMachineName=MachineName, then honbun.
			// GetNKeyStartTime and GetKeyWord parse this layout on receipt.
			string MailBody = 
            AppGlobals.cKeyStr + "," + AppGlobals.cNKey + "=" + nkey + "," + AppGlobals.LicenseId + "=" + lid + "," +
			    AppGlobals.cSendTime + "=" + SendTime + "," + AppGlobals.cStartTime + "=" + StartTime + "," + AppGlobals.cMachineName + "=" + MachineName + "," + honbun ;

		    if (LicenseManager.DoMailAngou)
			{
				MailBody = LicenseManager.ToEncrypt(MailBody,true);
				// ReceiveForLicense undoes this replacement before ToDecrypt, so the two steps
				// must change together.
				MailBody = MailBody.Replace("=", EQ_OkikaeMoji);  // = の記号は MIME化されてしまうので
			}

			return MailBody;
		}

		/// <summary>
		/// コマンドを送り、サーバーの応答を受け取る
		/// </summary>
		private string SendSecure(System.Net.Sockets.NetworkStream stream, string command, string charsetName, string key)
		{
			// An empty command sends nothing and only reads, as for the server greeting.
			if (command != "")
			{
				byte[] SendBytes = System.Text.Encoding.GetEncoding(charsetName).GetBytes(command);
				stream.Write(SendBytes, 0, SendBytes.Length);
				stream.Flush();
			}

			string Received = "";
			byte[] ReadBytes = new byte[0];
			int ReadSize;
			do
			{
				// Each pass reads into a fresh 1 MiB buffer, which is trimmed to the bytes
				// actually read before it is decoded and appended.
				Array.Resize(ref ReadBytes, 1048576);
				ReadSize = 0;
				try
				{
					// A read exception is logged and leaves ReadSize at 0. The check below turns
					// that into "Read Error."; a closed connection, where Read returns 0, ends the
					// same way.
					ReadSize = stream.Read(ReadBytes, 0, ReadBytes.Length);
				}
				catch (Exception e)
				{
					LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(39313) + e.Message);
				}

				if (ReadSize <= 0)
				{
					throw new Exception("Read Error.");
				}
				Array.Resize(ref ReadBytes, ReadSize);
				Received += System.Text.Encoding.GetEncoding(charsetName).GetString(ReadBytes);
			}
			while (command != "" && Received.StartsWith("*") && Received.IndexOf("\r\n" + key) < 0);

			return Received;
		}

		/// <summary>
		/// IMAPの引用文字列にする
		/// </summary>
		private static string ImapQuote(string value)
		{
			// Line breaks are removed, then backslash and double quote are escaped; pa"ss becomes
			// "pa\"ss" with enclosing quotes, so the value stays one IMAP quoted string.
			string text = (value ?? "").Replace("\r", "").Replace("\n", "");
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// ライセンス受信
		/// </summary>
		/// <returns></returns>
		public List<string> ReceiveForLicense(string hostName, int portNumber, string mailAdr, string passWord, string nkey = "" )
		{
		    // A call made while another is running returns null rather than an empty list;
		    // Receiving is reset in finally.
		    if (Receiving)
		    {
		        return null;
		    }
		    Receiving = true;

			var MailBodys = new List<string>();
			//1. ホスト名（メールサーバ名）
			//2. ポート番号
			//3. メールアドレス
			//4. パスワード
			//5. nKey

			String nkeyTag = nkey;
			// With no nkey, the tag is taken from message 35357. The tag prefixes every IMAP
			// command and is matched in replies, so it must end in a space.
			if (TextExtensions.isNull(nkey))
			{
				nkeyTag = MessageTranslator.TransMsg( 35357 );
			}
			if (!nkeyTag.EndsWith(" "))
			{
				nkeyTag = nkeyTag + " ";
			}//半角のスペース

			#region 受信処理　※長いのでネスト内
			// Holds the sequence numbers flagged in this session, each with a leading space; when
			// it is non-empty, Expunge is sent at the end.
			String processedMessages = "";  //処理したメールのシーケンス番号。あれば最後にまとめてExpungeする
			string charset = "ISO-2022-JP";
            // Flags message n as answered and deleted, so later UnAnswered searches skip it and
            // Expunge removes it. The number h only labels the exception text, and any reply
            // without "OK" throws and ends the whole receive.
            Action<System.Net.Sockets.NetworkStream, int, string> MarkAnswered = (stm, h, n) =>
            {
                string buf = SendSecure(stm, nkeyTag + "Store " + n + " +Flags (\\Answered \\Deleted)\r\n", charset, nkeyTag);
                processedMessages += " " + n;
                if (!buf.Contains("OK"))
                {
                    throw new Exception(MessageTranslator.TransMsg( 39314) + h + " : n=" + n + "  " + buf);
                }
            };
			#endregion

		    try
		    {
                using (System.Net.Sockets.TcpClient tcp = new System.Net.Sockets.TcpClient())
				{
					// Connects to AppGlobals.ReciveHost; hostName is not used for the connection.
					tcp.Connect(AppGlobals.ReciveHost, portNumber);

					//NetworkStreamを取得する
					using (System.Net.Sockets.NetworkStream stream = tcp.GetStream())
					{
						//サーバーから最初のメッセージを受信
						string buf = SendSecure(stream, "", charset, nkeyTag );
						// The server greeting is an untagged line starting with "*"; anything else
						// aborts.
						if (!buf.StartsWith("*"))
						{
							throw new Exception(MessageTranslator.TransMsg( 39243) + buf);
						}

						//ログイン処理
						buf = SendSecure(stream, nkeyTag + "Login " + ImapQuote(mailAdr) + " " + ImapQuote(passWord) + "\r\n", charset, nkeyTag );
						// Login counts as successful only when the reply starts with the tag
						// followed by OK.
						if (!buf.StartsWith(nkeyTag + "OK" ))
						{
							throw new Exception(MessageTranslator.TransMsg( 39244) + buf );
						}

						//受信ボックスを開く
						buf = SendSecure(stream, nkeyTag + "Select inBox\r\n", charset, nkeyTag );
						if (!buf.StartsWith("*"))
						{
							throw new Exception(MessageTranslator.TransMsg( 39245) + buf);
						}

						//未応答メールのシーケンス番号を検索
						buf = SendSecure(stream, nkeyTag + "SearcH UnAnswered\r\n", charset, nkeyTag );
						if (!buf.StartsWith("*"))
						{
							throw new Exception(MessageTranslator.TransMsg( 39246 ) + buf);
						}
						//次から未応答のメールシーケンス番号がスペース区切りでセットされます
						string content = buf;
						// Only the first line of the search reply is kept. The leading "* SEARCH "
						// part is skipped, so content holds the space-separated sequence numbers.
						content = AppStartup.Ui.CutStr("\r", ref content, false);
						content = TextExtensions.Substr(content, 9, content.Length);

						string n = AppStartup.Ui.CutStr(" ", ref content, false);	/* 返答は「* SearcH n0 n1 nn\r\n」*/
						// Each pass takes the next number, and an empty n ends the loop, so every
						// branch must advance n before continue.
						while ( TextExtensions.isNotNull(n) )
						{
							buf = SendSecure(stream, nkeyTag + "Fetch " + n + ":" + n + " (RFC822.Text)\r\n", charset, nkeyTag );

							string MailBody = buf;
							// A fetch reply that does not start with "*" skips that mail without
							// flagging it, so the next search finds it again.
							if (!buf.StartsWith("*"))
							{
								n = AppStartup.Ui.CutStr(" ", ref content, false);
								continue;
							}

							// MIME-wrapped mails are flagged and skipped without being parsed.
							if (buf.Contains("This is a MIME-encapsulated message."))
							{
								MarkAnswered(stream, 555, n);
								n = AppStartup.Ui.CutStr(" ", ref content, false);
								continue;
							}

							// EQ_ のものを復号する
							var MailBody_buf = buf;
							
							if (LicenseManager.DoMailAngou)
							{
								// The first line (the FETCH header) is dropped and the text is cut
								// at ")". Quoted-printable soft breaks "=\r\n" are removed, then
								// "=" is restored and the text decrypted.
								AppStartup.Ui.CutStr("\r\n", ref buf, false);
								string cut = buf;
								buf = AppStartup.Ui.CutStr(")", ref cut, false);
								buf = buf.Replace("=\r\n", "");
								buf = buf.Replace(EQ_OkikaeMoji, "=" );	/* = の記号は MIME化されてしまうので */
								buf = LicenseManager.ToDecrypt(buf, true);

								// Decrypted text identical to the raw reply is only logged, and
								// parsing goes on with it.
								if( MailBody == buf)
								{
									LicenseManager.DebLog(556,MessageTranslator.TransMsg( 39247 ) + "\r\n" + MailBody ); 
								}
							}

							string MailBody_Crypted =  buf ;
							string starttime, sendtime, machine;
							// On return, buf holds the whole key line and MailBody holds the nkey
							// value. If either is empty, the mail has no usable key line, so it is
							// flagged and skipped.
							MailBody = GetNKeyStartTime( buf ,out starttime ,out sendtime ,out machine, out buf );
							if (TextExtensions.isNull(buf) || TextExtensions.isNull(MailBody))
							{
								LicenseManager.DebLog( 
									562,MessageTranslator.TransMsg( 39315 ) + "\r\n" 
									+ MailBody_Crypted ) 
									;
								MarkAnswered(stream, 571, n);
								n = AppStartup.Ui.CutStr(" ", ref content, false);
								continue;
							}

							LicenseManager.DebLog( 568,
								" getnkey=" + MailBody +
								" sendtime=" + sendtime + MessageTranslator.TransMsg( 39249 ) + LicenseTimerServer.SendTime +
								" starttime=" + starttime + MessageTranslator.TransMsg( 39250 ) + LicenseTimerServer.StartTime + " machine=" + machine
								);		 

							// A key equal to ours is checked against start time and then send
							// time. A different key is cleaned up only when it is older than two
							// days; otherwise it is left untouched.
							if( MailBody == nkey ) 
							{	// n_key がこちらと一致した時
								// A start time equal to cMailTest is accepted just like the
								// current StartTime.
								if( (starttime== LicenseTimerServer.StartTime || starttime== AppGlobals.cMailTest)) 
								{	// n_key が一致かつSendTimeが一致しているときは
									// Only an exact send-time match is accepted: the key line is
									// returned and the skip counters are reset. Any other send
									// time is logged and flagged.
									if (sendtime == LicenseTimerServer.SendTime )
									{
										MailBodys.Add(buf);		
										MarkAnswered(stream, 584, n);
										LicenseManager.SkipMailSend = false;
										LicenseManager.SkipMailSendCount = 0;
									}
									if (sendtime != LicenseTimerServer.SendTime )
									{
										LicenseManager.DebLog( 566,MessageTranslator.TransMsg( 39251) + MailBody 
											+ " sendtime=" + sendtime + MessageTranslator.TransMsg( 39249) + LicenseTimerServer.SendTime 
											+ " starttime=" + starttime + MessageTranslator.TransMsg( 39250) + LicenseTimerServer.StartTime 
											);
										MarkAnswered(stream, 590, n);
									}
								}
								else if (sendtime.CompareTo ( DateTime.Now.AddDays(-1).ToString("yyyyMMdd_HHmm")) < 0 )
								{
									// Both sides use the fixed-width yyyyMMdd_HHmm format, so
									// string order is time order; a send time more than a day old
									// is flagged.
									LicenseManager.DebLog( 590,MessageTranslator.TransMsg( 39252) + MailBody 
										+ " sendtime=" + sendtime + MessageTranslator.TransMsg( 39253) 
										+ DateTime.Now.ToString("yyyyMMdd_HHmm")
									);
									MarkAnswered(stream, 599, n);
								}
								else
								{
									// Delivery notices are recognised by their text in the raw
									// reply and are flagged.
									if( MailBody_buf.Contains( "Your message was successfully delivered" ) )
									{
										LicenseManager.DebLog( 580,MessageTranslator.TransMsg( 39254) + "\r\n" + MailBody_buf );	
										MarkAnswered(stream, 607, n);
									}
									else 
									{
										// 起動直後の時刻差のため、既読を外して読み飛ばす
										buf = SendSecure(stream, nkeyTag + "Store " + n + " -Flags \\Seen\r\n", charset, nkeyTag );
										// Otherwise the mail is neither answered nor deleted, so
										// the next UnAnswered search returns it again.
										if (!buf.StartsWith("*"))
										{
											throw new Exception(MessageTranslator.TransMsg( 39255) + buf);
										}
									}
								}
							}
							else if( sendtime.CompareTo ( DateTime.Now.AddDays(-2).ToString("yyyyMMdd_HHmm")) < 0 )
							{
								// Different-key mails older than two days, by the same string
								// comparison, are flagged; newer ones stay for later passes.
								LicenseManager.DebLog( 620,MessageTranslator.TransMsg( 39316) + MailBody 
									+ " sendtime=" + sendtime + MessageTranslator.TransMsg( 39253) 
									+ DateTime.Now.ToString("yyyyMMdd_HHmm")
									);
								MarkAnswered(stream, 623, n);
							}

							n = AppStartup.Ui.CutStr(" ", ref content, false);	/* 返答は「* SearcH n0 n1 nn\r\n」*/
						}
						
						//メールを削除
						if( TextExtensions.isNotNull(processedMessages))
						{
							// Mails flagged \Deleted by MarkAnswered are removed here; the reply
							// is not checked.
							buf = SendSecure(stream, nkeyTag + "Expunge" + "\r\n", charset, nkeyTag );
						}

						//ログアウト
						buf = SendSecure(stream, nkeyTag + "Logout" + "\r\n", charset, nkeyTag );
						// The Logout reply must begin with an untagged "*" line, otherwise the
						// call throws.
						if (!buf.StartsWith("*"))
						{
							throw new Exception(MessageTranslator.TransMsg( 39256) + buf);
						}

						//終了
					}
				}
				// Returns only the key lines accepted in this session, possibly none.
				return MailBodys;
		    }
		    catch (Exception e)
		    {
		        // Any failure, even one after some mails were accepted, returns the list collected
		        // so far; flags already stored on the server stay.
		        LicenseManager.DebLog(648, "ReceiveForLicense in catch (Exception e)");
                if (AppGlobals.Iam == AppGlobals.cService)
		        {
                    var Log = new LicenseCore();
		            Log.LogWrite(0, MessageTranslator.TransMsg( 39560) + e.Message);
		            // Counted on this instance across calls and never reset by a successful
		            // receive. Once it reaches 288 times ServerManager.RetryCount, a longer
		            // message is written through WriteErrMsg and the count starts over; with
		            // RetryCount 2 that happens on the 576th failure.
		            receiveErrorCount++;
		            if (receiveErrorCount >= 288 * LicenseManager.ServerManager.RetryCount)
		            {
		                LicenseManager.ServerManager.WriteErrMsg(MessageTranslator.TransMsg(39561) + "\r\n" + MessageTranslator.TransMsg(39562) + "\r\n" + MessageTranslator.TransMsg(39563) + "\r\n" + MessageTranslator.TransMsg(39564) + "\r\n" + MessageTranslator.TransMsg(39565),false);
		                receiveErrorCount = 0;
		            }
		        }
		        else if( AppStartup.Log!=null)
		        {
		            AppStartup.Log.Write(0, e.Message);
		        }
		        return MailBodys;
		    }
		    finally
		    {
                Receiving = false;
            }
		}
	    int receiveErrorCount = 0;
        #endregion
	    #endregion


		#region static 関数
		/// <summary>
		/// Returns the nkey of the first line starting with cKeyStr and fills the other outputs
		/// from that same line; KeyLine is the whole trimmed line. If no such line exists, every
		/// output and the return value are empty.
		/// </summary>
		public static string GetNKeyStartTime(string buf, out string starttime, out string sendtime, out string machine, out string KeyLine)
		{
            KeyLine = "";
			starttime = "";
			sendtime  = "";
			machine  = "";

			// Soft line breaks are joined first, so a key line wrapped by quoted-printable
			// encoding is read whole.
			buf = buf.Replace("=\r\n", "");
			while(true)
			{
				string cLine = AppStartup.Ui.CutStr("\r\n", ref buf, false).Trim();
				if( cLine.StartsWith(AppGlobals.cKeyStr))
				{
                    KeyLine = cLine;
                    string nkey = GetKeyWord(cLine, AppGlobals.cNKey);
					starttime = GetKeyWord(cLine, AppGlobals.cStartTime);
					sendtime = GetKeyWord(cLine, AppGlobals.cSendTime);
					machine = GetKeyWord(cLine, AppGlobals.cMachineName);

					return nkey;
				}
				if (TextExtensions.isNull(buf))
				{
					break;
				}
			}

			return "";
		}

		/// <summary>
		/// YYYYMMDD_hhmmss
		/// </summary>
		/// <returns></returns>
		public static string GetTime()
		{
            // Includes seconds, unlike the minute-precision strings compared in ReceiveForLicense.
            return DateTime.Now.ToString("yyyyMMdd_HHmmss");
		}
		/// <summary>
		/// Finds the marker key= and reads the value after it. Unencrypted bodies arrive
		/// quoted-printable, where "=" is written as "=3D", so there the marker is key=3D.
		/// Decrypted bodies already have their plain "=" back from EQ_OkikaeMoji.
		/// </summary>
		public static string GetKeyWord(string line, string key)
		{
			string result ;
			if (LicenseManager.DoMailAngou)
			{
				result = AppStartup.Ui.CutStr( key + "=", ref line, false) ; result = AppStartup.Ui.CutStr(ref line);
			}
			else 
			{
				result = AppStartup.Ui.CutStr( key + "=3D", ref line, false) ; result = AppStartup.Ui.CutStr(ref line);
			}
			return  result;
		}


		//親機子機間のライセンス送受信の条件
		public static void Wait(bool GetEvent = true)
		{
			// Polls every AppGlobals.LoopDelay seconds until SendingMail clears. With GetEvent
			// true, Application.DoEvents keeps the window message loop running during the wait;
			// with false, it only sleeps.
			while(SendingMail)
			{
				System.Threading.Thread.Sleep( AppGlobals.LoopDelay * 1000 );
				if (GetEvent)
				{
					Application.DoEvents();
				}
			}
		}
        #endregion
    }



	#region 親機マネージャのInfo
	public struct TMailRc
	{
		/// <summary>
		/// TMailコンストラクタ
		/// </summary>
		/// <param name="ML"></param>
		/// <param name="_Atesaki"></param>
		/// <param name="_Title"></param>
		/// <param name="_Honbun"></param>
		/// <param name="_FileNames"></param>
		public TMailRc(MailSender ML, string _Atesaki,
			string _Title, string _Honbun, 
			List<string> _FileNames)
		{
			Atesaki		= _Atesaki;
			Title		= _Title;
			Honbun		= _Honbun;
			FileNames	= _FileNames;

			// Host and Trml each select their own CC/BCC lists and folders, Other uses the plain
			// network settings, and any unlisted value falls to the Trml set.
			switch (ML.MailServerInfo)
			{
				case TMailServerInfo.Other:
					MsgSendCCListAdr = AppStartup.Network.MsgSendCCListAdr;
					MsgSendBCCListAdr= AppStartup.Network.MsgSendBCCListAdr;
					MailFolder		= AppStartup.Network.MailFolder;
					BackUpMailFolder= AppStartup.Network.BackUpMailFolder;
					break;
				case TMailServerInfo.Host:
					MsgSendCCListAdr = AppStartup.Network.MsgSendCCListEMailAdr_Host;
					MsgSendBCCListAdr = AppStartup.Network.MsgSendBccListEMailAdr_Host;
					MailFolder		= AppStartup.Network.SendDataFolder_Host;
					BackUpMailFolder= AppStartup.Network.BackUpMailFolder_Host;
					break;
				case TMailServerInfo.Trml:
				default:
					MsgSendCCListAdr = AppStartup.Network.MsgSendCCListEMailAdr_Trml;
					MsgSendBCCListAdr = AppStartup.Network.MsgSendBccListEMailAdr_Trml;
					MailFolder		= AppStartup.Network.SendDataFolder_Trml;
					BackUpMailFolder= AppStartup.Network.BackUpMailFolder_Trml;
					break;
			}
		}
		public string    Atesaki;
		public string    Title, Honbun, MsgSendCCListAdr, MsgSendBCCListAdr,
            MailFolder, BackUpMailFolder;
		public List<string> FileNames;
	}

	/// <summary>
	/// Holds SMTP server, login and sender settings for one mail setup.
	/// </summary>
	public struct SmtpSettings
	{
        #region メールサーバ接続先 - SMTPサーバ基本情報
        public string SMTPServerName; 

        public int SMTPPort; 
		public bool SMTPUseSMTPAuthenticate;
		public bool SMTPUsePOPbeforeSMTP;
		public bool SMTPUseSSL;

	    public string SMTPUserName; 
        public string SMTPPassword; 
        #endregion

		public string    CorpName, MsgSendFromName, MsgSendFromAdr, MsgSendReplyToAdr;
		public bool DeliveryNotification;
		public int Priority;

		public SmtpSettings(string _CorpName, string _MsgSendFromName, string _MsgSendFromAdr,
			string _MsgSendReplyToAdr, 
			string _SMTPServerName, int _SMTPPort, bool _SMTPUseSMTPAuthenticate, 
			bool _SMTPUsePOPbeforeSMTP, bool _SMTPUseSSL,

			string _SMTPUserName, string _SMTPPassword,
			bool _DeliveryNotification, int _Priority)
		{
			CorpName = _CorpName;
			MsgSendFromName = _MsgSendFromName;
			MsgSendFromAdr = _MsgSendFromAdr;
			// When no reply-to address is given, replies go to the sender address.
			if (TextExtensions.isNotNull(_MsgSendReplyToAdr))
			{
				MsgSendReplyToAdr = _MsgSendReplyToAdr;
			}
			else
			{
				MsgSendReplyToAdr = MsgSendFromAdr;
			}

			SMTPServerName = _SMTPServerName;
			SMTPPort = _SMTPPort;
			SMTPUseSMTPAuthenticate=	_SMTPUseSMTPAuthenticate;
			SMTPUsePOPbeforeSMTP = _SMTPUsePOPbeforeSMTP;
			SMTPUseSSL = _SMTPUseSSL;

			SMTPUserName = _SMTPUserName;
			SMTPPassword = _SMTPPassword;

			DeliveryNotification = _DeliveryNotification;
			Priority = _Priority;
		}
	}

	/// <summary>
	/// Plain container of POP3 connection settings, copied field by field.
	/// </summary>
	public struct TPOP3Rc
	{
		public TPOP3Rc(string _POPServerName, int _POPPort,
			string _POPUserName, string _POPReceivAdr,
			string _POPPassword, string _ReceiveDataFolder, bool _POPUseSSL)
		{
			POPServerName = _POPServerName;
			POPPort = _POPPort;
			POPUserName = _POPUserName;
			POPReceivAdr = _POPReceivAdr;
			POPPassword = _POPPassword;
			ReceiveDataFolder = _ReceiveDataFolder;
			POPUseSSL = _POPUseSSL;
		}

		public string POPServerName, POPUserName, POPReceivAdr, POPPassword, ReceiveDataFolder;
		public int POPPort;
		public bool POPUseSSL;
	}

    #endregion


}
