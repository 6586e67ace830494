// Stand-in for Oracle.ManagedDataAccess.Client.OracleConnection and OracleConnectionStringBuilder
// (Oracle's managed ADO.NET client, not served). The suite builds its connect descriptor by hand
// ("Data Source=(DESCRIPTION=...(HOST = h)(PORT = p)...)"). Open reaches for the listener at that
// host and port over TCP; no Oracle server can be had here and this stand-in speaks no Oracle wire
// protocol, so Open always ends in an OracleException, as the real client does when no listener
// answers (ORA-12541), or when the other end is not an Oracle listener (ORA-12537).
using System;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource
        {
            get { return Get("Data Source"); }
            set { this["Data Source"] = value; }
        }

        public string UserID
        {
            get { return Get("User Id"); }
            set { this["User Id"] = value; }
        }

        public string Password
        {
            get { return Get("Password"); }
            set { this["Password"] = value; }
        }

        public bool PersistSecurityInfo
        {
            get { return string.Equals(Get("Persist Security Info"), "true", StringComparison.OrdinalIgnoreCase); }
            set { this["Persist Security Info"] = value ? "true" : "false"; }
        }

        private string Get(string key)
        {
            object v;
            return TryGetValue(key, out v) && v != null ? v.ToString() : "";
        }
    }

    public sealed class OracleConnection : DbConnection
    {
        private string connectionString = "";
        private ConnectionState state = ConnectionState.Closed;

        public OracleConnection() { }
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (state != ConnectionState.Closed) throw new InvalidOperationException("Connection must be closed to change the connection string.");
                connectionString = value ?? "";
            }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return new OracleConnectionStringBuilder { ConnectionString = connectionString }.DataSource; } }
        public override string ServerVersion { get { throw new InvalidOperationException("Connection is not open."); } }
        public override ConnectionState State { get { return state; } }
        public override int ConnectionTimeout { get { return 15; } }

        public override void Open()
        {
            if (state == ConnectionState.Open) throw new InvalidOperationException("Connection is already open.");
            string ds = DataSource;
            string host = Part(ds, "HOST");
            int port;
            if (!int.TryParse(Part(ds, "PORT"), out port)) port = 1521;
            if (host.Length == 0)
            {
                if (ds.Length == 0) throw new OracleException(12560, "ORA-12560: TNS:protocol adapter error");
                // A plain alias would be looked up in tnsnames.ora; there is none here.
                throw new OracleException(12154, "ORA-12154: TNS:could not resolve the connect identifier specified");
            }
            using (var client = new TcpClient())
            {
                try
                {
                    var ar = client.BeginConnect(host, port, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(ConnectionTimeout)))
                        throw new OracleException(12170, "ORA-12170: TNS:Connect timeout occurred");
                    client.EndConnect(ar);
                }
                catch (SocketException)
                {
                    throw new OracleException(12541, "ORA-12541: TNS:no listener");
                }
            }
            // Something answered, but this client speaks no Oracle protocol.
            throw new OracleException(12537, "ORA-12537: TNS:connection closed");
        }

        private static string Part(string descriptor, string key)
        {
            Match m = Regex.Match(descriptor ?? "", @"\(\s*" + key + @"\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : "";
        }

        public override void Close() { state = ConnectionState.Closed; }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("Connection is not open.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("Connection is not open.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }

    public sealed class OracleException : DbException
    {
        public OracleException(int number, string message) : base(message) { Number = number; }

        /// <summary>The ORA- error number.</summary>
        public int Number { get; private set; }

        public override int ErrorCode { get { return Number; } }
    }
}
