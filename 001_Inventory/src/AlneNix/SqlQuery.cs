/*
 * Breaks SQL text into parts and parses those parts into objects. SelectQuery cuts a full
 * statement into clause strings with the SQL helpers. It then builds a SelectClause, a FromClause
 * and a WhereClause from those strings when they are first read. SelectClause splits the output
 * list into SelectField items. FromClause splits FROM into FromTable items, one per join segment.
 * WhereClause cuts conditions at AND and OR. SetTeigiField links output fields to the table
 * definitions reached through each FromTable, expanding a star into one field per definition. Most
 * properties are caches: a getter parses only while its value is empty or null, and setters
 * normalize text with Trim and DelSQLSpc without resetting the objects built from the old text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class SqlQuery
    {
        /// <summary>
        /// SELCT文　を分析抽出したもの
        /// </summary>
        public partial class SelectQuery : SqlStatement
        {
            /// <summary>
            /// Where句Clause内容の再分析
            /// </summary>
            public void AnalyzeWhere()
            {
                // The existing WhereClause is cleared rather than replaced, so the same instance
                // is reused. It stays cleared when e is empty. Clear keeps its condition list but
                // empties it, and Analyze then gives it a new list.
                if(Where == null){
                    Where = new WhereClause();
                }else{
                    Where.Clear();
                }
                // WhereClause.Analyze also ignores text shorter than two characters, so a
                // one-character e leaves the conditions cleared too.
                if (TextExtensions.isNull(this.e) == false)
                {
                    Where.Analyze(this.e);
                }
            }
            /// <summary>
            /// 定義フィールドセット
            /// </summary>
            public void SetTeigiField()
            {
                //Select句にTableXXXでフィールドの解析が紐づいているか確認
                if (From != null && 0 < From.SqlTables.Count)
                {
                    // Links each output field to a field definition of one FROM table. A field
                    // matches a table when its alias equals that table's alias, or when it has no
                    // alias and FROM holds exactly one table. Tables whose TeigiTable is null are
                    // skipped, so a field naming such a table stays unlinked.
                    if (Select != null && 0 < Select.SqlFields.Count)
                    {
                        //Selectのフィールド分ループ
                        for (int isql = 0; isql < Select.SqlFields.Count; isql++)
                        {
                            // An index loop, not foreach, because a star entry is replaced in
                            // place and the list grows while it is walked.
                            SelectField fld = Select.SqlFields[isql];
                            //Fromのテーブル分ループして
                            foreach (FromTable table in From.SqlTables)
                            {
                                if (table.TeigiTable != null)
                                {
                                    //テーブル別名が一緒かも
                                    if ((TextExtensions.isNotNull(fld.TableAliasName) && fld.TableAliasName == table.TableAliasName) ||
                                        (TextExtensions.isNull(fld.TableAliasName) && From.SqlTables.Count == 1))
                                    {
                                        // A star is parsed into FieldName by TableFieldName, bare
                                        // or as alias.*. It is replaced by one SelectField per
                                        // field of the table definition, each already linked to
                                        // its definition and its FromTable.
                                        if (fld.FieldName == "*") //全カラムフィールドの場合
                                        {
                                            List<SelectField> ListFld = new List<SelectField>();
                                            foreach (FieldDefinition f in table.TeigiTable.Fields)
                                            {
                                                SelectField f2 = new SelectField(f.Name);
                                                f2.TeigiField = f;
                                                f2.SqlTable = table;
                                                ListFld.Add(f2);
                                            }
                                            // If the table definition has no fields, the star
                                            // entry stays in the list as it is, still unlinked.
                                            if (0 < ListFld.Count)
                                            {
                                                Select.SqlFields.RemoveAt(isql);
                                                for (int i2 = 0; i2 < ListFld.Count; i2++)
                                                {
                                                    Select.SqlFields.Insert(isql + i2, ListFld[i2]);
                                                }
                                                // Moves isql to the last inserted entry so that the
                                                // loop's increment resumes after the expansion.
                                                // Example: fields [a, *, b] and a table defining x,
                                                // y and z. At isql 1 the list becomes [a, x, y, z,
                                                // b], isql becomes 1 + 3 - 1 = 3, and the next pass
                                                // handles b at index 4.
                                                isql = isql + ListFld.Count - 1;
                                            }
                                        }
                                        else
                                        {
                                            // GetField receives the field name without its alias,
                                            // and TeigiField takes whatever it returns. Setting
                                            // SqlTable makes TableAliasName and TableName read
                                            // from this table from now on.
                                            fld.TeigiField = table.TeigiTable.GetField(fld.FieldName);
                                            fld.SqlTable = table;
                                        }
                                        // The first matching table wins; later tables are not
                                        // checked for this field.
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
                    // With no cached full text, only c, d and e are passed to BetweenAddStr along
                    // with a space. The values in _withstr, f, g, h, i and j take no part in this
                    // rebuilt text.
                    if (TextExtensions.isNull(_queryStr))
                    {
                        _queryStr = AppStartup.Ui.BetweenAddStr(" ", c, this.d, this.e);
                    }
                    return _queryStr;
                }
                set
                {
                    // Trim and DelSQLSpc normalize the text before it is cached, so every part
                    // below is cut from the same normalized string.
                    string _tempstr = value.Trim();
                    _tempstr = AppStartup.Ui.DelSQLSpc(_tempstr);
                    _queryStr = _tempstr;
                    string _rest;
                    // Each extraction reads the whole _queryStr, not the remainder of the previous
                    // call. _rest is overwritten by every call, so only the remainder from
                    // GetOrderByStr, the last call, reaches j. These calls pass true, while the
                    // lazy part getters below pass false.
                    _withstr = SQL.GetWithStr(_queryStr, true, out _rest);
                    c = SQL.GetSelectStr(_queryStr, true, out _rest);
                    this.d = SQL.GetFromStr(_queryStr, true, out _rest);
                    this.e = SQL.GetWhereStr(_queryStr, true, out _rest);
                    this.f = SQL.GetGroupByStr(_queryStr, true, out _rest);
                    this.g = SQL.GetHavingStr(_queryStr, true, out _rest);
                    this.i = SQL.GetSetOperatorsStr(_queryStr, true, out _rest);
                    this.h = SQL.GetOrderByStr(_queryStr, true, out _rest);
                    this.j = _rest;
                }
            }
            /// <summary>
            /// With文抜き取り
            /// </summary>
            public string WithStr
            {
                get
                {
                    // Fills _withstr from the cached full text only while _withstr is empty and a
                    // full text exists. Once filled, it keeps its value until set again.
                    if (TextExtensions.isNull(_withstr) && TextExtensions.isNull(_queryStr) == false)
                    {
                        string rest;
                        _withstr = SQL.GetWithStr(_queryStr, false, out rest);
                    }
                    return _withstr;

                }
                set
                {
                    // Setting a part changes only that part. _queryStr keeps its text, so a
                    // QueryStr that is already cached still returns the earlier full statement.
                    string _tempstr = value.Trim();
                    _tempstr = AppStartup.Ui.DelSQLSpc(_tempstr);
                    _withstr = _tempstr;
                }

            }
            /// <summary>
            /// 出力フィールド抜き取り
            /// </summary>
            public string SelectStr
            {
                get
                {
                    // Same lazy extraction as WithStr, filling c from the cached full text.
                    if (TextExtensions.isNull(c) && TextExtensions.isNull(_queryStr) == false)
                    {
                        string rest;
                        c = SQL.GetSelectStr(_queryStr, false, out rest);
                    }
                    return c;

                }
                set
                {
                    // Select, if already built, is not rebuilt from the new c; SelectTeigiFields
                    // reuses it.
                    string _tempstr = value.Trim();
                    _tempstr = AppStartup.Ui.DelSQLSpc(_tempstr);
                    c = _tempstr;
                }

            }
            /// <summary>
            /// SELECT句で抽出したフィールドclass
            /// </summary>
            public List<SelectField> SelectFields
            {
                get
                {
                    // Returns the live list held by Select, so changes to it change the clause.
                    // Select is not created here, unlike in SelectTeigiFields.
                    return Select.SqlFields;
                }
            }
            /// <summary>
            /// SELECT句で抽出したフィールドclassから定義情報を装填したもの
            /// </summary>
            public List<FieldDefinition> SelectTeigiFields
            {
                get
                {
                    // Builds the SelectClause from c on first use only. An existing Select is
                    // returned as is, even when c has changed since.
                    if (Select == null && TextExtensions.isNull(c) == false)
                    {
                        Select = new SelectClause(c);
                    }
                    return Select.TeigiFields;
                }
            }
            /// <summary>
            /// From句　抜き取り
            /// </summary>
            public string FromStr
            {
                get
                {
                    // Same lazy extraction as the other part getters, filling d from the cached
                    // full text.
                    if (TextExtensions.isNull(this.d) && TextExtensions.isNull(_queryStr) == false)
                    {
                        string rest;
                        this.d = SQL.GetFromStr(_queryStr, false, out rest);
                    }
                    return this.d;
                }
                set
                {
                    // Only d is replaced. A From built earlier keeps its own text and tables.
                    string _tempstr = value.Trim();
                    _tempstr = AppStartup.Ui.DelSQLSpc(_tempstr);
                    this.d = _tempstr;
                }
            }

            /// <summary>
            /// FROM句で抽出したテーブルclass
            /// </summary>
            public List<FromTable> FromTables
            {
                get
                {
                    // A new FromClause is built from d only while the current one has no table
                    // list, after its own SqlTables has tried to analyze its stored text. It is
                    // built without definitions, so TeigiTable on its tables reads null.
                    if (From.SqlTables == null && TextExtensions.isNull(this.d) == false)
                    {
                        From = new FromClause(this.d);
                    }
                    return From.SqlTables;
                }
            }
            /// <summary>
            /// Where句　抜き取り
            /// </summary>
            public string WhereStr
            {
                get
                {
                    // Same lazy extraction, filling e, which AnalyzeWhere and WhereConditions
                    // parse.
                    if (TextExtensions.isNull(this.e) && TextExtensions.isNull(_queryStr) == false)
                    {
                        string rest;
                        this.e = SQL.GetWhereStr(_queryStr, false, out rest);
                    }
                    return this.e;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = AppStartup.Ui.DelSQLSpc(_tempstr);
                    this.e = _tempstr;
                }
            }
            /// <summary>
            /// GroupBy句　抜き取り
            /// </summary>
            public string GroupByStr
            {
                // Unlike the other part properties, GROUP BY, HAVING and ORDER BY text is stored
                // and returned as given. There is no trimming, no DelSQLSpc and no lazy extraction
                // from _queryStr.
                get { return this.f; }
                set { this.f = value; }
            }
            public string HavingStr
            {
                get { return this.g; }
                set { this.g = value; }
            }
            /// <summary>
            /// オーダー　抜き取り
            /// </summary>
            public string OrderByStr
            {
                get
                {
                    return this.h;
                }
                set
                {
                    this.h = value;
                }
            }
            /// <summary>
            /// Where句内容の解析
            /// </summary>
            public List<WhereCondition> WhereConditions
            {
                get
                {
                    // Rebuilds Where from e only while it has no condition list. After Clear or
                    // AnalyzeWhere, the list is empty rather than null, so no rebuild happens
                    // here.
                    if (Where.TSqlConditions == null && TextExtensions.isNull(this.e) == false)
                    {
                        Where = new WhereClause(this.e);
                    }
                    return Where.TSqlConditions;
                }
            }
            /// <summary>
            /// Keyword
            /// </summary>
            public override string Keyword
            {
                get
                {
                    // The same cSelect constant that SelectClauseStr strips from the head of a
                    // clause.
                    return cSelect;
                }
            }
        }

        /// <summary>
        ///  INSERT文 情報を取得する
        /// </summary>
        public class InsertQuery : SqlStatement
        {
            /// <summary>
            /// constructor
            /// </summary>
            public InsertQuery(SqlQuery Sql, string querystr)
                : base(Sql, querystr)
            {
            }
            /// <summary>
            /// This type adds only its keyword. The constructor passes the owning SqlQuery and the
            /// text to SqlStatement unchanged.
            /// </summary>
            public override string Keyword
            {
                get
                {
                    return cInsert;
                }
            }
        }

        /// <summary>
        /// UPDATE文 情報を取得する
        /// </summary>
        public class UpdateQuery : SqlStatement
        {
            /// <summary>
            /// constructor
            /// </summary>
            public UpdateQuery(SqlQuery Sql, string querystr)
                : base(Sql, querystr)
            {
            }
            /// <summary>
            /// As with InsertQuery, only the keyword differs; construction is left to SqlStatement.
            /// </summary>
            public override string Keyword
            {
                get
                {
                    return cUpdate;
                }
            }
        }

        /// <summary>
        /// DELETE文 情報を取得する
        /// </summary>
        public class DeleteQuery : SqlStatement
        {

            /// <summary>
            /// constructor
            /// </summary>
            public DeleteQuery(SqlQuery Sql, string querystr)
                : base(Sql, querystr)
            {
            }
            /// <summary>
            /// As with InsertQuery, only the keyword differs; construction is left to SqlStatement.
            /// </summary>
            public override string Keyword
            {
                get
                {
                    return cDelete;
                }
            }
        }

        /// <summary>
        /// SELCT　部文 の定義と解析
        /// </summary>
        public class SelectClause
        {
            /// <summary>
            /// Holds the clause with its leading keyword. It is rebuilt from _selectclausestr only
            /// while it is empty, and set directly only by the SelectStr setter.
            /// </summary>
            private string _selectstr;
            /// <summary>
            /// 出力フィールドリスト文 文　
            /// </summary>
            private string _selectclausestr;
            /// <summary>
            /// 出力フィールド分解class
            /// </summary>
            private List<SelectField> fieldlist;
            /// <summary>
            /// ALL/Distinct のキーワード部
            /// </summary>
            private string betweenselectandfieldstr;
            /// <summary>
            /// Not a string, so the reflection reset in Clear leaves it in place.
            /// </summary>
            private AppUtilities SqlUtil = AppGlobals.UL;


            /// <summary>
            /// Leaves every field null. SqlFields parses once clause text has been set through
            /// SelectStr or SelectClauseStr.
            /// </summary>
            public SelectClause()
            {
            }
            /// <summary>
            /// constructor
            /// </summary>
            public SelectClause(string selectstr)
            {
                // Analyze returns early on empty text, which leaves the object as the
                // parameterless constructor would.
                Analyze(selectstr);
            }
            /// <summary>
            /// 情報のクリア
            /// </summary>
            public void Clear()
            {
                // 全てのフィールドを取得
                FieldInfo[] fi = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                // ループ
                foreach (FieldInfo f in fi)
                {
                    // 値を取得
                    if (f.GetValue(this) is string)
                    {
                        // Only fields whose current value is a string are reset to the empty
                        // string. A null string field fails the is test and stays null. With
                        // Instance and NonPublic, GetFields returns the private and protected
                        // instance fields declared on this type.
                        string s = (string)f.GetValue(this);
                        s = "";
                        // Stringフィールド型変数に値をセット
                        f.SetValue(this, s);
                    }
                }
                // The list object is kept and emptied, so SqlFields then returns an empty list
                // instead of parsing again.
                fieldlist.Clear();

            }
            /// <summary>
            /// 出力フィールド部分の文文　の取得・設定
            /// </summary>
            public string SelectStr
            {

                get
                {
                    // Rebuilt only while empty, by putting "Select " before the clause text. Once
                    // cached, it does not follow later changes to SelectClauseStr.
                    if (TextExtensions.isNull(_selectstr))
                    {
                        _selectstr = SqlUtil.AddStrBefore("Select ", _selectclausestr);
                    }
                    return _selectstr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    // The full text is kept as set, and SelectClauseStr stores a copy without the
                    // leading cSelect. fieldlist is not reset, so an already parsed clause needs
                    // Analyze to reflect the new text.
                    _selectstr = _tempstr;
                    SelectClauseStr = _tempstr;
                }
            }
            /// <summary>
            /// SELECT文部分 の文文　の取得・設定
            /// </summary>
            public string SelectClauseStr
            {
                get
                {
                    return _selectclausestr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    // Removing the keyword here means Analyze sees only the modifier words and the
                    // field list.
                    _tempstr = SqlUtil.DelHeadStr(cSelect, _tempstr);
                    _selectclausestr = _tempstr;
                }
            }
            /// <summary>
            /// フィールド文の文　取得
            /// </summary>
            public List<string> FieldStrs
            {
                get
                {
                    // Builds a new list on each call, in SqlFields order. Each entry is
                    // reassembled by FieldStr from the parsed parts rather than taken from the
                    // source text, so "o.qty amount" comes back in its AS form.
                    System.Collections.Generic.List<string> ListBack = new System.Collections.Generic.List<string>();
                    foreach (SelectField efuh in SqlFields)
                    {
                        ListBack.Add(efuh.FieldStr);
                    }
                    return ListBack;
                }
            }
            /// <summary>
            /// フィールド名 (画面名) リストを取得
            /// </summary>
            public List<string> DisplayFieldNames
            {
                get
                {
                    // The AS name or trailing name when one was given, else the field name without
                    // its table alias; in SqlFields order.
                    System.Collections.Generic.List<string> ListBack = new System.Collections.Generic.List<string>();
                    foreach (SelectField efuh in SqlFields)
                    {
                        ListBack.Add(efuh.DisplayFieldName);
                    }
                    return ListBack;
                }
            }
            /// <summary>
            /// フィールド名（実際名）リストを取得
            /// </summary>
            public List<string> StaticFieldNames
            {
                get
                {
                    // FieldName alone, without table alias or AS name, so two tables' columns of
                    // the same name give equal entries.
                    System.Collections.Generic.List<string> ListBack = new System.Collections.Generic.List<string>();
                    foreach (SelectField efuh in SqlFields)
                    {
                        ListBack.Add(efuh.FieldName);
                    }
                    return ListBack;
                }
            }
            /// <summary>
            /// 出力フィールドリスト部分
            /// </summary>
            public List<SelectField> SqlFields
            {
                get
                {
                    // Parses on first access when clause text is present. Without clause text this
                    // returns null.
                    if (fieldlist == null && TextExtensions.isNull(_selectclausestr) == false)
                    {
                        //定義取得
                        Analyze(_selectclausestr);

                    }
                    return fieldlist;
                }
            }
            /// <summary>
            /// フィールド定義部分のclassから辞書としての取得
            /// </summary>
            public Dictionary<string, SelectField> SqlFieldsDict
            {
                get
                {
                    Dictionary<string, SelectField> dictBack = new Dictionary<string, SelectField>();
                    foreach (SelectField efuh in SqlFields)
                    {
                        // Keys are upper-cased display names, and the first field with a key wins.
                        // With "a.ID, b.id" both fields display as a form of ID, so only the one
                        // from a is kept.
                        if (dictBack.ContainsKey(efuh.DisplayFieldName.ToUpper()) == false)
                        {
                            dictBack.Add(efuh.DisplayFieldName.ToUpper(), efuh);
                        }
                    }
                    return dictBack;
                }
            }
            /// <summary>
            /// フィールド定義部分のclassから定義情報を装填して領略したclassの取得
            /// </summary>
            public List<FieldDefinition> TeigiFields
            {
                get
                {
                    System.Collections.Generic.List<FieldDefinition> ListBack = new System.Collections.Generic.List<FieldDefinition>();
                    //Select句にTableXXXでフィールドの解析が紐づいているか確認
                    foreach (SelectField f2 in SqlFields)
                    {
                        // The result has exactly one entry per SqlFields item, in the same order.
                        // A field that SetTeigiField did not link gets a new FieldDefinition built
                        // from its display name, so no entry is null.
                        if (f2.TeigiField == null)
                        {
                            ListBack.Add(new FieldDefinition(f2.DisplayFieldName));
                        }
                        else
                        {
                            ListBack.Add(f2.TeigiField);
                        }
                    }
                    return ListBack;
                }
            }
            /// <summary>
            /// フィールド定義部分のclassから定義情報を装填して領略したclassを　辞書として取得
            /// </summary>
            public Dictionary<string, FieldDefinition> TeigiFieldsDict
            {
                get
                {
                    Dictionary<string, FieldDefinition> dictBack = new Dictionary<string, FieldDefinition>();
                    //Select句にTableXXXでフィールドの解析が紐づいているか確認
                    foreach (SelectField efuh in SqlFields)
                    {
                        // Uses the first-wins upper-cased keys of SqlFieldsDict and the
                        // unlinked-field fallback of TeigiFields.
                        if (dictBack.ContainsKey(efuh.DisplayFieldName.ToUpper()) == false)
                        {
                            if (efuh.TeigiField == null)
                            {
                                dictBack.Add(efuh.DisplayFieldName.ToUpper(), new FieldDefinition(efuh.DisplayFieldName));
                            }
                            else
                            {
                                dictBack.Add(efuh.DisplayFieldName.ToUpper(), efuh.TeigiField);
                            }
                        }
                    }
                    return dictBack;
                }
            }
            /// <summary>
            /// 各要素の解析（ SELECT文から出力フィールドリストの切り出し）
            /// </summary>
            /// <param name="selectstr">対象のSQL文</param>
            public void Analyze(string selectstr)
            {

                // Empty input returns at once and keeps the earlier field list and modifier text.
                if (TextExtensions.isNull(selectstr))
                {
                    return;
                }
                // Only the clause copy is updated here; _selectstr keeps whatever it held.
                this.SelectClauseStr = selectstr;
                //出力フィールドのリスト
                fieldlist = new List<SelectField>();

                //切り出し
                List<string> fldlist = SqlUtil.GetListSQLCutAtKugiri(_selectclausestr, ",");

                string fieldselclause = "";
                //カンマ分の取得
                for (int isqlflds = 0; isqlflds < fldlist.Count; isqlflds++)
                {
                    //最初の文
                    if (isqlflds == 0)
                    {
                        // Example: the clause "Distinct a.x, b.y as z" splits at the comma into
                        // "Distinct a.x" and "b.y as z". The first piece becomes "a.x" with
                        // "Distinct" kept in betweenselectandfieldstr, and one SelectField is
                        // built for each piece.
                        fieldselclause = fldlist[isqlflds];

                        //　にはALL or Distinct が入ってくる 
                        betweenselectandfieldstr = Analyzebetweenselectandfieldstr(ref fieldselclause);
                        // The stripped text replaces the piece so that the SelectField below is
                        // built without the modifier. Only the first piece is checked, and
                        // betweenselectandfieldstr is assigned only here.
                        fldlist[isqlflds] = fieldselclause;
                    }
                    fieldlist.Add(new SelectField(fldlist[isqlflds]));
                }
                return;
            }
            /// <summary>
            /// 各要素の解析（ SELECT文から出力フィールド リストの解析）
            /// </summary>
            /// <param name="selectstr">対象のSQL文</param>
            /// <returns>要素分類用キーワード の判別結果</returns>
            private string Analyzebetweenselectandfieldstr(ref string selectstr)
            {

                // Returns the leading modifier words of the first field piece and hands the rest
                // of that piece back through selectstr. Words are compared upper-cased. DISTINCT
                // or ALL is word 0 alone. TOP takes words 0 and 1, or words 0 to 2 when word 2 is
                // PERCENT. Example: "TOP 10 PERCENT a" returns "TOP 10 PERCENT" and leaves "a";
                // "TOP 5 a" returns "TOP 5" and leaves "a".
                string _betweenstr = "";

                //スペース分で取得
                List<string> splist = SqlUtil.GetListSQLCutAtKugiri(selectstr, " ");
                int _isqlsplist;
                int _fieldfrom;
                //Allかな？
                if (splist[0].ToUpper() == "Distinct".ToUpper() || splist[0].ToUpper() == "All".ToUpper())
                {
                    _isqlsplist = 0;
                    _fieldfrom = 1;
                }
                else if (splist[0].ToUpper() == "TOP".ToUpper())
                {
                    if (splist[2].ToUpper() == "PERCENT".ToUpper())
                    {
                        _isqlsplist = 2;
                        _fieldfrom = 3;
                    }
                    else
                    {
                        _isqlsplist = 1;
                        _fieldfrom = 2;
                    }
                }
                else
                {
                    // Any other first word means no modifier. The empty string is returned and
                    // selectstr is left as it was. Only word 0 is tested, so in "Distinct Top 5 a"
                    // the words "Top 5 a" stay in the field text.
                    return _betweenstr;
                }
                TextExtensions.TextDelim(splist, " ");
                // _isqlsplist is the index of the last modifier word and _fieldfrom the index of
                // the first field word. The field part runs up to splist.Count - 1, the last word.
                _betweenstr = SqlUtil.ListToKugiriStr(splist, " ", 0, _isqlsplist);
                selectstr = SqlUtil.ListToKugiriStr(splist, " ", _fieldfrom, splist.Count - 1);
                return _betweenstr;
            }
            /// <summary>
            /// ALL/Distinct のキーワード部　取得
            /// </summary>
            public string BetweenSelectAndFieldStr
            {
                get
                {
                    return betweenselectandfieldstr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    betweenselectandfieldstr = _tempstr;
                }
            }
        }
        /// <summary>
        ///フィールドの分析class
        /// </summary>
        public class SelectField
        {
            /// <summary>
            /// The string parts start as empty strings, while _tablename, sqltable and teigifield
            /// start null.
            /// </summary>
            private string _fieldstr = "";
            private string _fieldname = "";
            private string _virtualfieldname = "";
            private string _displayfieldname = "";
            private string _belongtable = "";
            private string _tablename;
            private FromTable sqltable;
            private FieldDefinition teigifield;
            protected AppUtilities SqlUtil = AppGlobals.UL;


            public SelectField()
            {
            }
            /// <summary>
            /// フィールド文　を渡してフィールド定義を作成
            /// </summary>
            /// <param name="fieldstr">SQL文字列</param>
            public SelectField(string fieldstr)
            {
                // Parses at once; with empty text every part keeps its initial value.
                Analyze(fieldstr);
            }
            /// <summary>
            /// 最後に分析したフィールド文　を使って再分析
            /// </summary>
            public void Analyze()
            {
                // Parses the stored text again, which overwrites any changes made through the part
                // setters since the last Analyze.
                Analyze(_fieldstr);
                return;
            }
            /// <summary>
            /// フィールド文　を分析
            /// </summary>
            /// <param name="fieldstr">対象の文字列</param>
            public void Analyze(string fieldstr)
            {
                // Empty input returns and keeps _fieldstr and every parsed part from before.
                if (TextExtensions.isNull(fieldstr)) { return; }

                _fieldstr = fieldstr;
                //　as　での場合分け

                int _posas = SqlUtil.SQLSearchPos("as", _fieldstr, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko);
                // The last whole word "as" found under these options splits the text. Everything
                // before it goes to TableFieldName, and everything after it becomes both the AS
                // name and the display name. Example: "o.qty as amount" gives alias o, field qty,
                // and AS and display name amount.
                if (-1 < _posas)
                {
                    TableFieldName = TextExtensions.SubstringPos(_fieldstr, 0, SqlUtil.PosTyousei(_posas - 1, 0, _fieldstr.Length));
                    VirtualFieldName = TextExtensions.SubstringPos(_fieldstr, SqlUtil.CalcStrEndPos(_posas, "as") + 1, _fieldstr.Length);
                    DisplayFieldName = VirtualFieldName;
                    return;
                }
                //フィールドの後ろの空扱い
                int _posspace = SqlUtil.SQLSearchPos(" ", _fieldstr, 0, TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko);
                // Without AS, the last space found plays the same role, so "o.qty amount" parses
                // like the AS form.
                if (-1 < _posspace)
                {
                    TableFieldName = TextExtensions.SubstringPos(_fieldstr, 0, _posspace - 1).Trim();
                    VirtualFieldName = TextExtensions.SubstringPos(_fieldstr, SqlUtil.CalcStrEndPos(_posspace, " ") + 1, _fieldstr.Length);
                    DisplayFieldName = VirtualFieldName;
                    return;
                }


                //ほかの単純パターン
                TableFieldName = _fieldstr;
                // Plain form: there is no AS name, and the display name is the field name after
                // TableFieldName has removed any table alias, so "o.qty" displays as qty.
                VirtualFieldName = "";
                DisplayFieldName = FieldName;

            }
            /// <summary>
            /// まるごと フィールド文　の取得・設定
            /// </summary>
            public string FieldStr
            {
                get
                {
                    string backstr = "";
                    // Rebuilds the text from the parts. With no AS name, or one equal to the field
                    // name, alias and field are joined by BetweenAddStr with a dot. With an AS
                    // name and no alias, the result is "field as name". Otherwise it is the dotted
                    // form followed by " as name". The alias read here follows a linked SqlTable.
                    if (TextExtensions.isNull(VirtualFieldName) || FieldName == VirtualFieldName)
                    {
                        backstr = SqlUtil.BetweenAddStr(".", TableAliasName, FieldName);
                    }
                    else if (TextExtensions.isNull(TableAliasName) && TextExtensions.isNotNull(VirtualFieldName))
                    {
                        backstr = FieldName + " as " + VirtualFieldName;
                    }
                    else if (TextExtensions.isNotNull(TableAliasName) && FieldName != VirtualFieldName)
                    {
                        backstr = SqlUtil.BetweenAddStr(".", TableAliasName, FieldName) + " as " + VirtualFieldName;
                    }
                    return backstr;
                }
                set
                {
                    string _tempstr = value;
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    // No Trim here; the part setters that Analyze calls trim each part. Empty text
                    // leaves the previous parts in place.
                    Analyze(_tempstr);
                }
            }
            /// <summary>
            /// SQLフィールド名の設定
            /// </summary>
            public string FieldName
            {
                get
                {
                    return _fieldname;
                }
                set
                {
                    _fieldname = value.Trim();
                }
            }
            /// <summary>
            /// SQLフィールドの仮想名の設定
            /// </summary>
            public string VirtualFieldName
            {
                get
                {
                    return _virtualfieldname;
                }
                set
                {
                    _virtualfieldname = value.Trim();
                }
            }
            /// <summary>
            /// DisplayFieldNameの設定
            /// </summary>
            public string DisplayFieldName
            {
                get { return _displayfieldname; }
                set { _displayfieldname = value.Trim(); }
            }
            /// <summary>
            /// TableAliasName　の設定
            /// </summary>
            public string TableAliasName
            {
                get
                {
                    // Once a table is linked, its alias overwrites the stored one on every read. A
                    // parsed alias is therefore replaced by the alias of the FromTable that
                    // SetTeigiField chose.
                    if (SqlTable != null)
                    {
                        _belongtable = SqlTable.TableAliasName;
                    }
                    return _belongtable;
                }
                set
                {
                    _belongtable = value.Trim();
                }
            }
            /// <summary>
            /// flildString　の設定
            /// </summary>
            public string TableFieldName
            {

                get
                {
                    // Joins alias and field with a dot through BetweenAddStr; the setter below
                    // splits them again.
                    return SqlUtil.BetweenAddStr(".", TableAliasName, FieldName);
                }

                set
                {
                    string _tempstr = value.Trim();
                    int _pos;
                    int _posfrom = 0;
                    int _poskukfrom = 0;
                    int _posfirstkuk = 0;

                    // Counts each dot found under OpExceptKakko and keeps the position of the last
                    // one found.
                    do
                    {
                        _pos = SqlUtil.SQLSearchPos(".", _tempstr, _posfrom, TSQLSearchPosOptions.OpExceptKakko);
                        if (-1 < _pos)
                        {
                            _poskukfrom++;
                            _posfrom = SqlUtil.PosTyousei(_pos + 1, 1, _tempstr.Length);
                            _posfirstkuk = _pos;
                        }
                    }
                    while (-1 < _pos);
                    // Exactly one dot splits the text into alias and field, so "o.qty" gives o and
                    // qty. No dot, or two or more dots as in "inv.o.qty", keeps the whole text as
                    // the field name and clears the alias.
                    if (-1 < _posfirstkuk && 1 == _poskukfrom)//テーブル別名。フィールド名
                    {
                        TableAliasName = TextExtensions.SubstringPos(_tempstr, 0, _posfirstkuk - 1);
                        FieldName = TextExtensions.SubstringPos(_tempstr, _posfirstkuk + 1, _tempstr.Length);
                    }
                    else
                    {
                        TableAliasName = "";
                        FieldName = _tempstr;
                    }
                }
            }
            /// <summary>
            /// TableName　の設定
            /// </summary>
            public string TableName
            {
                get
                {
                    // Same rule as TableAliasName: a linked table's name overwrites the stored one
                    // on every read.
                    if (SqlTable != null)
                    {
                        _tablename = SqlTable.TableName;
                    }
                    return _tablename;
                }
                set
                {
                    _tablename = value;
                }
            }
            /// <summary>
            /// 所属テーブル名設定
            /// </summary>
            public FromTable SqlTable
            {
                get { return sqltable; }
                set { sqltable = value; }
            }
            /// <summary>
            /// 定義されたフィールド情報 
            /// </summary>
            public FieldDefinition TeigiField
            {
                get
                {
                    return teigifield;
                }
                set
                {
                    teigifield = value;
                }
            }
        }
        /// <summary>
        ///FROM部　を分析 (テーブル分析リストの作成)
        /// ※改行などで複数行になったSQLから FROM部を作成して取得
        /// </summary>
        public class FromClause
        {
            /// <summary>
            /// Definitions handed to every FromTable that Analyze builds. _fromstr keeps the text
            /// with its leading keyword, and _fromclausestr keeps the same text without it.
            /// </summary>
            private TeigiDatabase _teigitable;
            private List<FromTable> _sqltablelist;
            private string _fromstr;
            private string _fromclausestr;

            protected AppUtilities SqlUtil = AppGlobals.UL;

            public FromClause()
            {
            }

            /// <summary>
            /// Stores the definitions and pushes them to tables already built. Reading SqlTables
            /// here triggers Analyze of the stored text when no list exists yet.
            /// </summary>
            public void SetTeigi(TeigiDatabase teigi)
            {
                _teigitable = teigi;
                if (SqlTables != null)
                {
                    foreach (FromTable teibetu in SqlTables)
                    {
                        teibetu.SetTeigi(_teigitable);
                    }
                }
            }
            /// <summary>
            /// constructor
            /// </summary>
            public FromClause(string fromstr)
            {
                Analyze(fromstr);
            }
            public FromClause(string fromstr, TeigiDatabase teigi)
            {
                // Definitions are set before Analyze so that each FromTable receives them through
                // its constructor.
                SetTeigi(teigi);
                Analyze(fromstr);
            }
            /// <summary>
            /// こーどをセットして解析
            /// </summary>
            /// <param name="fromstr">対象文字列</param>
            public void Analyze(string fromstr)
            {
                // Empty text returns at once and keeps the earlier table list.
                if (TextExtensions.isNull(fromstr)) { return; }
                // The FromStr setter also fills _fromclausestr without the leading cFrom, and that
                // copy is what gets split below.
                FromStr = fromstr;
                _sqltablelist = new List<FromTable>();


                // Each comma-separated item yields at least one FromTable. Items containing a Join
                // word are cut further into one FromTable per join segment.
                List<string> lstfrom = SqlUtil.GetListSQLCutAtKugiri(_fromclausestr, ",");
                foreach (string fromtable in lstfrom)
                {
                    //独自ルール: Joinがあったらから分析する
                    int _posjoin = SqlUtil.SQLSearchPos("Join", fromtable, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);
                    if (0 <= _posjoin)
                    {
                        string _keywordsearch = "";
                        string other = "";
                        string _joinedfromnamestr = fromtable.Trim();
                        int _keywordsearchpos = 0;
                        int _searchstartpos = 0;
                        // Any of these words may start a join, so a segment such as "Left Join" is
                        // cut before Left rather than before Join.
                        List<string> lstsearch = new List<string> { "Left ", "Right ", "Full ", "Cross ", "Inner ", "Join " };
                        do
                        {
                            // Each pass finds the next join word from _searchstartpos. The text
                            // before it becomes one FromTable, and the text from that word on is
                            // kept for the next pass. Example: "Orders o Left Join Items i On o.id
                            // = i.oid Inner Join Parts p On i.pid = p.id" gives "Orders o", then
                            // "Left Join Items i On o.id = i.oid", then the last segment "Inner
                            // Join Parts p On i.pid = p.id".
                            _keywordsearchpos = SqlUtil.SQLListSearchPos(lstsearch, _joinedfromnamestr, _searchstartpos, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, out _keywordsearch);
                            if (0 <= _keywordsearchpos)
                            {
                                //キーワードの前が対象文字列
                                other = TextExtensions.SubstringPos(_joinedfromnamestr, 0, _keywordsearchpos - 1);
                                _sqltablelist.Add(new FromTable(other, _teigitable));

                                //キーワード以降が対象文字列
                                _joinedfromnamestr = TextExtensions.SubstringPos(_joinedfromnamestr, _keywordsearchpos, _joinedfromnamestr.Length).Trim();//pos無しはこっちの処理の方が良い

                                // The next search starts just past this segment's own Join word.
                                // Its leading Left, Right, Full, Cross or Inner lies before that
                                // point and is not found again, so the next hit is the word that
                                // starts the following join.
                                _searchstartpos = SqlUtil.SQLSearchPos("Join", _joinedfromnamestr, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);
                                _searchstartpos++;
                            }
                            else if (TextExtensions.isNotNull(_joinedfromnamestr))//繰り返し終わり
                            {
                                //キーワードの前が対象文字列
                                _sqltablelist.Add(new FromTable(_joinedfromnamestr, _teigitable));

                            }
                            // With no further join word, the rest of the text has just been added
                            // as the last segment, and the loop stops here.
                            if (_keywordsearchpos < 0)//繰り返し終わり
                            {
                                break;
                            }
                        }
                        while (TextExtensions.isNotNull(_joinedfromnamestr));//最終的にうまく含まれていない場合分け
                    }
                    else
                    {
                        // An item without Join is one table with an optional alias.
                        _sqltablelist.Add(new FromTable(fromtable, _teigitable));
                    }
                }
            }

            /// <summary>
            /// Same reflection reset as SelectClause.Clear. String fields holding a value become
            /// empty, null ones stay null, and _teigitable and SqlUtil are kept because they are
            /// not strings.
            /// </summary>
            public void Clear()
            {
                // 全てのフィールドを取得
                FieldInfo[] fi = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                // ループ
                foreach (FieldInfo f in fi)
                {
                    // 値を取得
                    if (f.GetValue(this) is string)
                    {
                        string s = (string)f.GetValue(this);
                        s = "";
                        // Stringフィールド型変数に値をセット
                        f.SetValue(this, s);
                    }
                }
                // The list is emptied in place, so SqlTables then returns it empty instead of
                // analyzing again.
                _sqltablelist.Clear();

            }

            /// <summary>
            /// FROM部　から解析取得結果
            /// </summary>
            public List<FromTable> SqlTables
            {
                get
                {
                    // Parses the stored full text on first access; Analyze derives the clause copy
                    // from it again.
                    if (_sqltablelist == null)
                    {
                        Analyze(_fromstr);

                    }
                    return _sqltablelist;
                }
            }

            public Dictionary<string, FromTable> SqlTablesDict
            {
                get
                {
                    Dictionary<string, FromTable> dictBack = new Dictionary<string, FromTable>();
                    foreach (FromTable dto in SqlTables)
                    {
                        // Keys are upper-cased table names and the first entry wins. A table
                        // listed twice under two aliases maps to its first FromTable.
                        if (dictBack.ContainsKey(dto.TableName.ToUpper()) == false)
                        {
                            dictBack.Add(dto.TableName.ToUpper(), dto);
                        }
                    }
                    return dictBack;
                }
            }
            /// <summary>
            /// FROM部　に含まれるテーブルの　定義情報
            /// </summary>
            public List<Table2> TeigiTables
            {
                get
                {
                    System.Collections.Generic.List<Table2> ListBack = new System.Collections.Generic.List<Table2>();
                    // Reads _sqltablelist directly, without the lazy analysis of SqlTables. An
                    // entry is null for a table whose FromTable was given no definitions.
                    foreach (FromTable dto in _sqltablelist)
                    {
                        ListBack.Add(dto.TeigiTable);
                    }
                    return ListBack;
                }
            }
            /// <summary>
            /// FROM部　に含まれるテーブルの　定義情報 　辞書で取得
            /// </summary>
            public Dictionary<string, Table2> TeigiTablesDict
            {
                get
                {
                    Dictionary<string, Table2> dictBack = new Dictionary<string, Table2>();
                    foreach (FromTable dto in _sqltablelist)
                    {
                        // Keyed like SqlTablesDict; values can be null for the same reason as in
                        // TeigiTables.
                        if (dictBack.ContainsKey(dto.TableName.ToUpper()) == false)
                        {
                            dictBack.Add(dto.TableName.ToUpper(), dto.TeigiTable);
                        }
                    }
                    return dictBack;
                }
            }
            /// <summary>
            /// Fromまるごと文　の設定取得
            /// </summary>
            public string FromStr
            {
                get
                {
                    // Rebuilt from the clause copy with "From " in front only while empty.
                    if (TextExtensions.isNull(_fromstr))
                    {
                        _fromstr = SqlUtil.AddStrBefore("From ", _fromclausestr);
                    }
                    return _fromstr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    _fromstr = _tempstr;
                    // Both copies are updated: the full text as set, and the clause without its
                    // leading cFrom. The table list is not reparsed by this setter.
                    FromClauseStr = _tempstr;
                }
            }
            /// <summary>
            /// FROM部　の設定取得
            /// </summary>
            public string FromClauseStr
            {
                get
                {
                    return _fromclausestr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);

                    //キーワードを消去する
                    _tempstr = SqlUtil.DelHeadStr(cFrom, _tempstr);
                    _fromclausestr = _tempstr;
                }
            }
        }

        /// <summary>
        /// FROM分析のころでの別テーブル分析
        /// </summary>
        public class FromTable
        {
            /// <summary>
            /// Null until JoinType is first read or set. Reading computes the type once from
            /// _joinstatmentstr and keeps it.
            /// </summary>
            private TJoinType? _jointype;
            private string _joinstatmentstr = "";
            private string _joinonconditionstr;
            private WhereClause _joinonsqlconditions;
            private string _tablename = "";
            private string _databasename = "";
            /// <summary>
            /// Definitions used by TeigiTable on every read; assigned only through SetTeigi.
            /// </summary>
            private TeigiDatabase _teigi;
            private string _tablealiasname = "";
            private string _tablestr;
            protected AppUtilities SqlUtil = AppGlobals.UL;

            public FromTable()
            {
            }
            /// <summary>
            /// 文字列から分析して取得 
            /// </summary>
            /// <param name="tablestr">対象文字列 </param>
            public FromTable(string tablestr)
            {
                Analyze(tablestr);
            }
            public FromTable(string tablestr, TeigiDatabase teigi)
            {
                // Definitions are set first, matching the order used by FromClause.
                SetTeigi(teigi);
                Analyze(tablestr);
            }
            /// <summary>
            /// 文字列から分析して取得 
            /// </summary>
            /// <param name="tablestr">対象文字列 </param>
            public void Analyze(string tablestr)
            {
                // Empty text returns and keeps every earlier part.
                if (TextExtensions.isNull(tablestr)) { return; }
                //set
                TableStr = tablestr;

                //Joinがあるかどうか
                int _posjoin = SqlUtil.SQLSearchPos("Join", _tablestr, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko);

                //join部分から分析
                if (0 <= _posjoin)
                {
                    string _joinonstr = "";
                    string omitjoinonstr = "";
                    string _joinstamentstr = "";
                    string _tablefieldstr = "";

                    // With a join, the text is cut twice. Example: "Left Join Items i On o.id =
                    // i.oid" is first divided at the On word into "Left Join Items i" and the
                    // condition "o.id = i.oid". The first part is then divided at Join into the
                    // join words "Left Join", which JoinType reads, and the table text "Items i".
                    SqlUtil.DivideStrAtKeyStr(cOn, _tablestr, out _joinonstr, out omitjoinonstr,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, TDivideStrOpt.OpExceptKey);
                    SqlUtil.DivideStrAtKeyStr("Join", _joinonstr, out _joinstamentstr, out _tablefieldstr,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, TDivideStrOpt.OpDivideAfterKey);

                    //Jointype取得 //拡張
                    JoinStatmentStr = _joinstamentstr;

                    //切り出し　テーブル名とエイリアス
                    TableWithAliasStr = _tablefieldstr;

                    //切り出し　キーワードの後ろから
                    JoinOnStr = omitjoinonstr;

                }
                else
                {
                    //フィールドの後ろの空扱い
                    //単純スペース
                    TableWithAliasStr = _tablestr;

                }
                // Reading JoinType here computes and caches the type from the join words just
                // stored; a table without join words gets Natural. Because the value is cached, a
                // later Analyze of the same object keeps the type found the first time.
                TJoinType iretu = JoinType;

            }
            /// <summary>
            /// Join区分の取得・設定
            /// </summary>
            public TJoinType JoinType
            {
                get
                {
                    if (_jointype == null)
                    {
                        // Compared upper-cased, so letter case in the SQL does not matter. The
                        // literal strings accept spellings beside the constants, such as "Left
                        // Outer Join" and a bare "Join".
                        if (_joinstatmentstr.ToUpper() == cLeftJoin.ToUpper() || _joinstatmentstr.ToUpper() == "Left Outer Join".ToUpper())
                        {
                            _jointype = TJoinType.LeftJoin;
                        }
                        else if (_joinstatmentstr.ToUpper() == cRightJoin.ToUpper() || _joinstatmentstr.ToUpper() == "Right Outer Join".ToUpper())
                        {
                            _jointype = TJoinType.RightJoin;
                        }
                        else if (_joinstatmentstr.ToUpper() == "Full Join".ToUpper() || _joinstatmentstr.ToUpper() == cFullJoin.ToUpper())
                        {
                            _jointype = TJoinType.FullJoin;
                        }
                        else if (_joinstatmentstr.ToUpper() == cCrossJoin.ToUpper())
                        {
                            _jointype = TJoinType.CrossJoin;
                        }
                        else if (_joinstatmentstr.ToUpper() == "Join".ToUpper() || _joinstatmentstr.ToUpper() == cInnerJoin.ToUpper())
                        {
                            _jointype = TJoinType.InnerJoin;
                        }
                        else
                        {
                            // Anything else, including the empty join words of a plain table,
                            // counts as Natural.
                            _jointype = TJoinType.Natural;
                        }
                    }
                    return _jointype.Value;
                }
                set
                {
                    // Setting the type also rewrites the join words to the matching constant, with
                    // Natural giving an empty string, so JoinStr follows the new type.
                    _jointype = value;
                    switch (_jointype)
                    {
                        case TJoinType.Natural:
                            _joinstatmentstr = "";
                            break;
                        case TJoinType.InnerJoin:
                            _joinstatmentstr = cInnerJoin;
                            break;
                        case TJoinType.LeftJoin:
                            _joinstatmentstr = cLeftJoin;
                            break;
                        case TJoinType.RightJoin:
                            _joinstatmentstr = cRightJoin;
                            break;
                        case TJoinType.FullJoin:
                            _joinstatmentstr = cFullJoin;
                            break;
                        case TJoinType.CrossJoin:
                            _joinstatmentstr = cCrossJoin;
                            break;
                    }
                }
            }
            /// <summary>
            /// Join文の設定取得
            /// </summary>
            public string JoinStatmentStr
            {
                get
                {
                    return _joinstatmentstr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    _joinstatmentstr = _tempstr;
                }
            }
            /// <summary>
            /// JoinのON文　の設定取得
            /// </summary>
            public string JoinOnStr
            {
                get
                {
                    // Puts "On " before the stored condition, for use in JoinStr.
                    return SqlUtil.AddStrBefore("On ", _joinonconditionstr);
                }
                set
                {
                    // JoinOnConditionStr strips a leading cOn itself, so text with or without On
                    // is accepted.
                    JoinOnConditionStr = value.Trim();
                }
            }
            /// <summary>
            /// JoinのWHERE文　の設定取得
            /// </summary>
            public string JoinOnConditionStr
            {
                get
                {
                    return _joinonconditionstr;
                }
                set
                {
                    string _tempstr = value.Trim();
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    _tempstr = SqlUtil.DelHeadStr(cOn, _tempstr);
                    _joinonconditionstr = _tempstr;

                    // Every set parses the condition into a new WhereClause, so
                    // JoinOnSqlConditions reflects it at once.
                    _joinonsqlconditions = new WhereClause(_joinonconditionstr);
                }
            }
            public List<WhereCondition> JoinOnSqlConditions
            {
                get
                {
                    // Parses again only when the current WhereClause has no condition list and
                    // condition text exists.
                    if (_joinonsqlconditions.TSqlConditions == null && TextExtensions.isNull(_joinonconditionstr) == false)
                    {
                        _joinonsqlconditions = new WhereClause(_joinonconditionstr);
                    }
                    return _joinonsqlconditions.TSqlConditions;
                }
            }
            /// <summary>
            /// Join文まとめ取得
            /// </summary>
            public string JoinStr
            {
                get
                {
                    // The join words, table with alias and On text are passed to BetweenAddStr
                    // along with a space.
                    return SqlUtil.BetweenAddStr(" ", JoinStatmentStr, TableWithAliasStr, JoinOnStr);
                }
            }

            /// <summary>
            /// テーブル名の設定取得
            /// </summary>
            public string TableName
            {
                get
                {
                    return _tablename;
                }
                set
                {
                    string _tempstr = value.Trim();
                    string sitei = "";
                    string tname = "";
                    // Cuts at the last dot, so "inv.dbo.Items" gives database inv.dbo and table
                    // Items. Without a prefix, the whole text becomes the table name and the
                    // earlier database name stays as it was.
                    SqlUtil.DivideStrAtKeyStr(".", _tempstr, out sitei, out tname,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko,
                        TSQLSearchPosOptions.OpGetLastPos },
                        TDivideStrOpt.OpExceptKey);
                    if (TextExtensions.isNotNull(sitei))
                    {
                        _databasename = sitei;
                        _tablename = tname;
                    }
                    else
                    {
                        _tablename = _tempstr;
                    }
                }
            }
            /// <summary>
            /// データベース名の設定取得
            /// </summary>
            public string DatabaseName
            {
                get
                {
                    return _databasename;
                }
                set
                {
                    _databasename = value;
                }
            }
            /// <summary>
            /// 定義のテーブルを設定
            /// </summary>
            /// <param name="teigi"></param>
            public void SetTeigi(TeigiDatabase teigi)
            {
                // Stored only. TeigiTable looks up the table on every read, so definitions set
                // after Analyze still apply.
                _teigi = teigi;
            }
            /// <summary>
            /// 定義テーブル
            /// </summary>
            public Table2 TeigiTable
            {
                get
                {
                    // Null when SetTeigi has set no definitions. The lookup uses the name without
                    // the database prefix.
                    return _teigi == null ? null : _teigi.GetTable(_tablename);
                }
            }
            /// <summary>
            /// テーブル別名　の設定取得
            /// </summary>
            public string TableAliasName
            {
                get { return _tablealiasname; }
                set { _tablealiasname = value.Trim(); }
            }
            /// <summary>
            /// テーブル名＋別名　の設定取得
            /// </summary>
            public string TableWithAliasStr
            {
                get
                {
                    return SqlUtil.BetweenAddStr(" ", _tablename, _tablealiasname);
                }
                set
                {
                    string _tempstr = value;
                    _tempstr = _tempstr.Trim();
                    string tname = "";
                    string talias = "";
                    // Cuts at the last space, so "inv.Items i" gives the table text inv.Items,
                    // which the TableName setter splits further, and the alias i.
                    SqlUtil.DivideStrAtKeyStr(" ", _tempstr, out tname, out talias,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpGetLastPos,
                        TSQLSearchPosOptions.OpExceptSubQuery },
                        TDivideStrOpt.OpExceptKey);
                    TableName = tname;
                    TableAliasName = talias;
                }
            }
            /// <summary>
            /// テーブルまとめ　の設定取得
            /// </summary>
            public string TableStr
            {
                get { return _tablestr; }
                set
                {
                    string _tempstr = value.Trim();
                    // Normalized like the other setters; Analyze reads this stored copy, not its
                    // argument.
                    _tempstr = SqlUtil.DelSQLSpc(_tempstr);
                    _tablestr = _tempstr;
                }
            }
        }

        /// <summary>
        ///WHERE部　を分析 (where句分析リストの作成)
        /// ※改行などで複数行になったSQLから WHERE部を作成して取得
        /// </summary>
        public partial class WhereClause
        {
            /// <summary>
            /// Field that Analyze() with no argument reads; the condition list stays null until
            /// Analyze runs on text of two or more characters.
            /// </summary>
            private string _wherestr;
            private string _whereconditionstr;
            private System.Collections.Generic.List<WhereCondition> sqlconditions;


            private AppUtilities SqlUtil = AppGlobals.UL;

            public WhereClause()
            {
            }
            /// <summary>
            /// 文字列から分析して取得 
            /// </summary>
            /// <param name="wherestr">対象文字列 whereキーワード以降</param>
            public WhereClause(string wherestr)
            {
                Analyze(wherestr);
            }
            /// <summary>
            /// 最後に分析したwhere文　を使って再分析
            /// </summary>
            public void Analyze()
            {
                // Reads _wherestr, the text this object kept from an earlier set.
                Analyze(_wherestr);
                return;
            }
            /// <summary>
            /// 文字列から分析して取得 
            /// </summary>
            /// <param name="wherestr">対象文字列 whereキーワード以降</param>
            public void Analyze(string wherestr)
            {

                // Null, empty or one-character text returns, and the earlier conditions stay as
                // they were.
                if (TextExtensions.isNull(wherestr) || wherestr.Length < 2)
                {
                    return;
                }
                WhereConditionStr = wherestr;


                string _remainder = _whereconditionstr;
                this.sqlconditions = new System.Collections.Generic.List<WhereCondition>();

                int _posandor, _posbetween, _poscommon;
                string _outstr = "";
                string _condition = "";
                // After the first pass, _remainder starts with the And or Or that ended the
                // previous condition. Starting the search at position 1 skips that word.
                int _isqlsearch = 1;//手前からでOK
                //繰り返し
                do
                {
                    // Finds the first whole-word cAnd or cOr under the search options.
                    _posandor = SqlUtil.SQLAraaySearchPos(new string[] { cAnd, cOr }, _remainder, _isqlsearch,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                        , TSQLSearchPosOptions.OpExceptKakko }, true, ref _outstr);
                    //テーブル名に　oR andなどが含まれたトラブル対応
                    if (0 <= _posandor)
                    {
                        //Betueen の場合分け
                        _posbetween = SqlUtil.SQLSearchPos(cBetween, _remainder, _isqlsearch,
                        TSQLSearchPosOptions.OpWordSearch
                        , TSQLSearchPosOptions.OpExceptKakko);
                        // A BETWEEN before the found word owns the next AND, so the search runs
                        // again past it. In "b Between 2 And 3 Or c = 4" the text is cut before
                        // Or, not before And.
                        if (0 <= _posbetween && _posbetween < _posandor)
                        {
                            _posandor = SqlUtil.SQLAraaySearchPos(new string[] { cAnd, cOr }, _remainder, _posandor + 1,
                        new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                        , TSQLSearchPosOptions.OpExceptKakko }, true, ref _outstr);
                        }
                    }
                    //検索結果のポジション取得
                    if (0 <= _posandor)
                    {
                        // Example: "a = 1 And b Between 2 And 3 Or c = 4" yields "a = 1", then
                        // "And b Between 2 And 3", then "Or c = 4". Each condition after the first
                        // keeps its leading And or Or.
                        _poscommon = _posandor;
                    }
                    else//最終的な取得
                    {
                        // With no word left, a position beyond the text length makes the cut below
                        // take all the rest, and the loop ends after adding it.
                        _poscommon = _remainder.Length + 999;
                    }
                    //エイ、オア部分を調整して取得
                    _condition = TextExtensions.SubstringPos(_remainder, 0, _poscommon - 1).Trim();

                    //残り
                    _remainder = TextExtensions.SubstringPos(_remainder, _poscommon, _remainder.Length + 999);
                    //格納部分呼び出し
                    this.sqlconditions.Add(new WhereCondition(_condition));
                }
                while (0 <= _posandor);
            }
            public void Clear()
            {
                // 全てのフィールドを取得
                FieldInfo[] fi = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                // ループ
                foreach (FieldInfo f in fi)
                {
                    // 値を取得
                    if (f.GetValue(this) is string)
                    {
                        string s = (string)f.GetValue(this);
                        s = "";
                        // Stringフィールド型変数に値をセット
                        f.SetValue(this, s);
                    }
                }
                // The condition list is emptied only when one exists. After this, WhereConditions
                // in SelectQuery sees an empty list rather than null and does not rebuild it.
                if (sqlconditions != null)
                {
                    sqlconditions.Clear();
                }
            }
        }
    }
}
