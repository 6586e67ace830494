// Transactions of the SQL Server stand-in: sessions write side by side on one SQLite file, and a write waits only for a
// transaction that changed the same rows, as SQL Server's row locks have it.
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>The rows a transaction wrote in one table (by rowid), which of them it inserted, and, while it is parked,
/// the rows as it left them (a rowid with no image was deleted).</summary>
class Written
{
    public HashSet<long> Rows = new(), Inserted = new();
    public string[] Columns;
    public Dictionary<long, object[]> Images;
}

// SQLite lets one connection write a file at a time, and a transaction keeps it until it ends. So a transaction here
// starts its SQLite transaction at its first write (its reads before that see the latest committed rows, as read
// committed does), and every write statement runs in a savepoint with RETURNING rowid, so the session knows the rows
// it changed. When another session must write while this one waits idle inside its transaction, that session parks
// this one: it keeps the changed rows as they now stand and rolls the SQLite transaction back (no reader ever saw
// them); this session puts them back before its next statement. A write that touches a row a parked transaction
// changed, or that would clash with one of its rows on a unique key, is undone and waits for that transaction to end,
// up to LOCK_TIMEOUT, then fails with 1222. A transaction that ran DDL, set a savepoint or wrote to another database
// cannot be parked (it is pinned): other writers wait for it to end.
partial class Session
{
    static readonly List<Session> live = new();     // logged-in sessions; guarded by registry, as is each one's parked flag
    static readonly object registry = new();
    readonly object gate = new();                   // held while this session runs a request: another session parks it only while it is idle
    bool physical, pinned, parked, temps;           // physical: a SQLite transaction is open on this session's connection; temps: it wrote #temp tables
    List<(string Sql, string Table, List<object[]> Rows, object Seq)> tempImages;   // a parked transaction's #temp tables as it left them
    long ended;                                     // transactions ended, for the sessions that wait on this one
    readonly Dictionary<string, Written> written = new(StringComparer.OrdinalIgnoreCase);
    int lockWaitMs = 30000, commandTimeout = 30;

    bool Holding => physical && TranCount > 0;
    DateTime Deadline() => DateTime.UtcNow.AddMilliseconds(lockWaitMs);
    static TdsError LockTimeout1222() => new(1222, "Lock request time out period exceeded.");

    /// <summary>Runs one write statement. The body writes its answer and names the table and rows it wrote
    /// (a null table: rows not tracked, which pins a transaction). ddlNames: the names a DDL statement mentions.
    /// temp: it writes only the session's own #temp tables, which hold no other writer back: before the transaction's
    /// first real write it runs on its own, outside it, so it neither clears the way nor pins; after that it joins it, and a
    /// park keeps the #temp tables as they stand.</summary>
    void Guarded(TokenWriter w, HashSet<string> ddlNames, Func<TokenWriter, (string Table, List<long> Rows, bool Insert)> body, bool temp = false)
    {
        var deadline = Deadline();
        while (true)
        {
            bool alone = temp && !physical && !parked;
            if (!alone) { if (parked) Resume(deadline); ClearWay(deadline, ddlNames); }
            bool own = TranCount == 0 || alone;
            if (!physical) { Db.Run("BEGIN"); physical = true; }
            Db.Run("SAVEPOINT __ss_stmt");
            var sw = new TokenWriter();
            Session conflict = null;
            try
            {
                commandTimeout = 1;
                var (table, rows, insert) = body(sw);
                if (table != null) conflict = Conflict(table, rows);
                if (conflict == null && !own)
                {
                    if (temp) temps = true;
                    else if (table == null || ddlNames != null) pinned = true;
                    else if (rows.Count > 0)
                    {
                        if (!written.TryGetValue(table, out var wr)) written[table] = wr = new Written();
                        wr.Rows.UnionWith(rows);
                        if (insert) wr.Inserted.UnionWith(rows);
                    }
                }
            }
            catch (SqliteException e) when (e.SqliteErrorCode is 5 or 6 && DateTime.UtcNow < deadline) { conflict = this; }  // the file was taken meanwhile
            catch { UndoStatement(own); throw; }
            finally { commandTimeout = 30; }
            if (conflict == null)
            {
                Db.Run("RELEASE __ss_stmt");
                if (own) { Db.Run("COMMIT"); physical = false; }
                w.Bytes(sw.ToArray());
                return;
            }
            UndoStatement(own);
            if (!own && !pinned && (written.Count > 0 || temps)) Park();   // its own rows aside while it waits, so the other transaction can go on
            if (conflict != this) WaitFor(conflict, deadline);
        }
    }

    void UndoStatement(bool own)
    {
        try { Db.Run("ROLLBACK TO __ss_stmt"); Db.Run("RELEASE __ss_stmt"); } catch (SqliteException) { }
        physical = SQLitePCL.raw.sqlite3_get_autocommit(Db.Conn.Handle) == 0;
        if (physical && (own || (written.Count == 0 && !temps && !pinned))) { Db.Run("ROLLBACK"); physical = false; }
    }

    /// <summary>Parks the idle transactions that hold the file (and, before DDL, waits for parked ones that wrote a table it names).</summary>
    void ClearWay(DateTime deadline, HashSet<string> ddlNames)
    {
        while (true)
        {
            List<Session> holders, waitFor;
            lock (registry)
            {
                var mine = live.Where(s => s != this && s.Db != null && s.Database.Equals(Database, StringComparison.OrdinalIgnoreCase)).ToList();
                holders = mine.Where(s => s.Holding).ToList();
                waitFor = ddlNames == null ? new() : mine.Where(s => s.parked && s.written.Keys.Any(ddlNames.Contains)).ToList();
            }
            if (holders.Count == 0 && waitFor.Count == 0) return;
            bool progress = false;
            foreach (var s in holders.Where(s => !s.pinned))
                if (Monitor.TryEnter(s.gate, 50))   // between two of its requests
                    try { if (s.Holding && !s.pinned) { s.Park(); progress = true; } }
                    finally { Monitor.Exit(s.gate); }
            if (progress) continue;
            if (DateTime.UtcNow >= deadline) throw LockTimeout1222();
            Thread.Sleep(10);
        }
    }

    /// <summary>Keeps the rows this transaction changed as they stand, then lets go of the file. Runs on the session's
    /// own thread or, while it is idle, on the thread of the session that parks it.</summary>
    void Park()
    {
        foreach (var (table, wr) in written)
        {
            wr.Images = new();
            foreach (var chunk in wr.Rows.Chunk(500))
            {
                using var cmd = Db.Conn.CreateCommand();
                cmd.CommandText = $"SELECT rowid, * FROM {Q(table)} WHERE rowid IN ({string.Join(",", chunk)})";
                using var r = cmd.ExecuteReader();
                wr.Columns ??= Enumerable.Range(1, r.FieldCount - 1).Select(r.GetName).ToArray();
                while (r.Read())
                {
                    var values = new object[r.FieldCount];
                    r.GetValues(values);
                    wr.Images[r.GetInt64(0)] = values[1..];
                }
            }
        }
        if (temps) tempImages = TempImages();
        Db.Run("ROLLBACK");
        physical = false;
        // identity values are not given back by a rollback in SQL Server: the ones this transaction took stay taken
        foreach (var (table, wr) in written.Where(x => x.Value.Inserted.Count > 0 && !x.Key.StartsWith('#')))
            try
            {
                using var cmd = Db.Conn.CreateCommand();
                cmd.CommandText = "UPDATE sqlite_sequence SET seq = max(seq, @m) WHERE name = @t";
                Bind(cmd, null, null); cmd.CommandTimeout = 1;
                cmd.Parameters.AddWithValue("@m", wr.Inserted.Max()); cmd.Parameters.AddWithValue("@t", table);
                cmd.ExecuteNonQuery();
            }
            catch (SqliteException) { }   // no identity here, or the file is taken: a clash then shows as a conflict on the key
        lock (registry) parked = true;
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] transaction parked ({written.Sum(x => x.Value.Rows.Count)} rows)");
    }

    /// <summary>Puts a parked transaction's rows back, in a new SQLite transaction.</summary>
    void Resume(DateTime deadline)
    {
        while (true)
        {
            ClearWay(deadline, null);
            Db.Run("BEGIN"); physical = true;
            try
            {
                commandTimeout = 1;
                if (tempImages != null) PutTemps();
                var moved = written.ToDictionary(x => x.Key, x => Apply(x.Key, x.Value, true), StringComparer.OrdinalIgnoreCase);
                lock (registry)
                {
                    foreach (var (table, wr) in moved) written[table] = wr;
                    parked = false;
                }
                tempImages = null;
                if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] transaction resumed");
                return;
            }
            catch (SqliteException e) when (e.SqliteErrorCode is 5 or 6 && DateTime.UtcNow < deadline) { Db.Run("ROLLBACK"); physical = false; }
            catch (SqliteException e) when (e.SqliteErrorCode is 5 or 6) { Db.Run("ROLLBACK"); physical = false; throw LockTimeout1222(); }
            catch { Db.Run("ROLLBACK"); physical = false; throw; }
            finally { commandTimeout = 30; }
        }
    }

    /// <summary>The session's #temp tables as they stand (definition, indexes, rows, identity counter): the rollback of a park
    /// takes back what the transaction did to them, and PutTemps makes them so again when it resumes.</summary>
    List<(string Sql, string Table, List<object[]> Rows, object Seq)> TempImages()
    {
        var images = new List<(string Sql, string Table, List<object[]> Rows, object Seq)>();
        using (var cmd = Db.Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT sql, CASE type WHEN 'table' THEN name END FROM temp.sqlite_master WHERE tbl_name LIKE '#%' AND sql IS NOT NULL ORDER BY type = 'index'";
            using var r = cmd.ExecuteReader();
            while (r.Read()) images.Add((r.GetString(0), r.IsDBNull(1) ? null : r.GetString(1), new(), null));
        }
        bool seqs = Convert.ToInt64(Db.Scalar("SELECT count(*) FROM temp.sqlite_master WHERE name = 'sqlite_sequence'")) > 0;
        for (int i = 0; i < images.Count && images[i].Table != null; i++)
        {
            using var cmd = Db.Conn.CreateCommand();
            cmd.CommandText = $"SELECT * FROM temp.{Q(images[i].Table)}";
            using var r = cmd.ExecuteReader();
            while (r.Read()) { var values = new object[r.FieldCount]; r.GetValues(values); images[i].Rows.Add(values); }
            if (seqs) images[i] = images[i] with { Seq = Db.Scalar("SELECT seq FROM temp.sqlite_sequence WHERE name = @t", ("@t", images[i].Table)) };
        }
        return images;
    }

    void PutTemps()
    {
        var now = new List<string>();
        using (var cmd = Db.Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name LIKE '#%'";
            using var r = cmd.ExecuteReader();
            while (r.Read()) now.Add(r.GetString(0));
        }
        foreach (var name in now) Db.Run($"DROP TABLE temp.{Q(name)}");
        foreach (var (sql, table, rows, seq) in tempImages)
        {
            Db.Run(table == null ? sql : "CREATE TEMP " + sql["CREATE ".Length..]);
            if (table == null) continue;
            using var insert = Db.Conn.CreateCommand();
            foreach (var values in rows)
            {
                insert.CommandText = $"INSERT INTO temp.{Q(table)} VALUES ({string.Join(", ", values.Select((_, i) => "@p" + i))})";
                Bind(insert, null, values); insert.ExecuteNonQuery();
            }
            if (seq != null) Db.Run("DELETE FROM temp.sqlite_sequence WHERE name = @t; INSERT INTO temp.sqlite_sequence VALUES (@t, @s)", ("@t", table), ("@s", seq));
        }
    }

    /// <summary>Writes a parked transaction's rows of one table on this session's connection. An inserted row of a table
    /// without identity gets a new rowid; with keep, the rows that now stand are returned (else nothing changes here).</summary>
    Written Apply(string table, Written wr, bool keep)
    {
        var now = new Written();
        string cols = string.Join(", ", wr.Columns.Select(Q));
        using var insert = Db.Conn.CreateCommand();
        insert.CommandText = $"INSERT INTO {Q(table)} ({cols}) VALUES ({string.Join(", ", wr.Columns.Select((_, i) => "@p" + i))}) RETURNING rowid";
        using var update = Db.Conn.CreateCommand();
        update.CommandText = $"UPDATE {Q(table)} SET {string.Join(", ", wr.Columns.Select((c, i) => Q(c) + " = @p" + i))} WHERE rowid = @r";
        using var delete = Db.Conn.CreateCommand();
        delete.CommandText = $"DELETE FROM {Q(table)} WHERE rowid = @r";
        foreach (var rowid in wr.Rows.Order())
        {
            bool inserted = wr.Inserted.Contains(rowid);
            if (!wr.Images.TryGetValue(rowid, out var values))
            {
                if (!inserted) { Bind(delete, rowid, null); delete.ExecuteNonQuery(); now.Rows.Add(rowid); }
                continue;
            }
            long at = rowid;
            if (inserted) { Bind(insert, null, values); at = Convert.ToInt64(insert.ExecuteScalar()); now.Inserted.Add(at); }
            else { Bind(update, rowid, values); update.ExecuteNonQuery(); }
            now.Rows.Add(at);
        }
        return keep ? now : null;
    }

    void Bind(SqliteCommand cmd, long? rowid, object[] values)
    {
        cmd.Parameters.Clear();
        cmd.CommandTimeout = commandTimeout;
        if (rowid != null) cmd.Parameters.AddWithValue("@r", rowid);
        if (values != null) for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
    }

    /// <summary>A parked transaction that this statement's rows clash with: a row it changed, or a key its rows would take again.</summary>
    Session Conflict(string table, List<long> rows)
    {
        if (table.StartsWith('#') || rows.Count == 0) return null;   // temp tables are the session's own
        List<(Session, Written)> others;
        lock (registry)
            others = live.Where(s => s != this && s.parked && s.Database.Equals(Database, StringComparison.OrdinalIgnoreCase) && s.written.ContainsKey(table))
                         .Select(s => (s, s.written[table])).ToList();
        foreach (var (s, wr) in others)
        {
            if (rows.Any(r => wr.Rows.Contains(r) && !wr.Inserted.Contains(r))) return s;
            Db.Run("SAVEPOINT __ss_test");
            try { Apply(table, wr, false); }
            catch (SqliteException e) when (e.SqliteErrorCode == 19) { return s; }   // a constraint: a unique key both want
            finally { Db.Run("ROLLBACK TO __ss_test"); Db.Run("RELEASE __ss_test"); }
        }
        return null;
    }

    void WaitFor(Session other, DateTime deadline)
    {
        long seen; lock (registry) seen = other.ended;
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] waits for session {other.Spid}");
        while (DateTime.UtcNow < deadline)
        {
            Thread.Sleep(10);
            lock (registry) if (other.ended != seen || !live.Contains(other)) return;
        }
        throw LockTimeout1222();
    }

    /// <summary>The end of a transaction, committed or not: its rows and locks go.</summary>
    void Finished()
    {
        lock (registry) { written.Clear(); parked = pinned = temps = false; ended++; }
        tempImages = null;
        physical = false;
        TranCount = 0; savepoints.Clear();
    }
}
