/*
 * Builds SQL text fragments for several database dialects: table-and-alias text, WHERE clauses
 * split into and/or conditions, CASE or Decode expressions, dialect-specific function calls and
 * casts, and database and table commands. WhereClause.Analyze cuts its condition text at each
 * top-level And/Or that does not belong to a Between, and hands each piece to WhereCondition,
 * which separates a leading connective from the predicate. The dialect classes derive from
 * SqlDialectBase, which holds a DdlBuilder reference given to the constructor or to SetSql. Its
 * Info property uses a SetDBInfo override when one is set and otherwise falls back to that
 * builder's Info, so a builder must be attached before any method that reads SQL or Info. Each
 * builder method switches on the database type and returns SQL text; a type with no matching case
 * leaves the starting value, which is the input, an empty string or null depending on the method.
 */
using System;

using AlneNix;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        public partial class SqlTable2
        {
            /// <summary>
            /// Text form of the table reference: the getter joins the name part and the alias part
            /// with a space, and the setter splits an incoming string back into TableName and
            /// TableAliasName.
            /// </summary>
            public string TableWithAliasStr
            {
                get
                {
                    var Sp = " ";
                    // Both parts go to SqlUtil.BetweenAddStr with a single space as the separator.
                    return SqlUtil.BetweenAddStr(Sp, tableNamePart, aliasPart);
                }
                set
                {
                    var s = value;
                    // Trimming first stops leading or trailing spaces from being picked as the
                    // split point, because the split below looks for a space.
                    s = s.Trim();
                    string TableNameTmp, TableAliasTmp;
                    // The space search asks for the last position and skips subqueries
                    // (OpGetLastPos, OpExceptSubQuery). OpExceptKey keeps the space itself out of
                    // both parts, and the two halves land in the temporaries before they are
                    // assigned.
                    SqlUtil.DivideStrAtKeyStr(" ", s, out TableNameTmp, out TableAliasTmp, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptSubQuery }, TDivideStrOpt.OpExceptKey);
                    TableName = TableNameTmp;
                    TableAliasName = TableAliasTmp;
                }
            }

            public string TableStr
            {
                get
                {
                    return tableText;
                }
                set
                {
                    // A null value throws NullReferenceException at Trim. After trimming, the text
                    // passes through DelSQLSpc before it is stored unchanged in tableText.
                    var s = value.Trim();
                    s = SqlUtil.DelSQLSpc(s);
                    tableText = s;
                }
            }
        }

        /// <summary>
        /// Holds one WHERE clause in two forms, the full text with the keyword and the bare
        /// condition, plus the list of WhereCondition pieces that Analyze produces from the
        /// condition.
        /// </summary>
        public class WhereClause
        {
            private string whereText;   //       Where wwww
            private string whereCondition;   //       wwww
            /// <summary>
            /// Analyze replaces this list with a new instance, so a reference a caller took earlier
            /// keeps the old pieces.
            /// </summary>
            private List<DdlBuilder.WhereCondition> conditions = new List<DdlBuilder.WhereCondition>();
            /// <summary>
            /// The AppStartup.Ui reference is taken once per instance and used for every position
            /// search and text helper in this class.
            /// </summary>
            private AppUtilities sqlUtil = AppStartup.Ui;
            public WhereClause()
            {

            }
            public WhereClause(string wherestr)
            {
                // Parses at construction. Input that is null or shorter than two characters leaves
                // every field unset and the list empty.
                Analyze(wherestr);
            }
            /// <summary>
            /// 文字列の解析
            /// </summary>
            public void Analyze()
            {
                // Reparses whereText, which the WhereStr setter fills. Analyze(string) empties
                // whereText, so a second call to this overload finds fewer than two characters and
                // returns without changing anything.
                Analyze(whereText);
            }
            public void Analyze(string wherestr)
            {
                // Null, empty or one-character input returns at once and keeps the previous
                // condition text and list.
                if (TextExtensions.isNull(wherestr) || wherestr.Length < 2) return;
                // The setter strips a leading Where keyword into whereCondition. whereText is then
                // emptied so the WhereStr getter rebuilds it from the condition on its next read.
                this.WhereConditionStr = wherestr;
                whereText = "";

                // Working copy that shrinks each round: after every cut it holds only the text
                // from the found connective onward.
                string mWhereConditionStr2 = whereCondition;
                conditions = new List<WhereCondition>();
                int ind1, ind2, ind3;
                string AndOrStr = "";
                string ConditionStr = "";
                // Searching from position 1 skips the connective sitting at position 0 of the
                // remaining text after a cut. Without it the same And/Or would be found again at 0
                // and the loop would never advance. Each piece keeps its own leading connective
                // for WhereCondition to split off.
                int Offset = 1;
                do
                {
                    // Finds the nearest whole-word And or Or outside parentheses-type groups
                    // (OpWordSearch, OpExceptKakko). The word that was found is written into
                    // AndOrStr through the ref argument. A negative result means no connective
                    // remains.
                    ind1 = sqlUtil.SQLAraaySearchPos(new[] { cAnd, cOr }, mWhereConditionStr2, Offset, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref AndOrStr);
                    if (ind1 >= 0)
                    {//And,orがある時
                        // An And that comes after a Between in the same text belongs to that
                        // Between's range. For "a Between 1 And 5 And b=2" the first And is inside
                        // the range, so the search is repeated from one past it and finds the
                        // second And.
                        ind2 = sqlUtil.SQLSearchPos(cBetween, mWhereConditionStr2, Offset, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko });//This "Between"
                        if (ind2 >= 0 && ind2 < ind1)
                        {//Betweenの中のandなので、探し直しする
                            ind1 = sqlUtil.SQLAraaySearchPos(new[] { cAnd, cOr }, mWhereConditionStr2, ind1 + 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref AndOrStr);
                        }
                    }
                    // With no connective left, the cut index is pushed well past the end, so the
                    // whole remaining text becomes the last condition and the remainder taken
                    // below is empty.
                    if (ind1 >= 0)
                        ind3 = ind1;
                    else
                        ind3 = mWhereConditionStr2.Length + 999;
                    // Takes the text before the connective. For "a=1 and b=2" the And is at index
                    // 4, so this piece is "a=1" after the trim, and the next line leaves "and b=2"
                    // for the following round.
                    ConditionStr = TextExtensions.SubstringPos(mWhereConditionStr2, 0, ind3 - 1).Trim();
                    mWhereConditionStr2 = TextExtensions.SubstringPos(mWhereConditionStr2, ind3, mWhereConditionStr2.Length + 999);
                    // Adds to the same list assigned above, through the property. Every round,
                    // including the last one, adds exactly one condition.
                    TSqlConditions.Add(new DdlBuilder.WhereCondition(ConditionStr));
                } while (ind1 >= 0);
            }
            /// <summary>
            /// Empties every non-public instance string field found by reflection on the runtime
            /// type, then empties the condition list. Fields that are currently null fail the
            /// string check and stay null, and non-string fields such as sqlUtil are left as they
            /// are.
            /// </summary>
            public void Clear()
            {

                // GetFields with NonPublic and Instance returns this object's private fields, so
                // the loop covers whereText and whereCondition.
                foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))//このクラスのバインドしているフィールドのループ
                {
                    if (fieldInfo.GetValue(this) is string)
                    {
                        string text = (string)fieldInfo.GetValue(this);
                        text = "";
                        fieldInfo.SetValue(this, text);
                    }
                }
                TSqlConditions.Clear();
            }
            public string WhereStr
            {
                get
                {
                    // Built lazily and cached: when whereText is empty, the getter prefixes the
                    // stored condition with "Where " through AddStrBefore. The result stays cached
                    // until Analyze or Clear empties whereText again.
                    if (TextExtensions.isNull(whereText))
                        whereText = sqlUtil.AddStrBefore("Where ", whereCondition);
                    return whereText;
                }
                set
                {
                    // Stores the full text and also sets the bare condition from it. The condition
                    // list is not rebuilt here; it changes only when Analyze is called.
                    var s = value.Trim();
                    s = sqlUtil.DelSQLSpc(s);
                    whereText = s;
                    this.WhereConditionStr = s;
                }
            }
            public string WhereConditionStr
            {
                get
                {
                    return whereCondition;
                }
                set
                {
                    var s = value.Trim();
                    s = sqlUtil.DelSQLSpc(s);
                    // DelHeadStr with cWhere removes a leading Where, so input with or without the
                    // keyword ends up as the same stored condition.
                    s = sqlUtil.DelHeadStr(cWhere, s);
                    whereCondition = s;
                }
            }
            /// <summary>
            /// Returns the live list, so changes a caller makes show up in this clause until the
            /// next Analyze replaces it.
            /// </summary>
            public List<DdlBuilder.WhereCondition> TSqlConditions
            {
                get
                {
                    return conditions;
                }
            }
        }

        /// <summary>
        /// These clause classes declare only empty constructors, and SqlClauseExtended does nothing
        /// beyond deriving from SqlClause.
        /// </summary>
        public class SqlClauseOne
        {
            public SqlClauseOne()
            {

            }
        }
        public class SqlClauseTwo
        {
            public SqlClauseTwo()
            {

            }
        }
        public class SqlClauseThree
        {
            public SqlClauseThree()
            {

            }
        }
        public class SqlClause
        {
            public SqlClause()
            {

            }
        }
        public class SqlClauseExtended : DdlBuilder.SqlClause
        {
            public SqlClauseExtended()
            {

            }
        }

        /// <summary>
        /// SQLの条件式の一つのクラス
        /// 例：  xx=20
        /// </summary>
        public class WhereCondition
        {
            private string conditionText;   //      and xx=20
            private string predicateText;    //      xx=20
            private string andOrText;        //      and  or
            /// <summary>
            /// Taken from AppStartup.Ui once per instance and used for the connective search and
            /// space handling.
            /// </summary>
            private AppUtilities sqlUtil = AppStartup.Ui;
            public WhereCondition()
            {

            }
            public WhereCondition(string conditionst)
            {
                // Parses at construction. Null or empty input returns early, so all three text
                // fields stay null.
                Analyze(conditionst);
            }
            public void Analyze(string conditionstr)
            {
                if (TextExtensions.isNull(conditionstr)) return;
                // ConditionStr stores a trimmed copy passed through DelSQLSpc, and parsing below
                // works on that stored copy rather than on the raw argument.
                this.ConditionStr = conditionstr;

                string mConditionStr2 = conditionText;
                string AndOrStr = "";
                // Searches from position 0 for a whole-word And/Or outside parentheses-type
                // groups. The local AndOrStr shadows the property of the same name and receives
                // the matched word.
                int Ind = sqlUtil.SQLAraaySearchPos(new[] { cAnd, cOr }, mConditionStr2, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref AndOrStr);
                // Only a connective at the very start is treated as this condition's own joiner.
                // One found further in is ignored, and the property AndOrStr then stays null.
                if (Ind == 0)
                {
                    this.AndOrStr = AndOrStr;
                    // Drops the connective by starting after its length. For "and b=2" the text
                    // from index 3 is " b=2", which the trim below turns into "b=2", while the
                    // property AndOrStr receives "and".
                    mConditionStr2 = TextExtensions.SubstringPos(mConditionStr2, Ind + AndOrStr.Length, mConditionStr2.Length);
                }
                PredicateStr = mConditionStr2.Trim();
            }
            public string ConditionStr
            {
                get
                {
                    return conditionText;
                }
                set
                {
                    // A null value throws at Trim.
                    var s = value.Trim();
                    s = sqlUtil.DelSQLSpc(s);
                    conditionText = s;
                }
            }
            public string PredicateStr
            {
                get
                {
                    return predicateText;
                }
                set
                {
                    // Unlike ConditionStr, this setter only trims and does not pass the value
                    // through DelSQLSpc.
                    predicateText = value.Trim();
                }
            }
            public string AndOrStr
            {
                get
                {
                    return andOrText;
                }
                set
                {
                    // Stored exactly as given, with no trimming or case change.
                    andOrText = value;
                }
            }
        }

        public class CaseBuilder
        {
            private string caseValue = "";
            private string elseText = "";
            /// <summary>
            /// Str reads sql.Info and calls sql.Kakko, so sql must be set before Str is read. The
            /// only exception is the else-only shortcut, which returns before sql is touched.
            /// </summary>
            public DdlBuilder sql;
            /// <summary>
            /// May be null or empty. Both mean no When/Then pairs, and BuildWhenThens returns an
            /// empty string for null.
            /// </summary>
            public List<WhenThenPair> WhenThens;
            public CaseBuilder(string caseVal = "", List<WhenThenPair> whenThenList = null, string elseVal = "")
            {
                // This constructor leaves sql null; the overload that takes a DdlBuilder is needed
                // before Str can reach the dialect switch.
                SetCaseExpression(caseVal, whenThenList, elseVal);
            }
            public CaseBuilder(DdlBuilder Sql, string caseVal = "", List<WhenThenPair> whenThenList = null, string elseVal = "")
            {
                sql = Sql;
                SetCaseExpression(caseVal, whenThenList, elseVal);
            }
            public void SetCaseExpression(string caseVal = "", List<WhenThenPair> whenThenList = null, string elseVal = "")
            {
                // The defaults are empty strings. A caller that passes null for caseVal or elseVal
                // gets a NullReferenceException from the property setters' Trim.
                CaseVal = caseVal;
                WhenThens = whenThenList;
                ElseVal = elseVal;
            }
            public string CaseVal
            {
                get
                {
                    return caseValue;
                }
                set
                {
                    var s = value;
                    s = s.Trim();
                    // DelHeadStr with cCase strips a leading Case keyword, so "Case x" and "x" are
                    // meant to store the same operand.
                    s = AppStartup.Ui.DelHeadStr(cCase, s);
                    caseValue = s;
                }
            }
            /// <summary>
            /// Caseを含めて返す
            /// </summary>
            public string CaseStr
            {
                get
                {
                    // The prefix is added even when caseValue is empty, so a searched CASE yields
                    // "Case " followed by the pairs.
                    return "Case " + caseValue;
                }
                set
                {
                    CaseVal = value;
                }

            }
            public string ElseVal
            {
                get
                {
                    return elseText;
                }
                set
                {
                    var s = value;
                    s = s.Trim();
                    // DelHeadStr with cElse and DelLastStr with cEnd reduce input written with its
                    // keywords to the bare default value, which the Decode form needs as its last
                    // argument.
                    s = AppStartup.Ui.DelHeadStr(cElse, s);
                    s = AppStartup.Ui.DelLastStr(s, cEnd);
                    elseText = s;
                }
            }
            public string ElseStr
            {
                get
                {
                    // The prefix goes through AddStrBefore rather than plain concatenation, unlike
                    // CaseStr.
                    return AppStartup.Ui.AddStrBefore("Else ", elseText);
                }
                set
                {
                    ElseVal = value;
                }
            }

            /// <summary>
            /// With whenThenPairSw true, each pair's Str is joined with spaces into the When...Then
            /// body of a CASE. With false, the pairs are flattened into a comma list
            /// when1,then1,when2,then2 for Decode's argument list; for pairs (1,'A') and (2,'B')
            /// that is 1,'A',2,'B'.
            /// </summary>
            private string BuildWhenThens(bool whenThenPairSw)
            {//when~thenをつなげて
                var WTStr = "";
                // A null WhenThens gives an empty string. Str calls this when the list is non-empty,
                // or when it falls through to the Case branches with a Case or Else value.
                if (WhenThens == null) return WTStr;
                foreach (var pair in WhenThens)
                {
                    if (whenThenPairSw == true)
                        WTStr = AppStartup.Ui.BetweenAddStr(" ", WTStr, pair.Str);
                    else
                    {
                        WTStr = AppStartup.Ui.BetweenAddStr(",", WTStr, AppStartup.Ui.BetweenAddStr(",", pair.WhenVal, pair.ThenVal));
                    }
                }
                return WTStr;
            }
            public string Str
            {
                get
                {
                    var RetVal = "";
                    // With no pairs, no operand and a non-empty default, the bare default value is
                    // returned with no CASE wrapper. For example, ElseVal "0" alone yields just 0.
                    if (WhenThens == null || WhenThens.Count == 0)
                    {
                        if (TextExtensions.isNull(CaseVal.Trim()) && TextExtensions.isNotNull(ElseVal.Trim()))
                        {
                            RetVal = ElseVal;
                            return RetVal;
                        }
                    }
                    // The dialect comes from the builder's own Info, not from any SqlDialectBase
                    // override.
                    switch (sql.Info.DBType)
                    {
                        case TDBType.OracleType:
                            // On Oracle, a CASE with an operand becomes Decode(operand, pairs...,
                            // default). For CaseVal "x", one pair (1,'A') and ElseVal "'Z'" the
                            // result is Decode(x,1,'A','Z').
                            if (!TextExtensions.isNull(CaseVal))
                            {//Case部分がついているなら
                                RetVal = "Decode(" + AppStartup.Ui.BetweenAddStr(",", CaseVal, BuildWhenThens(false), ElseVal) + ")";
                            }
                            else
                            {
                                // A searched CASE, with no operand, keeps the Case...End form on
                                // Oracle as well. The trailing End is appended through
                                // AddStrAfter, and the whole expression is then passed to
                                // sql.Kakko.
                                RetVal = CaseStr + " " + BuildWhenThens(true) + " " + ElseStr;
                                RetVal = AppStartup.Ui.AddStrAfter(RetVal, " End", true);
                                RetVal = sql.Kakko(RetVal);
                            }
                            break;
                        default:
                            // Every other type uses the Case...End form, with or without an
                            // operand, and it goes through the same AddStrAfter and sql.Kakko
                            // steps as the Oracle searched form.
                            RetVal = CaseStr + " " + BuildWhenThens(true) + " " + ElseStr;
                            RetVal = AppStartup.Ui.AddStrAfter(RetVal, " End", true);
                            RetVal = sql.Kakko(RetVal);
                            break;
                    }
                    return RetVal;
                }
            }
        }

        /// <summary>
        /// SqlやDBinfo設定している子クラス保障するクラス
        /// </summary>
        public class SqlDialectBase
        {
            /// <summary>
            /// The builder every subclass uses for quoting, joining and nested helpers. It is null
            /// until the constructor with an argument or SetSql supplies it.
            /// </summary>
            private DdlBuilder sqlStatement = null;                 //       SQLへの参照
            protected DbConnectionSettings _Info = null;                  //       DBInfoがある場合は、親のSQL内のDBInfoの代わりに、この値を使用する
            public SqlDialectBase()
            {

            }
            public SqlDialectBase(DdlBuilder Sql)
            {
                this.SetSql(Sql);
            }
            /// <summary>
            /// Protected, so subclasses reach the builder through SQL, while callers set it through
            /// SetSql.
            /// </summary>
            protected DdlBuilder SQL { get { return sqlStatement; } set { sqlStatement = value; } }
            /// <summary>
            /// SQLを設定する
            /// </summary>
            public void SetSql(DdlBuilder Sql)
            {
                // Replaces the builder reference. It can be called again to point the same object
                // at a different builder.
                this.SQL = Sql;
            }
            /// <summary>
            /// 処理変更のためのテーブル情報書き換え
            /// NULLの場合は SQLのDBInfoを使用する。
            /// </summary>
            public void SetDBInfo(DbConnectionSettings info)
            {
                // Passing null removes the override, and Info falls back to the builder's Info
                // again.
                _Info = info;
            }
            protected DbConnectionSettings Info
            {
                get
                {
                    // If neither the override nor the builder is set, SQL.Info throws
                    // NullReferenceException.
                    if (_Info == null)
                        return SQL.Info;
                    return _Info;
                }
            }
        }

        /// <summary>
        /// DBタイプ別のSQL関数文字列を作成するクラス
        /// </summary>
        public class FunctionBuilder : DdlBuilder.SqlDialectBase
        {
            /// <summary>
            /// 文字長
            /// 引数：文字列カラム名、文字定数
            /// </summary>
            public string Len(string FieldStr)
            {
                // Starting from the input means null or empty input, and any database type without
                // a case here, such as the MDB type, get the field text back unchanged.
                string RetVal = FieldStr;
                if (TextExtensions.isNull(FieldStr)) return RetVal;
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                        RetVal = "Len(" + FieldStr + ")";
                        break;
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        RetVal = "Length(" + FieldStr + ")";
                        break;
                }

                return RetVal;
            }

            /// <summary>
            /// Builds one When/Then pair saying that this value is not greater (or, for Greatest,
            /// not smaller) than every other entry, with the value itself as the result. For Vals
            /// [a,b,c] with GetLeast true and isCompareFld a, the condition joins (a&lt;=b) and
            /// (a&lt;=c) through SQL.BetweenAnd, and the result is a.
            /// </summary>
            private WhenThenPair BuildComparisonPair(string isCompareFld, List<string> comparedFldList, bool GetLeast)
            {
                WhenThenPair RetVal = null;
                var Conditions = "";
                // An empty candidate produces no pair, and the caller then skips it.
                if (TextExtensions.isNull(isCompareFld)) return RetVal;
                var ltOrGt = "";//<=or>=
                if (GetLeast)
                {
                    ltOrGt = "<=";
                }
                else
                {
                    ltOrGt = ">=";
                }
                foreach (var comparedFld in comparedFldList)
                {
                    // Entries equal in text to the candidate, including the candidate itself and
                    // any duplicates of it, are skipped, as are empty entries. For [a,a], neither
                    // entry has anything to compare against, so both calls return null.
                    if (isCompareFld != comparedFld && TextExtensions.isNotNull(comparedFld))
                        Conditions = SQL.BetweenAnd(Conditions, "(" + isCompareFld + ltOrGt + comparedFld + ")");
                }
                // Null when no comparison was built, for example when the list holds a single
                // value.
                if (TextExtensions.isNotNull(Conditions))
                    RetVal = new WhenThenPair(Conditions, isCompareFld);
                return RetVal;
            }
            /// <summary>
            /// 2つ以上のカラムまたは値を比較して
            /// 最も小さな値または大きい値を返却
            /// </summary>
            public string LeastGreatest(List<string> Vals, bool GetLeast)
            {
                // Holds BuildComparisonPair as a delegate and is called once per value in the loop
                // below.
                Func<string, List<string>, bool, WhenThenPair> CompareFields = BuildComparisonPair;
                string RetVal;
                var CompareFieldList = new List<WhenThenPair>();
                RetVal = "";
                // A null or empty list returns an empty string before Info is read.
                if (Vals == null || Vals.Count == 0) return RetVal;
                var Josi = "";
                foreach (var Val in Vals)
                {
                    // Oracle collects the values into one comma list for its built-in functions.
                    // SQL Server, PostgreSQL and DB2 collect one comparison pair per value, and
                    // other types collect nothing.
                    switch (Info.DBType)
                    {
                        case TDBType.OracleType:
                            Josi = AppStartup.Ui.BetweenAddStr(",", Josi, Val);
                            break;
                        case TDBType.MSSQLType:
                        case TDBType.PostgreSQLType:
                        case TDBType.DB2Type:
                            var CompareEquations = CompareFields(Val, Vals, GetLeast);
                            if (CompareEquations != null) CompareFieldList.Add(CompareEquations);
                            break;
                    }
                }

                // For [a,b,c] Oracle gets Least(a,b,c) or Greatest(a,b,c). The other three types
                // get a searched CASE with no operand and no default, whose first matching When
                // gives the extreme value. Types not listed return an empty string.
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        if (!TextExtensions.isNull(Josi))
                        {
                            if (GetLeast)
                            {
                                RetVal = "Least(" + Josi + ")";
                            }
                            else
                            {
                                RetVal = "Greatest(" + Josi + ")";
                            }
                        }
                        break;
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        RetVal = SQL.Case("", CompareFieldList, "");
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// Valsカラムの中での最小値返却
            /// </summary>
            public string Least(List<string> Vals)
            {
                return LeastGreatest(Vals, true);
            }
            /// <summary>
            /// Valsカラムの中での最大値返却
            /// </summary>
            public string Greatest(List<string> Vals)
            {
                return LeastGreatest(Vals, false);
            }
            /// <summary>
            /// 文字列カラムを数値カラムにcast
            /// </summary>
            public string ToNumber(string fld)
            {
                var RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                        // SQL Server gets CONVERT to DECIMAL. PostgreSQL's to_number is given a
                        // second argument, a quoted format pattern literal made by SQL.MojiIns.
                        // Oracle and every other type get to_number with the field alone.
                        RetVal = "CONVERT(DECIMAL," + fld + ")";
                        break;
                    case TDBType.OracleType:
                        RetVal = "to_number(" + fld + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "to_number(" + fld + "," + SQL.MojiIns("9999999999999999") + ")";
                        break;
                    default:
                        RetVal = "to_number(" + fld + ")";
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// 文字列カラムを数値カラムにcast
            /// </summary>
            public string ToNumber(string fld, int keta)
            {
                var RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                        // Only SQL Server uses keta: the precision comes from
                        // AppStartup.Network.NumKeta and the scale from keta. If NumKeta were 18
                        // and keta 2, the result would be CONVERT(DECIMAL(18,2),fld). The other
                        // types produce the same text as the single-argument overload.
                        RetVal = "CONVERT(DECIMAL(" + AppStartup.Network.NumKeta.ToString() + "," + keta.ToString() + ")," + fld + ")";
                        break;
                    case TDBType.OracleType:
                        RetVal = "to_number(" + fld + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "to_number(" + fld + "," + SQL.MojiIns("9999999999999999") + ")";
                        break;
                    default:
                        RetVal = "to_number(" + fld + ")";
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// パラメータの中でNullでない最初の値を返却
            /// </summary>
            public string Coalesce(string[] Vals)
            {
                int mEndInd, mStartInd;
                string RetVal, Josi;

                mStartInd = 0;
                mEndInd = 0;
                RetVal = "";
                // An empty array returns an empty string, and a null array throws at Length.
                if (Vals.Length == 0) return RetVal;

                // The loop below runs only over the indices GetStrArrayStartMaxInd writes into
                // mStartInd and mEndInd, not necessarily over the whole array.
                AppStartup.Ui.GetStrArrayStartMaxInd(Vals, out mStartInd, out mEndInd);

                Josi = "";
                for (int i = mStartInd; i <= mEndInd; i++)
                {
                    // Null or empty entries are left out. If every entry is empty, the result is
                    // an empty string rather than COALESCE().
                    if (!TextExtensions.isNull(Vals[i]))
                        Josi = AppStartup.Ui.BetweenAddStr(",", Josi, Vals[i]);
                }
                if (!TextExtensions.isNull(Josi))
                    RetVal = "COALESCE(" + Josi + ")";
                return RetVal;
            }

            /// <summary>
            /// 小数点切り上げ
            /// </summary>
            /// <param name="FieldStr"></param>
            /// <returns name="Ceil">カラム</returns>
            public string Ceil(string FieldStr)
            {
                var RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                        // SQL Server spells it Ceiling. Every other type, listed or not, gets
                        // Ceil.
                        RetVal = "Ceiling(" + FieldStr + ")";
                        break;
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        RetVal = "Ceil(" + FieldStr + ")";
                        break;
                    default:
                        RetVal = "Ceil(" + FieldStr + ")";
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// 小数点切り捨て
            /// </summary>
            /// <param name="FieldStr"></param>
            /// <returns name="Floor">カラム</returns>
            public string Floor(string FieldStr)
            {
                // The same Floor text is returned for every database type, so Info is not read.
                return "Floor(" + FieldStr + ")";
            }

            public string Trunc(string FieldStr, int Keta)
            {
                var RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                        // SQL Server's Round with a third argument of 1 truncates instead of
                        // rounding, matching Trunc on the other types. With Keta 2, the field is
                        // cut to two decimals.
                        RetVal = "Round(" + FieldStr + "," + Keta.ToString() + ",1)";
                        break;
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        RetVal = "Trunc(" + FieldStr + "," + Keta.ToString() + ")";
                        break;
                    default:
                        RetVal = "Trunc(" + FieldStr + "," + Keta.ToString() + ")";
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// 切り捨て, 切り上げ, 四捨五入
            /// ケタ数Keta下で切り上げ等して
            /// </summary>
            /// <param name="FieldStr"></param>
            /// <param name="Keta"></param>
            /// <param name="Mode"></param>
            /// <returns name="RoundCtrl">丸めたカラム</returns>
            public string RoundCtrl(string FieldStr, int Keta, TSQLRound Mode)
            {
                string RetVal = "";
                // A value just under half of one unit at the target digit. With Keta 2, 10^-3 is
                // 0.001, so addmod is just under 0.005. With Keta 0 it is just under 0.5, and a
                // negative Keta widens it; Keta -1 gives just under 5.
                var addmod = 4.9999999999999999m * AppStartup.Ui.ConvD(Math.Pow(10, -(Keta + 1)));
                switch (Mode)
                {
                    case TSQLRound.NoRound:
                        RetVal = FieldStr;
                        break;
                    case TSQLRound.RoundUp:
                        // Adding almost half a unit before rounding pushes any fractional
                        // remainder up. With Keta 0, 1.2 becomes Round(1.2+0.4999…,0) = 2, while
                        // an exact 1.0 becomes Round(1.4999…,0) = 1 and is not raised.
                        RetVal = "Round((" + FieldStr + ")+(" + AppStartup.Ui.ConvS(addmod, false) + ")," + Keta.ToString() + ")";
                        break;
                    case TSQLRound.Round:
                        RetVal = "Round((" + FieldStr + ")," + Keta.ToString() + ")";
                        break;
                    case TSQLRound.RoundDown:
                        // Subtracting almost half a unit before rounding drops any remainder. With
                        // Keta 0, 1.8 becomes Round(1.3000…,0) = 1, and an exact 2.0 stays 2.
                        RetVal = "Round((" + FieldStr + ")-(" + AppStartup.Ui.ConvS(addmod, false) + ")," + Keta.ToString() + ")";
                        break;
                    // Truncation goes through Trunc, so its dialect handling applies; a TSQLRound
                    // value not listed here yields an empty string.
                    case TSQLRound.RoundCut:
                        RetVal = Trunc(FieldStr, Keta);
                        break;
                }

                return RetVal;
            }

            /// <summary>
            /// 切り捨て
            /// ケタ数Keta下で切り上げ等して
            /// </summary>
            public string RoundCut(string FieldStr, int Keta)
            {
                return RoundCtrl(FieldStr, Keta, TSQLRound.RoundCut);
            }

            /// <summary>
            /// 切り下げ
            /// ケタ数Keta下で切り上げ等して
            /// </summary>
            public string RoundDown(string FieldStr, int Keta)
            {
                return RoundCtrl(FieldStr, Keta, TSQLRound.RoundDown);
            }

            /// <summary>
            /// 切り上げ
            /// ケタ数Keta下で切り上げ等して
            /// </summary>
            public string RoundUp(string FieldStr, int Keta)
            {
                return RoundCtrl(FieldStr, Keta, TSQLRound.RoundUp);
            }

            /// <summary>
            /// 四捨五入
            /// ケタ数Keta下
            /// </summary>
            public string Round(string FieldStr, int Keta)
            {
                return RoundCtrl(FieldStr, Keta, TSQLRound.Round);
            }

            /// <summary>
            /// システムの日付を取得
            /// </summary>
            public string TimeStamp()
            {
                // The same expression is returned for every database type, and the formatted
                // variants below wrap it.
                return "Current_Timestamp";
            }


            /// <summary>
            /// Nests replace calls around the expression for '-', ':', a space and '.', in that
            /// order, each replaced with the literal made by SQL.MojiIns(""), so a formatted
            /// date-time string collapses into digits only.
            /// </summary>
            string RemoveSeparators(string jjm)
            {//区切り文字を空文字に置き換えるSQL文字列
                string ress = "";
                ress = "replace(" + jjm + "," + SQL.MojiIns("-") + "," + SQL.MojiIns("") + ")";
                ress = "replace(" + ress + "," + SQL.MojiIns(":") + "," + SQL.MojiIns("") + ")";
                ress = "replace(" + ress + "," + SQL.MojiIns(" ") + "," + SQL.MojiIns("") + ")";
                ress = "replace(" + ress + "," + SQL.MojiIns(".") + "," + SQL.MojiIns("") + ")";
                ress = "replace(" + ress + "," + SQL.MojiIns(".") + "," + SQL.MojiIns("") + ")";

                return ress;
            }

            /// <summary>
            /// タイムスタンプを yymmddhh24miss で出力
            /// 2ケタ年
            /// </summary>
            public string TimeStampYYMMDD24hmmss()
            {
                string RetVal = null;
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        string strYYMMDDHH24MISS = "yymmddhh24miss";
                        // Oracle and PostgreSQL format through to_char with a quoted pattern. Only
                        // the Oracle branch ends with a trailing space.
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYMMDDHH24MISS) + ") ";
                        break;
                    case TDBType.MSSQLType:
                        string strCONVERT = "120";
                        string strLen = "12";
                        // For SQL Server, the timestamp is converted to varchar in the style coded
                        // by the literal, and the separators are stripped. Right keeps the last
                        // twelve characters, one for each digit of the six two-digit fields
                        // yymmddhhmiss, which drops the leading century digits of a four-digit
                        // year.
                        RetVal = "CONVERT(varchar, " + TimeStamp() + "," + strCONVERT + ")";
                        RetVal = RemoveSeparators(RetVal);
                        RetVal = "Right(" + RetVal + "," + strLen + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        string strYYMMDDHH24MISSpp = "YYMMDDHH24MISS";
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYMMDDHH24MISSpp) + ")";
                        break;
                }
                // DB2, MDB and any other type without a case get null here rather than an empty
                // string.
                return RetVal;
            }

            /// <summary>
            /// タイムスタンプを yyyymmddhh24miss で出力
            /// 4ケタ年 年月日時分秒
            /// </summary>
            public string TimeStampYYYYMMDD24hmmss()
            {
                string RetVal = null;
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        string strYYYYMMDDHH24MISS = "yyyymmddhh24miss";
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYYYMMDDHH24MISS) + ") ";
                        break;
                    case TDBType.MSSQLType:
                        string strCONVERT = "120";
                        // Same as the two-digit-year version but without the Right cut, so the
                        // full separator-free text is kept. Types without a case return null.
                        RetVal = "CONVERT(varchar, " + TimeStamp() + "," + strCONVERT + ")";
                        RetVal = RemoveSeparators(RetVal);
                        break;
                    case TDBType.PostgreSQLType:
                        string strYYYYMMDDHH24MISSpp = "YYYYMMDDHH24MISS";
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYYYMMDDHH24MISSpp) + ")";
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// ミリ秒まで含めたタイムスタンプを出力
            /// </summary>
            public string TimeStampYYYYMMDD24hmmssmmm()
            {
                string RetVal = null;
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        // Oracle adds FF3 and PostgreSQL adds MS for the fractional part. SQL
                        // Server uses a different style code in CONVERT and then the same
                        // separator stripping; other types return null.
                        string strYYYYMMDDHH24MISSmmm = "yyyymmddhh24missFF3";
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYYYMMDDHH24MISSmmm) + ") ";
                        break;
                    case TDBType.MSSQLType:
                        string strCONVERT = "121";
                        RetVal = "CONVERT(varchar, " + TimeStamp() + "," + strCONVERT + ")";
                        RetVal = RemoveSeparators(RetVal);
                        break;
                    case TDBType.PostgreSQLType:
                        string strYYYYMMDDHH24MISSMS = "YYYYMMDDHH24MISSMS";
                        RetVal = "to_char(" + TimeStamp() + "," + SQL.MojiIns(strYYYYMMDDHH24MISSMS) + ")";
                        break;
                }
                return RetVal;
            }
        }

        public class ConvertBuilder : DdlBuilder.SqlDialectBase
        {
            /// <summary>
            /// データ型変換
            /// </summary>
            public string Cast(string Field, string FieldType)
            {
                // A null or empty field, or a null or empty type name, returns the field unchanged
                // with no cast.
                string RetVal = Field;
                if (TextExtensions.isNull(Field)) return RetVal;

                if (TextExtensions.isNull(FieldType)) return RetVal;
                // The result is padded with a space on each side so it can be concatenated
                // straight into surrounding SQL.
                RetVal = " cast(" + Field + " as " + FieldType + ") ";
                return RetVal;
            }
            /// <summary>
            /// フィールド定義の型に変換
            /// </summary>
            public string Cast(string Field, FieldDef field)
            {
                // The type text comes from SQL.Field.DefinitionFieldType for the given definition
                // and is then handled by the string overload, including its empty-type shortcut.
                return this.Cast(Field, SQL.Field.DefinitionFieldType(field));
            }
            /// <summary>
            /// 文字列を数値にCast
            /// </summary>
            public string StrToInt(string Field)
            {
                // The same "integer" type name is used for every database type.
                return Cast(Field, "integer");
            }

            /// <summary>
            /// 数字を文字列にCast
            /// </summary>
            public string IntToStr(string Field, int VarcharLen = 0)
            {
                // A length of 0 means no length is written. Otherwise DB2 takes the length as
                // Varchar's second argument (",10"), while the others use a bracketed suffix
                // ("(10)").
                var Kakko = "";
                var RetVal = "";
                if (VarcharLen == 0) Kakko = "";
                else if (Info.DBType == TDBType.DB2Type) Kakko = "," + VarcharLen.ToString();
                else Kakko = "(" + VarcharLen.ToString() + ")";
                switch (Info.DBType)
                {
                    case TDBType.DB2Type:
                        // For DB2 with VarcharLen 10 this gives Varchar(RTRIM(Char(f)),10): the
                        // field becomes Char first, trailing blanks are trimmed, and the length is
                        // applied last.
                        RetVal = "Varchar(RTRIM(Char(" + Field + "))" + Kakko + ")";
                        break;
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                        RetVal = Cast(Field, "Varchar" + Kakko);
                        break;
                    case TDBType.OracleType:
                        // Oracle gets the field back unchanged, with no conversion.
                        RetVal = Field;
                        break;
                    default:
                        RetVal = Cast(Field, "Varchar" + Kakko);
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// 定数を同じデータ型のカラムにキャストするために使用
            /// </summary>
            public string ConstToVarcharField(string ConstVal, int VarcharLength = 52)
            {
                // Only PostgreSQL wraps the constant in a varchar cast, 52 characters long unless
                // told otherwise. Every other type gets the constant unchanged.
                string RetVal = ConstVal;
                if (Info.DBType == TDBType.PostgreSQLType)
                {//VarcharをPostgressの場合は使用
                    RetVal = Cast(ConstVal, "varchar(" + VarcharLength.ToString() + ")");
                }
                else
                {
                    RetVal = ConstVal;
                }
                return RetVal;
            }
            /// <summary>
            /// 文字列をDateTimeにする
            /// </summary>
            public string TpDateStrToDatetime(string DateStrFieldName)
            {
                // The target type is DateTime except on Oracle, where it is Date.
                string sType = "DateTime";
                if (Info.DBType == TDBType.OracleType)
                    sType = "Date";

                // Builds a CASE: when the text is exactly 9 characters long, characters 1-4, 5-6
                // and 7-8 are joined through SQL.Joint with '/' between them and cast to the date
                // type; otherwise the result is null. The 9th character is not part of the date
                // and is read separately by TpDateStrToDateShift.
                return SQL.Case("",
                       new WhenThenPair(SQL.Func.Len(DateStrFieldName) + "=9",
                       Cast(SQL.Joint(new List<string>() {
                                        SQL.Substr(DateStrFieldName, 1, 4),
                                        SQL.MojiIns("/"),
                                        SQL.Substr(DateStrFieldName, 5, 2),
                                        SQL.MojiIns("/"),
                                        SQL.Substr(DateStrFieldName, 7, 2)
                       }),
                       sType)
                       ),
                       "null");
            }
            /// <summary>
            /// 文字列で入ってる日付の9ケタ目を取得
            /// </summary>
            public string TpDateStrToDateShift(string DateStrFieldName)
            {
                // Substring positions start at 1 here, matching the 1, 5 and 7 offsets used in
                // TpDateStrToDatetime.
                return SQL.Substr(DateStrFieldName, 9, 1);
            }
        }

        public class DatabaseCommands : DdlBuilder.SqlDialectBase
        {
            /// <summary>
            /// データベース作成
            /// </summary>
            public string Create(TDBType dbType, string database, string folder, int datasize, int logsize)
            {
                // The type comes from the dbType argument, not from Info, so the command can be
                // built for a type other than the attached builder's. Oracle, MDB and DB2 return
                // an empty string.
                string RetVal = "";
                switch (dbType)
                {
                    case TDBType.MSSQLType:
                        // folder is concatenated directly before the database name, so it must
                        // already end with a path separator. datasize and logsize are written as
                        // given after SIZE=.
                        RetVal = "Create Database " + database + " ON(NAME=" + database + "_Data, FILENAME=" + SQL.MojiIns(folder + database + "_Data.MDF") + ", SIZE =" + datasize.ToString() +
                            ") LOG ON(NAME=" + database + "_Log, FILENAME=" + SQL.MojiIns(folder + database + "_Log.LDF") + ", SIZE =" + logsize.ToString() + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "CREATE DATABASE " + database;
                        break;
                    case TDBType.OracleType:
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// データベース削除
            /// </summary>
            public string Drop(string database)
            {
                // Returns an empty string for every input and every database type.
                return "";
                
            }
            /// <summary>
            /// 「DBのソフトウェア本体のバージョン」
            /// </summary>
            public string Version()
            {
                string RetVal = "";
                // Reads the builder's Info directly, so a SetDBInfo override on this object does
                // not apply here.
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                        RetVal = "Select @@Version";
                        break;
                    case TDBType.OracleType:
                        RetVal = "Select * from V$VERSION";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "Select version()";
                        break;
                    case TDBType.DB2Type:
                        // For DB2, a single text value is built from ENV_GET_INST_INFO: each field
                        // is labelled "NAME=", joined through SQL.Joint, and followed by Chr(13)
                        // and Chr(10). Numeric fields go through SQL.IntToStr with width 10,
                        // FIXPACK_NUM with width 2.
                        RetVal = "Select (" + SQL.MojiIns("INST_NAME=") + SQL.Joint() + " INST_NAME" + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("IS_INST_PARTITIONABLE=") + SQL.Joint() + " " + SQL.IntToStr("IS_INST_PARTITIONABLE", 10) + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("NUM_DBPARTITIONS=") + SQL.Joint() + " " + SQL.IntToStr("NUM_DBPARTITIONS", 10) + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("INST_PTR_SIZE=") + SQL.Joint() + " " + SQL.IntToStr("INST_PTR_SIZE", 10) + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("RELEASE_NUM=") + SQL.Joint() + " " + SQL.IntToStr("RELEASE_NUM", 10) + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("SERVICE_LEVEL=") + SQL.Joint() + " SERVICE_LEVEL " + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("BLD_LEVEL=") + SQL.Joint() + " BLD_LEVEL " + SQL.Joint() + " Chr(13) " + SQL.Joint() + " Chr(10) " +
                            SQL.Joint() + SQL.MojiIns("FIXPACK_NUM=") + SQL.Joint() + " " + SQL.IntToStr("FIXPACK_NUM", 2) + ") as Version From Table(ENV_GET_INST_INFO()) As INSTINFO";
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// 「DBのバージョンのみ」
            /// </summary>
            public string VersionNo()
            {
                string RetVal = "";
                // Also bypasses the SetDBInfo override. MDB and DB2 return an empty string.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        RetVal = "Select VERSION from V$INSTANCE";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "Show  SERVER_VERSION";
                        break;
                    case TDBType.MSSQLType:
                        RetVal = "SELECT  SERVERPROPERTY(" + SQL.MojiIns("productversion") + ") as Version";
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }
                return RetVal;
            }
            public DatabaseCommands()
            {

            }
        }
        /// <summary>
        /// テーブルやビュー関連の独自処理クラス
        /// </summary>
        public class TableCollection : DdlBuilder.SqlDialectBase
        {
            /// <summary>
            /// IsTableがfalseの場合はView削除の構文を使用
            /// </summary>
            public string DropTableAndView(string SchmTbl, bool IsTable)
            {
                // A table goes through this class's Drop and a view through SQL.View.Drop, so the
                // two follow different dialect rules.
                string RetVal = "";
                if (IsTable)
                    RetVal = this.Drop(SchmTbl);
                else
                    RetVal = SQL.View.Drop(SchmTbl);
                return RetVal;
            }


            /// <summary>
            /// テーブル削除
            /// </summary>
            public string Drop(string SchmTbl)
            {
                string RetVal = "";
                // Uses the builder's Info, ignoring any SetDBInfo override, unlike Truncate below.
                // Oracle adds CASCADE CONSTRAINTS, PostgreSQL adds CASCADE, and types not listed
                // return an empty string.
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.DB2Type:
                        RetVal = "Drop Table " + SchmTbl;
                        break;
                    case TDBType.OracleType:
                        RetVal = "Drop Table " + SchmTbl + " CASCADE CONSTRAINTS";
                        break;
                    case TDBType.PostgreSQLType:
                        RetVal = "Drop Table " + SchmTbl + " CASCADE";
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// TABLE初期化
            /// </summary>
            public string Truncate(string SchmTbl)
            {
                string RetVal = "";
                // DB2 gets a DELETE of all rows instead of TRUNCATE, and types not listed return
                // an empty string.
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                        RetVal = "TRUNCATE Table " + SchmTbl;
                        break;
                    case TDBType.DB2Type:
                        RetVal = "DELETE From " + SchmTbl;
                        break;
                }
                return RetVal;
            }

            /// <summary>
            /// テーブル・ビュー判定（結果＝テーブル「TABLE」、ビュー「VIEW」、それ以外「UNKNOWN」）
            /// </summary>
            public string IsTable(string schema, string table)
            {
                // Table names are folded to the case each catalog is queried with: upper for
                // Oracle, SQL Server and DB2, lower for PostgreSQL. The schema is passed as given,
                // and a null table name throws at the case change.
                string RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        table = table.ToUpper();
                        // Oracle unions the table and view dictionaries, so a name that is neither
                        // yields no row at all instead of UNKNOWN.
                        RetVal = "Select " + SQL.MojiIns("TABLE") + " as TABLE_TYPE" +
                            " FROM dba_tables where OWNER=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table) +
                            " Union Select " + SQL.MojiIns("VIEW") + " as TABLE_TYPE" +
                            " From dba_views where OWNER=" + SQL.MojiIns(schema) + " and VIEW_NAME=" + SQL.MojiIns(table);
                        break;
                    case TDBType.MSSQLType:
                        table = table.ToUpper();
                        // This overload of SQL.Case takes the When/Then clauses and the Else...End
                        // tail as ready-made text, mapping the catalog's type value to TABLE, VIEW
                        // or UNKNOWN.
                        RetVal = "Select " +
                                        SQL.Case("Case ", new List<string>() { "When TABLE_TYPE=" + SQL.MojiIns("VIEW") + " Then " + SQL.MojiIns("VIEW"),
                                                  "When TABLE_TYPE=" + SQL.MojiIns("BASE TABLE") + " Then " + SQL.MojiIns("TABLE")
                                        }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE" +
                                        " From INFORMATION_SCHEMA.TABLES" +
                                        " Where TABLE_SCHEMA=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
                        break;
                    case TDBType.PostgreSQLType:
                        table = table.ToLower();
                        RetVal = "Select " + SQL.Case("Case ", new List<string>() { "When table_type=" + SQL.MojiIns("VIEW") + " Then " + SQL.MojiIns("VIEW"),
                                                  "When table_type=" + SQL.MojiIns("BASE TABLE") + " Then " + SQL.MojiIns("TABLE")
                                        }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE" +
                                        " From information_schema.tables" +
                                        " Where table_schema=" + SQL.MojiIns(schema) + " and  table_name=" + SQL.MojiIns(table);
                        break;
                    case TDBType.DB2Type:
                        table = table.ToUpper();
                        // In DB2's catalog the type codes 'V' and 'T' stand for view and table.
                        RetVal = "Select " + SQL.Case("Case ", new List<string>() { "When TYPE=" + SQL.MojiIns("V") + " Then " + SQL.MojiIns("VIEW"),
                                                  "When TYPE=" + SQL.MojiIns("T") + " Then " + SQL.MojiIns("TABLE")
                                        }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE" +
                                        " From SYSCAT.TABLES" +
                                        " Where TABSCHEMA=" + SQL.MojiIns(schema) + " and TABNAME=" + SQL.MojiIns(table);
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// テーブル・ビュー判定（結果＝テーブル「TABLE」、ビュー「VIEW」、それ以外「UNKNOWN」）
            /// </summary>
            public string IsTable(string SchmTbl)
            {
                // The schema-qualified name is split by SQL.Lib into its schema and table parts
                // before the two-argument overload runs.
                string schema, table;
                schema = SQL.Lib.GetSchemaNameOnly(SchmTbl);
                table = SQL.Lib.GetTableNameOnly(SchmTbl);
                return IsTable(schema, table);
            }

            /// <summary>
            /// テーブル存在チェック
            /// </summary>
            public string IsExist(string schema, string table)
            {
                // An empty result set means the object does not exist. Oracle also checks views
                // and folds both schema and table to upper case, while the other types fold only
                // the table name.
                string RetVal = "";
                switch (Info.DBType)
                {
                    case TDBType.OracleType:
                        table = table.ToUpper();
                        schema = schema.ToUpper();
                        RetVal = "Select TABLE_NAME" +
                                " FROM dba_tables where OWNER=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table) +
                                " Union Select " + "VIEW_NAME as TABLE_NAME" +
                                " From dba_views where OWNER=" + SQL.MojiIns(schema) + " and VIEW_NAME=" + SQL.MojiIns(table);
                        break;
                    case TDBType.MSSQLType:
                        table = table.ToUpper();
                        RetVal = "Select TABLE_NAME From INFORMATION_SCHEMA.TABLES" +
                                        " Where TABLE_SCHEMA=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
                        break;
                    case TDBType.PostgreSQLType:
                        table = table.ToLower();
                        RetVal = "Select table_name From information_schema.tables" +
                                        " Where table_schema=" + SQL.MojiIns(schema) + " and  table_name=" + SQL.MojiIns(table);
                        break;
                    case TDBType.DB2Type:
                        table = table.ToUpper();
                        RetVal = "Select TABNAME as TABLE_NAME From SYSCAT.TABLES" +
                                        " Where TABSCHEMA=" + SQL.MojiIns(schema) + " and TABNAME=" + SQL.MojiIns(table);
                        break;
                }
                return RetVal;
            }
            /// <summary>
            /// テーブル存在チェック
            /// スキーマ付きテーブル名指定
            /// </summary>
            public string IsExist(string SchmTbl)
            {
                // Splits the schema-qualified name the same way as IsTable(string) and delegates
                // to the two-argument overload.
                string schema, table;
                schema = SQL.Lib.GetSchemaNameOnly(SchmTbl);
                table = SQL.Lib.GetTableNameOnly(SchmTbl);
                return IsExist(schema, table);
            }
            public TableCollection()
            {

            }
        }
    }
    
}
