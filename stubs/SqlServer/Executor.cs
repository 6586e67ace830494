// Statement execution of the SQL Server stand-in: each T-SQL statement kind is handled here, runs on SQLite, and answers with TDS tokens.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>A result column: its name and SQL Server type, and where it comes from (for browse mode).</summary>
class Column
{
    public string Name; public SqlType Type; public bool Nullable = true, Identity, Key;
    public string BaseTable, BaseColumn;
}

class Result { public List<Column> Columns = new(); public List<object[]> Rows = new(); }

partial class Session
{
    const int More = TokenWriter.DoneMore, Count = TokenWriter.DoneCount;
    readonly Dictionary<string, string> variableTypes = new();

    /// <summary>Runs a batch statement by statement; false when one failed (the batch stops there, as on a batch-aborting error).</summary>
    bool RunBatch(string sql, TokenWriter w, bool inProc)
    {
        int done = inProc ? 0xFF : 0xFD;
        List<List<Tok>> statements;
        try { statements = Lexer.SplitStatements(Lexer.Tokenize(sql)); }
        catch (TdsError e) { Error(w, e); w.Done(done, TokenWriter.DoneError | More, 0, 0); return false; }
        foreach (var st in statements)
        {
            var sw = new TokenWriter();
            try
            {
                if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}] {Lexer.Original(st)}");
                Execute(st, sw, done);
                w.Bytes(sw.ToArray());
            }
            catch (Exception e)
            {
                var error = e as TdsError ?? (e is SqliteException se ? Map(se, st)
                    : e is FormatException or OverflowException or InvalidCastException ? new TdsError(245, e.Message + " in: " + Lexer.Original(st))
                    : new TdsError(50000, $"The SQL Server stand-in failed on this statement ({e.GetType().Name}: {e.Message}): {Lexer.Original(st)}"));
                // Any error ends the whole batch here. In SQL Server, a statement-terminating
                // error such as a duplicate key (2627) or a NULL inserted into a NOT NULL column
                // (515) ends only that statement when XACT_ABORT is off, and the batch goes on
                // with the next statement.
                Error(w, error); w.Done(done, TokenWriter.DoneError | More, 0, 0);
                return false;
            }
        }
        return true;
    }

    static TdsError Untranslated(List<Tok> st, string what = null) =>
        new(50000, "The SQL Server stand-in does not translate this statement" + (what != null ? $" ({what})" : "") + ": " + Lexer.Original(st));

    string Sql(List<Tok> t)
    {
        var sql = Lexer.Render(Translator.Translate(Translator.Divisions(t, FromColumns), this));
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}]   -> {sql}");
        return sql;
    }

    SqliteCommand Command(string sql)
    {
        var cmd = Db.Conn.CreateCommand(); cmd.CommandText = sql; cmd.CommandTimeout = commandTimeout;
        foreach (var (name, value) in variables) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
        return cmd;
    }

    void Execute(List<Tok> st, TokenWriter w, int done)
    {
        void Done() => w.Done(done, More, 0, 0);
        // DDL: the names it mentions (a write waits for parked transactions that wrote one of them); temp objects are the session's own
        HashSet<string> Names() => st.Any(x => x.Text.StartsWith('#')) ? null : st.Where(x => x.IsName).Select(x => x.Text).ToHashSet(StringComparer.OrdinalIgnoreCase);
        void Ddl(Action run) => Guarded(w, Names(), sw => { run(); sw.Done(done, More, 0, 0); return (null, null, false); }, st.Any(x => x.IsName && x.Text.StartsWith('#')));
        if (parked && !st[0].IsAny("COMMIT", "ROLLBACK", "BEGIN", "SAVE") && !(st[0].Is("SET") && st.Count > 1 && st[1].Kind != K.Var))
            Resume(Deadline());   // this transaction's rows back first
        switch (st[0].Upper)
        {
            case "SET": Set(st); Done(); return;
            case "BEGIN":
                if (st.Count >= 2 && st[1].IsAny("TRAN", "TRANSACTION")) { BeginTransaction(w); Done(); return; }
                break;
            case "COMMIT": EndTransaction(w, commit: true, all: false); Done(); return;
            case "ROLLBACK":
                if (st.Count >= 3 && savepoints.Contains(st[2].Text)) RollbackTo(st[2].Text); else EndTransaction(w, commit: false, all: true);
                Done(); return;
            case "SAVE": Savepoint(st[^1].Text); Done(); return;
            case "USE": Use(st[1].Text, w); Done(); return;
            case "DECLARE": Declare(st); Done(); return;
            case "PRINT": w.Message(false, 0, 1, 0, Values.ToText(Eval(st.Skip(1).ToList())), Environment.MachineName, 1); Done(); return;
            case "IF": If(st, w, done); return;
            case "CREATE": Ddl(() => Create(st)); return;
            case "DROP": Ddl(() => Drop(st)); return;
            case "ALTER": Ddl(() => Alter(st)); return;
            case "TRUNCATE":
                if (st.Count >= 3 && st[1].Is("TABLE"))
                {
                    var (_, name, _) = ObjectName(st, 2);
                    if (fmtOnly) Done();
                    else Tracked(Lexer.Tokenize($"DELETE FROM {Q(name)}"), w, false, (sw, _) => sw.Done(done, More, 0, 0));
                    return;
                }
                break;
            case "WITH" when DmlAt(st) > 0: Dml(st, w, done); return;   // WITH a AS (...) UPDATE ...
            case "SELECT": case "WITH": Select(st, w, done); return;
            case "(":   // (SELECT ...): a query in parentheses runs as the query
                if (Translator.MatchParen(st, 0) == st.Count - 1 && st.Count > 2) { Execute(st.GetRange(1, st.Count - 2), w, done); return; }
                break;
            case "INSERT": case "UPDATE": case "DELETE": Dml(st, w, done); return;
        }
        throw Untranslated(st);
    }

    static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>Reads a [db.][schema.]name at t[at]; returns schema, name and the index after it.</summary>
    (string Schema, string Name, int Next) ObjectName(List<Tok> t, int at)
    {
        var parts = new List<string>(); int i = at;
        while (i < t.Count)
        {
            if (t[i].Is(".")) { parts.Add(""); i++; continue; }
            if (!t[i].IsName) break;
            parts.Add(t[i].Text); i++;
            if (i < t.Count && t[i].Is(".")) { i++; if (i < t.Count && t[i].Is(".")) { parts.Add(""); i++; } continue; }
            break;
        }
        if (parts.Count == 0) throw Untranslated(t, "object name expected");
        if (parts.Count >= 3 && parts[^3] != "" && !parts[^3].Equals(Database, StringComparison.OrdinalIgnoreCase))
            throw Untranslated(t, "object of another database");
        string schema = parts.Count >= 2 && parts[^2] != "" ? parts[^2] : "dbo";
        return (schema, parts[^1], i);
    }

    // ---- SET, DECLARE, IF, USE ----------------------------------------------------------------------------

    static readonly HashSet<string> PlainOptions = new(StringComparer.OrdinalIgnoreCase) {
        "ANSI_NULLS", "ANSI_PADDING", "ANSI_WARNINGS", "ARITHABORT", "ARITHIGNORE", "CONCAT_NULL_YIELDS_NULL", "QUOTED_IDENTIFIER", "NUMERIC_ROUNDABORT",
        "ANSI_NULL_DFLT_ON", "ANSI_NULL_DFLT_OFF", "ANSI_DEFAULTS", "CURSOR_CLOSE_ON_COMMIT", "TEXTSIZE", "DATEFORMAT", "DATEFIRST", "LANGUAGE",
        "DEADLOCK_PRIORITY", "XACT_ABORT", "QUERY_GOVERNOR_COST_LIMIT", "STATISTICS", "SHOWPLAN_ALL", "NOEXEC", "PARSEONLY", "FORCEPLAN", "IDENTITY_INSERT", "CONTEXT_INFO" };

    void Set(List<Tok> st)
    {
        if (st.Count < 3) throw Untranslated(st);
        if (st[1].Kind == K.Var && st[2].Is("=")) { Assign(st[1].Text, Eval(st.Skip(3).ToList())); return; }
        string option = st[1].Upper, value = st[^1].Upper;
        switch (option)
        {
            case "TRANSACTION":
                string level = string.Join(" ", st.Skip(4).Select(x => x.Upper));
                isolation = level switch
                {
                    "READ UNCOMMITTED" => 1, "READ COMMITTED" => 2, "REPEATABLE READ" => 3, "SERIALIZABLE" => 4, "SNAPSHOT" => 5,
                    _ => throw Untranslated(st)
                };
                return;
            case "NOCOUNT": noCount = value == "ON"; return;
            case "FMTONLY": fmtOnly = value == "ON"; return;
            case "NO_BROWSETABLE": browseMode = value == "ON"; return;
            case "LOCK_TIMEOUT":
                long ms = LockTimeout = long.Parse(st[2].Is("-") ? "-" + st[3].Text : st[2].Text, CultureInfo.InvariantCulture);
                lockWaitMs = ms < 0 ? int.MaxValue : (int)Math.Min(ms, int.MaxValue); return;
            // Only SET ROWCOUNT 0 is accepted here. Any other count is refused as untranslated,
            // whereas SQL Server caps the rows that later statements return or change. SET
            // IMPLICIT_TRANSACTIONS ON is likewise refused, where SQL Server would open a
            // transaction at the next data statement.
            case "ROWCOUNT": if (st[2].Text == "0") return; break;
            case "IMPLICIT_TRANSACTIONS": if (value == "OFF") return; break;
            default:
                var names = st.Skip(1).Take(st.Count - 2).Where(x => !x.Is(",")).ToList();
                // These listed options are accepted and change nothing here. In SQL Server, SET
                // NOEXEC ON stops later statements from running, SET XACT_ABORT ON makes a
                // run-time error roll back the whole transaction, and SET IDENTITY_INSERT ON lets
                // an INSERT supply explicit values for an identity column.
                if (names.Count > 0 && names.All(x => PlainOptions.Contains(x.Text))) return;   // accepted; SQLite has no such switches
                if (PlainOptions.Contains(option)) return;
                break;
        }
        throw Untranslated(st, "SET option");
    }

    void Assign(string name, object value)
    {
        name = name.ToLowerInvariant();
        if (variableTypes.TryGetValue(name, out var type) && type != null) value = Functions.Convert(type, value, -1);
        variables[name] = value;
    }

    void Declare(List<Tok> st)
    {
        foreach (var item in Translator.SplitTopLevel(st.Skip(1).ToList()))
        {
            if (item.Count < 2 || item[0].Kind != K.Var) throw Untranslated(st);
            int eq = Translator.TopLevelIndex(item, x => x.Is("="));
            var typeTokens = item.Skip(1).Take((eq < 0 ? item.Count : eq) - 1).Where(x => !x.Is("AS")).ToList();
            // DECLARE of a table variable or a cursor variable is refused here, while SQL Server
            // accepts both.
            if (typeTokens.Count == 0 || typeTokens[0].IsAny("TABLE", "CURSOR")) throw Untranslated(st, "table and cursor variables");
            string name = item[0].Text.ToLowerInvariant();
            variableTypes[name] = Lexer.Original(typeTokens);
            variables[name] = DBNull.Value;
            if (eq > 0) Assign(name, Eval(item.Skip(eq + 1).ToList()));
        }
    }

    object Eval(List<Tok> expr)
    {
        using var cmd = Command("SELECT " + Sql(expr));
        return cmd.ExecuteScalar() ?? DBNull.Value;
    }

    /// <summary>IF cond statement [ELSE statement]: the condition is evaluated by SQLite, then one branch runs.</summary>
    void If(List<Tok> st, TokenWriter w, int done)
    {
        int depth = 0, at = -1;
        for (int i = 1; i < st.Count && at < 0; i++)
        {
            if (st[i].Is("(")) depth++; else if (st[i].Is(")")) depth--;
            else if (depth == 0 && st[i].Kind == K.Word && st[i].IsAny("SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "SET", "DECLARE", "PRINT", "TRUNCATE", "EXEC", "EXECUTE", "BEGIN", "COMMIT", "ROLLBACK", "RETURN"))
                at = i;
        }
        if (at < 0) throw Untranslated(st);
        // An IF branch written as a BEGIN ... END block is refused here, while SQL Server runs
        // such a block as the branch. Only BEGIN TRAN or BEGIN TRANSACTION passes this check.
        if (st[at].Is("BEGIN") && !(at + 1 < st.Count && st[at + 1].IsAny("TRAN", "TRANSACTION"))) throw Untranslated(st, "BEGIN ... END blocks");
        var cond = st.GetRange(1, at - 1);
        bool yes = Convert.ToInt64(Eval(new List<Tok> { new(K.Word, "CASE"), new(K.Word, "WHEN") }.Concat(cond).Concat(Lexer.Tokenize("THEN 1 ELSE 0 END")).ToList())) == 1;
        var rest = st.Skip(at).ToList();
        int caseDepth = 0, elseAt = -1; depth = 0;
        for (int i = 0; i < rest.Count; i++)
        {
            if (rest[i].Is("(")) depth++; else if (rest[i].Is(")")) depth--;
            else if (rest[i].Is("CASE")) caseDepth++; else if (rest[i].Is("END")) caseDepth--;
            else if (depth == 0 && caseDepth == 0 && rest[i].Is("ELSE")) { elseAt = i; break; }
        }
        var branch = yes ? (elseAt < 0 ? rest : rest.Take(elseAt).ToList()) : (elseAt < 0 ? null : rest.Skip(elseAt + 1).ToList());
        if (branch != null && branch.Count > 0)
            foreach (var s in Lexer.SplitStatements(branch)) Execute(s, w, done);
        else w.Done(done, More, 0, 0);
    }

    void Use(string name, TokenWriter w)
    {
        if (!SqlServerStandIn.Database.Exists(name)) throw new TdsError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        if (TranCount > 0) throw new TdsError(50000, "The SQL Server stand-in cannot change database inside a transaction.");
        string old = Database;
        Db.Release(); attached.Clear();
        Db = SqlServerStandIn.Database.Open(name, this);
        w.EnvChange(1, name, old);
        w.Message(false, 5701, 1, 0, $"Changed database context to '{name}'.", Environment.MachineName, 1);
    }

    // ---- queries and DML -----------------------------------------------------------------------------------

    void Select(List<Tok> st, TokenWriter w, int done)
    {
        st = RecursiveViews(st);
        int into = st[0].Is("SELECT") ? Translator.TopLevelIndex(st, x => x.Is("INTO")) : -1;
        if (into > 0) { SelectInto(st, into, w, done); return; }
        if (st[0].Is("WITH")) st = RecursiveWith(st) ?? st;
        int firstItem = 1 + (st.Count > 1 && st[1].IsAny("DISTINCT", "ALL") ? 1 : 0);
        if (st.Count > firstItem + 1 && st[firstItem].Kind == K.Var && st[firstItem + 1].Is("=")) { AssignSelect(st, w, done); return; }
        var result = Query(Sql(st), st);
        SendResult(w, result, done, rows: !fmtOnly);
        LastRowCount = result.Rows.Count;
    }

    /// <summary>WITH ..., r AS (anchor UNION ALL step ...) SELECT ...: SQLite runs no window function (ROW_NUMBER() OVER) in
    /// a recursive step, SQL Server does, over each step's rows. Such a CTE is run step by step into a temp table (at most
    /// 100 steps, SQL Server's default MAXRECURSION), and the statement reads that table under the CTE's name.</summary>
    List<Tok> RecursiveWith(List<Tok> st, bool translated = false)
    {
        string Text(List<Tok> t) => translated ? Lexer.Render(t) : Sql(t);
        var defs = new List<(string Name, List<Tok> Def, List<Tok> Body)>();
        int i = 1;
        while (i + 2 < st.Count && st[i].IsName && st[i + 1].Is("AS") && st[i + 2].Is("("))
        {
            int close = Translator.MatchParen(st, i + 2);
            if (close < 0) return null;
            defs.Add((st[i].Text, st.GetRange(i, close - i + 1), st.GetRange(i + 3, close - i - 3)));
            i = close + 1;
            if (i < st.Count && st[i].Is(",")) i++; else break;
        }
        int r = defs.FindIndex(d => d.Body.Any(x => x.IsName && string.Equals(x.Text, d.Name, StringComparison.OrdinalIgnoreCase)) && d.Body.Any(x => x.Is("OVER")));
        if (r < 0) return null;
        var main = st.Skip(i).ToList();
        var parts = Translator.SplitTopLevel(defs[r].Body, "UNION").Select(p => p.Count > 0 && p[0].Is("ALL") ? p.Skip(1).ToList() : p).ToList();
        List<Tok> With(IEnumerable<List<Tok>> before, List<Tok> query)
        {
            var t = new List<Tok>();
            foreach (var d in before) { t.Add(new Tok(K.Op, t.Count == 0 ? "" : ",")); t.AddRange(d); }
            if (t.Count > 0) t[0] = new Tok(K.Word, "WITH");
            t.AddRange(query);
            return t;
        }
        List<Tok> Table(string name) => Lexer.Tokenize($"{defs[r].Name} AS (SELECT * FROM {name})");
        var earlier = defs.Take(r).Select(d => d.Def).ToList();
        void Run(string sql) { using var cmd = Command(sql); cmd.ExecuteNonQuery(); }
        Run("DROP TABLE IF EXISTS temp.__ss_cte"); Run("DROP TABLE IF EXISTS temp.__ss_step"); Run("DROP TABLE IF EXISTS temp.__ss_next");
        Run("CREATE TEMP TABLE __ss_cte AS " + Text(With(earlier, parts[0])));
        Run("CREATE TEMP TABLE __ss_step AS SELECT * FROM __ss_cte");
        var steps = new List<Tok>();
        foreach (var p in parts.Skip(1)) { if (steps.Count > 0) steps.AddRange(new[] { new Tok(K.Word, "UNION"), new Tok(K.Word, "ALL") }); steps.AddRange(p); }
        // After 100 steps the loop just stops, and the rows gathered so far are returned without
        // an error. SQL Server instead ends the statement with error 530 once a recursive common
        // table expression goes past MAXRECURSION, which is 100 by default.
        for (int level = 0; level < 100 && steps.Count > 0; level++)
        {
            Run("CREATE TEMP TABLE __ss_next AS SELECT * FROM __ss_cte WHERE 0");   // the anchor's column names
            Run("INSERT INTO __ss_next " + Text(With(earlier.Append(Table("__ss_step")), steps)));
            using (var count = Command("SELECT count(*) FROM __ss_next"))
                if (Convert.ToInt64(count.ExecuteScalar()) == 0) { Run("DROP TABLE __ss_next"); break; }
            Run("INSERT INTO __ss_cte SELECT * FROM __ss_next"); Run("DROP TABLE __ss_step"); Run("ALTER TABLE __ss_next RENAME TO __ss_step");
        }
        return With(earlier.Append(Table("__ss_cte")).Concat(defs.Skip(r + 1).Select(d => d.Def)), main);
    }

    /// <summary>A view whose body is such a recursive WITH, which SQLite refuses when the view is read, is run the same way
    /// into a temp table, and the statement reads that table in the view's place.</summary>
    List<Tok> RecursiveViews(List<Tok> st)
    {
        var views = new List<(string Name, string Sql)>();
        using (var look = Command("SELECT name, sql FROM sqlite_master WHERE type = 'view' AND sql LIKE '%over (%'"))
        using (var r = look.ExecuteReader())
            while (r.Read()) views.Add((r.GetString(0), r.GetString(1)));
        foreach (var (name, sql) in views.Where(v => st.Any(x => x.IsName && x.Text.Equals(v.Name, StringComparison.OrdinalIgnoreCase))))
        {
            var t = Lexer.Tokenize(sql);
            var body = t.Skip(Translator.TopLevelIndex(t, x => x.Is("AS")) + 1).ToList();
            if (!body[0].Is("WITH") || RecursiveWith(body, translated: true) is not List<Tok> steps) continue;
            using (var fill = Command($"DROP TABLE IF EXISTS temp.{Q("__ss_view_" + name)}")) fill.ExecuteNonQuery();
            using (var fill = Command($"CREATE TEMP TABLE {Q("__ss_view_" + name)} AS {Lexer.Render(steps)}")) fill.ExecuteNonQuery();
            st = st.Select(x => x.IsName && x.Text.Equals(name, StringComparison.OrdinalIgnoreCase) ? new Tok(K.Quoted, "__ss_view_" + name) : x).ToList();
        }
        return st;
    }

    /// <summary>SELECT @a = x, @b = y FROM ...: the last row's values go into the variables.</summary>
    void AssignSelect(List<Tok> st, TokenWriter w, int done)
    {
        int end = Translator.TopLevelIndex(st, x => x.IsAny("FROM", "WHERE", "ORDER", "GROUP", "UNION"), start: 1);
        if (end < 0) end = st.Count;
        var items = Translator.SplitTopLevel(st.GetRange(1, end - 1));
        if (items.Any(i => i.Count < 3 || i[0].Kind != K.Var || !i[1].Is("="))) throw Untranslated(st, "SELECT mixing assignments and columns");
        var select = new List<Tok> { st[0] };
        for (int i = 0; i < items.Count; i++) { if (i > 0) select.Add(new Tok(K.Op, ",")); select.AddRange(items[i].Skip(2)); }
        select.AddRange(st.Skip(end));
        var result = Query(Sql(select), new List<SqlType>());
        if (result.Rows.Count > 0)
            for (int i = 0; i < items.Count; i++) Assign(items[i][0].Text, result.Rows[^1][i]);
        LastRowCount = result.Rows.Count;
        w.Done(done, More | (noCount ? 0 : Count), 0xC1, result.Rows.Count);
    }

    /// <summary>SELECT ... INTO t: the query runs first; t is created with the columns' SQL Server types and filled with its rows.</summary>
    void SelectInto(List<Tok> st, int into, TokenWriter w, int done)
    {
        var (schema, name, next) = ObjectName(st, into + 1);
        var select = st.Take(into).Concat(st.Skip(next)).ToList();
        string sql = Sql(select);   // before the write begins: another database is attached outside a transaction
        if (fmtOnly) { Query(sql, select); w.Done(done, More, 0, 0); return; }
        Guarded(w, name.StartsWith('#') ? null : new HashSet<string>(StringComparer.OrdinalIgnoreCase) { name }, sw => { SelectInto(sql, select, schema, name, sw, done); return (null, null, false); }, name.StartsWith('#'));
    }

    void SelectInto(string sql, List<Tok> select, string schema, string name, TokenWriter w, int done)
    {
        var result = Query(sql, select);
        if (result.Columns.Any(c => string.IsNullOrEmpty(c.Name)))
            throw new TdsError(1038, "An object or column name is missing or empty. For SELECT INTO statements, verify each column has a name.");
        bool temp = name.StartsWith('#');
        foreach (var c in result.Columns.Where(c => c.Type.Length == 0 && (c.Type.IsString || c.Type.IsBinary))) c.Type.Length = 1;  // a column of '' is varchar(1)
        bool cs = CaseSensitive(null);
        var defs = result.Columns.Select(c => Q(c.Name) + " " + c.Type + (c.Type.IsString && !cs ? " COLLATE NOCASE" : ""));
        using (var cmd = Command($"CREATE {(temp ? "TEMP " : "")}TABLE {Q(name)} ({string.Join(", ", defs)})")) cmd.ExecuteNonQuery();
        if (!temp) Db.Run("INSERT OR REPLACE INTO __ss_tables VALUES (@t, @s)", ("@t", name), ("@s", schema));
        using (var ins = Db.Conn.CreateCommand())
        {
            ins.CommandText = $"INSERT INTO {Q(name)} VALUES ({string.Join(", ", result.Columns.Select((_, i) => "@v" + i))})";
            foreach (var row in result.Rows)
            {
                ins.Parameters.Clear();
                for (int i = 0; i < row.Length; i++) ins.Parameters.AddWithValue("@v" + i, row[i] ?? DBNull.Value);
                ins.ExecuteNonQuery();
            }
        }
        LastRowCount = result.Rows.Count;
        w.Done(done, More | (noCount ? 0 : Count), 0xC3, result.Rows.Count);
    }

    void Dml(List<Tok> st, TokenWriter w, int done)
    {
        int with = DmlAt(st);   // past WITH a AS (...): the statement after its common table expressions
        var t = st.Skip(with).ToList();
        switch (t[0].Upper)
        {
            case "DELETE":
                if (t.Count > 1 && !t[1].Is("FROM")) t.Insert(1, new Tok(K.Word, "FROM"));
                // DELETE with a second FROM that names joined tables is refused here, while SQL
                // Server runs it and deletes the matching rows of the first table.
                if (t.Count(x => x.Is("FROM")) > 1 && Translator.TopLevelIndex(t, x => x.Is("FROM"), fromEnd: true) > 1) throw Untranslated(st, "DELETE ... FROM ... JOIN");
                break;
            case "INSERT":
                if (t.Count > 1 && !t[1].Is("INTO")) t.Insert(1, new Tok(K.Word, "INTO"));
                // INSERT with an OUTPUT clause, and INSERT ... EXEC, are refused here, while SQL
                // Server runs both.
                if (Translator.TopLevelIndex(t, x => x.IsAny("OUTPUT", "EXEC", "EXECUTE")) > 0) throw Untranslated(st, "INSERT ... OUTPUT/EXEC");
                int src = 3;   // past the table's name and column list: SQL Server takes a SELECT in parentheses as the rows, SQLite a bare one
                while (src < t.Count && (t[src].Is(".") || t[src - 1].Is("."))) src++;
                if (src + 1 < t.Count && t[src].Is("(") && !t[src + 1].IsAny("SELECT", "WITH")) src = Translator.MatchParen(t, src) + 1;
                if (src + 1 < t.Count && t[src].Is("(") && t[src + 1].IsAny("SELECT", "WITH") && Translator.MatchParen(t, src) == t.Count - 1) t = t.Take(src).Concat(Unwrap(t.Skip(src).ToList())).ToList();
                break;
            case "UPDATE":
                // UPDATE with an OUTPUT clause is refused here, while SQL Server runs it and
                // returns the changed rows.
                if (Translator.TopLevelIndex(t, x => x.Is("OUTPUT")) > 0) throw Untranslated(st, "UPDATE ... OUTPUT");
                int from = Translator.TopLevelIndex(t, x => x.Is("FROM"));
                if (from > 0) t = UpdateFrom(t, from);
                break;
        }
        if (fmtOnly) { w.Done(done, More, 0, 0); return; }
        int kind = t[0].Is("INSERT") ? 0xC3 : t[0].Is("DELETE") ? 0xC4 : 0xC5;
        Tracked(st.Take(with).Concat(t).ToList(), w, t[0].Is("INSERT"), (sw, n) => sw.Done(done, More | (noCount ? 0 : Count), kind, n));
    }

    static int DmlAt(List<Tok> t) => t[0].Is("WITH") ? Translator.TopLevelIndex(t, x => x.IsAny("INSERT", "UPDATE", "DELETE")) : 0;

    /// <summary>UPDATE t SET c = x, ... FROM f [WHERE w]: each value becomes (SELECT x FROM f WHERE ...) at the row to
    /// update, and the rows are those that f and w find. Where f names t (by its name or alias), that entry is the row
    /// itself (same rowid); else each row of t goes with what f and w find beside it.</summary>
    static List<Tok> UpdateFrom(List<Tok> t, int from)
    {
        int set = Translator.TopLevelIndex(t, x => x.Is("SET")), where = Translator.TopLevelIndex(t, x => x.Is("WHERE"), start: from);
        var target = t.GetRange(1, set - 1);
        var source = t.GetRange(from, (where < 0 ? t.Count : where) - from);
        var cond = where < 0 ? new List<Tok>() : t.GetRange(where + 1, t.Count - where - 1);
        string self = null;
        for (int i = 1, depth = 0; i < source.Count && self == null; i++)
        {
            if (source[i - 1].Is("(")) depth++; else if (source[i - 1].Is(")")) depth--;
            if (depth != 0 || !(source[i - 1].IsAny("FROM", "JOIN", ",")) || !source[i].IsName) continue;
            int j = i; while (j + 2 < source.Count && source[j + 1].Is(".")) j += 2;
            int a = j + 1 < source.Count && source[j + 1].Is("AS") ? j + 2 : j + 1;
            string alias = a < source.Count && source[a].IsName && !source[a].IsAny("ON", "LEFT", "RIGHT", "INNER", "OUTER", "FULL", "CROSS", "JOIN", "WHERE", "WITH") ? source[a].Text : null;
            if (source[j].Text.Equals(target[^1].Text, StringComparison.OrdinalIgnoreCase) || target[^1].Text.Equals(alias, StringComparison.OrdinalIgnoreCase))
            {
                self = alias ?? source[j].Text;
                if (target.Count == 1 && target[0].Text.Equals(alias, StringComparison.OrdinalIgnoreCase)) target = source.GetRange(i, j - i + 1); // UPDATE a ... FROM t a: a's table
            }
        }
        var at = new List<Tok>(cond.Count > 0 ? cond.Prepend(new Tok(K.Op, "(")).Append(new Tok(K.Op, ")")) : cond);
        if (self != null)
        {
            if (at.Count > 0) at.Add(new Tok(K.Word, "AND"));
            at.AddRange(new[] { new Tok(K.Word, self), new Tok(K.Op, "."), new Tok(K.Word, "rowid"), new Tok(K.Op, "="), new Tok(K.Word, "__ss_u"), new Tok(K.Op, "."), new Tok(K.Word, "rowid") });
        }
        List<Tok> Sub(IEnumerable<Tok> value) => new[] { new Tok(K.Op, "("), new Tok(K.Word, "SELECT") }.Concat(value).Concat(source)
            .Concat(at.Count > 0 ? at.Prepend(new Tok(K.Word, "WHERE")) : at).Append(new Tok(K.Op, ")")).ToList();
        var r = new List<Tok> { t[0] };
        r.AddRange(target);
        if (self != null) r.AddRange(new[] { new Tok(K.Word, "AS"), new Tok(K.Word, "__ss_u") });
        r.Add(t[set]);
        var items = Translator.SplitTopLevel(t.GetRange(set + 1, from - set - 1));
        for (int i = 0; i < items.Count; i++)
        {
            int eq = items[i].FindIndex(x => x.Is("="));
            if (i > 0) r.Add(new Tok(K.Op, ","));
            r.Add(items[i][eq - 1]);
            r.Add(items[i][eq]);
            r.AddRange(Sub(items[i].Skip(eq + 1)));
        }
        r.AddRange(new[] { new Tok(K.Word, "WHERE"), new Tok(K.Word, "EXISTS") });
        r.AddRange(Sub(new[] { new Tok(K.Number, "1") }));
        return r;
    }

    /// <summary>INSERT, UPDATE or DELETE with RETURNING rowid, so the transaction knows its rows (Transactions.cs).</summary>
    void Tracked(List<Tok> t, TokenWriter w, bool insert, Action<TokenWriter, int> answer)
    {
        var tr = Translator.Translate(Translator.Divisions(t, FromColumns), this);   // before the write begins: another database is attached outside a transaction
        int dml = DmlAt(tr), at = dml + (tr[dml].Is("UPDATE") ? 1 : 2);
        string table = at + 1 < tr.Count && tr[at + 1].Is(".") ? null : tr[at].Text;   // a table of another database is not tracked
        string sql = Lexer.Render(tr) + " RETURNING rowid";
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}]   -> {sql}");
        Guarded(w, null, sw =>
        {
            var rows = new List<long>();
            using (var cmd = Command(sql))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) rows.Add(r.GetInt64(0));
            LastRowCount = rows.Count;
            answer(sw, rows.Count);
            return (table, rows, insert);
        }, table?.StartsWith('#') == true);
    }

    static readonly string[] NotAlias = { "ON", "INNER", "LEFT", "RIGHT", "FULL", "OUTER", "CROSS", "JOIN", "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "WITH" };

    /// <summary>The declared type of a column of a table the outer FROM names, by alias or table name (any of them when
    /// the column has no qualifier), or the type a derived table's first SELECT gives it; null for other names.</summary>
    Func<string, string, SqlType> FromColumns(List<Tok> st)
    {
        var tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var derived = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
        int from = Translator.TopLevelIndex(st, x => x.Is("FROM"));
        for (int i = from + 1, depth = 0; from > 0 && i < st.Count; i++)
        {
            if (depth == 0 && st[i].Is("(") && (i == from + 1 || st[i - 1].Is(",") || st[i - 1].Is("JOIN")))
            {
                // (SELECT ...) alias
                int close = Translator.MatchParen(st, i), at = close + 1 < st.Count && st[close + 1].Is("AS") ? close + 2 : close + 1;
                bool alias = at < st.Count && st[at].IsName && !st[at].IsAny(NotAlias);
                if (close > 0) { derived[alias ? st[at].Text : "(" + i] = st.GetRange(i + 1, close - i - 1); i = alias ? at : close; continue; }
            }
            if (st[i].Is("(")) depth++; else if (st[i].Is(")")) depth--;
            if (depth > 0 || st[i].IsAny("WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", "OPTION")) { if (depth > 0) continue; break; }
            if (!st[i].IsName || !(i == from + 1 || st[i - 1].Is(",") || st[i - 1].Is("JOIN"))) continue;
            int j = i; while (j + 2 < st.Count && st[j + 1].Is(".") && st[j + 2].IsName) j += 2;
            int k = j + 1 < st.Count && st[j + 1].Is("AS") ? j + 2 : j + 1;
            tables[k < st.Count && st[k].IsName && !st[k].IsAny(NotAlias) ? st[k].Text : st[j].Text] = st[j].Text;
            i = j;
        }
        if (tables.Count == 0 && derived.Count == 0) return null;
        var declared = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);   // each table's columns, read once
        var firstSelects = derived.ToDictionary(x => x.Key, x => new Lazy<Func<string, SqlType>>(() => FirstSelect(x.Value)), StringComparer.OrdinalIgnoreCase);
        return (qualifier, name) =>
        {
            foreach (var table in qualifier == null ? tables.Values.Distinct() : tables.TryGetValue(qualifier, out var t) ? new[] { t } : Array.Empty<string>())
            {
                if (!declared.TryGetValue(table, out var columns))
                {
                    declared[table] = columns = new Dictionary<string, string>(StringComparer.Ordinal);
                    using var look = Db.Conn.CreateCommand();
                    look.CommandText = "SELECT name, type FROM pragma_table_info(@t)";
                    look.Parameters.AddWithValue("@t", table);
                    using var r = look.ExecuteReader();
                    while (r.Read()) if (r.GetValue(1) is string declaredType) columns[r.GetString(0)] = declaredType == "BLOB" ? "" : declaredType;   // BLOB: a view's expression through a subquery
                    r.Close();
                    if (columns.ContainsValue("")) ViewColumns(table, columns);
                }
                if (columns.TryGetValue(name, out var type) && SqlType.Parse(type) is SqlType found) return found;
            }
            foreach (var sub in qualifier == null ? firstSelects.Values.ToList() : firstSelects.TryGetValue(qualifier, out var d) ? new List<Lazy<Func<string, SqlType>>> { d } : new List<Lazy<Func<string, SqlType>>>())
                if (sub.Value(name) is SqlType found) return found;
            return null;
        };
    }

    /// <summary>The types that a derived table's first SELECT (the first part of a UNION) gives its columns, by name; an
    /// empty string literal leaves its column to its values.</summary>
    Func<string, SqlType> FirstSelect(List<Tok> query)
    {
        query = Unwrap(query);
        int sel = Translator.TopLevelIndex(query, x => x.Is("SELECT")), end = Translator.TopLevelIndex(query, x => x.IsAny("FROM", "UNION"));
        if (sel < 0) return name => null;
        var items = Translator.SplitTopLevel(query.GetRange(sel + 1, (end < 0 ? query.Count : end) - sel - 1));
        var from = FromColumns(query);
        if (items.Count == 1 && items[0].Count == 1 && items[0][0].Is("*")) return name => from?.Invoke(null, name);   // SELECT * FROM (...)
        var hints = Translator.SelectHints(query, from, FromColumns);
        return name =>
        {
            for (int i = 0; i < items.Count && i < hints.Count; i++)
                if (items[i].Count > 0 && items[i][^1].IsName && string.Equals(items[i][^1].Text, name, StringComparison.OrdinalIgnoreCase))
                    return hints[i] is { IsString: true, Length: 0 } ? null : hints[i];
            return null;
        };
    }

    static List<Tok> Unwrap(List<Tok> query)
    {
        while (query.Count > 2 && query[0].Is("(")) query = query.GetRange(1, Translator.MatchParen(query, 0) - 1);
        return query;
    }

    /// <summary>A view's expression columns, which SQLite leaves untyped, take the number type that their expression in the
    /// view's first SELECT calls for (0 as X is an int), as SQL Server types a view's columns, rows or not; where that
    /// SELECT is a * over a derived table (a UNION of parenthesized parts is made so), by name from that table's first
    /// SELECT.</summary>
    void ViewColumns(string view, Dictionary<string, string> columns)
    {
        using var look = Db.Conn.CreateCommand();
        look.CommandText = "SELECT sql FROM sqlite_master WHERE type = 'view' AND name = @t";
        look.Parameters.AddWithValue("@t", view);
        if (look.ExecuteScalar() is not string sql) return;
        var t = Lexer.Tokenize(sql);
        var body = Unwrap(t.Skip(Translator.TopLevelIndex(t, x => x.Is("AS")) + 1).ToList());
        var hints = Translator.SelectHints(body, FromColumns(body), FromColumns);
        var byName = FirstSelect(body);
        var names = columns.Keys.ToList();   // pragma_table_info's order, the view's column order
        for (int i = 0; i < names.Count; i++)
            if (columns[names[i]] == "" && ((i < hints.Count ? hints[i] : null) ?? byName(names[i])) is SqlType hint && !hint.IsString && !hint.IsBinary) columns[names[i]] = hint.ToString();
    }

    Result Query(string sql, List<Tok> select)
    {
        var from = FromColumns(select);
        return Query(sql, Translator.SelectHints(select, from, FromColumns), from);
    }

    /// <summary>Runs a query and types its columns: a column of a table gets its declared type, an expression the type
    /// its CAST/CONVERT/function names, a column that a * brings the type its FROM table declares for that name, anything
    /// else the type its values call for.</summary>
    Result Query(string sql, List<SqlType> hints, Func<string, string, SqlType> from = null)
    {
        var result = new Result();
        using var cmd = Command(sql);
        using var reader = cmd.ExecuteReader();
        System.Data.DataTable schema = null;
        try { schema = reader.GetSchemaTable(); } catch (Exception e) when (e is SqliteException or InvalidOperationException) { }
        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            result.Rows.Add(row);
        }
        for (int i = 0; i < reader.FieldCount; i++)
        {
            var c = new Column { Name = reader.GetName(i) };
            var s = schema?.Rows[i];
            string baseTable = s?["BaseTableName"] as string, baseColumn = s?["BaseColumnName"] as string, baseDb = s?["BaseCatalogName"] as string;
            if (!string.IsNullOrEmpty(baseTable) && !string.IsNullOrEmpty(baseColumn))
            {
                c.BaseTable = baseTable; c.BaseColumn = baseColumn;
                using (var look = Db.Conn.CreateCommand())
                {
                    // the declared type with its length/precision (SQLite's schema), or the identity column's declared type (the catalog)
                    string schemaName = string.IsNullOrEmpty(baseDb) ? "main" : baseDb;
                    look.CommandText = $"SELECT p.type, p.\"notnull\", {(schemaName == "main" ? "(SELECT type_name FROM __ss_columns c WHERE c.table_name = @t AND c.column_name = p.name)" : "NULL")} " +
                                       "FROM pragma_table_info(@t, @s) p WHERE p.name = @c";
                    look.Parameters.AddWithValue("@t", baseTable); look.Parameters.AddWithValue("@c", baseColumn); look.Parameters.AddWithValue("@s", schemaName);
                    using var lr = look.ExecuteReader();
                    if (lr.Read())
                    {
                        c.Identity = !lr.IsDBNull(2);
                        c.Type = SqlType.Parse(c.Identity ? lr.GetString(2) : lr.GetString(0));
                    }
                }
                if (s["AllowDBNull"] is bool allow) c.Nullable = (allow && !c.Identity) || result.Rows.Any(r => r[i] is DBNull); // an outer join can bring NULLs
                if (s["IsKey"] is true) c.Key = true;
            }
            c.Type ??= i < hints.Count ? Fit(hints[i], result.Rows, i) : null;
            if (i >= hints.Count && from != null) c.Type ??= Fit(from(null, c.Name), result.Rows, i);
            c.Type ??= Infer(result.Rows, i);
            if (c.BaseTable == null && i < hints.Count && hints[i] != null && c.Name.Contains('(')) c.Name = "";
            result.Columns.Add(c);
        }
        return result;
    }

    /// <summary>The type the expression calls for, where the values fit it: a string column widens to its longest value
    /// (a UNION's later parts), an integer column takes no other values.</summary>
    static SqlType Fit(SqlType hint, List<object[]> rows, int i)
    {
        if (hint == null) return null;
        if (hint.Name is "tinyint" or "smallint" or "int" or "bigint" && rows.Any(r => r[i] is not (long or DBNull))) return null;
        if (!hint.IsString || hint.Length < 0 || hint.Name is "text" or "ntext") return hint;
        int max = rows.Select(r => r[i] is string s ? (hint.IsUnicode ? s.Length : Encodings.Default.GetByteCount(s)) : 0).DefaultIfEmpty(0).Max();
        return max <= hint.Length ? hint : new SqlType(hint.Name, max > (hint.IsUnicode ? 4000 : 8000) ? -1 : max);
    }

    static SqlType Infer(List<object[]> rows, int i)
    {
        bool text = false, blob = false, real = false, big = false; int max = 0;
        foreach (var row in rows)
            switch (row[i])
            {
                case string s: text = true; max = Math.Max(max, s.Length); break;
                case byte[] b: blob = true; max = Math.Max(max, b.Length); break;
                case double: real = true; break;
                case long l: if (l < int.MinValue || l > int.MaxValue) big = true; break;
            }
        if (text) return new SqlType("nvarchar", max <= 4000 ? 4000 : -1);
        if (blob) return new SqlType("varbinary", max <= 8000 ? 8000 : -1);
        if (real) return new SqlType("float");
        // no value to tell (an empty view or a column of NULLs, whose expression SQLite can't type): a string
        // column takes the table default of either kind, as the suite's new rows set it
        if (!rows.Any(r => r[i] is long)) return new SqlType("nvarchar", 4000);
        return new SqlType(big ? "bigint" : "int");
    }

    /// <summary>COLMETADATA, in browse mode TABNAME and COLINFO (what SqlCommandBuilder needs), the rows, and DONE.</summary>
    void SendResult(TokenWriter w, Result result, int done, bool rows)
    {
        var tables = result.Columns.Where(c => c.BaseTable != null).Select(c => c.BaseTable).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        if (browseMode) MarkKeys(result, tables);
        w.Byte(0x81); w.UShort(result.Columns.Count);
        foreach (var c in result.Columns)
        {
            w.UInt(0);
            // updatability "unknown" (0x08) for table columns: the client masks the flags with 0x0B, so it reads "unknown" as writable and 0 as read-only
            int flags = (c.Nullable ? 0x01 : 0) | (c.BaseTable != null && !c.Identity ? 0x08 : 0) | (c.Identity ? 0x10 : 0);
            w.UShort(flags);
            c.Type.WriteTypeInfo(w, c.BaseTable, c.Nullable);
            w.BVarChar(c.Name);
        }
        if (browseMode)
        {
            w.Sized(0xA4, t => { foreach (var name in tables) { t.Byte(2); t.UsVarChar(SchemaOf(name)); t.UsVarChar(name); } });
            w.Sized(0xA5, t =>
            {
                for (int i = 0; i < result.Columns.Count; i++)
                {
                    var c = result.Columns[i];
                    int table = c.BaseTable == null ? 0 : tables.FindIndex(x => x.Equals(c.BaseTable, StringComparison.OrdinalIgnoreCase)) + 1;
                    bool renamed = c.BaseColumn != null && c.BaseColumn != c.Name;
                    t.Byte(i + 1); t.Byte(table); t.Byte((table == 0 ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (renamed ? 0x20 : 0));
                    if (renamed) t.BVarChar(c.BaseColumn);
                }
            });
        }
        if (rows)
            foreach (var row in result.Rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < row.Length; i++) result.Columns[i].Type.WriteValue(w, row[i], result.Columns[i].Nullable);
            }
        w.Done(done, More | (noCount ? 0 : Count), 0xC1, rows ? result.Rows.Count : 0);
    }

    string SchemaOf(string table) => Db.Scalar("SELECT schema_name FROM __ss_tables WHERE table_name = @t", ("@t", table)) as string ?? "dbo";

    /// <summary>Key columns for browse mode: the table's PRIMARY KEY constraint, else its first UNIQUE one, else SQLite's own key.</summary>
    void MarkKeys(Result result, List<string> tables)
    {
        foreach (var table in tables)
        {
            var cols = Db.Scalar("SELECT columns FROM __ss_constraints WHERE table_name = @t AND kind IN ('PK', 'UQ') ORDER BY kind = 'UQ', rowid LIMIT 1", ("@t", table)) as string;
            if (cols == null) continue;
            var keys = cols.Split(',').Select(x => x.Trim()).ToHashSet(StringComparer.OrdinalIgnoreCase);
            foreach (var c in result.Columns.Where(c => table.Equals(c.BaseTable, StringComparison.OrdinalIgnoreCase)))
                c.Key = keys.Contains(c.BaseColumn);
        }
    }

    /// <summary>SQLite's errors as the SQL Server errors the client code knows (numbers and wording).</summary>
    TdsError Map(SqliteException e, List<Tok> st)
    {
        string m = e.Message.Replace("SQLite Error " + e.SqliteErrorCode + ": ", "").Trim('\'', ' ', '.');
        string Tail(string prefix) => m[(m.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length)..].Trim();
        string statement = Lexer.Original(st);
        var numbered = System.Text.RegularExpressions.Regex.Match(m, @"#(\d+)# (.*)$");
        if (numbered.Success) return new TdsError(int.Parse(numbered.Groups[1].Value), numbered.Groups[2].Value.TrimEnd('\'', '.') + ". Statement: " + statement);
        if (e.SqliteErrorCode is 5 or 6) return new TdsError(1222, "Lock request time out period exceeded.");
        if (m.Contains("UNIQUE constraint failed"))
            return new TdsError(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key ({Tail("failed:")}). The statement has been terminated.", 14);
        if (m.Contains("NOT NULL constraint failed"))
        {
            var col = Tail("failed:").Split('.');
            return new TdsError(515, $"Cannot insert the value NULL into column '{col[^1]}', table '{Database}.dbo.{col[0]}'; column does not allow nulls. The statement has been terminated.");
        }
        if (m.Contains("CHECK constraint failed: __len_")) return new TdsError(8152, "String or binary data would be truncated. The statement has been terminated.");
        if (m.Contains("CHECK constraint failed"))
            return new TdsError(547, $"The {st[0].Upper} statement conflicted with the CHECK constraint \"{Tail("failed:")}\". The statement has been terminated.");
        if (m.Contains("no such table:")) return new TdsError(208, $"Invalid object name '{Tail("no such table:").Replace("main.", "")}'.");
        if (m.Contains("no such column:")) return new TdsError(207, $"Invalid column name '{Tail("no such column:")}'.");
        if (m.Contains("no such function:")) return new TdsError(195, $"'{Tail("no such function:")}' is not a recognized built-in function name. Statement: {statement}");
        if (m.Contains("already exists")) return new TdsError(2714, $"There is already an object named '{m.Split(' ')[1]}' in the database.");
        if (m.Contains("Must add values for the following parameters")) return new TdsError(137, $"Must declare the scalar variable \"{Tail("parameters:").Split(',')[0]}\".");
        // SQL Server's error 102 reads "Incorrect syntax near" followed by the offending token.
        // Here the text carries SQLite's own message and the statement as written instead.
        if (m.Contains("syntax error")) return new TdsError(102, $"Incorrect syntax ({m}) in the stand-in's translation of: {statement}");
        return new TdsError(50000, $"{m} (SQLite) in: {statement}");
    }
}
