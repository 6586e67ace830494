using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Net;
using HtmlAgilityPack;
using System.IO;
using System.Threading;
namespace AlneNix
{
    /// <summary>
    /// Holds no resources of its own. Its fields are long-lived command instances reused across
    /// calls, so parameters set on one of them persist into its next request until replaced.
    /// </summary>
    public class OproSession : IDisposable
    {
        /// <summary>
        /// 印刷オーダー印刷
        /// </summary>
        public PrintExecCommand OXBPrint = new PrintExecCommand();
        /// <summary>
        /// サーバー印刷(登録されたファイルを印刷)
        /// </summary>
        public PrintJobCommand ServerPrint = new PrintJobCommand();
        /// <summary>
        /// OXBサーバーのバージョン情報
        /// </summary>
        public VersionQuery Version = new VersionQuery();
        /// <summary>
        /// サーバー（CUPSサーバーのリスト）
        /// </summary>
        public ServerListQuery ServerList = new ServerListQuery();
        /// <summary>
        /// プリンターリスト
        /// </summary>
        public PrinterListQuery PrinterList = new PrinterListQuery();
        /// <summary>
        /// DBに再接続する
        /// </summary>
        public ReconnectDbCommand ReConnectDB = new ReconnectDbCommand();
        /// <summary>
        /// 現在の指令
        /// </summary>
        public TOproCmd CurrentOproCmd = new TOproCmd();
        /// <summary>
        /// 現在の実行指令
        /// </summary>
        public StatusPollingCommand CurrentOproExec = new StatusPollingCommand();
        /// <summary>
        /// CGIプログラムのURL
        /// </summary>
        private string _CGIUrl = "";
        /// <summary>
        /// Milliseconds each status poll waits before its request. With the default 1000 and the
        /// default MaxCheckCount, a job that never reaches a final state is polled for roughly 31
        /// seconds plus request time.
        /// </summary>
        private int _CheckInterval = 1000;
        /// <summary>
        /// Bound on status polling: the loop in StatusPollingCommand.Exec stops once its request
        /// count exceeds this value.
        /// </summary>
        private int _MaxCheckCount = 30;

        /// <summary>
        /// 印刷機能インスタンスを生成する
        /// </summary>
        public OproSession()
        {
            // Each command reads CGIUrl, CheckInterval and MaxCheckCount through its opro
            // reference and sets the session's CurrentOproCmd after a reply, so this wiring must
            // be done before any of them runs. The initial CurrentOproCmd and CurrentOproExec are
            // not wired and carry empty parameter sets.
            OXBPrint.opro = this;
            ServerPrint.opro = this;
            Version.opro = this;
            ServerList.opro = this;
            PrinterList.opro = this;
            ReConnectDB.opro = this;
        }

        /// <summary>
        /// TOproCmd.Dispose has an empty body, so disposing a command twice has no effect. That
        /// happens when CurrentOproCmd or CurrentOproExec points at one of the fixed fields.
        /// </summary>
        public void Dispose()
        {
            OXBPrint.Dispose();
            ServerPrint.Dispose();
            Version.Dispose();
            ServerList.Dispose();
            PrinterList.Dispose();
            ReConnectDB.Dispose();
            if (CurrentOproCmd != null)
                CurrentOproCmd.Dispose();
            if (CurrentOproExec != null)
                CurrentOproExec.Dispose();
        }

        /// <summary>
        /// Tests the fixed commands in this order and returns the first whose non-null fixed
        /// parameters all appear with equal values in the URL's query. For example, the query
        /// DO=ex&amp;OP=pr&amp;TP=g matches ServerPrint, while DO=ex&amp;OP=dp matches OXBPrint. An
        /// absolute URL with no '?' matches none of them. The method never returns null.
        /// </summary>
        public object getMatchObj(string requestURL)
        {
            object rtObj = null;
            // IsMatchRequest assigns RequestUrl only on the candidate that matches, so the
            // candidates tested before it keep their own parameter collections.
            if (Version.IsMatchRequest(requestURL))
                rtObj = Version;
            else if (ServerList.IsMatchRequest(requestURL))
                rtObj = ServerList;
            else if (PrinterList.IsMatchRequest(requestURL))
                rtObj = PrinterList;
            else if (ServerPrint.IsMatchRequest(requestURL))
                rtObj = ServerPrint;
            else if (OXBPrint.IsMatchRequest(requestURL))
                rtObj = OXBPrint;
            else
            {
                // Fallback for unmatched URLs: a bare StatusPollingCommand has no status rules, so
                // its polling would treat any status as final. It is stored in CurrentOproCmd
                // here, before the caller reassigns it.
                CurrentOproCmd = new StatusPollingCommand();
                CurrentOproCmd.opro = this;
                CurrentOproCmd.RequestUrl = requestURL;
                rtObj = CurrentOproCmd;
            }
            return rtObj;

        }
        /// <summary>
        /// Every object getMatchObj returns is a TOproCmd, so CurrentOproCmd is repointed and true
        /// is returned for any URL. Polling commands are additionally stored as CurrentOproExec.
        /// </summary>
        public bool setCurrentOpro(string requestURL)
        {
            bool isMatch = false;
            var rtObj = getMatchObj(requestURL);
            if (rtObj is TOproCmd)
            {
                CurrentOproCmd = (TOproCmd)rtObj;
                isMatch = true;
            }
            // A separate if rather than else: a polling command also satisfies the check above, so
            // it ends up in both pointers.
            if (rtObj is StatusPollingCommand)
            {
                CurrentOproExec = (StatusPollingCommand)rtObj;
                isMatch = true;
            }
            return isMatch;
        }
        /// <summary>
        /// 指定したリクエストを実行する
        /// </summary>
        /// <param name="requestURL"></param>
        public void Exec(string requestURL)
        {
            // A URL that no fixed command matches is requested as it stands. Otherwise Exec() is
            // virtual: polling commands also follow the status URLs, while the others send a
            // single request.
            if (setCurrentOpro(requestURL))
            {
                // The exact type test is true only for the bare fallback created in getMatchObj,
                // not for PrintExecCommand or PrintJobCommand. With one string argument the call
                // binds to Exec(string requestUrl) rather than Exec(cgiUrl, paramsStr), because
                // overload resolution prefers the candidate that needs no default argument filled.
                // So the fallback does a single GET.
                if (CurrentOproCmd.GetType() == typeof(StatusPollingCommand))
                    CurrentOproCmd.Exec(requestURL);
                else
                    CurrentOproCmd.Exec();
            }
        }
        /// <summary>
        /// CurrentOproの実行プロセスを実行する
        /// </summary>
        public void Exec()
        {
            // Re-runs whatever command is current, with its ParamColection as it stands. After a
            // polled request the current command is the status helper created in
            // StatusPollingCommand.Exec, so a second call runs that helper rather than the command
            // first executed.
            if (CurrentOproCmd != null)
            { CurrentOproCmd.Exec(); }
        }
        /// <summary>
        /// This and the following read-only properties forward to CurrentOproCmd, which each reply
        /// repoints, so they report the latest parsed response. After polling, that is the last
        /// status page, not the first reply.
        /// </summary>
        public string ResultHtml
        {
            get
            {
                return CurrentOproCmd.ResultHtml;
            }
        }
        /// <summary>
        /// Passes an empty html, so the query runs against the current command's loaded document.
        /// Matches come back as outer HTML, one per line, and nothing matching gives an empty
        /// string.
        /// </summary>
        public string getVal(string xpath = null)
        {
            return CurrentOproCmd.getOuterHtml("", xpath);
        }
        public string Info
        {
            get
            {
                return CurrentOproCmd.Info;
            }
        }
        public string ErrorCode
        {
            get
            {
                return CurrentOproCmd.ErrorCode;
            }
        }
        public string ERR_DETAILS
        {
            get
            {
                return CurrentOproCmd.ERR_DETAILS;
            }
        }
        public string EncodeName
        {
            get
            {
                return CurrentOproCmd.EncodeName;
            }
        }
        public string CancelURL
        {
            get
            {
                return CurrentOproCmd.CancelURL;
            }
        }
        public string StatusURL
        {
            get
            {
                return CurrentOproCmd.StatusURL;
            }
        }
        public string RequestUrl
        {
            get
            {
                return CurrentOproCmd.RequestUrl;
            }
        }
        public string ParamsStr
        {
            get
            {
                return CurrentOproCmd.ParamsStr;
            }
        }
        /// <summary>
        /// An empty backing field means no endpoint has been set, and the getter then falls back to
        /// defCGIUrl.
        /// </summary>
        public string CGIUrl
        {
            get
            {
                string wsrtVal = _CGIUrl;
                if (wsrtVal == "")
                {
                    wsrtVal = defCGIUrl();
                }
                return wsrtVal;
            }
            set
            {
                // The value is stored only after TextExtensions.DelLastStr with '?'. The commands
                // add their own '?' and parameters when building request URLs.
                _CGIUrl = TextExtensions.DelLastStr(value, "?", true);
            }
        }
        /// <summary>
        /// Endpoint on the local host, used whenever no non-empty CGIUrl has been stored.
        /// </summary>
        public string defCGIUrl()
        {
            return "http://localhost/oxs/odcaw2_cgi.exe";
        }
        /// <summary>
        /// 指令の結果状態をチェックする時間間隔（ミリ秒）
        /// </summary>
        public int CheckInterval
        {
            get { return _CheckInterval; }
            set { _CheckInterval = value; }
        }
        /// <summary>
        /// 指令の結果を状態をチェックする回数
        /// </summary>
        public int MaxCheckCount
        {
            get { return _MaxCheckCount; }
            set { _MaxCheckCount = value; }
        }

        /// <summary>
        /// OXBのCGI指令
        /// </summary>
        public class TOproCmd : IDisposable
        {
            /// <summary>
            /// Back-reference to the owning session, needed for CGIUrl, for the polling settings
            /// and for registering as CurrentOproCmd. It is null until assigned, so it must be set
            /// before Exec runs and before RequestUrl is read when no URL is stored.
            /// </summary>
            public OproSession opro;

            /// <summary>
            /// 標準パラメータコレクション
            /// </summary>
            protected NameValueCollection defParamColection;
            /// <summary>
            /// パラメータコレクション
            /// </summary>
            protected NameValueCollection ParamColection;
            /// <summary>
            /// Holds nothing to release: each request creates and disposes its own WebClient.
            /// </summary>
            public void Dispose()
            {
            }

            /// <summary>
            /// RequestURLのパラメータ関係の文字列値
            /// </summary>
            private string _ParamsStr = "";
            /// <summary>
            /// RequestURLの文字列値
            /// </summary>
            private string _RequestUrl = "";
            /// <summary>
            /// 次のリクエストＵＲＬ
            /// </summary>
            protected string _StatusURL = "";
            /// <summary>
            /// Filled only by StatusPollingCommand from the OXS_CANCEL_URL meta tag, and cleared
            /// with the other results.
            /// </summary>
            protected string _CancelURL = "";
            /// <summary>
            /// オリジナルのパラメータコレクション（固定）
            /// </summary>
            protected NameValueCollection OrgParamColection = new NameValueCollection();
            /// <summary>
            /// 暗号化オプション
            /// </summary>
            private string _ES = "";
            /// <summary>
            /// HtmlAgilityPack操作オブジェクト
            /// </summary>
            protected HtmlAgilityPack.HtmlDocument HtmlDoc = new HtmlDocument();
            /// <summary>
            /// レスポンス結果のHTML
            /// </summary>
            private string _ResultHtml = "";
            /// <summary>
            /// 切り出した情報値
            /// </summary>
            protected string _info = "";
            /// <summary>
            /// These results are written by AnalyzeResponse and reset to empty by clearResult at
            /// the start of each request. A request that fails before parsing therefore leaves them
            /// empty rather than stale.
            /// </summary>
            private string _StatusStr = "";
            private string _EncodeName = "";
            private string _ErrorCode = "";
            private string _ERR_DES = "";
            private string _ERR_DETAILS = "";

            /// <summary>
            /// The virtual setup calls run in the base constructor, so subclass overrides execute
            /// before the subclass constructor body. They may rely only on field initializers,
            /// which C# runs before any constructor body. The order is required: setDefParams
            /// copies OrgParamColection and setParams copies defParamColection.
            /// </summary>
            public TOproCmd()
            {
                /// 元パラメータの作成
                setOrgParams();
                /// 標準パラメータの作成
                setDefParams();
                /// パラメータコレクションの作成
                setParams();
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public virtual void setOrgParams()
            {

            }
            /// <summary>
            /// 標準パラメータを設定する
            /// </summary>
            public virtual void setDefParams()
            {
                // Copies the fixed set so that defaults added by subclasses, such as TS0, reach
                // the outgoing parameters without becoming part of what IsMatchRequest checks.
                defParamColection = new NameValueCollection(OrgParamColection);
            }
            protected virtual void setParams()
            {
                // ParamColection is the working set. Property setters, ParamsStr and chgRequestURL
                // change it, and Exec() sends it.
                ParamColection = new NameValueCollection(defParamColection);
            }
            /// <summary>
            /// Writes into OrgParamColection, so it belongs in setOrgParams, before the copies are
            /// made. ES is kept in _ES rather than the collection, so it takes no part in matching
            /// and is added only when a request is built or sent.
            /// </summary>
            public void setMainParams(string Do, string Op, string Es)
            {
                OrgParamColection.Set("DO", Do);
                OrgParamColection.Set("OP", Op);
                _ES = Es;
            }
            /// <summary>
            /// Without OP, only DO is checked when matching.
            /// </summary>
            public void setMainParams(string Do, string Es)
            {
                OrgParamColection.Set("DO", Do);
                _ES = Es;
            }

            /// <summary>
            /// 文字列がこのオブジェクトと一致するかどうか
            /// </summary>
            /// <param name="requestURL"></param>
            /// <returns></returns>
            public virtual bool IsMatchRequest(string requestURL)
            {
                // Parses the query part with the same splitter as ParamsStr and requires every
                // non-null fixed parameter to be present with an equal value; extra parameters are
                // allowed. For VersionQuery, whose only fixed parameter is DO=sv, the query
                // DO=sv&X=1 matches. DO=SV does not, since string comparison is ordinal and
                // case-sensitive.
                bool isMatch = false;

                // バリデート
                var checkParams = new NameValueCollection(OrgParamColection);
                // Null entries are placeholders for parameters a command may send. Dropping them
                // keeps a URL from failing to match merely because it lacks them. For
                // PrintJobCommand only DO=ex and OP=pr remain to be checked.
                removeNullParams(checkParams);

                // URL切出し
                string reqParams = "";
                if (requestURL.Contains("?"))
                    reqParams = TextExtensions.After(requestURL, "?", true);
                else if (!requestURL.Contains("http://"))
                    reqParams = requestURL;

                // 目標値（パラメータ部）が個別に一致するかどうか
                //  →目標値以外にもパラメータをもつ場合があるので、完全一致ではなく部分一致
                if (TextExtensions.isNotNull(reqParams))
                {
                    NameValueCollection paramColection = new NameValueCollection();
                    setParam(paramColection, reqParams);
                    bool _isMatch = true;
                    for (int i = 0; i < checkParams.Count; i++)
                    {
                        // Get returns null for a key missing from the request, and null never
                        // equals a remaining fixed value, since null ones were removed above.
                        if (paramColection.Get(checkParams.GetKey(i)) != checkParams.Get(checkParams.GetKey(i)))
                        {
                            _isMatch = false;
                        }
                    }

                    isMatch = _isMatch;
                }

                // Only the matching command takes the URL: the RequestUrl setter replaces its
                // ParamColection with the parsed query.
                if (isMatch)
                    RequestUrl = requestURL;

                return isMatch;
            }
            /// <summary>
            /// パラメータの情報をXML取得URLの形式で作成する
            /// </summary>
            /// <param name="nvc"></param>
            /// <returns></returns>
            private string getXMLMakeParam(NameValueCollection nvc)
            {
                // Builds name=value pairs joined with '&' from a copy, so the caller's collection
                // is not changed by the ES override below.
                string XMLMakeParam = "";
                NameValueCollection tmpnvc = new NameValueCollection(nvc);

                // ES always comes from _ES, overriding any ES value the collection carried.
                setESForXMLMakeParam(tmpnvc);

                XMLMakeParam = "";
                foreach (string _name in tmpnvc.AllKeys)
                {
                    // Null-valued placeholders are left out of the string.
                    if (tmpnvc.Get(_name) != null)
                    {
                        XMLMakeParam = TextExtensions.BetweenStr(XMLMakeParam, "&", _name + "=" + tmpnvc.Get(_name).ToString());
                    }
                }

                return XMLMakeParam;
            }
            /// <summary>
            /// 特定のパラメータをパラメータコレクションに読み込ませる
            /// </summary>
            /// <param name="paramss"></param>
            /// <param name="Append"></param>
            private void setParam(string paramss, bool Append = true)
            {
                setParam(ParamColection, paramss, Append);
            }
            /// <summary>
            /// Splits the string on '&amp;' into pieces, and each piece at '=' into name and value.
            /// </summary>
            private void setParam(NameValueCollection nvc, string paramss, bool Append = true)
            {
                List<string> lines = new List<string>();
                TextExtensions.TextDelim(lines, "&", paramss);
                if (0 < lines.Count)
                {
                    // With Append true, the default, the collection is emptied first so that it
                    // ends up holding only the parsed pairs. An input yielding no pieces leaves it
                    // untouched.
                    if (Append)
                        nvc.Clear();
                }
                foreach (string itemParam in lines)
                {
                    string name = TextExtensions.Before(itemParam, "=", true);
                    string val = TextExtensions.After(itemParam, "=", true);
                    // Set replaces, so a repeated name keeps its last value: DO=ex&DO=pr leaves
                    // DO=pr.
                    nvc.Set(name, val);
                }
            }
            /// <summary>
            /// RequestURLの？以下の部分、設定する場合で？がない場合は先頭に追加する
            /// </summary>
            public string ParamsStr
            {
                get
                {
                    // Built lazily from ParamColection and then cached. Later changes through DO,
                    // OP, TS0 or chgRequestURL do not reach this string until a POST through
                    // Exec(NameValueCollection) rebuilds it.
                    if (TextExtensions.isNull(_ParamsStr))
                    {
                        _ParamsStr = getXMLMakeParam(ParamColection);
                    }
                    return _ParamsStr;
                }
                set
                {
                    _ParamsStr = TextExtensions.DelHeadStr(value, "?", true);
                    // Reads back through the getter. Assigning an empty string therefore rebuilds
                    // the string from ParamColection, with ES added, and reparses it into the same
                    // pairs. A non-empty value replaces ParamColection with its own pairs.
                    setParam(ParamsStr);
                }
            }
            /// <summary>
            /// リクエストするURL
            /// </summary>
            public string RequestUrl
            {
                get
                {
                    // A stored URL is returned as is. Otherwise one is built from the session's
                    // CGIUrl, '?' and ParamsStr, which needs opro to be set.
                    string sRet = _RequestUrl;
                    if (TextExtensions.isNull(sRet))
                    {
                        sRet = TextExtensions.BetweenStr(sRet, opro.CGIUrl, "?", ParamsStr);
                    }
                    return sRet;
                }
                set
                {
                    string sVal = value;
                    // Three cases. A URL with a query is stored, and its query replaces the
                    // parameters. An absolute URL without '?' is stored and the parameters are
                    // kept. Anything else is taken as a bare query, which replaces the parameters
                    // but leaves any previously stored URL in place, so the getter keeps returning
                    // that older URL.
                    if (sVal.Contains("?"))
                    {
                        _RequestUrl = sVal;
                        ParamsStr = TextExtensions.After(sVal, "?", true);
                    }
                    else if (sVal.Contains("http://"))
                    {
                        _RequestUrl = sVal;
                    }
                    else
                    {
                        ParamsStr = sVal;
                    }
                }
            }
            /// <summary>
            /// 応答成功時に表示する次の応答を求めるURL
            /// </summary>
            public string StatusURL
            {
                get { return _StatusURL; }
            }
            public string CancelURL
            {
                get { return _CancelURL; }
            }

            /// <summary>
            /// DO
            /// </summary>
            public string DO
            {
                // DO, OP and TS0 read and write ParamColection directly, not the cached ParamsStr.
                get { return ParamColection["DO"]; }
                set { ParamColection.Set("DO", value); }
            }
            /// <summary>
            /// ES
            /// </summary>
            public string ES
            {
                get
                {
                    // A value parsed into the collection takes precedence; otherwise the stored
                    // _ES is reported. Exec() and getXMLMakeParam overwrite the collection's ES
                    // with _ES.
                    string rtVal = ParamColection["ES"];
                    if (TextExtensions.isNull(rtVal))
                    {
                        rtVal = _ES;
                    }
                    return rtVal;
                }
                // Changes only _ES. The collection's ES entry, if any, is overwritten at the next
                // Exec().
                set { _ES = value; }
            }
            /// <summary>
            /// ESをXMLの指令用にパラメータ登録するメソッド
            /// </summary>
            /// <example>
            /// このメソッドは以下誌を呼び出す。
            /// ParamColection.Set("ES",_ES);
            /// </example>
            /// <param name="pc"></param>
            private void setESForXMLMakeParam(NameValueCollection pc)
            {
                pc.Set("ES", _ES);
            }
            /// <summary>
            /// OP値
            /// </summary>
            public string OP
            {
                get { return ParamColection["OP"]; }
                set { ParamColection.Set("OP", value); }
            }
            /// <summary>
            /// TS0値
            /// </summary>
            public string TS0
            {
                get { return ParamColection["TS0"]; }
                set { ParamColection.Set("TS0", value); }
            }
            /// <summary>
            /// nullのパラメータを消去する
            /// </summary>
            /// <param name="pc"></param>
            private void removeNullParams(NameValueCollection pc)
            {
                // Walks backwards so that removing an entry does not shift the indexes still to be
                // visited.
                for (int iParam = pc.Count - 1; 0 <= iParam; iParam--)
                {
                    if (TextExtensions.isNull(pc[iParam]))
                    {
                        // Remove by key drops every value stored under that name.
                        pc.Remove(pc.GetKey(iParam));
                    }
                }
            }
            /// <summary>
            /// Http通信・結果格納する
            /// </summary>
            /// <param name="nvc">代入するパラメータ</param>
            /// <returns>bool</returns>
            public virtual bool Exec(NameValueCollection nvc)
            {
                // Sends nvc as a form POST to the session's CGIUrl, decodes the reply using the
                // charset it declares, parses it and registers this command as current. Returns
                // false when an exception is caught.
                bool isRet = false;
                using (WebClient wc = new WebClient())
                {
                    // Changes the caller's collection: when called from Exec(), this drops the
                    // null placeholders from ParamColection itself.
                    removeNullParams(nvc);
                    // The cached ParamsStr is replaced by what is actually sent, ES included.
                    _ParamsStr = getXMLMakeParam(nvc);

                    string resJTxt = ""; // 返事

                    try
                    {
                        /// 通信してみる
                        clearResult();
                        // WebClient.UploadValues posts the collection as form data to CGIUrl. The
                        // reply bytes are kept so they can be decoded a second time.
                        byte[] rdata = wc.UploadValues(opro.CGIUrl, nvc);
                        resJTxt = System.Text.Encoding.UTF8.GetString(rdata);
                        // The reply is decoded as UTF-8 first only to read the charset from its
                        // Content-Type meta tag; a different charset causes the same bytes to be
                        // decoded again. Calling getEncodeName with a string argument also loads
                        // that text into HtmlDoc.
                        string sEncoding = getEncodeName(resJTxt);
                        if (TextExtensions.isNotNull(sEncoding))
                        {
                            if (sEncoding.ToLower() != System.Text.Encoding.UTF8.WebName.ToLower())
                            {
                                try
                                {
                                    // An unknown encoding name makes GetEncoding throw. The
                                    // exception is swallowed and the UTF-8 text is kept.
                                    resJTxt = System.Text.Encoding.GetEncoding(sEncoding).GetString(rdata);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // 結果入力
                        AnalyzeResponse(resJTxt);

                        // 成立処理
                        opro.CurrentOproCmd = this;

                        // エラー判定
                        if (StatusStr == "" && ErrorCode != "")
                        {
                            // Reached only when the reply had no OXS_STATUS meta tag but did carry
                            // OPRO_EC. By then this command is already registered as the session's
                            // current command.
                            string msg = MessageTranslator.TransMsg("CGIの実行に失敗しました。");
                            msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                            msg = TextExtensions.AddLine(msg, "ErrorCode:" + ErrorCode);
                            msg = TextExtensions.AddLine(msg, "ERR_DETAILS:" + ERR_DETAILS);
                            AppStartup.Err.Exit(msg);
                        }
                        // Set once parsing finished without an exception. An empty reply also gets
                        // here, with all results left empty.
                        isRet = true;
                    }
                    catch (Exception ex)
                    {
                        // Network, HTTP and parsing failures land here and the method returns
                        // false. Because clearResult ran first, results from an earlier request
                        // are gone.
                        string msg = MessageTranslator.TransMsg("(Webサーバーの)CGIの実行に失敗しました。");
                        msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                        AppStartup.Err.InCatch(msg, ex, false, false);
                    }
                }
                return isRet;
            }
            /// <summary>
            /// Http通信・結果格納する
            /// </summary>
            /// <returns>bool</returns>
            public virtual bool Exec()
            {
                // Puts _ES into ParamColection and sends it through the virtual overload, so
                // PrintJobCommand's printer-name check runs on this path.
                setESForXMLMakeParam(ParamColection);
                return Exec(ParamColection);
            }
            /// <summary>
            /// Http通信・結果格納する
            /// </summary>
            /// <param name="cgiUrl">CGIのURL</param>
            /// <param name="paramsStr">代入するパラメータ</param>
            /// <returns>bool</returns>
            public bool Exec(string cgiUrl = "", string paramsStr = "")
            {
                // Assigning ParamsStr replaces ParamColection; with the default empty string it
                // instead rebuilds the string from the current ParamColection. An empty cgiUrl
                // falls back to the session's CGIUrl. The request is then a GET of that URL joined
                // with '?' and ParamsStr.
                ParamsStr = paramsStr;
                if (TextExtensions.isNull(cgiUrl))
                    cgiUrl = opro.CGIUrl;
                return Exec(TextExtensions.BetweenStr(cgiUrl, "?", ParamsStr));
            }
            /// <summary>
            /// Fetches the URL with a GET and processes the reply like the POST overload. It is not
            /// virtual and does not poll; StatusPollingCommand uses it for each status request.
            /// </summary>
            public bool Exec(string requestUrl)
            {
                bool isRet = false;
                using (WebClient wc = new WebClient())
                {
                    // Goes through the RequestUrl setter, so the URL's query also replaces
                    // ParamColection. For a bare query, the request goes to a URL built from
                    // CGIUrl or to a URL stored earlier.
                    RequestUrl = requestUrl;

                    string resJTxt = ""; // 返事

                    try
                    {
                        /// 通信してみる
                        clearResult();
                        Stream stream = wc.OpenRead(RequestUrl);
                        using (MemoryStream mem = new MemoryStream())
                        {
                            // Buffered in memory so the body can be read twice: once as UTF-8 to
                            // find the declared charset and, if that differs, again with it.
                            stream.CopyTo(mem);
                            mem.Seek(0, System.IO.SeekOrigin.Begin);
                            using (StreamReader stReader1 = new StreamReader(mem, System.Text.Encoding.UTF8))
                            {
                                resJTxt = stReader1.ReadToEnd();
                                string sEncoding = getEncodeName(resJTxt);
                                if (TextExtensions.isNotNull(sEncoding))
                                {
                                    if (sEncoding.ToLower() != System.Text.Encoding.UTF8.WebName.ToLower())
                                    {
                                        try
                                        {
                                            // Rewinds to the start of the buffer for the second
                                            // decoding. A failure there keeps the UTF-8 text.
                                            mem.Seek(0, System.IO.SeekOrigin.Begin);
                                            using (StreamReader stReader2 = new StreamReader(mem, System.Text.Encoding.GetEncoding(sEncoding)))
                                            {
                                                resJTxt = stReader2.ReadToEnd();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                        }
                        // 結果入力
                        AnalyzeResponse(resJTxt);

                        // 成立処理
                        opro.CurrentOproCmd = this;

                        // エラー判定
                        if (StatusStr == "" && ErrorCode != "")
                        {
                            string msg = MessageTranslator.TransMsg("CGIの実行に失敗しました。");
                            msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                            msg = TextExtensions.AddLine(msg, "ErrorCode:" + ErrorCode);
                            msg = TextExtensions.AddLine(msg, "ERR_DETAILS:" + ERR_DETAILS);
                            AppStartup.Err.Exit(msg);
                        }
                        isRet = true;
                    }
                    catch (Exception ex)
                    {
                        string msg = MessageTranslator.TransMsg("(Webサーバーの)CGIの実行に失敗しました。");
                        msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                        AppStartup.Err.InCatch(msg, ex, false, false);
                    }
                }
                return isRet;
            }

            /// <summary>
            /// HtmlAgilityPackのドキュメントを作成する
            /// </summary>
            /// <param name="html">解析するHTML</param>
            protected void parseHtmlDoc(string html)
            {
                // A new document each time, so nodes from an earlier reply cannot remain.
                HtmlDoc = new HtmlDocument();
                HtmlDoc.LoadHtml(html);
            }
            /// <summary>
            /// 応答結果を解析してメンバーに登録する
            /// </summary>
            /// <param name="html">解析する応答結果データ</param>
            public virtual void AnalyzeResponse(string html)
            {
                // An empty reply returns at once, leaving the results that clearResult emptied at
                // the start of the request.
                if (TextExtensions.isNull(html)) { return; }
                ///　HTML部分または応答結果全部をオブジェクト化する
                parseHtmlDoc(html);
                /// 基本の結果を格納する
                setResultHtml(html);
                // The extractors below get no html argument, so each queries the document loaded
                // just above. Subclass getInfo overrides run here, and StatusPollingCommand adds
                // its URLs after this method returns.
                _StatusStr = getStatusStr();
                _info = getInfo();
                _EncodeName = getEncodeName();
                _ErrorCode = getErrorCode();
                _ERR_DES = getERR_DES();
                _ERR_DETAILS = getERR_DETAILS();
            }
            /// <summary>
            /// 応答結果を解析した結果をメンバーにクリアする
            /// </summary>
            public virtual void clearResult()
            {
                _ResultHtml = "";
                _StatusStr = "";
                _EncodeName = "";
                _info = "";
                _ERR_DES = "";
                _ERR_DETAILS = "";
                _ErrorCode = "";
            }
            /// <summary>
            /// 応答結果のHTMLを登録する
            /// </summary>
            /// <param name="htmlval">登録するHTML</param>
            public void setResultHtml(string htmlval)
            {
                _ResultHtml = htmlval;
            }
            /// <summary>
            /// 応答結果の受けていたレスポンス
            /// </summary>
            public string ResultHtml
            {
                get { return _ResultHtml; }
            }
            /// <summary>
            /// 情報を登録する
            /// </summary>
            /// <param name="infoval"></param>
            protected string setInfo(string infoval)
            {
                // Keeps the first non-empty value. Later calls return the stored value unchanged
                // until clearResult empties it.
                if (TextExtensions.isNull(_info))
                {
                    _info = infoval;
                }
                return _info;
            }
            /// <summary>
            /// ResultHtmlから情報を取得して、 確保する。
            /// </summary>
            /// <returns></returns>
            public virtual string getInfo()
            {
                // The parameterless overload is the one AnalyzeResponse calls and the one
                // subclasses override. By default it returns the outer HTML of what '/' selects,
                // one node per line.
                return getOuterHtml(this.ResultHtml, "/");
            }
            /// <summary>
            /// htmlの情報を取得して、 確保する。
            /// </summary>
            /// <param name="html">解析するHTML</param>
            /// <returns></returns>
            public virtual string getInfo(string html = "")
            {
                // A call with no arguments binds to getInfo() above, because the candidate needing
                // no default argument is preferred. This overload runs only when html is passed
                // explicitly.
                return getOuterHtml(html, "/");
            }
            /// <summary>
            /// データ部分
            /// </summary>
            public virtual string Info
            {
                get { return _info; }
            }
            /// <summary>
            /// 応答結果のHTML文中（HEADタグ属性に指定してある文字列）
            /// </summary>
            public string getStatusStr(string html = "")
            {
                // Returns the content of the OXS_STATUS meta tag: an empty string when there is
                // none, and one line per tag when several match.
                return getAttributesValue(html, "//meta[@name='OXS_STATUS']", "content");
            }
            /// <summary>
            /// 応答結果のHTML文中（HEADタグ属性に指定してある文字列）
            /// </summary>
            public string StatusStr
            {
                get { return _StatusStr; }
            }
            /// <summary>
            /// Reads the OPRO_EC content. A non-empty value together with an empty status string
            /// makes Exec report a CGI failure.
            /// </summary>
            protected string getErrorCode(string html = "")
            {
                return getAttributesValue(html, "//meta[@name='OPRO_EC']", "content");
            }
            /// <summary>
            /// 応答結果のHTML文中（HEADタグ属性に指定してある文字列）
            /// </summary>
            public string ErrorCode
            {
                get { return _ErrorCode; }
            }
            protected string getERR_DES(string html = "")
            {
                return getAttributesValue(html, "//meta[@name='OPRO_ERR_DES']", "content");
            }
            /// <summary>
            /// エラーメッセージ名称
            /// </summary>
            public string ERR_DES
            {
                get { return _ERR_DES; }
            }
            protected string getERR_DETAILS(string html = "")
            {
                return getAttributesValue(html, "//meta[@name='OPRO_ERR_DETAILS']", "content");
            }
            /// <summary>
            /// エラーメッセージ
            /// </summary>
            public string ERR_DETAILS
            {
                get { return _ERR_DETAILS; }
            }

            protected string getEncodeName(string html = "")
            {
                // Takes the Content-Type meta content and keeps what follows 'charset=': a content
                // of text/html; charset=Shift_JIS gives Shift_JIS. Exec compares the result with
                // UTF-8's web name, ignoring case.
                return TextExtensions.After(getAttributesValue(html, "//meta[@http-equiv='Content-Type']", "content"), "charset=", false);
            }
            public string EncodeName
            {
                get { return _EncodeName; }
            }

            /// <summary>
            /// Joins the outer HTML of every matched node with line breaks. No match gives an empty
            /// string.
            /// </summary>
            public string getOuterHtml(string html = "", string xpath = "")
            {
                string rtVal = "";
                var nodes = getNodes(html, xpath);
                if (nodes == null) return rtVal;
                foreach (HtmlNode each in nodes)
                {
                    rtVal = TextExtensions.AddLine(rtVal, each.OuterHtml);
                }
                return rtVal;
            }
            /// <summary>
            /// Only the first match is used. No match gives an empty string.
            /// </summary>
            public string getInnerText(string html = "", string xpath = "")
            {
                string rtVal = "";
                var tNode = getNode(html, xpath);
                if (tNode == null)
                    return rtVal;
                rtVal = tNode.InnerText;
                return rtVal;
            }
            public HtmlNodeCollection getNodes(string html = "", string xpath = "")
            {
                // Chooses the document to query. A non-empty html argument is loaded into HtmlDoc,
                // replacing the parsed reply for later calls made without an argument. Otherwise,
                // when RemainderOffset is 0 and ResultHtml is non-empty, ResultHtml is loaded
                // again. Otherwise the current document is used as is.
                if (HtmlDoc == null)
                {
                    HtmlDoc = new HtmlAgilityPack.HtmlDocument();
                }
                if (TextExtensions.isNotNull(html))
                {
                    HtmlDoc.LoadHtml(html);
                }
                else if (HtmlDoc.RemainderOffset == 0 && TextExtensions.isNotNull(ResultHtml))
                {
                    HtmlDoc.LoadHtml(ResultHtml);
                }
                // SelectNodes returns null when nothing matches, so every caller checks for null
                // before iterating.
                return HtmlDoc.DocumentNode.SelectNodes(xpath);
            }
            public HtmlAgilityPack.HtmlNode getNode(string html = "", string xpath = "")
            {
                HtmlAgilityPack.HtmlNode rtVal = null;
                var nodes = getNodes(html, xpath);
                if (nodes == null)
                    return rtVal;

                if (0 < nodes.Count)
                { rtVal = nodes[0]; }
                return rtVal;
            }
            public string getAttributesValue(string html = "", string xpath = "", string AttributeName = "")
            {
                string rtVal = "";
                var nodes = getNodes(html, xpath);
                if (nodes == null) return rtVal;
                foreach (var item in nodes)
                {
                    // Each matching tag adds one line, so several tags with the same name give a
                    // multi-line value.
                    rtVal = TextExtensions.AddLine(rtVal, item.Attributes[AttributeName].Value);
                }
                return rtVal;
            }
            /// <summary>
            /// FROM、Table文字列の置換
            /// </summary>
            /// <param name="FromWhere">FROM文:？の文字を含める。ない場合は検索結果が消える。&del; が含まれている場合は以下の部分を削除する</param>
            /// <param name="Table">Table文</param>
            public void chgRequestURL(string FromWhere, string Table)
            {
                // Replaces placeholders in every ParamColection value: {and} and {or} become the
                // words surrounded by spaces, %Where% becomes FromWhere, and {Table} becomes
                // Table. For example, with Table T1 the value a{and}{Table} becomes a and T1.
                string _FromWhere = "%Where%";
                string _and = "{and}";
                string _or = "{or}";
                string _Table = "{Table}";
                for (int i = 0; i < ParamColection.Count; i++)
                {
                    string Value = ParamColection.Get(i);
                    if (TextExtensions.isNotNull(Value))
                    {
                        // {and} and {or} are replaced before FromWhere is inserted, so those
                        // markers inside FromWhere stay as written.
                        Value = Value.Replace(_and, " and ");
                        Value = Value.Replace(_or, " or ");
                        Value = Value.Replace(_FromWhere, FromWhere);
                        Value = Value.Replace(_Table, Table);
                        // Only ParamColection changes. The cached ParamsStr and any stored
                        // RequestUrl keep their old values, while Exec() sends the updated
                        // collection.
                        ParamColection.Set(ParamColection.GetKey(i), Value);
                    }
                }
            }

        }

        /// <summary>
        /// プリンターリストの取得
        /// </summary>
        public class PrinterListQuery : TOproCmd
        {
            public PrinterListQuery()
            {
            }
            /// <summary>
            /// The fixed parameters DO=pl and OP=pr identify this command; ES is kept as _ES.
            /// </summary>
            public override void setOrgParams()
            {
                base.setOrgParams();
                /// メインパラメータの作成
                setMainParams("pl", "pr", "odds");
            }
            public override void setDefParams()
            {
                base.setDefParams();
                // TS0 defaults to DEFAULT in the outgoing parameters only, so URLs match without
                // it. PrintJobCommand overwrites it with its own TS0 before checking printer
                // names.
                defParamColection.Set("TS0", "DEFAULT");
            }
            public override string getInfo()
            {
                // One line per OPRO_Printer meta tag. PrintJobCommand compares the printer name it
                // sends against these lines.
                return getAttributesValue("", "//meta[@name='OPRO_Printer']", "content");
            }
        }
        /// <summary>
        /// CUPSサーバーリストの取得
        /// </summary>
        public class ServerListQuery : TOproCmd
        {
            public ServerListQuery()
            {
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public override void setOrgParams()
            {
                /// メインパラメータの作成
                base.setOrgParams();
                // The fixed parameters are DO=sl and OP=pr.
                setMainParams("sl", "pr", "odds");
            }
            public override string getInfo()
            {
                // One line per OPRO_TS meta tag.
                return getAttributesValue("", "//meta[@name='OPRO_TS']", "content");
            }
        }
        /// <summary>
        ///  OXBサーバーのバージョン情報の取得
        /// </summary>
        public class VersionQuery : TOproCmd
        {
            public VersionQuery()
            {
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public override void setOrgParams()
            {
                /// メインパラメータの作成
                base.setOrgParams();
                // Only DO=sv is fixed, and this command is tested first in getMatchObj, so any
                // query with DO=sv resolves to it.
                setMainParams("sv", "odcaw");
            }
            public override string getInfo()
            {
                // Returns the first text node directly under body; text inside nested elements is
                // not included.
                return getInnerText("", "/html/body/text()");
            }
        }
        /// <summary>
        ///     データベースに再接続
        /// </summary>
        public class ReconnectDbCommand : TOproCmd
        {
            public ReconnectDbCommand()
            {
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public override void setOrgParams()
            {
                /// メインパラメータの作成
                base.setOrgParams();
                // Only DO=rc is fixed. getMatchObj does not offer this command, so it runs only
                // when called through ReConnectDB.
                setMainParams("rc", "odcs");
            }
            public override string getInfo()
            {
                return getInnerText("", "/html/body/text()");
            }
        }

        /// <summary>
        /// OXB実行指令で継承されるクラス
        /// </summary>
        public class StatusPollingCommand : TOproCmd
        {
            /// <summary>
            /// typeでのInit関係
            /// </summary>
            protected virtual void setStausList()
            {
            }
            /// <summary>
            /// Exec maps the final status to a result: Completed gives true, Prosessing and
            /// Canceled give false, and Err gives false after reporting the details.
            /// </summary>
            public enum TSimpleStatus
            {
                Completed = 1,
                Prosessing = 0,
                Canceled = -1,
                Err = -2
            }
            /// <summary>
            /// A status that no rule matches counts as final, so a command with an empty StatusList
            /// never polls.
            /// </summary>
            public bool getIsEndStatus(string statusStr)
            {
                bool isRet = true;
                var aStatus = getStatus(statusStr);
                if (aStatus != null)
                    isRet = aStatus.EndStatus == true;
                return isRet;
            }
            /// <summary>
            /// 前回のステータスが状態変更不能かどうか
            /// </summary>
            public bool IsEndStatus
            {
                get
                {
                    return getIsEndStatus(StatusStr);
                }
            }
            /// <summary>
            /// Rules are tried in list order and the first match wins, so specific rules must come
            /// before general ones such as the closing Error rule.
            /// </summary>
            public StatusRule getStatus(string statusStr)
            {
                StatusRule wRtVal = null;
                foreach (var each in StatusList)
                {
                    if (each.IsMutch(statusStr))
                    {
                        wRtVal = each;
                        break;
                    }
                }
                return wRtVal;

            }
            /// <summary>
            /// 前回の応答結果のステータス
            /// </summary>
            public StatusRule Status
            {
                get
                {
                    // Null when no rule matches the last status.
                    return getStatus(StatusStr);
                }
            }
            /// <summary>
            /// 応答結果のステータスを示すクラス
            /// </summary>
            public class StatusRule
            {
                /// <summary>
                /// 確認するべき文字列（正規表現を使用する）
                /// </summary>
                private string _SearchKey;
                /// <summary>
                /// 応答結果のステータスが状態変更不能かどうか
                /// </summary>
                private bool _EndStatus;
                /// <summary>
                /// 普通にみて応答結果のステータスの結果はどうか
                /// </summary>
                private TSimpleStatus _SimpleStatus;
                /// <summary>
                /// 応答結果のステータスが表す文字列
                /// </summary>
                private string _StatusStr;
                /// <summary>
                /// 応答結果のステータスが表す説明（ヘルプ）
                /// </summary>
                private string _Description;
                /// <summary>
                /// 応答結果のステータスを示すオブジェクトのコンストラクタ
                /// </summary>
                /// <param name="searchKey">確認するべき文字列（正規表現を使用する）</param>
                /// <param name="endStatus">応答結果のステータスが状態変更不能かどうか</param>
                /// <param name="baseStatus">応答結果のステータスが表す状態の基本ステータス</param>
                /// <param name="statusStr">応答結果のステータスが表す結果</param>
                /// <param name="description">応答結果のステータスが表す説明（ヘルプ）</param>
                public StatusRule(string searchKey, bool endStatus, TSimpleStatus baseStatus, string statusStr, string description)
                {
                    SearchKey = searchKey;
                    EndStatus = endStatus;
                    SimpleStatus = baseStatus;
                    StatusStr = statusStr;
                    Description = description;
                }
                /// <summary>
                /// 応答結果のステータスがレスポンスで指定された応答結果のステータスであるかを示す
                /// </summary>
                /// <param name="resultStatus">応答結果のレスポンスで示された応答結果のステータス</param>
                /// <returns></returns>
                public bool IsMutch(string resultStatus)
                {
                    // Case-insensitive regular expression search anywhere in the status, unless
                    // the pattern is anchored with ^ or $.
                    return Regex.IsMatch(resultStatus, SearchKey, RegexOptions.IgnoreCase);
                }
                /// <summary>
                /// 確認するべき文字列（正規表現を使用する）
                /// </summary>
                public string SearchKey
                {
                    get { return _SearchKey; }
                    set { _SearchKey = value; }
                }
                /// <summary>
                /// 応答結果のステータスが状態変更不能かどうか
                /// </summary>
                public Boolean EndStatus
                {
                    get { return _EndStatus; }
                    set { _EndStatus = value; }
                }
                /// <summary>
                /// 普通にみて応答結果のステータスの結果はどうか
                /// </summary>
                public TSimpleStatus SimpleStatus
                {
                    get { return _SimpleStatus; }
                    set { _SimpleStatus = value; }
                }
                /// <summary>
                /// 応答結果のステータスが表す文字列
                /// </summary>
                public string StatusStr
                {
                    get { return _StatusStr; }
                    set { _StatusStr = value; }
                }
                /// <summary>
                /// 応答結果のステータスが表す説明（ヘルプ）
                /// </summary>
                public string Description
                {
                    get { return _Description; }
                    set { _Description = value; }
                }
            }

            /// <summary>
            /// Filled by setStausList in the constructor. It is empty for this class and for
            /// PrintExecCommand; only PrintJobCommand adds rules.
            /// </summary>
            protected List<StatusRule> StatusList = new List<StatusRule>();


            /// <summary>
            /// Runs after the TOproCmd constructor has built the parameters.
            /// </summary>
            public StatusPollingCommand()
            {
                setStausList();
            }

            /// <summary>
            /// TP
            /// </summary>
            public string TP
            {
                // TP and CS read and write ParamColection. PrintExecCommand declares its own TP
                // and CS over these, with the same behavior.
                get { return ParamColection["TP"]; }
                set { ParamColection.Set("TP", value); }
            }
            /// <summary>
            /// CS
            /// </summary>
            public string CS
            {
                get { return ParamColection["CS"]; }
                set { ParamColection.Set("CS", value); }
            }
            /// <summary>
            /// Http通信し、そのうえでStatusURLを使用して、結果格納する
            /// </summary>
            /// <returns></returns>
            public override bool Exec()
            {
                // Sends the request and, if the first reply is not final, follows OXS_STATUS_URL
                // links with a separate helper command. This continues until a rule marks the
                // status final, no status URL is returned, or the request budget is used up. The
                // final status, judged by this command's rules, decides the result.
                bool isRet = base.Exec();

                // 実行後の処理
                int statCCnt = 0;
                string nextURL = StatusURL;
                if (isRet && (!IsEndStatus))
                {
                    // The helper has no rules of its own; finality is judged by this command's
                    // getIsEndStatus. Each helper request makes the helper the session's
                    // CurrentOproCmd.
                    var statOpro = new StatusPollingCommand();
                    statOpro.opro = opro;
                    do
                    {
                        // A reply without a status URL ends polling, and the status from the last
                        // reply read is judged. If the first reply has no URL, the helper never
                        // runs; its empty status matches no rule, so the result is false.
                        if (TextExtensions.isNull(nextURL)) break;
                        // Counted before each request. The loop condition allows another pass
                        // while the count is at most MaxCheckCount, so with 30 there are at most
                        // 31 status requests.
                        ++statCCnt;
                        // Waits before every status request, including the first.
                        System.Threading.Thread.Sleep(opro.CheckInterval);
                        statOpro.Exec(nextURL);
                        nextURL = statOpro.StatusURL;
                    }
                    while (!getIsEndStatus(statOpro.StatusStr) && statCCnt <= opro.MaxCheckCount);

                    // A status that no rule matches gives false.
                    var wStatus = getStatus(statOpro.StatusStr);
                    if (wStatus == null)
                        return false;
                    var wVubus = wStatus.SimpleStatus;
                    switch (wVubus)
                    {
                        case TSimpleStatus.Completed:
                            isRet = true;
                            break;
                        // Prosessing here means the loop stopped on a non-final status or on a
                        // rule that is final yet marked Prosessing, so the job is reported as not
                        // done.
                        case TSimpleStatus.Prosessing:
                        case TSimpleStatus.Canceled:
                            isRet = false;
                            break;
                        case TSimpleStatus.Err:
                            isRet = false;
                            string msg = MessageTranslator.TransMsg("ステータスの応答がエラー。（リクエストできない場合がある）");
                            msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                            msg = TextExtensions.AddLine(msg, "ErrorCode:" + statOpro.ErrorCode);
                            msg = TextExtensions.AddLine(msg, "ERR_DES:" + statOpro.ERR_DES);
                            msg = TextExtensions.AddLine(msg, "ERR_DETAILS:" + statOpro.ERR_DETAILS);
                            // The details come from the helper's last reply, while Request shows
                            // this command's own URL.
                            AppStartup.Err.Exit(msg, 0);       // 強制的にリターン
                            break;
                        default:
                            isRet = false;
                            break;
                    }
                }
                return isRet;
            }
            /// <summary>
            /// 応答結果の状態を解析して追加。
            /// </summary>
            /// <param name="html">解析する応答結果データ</param>
            public override void AnalyzeResponse(string html)
            {
                // Runs the base parsing and then reads the status and cancel URLs from the same
                // document.
                base.AnalyzeResponse(html);
                ///　独自解析項目の確保
                _StatusURL = getStatusURL();
                _CancelURL = getCancelURL();
            }
            public override void clearResult()
            {
                // Also clears both URLs, so a failed request cannot leave an old status URL for
                // the polling loop.
                base.clearResult();
                _CancelURL = "";
                _StatusURL = "";
            }
            /// <summary>
            /// 応答結果のHTML文中（HEADタグ属性に指定してある文字列）
            /// </summary>
            public string getStatusURL(string html = "")
            {
                // Content of the OXS_STATUS_URL meta tag: the next address Exec polls.
                return getAttributesValue(html, "//meta[@name='OXS_STATUS_URL']", "content");
            }
            public string getCancelURL(string html = "")
            {
                return getAttributesValue(html, "//meta[@name='OXS_CANCEL_URL']", "content");
            }
        }

        /// <summary>
        /// 印刷オーダー印刷
        /// </summary>
        public class PrintExecCommand : StatusPollingCommand
        {
            public PrintExecCommand()
            {
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public override void setOrgParams()
            {
                /// メインパラメータの作成
                base.setOrgParams();
                // The fixed parameters are DO=ex and OP=dp. The four null placeholders are dropped
                // before matching and before sending until values are given.
                setMainParams("ex", "dp", "odds");
                OrgParamColection.Set("TP", null);
                OrgParamColection.Set("CS", null);
                OrgParamColection.Set("RF", null);
                OrgParamColection.Set("TM", null);
            }
            public override void setDefParams()
            {
                base.setDefParams();
            }
            /// <summary>
            /// ドキュメント印刷
            /// </summary>
            /// <param name="Tp">転送先</param>
            /// <param name="Cs">文字セット</param>
            /// <param name="Rf">参照</param>
            /// <param name="Tm">書式</param>
            /// <returns></returns>
            public bool Exec(string Tp, string Cs, string Rf, string Tm)
            {
                // A null argument leaves its key null, so that key is left out of the request.
                // This class has no status rules, so Exec() returns the first reply's result
                // without polling.
                TP = Tp;
                CS = Cs;
                RF = Rf;
                TM = Tm;
                return Exec();
            }
            /// <summary>
            /// TP
            /// </summary>
            public string TP
            {
                get { return ParamColection["TP"]; }
                set { ParamColection.Set("TP", value); }
            }
            /// <summary>
            /// CS
            /// </summary>
            public string CS
            {
                get { return ParamColection["CS"]; }
                set { ParamColection.Set("CS", value); }
            }
            /// <summary>
            /// RF
            /// </summary>
            public string RF
            {
                get { return ParamColection["RF"]; }
                set { ParamColection.Set("RF", value); }
            }
            /// <summary>
            /// TM
            /// </summary>
            public string TM
            {
                get { return ParamColection["TM"]; }
                set { ParamColection.Set("TM", value); }
            }
        }
        /// <summary>
        /// サーバー印刷
        /// </summary>
        public class PrintJobCommand : StatusPollingCommand
        {
            public PrintJobCommand()
            {
            }
            /// <summary>
            /// オリジナルのパラメータを登録する
            /// </summary>
            public override void setOrgParams()
            {
                /// メインパラメータの作成
                base.setOrgParams();
                // The fixed parameters are DO=ex and OP=pr. The null placeholders list what this
                // command may send and take no part in matching.
                setMainParams("ex", "pr", "odds");
                OrgParamColection.Set("UN", null);
                OrgParamColection.Set("PW", null);
                OrgParamColection.Set("TP", null);
                OrgParamColection.Set("TS0", null);
                OrgParamColection.Set("DN0_0", null);
                OrgParamColection.Set("GT0_0", null);
                OrgParamColection.Set("FPT0_0", null);
                OrgParamColection.Set("CE", null);
                OrgParamColection.Set("DC", null);
                OrgParamColection.Set("NC0_0", null);
                OrgParamColection.Set("CE", null);
                OrgParamColection.Set("TM", null);
                OrgParamColection.Set("CS", null);

            }
            public override void setDefParams()
            {
                base.setDefParams();
                // Defaults for TS0 and the credentials. They apply to outgoing requests only and
                // can be replaced through the properties or Exec's arguments.
                defParamColection.Set("TS0", "DEFAULT");
                defParamColection.Set("UN", "ADMIN");
                defParamColection.Set("PW", "<PASSWORD>");
            }
            /// <summary>
            /// typeでのInit関係
            /// </summary>
            protected override void setStausList()
            {
                // Rule order matters, since the first match wins. For example, Page: 2 Printed
                // passes the earlier rules and matches ^Page:.*Printed, a final Completed status,
                // so polling stops and Exec returns true.
                base.setStausList();
                StatusList.Add(new StatusRule("IN_QUEUE", false, TSimpleStatus.Prosessing, "IN_QUEUE", MessageTranslator.TransMsg("ジョブは印刷のために保留しています。プリンタの電源を確認して下さい")));
                StatusList.Add(new StatusRule("GENERATING +REPORT", false, TSimpleStatus.Prosessing, "GENERATING REPORT", MessageTranslator.TransMsg("GENERATING REPORT")));
                StatusList.Add(new StatusRule("REPORT +GENERATION +COMPLETED", false, TSimpleStatus.Completed, "REPORT GENERATION COMPLETED", MessageTranslator.TransMsg("REPORT GENERATION COMPLETED")));
                StatusList.Add(new StatusRule("REPORT +GENERATION +ERROR", true, TSimpleStatus.Err, "REPORT GENERATION ERROR", MessageTranslator.TransMsg("エラーが発生した場合。XYMSG.dll")));
                StatusList.Add(new StatusRule("REPORT +GENERATION +ANCELLED", true, TSimpleStatus.Canceled, "REPORT GENERATION CANCELLED", MessageTranslator.TransMsg("ジョブの印刷のキャンセル指示）")));
                StatusList.Add(new StatusRule("OIPS +JOB +SUBMISSION +COMPLETED", true, TSimpleStatus.Completed, "OIPS JOB SUBMISSION COMPLETED", MessageTranslator.TransMsg("OIPSジョブが作成されました。OXS2DCA2.exe")));
                StatusList.Add(new StatusRule("OIPS +JOB +SUBMISSION +ERROR", true, TSimpleStatus.Err, "OIPS JOB SUBMISSION ERROR", MessageTranslator.TransMsg("エラーが発生した事業。OXS2DCA2.exe")));
                StatusList.Add(new StatusRule("OIPS +JOB +SUBMISSION +CANCELLED", true, TSimpleStatus.Canceled, "OIPS JOB SUBMISSION CANCELLED", MessageTranslator.TransMsg("ジョブの印刷のキャンセル指示。OXS2DCA2.exe")));
                StatusList.Add(new StatusRule("Error *: *Generate +request +failed", true, TSimpleStatus.Err, "Error : Generate request failed", MessageTranslator.TransMsg("DCAファイルの生成要求ができません。OXS2DCA2.exe")));
                StatusList.Add(new StatusRule("Error *: *Report +Generation", true, TSimpleStatus.Err, "Error : Report Generation", MessageTranslator.TransMsg("それが可能な報告ではないため、文書が作成されていないときに発生するエラー。")));
                StatusList.Add(new StatusRule("Error *: *Document +has +no +pages", true, TSimpleStatus.Err, "Error : Document has no pages", MessageTranslator.TransMsg("空白の文書。ファイルを印刷しようとしたとき。")));
                StatusList.Add(new StatusRule("Error *: *File download +failed", true, TSimpleStatus.Err, "Error : File download failed", MessageTranslator.TransMsg("指定されたファイルをダウンロードすることができませんでした。")));
                StatusList.Add(new StatusRule("Error +in +Executing +Print Application", true, TSimpleStatus.Err, "Error in Executing Print Application", MessageTranslator.TransMsg("印刷の実行プログラム（内部エラー）")));
                StatusList.Add(new StatusRule("^Print$", false, TSimpleStatus.Prosessing, "Print", MessageTranslator.TransMsg("プリント要求。OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Queued", false, TSimpleStatus.Prosessing, "Queued", MessageTranslator.TransMsg("印刷キューに登録された。プリンタの電源が入っていない場合に発生する OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Printing", false, TSimpleStatus.Prosessing, "Printing", MessageTranslator.TransMsg("印刷中。プリンタが正常に動作していない場合は、印刷を開始できない。 OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("^Printing Page:", true, TSimpleStatus.Prosessing, "Printing Page: n", MessageTranslator.TransMsg("印刷するページの次のページ。 OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("^Page:.*Printed", true, TSimpleStatus.Completed, "Page: n Printed", MessageTranslator.TransMsg("該当ページ印刷完了 OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +printing +Page:.*", false, TSimpleStatus.Err, "Error occured while printing Page: n ", MessageTranslator.TransMsg("印刷したページ印刷エラー OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +Printing. *Printing.*", false, TSimpleStatus.Err, "Error occured while Printing. Printing n", MessageTranslator.TransMsg("印刷エラー OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +Printing. *Page *:.*Printed ", true, TSimpleStatus.Err, "Error occured while Printing. Page: n Printed ", MessageTranslator.TransMsg("印刷されたページのエラー OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Printed", true, TSimpleStatus.Completed, "Printed", MessageTranslator.TransMsg("印刷が完了しました OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Reprinting +Page:.*", false, TSimpleStatus.Prosessing, "Reprinting Page: n", MessageTranslator.TransMsg("再印刷するページの次のページ OXS2SPS2.exe")));

                StatusList.Add(new StatusRule("Page *:.* Reprinted", true, TSimpleStatus.Completed, "Page: n Reprinted", MessageTranslator.TransMsg("該当ページの再印刷が終了 OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +Reprinting. +Reprinting +Page:.*", false, TSimpleStatus.Err, "Error occured while Reprinting. Reprinting Page: n", MessageTranslator.TransMsg("再印刷したページのエラー OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +Reprinting. *Page:.* Reprinted", true, TSimpleStatus.Err, "Error occured while Reprinting. Page: n Reprinted", MessageTranslator.TransMsg("再印刷したページのエラー OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Reprinted", true, TSimpleStatus.Completed, "Reprinted", MessageTranslator.TransMsg("再印刷が完了 OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error *: *Printer +not +found.", true, TSimpleStatus.Err, "Error : Printer not found.", MessageTranslator.TransMsg("プリンタが見つかりません。プロパティ印刷サーバーの「プリンター、CS」設定ファイル「odc_aw.ini For printing」も参照してください OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Error +occured +while +printing", true, TSimpleStatus.Err, "Error occured while printing", MessageTranslator.TransMsg("印刷に失敗した OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Invalid +SID", true, TSimpleStatus.Err, "Invalid SID", MessageTranslator.TransMsg("無効なIDが指定された OXS2SPS2.exe")));
                StatusList.Add(new StatusRule("Invalid +PID", true, TSimpleStatus.Err, "Invalid PID", MessageTranslator.TransMsg("無効なIDが指定された OXS2SPS2.exe")));
                // Last rule: any status containing error, in any case, that no earlier rule caught
                // is final and an error.
                StatusList.Add(new StatusRule("Error", true, TSimpleStatus.Err, "Error", MessageTranslator.TransMsg("エラー OXS2SPS2.exe")));
            }
            /// <summary>
            /// サーバー印刷を実行する
            /// </summary>
            /// <param name="Un">ユーザー名</param>
            /// <param name="Pw">パスワード</param>
            /// <param name="Tp">印刷サーバーグループ名</param>
            /// <param name="PrinterName">印刷するプリンター名</param>
            /// <param name="Bussu">印刷部数</param>
            public bool Exec(string Un, string Pw, string Tp, string PrinterName, int Bussu = 1)
            {
                // Sets the user, password, group, first printer and copy count, then sends through
                // Exec(), which checks the printer name, posts and polls.
                UN = Un;
                PW = Pw;
                TP = Tp;
                DN0_0 = PrinterName;
                // A count of 1 or less is stored as null and so omitted; 3 is sent as NC0_0=3.
                NC0_0 = Bussu;
                return Exec();
            }
            public override bool Exec(NameValueCollection pc)
            {
                /// プリンタ名のチェック
                var pList = new PrinterListQuery();
                // Before posting, fetches the printer list for the same TS0. That query is a
                // separate command that also registers itself as the session's current command;
                // the post below registers this command again.
                pList.opro = opro;
                pList.TS0 = TS0;
                pList.Exec();
                List<string> plines = new List<string>();
                TextExtensions.MakeListFrom(plines, pList.Info, false);
                // The printer name is compared as an exact string against each entry of the list.
                // An empty DN0_0 skips the check.
                if (TextExtensions.isNotNull(DN0_0) && !plines.Contains(DN0_0))
                {
                    string msg = "DN0_0:" + DN0_0;
                    msg = TextExtensions.AddLine(msg, "Request:" + RequestUrl);
                    AppStartup.Err.Exit(MessageTranslator.TransMsg("存在しないプリンタ名です。"), msg);
                }
                return base.Exec(pc);
            }
            /// <summary>
            /// 応答結果のHTMLを解析して、 確保する。
            /// </summary>
            /// <returns></returns>
            public override string getInfo()
            {
                // Title text first, then one line per tbody row. Rows with exactly three child
                // nodes become text:text:text; other rows are added as raw inner HTML. ChildNodes
                // counts text nodes as well as cells.
                string rtVal = "";

                rtVal = TextExtensions.AddLine(rtVal, getInnerText("", "//title"));
                var nodes = getNodes("", "//tbody/tr");
                if (nodes == null) return rtVal;
                foreach (var item in nodes)
                {
                    if (item.ChildNodes.Count == 3)
                        rtVal = TextExtensions.AddLine(rtVal, item.ChildNodes[0].InnerText + ":" + item.ChildNodes[1].InnerText + ":" + item.ChildNodes[2].InnerText);
                    else
                        rtVal = TextExtensions.AddLine(rtVal, item.InnerHtml);
                }
                return rtVal;
            }
            /// <summary>
            /// UN
            /// </summary>
            public string UN
            {
                // UN and PW are written into ParamColection and sent as ordinary form values in
                // the POST.
                get { return ParamColection["UN"]; }
                set { ParamColection.Set("UN", value); }
            }
            /// <summary>
            /// PW
            /// </summary>
            public string PW
            {
                get { return ParamColection["PW"]; }
                set { ParamColection.Set("PW", value); }
            }
            /// <summary>
            /// TS0
            /// </summary>
            public string TS0
            {
                get { return ParamColection["TS0"]; }
                set { ParamColection.Set("TS0", value); }
            }
            /// <summary>
            /// DNn_m
            /// </summary>
            public void setDNn_m(int ServerIndex, int DeviceIndex, string PrinterNme)
            {
                ParamColection.Set(getDN_m(ServerIndex, DeviceIndex), PrinterNme);
            }
            /// <summary>
            /// DNn_m
            /// </summary>
            public string getDNn_m(int ServerIndex, int DeviceIndex)
            {
                return ParamColection[getDN_m(ServerIndex, DeviceIndex)];
            }
            /// <summary>
            /// DN0_0
            /// </summary>
            public string DN0_0
            {
                get { return ParamColection[getDN_m(0, 0)]; }
                set { ParamColection.Set(getDN_m(0, 0), value); }
            }
            /// <summary>
            /// Builds parameter names such as DN0_0 for server 0 and device 0, matching the
            /// placeholder key.
            /// </summary>
            private string getDN_m(int ServerIndex, int DeviceIndex)
            {
                return TextExtensions.AddStr(TextExtensions.AddStr("DN", ServerIndex.ToString()), "_" + DeviceIndex.ToString());
            }

            /// <summary>
            /// NCn_m
            /// </summary>
            public void setNCn_m(int ServerIndex, int DeviceIndex, int Bussu)
            {
                // Only counts above 1 are sent; anything else stores null, which is removed before
                // sending.
                if (1 < Bussu)
                    ParamColection.Set(getNC_m(ServerIndex, DeviceIndex), Bussu.ToString());
                else
                    ParamColection.Set(getNC_m(ServerIndex, DeviceIndex), null);
            }
            /// <summary>
            /// NCn_m
            /// </summary>
            public int getNCn_m(int ServerIndex, int DeviceIndex)
            {
                // Convert.ToInt16 returns 0 for a null value, so a count of 1 reads back as 0. A
                // stored count above 32767 throws OverflowException on reading.
                return Convert.ToInt16(ParamColection[getNC_m(ServerIndex, DeviceIndex)]);
            }
            /// <summary>
            /// NC0_0
            /// </summary>
            public int NC0_0
            {
                get { return getNCn_m(0, 0); }
                set { setNCn_m(0, 0, value); }
            }
            private string getNC_m(int ServerIndex, int DeviceIndex)
            {
                return TextExtensions.AddStr(TextExtensions.AddStr("NC", ServerIndex.ToString()), "_" + DeviceIndex.ToString());
            }
            /// <summary>
            /// TM
            /// </summary>
            public string TM
            {
                get { return ParamColection["TM"]; }
                set { ParamColection.Set("TM", value); }
            }
        }

    }
}
