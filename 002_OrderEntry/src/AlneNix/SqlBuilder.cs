/*
 * Manages one database connection per instance and runs single-value queries over it for SQL
 * Server, two Oracle client libraries and OLE DB file databases. SetOpenConnection(dbInfo) is the
 * main entry point. It swaps new settings into Info and creates or reconfigures the shared
 * connection in OOPdce through CreateConnection and SetConnection. It then test-opens the
 * connection with OpenConnection, puts the previous settings back if that fails, passes the
 * settings to SQL and Ddl, closes the connection again and, for first connects, checks the SQL
 * Server version. ConnectDB builds the settings from code or configuration and then confirms the
 * schema, while GetVal and GetStr build a provider-specific command and run it through
 * ExecuteCommand against OOPdce and DBTran.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Data.Common;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        #region "基本（DB接続情報等をセット）"
        public DataContext teigi;            //定義

        /// <summary>
        /// The connection that every instance method uses by default. SetOpenConnection replaces it
        /// when the requested provider differs from its runtime class, and GetVal, IsActive and the
        /// no-argument open and close overloads all act on it.
        /// </summary>
        public DbConnection OOPdce;         //DB接続情報
        /// <summary>
        /// Passed with OOPdce into every command that GetVal prepares, so queries run inside
        /// whatever transaction is held here, or in none when it is null.
        /// </summary>
        public DbTransaction DBTran;        //Transaction情報

        /// <summary>
        /// Forwards to Info, so it follows whichever settings object SetOpenConnection last
        /// installed; SQLType, ChkMSSQLVersionAndCompatibleLevel and GetFieldType branch on it.
        /// </summary>
        public TDBType DBType
        {
            get { return Info.DBType; }
            set { Info.DBType = value; }
        }
        /// <summary>
        /// Also forwards to Info; this provider choice decides which command class GetVal creates.
        /// </summary>
        public TDBConnType DBConnType
        {
            get { return Info.DBConnType; }
            set { Info.DBConnType = value; }
        }

        public string Name
        {
            get { return connectionName; }
            set { connectionName = value; }
        } string connectionName;

        /// <summary>
        /// Cleared whenever new settings are applied or SetConnection rewrites the connection
        /// string, and set to true again only after a successful open; HasConnected reports it.
        /// </summary>
        private bool isConnected;                   //SetOpenConnection()でTrueにセット 

        /// <summary>
        /// Read-only view of _ActTransName.
        /// </summary>
        public string ActiveTransName { get { return _ActTransName; } }

        private bool isReserved;

        //DBロック用参照ボタン（パネルバー）
        public System.Windows.Forms.ToolStripButton PanelButton;
        #endregion

        public void Init()
        {
        }
        public void LateInit()
        {
            bool Is1 = IsOpened;
        }

        /// <summary>
        /// Set by OpenConnection: true once it sees the connection open, false when opening throws
        /// or the retry loop gives up.
        /// </summary>
        bool isOpenState;         //継続利用可否

        public bool IsOpened { get { return isOpenState; } set { isOpenState = value; } }

        /// <summary>
        /// Both fields are read from AppStartup statics when the instance is created, so a later
        /// reassignment of those statics does not change these fields.
        /// </summary>
        public ServiceConfig Config = AppStartup.Config;
        public AppSettings Options = AppStartup.Network;
        /// <summary>
        /// Default level for this connection. SetOpenConnection switches it to ReadCommitted when
        /// the settings in use are Oracle, and nothing here sets it back.
        /// </summary>
        public IsolationLevel IsolationLvl = IsolationLevel.Snapshot;

        int busyCount;

        #region Connection & OPEN
        /// <summary>
        /// The current connection settings. SetOpenConnection replaces this object and puts back a
        /// clone of the previous one when the open fails.
        /// </summary>
        public DbConnectionSettings Info = new DbConnectionSettings();
        public bool nnSetinputDateAll = false;  //まとめて呼ばれるSetInputBeginDayOnlyのFirstフラグ

        /// <summary>
        /// Receives Info after each SetOpenConnection. IsExistSchema reads the database type from
        /// SQL.Info rather than from Info.
        /// </summary>
        public DdlBuilder SQL = new DdlBuilder();
        /// <summary>
        /// Bound to this instance again by SetDBLib after every SetOpenConnection;
        /// ChkMSSQLVersionAndCompatibleLevel reads the server version through it.
        /// </summary>
        public DbLibrary Ddl = new DbLibrary(); //Db操作

        PartsSearcher formatOptions;

        /// <summary>
        /// Non-empty while a transaction runs under this name. CloseConnection then refuses to
        /// close and shows this name, and OpenConnection skips its close-before-reopen step.
        /// </summary>
        public string _ActTransName = "";//Transaction実行名
        public string UnderLockWith = "";//WITH(xlock), WITH(UPDLOCK)

        /// <summary>
        /// Threshold for ChkMSSQLVersionAndCompatibleLevel: a database compatibility level at or
        /// below this value triggers the warning.
        /// </summary>
        public int OldMsVerMode = 80;   // MSSQL2000（互換性レベル80）

        /// <summary>
        /// Only records the name. No connection is created or opened until SetOpenConnection or
        /// SetConnection runs.
        /// </summary>
        public SqlBuilder(string _Name)
        {
            Init();
            Name = _Name;
        }

        private object syncLock = new object();
        /// <summary>
        /// Text of the last command ExecuteCommand ran. It is written in a finally block, so it is
        /// kept even when the command throws.
        /// </summary>
        private string lastCommandText="";              //内部SQL 

        /// <summary>
        /// Maps the database type to a SQL dialect. Oracle gives SQLType0, and every other type,
        /// including MSSQL, PostgreSQL, DB2 and unknown values, gives SQLType1.
        /// </summary>
        public TSQLType SQLType
        {
            get
            {
                TSQLType Rtv = new TSQLType();
                switch (DBType)
                {
                    case TDBType.OracleType: Rtv = TSQLType.SQLType0; break;
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type: Rtv = TSQLType.SQLType1; break;
                    default: Rtv = TSQLType.SQLType1; break;
                }
                return Rtv;
            }
        }

        /// <summary>
        /// DB情報を指定して接続する
        /// </summary>
        /// <param name="dbInfo">DB情報</param>
        public SqlBuilder(DbConnectionSettings dbInfo)
        {
            // Connects at once with an empty HowConnect label. The boolean result of
            // SetOpenConnection is not kept, so HasConnected is what tells the caller whether the
            // open succeeded.
            Init();
            SetOpenConnection(dbInfo, "");
        }


        /// <summary>
        /// DBコネクションを生成する
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <returns></returns>
        public static DbConnection CreateConnection(DbConnectionSettings dbInfo, bool SetConnectionTime = false)
        {
            // Stays null for PostgreSQL and unknown types, because only four providers have a
            // case. SetConnection leaves such a connection untouched, so the method returns null
            // for those types.
            DbConnection Rtv = null;
            switch (dbInfo.DBConnType)
            {
                case TDBConnType.MSSQLType: Rtv = new System.Data.SqlClient.SqlConnection(); break;
                case TDBConnType.OracleType: Rtv = new System.Data.OracleClient.OracleConnection(); break;
                case TDBConnType.OracleODPType: Rtv = new Oracle.ManagedDataAccess.Client.OracleConnection(); break;
                case TDBConnType.MDBType: Rtv = new System.Data.OleDb.OleDbConnection(); break;
            }

            // Fills in the connection string for the new object. The optional flag decides whether
            // ConnectionTimeout from the settings is applied, which only the SQL Server branch
            // uses.
            SetConnection(ref Rtv, dbInfo, SetConnectionTime);
            return Rtv;
        }

        public static bool IsDifferentConnection(System.Data.Common.DbConnection dbConn, TDBConnType _dbConnType, TDBAuth _dbAuth, string _serverName, string _databaseName, string _user, string _password)
        {
            // Returns true at the first field that differs and false when all fields match.
            // Example: a stored SQL Server Data Source of "SRV1" against a requested server "SRV2"
            // returns true at the first check, without looking at the catalog or the credentials.
            // The OracleClient branch compares no database name. The managed Oracle branch returns
            // true whenever the requested auth is DBServerAuth or WindowsAuth. The file type only
            // shows a message and returns false.
            bool Rtv = false;

            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType:
                    System.Data.SqlClient.SqlConnectionStringBuilder ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                    // Parsing the live connection string recovers the values the connection was
                    // built with, so no separate copy of the old settings is needed.
                    ConnectionStringBuilder.ConnectionString = dbConn.ConnectionString;
                    if (ConnectionStringBuilder.DataSource != _serverName)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (ConnectionStringBuilder.InitialCatalog != _databaseName)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    // Authentication is compared by mode: server authentication expects integrated
                    // security off, and Windows authentication expects it on.
                    if (_dbAuth == TDBAuth.DBServerAuth && ConnectionStringBuilder.IntegratedSecurity == true) //DBServerAuth => false
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (_dbAuth == TDBAuth.WindowsAuth && ConnectionStringBuilder.IntegratedSecurity != true) //WindowsAuth => true
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (ConnectionStringBuilder.UserID != _user)
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (ConnectionStringBuilder.Password != _password)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    break;
                case TDBConnType.OracleType:
                    System.Data.OracleClient.OracleConnectionStringBuilder OracleConnectionStringBuilder = new System.Data.OracleClient.OracleConnectionStringBuilder();
                    OracleConnectionStringBuilder.ConnectionString = dbConn.ConnectionString;
                    if (OracleConnectionStringBuilder.DataSource != _serverName)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (_dbAuth == TDBAuth.DBServerAuth && OracleConnectionStringBuilder.IntegratedSecurity == true) //DBServerAuth => false
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (_dbAuth == TDBAuth.WindowsAuth && OracleConnectionStringBuilder.IntegratedSecurity != true) //WindowsAuth => true
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (OracleConnectionStringBuilder.UserID != _user)
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (OracleConnectionStringBuilder.Password != _password)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    break;
                case TDBConnType.OracleODPType:
                    Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder odpConnectionStringBuilder = new Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder();
                    odpConnectionStringBuilder.ConnectionString = dbConn.ConnectionString;
                    if (odpConnectionStringBuilder.DataSource != _serverName)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (_dbAuth == TDBAuth.DBServerAuth) //DBServerAuth ODPではNG
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    if (_dbAuth == TDBAuth.WindowsAuth) //WindowsAuth => true ODPではNG
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (odpConnectionStringBuilder.UserID != _user)
                    {
                        Rtv = true;
                        return Rtv;
                    }

                    if (odpConnectionStringBuilder.Password != _password)
                    {
                        Rtv = true;
                        return Rtv;
                    }
                    break;
                case TDBConnType.MDBType:
                    Util.MsgS("IsDifferentConnection MDBType Misettei");
                    break;
            }

            return Rtv;
        }

        /// <summary>
        /// Connection情報から、接続の設定とオープン
        /// </summary>
        /// <param name="ForceReConnect">強制再コネクト(true=強制再コネクト)</param>
        /// <param name="_dbConn">Connection情報</param>
        /// <param name="_info">Connection情報</param>
        public bool SetOpenConnection(bool ForceReConnect, ref DbConnection _dbConn, DbConnectionSettings _info, bool _SetConnectionTimeout)
        {
            // Writes the possibly new connection object back through the ref parameter. Without
            // ForceReConnect, an existing connection whose settings match is returned as it is
            // with true, and isConnected is left unchanged. Otherwise the connection is closed if
            // open or connecting, its string is rebuilt and it is reopened. The result is false
            // only when OpenConnection fails.
            bool Rtv = true;
            DbConnection dbConn = _dbConn;

            // A missing connection is created already configured, so it skips the comparison and
            // goes straight to the open.
            if (dbConn == null)
            {
                //DbConn未生成
                dbConn = CreateConnection(_info, _SetConnectionTimeout);
            }
            else
            {
                if (ForceReConnect == false)
                {
                    //2017_0325 比較にはpasswordも必要
                    if (IsDifferentConnection(dbConn, _info.DBConnType, _info.DBAuth, _info.Server, _info.Database, _info.User, _info.Password) == false)
                    {
                        return Rtv;
                    }
                }

                //DbConn生成済み

                //DBClose
                if (dbConn.State == ConnectionState.Open || dbConn.State == ConnectionState.Connecting)
                {
                    // Closing first is needed because the connection string is rewritten next, and
                    // providers reject that on an open connection.
                    dbConn.Close();
                }

                SetConnection(ref dbConn, _info, _SetConnectionTimeout);
            }

            if (OpenConnection(dbConn, true))
            {
                isConnected = true;
            }
            else
            {
                Rtv = false;
            }

            // The local copy is written back last, so a caller that passed a null reference
            // receives the newly created connection.
            _dbConn = dbConn;

            return Rtv;
        }
        /// <summary>
        /// Converts a configuration entry into connection settings through CfgDBConnToTDBInfo, then
        /// follows the same path as the settings overload.
        /// </summary>
        public virtual bool SetOpenConnection(ServiceConfig.DBConnSetting cfgDbConn, string HowConnect = "", bool SetConnectionTime = false)
        {
            return SetOpenConnection(AppStartup.Ui.CfgDBConnToTDBInfo(cfgDbConn), HowConnect, SetConnectionTime);
        }

        /// <summary>
        /// Returns whether the test open succeeded. Info is replaced before the open, so
        /// OpenConnection's error report shows the new server and user. On failure Info is restored
        /// from a clone, so the instance keeps its previous settings. The connection is closed
        /// again before returning, so callers open it later through OpenConnection.
        /// </summary>
        public virtual bool SetOpenConnection(DbConnectionSettings dbInfo, string HowConnect = "", bool SetConnectionTime = false)
        {
            // Stored globally before anything else because the version check below reads it. An
            // empty value or "First" enables that check.
            AppGlobals.HowConnect = HowConnect; //どこでConnectionしたかを判断している

            // A copy of the current settings, used to restore Info if the open fails.
            DbConnectionSettings   SaveDB_Info = Info.Clone();
            Info = dbInfo;              //切り替える新しい情報
            isConnected = false;                       //DBConnection最初はFalse

            //ここでDB切替え可（新規作成）
            if ((dbInfo.DBConnType == TDBConnType.MSSQLType && (OOPdce is System.Data.SqlClient.SqlConnection == false))
            || ((dbInfo.DBConnType == TDBConnType.OracleType) && (OOPdce is System.Data.OracleClient.OracleConnection == false))
            || ((dbInfo.DBConnType == TDBConnType.OracleODPType) && (OOPdce is Oracle.ManagedDataAccess.Client.OracleConnection == false)))
            {
                //SQLServer異なる, Oracle異なる, Oracle.ManagedDataAccess異なる
                OOPdce = CreateConnection(dbInfo);
            }

            // The check above creates a fresh object when OOPdce is null or of another class, for
            // SQL Server and both Oracle clients only; other types reuse the existing object.
            // Because ForceReConnect is true, the connection is then created or reconfigured from
            // Info and reopened even when the settings look unchanged.
            bool OpenedSet = SetOpenConnection(true, ref OOPdce, Info, SetConnectionTime);
            if (!OpenedSet)
            {
                // Restoring keeps DBType, DBConnType and later error details tied to the last
                // settings in effect.
                Info = SaveDB_Info.Clone();
            }

            LateInit();

            // SQL and Ddl are refreshed even after a failed open, so in that case they receive the
            // restored previous settings.
            SQL.Info = Info;
            Ddl.SetDBLib(this);//コネクション情報をセット
            // Tested after the possible restore, so the isolation level follows the settings
            // actually in use.
            if (DBType == TDBType.OracleType)
            {
                //Oracle対応
                IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
            }

            //コネクションをClose()-しておく
            this.CloseConnection();

            //MSSQL ServerのVer、互換性レベルのチェック 2018_0601追加
            if (OpenedSet == true)
            {
                // Runs only when the open succeeded and the connect label is empty or "First";
                // calls with any other label skip the version check.
                if (TextExtensions.isNull(AppGlobals.HowConnect) || AppGlobals.HowConnect == "First")
                {
                    this.ChkMSSQLVersionAndCompatibleLevel();
                }
            }

            return OpenedSet;
        }

        /// <summary>
        /// MSSQL ServerのVer、互換性レベルのチェック
        /// </summary>
        public void ChkMSSQLVersionAndCompatibleLevel()
        {
            //MSSQLServer以外は現行をスルーする
            if (DBType != TDBType.MSSQLType) return;

            // Wraps BuildCompatLevelSql. It is given the current database name, and the SQL it
            // returns is read as an integer and compared with OldMsVerMode below.
            System.Func<string, string> Ms2008KanriF = new System.Func<string, string>(BuildCompatLevelSql);

            // A server major version below 9 is rejected outright with an information message.
            if (Ddl.Database.GetVersion().VersionNumber < 9)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31787) + "\r\n"
                                 + MessageTranslator.TransMsg(31788) + "\r\n\r\n"
                                 + MessageTranslator.TransMsg(6082) + " = " + OOPdce.Database + "\r\n", SystemIcons.Information, false);

                // For the "Tx" program on its first connect the process ends. In every other case
                // HowConnect becomes "ErrZumi", and the method returns with the settings left in
                // place.
                if (AppGlobals.Iam == "Tx" && AppGlobals.HowConnect == "First")
                {
                    System.Environment.Exit(0);
                    return;
                }
                else
                {
                    //改めてErrで抜けたときにSetOpen()しなおさないようにしている
                    AppGlobals.HowConnect = "ErrZumi";
                    return;
                }
            }
            // Example: with OldMsVerMode at 80, a compatibility level of 80 gives 80 >= 80 and
            // shows the warning, while a level of 100 passes silently.
            if (OldMsVerMode >= GetIntField(Ms2008KanriF(OOPdce.Database)))
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31787) + "\r\n"
                        + MessageTranslator.TransMsg(31789) + "\r\n\r\n"
                        + MessageTranslator.TransMsg(6082) + " = " + OOPdce.Database + "\r\n", SystemIcons.Information, false);

                // Same exit rule as the version check above.
                if (AppGlobals.Iam == "Tx" && AppGlobals.HowConnect == "First")
                {
                    System.Environment.Exit(0);
                    return;
                }
                else
                {
                    //改めてErrで抜けたときにSetOpen()しなおさないようにしている
                    AppGlobals.HowConnect = "ErrZumi";
                }
            }
        }

        /// <summary>
        /// Connection情報から接続文字列を設定する
        /// </summary>
        /// <param name="_dbConn">Connection</param>
        /// <param name="dbInfo">Connection情報</param>
        public static void SetConnection(ref DbConnection _dbConn, DbConnectionSettings dbInfo, bool SetConnectionTimeout = false)
        {
            // Writes a provider-specific connection string into the given connection; it never
            // opens or closes it.
            TDBConnType _dbConnType = dbInfo.DBConnType;

            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType:
                    System.Data.SqlClient.SqlConnectionStringBuilder ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();         //Connection情報
                    // Starting from the current string keeps any keys not set below, such as a
                    // timeout from an earlier call when SetConnectionTimeout is now false.
                    ConnectionStringBuilder.ConnectionString = _dbConn.ConnectionString;    //ConnectionString設定

                    if (SetConnectionTimeout == true)
                    {
                        ConnectionStringBuilder.ConnectTimeout = dbInfo.ConnectionTimeout;
                    }
                    ConnectionStringBuilder.DataSource = dbInfo.Server;         //Server(サーバー)

                    ConnectionStringBuilder.InitialCatalog = dbInfo.Database;   //Database(接続先DB)

                    ConnectionStringBuilder.ApplicationName = Application.ProductName + " " + Application.ProductVersion; //ApplicationName: アプリケーションの名称バージョン情報を含む
                    // Pooling is on only when AppGlobals.IamTx is true.
                    ConnectionStringBuilder.Pooling = AppGlobals.IamTx;
                    switch (dbInfo.DBAuth)
                    {
                        case TDBAuth.DBServerAuth:
                            ConnectionStringBuilder.IntegratedSecurity = false; //IntegratedSecurity: Windows認証
                            ConnectionStringBuilder.UserID = dbInfo.User;       //UserID
                            ConnectionStringBuilder.Password = dbInfo.Password; //Password
                            break;
                        case TDBAuth.WindowsAuth:
                            ConnectionStringBuilder.IntegratedSecurity = true; //Windows認証
                            // Credentials are blanked under Windows authentication, so a user name
                            // left from an earlier server-auth string does not remain.
                            ConnectionStringBuilder.UserID = "";       //UserID
                            ConnectionStringBuilder.Password = ""; //Password
                            break;
                    }

                    _dbConn.ConnectionString = ConnectionStringBuilder.ConnectionString;//ConnectionString情報を代入

                    break;
                case TDBConnType.OracleType:
                    // Unlike the SQL Server branch, this builder starts empty, so nothing from the
                    // previous string carries over.
                    System.Data.OracleClient.OracleConnectionStringBuilder OracleConnectionStringBuilder = new System.Data.OracleClient.OracleConnectionStringBuilder();   //Connection情報

                    OracleConnectionStringBuilder.DataSource = dbInfo.Server;         //Server(サーバー)

                    OracleConnectionStringBuilder.PersistSecurityInfo = true;     //SecurityInfo: Passwordも含める
                    switch (dbInfo.DBAuth)
                    {
                        case TDBAuth.DBServerAuth:
                            OracleConnectionStringBuilder.IntegratedSecurity = false; //IntegratedSecurity: Windows認証
                            OracleConnectionStringBuilder.UserID = dbInfo.User;       //UserID
                            OracleConnectionStringBuilder.Password = dbInfo.Password; //Password
                            break;
                        case TDBAuth.WindowsAuth:
                            OracleConnectionStringBuilder.IntegratedSecurity = true; //Windows認証
                            OracleConnectionStringBuilder.UserID = "";       //UserID
                            OracleConnectionStringBuilder.Password = ""; //Password
                            break;
                    }

                    _dbConn.ConnectionString = OracleConnectionStringBuilder.ConnectionString;//ConnectionString情報を代入
                    break;
                case TDBConnType.OracleODPType:
                    Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder odpConnectionStringBuilder = new Oracle.ManagedDataAccess.Client.OracleConnectionStringBuilder();   //Connection情報

                    //データベースをサービス名で接続、dbInfo.Databaseにサービス名を入力しているため
                    odpConnectionStringBuilder.PersistSecurityInfo = true;     //SecurityInfo: Passwordも含める
                    // The string names a TCP address on port 1521 for the host in dbInfo.Server
                    // and uses dbInfo.Database as the service name; metadata pooling is turned
                    // off.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("User Id=");
                    sb.Append(dbInfo.User);
                    sb.Append("; Password=");
                    sb.Append(dbInfo.Password);
                    sb.Append(";");
                    sb.Append("metadata pooling=false;");
                    sb.Append("Data Source=(DESCRIPTION = (ADDRESS_LIST = ");
                    sb.Append("(ADDRESS = (PROTOCOL = TCP)(HOST = ");
                    sb.Append(dbInfo.Server);
                    sb.Append(")");
                    sb.Append("(PORT = 1521)))(CONNECT_DATA = ");
                    sb.Append("(SERVICE_NAME = ");
                    sb.Append(dbInfo.Database);
                    sb.Append(")));");
                    odpConnectionStringBuilder.ConnectionString = sb.ToString();

                    _dbConn.ConnectionString = odpConnectionStringBuilder.ConnectionString;//ConnectionString情報を代入
                    break;
                case TDBConnType.MDBType:
                    TFileType mdbType = TFileType.mdb;
                    {
                        // CheckChengeFileType decides through its ref argument which OLE DB
                        // provider to use. A false result ends the program through Err.Exit with a
                        // message.
                        if (StringUtility.CheckChengeFileType(ref mdbType))
                        {
                            String mdbExtStr = "";
                            switch (mdbType)
                            {
                                case TFileType.olejet_mdb:
                                    mdbExtStr = @"Microsoft.Jet.OLEDB.4.0;";
                                    break;
                                //2018_0728 MDBからACCDBに切り替え
                                case TFileType.oleace_accdb:
                                    mdbExtStr = @"Microsoft.ACE.OLEDB.12.0;";
                                    break;
                            }

                            // The path in dbInfo.Database goes straight into the Data source key.
                            // A file type matching neither case above leaves the provider part
                            // empty.
                            _dbConn.ConnectionString = @"Provider=" + mdbExtStr + "Data source=" + dbInfo.Database;
                        }
                        else
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(35209));
                        }
                    }
                    break;
                // PostgreSQL and unknown types leave the connection string untouched.
                case TDBConnType.PostgreSQLType:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Configures OOPdce for the given settings without opening it, creating the connection on
        /// first use. HasConnected reports false afterwards until SetOpenConnection succeeds.
        /// </summary>
        public void SetConnection(DbConnectionSettings dbInfo)
        {
            isConnected = false;
            if (OOPdce == null)
            {
                OOPdce = CreateConnection(dbInfo);
            }
            else
            {
                // Unlike SetOpenConnection, this path does not check the connection's class, so an
                // existing object keeps its provider.
                SetConnection(ref OOPdce, dbInfo);//OOPdceはRef
            }
        }

        /// <summary>
        /// Reapplies the current Info to OOPdce.
        /// </summary>
        public void SetConnection()
        {
            SetConnection(Info);
        }

        #region DDLで使用
        //DDL用 _X1:DB共用差異
        public static DbCommand _CreateDbCommand(TDBConnType _dbConnType)
        {
            // Returns null for PostgreSQL and unknown types, which have no case.
            DbCommand Rtv = null;
            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType: Rtv = new System.Data.SqlClient.SqlCommand(); break;
                case TDBConnType.OracleType: Rtv = new System.Data.OracleClient.OracleCommand(); break;
                case TDBConnType.OracleODPType: Rtv = new Oracle.ManagedDataAccess.Client.OracleCommand();

                    // OracleFecthSize is configured in kilobytes, so 64 gives 64 * 1024 = 65536
                    // bytes; zero keeps the provider default. The LONG fetch size and the
                    // statement-cache setting that follow apply to every command of this provider
                    // regardless.
                    if (AppStartup.Config.OracleFecthSize != 0)
                    {
                        ((Oracle.ManagedDataAccess.Client.OracleCommand)Rtv).FetchSize = AppStartup.Config.OracleFecthSize * 1024; //KBS => Bytes
                    }

                    ((Oracle.ManagedDataAccess.Client.OracleCommand)Rtv).InitialLONGFetchSize = -1;

                    //2019_0328
                    //セッションが最後までトランザクション上で残り続けるのを回避する
                    ((Oracle.ManagedDataAccess.Client.OracleCommand)Rtv).AddToStatementCache = false;

                    break;
                case TDBConnType.MDBType: Rtv = new System.Data.OleDb.OleDbCommand(); break;
            }
            return Rtv;
        }

        //DDL用 _X1:DB共用差異
        public static DbDataAdapter _CreateDbDataAdapter(TDBConnType _dbConnType)
        {
            // Same provider mapping as _CreateDbCommand, with null for types that have no case.
            DbDataAdapter Rtv = null;
            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType: Rtv = new System.Data.SqlClient.SqlDataAdapter(); break;
                case TDBConnType.OracleType: Rtv = new System.Data.OracleClient.OracleDataAdapter(); break;
                case TDBConnType.OracleODPType: Rtv = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(); break;
                case TDBConnType.MDBType: Rtv = new System.Data.OleDb.OleDbDataAdapter(); break;
            }
            return Rtv;
        }

        //DDL用 _X1:DB共用差異
        public static DbCommandBuilder _CreateDbCommandBuilder(TDBConnType _dbConnType, DbDataAdapter _dbAdp)
        {
            // The builder is attached to the adapter before returning, so it can generate update
            // commands for that adapter.
            DbCommandBuilder Rtv = null;
            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType: Rtv = new System.Data.SqlClient.SqlCommandBuilder(); break;
                case TDBConnType.OracleType: Rtv = new System.Data.OracleClient.OracleCommandBuilder(); break;
                case TDBConnType.OracleODPType: Rtv = new Oracle.ManagedDataAccess.Client.OracleCommandBuilder(); break;
                case TDBConnType.MDBType: Rtv = new System.Data.OleDb.OleDbCommandBuilder(); break;
            }
            _SetDbCommandBuilder(_dbCmdBld: Rtv, _dbAdp: _dbAdp);
            return Rtv;
        }

        //DDL用 _X1:DB共用差異
        public static void _SetDbCommandBuilder(DbCommandBuilder _dbCmdBld, DbDataAdapter _dbAdp)
        {
            // Assigns only when an adapter is given and differs from the one already attached; a
            // null adapter leaves the builder's current adapter in place.
            if (_dbAdp != null && _dbCmdBld.DataAdapter != _dbAdp)
            {
                _dbCmdBld.DataAdapter = _dbAdp;
            }
        }

        /// <summary>
        /// Instance wrappers over the static factories, for callers that hold a SqlBuilder.
        /// </summary>
        public DbCommand CreateDbCommand(TDBConnType _dbConnType)
        {
            return _CreateDbCommand(_dbConnType);
        }

        public DbDataAdapter CreateDbDataAdapter(TDBConnType _dbConnType)
        {
            return _CreateDbDataAdapter(_dbConnType);
        }

        public DbCommandBuilder CreateDbCommandBuilder(TDBConnType _dbConnType, DbDataAdapter _dbAdp)
        {
            return _CreateDbCommandBuilder(_dbConnType, _dbAdp);
        }

        public void SetDbCommandBuilder(DbCommandBuilder _dbCmdBld, DbDataAdapter _dbAdp)
        {
            _SetDbCommandBuilder(_dbCmdBld, _dbAdp);
        }
        #endregion //DDLで使用

        #region Connection Method
        public static bool IsOpenedConnection(DbConnection _dbConn)
        {
            // Open, Connecting, Executing and Fetching count as open; Closed and Broken, like a
            // null connection, count as closed.
            bool Rtv = false;
            if (_dbConn == null)
            {
                return Rtv;
            }

            System.Data.ConnectionState _by = _dbConn.State;
            if (_by == System.Data.ConnectionState.Open
             || _by == System.Data.ConnectionState.Connecting
             || _by == System.Data.ConnectionState.Executing
             || _by == System.Data.ConnectionState.Fetching)
            {
                Rtv = true;
            }
            else
            {
                Rtv = false;
            }
            return Rtv;
        }

        //Connectionがオープンしているか
        public bool IsActive
        {
            // Reflects the live state of OOPdce, unlike HasConnected, which only records the
            // outcome of the last SetOpenConnection.
            get { return IsOpenedConnection(OOPdce); }
        }

        /// <summary>
        /// Connectionをクローズする
        /// </summary>
        /// <param name="_dbConn"></param>
        public void CloseConnection(DbConnection _dbConn = null, string ErrInfo = "")
        {
            // While a named transaction is active, the connection is left open and a message with
            // the transaction name and ErrInfo is shown instead, so the transaction's work is not
            // cut off.
            if (TextExtensions.isNotNull(_ActTransName))
            {
                Util.MsgS(MessageTranslator.TransMsg(35649) + "\r\n"
                        + MessageTranslator.TransMsg(35855) + "\r\n" + _ActTransName + "\r\n" + ErrInfo);
            }
            else
            {
                if (_dbConn == null)
                {
                    // With no argument, the shared OOPdce is the one closed.
                    OOPdce.Close();
                }
                else
                {
                    _dbConn.Close();
                }
            }
        }

        /// <summary>
        /// Connectionのオープン・クローズ
        /// </summary>
        /// <param name="_dbConn">Connection</param>
        public bool OpenConnection(DbConnection _dbConn, bool Open)
        {
            // Open=true reconnects and Open=false closes. The result is false only when opening
            // fails or closing throws.
            bool Rtv = true;

            //Connectionをオープンと記録していても、接続が切れた場合がありうるのでClose後、接続し直しておく
            if (Open)
            {
                // A connection that looks open is closed first, unless a transaction is active, so
                // a dropped link is replaced by a fresh open. In DevelopMode a message naming this
                // instance reports the reconnect.
                if (IsOpenedConnection(_dbConn) && TextExtensions.isNull(_ActTransName))
                {
                    _dbConn.Close();

                    if (AppGlobals.DevelopMode)
                    {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35012) + "\r\n"
                                + MessageTranslator.TransMsg(35013) + Name);
                    }
                }

                if (!IsOpenedConnection(_dbConn))
                {
                    //条件を満たす以下、ループする
                    try
                    {
                        _dbConn.Open();
                        // After the first Open, the loop checks the state up to ten times and
                        // calls Open again whenever the connection is not open. It returns true at
                        // the first check that sees it open; otherwise it reports the name and
                        // returns false.
                        for (int i = 0; i < 10; i++)
                        {
                            if (!IsOpenedConnection(_dbConn))
                            {
                                _dbConn.Open();
                            }
                            else
                            {
                                IsOpened = true;
                                return true;
                            }
                        }

                        Util.MsgS(MessageTranslator.TransMsg(31742) + Name);
                        IsOpened = false;
                        return false;
                    }
                    catch (Exception ex)
                    {
                        IsOpened = false;
                        // Open failures are converted to a DbOperationException, tagged with user,
                        // schema, database and server from Info, and reported as an emergency
                        // error; the caller only sees false.
                        DbOperationException _errInfo = AppStartup.Err.ConvertDbErrToTException(ex);
                        _errInfo.Source = "";
                        _errInfo.AddKeyVal("User", Info.User);
                        _errInfo.AddKeyVal("Schema", Info.Schema);
                        _errInfo.AddKeyVal("Database", Info.Database);
                        _errInfo.AddKeyVal("Server", Info.Server);
                        _errInfo.EmergencyErr = true;//緊急エラー
                        AppStartup.Err.InCatch(MessageTranslator.TransMsg(24572), _errInfo, false, false);
                        return false;
                    }
                }
            }
            else
            {
                // Closing only touches a connection that looks open. A failing Close is reported
                // with the same details and returns false.
                if (IsOpenedConnection(_dbConn))
                {
                    try
                    {
                        _dbConn.Close();
                    }
                    catch (Exception)
                    {
                        DbOperationException _errInfo = new DbOperationException();
                        _errInfo.Source = "";
                        _errInfo.AddKeyVal("User", Info.User);
                        _errInfo.AddKeyVal("Schema", Info.Schema);
                        _errInfo.AddKeyVal("Database", Info.Database);
                        _errInfo.AddKeyVal("Server", Info.Server);
                        _errInfo.EmergencyErr = true;//緊急エラー
                        AppStartup.Err.InCatch(MessageTranslator.TransMsg(31743), _errInfo, false, false);
                        return false;
                    }
                }
            }

            return Rtv;
        }


        //2014/08/13 引数なしバージョン
        public bool OpenConnection(bool Open)
        {
            // Acts on the shared OOPdce.
            return OpenConnection(OOPdce, Open);
        }

        /// <summary>
        /// SetOpenConnection()で開いたDBとコネクションしているか調べる
        /// </summary>
        /// <returns></returns>
        public bool HasConnected
        {
            // Stays true after SetOpenConnection closes the connection again, so it records a past
            // successful open rather than the current state.
            get { return isConnected; }
        }
        #endregion
        #endregion #Connection & OPEN

        /// <summary>
        /// TDBConnType enum型から文字列へ変換して返す
        /// </summary>
        /// <param name="_dbConnType">TDBConnType導入型</param>
        /// <returns></returns>
        public string TDBConnTypeToStr(TDBConnType _dbConnType)
        {
            // Looks up the text by the enum's integer value in AppGlobals.TDBConnTypeStrs, so that
            // array's order has to follow the enum. Any value without a case uses the
            // UnKnownDBType entry.
            string Rtv = "";

            switch (_dbConnType)
            {
                case TDBConnType.MSSQLType: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.MSSQLType]; break;
                case TDBConnType.OracleType: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.OracleType]; break;
                case TDBConnType.OracleODPType: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.OracleODPType]; break;
                case TDBConnType.PostgreSQLType: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.PostgreSQLType]; break;
                case TDBConnType.MDBType: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.MDBType]; break;
                default: Rtv = AppGlobals.TDBConnTypeStrs[(int)TDBConnType.UnKnownDBType]; break;
            }
            return Rtv;
        }

        /// <summary>
        /// 文字列からTDBConnType enum型へ変換して返す
        /// </summary>
        /// <param name="Str">TDBConnType文字列</param>
        /// <returns></returns>
        public TDBConnType StrToTDBConnType(string Str)
        {
            TDBConnType Rtv;

            // Matching ignores case because the input is upper-cased first. For example, "sql
            // server" becomes "SQL SERVER" and maps to MSSQLType, "ora" maps to OracleType, and
            // unmatched text gives UnKnownDBType. A null string throws from ToUpper.
            switch (Str.ToUpper())
            {
                case "MSSQL":
                case "MS":
                case "MICROSOFT":
                case "SQLSERVER":
                case "SQL SERVER":
                    Rtv = TDBConnType.MSSQLType;
                    break;
                case "ORACLE_ODP":
                    Rtv = TDBConnType.OracleODPType;
                    break;
                case "ORACLE":
                case "ORA":
                    Rtv = TDBConnType.OracleType;
                    break;
                case "POSTGRESQL":
                case "PostgreSQL":
                case "PSG":
                    Rtv = TDBConnType.PostgreSQLType;
                    break;
                case "MDB":
                    Rtv = TDBConnType.MDBType;
                    break;
                default:
                    Rtv = TDBConnType.UnKnownDBType;
                    break;
            }
            return Rtv;
        }

        /// <summary>
        /// TDBAuth enum型から文字列へ変換して返す
        /// </summary>
        /// <param name="_dbAuth">TDBAuth導入型</param>
        /// <returns></returns>
        public string TDBAuthToStr(TDBAuth _dbAuth)
        {
            // Returns an empty string for any value other than the two listed.
            string Rtv = "";

            switch (_dbAuth)
            {
                case TDBAuth.DBServerAuth: Rtv = "DBServerAuth"; break;
                case TDBAuth.WindowsAuth: Rtv = "WindowsAuth"; break;
            }
            return Rtv;
        }

        /// <summary>
        /// 文字列からTDBAuth enum型へ変換して返す
        /// </summary>
        /// <param name="Str">TDBAuth文字列</param>
        /// <returns></returns>
        public TDBAuth StrToTDBAuth(string Str)
        {
            TDBAuth Rtv;

            // The input is upper-cased, so "windowsauth" maps to WindowsAuth. Unrecognized text
            // falls back to DBServerAuth rather than failing.
            switch (Str.ToUpper())
            {
                case "DBServerAuth":
                case "DBSERVERAUTH":
                    Rtv = TDBAuth.DBServerAuth;
                    break;
                case "WindowsAuth":
                case "WINDOWSAUTH":
                    Rtv = TDBAuth.WindowsAuth;
                    break;
                default:
                    Rtv = TDBAuth.DBServerAuth;
                    break;
            }
            return Rtv;
        }

        //DB接続からDB、schema、serverの設定・openを合わせて行う
        //取得した設定値からDB、schema、serverを設定する
        public bool ConnectDB(string DbName, string HowConnect = "")
        {
            // Returns true only when the settings pass the checks below and IsExistSchema then
            // finds the schema. Any exception is shown through Err.Show and yields false.
            try
            {
                bool Rtv = false;

                //2012/06/25  コードで指定している場合
                if (DbName == "ForUs2")
                {
                    // This name uses settings fixed in code instead of configuration.
                    DbConnectionSettings Db = new DbConnectionSettings();
                    // Type and auth round-trip through their string forms, so they pass through
                    // the same conversion as configured values.
                    Db.DBConnType = AppStartup.ClientDb.StrToTDBConnType(AppStartup.ClientDb.TDBConnTypeToStr(TDBConnType.MSSQLType));
                    Db.DBAuth = AppStartup.ClientDb.StrToTDBAuth(AppStartup.ClientDb.TDBAuthToStr(TDBAuth.DBServerAuth));

                    Db.Server = "dbserver.example";
                    Db.Database = "ForUs";
                    Db.Schema = "dbo";
                    Db.User = "sa";
                    Db.Password = "<password>";

                    Db.UseUnicode = true;

                    // Server must be set, Database must be set unless the type is Oracle, and
                    // Schema must be set. If any check fails, nothing is opened and false is
                    // returned.
                    if (TextExtensions.isNotNull(Db.Server))
                    {
                        if (TextExtensions.isNotNull(Db.Database) || Db.DBType == TDBType.OracleType)
                        {
                            if (TextExtensions.isNotNull(Db.Schema))
                            {
                                // The open result is not checked here; the schema query that
                                // follows decides the outcome.
                                SetOpenConnection(Db, HowConnect);

                                // When the schema is missing, the user is told to restore the
                                // database from backup, and the result stays false.
                                if (!IsExistSchema(Db.Schema))
                                {
                                    Util.MsgBox(MessageTranslator.TransMsg(35455) + "\r\n"
                                                      + MessageTranslator.TransMsg(35557)
                                                      , null); //スキーマ読み込みに失敗しました。データベースのバックアップ復帰をしてください。
                                }
                                else
                                {
                                    Rtv = true;
                                }
                            }
                        }
                    }

                    return Rtv;
                }



                //2012/06/25  設定値によるところ
                if (AppStartup.ClientDb.GetTxtPP("Database", "Server" + DbName, "NONE", "", AppGlobals.AttribType.pub) != "")
                {
                    DbConnectionSettings Db = new DbConnectionSettings();


                    // When no DbType entry exists, the SQL Server string serves as the default.
                    Db.DBConnType = AppStartup.ClientDb.StrToTDBConnType(AppStartup.ClientDb.GetTxtPP("Database", "DbType" + DbName, "TNet", AppStartup.ClientDb.TDBConnTypeToStr(TDBConnType.MSSQLType), AppGlobals.AttribType.pub));                  //このパラメータはパスに依存しないので
                    Db.DBAuth = AppStartup.ClientDb.StrToTDBAuth(AppStartup.ClientDb.GetTxtPP("Database", "DBAuth" + DbName, "NONE", AppStartup.ClientDb.TDBAuthToStr(TDBAuth.DBServerAuth), AppGlobals.AttribType.pub));

                    Db.Server = AppStartup.ClientDb.GetTxtPP("Database", "Server" + DbName, "NONE", "", AppGlobals.AttribType.pub);
                    Db.Database = AppStartup.ClientDb.GetTxtPP("Database", "Database" + DbName, "NONE", "", AppGlobals.AttribType.pub);
                    Db.Schema = AppStartup.ClientDb.GetTxtPP("Database", "Schema" + DbName, "NONE", "", AppGlobals.AttribType.pub);
                    Db.User = AppStartup.ClientDb.GetTxtPP("Database", "User" + DbName, "NONE", "", AppGlobals.AttribType.pub);
                    // The stored password is decrypted before use.
                    Db.Password = StringUtility.DecryptString(AppStartup.ClientDb.GetTxtPP("Database", "Password" + DbName, "NONE", "", AppGlobals.AttribType.pub), "<decryption-key>");

                    Db.UseUnicode = true;

                    if (TextExtensions.isNotNull(Db.Server))
                    {
                        if (TextExtensions.isNotNull(Db.Database) || Db.DBType == TDBType.OracleType)
                        {
                            if (TextExtensions.isNotNull(Db.Schema))
                            {
                                SetOpenConnection(Db, HowConnect);

                                if (!IsExistSchema(Db.Schema))
                                {
                                    Util.MsgBox(MessageTranslator.TransMsg(35455) + "\r\n"
                                                     + MessageTranslator.TransMsg(35557)
                                                     , null); /*スキーマ読み込みに失敗しました。データベースのバックアップ復帰をしてください。*/
                                }
                                else
                                {
                                    Rtv = true;
                                }
                            }
                        }
                    }
                }

                // Reached with false when no Server entry exists for the name.
                return Rtv;
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(31744), ex, 0);
                return false;
            }
        }

        #region スキーマ関連

        /// <summary>
        /// スキーマ存在確認を確認する
        /// </summary>
        /// <param name="Schema"></param>
        /// <returns></returns>
        public bool IsExistSchema(string Schema)
        {
            int i;
            // Uses the type from SQL.Info, which SetOpenConnection fills. Oracle counts all_users
            // rows whose username equals the quoted schema. SQL Server with "dbo" in any case
            // counts as present without a query. Every other case counts logins named exactly the
            // schema or ending in a backslash followed by it, so "CORP\orders" matches schema
            // "orders".
            if (SQL.Info.DBType == TDBType.OracleType)
                i = GetInt("select count(*) from all_users where username=" + QuoteValue(Schema));
            else if (SQL.Info.DBType == TDBType.MSSQLType && Schema.ToLower() == "dbo")
                //管理元のMSSQLサーバーのため子MSSQLにはloginがないことになる
                i = 1;
            else
                i = GetInt("select count(*) from master.dbo.syslogins where (name like " + QuoteValue("%\\" + Schema) + " or name=" + QuoteValue(Schema) + ")");
            // Any count above zero means the schema exists.
            return i > 0;
        }
        #endregion //スキーマ関連

        /// <summary>
        /// Thin wrappers that forward to GetStr, GetInt and GetDcm.
        /// </summary>
        public string GetStrField(string SQLStr)
        {
            return GetStr(SQLStr);
        }

        public int GetIntField(string SQLStr)
        {
            return GetInt(SQLStr);
        }

        public decimal GetDcmField(string SQLStr)
        {
            return GetDcm(SQLStr);
        }

        #region GetFieldType
        public static AppGlobals.TFieldType _GetFieldType(DataColumn clm)
        {
            // Classifies a column by its .NET type name, and the order matters because the later
            // checks use Contains. Example: Int64 and UInt16 both contain "Int" and give
            // ftInteger, and Boolean gives ftBool. Single, Byte or a null column stay ftUnknown.
            AppGlobals.TFieldType Rtv = AppGlobals.TFieldType.ftUnknown;

            if (clm != null)
            {
                // String, Decimal and Double need the exact type name.
                if (clm.DataType.Name == "String")
                {
                    Rtv = AppGlobals.TFieldType.ftString;
                }
                else if (TextExtensions.In(clm.DataType.Name, new string[] { "Decimal" }))
                {
                    Rtv = AppGlobals.TFieldType.ftDecimal;
                }
                else if (TextExtensions.In(clm.DataType.Name, new string[] { "Double" }))
                {
                    Rtv = AppGlobals.TFieldType.ftDouble;
                }
                else if (clm.DataType.Name.Contains("Int"))
                {
                    Rtv = AppGlobals.TFieldType.ftInteger;
                }
                else if (clm.DataType.Name.Contains("Bool"))
                {
                    Rtv = AppGlobals.TFieldType.ftBool;
                }
                else if (clm.DataType.Name.Contains("DateTime"))
                {
                    Rtv = AppGlobals.TFieldType.ftDateTime;
                }

            }
            return Rtv;
        }

        /// <summary>
        /// 列の型情報を返す
        /// </summary>
        /// <param name="clm"></param>
        /// <returns></returns>
        public AppGlobals.TFieldType GetFieldType(DataColumn clm)
        {
            return _GetFieldType(clm);
        }

        public AppGlobals.TFieldType GetFieldType(DataColumn clm, DataRowEditor Db = null)
        {
            // On Oracle, three table-and-column pairs are reported as ftCLOB: NOTE in XUSER, and
            // TEXTVAL in XCONT or XMNGE. The table name is reduced by GetTableNameOnly before
            // comparing. Everything else, and every other database type, goes through
            // _GetFieldType. A call with only a column binds to the one-argument overload above.
            if (DBType == TDBType.OracleType)
            {
                string tableNameOnly = Db != null ? SQL.Lib.GetTableNameOnly(Db.tName) : "";

                //XUSER          NOTE(CLOB)
                //XCONT, XMNGE   TEXTVAL(CLOB)

                if (Db != null)
                {
                    if ((TextExtensions.In(tableNameOnly, new string[] { "XUSER" }) && clm.ColumnName == "NOTE")
                     || (TextExtensions.In(tableNameOnly, new string[] { "XCONT", "XMNGE" }) && clm.ColumnName == "TEXTVAL"))
                    {
                        return AppGlobals.TFieldType.ftCLOB;
                    }
                }

                return _GetFieldType(clm);
            }
            else
            {
                return _GetFieldType(clm);
            }
        }
        #endregion

        #region GetStr()
        private object ExecuteCommand(DbCommand Cmd)
        {
            // Runs a prepared command through a CommandExecutor that uses ExecuteScalarWithRetry.
            CommandExecutor executor = new CommandExecutor();
            executor.Owner = this;
            executor.Command = Cmd;
            executor.Executor = new Func<DbCommand, object>(executor.ExecuteScalarWithRetry);

            object Rtv;

            // With UseTaskOnGetObj, InvokeCommand runs on a task and this thread blocks on Result,
            // so exceptions reach the caller wrapped in an AggregateException. Otherwise the
            // executor is called directly.
            if (AppGlobals.UseTaskOnGetObj)
            {
                var _Result = Task.Factory.StartNew<object>(new Func<object>(executor.InvokeCommand));
                try
                {
                    Rtv = (_Result).Result;
                }
                finally
                {
                    lastCommandText = executor.Command.CommandText;
                    // Result has returned or thrown by this point, so the task is complete when it
                    // is disposed.
                    _Result.Dispose();
                }
            }
            else
            {
                try { Rtv = executor.Executor(executor.Command); }
                finally { lastCommandText = executor.Command.CommandText; }
            }

            return Rtv;
        }

        /// <summary>
        /// Passes straight through to ExecuteCommand.
        /// </summary>
        private object ExecuteCommandDirect(DbCommand Cmd)
        {
            return ExecuteCommand(Cmd);
        }

        private object ExecuteSql(DbConnection _conn, DbTransaction _tran, TDBConnType _ConnType, string _SqlStr)
        {
            // Creates a command of the provider class for _ConnType, binds the connection,
            // transaction and SQL through PrepareCommand, and returns whatever ExecuteCommand
            // yields, possibly null or DBNull.
            DbCommand Cmd = _CreateDbCommand(_ConnType);
            PrepareCommand(Cmd, _conn, _tran, _SqlStr);
            return ExecuteCommand(Cmd);
        }

        private object ExecuteSqlDirect(DbConnection _conn, DbTransaction _tran, TDBConnType _ConnType, string _SqlStr)
        {
            return ExecuteSql(_conn, _tran, _ConnType, _SqlStr);
        }

        public object GetVal(string SQLStr)
        {
            // Runs the SQL on the shared connection and current transaction, using DBConnType from
            // Info to pick the command class.
            return ExecuteSql(OOPdce, DBTran, this.DBConnType, SQLStr);
        }

        private string ExecuteCommandString(DbCommand Cmd)
        {
            // Null and DBNull both become an empty string, so callers cannot tell a missing value
            // from an empty one; the OrNull versions below keep that difference.
            object Rslt = ExecuteCommandDirect(Cmd);

            if (Rslt != null && Rslt is System.DBNull == false)
            {
                return Util.ConvS(Rslt, false);
            }
            return "";
        }

        /// <summary>
        /// 接続情報を指定するGetStrのバージョン
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_SqlStr"></param>
        /// <returns></returns>
        private string ExecuteSqlString(DbConnection _conn, DbTransaction _tran, TDBConnType _ConnType, string _SqlStr)
        {
            object Rslt = ExecuteSqlDirect(_conn, _tran, _ConnType, _SqlStr);

            if (Rslt != null && Rslt is System.DBNull == false)
            {
                return Util.ConvS(Rslt, false);
            }
            return "";
        }

        public string GetStr(string SQLStr)
        {
            object Rslt = GetVal(SQLStr);
            // Example: a DBNull result gives "", while any other value is converted to text by
            // Util.ConvS.
            if (Rslt != null && Rslt is System.DBNull == false)
            {
                return Util.ConvS(Rslt, false);
            }
            return "";
        }
        #endregion

        #region GetDcm()
        private string ExecuteCommandStringOrNull(DbCommand Cmd)
        {
            // Same as ExecuteCommandString, but returns null for null or DBNull, so a caller can
            // tell an absent value from an empty string.
            object Rslt = ExecuteCommandDirect(Cmd);
            if (Rslt != null && Rslt is System.DBNull == false)
            {
                return Util.ConvS(Rslt, false);
            }
            return null;
        }

        /// <summary>
        /// 接続情報を指定するGetDcmのバージョン
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_SqlStr"></param>
        /// <returns></returns>
        private string ExecuteSqlStringOrNull(DbConnection _conn, DbTransaction _tran, TDBConnType _ConnType, string _SqlStr)
        {
            // Connection-specific counterpart of ExecuteCommandStringOrNull, with the same null
            // rule.
            object Rtv = ExecuteSqlDirect(_conn, _tran, _ConnType, _SqlStr);
            if (Rtv != null && Rtv is System.DBNull == false)
            {
                return Util.ConvS(Rtv, false);
            }
            return null;
        }
        #endregion
    }
}
