// One client connection to the SQL Server stand-in: prelogin, login, SQL batches, RPC (sp_executesql) and transaction-manager requests.
using System.Data;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

partial class Session : ITranslationContext
{
    static int lastSpid = 50;
    static long lastTransaction;
    readonly TcpClient client;
    readonly TdsConnection tds;
    public int Spid { get; } = Interlocked.Increment(ref lastSpid);
    public string Login { get; private set; } = "";
    string host = "", program = "", loginDatabase = "master";
    public Database Db;

    // session state, as SQL Server keeps it per connection
    public int TranCount { get; private set; }
    long transactionId;
    int isolation = 2;                      // 1 read uncommitted .. 5 snapshot, as sys.dm_exec_sessions shows it
    bool noCount, fmtOnly, browseMode;
    public long LastRowCount { get; private set; }
    public long LockTimeout { get; private set; } = -1;
    readonly Dictionary<string, object> variables = new();
    readonly Dictionary<string, string> attached = new(StringComparer.OrdinalIgnoreCase);

    public Session(TcpClient c) { client = c; tds = new TdsConnection(c.GetStream()); }
    public string Database => Db?.Name ?? loginDatabase;

    public void Run()
    {
        try
        {
            while (true)
            {
                var message = tds.ReadMessage();
                if (message == null) break;
                var (type, status, data) = message.Value;
                if (Settings.Trace) Console.WriteLine($"[sqlserver {Spid}] <- type {type} status {status} {data.Length} bytes\n{Convert.ToHexString(data.AsSpan(0, Math.Min(data.Length, 512)))}");
                var w = new TokenWriter();
                lock (gate)
                try
                {
                    if ((status & 0x18) != 0 && Db != null) ResetConnection(keepTransaction: (status & 0x10) != 0);
                    switch (type)
                    {
                        case PacketType.PreLogin: tds.WriteMessage(PacketType.Reply, PreLoginReply()); continue;
                        case PacketType.Login7: DoLogin(data, w); break;
                        case PacketType.SqlBatch: DoBatch(data, w); break;
                        case PacketType.Rpc: DoRpc(data, w); break;
                        case PacketType.TransactionManager: DoTransactionManager(data, w); break;
                        case PacketType.Attention: w.Done(0xFD, TokenWriter.DoneAttn, 0, 0); break;
                        default: throw new TdsError(50000, $"The SQL Server stand-in does not handle TDS message type {type}.", 20);
                    }
                }
                catch (TdsError e)
                {
                    w = new TokenWriter();
                    Error(w, e);
                    w.Done(0xFD, TokenWriter.DoneError, 0, 0);
                }
                tds.WriteMessage(PacketType.Reply, w.ToArray());
                if (type == PacketType.Login7 && Db == null) break; // failed login: the server closes the connection
                if (type == PacketType.Login7) lock (registry) live.Add(this);
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.WriteLine($"[sqlserver {Spid}] session ended by error: {e}"); }
        finally
        {
            lock (gate)
            {
                bool clean = true;
                try { if (physical) SqlServerStandIn.Database.Exec(Db.Conn, "ROLLBACK"); } catch { clean = false; }
                Finished();
                lock (registry) live.Remove(this);
                if (clean) Db?.Release(); else Db?.Dispose();
            }
            client.Close();
        }
    }

    void Error(TokenWriter w, TdsError e)
    {
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] error {e.Number}: {e.Message}");
        w.Message(true, e.Number, 1, e.Severity, e.Message, Environment.MachineName, 1);
    }

    /// <summary>PRELOGIN answer: version, no encryption (ENCRYPT_NOT_SUP, so the client sends the login in the clear), no MARS.</summary>
    static byte[] PreLoginReply()
    {
        var options = new (byte Token, byte[] Data)[] {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, Array.Empty<byte>()), (4, new byte[] { 0 }) };
        var ms = new MemoryStream(); int offset = options.Length * 5 + 1;
        foreach (var (token, d) in options) { ms.WriteByte(token); ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset); ms.WriteByte((byte)(d.Length >> 8)); ms.WriteByte((byte)d.Length); offset += d.Length; }
        ms.WriteByte(0xFF);
        foreach (var (_, d) in options) ms.Write(d);
        return ms.ToArray();
    }

    /// <summary>LOGIN7 (MS-TDS 2.2.6.4): takes the user, password, application and database, opens (or creates) the database and acknowledges.</summary>
    void DoLogin(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data);
        r.Int(); uint tdsVersion = r.UInt(); int packetSize = r.Int();
        r.Pos = 36;
        string Field() { int off = r.UShort(), len = r.UShort(); return Encoding.Unicode.GetString(data, off, len * 2); }
        host = Field(); Login = Field();
        int pwOff = r.UShort(), pwLen = r.UShort();
        program = Field(); Field(); Field(); Field(); Field();
        string database = Field();
        var pw = new byte[pwLen * 2];
        for (int i = 0; i < pw.Length; i++) { byte b = (byte)(data[pwOff + i] ^ 0xA5); pw[i] = (byte)((b << 4) | (b >> 4)); }
        string password = Encoding.Unicode.GetString(pw);
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] login {Login} from {host} ({program}), database '{database}', TDS 0x{tdsVersion:X8}, packet size {packetSize}");
        // Only the password is checked, against one shared setting, and any password passes when
        // that setting is null. The login name is never checked, whereas SQL Server authenticates
        // each login with its own credentials.
        if (Settings.Password != null && password != Settings.Password)
            throw new TdsError(18456, $"Login failed for user '{Login}'.", 14);
        if (string.IsNullOrEmpty(database)) database = "master";
        loginDatabase = database;
        Db = SqlServerStandIn.Database.Open(database, this);
        if (packetSize >= 512 && packetSize <= 32767) tds.PacketSize = packetSize;

        w.EnvChange(1, database, "master");
        w.Message(false, 5701, 2, 0, $"Changed database context to '{database}'.", Environment.MachineName, 1);
        w.EnvChangeBytes(7, SqlType.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.Message(false, 5703, 1, 0, "Changed language setting to us_english.", Environment.MachineName, 1);
        w.Sized(0xAD, t => { t.Byte(1); t.Byte(0x74); t.Byte(0); t.Byte(0); t.Byte(4); t.BVarChar("SQL Server stand-in"); t.Byte(15); t.Byte(0); t.Byte(0x07); t.Byte(0xD0); });
        w.EnvChange(4, tds.PacketSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
    }

    /// <summary>sp_reset_connection, as a pooled connection asks for it: transaction, options, temp tables and database go back to the login's.</summary>
    void ResetConnection(bool keepTransaction)
    {
        if (!keepTransaction && TranCount > 0) { try { if (physical) SqlServerStandIn.Database.Exec(Db.Conn, "ROLLBACK"); } catch { } Finished(); }
        if (TranCount == 0)
        {
            attached.Clear();
            if (Db.Name.Equals(loginDatabase, StringComparison.OrdinalIgnoreCase)) Db.Clean();
            else { Db.Release(); Db = SqlServerStandIn.Database.Open(loginDatabase, this); }
        }
        isolation = 2; noCount = fmtOnly = browseMode = false;
        LockTimeout = -1; lockWaitMs = 30000;
    }

    void DoBatch(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data); r.AllHeaders();
        string sql = r.Unicode((data.Length - r.Pos) / 2);
        variables.Clear();
        RunBatch(sql, w, inProc: false);
        w.Done(0xFD, 0, 0, 0);
    }

    /// <summary>RPC: sp_executesql (by id 10 or by name) with its parameters; its statements answer with DONEINPROC, then RETURNSTATUS and DONEPROC.</summary>
    void DoRpc(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data); r.AllHeaders();
        while (!r.AtEnd)
        {
            int nameLen = r.UShort();
            string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "#proc") : r.Unicode(nameLen);
            r.UShort(); // option flags
            var args = new List<(string Name, bool Output, object Value, SqlType Type)>();
            while (!r.AtEnd && data[r.Pos] != 0x80 && data[r.Pos] != 0xFF && data[r.Pos] != 0xFE)
            {
                string name = r.BVarChar(); byte status = r.Byte();
                var (value, type) = r.TypedValue();
                args.Add((name, (status & 1) != 0, value, type));
            }
            if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] rpc {proc} " + string.Join(", ", args.Select(a => $"{a.Name}={a.Value}")));
            bool failed = false;
            // Only sp_executesql runs. Any other procedure gets error 2812, as does a procedure
            // sent by an id other than 10 (it becomes "#proc"). SQL Server runs every stored
            // procedure, and also the other system procedures sent by id, such as sp_prepare.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && !proc.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(w, new TdsError(2812, $"Could not find stored procedure '{proc}'."));
                failed = true;
            }
            else
            {
                variables.Clear();
                // The second argument, the parameter definition text, is skipped, so each
                // parameter keeps the value and type the client sent. SQL Server parses that text
                // and converts each value to the type it declares.
                foreach (var a in args.Skip(2)) variables[a.Name.ToLowerInvariant()] = Values.ToSqlite(a.Value);
                failed = !RunBatch(args.Count > 0 ? Convert.ToString(args[0].Value) : "", w, inProc: true);
            }
            w.Byte(0x79); w.Int(failed ? -6 : 0);
            for (int i = 2; i < args.Count; i++)
                if (args[i].Output)
                {
                    var a = args[i];
                    w.Byte(0xAC); w.UShort(i); w.BVarChar(a.Name); w.Byte(1); w.Int(0); w.UShort(0);
                    a.Type.WriteTypeInfo(w, null);
                    a.Type.WriteValue(w, variables.GetValueOrDefault(a.Name.ToLowerInvariant(), DBNull.Value));
                }
            bool more = !r.AtEnd;
            if (more) r.Byte();
            w.Done(0xFE, (failed ? TokenWriter.DoneError : 0) | (more ? TokenWriter.DoneMore : 0), 0, 0);
        }
    }

    /// <summary>Transaction-manager requests (MS-TDS 2.2.6.9) that SqlConnection.BeginTransaction, Commit and Rollback send.</summary>
    void DoTransactionManager(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data); r.AllHeaders();
        int request = r.UShort();
        switch (request)
        {
            case 5: // TM_BEGIN_XACT
                {
                    int level = r.Byte(); if (level != 0) isolation = level;
                    string name = r.AtEnd ? "" : r.BVarChar();
                    if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] begin transaction '{name}' isolation {isolation}");
                    BeginTransaction(w);
                    break;
                }
            case 7: case 8: // TM_COMMIT_XACT, TM_ROLLBACK_XACT
                {
                    string name = r.AtEnd ? "" : r.BVarChar();
                    int flags = r.AtEnd ? 0 : r.Byte();
                    if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] {(request == 7 ? "commit" : "rollback")} transaction '{name}'");
                    if (request == 8 && name.Length > 0 && TranCount > 0 && savepoints.Contains(name)) RollbackTo(name);
                    else EndTransaction(w, commit: request == 7, all: true);
                    if ((flags & 1) != 0)
                    {
                        int level = r.Byte(); if (level != 0) isolation = level;
                        BeginTransaction(w);
                    }
                    break;
                }
            case 9: // TM_SAVE_XACT
                Savepoint(r.BVarChar()); break;
            default:
                throw new TdsError(8509, $"The SQL Server stand-in has no distributed transactions (request {request}).");
        }
        w.Done(0xFD, 0, 0, 0);
    }

    readonly HashSet<string> savepoints = new(StringComparer.OrdinalIgnoreCase);

    void BeginTransaction(TokenWriter w)
    {
        if (TranCount == 0)
        {
            // The SQLite transaction begins at the first write (Transactions.cs): reads before it see the latest committed rows.
            transactionId = Interlocked.Increment(ref lastTransaction);
            w.EnvChangeBytes(8, BitConverter.GetBytes(transactionId), Array.Empty<byte>());
        }
        TranCount++;
    }

    void EndTransaction(TokenWriter w, bool commit, bool all)
    {
        if (TranCount == 0)
            throw new TdsError(commit ? 3902 : 3903, commit ? "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."
                                                            : "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (commit && !all && TranCount > 1) { TranCount--; return; }
        if (commit && parked) Resume(Deadline());
        if (physical) Db.Run(commit ? "COMMIT" : "ROLLBACK");
        Finished();
        w.EnvChangeBytes(commit ? 9 : 10, Array.Empty<byte>(), BitConverter.GetBytes(transactionId));
    }

    void Savepoint(string name)
    {
        if (TranCount == 0) throw new TdsError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
        if (parked) Resume(Deadline());
        if (!physical) { ClearWay(Deadline(), null); Db.Run("BEGIN"); physical = true; }
        pinned = true;   // a transaction with savepoints cannot be parked
        Db.Run($"SAVEPOINT \"{name.Replace("\"", "\"\"")}\""); savepoints.Add(name);
    }

    void RollbackTo(string name) => Db.Run($"ROLLBACK TO \"{name.Replace("\"", "\"\"")}\"");

    public bool IsSchema(string name) => !name.StartsWith('#') && Db.IsSchema(name);

    public string Attach(string database)
    {
        if (attached.TryGetValue(database, out var alias)) return "\"" + alias + "\"";
        alias = "db_" + database;
        Db.Attach(database, alias);
        attached[database] = alias;
        return "\"" + alias + "\"";
    }

    /// <summary>Values for sys.dm_exec_sessions (this session's own row).</summary>
    public object Info(string key) => key switch
    {
        "spid" => (long)Spid, "isolation" => (long)isolation, "login" => Login, "host" => host, "program" => program,
        "database_id" => Db.Scalar("SELECT database_id FROM \"sys.databases\" WHERE name = @n", ("@n", Database)),
        _ => DBNull.Value
    };

    /// <summary>DATABASEPROPERTYEX(name, property): what sys.databases holds for it; NULL for a database or property it does not know.</summary>
    public object DatabaseProperty(string name, string property) => property.ToLowerInvariant() switch
    {
        "collation" => Db.Scalar("SELECT collation_name FROM \"sys.databases\" WHERE name = @n", ("@n", name)) ?? DBNull.Value,
        _ => DBNull.Value
    };
}
