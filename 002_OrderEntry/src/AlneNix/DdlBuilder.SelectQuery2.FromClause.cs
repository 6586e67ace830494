/*
 * Parses the text of a FROM clause into a list of SqlTable2 objects, each created with the
 * DataContext held at that moment. Each comma-separated item yields one table, plus one more for
 * every join inside it. The list is built by Analyze or lazily through SqlTables, and is exposed
 * as a list, as dictionaries keyed by upper-cased table name, and as schema table definitions.
 * SetTeigi must come before Analyze for new tables to get the schema; called later, it passes the
 * schema to the tables already parsed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

namespace AlneNix
{
    public partial class DdlBuilder
    {

        /// <summary>
        /// From情報
        /// </summary>
        public class FromClause
        {
            protected AppUtilities Util = AppStartup.Ui;
            private List<SqlTable2> tables = null;
            /// <summary>
            /// FroクエリStr
            /// </summary>
            private string fromText;
            /// <summary>
            /// FromStrからFromを除いた文字列
            /// </summary>
            private string clauseText;
            private DataContext schema = null;
            public FromClause()
            {
                //do nothing
            }
            public void SetTeigi(DataContext teigi)
            {
                schema = teigi;
                // Reading SqlTables here can trigger parsing of fromText. With no text the list
                // stays null and nothing is updated.
                if (this.SqlTables != null)
                {
                    foreach (DdlBuilder.SqlTable2 tbl in this.SqlTables)
                    {
                        tbl.SetTeigi(schema);
                    }
                }
            }
            public FromClause(string fromstr)
            {
                Analyze(fromstr);
            }
            public FromClause(string fromstr, DataContext teigi)
            {
                SetTeigi(teigi);
                Analyze(fromstr);
            }

            /// <summary>
            /// fromstrを解析する
            /// </summary>
            public void Analyze(string fromstr)
            {
                if (TextExtensions.isNull(fromstr))
                {
                    return;
                }
                // The FromStr setter also sets clauseText with the leading From removed, and the
                // split below works on that clause text.
                this.FromStr = fromstr;
                // Replaces any previous list, so re-analysis never appends to old tables.
                tables = new List<SqlTable2>();
                // Items are cut at commas via GetListSQLCutAtKugiri. An item without the word Join
                // becomes a single table.
                foreach (string tblstr in Util.GetListSQLCutAtKugiri(clauseText, ","))
                {
                    int joipos = Util.SQLSearchPos("Join", tblstr, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);
                    if (0 <= joipos)
                    {
                        string daijoistr = "";
                        string tmpstr = "";
                        string jjk = tblstr.Trim();
                        int pos3 = 0;
                        int pos4 = 0;
                        List<string> joistrlst = new List<string>() { "Left ", "Right ", "Full ", "Cross ", "Inner ","Join " };
                        do
                        {
                            // Finds the next join keyword from pos4 onward. The text before it
                            // becomes one table, and the rest, starting at that keyword, is
                            // searched again. Example: 'A a Left Join B b On a.k=b.k Inner Join C
                            // c On b.j=c.j' yields 'A a', then 'Left Join B b On a.k=b.k', then
                            // 'Inner Join C c On b.j=c.j'.
                            pos3 = Util.SQLListSearchPos(joistrlst, jjk, pos4, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, out daijoistr);
                            if (0 <= pos3)
                            {
                                tmpstr = TextExtensions.SubstringPos(jjk, 0, pos3 - 1);
                                tables.Add(new SqlTable2(tmpstr, schema));
                                jjk = TextExtensions.SubstringPos(jjk, pos3, jjk.Length).Trim();
                                // The next search starts one character into the current Join word,
                                // so neither the keyword that begins jjk (Left, Inner and so on)
                                // nor its own Join is found again.
                                pos4 = Util.SQLSearchPos("Join", jjk, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);
                                pos4 = pos4 + 1;

                            }
                            else if (TextExtensions.isNotNull(jjk))
                            {
                                this.tables.Add(new SqlTable2(jjk, schema));
                            }
                            if (0 > pos3)
                            {
                                break;
                            }
                        } while (TextExtensions.isNotNull(jjk));
                    }
                    else
                    {
                        this.tables.Add(new SqlTable2(tblstr, schema));
                    }
                }
            }

            /// <summary>
            /// フィールド情報をクリアする
            /// </summary>
            public void Clear()
            {
                // Uses reflection to set every non-public instance field that holds a string to an
                // empty string. Fields holding null fail the is-string test and stay null, and the
                // schema is kept.
                foreach (System.Reflection.FieldInfo f in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                {
                    if (f.GetValue(this) is string)
                    {
                        string val = (string)f.GetValue(this);
                        val = "";
                        f.SetValue(this, val);
                    }
                }
                // The list is emptied, not nulled, so SqlTables returns an empty list instead of
                // re-parsing until Analyze runs again.
                if (this.tables != null)
                {
                    this.tables.Clear();
                }
            }

            /// <summary>
            /// テーブルのリストを取得する
            /// </summary>
            public List<SqlTable2> SqlTables
            {
                get
                {
                    // Parses on first read; if fromText is empty, the list stays null.
                    if (tables == null)
                    {
                        Analyze(fromText);
                    }
                    return tables;
                }
            }

            /// <summary>
            /// テーブルのリストを取得する
            /// </summary>
            public Dictionary<string, SqlTable2> SqlTablesDict
            {
                get
                {
                    // Keys are upper-cased table names, not aliases. With repeated names, as in a
                    // self-join, only the first table is kept.
                    Dictionary<string, SqlTable2> dict = new Dictionary<string, SqlTable2>();
                    foreach (SqlTable2 tbl in this.SqlTables)
                    {
                        if (!dict.ContainsKey(tbl.TableName.ToUpper()))
                        {
                            dict.Add(tbl.TableName.ToUpper(), tbl);
                        }
                    }
                    return dict;
                }
            }
            /// <summary>
            /// テーブルのリストを取得する
            /// </summary>
            public List<TxTable> TeigiTables
            {
                get
                {
                    
                    List<TxTable> tableList = new List<TxTable>();
                    // Reads SqlTables so the tables are parsed on first use; entries are null for
                    // tables outside the schema.
                    foreach (SqlTable2 tbl in this.SqlTables ?? new List<SqlTable2>())
                    {
                        tableList.Add(tbl.TeigiTable);
                    }
                    return tableList;
                }
            }

            /// <summary>
            /// テーブルのリストを取得する
            /// </summary>
            public Dictionary<string, TxTable> TeigiTablesDict
            {
                get
                {
                    Dictionary<string, TxTable> dict = new Dictionary<string, TxTable>();
                    foreach (SqlTable2 tbl in this.SqlTables ?? new List<SqlTable2>())
                    {
                        if (!dict.ContainsKey(tbl.TableName.ToUpper()))
                        {
                            // Values are null for tables missing from the schema, and for all
                            // tables when no schema was set.
                            dict.Add(tbl.TableName.ToUpper(), tbl.TeigiTable);
                        }
                    }
                    return dict;
                }
            }
            /// <summary>
            /// FromクエリStr
            /// </summary>
            public string FromStr
            {
                get
                {
                    // Rebuilt from the clause text with a From prefix when only FromClauseStr was
                    // set.
                    if (TextExtensions.isNull(fromText))
                    {
                        fromText = Util.AddStrBefore("From ", this.clauseText);
                    }
                    return fromText;
                }
                set
                {
                    string fmstr = value.Trim();
                    fmstr = Util.DelSQLSpc(fmstr);
                    fromText = fmstr;
                    // Stores the full text, and through FromClauseStr also the text without its
                    // leading cFrom.
                    FromClauseStr = fmstr;
                }
            }
            /// <summary>
            /// FromStrからFromを除いた文字列
            /// </summary>
            public string FromClauseStr
            {
                get
                {
                    return clauseText;
                }
                set
                {
                    string fmstr = value.Trim();
                    fmstr = Util.DelSQLSpc(fmstr);
                    fmstr = Util.DelHeadStr(cFrom, fmstr);
                    clauseText = fmstr;
                }
            }
        }

    }
}
