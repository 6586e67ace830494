/*
 * Represents a parsed SQL statement built from its text. QueryBase keeps the statement text, the
 * owning DdlBuilder and an optional DataContext schema. It classifies the statement lazily through
 * SQL.Lib.GetTSQLQueryType and caches both the type and the leading keyword. SelectQuery2 splits
 * the text into clause strings whenever QueryStr is set, then builds SelectClause, FromClause and
 * WhereClause objects and links each selected field to its table and schema field definition; the
 * FROM clause has to be analyzed before the SELECT clause for that linking to find anything.
 * InsertQuery2, UpdateQuery2 and DeleteQuery2 only keep the text and report a fixed keyword.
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
        /// 検索情報
        /// </summary>
        public partial class QueryBase
        {
            /// <summary>
            /// Owning builder: its Lib classifies the statement, and its Get...Str methods cut the
            /// clause texts out of the whole query.
            /// </summary>
            protected DdlBuilder SQL;
            protected string _queryStr;
            protected DataContext _teigi;
            /// <summary>
            /// keyword and cachedQueryType are filled together by one GetTSQLQueryType call, made
            /// by whichever of Keyword or SQLQueryType is read first. They stay empty until then.
            /// </summary>
            protected string keyword;
            protected TSQLQueryType? cachedQueryType;

            /// <summary>
            /// The constructor calls the virtual SetTeigi, so a subclass override runs before the
            /// subclass constructor body. SelectQuery2's override therefore sees From still null.
            /// </summary>
            public QueryBase(DdlBuilder Sql, string querystr, DataContext teigi = null)
            {
                SQL = Sql;
                _queryStr = querystr;
                SetTeigi(teigi);
            }
            /// <summary>
            /// Stores the schema used to resolve table and field definitions. Subclasses extend
            /// this to pass the schema on to their clause objects.
            /// </summary>
            public virtual void SetTeigi(DataContext teigi)
            {
                _teigi = teigi;
            }
            public virtual string Keyword
            {
                get
                {
                    {
                        // Parses only while no keyword is cached and there is text. The out
                        // parameter stores the keyword, and the returned type is cached for
                        // SQLQueryType as well.
                        if (TextExtensions.isNull(this.keyword) & (!TextExtensions.isNull(this._queryStr)))
                        {
                            this.cachedQueryType = new TSQLQueryType?(this.SQL.Lib.GetTSQLQueryType(this._queryStr, out this.keyword));
                        }
                        return this.keyword;
                    }
                }
            }
            /// <summary>
            /// Falls back to UnKnowType when nothing could be classified.
            /// </summary>
            public TSQLQueryType SQLQueryType
            {
                get
                {
                    TSQLQueryType tSQL = TSQLQueryType.UnKnowType;
                    // Classifies once and then reuses the cached value. With no query text nothing
                    // is cached and UnKnowType is returned, so text assigned later still gets
                    // classified.
                    if (!this.cachedQueryType.HasValue & !TextExtensions.isNull(this._queryStr))
                    {
                        this.cachedQueryType = new TSQLQueryType?(this.SQL.Lib.GetTSQLQueryType(this._queryStr, out this.keyword));
                    }
                    if (this.cachedQueryType.HasValue)
                    {
                        tSQL = cachedQueryType.Value;
                    }
                    return tSQL;
                }
            }

            /// <summary>
            /// _queryStrの解析
            /// </summary>
            public virtual void Analyze()
            {
                // In QueryBase this ends in the empty Analyze(string), so nothing is parsed unless
                // a subclass overrides it.
                Analyze(this._queryStr);
            }
            /// <summary>
            /// querystrの解析
            /// </summary>
            public virtual void Analyze(string querystr)
            {
            }


            /// <summary>
            /// In QueryBase this is a plain store. It does not reset keyword or cachedQueryType, so
            /// a changed text keeps the earlier classification.
            /// </summary>
            public virtual string QueryStr
            {
                get
                {
                    return _queryStr;
                }
                set
                {
                    _queryStr = value;
                }
            }
        }


        //======================Select
        /// <summary>
        /// SELECT文による検索情報
        /// </summary>
        public class SelectQuery2 : QueryBase
        {
            /// <summary>
            /// SELECT文に指定されたフィールド
            /// </summary>
            public SelectClause Select = null;
            /// <summary>
            /// FROM文に指定されたテーブル
            /// </summary>
            public FromClause From = null;
            /// <summary>
            /// WHERE文に指定された条件
            /// </summary>
            public WhereClause Where = null;
            /// <summary>
            /// _withstr and the clause texts below are all filled by the QueryStr setter. The lazy
            /// getters only extract a clause when its text is still empty.
            /// </summary>
            public string _withstr;
            private string selectText;
            private string fromText;
            private string whereText;
            private string groupByText;
            private string havingText;
            private string setOperatorsText;
            private string orderByText;
            /// <summary>
            /// Receives the out value of the last extraction call in the QueryStr setter.
            /// </summary>
            private string tailText;
            private AppUtilities sqlUtil = AppStartup.Ui;

            /// <summary>
            /// Analyze runs the overridden QueryStr setter, so the clause texts exist before the
            /// clause objects are built from them.
            /// </summary>
            public SelectQuery2(DdlBuilder Sql, string querystr)
                : base(Sql, querystr)
            {
                Analyze(querystr);
            }
            public SelectQuery2(DdlBuilder Sql, string querystr, DataContext teigi)
                : base(Sql, querystr, teigi)
            {
                Analyze(querystr);
            }

            /// <summary>
            /// While the base constructor runs this override, From is still null, so the check
            /// limits it to storing _teigi. AnalyzeFrom later hands _teigi to the new FromClause.
            /// </summary>
            public override void SetTeigi(DataContext teigi)
            {
                base.SetTeigi(teigi);
                if (From != null)
                {
                    From.SetTeigi(teigi);
                }
            }
            /// <summary>
            /// QueryStr comes first, so that selectText, fromText and whereText get split out. FROM
            /// is then analyzed before SELECT because AnalyzeSelect ends in SetTeigiField, which
            /// matches fields against From.SqlTables. WHERE is parsed last and links nothing.
            /// </summary>
            public override void Analyze(string querystr)
            {
                QueryStr = querystr;           
                AnalyzeFrom();
                AnalyzeSelect();
                AnalyzeWhere();
            }


            /// <summary>
            /// SelectStrの解析
            /// </summary>
            public void AnalyzeSelect()
            {
                // An existing SelectClause is cleared and reused rather than replaced, so outside
                // references to Select stay valid across re-analysis.
                if (Select == null)
                {
                    Select = new SelectClause(); ;
                }
                else
                {
                    Select.Clear();
                }
                // Fields are linked to schema definitions only when there is select text. An empty
                // text leaves Select cleared with no fields.
                if (!TextExtensions.isNull(this.selectText))
                {
                    Select.Analyze(this.selectText);
                    SetTeigiField();
                }
            }
            /// <summary>
            /// FromStrの解析
            /// </summary>
            public void AnalyzeFrom()
            {
                if (From == null)
                {
                    From = new FromClause();
                }
                else
                {
                    From.Clear();
                }
                // The schema must reach From before Analyze, because each SqlTable2 is constructed
                // with the schema the FromClause holds at that moment.
                if (_teigi != null)
                {
                    From.SetTeigi(_teigi);
                }
                if (!TextExtensions.isNull(this.fromText))
                {
                    From.Analyze(this.fromText);
                }
            }
            /// <summary>
            /// WhereStrの解析
            /// </summary>
            public void AnalyzeWhere()
            {
                if (Where == null)
                {
                    Where = new WhereClause();
                }
                else
                {
                    Where.Clear();
                }
                if (!TextExtensions.isNull(this.whereText))
                {
                    Where.Analyze(this.whereText);
                }
            }
            /// <summary>
            /// フィールドにテーブルをセットする
            /// </summary>
            public void SetTeigiField()
            {
                // Linking needs both parsed tables and parsed fields; otherwise TeigiField stays
                // null on every field.
                if ((From != null) && 0 < From.SqlTables.Count)
                {
                    if (Select != null && 0 < Select.SqlFields.Count)
                    {
                        // Uses an index loop because a '*' entry is replaced in place by several
                        // entries, and i is then moved past them.
                        for (int i = 0; i < Select.SqlFields.Count; i++)
                        {
                            DdlBuilder.FieldRef fld = Select.SqlFields[i];
                            foreach (DdlBuilder.SqlTable2 tbl in From.SqlTables)
                            {
                                // Tables not found in the schema (TeigiTable null) are never
                                // matched.
                                if (tbl.TeigiTable != null)
                                {
                                    // A field matches a table when its qualifier equals the
                                    // table's alias. It also matches when it has no qualifier and
                                    // FROM holds exactly one table, so unqualified fields in a
                                    // multi-table query stay unlinked.
                                    if ((TextExtensions.isNotNull(fld.TableAliasName) && fld.TableAliasName == tbl.TableAliasName) || (TextExtensions.isNull(fld.TableAliasName) && From.SqlTables.Count == 1))
                                    {
                                        // Expands '*' into one FieldRef per schema field of the
                                        // matched table. Example: with fields [a, *, b] and a
                                        // table with fields x, y, z, the '*' at i=1 is removed and
                                        // x, y, z are inserted at 1 to 3. i becomes 1+3-1=3, and
                                        // the loop's i++ moves on to b at 4. A table with no
                                        // schema fields leaves '*' in place.
                                        if (fld.FieldName == "*")
                                        {
                                            List<DdlBuilder.FieldRef> flds = new List<FieldRef>();
                                            foreach (FieldDef fld2 in tbl.TeigiTable.Fields)
                                            {
                                                DdlBuilder.FieldRef newfield = new FieldRef(fld2.Name);
                                                newfield.TeigiField = fld2;
                                                newfield.SqlTable = tbl;
                                                flds.Add(newfield);
                                            }
                                            if (0 < flds.Count)
                                            {
                                                Select.SqlFields.RemoveAt(i);
                                                for (int m = 0; m < flds.Count; m++)
                                                {
                                                    Select.SqlFields.Insert(i + m, flds[m]);
                                                }
                                                
                                                i = i + flds.Count - 1;
                                            }
                                        }
                                        else
                                        {
                                            // GetField resolves the name against the table
                                            // definition. Once SqlTable is set, the field's
                                            // TableAliasName and TableName come from that table.
                                            fld.TeigiField = tbl.TeigiTable.GetField(fld.FieldName);
                                            fld.SqlTable = tbl;
                                        }
                                        // Stops at the first matching table, so when two tables
                                        // share an alias the one earlier in FROM wins.
                                        break;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            public override string QueryStr
            {
                get
                {
                    // The text is rebuilt only when it is empty, and only from the select, from
                    // and where texts. GROUP BY, HAVING, ORDER BY and the tail are left out.
                    if (TextExtensions.isNull(_queryStr))
                    {
                        _queryStr = sqlUtil.BetweenAddStr(" ", selectText, fromText, whereText);
                    }
                    return _queryStr;
                }
                set
                {
                    // value must not be null, since Trim would throw. The text is trimmed and
                    // passed through DelSQLSpc before the clauses are cut out.
                    string qry = value.Trim();
                    qry = sqlUtil.DelSQLSpc(qry);
                    _queryStr = qry;
                    string lastclausestr="";
                    // Each Get...Str call extracts its clause from the whole text. lastclausestr
                    // is overwritten on every call, so only the GetOrderByStr out value reaches
                    // tailText.
                    this._withstr = SQL.GetWithStr(_queryStr, true, out lastclausestr);
                    this.selectText = SQL.GetSelectStr(_queryStr, true, out lastclausestr);
                    this.fromText = SQL.GetFromStr(_queryStr, true, out lastclausestr);
                    this.whereText = SQL.GetWhereStr(_queryStr, true, out lastclausestr);
                    this.groupByText = SQL.GetGroupByStr(_queryStr, true, out lastclausestr);
                    this.havingText = SQL.GetHavingStr(_queryStr, true, out lastclausestr);
                    this.setOperatorsText = SQL.GetSetOperatorsStr(_queryStr, true, out lastclausestr);
                    this.orderByText = SQL.GetOrderByStr(_queryStr, true, out lastclausestr);
                    this.tailText = lastclausestr;
                }
            }



            public string WithStr
            {
                get
                {
                    // Extracts the clause lazily when the setter-filled text is empty. This call
                    // passes false where the QueryStr setter passes true.
                    if (TextExtensions.isNull(this._withstr) && !TextExtensions.isNull(this._queryStr))
                    {
                        string lastclausestr;
                        this._withstr = SQL.GetWithStr(this._queryStr, false, out lastclausestr);
                    }
                    return this._withstr;
                }
                // Stores the text only; neither _queryStr nor the clause objects are re-analyzed.
                set
                {
                    string qry = value.Trim();
                    qry = sqlUtil.DelSQLSpc(qry);
                    this._withstr = qry;
                }
            }
            public string SelectStr
            {
                get
                {
                    if (TextExtensions.isNull(this.selectText) && !TextExtensions.isNull(this._queryStr))
                    {
                        string lastclausestr;
                        this.selectText = SQL.GetSelectStr(this._queryStr, false, out lastclausestr);
                    }
                    return selectText;
                }
                // Stores the text only. Call AnalyzeSelect afterwards to rebuild Select and its
                // fields from it.
                set
                {
                    string qry = value.Trim();
                    qry = sqlUtil.DelSQLSpc(qry);
                    this.selectText = qry;
                }
            }
            /// <summary>
            /// Select exists once the constructor's Analyze has run. Its list can be null when
            /// there was no select text.
            /// </summary>
            public List<FieldRef> SelectFields
            {
                get
                {
                    return Select.SqlFields;
                }
            }
            public List<FieldDef> SelectTeigiFields
            {
                get
                {
                    // A SelectClause is built here only if Select is missing, and such a clause
                    // has no schema links. Fields without a definition come back as placeholder
                    // FieldDefs.
                    if (Select == null && !TextExtensions.isNull(this.selectText))
                    {
                        Select = new DdlBuilder.SelectClause(this.selectText);
                    }
                    return Select.TeigiFields;
                }
            }
            public string FromStr
            {
                get
                {
                    if (TextExtensions.isNull(this.fromText) && !TextExtensions.isNull(this._queryStr))
                    {
                        string lastclausestr;
                        this.fromText = SQL.GetFromStr(this._queryStr, false, out lastclausestr);
                    }
                    return this.fromText;
                }
                set
                {
                    string qry = value.Trim();
                    qry = sqlUtil.DelSQLSpc(qry);
                    this.fromText = qry;
                }
            }
            public List<SqlTable2> FromTables
            {
                get
                {
                    // When the list is still null, this falls back to a new FromClause built from
                    // fromText; that FromClause is created without a DataContext.
                    if (From.SqlTables == null && !TextExtensions.isNull(this.fromText))
                    {
                        From = new FromClause(this.fromText);
                    }
                    return From.SqlTables;
                }
            }
            public string WhereStr
            {
                get
                {
                    if (TextExtensions.isNull(this.whereText) && !TextExtensions.isNull(this._queryStr))
                    {
                        string lastclausestr;
                        this.whereText = SQL.GetWhereStr(this._queryStr, false, out lastclausestr);
                    }
                    return this.whereText;
                }
                set
                {
                    string qry = value.Trim();
                    qry = sqlUtil.DelSQLSpc(qry);
                    this.whereText = qry;
                }
            }
            /// <summary>
            /// GroupByStr, HavingStr and OrderByStr are plain stores. Nothing parses them, and the
            /// QueryStr getter does not use them.
            /// </summary>
            public string GroupByStr
            {
                get
                {
                    return this.groupByText;
                }
                set
                {
                    this.groupByText = value;
                }
            }
            public string HavingStr
            {
                get
                {
                    return havingText;
                }
                set
                {
                    havingText = value;
                }
            }
            public string OrderByStr
            {
                get
                {
                    return this.orderByText;
                }
                set
                {
                    this.orderByText = value;
                }
            }

            public List<WhereCondition> WhereConditions
            {
                get
                {
                    // When there are no conditions yet, this replaces Where with a new WhereClause
                    // parsed from whereText.
                    if (Where.TSqlConditions == null && !TextExtensions.isNull(whereText))
                    {
                        Where = new WhereClause(whereText);
                    }
                    return Where.TSqlConditions;
                }
            }

            /// <summary>
            /// Returns the cSelect constant without parsing; SQLQueryType still classifies the
            /// actual text.
            /// </summary>
            public override string Keyword
            {
                get
                {
                    return cSelect;
                }
            }
        }


        #region「データ挿入クラス(Insert)」
        /// <summary>
        /// 検索情報
        /// </summary>
        public class InsertQuery2 : QueryBase
        {
            /// <summary>
            /// Only stores the text. Analyze stays the empty base version, so no clauses are
            /// parsed; the same holds for UpdateQuery2 and DeleteQuery2.
            /// </summary>
            public InsertQuery2(DdlBuilder Sql, string querystr)
                : base(Sql, querystr)
            {

            }
            public override string Keyword
            {
                get
                {
                    return cInsert;
                }
            }
        }
        #endregion

        #region「データ更新クラス(Update)」
        /// <summary>
        /// 検索情報
        /// </summary>
        public class UpdateQuery2 : QueryBase
        {
            public UpdateQuery2(DdlBuilder Sql, string querystr)
                : base(Sql, querystr)
            {

            }
            public override string Keyword
            {
                get
                {
                    return cUpdate;
                }
            }
        }
        #endregion

        #region「データ削除クラス(Delete)」
        /// <summary>
        /// 検索情報
        /// </summary>
        public class DeleteQuery2 : QueryBase
        {
            public DeleteQuery2(DdlBuilder Sql, string querystr)
                : base(Sql, querystr)
            {

            }
            public override string Keyword
            {
                get
                {
                    return cDelete;
                }
            }
        }
        #endregion

    }

}
