// T-SQL to SQLite rewriting of the SQL Server stand-in: names, lock hints, functions, TOP, string '+'. Each pass is one method, so more forms can be added.
namespace SqlServerStandIn;

/// <summary>What the translator needs to know about the session it translates for.</summary>
interface ITranslationContext
{
    string Database { get; }
    string Login { get; }
    int Spid { get; }
    int TranCount { get; }
    long LastRowCount { get; }
    long LockTimeout { get; }
    bool IsSchema(string name);
    /// <summary>Whether a COLLATE name (database_default: the database's) compares case-sensitively.</summary>
    bool CaseSensitive(string collation);
    /// <summary>Makes another database reachable (ATTACH) and returns the SQLite schema name for it.</summary>
    string Attach(string database);
}

static class Translator
{
    /// <summary>All expression-level passes, in order, over one statement (or a part of one).</summary>
    public static List<Tok> Translate(List<Tok> t, ITranslationContext ctx)
    {
        t = Names(t, ctx);
        t = LockHints(t);
        t = Functions(t, ctx);
        t = UnionOrderBy(t);
        t = Top(t);
        t = StringPlus(t);
        t = SetOperands(t);
        t = Quantified(t);
        t = Collations(t, ctx);
        return t;
    }

    /// <summary>COLLATE name: SQLite's BINARY for a case-sensitive collation, NOCASE for a case-insensitive one.</summary>
    static List<Tok> Collations(List<Tok> t, ITranslationContext ctx)
    {
        if (!t.Any(x => x.Is("COLLATE"))) return t;
        var r = new List<Tok>(t);
        for (int i = 1; i < r.Count; i++)
            if (r[i - 1].Is("COLLATE") && r[i].IsName) r[i] = W(ctx.CaseSensitive(r[i].Text) ? "BINARY" : "NOCASE");
        return r;
    }

    /// <summary>x &lt;&gt; ALL (subquery) is x NOT IN (subquery), x = ANY|SOME (subquery) is x IN (subquery), NULLs alike;
    /// SQLite has neither quantifier, and the other comparisons with one are not translated.</summary>
    static List<Tok> Quantified(List<Tok> t)
    {
        var r = new List<Tok>(t);
        for (int i = 1; i + 1 < r.Count; i++)
        {
            if (!r[i].IsAny("ALL", "ANY", "SOME") || !r[i + 1].Is("(") || r[i - 1].Kind != K.Op || r[i - 1].Is("(") || r[i - 1].Is(",")) continue;
            if (r[i].Is("ALL") && r[i - 1].IsAny("<>", "!=")) { r[i - 1] = W("NOT"); r[i] = W("IN"); }
            else if (!r[i].Is("ALL") && r[i - 1].Is("=")) { r.RemoveAt(i - 1); r[i - 1] = W("IN"); }
            else throw new TdsError(50000, "The SQL Server stand-in does not translate " + r[i - 1].Text + " " + r[i].Text + ": " + Lexer.Original(t));
        }
        return r;
    }

    static bool SetOp(Tok x) => x.IsAny("UNION", "EXCEPT", "INTERSECT");

    /// <summary>(SELECT ...) UNION (SELECT ...): SQLite takes no parentheses around the parts of a compound query,
    /// so a part in parentheses loses them (a recursive CTE's step so still names the CTE in its own FROM), or, where it
    /// has an ORDER BY or LIMIT of its own or is a compound itself, becomes SELECT * FROM (part), which keeps its columns,
    /// its order and its limit.</summary>
    static List<Tok> SetOperands(List<Tok> t)
    {
        var r = new List<Tok>(t);
        for (int i = 0; i < r.Count; i++)
        {
            if (!r[i].Is("(") || i + 1 >= r.Count || !r[i + 1].IsAny("SELECT", "(")) continue;
            int close = MatchParen(r, i);
            bool before = i > 0 && (SetOp(r[i - 1]) || r[i - 1].Is("ALL") && i > 1 && r[i - 2].Is("UNION"));
            bool after = close + 1 < r.Count && SetOp(r[close + 1]) && (i == 0 || r[i - 1].IsAny("(", "AS"));
            if (!before && !after) continue;
            if (r[i + 1].Is("SELECT") && TopLevelIndex(r.GetRange(i + 1, close - i - 1), x => SetOp(x) || x.IsAny("ORDER", "LIMIT")) < 0) { r.RemoveAt(close); r.RemoveAt(i); }
            else r.InsertRange(i, new[] { W("SELECT"), Op("*"), W("FROM") });
        }
        return r;
    }

    /// <summary>An ORDER BY after a UNION (EXCEPT, INTERSECT) names columns of its first part as SQL Server names them (h.CODE is
    /// CODE); SQLite matches such a name only to a column given AS it, so the first part's qualified columns are given AS their names.</summary>
    static List<Tok> UnionOrderBy(List<Tok> t)
    {
        int sel = TopLevelIndex(t, x => x.Is("SELECT")), set = TopLevelIndex(t, SetOp);
        if (sel < 0 || set < sel || TopLevelIndex(t, x => x.Is("ORDER"), start: TopLevelIndex(t, SetOp, fromEnd: true)) < 0) return t;
        int i = sel + 1;
        if (t[i].IsAny("DISTINCT", "ALL")) i++;
        if (t[i].Is("TOP")) i += t[i + 1].Is("(") ? MatchParen(t, i + 1) - i + 1 : 2;
        int end = TopLevelIndex(t, x => x.Is("FROM") || SetOp(x), start: i);
        var r = t.Take(i).ToList();
        foreach (var item in SplitTopLevel(t.GetRange(i, end - i)))
        {
            if (r.Count > i) r.Add(Op(","));
            r.AddRange(item);
            if (item.Count == 3 && item[0].IsName && item[1].Is(".") && item[2].IsName) { r.Add(W("AS")); r.Add(item[2]); }
        }
        return r.Concat(t.Skip(end)).ToList();
    }

    public static int MatchParen(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")") && --depth == 0) return i;
        }
        throw new TdsError(102, "Incorrect syntax: missing ')' in " + Lexer.Original(t));
    }

    static Tok W(string s) => new(K.Word, s);
    static Tok Op(string s) => new(K.Op, s);
    static Tok Str(string s) => new(K.String, s);
    static Tok Q(string s) => new(K.Quoted, s);

    /// <summary>Multi-part names: drops the dbo (or other schema) and current-database parts, attaches other databases,
    /// and points INFORMATION_SCHEMA.x and sys.x at the stand-in's views of the same names.</summary>
    static List<Tok> Names(List<Tok> t, ITranslationContext ctx)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].IsName || (i > 0 && t[i - 1].Is("."))) { r.Add(t[i]); continue; }
            // collect name ( '.' name? )*   (db..table has an empty part)
            var parts = new List<Tok> { t[i] }; int j = i;
            while (j + 1 < t.Count && t[j + 1].Is("."))
            {
                if (j + 2 < t.Count && (t[j + 2].IsName || t[j + 2].Is("*"))) { parts.Add(t[j + 2]); j += 2; }
                else if (j + 2 < t.Count && t[j + 2].Is(".")) { parts.Add(null); j += 1; }
                else break;
            }
            if (parts.Count == 1) { r.Add(t[i]); continue; }
            i = j;
            string P(int k) => parts[k]?.Text ?? "";
            static bool IsSys(string s) => s.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) || s.Equals("sys", StringComparison.OrdinalIgnoreCase);
            if (IsSys(P(0))) { r.Add(Q(P(0) + "." + P(1))); AddRest(r, parts, 2); continue; }
            if (parts.Count >= 3 && !ctx.IsSchema(P(0)) && (P(1) == "" || ctx.IsSchema(P(1)) || IsSys(P(1))))
            {
                bool current = P(0).Equals(ctx.Database, StringComparison.OrdinalIgnoreCase);
                if (IsSys(P(1)))
                {
                    if (!current && !(P(1) + "." + P(2)).Equals("sys.databases", StringComparison.OrdinalIgnoreCase))
                        throw new TdsError(50000, "The SQL Server stand-in does not translate catalog views of another database: " + Lexer.Original(t));
                    r.Add(Q(P(1) + "." + P(2))); AddRest(r, parts, 3); continue;
                }
                if (!current) { r.Add(W(ctx.Attach(P(0)))); r.Add(Op(".")); }
                r.Add(parts[2]); AddRest(r, parts, 3); continue;
            }
            if (ctx.IsSchema(P(0))) { r.Add(parts[1]); AddRest(r, parts, 2); continue; }
            r.Add(parts[0]); AddRest(r, parts, 1);
        }
        return r;
    }

    static void AddRest(List<Tok> r, List<Tok> parts, int from)
    {
        for (int k = from; k < parts.Count; k++) { r.Add(Op(".")); r.Add(parts[k]); }
    }

    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase) {
        "NOLOCK", "READUNCOMMITTED", "UPDLOCK", "XLOCK", "ROWLOCK", "PAGLOCK", "TABLOCK", "TABLOCKX", "HOLDLOCK", "SERIALIZABLE",
        "READPAST", "READCOMMITTED", "READCOMMITTEDLOCK", "REPEATABLEREAD", "NOWAIT", "NOEXPAND", "FASTFIRSTROW", "SNAPSHOT" };

    /// <summary>Table hints (WITH(XLOCK), (NOLOCK), ...) and OPTION(...) query hints: SQLite locks whole databases, so they are dropped.</summary>
    static List<Tok> LockHints(List<Tok> t)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            int open = t[i].Is("WITH") && i + 1 < t.Count && t[i + 1].Is("(") ? i + 1 : t[i].Is("(") && i > 0 && t[i - 1].IsName ? i : -1;
            if (open >= 0)
            {
                int close = MatchParen(t, open);
                var inner = t.GetRange(open + 1, close - open - 1);
                if (inner.Count > 0 && inner.All(x => x.Is(",") || (x.Kind == K.Word && Hints.Contains(x.Text))))
                { i = close; continue; }
            }
            if (t[i].Is("OPTION") && i + 1 < t.Count && t[i + 1].Is("(")) { i = MatchParen(t, i + 1); continue; }
            r.Add(t[i]);
        }
        return r;
    }

    static readonly Dictionary<string, string> Renames = new(StringComparer.OrdinalIgnoreCase) {
        ["ISNULL"] = "ifnull", ["SUBSTRING"] = "substr", ["LEFT"] = "tsql_left", ["RIGHT"] = "tsql_right", ["COUNT_BIG"] = "count",
        ["SCOPE_IDENTITY"] = "last_insert_rowid", ["SYSDATETIME"] = "getdate", ["CEILING"] = "tsql_ceiling", ["FLOOR"] = "tsql_floor",
        ["ROUND"] = "tsql_round", ["POWER"] = "tsql_power", ["SQUARE"] = "tsql_square", ["SQRT"] = "tsql_sqrt", ["LOG"] = "tsql_log" };

    /// <summary>Built-in functions and @@ globals: renamed to SQLite's or to the stand-in's functions (see Functions.cs), or replaced by their value.</summary>
    static List<Tok> Functions(List<Tok> t, ITranslationContext ctx)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            bool call = x.Kind == K.Word && i + 1 < t.Count && t[i + 1].Is("(") && !(i > 0 && t[i - 1].Is("."));
            if (call)
            {
                int close = MatchParen(t, i + 1);
                var args = t.GetRange(i + 2, close - i - 2);
                switch (x.Upper)
                {
                    case "CAST":
                        {
                            int asAt = TopLevelIndex(args, a => a.Is("AS"), fromEnd: true);
                            if (asAt < 0) break;
                            r.Add(W("tsql_convert")); r.Add(Op("(")); r.Add(Str(Lexer.Original(args.Skip(asAt + 1)))); r.Add(Op(","));
                            r.AddRange(Functions(args.GetRange(0, asAt), ctx)); r.Add(Op(")")); i = close; continue;
                        }
                    case "CONVERT":
                        {
                            int comma = TopLevelIndex(args, a => a.Is(","));
                            if (comma < 0) break;
                            r.Add(W("tsql_convert")); r.Add(Op("(")); r.Add(Str(Lexer.Original(args.Take(comma)))); r.Add(Op(","));
                            r.AddRange(Functions(args.GetRange(comma + 1, args.Count - comma - 1), ctx)); r.Add(Op(")")); i = close; continue;
                        }
                    case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME":
                        if (args.Count > 0 && args[0].Kind == K.Word)
                        {
                            r.Add(W("tsql_" + x.Text.ToLowerInvariant())); r.Add(Op("(")); r.Add(Str(args[0].Text));
                            r.AddRange(Functions(args.GetRange(1, args.Count - 1), ctx)); r.Add(Op(")")); i = close; continue;
                        }
                        break;
                    case "OBJECT_ID":
                        if (args.Count >= 1 && args[0].Kind == K.String)
                        {
                            string name = args[0].Text.Split('.').Last().Trim('[', ']');
                            var sub = $"(SELECT object_id FROM __ss_named WHERE name = '{name.Replace("'", "''")}'" + (name.StartsWith('#') ? " OR name = '" + name.Replace("'", "''") + "'" : "") + ")";
                            r.AddRange(Lexer.Tokenize(sub)); i = close; continue;
                        }
                        break;
                    case "DB_NAME": if (args.Count == 0) { r.Add(Str(ctx.Database)); i = close; continue; } break;
                    case "DB_ID":
                        r.AddRange(Lexer.Tokenize("(SELECT database_id FROM \"sys.databases\" WHERE name = "));
                        if (args.Count == 0) r.Add(Str(ctx.Database)); else r.AddRange(Functions(args, ctx));
                        r.Add(Op(")")); i = close; continue;
                    case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": if (args.Count == 0) { r.Add(Str(ctx.Login)); i = close; continue; } break;
                    case "GETDATE": case "GETUTCDATE": case "SYSDATETIME": case "NEWID": case "SCOPE_IDENTITY": break;
                }
                if (Renames.TryGetValue(x.Text, out var to)) { r.Add(W(to)); continue; }
                if (x.Is("LEN")) { r.Add(W("tsql_len")); continue; }
                r.Add(x); continue;
            }
            if (x.Kind == K.Word)
            {
                switch (x.Upper)
                {
                    case "CURRENT_TIMESTAMP": r.Add(W("getdate")); r.Add(Op("(")); r.Add(Op(")")); continue;
                    case "CURRENT_USER": case "SYSTEM_USER": case "SESSION_USER": r.Add(Str(ctx.Login)); continue;
                    case "@@VERSION": r.Add(Str(Server.VersionText)); continue;
                    case "@@SPID": r.Add(new Tok(K.Number, ctx.Spid.ToString())); continue;
                    case "@@TRANCOUNT": r.Add(new Tok(K.Number, ctx.TranCount.ToString())); continue;
                    case "@@ROWCOUNT": r.Add(new Tok(K.Number, ctx.LastRowCount.ToString())); continue;
                    case "@@LOCK_TIMEOUT": r.Add(new Tok(K.Number, ctx.LockTimeout.ToString())); continue;
                    case "@@IDENTITY": r.AddRange(Lexer.Tokenize("last_insert_rowid()")); continue;
                    case "@@ERROR": r.Add(new Tok(K.Number, "0")); continue;
                    case "@@SERVERNAME": r.Add(Str(Environment.MachineName)); continue;
                    case "@@SERVICENAME": r.Add(Str("MSSQLSERVER")); continue;
                    case "@@LANGUAGE": r.Add(Str("us_english")); continue;
                    case "@@MAX_PRECISION": r.Add(new Tok(K.Number, "38")); continue;
                }
                if (x.Text.StartsWith("@@")) throw new TdsError(50000, $"The SQL Server stand-in does not translate {x.Text}: " + Lexer.Original(t));
            }
            r.Add(x);
        }
        return r;
    }

    /// <summary>Index of the first (or last) token at parenthesis depth 0 that matches.</summary>
    public static int TopLevelIndex(List<Tok> t, Func<Tok, bool> match, bool fromEnd = false, int start = 0)
    {
        int depth = 0, found = -1;
        for (int i = start; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++; else if (t[i].Is(")")) depth--;
            else if (depth == 0 && match(t[i])) { found = i; if (!fromEnd) return i; }
        }
        return found;
    }

    /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT ... LIMIT n, the LIMIT going at the end of that SELECT's own parenthesis level;
    /// a part of a UNION (EXCEPT, INTERSECT) becomes SELECT * FROM (part LIMIT n), so its TOP takes its own rows (an ORDER BY after
    /// the last part orders the whole).</summary>
    static List<Tok> Top(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("TOP") || i == 0) continue;
            int sel = t[i - 1].IsAny("DISTINCT", "ALL") ? i - 2 : i - 1;
            if (sel < 0 || !t[sel].Is("SELECT"))
                throw new TdsError(50000, "The SQL Server stand-in does not translate TOP here: " + Lexer.Original(t));
            List<Tok> count; int end;
            if (t[i + 1].Is("(")) { end = MatchParen(t, i + 1); count = t.GetRange(i + 2, end - i - 2); }
            else { end = i + 1; count = new List<Tok> { t[i + 1] }; }
            if (end + 1 < t.Count && t[end + 1].IsAny("PERCENT", "WITH"))
                throw new TdsError(50000, "The SQL Server stand-in does not translate TOP ... PERCENT / WITH TIES: " + Lexer.Original(t));
            // a part of a compound query: a UNION, EXCEPT or INTERSECT before it at its level
            bool part = false;
            for (int k = sel - 1, depth = 0; k >= 0 && !part; k--)
            {
                if (t[k].Is(")")) depth++;
                else if (t[k].Is("(")) { if (depth-- == 0) break; }
                else part = depth == 0 && SetOp(t[k]);
            }
            // end of this SELECT: the ')' closing the group it stands in, the end of the statement, or the end of its part
            int stop = t.Count;
            for (int k = end + 1, depth = 0; k < t.Count; k++)
            {
                if (t[k].Is("(")) depth++;
                else if (t[k].Is(")")) { if (depth == 0) { stop = k; break; } depth--; }
                else if (depth == 0 && (SetOp(t[k]) || part && t[k].Is("ORDER"))) { part = true; stop = k; break; }
            }
            var limit = new List<Tok> { W("LIMIT"), Op("(") }; limit.AddRange(count); limit.Add(Op(")"));
            var rest = t.Skip(end + 1).Take(stop - end - 1).Concat(limit);
            if (part) rest = new[] { W("SELECT"), Op("*"), W("FROM"), Op("(") }.Concat(t.GetRange(sel, i - sel)).Concat(rest).Append(Op(")"));
            t = t.Take(part ? sel : i).Concat(rest).Concat(t.Skip(stop)).ToList();
        }
        return t;
    }

    static readonly HashSet<string> Boundaries = new(StringComparer.OrdinalIgnoreCase) {
        ",", "=", "<", ">", "<=", ">=", "<>", "!=", "!<", "!>", ";", "AND", "OR", "NOT", "SELECT", "FROM", "WHERE", "GROUP", "ORDER", "BY", "HAVING", "ON", "AS",
        "WHEN", "THEN", "ELSE", "CASE", "END", "LIKE", "IN", "IS", "BETWEEN", "UNION", "ALL", "DISTINCT", "SET", "VALUES", "INTO", "JOIN", "INNER", "LEFT", "RIGHT",
        "OUTER", "CROSS", "FULL", "ASC", "DESC", "ESCAPE", "EXISTS", "LIMIT", "UPDATE", "DELETE", "INSERT", "OVER", "PARTITION", "EXCEPT", "INTERSECT", "COLLATE" };

    /// <summary>'+' in T-SQL adds numbers and joins strings; each chain a + b - c becomes tsql_add(...) calls that decide by the values.</summary>
    static List<Tok> StringPlus(List<Tok> t)
    {
        if (!t.Any(x => x.Is("+"))) return t;
        var r = new List<Tok>(); int i = 0;
        while (i < t.Count)
        {
            // a segment runs to the next boundary at this level; groups ( ... ) and CASE ... END are handled inside
            int start = i; var items = new List<List<Tok>>(); var cur = new List<Tok>();
            bool lastWasOperand = false;
            while (i < t.Count)
            {
                var x = t[i];
                if (x.Is(")")) break;
                if (x.Is("(") || x.Is("CASE"))
                {
                    int close = x.Is("(") ? MatchParen(t, i) : MatchEnd(t, i);
                    var inner = t.GetRange(i + 1, close - i - 1);
                    cur.Add(x); cur.AddRange(x.Is("CASE") ? CaseInner(inner) : StringPlus(inner)); cur.Add(t[close]);
                    i = close + 1; lastWasOperand = true; continue;
                }
                if (Boundaries.Contains(x.Text) && x.Kind is K.Word or K.Op) break;
                if (lastWasOperand && x.IsName && !(cur.Count > 0 && cur[^1].Is("."))) break; // an alias
                if ((x.Is("+") || x.Is("-")) && lastWasOperand) { items.Add(cur); items.Add(new List<Tok> { x }); cur = new List<Tok>(); lastWasOperand = false; i++; continue; }
                cur.Add(x); i++;
                lastWasOperand = x.Kind != K.Op;
            }
            items.Add(cur);
            if (items.Count > 1 && items.Any(it => it.Count == 1 && it[0].Is("+") && it[0].Kind == K.Op))
            {
                var acc = items[0];
                for (int k = 1; k + 1 < items.Count; k += 2)
                {
                    var rhs = items[k + 1];
                    var next = new List<Tok>();
                    if (items[k][0].Is("+")) { next.Add(W("tsql_add")); next.Add(Op("(")); next.AddRange(acc); next.Add(Op(",")); next.AddRange(rhs); next.Add(Op(")")); }
                    else { next.Add(Op("(")); next.AddRange(acc); next.Add(Op(")")); next.Add(Op("-")); next.AddRange(rhs); }
                    acc = next;
                }
                r.AddRange(acc);
            }
            else foreach (var it in items) r.AddRange(it);
            if (i < t.Count) { r.Add(t[i]); i++; }
            if (i == start) i++;
        }
        return r;
    }

    static int MatchEnd(List<Tok> t, int caseAt)
    {
        int depth = 0;
        for (int i = caseAt; i < t.Count; i++)
        {
            if (t[i].Is("CASE")) depth++;
            else if (t[i].Is("END") && --depth == 0) return i;
        }
        throw new TdsError(102, "Incorrect syntax: CASE without END in " + Lexer.Original(t));
    }

    /// <summary>The parts of CASE ... END between its keywords are expressions of their own.</summary>
    static List<Tok> CaseInner(List<Tok> t)
    {
        var r = new List<Tok>(); var part = new List<Tok>(); int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Is("(")) depth++; else if (x.Is(")")) depth--;
            if (x.Is("CASE")) { int e = MatchEnd(t, i); part.AddRange(t.GetRange(i, e - i + 1)); i = e; continue; }
            if (depth == 0 && x.IsAny("WHEN", "THEN", "ELSE")) { r.AddRange(StringPlus(part)); part.Clear(); r.Add(x); continue; }
            part.Add(x);
        }
        r.AddRange(StringPlus(part));
        return r;
    }

    /// <summary>Types of the outer SELECT's columns where the expression alone tells them (CAST, CONVERT, GETDATE(), COUNT(), ...); null where it doesn't.
    /// A UNION's column takes the type of highest precedence over its parts (Wider), each part's columns looked up by from.</summary>
    public static List<SqlType> SelectHints(List<Tok> t, Func<string, string, SqlType> column = null, Func<List<Tok>, Func<string, string, SqlType>> from = null)
    {
        var hints = new List<SqlType>();
        int sel = TopLevelIndex(t, x => x.Is("SELECT")), set = from == null ? -1 : TopLevelIndex(t, x => x.IsAny("UNION", "EXCEPT", "INTERSECT"));
        if (set > 0 && t.Skip(set + 1).SkipWhile(x => x.Is("ALL")).ToList() is var rest && SelectHints(rest, from(rest), from) is { Count: > 0 } others)
            return SelectHints(t.Take(set).ToList(), column).Select((h, i) => Wider(h, i < others.Count ? others[i] : null)).ToList();
        if (sel < 0) return hints;
        int i = sel + 1;
        if (i < t.Count && t[i].IsAny("DISTINCT", "ALL")) i++;
        if (i < t.Count && t[i].Is("TOP")) i += t[i + 1].Is("(") ? MatchParen(t, i + 1) - i + 1 : 2;
        int end = TopLevelIndex(t, x => x.IsAny("FROM", "INTO", "WHERE", "UNION", "ORDER", "GROUP", "HAVING", "EXCEPT", "INTERSECT"), start: i);
        if (end < 0) end = t.Count;
        var list = t.GetRange(i, end - i);
        foreach (var item in SplitTopLevel(list))
        {
            if (item.Count == 0 || item.Any(x => x.Is("*"))) { if (item.Count == 1 || item.Count >= 2 && item[^2].Is(".")) break; }
            // an alias (AS name, or trailing name) is not part of the expression
            var e = item;
            int asAt = TopLevelIndex(e, x => x.Is("AS"), fromEnd: true);
            if (asAt > 0) e = e.Take(asAt).ToList();
            else if (e.Count >= 2 && e[^1].IsName && !e[^2].Is(".") && !e[^2].Kind.Equals(K.Op)) e = e.Take(e.Count - 1).ToList();
            if (e.Count >= 2 && e[0].Kind == K.Var && e[1].Is("=")) e = e.Skip(2).ToList();
            hints.Add(HintOf(e, column));
        }
        return hints;
    }

    /// <summary>column gives the declared type of a column of the FROM tables (qualifier or null, name), for a column,
    /// an aggregate of it (SUM and AVG of a decimal are decimal(38,s)) and arithmetic on such values.</summary>
    static SqlType HintOf(List<Tok> e, Func<string, string, SqlType> column = null)
    {
        if (e.Count == 0) return null;
        var f = e[0];
        // a literal has its SQL Server type, rows or not: 'ab' varchar(2), N'ab' nvarchar(2), 0 int, 1.50 numeric(3,2), 1e3 float, NULL int
        var literal = e.Count == 1 ? f : e.Count == 2 && f.IsAny("-", "+") && f.Kind == K.Op ? e[1] : null;
        if (literal?.Kind == K.String)
            return new SqlType(literal.Unicode ? "nvarchar" : "varchar") { Length = literal.Unicode ? literal.Text.Length : Encodings.Default.GetByteCount(literal.Text) };
        if (literal?.Kind == K.Number)
        {
            string n = literal.Text;
            if (n.Contains('e') || n.Contains('E')) return new SqlType("float");
            int dot = n.IndexOf('.');
            if (dot < 0 && long.TryParse(n, out var v) && v <= int.MaxValue) return new SqlType("int");
            int scale = dot < 0 ? 0 : n.Length - dot - 1, digits = n.Replace(".", "").TrimStart('0').Length;
            return new SqlType("numeric", 0, (byte)Math.Min(38, Math.Max(Math.Max(digits, scale), 1)), (byte)scale);
        }
        if (e.Count == 1 && f.Is("NULL")) return Null;
        if (f.Is("(") && MatchParen(e, 0) == e.Count - 1 || f.Kind == K.Op && f.IsAny("-", "+")) return HintOf(e.GetRange(1, e.Count - (f.Is("(") ? 2 : 1)), column);
        if (f.Is("CASE") && MatchEnd(e, 0) == e.Count - 1)
        {
            var results = new List<List<Tok>>(); List<Tok> result = null;   // the expressions after THEN and ELSE
            for (int i = 1, depth = 0; i < e.Count - 1; i++)
            {
                if (depth == 0 && e[i].IsAny("WHEN", "THEN", "ELSE")) { result = e[i].Is("WHEN") ? null : new List<Tok>(); if (result != null) results.Add(result); continue; }
                if (e[i].IsAny("(", "CASE")) depth++; else if (e[i].IsAny(")", "END")) depth--;
                result?.Add(e[i]);
            }
            return results.Select(r => HintOf(r, column)).Aggregate(Null, Wider);
        }
        bool whole = e.Count >= 3 && e[1].Is("(") && MatchParen(e, 1) == e.Count - 1;
        if (f.Is("CURRENT_TIMESTAMP") && e.Count == 1) return new SqlType("datetime");
        if (f.Is("@@VERSION") && e.Count == 1) return new SqlType("nvarchar", 300);
        if (f.Is("@@IDENTITY") && e.Count == 1) return new SqlType("numeric", 0, 38, 0);
        if (f.IsAny("@@SPID", "@@TRANCOUNT", "@@ROWCOUNT", "@@ERROR", "@@LOCK_TIMEOUT") && e.Count == 1) return new SqlType(f.Is("@@SPID") ? "smallint" : "int");
        if (column != null && f.IsName && (e.Count == 1 || e.Count == 3 && e[1].Is(".") && e[2].IsName)) return column(e.Count == 3 ? f.Text : null, e[^1].Text);
        if (!whole) return column == null ? null : Arithmetic(e, column);
        var args = e.GetRange(2, e.Count - 3);
        switch (f.Upper)
        {
            case "SUM": case "AVG": case "MIN": case "MAX": case "ISNULL": case "COALESCE": case "ABS": case "ROUND":
            {
                var first = SplitTopLevel(args)[0];
                if (first.Count > 0 && first[0].IsAny("DISTINCT", "ALL")) first = first.Skip(1).ToList();
                var a = HintOf(first, column);
                if (a == null || !f.IsAny("SUM", "AVG")) return a;
                if (a.Name is "decimal" or "numeric" or "money" or "smallmoney") return new SqlType("numeric", 0, 38, f.Is("AVG") ? Math.Max(a.Scale, (byte)6) : a.Scale);
                return a.Name is "bit" or "tinyint" or "smallint" ? new SqlType("int") : a;
            }
            case "CAST": { int a = TopLevelIndex(args, x => x.Is("AS"), fromEnd: true); return a < 0 ? null : SqlType.Parse(Lexer.Original(args.Skip(a + 1))); }
            case "CONVERT": { int c = TopLevelIndex(args, x => x.Is(",")); return c < 0 ? null : SqlType.Parse(Lexer.Original(args.Take(c))); }
            case "TSQL_ADD": { var p = SplitTopLevel(args); return p.Count == 2 ? Arithmetic(p[0].Append(Op("+")).Concat(p[1]).ToList(), column) : null; }   // a + b as a view keeps it
            case "TSQL_CONVERT": return args.Count > 0 && args[0].Kind == K.String ? SqlType.Parse(args[0].Text) : null;   // a CAST/CONVERT as a view keeps it
            case "GETDATE": case "GETUTCDATE": case "DATEADD": return new SqlType("datetime");
            case "SYSDATETIME": return new SqlType("datetime2");
            case "COUNT": case "LEN": case "CHARINDEX": case "DATALENGTH": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY": case "ISNUMERIC": case "OBJECT_ID": case "DB_ID":
                return new SqlType("int");
            case "COUNT_BIG": return new SqlType("bigint");
            case "SCOPE_IDENTITY": return new SqlType("numeric", 0, 38, 0);
            case "NEWID": return new SqlType("uniqueidentifier");
            case "SERVERPROPERTY": case "DATABASEPROPERTYEX": case "DB_NAME": case "SUSER_SNAME": case "USER_NAME": case "DATENAME": return new SqlType("nvarchar", 128);
        }
        return null;
    }

    static readonly SqlType Null = new SqlType("int");   // NULL's type, which gives way to any other in a CASE or UNION
    static readonly string[] Precedence = { "binary", "varbinary", "char", "varchar", "nchar", "nvarchar", "uniqueidentifier", "image", "text", "ntext", "bit", "tinyint",
        "smallint", "int", "bigint", "smallmoney", "money", "decimal", "real", "float", "time", "date", "smalldatetime", "datetime", "datetime2" };

    /// <summary>The type of two CASE results or UNION parts, as SQL Server's precedence gives it: the higher type (NULL gives
    /// way), a decimal wide enough for both numbers' digits and scales, the longer string; unknown where either is.</summary>
    static SqlType Wider(SqlType a, SqlType b)
    {
        if (ReferenceEquals(a, Null) || ReferenceEquals(b, Null)) return ReferenceEquals(a, Null) ? b : a;
        if (a == null || b == null) return null;
        int Rank(SqlType x) => Array.IndexOf(Precedence, x.Name == "numeric" ? "decimal" : x.Name);
        var (low, high) = Rank(a) > Rank(b) ? (b, a) : (a, b);
        (int, int) Digits(SqlType x) => x.Name switch { "decimal" or "numeric" => (x.Precision - x.Scale, x.Scale), "money" => (15, 4), "smallmoney" => (6, 4), "bigint" => (19, 0), "int" => (10, 0), "smallint" => (5, 0), "tinyint" => (3, 0), _ => (1, 0) };
        if (high.Name is "decimal" or "numeric" && Rank(low) >= Array.IndexOf(Precedence, "bit"))
        {
            var (l, h) = (Digits(low), Digits(high));
            int scale = Math.Max(l.Item2, h.Item2);
            return new SqlType(high.Name, 0, (byte)Math.Min(38, Math.Max(l.Item1, h.Item1) + scale), (byte)scale);
        }
        return high.IsString && low.IsString || high.IsBinary && low.IsBinary ? new SqlType(high.Name) { Length = a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length) } : high;
    }

    /// <summary>+ - * / on numbers: float if a part is, else decimal(38, the largest scale; at least 6 for a division), else int.</summary>
    static SqlType Arithmetic(List<Tok> e, Func<string, string, SqlType> column)
    {
        var parts = new List<List<Tok>> { new List<Tok>() }; int depth = 0; bool divides = false;
        foreach (var x in e)
        {
            if (x.Is("(")) depth++; else if (x.Is(")")) depth--;
            if (depth == 0 && x.Kind == K.Op && x.IsAny("+", "-", "*", "/")) { divides |= x.Is("/"); parts.Add(new List<Tok>()); continue; }
            parts[^1].Add(x);
        }
        if (parts.Count < 2 || parts.Any(p => p.Count == 0)) return null;
        var types = parts.Select(p => p[0].Is("(") && MatchParen(p, 0) == p.Count - 1 ? HintOf(p.GetRange(1, p.Count - 2), column) : HintOf(p, column)).ToList();
        if (types.Any(t => t == null || t.Name is not ("tinyint" or "smallint" or "int" or "bigint" or "decimal" or "numeric" or "money" or "float" or "real"))) return null;
        if (types.Any(t => t.Name is "float" or "real")) return new SqlType("float");
        if (types.Any(t => t.Name is "decimal" or "numeric" or "money")) return new SqlType("numeric", 0, 38, (byte)Math.Max(types.Max(t => t.Scale), divides ? 6 : 0));
        return new SqlType(types.Any(t => t.Name == "bigint") ? "bigint" : "int");
    }

    /// <summary>'/' divides as on SQL Server: where a factor of its left operand (the * / % chain before it) or its right one is
    /// decimal, numeric, money or float (HintOf; from gives the declared types of a query's FROM tables), the left side is made a
    /// real (* 1.0), since SQLite keeps a whole decimal as an integer and divides integers as integers; int / int stays so.
    /// A subquery and each part of a UNION look their columns up in their own FROM tables first, then in the outer ones.</summary>
    public static List<Tok> Divisions(List<Tok> t, Func<List<Tok>, Func<string, string, SqlType>> from, Func<string, string, SqlType> outer = null)
    {
        if (!t.Any(x => x.Kind == K.Op && x.Is("/"))) return t;
        int set = TopLevelIndex(t, x => x.IsAny("UNION", "EXCEPT", "INTERSECT"));
        if (set > 0)
        {
            int next = set + (set + 1 < t.Count && t[set + 1].Is("ALL") ? 2 : 1);
            return Divisions(t.Take(set).ToList(), from, outer).Concat(t.GetRange(set, next - set)).Concat(Divisions(t.Skip(next).ToList(), from, outer)).ToList();
        }
        var own = from(t);
        Func<string, string, SqlType> column = (q, n) => own?.Invoke(q, n) ?? outer?.Invoke(q, n);
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("(") && i + 1 < t.Count && t[i + 1].Is("SELECT"))
            {
                int close = MatchParen(t, i);
                r.Add(t[i]); r.AddRange(Divisions(t.GetRange(i + 1, close - i - 1), from, column)); r.Add(t[close]); i = close; continue;
            }
            if (t[i].Kind == K.Op && t[i].Is("/") && Factors(t, i).Any(f => HintOf(f, column) is { Name: "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real" }))
                r.AddRange(new[] { Op("*"), new Tok(K.Number, "1.0") });
            r.Add(t[i]);
        }
        return r;
    }

    /// <summary>The factors of the division at t[at]: the one after it and those of the * / % chain before it, each a name,
    /// literal, variable, function call or group (a group as its content, less a sign); the chain stops at anything else.</summary>
    static List<List<Tok>> Factors(List<Tok> t, int at)
    {
        static bool Name(Tok x) => x.Kind == K.Quoted || x.Kind == K.Word && !Boundaries.Contains(x.Text);
        var factors = new List<List<Tok>>();
        void Add(int from, int to)
        {
            var f = t[from].Is("(") ? t.GetRange(from + 1, to - from - 1) : t.GetRange(from, to - from + 1);
            factors.Add(f.Count > 1 && f[0].Kind == K.Op && f[0].IsAny("-", "+") ? f.Skip(1).ToList() : f);   // (-x) is of x's type
        }
        int end = at + 1;
        if (end < t.Count && t[end].Is("(")) Add(at + 1, MatchParen(t, end));
        else if (end + 1 < t.Count && Name(t[end]) && t[end + 1].Is("(")) Add(at + 1, MatchParen(t, end + 1));
        else if (end < t.Count && (Name(t[end]) || t[end].Kind is K.Number or K.String or K.Var))
        {
            while (end + 2 < t.Count && t[end + 1].Is(".") && t[end + 2].IsName) end += 2;
            Add(at + 1, end);
        }
        for (int k = at - 1, last = k; k >= 0; k -= 2, last = k)
        {
            if (t[k].Is(")"))
            {
                for (int depth = 0; k >= 0; k--) if (t[k].Is(")")) depth++; else if (t[k].Is("(") && --depth == 0) break;
                if (k > 0 && Name(t[k - 1])) k--;
            }
            else if (Name(t[k])) { while (k >= 2 && t[k - 1].Is(".") && t[k - 2].IsName) k -= 2; }
            else if (t[k].Kind is not (K.Number or K.String or K.Var)) break;
            Add(k, last);
            if (k == 0 || t[k - 1].Kind != K.Op || !t[k - 1].IsAny("*", "/", "%")) break;
        }
        return factors;
    }

    public static List<List<Tok>> SplitTopLevel(List<Tok> t, string sep = ",")
    {
        var r = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        foreach (var x in t)
        {
            if (x.Is("(")) depth++; else if (x.Is(")")) depth--;
            if (depth == 0 && x.Is(sep)) { r.Add(cur); cur = new List<Tok>(); continue; }
            cur.Add(x);
        }
        r.Add(cur);
        return r;
    }
}
