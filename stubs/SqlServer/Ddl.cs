// DDL of the SQL Server stand-in: CREATE/DROP/ALTER of tables, indexes, constraints, views, schemas and databases, kept in SQLite plus its small catalog.
namespace SqlServerStandIn;

partial class Session
{
    void Create(List<Tok> st)
    {
        if (st.Count < 3) throw Untranslated(st);
        switch (st[1].Upper)
        {
            case "TABLE": CreateTable(st); return;
            case "UNIQUE": case "INDEX": case "CLUSTERED": case "NONCLUSTERED": CreateIndex(st); return;
            case "VIEW":
                {
                    var (schema, name, next) = ObjectName(st, 2);
                    int asAt = Translator.TopLevelIndex(st, x => x.Is("AS"), start: next);
                    if (asAt < 0) throw Untranslated(st);
                    var columns = st.GetRange(next, asAt - next);
                    var body = st.Skip(asAt + 1).ToList();
                    // AS (SELECT ...): SQL Server takes the query in parentheses, SQLite only without them
                    while (body.Count > 2 && body[0].Is("(") && Translator.MatchParen(body, 0) == body.Count - 1) body = body.GetRange(1, body.Count - 2);
                    Run($"CREATE VIEW {Q(name)} {Lexer.Render(columns)} AS {Sql(body)}");
                    Db.Run("INSERT OR REPLACE INTO __ss_tables VALUES (@t, @s)", ("@t", name), ("@s", schema));
                    return;
                }
            case "SCHEMA":
                {
                    string name = st[2].Text;
                    if (Db.IsSchema(name)) throw new TdsError(2714, $"There is already an object named '{name}' in the database.");
                    Db.Run("INSERT INTO __ss_schemas SELECT @n, max(schema_id, 4) + 1 FROM (SELECT max(schema_id) AS schema_id FROM __ss_schemas)", ("@n", name));
                    return;
                }
            case "DATABASE":
                {
                    string name = st[2].Text;
                    if (SqlServerStandIn.Database.Exists(name)) throw new TdsError(1801, $"Database '{name}' already exists. Choose a different database name.");
                    new Database(name, this).Dispose();
                    return;
                }
        }
        throw Untranslated(st);
    }

    void Run(string sql)
    {
        if (Settings.Log) Console.WriteLine($"[sqlserver {Spid}]   -> {sql}");
        using var cmd = Command(sql); cmd.ExecuteNonQuery();
    }

    record Constraint(string Name, string Kind, List<string> Columns, List<Tok> Check);

    /// <summary>CREATE TABLE: declared SQL Server types become the SQLite column types (so SQLite's schema is the catalog of declared types);
    /// IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT; PRIMARY KEY and UNIQUE become named unique indexes; char lengths are checked.</summary>
    void CreateTable(List<Tok> st)
    {
        var (schema, name, next) = ObjectName(st, 2);
        if (next >= st.Count || !st[next].Is("(")) throw Untranslated(st);
        int close = Translator.MatchParen(st, next);
        var rest = st.Skip(close + 1).ToList();
        if (rest.Count > 0 && !rest[0].IsAny("ON", "TEXTIMAGE_ON", "WITH")) throw Untranslated(st);
        bool temp = name.StartsWith('#');
        var defs = Translator.SplitTopLevel(st.GetRange(next + 1, close - next - 1));
        var constraints = new List<Constraint>();
        var columns = new List<(string Name, SqlType Type, List<Tok> Tokens)>();
        foreach (var def in defs)
        {
            if (def.Count == 0) continue;
            if (def[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "CHECK", "FOREIGN")) constraints.Add(ParseConstraint(def, name, null, st));
            else columns.Add((def[0].Text, null, def));
        }
        var sqlColumns = new List<string>();
        string identity = null; SqlType identityType = null;
        var keyColumns = constraints.Where(c => c.Kind == "PK").SelectMany(c => c.Columns).ToHashSet(StringComparer.OrdinalIgnoreCase);
        foreach (var (col, _, def) in columns)
        {
            var (sql, type, isIdentity, extra) = ColumnDefinition(def, name, st, keyColumns.Contains(col));
            constraints.AddRange(extra);
            if (isIdentity) { if (identity != null) throw Untranslated(st, "two IDENTITY columns"); identity = col; identityType = type; }
            sqlColumns.Add(sql);
        }
        foreach (var c in constraints.Where(c => c.Kind == "C"))
            sqlColumns.Add($"CONSTRAINT {Q(c.Name)} CHECK ({Sql(c.Check)})");
        Run($"CREATE {(temp ? "TEMP " : "")}TABLE {Q(name)} ({string.Join(", ", sqlColumns)})");
        if (!temp)
        {
            Db.Run("INSERT OR REPLACE INTO __ss_tables VALUES (@t, @s)", ("@t", name), ("@s", schema));
            if (identity != null) Db.Run("INSERT OR REPLACE INTO __ss_columns VALUES (@t, @c, @type, 1)", ("@t", name), ("@c", identity), ("@type", identityType.ToString()));
        }
        foreach (var c in constraints.Where(c => c.Kind is "PK" or "UQ"))
        {
            if (!(c.Kind == "PK" && c.Columns.Count == 1 && c.Columns[0].Equals(identity, StringComparison.OrdinalIgnoreCase)))
                Run($"CREATE UNIQUE INDEX {(temp ? "temp." : "")}{Q(c.Name)} ON {Q(name)} ({string.Join(", ", c.Columns.Select(Q))})");
            if (!temp) RecordConstraint(c, name);
        }
        foreach (var c in constraints.Where(c => c.Kind == "C" && !temp)) RecordConstraint(c, name);
    }

    void RecordConstraint(Constraint c, string table) =>
        Db.Run("INSERT INTO __ss_constraints VALUES (@n, @t, @k, @c, @d)", ("@n", c.Name), ("@t", table), ("@k", c.Kind),
               ("@c", string.Join(",", c.Columns)), ("@d", c.Check == null ? null : Lexer.Original(c.Check)));

    /// <summary>[CONSTRAINT name] PRIMARY KEY|UNIQUE [CLUSTERED] (cols) | CHECK (expr); column is set for a column-level constraint.</summary>
    Constraint ParseConstraint(List<Tok> def, string table, string column, List<Tok> st)
    {
        int i = 0; string name = null;
        if (def[0].Is("CONSTRAINT")) { name = def[1].Text; i = 2; }
        string kind = def[i].Upper;
        i += kind == "PRIMARY" ? 2 : 1;
        while (i < def.Count && def[i].IsAny("CLUSTERED", "NONCLUSTERED")) i++;
        switch (kind)
        {
            case "PRIMARY": case "UNIQUE":
                {
                    var cols = new List<string>();
                    if (i < def.Count && def[i].Is("("))
                    {
                        int close = Translator.MatchParen(def, i);
                        cols = Translator.SplitTopLevel(def.GetRange(i + 1, close - i - 1)).Select(c => c[0].Text).ToList();
                    }
                    else if (column != null) cols.Add(column);
                    else throw Untranslated(st);
                    string k = kind == "PRIMARY" ? "PK" : "UQ";
                    // An unnamed PRIMARY KEY or UNIQUE constraint gets a name built from the table
                    // and its columns, such as PK__t__a_b. SQL Server instead appends a generated
                    // hexadecimal suffix, so names read back from the catalog differ from SQL
                    // Server's.
                    return new Constraint(name ?? $"{k}__{table}__{string.Join("_", cols)}", k, cols, null);
                }
            case "CHECK":
                {
                    int close = Translator.MatchParen(def, i);
                    return new Constraint(name ?? $"CK__{table}__{column ?? "check"}__{Math.Abs(Lexer.Original(def).GetHashCode()):x}", "C",
                        column != null ? new List<string> { column } : new List<string>(), def.GetRange(i + 1, close - i - 1));
                }
        }
        // FOREIGN KEY and REFERENCES constraints are refused here as untranslated, while SQL
        // Server accepts them and enforces the reference.
        throw Untranslated(st, "FOREIGN KEY / REFERENCES constraints");
    }

    /// <summary>One column definition: name type [IDENTITY] [NULL|NOT NULL] [DEFAULT x] [COLLATE c] [CONSTRAINT n] [PRIMARY KEY|UNIQUE|CHECK(...)].</summary>
    (string Sql, SqlType Type, bool Identity, List<Constraint> Constraints) ColumnDefinition(List<Tok> def, string table, List<Tok> st, bool inKey)
    {
        string col = def[0].Text;
        int i = 1;
        if (i >= def.Count) throw Untranslated(st, "column without type");
        int typeEnd = i + 1;
        if (typeEnd < def.Count && def[typeEnd].Is("(")) typeEnd = Translator.MatchParen(def, typeEnd) + 1;
        var type = SqlType.Parse(Lexer.Original(def.GetRange(i, typeEnd - i))) ?? throw Untranslated(st, "data type " + def[i].Text);
        i = typeEnd;
        bool notNull = inKey, identity = false;
        string collation = null;
        List<Tok> defaultExpr = null; var constraints = new List<Constraint>(); string constraintName = null;
        while (i < def.Count)
        {
            var x = def[i];
            if (x.Is("NOT") && i + 1 < def.Count && def[i + 1].Is("NULL")) { notNull = true; i += 2; }
            else if (x.Is("NULL")) i++;
            else if (x.Is("IDENTITY"))
            {
                identity = true; i++;
                if (i < def.Count && def[i].Is("("))
                {
                    int close = Translator.MatchParen(def, i);
                    var args = def.GetRange(i + 1, close - i - 1).Where(a => a.Kind == K.Number).Select(a => a.Text).ToList();
                    // Only seed 1 and increment 1 are accepted. SQL Server takes any seed and any
                    // nonzero increment, which this stub reports as untranslated instead.
                    if (args.Count == 2 && (args[0] != "1" || args[1] != "1")) throw Untranslated(st, "IDENTITY other than (1,1)");
                    i = close + 1;
                }
            }
            else if (x.Is("DEFAULT"))
            {
                int start = ++i;
                if (def[i].Is("(")) i = Translator.MatchParen(def, i) + 1;
                else if (def[i].Kind == K.Word && i + 1 < def.Count && def[i + 1].Is("(")) i = Translator.MatchParen(def, i + 1) + 1;
                else if (def[i].IsAny("-", "+")) i += 2;
                else i++;
                defaultExpr = def.GetRange(start, i - start);
                constraintName = null;
            }
            else if (x.Is("COLLATE")) { collation = def[i + 1].Text; i += 2; }
            else if (x.Is("CONSTRAINT")) { constraintName = def[i + 1].Text; i += 2; }
            else if (x.IsAny("PRIMARY", "UNIQUE", "CHECK"))
            {
                int end = x.Is("CHECK") ? Translator.MatchParen(def, i + 1) + 1 : i + (x.Is("PRIMARY") ? 2 : 1);
                while (end < def.Count && def[end].IsAny("CLUSTERED", "NONCLUSTERED")) end++;
                var part = (constraintName != null ? new List<Tok> { new(K.Word, "CONSTRAINT"), new(K.Quoted, constraintName) } : new List<Tok>()).Concat(def.GetRange(i, end - i)).ToList();
                var c = ParseConstraint(part, table, col, st);
                if (c.Kind == "PK") notNull = true;
                constraints.Add(c); constraintName = null; i = end;
            }
            else if (x.IsAny("ROWGUIDCOL", "SPARSE")) i++;
            else throw Untranslated(st, "column option " + x.Text);
        }
        var sql = Q(col) + " " + (identity ? "INTEGER PRIMARY KEY AUTOINCREMENT" : type.ToString());
        // SQLite's NOCASE folds only ASCII letters, so non-ASCII letters still compare by case
        // here, unlike SQL Server's _CI_ collations. Only _CS and _BIN are told apart, so accent
        // sensitivity is not modelled either.
        if (type.IsString && !CaseSensitive(collation)) sql += " COLLATE NOCASE";   // a _CI_ collation, the column's or the database's
        if (notNull && !identity) sql += " NOT NULL";
        if (defaultExpr != null && !identity) sql += $" DEFAULT ({Sql(defaultExpr)})";
        if ((type.IsString || type.IsBinary) && type.Length > 0 && type.Name is not ("text" or "ntext" or "image"))
            sql += $" CONSTRAINT {Q("__len_" + col)} CHECK (length({Q(col)}) <= {type.Length})";
        return (sql, type, identity, constraints);
    }

    /// <summary>CREATE [UNIQUE] [CLUSTERED|NONCLUSTERED] INDEX name ON table (cols) [INCLUDE (...)] [WHERE ...] [WITH (...)] [ON fg].</summary>
    void CreateIndex(List<Tok> st)
    {
        int i = 1; bool unique = false;
        if (st[i].Is("UNIQUE")) { unique = true; i++; }
        while (st[i].IsAny("CLUSTERED", "NONCLUSTERED")) i++;
        if (!st[i].Is("INDEX")) throw Untranslated(st);
        string index = st[i + 1].Text;
        if (!st[i + 2].Is("ON")) throw Untranslated(st);
        var (_, table, next) = ObjectName(st, i + 3);
        int close = Translator.MatchParen(st, next);
        var cols = st.GetRange(next + 1, close - next - 1);
        string where = "";
        int w = Translator.TopLevelIndex(st, x => x.Is("WHERE"), start: close + 1);
        if (w > 0)
        {
            int end = Translator.TopLevelIndex(st, x => x.IsAny("WITH", "ON"), start: w + 1);
            where = " WHERE " + Sql(st.GetRange(w + 1, (end < 0 ? st.Count : end) - w - 1));
        }
        // INCLUDE columns, WITH options and the filegroup are dropped, and CLUSTERED is only
        // skipped. The index therefore never decides row storage or order, as a SQL Server
        // clustered index does.
        Run($"CREATE {(unique ? "UNIQUE " : "")}INDEX {(table.StartsWith('#') ? "temp." : "")}{Q(index)} ON {Q(table)} ({Lexer.Render(cols)}){where}");
    }

    void Drop(List<Tok> st)
    {
        if (st.Count < 3) throw Untranslated(st);
        int i = 2; bool ifExists = false;
        if (st[i].Is("IF") && st[i + 1].Is("EXISTS")) { ifExists = true; i += 2; }
        switch (st[1].Upper)
        {
            case "TABLE": case "VIEW":
                foreach (var part in Translator.SplitTopLevel(st.Skip(i).ToList()))
                {
                    var (_, name, _) = ObjectName(part, 0);
                    Run($"DROP {st[1].Upper} {(ifExists ? "IF EXISTS " : "")}{(name.StartsWith('#') ? "temp." : "")}{Q(name)}");
                    foreach (var catalog in name.StartsWith('#') ? Array.Empty<string>() : new[] { "__ss_tables", "__ss_columns", "__ss_constraints" })
                        Db.Run($"DELETE FROM {catalog} WHERE table_name = @t", ("@t", name));
                }
                return;
            case "INDEX":
                foreach (var part in Translator.SplitTopLevel(st.Skip(i).ToList()))
                {
                    string index = part.Count >= 3 && part[1].Is("ON") ? part[0].Text : part.Last(x => x.IsName).Text;   // [schema.]table.index
                    if (Db.Scalar("SELECT kind FROM __ss_constraints WHERE constraint_name = @n", ("@n", index)) is string kind)
                        throw new TdsError(3723, $"An explicit DROP INDEX is not allowed on index '{index}'. It is being used for {(kind == "PK" ? "PRIMARY KEY" : "UNIQUE KEY")} constraint enforcement.");
                    Run($"DROP INDEX {(ifExists ? "IF EXISTS " : "")}{Q(index)}");
                }
                return;
            case "SCHEMA":
                if (Db.Scalar("SELECT count(*) FROM __ss_tables WHERE schema_name = @s", ("@s", st[i].Text)) is long n && n > 0)
                    throw new TdsError(3729, $"Cannot drop schema '{st[i].Text}' because it is being referenced by objects.");
                // A schema that does not exist, or one with id 1 to 4, is passed over silently
                // here. SQL Server raises an error for both, unless IF EXISTS covers the missing
                // one.
                Db.Run("DELETE FROM __ss_schemas WHERE name = @n AND schema_id > 4", ("@n", st[i].Text));
                return;
            case "DATABASE":
                {
                    string name = st[i].Text;
                    if (name.Equals(Database, StringComparison.OrdinalIgnoreCase) || name.Equals("master", StringComparison.OrdinalIgnoreCase))
                        throw new TdsError(3702, $"Cannot drop database \"{name}\" because it is currently in use.");
                    if (!SqlServerStandIn.Database.Exists(name)) { if (ifExists) return; throw new TdsError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission."); }
                    SqlServerStandIn.Database.Forget(name);
                    foreach (var suffix in new[] { "", "-wal", "-shm" }) File.Delete(SqlServerStandIn.Database.FileOf(name) + suffix);
                    Db.Run($"DELETE FROM {(Database.Equals("master", StringComparison.OrdinalIgnoreCase) ? "main" : "__master")}.databases WHERE name = @n", ("@n", name));
                    return;
                }
        }
        throw Untranslated(st);
    }

    void Alter(List<Tok> st)
    {
        if (st.Count < 4) throw Untranslated(st);
        if (st[1].Is("DATABASE")) { AlterDatabase(st); return; }
        if (!st[1].Is("TABLE")) throw Untranslated(st);
        var (_, table, i) = ObjectName(st, 2);
        if (i >= st.Count) throw Untranslated(st);
        if (st[i].Is("WITH") && st[i + 1].IsAny("CHECK", "NOCHECK")) i += 2;
        if (st[i].Is("ALTER") && i + 2 < st.Count && st[i + 1].Is("COLUMN")) { AlterColumn(table, st.Skip(i + 2).ToList(), st); return; }
        if (st[i].Is("ADD"))
        {
            var body = st.Skip(i + 1).ToList();
            if (body.Count > 0 && body[0].Is("COLUMN")) body.RemoveAt(0);
            foreach (var def in Translator.SplitTopLevel(body))
            {
                int dflt = def[0].Is("DEFAULT") ? 0 : def.Count > 2 && def[0].Is("CONSTRAINT") && def[2].Is("DEFAULT") ? 2 : -1;
                int forAt = Translator.TopLevelIndex(def, x => x.Is("FOR"));
                if (dflt >= 0 && forAt > dflt + 1 && forAt + 1 < def.Count) { AddDefault(table, def[forAt + 1].Text, def.GetRange(dflt + 1, forAt - dflt - 1), st); continue; }
                if (def[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "CHECK", "FOREIGN")) { AddConstraint(ParseConstraint(def, table, null, st), table); continue; }
                var (sql, _, identity, extra) = ColumnDefinition(def, table, st, false);
                // A column added with IDENTITY or an inline constraint is refused as untranslated,
                // though SQL Server accepts both in ALTER TABLE ADD.
                if (identity || extra.Count > 0) throw Untranslated(st, "ADD column with IDENTITY or constraints");
                Run($"ALTER TABLE {Q(table)} ADD COLUMN {sql}");
            }
            return;
        }
        if (st[i].Is("DROP"))
        {
            var body = st.Skip(i + 1).ToList();
            if (body[0].Is("CONSTRAINT"))
            {
                foreach (var part in Translator.SplitTopLevel(body.Skip(1).ToList()))
                {
                    string name = part[0].Text;
                    if (Db.Scalar("SELECT name FROM pragma_table_info(@t) WHERE dflt_value IS NOT NULL AND dfname(@t, name) = @n COLLATE NOCASE",
                                  ("@n", name), ("@t", table)) is string column)
                    {   // a default: the column keeps no DEFAULT
                        Rebuild(table, defs => defs.Select(d => Named(d, column) ? WithoutDefault(d) : d).ToList());
                        continue;
                    }
                    string kind = Db.Scalar("SELECT kind FROM __ss_constraints WHERE constraint_name = @n AND table_name = @t", ("@n", name), ("@t", table)) as string
                        ?? throw new TdsError(3728, $"'{name}' is not a constraint.");
                    if (kind == "C" && Db.Scalar("SELECT count(*) FROM sqlite_master WHERE type = 'trigger' AND name = @n", ("@n", "__ss_ck_" + name + "_i")) is 0L)
                        Rebuild(table, defs => defs.Where(d => !(d.Count > 1 && d[0].Is("CONSTRAINT") && d[1].Text.Equals(name, StringComparison.OrdinalIgnoreCase))).ToList());
                    else if (kind == "C") { Run($"DROP TRIGGER {Q("__ss_ck_" + name + "_i")}"); Run($"DROP TRIGGER {Q("__ss_ck_" + name + "_u")}"); }
                    else Run($"DROP INDEX IF EXISTS {Q(name)}");
                    Db.Run("DELETE FROM __ss_constraints WHERE constraint_name = @n", ("@n", name));
                }
                return;
            }
            if (body[0].Is("COLUMN"))
            {
                foreach (var part in Translator.SplitTopLevel(body.Skip(1).ToList()))
                {
                    Run($"ALTER TABLE {Q(table)} DROP COLUMN {Q(part[0].Text)}");
                    Db.Run("DELETE FROM __ss_columns WHERE table_name = @t AND column_name = @c", ("@t", table), ("@c", part[0].Text));
                }
                return;
            }
        }
        throw Untranslated(st, "this ALTER TABLE form");
    }

    /// <summary>ALTER TABLE ADD CONSTRAINT: a primary key or unique constraint becomes a unique index; a CHECK becomes two triggers
    /// (SQLite cannot add a CHECK to a table), after the rows already there have been checked.</summary>
    void AddConstraint(Constraint c, string table)
    {
        if (Db.Scalar("SELECT count(*) FROM __ss_constraints WHERE constraint_name = @n", ("@n", c.Name)) is long n && n > 0)
            throw new TdsError(2714, $"There is already an object named '{c.Name}' in the database.");
        if (c.Kind == "PK" && Db.Scalar("SELECT count(*) FROM __ss_constraints WHERE table_name = @t AND kind = 'PK'", ("@t", table)) is long pk && pk > 0)
            throw new TdsError(1779, $"Table '{table}' already has a primary key defined on it.");
        if (c.Kind is "PK" or "UQ")
        {
            if (c.Kind == "PK")
                foreach (var col in c.Columns)
                    if (Db.Scalar($"SELECT count(*) FROM {Q(table)} WHERE {Q(col)} IS NULL") is long nulls && nulls > 0)
                        throw new TdsError(8111, $"Cannot define PRIMARY KEY constraint on nullable column '{col}' in table '{table}'.");
            // The duplicate-key message names the table under dbo whatever its schema, as does the
            // CHECK conflict message further down. SQL Server gives the table's own schema.
            try { Run($"CREATE UNIQUE INDEX {Q(c.Name)} ON {Q(table)} ({string.Join(", ", c.Columns.Select(Q))})"); }
            catch (Microsoft.Data.Sqlite.SqliteException e) when (e.Message.Contains("UNIQUE"))
            { throw new TdsError(1505, $"The CREATE UNIQUE INDEX statement terminated because a duplicate key was found for the object name 'dbo.{table}'."); }
        }
        else
        {
            var columns = new List<string>();
            using (var cmd = Db.Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM pragma_table_info(@t)"; cmd.Parameters.AddWithValue("@t", table);
                using var r = cmd.ExecuteReader(); while (r.Read()) columns.Add(r.GetString(0));
            }
            var expr = Translator.Translate(c.Check, this);
            string Row(string prefix) => Lexer.Render(expr.Select((x, k) =>
                x.IsName && columns.Contains(x.Text, StringComparer.OrdinalIgnoreCase) && !(k > 0 && expr[k - 1].Is(".")) && !(k + 1 < expr.Count && expr[k + 1].Is("("))
                    ? new Tok(K.Word, prefix + Q(x.Text)) : x));
            if (Db.Scalar($"SELECT count(*) FROM {Q(table)} WHERE NOT ({Row("")})") is long bad && bad > 0)
                throw new TdsError(547, $"The ALTER TABLE statement conflicted with the CHECK constraint \"{c.Name}\". The conflict occurred in database \"{Database}\", table \"dbo.{table}\".");
            string raise = $"SELECT RAISE(ABORT, 'CHECK constraint failed: {c.Name.Replace("'", "''")}') WHERE NOT ({Row("NEW.")})";
            Run($"CREATE TRIGGER {Q("__ss_ck_" + c.Name + "_i")} BEFORE INSERT ON {Q(table)} BEGIN {raise}; END");
            Run($"CREATE TRIGGER {Q("__ss_ck_" + c.Name + "_u")} BEFORE UPDATE ON {Q(table)} BEGIN {raise}; END");
        }
        RecordConstraint(c, table);
    }

    /// <summary>ALTER DATABASE name SET option: the options the suite reads back from sys.databases;
    /// ALTER DATABASE name COLLATE c: the database's collation, which the character columns created after it take.</summary>
    void AlterDatabase(List<Tok> st)
    {
        string name = st[2].Is("CURRENT") ? Database : st[2].Text;
        if (!SqlServerStandIn.Database.Exists(name)) throw new TdsError(5011, $"User does not have permission to alter database '{name}', the database does not exist, or the database is not in a state that allows access checks.");
        string master = Database.Equals("master", StringComparison.OrdinalIgnoreCase) ? "main" : "__master";
        if (st[3].Is("COLLATE") && st.Count == 5)
        {
            string collation = st[4].Text;
            // The collation name is only matched against this pattern, so a made-up name such as
            // X_CI passes. SQL Server accepts only the collations it knows and raises error 448
            // for any other.
            if (!System.Text.RegularExpressions.Regex.IsMatch(collation, "^[A-Za-z0-9]+(_[A-Za-z0-9]+)*_(CI|CS|BIN2?)(_[A-Za-z0-9]+)*$"))
                throw new TdsError(448, $"Invalid collation '{collation}'.");
            Db.Run($"UPDATE {master}.databases SET collation_name = @c WHERE name = @n", ("@c", collation), ("@n", name));
            return;
        }
        if (!st[3].Is("SET") || st.Count < 6 && !(st.Count == 5)) throw Untranslated(st);
        string option = st[4].Upper; var value = st.Count > 5 ? st[5] : null;
        if (value != null && value.Is("=")) value = st[6];
        // Only these four SET options are taken, and every other database option is reported as
        // untranslated. SQL Server accepts many more.
        string column = option switch
        {
            "ALLOW_SNAPSHOT_ISOLATION" => "snapshot_isolation_state",
            "READ_COMMITTED_SNAPSHOT" => "is_read_committed_snapshot_on",
            "AUTO_UPDATE_STATISTICS" => "is_auto_update_stats_on",
            "COMPATIBILITY_LEVEL" => "compatibility_level",
            _ => throw Untranslated(st, "database option " + option)
        };
        object v = option == "COMPATIBILITY_LEVEL" ? long.Parse(value.Text) : value.Is("ON") ? 1L : value.Is("OFF") ? 0L : throw Untranslated(st);
        Db.Run($"UPDATE {master}.databases SET {column} = @v WHERE name = @n", ("@v", v), ("@n", name));
    }

    /// <summary>Whether a character column of this COLLATE clause compares case-sensitively; none, or database_default, is the database's collation.</summary>
    public bool CaseSensitive(string collation)
    {
        if (collation == null || collation.Equals("database_default", StringComparison.OrdinalIgnoreCase))
            collation = Db.Scalar("SELECT collation_name FROM \"sys.databases\" WHERE name = @n", ("@n", Database)) as string ?? Server.CollationName;
        return collation.Contains("_CS", StringComparison.OrdinalIgnoreCase) || collation.Contains("_BIN", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>ALTER TABLE t ALTER COLUMN c type [NULL | NOT NULL] [COLLATE x]: the column gets the new type, nullability and
    /// collation (the database's when none is named), keeps its default, and its rows are converted to the new type.</summary>
    void AlterColumn(string table, List<Tok> def, List<Tok> st)
    {
        string column = def[0].Text;
        if (Db.Scalar("SELECT count(*) FROM pragma_table_info(@t) WHERE name = @c", ("@t", table), ("@c", column)) is 0L)
            throw new TdsError(4924, $"ALTER TABLE ALTER COLUMN failed because column '{column}' does not exist in table '{table}'.");
        if (Db.Scalar("SELECT is_identity FROM __ss_columns WHERE table_name = @t AND column_name = @c", ("@t", table), ("@c", column)) is 1L)
            throw Untranslated(st, "ALTER COLUMN of an identity column");
        var (sql, _, identity, extra) = ColumnDefinition(def, table, st, false);
        if (identity || extra.Count > 0) throw Untranslated(st, "ALTER COLUMN with IDENTITY or constraints");
        var replaced = Lexer.Tokenize(sql);
        Rebuild(table, defs => defs.Select(d =>
        {
            if (!Named(d, column)) return d;
            int at = Translator.TopLevelIndex(d, x => x.Is("DEFAULT"));
            return at < 0 ? replaced : replaced.Concat(d.Skip(at).Take(2 + Translator.MatchParen(d, at + 1) - at - 1)).ToList();
        }).ToList());
    }

    /// <summary>ALTER TABLE t ADD [CONSTRAINT n] DEFAULT expr FOR c: the rows there keep their values, new rows take expr.</summary>
    void AddDefault(string table, string column, List<Tok> expr, List<Tok> st)
    {
        var dflt = Db.Scalar("SELECT dflt_value IS NOT NULL FROM pragma_table_info(@t) WHERE name = @c", ("@t", table), ("@c", column))
            ?? throw new TdsError(1752, $"Column '{column}' in table '{table}' is invalid for creating a default constraint.");
        if (dflt is 1L) throw new TdsError(1781, $"Column already has a DEFAULT bound to it. Could not create constraint or index. See previous errors.");
        var add = Lexer.Tokenize($"DEFAULT ({Sql(expr)})");
        Rebuild(table, defs => defs.Select(d => Named(d, column) ? d.Concat(add).ToList() : d).ToList());
    }

    static bool Named(List<Tok> def, string column) => def.Count > 0 && def[0].Kind == K.Quoted && def[0].Text.Equals(column, StringComparison.OrdinalIgnoreCase);

    static List<Tok> WithoutDefault(List<Tok> def)
    {
        int at = Translator.TopLevelIndex(def, x => x.Is("DEFAULT"));
        return at < 0 ? def : def.Take(at).Concat(def.Skip(Translator.MatchParen(def, at + 1) + 1)).ToList();
    }

    /// <summary>Makes a table anew from its definition as edited (SQLite changes no column in place): the new table takes the
    /// rows, then the old one's name, indexes and triggers.</summary>
    void Rebuild(string table, Func<List<List<Tok>>, List<List<Tok>>> edit)
    {
        string create = Db.Scalar("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t", ("@t", table)) as string
            ?? throw new TdsError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
        var tokens = Lexer.Tokenize(create);
        int open = tokens.FindIndex(x => x.Is("("));
        var defs = edit(Translator.SplitTopLevel(tokens.GetRange(open + 1, Translator.MatchParen(tokens, open) - open - 1)));
        var dependents = new List<string>();
        using (var cmd = Db.Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT sql FROM sqlite_master WHERE tbl_name = @t AND type IN ('index', 'trigger') AND sql IS NOT NULL";
            cmd.Parameters.AddWithValue("@t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) dependents.Add(r.GetString(0));
        }
        Run($"CREATE TABLE \"__ss_rebuild\" ({string.Join(", ", defs.Select(Lexer.Render))})");
        Run($"INSERT INTO \"__ss_rebuild\" SELECT * FROM {Q(table)}");
        Run($"DROP TABLE {Q(table)}");
        Run("PRAGMA legacy_alter_table = ON");   // views on the table stay as they are written
        try { Run($"ALTER TABLE \"__ss_rebuild\" RENAME TO {Q(table)}"); }
        finally { Run("PRAGMA legacy_alter_table = OFF"); }
        foreach (var sql in dependents) Run(sql);
    }
}
