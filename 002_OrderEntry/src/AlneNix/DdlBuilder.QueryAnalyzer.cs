using System;
using System.Collections.Generic;
using System.Text;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// SQL文の分析と、DBの種類に合わせた書き換え
        /// Analyze breaks a SELECT into its parts (SelectQuery, Select, From, Where). The other
        /// members take a statement written with table aliases and correlated subqueries, which
        /// Oracle, PostgreSQL and DB2 accept as written, and rewrite it into the form that SQL
        /// Server needs (the alias goes after UPDATE or DELETE and the table moves to a FROM).
        /// </summary>
        public class QueryAnalyzer
        {
            private DdlBuilder sql;

            /// <summary>The SELECT last given to Analyze.</summary>
            public SelectQuery2 SelectQuery;

            public SelectClause Select { get { return SelectQuery == null ? null : SelectQuery.Select; } }
            public FromClause From { get { return SelectQuery == null ? null : SelectQuery.From; } }
            public WhereClause Where { get { return SelectQuery == null ? null : SelectQuery.Where; } }

            public void SetSql(DdlBuilder Sql)
            {
                sql = Sql;
            }

            private TDBType DBType
            {
                get { return (sql == null || sql.Info == null) ? TDBType.UnKnownDBType : sql.Info.DBType; }
            }

            /// <summary>
            /// Analyses a SELECT against the table definitions, so Select.TeigiFieldsDict gives
            /// the definition of each selected field.
            /// </summary>
            public void Analyze(string querystr)
            {
                SelectQuery = new SelectQuery2(sql, querystr, AppStartup.Teigi);
            }

            /// <summary>
            /// "update T a set ... [where ...]" becomes "update a set ... from T a [where ...]" on SQL
            /// Server. A statement without an alias, and every other database, is returned as it
            /// came.
            /// </summary>
            public string ReSetUpdateBetu(string UpdateStr)
            {
                string table, alias, rest;
                if (DBType != TDBType.MSSQLType || !SplitTarget(UpdateStr, cUpdate, "set", out table, out alias, out rest) || alias.Length == 0)
                {
                    return UpdateStr;
                }
                string setPart = rest;
                string wherePart = "";
                int w = FindTopLevelWord(rest, cWhere, 0);
                if (w >= 0)
                {
                    setPart = rest.Substring(0, w).TrimEnd();
                    wherePart = " " + rest.Substring(w);
                }
                return "update " + alias + " " + setPart + " from " + table + " " + alias + wherePart;
            }

            /// <summary>
            /// "delete from T a [where ...]" becomes "delete a from T a [where ...]" on SQL Server.
            /// A statement without an alias, and every other database, is returned as it came.
            /// </summary>
            public string ReMakeDeleteStr(string DeleteStr)
            {
                string body = DeleteStr.Trim();
                int d = FindTopLevelWord(body, cDelete, 0);
                if (DBType != TDBType.MSSQLType || d != 0)
                {
                    return DeleteStr;
                }
                int f = FindTopLevelWord(body, cFrom, d + cDelete.Length);
                if (f < 0 || body.Substring(d + cDelete.Length, f - d - cDelete.Length).Trim().Length > 0)
                {
                    return DeleteStr;
                }
                string table, alias, rest;
                if (!SplitTarget(body.Substring(f), cFrom, cWhere, out table, out alias, out rest) || alias.Length == 0)
                {
                    return DeleteStr;
                }
                return "delete " + alias + " from " + table + " " + alias + (rest.Length > 0 ? " " + rest : "");
            }

            /// <summary>
            /// Updates the columns of SetStr ("Set(A,B)") of the rows of UpdateStr ("update T a")
            /// that WhereStr selects, from the matching values of SubQuery: either plain values
            /// ("-1") or a SELECT whose list gives one value per column. JoinStr is added to the
            /// SELECT's own condition to tie its rows to the updated row. Each column gets a
            /// correlated scalar subquery, and with a JoinStr only rows that have a matching row
            /// are updated. Example on SQL Server: ("update D d", "Set(NAME)",
            /// "(select s.BNAME from S s)", "s.BUMO=d.VENDOR", "where d.VENDOR is not null")
            /// gives "update d set NAME=(select s.BNAME from S s where s.BUMO=d.VENDOR) from D d
            /// where (d.VENDOR is not null) and exists(select * from S s where s.BUMO=d.VENDOR)". The last argument is taken in the callers' form only;
            /// every caller passes false and runs the statement without INPUTDATE.
            /// </summary>
            public string UpdateBySubQuery(string UpdateStr, string SetStr, string SubQuery, string JoinStr, string WhereStr = "", bool SetInputDate = false)
            {
                string table, alias, rest;
                if (!SplitTarget(UpdateStr + " set", cUpdate, "set", out table, out alias, out rest))
                {
                    return UpdateStr + " " + SetStr + "=" + Parenthesize(SubQuery) + " " + WhereStr;
                }

                List<string> columns = SplitTopLevel(Unparenthesize(StripLeadingWord(SetStr.Trim(), "set")), ',');
                string sub = Unparenthesize(SubQuery.Trim());
                List<string> setList = new List<string>();
                string matchTail = "";
                int s = FindTopLevelWord(sub, cSelect, 0);
                if (s != 0)
                {
                    // Plain values, one per column.
                    List<string> values = SplitTopLevel(sub, ',');
                    for (int i = 0; i < columns.Count; i++)
                    {
                        setList.Add(columns[i] + "=" + (i < values.Count ? values[i] : "null"));
                    }
                }
                else
                {
                    int f = FindTopLevelWord(sub, cFrom, cSelect.Length);
                    List<string> items = SplitTopLevel(f < 0 ? sub.Substring(cSelect.Length) : sub.Substring(cSelect.Length, f - cSelect.Length), ',');
                    string tail = f < 0 ? "" : sub.Substring(f).Trim();
                    if (TextExtensions.isNotNull(JoinStr))
                    {
                        int w = FindTopLevelWord(tail, cWhere, 0);
                        if (w >= 0)
                        {
                            tail = tail.Substring(0, w + cWhere.Length) + " (" + tail.Substring(w + cWhere.Length).Trim() + ") and (" + JoinStr + ")";
                        }
                        else
                        {
                            tail = tail + " where " + JoinStr;
                        }
                    }
                    if (TextExtensions.isNotNull(JoinStr))
                    {
                        matchTail = tail;
                    }
                    for (int i = 0; i < columns.Count && i < items.Count; i++)
                    {
                        setList.Add(columns[i] + "=(select " + DropAlias(items[i]) + " " + tail + ")");
                    }
                }

                string where = WhereStr == null ? "" : WhereStr.Trim();
                if (where.Length > 0 && FindTopLevelWord(where, cWhere, 0) != 0)
                {
                    where = "where " + where;
                }
                if (matchTail.Length > 0)
                {
                    // Only rows that have a matching row are updated; the others keep their values.
                    string exists = "exists(select * " + matchTail + ")";
                    where = where.Length > 0 ? "where (" + where.Substring(cWhere.Length).Trim() + ") and " + exists : "where " + exists;
                }
                string setText = "set " + string.Join(",", setList.ToArray());
                if (DBType == TDBType.MSSQLType && alias.Length > 0)
                {
                    return "update " + alias + " " + setText + " from " + table + " " + alias + (where.Length > 0 ? " " + where : "");
                }
                return "update " + table + (alias.Length > 0 ? " " + alias : "") + " " + setText + (where.Length > 0 ? " " + where : "");
            }

            /// <summary>
            /// Limits a SELECT to its first RowCount rows, after its ORDER BY: "top n" on SQL
            /// Server, ROWNUM over the ordered query on Oracle, LIMIT on PostgreSQL, FETCH FIRST on
            /// DB2.
            /// </summary>
            public string MakeLimitRowCount(string SelectStr, int RowCount)
            {
                string q = SelectStr.Trim();
                switch (DBType)
                {
                    case TDBType.OracleType:
                        return "select * from (" + q + ") where rownum<=" + RowCount.ToString();
                    case TDBType.PostgreSQLType:
                        return q + " limit " + RowCount.ToString();
                    case TDBType.DB2Type:
                        return q + " fetch first " + RowCount.ToString() + " rows only";
                    default:
                        int s = FindTopLevelWord(q, cSelect, 0);
                        if (s < 0)
                        {
                            return q;
                        }
                        int at = s + cSelect.Length;
                        int dst = FindTopLevelWord(q, "distinct", at);
                        if (dst >= 0 && q.Substring(at, dst - at).Trim().Length == 0)
                        {
                            at = dst + "distinct".Length;
                        }
                        return q.Substring(0, at) + " top " + RowCount.ToString() + q.Substring(at);
                }
            }

            /// <summary>
            /// " order by " + OrderByFields, where the fields named in NullFields sort their nulls
            /// as SQL Server does (below every value): on Oracle, PostgreSQL and DB2, where nulls
            /// sort above every value, those fields get NULLS FIRST when ascending and NULLS LAST
            /// when descending.
            /// </summary>
            public string MakeOrderByStrWithNullFields(string OrderByFields, string NullFields)
            {
                List<string> items = SplitTopLevel(OrderByFields, ',');
                if (DBType == TDBType.OracleType || DBType == TDBType.PostgreSQLType || DBType == TDBType.DB2Type)
                {
                    HashSet<string> nullFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string f in SplitTopLevel(NullFields, ','))
                    {
                        nullFields.Add(f.Trim());
                    }
                    for (int i = 0; i < items.Count; i++)
                    {
                        string[] parts = items[i].Trim().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 0 || !nullFields.Contains(parts[0]))
                        {
                            continue;
                        }
                        bool desc = parts.Length > 1 && string.Equals(parts[1], "desc", StringComparison.OrdinalIgnoreCase);
                        items[i] = items[i].Trim() + (desc ? " NULLS LAST" : " NULLS FIRST");
                    }
                }
                return " order by " + string.Join(",", items.ToArray());
            }

            // "<keyword> T [a] <rest>" -> T, a, rest (rest starts at endWord when present).
            private static bool SplitTarget(string statement, string keyword, string endWord, out string table, out string alias, out string rest)
            {
                table = ""; alias = ""; rest = "";
                string body = statement.Trim();
                if (FindTopLevelWord(body, keyword, 0) != 0)
                {
                    return false;
                }
                int start = keyword.Length;
                int end = FindTopLevelWord(body, endWord, start);
                string target = (end < 0 ? body.Substring(start) : body.Substring(start, end - start)).Trim();
                string[] names = target.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length == 0 || names.Length > 3 || (names.Length == 3 && !string.Equals(names[1], "as", StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }
                table = names[0];
                alias = names[names.Length - 1] == table ? "" : names[names.Length - 1];
                rest = end < 0 ? "" : body.Substring(end).Trim();
                return true;
            }

            // Position of word (case-insensitive, whole word) outside quotes and parentheses.
            private static int FindTopLevelWord(string text, string word, int from)
            {
                int depth = 0;
                bool quoted = false;
                for (int i = Math.Max(0, from); i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '\'') { quoted = !quoted; continue; }
                    if (quoted) continue;
                    if (c == '(') { depth++; continue; }
                    if (c == ')') { depth--; continue; }
                    if (depth == 0 && i + word.Length <= text.Length
                        && string.Compare(text, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                        && (i == 0 || !IsWordChar(text[i - 1]))
                        && (i + word.Length == text.Length || !IsWordChar(text[i + word.Length])))
                    {
                        return i;
                    }
                }
                return -1;
            }

            private static bool IsWordChar(char c)
            {
                return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '#' || c == '$';
            }

            private static List<string> SplitTopLevel(string text, char separator)
            {
                List<string> list = new List<string>();
                if (text == null)
                {
                    return list;
                }
                int depth = 0, start = 0;
                bool quoted = false;
                for (int i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '\'') quoted = !quoted;
                    else if (!quoted && c == '(') depth++;
                    else if (!quoted && c == ')') depth--;
                    else if (!quoted && depth == 0 && c == separator)
                    {
                        list.Add(text.Substring(start, i - start).Trim());
                        start = i + 1;
                    }
                }
                string last = text.Substring(start).Trim();
                if (last.Length > 0 || list.Count > 0)
                {
                    list.Add(last);
                }
                return list;
            }

            // "(x)" -> "x" when the parentheses enclose the whole text.
            private static string Unparenthesize(string text)
            {
                string t = text.Trim();
                while (t.StartsWith("(") && t.EndsWith(")"))
                {
                    int depth = 0;
                    bool whole = true;
                    for (int i = 0; i < t.Length - 1; i++)
                    {
                        if (t[i] == '(') depth++;
                        else if (t[i] == ')') depth--;
                        if (depth == 0) { whole = false; break; }
                    }
                    if (!whole) break;
                    t = t.Substring(1, t.Length - 2).Trim();
                }
                return t;
            }

            private static string Parenthesize(string text)
            {
                return "(" + Unparenthesize(text) + ")";
            }

            private static string StripLeadingWord(string text, string word)
            {
                return FindTopLevelWord(text, word, 0) == 0 ? text.Substring(word.Length).Trim() : text;
            }

            // "expr as NAME" -> "expr"
            private static string DropAlias(string item)
            {
                int a = FindTopLevelWord(item, "as", 0);
                if (a > 0)
                {
                    return item.Substring(0, a).Trim();
                }
                return item.Trim();
            }
        }
    }
}
