/*
 * Describes one table reference from a FROM clause: optional join words, the table with its alias,
 * and an ON condition. Analyze separates these parts when the text contains the word Join, and
 * otherwise treats the whole text as the table and alias. The join type is derived from the join
 * words on first read and then cached, and the ON text is parsed into a WhereClause. TeigiTable
 * looks the table name up in the DataContext given by SetTeigi.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Common;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// テーブル情報
        /// </summary>
        public partial class SqlTable2
        {
            protected AppUtilities SqlUtil = AppStartup.Ui;
            private string joinStatementText = "";
            /// <summary>
            /// Null means the join type has not been derived yet; JoinType fills it from
            /// joinStatementText on first read.
            /// </summary>
            private TJoinType? cachedJoinType = null;
            private string onText;
            /// <summary>
            /// Set only by JoinOnConditionStr, so it stays null for tables without an ON condition.
            /// </summary>
            private WhereClause onClause = null;
            private string tableNamePart = "";
            private string databaseText = "";
            private string tableText;
            /// <summary>
            /// 提供情報
            /// </summary>
            private DataContext schema = null;

            private string aliasPart = "";
            public SqlTable2()
            {

            }
            public SqlTable2(string tablestr)
            {
                Analyze(tablestr);
            }
            public SqlTable2(string tablestr, DataContext teigi)
            {
                SetTeigi(teigi);
                Analyze(tablestr);
            }
            /// <summary>
            /// テーブル文字列を解析して情報を返す
            /// </summary>
            /// <param name="tablestr">テーブル名 | テーブル名 as テーブル表示名 </param>
            public void Analyze(string tablestr)
            {
                if (TextExtensions.isNull(tablestr))
                {
                    return;
                }
                // tableText is read right after this assignment for the join search.
                TableStr = tablestr;
                int jioare = SqlUtil.SQLSearchPos("Join", tableText, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);
                if (0 <= jioare)
                {
                    string kstr = "";
                    string onstr = "";
                    string joirstr = "";
                    string tbljoirstr = "";
                    // First splits at OnKeyword, leaving the condition in onstr. The part before
                    // it is then split at Join with OpDivideAfterKey, giving the join words and
                    // the table with its alias.
                    SqlUtil.DivideStrAtKeyStr(OnKeyword, tableText, out kstr, out onstr, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, TDivideStrOpt.OpExceptKey);
                    SqlUtil.DivideStrAtKeyStr("Join", kstr, out joirstr, out tbljoirstr, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, TDivideStrOpt.OpDivideAfterKey);
                    JoinStatmentStr = joirstr;                       
                    TableWithAliasStr = tbljoirstr;
                    // Goes through JoinOnConditionStr, which strips OnKeyword and builds onClause.
                    JoinOnStr = onstr;
                  
                }
                else
                {
                    TableWithAliasStr = tableText;
                 
                }
                // Reading JoinType here caches the join type derived from the join words just
                // stored.
                TJoinType joinType = this.JoinType;
            }
            /// <summary>
            /// 　ジョインの種類
            /// </summary>
            public TJoinType JoinType
            {
                get
                {
                    // Derived only once, so later changes to JoinStatmentStr do not change
                    // JoinType unless JoinType itself is assigned.
                    if (!cachedJoinType.HasValue)
                    {
                        // Compares case-insensitively by upper-casing both sides. Example: 'LEFT
                        // OUTER JOIN' matches 'Left Outer Join' and gives LeftJoin, and a bare
                        // 'Join' gives InnerJoin. An empty text, as for a table without a join, or
                        // any unmatched text gives Natural.
                        if (joinStatementText.ToUpper() == cLeftJoin.ToUpper() || joinStatementText.ToUpper()== "Left Outer Join".ToUpper())
                        {
                            cachedJoinType = TJoinType.LeftJoin;
                        }
                        else if (joinStatementText.ToUpper() == cRightJoin.ToUpper() || joinStatementText.ToUpper()=="Right Outer Join".ToUpper())
                        {
                            cachedJoinType = TJoinType.RightJoin;
                        }
                        else if (joinStatementText.ToUpper() == cFullJoin.ToUpper() || joinStatementText.ToUpper()=="Full Join".ToUpper())
                        {
                            cachedJoinType = TJoinType.FullJoin;
                        }
                        else if (joinStatementText.ToUpper() == cCrossJoin.ToUpper())
                        {
                            cachedJoinType = TJoinType.CrossJoin;
                        }
                        else if (joinStatementText.ToUpper() == cInnerJoin.ToUpper()  || joinStatementText.ToUpper()== "Join".ToUpper())
                        {
                            cachedJoinType = TJoinType.InnerJoin;
                        }
                        else
                        {
                            cachedJoinType = TJoinType.Natural;
                        }
                    }
                    return cachedJoinType.Value;
                }
                set
                {
                    cachedJoinType = value;
                    // Writes the matching join words back, and Natural clears them. Values outside
                    // the listed cases leave the text as it was.
                    switch (cachedJoinType)
                    {
                        case TJoinType.Natural:
                            joinStatementText = "";
                            break;
                        case TJoinType.InnerJoin:
                            joinStatementText = cInnerJoin;
                            break;
                        case TJoinType.LeftJoin:
                            joinStatementText = cLeftJoin;
                            break;
                        case TJoinType.RightJoin:
                            joinStatementText = cRightJoin;
                            break;
                        case TJoinType.FullJoin:
                            joinStatementText = cFullJoin;
                            break;
                        case TJoinType.CrossJoin:
                            joinStatementText = cCrossJoin;
                            break;
                    }
                }
            }
            /// <summary>
            /// ジョイン方法
            /// </summary>
            public string JoinStatmentStr
            {
                get
                {
                    return joinStatementText;
                }
                set
                {
                    string joinlr = value.Trim();
                    joinlr = SqlUtil.DelSQLSpc(joinlr);
                    joinStatementText = joinlr;
                }
            }

            /// <summary>
            /// 　ジョインの条件句。On (T1.HG = T2.HG) の形式
            /// </summary>
            public string JoinOnStr
            {
                get
                {
                    // onText is stored without the keyword; the On prefix is added via
                    // AddStrBefore on each read.
                    return SqlUtil.AddStrBefore("On ", onText);
                }
                set
                {
                    JoinOnConditionStr = value.Trim();
                }
            }
            /// <summary>
            /// 　ジョインの条件。T1.HG = T2.HG の形式
            /// </summary>
            public string JoinOnConditionStr
            {
                get
                {
                    return this.onText;
                }
                set
                {
                    // Accepts text with or without the leading OnKeyword, so 'On a.k = b.k' and
                    // 'a.k = b.k' store the same condition. Every assignment replaces onClause
                    // with a new WhereClause.
                    string cond = value.Trim();
                    cond = SqlUtil.DelSQLSpc(cond);
                    cond = SqlUtil.DelHeadStr(OnKeyword, cond);
                    onText = cond;
                    this.onClause = new WhereClause(cond);
                }
            }
            /// <summary>
            /// 　ジョインの条件
            /// </summary>
            public List<WhereCondition> JoinOnSqlConditions
            {
                get
                {
                    // Null until an ON condition has been assigned.
                    if (onClause == null)
                    {
                        return null;
                    }
                    if (onClause.TSqlConditions == null && !TextExtensions.isNull(this.onText))
                    {
                        onClause = new WhereClause(this.onText);
                    }
                    return onClause.TSqlConditions;
                }
            }

            /// <summary>
            /// テーブル名にジョインに関する情報をつけた文字列
            /// </summary>
            public string JoinStr
            {
                get
                {
                    // Combines the join words, the table text and the ON clause through
                    // BetweenAddStr with a space separator.
                    return SqlUtil.BetweenAddStr(" ", this.JoinStatmentStr, this.TableWithAliasStr, this.JoinOnStr);
                }
            }

            /// <summary>
            /// テーブル名（別名ではない）
            /// </summary>
            public string TableName
            {
                get
                {
                    return tableNamePart;
                }
                set
                {
                    string tbl = value.Trim();
                    string dbname, tablename;
                    // Divides at a dot outside brackets using OpGetLastPos and OpExceptKey. When a
                    // prefix comes back, it becomes DatabaseName and the rest becomes the table
                    // name. Otherwise the whole trimmed text is the name, and DatabaseName keeps
                    // its previous value.
                    SqlUtil.DivideStrAtKeyStr(".", tbl,out dbname,out tablename, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko, TSQLSearchPosOptions.OpGetLastPos }, TDivideStrOpt.OpExceptKey);
                    if (TextExtensions.isNotNull(dbname))
                    {
                        this.databaseText = dbname;
                        this.tableNamePart = tablename;
                    }
                    else
                    {
                        tableNamePart = tbl;
                    }
                }
            }

            public string DatabaseName
            {
                get
                {
                    return databaseText;
                }
                set
                {
                    databaseText = value;
                }
            }

            /// <summary>
            /// SQLTableに提供定義を設定する
            /// </summary>
            public void SetTeigi(DataContext teigi)
            {
                schema = teigi;
            }

            /// <summary>
            /// 提供テーブル文字列
            /// </summary>
            public TxTable TeigiTable
            {
                get
                {
                    if (schema == null)
                    {
                        return null;
                    }
                    // Looked up on every read by table name, not by alias; null when no schema was
                    // set.
                    return schema.GetTable(tableNamePart);
                }
            }

            /// <summary>
            /// 　テーブルの名前空間（別名）
            /// </summary>
            public string TableAliasName
            {
                get
                {
                    return aliasPart;
                }
                set
                {
                    // null must not be assigned, since Trim would throw.
                    aliasPart = value.Trim();
                }
            }
        }
    }
}
