// Databases of the SQL Server stand-in: one SQLite file per database name, its catalog of what SQLite cannot hold, and the catalog views the suite reads.
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>A session's open connection to one database file, with master attached as "__master".</summary>
class Database : IDisposable
{
    public readonly string Name;
    public readonly SqliteConnection Conn;
    static readonly object CreateLock = new();

    public static string FileOf(string name)
    {
        foreach (var ch in Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':' }))
            if (name.Contains(ch)) throw new TdsError(4060, $"Cannot open database \"{name}\" requested by the login. The login failed.", 11);
        return Path.Combine(Settings.DataDir, name + ".sqlite");
    }

    /// <summary>
    /// Only master counts as existing without its file. tempdb, model and msdb exist here only once
    /// a file for them has been made, so Attach gives error 911 for them. SQL Server always has
    /// these system databases.
    /// </summary>
    public static bool Exists(string name) => name.Equals("master", StringComparison.OrdinalIgnoreCase) || File.Exists(FileOf(name));

    // Connections that a session gave back, by database: opening one costs SQLite a read of the whole schema, so a login
    // or a pooled client's reset takes one of these instead.
    static readonly Dictionary<string, Stack<Database>> idle = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>A connection to the database: one given back earlier (bound to this session), else a new one.</summary>
    public static Database Open(string name, Session session)
    {
        lock (idle)
            if (idle.TryGetValue(name, out var stack) && stack.Count > 0)
            {
                var db = stack.Pop();
                Functions.Register(db.Conn, session);
                return db;
            }
        return new Database(name, session);
    }

    /// <summary>Gives the connection back for the next session, without this session's temp tables and attached databases.</summary>
    public void Release()
    {
        try
        {
            Clean();
            lock (idle)
            {
                if (!idle.TryGetValue(Name, out var stack)) idle[Name] = stack = new Stack<Database>();
                if (stack.Count < 16) { stack.Push(this); return; }
            }
        }
        catch (SqliteException) { }
        Dispose();
    }

    /// <summary>Drops the temp tables and detaches the databases a session added (sp_reset_connection keeps the rest).</summary>
    public void Clean()
    {
        var drop = new List<string>();
        using (var cmd = Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT 'DROP TABLE temp.\"' || replace(name, '\"', '\"\"') || '\"' FROM temp.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' " +
                              "UNION ALL SELECT 'DETACH DATABASE \"' || name || '\"' FROM pragma_database_list WHERE name NOT IN ('main', 'temp', '__master')";
            using var r = cmd.ExecuteReader();
            while (r.Read()) drop.Add(r.GetString(0));
        }
        foreach (var sql in drop) Exec(Conn, sql);
    }

    /// <summary>Closes the given-back connections of a database that is dropped.</summary>
    public static void Forget(string name)
    {
        lock (idle)
            if (idle.Remove(name, out var stack))
                foreach (var db in stack) db.Dispose();
    }

    /// <summary>Opens a database, creating its file (and its row in master's list) on first use.</summary>
    public Database(string name, Session session)
    {
        Name = name;
        lock (CreateLock)
        {
            Directory.CreateDirectory(Settings.DataDir);
            // Any name that passes FileOf gets a new file and a row in master's list the first
            // time it is opened. SQL Server instead refuses a login to a database that does not
            // exist, with error 4060.
            bool isNew = !File.Exists(FileOf(name));
            Conn = Open(FileOf(name));
            // A login writes only what is not there yet: a write would wait on another session's open transaction.
            if (!Has("SELECT 1 FROM main.sqlite_master WHERE name = '__ss_schemas'")) Exec(Conn, CatalogDdl);
            var master = name.Equals("master", StringComparison.OrdinalIgnoreCase) ? "main" : "__master";
            if (master != "main") Exec(Conn, $"ATTACH DATABASE '{FileOf("master").Replace("'", "''")}' AS __master");
            if (!Has($"SELECT 1 FROM {master}.sqlite_master WHERE name = 'databases'")) Exec(Conn, MasterDdl.Replace("main.", master + "."));
            if (!Has($"SELECT 1 FROM {master}.databases WHERE name = 'master'"))
                Exec(Conn, $"INSERT OR IGNORE INTO {master}.databases(name, database_id, compatibility_level, collation_name, create_date) " +
                           $"VALUES ('master', 1, {Server.CompatibilityLevel}, '{Server.CollationName}', getdate())");
            // A new database gets the highest database_id plus one, so the first one after master
            // gets 2. In SQL Server, ids 2 to 4 belong to tempdb, model and msdb, and user
            // databases start at 5.
            if (!Has($"SELECT 1 FROM {master}.databases WHERE name = '{name.Replace("'", "''")}'"))
                Exec(Conn, $"INSERT OR IGNORE INTO {master}.databases(name, database_id, compatibility_level, collation_name, create_date) " +
                           $"SELECT '{name.Replace("'", "''")}', (SELECT max(database_id) FROM {master}.databases) + 1, {Server.CompatibilityLevel}, '{Server.CollationName}', getdate()");
            if (isNew) Console.WriteLine($"[sqlserver] created database {name} in {FileOf(name)}");
        }
        Functions.Register(Conn, session);
        Exec(Conn, "PRAGMA busy_timeout=50"); // a write that finds the file taken fails soon; the session decides how long to wait (Transactions.cs)
        Exec(Conn, CatalogViews.Replace("{db}", name.Replace("'", "''")).Replace("{master}", name.Equals("master", StringComparison.OrdinalIgnoreCase) ? "main" : "__master"));
    }

    bool Has(string sql) => Scalar(sql) != null;

    SqliteConnection Open(string file)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        Functions.Register(c, null); // getdate() is used while creating the catalog
        Exec(c, "PRAGMA journal_mode=WAL; PRAGMA synchronous=NORMAL; PRAGMA busy_timeout=5000; PRAGMA recursive_triggers=0;");
        return c;
    }

    public static void Exec(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery();
    }

    public object Scalar(string sql, params (string, object)[] args)
    {
        using var cmd = Conn.CreateCommand(); cmd.CommandText = sql;
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        return cmd.ExecuteScalar();
    }

    public void Run(string sql, params (string, object)[] args)
    {
        using var cmd = Conn.CreateCommand(); cmd.CommandText = sql;
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        cmd.ExecuteNonQuery();
    }

    public void Attach(string name, string alias)
    {
        if (!Exists(name)) throw new TdsError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        Exec(Conn, $"ATTACH DATABASE '{FileOf(name).Replace("'", "''")}' AS \"{alias}\"");
    }

    public bool IsSchema(string name) => Convert.ToInt64(Scalar("SELECT count(*) FROM __ss_schemas WHERE name = @n", ("@n", name))) > 0;

    public void Dispose() => Conn.Dispose();

    /// <summary>What SQLite's own schema cannot hold: a table's schema name, the declared type of identity columns
    /// (stored as SQLite's INTEGER PRIMARY KEY), named constraints (primary keys are kept as unique indexes), schemas.</summary>
    const string CatalogDdl = @"
CREATE TABLE IF NOT EXISTS __ss_tables(table_name TEXT PRIMARY KEY COLLATE NOCASE, schema_name TEXT NOT NULL COLLATE NOCASE);
CREATE TABLE IF NOT EXISTS __ss_columns(table_name TEXT COLLATE NOCASE, column_name TEXT COLLATE NOCASE, type_name TEXT, is_identity INT,
  PRIMARY KEY(table_name, column_name));
CREATE TABLE IF NOT EXISTS __ss_constraints(constraint_name TEXT PRIMARY KEY COLLATE NOCASE, table_name TEXT COLLATE NOCASE, kind TEXT, columns TEXT, definition TEXT);
CREATE TABLE IF NOT EXISTS __ss_schemas(name TEXT PRIMARY KEY COLLATE NOCASE, schema_id INT);
INSERT OR IGNORE INTO __ss_schemas VALUES ('dbo', 1), ('guest', 2), ('INFORMATION_SCHEMA', 3), ('sys', 4);";

    const string MasterDdl = @"
CREATE TABLE IF NOT EXISTS main.databases(name TEXT PRIMARY KEY COLLATE NOCASE, database_id INT, compatibility_level INT,
  snapshot_isolation_state INT DEFAULT 0, is_read_committed_snapshot_on INT DEFAULT 0, is_auto_update_stats_on INT DEFAULT 1,
  collation_name TEXT, create_date TEXT);";

    /// <summary>The catalog views the suite reads, computed from SQLite's schema and the tables above. They are TEMP views of this connection.</summary>
    const string CatalogViews = @"
CREATE TEMP VIEW ""sys.schemas"" AS SELECT name COLLATE NOCASE AS name, schema_id, 1 AS principal_id FROM main.__ss_schemas;
CREATE TEMP VIEW sysusers AS SELECT schema_id AS uid, name COLLATE NOCASE AS name FROM main.__ss_schemas;
CREATE TEMP VIEW ""INFORMATION_SCHEMA.SCHEMATA"" AS SELECT '{db}' AS CATALOG_NAME, name COLLATE NOCASE AS SCHEMA_NAME, 'dbo' AS SCHEMA_OWNER FROM main.__ss_schemas;
CREATE TEMP VIEW __ss_objects AS
  SELECT m.name, m.rowid + 1000 AS object_id, m.type AS sqlite_type, m.tbl_name, ifnull(t.schema_name, 'dbo') AS schema_name
  FROM main.sqlite_master m LEFT JOIN main.__ss_tables t ON t.table_name = m.tbl_name
  WHERE m.name NOT LIKE '\_\_ss\_%' ESCAPE '\' AND m.name NOT LIKE 'sqlite\_%' ESCAPE '\' AND m.type IN ('table', 'view', 'trigger', 'index');
CREATE TEMP VIEW __ss_named AS
  SELECT o.name COLLATE NOCASE AS name, o.object_id, CASE o.sqlite_type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type,
    CASE o.sqlite_type WHEN 'table' THEN 'USER_TABLE' WHEN 'view' THEN 'VIEW' ELSE 'SQL_TRIGGER' END AS type_desc,
    (SELECT schema_id FROM main.__ss_schemas s WHERE s.name = o.schema_name) AS schema_id,
    CASE o.sqlite_type WHEN 'trigger' THEN (SELECT p.object_id FROM __ss_objects p WHERE p.name = o.tbl_name AND p.sqlite_type = 'table') ELSE 0 END AS parent_object_id
  FROM __ss_objects o WHERE o.sqlite_type <> 'index'
  UNION ALL
  SELECT c.constraint_name, 100000 + c.rowid, c.kind, CASE c.kind WHEN 'PK' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'UQ' THEN 'UNIQUE_CONSTRAINT' ELSE 'CHECK_CONSTRAINT' END,
    (SELECT schema_id FROM main.__ss_schemas s WHERE s.name = p.schema_name), p.object_id
  FROM main.__ss_constraints c JOIN __ss_objects p ON p.name = c.table_name AND p.sqlite_type = 'table';
CREATE TEMP VIEW ""sys.objects"" AS
  SELECT * FROM __ss_named
  UNION ALL
  SELECT dfname(table_name, column_name), dfid(table_name, column_name), 'D', 'DEFAULT_CONSTRAINT',
    (SELECT schema_id FROM main.__ss_schemas s WHERE s.name = a.schema_name), object_id
  FROM __ss_allcolumns a WHERE sqlite_type = 'table' AND dflt_value IS NOT NULL;
CREATE TEMP VIEW ""sys.tables"" AS SELECT * FROM ""sys.objects"" WHERE type = 'U';
CREATE TEMP VIEW ""sys.views"" AS SELECT * FROM ""sys.objects"" WHERE type = 'V';
CREATE TEMP VIEW sysobjects AS SELECT name, object_id AS id, type AS xtype, type, schema_id AS uid, parent_object_id AS parent_obj FROM ""sys.objects"";
CREATE TEMP VIEW ""sys.sysobjects"" AS SELECT * FROM sysobjects;
CREATE TEMP VIEW ""sys.sysusers"" AS SELECT * FROM sysusers;
CREATE TEMP VIEW ""sys.indexes"" AS
  SELECT t.object_id, i.name COLLATE NOCASE AS name, i.object_id - t.object_id AS index_id,
    (SELECT count(*) FROM main.__ss_constraints c WHERE c.constraint_name = i.name AND c.kind = 'PK') AS is_primary_key,
    CASE WHEN m.sql LIKE 'CREATE UNIQUE%' THEN 1 ELSE 0 END AS is_unique
  FROM __ss_objects i JOIN __ss_objects t ON t.name = i.tbl_name AND t.sqlite_type = 'table' JOIN main.sqlite_master m ON m.name = i.name
  WHERE i.sqlite_type = 'index';
CREATE TEMP VIEW sysindexes AS SELECT object_id AS id, name, index_id AS indid FROM ""sys.indexes"";
CREATE TEMP VIEW __ss_allcolumns AS
  SELECT o.name AS table_name, o.schema_name, o.object_id, o.sqlite_type, p.cid, p.name AS column_name, coalesce(c.type_name, p.type) AS type_name,
    p.""notnull"" OR ifnull(c.is_identity, 0) AS not_null, p.dflt_value, ifnull(c.is_identity, 0) AS is_identity
  FROM __ss_objects o JOIN pragma_table_info(o.name, 'main') p LEFT JOIN main.__ss_columns c ON c.table_name = o.name AND c.column_name = p.name
  WHERE o.sqlite_type = 'table' OR o.sqlite_type = 'view' AND viewok(o.name, (SELECT sql FROM main.sqlite_master m WHERE m.name = o.name));
CREATE TEMP VIEW ""sys.columns"" AS
  SELECT object_id, column_name COLLATE NOCASE AS name, cid + 1 AS column_id, typepart(type_name, 'name') AS type_name,
    CASE WHEN dflt_value IS NULL OR sqlite_type <> 'table' THEN 0 ELSE dfid(table_name, column_name) END AS default_object_id,
    CASE WHEN not_null THEN 0 ELSE 1 END AS is_nullable, is_identity FROM __ss_allcolumns;
CREATE TEMP VIEW ""sys.sysconstraints"" AS
  SELECT 100000 + c.rowid AS constid, p.object_id AS id, ifnull((SELECT t.cid + 1 FROM pragma_table_info(c.table_name, 'main') t
      WHERE c.kind = 'C' AND t.name = c.columns), 0) AS colid, 0 AS status
  FROM main.__ss_constraints c JOIN __ss_objects p ON p.name = c.table_name AND p.sqlite_type = 'table'
  UNION ALL
  SELECT dfid(table_name, column_name), object_id, cid + 1, 0 FROM __ss_allcolumns WHERE sqlite_type = 'table' AND dflt_value IS NOT NULL;
CREATE TEMP VIEW syscolumns AS SELECT object_id AS id, name, column_id AS colid FROM ""sys.columns"";
CREATE TEMP VIEW ""INFORMATION_SCHEMA.TABLES"" AS
  SELECT '{db}' AS TABLE_CATALOG, schema_name COLLATE NOCASE AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME,
    CASE sqlite_type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
  FROM __ss_objects WHERE sqlite_type IN ('table', 'view');
CREATE TEMP VIEW ""INFORMATION_SCHEMA.VIEWS"" AS
  SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME FROM ""INFORMATION_SCHEMA.TABLES"" WHERE TABLE_TYPE = 'VIEW';
CREATE TEMP VIEW ""INFORMATION_SCHEMA.COLUMNS"" AS
  SELECT '{db}' AS TABLE_CATALOG, schema_name COLLATE NOCASE AS TABLE_SCHEMA, table_name COLLATE NOCASE AS TABLE_NAME, column_name COLLATE NOCASE AS COLUMN_NAME,
    cid + 1 AS ORDINAL_POSITION, CASE WHEN dflt_value IS NULL THEN NULL WHEN isnumeric(dflt_value) THEN '((' || dflt_value || '))'
      WHEN dflt_value LIKE '''%' THEN '(N' || dflt_value || ')' ELSE '(' || dflt_value || ')' END AS COLUMN_DEFAULT,
    CASE WHEN not_null THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, typepart(type_name, 'name') AS DATA_TYPE,
    typepart(type_name, 'maxlen') AS CHARACTER_MAXIMUM_LENGTH, typepart(type_name, 'octetlen') AS CHARACTER_OCTET_LENGTH,
    typepart(type_name, 'precision') AS NUMERIC_PRECISION, typepart(type_name, 'radix') AS NUMERIC_PRECISION_RADIX,
    typepart(type_name, 'scale') AS NUMERIC_SCALE, typepart(type_name, 'dtprecision') AS DATETIME_PRECISION,
    typepart(type_name, 'collation') AS COLLATION_NAME
  FROM __ss_allcolumns;
CREATE TEMP VIEW ""INFORMATION_SCHEMA.TABLE_CONSTRAINTS"" AS
  SELECT '{db}' AS CONSTRAINT_CATALOG, ifnull(t.schema_name, 'dbo') AS CONSTRAINT_SCHEMA, c.constraint_name COLLATE NOCASE AS CONSTRAINT_NAME,
    '{db}' AS TABLE_CATALOG, ifnull(t.schema_name, 'dbo') AS TABLE_SCHEMA, c.table_name COLLATE NOCASE AS TABLE_NAME,
    CASE c.kind WHEN 'PK' THEN 'PRIMARY KEY' WHEN 'UQ' THEN 'UNIQUE' ELSE 'CHECK' END AS CONSTRAINT_TYPE
  FROM main.__ss_constraints c LEFT JOIN main.__ss_tables t ON t.table_name = c.table_name;
CREATE TEMP VIEW ""INFORMATION_SCHEMA.CONSTRAINT_TABLE_USAGE"" AS
  SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME FROM ""INFORMATION_SCHEMA.TABLE_CONSTRAINTS"";
CREATE TEMP VIEW ""sys.databases"" AS
  SELECT name COLLATE NOCASE AS name, database_id, compatibility_level, snapshot_isolation_state, is_read_committed_snapshot_on, is_auto_update_stats_on,
    collation_name, create_date, 0 AS state, 'ONLINE' AS state_desc FROM {master}.databases;
CREATE TEMP VIEW ""sys.dm_exec_sessions"" AS
  SELECT session_info('spid') AS session_id, session_info('isolation') AS transaction_isolation_level, session_info('login') AS login_name,
    session_info('host') AS host_name, session_info('program') AS program_name, session_info('database_id') AS database_id;";
}
