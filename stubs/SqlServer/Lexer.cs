// T-SQL tokens for the SQL Server stand-in: splits a batch into tokens and statements, and writes tokens back out as SQLite text.
using System.Text;

namespace SqlServerStandIn;

enum K { Word, Quoted, String, Number, Var, Op, Blob }

/// <summary>One token. Word: keyword or plain name (also #temp, @@global). Quoted: [name] or "name" (Text is the bare name). String: the literal's value. Var: @name.</summary>
record Tok(K Kind, string Text, bool Unicode = false)
{
    public bool Is(string word) => (Kind == K.Word || Kind == K.Op) && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] words) => words.Any(Is);
    public bool IsName => Kind is K.Word or K.Quoted;
    public string Upper => Text.ToUpperInvariant();

    /// <summary>The token as SQLite reads it.</summary>
    public string Render() => Kind switch
    {
        K.Quoted => "\"" + Text.Replace("\"", "\"\"") + "\"",
        K.String => "'" + Text.Replace("'", "''") + "'",
        K.Word when Text.StartsWith('#') => "\"" + Text + "\"",
        K.Blob => "X'" + Text + "'",
        K.Var => Text.ToLowerInvariant(),   // T-SQL variable names ignore case (as the _CI_ collation does); SQLite's do not
        _ => Text
    };
    public override string ToString() => Kind == K.String ? (Unicode ? "N'" : "'") + Text.Replace("'", "''") + "'" : Kind == K.Quoted ? "[" + Text + "]" : Text;
}

static class Lexer
{
    public static List<Tok> Tokenize(string sql)
    {
        var list = new List<Tok>(); int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
            // An unclosed block comment ends silently at the end of the batch, whereas SQL Server
            // rejects the batch with error 113 (missing end comment mark).
            if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int depth = 0; do { if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; } else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; } else i++; } while (i < n && depth > 0); continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
            {
                bool unicode = c != '\''; if (unicode) i++;
                var sb = new StringBuilder(); i++;
                while (true)
                {
                    if (i >= n) throw new TdsError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                    if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(sql[i++]);
                }
                list.Add(new Tok(K.String, sb.ToString(), unicode)); continue;
            }
            // Text in double quotes is always read as a name. SQL Server does that only with
            // QUOTED_IDENTIFIER ON; with it OFF, it reads the text as a string literal.
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                while (i < n) { if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } break; } sb.Append(sql[i++]); }
                // An unclosed bracketed or double-quoted name runs to the end of the batch without
                // error, whereas SQL Server rejects the batch.
                i++; list.Add(new Tok(K.Quoted, sb.ToString())); continue;
            }
            if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
            {
                int s = i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++;
                list.Add(new Tok(K.Blob, sql[s..i])); continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
            {
                int s = i; while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2])))) { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                list.Add(new Tok(K.Number, sql[s..i])); continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#' || c == '@' || c > 127)
            {
                int s = i; i++;
                while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '@' || sql[i] == '$' || (sql[i] > 127 && !char.IsWhiteSpace(sql[i])))) i++;
                string w = sql[s..i];
                list.Add(new Tok(w.StartsWith('@') && !w.StartsWith("@@") ? K.Var : K.Word, w)); continue;
            }
            string two = i + 1 < n ? sql.Substring(i, 2) : "";
            if (two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "||" or "+=" or "-=" or "*=" or "/=") { list.Add(new Tok(K.Op, two)); i += 2; continue; }
            list.Add(new Tok(K.Op, c.ToString())); i++;
        }
        return list;
    }

    static readonly string[] StatementStarts = { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "SET", "DECLARE", "BEGIN", "COMMIT",
        "ROLLBACK", "SAVE", "USE", "TRUNCATE", "EXEC", "EXECUTE", "PRINT", "IF", "WITH", "GO", "MERGE", "GRANT", "DENY", "REVOKE", "RAISERROR", "RETURN", "WHILE" };

    /// <summary>Splits a batch into statements: at ';' and where a statement keyword starts a new statement at the outer level.</summary>
    public static List<List<Tok>> SplitStatements(List<Tok> tokens)
    {
        var result = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        foreach (var t in tokens)
        {
            if (t.Is("(")) depth++; else if (t.Is(")")) depth--;
            if (depth == 0 && t.Is(";")) { if (cur.Count > 0) result.Add(cur); cur = new List<Tok>(); continue; }
            if (depth == 0 && cur.Count > 0 && t.Kind == K.Word && StatementStarts.Contains(t.Upper) && StartsNew(cur, t)) { result.Add(cur); cur = new List<Tok>(); }
            cur.Add(t);
        }
        if (cur.Count > 0) result.Add(cur);
        return result;
    }

    static bool StartsNew(List<Tok> cur, Tok t)
    {
        var first = cur[0]; var prev = cur[^1];
        if (first.Is("IF") || first.Is("WHILE")) return false;                 // IF cond statement: the executor splits it
        if (prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "(", "ON", "NOT", "EXISTS", "THEN", "ELSE", "BEGIN", "WITH")) return false;
        if (prev.Is("TRANSACTION") || prev.Is("TRAN")) return true;
        switch (t.Upper)
        {
            case "SELECT":
                if (prev.Is(")") && InCommonTableExpressions(cur)) return false;
                if (first.IsAny("INSERT", "WITH") && !cur.Skip(1).Any(x => x.Is("SELECT") || x.Is("VALUES"))) return false;
                return true;
            case "SET":
                return !first.IsAny("UPDATE", "ALTER") && !(first.Is("WITH") && cur.Any(x => x.Is("UPDATE")));   // WITH ... UPDATE t SET
            case "WITH":
                return !first.IsAny("SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "MERGE", "SET") && !prev.Is(")");
            case "BEGIN": case "COMMIT": case "ROLLBACK": case "SAVE":
                return !(first.IsAny("BEGIN", "COMMIT", "ROLLBACK", "SAVE") && cur.Count == 1);
            case "UPDATE": case "DELETE": case "INSERT":
                if (prev.Is(")") && InCommonTableExpressions(cur)) return false;   // WITH a AS (...) UPDATE ...
                return !prev.Is("ON") && !prev.Is("FOR") && !prev.Is(",");
            case "DROP": case "ALTER": return !first.Is("ALTER");   // ALTER TABLE t DROP ... / ALTER COLUMN ...
            case "GO": return true;
            default: return true;
        }
    }

    /// <summary>WITH a AS (...), b AS (...) at the outer level (first, or after CREATE VIEW v AS) not yet followed by its SELECT (or UPDATE, DELETE, INSERT).</summary>
    static bool InCommonTableExpressions(List<Tok> cur)
    {
        int depth = 0; bool open = false;
        for (int i = 0; i < cur.Count; i++)
        {
            var x = cur[i];
            if (x.Is("(")) depth++; else if (x.Is(")")) depth--;
            else if (depth == 0 && x.Is("WITH") && i + 1 < cur.Count && !cur[i + 1].Is("(")) open = true;   // not the table hint WITH (...)
            else if (depth == 0 && x.Is("SELECT")) open = false;
        }
        return open;
    }

    public static string Render(IEnumerable<Tok> tokens) => string.Join(" ", tokens.Select(t => t.Render()));
    public static string Original(IEnumerable<Tok> tokens) => string.Join(" ", tokens.Select(t => t.ToString()));
}
